/*
 * Builds georeferenced plan-position sweeps from several radar file formats and from NEXRAD
 * Message 31, Message 1 and clutter-map records, and draws them as a textured triangle mesh in
 * latitude and longitude. The NEXRAD builders group products by range to first gate and gate
 * spacing, returning one sweep per group. They drop trailing rays past a full circle and fill a
 * binned azimuth lookup table that the ray-search methods read. GenerateGeometry and BuildGeometry
 * sort Rays by azimuth while building one float texture per product and the mesh vertices, then
 * restore Index order, so lookup-table entries and other ray positions refer to Index order.
 * Render binds those textures and the mesh to shader effects, using either a single palette or
 * three-channel composites.
 */
using Gavaghan.Geodesy;
using GURU2.Data.DataSources;
using GURU2.Events;
using GURU2.GIS;
using GURU2.Rendering;
using GURU2.Utilities;
using SlimDX;
using SlimDX.Direct3D11;
using SlimDX.DXGI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GURU2.Data
{
    // This class represents georeferenced plan position indicator data. "Georeferenced" means that unlike ordinary sweeps,
    // which have a polar grid coordinate system, georeferenced sweeps have latitude and longitude mapped onto their gates
    // throughout, making it possible to work in geographic space. The most common use of this class is overlaying radar data
    // onto a map to see exactly which geographic regions are covered by precipitation.
    public class GeoreferencedPPI : Sweep
    {
        public override string GetDescription()
        {
            // The start time is the first ray's time in the current Rays order, and the tilt is
            // shown with two decimals, so a 0.5 degree tilt reads "0.50° PPI".
            return GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss") + " " + this.RadarInfo.Name + " " + this.FixedTiltAngle.ToString("0.00") + "° PPI";
        }

        public override List<string> GetProducts()
        {
            // Returns the sweep's own list rather than a copy, so anything a caller adds or
            // removes changes the products of this sweep.
            return this.Products;
        }

        public override DateTime GetStartTime()
        {
            // Uses the first ray in the current Rays order, which is Index order outside geometry
            // building; First() throws on a sweep with no rays.
            return this.Rays.First().Time;
        }

        public override DateTime GetEndTime()
        {
            // Uses the last ray in the current Rays order, so the result depends on Rays being in
            // Index order rather than azimuth order.
            return this.Rays.Last().Time;
        }

        public override int GetRay(double Angle)
        {
            // The tolerance is the sweep-wide RayTolerance that the builders set, for example (0.5
            // + 0.92) / 2 = 0.71 degrees for a median ray spacing of 0.5 degrees.
            return GetCloseRay(Angle, this.RayTolerance);
        }

        /// <summary>
        /// Finds the ray nearest to Angle by reading a bin of RayLookupTable and then walking along
        /// the ray list toward smaller azimuthal separation. It returns -1 when every bin it tries
        /// is empty, when the best ray is not closer than Tolerance, or when anything throws, such
        /// as a bin index outside the table for a negative angle.
        /// </summary>
        public override int GetCloseRay(double Angle, double Tolerance)
        {
            try
            {
                // Rounds to the nearest bin: with AngleDivisor 1.0, an angle of 123.7 gives
                // (int)(123.7 + 0.5) = 124. Each bin holds the index of the last ray whose azimuth
                // rounded into it, or -1.
                int Bin = (int)(Angle / this.AngleDivisor + 0.5);
                int Candidate = this.RayLookupTable[Bin];

                // An empty bin falls back to the next bin and then the previous one, both wrapping
                // around the table ends; only three bins are ever tried.
                if (Candidate == -1)
                {
                    int NextBin = Bin + 1;
                    if (NextBin == this.RayLookupTable.Length)
                        NextBin = 0;
                    Candidate = this.RayLookupTable[NextBin];

                    if (Candidate == -1)
                    {
                        int PreviousBin = Bin - 1;
                        if (PreviousBin < 0)
                            PreviousBin = this.RayLookupTable.Length - 1;
                        Candidate = this.RayLookupTable[PreviousBin];

                        if (Candidate == -1)
                            return -1;
                    }
                }

                // The previous and next positions wrap around the ring of rays, so ray 0 and the
                // last ray count as neighbours.
                int PreviousRay = Candidate - 1;
                int NextRay = Candidate + 1;
                if (PreviousRay < 0)
                    PreviousRay = this.Rays.Count - 1;
                if (NextRay == this.Rays.Count)
                    NextRay = 0;

                // Steps toward whichever neighbour is closer to Angle; on a tie the step is +1.
                int Step = (AngleMath.GetAzimuthalSeparation(Angle, this.Rays[PreviousRay].Azimuth) < AngleMath.GetAzimuthalSeparation(Angle, this.Rays[NextRay].Azimuth)) ? -1 : 1;

                int Neighbor = Candidate + Step;
                if (Neighbor < 0)
                    Neighbor = this.Rays.Count - 1;
                if (Neighbor == this.Rays.Count)
                    Neighbor = 0;

                // Moves while the next ray is strictly closer, stopping at the first ray whose
                // onward neighbour is no closer. This corrects a seed from a bin that holds a
                // neighbouring ray rather than the nearest one.
                while (AngleMath.GetAzimuthalSeparation(Angle, this.Rays[Neighbor].Azimuth) < AngleMath.GetAzimuthalSeparation(Angle, this.Rays[Candidate].Azimuth))
                {
                    Candidate = Neighbor;
                    Neighbor += Step;
                    if (Neighbor < 0)
                        Neighbor = this.Rays.Count - 1;
                    if (Neighbor == this.Rays.Count)
                        Neighbor = 0;
                }

                // The comparison is strict, so a ray exactly Tolerance away is rejected.
                if (AngleMath.GetAzimuthalSeparation(Angle, this.Rays[Candidate].Azimuth) < Tolerance)
                    return Candidate;

                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Finds the nearest ray with no tolerance limit, using the same bin seed and the same
        /// neighbour walk as GetCloseRay. It returns -1 only when an exception is caught.
        /// </summary>
        public override int GetClosestRay(double Angle)
        {
            try
            {
                int Bin = (int)(Angle / this.AngleDivisor + 0.5);
                int Candidate = this.RayLookupTable[Bin];

                // Searches outward one bin at a time in both directions, wrapping once around the
                // table and preferring the higher bin at equal distance. If every bin is empty,
                // the offsets eventually index outside the table and the catch returns -1.
                if (Candidate == -1)
                {
                    int Offset = 1;
                    while (Candidate == -1)
                    {
                        int Up = Bin + Offset;
                        int Down = Bin - Offset;
                        if (Up >= this.RayLookupTable.Length)
                            Up -= this.RayLookupTable.Length;
                        if (Down < 0)
                            Down += this.RayLookupTable.Length;

                        if (this.RayLookupTable[Up] > -1)
                            Candidate = this.RayLookupTable[Up];
                        else if (this.RayLookupTable[Down] > -1)
                            Candidate = this.RayLookupTable[Down];

                        Offset++;
                    }
                }

                // From here the refinement matches GetCloseRay: pick the closer neighbour's
                // direction and walk while the next ray is strictly closer.
                int PreviousRay = Candidate - 1;
                int NextRay = Candidate + 1;
                if (PreviousRay < 0)
                    PreviousRay = this.Rays.Count - 1;
                if (NextRay == this.Rays.Count)
                    NextRay = 0;

                int Step = (AngleMath.GetAzimuthalSeparation(Angle, this.Rays[PreviousRay].Azimuth) < AngleMath.GetAzimuthalSeparation(Angle, this.Rays[NextRay].Azimuth)) ? -1 : 1;

                int Neighbor = Candidate + Step;
                if (Neighbor < 0)
                    Neighbor = this.Rays.Count - 1;
                if (Neighbor == this.Rays.Count)
                    Neighbor = 0;

                while (AngleMath.GetAzimuthalSeparation(Angle, this.Rays[Neighbor].Azimuth) < AngleMath.GetAzimuthalSeparation(Angle, this.Rays[Candidate].Azimuth))
                {
                    Candidate = Neighbor;
                    Neighbor += Step;
                    if (Neighbor < 0)
                        Neighbor = this.Rays.Count - 1;
                    if (Neighbor == this.Rays.Count)
                        Neighbor = 0;
                }

                // No tolerance check is applied, so any ray is accepted once the walk stops.
                return Candidate;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Takes the signed separation between each pair of consecutive rays in the current Rays
        /// order and judges the direction from their median, so a few reversed steps do not change
        /// the result. A positive median gives 1 and any other median gives 0; the value is also
        /// stored in RotatesClockwise.
        /// </summary>
        public override int GetRotationDirection()
        {
            int Direction = 0;
            List<double> Separations = new List<double>();

            for (int i = 0; i < this.Rays.Count - 1; i++)
            {
                Separations.Add(AngleMath.GetSignedAzimuthalSeparation(this.Rays[i].Azimuth, this.Rays[i + 1].Azimuth));
            }

            double MedianSeparation = Statistics.Median(Separations);
            if (MedianSeparation > 0.0)
                Direction = 1;
            else Direction = 0;

            this.RotatesClockwise = Direction;
            return Direction;
        }

        /// <summary>
        /// Builds two flag lists, one entry per ray in the current Rays order. A flag is 1 when
        /// half the gap to the next (or previous) ray, wrapping at the ends, is below RayTolerance.
        /// For example, with a tolerance of 0.71, a 1.0 degree gap gives 0.5 and is adjacent, while
        /// a 2.0 degree gap gives 1.0 and is a seam. BuildGeometry calls this while Rays is sorted
        /// by azimuth, so its flags line up with the mesh columns and texture rows.
        /// </summary>
        public override void GetBeamAdjacency(out List<byte> NextAdjacency, out List<byte> PrevAdjacency)
        {
            NextAdjacency = new List<byte>();
            PrevAdjacency = new List<byte>();

            for (int i = 0; i < this.Rays.Count; i++)
            {
                int Next = i + 1;
                if (Next == this.Rays.Count)
                    Next = 0;

                byte Adjacent = 0;
                // The comparison is strict, so a half gap exactly equal to RayTolerance is treated
                // as a seam.
                if (AngleMath.GetAzimuthalSeparation(this.Rays[i].Azimuth, this.Rays[Next].Azimuth) / 2.0 < this.RayTolerance)
                    Adjacent = 1;
                NextAdjacency.Add(Adjacent);
            }

            for (int i = 0; i < this.Rays.Count; i++)
            {
                int Previous = i - 1;
                if (Previous == -1)
                    Previous = this.Rays.Count - 1;

                byte Adjacent = 0;
                if (AngleMath.GetAzimuthalSeparation(this.Rays[i].Azimuth, this.Rays[Previous].Azimuth) / 2.0 < this.RayTolerance)
                    Adjacent = 1;
                PrevAdjacency.Add(Adjacent);
            }
        }

        public override BeamGeometry GeometryToTarget(double Azimuth, double Elevation, double Range)
        {
            // The beam starts at the site latitude and longitude at a height of the site altitude
            // plus the antenna height above ground.
            return BeamGeometry.ToTarget(new GlobalCoordinates(this.RadarInfo.Latitude, this.RadarInfo.Longitude), this.RadarInfo.AltitudeMSL + this.RadarInfo.AntennaHeightAGL, Azimuth, Elevation, Range);
        }

        public GlobalCoordinates PositionOfTarget(double Azimuth, double Elevation, double Range)
        {
            // Returns only the end point of the beam path for the given azimuth, elevation and
            // range, measured from the same antenna position that GeometryToTarget uses.
            return BeamGeometry.GetFinalPosition(new GlobalCoordinates(this.RadarInfo.Latitude, this.RadarInfo.Longitude), this.RadarInfo.AltitudeMSL + this.RadarInfo.AntennaHeightAGL, Azimuth, Elevation, Range);
        }

        public GlobalCoordinates PositionOfTarget(BeamInfo Beam, double Range)
        {
            // Same as the overload above, but the pointing angles come from a BeamInfo.
            return BeamGeometry.GetFinalPosition(new GlobalCoordinates(this.RadarInfo.Latitude, this.RadarInfo.Longitude), this.RadarInfo.AltitudeMSL + this.RadarInfo.AntennaHeightAGL, Beam, Range);
        }

        public GlobalCoordinates PositionOfTarget(GlobalCoordinates RadarPosition, double Altitude, BeamInfo Beam, double Range)
        {
            // Uses the caller's radar position and altitude instead of this sweep's RadarInfo.
            return BeamGeometry.GetFinalPosition(RadarPosition, Altitude, Beam, Range);
        }

        public override BeamGeometry GeometryFromTarget(double X, double Y)
        {
            // X is longitude and Y is latitude, so they are swapped when building the coordinate.
            GlobalCoordinates Target = new GlobalCoordinates(Y, X);
            double Azimuth = Haversine.GetGreatCircleAzimuth(this.RadarInfo.Latitude, this.RadarInfo.Longitude, Target.Latitude.Degrees, Target.Longitude.Degrees);
            // The ray is chosen by great-circle bearing alone, and its elevation is then used to
            // solve for the target geometry. A bearing with no ray within RayTolerance returns
            // null.
            int RayIndex = GetCloseRay(Azimuth, this.RayTolerance);

            if (RayIndex != -1)
            {
                double Elevation = this.Rays[RayIndex].Elevation;
                return BeamGeometry.FromSweepTarget(new GlobalCoordinates(this.RadarInfo.Latitude, this.RadarInfo.Longitude), Target, this.RadarInfo.AltitudeMSL + this.RadarInfo.AntennaHeightAGL, Elevation);
            }
            else return null;
        }

        protected override GlobalCoordinates GeometryToRender(double Azimuth, double Elevation, double Range)
        {
            // BuildGeometry calls this overload with a ray's left or right bound as the azimuth,
            // to place each mesh vertex.
            return BeamGeometry.GetFinalPosition(new GlobalCoordinates(this.RadarInfo.Latitude, this.RadarInfo.Longitude), this.RadarInfo.AltitudeMSL + this.RadarInfo.AntennaHeightAGL, Azimuth, Elevation, Range);
        }

        protected GlobalCoordinates GeometryToRender(GlobalCoordinates location, double Azimuth, double Elevation, double Range)
        {
            // Converts the slant range into a tangential range, then projects that distance at
            // zero elevation from the given location.
            double TangentialRange = BeamGeometry.GetTangentialRange(location, this.RadarInfo.AltitudeMSL + this.RadarInfo.AntennaHeightAGL, Azimuth, Elevation, Range);
            return BeamGeometry.GetFinalPosition(location, this.RadarInfo.AltitudeMSL + this.RadarInfo.AntennaHeightAGL, Azimuth, 0.0, TangentialRange);
        }

        /// <summary>
        /// Render geometry shared by all of the sweep's products.
        /// </summary>
        public MeshDatasetGeometry vbo = null;

        /// <summary>
        /// The texture data structures which stores the sweep values. Although these have an n-to-1 correlation
        /// to the render buffers, it is 1-to-1 to the Products list.
        /// </summary>
        public List<TextureObject2D> TextureData = new List<TextureObject2D>();

        /// <summary>
        /// Represents the total count of the gates in the sweep including gates with NaN values.
        /// </summary>
        private int TotalGates = 0;

        /// <summary>
        /// Initialize a new "blank" instance of the georeferenced PPI sweep object.
        /// </summary>
        protected GeoreferencedPPI() : base() 
        { 
        }

        /// <summary>
        /// Initialize the new georeferenced PPI sweep object from DORADE files.
        /// </summary>
        /// <param name="swp">The sweep object from which the georeferenced PPI has its data derived from.</param>
        /// <param name="df">A handle to the DORADE data file.</param>
        public GeoreferencedPPI(DataSources.DORADESweep swp, DataSources.DataFile df) : base(swp, df)
        {
            // Sets the layer type before building the geometry. GenerateGeometry needs at least
            // one ray, and for each product index a moment array with at least GateCount values,
            // all of which the base constructor is expected to fill.
            this.Type = DatasetLayerType.GeoPPI;
            // Builds the mesh and one texture per product. Rays[0] is read here, so a sweep with
            // no rays throws.
            GenerateGeometry(Renderer.device, this.Rays.Count, this.Rays[0].GateCount, this.Minima.Count);
            // The name joins the start time as yyyyMMdd_HHmmss, the tilt with one decimal and the
            // radar name, separated by underscores.
            this.Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + this.FixedTiltAngle.ToString("0.0") + "_" + this.RadarInfo.Name;
            // The DORADE data file handle is released only after the geometry and textures have
            // been built from the rays.
            df.Free();
        }

        public GeoreferencedPPI(List<NormanNC> NCFiles, DataSources.DataFile df) : base(NCFiles, df)
        {
            this.Type = DatasetLayerType.GeoPPI;
            // Same sequence as the DORADE constructor, but the data file is not freed here.
            GenerateGeometry(Renderer.device, this.Rays.Count, this.Rays[0].GateCount, this.Minima.Count);
            this.Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + this.FixedTiltAngle.ToString("0.0") + "_" + this.RadarInfo.Name;
        }

        /// <summary>
        /// Initialize the new georeferenced PPI sweep object from Sigmet files.
        /// </summary>
        /// <param name="swp">The sweep object from which the georeferenced PPI has its data derived from.</param>
        /// <param name="df">A handle to the sigmet RAW data file.</param>
        public GeoreferencedPPI(SigmetRAWFile swp, DataSources.DataFile df, int SweepIndex) : base(swp, df, SweepIndex)
        {
            this.Type = DatasetLayerType.GeoPPI;
            // Same geometry and naming sequence, run on the rays the base class read from the
            // given sweep index of the Sigmet file.
            GenerateGeometry(Renderer.device, this.Rays.Count, this.Rays[0].GateCount, this.Minima.Count);
            this.Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + this.FixedTiltAngle.ToString("0.0") + "_" + this.RadarInfo.Name;
        }

        /// <summary>
        /// Initialize the new georeferenced PPI sweep object from UF files.
        /// </summary>
        /// <param name="swp">The UF volume from which the georeferenced PPI has its data derived from.</param>
        /// <param name="df">A handle to the UF data file.</param>
        public GeoreferencedPPI(UFVolume swp, DataSources.DataFile df, int SweepIndex) : base(swp, df, SweepIndex)
        {
            this.Type = DatasetLayerType.GeoPPI;
            // Same geometry and naming sequence, run on the rays the base class read from the
            // given sweep of the UF volume.
            GenerateGeometry(Renderer.device, this.Rays.Count, this.Rays[0].GateCount, this.Minima.Count);
            this.Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + this.FixedTiltAngle.ToString("0.0") + "_" + this.RadarInfo.Name;
        }

        /// <summary>
        /// Initialize the new georeferenced PPI sweep object from a scan of an ODIM volume.
        /// </summary>
        /// <param name="swp">The ODIM volume from which the georeferenced PPI has its data derived from.</param>
        /// <param name="df">A handle to the ODIM data file.</param>
        public GeoreferencedPPI(ODIM swp, DataSources.DataFile df, int SweepIndex) : base(swp, df, SweepIndex)
        {
            this.Type = DatasetLayerType.GeoPPI;
            // Same geometry and naming sequence, run on the rays the base class read from the
            // given scan of the ODIM volume.
            GenerateGeometry(Renderer.device, this.Rays.Count, this.Rays[0].GateCount, this.Minima.Count);
            this.Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + this.FixedTiltAngle.ToString("0.0") + "_" + this.RadarInfo.Name;
        }

        /// <summary>
        /// Initialize the new georeferenced PPI sweep object from CF/Radial files.
        /// </summary>
        /// <param name="swp">The CF/Radial volume from which the georeferenced PPI has its data derived from.</param>
        /// <param name="df">A handle to the CF/Radial data file.</param>
        public GeoreferencedPPI(CFRadialVolume swp, DataSources.DataFile df, int SweepIndex) : base(swp, df, SweepIndex)
        {
            this.Type = DatasetLayerType.GeoPPI;
            // Same geometry and naming sequence, run on the rays the base class read from the
            // given sweep of the CF/Radial volume.
            GenerateGeometry(Renderer.device, this.Rays.Count, this.Rays[0].GateCount, this.Minima.Count);
            this.Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + this.FixedTiltAngle.ToString("0.0") + "_" + this.RadarInfo.Name;
        }

        /// <summary>
        /// Initializes a new georeferenced PPI sweep object from NEXRAD clutter map data.
        /// </summary>
        /// <param name="ncm">The Nexrad clutter map, a datafile structure representing a clutter mask.</param>
        public GeoreferencedPPI(Radar RadarInfo, DateTime Time, double Elevation, NEXRADClutterMap ncm, NEXRADClutterBypassMap ncbm, int SweepIndex)
        {
            // Builds a synthetic sweep of 360 one-degree rays holding up to two mask products.
            // Each product is added only when its map has more elevation segments than SweepIndex.
            // Clutter-map data always comes before bypass-map data, both in Products and in each
            // ray's moment list.
            this.Type = DatasetLayerType.GeoPPI;
            this.RadarInfo = RadarInfo;
            this.FixedTiltAngle = Elevation;
            // With one-degree rays, half the gap is 0.5, which is below 1.0, so GetBeamAdjacency
            // marks every ray adjacent and the mesh has no seams.
            this.RayTolerance = 1.0F;

            this.Products = new List<string>();
            if (ncm != null)
                if (ncm.ElevationSegments > SweepIndex)
                    this.Products.Add("cltr-map");

            if (ncbm != null)
                if (ncbm.ElevationSegments > SweepIndex)
                    this.Products.Add("cltr-byp");
            this.Maxima = new Dictionary<string, float>();
            this.Minima = new Dictionary<string, float>();

            foreach (string p in this.Products)
            {
                // Extrema start at opposite infinities so that UpdateExtrema can replace them with
                // the first real value. Units must already exist, because it is added to rather
                // than created here.
                this.Maxima.Add(p, float.NegativeInfinity);
                this.Minima.Add(p, float.PositiveInfinity);
                this.Units.Add(p, "");
            }

            // 512 gates at the 1000 m gate size used below cover 512 km.
            this.GateCount = 512;
            this.Rays = new List<Ray>();

            // Ray k is centred at k + 0.5 degrees, so ray 0 sits at 0.5 and ray 359 at 359.5.
            for (int k = 0; k < 360; k++)
            {
                double Angle = k + 0.5;
                List<float[]> RawData = new List<float[]>();

                if (ncm != null)
                {
                    if (ncm.ElevationSegments > SweepIndex)
                    {
                        // Unwritten gates stay 0, so a ray whose runs end before gate 511 leaves
                        // zeros at its far end.
                        float[] NormalBeamPower = new float[this.GateCount];

                        int Gate = 0;
                        // Each run is a pair: Run[0] is the value and Run[1] is the last gate it
                        // covers, inclusive. Gate carries over between runs, so runs must come in
                        // increasing end order. For example, runs {0, 99} and {1, 511} give gates
                        // 0 to 99 the value 1.0 and gates 100 to 511 negative infinity.
                        for (int z = 0; z < ncm.MapData[SweepIndex][k].Count; z++)
                        {
                            ushort[] Run = ncm.MapData[SweepIndex][k][z];

                            while (Gate <= Run[1])
                            {
                                // A stored value of 1 becomes negative infinity, which
                                // GenerateGeometry turns into the no-data sentinel. Any other
                                // value becomes 1.0.
                                NormalBeamPower[Gate] = Run[0];
                                if (NormalBeamPower[Gate] == 1.0F)
                                    NormalBeamPower[Gate] = float.NegativeInfinity;
                                else NormalBeamPower[Gate] = 1.0F;
                                Gate++;
                            }
                        }

                        // The clutter-map array is added before any bypass array, matching the
                        // order of Products.
                        RawData.Add(NormalBeamPower);
                    }
                }

                if (ncbm != null)
                {
                    if (ncbm.ElevationSegments > SweepIndex)
                    {
                        float[] NormalBeamPower = new float[this.GateCount];

                        // Each 16-bit word covers 16 consecutive gates, so 32 words fill the 512
                        // gates.
                        for (int z = 0; z < ncbm.BypassMapData[SweepIndex][k].Count; z++)
                        {
                            ushort B = ncbm.BypassMapData[SweepIndex][k][z];

                            for (int y = 0; y < 16; y++)
                            {
                                // Bits are read from the most significant bit down: bit 15 of word
                                // z is gate z*16 and bit 0 is gate z*16 + 15. A set bit becomes
                                // negative infinity and a clear bit becomes 1.0.
                                NormalBeamPower[z * 16 + y] = (B >> (15 - y)) & 1;
                                if (NormalBeamPower[z * 16 + y] == 1.0F)
                                    NormalBeamPower[z * 16 + y] = float.NegativeInfinity;
                                else NormalBeamPower[z * 16 + y] = 1.0F;
                            }
                        }

                        RawData.Add(NormalBeamPower);
                    }
                }

                // The first gate is at range 0 and the gates are 1000 m apart; RawData holds one
                // array per product in Products order.
                Ray NewRay = new Ray(Angle, Elevation, Time, 0.0D, 1000.0D, RawData);
                // One zero Nyquist and one zero unambiguous-range entry per product keep these
                // per-product lists the same length as the moment list.
                this.Products.ForEach(x => NewRay.NyquistVelocity.Add(0F));
                this.Products.ForEach(x => NewRay.UnambiguousRange.Add(0F));
                // SourceRay and Index are both k, so Index order is ascending azimuth order for
                // this sweep.
                NewRay.SourceRay = k;
                NewRay.Index = k;
                NewRay.GateCount = this.GateCount;
                NewRay.GateSize = 1000.0D;
                NewRay.MaxGates = 512;
                NewRay.RotationAngle = Angle;
                NewRay.RadarLocation = new GlobalPosition(new GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL);
                this.Rays.Add(NewRay);
            }

            // Extrema are computed before the geometry is built and the labels are drawn.
            UpdateExtrema();
            // A bin width of 2 degrees gives a table of (int)(180 + 0.5) + 1 = 181 bins. A ray at
            // 0.5 lands in bin (int)(0.25 + 0.5) = 0, and the ray at 359.5 lands in bin 180.
            this.AngleDivisor = 2.0F;
            this.RayLookupTable = new int[(int)(360.0 / this.AngleDivisor + 0.5) + 1];
            for (int i = 0; i < this.RayLookupTable.Length; i++) this.RayLookupTable[i] = -1;
            // Two one-degree rays can share a bin, and the later one wins: rays at 1.5 and 2.5
            // both round into bin 1, which keeps ray 2.
            for (int i = 0; i < this.Rays.Count(); i++) this.RayLookupTable[(int)((this.Rays[i].Azimuth) / this.AngleDivisor + 0.5F)] = i;
            // This uses Maxima.Count where the other builders use Minima.Count; both dictionaries
            // hold the same product keys.
            GenerateGeometry(Renderer.device, this.Rays.Count, this.Rays[0].GateCount, this.Maxima.Count);
            this.Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + this.FixedTiltAngle.ToString("0.0") + "_" + this.RadarInfo.Name;
            GenerateDescriptionLabel();
            UpdateProductLabels();
        }

        /// <summary>
        /// Builds an entire volume of Plan Position Indicators by parsing the given Message31 messages extracted from an entire volume.
        /// </summary>
        /// <param name="ds">The data series the sweeps belong to.</param>
        /// <param name="DataMessages">The radial messages of the sweep.</param>
        /// <param name="FixedAngle">The nominal elevation angle of the sweep.</param>
        /// <returns>One sweep for every distinct gate geometry found in the messages.</returns>
        public static List<Sweep> FromNEXRAD(DataSeries ds, List<Message31> DataMessages, double FixedAngle, double MaxRangeKilometers = double.PositiveInfinity)
        {
            // The first message alone decides which products exist and how they are grouped: the
            // outer key is range to first gate and the inner key is gate spacing. For example,
            // products at 2000 m and 250 m share one group, while a product at 2000 m and 1000 m
            // forms a second group and a second sweep.
            Message31 Check = DataMessages[0];
            Dictionary<float, Dictionary<float, List<string>>> GeometryGroups = new Dictionary<float, Dictionary<float, List<string>>>();

            foreach (string Product in Check.Moments.Keys)
            {
                MomentData Moment = Check.Moments[Product];

                float DataStart = Moment.RangeToFirstGate;
                if (!GeometryGroups.ContainsKey(DataStart))
                    GeometryGroups.Add(DataStart, new Dictionary<float, List<string>>());

                float DataSpacing = Moment.GateSize;
                if (!GeometryGroups[DataStart].ContainsKey(DataSpacing))
                    GeometryGroups[DataStart].Add(DataSpacing, new List<string>());

                // Names are trimmed when stored, and the trimmed names are later used to index
                // each message's Moments.
                GeometryGroups[DataStart][DataSpacing].Add(Product.Trim());
            }
            
            // The array length is one less than the message count, so this needs at least one
            // message; DataMessages[0] above already throws on an empty list.
            double[] RayIntervals = new double[DataMessages.Count() - 1];
            double MedianInterval = double.NegativeInfinity;
            double TotalRotation = double.NegativeInfinity;

            for (int i = 0; i < (DataMessages.Count() - 1); i++)
            {
                RayIntervals[i] = (float)AngleMath.GetAzimuthalSeparation(DataMessages[i].Azimuth, DataMessages[i + 1].Azimuth);
            }
            MedianInterval = (float)Statistics.Median(RayIntervals);
            TotalRotation = RayIntervals.Sum();

            int RemovedRays = 0;

            // Drops messages from the end until the summed separations fall below 360. This
            // removes the list from the caller's object as well, because the passed-in list itself
            // is modified. For example, 722 rays at 0.5 degrees sum to 360.5; removing the last
            // two rays leaves 720 rays summing to 359.5.
            if (TotalRotation > 360.0F)
            {                
                while (TotalRotation >= 360.0F)
                {
                    TotalRotation -= AngleMath.GetAzimuthalSeparation(DataMessages[DataMessages.Count - 2].Azimuth, DataMessages[DataMessages.Count - 1].Azimuth);
                    DataMessages.RemoveAt(DataMessages.Count - 1);                   
                    RemovedRays++;
                }
            }

            // The intervals are recomputed on the trimmed list, because MedianInterval later sets
            // both RayTolerance and the lookup-table bin width.
            RayIntervals = new double[DataMessages.Count() - 1];
            MedianInterval = double.NegativeInfinity;
            TotalRotation = double.NegativeInfinity;

            for (int i = 0; i < (DataMessages.Count() - 1); i++)
            {
                RayIntervals[i] = (float)AngleMath.GetAzimuthalSeparation(DataMessages[i].Azimuth, DataMessages[i + 1].Azimuth);
            }
            MedianInterval = (float)Statistics.Median(RayIntervals);
            TotalRotation = RayIntervals.Sum();

            List<Sweep> Output = new List<Sweep>();

            foreach (float DataStart in GeometryGroups.Keys)
            {
                foreach (float DataSpacing in GeometryGroups[DataStart].Keys)
                {
                    // Starts from the blank constructor, so every field this sweep needs is set
                    // below rather than by a base constructor.
                    GeoreferencedPPI PPI = new GeoreferencedPPI();
                    PPI.Type = DatasetLayerType.GeoPPI;

                    // Site position, heights and station name come from the first message, and the
                    // beam width is fixed at 0.92 degrees.
                    PPI.RadarInfo = new Radar(double.NegativeInfinity);
                    PPI.RadarInfo.AltitudeMSL = Check.RadarSiteElevation;
                    PPI.RadarInfo.AntennaHeightAGL = Check.RadarEmitterElevation;
                    PPI.RadarInfo.AntennaHeading = 0.0F;
                    PPI.RadarInfo.AntennaSpeed = 0.0F;
                    PPI.RadarInfo.BeamWidth = 0.92;
                    PPI.RadarInfo.Latitude = Check.RadarLat;
                    PPI.RadarInfo.Longitude = Check.RadarLon;
                    PPI.RadarInfo.Name = Check.StationID;

                    // The tilt is the angular average of the elevations of all remaining messages.
                    PPI.FixedTiltAngle = AngleMath.AverageAngles(DataMessages.Select(x => x.Elevation));
                    
                    Dictionary<string, float> Minima = new Dictionary<string, float>();
                    Dictionary<string, float> Maxima = new Dictionary<string, float>();
                    int GatesWithData = 0;
                    int GateCount = -1;
                    PPI.Products = new List<string>();
                    PPI.Units = new Dictionary<string, string>();

                    // Assigns a unit by product name, with "unk" for any name not listed. Products
                    // keeps the group's order, which is also the order of each ray's moment
                    // arrays.
                    foreach (string V in GeometryGroups[DataStart][DataSpacing])
                    {
                        string Product = V;
                        switch (Product)
                        {
                            case "REF":
                            case "CFP":
                                PPI.Units.Add(Product, "dBZ");
                                break;
                            case "VEL":
                                PPI.Units.Add(Product, "m/s");
                                break;
                            case "SW":
                                PPI.Units.Add(Product, "m/s");
                                break;
                            case "ZDR":
                                PPI.Units.Add(Product, "dB");
                                break;
                            case "PHI":
                                PPI.Units.Add(Product, "deg");
                                break;
                            case "RHO":
                                PPI.Units.Add(Product, "");
                                break;
                            default:
                                PPI.Units.Add(Product, "unk");
                                break;
                        }
                        PPI.Products.Add(Product);
                    }
                    if ((PPI.Products.Contains("CFP") ? 0 : 0) != 0)
                    {
                        PPI.Products.Add("REF_F");
                        PPI.Units.Add("REF_F", "dBZ");
                        PPI.Minima.Add("REF_F", float.NegativeInfinity);
                        PPI.Maxima.Add("REF_F", float.PositiveInfinity);
                    }

                    // The group's gate count is the largest gate count among its products in the
                    // first message. Every ray loops over this many gates, and products with fewer
                    // gates are padded with negative infinity.
                    int MaxGates = -1;
                    foreach (string Product in GeometryGroups[DataStart][DataSpacing])
                    {
                        if (DataMessages[0].Moments[Product].GateCount > MaxGates)
                            MaxGates = DataMessages[0].Moments[Product].GateCount;
                    }
                    GateCount = MaxGates;

                    int N_Products = GeometryGroups[DataStart][DataSpacing].Count();
                    // ProductList is the group list itself, so IndexOf returns the same position
                    // as the running counter jk.
                    List<string> ProductList = GeometryGroups[DataStart][DataSpacing];

                    for (int i = 0; i < DataMessages.Count(); i++)
                    {
                        // One source array per product, in group order; jk below indexes this
                        // list.
                        List<float[]> DataArrays = new List<float[]>();
                        foreach (string Product in GeometryGroups[DataStart][DataSpacing])
                        {
                            DataArrays.Add(DataMessages[i].Moments[Product].Data);
                        }

                        // DataToGateIndex maps each source gate index to its position in the
                        // collected arrays; its final count becomes the ray's GateCount.
                        Dictionary<int, int> DataToGateIndex = new Dictionary<int, int>();
                        List<float[]> DataFinal = new List<float[]>();
                        Dictionary<string, List<float>> CollectData = new Dictionary<string, List<float>>();
                        foreach (string Product in GeometryGroups[DataStart][DataSpacing])
                        {
                            CollectData.Add(Product, new List<float>());
                            if (!Maxima.ContainsKey(Product))
                                Maxima.Add(Product, float.NegativeInfinity);
                            if (!Minima.ContainsKey(Product))
                                Minima.Add(Product, float.PositiveInfinity);
                        }
                        List<int> GateCounts = new List<int>();

                        foreach (string Product in GeometryGroups[DataStart][DataSpacing]) GateCounts.Add(DataMessages[i].Moments[Product].GateCount);

                        int NIndex = 0;
                        // Walks every gate up to the group's gate count, so collected arrays have
                        // one entry per gate for every product.
                        for (int k = 0; k < GateCount; k++)
                        {
                            try
                            {
                                int jk = 0;
                                float[] GateValues = new float[N_Products];
                                bool Overflow = true;
                                foreach (string Product in GeometryGroups[DataStart][DataSpacing])
                                {
                                    int index = ProductList.IndexOf(Product);

                                    // A gate past this product's own gate count in this message,
                                    // or one already at negative infinity, is stored as negative
                                    // infinity, keeping all products the same length.
                                    if (k < GateCounts[index] && !float.IsNegativeInfinity(DataArrays[jk][k]))
                                    {
                                        GateValues[jk] = DataArrays[jk][k];
                                        Overflow = true;
                                        jk++;
                                    }
                                    else
                                    {
                                        GateValues[jk++] = float.NegativeInfinity;
                                    }
                                }

                                if (Overflow)
                                {
                                    DataToGateIndex.Add(k, NIndex++);

                                    for (int j = 0; j < GeometryGroups[DataStart][DataSpacing].Count; j++)
                                    {
                                        string Product = GeometryGroups[DataStart][DataSpacing][j];

                                        CollectData[Product].Add(GateValues[j]);
                                        // NaN and negative infinity are kept in the data but
                                        // ignored when tracking the local minimum and maximum.
                                        if (!float.IsNaN(GateValues[j]) && !float.IsNegativeInfinity(GateValues[j]))
                                        {
                                            if (GateValues[j] < Minima[Product])
                                                Minima[Product] = GateValues[j];
                                            if (GateValues[j] > Maxima[Product])
                                                Maxima[Product] = GateValues[j];
                                        }

                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed gate is logged and nothing is collected for it, so that
                                // ray ends up one entry shorter.
                                Program.Print(System.Drawing.Color.Red, "Msg31", ex.Message);
                                Program.Print(System.Drawing.Color.Red, "Msg31", ex.StackTrace);
                            }
                        }

                        foreach (string Product in CollectData.Keys)
                        {
                            // One finished array per product.
                            DataFinal.Add(CollectData[Product].ToArray());
                        }
                       
                        // Half of the median ray spacing plus the beam width. For example, (0.5 +
                        // 0.92) / 2 = 0.71 degrees, which GetBeamAdjacency and BuildGeometry use
                        // as the half-sector limit.
                        PPI.RayTolerance = (float)(MedianInterval + PPI.RadarInfo.BeamWidth) / 2.0F;

                        DateTime ReferenceTime = new DateTime(1970, 1, 1);
                        // Julian date 1 is the reference day, so a message with date 2 and
                        // 3,600,000 ms falls one day and one hour after it.
                        ReferenceTime = ReferenceTime.AddDays((DataMessages[i].DataJulianDate - 1));
                        DateTime FinalTime = ReferenceTime.AddMilliseconds(DataMessages[i].DataMillisecondsSinceMidnight);

                        // Builds the ray from the message azimuth and elevation and the group's
                        // first-gate range and spacing.
                        Ray NewRay = new Ray(DataMessages[i].Azimuth, DataMessages[i].Elevation, FinalTime, DataStart, DataSpacing, DataFinal);
                        GatesWithData += NewRay.GatesWithData;
                        NewRay.RadarLocation = new GlobalPosition(new GlobalCoordinates(PPI.RadarInfo.Latitude, PPI.RadarInfo.Longitude), PPI.RadarInfo.AltitudeMSL + PPI.RadarInfo.AntennaHeightAGL);
                        // One Nyquist and one unambiguous-range entry per product keep these lists
                        // parallel to the moment list. The unambiguous range is multiplied by
                        // 1000, so 117.0 becomes 117000.
                        for (int k = 0; k < DataFinal.Count; k++)
                        {
                            NewRay.NyquistVelocity.Add(DataMessages[i].NyquistVelocity);
                            NewRay.UnambiguousRange.Add(DataMessages[i].UnambiguousRange * 1000.0F);
                        }                        

                        // GateCount is the number of gates actually collected for this ray, and
                        // MaxGates is the group maximum.
                        NewRay.GateCount = DataToGateIndex.Count;
                        NewRay.MaxGates = GateCount;
                        PPI.AddRay(NewRay);
                        
                    }

                    if ((PPI.Products.Contains("CFP") ? 0 : 0) != 0)
                    {
                        int RefIndex = PPI.GetProductCode("REF");
                        int FiltIndex = PPI.GetProductCode("REF_F");
                        foreach (Ray R in PPI.Rays)
                        {
                            float[] ref_p = R.Moments[PPI.GetProductCode("REF")];
                            float[] cfp_p = R.Moments[PPI.GetProductCode("CFP")];
                            float[] froot = new float[ref_p.Length];
                            R.Moments.Add(froot);

                            for (int bin = 0; bin < ref_p.Length; bin++)
                            {
                                float Cvalue = cfp_p[bin];

                                if (float.IsNegativeInfinity(Cvalue))
                                    Cvalue = 0.0F;
                                if (float.IsNaN(Cvalue))
                                    Cvalue = 1.0F;

                                float Rvalue = ref_p[bin];
                                int CFD_value = (int)Cvalue;
                                int UndoOffset = CFD_value - 8;

                                if (CFD_value < 8)
                                {
                                    R.Moments[FiltIndex][bin] = R.Moments[RefIndex][bin];
                                    R.Moments[RefIndex][bin] = R.Moments[RefIndex][bin];
                                }
                                else
                                {
                                    R.Moments[FiltIndex][bin] = R.Moments[RefIndex][bin];
                                    R.Moments[RefIndex][bin] = float.IsNegativeInfinity(R.Moments[RefIndex][bin]) ? UndoOffset : (float.IsNaN(R.Moments[RefIndex][bin]) ? UndoOffset : R.Moments[RefIndex][bin] + UndoOffset);
                                }

                            }
                        }

                    }
                    if ((PPI.Products.Contains("VEL") ? 0 : 0) != 0)
                    {
                        PPI.UpdateExtrema();
                        double DiscontinuityFactor = 0.8;
                        double CalmFactor = 0.3;

                        List<byte> NextAdj, PrevAdj;
                        PPI.Products.Add("A_VEL");
                        PPI.Units.Add("A_VEL", "m/s");
                        PPI.Minima.Add("A_VEL", float.NegativeInfinity);
                        PPI.Maxima.Add("A_VEL", float.PositiveInfinity);

                        PPI.Products.Add("2D-VDA");
                        PPI.Units.Add("2D-VDA", "");
                        PPI.Minima.Add("2D-VDA", float.NegativeInfinity);
                        PPI.Maxima.Add("2D-VDA", float.PositiveInfinity);

                        int VELCode = PPI.GetProductCode("VEL");
                        int VDACode = PPI.GetProductCode("2D-VDA");

                        foreach (Ray R in PPI.Rays)
                        {
                            R.Maxima.Add(float.NegativeInfinity);
                            R.Minima.Add(float.PositiveInfinity);
                            R.NyquistVelocity.Add(R.NyquistVelocity[VELCode]);
                            R.UnambiguousRange.Add(R.UnambiguousRange[VELCode]);

                            float[] OriginalVelocity = R.Moments[VELCode];
                            float[] ProcessedVelocity = R.Moments[VELCode].ToList().ToArray();
                            R.Moments.Add(ProcessedVelocity);

                            R.Maxima.Add(float.NegativeInfinity);
                            R.Minima.Add(float.PositiveInfinity);
                            R.NyquistVelocity.Add(R.NyquistVelocity[VELCode]);
                            R.UnambiguousRange.Add(R.UnambiguousRange[VELCode]);
                            R.Moments.Add(new float[ProcessedVelocity.Length]);
                        }

                        List<int> VelocityDiscontinuities = new List<int>(PPI.Rays.Count);
                        List<int> nonDiscTotal = new List<int>(PPI.Rays.Count);
                        List<float> nonDiscSum = new List<float>(PPI.Rays.Count);
                        List<float> nonDiscAvg = new List<float>(PPI.Rays.Count);

                        List<int> analyzedTotal = new List<int>(PPI.Rays.Count);
                        List<float> analyzedAvg = new List<float>(PPI.Rays.Count);

                        float nyquist = PPI.Rays[0].NyquistVelocity[VELCode];
                        int count_threshold = 40;
                        float discontinuity_velocity = (float)DiscontinuityFactor * nyquist;
                        float non_disc_threshold = (float)CalmFactor * nyquist;

                        for (int i = 0; i < PPI.Rays.Count; i++)
                        {
                            float[] vel = PPI.Rays[i].Moments[VELCode];

                            VelocityDiscontinuities.Add(0);
                            nonDiscTotal.Add(0);
                            analyzedTotal.Add(0);
                            nonDiscSum.Add(0);
                            analyzedAvg.Add(0);

                            for (int j = 0; j < vel.Length; j++)
                            {
                                if (!float.IsNegativeInfinity(vel[j]) && !float.IsNaN(vel[j]))
                                {
                                    if (j > 0 && !float.IsNegativeInfinity(vel[j - 1]) && !float.IsNaN(vel[j - 1]))
                                    {
                                        float tvel = vel[j];
                                        float tvel_p = vel[j - 1];
                                        if (Math.Abs(tvel - tvel_p) > discontinuity_velocity)
                                        {
                                            VelocityDiscontinuities[i]++;
                                        }
                                    }
                                    if (Math.Abs(vel[j]) < non_disc_threshold)
                                    {
                                        nonDiscTotal[i]++;
                                        nonDiscSum[i] += vel[j];
                                    }

                                    analyzedTotal[i]++;
                                    analyzedAvg[i] += vel[j];
                                }
                            }

                            nonDiscAvg.Add(nonDiscSum[i] / nonDiscTotal[i]);
                            analyzedAvg[i] = analyzedAvg[i] / analyzedTotal[i];
                        }

                        PPI.GetBeamAdjacency(out NextAdj, out PrevAdj);

                        int mini = -1;
                        float minv = float.NegativeInfinity;
                        float minv2 = float.NegativeInfinity;
                        
                        for (int i = 0; i < PPI.Rays.Count; i++)
                        {
                            int[] I = new int[] {
                                (i >= PPI.Rays.Count) ? i - PPI.Rays.Count : i,
                                (i + 1 >= PPI.Rays.Count) ? i + 1 - PPI.Rays.Count : i + 1,
                                (i + 2 >= PPI.Rays.Count) ? i + 2 - PPI.Rays.Count : i + 2,
                                (i + 3 >= PPI.Rays.Count) ? i + 3 - PPI.Rays.Count : i + 3
                            };

                            bool AllGood = true;
                            I.ToList().ForEach(x => { if ((VelocityDiscontinuities[x] > 0) || (NextAdj[x] == 0)) AllGood = false; });

                            if (AllGood)
                            {
                                if ((nonDiscAvg[I[0]] < 0) && (nonDiscAvg[I[1]] < 0) && (nonDiscAvg[I[2]] >= 0) && (nonDiscAvg[I[3]] >= 0))
                                {
                                    float average_velocity_plus = nyquist - nonDiscAvg[I[1]];
                                    float average_velocity_minus = nyquist - nonDiscAvg[I[2]];

                                    if (nonDiscTotal[I[1]] > nonDiscTotal[I[2]])
                                    {
                                        mini = I[1];
                                        minv = nonDiscAvg[I[1]];
                                        minv2 = average_velocity_plus;
                                    }
                                    else if (nonDiscTotal[I[2]] >= nonDiscTotal[I[1]])
                                    {
                                        mini = I[2];
                                        minv = nonDiscAvg[I[2]];
                                        minv2 = average_velocity_minus;
                                    }
                                }
                                else if ((nonDiscAvg[I[0]] >= 0) && (nonDiscAvg[I[1]] >= 0) && (nonDiscAvg[I[2]] < 0) && (nonDiscAvg[I[3]] < 0))
                                {
                                    float average_velocity_plus = nyquist - nonDiscAvg[I[1]];
                                    float average_velocity_minus = nyquist - nonDiscAvg[I[2]];

                                    if (nonDiscTotal[I[1]] > nonDiscTotal[I[2]])
                                    {
                                        mini = I[1];
                                        minv = nonDiscAvg[I[1]];
                                        minv2 = average_velocity_plus;
                                    }
                                    else if (nonDiscTotal[I[2]] >= nonDiscTotal[I[1]])
                                    {
                                        mini = I[2];
                                        minv = nonDiscAvg[I[2]];
                                        minv2 = average_velocity_minus;
                                    }
                                }
                            }
                        }

                        float MinMag = float.PositiveInfinity;
                        int Best = -1;
                        while (count_threshold >= 5 && mini == -1)
                        {
                            for (int i = 0; i < PPI.Rays.Count; i++)
                            {
                                if (VelocityDiscontinuities[i] > 0)
                                {
                                    continue;
                                }

                                if (analyzedTotal[i] >= count_threshold)
                                {
                                    if (analyzedAvg[i] <= non_disc_threshold)
                                    {
                                        if (Math.Abs(analyzedAvg[i]) < Math.Abs(MinMag))
                                        {
                                            Best = i;
                                            MinMag = analyzedAvg[i];
                                        }
                                    }
                                }
                            }

                            if (Best != -1)
                            {
                                mini = Best;
                                minv = analyzedAvg[Best];

                                break;
                            }

                            count_threshold -= 5;
                        }

                        if (mini > -1)
                        {
                            int iv = 2;
                            float[] ST0 = PPI.Rays[mini].Moments[VELCode];
                            float[] ST0_ = PPI.Rays[mini].Moments[VDACode];

                            float Vr = minv;

                            int[] I = new int[] {
                                (mini + iv - 1 >= PPI.Rays.Count) ? mini + iv - 1 - PPI.Rays.Count : mini + iv - 1,
                                (mini - iv + 1 <  0) ? mini - iv + 1 + PPI.Rays.Count : mini - iv + 1
                            };
                            float[][] ST1 = I.Select(x => PPI.Rays[x].Moments[VELCode]).ToArray();
                            float[][] ST1_ = I.Select(x => PPI.Rays[x].Moments[VDACode]).ToArray();
                            Zhang2D.ProcessInitialRay(ST0, ST0_, ST1, ST1_, nyquist, Vr);

                            double interval_km = 0.5;

                            int Min1 = 0;
                            int Min2 = 0;
                            int MaxCount = 10;
                            float MaxI = 30.0F;
                            int MaxIterations;

                            MaxIterations = (int)(MaxI / interval_km);

                            for (int dir = -1; dir < 2; dir += 2)
                            {
                                int iter = 0;
                                int FinalIterationBefore = 2;
                                for (int j = 2; j < MaxIterations; j++)
                                {
                                    int RI = mini + dir * j;

                                    if (RI < 0)
                                        RI += PPI.Rays.Count;
                                    if (RI >= PPI.Rays.Count)
                                        RI -= PPI.Rays.Count;

                                    if (!(iter < MaxCount))
                                    {
                                        break;
                                    }

                                    if (AngleMath.GetAzimuthalSeparation(PPI.Rays[mini].Azimuth, PPI.Rays[RI].Azimuth) > MaxI)
                                    {
                                        break;
                                    }

                                    if ((nonDiscAvg[RI] < non_disc_threshold) && (VelocityDiscontinuities[RI] == 0))
                                    {
                                        float[] ST00 = PPI.Rays[RI].Moments[VELCode];
                                        float[] ST00_ = PPI.Rays[RI].Moments[VDACode];

                                        int[] II = new int[] {
                                            (RI + iv - 1 >= PPI.Rays.Count) ? RI + iv - 1 - PPI.Rays.Count : RI + iv - 1,
                                            (RI - iv + 1 <  0) ? RI - iv + 1 + PPI.Rays.Count : RI - iv + 1
                                        };
                                        float[][] STT1 = II.Select(x => PPI.Rays[x].Moments[VELCode]).ToArray();
                                        float[][] STT1_ = II.Select(x => PPI.Rays[x].Moments[VDACode]).ToArray();
                                        Zhang2D.ProcessInitialRay(ST00, ST00_, STT1, STT1_, nyquist, Vr);

                                        j++;
                                        FinalIterationBefore = j;
                                        iter++;
                                    }
                                }

                                if (dir == -1)
                                    Min2 = FinalIterationBefore;
                                if (dir == 1)
                                    Min1 = FinalIterationBefore;
                            }

                            // Collect the neighboring rays on either side of every ray.
                            int NeighborCount = 20;
                            float[][][] PrevVelocity = new float[PPI.Rays.Count][][];
                            float[][][] PrevVDA = new float[PPI.Rays.Count][][];
                            float[][][] NextVelocity = new float[PPI.Rays.Count][][];
                            float[][][] NextVDA = new float[PPI.Rays.Count][][];

                            for (int r = 0; r < PPI.Rays.Count; r++)
                            {
                                float[][] pv = new float[NeighborCount][];
                                float[][] pd = new float[NeighborCount][];
                                float[][] nv = new float[NeighborCount][];
                                float[][] nd = new float[NeighborCount][];

                                for (int f = 1; f < NeighborCount + 1; f++)
                                {
                                    int f1 = (r + f >= PPI.Rays.Count) ? r + f - PPI.Rays.Count : r + f;
                                    int f2 = (r - f < 0) ? r - f + PPI.Rays.Count : r - f;

                                    pv[f - 1] = PPI.Rays[f2].Moments[VELCode];
                                    pd[f - 1] = PPI.Rays[f2].Moments[VDACode];

                                    nv[f - 1] = PPI.Rays[f1].Moments[VELCode];
                                    nd[f - 1] = PPI.Rays[f1].Moments[VDACode];
                                }

                                PrevVelocity[r] = pv;
                                PrevVDA[r] = pd;
                                NextVelocity[r] = nv;
                                NextVDA[r] = nd;
                            }

                            int MaxFinal = PPI.Rays.Count / 2 + 1;

                            // Sequentially process the first pass from the initial ray
                            // Process downstream dealiasing (increasing azimuth)
                            int fpf = -1;
                            for (int j = 0; j < MaxIterations; j++)
                            {
                                int RI = mini + iv + j;                                
                                if (RI >= PPI.Rays.Count)
                                    RI -= PPI.Rays.Count;

                                float[] ST0_3 = PPI.Rays[RI].Moments[VELCode];
                                float[] ST0_2 = PPI.Rays[RI].Moments[VDACode];

                                if (j == Min1)
                                {
                                    fpf = j;
                                    break;
                                }
                                
                                int fpfc_0 = ST0_2.Where(x => x == 11).Count();
                                if (fpfc_0 == 0)
                                {
                                    float[][] nd_0 = PrevVDA[RI];
                                    if (nd_0.Take(3).Select(x => x.Where(y => y == 11)).Where(z => z.Count() > 0).Count() == 3)
                                    {
                                        float[][] Neighbors = PrevVelocity[RI];
                                        Zhang2D.ProcessRayFirstPass(RI, ST0_3, ST0_2, Neighbors, nd_0, nyquist, (float)PPI.Rays[RI].GateSize, 0, 0);
                                    }
                                }
                            }

                            // Process upstream dealiasing (decreasing azimuth)
                            int fpb = -1;
                            for (int j = 0; j < MaxIterations; j++)
                            {
                                int RI = mini - iv - j;
                                if (RI < 0)
                                    RI += PPI.Rays.Count;

                                float[] ST0_3 = PPI.Rays[RI].Moments[VELCode];
                                float[] ST0_2 = PPI.Rays[RI].Moments[VDACode];

                                if (j == Min2)
                                {
                                    fpb = j;
                                    break;
                                }

                                int fpfc_0 = ST0_2.Where(x => x == 11).Count();
                                if (fpfc_0 == 0)
                                {
                                    float[][] nd_0 = NextVDA[RI];
                                    if (nd_0.Take(3).Select(x => x.Where(y => y == 11)).Where(z => z.Count() > 0).Count() == 3)
                                    {
                                        float[][] Neighbors = NextVelocity[RI];
                                        Zhang2D.ProcessRayFirstPass(RI, ST0_3, ST0_2, Neighbors, nd_0, nyquist, (float)PPI.Rays[RI].GateSize, 0, 0);
                                    }
                                }
                            }

                            for (int j = fpf; j < MaxFinal; j++)
                            {
                                int RI = mini + iv + j;
                                if (RI >= PPI.Rays.Count)
                                    RI -= PPI.Rays.Count;

                                float[] ST0_3 = PPI.Rays[RI].Moments[VELCode];
                                float[] ST0_2 = PPI.Rays[RI].Moments[VDACode];

                                Zhang2D.ProcessRayFirstPass(RI, ST0_3, ST0_2, PrevVelocity[RI], PrevVDA[RI], nyquist, (float)PPI.Rays[RI].GateSize, 0, 0);
                            }

                            for (int j = fpb; j < MaxFinal; j++)
                            {
                                int RI = mini - iv - j;
                                if (RI < 0)
                                    RI += PPI.Rays.Count;

                                float[] ST0_3 = PPI.Rays[RI].Moments[VELCode];
                                float[] ST0_2 = PPI.Rays[RI].Moments[VDACode];

                                Zhang2D.ProcessRayFirstPass(RI, ST0_3, ST0_2, NextVelocity[RI], NextVDA[RI], nyquist, (float)PPI.Rays[RI].GateSize, 0, 0);
                            }

                            for (int j = 0; j < MaxFinal; j++)
                            {
                                int RI = mini + iv + j;
                                if (RI >= PPI.Rays.Count)
                                    RI -= PPI.Rays.Count;

                                float[] ST0_3 = PPI.Rays[RI].Moments[VELCode];
                                float[] ST0_2 = PPI.Rays[RI].Moments[VDACode];

                                Zhang2D.ProcessRayMultipass(RI, ST0_3, ST0_2, PrevVelocity[RI], PrevVDA[RI], NextVelocity[RI], NextVDA[RI], nyquist, (float)PPI.Rays[RI].GateSize, 3, 10);
                            }

                            for (int j = 0; j < MaxFinal; j++)
                            {
                                int RI = mini - iv - j;
                                if (RI < 0)
                                    RI += PPI.Rays.Count;

                                float[] ST0_3 = PPI.Rays[RI].Moments[VELCode];
                                float[] ST0_2 = PPI.Rays[RI].Moments[VDACode];

                                Zhang2D.ProcessRayMultipass(RI, ST0_3, ST0_2, NextVelocity[RI], NextVDA[RI], PrevVelocity[RI], PrevVDA[RI], nyquist, (float)PPI.Rays[RI].GateSize, 3, 10);
                            }

                            for (int j = 0; j < MaxFinal; j++)
                            {
                                int RI = mini + iv + j;
                                if (RI >= PPI.Rays.Count)
                                    RI -= PPI.Rays.Count;

                                float[] ST0_3 = PPI.Rays[RI].Moments[VELCode];
                                float[] ST0_2 = PPI.Rays[RI].Moments[VDACode];

                                Zhang2D.ProcessRayMultipass(RI, ST0_3, ST0_2, PrevVelocity[RI], PrevVDA[RI], NextVelocity[RI], NextVDA[RI], nyquist, (float)PPI.Rays[RI].GateSize, NeighborCount - 3, 30);
                            }

                            for (int j = 0; j < MaxFinal; j++)
                            {
                                int RI = mini - iv - j;
                                if (RI < 0)
                                    RI += PPI.Rays.Count;

                                float[] ST0_3 = PPI.Rays[RI].Moments[VELCode];
                                float[] ST0_2 = PPI.Rays[RI].Moments[VDACode];

                                Zhang2D.ProcessRayMultipass(RI, ST0_3, ST0_2, NextVelocity[RI], NextVDA[RI], PrevVelocity[RI], PrevVDA[RI], nyquist, (float)PPI.Rays[RI].GateSize, NeighborCount - 3, 30);
                            }

                            for (int j = 0; j < MaxFinal; j++)
                            {
                                int RI = mini + iv + j;
                                while (RI >= PPI.Rays.Count)
                                    RI -= PPI.Rays.Count;

                                float[] ST0_3 = PPI.Rays[RI].Moments[VELCode];
                                float[] ST0_2 = PPI.Rays[RI].Moments[VDACode];

                                Zhang2D.ProcessRayMultipass(RI, ST0_3, ST0_2, PrevVelocity[RI], PrevVDA[RI], NextVelocity[RI], NextVDA[RI], nyquist, (float)PPI.Rays[RI].GateSize, NeighborCount - 3, 30);
                            }

                            for (int j = 0; j < MaxFinal; j++)
                            {
                                int RI = mini - iv - j;
                                while (RI < 0)
                                    RI += PPI.Rays.Count;

                                float[] ST0_3 = PPI.Rays[RI].Moments[VELCode];
                                float[] ST0_2 = PPI.Rays[RI].Moments[VDACode];

                                Zhang2D.ProcessRayMultipass(RI, ST0_3, ST0_2, NextVelocity[RI], NextVDA[RI], PrevVelocity[RI], PrevVDA[RI], nyquist, (float)PPI.Rays[RI].GateSize, NeighborCount - 3, 30);
                            }
                        }

                    }
                    if ((PPI.Products.Contains("PHI") ? 0 : 0) != 0)
                    {
                        PPI.Products.Add("KDP");
                        PPI.Units.Add("KDP", "deg/km");
                        Maxima.Add("KDP", float.NegativeInfinity);
                        Minima.Add("KDP", float.PositiveInfinity);

                        PPI.Products.Add("KDP_C");
                        PPI.Units.Add("KDP_C", "");
                        Maxima.Add("KDP_C", float.NegativeInfinity);
                        Minima.Add("KDP_C", float.PositiveInfinity);

                        int PHICode = PPI.GetProductCode("PHI");

                        foreach (Ray R in PPI.Rays)
                        {
                            R.Maxima.Add(float.NegativeInfinity);
                            R.Minima.Add(float.PositiveInfinity);
                            R.NyquistVelocity.Add(R.NyquistVelocity[PHICode]);
                            R.UnambiguousRange.Add(R.UnambiguousRange[PHICode]);

                            R.Maxima.Add(float.NegativeInfinity);
                            R.Minima.Add(float.PositiveInfinity);
                            R.NyquistVelocity.Add(R.NyquistVelocity[PHICode]);
                            R.UnambiguousRange.Add(R.UnambiguousRange[PHICode]);

                            float[] phi = R.Moments[PPI.GetProductCode("PHI")];

                            float[] kdp = new float[phi.Length];
                            float[] fc = new float[phi.Length];
                            float[] fc0 = new float[phi.Length];

                            float[] rhv = R.Moments[PPI.GetProductCode("RHO")];
                            float[] ref_p = R.Moments[PPI.GetProductCode("REF")];

                            float[] fidelity = new float[phi.Length];

                            int AvgOffset = 12;
                            int Range = AvgOffset * 2 + 1;
                            double rhvthresh = 0.85;
                            double rhvupthresh = 1.0D;
                            double refthresh = 10.0D;

                            for (int ix = 0; ix < fidelity.Length; ix++)
                            {
                                if (!float.IsNegativeInfinity(rhv[ix]) && !float.IsNaN(rhv[ix]))
                                {
                                    if (rhv[ix] < rhvthresh || rhv[ix] > rhvupthresh)
                                    {
                                        if (ix > 0)
                                            fidelity[ix - 1] = 1;
                                        fidelity[ix] = 1;
                                        if (ix < fidelity.Length - 1)
                                            fidelity[ix + 1] = 1;
                                    }
                                }
                            }

                            fc[0] = float.NegativeInfinity;
                            for (int i = 1; i < phi.Length; i++)
                            {
                                float Gr = phi[i - 1];
                                float gg = phi[i];

                                float fidelityA = fidelity[i - 1];
                                float fidelityB = fidelity[i];

                                float refA = ref_p[i - 1];
                                float refB = ref_p[i];

                                if (!float.IsNegativeInfinity(Gr) && !float.IsNaN(Gr) && !float.IsNegativeInfinity(gg) && !float.IsNaN(gg))
                                {
                                    if (fidelityA == 0.0F && fidelityB == 0.0F)
                                        fc[i] = (float)(AngleMath.GetSignedAzimuthalSeparation(Gr, gg) / (2.0 * DataSpacing / 1000.0));
                                    else
                                        fc[i] = float.NegativeInfinity;
                                }
                                else if (float.IsNaN(gg))
                                {
                                    fc[i] = float.NaN;
                                }
                                else
                                {
                                    fc[i] = float.NegativeInfinity;
                                }
                            }

                            int FCOff = 0;
                            float[] TFC = new float[Range];
                            for (int i = 0; i < TFC.Length; i++) TFC[i] = float.NegativeInfinity;
                            int TO1 = -1;
                            int FORS = TO1 - AvgOffset;
                            int FORE = TO1 + AvgOffset;
                            for (int i = FORS; i <= FORE; i++)
                            {
                                if (i < 0 || i >= fc.Length)
                                    TFC[FCOff++] = float.NegativeInfinity;
                                else
                                {
                                    TFC[FCOff++] = fc[i];
                                }

                                if (FCOff == TFC.Length)
                                    FCOff = 0;
                            }

                            for (int i = 0; i < phi.Length; i++)
                            {
                                int TO2 = i + AvgOffset;
                                if (TO2 >= fc.Length)
                                    TFC[FCOff++] = float.NegativeInfinity;
                                else
                                {
                                    TFC[FCOff++] = fc[TO2];
                                }

                                if (FCOff == TFC.Length)
                                    FCOff = 0;

                                kdp[i] = float.NegativeInfinity;

                                if (ref_p[i] < refthresh && !float.IsNegativeInfinity(ref_p[i]) && !float.IsNaN(ref_p[i]) && !float.IsNegativeInfinity(phi[i]))
                                {
                                    fc0[i] = float.NegativeInfinity;
                                    kdp[i] = 5;
                                    continue;
                                }
                                else if (float.IsNaN(phi[i]))
                                {
                                    fc0[i] = float.NaN;
                                    kdp[i] = 1;
                                    continue;
                                }
                                else if ((rhv[i] < rhvthresh || rhv[i] > rhvupthresh) && !float.IsNegativeInfinity(rhv[i]) && !float.IsNaN(rhv[i]))
                                {
                                    fc0[i] = float.NegativeInfinity;
                                    kdp[i] = 3;
                                    continue;
                                }

                                int baroff = FCOff - AvgOffset;
                                int nb1 = 4;
                                int nb2 = AvgOffset;

                                float mac1 = 40.000F;
                                float mac2 = 40.001F;

                                int MAXK = -1;
                                if (ref_p[i] < mac1)
                                {
                                    MAXK = nb2;
                                }
                                else if (ref_p[i] > mac2)
                                {
                                    MAXK = nb1;
                                }
                                else
                                {
                                    float fl = ((ref_p[i] - mac1) / (mac2 - mac1)) * (nb2 - nb1);
                                    MAXK = nb1 + (int)fl;
                                }

                                int eord = MAXK * 2 + 1;

                                int fff1 = baroff - MAXK;
                                int fff2 = baroff + MAXK;

                                while (fff1 < 0) fff1 += Range;
                                while (fff2 < 0) fff2 += Range;

                                float sum = 0.0F;
                                int pdd = 0;
                                for (int from = fff1; from != fff2; )
                                {
                                    float dt = TFC[from];

                                    if (!float.IsNaN(dt) && !float.IsNegativeInfinity(dt))
                                    {
                                        sum += dt;
                                        pdd++;
                                    }

                                    if (++from >= Range)
                                        from -= Range;
                                }

                                if (pdd > eord * 0.5)
                                    fc0[i] = sum / pdd;
                                else
                                {
                                    fc0[i] = float.NegativeInfinity;
                                    kdp[i] = 4;
                                }
                            }

                            R.Moments.Add(fc0);
                            R.Moments.Add(kdp);
                        }
                    }
                    

                    PPI.PopulateRGB();

                    // Set before GenerateGeometry, which lays out textures as rays × GateCount.
                    PPI.GateCount = GateCount;
                    PPI.UpdateExtrema();
                    // The bin width is twice the median spacing. For example, 0.5 degrees gives
                    // bins of 1.0 and a table of (int)(360 + 0.5) + 1 = 361 entries, so a ray at
                    // 359.7 lands in the last bin, 360.
                    PPI.AngleDivisor = (float)(MedianInterval * 2.0);
                    PPI.RayLookupTable = new int[(int)(360.0 / PPI.AngleDivisor + 0.5) + 1];
                    for (int i = 0; i < PPI.RayLookupTable.Length; i++) PPI.RayLookupTable[i] = -1;
                    // Entries are positions in the current list, which is arrival order here; a
                    // later ray in the same bin overwrites an earlier one.
                    for (int i = 0; i < PPI.Rays.Count(); i++) PPI.RayLookupTable[(int)((PPI.Rays[i].Azimuth) / PPI.AngleDivisor + 0.5F)] = i;
                    // Runs after the lookup table and extrema are set. The gate count passed in is
                    // taken from the first ray.
                    PPI.GenerateGeometry(Renderer.device, PPI.Rays.Count, PPI.Rays[0].GateCount, PPI.Maxima.Count);
                    PPI.Name = PPI.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + PPI.FixedTiltAngle.ToString("0.0") + "_" + PPI.RadarInfo.Name;
                    // When the first message yields more than one geometry group, each name gets
                    // the first-gate range and spacing appended, for example "_2000_250", so the
                    // sweeps stay distinct.
                    if(GeometryGroups.Count() > 1)
                        PPI.Name += "_" + DataStart.ToString("0") + "_" + DataSpacing.ToString("0");
                    PPI.GenerateDescriptionLabel();
                    PPI.UpdateProductLabels();

                    // Marks REF as the reflectivity product only in the sweep whose group contains
                    // it.
                    if (PPI.Products.Contains("REF"))
                        PPI.ReflectivityProduct = "REF";

                    Output.Add(PPI);
                }
            }

            // Volume start and end flags go on the first and last output sweeps. Output[0] throws
            // if the first message had no moments.
            if (DataMessages.First().isVolumeStart())
                Output.First().isVolumeStart = true;
            if (DataMessages.Last().isVolumeEnd())
                Output.Last().isVolumeEnd = true;
            // A single load event is sent, carrying the first sweep of the list.
            Dispatcher.SendEvent(new SweepLoadedEvent(ds, Output[0]));
            return Output;
        }        

        public static List<Sweep> FromNEXRAD(DataSeries ds, Radar RadarInfo, List<Message1> DataMessages, double FixedAngle)
        {
            // Message 1 carries up to three fields. Reflectivity uses the surveillance gate
            // geometry, while velocity (stored as A_VEL) and spectrum width share the Doppler
            // geometry. Each field is included only when its pointer and gate count are both
            // positive. If both geometries match, a single sweep holds all three; otherwise there
            // are two.
            Message1 Check = DataMessages[0];
            Dictionary<float, Dictionary<float, List<string>>> GeometryGroups = new Dictionary<float, Dictionary<float, List<string>>>();

            if (Check.ReflectivityPointer > 0 && Check.SurveillanceGateCount > 0)
            {
                float DataStart = Check.SurveillanceRangeToFirstGate;

                if (!GeometryGroups.ContainsKey(DataStart))
                    GeometryGroups.Add(DataStart, new Dictionary<float, List<string>>());

                float DataSpacing = Check.SurveillanceGateSize;

                if (!GeometryGroups[DataStart].ContainsKey(DataSpacing))
                    GeometryGroups[DataStart].Add(DataSpacing, new List<string>());

                GeometryGroups[DataStart][DataSpacing].Add("REF");
            }

            if (Check.VelocityPointer > 0 && Check.DopplerGateCount > 0)
            {
                float DataStart = Check.DopplerRangeToFirstGate;

                if (!GeometryGroups.ContainsKey(DataStart))
                    GeometryGroups.Add(DataStart, new Dictionary<float, List<string>>());

                float DataSpacing = Check.DopplerGateSize;

                if (!GeometryGroups[DataStart].ContainsKey(DataSpacing))
                    GeometryGroups[DataStart].Add(DataSpacing, new List<string>());

                GeometryGroups[DataStart][DataSpacing].Add("A_VEL");
            }

            if (Check.VelocityPointer > 0 && Check.DopplerGateCount > 0)
            {
                float DataStart = Check.DopplerRangeToFirstGate;

                if (!GeometryGroups.ContainsKey(DataStart))
                    GeometryGroups.Add(DataStart, new Dictionary<float, List<string>>());

                float DataSpacing = Check.DopplerGateSize;

                if (!GeometryGroups[DataStart].ContainsKey(DataSpacing))
                    GeometryGroups[DataStart].Add(DataSpacing, new List<string>());

                GeometryGroups[DataStart][DataSpacing].Add("SW");
            }

            // The same trimming as the Message 31 builder: trailing messages are removed from the
            // caller's list until the summed separation is below 360, and the median is then
            // recomputed.
            double[] RayIntervals = new double[DataMessages.Count() - 1];
            double MedianInterval = double.NegativeInfinity;
            double TotalRotation = double.NegativeInfinity;

            for (int i = 0; i < DataMessages.Count() - 1; i++)
            {
                RayIntervals[i] = (float)AngleMath.GetAzimuthalSeparation(DataMessages[i].Azimuth, DataMessages[i + 1].Azimuth);
            }

            MedianInterval = (float)Statistics.Median(RayIntervals);
            TotalRotation = RayIntervals.Sum();

            int RemovedRays = 0;

            if (TotalRotation > 360.0F)
            {
                while (TotalRotation >= 360.0F)
                {
                    TotalRotation -= AngleMath.GetAzimuthalSeparation(DataMessages[DataMessages.Count - 2].Azimuth, DataMessages[DataMessages.Count - 1].Azimuth);
                    DataMessages.RemoveAt(DataMessages.Count - 1);
                    RemovedRays++;
                }
            }

            RayIntervals = new double[DataMessages.Count() - 1];
            MedianInterval = double.NegativeInfinity;
            TotalRotation = double.NegativeInfinity;

            for (int i = 0; i < DataMessages.Count() - 1; i++)
            {
                RayIntervals[i] = (float)AngleMath.GetAzimuthalSeparation(DataMessages[i].Azimuth, DataMessages[i + 1].Azimuth);
            }

            MedianInterval = (float)Statistics.Median(RayIntervals);
            TotalRotation = RayIntervals.Sum();

            List<Sweep> Output = new List<Sweep>();

            foreach (float DataStart in GeometryGroups.Keys)
            {
                foreach (float DataSpacing in GeometryGroups[DataStart].Keys)
                {
                    GeoreferencedPPI PPI = new GeoreferencedPPI();
                    PPI.Type = DatasetLayerType.GeoPPI;
                    // Every output sweep shares the passed Radar object and takes the given fixed
                    // angle as its tilt.
                    PPI.RadarInfo = RadarInfo;
                    PPI.FixedTiltAngle = FixedAngle;

                    Dictionary<string, float> Minima = new Dictionary<string, float>();
                    Dictionary<string, float> Maxima = new Dictionary<string, float>();
                    int GatesWithData = 0;
                    int GateCount = -1;
                    PPI.Products = new List<string>();
                    PPI.Units = new Dictionary<string, string>();

                    foreach (string Product in GeometryGroups[DataStart][DataSpacing])
                    {
                        PPI.Products.Add(Product);
                        switch (Product)
                        {
                            case "REF":
                                PPI.Units.Add(Product, "dBZ");
                                break;
                            case "A_VEL":
                                PPI.Units.Add(Product, "m/s");
                                break;
                            case "SW":
                                PPI.Units.Add(Product, "m/s");
                                break;
                            case "ZDR":
                                PPI.Units.Add(Product, "dB");
                                break;
                            case "PHI":
                                PPI.Units.Add(Product, "deg");
                                break;
                            case "RHO":
                                PPI.Units.Add(Product, "");
                                break;
                            default:
                                PPI.Units.Add(Product, "unk");
                                break;
                        }
                    }

                    // The gate loop covers the larger of the surveillance and Doppler gate counts
                    // from the first message, in every group. For example, 460 surveillance gates
                    // and 920 Doppler gates make a reflectivity-only group 920 gates long, with
                    // the last 460 stored as negative infinity.
                    if (Check.SurveillanceGateCount > GateCount)
                        GateCount = Check.SurveillanceGateCount;
                    if (Check.DopplerGateCount > GateCount)
                        GateCount = Check.DopplerGateCount;

                    for (int i = 0; i < DataMessages.Count(); i++)
                    {
                        List<float[]> DataArrays = new List<float[]>();
                        Dictionary<string, List<float>> CollectData = new Dictionary<string, List<float>>();
                        foreach (string Product in GeometryGroups[DataStart][DataSpacing])
                        {
                            CollectData.Add(Product, new List<float>());
                            if (!Minima.ContainsKey(Product))
                                Minima.Add(Product, float.PositiveInfinity);
                            if (!Maxima.ContainsKey(Product))
                                Maxima.Add(Product, float.NegativeInfinity);
                        }

                        for (int k = 0; k < GateCount; k++)
                        {
                            float[] GateValues = new float[GeometryGroups[DataStart][DataSpacing].Count];
                            bool Overflow = true;

                            for (int j = 0; j < GeometryGroups[DataStart][DataSpacing].Count; j++)
                            {
                                string Product = GeometryGroups[DataStart][DataSpacing][j];
                                float[] Arr = null;
                                int Count = 0;

                                // Picks the source array and gate count for this product in this
                                // message. Names not listed leave Arr null and Count 0, and the k
                                // < Count test then stops Arr from being read.
                                switch (Product)
                                {
                                    case "REF":
                                        Arr = DataMessages[i].Reflectivity;
                                        Count = DataMessages[i].SurveillanceGateCount;
                                        break;
                                    case "A_VEL":
                                        Arr = DataMessages[i].Velocity;
                                        Count = DataMessages[i].DopplerGateCount;
                                        break;
                                    case "SW":
                                        Arr = DataMessages[i].SpectrumWidth;
                                        Count = DataMessages[i].DopplerGateCount;
                                        break;
                                    default:
                                        break;
                                }

                                if (k < Count && !float.IsNegativeInfinity(Arr[k]))
                                {
                                    GateValues[j] = Arr[k];
                                    Overflow = true;
                                }
                                else
                                {
                                    GateValues[j] = float.NegativeInfinity;
                                }
                            }

                            if (Overflow)
                            {
                                for (int j = 0; j < GeometryGroups[DataStart][DataSpacing].Count; j++)
                                {
                                    string Product = GeometryGroups[DataStart][DataSpacing][j];
                                    CollectData[Product].Add(GateValues[j]);
                                    if (!float.IsNaN(GateValues[j]) && !float.IsNegativeInfinity(GateValues[j]))
                                    {
                                        if (GateValues[j] < Minima[Product])
                                            Minima[Product] = GateValues[j];
                                        if (GateValues[j] > Maxima[Product])
                                            Maxima[Product] = GateValues[j];
                                    }
                                }
                            }
                        }

                        foreach (string Product in CollectData.Keys)
                        {
                            DataArrays.Add(CollectData[Product].ToArray());
                        }

                        // Same half-sector tolerance as in the Message 31 builder, for example
                        // 0.71 degrees for a 0.5 degree median spacing.
                        PPI.RayTolerance = (float)(MedianInterval + PPI.RadarInfo.BeamWidth) / 2.0F;

                        DateTime ReferenceTime = new DateTime(1970, 1, 1);
                        ReferenceTime = ReferenceTime.AddDays((DataMessages[i].DataJulianDate - 1));
                        // Same day-based reference time as above, here adding the message's
                        // DataMilliseconds field.
                        DateTime FinalTime = ReferenceTime.AddMilliseconds(DataMessages[i].DataMilliseconds);

                        Ray NewRay = new Ray(DataMessages[i].Azimuth, DataMessages[i].ElevationAngle, FinalTime, DataStart, DataSpacing, DataArrays);
                        GatesWithData += NewRay.GatesWithData;
                        NewRay.RadarLocation = new GlobalPosition(new GlobalCoordinates(PPI.RadarInfo.Latitude, PPI.RadarInfo.Longitude), PPI.RadarInfo.AltitudeMSL + PPI.RadarInfo.AntennaHeightAGL);
                        for (int k = 0; k < DataArrays.Count; k++)
                        {
                            NewRay.NyquistVelocity.Add(DataMessages[i].NyquistVelocity);
                            NewRay.UnambiguousRange.Add(DataMessages[i].UnambiguousRange * 1000.0F);
                        }

                        // Every ray gets the full group gate count, since each gate index is
                        // collected.
                        NewRay.GateCount = GateCount;
                        NewRay.MaxGates = GateCount;
                        PPI.AddRay(NewRay);
                    }

                    PPI.GateCount = GateCount;
                    // Products is replaced with the names held in the local Maxima dictionary,
                    // which contains one key per product of this group.
                    PPI.Products = Maxima.Keys.ToList();
                    PPI.UpdateExtrema();
                    PPI.AngleDivisor = (float)(MedianInterval * 2.0);
                    PPI.RayLookupTable = new int[(int)(360.0 / PPI.AngleDivisor + 0.5) + 1];
                    for (int i = 0; i < PPI.RayLookupTable.Length; i++) PPI.RayLookupTable[i] = -1;
                    for (int i = 0; i < PPI.Rays.Count(); i++) PPI.RayLookupTable[(int)((PPI.Rays[i].Azimuth) / PPI.AngleDivisor + 0.5F)] = i;                    
                    // Geometry is built after the lookup table, as in the Message 31 builder.
                    PPI.GenerateGeometry(Renderer.device, PPI.Rays.Count, PPI.Rays[0].GateCount, PPI.Minima.Count);
                    PPI.Name = PPI.GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + PPI.FixedTiltAngle.ToString("0.0") + "_" + PPI.RadarInfo.Name;
                    if (GeometryGroups.Count() > 1)
                        PPI.Name += "_" + DataStart.ToString("0") + "_" + DataSpacing.ToString("0");
                    PPI.GenerateDescriptionLabel();
                    PPI.UpdateProductLabels();

                    if (PPI.Products.Contains("REF"))
                        PPI.ReflectivityProduct = "REF";

                    Output.Add(PPI);
                }

            }

            if (DataMessages[0].isVolumeStart())
                Output[0].isVolumeStart = true;
            if (DataMessages.Last().isVolumeEnd())
                Output.Last().isVolumeEnd = true;
            Dispatcher.SendEvent(new SweepLoadedEvent(ds, Output[0]));
            return Output;
        }

        /// <summary>
        /// Builds the mesh first and then one texture per product. BuildGeometry leaves Rays in
        /// Index order, so this method sorts again by azimuth to fill rows in the same order as the
        /// mesh's t coordinate. The device and count parameters are not read. Textures are
        /// appended, so TextureData[i] matches Products[i] only if the list starts empty.
        /// </summary>
        protected void GenerateGeometry(SlimDX.Direct3D11.Device device = null, int n_rays = 0, int n_gates = 0, int n_products = 0)
        {
            vbo = BuildGeometry();

            // Build datasets
            int RawRayCount = (this.Rays.Count() * this.GateCount);

            // Sorting by azimuth makes texture row k the ray whose mesh cells span t from k - 0.5
            // to k + 0.5.
            this.Rays = this.Rays.OrderBy(x => x.Azimuth).ToList();

            for (int i = 0; i < this.Products.Count; i++)
            {
                float[] Data0 = new float[RawRayCount];

                // j is the product index i, used to pick each ray's moment array.
                for (int j = i, k = 0; k < this.Rays.Count(); k++)
                {
                    float[] ProductDataSource = this.Rays[k].Moments[j];                    

                    for (int l = 0; l < this.GateCount; l++)
                    {                        
                        float Value = ProductDataSource[l];
                        // Negative infinity (no data) and NaN are replaced by the large negative
                        // sentinels that Render passes to the shader as DAT_NoData and DAT_RF.
                        if (float.IsNegativeInfinity(Value))
                            Value = -2e+38f;
                        if (float.IsNaN(Value))
                            Value = -3e+38f;
                        // Row-major layout: with GateCount 1000, ray 3 at gate 5 lands at index
                        // 3005.
                        Data0[k * this.GateCount + l] = Value;
                    }
                }

                this.TextureData.Add(TextureObject2D.FromSweepData(Data0, this.Rays.Count(), this.GateCount));
            }

            // Restores Index order, which the lookup table and the start and end times rely on.
            this.Rays = this.Rays.OrderBy(x => x.Index).ToList();
        }

        /// <summary>
        /// Rebuilds the mesh and every product texture after the azimuths change. Each new object
        /// is built before the old one is disposed. TextureData must already hold one texture per
        /// product, since entries are replaced by index.
        /// </summary>
        protected void RegenerateGeometry(SlimDX.Direct3D11.Device device)
        {
            MeshDatasetGeometry oldgeo = this.vbo;
            this.vbo = BuildGeometry();
            oldgeo.Dispose();

            // Build datasets
            int RawRayCount = (this.Rays.Count() * this.GateCount);

            // Same azimuth-ordered row layout and sentinel mapping as GenerateGeometry.
            this.Rays = this.Rays.OrderBy(x => x.Azimuth).ToList();

            for (int i = 0; i < this.Products.Count; i++)
            {
                float[] Data0 = new float[RawRayCount];

                int y = i;
                for (int k = 0; k < this.Rays.Count(); k++)
                {
                    float[] ProductDataSource = this.Rays[k].Moments[y];

                    for (int l = 0; l < this.GateCount; l++)
                    {
                        float Value = ProductDataSource[l];
                        if (float.IsNegativeInfinity(Value))
                            Value = -2e+38f;
                        if (float.IsNaN(Value))
                            Value = -3e+38f;
                        Data0[k * this.GateCount + l] = Value;
                    }
                }

                TextureObject2D oldtexture = this.TextureData[i];
                this.TextureData[i] = TextureObject2D.FromSweepData(Data0, this.Rays.Count(), this.GateCount);
                // The old texture is disposed only after its slot holds the new one.
                oldtexture.Dispose();
            }

            // Restores Index order after the rebuild.
            this.Rays = this.Rays.OrderBy(x => x.Index).ToList();
        }

        /// <summary>
        /// Build the render mesh from the sweep's rays.
        /// </summary>
        /// <returns>The mesh geometry of the sweep.</returns>
        protected MeshDatasetGeometry BuildGeometry()
        {           
            // Get the direction this PPI is sweeping.
            GetRotationDirection();

            // Compute the number of gates defined within this sweep.
            this.TotalGates = this.Rays.Count * this.GateCount;

            #region "Ray Sector Calculation"
            
            Stopwatch st = new Stopwatch();

            // Sector bounds are computed between neighbours in azimuth, so the list is sorted here
            // and restored to Index order at the end.
            this.Rays = this.Rays.OrderBy(x => x.Azimuth).ToList();

            // Scaled so that BeamWidth × RaySectorScale / 2 equals RayTolerance, capping each
            // half-sector at the tolerance. For example, tolerance 0.71 and beam width 0.92 give a
            // scale of about 1.54.
            double RaySectorScale = this.RayTolerance * 2.0F / this.RadarInfo.BeamWidth;

            for (int i = 0; i < this.Rays.Count(); i++)
            {
                int RayToRight = (i + 1 < this.Rays.Count) ? (i + 1) : 0;
                // The right bound sits at the midpoint of the clockwise gap to the next ray,
                // capped at RayTolerance. For example, a ray at 10.0 with its neighbour at 10.5
                // gets 10.25, and a 3 degree gap is capped so the bound is 10.71.
                double DifferenceRight = AngleMath.GetClockwiseAzimuthalSeparation(this.Rays[i].Azimuth, this.Rays[RayToRight].Azimuth) / 2.0;
                                
                DifferenceRight = Math.Min(DifferenceRight, this.RadarInfo.BeamWidth * RaySectorScale / 2.0F);

                // Wraps past 360, so a ray at 359.9 with a 0.25 half gap gets a right bound of
                // 0.15.
                double RightBound = ((this.Rays[i].Azimuth + DifferenceRight) < 360.0F) ? (this.Rays[i].Azimuth + DifferenceRight) : (this.Rays[i].Azimuth + DifferenceRight - 360.0F);
                this.Rays[i].RightBound = RightBound;
            }

            // Runs after every right bound is set, because each left bound reads its neighbour's
            // right bound.
            for (int i = 0; i < this.Rays.Count(); i++)
            {
                int RayToLeft = (i - 1 >= 0) ? (i - 1) : this.Rays.Count - 1;
                int RayToRight = (i + 1 < this.Rays.Count) ? (i + 1) : 0;

                // A ray shares the left neighbour's right bound when that bound is within the cap,
                // so adjacent sectors meet without gap or overlap. For example, a ray at 20.0 with
                // the neighbour's bound at 19.75 takes 19.75; a neighbour bound of 17.71 is 2.29
                // away, so the left bound becomes 20.0 - 0.71 = 19.29.
                double DifferenceLeft = AngleMath.GetCounterclockwiseAzimuthalSeparation(this.Rays[i].Azimuth, this.Rays[RayToLeft].RightBound);

                if (DifferenceLeft < this.RadarInfo.BeamWidth * RaySectorScale / 2.0)
                {                    
                    this.Rays[i].LeftBound = this.Rays[RayToLeft].RightBound;
                }
                else
                {
                    DifferenceLeft = this.RadarInfo.BeamWidth * RaySectorScale / 2.0;
                    double LeftBound = this.Rays[i].Azimuth - DifferenceLeft;
                    if (LeftBound < 0.0)
                        LeftBound += 360.0;
                    this.Rays[i].LeftBound = LeftBound;
                }
            }

            st.Stop();
            #endregion

            List<byte> NextAdjacency;
            List<byte> PrevAdjacency;

            // Computed while Rays is azimuth-sorted, so flag k belongs to mesh column k. Adjacent
            // rays share an edge, and each non-adjacent ray needs its own right-edge column.
            GetBeamAdjacency(out NextAdjacency, out PrevAdjacency);

            double RangeFirst = Rays[0].RangeToFirstGate;
            double GateSize = Rays[0].GateSize;
            // The first gate's offset expressed in gate units, for example 2125 / 250 = 8.5.
            float GateStart = (float)(RangeFirst / GateSize);
            double TrickerMaxRange = 25000.0;
            // A vertex row is placed every Tick gates, so rows are about 25 km apart. For example,
            // 250 m gates give Tick = 100 + 1 = 101, and 1000 m gates give 26.
            int Tick = Math.Max(1, (int)(TrickerMaxRange / GateSize) + 1);
            // Degrees are multiplied by these factors and stored as 32-bit integers in each
            // vertex; the longitude factor is half the latitude factor.
            double LatitudeScale = 2.3860929422222223e+07;
            double LongitudeScale = 1.1930464711111112e+07;

            // Columns are one left edge per ray, plus one right edge after each seam, plus one
            // more. For example, 720 rays with 2 seams give 723 columns.
            int LengthOfRaySeams = NextAdjacency.Where(x => x == 0).Count();
            int X = Rays.Count() + LengthOfRaySeams + 1; // +1 for closing out last ray
            // Rows cover every gate. For example, 1832 gates with Tick 101 give ceil(18.14) + 1 =
            // 20 rows, reaching gate index 19 × 101 = 1919.
            int Y = (int)Math.Ceiling((double)this.GateCount / Tick) + 1;
            int[,] lats = new int[X, Y];
            int[,] lons = new int[X, Y];
            float[,] s = new float[X, Y];
            float[,] t = new float[X, Y];
            int[,] map = new int[X, Y];
            // Each vertex is 16 bytes: integer longitude, integer latitude, float s and float t,
            // written in that order below.
            int step = 16;
            int TotalCount = X * Y;

            int gp = 0;
            int gx = 0;

            for (int k = 0; k < Rays.Count; k++)
            {
                for (int i = 0; i < Y; i++)
                {
                    // Range runs from the radar to gate index × GateSize. s counts gates from the
                    // first gate and t is the texture row of the sector's left edge. For example,
                    // with Tick 101 and 250 m gates, row 2 is gate 202 at 50500 m with s = 193.5.
                    int gateIndex = i * Tick;
                    double RangeA = gateIndex * GateSize;
                    float SA = gateIndex - GateStart;
                    float TA = k - 0.5F;

                    GlobalCoordinates left_position = GeometryToRender(Rays[k].LeftBound, Rays[k].Elevation, RangeA);
                    int lata = (int)(left_position.Latitude.Degrees * LatitudeScale);
                    int lona = (int)(left_position.Longitude.Degrees * LongitudeScale);

                    // If the scaled longitude overflows into the opposite sign, it is pinned to
                    // the integer limit on the correct side.
                    if (lona < 0 && left_position.Longitude.Degrees > 0.0F)
                        lona = int.MaxValue;
                    if (lona > 0 && left_position.Longitude.Degrees < 0.0F)
                        lona = int.MinValue;

                    lats[gp, i] = lata;
                    lons[gp, i] = lona;
                    s[gp, i] = SA;
                    t[gp, i] = TA;
                    // Vertex numbers count up column by column, matching the column-major order in
                    // which vertices are written, so map[j, i] is the position of that vertex in
                    // the buffer.
                    map[gp, i] = gx;

                    gx++;
                }
                gp++;

                // After a seam ray, an extra column at its right bound with t = k + 0.5 closes its
                // sector, so the gap before the next ray stays empty.
                if (NextAdjacency[k] == 0)
                {
                    for (int i = 0; i < Y; i++)
                    {
                        int gateIndex = i * Tick;
                        double RangeB = gateIndex * GateSize;
                        float SB = gateIndex - GateStart;
                        float TB = k + 0.5F;

                        GlobalCoordinates right_position = GeometryToRender(Rays[k].RightBound, Rays[k].Elevation, RangeB);
                        int latb = (int)(right_position.Latitude.Degrees * LatitudeScale);
                        int lonb = (int)(right_position.Longitude.Degrees * LongitudeScale);

                        if (lonb < 0 && right_position.Longitude.Degrees > 0.0F)
                            lonb = int.MaxValue;
                        if (lonb > 0 && right_position.Longitude.Degrees < 0.0F)
                            lonb = int.MinValue;

                        lats[gp, i] = latb;
                        lons[gp, i] = lonb;
                        s[gp, i] = SB;
                        t[gp, i] = TB;
                        map[gp, i] = gx;

                        gx++;
                    }
                    gp++;
                }
                else if (k == Rays.Count() - 1 && NextAdjacency[k] == 1)
                {
                    for (int i = 0; i < Y; i++)
                    {
                        int gateIndex = i * Tick;
                        double RangeB = gateIndex * GateSize;
                        float SB = gateIndex - GateStart;
                        float TB = k + 0.5F;

                        lats[gp, i] = lats[0, i];
                        lons[gp, i] = lons[0, i];
                        s[gp, i] = SB;
                        t[gp, i] = TB;
                        map[gp, i] = gx;

                        gx++;
                    }

                    gp++;
                }
            }

            // TotalCount vertices of 16 bytes each.
            DataStream vs = new DataStream(TotalCount * step, false, true);
            // Each cell is two triangles of three 4-byte indices, so Rays × (Y - 1) × 24 bytes.
            DataStream ind = new DataStream(Rays.Count * (Y - 1) * 4 * 6, false, true);

            for (int j = 0; j < X; j++)
            {
                for (int i = 0; i < Y; i++)
                {
                    vs.Write<int>(lons[j, i]);
                    vs.Write<int>(lats[j, i]);
                    vs.Write<float>(s[j, i]);
                    vs.Write<float>(t[j, i]);
                }
            }

            int IndicesCount = 0;
            gp = 0;
            // Each ray spans from its own left-edge column to the next column. That is its
            // right-edge column after a seam, otherwise the next ray's left edge, or the closing
            // column for the last ray.
            for (int k = 0; k < Rays.Count; k++)
            {
                int cnx = gp + 1;
                // Wraps to column 0 when the next column would be past the end.
                if (cnx == X)
                    cnx = 0;

                for (int i = 0; i < Y - 1; i++)
                {
                    // The cell between gate rows i and i + 1 is split into two triangles that
                    // share its diagonal.
                    ind.Write<int>(map[gp, i + 0]); // at k, d
                    ind.Write<int>(map[gp, i + 1]); // at k, (d + 1)
                    ind.Write<int>(map[cnx, i + 1]); // at (k + 1), (d + 1)
                    ind.Write<int>(map[gp, i + 0]); // at k, d
                    ind.Write<int>(map[cnx, i + 1]); // at (k + 1), (d + 1)
                    ind.Write<int>(map[cnx, i + 0]); // at (k + 1), d

                    // Counts triangles, two per cell, and is passed to the mesh as its primitive
                    // count.
                    IndicesCount += 2;
                }

                gp++;
                // Skips the right-edge column that a seam ray inserted.
                if (NextAdjacency[k] == 0)
                    gp++;
            }

            // Rewinds both streams so the mesh constructor reads them from the start.
            vs.Position = 0;
            ind.Position = 0;

            // Restores Index order before returning to the caller.
            this.Rays = this.Rays.OrderBy(x => x.Index).ToList();

            MeshDatasetGeometry mesh = new MeshDatasetGeometry(step, TotalCount, IndicesCount, vs, ind);
            // Adjacency flags go to the GPU in azimuth order, matching the mesh columns and
            // texture rows.
            mesh.NextBeamAdjacency = TextureObject1D.FromArray(NextAdjacency.ToArray());
            mesh.PrevBeamAdjacency = TextureObject1D.FromArray(PrevAdjacency.ToArray());
            return mesh;
        }

        /// <summary>
        /// Builds a standalone float texture for one product index with rays as rows and gates as
        /// columns, using the same sentinels as GenerateGeometry. Rows follow the current Rays
        /// order without sorting by azimuth. The result is not added to TextureData, so the caller
        /// owns it and must dispose it.
        /// </summary>
        public TextureObject2D GenerateProductTexture(SlimDX.Direct3D11.Device device, int prod)
        {
            int RawRayCount = (this.Rays.Count() * this.GateCount);

            float[] Data0 = new float[RawRayCount];

            for (int k = 0; k < this.Rays.Count(); k++)
            {
                for (int l = 0; l < this.GateCount; l++)
                {
                    // Values come through Ray.GetValue rather than the moment array directly.
                    float Value = this.Rays[k].GetValue(prod, l);
                    if (float.IsNegativeInfinity(Value))
                        Value = -2e+38f;
                    if (float.IsNaN(Value))
                        Value = -3e+38f;
                    Data0[k * this.GateCount + l] = Value;
                }
            }

            // Work on texture.
            Texture2DDescription DataTexture = new Texture2DDescription
            {
                ArraySize = 1,
                BindFlags = BindFlags.ShaderResource,
                CpuAccessFlags = CpuAccessFlags.None,
                Format = Format.R32_Float,
                MipLevels = 1,
                OptionFlags = ResourceOptionFlags.None,
                Usage = ResourceUsage.Default,
                Width = this.GateCount,
                Height = this.Rays.Count(),
                SampleDescription = new SampleDescription(1, 0)
            };

            // Wraps Data0 in a readable, writable stream that becomes the texture's initial data.
            DataStream FilterStreamIn = new DataStream(Data0, true, true);

            // The row pitch is GateCount × 4 bytes, one R32 float per gate.
            DataRectangle FilterStreamInRect = new DataRectangle(this.GateCount * 4, FilterStreamIn);

            var FilterTexture = new Texture2D(Renderer.device, DataTexture, FilterStreamInRect);

            var FilterViewDescY = new ShaderResourceViewDescription
            {
                Format = DataTexture.Format,
                Dimension = ShaderResourceViewDimension.Texture2D,
                MipLevels = DataTexture.MipLevels,
                MostDetailedMip = 0
            };

            ShaderResourceView FilterInViewY = new ShaderResourceView(Renderer.device, FilterTexture, FilterViewDescY);

            TextureObject2D TD = new TextureObject2D();
            TD.Device = Renderer.device;
            TD.TextureStream = FilterStreamIn;
            TD.TextureRectangle = FilterStreamInRect;
            TD.Texture = FilterTexture;
            TD.TextureSRV = FilterInViewY;
            TD.RayLength = this.GateCount;
            return TD;
        }

        /// <summary>
        /// Adds Angle to every azimuth, kept in the bounded angle range, then rebuilds the lookup
        /// table with the existing bin width and rebuilds the mesh and textures. Lookup entries are
        /// positions in the current Index-ordered list, which is restored at the end so they stay
        /// valid.
        /// </summary>
        public void Rotate(double Angle)
        {
            foreach (Ray R in this.Rays)
            {
                R.Azimuth = AngleMath.BoundAngle(R.Azimuth + Angle);
            }

            this.RayLookupTable = new int[(int)(360.0 / AngleDivisor + 0.5) + 1];
            for (int i = 0; i < this.RayLookupTable.Length; i++) this.RayLookupTable[i] = -1;
            for (int i = 0; i < this.Rays.Count(); i++)
            {
                double az = this.Rays[i].Azimuth;

                int midx = (int)((this.Rays[i].Azimuth) / this.AngleDivisor + 0.5F);
                // Bins outside the table are skipped, leaving that ray out of the lookup table.
                if (midx < 0 || midx > RayLookupTable.Length)
                {
                    continue;
                }

                this.RayLookupTable[midx] = i;
            }

            // RegenerateGeometry sorts by azimuth itself, and Index order is restored after it.
            this.Rays = this.Rays.OrderBy(x => x.Azimuth).ToList();
            RegenerateGeometry(Renderer.device);
            this.Rays = this.Rays.OrderBy(x => x.Index).ToList();
        }

        /// <summary>
        /// Binds the mesh, turns off culling and sets the shared shader constants, then draws one
        /// product. Named composite products map three source textures onto red, green and blue
        /// with a mode number; any other name is looked up as a product and drawn through its color
        /// palette. The rasterizer state is restored at the end.
        /// </summary>
        public override void Render(string prod, string filter)
        {
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.DAT_InputLayout;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(this.vbo.VertexBuffer, this.vbo.VertexSize, 0));
            Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(this.vbo.IndexBuffer, this.vbo.IndexBufferFormat, 0);

            // The previous rasterizer state is saved so it can be restored after drawing.
            var OldRasterState = Renderer.device.ImmediateContext.Rasterizer.State;
            // No face culling, so triangles draw whatever their winding.
            RasterizerState rsstate = RasterizerState.FromDescription(Renderer.device, new RasterizerStateDescription
            {
                CullMode = CullMode.None,
                FillMode = FillMode.Solid
            });

            Renderer.device.ImmediateContext.Rasterizer.State = rsstate;

            // Texture size and the two sentinels let the shader recognise the no-data (-2e38) and
            // NaN (-3e38) values written by GenerateGeometry.
            Renderer.DAT_TextureGates.Set(GateCount);
            Renderer.DAT_TextureRays.Set(Rays.Count);
            Renderer.DAT_RF.Set(-3e+38f);
            Renderer.DAT_NoData.Set(-2e+38f);
            Renderer.DAT_RotatesClockwise.Set(1);

            // The filter texture is bound only when the filter name matches a product.
            int FilterProductCode = GetProductCode(filter);
            if (FilterProductCode != -1)
            {
                Renderer.DAT_filterData.SetResource(this.TextureData[FilterProductCode].TextureSRV);
            }

            // This test stands alone, so for this name the chain starting below also runs. No
            // later name matches, so it ends in the palette branch, which draws only if a product
            // carries this exact name.
            if (prod == "CPSD-88D")
            {
                int RHCode = GetProductCode("RHO");
                int REFCode = GetProductCode("REF");
                int ZDRCode = GetProductCode("ZDR");

                // Red, green and blue come from RHO, REF and ZDR, with RHO also bound as the main
                // value texture.
                Renderer.DAT_valueData.SetResource(this.TextureData[RHCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(1);
                Renderer.DAT_RData.SetResource(this.TextureData[RHCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[REFCode].TextureSRV);
                Renderer.DAT_BData.SetResource(this.TextureData[ZDRCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                // Draws once per pass of the three-channel effect, using the full index count of
                // three per triangle.
                for (int ii = 0; ii < Renderer.DAT_RenderGeographicalMeshRGB.Description.PassCount; ++ii)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB.GetPassByIndex(ii).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            // Each composite branch differs only in the three source product names and the mode
            // number passed through DAT_EnableRGB.
            if (prod == "CPSD-RaXP")
            {
                int RHCode = GetProductCode("RHOHV");
                int REFCode = GetProductCode("DBZ");
                int ZDRCode = GetProductCode("ZDR");

                Renderer.DAT_valueData.SetResource(this.TextureData[RHCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_RData.SetResource(this.TextureData[RHCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[REFCode].TextureSRV);
                Renderer.DAT_BData.SetResource(this.TextureData[ZDRCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int ii = 0; ii < Renderer.DAT_RenderGeographicalMeshRGB.Description.PassCount; ++ii)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB.GetPassByIndex(ii).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "CPSDC-W-DOW")
            {
                int RHCode = GetProductCode("RHOHV");
                int REFCode = GetProductCode("DBZHCC");
                int ZDRCode = GetProductCode("ZDRC");

                Renderer.DAT_valueData.SetResource(this.TextureData[RHCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(4);
                Renderer.DAT_RData.SetResource(this.TextureData[RHCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[REFCode].TextureSRV);
                Renderer.DAT_BData.SetResource(this.TextureData[ZDRCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int ii = 0; ii < Renderer.DAT_RenderGeographicalMeshRGB.Description.PassCount; ++ii)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB.GetPassByIndex(ii).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "CPSDC-W2-DOW")
            {
                int RHCode = GetProductCode("RHOHV");
                int REFCode = GetProductCode("KDPC");
                int ZDRCode = GetProductCode("ZDRC");

                Renderer.DAT_valueData.SetResource(this.TextureData[RHCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(5);
                Renderer.DAT_RData.SetResource(this.TextureData[RHCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[REFCode].TextureSRV);
                Renderer.DAT_BData.SetResource(this.TextureData[ZDRCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int ii = 0; ii < Renderer.DAT_RenderGeographicalMeshRGB.Description.PassCount; ++ii)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB.GetPassByIndex(ii).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "CPSDC-W3-DOW")
            {
                int RHCode = GetProductCode("DBZHCC");
                int REFCode = GetProductCode("KDPC");
                int ZDRCode = GetProductCode("ZDRC");

                Renderer.DAT_valueData.SetResource(this.TextureData[RHCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(6);
                Renderer.DAT_RData.SetResource(this.TextureData[RHCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[REFCode].TextureSRV);
                Renderer.DAT_BData.SetResource(this.TextureData[ZDRCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int ii = 0; ii < Renderer.DAT_RenderGeographicalMeshRGB.Description.PassCount; ++ii)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB.GetPassByIndex(ii).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "RSWC-88D")
            {
                // Prefers a product named REF_D and falls back to REF. The draw is skipped when
                // either source is missing.
                int ReflectivityCode = GetProductCode("REF_D");
                if (ReflectivityCode == -1)
                    ReflectivityCode = GetProductCode("REF");
                int SpectrumWidthCode = GetProductCode("SW");

                if (ReflectivityCode >= 0 && SpectrumWidthCode >= 0)
                {
                    Renderer.DAT_valueData.SetResource(this.TextureData[ReflectivityCode].TextureSRV);
                    Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                    Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                    Renderer.DAT_EnableRGB.Set(1);
                    // The Nyquist constant comes from the first ray's entry for the spectrum-width
                    // product.
                    Renderer.DAT_Nyquist.Set(Rays[0].NyquistVelocity[SpectrumWidthCode]);
                    Renderer.DAT_RData.SetResource(this.TextureData[ReflectivityCode].TextureSRV);
                    Renderer.DAT_GData.SetResource(this.TextureData[SpectrumWidthCode].TextureSRV);

                    // Uses the two-channel effect, with only red and green bound.
                    for (int i = 0; i < Renderer.DAT_RenderGeographicalMeshRG.Description.PassCount; ++i)
                    {
                        Renderer.DAT_RenderGeographicalMeshRG.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                    }
                }
            }
            else if (prod == "RGB-XPDR")
            {
                int LDRCode = GetProductCode("LDRHM");
                int REFCode = GetProductCode("DBZHCC");
                int ZDRCode = GetProductCode("ZDRM");

                Renderer.DAT_valueData.SetResource(this.TextureData[LDRCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(3);
                Renderer.DAT_RData.SetResource(this.TextureData[LDRCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[REFCode].TextureSRV);
                Renderer.DAT_BData.SetResource(this.TextureData[ZDRCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int ii = 0; ii < Renderer.DAT_RenderGeographicalMeshRGB.Description.PassCount; ++ii)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB.GetPassByIndex(ii).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "RGB-CPSD")
            {
                int CROSSCode = GetProductCode("RHOHV");
                int REFCode = GetProductCode("DBZHCC");
                int ZDRCode = GetProductCode("ZDRC");

                Renderer.DAT_valueData.SetResource(this.TextureData[CROSSCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_RData.SetResource(this.TextureData[CROSSCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[REFCode].TextureSRV);
                Renderer.DAT_BData.SetResource(this.TextureData[ZDRCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int ii = 0; ii < Renderer.DAT_RenderGeographicalMeshRGB.Description.PassCount; ++ii)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB.GetPassByIndex(ii).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "CPSD-DOW")
            {
                int CROSSCode = GetProductCode("RHOHV");
                int REFCode = GetProductCode("DBZHC");
                int ZDRCode = GetProductCode("ZDR");

                Renderer.DAT_valueData.SetResource(this.TextureData[CROSSCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_RData.SetResource(this.TextureData[CROSSCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[REFCode].TextureSRV);
                Renderer.DAT_BData.SetResource(this.TextureData[ZDRCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int ii = 0; ii < Renderer.DAT_RenderGeographicalMeshRGB.Description.PassCount; ++ii)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB.GetPassByIndex(ii).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "CPSDM-DOW")
            {
                int CROSSCode = GetProductCode("RHOHV");
                int REFCode = GetProductCode("DBZHC");
                int ZDRCode = GetProductCode("ZDRM");

                Renderer.DAT_valueData.SetResource(this.TextureData[CROSSCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_RData.SetResource(this.TextureData[CROSSCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[REFCode].TextureSRV);
                Renderer.DAT_BData.SetResource(this.TextureData[ZDRCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int ii = 0; ii < Renderer.DAT_RenderGeographicalMeshRGB.Description.PassCount; ++ii)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB.GetPassByIndex(ii).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "CPSDC-DOW")
            {
                int CROSSCode = GetProductCode("RHOHV");
                int REFCode = GetProductCode("DBZHCC");
                int ZDRCode = GetProductCode("ZDRC");

                Renderer.DAT_valueData.SetResource(this.TextureData[CROSSCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_RData.SetResource(this.TextureData[CROSSCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[REFCode].TextureSRV);
                Renderer.DAT_BData.SetResource(this.TextureData[ZDRCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int ii = 0; ii < Renderer.DAT_RenderGeographicalMeshRGB.Description.PassCount; ++ii)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB.GetPassByIndex(ii).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "RSWC-DOW")
            {
                int ReflectivityCode = GetProductCode("DBZHC");
                int SpectrumWidthCode = GetProductCode("WIDTH");

                Renderer.DAT_valueData.SetResource(this.TextureData[ReflectivityCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(2);
                // Passes half of the sweep-wide WIDTH maximum where the NEXRAD branch passes a
                // Nyquist velocity.
                Renderer.DAT_Nyquist.Set(this.Maxima["WIDTH"]/2);
                Renderer.DAT_RData.SetResource(this.TextureData[ReflectivityCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[SpectrumWidthCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int i = 0; i < Renderer.DAT_RenderGeographicalMeshRG.Description.PassCount; ++i)
                {
                    Renderer.DAT_RenderGeographicalMeshRG.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "CPSD-DOW-F")
            {
                int CROSSCode = GetProductCode("RHOHV_F");
                int REFCode = GetProductCode("DBZHC_F");
                int ZDRCode = GetProductCode("ZDR_F");

                Renderer.DAT_valueData.SetResource(this.TextureData[CROSSCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_RData.SetResource(this.TextureData[CROSSCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[REFCode].TextureSRV);
                Renderer.DAT_BData.SetResource(this.TextureData[ZDRCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int ii = 0; ii < Renderer.DAT_RenderGeographicalMeshRGB.Description.PassCount; ++ii)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB.GetPassByIndex(ii).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "RSWC-DOW-F")
            {
                int ReflectivityCode = GetProductCode("DBZHC_F");
                int SpectrumWidthCode = GetProductCode("WIDTH_F");

                Renderer.DAT_valueData.SetResource(this.TextureData[ReflectivityCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(2);
                Renderer.DAT_Nyquist.Set(this.Maxima["WIDTH"] / 2);
                Renderer.DAT_RData.SetResource(this.TextureData[ReflectivityCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[SpectrumWidthCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int i = 0; i < Renderer.DAT_RenderGeographicalMeshRG.Description.PassCount; ++i)
                {
                    Renderer.DAT_RenderGeographicalMeshRG.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else if (prod == "CPSD-X")
            {
                int CROSSCode = GetProductCode("DB_RHOHV");
                int REFCode = GetProductCode("DZ");
                int ZDRCode = GetProductCode("DB_ZDR");

                Renderer.DAT_valueData.SetResource(this.TextureData[CROSSCode].TextureSRV);
                Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                Renderer.DAT_EnableRGB.Set(1);
                Renderer.DAT_RData.SetResource(this.TextureData[CROSSCode].TextureSRV);
                Renderer.DAT_GData.SetResource(this.TextureData[REFCode].TextureSRV);
                Renderer.DAT_BData.SetResource(this.TextureData[ZDRCode].TextureSRV);
                ColorPaletteManager.Get(prod);

                for (int ii = 0; ii < Renderer.DAT_RenderGeographicalMeshRGB.Description.PassCount; ++ii)
                {
                    Renderer.DAT_RenderGeographicalMeshRGB.GetPassByIndex(ii).Apply(Renderer.device.ImmediateContext);
                    Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                }
            }
            else
            {
                // Any other name is treated as a single product drawn through its color palette;
                // unknown names draw nothing.
                int ProductCode = GetProductCode(prod);
                if (ProductCode != -1)
                {
                    ColorPaletteInstance CPI = ColorPaletteManager.Get(prod);
                    Renderer.DAT_valueData.SetResource(this.TextureData[ProductCode].TextureSRV);
                    Renderer.DAT_NextAdjacency.SetResource(this.vbo.NextBeamAdjacency.TextureSRV);
                    Renderer.DAT_PrevAdjacency.SetResource(this.vbo.PrevBeamAdjacency.TextureSRV);
                    Renderer.DAT_EnableRGB.Set(0);
                    // The palette's step count, palette texture, and user and base scale and
                    // offset are passed to the shader.
                    Renderer.DAT_nSteps.Set(CPI.ColorPalette.Values.Count());
                    Renderer.DAT_ColorSteps.SetResource(CPI.ColorPalette.PaletteTexture.TextureSRV);
                    Renderer.DAT_UserScaler.Set((float)CPI.UserScaler);
                    Renderer.DAT_UserOffset.Set((float)CPI.UserOffset);
                    Renderer.DAT_Scaler.Set((float)CPI.Scaler);
                    Renderer.DAT_Offset.Set((float)CPI.Offset);

                    for (int i = 0; i < Renderer.DAT_RenderGeographicalMeshPalette.Description.PassCount; ++i)
                    {
                        Renderer.DAT_RenderGeographicalMeshPalette.GetPassByIndex(i).Apply(Renderer.device.ImmediateContext);
                        Renderer.device.ImmediateContext.DrawIndexed(this.vbo.PrimitiveCount * 3, 0, 0);
                    }
                }
            }

            // Restores the state saved before drawing.
            Renderer.device.ImmediateContext.Rasterizer.State = OldRasterState;
        }
        
        /// <summary>
        /// Sums ray data, mesh and texture memory; this reads vbo without a null check.
        /// </summary>
        public override long GetTotalMemoryUsageBytes()
        {
            long Value = 0;

            foreach (Ray R in this.Rays)
                Value += R.GetMemoryUsageBytes();

            // Mesh memory is included alongside ray data and textures.
            Value += this.vbo.GetMemoryUsageBytes();

            foreach (TextureObject2D I in this.TextureData)
                Value += I.GetMemoryUsageBytes();

            return Value;
        }

        /// <summary>
        /// Reports zero when no mesh has been built.
        /// </summary>
        public override long GetGeometryMemoryUsageBytes()
        {
            long Value = 0;

            if (this.vbo != null)
                Value += this.vbo.GetMemoryUsageBytes();

            return Value;
        }

        /// <summary>
        /// Counts only the per-product textures in TextureData, not standalone textures from
        /// GenerateProductTexture.
        /// </summary>
        public override long GetTextureMemoryUsageBytes()
        {
            long Value = 0;

            foreach (TextureObject2D I in this.TextureData)
                Value += I.GetMemoryUsageBytes();

            return Value;
        }

        /// <summary>
        /// Counts only per-ray memory, as reported by each ray.
        /// </summary>
        public override long GetDataMemoryUsageBytes()
        {
            long Value = 0;

            foreach (Ray R in this.Rays)
                Value += R.GetMemoryUsageBytes();

            return Value;
        }

        /// <summary>
        /// Managed handle disposal happens only on an explicit Dispose. Ray arrays are released and
        /// textures and the mesh are disposed on both the explicit and the finalizer path. The
        /// disposed flag makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    handle.Dispose();
                }

                for (int i = 0; i < this.Rays.Count; i++)
                {
                    Ray R = this.Rays[i];
                    // Clears each ray's moment and data-flag arrays so the ray objects no longer
                    // hold the sweep data.
                    R.Moments = null;
                    R.HasData = null;
                }

                foreach (TextureObject2D TD in this.TextureData) TD.Dispose();

                if (this.vbo != null)
                    this.vbo.Dispose();

                disposed = true;
            }
        }

        public override void Dispose()
        {
            // Runs the full cleanup, then suppresses finalization, since the finalizer would only
            // repeat it.
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        ~GeoreferencedPPI()
        {
            // The finalizer path skips the managed handle but still releases ray arrays and the
            // GPU objects.
            Dispose(disposing: false);
        }
    }
}
