/*
 * Holds vertical layer settings for a domain. The constructor always starts with an empty
 * LayerThickness list and an Equidistant of -99, and on request fills in a one-layer SIGMA setup.
 */
using System.Collections.Generic;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
	public class GeometryDomain
	{
		public int Id { get; set; }

		public string Type { get; set; }

		public int Layers { get; set; }

		public double Equidistant { get; set; }

		public IList<double> LayerThickness { get; set; }

        public double ToleranceDepth { get; set; }

		public double DomainDepth { get; set; }

		public double MinInitialLayerThickness { get; set; }

		public bool Lagrangian { get; set; }

		public double MinEvolveLayerThickness { get; set; }

		public double DisplacementLimit { get; set; }

		public double MaxThicknessGrad { get; set; }


		/// <summary>
		/// This is a per-instance field starting at 0, so the constructor's increment makes it 1,
		/// and a default domain's Id is 1.
		/// </summary>
		private int lastId = 0;
        public GeometryDomain(bool setDefaultDomain = false)
        {
            lastId++;
            

            LayerThickness = new List<double>();
            Equidistant = -99;

            // Without the flag, Id stays 0, Type null, Layers 0 and LayerThickness empty.
            if (setDefaultDomain)
            {
                Id = lastId;
                Type = "SIGMA";
                Layers = 1;
                LayerThickness.Add(1.0);
                ToleranceDepth = 0.05;
                DomainDepth = -99; 
                MinInitialLayerThickness = 0.05; 
                Lagrangian = false;	
                MinEvolveLayerThickness = 0.5;
                // MaxThicknessGrad is not set here, so it stays 0 even in the default domain.
                DisplacementLimit = 1000.0; 
            }
        }
	}
}
