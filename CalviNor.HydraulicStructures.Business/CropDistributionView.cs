/*
 * Pairs a crop with an irrigation method and an area in hectares in a plain mutable record whose
 * constructor sets all three properties.
 */
using CalviNor.HydraulicStructures.Domain;
using _Path = System.IO.Path;
using System.IO;
using _File = System.IO.File;
using CalviNor.Utils.OfficeXML;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;


namespace CalviNor.HydraulicStructures.Business
{
    public class CropDistributionView
    {
        public Crop Crop { get; set; }
        public IrrigationMethod IrrigationMethod { get; set; }
        /// <summary>
        /// The area is a plain double that the constructor stores as given, with no check on sign
        /// or range.
        /// </summary>
        public double AreaInHectares { get; set; }
        public CropDistributionView(Crop crop, IrrigationMethod irrigationMethod, double areaInHectares)
        {
            this.Crop = crop;
            this.IrrigationMethod = irrigationMethod;
            this.AreaInHectares = areaInHectares;
        }
        
    }
}
