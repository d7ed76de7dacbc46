/*
 * Packs a list of polygon definitions into an immutable Direct3D 11 vertex buffer on the device
 * held by Renderer, with one 64-byte record per definition. The constructor fills a temporary
 * DataStream and uploads it. Dispose releases the buffer and a handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using SlimDX;
using SlimDX.Direct3D11;
using Buffer = SlimDX.Direct3D11.Buffer;

namespace GURU2.Rendering
{
    public class PolygonGeometry : IDisposable
    {
        public void Draw()
        {
        }

        public int VertexCount = -1;
        public int VertexSize = -1;
        public PrimitiveTopology PrimitiveTopology = PrimitiveTopology.PointList;
        public Buffer VertexBuffer = null;


        bool disposed = false;

        // Instantiate a SafeHandle instance.
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);

        public PolygonGeometry(List<PolygonDefinition> definitions)
        {
            VertexCount = definitions.Count;
            // Sixty-four bytes matches the sixteen four-byte fields written per definition below,
            // so the stride and total size agree with the data.
            VertexSize = 64;

            DataStream dataStream = new DataStream(VertexCount * VertexSize, true, true);

            var bd = new BufferDescription();
            bd.BindFlags = BindFlags.VertexBuffer;
            // With immutable usage and no CPU access the contents are fixed at creation, so new
            // data needs a new PolygonGeometry.
            bd.Usage = ResourceUsage.Immutable;
            bd.CpuAccessFlags = 0;
            bd.OptionFlags = 0;
            bd.SizeInBytes = VertexSize * VertexCount;
            bd.StructureByteStride = VertexSize;

            foreach (var item in definitions)
            {
                // Longitude is scaled so that 360 degrees spans 2^32; for example, 90 degrees
                // becomes 2^30 = 1073741824. Latitude below uses 180 degrees for the same span.
                dataStream.Write<int>((int)(item.Longitude * (Math.Pow(2, 32) / 360)));
                dataStream.Write<int>((int)(item.Latitude * (Math.Pow(2, 32) / 180)));
                dataStream.Write<float>((float)item.Width);
                dataStream.Write<float>((float)item.Height);
                dataStream.Write<float>((float)item.R0);
                dataStream.Write<float>((float)item.R1);
                dataStream.Write<float>((float)item.InitialAngle);
                dataStream.Write<int>(item.nSteps);
                dataStream.Write<float>((float)item.StepSize);
                dataStream.Write<float>((float)item.Rotate);
                dataStream.Write<int>((int)item.UnixTime);
                dataStream.Write<int>((int)item.Duration);
                // Colour channels are normalised from 0–255 to 0–1, so 255 becomes 1.0.
                dataStream.Write<float>((float)(item.Color.R / 255d));
                dataStream.Write<float>((float)(item.Color.G / 255d));
                dataStream.Write<float>((float)(item.Color.B / 255d));
                dataStream.Write<float>((float)(item.Color.A / 255d));
            }

            // The stream is rewound so the buffer is filled from the first record and not from the
            // end of the written data.
            dataStream.Position = 0;
            VertexBuffer = new Buffer(Renderer.device, dataStream, bd);
            dataStream.Dispose();
        }


        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls return here, so the buffer is disposed only once.
            if (disposed)
                return;

            if (disposing)
            {
                handle.Dispose();
                VertexBuffer.Dispose();
            }

            disposed = true;
        }
    }
}
