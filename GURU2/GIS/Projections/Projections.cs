/*
 * Converts between latitude/longitude and planar coordinates for three projections that share one
 * abstract base, and builds WKT projection text of the kind used in .prj files. Each subclass
 * precomputes radian values and projection constants in its constructor, so the per-point methods
 * only evaluate formulas. Lambert is a one-parallel conformal conic on a sphere, and
 * TransverseMercator uses ellipsoid power series with a 0.9996 scale factor.
 * GeostationarySatellite turns scan angles into latitude and longitude by intersecting a view ray
 * with an ellipsoid. Angles come in as degrees, except for the geostationary inverse, whose inputs
 * are radians.
 */
using System;
using GURU.Core;
using GURU2.Utilities;
namespace GURU2.GIS.Projections {
    /// <summary>
    /// Implementations return two-element arrays, and the order of the pair differs by subclass, so
    /// callers must check each one.
    /// </summary>
    public abstract class Projection {
        public abstract double[] GetProjectedCoordinates(double Latitude,double Longitude);
        public abstract double[] GetGeographicCoordinates(double X, double Y);
        public abstract string GetPRJ();

    }
    public class GeostationarySatellite : Projection {
        /// <summary>
        /// NegativeInfinity marks a field the constructor has not set; the constructor assigns four
        /// fields from its arguments and derives LongitudeOriginRad.
        /// </summary>
        public double LongitudeOrigin = double.NegativeInfinity;
        public double SemiMajorAxis = double.NegativeInfinity;
        public double SemiMinorAxis = double.NegativeInfinity;
        public double LongitudeOriginRad = double.NegativeInfinity;
        public double SineLongitudeOrigin = double.NegativeInfinity;
        public double Radius = double.NegativeInfinity;
        public GeostationarySatellite(double inLongitudeOrigin, double inRadius, double inSemiMajorAxis, double inSemiMinorAxis) {
            LongitudeOrigin = inLongitudeOrigin;
            Radius = inRadius;
            SemiMajorAxis = inSemiMajorAxis;
            SemiMinorAxis = inSemiMinorAxis;
            LongitudeOriginRad = AngleMath.Radians(LongitudeOrigin);
        }
        public override double[] GetProjectedCoordinates(double Lat, double Long) {
            double return_x = 0;
            double return_y = 0;

            return new double[] { return_x, return_y };
        }
        /// <summary>
        /// The view ray from a satellite at distance H from Earth's centre is intersected with an
        /// ellipsoid of radii inrad and outrad by solving A*D^2 + B*D + C = 0 for the distance D.
        /// The minus root is the nearer intersection, on the side facing the satellite. When the
        /// ray misses, the discriminant is negative and Math.Sqrt returns NaN, which flows into
        /// both outputs.
        /// </summary>
        public override double[] GetGeographicCoordinates(double X, double Y) {
            double inrad = 6378137;
            double outrad = 6356752.31414;
            double flatten = 298.257222096;
            double geoh = 35786023;
            //X is lon
            //Y is lat
            double cosX = Math.Cos(X);
            double cosY = Math.Cos(Y);
            double sinX = Math.Sin(X);
            double sinY = Math.Sin(Y);
            // Distance from the satellite to Earth's centre, since geoh is measured from the
            // equatorial surface.
            double H = geoh + inrad;

            double A = sinX * sinX + cosX * cosX * (cosY * cosY + inrad * inrad / (outrad * outrad) * sinY * sinY);
            double B = (-2 * H * cosX * cosY);
            double C = H * H - inrad * inrad;
            double D = (-B - Math.Sqrt(B * B - 4 * A * C)) / (2 * A);

            // Intersection point in satellite-centred axes: Sx runs along the line to Earth's
            // centre, Sy follows the X scan direction and Sz the Y scan direction.
            double Sx = D * cosX * cosY;
            double Sy = -D * sinX;
            double Sz = D * cosX * sinY;

            // H - Sx is the point's distance along that axis measured from Earth's centre, so the
            // arctangent is the longitude offset from the sub-satellite meridian, in degrees.
            double lon = LongitudeOrigin - AngleMath.Degrees(Math.Atan(Sy / (H - Sx)));
            // The squared ratio of the radii turns the geocentric angle atan(Sz / horizontal
            // distance) into geodetic latitude.
            double tang = inrad * inrad / (outrad * outrad);
            double SxSx = (H - Sx) * (H - Sx);
            double SySy = Sy * Sy;
            double powerX = (Math.Sqrt(SxSx + SySy));
            double lat = AngleMath.Degrees(Math.Atan(tang * (Sz / powerX)));
            // Returned as {latitude, longitude} in degrees.
            return new double[]{lat,lon};
        }
        /// <summary>
        /// X and Y are scan angles in radians, as GetGeographicCoordinates takes them: the linear
        /// unit is the satellite's height of 35786023 m, so the height is 1 of it. Option 1 sweeps
        /// the x axis, as the Sx, Sy, Sz above do.
        /// </summary>
        public override string GetPRJ() {
            string fin = "PROJCS[\"GURU2_Geostationary_Satellite\",GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137.0,298.257223563]],PRIMEM[ \"Greenwich\", 0.0 ],UNIT[ \"Degree\", 0.0174532925199433 ]],PROJECTION[ \"Geostationary_Satellite\" ],PARAMETER[ \"False_Easting\", 0.0 ],PARAMETER[ \"False_Northing\", 0.0 ],PARAMETER[ \"Longitude_Of_Center\", \\CENTRAL_MERIDIAN\\ ],PARAMETER[ \"Height\", 1.0 ],PARAMETER[ \"Option\", 1.0 ],UNIT[ \"Scan_Angle_Radian\", 35786023.0 ]]";
            // Invariant culture keeps a dot decimal separator, e.g. -75.2 is never written as
            // -75,2 under a comma locale.
            fin = fin.Replace("\\CENTRAL_MERIDIAN\\", LongitudeOrigin.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return fin;
        }
    }
    /// <summary>
    /// StandardParallel1 and SP1 are set to NegativeInfinity and are read by no formula here.
    /// </summary>
    public class Lambert : Projection {
        public double ReferenceLatitude;
        public double ReferenceLongitude;
        public double StandardParallel0;
        public double StandardParallel1;
        public double RLat; //reference lat in RAD
        public double RLon; //reference lon in RAD
        public double SP0; // standard parallel 0 in RAD
        public double SP1; // standard parallel 1 in RAD
        public double p0;
        public double F;
        public double n;

