/*
 * Builds, and keeps updating, one radar volume from a NEXRAD file that is still growing. The
 * constructor and UpdateFile each decode the messages available so far and pass them to
 * ParseMessages. ParseMessages drops sequence numbers it has already seen and groups messages into
 * per-sweep lists. ProcessMessage31 and ProcessMessage1 then rebuild Cuts from every complete
 * sweep, georeferencing only sweeps not yet cached in Sweeps, and publish a RadarVolume to the
 * LiveDataSeries. The owning processor's Volumes list supplies velocity sweeps from the preceding
 * volume.
 */
using GURU2.Data.DataSources;
using GURU2.Data.Metadata;
using GURU2.Events;
using GURU2.Utilities;
using Microsoft.Research.Science.Data;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;

namespace GURU2.Data.Ingestion
{
    public class NEXRADLiveVolume{
        /// <summary>
        /// Two averaged elevations closer than this share a cut or a layer; for example, 0.5 and
        /// 0.52 match, while 0.5 and 0.9 do not.
        /// </summary>
        private const float ElevationEquivalence = 0.0625f;

        #region Data Variables
        public NEXRADMessageProcessor Processor;

        public DataFile File;
        public LiveDataSeries DataSeries;

        /// <summary>
        /// Sequence numbers seen across all parses. The list is kept between calls so that messages
        /// re-read after an update are skipped.
        /// </summary>
        public List<ushort> AllSeqn;

        /// <summary>
        /// One inner list per sweep, in arrival order. The last list may still be incomplete and is
        /// extended by the next parse.
        /// </summary>
        public List<List<Message31>> SweepDataMessages;
        public List<List<Message1>> SweepLegacyDataMessages;

        /// <summary>
        /// Georeferenced output per complete sweep, in the order complete sweeps were found. A
        /// position below Sweeps.Count is reused rather than rebuilt.
        /// </summary>
        public List<List<GeoreferencedPPI>> Sweeps;
        public List<Cut> Cuts;
        public RadarVolume Volume;

        /// <summary>
        /// Offset in the compressed stream reached so far, where UpdateFile resumes.
        /// </summary>
        private long LastCompressedPosition;
        private bool SeqnInitialized = false;
        private ushort LastSeqn = 0;
        /// <summary>
        /// Coverage pattern of the most recent data message, handed to every Cut.
        /// </summary>
        private int VCP = 0;
        #endregion

        #region Constructors
        public NEXRADLiveVolume(LiveDataSeries lds, DataFile df, NEXRADMessageProcessor nmp){
            File = df;
            DataSeries = lds;

            Processor = nmp;

            AllSeqn = new List<ushort>();

            SweepDataMessages = new List<List<Message31>>();
            SweepLegacyDataMessages = new List<List<Message1>>();
            Sweeps = new List<List<GeoreferencedPPI>>();
            Cuts = new List<Cut>();

            NEXRADVolume nv = new NEXRADVolume(df, true);
            LastCompressedPosition = df.LastCompressedPosition;

            ParseMessages(nv);
        }
        #endregion

        #region File Handling
        public void UpdateFile(DataFile df){
            // A fresh decompressed stream plus the saved compressed offset make decoding resume
            // where the previous parse stopped.
            df.DecompressedStream = new System.IO.MemoryStream();
            df.CompressedStream.Position = LastCompressedPosition;
            df.CompleteDecompress();
            NEXRADVolume nv = new NEXRADVolume(df, false);
            LastCompressedPosition = df.LastCompressedPosition;

            ParseMessages(nv);
        }

