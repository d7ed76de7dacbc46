using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using Common.Logging;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Diagnostics;
using CalviNor.Utils.HDF;

namespace MOHID.Operational.Business.GFS
{
    /// <summary>
    /// Class to handler the GFS files download
    /// </summary>
    public static class GfsDownloadHandler
    {
        #region Constants and enums

        /// <summary>
        /// Enumerate that represents GFS properties
        /// </summary>
        enum GFSProperties
        {
            AirTemperature = 0,
            WindU = 1,
            WindV = 2,
            RelHum = 3,
            ThetaF = 4,
            CloudCover = 5,
            SolarRadiation = 6,
            Precipitation = 7
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Logger to use for any logging activity
        /// </summary>
        private static ILog logger = LogManager.GetLogger(typeof(GfsDownloadHandler));

        private static IList<GfsDownloadHelper> downloadHelpers;
        private static bool downloadInProgress = false;

        #endregion

        #region Method's

        /// <summary>
        /// Creates a folder and downloads there GFS files. 
        /// Each GFS file will be downloaded per hour for each day between current time and current time + daysOfForecast
        /// Each day will cotain files for some hours.
        /// </summary>
        /// <param name="storageDirectory">Storage directory path</param>
        /// <param name="forecastDays">Number of days to forecast</param>
        /// <param name="maxParallelThreads">Number of max parallel downloads</param>
        /// <param name="downloadSurface">Download surface files or atmospheric</param>
        /// <returns></returns>
        public static string DownloadGfsFiles(string storageDirectory, int forecastDays, int maxParallelThreads, bool downloadSurface)
        {
            // This check and the set below are not atomic. Two calls arriving together can both
            // pass.
            if (downloadInProgress)
            {
                logger.Warn("Job already in execution");
                return "Download in Progress";
            }

            try
            {
                downloadInProgress = true;

                var forecastHours = forecastDays*24;
                const int timeOutMinutes = 25;                                   //Semaphore waiting time in minutes.
                // This caps the number of retry rounds, not the attempts per file. Example: 5 days
                // gives 120 hours, 120 / 3 + 10 = 50 rounds.
                var numberOfIterations = forecastHours / 3 + 10;                 //Number of iteration

                var resultDate = GetResultCyleTime();

                string archiveDir = resultDate.ToString("HH");

                var directoryName = Path.Combine(storageDirectory, resultDate.ToString("yyyyMMdd") + archiveDir);
               
                if (!Directory.Exists(directoryName))
                    Directory.CreateDirectory(directoryName);

                var remoteUri = Configuration.Configuration.CurrentConfiguration.GfsServerUrl + "/gfs." + resultDate.ToString("yyyyMMddHH");

                downloadHelpers = new List<GfsDownloadHelper>();

                // There is one file per 3-hour step from 0 to forecastHours inclusive. Example: 5
                // days gives 41 files.
                for (var i = 0; i <= forecastHours; i += 3)
                {
                    string fileName;

                    //atmospheric files
                    if (!downloadSurface)
                        fileName = "gfs.t" + archiveDir + "z.pgrb2.0p50.f" + i.ToString("D3");
                    //surface files
                    else
                    {
                        // Surface names pad the hour to two digits below 100 and three digits from
                        // 100 up. Atmospheric names always use three digits.
                        if (i < 100 )
                            fileName = "gfs.t" + archiveDir + "z.sfluxgrbf" + i.ToString("D2") + ".grib2";
                        else
                            fileName = "gfs.t" + archiveDir + "z.sfluxgrbf" + i.ToString("D3") + ".grib2";
                    }

                    var url = remoteUri + "/" + fileName;
                    var outputPath = Path.Combine(directoryName, fileName);

                    //Add new task to the download task list
                    var downloadHelper = new GfsDownloadHelper
                    {
                        Url = url,
                        FileName = outputPath,
                        Semaphore = new System.Threading.Semaphore(0, 1),
                        DownloadCompleted = false
                    };
                    downloadHelpers.Add(downloadHelper);
                }

                var downloadRetryCount = 0;

                //Download of GFS Files in parallel
                while (downloadHelpers.Any(x => !x.DownloadCompleted) && downloadRetryCount < numberOfIterations)
                {
                    // This is a lazy query. It is enumerated once when ForEach starts, and
                    // completions during the round do not change which helpers it hands out in
                    // this round.
                    var currentDownloadHelpers = downloadHelpers.Where(x => !x.DownloadCompleted);

                    var options = new ParallelOptions() {MaxDegreeOfParallelism = maxParallelThreads};

                    Parallel.ForEach(currentDownloadHelpers, options, (downloadHelper) =>
                        {
                            using (var webClient = new WebClient())
                            {
                                webClient.DownloadFileCompleted += webClient_DownloadFileCompleted;
                                
                                downloadHelper.WebClient = webClient;

                                logger.Info("Start downloading: " + downloadHelper.FileName);

                                webClient.DownloadFileAsync(new Uri(downloadHelper.Url), downloadHelper.FileName);

                                // The worker thread blocks here until the completion handler
                                // releases the semaphore, which turns the async download into a
                                // synchronous one per parallel slot. The semaphore starts at 0
                                // with a maximum of 1, so a single release ends the wait. The
                                // handler releases it after a failed download too, and sets
                                // DownloadCompleted only after a successful one.
                                if (downloadHelper.Semaphore.WaitOne(TimeSpan.FromMinutes(timeOutMinutes)) && downloadHelper.DownloadCompleted)
                                {
                                    logger.Info("Finished downloading: " + downloadHelper.FileName);
                                }
                                else
                                {
                                    // After a timeout or a failed download, the partial file is
                                    // removed and DownloadCompleted stays false, so the next round
                                    // of the outer loop retries this file.
                                    webClient.CancelAsync();

                                    deleteDestinationFile(downloadHelper.FileName);

                                    logger.Info("Timeout or error downloading: " + downloadHelper.FileName);
                                }

                                downloadHelper.WebClient = null;
                            }
                        });

                    downloadRetryCount++;
                }

                var downloadIncomplete = downloadHelpers.Any(x => !x.DownloadCompleted);
                downloadHelpers.Clear();
                downloadHelpers = null;
                downloadInProgress = false;

                // This is reached only when the loop stopped on the round cap with files still
                // missing. The whole dated folder is deleted so the converter never sees a
                // partial set.
                if (downloadIncomplete)
                {
                    if (Directory.Exists(directoryName))
                        Directory.Delete(directoryName, true);

                    logger.Warn("Maximum of retry exceeded: " + directoryName);

                    return "Maximum of retry exceeded";
                }

                // Status.log marks a complete folder. The converter reads every other file in the
                // folder, so it should not run on a folder without this marker.
                File.WriteAllText(System.IO.Path.Combine(directoryName, "Status.log"), "STATUS : OK");

                return directoryName;
            }
            catch (Exception ex)
            {
                logger.Error("Error during download of GFS files",ex);

                // Only the flag is reset here. The helper list and any partial folder are left as
                // they are.
                downloadInProgress = false;

                return "Error during download of GFS files";
            }
        }

