/*
 * Builds and draws a time-filtered point track from an array of positions, each point shown for
 * its own time window. The constructor fills parallel per-vertex arrays from the positions, gives
 * the last point a duration of 1 instead of 120, and builds PointGeometry from them. Draw renders
 * that geometry twice, first in the border color widened by 4 and then in the fill color at
 * Radius. It picks the plain or RHI temporal effect by the selected dataset type, then draws
 * LabelGeometry when it is set. Unlike LMAFlashOverlay.Draw, it binds no render targets and draws
 * into whatever the caller left bound.
 */
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Newtonsoft.Json;

using System.Runtime.CompilerServices;
using System.Runtime;
using System.Windows.Interop;

using GURU.Core;
using GURU2.Rendering;
using GURU2.Data;
using SlimDX;

namespace GURU2.GIS
{
    public class LMAOverlay : VehicleOverlay
    {

        /// <summary>
        /// Requires a non-empty array in time order: UnixTime is the first position's time and
        /// Duration spans to one past the last, so times 100 to 130 give 31.
        /// </summary>
        public LMAOverlay(GURU.Core.ALPACAS.ALPACASPosition[] bls)
        {
            FileName = "";
            Name = "";
            Radius = 8;
            UnixTime = bls[0].Time;
            Duration = (bls[bls.Length - 1].Time + 1) - bls[0].Time;

            // Parallel arrays with one slot per position; slot k of each describes the same
            // vertex.
            int[] pLats = new int[bls.Length];
            int[] pLons = new int[bls.Length];
            double[][] lls = new double[bls.Length][];
            float[] pHeights = new float[bls.Length];
            int[] indices = new int[bls.Length];
            uint[] pStart = new uint[bls.Length];
            uint[] pDur = new uint[bls.Length];
            string[] labels = new string[bls.Length];
            float[] labelCenters = new float[bls.Length];

            int i;
            // The loop stops one short of the end so the last position can be filled separately
            // below with a shorter duration; with a single position it does not run at all.
            for (i = 0; i < bls.Length - 1; i++)
            {
                // Latitude and longitude use the same fixed-point factors Draw applies to the RHI
                // radar position.
                pLats[i] = (int)(bls[i].Latitude * 23860929.4222222);
                pLons[i] = (int)(bls[i].Longitude * 11930464.7111111);
                lls[i] = new double[] { bls[i].Longitude, bls[i].Latitude };
                pHeights[i] = bls[i].Altitude;
                // Each position gets its own index, unlike the per-flash indices in
                // LMAFlashOverlay.
                indices[i] = i;
                // Points start at their own time and last 120, so a position at 1000 covers 1000
                // to 1120.
                pStart[i] = bls[i].Time;
                pDur[i] = 2 * 60;
                labels[i] = Name;
                labelCenters[i] = 14f;
            }
            // i is set from the array length rather than left from the loop, which still gives the
            // last slot, including when the array holds one position.
            i = pLats.Length - 1;
            pLats[i] = (int)(bls[i].Latitude * 23860929.4222222);
            pLons[i] = (int)(bls[i].Longitude * 11930464.7111111);
            lls[i] = new double[] { bls[i].Longitude, bls[i].Latitude };
            pHeights[i] = bls[i].Altitude;
            indices[i] = i;
            pStart[i] = bls[i].Time;
            // The last point's duration is 1 instead of 120.
            pDur[i] = 1;
            labels[i] = Name;
            labelCenters[i] = 14f;

            // No per-flash arrays are passed here, matching the SHP_InputLayout3DTemporal layout
            // Draw binds for this geometry.
            PointGeometry = new GISGeometry4D(GISTopology.Points, IndexBitWidth.int32, pLats, pLons, pHeights, indices, pStart, pDur, null);
        }
        


