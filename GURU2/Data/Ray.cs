using System;
using System.Collections.Generic;

namespace GURU2.Data
{
    public class Ray
    {
        public int Index = -1;
        public double Azimuth = double.NegativeInfinity;
        public double Elevation = double.NegativeInfinity;
        public double RawElevation = double.NegativeInfinity;
        public double RotationAngle = double.NegativeInfinity;
        public double ActualTiltAngle = double.NegativeInfinity;
        public Gavaghan.Geodesy.GlobalPosition RadarLocation;
        public DateTime Time;
        public bool[] HasData;


        public List<float[]> Moments = new List<float[]>();
        public List<float> Minima = new List<float>();
        public List<float> Maxima = new List<float>();
        public List<float> NyquistVelocity = new List<float>();
        public List<float> UnambiguousRange = new List<float>();
        public double RangeToFirstGate = double.NegativeInfinity;
        public double GateSize = double.NegativeInfinity;

        public double LeftBound = double.NegativeInfinity;
        public double RightBound = double.NegativeInfinity;
        public double TopBound = double.NegativeInfinity;
        public double BottomBound = double.NegativeInfinity;
        public int GateCount = -1;
        public int GatesWithData = -1;
        public int MaxGates = -1;
        public int SourceRay = -1;

        /// <summary>
        /// Class constructor helper function for setting all basic parameters
        /// </summary>
        /// <param name="RayAzimuth">Ray Azimuth</param>
        /// <param name="RayElevation">Ray Elevation (Not corrected)</param>
        /// <param name="RayTime">RayTime</param>
        /// <param name="GateStart">Range from radar to first gat</param>
        /// <param name="GateSpacing">Space between adjacent gates</param>
        /// <param name="Data">List of data grids containing raw moment data</param>
        public Ray(double RayAzimuth, double RayElevation, DateTime RayTime, double GateStart, double GateSpacing, List<float[]> Data)
        {
            Time = RayTime;
            Azimuth = RayAzimuth;
            RawElevation = RayElevation;
            // Elevation is corrected from RawElevation, so code that changes elevation must keep
            // both fields in step (CorrectTypeY writes both).
            Elevation = CorrectElevation((float)RawElevation);
            RangeToFirstGate = GateStart;
            GateSize = GateSpacing;
            Moments = Data;
            // Gate count comes from the first grid only, so Data must hold at least one grid and
            // every grid needs at least that many entries, or the loop below reads past an array.
            GateCount = Moments[0].Length;
            GatesWithData = GateCount;

            HasData = new bool[GateCount];
            float[] M = Data[0];
            for (int i = 0; i < GateCount; i++)
            {
                for (int j = 0; j < Data.Count; j++)
                {
                    // Negative infinity marks a gate with no value; one finite value (or NaN) in
                    // any moment is enough to flag the gate as having data.
                    if (!float.IsNegativeInfinity(Data[j][i]))
                    {
                        HasData[i] = true;
                        break;
                    }
                }
            }
            // Extrema are built in the same order as Moments, so Minima[i] and Maxima[i] belong to
            // Moments[i].
            UpdateExtrema();
            while (Azimuth > 360) Azimuth -= 360;
        }

        /// <summary>
        /// Recalculates the minimum and maximum values of each moment grid
        /// </summary>
        public void UpdateExtrema()
        {
            Minima.Clear();
            Maxima.Clear();
            for (int i = 0; i < Moments.Count; i++)
            {
                float MX = float.NegativeInfinity;
                float MN = float.PositiveInfinity;
                float[] Moment = Moments[i];
                for (int j = 0; j < Moment.Length; j++)
                {
                    // NaN and negative infinity are skipped. A grid with no usable value keeps MN
                    // = +Infinity and MX = -Infinity, so callers must check for that before using
                    // the range.
                    if (!float.IsNaN(Moment[j]) && !float.IsNegativeInfinity(Moment[j]))
                    {
                        if (Moment[j] > MX) MX = Moment[j];
                        if (Moment[j] < MN) MN = Moment[j];
                    }
                }
                Minima.Add(MN);
                Maxima.Add(MX);
            }
        }

