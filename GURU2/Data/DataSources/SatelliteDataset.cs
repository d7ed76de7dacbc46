/*
 * Loads one GOES netCDF file into a grid of physical values with scaled coordinates. FromNetCDF
 * treats the variable with ID 1 as the product and reads the band, the satellite position and the
 * x and y coordinates. It unpacks every Int16 with its scale_factor and add_offset, then stores
 * the grid transposed as Data[x, y] with the y axis reversed. Cell sizes come from
 * GetArrayAverageDelta, and times from a GOESFileInfo built on the same path.
 */
using GURU.Core.IO;
using GURU2.Polling;
using Microsoft.Research.Science.Data.NetCDF4;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Security.Policy;

namespace GURU2.Data.DataSources
{
	public class SatelliteDataset
	{
		public String SensorName = "Satellite";
		public Double Latitude;
		public Double Longitude;
		public Double Altitude;
		public int Band;
		public String Product;
		public String Units;
		public Double X_CellSize = Double.NegativeInfinity;
		public Double Y_CellSize = Double.NegativeInfinity;
		
		public float[,] Data;
		public float[] X;
		public float[] Y;

		public DateTime StartTime;
		public DateTime EndTime;
		public static SatelliteDataset FromNetCDF(DataFile df)
		{
			return SatelliteDataset.FromNetCDF(df.FilePath);
		}

		public static SatelliteDataset FromNetCDF(String netcdf)
		{
			SatelliteDataset output = new SatelliteDataset();

			var goesFile = new NetCDFDataSet(netcdf);
			var meta = goesFile.Metadata;
			var dict = meta.AsDictionary();

			Dictionary<string, int> VariableIDs = new System.Collections.Generic.Dictionary<string, int>();

			foreach (var v in goesFile.Variables)
			{
				VariableIDs.Add(v.Name, v.ID);
			}

			output.SensorName = "GOES";
			output.Product = goesFile.Variables.GetByID(1).Name;
			output.Units = (String)goesFile.Variables.GetByID(1).Metadata["units"];
			var var_band = goesFile.Variables.GetByID(VariableIDs["band_id"]);
			// Only Int32 and SByte band_id types are handled. Any other type leaves Band at 0.
			switch (var_band.TypeOfData.Name)
			{
				case "Int32":
					output.Band = ((int[])var_band.GetData())[0];
					break;
				case "SByte":
					output.Band = ((sbyte[])var_band.GetData())[0];
					break;
			}

			output.Altitude = ((float[])goesFile.Variables.GetByID(VariableIDs["nominal_satellite_height"]).GetData())[0];
			output.Latitude = ((float[])goesFile.Variables.GetByID(VariableIDs["nominal_satellite_subpoint_lat"]).GetData())[0];
			output.Longitude = ((float[])goesFile.Variables.GetByID(VariableIDs["nominal_satellite_subpoint_lon"]).GetData())[0];
			var xData = (Int16[])goesFile.Variables.GetByID(VariableIDs["x"]).GetData();
			var yData = (Int16[])goesFile.Variables.GetByID(VariableIDs["y"]).GetData();
			var dataData = (Int16[,])goesFile.Variables.GetByID(1).GetData();

			var x_scaler = (float)goesFile.Variables.GetByID(VariableIDs["x"]).Metadata["scale_factor"];
			var y_scaler = (float)goesFile.Variables.GetByID(VariableIDs["y"]).Metadata["scale_factor"];
			var d_scaler = (float)goesFile.Variables.GetByID(1).Metadata["scale_factor"];

			var x_offset = (float)goesFile.Variables.GetByID(VariableIDs["x"]).Metadata["add_offset"];
			var y_offset = (float)goesFile.Variables.GetByID(VariableIDs["y"]).Metadata["add_offset"];
			var d_offset = (float)goesFile.Variables.GetByID(1).Metadata["add_offset"];

			// Packed values unpack as raw * scale_factor + add_offset. For example, raw 100 with
			// scale 0.5 and offset -10 gives 40.
			output.X = xData.Select(v => v * x_scaler + x_offset).ToArray();
			output.Y = yData.Select(v => v * y_scaler + y_offset).ToArray();

			output.X_CellSize = SatelliteDataset.GetArrayAverageDelta(output.X);
			// Negated so that a y axis stored in decreasing order yields a positive cell size.
			output.Y_CellSize = SatelliteDataset.GetArrayAverageDelta(output.Y)*-1;
			
			Int16 maxDbz = -30000;
            Int16 minDbz = 30000;

            // Scans the raw grid, indexed [y, x] as stored. The maximum found here is used below
            // as the fill marker.
            for (int x = 0; x < output.X.Length; x++)
				for (int y = 0; y < output.Y.Length; y++)
				{
					if (dataData[y, x] < minDbz) minDbz = dataData[y, x];
					if (dataData[y, x] > maxDbz) maxDbz = dataData[y, x];
				}
			float offset = 0;
			// Kelvin products are reported in Celsius by subtracting 273 after scaling, so a
			// scaled 300 K becomes 27 C.
			if (output.Units == "K")
			{
				output.Units = "C";
				offset = 273;
			}
			output.Data = new float[output.X.Length, output.Y.Length];
			for (int x = 0; x < output.X.Length; x++)
				for (int y = 0; y < output.Y.Length; y++)
				{
					// Cells holding the maximum raw value become negative infinity, and the rest
					// are scaled. Source row y lands in column Y.Length - y - 1, so with 3 rows,
					// row 0 goes to column 2.
					if (dataData[y, x] == maxDbz) output.Data[x, output.Y.Length - y - 1] = float.NegativeInfinity;
					else output.Data[x, output.Y.Length - y - 1] = (dataData[y, x]) * d_scaler + d_offset - offset;
				}
            GOESFileInfo gfi = new GOESFileInfo("", netcdf, "", 0);
			output.StartTime = gfi.StartTime;
			output.EndTime = gfi.EndTime;
            goesFile.Dispose();
            return output; 
		}

		private static double GetArrayAverageDelta(float[] Array)
		{
			// Averaging consecutive differences equals (last - first) / (n - 1). For [0, 2, 6],
			// the deltas 2 and 4 average to 3. Arrays with fewer than two elements make this
			// throw.
			float[] ret = new float[Array.Length - 1];
			for (int i = 0; i < Array.Length-1; i++)
				ret[i] = (Array[i + 1] - Array[i]);
			return ret.Average();
		}
	}
}
