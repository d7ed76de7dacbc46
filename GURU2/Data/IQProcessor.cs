/*
 * Turns queued bursts of sample pairs into a ring of line-segment vertices held in a Direct3D 11
 * vertex buffer. Producers call AddBurst, which only enqueues onto a concurrent queue.
 * UpdateBurstGeometry drains that queue and keeps the final run of bursts that share a sample
 * count. It writes each burst as dB values into a CPU DataStream that wraps after
 * GeometryBurstCount bursts. On every update that has bursts, a new GPU buffer is built from the
 * whole stream. The public fields describing the buffer are then replaced together while
 * BurstRenderLock is held.
 */
using GURU2.Rendering;
using SlimDX;
using SlimDX.Direct3D11;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Buffer = SlimDX.Direct3D11.Buffer;

namespace GURU2.Data
{
    public static class IQProcessor
    {
        /// <summary>
        /// Bytes per vertex: three ints (sequence, pulse, sample index) and one float value.
        /// </summary>
        public const int BurstVertexSize = 16;
        public const int BurstIndexSize = 8;

        /// <summary>
        /// Each element is expected to be { pulse number as a byte, float[] of interleaved pairs }.
        /// </summary>
        public static void AddBurst(object[] BurstData)
        {
            BurstQueue.Enqueue(BurstData);
        }

        private static int SequenceNumber = 0;
        public static int BurstSamples = -1;
        public static ConcurrentQueue<object[]> BurstQueue = new ConcurrentQueue<object[]>();
        /// <summary>
        /// Ring capacity in bursts. If it differs from BufferBurstCapacity, the next update
        /// allocates a new stream.
        /// </summary>
        public static int GeometryBurstCount = 1000;
        public static int BufferBurstCapacity = -1;
        public static int BufferSequenceNumber0 = 0;
        public static int BufferSequenceNumber1 = 0;
        public static int BufferFirstBurst = 0;
        /// <summary>
        /// Byte offset in the data stream where the next burst is written.
        /// </summary>
        private static long BufferVertexCursor = 0;

        private static DataStream Burst_VertexDatastream;
        public static Buffer Burst_VertexBuffer;

        public static object BurstRenderLock = new object();
        public static int BufferBurstCount = 0;
        

