using System;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Utilities
{
    /// <summary>
    /// Angle conversions and azimuth arithmetic in degrees, clockwise from north.
    /// </summary>
    public static class AngleMath
    {
        public static double Degrees(double Radians) { return Radians * 180.0 / Math.PI; }

        public static double Radians(double Degrees) { return Degrees * Math.PI / 180.0; }

        /// <summary>
        /// Brings an angle into [0, 360).
        /// </summary>
        public static double BoundAngle(double Angle)
        {
            Angle %= 360.0;
            return Angle < 0 ? Angle + 360.0 : Angle;
        }

        /// <summary>
        /// The circular mean (mean of unit vectors), so 350 and 10 average to 0. It is given in
        /// [0, 360) unless an input is negative (e.g. elevations), then in (-180, 180].
        /// </summary>
        public static double AverageAngles(IEnumerable<double> Angles)
        {
            double s = 0, c = 0;
            bool negative = false;
            foreach (double a in Angles)
            {
                s += Math.Sin(Radians(a));
                c += Math.Cos(Radians(a));
                negative |= a < 0;
            }
            double mean = Degrees(Math.Atan2(s, c));
            return negative ? mean : BoundAngle(mean);
        }

        public static float AverageAngles(IEnumerable<float> Angles) { return (float)AverageAngles(Angles.Select(x => (double)x)); }

        public static double AverageAngles(params double[] Angles) { return AverageAngles((IEnumerable<double>)Angles); }

        /// <summary>
        /// The smaller angle between two azimuths, in [0, 180].
        /// </summary>
        public static double GetAzimuthalSeparation(double A, double B)
        {
            double d = BoundAngle(B - A);
            return d > 180.0 ? 360.0 - d : d;
        }

        /// <summary>
        /// How far clockwise B lies from A, in [0, 360).
        /// </summary>
        public static double GetClockwiseAzimuthalSeparation(double A, double B) { return BoundAngle(B - A); }

        /// <summary>
        /// How far counterclockwise B lies from A, in [0, 360).
        /// </summary>
        public static double GetCounterclockwiseAzimuthalSeparation(double A, double B) { return BoundAngle(A - B); }

        /// <summary>
        /// B - A in (-180, 180]: positive when B is clockwise of A.
        /// </summary>
        public static double GetSignedAzimuthalSeparation(double A, double B)
        {
            double d = BoundAngle(B - A);
            return d > 180.0 ? d - 360.0 : d;
        }
    }
}