        /// <summary>
        /// Creates a copy of this ray
        /// </summary>
        /// <returns></returns>
        public Ray Clone()
        {
            List<float[]> NewData = new List<float[]>();
            foreach (float[] M in Moments)
            {
                float[] NewM = new float[M.Length];
                Array.ConstrainedCopy(M, 0, NewM, 0, M.Length);
                NewData.Add(NewM);
            }
            // The constructor recomputes Elevation, HasData, GatesWithData and the extrema from
            // the copied grids, so the copy gets fresh values rather than copied ones.
            Ray NewRay = new Ray(Azimuth, RawElevation, new DateTime(Time.Ticks), RangeToFirstGate, GateSize, NewData);
            // Walks NyquistVelocity and indexes UnambiguousRange with the same index, so
            // UnambiguousRange must be at least as long.
            for (int i = 0; i < NyquistVelocity.Count; i++)
            {
                NewRay.NyquistVelocity.Add(NyquistVelocity[i]);
                NewRay.UnambiguousRange.Add(UnambiguousRange[i]);
            }
            NewRay.RotationAngle = RotationAngle;
            // Index, ActualTiltAngle, RadarLocation and the four bounds are not copied and stay at
            // their defaults in the clone.
            NewRay.GateCount = GateCount;
            NewRay.MaxGates = MaxGates;
            NewRay.SourceRay = SourceRay;
            return NewRay;
        }

        /// <summary>
        /// Finds the index of the gate associated with a given range from the radar
        /// </summary>
        /// <param name="BeamRange">Range along the beam</param>
        /// <param name="Bound">Should the gate index values remain inside the valid range of the indexer?</param>
        /// <returns></returns>
        public int GetGateIndex(float BeamRange, bool Bound = true)
        {
            // Gate i covers the range from its centre minus half a gate to its centre plus half a
            // gate. Example: first gate at 150, size 100, range 420 gives offset 420 - 100 = 320,
            // so gate 3 (centre 450).
            double offsetRange = BeamRange - (RangeToFirstGate - GateSize / 2);
            // The int cast truncates toward zero, so offsets between -GateSize and 0 also give 0;
            // the offsetRange < 0 test below catches those.
            int IR = (int)((offsetRange) / GateSize);
            // MaxGates is -1 until set, so with Bound every range returns -1 until then. With
            // Bound false the raw index is returned and may be out of range.
            if ((offsetRange < 0 || IR < 0 || IR >= MaxGates) & Bound) 
                return -1;
            else return IR;
        }

        /// <summary>
        /// Returns whether or not a ray has any data at a given gate index (for any moment)
        /// </summary>
        /// <param name="GateIndex"></param>
        /// <returns></returns>
        public bool GateHasValues(int GateIndex)
        {
            int N = 0;
            for (int i = 0; i < Moments.Count; i++)
            {
                // GateIndex is not checked, so it must lie inside every grid.
                if (!float.IsNegativeInfinity(Moments[i][GateIndex])) N++;
            }
            return N > 0;
        }

        /// <summary>
        /// Returns the value of a moment at a given gate index
        /// </summary>
        /// <param name="Moment">Index of moment grid</param>
        /// <param name="GateIndex">Gate index</param>
        /// <returns></returns>
        public float GetValue(int Moment, int GateIndex)
        {
            int tGateIndex = GateIndex;
            // Uses MaxGates rather than GateCount, so indexes are only read once MaxGates is set,
            // and Moment is not range-checked.
            if (tGateIndex > -1 && tGateIndex < MaxGates)
            {
                return Moments[Moment][tGateIndex];
            }
            else return float.NegativeInfinity;
        }

        /// <summary>
        /// Gets the value of a moment at a certain range along this beam
        /// </summary>
        /// <param name="Moment">The moment index, 0 - velocity, 1 - reflectivity, 2 - spectrum width</param>
        /// <param name="BeamRange">The range along the beam, in meters</param>
        /// <returns></returns>
        public float GetValue(int Moment, float BeamRange) { int N = GetGateIndex(BeamRange); return GetValue(Moment, N); }

        /// <summary>
        /// Sets the value of a moment at a given gate index
        /// </summary>
        /// <param name="Moment">Index of moment grid</param>
        /// <param name="GateIndex">Gate index</param>
        /// <param name="Value">Value to set</param>
        public void SetValue(int Moment, int GateIndex, float Value) { int N = GateIndex; if (Moment > -1 && Moment < Moments.Count && N > -1) { Moments[Moment][N] = Value; }
        }

        /// <summary>
        /// Gets the distance from the radar of a given gate index
        /// </summary>
        /// <param name="gate">Gate index</param>
        /// <returns></returns>
        public double GetGateRange(int gate) { return RangeToFirstGate + GateSize * gate; }

