/*
 * Defines three label geometry variants whose constructors each fill the inherited LabelGeometry
 * members VertexBuffer, VertexSize and VertexCount from a Direct3D 11 buffer and its counts. The
 * temporal variant also stores an unsigned UnixTime and Duration, and the static variant also sets
 * PointWidth.
 */
using SlimDX;
using System;
using SlimDX.D3DCompiler;
using SlimDX.Direct3D11;
using SlimDX.DXGI;
using System.Windows;
using Newtonsoft.Json;

namespace GURU2.Rendering {
    public class PlaceLabelGeometry : LabelGeometry {
    
        public PlaceLabelGeometry(SlimDX.Direct3D11.Buffer VertexBuffer, int VertexSize, int VertexCount) {
            this.VertexBuffer = VertexBuffer;
            this.VertexSize = VertexSize;
            this.VertexCount = VertexCount;
        }
    }

    public class TemporalPlaceLabelGeometry : LabelGeometry {
        /// <summary>
        /// Both values are uint, so they cannot be negative.
        /// </summary>
        public uint UnixTime;
        public uint Duration;
        public TemporalPlaceLabelGeometry(SlimDX.Direct3D11.Buffer VertexBuffer, int VertexSize, int VertexCount, uint UnixTime, uint Duration) {
            this.VertexBuffer = VertexBuffer;
            this.VertexSize = VertexSize;
            this.VertexCount = VertexCount;
            this.UnixTime = UnixTime;
            this.Duration = Duration;
        }
    }

    public class StaticLabelGeometry : LabelGeometry{
        public StaticLabelGeometry(float Width, SlimDX.Direct3D11.Buffer VertexBuffer, int VertexSize, int VertexCount){
            // Of the three variants, only this one sets PointWidth; the others leave it as
            // LabelGeometry initialises it.
            PointWidth = Width;
            this.VertexBuffer = VertexBuffer;
            this.VertexSize = VertexSize;
            this.VertexCount = VertexCount;
        }
    }
}
