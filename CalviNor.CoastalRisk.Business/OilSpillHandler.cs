/*
 * Reads a CRLF-separated particle file and builds a spill header plus the particles of two chosen
 * kinds. Each particle is assigned to its nearest active geo location, and particle mass is summed
 * per location. The heaviest location is turned into a score: qFactor times that location's share
 * of the initial mass, divided by the location's length along its GPS line. A missing, unreadable
 * or empty file, a file of under ten lines, or a failure while reading particles or scoring gives
 * 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using System.IO;
using CalviNor.CoastalRisk.DAL;
using CalviNor.Utils;
using CalviNor.CoastalRisk.Domain;
using PT.FrameworkIntegration.DAL;
using GeoAPI.Geometries;
using System.Text.RegularExpressions;

namespace CalviNor.CoastalRisk.Business {
	public static class OilSpillHandler {
		public static double ReadingFileContent(string filename, double qFactor) {
			var logger = LogManager.GetLogger(typeof(OilSpillHandler));

			string filecontent;

			if (!File.Exists(filename)) {
				logger.Error("Error parsing TRO file - File not found: " + filename);

				return 0;
			}

			try {
				using (StreamReader stream = new StreamReader(filename)) {
					filecontent = stream.ReadToEnd();

					stream.Close();
				}
			}
			catch (Exception ex) {
				logger.Error("Error parsing TRO file - Unable to open file: " + filename, ex);

				return 0;
			}

			if (filecontent.Length == 0) {
				logger.Error("Error parsing TRO file - File content is empty.\nFilename: " + filename);

				return 0;
			}

			var oilSpill = new OilSpill();

			string[] lines = System.Text.RegularExpressions.Regex.Split(filecontent, "\r\n");
			int lastLinesToRead = 0;

			// Under ten lines returns 0 without logging.
			if (lines.Count() < 10)
				return 0;

			try {
				oilSpill.Name = splitLine(lines[1]);
				oilSpill.Latitude = EnterData.ConvertToDouble(splitLine(lines[2]));
				oilSpill.Longitude = EnterData.ConvertToDouble(splitLine(lines[3]));
				oilSpill.Volume = EnterData.ConvertToDouble(splitLine(lines[4]));

				// If the date cannot be parsed, the spill keeps the DateTime the new OilSpill
				// already holds, and readLineContent later stamps that value on every particle.
				var date = convertStringToDateTime(splitLine(lines[5]));

				if (date != null)
					oilSpill.DateTime = date.Value;
				else
					logger.Error("Error parsing TRO file - Reading file content: Date is null!\nFilename: " + filename);

				oilSpill.Density = EnterData.ConvertToDouble(splitLine(lines[6]));
				oilSpill.OilType = splitLine(lines[7]);
				oilSpill.Api = EnterData.ConvertToDouble(splitLine(lines[8]));
				oilSpill.InitialMass = EnterData.ConvertToDouble(splitLine(lines[9]));

				lastLinesToRead = System.Convert.ToInt32(lines[12]);
			}
			catch (Exception ex) {
				logger.Error("Error parsing TRO file - Reading file content: Error unknown\nFilename: " + filename, ex);
			}

			int count = 0;
			int lineStart = 12;
			bool goForward = true;

			IList<OilSpillParticle> oilSpills = new List<OilSpillParticle>();

			try {
				while (goForward) {
					readLineContent(lines, lineStart + 1, lastLinesToRead, oilSpill.DateTime, ref oilSpills);

					count++;
					// Index of the next count line: just after this block's particle lines. With 12
					// as start and 5 particles, this is 12 + 5 + 1 = 18.
					int countLine = lineStart + lastLinesToRead + 1;

					if (!(countLine + 1 < lines.Length))
						goForward = false;
					else
						lastLinesToRead = System.Convert.ToInt32(lines[countLine]);

					// The next block is read from just after its own count line.
					lineStart = countLine;
				}
			} catch (Exception ex) {
				// A bad count or an index past the end abandons the whole file with 0, even if
				// earlier blocks were read.
				logger.Error("Error parsing TRO file - Reading file content: Error while reading line content\nFilename: " + filename, ex);

				return 0;
			}

			try {
				// Get OilSpill Max 
				if (oilSpills.Count==0)
					return 0;

				IList<GeoLocation> geoLocations;

				using (var scope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
				{
					ICoastalRiskDAL dal = new CoastalRiskDAL(scope);
					geoLocations = dal.GeoLocation.GetAllActiveGeoLocation();
				}

				foreach (var particle in oilSpills)
				{
					// Picks the location whose geometry has the smallest Distance to the particle.
					// With no active locations, near is null and the particle keeps no location.
					var near = geoLocations.Select(g => new
					{
						geoLocation = g,
						distance = g.Geometry.Distance(particle.GeoPosition)
					}).OrderBy(p => p.distance).FirstOrDefault();

					if (near != null)
						particle.GeoLocationAssociated = near.geoLocation;
				}

				// Every particle carries the spill's date, so this grouping totals mass per
				// associated location. Particles without a location fall into a group with a null
				// key.
				var grouped = oilSpills.Select(o => new
				{
					o.DateTime,
					GeoLocation = o.GeoLocationAssociated,
					particle = o
				}).GroupBy(g => new {
					g.DateTime,
					g.GeoLocation
				}, g => g.particle).Select(t => new
				{
					t.Key.DateTime,
					t.Key.GeoLocation,
					TotalMass = t.Sum(o => o.Mass)
				});

				var geoLocationMass = new List<GeoLocationMassView>();

				foreach (var g in grouped) {
					geoLocationMass.Add(new GeoLocationMassView(g.DateTime, g.GeoLocation, g.TotalMass));
				}

				if (geoLocationMass.Count > 0) {
					GeoLocationMassView maxMass = geoLocationMass.Select(q => q).OrderByDescending(q => q.MassValue).FirstOrDefault();

					if (maxMass != null) {
						double massNow = maxMass.MassValue;

						// The cast throws if the geometry is not a line string; the catch below
						// then returns 0.
						double distance = GPSUtility.CalculateDistanceAlongGPSLine((ILineString)maxMass.GeoLocation.Geometry);

						// For example, qFactor 2, massNow 50, InitialMass 100 and distance 10 give
						// 2 * 0.5 / 10 = 0.1.
						return qFactor * (massNow / oilSpill.InitialMass) / distance;
					}
				}

				return 0;
			} catch (Exception ex) {
				logger.Error("Error parsing TRO file - Reading file content: Error somewhere creating the object\nFilename: " + filename, ex);

				return 0;
			}
		}

		/// <summary>
		/// Returns the text between the first and second colon, with every space removed.
		/// </summary>
		private static string splitLine(string str) {
			string[] parts = str.Split(':');

			if (parts.Length > 0)
				return parts[1].Replace(" ", "");

			return null;
		}

		/// <summary>
		/// Expects year.month.day, optionally followed by .hour.minute.second, with one trailing
		/// character that is dropped. A field that fails TryParse becomes 0. A zero month or day,
		/// an out-of-range value or an empty string throws, which is logged and returns null.
		/// </summary>
		private static DateTime? convertStringToDateTime(string strDate) {
			try {
				string[] splitDate = strDate.Substring(0, strDate.Length-1).Split('.');

				int year;
				int.TryParse(splitDate[0], out year);
				
				int month;
				int.TryParse(splitDate[1], out month);

				int day;
				int.TryParse(splitDate[2], out day);

				if (splitDate.Length > 3) {
					int hour;
					int.TryParse(splitDate[3], out hour);

					int minute;
					int.TryParse(splitDate[4], out minute);

					int second;
					int.TryParse(splitDate[5], out second);

					return new DateTime(year, month, day, hour, minute, second);
				}
				else
				{
					return new DateTime(year, month, day);
				}
			}
			catch (Exception ex) {
				ILog logger = LogManager.GetLogger(typeof(OilSpillHandler));
				logger.Error("Error parsing TRO file - Error on Date Time parser " + strDate, ex);

				return null;
			}
		}

		/// <summary>
		/// Collapses each whitespace run to one space, then splits on spaces. Only lines whose
		/// fifth field is "110" or "510" become particles. Such a line with fewer than 17 fields
		/// throws, and the caller turns that into a 0 result.
		/// </summary>
		private static void readLineContent(string[] lines, int lineNumber, int linesToRead, DateTime date, ref IList<OilSpillParticle> oilSpills) {
			for (int i = 0; i < linesToRead; i++) { 
				string lineStr = lines[lineNumber + i].Trim();
				Regex regEx = new Regex(@"\s+");
				lineStr = regEx.Replace(lineStr, " ");

				var line = lineStr.Split(' ');

				if (line[4] == "110" || line[4] == "510") {
					oilSpills.Add(new OilSpillParticle(line[0], date, line[1], line[2], line[3], line[16], line[4], line[6], line[10], line[11], line[15]));
				}
			}
		}
	}
}
