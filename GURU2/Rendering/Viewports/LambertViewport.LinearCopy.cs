/*
 * A linear map from client pixels to a planar X/Y frame, with Origin at the client middle and
 * MetersPerPixel as scale; ViewportSet uses one instance as GeoVP for both GeoPPI and GeoGrid.
 * Unlike CartesianViewport, it picks ticks from its own scale, switches to the imperial tables,
 * and builds its coordinate string with GeoMath.XYToGeodetic. SetLocation and Move are queued on
 * the WPF dispatcher and shift the PPI, RHI, Grid and GeoRHI viewports along with it, leaving
 * AirborneVertical alone. Zoom moves only this viewport.
 */
using System;
using System.IO;
using System.Windows;

namespace GURU2.Rendering.Viewports
{
    public class LambertViewport : Viewport
    {
        /// <summary>
        /// The scale argument is stored directly as MetersPerPixel.
        /// </summary>
        public LambertViewport(ViewportSet Parent, Point Origin, double MetersPerDegree)
        {
            base.Parent = Parent;
            this.Origin = Origin;
            this.MetersPerPixel = MetersPerDegree;
        }

        /// <summary>
        /// Copies only Origin and scale from Source; the new instance belongs to the given Parent.
        /// </summary>
        public LambertViewport(ViewportSet Parent, LambertViewport Source, bool toSave = false)
        {
            base.Parent = Parent;
            Origin = new Point(Source.Origin.X, Source.Origin.Y);
            MetersPerPixel = Source.MetersPerPixel;
        }

        public LambertViewport(ViewportSet Parent, BinaryReader br)
        {
            base.Parent = Parent;
            Origin = new Point(br.ReadDouble(), br.ReadDouble());
            MetersPerPixel = br.ReadDouble();
        }

        /// <summary>
        /// Builds local copies of the tick tables so the metric or imperial set can be swapped in
        /// without touching the shared static lists.
        /// </summary>
        public override void Refresh(Size ClientSize)
        {
            TickLabel = TickLabels[0];
            TickLabelBackground = TickLabelBackgrounds[0];
            double[] TickSpacings = Viewport.TickSpacings;
            StaticLabelGeometry[] tickLabels = TickLabels.ToArray();
            OverlayPrimitiveGeometry[] tickLabelBackgrounds = TickLabelBackgrounds.ToArray();

            if (UseImperialUnits)
            {
                TickSpacings = ImperialTickSpacings;
                tickLabels = ImperialTickLabels.ToArray();
                tickLabelBackgrounds = ImperialTickLabelBackgrounds.ToArray();
            }

            for (int Index = 0; Index < tickLabels.Length; Index++)
            {
                TickLabel = tickLabels[Index];
                TickLabelBackground = tickLabelBackgrounds[Index];

                // With PreferredTicksPerInch 0.8, this test is MetersPerPixel/1000 < spacing ×
                // 0.00833 and the break test below is MetersPerPixel/1000 < TickSpacing × 0.4. At
                // 1000 m/px, index 0 gives 1 < 8333, so TickSpacing becomes 1,000,000 and 1 <
                // 400,000 stops the loop there.
                if (MetersPerPixel / 1000.0 < TickSpacings[Index] * PreferredTicksPerInch / 96.0)
                {
                    TickSpacing = TickSpacings[Index];
                }

                // As in CartesianViewport, this reads the TickSpacing field, which keeps its
                // earlier value when the test above fails.
                if (MetersPerPixel / 1000 < TickSpacing / (2.0 / PreferredTicksPerInch))
                {
                    break;
                }
            }

            // Clamps to 0.15 and takes the last label of whichever table was chosen.
            if (TickSpacing < 0.15)
            {
                TickSpacing = 0.15;
                TickLabel = tickLabels[tickLabels.Length - 1];
                TickLabelBackground = tickLabelBackgrounds[tickLabelBackgrounds.Length - 1];
            }
        }

        /// <summary>
        /// Y is not flipped: with Origin (1000, 2000), 100 m/px and an 800x600 client, pixel (400,
        /// 400) maps to (1000, 12000).
        /// </summary>
        public override double[] ClientToSpatial(Size ClientSize, Point Coordinates)
        {
            return new[]
            {
                (Coordinates.X - ClientSize.Width / 2) * MetersPerPixel + Origin.X,
                (Coordinates.Y - ClientSize.Height / 2) * MetersPerPixel + Origin.Y
            };
        }

