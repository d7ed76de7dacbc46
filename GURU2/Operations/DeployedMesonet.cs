using System;
using System.Globalization;
using System.Linq;

namespace GURU2.Operations
{
    /// <summary>
    /// Mesonet station record; a sounding-vehicle flag and transect endpoints are added to the
    /// common instrument fields.
    /// </summary>
    public class DeployedMesonet:DeployedInstrument
    {
        public bool isSoundingVehicle=false;
        public double TSBgnLat=0;         // lat of the beginning of a transect line
        public double TSBgnLon=0;
        public double TSEndLat = 0;       // lat of the end of a transect line
        public double TSEndLon = 0;

        /// <summary>
        /// Shared by all mesonet records, so each new instance gets the next number; loading from
        /// file overwrites it with the saved value.
        /// </summary>
        private static int CurrentSequenceNumber=1;

        public DeployedMesonet() { SequenceNumber = CurrentSequenceNumber++; }

        public static void DrawOverlay(Rendering.RenderSurface RenderSurface)
        {
            if (RenderSurface == null) return;
            if (RenderSurface.viewport == null)
            {
            }
        }

        /// <summary>
        /// Field order must match FromString2's read order. The trailing comma leaves an empty last
        /// field after splitting.
        /// </summary>
        public override string ToString()
        {   // return this mesonet station as a string for saving to disk in the deployment .csv file
            string Serialized = "MESONET2,";
            
            Serialized += this.SequenceNumber.ToString() + ",";
            
            // A name containing a comma would shift every later field when read back.
            Serialized += this.Name + ",";
            // Invariant culture keeps the decimal point a period, so a comma decimal separator
            // cannot split a coordinate into two fields.
            Serialized += this.Latitude.ToString(CultureInfo.InvariantCulture) + ",";
            Serialized += this.Longitude.ToString(CultureInfo.InvariantCulture) + ",";
            // Boolean.ToString writes "True" or "False", which Convert.ToBoolean reads back.
            Serialized += this.isSoundingVehicle.ToString() + ",";  
            Serialized += this.TSBgnLat.ToString(CultureInfo.InvariantCulture) + ",";
            Serialized += this.TSBgnLon.ToString(CultureInfo.InvariantCulture) + ",";
            Serialized += this.TSEndLat.ToString(CultureInfo.InvariantCulture) + ",";
            Serialized += this.TSEndLon.ToString(CultureInfo.InvariantCulture) + ",";

            Serialized += this.LabelOffset.ToString(CultureInfo.InvariantCulture) + ",";
           
            return Serialized;
        }
        /// <summary>
        /// create a static instance of this class from serialized text from a file, parsing a <c>string[]</c> Elements
        /// </summary>
        /// <param name="Elements"></param>
        /// <returns></returns>
        public static DeployedMesonet FromString(string[] Elements)
        {
            // Any missing or malformed field, including a short Elements array, yields null rather
            // than an exception.
            try
            {
                // Elements[0] is the record tag, so reading begins at index 1.
                int i = 1;  // start after "MESONET"
                DeployedMesonet dm = new DeployedMesonet();

                dm.SequenceNumber = Convert.ToInt32(Elements[i++]);
                dm.Name = Elements[i++];
                dm.Latitude = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                dm.Longitude = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                dm.isSoundingVehicle = Convert.ToBoolean(Elements[i++]);
                dm.TSBgnLat = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                dm.TSBgnLon = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                dm.TSEndLat = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                dm.TSEndLon = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                // LabelOffset is not read here and keeps its default.
                return dm;
            }
            catch { return null; }
        }

        /// <summary>
        /// reads a "MESONET2," line, with or without transect fields, followed by the label offset
        /// </summary>
        /// <param name="Elements"></param>
        /// <returns></returns>
        public static DeployedMesonet FromString2(string[] Elements)
        {
            // Without transect fields the label offset sits directly after the sounding flag at
            // index 6; the layout written by ToString places it after the four transect fields.
            try
            {
                int i = 1;  // start after "MESONET"

                DeployedMesonet dm = new DeployedMesonet();
                dm.SequenceNumber = Convert.ToInt32(Elements[i++]);
                dm.Name = Elements[i++];
                dm.Latitude = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                dm.Longitude = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                dm.isSoundingVehicle = Convert.ToBoolean(Elements[i++]);

                if (Elements.Length > 10)
                {
                    dm.TSBgnLat = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                    dm.TSBgnLon = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                    dm.TSEndLat = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                    dm.TSEndLon = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                }
                else
                {
                    // Transect endpoints are reset to zero when the line does not carry them.
                    dm.TSBgnLat = 0;
                    dm.TSBgnLon = 0;
                    dm.TSEndLat = 0;
                    dm.TSEndLon = 0;
                }
                dm.LabelOffset = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                return dm;
            }
            catch { return null; }
        }
    }
}
