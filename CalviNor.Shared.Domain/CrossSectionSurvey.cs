/*
 * Holds a list of measured cross sections that are loaded from one file, saved back to it, and
 * exposed as GIS data. The file constructor pulls out each block between the section tags and
 * builds a section from it. Save writes the sections back in list order through the same file
 * helper. Lookups scan the list by name or by distance to a point, and the geometry is a
 * multipoint of the section locations.
 */
namespace CalviNor.Shared.Domain
{
    using CalviNor.Utils;
    using GeoAPI.Geometries;
    using NetTopologySuite.Geometries;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;

    public class CrossSectionSurvey : IGisDataItem
    {
        private string fileName;
        private System.Collections.Generic.IList<MeasuredCrossSection> crossSections = new List<MeasuredCrossSection>();
        private GeoAPI.Geometries.IGeometry geometry;

        public CrossSectionSurvey() { }

        /// <summary>
        /// Each successful ExtractBlock call places the reader on the next section block, which the
        /// MeasuredCrossSection constructor then reads; the loop stops when no further block is
        /// found.
        /// </summary>
        public CrossSectionSurvey(string fileName) { this.fileName = fileName; EnterData ed = new EnterData(fileName, FileAccess.Read, true); while (ed.ExtractBlock("<BeginSection>", "<EndSection>")) crossSections.Add(new MeasuredCrossSection(ed)); }

        public IList<MeasuredCrossSection> CrossSections { get { return crossSections; } set { crossSections = value; } }

        public string FileName { get { return fileName; } set { fileName = value; } }

        public void Save() { EnterData ed = new EnterData(fileName, FileAccess.Write, true); foreach (MeasuredCrossSection cs in crossSections) cs.WriteSectionToFile(ed); ed.Save(); }

        public GeoAPI.Geometries.IGeometry Geometry
        {
            get
            {
                // Built on first read and then cached, so sections added or replaced afterwards
                // are not in the multipoint.
                if (geometry == null)
                {
                    GeoAPI.Geometries.IPoint[] points = new Point[crossSections.Count];
                    for (int i = 0; i < crossSections.Count; i++) points[i] = crossSections[i].Localization;
                    geometry = new MultiPoint(points);
                }
                return geometry;
            }
        }
        /// <summary>
        /// Returns the first section whose name matches exactly, or null if none does.
        /// </summary>
        public MeasuredCrossSection GetNodeByName(string p) { foreach (MeasuredCrossSection cs in crossSections) { if (cs.Name == p) return cs; } return null; }

        public MeasuredCrossSection GetNearestSection(GeoAPI.Geometries.IPoint Point1)
        {
            MeasuredCrossSection retval = null;
            double min = double.MaxValue;
            double d;
            foreach (MeasuredCrossSection cross in crossSections)
            {
                d = cross.Localization.Distance(Point1);
                // Strict comparison keeps the earlier section on ties: distances 3, 1, 1 return
                // the second section. An empty list returns null.
                if (d < min)
                {
                    min = d;
                    retval = cross;
                }
            }
            return retval;
        }

        public GisDataItemTypes GisDataItemType { get { return GisDataItemTypes.MeasuredCrossSection; } }

    }
}