        /// <summary>
        /// Order matters: the parallel is clamped before SP0 is computed, n depends on SP0, F on n,
        /// and GetRho needs both for p0.
        /// </summary>
        public Lambert(double ReferenceLatitude, double ReferenceLongitude, double StandardParallel) {
            this.ReferenceLatitude = ReferenceLatitude;
            this.ReferenceLongitude = ReferenceLongitude;
            this.StandardParallel0 = StandardParallel;
            this.StandardParallel1 = double.NegativeInfinity;

            // Moves parallels within 2.5 degrees of the equator out to plus or minus 2.5, e.g. 1.0
            // becomes 2.5 and -0.3 becomes -2.5, keeping n = sin(SP0) away from zero where F
            // divides by it. Exactly 0 passes unchanged.
            if (this.StandardParallel0 > -2.5 && this.StandardParallel0 < 0) this.StandardParallel0 = -2.5;
            if (this.StandardParallel0 < 2.5 && this.StandardParallel0 > 0) this.StandardParallel0 = 2.5;
            RLat = AngleMath.Radians(ReferenceLatitude);
            RLon = AngleMath.Radians(ReferenceLongitude);
            SP0 = AngleMath.Radians(StandardParallel0);
            SP1 = double.NegativeInfinity;

            n = Math.Sin(SP0);
            F = Math.Cos(SP0) * Math.Pow(Math.Tan((Math.PI / 4) + (0.5 * SP0)), n) / n;
            // Rho at the reference latitude: y is measured from this arc, so the reference point
            // maps to (0, 0).
            p0 = GetRho(RLat);
        }
        /// <summary>
        /// Takes degrees and returns {x, y} in metres relative to the reference point; a latitude
        /// that makes rho NaN throws from GetRho.
        /// </summary>
        public override double[] GetProjectedCoordinates(double Latitude, double Longitude) {
            double lat = AngleMath.Radians(Latitude);
            double lon = AngleMath.Radians(Longitude);
            double p = GetRho(lat);
            double x = p * Math.Sin(n * (lon - RLon));
            double y = p0 - (p * Math.Cos(n * (lon - RLon)));

            return new double[] { x, y };
        }
        /// <summary>
        /// Inverts GetProjectedCoordinates: rho is the distance from the cone apex at (0, p0),
        /// signed like n, and latitude solves tan(pi/4 + lat/2) = (R*F/rho)^(1/n). Returns
        /// {longitude, latitude} in degrees, the reverse of the other two inverses.
        /// </summary>
        public override double[] GetGeographicCoordinates(double X, double Y) {
            double R = 6371000;
            double qy = p0 - Y;
            double p = Math.Sqrt(X * X + qy * qy);
            if (n < 0) p *= -1;
            double o = Math.Atan(X / qy);
            double Latitude = 2 * Math.Atan(Math.Pow(R * F / p, 1.0 / n)) - (Math.PI / 2);
            double Longitude = o / n + RLon;

            Latitude = AngleMath.Degrees(Latitude);
            Longitude = AngleMath.Degrees(Longitude);

            return new double[] { Longitude, Latitude };
        }
        public override string GetPRJ() {
            return "";
        }