        public void ParseMessages(NEXRADVolume nv) {
            bool SeqnAvailable = true;
            // If every message has sequence number 0, the numbers carry nothing and duplicate
            // filtering is off for this batch.
            if (nv.Messages.Select(x => (int)x.SequenceNumber).ToList().Sum() == 0){
                SeqnAvailable = false;
            }
            #region Presort Into Sweeps
            int LastSweepNumber = 0;
            for (int i = 0; i < nv.Messages.Count; i++){
                NEXRADMessage nm = nv.Messages[i];
                if (SeqnAvailable) {
                    // A sequence number seen in this batch or any earlier one skips the message,
                    // so overlapping reads add nothing twice.
                    if (!AllSeqn.Contains(nm.SequenceNumber)) {
                        AllSeqn.Add(nm.SequenceNumber);
                    } else continue;
                }

                if (nm.MessageType == 31) { //Data Messages
                    Message31 cast = (nm as Message31);
                    VCP = cast.VolumeCoveragePattern;
                    int SweepNumber = cast.SweepNumber;
                    int SweepIndex = SweepNumber - 1;

                    // A sweep-start flag opens a new list and other messages join the newest one.
                    // The first data message parsed must therefore be a sweep start, or Last()
                    // throws on the empty list.
                    if (cast.isSweepStart()) SweepDataMessages.Add(new List<Message31>());
                    SweepDataMessages.Last().Add(cast);
                    LastSweepNumber = cast.SweepNumber;

                } else if (nm.MessageType == 1) { // Legacy Messages
                    Message1 cast = (nm as Message1);
                    VCP = cast.VolumeCoveragePattern;
                    int SweepNumber = cast.SweepNumber;
                    int SweepIndex = SweepNumber - 1;

                    if (cast.isSweepStart()) SweepLegacyDataMessages.Add(new List<Message1>());
                    SweepLegacyDataMessages.Last().Add(cast);
                    LastSweepNumber = cast.SweepNumber;
                }
            }
            #endregion

            // Both paths run when a batch holds both message types, and each one rebuilds Cuts
            // from scratch.
            if (SweepDataMessages != null && SweepDataMessages.Count > 0)   ProcessMessage31();
            if (SweepLegacyDataMessages != null && SweepLegacyDataMessages.Count > 0) ProcessMessage1();
        }

