/*
 * Stores a tide gauge's position in geographic, metric and grid terms, plus its reference level,
 * time reference and tide components; the constructor fills every field with a default and seeds
 * the component list with fourteen entries.
 */
using System.Collections.Generic;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
	public class TideGauge
	{
		public IList<TideComponent> TideComponents { get; set; }
		public string Name { get; set; }
		public IList<double> Longitude { get; set; }
		public IList<double> Latitude { get; set; }
		public double MetricX { get; set; }
		public double MetricY { get; set; }
		public int GridI { get; set; }
		public int GridJ { get; set; }
		public double RefLevel { get; set; }
		public double TimeRef { get; set; }

		public TideGauge()
		{
			Name = "Default tide name";
			// Each coordinate list starts with three -999 entries, and the grid indices start at
			// -1, until a caller assigns real values.
			Longitude = new List<double> { -999, -999, -999 };
			Latitude = new List<double> { -999, -999, -999 };
			MetricX = -999;
			MetricY = -999;
			GridI = -1;
			GridJ = -1;
			RefLevel = 0;
			TimeRef = 0;
			TideComponents = new List<TideComponent>();

			IList<string> defaultDarwinComponents = new List<string>
			{
				"M2","S2","K1","K2","N2","2N2","O1","Q1","P1","M4","Mf","Mm","Mtm","MSqm"
			};

			// Each name becomes a component with zero amplitude and phase, so entries stay in this
			// order until replaced.
			foreach (var darwinName in defaultDarwinComponents)
			{
				var newTideComponent = new TideComponent
				{
					DarwinName = darwinName,
					Amplitude = 0,
					Phase = 0
				};
				TideComponents.Add(newTideComponent);
			}
		}
	}
}
