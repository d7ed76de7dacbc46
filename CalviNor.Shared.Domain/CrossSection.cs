using System.Collections.Generic;
using GeoAPI.Geometries;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// The cross section of a drainage network node: a trapezoid (bottom width, top width,
    /// height) or, for irregular sections, the points of its profile (station, elevation).
    /// </summary>
    public class CrossSection
    {
        public enum CrossSectionOrigin
        {
            Desconhecida,
            Conhecida,
            Interpolado,
            Padrao
        }

        public enum CrossSectionTypes
        {
            Desconhecido,
            Trapezoidal,
            Irregular
        }

        public CrossSectionOrigin SectionOrigin { get; set; }
        public CrossSectionTypes SectionType { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public IList<IPoint> SectionValues { get; set; }
        public double BottomWidth { get; set; }
        public double TopWidth { get; set; }
        public double Height { get; set; }
        public double TerrainLevel { get; set; }

        public CrossSection()
        {
            SectionValues = new List<IPoint>();
        }
    }
}
