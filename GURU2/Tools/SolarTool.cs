/*
 * Turns timed azimuth and power samples on two frequencies into smoothed traces, sun-crossing
 * detections and Direct3D11 vertex buffers. AddObservation queues each sample and schedules
 * ProcessObservations on the thread pool, where one worker at a time drains the queue under
 * SolarLock. Per frequency, a 35-sample window smooths the raw samples and a 50-entry ring keeps
 * the smoothed ones. A threshold state machine collects a high run; when it ends, the run's middle
 * gives DetectionAzimuth and, with a position set, PlatformHeading. Each smoothed sample also
 * appends a segment to a DataStream that is re-uploaded after every drain.
 */
using GURU2.Data;
using GURU2.Rendering;
using GURU2.Utilities;
using SlimDX;
using SlimDX.Direct3D11;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SD = System.Drawing;
using SW = System.Windows;
using sm = SlimDX;
using ST = System.Threading;
using Buffer = SlimDX.Direct3D11.Buffer;

namespace GURU2.Tools
{
    public class SolarTool : Tool
    {
        /// <summary>
        /// Single instance behind Get; the constructor is protected, so other code reaches the tool
        /// only through Get.
        /// </summary>
        private static SolarTool Instance = new SolarTool();
        public static new Tool Get()
        {
            return SolarTool.Instance;
        }

        /// <summary>
        /// The smoothing window holds SmoothingRadius * 2 + 1 = 35 raw samples per frequency.
        /// </summary>
        private const int SmoothingRadius = 17;
        /// <summary>
        /// Length of each frequency's ring of smoothed samples, and also the count a collected run
        /// must exceed before it is evaluated.
        /// </summary>
        private const int PulseWindow = 50;

        /// <summary>
        /// NegativeInfinity marks an unset position; detection computes a heading only once both
        /// are set, and UpdateSunPosition's range check rejects it.
        /// </summary>
        public double Latitude = Double.NegativeInfinity;
        public double Longitude = Double.NegativeInfinity;

        public float CenterAz = 180;
        public float HalfAzWindow = 180;
        public float MinPower = -60;
        public float MaxPower = 0;

        /// <summary>
        /// Compared directly with Power, which the smoothing treats as decibels; a sample at or
        /// above this counts as high.
        /// </summary>
        public float DetectionThreshold = 0.00f;
        /// <summary>
        /// Decibels by which a run's strongest sample must exceed DetectionThreshold before its
        /// azimuth is used.
        /// </summary>
        public float MinimumDetectionPeak = 0.5f;

        public DateTime DetectionTime;
        public double DetectionAzimuth;
        public double ExpectedAzimuth;
        public double AzimuthOffset;
        public double PlatformHeading;
        private ConcurrentQueue<SolarObservation> SolarObs = new ConcurrentQueue<SolarObservation>();
        /// <summary>
        /// Pool of spent SolarObservation objects, refilled from slots about to be overwritten and
        /// drawn on by AddObservation and the smoothing step.
        /// </summary>
        private ConcurrentBag<SolarObservation> SolarRecycle = new ConcurrentBag<SolarObservation>();
        /// <summary>
        /// Next slot to overwrite in each ring; right after a write it points at the oldest entry.
        /// </summary>
        private int[] ObservationCursor = new int[2];
        /// <summary>
        /// Latest smoothed sample per frequency; a reset does not clear it.
        /// </summary>
        private SolarObservation[] LastObservation = new SolarObservation[2];
        private SolarObservation[][] LastObservations = new SolarObservation[2][];

        private int[] SmoothingCursor = new int[2];
        private SolarObservation[][] SmoothingWindow = new SolarObservation[2][];
        /// <summary>
        /// Smoothed samples gathered while State is DETECTION, in arrival order.
        /// </summary>
        private List<SolarObservation> DetectionObs = new List<SolarObservation>();

