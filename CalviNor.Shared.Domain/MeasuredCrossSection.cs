using CalviNor.Utils;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A surveyed cross section, read from and written to a &lt;BeginSection&gt; block with its NAME
    /// and location (COORD_X, COORD_Y).
    /// </summary>
    public class MeasuredCrossSection
    {
        public string Name { get; set; }
        public IPoint Localization { get; set; }

        /// <summary>
        /// Reads the block last extracted.
        /// </summary>
        public MeasuredCrossSection(EnterData enterData)
        {
            string name = null;
            double x = 0, y = 0;
            enterData.GetData("NAME", ref name);
            enterData.GetData("COORD_X", ref x);
            enterData.GetData("COORD_Y", ref y);
            Name = name;
            Localization = new Point(x, y);
        }

        public void WriteSectionToFile(EnterData enterData)
        {
            enterData.WriteLine("<BeginSection>");
            enterData.WriteLine("NAME", Name);
            enterData.WriteLine("COORD_X", Localization.X);
            enterData.WriteLine("COORD_Y", Localization.Y);
            enterData.WriteLine("<EndSection>");
        }
    }
}
