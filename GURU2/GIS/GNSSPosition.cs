/*
 * Holds GNSS data as plain public fields: one position fix, single satellites, and a per-system
 * collection that gathers satellite lists over repeated calls. GNSSConstellation routes each
 * incoming list by an integer system code (0 QZSS, 1 GPS, 2 GLONASS, 3 Galileo, 4 BeiDou) into
 * separate per-system lists. It also counts view segments so a caller can tell from IsPopulated
 * when one system's set is complete. No method here clears or removes anything, so the lists only
 * grow for the life of an instance.
 */
namespace GURU2.GIS
{
    using System;
    using System.Collections.Generic;
    public class LocalGNSSPosition
	{
		/// <summary>
		/// These sentinel defaults never survive construction, because the only constructor assigns
		/// all four fields.
		/// </summary>
		public DateTime FixTime = DateTime.MinValue;

		public double Latitude = double.NegativeInfinity;

		public double Longitude = double.NegativeInfinity;

		public double Altitude = double.NegativeInfinity;


		/// <summary>
		///   <para>Constructor</para>
		/// </summary>
		/// <param name="time">Fix Time</param>
		/// <param name="latitude">Latitude</param>
		/// <param name="longitude">Longitude</param>
		/// <param name="altitude">Altitude</param>
		public LocalGNSSPosition(DateTime time, double latitude, double longitude, double altitude)
		{
			FixTime = time;
			Latitude = latitude;
			Longitude = longitude;
			Altitude = altitude;
		}
	}
    public class GNSSSatellite
	{
		//System:
		//0=QZSS
		//1=GPS
		//2=GLONASS
		//3=Galileo
		//4=BeiDou
		public int System = -1;
		public string ID = "";
		public double Azimuth = double.NegativeInfinity;
		public double Elevation = double.NegativeInfinity;
		public int SignalLevel = -1;

		/// <summary>
		/// System is not a constructor argument, so it stays -1 unless the caller assigns it
		/// afterwards; the snr argument is stored as SignalLevel.
		/// </summary>
		public GNSSSatellite(string id, double azimuth, double elevation, int snr)
		{
			ID = id;
			Azimuth = azimuth;
			Elevation = elevation;
			SignalLevel = snr;
		}
	}

    public class GNSSConstellation
	{
		/// <summary>
		/// AddViewData sets this as soon as any one system's received count equals its expected
		/// count, and nothing in this class sets it back to false; IsStale is never written here.
		/// </summary>
		public bool IsPopulated = false;
		public bool IsStale = false;

		/// <summary>
		/// In each pair, Expected holds the total from the latest AddViewData call for that system
		/// and Received counts how many calls have arrived.
		/// </summary>
		public int GPS_ViewMessagesExpected = 0;
		public int GPS_ViewMessagesReceived = 0;

		public int GLONASS_ViewMessagesExpected = 0;
		public int GLONASS_ViewMessagesReceived = 0;

		public int Galileo_ViewMessagesExpected = 0;
		public int Galileo_ViewMessagesReceived = 0;

		public int BeiDou_ViewMessagesExpected = 0;
		public int BeiDou_ViewMessagesReceived = 0;

		public int QZSS_ViewMessagesExpected = 0;
		public int QZSS_ViewMessagesReceived = 0;

		public List<GNSSSatellite> GPS_InView = new List<GNSSSatellite>();

		public List<GNSSSatellite> GLONASS_InView = new List<GNSSSatellite>();

		public List<GNSSSatellite> Galileo_InView = new List<GNSSSatellite>();

		public List<GNSSSatellite> BeiDou_InView = new List<GNSSSatellite>();

		public List<GNSSSatellite> QZSS_InView = new List<GNSSSatellite>();


		/// <summary>
		/// The tracking lists hold bare satellite ID strings, while the InView lists above hold
		/// full GNSSSatellite records.
		/// </summary>
		public List<string> GPS_Tracking = new List<string>();

		public List<string> GLONASS_Tracking = new List<string>();

		public List<string> Galileo_Tracking = new List<string>();

