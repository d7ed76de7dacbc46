/*
 * Models an outlet as a Pipe subclass that also refers to a separate Pipe and carries a
 * coefficient, an exponent and a curve name. Its descriptive constructor places the outlet at the
 * centre of that referenced pipe's geometry.
 */
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    public class Outlet : Pipe
    {
        #region Fields

        private Pipe pipe;
        private double coefficient;
        private double exponent;
        private string curveName;

        #endregion

        #region Properties

        public virtual Pipe Pipe
        {
            get { return pipe; }
            set { pipe = value; }
        }

        public virtual double Coefficient
        {
            get { return coefficient; }
            set { coefficient = value; }
        }

        public virtual double Exponent
        {
            get { return exponent; }
            set { exponent = value; }
        }

        public virtual string CurveName
        {
            get { return curveName; }
            set { curveName = value; }
        }

        #endregion

        #region Constructors

        public Outlet() {}

        public Outlet(string description, Pipe pipe)
        {
            this.Description = description;
            this.Pipe = pipe;
            // This takes the centroid of the referenced pipe's geometry. For a two-point line
            // built by the Pipe constructor, that centroid is the line's midpoint. A null pipe
            // throws here.
            this.Geometry = pipe.Geometry.Centroid;
        }

        #endregion
    }
}