        /// <summary>
        /// Draws the points in a border pass and a fill pass, then any labels; GeoPPI and GeoGrid
        /// use the plain temporal effect, GeoRHI the RHI variant, and any other type draws nothing.
        /// </summary>
        public override void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs)
        {
            DatasetLayerType type = rs.GetSelectedDatasetType();
            Renderer.SHP_DisableMembership.Set(1f);
            Renderer.SHP_FilterVisibility.Set(0f);
            // Draw depth is 0 here, against 0.1 in LMAFlashOverlay.
            Renderer.SHP_DrawDepth.Set(0);
            Renderer.SHP_SelectedIndex.Set(-1);
            Renderer.SHP_CurrentTime.Set(UnixTime);
            Renderer.SHP_A.Set(Border.A / 255f);
            Renderer.SHP_R.Set(Border.R / 255f);
            Renderer.SHP_G.Set(Border.G / 255f);
            Renderer.SHP_B.Set(Border.B / 255f);
            // The border half-width adds 4 to Radius: Radius 8, DPIScale 1 and an 800-wide window
            // give 12/800 = 0.015, against 8/800 = 0.01 in the fill pass.
            Renderer.SHP_XHalfLineWidth.Set((Radius + 4) / WindowWidth * (float)Renderer.DPIScale);
            Renderer.SHP_YHalfLineWidth.Set((Radius + 4) / WindowHeight * (float)Renderer.DPIScale);

            // Draw the placefile points:
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout3DTemporal;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.TriangleList;
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(PointGeometry.VertexBuffer, PointGeometry.VertexSize, 0));

            // These are set only in the GeoRHI case of the first switch and read again by the
            // GeoRHI case of the second, so both switches must use the same type and keep this
            // order.
            DatasetLayer layer = null;
            RHI ppiRHI = null;
            int startSegment = 0;
            switch (type)
            {
                case DatasetLayerType.GeoPPI:
                case DatasetLayerType.GeoGrid:
                    for (int i = 0; i < Renderer.SHP_RenderPoints3DT.Description.PassCount; i++)
                    {
                        Renderer.SHP_RenderPoints3DT.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.Draw(PointGeometry.VertexCount, 0);
                    }
                    break;
                case DatasetLayerType.GeoRHI:
                    // The GeoRHI case expects the selected layer to be an RHI, since ppiRHI is
                    // used without a null check after the as-cast.
                    layer = rs.GetSelectedDatasetLayer(rs.Product);
                    ppiRHI = layer as RHI;
                    // The range is the gate count times gate size of the ray closest to 0;
                    // startSegment is kept for the fill pass.
                    startSegment = ppiRHI.GetClosestRay(0);
                    Renderer.SHP_RHIRadarLat.Set((int)(ppiRHI.RadarInfo.Latitude * 23860929.4222222));
                    Renderer.SHP_RHIRadarLon.Set((int)(ppiRHI.RadarInfo.Longitude * 11930464.7111111));
                    Renderer.SHP_RHIRadarAzi.Set((float)ppiRHI.FixedTiltAngle);
                    Renderer.SHP_RHIRange.Set((float)(ppiRHI.Rays[startSegment].GateCount * ppiRHI.Rays[startSegment].GateSize));
                    Renderer.SHP_RHITolerance.Set(25.0f * 100.0f);
                    Renderer.SHP_SP0.Set((float)ppiRHI.projection.SP0);
                    Renderer.SHP_RLon.Set((int)(ppiRHI.projection.ReferenceLongitude * 11930464.7111111));
                    Renderer.SHP_p0.Set((float)ppiRHI.projection.p0);
                    Renderer.SHP_n.Set((float)ppiRHI.projection.n);
                    Renderer.SHP_F.Set((float)ppiRHI.projection.F);
                    Renderer.SHP_CenterX.Set((float)rs.viewport.Viewports[DatasetLayerType.GeoRHI].Origin.X);
                    Renderer.SHP_CenterY.Set((float)rs.viewport.Viewports[DatasetLayerType.GeoRHI].Origin.Y);
                    for (int i = 0; i < Renderer.SHP_RenderPoints3DT_RHI.Description.PassCount; i++)
                    {
                        Renderer.SHP_RenderPoints3DT_RHI.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.Draw(PointGeometry.VertexCount, 0);
                    }
                    break;
            }

