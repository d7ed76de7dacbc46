/*
 * A flat, linear viewport that ViewportSet uses for its PPI, RHI, Grid, GeoRHI and
 * AirborneVertical layers, with Origin at the client centre and MetersPerPixel as scale.
 * SpatialToClient and RegisterClick use this viewport's own linear map. ClientToSpatial,
 * GetCoordinateString and the tick choice in Refresh read the parent's GeoVP instead. Move and
 * Zoom also change sibling viewports and GeoVP, so panning or zooming one layer carries the others
 * along. Move is queued on the WPF dispatcher, while Zoom acts at once.
 */
using System;
using System.IO;
using System.Windows;
using SlimDX.Direct3D9;

namespace GURU2.Rendering.Viewports
{
    public class CartesianViewport : Viewport
    {
        public CartesianViewport(ViewportSet Parent, Point Origin, double MetersPerPixel)
        {
            base.Parent = Parent;
            this.Origin = Origin;
            this.MetersPerPixel = MetersPerPixel;
        }

        public CartesianViewport(ViewportSet Parent, BinaryReader br)
        {
            base.Parent = Parent;
            Origin = new Point(br.ReadDouble(), br.ReadDouble());
            MetersPerPixel = br.ReadDouble();
        }
            
        /// <summary>
        /// Chooses TickSpacing and its label by walking Viewport.TickSpacings from the largest
        /// entry, using the GeoGrid scale rather than this viewport's own. For a GeoGrid scale of
        /// 1200 m/px, the test 1.2 &lt; 1,000,000 / 12 holds at index 0, so TickSpacing becomes
        /// 1,000,000 and the break test 1.2 &lt; 166,667 ends the loop there. Viewport.Initialize
        /// must have filled TickLabels first.
        /// </summary>
        public override void Refresh(Size ClientSize)
        {
            TickLabel = TickLabels[0];
            TickLabelBackground = TickLabelBackgrounds[0];

            for (int Index = 0; Index < TickLabels.Count; Index++)
            {
                TickLabel = TickLabels[Index];
                TickLabelBackground = TickLabelBackgrounds[Index];

                if (this.Parent.GetScale(Data.DatasetLayerType.GeoGrid) / 1000.0 < TickSpacings[Index] / 12.0)
                {
                    TickSpacing = TickSpacings[Index];
                }

                // The break test reads the TickSpacing field, which still holds its earlier value
                // when the test above failed at this index.
                if (this.Parent.GetScale(Data.DatasetLayerType.GeoGrid) / 1000 < TickSpacing / 6.0)
                {
                    break;
                }
            }

            // 0.15 m is the smallest metric spacing; below it the spacing is clamped and the last
            // label is used.
            if (TickSpacing < 0.15)
            {
                TickSpacing = 0.15;
                TickLabel = TickLabels[TickLabels.Count - 1];
                TickLabelBackground = TickLabelBackgrounds[TickLabelBackgrounds.Count - 1];
            }
        }

        /// <summary>
        /// Returns the parent GeoVP's reading of the point, not one based on this viewport's Origin
        /// and scale.
        /// </summary>
        public override double[] ClientToSpatial(Size ClientSize, Point Coordinates)
        {
            return new double[]
            {
                Parent.GeoVP.ClientToSpatial(ClientSize, Coordinates)[0],
                Parent.GeoVP.ClientToSpatial(ClientSize, Coordinates)[1]
            };
        }

        /// <summary>
        /// Inverse of the linear map in RegisterClick, with no Y flip. With Origin (0,0), 25 m/px
        /// and an 800x600 client, the point (250, -500) maps to (410, 280).
        /// </summary>
        public override double[] SpatialToClient(Size ClientSize, Point Coordinates)
        {
            return new double[]
            {
                (Coordinates.X - Origin.X) / MetersPerPixel + ClientSize.Width / 2,
                (Coordinates.Y - Origin.Y) / MetersPerPixel + ClientSize.Height / 2
            };
        }

