/*
 * Abstract base holding shared property settings as plain get/set properties with no logic, so
 * subclasses supply any defaults.
 */
using System.Collections.Generic;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
	public abstract class BaseProperty
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public string Units { get; set; }

		public string Description { get; set; }

		public double DefaultValue { get; set; }

		public string InitializationMethod { get; set; }

		/// <summary>
		/// No list is created here, so BoxesValues stays null until a subclass or caller assigns
		/// one.
		/// </summary>
		public IList<double> BoxesValues { get; set; }

		public bool RemainConstant { get; set; }

		public string FileInTime { get; set; }

		public string FileName { get; set; }

		public int DataColumn { get; set; }

		public bool TimeSerie { get; set; }

		public bool OutputHdf { get; set; }
	}
}
