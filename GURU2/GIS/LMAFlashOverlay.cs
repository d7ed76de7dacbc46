/*
 * Turns a list of flashes, each a list of timed VHF sources, into one flat point geometry and
 * draws it over the selected radar view. The constructor packs every source into parallel
 * per-vertex arrays and passes them to GISGeometry4D. Each source is tagged with its flash index,
 * its position in the flash and its relative time within the flash. Draw renders that geometry
 * twice, first in the border color at a larger half-width and then in the fill color at Radius. It
 * chooses the plain or RHI flash effect by the selected dataset type, then draws LabelGeometry
 * when it is set.
 */
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using System.Runtime.CompilerServices;
using System.Runtime;
using System.Windows.Interop;

using GURU.Core;
using GURU2.Rendering;
using GURU2.Data;
using SlimDX;
using GURU2.Utilities;

namespace GURU2.GIS
{
    public class LMAFlashOverlay : VehicleOverlay
    {

        /// <summary>
        /// Requires at least one flash and no empty flash, since events[0][0] and the last source
        /// of each flash are indexed directly. UnixTime is the first source of the first flash, and
        /// Duration runs to the last source of the last flash, so flashes are expected in time
        /// order. For example, first and last source times of 1000 and 1030 give UnixTime 1000 and
        /// Duration 30.
        /// </summary>
        public LMAFlashOverlay(List<List<LMA_Event>> events)
        {
            FileName = "";
            Name = "";
            Radius = 8;
            UnixTime = (uint)events[0][0].time;
            Duration = (uint)(events[events.Count - 1][events[events.Count - 1].Count - 1].time - events[0][0].time);

            // How many points?
            int points = events.Sum(x => x.Count);

            // Create our geometries:

            int[] pLats = new int[points];
            // These parallel arrays hold one slot per source across all flashes, so slot k of each
            // array describes the same vertex.
            int[] pLons = new int[points];
            float[] pHeights = new float[points];
            int[] indices = new int[points];
            uint[] pStart = new uint[points];
            uint[] pDur = new uint[points];
            string[] labels = new string[points];
            float[] labelCenters = new float[points];
            uint[] flash = new uint[points];
            float[] flash_t = new float[points];

            // i is the offset of the current flash's first source in the flat arrays, advanced by
            // the flash's size after its inner loop; flashes of 3 and 2 sources fill slots 0-2,
            // then 3-4.
            for (int i = 0, t = 0; t < events.Count; t++)  // Loop through flashes
            {
                // This is the time span of one flash. For a flash with a single source, or one
                // whose sources share a time, the span is 0, and flash_t is then 0 for every
                // source.
                double flash_t_denom = events[t][events[t].Count - 1].time - events[t][0].time;
                for (int p = 0; p < events[t].Count; p++) // Loop through VHF sources
                {
                    // Latitude and longitude are scaled to fixed-point integers with the same
                    // factors Draw applies to the RHI radar position and reference longitude, so
                    // sources and radar share one integer space.
                    pLats[i + p] = (int)(events[t][p].lat * 23860929.4222222);
                    pLons[i + p] = (int)(events[t][p].lon * 11930464.7111111);
                    pHeights[i + p] = events[t][p].alt;
                    // Every source of flash t gets index t, so a whole flash shares one index in
                    // the geometry.
                    indices[i + p] = t;
                    // Each source's window opens 60 before its own time and lasts 120; a source at
                    // 1000 gets start 940 and duration 120, reaching 1060.
                    pStart[i + p] = (uint)events[t][p].time - 60;
                    pDur[i + p] = 2 * 60;
                    labels[i + p] = "";
                    labelCenters[i + p] = 14f;
                    // flash holds the source's position within its flash, 0 for the first, not the
                    // flash index.
                    flash[i + p] = (uint)p;
                    // flash_t is the source's fraction of its flash's time span, 0 at the first
                    // source and 1 at the last; sources at 100, 101 and 104 give 0, 0.25 and 1.
                    flash_t[i + p] = flash_t_denom > 0 ? (float)((events[t][p].time - events[t][0].time) / flash_t_denom) : 0f;
                }
                i += events[t].Count;
            }

            // The flash and flash_t arrays go in with the position, index and time arrays; Draw
            // pairs this geometry with SHP_InputLayout3DTemporalFlash and the Flash effects.
            PointGeometry = new GISGeometry4D(GISTopology.Points, IndexBitWidth.int32, pLats, pLons, pHeights, indices, flash, flash_t, pStart, pDur, null);
        }