        /// <summary>
        /// The shift runs later on the UI thread, with Last and Current captured by the lambda.
        /// Dragging 10 px right at 25 m/px lowers Origin.X by 250, and dragging down raises
        /// Origin.Y because client Y grows downward.
        /// </summary>
        public override void Move(Size ClientSize, Point Last, Point Current)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Point FirstLocation = new Point(Origin.X, Origin.Y);

                this.Origin -= new Vector((Current.X -
                    Last.X) * MetersPerPixel, (Last.Y - Current.Y) * MetersPerPixel);

                // PPI and Grid receive this viewport's Origin change and RHI and GeoRHI receive
                // its negation. Each delta is read again from Origin at that step.
                Parent.Viewports[Data.DatasetLayerType.PPI].Origin += new Vector(
                    Origin.X - FirstLocation.X,
                    Origin.Y - FirstLocation.Y);

                Parent.Viewports[Data.DatasetLayerType.RHI].Origin -= new Vector(
                    Origin.X - FirstLocation.X,
                    Origin.Y - FirstLocation.Y);

                Parent.Viewports[Data.DatasetLayerType.Grid].Origin += new Vector(
                    Origin.X - FirstLocation.X,
                    Origin.Y - FirstLocation.Y);

                // In sets built by ViewportSet, GeoPPI and GeoGrid are both the GeoVP instance, so
                // the GeoGrid step is skipped when it is the same object as GeoPPI.
                Parent.Viewports[Data.DatasetLayerType.GeoPPI].Origin += new Vector(
                    (Current.X - Parent.GeoVP.ClientToSpatial(ClientSize, Current)[0]) -
                    (Last.X - Parent.GeoVP.ClientToSpatial(ClientSize, Last)[0]),
                    (Current.Y - Parent.GeoVP.ClientToSpatial(ClientSize, Current)[1]) - 
                    (Last.Y - Parent.GeoVP.ClientToSpatial(ClientSize, Last)[1]));

                Parent.Viewports[Data.DatasetLayerType.GeoRHI].Origin -= new Vector(
                    Origin.X - FirstLocation.X,
                    Origin.Y - FirstLocation.Y);

                if (!ReferenceEquals(Parent.Viewports[Data.DatasetLayerType.GeoGrid], Parent.Viewports[Data.DatasetLayerType.GeoPPI]))
                    Parent.Viewports[Data.DatasetLayerType.GeoGrid].Origin += new Vector(
                    (Current.X - Parent.GeoVP.ClientToSpatial(ClientSize, Current)[0]) -
                    (Last.X - Parent.GeoVP.ClientToSpatial(ClientSize, Last)[0]),
                    (Current.Y - Parent.GeoVP.ClientToSpatial(ClientSize, Current)[1]) -
                    (Last.Y - Parent.GeoVP.ClientToSpatial(ClientSize, Last)[1]));

