/*
 * Lets the user drag out a circle on a geographic PPI view and see its radius. Control plus a left
 * press fixes the center. Moving the mouse with both still held sets the radius to the WGS84
 * ellipsoidal distance from that center. Releasing a mouse button, or releasing a key once Control
 * is up, clears the circle. Every change goes through UpdateCreationEllipse, which rebuilds a
 * black background ring, a colored foreground ring and a text label, then requests a redraw;
 * DrawOverlay draws whichever of the three exist. A non-null CreationLonLat marks an active drag,
 * and SuppressDrag reports it.
 */
namespace GURU2.Tools
{
    using GURU2.Data;
    using GURU2.Rendering;
    using System;
    using System.Windows.Input;
using System.Drawing;
using System.Collections.Generic;
using SlimDX;
using SlimDX.Direct3D11;
using Gavaghan.Geodesy;

    public class AxisymmetricAnalysisTool : Tool
    {
        /// <summary>
        /// Label at the circle center showing the radius in meters; null while no circle is shown.
        /// </summary>
        private PlaceLabelGeometry CreationLabel = null;
        /// <summary>
        /// Thinner ring drawn over polyBG: white for radii under 1000 m and red otherwise.
        /// </summary>
        private PolygonGeometry polyFG = null;
        /// <summary>
        /// Wider black ring drawn first, so the thinner colored ring appears outlined in black.
        /// </summary>
        private PolygonGeometry polyBG = null;

        /// <summary>
        /// Shared instance returned by Get; the public constructor does not prevent other
        /// instances.
        /// </summary>
        private static AxisymmetricAnalysisTool Instance = new AxisymmetricAnalysisTool();

        public static Tool Get()
        {
            return Instance;
        }

        /// <summary>
        /// Circle center from ClientToSpatial; element 1 is passed to GlobalCoordinates as latitude
        /// and element 0 as longitude. Non-null only while a circle is being created.
        /// </summary>
        private double[] CreationLonLat = null;
        /// <summary>
        /// Last radius in meters, used by DrawOverlay to choose label colors; ClearCreationEllipse
        /// does not reset it.
        /// </summary>
        private double CreationRadius = double.NegativeInfinity;

        public AxisymmetricAnalysisTool()
        {
            
        }
        public override void OnSelect()
        {
            ToolCursor = Cursors.Arrow;
        }

        public override void OnChangeTab(int NewTab, string Tab)
        {
           
        }

        public override void OnChangeDataset(DataBinding db, Dataset ds)
        {

        }

        /// <summary>
        /// Draws only when the selected layer is GeoPPI or GeoGrid. Each ring takes two passes: the
        /// ellipse points run through the geographical-ellipse effect into the shared stream-output
        /// buffer; then that buffer is rebound as a line list and widened into screen lines. The
        /// background ring is drawn at weight 3.5 before the foreground ring at 2, so black edges
        /// show around the colored line.
        /// </summary>
        public override void DrawOverlay(RenderSurface RenderSurface)
        {
            DatasetLayerType GeoType = RenderSurface.GetSelectedDatasetType();

            if (GeoType == DatasetLayerType.GeoPPI ||
                GeoType == DatasetLayerType.GeoGrid)
            {
                if (polyBG != null)
                {
                    Renderer.TXT_LineWeight.Set(3.5f);
                    // The scale is always taken for GeoPPI, even when the selected layer is
                    // GeoGrid.
                    Renderer.TXT_MetersPerPoint.Set((float)RenderSurface.viewport.GetScale(DatasetLayerType.GeoPPI));
                    Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                    Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalEllipseInputLayout;
                    Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(polyBG.VertexBuffer, polyBG.VertexSize, 0));

                    Renderer.device.ImmediateContext.StreamOutput.SetTargets(new StreamOutputBufferBinding(Renderer.TXT_StreamBuffer, 0));

                    Renderer.TXT_RenderGeographicalEllipseSB.GetPassByIndex(0).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.Draw(polyBG.VertexCount, 0);

                    // Stream output is unbound before the same buffer is bound as vertex input,
                    // because Direct3D 11 does not allow one buffer in both roles at once. The
                    // input stride is 32 bytes per streamed vertex.
                    Renderer.device.ImmediateContext.StreamOutput.SetTargets(null);
                    Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.LineList;
                    Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_LinePrimitiveInputLayout;
                    Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(Renderer.TXT_StreamBuffer, 32, 0));

                    Renderer.TXT_ExpandLinePrimitives.GetPassByIndex(0).Apply(Renderer.device.ImmediateContext);
                    // DrawAuto draws as many vertices as the last stream-out pass wrote into the
                    // buffer, so no CPU-side count is needed.
                    Renderer.device.ImmediateContext.DrawAuto();
                }

