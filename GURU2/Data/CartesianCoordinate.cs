using System;
using Gavaghan.Geodesy;
using GURU2.Utilities;

namespace GURU2.Data
{
    /// <summary>
    /// Earth-centred, earth-fixed coordinates (metres) on the WGS84 ellipsoid.
    /// </summary>
    public class CartesianCoordinate
    {
        public double X, Y, Z;

        public CartesianCoordinate(double X, double Y, double Z) { this.X = X; this.Y = Y; this.Z = Z; }

        /// <summary>Length of the vector, i.e. a distance when this is a difference.</summary>
        public double Range { get { return Math.Sqrt(X * X + Y * Y + Z * Z); } }

        public static CartesianCoordinate FromGlobalCoordinates(double Latitude, double Longitude, double Altitude)
        {
            double a = Ellipsoid.WGS84.SemiMajorAxis, f = Ellipsoid.WGS84.Flattening, e2 = f * (2 - f);
            double p = AngleMath.Radians(Latitude), l = AngleMath.Radians(Longitude);
            double N = a / Math.Sqrt(1 - e2 * Math.Sin(p) * Math.Sin(p));
            return new CartesianCoordinate((N + Altitude) * Math.Cos(p) * Math.Cos(l), (N + Altitude) * Math.Cos(p) * Math.Sin(l), (N * (1 - e2) + Altitude) * Math.Sin(p));
        }

        /// <summary>Latitude and longitude of the point (iterated to millimetres).</summary>
        public GlobalCoordinates ToGlobalCoordinates()
        {
            double a = Ellipsoid.WGS84.SemiMajorAxis, f = Ellipsoid.WGS84.Flattening, e2 = f * (2 - f);
            double p = Math.Sqrt(X * X + Y * Y), lat = Math.Atan2(Z, p * (1 - e2));
            for (int i = 0; i < 10; i++)
            {
                double N = a / Math.Sqrt(1 - e2 * Math.Sin(lat) * Math.Sin(lat));
                double h = p / Math.Cos(lat) - N;
                lat = Math.Atan2(Z, p * (1 - e2 * N / (N + h)));
            }
            return new GlobalCoordinates(AngleMath.Degrees(lat), AngleMath.Degrees(Math.Atan2(Y, X)));
        }

        /// <summary>The vector from this point to another.</summary>
        public CartesianCoordinate DistanceTo(CartesianCoordinate Other)
        {
            return new CartesianCoordinate(Other.X - X, Other.Y - Y, Other.Z - Z);
        }

        /// <summary>Moves the point by Scale times the vector.</summary>
        public void Offset(double[] Vector, double Scale)
        {
            X += Vector[0] * Scale; Y += Vector[1] * Scale; Z += Vector[2] * Scale;
        }

        public static CartesianCoordinate Modify(CartesianCoordinate c, double dX, double dY, double dZ)
        {
            return new CartesianCoordinate(c.X + dX, c.Y + dY, c.Z + dZ);
        }
    }
}
