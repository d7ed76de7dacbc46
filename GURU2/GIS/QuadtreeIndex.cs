/*
 * Builds, stores and queries a spatial index over geographic features: the globe is cut into eight
 * 90-by-90-degree root cells, four north and four south, each the root of a quadtree of
 * QuadtreeBranch cells holding the record numbers of features whose bounds overlap them. Build
 * fills the roots and splits crowded cells breadth-first, each child searching only its parent's
 * features. ToStream flattens each tree into breadth-first records and packs the eight behind a
 * 72-byte header, which the stream constructor reads back. GetFeatureIndices cuts a query box at
 * the equator, the antimeridian and column edges, then walks each piece down to the smallest cell
 * holding it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.IO.Compression;
using GURU2.GIS;
using System.Windows;

namespace GURU2.GIS
{
    /// <summary>
    /// A cell bounded by west/east longitude and north/south latitude. When present, Children has
    /// four entries in the order NW, SW, NE, SE, as Branch and FromStream create it and as
    /// GetFeatureIndices and DrawBranch read it.
    /// </summary>
    public class QuadtreeBranch
    {
        /// <summary>
        /// Stays -1 until Flatten numbers the tree breadth-first from 0.
        /// </summary>
        public int ID = -1;
        public int Layer = -1;
        public QuadtreeBranch Parent = null;
        public QuadtreeBranch[] Children = null;
        /// <summary>
        /// Children's IDs, used only while writing and reading streams; FromStream clears it once
        /// links are resolved.
        /// </summary>
        public int[] ChildIndices = null;
        /// <summary>
        /// Record numbers from GetRecordNumber, not positions in the feature list. Build sets it to
        /// null on new children to mark them as not yet filled.
        /// </summary>
        public List<int> ContainedFeatures = new List<int>();
        /// <summary>
        /// The Feature objects behind ContainedFeatures, kept so each child searches only its
        /// parent's features; it stays null for branches read from a stream.
        /// </summary>
        public List<Feature> ImportFeatures = null;
        /// <summary>
        /// Negative infinity marks bounds not yet set, which the parameterless constructor leaves
        /// until FromStream fills them.
        /// </summary>
        public double WLon = double.NegativeInfinity;
        public double ELon = double.NegativeInfinity;
        public double NLat = double.NegativeInfinity;
        public double SLat = double.NegativeInfinity;

        /// <summary>
        /// Only use when reading from file
        /// </summary>
        protected QuadtreeBranch() { }
        public QuadtreeBranch(double WLon, double ELon, double NLat, double SLat)
        {
            this.WLon = WLon;
            this.ELon = ELon;
            this.NLat = NLat;
            this.SLat = SLat;
        }

        /// <summary>
        /// Reads records until the stream ends: an int ID, the bounds as doubles in N, S, W, E
        /// order, a feature count followed by that many ints, and four child positions. Child
        /// positions are used as indexes into the order records were read, which matches because
        /// ToStream writes Flatten's breadth-first list numbered from 0. The first record is
        /// returned as the root; Layer and Parent are not restored, and an empty stream makes
        /// branches[0] fail.
        /// </summary>
        public static QuadtreeBranch FromStream(Stream s)
        {
            BinaryReader br = new BinaryReader(s);
            List<QuadtreeBranch> branches = new List<QuadtreeBranch>(10000);

            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                QuadtreeBranch reading = new QuadtreeBranch();

                // id
                reading.ID = br.ReadInt32();

                // lat/long values
                reading.NLat = br.ReadDouble();
                reading.SLat = br.ReadDouble();
                reading.WLon = br.ReadDouble();
                reading.ELon = br.ReadDouble();

                // indices of features
                int count = br.ReadInt32();
                reading.ContainedFeatures = new List<int>(count);
                for (int i = 0; i < count; i++)
                {
                    int index = br.ReadInt32();
                    reading.ContainedFeatures.Add(index);
                }

                // indices of children
                reading.ChildIndices = new int[4];
                for (int i = 0; i < 4; i++) reading.ChildIndices[i] = br.ReadInt32();

                branches.Add(reading);
            }

            for (int q = 0; q < branches.Count; q++)
            {
                QuadtreeBranch b = branches[q];
                // A leaf is written with all four child positions as -1, so checking the first is
                // enough.
                if (b.ChildIndices[0] != -1)
                {
                    b.Children = new QuadtreeBranch[4];
                    for (int i = 0; i < 4; i++)
                    {
                        b.Children[i] = branches[b.ChildIndices[i]];
                    }
                }
                else
                {
                    b.Children = null;
                }
                b.ChildIndices = null;
            }

            return branches[0];
        }

        /// <summary>
        /// Records every feature whose bounds overlap this branch, edges included. A feature can
        /// therefore land in several branches. The bounds are read as [west, south, east, north].
        /// </summary>
        public void FindContainedFeatures(List<Feature> Features)
        {
            // Both lists are replaced on each call; ImportFeatures keeps the matching Feature
            // objects so children can search this subset instead of the full set.
            ContainedFeatures = new List<int>();
            ImportFeatures = new List<Feature>();

            foreach (Feature i in Features)
            {
                List<double[]> Bnds = new List<double[]>();
                double[] Bsingle = i.GetBounds();
                Bnds.Add(Bsingle);

                foreach (double[] bnd in Bnds)
                {
                    double bwlon = bnd[0];
                    double benlon = bnd[2];
                    double bnlat = bnd[1];
                    double bslat = bnd[3];

                    // For a cell spanning longitude -90 to 0 and latitude 0 to 90, bounds [0, 10,
                    // 20, 30] touch only the east edge and are still recorded.
                    if (bwlon <= this.ELon && benlon >= this.WLon && bnlat <= this.NLat && bslat >= this.SLat)
                    {
                        ImportFeatures.Add(i);
                        ContainedFeatures.Add(i.GetRecordNumber());
                    }
                }
            }
        }

        /// <summary>
        /// Splits the cell into four equal quadrants one layer deeper. For a cell spanning -180 to
        /// -90 longitude and 90 to 0 latitude, both half-spans are 45, so NW covers -180..-135 by
        /// 90..45 and SE covers -135..-90 by 45..0. New children have ID -1, so ChildIndices holds
        /// -1s until Flatten renumbers the tree.
        /// </summary>
        public QuadtreeBranch[] Branch()
        {
            double span = (ELon - WLon) / 2.0;
            double dpsan = (NLat - SLat) / 2.0;

            // NW
            QuadtreeBranch nw = new QuadtreeBranch(WLon, WLon + span, NLat, NLat - dpsan);
            nw.Parent = this;
            nw.Layer = Layer + 1;

            // SW
            QuadtreeBranch sw = new QuadtreeBranch(WLon, WLon + span, SLat + dpsan, SLat);
            sw.Parent = this;
            sw.Layer = Layer + 1;

            // NE
            QuadtreeBranch ne = new QuadtreeBranch(ELon - span, ELon, NLat, NLat - dpsan);
            ne.Parent = this;
            ne.Layer = Layer + 1;

            // SE
            QuadtreeBranch se = new QuadtreeBranch(ELon - span, ELon, SLat + dpsan, SLat);
            se.Parent = this;
            se.Layer = Layer + 1;

            Children = new QuadtreeBranch[4] { nw, sw, ne, se };
            ChildIndices = new int[4] { nw.ID, sw.ID, ne.ID, se.ID };

            return Children;
        }

        /// <summary>
        /// Writes the subtree in the layout FromStream reads, after Flatten renumbers every branch.
        /// The MemoryStream capacity is only a starting size, and the stream is returned positioned
        /// at its end, so a reader must rewind it.
        /// </summary>
        public Stream ToStream()
        {
            // Flatten tree to array of branches
            QuadtreeBranch[] flat = this.Flatten();

            MemoryStream ms = new MemoryStream(flat.Length * 24 + flat.Select(x => x.ContainedFeatures.Count * 4).Sum());
            BinaryWriter bw = new BinaryWriter(ms);
            foreach (QuadtreeBranch qtb in flat)
            {
                // branch id
                bw.Write(qtb.ID);

                // lat/long values
                bw.Write(qtb.NLat);
                bw.Write(qtb.SLat);
                bw.Write(qtb.WLon);
                bw.Write(qtb.ELon);

                // ids of features
                bw.Write(qtb.ContainedFeatures.Count);
                foreach (int i in qtb.ContainedFeatures) bw.Write(i);

                // ids of children
                if (qtb.Children != null)
                {
                    foreach (QuadtreeBranch j in qtb.Children) bw.Write(j.ID);
                }
                else
                {
                    bw.Write(-1);
                    bw.Write(-1);
                    bw.Write(-1);
                    bw.Write(-1);
                }
            }

            return ms;
        }

        public void Index()
        {
        }

        /// <summary>
        /// Numbers this branch and all its descendants breadth-first from 0, overwriting their IDs,
        /// then fills ChildIndices from the new IDs. The root therefore comes first, which
        /// FromStream relies on when it returns branches[0].
        /// </summary>
        public QuadtreeBranch[] Flatten()
        {
            int ID = 0;
            Queue<QuadtreeBranch> cand = new Queue<QuadtreeBranch>();
            List<QuadtreeBranch> final = new List<QuadtreeBranch>(10000);
            cand.Enqueue(this);
            while (cand.Count > 0)
            {
                QuadtreeBranch b = cand.Dequeue();
                b.ID = ID++;
                final.Add(b);

                if (b.Children != null)
                {
                    foreach (QuadtreeBranch k in b.Children) cand.Enqueue(k);
                }
            }

            for (int p = 0; p < final.Count; p++)
            {
                if (final[p].Children != null)
                {
                    final[p].ChildIndices = new int[4];
                    for (int i = 0; i < 4; i++) final[p].ChildIndices[i] = final[p].Children[i].ID;
                }
            }

            return final.ToArray();
        }

        
    }


    public class QuadtreeIndex
    {
        private Color[] Colors;
        /// <summary>
        /// Build stops splitting at layer MaxLayer, leaves cells with MinFeatures or fewer features
        /// unsplit, and stops starting new layers once more than MaxBranches branches exist.
        /// </summary>
        private static int MaxLayer = 10;
        private static int MinFeatures = 3;
        private static int MaxBranches = 10000;

        /// <summary>
        /// Deepest layer Build has created; DrawBranch scales shading by it, and it stays -1 if
        /// nothing splits or the index was read from a stream.
        /// </summary>
        private int LongestBranch = -1;

        private List<QuadtreeBranch> Tree = new List<QuadtreeBranch>();

        /// <summary>
        /// Indexes 0–3 are 90-degree columns from -180 eastward covering latitude 0 to 90, and
        /// indexes 4–7 the same columns from 0 down to -90; GetFeatureIndices and ToImage rely on
        /// this order.
        /// </summary>
        public QuadtreeIndex()
        {
            for (int i = 0; i < 4; i++)
            {
                QuadtreeBranch qt = new QuadtreeBranch(-180.0 + i * 90.0, -90.0 + i * 90, 90.0, 0.0);
                Tree.Add(qt);
            }
            for (int i = 0; i < 4; i++)
            {
                QuadtreeBranch qt = new QuadtreeBranch(-180.0 + i * 90.0, -90.0 + i * 90, 0.0, -90.0);
                Tree.Add(qt);
            }
        }

        /// <summary>
        /// Reads the layout ToStream writes: a 4-byte magic, an int total size, then eight
        /// offset/size pairs, each locating one root's records. Each run is copied into its own
        /// MemoryStream before parsing, and closing the reader at the end also closes s.
        /// </summary>
        public QuadtreeIndex(Stream s)
        {
            BinaryReader br = new BinaryReader(s);
            byte[] mag = br.ReadBytes(4);
            int off = br.ReadInt32();
            int[] Offsets = new int[8];
            int[] Sizes = new int[8];
            for (int i = 0; i < 8; i++)
            {
                Offsets[i] = br.ReadInt32();
                Sizes[i] = br.ReadInt32();
            }

            // Each branch is read into its own memory stream instead of seeking back and forth
            MemoryStream[] BranchReaders = new MemoryStream[8];

            for (int i = 0; i < 8; i++)
            {
                br.BaseStream.Position = Offsets[i];
                BranchReaders[i] = new MemoryStream(br.ReadBytes(Sizes[i]));
            }

            Tree = new List<QuadtreeBranch>(8); 
            for (int i = 0; i < BranchReaders.Length; i++) Tree.Add(QuadtreeBranch.FromStream(BranchReaders[i]));
            br.Close();
        }

        /// <summary>
        /// Returns record numbers of features that may overlap the box from (x1, y1) to (x2, y2), x
        /// as longitude and y as latitude. The result can include features outside the box and can
        /// repeat a record when several pieces reach the same feature.
        /// </summary>
        public int[] GetFeatureIndices(double x1, double y1, double x2, double y2)
        {
            bool interp = false;
            int[] output;

            // A box spanning the equator is split into a northern and a southern part, each kept a
            // millionth of a degree off 0 so it falls wholly in one row of roots.
            if (y1 < 0 && y2 > 0)
            {
                int[] f1 = GetFeatureIndices(x1, 0.000001, x2, y2);
                int[] f2 = GetFeatureIndices(x1, y1, x2, -0.000001);
                output = f1.Concat(f2).ToArray();
                interp = true;
            }
            else if (x2 < x1)
            {
                // x2 below x1 means the box wraps past 180 degrees, so it is queried as one part
                // from the western edge to x2 and one from x1 to the eastern edge.
                int[] f1 = GetFeatureIndices(-179.99999, y1, x2, y2);
                int[] f2 = GetFeatureIndices(x1, y1, 179.99999, y2);
                output = f1.Concat(f2).ToArray();
                interp = true;
            }
            else if ((int)(x1 / 90.0) != (int)(x2 / 90.0) || (x1 < 0 && x2 > 0))
            {
                // Reached when the box crosses a 90-degree column edge; the int casts truncate
                // toward zero, so -45 and 45 both give 0 and the sign test catches crossing 0. For
                // x1 = -100 and x2 = 100 the pieces are -100..-90, -90..0, 0..90 and 90..100, each
                // nudged inward by a millionth of a degree and queried on its own.
                List<int[]> DataSets = new List<int[]>(16);


                double previous = x1;
                double next = Math.Floor(x1 / 90.0) * 90.0 + 90.0;
                while (next < x2)
                {
                    int[] set = GetFeatureIndices(previous + 0.000001, y1, next - 0.000001, y2);
                    DataSets.Add(set);

                    previous = next;
                    next += 90;
                }

                int[] last = GetFeatureIndices(previous + 0.000001, y1, x2, y2);
                DataSets.Add(last);

                IEnumerable<int> end = new List<int>(1000);
                foreach (int[] set in DataSets)
                {
                    if (set != null) end = end.Concat(set);
                }

                output = end.ToArray();
            }
            else
            {
                // The box now lies in one root: the midpoint picks the column, clamped to 0–3, and
                // a midpoint latitude above 0 picks the northern row.
                double xm = (x2 + x1) / 2;
                double ym = (y2 + y1) / 2;

                int x_index = (int)((xm + 180.0) / 90.0);
                x_index = (x_index < 0 ? 0 : x_index);
                x_index = (x_index > 3 ? 3 : x_index);
                int y_index = (ym > 0 ? 0 : 4);


                QuadtreeBranch qtb = Tree[x_index + y_index];

                // Each pass maps both corners to a half of the current cell, 0 or 1 per axis,
                // clamped so points on or past an edge stay in range. For a cell spanning -90 to
                // 0, x1 = -80 gives (10 / 90) × 2 = 0.22 → 0 and x2 = -50 gives 0.89 → 0, so both
                // lie in the western half.
                while (true)
                {
                    // X
                    int xleft = (int)((x1 - qtb.WLon) / (qtb.ELon - qtb.WLon) * 2);
                    xleft = (xleft > 1 ? 1 : xleft);
                    xleft = (xleft < 0 ? 0 : xleft);

                    int xright = (int)((x2 - qtb.WLon) / (qtb.ELon - qtb.WLon) * 2);
                    xright = (xright > 1 ? 1 : xright);
                    xright = (xright < 0 ? 0 : xright);

                    int ybot = (int)((y1 - qtb.SLat) / (qtb.NLat - qtb.SLat) * 2);
                    ybot = (ybot > 1 ? 1 : ybot);
                    ybot = (ybot < 0 ? 0 : ybot);

                    int ytop = (int)((y2 - qtb.SLat) / (qtb.NLat - qtb.SLat) * 2);
                    ytop = (ytop > 1 ? 1 : ytop);
                    ytop = (ytop < 0 ? 0 : ytop);

                    // While both corners share one quadrant and the cell has children, the walk
                    // descends, the quadrant codes matching the NW, SW, NE, SE order. Otherwise
                    // this cell is the smallest one holding the whole box and its list is the
                    // answer.
                    if (xleft == xright && ybot == ytop && qtb.Children != null)
                    {
                        if (xleft == 0 && ybot == 1)
                        {
                            qtb = qtb.Children[0];
                        }
                        else if (xleft == 0 && ybot == 0)
                        {
                            qtb = qtb.Children[1];
                        }
                        else if (xleft == 1 && ybot == 1)
                        {
                            qtb = qtb.Children[2];
                        }
                        else if (xleft == 1 && ybot == 0)
                        {
                            qtb = qtb.Children[3];
                        }
                    }
                    else
                    {
                        output = qtb.ContainedFeatures.ToArray();
                        break;
                    }
                }

            }
            return output;
        }

        /// <summary>
        /// Record numbers are taken as 1-based: record n sets Mask[n - 1], so every returned record
        /// must lie in 1..size or the write fails.
        /// </summary>
        public bool[] GetRenderArray(int size, double x1, double y1, double x2, double y2)
        {
            bool[] Mask = new bool[size];
            int[] Indices = GetFeatureIndices(x1, y1, x2, y2);
            foreach (int i in Indices) Mask[i - 1] = true;
            return Mask;
        }

        public void Build(Shapefile shp)
        {
            this.Build(shp.Features.ToArray());
        }

        /// <summary>
        /// Assigns every feature to the eight roots, then splits cells breadth-first. A leaf splits
        /// when it holds more than MinFeatures features, lies above MaxLayer and splitting is still
        /// allowed; its children get a null list and are queued. A child dequeued with a null list
        /// is filled from its parent's ImportFeatures and queued again, so it can split on a later
        /// pass.
        /// </summary>
        public void Build(Feature[] Features)
        {
            Queue<QuadtreeBranch> Queue = new Queue<QuadtreeBranch>();

            foreach (QuadtreeBranch qt in Tree)
            {
                qt.Layer = 0;
                qt.FindContainedFeatures(Features.ToList());
                Queue.Enqueue(qt);
            }

            int TotalBranches = 8;
            int LastLayer = -1;
            bool flip = true;

            while (Queue.Count > 0)
            {
                QuadtreeBranch b = Queue.Dequeue();

                // The branch cap is checked only when the layer changes, so the total can pass
                // MaxBranches before splitting stops.
                if (b.Layer != LastLayer)
                {
                    if (TotalBranches > MaxBranches) flip = false;
                    LastLayer = b.Layer;
                }

                if (b.Children == null && b.ContainedFeatures != null && b.ContainedFeatures.Count > MinFeatures && b.Layer < MaxLayer && flip)
                {

                    QuadtreeBranch[] Branches = b.Branch();
                    TotalBranches += 4;

                    if (Branches[0].Layer > LongestBranch) LongestBranch = Branches[0].Layer;

                    foreach (QuadtreeBranch c in Branches)
                    {
                        c.ContainedFeatures = null;
                        Queue.Enqueue(c);
                    }
                }

                if (b.Children == null && b.ContainedFeatures == null)
                {
                    b.FindContainedFeatures(b.Parent.ImportFeatures);
                    QuadtreeBranch[] children = b.Parent.Children;

                    // Once all four siblings are filled, the split is undone when each holds as
                    // many features as the parent, since children draw only from the parent's
                    // features and the split then narrowed nothing.
                    if (children[0].ContainedFeatures != null && children[1].ContainedFeatures != null
                        && children[2].ContainedFeatures != null && children[3].ContainedFeatures != null)
                    {
                        int[] c0 = children[0].ContainedFeatures.OrderBy(x => x).ToArray();
                        int[] c1 = children[1].ContainedFeatures.OrderBy(x => x).ToArray();
                        int[] c2 = children[2].ContainedFeatures.OrderBy(x => x).ToArray();
                        int[] c3 = children[3].ContainedFeatures.OrderBy(x => x).ToArray();


                        if (c0.Count() == c1.Count() &&
                            c1.Count() == c2.Count() &&
                            c2.Count() == c3.Count() &&
                            c0.Count() == b.Parent.ContainedFeatures.Count)
                        {
                            b.Parent.Children = null;
                        }

                    }

                    // Queued again with its list now filled, so the split check above can run on
                    // it.
                    Queue.Enqueue(b);
                }
            }
        }

        public Stream ToStream()
        {
            // Header size: three magic chars written as one byte each plus a zero byte, a 4-byte
            // total size, and eight 8-byte offset/size pairs, so 4 + 4 + 64 = 72.
            int table_start = 72;
            // Starts with room for 80,000,000 bytes; the stream still grows if the data needs
            // more.
            MemoryStream ms = new MemoryStream(80000000);
            BinaryWriter bw = new BinaryWriter(ms);

            // Magic
            bw.Write(new char[] { 'Q', 'T', 'X' });
            bw.Write((byte)0x00);

            // Tree branches to stream
            Stream[] BranchStreams = new Stream[8];
            for (int i = 0; i < 8; i++) BranchStreams[i] = Tree[i].ToStream();

            // Offsets
            int[] Offsets = new int[8];
            Offsets[0] = table_start;
            // Each root's records follow the previous root's, so offsets are running sums from 72;
            // with first lengths 100 and 250, the first three offsets are 72, 172 and 422.
            for (int i = 1; i < 8; i++) Offsets[i] = (int)(Offsets[i - 1] + BranchStreams[i - 1].Length);

            // Filesize
            int sum = (int)BranchStreams.Select(x => x.Length).Sum();
            int totalsize = sum + table_start;
            bw.Write(totalsize);

            // Write offset table
            for (int i = 0; i < 8; i++)
            {
                bw.Write(Offsets[i]);
                bw.Write((int)BranchStreams[i].Length);
            }

            // Write branch list
            for (int i = 0; i < 8; i++)
            {
                BinaryReader br = new BinaryReader(BranchStreams[i]);
                // Branch streams come back positioned at their end, so each is rewound before
                // copying.
                br.BaseStream.Position = 0;
                byte[] data = br.ReadBytes((int)br.BaseStream.Length);
                bw.Write(data);
            }

            for (int i = 0; i < 8; i++) BranchStreams[i].Dispose();

            // Rewound so the caller reads the file from its start.
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// Removes child branches whose contained feature IDs are identical to each other
        /// </summary>
        /// <param name="Branch"></param>
        private void PurgeDuplicates(QuadtreeBranch Branch)
        {

            // Walks the subtree breadth-first; a branch also loses its children when any child's
            // list is still null, and children of a pruned branch are not visited.
            if (Branch.Children == null) return;

            Queue<QuadtreeBranch> Queue = new Queue<QuadtreeBranch>();

            Queue.Enqueue(Branch);

            while (Queue.Count > 0)
            {
                QuadtreeBranch b = Queue.Dequeue();

                if (b.Children == null ||
                    b.Children[0].ContainedFeatures == null ||
                    b.Children[1].ContainedFeatures == null ||
                    b.Children[2].ContainedFeatures == null ||
                    b.Children[3].ContainedFeatures == null)
                {
                    b.Children = null;
                    continue;
                }

                int[] c0 = b.Children[0].ContainedFeatures.OrderBy(x => x).ToArray();
                int[] c1 = b.Children[1].ContainedFeatures.OrderBy(x => x).ToArray();
                int[] c2 = b.Children[2].ContainedFeatures.OrderBy(x => x).ToArray();
                int[] c3 = b.Children[3].ContainedFeatures.OrderBy(x => x).ToArray();

                if (c0.SequenceEqual(c1) && c0.SequenceEqual(c2) && c0.SequenceEqual(c3))
                {
                    b.Children = null;
                    continue;
                }

                Queue.Enqueue(b.Children[0]);
                Queue.Enqueue(b.Children[1]);
                Queue.Enqueue(b.Children[2]);
                Queue.Enqueue(b.Children[3]);
            }

        }

        /// <summary>
        /// Draws the eight roots as 1024-pixel squares on a 4096 × 2048 bitmap, northern roots in
        /// the top row and southern in the bottom, in the constructor's column order, and saves it
        /// to path.
        /// </summary>
        public void ToImage(string path)
        {
            int size = 1024;

            Colors = new Color[11];
            Colors[0] = Color.DarkGray;
            Colors[1] = Color.DarkSlateBlue;
            Colors[2] = Color.DarkRed;
            Colors[3] = Color.DarkGreen;
            Colors[4] = Color.Purple;
            Colors[5] = Color.SeaGreen;
            Colors[6] = Color.DarkOrange;
            Colors[7] = Color.DarkBlue;
            Colors[8] = Color.IndianRed;
            Colors[9] = Color.ForestGreen;
            Colors[10] = Color.DarkMagenta;
            Colors[10] = Color.MediumTurquoise;
            

            System.Drawing.Bitmap bm = new System.Drawing.Bitmap(size * 4, size * 2);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bm);
            DrawBranch(Tree[0], g, 0, 0, 1024);
            DrawBranch(Tree[1], g, 1024, 0, 1024);
            DrawBranch(Tree[2], g, 2048, 0, 1024);
            DrawBranch(Tree[3], g, 3072, 0, 1024);

            DrawBranch(Tree[4], g, 0, 1024, 1024);
            DrawBranch(Tree[5], g, 1024, 1024, 1024);
            DrawBranch(Tree[6], g, 2048, 1024, 1024);
            DrawBranch(Tree[7], g, 3072, 1024, 1024);

            bm.Save(path);
        }

        /// <summary>
        /// Leaves get a grey that darkens by layer: brightness starts at 200 and drops by 200 /
        /// LongestBranch per layer with integer division, so with LongestBranch 10 a layer-3 cell
        /// gets 140. A random blend of up to 25% toward white then sets neighbouring cells apart.
        /// Other branches recurse into half-size squares: NW top-left, SW bottom-left, NE
        /// top-right, SE bottom-right.
        /// </summary>
        private void DrawBranch(QuadtreeBranch qtb, System.Drawing.Graphics g, int x, int y, int size)
        {
            if (qtb.Children == null)
            {
                System.Drawing.Color c = System.Drawing.Color.Black;

                int max = 200;
                int min = 0;
                int max_layer = LongestBranch;
                int sub = (min - max) / max_layer;
                int bright = max + sub * qtb.Layer;

                c = System.Drawing.Color.FromArgb(bright, bright, bright);

                double d = r.NextDouble() * 0.25;
                int red = (int)((255.0 * d) + (c.R * (1.0 - d)) );
                int gre = (int)((255.0 * d) + (c.G * (1.0 - d)));
                int blu = (int)((255.0 * d) + (c.B * (1.0 - d)));
                if (red > 255) red = 255;
                if (gre > 255) gre = 255;
                if (blu > 255) blu = 255;
                if (red < 0) red = 0;
                if (gre < 0) gre = 0;
                if (blu < 0) blu = 0;

                g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(red, gre, blu)), new System.Drawing.Rectangle(x, y, size, size));
            }
            else
            {
                this.DrawBranch(qtb.Children[0], g, x, y, size / 2);
                this.DrawBranch(qtb.Children[1], g, x, y + size / 2, size / 2);
                this.DrawBranch(qtb.Children[2], g, x + size / 2, y, size / 2);
                this.DrawBranch(qtb.Children[3], g, x + size / 2, y + size / 2, size / 2);
            }
        }

        /// <summary>
        /// Shared by DrawBranch's blend and GetRandomColor; each component from Next(0, 255) lies
        /// in 0–254.
        /// </summary>
        Random r = new Random();
        private Color GetRandomColor()
        {
            return Color.FromArgb(r.Next(0, 255), r.Next(0, 255), r.Next(0, 255));
        }
    }
}
