/*
 * Runs the map annotation mode: freehand scribbles, polylines and polygons, icon and label
 * markers, a single alert banner, and named asset placements. Mouse handlers turn clicks and moves
 * into coordinates. Shape points go through a concurrent queue to a background worker that builds
 * vertex geometry under GeometryLock, while icon and label lists are rebuilt into geometry by a
 * second worker under IconLabelLock. DrawOverlay draws whatever geometry references are current.
 * Every finished step is pushed onto undo_queue, which drives Undo, Clear and HasUnsavedChanges.
 * FinalizeAnnotation hands all gathered data to an Operations.Annotation and empties the tool.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using SlimDX;
using SlimDX.Direct3D11;
using GURU.Core.Threading;
using GURU2.Data;
using GURU2.Rendering;

namespace GURU2.Tools {

    /// <summary>
    /// A single tool instance holds all in-progress annotation state. Its parallel lists must stay
    /// the same length within each family, because entries are matched by index.
    /// </summary>
    public class AnnotationTool : Tool {
        /// <summary>
        /// Created once at type load; every caller of Get shares this object and its state.
        /// </summary>
        private static AnnotationTool Instance = new AnnotationTool();
        public static Tool Get() {
            return Instance;
        }

        /// <summary>
        /// Selecting the tool always starts in no-creation mode, so a half-begun scribble or
        /// rubber-band point from an earlier use is dropped.
        /// </summary>
        public override void OnSelect() {
            ToolCursor = Cursors.Arrow;
            SetCreationState(AnnotationCreationType.None);
            Scribbling = false;
        }

        public override void OnChangeTab(int NewTab, string Tab) {
        }

        public override void OnChangeDataset(DataBinding db, Dataset ds) {
        }

        /// <summary>
        /// True only between the left press and left release of a freehand stroke; MouseMove feeds
        /// points only while it is set.
        /// </summary>
        private bool Scribbling = false;
        private AnnotationCreationType CurrentCreation = AnnotationCreationType.None;
        /// <summary>
        /// One entry per finished user action, newest last. Undo pops the last entry and removes
        /// the matching newest item from the list family that entry names.
        /// </summary>
        private List<AnnotationCreationType> undo_queue = new List<AnnotationCreationType>();

        /// <summary>
        /// Sets the cursor for the new mode: pen for Scribble, arrow for None, crosshair for every
        /// other mode. It clears the last mouse position so a polyline or polygon preview does not
        /// draw a trailing segment to a point from the earlier mode.
        /// </summary>
        public void SetCreationState(AnnotationCreationType act) {
            switch (act) {
            case AnnotationCreationType.Scribble:
                ToolCursor = Cursors.Pen;
                break;
            case AnnotationCreationType.None:
                ToolCursor = Cursors.Arrow;
                break;
            default:
                ToolCursor = Cursors.Cross;
                break;
            }
            LastMouseLonLat = null;
            CurrentCreation = act;
        }

        /// <summary>
        /// True as soon as any step has been recorded. It stays true until Undo or Clear empties
        /// the queue or FinalizeAnnotation hands the data off.
        /// </summary>
        public bool HasUnsavedChanges() {
            return undo_queue.Count > 0;
        }

        /// <summary>
        /// UpdateIcons lets the icon rebuild start only after IconLabelLock is released, and only
        /// if something was actually removed.
        /// </summary>
        public void Undo() {
            bool UpdateIcons = false;

            if (undo_queue.Count > 0) {
                AnnotationCreationType act = undo_queue.Last<AnnotationCreationType>();

                switch (act) {
                // Icon and Label placements each add two entries to every icon and label list: a
                // larger background marker followed by a foreground marker. Undo therefore removes
                // the last index twice.
                case AnnotationCreationType.Label:
                case AnnotationCreationType.Icon:
                    lock (IconLabelLock) {
                        if (IconLonLat.Count > 0) {
                            int main_idx = IconLonLat.Count - 1;
                            IconLonLat.RemoveAt(main_idx);
                            IconType.RemoveAt(main_idx);
                            IconSizes.RemoveAt(main_idx);
                            IconColors.RemoveAt(main_idx);
                            LabelAnchors.RemoveAt(main_idx);
                            LabelSizes.RemoveAt(main_idx);
                            LabelColors.RemoveAt(main_idx);
                            LabelContents.RemoveAt(main_idx);

                            main_idx = IconLonLat.Count - 1;
                            IconLonLat.RemoveAt(main_idx);
                            IconType.RemoveAt(main_idx);
                            IconSizes.RemoveAt(main_idx);
                            IconColors.RemoveAt(main_idx);
                            LabelAnchors.RemoveAt(main_idx);
                            LabelSizes.RemoveAt(main_idx);
                            LabelColors.RemoveAt(main_idx);
                            LabelContents.RemoveAt(main_idx);

                            UpdateIcons = true;
                        }
                    }

                    if (UpdateIcons) BeginIconLabelUpdate();
                    break;
                case AnnotationCreationType.Scribble:
                case AnnotationCreationType.Polygon:
                case AnnotationCreationType.Polyline:
                    // Holding GeometryLock keeps the background worker from reading the lists
                    // while indexes are removed.
                    lock (GeometryLock) {
                    if (final_pts.Count > 0) {
                        int main_idx = final_pts.Count - 1;

                        // Take the geometry reference first, if it has been built yet, so it can be
                        // disposed after every parallel list has dropped index main_idx.
                        var old = main_idx < FinalGeometry.Count ? FinalGeometry[main_idx] : null;

                        // The same index is dropped from every finished-shape list so they stay
                        // aligned. FinalGeometry may be shorter because the worker builds its
                        // entries later, so it is only trimmed if that index exists.
                        final_pts.RemoveAt(main_idx);
                        FinalGeometryTypes.RemoveAt(main_idx);
                        FinalGeometryFGColors.RemoveAt(main_idx);
                        FinalGeometryBGColors.RemoveAt(main_idx);
                        FinalGeometryThicknesses.RemoveAt(main_idx);
                        if (main_idx < FinalGeometry.Count) FinalGeometry.RemoveAt(main_idx);

                        if (old != null) old.Dispose();

                        // Triggers a rebuild so any shapes still waiting for built geometry are
                        // created and the view is redrawn.
                        BeginGeometryUpdate();
                    }
                    }
                    break;
                // Only one alert is held. Undoing it clears the text, and the rebuild then
                // produces no alert geometry because the text is empty.
                case AnnotationCreationType.Alert:
                    lock (IconLabelLock) {
                        AlertText = "";
                        var old = AlertGeometry;
                        AlertGeometry = null;
                        if (old != null) old.Dispose();
                    }
                    BeginIconLabelUpdate();
                    break;
                }

                // The queue entry is popped after its data is removed, whichever branch ran.
                undo_queue.RemoveAt(undo_queue.Count - 1);
            }
        }

        /// <summary>
        /// Pops every recorded step in newest-first order, using the same per-type removal as Undo.
        /// Both geometry rebuilds run once at the end instead of once per step.
        /// </summary>
        public void Clear() {
            while (undo_queue.Count > 0) {
                AnnotationCreationType act = undo_queue.Last<AnnotationCreationType>();

                switch (act) {
                case AnnotationCreationType.Label:
                case AnnotationCreationType.Icon:
                    lock (IconLabelLock) {
                        if (IconLonLat.Count > 0) {
                            int main_idx = IconLonLat.Count - 1;
                            IconLonLat.RemoveAt(main_idx);
                            IconType.RemoveAt(main_idx);
                            IconSizes.RemoveAt(main_idx);
                            IconColors.RemoveAt(main_idx);
                            LabelAnchors.RemoveAt(main_idx);
                            LabelSizes.RemoveAt(main_idx);
                            LabelColors.RemoveAt(main_idx);
                            LabelContents.RemoveAt(main_idx);

                            main_idx = IconLonLat.Count - 1;
                            IconLonLat.RemoveAt(main_idx);
                            IconType.RemoveAt(main_idx);
                            IconSizes.RemoveAt(main_idx);
                            IconColors.RemoveAt(main_idx);
                            LabelAnchors.RemoveAt(main_idx);
                            LabelSizes.RemoveAt(main_idx);
                            LabelColors.RemoveAt(main_idx);
                            LabelContents.RemoveAt(main_idx);
                        }
                    }
                    break;
                case AnnotationCreationType.Scribble:
                case AnnotationCreationType.Polygon:
                case AnnotationCreationType.Polyline:
                    lock (GeometryLock) {
                    if (final_pts.Count > 0) {
                        int main_idx = final_pts.Count - 1;

                        var old = main_idx < FinalGeometry.Count ? FinalGeometry[main_idx] : null;

                        final_pts.RemoveAt(main_idx);
                        FinalGeometryTypes.RemoveAt(main_idx);
                        FinalGeometryFGColors.RemoveAt(main_idx);
                        FinalGeometryBGColors.RemoveAt(main_idx);
                        FinalGeometryThicknesses.RemoveAt(main_idx);
                        if (main_idx < FinalGeometry.Count) FinalGeometry.RemoveAt(main_idx);

                        if (old != null) old.Dispose();
                    }
                    }
                    break;
                case AnnotationCreationType.Alert:
                    // Here the alert text and geometry are reset without taking IconLabelLock,
                    // unlike the Alert case in Undo.
                    AlertText = "";
                    var old_a = AlertGeometry;
                    AlertGeometry = null;
                    if (old_a != null) old_a.Dispose();
                    break;
                }

                undo_queue.RemoveAt(undo_queue.Count - 1);
            }

            // Rebuilds from the now-empty lists, which sets the icon, label and alert geometry to
            // null and disposes the old objects.
            BeginIconLabelUpdate();
            BeginGeometryUpdate();
        }

        /// <summary>
        /// Guards working_pts, the finished-shape lists and WorkingGeometry between UI-thread
        /// handlers and the background geometry worker.
        /// </summary>
        private object GeometryLock = new object();
        /// <summary>
        /// Points of the shape being drawn, already moved out of pt_queue by the worker. Each entry
        /// holds two scaled integer coordinates and a zero third value.
        /// </summary>
        private List<int[]> working_pts = new List<int[]>();
        /// <summary>
        /// Mouse handlers enqueue points here without locking. AsyncUpdateGeometry drains it into
        /// working_pts.
        /// </summary>
        private ConcurrentQueue<int[]> pt_queue = new ConcurrentQueue<int[]>();
        /// <summary>
        /// Line thickness in screen pixels at the moment a shape is started. It is turned into a
        /// ground distance so the line scales with zoom afterward.
        /// </summary>
        public float AssignedThickness = 3.5f;
        /// <summary>
        /// Colors are four floats with alpha first, as DrawOverlay feeds index 0 to the alpha
        /// parameter. Whole arrays are swapped in rather than edited, so volatile covers the
        /// reference the render thread reads.
        /// </summary>
        private volatile float[] WorkingFG = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };
        public volatile float[] AssignedFG = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };
        /// <summary>
        /// The default background is opaque black, with alpha 1 and the other three channels 0.
        /// </summary>
        private volatile float[] WorkingBG = new float[] { 1.0f, 0.0f, 0.0f, 0.0f };
        public volatile float[] AssignedBG = new float[] { 1.0f, 0.0f, 0.0f, 0.0f };
        /// <summary>
        /// Preview geometry for the shape in progress. It is replaced and disposed on each rebuild
        /// and set to null when the shape is finalized.
        /// </summary>
        private GISGeometry WorkingGeometry;
        /// <summary>
        /// Thickness of the current shape in ground units: AssignedThickness times meters per pixel
        /// when the shape began. For example, 3.5 px at 20 m/px stores 70.
        /// </summary>
        private float WorkingThickness;

        /// <summary>
        /// Finished shapes, one entry per shape across these six lists. final_pts entries are never
        /// empty, because FinalizeUserGeometry returns early when there are no points.
        /// </summary>
        private List<List<int[]>> final_pts = new List<List<int[]>>();
        private List<AnnotationCreationType> FinalGeometryTypes = new List<AnnotationCreationType>();
        private List<float[]> FinalGeometryFGColors = new List<float[]>();
        private List<float[]> FinalGeometryBGColors = new List<float[]>();
        private List<float> FinalGeometryThicknesses = new List<float>();
        /// <summary>
        /// Built lazily by AsyncUpdateGeometry. It holds geometry for the first N shapes, where N
        /// can lag behind final_pts.Count until the worker catches up.
        /// </summary>
        private List<GISGeometry> FinalGeometry = new List<GISGeometry>();

        /// <summary>
        /// Marker data, with all eight lists indexed together. Each placement contributes two
        /// consecutive entries, background first, then foreground.
        /// </summary>
        private List<double[]> IconLonLat = new List<double[]>();
        private List<PolygonDefinitionType> IconType = new List<PolygonDefinitionType>();
        private List<float> IconSizes = new List<float>();
        private List<float[]> IconColors = new List<float[]>();
        private List<LabelAnchorPoint> LabelAnchors = new List<LabelAnchorPoint>();
        private List<float> LabelSizes = new List<float>();
        private List<float[]> LabelColors = new List<float[]>();
        private List<string> LabelContents = new List<string>();
        /// <summary>
        /// Rebuilt from the lists as a whole and swapped in by AsyncUpdateIconLabelGeometry;
        /// DrawOverlay reads whichever reference is current.
        /// </summary>
        private PolygonGeometry IconGeometry;
        private PlaceLabelGeometry LabelGeometry;

        private string AlertText;
        private StaticLabelGeometry AlertGeometry;

        /// <summary>
        /// Draws without taking either lock, using counts and references captured at the start of
        /// each section. Finished shapes come first, then the preview, icons, labels and finally
        /// the alert, so later items draw over earlier ones.
        /// </summary>
        public override void DrawOverlay(RenderSurface RenderSurface) {
            // The count is read once so the loop does not reach entries that Undo or the worker
            // add or remove mid-draw. Null entries, shapes with fewer than two points, are
            // skipped.
            int final_count = FinalGeometry.Count;

            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.LineList;

            for (int i = 0; i < final_count; i++) {
                var geometry = FinalGeometry[i];

                if (geometry != null) {
                    var CurrentGeometry = geometry;
                    // The stored ground thickness is turned back into pixels for the current zoom.
                    // For example, 70 m at 10 m/px gives 7 px, twice the 3.5 px chosen at 20 m/px.
                    float CurrentThickness = (float)(FinalGeometryThicknesses[i] / RenderSurface.viewport.GeoVP.MetersPerPixel);
                    Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(CurrentGeometry.VertexBuffer, CurrentGeometry.VertexSize, 0));
                    Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(CurrentGeometry.IndexBuffer, CurrentGeometry.IndexBufferFormat, 0);

                    // Each shape is drawn twice with the same buffers. The background color is
                    // drawn with a half-width 1.57 times larger, then the foreground on top, so
                    // the background shows as an outline around the line.
                    Renderer.SHP_A.Set(FinalGeometryBGColors[i][0]);
                    Renderer.SHP_R.Set(FinalGeometryBGColors[i][1]);
                    Renderer.SHP_G.Set(FinalGeometryBGColors[i][2]);
                    Renderer.SHP_B.Set(FinalGeometryBGColors[i][3]);
                    // Half-widths are scaled by the texture size on each axis and by DPI. At 7 px
                    // thickness on a 1000-pixel-wide texture at DPI scale 1, the background X
                    // value is 7 * 1.57 / 1000, about 0.011.
                    Renderer.SHP_XHalfLineWidth.Set(CurrentThickness * 1.57f / RenderSurface.control.RenderEngine.TextureWidth * (float)Renderer.DPIScale);
                    Renderer.SHP_YHalfLineWidth.Set(CurrentThickness * 1.57f / RenderSurface.control.RenderEngine.TextureHeight * (float)Renderer.DPIScale);
                    // LineList indices come in pairs, so two index entries are drawn per
                    // primitive.
                    Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, CurrentGeometry.PrimitiveCount * 2);

                    Renderer.SHP_A.Set(FinalGeometryFGColors[i][0]);
                    Renderer.SHP_R.Set(FinalGeometryFGColors[i][1]);
                    Renderer.SHP_G.Set(FinalGeometryFGColors[i][2]);
                    Renderer.SHP_B.Set(FinalGeometryFGColors[i][3]);
                    Renderer.SHP_XHalfLineWidth.Set(CurrentThickness / RenderSurface.control.RenderEngine.TextureWidth * (float)Renderer.DPIScale);
                    Renderer.SHP_YHalfLineWidth.Set(CurrentThickness / RenderSurface.control.RenderEngine.TextureHeight * (float)Renderer.DPIScale);
                    Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, CurrentGeometry.PrimitiveCount * 2);
                }
            }

            // The shape in progress is drawn with the same outline-then-line pass, using the
            // colors and thickness copied when it began.
            if (WorkingGeometry != null) {
                var CurrentGeometry = WorkingGeometry;
                float CurrentThickness = (float)(WorkingThickness / RenderSurface.viewport.GeoVP.MetersPerPixel);
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(CurrentGeometry.VertexBuffer, CurrentGeometry.VertexSize, 0));
                Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(CurrentGeometry.IndexBuffer, CurrentGeometry.IndexBufferFormat, 0);

                Renderer.SHP_A.Set(WorkingBG[0]);
                Renderer.SHP_R.Set(WorkingBG[1]);
                Renderer.SHP_G.Set(WorkingBG[2]);
                Renderer.SHP_B.Set(WorkingBG[3]);
                Renderer.SHP_XHalfLineWidth.Set(CurrentThickness * 1.57f / RenderSurface.control.RenderEngine.TextureWidth * (float)Renderer.DPIScale);
                Renderer.SHP_YHalfLineWidth.Set(CurrentThickness * 1.57f / RenderSurface.control.RenderEngine.TextureHeight * (float)Renderer.DPIScale);
                Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, CurrentGeometry.PrimitiveCount * 2);

                Renderer.SHP_A.Set(WorkingFG[0]);
                Renderer.SHP_R.Set(WorkingFG[1]);
                Renderer.SHP_G.Set(WorkingFG[2]);
                Renderer.SHP_B.Set(WorkingFG[3]);
                Renderer.SHP_XHalfLineWidth.Set(CurrentThickness / RenderSurface.control.RenderEngine.TextureWidth * (float)Renderer.DPIScale);
                Renderer.SHP_YHalfLineWidth.Set(CurrentThickness / RenderSurface.control.RenderEngine.TextureHeight * (float)Renderer.DPIScale);
                Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, CurrentGeometry.PrimitiveCount * 2);
            }

            // References are copied once so a worker swap during drawing cannot change the object
            // between the null check and its use.
            var CurrentIcon = IconGeometry;
            var CurrentLabel = LabelGeometry;

            if (CurrentIcon != null) {
                // Icons are drawn in one point-list call for all markers, with the current map
                // scale passed so their sizes follow the viewport.
                Rendering.Renderer.TXT_MetersPerPoint.Set((float)RenderSurface.viewport.GetScale(DatasetLayerType.GeoPPI));
                Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                Renderer.device.ImmediateContext.InputAssembler.InputLayout = Rendering.Renderer.TXT_GeographicalEllipseInputLayout;
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(CurrentIcon.VertexBuffer, CurrentIcon.VertexSize, 0));
                Renderer.TXT_RenderGeographicalEllipseFill.GetPassByIndex(0).Apply(Renderer.device.ImmediateContext);
                Renderer.device.ImmediateContext.Draw(CurrentIcon.VertexCount, 0);
            }

            if (CurrentLabel != null) {
                Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                Renderer.device.ImmediateContext.InputAssembler.InputLayout = Rendering.Renderer.TXT_GeographicalInputLayout;
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(CurrentLabel.VertexBuffer, CurrentLabel.VertexSize, 0));
                // Labels use a white fill with a black border.
                Renderer.TXT_FillColor.Set(new Vector4(1.0f, 1.0f, 1.0f, 1.0f));
                Renderer.TXT_BorderColor.Set(new Vector4(0.0f, 0.0f, 0.0f, 1.0f));
                Renderer.ExecuteTechnique(Renderer.TXT_RenderGeographicalText, CurrentLabel.VertexCount);
            }

            var CurrentAlert = AlertGeometry;
            // The alert is drawn with a red fill and a white border, then the shared text colors
            // are set back to white fill and black border, the values labels use.
            if (CurrentAlert != null) {
                Vector4 BorderColor = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
                Vector4 FillColor = new Vector4(0.0f, 0.0f, 0.0f, 1.0f);
                Vector4 BackgroundFillColor = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);
                Renderer.TXT_FillColor.Set(BackgroundFillColor);
                Renderer.TXT_BorderColor.Set(BorderColor);
                Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                Renderer.device.ImmediateContext.InputAssembler.InputLayout = Rendering.Renderer.TXT_StaticInputLayout;
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(CurrentAlert.VertexBuffer, CurrentAlert.VertexSize, 0));
                Renderer.ExecuteTechnique(Renderer.TXT_RenderStaticText, CurrentAlert.VertexCount);
                Renderer.TXT_FillColor.Set(BorderColor);
                Renderer.TXT_BorderColor.Set(FillColor);
            }
        }

        /// <summary>
        /// While any creation mode is active, map dragging is blocked so clicks place points
        /// instead of panning.
        /// </summary>
        public override bool SuppressDrag() {
            if (CurrentCreation != AnnotationCreationType.None) return true; else return false;
        }

        /// <summary>
        /// The wheel is likewise blocked while any creation mode is active.
        /// </summary>
        public override bool SuppressMouseWheel() {
            if (CurrentCreation != AnnotationCreationType.None) return true; else return false;
        }

        /// <summary>
        /// Acts on the active mode and button. The click is turned into map coordinates first,
        /// pt[0] and pt[1], which every branch then uses. It returns true only for the right-click
        /// that ends a creation.
        /// </summary>
        public override bool MouseDown() {
            var pt = RenderSurface.viewport.ClientToSpatial(DatasetLayerType.GeoPPI, RenderSurface.GetClientSize(), MousePosition);

            List<PromptWindowInput> inputs = null;
            DynamicPromptWindow win = null;

            // Starting a stroke drops any queued or working points left over. It also freezes the
            // thickness and colors for this stroke, so later changes to the assigned values do not
            // alter it.
            if (CurrentCreation == AnnotationCreationType.Scribble && PressedButton == MouseButton.Left && !Scribbling) {
                while (pt_queue.Count > 0) {
                    int[] junk;
                    pt_queue.TryDequeue(out junk);
                }
                working_pts.Clear();
                Scribbling = true;
                WorkingThickness = (float)(AssignedThickness * RenderSurface.viewport.GeoVP.MetersPerPixel);
                WorkingFG = new float[] { AssignedFG[0], AssignedFG[1], AssignedFG[2], AssignedFG[3] };
                WorkingBG = new float[] { AssignedBG[0], AssignedBG[1], AssignedBG[2], AssignedBG[3] };
            }
            else if (CurrentCreation == AnnotationCreationType.Icon && PressedButton == MouseButton.Left) {
                inputs = new List<PromptWindowInput>();
                // The dialog is modal, so the code below runs only after the user closes it.
                inputs.Add(new PromptWindowInput("dot", "Dot Type", PromptWindowInputType.Dropdown, new string[] { "circle", "triangle", "square", "star", "rhombus" }));
                inputs.Add(new PromptWindowInput("size", "Size", PromptWindowInputType.Float, 5.0f));

                win = new DynamicPromptWindow("Create Icon", inputs);
                win.ShowDialog();

                if (win.UserAccepted) {
                    lock (IconLabelLock) {
                        // Two entries are added at the same point, background then foreground.
                        IconLonLat.Add(pt);
                        IconLonLat.Add(pt);

                        IconColors.Add(new float[] { AssignedBG[0], AssignedBG[1], AssignedBG[2], AssignedBG[3] });
                        // The background marker is 1.25 times the chosen size, so a size of 5
                        // gives 6.25 behind a 5 marker and shows as a border.
                        IconSizes.Add((float)win.ReturnValues["size"] * 1.25f);

                        IconColors.Add(new float[] { AssignedFG[0], AssignedFG[1], AssignedFG[2], AssignedFG[3] });
                        IconSizes.Add((float)win.ReturnValues["size"]);

                        // The dropdown value picks the shape for both entries, and "circle" is
                        // drawn as a triacontagon. A value outside these five adds no IconType
                        // entries, leaving that list shorter than the others.
                        switch (win.ReturnValues["dot"] as string) {
                        case "circle":
                            IconType.Add(PolygonDefinitionType.Triacontagon);
                            IconType.Add(PolygonDefinitionType.Triacontagon);
                            break;
                        case "triangle":
                            IconType.Add(PolygonDefinitionType.Triangle);
                            IconType.Add(PolygonDefinitionType.Triangle);
                            break;
                        case "square":
                            IconType.Add(PolygonDefinitionType.Square);
                            IconType.Add(PolygonDefinitionType.Square);
                            break;
                        case "star":
                            IconType.Add(PolygonDefinitionType.Star);
                            IconType.Add(PolygonDefinitionType.Star);
                            break;
                        case "rhombus":
                            IconType.Add(PolygonDefinitionType.Rhombus);
                            IconType.Add(PolygonDefinitionType.Rhombus);
                            break;
                        }

                        // Icons carry no text, but the label lists still get two entries so every
                        // list stays index-aligned.
                        LabelContents.Add("");
                        LabelAnchors.Add(LabelAnchorPoint.BottomRight);
                        LabelColors.Add(new float[] { 1.0f, 1.0f, 1.0f, 1.0f });
                        LabelSizes.Add(14.0f);

                        LabelContents.Add("");
                        LabelAnchors.Add(LabelAnchorPoint.BottomRight);
                        LabelColors.Add(new float[] { 1.0f, 1.0f, 1.0f, 1.0f });
                        LabelSizes.Add(14.0f);

                        // One queue entry for the pair, since Undo removes both entries together.
                        undo_queue.Add(AnnotationCreationType.Icon);
                    }

                    BeginIconLabelUpdate();
                }

                // Icon mode ends after one placement, whether or not the dialog was accepted.
                SetCreationState(AnnotationCreationType.None);
            }
            else if (CurrentCreation == AnnotationCreationType.Label && PressedButton == MouseButton.Left) {
                inputs = new List<PromptWindowInput>();
                inputs.Add(new PromptWindowInput("text", "Text", PromptWindowInputType.Text, null));
                inputs.Add(new PromptWindowInput("fontsize", "Font Size", PromptWindowInputType.Float, 14.0f));
                inputs.Add(new PromptWindowInput("dot", "Marker Type", PromptWindowInputType.Dropdown, new string[] { "circle", "triangle", "square", "star", "rhombus" }));
                inputs.Add(new PromptWindowInput("size", "Marker Size", PromptWindowInputType.Float, 5.0f));

                win = new DynamicPromptWindow("Create Label", inputs);
                win.ShowDialog();

                if (win.UserAccepted) {
                    lock (IconLabelLock) {
                        IconLonLat.Add(pt);
                        IconLonLat.Add(pt);

                        IconColors.Add(new float[] { AssignedBG[0], AssignedBG[1], AssignedBG[2], AssignedBG[3] });
                        IconSizes.Add((float)win.ReturnValues["size"] * 1.25f);

                        IconColors.Add(new float[] { AssignedFG[0], AssignedFG[1], AssignedFG[2], AssignedFG[3] });
                        IconSizes.Add((float)win.ReturnValues["size"]);

                        switch (win.ReturnValues["dot"] as string) {
                        case "circle":
                            IconType.Add(PolygonDefinitionType.Triacontagon);
                            IconType.Add(PolygonDefinitionType.Triacontagon);
                            break;
                        case "triangle":
                            IconType.Add(PolygonDefinitionType.Triangle);
                            IconType.Add(PolygonDefinitionType.Triangle);
                            break;
                        case "square":
                            IconType.Add(PolygonDefinitionType.Square);
                            IconType.Add(PolygonDefinitionType.Square);
                            break;
                        case "star":
                            IconType.Add(PolygonDefinitionType.Star);
                            IconType.Add(PolygonDefinitionType.Star);
                            break;
                        case "rhombus":
                            IconType.Add(PolygonDefinitionType.Rhombus);
                            IconType.Add(PolygonDefinitionType.Rhombus);
                            break;
                        }

                        // Only the first (background) entry of the pair carries the text, so each
                        // label is drawn once. Font size is converted with invariant culture.
                        LabelContents.Add(win.ReturnValues["text"].ToString());
                        LabelAnchors.Add(LabelAnchorPoint.BottomRight);
                        LabelColors.Add(new float[] { 1.0f, 1.0f, 1.0f, 1.0f });
                        LabelSizes.Add(Convert.ToSingle(win.ReturnValues["fontsize"], System.Globalization.CultureInfo.InvariantCulture));

                        LabelContents.Add("");
                        LabelAnchors.Add(LabelAnchorPoint.BottomRight);
                        LabelColors.Add(new float[] { 1.0f, 1.0f, 1.0f, 1.0f });
                        LabelSizes.Add(Convert.ToSingle(win.ReturnValues["fontsize"], System.Globalization.CultureInfo.InvariantCulture));

                        undo_queue.Add(AnnotationCreationType.Label);

                        // Label mode ends only on accept; a cancelled dialog leaves the tool in
                        // Label mode for another click.
                        SetCreationState(AnnotationCreationType.None);
                    }
                    BeginIconLabelUpdate();
                }
            }
            else if (CurrentCreation == AnnotationCreationType.Polyline && PressedButton == MouseButton.Left) {
                // An empty queue marks the first click of a polyline, so thickness and colors are
                // fixed then. Later clicks on the same shape keep them.
                if (pt_queue.Count == 0) {
                    WorkingThickness = (float)(AssignedThickness * RenderSurface.viewport.GeoVP.MetersPerPixel);
                    WorkingFG = new float[] { AssignedFG[0], AssignedFG[1], AssignedFG[2], AssignedFG[3] };
                    WorkingBG = new float[] { AssignedBG[0], AssignedBG[1], AssignedBG[2], AssignedBG[3] };
                }

                // Coordinates are scaled and truncated to int, with the second axis using twice
                // the first factor. For example, 10.0 on the first axis becomes 119304647.
                pt_queue.Enqueue(new int[] { (int)(pt[0] * 11930464.711111112), (int)(pt[1] * 23860929.422222223), 0 });

                BeginGeometryUpdate();
            }
            else if (CurrentCreation == AnnotationCreationType.Polygon && PressedButton == MouseButton.Left) {
                // Polygon clicks follow the same steps as polyline clicks; the two modes differ
                // only when the geometry is built.
                if (pt_queue.Count == 0) {
                    WorkingThickness = (float)(AssignedThickness * RenderSurface.viewport.GeoVP.MetersPerPixel);
                    WorkingFG = new float[] { AssignedFG[0], AssignedFG[1], AssignedFG[2], AssignedFG[3] };
                    WorkingBG = new float[] { AssignedBG[0], AssignedBG[1], AssignedBG[2], AssignedBG[3] };
                }

                pt_queue.Enqueue(new int[] { (int)(pt[0] * 11930464.711111112), (int)(pt[1] * 23860929.422222223), 0 });

                BeginGeometryUpdate();
            }
            else if ((CurrentCreation == AnnotationCreationType.Mesonet || CurrentCreation == AnnotationCreationType.Nonmesonet || CurrentCreation == AnnotationCreationType.Pod) && PressedButton == MouseButton.Left) {
                inputs = new List<PromptWindowInput>();
                inputs.Add(new PromptWindowInput("name", "Asset Name", PromptWindowInputType.Text, null));

                win = new DynamicPromptWindow("Name Asset", inputs);
                win.ShowDialog();

                if (win.UserAccepted) {
                    Operations.Deployment.AddItem(CurrentCreation, win.ReturnValues["name"].ToString(), pt[1], pt[0]);
                    Renderer.RerenderAll();

                    Program.winMain.ShareDeploymentAction(CurrentCreation, win.ReturnValues["name"].ToString(), pt[1], pt[0]);
                }

                SetCreationState(AnnotationCreationType.None);
            }
            else if (CurrentCreation != AnnotationCreationType.None && PressedButton == MouseButton.Right && !Scribbling) {
                FinalizeCreation();
                SetCreationState(AnnotationCreationType.None);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only Polygon and Polyline need a separate finish step; scribbles are finished on
        /// mouse-up, and the other modes finish on their click.
        /// </summary>
        private void FinalizeCreation() {
            switch (CurrentCreation) {
            case AnnotationCreationType.Polygon:
                FinalizeUserGeometry();
                break;
            case AnnotationCreationType.Polyline:
                FinalizeUserGeometry();
                break;
            }
        }

        /// <summary>
        /// Replaces any earlier alert text but still adds a new Alert undo entry, so several calls
        /// give several entries.
        /// </summary>
        public void SetAlertText(string Text) {
            AlertText = Text;
            undo_queue.Add(AnnotationCreationType.Alert);
            BeginIconLabelUpdate();
        }

        private void AddIcon(double[] LonLat, PolygonDefinitionType Type, float Size, float[] Color) {
            IconLonLat.Add(LonLat);
            IconType.Add(Type);
            IconSizes.Add(Size);
            IconColors.Add(Color);
        }

        public override bool MouseUp() {
            // Ending a stroke stores the points already moved into working_pts. Points still
            // waiting in pt_queue are discarded afterward, under the lock so the worker does not
            // pick them up for the next shape.
            if (CurrentCreation == AnnotationCreationType.Scribble && ReleasedButton == MouseButton.Left && Scribbling) {
                Scribbling = false;

                FinalizeUserGeometry();

                lock (GeometryLock) {
                    while (pt_queue.Count > 0) {
                        int[] junk;
                        pt_queue.TryDequeue(out junk);
                    }
                    working_pts.Clear();
                }
                Renderer.RerenderAll();

                LastMouseLonLat = null;
            }

            return false;
        }

        /// <summary>
        /// Moves the points of the current shape into the finished lists with its type, thickness
        /// and colors, and records an undo entry. The built geometry is not created here;
        /// BeginGeometryUpdate has the worker build it.
        /// </summary>
        public void FinalizeUserGeometry() {
            // With no points nothing is recorded, which is what keeps every final_pts entry
            // non-empty.
            if (working_pts.Count() == 0) return;

            lock (GeometryLock) {
                var old_working = working_pts;

                // A fresh list replaces working_pts, so the moved list now belongs only to
                // final_pts and later clicks cannot change it.
                working_pts = new List<int[]>();

                final_pts.Add(old_working);

                FinalGeometryTypes.Add(CurrentCreation);
                FinalGeometryThicknesses.Add(WorkingThickness);
                FinalGeometryFGColors.Add(new float[] { WorkingFG[0], WorkingFG[1], WorkingFG[2], WorkingFG[3] });
                FinalGeometryBGColors.Add(new float[] { WorkingBG[0], WorkingBG[1], WorkingBG[2], WorkingBG[3] });

                // The preview is detached before disposal so DrawOverlay's next read sees null
                // rather than a disposed object.
                var d = WorkingGeometry;

                undo_queue.Add(CurrentCreation);

                WorkingGeometry = null;

                if (d != null) d.Dispose();
            }

            Renderer.ForceRerenderAll();
            BeginGeometryUpdate();
        }
        /// <summary>
        /// Latest cursor position, used as a trailing preview vertex for polylines and polygons. It
        /// is null when the cursor has left the surface or the mode has just changed.
        /// </summary>
        private double[] LastMouseLonLat = null;
        /// <summary>
        /// During a stroke, each move queues a point. In polyline and polygon modes, each move only
        /// updates the preview vertex and triggers a rebuild.
        /// </summary>
        public override bool MouseMove(RenderSurface RenderSurface) {
            var pt = RenderSurface.viewport.ClientToSpatial(DatasetLayerType.GeoPPI, RenderSurface.GetClientSize(), MousePosition);
            
            if (CurrentCreation == AnnotationCreationType.Scribble && Scribbling) {
                pt_queue.Enqueue(new int[] { (int)(pt[0] * 11930464.711111112), (int)(pt[1] * 23860929.422222223), 0 });
                BeginGeometryUpdate();
            } else if (CurrentCreation == AnnotationCreationType.Polyline) {
                LastMouseLonLat = pt;
                BeginGeometryUpdate();
            } else if (CurrentCreation == AnnotationCreationType.Polygon) {
                LastMouseLonLat = pt;
                BeginGeometryUpdate();
            }

            // The position is recorded in every mode, including ones that do not use it.
            LastMouseLonLat = pt;
            return false;
        }

        /// <summary>
        /// Set while a geometry worker holds GeometryLock. A later launch that sees it set returns
        /// at once instead of waiting.
        /// </summary>
        private bool GeometryUpdateRunning = false;

        /// <summary>
        /// Each call starts a worker thread through ThreadManager. Many calls may overlap, and the
        /// running flag makes extra ones exit.
        /// </summary>
        private void BeginGeometryUpdate() {
            ThreadStart method = new ThreadStart(AsyncUpdateGeometry);
            Wrapper<bool> wrapper = new Wrapper<bool>();
            ThreadManager.LaunchThread(method, ref wrapper, "geometry", System.Threading.ThreadPriority.Normal);
        }

        /// <summary>
        /// The flag is checked before locking. A launch that arrives just as the running worker
        /// finishes may still wait on the lock and then run again, which is harmless.
        /// </summary>
        private void AsyncUpdateGeometry() {
            if (GeometryUpdateRunning) return;
            lock (GeometryLock) {
                GeometryUpdateRunning = true;

                // The outer loop repeats while the mouse keeps adding points. Each pass moves all
                // queued points, rebuilds the preview and redraws, so points arriving during a
                // rebuild are handled on the next pass.
                while (pt_queue.Count > 0) {
                    while (pt_queue.Count > 0) {
                        int[] pt;
                        if (pt_queue.TryDequeue(out pt)) working_pts.Add(pt);
                    }

                    UpdateWorkingGeometry();
                    Renderer.RerenderAll();
                }

                // Runs once more outside the loop, so a rebuild caused only by a mouse move, with
                // nothing queued, still updates the preview segment.
                UpdateWorkingGeometry();
                Renderer.RerenderAll();

                // Builds geometry only for finished shapes that do not have it yet, appending so
                // FinalGeometry[i] matches final_pts[i]. Scribbles and polylines are open lines;
                // polygons are closed back to their first point.
                if (FinalGeometry.Count < final_pts.Count) {
                    for (int i = FinalGeometry.Count; i < final_pts.Count; i++) {
                        if (FinalGeometryTypes[i] == AnnotationCreationType.Scribble || FinalGeometryTypes[i] == AnnotationCreationType.Polyline) FinalGeometry.Add(MakePolylineGeometry(final_pts[i]));
                        else if (FinalGeometryTypes[i] == AnnotationCreationType.Polygon) FinalGeometry.Add(MakePolygonGeometry(final_pts[i]));
                    }
                    Renderer.ForceRerenderAll();
                }

                // Cleared inside the lock, so no second worker can get past the check and into
                // this block while this one is still running.
                GeometryUpdateRunning = false;
            }
        }

        /// <summary>
        /// Set while an icon/label worker holds IconLabelLock, making extra launches return early
        /// as in the geometry worker.
        /// </summary>
        private bool IconLabelUpdateRunning = false;
        private object IconLabelLock = new object();

        private void BeginIconLabelUpdate() {
            ThreadStart method = new ThreadStart(AsyncUpdateIconLabelGeometry);
            Wrapper<bool> wrapper = new Wrapper<bool>();
            ThreadManager.LaunchThread(method, ref wrapper, "icons", System.Threading.ThreadPriority.Normal);
        }

        /// <summary>
        /// Rebuilds all icon, label and alert geometry from the current lists, swaps in the new
        /// objects, then disposes the old ones after the swap.
        /// </summary>
        private void AsyncUpdateIconLabelGeometry() {
            if (IconLabelUpdateRunning) return;
            lock (IconLabelLock) {
                IconLabelUpdateRunning = true;

                List<PolygonDefinition> geo = new List<PolygonDefinition>();

                for (int i = 0; i < IconType.Count; i++) {
                    switch (IconType[i]) {
                    case PolygonDefinitionType.Triacontagon:
                        // Sizes are passed negated to the shape generators, with the second
                        // coordinate given first. Rhombus uses 0.6 of the size on its first
                        // dimension, so size 5 gives -3 and -5.
                        geo.Add(PolygonDefinition.GenerateTriacontagon(IconLonLat[i][1], IconLonLat[i][0], IconSizes[i] * -1, IconSizes[i] * -1, GetColor(IconColors[i]), 0, 0));
                        break;
                    case PolygonDefinitionType.Triangle:
                        geo.Add(PolygonDefinition.GenerateTriangle(IconLonLat[i][1], IconLonLat[i][0], IconSizes[i] * -1, GetColor(IconColors[i]), 0, 0, 0.0));
                        break;
                    case PolygonDefinitionType.Square:
                        geo.Add(PolygonDefinition.GenerateSquare(IconLonLat[i][1], IconLonLat[i][0], IconSizes[i] * -1, IconSizes[i] * -1, GetColor(IconColors[i]), 0, 0));
                        break;
                    case PolygonDefinitionType.Star:
                        geo.Add(PolygonDefinition.GenerateStar(IconLonLat[i][1], IconLonLat[i][0], IconSizes[i] * -1, GetColor(IconColors[i]), 0, 0));
                        break;
                    case PolygonDefinitionType.Rhombus:
                        geo.Add(PolygonDefinition.GenerateRhombus(IconLonLat[i][1], IconLonLat[i][0], IconSizes[i] * -0.6, IconSizes[i] * -1, GetColor(IconColors[i]), 0, 0, 0.0));
                        break;
                    }
                }

                PolygonGeometry NewIcon = null;
                if (geo.Count > 0) NewIcon = new PolygonGeometry(geo);

                PlaceLabelGeometry NewLabel = null;
                // Labels are built only when some text exists. Icon placements add empty strings,
                // so icons alone give no label geometry.
                if (LabelContents.Select(x => x.Length).Sum() > 0) {
                    // Half of each marker size is passed twice as the label offset. For example, a
                    // 6.25 background marker gives 3.125.
                    var half_sizes = IconSizes.Select(x => x / 2.0f).ToList();
                    NewLabel = Renderer.OpenSans.labelFactory.GeneratePlaceLabelVBO(IconLonLat, LabelSizes, LabelContents, half_sizes, half_sizes);
                }

                StaticLabelGeometry new_alert_geo = null;
                // The alert is placed at fixed screen coordinates (0, 0.66) with a fixed offset,
                // size 60 and a centered anchor, so it does not move with the map.
                if (AlertText != null && AlertText.Length > 0) new_alert_geo = Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[] { 0.0f, 0.66f }, new float[] { 0.0f, -2.0f }, AlertText, 60.0f, LabelAnchorPoint.MiddleCenter);

                var old_icon = IconGeometry;
                var old_label = LabelGeometry;
                var old_alert = AlertGeometry;

                IconGeometry = NewIcon;
                LabelGeometry = NewLabel;
                AlertGeometry = new_alert_geo;

                if (old_icon != null) old_icon.Dispose();
                if (old_label != null) old_label.Dispose();
                if (old_alert != null) old_alert.Dispose();

                Renderer.RerenderAll();

                IconLabelUpdateRunning = false;
            }
        }

        /// <summary>
        /// Turns a four-float color, alpha first, into a System.Drawing color with each channel
        /// scaled to 0..255.
        /// </summary>
        private Color GetColor(float[] color) {
            return Color.FromArgb(ConvertComponent(color[0]), ConvertComponent(color[1]), ConvertComponent(color[2]), ConvertComponent(color[3]));
        }

        /// <summary>
        /// Scales by 255, truncates, then clamps. 0.5 gives 127, 1.2 gives 306 and is clamped to
        /// 255, and -0.1 gives -25 and is clamped to 0.
        /// </summary>
        private int ConvertComponent(float component) {
            int c = (int)(component * 255.0f);
            if (c < 0) return 0; else if (c > 255) return 255; else return c;
        }

        private void UpdateMousingGeometry() {
        }

        /// <summary>
        /// Builds the preview for the current mode from working_pts and assigns it, or null when no
        /// branch applies. Called under GeometryLock by the worker.
        /// </summary>
        private void UpdateWorkingGeometry() {
            GISGeometry g = null;

            // A scribble needs at least two points. Indices pair each point with the next, so four
            // points give (0,1),(1,2),(2,3).
            if (working_pts.Count() >= 2 && CurrentCreation == AnnotationCreationType.Scribble) {
                int[] indices = new int[(working_pts.Count() - 1) * 2];

                for (int n = 0; n < working_pts.Count() - 1; n++) {
                    indices[n * 2 + 0] = n;
                    indices[n * 2 + 1] = n + 1;
                }

                // The second stored coordinate is passed before the first, matching the order used
                // for finished shapes.
                g = new GISGeometry(
                    GISTopology.Lines,
                    IndexBitWidth.int32,
                    working_pts.Select(x => x[1]).ToArray(),
                    working_pts.Select(x => x[0]).ToArray(),
                    working_pts.Select(x => x[2]).ToArray(),
                    indices
                );
            } else if (working_pts.Count() > 0 && CurrentCreation == AnnotationCreationType.Polyline) {
                // The cursor position is appended to a copy, so the preview shows a segment to the
                // pointer without adding it to the real points.
                List<int[]> input_pts = working_pts.ToList();
                if (LastMouseLonLat != null) input_pts.Add(new int[3] { (int)(LastMouseLonLat[0] * 11930464.711111112), (int)(LastMouseLonLat[1] * 23860929.422222223), 0 });

                int[] indices = new int[(input_pts.Count() - 1) * 2];

                for (int n = 0; n < input_pts.Count() - 1; n++) {
                    indices[n * 2 + 0] = n;
                    indices[n * 2 + 1] = n + 1;
                }

                g = new GISGeometry(
                    GISTopology.Lines,
                    IndexBitWidth.int32,
                    input_pts.Select(x => x[1]).ToArray(),
                    input_pts.Select(x => x[0]).ToArray(),
                    input_pts.Select(x => x[2]).ToArray(),
                    indices
                );
            } else if (working_pts.Count() > 0 && CurrentCreation == AnnotationCreationType.Polygon) {
                // Polygon indices reserve room for a closing segment. With three points, the array
                // has 8 entries: (0,1),(1,2), then (0,0), then the closing pair (0,2).
                int extra_stuff = 2;
                List<int[]> input_pts = working_pts.ToList();
                if (LastMouseLonLat != null) {
                    input_pts.Add(new int[3] { (int)(LastMouseLonLat[0] * 11930464.711111112), (int)(LastMouseLonLat[1] * 23860929.422222223), 0 });
                }

                int[] indices = new int[input_pts.Count() * 2 + extra_stuff];

                for (int n = 0; n < input_pts.Count() - 1; n++) {
                    indices[n * 2 + 0] = n;
                    indices[n * 2 + 1] = n + 1;
                }

                // The final pair joins the first point to the last (often the cursor), closing the
                // preview outline.
                indices[indices.Length - 2] = 0;
                indices[indices.Length - 1] = input_pts.Count() - 1;

                g = new GISGeometry(
                    GISTopology.Lines,
                    IndexBitWidth.int32,
                    input_pts.Select(x => x[1]).ToArray(),
                    input_pts.Select(x => x[0]).ToArray(),
                    input_pts.Select(x => x[2]).ToArray(),
                    indices
                );
            }

            // The new preview is published before the old one is disposed, so a reader gets either
            // the new object or null.
            var d = WorkingGeometry;
            WorkingGeometry = g;
            if (d != null) d.Dispose();
        }

        private GISGeometry MakePolylineGeometry(List<int[]> in_pts) {
            // Fewer than two points returns null. DrawOverlay skips null entries, so such a shape
            // is kept in the lists but not drawn.
            if (in_pts.Count() >= 2) {
                // Indices form consecutive pairs, so n points give n-1 segments.
                int[] indices = new int[(in_pts.Count() - 1) * 2];

                for (int n = 0; n < in_pts.Count() - 1; n++) {
                    indices[n * 2 + 0] = n;
                    indices[n * 2 + 1] = n + 1;
                }

                return new GISGeometry(
                    GISTopology.Lines,
                    IndexBitWidth.int32,
                    in_pts.Select(x => x[1]).ToArray(),
                    in_pts.Select(x => x[0]).ToArray(),
                    in_pts.Select(x => x[2]).ToArray(),
                    indices
                );
            }

            return null;
        }

        /// <summary>
        /// Copies the points and appends the first one again, so a closed ring is drawn as a
        /// polyline. Three points become four and give three segments.
        /// </summary>
        private GISGeometry MakePolygonGeometry(List<int[]> in_pts) {
            List<int[]> polygon_pts = in_pts.ToList();
            polygon_pts.Add(polygon_pts[0]);
            return MakePolylineGeometry(polygon_pts);
        }

        /// <summary>
        /// Takes shallow copies of the lists and passes the current geometry objects, then empties
        /// the tool. The inner arrays and the geometry objects are shared with the returned
        /// Annotation, not duplicated.
        /// </summary>
        public Operations.Annotation FinalizeAnnotation(string Name) {
            Operations.Annotation r = new Operations.Annotation(Name, IconLonLat.ToList(),
                IconType.ToList(), IconSizes.ToList(), IconColors.ToList(), IconGeometry,
                LabelContents.ToList(), LabelSizes.ToList(), LabelColors.ToList(),
                LabelAnchors.ToList(), LabelGeometry,
                FinalGeometryTypes.Select(x => x == AnnotationCreationType.Polygon).ToList(),
                final_pts.ToList(), FinalGeometry.ToList(), FinalGeometryFGColors.ToList(), FinalGeometryBGColors.ToList(),
                FinalGeometryThicknesses.ToList(), AlertText, AlertGeometry);
            ClearWorkingAnnotation();
            return r;
        }

        /// <summary>
        /// References are set to null without disposing, because the objects now belong to the
        /// Annotation just built. The undo history is also emptied, so HasUnsavedChanges returns
        /// false.
        /// </summary>
        private void ClearWorkingAnnotation() {
            IconLonLat.Clear();
            IconType.Clear();
            IconSizes.Clear();
            IconColors.Clear();
            IconGeometry = null;

            LabelContents.Clear();
            LabelSizes.Clear();
            LabelColors.Clear();
            LabelAnchors.Clear();
            LabelGeometry = null;

            FinalGeometryTypes.Clear();
            final_pts.Clear();
            FinalGeometry.Clear();
            FinalGeometryFGColors.Clear();
            FinalGeometryBGColors.Clear();
            FinalGeometryThicknesses.Clear();

            AlertText = "";
            AlertGeometry = null;

            undo_queue.Clear();
        }

        /// <summary>
        /// Consumes wheel input only in the middle of a freehand stroke.
        /// </summary>
        public override bool MouseWheel() {
            if (CurrentCreation == AnnotationCreationType.Scribble && Scribbling) return true; else return false;
        }

        public override bool MouseEnter(RenderSurface RenderSurface) {
            return false;
        }

        /// <summary>
        /// Dropping the cursor position and rebuilding removes the trailing preview segment once
        /// the pointer leaves the surface.
        /// </summary>
        public override bool MouseLeave(RenderSurface RenderSurface) {
            LastMouseLonLat = null;
            if (CurrentCreation != AnnotationCreationType.None) BeginGeometryUpdate();
            return false;
        }

        public override bool KeyDown() {
            if (KeyAction == Key.LeftCtrl || KeyAction == Key.RightCtrl) {
            }

            return false;
        }

        public override bool KeyUp() {
            return false;
        }
    }

    /// <summary>
    /// Shared by the creation mode, undo entries, finished-shape types and deployment items; None
    /// means no creation is active.
    /// </summary>
    public enum AnnotationCreationType {
        None,
        Scribble,
        Label,
        Icon,
        Polygon,
        Polyline,
        Alert,
        Mesonet,
        Nonmesonet,
        Pod,
        Radar
    }
}