                if (polyFG != null)
                {
                    Renderer.TXT_LineWeight.Set(2f);
                    Renderer.TXT_MetersPerPoint.Set((float)RenderSurface.viewport.GetScale(DatasetLayerType.GeoPPI));
                    Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                    Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalEllipseInputLayout;
                    Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(polyFG.VertexBuffer, polyFG.VertexSize, 0));

                    Renderer.device.ImmediateContext.StreamOutput.SetTargets(new StreamOutputBufferBinding(Renderer.TXT_StreamBuffer, 0));

                    Renderer.TXT_RenderGeographicalEllipseSB.GetPassByIndex(0).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.Draw(polyFG.VertexCount, 0);

                    Renderer.device.ImmediateContext.StreamOutput.SetTargets(null);
                    Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.LineList;
                    Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_LinePrimitiveInputLayout;
                    Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(Renderer.TXT_StreamBuffer, 32, 0));

                    Renderer.TXT_ExpandLinePrimitives.GetPassByIndex(0).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawAuto();
                }

                if (CreationLabel != null)
                {
                    Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                    Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalInputLayout;
                    Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(CreationLabel.VertexBuffer, CreationLabel.VertexSize, 0));
                    // Label colors depend on the radius: above 1000 m the fill is red with a white
                    // border; otherwise the fill is white with a black border.
                    if (CreationRadius > 1000f)
                    {
                        Renderer.TXT_FillColor.Set(new Vector4(1f, 0f, 0f, 1f));
                        Renderer.TXT_BorderColor.Set(new Vector4(1f, 1f, 1f, 1f));
                    }
                    else
                    {
                        Renderer.TXT_FillColor.Set(new Vector4(1f, 1f, 1f, 1f));
                        Renderer.TXT_BorderColor.Set(new Vector4(0f, 0f, 0f, 1f));
                    }
                    // Applies every pass of the text effect, and each pass draws all label points.
                    for (int p = 0; p < Renderer.TXT_RenderGeographicalText.Description.PassCount; p++)
                    {
                        Renderer.TXT_RenderGeographicalText.GetPassByIndex(p).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.Draw(CreationLabel.VertexCount, 0);
                    }
                    // Puts the text colors back to white fill and black border once the label is
                    // drawn.
                    Renderer.TXT_FillColor.Set(new Vector4(1f, 1f, 1f, 1f));
                    Renderer.TXT_BorderColor.Set(new Vector4(0f, 0f, 0f, 1f));
                }
            }
        }

        /// <summary>
        /// Stores the center and radius, then builds a circle definition with equal semi-axes. The
        /// black background geometry is built before Color is changed on that same definition
        /// object; the foreground geometry is built from it afterwards. Each field gets its new
        /// resource before the old one is disposed, so no field is left pointing at a disposed
        /// object.
        /// </summary>
        private void UpdateCreationEllipse(double[] LonLat, double Radius)
        {
            CreationLonLat = LonLat;
            CreationRadius = Radius;

            List<PolygonDefinition> pds = new List<PolygonDefinition>();
            // GenerateEllipse is given latitude first, then longitude.
            pds.Add(PolygonDefinition.GenerateEllipse(LonLat[1], LonLat[0], Radius, Radius, System.Drawing.Color.Black));

            PolygonGeometry pg = new PolygonGeometry(pds);
            var oldpoly = polyBG;
            polyBG = pg;
            if (oldpoly != null) oldpoly.Dispose();

            // For example, a radius of 850 m gives a white ring and 1200 m a red one.
            if (Radius < 1000)
            {
                pds[0].Color = System.Drawing.Color.White;
            }
            else
            {
                pds[0].Color = System.Drawing.Color.Red;
            }
            pg = new PolygonGeometry(pds);
            oldpoly = polyFG;
            polyFG = pg;
            if (oldpoly != null) oldpoly.Dispose();

            var LonLats = new List<double[]>();
            LonLats.Add(LonLat);
            var sizes = new List<float>();
            sizes.Add(16.0f);
            var strings = new List<string>();
            // The "0" format rounds to whole meters, so 1234.6 becomes "r = 1235m".
            strings.Add("r = " + Radius.ToString("0") + "m");
            var lap = new List<LabelAnchorPoint>();
            lap.Add(LabelAnchorPoint.MiddleCenter);

            // The label factory takes parallel lists holding one entry each: position, 16-point
            // size, text and a centered anchor.
            var plg = Renderer.OpenSans.labelFactory.GeneratePlaceLabelVBO(LonLats, sizes, strings, lap);

            var oldlabel = CreationLabel;
            CreationLabel = plg;
            if (oldlabel != null) oldlabel.Dispose();

            Renderer.RerenderAll();
        }
        /// <summary>
        /// Keeps the stored center and changes only the radius, so CreationLonLat must already be
        /// set; MouseMove checks this before calling.
        /// </summary>
        private void UpdateCreationEllipse(double Radius)
        {
            UpdateCreationEllipse(CreationLonLat, Radius);
        }
        /// <summary>
        /// Setting CreationLonLat to null ends the drag. The three GPU resources are disposed, and
        /// a redraw is requested.
        /// </summary>
        private void ClearCreationEllipse()
        {
            CreationLonLat = null;
            var oldpoly = polyBG;
            polyBG = null;
            if (oldpoly != null) oldpoly.Dispose();
            oldpoly = polyFG;
            polyFG = null;
            if (oldpoly != null) oldpoly.Dispose();

            var oldlabel = CreationLabel;
            CreationLabel = null;
            if (oldlabel != null) oldlabel.Dispose();

            Renderer.RerenderAll();
        }
        
        /// <summary>
        /// True from a Control-left press on a GeoPPI layer until the circle is cleared.
        /// </summary>
        public override bool SuppressDrag()
        {
            if (CreationLonLat != null) return true;
            return false;
        }

        public override bool SuppressMouseWheel()
        {
            return false;
        }
        /// <summary>
        /// Starts a circle only for a Control-left press over a GeoPPI dataset layer. The press
        /// point becomes the center, with radius 0. Returns false in every case.
        /// </summary>
        public override bool MouseDown()
        {
            var ds = RenderSurface.GetSelectedDatasetLayer(RenderSurface.Product);

            if (Tool.ControlKey &&
                Tool.PressedButton == System.Windows.Input.MouseButton.Left &&
                ds != null &&
                ds.Type == DatasetLayerType.GeoPPI)
            {
                var clatlon = RenderSurface.viewport.ClientToSpatial(DatasetLayerType.GeoPPI, RenderSurface.GetClientSize(), Tool.MousePosition);
                double clatradius = 0.0;
                UpdateCreationEllipse(clatlon, clatradius);
            }
            return false;
        }

        /// <summary>
        /// Releasing any mouse button ends an active circle.
        /// </summary>
        public override bool MouseUp()
        {
            if (CreationLonLat != null)
            {
                ClearCreationEllipse();
            }
            return false;
        }

        /// <summary>
        /// Resizes the circle only while a center is set, Control is held and the left button is
        /// down. In that case it returns true; otherwise it returns false and the computed cursor
        /// position goes unused.
        /// </summary>
        public override bool MouseMove(RenderSurface RenderSurface)
        {
            double[] lonlat = RenderSurface.viewport.ClientToSpatial(DatasetLayerType.GeoPPI, RenderSurface.GetClientSize(), Tool.MousePosition);
            double dist = 0.0;

            if (CreationLonLat != null &&
                Tool.ControlKey &&
                Tool.LeftButtonDown)
            {
                GeodeticCalculator gc = new GeodeticCalculator();
                // Ellipsoidal distance in meters on the WGS84 ellipsoid between the cursor and the
                // center. GlobalCoordinates takes latitude before longitude, hence indices 1 then
                // 0.
                dist = gc.CalculateGeodeticCurve(Ellipsoid.WGS84, new GlobalCoordinates(lonlat[1], lonlat[0]), new GlobalCoordinates(CreationLonLat[1], CreationLonLat[0])).EllipsoidalDistance;
                UpdateCreationEllipse(dist);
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

        /// <summary>
        /// Releasing any key clears the circle once Control is no longer held; releasing another
        /// key while Control stays down keeps it.
        /// </summary>
        public override bool KeyUp()
        {
            if (CreationLonLat != null)
            {
                if (!Tool.ControlKey)
                {
                    ClearCreationEllipse();
                }
            }
            return false;
        }
    }
}
