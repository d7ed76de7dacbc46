/*
 * Represents a deployed non-mesonet station that may be a sounding vehicle, and converts it to and
 * from one comma-separated line of the deployment file. ToString writes the tag NONMESONET2, the
 * sequence number, name, latitude, longitude, sounding flag and label offset, each followed by a
 * comma. FromString2 reads that same layout back from the split fields, while FromString reads it
 * without the label offset. Both parsers return null when a field is missing or fails to convert.
 */
using System;
using System.Globalization;

namespace GURU2.Operations
{
    public class DeployedNonmesonet:DeployedInstrument
    {
        public bool isSoundingVehicle=false;
        /// <summary>
        /// Shared by every instance of this class, so successive constructor calls hand out 1, 2, 3
        /// in creation order.
        /// </summary>
        private static int CurrentSequenceNumber=1;

        public DeployedNonmesonet() { SequenceNumber = CurrentSequenceNumber++; }

        public static void DrawOverlay(Rendering.RenderSurface RenderSurface )
        {
            if (RenderSurface == null) return;
            if (RenderSurface.viewport == null)
            {
            }
        }

        public override string ToString()
        {   // return this station as a string for saving to disk in the deployment .csv file
            string Serialized = "NONMESONET2,";

            Serialized += this.SequenceNumber.ToString() + ",";


            Serialized += this.Name + ",";
            // The invariant culture keeps the decimal point as '.', so a latitude of 35.5 is
            // written "35.5" even under a locale that uses a decimal comma, which would split into
            // two fields.
            Serialized += this.Latitude.ToString(CultureInfo.InvariantCulture) + ",";
            Serialized += this.Longitude.ToString(CultureInfo.InvariantCulture) + ",";
            // bool.ToString writes "True" or "False", which Convert.ToBoolean in the parsers reads
            // back.
            Serialized += this.isSoundingVehicle.ToString() + ",";

            Serialized += this.LabelOffset.ToString(CultureInfo.InvariantCulture) + ",";

            return Serialized;
        }
        public static DeployedNonmesonet FromString(string[] Elements)
        {
            try
            {
                int i = 1;  // start after "NONMESONET"
                // Constructing the station advances the shared counter, even though the parsed
                // sequence number overwrites it and even if parsing then fails.
                DeployedNonmesonet dm = new DeployedNonmesonet();

                dm.SequenceNumber = Convert.ToInt32(Elements[i++]);
                dm.Name = Elements[i++];
                dm.Latitude = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                dm.Longitude = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                dm.isSoundingVehicle = Convert.ToBoolean(Elements[i++]);
                return dm;
            }
            catch { return null; }
        }

        /// <summary>
        /// reads a "NONMESONET2," line followed by the label offset
        /// </summary>
        /// <param name="Elements"></param>
        /// <returns></returns>
        public static DeployedNonmesonet FromString2(string[] Elements)
        {
            try
            {
                int i = 1;  // start after "NONMESONET"

                DeployedNonmesonet dm = new DeployedNonmesonet();
                dm.SequenceNumber = Convert.ToInt32(Elements[i++]);
                dm.Name = Elements[i++];
                dm.Latitude = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                dm.Longitude = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                dm.isSoundingVehicle = Convert.ToBoolean(Elements[i++]);

                // If a line written by ToString is split on commas, the label offset is at index
                // 6; a line without it throws here and the method returns null.
                dm.LabelOffset = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                return dm;
            }
            catch { return null; }
        }
    }
}
