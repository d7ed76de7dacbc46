/*
 * Holds one airborne radar sweep whose rays turn in a vertical plane around the aircraft, and
 * turns it into a planar triangle mesh plus one float texture per product for Direct3D 11 drawing.
 * Each constructor first shifts every ray's RotationAngle by the average roll, and by 90° for
 * DORADE and CFRadial input. It then builds the mesh with rays sorted by rotation angle, builds
 * textures in that same sorted order, and restores acquisition (Index) order. The sorted order is
 * what makes texture rows match the ray coordinate stored in mesh vertices. The angle lookups
 * (GetRay, GetCloseRay, GetClosestRay) map an angle to a RayLookupTable bin through AngleDivisor,
 * then step along neighbouring rays in the Rays list until the angular distance stops shrinking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;

using SlimDX;
using SlimDX.Direct3D11;
using SlimDX.DXGI;
using System.Runtime.InteropServices;

using GURU2.Rendering;
using GURU2.GIS;
using GURU2.Utilities;
using GURU2.Data.DataSources;

using Gavaghan.Geodesy;
using GURU2.Events;

namespace GURU2.Data
{
    /// <summary>
    /// The airborne vertical sweep, derived from the generic sweep data class. Implements airborne-specific functions.
    /// </summary>
    public class AirborneVerticalSweep : Sweep
    {
        /// <summary>
        /// The vertex buffer used to render the sweep geometry.
        /// </summary>
        public MeshDatasetGeometry vbo;

        /// <summary>
        /// One texture per product, added in Products order, so GetProductCode's result indexes
        /// straight into it during Render.
        /// </summary>
        public List<TextureObject2D> TextureData = new List<TextureObject2D>();

        /// <summary>
        /// Returns the plot-ready timestamp. 
        /// </summary>
        /// <returns>"RadarName YYY/MM/DD HH:MM GG.GG°"</returns>
        public override string GetDescription()
        {
            // Joins the radar name, the start time as yyyy/MM/dd HH:mm:ss, the radar name again
            // and the fixed tilt to two decimals, followed by "° AIR".
            return RadarInfo.Name + " " + 
                this.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss") + " " + 
                RadarInfo.Name + " " + 
                FixedTiltAngle.ToString("0.00") + "° AIR";
        }

        /// <summary>
        /// Returns a list of the products computed in this sweep.
        /// This implementation is generally available to all sweeps.
        /// </summary>
        /// <returns>List of products</returns>
        public override List<string> GetProducts()
        {
            // Hands back the Products list instance itself, so changes made by a caller change
            // this sweep's product list.
            return Products;
        }

        /// <summary>
        /// Returns the time of the first collected ray.
        /// </summary>
        /// <returns></returns>
        public override DateTime GetStartTime()
        {
            // Uses whatever order Rays is in now; after construction that is Index order, so this
            // is the earliest-indexed ray. An empty Rays list throws.
            return Rays.First().Time;
        }

        /// <summary>
        /// Returns the time of the final collected ray. 
        /// </summary>
        /// <returns></returns>
        public override DateTime GetEndTime()
        {
            // Same ordering rule as GetStartTime, taking the last ray in the current list order.
            return Rays.Last().Time;
        }

        /// <summary>
        /// Returns a ray close to the specified angle, within the defined tolerance.
        /// </summary>
        /// <param name="Angle"></param>
        /// <returns></returns>
        public override int GetRay(double Angle)
        {
            // Returns -1 for every failure: an empty bin and empty neighbours, a match outside
            // RayTolerance, or any exception caught below.
            int rayIndex = -1;
            try
            {
                // Rounds Angle to its lookup bin. With AngleDivisor 2, Angle 45.3 gives 45.3/2 +
                // 0.5 = 23.15, so bin 23. Angles far enough below zero give a negative bin, and
                // the array access throws into the catch.
                int raySpot = (int)((Angle / AngleDivisor) + 0.5);
                rayIndex = RayLookupTable[raySpot];

                // An empty bin (-1) is retried one bin above and then one bin below, wrapping at
                // both ends of the table, before giving up.
                if (rayIndex == -1)
                {
                    int i = raySpot + 1;
                    if (i == RayLookupTable.Length) i = 0;
                    rayIndex = RayLookupTable[i];

                    if (rayIndex == -1)
                    {
                        i = raySpot - 1;
                        if (i < 0) i = RayLookupTable.Length - 1;
                        rayIndex = RayLookupTable[i];

                        if (rayIndex == -1)
                        {
                            return -1;
                        }
                    }
                }

                // Picks the walking direction from whichever neighbour in list order (wrapping) is
                // angularly nearer to Angle than the other.
                int direction = -1;
                int bNext = rayIndex - 1; int aNext = rayIndex + 1;
                if (bNext < 0) bNext = Rays.Count - 1;
                if (aNext == Rays.Count) aNext = 0;
                double separation1 = AngleMath.GetAzimuthalSeparation(Angle, Rays[bNext].RotationAngle);
                double separation2 = AngleMath.GetAzimuthalSeparation(Angle, Rays[aNext].RotationAngle);

                if (separation1 < separation2) direction = -1; else direction = 1; 

                int nextRay = rayIndex + direction;
                if (nextRay < 0) nextRay = Rays.Count - 1;
                if (nextRay == Rays.Count) nextRay = 0;
                double dist = AngleMath.GetAzimuthalSeparation(Angle, Rays[rayIndex].RotationAngle);
                double dist2 = AngleMath.GetAzimuthalSeparation(Angle, Rays[nextRay].RotationAngle);
                //the number of iterated loops required is set by the density of Angle compared to the beamwidth.
                while (dist2 < dist)
                {
                    rayIndex = nextRay;
                    nextRay += direction;
                    if (nextRay < 0) nextRay = Rays.Count - 1;
                    if (nextRay == Rays.Count) nextRay = 0;
                    dist = AngleMath.GetAzimuthalSeparation(Angle, Rays[rayIndex].RotationAngle);
                    dist2 = AngleMath.GetAzimuthalSeparation(Angle, Rays[nextRay].RotationAngle);
                }

                // Accepts the found ray only if it lies strictly within RayTolerance of Angle.
                // FromCFRadial sets that value to half of (median ray spacing plus beam width).
                if (AngleMath.GetAzimuthalSeparation(Angle, Rays[rayIndex].RotationAngle) < RayTolerance)
                {
                    return rayIndex;
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                return -1;
            }

        }

        /// <summary>
        /// Does the same search as GetRay, except that the final acceptance uses the caller's
        /// Tolerance instead of RayTolerance.
        /// </summary>
        public override int GetCloseRay(double Angle, double Tolerance)
        {
            int rayIndex = -1;
            try
            {
                int raySpot = (int)((Angle / AngleDivisor) + 0.5);
                rayIndex = RayLookupTable[raySpot];

                if (rayIndex == -1)
                {
                    int i = raySpot + 1;
                    if (i == RayLookupTable.Length) i = 0;
                    rayIndex = RayLookupTable[i];

                    if (rayIndex == -1)
                    {
                        i = raySpot - 1;
                        if (i < 0) i = RayLookupTable.Length - 1;
                        rayIndex = RayLookupTable[i];

                        if (rayIndex == -1)
                        {
                            return -1;
                        }
                    }
                }

                int direction = -1;
                int bNext = rayIndex - 1; int aNext = rayIndex + 1;
                if (bNext < 0) bNext = Rays.Count - 1;
                if (aNext == Rays.Count) aNext = 0;
                double separation1 = AngleMath.GetAzimuthalSeparation(Angle, Rays[bNext].RotationAngle);
                double separation2 = AngleMath.GetAzimuthalSeparation(Angle, Rays[aNext].RotationAngle);

                if (separation1 < separation2) direction = -1; else direction = 1;

                int nextRay = rayIndex + direction;
                if (nextRay < 0) nextRay = Rays.Count - 1;
                if (nextRay == Rays.Count) nextRay = 0;
                double dist = AngleMath.GetAzimuthalSeparation(Angle, Rays[rayIndex].RotationAngle);
                double dist2 = AngleMath.GetAzimuthalSeparation(Angle, Rays[nextRay].RotationAngle);
                //the number of iterated loops required is set by the density of Angle compared to the beamwidth.
                while (dist2 < dist)
                {
                    rayIndex = nextRay;
                    nextRay += direction;
                    if (nextRay < 0) nextRay = Rays.Count - 1;
                    if (nextRay == Rays.Count) nextRay = 0;
                    dist = AngleMath.GetAzimuthalSeparation(Angle, Rays[rayIndex].RotationAngle);
                    dist2 = AngleMath.GetAzimuthalSeparation(Angle, Rays[nextRay].RotationAngle);
                }

                if (AngleMath.GetAzimuthalSeparation(Angle, Rays[rayIndex].RotationAngle) < Tolerance)
                {
                    return rayIndex;
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the closest ray to the specified angle.
        /// </summary>
        /// <param name="Angle">Angel (degrees)</param>
        /// <returns>Index of ray</returns>
        public override int GetClosestRay(double Angle)
        {
            // Like GetRay but with no tolerance check, so it returns the nearest ray it can reach,
            // or -1 only when an exception is caught.
            int rayIndex = -1;
            try
            {
                int raySpot = (int)((Angle / AngleDivisor) + 0.5);
                rayIndex = RayLookupTable[raySpot];

                // Widens the search one bin at a time (+k is tried before -k) until a filled bin
                // turns up. If every bin is -1, k eventually pushes an index past the table, and
                // the resulting exception returns -1.
                if (rayIndex == -1)
                {
                    int k = 1;
                    while (rayIndex == -1)
                    {
                        int i = raySpot + k;
                        int j = raySpot - k;
                        if (i >= RayLookupTable.Length) i -= RayLookupTable.Length;
                        if (j < 0) j += RayLookupTable.Length;
                        if (RayLookupTable[i] > -1) rayIndex = RayLookupTable[i];
                        else if (RayLookupTable[j] > -1) rayIndex = RayLookupTable[j];

                        k++;
                    }
                }

                int direction = -1;
                int bNext = rayIndex - 1; int aNext = rayIndex + 1;
                if (bNext < 0) bNext = Rays.Count - 1;
                if (aNext == Rays.Count) aNext = 0;
                double separation1 = AngleMath.GetAzimuthalSeparation(Angle, Rays[bNext].RotationAngle);
                double separation2 = AngleMath.GetAzimuthalSeparation(Angle, Rays[aNext].RotationAngle);

                if (separation1 < separation2) direction = -1; else direction = 1;

                int nextRay = rayIndex + direction;
                if (nextRay < 0) nextRay = Rays.Count - 1;
                if (nextRay == Rays.Count) nextRay = 0;
                double dist = AngleMath.GetAzimuthalSeparation(Angle, Rays[rayIndex].RotationAngle);
                double dist2 = AngleMath.GetAzimuthalSeparation(Angle, Rays[nextRay].RotationAngle);
                //the number of iterated loops required is set by the density of Angle compared to the beamwidth.
                while (dist2 < dist)
                {
                    rayIndex = nextRay;
                    nextRay += direction;
                    if (nextRay < 0) nextRay = Rays.Count - 1;
                    if (nextRay == Rays.Count) nextRay = 0;
                    dist = AngleMath.GetAzimuthalSeparation(Angle, Rays[rayIndex].RotationAngle);
                    dist2 = AngleMath.GetAzimuthalSeparation(Angle, Rays[nextRay].RotationAngle);
                }

                // No tolerance test here: the ray at the local minimum is returned however far it
                // is from Angle.
                return rayIndex;

            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Takes the median of signed angular steps between consecutive rays in the current list
        /// order. A positive median gives 0 and anything else gives 1; the result is also stored in
        /// RotatesClockwise.
        /// </summary>
        public override int GetRotationDirection()
        {
            int detectedDirection = 0;

            double separationAngle = 0;
            List<double> separations = new List<double>();
            for(int i = 0; i < Rays.Count-1; i++)
            {
                separations.Add(AngleMath.GetSignedAzimuthalSeparation(Rays[i].RotationAngle, Rays[i+1].RotationAngle));
            }
            separationAngle = Statistics.Median(separations);

            if (separationAngle > 0) detectedDirection = 0; else detectedDirection = 1;

            RotatesClockwise = detectedDirection;
            return detectedDirection;
        }

        /// <summary>
        /// Assesses the adjacency of each radial to the next and previous. This allows for
        /// sweeps that have duplicated radials at the start/finish of a complete 360-degree sweep
        /// to be ignored when generating geometry, significantly reducing geometric complexity. 
        /// </summary>
        /// <param name="NextAdjacency"></param>
        /// <param name="PrevAdjacency"></param>
        public override void GetBeamAdjacency(out List<byte> NextAdjacency, out List<byte> PrevAdjacency)
        {
            // Builds two flags per ray in the current list order. A flag is 1 when half the gap to
            // the following (or prior) ray is below RayTolerance, so the two beams share an edge
            // in the mesh.
            NextAdjacency = new List<byte>();
            PrevAdjacency = new List<byte>();
            for (int Index = 0; Index < Rays.Count; Index++)
            {
                int currentIndex = Index;
                int followingIndex = Index + 1;
                if (followingIndex == Rays.Count) followingIndex = 0;

                byte adjacent = 0;
                // For example, with RayTolerance 1, rays at 10° and 11.5° give 0.75 < 1 and are
                // marked adjacent, while rays at 10° and 13° give 1.5 and are not. The last ray is
                // compared with the first.
                if (AngleMath.GetAzimuthalSeparation(Rays[currentIndex].RotationAngle, Rays[followingIndex].RotationAngle) / 2 < RayTolerance)
                    adjacent = 1;

                NextAdjacency.Add(adjacent);
            }

            for (int Index = 0; Index < Rays.Count; Index++)
            {
                int currentIndex = Index;
                int priorIndex = Index - 1;
                // Wraps so that the first ray is compared with the last one.
                if (priorIndex == -1) priorIndex = Rays.Count - 1;
               
                byte adjacent = 0;
                if (AngleMath.GetAzimuthalSeparation(Rays[currentIndex].RotationAngle, Rays[priorIndex].RotationAngle) / 2 < RayTolerance)
                    adjacent = 1;

                PrevAdjacency.Add(adjacent);
            }
        }

        public override BeamGeometry GeometryToTarget(double Azimuth, double Elevation, double Range)
        {
            // Starts from the fixed radar site with its height set to AltitudeMSL plus
            // AntennaHeightAGL, unlike GeometryFromTarget, which starts from each ray's own
            // aircraft position.
            return BeamGeometry.ToTarget(new GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude),
                                         RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL,
                                         Azimuth, Elevation, Range);
        }

        public override BeamGeometry GeometryFromTarget(double X, double Y)
        {
            GeodeticCalculator calc = new GeodeticCalculator();
            // Turns a point in the mesh plane into the ray pointing at it. A point with no ray
            // within RayTolerance returns null.
            int rayIndex = GetRay(GetPointingAngle(X, Y));

            if (rayIndex == -1) return null;
            Ray r = Rays[rayIndex];
            GlobalCoordinates tailPosition = r.RadarLocation.Coordinates;
            // Converts the planar distance back to slant range by dividing by |cos(tilt)|, which
            // undoes the cos(tilt) factor applied to mesh positions in GenerateGeometry. At tilt
            // 0, the range equals the planar distance.
            double range = Math.Sqrt(X * X + Y * Y) / (Math.Abs(Math.Cos(AngleMath.Radians(FixedTiltAngle))));
            // Traces from the aircraft position recorded for that ray, using its azimuth and raw
            // elevation instead of the fixed site.
            return BeamGeometry.ToTarget(tailPosition, r.RadarLocation.Elevation, r.Azimuth, r.RawElevation, range);
        }

        public double GetPointingAngle(double X, double Y)
        {
            // Measures the angle counterclockwise from +X toward +Y, matching the mesh, where X =
            // cos and Y = sin of the bound angle. For example, X=0, Y=1 gives 90° before bounding.
            return AngleMath.BoundAngle(AngleMath.Degrees(Math.Atan2(Y, X)));
        }

        /// <summary>
        /// Stays NegativeInfinity until a constructor or FromCFRadial copies in a heading; the
        /// CFRadial constructor falls back to 0 when no headings are present.
        /// </summary>
        public double AircraftHeading = double.NegativeInfinity;

        /// <summary>
        /// Only FromCFRadial fills these, in entries 0 and 1: the azimuths of the rays nearest
        /// rotation angles 0° and 180°.
        /// </summary>
        public double[] SampleAzimuths = new double[4];

        /// <summary>
        /// Computed as range to first gate plus gate count times gate size. For example, 0 + 1000 ×
        /// 150 gives 150000 in the gate-size unit.
        /// </summary>
        public double SweepRange = double.NegativeInfinity;

        /// <summary>
        /// CreateSynchronizationOverlay fills all four entries for rotation angles 0°, 90°, 180°
        /// and 270°, while FromCFRadial fills only entries 0 and 1.
        /// </summary>
        public GlobalCoordinates[] EndPoints = new GlobalCoordinates[4];

        /// <summary>
        /// Used by FromCFRadial, which sets every field itself instead of going through a base
        /// reader constructor.
        /// </summary>
        protected AirborneVerticalSweep() { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="swp">Sweep retrieved from DORADE.</param>
        public AirborneVerticalSweep(DORADESweep swp, DataFile df) : base(swp, df)
        {
            // The steps that follow must run in this order. Angle correction comes before
            // GenerateGeometry, and textures are built while Rays is sorted by rotation angle, so
            // texture rows line up with the mesh ray coordinate before Index order is restored.
            Type = DatasetLayerType.AirborneVertical;

            // Averages the per-ray roll values as angles. The result, plus 90°, shifts every
            // rotation angle.
            double averageBias = AngleMath.AverageAngles(swp.PublicRays.Select(x => x.ASIB.Roll));

            foreach (Ray r in Rays) r.RotationAngle = AngleMath.BoundAngle(r.RotationAngle + 90 + averageBias);
            vbo = GenerateGeometry();

            // GenerateGeometry has already returned Rays to Index order, so the list is sorted
            // again for texture building.
            Rays = Rays.OrderBy(x => x.RotationAngle).ToList();

            for (int prod = 0; prod < Products.Count; prod++) TextureData.Add(GenerateProductTexture(prod));
            
            Rays = Rays.OrderBy(x => x.Index).ToList();
            UpdateExtrema();
            // Joins the start time as yyyyMMdd_HHmmss, the tilt to one decimal and the radar name,
            // separated by underscores.
            Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + FixedTiltAngle.ToString("0.0") + "_" + RadarInfo.Name;

            // Takes the heading of the first DORADE ray only.
            AircraftHeading = swp.PublicRays[0].ASIB.Heading;
            SweepRange = Rays[0].RangeToFirstGate + GateCount * Rays[0].GateSize;

            CreateSynchronizationOverlay();
        }

        public AirborneVerticalSweep(SigmetRAWFile swp, DataFile df, int SweepIndex) : base(swp, df, SweepIndex)
        {
            Type = DatasetLayerType.AirborneVertical;

            // The Sigmet path corrects by average roll alone, with no 90° turn, unlike the DORADE
            // and CFRadial constructors.
            double averageBias = AngleMath.AverageAngles(swp.HRDRolls);

            foreach (Ray r in Rays) r.RotationAngle = AngleMath.BoundAngle(r.RotationAngle + averageBias);
            vbo = GenerateGeometry();

            Rays = Rays.OrderBy(x => x.RotationAngle).ToList();

            for (int prod = 0; prod < Products.Count; prod++)
                TextureData.Add(GenerateProductTexture(prod));

            Rays = Rays.OrderBy(x => x.Index).ToList();
            UpdateExtrema();
            Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + FixedTiltAngle.ToString("0.0") + "_" + RadarInfo.Name;

            // Takes the first heading in the file's list.
            AircraftHeading = swp.HRDHeadings[0];
            SweepRange = Rays[0].RangeToFirstGate + GateCount * Rays[0].GateSize;

            CreateSynchronizationOverlay();
        }

        private void CreateSynchronizationOverlay()
        {
            // Uses the rays nearest to rotation angles 0°, 90°, 180° and 270°. An empty Rays list
            // makes GetClosestRay return -1, and the indexing then throws.
            Ray r0 = Rays[GetClosestRay(0)];
            Ray r90 = Rays[GetClosestRay(90)];
            Ray r180 = Rays[GetClosestRay(180)];
            Ray r270 = Rays[GetClosestRay(270)];

            // Endpoints 0 and 2 are traced at elevation 0, while endpoints 1 and 3 use each ray's
            // raw elevation, all out to SweepRange from that ray's aircraft position.
            EndPoints[0] = BeamGeometry.ToTarget(r0.RadarLocation.Coordinates, r0.RadarLocation.Elevation, r0.Azimuth, 0, SweepRange).FinalPosition;
            EndPoints[1] = BeamGeometry.ToTarget(r90.RadarLocation.Coordinates, r90.RadarLocation.Elevation, r90.Azimuth, r90.RawElevation, SweepRange).FinalPosition;
            EndPoints[2] = BeamGeometry.ToTarget(r180.RadarLocation.Coordinates, r180.RadarLocation.Elevation, r180.Azimuth, 0, SweepRange).FinalPosition;
            EndPoints[3] = BeamGeometry.ToTarget(r270.RadarLocation.Coordinates, r270.RadarLocation.Elevation, r270.Azimuth, r270.RawElevation, SweepRange).FinalPosition;
            // Recomputes SweepRange from the first ray's own GateCount, not the sweep's GateCount.
            SweepRange = Rays[0].RangeToFirstGate + Rays[0].GateCount * Rays[0].GateSize;

            // Scales latitude by 2^32/180 into a 32-bit integer. For example, 45° becomes 45 ×
            // 2^32 / 180 = 2^30.
            int[] latData = new int[4] {(int)(RadarInfo.Latitude * (4294967296.0 / 180)),
                                            (int)(EndPoints[0].Latitude.Degrees * (4294967296.0 / 180)),
                                            (int)(RadarInfo.Latitude * (4294967296.0 / 180)),
                                            (int)(EndPoints[2].Latitude.Degrees * (4294967296.0 / 180))};
            // Scales longitude by 2^32/360. For example, 90° becomes 2^30.
            int[] lonData = new int[4] {(int)(RadarInfo.Longitude * (4294967296.0 / 360)),
                                            (int)(EndPoints[0].Longitude.Degrees * (4294967296.0 / 360)),
                                            (int)(RadarInfo.Longitude * (4294967296.0 / 360)),
                                            (int)(EndPoints[2].Longitude.Degrees * (4294967296.0 / 360))};
            // Two line segments, each from the radar site: one to EndPoints[0] tagged type 0 and
            // one to EndPoints[2] tagged type 1.
            int[] typData = new int[4] {0,0,1,1};
            int[] sIndex = new int[4] { 0, 1, 2, 3 };

            int[] latr = new int[8];
            int[] lonr = new int[8];
            int[] typr = new int[8];
            int[] sIndexr = new int[8];
            // Fills the eight-entry arrays by repeating the four entries (i % 4), so entries 4 to
            // 7 equal entries 0 to 3.
            for (int i = 0; i < latr.Length; i++)
            {
                latr[i] = latData[i % 4];
                lonr[i] = lonData[i % 4];
                typr[i] = typData[i % 4];
                sIndexr[i] = sIndex[i % 4];
            }

            SyncOverlay = new GISGeometry(GISTopology.Lines, IndexBitWidth.int32, latr, lonr, typr, sIndexr);
        }

        /// <summary>
        /// Constructs the AirborneVerticalSweep object from a CFRadial volume.
        /// </summary>
        /// <param name="swp">CFRadial volume object</param>
        /// <param name="df">Data file associated with the source netCDF file</param>
        public AirborneVerticalSweep(CFRadialVolume swp, DataFile df, int SweepIndex) : base(swp, df, SweepIndex)
        {
            Type = DatasetLayerType.AirborneVertical;

            // Same 90° turn and roll correction as the DORADE reader, applied before any ordering or
            // geometry.
            double averageBias = AngleMath.AverageAngles(swp.Roll);
            foreach (Ray r in Rays) r.RotationAngle = AngleMath.BoundAngle(r.RotationAngle + 90 + averageBias);

            DateTime begIOP7 = new DateTime(1995, 05, 1);
            DateTime endIOP7 = new DateTime(1995, 06, 10);
            // For radars whose name carries a fixed suffix and whose start time falls strictly
            // inside a fixed window, every rotation angle is turned a further 90°, before the
            // geometry is built.
            if (RadarInfo.Name.EndsWith("-ELDR") && GetStartTime() > begIOP7 && GetStartTime() < endIOP7)
            {
                foreach (Ray r in Rays) r.RotationAngle = AngleMath.BoundAngle(r.RotationAngle + 90);
            }
            vbo = GenerateGeometry();

            Rays = Rays.OrderBy(x => x.RotationAngle).ToList();

            for (int prod = 0; prod < Products.Count; prod++)
                TextureData.Add(GenerateProductTexture(prod));

            Rays = Rays.OrderBy(x => x.Index).ToList();
            UpdateExtrema();
            Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + FixedTiltAngle.ToString("0.0") + "_" + RadarInfo.Name;

            Ray r0 = Rays[GetClosestRay(0)];
            Ray r90 = Rays[GetClosestRay(90)];
            Ray r180 = Rays[GetClosestRay(180)];
            Ray r270 = Rays[GetClosestRay(270)];
            
            // Uses the heading at SweepIndex, or 0 when the volume has no headings.
            AircraftHeading = swp.Heading != null ? swp.Heading[SweepIndex] : 0;
            SweepRange = Rays[0].RangeToFirstGate + GateCount * Rays[0].GateSize;

            CreateSynchronizationOverlay();
        }

        /// <summary>
        /// Constructs an airborne vertical sweep directly from CFRadial file data.
        /// </summary>
        /// <param name="ds">Parent data series</param>
        /// <param name="df">Parent source file</param>
        /// <param name="cf">CFRadial volume object from which data are retrieved</param>
        /// <returns>The sweep object with no textures or geometry initialized</returns>
        public static AirborneVerticalSweep FromCFRadial(DataSeries ds, DataFile df, CFRadialVolume cf, int SweepIndex)
        {
            // Builds the sweep fully from the CFRadial arrays. It computes angles, extrema,
            // RayLookupTable and endpoints, and sends a SweepLoadedEvent before returning.
            Stopwatch timer = new Stopwatch();
            AirborneVerticalSweep avs = new AirborneVerticalSweep();
            avs.Type = DatasetLayerType.AirborneVertical;
            avs.FileInfo = df;
            avs.RadarInfo = new Radar(9e9);
            avs.RadarInfo.AltitudeMSL = cf.Altitude[0];
            avs.RadarInfo.AntennaHeightAGL = 0;
            avs.RadarInfo.AntennaHeading = 0;
            avs.RadarInfo.AntennaSpeed = 0;
            avs.RadarInfo.BeamWidth = 1;
            avs.RadarInfo.Latitude = cf.Latitude[0];
            avs.RadarInfo.Longitude = cf.Longitude[0];
            avs.RadarInfo.Name = cf.RadarName;

            // Replaces altitudes below -1000 with 0.
            if (avs.RadarInfo.AltitudeMSL < -1000) avs.RadarInfo.AltitudeMSL = 0;

            avs.SwpNum = 0;
            avs.CutNum = 0;
            avs.VolNum = 0;
            avs.FixedTiltAngle = cf.FixedAngles[SweepIndex];
            double medianSeparation;
            List<double> rotationAngles = new List<double>();
            List<GlobalPosition> radarLocations = new List<GlobalPosition>();
            double bias = 0;
            // Leaves the roll bias at 0 when the volume has no roll data.
            if (cf.Roll != null)
                bias = AngleMath.AverageAngles(cf.Roll);
            List<double> separations = new List<double>();

            for (int rayIndex = 0; rayIndex < cf.Azimuths.Length; rayIndex++)
            {

                // Applies the same 90° plus average-roll turn as the constructors to each ray's
                // rotation angle.
                rotationAngles.Add(AngleMath.BoundAngle(cf.RotationAngles[rayIndex] + 90f + bias));
                radarLocations.Add(new GlobalPosition(new GlobalCoordinates(cf.Latitude[rayIndex], cf.Longitude[rayIndex]),
                                                           cf.Altitude[rayIndex]));
            }

            separations = new List<double>();
            for (int i = 0; i < rotationAngles.Count() - 1; i++)
                separations.Add(AngleMath.GetAzimuthalSeparation(rotationAngles[i], rotationAngles[i + 1]));
            // The median unsigned gap between consecutive rays drives RayTolerance and
            // AngleDivisor below. For example, rays 0.5° apart give a median of 0.5.
            medianSeparation = Statistics.Median(separations);




            Dictionary<string, float> minimaOut, maximaOut;
            int maxGates = -1;

            avs.Units = new Dictionary<string, string>();
            for (int prod = 0; prod < cf.Moments.Length; prod++)
            {
                // Add throws if two moments share a name.
                avs.Units.Add(cf.Moments[prod], cf.Units[prod]);
            }

            timer.Restart();

            minimaOut = new Dictionary<string, float>(); maximaOut = new Dictionary<string, float>();
            for (int productIndex = 0; productIndex < cf.Moments.Length; productIndex++)
            {
                // Starts each product's maximum at negative infinity and its minimum at positive
                // infinity. A product with no valid gate keeps these starting values.
                maximaOut.Add(cf.Moments[productIndex], float.NegativeInfinity);
                minimaOut.Add(cf.Moments[productIndex], float.PositiveInfinity);
            }

            for (int rayIndex = 0; rayIndex < cf.Azimuths.Length; rayIndex++)
            {
                List<float[]> data = new List<float[]>();
                for (int productIndex = 0; productIndex < cf.Moments.Length; productIndex++)
                {
                    float currentGateValue;
                    float minimumGateValue = float.PositiveInfinity;
                    float maximumGateValue = float.NegativeInfinity;

                    // Copies each ray's gate values into a new array, so the ray does not share
                    // storage with the volume.
                    float[] outdata = new float[cf.Data[productIndex][rayIndex].Length];
                    Array.ConstrainedCopy(cf.Data[productIndex][rayIndex], 0, outdata, 0, outdata.Length);
                    data.Add(outdata);

                    // maxGates is the longest ray seen so far, this ray included, and the ray's
                    // GateCount below takes that value.
                    if (outdata.Length > maxGates) maxGates = outdata.Length;

                    for (int i = 0; i < outdata.Length; i++)
                    {
                        currentGateValue = outdata[i];
                        // Skips negative infinity and NaN so that no-data markers do not become
                        // extrema.
                        if (float.IsNegativeInfinity(currentGateValue) || float.IsNaN(currentGateValue)) continue;
                        if (currentGateValue < minimumGateValue) minimumGateValue = currentGateValue;
                        if (currentGateValue > maximumGateValue) maximumGateValue = currentGateValue;
                    }

                    if (minimumGateValue < minimaOut[cf.Moments[productIndex]]) minimaOut[cf.Moments[productIndex]] = minimumGateValue;
                    if (maximumGateValue > maximaOut[cf.Moments[productIndex]]) maximaOut[cf.Moments[productIndex]] = maximumGateValue;
                }

                // For example, a median gap of 1.0 and a beam width of 1 give (1 + 1)/2 = 1. The
                // value is the same on every pass.
                avs.RayTolerance = (float)(medianSeparation + avs.RadarInfo.BeamWidth) / 2;
                DateTime timeValue = cf.StartTime.AddSeconds(cf.Times[rayIndex]);
                Ray r = new Ray(cf.Azimuths[rayIndex], cf.Elevations[rayIndex],
                                timeValue,
                                cf.RangeToFirstGate[rayIndex], cf.GateSize[rayIndex], data);
                r.SourceRay = rayIndex;
                r.RotationAngle = rotationAngles[rayIndex];
                r.RadarLocation = radarLocations[rayIndex];

                for (int productIndex = 0; productIndex < cf.Moments.Length; productIndex++)
                {
                    // Every product on every ray receives the volume's first Nyquist velocity and
                    // unambiguous range.
                    r.NyquistVelocity.Add(cf.NyquistVelocity[0]);
                    r.UnambiguousRange.Add(cf.UnambiguousRange[0]);
                }
                r.GateCount = maxGates;
                r.MaxGates = maxGates;
                avs.AddRay(r);
            }

            timer.Stop();

            List<int> times = new List<int>();
            for (int i = 0; i < avs.Rays.Count - 1; i++)
            {
                // Collects tick gaps between consecutive rays. A negative average means the rays
                // were stored backward in time.
                times.Add((int)(avs.Rays[(i + 1)].Time.Ticks - avs.Rays[(i)].Time.Ticks));
            }

            double averageDifference = times.Average();
            if (averageDifference < 0)
            {
                // Reorders by time, breaking ties by rotation angle, and renumbers Index so that
                // Index order becomes time order.
                avs.Rays = avs.Rays.OrderBy(x => x.Time).ThenBy(x => x.RotationAngle).ToList();
                for (int i = 0; i < avs.Rays.Count; i++) avs.Rays[i].Index = i;
            }

            avs.GateCount = maxGates;
            avs.Products = minimaOut.Keys.ToList();
            avs.Minima = minimaOut;
            avs.Maxima = maximaOut;


            // Bins are twice the median gap wide. For example, a median of 0.5 gives AngleDivisor
            // 1 and (int)(360/1 + 0.5) + 1 = 361 bins, enough for the rounded bin of 360°.
            avs.AngleDivisor = (float)(medianSeparation * 2);
            avs.RayLookupTable = new int[(int)(360 / avs.AngleDivisor + 0.5) + 1];
            for (int ind = 0; ind < avs.RayLookupTable.Length; ind++) avs.RayLookupTable[ind] = -1;
            // Writes each ray's index into its rounded bin; a later ray in the same bin overwrites
            // an earlier one. Empty bins stay -1, which the lookups treat as missing.
            for (int rayIndex = 0; rayIndex < avs.Rays.Count; rayIndex++)
                avs.RayLookupTable[(int)((avs.Rays[rayIndex].RotationAngle / avs.AngleDivisor) + 0.5)] = rayIndex;

            timer.Restart();
            // Sets each ray's BottomBound and TopBound and sets RotatesClockwise.
            avs.GenerateGeometry();
            timer.Stop();

            avs.Name = avs.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + avs.FixedTiltAngle.ToString("0.0") + "_" + avs.RadarInfo.Name;
            if (cf.Heading != null) avs.AircraftHeading = cf.Heading[0];
            // Stores the azimuths of the rays whose rotation angles are nearest 0° and 180°.
            avs.SampleAzimuths[0] = avs.Rays[Statistics.GetClosestIndex(avs.Rays.Select(x => x.RotationAngle), 0)].Azimuth;
            avs.SampleAzimuths[1] = avs.Rays[Statistics.GetClosestIndex(avs.Rays.Select(x => x.RotationAngle), 180)].Azimuth;
            avs.SweepRange = avs.Rays[0].RangeToFirstGate + maxGates * avs.Rays[0].GateSize;
            GeodeticCalculator GC = new GeodeticCalculator();
            // Solves the geodesic direct problem on WGS84 from the radar site along each sample
            // azimuth for SweepRange.
            avs.EndPoints[0] = GC.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, new GlobalCoordinates(avs.RadarInfo.Latitude, avs.RadarInfo.Longitude), avs.SampleAzimuths[0], avs.SweepRange);
            avs.EndPoints[1] = GC.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, new GlobalCoordinates(avs.RadarInfo.Latitude, avs.RadarInfo.Longitude), avs.SampleAzimuths[1], avs.SweepRange);

            // Announces the finished sweep together with its parent data series.
            Dispatcher.SendEvent(new SweepLoadedEvent(ds, avs));
            return avs;
        }

        protected MeshDatasetGeometry GenerateGeometry()
        {
            // Sets RotatesClockwise as a side effect, before Rays is re-sorted here.
            int detectedDirection = GetRotationDirection();

            Stopwatch timer = new Stopwatch();
            timer.Start();
            // Everything below indexes rays by rotation-angle order. The order is returned to
            // Index order at the end.
            Rays = Rays.OrderBy(x => x.RotationAngle).ToList();
            // Edge limit in degrees. For example, RayTolerance 1 and beam width 1 give 2.
            double angleTolerance = (RayTolerance * 2) / RadarInfo.BeamWidth;

            for (int rayIndex = 0; rayIndex < Rays.Count(); rayIndex++)
            {
                int priorRay = (rayIndex - 1) >= 0 ? rayIndex - 1 : Rays.Count - 1;
                int nextRay = (rayIndex + 1) < Rays.Count ? rayIndex + 1 : 0;

                double topSeparation = (Rays[rayIndex].RotationAngle - Rays[priorRay].RotationAngle) / 2;

                // A ray close to its predecessor takes the predecessor's TopBound as its
                // BottomBound, so the two beams share one edge. For example, rays at 10° and 11°
                // give 0.5 < 2, and both get 10.5 at their join. Otherwise, or when the
                // predecessor's TopBound is negative infinity, the edge is placed half a widened
                // beam below the ray.
                if ((topSeparation) < angleTolerance && !double.IsNegativeInfinity(Rays[priorRay].TopBound))
                    Rays[rayIndex].BottomBound = Rays[priorRay].TopBound;
                else
                    Rays[rayIndex].BottomBound = Rays[rayIndex].RotationAngle - (RadarInfo.BeamWidth * angleTolerance / 2);

                double bottomSeparation = (Rays[nextRay].RotationAngle - Rays[rayIndex].RotationAngle) / 2;

                // Same rule on the upper side: the edge goes at the midpoint to the next ray, or
                // half a widened beam above.
                if ((bottomSeparation) < angleTolerance)
                    Rays[rayIndex].TopBound = (Rays[rayIndex].RotationAngle + bottomSeparation);
                else
                    Rays[rayIndex].TopBound = Rays[rayIndex].RotationAngle + (RadarInfo.BeamWidth * angleTolerance / 2);
            }

            
            timer.Stop();

            GetBeamAdjacency(out List<byte> NextBeamArray, out List<byte> PrevBeamArray);

            double gateZero = Rays[0].RangeToFirstGate;
            double gateSize = Rays[0].GateSize;

            // The first gate's offset in gate units. For example, 300/150 = 2, so the vertex at
            // range 0 carries gate coordinate -2.
            float gateDistance = (float)(gateZero / gateSize);
            double secondaryGateSize = 25000;
            // Vertices are spaced only every strider gates along range. For example, gate size 150
            // gives (int)(25000/150) + 1 = 167, and the per-vertex gate coordinate lets the shader
            // sample exact gates between them.
            int strider = Math.Max(1, (int)(secondaryGateSize / gateSize) + 1);

            int zeroRays = NextBeamArray.Where(x => x == 0).Count();

            // Each ray gets a lower-edge row, each non-adjacent ray an extra upper-edge row, plus
            // one row for closing the ring.
            int totalRays = (Rays.Count() + zeroRays + 1);

            // For example, 1000 gates at stride 167 give ceil(5.99) + 1 = 7 columns. The last
            // column sits at gate 1002, past the final gate, so the mesh covers the full range.
            int totalStrides = (int)Math.Ceiling(GateCount / (double)strider) + 1;

            float[,] latitude = new float[totalRays, totalStrides];
            float[,] longitude = new float[totalRays, totalStrides];
            float[,] gate = new float[totalRays, totalStrides];
            float[,] ray = new float[totalRays, totalStrides];

            int[,] index = new int[totalRays, totalStrides];

            // Four floats per vertex: X (longitude array), Y (latitude array), gate coordinate and
            // ray coordinate.
            int vertexElementSize = 16;
            int totalVertices = totalRays * totalStrides;

            int vIndex = 0;
            int iIndex = 0;
            for (int ri = 0; ri < Rays.Count; ri++)
            {
                for (int si = 0; si < totalStrides; si++)
                {
                    int realGate = (si * strider);
                    double realDistance = realGate * gateSize;
                    float realGatePosition = realGate - gateDistance;
                    // The ray coordinate is the sorted position minus 0.5 for the lower edge and
                    // plus 0.5 for the upper edge, which matches texture rows built in the same
                    // order.
                    float realRayIndex = ri - 0.5f;

                    // Planar position uses sin for Y and cos for X of the edge angle, times range,
                    // shrunk by cos(|tilt|).
                    latitude[vIndex, si] = (float)((Math.Sin(AngleMath.Radians(Rays[ri].BottomBound)) * realDistance) * Math.Cos(AngleMath.Radians(Math.Abs(FixedTiltAngle))));
                    longitude[vIndex, si] = (float)((Math.Cos(AngleMath.Radians(Rays[ri].BottomBound)) * realDistance) * Math.Cos(AngleMath.Radians(Math.Abs(FixedTiltAngle))));
                    gate[vIndex, si] = realGatePosition;
                    ray[vIndex, si] = realRayIndex;
                    // Vertex ids count up in the same row-major order the vertex stream is
                    // written, so index[,] values are valid offsets into that stream.
                    index[vIndex, si] = iIndex;
                    iIndex++;
                }
                vIndex++;

                // A beam not adjacent to the next one gets its own upper-edge row, leaving a gap
                // before the next beam.
                if (NextBeamArray[ri] == 0)
                {
                    for (int si = 0; si < totalStrides; si++)
                    {
                        int realGate = (si * strider);
                        double realDistance = realGate * gateSize;
                        float realGatePosition = realGate - gateDistance;
                        float realRayIndex = ri + 0.5f;

                        latitude[vIndex, si] = (float)((Math.Sin(AngleMath.Radians(Rays[ri].TopBound)) * realDistance) * Math.Cos(AngleMath.Radians(Math.Abs(FixedTiltAngle))));
                        longitude[vIndex, si] = (float)((Math.Cos(AngleMath.Radians(Rays[ri].TopBound)) * realDistance) * Math.Cos(AngleMath.Radians(Math.Abs(FixedTiltAngle))));
                        gate[vIndex, si] = realGatePosition;
                        ray[vIndex, si] = realRayIndex;
                        index[vIndex, si] = iIndex;
                        iIndex++;
                    }
                    vIndex++;
                }
                else if (ri == (Rays.Count - 1) && NextBeamArray[ri] == 1)
                {
                    for (int si = 0; si < totalStrides; si++)
                    {
                        int realGate = (si * strider);
                        double realDistance = realGate * gateSize;
                        float realGatePosition = realGate - gateDistance;
                        float realRayIndex = ri + 0.5f;

                        // When the last beam touches the first, the closing row reuses row 0's
                        // positions but keeps its own ray coordinate, so the ring closes at the
                        // seam.
                        latitude[vIndex, si] = latitude[0, si];
                        longitude[vIndex, si] = longitude[0, si];
                        gate[vIndex, si] = realGatePosition;
                        ray[vIndex, si] = realRayIndex;
                        index[vIndex, si] = iIndex;
                        iIndex++;
                    }
                    vIndex++;
                }

            }



            DataStream vs = new DataStream(totalVertices * vertexElementSize, false, true);
            // Room for two triangles of three 4-byte indices per ray per stride step: Rays.Count ×
            // (totalStrides - 1) × 24 bytes.
            DataStream iss = new DataStream(Rays.Count * (totalStrides - 1) * 4 * 6, false, true);

            for (int ri = 0; ri < totalRays; ri++)
            {
                for (int si = 0; si < totalStrides; si++)
                {
                    vs.Write(longitude[ri, si]);
                    vs.Write(latitude[ri, si]);
                    vs.Write(gate[ri, si]);
                    vs.Write(ray[ri, si]);
                }
            }

            int triangleCount = 0;

            vIndex = 0;
            for (int ri = 0; ri < Rays.Count; ri++)
            {
                // The quad spans this ray's lower row and the following row, which is either the
                // next ray's lower row (shared edge) or this ray's own upper row. The row number
                // wraps to 0 at the end.
                int followingRay = (vIndex + 1);
                if (followingRay == totalRays) followingRay = 0;
                for (int si = 0; si < (totalStrides - 1); si++)
                {
                    iss.Write(index[vIndex, si]);
                    iss.Write(index[followingRay, si + 1]);
                    iss.Write(index[vIndex, si + 1]);

                    iss.Write(index[vIndex, si]);
                    iss.Write(index[followingRay, si]);
                    iss.Write(index[followingRay, si + 1]);
                    triangleCount += 2;
                }
                vIndex++;
                // Skips past the extra upper row that non-adjacent rays own.
                if (NextBeamArray[ri] == 0) vIndex++;
            }

            // Rewinds both streams so the mesh constructor reads them from the start.
            vs.Position = 0;
            iss.Position = 0;

            Rays = Rays.OrderBy(x => x.Index).ToList();

            MeshDatasetGeometry pVBO = new MeshDatasetGeometry(vertexElementSize, totalVertices, triangleCount, vs, iss);
            // Uploads the adjacency flags as 1D textures that Render binds for the shader.
            pVBO.NextBeamAdjacency = TextureObject1D.FromArray(NextBeamArray.ToArray());
            pVBO.PrevBeamAdjacency = TextureObject1D.FromArray(PrevBeamArray.ToArray());

            return pVBO;
        }

        public TextureObject2D GenerateProductTexture(int prod)
        {
            // One row per ray in the current list order, which the constructors set to
            // rotation-angle order, and GateCount columns.
            int length2d = Rays.Count() * GateCount;
            float[] data2d = new float[length2d];

            for (int y = 0; y < Rays.Count(); y++)
            {
                for (int x = 0; x < GateCount; x++)
                {
                    float value = Rays[y].GetValue(prod, x);

                    // Negative infinity and NaN become the finite markers -2e38 and -3e38, the
                    // same values Render passes as DAT_NoData and DAT_RF.
                    if (float.IsNegativeInfinity(value)) value = -2e38f;
                    if (float.IsNaN(value)) value = -3e38f;

                    data2d[y * GateCount + x] = value;
                }
            }

            Texture2DDescription texture2DDescription = new Texture2DDescription()
            {
                ArraySize = 1,
                BindFlags = BindFlags.ShaderResource,
                CpuAccessFlags = CpuAccessFlags.None,
                Format = Format.R32_Float,
                MipLevels = 1,
                OptionFlags = ResourceOptionFlags.None,
                Usage = ResourceUsage.Default,
                Width = GateCount,
                Height = Rays.Count(),
                SampleDescription = new SampleDescription(1, 0)
            };

            // create a stream of data
            // have to pin it so it is not moved around by the GC
            DataStream stream = new DataStream(data2d, true, true);
            // create the data rectangle
            // specify the width in bytes
            // Width * 4 [4 bytes for each gate]
            DataRectangle rect = new DataRectangle(GateCount * 4, stream);

            // create the texture
            // specify the stream to put in the texture
            Texture2D texture = new Texture2D(Renderer.device, texture2DDescription, rect);

            var textureSRVDescription = new ShaderResourceViewDescription
            {
                Format = texture2DDescription.Format,
                Dimension = ShaderResourceViewDimension.Texture2D,
                MipLevels = texture2DDescription.MipLevels,
                MostDetailedMip = 0
            };


            // specify the SRV on our texture for the shader
            ShaderResourceView textureSRV = new ShaderResourceView(Renderer.device, texture, textureSRVDescription);

            TextureObject2D t0 = new TextureObject2D();
            t0.Device = Renderer.device;
            // The stream and rectangle stay with the texture object instead of being released
            // here.
            t0.TextureStream = stream;
            t0.TextureRectangle = rect;
            t0.Texture = texture;
            t0.TextureSRV = textureSRV;
            // Records the row width in gates.
            t0.RayLength = GateCount;

            return t0;
        }

        public override void Render(string prod, string filter)
        {
            // Binds this sweep's mesh as an indexed triangle list.
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.DAT_InputLayout;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.TriangleList;

            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0,
                                        new VertexBufferBinding(vbo.VertexBuffer, vbo.VertexSize, 0));
            Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(vbo.IndexBuffer, vbo.IndexBufferFormat, 0);

            // Saves the current rasterizer state so it can be restored after drawing.
            var oldRS = Renderer.device.ImmediateContext.Rasterizer.State;

            RasterizerStateDescription rasterizerDescriptor = new RasterizerStateDescription();
            // Culling is off, so triangles draw whichever way they wind.
            rasterizerDescriptor.CullMode = CullMode.None;
            rasterizerDescriptor.FillMode = FillMode.Solid;
            var newRS = RasterizerState.FromDescription(Renderer.device, rasterizerDescriptor);

            Renderer.device.ImmediateContext.Rasterizer.State = newRS;

            // Passes the texture size and the two markers that GenerateProductTexture substitutes
            // for NaN and negative infinity.
            Renderer.DAT_TextureGates.Set(GateCount);
            Renderer.DAT_TextureRays.Set(Rays.Count);
            Renderer.DAT_RF.Set(-3e38f);
            Renderer.DAT_NoData.Set(-2e38f);

            Renderer.DAT_RotatesClockwise.Set(1);

            int filterProd = GetProductCode(filter);
            // The filter texture is bound only when the filter names a known product.
            if (filterProd != -1)
            {
                Renderer.DAT_filterData.SetResource(TextureData[filterProd].TextureSRV);
            }

            int productCode = GetProductCode(prod);
            // An unknown product draws nothing, but the rasterizer state is still restored below.
            if (productCode != -1)
            {
                ColorPaletteInstance cpi = ColorPaletteManager.Get(prod);
                Renderer.DAT_valueData.SetResource(TextureData[productCode].TextureSRV);

                Renderer.DAT_NextAdjacency.SetResource(vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(vbo.PrevBeamAdjacency.TextureSRV);

                Renderer.DAT_EnableRGB.Set(0);
                Renderer.DAT_nSteps.Set(cpi.ColorPalette.Values.Count);
                Renderer.DAT_ColorSteps.SetResource(cpi.ColorPalette.PaletteTexture.TextureSRV);

                Renderer.DAT_UserScaler.Set((float)cpi.UserScaler);
                Renderer.DAT_UserOffset.Set((float)cpi.UserOffset);
                Renderer.DAT_Scaler.Set((float)cpi.Scaler);
                Renderer.DAT_Offset.Set((float)cpi.Offset);

                for (int i = 0; i < Renderer.DAT_RenderCartesianMeshPalette.Description.PassCount; i++)
                {
                    Renderer.DAT_RenderCartesianMeshPalette.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    // Draws three indices per triangle in every effect pass.
                    Renderer.device.ImmediateContext.DrawIndexed(vbo.PrimitiveCount * 3, 0, 0);
                }
            }

            Renderer.device.ImmediateContext.Rasterizer.State = oldRS;
        }

        public override long GetTotalMemoryUsageBytes()
        {
            // Totals ray data, mesh and product textures. The three methods below each report one
            // of these parts.
            long tally = 0;

            foreach (Ray r in Rays) tally += r.GetMemoryUsageBytes();

            tally += vbo.GetMemoryUsageBytes();

            foreach (TextureObject2D t in TextureData) tally += t.GetMemoryUsageBytes();

            return tally;
        }

        public override long GetGeometryMemoryUsageBytes()
        {
            long tally = 0;
            tally += vbo.GetMemoryUsageBytes();

            return tally;
        }

        public override long GetTextureMemoryUsageBytes()
        {
            long tally = 0;
            foreach (TextureObject2D t in TextureData) tally += t.GetMemoryUsageBytes();

            return tally;
        }

        public override long GetDataMemoryUsageBytes()
        {
            long tally = 0;
            foreach (Ray r in Rays) tally += r.GetMemoryUsageBytes();
            return tally;
        }

        // Protected implementation of Dispose pattern. 
        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing because of the disposed flag.
            if (disposed)
                return;

            // Managed GPU objects are released only on an explicit Dispose. A finalizer call only
            // sets the flag.
            if (disposing)
            {
                handle.Dispose();
                foreach (TextureObject2D t in TextureData) t.Dispose();
                if (vbo != null)
                {
                    vbo.Dispose();
                    if (vbo.NextBeamAdjacency != null) vbo.NextBeamAdjacency.Dispose();
                    if (vbo.PrevBeamAdjacency != null) vbo.PrevBeamAdjacency.Dispose();
                }
            }

            disposed = true;
        }
        public override void Dispose()
        {
            // Runs the cleanup and then stops the finalizer from running it again.
            Dispose(true);
            // Suppress the CLR from finalizing a disposed Sweep.
            GC.SuppressFinalize(this);
        }

        // Finalizer. 
        ~AirborneVerticalSweep()
        {
            // Passes false so the finalizer skips managed cleanup.
            Dispose(false);
        }

        protected override GlobalCoordinates GeometryToRender(double Azimuth, double Elevation, double Range)
        {
            // Projects from the fixed radar site and antenna height, not from each ray's aircraft
            // position.
            return BeamGeometry.GetFinalPosition(new GlobalCoordinates(this.RadarInfo.Latitude, this.RadarInfo.Longitude), this.RadarInfo.AltitudeMSL + this.RadarInfo.AntennaHeightAGL, Azimuth, Elevation, Range);
        }
    }
}