        /// <summary>
        /// Draws the points in a border pass and a fill pass, then any labels; GeoPPI and GeoGrid
        /// use the plain flash effect, GeoRHI the RHI variant, and any other type draws no points
        /// or labels.
        /// </summary>
        public override void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs)
        {
            // Binds the depth view with the multisampled color target for the point passes; the
            // labels later rebind the color target alone.
            Renderer.device.ImmediateContext.OutputMerger.SetTargets(rs.control.DepthView, rs.control.MSAAView);

            DatasetLayerType type = rs.GetSelectedDatasetType();

            Renderer.SHP_DisableMembership.Set(1f);
            Renderer.SHP_FilterVisibility.Set(0f);
            Renderer.SHP_DrawDepth.Set(0.1f);
            Renderer.SHP_SelectedIndex.Set(-1);
            Renderer.SHP_CurrentTime.Set(UnixTime);
            Renderer.SHP_A.Set(Border.A / 255f);
            Renderer.SHP_R.Set(Border.R / 255f);
            Renderer.SHP_G.Set(Border.G / 255f);
            Renderer.SHP_B.Set(Border.B / 255f);
            // The border pass widens each point by 2, scaled by DPI and divided by the window
            // size: Radius 8, DPIScale 1 and an 800-wide window give 10/800 = 0.0125, against
            // 8/800 = 0.01 in the fill pass.
            Renderer.SHP_XHalfLineWidth.Set((Radius+2) / WindowWidth * (float)Renderer.DPIScale);
            Renderer.SHP_YHalfLineWidth.Set((Radius+2) / WindowHeight * (float)Renderer.DPIScale);

            // Draw the placefile points:
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout3DTemporalFlash;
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
                    for (int i = 0; i < Renderer.SHP_RenderPoints3DTFlash.Description.PassCount; i++)
                    {
                        Renderer.SHP_RenderPoints3DTFlash.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.Draw(PointGeometry.VertexCount, 0);
                    }
                    break;
                case DatasetLayerType.GeoRHI:
                    // The GeoRHI case expects the selected layer to be an RHI, since ppiRHI is
                    // used without a null check after the as-cast.
                    layer = rs.GetSelectedDatasetLayer(rs.Product);
                    ppiRHI = layer as RHI;
                    // The range sent to the shader is the gate count times gate size of the ray
                    // closest to 0; startSegment is kept for the fill pass.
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
                    for (int i = 0; i < Renderer.SHP_RenderPoints3DTFlash_RHI.Description.PassCount; i++)
                    {
                        Renderer.SHP_RenderPoints3DTFlash_RHI.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.Draw(PointGeometry.VertexCount, 0);
                    }
                    break;
            }
                       
            // The fill pass redraws the same vertices with the Fill color and the bare Radius,
            // smaller than the border pass's Radius + 2.
            Renderer.SHP_SelectedIndex.Set(-1);
            Renderer.SHP_CurrentTime.Set(UnixTime);
            Renderer.SHP_A.Set(Fill.A / 255f);
            Renderer.SHP_R.Set(Fill.R / 255f);
            Renderer.SHP_G.Set(Fill.G / 255f);
            Renderer.SHP_B.Set(Fill.B / 255f);
            Renderer.SHP_XHalfLineWidth.Set(Radius / WindowWidth * (float)Renderer.DPIScale);
            Renderer.SHP_YHalfLineWidth.Set(Radius / WindowHeight * (float)Renderer.DPIScale);

            // Draw the placefile points again to mask overlapping labels:

            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout3DTemporalFlash;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.TriangleList;
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(PointGeometry.VertexBuffer, PointGeometry.VertexSize, 0));

            switch (type)
            {
                case DatasetLayerType.GeoPPI:
                case DatasetLayerType.GeoGrid:
                    for (int i = 0; i < Renderer.SHP_RenderPoints3DTFlash.Description.PassCount; i++)
                    {
                        Renderer.SHP_RenderPoints3DTFlash.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.Draw(PointGeometry.VertexCount, 0);
                    }
                    break;
                case DatasetLayerType.GeoRHI:
                    // ppiRHI and startSegment come from the first switch; the RHI constants are
                    // set again with the same values before this pass.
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
                    for (int i = 0; i < Renderer.SHP_RenderPoints3DTFlash_RHI.Description.PassCount; i++)
                    {
                        Renderer.SHP_RenderPoints3DTFlash_RHI.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.Draw(PointGeometry.VertexCount, 0);
                    }
                    break;
            }

            // Binding only the color target leaves no depth view bound, so the labels are drawn
            // without depth testing against the points.
            Renderer.device.ImmediateContext.OutputMerger.SetTargets(rs.control.MSAAView);

            // Draw the placefile labels:
            if (LabelGeometry == null)
                return;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.TriangleList;
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalTemporalInputLayout;
            // Label sizing follows the viewport scale for the selected dataset type.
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
