/*
 * Represents a deployed pod known by name and coordinates, and converts it to and from one
 * comma-separated deployment file line. ToString writes the tag POD2, then the sequence number,
 * name, latitude, longitude and label offset. FromString2 reads that layout, and FromString reads
 * it without the label offset. Each parser returns null when a field is missing or fails to
 * convert. DrawOverlay finds the type of the layer selected for the surface's product.
 */
using System;
using System.Globalization;

namespace GURU2.Operations
{
    public class DeployedPod: DeployedInstrument
    {
        /// <summary>
        /// Counts pods separately from the other station classes, so the first pod built gets 1 no
        /// matter how many mesonets exist.
        /// </summary>
        private static int CurrentSequenceNumber = 1;

        public DeployedPod() { SequenceNumber = CurrentSequenceNumber++; }

        public static void DrawOverlay(Rendering.RenderSurface RenderSurface)
        {
            if (RenderSurface == null) return;
            if (RenderSurface.viewport == null) return;

            Data.DataBinding db = RenderSurface.dataBinding;
            Data.DatasetLayer dl = null;
            if( db!=null )
                dl = db.GetSelectedDatasetLayer(RenderSurface.Product);
            // GeoPPI is the fallback when there is no data binding or no selected layer, so the
            // branch below is still taken in that case.
            Data.DatasetLayerType dlt = Data.DatasetLayerType.GeoPPI;
            if (dl != null) dlt = dl.Type;

            if (dlt == Data.DatasetLayerType.GeoPPI || dlt == Data.DatasetLayerType.GeoGrid)
            {
            }

        }
        public override string ToString()
        {
            string Serialized = "POD2,";
            
            Serialized += this.SequenceNumber.ToString() + ",";       // internal  deployment station ID#

            Serialized += this.Name + ",";
            // Invariant formatting keeps '.' as the decimal separator, so the value cannot be
            // split by the field commas.
            Serialized += this.Latitude.ToString(CultureInfo.InvariantCulture) + ",";
            Serialized += this.Longitude.ToString(CultureInfo.InvariantCulture) + ",";
            
            Serialized += this.LabelOffset.ToString(CultureInfo.InvariantCulture) + ",";
            return Serialized;
        }
        public static DeployedPod FromString(string[] Elements)
        {
            try
            {
                int i = 1;
                // Element 0 is the tag and is skipped. Creating the pod advances the counter
                // before the file's sequence number replaces it.
                DeployedPod mo = new DeployedPod();
                mo.SequenceNumber = Convert.ToInt32(Elements[i++]);
                mo.Name = Elements[i++];
                mo.Latitude = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                mo.Longitude = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                return mo;
            }
            catch { return null; }
        }
        /// <summary>
        /// this format also holds the label offset after the longitude
        /// </summary>
        /// <param name="Elements"></param>
        /// <returns></returns>
        public static DeployedPod FromString2(string[] Elements)
        {
            try
            {
                int i = 1;
                DeployedPod mo = new DeployedPod();
                mo.SequenceNumber = Convert.ToInt32(Elements[i++]);
                mo.Name = Elements[i++];
                mo.Latitude = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                mo.Longitude = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                // The label offset comes after the longitude, at index 5.
                mo.LabelOffset = Convert.ToDouble(Elements[i++], CultureInfo.InvariantCulture);
                return mo;
            }
            catch { return null; }
        }

    }
}
