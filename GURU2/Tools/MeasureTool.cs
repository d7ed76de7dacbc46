/*
 * Lets the user measure geodesic distance and bearing on geographic views. Holding Ctrl and
 * pressing the left button records a start point, dragging with both held stretches a line to the
 * cursor, and releasing either the button or Ctrl discards it. MouseDown and MouseMove feed
 * UpdateMeasureGeometry, which computes the WGS84 distance and azimuth, rebuilds a two-point line
 * and a text label at the start point as GPU geometry, and requests a redraw; DrawOverlay then
 * renders both. CreationLonLat is the shared state marking a measurement in progress: while it is
 * set, dragging is suppressed, and ClearCreationGeometry resets it and frees the geometry.
 */
using GURU2.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace GURU2.Tools
{
    public class MeasureTool : Tool
    {
        // Specific instance of this tool
        static MeasureTool Instance = new MeasureTool();
        /// <summary>
        /// Returns the single instance made by the static initializer, so every caller shares the
        /// same measurement state.
        /// </summary>
        public static Tool Get()
        {
            return Instance;
        }

        // This tool's internal properties


        private double[] CreationLonLat = null;
        /// <summary>
        /// Ellipsoidal distance in metres from the latest update; negative infinity until the first
        /// measurement.
        /// </summary>
        private double CreationRadius = double.NegativeInfinity;
        /// <summary>
        /// Text label drawn at the start point; replaced and disposed on each update, null when no
        /// measurement is active.
        /// </summary>
        private PlaceLabelGeometry CreationLabel;
        /// <summary>
        /// Two-point line from the start point to the cursor; null when no measurement is active.
        /// </summary>
        private GISGeometry CreationGeometry;


        // Constructor
        public MeasureTool()
        {

        }

        // Called when the tool is selected from the menu
        public override void OnSelect()
        {
            // Plain arrow cursor, since measuring starts from a Ctrl+click rather than a special
            // cursor.
            Tool.ToolCursor = System.Windows.Input.Cursors.Arrow;
        }

        // Called when the ribbon tab is changed
        public override void OnChangeTab(int NewTab, string Tab)
        {

        }

        // Called when the dataset in DataBinding <db> changes
        public override void OnChangeDataset(Data.DataBinding db, Data.Dataset ds)
        {

        }

        // Draw selection points
        public override void DrawOverlay(RenderSurface RenderSurface)
        {
            GURU2.Data.DatasetLayerType DLT = RenderSurface.GetSelectedDatasetType();

            // Line and label are drawn only for GeoPPI or GeoGrid layers, the same types on which
            // MouseDown starts a measurement.
            if (DLT == Data.DatasetLayerType.GeoPPI || DLT == Data.DatasetLayerType.GeoGrid)
            {
                // Draw measurement geometry
                if (CreationGeometry != null)
                {
                    // Need lines do draw shape with
                    Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout;
                    // Each line primitive takes two indices, which is why both draw calls below
                    // pass PrimitiveCount * 2.
                    Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.LineList;
                    System.Windows.Size CS = RenderSurface.GetClientSize();
                    float PixelLineWidth = 3.0f;
                    var SP = CreationGeometry;
                    {
                        Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(SP.VertexBuffer, SP.VertexSize, 0));
                        Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(SP.IndexBuffer, SP.IndexBufferFormat, 0);
                        {
                            Renderer.SHP_A.Set(1f);
                            Renderer.SHP_R.Set(0f);
                            Renderer.SHP_G.Set(0f);
                            Renderer.SHP_B.Set(0f);
                            // The black pass is 1.57 times wider than the white pass drawn over
                            // it, leaving a dark outline; the half-widths are divided by the
                            // client size, e.g. 3 px, a 1000-wide client and DPIScale 1 give
                            // 3*1.57/1000 ≈ 0.0047 here versus 0.003 for the white pass.
                            Renderer.SHP_XHalfLineWidth.Set(PixelLineWidth * 1.57f / ((float)CS.Width) * (float)Renderer.DPIScale);
                            Renderer.SHP_YHalfLineWidth.Set(PixelLineWidth * 1.57f / ((float)CS.Height) * (float)Renderer.DPIScale);
                            Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, SP.PrimitiveCount * 2);



                            // Second pass over the same buffers draws the narrower white core on
                            // top of the black one.
                            Renderer.SHP_A.Set(1f);
                            Renderer.SHP_R.Set(1f);
                            Renderer.SHP_G.Set(1f);
                            Renderer.SHP_B.Set(1f);
                            Renderer.SHP_XHalfLineWidth.Set(PixelLineWidth / ((float)CS.Width) * (float)Renderer.DPIScale);
                            Renderer.SHP_YHalfLineWidth.Set(PixelLineWidth / ((float)CS.Height) * (float)Renderer.DPIScale);
                            Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, SP.PrimitiveCount * 2);
                        }
                    }
                }

                // Render creation location
                if (CreationLabel != null)
                {
                    // Draw place labels
                    Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.PointList;
                    Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalInputLayout;
                    Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(CreationLabel.VertexBuffer, CreationLabel.VertexSize, 0));

                    Renderer.TXT_FillColor.Set(new SlimDX.Vector4(1f, 1f, 1f, 1f));
                    Renderer.TXT_BorderColor.Set(new SlimDX.Vector4(0f, 0f, 0f, 1f));
                    // Each pass of the text technique is applied and then draws every label
                    // vertex, with white fill and black border.
                    for (int p = 0; p < Renderer.TXT_RenderGeographicalText.Description.PassCount; p++)
                    {
                        Renderer.TXT_RenderGeographicalText.GetPassByIndex(p).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.Draw(CreationLabel.VertexCount, 0);
                    }
                    Renderer.TXT_FillColor.Set(new SlimDX.Vector4(1f, 1f, 1f, 1f));
                    Renderer.TXT_BorderColor.Set(new SlimDX.Vector4(0f, 0f, 0f, 1f));
                }
            }
        }

        /// <summary>
        /// LonLat and Target are ordered [longitude, latitude]; LonLat becomes the stored start
        /// point, then the line and label are rebuilt and a redraw is requested.
        /// </summary>
        private void UpdateMeasureGeometry(double[] LonLat, double[] Target)
        {
            // Compute distance
            Gavaghan.Geodesy.GeodeticCalculator GC = new Gavaghan.Geodesy.GeodeticCalculator();
            // GlobalCoordinates takes latitude first, so index 1 comes before index 0 here.
            Gavaghan.Geodesy.GeodeticCurve GCC = GC.CalculateGeodeticCurve(Gavaghan.Geodesy.Ellipsoid.WGS84, new Gavaghan.Geodesy.GlobalCoordinates(LonLat[1], LonLat[0]), new Gavaghan.Geodesy.GlobalCoordinates(Target[1], Target[0]));
            CreationLonLat = LonLat;
            CreationRadius = GCC.EllipsoidalDistance;

            string CreationLabelText = "";

            // Imperial uses 1609.34 m per mile, e.g. 3218.68 m gives "2.00mi"; metric switches to
            // km only above 1000 m, so 2500 m gives "2.50km" but 1000 m gives "1000m"; each is
            // followed by the azimuth to one decimal and a degree sign.
            if (Rendering.Viewports.Viewport.UseImperialUnits)
            {
                CreationLabelText = (GCC.EllipsoidalDistance / 1609.34).ToString("0.00") + "mi " + GCC.Azimuth.Degrees.ToString("0.0") + "°";
            }
            else
            {
                if (GCC.EllipsoidalDistance > 1000)
                {
                    CreationLabelText = (GCC.EllipsoidalDistance / 1000).ToString("0.00") + "km " + GCC.Azimuth.Degrees.ToString("0.0") + "°";
                }
                else
                {
                    CreationLabelText = GCC.EllipsoidalDistance.ToString("0") + "m " + GCC.Azimuth.Degrees.ToString("0.0") + "°";
                }
            }

            // Copy prior
            GISGeometry PRIOR_CreationGeometry = null;

            // Compute features
            {
                // Both endpoints are scaled by fixed factors, y by exactly twice the x factor, and
                // truncated to int; note the y array is passed to GISGeometry before the x array.
                int[] xPointsComplex = new int[2] { (int)(LonLat[0] * 11930464.711111111111111111111111), (int)(Target[0] * 11930464.711111111111111111111111) };
                int[] yPointsComplex = new int[2] { (int)(LonLat[1] * 23860929.422222222222222222222222), (int)(Target[1] * 23860929.422222222222222222222222) };

                int[] tRanges = new int[2] { 0, 0 };
                // A single line from point 0 to point 1.
                int[] indices = new int[2] { 0, 1 };

                PRIOR_CreationGeometry = new GISGeometry(GISTopology.Lines, IndexBitWidth.int32, yPointsComplex, xPointsComplex, tRanges, indices);
            }

            // The new geometry is assigned before the old one is disposed, so DrawOverlay never
            // finds a disposed buffer in the field.
            var SW = CreationGeometry;
            CreationGeometry = PRIOR_CreationGeometry;
            if (SW != null)
            {
                SW.Dispose();
            }


            // Copy prior
            PlaceLabelGeometry PRIOR_CreationLabel;

            // Compute features
            {
                List<double[]> LonLats = new List<double[]>();
                LonLats.Add(LonLat); // Unprojected
                List<float> Sizes = new List<float>();
                Sizes.Add(16);
                List<string> Names = new List<string>();
                Names.Add(CreationLabelText);
                List<LabelAnchorPoint> Anchors = new List<LabelAnchorPoint>();
                Anchors.Add(LabelAnchorPoint.MiddleCenter);

                // One label, size 16, centred on the start point.
                PRIOR_CreationLabel = Renderer.OpenSans.labelFactory.GeneratePlaceLabelVBO(LonLats, Sizes, Names, Anchors);
            }

            var SL = CreationLabel;
            CreationLabel = PRIOR_CreationLabel;
            if (SL != null)
            {
                SL.Dispose();
            }

            // Without a redraw the new line and label would not appear until something else
            // repaints.
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Keeps the stored start point and moves only the end; CreationLonLat must already be set,
        /// which MouseMove checks before calling.
        /// </summary>
        private void UpdateMeasureGeometry(double[] Target)
        {
            UpdateMeasureGeometry(CreationLonLat, Target);
        }

        /// <summary>
        /// Nulling CreationLonLat ends the measurement: SuppressDrag returns false again and
        /// MouseMove stops updating; both geometries are then detached and disposed.
        /// </summary>
        private void ClearCreationGeometry()
        {
            CreationLonLat = null;


            GISGeometry PRIOR_CreationGeometry = null;

            {
                var SP = CreationGeometry;
                CreationGeometry = PRIOR_CreationGeometry;
                if (SP != null)
                {
                    SP.Dispose();
                }
            }


            // Delete Geometry pointer
            {
                var SL = CreationLabel;
                CreationLabel = null;
                if (SL != null)
                {
                    SL.Dispose();
                }
            }

            Renderer.RerenderAll();
        }

        // Called when a mouse button is pressed, regardless of whether anything is highlighted
        public override bool SuppressDrag()
        {
            // Dragging is suppressed while a start point is set, so the drag only stretches the
            // measurement line.
            if (CreationLonLat != null)
                return true;
            return false;
        }
        public override bool SuppressMouseWheel()
        {
            return false;
        }
        public override bool MouseDown()
        {
            System.Windows.Size CS = RenderSurface.GetClientSize();
            GURU2.Data.DatasetLayerType DLT = RenderSurface.GetSelectedDatasetType();
            if (ControlKey && PressedButton == MouseButton.Left &&
                (DLT == Data.DatasetLayerType.GeoPPI || DLT == Data.DatasetLayerType.GeoGrid))
            {
                // The click is both start and end, giving a zero-length line until the mouse
                // moves; the metric label then reads "0m".
                double[] LonLatClick = RenderSurface.viewport.ClientToSpatial(Data.DatasetLayerType.GeoPPI, CS, MousePosition);

                UpdateMeasureGeometry(LonLatClick, LonLatClick);
            }
            return false;
        }
        public override bool MouseUp()
        {
            // Releasing the button ends the measurement.
            if (CreationLonLat != null)
                ClearCreationGeometry();
            return false;
        }
        public override bool MouseMove(RenderSurface RenderSurface)
        {
            double[] LonLatMove = RenderSurface.viewport.ClientToSpatial(Data.DatasetLayerType.GeoPPI, RenderSurface.GetClientSize(), MousePosition);
            // Updates only while Ctrl and the left button stay down; returning true reports the
            // move as handled.
            if (CreationLonLat != null && ControlKey && LeftButtonDown)
            {
                UpdateMeasureGeometry(LonLatMove);
                return true;
            }
            return false;
        }
        public override bool MouseWheel()
        {
            return false;
        }
        public override bool MouseEnter(RenderSurface RenderSurface)
        {
            return false;
        }
        public override bool MouseLeave(RenderSurface RenderSurface)
        {
            return false;
        }
        public override bool KeyDown()
        {
            return false;
        }
        public override bool KeyUp()
        {
            // Releasing Ctrl also ends the measurement, even if the button is still held.
            if (CreationLonLat != null && !ControlKey)
                ClearCreationGeometry();
            return false;
        }
    }
}
