/*
 * Builds a radar sweep from one of several decoded file formats: DORADE, Sigmet RAW, UF, ODIM,
 * CF/Radial, or a set of one-moment NetCDF files. The result is a list of Ray objects, each
 * carrying per-product gate arrays, a time, pointing angles, a location, Nyquist velocities and
 * unambiguous ranges. Each format constructor fills RadarInfo, runs BoundGeography and
 * BoundMetadata, sets Units and Products, adds rays through AddRay, and ends by calling
 * FinishImport. FinishImport sorts rays by time, culls static, sparse, off-angle and surplus rays
 * when the chosen QC level asks for it, recomputes beam statistics and extrema, builds the angular
 * lookup table and names the sweep. The static From* methods pick a concrete subclass from the
 * scan mode or platform type, and return null for combinations they do not handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Gavaghan.Geodesy;
using GURU.Core.Data.Georeference;
using GURU2.Data.DataSources;
using GURU2.GIS;
using GURU2.Operations;
using GURU2.Utilities;

namespace GURU2.Data
{
    /// <summary>
    /// A plot set with the attributes of a sweep of a weather radar volume.
    /// </summary>
    public abstract class Sweep : DatasetLayer
    {
        /// <summary>
        /// Filled in source order by the constructors. FinishImport then reorders it by time and
        /// may remove rays, so a list position is not a source position; Ray.SourceRay keeps the
        /// source index.
        /// </summary>
        public List<Ray> Rays = new List<Ray>();   // Actual base vertical scan data
        /// <summary>
        /// FinishImport sets this to the longest moment array on any ray, taken after culling.
        /// </summary>
        protected int GateCount = -1;   // -1 if not yet computed
        public Radar RadarInfo;     // Global information about the radar
        /// <summary>
        /// FinishImport overwrites this with (MedianAngularSpacing + BeamWidth) / 2. For example,
        /// 1° spacing and a 1° beam give 1.
        /// </summary>
        public float RayTolerance = float.NegativeInfinity;               // Maximum angular spacing between two rays on the plane

        /// <summary>
        /// UpdateBeamStatistics sets this from wrap-aware separations. FinishImport then overwrites
        /// it with the median of plain absolute differences, and that second value is the one used
        /// for AngleDivisor.
        /// </summary>
        public double MedianAngularSpacing = double.NegativeInfinity;      // Median ray spacing of this sweep, in degrees
        public double MedianActualAngle = double.NegativeInfinity;         // Median non-static angle on the main plane
        public double FixedTiltAngle; // Angle of the collecting plane sweep in degrees above the axis of radar rotation
        /// <summary>
        /// Sum of the separations between consecutive rays, set by UpdateBeamStatistics. The culls
        /// subtract from it, and the QC loops in FinishImport keep trimming while it is at least
        /// 360.
        /// </summary>
        public double TotalRotation = double.NegativeInfinity;               // Number of degrees about z axis radar is rotated during beam collection

        public int SwpNum = -1;                          // SWP number, where applicable (dorade-sweepfile, vol/cut)
        public int CutNum = -1;                          // CUT number, where applicable (vol/cut)
        public int VolNum = -1;                          // VOL number, where applicable (vol/cut)

        public int SourceSweep = -1;

        public bool ProductsRenamed = false;

        public bool isLastSweep = false;
        public bool isVolumeStart = false;
        public bool isVolumeEnd = false;

        public int RotatesClockwise = -1;     // 1 if clockwise, -1 if counterclockwise, 0 if neither

        /// <summary>
        /// Running counter consumed by AddRay and never reset. IndexRays renumbers the rays by list
        /// position without touching this counter.
        /// </summary>
        private int RayIndex = 0;

        /// <summary>
        /// Set in FinishImport to twice the median spacing, so each lookup division spans about two
        /// rays.
        /// </summary>
        protected float AngleDivisor;                // Max angular spacing between rays (degrees), to reduce SLOC
        /// <summary>
        /// Each slot holds the list index of the last ray, in time order, whose bounded rotation
        /// angle rounds to that division. A slot stays -1 when no ray falls in it.
        /// </summary>
        protected int[] RayLookupTable;   // Lookup table for rays at each divided angular index (I.E. the 9th ray is the 1st ray at 0, 2nd at 10, etc.)

        /// <summary>
        /// BoundGeography clears this when the radar coordinates fall outside valid latitude and
        /// longitude. The CF/Radial constructor reads it to decide whether to fetch a deployment
        /// position.
        /// </summary>
        public bool Geolocated = true;              // Whether this sweep has geolocation data attached, and is it valid

        /// <summary>
        /// Create an empty sweep
        /// </summary>
        protected Sweep() { }

        /// <summary>
        /// Builds the sweep from a parsed DORADE sweep. Products follow the key order of
        /// DataByProduct, times come from each ray's RYIB block, and the angle and location mapping
        /// depends on the scan mode of the first radar description block.
        /// </summary>
        protected Sweep(DORADESweep swp, DataFile df)
        {
            /* Radar */

            RadarInfo = new Radar(swp.RadarInfo.Frequency);
            RadarInfo.AltitudeMSL = swp.RadarInfo.AltitudeMSL;
            RadarInfo.AntennaHeightAGL = 0;
            RadarInfo.AntennaHeading = swp.RadarInfo.AntennaHeading;
            RadarInfo.AntennaSpeed = swp.RadarInfo.AntennaSpeed;
            RadarInfo.BeamWidth = swp.RadarInfo.BeamWidth;
            RadarInfo.Frequency = swp.RadarInfo.Frequency;
            RadarInfo.Latitude = swp.RadarInfo.Latitude;
            RadarInfo.Longitude = swp.RadarInfo.Longitude;
            RadarInfo.Name = swp.RadarInfo.Name;

            // Added to every ray's azimuth at construction. It stays 0 except for the radar names
            // checked inside the date window tested below.
            float OutboundAzimuthCompensation = 0;
            if (swp.VolumeDescriptionBlock.Year == 2022 && swp.VolumeDescriptionBlock.Month == 4 && swp.VolumeDescriptionBlock.Day > 12 && swp.VolumeDescriptionBlock.Day < 15)     // Correction for radar position during vort-z10
            {
                if (RadarInfo.Name.ToLower().StartsWith("cow1"))
                {
                    RadarInfo.Latitude = 36.442701;
                    RadarInfo.Longitude = -89.898303;
                    OutboundAzimuthCompensation = 359.9f;
                }

                if (RadarInfo.Name.ToLower().StartsWith("dow6"))             // DOW6 heading was off... we rotate heading accordingly
                {
                    OutboundAzimuthCompensation = 178.8f;
                }
            }

            Dictionary<string, double> ProductBiases = new Dictionary<string, double>();

            // Both run after the radar fields, and any position replacement above, are copied, so
            // the range checks and the fallback location act on the final values.
            BoundGeography();
            BoundMetadata();

            /* Sweep */
            FixedTiltAngle = swp.SweepInformationBlock.FixedAngle;
            SwpNum = swp.RadarInfo.SwpNum;
            CutNum = swp.RadarInfo.SwpNum;
            VolNum = swp.RadarInfo.VolNum;

            // These local tallies hide the sweep's own Minima and Maxima. The sweep-level extrema
            // are rebuilt from the rays by UpdateExtrema during FinishImport.
            Dictionary<string, float> Minima = new Dictionary<string, float>();
            Dictionary<string, float> Maxima = new Dictionary<string, float>();

            // Running maximum over all rays processed so far, not a per-ray count. A ray's
            // GateCount below therefore holds the longest array seen up to and including that ray.
            int MaxGates = -1;

            // Unit strings are keyed by parameter name from the file's parameter dictionary.
            Units = new Dictionary<string, string>();
            foreach (string k in swp.ParameterDictionary.Keys)
            {
                Units.Add(k, swp.ParameterDictionary[k].Units);
            }

            // Products takes the DataByProduct key order. The per-ray field list below is built in
            // the same order, so Products[k] matches moment k on each ray.
            foreach (string s in swp.DataByProduct.Keys)
            {
                Maxima.Add(s, float.NegativeInfinity);
                Minima.Add(s, float.PositiveInfinity);
                Products.Add(s);
            }

            /* Sweep rays */
            for (int RayNum = 0; RayNum < swp.PublicRays.Count(); RayNum++)
            {
                List<float[]> RayProductData = new List<float[]>();
                // For this ray number, the data of each product is taken in key order, forming the
                // moment list handed to the Ray.
                List<FieldData> Fields = swp.DataByProduct.Select(x => x.Key).Select(x => swp.DataByProduct[x][RayNum]).ToList();
                foreach (FieldData f in Fields)
                {
                    float ProductMinimum = float.PositiveInfinity;
                    float ProductMaximum = float.NegativeInfinity;

                    // The array is added by reference, so the bias adjustment below also changes
                    // the data stored on the ray.
                    RayProductData.Add(f.Data);

                    if (f.Data.Length > MaxGates) MaxGates = f.Data.Length;

                    for (int gate = 0; gate < f.Data.Length; gate++)
                    {
                        float GateValue = f.Data[gate];
                        // Negative infinity and NaN are treated as empty gates and do not affect
                        // the extrema.
                        if (float.IsNegativeInfinity(GateValue) || float.IsNaN(GateValue)) continue;

                        if (ProductBiases.Count > 0 && ProductBiases.ContainsKey(f.Name))      // quick fix for DOW6 v-nyq chagnes mid-volume on 20.12.18
                        {
                            f.Data[gate] += (float)ProductBiases[f.Name];
                            GateValue = f.Data[gate];
                        }

                        if (GateValue < ProductMinimum) ProductMinimum = GateValue;
                        if (GateValue > ProductMaximum) ProductMaximum = GateValue;
                    }

                    if (ProductMinimum < Minima[f.Name]) Minima[f.Name] = ProductMinimum;
                    if (ProductMaximum > Maxima[f.Name]) Maxima[f.Name] = ProductMaximum;
                }

                // The time is built as January 1 of the volume year plus (JulianDay - 1) days,
                // then hours, minutes, seconds and milliseconds. JulianDay 1 adds zero days.
                DateTime Day = new DateTime(swp.VolumeDescriptionBlock.Year, 1, 1, 0, 0, 0);
                Day = Day.AddDays(swp.PublicRays[RayNum].RYIB.JulianDay - 1);
                Day = Day.AddHours(swp.PublicRays[RayNum].RYIB.Hour);    
                Day = Day.AddMinutes(swp.PublicRays[RayNum].RYIB.Minute);
                Day = Day.AddSeconds(swp.PublicRays[RayNum].RYIB.Second);
                DateTime time = Day.AddMilliseconds(swp.PublicRays[RayNum].RYIB.Milliseconds);

                // The azimuth compensation is added before the Ray is built. Gate start and gate
                // size come from the sweep and are shared by every ray.
                Ray r = new Ray((float)(swp.PublicRays[RayNum].RYIB.Azimuth + OutboundAzimuthCompensation), swp.PublicRays[RayNum].RYIB.Elevation, time, swp.GetGateStart(), swp.GetGateSize(), RayProductData);
                r.SourceRay = swp.PublicRays[RayNum].SourceIdx;

                // Sets how the ray's pointing maps onto the sweep plane. RotationAngle is the
                // angle that advances along the sweep, and ActualTiltAngle is the one held near
                // FixedTiltAngle.
                switch (swp.RadarDescriptionBlocks[0].ScanMode)
                {
                    case DORADEScanMode.Surveillance:           // Rotation angle is azimuth, base elevations
                    case DORADEScanMode.PPI:                // Rotation angle is azimuth, base elevations
                        r.RotationAngle = r.Azimuth;
                        r.ActualTiltAngle = r.RawElevation;
                        r.RadarLocation = new GlobalPosition(new GlobalCoordinates((double)swp.RadarDescriptionBlocks[0].Latitude, (double)swp.RadarDescriptionBlocks[0].Longitude), (RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL));
                        break;

                    case DORADEScanMode.RHI:                // Rotation angle is elevation, base azimuths
                        r.RotationAngle = r.RawElevation;       // Possible value for elevation over 90 degrees. |90 - x| before comparison in GetRay. Very possible.
                        r.ActualTiltAngle = r.Azimuth;
                        r.RadarLocation = new GlobalPosition(new GlobalCoordinates((double)swp.RadarDescriptionBlocks[0].Latitude, (double)swp.RadarDescriptionBlocks[0].Longitude), (RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL));
                        break;

                    case DORADEScanMode.VerticalSweep:          // Rotation angle is azimuth, base elevations
                        // For vertical sweeps the rotation angle and the per-ray position come
                        // from the ray's ASIB platform block. The tilt is fixed to the sweep's
                        // fixed angle.
                        r.RotationAngle = swp.PublicRays[RayNum].ASIB.RotationAngle;
                        r.ActualTiltAngle = swp.SweepInformationBlock.FixedAngle;
                        // ASIB altitude is multiplied by 1000 here. The other modes use
                        // AltitudeMSL + AntennaHeightAGL as stored.
                        r.RadarLocation = new GlobalPosition(new GlobalCoordinates((double)swp.PublicRays[RayNum].ASIB.Latitude, (double)swp.PublicRays[RayNum].ASIB.Longitude), swp.PublicRays[RayNum].ASIB.AltitudeASL * 1000);
                        break;

                    case DORADEScanMode.VerticalScan:           // Rotation angle is azimuth, base elevations
                        r.RotationAngle = r.Azimuth;
                        r.ActualTiltAngle = r.RawElevation;
                        r.RadarLocation = new GlobalPosition(new GlobalCoordinates((double)swp.RadarDescriptionBlocks[0].Latitude, (double)swp.RadarDescriptionBlocks[0].Longitude), RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL);
                        break;

                    // Any other scan mode throws, which aborts the construction of the whole
                    // sweep.
                    default: throw new NotSupportedException();
                }

                // Adds one Nyquist and one unambiguous-range entry per product on this ray, so
                // both lists run parallel to the moments.
                foreach (string pk in swp.PublicRays[RayNum].Products.Keys)
                {
                    // A product-specific Nyquist velocity is used when it is positive. Otherwise
                    // the first radar description block supplies it.
                    if (swp.ParameterDictionary[pk].NyquistVelocity > 0) r.NyquistVelocity.Add(swp.ParameterDictionary[pk].NyquistVelocity);
                    else r.NyquistVelocity.Add(swp.RadarDescriptionBlocks.First().NyquistVelocity);
                    // The description block's unambiguous range is multiplied by 1000 for each
                    // product.
                    r.UnambiguousRange.Add(swp.RadarDescriptionBlocks.First().UnambiguousRange * 1000);
                }

                r.GateCount = MaxGates;
                // MaxGates is taken from the length of the first product on ray 0, not from this
                // ray.
                r.MaxGates = swp.PublicRays[0].Products[swp.PublicRays[0].Products.Keys.ElementAt(0)].Data.Length;      // All products on a ray should be the same length, I would think...

                AddRay(r);
            }

            // Standard QC runs only when the DORADE setting equals 1. Any other value leaves QC at
            // None.
            RayQC QCLevel = RayQC.None;     // For DOW
            if (App.RayQC_Default_DORADE == 1) QCLevel = RayQC.Standard;
            FinishImport(QCLevel);
        }

        /// <summary>
        /// Builds one sweep of a Sigmet RAW file. Rays with any missing product are dropped, times
        /// come from the sweep time plus optional per-ray milliseconds, and positions come from the
        /// per-ray INS arrays when they are present.
        /// </summary>
        protected Sweep(SigmetRAWFile RAW, DataFile df, int SweepIndex)
        {
            /* Radar */

            float Frequency = (float)(RAW.ProductHeader.ProductEnd.FrequencyGHz * 1E9);

            RadarInfo = new Radar(Frequency);
            RadarInfo.AltitudeMSL = RAW.ProductHeader.ProductEnd.AltitudeMSL;
            RadarInfo.AntennaHeightAGL = RAW.ProductHeader.ProductEnd.AntennaHeightAGL;
            RadarInfo.AntennaHeading = 0;
            RadarInfo.AntennaSpeed = 0;
            RadarInfo.BeamWidth = 1f;            // Adjusted for each ray based on Nyquist
            RadarInfo.Latitude = RAW.ProductHeader.ProductEnd.Latitude;
            RadarInfo.Longitude = RAW.ProductHeader.ProductEnd.Longitude;
            // NUL padding is trimmed from the name, which FinishImport later places in the sweep
            // Name.
            RadarInfo.Name = SigmetRAWFile.GetRadarName(RAW.ProductHeader).Trim(new[] { '\0' });

            BoundGeography();
            BoundMetadata();

            /* Sweep */

            FixedTiltAngle = RAW.IngestDataHeaders[SweepIndex][0].FixedAngle;      // Assuming same value for all ingestible products, for now at least

            // These are the file's product indices into SweepData. The loops below index them by
            // the same position as ProductNames, so the two lists must line up one to one.
            List<int> Products = RAW.GetIngestibleProducts();

            int StartIndex = 0;
            // The ray count is taken from the first ingestible product's array for this sweep, and
            // the loop below runs inclusive up to this index.
            int EndIndex = RAW.SweepData[SweepIndex][Products[0]].Length - 1;
            int NumRaysInSweep = EndIndex - StartIndex;

            Dictionary<string, float> MinimaByProduct = new Dictionary<string, float>();
            Dictionary<string, float> MaximaByProduct = new Dictionary<string, float>();

            int MaxGates = -1;


            /* Ray setup */

            List<string> ProductNames = RAW.GetProductNames();
            List<string> ProductUnits = RAW.GetProductUnits();
            // Products takes a copy of ProductNames, so the order of the moments on each ray
            // matches Products.
            this.Products = ProductNames.ToList();

            Units = new Dictionary<string, string>();
            // Units are paired with names by position, and a repeated name would make
            // Dictionary.Add throw.
            for (int j = 0; j < ProductNames.Count; j++)
            {
                Units.Add(ProductNames[j], ProductUnits[j]);
            }

            foreach (string s in ProductNames)
            {
                MaximaByProduct.Add(s, float.NegativeInfinity);
                MinimaByProduct.Add(s, float.PositiveInfinity);
            }
                        

            // The loop is inclusive of EndIndex, so every slot of the first product's array is
            // visited.
            for (int RayNumber = StartIndex; RayNumber <= EndIndex; RayNumber++)
            {
                bool NullDataInRay = false;
                for (int ProductIndex = 0; ProductIndex < ProductNames.Count; ProductIndex++)
                {
                    // If any product lacks data for this ray, the whole ray is skipped. This keeps
                    // every product's array list the same length on each added ray.
                    if (RAW.SweepData[SweepIndex][Products[ProductIndex]][RayNumber] == null) NullDataInRay = true;
                }
                if (NullDataInRay) continue;

                List<float[]> RayProductData = new List<float[]>();
                for (int ProductIdx = 0; ProductIdx < ProductNames.Count; ProductIdx++)
                {
                    float ProductMinimum = float.PositiveInfinity;
                    float ProductMaximum = float.NegativeInfinity;
                    int ProductIndex = Products[ProductIdx];

                    float[] Data = new float[RAW.SweepData[SweepIndex][ProductIndex][RayNumber].ActualGateCount];      // why actual only? because it's the DATA... ActualGateCount = total_bins - padbins where total is valid data bins. padding is used to create RealtiveGateCount which is constant
                    // Only ActualGateCount values are copied, so each moment array can be shorter
                    // than the source buffer.
                    Array.ConstrainedCopy(RAW.SweepData[SweepIndex][ProductIndex][RayNumber].Data, 0, Data, 0, Data.Length);
                    RayProductData.Add(Data);

                    if (Data.Length > MaxGates) MaxGates = Data.Length;

                    for (int gate = 0; gate < Data.Length; gate++)
                    {
                        float GateValue = Data[gate];
                        if (float.IsNegativeInfinity(GateValue) || float.IsNaN(GateValue)) continue;

                        if (GateValue < ProductMinimum) ProductMinimum = GateValue;
                        if (GateValue > ProductMaximum) ProductMaximum = GateValue;
                    }

                    if (ProductMinimum < MinimaByProduct[ProductNames[ProductIdx]]) MinimaByProduct[ProductNames[ProductIdx]] = ProductMinimum;
                    if (ProductMaximum > MaximaByProduct[ProductNames[ProductIdx]]) MaximaByProduct[ProductNames[ProductIdx]] = ProductMaximum;
                }

                // The sweep time is the base time. Per-ray milliseconds are added only when the
                // HRD list has an entry for this ray number.
                DateTime time = RAW.ProductHeader.ProductConfiguration.SweepTime.Time;
                if (RAW.HRDMilliseconds != null && RAW.HRDMilliseconds.Count > RayNumber) time = time.AddMilliseconds(RAW.HRDMilliseconds[RayNumber]);

                int FirstProductIndex = Products[0];

                // Azimuth and elevation come from the first ingestible product's ray header, and
                // range to the first gate and gate size from the product header.
                Ray r = new Ray(RAW.SweepData[SweepIndex][FirstProductIndex][RayNumber].Azimuth,
                                RAW.SweepData[SweepIndex][FirstProductIndex][RayNumber].Elevation,
                                time,
                                RAW.ProductHeader.ProductEnd.RangeToFirstGate,
                                RAW.ProductHeader.ProductEnd.ComputedGateSize,
                                RayProductData);

                // The source index is kept even when earlier rays were skipped, so the HRD arrays
                // below stay aligned with the source rays.
                r.SourceRay = RayNumber;

                // Modes 1 and 4 map like PPI, 2 like RHI, and 7 like vertical. Modes 3 and 5 leave
                // the angles and location unset, and any other mode throws.
                switch (RAW.IngestHeader.TaskConfiguration.TaskScanInfo.AntennaScanMode)
                {
                    case 1:                     // PPI
                    case 4:
                        r.RotationAngle = r.Azimuth;
                        r.ActualTiltAngle = r.RawElevation;
                        // Per-ray INS latitude, longitude and altitude are used when the HRD
                        // arrays are not empty. Otherwise the fixed radar position is used.
                        if (RAW.HRDLatitudes.Count() > 0) r.RadarLocation = new GlobalPosition(new GlobalCoordinates((double)RAW.HRDLatitudes[RayNumber], (double)RAW.HRDLongitudes[RayNumber]), (double)RAW.HRDAltitudes[RayNumber]);
                        else r.RadarLocation = new GlobalPosition(new GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL);
                        break;

                    case 2:                     // RHI
                        r.RotationAngle = r.RawElevation;     // Abs. max for RawElevation is 87.5
                        r.ActualTiltAngle = r.Azimuth;
                        r.RadarLocation = new GlobalPosition(new GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL);
                        break;

                    case 7:                     // Vertical
                        r.RotationAngle = RAW.SweepData[SweepIndex][Products[0]][RayNumber].Elevation;
                        r.ActualTiltAngle = RAW.SweepData[SweepIndex][Products[0]][RayNumber].Azimuth;
                        if (RAW.HRDLatitudes.Count() > 0)
                        {
                            // When INS data is shorter than the ray count, the last INS record is
                            // reused and a warning is printed.
                            if (RAW.HRDLatitudes.Count() > RayNumber)
                            {
                                r.RadarLocation = new GlobalPosition(new GlobalCoordinates((double)RAW.HRDLatitudes[r.SourceRay], (double)RAW.HRDLongitudes[r.SourceRay]), (double)RAW.HRDAltitudes[r.SourceRay]);
                                // CorrectTypeY is applied after the location is set, using the INS
                                // pitch, roll and heading of the same source ray.
                                r.CorrectTypeY((double)RAW.HRDPitches[r.SourceRay], (double)RAW.HRDRolls[r.SourceRay], (double)RAW.HRDHeadings[r.SourceRay]);
                            }
                            else
                            {
                                r.RadarLocation = new GlobalPosition(
                                    new GlobalCoordinates((double)RAW.HRDLatitudes.Last(), (double)RAW.HRDLongitudes.Last()),
                                    (double)RAW.HRDAltitudes.Last());
                                r.CorrectTypeY((double)RAW.HRDPitches.Last(), (double)RAW.HRDRolls.Last(), (double)RAW.HRDHeadings.Last());
                                Program.Print(System.Drawing.Color.Yellow, "SigmetRAW", "WARNING: Ray " + RayNumber + " lacks INS data (" + RAW.HRDLatitudes.Count() + ")");
                            }
                        }
                        else
                            r.RadarLocation = new GlobalPosition(new GlobalCoordinates(RadarInfo.Latitude, RadarInfo.Longitude), (RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL));
                        break;

                    // Manual and idle modes leave RotationAngle, ActualTiltAngle and RadarLocation
                    // at the Ray defaults.
                    case 3:                     // Manual
                        break;

                    case 5:                     // Idle
                        break;

                    default: throw new NotSupportedException();
                }

                // The same header Nyquist velocity and unambiguous range are repeated once per
                // product.
                for (int ProductIndex = 0; ProductIndex < ProductNames.Count; ProductIndex++)
                {
                    r.NyquistVelocity.Add((float)RAW.ProductHeader.ProductEnd.NyquistVelocity);
                    r.UnambiguousRange.Add((float)RAW.ProductHeader.ProductEnd.UnambiguousRange);
                }

                r.GateCount = MaxGates;
                r.MaxGates = MaxGates;

                r.GateCount = MaxGates;
                // MaxGates ends up as the longest moment on this ray, while GateCount keeps the
                // running maximum over rays so far.
                r.MaxGates = r.Moments.Select(x => x.Length).Max();

                AddRay(r);
            }

            RayQC QCLevel = RayQC.None;     // For SigmetRAW
            if (App.RayQC_Default_SigmetRAW == 1) QCLevel = RayQC.Standard;
            FinishImport(QCLevel);

        }

        /// <summary>
        /// Builds one sweep of a UF volume. Radar constants and pulse timing come from the first
        /// ray of the volume, and UF field codes are renamed to product names before the rays are
        /// copied from the chosen sweep.
        /// </summary>
        protected Sweep(UFVolume UF, DataFile df, int SweepIndex)
        {
            /* Radar */
            float Frequency = (float)UF.Rays[0].FieldHeaders[0].Frequency;
            RadarInfo = new Radar(Frequency);
            RadarInfo.AltitudeMSL = UF.Rays[0].MandatoryHeader.AntennaHeightASL;
            RadarInfo.AntennaHeightAGL = 0;
            RadarInfo.AntennaHeading = 0;
            RadarInfo.AntennaSpeed = 0;
            RadarInfo.BeamWidth = 1f;           // Adjusted for each ray on Nyquist later
            RadarInfo.Latitude = UF.Rays[0].MandatoryHeader.Latitude;
            RadarInfo.Longitude = UF.Rays[0].MandatoryHeader.Longitude;
            RadarInfo.Name = UF.Rays[0].MandatoryHeader.RadarName;

            BoundGeography();
            BoundMetadata();

            /* Sweep */

            FixedTiltAngle = UF.Sweeps[SweepIndex][0].MandatoryHeader.FixedAngle;

            // This is the speed of light in m/s, used for the unambiguous range.
            double c = 299792458L;
            // Pulse repetition time, converted from microseconds to seconds.
            double PRT = UF.Rays[0].FieldHeaders[0].PRTMicroseconds / 1E6;
            double PRF = 1000000 / UF.Rays[0].FieldHeaders[0].PRTMicroseconds;
            // nyq=(wavelength/64)/(4*PRT)
            double Wavelength = UF.Rays[0].FieldHeaders[0].WavelengthCentimeters / 100 / 64;
            // nyq is the scaled wavelength divided by 4 × PRT, following the formula noted above.
            // Every ray and product gets this one value.
            double nyq = Wavelength / (4 * PRT);

            // Unambiguous range is c × PRT / 2. For example, a PRT of 1000 µs gives 0.001 s and
            // about 149,896 m.
            double max_un_range = (c * PRT) / 2;

            int StartIndex = 0;
            int EndIndex = UF.Sweeps[SweepIndex].Count - 1;
            int NumRaysInSweep = EndIndex - StartIndex;

            /* Ray setup */

            var RayProducts = UF.Rays[0].DataHeader.DataTypes.ToList(); // Products
            List<string> UniqueRayProducts = new List<string>();
            List<string> UniqueRayUnits = new List<string>();

            // Each UF code becomes one product name with a unit, keeping UniqueRayProducts aligned
            // by position with the data arrays. Codes not listed keep their own name with an empty
            // unit.
            foreach (string s in RayProducts)
            {
                switch (s)
                {
                    case "VF":
                    case "VE":
                    case "VR":
                    case "VT":
                    case "VP":
                        // The first velocity code becomes VEL. Later velocity codes keep their own
                        // code, so two velocity fields do not collide.
                        if (!UniqueRayProducts.Contains("VEL"))
                        {
                            UniqueRayProducts.Add("VEL");
                            UniqueRayUnits.Add("m/s");
                        }
                        else
                        {
                            UniqueRayProducts.Add(s);
                            UniqueRayUnits.Add("m/s");
                        }
                        break;
                    case "DM":
                        UniqueRayProducts.Add("DM");
                        UniqueRayUnits.Add("dBm");
                        break;
                    case "SW":
                        UniqueRayProducts.Add("SW");
                        UniqueRayUnits.Add("m/s");
                        break;
                    case "DR":
                        UniqueRayProducts.Add("ZDR");
                        UniqueRayUnits.Add("dB");
                        break;
                    case "ZT":
                    case "CZ":
                    case "DZ":
                        UniqueRayProducts.Add(s);
                        UniqueRayUnits.Add("dBZ");
                        break;
                    case "RH":
                        UniqueRayProducts.Add("RHO");
                        UniqueRayUnits.Add("");
                        break;
                    case "PH":
                        UniqueRayProducts.Add("PHI");
                        UniqueRayUnits.Add("deg");
                        break;
                    case "KD":
                        UniqueRayProducts.Add("KDP");
                        UniqueRayUnits.Add("deg/km");
                        break;
                    case "LH":
                        UniqueRayProducts.Add("LDR_H");
                        UniqueRayUnits.Add("dB");
                        break;
                    case "LV":
                        UniqueRayProducts.Add("LDR_V");
                        UniqueRayUnits.Add("dB");
                        break;
                    case "SQ":
                        UniqueRayProducts.Add("SQI");
                        UniqueRayUnits.Add("");
                        break;
                    default:
                        UniqueRayProducts.Add(s);
                        UniqueRayUnits.Add("");
                        break;
                }
            }

            // Units.Add throws on a repeated name, so two UF codes that map to the same product
            // would stop the import.
            Units = new Dictionary<string, string>();
            for (int j = 0; j < UniqueRayProducts.Count; j++)
            {
                Units.Add(UniqueRayProducts[j], UniqueRayUnits[j]);
            }

            Dictionary<string, float> minima = new Dictionary<string, float>();
            Dictionary<string, float> maxima = new Dictionary<string, float>();

            foreach (string s in UniqueRayProducts)
            {
                maxima.Add(s, float.NegativeInfinity);
                minima.Add(s, float.PositiveInfinity);
            }

            int MaxGates = -1;

            for (int RayNumber = StartIndex; RayNumber <= EndIndex; RayNumber++)
            {
                List<float[]> RayProductData = new List<float[]>();
                for (int ProductIdx = 0; ProductIdx < UniqueRayProducts.Count; ProductIdx++)
                {
                    float ProductMinimum = float.PositiveInfinity;
                    float ProductMaximum = float.NegativeInfinity;

                    // Each product is read by position from the ray's data list, matching the
                    // order of the first ray's data types.
                    var DataArray = new float[UF.Sweeps[SweepIndex][RayNumber].Data[ProductIdx].Length];
                    Array.ConstrainedCopy(UF.Sweeps[SweepIndex][RayNumber].Data[ProductIdx], 0, DataArray, 0, DataArray.Length);
                    RayProductData.Add(DataArray);

                    if (DataArray.Length > MaxGates) MaxGates = DataArray.Length;

                    for (int gate = 0; gate < DataArray.Length; gate++)
                    {
                        float GateValue = DataArray[gate];
                        if (float.IsNegativeInfinity(GateValue) || float.IsNaN(GateValue)) continue;

                        if (GateValue < ProductMinimum) ProductMinimum = GateValue;
                        if (GateValue > ProductMaximum) ProductMaximum = GateValue;
                    }

                    if (ProductMinimum < minima[UniqueRayProducts[ProductIdx]]) minima[UniqueRayProducts[ProductIdx]] = ProductMinimum;
                    if (ProductMaximum > maxima[UniqueRayProducts[ProductIdx]]) maxima[UniqueRayProducts[ProductIdx]] = ProductMaximum;
                }

                // The time is built from the mandatory header down to whole seconds. No sub-second
                // part is added.
                DateTime time = new DateTime(UF.Sweeps[SweepIndex][RayNumber].MandatoryHeader.Year, UF.Sweeps[SweepIndex][RayNumber].MandatoryHeader.Month, UF.Sweeps[SweepIndex][RayNumber].MandatoryHeader.Day, UF.Sweeps[SweepIndex][RayNumber].MandatoryHeader.Hour, UF.Sweeps[SweepIndex][RayNumber].MandatoryHeader.Minute, UF.Sweeps[SweepIndex][RayNumber].MandatoryHeader.Second);

                UFMandatoryHeader mh = UF.Sweeps[SweepIndex][RayNumber].MandatoryHeader;
                // The first field header of each ray supplies the start range and gate size for
                // all of its moments.
                UFFieldHeader fh = UF.Sweeps[SweepIndex][RayNumber].FieldHeaders[0];
                Ray r = new Ray(mh.Azimuth,
                                mh.Elevation,
                                time,
                                fh.StartRangeMeters,
                                fh.GateSize,
                                RayProductData);

                r.SourceRay = RayNumber;

                // Each product gets the Nyquist velocity and unambiguous range computed once from
                // the first ray.
                for (int ProductIndex = 0; ProductIndex < UniqueRayProducts.Count; ProductIndex++)
                {
                    r.NyquistVelocity.Add((float)nyq);
                    r.UnambiguousRange.Add((float)max_un_range);
                }

                r.GateCount = MaxGates;
                r.MaxGates = MaxGates;

                AddRay(r);
            }


            RayQC QCLevel = RayQC.None;     // For UFVolume
            if (App.RayQC_Default_UFVolume == 1) QCLevel = RayQC.Standard;
            FinishImport(QCLevel);
        }

        /// <summary>
        /// Builds one scan of an ODIM volume. Ray azimuths are placed at equal steps around the
        /// circle, and the Nyquist velocity and unambiguous range are left as NaN.
        /// </summary>
        protected Sweep(ODIM odim, DataFile df, int SweepIndex)
        {
            /* Radar */
            RadarInfo = new Radar(300000000.0 / (odim.Wavelength / 100.0));
            RadarInfo.AltitudeMSL = odim.Height;
            RadarInfo.AntennaHeightAGL = 0;
            RadarInfo.AntennaHeading = 0;
            RadarInfo.AntennaSpeed = 0;
            RadarInfo.BeamWidth = 1f;
            RadarInfo.Latitude = odim.Latitude;
            RadarInfo.Longitude = odim.Longitude;
            RadarInfo.Name = odim.RadarName;

            BoundGeography();
            BoundMetadata();

            /* Sweep */
            ODIM.Scan scan = odim.Scans[SweepIndex];
            FixedTiltAngle = scan.Elevation;

            Units = new Dictionary<string, string>();
            // Units are picked by quantity name prefix or exact match, and Products keeps the
            // quantity order used by the data below.
            foreach (string s in scan.Quantities)
            {
                // ODIM quantity names carry their polarisation (H or V) at the end.
                if (s.StartsWith("DBZ") || s.StartsWith("TH") || s.StartsWith("TV")) Units.Add(s, "dBZ");
                else if (s.StartsWith("VRAD") || s.StartsWith("WRAD")) Units.Add(s, "m/s");
                else if (s == "ZDR") Units.Add(s, "dB");
                else if (s == "PHIDP") Units.Add(s, "deg");
                else if (s == "KDP") Units.Add(s, "deg/km");
                else Units.Add(s, "");
                Products.Add(s);
            }

            /* Ray setup */
            for (int RayNumber = 0; RayNumber < scan.Rays; RayNumber++)
            {
                // Ray n spans n to n + 1 times 360 / nrays degrees from north; its centre is kept.
                Ray r = new Ray((RayNumber + 0.5) * 360.0 / scan.Rays,
                                scan.Elevation,
                                scan.RayTime(RayNumber),
                                scan.RangeStart,
                                scan.RangeScale,
                                scan.Data.Select(x => x[RayNumber]).ToList());

                r.SourceRay = RayNumber;
                // The ODIM scan is handled as a PPI: the azimuth advances along the sweep and the
                // elevation is the tilt.
                r.RotationAngle = r.Azimuth;
                r.ActualTiltAngle = r.Elevation;

                for (int ProductIndex = 0; ProductIndex < scan.Quantities.Count; ProductIndex++)
                {
                    // No Nyquist velocity or unambiguous range is read here, so NaN fills one slot
                    // per quantity.
                    r.NyquistVelocity.Add(float.NaN);
                    r.UnambiguousRange.Add(float.NaN);
                }

                // The gate count is the scan's bin count for every ray.
                r.GateCount = scan.Bins;
                r.MaxGates = scan.Bins;

                AddRay(r);
            }

            // QC is always None for ODIM, with no setting checked.
            FinishImport(RayQC.None);
        }

        /// <summary>
        /// Builds one sweep of a CF/Radial volume. Deployment data may replace the position and
        /// name, an NMEA heading may be added to each azimuth, and a ray's location comes from the
        /// per-ray arrays when they reach its index.
        /// </summary>
        protected Sweep(CFRadialVolume cf, DataFile df, int SweepIndex)
        {
            /* Radar */

            float Frequency = float.NegativeInfinity;
            // The frequency stays negative infinity when the file gives no frequencies.
            if (cf.Frequencies != null) Frequency = cf.Frequencies[0];

            RadarInfo = new Radar(Frequency);
            RadarInfo.AltitudeMSL = cf.Altitude[0];
            RadarInfo.AntennaHeightAGL = 0;
            RadarInfo.AntennaHeading = 0;
            RadarInfo.AntennaSpeed = 0;
            RadarInfo.BeamWidth = 1;            // Adjusted for each ray on Nyquist later
            RadarInfo.Latitude = cf.Latitude[0];
            RadarInfo.Longitude = cf.Longitude[0];
            RadarInfo.Name = cf.RadarName;

            BoundGeography();
            BoundMetadata();

            // When live correction is on, a position override uses the deployment record for the
            // sensor. Without an override, a deployment position is used only when BoundGeography
            // found the file's position invalid.
            if (df.CorrectLiveData)     // Override data specified in the cfradial structure
            {
                if (df.OverridePosition)
                {
                    // A null record leaves the file's position in place.
                    var DeployedRadar = Deployment.GetRadar(df.SensorName);

                    if (DeployedRadar != null)
                    {
                        RadarInfo.Latitude = DeployedRadar.Latitude;
                        RadarInfo.Longitude = DeployedRadar.Longitude;
                        RadarInfo.AltitudeMSL = DeployedRadar.Altitude;
                        Program.Print(System.Drawing.Color.LawnGreen, "cf-geo", "override: " + RadarInfo.Latitude + " " + RadarInfo.Longitude);
                    }
                }
                else if (!Geolocated)
                {
                    var DeployedRadar = Deployment.GetRadar(df.SensorName);

                    // FixTime is compared with seconds since 1970 minus 12 hours, so only a fix
                    // newer than 12 hours is accepted.
                    if (DeployedRadar != null && DeployedRadar.FixTime > (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds - 12 * 60 * 60)
                    {
                        RadarInfo.Latitude = DeployedRadar.Latitude;
                        RadarInfo.Longitude = DeployedRadar.Longitude;
                        RadarInfo.AltitudeMSL = DeployedRadar.Altitude;
                        Program.Print(System.Drawing.Color.LawnGreen, "cf-geo", "geolocate: " + RadarInfo.Latitude + " " + RadarInfo.Longitude);
                    }
                }                
            }

            // The name override applies only with live correction on, and runs after the position
            // logic.
            if (df.CorrectLiveData && df.OverrideRadarName != null) RadarInfo.Name = df.OverrideRadarName;

            /* Sweep */
            
            FixedTiltAngle = cf.FixedAngles[SweepIndex];

            int StartIndex = 0;
            int EndIndex = cf.Azimuths.Length - 1;
            // The file's start and end indices are used whenever SweepIndex > 0 or end indices
            // exist. Otherwise the sweep spans every azimuth in the file.
            if (SweepIndex > 0 || cf.SweepEndIndices != null)
            {
                StartIndex = cf.SweepStartIndices[SweepIndex];
                EndIndex = cf.SweepEndIndices[SweepIndex];
            }

            int NumRaysInSweep = EndIndex - StartIndex;

            /* Ray setup */

            Dictionary<string, float> minima = new Dictionary<string, float>();
            Dictionary<string, float> maxima = new Dictionary<string, float>();

            int MaxGates = -1;

            Units = new Dictionary<string, string>();
            // Units are paired with moment names by position, and Products follows cf.Moments
            // order.
            for (int j = 0; j < cf.Moments.Length; j++)
            {
                Units.Add(cf.Moments[j], cf.Units[j]);
            }

            foreach (string s in cf.Moments)
            {
                maxima.Add(s, float.NegativeInfinity);
                minima.Add(s, float.PositiveInfinity);
                Products.Add(s);
            }

            // RayNumber indexes the file-wide ray arrays, so SourceRay below holds the volume-wide
            // index.
            for (int RayNumber = StartIndex; RayNumber <= EndIndex; RayNumber++)
            {
                List<float[]> RayProductData = new List<float[]>();
                for (int ProductIdx = 0; ProductIdx < cf.Moments.Length; ProductIdx++)
                {
                    float ProductMinimum = float.PositiveInfinity;
                    float ProductMaximum = float.NegativeInfinity;

                    var DataArray = new float[cf.Data[ProductIdx][RayNumber].Length];
                    Array.ConstrainedCopy(cf.Data[ProductIdx][RayNumber], 0, DataArray, 0, DataArray.Length);
                    RayProductData.Add(DataArray);

                    if (DataArray.Length > MaxGates) MaxGates = DataArray.Length;

                    for (int gate = 0; gate < DataArray.Length; gate++)
                    {
                        float GateValue = DataArray[gate];
                        if (float.IsNegativeInfinity(GateValue) || float.IsNaN(GateValue)) continue;

                        if (GateValue < ProductMinimum) ProductMinimum = GateValue;
                        if (GateValue > ProductMaximum) ProductMaximum = GateValue;
                    }

                    if (ProductMinimum < minima[cf.Moments[ProductIdx]]) minima[cf.Moments[ProductIdx]] = ProductMinimum;
                    if (ProductMaximum > maxima[cf.Moments[ProductIdx]]) maxima[cf.Moments[ProductIdx]] = ProductMaximum;
                }

                // Each ray's time is the volume start time plus that ray's offset in seconds.
                DateTime time = cf.StartTime.AddSeconds(cf.Times[RayNumber]);

                double RayAzimuth = cf.Azimuths[RayNumber];

                if (df.CorrectLiveData)
                {
                    if (df.UseNMEAData)                     // Realtime corrected data with NMEA GPS attached
                    {
                        // The heading lookup uses the first added ray's time as its reference. For
                        // the first ray, that is its own time.
                        DateTime actual = (Rays.Count > 0) ? Rays[0].Time : time;               // Reference time for the heading lookup
                        double Heading = NMEA.GetHeading(actual, time);
                        // Each georeference mode adds a different heading to the raw azimuth, and
                        // BoundAngle brings the sum back to the bounded range. Manual and
                        // CompassHeading both add the override heading.
                        if (App.NMEAGeoreference == GeoreferenceType.GPSBearing)
                        {
                            RayAzimuth += Heading;
                            RayAzimuth = AngleMath.BoundAngle(RayAzimuth);
                        }
                        else if (App.NMEAGeoreference == GeoreferenceType.CompassHeading)
                        {
                            RayAzimuth += App.NMEAOverrideHeading;
                            RayAzimuth = AngleMath.BoundAngle(RayAzimuth);
                        }
                        else if (App.NMEAGeoreference == GeoreferenceType.Deployment)
                        {
                            RayAzimuth += df.PlatformHeading;
                            RayAzimuth = AngleMath.BoundAngle(RayAzimuth);                            
                        }
                        else if (App.NMEAGeoreference == GeoreferenceType.Manual)
                        {
                            RayAzimuth += App.NMEAOverrideHeading;
                            RayAzimuth = AngleMath.BoundAngle(RayAzimuth);
                        }
                    }
                }

                Ray r = new Ray(RayAzimuth,
                                cf.Elevations[RayNumber],
                                time,
                                cf.RangeToFirstGate[RayNumber],
                                cf.GateSize[RayNumber],
                                RayProductData);

                r.SourceRay = RayNumber;

                // The first-position default is replaced when the per-ray position arrays are long
                // enough to reach this ray.
                r.RadarLocation = new GlobalPosition(new GlobalCoordinates(cf.Latitude[0], cf.Longitude[0]), cf.Altitude[0]);
                if (cf.Latitude.Length > RayNumber) r.RadarLocation = new GlobalPosition(new GlobalCoordinates(cf.Latitude[RayNumber], cf.Longitude[RayNumber]), cf.Altitude[RayNumber]);
                // An out-of-range SweepIndex is reset to 0 for ScanMode, and the reset value is
                // kept for the rest of the loop, including the FixedAngles lookup below.
                if (SweepIndex >= cf.ScanMode.Length) SweepIndex = 0;
                // For axis_z, PPI and surveillance map the azimuth to rotation, and RHI maps the
                // elevation to rotation. The axis_y variants take the file's rotation angle with
                // the sweep's fixed angle as tilt, and other axes leave both unset.
                switch (cf.PrimaryAxis)
                {
                    case "axis_z":          // Panel-fixed
                        if (cf.ScanMode[SweepIndex] == "azimuth_surveillance" || cf.ScanMode[SweepIndex] == "PPI")
                        {
                            r.RotationAngle = r.Azimuth;
                            r.ActualTiltAngle = r.Elevation;
                        }
                        else if (cf.ScanMode[SweepIndex] == "RHI")          // Rotation angle is elevation, base azimuths
                        {
                            r.RotationAngle = r.Elevation;       // Possible value for elevation over 90 degrees. |90 - x| before comparison in GetRay. Very possible.
                            r.ActualTiltAngle = r.Azimuth;
                        }
                        break;
                    case "axis_y":          // Gimbal-fixed surveillance
                    case "axis_y_prime":    // Gimbal-fixed vertical
                        r.RotationAngle = cf.RotationAngles[RayNumber];
                        r.ActualTiltAngle = cf.FixedAngles[SweepIndex];
                        break;
                }

                // Only the first entry of the Nyquist and unambiguous-range arrays is used,
                // repeated once per moment.
                for (int ProductIndex = 0; ProductIndex < cf.Moments.Length; ProductIndex++)
                {
                    r.NyquistVelocity.Add(cf.NyquistVelocity[0]);
                    r.UnambiguousRange.Add(cf.UnambiguousRange[0]);
                }

                r.GateCount = MaxGates;
                r.MaxGates = MaxGates;

                AddRay(r);
            }

            // StartsWith is case-sensitive here, while the DORADE constructor lowercases the name
            // before comparing.
            if (RadarInfo.Name.StartsWith("COW1"))
            {
                // The position override applies from 13 April 2022, 15:00, to 12 hours later.
                // It sets RadarInfo only; the per-ray locations set above are not changed.
                double HoursFromOverride = (GetStartTime() - new DateTime(2022, 4, 13, 15, 0, 0)).TotalHours;
                if (HoursFromOverride >= 0 && HoursFromOverride < 12)
                {
                    RadarInfo.Latitude = 36.442701;
                    RadarInfo.Longitude = -89.898303;
                }
            }

            RayQC QCLevel = RayQC.None;     // For CFRadial
            if (App.RayQC_Default_CFRadial == 1) QCLevel = RayQC.Standard;
            FinishImport(QCLevel);
        }

        /// <summary>
        /// Builds a sweep from several one-moment NetCDF files, one file per product. The first
        /// file supplies the radar, timing and geometry, and each file supplies its own data array
        /// for every ray.
        /// </summary>
        protected Sweep(List<NormanNC> NCFiles, DataFile df)
        {
            /* Radar */

            RadarInfo = new Radar(NCFiles[0].Frequencies[0]);
            RadarInfo.AltitudeMSL = NCFiles[0].Altitude;
            RadarInfo.AntennaHeightAGL = 0;
            RadarInfo.AntennaHeading = 0;
            RadarInfo.AntennaSpeed = 0;
            // The beam width is the average of the first file's beam sizes. BoundMetadata then
            // resets anything below 0.1 to 1.
            RadarInfo.BeamWidth = NCFiles[0].BeamSize.Average();            // Adjusted for each ray on Nyquist later
            RadarInfo.Frequency = NCFiles[0].Frequencies[0];
            RadarInfo.Latitude = NCFiles[0].Latitude;
            RadarInfo.Longitude = NCFiles[0].Longitude;
            RadarInfo.Name = NCFiles[0].RadarName;

            BoundGeography();
            BoundMetadata();

            FixedTiltAngle = NCFiles[0].FixedAngle;

            Dictionary<string, float> minima = new Dictionary<string, float>();
            Dictionary<string, float> maxima = new Dictionary<string, float>();

            int MaxGates = -1;

            /* Ray setup */

            List<string> ProductNames = NCFiles.Select(x => x.Moment).ToList();
            
            Units = new Dictionary<string, string>();
            Products = new List<string>();
            // Maps each file moment name to its product name, for the extrema lookup inside the
            // ray loop.
            Dictionary<string, string> ProductNameMap = new Dictionary<string, string>();
            foreach(string p in ProductNames)
            {
                switch(p)
                {
                    // Corrected_Intensity and Reflectivity both map to REF, and Velocity and
                    // Radial_Velocity both map to VEL. If both of a pair are present, Units.Add
                    // throws on the repeated key.
                    case "Corrected_Intensity":
                        Products.Add("REF");
                        Units.Add("REF", "dBZ");
                        ProductNameMap.Add("Corrected_Intensity", "REF");
                        break;
                    case "Radial_Velocity":
                        Products.Add("VEL");
                        Units.Add("VEL", "m/s");
                        ProductNameMap.Add("Radial_Velocity", "VEL");
                        break;
                    case "Width":
                        Products.Add("WID");
                        Units.Add("WID", "m/s");
                        ProductNameMap.Add("Width", "WID");
                        break;
                    case "Differential_Reflectivity":
                        Products.Add("ZDR");
                        Units.Add("ZDR", "dB");
                        ProductNameMap.Add("Differential_Reflectivity", "ZDR");
                        break;
                    case "RhoHV":
                        Products.Add("RHO");
                        Units.Add("RHO", "");
                        ProductNameMap.Add("RhoHV", "RHO");
                        break;
                    case "PhiDP":
                        Products.Add("PHI");
                        Units.Add("PHI", "deg");
                        ProductNameMap.Add("PhiDP", "PHI");
                        break;
                    case "Propagation_Phase":
                        Products.Add("PRP");
                        Units.Add("PRP", "deg");
                        ProductNameMap.Add("Propagation_Phase", "PRP");
                        break;
                    case "Reflectivity":
                        Products.Add("REF");
                        Units.Add("REF", "dBZ");
                        ProductNameMap.Add("Reflectivity", "REF");
                        break;
                    case "Velocity":
                        Products.Add("VEL");
                        Units.Add("VEL", "m/s");
                        ProductNameMap.Add("Velocity", "VEL");
                        break;
                    case "SpectrumWidth":
                        Products.Add("SW");
                        Units.Add("SW", "m/s");
                        ProductNameMap.Add("SpectrumWidth", "SW");
                        break;
                    case "AliasedVelocity":
                        Products.Add("A_VEL");
                        Units.Add("A_VEL", "m/s");
                        ProductNameMap.Add("AliasedVelocity", "A_VEL");
                        break;
                    case "SignalToNoise":
                        Products.Add("SNR");
                        Units.Add("SNR", "dB");
                        ProductNameMap.Add("SignalToNoise", "SNR");
                        break;
                }
            }
            
            // Products can be shorter than the file list when a moment is not in the switch.
            foreach (string s in Products)
            {
                maxima.Add(s, float.NegativeInfinity);
                minima.Add(s, float.PositiveInfinity);
            }

            // The ray count comes from the first file, so every other file needs at least that
            // many rays in its Data.
            for (int RayNumber = 0; RayNumber < NCFiles[0].Azimuths.Length; RayNumber++)
            {
                List<float[]> RayProductData = new List<float[]>();
                // Each file's array for this ray is added by reference in file order, so the
                // moment order on a ray follows the files.
                foreach(NormanNC nc in NCFiles)
                {
                    float ProductMinimum = float.PositiveInfinity;
                    float ProductMaximum = float.NegativeInfinity;

                    RayProductData.Add(nc.Data[RayNumber]);

                    if (nc.Data[RayNumber].Length > MaxGates) MaxGates = nc.Data[RayNumber].Length;

                    for (int gate = 0; gate < nc.Data[RayNumber].Length; gate++)
                    {
                        float GateValue = nc.Data[RayNumber][gate];
                        if (float.IsNegativeInfinity(GateValue) || float.IsNaN(GateValue)) continue;

                        if (GateValue < ProductMinimum) ProductMinimum = GateValue;
                        if (GateValue > ProductMaximum) ProductMaximum = GateValue;
                    }

                    // ProductNameMap is indexed directly, so a file whose moment is not in the
                    // switch above throws KeyNotFoundException here.
                    if (ProductMinimum < minima[ProductNameMap[nc.Moment]]) minima[ProductNameMap[nc.Moment]] = ProductMinimum;
                    if (ProductMaximum > maxima[ProductNameMap[nc.Moment]]) maxima[ProductNameMap[nc.Moment]] = ProductMaximum;
                }

                // Time, azimuth, elevation, first-gate range and gate size all come from the first
                // file.
                DateTime time = NCFiles[0].Times[RayNumber];

                Ray r = new Ray(NCFiles[0].Azimuths[RayNumber],
                                NCFiles[0].Elevations[RayNumber],
                                time,
                                NCFiles[0].RangeToFirstGate,
                                NCFiles[0].GateSize[RayNumber],
                                RayProductData);

                r.SourceRay = RayNumber;
                r.RotationAngle = r.Azimuth;
                r.ActualTiltAngle = r.RawElevation;
                r.RadarLocation = new GlobalPosition(new GlobalCoordinates(NCFiles[0].Latitude, NCFiles[0].Longitude), (RadarInfo.AltitudeMSL + RadarInfo.AntennaHeightAGL));

                int ProductIndex = 0;
                // The Nyquist velocity and unambiguous range come from the first file whose moment
                // name contains "velocity", ignoring case, or from file 0 when none does.
                if (NCFiles.Where(x => x.Moment.ToLower().IndexOf("velocity") > -1).Count() > 0 ) ProductIndex = NCFiles.IndexOf(NCFiles.Where(x => x.Moment.ToLower().IndexOf("velocity") > -1).ToList()[0]);
                foreach(string p in Products)
                {
                    r.NyquistVelocity.Add(NCFiles[ProductIndex].NyquistVelocity);
                    r.UnambiguousRange.Add(NCFiles[ProductIndex].UnambiguousRange);
                }

                r.GateCount = MaxGates;
                r.MaxGates = MaxGates;

                AddRay(r);
            }

            RayTolerance = 1;       // For WDSSII radar networks

            // Standard QC runs only when the setting for this package format equals 1.
            RayQC QCLevel = RayQC.None;
            if (App.RayQC_Default_WDSSIIpkg == 1) QCLevel = RayQC.Standard;
            FinishImport(QCLevel);
        }

        /// <summary>
        /// Selects the FinishImport clean-up. None skips culling, Standard runs the static, sparse,
        /// off-angle and surplus culls, and DOW95 also runs the rotation repairs.
        /// </summary>
        private enum RayQC
        {
            None,
            Standard,
            DOW95       // Only for testing
        }

        public abstract int GetRotationDirection();

        public abstract void GetBeamAdjacency(out List<byte> NextAdjacency, out List<byte> PrevAdjacency);

        public abstract int GetRay(double Angle);

        public abstract int GetCloseRay(double Angle, double Tolerance);

        public abstract int GetClosestRay(double Angle);

        public abstract long GetTotalMemoryUsageBytes();

        public abstract long GetTextureMemoryUsageBytes();

        public abstract long GetGeometryMemoryUsageBytes();

        public abstract long GetDataMemoryUsageBytes();

        public abstract override void Dispose();

        public abstract override string GetDescription();

        public abstract BeamGeometry GeometryToTarget(double Azimuth, double Elevation, double Range);

        public abstract BeamGeometry GeometryFromTarget(double X, double Y);

        protected abstract GlobalCoordinates GeometryToRender(double Azimuth, double Elevation, double Range);

        /// <summary>
        /// Add a ray directly to the sweep
        /// </summary>
        public void AddRay(Ray r)
        {
            // Index comes from the running counter, so it counts every ray ever added to this
            // sweep.
            r.Index = RayIndex++;
            Rays.Add(r);
        }

        public void IndexRays()
        {
            // Sets each ray's Index to its current list position, so it matches the list after
            // sorting or culling.
            for (int rr = 0; rr < Rays.Count; rr++) Rays[rr].Index = rr;
        }

        public override int GetProductCode(string Product)
        {
            // Returns the product's position in Products, or -1 when the name is absent. This
            // position selects the matching moment on each ray.
            if (Products.Contains(Product)) return Products.IndexOf(Product);
            else return -1;
        }

        /// <summary>
        /// Recomputes the minimum and maximum value of each product across all rays
        /// </summary>
        public override void UpdateExtrema()
        {
            // Rebuilds the sweep-level extrema by product index, so each ray's Minima and Maxima
            // must follow the order of Products.
            Minima.Clear();
            Maxima.Clear();
            for (int ProductIdx = 0; ProductIdx < Products.Count; ProductIdx++)
            {
                float ProductMinimum = float.PositiveInfinity;
                float ProductMaximum = float.NegativeInfinity;
                for (int RayNum = 0; RayNum < Rays.Count; RayNum++)
                {
                    // Each ray's extrema are refreshed before being read, and this refresh runs
                    // again for every product.
                    Rays[RayNum].UpdateExtrema();
                    float RayMinimum = Rays[RayNum].Minima[ProductIdx];
                    float RayMaximum = Rays[RayNum].Maxima[ProductIdx];
                    // A ray value that is negative infinity or NaN is skipped. A product with no
                    // valid value keeps +∞ as its minimum and −∞ as its maximum.
                    if (!float.IsNegativeInfinity(RayMinimum) && !float.IsNaN(RayMinimum) && RayMinimum < ProductMinimum) ProductMinimum = RayMinimum;
                    if (!float.IsNegativeInfinity(RayMaximum) && !float.IsNaN(RayMaximum) && RayMaximum > ProductMaximum) ProductMaximum = RayMaximum;
                }
                Minima.Add(Products[ProductIdx], ProductMinimum);
                Maxima.Add(Products[ProductIdx], ProductMaximum);
            }
        }

        /// <summary>
        /// Finalizes the sweep for analysis and rendering. Executes a configurable level of Quality Control for this data source
        /// </summary>
        private void FinishImport(RayQC QCLevel)
        {
            // Multi-channel product names are registered before QC, using only the product names.
            PopulateRGB();      // standardized: no changes in len from DBZH, & same for all following

            // Order the rays by time.
            Rays = Rays.OrderBy(x => x.Time.Ticks).ToList();
            // Renumbering right after the time sort makes Index follow time order. It is not
            // repeated after the culls below.
            IndexRays();

            // Gives the culls below current median spacing, total rotation and fixed angle values.
            UpdateBeamStatistics();

            /* --> DOW Only < -- */

            if (QCLevel == RayQC.Standard || QCLevel == RayQC.DOW95)     // DOW
            {
                // Removes rays whose neighbourhood averages less than 0.05° of rotation per step.
                int CutCount = CullNonScanningRays(0.05);            // Detect and cull unused rays
                Program.Print(Color.Honeydew, "Sweep", "Static Radials: " + CutCount);

                // The tolerance is twice the median spacing. For example, 1° spacing removes end
                // rays facing a gap over 2°.
                int SparseCutCount = CullSparseRays(2 * MedianAngularSpacing);          // Checks to see rays bordering on gaps with angular spacing twice the median
                Program.Print(Color.Honeydew, "Sweep", "Sparse Rays: " + SparseCutCount);

                /* --> 1996-2012 DOW Only < -- */

                if (TotalRotation >= 360)                                   // 1. If the rotation is complete, straighten the fixed angle...
                {
                    // With a full rotation, end rays whose tilt differs from the median-based
                    // fixed angle by more than twice the beam width are removed.
                    int angleCutcount = CullNonFixedAngle(RadarInfo.BeamWidth * 2.0);
                    Program.Print(Color.Honeydew, "Sweep", "Off-Angle Rays: " + angleCutcount);
                }

                if (TotalRotation >= 360)                                   // 2. ...and then cull the obviously obfuscated rays
                {
                    // This second pass uses three standard deviations of the remaining tilt angles
                    // as its tolerance.
                    var st = Statistics.StdDev(Rays.Select(x => x.ActualTiltAngle));
                    int angleCutcount = CullNonFixedAngle(st * 3.0);
                    Program.Print(Color.Honeydew, "Sweep", "Off-Angle Rays: " + angleCutcount);
                }

                /* --> END 1996-2012 DOW Only < -- */

                int MaxRotationCutCount = 0;                                // Kill spare rays on a fixed angle standing by the beginning of the next rotation, which should be common. Sometimes there will be one or two ambiguous, duplicitous, or corrupted extra ray at the end or beginning of a rotation...
                // Removes trailing rays while the total rotation is at least 360. For example, a
                // total of 361.2 with 1.0° last steps drops two rays and stops at 359.2.
                while (TotalRotation >= 360)
                {
                    // The separation of the last two rays is subtracted before the last ray is
                    // removed, keeping TotalRotation in step with the list.
                    TotalRotation -= AngleMath.GetAzimuthalSeparation(Rays[Rays.Count() - 2].RotationAngle, Rays[Rays.Count() - 1].RotationAngle);
                    Rays.RemoveAt(Rays.Count() - 1);
                    MaxRotationCutCount++;
                }
                UpdateBeamStatistics();
                Program.Print(Color.Honeydew, "Sweep", "Excess Rays: " + MaxRotationCutCount);
            }

            /* DOW 95 only */

            if (QCLevel == RayQC.DOW95)
            {
                int RepairedRotationCount = RepairRayRotations();
                UpdateBeamStatistics();
                Program.Print(Color.Honeydew, "Sweep", "Repaired Rotations: " + RepairedRotationCount);

                RepairedRotationCount = RemoveUnorderedRotations();
                UpdateBeamStatistics();
                Program.Print(Color.Honeydew, "Sweep", "Irreparable Rotations: " + RepairedRotationCount);
            }

            // The tolerance is taken after QC, from the current median spacing and beam width.
            RayTolerance = (float)(MedianAngularSpacing + RadarInfo.BeamWidth) / 2;        // Since the radar never passes over it's own head, this should be plenty
            // The longest moment array on any remaining ray becomes the sweep gate count.
            GateCount = Rays.Select(x => x.Moments.Select(y => y.Length).Max()).Max();
            UpdateExtrema();

            // Calculate the median spacing between azimuthal radials
            List<double> spacings = new List<double>(Rays.Count);
            // Spacings are plain absolute differences of rotation angles between consecutive rays
            // in time order.
            for (int i = 1; i < Rays.Count; i++)
                spacings.Add(Math.Abs(Rays[i].RotationAngle - Rays[i - 1].RotationAngle));
            spacings.Sort();

            // The middle element of the sorted list is taken. With 5 spacings that is index 2.
            MedianAngularSpacing = spacings[spacings.Count / 2];

            /* Speedup field links */

            AngleDivisor = (float)(MedianAngularSpacing * 2);              // Breaking this into divisions to reduce the average search time for a ray
            // For example, a median spacing of 1° gives AngleDivisor 2 and (int)(180 + 0.5) + 1 =
            // 181 slots. A ray at 37.2° then goes to slot (int)(18.6 + 0.5) = 19, and a later ray
            // in the same slot replaces it.
            RayLookupTable = new int[(int)((360.0 / AngleDivisor) + 0.5) + 1];         // Divisions and null index (scans may not all be 360 degrees)

            // Initiate array for table
            for (int half = 0; half < RayLookupTable.Length; half++)
            {
                // A slot that no ray falls into stays -1, which marks an empty division.
                RayLookupTable[half] = -1;      // Default to -1
            }

            // Add index into rays for each divided angle
            for (int r = 0; r < Rays.Count(); r++)
                RayLookupTable[(int)(AngleMath.BoundAngle(Rays[r].RotationAngle) / AngleDivisor + 0.5)] = r;      // Adding 0.5 to serve as "round" estimator


            // The name is the start time, the fixed tilt to one decimal and the radar name joined
            // by underscores. A 0.5° tilt gives "…_0.5_<radar>".
            Name = GetStartTime().ToString("yyyyMMdd'_'HHmmss") + "_" + this.FixedTiltAngle.ToString("0.0") + "_" + this.RadarInfo.Name;
            // Labels are generated last, after the name and products are final.
            GenerateDescriptionLabel();
            UpdateProductLabels();
        }

        /// <summary>
        /// Cull the useless ray data from a nonscanning sweep. Return how many rays were removed. Replaces DOW Cull_SweepData_Null_Start/End
        /// </summary>
        /// <param name="Tolerance">Average separation between successive rays.</param>
        private int CullNonScanningRays(double Tolerance)
        {
            // Each ray gets the average wrap-aware step over a window of up to 4 neighbours on
            // each side. For example, ray 10 uses rays 6 to 13, which is 7 steps. With fewer than
            // three rays the window has no steps, Average throws, and the catch refreshes the
            // statistics and returns 0.
            try {
                int negation = 4;
                List<int> CutIndexes = new List<int>();                             // We will remove all indices found
                for (int i = 0; i < Rays.Count(); i++)                              // Look at all beams
                {
                    List<double> az_sep = new List<double>();                         // Keep track of the separation in azimuth between beams

                    int floor = i - negation;
                    int ceiling = i + negation;
                    if (floor < 0) floor = 0;
                    if (ceiling >= Rays.Count()) ceiling = Rays.Count() - 1;

                    // The loop stops at ceiling - 2, so the last step counted is between rays
                    // ceiling - 2 and ceiling - 1.
                    for (int offset = floor; offset < ceiling - 1; offset++)        // Add up the measured spacing between beams
                        az_sep.Add(AngleMath.GetAzimuthalSeparation(Rays[offset].RotationAngle, Rays[offset + 1].RotationAngle));

                    // All marked rays are collected first and removed afterwards, so each average
                    // uses the unculled list.
                    if (az_sep.Average() < Tolerance)                                 // If the average separation between beams is less than our tolerance
                    {
                        CutIndexes.Add(i);                                         // Remove it
                    }
                }

                for (int i = CutIndexes.Count() - 1; i >= 0; i--)                    // Backward iteration to prevent shifting out of place
                    Rays.RemoveAt(CutIndexes[i]);

                UpdateBeamStatistics();

                return CutIndexes.Count();
            } catch { UpdateBeamStatistics(); return 0;}
        }

        /// <summary>
        /// Culls rays bordering on empty spaces between angular indices
        /// </summary>
        private int CullSparseRays(double Tolerance)
        {
            // Drops rays from each end while the gap to their neighbour exceeds the tolerance,
            // subtracting each dropped gap from TotalRotation. At least two rays must remain
            // during each loop, since the first two and last two rays are read.
            int cuts = 0;

            double sep = AngleMath.GetAzimuthalSeparation(Rays[0].RotationAngle, Rays[1].RotationAngle);
            while (sep > Tolerance)         // Check the beginning of the sweep
            {
                Rays.RemoveAt(0);
                TotalRotation -= sep;       // ... including the angle
                sep = AngleMath.GetAzimuthalSeparation(Rays[0].RotationAngle, Rays[1].RotationAngle);
                cuts++;
            }

            // The statistics are reset after the leading trim, so the trailing trim subtracts from
            // a freshly summed TotalRotation.
            UpdateBeamStatistics();

            // The trailing check uses the last two rays. The result is not recomputed here, and
            // the next caller's UpdateBeamStatistics refreshes it.
            sep = AngleMath.GetAzimuthalSeparation(Rays[Rays.Count() - 1].RotationAngle, Rays[Rays.Count() - 2].RotationAngle);
            while (sep > Tolerance)         // Check the end of the sweep
            {
                Rays.RemoveAt(Rays.Count() - 1);
                TotalRotation -= sep;       // ... including the angle
                sep = AngleMath.GetAzimuthalSeparation(Rays[Rays.Count() - 1].RotationAngle, Rays[Rays.Count() - 2].RotationAngle);
                cuts++;
            }

            return cuts;
        }

        private int RepairRayRotations()
        {
            // Returns the sentinel -999, changing nothing, when the sweep starts after the year in
            // this guard.
            if (GetStartTime().Year > 1996) return -999;
            int Order = 1;  // 1 if clockwise, -1 if counter
            int Repcount = 0;

            // The direction test compares ray 0 with ray 10, or with the last ray in shorter
            // sweeps. A single-ray sweep compares ray 0 with itself, and an empty sweep returns 0
            // repairs.
            int Lastindex = Math.Min(10, Rays.Count() - 1);
            if (Lastindex == -1) return Repcount;
            if (AngleMath.GetClockwiseAzimuthalSeparation(Rays[0].RotationAngle, Rays[Lastindex].RotationAngle) > 180) Order = -1;      // We're clocking contiguous changes in the rotation over time, A -> B. the separation between an item in the tenth index from the next should always be small if our reading is correctly indicating the actual direction of rotation. Otherwise (A -> Index[Lastindex]) > 180
            if (Order == 1)
            {
                double arc = 0;
                for (int i = 0; i < Rays.Count() - 2; i++)                                                      // -Iteration over rotations for clockwise-direction antennas ----
                {
                    bool done = false;
                    int jump = 1;
                    // A step counts as good when its separation in the sweep direction is between
                    // 0.001 and 180. Otherwise the scan looks further ahead for the next good ray.
                    arc = AngleMath.GetClockwiseAzimuthalSeparation(Rays[i].RotationAngle, Rays[i + jump].RotationAngle);
                    // The lookahead stops before the last two rays. If no good ray is found, the
                    // arc stays out of range and nothing is imputed.
                    while ((arc > 180 || arc < 0.001) && i + jump < Rays.Count() - 2)                               // -Iteration over rotations for clockwise-direction antennas ----
                    {
                        done = true;
                        jump++;
                        arc = AngleMath.GetClockwiseAzimuthalSeparation(Rays[i].RotationAngle, Rays[i + jump].RotationAngle);
                    }

                    if (done)       // Then imputations
                    {
                        // The skipped rays are spread evenly over the arc to the next good ray.
                        // For example, from ray i at 10° with a good ray two steps on at an arc of
                        // 2, ray i+1 is set to 10 + 2 × 1 / 2 = 11°.
                        if (arc < 180 && arc > 0.001)
                        {
                            for (int mo = 1; mo < jump && i + mo < Rays.Count(); mo++)
                            {

                                float forcing = (float)AngleMath.BoundAngle(Rays[i].RotationAngle + arc * mo / jump);
                                Rays[i + mo].RotationAngle = forcing;
                                Repcount++;
                            }
                        }
                    }
                }
            }
            else if (Order == -1)
            {
                double arc = 0;
                for (int i = 0; i < Rays.Count() - 2; i++)                                                      // -Iteration over rotations for counterclockwise antennas ----
                {
                    bool done = false;
                    int jump = 1;
                    arc = AngleMath.GetCounterclockwiseAzimuthalSeparation(Rays[i].RotationAngle, Rays[i + jump].RotationAngle);
                    while ((arc > 180 || arc < 0.001) && i + jump < Rays.Count() - 2)                               // -Iteration over rotations for counterclockwise antennas ----
                    {
                        done = true;
                        jump++;
                        arc = AngleMath.GetCounterclockwiseAzimuthalSeparation(Rays[i].RotationAngle, Rays[i + jump].RotationAngle);
                    }

                    if (done)       // Then imputations
                    {
                        if (arc < 180 && arc > 0.001)
                        {
                            for (int mo = 1; mo < jump && i + mo < Rays.Count(); mo++)
                            {

                                // Counterclockwise sweeps subtract the arc fraction instead, so
                                // ray i+1 between 10° and 8° becomes 9°.
                                float forcing = (float)AngleMath.BoundAngle(Rays[i].RotationAngle - arc * mo / jump);
                                Rays[i + mo].RotationAngle = forcing;
                                Repcount++;
                            }
                        }
                    }
                }
            }

            UpdateBeamStatistics();

            return Repcount;
        }

        public int RemoveUnorderedRotations()
        {
            // Uses the same year guard and direction test as RepairRayRotations, but deletes each
            // following ray that is not a good step instead of interpolating it.
            if (GetStartTime().Year > 1996) return -999;
            int Order = 1;  // 1 if clockwise, -1 if counter
            int Repcount = 0;

            int Lastindex = Math.Min(10, Rays.Count - 1);
            if (Lastindex == -1) return Repcount;
            if (AngleMath.GetClockwiseAzimuthalSeparation(Rays[0].RotationAngle, Rays[Lastindex].RotationAngle) > 180) Order = -1;      // We're clocking contiguous changes in the rotation over time, A -> B. the separation between an item in the tenth index from the next should always be small if our reading is correctly indicating the actual direction of rotation. Otherwise (A -> Index[Lastindex]) > 180
            if (Order == 1)
            {
                double arc = 0;
                for (int i = 0; i < Rays.Count() - 1; i++)                                                      // -Iteration over rotations for clockwise-direction antennas ----
                {
                    arc = AngleMath.GetClockwiseAzimuthalSeparation(Rays[i].RotationAngle, Rays[i + 1].RotationAngle);
                    // Each deletion brings the next ray up to i + 1, and the check repeats until a
                    // good step is found or ray i is last.
                    while ((arc > 180 || arc < 0.001) && i + 1 < Rays.Count())                               // -Iteration over rotations for clockwise-direction antennas ----
                    {
                        Rays.RemoveAt(i + 1);
                        Repcount++;
                        if (i == Rays.Count() - 1) {  break; }     // This bounds the lower ends of the sweep
                        arc = AngleMath.GetClockwiseAzimuthalSeparation(Rays[i].RotationAngle, Rays[i + 1].RotationAngle);
                    }
                }
            }
            else if (Order == -1)
            {
                double arc = 0;
                for (int i = 0; i < Rays.Count() - 1; i++)                                                      // -Iteration over rotations for counterclockwise antennas ----
                {
                    arc = AngleMath.GetCounterclockwiseAzimuthalSeparation(Rays[i].RotationAngle, Rays[i + 1].RotationAngle);
                    while ((arc > 180 || arc < 0.001) && i + 1 < Rays.Count())                               // -Iteration over rotations for counterclockwise antennas ----
                    {
                        Rays.RemoveAt(i + 1);
                        Repcount++;
                        if (i == Rays.Count() - 1) { break; }
                        arc = AngleMath.GetCounterclockwiseAzimuthalSeparation(Rays[i].RotationAngle, Rays[i + 1].RotationAngle);
                    }
                }
            }

            UpdateBeamStatistics();

            return Repcount;
        }

        public int CullNonFixedAngle(double Tolerance)
        {
            int cuts = 0;
            // Trims only from the ends. Trailing rays are removed until the first ray within
            // tolerance of FixedTiltAngle, then leading rays the same way, so off-angle rays in
            // the middle stay.
            for (int i = Rays.Count() - 1; i >= 0; i--)
            {
                if (Math.Abs(Rays[i].ActualTiltAngle - FixedTiltAngle) > Tolerance)
                {
                    Rays.RemoveAt(i);
                    cuts++;
                }
                else break;
            }

            // Without an increment, i stays 0 while the first ray is removed, so each pass tests
            // the new first ray.
            for (int i = 0; i < Rays.Count(); )
            {
                if (Math.Abs(Rays[i].ActualTiltAngle - FixedTiltAngle) > Tolerance)
                {
                    Rays.RemoveAt(i);
                    cuts++;
                }
                else break;
            }

            // Because UpdateBeamStatistics updates FixedTiltAngle, the next call compares against
            // the median tilt of the trimmed list.
            UpdateBeamStatistics();

            return cuts;            
        }

        public void UpdateBeamStatistics()
        {
            // The array holds Count - 1 spacings. An empty Rays list makes its length negative and
            // throws.
            double[] azimuthal_spacing = new double[Rays.Count()-1];    // Last value is nonexistent so we just count to second to last item
            MedianAngularSpacing = double.NegativeInfinity;
            TotalRotation = double.NegativeInfinity;

            for (int i = 0; i < Rays.Count()-1; i++)                    // Add spacings in between rays, bounded by count starting at zero and exclusion of total rotational overage at end
                azimuthal_spacing[i] = (float)AngleMath.GetAzimuthalSeparation(Rays[i].RotationAngle, Rays[i + 1].RotationAngle);        // Azimuth_spacings = Separation
            // Spacings use the wrap-aware separation from AngleMath, unlike the plain differences
            // in FinishImport.
            MedianAngularSpacing = Statistics.Median(azimuthal_spacing);  // Median_Beam_Spacing = median_value of Azimuth_Spacings

            MedianActualAngle = Statistics.Median(from Ray x in Rays select x.ActualTiltAngle);

            // The fixed tilt angle is replaced by the median actual tilt on each refresh, and a
            // change over 0.5° is logged.
            UpdateFixedAngle(MedianActualAngle);

            // TotalRotation is the sum of all wrap-aware steps, which the QC loops compare with
            // 360.
            TotalRotation = azimuthal_spacing.Sum();                                                  
        }

        private void BoundGeography()
        {
            // A longitude between 180 and 360 is moved to the ±180 range. For example, 255 becomes
            // −105.
            if (RadarInfo.Longitude > 180 && RadarInfo.Longitude < 360) RadarInfo.Longitude -= 360;
            // Out-of-range coordinates are replaced with a built-in default location and altitude,
            // and Geolocated is cleared.
            if (RadarInfo.Latitude > 90 || RadarInfo.Latitude < -90 || RadarInfo.Longitude > 180 || RadarInfo.Longitude < -180)      // If geography is nonsense, set the default location and geoprocessing flags
            {
                RadarInfo.Latitude = 40.036896; RadarInfo.Longitude = -105.228476; RadarInfo.AltitudeMSL = 1613;
                Geolocated = false;
            }            
        }

        private void BoundMetadata()
        {
            // Altitudes below −500 m are taken as missing and set to 0, and beam widths under 0.1°
            // become 1°.
            if (RadarInfo.AltitudeMSL < -500) RadarInfo.AltitudeMSL = 0;
            if (RadarInfo.AntennaHeightAGL < -500) RadarInfo.AntennaHeightAGL = 0;
            if (RadarInfo.BeamWidth < 0.1) RadarInfo.BeamWidth = 1;
        }

        public void UpdateFixedAngle(double NewFixedTiltAngle)
        {
            // Only the log depends on the 0.5° threshold. The new angle is stored whatever the
            // difference.
            if (Math.Abs(FixedTiltAngle - NewFixedTiltAngle) > 0.5) Program.Print(Color.Honeydew, "Sweep", "Initial Repaired Fixed Angle: " + FixedTiltAngle.ToString("0.000"));
            FixedTiltAngle = NewFixedTiltAngle;
        }

        public static Sweep FromDORADE(DataSeries ds, DataFile df, bool Georeference, ref int CurrentOperation)
        {
            // The file is decompressed before parsing, since the DORADE reader reads from
            // DecompressedStream.
            df.CompleteDecompress();

            //  Check for a DORADE to add to the sweep.
            DORADESweep d = new DORADESweep(df.DecompressedStream);        // Read in a sweep

            // Only the first radar description block decides the scan mode and radar type. Its
            // coordinates are corrected in place below.
            RadarDescription rdb = d.RadarDescriptionBlocks[0];                                     // Get radar description block
            DORADEScanMode swpmode = rdb.ScanMode;                                                    // Temperamental mode determines many future admix qualifiers, so we save it here
            DORADERadarType radarType = rdb.Type;                                                        // Radar type also gets saved

            // A longitude between 180 and 360 is shifted down by 360, as in BoundGeography.
            if (rdb.Longitude > 180 && rdb.Longitude < 360) rdb.Longitude -= 360;
            // When the block's position is below the valid range, it is zeroed and then taken from
            // the first platform georeference block if that block has a latitude above −90.
            if (rdb.Latitude < -90 || rdb.Longitude < -180 )
            {
                rdb.Latitude = 0; rdb.Longitude = 0;
                if (d.PlatformGeoreferenceBlocks.Count > 0 && d.PlatformGeoreferenceBlocks[0].Latitude > -90) { rdb.Latitude = d.PlatformGeoreferenceBlocks[0].Latitude; rdb.Longitude = d.PlatformGeoreferenceBlocks[0].Longitude; }
            }

            // Negative radar types are treated as ground radars.
            if (radarType < 0) radarType = DORADERadarType.Ground;

            // Creation for the new sweep
            int examcode = 0;                                                                           // Did we find it? Should realistically be impossible to fail because the "default constructor" is sweep0 (which defaults to PPI)

            // Ground radars yield a georeferenced PPI for PPI or surveillance scans and an RHI for
            // RHI scans. Other ground modes, or Georeference being false, fall through to null.
            if (radarType == DORADERadarType.Ground)                                   // Ground-mounted radar on a (putatively) horizontal orientation
            {
                if (Georeference)
                {
                    // Coordinates above the valid range set examcode to -1, which skips building
                    // the ground sweep.
                    if (rdb.Latitude > 90 || rdb.Latitude < -90 || rdb.Longitude > 180 || rdb.Longitude < -180)      // If geography is nonsense, revert to profile defaults and wait for deployment update
                    {
                        examcode = -1;
                    }

                    if (examcode != -1)
                    {
                        if (swpmode == DORADEScanMode.PPI || swpmode == DORADEScanMode.Surveillance)
                        {
                            examcode = 1;
                            GeoreferencedPPI ppi = new GeoreferencedPPI(d, df);
                            ppi.FileInfo = df;
                            return ppi;
                        }
                        else if (swpmode == DORADEScanMode.RHI)
                        {
                            examcode = 1;
                            RHI ppi = new RHI(d, df);
                            ppi.FileInfo = df;
                            return ppi;
                        }
                    }
                }
                else                // Non-georeferenced sweep data is not handled here
                {
                }
            }
            else if (swpmode == DORADEScanMode.VerticalSweep && (radarType == DORADERadarType.AirborneAft || radarType == DORADERadarType.AirborneFore))               // And finally Airborne-mounted radar on a 45deg or 135 degree (NOAA p-3) vertical orientation
            {
                // Only a vertical sweep from a fore or aft airborne radar reaches this branch.
                AirborneVerticalSweep avsw = new AirborneVerticalSweep(d, df);
                avsw.FileInfo = df;
                return avsw;
            }

            // Every unhandled combination returns null, so callers must check the result.
            return null;
        }

        public void PopulateRGB()
        {
            // A multi-channel product name is added when all three of its component products are
            // present. The checks for CPSDC-W-DOW and CPSDC-DOW use the same three products, so
            // both names are added together.
            if (Products.Contains("DBZHC") && Products.Contains("RHOHV") && Products.Contains("ZDR")) { MultiChannelProducts.Add("CPSD-DOW"); } // Add this product to the catalogue if there is room on the shelf
            if (Products.Contains("DBZHCC") && Products.Contains("RHOHV") && Products.Contains("ZDRC")) { MultiChannelProducts.Add("CPSDC-W-DOW"); } // Add this product to the catalogue if there is room on the shelf
            if (Products.Contains("KDPC") && Products.Contains("RHOHV") && Products.Contains("ZDRC")) { MultiChannelProducts.Add("CPSDC-W2-DOW"); } // Add this product to the catalogue if there is room on the shelf
            if (Products.Contains("KDPC") && Products.Contains("DBZHCC") && Products.Contains("ZDRC")) { MultiChannelProducts.Add("CPSDC-W3-DOW"); } // Add this product to the catalogue if there is room on the shelf
            if (Products.Contains("DBZHCC") && Products.Contains("RHOHV") && Products.Contains("ZDRC")) { MultiChannelProducts.Add("CPSDC-DOW"); } // Add this product to the catalogue if there is room on the shelf
            if (Products.Contains("DBZHC") && Products.Contains("RHOHV") && Products.Contains("ZDRM")) { MultiChannelProducts.Add("CPSDM-DOW"); } // Add this product to the catalogue if there is room on the shelf
            if (Products.Contains("DBZ") && Products.Contains("RHOHV") && Products.Contains("ZDR")) { MultiChannelProducts.Add("CPSD-RaXP"); } 
            if (Products.Contains("DBZHC_F") && Products.Contains("RHOHV_F") && Products.Contains("ZDR_F")) { MultiChannelProducts.Add("CPSD-DOW-F"); }
            if (Products.Contains("DBZHCC") && Products.Contains("ZDRM") && Products.Contains("LDRHM")) { MultiChannelProducts.Add("RGB-XPDR"); }
            if (Products.Contains("DBZHCC") && Products.Contains("ZDRC") && Products.Contains("RHOHV")) { MultiChannelProducts.Add("RGB-CPSD"); }
            if (Products.Contains("DZ") && Products.Contains("DB_RHOHV") && Products.Contains("DB_ZDR")) { MultiChannelProducts.Add("CPSD-X"); }
        }

        /// <summary>
        /// Static constructor for continuations from CFRadial datasets.
        /// </summary>
        /// <param name="ds">The parent dataseries</param>
        /// <param name="df">The datafile to extract from</param>
        /// <param name="cfrad">Supplemental information that has been already extracted to a structure</param>
        /// <param name="Sweep">The sweep index to extract</param>
        /// <param name="Georeference">Whether to attempt georeferencing the sweep data</param>
        public static Sweep FromCFRadial(DataSeries ds, DataFile df, CFRadialVolume cfrad, int Sweep, bool Georeference, ref int CurrentOperation)
        {
            // The sweep type is the three characters starting six from the end of the file name.
            // For example, "…_PPI.nc" gives "PPI", and any result starting with lowercase "s"
            // becomes "SUR".
            string sweepType = new string(df.FileName.Skip(df.FileName.Length - 6).Take(3).ToArray());
            if (sweepType.StartsWith("s")) sweepType = "SUR";

            // Aircraft platforms become airborne vertical sweeps whatever the file name. Fixed
            // platforms use the file-name type, and other platforms or types return null.
            switch (cfrad.PlatformType)
            {
                case "aircraft_fore":
                case "aircraft_aft":
                    return new AirborneVerticalSweep(cfrad, df, Sweep);
                case "fixed":
                    switch (sweepType)
                    {
                        case "SUR":
                        case "PPI":
                            return new GeoreferencedPPI(cfrad, df, Sweep);
                        case "RHI":
                            return new RHI(cfrad, df, Sweep);
                    }
                    break;
                default:
                    break;
            }
            return null;
        }

        public static Sweep FromSigmetRAW(DataSeries ds, DataFile df, SigmetRAWFile RAW, int Sweep, bool Georeference, ref int CurrentOperation)
        {
            // Modes 1 and 4 build a georeferenced PPI and mode 7 an airborne vertical sweep. RHI,
            // manual, idle and unknown modes return null.
            switch (RAW.IngestHeader.TaskConfiguration.TaskScanInfo.AntennaScanMode)
            {
                case 1:                     // PPI
                case 4:
                    return new GeoreferencedPPI(RAW, df, Sweep);

                case 2:                     // RHI
                    break;

                case 7:                     // Vertical
                    return new AirborneVerticalSweep(RAW, df, Sweep);

                case 3:                     // Manual
                    break;

                case 5:                     // Idle
                    break;                    
            }

            return null;
        }

        public static Sweep FromUFVolume(DataSeries ds, DataFile df, UFVolume UF, int Sweep, bool Georeference, ref int CurrentOperation)
        {
            // Only sweep mode 1 of the volume's first ray is handled, building a georeferenced
            // PPI. Every other mode returns null.
            switch (UF.Rays[0].MandatoryHeader.SweepMode)
            {
                case 1:
                    return new GeoreferencedPPI(UF, df, Sweep);
            }

            return null;
        } 
    }
}
