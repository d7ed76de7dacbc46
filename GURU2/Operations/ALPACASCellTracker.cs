/*
 * Draws one group's tracked positions as a time-aware map overlay of point markers and text
 * labels. The constructor registers PositionsUpdated as the tracker's callback and adds the
 * overlay to a shared collection. Each new position set rebuilds point and label GPU buffers from
 * the tracker's full history, giving every point a start time and a duration, then swaps them in
 * under DrawLock. Draw takes the same lock each frame and draws optional breadcrumbs, then the
 * live marker's border and fill, then labels. Stop takes the overlay out of the shared collection
 * by replacing the collection.
 */
using GURU.Core.ALPACAS;
using GURU2.GIS;
using GURU2.Rendering;
using SlimDX.Direct3D11;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;

namespace GURU2.Operations
{
    public class ALPACASCellTracker : VehicleOverlay
    {
        /// <summary>
        /// Source of positions for one group; it is set once in the constructor and read again on
        /// every update.
        /// </summary>
        Tracker GroupTracker = null;
        /// <summary>
        /// Guards the four geometry fields so that Draw never sees a half-swapped or disposed set
        /// of buffers.
        /// </summary>
        private object DrawLock = new object();
        /// <summary>
        /// Pixel size of the fill marker; it stays 1 until the first style is applied in
        /// PositionsUpdated.
        /// </summary>
        private float MarkerSize = 1f;
        /// <summary>
        /// Creates the tracker with PositionsUpdated as its callback, calls UpdateGeometry on it,
        /// triggers a full rerender and registers this overlay in the shared collection that Stop
        /// later rebuilds.
        /// </summary>
        public ALPACASCellTracker(long GroupID)
        {
            GroupTracker = Tracker.CreateTracker(GroupID, PositionsUpdated);
            GroupTracker.UpdateGeometry();
            Renderer.RerenderAll();
            OverlayManager.ALPACASCellOverlays.Add(this);
        }
        /// <summary>
        /// Rebuilds all drawable geometry from the tracker's full position list whenever a new set
        /// arrives. The incoming set is used only for its emptiness check and its styles; the
        /// positions drawn come from GroupTracker.Positions.
        /// </summary>
        public void PositionsUpdated(ALPACASPositionSet tps) // runs on cellular update thread.
        {
            // Each early return leaves the previous geometry in place, so the overlay keeps
            // drawing its last state.
            if (GroupTracker == null) return;
            if (tps.Positions.Count() == 0) return;

            // Sorting by LabelIndex and then Time groups each label's positions in time order,
            // which the duration step in the loop relies on; SequenceNumber orders positions that
            // share a time.
            List<ALPACASPosition> alpacas_track = GroupTracker.Positions.OrderBy(x => x.LabelIndex).ThenBy(x => x.Time).ThenBy(x => x.SequenceNumber).ToList();
            if (alpacas_track.Count == 0) return;
            // ElementAt(0) throws ArgumentOutOfRangeException if the set carries no style for this
            // group, so every set must include one.
            ALPACASGroupStyle style = tps.Styles.Where(x => x.GroupID == GroupTracker.GroupID).ElementAt(0);

            FileName = "";
            Name = GroupTracker.GroupID.ToString();
            // Fill takes the style's FG channels and Border takes its BG channels.
            Fill = Color.FromArgb(style.FG_A, style.FG_R, style.FG_G, style.FG_B);
            Border = Color.FromArgb(style.BG_A, style.BG_R, style.BG_G, style.BG_B);
            MarkerSize = style.MarkerSize;

            double HoldLastPositionSeconds = 60 * 60; // 1 hour
            uint first_unixtime = alpacas_track.Select(x => x.Time).Min();
            uint last_unixtime = alpacas_track.Select(x => x.Time).Max();
            UnixTime = first_unixtime;
            // The overlay spans from the earliest position to one hour past the latest. Example:
            // times 1000 and 1600 give UnixTime 1000 and Duration 600 + 3600 = 4200 seconds.
            Duration = (uint)(last_unixtime + HoldLastPositionSeconds - first_unixtime);
            // get first time from P, last time from P + HoldLastPositionSeconds

            int[] Latitudes1e7 = new Int32[alpacas_track.Count];
            int[] Longitudes1e7 = new Int32[alpacas_track.Count];
            double[][] LongLat = new double[alpacas_track.Count][];
            int[] vertexIndices = new Int32[alpacas_track.Count];
            uint[] timestamps = new uint[alpacas_track.Count];
            uint[] durations = new uint[alpacas_track.Count];
            string[] labels = new String[alpacas_track.Count];
            string[] short_labels = new String[alpacas_track.Count];
            float[] label_sizes = new Single[alpacas_track.Count];
            double[] width_multiplier = new double[] { 1.25, 1.25, 1.25, 1.25, 1.25, 1.25, 1.25, 1.25 };
            List<PolygonDefinition> defs = new List<PolygonDefinition>(alpacas_track.Count * 2);
            double marker_size = 0;
            // The loop stops one short of the end because each step compares a position with the
            // next one. The last position is filled in after the loop, which also covers a
            // one-position track where the loop never runs.
            for (int i = 0; i < alpacas_track.Count - 1; i++)
            {
                // Scales degrees onto the full Int32 range, latitude by 2^31/90 and longitude by
                // 2^31/180, so 45° latitude becomes 1073741824.
                Latitudes1e7[i] = (Int32)(alpacas_track[i].Latitude * (2147483648.0 / 90.0));
                Longitudes1e7[i] = (Int32)(alpacas_track[i].Longitude * (2147483648.0 / 180.0));
                // Label anchors take longitude first, then latitude.
                LongLat[i] = new double[] { alpacas_track[i].Longitude, alpacas_track[i].Latitude };
                vertexIndices[i] = i;
                timestamps[i] = alpacas_track[i].Time;
                durations[i] = (uint)HoldLastPositionSeconds;
                // A position stays visible until the next one with the same label. Example: label
                // 2 at times 100 and 160 gives the first position a duration of 60. The last
                // position of each label keeps the one-hour default, so it lingers after updates
                // stop.
                if (alpacas_track[i].LabelIndex == alpacas_track[i + 1].LabelIndex)
                    durations[i] = alpacas_track[i + 1].Time - alpacas_track[i].Time;
                labels[i] = alpacas_track[i].Label;
                short_labels[i] = alpacas_track[i].ShortLabel;
                label_sizes[i] = App.BasePlaceLabelFontSize;
                // Shape, taken from the first style in the set, indexes an eight-entry table, so
                // its value must be 0 to 7. The outline is 1.25 times the fill size but at most 20
                // larger: MarkerSize 8 gives 10, and MarkerSize 100 gives 125, which is capped to
                // 120.
                marker_size = MarkerSize * width_multiplier[(int)tps.Styles[0].Shape];
                if (marker_size - MarkerSize > 20) marker_size = MarkerSize + 20;
                defs.Add(PolygonDefinition.GenerateALPACAS(tps.Styles[0].Shape, alpacas_track[i].Latitude, alpacas_track[i].Longitude, marker_size, marker_size, this.Border, timestamps[i], durations[i]));
                defs.Add(PolygonDefinition.GenerateALPACAS(tps.Styles[0].Shape, alpacas_track[i].Latitude, alpacas_track[i].Longitude, MarkerSize, MarkerSize, this.Fill, timestamps[i], durations[i]));
            }
            int last_pos = Latitudes1e7.Length - 1;
            Latitudes1e7[last_pos] = (Int32)(alpacas_track[last_pos].Latitude * (2147483648.0 / 90.0));
            Longitudes1e7[last_pos] = (Int32)(alpacas_track[last_pos].Longitude * (2147483648.0 / 180.0));
            LongLat[last_pos] = new double[] { alpacas_track[last_pos].Longitude, alpacas_track[last_pos].Latitude };
            vertexIndices[last_pos] = last_pos;
            timestamps[last_pos] = alpacas_track[last_pos].Time;
            // Math.Ceiling leaves this at the same 3600 seconds as the default inside the loop.
            durations[last_pos] = (uint)Math.Ceiling(HoldLastPositionSeconds);
            labels[last_pos] = alpacas_track[last_pos].Label;
            short_labels[last_pos] = alpacas_track[last_pos].ShortLabel;
            label_sizes[last_pos] = App.BasePlaceLabelFontSize;
            marker_size = MarkerSize * width_multiplier[(int)tps.Styles[0].Shape];
            if (marker_size - MarkerSize > 20) marker_size = MarkerSize + 20;
            defs.Add(PolygonDefinition.GenerateALPACAS(tps.Styles[0].Shape, alpacas_track[last_pos].Latitude, alpacas_track[last_pos].Longitude, marker_size, marker_size, this.Border, timestamps[last_pos], durations[last_pos]));
            defs.Add(PolygonDefinition.GenerateALPACAS(tps.Styles[0].Shape, alpacas_track[last_pos].Latitude, alpacas_track[last_pos].Longitude, MarkerSize, MarkerSize, this.Fill, timestamps[last_pos], durations[last_pos]));

            GISGeometry4D tempPointGeometry = null;
            PolygonGeometry tempPolygonGeometry = null;
            TemporalPlaceLabelGeometry tempLabelGeometry = null;
            TemporalPlaceLabelGeometry tempShortLabelGeometry = null;

            // One temporal point vertex per position, indexed 0 to n-1 in sorted order, each
            // carrying its start time and duration.
            tempPointGeometry = new GISGeometry4D(GISTopology.Points, IndexBitWidth.int32, Latitudes1e7, Longitudes1e7, vertexIndices, timestamps, durations, null);

            // The full and short label buffers share positions, sizes and times, so Draw can
            // switch between them per frame without a rebuild.
            tempLabelGeometry = Renderer.OpenSans.labelFactory.GenerateTemporalPlaceLabelVBO(LongLat.ToList(), label_sizes.ToList(), labels.ToList(), timestamps.ToList(), durations.ToList());
            tempShortLabelGeometry = Renderer.OpenSans.labelFactory.GenerateTemporalPlaceLabelVBO(LongLat.ToList(), label_sizes.ToList(), short_labels.ToList(), timestamps.ToList(), durations.ToList());

            // New geometry is built outside the lock, so Draw is blocked only for the swap. Old
            // buffers are disposed inside the lock after the swap, so they can't be freed while
            // Draw is using them.
            lock (DrawLock)
            {
                GISGeometry4D oldGeometry = PointGeometry;
                PolygonGeometry oldPolygons = PolygonGeometry;
                TemporalPlaceLabelGeometry oldLabels = LabelGeometry;
                TemporalPlaceLabelGeometry oldShortLabels = ShortLabelGeometry;
                PointGeometry = tempPointGeometry;
                PolygonGeometry = tempPolygonGeometry;
                LabelGeometry = tempLabelGeometry;
                ShortLabelGeometry = tempShortLabelGeometry;
                if (oldGeometry != null) oldGeometry.Dispose();
                if (oldPolygons != null) oldPolygons.Dispose();
                if (oldLabels != null) oldLabels.Dispose();
                if (oldShortLabels != null) oldShortLabels.Dispose();
            }
        }
        /// <summary>
        /// Draws under DrawLock with the geometry from the latest swap. The UnixTime parameter
        /// hides the overlay's UnixTime property, so UnixTime in this method is the frame time
        /// passed in.
        /// </summary>
        public override void Draw(float WindowWidth, float WindowHeight, Int32 UnixTime, RenderSurface rs)
        {
            lock (DrawLock)
            {
                float ScaleFactor = (float)rs.render_geo.GetDPIScale().DpiScaleX;
                // This is half the marker size in device pixels. Dividing it by half the window
                // size (hw, hh) converts it to clip-space units, in which the window spans 2.
                // Example: MarkerSize 10 at scale 1 gives 5, and 5 / 500 in a 1000-pixel-wide
                // window is 0.01.
                float MarkerWidth = ScaleFactor * MarkerSize / 2f;
                int SelectedTime = UnixTime;
                int SelectedTimeMode = 0;
                float hw = WindowWidth / 2f;
                float hh = WindowHeight / 2f;
                // With breadcrumbs on, the live marker and labels are timed against the current
                // UTC clock in seconds since 1970 instead of the frame time, and the temporal
                // filter mode becomes 1.
                if (App.ALPACAS_PositionBreadcrumbs > 0)
                {
                    SelectedTime = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
                    SelectedTimeMode = 1;
                }
                if (PointGeometry != null)
                {
                    GURU2.Rendering.Renderer.SHP_DisableMembership.Set(1f);
                    GURU2.Rendering.Renderer.SHP_FilterVisibility.Set(0f);
                    GURU2.Rendering.Renderer.SHP_DrawDepth.Set(0);


                    // Breadcrumbs draw every point twice against the frame time, first black with
                    // width factor 0.45 and then white with factor 0.4.
                    if (App.ALPACAS_PositionBreadcrumbs > 0)
                    {
                        Renderer.SHP_SelectedIndex.Set(-1);
                        Renderer.SHP_CurrentTime.Set(UnixTime);
                        Renderer.SHP_TemporalFilterMode.Set(SelectedTimeMode);
                        Renderer.SHP_A.Set(1);
                        Renderer.SHP_R.Set(0);
                        Renderer.SHP_G.Set(0);
                        Renderer.SHP_B.Set(0);
                        Renderer.SHP_XHalfLineWidth.Set(MarkerWidth / hw * 0.45f);
                        Renderer.SHP_YHalfLineWidth.Set(MarkerWidth / hh * 0.45f);
                        GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.InputLayout = GURU2.Rendering.Renderer.SHP_InputLayoutTemporal;
                        GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                        GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(PointGeometry.VertexBuffer, PointGeometry.VertexSize, 0));
                        GURU2.Rendering.Renderer.SHP_RenderPoints2DT.GetPassByIndex(0).Apply(GURU2.Rendering.Renderer.device.ImmediateContext);
                        GURU2.Rendering.Renderer.device.ImmediateContext.Draw(PointGeometry.VertexCount, 0);

                        Renderer.SHP_SelectedIndex.Set(-1);
                        Renderer.SHP_CurrentTime.Set(UnixTime);
                        Renderer.SHP_TemporalFilterMode.Set(SelectedTimeMode);
                        Renderer.SHP_A.Set(1);
                        Renderer.SHP_R.Set(1);
                        Renderer.SHP_G.Set(1);
                        Renderer.SHP_B.Set(1);
                        Renderer.SHP_XHalfLineWidth.Set(MarkerWidth / hw * 0.4f);
                        Renderer.SHP_YHalfLineWidth.Set(MarkerWidth / hh * 0.4f);
                        GURU2.Rendering.Renderer.SHP_RenderPoints2DT.GetPassByIndex(0).Apply(GURU2.Rendering.Renderer.device.ImmediateContext);
                        GURU2.Rendering.Renderer.device.ImmediateContext.Draw(PointGeometry.VertexCount, 0);
                    }

                    // then the asset with current screen colours
                    Renderer.SHP_TemporalFilterMode.Set(0);
                    float A = Border.A / 255f;
                    float R = Border.R / 255f;
                    float G = Border.G / 255f;
                    float B = Border.B / 255f;
                    float a = Fill.A / 255f;
                    float r = Fill.R / 255f;
                    float g = Fill.G / 255f;
                    float b = Fill.B / 255f;
                    // While both blink settings are positive, the RGB of border and fill is
                    // inverted and alpha stays unchanged.
                    if (App.ALPACAS_BlinkTrackingAssets > 0 && App.ALPACAS_BlinkState > 0)
                    {
                        R = 1f - R;
                        G = 1f - G;
                        B = 1f - B;
                        r = 1f - r;
                        g = 1f - g;
                        b = 1f - b;
                    }

                    Renderer.SHP_SelectedIndex.Set(-1);
                    Renderer.SHP_CurrentTime.Set(SelectedTime);
                    Renderer.SHP_A.Set(A);
                    Renderer.SHP_R.Set(R);
                    Renderer.SHP_G.Set(G);
                    Renderer.SHP_B.Set(B);
                    // The border pass at 1.3 times the fill width runs first, so the fill pass
                    // that follows is drawn over it.
                    Renderer.SHP_XHalfLineWidth.Set(MarkerWidth / hw * 1.3f);
                    Renderer.SHP_YHalfLineWidth.Set(MarkerWidth / hh * 1.3f);
                    GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.InputLayout = GURU2.Rendering.Renderer.SHP_InputLayoutTemporal;
                    GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                    GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(PointGeometry.VertexBuffer, PointGeometry.VertexSize, 0));
                    GURU2.Rendering.Renderer.SHP_RenderPoints2DT.GetPassByIndex(0).Apply(GURU2.Rendering.Renderer.device.ImmediateContext);
                    GURU2.Rendering.Renderer.device.ImmediateContext.Draw(PointGeometry.VertexCount, 0);

                    Renderer.SHP_SelectedIndex.Set(-1);
                    Renderer.SHP_CurrentTime.Set(SelectedTime);
                    Renderer.SHP_A.Set(a);
                    Renderer.SHP_R.Set(r);
                    Renderer.SHP_G.Set(g);
                    Renderer.SHP_B.Set(b);
                    Renderer.SHP_XHalfLineWidth.Set(MarkerWidth / hw);
                    Renderer.SHP_YHalfLineWidth.Set(MarkerWidth / hh);
                    GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.InputLayout = GURU2.Rendering.Renderer.SHP_InputLayoutTemporal;
                    GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                    GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(PointGeometry.VertexBuffer, PointGeometry.VertexSize, 0));
                    GURU2.Rendering.Renderer.SHP_RenderPoints2DT.GetPassByIndex(0).Apply(GURU2.Rendering.Renderer.device.ImmediateContext);
                    GURU2.Rendering.Renderer.device.ImmediateContext.Draw(PointGeometry.VertexCount, 0);
                }