        /// <summary>
        /// Legacy counterpart of ProcessMessage31 with the same grouping and velocity borrowing. It
        /// georeferences with the Radar looked up by the poller's sensor name and sends no load
        /// events.
        /// </summary>
        public void ProcessMessage1() {
            #region Sweep Identification
            List<int> SweepIndices = new List<int>();
            List<double> SweepAngles = new List<double>(); ;
            for (int i = 0; i < SweepLegacyDataMessages.Count; i++) {
                // Only sweeps whose first message starts a sweep or volume and whose last message
                // ends one are used. A sweep still being received waits for a later update.
                if (SweepLegacyDataMessages[i].Count > 0 && (SweepLegacyDataMessages[i].First().isVolumeStart() || SweepLegacyDataMessages[i].First().isSweepStart()) && (SweepLegacyDataMessages[i].Last().isVolumeEnd() || SweepLegacyDataMessages[i].Last().isSweepEnd())) {
                    SweepIndices.Add(i);
                    double angle = AngleMath.AverageAngles(SweepLegacyDataMessages[i].Select(x => x.ElevationAngle));
                    SweepAngles.Add(angle);
                }
            }

            if (SweepIndices.Count == 0) return;


            int CutIndex = -1;
            double LastAngle = Double.NegativeInfinity;
            List<List<int>> CSILs = new List<List<int>>();
            // Consecutive complete sweeps whose angles differ by at most ElevationEquivalence form
            // one cut. For example, angles 0.5, 0.52, 0.9, 0.5 give cuts {0,1}, {2}, {3}: the
            // second 0.5 starts a new cut because each sweep is compared only with the one before
            // it.
            for (int i = 0; i < SweepIndices.Count; i++) {
                double angle = SweepAngles[i];
                if (Math.Abs(angle - LastAngle) > ElevationEquivalence) {
                    CSILs.Add(new List<int>());
                    CutIndex++;
                }
                CSILs[CutIndex].Add(i);
                LastAngle = angle;
            }

            // FinalAngles drops any later cut angle within ElevationEquivalence of an earlier one,
            // and d-- rechecks the element that shifts into the freed slot. In the example, cut
            // angles near 0.51, 0.9 and 0.5 reduce to two layers, so the third cut is placed in
            // the layer of the first.
            List<double> CutAngles = CSILs.Select(CSIL => AngleMath.AverageAngles(CSIL.Select(CSI => SweepAngles[CSI]))).ToList();
            List<double> FinalAngles = CutAngles.ToList();
            for (int f = 0; f < FinalAngles.Count; f++){
                for (int d = f+1; d < FinalAngles.Count; d++){
                    if (Math.Abs(FinalAngles[f]-FinalAngles[d]) < ElevationEquivalence){
                        FinalAngles.RemoveAt(d);
                        d--;
                    }
                }
            }

            Cuts = new List<Cut>();

            for (int i = 0; i < CSILs.Count; i++){
                List<int> swIndices = CSILs[i];

                bool update = false;
                List<Sweep> sweeps = new List<Sweep>();
                for (int ii = 0; ii < swIndices.Count; ii++){
                    // index is a position among complete sweeps, and its messages are reached
                    // through SweepIndices[index]. Sweeps is filled in that same ascending order,
                    // so positions below its count reuse cached PPIs.
                    int index = swIndices[ii];
                    if (index < Sweeps.Count) {
                        sweeps = sweeps.Concat<Sweep>(Sweeps[index]).ToList();
                    } else {
                        Radar r = RadarIndex.getRadar(DataSeries.Poller.SensorName);
                        List<GeoreferencedPPI> gps = GeoreferencedPPI.FromNEXRAD(DataSeries, r, SweepLegacyDataMessages[SweepIndices[index]], SweepAngles[index])
                            .Select(x => x as GeoreferencedPPI).ToList();
                        if (gps.Count > 0){
                            Sweeps.Add(gps);
                            sweeps = sweeps.Concat<Sweep>(gps).ToList();
                            update = true;
                        } else throw new Exception("Messages produced no sweeps.");
                    }
                }

                int FinalIndex = FinalAngles.GetClosestIndex(CutAngles[i]);
                Cut c = new Cut(sweeps, i, FinalIndex, VCP);
                Cuts.Add(c);
                // A cut without A_VEL borrows one sweep. It takes the last sweep of the previous
                // cut at the same layer in this volume, or failing that, the last sweep of the
                // newest A_VEL cut at that layer in the preceding entry of Processor.Volumes.
                // samecuts includes c itself, so Count - 2 is the earlier cut.
                if (!c.GetAllProducts().Contains("A_VEL")){
                    List<Cut> samecuts = Cuts.Where(x => x.LayerIndex == c.LayerIndex).ToList();

                    if (samecuts.Count > 1){
                        c.Sweeps.Add(samecuts[samecuts.Count - 2].Sweeps.Last());
                    } else{
                        int index = Processor.Volumes.IndexOf(this) - 1;
                        if (index >= 0 && Processor.Volumes[index].Volume != null){
                            RadarVolume rv = Processor.Volumes[index].Volume;
                            samecuts = rv.Cuts.Where(x => x.LayerIndex == c.LayerIndex && x.GetAllProducts().Contains("A_VEL")).ToList();
                            if (samecuts.Count > 0) {
                                c.Sweeps.Add(samecuts.Last().Sweeps.Last());
                            }
                        }
                    }
                }
                // Publishing after each cut that needed new georeferencing lets consumers see a
                // partial volume while later cuts are still being built.
                if (update) {
                    RadarVolume rv = RadarVolume.FromNEXRADCuts(Cuts, FinalAngles);
                    Volume = rv;
                    DataSeries.AddOrUpdateDataset(rv);
                }
            }
            // This publish runs even when every sweep came from the cache, so each call that gets
            // here replaces the earlier cut list.
            RadarVolume nvol = RadarVolume.FromNEXRADCuts(Cuts, FinalAngles);
            Volume = nvol;

            DataSeries.AddOrUpdateDataset(nvol);
            #endregion
        }

