/*
 * Holds a radar volume as sweeps grouped into cuts, with every cut filed under one fixed elevation
 * angle, and builds such volumes from NEXRAD, CF/Radial, ODIM, Sigmet RAW and UF files, from live
 * sweep lists, from a single sweep and by merging volumes. The factories first collect sweeps into
 * Cut objects and a list of fixed angles. They then hand both to FromCuts or FromNEXRADCuts, which
 * sort the cuts, number them through IndexSweeps or NEXRADIndexSweeps, and bucket them into
 * CutsByAngle. Navigation by time walks Cuts through each cut's Index, and navigation by level
 * walks CutsByAngle through LayerIndex and IndexWithinLayer, so these four must stay consistent.
 * The NEXRAD loader republishes a growing volume to the data series as each cut finishes and
 * reports progress through Dispatcher events.
 */
using GURU2.Data.DataSources;
using GURU2.Data.Metadata;
using GURU2.Events;
using GURU2.GIS;
using GURU2.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GURU2.Data {
    /// <summary>
    /// Cuts and CutsByAngle are rebuilt together by the factory methods; code that edits Cuts
    /// directly must rerun an indexing method and rebuild the buckets, or the navigation overrides
    /// will index stale positions.
    /// </summary>
    public class RadarVolume : Dataset {
        /// <summary>
        /// Distinct elevation angles that define the layers. Position j here is bucket j of
        /// CutsByAngle and is the LayerIndex that Statistics.GetClosestIndex gives to cuts near
        /// this angle. It is ascending only where a factory sorts it, as FromMerger does.
        /// </summary>
        public List<double> FixedAngles = new List<double>();
        /// <summary>
        /// Flat list of every sweep from every cut. GetStartTime and GetEndTime read its first and
        /// last entries, and the memory totals and Dispose walk it.
        /// </summary>
        public List<Sweep> Sweeps = new List<Sweep>();
        /// <summary>
        /// After indexing, a cut's position in this list equals its Index, which is what
        /// HasLayerNextByTime and HasLayerPreviousByTime step through.
        /// </summary>
        public List<Cut> Cuts = new List<Cut>();
        /// <summary>
        /// One bucket per FixedAngles entry; each bucket holds its cuts in Cuts order, and a cut's
        /// position inside its bucket is stored as IndexWithinLayer.
        /// </summary>
        public List<List<Cut>> CutsByAngle = new List<List<Cut>>();

        /// <summary>
        /// Message 1 radials of a tilt that did not finish its sweep, split by StoreOrphanRays into
        /// runs of equal SweepNumber.
        /// </summary>
        public List<List<Message1>> OrphanMessage1 = new List<List<Message1>>();
        /// <summary>
        /// Message 31 counterpart of OrphanMessage1, filled by the Message31 overload of
        /// StoreOrphanRays.
        /// </summary>
        public List<List<Message31>> OrphanMessage31 = new List<List<Message31>>();
        /// <summary>
        /// Extra sweeps whose product lists GetProducts appends to those of whatever layer group is
        /// asked about.
        /// </summary>
        public List<Sweep> AnalysisSweeps = new List<Sweep>();

        /// <summary>
        /// -1 until a NEXRAD load copies the volume coverage pattern number from the first message.
        /// </summary>
        public int VCP = -1;

        public RadarVolume() : base() {
            Type = DatasetType.RadarVolume;
        }

        /// <summary>
        /// The result is the group's own product lists followed by one list per analysis sweep, so
        /// a group with two product lists and one analysis sweep yields three lists.
        /// </summary>
        public override List<List<string>> GetProducts(DatasetLayerGroup LayerGroup) {
            List<List<string>> All = LayerGroup.GetProducts();
            foreach (var S in AnalysisSweeps) {
                All.Add(S.GetProducts());
            }

            return All;
        }

        /// <summary>
        /// Depends on Sweeps being in start-time order, which IndexSweeps enforces and
        /// NEXRADIndexSweeps leaves to the loader's order. An empty volume reports 1970-01-01, so
        /// names built from this time still format without throwing.
        /// </summary>
        public override DateTime GetStartTime() {
            if (Sweeps.Count > 0) {
                return Sweeps.First().GetStartTime();
            }

            return new DateTime(1970, 1, 1);
        }

        /// <summary>
        /// Mirrors GetStartTime using the last sweep's end time, with the same 1970-01-01 fallback
        /// for an empty volume.
        /// </summary>
        public override DateTime GetEndTime() {
            if (Sweeps.Count > 0) {
                return Sweeps.Last().GetEndTime();
            }

            return new DateTime(1970, 1, 1);
        }

        /// <summary>
        /// ID is a position in the time-ordered Cuts list; a value outside 0..Count-1 throws
        /// ArgumentOutOfRangeException from the list indexer.
        /// </summary>
        public override DatasetLayerGroup GetLayerGroup(int ID) {
            return Cuts[ID];
        }

        public override int GetLayerCount() {
            return Cuts.Count;
        }

        /// <summary>
        /// Moves to the bucket one angle higher (LayerIndex + 1) and keeps the same position within
        /// the bucket. LayerGroup must be a Cut, since the as-cast yields null otherwise and the
        /// property reads throw. Returns false when the cut is already in the top bucket.
        /// </summary>
        public override bool HasLayerUp(DatasetLayerGroup LayerGroup, out DatasetLayerGroup RequestedLayer) {
            Cut swp = LayerGroup as Cut;

            int CAIndex = Statistics.GetClosestIndex(FixedAngles, swp.FixedAngle);
            int CIndex = swp.LayerIndex;

            //Get the angle one higher
            if (CIndex < CutsByAngle.Count - 1) {
                List<Cut> Layer = CutsByAngle[CIndex + 1];
                Cut Selection = null;
                // When the higher bucket has fewer cuts than this cut's position, the else branch
                // takes that bucket's last cut. Example: a cut at IndexWithinLayer 3 whose upper
                // bucket holds 2 cuts lands on CutsByAngle[LayerIndex + 1][1].
                if (swp.IndexWithinLayer < Layer.Count) {
                    int Index = swp.IndexWithinLayer;
                    if (Index >= Layer.Count) Index = Layer.Count - 1;
                    Selection = CutsByAngle[CIndex + 1][Index];
                } else {
                    Selection = CutsByAngle[CIndex + 1][CutsByAngle[CIndex + 1].Count - 1];
                }
                if (Selection != null) {
                    RequestedLayer = Selection;
                    return true;
                }
            }

            RequestedLayer = null;
            return false;
        }

        /// <summary>
        /// Mirror of HasLayerUp for the bucket one angle lower, with the same position clamp.
        /// Returns false when the cut is already in bucket 0.
        /// </summary>
        public override bool HasLayerDown(DatasetLayerGroup LayerGroup, out DatasetLayerGroup RequestedLayer) {
            Cut swp = LayerGroup as Cut;

            int CAIndex = Statistics.GetClosestIndex(FixedAngles, swp.FixedAngle);
            int CIndex = swp.LayerIndex;

            //Get the angle one lower
            if (CIndex > 0) {
                List<Cut> Layer = CutsByAngle[CIndex - 1];
                Cut Selection = null;
                if (swp.IndexWithinLayer < Layer.Count) {
                    int Index = swp.IndexWithinLayer;
                    if (Index >= Layer.Count) Index = Layer.Count - 1;
                    Selection = CutsByAngle[CIndex - 1][Index];
                } else {
                    Selection = CutsByAngle[CIndex - 1][CutsByAngle[CIndex - 1].Count - 1];
                }
                if (Selection != null) {
                    RequestedLayer = Selection;
                    return true;
                }
            }

            RequestedLayer = null;
            return false;
        }

        /// <summary>
        /// A null group means "start from nothing" and yields the first cut, which throws on an
        /// empty Cuts list. Otherwise the group's Index is used as its position in Cuts, so Index
        /// must match that position, as the indexing methods ensure.
        /// </summary>
        public override bool HasLayerNextByTime(DatasetLayerGroup LayerGroup, out DatasetLayerGroup RequestedLayer) {
            if (LayerGroup == null) {
                RequestedLayer = Cuts[0];
                return true;
            } else if (LayerGroup.Index == Cuts.Count() - 1) {
                RequestedLayer = null;
                return false;
            } else {
                RequestedLayer = Cuts[LayerGroup.Index + 1];
                return true;
            }
        }

        /// <summary>
        /// A null group yields the latest cut; otherwise it steps back one position in Cuts and
        /// returns false at position 0.
        /// </summary>
        public override bool HasLayerPreviousByTime(DatasetLayerGroup LayerGroup, out DatasetLayerGroup RequestedLayer) {
            if (LayerGroup == null) {
                RequestedLayer = Cuts.Last();
                return true;
            } else if (LayerGroup.Index == 0) {
                RequestedLayer = null;
                return false;
            } else {
                RequestedLayer = Cuts[LayerGroup.Index - 1];
                return true;
            }
        }

        /// <summary>
        /// Picks the bucket whose angle is nearest Level, then steps forward in time inside that
        /// bucket using the given cut's IndexWithinLayer. Example: FixedAngles [0.5, 1.5], Level
        /// 0.6 and a cut at IndexWithinLayer 0 in a three-cut bucket 0 yield CutsByAngle[0][1].
        /// With a null group the first cut of the bucket is returned.
        /// </summary>
        public override bool HasLayerNextByLevel(DatasetLayerGroup LayerGroup, double Level, out DatasetLayerGroup RequestedLayer) {
            int Angle = Statistics.GetClosestIndex(FixedAngles, Level);
            if (LayerGroup != null) {
                Cut swp = (Cut)LayerGroup;
                int CIndex = swp.IndexWithinLayer;
                // An empty volume returns false here, but this check is only reached with a
                // non-null group; a null group on an empty volume throws when it indexes the
                // bucket.
                if (CutsByAngle.Count == 0) {
                    RequestedLayer = null;
                    return false;
                } else if (CIndex == CutsByAngle[Angle].Count - 1) {
                    RequestedLayer = null;
                    return false;
                } else {
                    Cut NextSwp = CutsByAngle[Angle][CIndex + 1];
                    RequestedLayer = NextSwp;
                    return true;
                }
            } else {
                Cut FirstSwp = CutsByAngle[Angle][0];
                RequestedLayer = FirstSwp;
                return true;
            }
        }

        /// <summary>
        /// Steps back one position within the bucket nearest Level and returns false at position 0.
        /// With a null group it returns the bucket's last cut, despite the variable being named
        /// FirstSwp.
        /// </summary>
        public override bool HasLayerPreviousByLevel(DatasetLayerGroup LayerGroup, double Level, out DatasetLayerGroup RequestedLayer) {
            int Angle = Statistics.GetClosestIndex(FixedAngles, Level);
            if (LayerGroup != null) {
                Cut swp = (Cut)LayerGroup;
                int CIndex = swp.IndexWithinLayer;
                if (CutsByAngle.Count == 0) {
                    RequestedLayer = null;
                    return false;
                } else if (CIndex == 0) {
                    RequestedLayer = null;
                    return false;
                } else {
                    Cut PrevSwp = CutsByAngle[Angle][CIndex - 1];
                    RequestedLayer = PrevSwp;
                    return true;
                }
            } else {
                Cut FirstSwp = CutsByAngle[Angle].Last();
                RequestedLayer = FirstSwp;
                return true;
            }
        }

        /// <summary>
        /// Bucket 0 corresponds to the first FixedAngles entry, which is the lowest angle only when
        /// that list is ascending. The earliest cut of that bucket is returned.
        /// </summary>
        public override DatasetLayerGroup GetLowestLayer() {
            return CutsByAngle[0][0];
        }

        /// <summary>
        /// Returns the latest cut of the last bucket, which throws if CutsByAngle or its last
        /// bucket is empty.
        /// </summary>
        public override DatasetLayerGroup GetHighestLayer() {
            return CutsByAngle.Last().Last();
        }

        /// <summary>
        /// Builds a new list in current Cuts order, so callers can reorder or trim the result
        /// without changing Cuts.
        /// </summary>
        public override List<DatasetLayerGroup> GetAllLayerGroups() {
            List<DatasetLayerGroup> ret = new List<DatasetLayerGroup>();

            foreach (Cut swp in Cuts) {
                ret.Add(swp);
            }
            return ret;
        }

        /// <summary>
        /// Sorts sweeps and cuts by start time, renumbers Index to match list positions, then
        /// recomputes every cut's LayerIndex as the nearest FixedAngles entry. FixedAngles must be
        /// set first, and CutsByAngle must be rebuilt afterwards because its buckets are keyed by
        /// LayerIndex. A cut with no sweeps throws when its first sweep is read for sorting.
        /// </summary>
        public void IndexSweeps() {
            Sweeps = Sweeps.OrderBy(x => x.GetStartTime().Ticks).ToList();
            Cuts = Cuts.OrderBy(x => x.Sweeps[0].GetStartTime().Ticks).ToList();

            for (var i = 0; i < Sweeps.Count; i++) {
                Sweeps[i].Index = i;
            }

            for (var i = 0; i < Cuts.Count; i++) {
                Cuts[i].Index = i;
            }

            foreach (Cut swp in Cuts) {
                swp.LayerIndex = Statistics.GetClosestIndex(FixedAngles, swp.FixedAngle);
            }
        }

        /// <summary>
        /// Same as IndexSweeps except that Sweeps keeps the order in which the loader appended it;
        /// only the cuts are re-sorted by the start time of their first sweep.
        /// </summary>
        public void NEXRADIndexSweeps() {
            Cuts = Cuts.OrderBy(x => x.Sweeps[0].GetStartTime().Ticks).ToList();

            for (var i = 0; i < Sweeps.Count; i++) {
                Sweeps[i].Index = i;
            }

            for (var i = 0; i < Cuts.Count; i++) {
                Cuts[i].Index = i;
            }

            foreach (Cut swp in Cuts) {
                swp.LayerIndex = Statistics.GetClosestIndex(FixedAngles, swp.FixedAngle);
            }
        }

        /// <summary>
        /// True only when every sweep is a georeferenced PPI; an empty volume therefore returns
        /// true.
        /// </summary>
        public override bool CanExportMsg31() {
            foreach (Sweep s in Sweeps) {
                if (s.Type != DatasetLayerType.GeoPPI) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Because this override returns false, the three ExtractRHI overloads on a RadarVolume
        /// return null before doing any work.
        /// </summary>
        public override bool CanExtractRHI() {
            return false;
        }

        public override bool CanExtractTrackedRHI() {
            return false;
        }

        /// <summary>
        /// Combines several volumes into one. The volumes are ordered by start time and then by the
        /// tilt of their first sweep. Angles are rounded to tenths and collected into one ascending
        /// list, and every cut is then assigned a layer from that list. The merged cuts are handed
        /// to FromCuts.
        /// </summary>
        public static RadarVolume FromMerger(List<RadarVolume> ToVolumize) {
            List<double> FixedAngles = new List<double>();
            List<Cut> MergedCuts = new List<Cut>();

            ToVolumize = ToVolumize.OrderBy(x => x.GetStartTime()).ThenBy(x => ((Sweep)x.GetAllLayerGroups()[0].GetAllLayers()[0]).FixedTiltAngle).ToList();

            foreach (RadarVolume v in ToVolumize) {
                for (var i = 0; i < v.Cuts.Count; i++) {
                    // Rounds to the nearest tenth for non-negative angles: 0.47 gives 4.7 + 0.5 =
                    // 5.2, truncated to 5, then 0.5. For negative angles the cast truncates toward
                    // zero, so -0.47 gives -4.2, then -4, then -0.4.
                    double FA = (int)(v.Cuts[i].FixedAngle * 10 + 0.5) / 10d;

                    // A rounded angle within 0.1 of one already listed is treated as the same
                    // layer and is not added again; the cut itself is still merged.
                    bool ShouldAdd = true;
                    foreach (double d in FixedAngles) {
                        double Diff = Math.Abs(FA - d);
                        if (Diff < 0.1) {
                            ShouldAdd = false;
                            break;
                        }
                    }

                    if (ShouldAdd) {
                        FixedAngles.Add(FA);
                    }

                    MergedCuts.Add(v.Cuts[i]);
                }
            }
            // Sorting makes bucket 0 the lowest angle, which GetLowestLayer and HasLayerDown rely
            // on.
            FixedAngles = FixedAngles.OrderBy(x => x).ToList();

            // Writes LayerIndex onto the input volumes' cut objects. These are the same objects
            // placed in MergedCuts, and FromCuts later recomputes LayerIndex from this same angle
            // list in IndexSweeps.
            foreach (RadarVolume v in ToVolumize) {
                for (var i = 0; i < v.Cuts.Count; i++) {
                    double FA = (int)(v.Cuts[i].FixedAngle * 10 + 0.5) / 10d;
                    for (var j = 0; j < FixedAngles.Count; j++) {
                        double Diff = Math.Abs(FA - FixedAngles[j]);
                        if (Diff < 0.1) {
                            v.Cuts[i].LayerIndex = j;
                            break;
                        }
                    }
                }
            }

            // Orders by the start time of each cut's first layer; cuts starting together are
            // ordered by fixed angle.
            MergedCuts = MergedCuts.OrderBy(x => x.GetAllLayers()[0].GetStartTime()).ThenBy(x => x.FixedAngle).ToList();
            return RadarVolume.FromCuts(MergedCuts, FixedAngles);
        }

        /// <summary>
        /// Builds a vertical cross-section at one azimuth. It takes the earliest cut of every angle
        /// bucket, keeps only the products found at every angle, pulls the ray nearest the azimuth
        /// from each of those cuts, and packs the rays into one RHI cut wrapped in a new volume.
        /// </summary>
        public RadarVolume ExtractRHI(DataSeries ds, double Azimuth) {
            if (!CanExtractRHI()) {
                return null;
            }

            // Keep collects the union of product names across all cuts before it is narrowed.
            List<string> Keep = new List<string>();
            foreach (Cut c in Cuts) {
                List<List<string>> cProducts = c.GetProducts();
                foreach (List<string> L in cProducts) {
                    foreach (string E in L) {
                        if (!Keep.Contains(E)) {
                            Keep.Add(E);
                        }
                    }
                }
            }

            //Remove all incomplete data types
            foreach (Cut c in Cuts) {
                List<string> Present = new List<string>();
                List<List<string>> cProducts = c.GetProducts();
                foreach (List<string> L in cProducts) {
                    Present = Present.Concat(L).ToList();
                }
                // Removes any product missing from this cut; the i-- makes the loop re-check the
                // entry that slid into the removed slot.
                for (var i = 0; i < Keep.Count; i++) {
                    if (!Present.Contains(Keep[i])) {
                        Keep.RemoveAt(i--);
                    }
                }
            }

            //Now we have a list of data type to keep. Sort them into subgroups
            //First group the sweeps by their angle
            List<Cut> GroupedCuts = new List<Cut>();
            // One representative per angle, the earliest cut in each bucket, so the RHI has at
            // most one ray per elevation.
            for (var i = 0; i < CutsByAngle.Count; i++) {
                GroupedCuts.Add(CutsByAngle[i][0]);
            }

            double Azi = Azimuth;

            // The number of RHI sweeps to build, taken from the largest sweep count of any cut.
            int Max = Cuts.Select(x => x.Sweeps.Count).Max();

            //Pass the first cut to ensure all sweeps are accounted for
            List<List<string>> Products = new List<List<string>>();
            // Products[i] starts as the product list of sweep i in the lowest representative cut
            // and is then narrowed by every higher angle.
            for (var i = 0; i < GroupedCuts[0].Sweeps.Count; i++) {
                Products.Add(new List<string>());
                foreach (string s in GroupedCuts[0].Sweeps[i].Products) Products[i].Add(s);
            }

            for (var j = 1; j < GroupedCuts.Count; j++) {
                // A higher cut with more sweeps than the lowest one cannot be matched slot by
                // slot, so extraction stops with an exception.
                if (GroupedCuts[j].Sweeps.Count > Products.Count) throw new Exception("Too many sweeps in this cut!");

                // A multi-sweep cut narrows each slot with its matching sweep, while a
                // single-sweep cut narrows every slot with its one list. Example: slots [REF, VEL]
                // and [REF, ZDR] filtered by a single sweep holding [REF, ZDR] become [REF] and
                // [REF, ZDR].
                if (GroupedCuts[j].Sweeps.Count > 1) {
                    for (var i = 0; i < GroupedCuts[j].Sweeps.Count; i++) {
                        var n = GroupedCuts[j].Sweeps[i].GetProducts();

                        // Walks backwards so that RemoveAt does not shift an entry past the loop.
                        for (var k = Products[i].Count - 1; k >= 0; k--) {
                            if (!n.Contains(Products[i][k])) Products[i].RemoveAt(k);
                        }
                    }
                } else {
                    var n = GroupedCuts[j].Sweeps[0].GetProducts();

                    for (var i = 0; i < Products.Count; i++) {
                        for (var k = Products[i].Count - 1; k >= 0; k--) {
                            if (!n.Contains(Products[i][k])) Products[i].RemoveAt(k);
                        }
                    }
                }
            }

            List<List<Ray>> ExtractedRays = new List<List<Ray>>();
            for (var i = 0; i < Max; i++) {
                ExtractedRays.Add(new List<Ray>());
                for (var j = 0; j < GroupedCuts.Count; j++) {
                    // Chooses, in each representative cut, the sweep carrying the slot's first
                    // product. GetCloseRay returns -1 when no ray lies within RayTolerance of the
                    // azimuth, and that angle is then left out, so the RHI can have fewer rays
                    // than angles.
                    GeoreferencedPPI cSwp = GroupedCuts[j].GetSweep(Products[i][0]) as GeoreferencedPPI;
                    int index = cSwp.GetCloseRay(Azi, cSwp.RayTolerance);
                    if (index != -1) {
                        Ray r = cSwp.Rays[index].Clone();
                        // Moment k of the ray is matched to product k of its sweep, so the two
                        // lists must be in the same order. Walking backwards keeps the indices
                        // valid while moments are removed.
                        for (var k = r.Moments.Count - 1; k >= 0; k--) {
                            string Product = cSwp.Products[k];
                            if (!Products[i].Contains(Product)) {
                                r.Moments.RemoveAt(k);
                            }
                        }

                        ExtractedRays[i].Add(r);
                    }
                }
            }

            List<Sweep> flat = new List<Sweep>();
            for (var i = 0; i < ExtractedRays.Count; i++) {
                List<Ray> rays = ExtractedRays[i];
                // Each RHI sweep takes sweep i of the lowest cut as its template, together with
                // the surviving products for slot i and the extracted rays.
                flat.Add(RHI.FromExtractedRays(ds, CutsByAngle[0][0].Sweeps[i], Products[i], rays, (float)Azi));
            }

            // The single cut gets index 0, layer 0 and -1 as its pattern argument.
            Cut swp = new Cut(flat, 0, 0, -1);

            List<Cut> cut = new List<Cut>();
            List<double> fangles = new List<double>();
            cut.Add(swp);
            // The only fixed angle is the azimuth itself, so the resulting volume has one layer
            // keyed by that azimuth.
            fangles.Add(Azi);

            var Ret = RadarVolume.FromCuts(cut, fangles);
            Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, Ret));
            return Ret;
        }

        /// <summary>
        /// Same extraction as the azimuth overload, except that the azimuth is computed from the
        /// radar site toward one location given as [longitude, latitude].
        /// </summary>
        public RadarVolume ExtractRHI(DataSeries ds, double[] Location) {
            if (!CanExtractRHI()) {
                return null;
            }

            List<string> Keep = new List<string>();
            foreach (Cut c in Cuts) {
                List<List<string>> cProducts = c.GetProducts();
                foreach (List<string> L in cProducts) {
                    foreach (string E in L) {
                        if (!Keep.Contains(E)) {
                            Keep.Add(E);
                        }
                    }
                }
            }

            //Remove all incomplete data types
            foreach (Cut c in Cuts) {
                List<string> Present = new List<string>();
                List<List<string>> cProducts = c.GetProducts();
                foreach (List<string> L in cProducts) {
                    Present = Present.Concat(L).ToList();
                }
                for (var i = 0; i < Keep.Count; i++) {
                    if (!Present.Contains(Keep[i])) {
                        Keep.RemoveAt(i--);
                    }
                }
            }

            //Now we have a list of data type to keep. Sort them into subgroups
            //First group the sweeps by their angle
            List<Cut> GroupedCuts = new List<Cut>();
            for (var i = 0; i < CutsByAngle.Count; i++) {
                GroupedCuts.Add(CutsByAngle[i][0]);
            }

            // The site of the first sweep is the origin; Location[1] is passed as the latitude and
            // Location[0] as the longitude.
            double Azi = GIS.Haversine.GetGreatCircleAzimuth(Sweeps[0].RadarInfo.Latitude, Sweeps[0].RadarInfo.Longitude, Location[1], Location[0]); ;

            int Max = Cuts.Select(x => x.Sweeps.Count).Max();

            //Pass the first cut to ensure all sweeps are accounted for
            List<List<string>> Products = new List<List<string>>();
            for (var i = 0; i < GroupedCuts[0].Sweeps.Count; i++) {
                Products.Add(new List<string>());
                foreach (string s in GroupedCuts[0].Sweeps[i].Products) Products[i].Add(s);
            }

            for (var j = 1; j < GroupedCuts.Count; j++) {
                if (GroupedCuts[j].Sweeps.Count > Products.Count) throw new Exception("Too many sweeps in this cut!");

                if (GroupedCuts[j].Sweeps.Count > 1) {
                    for (var i = 0; i < GroupedCuts[j].Sweeps.Count; i++) {
                        var n = GroupedCuts[j].Sweeps[i].GetProducts();

                        for (var k = Products[i].Count - 1; k >= 0; k--) {
                            if (!n.Contains(Products[i][k])) Products[i].RemoveAt(k);
                        }
                    }
                } else {
                    var n = GroupedCuts[j].Sweeps[0].GetProducts();

                    for (var i = 0; i < Products.Count; i++) {
                        for (var k = Products[i].Count - 1; k >= 0; k--) {
                            if (!n.Contains(Products[i][k])) Products[i].RemoveAt(k);
                        }
                    }
                }
            }

            List<List<Ray>> ExtractedRays = new List<List<Ray>>();
            for (var i = 0; i < Max; i++) {
                ExtractedRays.Add(new List<Ray>());
                for (var j = 0; j < GroupedCuts.Count; j++) {
                    GeoreferencedPPI cSwp = GroupedCuts[j].GetSweep(Products[i][0]) as GeoreferencedPPI;
                    int index = cSwp.GetCloseRay(Azi, cSwp.RayTolerance);
                    if (index != -1) {
                        Ray r = cSwp.Rays[index].Clone();
                        for (var k = r.Moments.Count - 1; k >= 0; k--) {
                            string Product = cSwp.Products[k];
                            if (!Products[i].Contains(Product)) {
                                r.Moments.RemoveAt(k);
                            }
                        }

                        ExtractedRays[i].Add(r);
                    }
                }
            }

            List<Sweep> flat = new List<Sweep>();
            for (var i = 0; i < ExtractedRays.Count; i++) {
                List<Ray> rays = ExtractedRays[i];
                flat.Add(RHI.FromExtractedRays(ds, CutsByAngle[0][0].Sweeps[i], Products[i], rays, (float)Azi));
            }

            Cut swp = new Cut(flat, 0, 0, -1);

            List<Cut> cut = new List<Cut>();
            List<double> fangles = new List<double>();
            cut.Add(swp);
            fangles.Add(Azi);

            var Ret = RadarVolume.FromCuts(cut, fangles);
            Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, Ret));
            return Ret;
        }

        /// <summary>
        /// Same extraction with one location per angle bucket: representative cut j uses the
        /// azimuth toward Locations[j], so Locations needs at least as many entries as there are
        /// buckets. The resulting RHI is labelled and keyed with the first azimuth only.
        /// </summary>
        public RadarVolume ExtractRHI(DataSeries ds, double[][] Locations) {
            if (!CanExtractRHI()) {
                return null;
            }

            List<string> Keep = new List<string>();
            foreach (Cut c in Cuts) {
                List<List<string>> cProducts = c.GetProducts();
                foreach (List<string> L in cProducts) {
                    foreach (string E in L) {
                        if (!Keep.Contains(E)) {
                            Keep.Add(E);
                        }
                    }
                }
            }

            //Remove all incomplete data types
            foreach (Cut c in Cuts) {
                List<string> Present = new List<string>();
                List<List<string>> cProducts = c.GetProducts();
                foreach (List<string> L in cProducts) {
                    Present = Present.Concat(L).ToList();
                }
                for (var i = 0; i < Keep.Count; i++) {
                    if (!Present.Contains(Keep[i])) {
                        Keep.RemoveAt(i--);
                    }
                }
            }

            //Now we have a list of data type to keep. Sort them into subgroups
            //First group the sweeps by their angle
            List<Cut> GroupedCuts = new List<Cut>();
            for (var i = 0; i < CutsByAngle.Count; i++) {
                GroupedCuts.Add(CutsByAngle[i][0]);
            }

            double[] Azimuths = new double[Locations.Length];
            // All azimuths are measured from the first sweep's radar site, each location being
            // read as [longitude, latitude].
            for (int i = 0; i < Azimuths.Length; i++) Azimuths[i] = GIS.Haversine.GetGreatCircleAzimuth(Sweeps[0].RadarInfo.Latitude, Sweeps[0].RadarInfo.Longitude, Locations[i][1], Locations[i][0]);
            int Max = Cuts.Select(x => x.Sweeps.Count).Max();

            //Pass the first cut to ensure all sweeps are accounted for
            List<List<string>> Products = new List<List<string>>();
            for (var i = 0; i < GroupedCuts[0].Sweeps.Count; i++) {
                Products.Add(new List<string>());
                foreach (string s in GroupedCuts[0].Sweeps[i].Products) Products[i].Add(s);
            }

            for (var j = 1; j < GroupedCuts.Count; j++) {
                if (GroupedCuts[j].Sweeps.Count > Products.Count) throw new Exception("Too many sweeps in this cut!");

                if (GroupedCuts[j].Sweeps.Count > 1) {
                    for (var i = 0; i < GroupedCuts[j].Sweeps.Count; i++) {
                        var n = GroupedCuts[j].Sweeps[i].GetProducts();

                        for (var k = Products[i].Count - 1; k >= 0; k--) {
                            if (!n.Contains(Products[i][k])) Products[i].RemoveAt(k);
                        }
                    }
                } else {
                    var n = GroupedCuts[j].Sweeps[0].GetProducts();

                    for (var i = 0; i < Products.Count; i++) {
                        for (var k = Products[i].Count - 1; k >= 0; k--) {
                            if (!n.Contains(Products[i][k])) Products[i].RemoveAt(k);
                        }
                    }
                }
            }

            List<List<Ray>> ExtractedRays = new List<List<Ray>>();
            for (var i = 0; i < Max; i++) {
                ExtractedRays.Add(new List<Ray>());
                for (var j = 0; j < GroupedCuts.Count; j++) {
                    GeoreferencedPPI cSwp = GroupedCuts[j].GetSweep(Products[i][0]) as GeoreferencedPPI;
                    int index = cSwp.GetCloseRay(Azimuths[j], cSwp.RayTolerance);
                    if (index != -1) {
                        Ray r = cSwp.Rays[index].Clone();
                        for (var k = r.Moments.Count - 1; k >= 0; k--) {
                            string Product = cSwp.Products[k];
                            if (!Products[i].Contains(Product)) {
                                r.Moments.RemoveAt(k);
                            }
                        }

                        ExtractedRays[i].Add(r);
                    }
                }
            }

            List<Sweep> flat = new List<Sweep>();
            for (var i = 0; i < ExtractedRays.Count; i++) {
                List<Ray> rays = ExtractedRays[i];
                flat.Add(RHI.FromExtractedRays(ds, CutsByAngle[0][0].Sweeps[i], Products[i], rays, (float)Azimuths[0]));
            }

            Cut swp = new Cut(flat, 0, 0, -1);

            List<Cut> cut = new List<Cut>();
            List<double> fangles = new List<double>();
            cut.Add(swp);
            fangles.Add(Azimuths[0]);

            var Ret = RadarVolume.FromCuts(cut, fangles);
            Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, Ret));
            return Ret;
        }

        /// <summary>
        /// Wraps one sweep as a one-cut volume: one fixed angle rounded to tenths, one cut at index
        /// 0 filed in the nearest bucket, and a name built from the start time and the radar name.
        /// </summary>
        public static RadarVolume FromSweep(DataSeries ds, Sweep swp) {
            List<Sweep> Sweeps = new List<Sweep>();
            Sweeps.Add(swp);

            List<double> FixedAngles = GetFixedAngles(Sweeps);

            if (FixedAngles.Count > 0) {
                RadarVolume ret = new RadarVolume();
                ret.Sweeps = Sweeps;

                ret.FixedAngles = FixedAngles;
                List<Cut> Stacked = new List<Cut>();
                int CurrentIndex = 0;
                //Collapse by vcp and assign indices
                for (var i = 0; i < Sweeps.Count; i++) {
                    List<Sweep> Swps = new List<Sweep>();
                    Swps.Add(Sweeps[i]);
                    // The cut's layer is the FixedAngles entry nearest the average tilt of its
                    // sweeps, here the single sweep's tilt.
                    Stacked.Add(new Cut(Swps, CurrentIndex++, Statistics.GetClosestIndex(FixedAngles, Swps.Average(x => x.FixedTiltAngle)), -1));
                }
                ret.Cuts = Stacked;

                ret.CutsByAngle = new List<List<Cut>>();
                // Creates one empty bucket per fixed angle before any cut is filed, so that
                // LayerIndex can index the list directly.
                foreach (float f in FixedAngles) {
                    ret.CutsByAngle.Add(new List<Cut>());
                }
                foreach (Cut swp2 in ret.Cuts) {
                    ret.CutsByAngle[swp2.LayerIndex].Add(swp2);
                    swp2.IndexWithinLayer = ret.CutsByAngle[swp2.LayerIndex].Count - 1;
                }

                // The name is the start time as yyyyMMdd_HHmmss, an underscore and the radar name.
                ret.Name = ret.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + Sweeps[0].RadarInfo.Name;

                // Renumbers Index and LayerIndex after the buckets are filled; with a single sweep
                // and a single angle the values do not change.
                ret.IndexSweeps();
                return ret;
            }

            return null;
        }

        /// <summary>
        /// Assembles a volume from ready cuts. It copies and de-duplicates the angle list, sorts
        /// the cuts by start time, flattens their sweeps, indexes everything, and files each cut
        /// into a bucket. swps must be non-empty, since its first cut's first sweep decides the
        /// de-duplication and the name.
        /// </summary>
        public static RadarVolume FromCuts(List<Cut> swps, List<double> inFixedAngles) {
            List<double> FixedAngles = inFixedAngles.ToList();

            // RHI and airborne-vertical cuts keep their angle list untouched; for all other types
            // exact duplicates are removed.
            if (swps[0].Sweeps[0].Type != DatasetLayerType.GeoRHI && swps[0].Sweeps[0].Type != DatasetLayerType.AirborneVertical) {
                //we perform de-duplication
                for (var i = 0; i < FixedAngles.Count - 1; i++) {
                    for (var j = i + 1; j < FixedAngles.Count; j++) {
                        if (FixedAngles[i] == FixedAngles[j]) {
                            FixedAngles.RemoveAt(j);
                            j--;
                        }
                    }
                }
            }

            RadarVolume ret = new RadarVolume();
            ret.Sweeps = new List<Sweep>();
            ret.FixedAngles = FixedAngles;

            // The sweeps are flattened after this sort, so Sweeps follows cut order before
            // IndexSweeps re-sorts it by sweep time.
            swps = swps.OrderBy(x => x.Sweeps[0].GetStartTime()).ToList();
            foreach (Cut c in swps) {
                foreach (Sweep s in c.Sweeps)
                    ret.Sweeps.Add(s);
            }
            ret.Cuts = swps;
            // Must run before the bucketing loop, because it assigns the LayerIndex values that
            // the loop uses to pick buckets.
            ret.IndexSweeps();

            ret.CutsByAngle = new List<List<Cut>>();
            foreach (float f in FixedAngles) {
                ret.CutsByAngle.Add(new List<Cut>());
            }
            // Cuts are filed in time order, so IndexWithinLayer counts 0, 1, 2 ... through the
            // cuts sharing an angle.
            foreach (Cut swp in ret.Cuts) {
                ret.CutsByAngle[swp.LayerIndex].Add(swp);
                swp.IndexWithinLayer = ret.CutsByAngle[swp.LayerIndex].Count - 1;
            }

            ret.Name = ret.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + swps[0].Sweeps[0].RadarInfo.Name;

            return ret;
        }

        /// <summary>
        /// NEXRAD counterpart of FromCuts. Angles are merged when within 0.125 of each other,
        /// angles with no cut near them are dropped, and the cut order the loader produced is kept
        /// apart from the sort in NEXRADIndexSweeps. An empty cut list is allowed and gives an
        /// unnamed volume.
        /// </summary>
        public static RadarVolume FromNEXRADCuts(List<Cut> swps, List<double> inFixedAngles) {
            List<double> FixedAngles = inFixedAngles.ToList();

            //first we need to remove duplicates
            for (var i = 0; i < FixedAngles.Count - 1; i++) {
                for (var j = i + 1; j < FixedAngles.Count; j++) {
                    if (Math.Abs(FixedAngles[i] - FixedAngles[j]) < 0.125) {
                        FixedAngles.RemoveAt(j);
                        j--;
                    }
                }
            }

            // Drops layers that no cut actually occupies. Continuing the example with cuts at 0.5
            // and 1.5, the angle 2.4 has no cut within 0.125 and is removed, leaving [0.5, 1.5].
            List<double> RealFixedAngles = swps.Select(x => x.FixedAngle).ToList();
            for (var i = 0; i < FixedAngles.Count; i++) {
                int Closest = Statistics.GetClosestIndex(RealFixedAngles, FixedAngles[i]);
                if (Math.Abs(RealFixedAngles[Closest] - FixedAngles[i]) > 0.125) {
                    FixedAngles.RemoveAt(i--);
                }
            }

            RadarVolume ret = new RadarVolume();
            ret.Sweeps = new List<Sweep>();
            ret.FixedAngles = FixedAngles;

            foreach (Cut c in swps) {
                foreach (Sweep s in c.Sweeps)
                    ret.Sweeps.Add(s);
            }
            ret.Cuts = swps;

            // Assigns LayerIndex from the pruned angle list before the buckets below are built
            // from it.
            ret.NEXRADIndexSweeps();
            ret.CutsByAngle = new List<List<Cut>>();
            foreach (float f in FixedAngles) {
                ret.CutsByAngle.Add(new List<Cut>());
            }
            foreach (Cut swp in ret.Cuts) {
                ret.CutsByAngle[swp.LayerIndex].Add(swp);
                swp.IndexWithinLayer = ret.CutsByAngle[swp.LayerIndex].Count - 1;
            }

            // With no cuts, GetStartTime and the first sweep are unavailable, so the name stays
            // empty.
            ret.Name = "";
            if (swps.Count > 0) ret.Name = ret.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + swps[0].Sweeps[0].RadarInfo.Name;

            return ret;
        }

        /// <summary>
        /// Rebuilds a NEXRAD-style volume from sweeps already loaded plus a newly arrived batch.
        /// Sweeps in a row whose angle stays within 0.125 form one group. A jump of more than 0.125
        /// from the previous sweep closes the current group as a cut, and the last sweep closes the
        /// final group. Each closed cut is announced when a data series is given.
        /// </summary>
        public static RadarVolume FromLiveSweeps(DataSeries ds, DataSources.DataFile df, List<Sweep> OldSweeps, List<Sweep> NewSweeps, int VCP = -1) {
            double LastAngle = double.NegativeInfinity;
            List<double> fangles = new List<double>();
            List<double> actualangles = new List<double>();
            List<List<Sweep>> sweeps = new List<List<Sweep>>();
            List<Cut> cuts = new List<Cut>();
            int CurCut = 0;
            Sweep LastSweep = null;
            List<Sweep> sws = OldSweeps;

            if (NewSweeps != null && NewSweeps.Count > 0) {
                // A new batch starting at the same time as the last old sweep replaces it. That
                // sweep is removed from the caller's OldSweeps list and disposed only after the
                // new volume is built.
                if (OldSweeps.Count > 0 && OldSweeps.Last().GetStartTime() == NewSweeps.First().GetStartTime()) {
                    LastSweep = OldSweeps.Last();
                    OldSweeps.RemoveAt(OldSweeps.Count - 1);
                }
                sws = OldSweeps.Concat(NewSweeps).ToList();
            }

            if (sws.Count == 0) return null;

            // Copies the first sweep's frequency onto every later sweep, so the whole volume
            // reports one frequency.
            for (var i = 1; i < sws.Count; i++) sws[i].RadarInfo.SetFrequency(sws[0].RadarInfo.Frequency);
            for (var i = 0; i < sws.Count; i++) {
                double Elv = sws[i].FixedTiltAngle;

                // Adds a layer angle only when it lies more than 0.125 from every angle seen so
                // far.
                if (fangles.Count == 0 || Math.Abs(fangles[Statistics.GetClosestIndex(fangles, Elv)] - Elv) > 0.125) {
                    fangles.Add(Elv);
                }

                if (actualangles.Count == 0) {
                    actualangles.Add(Elv);
                    sweeps.Add(new List<Sweep>());
                }

                // Grouping compares with the first angle of the current group, while cut closing
                // below compares with the previous sweep. Trace for angles 0.5, 0.5, 1.5: the
                // first two sweeps share group 0; the third opens group 1 and closes group 0 as
                // cut 0, and because it is the last sweep it also closes group 1 as cut 1.
                if (Math.Abs(Elv - actualangles.Last()) < 0.125) {
                    sweeps[sweeps.Count - 1].Add(sws[i]);
                } else {
                    actualangles.Add(Elv);
                    sweeps.Add(new List<Sweep>());
                    sweeps[sweeps.Count - 1].Add(sws[i]);
                }

                // The negative-infinity start value keeps the first sweep from closing a cut that
                // does not exist yet.
                if (Math.Abs(Elv - LastAngle) > 0.125 && !double.IsNegativeInfinity(LastAngle)) {
                    // The cut's layer is the fixed angle nearest the average tilt of its grouped
                    // sweeps.
                    Cut swp = new Cut(sweeps[CurCut], CurCut, Statistics.GetClosestIndex(fangles, sweeps[CurCut].Average(x => x.FixedTiltAngle)), VCP);
                    cuts.Add(swp);
                    CurCut++;

                    if (ds != null) Dispatcher.SendEvent(new CutLoadedEvent(ds, swp));
                }

                if (i == sws.Count - 1) {
                    Cut swp = new Cut(sweeps[sweeps.Count - 1], CurCut, Statistics.GetClosestIndex(fangles, sweeps[sweeps.Count - 1].Average(x => x.FixedTiltAngle)), VCP);
                    cuts.Add(swp);
                    CurCut++;

                    if (ds != null) Dispatcher.SendEvent(new CutLoadedEvent(ds, swp));
                }
                LastAngle = Elv;
            }
            // Closes the last group as one more cut if the loop left more groups than cuts.
            if (sweeps.Count != cuts.Count) {
                Cut swp = new Cut(sweeps[sweeps.Count - 1], CurCut, Statistics.GetClosestIndex(fangles, sweeps[sweeps.Count - 1].Average(x => x.FixedTiltAngle)), VCP);
                cuts.Add(swp);
                CurCut++;

                Dispatcher.SendEvent(new CutLoadedEvent(ds, swp));
            }

            RadarVolume NewVol = RadarVolume.FromNEXRADCuts(cuts, fangles);
            NewVol.NEXRADIndexSweeps();
            NewVol.FileInfo = df;

            // Disposed only now, after the volume built from its replacement exists.
            if (LastSweep != null) LastSweep.Dispose();
            return NewVol;
        }

        /// <summary>
        /// Decodes a NEXRAD level II file, through either the Message 1 branch or the Message 31
        /// branch, and returns null when neither kind of data is present. Remaining is a progress
        /// counter: it is set to the number of tilts and counted down once per tilt. Partial
        /// volumes are pushed to the data series as cuts finish, so the series fills in while
        /// loading.
        /// </summary>
        public static RadarVolume FromNEXRAD(DataSeries ds, DataSources.DataFile df, ref int Remaining) {
            NEXRADVolume s1 = new NEXRADVolume(df, true);

            if (s1.DigitalRadarDataMessages.Count > 0) { // It's MSG1
                // Groups radials by their SweepNumber. The loop below reads tilts[1] to
                // tilts[Count], so sweep numbers must run from 1 without gaps or a
                // KeyNotFoundException is thrown.
                Dictionary<int, List<Message1>> tilts = new Dictionary<int, List<Message1>>();
                foreach (Message1 m1 in s1.DigitalRadarDataMessages) {
                    if (!tilts.ContainsKey(m1.SweepNumber)) tilts.Add(m1.SweepNumber, new List<Message1>());
                    tilts[m1.SweepNumber].Add(m1);
                }

                Remaining = tilts.Count;
                List<double> fangles = new List<double>();
                List<double> actualangles = new List<double>();
                List<List<Sweep>> sweeps = new List<List<Sweep>>();
                double LastAngle = double.NegativeInfinity;

                //Note. Assuming a single VCP for the entire storage
                List<List<int>> Indices = new List<List<int>>();
                List<List<List<string>>> Products = new List<List<List<string>>>();

                for (var i = 1; i <= tilts.Count; i++) {
                    // Median elevation rounded to tenths. Consecutive tilts with the same rounded
                    // angle share one Indices group, which is how two passes at one angle are
                    // paired.
                    double Elv = (int)(Statistics.Median(tilts[i].Select(x => x.ElevationAngle).ToList()) * 10 + 0.5) / 10d;
                    if (Elv != LastAngle) {
                        Indices.Add(new List<int>());
                        Products.Add(new List<List<string>>());
                    }

                    Indices.Last().Add(i);
                    Products.Last().Add(new List<string>());
                    // A product counts as present when the first radial has a nonzero data pointer
                    // for it.
                    if (tilts[i][0].ReflectivityPointer > 0) Products.Last().Last().Add("REF");
                    if (tilts[i][0].VelocityPointer > 0) Products.Last().Last().Add("VEL");
                    if (tilts[i][0].SpectrumWidthPointer > 0) Products.Last().Last().Add("SW");
                    LastAngle = Elv;
                }
                //Build a dictionary of cuts available at which indices for each file
                Dictionary<int, Dictionary<string, string>> Interweaved = new Dictionary<int, Dictionary<string, string>>();

                // Records, for each tilt number, how its product names are relabelled. Under
                // pattern 121 each product gets a suffix with a PRF number derived from a Nyquist
                // velocity, or _S when that velocity is zero. Otherwise the second pass at an
                // angle adds _D to products the first pass also carries.
                int VCP = tilts[1][0].VolumeCoveragePattern;
                for (var i = 0; i < Indices.Count; i++) {
                    if (VCP == 121) {
                        for (var j = 0; j < Indices[i].Count; j++) {
                            Interweaved.Add(Indices[i][j], new Dictionary<string, string>());
                            int PRFNumber = NEXRADVolume.GetPRFNumber(tilts[j + 1][0].NyquistVelocity);
                            if (tilts[j + 1][0].NyquistVelocity == 0f) PRFNumber = 0;
                            foreach (string Product in Products[i][j]) {
                                if (PRFNumber > 0) Interweaved[Indices[i][j]].Add(Product, Product + "_" + PRFNumber);
                                else Interweaved[Indices[i][j]].Add(Product, Product + "_S");
                            }
                        }
                    } else {
                        //At the moment this is assuming we always have an even number of interlaced indices needed to build full scans. This is not true of classic.
                        if (Indices[i].Count > 2) throw new Exception("Unsupported sweep count in cut.");
                        Interweaved.Add(Indices[i][0], new Dictionary<string, string>());
                        foreach (string Product in Products[i][0]) Interweaved[Indices[i][0]].Add(Product, Product);

                        if (Indices[i].Count == 2) {
                            //if only 2, index 0 is batch0, and index 1 is batch 1
                            Interweaved.Add(Indices[i][1], new Dictionary<string, string>());
                            foreach (string Product in Products[i][1]) {
                                if (Products[i][0].Contains(Product)) Interweaved[Indices[i][1]].Add(Product, Product + "_D");
                                else Interweaved[Indices[i][1]].Add(Product, Product);
                            }
                        }
                    }
                }

                LastAngle = double.NegativeInfinity;
                // Default frequency, replaced by the value from the adaptation data when those
                // messages are present.
                double Frequency = 3e9;
                if (s1.RDAAdaptationMessages.Count > 0) Frequency = s1.GetFrequency();

                List<Cut> cuts = new List<Cut>();
                int nCut = 0;

                // Declared outside the loop so that after a break its value still names the tilt
                // where loading stopped, which the orphan handling at the end needs.
                int Tilt = 1;
                for (; Tilt <= tilts.Count; Tilt++) {
                    //Note that this section is per-tilt
                    if ((!tilts[Tilt].First().isSweepStart() || !tilts[Tilt].Last().isSweepEnd()) && (ds.Type == DataSeriesType.Live)) {
                        Remaining = Remaining - 1;
                        break;
                    }

                    double Elv = Statistics.Median(tilts[Tilt].Select(x => x.ElevationAngle).ToList());

                    // The station identifier is the first four characters of the file name, and
                    // its index entry supplies location and height; an unknown station falls back
                    // to fixed built-in site values.
                    string Station = df.FileName.Substring(0, 4);
                    Radar radar = new Radar(Frequency);
                    if (RadarIndex.RadarEntries.ContainsKey(Station)) {
                        Radar Entry = RadarIndex.getRadar(Station);
                        radar.AltitudeMSL = Entry.AltitudeMSL;
                        radar.AntennaHeightAGL = Entry.AntennaHeightAGL;
                        radar.AntennaHeading = 0d;
                        radar.AntennaSpeed = 0d;
                        radar.BeamWidth = 0.92;
                        radar.Frequency = 2.85e9;
                        radar.Latitude = Entry.Latitude;
                        radar.Longitude = Entry.Longitude;
                        radar.Name = Entry.Name;
                    } else {
                        radar.AltitudeMSL = 1655d;
                        radar.AntennaHeightAGL = 15d;
                        radar.AntennaHeading = 0d;
                        radar.AntennaSpeed = 0d;
                        radar.BeamWidth = 0.92;
                        radar.Frequency = 2.85e9;
                        radar.Latitude = 40.036945;
                        radar.Longitude = -105.228239;
                        radar.Name = "VELRENIA";
                    }

                    // One tilt can produce several sweep parts, all numbered with the tilt number
                    // and the file's volume number.
                    List<Sweep> SweepParts = GeoreferencedPPI.FromNEXRAD(ds, radar, tilts[Tilt], Elv);
                    foreach (Sweep swp in SweepParts) {
                        swp.SwpNum = Tilt;
                        swp.CutNum = Tilt;
                        swp.VolNum = s1.VolumeNumber;
                    }

                    if (fangles.Count == 0 || Math.Abs(fangles[Statistics.GetClosestIndex(fangles, Elv)] - Elv) > 0.125) {
                        fangles.Add(Elv);
                    }

                    if (actualangles.Count == 0) {
                        actualangles.Add(Elv);
                        sweeps.Add(new List<Sweep>());
                    }

                    if (Math.Abs(Elv - actualangles.Last()) < 0.125) {
                        // Same grouping as FromLiveSweeps: parts within 0.125 of the group's first
                        // angle join the current group, and any other angle opens a new group.
                        sweeps[sweeps.Count - 1] = sweeps.Last().Concat(SweepParts).ToList();
                    } else {
                        actualangles.Add(Elv);
                        sweeps.Add(SweepParts);
                    }

                    // When the angle jumps, the group at position nCut becomes a cut and a
                    // complete partial volume is rebuilt and pushed to the data series, so viewers
                    // can show cuts before the file finishes.
                    if (Math.Abs(Elv - LastAngle) > 0.125 && !double.IsNegativeInfinity(LastAngle)) {
                        Cut swp = new Cut(sweeps[nCut], nCut, Statistics.GetClosestIndex(fangles, sweeps[nCut].Average(x => x.FixedTiltAngle)), VCP);
                        cuts.Add(swp);
                        nCut++;

                        RadarVolume volume1 = RadarVolume.FromNEXRADCuts(cuts, fangles);
                        volume1.VCP = VCP;
                        volume1.NEXRADIndexSweeps();
                        volume1.FileInfo = df;

                        ds.AddOrUpdateDataset(volume1);
                        Dispatcher.SendEvent(new CutLoadedEvent(ds, swp));
                    }

                    // The last tilt closes the final group at once, so the last cut is published
                    // without waiting for the count check after the loop.
                    if (Tilt == tilts.Count) {
                        Cut swp = new Cut(sweeps[sweeps.Count - 1], nCut, Statistics.GetClosestIndex(fangles, sweeps[sweeps.Count - 1].Average(x => x.FixedTiltAngle)), VCP);
                        cuts.Add(swp);
                        nCut++;

                        RadarVolume volume1 = RadarVolume.FromNEXRADCuts(cuts, fangles);
                        volume1.VCP = VCP;
                        volume1.NEXRADIndexSweeps();
                        volume1.FileInfo = df;

                        ds.AddOrUpdateDataset(volume1);
                        Dispatcher.SendEvent(new CutLoadedEvent(ds, swp));
                    }
                    LastAngle = Elv;

                    Remaining = Remaining - 1;
                }
                // If a break left a group without a cut, that group is closed and published here.
                if (sweeps.Count != cuts.Count) {
                    Cut swp = new Cut(sweeps[sweeps.Count - 1], nCut, Statistics.GetClosestIndex(fangles, sweeps[sweeps.Count - 1].Average(x => x.FixedTiltAngle)), VCP);
                    cuts.Add(swp);
                    nCut++;

                    RadarVolume volume1 = RadarVolume.FromNEXRADCuts(cuts, fangles);
                    volume1.VCP = VCP;
                    volume1.NEXRADIndexSweeps();
                    volume1.FileInfo = df;

                    ds.AddOrUpdateDataset(volume1);
                    Dispatcher.SendEvent(new CutLoadedEvent(ds, swp));
                }

                //Overwrite the file on the loop completion, includes the last partial sweep.
                RadarVolume volume = RadarVolume.FromNEXRADCuts(cuts, fangles);
                volume.VCP = VCP;
                volume.NEXRADIndexSweeps();
                volume.FileInfo = df;

                ds.AddOrUpdateDataset(volume);

                // If the last tilt reached didn't end its sweep, its messages are kept on the
                // final volume as orphans. OrphanTilt is the tilt the loop broke on, or the last
                // tilt when it ran out.
                int OrphanTilt = Math.Min(Tilt, tilts.Count);
                // When the loop ran through every tilt, OrphanTilt is the last tilt, and it is
                // stored only if its last radial is not marked as a sweep end.
                if (!tilts[OrphanTilt].Last().isSweepEnd()) { //We need to store the rest of the elevation sweep as orphan rays.
                    volume.StoreOrphanRays(tilts[OrphanTilt]);
                }

                Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, volume));
                return volume;
            } else if (s1.RadarDataGenericMessages.Count > 0) { // It's MSG31
                List<List<Message31>> tilts31 = new List<List<Message31>>();
                List<float> tiltAngles = new List<float>();
                float LastAngle31 = 0f;
                foreach (Message31 m31 in s1.RadarDataGenericMessages) {
                    if (m31.isSweepStart()) tilts31.Add(new List<Message31>());
                    tilts31.Last().Add(m31);
                    if (Math.Abs(m31.Elevation - LastAngle31) > 0.1) tiltAngles.Add(m31.Elevation);
                    LastAngle31 = m31.Elevation;
                }

                // we can't count on sweep numbers being sent correctly, so rename them here after building elevation angle list
                int n31 = 0;
                // More elevation changes than sweep starts, for a station whose ID contains "PAR",
                // triggers a regrouping by elevation alone.
                if (tiltAngles.Count > tilts31.Count && s1.StationID.Contains("PAR")) {
                    tilts31.Clear();

                    LastAngle31 = 0f;
                    foreach (Message31 m31 in s1.RadarDataGenericMessages) {
                        // A change of more than 0.0625 between consecutive radials starts a new
                        // sweep number, so grouping here follows elevation alone.
                        if (Math.Abs(m31.Elevation - LastAngle31) > 0.0625) n31++;
                        m31.SweepNumber = (byte)n31;
                        LastAngle31 = m31.Elevation;
                    }

                    int CurSwp = -1;
                    foreach (Message31 m31 in s1.RadarDataGenericMessages) {
                        if (m31.SweepNumber != CurSwp) tilts31.Add(new List<Message31>());
                        tilts31.Last().Add(m31);
                        CurSwp = m31.SweepNumber;
                    }

                    // Groups smaller than half the largest group are discarded. Example: with a
                    // largest group of 720 radials, a 300-radial group is dropped because 300 <
                    // 360.
                    int Max = tilts31.Select(x => x.Count).Max();
                    for (var i = tilts31.Count - 1; i >= 0; i--) {
                        if (tilts31[i].Count < Max / 2) tilts31.RemoveAt(i);
                    }

                    // The surviving groups are renumbered from 1 in order, so the sweep numbers
                    // have no gaps.
                    int nSweep = 1;
                    List<List<Message31>> newTilts = new List<List<Message31>>();
                    foreach (List<Message31> msm in tilts31) {
                        foreach (Message31 m31 in msm) {
                            m31.SweepNumber = (byte)nSweep;
                        }
                        newTilts.Add(msm);
                        nSweep++;
                    }
                    tilts31.Clear();
                    tilts31 = newTilts;
                }

                Remaining = tilts31.Count;
                List<double> fangles = new List<double>();
                List<double> actualangles = new List<double>();
                List<List<Sweep>> sweeps = new List<List<Sweep>>();
                List<double> tiltslist = new List<double>();
                List<int> PRFList = new List<int>();
                // Per-tilt elevation and PRF number come from the first coverage-pattern message
                // when there is one, read by tilt position, so that message needs at least as many
                // elevations as there are tilts. Without it each tilt uses its median elevation
                // and PRF 0.
                if (s1.VolumeCoveragePatternMessages.Count == 0) {
                    foreach (List<Message31> tilt in tilts31) {
                        tiltslist.Add(GURU2.Utilities.Statistics.Median(tilt.Select(x => x.Elevation)));
                        PRFList.Add(0);
                    }
                } else {
                    foreach (ElevationInfo einfo in s1.VolumeCoveragePatternMessages[0].Elevations) {
                        tiltslist.Add(einfo.ElevationAngle);
                        PRFList.Add(einfo.DopplerPRFNumberS1);
                    }
                }
                double LastAngle = double.NegativeInfinity;

                //Note. Assuming a single VCP for the entire storage
                List<List<int>> Indices = new List<List<int>>();
                List<List<List<string>>> Products = new List<List<List<string>>>();

                //Build the list
                for (var i = 0; i < tilts31.Count; i++) {
                    // Same pairing of consecutive same-angle tilts as the Message 1 branch, using
                    // the rounded per-tilt angle from tiltslist.
                    double Elv = (int)(tiltslist[i] * 10 + 0.5) / 10d;
                    if (Elv != LastAngle) {
                        Indices.Add(new List<int>());
                        Products.Add(new List<List<string>>());
                    }

                    Indices.Last().Add(i);
                    Products.Last().Add(new List<string>());
                    // Product names are the trimmed moment names on each tilt's first radial.
                    foreach (string REF in tilts31[i][0].Moments.Keys) {
                        Products.Last().Last().Add(REF.Trim());
                    }
                    LastAngle = Elv;
                }
                //Build a dictionary of cuts available at which indices for each file
                Dictionary<int, Dictionary<string, string>> Interweaved = new Dictionary<int, Dictionary<string, string>>();

                int VCP = tilts31[0][0].VolumeCoveragePattern;
                for (var i = 0; i < Indices.Count; i++) {
                    // Under patterns 121, 112 and 212, REF, VEL and SW get a suffix with the
                    // tilt's PRF number when that number is positive; the default case follows the
                    // same two-pass rule as Message 1.
                    switch (VCP) {
                        case 121:
                        case 112:
                        case 212: {
                                for (var j = 0; j < Indices[i].Count; j++) {
                                    Interweaved.Add(Indices[i][j], new Dictionary<string, string>());
                                    int PRFFile = PRFList[Indices[i][j]];
                                    foreach (string Product in Products[i][j]) {
                                        if ((Product == "REF" || Product == "VEL" || Product == "SW") && PRFFile > 0) Interweaved[Indices[i][j]].Add(Product, Product + "_" + PRFFile);
                                        else Interweaved[Indices[i][j]].Add(Product, Product ?? "");
                                    }
                                }
                                break;
                            }
                        default: {
                                //At the moment this is assuming we always have an even number of interlaced indices needed to build full scans. This is not true of classic.
                                if (Indices[i].Count > 2) throw new Exception("Unsupported sweep count in cut.");
                                Interweaved.Add(Indices[i][0], new Dictionary<string, string>());
                                foreach (string Product in Products[i][0]) Interweaved[Indices[i][0]].Add(Product, Product);

                                if (Indices[i].Count == 2) {
                                    //if only 2, index 0 is batch0, and index 1 is batch 1
                                    Interweaved.Add(Indices[i][1], new Dictionary<string, string>());
                                    foreach (string Product in Products[i][1]) {
                                        if (Products[i][0].Contains(Product)) Interweaved[Indices[i][1]].Add(Product, Product + "_D");
                                        else {
                                            Interweaved[Indices[i][1]].Add(Product, Product);
                                        }
                                    }
                                }
                                break;
                            }
                    }
                }

                LastAngle = double.NegativeInfinity;

                List<Cut> cuts = new List<Cut>();
                int nCut = 0;

                for (var i = 0; i < tilts31.Count; i++) {
                    //Note that this section is per-tilt
                    if ((!tilts31[i].First().isSweepStart() || !tilts31[i].Last().isSweepEnd()) && (ds.Type == DataSeriesType.Live)) {
                        Remaining = Remaining - 1;
                        break;
                    }

                    // Elevation is the result of AngleMath.AverageAngles over the radials, where
                    // the Message 1 branch uses a median.
                    double Elv = GURU2.Utilities.AngleMath.AverageAngles(tilts31[i].Select(x => x.Elevation));

                    // The value is the frequency from the adaptation data, or negative infinity
                    // when there is none, and it is applied to every sweep part of the tilt.
                    double PRF = double.NegativeInfinity;
                    if (s1.RDAAdaptationMessages.Count > 0) PRF = s1.GetFrequency();

                    List<Sweep> SweepParts = GeoreferencedPPI.FromNEXRAD(ds, tilts31[i], Elv, double.PositiveInfinity);
                    foreach (Sweep s in SweepParts) s.RadarInfo.SetFrequency(PRF);

                    foreach (Sweep swp in SweepParts) {
                        Message31 elme = tilts31[i][0];
                        // SwpNum is the message sweep number minus one; CutNum is one less than
                        // the number of cuts closed so far, so tilts before the first closed cut
                        // get -1.
                        swp.SwpNum = elme.SweepNumber - 1;            //Sweep Field
                        swp.CutNum = nCut - 1;               //VCP Field
                        swp.VolNum = s1.VolumeNumber;                     //Volume Scan Field
                    }

                    if (fangles.Count == 0 || Math.Abs(fangles[Statistics.GetClosestIndex(fangles, Elv)] - Elv) > 0.125) {
                        fangles.Add(Elv);
                    }

                    if (actualangles.Count == 0) {
                        actualangles.Add(Elv);
                        sweeps.Add(new List<Sweep>());
                    }

                    bool joinCut = false;
                    List<string> sweepprods = new List<string>();
                    foreach (Sweep sw in SweepParts) sweepprods = sweepprods.Concat(sw.Products).ToList();
                    // A tilt carrying both VEL and RHO starts a new group even at an unchanged
                    // angle, unless it is the very first tilt and group 0 is still empty.
                    joinCut = sweepprods.Contains("VEL") && sweepprods.Contains("RHO");

                    // && binds tighter than ||, so the tilt joins the current group when it is not
                    // a VEL and RHO tilt and its angle is within 0.125, or when it is such a tilt
                    // arriving first.
                    if (!joinCut && Math.Abs(Elv - actualangles.Last()) < 0.125 || joinCut && actualangles.Count == 1 && sweeps[0].Count == 0) {
                        sweeps[sweeps.Count - 1] = sweeps.Last().Concat(SweepParts).ToList();
                    } else {
                        actualangles.Add(Elv);
                        sweeps.Add(SweepParts);
                    }

                    if (Math.Abs(Elv - LastAngle) > 0.125 && !double.IsNegativeInfinity(LastAngle)) {
                        Cut swp = new Cut(sweeps[nCut], nCut, Statistics.GetClosestIndex(fangles, GURU2.Utilities.AngleMath.AverageAngles(sweeps[nCut].Select(x => x.FixedTiltAngle))), VCP);
                        cuts.Add(swp);
                        nCut++;

                        RadarVolume volume1 = RadarVolume.FromNEXRADCuts(cuts, fangles);
                        volume1.VCP = VCP;
                        volume1.NEXRADIndexSweeps();
                        volume1.FileInfo = df;

                        ds.AddOrUpdateDataset(volume1);
                        Dispatcher.SendEvent(new CutLoadedEvent(ds, swp));
                    }

                    LastAngle = Elv;

                    Remaining = Remaining - 1;
                }
                // This branch has no last-tilt step inside the loop, so this check is what closes
                // and publishes the final group.
                if (sweeps.Count != cuts.Count) {
                    Cut swp = new Cut(sweeps[sweeps.Count - 1], nCut, Statistics.GetClosestIndex(fangles, GURU2.Utilities.AngleMath.AverageAngles(sweeps[sweeps.Count - 1].Select(x => x.FixedTiltAngle))), VCP);
                    cuts.Add(swp);
                    nCut++;

                    RadarVolume volume1 = RadarVolume.FromNEXRADCuts(cuts, fangles);
                    volume1.VCP = VCP;
                    volume1.NEXRADIndexSweeps();
                    volume1.FileInfo = df;

                    ds.AddOrUpdateDataset(volume1);
                    Dispatcher.SendEvent(new CutLoadedEvent(ds, swp));
                }

                //Overwrite the file on the loop completion, includes the last partial sweep.
                RadarVolume volume = RadarVolume.FromNEXRADCuts(cuts, fangles);
                volume.VCP = VCP;
                volume.NEXRADIndexSweeps();
                volume.FileInfo = df;

                ds.AddOrUpdateDataset(volume);

                Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, volume));
                return volume;
            }

            return null;
        }

        /// <summary>
        /// Reads a CF/Radial file sweep by sweep. Georeferenced PPI sweeps are gathered as cuts,
        /// and every other sweep type becomes a one-cut volume of its own. The PPIs are assembled
        /// only when no other type was found. Returns null when nothing was built.
        /// </summary>
        public static List<RadarVolume> FromCFRadial(DataSeries ds, DataSources.DataFile df, ref int CurrentOperation) {
            var s1 = new CFRadialVolume(df);

            int nSwps = 1;
            // Without sweep start indices the file is read as a single sweep.
            if (s1.SweepStartIndices != null) nSwps = s1.SweepStartIndices.Length;
            // For radar names beginning with "SR" the beam size and platform type are overridden
            // before any sweep is read.
            if (s1.RadarName.StartsWith("SR")) {
                s1.BeamSize = 2.0f;
                s1.PlatformType = "fixed";
            }

            List<RadarVolume> sAll = new List<RadarVolume>();
            List<Cut> Vol = new List<Cut>();
            List<Sweep> swps = new List<Sweep>();

            CurrentOperation = nSwps;

            for (var s = 0; s < nSwps; s++) {
                // A sweep that cannot be built comes back null and is skipped; CurrentOperation is
                // passed along by reference and also counted down here.
                Sweep swp = Sweep.FromCFRadial(ds, df, s1, s, true, ref CurrentOperation);
                if (swp == null) {
                    continue;
                } else {
                    if (swp.Type == DatasetLayerType.GeoPPI) {
                        swps.Add(swp);
                        Vol.Add(new Cut(swp, -1));
                        GURU2.Events.Dispatcher.SendEvent(new CutLoadedEvent(ds, Vol.Last()));
                    } else {
                        Cut cut = new Cut(swp, -1);
                        Dispatcher.SendEvent(new CutLoadedEvent(ds, cut));
                        sAll.Add(RadarVolume.FromCuts(new List<Cut>() { cut }, new List<double>() { cut.FixedAngle }));
                        Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, sAll.Last()));
                    }
                }

                CurrentOperation = CurrentOperation - 1;
            }
            // Select followed by Count counts every PPI cut, so this value is the number of PPI
            // cuts.
            int MinUniqueAngle = Vol.Select(x => (int)(x.FixedAngle * 10)).Count();
            if (sAll.Count == 0 && swps.Count > 0) {
                if (MinUniqueAngle > 1) {
                    // More than one PPI forms a single volume whose angles are truncated to
                    // tenths, so 0.49 becomes 0.4; a single PPI becomes a volume by itself.
                    var rv = RadarVolume.FromCuts(Vol, Vol.Select(x => (int)(x.FixedAngle * 10) / 10d).ToList());
                    sAll.Add(rv);
                    Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, rv));
                } else {
                    foreach (Cut cut in Vol) {
                        sAll.Add(RadarVolume.FromCuts(new List<Cut>() { cut }, new List<double>() { cut.FixedAngle }));
                        Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, sAll.Last()));
                    }
                }
            }
            return sAll.Count == 0 ? null : sAll;
        }

        /// <summary>
        /// Reads an ODIM volume from the file's decompressed stream and gathers every scan as a PPI
        /// cut. All cuts are assembled into one volume with angles rounded to the nearest tenth,
        /// and null is returned when the file has no scans.
        /// </summary>
        public static List<RadarVolume> FromODIM(DataSeries ds, DataSources.DataFile df, ref int CurrentOperation) {
            ODIM s1 = new ODIM(df.DecompressedStream);

            List<RadarVolume> sAll = new List<RadarVolume>();
            List<Cut> Vol = new List<Cut>();

            CurrentOperation = s1.Scans.Count;

            // Every scan of a polar volume is a PPI.
            for (var s = 0; s < s1.Scans.Count; s++) {
                Sweep swp = new GeoreferencedPPI(s1, df, s);
                Vol.Add(new Cut(swp, -1));
                GURU2.Events.Dispatcher.SendEvent(new CutLoadedEvent(ds, Vol.Last()));
                CurrentOperation = CurrentOperation - 1;
            }
            if (Vol.Count > 0) {
                var rv = RadarVolume.FromCuts(Vol, Vol.Select(x => (int)(x.FixedAngle * 10 + 0.5) / 10d).ToList());
                sAll.Add(rv);
                Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, rv));
            }
            return sAll.Count == 0 ? null : sAll;
        }

        /// <summary>
        /// Reads a Sigmet RAW file the same way as FromCFRadial, except that the result is an empty
        /// list rather than null when nothing was built, and angles are rounded to the nearest
        /// tenth.
        /// </summary>
        public static List<RadarVolume> FromSigmetRAW(DataSeries ds, DataSources.DataFile df, ref int CurrentOperation) {
            SigmetRAWFile s1 = SigmetRAWFile.FromFile(df);

            int nSwps = s1.SweepData.Count;

            List<RadarVolume> sAll = new List<RadarVolume>();
            List<Cut> Vol = new List<Cut>();
            List<Sweep> swps = new List<Sweep>();

            CurrentOperation = nSwps;

            for (var s = 0; s < nSwps; s++) {
                Sweep swp = Sweep.FromSigmetRAW(ds, df, s1, s, true, ref CurrentOperation);
                if (swp.Type == DatasetLayerType.GeoPPI) {
                    swps.Add(swp);
                    Vol.Add(new Cut(swp, -1));
                    GURU2.Events.Dispatcher.SendEvent(new CutLoadedEvent(ds, Vol.Last()));
                } else {
                    Cut cut = new Cut(swp, -1);
                    Dispatcher.SendEvent(new CutLoadedEvent(ds, cut));
                    sAll.Add(RadarVolume.FromCuts(new List<Cut>() { cut }, new List<double>() { cut.FixedAngle }));
                    Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, sAll.Last()));
                }
                CurrentOperation = CurrentOperation - 1;
            }
            if (sAll.Count == 0 && swps.Count > 0) {
                var rv = RadarVolume.FromCuts(Vol, Vol.Select(x => (int)(x.FixedAngle * 10 + 0.5) / 10d).ToList());
                sAll.Add(rv);
                Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, rv));
            }
            return sAll;
        }

        /// <summary>
        /// Reads a UF file the same way as FromSigmetRAW, except that the PPI volume's angles are
        /// truncated to tenths rather than rounded.
        /// </summary>
        public static List<RadarVolume> FromUFVolume(DataSeries ds, DataSources.DataFile df, ref int CurrentOperation) {
            UFVolume s1 = UFVolume.FromFile(df);

            int nSwps = s1.Sweeps.Count;

            List<RadarVolume> sAll = new List<RadarVolume>();
            List<Cut> Vol = new List<Cut>();
            List<Sweep> swps = new List<Sweep>();

            CurrentOperation = nSwps;

            for (var s = 0; s < nSwps; s++) {
                Sweep swp = Sweep.FromUFVolume(ds, df, s1, s, true, ref CurrentOperation);
                if (swp.Type == DatasetLayerType.GeoPPI) {
                    swps.Add(swp);
                    Vol.Add(new Cut(swp, -1));
                    GURU2.Events.Dispatcher.SendEvent(new CutLoadedEvent(ds, Vol.Last()));
                } else {
                    Cut cut = new Cut(swp, -1);
                    Dispatcher.SendEvent(new CutLoadedEvent(ds, cut));
                    sAll.Add(RadarVolume.FromCuts(new List<Cut>() { cut }, new List<double>() { cut.FixedAngle }));
                    Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, sAll.Last()));
                }
                CurrentOperation = CurrentOperation - 1;
            }
            if (sAll.Count == 0 && swps.Count > 0) {
                var rv = RadarVolume.FromCuts(Vol, Vol.Select(x => (int)(x.FixedAngle * 10) / 10d).ToList());
                sAll.Add(rv);
                Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, rv));
            }
            return sAll;
        }

        /// <summary>
        /// Rounds each tilt to the nearest tenth and keeps the first occurrence of each value, in
        /// sweep order. The list must be non-empty, since its first sweep is read unconditionally.
        /// Example: tilts 0.48, 0.52 and 1.46 give [0.5, 1.5].
        /// </summary>
        public static List<double> GetFixedAngles(List<Sweep> swps) {
            List<double> ret = new List<double>();
            ret.Add((double)((int)(swps[0].FixedTiltAngle * 10 + 0.5) / 10f));
            for (var i = 1; i < swps.Count; i++) {
                float Angle = (int)(swps[i].FixedTiltAngle * 10 + 0.5) / 10f;
                if (!ret.Contains(Angle)) ret.Add((double)Angle);
            }
            return ret;
        }

        /// <summary>
        /// Appends radials to OrphanMessage1, opening a new run whenever the sweep number changes.
        /// Radials continuing the sweep number of the last stored run are added to that run, so
        /// repeated calls for one unfinished sweep accumulate in a single list. Example: stored run
        /// for sweep 3, then radials for 3, 3, 4 extend that run and open one new run for 4.
        /// </summary>
        public void StoreOrphanRays(List<Message1> Rays) {
            int Sweep = -1;
            if (OrphanMessage1.Count > 0) Sweep = OrphanMessage1[OrphanMessage1.Count - 1][OrphanMessage1[OrphanMessage1.Count - 1].Count - 1].SweepNumber;
            foreach (Message1 m1 in Rays) {
                if (m1.SweepNumber != Sweep) OrphanMessage1.Add(new List<Message1>());
                OrphanMessage1[OrphanMessage1.Count - 1].Add(m1);
                Sweep = m1.SweepNumber;
            }
        }

        /// <summary>
        /// Message 31 version of the same run-building, writing to OrphanMessage31.
        /// </summary>
        public void StoreOrphanRays(List<Message31> Rays) {
            int Sweep = -1;
            if (OrphanMessage31.Count > 0) Sweep = OrphanMessage31[OrphanMessage31.Count - 1][OrphanMessage31[OrphanMessage31.Count - 1].Count - 1].SweepNumber;
            foreach (Message31 m1 in Rays) {
                if (m1.SweepNumber != Sweep) OrphanMessage31.Add(new List<Message31>());
                OrphanMessage31[OrphanMessage31.Count - 1].Add(m1);
                Sweep = m1.SweepNumber;
            }
        }

        /// <summary>
        /// Returns the FixedAngles list itself, so changes made by a caller show up in the volume's
        /// layers.
        /// </summary>
        public override List<double> GetSlices() {
            return FixedAngles;
        }

        /// <summary>
        /// Returns null for an index outside the buckets, otherwise a new list holding that angle's
        /// cuts in time order.
        /// </summary>
        public override List<DatasetLayerGroup> GetSliceLayerGroups(int Index) {
            if (Index < 0 || Index >= CutsByAngle.Count) return null;
            return CutsByAngle[Index].Select(x => (DatasetLayerGroup)x).ToList();
        }

        /// <summary>
        /// Fixed tolerance of 0.15 that this volume reports for treating two slice angles as equal.
        /// </summary>
        public override double GetSliceEquality() {
            return 0.15d;
        }

        /// <summary>
        /// Sums each sweep's own total; the texture, geometry and data totals below are summed over
        /// Sweeps the same way.
        /// </summary>
        public override long GetMemoryUsageBytes() {
            long StorageTotal = 0;
            foreach (Sweep swp in Sweeps) {
                StorageTotal += swp.GetTotalMemoryUsageBytes();
            }
            return StorageTotal;
        }

        public override long GetTextureMemoryUsageBytes() {
            long StorageTotal = 0;
            foreach (Sweep swp in Sweeps) {
                StorageTotal += swp.GetTextureMemoryUsageBytes();
            }
            return StorageTotal;
        }

        public override long GetGeometryMemoryUsageBytes() {
            long StorageTotal = 0;
            foreach (Sweep swp in Sweeps) {
                StorageTotal += swp.GetGeometryMemoryUsageBytes();
            }
            return StorageTotal;
        }

        public override long GetDataMemoryUsageBytes() {
            long StorageTotal = 0;
            foreach (Sweep swp in Sweeps) {
                StorageTotal += swp.GetDataMemoryUsageBytes();
            }
            return StorageTotal;
        }

        #region IDisposable Dispose
        /// <summary>
        /// The disposed flag makes repeat calls do nothing. The handle is disposed only on the
        /// explicit path, while the sweeps are disposed and all lists cleared on both paths.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!disposed) {
                if (disposing) {
                    handle.Dispose();
                }

                foreach (Sweep s in Sweeps) s.Dispose();
                Sweeps.Clear();

                Cuts.Clear();
                CutsByAngle.Clear();
                AnalysisSweeps.Clear();

                disposed = true;
            }
        }

        public override void Dispose() {
            // Do not change this code. Put clean-up code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~RadarVolume() {
        }
        #endregion
    }
}