        /// <summary>
        /// Per-frequency vertex data, two 16-byte vertices per smoothed sample, copied into
        /// CurrentScanBuffers after each drain.
        /// </summary>
        public DataStream[] CurrentScanStreams = new DataStream[2];
        public Buffer[] CurrentScanBuffers = new Buffer[2];
        public int[] CurrentScanVertexCounts = new int[2];
        /// <summary>
        /// Running sum of signed azimuth steps per frequency; once either exceeds 360, both
        /// frequencies are reset.
        /// </summary>
        public double[] CurrentScanRotations = new double[2];
        public bool ResetRequested = false;


        /// <summary>
        /// 1 while a worker drains the queue, 0 otherwise; switched with Interlocked so at most one
        /// worker runs.
        /// </summary>
        private int ThreadActive = 0;
        /// <summary>
        /// Held for the whole drain and buffer swap; it is public, so other code can lock on it
        /// too.
        /// </summary>
        public object SolarLock = new object();
        /// <summary>
        /// Raw power of the latest sample, set by AddObservation outside the lock; any non-zero
        /// frequency goes to LastPower1.
        /// </summary>
        public double LastPower0 = Double.NegativeInfinity;
        public double LastPower1 = Double.NegativeInfinity;
        public double SunAzimuth = Double.NegativeInfinity;
        public double SunElevation = Double.NegativeInfinity;
        public SolarToolStatus State = SolarToolStatus.UNSET;

        protected SolarTool() : base()
        {
            // Frequency is used directly as an index into these two-element arrays, so it must be
            // 0 or 1.
            this.LastObservations[0] = new SolarObservation[PulseWindow];
            this.LastObservations[1] = new SolarObservation[PulseWindow];

            this.SmoothingWindow[0] = new SolarObservation[SmoothingRadius * 2 + 1];
            this.SmoothingWindow[1] = new SolarObservation[SmoothingRadius * 2 + 1];

            // Each stream holds 32,000,000 bytes: 2,000,000 vertices of 16 bytes, or 1,000,000
            // smoothed samples at two vertices each.
            this.CurrentScanStreams[0] = new DataStream(32000000, true, true);
            this.CurrentScanStreams[1] = new DataStream(32000000, true, true);
        }

