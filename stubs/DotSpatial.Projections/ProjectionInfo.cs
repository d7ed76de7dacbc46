// Stand-in for DotSpatial.Projections: a projection known by its proj4 string. The string is read
// into a ProjNET coordinate system (longlat, utm, tmerc and merc, on the ellipsoid it names), which
// does the coordinate work.
using System;
using System.Collections.Generic;
using System.Globalization;
using ProjNet.CoordinateSystems;

namespace DotSpatial.Projections
{
    public class ProjectionInfo
    {
        private readonly string proj4;

        internal CoordinateSystem CoordinateSystem { get; private set; }

        private ProjectionInfo(string proj4String)
        {
            proj4 = proj4String;
            CoordinateSystem = Transforms.Proj4.Create(proj4String);
        }

        public static ProjectionInfo FromProj4String(string proj4String)
        {
            return new ProjectionInfo(proj4String);
        }

        public string ToProj4String()
        {
            return proj4;
        }

        /// <summary>Whether the projection is geographic (longitude and latitude).</summary>
        public bool IsLatLon
        {
            get { return CoordinateSystem is GeographicCoordinateSystem; }
        }
    }
}

namespace DotSpatial.Projections.Transforms
{
    /// <summary>
    /// Reads a proj4 string into a ProjNET coordinate system (through WKT; merc is the spherical
    /// web mercator).
    /// </summary>
    internal static class Proj4
    {
        /// <summary>
        /// Only longlat and its aliases, utm, tmerc and merc are read, and any other projection
        /// throws NotSupportedException, unlike DotSpatial, which reads many more. Every merc
        /// string becomes the fixed spherical web mercator, whatever its parameters.
        /// </summary>
        internal static CoordinateSystem Create(string proj4String)
        {
            if (proj4String.Contains("+proj=merc")) return ProjectedCoordinateSystem.WebMercator;
            return new CoordinateSystemFactory().CreateFromWkt(ToWkt(proj4String));
        }

        static string ToWkt(string proj4String)
        {
            var p = new Dictionary<string, string>();
            foreach (string token in proj4String.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = token.TrimStart('+').Split('=');
                p[kv[0]] = kv.Length > 1 ? kv[1] : "";
            }
            Func<string, double, double> num = (key, d) => p.ContainsKey(key) ? double.Parse(p[key], CultureInfo.InvariantCulture) : d;

            double a = 6378137, invf = 298.257223563;
            string ellps;
            // Other ellipsoid names, +datum and +towgs84 are ignored, so the WGS84 axes are used
            // unless +a is given; DotSpatial knows many named ellipsoids and datums.
            if (p.TryGetValue("ellps", out ellps) && ellps == "intl") { a = 6378388; invf = 297; }
            if (p.ContainsKey("a"))
            {
                a = num("a", a);
                double b = num("b", a);
                invf = a == b ? 0 : a / (a - b);
            }
            string geogcs = string.Format(CultureInfo.InvariantCulture,
                "GEOGCS[\"GCS\",DATUM[\"D\",SPHEROID[\"S\",{0},{1}]],PRIMEM[\"Greenwich\",0],UNIT[\"Degree\",0.0174532925199433]]", a, invf);

            string proj = p.ContainsKey("proj") ? p["proj"] : "longlat";
            if (proj == "longlat" || proj == "latlong" || proj == "lonlat" || proj == "latlon") return geogcs;

                        double lat0 = num("lat_0", 0), lon0 = num("lon_0", 0), k = num("k", num("k_0", 1)), x0 = num("x_0", 0), y0 = num("y_0", 0);
            if (proj == "utm")
            {
                lon0 = num("zone", 0) * 6 - 183;
                k = 0.9996;
                x0 = 500000;
                y0 = p.ContainsKey("south") ? 10000000 : 0;
            }
            else if (proj != "tmerc")
                throw new NotSupportedException("Projection not supported: " + proj4String);

            return string.Format(CultureInfo.InvariantCulture,
                "PROJCS[\"P\",{0},PROJECTION[\"{1}\"],PARAMETER[\"latitude_of_origin\",{2}],PARAMETER[\"central_meridian\",{3}],PARAMETER[\"scale_factor\",{4}],PARAMETER[\"false_easting\",{5}],PARAMETER[\"false_northing\",{6}],UNIT[\"metre\",1]]",
                geogcs, "Transverse_Mercator", lat0, lon0, k, x0, y0);
        }
    }
}
