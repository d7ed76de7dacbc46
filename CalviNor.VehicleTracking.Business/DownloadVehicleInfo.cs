/*
 * Downloads a compressed KML snapshot of ship positions, unpacks it, and parses its placemarks
 * with regular expressions into VesselView objects. Those objects are then stored as new vessels,
 * or as new positions of known vessels. A second pass picks up to five vessels whose next
 * properties-update time has come and scrapes each one's details page. It then copies non-empty
 * details, voyages and the next due time onto the stored records.
 * DownloadAndExtractVesselFileFromMarineTraffic returns a KML path or an empty string, and
 * UpdateVesselsPositionFromMarineTraffic reads such a path through ParseKMLMarineTraffic. Most
 * failures are logged and become null or empty results rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using CalviNor.Generic;
using CalviNor.Utils;
using CalviNor.VehicleTracking.DAL;
using CalviNor.VehicleTracking.Domain;
using Common.Logging;
using GeoAPI.Geometries;
using ICSharpCode.SharpZipLib.Zip;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.VehicleTracking.Business
{
    /// <summary>
    /// Holds no fields, so nothing is kept between calls. Each method gets its own logger and opens
    /// its own session scopes. The only inputs the methods share are
    /// Configuration.CurrentConfiguration and files on disk.
    /// </summary>
    public static class DownloadVehicleInfo
    {
        /// <summary>
        /// Updates the vessels position from marine traffic.
        /// Updates all vessels present in the sea.
        /// </summary>
        /// <param name="kmlFilename">The KML file to parse.</param>
        /// <param name="updatedDateTimeStamp">The updated date time stamp.</param>
        public static void UpdateVesselsPositionFromMarineTraffic(string kmlFilename, DateTime updatedDateTimeStamp)
        {
            // Each parsed vessel either becomes a new Vessel with a single position, or gets one
            // more position on its stored record. Every position in one call carries the same
            // updatedDateTimeStamp, not a time taken from the KML.
            var logger = LogManager.GetLogger(typeof(DownloadVehicleInfo));

            // ParseKMLMarineTraffic returns null when the file is missing or parsing throws, and
            // an empty list when no placemark fits the tracking area. Both cases end the call
            // before any session is opened.
            IList<VesselView> vesselViews = ParseKMLMarineTraffic(kmlFilename);

            //is there is any vessel to update?
            if (vesselViews == null || vesselViews.Count == 0)
                return;

            // A session scope is opened and disposed for each vessel in turn, so the database work
            // for one vessel is kept apart from the next.
            foreach (var vesselView in vesselViews)
            {
                //create a data context for process
                using (var sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
                {
                    var daWorker = new VehicleTrackingDAL(sessionScope);

                    // Stored vessels are matched by MMSI alone. An MMSI with no stored vessel
                    // takes the create branch, even if the same ship is stored under another MMSI.
                    var vessel = daWorker.Vessel.GetVesselByMMSI(vesselView.MMSI);

                    if (vessel == null) //create new vessel
                    {
                        try
                        {
                            //prepare new vessel in order to add position later
                            vessel = new Vessel(vesselView.Name, vesselView.Flag, vesselView.MMSI, vesselView.VesselType);
                            // Setting the due time one second before the snapshot makes the new
                            // vessel due at once. The properties pass selects vessels whose due
                            // time is at or before its own stamp. For example, a stamp of 12:00:00
                            // gives 11:59:59, so a properties run stamped 12:00:00 or later picks
                            // the vessel up.
                            vessel.NextVesselPropertiesUpdateDateTime = updatedDateTimeStamp.AddSeconds(-1);
                            // The vessel type and status come from the placemark's styleUrl only
                            // when the type filter is on. When it is off, they keep whatever
                            // defaults VesselView gives them.
                            var vesselPosition = new VehiclePosition(vesselView.Longitude, vesselView.Latitude,
                                                                    vesselView.SpeedCurrent, vesselView.SpeedHeading,
                                                                    vesselView.StatusType,
                                                                    updatedDateTimeStamp);

                            vessel.AddNewPosition(vesselPosition); //add position to list
                            //voyage enters only when updating properties!!
                            sessionScope.Save(vessel);
                        }
                        catch (Exception ex)
                        {
                            // All raw values of the failing placemark are logged so the bad input
                            // can be found again. The continue skips only this vessel, and the
                            // using block still disposes its scope.
                            logger.Error("Vessel Position Update: Error - creating new vessel", ex);
                            logger.Error("%%% DUMP CODE %%%:\n" + "Vessel:\t" + vesselView.MMSI +"Longitude:\t" + vesselView.Longitude + 
                                                "Latitude:\t" + vesselView.Latitude +  "Speed:\t" +  vesselView.SpeedCurrent +
                                               "Heading:\t" + vesselView.SpeedHeading + "Status:\t" + vesselView.StatusType.ToString());
                            continue;
                        }
                     }
                    else //update existing vessel
                    {
                        // A stored position is only replaced once more than
                        // VesselPositionUpdateInterval minutes have passed since the last one.
                        // Snapshots arriving more often than that are ignored for known ships. For
                        // example, with an interval of 10, a last position at 12:00 and a snapshot
                        // at 12:05, the ship is left unchanged. A ship without a position yet
                        // (added by hand) takes the first one.
                        if (vessel.LastPositionReceived == null || updatedDateTimeStamp > vessel.LastPositionReceived.UpdateDateTime.AddMinutes(Configuration.CurrentConfiguration.VesselPositionUpdateInterval))
                        {
                            try
                            {
                                // Only a new position is added here. Name, flag and type from the
                                // snapshot are not written to an existing vessel, so those fields
                                // change only in the properties pass.
                                vessel.AddNewPosition(new VehiclePosition(vesselView.Longitude,
                                                                           vesselView.Latitude, vesselView.SpeedCurrent,
                                                                           vesselView.SpeedHeading,
                                                                           vesselView.StatusType,
                                                                           updatedDateTimeStamp));

                                sessionScope.Update(vessel);
                            }
                            catch (Exception ex)
                            {
                                logger.Error("Vessel Position Update: Fail - updating existing vessel", ex);
                                logger.Error("%%% DUMP CODE %%%:\n" + "Vessel:\t" + vesselView.MMSI + "Longitude:\t" + vesselView.Longitude +
                                                    "Latitude:\t" + vesselView.Latitude + "Speed:\t" + vesselView.SpeedCurrent +
                                                   "Heading:\t" + vesselView.SpeedHeading + "Status:\t" + vesselView.StatusType.ToString());
                                continue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the vessels properties from marine traffic.
        /// Search in the vessels who have Properties last update greater then defined. And updates those only.
        /// </summary>
        /// <param name="updatedDateTimeStamp">The updated date time stamp.</param>
        public static void UpdateVesselsPropertiesFromMarineTraffic(DateTime updatedDateTimeStamp)
        {
            // Runs in two phases with separate session scopes. Phase one reads the due vessels and
            // downloads their details. Phase two reloads each vessel by ID, merges the details and
            // sets its next due time.
            var logger = LogManager.GetLogger(typeof(DownloadVehicleInfo));
            
            try
            {
                // Filled in the download loop and read in the save loop, where each view is
                // matched back to its vessel by MMSI.
                var vesselViews = new List<VesselView>();

                //create a data context for process
                IList<Vessel> vessels;

                // This first scope only reads the due vessels and is disposed before any web
                // request is made. No session is held open during the downloads and pauses.
                using (var sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
                {
                    var daWorker = new VehicleTrackingDAL(sessionScope);

                    // Take(5) limits each call to five vessels. With no OrderBy, which five of the
                    // due vessels come back is left to the data source. Vessels not picked stay
                    // due for later calls.
                    vessels =
                        daWorker.Vessel.GetAllQueryable()
                                .Where(x => x.NextVesselPropertiesUpdateDateTime <= updatedDateTimeStamp)
                                .Take(5)
                                .ToList();

                }
                

                //obtem as informacoes actuais de
                foreach (var vessel in vessels)
                {
                    try
                    {
                        // A null result from a web error adds no view. In the save loop, that
                        // vessel then gets the 24-hour push instead of an update.
                        VesselView vesselView = GetVesselPropertiesFromMartineTraffic(vessel.MMSI);
                        if (vesselView != null)
                        {
                            vesselViews.Add(vesselView);
                            logger.Info("Updating Vessel with MMSI: " + vesselView.MMSI);

                            if (vesselView.PortDestinationETA != null)
                                logger.Debug("Vessel with MMSI: " + vesselView.MMSI + " will arrive to port at: " +
                                             vesselView.PortDestinationETA.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                            else
                                logger.Debug("Vessel with MMSI: " + vesselView.MMSI + " has no arrival eta!!");
                        }

                        // The pause follows every request, whether or not details were found,
                        // which spaces the requests to the site. Thread.Sleep reads the configured
                        // value as milliseconds.
                        System.Threading.Thread.Sleep(Configuration.CurrentConfiguration.ThreadSleepTimeAfterDownloadRequest);
                    }
                    catch (Exception ex)
                    {
                        //stop updating properties!!! something has failed
                        logger.Error("Error while creating the vessel view. Vessel:" + vessel.MMSI, ex);
                        // Returning here drops every view gathered so far. None of this call's
                        // vessels are saved, so all keep their old due time and are picked again
                        // next call.
                        return;
                    }
                }

                 //update vessels
                try
                {
                    using (var sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
                    {
                        var daWorker = new VehicleTrackingDAL(sessionScope);

                        foreach (var vessel in vessels)
                        {
                            logger.Debug("Updating Properties from Vessel (before saving):" + vessel.MMSI);
                            try
                            {
                                // The vessel is read again by ID inside this scope, and only this
                                // copy is changed and passed to Update. The list from the first
                                // scope supplies only IDs and MMSIs.
                                var updateVesselWithProperties = daWorker.Vessel.GetByID(vessel.ID);

                                // If the same MMSI was scraped twice, FirstOrDefault takes the
                                // first view.
                                var vesselView =
                                    vesselViews.Where(v => v.MMSI == vessel.MMSI).FirstOrDefault();

                                // A vessel whose details could not be fetched is pushed 24 hours
                                // from the local clock, not from updatedDateTimeStamp. For
                                // example, a failure at 12:00 makes it due again at 12:00 the next
                                // day.
                                if (vesselView == null)
                                {
                                    //if value as not been found! update with 24 hours in order to not make 
                                    //see end of day be near again!
                                    updateVesselWithProperties.NextVesselPropertiesUpdateDateTime =
                                        DateTime.Now.AddHours(24);
                                    sessionScope.Update(updateVesselWithProperties);
                                    continue; //next vessel.
                                }

                                //update only "valid" properties (not empty values)
                                if (String.Compare(updateVesselWithProperties.Name.Trim(), vesselView.Name, StringComparison.InvariantCultureIgnoreCase) != 0 ||
                                    String.Compare((updateVesselWithProperties.Flag ?? "").Trim(), vesselView.Flag, StringComparison.InvariantCultureIgnoreCase) != 0)
                                {
                                    // WARNING !!!
                                    // ---------------
                                    // A name changed is not supposed to happened in the properties Update service.
                                    // We should take in attention the permanency of the clients.Changing clients names
                                    // will lead to inconsistent client name in the client table and in the history table
                                    if (!String.IsNullOrEmpty(vesselView.Name))
                                        updateVesselWithProperties.Name = vesselView.Name;
                                    // Name and flag are each overwritten only when the scraped
                                    // value is non-empty. This happens only when either one
                                    // differs, ignoring case and spaces around the stored value.
                                    // An empty scraped name, from a title without a dash, keeps
                                    // the stored name.
                                    if (!String.IsNullOrEmpty(vesselView.Flag))
                                        updateVesselWithProperties.Flag = vesselView.Flag;
                                }

                                // The photo link changes only when the scraped link is non-empty
                                // and differs ignoring case. A page with no photo keeps the old
                                // link.
                                if (!String.IsNullOrEmpty(vesselView.Photo) &&
                                    String.Compare(updateVesselWithProperties.Photo, vesselView.Photo, StringComparison.InvariantCultureIgnoreCase) != 0)
                                {
                                    updateVesselWithProperties.Photo = vesselView.Photo;
                                }

                                // Only an empty stored IMO is filled. The scraped IMO can be empty
                                // too, which leaves the field empty so a later call tries again.
                                if (String.IsNullOrEmpty(updateVesselWithProperties.IMO)) //IMO número deve ser único e não deve ser alterado
                                {
                                    updateVesselWithProperties.IMO = vesselView.IMO;
                                }
                                // Year is filled once, from 0 to a scraped non-zero value. A
                                // failed year parse gives 0 and changes nothing.
                                if (updateVesselWithProperties.Year == 0 &&
                                    vesselView.Year != 0)
                                {
                                    updateVesselWithProperties.Year = vesselView.Year;
                                }
                                // Length and breadth are set as a pair, and only when both scraped
                                // values are non-zero. If either stored value is 0, both are
                                // replaced: a stored 120 by 0 with a scraped 121 by 18 becomes 121
                                // by 18.
                                if ((updateVesselWithProperties.Breadth.Equals(0) || updateVesselWithProperties.Length.Equals(0)) &&
                                    !vesselView.Breadth.Equals(0) && !vesselView.Length.Equals(0))
                                {
                                    updateVesselWithProperties.Breadth = vesselView.Breadth;
                                    updateVesselWithProperties.Length = vesselView.Length;
                                }
                                // Dead weight is filled only while it is 0, so a later, different
                                // figure does not overwrite it.
                                if (updateVesselWithProperties.DeadWeight.Equals(0) &&
                                    !vesselView.DeadWeight.Equals(0))
                                {
                                    updateVesselWithProperties.DeadWeight = vesselView.DeadWeight;
                                }

                                // The first voyage of a ship is created here. A further voyage is
                                // only added when a draught above zero was already recorded and
                                // the new one differs.
                                if (updateVesselWithProperties.LastVoyageReceived == null ||
                                    updateVesselWithProperties.LastVoyageReceived.Draught > 0 && //not a new voyage.
                                    !updateVesselWithProperties.LastVoyageReceived.Draught.Equals(vesselView.Draught))
                                {
                                    //add new voyage if new Draught
                                    updateVesselWithProperties.AddNewVoyage(new VehicleVoyage(vesselView.PortDestination, vesselView.PortDestinationETA,
                                           vesselView.Draught, updatedDateTimeStamp));
                                }

                                // The next due time is the port ETA plus the interval when that
                                // ETA is later than the current due time. Otherwise it is the
                                // stamp plus the interval. With an interval of 60, a stamp of
                                // 12:00 and a due time of 11:59, an ETA of 18:00 gives 19:00. An
                                // ETA of 11:00, or no ETA, gives 13:00.
                                if (vesselView.PortDestinationETA != null)
                                {
                                    if (vesselView.PortDestinationETA > updateVesselWithProperties.NextVesselPropertiesUpdateDateTime)
                                    {
                                        updateVesselWithProperties.NextVesselPropertiesUpdateDateTime =
                                            vesselView.PortDestinationETA.Value.AddMinutes(
                                                Configuration.CurrentConfiguration.VesselPropertiesUpdateInterval);
                                    }else
                                    {
                                        updateVesselWithProperties.NextVesselPropertiesUpdateDateTime =
                                            updatedDateTimeStamp.AddMinutes(Configuration.CurrentConfiguration.VesselPropertiesUpdateInterval);
                                    }
                                }
                                else
                                {
                                    updateVesselWithProperties.NextVesselPropertiesUpdateDateTime =
                                          updatedDateTimeStamp.AddMinutes(Configuration.CurrentConfiguration.VesselPropertiesUpdateInterval);
                                }
                                // An exception on any vessel returns at once. Vessels after it in
                                // the list keep their old due time and stay due.
                                sessionScope.Update(updateVesselWithProperties);
                            }
                            catch (Exception ex)
                            {
                                //stop updating properties!!! something has failed
                                logger.Error("Fail while saving the vessel update. Vessel:" + vessel.MMSI, ex);
                                return;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    //something has failed bad
                    logger.Error("Failure on updating process!!", ex);
                    return;
                }

                // Logged only when both loops finish without returning early.
                logger.Info("Updating Vessel Complete");
            }
            catch (Exception ex)
            {
                // This outer catch covers the selection query and anything outside the inner try
                // blocks, such as opening the first scope.
                logger.Error("Ups! This was an not supposed to happed!!!", ex);
            }
        }

        /// <summary>
        /// Accepts only cargo, tanker and fishing vessels with a non-zero dead weight, and cargo
        /// and tanker also need at least 100. A fishing boat of 50 passes, a tanker of 50 fails,
        /// and any type with 0 fails.
        /// </summary>
        private static bool vesselTypeFilter(Vessel vessel)
        {
            if (vessel.VesselType != Vessel.VesselTypes.Cargo &&
                vessel.VesselType != Vessel.VesselTypes.Tanker &&
                vessel.VesselType != Vessel.VesselTypes.Fishing)
                return false;

            if (vessel.DeadWeight == 0)
                return false;

            if (vessel.DeadWeight < 100 && // only cares about deadWeight minimum value if it is not a fish
                vessel.VesselType != Vessel.VesselTypes.Fishing)
                return false;

            return true;
        }

        private static VehiclePosition getVesselPosition(Vessel vessel, VesselView vesselView, DateTime updatedDateTimeStamp)
        {
            // Builds a position from the snapshot and links it to the vessel through Vehicle. The
            // position-update method instead passes positions to AddNewPosition without setting
            // Vehicle.
            return new VehiclePosition(vesselView.Longitude, vesselView.Latitude,
                                        vesselView.SpeedCurrent, vesselView.SpeedHeading,
                                        vesselView.StatusType, 
                                        updatedDateTimeStamp)
            { Vehicle = vessel };
        }

        private static VehicleVoyage getVesselVoyage(Vessel vessel, VesselView vesselView, DateTime updatedDateTimeStamp)
        {
            //if has voyage information updates also voyage
            if (vesselView.PortDestination != null || vesselView.PortDestinationETA != null)
            {
                return new VehicleVoyage(vesselView.PortDestination, vesselView.PortDestinationETA,
                                          vesselView.Draught, updatedDateTimeStamp)
                {
                    Vehicle = vessel
                };
            }

            return null;
        }


        /// <summary>
        /// Returns the path of the extracted KML, or an empty string when the download gave no
        /// usable file or extraction failed. The downloaded archive is removed by the extraction
        /// step either way.
        /// </summary>
        public static string DownloadAndExtractVesselFileFromMarineTraffic(string downloadLink)
        {
            //get to kmz file
            string kmzFilename = DownloadFileFromMarineTraffic(downloadLink);

            //if the file is downloaded then extract it
            if (kmzFilename != string.Empty)
                return ExtractKmlFileFromMarineTraffic(kmzFilename);
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds a temp path from the system temp-file name with a GUID appended after the .tmp
        /// extension. While a file of that name exists, it builds another. The storage-directory
        /// name set first is returned only if that code throws.
        /// </summary>
        private static string getTempFile()
        {
            var logger = LogManager.GetLogger(typeof(DownloadVehicleInfo));

            string filename = Path.Combine(Configuration.CurrentConfiguration.StorageDirectory, "tempFile" + DateTime.Now.ToString("yyyyMMdd_HHmmss_ttt") + ".tmp");

            try
            {
                filename  = Path.GetTempFileName() + Guid.NewGuid();

                //to be safe, an validation have to be done. If the file exists (hard to happend) regenerate it again
                logger.Debug("Temp File: " + filename);
                while (File.Exists(filename))
                {
                    filename = Path.GetTempFileName() + Guid.NewGuid();
                    logger.Debug("File already existed.");
                }
            }
            catch (Exception)
            {
                logger.Error("File error generating file.");
            }

            return filename;
        }


        /// <summary>
        /// Streams the response to a temp file, then accepts the file only if it is larger than
        /// 20000 bytes. Every other outcome deletes the file and returns an empty string, so an
        /// empty string always means no file to extract.
        /// </summary>
        public static string DownloadFileFromMarineTraffic(string downloadLink)
        {
            var logger = LogManager.GetLogger(typeof(DownloadVehicleInfo));

            // The temp path is taken before the request, so each error branch below can delete
            // whatever was partly written to it.
            string tempfilename = getTempFile();

            logger.Debug("Download KML File: Get file from web...");

            try
            {
                var webRequest = (HttpWebRequest)WebRequest.Create(new Uri(downloadLink));
                webRequest.Method = "GET";
                webRequest.ServicePoint.Expect100Continue = false;
                webRequest.ServicePoint.MaxIdleTime = 2000; // SPEED 
                webRequest.UserAgent = "GoogleEarth/7.1.1.1888(Windows;Microsoft Windows (6.2.9200.0);pt-PT;kml:2.2;client:Free;type:default)";

                using (var webResponse = (HttpWebResponse)webRequest.GetResponse())
                {
                    using (var reader = new BinaryReader(webResponse.GetResponseStream()))
                    {
                        using (var outputStream = new FileStream(tempfilename, FileMode.Create))
                        {
                            using (var writer = new BinaryWriter(outputStream))
                            {
                                const int bufferSize = 4096;

                                // ReadBytes returns fewer than 4096 bytes only at the end of the
                                // stream, and an empty array after that. The loop stops on the
                                // first empty read.
                                var buffer = reader.ReadBytes(bufferSize);

                                while (buffer.Length > 0)
                                {
                                    writer.Write(buffer);

                                    writer.Flush();

                                    buffer = reader.ReadBytes(bufferSize);
                                }
                                writer.Flush();
                                writer.Close();
                            }
                            outputStream.Close();
                        }
                        reader.Close();
                    }
                    webResponse.Close();
                }
            }
            catch (System.Net.Sockets.SocketException err) // Connecting to remote host failed
            {
                // delete temp file
                FileHandler.DeleteFileSafe(tempfilename);

                logger.Error("UpdateVesselsPositionFromMarineTraffic: Finish (KMZ Donwload has failed)", err);
            }
            catch (WebException webEx)
            {
                // delete temp file
                FileHandler.DeleteFileSafe(tempfilename);

                // Known failures are told apart by their exact message text and logged as
                // warnings. Any other message falls through to the error log with the full
                // exception.
                if (webEx.Message == "The remote server returned an error: (500) Internal Server Error.")
                    logger.Warn("Download KMZ file - Not downloaded [505 - Internal Server]");
                else if (webEx.Message == "The request was aborted: The operation has timed out" || webEx.Message == "The operation has timed out")
                    logger.Warn("Download KMZ file - Not downloaded [Timed out]");
                else if (webEx.Message == "The remote server returned an error: (404) Not Found.")
                    logger.Warn("Download KMZ file - Not downloaded [404 - Not found]");
                else if (webEx.Message == "Unable to connect to the remote server")
                    logger.Warn("Download KMZ file - Not downloaded [Unable to connect]");
                else logger.Error("Download KMZ file - Not downloaded:\n", webEx);
            }
            catch (Exception err) // Connecting to remote host failed
            {
                // delete temp file
                FileHandler.DeleteFileSafe(tempfilename);

                logger.Error("UpdateVesselsPositionFromMarineTraffic: Finish (KMZ Donwload failed) - Unknown Failure", err);
            }
            //
            // if there is some error with downloading the fle stop.
            if (File.Exists(tempfilename) && new FileInfo(tempfilename).Length > 20000) //KML less then 20 KB is not valid
            {
                // Reached only with a file of more than 20000 bytes. When enabled, a timestamped
                // copy is written to the storage directory, which is created if missing. A failed
                // copy is logged, but the temp file is still returned.
                if (Configuration.CurrentConfiguration.SaveCopyOfDownloadedKmzFile)
                {
                    // The copy name carries the local date and time to the second.
                    var backupFilePath = "MarineTraffic_" + DateTime.Now.ToString("yyyyMMdd.HHmmss") + ".kmz";
                    if (backupFilePath != null)
                    {
                        try
                        {
                            if (!Directory.Exists(Configuration.CurrentConfiguration.StorageDirectory))
                            {
                                Directory.CreateDirectory(Configuration.CurrentConfiguration.StorageDirectory);
                            }
                            File.Copy(tempfilename,Path.Combine(Configuration.CurrentConfiguration.StorageDirectory, backupFilePath));
                            
                            logger.Info("KMZ File copy to: " + Path.Combine(Configuration.CurrentConfiguration.StorageDirectory, backupFilePath));
                        }
                        catch (Exception err)
                        {
                            //if fails stops because is not safe to proced!!
                            logger.Error("Download KMZ File: Fail! The file could not be saved.", err);
                        }
                    }
                }

                // The returned path still holds the compressed archive, not KML;
                // ExtractKmlFileFromMarineTraffic turns it into a KML path.
                logger.Debug("Download KMZ File: Complete with success!");

                //return the path to the decompressed file
                // the fastZip with extract it to the current directory
                return tempfilename;
            }

            // Reached when no file exists or it is 20000 bytes or smaller. Deleting here also
            // removes a short file left by a response that ended early.
            FileHandler.DeleteFileSafe(tempfilename);
            return string.Empty;
        }

        /// <summary>
        /// Unpacks the archive into a fixed folder under the system temp path and renames the
        /// expected doc.kml entry with a timestamp. It returns that new path. The archive itself is
        /// deleted in finally, whether or not extraction worked.
        /// </summary>
        public static string ExtractKmlFileFromMarineTraffic(string kmzFile)
        {
            var logger = LogManager.GetLogger(typeof (DownloadVehicleInfo));

            // The same folder is used on every call, so extraction overwrites any doc.kml or other
            // same-named entry already there.
            string extractPath = Path.Combine(Path.GetTempPath(), "Action Modulers");

            try
            {
                extractZipEntries(kmzFile, extractPath);


                // Appending the local time to the second gives each extracted KML its own name.
                // That frees doc.kml for the next extraction.
                var Filename = Path.Combine(extractPath, "doc" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".kml");
   
                try
               {
                   // An archive without a doc.kml entry makes the move throw. The inner catch then
                   // returns an empty string without logging.
                   File.Move(Path.Combine(extractPath, "doc.kml"), Filename);
                }
                catch (Exception downloadex)
                {
                    // delete temp file
                    FileHandler.DeleteFileSafe(Path.Combine(extractPath, "doc.kml"));
                    return string.Empty;
                }

                // Filename is already a full path under extractPath. Path.Combine returns its
                // second argument when that argument is rooted, so the result equals Filename.
                return Path.Combine(extractPath, Filename);

            }
            catch (ZipException err)
            {
                // One specific archive message is logged as a warning and every other zip error as
                // an error. Both then try to keep a copy of the archive.
                if (err.Message == "ICSharpCode.SharpZipLib.Zip.ZipException: Cannot find central directory")
                {
                    logger.Warn("Extract KMZ file Fail : [Cannot find central directory]");
                }
                else
                {
                    logger.Error("Extract KMZ file: Fail while extracting KMZ file (" + kmzFile + ")!", err);
                }

                // zip file is possible  that is corrupt so try to copy it to work directory!!
                try
                {
                    // The copy keeps the archive's base name plus a timestamp and a .kmz
                    // extension. In this branch it is made whatever the
                    // SaveCopyOfDownloadedKmzFile setting is, unlike the general-failure branch
                    // below.
                    var currentFilename = Path.GetFileNameWithoutExtension(kmzFile) + DateTime.Now.ToString(".yyyyMMdd.HHmmss") + ".kmz";
                    File.Copy(kmzFile,Path.Combine(Configuration.CurrentConfiguration.StorageDirectory,currentFilename));
                }
                catch (Exception copyEx)
                {
                    logger.Error("Extract KMZ file: Fail! The file could not be copied.", copyEx);
                }
               
            }
            catch (Exception ex)
            {
                // Other failures, such as file errors during extraction, keep a copy only when
                // SaveCopyOfDownloadedKmzFile is on.
                logger.Error("Extract file: Fail while extracting KMZ file (" + kmzFile + ")!", ex);
                
                //if zip file has invalid format on first download save it have a backup file
                if (Configuration.CurrentConfiguration.SaveCopyOfDownloadedKmzFile)
                {
                    //no matter special characters because file will never be supost to be saved in the case of error.
                    try
                    {
                        File.Copy(kmzFile, Path.Combine(Configuration.CurrentConfiguration.StorageDirectory,
                                                       "ExtractError" + DateTime.Now.ToString("yyyy-MM-dd_HH.mm.ss") +
                                                       ".zip"));
                    }
                    catch (Exception copyEx)
                    {
                        logger.Error("Extract KMZ file: Fail on copy for backup! The file could not be copied.", copyEx);
                    }

                }
            }
            finally
            {
                //finally delete the downloaded file, extracted or invalid, in order to make a new download attempt!
                FileHandler.DeleteFileSafe(kmzFile);
            }

            // Reached after either catch, so callers get an empty string for every failure path.
            return string.Empty;
        }

        /// <summary>
        /// Writes each file entry under targetDirectory and keeps its folder layout. Entries whose
        /// full path resolves outside the target, such as names climbing with "..", are skipped.
        /// File.Create overwrites existing files.
        /// </summary>
        private static void extractZipEntries(string zipFilename, string targetDirectory)
        {
            // The trailing separator makes the prefix check match whole folder names. With a base
            // of C:\t\, a path such as C:\tx\a does not start with it and is skipped.
            string basePath = Path.GetFullPath(targetDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

            using (var zipFile = new ZipFile(zipFilename))
            {
                foreach (ZipEntry entry in zipFile)
                {
                    string entryPath = Path.GetFullPath(Path.Combine(basePath, entry.Name));
                    if (!entryPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                        continue;

                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(entryPath);
                        continue;
                    }
                    // Entries that are neither a directory nor a file are skipped.
                    if (!entry.IsFile)
                        continue;

                    // Parent folders are created first, because an archive need not list its
                    // directories as entries.
                    Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                    using (var input = zipFile.GetInputStream(entry))
                    using (var output = File.Create(entryPath))
                    {
                        input.CopyTo(output);
                    }
                }
            }
        }

        /// <summary>
        /// Parses the KML file that came from the procedure DownloadFileFromMarineTraffic.
        /// </summary>
        /// <param name="kmlFilename">The KML file.</param>
        /// <returns>A list with all vessel information inside </returns>
        public static IList<VesselView> ParseKMLMarineTraffic(string kmlFilename)
        {
            var logger = LogManager.GetLogger(typeof (DownloadVehicleInfo));
            var vesselViews = new List<VesselView>();

            // A missing file gives null, not an empty list, and the caller checks for both.
            if (!File.Exists(kmlFilename))
            {
                logger.Error("File not found: " + kmlFilename);
                return null;
            }

            try
            {
                // The document is loaded as XML only to get its markup back as one string through
                // InnerXml. Every field is then cut out with regular expressions, so tags and
                // escaped text must match exactly, apart from letter case.
                var xmlFile = new XPathDocument(kmlFilename);
                XPathNavigator nav = xmlFile.CreateNavigator();

                // (.|\n)*? is a lazy match across lines, so each match ends at the first closing
                // tag after its start. Group 1 is never read; each field is the whole match with
                // its tags replaced away.
                var rgxPlacemark = new Regex("<Placemark>((.|\n)*?)</Placemark>", RegexOptions.IgnoreCase);
                var rgxName = new Regex("<name>((.|\n)*?)</name>", RegexOptions.IgnoreCase);
                var rgxStyleUrl = new Regex("<styleUrl>((.|\n)*?)</styleUrl>", RegexOptions.IgnoreCase);
                var rgxCoordinate = new Regex("<coordinates>((.|\n)*?)</coordinates>", RegexOptions.IgnoreCase);
                var rgxSpeed = new Regex("Speed/Course:&lt;/b&gt;&amp;nbsp;((.|\n)*?)&amp;deg;", RegexOptions.IgnoreCase);
                var rgxFlag = new Regex("Flag:&lt;/b&gt;&amp;nbsp;((.|\n)*?)&amp;nbsp;&lt;img", RegexOptions.IgnoreCase);
                var rgxMmsi = new Regex("www.marinetraffic.com/ais/shipdetails.aspx((.|\n)*?)\"&gt;&lt;", RegexOptions.IgnoreCase);

                //if size is not defined, tracking ship will be not showned
                IPolygon trackingArea = VehicleTrackingHandler.PolygonWindow();

                // Placemarks are handled in document order. Each is kept only when its required
                // parts are present and its point lies inside the tracking polygon; any other
                // placemark is skipped with continue.
                foreach (Match match in rgxPlacemark.Matches(nav.InnerXml))
                {
                    var vesselView = new VesselView();

                    Match matchData = rgxName.Match(match.Value);
                    // A placemark without a name gets an empty string, because a failed Match has
                    // an empty Value.
                    vesselView.Name = matchData.Value.Replace("<name>", "").Replace("</name>", "");

                    matchData = rgxStyleUrl.Match(match.Value);

                    // With the filter off, type and status are never set, and every placemark goes
                    // on to the coordinate step whatever its style.
                    if (Configuration.CurrentConfiguration.FilterVesselTypebyCargoFishingTanker)
                    {
                        // A placemark without a styleUrl has no type and is skipped.
                        // Substring(46) assumes every styleUrl value has a fixed prefix of at
                        // least 46 characters. A shorter value throws, and the outer catch then
                        // drops the whole file's results, returning null rather than a partial
                        // list.
                        if (!matchData.Success)
                            continue;
                        // Colour words are looked for in the remaining suffix in the order brown,
                        // green, red, mapping to fishing, cargo and tanker. A suffix holding both
                        // brown and red counts as fishing, and a suffix with none of them drops
                        // the placemark.
                        string type = matchData.Value.Replace("<styleUrl>", "").Replace("</styleUrl>", "").Substring(46);

                        //The current types to show only.
                        if (type.Contains("brown"))
                            vesselView.VesselType = Vessel.VesselTypes.Fishing;
                        else if (type.Contains("green"))
                            vesselView.VesselType = Vessel.VesselTypes.Cargo;
                        else if (type.Contains("red"))
                            vesselView.VesselType = Vessel.VesselTypes.Tanker;
                        else
                            continue;

                        //check for Status (Anchored, Under way)
                        if (type.Contains("_"))
                        {
                            // Any underscore in the suffix marks the vessel as anchored; without
                            // one it is marked under way.
                            vesselView.StatusType = VehiclePosition.VehicleStatusTypes.Anchored; // moored
                        }
                        else
                        {
                            vesselView.StatusType = VehiclePosition.VehicleStatusTypes.Underway; // Under Way
                        }
                    }
                    matchData = rgxCoordinate.Match(match.Value);
                    // The coordinate text is split on commas and must hold at least a longitude
                    // then a latitude, in that order. A placemark with no coordinates is skipped.
                    if (!matchData.Success)
                        continue;
                    // For example, "10.5,55.2,0" splits into 10.5 as longitude and 55.2 as
                    // latitude. A third altitude part is ignored.
                    string[] longitudeLatitude = matchData.Value.Replace("<coordinates>", "").Replace("</coordinates>", "").Split(',');
                    vesselView.Longitude = EnterData.ConvertToDouble(longitudeLatitude[0]);
                    vesselView.Latitude = EnterData.ConvertToDouble(longitudeLatitude[1]);

                    //if data fit window location, just add information
                    if (trackingArea.Contains(vesselView.Position))
                    {
                        matchData = rgxSpeed.Match(match.Value);
                        // The description arrives HTML-escaped inside the KML, so the markers are
                        // matched in their escaped form. The remaining "speed knots/course" text
                        // is split on "/": the first part is the speed and the second is the
                        // heading. A placemark without it is skipped.
                        if (!matchData.Success)
                            continue;
                        // For example, "Speed/Course:&lt;/b&gt;&amp;nbsp;12.3 knots/245&amp;deg;"
                        // leaves "12.3 knots/245", which gives a speed of 12.3 and a heading of
                        // 245.
                        string[] velocity = matchData.Value.Replace("Speed/Course:&lt;/b&gt;&amp;nbsp;", "")
                                                      .Replace("&amp;deg;", "")
                                                      .Split('/');

                        vesselView.SpeedCurrent = EnterData.ConvertToDouble(velocity[0].Replace("knots", "").Trim());
                        vesselView.SpeedHeading = EnterData.ConvertToDouble(velocity[1]);

                        matchData = rgxFlag.Match(match.Value);
                        // A missing flag gives an empty string; unlike a missing speed or MMSI, it
                        // does not skip the placemark.
                        vesselView.Flag = matchData.Value.Replace("Flag:&lt;/b&gt;&amp;nbsp;", "").Replace("&amp;nbsp;&lt;img", "");

                        matchData = rgxMmsi.Match(match.Value);
                        // Substring(6) drops a fixed six-character query prefix left in front of
                        // the MMSI once the page path is removed. A placemark without the details
                        // link has no MMSI and is skipped.
                        if (!matchData.Success)
                            continue;
                        vesselView.MMSI = matchData.Value.Replace("www.marinetraffic.com/ais/shipdetails.aspx", "").Replace("\"&gt;&lt;", "").Substring(6);

                        // Only placemarks inside the area that passed every required check reach
                        // the list.
                        vesselViews.Add(vesselView);

                    }
                }
                // An empty list is returned when the file held no matching placemark.
                return vesselViews;
            }
            catch (Exception ex)
            {
                // Any exception thrown for any placemark discards the whole list built so far, for
                // example a coordinate text with no comma. The caller then sees null.
                logger.Error("An unexpected failure occurred while parsing the KML file", ex);
                return null;
            }
        }


        /// <summary>
        /// Downloads the details page for one MMSI, using the configured base address with the MMSI
        /// appended. Each field is read in its own try, so a failing field is logged and left at
        /// its default while the rest are still read. Any web or other outside error returns null.
        /// </summary>
        public static VesselView GetVesselPropertiesFromMartineTraffic(string mmsi)
        {
            VesselView vesselView = new VesselView();

            var logger = LogManager.GetLogger(typeof(DownloadVehicleInfo));

            vesselView.MMSI = mmsi;
           
            //base uri
            var serverUri = new Uri(Configuration.CurrentConfiguration.MarineTrafficShipDetailsUrl + mmsi);
            
            var sb = new StringBuilder();
            try
            {
                var request = (HttpWebRequest) WebRequest.Create(serverUri);
                request.ServicePoint.Expect100Continue = false;
                request.ServicePoint.MaxIdleTime = 2000; //SPEED!!
                request.KeepAlive = false; //SPEED!!

                using (var response = (HttpWebResponse) request.GetResponse())
                {
                    using (var stream = new StreamReader(response.GetResponseStream(), Encoding.UTF7))
                    {
                        sb.Append(stream.ReadToEnd());

                        try
                        {
                            //get name of vessel Uses regular expressions to parse data
                            var rgxVesselName = new Regex("<title>((.|\n)*?)</title>", RegexOptions.IgnoreCase);
                            Match matchData = rgxVesselName.Match(sb.ToString());

                            // The title match keeps its closing </title> tag in the text. Only the
                            // part before the first dash is used as the name, so the tail does not
                            // matter. A name that itself contains a dash is cut at that dash.
                            string name = matchData.Value.Replace("<title>", "").Replace("</h1>", "").Trim();

                            // The title is expected to have the form "NAME - ...". Without a dash
                            // the name is set to empty, and the update step then keeps the stored
                            // name.
                            string[] nameParts = name.Split('-');
                            if (nameParts.Length > 1)
                                vesselView.Name = nameParts[0].TrimEnd().TrimStart();
                            else
                            {
                                vesselView.Name = "";
                                logger.Error("Vessel Properties: Vessel name has failed (Vessel + " + mmsi + ") :: " + name);
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Vessel Properties: Vessel name has failed in parsing (Vessel + " + mmsi + ")", ex);
                        }

                        try
                        {
                            //get flag Uses regular expressions to parse data
                            var rgxVesselFlag = new Regex("flag:((.|\n)*?)\"", RegexOptions.IgnoreCase);
                            Match matchData = rgxVesselFlag.Match(sb.ToString());

                            // Substring(5) drops the five characters of "flag:" from the match.
                            // With no match the Value is empty, Substring throws, and the local
                            // catch logs it and leaves Flag unset.
                            string flag = matchData.Value.Substring(5).Replace("\"", "").Trim();
                            vesselView.Flag = flag;
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Vessel Properties: Vessel flag has failed in parsing (Vessel + " + mmsi + ")", ex);
                        }

                        try
                        {
                            //get IMO Uses regular expressions to parse data
                            var rgxVesselIMO = new Regex("<span>IMO:((.|\n)*?)</b>", RegexOptions.IgnoreCase);
                            Match matchData = rgxVesselIMO.Match(sb.ToString());

                            // The label is removed only in its exact form "<span>IMO: </span>",
                            // then the bold tags. With no match, IMO becomes an empty string.
                            vesselView.IMO = matchData.Value.Replace("<span>IMO: </span>", "").Trim().Replace("<b>", "").Replace("</b>", "");
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Vessel Properties: Vessel IMO has failed in parsing (Vessel + " + mmsi + ")", ex);
                        }

                        try
                        {
                            //get Year Uses regular expressions to parse data
                            var rgxVesselYear = new Regex("<span>Year Built:((.|\n)*?)</b>", RegexOptions.IgnoreCase);
                            Match matchData = rgxVesselYear.Match(sb.ToString());

                            int year = 0;
                            // The label, the surrounding spaces and the bold tags are removed,
                            // leaving only the year text.
                            string yearValue = matchData.Value.Replace("<span>Year Built: </span>", "").Trim().Replace("<b>", "").Replace("</b>", "");
                            if (yearValue.Length > 0)
                            {
                                // TryParse leaves year at 0 for text such as "-" or "N/A". The
                                // update step reads 0 as not known.
                                Int32.TryParse(yearValue, out year);
                            }

                            vesselView.Year = year;
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Vessel Properties: Vessel year has failed in parsing (Vessel + " + mmsi + ")", ex);
                        }

                        try
                        {
                            //get Breadth and Length Uses regular expressions to parse data
                            var rgxVesselBeamLength = new Regex("<span>Length Ã\u0097 Breadth:((.|\n)*?)</b>", RegexOptions.IgnoreCase);
                            Match matchData = rgxVesselBeamLength.Match(sb.ToString());
                            
                            string data =   matchData.Value.Replace("<span>Length Ã\u0097 Breadth: </span>", "").Trim().Replace("<b>", "").Replace("</b>", "");
                            // Empty or "N/A" text leaves both dimensions at their defaults.
                            if (data != "" && data != "N/A")
                            {
                                try
                                {
                                    // "m" is removed before upper-casing and the text is split on
                                    // X. For example, "183m &times; 32m" becomes "183 X 32",
                                    // giving a length of 183 and a breadth of 32.
                                    string dimensionsText = data.Replace("&times;", "X");

                                    var dimensions = dimensionsText.Replace("m", "")
                                                          .ToUpper()
                                                          .Split('X');
                                    
                                    // Anything other than exactly two non-empty parts leaves the
                                    // dimensions unset.
                                    if (dimensions.Length == 2 && dimensions[0].Length >0  && dimensions[1].Length>0)
                                    {
                                        vesselView.Length = EnterData.ConvertToDouble(dimensions[0]);
                                        vesselView.Breadth = EnterData.ConvertToDouble(dimensions[1]);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    vesselView.Length = 0;
                                    vesselView.Breadth = 0;
                                    logger.Error(
                                        "Vessel Properties: Vessel dimensions (Length x Breadth) has failed in parsing - step 1 - (Vessel + " +
                                        mmsi + ")", ex);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Vessel Properties: Vessel dimensions (Length x Breadth) has failed in parsing - step 2- (Vessel + " + mmsi + ")", ex);
                        }

                        try
                        {
                            //get DeadWeight Uses regular expressions to parse data
                            var rgxVesselDeaweight = new Regex("<span>DeadWeight:((.|\n)*?)</b>", RegexOptions.IgnoreCase);
                            Match matchData = rgxVesselDeaweight.Match(sb.ToString());

                            // The value is taken from the first <b> to the end of the match. Then
                            // the tags and every letter t are removed, so "<b>45000 t</b>" gives
                            // 45000.
                            string data = matchData.Value.Substring(matchData.Value.IndexOf("<b>"), matchData.Value.Length - matchData.Value.IndexOf("<b>"));

                            vesselView.DeadWeight =
                                EnterData.ConvertToDouble(
                                    data.Replace("<b>", "").Replace("</b>", "").Replace("t", "").Trim());
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Vessel Properties: Vessel DeadWeight has failed in parsing (Vessel + " + mmsi + ")", ex);
                        }

                        try
                        {
                            //get Photo Uses regular expressions to parse data
                            var rgxVesselPhotoRegion = new Regex("<div class=\"panel-body\">((.|\n)*?)</div>", RegexOptions.IgnoreCase);
                            // Only the first panel-body div is searched. A region marked no_photo
                            // leaves Photo at its default.
                            Match matchDataPhotoRegion = rgxVesselPhotoRegion.Match(sb.ToString());

                            if (matchDataPhotoRegion.Value.Length > 0 && !matchDataPhotoRegion.Value.Contains("no_photo"))
                            {
                                var rgxVesselPhoto = new Regex("data-original=((.|\n)*?)alt=",RegexOptions.IgnoreCase);
                                Match matchDataPhoto = rgxVesselPhoto.Match(matchDataPhotoRegion.Value);

                                if (matchDataPhoto.Value.Length > 0)
                                {
                                    // After the replaces and trim, data-original="img.jpg" alt=
                                    // becomes img.jpg" with a trailing quote. Substring then drops
                                    // that last character, leaving img.jpg.
                                    string data = matchDataPhoto.Value.Replace("data-original=\"", "").Replace("alt=", "").Trim();
                                    vesselView.Photo = data.Substring(0, data.Length - 1);
                                }
                                else
                                {
                                    vesselView.Photo = null;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Vessel Properties: Vessel Photo has failed in parsing (Vessel + " + mmsi + ")", ex);
                            vesselView.Photo = null;
                        }

                        stream.Close();
                        //clear the string builder for nexte use
                        sb.Clear();
                    }
                    response.Close();
                }
                // Returned even when every field failed to parse, so a non-null result only means
                // the page was fetched.
                return vesselView;
            }
            catch (WebException ex)
            {
                // Known failures are matched on their exact message text, as in the KMZ download,
                // and logged as warnings.
                if (ex.Message == "The remote server returned an error: (500) Internal Server Error.")
                    logger.Warn("Vessel Properties - for Vessel " + mmsi + " Not downloaded [505 - Internal Server]");
                else if (ex.Message == "The request was aborted: The operation has timed out." ||
                         ex.Message == "The operation has timed out")
                    logger.Warn("Vessel Properties - for Vessel " + mmsi + " Not downloaded [Timed out]");
                else if (ex.Message == "The remote server returned an error: (404) Not Found.")
                    logger.Warn("Vessel Properties - for Vessel " + mmsi + " Not downloaded [404 - Not found]");
                else if (ex.Message == "Unable to connect to the remote server")
                    logger.Warn("Vessel Properties - for Vessel " + mmsi + " Not downloaded [Unable to connect]");
                else if (ex.Message == "The server committed a protocol violation. Section=ResponseStatusLine")
                    logger.Warn("Vessel Properties - for Vessel " + mmsi + " Not downloaded [Protocol violation]");
                else
                {
                    // For an HTTP error status that no message above matched, the response's
                    // status code and description are logged too.
                    if (ex.Status == WebExceptionStatus.ProtocolError)
                    {
                        logger.Error("Vessel Properties - Fail downloading: " + ex.Message + " (Code: #$#) " + "\nVessel: " + mmsi);
                        logger.Error("Status Code : {0}" + ((HttpWebResponse) ex.Response).StatusCode);
                        logger.Error("Status Description : {0}" + ((HttpWebResponse) ex.Response).StatusDescription);
                        
                    }
                    else
                        logger.Error("Vessel Properties - Fail downloading: " + ex.Message + " (Code: +-+) " + "\nVessel: " + mmsi);
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.Error("Vessel Properties - Error downloading [unknown]: " + ex.Message + "\nVessel: " + mmsi);
            }

            // Reached after a non-web exception, so the caller treats it the same as a failed
            // download.
            return null;
        }

        /// <summary>
        /// Gets the vessel photo.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns>Image if any, null if error downloading</returns>
        public static byte[] GetVesselPhoto(string url)
        {
            return getVesselPhotoFromMarineTraffic(url);
        }

        /// <summary>
        /// Returns image bytes only when the response type contains "image" and its length is not
        /// zero; an unknown length of -1 still passes. Images 300 pixels tall or more are scaled to
        /// 300 high, with the width kept in proportion. Every failure gives null.
        /// </summary>
        private static byte[] getVesselPhotoFromMarineTraffic(string url)
        {
            var logger = LogManager.GetLogger(typeof(DownloadVehicleInfo));

          try
          {
              var request = (HttpWebRequest)WebRequest.Create(new Uri(url));

              using (var response = (HttpWebResponse)request.GetResponse())
              {
                  if (response.ContentType.Contains("image") && response.ContentLength != 0)
                  {
                      using (Stream stream = response.GetResponseStream())
                      {
                          try
                          {
                              if (stream != null)
                              {
                                  // Catch possible errors
                                  using (Image originalImage = Image.FromStream(stream))
                                  {
                                      if (originalImage.Height >= 300)
                                      {
                                          // For example, an image of 800 by 600 gives a proportion
                                          // of 0.5 and a size of 400 by 300. The int cast
                                          // truncates the width, and an image exactly 300 high is
                                          // redrawn at the same size.
                                          double proportion = 300 / (double)originalImage.Height;
                                          int width = (int) (originalImage.Width*proportion);
                                          //resize to small picture
                                          using (Image resizedImage = originalImage.ResizeToSize(new Size(width, 300)))
                                          {
                                              return FileHandler.ImageToByteArray(resizedImage);
                                          }
                                      }
                                      // Images under 300 pixels tall are converted at their own
                                      // size.
                                      return FileHandler.ImageToByteArray(originalImage);
                                  }
                              }
                          }
                          catch (Exception ex)
                          {
                              logger.Error("Vessel Photo: Error while creating image: " + url, ex);
                              return null;
                          }
                      }
                      response.Close();
                  }
              }
          }
          catch (WebException exWeb)
          {
              logger.Error("Download Photo: Failure in downloading: " + exWeb.Message + "\nURL: " + url);
              return null;
          }
          catch (Exception ex)
          {
              logger.Error("Vessel Photo: Failure (unknown) in downloading photo from url: " + url, ex);
              return null;
          }

            // Reached when the response is not an image, its length is zero, or the stream is
            // null.
            return null;
        }

        /// <summary>
        /// Copies what remains of the input into memory and returns it as a new array. The input
        /// stream is not disposed here.
        /// </summary>
        private static byte[] convertStreamToBytes(Stream input)
        {
            using (var buffer = new MemoryStream())
            {
                input.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        /// <summary>
        /// Gets the type of the vessel.
        /// </summary>
        /// <param name="vesselType">Type of the vessel.</param>
        /// <param name="mmsi">The vessel MMSI.</param>
        /// <param name="vesselTypeGroups">Contains the vessel type groups, from [VesselTypeGroup] table.</param>
        /// <returns></returns>
        private static Vessel.VesselTypes getVesselType(string vesselType, string mmsi, 
                        IList<VesselTypeGroup> vesselTypeGroups)
        {
            // Descriptions are compared by upper-casing both sides. SingleOrDefault returns null
            // when none matches and throws when two groups share a description.
            VesselTypeGroup vesselTypeGroup = vesselTypeGroups.Where(v => vesselType.ToUpper() == v.VesselTypeDescription.ToUpper()).SingleOrDefault();

            if (vesselTypeGroup == null)
            {
                var logger = LogManager.GetLogger(typeof(DownloadVehicleInfo));
                logger.Info("***** Found new vessel type: " + vesselType + " (for vessel " + mmsi + ").");
                // An unknown description is logged at info level and mapped to NotDefined.
                return Vessel.VesselTypes.NotDefined;
            }

            // The group's family name is then turned into the enum. A family the enum does not
            // know also yields NotDefined, which is logged and still returned.
            var myVesselType = Vessel.GetVesselTypeByTypeName(vesselTypeGroup.VesselTypeFamilyGroup);

            if (myVesselType == Vessel.VesselTypes.NotDefined)
            {
                var logger = LogManager.GetLogger(typeof(DownloadVehicleInfo));
                logger.Info("***** Found new Not defined vessel: " + myVesselType.ToString() + " (for vessel " + mmsi + ").");
            }

            return myVesselType;
        }

        /// <summary>
        /// In vesselfinder update status is showed in time relative format: _6d 23h 56m 0s_
        /// Converts to datetime. The values used it supposed to be little. otherwise it will lose accuracy.
        /// </summary>
        /// <param name="str">Expects futere to have size 4 items in order of [day space hour space minutes space seconds]. If any value is different seconds, reset program</param>
        /// <returns>Converted date time.</returns>
        private static DateTime convertStrToDateTime(string str)
        {
            try
            {
                // "min" becomes "m" so that every unit is one letter, which Remove(Length - 1)
                // then strips. For example, "6d 23h 56min 0s" gives 6, 23, 56 and 0, and the
                // result is the current time minus 6 days 23:56:00.
                var datetimeStrs = str.Replace("min", "m").Trim().Split(' ');

                int days = 0, hours = 0, minutes = 0, seconds = 0;

                // Only exactly four parts are read. Any other count leaves all four values at 0,
                // so the result is the current time.
                if (datetimeStrs.Length == 4)
                {
                    // A part that fails TryParse becomes 0 without an error. An empty part, such
                    // as one from a double space, makes Remove throw, and the catch returns the
                    // current time.
                    Int32.TryParse(datetimeStrs[0].Remove(datetimeStrs[0].Length - 1), out days);
                    Int32.TryParse(datetimeStrs[1].Remove(datetimeStrs[1].Length - 1), out hours);
                    Int32.TryParse(datetimeStrs[2].Remove(datetimeStrs[2].Length - 1), out minutes);
                    Int32.TryParse(datetimeStrs[3].Remove(datetimeStrs[3].Length - 1), out seconds);
                 }

                // The offset is subtracted from the local clock, not from any given stamp.
                return DateTime.Now.Add(-new TimeSpan(days, hours, minutes, seconds));
            }
            catch (Exception ex)
            {
                var logger = LogManager.GetLogger(typeof(DownloadVehicleInfo));
                logger.Error("### ERROR: Failing converting date", ex);
                return DateTime.Now;
            }
        }

        private static DateTime? convertStrDateTimeToDateTime(string str)
        {
            // Only an exactly empty string maps to null before parsing.
            if (str == "")
                return null;

            try
            {
                // Convert.ToDateTime parses with the current culture, so the accepted day and
                // month order depends on the machine's settings. Text that does not parse is
                // logged and gives null.
                return Convert.ToDateTime(str);
            }
            catch (Exception ex)
            {
                var logger = LogManager.GetLogger(typeof (DownloadVehicleInfo));
                logger.Error("### ERROR: Failing converting string to date", ex);
                return null;
            }

           
        }

    }
}