        /// <summary>
        /// Removes the 'bending' from beam elevation due to refraction of radio beam in low-pressure, low-temperature air
        /// </summary>
        /// <param name="Elevation">Raw angle of elevation</param>
        /// <param name="BeamWidth">Width of the beam in degrees</param>
        /// <returns></returns>
        public static float CorrectElevation(float Elevation, float BeamWidth = 1)
        {
            double BW = 0;
            double EL = 0;
            double CorrectedEL = double.NegativeInfinity;

            // Angles below minus one beam width are returned unchanged, and a non-positive width
            // gives negative infinity.
            if (Elevation < BeamWidth * -1) return Elevation;
            if (BeamWidth <= 0) { return float.NegativeInfinity; }
            EL = Utilities.AngleMath.Radians(Elevation);
            // BW is the reciprocal of the beam width in radians, scaled by 2 times the square root
            // of ln 2. A 1 degree beam gives about 95.4.
            BW = (float)Math.Abs(2 * Math.Sqrt(Math.Log(2)) / Utilities.AngleMath.Radians(BeamWidth));

            if (EL <= 0 || EL >= Math.PI)
            {
                // Angles at or above pi are shifted down by 2 pi so they are handled as negative
                // angles.
                if (EL >= Math.PI) { EL -= 2 * (float)Math.PI; }
                CorrectedEL = Utilities.AngleMath.Degrees(EL + 1 / (Math.Sqrt(Math.PI) * BW * (Math.Exp(BW * BW * EL * EL)) * Utilities.Statistics.erf(Math.Abs(BW * EL))));
            }
            else
            {
                CorrectedEL = Utilities.AngleMath.Degrees(EL + 1 / (Math.Sqrt(Math.PI) * BW * (Math.Exp(BW * BW * EL * EL)) * (2 - Utilities.Statistics.erf(Math.Abs(BW * EL)))));
            }
            // If the formula yields NaN, for example when exp overflows at larger angles, the raw
            // elevation is returned.
            if (double.IsNaN(CorrectedEL)) return Elevation;
            else return (float)CorrectedEL;
        }

        /// <summary>
        /// Rebases Azimuth and Elevation angles from an antenna having been cocked or leveled
        /// </summary>
        /// <param name="Pitch">Aircraft pitch</param>
        /// <param name="Roll">Aircraft roll</param>
        /// <param name="Heading">Aircraft heading</param>
        public void CorrectTypeY(double Pitch, double Roll, double Heading)
        {
            // The rotation angle is turned into a math-convention angle from 90 degrees. A11 to
            // A13 form the beam's unit vector in the antenna frame and are the same as the terms
            // expanded in Y1 to Y3.
            double A = Utilities.AngleMath.Radians(90 - RotationAngle);
            double B = Utilities.AngleMath.Radians(ActualTiltAngle);

            double P = Utilities.AngleMath.Radians(Pitch);
            double R = Utilities.AngleMath.Radians(Roll);

            double C = Math.Sin(A);
            double D = Math.Cos(A);
            double E = Math.Sin(B);
            double F = Math.Cos(B);

            double A11 = C * F;
            double A12 = E;
            double A13 = D * F;

            double G = Math.Cos(R);
            double H = Math.Sin(R);
            double I = Math.Cos(P);
            double J = Math.Sin(P);


            // Rows A2, A3 and A4 rotate that vector by roll and pitch into level axes.
            double A21 = G;
            double A22 = 0;
            double A23 = H;

            double A31 = J * H;
            double A32 = I;
            double A33 = -1 * J * G;

            double A41 = -1 * I * H;
            double A42 = J;
            double A43 = I * G;

            double Y1 = A21 * C * F + A22 * E + A23 * D * F;
            double Y2 = A31 * C * F + A32 * E + A33 * D * F;
            double Y3 = A41 * C * F + A42 * E + A43 * D * F;

            // Atan2 of Y1 and Y2 covers the full circle, so the quadrant is kept
            // before the heading is added.
            double NewAz = Utilities.AngleMath.Degrees(Math.Atan2(Y1, Y2));
            double AdjustedAzimuth = Utilities.AngleMath.BoundAngle(NewAz + Heading);

            // Y3 is the vertical part of a unit vector, so Asin gives the elevation above the
            // level plane.
            double NewEl = Utilities.AngleMath.Degrees(Math.Asin(Y3));

            Azimuth = AdjustedAzimuth;
            Elevation = NewEl;
            // RawElevation is overwritten too, so a later Clone keeps the attitude-corrected angle
            // but runs it through refraction correction.
            RawElevation = NewEl;
        }

        /// <summary>
        /// Rtrieves the estimated memory usage (in bytes) of this ray
        /// </summary>
        /// <returns></returns>
        public long GetMemoryUsageBytes()
        {
            long temp = 0;
            // Only measuring the space allocated by moment lists, other properties are considered negligible
            foreach (float[] M in Moments) temp += (M.Length * 4);
            return temp;
        }
    }
}
