/*
 * Abstract base for the viewports. Each instance keeps an Origin, a MetersPerPixel scale, the last
 * clicked point and its current tick spacing and label, while the spacing tables and prebuilt
 * label geometry are static and shared. Initialize must run before any Refresh, because it fills
 * the static label lists that subclasses index. ToStream writes Origin X, Origin Y and the scale
 * as three doubles, which the BinaryReader constructors of CartesianViewport and LambertViewport
 * read back in that order.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace GURU2.Rendering.Viewports
{
    public abstract class Viewport
    {
        /// <summary>
        /// Global switches read by Refresh and GetCoordinateString; PreferredTicksPerInch enters
        /// only the LambertViewport tick tests.
        /// </summary>
        public static bool UseImperialUnits = false;
        public static double PreferredTicksPerInch = 0.8;

        /// <summary>
        /// Spacings in meters, descending from 1000 km to 0.15 m, 56 entries. Initialize builds one
        /// label per entry in order, so index i of TickLabels and TickLabelBackgrounds matches
        /// entry i here.
        /// </summary>
        public static double[] TickSpacings = new[]
        {
            1000 * 1000.0, 800 * 1000.0, 500 * 1000.0,
            400 * 1000.0, 300 * 1000.0, 250 * 1000.0,
            200 * 1000.0, 150 * 1000.0, 100 * 1000.0,
            80 * 1000.0, 50 * 1000.0, 40 * 1000.0,
            30 * 1000.0, 25 * 1000.0, 20 * 1000.0,
            15 * 1000.0, 10 * 1000.0, 8 * 1000.0,
            5 * 1000.0, 4 * 1000.0, 3 * 1000.0,
            2500, 2000, 1500, 1000, 800, 500, 400,
            300, 250, 200, 150, 100, 80, 50, 40, 30, 25, 20, 15, 10, 8, 5, 4, 3, 2.5, 2.0, 1.5, 1, 0.8, 0.5, 0.4, 0.3, 0.25, 0.2, 0.15,
        };

        /// <summary>
        /// The same descending values stopping at 1, 49 entries, which Initialize labels with an mi
        /// suffix.
        /// </summary>
        public static double[] ImperialTickSpacings = new[]
        {
            1000 * 1000.0, 800 * 1000.0, 500 * 1000.0,
            400 * 1000.0, 300 * 1000.0, 250 * 1000.0,
            200 * 1000.0, 150 * 1000.0, 100 * 1000.0,
            80 * 1000.0, 50 * 1000.0, 40 * 1000.0,
            30 * 1000.0, 25 * 1000.0, 20 * 1000.0,
            15 * 1000.0, 10 * 1000.0, 8 * 1000.0,
            5 * 1000.0, 4 * 1000.0, 3 * 1000.0,
            2500, 2000, 1500, 1000, 800, 500, 400,
            300, 250, 200, 150, 100, 80, 50, 40, 30, 25, 20, 15, 10, 8, 5, 4, 3, 2.5, 2.0, 1.5, 1
        };

        /// <summary>
        /// The label and background chosen by this viewport's last Refresh.
        /// </summary>
        public StaticLabelGeometry TickLabel;
        public OverlayPrimitiveGeometry TickLabelBackground;

        public static List<StaticLabelGeometry> TickLabels;
        public static List<OverlayPrimitiveGeometry> TickLabelBackgrounds;

        public static List<StaticLabelGeometry> ImperialTickLabels;        
        public static List<OverlayPrimitiveGeometry> ImperialTickLabelBackgrounds;

        protected ViewportSet Parent;

        public Point Origin { get; set; }
        public double MetersPerPixel { get; set; }
        public Point LastClick { get; protected set; }
        /// <summary>
        /// Spacing picked by Refresh, starting at 1000; Refresh reads its old value in its break
        /// test.
        /// </summary>
        public double TickSpacing = 1000;

        protected Viewport()
        {
        }

        public abstract void Refresh(Size ClientSize);
        public abstract double[] ClientToSpatial(Size ClientSize, Point Coordinates);
        public abstract double[] SpatialToClient(Size ClientSize, Point Coordinates);
        public abstract void Move(Size ClientSize, Point Last, Point Current);
        public abstract string GetCoordinateString(Size ClientSize, Point Coordinates);
        public abstract void Zoom(Size ClientSize, Point Coordinates, double ZoomAmount);
        public abstract void RegisterClick(Size ClientSize, Point Coordinates);

        /// <summary>
        /// Needs Renderer.OpenSans and its labelFactory to exist. Calling it again replaces the
        /// four lists with new ones.
        /// </summary>
        public static void Initialize()
        {
            TickLabels = new List<StaticLabelGeometry>();
            TickLabelBackgrounds = new List<OverlayPrimitiveGeometry>();

            foreach (double TickSpacing in TickSpacings)
            {
                double Adjusted = TickSpacing;
                string NumberSuffix = "m";
                int Decimals = 0;

                // Values of 1000 and up become km, with one decimal when not a whole number of km
                // (2500 gives "2.5km ticks"). Values under 1 become cm (0.15 gives "15cm ticks"),
                // and the rest stay in m (800 gives "800m ticks").
                if (TickSpacing >= 1000)
                {
                    if (Adjusted % 1000 > 0.000001) Decimals = 1;
                    Adjusted /= 1000.0;
                    NumberSuffix = "km";
                }
                else if (TickSpacing < 1)
                {
                    Adjusted /= 0.01;
                    NumberSuffix = "cm";
                }

                string LabelToRender = "";
                if (Decimals == 1)
                    LabelToRender = string.Format("{0:n1}", Adjusted);
                else
                    LabelToRender = string.Format("{0:n0}", Adjusted);

                LabelToRender = LabelToRender + NumberSuffix + " ticks";

                StaticLabelGeometry tickLabel = Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(
                    new[] { 1.0f, -1.0f },
                    new[] { -3, 3.0f },
                    LabelToRender,
                    Renderer.BaseScaleLabelFontSize, LabelAnchorPoint.BottomRight);

                // The two offset arrays use ±(PointWidth + 6) × BaseScaleLabelFontSize / 12 and a
                // height of BaseScaleLabelFontSize + 5, so the box follows the label just
                // generated.
                OverlayPrimitiveGeometry tickLabelBackground = new OverlayPrimitiveGeometry(
                    new[] { 1.0f, -1.0f },
                    new[] { -(tickLabel.PointWidth + 6) * Renderer.BaseScaleLabelFontSize / 12, 0.0f },
                    new[] { (tickLabel.PointWidth + 6) * Renderer.BaseScaleLabelFontSize / 12, Renderer.BaseScaleLabelFontSize + 5 },
                    new float[] { 0, 0 },
                    new[] { 0.0f, 0.0f, 0.0f, 0.5f });

                TickLabels.Add(tickLabel);
                TickLabelBackgrounds.Add(tickLabelBackground);
            }

            ImperialTickLabels = new List<StaticLabelGeometry>();
            ImperialTickLabelBackgrounds = new List<OverlayPrimitiveGeometry>();

            foreach (double TickSpacing in ImperialTickSpacings)
            {
                // Imperial spacings get no unit conversion and no decimals: 1500 is labeled
                // "1,500mi ticks" under a culture with comma grouping.
                double Adjusted = TickSpacing;
                string NumberSuffix = "mi";
                int Decimals = 0;

                string LabelToRender = "";
                if (Decimals == 1)
                    LabelToRender = string.Format("{0:n1}", Adjusted);
                else
                    LabelToRender = string.Format("{0:n0}", Adjusted);

                LabelToRender = LabelToRender + NumberSuffix + " ticks";

                StaticLabelGeometry tickLabel = Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(
                    new[] { 1.0f, -1.0f },
                    new[] { -3, 3.0f },
                    LabelToRender,
                    Renderer.BaseScaleLabelFontSize, LabelAnchorPoint.BottomRight);

                OverlayPrimitiveGeometry tickLabelBackground = new OverlayPrimitiveGeometry(
                    new[] { 1.0f, -1.0f },
                    new[] { -(tickLabel.PointWidth + 6) * Renderer.BaseScaleLabelFontSize / 12, 0.0f },
                    new[] { (tickLabel.PointWidth + 6) * Renderer.BaseScaleLabelFontSize / 12, Renderer.BaseScaleLabelFontSize + 5 },
                    new float[] { 0, 0 },
                    new[] { 0.0f, 0.0f, 0.0f, 0.5f });

                ImperialTickLabels.Add(tickLabel);
                ImperialTickLabelBackgrounds.Add(tickLabelBackground);
            }
        }

        /// <summary>
        /// Writes three doubles, 24 bytes, in the order the BinaryReader constructors read them.
        /// </summary>
        public void ToStream(BinaryWriter bw)
        {
            bw.Write(this.Origin.X);
            bw.Write(this.Origin.Y);
            bw.Write(this.MetersPerPixel);
        }
    }
}