        public override double[] SpatialToClient(Size ClientSize, Point Coordinates)
        {
            return new[]
            {
                (Coordinates.X - Origin.X) / MetersPerPixel + ClientSize.Width / 2,
                (Coordinates.Y - Origin.Y) / MetersPerPixel + ClientSize.Height / 2
            };
        }

        /// <summary>
        /// Each sibling's shift is the new X/Y minus the current Origin, so Origin must be assigned
        /// last, after all four shifts. Moving from (0,0) to (500,−200) adds (500,−200) to PPI, RHI
        /// and Grid and subtracts it from GeoRHI.
        /// </summary>
        public void SetLocation(double X, double Y)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Point NewOrigin = new Point(X, Y);

                Parent.Viewports[Data.DatasetLayerType.PPI].Origin += new Vector(
                    NewOrigin.X - Origin.X,
                    NewOrigin.Y - Origin.Y);

                Parent.Viewports[Data.DatasetLayerType.RHI].Origin += new Vector(
                    NewOrigin.X - Origin.X,
                    NewOrigin.Y - Origin.Y);

                Parent.Viewports[Data.DatasetLayerType.Grid].Origin += new Vector(
                    NewOrigin.X - Origin.X,
                    NewOrigin.Y - Origin.Y);

                Parent.Viewports[Data.DatasetLayerType.GeoRHI].Origin -= new Vector(
                    NewOrigin.X - Origin.X,
                    NewOrigin.Y - Origin.Y);

