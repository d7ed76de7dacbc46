/*
 * Describes one discharge point: its grid cell, coordinates, node, flow defaults and list of
 * properties. The constructor gives every field a starting value and seeds the list with
 * temperature and salinity entries.
 */
using System.Collections.Generic;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
	public class Discharge
	{
		public IList<DischargeProperty> DischargeProperties { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public int Icell { get; set; }

		public int Jcell { get; set; }

		public double CoordX { get; set; }

		public double CoordY { get; set; }

		public int NodeId { get; set; }

		public int Kcell { get; set; }

		public double DefaultFlowValue { get; set; }

		public string DataBaseFile { get; set; }

		public int FlowColumn { get; set; }

        public Discharge()
        {
            Name = "Deafult Discharge Name";
            Description = "Default Description";
            // Indices of -1 and coordinates of -999 are starting values that a caller can test for
            // before a real location is assigned.
            Icell = -1;
            Jcell = -1;
            CoordX = -999;
            CoordY = -999;
            NodeId = -1;
            Kcell = 0;
            DefaultFlowValue = 1;
            DataBaseFile = "";
            FlowColumn = 2;

            // The list must exist before the loop below adds to it.
            DischargeProperties = new List<DischargeProperty>();

            IList<string> listDefaultProperties = new List<string>()
                                                  {
                                                      "temperature", 
                                                      "salinity"
                                                  };

            // Each name gets a fresh DischargeProperty with only Name set, so a new Discharge
            // holds two properties, with temperature first.
            foreach (string defaultPropertyName in listDefaultProperties)
            {
                var tmpProperty = new DischargeProperty();
                tmpProperty.Name = defaultPropertyName;

                DischargeProperties.Add(tmpProperty);
            }
        }
	}
}
