/*
 * Holds a three-coordinate point for the R-tree.
 */
namespace GURU2.GIS.RTree
{
    public class Point
    {
        private const int DIMENSIONS = 3;
        internal float[] coordinates;

        public Point(float x, float y, float z)
        {
            coordinates = new float[DIMENSIONS];
            coordinates[0] = x;
            coordinates[1] = y;
            coordinates[2] = z;
        }

        /// <summary>
        /// Returns the coordinate at that index, or null for index 3 and above.
        /// </summary>
        public float? get(int dimension)
        {
            if (coordinates.Length > dimension)
                return coordinates[dimension];
            return null;
        }
    }
}
