/*
 * Reads and writes a set of valued points as a NetTopologySuite MultiPoint. CreateFromFile parses
 * the projection keyword and every point block through EnterData. IsXYZPointsFile accepts a file
 * only if that parse succeeds and yields at least one point. SaveAs writes the same layout back,
 * so a saved file reads in again as the same points.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CalviNor.Utils;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// Points with a value (Z), kept in a MOHID .xyz file: an optional PROJ4_STRING line, then
    /// "x y z" lines between &lt;begin_xyz&gt; and &lt;end_xyz&gt;.
    /// </summary>
    public class XYZPoints : MultiPoint
    {
        public string ProjProjectionString { get; set; }

        public XYZPoints(IPoint[] points)
            : base(points)
        {
        }

        public static XYZPoints CreateFromFile(string fileName)
        {
            using (EnterData ed = new EnterData(fileName, FileAccess.Read))
            {
                string proj4 = null;
                ed.GetData("PROJ4_STRING", ref proj4);
                var points = new List<IPoint>();
                // Every block in the file is read in turn, so points from several blocks join into
                // one set.
                while (ed.ExtractBlock("<begin_xyz>", "<end_xyz>"))
                {
                    EnterDataBlock limits = ed.GetReadingLimits();
                    for (int i = limits.StartLine; i <= limits.EndLine; i++)
                    {
                        // Spaces and tabs both split a line and runs of them count as one. Lines
                        // with fewer than three numbers are skipped and any fourth number is
                        // ignored, so "1.5\t2  10 7" gives the point (1.5, 2, 10).
                        string[] p = ed.GetFullLine(i).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (p.Length >= 3)
                            points.Add(new Point(EnterData.ConvertToDouble(p[0]), EnterData.ConvertToDouble(p[1]), EnterData.ConvertToDouble(p[2])));
                    }
                }
                return new XYZPoints(points.ToArray()) { ProjProjectionString = proj4 };
            }
        }

        public static bool IsXYZPointsFile(string fileName)
        {
            try
            {
                // A missing file, a parse error and a file without points all give false.
                return CreateFromFile(fileName).Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void SaveAs(string fileName)
        {
            using (EnterData ed = new EnterData(fileName, FileAccess.Write))
            {
                // The projection line is written only when a projection string is set.
                if (!string.IsNullOrEmpty(ProjProjectionString)) ed.WriteLine("PROJ4_STRING", ProjProjectionString);
                ed.WriteLine("<begin_xyz>");
                foreach (IPoint p in Geometries)
                    ed.WriteLine(string.Join(" ", new[] { p.X, p.Y, p.Z }.Select(v => v.ToString("R", CultureInfo.InvariantCulture))));
                ed.WriteLine("<end_xyz>");
                ed.Save();
            }
        }
    }
}
