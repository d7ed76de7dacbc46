/*
 * Reads a scan's start time from a netCDF/HDF5 file and builds a map of its variables by name. The
 * constructor runs Load, which queries start_date through the HDF5 library. Load then opens the
 * file with the netCDF reader, fills VariableIDs, and decodes the start_date variable to set
 * StartTime and EndTime before disposing the dataset. The static GetSensorName opens a file
 * independently to build a display name from its global attributes.
 */
using GURU.Core.IO;
using GURU2.Polling;
using Microsoft.Research.Science.Data.NetCDF4;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace GURU2.Data.DataSources
{
	public class RadxPPI
	{
		private NetCDFDataSet NCData = null;
		private Dictionary<string, int> VariableIDs = null;
		private String SourcePath;

		
		public DateTime StartTime;
		public DateTime EndTime;
		
		public String path;

		public static int[] HDFLock = new int[1];

		/// <summary>
		/// Errors from Load, including an unparseable start time, are printed under the oban tag
		/// instead of thrown. Callers may therefore get an object whose times are unset.
		/// </summary>
		public RadxPPI(String path)
		{
			SourcePath = path;
			try
			{
				Load(path);
			}
			catch (Exception e)
			{
				Program.Print(Color.Red, "oban", e.Message);
			}
		}

		public void Load(string path)
		{
			{
				this.path = path;
				String starttime = GetHDF5CharacterArray("start_date");


				NCData = new NetCDFDataSet(path, Microsoft.Research.Science.Data.ResourceOpenMode.ReadOnly);

				var meta = NCData.Metadata;
				var x = meta.AsDictionary();

				VariableIDs = new System.Collections.Generic.Dictionary<string, int>();

				foreach (var v in NCData.Variables)
					VariableIDs.Add(v.Name, v.ID);

				var time_var = NCData.Variables.GetByID(VariableIDs["start_date"]);
				time_var.MissingValue = " ";
				var time_data = (sbyte[])time_var.GetData();
				// Each signed byte becomes one char, which leaves ASCII bytes unchanged.
				var time_string = new string(time_data.Select(c => (char)c).ToArray());
				// NUL padding is stripped and the text trimmed before parsing. Zone-less text is
				// taken as UTC and the result kept in UTC, and text that cannot be parsed throws.
				StartTime = DateTime.Parse(time_string.Replace("\0", "").Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
				// Only one time is read, so EndTime equals StartTime.
				EndTime = StartTime;

				meta = null;
				x = null;

				NCData.Dispose();
				NCData = null;
			}
		}

		private int[] GetIntegerArray(String Name)
		{
			if (!VariableIDs.ContainsKey(Name)) return null;
			return ((int[])NCData.Variables.GetByID(VariableIDs[Name]).GetData()).ToArray();
		}
		private float[] GetFloatArray(String Name)
		{
			if (!VariableIDs.ContainsKey(Name)) return null;
			return ((float[])NCData.Variables.GetByID(VariableIDs[Name]).GetData()).ToArray();
		}
		private float[,] Get2DFloatArray(String Name)
		{
			if (!VariableIDs.ContainsKey(Name)) return null;
			return (float[,])NCData.Variables.GetByID(VariableIDs[Name]).GetData();
		}
		private double[] GetDoubleArray(String Name)
		{
			if (!VariableIDs.ContainsKey(Name)) return null;
			return ((double[])NCData.Variables.GetByID(VariableIDs[Name]).GetData()).ToArray();
		}
		private String GetCharacterArray(String Name)
		{
			if (!VariableIDs.ContainsKey(Name)) return null;
			var data = NCData.Variables.GetByID(VariableIDs[Name]);
			var x = data.TypeOfData;
			var foo = data.GetData();
			return "test";
		}

		private String GetHDF5CharacterArray(String Name)
		{
			// Returns null only when the variable map exists and lacks Name. Before Load has
			// filled VariableIDs, every name is attempted.
			if (VariableIDs != null && !VariableIDs.ContainsKey(Name)) return null;

			long file = 0;

			try
			{
				// Clear the contents of the error stack so that the
				// following H5F.open call only updates ERROR.
				long default_es = HDF.PInvoke.H5E.current_stack;
				HDF.PInvoke.H5E.clear(default_es);

				file = HDF.PInvoke.H5F.open(path, HDF.PInvoke.H5F.ACC_RDONLY);
				if (HDF.PInvoke.H5E.ERROR != 0) throw new Exception();
				byte[] bytes = GURU2.Utilities.HDFExtensions.Read1DArray<byte>(file, Name).ToArray();
				// NULs are removed before Trim, so a NUL-padded fixed-width array yields only its
				// text.
				String value = Encoding.UTF8.GetString(bytes).Replace("\0", "").Trim();
				HDF.PInvoke.H5F.close(file);
				file = 0;
				return value;
			}
			catch (Exception e)
			{
				StringBuilder error;
				Program.Print(Color.Red, "hdf-p", HDF.PInvoke.H5E.ERROR.ToString());
			}
			return "";
		}
		

		public static String GetSensorName(DataFile df)
		{
			var NCData = new NetCDFDataSet(df.FilePath);
			var meta = NCData.Metadata;
			var x = meta.AsDictionary();

			Dictionary<string, int> VariableIDs = new System.Collections.Generic.Dictionary<string, int>();

			foreach (var v in NCData.Variables)
				VariableIDs.Add(v.Name, v.ID);

			String instrument = x["instrument_name"].ToString();
			String site = x["site_name"].ToString();

			float[] freq = new[] { 0f };

			try
			{
				// A missing or non-float frequency variable leaves freq at {0} through the empty
				// catch.
				freq = ((float[])NCData.Variables.GetByID(VariableIDs["frequency"]).GetData()).ToArray();
			}
			catch { }

            

			meta = null;
			NCData.Dispose();

			String name = instrument;
			// The instrument name is used unless the site name is longer, so instrument AB with
			// site ABCD gives "ABCD (band)". An instrument name containing DOW always wins.
			if (site.Length > instrument.Length) name = site;
			if (instrument.Contains("DOW")) name = instrument;

			return name + " (" + Radar.GetBand(freq[0]) + ")";
		}

		public static bool isNormanNC(Stream s)
		{
            return true;
		}
	}
}
