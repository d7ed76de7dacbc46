using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;

namespace GURU2.Utilities
{
    public static class Meteorology
    {
        /// <summary>
        /// Wind components (m/s, u east, v north) to { speed, bearing the air moves toward in degrees }.
        /// </summary>
        public static double[] UV2SD(double U, double V)
        {
            return new double[] { Math.Sqrt(U * U + V * V), AngleMath.BoundAngle(AngleMath.Degrees(Math.Atan2(U, V))) };
        }
    }

    public static class Memory
    {
        public static void Swap<T>(ref T A, ref T B)
        {
            T t = A; A = B; B = t;
        }
    }

    public static class Geometry
    {
        /// <summary>
        /// Even-odd test of a point against a closed polygon (the last vertex joins the first).
        /// </summary>
        public static bool IsPointInPolygon(Point[] Polygon, Point P)
        {
            bool inside = false;
            for (int i = 0, j = Polygon.Length - 1; i < Polygon.Length; j = i++)
                if ((Polygon[i].Y > P.Y) != (Polygon[j].Y > P.Y) && P.X < (Polygon[j].X - Polygon[i].X) * (P.Y - Polygon[i].Y) / (Polygon[j].Y - Polygon[i].Y) + Polygon[i].X)
                    inside = !inside;
            return inside;
        }
    }

    public static class CSVBuilder
    {
        /// <summary>
        /// Splits a line on the delimiter outside quotes; quotes are removed and a doubled quote
        /// inside quotes stands for one.
        /// </summary>
        public static string[] ParseDelimitedLine(string Line, char Quote, char Delimiter)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < Line.Length; i++)
            {
                char c = Line[i];
                if (c == Quote)
                {
                    if (quoted && i + 1 < Line.Length && Line[i + 1] == Quote) { field.Append(c); i++; }
                    else quoted = !quoted;
                }
                else if (c == Delimiter && !quoted) { fields.Add(field.ToString()); field.Clear(); }
                else field.Append(c);
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }
    }
}