        /// <summary>
        /// Method to get the most recyled hour of NOAA results of GFS (Global Forecast System)
        /// 00z in this Date where date is pasted with precision of 6 hours
        /// </summary>
        /// <returns></returns>
        public static DateTime GetResultCyleTime()
        {
            var currentTime = DateTime.Now;
            var range = (currentTime - currentTime.Date).TotalHours;

            // The cycle is picked by local hour. A run is taken as available about 5 to 6 hours
            // after its start, e.g. at 14:00 the 06 run is chosen, and before 05:00 the 18 run of
            // the previous day. No UTC conversion is done.
            if (range <= 5)
            {
                return currentTime.Date.AddDays(-1).AddHours(18);
            }

            if (range > 5 && range <= 11)
                return currentTime.Date;

            if (range > 11 && range <= 17)
                return currentTime.Date.AddHours(6);

            if (range > 17 && range <= 23)
                return currentTime.Date.AddHours(12);

            return currentTime.Date.AddHours(18);
        }

        /// <summary>
        /// Async event for WebClient DownloadFileAsync event. 
        /// Response will be processed here.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Arguments of this event.</param>
        static void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A cancel comes only from the worker after its timeout. The worker has already removed
            // the file and let go of the client, and nothing waits any more, so there is nothing
            // to do; the lookup below would throw on this thread pool thread and end the process.
            if (e.Cancelled)
                return;

