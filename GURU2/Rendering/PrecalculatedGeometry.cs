/*
 * Keeps each geometry's vertex data in a CPU-side stream and builds a GPU vertex buffer from it,
 * which can be released when idle and rebuilt on demand. BuildVertexBuffer creates the first
 * buffer and queues the object for MonitorGPUMemory, which runs on its own thread. Each second
 * that thread frees the buffers of geometries not bound for over 5000 ms. GetVertexBufferBinding
 * recreates a freed buffer from the retained stream. Each object's bufferLock is shared by the
 * rendering path and the monitor.
 */
using GURU.Core;
using GURU.Core.Threading;
using Microsoft.Win32.SafeHandles;
using SlimDX.Direct3D11;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Threading;
using Buffer = SlimDX.Direct3D11.Buffer;

namespace GURU2.Rendering
{
    // Used for all static elements that may be dynamically calculate on the GPU.  This minimizes memory usage and PCIE bandwidth usage.
    // Can also be used to save static elements that are precalculation on the CPU, but based on view.
    public class PrecalculatedGeometry : IDisposable
    {
        /// <summary>
        /// Stop flag for the MonitorGPUMemory loop, checked once per pass.
        /// </summary>
        public static Wrapper<bool> ThreadKill = new Wrapper<bool>();
        /// <summary>
        /// Only MonitorGPUMemory touches this list, so it needs no lock; other threads hand
        /// geometries over through NewGeometries.
        /// </summary>
        private static List<PrecalculatedGeometry> RegisteredGeometries = new List<PrecalculatedGeometry>();
        private static ConcurrentQueue<PrecalculatedGeometry> NewGeometries = new ConcurrentQueue<PrecalculatedGeometry>();

        public InputElement[] elements;
        public PrimitiveTopology primitiveTopology;
        public int VertexCount;
        public int VertexSize;

        private bool disposed = false;
        private SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);

        public VBOType Type = VBOType.Unknown;

        private SlimDX.DataStream VertexDatastream;
        private SlimDX.DataBox databox;
        private Buffer VertexBuffer = null;
        private VertexBufferBinding BoundVertexBuffer;

        public TextureObject1D NextBeamAdjacency = null;
        public TextureObject1D PrevBeamAdjacency = null;
        public TextureObject2D ContiguousX = null;
        public TextureObject2D ContiguousY = null;

        private bool Cached = false;
        /// <summary>
        /// Millisecond tick of the last binding request, compared against the 5000 ms idle limit.
        /// </summary>
        private int LastTick = Environment.TickCount;
        /// <summary>
        /// Guards Cached, VertexBuffer and BoundVertexBuffer between the renderer and the monitor
        /// thread.
        /// </summary>
        private readonly object bufferLock = new object();

        public PrecalculatedGeometry(VBOType _type)
        {
            Type = _type;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public long GetMemoryUsageBytes()
        {
            long BuffSize = 0;
            BuffSize += VertexBuffer.Description.SizeInBytes;
            return BuffSize;
        }

        /// <summary>
        /// VertexSize and VertexCount must be set first, since they give the buffer size, e.g. 32
        /// bytes × 1000 vertices = 32000 bytes. The stream stays referenced so that an evicted
        /// buffer can be rebuilt from it.
        /// </summary>
        public void BuildVertexBuffer(SlimDX.DataStream inDataStream)
        {
            // Rewound so the buffer is filled from the first vertex.
            inDataStream.Position = 0;
            VertexDatastream = inDataStream;
            VertexBuffer = new Buffer(Renderer.device,
                VertexDatastream,
                VertexSize * VertexCount,
                ResourceUsage.Default,
                BindFlags.VertexBuffer,
                CpuAccessFlags.None,
                ResourceOptionFlags.None,
                VertexSize
            );
            BoundVertexBuffer = new VertexBufferBinding(VertexBuffer, VertexSize, 0);

            // Registers this geometry with the monitor thread on its next pass.
            NewGeometries.Enqueue(this);
            Cached = true;
        }

        private void FreeVertexBuffer()
        {
            lock (bufferLock)
            {
                Cached = false;
                VertexBuffer.Dispose();
            }
        }

        /// <summary>
        /// Runs only under bufferLock, from GetVertexBufferBinding; rewinds the stream because an
        /// earlier upload left its position at the end.
        /// </summary>
        private void AllocateVertexBuffer()
        {
            VertexDatastream.Position = 0;
            VertexBuffer = new Buffer(Renderer.device,
                VertexDatastream,
                VertexSize * VertexCount,
                ResourceUsage.Default,
                BindFlags.VertexBuffer,
                CpuAccessFlags.None,
                ResourceOptionFlags.None,
                VertexSize
            );
            BoundVertexBuffer = new VertexBufferBinding(VertexBuffer, VertexSize, 0);
            Cached = true;
        }

        public SlimDX.Direct3D11.VertexBufferBinding GetVertexBufferBinding()
        {
            lock (bufferLock)
            {
                // Rebuilds a buffer the monitor freed, so callers always get a live binding.
                if (!Cached) AllocateVertexBuffer();
                // Refreshing the tick here holds off eviction for another 5000 ms.
                LastTick = Environment.TickCount;
                return BoundVertexBuffer;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                handle.Dispose();
            }
            
            VertexBuffer.Dispose();
            VertexDatastream.Dispose();
            disposed = true;
        }

        ~PrecalculatedGeometry()
        {
            
        }

        /// <summary>
        /// Blocks until ThreadKill.Value becomes true, so run it on its own thread.
        /// </summary>
        public static void MonitorGPUMemory()
        {
            while (ThreadKill.Value == false)
            {
                while(NewGeometries.TryDequeue(out PrecalculatedGeometry pc))
                {
                    RegisteredGeometries.Add(pc);
                }
                int i = 0;
                while (i < RegisteredGeometries.Count)
                {
                    // FreeVertexBuffer takes this same lock again, which works because Monitor
                    // locks are reentrant on one thread.
                    lock (RegisteredGeometries[i].bufferLock)
                    {
                        // Example: last bound at tick 10000 and checked at 16000 gives 6000 >
                        // 5000, so the buffer is freed. With one-second passes, eviction comes 5
                        // to 6 seconds after last use.
                        if (RegisteredGeometries[i].Cached && Environment.TickCount - RegisteredGeometries[i].LastTick > 5000)
                        {
                            RegisteredGeometries[i].FreeVertexBuffer();
                        }
                    }
                    ++i;
                }

                // Sets how often idle buffers are checked and queued geometries registered.
                Thread.Sleep(1000);
            }
        }
    }
}