            // Draw the placefile points again to mask overlapping labels:
            Renderer.SHP_SelectedIndex.Set(-1);
            Renderer.SHP_CurrentTime.Set(UnixTime);
            // The fill pass uses the Fill color and the bare Radius, 4 smaller than the border
            // pass.
            Renderer.SHP_A.Set(Fill.A / 255f);
            Renderer.SHP_R.Set(Fill.R / 255f);
            Renderer.SHP_G.Set(Fill.G / 255f);
            Renderer.SHP_B.Set(Fill.B / 255f);
            Renderer.SHP_XHalfLineWidth.Set(Radius / WindowWidth * (float)Renderer.DPIScale);
            Renderer.SHP_YHalfLineWidth.Set(Radius / WindowHeight * (float)Renderer.DPIScale);

            // Draw the placefile points:
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout3DTemporal;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.TriangleList;
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(PointGeometry.VertexBuffer, PointGeometry.VertexSize, 0));

            switch (type)
            {
                case DatasetLayerType.GeoPPI:
                case DatasetLayerType.GeoGrid:
                    for (int i = 0; i < Renderer.SHP_RenderPoints3DT.Description.PassCount; i++)
                    {
                        Renderer.SHP_RenderPoints3DT.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.Draw(PointGeometry.VertexCount, 0);
                    }
                    break;
                case DatasetLayerType.GeoRHI:
                    // ppiRHI and startSegment come from the first switch; the same RHI constants
                    // are set again before this pass.
                    Renderer.SHP_RHIRadarLat.Set((int)(ppiRHI.RadarInfo.Latitude * 23860929.4222222));
                    Renderer.SHP_RHIRadarLon.Set((int)(ppiRHI.RadarInfo.Longitude * 11930464.7111111));
                    Renderer.SHP_RHIRadarAzi.Set((float)ppiRHI.FixedTiltAngle);
                    Renderer.SHP_RHIRange.Set((float)(ppiRHI.Rays[startSegment].GateCount * ppiRHI.Rays[startSegment].GateSize));
                    Renderer.SHP_RHITolerance.Set(25.0f * 100.0f);
                    Renderer.SHP_SP0.Set((float)ppiRHI.projection.SP0);
                    Renderer.SHP_RLon.Set((int)(ppiRHI.projection.ReferenceLongitude * 11930464.7111111));
                    Renderer.SHP_p0.Set((float)ppiRHI.projection.p0);
                    Renderer.SHP_n.Set((float)ppiRHI.projection.n);
                    Renderer.SHP_F.Set((float)ppiRHI.projection.F);
                    Renderer.SHP_CenterX.Set((float)rs.viewport.Viewports[DatasetLayerType.GeoRHI].Origin.X);
                    Renderer.SHP_CenterY.Set((float)rs.viewport.Viewports[DatasetLayerType.GeoRHI].Origin.Y);
                    for (int i = 0; i < Renderer.SHP_RenderPoints3DT_RHI.Description.PassCount; i++)
                    {
                        Renderer.SHP_RenderPoints3DT_RHI.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.Draw(PointGeometry.VertexCount, 0);
                    }
                    break;
            }

            // Draw the placefile labels:
            if (LabelGeometry == null)
                return;
            // The labels use the same targets as the point passes, since no rebinding happens
            // before them here.
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.TriangleList;
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalTemporalInputLayout;
            Renderer.TXT_MetersPerPoint.Set((float)rs.viewport.GetScale(rs.GetSelectedDatasetType()));
            Renderer.TXT_CurrentTime.Set(UnixTime);
            Renderer.TXT_FilterVisibility.Set(0f);
            Renderer.TXT_DrawDepth.Set(0);

            // Only GeoPPI and GeoGrid draw labels; in GeoRHI the label buffer is never bound or
            // drawn.
            switch (type)
            {
                case DatasetLayerType.GeoPPI:
                case DatasetLayerType.GeoGrid:
                    Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(LabelGeometry.VertexBuffer, LabelGeometry.VertexSize, 0));
                    for (int i = 0; i < Renderer.TXT_RenderGeographicalTextTemporal.Description.PassCount; i++)
                    {
                        Renderer.TXT_RenderGeographicalTextTemporal.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.Draw(LabelGeometry.VertexCount, 0);
                    }
                    break;
            }
        }
    }
}
