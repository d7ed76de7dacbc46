/*
 * Loads, links and saves a drainage network kept in a keyword block file. The constructor reads
 * every node block, rewinds, reads every reach block, then calls ConnectNetwork to give each node
 * its upstream reaches and one downstream reach by ID. A network built or edited in code must call
 * ConnectNetwork itself after changing Reaches. Reaches hold only node IDs and look up their
 * nodes, line and length on every access through GetNodeByID, a linear search. NTSLine and Length
 * need both IDs to match existing nodes. Save writes all nodes, then all reaches, back to FileName
 * in the same layout.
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
    /// A drainage network: nodes joined by reaches that run from an upstream to a downstream node.
    /// Its file holds a &lt;BeginNode&gt; block per node (ID, COORDINATES, TERRAIN_LEVEL,
    /// MANNING_CHANNEL, DRAINED_AREA and the cross section) and a &lt;BeginReach&gt; block per reach
    /// (ID, UPSTREAM_NODE, DOWNSTREAM_NODE, STRAHLER_ORDER, ACTIVE).
    /// </summary>
    public class Network
    {
        public IList<NetworkNode> Nodes { get; set; }
        public IList<NetworkReach> Reaches { get; set; }
        public string ProjProjectionString { get; set; }
        public string FileName { get; set; }

        public Network()
        {
            Nodes = new List<NetworkNode>();
            Reaches = new List<NetworkReach>();
        }

        public Network(string fileName)
            : this()
        {
            FileName = fileName;
            using (EnterData ed = new EnterData(fileName, FileAccess.Read, true))
            {
                string proj4 = null;
                // PROJ4_STRING is optional. Without it the projection stays null and Save leaves
                // the keyword out.
                ed.GetData("PROJ4_STRING", ref proj4);
                ProjProjectionString = proj4;
                while (ed.ExtractBlock("<BeginNode>", "<EndNode>"))
                {
                    int id = 0;
                    // Every node block must give COORDINATES with at least two numbers; otherwise
                    // xy is not filled and building the node fails. ID defaults to 0.
                    double[] xy = null;
                    ed.GetData("ID", ref id);
                    ed.GetData("COORDINATES", ref xy);
                    NetworkNode node = new NetworkNode(this, id, new Coordinate(xy[0], xy[1]));
                    CrossSection cs = node.CrossSection;
                    // value and type are reused scratch variables. Each node or CrossSection
                    // property changes only when its GetData call reports success, so absent
                    // keywords keep the defaults.
                    double value = 0;
                    int type = 0;
                    if (ed.GetData("TERRAIN_LEVEL", ref value)) cs.TerrainLevel = value;
                    if (ed.GetData("MANNING_CHANNEL", ref value)) node.Manning = value;
                    if (ed.GetData("DRAINED_AREA", ref value)) node.DrainedArea = value;
                    // Section type and origin are read as integers and cast to the enums without a
                    // range check, so an unknown number survives as an undefined enum value.
                    if (ed.GetData("CROSS_SECTION_TYPE", ref type)) cs.SectionType = (CrossSection.CrossSectionTypes)type;
                    if (ed.GetData("SECTION_ORIGIN", ref type)) cs.SectionOrigin = (CrossSection.CrossSectionOrigin)type;
                    if (ed.GetData("BOTTOM_WIDTH", ref value)) cs.BottomWidth = value;
                    if (ed.GetData("TOP_WIDTH", ref value)) cs.TopWidth = value;
                    if (ed.GetData("HEIGHT", ref value)) cs.Height = value;
                    if (ed.ExtractBlock("<BeginSectionValues>", "<EndSectionValues>"))
                    {
                        EnterDataBlock limits = ed.GetReadingLimits();
                        // Each line of the nested block must hold an x and a y, added in order to
                        // SectionValues.
                        for (int i = limits.StartLine; i <= limits.EndLine; i++)
                        {
                            string[] p = ed.GetFullLine(i).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            cs.SectionValues.Add(new Point(EnterData.ConvertToDouble(p[0]), EnterData.ConvertToDouble(p[1])));
                        }
                        ed.ReleaseBlock();
                    }
                    Nodes.Add(node);
                }
                // The node loop ran ExtractBlock until it found no more blocks; rewinding lets the
                // reach loop search the file from the start.
                ed.RewindBuffer();
                while (ed.ExtractBlock("<BeginReach>", "<EndReach>"))
                {
                    // Defaults for missing keywords: Strahler order 1, active, and 0 for the ID
                    // and both node IDs.
                    int id = 0, up = 0, down = 0, order = 1;
                    bool active = true;
                    ed.GetData("ID", ref id);
                    ed.GetData("UPSTREAM_NODE", ref up);
                    ed.GetData("DOWNSTREAM_NODE", ref down);
                    ed.GetData("STRAHLER_ORDER", ref order);
                    ed.GetData("ACTIVE", ref active);
                    Reaches.Add(new NetworkReach(this, id, up, down) { StrahlerOrder = order, Active = active });
                }
            }
            // Links are made only after all nodes and reaches exist, because a reach may refer to
            // a node listed after it.
            ConnectNetwork();
        }

        public static bool IsNetworkFile(string fileName)
        {
            try
            {
                // Parses the whole file. Any exception, or a file with no node block, returns
                // false.
                return new Network(fileName).Nodes.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Links each node to the reaches leaving and entering it.
        /// </summary>
        public void ConnectNetwork()
        {
            foreach (NetworkNode node in Nodes)
            {
                // A node can collect several upstream reaches, as at a confluence, but keeps only
                // the first reach leaving it. With none, DownStreamReach is null.
                node.UpStreamReaches = Reaches.Where(r => r.DownStreamNodeID == node.ID).ToList();
                node.DownStreamReach = Reaches.FirstOrDefault(r => r.UpStreamNodeID == node.ID);
            }
        }

        public NetworkNode GetNodeByID(int id)
        {
            return Nodes.FirstOrDefault(n => n.ID == id);
        }

        public NetworkNode GetNearestNode(IPoint point)
        {
            // Compares planar distance to every node and returns null when the network has no
            // nodes. On a tie the earlier node in Nodes wins, because OrderBy is stable.
            return Nodes.OrderBy(n => n.Coordinate.Distance(point.Coordinate)).FirstOrDefault();
        }

        /// <summary>
        /// The lines of the reaches.
        /// </summary>
        public IGeometryCollection Geometry
        {
            // Built anew on every read. Each reach becomes a two-point line from its upstream node
            // to its downstream node.
            get { return new GeometryCollection(Reaches.Select(r => (IGeometry)r.NTSLine).ToArray()); }
        }

        public void Save()
        {
            using (EnterData ed = new EnterData(FileName, FileAccess.Write, true))
            {
                if (!string.IsNullOrEmpty(ProjProjectionString)) ed.WriteLine("PROJ4_STRING", ProjProjectionString);
                foreach (NetworkNode node in Nodes)
                {
                    CrossSection cs = node.CrossSection;
                    ed.WriteLine("<BeginNode>");
                    ed.WriteLine("ID", node.ID);
                    // Written as a pair so the constructor can read it back into its two-element
                    // array.
                    ed.WriteLine("COORDINATES", new[] { node.Coordinate.X, node.Coordinate.Y });
                    ed.WriteLine("TERRAIN_LEVEL", cs.TerrainLevel);
                    ed.WriteLine("MANNING_CHANNEL", node.Manning);
                    ed.WriteLine("DRAINED_AREA", node.DrainedArea);
                    ed.WriteLine("CROSS_SECTION_TYPE", (int)cs.SectionType);
                    ed.WriteLine("SECTION_ORIGIN", (int)cs.SectionOrigin);
                    ed.WriteLine("BOTTOM_WIDTH", cs.BottomWidth);
                    ed.WriteLine("TOP_WIDTH", cs.TopWidth);
                    ed.WriteLine("HEIGHT", cs.Height);
                    // The block is written only when values exist. On load, its absence leaves
                    // SectionValues empty, so a round trip keeps the same shape.
                    if (cs.SectionValues.Count > 0)
                    {
                        ed.WriteLine("<BeginSectionValues>");
                        foreach (IPoint p in cs.SectionValues)
                            ed.WriteLine(p.X.ToString("R", CultureInfo.InvariantCulture) + " " + p.Y.ToString("R", CultureInfo.InvariantCulture));
                        ed.WriteLine("<EndSectionValues>");
                    }
                    ed.WriteLine("<EndNode>");
                }
                foreach (NetworkReach reach in Reaches)
                {
                    ed.WriteLine("<BeginReach>");
                    ed.WriteLine("ID", reach.ID);
                    ed.WriteLine("UPSTREAM_NODE", reach.UpStreamNodeID);
                    ed.WriteLine("DOWNSTREAM_NODE", reach.DownStreamNodeID);
                    ed.WriteLine("STRAHLER_ORDER", reach.StrahlerOrder);
                    ed.WriteLine("ACTIVE", reach.Active);
                    ed.WriteLine("<EndReach>");
                }
                ed.Save();
            }
        }
    }

    public class NetworkNode
    {
        public Network Network { get; set; }
        public int ID { get; set; }
        public Coordinate Coordinate { get; set; }
        public CrossSection CrossSection { get; set; }
        public double DrainedArea { get; set; }
        public double Manning { get; set; }
        /// <summary>
        /// Starts empty and is filled by ConnectNetwork.
        /// </summary>
        public IList<NetworkReach> UpStreamReaches { get; set; }
        /// <summary>
        /// Set only by ConnectNetwork, and null for a node that no reach leaves.
        /// </summary>
        public NetworkReach DownStreamReach { get; set; }

        public NetworkNode(Network network, int id, Coordinate coordinate)
        {
            Network = network;
            ID = id;
            Coordinate = coordinate;
            // Each node gets its own empty CrossSection, which the Network constructor fills in
            // place.
            CrossSection = new CrossSection();
            UpStreamReaches = new List<NetworkReach>();
        }

        public IPoint CoordinateAsGeometry
        {
            get { return new Point(Coordinate); }
        }
    }

    public class NetworkReach
    {
        public Network Network { get; set; }
        public int ID { get; set; }
        public int UpStreamNodeID { get; set; }
        public int DownStreamNodeID { get; set; }
        public int StrahlerOrder { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// Not part of the file format: neither Save nor the Network constructor handles it.
        /// </summary>
        public double RenderSurfaceWidth { get; set; }

        public NetworkReach(Network network, int id, int upStreamNodeID, int downStreamNodeID)
        {
            Network = network;
            ID = id;
            UpStreamNodeID = upStreamNodeID;
            DownStreamNodeID = downStreamNodeID;
            // New reaches start active, the same default used when ACTIVE is absent from a file.
            Active = true;
        }

        public NetworkNode UpStreamNode
        {
            // Looked up by ID on every access, and null when no node has that ID.
            get { return Network.GetNodeByID(UpStreamNodeID); }
        }

        public NetworkNode DownStreamNode
        {
            get { return Network.GetNodeByID(DownStreamNodeID); }
        }

        public ILineString NTSLine
        {
            // Uses only the two end coordinates, so the line is always straight.
            get { return new LineString(new[] { UpStreamNode.Coordinate, DownStreamNode.Coordinate }); }
        }

        public double Length
        {
            // Planar length in coordinate units; for example, nodes at (0,0) and (3,4) give 5.
            get { return NTSLine.Length; }
        }
    }
}
