/*
 * Lets the user lay out render surfaces by dragging rectangles on a 12 by 12 cell grid, and saves
 * named layouts in a gzip-compressed binary file. LayoutManager keeps all state in static fields,
 * and Initialize must run first to set the grid, the preview rectangle and the occupancy array,
 * and to load saved layouts. A placement goes through UpdateMousedCell, BeginPlacement on press,
 * further UpdateMousedCell calls to stretch the preview, and EndPlacement to commit.
 * AssignmentGrid records occupied cells, and Collides uses it to reject overlaps. CreateLayout
 * stores the placed surfaces under a name, clears the grid and rewrites the file.
 */
namespace GURU2.Tools
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Media;
    using GURU2.Rendering;
    using GURU2.Utilities;
    using System.Windows.Shapes;
    using System.Windows;

    public class RenderSurfaceLayout
    {
        public string Name;
        public List<PlacedRenderSurface> Surfaces;

        public RenderSurfaceLayout(string Name, List<PlacedRenderSurface> Surfaces)
        {
            this.Name = Name;
            this.Surfaces = Surfaces;
        }

        /// <summary>
        /// Reads fields in the same order ToStream writes them: name, an Int32 count, then each
        /// surface.
        /// </summary>
        public RenderSurfaceLayout(BinaryReader br)
        {
            Name = LayoutManager.ReadString(br);
            Surfaces = new List<PlacedRenderSurface>();
            int len = br.ReadInt32();
            for (int i = 0; i < len; i++) Surfaces.Add(new PlacedRenderSurface(br));
        }

        public void ToStream(BinaryWriter bw)
        {
            LayoutManager.WriteString(bw, Name);
            bw.Write(Surfaces.Count);
            foreach (var s in Surfaces) s.ToStream(bw);
        }
    }
    /// <summary>
    /// A rectangle of grid cells, given as top-left column and row plus spans.
    /// </summary>
    public class PlacedRenderSurface
    {
        public int col;
        public int row;
        public int colspan;
        public int rowspan;
        public Rectangle Indicator;

        public PlacedRenderSurface(int col, int row, int colspan, int rowspan)
        {
            this.col = col;
            this.row = row;
            this.colspan = colspan;
            this.rowspan = rowspan;
            var rect = new Rectangle();
            // Needs LayoutManager.Initialize to have set LayoutGrid first.
            LayoutManager.LayoutGrid.Children.Add(rect);
            rect.Margin = new Thickness(1, 1, 1, 1);
            rect.Fill = System.Windows.Media.Brushes.DeepSkyBlue;
            rect.StrokeThickness = 1;
            rect.Stroke = System.Windows.Media.Brushes.Black;
            Grid.SetColumn(rect, col);
            Grid.SetRow(rect, row);
            Grid.SetColumnSpan(rect, colspan);
            Grid.SetRowSpan(rect, rowspan);
            rect.Visibility = Visibility.Visible;
            Indicator = rect;
        }

        /// <summary>
        /// Surfaces loaded from a stream get no Indicator rectangle; it stays null.
        /// </summary>
        public PlacedRenderSurface(BinaryReader br)
        {
            col = br.ReadInt32();
            row = br.ReadInt32();
            colspan = br.ReadInt32();
            rowspan = br.ReadInt32();
        }

        public void ToStream(BinaryWriter bw)
        {
            bw.Write(col);
            bw.Write(row);
            bw.Write(colspan);
            bw.Write(rowspan);
        }
    }

    static class LayoutManager
    {
        public static Grid LayoutGrid;
        /// <summary>
        /// Preview rectangle that follows the mouse. It is not hit-test visible, so it takes no
        /// mouse input.
        /// </summary>
        private static Rectangle ActiveRect;
        /// <summary>
        /// (-1, -1) means no placement is in progress; Collides treats a negative column as a
        /// collision.
        /// </summary>
        private static Tuple<int, int> InitialCell = new Tuple<int, int>(-1, -1);
        /// <summary>
        /// Null until the first UpdateMousedCell call, which BeginPlacement and EndPlacement depend
        /// on. A column of -1 means the mouse is off the grid.
        /// </summary>
        private static Tuple<int, int> MousedCell;
        /// <summary>
        /// Indexed [column, row]. 0 means free; any other value is PlacedSurfaces.Count at the
        /// moment that surface was added.
        /// </summary>
        private static int[,] AssignmentGrid;

        public static List<PlacedRenderSurface> PlacedSurfaces;
        public static List<RenderSurfaceLayout> SavedLayouts;

        private static bool Creating;
        /// <summary>
        /// True between a BeginPlacement that found the start cell free and the next EndPlacement.
        /// </summary>
        private static bool Placing;

        public static void Initialize(Grid layoutGrid)
        {
            LayoutGrid = layoutGrid;
            ActiveRect = new Rectangle();
            ActiveRect.Visibility = Visibility.Hidden;
            ActiveRect.StrokeThickness = 1;
            ActiveRect.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb(30, 30, 30));
            ActiveRect.IsHitTestVisible = false;
            ActiveRect.Margin = new Thickness(1, 1, 1, 1);
            LayoutGrid.Children.Add(ActiveRect);

            // Fixed at 12 by 12; any column or row outside 0 to 11 throws when indexed.
            AssignmentGrid = new int[12, 12];
            PlacedSurfaces = new List<PlacedRenderSurface>();
            SavedLayouts = new List<RenderSurfaceLayout>();

            string fn = ApplicationData.Folders["Configuration"] + "Layouts.cfg";
            if (File.Exists(fn))
            {
                // The whole file is decompressed into memory first, because GZipStream cannot
                // report Length or Position. The file has no layout count, so layouts are read
                // until the decompressed bytes run out.
                MemoryStream ms = new MemoryStream(File.ReadAllBytes(fn));
                GZipStream gzs = new GZipStream(ms, CompressionMode.Decompress);
                MemoryStream dms = new MemoryStream();
                gzs.CopyTo(dms);
                gzs.Close();

                dms.Position = 0;
                BinaryReader br = new BinaryReader(dms);

                while (dms.Position < dms.Length)
                {
                    SavedLayouts.Add(new RenderSurfaceLayout(br));
                }
            }
        }

        /// <summary>
        /// Returns false for a null or empty name, or for one already saved. ToList copies the
        /// list, so RemoveAll emptying PlacedSurfaces afterwards leaves the saved layout intact.
        /// </summary>
        public static bool CreateLayout(string Name)
        {
            if (Name != null && Name.Length > 0)
            {
                if (!SavedLayouts.Select(x => x.Name).Contains(Name))
                {
                    SavedLayouts.Add(new RenderSurfaceLayout(Name, PlacedSurfaces.ToList()));
                    RemoveAll();
                    SaveLayouts();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rewrites the whole file with every saved layout; FileMode.Create truncates any old
        /// contents. Closing the GZipStream writes out the remaining compressed data.
        /// </summary>
        public static void SaveLayouts()
        {
            string fn = ApplicationData.Folders["Configuration"] + "Layouts.cfg";
            GZipStream gzs = new GZipStream(new FileStream(fn, FileMode.Create), CompressionLevel.Optimal);
            BinaryWriter bw = new BinaryWriter(gzs);
            foreach (RenderSurfaceLayout layout in SavedLayouts) layout.ToStream(bw);
            gzs.Close();
        }

        /// <summary>
        /// With no placement in progress, the preview is a transparent one-cell outline, hidden
        /// over occupied cells. During a placement it covers the box between InitialCell and the
        /// current cell, green when free and red when it overlaps. Only x is checked for -1.
        /// </summary>
        public static void UpdateMousedCell(int x, int y)
        {
            MousedCell = new Tuple<int, int>(x, y);
            if (MousedCell.Item1 > -1)
            {
                if (AssignmentGrid[x, y] > 0 && !Placing) ActiveRect.Visibility = Visibility.Hidden;
                else ActiveRect.Visibility = Visibility.Visible;
            }
            else ActiveRect.Visibility = Visibility.Hidden;

            if (Placing)
            {
                if (MousedCell.Item1 > -1)
                {
                    // For example, start (2, 3) and mouse (0, 5) give column 0, row 3, column span
                    // 3 and row span 3.
                    int newcol = Math.Min(InitialCell.Item1, MousedCell.Item1);
                    int newrow = Math.Min(InitialCell.Item2, MousedCell.Item2);
                    int newcolspan = Math.Max(InitialCell.Item1, MousedCell.Item1) - newcol + 1;
                    int newrowspan = Math.Max(InitialCell.Item2, MousedCell.Item2) - newrow + 1;
                    Grid.SetColumn(ActiveRect, newcol);
                    Grid.SetRow(ActiveRect, newrow);
                    Grid.SetColumnSpan(ActiveRect, newcolspan);
                    Grid.SetRowSpan(ActiveRect, newrowspan);
                    bool collides = Collides();
                    if (collides)
                    {
                        ActiveRect.Fill = System.Windows.Media.Brushes.Red;
                    }
                    else
                    {
                        ActiveRect.Fill = System.Windows.Media.Brushes.ForestGreen;
                    }
                }
            }
            else
            {
                if (MousedCell.Item1 > -1)
                {
                    Grid.SetColumn(ActiveRect, x);
                    Grid.SetRow(ActiveRect, y);
                    Grid.SetColumnSpan(ActiveRect, 1);
                    Grid.SetRowSpan(ActiveRect, 1);
                    ActiveRect.Fill = System.Windows.Media.Brushes.Transparent;
                }
            }
        }

        /// <summary>
        /// With InitialCell equal to MousedCell, Collides checks only the pressed cell. If that
        /// cell is occupied or off the grid, InitialCell is reset and no placement starts.
        /// </summary>
        public static void BeginPlacement()
        {
            if (MousedCell.Item1 > -1)
            {
                InitialCell = new Tuple<int, int>(MousedCell.Item1, MousedCell.Item2);

                if (!Collides()) Placing = true;
                else InitialCell = new Tuple<int, int>(-1, -1);
            }
        }

        /// <summary>
        /// Collides re-checks the final box. If the mouse is off the grid or the box overlaps a
        /// surface, nothing is added and the preview is simply hidden.
        /// </summary>
        public static void EndPlacement()
        {
            Placing = false;

            if (!Collides())
            {
                int newcol = Math.Min(InitialCell.Item1, MousedCell.Item1);
                int newrow = Math.Min(InitialCell.Item2, MousedCell.Item2);
                int newcolspan = Math.Max(InitialCell.Item1, MousedCell.Item1) - newcol + 1;
                int newrowspan = Math.Max(InitialCell.Item2, MousedCell.Item2) - newrow + 1;

                PlacedSurfaces.Add(new PlacedRenderSurface(newcol, newrow, newcolspan, newrowspan));

                for (int i = newcol; i < newcol + newcolspan; i++)
                {
                    for (int j = newrow; j < newrow + newrowspan; j++)
                    {
                        // Count is read after Add, so the first surface marks its cells with 1.
                        AssignmentGrid[i, j] = PlacedSurfaces.Count;
                    }
                }
                // Removing and re-adding moves ActiveRect to the end of Children, so it draws
                // above the newly added indicator.
                LayoutGrid.Children.Remove(ActiveRect);
                LayoutGrid.Children.Add(ActiveRect);
            }
            else
            {
            }
            ActiveRect.Visibility = Visibility.Hidden;
            InitialCell = new Tuple<int, int>(-1, -1);
        }

        /// <summary>
        /// Sums AssignmentGrid over the inclusive box between the two corners. Cell values are
        /// never negative, so any occupied cell makes the sum positive.
        /// </summary>
        public static bool Collides()
        {
            if (InitialCell.Item1 < 0 || MousedCell.Item1 < 0) return true;
            else
            {
                int anyfilled = 0;
                for (int i = Math.Min(InitialCell.Item1, MousedCell.Item1); i <= Math.Max(InitialCell.Item1, MousedCell.Item1); i++)
                {
                    for (int j = Math.Min(InitialCell.Item2, MousedCell.Item2); j <= Math.Max(InitialCell.Item2, MousedCell.Item2); j++)
                    {
                        anyfilled += AssignmentGrid[i, j];
                    }
                }
                return anyfilled > 0;
            }
        }

        /// <summary>
        /// Frees the cells of the most recently added surface and removes its indicator from the
        /// grid.
        /// </summary>
        public static void RemoveLast()
        {
            if (PlacedSurfaces.Count > 0)
            {
                var lastsurface = PlacedSurfaces.Last();
                for (int i = lastsurface.col; i < lastsurface.colspan + lastsurface.col; i++)
                {
                    for (int j = lastsurface.row; j < lastsurface.rowspan + lastsurface.row; j++)
                    {
                        AssignmentGrid[i, j] = 0;
                    }
                }
                LayoutGrid.Children.Remove(lastsurface.Indicator);
                PlacedSurfaces.RemoveAt(PlacedSurfaces.Count - 1);
            }
        }

        /// <summary>
        /// Takes surfaces from the front one at a time, freeing their cells and removing their
        /// indicators until the list is empty.
        /// </summary>
        public static void RemoveAll()
        {
            if (PlacedSurfaces.Count > 0)
            {
                while (PlacedSurfaces.Count > 0)
                {
                    var lastsurface = PlacedSurfaces[0];
                    for (int i = lastsurface.col; i < lastsurface.colspan + lastsurface.col; i++)
                    {
                        for (int j = lastsurface.row; j < lastsurface.rowspan + lastsurface.row; j++)
                        {
                            AssignmentGrid[i, j] = 0;
                        }
                    }
                    LayoutGrid.Children.Remove(lastsurface.Indicator);
                    PlacedSurfaces.Remove(lastsurface);
                }
            }
        }

        /// <summary>
        /// Writes an Int32 character count, then the characters in the BinaryWriter's encoding. An
        /// empty string writes only the 0.
        /// </summary>
        public static void WriteString(BinaryWriter bw, string s)
        {
            bw.Write(s.Length);
            if (s.Length > 0) bw.Write(s.ToCharArray());
        }

        /// <summary>
        /// Reads back the format of WriteString; a length of 0 returns an empty string without
        /// reading characters.
        /// </summary>
        public static string ReadString(BinaryReader br)
        {
            int len = br.ReadInt32();
            if (len != 0) return new string(br.ReadChars(len));
            else return "";
        }
    }
}