        public static void UpdateBurstGeometry()
        {
            int samples = -1;
            List<object[]> databurstpack = new List<object[]>(BurstQueue.Count*2);
            object[] burst_key_pair;
            while (BurstQueue.TryDequeue(out burst_key_pair))
            {
                // samples starts at -1, so the first burst always resets the packet. Any later
                // change in length throws away everything gathered so far, leaving only the last
                // run of bursts with equal length. Discarded bursts still use up sequence numbers.
                if ((burst_key_pair[1] as float[]).Length == samples*2)
                {
                    // continue adding to the packet
                }
                else
                {
                    // clear the packet (samples missmatch)
                    databurstpack.Clear();
                    samples = (burst_key_pair[1] as float[]).Length / 2;
                }

                databurstpack.Add(new object[] { SequenceNumber++, burst_key_pair });

            }

            DataStream newbuffer = null;

            DataStream oldbuffer = null;
            Buffer newvertexbuffer = null;
            Buffer oldvertexbuffer = null;

            if (databurstpack.Count > 0)
            {
                lock (BurstRenderLock)
                {

                    // store current buffer parameters locally
                    long bufferVertexCursor = BufferVertexCursor;
                    int bufferBurstCount = BufferBurstCount;
                    int burstSamples = BurstSamples;
                    int bufferSequenceNumber0 = BufferSequenceNumber0;
                    int bufferSequenceNumber1 = BufferSequenceNumber1;
                    int geometryBurstCount = GeometryBurstCount;
                    int bufferFirstBurst = BufferFirstBurst;

                    // determine whether we need to allocate a new buffer (if burst samples or capacity mismatch)
                    int FirstBurst = (int)databurstpack[0][0];
                    object[] firstBurstData = databurstpack[0][1] as object[];
                    float[] firstBurst = firstBurstData[1] as float[];
                    // A new stream is needed when the sample count differs from the buffer's or
                    // the capacity setting has changed. The first call always needs one, because
                    // BurstSamples starts at -1.
                    if (firstBurst.Length / 2 != burstSamples || geometryBurstCount != BufferBurstCapacity)
                    {
                        // allocate a new buffer
                        oldbuffer = Burst_VertexDatastream;

                        bufferVertexCursor = 0;
                        bufferBurstCount = 0;
                        bufferSequenceNumber0 = 0;
                        bufferSequenceNumber1 = 0;
                        bufferFirstBurst = (int)databurstpack[0][0];

                        burstSamples = firstBurst.Length / 2;
                        // A burst of S samples gives S-1 segments of two 16-byte vertices each.
                        // For example, S = 500 and 1000 bursts give 499*32*1000 = 15,968,000
                        // bytes.
                        newbuffer = new DataStream((burstSamples - 1) * 2 * BurstVertexSize * geometryBurstCount, false, true);
                    }

                    // get reference to current buffer
                    oldvertexbuffer = Burst_VertexBuffer;
                    DataStream currentBuffer = Burst_VertexDatastream;
             
                    // set reference to current or new buffer
                    if (newbuffer != null) currentBuffer = newbuffer;

                    // write each data burst to data stream
                    foreach (object[] burst_key in databurstpack)
                    {
                        // cursor controls whether we should overwrite from the beginning of the buffer
                        if (currentBuffer.Position == currentBuffer.Length)
                        {
                            bufferVertexCursor = 0;
                        }

                        // position data stream properly
                        currentBuffer.Position = bufferVertexCursor;
                            
                        // write volumetric vertices to data stream
                        int SequenceNumber = (int)burst_key[0];
                        object[] burstdata = burst_key[1] as object[];
                        int Burst_PulseNumber = (byte)burstdata[0];
                        float[] Burst = burstdata[1] as float[];
                        for (int Burst_Index = 0; Burst_Index < Burst.Length / 2 - 1; Burst_Index++)
                        {
                            float Burst_Mag = Burst[Burst_Index * 2];
                            float Burst_Ang = Burst[Burst_Index * 2 + 1];

                            // write data vertices .... Vertex 1
                            float Burst_ValueInDB = (float)(10.0 * Math.Log10(Math.Sqrt(Burst_Mag * Burst_Mag + Burst_Ang * Burst_Ang)));
                            currentBuffer.Write<int>(SequenceNumber);
                            currentBuffer.Write<int>(Burst_PulseNumber);
                            currentBuffer.Write<int>(Burst_Index);
                            currentBuffer.Write<float>(Burst_ValueInDB);

                            Burst_Mag = Burst[(Burst_Index + 1) * 2];
                            Burst_Ang = Burst[(Burst_Index + 1) * 2 + 1];

                            // .... Vertex 2
                            Burst_ValueInDB = (float)(10.0 * Math.Log10(Math.Sqrt(Burst_Mag * Burst_Mag + Burst_Ang * Burst_Ang)));
                            currentBuffer.Write<int>(SequenceNumber);
                            currentBuffer.Write<int>(Burst_PulseNumber);
                            currentBuffer.Write<int>(Burst_Index + 1);
                            currentBuffer.Write<float>(Burst_ValueInDB);
                        }

                        // Pulse numbers other than 0 and 1 throw. The shared fields stay unchanged
                        // in that case, because they are only assigned after the loop.
                        if (Burst_PulseNumber == 0) bufferSequenceNumber0 = SequenceNumber;
                        else if (Burst_PulseNumber == 1) bufferSequenceNumber1 = SequenceNumber;
                        else throw new Exception();

                        // Tracks the oldest sequence number still in the ring. For example, with
                        // capacity 1000, sequence 1500 sets it to 501.
                        if (SequenceNumber >= bufferFirstBurst + geometryBurstCount)
                            bufferFirstBurst = SequenceNumber - (geometryBurstCount - 1);

                        // increment index position
                        if (bufferBurstCount < geometryBurstCount)
                            bufferBurstCount++;
                        bufferVertexCursor = currentBuffer.Position;

                    }

                    // move data stream to beginning
                    currentBuffer.Position = 0;

                    // create new volumetric vertex buffer
                    BufferDescription VertexBuffer_Description = new BufferDescription()
                    {
                        BindFlags = BindFlags.VertexBuffer,
                        Usage = ResourceUsage.Default,
                        CpuAccessFlags = CpuAccessFlags.None,
                        OptionFlags = ResourceOptionFlags.None,
                        SizeInBytes = (int)currentBuffer.Length
                    };

                    // The stream's current contents are uploaded as initial data when the buffer
                    // is created.
                    newvertexbuffer = new Buffer(Renderer.device, currentBuffer, VertexBuffer_Description);
                    Burst_VertexBuffer = newvertexbuffer;
                    Burst_VertexDatastream = currentBuffer;

                    // apply new buffer parameters
                    BufferSequenceNumber0 = bufferSequenceNumber0;
                    BufferSequenceNumber1 = bufferSequenceNumber1;
                    BufferBurstCount = bufferBurstCount;
                    BurstSamples = burstSamples;
                    BufferBurstCapacity = geometryBurstCount;
                    BufferFirstBurst = bufferFirstBurst;
                    BufferVertexCursor = bufferVertexCursor;
                    
                    // dispose older buffers
                    if (oldbuffer != null) oldbuffer.Dispose();
                    if (oldvertexbuffer != null) oldvertexbuffer.Dispose();
                }
            }

        }

    }
}
