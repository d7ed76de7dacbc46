using CalviNor.Utils;
using GeoAPI.Geometries;

namespace CalviNor.CoastalRisk.Business
{
    /// <summary>
    /// One shoreline read from the sensitivity map KML: its indexes are kept as the text found and read as
    /// numbers ("." or "," as decimal separator).
    /// </summary>
    public class KMLParserView
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public IGeometry Geometry { get; set; }
        public string EnvironmentalIndexStr { get; set; }
        public string SocioEconomicIndexStr { get; set; }
        public string EcologicalIndexStr { get; set; }

        public double EnvironmentalIndex { get { return NumberConverter.ConvertToDouble(EnvironmentalIndexStr); } }
        public double SocioEconomicIndex { get { return NumberConverter.ConvertToDouble(SocioEconomicIndexStr); } }
        public double EcologicalIndex { get { return NumberConverter.ConvertToDouble(EcologicalIndexStr); } }
    }
}
