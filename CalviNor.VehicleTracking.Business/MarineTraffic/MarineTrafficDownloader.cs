/*
 * Downloads a vessel export as CSV from the configured MarineTraffic URL into the application temp
 * folder, then loads each row into the tracking database. DownloadXml starts an asynchronous
 * download and blocks on a semaphore, which the completion handler releases only on success. The
 * two methods share the static file path and semaphore. ConvertFile then updates or creates a
 * vessel per MMSI for selected vessel types, records a voyage and a position for it, and estimates
 * dead weight when none is stored. Afterwards the CSV is renamed with a timestamp instead of
 * staying under its fixed name.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using CalviNor.Utils;
using CalviNor.VehicleTracking.DAL;
using CalviNor.VehicleTracking.Domain;
using Common.Logging;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.VehicleTracking.Business.MarineTraffic
{
    public static class MarineTrafficDownloader
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(MarineTrafficDownloader));
        /// <summary>
        /// Created anew by each DownloadXml call with count 0 and maximum 1, so WaitOne blocks
        /// until the completion handler releases it once.
        /// </summary>
        private static Semaphore _semaphore;
        /// <summary>
        /// Set before the download starts, so the completion handler can delete the same file on
        /// failure or cancellation.
        /// </summary>
        private static string _csvFile;

        public static void DownloadXml()
        {
            // Appends the key and fixed path options for message type, timespan and CSV protocol
            // to the configured export URL.
            var url = Configuration.CurrentConfiguration.MarineTrafficExportUrl + Configuration.CurrentConfiguration.MarineTrafficKey + "/msgtype:extended/timespan:10/protocol:csv";
            _csvFile = Path.Combine(ConfigurationBase.ApplicationTempFolder, "MARINE_TRAFFIC.csv");

            _semaphore = new Semaphore(0, 1);

            using (var webClient = new WebClient())
            {
                // The handler is attached before the download starts, so completion cannot fire
                // before it is in place.
                webClient.DownloadFileCompleted += webClient_DownloadFileCompleted;
                webClient.DownloadFileAsync(new Uri(url), _csvFile);

                // Waits up to one minute. A failed download does not release the semaphore, so it
                // reaches the else branch only after the full minute.
                if (_semaphore.WaitOne(TimeSpan.FromMinutes(1)))
                {
                    try
                    {
                        // ConvertFile does not catch per-row errors, so the first unreadable row
                        // stops the remaining rows and is logged below.
                        ConvertFile(_csvFile);
                    }
                    catch (Exception e)
                    {
                        logger.Error("Error while processing MARINE_TRAFFIC file", e);
                    }
                    finally
                    {
                        try
                        {
                            // Archives the file under a name stamped yyyy_MM_dd_HH_mm. If a file
                            // of that name already exists, File.Move throws and the error is only
                            // logged.
                            if (File.Exists(_csvFile)) File.Move(_csvFile, Path.Combine(ConfigurationBase.ApplicationTempFolder, "MARINE_TRAFFIC_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + ".csv"));
                        }
                        catch (Exception e)
                        {
                            logger.Error("Error deleting csv file", e);
                        }

                    }
                }
                else
                {
                    // Cancelling makes the handler run with Cancelled set, which deletes the
                    // partial file.
                    webClient.CancelAsync();
                }
            }
        }

        static void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // On success the handler only signals the waiting thread and leaves the file for
            // DownloadXml to process.
            if (e.Cancelled || e.Error != null)
            {
                if (e.Cancelled) logger.Info("Deleting file after timeout: Timeout"); else logger.Info("Deleting file after timeout: " + e.Error);

                try
                {                    
                    if (File.Exists(_csvFile)) File.Delete(_csvFile);
                }
                catch (Exception ex)
                {
                    logger.Error("Error deleting file: " + _csvFile, ex);
                }
            }
            else
            {
                _semaphore.Release();
            }
        }


        public static void ConvertFile(string fileName)
        {
            // Row 0 is treated as a header and skipped by the loop starting at 1. Each later row
            // is split on plain commas and read by position, so it needs at least 22 fields.
            var data = File.ReadAllLines(fileName);
            using (var scope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
            {
                IVehicleTrackingDAL dao = new VehicleTrackingDAL(scope);
                for (var i = 1; i < data.Count(); i++)
                {
                         var fields = data[i].Split(',');
                        var mmsi = fields[0];
                        var lat = EnterData.ConvertToDouble(fields[1]);
                        var lon = EnterData.ConvertToDouble(fields[2]);
                        var speed = EnterData.ConvertToDouble(fields[3]);
                        var course = EnterData.ConvertToDouble(fields[4]);
                        // DateTime.Parse follows the current culture and throws on a value it
                        // cannot read, which ends the whole loop.
                        var update = DateTime.Parse(fields[5]);
                        var name = fields[6];
                        var vesselType = Vessel.GetTypeFromAIVDMProtocol(fields[7]);
                        var imo = fields[8];
                        var callsign = fields[9];
                        var flag = fields[10];
                        var vesselClass = fields[11];
                        var dwt = fields[12];
                        // Build date and ETA stay null when their fields are empty, instead of
                        // being parsed.
                        DateTime? buildDate = string.IsNullOrEmpty(fields[13]) ? (DateTime?) null : DateTime.Parse(fields[13]);
                        var destinationPort = fields[14];
                        DateTime? eta = string.IsNullOrEmpty(fields[15]) ? (DateTime?) null : DateTime.Parse(fields[15]);
                        var length = EnterData.ConvertToDouble(fields[16]);
                        var breadth = EnterData.ConvertToDouble(fields[17]);
                        var draught = EnterData.ConvertToDouble(fields[18]);
                        var grossTonnage = EnterData.ConvertToDouble(fields[19]);
                        var deadWeight = EnterData.ConvertToDouble(fields[20]);
                        int? year = string.IsNullOrEmpty(fields[21]) ? (int?) null : Convert.ToInt32(fields[21]);
                        // Only Cargo, Other, Tanker and Tug rows are stored. Any other type
                        // matches no case and the row is skipped.
                        switch (vesselType)
                        {
                            case Vessel.VesselTypes.Cargo:
                            case Vessel.VesselTypes.Other:
                            case Vessel.VesselTypes.Tanker:
                            case Vessel.VesselTypes.Tug:
                            {
                                // MMSI is the match key. An existing vessel has its descriptive
                                // fields overwritten with the file's values, while a new one also
                                // gets a creation time and a next-properties-update time one day
                                // ahead.
                                var vessel = dao.Vessel.GetVesselByMMSI(mmsi);

                                if (vessel == null)
                                {
                                    vessel = new Vessel
                                    {
                                        Name = name,
                                        MMSI = mmsi,
                                        IMO = imo,
                                        DateCreated = DateTime.Now,
                                        DateUpdated = update,
                                        VesselType = vesselType,
                                        Length = length,
                                        Breadth = breadth,
                                        DeadWeight = deadWeight,
                                        Flag = flag,
                                        NextVesselPropertiesUpdateDateTime = DateTime.Now.AddDays(1)
                                    };
                                    // Year keeps its current value whenever the file leaves it
                                    // blank.
                                    if (year != null) vessel.Year = year.Value;
                                    // Saved and committed at once, before the voyage query below
                                    // filters on vessel.ID.
                                    scope.Save(vessel);
                                    scope.CommitWithoutClose();
                                }
                                else
                                {
                                    vessel.Name = name;
                                    vessel.MMSI = mmsi;
                                    vessel.IMO = imo;
                                    vessel.DateUpdated = update;
                                    vessel.VesselType = vesselType;
                                    vessel.Length = length;
                                    vessel.Breadth = breadth;
                                    vessel.DeadWeight = deadWeight;
                                    vessel.Flag = flag;
                                    if (year != null) vessel.Year = year.Value;
                                    scope.Update(vessel);
                                    scope.CommitWithoutClose();
                                }

                                // Loads all voyages of this vessel, orders them by UpdateDateTime
                                // and takes the latest.
                                var lastVoyage = dao.VehicleVoyage.GetAllQueryable().Where(x => x.Vehicle.ID == vessel.ID).OrderBy(x => x.UpdateDateTime)
                                                                           .ToList()
                                                                           .LastOrDefault();

                                // A new voyage starts when none exists or the destination differs.
                                // Otherwise the latest voyage's draught, ETA and update time are
                                // refreshed in place.
                                if (lastVoyage==null || lastVoyage.Destination!=destinationPort)
                                    vessel.AddNewVoyage(new VehicleVoyage() {Destination = destinationPort,Draught = draught,ETA = eta,UpdateDateTime=DateTime.UtcNow});
                                else
                                {
                                    lastVoyage.Draught = draught;
                                    lastVoyage.ETA = eta;
                                    lastVoyage.UpdateDateTime = DateTime.UtcNow;
                                    scope.Update(lastVoyage);
                                }

                                // Speed is divided by ten, so 125 is stored as 12.5. The status
                                // test uses the undivided value, so any speed above zero counts as
                                // underway.
                                vessel.AddNewPosition(new VehiclePosition
                                {
                                    Longitude = lon,
                                    Latitude = lat,
                                    Course = course,                                    
                                    Speed = speed / 10.0,
                                    VehicleStatusType = (speed > 0)
                                                            ? VehiclePosition.VehicleStatusTypes.Underway
                                                            : VehiclePosition.VehicleStatusTypes.Stopped,
                                    UpdateDateTime = update
                                });

                                // Cálculo del Peso Muerto si no está informado
                                if (Math.Abs(vessel.DeadWeight) < 0.00001 && (vessel.VesselType == Vessel.VesselTypes.Cargo || vessel.VesselType == Vessel.VesselTypes.Tanker || vessel.VesselType == Vessel.VesselTypes.Other) )
                                {
                                    // Estimation runs only when the stored dead weight is zero
                                    // within 0.00001 and the type is Cargo, Tanker or Other, so a
                                    // Tug is never estimated.
                                    double cb = 0;
                                    switch (vessel.VesselType)
                                    {
                                        case Vessel.VesselTypes.Cargo:
                                            cb = 0.72;
                                            break;
                                        case Vessel.VesselTypes.Tanker:
                                            cb = 0.88;
                                            break;
                                        case Vessel.VesselTypes.Other:
                                            cb = 0.85;
                                            break;
                                        default:
                                            cb = 0;
                                            // Para los otros tipos de barco el peso muerto no se puede calcular de esta forma
                                            break;

                                    }
                                    // Volume is length × breadth × draught × the type's block
                                    // coefficient. For a Cargo vessel of 100 × 20 with draught 8:
                                    // 11520 × 0.72... more precisely 100 × 20 × 8 × 0.72 = 11520,
                                    // times 1.025 gives 11808.
                                    var volumenDesplazado = vessel.Length*vessel.Breadth*draught*cb;
                                    var pesoAguaDesplazada = volumenDesplazado*1.025; // den acqua = 1.025 para agua salada; 1.0000 para agua dulce
                                    vessel.DeadWeight = pesoAguaDesplazada;
                                    // Marks the dead weight as computed rather than read from the
                                    // file.
                                    vessel.DeadWeightEstimated = true;
                                }

                                // Saves the vessel after its voyage, position and any estimated
                                // dead weight have been set.
                                scope.SaveOrUpdate(vessel);

                                break;
                            }
                        }
                }
            }
        }
    }
}