                // AirborneVertical is moved against the same term used for GeoPPI: the change,
                // from Last to Current, in the gap between a client point and GeoVP's spatial
                // reading of it.
                Parent.Viewports[Data.DatasetLayerType.AirborneVertical].Origin -= new Vector(
                    (Current.X - Parent.GeoVP.ClientToSpatial(ClientSize, Current)[0]) -
                    (Last.X - Parent.GeoVP.ClientToSpatial(ClientSize, Last)[0]),
                    (Current.Y - Parent.GeoVP.ClientToSpatial(ClientSize, Current)[1]) -
                    (Last.Y - Parent.GeoVP.ClientToSpatial(ClientSize, Last)[1]));
            }));
        }

        public override void Zoom(Size ClientSize, Point Coordinates, double ZoomAmount)
        {
            // PreZoom is saved before the surface-height rescale below, so the anchor step
            // compares the final scale with the scale the call started with.
            double PreZoom = MetersPerPixel;

            const double MAX_SCALE = 125000;
            const double MIN_SCALE = 5;

            double MaxHeight = Parent.GetMaxRenderSurfaceHeight();

            // GetMaxRenderSurfaceHeight returns negative infinity when no surfaces are attached,
            // so this block runs only when a surface reports a positive height. When that height
            // is below 112,500 (0.9 × MAX_SCALE), scale and Origin are both multiplied by height /
            // 112,500 on every call, even if the zoom test below then fails. A height of 900 gives
            // a factor of 0.008.
            if (MaxHeight < double.PositiveInfinity && MaxHeight > 0)
            {
                if (MaxHeight < MAX_SCALE * 0.9)
                {
                    MetersPerPixel *= MaxHeight / (MAX_SCALE * 0.9);
                    Origin = new Point(Origin.X * (MaxHeight / (MAX_SCALE * 0.9)), Origin.Y * (MaxHeight / (MAX_SCALE * 0.9)));
                }
            }

            // A positive ZoomAmount shrinks MetersPerPixel and is applied only below MAX_SCALE; a
            // negative one grows it and is applied only above MIN_SCALE. The bound is checked
            // before the step, so one step can cross it.
            if (MetersPerPixel < MAX_SCALE && ZoomAmount > 0 || MetersPerPixel > MIN_SCALE && ZoomAmount < 0)
            {
                // Zoom in/out the current viewport
                MetersPerPixel -= ZoomAmount * Math.Pow(MetersPerPixel, 0.8);

                // The step grows as the scale to the 0.8 power: at 100 m/px with ZoomAmount 0.5,
                // the scale drops by 0.5 × 39.81 to about 80.09. These distances, multiplied by 1
                // − 100/80.09 ≈ −0.249, give the Origin shift that goes with the new scale.
                double DistanceX = Origin.X - Coordinates.X * MetersPerPixel;
                double DistanceY = Origin.Y + Coordinates.Y * MetersPerPixel;

                DistanceX *= 1 - (PreZoom / MetersPerPixel);
                DistanceY *= 1 - (PreZoom / MetersPerPixel);

                Origin -= new Vector(DistanceX, -DistanceY);

                // Zoom in/out associated geographic viewport
                double GeoPreZoom = Parent.GeoVP.MetersPerPixel;
                // GeoVP is stepped by the same power law from its own scale, inside the same guard
                // as this viewport.
                Parent.GeoVP.MetersPerPixel -= ZoomAmount * Math.Pow(Parent.GeoVP.MetersPerPixel, 0.8);
                
                // The anchor for GeoVP uses GeoVP's own previous and new scale.
                DistanceX = Parent.GeoVP.Origin.X - Parent.GeoVP.ClientToSpatial(ClientSize, Coordinates)[0] * Parent.GeoVP.MetersPerPixel;
                DistanceY = Parent.GeoVP.Origin.Y + Parent.GeoVP.ClientToSpatial(ClientSize, Coordinates)[1] * Parent.GeoVP.MetersPerPixel;

                DistanceX *= 1 - (GeoPreZoom / Parent.GeoVP.MetersPerPixel);
                DistanceY *= 1 - (GeoPreZoom / Parent.GeoVP.MetersPerPixel);

                Parent.GeoVP.Origin -= new Vector(DistanceX, -DistanceY);
            }
        }

        public override void RegisterClick(Size ClientSize, Point Coordinates)
        {
            // Unlike ClientToSpatial, this uses this viewport's own Origin and scale. With Origin
            // (0,0), 25 m/px and an 800x600 client, a click at (500, 300) is stored as (2500, 0).
            LastClick = new Point(
                (Coordinates.X - ClientSize.Width / 2) * MetersPerPixel + Origin.X,
                (Coordinates.Y - ClientSize.Height / 2) * MetersPerPixel + Origin.Y);
        }

        public override string GetCoordinateString(Size ClientSize, Point Coordinates)
        {
            double[] Spatial = ClientToSpatial(ClientSize, Coordinates);
            // Imperial output divides by 0.3048 m per foot; both branches format two decimals.
            if (UseImperialUnits)
            {
                Spatial[0] /= 0.3048;
                Spatial[1] /= 0.3048;
                return string.Format("Local: ({0:0.00}, {1:0.00}) ft X/Y", Spatial[0], Spatial[1]);
            }
            else
            {
                return string.Format("Local: ({0:0.00}, {1:0.00}) m X/Y", Spatial[0], Spatial[1]);
            }
        }
    }
}
