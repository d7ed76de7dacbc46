/*
 * Builds and draws a range-height sweep: a triangle mesh in the vertical plane of the sweep, plus
 * one float texture per product. Rays come from DORADE or CF/Radial files through the base
 * constructors, or from rays that FromExtractedRays takes out of another sweep. Between calls,
 * Rays stays in its original Index order. Geometry and textures are built while it is briefly
 * sorted by elevation, so texture row i is the i-th ray by elevation, and the mesh gives that ray
 * row coordinates i-0.5 to i+0.5. Ray lookups use a slot table keyed by angle, refined by walking
 * to neighbouring rays. The mesh, textures and terrain line belong to each instance and are
 * released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GURU2.Utilities;
using GURU2.GIS;
using GURU2.Rendering;
using GURU2.Events;
using GURU2.Data.DataSources;
using SlimDX.Direct3D11;
using SlimDX;
using System.Diagnostics;
using GURU2.GIS.Terrain;
using GURU2.GIS.Projections;
using Gavaghan.Geodesy;

namespace GURU2.Data
{
    /// <summary>
    /// A range-height sweep layer. Each ray's RawElevation is the swept angle, and FixedTiltAngle
    /// is used as the compass bearing of the vertical plane.
    /// </summary>
    public class RHI : Sweep
    {
        /// <summary>
        /// Triangle mesh covering all rays, with the beam-adjacency textures attached. It is
        /// replaced by RegenerateGeometry and released in Dispose.
        /// </summary>
        public MeshDatasetGeometry vbo;

        public GeographicalRegion Region = null;
        /// <summary>
        /// Ground point reached from the radar along FixedTiltAngle after SweepRange metres. Set in
        /// every constructor path and used for SyncOverlay.
        /// </summary>
        public GlobalCoordinates EndPoint;
        public Lambert projection;
        /// <summary>
        /// One texture per entry in Products, in the same order, so a product code indexes straight
        /// into this list.
        /// </summary>
        public List<TextureObject2D> TextureData = new List<TextureObject2D>();
        /// <summary>
        /// Line-list terrain profile from GetTerrain. It is null until that runs, and each call
        /// replaces it.
        /// </summary>
        public PrecalculatedGeometry TerrainVBO = null;
        /// <summary>
        /// Stays at negative infinity until a constructor path sets it to the far range of the
        /// sweep in metres.
        /// </summary>
        double SweepRange = double.NegativeInfinity;
        /// <summary>
        /// True only for sweeps made by FromExtractedRays. It makes GetRay, GetCloseRay and
        /// GetBeamAdjacency treat the rays as one contiguous, non-wrapping fan.
        /// </summary>
        bool Extracted = false;

        public override string GetDescription() {
            // Joins the radar name, the start time, the radar name again, and FixedTiltAngle to
            // two decimals.
            return RadarInfo.Name + " " + GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss") + " " + RadarInfo.Name + " " + FixedTiltAngle.ToString("0.00") + "° RHI";
        }

        public override List<string> GetProducts() {
            return Products;
        }

        public override DateTime GetStartTime() {
            // Uses the first ray in the current list order, which is Index order outside
            // construction. Enumerable.First throws if Rays is empty.
            return Rays.First().Time;
        }

        public override DateTime GetEndTime() {
            return Rays.Last().Time;
        }

        /// <summary>
        /// Finds the ray covering Angle, or returns -1 when no ray lies within RayTolerance. In
        /// non-extracted sweeps it reads the slot table without any offset: slot = round(Angle /
        /// AngleDivisor).
        /// </summary>
        public override int GetRay(double Angle) {
            try {
                if (Extracted) {
                    // The accepted window runs from half a beam below the first ray in list order
                    // to half a beam above the last, with both ends excluded. For example, rays
                    // from 0.5° to 20° with a 1° beam accept 0° < Angle < 20.5°.
                    if (Angle < Rays.Last().RawElevation + RadarInfo.BeamWidth / 2 && Angle > Rays.First().RawElevation - RadarInfo.BeamWidth / 2) return GetClosestRay(Angle);
                    return -1;
                }

                // Rounds to the nearest slot by adding 0.5 before truncating. With AngleDivisor
                // 0.5, an angle of 10.3 gives (int)(20.6 + 0.5) = 21.
                int LookupIndex = (int)(Angle / AngleDivisor + 0.5);
                int RayIndex = -1;
                // The primary slot is bounds-checked, so an out-of-range angle falls through to
                // the tolerance probes instead of throwing.
                if (LookupIndex >= 0 && LookupIndex < RayLookupTable.Length) RayIndex = RayLookupTable[LookupIndex];
                // An empty slot is retried one RayTolerance higher. A probe exactly one past the
                // end wraps to slot 0; anything further throws, and the catch turns that into -1.
                if (RayIndex == -1) {
                    int ToleranceIndex = (int)((Angle + RayTolerance) / AngleDivisor + 0.5);
                    if (ToleranceIndex == RayLookupTable.Length) ToleranceIndex = 0;
                    RayIndex = RayLookupTable[ToleranceIndex];
                    if (RayIndex == -1) {
                        ToleranceIndex = (int)((Angle - RayTolerance) / AngleDivisor + 0.5);
                        // The lower probe wraps a negative slot to the last one, so the table is
                        // treated as circular in both directions.
                        if (ToleranceIndex < 0) ToleranceIndex = RayLookupTable.Length - 1;
                        RayIndex = RayLookupTable[ToleranceIndex];
                        if (RayIndex == -1) return -1;
                    }
                }

                // A slot only points to a nearby ray. Both list neighbours, wrapping at the ends,
                // are compared to decide which way to walk toward the closer one.
                int PrevIndex = RayIndex - 1;
                int NextIndex = RayIndex + 1;
                if (PrevIndex < 0) PrevIndex = Rays.Count - 1;
                if (NextIndex == Rays.Count) NextIndex = 0;
                double PrevSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[PrevIndex].RawElevation);
                double NextSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[NextIndex].RawElevation);
                // Walks backward only when the previous neighbour is strictly closer; a tie walks
                // forward.
                int Step = PrevSeparation < NextSeparation ? -1 : 1;

                int CandidateIndex = RayIndex + Step;
                if (CandidateIndex < 0) CandidateIndex = Rays.Count - 1;
                if (CandidateIndex == Rays.Count) CandidateIndex = 0;
                double CurrentSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[RayIndex].RawElevation);
                double CandidateSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[CandidateIndex].RawElevation);
                // Moves while the next candidate is strictly closer, so the separation keeps
                // shrinking and the loop ends at a local minimum. Example: Angle 10.0 with rays at
                // 9.0, 9.5, 10.1, 10.6, starting at 9.5. The previous ray is 1.0 away and the next
                // is 0.1 away, so it steps forward to 10.1. The candidate 10.6 is 0.6 away, so it
                // stops at 10.1.
                while (CandidateSeparation < CurrentSeparation) {
                    RayIndex = CandidateIndex;
                    CandidateIndex += Step;
                    if (CandidateIndex < 0) CandidateIndex = Rays.Count - 1;
                    if (CandidateIndex == Rays.Count) CandidateIndex = 0;
                    CurrentSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[RayIndex].RawElevation);
                    CandidateSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[CandidateIndex].RawElevation);
                }

                // Even after finding the nearest ray, the result is accepted only within
                // RayTolerance; otherwise -1.
                if (AngleMath.GetAzimuthalSeparation(Angle, Rays[RayIndex].RawElevation) < RayTolerance) return RayIndex;
                return -1;
            } catch {
                // Any exception, such as a probe index past the table or an empty Rays list, ends
                // in -1.
                return -1;
            }
        }

        /// <summary>
        /// Works like GetRay, but the final acceptance uses the caller's Tolerance. The slot probes
        /// still widen by RayTolerance. The primary slot is not bounds-checked, so an out-of-range
        /// angle reaches the catch and returns -1.
        /// </summary>
        public override int GetCloseRay(double Angle, double Tolerance) {
            try {
                if (Extracted) {
                    if (Angle < Rays.Last().RawElevation + RadarInfo.BeamWidth / 2 && Angle > Rays.First().RawElevation - RadarInfo.BeamWidth / 2) return GetClosestRay(Angle);
                    return -1;
                }

                int LookupIndex = (int)(Angle / AngleDivisor + 0.5);
                int RayIndex = RayLookupTable[LookupIndex];
                if (RayIndex == -1) {
                    int ToleranceIndex = (int)((Angle + RayTolerance) / AngleDivisor + 0.5);
                    if (ToleranceIndex == RayLookupTable.Length) ToleranceIndex = 0;
                    RayIndex = RayLookupTable[ToleranceIndex];
                    if (RayIndex == -1) {
                        ToleranceIndex = (int)((Angle - RayTolerance) / AngleDivisor + 0.5);
                        if (ToleranceIndex < 0) ToleranceIndex = RayLookupTable.Length - 1;
                        RayIndex = RayLookupTable[ToleranceIndex];
                        if (RayIndex == -1) return -1;
                    }
                }

                int PrevIndex = RayIndex - 1;
                int NextIndex = RayIndex + 1;
                if (PrevIndex < 0) PrevIndex = Rays.Count - 1;
                if (NextIndex == Rays.Count) NextIndex = 0;
                double PrevSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[PrevIndex].RawElevation);
                double NextSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[NextIndex].RawElevation);
                int Step = PrevSeparation < NextSeparation ? -1 : 1;

                int CandidateIndex = RayIndex + Step;
                if (CandidateIndex < 0) CandidateIndex = Rays.Count - 1;
                if (CandidateIndex == Rays.Count) CandidateIndex = 0;
                double CurrentSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[RayIndex].RawElevation);
                double CandidateSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[CandidateIndex].RawElevation);
                while (CandidateSeparation < CurrentSeparation) {
                    RayIndex = CandidateIndex;
                    CandidateIndex += Step;
                    if (CandidateIndex < 0) CandidateIndex = Rays.Count - 1;
                    if (CandidateIndex == Rays.Count) CandidateIndex = 0;
                    CurrentSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[RayIndex].RawElevation);
                    CandidateSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[CandidateIndex].RawElevation);
                }

                // Only this comparison differs from GetRay. A Tolerance larger than RayTolerance
                // can accept rays that GetRay rejects.
                if (AngleMath.GetAzimuthalSeparation(Angle, Rays[RayIndex].RawElevation) < Tolerance) return RayIndex;
                return -1;
            } catch {
                return -1;
            }
        }

        /// <summary>
        /// Returns the nearest ray with no distance limit. The extracted branches of GetRay and
        /// GetCloseRay use it after their own window check.
        /// </summary>
        public override int GetClosestRay(double Angle) {
            try {
                int LookupIndex = (int)(Angle / AngleDivisor + 0.5);
                int RayIndex = RayLookupTable[LookupIndex];
                if (RayIndex == -1) {
                    // Searches outward from an empty slot one step at a time. At each offset the
                    // slot above wins over the slot below, and each side wraps once around the
                    // table. Example: if slot 10 is empty and slots 9 and 11 are both filled,
                    // offset 1 picks slot 11. If the table holds no ray, the offsets eventually
                    // pass beyond a single wrap, the index throws, and the catch returns -1.
                    int Offset = 1;
                    while (RayIndex == -1) {
                        int Above = LookupIndex + Offset;
                        int Below = LookupIndex - Offset;
                        if (!(Above < RayLookupTable.Length)) Above -= RayLookupTable.Length;
                        if (Below < 0) Below += RayLookupTable.Length;
                        if (RayLookupTable[Above] > -1) RayIndex = RayLookupTable[Above];
                        else if (RayLookupTable[Below] > -1) RayIndex = RayLookupTable[Below];
                        Offset++;
                    }
                }

                int PrevIndex = RayIndex - 1;
                int NextIndex = RayIndex + 1;
                if (PrevIndex < 0) PrevIndex = Rays.Count - 1;
                if (NextIndex == Rays.Count) NextIndex = 0;
                double PrevSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[PrevIndex].RawElevation);
                double NextSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[NextIndex].RawElevation);
                int Step = PrevSeparation < NextSeparation ? -1 : 1;

                int CandidateIndex = RayIndex + Step;
                if (CandidateIndex < 0) CandidateIndex = Rays.Count - 1;
                if (CandidateIndex == Rays.Count) CandidateIndex = 0;
                double CurrentSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[RayIndex].RawElevation);
                double CandidateSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[CandidateIndex].RawElevation);
                while (CandidateSeparation < CurrentSeparation) {
                    RayIndex = CandidateIndex;
                    CandidateIndex += Step;
                    if (CandidateIndex < 0) CandidateIndex = Rays.Count - 1;
                    if (CandidateIndex == Rays.Count) CandidateIndex = 0;
                    CurrentSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[RayIndex].RawElevation);
                    CandidateSeparation = AngleMath.GetAzimuthalSeparation(Angle, Rays[CandidateIndex].RawElevation);
                }

                // There is no tolerance check, so the ray the walk settles on is returned however
                // far it is from Angle.
                return RayIndex;
            } catch {
                return -1;
            }
        }

        /// <summary>
        /// Takes the signed separation between each ray and the next one in the current list order.
        /// BuildGeometry calls this before sorting, so that means Index order. The median keeps a
        /// few out-of-order rays from flipping the result.
        /// </summary>
        public override int GetRotationDirection() {
            List<double> Separations = new List<double>();
            for (int i = 0; i < Rays.Count - 1; i++) {
                Separations.Add(AngleMath.GetSignedAzimuthalSeparation(Rays[i].RawElevation, Rays[i + 1].RawElevation));
            }
            double MedianSeparation = Statistics.Median(Separations);
            // A positive median maps to 0; zero or negative maps to 1. The value is stored in
            // RotatesClockwise as well as returned.
            int Direction = MedianSeparation > 0 ? 0 : 1;
            RotatesClockwise = Direction;
            return Direction;
        }

        /// <summary>
        /// Gives one flag per ray in each list: 1 when the ray shares an edge with the following
        /// (NextAdjacency) or preceding (PrevAdjacency) ray in the current list order.
        /// BuildGeometry calls it with Rays sorted by elevation, so its flags refer to elevation
        /// neighbours.
        /// </summary>
        public override void GetBeamAdjacency(out List<byte> NextAdjacency, out List<byte> PrevAdjacency) {
            NextAdjacency = new List<byte>();
            PrevAdjacency = new List<byte>();
            // Extracted fans are open only at their ends: the first ray has no lower neighbour and
            // the last has no upper one. With a single ray, each list gets two entries instead of
            // one.
            if (Extracted) {
                PrevAdjacency.Add(0);
                NextAdjacency.Add(1);
                for (int i = 1; i < Rays.Count - 1; i++) {
                    PrevAdjacency.Add(1);
                    NextAdjacency.Add(1);
                }
                PrevAdjacency.Add(1);
                NextAdjacency.Add(0);
            } else {
                // The last ray is compared with the first, so a sweep that closes on itself can be
                // marked adjacent across the wrap.
                for (int i = 0; i < Rays.Count; i++) {
                    int Next = i + 1;
                    if (Next == Rays.Count) Next = 0;
                    byte Adjacent = 0;
                    // Adjacent when half the gap is under RayTolerance. With a tolerance of 0.75°,
                    // a 1° gap gives 0.5 (adjacent) and a 2° gap gives 1.0 (not adjacent).
                    if (AngleMath.GetAzimuthalSeparation(Rays[i].RawElevation, Rays[Next].RawElevation) / 2 < RayTolerance) Adjacent = 1;
                    NextAdjacency.Add(Adjacent);
                }
                for (int i = 0; i < Rays.Count; i++) {
                    int Prev = i - 1;
                    if (Prev == -1) Prev = Rays.Count - 1;
                    byte Adjacent = 0;
                    if (AngleMath.GetAzimuthalSeparation(Rays[i].RawElevation, Rays[Prev].RawElevation) / 2 < RayTolerance) Adjacent = 1;
                    PrevAdjacency.Add(Adjacent);
                }
            }
        }

        /// <summary>
        /// Projects from the radar site, at AltitudeMSL plus AntennaHeightAGL, along the given
        /// azimuth, elevation and range.
        /// </summary>
        public override BeamGeometry GeometryToTarget(double Azimuth, double Elevation, double Range) {
            return BeamGeometry.ToTarget(new GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL, Azimuth, Elevation, Range);
        }

        /// <summary>
        /// X and Y are the horizontal distance and height in the sweep's vertical plane, matching
        /// the mesh layout in BuildGeometry. The function returns null when no ray lies within
        /// RayTolerance of the pointing angle.
        /// </summary>
        public override BeamGeometry GeometryFromTarget(double X, double Y) {
            int RayIndex = GetRay(GetPointingAngle(X, Y));
            if (RayIndex == -1) return null;

            Ray TargetRay = Rays[RayIndex];
            GlobalCoordinates RadarCoordinates = TargetRay.RadarLocation.Coordinates;
            // Slant range is the straight-line distance to the point. Example: X = 3000, Y = 4000
            // gives an angle of about 53.13° and a range of 5000.
            double Range = Math.Sqrt(X * X + Y * Y);
            // Uses the matched ray's own radar location, azimuth and raw elevation, not the site
            // values in RadarInfo.
            return BeamGeometry.ToTarget(RadarCoordinates, TargetRay.RadarLocation.Elevation, TargetRay.Azimuth, TargetRay.RawElevation, Range);
        }

        /// <summary>
        /// Angle above the horizontal axis in degrees, passed through AngleMath.BoundAngle.
        /// </summary>
        public double GetPointingAngle(double X, double Y) {
            return AngleMath.BoundAngle(AngleMath.Degrees(Math.Atan2(Y, X)));
        }

        /// <summary>
        /// Empty instance that FromExtractedRays fills field by field.
        /// </summary>
        public RHI() {
        
        }

        /// <summary>
        /// The order matters. BuildGeometry first computes bounds and the mesh, then puts Rays back
        /// in Index order. The textures are then built under elevation order so their rows match
        /// the mesh's row coordinates.
        /// </summary>
        public RHI(DORADESweep swp, DataFile df)
            : base(swp, df) {
            
            Type = DatasetLayerType.GeoRHI;
            vbo = BuildGeometry();
            // Sort by elevation angle
            Rays = Rays.OrderBy(x => x.RawElevation).ToList();
            for (int i = 0; i < Products.Count; i++) TextureData.Add(GenerateProductTexture(i));
            // Resort in original order
            Rays = Rays.OrderBy(x => x.Index).ToList();

            UpdateExtrema();
            Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + FixedTiltAngle.ToString("0.0") + "_" + RadarInfo.Name;
            GenerateDescriptionLabel();

            // Far range of the first ray in Index order, in metres. For example, 2000 m to the
            // first gate plus 1000 gates of 150 m gives 152000 m.
            SweepRange = Rays[0].RangeToFirstGate + Rays[0].GateCount * Rays[0].GateSize;
            
            GeodeticCalculator calc = new GeodeticCalculator();
            // Solves the direct geodesic problem on WGS84, going from the radar along
            // FixedTiltAngle as the bearing for SweepRange metres.
            EndPoint = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, new GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), FixedTiltAngle, SweepRange);
            
            projection = new Lambert(RadarInfo.Latitude, RadarInfo.Longitude, RadarInfo.Latitude);
            // Two-point line from the radar to EndPoint in int32 fixed-point degrees. Latitude is
            // scaled by 2^31/90 and longitude by 2^31/180, so 45° latitude becomes 1073741824 and
            // -90° longitude becomes -1073741824. The index pair {0, 1} makes one segment.
            SyncOverlay = new GISGeometry(GISTopology.Lines, IndexBitWidth.int32, new int[] { (int)(RadarInfo.Latitude * (2147483648.0 / 90)), (int)(EndPoint.Latitude.Degrees * (2147483648.0 / 90)) }, new int[] { (int)(RadarInfo.Longitude * (2147483648.0 / 180)), (int)(EndPoint.Longitude.Degrees * (2147483648.0 / 180)) }, new int[2], new int[2] { 0, 1 });

        }

        /// <summary>
        /// Same build sequence as the DORADE constructor, for the sweep at SweepIndex within a
        /// CF/Radial volume.
        /// </summary>
        public RHI(CFRadialVolume swp, DataFile df, int SweepIndex)
            : base(swp, df, SweepIndex) {
            
            Type = DatasetLayerType.GeoRHI;
            vbo = BuildGeometry();
            // Sort by elevation angle
            Rays = Rays.OrderBy(x => x.RawElevation).ToList();
            for (int i = 0; i < Products.Count; i++) TextureData.Add(GenerateProductTexture(i));
            // Resort in original order
            Rays = Rays.OrderBy(x => x.Index).ToList();

            UpdateExtrema();
            Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + FixedTiltAngle.ToString("0.0") + "_" + RadarInfo.Name;
            GenerateDescriptionLabel();
            SweepRange = Rays[0].RangeToFirstGate + Rays[0].GateCount * Rays[0].GateSize;

            GeodeticCalculator calc = new GeodeticCalculator();
            EndPoint = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, new GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), FixedTiltAngle, SweepRange);

            projection = new Lambert(RadarInfo.Latitude, RadarInfo.Longitude, RadarInfo.Latitude);
            SyncOverlay = new GISGeometry(GISTopology.Lines, IndexBitWidth.int32, new int[] { (int)(RadarInfo.Latitude * (2147483648.0 / 90)), (int)(EndPoint.Latitude.Degrees * (2147483648.0 / 90)) }, new int[] { (int)(RadarInfo.Longitude * (2147483648.0 / 180)), (int)(EndPoint.Longitude.Degrees * (2147483648.0 / 180)) }, new int[2], new int[2] { 0, 1 });
        }

        /// <summary>
        /// Builds an RHI from rays already taken out of another sweep near Azimuth. It copies the
        /// site description, sets the tolerance and slot table from the ray spacing, builds a mesh
        /// with fixed-width beams, and announces the result with a SweepLoadedEvent for ds.
        /// </summary>
        public static RHI FromExtractedRays(DataSeries ds, Sweep SourceSweep, List<string> Products, List<Ray> Rays, float Azimuth) {
            Stopwatch watch = new Stopwatch();
            RHI rhi = new RHI();
            rhi.Type = DatasetLayerType.GeoRHI;
            rhi.Extracted = true;
            rhi.FileInfo = SourceSweep.FileInfo;
            // Starts a new Radar from the source frequency and copies the site fields one by one.
            // Antenna height is forced to 0, so only AltitudeMSL sets the beam origin height.
            rhi.RadarInfo = new Radar(SourceSweep.RadarInfo.Frequency);
            rhi.RadarInfo.AltitudeMSL = SourceSweep.RadarInfo.AltitudeMSL;
            rhi.RadarInfo.AntennaHeightAGL = 0;
            rhi.RadarInfo.AntennaHeading = SourceSweep.RadarInfo.AntennaHeading;
            rhi.RadarInfo.AntennaSpeed = SourceSweep.RadarInfo.AntennaSpeed;
            rhi.RadarInfo.BeamWidth = SourceSweep.RadarInfo.BeamWidth;
            rhi.RadarInfo.Frequency = SourceSweep.RadarInfo.Frequency;
            rhi.RadarInfo.Latitude = SourceSweep.RadarInfo.Latitude;
            rhi.RadarInfo.Longitude = SourceSweep.RadarInfo.Longitude;
            rhi.RadarInfo.Name = SourceSweep.RadarInfo.Name;

            // Altitudes below -1000 m are treated as missing and replaced with sea level.
            if (rhi.RadarInfo.AltitudeMSL < -1000) rhi.RadarInfo.AltitudeMSL = 0;

            rhi.SwpNum = 0;
            rhi.CutNum = 0;
            rhi.VolNum = 0;
            rhi.FixedTiltAngle = Azimuth;

            double MedianSpacing;
            float FixedAzimuth = Azimuth;

            // A beam width under 0.1° is replaced with 1°, which keeps RayTolerance and the bounds
            // in BuildGeometry from collapsing.
            if (rhi.RadarInfo.BeamWidth < 0.1) rhi.RadarInfo.BeamWidth = 1;

            // Calculate median angular spacing
            List<double> angles = new List<double>();
            foreach (Ray ray in Rays) {
                angles.Add(ray.RawElevation);
            }

            List<double> BeamSpacingList = new List<double>();
            // Spacing is measured between consecutive rays in the order given. The median equals
            // the real elevation step only when list neighbours are also elevation neighbours.
            for (int i = 0; i < angles.Count() - 1; i++) {
                BeamSpacingList.Add(AngleMath.GetAzimuthalSeparation(angles[i], angles[i + 1]));
            }
            MedianSpacing = Statistics.Median(BeamSpacingList);

            int TotalGates = 0;
            int MaxGates = -1;
            foreach (Ray ray in Rays) {
                TotalGates += ray.GateCount;
                if (ray.GateCount > MaxGates) MaxGates = ray.GateCount;
            }

            rhi.Units = new Dictionary<string, string>();
            foreach (string x in SourceSweep.Units.Keys) rhi.Units.Add(x, SourceSweep.Units[x]);

            watch.Restart();
            for (int i = 0; i < Rays.Count; i++) {
                // Half of spacing plus beam width. For example, 0.5° spacing and a 1° beam give
                // 0.75°. The same value is assigned on every pass.
                rhi.RayTolerance = (float)(MedianSpacing + rhi.RadarInfo.BeamWidth) / 2f;
                Ray thisRay = Rays[i];
                rhi.AddRay(thisRay);
            }
            watch.Stop();

            // Replaces the Azimuth argument with the median azimuth of the added rays. Name,
            // EndPoint and SyncOverlay below all use this median.
            rhi.FixedTiltAngle = Statistics.Median(rhi.Rays.Select(x => x.Azimuth));
            rhi.GateCount = MaxGates;
            rhi.Products = Products;
            // Slots are two spacings wide, so two rays can fall into one slot; the later ray in
            // the list overwrites the earlier one.
            rhi.AngleDivisor = (float)
                (MedianSpacing * 2);
            // Covers 200° of elevation. A 1° divisor gives round(200) + 1 = 201 slots.
            rhi.RayLookupTable = new int[(int)((200 / rhi.AngleDivisor) + 0.5) + 1];

            for (int i = 0; i < rhi.RayLookupTable.Length; i++) rhi.RayLookupTable[i] = -1;

            // Offsets each elevation by 100°, so -100° to 100° maps into the table. With a 1°
            // divisor, 10.3° goes to slot (int)(110.3 + 0.5) = 110. An elevation outside that
            // range indexes past the table and throws here.
            for (int i = 0; i < rhi.Rays.Count(); i++) rhi.RayLookupTable[(int)((rhi.Rays[i].RawElevation + 100) / rhi.AngleDivisor + 0.5)] = i;

            watch.Restart();
            // RayTolerance must already be set, because with Extracted true every bound is the
            // ray's Elevation plus or minus RayTolerance.
            rhi.vbo = rhi.BuildGeometry(true);
            watch.Stop();

            // Sort by elevation angle
            rhi.Rays = rhi.Rays.OrderBy(x => x.RawElevation).ToList();
            for (int i = 0; i < rhi.Products.Count; i++) rhi.TextureData.Add(rhi.GenerateProductTexture(i));
            // Resort in original order
            rhi.Rays = rhi.Rays.OrderBy(x => x.Index).ToList();


            rhi.Name = rhi.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + rhi.FixedTiltAngle.ToString("0.0") + "_" + rhi.RadarInfo.Name;
            rhi.UpdateExtrema();

            // Uses the longest ray's gate count rather than the first ray's, so the end point
            // reaches the farthest gate of any ray.
            rhi.SweepRange = rhi.Rays[0].RangeToFirstGate + MaxGates * rhi.Rays[0].GateSize;
            GeodeticCalculator calc = new GeodeticCalculator();
            rhi.EndPoint = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, new GlobalCoordinates(rhi.RadarInfo.Latitude, rhi.RadarInfo.Longitude), rhi.FixedTiltAngle, rhi.SweepRange);

            rhi.projection = new Lambert(rhi.RadarInfo.Latitude, rhi.RadarInfo.Longitude, rhi.RadarInfo.Latitude);
            rhi.SyncOverlay = new GISGeometry(GISTopology.Lines, IndexBitWidth.int32, new int[] { (int)(rhi.RadarInfo.Latitude * (2147483648.0 / 90)), (int)(rhi.EndPoint.Latitude.Degrees * (2147483648.0 / 90)) }, new int[] { (int)(rhi.RadarInfo.Longitude * (2147483648.0 / 180)), (int)(rhi.EndPoint.Longitude.Degrees * (2147483648.0 / 180)) }, new int[2], new int[2] { 0, 1 });

            // Sent only after every field and GPU resource is in place.
            Dispatcher.SendEvent(new SweepLoadedEvent(ds, rhi));

            return rhi;
        }

        /// <summary>
        /// Sorts the rays by elevation, gives each one a bottom and top bound, and builds a grid of
        /// vertices. The grid has one row per beam edge and a column every SubdivisionRayLength
        /// gates. Each ray's strip becomes two triangles per column gap. It leaves Rays in Index
        /// order on return and sets RotatesClockwise as a side effect.
        /// </summary>
        protected MeshDatasetGeometry BuildGeometry(bool Extracted = false) {
            // Calculate bounds for all rays
            GetRotationDirection();

            Stopwatch watch = new Stopwatch();
            watch.Start();
            // Bounds use Elevation, while the sort key is RawElevation.
            Rays = Rays.OrderBy(x => x.RawElevation).ToList();
            // BoundaryRatio is twice RayTolerance divided by the beam width; with a tolerance of
            // 0.75° and a 1° beam it is 1.5. For extracted sweeps the comparison threshold becomes
            // negative infinity, so neither comparison below can succeed and both bounds come from
            // the else branches.
            double BoundaryRatio = this.RayTolerance * 2f / RadarInfo.BeamWidth;
            double BoundaryThreshold = Extracted ? double.NegativeInfinity : BoundaryRatio;
            // Neighbours wrap, so the lowest ray's lower neighbour is the highest ray, and the
            // other way round.
            for (int i = 0; i < Rays.Count(); i++) {
                int iMinus1 = i - 1 >= 0 ? i - 1 : (Rays.Count - 1);
                int iPlus1 = i + 1 < Rays.Count ? i + 1 : 0;

                double AngleSeparationMinus = (Rays[i].Elevation - Rays[iMinus1].Elevation) / 2;
                // When the lower neighbour is close enough and already has a top bound, this ray's
                // bottom reuses it so the two strips share an edge. Otherwise the bottom sits
                // RayTolerance below the elevation, because BeamWidth * BoundaryRatio / 2 equals
                // RayTolerance.
                if (AngleSeparationMinus < BoundaryThreshold && !double.IsNegativeInfinity(Rays[iMinus1].TopBound)) Rays[i].BottomBound = Rays[iMinus1].TopBound;
                else Rays[i].BottomBound = Rays[i].Elevation - RadarInfo.BeamWidth * BoundaryRatio / 2;

                double AngleSeparationPlus = (Rays[iPlus1].Elevation - Rays[i].Elevation) / 2;
                // The top of a close pair is the midpoint. For rays at 10° and 11° with a 1.5
                // threshold, half the gap is 0.5, so the top of the 10° ray is 10.5°. The bottom
                // of the 11° ray then takes that same 10.5°.
                if (AngleSeparationPlus < BoundaryThreshold) Rays[i].TopBound = Rays[i].Elevation + AngleSeparationPlus;
                else Rays[i].TopBound = Rays[i].Elevation + RadarInfo.BeamWidth * BoundaryRatio / 2;
            }
            watch.Stop();

            List<byte> NextAdjacency;
            List<byte> PrevAdjacency;
            // Taken while Rays is still sorted, so flag i refers to the same ray as index i in the
            // loops below.
            GetBeamAdjacency(out NextAdjacency, out PrevAdjacency);

            double startRng = Rays[0].RangeToFirstGate;
            double gateSize = Rays[0].GateSize;

            // Range to the first gate measured in gates. For 300 m and 150 m gates this is 2, so a
            // column at gate RI samples texture column RI - 2.
            float signedHalfBeamOffsetInSamples = (float)(startRng / gateSize);

            double SubdivisionRange = 25000; // 25 km
            // Number of gates between vertex columns, covering 25 km. With 150 m gates this is
            // (int)(166.67) + 1 = 167, and it is never below 1.
            int SubdivisionRayLength = Math.Max(1, (int)((SubdivisionRange / gateSize)) + 1);

            int JoinCount = NextAdjacency.Where(x => x == 0).Count();

            // One bottom-edge row per ray, plus one top-edge row for each ray with no upper
            // neighbour, plus one row for the closing edge. When the highest ray has no upper
            // neighbour, that last row is never written or indexed and stays at zero.
            int nRays = Rays.Count + JoinCount + 1;

            // Vertex columns needed to reach GateCount. For example, 1000 gates at 167 per step
            // gives ceil(5.99) + 1 = 7 columns, the last one at gate 1002.
            int TotalGates = (int)Math.Ceiling(((double)GateCount / SubdivisionRayLength)) + 1;

            float[,] yVals = new float[nRays, TotalGates];
            float[,] xVals = new float[nRays, TotalGates];

            float[,] xGates = new float[nRays, TotalGates];
            float[,] yGates = new float[nRays, TotalGates];
            int[,] indexer = new int[nRays, TotalGates];

            // Bytes per vertex: four floats for x, y, gate coordinate and ray coordinate.
            int rs = 16;
            int nVert = nRays * TotalGates;
            int RayIndex = 0;
            int InnerIndex = 0;
            for (int i = 0; i < Rays.Count; i++) {
                for (int j = 0; j < TotalGates; j++) {

                    // Range is taken from the gate index alone. The first-gate offset is applied
                    // to the texture coordinate GI instead.
                    int RI = j * SubdivisionRayLength;
                    double Range = RI * gateSize;

                    float GI = RI - signedHalfBeamOffsetInSamples;
                    
                    // Ray coordinate of this ray's bottom edge in texture row units; the top edge
                    // uses i + 0.5.
                    float rI = i - 0.5f;

                    // Flat polar layout in the vertical plane: x is horizontal distance and y is
                    // height, with no earth-curvature term.
                    yVals[RayIndex, j] = (float)(Math.Sin(AngleMath.Radians(Rays[i].BottomBound)) * Range);
                    xVals[RayIndex, j] = (float)(Math.Cos(AngleMath.Radians(Rays[i].BottomBound)) * Range);

                    xGates[RayIndex, j] = GI;
                    yGates[RayIndex, j] = rI;
                    indexer[RayIndex, j] = InnerIndex;
                    InnerIndex++;
                }
                RayIndex++;

                // A ray with no upper neighbour gets its own top-edge row at TopBound, so its
                // strip ends there instead of running on to the next ray.
                if (NextAdjacency[i] == 0) {
                    for (int j = 0; j < TotalGates; j++) {
                        int RI = j * SubdivisionRayLength;
                        double Range = RI * gateSize;

                        float GI = RI - signedHalfBeamOffsetInSamples;

                        float rI = i + 0.5f;

                        yVals[RayIndex, j] = (float)(Math.Sin(AngleMath.Radians(Rays[i].TopBound)) * Range);
                        xVals[RayIndex, j] = (float)(Math.Cos(AngleMath.Radians(Rays[i].TopBound)) * Range);

                        xGates[RayIndex, j] = GI;
                        yGates[RayIndex, j] = rI;
                        indexer[RayIndex, j] = InnerIndex;
                        InnerIndex++;
                    }
                    RayIndex++;
                } else if (i == Rays.Count - 1 && NextAdjacency[i] == 1) {
                    for (int j = 0; j < TotalGates; j++) {
                        int RI = j * SubdivisionRayLength;
                        double Range = RI * gateSize;

                        float GI = RI - signedHalfBeamOffsetInSamples;

                        float rI = i + 0.5f;

                        yVals[RayIndex, j] = yVals[0, j];
                        xVals[RayIndex, j] = xVals[0, j];

                        xGates[RayIndex, j] = GI;
                        yGates[RayIndex, j] = rI;
                        indexer[RayIndex, j] = InnerIndex;
                        InnerIndex++;
                    }
                    RayIndex++;
                }
            }

            // Holds every grid row, including a spare row that is never indexed.
            DataStream TriangleStream = new DataStream(nVert * rs, false, true);
            // Each ray strip has TotalGates - 1 cells, and each cell needs six 4-byte indices.
            DataStream IndexStream = new DataStream(Rays.Count * (TotalGates - 1) * 4 * 6, false, true);

            for (int i = 0; i < nRays; i++) {
                for (int j = 0; j < TotalGates; j++) {
                    TriangleStream.Write<float>(xVals[i, j]);
                    TriangleStream.Write<float>(yVals[i, j]);
                    TriangleStream.Write<float>(xGates[i, j]);
                    TriangleStream.Write<float>(yGates[i, j]);
                }
            }

            int PrimitiveCount = 0;
            RayIndex = 0;
            // Each ray spans from its bottom-edge row to the following row. That row is either its
            // own top edge or the next ray's bottom edge, so the ray coordinate runs from i - 0.5
            // to i + 0.5 in both cases.
            for (int i = 0; i < Rays.Count; i++) {
                int NextRayIndex = RayIndex + 1;
                // Only reachable when the grid rows run out, in which case the strip closes back
                // onto row 0.
                if (NextRayIndex == nRays) NextRayIndex = 0;
                for (int j = 0; j < TotalGates - 1; j++) {
                    // Two triangles per cell: bottom-left, top-right, bottom-right, then
                    // bottom-left, top-left, top-right, using the indices stored in indexer.
                    IndexStream.Write<int>(indexer[RayIndex, j]);
                    IndexStream.Write<int>(indexer[NextRayIndex, j + 1]);
                    IndexStream.Write<int>(indexer[RayIndex, j + 1]);
                    IndexStream.Write<int>(indexer[RayIndex, j]);
                    IndexStream.Write<int>(indexer[NextRayIndex, j]);
                    IndexStream.Write<int>(indexer[NextRayIndex, j + 1]);
                    PrimitiveCount += 2;
                }
                RayIndex++;
                // Skips past the extra top-edge row written for a ray with no upper neighbour.
                if (NextAdjacency[i] == 0) RayIndex++;
            }

            // Rewound so later reads of both streams start at their beginning.
            TriangleStream.Position = 0;
            IndexStream.Position = 0;

            // Restore the original ray order
            Rays = Rays.OrderBy(x => x.Index).ToList();
            MeshDatasetGeometry bob = new MeshDatasetGeometry(rs, nVert, PrimitiveCount, TriangleStream, IndexStream);
            // The adjacency flags go to the GPU as 1D textures. Render binds them as
            // DAT_NextAdjacency and DAT_PrevAdjacency.
            bob.NextBeamAdjacency = TextureObject1D.FromArray(NextAdjacency.ToArray());
            bob.PrevBeamAdjacency = TextureObject1D.FromArray(PrevAdjacency.ToArray());
            return bob;
        }

        /// <summary>
        /// Packs product prod into a GateCount-wide, one-row-per-ray R32 float texture in the
        /// current Rays order. Every caller here runs it while Rays is sorted by elevation.
        /// </summary>
        public TextureObject2D GenerateProductTexture(int prod) {
            int TotalGates = this.Rays.Count() * this.GateCount;
            float[] floats = new float[TotalGates];
            for (int i = 0; i < this.Rays.Count(); i++)
                for (int j = 0; j < this.GateCount; j++) {
                    float Value = this.Rays[i].GetValue(prod, j);
                    // Missing values (-inf) and NaN are replaced with the same -2e38 and -3e38
                    // markers that Render passes to the shader as DAT_NoData and DAT_RF.
                    if (float.IsNegativeInfinity(Value)) Value = -2e+38f;
                    if (float.IsNaN(Value)) Value = -3e+38f;
                    floats[i * GateCount + j] = Value;
                }

            // Single-mip texture that the GPU can read but the CPU cannot; its size is fixed when
            // it is created.
            Texture2DDescription txtDescr = new Texture2DDescription() {
                ArraySize = 1,
                BindFlags = BindFlags.ShaderResource,
                CpuAccessFlags = CpuAccessFlags.None,
                Format = SlimDX.DXGI.Format.R32_Float,
                MipLevels = 1,
                OptionFlags = ResourceOptionFlags.None,
                Usage = ResourceUsage.Default,
                Width = GateCount,
                Height = Rays.Count(),
                SampleDescription = new SlimDX.DXGI.SampleDescription(1, 0)
            };

            DataStream ds = new DataStream(floats, true, true);
            // The row pitch is GateCount * 4 bytes. A 360-ray, 1000-gate product takes 360000
            // floats, or 1.44 MB.
            DataRectangle dr = new DataRectangle(GateCount * 4, ds);
            Texture2D mTex = new Texture2D(Renderer.device, txtDescr, dr);

            ShaderResourceViewDescription srvDescr = new ShaderResourceViewDescription() {
                Format = txtDescr.Format,
                Dimension = ShaderResourceViewDimension.Texture2D,
                MipLevels = txtDescr.MipLevels,
                MostDetailedMip = 0
            };

            ShaderResourceView srv = new ShaderResourceView(Renderer.device, mTex, srvDescr);

            TextureObject2D txt2d = new TextureObject2D();
            txt2d.Device = Renderer.device;
            txt2d.TextureStream = ds;
            txt2d.TextureRectangle = dr;
            txt2d.Texture = mTex;
            txt2d.TextureSRV = srv;
            txt2d.RayLength = GateCount;

            return txt2d;
        }

        /// <summary>
        /// Builds a line-list profile of ground height along FixedTiltAngle, sampled every 10 m
        /// from Start to Stop metres from the radar. Any earlier profile is released first.
        /// </summary>
        public void GetTerrain(double Start, double Stop) {
            // The field is cleared before disposal, so it never points to a released buffer.
            if (TerrainVBO != null) {
                PrecalculatedGeometry tmp = TerrainVBO;
                TerrainVBO = null;
                tmp.Dispose();
            }

            // Measured from the radar to the end of the gates, leaving out the range to the first
            // gate.
            double MaxRange = GateCount * Rays[0].GateSize;

            double Angle = FixedTiltAngle;
            // An infinite Start asks for the default window, and Stop is replaced only in this
            // case. For 1000 gates of 150 m, the window runs from -15000 m to 165000 m.
            if (double.IsInfinity(Start)) {
                Start = -0.1 * MaxRange;
                Stop = MaxRange * 1.1;
            }

            List<double> Ranges = new List<double>();
            List<double> Heights = new List<double>();
            GlobalCoordinates Origin = new GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude);
            GeodeticCalculator curcalc = new GeodeticCalculator();
            // Starts 10 m short of Start, so the first 10 m step inside the loop lands exactly on
            // Start.
            GlobalCoordinates curlocation = curcalc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, Origin, Angle, Start - 10);
            // Stop is excluded. Going from 0 to 100 m gives 10 samples, at 0, 10, …, 90.
            for (double curRange = Start; curRange < Stop; curRange = curRange + 10) {
                curlocation = curcalc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, curlocation, FixedTiltAngle, 10);
                // Each step begins at the previous point and reuses FixedTiltAngle as the bearing.
                float curHeight = HeightRetriever.GetValue(curlocation.Latitude.Degrees, curlocation.Longitude.Degrees);
                Ranges.Add(curRange);
                Heights.Add(((double)curHeight));
            }

            List<float[]> points = new List<float[]>();
            // Each segment repeats its shared end points, so N samples give 2(N-1) vertices. Fewer
            // than two samples give an empty buffer.
            for (int cPoint = 0; cPoint < Ranges.Count - 1; cPoint++) {
                points.Add(new float[2] { (float)(Ranges[cPoint]), (float)Heights[cPoint] });
                points.Add(new float[2] { (float)(Ranges[cPoint + 1]), (float)Heights[cPoint + 1] });
            }

            TerrainVBO = new PrecalculatedGeometry(VBOType.FloatingPoint);
            TerrainVBO.elements = new InputElement[1] { new InputElement("POSITION", 0, SlimDX.DXGI.Format.R32G32_Float, 0, 0) };
            TerrainVBO.primitiveTopology = PrimitiveTopology.LineList;
            // Two floats per vertex: range in metres and the value from HeightRetriever.
            TerrainVBO.VertexSize = 8;
            TerrainVBO.VertexCount = points.Count;
            DataStream vertStrm = new DataStream(TerrainVBO.VertexSize * TerrainVBO.VertexCount, true, true);
            vertStrm.Position = 0;
            foreach (float[] tpoint in points) {
                vertStrm.Write<float>(tpoint[0]);
                vertStrm.Write<float>(tpoint[1]);
            }

            TerrainVBO.BuildVertexBuffer(vertStrm);
            points.Clear();
            // Forces a collection after the temporary lists are released.
            GC.Collect();
        }

        /// <summary>
        /// Mirrors the angles across the list: the ray at position i takes the angles of position
        /// Count-1-i, while each ray keeps its own gate data. Rays at 1°, 2°, 3° become 3°, 2°, 1°.
        /// The slot table, mesh and textures are then rebuilt to match.
        /// </summary>
        public void Invert() {
            List<double> rawAngle = Rays.Select(x => x.RawElevation).Reverse().ToList();
            List<double> elevAngle = Rays.Select(x => x.Elevation).Reverse().ToList();
            for (int i = 0; i < Rays.Count; i++) {
                Rays[i].RawElevation = rawAngle[i];
                Rays[i].Elevation = elevAngle[i];
            }

            // Rebuilt with the same +100 offset as FromExtractedRays, reusing the current
            // AngleDivisor.
            RayLookupTable = new int[(int)((200 / AngleDivisor) + 0.5) + 1];

            for (int i = 0; i < RayLookupTable.Length; i++) RayLookupTable[i] = -1;

            for (int i = 0; i < this.Rays.Count(); i++) RayLookupTable[(int)((this.Rays[i].RawElevation + 100) / AngleDivisor + 0.5)] = i;

            // Must come after the angles change, because BuildGeometry sorts and sets bounds from
            // them.
            RegenerateGeometry();

            // The old textures stay alive until the new set exists and are disposed only after
            // that.
            List<TextureObject2D> OldTextures = TextureData;
            // Sort by elevation angle
            Rays = Rays.OrderBy(x => x.RawElevation).ToList();
            TextureData = new List<TextureObject2D>();
            for (int i = 0; i < Products.Count; i++) TextureData.Add(GenerateProductTexture(i));
            // Resort in original order
            Rays = Rays.OrderBy(x => x.Index).ToList();
            foreach (TextureObject2D texture in OldTextures) texture.Dispose();
        }

        /// <summary>
        /// The new mesh is built before the old one is disposed, so vbo never refers to a released
        /// mesh.
        /// </summary>
        protected void RegenerateGeometry() {
            MeshDatasetGeometry tmp = vbo;
            vbo = BuildGeometry();
            tmp.Dispose();
        }

        /// <summary>
        /// Binds the mesh and draws it once per effect pass. Composite names draw three product
        /// textures as red, green and blue. Any other name draws one product through its color
        /// palette. The rasterizer state is changed only for the duration of the call.
        /// </summary>
        public override void Render(string prod, string filter) {
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.DAT_InputLayout;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.TriangleList;
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(
                0,
                new VertexBufferBinding(vbo.VertexBuffer, vbo.VertexSize, 0));
            Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(vbo.IndexBuffer, vbo.IndexBufferFormat, 0);
            // Saved here and restored at the end of the method.
            SlimDX.Direct3D11.RasterizerState curRasterizerState = Renderer.device.ImmediateContext.Rasterizer.State;
            var rasterizerStateDescription = new SlimDX.Direct3D11.RasterizerStateDescription();
            // Turning off culling draws triangles of either winding.
            rasterizerStateDescription.CullMode = CullMode.None;
            rasterizerStateDescription.FillMode = FillMode.Solid;
            SlimDX.Direct3D11.RasterizerState clockwise = SlimDX.Direct3D11.RasterizerState.FromDescription(Renderer.device, rasterizerStateDescription);
            Renderer.device.ImmediateContext.Rasterizer.State = clockwise;

            Renderer.DAT_TextureGates.Set(GateCount);
            Renderer.DAT_TextureRays.Set(Rays.Count());
            // These markers match the replacements made in GenerateProductTexture.
            Renderer.DAT_RF.Set(-3e+38f);
            Renderer.DAT_NoData.Set(-2e+38f);
            // The shader always receives a constant 1 here.
            Renderer.DAT_RotatesClockwise.Set(1);

            // A filter texture is bound only when the filter names a loaded product.
            int fPJ = GetProductCode(filter);
            if (fPJ != -1) {
                Renderer.DAT_filterData.SetResource(TextureData[fPJ].TextureSRV);
            }

            // CPSD-88D is tested in a separate if. After it draws, the chain below still runs and
            // reaches its final else with the same name.
            if (prod == "CPSD-88D") {
                int pZ = GetProductCode("RHO");
                int pV = GetProductCode("REF");
                int pW = GetProductCode("ZDR");

                // For composites the value texture is the first component, and R, G and B are
                // three product codes. The number given to DAT_EnableRGB differs between
                // composites.
                Renderer.DAT_valueData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                // There's an issue here, where two radials an equal distance apart are being drawn trapezoids
                // instead of rectangles, due to numerical instability in the azimuthal computations. I'm not sure
                // if this can be prevented ahead of time, or if it needs to be made valid in the shader.

                Renderer.DAT_EnableRGB.Set(1);
                Renderer.DAT_RData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_GData.SetResource(TextureData[pV].TextureSRV);
                Renderer.DAT_BData.SetResource(TextureData[pW].TextureSRV);

                ColorPaletteManager.Get(prod);
                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshRGB.Description.PassCount; i++) {
                    Renderer.DAT_RenderCartesianMeshRGB.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }
            }

            // From here on the names form one chain, so at most one branch of it draws.
            if (prod == "CPSD-RaXP") {
                int pZ = GetProductCode("RHOHV");
                int pV = GetProductCode("DBZ");
                int pW = GetProductCode("ZDR");

                Renderer.DAT_valueData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                // See CPSD-88D - there's an issue here, too.

                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_RData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_GData.SetResource(TextureData[pV].TextureSRV);
                Renderer.DAT_BData.SetResource(TextureData[pW].TextureSRV);

                ColorPaletteManager.Get(prod);
                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshRGB.Description.PassCount; i++) {
                    Renderer.DAT_RenderCartesianMeshRGB.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }
            } else if (prod == "RGB-XPDR") {
                int pZ = GetProductCode("LDRHM");
                int pV = GetProductCode("DBZHCC");
                int pW = GetProductCode("ZDRM");

                Renderer.DAT_valueData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                // See CPSD-88D - there's an issue here, too.

                Renderer.DAT_EnableRGB.Set(3);
                Renderer.DAT_RData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_GData.SetResource(TextureData[pV].TextureSRV);
                Renderer.DAT_BData.SetResource(TextureData[pW].TextureSRV);

                ColorPaletteManager.Get(prod);
                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshRGB.Description.PassCount; i++) {
                    Renderer.DAT_RenderCartesianMeshRGB.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }

            } else if (prod == "RGB-CPSD") {
                int pZ = GetProductCode("RHOHV");
                int pV = GetProductCode("DBZHCC");
                int pW = GetProductCode("ZDRC");

                Renderer.DAT_valueData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                // See CPSD-88D - there's an issue here, too.

                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_RData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_GData.SetResource(TextureData[pV].TextureSRV);
                Renderer.DAT_BData.SetResource(TextureData[pW].TextureSRV);

                ColorPaletteManager.Get(prod);
                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshRGB.Description.PassCount; i++) {
                    Renderer.DAT_RenderCartesianMeshRGB.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }

            } else if (prod == "CPSD-DOW") {
                int pZ = GetProductCode("RHOHV");
                int pV = GetProductCode("DBZHC");
                int pW = GetProductCode("ZDR");

                Renderer.DAT_valueData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                // See CPSD-88D - there's an issue here, too.

                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_RData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_GData.SetResource(TextureData[pV].TextureSRV);
                Renderer.DAT_BData.SetResource(TextureData[pW].TextureSRV);

                ColorPaletteManager.Get(prod);
                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshRGB.Description.PassCount; i++) {
                    Renderer.DAT_RenderCartesianMeshRGB.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }

            } else if (prod == "CPSDC-W-DOW") {
                int pZ = GetProductCode("RHOHV");
                int pV = GetProductCode("DBZHCC");
                int pW = GetProductCode("ZDRC");

                Renderer.DAT_valueData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                // See CPSD-88D - there's an issue here, too.

                Renderer.DAT_EnableRGB.Set(4);
                Renderer.DAT_RData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_GData.SetResource(TextureData[pV].TextureSRV);
                Renderer.DAT_BData.SetResource(TextureData[pW].TextureSRV);

                ColorPaletteManager.Get(prod);
                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshRGB.Description.PassCount; i++) {
                    Renderer.DAT_RenderCartesianMeshRGB.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }

            } else if (prod == "CPSDC-W2-DOW") {
                int pZ = GetProductCode("RHOHV");
                int pV = GetProductCode("KDPC");
                int pW = GetProductCode("ZDRC");

                Renderer.DAT_valueData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                // See CPSD-88D - there's an issue here, too.

                Renderer.DAT_EnableRGB.Set(5);
                Renderer.DAT_RData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_GData.SetResource(TextureData[pV].TextureSRV);
                Renderer.DAT_BData.SetResource(TextureData[pW].TextureSRV);

                ColorPaletteManager.Get(prod);
                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshRGB.Description.PassCount; i++) {
                    Renderer.DAT_RenderCartesianMeshRGB.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }
            } else if (prod == "CPSDC-W3-DOW") {
                int pZ = GetProductCode("DBZHCC");
                int pV = GetProductCode("KDPC");
                int pW = GetProductCode("ZDRC");

                Renderer.DAT_valueData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                // See CPSD-88D - there's an issue here, too.

                Renderer.DAT_EnableRGB.Set(6);
                Renderer.DAT_RData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_GData.SetResource(TextureData[pV].TextureSRV);
                Renderer.DAT_BData.SetResource(TextureData[pW].TextureSRV);

                ColorPaletteManager.Get(prod);
                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshRGB.Description.PassCount; i++) {
                    Renderer.DAT_RenderCartesianMeshRGB.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }

            } else if (prod == "CPSDM-DOW") {
                int pZ = GetProductCode("RHOHV");
                int pV = GetProductCode("DBZHC");
                int pW = GetProductCode("ZDRM");

                Renderer.DAT_valueData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                // See CPSD-88D - there's an issue here, too.

                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_RData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_GData.SetResource(TextureData[pV].TextureSRV);
                Renderer.DAT_BData.SetResource(TextureData[pW].TextureSRV);

                ColorPaletteManager.Get(prod);
                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshRGB.Description.PassCount; i++) {
                    Renderer.DAT_RenderCartesianMeshRGB.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }
            } else if (prod == "CPSDC-DOW") {
                int pZ = GetProductCode("RHOHV");
                int pV = GetProductCode("DBZHCC");
                int pW = GetProductCode("ZDRC");

                Renderer.DAT_valueData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                // See CPSD-88D - there's an issue here, too.

                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_RData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_GData.SetResource(TextureData[pV].TextureSRV);
                Renderer.DAT_BData.SetResource(TextureData[pW].TextureSRV);

                ColorPaletteManager.Get(prod);
                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshRGB.Description.PassCount; i++) {
                    Renderer.DAT_RenderCartesianMeshRGB.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }
            } else if (prod == "CPSD-DOW-F") {
                int pZ = GetProductCode("RHOHV_F");
                int pV = GetProductCode("DBZHC_F");
                int pW = GetProductCode("ZDR_F");

                Renderer.DAT_valueData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                // See CPSD-88D - there's an issue here, too.

                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_RData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_GData.SetResource(TextureData[pV].TextureSRV);
                Renderer.DAT_BData.SetResource(TextureData[pW].TextureSRV);

                ColorPaletteManager.Get(prod);
                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshRGB.Description.PassCount; i++) {
                    Renderer.DAT_RenderCartesianMeshRGB.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }
            } else if (prod == "CPSD-X") {
                int pZ = GetProductCode("DB_RHOHV");
                int pV = GetProductCode("DZ");
                int pW = GetProductCode("DB_ZDR");

                Renderer.DAT_valueData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                Renderer.DAT_EnableRGB.Set(1);
                Renderer.DAT_RData.SetResource(TextureData[pZ].TextureSRV);
                Renderer.DAT_GData.SetResource(TextureData[pV].TextureSRV);
                Renderer.DAT_BData.SetResource(TextureData[pW].TextureSRV);

                ColorPaletteManager.Get(prod);
                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshRGB.Description.PassCount; i++) {
                    Renderer.DAT_RenderCartesianMeshRGB.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }
            } else {
                // If the name matches no product, nothing is drawn.
                int pValue = GetProductCode(prod);
                if (pValue != -1) {
                    ColorPaletteInstance cp = ColorPaletteManager.Get(prod);

                    Renderer.DAT_valueData.SetResource(TextureData[pValue].TextureSRV);
                    Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                    Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                    Renderer.DAT_EnableRGB.Set(0);
                    // Palette step count, palette texture, user scaling and palette scaling go to
                    // the shader before the palette technique draws.
                    Renderer.DAT_nSteps.Set(cp.ColorPalette.Values.Count);
                    Renderer.DAT_ColorSteps.SetResource(cp.ColorPalette.PaletteTexture.TextureSRV);
                    Renderer.DAT_UserScaler.Set((float)cp.UserScaler);
                    Renderer.DAT_UserOffset.Set((float)cp.UserOffset);
                    Renderer.DAT_Scaler.Set((float)cp.Scaler);
                    Renderer.DAT_Offset.Set((float)cp.Offset);

                    // There's an issue here, where two radials an equal distance apart are being drawn trapezoids
                    // instead of rectangles, due to numerical instability in the azimuthal computations. I'm not sure
                    // if this can be prevented ahead of time, or if it needs to be made valid in the shader.

                    for (int i = 0; i < Renderer.DAT_RenderCartesianMeshPalette.Description.PassCount; i++) {
                        Renderer.DAT_RenderCartesianMeshPalette.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        // The index count is three per triangle in the mesh.
                        Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                    }
                }
            }
            // Puts back the state saved at the start of the call.
            Renderer.device.ImmediateContext.Rasterizer.State = curRasterizerState;
        }

        /// <summary>
        /// Sum of ray data, the mesh and all product textures; TerrainVBO is not counted.
        /// </summary>
        public override long GetTotalMemoryUsageBytes() {
            long TotalMemoryUsageBytes = 0;

            foreach (Ray ray in Rays) TotalMemoryUsageBytes += ray.GetMemoryUsageBytes();
            TotalMemoryUsageBytes += vbo.GetMemoryUsageBytes();
            foreach (TextureObject2D texture in TextureData) TotalMemoryUsageBytes += texture.GetMemoryUsageBytes();

            return TotalMemoryUsageBytes;
        }

        public override long GetGeometryMemoryUsageBytes() {
            long TotalMemoryUsageBytes = 0;
            TotalMemoryUsageBytes += vbo.GetMemoryUsageBytes();

            return TotalMemoryUsageBytes;
        }

        public override long GetTextureMemoryUsageBytes() {
            long TotalMemoryUsageBytes = 0;
            foreach (TextureObject2D texture in TextureData) TotalMemoryUsageBytes += texture.GetMemoryUsageBytes();

            return TotalMemoryUsageBytes;
        }

        public override long GetDataMemoryUsageBytes() {
            long TotalMemoryUsageBytes = 0;

            foreach (Ray ray in Rays) TotalMemoryUsageBytes += ray.GetMemoryUsageBytes();

            return TotalMemoryUsageBytes;
        }

        /// <summary>
        /// Disposes managed GPU objects only when called with disposing true. The finalizer path
        /// just marks the instance as disposed. The disposed flag makes repeat calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!disposed) {
                if (disposing) {
                    handle.Dispose();
                    if (vbo != null) vbo.Dispose();
                    foreach (TextureObject2D texture in TextureData) texture.Dispose();
                    if (TerrainVBO != null) TerrainVBO.Dispose();
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Suppressing finalization stops the finalizer from running Dispose(false) again later.
        /// </summary>
        public override void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~RHI() {
            Dispose(false);
        }

        /// <summary>
        /// Render-space position of a beam sample from the radar site at AltitudeMSL plus
        /// AntennaHeightAGL, using BeamGeometry.GetFinalPosition.
        /// </summary>
        protected override GlobalCoordinates GeometryToRender(double Azimuth, double Elevation, double Range)
        {
            return BeamGeometry.GetFinalPosition(new GlobalCoordinates(this.RadarInfo.Latitude, this.RadarInfo.Longitude), this.RadarInfo.AltitudeMSL + this.RadarInfo.AntennaHeightAGL, Azimuth, Elevation, Range);
        }
    }
}
