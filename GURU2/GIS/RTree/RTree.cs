using System.Collections.Generic;
using System.Linq;
using GURU2.GIS.RTree;

namespace GURU2.GIS.RTree
{
    /// <summary>
    /// An axis-aligned box given by two opposite corners (x1, y1, x2, y2, z1, z2).
    /// </summary>
    public class Rectangle
    {
        internal readonly float[] Min, Max;

        public Rectangle(float x1, float y1, float x2, float y2, float z1, float z2)
        {
            Min = new[] { System.Math.Min(x1, x2), System.Math.Min(y1, y2), System.Math.Min(z1, z2) };
            Max = new[] { System.Math.Max(x1, x2), System.Math.Max(y1, y2), System.Math.Max(z1, z2) };
        }

        /// <summary>True when the boxes overlap or touch.</summary>
        public bool Intersects(Rectangle r)
        {
            for (int i = 0; i < 3; i++)
                if (Max[i] < r.Min[i] || r.Max[i] < Min[i]) return false;
            return true;
        }
    }
}

namespace GURU2.GIS
{
    /// <summary>
    /// A spatial index of items by bounding box. Items are kept in insertion order, and a query
    /// returns the items whose boxes intersect it, in that order.
    /// </summary>
    public class RTree<T>
    {
        readonly List<KeyValuePair<Rectangle, T>> Entries = new List<KeyValuePair<Rectangle, T>>();

        public void Add(Rectangle r, T item)
        {
            Entries.Add(new KeyValuePair<Rectangle, T>(r, item));
        }

        public List<T> Intersects(Rectangle r)
        {
            return Entries.Where(x => x.Key.Intersects(r)).Select(x => x.Value).ToList();
        }
    }
}
