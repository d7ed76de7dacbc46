/*
 * Holds time-stamped latitude/longitude tracks and answers time queries against them. A track is
 * parsed from comma-separated text, from whitespace-separated text, or built from parallel lists.
 * Each set keeps its locations sorted by time plus a per-minute index that maps minutes since the
 * first fix to the last location in that minute; GetLocation and SetSelected start from that slot
 * and walk to the nearest fix. The string and list constructors register the set in the static All
 * list, and Draw renders every registered set that has point geometry, using SelectedIndex to
 * highlight the current fix.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;
using System;
using SlimDX.Direct3D11;
using SlimDX.DXGI;
using System.IO;
using GURU2.Rendering;
using GURU2.IO;
using System.Drawing;
using System.Globalization;

namespace GURU2.Data.Datasets
{
    /// <summary>
    /// One timestamped position; the sets below sort these by Time and filter out NaN latitudes.
    /// </summary>
    public class BasicLocation
    {
        public DateTime Time;
        public double Latitude = 0, Longitude = 0;
        public BasicLocation(DateTime inTime, double inLat, double inLon)
        {
            Time = inTime;
            Latitude = inLat;
            Longitude = inLon;
        }
    }

    public class BasicLocationSet
    {
        public static bool Render = true;
        /// <summary>
        /// Registry read by Draw; the string and list constructors append to it and nothing shown
        /// removes entries.
        /// </summary>
        public static List<BasicLocationSet> All = new List<BasicLocationSet>();
        public string Name = "";
        public System.Drawing.Color Fill = System.Drawing.Color.White;
        public System.Drawing.Color Border = System.Drawing.Color.Black;
        public System.Drawing.Color Selected = System.Drawing.Color.Red;
        /// <summary>
        /// The text constructors sort this ascending by Time and drop NaN latitudes. The index
        /// build and the nearest-fix walks rely on that order and on the array being non-empty.
        /// </summary>
        public BasicLocation[] Locations = null;
        /// <summary>
        /// Point geometry, set only by the list constructor; Draw skips sets where it is null.
        /// </summary>
        private GISGeometry geometry;
        /// <summary>
        /// Slot m holds the position in Locations of the last fix whose time is m whole minutes
        /// after the first fix, or -1 if no fix falls in that minute.
        /// </summary>
        private int[] Index = null;
        /// <summary>
        /// -1 means nothing selected; otherwise a position in Locations that Draw passes to the
        /// shader during the fill pass.
        /// </summary>
        private int SelectedIndex = -1;

        /// <summary>
        /// Parses a comma-separated log: the first line picks the column layout from a keyword, and
        /// any data row that fails to parse is dropped silently. Unlike the other constructors it
        /// neither builds geometry nor joins All, so Draw never shows it.
        /// </summary>
        public BasicLocationSet(Stream s)
        {
            StreamReader sr = new StreamReader(s);
            // Carriage returns are stripped so splitting on newline handles both CRLF and LF
            // files.
            var t = sr.ReadToEnd().Replace("\r", "");
            sr.Close();

            string[] lines = t.Split('\n');
            
            int position = -1;
            // The keyword picks the first latitude column: 9 for the first two layouts, 12 for the
            // third. For the first two, the name is the header text before its last underscore.
            if (lines[0].ToUpper().Contains("DOW"))
            {
                Fill = System.Drawing.Color.Blue;
                Name = lines[0].Substring(0, lines[0].LastIndexOf('_'));
                position = 9;
            }
            else if (lines[0].ToUpper().Contains("SCOUT"))
            {
                Fill = System.Drawing.Color.ForestGreen;
                Name = lines[0].Substring(0, lines[0].LastIndexOf('_'));
                position = 9;
            }
            else if (lines[0].ToUpper().Contains("POD"))
            {
                Name = "";
                Fill = System.Drawing.Color.Yellow;
                position = 12;
            }
            List<BasicLocation> NonSortedLocations = new List<BasicLocation>();
            // The first three lines are treated as headers.
            for (int i = 3; i < lines.Length; i++)
            {
                try
                {
                    var commasep = lines[i].Split(',');
                    DateTime datetime = DateTime.Parse(commasep[0].Replace("\"", ""));
                    // Each coordinate spans two columns, whole degrees then minutes; for example
                    // 35 and 30.0 give 35 + 30/60 = 35.5. Invariant culture makes the dot the
                    // decimal separator whatever the machine locale.
                    double lat = Convert.ToDouble(commasep[position], CultureInfo.InvariantCulture) + Convert.ToDouble(commasep[position + 1], CultureInfo.InvariantCulture) / 60.0;
                    double lon = Convert.ToDouble(commasep[position + 2], CultureInfo.InvariantCulture) + Convert.ToDouble(commasep[position + 3], CultureInfo.InvariantCulture) / 60.0;
                    NonSortedLocations.Add(new BasicLocation(datetime, lat, lon));
                }
                catch { }
            }
            // Sorting first makes Locations[0] and the last element bound the time span that sizes
            // the index below.
            Locations = NonSortedLocations.OrderBy(x => x.Time.Ticks).Where(x => !Double.IsNaN(x.Latitude)).ToArray();

            // Builds the same per-minute index as BuildIndex.
            double range = Math.Ceiling((Locations[Locations.Length - 1].Time - Locations[0].Time).TotalMinutes);
            Index = new int[Math.Max(1, (int)range)];
            for (int i = 0; i < Index.Length; i++) Index[i] = -1;
            for (int i = 0; i < Locations.Length; i++)
            {
                int mins = (int)(Locations[i].Time - Locations[0].Time).TotalMinutes;
                if (mins >= Index.Length) mins = Index.Length - 1;
                Index[mins] = i;
            }

        }

        /// <summary>
        /// Parses whitespace-separated text in which the first column is seconds after base_dt,
        /// column 21 is longitude and column 22 latitude. The first line is a header and rows that
        /// fail to parse are dropped.
        /// </summary>
        public BasicLocationSet(string s, DateTime base_dt)
        {
            string[] lines = s.Replace("\r", "").Split('\n');
            int position = 21;
            Name = "";
            Fill = System.Drawing.Color.White;
            List<BasicLocation> NonSortedLocations = new List<BasicLocation>();
            for (int i = 1; i < lines.Length; i++)
            {
                try
                {
                    lines[i] = lines[i].Replace("\t", "");
                    while (lines[i].Contains("  ")) lines[i] = lines[i].Replace("  ", " ");
                    var spacesep = lines[i].Split(' ');
                    DateTime datetime = base_dt.AddSeconds(Convert.ToDouble(spacesep[0], CultureInfo.InvariantCulture));
                    double lat = Convert.ToDouble(spacesep[position + 1], CultureInfo.InvariantCulture);
                    double lon = Convert.ToDouble(spacesep[position], CultureInfo.InvariantCulture);
                    NonSortedLocations.Add(new BasicLocation(datetime, lat, lon));
                }
                catch { }
            }
            Locations = NonSortedLocations.OrderBy(x => x.Time.Ticks).Where(x => !Double.IsNaN(x.Latitude)).ToArray();

            BuildIndex();
            All.Add(this);
        }

        /// <summary>
        /// The array length is the span in minutes rounded up, at least 1, and each fix overwrites
        /// its minute slot, so a later fix in the same minute wins. Example: fixes at 0 s, 40 s and
        /// 160 s give a span of 2.67 min, length 3, and slots [1, -1, 2]. Slot 0 is never -1
        /// because the first fix lands there. A fix exactly at the end of a whole-minute span would
        /// map one past the end, so it is clamped into the last slot.
        /// </summary>
        private void BuildIndex()
        {
            double range = Math.Ceiling((Locations[Locations.Length - 1].Time - Locations[0].Time).TotalMinutes);
            Index = new int[Math.Max(1, (int)range)];
            for (int i = 0; i < Index.Length; i++) Index[i] = -1;
            for (int i = 0; i < Locations.Length; i++)
            {
                int mins = (int)(Locations[i].Time - Locations[0].Time).TotalMinutes;
                if (mins >= Index.Length) mins = Index.Length - 1;
                Index[mins] = i;
            }
        }

        /// <summary>
        /// Builds a set from parallel lists in the given order; Longitudes and Times need at least
        /// as many entries as Latitudes. This constructor does not sort or filter, so the index and
        /// lookups assume the caller passes times in ascending order.
        /// </summary>
        public BasicLocationSet(List<double> Latitudes, List<double> Longitudes, List<DateTime> Times)
        {
            List<int> IndexSequence = new List<int>();
            Locations = new BasicLocation[Latitudes.Count];
            for (int i = 0; i < Latitudes.Count; i++)
            {
                IndexSequence.Add(i);
                Locations[i] = new BasicLocation(Times[i], Latitudes[i], Longitudes[i]);
            }
            // Coordinates are scaled to 32-bit integers by fixed factors, the latitude factor
            // being twice the longitude one. Each vertex index is its list position.
            geometry = new GISGeometry(GISTopology.Points, IndexBitWidth.int32,
                Latitudes.Select(x => (int)(x * 23860929.422222223)).ToArray(),
                Longitudes.Select(x => (int)(x * 11930464.711111112)).ToArray(),
                IndexSequence.ToArray(), null);
            BuildIndex();
            All.Add(this);
        }

        /// <summary>
        /// Returns null outside the track's time span. An empty minute slot falls back to the
        /// nearest earlier filled slot before the walk below.
        /// </summary>
        public BasicLocation GetLocation(DateTime dt)
        {
            //without a spatial index, best we can do is a linear search
            if (dt > Locations[Locations.Length - 1].Time) return null;
            // tindex is minutes since the first fix; its whole part selects the index slot,
            // clamped to the last slot.
            double tindex = (dt - Locations[0].Time).TotalMinutes;
            if (tindex < 0) return null;
            int k = Math.Min((int)tindex, Index.Length - 1);
            while (k > 0 && Index[k] == -1) k--;
            // The slot holds the last fix in its minute, which may lie after dt. Each walk moves
            // to a neighbour only while that neighbour is strictly closer in absolute seconds, so
            // ties keep the current fix. Example with fixes at 0 s, 40 s and 160 s: a query at 110
            // s falls in the empty slot 1, so slot 0 gives fix 1 at 70 s away. Fix 0 is 110 s away
            // and fix 2 is 50 s away, so the forward walk ends on fix 2.
            int i = Index[k];
            while (i > 0 && Math.Abs((dt - Locations[i - 1].Time).TotalSeconds) < Math.Abs((dt - Locations[i].Time).TotalSeconds)) i--;
            while (i < Locations.Length - 1 && Math.Abs((dt - Locations[i + 1].Time).TotalSeconds) < Math.Abs((dt - Locations[i].Time).TotalSeconds)) i++;
            return Locations[i];
        }

        /// <summary>
        /// Selects the fix nearest dt with the same slot-then-walk search as GetLocation, and
        /// clears the selection when dt is outside the track. Unlike GetLocation, it does not fall
        /// back to an earlier slot: if dt's minute slot is empty, the previous selection is kept.
        /// RerenderAll runs only when the selection actually changes, so repeated calls with the
        /// same result cost no redraw.
        /// </summary>
        public void SetSelected(DateTime dt)
        {
            int old = SelectedIndex;
            if (dt > Locations[Locations.Length - 1].Time)
            {
                SelectedIndex = -1;
                if (SelectedIndex != old) Renderer.RerenderAll();
                return;
            }
            double tindex = (dt - Locations[0].Time).TotalMinutes;
            if (tindex < 0)
            {
                SelectedIndex = -1;
                if (SelectedIndex != old) Renderer.RerenderAll();
                return;
            }
            // Keeps the array access in bounds when dt's minute equals Index.Length, which a
            // whole-minute span allows at its end.
            if ((int)tindex >= Index.Length)
            {
                SelectedIndex = -1;
                if (SelectedIndex != old) Renderer.RerenderAll();
                return;
            }
            int i = Index[(int)tindex];
            if (i == -1)
            {
                if (SelectedIndex != old) Renderer.RerenderAll();
                return;
            }
            while (i > 0 && Math.Abs((dt - Locations[i - 1].Time).TotalSeconds) < Math.Abs((dt - Locations[i].Time).TotalSeconds)) i--;
            while (i < Locations.Length - 1 && Math.Abs((dt - Locations[i + 1].Time).TotalSeconds) < Math.Abs((dt - Locations[i].Time).TotalSeconds)) i++;
            SelectedIndex = i;
            if(SelectedIndex != old) Renderer.RerenderAll();

        }

        /// <summary>
        /// Returns null when nothing is selected, including after SetSelected saw a time outside
        /// the track.
        /// </summary>
        public BasicLocation GetSelectedLocation()
        {
            if (SelectedIndex == -1) return null;
            return Locations[SelectedIndex];
        }

        /// <summary>
        /// Draws every registered set that has geometry as points in two passes over the same
        /// vertices. The border pass uses half-width 5 with no selection; the fill pass uses
        /// half-width 3 and the set's SelectedIndex, so each point shows a border ring. Half-widths
        /// are divided by window size and scaled by DPIScale, e.g. 5 / 1000 × 1.5 = 0.0075 for a
        /// 1000-wide window at scale 1.5.
        /// </summary>
        public static void Draw(float WindowWidth, float WindowHeight)
        {
            Renderer.SHP_DisableMembership.Set(1f);
            Renderer.SHP_FilterVisibility.Set(0f);
            foreach (var s in All)
            {
                if (s.geometry == null) continue;
                Renderer.SHP_DrawDepth.Set(0);
                // -1 keeps the border pass from marking any point as selected.
                Renderer.SHP_SelectedIndex.Set(-1);
                Renderer.SHP_A.Set(s.Border.A / 255f);
                Renderer.SHP_R.Set(s.Border.R / 255f);
                Renderer.SHP_G.Set(s.Border.G / 255f);
                Renderer.SHP_B.Set(s.Border.B / 255f);
                Renderer.SHP_XHalfLineWidth.Set(5f / WindowWidth * (float)Renderer.DPIScale);
                Renderer.SHP_YHalfLineWidth.Set(5f / WindowHeight * (float)Renderer.DPIScale);
                Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout;
                Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0,
                    new VertexBufferBinding(s.geometry.VertexBuffer, s.geometry.VertexSize, 0));
                for (int j = 0; j < Renderer.SHP_RenderPoints2D.Description.PassCount; j++)
                {
                    Renderer.SHP_RenderPoints2D.GetPassByIndex(j).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.Draw(s.geometry.VertexCount, 0);
                }
                Renderer.SHP_SelectedIndex.Set(s.SelectedIndex);
                Renderer.SHP_A.Set(s.Fill.A / 255f);
                Renderer.SHP_R.Set(s.Fill.R / 255f);
                Renderer.SHP_G.Set(s.Fill.G / 255f);
                Renderer.SHP_B.Set(s.Fill.B / 255f);
                Renderer.SHP_XHalfLineWidth.Set(3f / WindowWidth * (float)Renderer.DPIScale);
                Renderer.SHP_YHalfLineWidth.Set(3f / WindowHeight * (float)Renderer.DPIScale);
                Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout;
                Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0,
                    new VertexBufferBinding(s.geometry.VertexBuffer, s.geometry.VertexSize, 0));
                for (int j = 0; j < Renderer.SHP_RenderPoints2D.Description.PassCount; j++)
                {
                    Renderer.SHP_RenderPoints2D.GetPassByIndex(j).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.Draw(s.geometry.VertexCount, 0);
                }
            }
        }
    }
}