        /// <summary>
        /// Radius of the latitude circle for an angle in radians, R*F / tan(pi/4 + ang/2)^n. A NaN
        /// result, e.g. a negative tangent raised to a fractional n, throws instead of being
        /// returned.
        /// </summary>
        public double GetRho(double ang) {
            double ret = (6371000.0 * F) / Math.Pow(Math.Tan(Math.PI / 4.0 + 0.5 * ang), n);
            if (double.IsNaN(ret)) throw new Exception();
            return ret;
        }
    }
    /// <summary>
    /// No false easting or northing is applied, so x is signed metres from the central meridian and
    /// y is metres from the equator.
    /// </summary>
    public class TransverseMercator : Projection {
        public double LongitudeOrigin = double.NegativeInfinity;
        public double SemiMajorAxis = double.NegativeInfinity;
        public double SemiMinorAxis = double.NegativeInfinity;
        public double Eccentricity2 = double.NegativeInfinity;
        public double LongitudeOriginRad = double.NegativeInfinity;
        public double SineLongitudeOrigin = double.NegativeInfinity;
        public TransverseMercator(double inLongitudeOrigin,double inSemiMajorAxis, double inSemiMinorAxis) {
            LongitudeOrigin = inLongitudeOrigin;
            SemiMajorAxis = inSemiMajorAxis;
            SemiMinorAxis = inSemiMinorAxis;
            // First eccentricity squared, (a^2 - b^2) / a^2; e.g. a = 2 and b = 1 give 0.75.
            Eccentricity2 = ((SemiMajorAxis * SemiMajorAxis) - (SemiMinorAxis * SemiMinorAxis)) / (SemiMajorAxis * SemiMajorAxis);
            LongitudeOriginRad = AngleMath.Radians(LongitudeOrigin);
        }
        /// <summary>
        /// n is the second eccentricity squared, nu the prime-vertical radius, psi tan^2(lat),
        /// psiPower2 n*cos^2(lat), A the longitude offset scaled by cos(lat), and MView the
        /// meridian arc length from the equator. Returns {x, y}.
        /// </summary>
        public override double[] GetProjectedCoordinates(double Lat, double Long) {
            double a=SemiMajorAxis;
            double esquared=Eccentricity2;
            double k=0.9996;
            double n,nu,psi,psiPower2,A;
            double MView;

            double latrad = AngleMath.Radians(Lat);
            double lonrad = AngleMath.Radians(Long);

            n=esquared/(1-esquared);
            nu=a/Math.Sqrt(1-esquared*Math.Sin(latrad)*Math.Sin(latrad));
            psi=Math.Tan(latrad)*Math.Tan(latrad);
            psiPower2=n*Math.Cos(latrad)*Math.Cos(latrad);
            A=Math.Cos(latrad)*(lonrad-AngleMath.Radians(LongitudeOrigin));
            MView=a*((1-esquared/4-3*esquared*esquared/64-5*esquared*esquared*esquared/256)*latrad-(3*esquared/8+3*esquared*esquared/32+45*esquared*esquared*esquared/1024)*Math.Sin(2*latrad)+(15*esquared*esquared/256+45*esquared*esquared*esquared/1024)*Math.Sin(4*latrad)-(35*esquared*esquared*esquared/3072)*Math.Sin(6*latrad));

            //X
            double X1 = k*nu*(A+(1-psi+psiPower2)*A*A*A/6+(5-18*psi+psi*psi+72*psiPower2-58*n)*A*A*A*A*A/120);
            //Y
            double Y1 = k*(MView+nu*Math.Tan(latrad)*(A*A/2+(5-psi+9*psiPower2+4*psiPower2*psiPower2)*A*A*A*A/24+(61-58*psi+psi*psi+600*psiPower2-330*n)*A*A*A*A*A*A/720));


            double X = X1;
            double Y = Y1;
            

            return new double[]{X,Y};
        }
        /// <summary>
        /// The meridian arc Y/k gives the rectifying latitude MuView, which the e1 series turns
        /// into the footpoint latitude Lat. The corrections are then evaluated at Lat with W =
        /// X/(nu*k). Returns {latitude, longitude} in degrees.
        /// </summary>
        public override double[] GetGeographicCoordinates(double X, double Y) {
            double k=0.9996;
            double a=SemiMajorAxis;
            double esquared=Eccentricity2;
            double n, nu, psi, psiPower2, psiPower4;
            double psinlat, psisqn1minuslat2;
            double OLon=LongitudeOrigin;

            double e1 = (1 - Math.Sqrt(1 - esquared)) / (1 + Math.Sqrt(1 - esquared));
            n = esquared / (1 - esquared);
            double MView = Y / k;
            double MuView = MView / (a * (1 - esquared / 4 - (3 * esquared * esquared / 64) - (5 * esquared * esquared * esquared / 256)));
            double Lat = MuView + ((3 * e1 / 2 - 27 * e1 * e1 * e1 / 32) * Math.Sin(2 * MuView)) + ((21 * e1 * e1 / 16 - 55 * e1 * e1 * e1 * e1 / 32) * Math.Sin(4 * MuView)) + ((151 * e1 * e1 * e1 / 96) * Math.Sin(6 * MuView));

            double GeoLat = AngleMath.Degrees(Lat);
            nu = a / Math.Sqrt(1 - esquared * Math.Sin(Lat) * Math.Sin(Lat));

            psi = Math.Tan(Lat) * Math.Tan(Lat);
            psiPower2 = n * Math.Cos(Lat) * Math.Cos(Lat);
            psiPower4 = psiPower2 * psiPower2;

            psinlat = esquared * Math.Sin(Lat) * Math.Sin(Lat);
            // Meridional radius of curvature at the footpoint latitude.
            psisqn1minuslat2 = a * (1 - esquared) / (Math.Pow(1 - psinlat, (3.0 / 2.0)));
            double W = (X) / (nu * k);
            //Lat Computation
            double latF = Lat-(nu*Math.Tan(Lat)/psisqn1minuslat2)*(W*W/2 - (5 + 3*psi + 10*psiPower2 - 4*psiPower4 - 9*n) * W*W*W*W
                        / 24 + (61 + 90*psi + 298*psiPower2 + 45*psi*psi - 252*n - 3*psiPower4) * W*W*W*W*W*W/720);
            latF = AngleMath.Degrees(latF);
            //Long Computation
            double lonF = (W - (1 + 2 * psi + psiPower2) * W * W * W / (6) + (5 - 2 * psiPower2 + 28 * psi - 3 * psiPower4
                        + 8 * n + 24 * psi * psi) * W * W * W * W * W / 120) / Math.Cos(Lat);
            lonF = OLon+AngleMath.Degrees(lonF);

            return new double[]{latF,lonF};

        }
        /// <summary>
        /// Only the central meridian is filled in. The scale factor and zero false origin match the
        /// conversion methods, but the spheroid is fixed text and does not read SemiMajorAxis or
        /// SemiMinorAxis.
        /// </summary>
        public override string GetPRJ() {
            string fin = "PROJCS[\"GURU2_Transverse_Mercator\",GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137.0,298.257223563]],PRIMEM[ \"Greenwich\", 0.0 ],UNIT[ \"Degree\", 0.0174532925199433 ]],PROJECTION[ \"Transverse_Mercator\" ],PARAMETER[ \"False_Easting\", 0.0 ],PARAMETER[ \"False_Northing\", 0.0 ],PARAMETER[ \"Central_Meridian\", \\CENTRAL_MERIDIAN\\ ],PARAMETER[ \"Scale_Factor\", 0.9996 ],PARAMETER[ \"Latitude_Of_Origin\", 0.0 ],UNIT[ \"Meter\", 1.0 ]]";
            fin = fin.Replace("\\CENTRAL_MERIDIAN\\", LongitudeOrigin.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return fin;
        }
    }
}