		public List<string> BeiDou_Tracking = new List<string>();

		public List<string> QZSS_Tracking = new List<string>();


		public GNSSConstellation()
		{
		}

		/// <summary>
		/// Appends the IDs to the list for the given system code, and -1 copies every ID into all
		/// five lists. Any other code is ignored without error, and duplicates are not filtered, so
		/// repeated IDs accumulate.
		/// </summary>
		public void AddTrackingData(List<string> satellites, int system)
		{
			switch (system)
			{
				case 0:
					{
						// QZSS
						foreach (string s in satellites)
							QZSS_Tracking.Add(s);
						break;
					}
				case 1:
					{
						// GPS
						foreach (string s in satellites)
							GPS_Tracking.Add(s);
						break;
					}
				case 2:
					{
						// Glonass
						foreach (string s in satellites)
							GLONASS_Tracking.Add(s);
						break;
					}
				case 3:
					{
						// Galileo
						foreach (string s in satellites)
							Galileo_Tracking.Add(s);
						break;
					}
				case 4:
					{
						// BeiDou
						foreach (string s in satellites)
							BeiDou_Tracking.Add(s);
						break;
					}

				// Example: satellites ["05", "12"] with system -1 leaves each of the five tracking
				// lists two entries longer.
				case -1:
					{
						// add to all constellations...
						foreach (string s in satellites)
						{
							GPS_Tracking.Add(s);
							GLONASS_Tracking.Add(s);
							Galileo_Tracking.Add(s);
							BeiDou_Tracking.Add(s);
							QZSS_Tracking.Add(s);
						}
						break;
					}
			}
		}

		/// <summary>
		/// Counts one received segment for the system, records the expected total and appends the
		/// satellites. Unlike AddTrackingData there is no -1 case, so system -1 and any unknown
		/// code change nothing.
		/// </summary>
		public void AddViewData(List<GNSSSatellite> satellites, int system, int expected_segments)
		{
			switch (system)
			{
				case 1:
					{
						// GPS
						GPS_ViewMessagesReceived++;
						GPS_ViewMessagesExpected = expected_segments;
						// Example: expected_segments 3 over three calls gives received 1, 2, 3 and
						// sets IsPopulated on the third. A fourth call makes received 4, which no
						// longer equals 3, but IsPopulated stays true because received counts are
						// never reset here.
						if (GPS_ViewMessagesReceived == GPS_ViewMessagesExpected)
							IsPopulated = true;

						foreach (GNSSSatellite s in satellites)
							GPS_InView.Add(s);
						break;
					}
				case 2:
					{
						// Glonass
						GLONASS_ViewMessagesReceived++;
						GLONASS_ViewMessagesExpected = expected_segments;
						if (GLONASS_ViewMessagesReceived == GLONASS_ViewMessagesExpected)
							IsPopulated = true;

						foreach (GNSSSatellite s in satellites)
							GLONASS_InView.Add(s);
						break;
					}
				case 3:
					{
						// Galileo
						Galileo_ViewMessagesReceived++;
						Galileo_ViewMessagesExpected = expected_segments;
						if (Galileo_ViewMessagesReceived == Galileo_ViewMessagesExpected)
							IsPopulated = true;

						foreach (GNSSSatellite s in satellites)
							Galileo_InView.Add(s);
						break;
					}
				case 4:
					{
						// BeiDou
						BeiDou_ViewMessagesReceived++;
						BeiDou_ViewMessagesExpected = expected_segments;
						if (BeiDou_ViewMessagesReceived == BeiDou_ViewMessagesExpected)
							IsPopulated = true;

						foreach (GNSSSatellite s in satellites)
							BeiDou_InView.Add(s);
						break;
					}
				case 0:
					{
						// QZSS
						QZSS_ViewMessagesReceived++;
						QZSS_ViewMessagesExpected = expected_segments;
						if (QZSS_ViewMessagesReceived == QZSS_ViewMessagesExpected)
							IsPopulated = true;

						foreach (GNSSSatellite s in satellites)
							QZSS_InView.Add(s);
						break;
					}
			}
		}
    }
}