                // The text shaders get the viewport scale and the same SelectedTime, so labels
                // follow the live marker's timing.
                Renderer.TXT_MetersPerPoint.Set((float)rs.viewport.GetScale(Data.DatasetLayerType.GeoPPI));
                Renderer.TXT_CurrentTime.Set(SelectedTime);
                Renderer.TXT_FilterVisibility.Set(0f);
                Renderer.TXT_DrawDepth.Set(0);

                TemporalPlaceLabelGeometry geom_to_draw = LabelGeometry;
                // A positive UseShortLabels setting picks the short-label buffer that was built
                // alongside the full one.
                if (App.ALPACAS_UseShortLabels > 0) geom_to_draw = ShortLabelGeometry;
                if (geom_to_draw != null)
                {
                    GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                    GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.InputLayout = GURU2.Rendering.Renderer.TXT_GeographicalTemporalInputLayout;
                    GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(geom_to_draw.VertexBuffer, geom_to_draw.VertexSize, 0));
                    GURU2.Rendering.Renderer.TXT_RenderGeographicalTextTemporal.GetPassByIndex(0).Apply(GURU2.Rendering.Renderer.device.ImmediateContext);
                    GURU2.Rendering.Renderer.device.ImmediateContext.Draw(geom_to_draw.VertexCount, 0);
                }
                if (PolygonGeometry != null)
                {
                    PolygonGeometry polygons = PolygonGeometry;
                    GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                    GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.InputLayout = GURU2.Rendering.Renderer.TXT_GeographicalEllipseInputLayout;
                    GURU2.Rendering.Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(polygons.VertexBuffer, polygons.VertexSize, 0));
                    GURU2.Rendering.Renderer.TXT_RenderGeographicalEllipseFill.GetPassByIndex(0).Apply(GURU2.Rendering.Renderer.device.ImmediateContext);
                    GURU2.Rendering.Renderer.device.ImmediateContext.Draw(polygons.VertexCount, 0);
                }

                // Resets the shared text time to the frame time, because SelectedTime may have
                // been the wall clock.
                Renderer.TXT_CurrentTime.Set(UnixTime);
            }
        }

        /// <summary>
        /// Removes this overlay by copying the shared collection, dropping this instance from the
        /// copy and atomically swapping the reference, because ConcurrentBag cannot remove a given
        /// item. Readers already iterating the old bag finish on it, and List.Remove drops only the
        /// first match.
        /// </summary>
        public void Stop()
        {
            List<Overlay> OverlaysCopy = OverlayManager.ALPACASCellOverlays.ToList();
            OverlaysCopy.Remove(this);
            ConcurrentBag<Overlay> OverlaysUpdate = new ConcurrentBag<Overlay>(OverlaysCopy);
            Interlocked.Exchange(ref OverlayManager.ALPACASCellOverlays, OverlaysUpdate);
        }
    }
}