        /// <summary>
        /// Same cut and layer assignment as ProcessMessage1, applied to type-31 messages. It also
        /// raises a SweepLoadedEvent for each newly built PPI and a RadarVolumeLoadedEvent when the
        /// newest message ends the volume.
        /// </summary>
        public void ProcessMessage31() {
            #region Sweep Identification
            List<int> SweepIndices = new List<int>();
            List<double> SweepAngles = new List<double>(); ;
            for (int i = 0; i < SweepDataMessages.Count; i++) {
                if (SweepDataMessages[i].Count > 0 && (SweepDataMessages[i].First().isVolumeStart() || SweepDataMessages[i].First().isSweepStart()) && (SweepDataMessages[i].Last().isVolumeEnd() || SweepDataMessages[i].Last().isSweepEnd())) {
                    SweepIndices.Add(i);
                    double angle = AngleMath.AverageAngles(SweepDataMessages[i].Select(x => x.Elevation));
                    SweepAngles.Add(angle);
                }
            }

            // With no complete sweep yet, Cuts and Volume keep their earlier values.
            if (SweepIndices.Count == 0) return;

            int CutIndex = -1;
            double LastAngle = Double.NegativeInfinity;
            List<List<int>> CSILs = new List<List<int>>();
            for (int i = 0; i < SweepIndices.Count; i++) {
                double angle = SweepAngles[i];
                if (Math.Abs(angle - LastAngle) > ElevationEquivalence) {
                    CSILs.Add(new List<int>());
                    CutIndex++;
                }
                CSILs[CutIndex].Add(i);
                LastAngle = angle;
            }

            List<double> CutAngles = CSILs.Select(CSIL => AngleMath.AverageAngles(CSIL.Select(CSI => SweepAngles[CSI]))).ToList();
            List<double> FinalAngles = CutAngles.ToList();
            for (int f = 0; f < FinalAngles.Count; f++) {
                for (int d = f + 1; d < FinalAngles.Count; d++) {
                    if (Math.Abs(FinalAngles[f] - FinalAngles[d]) < ElevationEquivalence) {
                        FinalAngles.RemoveAt(d);
                        d--;
                    }
                }
            }

            double TopAngle = FinalAngles.Min();

            Cuts = new List<Cut>();

            for (int i = 0; i < CSILs.Count; i++) {
                List<int> swIndices = CSILs[i];
                bool update = false;
                List<Sweep> sweeps = new List<Sweep>();
                for (int ii = 0; ii < swIndices.Count; ii++) {
                    int index = swIndices[ii];
                    if (index < Sweeps.Count) {
                        sweeps = sweeps.Concat<Sweep>(Sweeps[index]).ToList();
                    } else {
                        List<GeoreferencedPPI> gps = GeoreferencedPPI.FromNEXRAD(DataSeries, SweepDataMessages[SweepIndices[index]], SweepAngles[index], Double.PositiveInfinity)
                            .Select(x => x as GeoreferencedPPI).ToList();
                        if (gps.Count > 0) {
                            // Events go out only for newly georeferenced PPIs, so cached sweeps
                            // are not announced again.
                            gps.ForEach(x => Dispatcher.SendEvent(new SweepLoadedEvent(DataSeries, x)));
                            Sweeps.Add(gps);
                            sweeps = sweeps.Concat<Sweep>(gps).ToList();
                            update = true;
                        } else throw new Exception("Messages produced no sweeps.");
                    }
                }

                int FinalIndex = FinalAngles.GetClosestIndex(CutAngles[i]);
                Cut c = new Cut(sweeps, i, FinalIndex, VCP);
                Cuts.Add(c);


                if (!c.GetAllProducts().Contains("A_VEL")) {
                    List<Cut> samecuts = Cuts.Where(x => x.LayerIndex == c.LayerIndex).ToList();

                    if (samecuts.Count > 1) {
                        c.Sweeps.Add(samecuts[samecuts.Count - 2].Sweeps.Last());
                    } else {
                        int index = Processor.Volumes.IndexOf(this) - 1;
                        if (index >= 0 && Processor.Volumes[index].Volume != null) {
                            RadarVolume rv = Processor.Volumes[index].Volume;
                            samecuts = rv.Cuts.Where(x => x.LayerIndex == c.LayerIndex && x.GetAllProducts().Contains("A_VEL")).ToList();
                            if (samecuts.Count > 0) {
                                c.Sweeps.Add(samecuts.Last().Sweeps.Last());
                            }
                        }
                    }

                }

                if (update) {
                    RadarVolume rv = RadarVolume.FromNEXRADCuts(Cuts, FinalAngles);
                    Volume = rv;
                    DataSeries.AddOrUpdateDataset(rv);
                }
            }
            RadarVolume nvol = RadarVolume.FromNEXRADCuts(Cuts, FinalAngles);
            Volume = nvol;
            DataSeries.AddOrUpdateDataset(nvol);
            // Looks at the newest message list. While that message stays last, later calls that
            // reach here raise the event again.
            if (SweepDataMessages.Last().Last().isVolumeEnd()) Dispatcher.SendEvent(new RadarVolumeLoadedEvent(DataSeries, Volume));
            #endregion
        }
        #endregion
    }
}
