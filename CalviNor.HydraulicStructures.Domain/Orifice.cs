/*
 * Node subtype tied to a Pipe, carrying a discharge coefficient and a free-text orifice type.
 */
using GeoAPI.Geometries;


namespace CalviNor.HydraulicStructures.Domain
{
	public class Orifice : Node
	{
        #region Variables

        private Pipe pipe;
        private double dischargeCoefficient;
        private string orificeType;

        #endregion

        #region Properties

        public virtual Pipe Pipe
        {
            get { return pipe; }
            set { pipe = value; }
        }

        public virtual double DischargeCoefficient
        {
            get { return dischargeCoefficient; }
            set { dischargeCoefficient = value; }
        }

        public virtual string OrificeType
        {
            get { return orificeType; }
            set { orificeType = value; }
        }

        #endregion

        public Orifice()
            : base()
        {
        }

        public Orifice(string description, Pipe pipe)
        {
            this.Description = description;
            this.Pipe = pipe;
            // Places the orifice at the centroid of the pipe's geometry; pipe and its Geometry
            // must be non-null, or this throws NullReferenceException.
            this.Geometry = pipe.Geometry.Centroid;
        }
	}
}
