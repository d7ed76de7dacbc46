using System.Collections.Generic;
using System.Linq;
using GeoAPI.Geometries;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// The cells of a terrain depression, its lowest (centre) cell and the cell it spills through.
    /// Each new depression gets the next ID, starting at 1.
    /// </summary>
    public class DTMDepression
    {
        private static int lastID;
        private readonly IList<GridDataPoint> depressionPoints = new List<GridDataPoint>();

        public int ID { get; private set; }
        public GridDataPoint CenterPoint { get; set; }
        public GridDataPoint ExitPoint { get; set; }
        public bool ExitsToOutside { get; set; }
        public bool Isolated { get; set; }

        public DTMDepression()
        {
            ID = System.Threading.Interlocked.Increment(ref lastID);
        }

        public void AddDepressionPoint(GridDataPoint point)
        {
            depressionPoints.Add(point);
        }

        public IList<GridDataPoint> GetDepressionPoints()
        {
            return depressionPoints;
        }

        public int NumberPoints
        {
            get { return depressionPoints.Count; }
        }

        /// <summary>
        /// The union of the depression's cells.
        /// </summary>
        public IGeometry DepressionArea
        {
            get { return depressionPoints.Select(p => (IGeometry)p.Polygon).Aggregate((a, b) => a.Union(b)); }
        }
    }
}
