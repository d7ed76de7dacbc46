/*
 * Keeps the atmosphere settings of a model run and moves them to and from a keyword text file
 * through EnterData. The settings are a few global options plus a list of AtmosphereProperty
 * entries. The constructor can seed a default property list, and the AddNewProperty methods append
 * one property each in a given supply mode. ReadFromFile appends the properties found in each
 * <beginproperty> block, and WriteToFile emits the global keys followed by one such block per
 * property. Both file methods catch any exception and return its message, so an empty string means
 * the call finished without error.
 */
namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using CalviNor.Utils;

    public class ModuleAtmosphere
    {

		#region Properties
		/// <summary>
		/// Ordered list of properties; reading and writing keep this order, and ReadFromFile
		/// appends to it rather than replacing it.
		/// </summary>
		private IList<AtmosphereProperty> atmosphereProperties;
		public IList<AtmosphereProperty> AtmosphereProperties { get => atmosphereProperties; set => atmosphereProperties = value; }

		private bool timeSerie;
		public bool TimeSerie { get => timeSerie; set => timeSerie = value; }

		private string timeSeriesLocation;
		public string TimeSeriesLocation { get => timeSeriesLocation; set => timeSeriesLocation = value; }

		private IList<double> outputTime;
		public IList<double> OutputTime { get => outputTime; set => outputTime = value; }

		#endregion


		/// <summary>
		/// With setDefaultProperties false the property list starts empty. isMOHIDWater only
		/// chooses which six default names are seeded: the other set starts with precipitation and
		/// leaves out wind direction.
		/// </summary>
		public ModuleAtmosphere(bool setDefaultProperties = false,  bool isMOHIDWater = true)
        {
            TimeSerie = false;
            TimeSeriesLocation = "";
            // Defaults to two output instants, 0 and 3600; ReadFromFile replaces the whole list
            // only when OUTPUT_TIME is present.
            OutputTime = new List<double>() { 0, 3600 };

            AtmosphereProperties = new List<AtmosphereProperty>();

            if (setDefaultProperties)
            {
				IList<string> propNames;
				if (isMOHIDWater)
				{
					propNames = new List<string>() { "air temperature", "relative humidity", 
						"wind modulus", "wind direction", "solar radiation", "cloud cover" };
				}
				else
				{
					propNames = new List<string>() { "precipitation", "air temperature", "relative humidity",
						"wind modulus", "solar radiation", "cloud cover" };
				}

				foreach (var propName in propNames)
                {
                    var prop = new AtmosphereProperty();
                    prop.Name = propName;
                    // Only the cloud cover entry gets a method, 3; the same exact-name test
                    // decides whether CLOUD_COVER_METHOD is read and written.
                    if (propName == "cloud cover")
                    {
                        prop.CloudCoverMethod = 3;
                    }

                    AtmosphereProperties.Add(prop);
                }
            }
        }

        /// <summary>
        /// Appends a property that keeps defaultValue throughout: FILE_IN_TIME NONE with
        /// RemainConstant true. Description is copied from the name, as in every AddNewProperty
        /// method.
        /// </summary>
        public void AddNewPropertyConstant(string propertyName, string propertyUnits, double defaultValue)
        {
            var prop = new AtmosphereProperty();

            prop.Name = propertyName;
            prop.Description = prop.Name;
            prop.Units = propertyUnits;
            prop.FileInTime = "NONE";
            prop.RemainConstant = true;
            prop.DefaultValue = defaultValue;

            AtmosphereProperties.Add(prop);
        }

        /// <summary>
        /// Appends a property fed from column timeSeriesColumn of a time series file; WriteToFile
        /// writes DATA_COLUMN only when that column is above 0.
        /// </summary>
        public void AddNewPropertyTimeSeries(string propertyName, string propertyUnits, string timeSeriesPath, int timeSeriesColumn)
        {
            var prop = new AtmosphereProperty();

            prop.Name = propertyName;
            prop.Description = prop.Name;
            prop.Units = propertyUnits;
            prop.FileInTime = "TIMESERIES";
            prop.RemainConstant = false;
            prop.FileName = timeSeriesPath;
            prop.DataColumn = timeSeriesColumn;

            AtmosphereProperties.Add(prop);
        }

        /// <summary>
        /// Appends a property fed from an HDF file; DataColumn keeps whatever value a new
        /// AtmosphereProperty has.
        /// </summary>
        public void AddNewPropertyHDF(string propertyName, string propertyUnits, string hdfPath)
        {
            var prop = new AtmosphereProperty();

            prop.Name = propertyName;
            prop.Description = prop.Name;
            prop.Units = propertyUnits;
            prop.FileInTime = "HDF";
            prop.RemainConstant = false;
            prop.FileName = hdfPath;
            AtmosphereProperties.Add(prop);
        }

        /// <summary>
        /// Appends a property with FILE_IN_TIME NONE but RemainConstant false, which differs from
        /// AddNewPropertyConstant in that flag and in leaving DefaultValue unset.
        /// </summary>
        public void AddNewPropertyCompute(string propertyName, string propertyUnits)
        {
            var prop = new AtmosphereProperty();

            prop.Name = propertyName;
            prop.Description = prop.Name;
            prop.Units = propertyUnits;
            prop.FileInTime = "NONE";
            prop.RemainConstant = false;

            AtmosphereProperties.Add(prop);
        }

        public string ReadFromFile(string fileName)
        {
            string ret = "";

            try
            {
                // The buffers below are shared across keys, so each field is assigned only when
                // GetData returns true; otherwise it keeps the value it already had.
                using (EnterData data = new EnterData(fileName, FileAccess.Read, true))
                {
                    bool bi = false;
                    string si = "";
                    int ii = 0;
                    double di = 0;
                    IList<double> ili = new List<double>();

                    if (data.GetData("TIME_SERIE", ref bi))
                        TimeSerie = bi;

                    if (data.GetData("TIME_SERIE_LOCATION", ref si))
                        TimeSeriesLocation = si;

                    if (data.GetData("OUTPUT_TIME", ref ili))
                        OutputTime = ili;
                           
                    // Each pass builds one property from the keys of the current block and appends
                    // it; properties added before an exception stay in the list.
                    while (data.ExtractBlock("<beginproperty>", "<endproperty>"))
                    {
                        var prop = new AtmosphereProperty();

                        if (data.GetData("NAME", ref si))
                            prop.Name = si;

						if (data.GetData("UNITS", ref si))
							prop.Units = si;

						if (data.GetData("DESCRIPTION", ref si))
							prop.Description = si;

                        if (data.GetData("FILE_IN_TIME", ref si))
                            prop.FileInTime = si;

                        if (data.GetData("FILENAME", ref si))
                            prop.FileName = si;

						if (data.GetData("DATA_COLUMN", ref ii))
							prop.DataColumn = ii;

						if (data.GetData("DEFAULTVALUE", ref di))
							prop.DefaultValue = di;

						if (data.GetData("REMAIN_CONSTANT", ref bi))
							prop.RemainConstant = bi;

						if (data.GetData("TIME_SERIE", ref bi))
							prop.TimeSerie = bi;

						if (data.GetData("OUTPUT_HDF", ref bi))
							prop.OutputHdf = bi;
               
                        // CLOUD_COVER_METHOD is looked up only for a property named exactly cloud
                        // cover; for any other name it is ignored even if present.
                        if (prop.Name == "cloud cover")
                        {
                            if (data.GetData("CLOUD_COVER_METHOD", ref ii))
                                prop.CloudCoverMethod = ii;
                        }

                        AtmosphereProperties.Add(prop);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception becomes the returned message, so a non-empty result tells the
                // caller the read stopped early.
                ret = ex.Message;
            }

            return ret;
        }
        
        public string WriteToFile(string fileName)
        {
            string ret = "";

            try
            {
                using (EnterData data = new EnterData(fileName, FileAccess.Write, true))
                {
                    // TIME_SERIE and its location are written only when TimeSerie is true, so a
                    // false value leaves both keys out of the file.
                    if (TimeSerie)
                    {
                        data.SetData("TIME_SERIE", TimeSerie);
                        data.SetData("TIME_SERIE_LOCATION", TimeSeriesLocation);
                    }

                    data.SetData("OUTPUT_TIME", OutputTime);
                    data.Save();
                           
                    foreach (var item in AtmosphereProperties)
                    {
                        data.WriteLine("");
                        data.WriteLine("<beginproperty>");

                        data.SetData("NAME", item.Name);
						data.SetData("UNITS", item.Units);
						data.SetData("DESCRIPTION", item.Description);
                        data.SetData("FILE_IN_TIME", item.FileInTime);
                        // FILENAME and DATA_COLUMN are skipped when empty or not above 0, so
                        // constant and computed properties are written without them. The remaining
                        // keys are always written, even when unset.
                        if (!string.IsNullOrEmpty(item.FileName))
                            data.SetData("FILENAME", item.FileName);
                        if (item.DataColumn > 0)
                            data.SetData("DATA_COLUMN", item.DataColumn);
                        data.SetData("DEFAULTVALUE", item.DefaultValue);
                        data.SetData("REMAIN_CONSTANT", item.RemainConstant);
                        data.SetData("TIME_SERIE", item.TimeSerie);
                        data.SetData("OUTPUT_HDF", item.OutputHdf);
                        if (item.Name == "cloud cover")
                        {
                            data.SetData("CLOUD_COVER_METHOD", item.CloudCoverMethod);
                        }
                        data.WriteLine("<endproperty>");
                        data.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                ret = ex.Message;
            }
            return ret;
        }


    }
}