        /// <summary>
        /// Reuses a pooled object when one is available, queues it and schedules a worker; all
        /// smoothing and detection happen in the worker, not here.
        /// </summary>
        public void AddObservation(DateTime Time, byte Frequency, float Azimuth, float Power)
        {
            SolarObservation old = null;
            if (!SolarRecycle.TryTake(out old))
            {
                old = new SolarObservation(Time, Frequency, Azimuth, Power);
            }
            else
            {
                old.Time = Time;
                old.Frequency = Frequency;
                old.Azimuth = Azimuth;
                old.Power = Power;
            }
            SolarObs.Enqueue(old);
            // One work item per sample; items that find a worker running return at once, and that
            // worker's loop picks up their samples.
            ThreadPool.QueueUserWorkItem(ProcessObservations);
            if (Frequency == 0) LastPower0 = Power;
            else LastPower1 = Power;
        }
        /// <summary>
        /// For each queued sample: smooth it, store the result in the ring, check for a reset, step
        /// the state machine and append a segment; after the loop, rebuild both vertex buffers.
        /// </summary>
        private void ProcessObservations(object StateInfo)
        {
            // A concurrent call sees 1 and leaves without touching shared state.
            int ThreadState = Interlocked.CompareExchange(ref ThreadActive, 1, 0);
            if (ThreadState == 1) return;

            lock (SolarLock)
            {
                while (SolarObs.Count > 0)
                {
                    SolarObservation observation;
                    if (SolarObs.TryDequeue(out observation))
                    {
                        // Slots about to be overwritten go back to the pool; a ring entry is
                        // pooled only if DetectionObs no longer holds it.
                        if (SmoothingWindow[observation.Frequency][SmoothingCursor[observation.Frequency]] != null)
                            SolarRecycle.Add(SmoothingWindow[observation.Frequency][SmoothingCursor[observation.Frequency]]);
                        if (LastObservations[observation.Frequency][ObservationCursor[observation.Frequency]] != null && !DetectionObs.Contains(LastObservations[observation.Frequency][ObservationCursor[observation.Frequency]]))
                            SolarRecycle.Add(LastObservations[observation.Frequency][ObservationCursor[observation.Frequency]]);

                        SmoothingWindow[observation.Frequency][SmoothingCursor[observation.Frequency]++] = observation;
                        if (SmoothingCursor[observation.Frequency] == SmoothingRadius * 2 + 1) SmoothingCursor[observation.Frequency] = 0;

                        SolarObservation o = observation;
                        // From here observation means the smoothed output; it stays null until the
                        // window is full.
                        observation = null;

                        // Smoothing starts only once all 35 slots are filled, so from the 35th
                        // sample per frequency after startup or a reset.
                        if (SmoothingWindow[o.Frequency].Where(x => x == null).Count() == 0)
                        {
                            // Takes the entry SmoothingRadius slots behind the cursor, wrapping by
                            // adding 35: cursor 20 gives index 3, cursor 5 gives 5 - 17 + 35 = 23.
                            // Its Time stamps the smoothed sample.
                            SolarObservation outOldest = SmoothingWindow[o.Frequency][
                                SmoothingCursor[o.Frequency] >= SmoothingRadius ?
                                SmoothingCursor[o.Frequency] - SmoothingRadius :
                                SmoothingCursor[o.Frequency] - SmoothingRadius + SmoothingRadius * 2 + 1
                            ];

                            if (!SolarRecycle.TryTake(out observation))
                            {
                                // Power is averaged in linear units and turned back into decibels:
                                // 35 samples at -20 dB average 0.01 and give -20 dB; a linear
                                // average of 0.55 gives about -2.6 dB.
                                observation = new SolarObservation(outOldest.Time, o.Frequency,
                                    AngleMath.AverageAngles(SmoothingWindow[o.Frequency].Select(x => x.Azimuth)),
                                    (float)(10 * Math.Log10(SmoothingWindow[o.Frequency].Select(x => Math.Pow(10.0, x.Power / 10)).Sum() / (SmoothingRadius * 2 + 1))));
                            }
                            else
                            {
                                observation.Time = outOldest.Time;
                                observation.Frequency = o.Frequency;
                                observation.Azimuth = outOldest.Azimuth;
                                observation.Power = (float)(10 * Math.Log10(SmoothingWindow[o.Frequency].Select(x => Math.Pow(10.0, x.Power / 10)).Sum() / (SmoothingRadius * 2 + 1)));
                            }
                        }

                        SolarObservation o1 = null;
                        if (observation != null)
                        {
                            // Store the smoothed sample in the ring and as the latest for its
                            // frequency, then wrap the cursor at 50.
                            LastObservations[observation.Frequency][ObservationCursor[observation.Frequency]++] = observation;
                            LastObservation[observation.Frequency] = observation;
                            if (ObservationCursor[observation.Frequency] == PulseWindow) ObservationCursor[observation.Frequency] = 0;


                            // After the advance the cursor slot holds the oldest ring entry, which
                            // is non-null only once 50 smoothed samples are stored.
                            o1 = LastObservations[observation.Frequency][ObservationCursor[observation.Frequency]];
                        }

                        if (observation != null && o1 != null)
                        {
                            SolarObservation o2 = null;
                            // The newest sample sits at cursor - 1, so cursor - 2 is the one
                            // before it; cursor 0 gives 48.
                            int o2Cursor = ObservationCursor[observation.Frequency] - 2;
                            if (o2Cursor < 0) o2Cursor += PulseWindow;
                            o2 = LastObservations[observation.Frequency][o2Cursor];

                            double scanAzDiff = AngleMath.GetClockwiseAzimuthalSeparation(o1.Azimuth, observation.Azimuth);
                            // Seconds spanned by the 50-entry ring; a span over 5 seconds starts a
                            // new scan.
                            double timeDiff = (observation.Time - o1.Time).TotalSeconds;
                            double udAzDiff = AngleMath.GetSignedAzimuthalSeparation(o2.Azimuth, observation.Azimuth);
                            // Clears rings, windows, cursors, stream positions, vertex counts and
                            // rotation sums for both frequencies; the current sample is still
                            // processed and drawn below.
                            if (timeDiff > 5 || CurrentScanRotations[observation.Frequency] > 360 || this.ResetRequested)
                            {
                                this.LastObservations[0] = this.LastObservations[0].Select(x => (SolarObservation)null).ToArray();
                                this.SmoothingWindow[0] = this.SmoothingWindow[0].Select(x => (SolarObservation)null).ToArray();
                                this.ObservationCursor[0] = 0;
                                this.SmoothingCursor[0] = 0;
                                this.CurrentScanStreams[0].Position = 0;
                                this.CurrentScanVertexCounts[0] = 0;
                                this.CurrentScanRotations[0] = 0;

                                this.LastObservations[1] = this.LastObservations[1].Select(x => (SolarObservation)null).ToArray();
                                this.SmoothingWindow[1] = this.SmoothingWindow[1].Select(x => (SolarObservation)null).ToArray();
                                this.ObservationCursor[1] = 0;
                                this.SmoothingCursor[1] = 0;
                                this.CurrentScanStreams[1].Position = 0;
                                this.CurrentScanVertexCounts[1] = 0;
                                this.CurrentScanRotations[1] = 0;

                                this.ResetRequested = false;
                                // The next step then chooses AWAITING__LOW or AWAITING__HIGH from
                                // the current level.
                                this.State = SolarToolStatus.UNSET;
                            }

                            // Frequency * -1 + 1 maps 0 to 1 and 1 to 0, picking the other
                            // frequency's latest sample; either frequency at or above the
                            // threshold counts as high.
                            SolarObservation someObs = LastObservation[observation.Frequency * -1 + 1];
                            bool passesThreshold = LastObservation[observation.Frequency].Power >= this.DetectionThreshold;
                            if (someObs != null) passesThreshold |= someObs.Power >= this.DetectionThreshold;

                            // A run already high at start is skipped (AWAITING__LOW) until power
                            // drops; from AWAITING__HIGH a high step starts collecting in
                            // DETECTION, and the next low step ends it.
                            if (State == SolarToolStatus.UNSET)
                            {
                                if (passesThreshold) State = SolarToolStatus.AWAITING__LOW;
                                else State = SolarToolStatus.AWAITING__HIGH;
                            }

                            if (State == SolarToolStatus.AWAITING__LOW && !passesThreshold)
                            {
                                State = SolarToolStatus.AWAITING__HIGH;
                            }

                            if (State == SolarToolStatus.AWAITING__HIGH & passesThreshold)
                            {
                                // Before a new run, earlier collected samples no longer in their
                                // frequency's ring are pooled and the list is cleared.
                                if (DetectionObs.Count > 0) DetectionObs.Where(x => !LastObservations[x.Frequency].Contains(x)).ToList().ForEach(x => SolarRecycle.Add(x));
                                DetectionObs.Clear();
                                State = SolarToolStatus.DETECTION;
                            }

                            if (State == SolarToolStatus.DETECTION && !passesThreshold)
                            {
                                State = SolarToolStatus.AWAITING__HIGH;
                                // Runs of 50 samples or fewer produce no detection.
                                if (DetectionObs.Count > PulseWindow)
                                {

                                    float maxPower = DetectionObs.Select(x => x.Power).Max();

                                    if (maxPower - DetectionThreshold > MinimumDetectionPeak)
                                    {
                                        // thresh2 lies halfway, in linear power, between the
                                        // threshold and the threshold plus the peak: with 0 and
                                        // 0.5 dB, thresh = 1, 10^0.05 ≈ 1.122, so thresh2 ≈ 1.061.
                                        double thresh = Math.Pow(10, DetectionThreshold / 10);
                                        double thresh2 = (Math.Pow(10,
                                            (DetectionThreshold + MinimumDetectionPeak) / 10) - thresh)
                                            * 0.5 + thresh;

                                        double[] linear = DetectionObs.Select(x => Math.Pow(10, x.Power / 10)).ToArray();

                                        bool hasPeak = true;
                                        if (hasPeak)
                                        {
                                            int risingEdge = -1;
                                            int fallingEdge = -1;
                                            // Rising edge: first index where it and its
                                            // predecessor both exceed thresh2, so one stray sample
                                            // above thresh2 is not enough.
                                            for (int i = 1; i < DetectionObs.Count; i++)
                                            {
                                                if (linear[i - 1] > thresh2 && linear[i] > thresh2)
                                                {
                                                    risingEdge = i;
                                                    break;
                                                }
                                            }
                                            // Falling edge: scanning from the end, last index
                                            // where it and its successor both exceed thresh2.
                                            for (int i = DetectionObs.Count - 2; i >= 0; i--)
                                            {
                                                if (linear[i + 1] > thresh2 && linear[i] > thresh2)
                                                {
                                                    fallingEdge = i;
                                                    break;
                                                }
                                            }

                                            if (risingEdge > -1 && fallingEdge > -1)
                                            {
                                                // Midpoint of the two edges with integer division:
                                                // edges 10 and 31 give 10 + 21 / 2 = 20.
                                                int detCursor = risingEdge + (fallingEdge - risingEdge) / 2;
                                                double az = AngleMath.BoundAngle(DetectionObs[detCursor].Azimuth);
                                                DateTime dt = DetectionObs[detCursor].Time;
                                                this.DetectionAzimuth = az;
                                                this.DetectionTime = dt;
                                                // The offset is the sun azimuth computed for the
                                                // detection time minus the detected azimuth; the
                                                // heading is that offset plus 360, passed through
                                                // AngleMath.BoundAngle.
                                                if (!Double.IsNegativeInfinity(this.Latitude) && !Double.IsNegativeInfinity(this.Longitude))
                                                {
                                                    double[] sunLoc = GURU.Core.GIS.SunPosition.CalculateSunPosition(dt, this.Latitude, this.Longitude);
                                                    this.ExpectedAzimuth = sunLoc[0];
                                                    this.AzimuthOffset = this.ExpectedAzimuth - this.DetectionAzimuth;
                                                    this.PlatformHeading = AngleMath.BoundAngle(360 + this.AzimuthOffset);
                                                }
                                            }

                                        }
                                    }
                                }
                            }

                            // Collection runs after the transitions, so the high step that entered
                            // DETECTION is stored first and the low step that left it is not
                            // stored.
                            if (State == SolarToolStatus.DETECTION) DetectionObs.Add(observation);

                            // Each step writes two vertices of int 0, int frequency, float azimuth
                            // and float power: the previous smoothed sample o2 and the new one,
                            // forming one segment.
                            CurrentScanStreams[observation.Frequency].Write(0);
                            CurrentScanStreams[observation.Frequency].Write((int)o2.Frequency);
                            CurrentScanStreams[observation.Frequency].Write(o2.Azimuth);
                            CurrentScanStreams[observation.Frequency].Write(o2.Power);

                            CurrentScanStreams[observation.Frequency].Write(0);
                            CurrentScanStreams[observation.Frequency].Write((int)observation.Frequency);
                            CurrentScanStreams[observation.Frequency].Write(observation.Azimuth);
                            CurrentScanStreams[observation.Frequency].Write(observation.Power);

                            // Capped at 32,000,000 / 16 = 2,000,000 vertices, so once the stream
                            // has wrapped the count covers the whole stream.
                            CurrentScanVertexCounts[observation.Frequency] = (int)Math.Min(CurrentScanVertexCounts[observation.Frequency] + 2,
                                CurrentScanStreams[observation.Frequency].Length / (sizeof(int) + sizeof(int) + sizeof(float) + sizeof(float)));

                            CurrentScanRotations[observation.Frequency] += udAzDiff;

                            // Each step writes 32 bytes and 32,000,000 is a multiple of 32, so the
                            // position reaches Length exactly and wraps to 0, overwriting the
                            // oldest segments.
                            if (CurrentScanStreams[observation.Frequency].Position == CurrentScanStreams[observation.Frequency].Length)
                            {
                                CurrentScanStreams[observation.Frequency].Position = 0;
                            }
                        }
                    }
                }

                // Rewinds to copy from offset 0, sizes the buffer to the counted vertices with a
                // 16-byte stride, then restores the position so later writes continue where they
                // stopped.
                Buffer newBuff1 = null;
                if (this.CurrentScanVertexCounts[0] > 0)
                {
                    long oldPos1 = this.CurrentScanStreams[0].Position;
                    this.CurrentScanStreams[0].Position = 0;
                    newBuff1 = new Buffer(GURU2.Rendering.Renderer.device,
                                                this.CurrentScanStreams[0],
                                                new BufferDescription(this.CurrentScanVertexCounts[0] * (sizeof(int) + sizeof(int) + sizeof(float) + sizeof(float)),
                                                    ResourceUsage.Default,
                                                    BindFlags.VertexBuffer,
                                                    CpuAccessFlags.None,
                                                    ResourceOptionFlags.None,
                                                    (sizeof(int) + sizeof(int) + sizeof(float) + sizeof(float))));

                    this.CurrentScanStreams[0].Position = oldPos1;
                }
                // Frequency 1 is uploaded the same way; a frequency with no vertices gets a null
                // buffer.
                Buffer newBuff2 = null;
                if (this.CurrentScanVertexCounts[1] > 0)
                {
                    long oldPos2 = this.CurrentScanStreams[1].Position;
                    this.CurrentScanStreams[1].Position = 0;
                    newBuff2 = new Buffer(GURU2.Rendering.Renderer.device,
                                                this.CurrentScanStreams[1],
                                                new BufferDescription(this.CurrentScanVertexCounts[1] * (sizeof(int) + sizeof(int) + sizeof(float) + sizeof(float)),
                                                    ResourceUsage.Default,
                                                    BindFlags.VertexBuffer,
                                                    CpuAccessFlags.None,
                                                    ResourceOptionFlags.None,
                                                    (sizeof(int) + sizeof(int) + sizeof(float) + sizeof(float))));

                    this.CurrentScanStreams[1].Position = oldPos2;
                }

                // New buffers are published before the old ones are disposed, all while SolarLock
                // is still held.
                Buffer toDispose1 = this.CurrentScanBuffers[0];
                Buffer toDispose2 = this.CurrentScanBuffers[1];
                this.CurrentScanBuffers[0] = newBuff1;
                this.CurrentScanBuffers[1] = newBuff2;
                if (toDispose1 != null) toDispose1.Dispose();
                if (toDispose2 != null) toDispose2.Dispose();
            }

            // Cleared after the lock is released, so a later work item can become the worker.
            Interlocked.Exchange(ref ThreadActive, 0);
        }
        /// <summary>
        /// Uses the first two elements of CalculateSunPosition when latitude lies strictly within
        /// ±90, longitude within ±180 and the year is after 2000; otherwise both values become
        /// NegativeInfinity, as they do for an unset position.
        /// </summary>
        public void UpdateSunPosition(DateTime dt)
        {
            if (this.Latitude < 90 && this.Latitude > -90 && this.Longitude < 180 && this.Longitude > -180 && dt.Year > 2000)
            {
                double[] sunLoc = GURU.Core.GIS.SunPosition.CalculateSunPosition(dt, this.Latitude, this.Longitude);
                this.SunAzimuth = sunLoc[0];
                this.SunElevation = sunLoc[1];
            }
            else
            {
                this.SunAzimuth = Double.NegativeInfinity;
                this.SunElevation = Double.NegativeInfinity;
            }
        }

        /// <summary>
        /// Tool callbacks are empty and every input hook returns false; this tool is used through
        /// AddObservation and its public fields.
        /// </summary>
        public override void OnSelect() { }
        public override void OnChangeTab(int NewTab, string Tab) { }
        public override void OnChangeDataset(DataBinding db, Dataset ds) { }

        public override void DrawOverlay(RenderSurface RenderSurface) { }
        public override bool SuppressDrag() { return false; }
        public override bool SuppressMouseWheel() { return false; }
        public override bool MouseDown() { return false; }
        public override bool MouseUp() { return false; }
        public override bool MouseMove(RenderSurface RenderSurface) { return false; }
        public override bool MouseWheel() { return false; }
        public override bool MouseEnter(RenderSurface RenderSurface) { return false; }
        public override bool MouseLeave(RenderSurface RenderSurface) { return false; }
        public override bool KeyDown() { return false; }
        public override bool KeyUp() { return false; }
    }
}
