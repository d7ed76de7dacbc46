/*
 * Measures distances between longitude/latitude points with the haversine formula. The coordinate
 * and point overloads all reduce to the four-number version, and the line length sums that
 * distance over consecutive vertices.
 */
using System;
using GeoAPI.Geometries;

namespace CalviNor.Utils
{
    /// <summary>Distances in metres between longitude/latitude positions (great circle on a 6371 km sphere).</summary>
    public static class GPSUtility
    {
        private const double EarthRadius = 6371000;

        public static double CalculateDistanceBetweenGPSCoordinates(double longitude1, double latitude1, double longitude2, double latitude2)
        {
            double lat1 = latitude1 * Math.PI / 180, lat2 = latitude2 * Math.PI / 180;
            double dLat = lat2 - lat1, dLon = (longitude2 - longitude1) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            // Rounding can push sqrt(a) just above 1, and Asin would then give NaN, so the value
            // is capped at 1. Example: (0, 0) to (0, 1) gives 2 · 6371000 · asin(sin 0.5°) ≈
            // 111195 m.
            return 2 * EarthRadius * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        public static double CalculateDistanceBetweenGPSCoordinates(Coordinate c1, Coordinate c2)
        {
            // X is taken as the longitude and Y as the latitude.
            return CalculateDistanceBetweenGPSCoordinates(c1.X, c1.Y, c2.X, c2.Y);
        }

        public static double CalculateDistanceBetweenGPSCoordinates(IPoint p1, IPoint p2)
        {
            return CalculateDistanceBetweenGPSCoordinates(p1.X, p1.Y, p2.X, p2.Y);
        }

        /// <summary>GPS distance for geographic coordinates, plane distance otherwise.</summary>
        public static double CalculateDistanceBetweenCoordinates(IPoint p1, IPoint p2, bool geographic)
        {
            // The plane distance is in the units of the coordinates, not necessarily metres.
            return geographic ? CalculateDistanceBetweenGPSCoordinates(p1, p2) : p1.Distance(p2);
        }

        /// <summary>Length in metres of a line of longitude/latitude vertices.</summary>
        public static double CalculateDistanceAlongGPSLine(ILineString line)
        {
            double distance = 0;
            Coordinate[] coordinates = line.Coordinates;
            // A line with fewer than two vertices has length 0.
            for (int i = 1; i < coordinates.Length; i++)
                distance += CalculateDistanceBetweenGPSCoordinates(coordinates[i - 1], coordinates[i]);
            return distance;
        }
    }
}
