using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GURU.Core.ALPACAS;
using GURU2.Data;
using GURU2.Data.Datasets;
using GURU2.Rendering;

namespace GURU2.GIS
{
    /// <summary>
    /// A layer of timed points drawn over the map.
    /// </summary>
    public abstract class Overlay
    {
        public string FileName = "";
        public string Name = "";
        public abstract void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs);
    }

    /// <summary>
    /// The overlays loaded from files and the ALPACAS tracked groups.
    /// </summary>
    public static class OverlayManager
    {
        public static List<Overlay> TestOverlays = new List<Overlay>();
        public static System.Collections.Concurrent.ConcurrentBag<Overlay> ALPACASCellOverlays = new System.Collections.Concurrent.ConcurrentBag<Overlay>();
    }

    /// <summary>
    /// A track of positions, each shown from its time for Duration seconds: a marker of Radius pixels
    /// in Fill with a Border ring.
    /// </summary>
    public class VehicleOverlay : Overlay
    {
        public float Radius = 6;
        public float MarkerSize = 6;
        public uint UnixTime = 0;
        public uint Duration = 0;
        public Color Fill = Color.White;
        public Color Border = Color.Black;
        public GISGeometry4D PointGeometry = null;
        public PolygonGeometry PolygonGeometry = null;
        public TemporalPlaceLabelGeometry LabelGeometry = null, ShortLabelGeometry = null;

        protected VehicleOverlay() { }

        public VehicleOverlay(string Name, BasicLocationSet Set)
            : this(Name, Set.Locations.Select(x => new ALPACASPosition(0, 0, 0, x.Latitude, x.Longitude, 0, (uint)(x.Time - new DateTime(1970, 1, 1)).TotalSeconds, 1)).ToArray())
        {
            Fill = Set.Fill;
            Border = Set.Border;
        }

        /// <summary>
        /// Each position is shown until the next one (the last for a minute).
        /// </summary>
        public VehicleOverlay(string Name, ALPACASPosition[] Positions)
        {
            this.Name = Name;
            SetPositions(Positions, Enumerable.Range(0, Positions.Length).Select(i => i < Positions.Length - 1 ? Positions[i + 1].Time - Positions[i].Time : 60u).ToArray());
        }

        protected void SetPositions(ALPACASPosition[] Positions, uint[] Durations)
        {
            if (Positions.Length == 0) return;
            UnixTime = Positions.Min(x => x.Time);
            Duration = Positions.Max(x => x.Time) + Durations.Last() - UnixTime;
            PointGeometry = new GISGeometry4D(GISTopology.Points, IndexBitWidth.int32,
                Positions.Select(x => (int)(x.Latitude * 23860929.4222222)).ToArray(), Positions.Select(x => (int)(x.Longitude * 11930464.7111111)).ToArray(),
                Positions.Select(x => x.Altitude).ToArray(), Enumerable.Range(0, Positions.Length).ToArray(), Positions.Select(x => x.Time).ToArray(), Durations, null);
        }

        /// <summary>
        /// Draws the markers in map views: the Border ring, then the Fill.
        /// </summary>
        public override void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs)
        {
            DrawMarkers(WindowWidth, WindowHeight, UnixTime, rs, Radius, 0);
        }

        /// <summary>
        /// The markers at a radius; TemporalFilterMode 0 shows each position for its duration, 1
        /// every position up to UnixTime (the track so far).
        /// </summary>
        public void DrawMarkers(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs, float Radius, int TemporalFilterMode)
        {
            DatasetLayerType type = rs.GetSelectedDatasetType();
            if (PointGeometry == null || (type != DatasetLayerType.GeoPPI && type != DatasetLayerType.GeoGrid)) return;
            Renderer.SHP_DisableMembership.Set(1f);
            Renderer.SHP_FilterVisibility.Set(0f);
            Renderer.SHP_SelectedIndex.Set(-1);
            Renderer.SHP_CurrentTime.Set(UnixTime);
            Renderer.SHP_TemporalFilterMode.Set(TemporalFilterMode);
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout3DTemporal;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.TriangleList;
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(PointGeometry.VertexBuffer, PointGeometry.VertexSize, 0));
            foreach (var pass in new[] { new { C = Border, R = Radius + 2 }, new { C = Fill, R = Radius } })
            {
                Renderer.SHP_A.Set(pass.C.A / 255f); Renderer.SHP_R.Set(pass.C.R / 255f); Renderer.SHP_G.Set(pass.C.G / 255f); Renderer.SHP_B.Set(pass.C.B / 255f);
                Renderer.SHP_XHalfLineWidth.Set(pass.R / WindowWidth * (float)Renderer.DPIScale);
                Renderer.SHP_YHalfLineWidth.Set(pass.R / WindowHeight * (float)Renderer.DPIScale);
                Renderer.ExecuteTechnique(Renderer.SHP_RenderPoints3DT, PointGeometry.VertexCount);
            }
        }
    }

    /// <summary>
    /// An aircraft track (KAK file); positions keep their own durations.
    /// </summary>
    public class KAKOverlay : VehicleOverlay
    {
        public ALPACASPosition[] positions;

        public KAKOverlay(ALPACASPosition[] Positions)
        {
            positions = Positions;
            SetPositions(Positions, Positions.Select(x => Math.Max(1u, x.Duration)).ToArray());
        }
    }

    /// <summary>
    /// A radiosonde ascent.
    /// </summary>
    public class SoundingOverlay : VehicleOverlay
    {
        public SoundingOverlay(string Name, ALPACASPosition[] Positions) : base(Name, Positions) { Fill = Color.Yellow; }
    }

    /// <summary>
    /// A Winsond sounding; its positions carry the thermodynamic values.
    /// </summary>
    public class WinsondOverlay : VehicleOverlay
    {
        public WinsondOverlay(string Name, ALPACASPosition[] Positions) : base(Name, Positions) { Fill = Color.Orange; }
    }

    /// <summary>
    /// Precipitation type reports: times, primary and secondary class values and type names.
    /// </summary>
    public class PrecipitationTypeOverlay : Overlay
    {
        public uint[] Times;
        public double[] PrimaryClasses, SecondaryClasses;
        public string[] Types;

        public PrecipitationTypeOverlay(uint[] Times, double[] PrimaryClasses, double[] SecondaryClasses, string[] Types)
        {
            this.Times = Times; this.PrimaryClasses = PrimaryClasses; this.SecondaryClasses = SecondaryClasses; this.Types = Types;
        }

        private int ShownReport = -1;
        private StaticLabelGeometry Label;

        /// <summary>
        /// Reports have no position: the latest report at UnixTime is written in the panel's upper
        /// left corner.
        /// </summary>
        public override void Draw(float WindowWidth, float WindowHeight, int UnixTime, RenderSurface rs)
        {
            // The arrays may be longer than the reports read; unread entries have no type.
            int report = -1;
            for (int i = 0; i < Times.Length; i++) if (Types[i] != null && Times[i] <= UnixTime) report = i;
            if (report < 0) return;
            if (report != ShownReport)
            {
                Label = Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[] { -1, 1 }, new float[] { 8, -24 },
                    Types[report] + " (" + PrimaryClasses[report].ToString("0.0") + " / " + SecondaryClasses[report].ToString("0.0") + ")", Renderer.BaseDatasetLabelFontSize, LabelAnchorPoint.TopLeft);
                ShownReport = report;
            }
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.PointList;
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_StaticInputLayout;
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(Label.VertexBuffer, Label.VertexSize, 0));
            Renderer.ExecuteTechnique(Renderer.TXT_RenderStaticText, Label.VertexCount);
        }
    }
}

namespace GURU2.Data
{
    /// <summary>
    /// A lightning mapping array VHF source, in file time (seconds of the day, then epoch seconds).
    /// </summary>
    public struct LMA_Event
    {
        public double time;
        public float lat, lon, alt;
        public long flash_id;
    }

    public struct LMA_Flash
    {
        public long flash_id;
        public double start;
        public float duration;
    }
}
