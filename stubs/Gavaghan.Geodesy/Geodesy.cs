// Stand-in for Gavaghan.Geodesy: angles, coordinates, the WGS84 ellipsoid, and Vincenty's inverse
// (distance and azimuth between two points) and direct (point at a distance and azimuth) solutions.
using System;

namespace Gavaghan.Geodesy
{
    public struct Angle
    {
        public Angle(double degrees) { Degrees = degrees; }
        public double Degrees { get; private set; }
        public double Radians { get { return Degrees * Math.PI / 180.0; } }
        public static implicit operator Angle(double degrees) { return new Angle(degrees); }
        public override string ToString() { return Degrees.ToString(); }
    }

    public class Ellipsoid
    {
        public Ellipsoid(double semiMajorAxis, double inverseFlattening)
        {
            SemiMajorAxis = semiMajorAxis;
            Flattening = 1.0 / inverseFlattening;
            SemiMinorAxis = semiMajorAxis * (1.0 - Flattening);
        }
        public double SemiMajorAxis { get; private set; }
        public double SemiMinorAxis { get; private set; }
        public double Flattening { get; private set; }
        public static readonly Ellipsoid WGS84 = new Ellipsoid(6378137.0, 298.257223563);
    }

    public struct GlobalCoordinates
    {
        /// <summary>
        /// Latitude and longitude are stored as given, here and in the setters. Gavaghan.Geodesy's
        /// GlobalCoordinates brings them into range (latitude -90 to 90, longitude -180 to 180), so
        /// a longitude of 190 stays 190 here rather than becoming -170.
        /// </summary>
        public GlobalCoordinates(Angle latitude, Angle longitude) { Latitude = latitude; Longitude = longitude; }
        public Angle Latitude { get; set; }
        public Angle Longitude { get; set; }
        public override string ToString() { return Latitude + ", " + Longitude; }
    }

    public struct GlobalPosition
    {
        public GlobalPosition(GlobalCoordinates coordinates, double elevation) { Coordinates = coordinates; Elevation = elevation; }
        public GlobalCoordinates Coordinates { get; set; }
        public double Elevation { get; set; }
        public Angle Latitude { get { return Coordinates.Latitude; } }
        public Angle Longitude { get { return Coordinates.Longitude; } }
    }

    public struct GeodeticCurve
    {
        public GeodeticCurve(double ellipsoidalDistance, Angle azimuth, Angle reverseAzimuth)
        {
            EllipsoidalDistance = ellipsoidalDistance; Azimuth = azimuth; ReverseAzimuth = reverseAzimuth;
        }
        /// <summary>Metres along the ellipsoid.</summary>
        public double EllipsoidalDistance { get; private set; }
        /// <summary>Initial bearing from the start, clockwise from north.</summary>
        public Angle Azimuth { get; private set; }
        /// <summary>Bearing from the end back to the start.</summary>
        public Angle ReverseAzimuth { get; private set; }
    }

    public class GeodeticCalculator
    {
        const double Rad = Math.PI / 180.0;

        static double Norm360(double deg) { deg %= 360.0; return deg < 0 ? deg + 360.0 : deg; }

