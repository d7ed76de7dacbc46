/*
 * Converts between latitude and longitude and projected grid coordinates, one way per class, and
 * each class gives matching WKT for a .prj file. PlateCarree just swaps the order of the two
 * angles. AlbersSphere computes its cone constants once from its standard parallels and radius.
 * Its forward and inverse methods both depend on those constants.
 */
using System;

namespace GURU2.GIS.Projections {
    /// <summary>
    /// Equirectangular (latitude/longitude) grid: X is longitude and Y latitude, in degrees. As
    /// with the other non-Lambert projections, GetGeographicCoordinates returns {lat, lon}.
    /// </summary>
    public class PlateCarree : Projection {
        public override double[] GetProjectedCoordinates(double Latitude, double Longitude) {
            // X comes first, so longitude leads.
            return new double[] { Longitude, Latitude };
        }
        public override double[] GetGeographicCoordinates(double X, double Y) {
            return new double[] { Y, X };
        }
        public override string GetPRJ() {
            // WKT for WGS 84 geographic coordinates in degrees; the unit value is π/180.
            return "GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137.0,298.257223563]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]]";
        }
    }

    /// <summary>
    /// Albers equal-area conic on a sphere (Snyder's formulas). Projected coordinates are metres;
    /// GetGeographicCoordinates returns {lat, lon}.
    /// </summary>
    public class AlbersSphere : Projection {
        public double OriginLatitude, OriginLongitude, StandardParallel1, StandardParallel2, Radius;
        /// <summary>
        /// Derived in the constructor from the parallels and radius; later changes to the public
        /// fields leave them unchanged.
        /// </summary>
        double n, C, rho0;

        public AlbersSphere(double OriginLatitude, double OriginLongitude, double StandardParallel1, double StandardParallel2, double Radius) {
            this.OriginLatitude = OriginLatitude;
            this.OriginLongitude = OriginLongitude;
            this.StandardParallel1 = StandardParallel1;
            this.StandardParallel2 = StandardParallel2;
            this.Radius = Radius;
            double sp1 = StandardParallel1 * Math.PI / 180.0, sp2 = StandardParallel2 * Math.PI / 180.0;
            // The cone constant. Example: parallels 29.5 and 45.5 give (0.4924 + 0.7133) / 2 ≈
            // 0.603. The parallels must not mirror each other across the equator, as that makes n
            // zero and Rho divides by it.
            n = (Math.Sin(sp1) + Math.Sin(sp2)) / 2.0;
            C = Math.Cos(sp1) * Math.Cos(sp1) + 2 * n * Math.Sin(sp1);
            // Must come after n, C and Radius are set, since Rho reads all three.
            rho0 = Rho(OriginLatitude);
        }
        double Rho(double Latitude) {
            return Radius * Math.Sqrt(C - 2 * n * Math.Sin(Latitude * Math.PI / 180.0)) / n;
        }
        public override double[] GetProjectedCoordinates(double Latitude, double Longitude) {
            double rho = Rho(Latitude);
            // The longitude difference is scaled by n, so a full 360° spans only n × 360° of the
            // cone.
            double theta = n * (Longitude - OriginLongitude) * Math.PI / 180.0;
            // Y is measured from the origin latitude's arc, so the origin projects to (0, 0).
            return new double[] { rho * Math.Sin(theta), rho0 - rho * Math.Cos(theta) };
        }
        public override double[] GetGeographicCoordinates(double X, double Y) {
            double s = Math.Sign(n);
            // The sign of n keeps rho and theta right for cones that open south, where n is
            // negative.
            double rho = s * Math.Sqrt(X * X + (rho0 - Y) * (rho0 - Y));
            double theta = Math.Atan2(s * X, s * (rho0 - Y));
            // Inverts Rho: rho² n² / R² = C − 2n sin(lat), solved for sin(lat).
            double lat = Math.Asin((C - rho * rho * n * n / (Radius * Radius)) / (2 * n));
            return new double[] { lat * 180.0 / Math.PI, OriginLongitude + theta / n * 180.0 / Math.PI };
        }
        public override string GetPRJ() {
            // Invariant culture keeps a decimal point in the numbers whatever the user's locale.
            var ci = System.Globalization.CultureInfo.InvariantCulture;
            return string.Format(ci, "PROJCS[\"Albers_Sphere\",GEOGCS[\"GCS_Sphere\",DATUM[\"D_Sphere\",SPHEROID[\"Sphere\",{0},0.0]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]],PROJECTION[\"Albers\"],PARAMETER[\"False_Easting\",0.0],PARAMETER[\"False_Northing\",0.0],PARAMETER[\"Central_Meridian\",{1}],PARAMETER[\"Standard_Parallel_1\",{2}],PARAMETER[\"Standard_Parallel_2\",{3}],PARAMETER[\"Latitude_Of_Origin\",{4}],UNIT[\"Meter\",1.0]]",
                Radius, OriginLongitude, StandardParallel1, StandardParallel2, OriginLatitude);
        }
    }
}
