using System;
using Gavaghan.Geodesy;
using GURU2.Utilities;

namespace GURU2.GIS
{
    /// <summary>
    /// The pointing of a radar beam (degrees).
    /// </summary>
    public class BeamInfo
    {
        public double Azimuth;
        public double Elevation;
    }

    /// <summary>
    /// Radar beam propagation over the earth with standard refraction: the beam is straight over an
    /// earth of 4/3 the local radius. Heights are in metres above sea level (ASL) or above the radar
    /// (ARL); ranges are metres.
    /// </summary>
    public class BeamGeometry
    {
        const double RefractionFactor = 4.0 / 3.0;

        public double EmitterAngle;
        public double EmitterAzimuth;
        /// <summary>Slant range along the beam.</summary>
        public double BeamRange;
        public double BeamHeightASL;
        public double BeamHeightARL;
        /// <summary>Elevation of the beam relative to the local horizontal at the target.</summary>
        public double EffectiveAngle;
        /// <summary>Distance along the ground from the radar to the point below the target.</summary>
        public double TangentialRange;
        public double InitialEarthRadius;
        public double FinalEarthRadius;
        public GlobalCoordinates FinalPosition;

        /// <summary>
        /// Geocentric radius of the WGS84 ellipsoid at a latitude.
        /// </summary>
        public static double EarthRadius(double Latitude)
        {
            double a = Ellipsoid.WGS84.SemiMajorAxis, b = Ellipsoid.WGS84.SemiMinorAxis;
            double c = Math.Cos(AngleMath.Radians(Latitude)), s = Math.Sin(AngleMath.Radians(Latitude));
            return Math.Sqrt((Math.Pow(a * a * c, 2) + Math.Pow(b * b * s, 2)) / (Math.Pow(a * c, 2) + Math.Pow(b * s, 2)));
        }

        static BeamGeometry Build(GlobalCoordinates Radar, double Altitude, double Azimuth, double Elevation, double Range, double Ground)
        {
            BeamGeometry g = new BeamGeometry { EmitterAngle = Elevation, EmitterAzimuth = Azimuth, BeamRange = Range, TangentialRange = Ground };
            g.InitialEarthRadius = EarthRadius(Radar.Latitude.Degrees);
            double R = g.InitialEarthRadius * RefractionFactor;
            g.BeamHeightARL = Math.Sqrt(Range * Range + R * R + 2 * Range * R * Math.Sin(AngleMath.Radians(Elevation))) - R;
            g.BeamHeightASL = g.BeamHeightARL + Altitude;
            g.EffectiveAngle = Elevation + AngleMath.Degrees(Ground / R);
            g.FinalPosition = new GeodeticCalculator().CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, Radar, Azimuth, Ground);
            g.FinalEarthRadius = EarthRadius(g.FinalPosition.Latitude.Degrees);
            return g;
        }

        /// <summary>
        /// The beam from a radar at Altitude, pointed along Azimuth and Elevation, out to slant Range.
        /// </summary>
        public static BeamGeometry ToTarget(GlobalCoordinates Radar, double Altitude, double Azimuth, double Elevation, double Range)
        {
            return Build(Radar, Altitude, Azimuth, Elevation, Range, GetTangentialRange(Radar, Altitude, Azimuth, Elevation, Range));
        }

        /// <summary>
        /// The beam that reaches TargetAltitude (ASL) above the target point.
        /// </summary>
        public static BeamGeometry FromTarget(GlobalCoordinates Radar, GlobalCoordinates Target, double Altitude, double TargetAltitude)
        {
            GeodeticCurve curve = new GeodeticCalculator().CalculateGeodeticCurve(Ellipsoid.WGS84, Radar, Target);
            double R = EarthRadius(Radar.Latitude.Degrees) * RefractionFactor, phi = curve.EllipsoidalDistance / R, T = R + TargetAltitude - Altitude;
            double range = Math.Sqrt(R * R + T * T - 2 * R * T * Math.Cos(phi));
            double elevation = AngleMath.Degrees(Math.Atan2(T * Math.Cos(phi) - R, T * Math.Sin(phi)));
            return Build(Radar, Altitude, curve.Azimuth.Degrees, elevation, range, curve.EllipsoidalDistance);
        }

        /// <summary>
        /// The beam at a given elevation, out to where it passes over the target point.
        /// </summary>
        public static BeamGeometry FromSweepTarget(GlobalCoordinates Radar, GlobalCoordinates Target, double Altitude, double Elevation)
        {
            GeodeticCurve curve = new GeodeticCalculator().CalculateGeodeticCurve(Ellipsoid.WGS84, Radar, Target);
            double R = EarthRadius(Radar.Latitude.Degrees) * RefractionFactor, phi = curve.EllipsoidalDistance / R;
            double range = R * Math.Sin(phi) / Math.Cos(AngleMath.Radians(Elevation) + phi);
            return Build(Radar, Altitude, curve.Azimuth.Degrees, Elevation, range, curve.EllipsoidalDistance);
        }

        /// <summary>
        /// Ground distance covered by the beam out to slant Range.
        /// </summary>
        public static double GetTangentialRange(GlobalCoordinates Radar, double Altitude, double Azimuth, double Elevation, double Range)
        {
            double R = EarthRadius(Radar.Latitude.Degrees) * RefractionFactor, e = AngleMath.Radians(Elevation);
            double h = Math.Sqrt(Range * Range + R * R + 2 * Range * R * Math.Sin(e)) - R;
            return R * Math.Asin(Range * Math.Cos(e) / (R + h));
        }

        public static GlobalCoordinates GetFinalPosition(GlobalCoordinates Radar, double Altitude, double Azimuth, double Elevation, double Range)
        {
            return new GeodeticCalculator().CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, Radar, Azimuth, GetTangentialRange(Radar, Altitude, Azimuth, Elevation, Range));
        }

        public static GlobalCoordinates GetFinalPosition(GlobalCoordinates Radar, double Altitude, BeamInfo Beam, double Range)
        {
            return GetFinalPosition(Radar, Altitude, Beam.Azimuth, Beam.Elevation, Range);
        }
    }

    /// <summary>
    /// Great-circle calculations on a sphere.
    /// </summary>
    public static class Haversine
    {
        const double EarthRadius = 6371000.0;

        /// <summary>
        /// Initial bearing from point 1 to point 2, in [0, 360).
        /// </summary>
        public static double GetGreatCircleAzimuth(double Latitude1, double Longitude1, double Latitude2, double Longitude2)
        {
            double p1 = AngleMath.Radians(Latitude1), p2 = AngleMath.Radians(Latitude2), dl = AngleMath.Radians(Longitude2 - Longitude1);
            return AngleMath.BoundAngle(AngleMath.Degrees(Math.Atan2(Math.Sin(dl) * Math.Cos(p2), Math.Cos(p1) * Math.Sin(p2) - Math.Sin(p1) * Math.Cos(p2) * Math.Cos(dl))));
        }

        /// <summary>
        /// Great-circle distance between the points, measured at Altitude above the sphere.
        /// </summary>
        public static double GetTangentialRange(double Latitude1, double Longitude1, double Latitude2, double Longitude2, double Altitude)
        {
            double p1 = AngleMath.Radians(Latitude1), p2 = AngleMath.Radians(Latitude2);
            double dp = p2 - p1, dl = AngleMath.Radians(Longitude2 - Longitude1);
            double a = Math.Sin(dp / 2) * Math.Sin(dp / 2) + Math.Cos(p1) * Math.Cos(p2) * Math.Sin(dl / 2) * Math.Sin(dl / 2);
            return (EarthRadius + Altitude) * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }
}