            // Helpers are matched by client reference. Single throws if the list has been cleared
            // or nulled, or if two helpers share a client.
            var downloadHelper = downloadHelpers.Single(x => x.WebClient == sender);

            // On error the semaphore is released as well, with DownloadCompleted left false, so
            // the waiting worker goes on at once and the file is retried in the next round.
            if (e.Error != null)
            {
                logger.Warn("Error downloading file:" + downloadHelper.FileName);

                //Delete output file in case of any error occurs.
                deleteDestinationFile(downloadHelper.FileName);
            }
            else
            {
               downloadHelper.DownloadCompleted = true;
            }

            downloadHelper.Semaphore.Release();
        }

        /// <summary>
        /// Method to track download progress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            var downloadHelper = downloadHelpers.Single(x => x.WebClient == sender);

            System.Console.WriteLine(downloadHelper.FileName + " - " + e.ProgressPercentage );
        }

        private static void deleteDestinationFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                    File.Delete(fileName);
            }
            catch (Exception ex)
            {
                logger.Error("Error deleting file: " + fileName, ex);
            }
        }

        /// <summary>
        /// Convert a GFS file to a HDF file readable by Studio
        /// </summary>
        /// <param name="storageDirectory">Directory with the GFS files to be converted</param>
        /// <param name="outputFileName">HDF output file name</param>
        /// <param name="pathToWgribTool">Path to wgrib tool</param>
        /// <param name="surfaceGrid">if true files is fro surface else atmospheric</param>
        /// <returns></returns>
        public static string ConvertGfsFileToHDF(string storageDirectory, string outputFileName, string pathToWgribTool, bool surfaceGrid)
        {
            var status = string.Empty;

            HDFWriter writter = null;

            //Temporary file to prevent corruption of the destination
            var auxFileName = System.IO.Path.Combine(storageDirectory, "Temp.hdf5");

            if(File.Exists(auxFileName))
                File.Delete(auxFileName);

            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(outputFileName)))
                    Directory.CreateDirectory(Path.GetDirectoryName(outputFileName));

                var c = '"';
                //Wgrib arguments
                if (surfaceGrid)
                {
                    var t = c + "TMP:2 m above" + c;
                    var u = c + "UGRD:10 m above" + c;
                    var v = c + "VGRD:10 m above" + c;
                    var hr = c + "RH:2 m above" + c;
                    var w = c + "SOILW:0-0.1 m below ground" + c;
                    var tcdc = c + "TCDC:convective cloud layer" + c;

                    var dir = Path.GetFileName(storageDirectory);

                    // The folder name must begin with yyyyMMddHH, as created by DownloadGfsFiles.
                    // Otherwise Substring or the conversion throws, and that is caught below.
                    var year = Convert.ToInt32(dir.Substring(0, 4));
                    var month = Convert.ToInt32(dir.Substring(4, 2));
                    var day = Convert.ToInt32(dir.Substring(6, 2));
                    var hour = Convert.ToInt32(dir.Substring(8, 2));

                    var currentDate = new DateTime(year, month, day, hour, 0, 0);

                    int i = 1;

                    // Files are taken in name order, and each one is assumed to be the next 3-hour
                    // step. The step count comes from position, not from the file name, so a
                    // missing or extra file shifts every later instant; the Status.log marker is
                    // left out.
                    foreach (var file in Directory.GetFiles(storageDirectory).Where(x => Path.GetFileName(x) != "Status.log").OrderBy(x => x))
                    {
                        var airTemperature = getGridDataFromGFSFile(file, t,GFSProperties.AirTemperature, pathToWgribTool, true);
                        airTemperature.Instant = currentDate;

                        //Create HDF file writter
                        if (writter == null)
                            writter = HDFFileHandler.StartGridBasedHDFFile(auxFileName, airTemperature, null);

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, airTemperature, ParameterManager.Instance.GetByName("air temperature"), i);

                        //Parameters of type Vectorial needs to be in 2 properties
                        var windX = getGridDataFromGFSFile(file, u, GFSProperties.WindU, pathToWgribTool, true);

                        windX.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, windX, ParameterManager.Instance.GetByName("wind velocity X"), i);

                        var windY = getGridDataFromGFSFile(file, v, GFSProperties.WindV, pathToWgribTool, true);

                        windY.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, windY, ParameterManager.Instance.GetByName("wind velocity Y"), i);

                        //Adding the second parameter as modulus
                        var vectorGrid = new GridVectorField(airTemperature.Grid, windX, windY) { Mapping = airTemperature.Mapping };
                        // The wind modulus is derived from the U and V grids. It is stored as its
                        // own parameter beside the two components.
                        var modulusGrid = new GridData(airTemperature.Grid) { Mapping = airTemperature.Mapping };
                        modulusGrid.Values = vectorGrid.GetModulusArray();
                        modulusGrid.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, modulusGrid, ParameterManager.Instance.GetByName("wind modulus"), i);

                        
                        //Cloud Cover
                        var cloudCover = getGridDataFromGFSFile(file, tcdc, GFSProperties.CloudCover, pathToWgribTool, true);
                        cloudCover.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, cloudCover, ParameterManager.Instance.GetByName("cloud cover"), i);

                        //Rel Hum

                        var relHumidity = getGridDataFromGFSFile(file, hr, GFSProperties.RelHum, pathToWgribTool, true);
                        relHumidity.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, relHumidity,ParameterManager.Instance.GetByName("relative humidity"), i);

                        var soilW = getGridDataFromGFSFile(file, w, GFSProperties.ThetaF, pathToWgribTool, true);

                        soilW.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, soilW, ParameterManager.Instance.GetByName("relative water content"), i);

                        //Flush the newly added data to HDF file

                        writter.Flush();
                 
                        currentDate = currentDate.AddHours(3);
                        i++; //next HDF parameter instant
                    }
                }

                else //3d files
                {
                    var t = c + "TMP:2 m above" + c;
                    var u = c + "UGRD:10 m above" + c;
                    var v = c + "VGRD:10 m above" + c;
                    var hr = c + "RH:2 m above" + c;
                    var w = c + "SOILW:0-0.1 m below ground" + c;
                    var tcdc = c + "TCDC:convective cloud layer" + c;
                    var dswrf = c + "DSWRF" + c;

                    var dir = Path.GetFileName(storageDirectory);

                    var year = Convert.ToInt32(dir.Substring(0, 4));
                    var month = Convert.ToInt32(dir.Substring(4, 2));
                    var day = Convert.ToInt32(dir.Substring(6, 2));
                    var hour = Convert.ToInt32(dir.Substring(8, 2));

                    var currentDate = new DateTime(year, month, day, hour, 0, 0);

                    int i = 1;
                    foreach (var file in Directory.GetFiles(storageDirectory).Where(x => Path.GetFileName(x) != "Status.log").OrderBy(x => x))
                    {
                        var airTemperature = getGridDataFromGFSFile(file, t, GFSProperties.AirTemperature, pathToWgribTool, false);
                        airTemperature.Instant = currentDate;

                        //Create HDF file writter
                        if (writter == null)
                            writter = HDFFileHandler.StartGridBasedHDFFile(auxFileName, airTemperature, null);

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, airTemperature, ParameterManager.Instance.GetByName("air temperature"), i);

                        //Parameters of type Vectorial needs to be in 2 properties
                        var windX = getGridDataFromGFSFile(file, u, GFSProperties.WindU, pathToWgribTool, false);

                        windX.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, windX, ParameterManager.Instance.GetByName("wind velocity X"), i);

                        var windY = getGridDataFromGFSFile(file, v, GFSProperties.WindV, pathToWgribTool, false);

                        windY.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, windY, ParameterManager.Instance.GetByName("wind velocity Y"), i);

                        //Adding the second parameter as modulus
                        var vectorGrid = new GridVectorField(airTemperature.Grid, windX, windY) { Mapping = airTemperature.Mapping };
                        var modulusGrid = new GridData(airTemperature.Grid) { Mapping = airTemperature.Mapping };
                        modulusGrid.Values = vectorGrid.GetModulusArray();
                        modulusGrid.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, modulusGrid, ParameterManager.Instance.GetByName("wind modulus"), i);

                        //Cloud Cover
                        var cloudCover = getGridDataFromGFSFile(file, tcdc, GFSProperties.CloudCover, pathToWgribTool, false);
                        cloudCover.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, cloudCover, ParameterManager.Instance.GetByName("cloud cover"), i);

                        //Rel Hum

                        var relHumidity = getGridDataFromGFSFile(file, hr, GFSProperties.RelHum, pathToWgribTool, false);
                        relHumidity.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, relHumidity, ParameterManager.Instance.GetByName("relative humidity"), i);

                        //Solar radiation grb
                        var solarRadiation = getGridDataFromGFSFile(file, dswrf, GFSProperties.SolarRadiation, pathToWgribTool, false);
                        solarRadiation.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, solarRadiation, ParameterManager.Instance.GetByName("solar radiation"), i);

                        var soilW = getGridDataFromGFSFile(file, w, GFSProperties.ThetaF, pathToWgribTool, false);

                        soilW.Instant = currentDate;

                        HDFFileHandler.AddGridDataToGridBaseHDFFile(writter, soilW, ParameterManager.Instance.GetByName("relative water content"), i);

                        //Flush the newly added data to HDF file

                        writter.Flush();

                        currentDate = currentDate.AddHours(3);
                        i++; //next HDF parameter instant
                    }
                }
                //end of files
                if (writter != null) 
                {
                    writter.Close();
                    writter.Dispose();
                }


               // File.Move throws if outputFileName already exists. The catch then deletes the
               // temporary file and returns an error status.
               File.Move(auxFileName,outputFileName);
            }
            catch (Exception ex)
            {
                logger.Error("Error while converting GFS file", ex);

                status = "Error while converting GFS file";

                if (writter != null)
                {
                    writter.Close();
                    writter.Dispose();
                }

                if(File.Exists(auxFileName))
                    File.Delete(auxFileName);
            }

            // An empty string means success. Any other value is the error text.
            return status;
        }

        /// <summary>
        /// Get GridData from a GFS file using wgrib
        /// </summary>
        /// <param name="gfsFile">Full path to GFS file</param>
        /// <param name="regex">Regular expression to apply when searching in wgrib GFS files</param>
        /// <param name="gfsProp">GFS Property</param>
        /// <param name="pathToWgribTool">Full path to wgrib tool</param>
        /// <returns>GridData with GFS data</returns>
        private static GridData getGridDataFromGFSFile(string gfsFile, string regex, GFSProperties gfsProp, string pathToWgribTool, bool surfaceGrid)
        {
            //Wgrib tool args - wgrib <file_name> –bin <output_file> -no_header -little_endian -match expr
            //C: \wgrib.exe gfs.t12z.pgrb2.0p50.f003 -bin Test.Bin -no_header -little_endian -match "TMP:2 m above"

            //create the "C" code process to execute
            var cmdProcess = new Process();

            //Specify the name of the command line to execute
            cmdProcess.StartInfo.FileName = pathToWgribTool;
            // The tool writes Temp.bin relative to this working directory. tempFile below must
            // point to the same folder, and only one conversion may run at a time because the name
            // is fixed.
            cmdProcess.StartInfo.WorkingDirectory = ConfigurationBase.ApplicationTempFolder;

            var c = "";

            //Remote folder
            if (gfsFile.StartsWith("\\"))
                c = "\\";

            char h = '"';
            //Specify the arguments that should be passed to the command line above.	
            cmdProcess.StartInfo.Arguments = h + c + gfsFile + h + " -bin Temp.bin -no_header -little_endian -match "+ regex;

            //Use of Shell execute, must be false to capture errors/output
            cmdProcess.StartInfo.RedirectStandardOutput = true;
            cmdProcess.StartInfo.RedirectStandardError = true;

            cmdProcess.StartInfo.UseShellExecute = false;
            cmdProcess.StartInfo.CreateNoWindow = true;

            //Temp file to store value streamed from wgrb tool
            var tempFile = Path.Combine(ConfigurationBase.ApplicationTempFolder,"Temp.bin");

            // An old Temp.bin is removed first. If the tool then fails, the open below throws and
            // the conversion fails instead of reading stale data.
            if (File.Exists(tempFile))
                File.Delete(tempFile);

            //Execute the "c" code
            cmdProcess.Start();
            // Standard error is read only after exit. If the tool writes enough to fill the pipe
            // buffer, the wait may never return.
            cmdProcess.WaitForExit();

            // Standard output is redirected but never read, so it is discarded.
            var errors = cmdProcess.StandardError.ReadToEnd();

            if(!string.IsNullOrEmpty(errors))
            {
                logger.Error("Error converting file " + gfsFile);
                logger.Error(errors);
            }

            //Shutdown the process
            cmdProcess.Dispose();

            const double alpha = 0.5;
            //Open file to read the values
            var columns = surfaceGrid ? 3072 : 720;
            var rows = surfaceGrid ? 1536 : 361;
            var values = new double[columns * rows];

            try
            {
                 using (var fileStream = File.Open(tempFile, FileMode.Open))
                 {
                  using (var reader = new BinaryReader(fileStream))
                  {
                      var pos = 0;
                      var length = (int) reader.BaseStream.Length;

                      var cont = 0;
                      while (pos < length)
                      {
                          double val = reader.ReadSingle();

                          //GFS has several parameters with different properties - not very organized
                          //This is needed to get them matching the MOHID properties
                          switch (gfsProp)
                          {
                              case GFSProperties.AirTemperature:
                                  val -= 273.15; //convert from Kelvin to degrees Celsius
                                  break;
                              case GFSProperties.WindU:
                                  //Nothing to do
                                  break;
                              case GFSProperties.WindV:
                                  //Nothing to do
                                  break;
                              case GFSProperties.RelHum:
                                  // Percent becomes a fraction, e.g. 85 % becomes 0.85.
                                  val /= 100.0; //convert %
                                  break;
                              case GFSProperties.ThetaF:
                                  // Soil water values above 100 are taken as the source's fill
                                  // value over water. They become -99 so they cannot pass as real
                                  // content.
                                  if (val > 100)
                                      val = -99;
                                  break;
                              case GFSProperties.CloudCover:
                                  val /= 100.0;
                                  break;
                              case GFSProperties.SolarRadiation:
                                  break;
                              case GFSProperties.Precipitation:
                                  break;
                          }

                          // If the tool writes more than columns * rows floats, this throws. The
                          // catch below then logs it and passes it on, so the conversion fails.
                          values[cont] = val;

                          cont++;
                          // The tool is asked for little-endian output with no header, so each
                          // value is one 4-byte float and the stream length divided by 4 is the
                          // value count.
                          pos += 4;
                      }
                  }
                 }
             }
            catch (Exception ex)
            {
                logger.Error("Error converting file "+gfsFile, ex);
                throw;
            }

            //at this point we have an array of values from the file from the converter;

            //Compute grid
            var alphaLat = surfaceGrid?0.1171875:alpha;
            // The origin is shifted by half a cell west and south so each cell is centred on a
            // source point. With the 0.5 degree grid, the first cell centre is at -180, -90.
            var grid = Grid.BuildConstantGrid(-180 - alphaLat / 2, -90 - alphaLat / 2, 0, alphaLat, alphaLat, columns, rows, 4, null, -999);

            //Grid With Data
            var gridData = new GridData(grid);

            var halfColumns = columns / 2;

            var valueIndex = 0;
            for (var j = 0; j < rows; j++)
            {
                for (var i = 0; i < columns; i++)
                {
                    int ii;

                    //Remap grid corners
                    if (i < halfColumns)
                        ii = halfColumns + i;
                    else
                        ii = i - halfColumns;

                    gridData.Values[j, ii] = values[valueIndex];
                    gridData.Mapping[j, ii] = true;
                    valueIndex++;
                }
            }

            //delete temporary file.
            if (File.Exists(tempFile))
                File.Delete(tempFile);
            
            return gridData;
        }

        #endregion
    }
}
