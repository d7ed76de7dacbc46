/*
 * Pairs geometries with names and moves collections of them between memory and files. Load and
 * SaveAs both choose the format from the lower-cased file extension. .xml stores well-known text
 * with Name and ExternalID attributes and the Proj4String on the root; .xyz, .lin and any other
 * extension are plain block files of points, lines or polygons. IsGeometryFile tries a full load
 * and treats any exception or an empty result as false. The block formats keep no projection or
 * external ID, so those survive only an .xml round trip. Point names survive .xyz, while lines and
 * polygons are renamed by position on load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CalviNor.Utils;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A geometry with a name (and an optional external ID).
    /// </summary>
    public class NamedGeometry
    {
        public string Name { get; set; }
        public IGeometry Geometry { get; set; }
        public string ExternalID { get; set; }

        public NamedGeometry(string name, IGeometry geometry)
        {
            Name = name;
            Geometry = geometry;
        }

        public NamedGeometry(string name, IGeometry geometry, string externalID)
            : this(name, geometry)
        {
            ExternalID = externalID;
        }
    }

    /// <summary>
    /// Named geometries kept in a file whose extension gives its format: .xml holds each geometry
    /// as well-known text with its name; .xyz points ("x y z name" lines between &lt;begin_xyz&gt;
    /// and &lt;end_xyz&gt;), .lin lines ("x y" lines between &lt;begin_line&gt; and &lt;end_line&gt;)
    /// and .xy polygons (between &lt;beginpolygon&gt; and &lt;endpolygon&gt;) are the MOHID files.
    /// </summary>
    public class NamedGeometryCollection
    {
        public IList<NamedGeometry> NamedGeometries { get; set; }
        /// <summary>
        /// Written and read only by the .xml format.
        /// </summary>
        public string Proj4String { get; set; }

        public NamedGeometryCollection()
        {
            NamedGeometries = new List<NamedGeometry>();
        }

        public void AddNamedGeometry(NamedGeometry namedGeometry)
        {
            NamedGeometries.Add(namedGeometry);
        }

        /// <summary>
        /// Saves each geometry of the collection, named by its position from 1.
        /// </summary>
        public static void SaveNTSGeometryCollection(IGeometryCollection geometries, string proj4String, string fileName)
        {
            var collection = new NamedGeometryCollection { Proj4String = proj4String };
            foreach (IGeometry g in geometries)
                collection.AddNamedGeometry(new NamedGeometry((collection.NamedGeometries.Count + 1).ToString(), g));
            collection.SaveAs(fileName);
        }

        public static bool IsGeometryFile(string fileName)
        {
            // Parses the whole file to decide, so it costs as much as Load.
            try
            {
                return Load(fileName).NamedGeometries.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static NamedGeometryCollection Load(string fileName)
        {
            var collection = new NamedGeometryCollection();
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            if (extension == ".xml")
            {
                XElement root = XDocument.Load(fileName).Root;
                // A missing attribute reads as null, because the explicit string cast of a null
                // XAttribute gives null. A file written by SaveAs holds empty strings instead,
                // since SaveAs writes "" for null.
                collection.Proj4String = (string)root.Attribute("Proj4String");
                foreach (XElement e in root.Elements("NamedGeometry"))
                    collection.AddNamedGeometry(new NamedGeometry((string)e.Attribute("Name"), new WKTReader().Read(e.Value), (string)e.Attribute("ExternalID")));
                return collection;
            }

            // Any extension other than .xyz and .lin, including .xy, is read as polygons.
            string kind = extension == ".xyz" ? "Point" : extension == ".lin" ? "Line" : "Polygon";
            // Null outside a begin/end block, so coordinate lines before the first <begin...> tag
            // are ignored.
            List<Coordinate> coordinates = null;
            foreach (string text in File.ReadAllLines(fileName))
            {
                string line = text.Trim();
                string[] p = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // Tags match by prefix, ignoring case, so <begin_xyz>, <begin_line> and
                // <beginpolygon> all open a block and any <end...> closes it.
                if (line.StartsWith("<begin", StringComparison.OrdinalIgnoreCase))
                    coordinates = new List<Coordinate>();
                else if (line.StartsWith("<end", StringComparison.OrdinalIgnoreCase))
                {
                    // Lines and polygons are built only when their block closes. Points were
                    // already added one per line, so for them the end tag only resets the block.
                    if (kind == "Line")
                        collection.AddNamedGeometry(new NamedGeometry("Line_" + (collection.NamedGeometries.Count + 1), new LineString(coordinates.ToArray())));
                    else if (kind == "Polygon")
                    {
                        Coordinate last = coordinates[coordinates.Count - 1];
                        // Closes the ring when the last coordinate differs from the first in X or
                        // Y. For example, a square listed by its four corners gets its first
                        // corner appended as a fifth.
                        if (coordinates[0].X != last.X || coordinates[0].Y != last.Y) coordinates.Add(coordinates[0]);
                        collection.AddNamedGeometry(new NamedGeometry("Polygon_" + (collection.NamedGeometries.Count + 1), new Polygon(new LinearRing(coordinates.ToArray()))));
                    }
                    coordinates = null;
                }
                else if (coordinates != null && p.Length >= 2 && !line.StartsWith("!"))
                {
                    // Z is read only for points that have a third column. Line and polygon
                    // coordinates get a NaN Z.
                    var c = new Coordinate(EnterData.ConvertToDouble(p[0]), EnterData.ConvertToDouble(p[1]), p.Length > 2 && kind == "Point" ? EnterData.ConvertToDouble(p[2]) : double.NaN);
                    if (kind == "Point")
                        collection.AddNamedGeometry(new NamedGeometry(p.Length > 3 ? p[3] : "Point_" + (collection.NamedGeometries.Count + 1), new Point(c)));
                    else
                        coordinates.Add(c);
                }
            }
            return collection;
        }

        public void SaveAs(string fileName)
        {
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            if (extension == ".xml")
            {
                // A null Proj4String, name or external ID is written as an empty attribute, so it
                // loads back as an empty string, not null.
                new XDocument(new XElement("NamedGeometryCollection", new XAttribute("Proj4String", Proj4String ?? ""),
                    NamedGeometries.Select(g => new XElement("NamedGeometry", new XAttribute("Name", g.Name ?? ""),
                        new XAttribute("ExternalID", g.ExternalID ?? ""), g.Geometry.AsText())))).Save(fileName);
                return;
            }

            var lines = new List<string>();
            if (extension == ".xyz") lines.Add("<begin_xyz>");
            foreach (NamedGeometry g in NamedGeometries)
            {
                if (extension == ".xyz")
                {
                    // In .xyz every geometry must be a point, and a NaN Z is written as 0. All
                    // points share one block.
                    IPoint p = (IPoint)g.Geometry;
                    lines.Add(Text(p.X) + " " + Text(p.Y) + " " + Text(double.IsNaN(p.Z) ? 0 : p.Z) + " " + g.Name);
                    continue;
                }
                // Lines are written as they are. For any other extension the geometry must be a
                // polygon, and only its exterior ring is written, so holes are dropped. Each line
                // or polygon gets its own block.
                IGeometry shape = extension == ".lin" ? g.Geometry : ((IPolygon)g.Geometry).ExteriorRing;
                lines.Add(extension == ".lin" ? "<begin_line>" : "<beginpolygon>");
                lines.AddRange(shape.Coordinates.Select(c => Text(c.X) + " " + Text(c.Y)));
                lines.Add(extension == ".lin" ? "<end_line>" : "<endpolygon>");
            }
            if (extension == ".xyz") lines.Add("<end_xyz>");
            File.WriteAllLines(fileName, lines);
        }

        static string Text(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
