// Stand-in for DotSpatial.Projections: the known coordinate systems the code names, as proj4 strings.
using System;

namespace DotSpatial.Projections
{
    public static class KnownCoordinateSystems
    {
        public static class Geographic
        {
            public static class World
            {
                public static readonly ProjectionInfo WGS1984 = ProjectionInfo.FromProj4String("+proj=longlat +ellps=WGS84 +datum=WGS84 +no_defs");
            }
        }

        public static class Projected
        {
            public static class World
            {
                public static readonly ProjectionInfo WebMercator = ProjectionInfo.FromProj4String("+proj=merc +a=6378137 +b=6378137 +lat_ts=0.0 +lon_0=0.0 +x_0=0.0 +y_0=0 +k=1.0 +units=m +nadgrids=@null +no_defs");
            }

            /// <summary>
            /// DotSpatial also gives each zone a named field such as WGS1984UTMZone29N; this stub
            /// has none and builds each zone from the number in its name.
            /// </summary>
            public static class UtmWgs1984
            {
                /// <summary>
                /// The zone by name, for example "WGS1984UTMZone29N"; null for another name.
                /// </summary>
                public static ProjectionInfo GetProjection(string name)
                {
                    const string prefix = "WGS1984UTMZone";
                    int zone;
                    if (!name.StartsWith(prefix) || !int.TryParse(name.Substring(prefix.Length, name.Length - prefix.Length - 1), out zone) || zone < 1 || zone > 60)
                        return null;
                    return ProjectionInfo.FromProj4String("+proj=utm +zone=" + zone + (name.EndsWith("S") ? " +south" : "") + " +ellps=WGS84 +datum=WGS84 +units=m +no_defs");
                }
            }
        }
    }
}
