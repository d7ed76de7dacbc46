/*
 * Reads semicolon-separated text files from the application's base directory and turns each line
 * into INAG domain objects: monitoring stations from a meteo file and a hydro file, and parameters
 * from a third file. The station loader reads the meteo file first and then the hydro file into
 * one list, so meteo stations always come first. Both station files use the same column positions
 * for identifiers, coordinates, virtual flag and status, but only meteo lines supply altitude. The
 * two methods share no state, and each re-reads its files, decoded as UTF-7, on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using CalviNor.Utils;

using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.Shared.Domain;
using CalviNor.Shared.DAL;
using System.Globalization;

namespace CalviNor.EnvironmentalMonitoring.Business
{
    /// <summary>
    /// Clasa auxiliar pentru importul de noi fisiere INAG
    /// </summary>
    public static class INAGImportFiles 
    {

        /// <summary>
        /// Every line of both files must have at least 22 fields, because index 21 is read. A
        /// shorter line throws IndexOutOfRangeException, and a non-numeric field 1 makes
        /// Convert.ToInt64 throw. Either one aborts the whole load, so no partial list is returned.
        /// </summary>
        public static IList<InagMonitoringStation> LoadInagMonitoringStationFromFile()
        {

            // Output list of Monitoring Stations
            IList<CalviNor.EnvironmentalMonitoring.Domain.InagMonitoringStation> iagMonitoringStationList 
                = new List<CalviNor.EnvironmentalMonitoring.Domain.InagMonitoringStation>();
            
            // These working variables are shared by both loops and are overwritten on each line.
            string iagLine;
            string[] iagLineParts;
            double Latitude, Longitude, Altitude;
            bool IsVirtualStation, IsActive;
            CalviNor.EnvironmentalMonitoring.Domain.InagMonitoringStation iagMonitoringStation;

            // I. Monitoring Station from InagMeteoMonitoringStations.txt file - qualidade ambiental - meteorologia

            string[] iagMeteoMonitoringStations = File.ReadAllLines(
                    Path.Combine((AppDomain.CurrentDomain.BaseDirectory), "InagMeteoMonitoringStations.txt"),
                    Encoding.UTF7);

            // No line is skipped: the first line is parsed as data like any other.
            for (int i = 0;  i < iagMeteoMonitoringStations.Length;  i++)
            {
                iagLine = iagMeteoMonitoringStations[i];
                iagLineParts = iagLine.Split(';');


                // A "-" marks a missing value, which becomes 0. Otherwise the text goes to
                // NumberConverter with the pt-PT culture name. In the file, longitude (field 3)
                // comes before latitude (field 4).
                Altitude = iagLineParts[7] == "-" ? 0 : NumberConverter.ConvertToDouble(iagLineParts[7], "pt-PT");
                Latitude = iagLineParts[4] == "-" ? 0 : NumberConverter.ConvertToDouble(iagLineParts[4], "pt-PT");
                Longitude = iagLineParts[3] == "-" ? 0 : NumberConverter.ConvertToDouble(iagLineParts[3], "pt-PT");

                // The match is exact and case-sensitive: only "SIM" marks a station as virtual.
                IsVirtualStation = (iagLineParts[20] == "SIM") ? true : false;
                IsActive = false;

                // Only these two exact status texts make a station active. Any other value,
                // including other casing or padding, leaves it inactive.
                if (iagLineParts[21] == "ACTIVA" || iagLineParts[21] == "ACTIVA (EDP)")
                    IsActive = true;

                iagMonitoringStation = new CalviNor.EnvironmentalMonitoring.Domain.InagMonitoringStation(
                                                                                                        iagLineParts[2], iagLineParts[0], Convert.ToInt64(iagLineParts[1]),
                                                                                                        Longitude, Latitude,
                                                                                                        Altitude, IsVirtualStation, IsActive);

                iagMonitoringStation.StationType = MonitoringStation.MonitoringStationTypes.QualityStationWithMeteo;

                iagMonitoringStationList.Add(iagMonitoringStation);

            }


            // II. Monitoring Station from InagHidroMonitoringStations.txt file

            string[] iagHidroMonitoringStations = File.ReadAllLines(
                    Path.Combine((AppDomain.CurrentDomain.BaseDirectory), "InagHidroMonitoringStations.txt"),
                    Encoding.UTF7);

            for (int i = 0; i < iagHidroMonitoringStations.Length; i++)
            {
                iagLine = iagHidroMonitoringStations[i];
                iagLineParts = iagLine.Split(';');

                // Hydro coordinates have their commas turned into dots and are then parsed with
                // the invariant culture, so "41,15" is read as "41.15". No altitude column is read
                // here.
                Latitude = iagLineParts[4] == "-" ? 0 : NumberConverter.ConvertToDouble(iagLineParts[4].Replace(",", "."), CultureInfo.InvariantCulture);
                Longitude = iagLineParts[3] == "-" ? 0 : NumberConverter.ConvertToDouble(iagLineParts[3].Replace(",", "."), CultureInfo.InvariantCulture);

                IsVirtualStation = (iagLineParts[20] == "SIM") ? true : false;
                IsActive = false;

                if (iagLineParts[21] == "ACTIVA" || iagLineParts[21] == "ACTIVA (EDP)")
                    IsActive = true;

                // This call uses the constructor without an altitude argument.
                iagMonitoringStation = new InagMonitoringStation(iagLineParts[2], iagLineParts[0], 
                                                                Convert.ToInt64(iagLineParts[1]),
                                                                Longitude, Latitude, IsVirtualStation, 
                                                                IsActive);

                // specific Inag attribute
                iagMonitoringStation.StationType = MonitoringStation.MonitoringStationTypes.Hidro;

                iagMonitoringStationList.Add(iagMonitoringStation);

            }

            return iagMonitoringStationList;

        }


        /// <summary>
        /// Each line needs at least two fields, and field 0 must be an integer. Any fields after
        /// the second are ignored.
        /// </summary>
        public static IList<CalviNor.EnvironmentalMonitoring.Domain.InagParameter> LoadInagParametersFromFile()
        {
            IList<CalviNor.EnvironmentalMonitoring.Domain.InagParameter> iagParametersList 
                = new List<CalviNor.EnvironmentalMonitoring.Domain.InagParameter>();
      
            string iagLine;
            string[] iagLineParts;
            CalviNor.EnvironmentalMonitoring.Domain.InagParameter iagParameter;

            // CSV file with iag parameters
            string[] inagParameters = File.ReadAllLines(
                    Path.Combine((AppDomain.CurrentDomain.BaseDirectory), "Parameters.txt"),
                    System.Text.Encoding.UTF7);

            // Imported Parameters from CSV file
            for (int i = 0; i < inagParameters.Length; i++)
            {
                iagLine = inagParameters[i];
                iagLineParts = iagLine.Split(';');

                iagParameter = new CalviNor.EnvironmentalMonitoring.Domain.InagParameter(Convert.ToInt64(iagLineParts[0]), iagLineParts[1]);
                iagParametersList.Add(iagParameter);

            }

            // OrderBy is a stable sort, so parameters with the same name keep their file order.
            // The sorted result is a new list, not the one filled above.
            return iagParametersList.OrderBy(ip => ip.InagName).ToList();
        }

    }
}
