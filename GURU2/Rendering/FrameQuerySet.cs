/*
 * Holds one frame's three GPU queries (a disjoint query and begin and end timestamps) and blocks
 * until the immediate context returns each result, then disposes all three. TryFetchResult reads
 * begin, end, then the disjoint data in that order before calling Free.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using SlimDX.DXGI;
using SlimDX.Direct3D11;
using System.Threading;

namespace GURU2.Rendering {
    public class FrameQuerySet {
        public FrameMonitor Master;
        
        public Query QDisjoint;
        public Query QBegin;
        public Query QEnd;
        

        public FrameQuerySet(FrameMonitor P, Query D, Query B, Query E) {
            Master = P;
            QDisjoint = D;
            QBegin = B;
            QEnd = E;
        }

        public bool TryFetchResult() {
            ulong Front = Renderer.device.ImmediateContext.GetData<ulong>(this.QBegin);
            // A zero reading is taken as not yet available, so the thread sleeps 1 ms and polls
            // again, blocking until the GPU answers.
            while (Front == 0) {
                Thread.Sleep(1);
                Front = Renderer.device.ImmediateContext.GetData<ulong>(this.QBegin);
            }


            ulong End = Renderer.device.ImmediateContext.GetData<ulong>(this.QEnd);
            while (End == 0) {
                Thread.Sleep(1);
                End = Renderer.device.ImmediateContext.GetData<ulong>(this.QEnd);
            }



            var Data = Renderer.device.ImmediateContext.GetData(this.QDisjoint);
            byte[] buff = new byte[Data.Length];
            Data.Read(buff, 0, (int)Data.Length);
            MemoryStream MS = new MemoryStream(buff);
            BinaryReader BR = new BinaryReader(MS);
            // The first eight bytes become Tempo and the next eight Disjoint.
            UInt64 Tempo = BR.ReadUInt64();
            UInt64 Disjoint = BR.ReadUInt64();

            while (Tempo == 0) {
                Data = Renderer.device.ImmediateContext.GetData(this.QDisjoint);
                Data.Read(buff, 0, (int)Data.Length);
                MS = new MemoryStream(buff);
                BR = new BinaryReader(MS);
                Tempo = BR.ReadUInt64();
                Disjoint = BR.ReadUInt64();
            }

            // The queries are released here, so this object's queries must not be used again.
            Free();

            // Divides tick counts by Tempo; for example, Front 3,000,000 over Tempo 1,000,000
            // gives 3.0.
            double ms1 = (double)Front / Tempo;
            double ms2 = (double)End / Tempo;

            return true;
            
            
        }

        public void Free (){
            this.QDisjoint.Dispose();
            this.QBegin.Dispose();
            this.QEnd.Dispose();
        }
    }
}