                Origin = new Point(X, Y);
            }));
        }

        /// <summary>
        /// Makes the same shifts as the two-argument overload, then rescales the same siblings.
        /// Inside the lambda, MetersPerPixel is the parameter and this.MetersPerPixel the property.
        /// </summary>
        public void SetLocation(double X, double Y, double MetersPerPixel)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Point NewOrigin = new Point(X, Y);

                Parent.Viewports[Data.DatasetLayerType.PPI].Origin += new Vector(
                    NewOrigin.X - Origin.X,
                    NewOrigin.Y - Origin.Y);

                Parent.Viewports[Data.DatasetLayerType.RHI].Origin += new Vector(
                    NewOrigin.X - Origin.X,
                    NewOrigin.Y - Origin.Y);

                Parent.Viewports[Data.DatasetLayerType.Grid].Origin += new Vector(
                    NewOrigin.X - Origin.X,
                    NewOrigin.Y - Origin.Y);

                Parent.Viewports[Data.DatasetLayerType.GeoRHI].Origin -= new Vector(
                    NewOrigin.X - Origin.X,
                    NewOrigin.Y - Origin.Y);

                Origin = new Point(X, Y);

                // The ratios are taken before the new scale is assigned. Each linked viewport is
                // rescaled by the new scale over GeoVP's old scale; for example, GeoVP going from
                // 1000 to 500 gives scaleX 0.5, so PPI at 25 becomes 12.5. Grid and GeoRHI are
                // scaled by the same ratios.
                double scaleX = MetersPerPixel / this.MetersPerPixel;
                double scaleY = MetersPerPixel / this.MetersPerPixel;

                Parent.Viewports[Data.DatasetLayerType.PPI].MetersPerPixel *= scaleX;
                Parent.Viewports[Data.DatasetLayerType.RHI].MetersPerPixel *= scaleY;
                Parent.Viewports[Data.DatasetLayerType.Grid].MetersPerPixel *= scaleX;

                Parent.Viewports[Data.DatasetLayerType.GeoRHI].MetersPerPixel *= scaleY;

                this.MetersPerPixel = MetersPerPixel;
            }));
        }

        /// <summary>
        /// At 1000 m/px, dragging 10 px right lowers Origin.X by 10,000 and 10 px down raises
        /// Origin.Y by 10,000. PPI, RHI and Grid gain that change and GeoRHI loses it.
        /// </summary>
        public override void Move(Size ClientSize, Point Last, Point Current)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Point FirstLocation = new Point(Origin.X, Origin.Y);

                this.Origin -= new Vector((Current.X -
                    Last.X) * MetersPerPixel, (Last.Y - Current.Y) * MetersPerPixel);

                Parent.Viewports[Data.DatasetLayerType.PPI].Origin += new Vector(
                    Origin.X - FirstLocation.X,
                    Origin.Y - FirstLocation.Y);

                Parent.Viewports[Data.DatasetLayerType.RHI].Origin += new Vector(
                    Origin.X - FirstLocation.X,
                    Origin.Y - FirstLocation.Y);

                Parent.Viewports[Data.DatasetLayerType.Grid].Origin += new Vector(
                    Origin.X - FirstLocation.X,
                    Origin.Y - FirstLocation.Y);

                Parent.Viewports[Data.DatasetLayerType.GeoRHI].Origin -= new Vector(
                    Origin.X - FirstLocation.X,
                    Origin.Y - FirstLocation.Y);
            }));
        }

        public override void Zoom(Size ClientSize, Point Coordinates, double ZoomAmount)
        {
            // The step subtracted below is sized from PreZoom, taken before the surface-height
            // rescale.
            double PreZoom = MetersPerPixel;

            const double MAX_SCALE = 125000;
            const double MIN_SCALE = 500;

            double MaxHeight = Parent.GetMaxRenderSurfaceHeight();

            // Same surface-height rescale as CartesianViewport: with a tallest surface below
            // 112,500, scale and Origin are multiplied by height / 112,500 on every call.
            if (MaxHeight < double.PositiveInfinity && MaxHeight > 0)
            {
                if (MaxHeight < MAX_SCALE * 0.9)
                {
                    MetersPerPixel *= MaxHeight / (MAX_SCALE * 0.9);
                    Origin = new Point(Origin.X * (MaxHeight / (MAX_SCALE * 0.9)), Origin.Y * (MaxHeight / (MAX_SCALE * 0.9)));
                }
            }

            // Each step changes the scale by ZoomAmount × 0.8 of PreZoom, so ZoomAmount 0.25 turns
            // 1000 into 800 and −0.25 turns it into 1200.
            const double RelaxedSization = 0.8;

            // The first two tests check the current scale against the bound for the zoom
            // direction. The last two check the predicted result against a wider band of 400 to
            // 156,250, so a step may land outside 500..125,000.
            if ((MetersPerPixel < MAX_SCALE || ZoomAmount < 0) &&
                (MetersPerPixel > MIN_SCALE || ZoomAmount > 0) &&
                PreZoom - ZoomAmount * PreZoom * RelaxedSization < MAX_SCALE / RelaxedSization &&
                PreZoom - ZoomAmount * PreZoom * RelaxedSization > MIN_SCALE * RelaxedSization)
            {
                // Zoom in/out the current viewport
                MetersPerPixel -= ZoomAmount * PreZoom * RelaxedSization;

                // With PreZoom 1000 and a new scale of 800, the distances are multiplied by 1 −
                // 1000/800 = −0.25 before being applied to Origin.
                double DistanceX = Origin.X - Coordinates.X * MetersPerPixel;
                double DistanceY = Origin.Y + Coordinates.Y * MetersPerPixel;

                DistanceX *= 1 - (PreZoom / MetersPerPixel);
                DistanceY *= 1 - (PreZoom / MetersPerPixel);

                // Origin moves only when the new scale is strictly inside 500..125,000. From 550
                // with ZoomAmount 0.25, the scale becomes 440, which passes the band test above
                // but leaves Origin unchanged.
                if (MetersPerPixel < MAX_SCALE &&
                    MetersPerPixel > MIN_SCALE)
                {
                    Origin -= new Vector(DistanceX, -DistanceY);
                }
            }
        }

        public override void RegisterClick(Size ClientSize, Point Coordinates)
        {
            LastClick = new Point(
                (Coordinates.X - ClientSize.Width / 2) * MetersPerPixel + Origin.X,
                (Coordinates.Y - ClientSize.Height / 2) * MetersPerPixel + Origin.Y);
        }

        /// <summary>
        /// Converts the pixel with ClientToSpatial and returns the string GeoMath.XYToGeodetic
        /// makes from the planar point.
        /// </summary>
        public override string GetCoordinateString(Size ClientSize, Point Coordinates)
        {
            return GeoMath.XYToGeodetic(ClientToSpatial(ClientSize, Coordinates));
        }
    }
}