        /// <summary>Vincenty's inverse solution: distance and azimuths between two points.</summary>
        public GeodeticCurve CalculateGeodeticCurve(Ellipsoid ellipsoid, GlobalCoordinates start, GlobalCoordinates end)
        {
            double a = ellipsoid.SemiMajorAxis, b = ellipsoid.SemiMinorAxis, f = ellipsoid.Flattening;
            double L = (end.Longitude.Degrees - start.Longitude.Degrees) * Rad;
            double U1 = Math.Atan((1 - f) * Math.Tan(start.Latitude.Radians));
            double U2 = Math.Atan((1 - f) * Math.Tan(end.Latitude.Radians));
            double sinU1 = Math.Sin(U1), cosU1 = Math.Cos(U1), sinU2 = Math.Sin(U2), cosU2 = Math.Cos(U2);
            double lambda = L, lambdaP, sinSigma = 0, cosSigma = 0, sigma = 0, cosSqAlpha = 0, cos2SigmaM = 0, sinLambda, cosLambda;
            int iter = 0;
            do
            {
                sinLambda = Math.Sin(lambda); cosLambda = Math.Cos(lambda);
                sinSigma = Math.Sqrt((cosU2 * sinLambda) * (cosU2 * sinLambda) + (cosU1 * sinU2 - sinU1 * cosU2 * cosLambda) * (cosU1 * sinU2 - sinU1 * cosU2 * cosLambda));
                if (sinSigma == 0) return new GeodeticCurve(0, 0, 0);
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                double sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                cosSqAlpha = 1 - sinAlpha * sinAlpha;
                cos2SigmaM = cosSqAlpha != 0 ? cosSigma - 2 * sinU1 * sinU2 / cosSqAlpha : 0;
                double C = f / 16 * cosSqAlpha * (4 + f * (4 - 3 * cosSqAlpha));
                lambdaP = lambda;
                lambda = L + (1 - C) * f * sinAlpha * (sigma + C * sinSigma * (cos2SigmaM + C * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
            } while (Math.Abs(lambda - lambdaP) > 1e-12 && ++iter < 200);

            double uSq = cosSqAlpha * (a * a - b * b) / (b * b);
            double A = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double B = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
            double deltaSigma = B * sinSigma * (cos2SigmaM + B / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM) - B / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
            double s = b * A * (sigma - deltaSigma);
            double az1 = Math.Atan2(cosU2 * Math.Sin(lambda), cosU1 * sinU2 - sinU1 * cosU2 * Math.Cos(lambda));
            double az2 = Math.Atan2(cosU1 * Math.Sin(lambda), -sinU1 * cosU2 + cosU1 * sinU2 * Math.Cos(lambda));
            return new GeodeticCurve(s, Norm360(az1 / Rad), Norm360(az2 / Rad + 180.0));
        }

        /// <summary>Vincenty's direct solution: the point reached from start along a bearing for a distance in metres.</summary>
        public GlobalCoordinates CalculateEndingGlobalCoordinates(Ellipsoid ellipsoid, GlobalCoordinates start, Angle startBearing, double distance)
        {
            Angle endBearing;
            return CalculateEndingGlobalCoordinates(ellipsoid, start, startBearing, distance, out endBearing);
        }

        public GlobalCoordinates CalculateEndingGlobalCoordinates(Ellipsoid ellipsoid, GlobalCoordinates start, Angle startBearing, double distance, out Angle endBearing)
        {
            double a = ellipsoid.SemiMajorAxis, b = ellipsoid.SemiMinorAxis, f = ellipsoid.Flattening;
            double alpha1 = startBearing.Radians, sinAlpha1 = Math.Sin(alpha1), cosAlpha1 = Math.Cos(alpha1);
            double tanU1 = (1 - f) * Math.Tan(start.Latitude.Radians), cosU1 = 1 / Math.Sqrt(1 + tanU1 * tanU1), sinU1 = tanU1 * cosU1;
            double sigma1 = Math.Atan2(tanU1, cosAlpha1);
            double sinAlpha = cosU1 * sinAlpha1, cosSqAlpha = 1 - sinAlpha * sinAlpha;
            double uSq = cosSqAlpha * (a * a - b * b) / (b * b);
            double A = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double B = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
            double sigma = distance / (b * A), sigmaP, sinSigma, cosSigma, cos2SigmaM;
            int iter = 0;
            do
            {
                cos2SigmaM = Math.Cos(2 * sigma1 + sigma);
                sinSigma = Math.Sin(sigma); cosSigma = Math.Cos(sigma);
                double deltaSigma = B * sinSigma * (cos2SigmaM + B / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM) - B / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
                sigmaP = sigma;
                sigma = distance / (b * A) + deltaSigma;
            } while (Math.Abs(sigma - sigmaP) > 1e-12 && ++iter < 200);
            sinSigma = Math.Sin(sigma); cosSigma = Math.Cos(sigma); cos2SigmaM = Math.Cos(2 * sigma1 + sigma);
            double tmp = sinU1 * sinSigma - cosU1 * cosSigma * cosAlpha1;
            double lat2 = Math.Atan2(sinU1 * cosSigma + cosU1 * sinSigma * cosAlpha1, (1 - f) * Math.Sqrt(sinAlpha * sinAlpha + tmp * tmp));
            double lambda = Math.Atan2(sinSigma * sinAlpha1, cosU1 * cosSigma - sinU1 * sinSigma * cosAlpha1);
            double C = f / 16 * cosSqAlpha * (4 + f * (4 - 3 * cosSqAlpha));
            double L = lambda - (1 - C) * f * sinAlpha * (sigma + C * sinSigma * (cos2SigmaM + C * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
            double lon2 = start.Longitude.Degrees + L / Rad;
            lon2 = (lon2 + 540.0) % 360.0 - 180.0;
            endBearing = Norm360(Math.Atan2(sinAlpha, -tmp) / Rad);
            return new GlobalCoordinates(lat2 / Rad, lon2);
        }
    }
}
