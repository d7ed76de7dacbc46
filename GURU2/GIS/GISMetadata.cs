/*
 * Holds the metadata for GIS layers, shapefiles and their feature layers.
 * ShapefileMetadata.ToStream saves a shapefile's metadata as keyed text lines, and FromStream
 * reads them back. Each LAYR line is written by FeatureLayerMetadata.ToString and parsed by
 * FeatureLayerMetadata.FromString. Loading gives each feature layer a back-reference to its
 * shapefile, which GetRenderArray needs to size its result. Spatial indexes, geometry and textures
 * live only in memory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Media;
using GURU2.GIS.RTree;
using GURU2.Rendering;

namespace GURU2.GIS
{
    /// <summary>
    /// Base for the three layer metadata types: a Name plus the TVIExpanded and TVISelected flags,
    /// both false until set.
    /// </summary>
    public abstract class LayerMetadata
    {
        public string Name;
        public bool TVIExpanded = false;
        public bool TVISelected = false;

        protected LayerMetadata() {}
    }

    /// <summary>
    /// A named group of shapefiles with a DrawIndex and a Render switch; nothing in this class
    /// fills its lists, which start empty.
    /// </summary>
    public class GISLayerMetadata : LayerMetadata
    {
        public int DrawIndex;
        public bool Render = true;

        public List<bool> SHPVisibility = new List<bool>();

        public List<string> SHPNames = new List<string>();
        public List<ShapefileMetadata> SHPMetadata = new List<ShapefileMetadata>();
        public List<bool[]> LYRVisibility = new List<bool[]>();

        public GISLayerMetadata(string _Name)
        {
            Name = _Name;
        }
    }

    /// <summary>
    /// Per-shapefile state: the import figures and field table that ToStream and FromStream
    /// round-trip, plus a spatial index and geometry that are never written out.
    /// </summary>
    public class ShapefileMetadata : LayerMetadata
    {
        public string Path; // Shapefile Path
        public object PackageLock = new object();
        public bool UncommittedChanges = false;
        public bool Deleted = false;

        // Import Metadata
        public String Type; // String representation of ShapefileType
        public Int32 Records = 0;
        public Int32 Parts = 0;
        public Int32 Size = 0;
        public bool LoadGeometry = true;
        public bool Render = true;
        public String LookupFormat;
        public List<FeatureLayerMetadata> FeatureLayers = new List<FeatureLayerMetadata>();
        /// <summary>
        /// FieldNames, FieldTypes and FieldUniqueValueCount are read by the same index in ToStream,
        /// so they must stay the same length; FromStream appends to all three together.
        /// </summary>
        public List<String> FieldNames = new List<string>();
        public List<char> FieldTypes = new List<char>();
        public List<Int32> FieldUniqueValueCount = new List<int>();

        // Court-Index Matching
        public RTree<int> SpatialIndex;
        public int[] SpatialIndexIDMap;

        // Instancing
        public Rendering.GISGeometry Vertices = null;
        public Rendering.GISGeometry Fill = null;
        public PlaceLabelGeometry Labels = null;

        public ShapefileMetadata(string p) { Path = p; }

        /// <summary>
        /// Writes each value after a four-letter key and one space, the layout FromStream expects;
        /// bools come out as True or False, which Convert.ToBoolean reads back.
        /// </summary>
        public void ToStream(Stream s)
        {
            StreamWriter w = new StreamWriter(s);

            w.WriteLine("NAME " + Name);
            w.WriteLine("TYPE " + Type);
            w.WriteLine("NSHP " + Records.ToString());
            w.WriteLine("NPRT " + Parts.ToString());
            w.WriteLine("SIZE " + Size.ToString());
            w.WriteLine("FRMT " + LookupFormat);
            w.WriteLine("LOAD " + LoadGeometry.ToString());
            w.WriteLine("RNDR " + Render.ToString());
            // Each field becomes a line such as ATTR Name C 12; a name containing a space would
            // shift the tokens that FromStream reads by position.
            for (int i = 0; i < FieldNames.Count; i++)
                w.WriteLine(String.Format("ATTR {0} {1} {2}", FieldNames[i], FieldTypes[i], FieldUniqueValueCount[i].ToString()));
            // The typed call reaches FeatureLayerMetadata's own ToString, which hides
            // object.ToString rather than overriding it.
            for (int i = 0; i < FeatureLayers.Count; i++)
                w.WriteLine(FeatureLayers[i].ToString());

            // Closing the writer flushes it and also closes s.
            w.Close();
        }

        /// <summary>
        /// Unknown keys are ignored; a repeated scalar key keeps its last value, while ATTR and
        /// LAYR lines append.
        /// </summary>
        public static ShapefileMetadata FromStream(string SourceFile, Stream s)
        {
            StreamReader r = new StreamReader(s);
            ShapefileMetadata sm = new ShapefileMetadata(SourceFile);

            while (!r.EndOfStream)
            {
                string line = r.ReadLine();

                // Lines of five characters or fewer are skipped, so a key with an empty value,
                // such as the NAME line written for a null Name, leaves that field at its default.
                if (line.Length > 5)
                {
                    switch (line.Substring(0, 4))
                    {
                        case "NAME":
                            sm.Name = line.Substring(5); break;
                        case "TYPE":
                            sm.Type = line.Substring(5); break;
                        case "NSHP":
                            sm.Records = Convert.ToInt32(line.Substring(5)); break;
                        case "NPRT":
                            sm.Parts = Convert.ToInt32(line.Substring(5)); break;
                        case "SIZE":
                            sm.Size = Convert.ToInt32(line.Substring(5)); break;
                        case "FRMT":
                            sm.LookupFormat = line.Substring(5);  break;
                        case "LOAD":
                            sm.LoadGeometry = Convert.ToBoolean(line.Substring(5)); break;
                        case "RNDR":
                            sm.Render = Convert.ToBoolean(line.Substring(5)); break;
                        case "ATTR":
                            string[] tokens = line.Substring(5).Split(' ');
                            sm.FieldNames.Add(tokens[0]);
                            // Only the first character of the type token is kept, matching the
                            // single char that ToStream writes.
                            sm.FieldTypes.Add(tokens[1].ToCharArray()[0]);
                            sm.FieldUniqueValueCount.Add(Convert.ToInt32(tokens[2])); break;
                        case "LAYR":
                            FeatureLayerMetadata flm = FeatureLayerMetadata.FromString(line);
                            sm.FeatureLayers.Add(flm);
                            flm.sm = sm;
                            break;
                    }
                }
            }

            r.Close();

            return sm;
        }
    }

    /// <summary>
    /// One styled view of a shapefile's features. Only the fields handled by FromString and
    /// ToString persist; DrawDepth, SpatialIndex, MembershipTexture, MembershipRows and Labels stay
    /// in memory.
    /// </summary>
    public class FeatureLayerMetadata : LayerMetadata
    {
        public ShapefileMetadata sm;

        // Rendering
        public float DrawDepth = 0.6f;
        public bool Render = true;

        // Display Range
        public double MinScale;
        public double MaxScale;

        // Lines, filled polygons
        public Color ForeColor;
        public Color BgndColor;
        public Color FillColor;
        public bool EnableFG;
        public bool EnableBG;
        public bool EnableFill;
        public bool OverlayFG;
        public bool OverlayBG;
        public bool OverlayFill;
        public double ThicknessFG;
        public double ThicknessBG;

        // Matching 1: Attribute Field Lookup
        public bool EnableLookup;

        // Matching 2: Courts Using R-Tree
        public RTree<int> SpatialIndex;
        public TextureObject2D MembershipTexture;
        public int MembershipRows = -1;

        // Labeling
        public PlaceLabelGeometry Labels = null;
        public String LabelFormat;

        /*
            IMPORT
         */
        public static FeatureLayerMetadata FromString(string line)
        {
            // Parses the tokens by position: 0-1 scales, 2-13 three colors as A R G B, 14-19
            // enable and overlay flags, 20-21 thicknesses, 22 lookup, 23 render.
            FeatureLayerMetadata _new = new FeatureLayerMetadata();

            string[] tokens = line.Substring(5).Split(' ');
            _new.MinScale = Convert.ToDouble(tokens[0], CultureInfo.InvariantCulture);
            _new.MaxScale = Convert.ToDouble(tokens[1], CultureInfo.InvariantCulture);
            _new.ForeColor = Color.FromArgb(Convert.ToByte(tokens[2]), Convert.ToByte(tokens[3]), Convert.ToByte(tokens[4]), Convert.ToByte(tokens[5]));
            _new.BgndColor = Color.FromArgb(Convert.ToByte(tokens[6]), Convert.ToByte(tokens[7]), Convert.ToByte(tokens[8]), Convert.ToByte(tokens[9]));
            _new.FillColor = Color.FromArgb(Convert.ToByte(tokens[10]), Convert.ToByte(tokens[11]), Convert.ToByte(tokens[12]), Convert.ToByte(tokens[13]));
            _new.EnableFG = Convert.ToBoolean(tokens[14]);
            _new.EnableBG = Convert.ToBoolean(tokens[15]);
            _new.EnableFill = Convert.ToBoolean(tokens[16]);
            _new.OverlayFG = Convert.ToBoolean(tokens[17]);
            _new.OverlayBG = Convert.ToBoolean(tokens[18]);
            _new.OverlayFill = Convert.ToBoolean(tokens[19]);
            _new.ThicknessFG = Convert.ToDouble(tokens[20], CultureInfo.InvariantCulture);
            _new.ThicknessBG = Convert.ToDouble(tokens[21], CultureInfo.InvariantCulture);
            _new.EnableLookup = Convert.ToBoolean(tokens[22]);
            _new.Render = Convert.ToBoolean(tokens[23]);
            // The name is taken between the first two double quotes, so it may hold spaces but not
            // a quote; it comes after token 23, so its spaces do not shift the numbered tokens.
            int s = line.IndexOf('"') + 1;
            int e = line.IndexOf('"', s);
            _new.Name = line.Substring(s, e - s);
            // ToString always writes the braces, so a null LabelFormat is saved as {{}}. On
            // reading, s lands two characters before the end and }} is found right there, so
            // LabelFormat reads back as an empty string. A line without braces leaves it null.
            if (e < line.Length - 2)
            {
                s = line.IndexOf("{{", e + 1);
                if (s != -1 && s < line.Length - 2)
                {
                    s += 2;
                    e = line.IndexOf("}}", s);
                    if (e != -1)
                        _new.LabelFormat = line.Substring(s, e - s);
                }
            }
            return _new;
        }

        /*
            EXPORT 
         */
        public new string ToString()
        {
            // Emits the tokens in the order FromString reads them; a call through an object or
            // LayerMetadata reference runs object.ToString instead.
            StringBuilder sb = new StringBuilder(1000);
            sb.Append("LAYR ");
            // Doubles use the invariant culture, so the decimal separator is a period, as
            // FromString expects.
            sb.Append(String.Format(CultureInfo.InvariantCulture, "{0} {1} ", MinScale, MaxScale));
            sb.Append(String.Format("{0} {1} {2} {3} ", ForeColor.A, ForeColor.R, ForeColor.G, ForeColor.B));
            sb.Append(String.Format("{0} {1} {2} {3} ", BgndColor.A, BgndColor.R, BgndColor.G, BgndColor.B));
            sb.Append(String.Format("{0} {1} {2} {3} ", FillColor.A, FillColor.R, FillColor.G, FillColor.B));
            sb.Append(String.Format("{0} {1} {2} ", EnableFG, EnableBG, EnableFill));
            sb.Append(String.Format("{0} {1} {2} ", OverlayFG, OverlayBG, OverlayFill));
            sb.Append(String.Format(CultureInfo.InvariantCulture, "{0} {1} ", ThicknessFG, ThicknessBG));
            sb.Append(String.Format("{0} ", EnableLookup));
            sb.Append(String.Format("{0} ", Render));
            sb.Append("\"" + Name + "\" ");
            sb.Append("{{" + LabelFormat + "}}");
            return sb.ToString();
        }

        // Returns a bit array where each element is a boolean flagging a shape that intersects with the rectangle specified
        public bool[] GetRenderArray(double x1, double y1, double x2, double y2)
        {
            // Needs SpatialIndex built and sm set. IDs are treated as 1-based: with Records 4 and
            // hits {1, 3}, the result is [true, false, true, false].
            Rectangle retrieveRegion = new Rectangle((float)x1, (float)y1, (float)x2, (float)y2, 0, 0);
            int[] idSet = SpatialIndex.Intersects(retrieveRegion).ToArray();
            bool[] rset = new bool[sm.Records];
            foreach (int id in idSet) rset[id-1] = true;
            return rset;
        }
    }

    /// <summary>
    /// Holds one attribute field's name, type code and unique-value count, the same three values an
    /// ATTR line carries.
    /// </summary>
    public class ShapefileAttributeRow
    {
        public String Field { get; set; }
        public char Type { get; set; }
        public int Unique { get; set; }
    }
}
