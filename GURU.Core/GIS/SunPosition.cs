/*
 * Computes the sun's azimuth and elevation for a UTC time and a latitude and longitude in degrees.
 * It takes Julian centuries since the J2000 epoch and derives the sun's ecliptic longitude,
 * declination and the equation of time from them. It then turns clock time into a solar hour angle
 * and solves the spherical triangle for zenith and azimuth.
 */
using System;

namespace GURU.Core.GIS
{
    /// <summary>
    /// The sun's place in the sky, from the NOAA solar position equations (accurate to about 0.1 degree).
    /// </summary>
    public static class SunPosition
    {
        /// <summary>
        /// Returns { azimuth clockwise from north, elevation }, in degrees, for a UTC time and a place.
        /// </summary>
        public static double[] CalculateSunPosition(DateTime dt, double Latitude, double Longitude)
        {
            const double rad = Math.PI / 180.0;
            // Julian centuries from 2000-01-01 12:00; dt.Kind is ignored, so the caller must pass
            // UTC. Example: 2000-01-01 18:00 gives 0.25 / 36525 ≈ 6.8e-6.
            double jc = ((dt - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays) / 36525.0;
            // The % keeps the sign, so dates before 2000 can give a negative mean longitude; only
            // its sines and cosines are used later, so that is harmless.
            double l0 = (280.46646 + jc * (36000.76983 + jc * 0.0003032)) % 360.0;
            double m = 357.52911 + jc * (35999.05029 - 0.0001537 * jc);
            double e = 0.016708634 - jc * (0.000042037 + 0.0000001267 * jc);
            double c = Math.Sin(m * rad) * (1.914602 - jc * (0.004817 + 0.000014 * jc)) + Math.Sin(2 * m * rad) * (0.019993 - 0.000101 * jc) + Math.Sin(3 * m * rad) * 0.000289;
            double omega = 125.04 - 1934.136 * jc;
            // Apparent longitude: the true longitude (l0 + c) corrected for aberration and for
            // nutation through omega.
            double lambda = l0 + c - 0.00569 - 0.00478 * Math.Sin(omega * rad);
            double eps = 23.0 + (26.0 + (21.448 - jc * (46.815 + jc * (0.00059 - jc * 0.001813))) / 60.0) / 60.0 + 0.00256 * Math.Cos(omega * rad);
            double decl = Math.Asin(Math.Sin(eps * rad) * Math.Sin(lambda * rad));
            double y = Math.Tan(eps * rad / 2) * Math.Tan(eps * rad / 2);
            // The bracket is in radians; 4 / rad turns it into degrees and then into minutes of
            // time at 4 minutes per degree.
            double eqTime = 4 / rad * (y * Math.Sin(2 * l0 * rad) - 2 * e * Math.Sin(m * rad) + 4 * e * y * Math.Sin(m * rad) * Math.Cos(2 * l0 * rad) - 0.5 * y * y * Math.Sin(4 * l0 * rad) - 1.25 * e * e * Math.Sin(2 * m * rad));
            // Minutes past UTC midnight moved to local solar time; east longitudes are positive
            // and add 4 minutes per degree.
            double trueSolarMinutes = dt.TimeOfDay.TotalMinutes + eqTime + 4 * Longitude;
            // Solar noon (720 minutes) gives an hour angle of 0; each 4 minutes adds one degree,
            // afternoon positive.
            double hourAngle = trueSolarMinutes / 4.0 - 180.0;
            double lat = Latitude * rad, ha = hourAngle * rad;
            double zenith = Math.Acos(Math.Sin(lat) * Math.Sin(decl) + Math.Cos(lat) * Math.Cos(decl) * Math.Cos(ha));
            // Atan2 measures from south, so adding 180 turns it clockwise from north; the result
            // lies in 0..360, and the % folds 360 to 0.
            double azimuth = Math.Atan2(Math.Sin(ha), Math.Cos(ha) * Math.Sin(lat) - Math.Tan(decl) * Math.Cos(lat)) / rad + 180.0;
            // Elevation is 90 minus the zenith angle, with no correction for refraction.
            return new double[] { azimuth % 360.0, 90.0 - zenith / rad };
        }
    }
}
