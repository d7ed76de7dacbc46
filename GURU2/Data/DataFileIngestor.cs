/*
 * Loads radar, gridded and field-observation files into one data series on a background thread.
 * QueueFiles puts each batch of files on a concurrent queue and launches ProcessQueue only when no
 * worker is marked as running. ProcessQueue takes the batches in order and, for each file, decides
 * whether it must be parsed, calls ProcessFile, then hands any datasets to the series and triggers
 * a redraw. ProcessFile dispatches on the file format and sends GPK zip bundles to ProcessGPK,
 * which reads a header entry and either returns datasets or registers map overlays itself.
 * CurrentQueue and CurrentOperation are written by the worker and read by GetQueueSize for
 * progress reporting.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using GURU2.Data.Datasets;
using GURU2.Data.DataSources;
using GURU2.Events;
using GURU2.Utilities;
using GURU.Core.Threading;
using System.Threading;
using System;
using GURU2.Rendering;
using System.Linq;
using GURU.Core.ALPACAS;
using GURU2.Data.Ingestion;
using GURU2.Operations;
using GURU2.Data.Data_Sources;
using GURU2.Data.Data_Sources.Grid;
using System.Drawing;
using PureHDF;

namespace GURU2.Data
{
    /// <summary>
    /// Each instance serves the single DataSeries passed to its constructor. Every dataset it
    /// builds is attached to that series, and its progress counters describe the worker thread it
    /// launches.
    /// </summary>
    public class DataFileIngestor
    {
        /// <summary>
        /// Each element is one whole batch from a QueueFiles call. Batches leave the queue whole,
        /// so the files of one batch are processed in their list order and before any batch queued
        /// after it.
        /// </summary>
        ConcurrentQueue<List<DataFile>> FileQueue = new ConcurrentQueue<List<DataFile>>();
        /// <summary>
        /// Names of files already ingested into the series. ProcessQueue uses it to skip re-parsing
        /// Analysis and Live files and to decide when current datasets must be saved for
        /// replacement. Names are added here and never removed.
        /// </summary>
        public List<string> LoadedFiles = new List<string>();
        /// <summary>
        /// Set by QueueFiles before the worker launches and cleared at the end of ProcessQueue. It
        /// is volatile so the calling thread sees the worker's reset and can launch a new worker
        /// for the next batch.
        /// </summary>
        public volatile bool isLoading = false;
        /// <summary>
        /// Shared with ThreadManager by reference. ProcessQueue reads Value after each batch and
        /// leaves its loop when it is true.
        /// </summary>
        Wrapper<bool> ThreadKill = new Wrapper<bool> { Value = false };

        /// <summary>
        /// Target series. Its Type selects the parsing path and the way results are added, and its
        /// SensorName labels the worker thread and the log lines.
        /// </summary>
        DataSeries ds = null;
        /// <summary>
        /// Count of files not yet started in the batch being processed. It is set when a batch is
        /// dequeued and lowered by one before each file is parsed, so the file being parsed is no
        /// longer counted.
        /// </summary>
        int CurrentQueue = 0;
        /// <summary>
        /// Progress value handed by ref to most format parsers, so they can update it while they
        /// run. GetQueueSize reports it as Sweeps.
        /// </summary>
        int CurrentOperation = 0;

        /// <summary>
        /// Maps each hex station-mask string seen in LMA text data to its number of set bits. It is
        /// filled during the lma-iop-bundle-v1 case of ProcessGPK.
        /// </summary>
        Dictionary<string, int> bit_counts = new Dictionary<string, int>();

        /// <summary>
        /// Stores the target series only. No thread starts until the first QueueFiles call.
        /// </summary>
        public DataFileIngestor(DataSeries _ds)
        {
            ds = _ds;
        }

        public void QueueFiles(List<DataFile> files, bool ShowOutput)
        {
            // The batch is enqueued before isLoading is checked, so a worker that is still inside
            // its loop will reach this batch without a new launch.
            FileQueue.Enqueue(files);
            // Only the first caller launches the worker thread. Later batches join the queue the
            // running thread is already draining.
            if(isLoading == false)
            {
                // The flag is set before the launch, so a later call on the same thread sees it
                // set and only enqueues its batch.
                isLoading = true;
                // ThreadKill is passed by ref so a stop requested through ThreadManager reaches
                // ProcessQueue. The thread name is the sensor name followed by a fixed suffix.
                ThreadManager.LaunchThread(new ThreadStart(ProcessQueue), ref ThreadKill, ds.SensorName + " Data Ingestor", ThreadPriority.Normal);
            }
        }

        /// <summary>
        /// Runs on the worker thread. For each file the order is: apply Live correction fields,
        /// decompress, save any datasets from an earlier load, parse if allowed, free the file,
        /// record its name, then add the results and redraw.
        /// </summary>
        public void ProcessQueue()
        {
            // Drains every batch queued so far, then clears isLoading. A batch queued after the
            // loop ends but before isLoading is reset is not picked up until the next call to
            // QueueFiles.
            while(FileQueue.Count > 0)
            {
                List<DataFile> dataFilesToProcess = null;
                // TryDequeue can return false if the queue was emptied between the count check and
                // this call; the loop then simply tests the count again.
                bool success = FileQueue.TryDequeue(out dataFilesToProcess);

                if(success)
                {
                    // Collects the datasets added through AddDatasets during this batch, and is
                    // emptied once the batch ends.
                    List<Dataset> NewDatasetsAll = new List<Dataset>();
                    // CurrentQueue counts the files left in this batch. GetQueueSize adds the
                    // batches still waiting.
                    CurrentQueue = dataFilesToProcess.Count;
                    foreach(DataFile df in dataFilesToProcess)
                    {
                        // Logged before any work, so a file that later fails to parse still
                        // appears in the output.
                        Program.Print(System.Drawing.Color.CornflowerBlue, ds.SensorName, "Ingesting: " + df.FileName);
                        
                        if (ds.Type == DataSeriesType.Live)
                        {
                            // Get parent live data series.
                            LiveDataSeries lds = ds as LiveDataSeries;

                            // Correction fields are copied onto the DataFile only when the live
                            // series asks for correction. Otherwise the DataFile keeps whatever
                            // values it already carries.
                            if (lds.RequiresCorrection == true)
                            {
                                df.CorrectLiveData = true;
                                df.OverridePosition = lds.OverridePosition;

                                // Platform latitude, longitude and heading come from the
                                // deployment entry that matches the file's own sensor name. With
                                // no match the correction flag stays on and the DataFile keeps its
                                // existing platform values.
                                DeployedRadar dr = Deployment.GetRadar(df.SensorName);

                                if (dr != null)
                                {
                                    df.PlatformLatitude = dr.Latitude;
                                    df.PlatformLongitude = dr.Longitude;
                                    df.PlatformHeading = dr.Heading;
                                }
                            }
                        }

                        // GPK bundles are opened directly as zip archives. Every other format is
                        // decompressed before reading.
                        if(df.Format != FileFormat.GURU_PK) df.CompleteDecompress();

                        // Store the old datasets (have to replace them when this is all done).
                        if (ds.Datasets != null)
                        {
                            // Reloading a known file saves its current datasets on the DataFile so
                            // they can be replaced later.
                            if (LoadedFiles.Contains(df.FileName))
                            {
                                // GetFileDatasets runs before the file is parsed again, so it
                                // returns the datasets built by the earlier load of this file
                                // name.
                                df.PreexistingDatasets = ds.GetFileDatasets(df.FileName);
                            }
                        }

                        // Decrement the queue.
                        CurrentQueue -= 1;

                        // Stays null when parsing is skipped or fails, and then nothing is added
                        // to the series for this file.
                        List<Dataset> NewDatasets = null;

                        // Analysis and Live series parse each file name only once. NEXRAD messages
                        // and Perusal series are always parsed.
                        if (df.Format == FileFormat.NEXRADMessage || ((ds.Type == DataSeriesType.Analysis || ds.Type == DataSeriesType.Live) && LoadedFiles.Contains(df.FileName) == false) || ds.Type == DataSeriesType.Perusal)
                        {
                            // Example: loading a known CFRadial file into an Analysis series a
                            // second time skips this call, so NewDatasets stays null and nothing
                            // is added. A NEXRAD message is parsed every time whatever the list
                            // holds.
                            NewDatasets = ProcessFile(df);
                        }

                        // Frees the decompressed data before the new datasets are added.
                        df.Free();

                        // Names are recorded only when the series has a Datasets collection, and
                        // they are recorded even when parsing failed. A failed Analysis file is
                        // therefore not parsed again on a later queue, while a series with no
                        // Datasets collection never records names and parses every file each time.
                        if (ds.Datasets != null)
                        {
                            if (LoadedFiles.Contains(df.FileName) == false)
                                LoadedFiles.Add(df.FileName);
                        }

                        if (NewDatasets != null)
                        {
                            // A Live single-volume result goes through AddDataset, kept apart from
                            // the batch list. A redraw follows every file.
                            if (ds.Type == DataSeriesType.Live && NewDatasets.Count == 1 && NewDatasets[0].Type == DatasetType.RadarVolume)
                            {
                                // The Type test above guarantees the cast; AddDataset takes the
                                // single volume on its own.
                                RadarVolume rv = NewDatasets[0] as RadarVolume;
                                ds.AddDataset(rv);
                                Renderer.RerenderAll();
                            }
                            else
                            {
                                // Concat followed by ToList builds a new list each time, leaving
                                // the list returned by ProcessFile as it was.
                                NewDatasetsAll = NewDatasetsAll.Concat(NewDatasets).ToList();
                                // Each file triggers a full redraw right after its datasets are
                                // added, so results appear one file at a time instead of after the
                                // whole batch.
                                ds.AddDatasets(NewDatasets);
                                Renderer.RerenderAll();
                            }
                        }
                    }

                    // Clear the added dataset list.
                    NewDatasetsAll.Clear();
                }

                // A kill request is checked only between batches, so the current batch always
                // finishes.
                if(ThreadKill.Value == true)
                {
                    break;
                }
            }

            // Resets the kill flag so the next QueueFiles launch starts cleanly.
            isLoading = false;
            ThreadKill.Value = false;
        }

        /// <summary>
        /// Files is the count in the current batch plus all files still queued. Sweeps is the
        /// progress value for the current file.
        /// </summary>
        public void GetQueueSize(ref int Files, ref int Sweeps)
        {
            // Both values are written by the worker thread; this method only reads them.
            Sweeps = CurrentOperation;

            Files = CurrentQueue;
            // Enumerating a ConcurrentQueue walks a moment-in-time snapshot. For example, 3 files
            // left in the current batch plus waiting batches of 5 and 2 give Files = 10.
            if(FileQueue.Count > 0)
            {
                foreach (List<DataFile> dfl in FileQueue)
                    Files += dfl.Count;
            }
        }
        
        /// <summary>
        /// Returns null when the format is unhandled or loading failed. Errors are caught per
        /// format and printed or ignored, so one bad file does not stop the queue.
        /// </summary>
        public List<Dataset> ProcessFile(DataFile df)
        {
            // A new list for each call. Each format branch either returns it filled or breaks to
            // the final return of null.
            List<Dataset> Datasets = new List<Dataset>();

            // Determine the file format we are dealing with.
            if (df.FilePath.EndsWith(".csv"))
            {
            }
            else if(df.Format == FileFormat.GURU_PK)
            {
                try
                {
                    // Any exception from ProcessGPK, including header and entry lookups, is
                    // printed with its stack trace, and the method then falls through to return
                    // null.
                    return ProcessGPK(df);
                }
                catch (Exception e)
                {
                    Program.Print(Color.White, "GPK", "error: " + e.Message + "\n" + e.StackTrace);
                }
            }
            else
            {
                switch (df.Format)
                {
                    case FileFormat.DORADESweep:
                        Sweep dorade_sweep_custom = null;
                        try
                        {
                            // CurrentOperation is the sweep progress read by GetQueueSize. It is
                            // shared by every format.
                            CurrentOperation = 1;
                            // Builds one sweep. If the parser throws, the sweep stays null and
                            // CurrentOperation keeps whatever value the parser last set.
                            dorade_sweep_custom = Sweep.FromDORADE(ds, df, true, ref CurrentOperation);
                            CurrentOperation = 0;
                        }
                        catch
                        {
                        }
                        if (dorade_sweep_custom != null)
                        {
                            // The single sweep becomes a volume, and the events below read Cuts[0]
                            // and Datasets[0] on the basis that this is the only volume in the
                            // list.
                            Datasets.Add(RadarVolume.FromSweep(ds, dorade_sweep_custom));
                            // The cut event is sent before the volume event. Only the DORADE
                            // branch sends events from this method.
                            Events.Dispatcher.SendEvent(new CutLoadedEvent(ds, (Datasets[0] as RadarVolume).Cuts[0]));
                            Events.Dispatcher.SendEvent(new RadarVolumeLoadedEvent(ds, Datasets[0] as RadarVolume));
                            return Datasets;
                        }
                        break;
                    case FileFormat.NEXRADMessage:
                        RadarVolume rv = null;
                        // The series type is checked here because ProcessQueue passes NEXRAD
                        // messages on every time, even for files it has seen before.
                        if (ds.Type == DataSeriesType.Analysis)
                        {
                            try
                            {
                                rv = RadarVolume.FromNEXRAD(ds, df, ref CurrentOperation);
                                // A volume with no sweeps or no rays counts as a failed load.
                                if (rv == null || rv.Sweeps.Count == 0 || rv.Sweeps[0].Rays.Count == 0)
                                    rv = null;
                            }
                            catch (Exception ex)
                            {
                                Program.Print(Color.Red, "NEXRAD", ex.Message + "\n\n" + ex.StackTrace);
                            }
                        }
                        else if (ds.Type == DataSeriesType.Live)
                        {
                            // Live NEXRAD data goes to the series' message processor, and no
                            // dataset is returned here.
                            NEXRADMessageProcessor nmp = (ds as LiveDataSeries).nmp;
                            // When the live series has no processor the file is not handled, and
                            // the method returns null.
                            if(nmp != null)
                            {
                                nmp.ProcessFile(df);
                            }
                        }
                        else
                        {
                            // Only Analysis and Live series reach this point for NEXRAD messages.
                            throw new Exception("Dataset loaded more than once.");
                        }
                        // For a Live series rv is still null at this point, so this branch returns
                        // null and ProcessQueue adds nothing; any datasets come from the processor
                        // instead.
                        if (rv != null)
                        {
                            Datasets.Add(rv);
                            return Datasets;
                        }
                        break;
                    case FileFormat.CFRadial:
                        List<RadarVolume> cfr_rvl = null;
                        try
                        {
                            // One CFRadial file may hold several volumes. All are appended in the
                            // order the parser returns them.
                            cfr_rvl = RadarVolume.FromCFRadial(ds, df, ref CurrentOperation);
                        }
                        catch (Exception ex)
                        {
                            Program.Print(Color.Red, "CFRadial", ex.Message);
                            Program.Print(Color.Red, "CFRadial", ex.StackTrace);
                        }
                        if (cfr_rvl != null)
                        {
                            Datasets = Datasets.Concat(cfr_rvl).ToList();
                            return Datasets;
                        }
                        break;
                    case FileFormat.HRDGrid:
                        DataGridLayer hrd_dgl = null;
                        try
                        {
                            // An HRD file yields one tangential grid layer. Any exception is
                            // swallowed and the method returns null without a log line.
                            hrd_dgl = TangentialGridLayer.FromHRD(ds, df, ref CurrentOperation);
                        }
                        catch
                        { }
                        if (hrd_dgl != null)
                        {
                            // The single layer is wrapped as a gridded dataset so that it joins
                            // the series like the other formats do.
                            Datasets.Add(GriddedDataset.FromSingleLayer(ds, hrd_dgl));
                            return Datasets;
                        }
                        break;
                    case FileFormat.SigmetRAW:
                        List<RadarVolume> sraw_rvl = null;
                        try
                        {
                            // As with CFRadial, one file may give several volumes, and failures
                            // print both the message and the stack trace.
                            sraw_rvl = RadarVolume.FromSigmetRAW(ds, df, ref CurrentOperation);
                        }
                        catch (Exception ex)
                        {
                            Program.Print(Color.Red, "SigmetRAW", ex.Message);
                            Program.Print(Color.Red, "SigmetRAW", ex.StackTrace);
                        }
                        if (sraw_rvl != null)
                        {
                            Datasets = Datasets.Concat(sraw_rvl).ToList();
                            return Datasets;
                        }
                        break;
                    case FileFormat.UFVolume:
                        List<RadarVolume> uf_rvl = null;
                        try
                        {
                            // Only the exception message is printed for UF files, with no stack
                            // trace.
                            uf_rvl = RadarVolume.FromUFVolume(ds, df, ref CurrentOperation);
                        }
                        catch (Exception ex)
                        {
                            Program.Print(Color.Red, "UF", ex.Message);
                        }
                        if (uf_rvl != null)
                        {
                            Datasets = Datasets.Concat(uf_rvl).ToList();
                            return Datasets;
                        }
                        break;
                    case FileFormat.GeoTIFF:
                        DataGridLayer gt_dgl = null;
                        try
                        { 
                            // A GeoTIFF becomes one projected square grid layer. Failures are
                            // swallowed without output.
                            gt_dgl = ProjectedSquareGrid.FromGeoTIFF(ds, df, ref CurrentOperation);
                        }
                        catch
                        {}
                        if (gt_dgl != null)
                        {
                            Datasets.Add(GriddedDataset.FromSingleLayer(ds, gt_dgl));
                            return Datasets;
                        }
                        break;
                    case FileFormat.MDVFile:
                        GriddedDataset mdv_gd = null;
                        try
                        {
                            // MDV and GURU grid files build a whole gridded dataset directly and
                            // take no progress counter.
                            mdv_gd = GriddedDataset.FromMDVFile(ds, df);
                        }
                        catch (Exception e)
                        {
                            // Errors for this format go to the magenta debug output rather than
                            // the red error output.
                            dbg(e.Message);
                        }
                        
                        if (mdv_gd != null)
                        {
                            Datasets.Add(mdv_gd);
                            return Datasets;
                        }
                        break;
                    case FileFormat.GURUGridFile:
                        GriddedDataset gmc_gd = null;
                        try
                        {
                            gmc_gd = GriddedDataset.FromGURUGridFile(ds, df);
                        }
                        catch (Exception e)
                        {
                            dbg(e.Message);
                        }

                        if (gmc_gd != null)
                        {
                            Datasets.Add(gmc_gd);
                            return Datasets;
                        }
                        break;
                    case FileFormat.SwathASCII:
                        DataGridLayer gmv_gd = null;

                        try
                        {
                            // The whole text is read into memory before parsing. A read or parse
                            // failure is swallowed, as in the HRD and GeoTIFF branches.
                            string gmv_text = File.ReadAllText(df.FilePath);
                            SwathASCII gmv_swath = SwathASCII.fromText(gmv_text);

                            gmv_gd = ProjectedSquareGrid.FromSwathASCII(ds, df, gmv_swath, ref CurrentOperation);
                        }
                        catch
                        { }

                        if (gmv_gd != null)
                        {
                            Datasets.Add(GriddedDataset.FromSingleLayer(ds, gmv_gd));
                            return Datasets;
                        }
                        break;
                    case FileFormat.ODIM:
                        List<RadarVolume> odim_rvl = null;

                        try
                        {
                            // ODIM files may give several volumes, and errors print both the
                            // message and the stack trace.
                            odim_rvl = RadarVolume.FromODIM(ds, df, ref CurrentOperation);
                        }
                        catch (Exception ex)
                        {
                            Program.Print(Color.Red, "ODIM", ex.Message);
                            Program.Print(Color.Red, "ODIM", ex.StackTrace);
                        }
                        if (odim_rvl != null)
                        {
                            Datasets = Datasets.Concat(odim_rvl).ToList();
                            return Datasets;
                        }
                        break;
                }
            }

            // Reached for a path ending in .csv, for formats with no case, and for any branch
            // whose loader produced nothing.
            return null;
        }

        /// <summary>
        /// Opens the bundle as a zip archive, reads the guru-pk.txt header, takes the FRMT value
        /// and the list of DATA entries, then runs the matching case. Radar and grid cases add
        /// datasets to the returned list, while track, sounding, lightning and precipitation cases
        /// add overlays to OverlayManager.TestOverlays and return an empty list.
        /// </summary>
        List<Dataset> ProcessGPK(DataFile df)
        {
            List<Dataset> datasets = new List<Dataset>();

            // Open the contents of the GPK.
            ZipArchive za = ZipFile.Open(df.FilePath, ZipArchiveMode.Read);
            
            // Read the header.
            ZipArchiveEntry headera = za.GetEntry("guru-pk.txt");
            // ZipArchive.GetEntry returns null when the header entry is absent, so Open then
            // throws and ProcessFile catches it.
            StreamReader headerReader = new StreamReader(headera.Open());
            // Carriage returns are removed first, so files with CRLF and LF line endings split
            // into the same lines.
            string[] headerLines = headerReader.ReadToEnd().Replace("\r", "").Split('\n');
            // Only the toa5-scout case reads this dictionary, for its FILL key. The format and the
            // data lines are read from headerLines directly.
            Dictionary<string, string> headerValues = new Dictionary<string, string>();

            // Build out the header dictionary.
            foreach(string headerLine in headerLines)
            {
                try
                {
                    // Header lines are a four-character key, a separator and a value, as in "FRMT
                    // value". Lines that are too short or repeat a key are skipped.
                    headerValues.Add(headerLine.Substring(0, 4), headerLine.Substring(5));
                }
                catch
                {
                }
            }

            // A bundle with no FRMT line keeps this placeholder, which matches no case below.
            string format = "<unknown>";
            // If the header repeats FRMT, only the first such line counts. Its value is everything
            // from the sixth character on.
            var formatResult = headerLines.Where(x => x.StartsWith("FRMT"));
            if (formatResult.Count() > 0)
            {
                format = formatResult.ElementAt(0).Substring(5);
            }

            // Get the mandatory data lines.
            List<string> dataLines = null;
            try
            {
                // Each DATA line names one zip entry, taken from the sixth character on. For
                // example, "DATA sweep1.nc" gives "sweep1.nc".
                dataLines = headerLines.Where(x => x.StartsWith("DATA")).Select(x => x.Substring(5)).ToList();
            }
            catch
            { }

            // Fill in special cases.
            if(dataLines.Count == 1 && dataLines[0] == "*")
            {
                // A single DATA value of "*" expands to every entry except the header and any
                // entry whose name starts with md5. Entry.Name leaves out folder paths, so these
                // names resolve with GetEntry only for entries stored at the archive root.
                dataLines = za.Entries.Where(x => !x.Name.StartsWith("guru-pk") && !x.Name.StartsWith("md5")).Select(x => x.Name).ToList();
            }

            // The header reader is closed once every header value has been read. The archive
            // itself stays open for the cases below.
            headerReader.Close();

            // Unknown formats fall through and return an empty list, which is different from the
            // null that ProcessFile returns after a failed load.
            switch (format)
            {
                case "denormanized-01":
                    // Each DATA entry is extracted to a staging file and opened as a NormanNC
                    // object. All of them are combined into one georeferenced PPI, which then
                    // becomes a single radar volume.
                    List<NormanNC> norman_sweeps = new List<NormanNC>();
                    List<string> norman_tempFiles = new List<string>();

                    for(int index = 0; index < dataLines.Count; index++)
                    {
                        string tempRoot = ApplicationData.Folders["Staging"];
                        string targetFile = dataLines[index];
                        // Temporary names get a tick suffix so that repeated or concurrent
                        // extractions never collide. Each target is checked against the staging
                        // root before the entry is written.
                        string tempPath = tempRoot + "\\" + targetFile + (DateTime.Now.Ticks.ToString());
                        CheckStagingPath(tempRoot + "\\", tempPath);

                        // Extract to disk.
                        ZipArchiveEntry entry = za.GetEntry(dataLines[index]);
                        // ExtractToFile without the overwrite flag throws if the target exists,
                        // which the tick suffix on each name avoids.
                        entry.ExtractToFile(tempPath);

                        // Open the Sweep + Zip to perserve it.
                        norman_sweeps.Add(new NormanNC(tempPath));
                        norman_tempFiles.Add(tempPath);
                    }
                    
                    GeoreferencedPPI denormalized_gppi = new GeoreferencedPPI(norman_sweeps, df);
                    RadarVolume inflated_radar_volume = RadarVolume.FromSweep(ds, denormalized_gppi);

                    datasets.Add(inflated_radar_volume);

                    // The staging files are deleted only after the volume has been built from the
                    // objects opened on them.
                    foreach (string path in norman_tempFiles)
                        File.Delete(path);
                    break;
                case "velrenia-oban-dual-01":
                    // Only a bundle with exactly one DATA entry is handled. Any other count skips
                    // straight to the break.
                    if (dataLines.Count == 1)
                    {
                        // The staging folder and the entry name are joined with no separator, in
                        // the same way tempPath is built below.
                        CheckStagingPath(ApplicationData.Folders["Staging"], ApplicationData.Folders["Staging"] + dataLines[0]);
                        // The tick stamp goes before ".nc" so the extension stays last for the
                        // NetCDF reader.
                        string tempPath = (ApplicationData.Folders["Staging"] + dataLines[0]).Replace(".nc", "-" + DateTime.Now.Ticks.ToString() + ".nc");
                        ZipArchiveEntry entry = za.GetEntry(dataLines[0]);
                        entry.ExtractToFile(tempPath);
                        ObanNC oban = new ObanNC(tempPath);
                        // The staging file is deleted right after the ObanNC object is constructed
                        // from it.
                        File.Delete(tempPath);
                    }
                    break;
                case "dow-freqcomb-01":
                    // Load all of the Data Files.
                    List<DataFile> dow_dorade_dfs = new List<DataFile>();
                    List<DORADESweep> dow_dorade_sweeps = new List<DORADESweep>();
                    foreach (string dataLine in dataLines)
                    {
                        // Entries are copied into memory rather than staged on disk, and each one
                        // becomes a DataFile marked as a DORADE sweep.
                        MemoryStream ms = new MemoryStream();
                        Stream stream = za.GetEntry(dataLine).Open();
                        stream.CopyTo(ms);
                        stream.Close();
                        dow_dorade_dfs.Add(new DataFile(dataLine, ms, FileFormat.DORADESweep));
                    }
                    // Decompress them into nice DORADE files.
                    foreach (DataFile dow_df in dow_dorade_dfs)
                        dow_dorade_sweeps.Add(new DORADESweep((Stream)dow_df.DecompressedStream));
                    // Get the Data Files (not dorade sweeps) separated out into high and low.
                    DataFile dow_high_df = dow_dorade_dfs.Where(x => x.SensorName.Contains("high")).First();
                    // First throws when no name contains the word, so the bundle needs both a
                    // "high" and a "low" member, matched separately for DataFiles and sweeps.
                    DataFile dow_low_df = dow_dorade_dfs.Where(x => x.SensorName.Contains("low")).First();
                    // Get the DORADE sweeps, separated out into high and low.
                    DORADESweep dow_dorade_high = dow_dorade_sweeps.Where(x => x.RadarDescriptionBlocks[0].RadarName.Contains("high")).First();
                    DORADESweep dow_dorade_low = dow_dorade_sweeps.Where(x => x.RadarDescriptionBlocks[0].RadarName.Contains("low")).First();
                    // Let's get these things merged, baby.
                    int gateCount = dow_dorade_low.FieldDataBlocks[0].Data.Length;
                    // When the high sweep has an LDRHM moment, a moment of the same name, scale,
                    // bias, Nyquist value and units is added to the low sweep, sized by the gate
                    // count of the low sweep's first field.
                    if (dow_dorade_high.ParameterDictionary.Keys.Contains("LDRHM"))
                    {
                        ParameterDescription pd = dow_dorade_high.ParameterDictionary["LDRHM"];
                        dow_dorade_low.AddMoment("LDRHM", pd.ParameterScale, pd.ParameterBias, pd.NyquistVelocity, pd.Units, pd, gateCount);
                        // Rays are paired by index and gates are copied up to the high ray's
                        // length, so the two sweeps must have their rays in the same order and the
                        // high rays must be no longer than the low gate count.
                        for (int i = 0; i < dow_dorade_low.DataByProduct["LDRHM"].Count; i++)
                        {
                            for (int j = 0; j < dow_dorade_high.DataByProduct["LDRHM"][i].Data.Length; j++)
                                dow_dorade_low.DataByProduct["LDRHM"][i].Data[j] = dow_dorade_high.DataByProduct["LDRHM"][i].Data[j];
                        }
                    }
                    // Whew. OK. Now we can Georeference the PPI.
                    GeoreferencedPPI gppi = new GeoreferencedPPI(dow_dorade_low, dow_low_df);
                    // The PPI is built from the low sweep, which now carries the merged moment,
                    // together with the low DataFile, and becomes the single volume returned.
                    RadarVolume gppi_rv = RadarVolume.FromSweep(ds, gppi);
                    datasets.Add(gppi_rv);
                    break;
                case "l3-recombined":
                    Program.Print(Color.Aqua, "GPK", "l3-recombined");
                    // Each entry is read into memory and parsed as an L3Sweep into this local
                    // list.
                    List<L3Sweep> sweeps = new List<L3Sweep>();
                    foreach (string path in dataLines)
                    {
                        MemoryStream ms = new MemoryStream(1024000);
                        Stream stream = za.GetEntry(path).Open();
                        stream.CopyTo(ms);
                        stream.Close();
                        // CopyTo leaves the memory stream at its end, so the position is reset
                        // before the sweep reads it.
                        ms.Position = 0;
                        sweeps.Add(new L3Sweep(ms));
                    }
                    break;
                case "velrenia-mesonet-01":
                    Program.Print(Color.Aqua, "GPK", "velrenia-mesonet-01");
                    foreach(string dataLine in dataLines)
                    {
                        Stream datastream = za.GetEntry(dataLine).Open();
                        BasicLocationSet blco = new BasicLocationSet(datastream);
                        // The overlay title is the series sensor name with "-meso" and "Pod"
                        // removed. For example, "Pod3-meso" gives "3".
                        blco.Name = df.SensorName.Replace("-meso", "").Replace("Pod", "");
                        GURU2.GIS.Overlay blco_overlay = new GURU2.GIS.VehicleOverlay(blco.Name, blco);
                        // TestOverlays is a shared static collection, so loading the same bundle
                        // again adds another overlay each time.
                        GURU2.GIS.OverlayManager.TestOverlays.Add(blco_overlay);
                    }
                    break;
                case "velrenia-mesonet-02":
                    Program.Print(Color.Aqua, "GPK", "velrenia-mesonet-02");

                    // The entry name picks the layout: "_POD_" entries are fixed pods drawn in
                    // yellow, while "_MESO_CR6WIFI" and other "_MESO_" entries are moving stations
                    // drawn in lime green. A name matching none keeps the title "UNK" and type -1,
                    // producing an empty overlay with no fill set.
                    foreach (string dataLine in dataLines)
                    {
                        ZipArchiveEntry ze = za.GetEntry(dataLine);
                        StreamReader sr = new StreamReader(ze.Open());
                        string text = sr.ReadToEnd();
                        sr.Close();
                        // Blank lines are dropped, so the row index i counts only non-empty lines.
                        string[] lines = text.Replace("\r", "").Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        List<ALPACASPosition> parsedPositions = new List<ALPACASPosition>();
                        // Each position stores its time as whole seconds since the Unix epoch.
                        DateTime referenceTime = new DateTime(1970, 01, 01);
                        string ftitle = "UNK";
                        int ftype = -1;

                        if (dataLine.Contains("_POD_"))
                        {
                            ftype = 0;
                            // The pod title is the single character that follows "_POD_" in the
                            // entry name.
                            ftitle = dataLine.Substring(dataLine.IndexOf("_POD_") + 5, 1);

                            for (int i = 0; i < lines.Length; i++) 
                            {
                                string line = lines[i];
                                string[] parts = line.Split(",".ToCharArray());
                                DateTime time = DateTime.MinValue;
                                try
                                {
                                    // Quotes around the timestamp are stripped. A row whose first
                                    // column is not a date, such as a header row, is skipped.
                                    time = DateTime.Parse(parts[0].Replace("\"", ""), System.Globalization.CultureInfo.InvariantCulture);
                                }
                                catch 
                                {
                                    continue;
                                }

                                double lat = double.NegativeInfinity;
                                double lon = double.NegativeInfinity;
                                float alt = float.NegativeInfinity;

                                try
                                {
                                    // In the pod layout parts[12] to parts[15] are degree and
                                    // minute pairs and parts[16] is altitude. "NAN" anywhere in
                                    // parts[12] keeps the row, with zeros instead of a position.
                                    if (parts[12].IndexOf("NAN") != -1)
                                    {
                                        lat = 0;
                                        lon = 0;
                                        alt = 0;
                                    }
                                    else
                                    {
                                        // The minutes are divided by 60 and added to the degree
                                        // field, with no sign applied on their own, so the degree
                                        // field has to carry the hemisphere sign.
                                        lat = Convert.ToDouble(parts[12], System.Globalization.CultureInfo.InvariantCulture) + Convert.ToDouble(parts[13], System.Globalization.CultureInfo.InvariantCulture) / 60;
                                        lon = Convert.ToDouble(parts[14], System.Globalization.CultureInfo.InvariantCulture) + Convert.ToDouble(parts[15], System.Globalization.CultureInfo.InvariantCulture) / 60;
                                        alt = Convert.ToSingle(parts[16], System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                }
                                catch
                                {
                                    continue;
                                }

                                // Each position takes its row index, its epoch-second time and 1
                                // in the final slot, the same slot the plane cases fill with the
                                // gap to the next point.
                                ALPACASPosition position = new ALPACASPosition(i, 0, 0, lat, lon, alt, (uint)((time - referenceTime).TotalSeconds), 1);
                                parsedPositions.Add(position);
                            }

                            // Pod stations are fixed, so every position is replaced by the median
                            // latitude and longitude of the parsed rows. This smooths GPS noise
                            // and the zero positions written for "NAN" rows. With no parsed rows,
                            // the empty arrays make the indexing throw.
                            double[] latitudes = parsedPositions.Select(x => x.Latitude).OrderBy(x => x).ToArray();
                            // The median index is Length / 2. For example, five sorted values give
                            // index 2, the middle one; four values give index 2, the upper of the
                            // two middle values.
                            double flat = latitudes[latitudes.Length / 2];
                            double[] longitudes = parsedPositions.Select(x => x.Longitude).OrderBy(x => x).ToArray();
                            double flon = longitudes[longitudes.Length / 2];

                            // All rows then share one point, so only their timestamps differ
                            // between positions.
                            parsedPositions.ForEach(x => { x.Longitude = flon; x.Latitude = flat; });
                        }
                        else if (dataLine.Contains("_MESO_CR6WIFI"))
                        {
                            ftype = 1;
                            // The title is the six characters just before the marker in the entry
                            // name. A marker within the first six characters makes Substring
                            // throw.
                            ftitle = dataLine.Substring(dataLine.IndexOf("_MESO_CR6WIFI") - 6, 6);

                            for (int i = 0; i < lines.Length; i++)
                            {
                                string line = lines[i];
                                string[] parts = line.Split(",".ToCharArray());
                                DateTime time = DateTime.MinValue;
                                uint ctime = 0;

                                try
                                {
                                    time = DateTime.Parse(parts[0].Replace("\"", ""), System.Globalization.CultureInfo.InvariantCulture);
                                    ctime = (uint)((time - referenceTime).TotalSeconds);

                                    // The comparison uses the last accepted position, so rows
                                    // skipped for bad time or position do not push later times
                                    // forward.
                                    if (parsedPositions.Count > 0)
                                    {
                                        // Forces strictly increasing times. Repeated or backwards
                                        // timestamps are set to one second after the previous
                                        // point, so 10, 10, 9 becomes 10, 11, 12.
                                        if (ctime <= parsedPositions.Last().Time)
                                        {
                                            ctime = parsedPositions.Last().Time + 1;
                                        }
                                    }
                                }
                                catch
                                {
                                    continue;
                                }

                                double lat = double.NegativeInfinity;
                                double lon = double.NegativeInfinity;
                                float alt = float.NegativeInfinity;

                                try
                                {
                                    // In this layout parts[9] is only checked for "NAN", and
                                    // latitude, longitude and altitude are read as decimal values
                                    // from parts[13], parts[16] and parts[17]. Unlike the pod
                                    // layout, "NAN" rows are skipped here.
                                    if (parts[9].IndexOf("NAN") != -1)
                                    {                                        
                                        continue;
                                    }
                                    else
                                    {
                                        lat = Convert.ToDouble(parts[13], System.Globalization.CultureInfo.InvariantCulture);
                                        lon = Convert.ToDouble(parts[16], System.Globalization.CultureInfo.InvariantCulture);
                                        alt = Convert.ToSingle(parts[17], System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                }
                                catch
                                {
                                    continue;
                                }

                                ALPACASPosition position = new ALPACASPosition(i, 0, 0, lat, lon, alt, ctime, 1);
                                parsedPositions.Add(position);
                            }
                        }
                        else if (dataLine.Contains("_MESO_"))
                        {
                            // This test comes after the CR6WIFI test because "_MESO_CR6WIFI" also
                            // contains "_MESO_". With the order swapped, CR6WIFI entries would go
                            // through the degree-and-minute parser below.
                            ftype = 1;
                            // As in the CR6WIFI case, the title is the six characters before the
                            // marker. For example, "ST0001_MESO_x" gives "ST0001".
                            ftitle = dataLine.Substring(dataLine.IndexOf("_MESO_") - 6, 6);

                            for (int i = 0; i < lines.Length; i++)
                            {
                                string line = lines[i];
                                string[] parts = line.Split(",".ToCharArray());
                                DateTime time = DateTime.MinValue;
                                uint ctime = 0;

                                try
                                {
                                    time = DateTime.Parse(parts[0].Replace("\"", ""), System.Globalization.CultureInfo.InvariantCulture);
                                    ctime = (uint)((time - referenceTime).TotalSeconds);

                                    if (parsedPositions.Count > 0)
                                    {
                                        if (ctime <= parsedPositions.Last().Time)
                                        {
                                            ctime = parsedPositions.Last().Time + 1;
                                        }
                                    }
                                }
                                catch
                                {
                                    continue;
                                }

                                double lat = double.NegativeInfinity;
                                double lon = double.NegativeInfinity;
                                float alt = float.NegativeInfinity;

                                try
                                {
                                    // Here parts[9] is both the "NAN" marker and the latitude
                                    // degree field, with minutes in parts[10], longitude in
                                    // parts[11] and parts[12], and altitude in parts[13].
                                    if (parts[9].IndexOf("NAN") != -1)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        // Whole degrees plus decimal minutes over 60. For example,
                                        // 35 and 30.6 give 35.51°.
                                        lat = Convert.ToDouble(parts[9], System.Globalization.CultureInfo.InvariantCulture) + Convert.ToDouble(parts[10], System.Globalization.CultureInfo.InvariantCulture) / 60;
                                        lon = Convert.ToDouble(parts[11], System.Globalization.CultureInfo.InvariantCulture) + Convert.ToDouble(parts[12], System.Globalization.CultureInfo.InvariantCulture) / 60;
                                        alt = Convert.ToSingle(parts[13], System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                }
                                catch
                                {
                                    continue;
                                }

                                ALPACASPosition position = new ALPACASPosition(i, 0, 0, lat, lon, alt, ctime, 1);
                                parsedPositions.Add(position);
                            }
                        }

                        // One overlay is built per entry, even when no row parsed, and each gets
                        // the fill for its type and a fixed radius of 10.
                        GURU2.GIS.Overlay blco_overlay = new GURU2.GIS.VehicleOverlay(ftitle, parsedPositions.ToArray());
                        if (ftype == 1)
                            (blco_overlay as GURU2.GIS.VehicleOverlay).Fill = System.Drawing.Color.LimeGreen;
                        else if (ftype == 0)
                            (blco_overlay as GURU2.GIS.VehicleOverlay).Fill = System.Drawing.Color.Yellow;
                        (blco_overlay as GURU2.GIS.VehicleOverlay).Radius = 10f;

                        GURU2.GIS.OverlayManager.TestOverlays.Add(blco_overlay);
                    }
                    break;
                case "toa5-scout":
                    Program.Print(Color.Aqua, "GPK", "toa5-scout");

                    foreach (string dataLine in dataLines)
                    {
                        ZipArchiveEntry ze = za.GetEntry(dataLine);
                        StreamReader sr = new StreamReader(ze.Open());
                        string text = sr.ReadToEnd();
                        sr.Close();
                        string[] lines = text.Replace("\r", "").Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        List<ALPACASPosition> parsedPositions = new List<ALPACASPosition>();
                        DateTime referenceTime = new DateTime(1970, 01, 01);
                        string ftitle = "UNK";
                        int ftype = -1;

                        // The first four rows are split with quote-aware parsing. A file with
                        // fewer than four lines throws here and abandons the bundle.
                        string[] parts1 = CSVBuilder.ParseDelimitedLine(lines[0], '\"', ',');
                        string[] parts2 = CSVBuilder.ParseDelimitedLine(lines[1], '\"', ',');
                        string[] parts3 = CSVBuilder.ParseDelimitedLine(lines[2], '\"', ',');
                        string[] parts4 = CSVBuilder.ParseDelimitedLine(lines[3], '\"', ',');

                        // The second header row decides which layout is used. If it has a
                        // "Latitude" column, decimal-degree columns are read; otherwise degrees
                        // and minutes are read from separate GPS columns. Altitude is looked up
                        // under three spellings and defaults to 0 when absent.
                        bool useOldGPS = !parts2.Contains("Latitude");
                        int timestampIndex, latitudeIndex, longitudeIndex, altitudeIndex, latitudeDegIndex, latitudeMinIndex, longitudeDegIndex, longitudeMinIndex;

                        // Column lookups are exact and case-sensitive; a missing column gives -1.
                        // Only altitude has fallback spellings.
                        latitudeIndex = Array.IndexOf<string>(parts2, "Latitude");
                        longitudeIndex = Array.IndexOf<string>(parts2, "Longitude");
                        altitudeIndex = Array.IndexOf<string>(parts2, "Altitude");
                        if (altitudeIndex == -1)
                            altitudeIndex = Array.IndexOf<string>(parts2, "altitude");
                        if (altitudeIndex == -1)
                            altitudeIndex = Array.IndexOf<string>(parts2, "GPS_Altitude");
                        latitudeDegIndex = Array.IndexOf<string>(parts2, "GPS_Lat._Deg");
                        latitudeMinIndex = Array.IndexOf<string>(parts2, "GPS_Lat._Min");
                        longitudeDegIndex = Array.IndexOf<string>(parts2, "GPS_Long._Deg");
                        longitudeMinIndex = Array.IndexOf<string>(parts2, "GPS_Long._Min");

                        // Every TOA5 entry is treated as a moving station with the lime green
                        // fill.
                        ftype = 1;
                        // The title is the second field of the first header row, with any
                        // "_MESO_CR6WIFI" removed. For example, "ST01_MESO_CR6WIFI" gives "ST01".
                        ftitle = parts1[1];
                        ftitle = ftitle.Replace("_MESO_CR6WIFI", "");                             

                        // TOA5 files start with four header rows: station info, field names, units
                        // and processing. Data begins at the fifth line.
                        for (int i = 4; i < lines.Length; i++)
                        {                            
                            string line = lines[i];
                            string[] parts = CSVBuilder.ParseDelimitedLine(line, '\"', ',');
                            DateTime time = DateTime.MinValue;
                            uint ctime = 0;

                            try
                            {
                                // The quote-aware parser has already removed the quotes, so the
                                // time text is parsed as it stands.
                                time = DateTime.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture);
                                ctime = (uint)((time - referenceTime).TotalSeconds);

                                // As in the mesonet-02 layouts, repeated or backwards times are
                                // moved to one second after the last accepted point.
                                if (parsedPositions.Count > 0)
                                {
                                    if (ctime <= parsedPositions.Last().Time)
                                    {
                                        ctime = parsedPositions.Last().Time + 1;
                                    }
                                }
                            }
                            catch
                            {
                                continue;
                            }

                            double lat = double.NegativeInfinity;
                            double lon = double.NegativeInfinity;
                            float alt = float.NegativeInfinity;

                            try
                            {
                                if (useOldGPS == true)
                                {
                                    // The "NAN" test is an exact match here, while the mesonet-02
                                    // layouts look for "NAN" anywhere in the field.
                                    if (parts[latitudeDegIndex] == "NAN")
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        lat = Convert.ToDouble(parts[latitudeDegIndex], System.Globalization.CultureInfo.InvariantCulture) + Convert.ToDouble(parts[latitudeMinIndex], System.Globalization.CultureInfo.InvariantCulture) / 60;
                                        lon = Convert.ToDouble(parts[longitudeDegIndex], System.Globalization.CultureInfo.InvariantCulture) + Convert.ToDouble(parts[longitudeMinIndex], System.Globalization.CultureInfo.InvariantCulture) / 60;
                                        // A missing altitude column gives 0 instead of skipping
                                        // the row. A missing latitude or longitude column gives
                                        // index -1, so the indexing throws and every row is
                                        // skipped.
                                        if (altitudeIndex != -1)
                                            alt = Convert.ToSingle(parts[altitudeIndex], System.Globalization.CultureInfo.InvariantCulture);
                                        else
                                            alt = 0;
                                    }
                                }
                                else
                                {
                                    if (parts[latitudeIndex] == "NAN")
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        lat = Convert.ToDouble(parts[latitudeIndex], System.Globalization.CultureInfo.InvariantCulture);
                                        lon = Convert.ToDouble(parts[longitudeIndex], System.Globalization.CultureInfo.InvariantCulture);
                                        if (altitudeIndex != -1)
                                            alt = Convert.ToSingle(parts[altitudeIndex], System.Globalization.CultureInfo.InvariantCulture);
                                        else
                                            alt = 0;
                                    }
                                }
                            }
                            catch
                            {
                                continue;
                            }

                            ALPACASPosition position = new ALPACASPosition(i, 0, 0, lat, lon, alt, ctime, 1);
                            parsedPositions.Add(position);
                        }

                        GURU2.GIS.Overlay blco_overlay = new GURU2.GIS.VehicleOverlay(ftitle, parsedPositions.ToArray());
                        if (ftype == 1)
                            (blco_overlay as GURU2.GIS.VehicleOverlay).Fill = System.Drawing.Color.LimeGreen;
                        else if (ftype == 0)
                            (blco_overlay as GURU2.GIS.VehicleOverlay).Fill = System.Drawing.Color.Yellow;
                        (blco_overlay as GURU2.GIS.VehicleOverlay).Radius = 10f;   
                        
                        // FILL is read from the bundle header, so every entry in the bundle gets
                        // the same colour. A value with fewer than six hex digits after removing
                        // "#" throws and abandons the bundle.
                        if (headerValues.ContainsKey("FILL"))
                        {
                            // The optional header colour is "#RRGGBB" or "RRGGBB" in hex. It
                            // overrides the fixed fill colour, so "#FF8000" gives orange.
                            string color = headerValues["FILL"].Replace("#", "");
                            (blco_overlay as GURU2.GIS.VehicleOverlay).Fill = Color.FromArgb(Convert.ToByte(color.Substring(0,2), 16), Convert.ToByte(color.Substring(2,2), 16), Convert.ToByte(color.Substring(4,2), 16));
                        }

                        GURU2.GIS.OverlayManager.TestOverlays.Add(blco_overlay);
                    }
                    break;
                case "kak-csv-01":
                    // Swath position.
                    Program.Print(Color.Aqua, "GPK", "kak-csv-01");
                    StreamReader learjet_reader = new StreamReader(za.GetEntry(dataLines[0]).Open());
                    string[] learjet_lines = learjet_reader.ReadToEnd().Replace("\r", "").Split("\n".ToCharArray());
                    List<double> learjet_lats = new List<double>();
                    List<double> learjet_lons = new List<double>();
                    List<DateTime> learjet_times = new List<DateTime>();

                    for(int i = 1; i < learjet_lines.Length; i++)
                    {
                        if (learjet_lines[i].Length == 0) continue;
                        string learjet_line = learjet_lines[i];
                        string[] learjet_parts = learjet_line.Split(",".ToCharArray());
                        // Degrees, minutes and seconds are combined, with longitude negated to
                        // give western-hemisphere values. The degree fields are parsed with the
                        // current culture, unlike the other fields.
                        learjet_lats.Add(Convert.ToDouble(learjet_parts[7]) * 1.0 + Convert.ToDouble(learjet_parts[8], System.Globalization.CultureInfo.InvariantCulture) * 1.0 / 60 + Convert.ToDouble(learjet_parts[9], System.Globalization.CultureInfo.InvariantCulture) * 1.0 / 3600);
                        // Worked example: degrees 30, minutes 15 and seconds 36 give 30 + 0.25 +
                        // 0.01 = 30.26; the same fields in the longitude columns give -30.26.
                        learjet_lons.Add(Convert.ToDouble(learjet_parts[10]) * -1.0 + Convert.ToDouble(learjet_parts[11], System.Globalization.CultureInfo.InvariantCulture) * -1.0 / 60 + Convert.ToDouble(learjet_parts[12], System.Globalization.CultureInfo.InvariantCulture) * -1.0 / 3600);
                        int h = 0;
                        // Hour "00" is taken to mean the next calendar day. The date is fixed.
                        if (learjet_parts[0] == "00") h = 1;
                        // Hours, minutes and seconds come from parts 0 to 2 as integers on a fixed
                        // date, with the day moved forward by one for hour "00".
                        learjet_times.Add(new DateTime(2016, 10, 16 + h, Convert.ToInt32(learjet_parts[0]), Convert.ToInt32(learjet_parts[1]), Convert.ToInt32(learjet_parts[2])));
                    }
                    BasicLocationSet blco_ljob = new BasicLocationSet(learjet_lats, learjet_lons, learjet_times);
                    break;
                case "kak-csv-02":
                    // Specialized plane for flooding case 10-2016
                    Program.Print(Color.Aqua, "GPK", "kak-csv-02");
                    // Reads KML-style text line by line: each <coordinates> line adds a position
                    // and each <description> line with CDATA adds a time and a label. The lists
                    // match up by position only if every placemark has both lines.
                    StreamReader kak_reader = new StreamReader(za.GetEntry(dataLines[0]).Open());
                    string[] kak_lines = kak_reader.ReadToEnd().Replace("\r", "").Split("\n".ToCharArray());
                    List<double> kak_lats = new List<double>();
                    List<double> kak_lons = new List<double>();
                    List<DateTime> kak_times = new List<DateTime>();
                    List<string> kak_labels = new List<string>();

                    for (int i = 1; i < kak_lines.Length; i++)
                    {
                        // Lines are trimmed so that indentation does not break the StartsWith
                        // checks.
                        string kak_line = kak_lines[i].Trim();

                        // Coordinates come as "lon,lat,alt" inside a <coordinates> element. Only
                        // the first two values are kept.
                        if(kak_line.StartsWith("<coordinates>"))
                        {
                            // Example: "<coordinates>-97.5,35.2,0</coordinates>" gives longitude
                            // -97.5, then the remaining "35.2,0</coordinates>" gives latitude
                            // 35.2.
                            kak_line = kak_line.Substring(kak_line.IndexOf('>') + 1);
                            kak_lons.Add(Convert.ToDouble(kak_line.Substring(0, kak_line.IndexOf(',')), System.Globalization.CultureInfo.InvariantCulture));
                            kak_line = kak_line.Substring(kak_line.IndexOf(',') + 1);
                            kak_lats.Add(Convert.ToDouble(kak_line.Substring(0, kak_line.IndexOf(',')), System.Globalization.CultureInfo.InvariantCulture));
                        }
                        
                        // A description line supplies the date from ATTR_9, the time from ATTR_10
                        // and the elevation. Each parse continues from where the previous cut left
                        // the line, so these attributes must appear in this order.
                        if (kak_line.StartsWith("<description>") && kak_line.Contains("CDATA"))
                        {
                            string time = null;
                            string date = null;

                            try
                            {                                
                                kak_line = kak_line.Substring(kak_line.IndexOf("ATTR_9"));                                
                                kak_line = kak_line.Substring(kak_line.IndexOf(" = ") + 3);
                                date = kak_line.Substring(0, 8);
                            }
                            catch (Exception ex)
                            {
                                // A failed step is printed under "fld" and parsing goes on,
                                // leaving that part null.
                                Program.Print(Color.Red, "fld", ex.Message);
                            }

                            try
                            {                               
                                kak_line = kak_line.Substring(kak_line.IndexOf("ATTR_10"));
                                kak_line = kak_line.Substring(kak_line.IndexOf(" = ") + 3);
                                time = kak_line.Substring(0, kak_line.IndexOf('<')).Replace(":", "").PadLeft(6, '0');
                            }
                            catch (Exception ex)
                            {
                                Program.Print(Color.Red, "fld", ex.Message);
                            }

                            // The date is eight characters and the time is padded to six. For
                            // example, "7:05:09" becomes "070509". If either part failed to parse,
                            // this throws and abandons the bundle.
                            DateTime timestamp = DateTime.ParseExact(date + time, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);

                            // Elevation is the text after ELEVATION's " = " up to the next "]". If
                            // that fails, the label shows "?".
                            string elev = "?";
                            try
                            {                                
                                kak_line = kak_line.Substring(kak_line.IndexOf("ELEVATION"));
                                kak_line = kak_line.Substring(kak_line.IndexOf(" = ") + 3);
                                elev = kak_line.Substring(0, kak_line.IndexOf(']'));
                            }
                            catch (Exception ex)
                            {
                                Program.Print(Color.Red, "fld", ex.Message);
                            }

                            // For example, a time of 07:05:09 with elevation "1500" gives the
                            // label "07:05:09 / 1500ft".
                            string label = timestamp.ToString("HH:mm:ss") + " / " + elev + "ft";

                            kak_times.Add(timestamp);
                            kak_labels.Add(label);
                        }
                    }

                    DateTime reference = new DateTime(1970, 1, 1);
                    // The array follows the coordinate count, while times and labels are read at
                    // the same index, so fewer descriptions than coordinates throws here and
                    // abandons the bundle.
                    ALPACASPosition[] plane_positions = new ALPACASPosition[kak_lats.Count];
                    for(int i = 0; i < plane_positions.Length; i++)
                    {
                        uint siv = 300;
                        // Each point's duration is the gap to the next timestamp. The last point
                        // gets 300 seconds. The subtraction is unsigned, so times that run
                        // backwards wrap to a very large value.
                        uint siv_t = (uint)((kak_times[i] - reference).TotalSeconds);
                        if(i < plane_positions.Length - 1)
                        {
                            uint siv_tt = (uint)((kak_times[i + 1] - reference).TotalSeconds);
                            // For example, times 100 and 160 seconds after the epoch give a
                            // duration of 60 for the first point.
                            siv = siv_tt - siv_t;
                        }
                        // The index goes into the first two slots and the altitude slot is fixed
                        // at 0.
                        plane_positions[i] = new ALPACASPosition((uint)i, (uint)i, 0, kak_lats[i], kak_lons[i], 0, siv_t, siv);
                        plane_positions[i].Label = kak_labels[i];
                    }
                    GURU2.GIS.OverlayManager.TestOverlays.Add(new GURU2.GIS.KAKOverlay(plane_positions));
                    break;
                case "csv-shoehorn":
                    // Specialized plane for flooding case 10-2016
                    Program.Print(Color.Aqua, "GPK", "shoehorn");
                    // Uses the same position scheme as kak-csv-02, but reads plain CSV: the clock
                    // time is in parts[1], and parts[2] and parts[3] fill the latitude and
                    // longitude slots, while parts[4] appears only in the label.
                    StreamReader shw_reader = new StreamReader(za.GetEntry(dataLines[0]).Open());
                    string[] shw_lines = shw_reader.ReadToEnd().Replace("\r", "").Split("\n".ToCharArray());
                    List<double> shw_x = new List<double>();
                    List<double> shw_y = new List<double>();
                    List<double> shw_z = new List<double>();
                    List<DateTime> shw_times = new List<DateTime>();
                    int day = 0;
                    int prev_hour = -1;
                    for (int i = 1; i < shw_lines.Length; i++)
                    {
                        if (shw_lines[i].Length == 0) continue;
                        string shw_line = shw_lines[i];
                        string[] shw_parts = shw_line.Split(",".ToCharArray());
                        shw_x.Add(Convert.ToDouble(shw_parts[2], System.Globalization.CultureInfo.InvariantCulture));
                        shw_y.Add(Convert.ToDouble(shw_parts[3], System.Globalization.CultureInfo.InvariantCulture));
                        shw_z.Add(Convert.ToDouble(shw_parts[4], System.Globalization.CultureInfo.InvariantCulture));

                        // 17:24:05.000
                        string csd_ts = shw_parts[1];
                        // Fixed character positions assume "HH:mm:ss.fff": hour at 0 to 1, minute
                        // at 3 to 4 and second at 6 to 7.
                        int hour = Convert.ToInt32(csd_ts.Substring(0, 2));
                        int minute = Convert.ToInt32(csd_ts.Substring(3, 2));
                        int second = Convert.ToInt32(csd_ts.Substring(6, 2));
                        // Only the last digit of the timestamp is used, as tenths of a second. For
                        // example, "17:24:05.000" gives 0 ms.
                        int millisecond = Convert.ToInt32(csd_ts.Substring(csd_ts.Length - 1)) * 100;
                        // A drop in hour is taken as a midnight crossing, which adds a day. The
                        // clock time on the fixed date is moved 4 hours later.
                        if (hour < prev_hour) day++;
                        prev_hour = hour;
                        // For example, rows at 23:59:00 then 00:01:00: the first is shifted 4
                        // hours to 03:59:00 the next day; the second sees hour 0 below 23, sets
                        // day to 1 and is shifted 28 hours to 04:01:00 the next day.
                        shw_times.Add(new DateTime(2017, 10, 17, hour, minute, second, millisecond).AddHours(4 + 24 * day));
                    }
                    DateTime shw_reference = new DateTime(1970, 1, 1);
                    ALPACASPosition[] shw_positions = new ALPACASPosition[shw_x.Count];
                    for (int i = 0; i < shw_positions.Length; i++)
                    {
                        uint siv = 300;
                        uint siv_t = (uint)((shw_times[i] - shw_reference).TotalSeconds);
                        if (i < shw_positions.Length - 1)
                        {
                            uint siv_tt = (uint)((shw_times[i + 1] - shw_reference).TotalSeconds);
                            siv = siv_tt - siv_t;
                        }
                        shw_positions[i] = new ALPACASPosition((uint)i, (uint)i, 0, shw_x[i], shw_y[i], 0, siv_t, siv);
                        // The label shows the shifted time and the z value, for example "04:01:00
                        // (1200 ft)".
                        shw_positions[i].Label = (shw_times[i].ToString("HH:mm:ss") + " (" + shw_z[i] + " ft)");
                    }
                    GURU2.GIS.OverlayManager.TestOverlays.Add(new GURU2.GIS.KAKOverlay(shw_positions));
                    break;
                case "graw-rts":
                    Program.Print(Color.Aqua, "GPK", "graw-rts");

                    foreach (string dataLine in dataLines)
                    {
                        Stream datastream = za.GetEntry(dataLine).Open();
                        StreamReader sr = new StreamReader(datastream);
                        string text = sr.ReadToEnd();
                        sr.Close();

                        // The flight start comes from the first 12 characters of the entry name,
                        // "yyyyMMddHHmm". Each row's first column adds elapsed seconds to it.
                        DateTime timeOfFlight = DateTime.ParseExact(dataLine.Substring(0,12), "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture);

                        // The location set receives the whole entry text and the flight start, and
                        // is given an empty name.
                        BasicLocationSet blco = new BasicLocationSet(text, timeOfFlight);
                        blco.Name = "";
                    }
                    break;
                case "graw-rts-02":
                    Program.Print(Color.Aqua, "GPK", "graw-rts-02");
                    
                    foreach (string dataLine in dataLines)
                    {
                        // Underscores are removed before the first 12 characters are read, so a
                        // name laid out as "yyyyMMdd_HHmm..." parses as one timestamp.
                        DateTime timeOfFlight = DateTime.ParseExact(dataLine.Replace("_","").Substring(0, 12), "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture);

                        ZipArchiveEntry ze = za.GetEntry(dataLine);
                        StreamReader sr = new StreamReader(ze.Open());
                        string text = sr.ReadToEnd();
                        sr.Close();

                        // Blank lines are dropped. Header rows fail the seconds parse below and
                        // are skipped.
                        string[] lines = text.Replace("\r", "").Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        List<ALPACASPosition> parsedPositions = new List<ALPACASPosition>();
                        DateTime referenceTime = new DateTime(1970, 01, 01);
                        string ftitle = "";

                        for (int i = 0; i < lines.Length; i++)
                        {
                            string line = lines[i];
                            line = line.Replace("\t", " ");
                            // Collapses runs of spaces and tabs into single spaces, so column
                            // positions stay fixed however the values are aligned.
                            while (line.Contains("  "))
                                line = line.Replace("  ", " ");
                            string[] parts = line.Split(" ".ToCharArray());
                            DateTime time = timeOfFlight;

                            try
                            {
                                // Column 0 is seconds since the flight start. For example, 90.5 on
                                // an 18:30 start gives 18:31:30.5.
                                time = time.AddSeconds(Convert.ToDouble(parts[0], System.Globalization.CultureInfo.InvariantCulture));
                            }
                            catch
                            {
                                continue;
                            }

                            double lat = double.NegativeInfinity;
                            double lon = double.NegativeInfinity;
                            float alt = float.NegativeInfinity;

                            try
                            {
                                // A "/" in the altitude column marks a row with no GPS fix, and
                                // the row is skipped. Note the reversed order: column 22 is
                                // latitude and column 21 is longitude.
                                if (parts[23].IndexOf("/") != -1)
                                {
                                    continue;
                                }
                                else
                                {
                                    // Altitude in meters (from MSL)
                                    // 100.10 meters are approx 328 feet
                                    lat = Convert.ToDouble(parts[22], System.Globalization.CultureInfo.InvariantCulture);
                                    lon = Convert.ToDouble(parts[21], System.Globalization.CultureInfo.InvariantCulture);
                                    alt = Convert.ToSingle(parts[23], System.Globalization.CultureInfo.InvariantCulture);
                                }
                            }
                            catch
                            {
                                continue;
                            }

                            // The uint cast keeps only whole epoch seconds, so a fractional offset
                            // is dropped.
                            ALPACASPosition position = new ALPACASPosition(i, 0, 0, lat, lon, alt, (uint)((time - referenceTime).TotalSeconds), 1);
                            parsedPositions.Add(position);
                        }

                        // ftitle stays empty, so sounding overlays from this case carry no title.
                        GURU2.GIS.Overlay blco_overlay = new GURU2.GIS.SoundingOverlay(ftitle, parsedPositions.ToArray());
                        GURU2.GIS.OverlayManager.TestOverlays.Add(blco_overlay);
                    }
                    break;
                case "graw-rts-03":
                    Program.Print(Color.Aqua, "GPK", "graw-rts-03");
                    
                    foreach (string dataLine in dataLines)
                    {
                        // Only the date is taken from the entry name here; the time of day comes
                        // from each row.
                        DateTime timeOfFlight = DateTime.ParseExact(dataLine.Replace("_", "").Substring(0, 8), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);

                        ZipArchiveEntry ze = za.GetEntry(dataLine);
                        StreamReader sr = new StreamReader(ze.Open());
                        string text = sr.ReadToEnd();
                        sr.Close();

                        string[] lines = text.Replace("\r", "").Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        List<ALPACASPosition> parsedPositions = new List<ALPACASPosition>();
                        DateTime referenceTime = new DateTime(1970, 01, 01);
                        string ftitle = "";

                        for (int i = 0; i < lines.Length; i++)
                        {
                            string line = lines[i];
                            line = line.Replace("\t", " ");
                            while (line.Contains("  "))
                                line = line.Replace("  ", " ");
                            string[] parts = line.Split(" ".ToCharArray());
                            DateTime time = timeOfFlight;

                            try
                            {
                                // In this layout the date comes from the entry name and the time
                                // is read from column 16 as seconds added to midnight.
                                time = time.AddSeconds(Convert.ToDouble(parts[15], System.Globalization.CultureInfo.InvariantCulture));
                            }
                            catch
                            {
                                continue;
                            }

                            double lat = double.NegativeInfinity;
                            double lon = double.NegativeInfinity;
                            float alt = float.NegativeInfinity;

                            try
                            {
                                if (parts[23].IndexOf("/") != -1)
                                {
                                    continue;
                                }
                                else
                                {
                                    // Altitude in meters (from MSL)
                                    // 100.10 meters are approx 328 feet
                                    lat = Convert.ToDouble(parts[22], System.Globalization.CultureInfo.InvariantCulture);
                                    lon = Convert.ToDouble(parts[21], System.Globalization.CultureInfo.InvariantCulture);
                                    alt = Convert.ToSingle(parts[23], System.Globalization.CultureInfo.InvariantCulture);
                                }
                            }
                            catch
                            {
                                continue;
                            }

                            ALPACASPosition position = new ALPACASPosition(i, 0, 0, lat, lon, alt, (uint)((time - referenceTime).TotalSeconds), 1);
                            parsedPositions.Add(position);
                        }

                        GURU2.GIS.Overlay blco_overlay = new GURU2.GIS.SoundingOverlay(ftitle, parsedPositions.ToArray());
                        GURU2.GIS.OverlayManager.TestOverlays.Add(blco_overlay);
                    }
                    break;
                case "winsond-swarm-01":
                    Program.Print(Color.Aqua, "GPK", "winsond-swarm-01");

                    foreach (string dataLine in dataLines)
                    {
                        // Dashes are removed and the first eight characters give the launch date;
                        // each row supplies its own time of day.
                        DateTime timeOfFlight = DateTime.ParseExact(dataLine.Replace("-", "").Substring(0, 8), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                        // prevTime starts at DateTime's default minimum, so the first accepted row
                        // never gets the one-day shift.
                        DateTime prevTime = new DateTime();

                        ZipArchiveEntry ze = za.GetEntry(dataLine);
                        StreamReader sr = new StreamReader(ze.Open());
                        string text = sr.ReadToEnd();
                        sr.Close();

                        string[] lines = text.Replace("\r", "").Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        List<ALPACASPosition> parsedPositions = new List<ALPACASPosition>();
                        DateTime referenceTime = new DateTime(1970, 01, 01);
                        string ftitle = "";
                        float timeOffset = float.NegativeInfinity;

                        for (int i = 0; i < lines.Length; i++)
                        {
                            string line = lines[i];
                            // All spaces are stripped, so fields are plain comma-separated values.
                            while (line.Contains(" "))
                                line = line.Replace(" ", "");
                            string[] parts = line.Split(",".ToCharArray());
                            DateTime time = new DateTime(timeOfFlight.Ticks);
                            
                            try
                            {                                
                                string[] partst = parts[0].Split(":".ToCharArray());
                                // The "H:M:S" pieces in parts[0] are parsed with the current
                                // culture. For example, "23:59:58" then "00:00:02" puts the second
                                // row on the next day.
                                time = time.AddHours(Convert.ToDouble(partst[0]));
                                time = time.AddMinutes(Convert.ToDouble(partst[1]));
                                time = time.AddSeconds(Convert.ToDouble(partst[2]));                                
                                // Rows carry only time of day, so any time earlier than the last
                                // accepted row is moved to the next day to handle midnight
                                // rollover. prevTime is updated only for rows that get past both
                                // parse steps.
                                if (time < prevTime) time = time.AddDays(1.0);                                
                            }
                            catch
                            {
                                continue;
                            }

                            double lat = double.NegativeInfinity;
                            double lon = double.NegativeInfinity;
                            float alt = float.NegativeInfinity;
                            float td = float.NegativeInfinity;
                            float pres = float.NegativeInfinity;
                            float rh = float.NegativeInfinity;
                            float ws = float.NegativeInfinity;
                            float wd = float.NegativeInfinity;

                            try
                            {
                                // A latitude with no decimal point marks a row without a GPS fix,
                                // and the row is skipped.
                                if (parts[9].IndexOf(".") == -1)
                                {
                                    continue;
                                }
                                else
                                {                                    
                                    // Altitude in meters (from MSL)
                                    // 100.10 meters are approx 328 feet
                                    lat = Convert.ToDouble(parts[9], System.Globalization.CultureInfo.InvariantCulture);
                                    // Columns used: parts[1] altitude, parts[3] pressure, parts[6]
                                    // read into td and used as the temperature in °C below,
                                    // parts[7] relative humidity in percent, and parts[9] and
                                    // parts[10] latitude and longitude.
                                    lon = Convert.ToDouble(parts[10], System.Globalization.CultureInfo.InvariantCulture);
                                    alt = Convert.ToSingle(parts[1], System.Globalization.CultureInfo.InvariantCulture);
                                    td = Convert.ToSingle(parts[6], System.Globalization.CultureInfo.InvariantCulture);
                                    rh = Convert.ToSingle(parts[7], System.Globalization.CultureInfo.InvariantCulture);
                                    // Pressure is divided by 100 to match the hPa scale of the
                                    // vapour pressure formula and the 1000 reference in the
                                    // potential temperature terms.
                                    pres = (Convert.ToSingle(parts[3], System.Globalization.CultureInfo.InvariantCulture))/ 100.0f;

                                    // The first valid altitude in a file becomes the baseline, so
                                    // altitudes are heights above the launch point. The variable
                                    // name does not match its use.
                                    if (float.IsNegativeInfinity(timeOffset))
                                        timeOffset = alt;

                                    // For example, a first valid altitude of 350 m makes a later
                                    // 360 m read as 10 m, and the first row itself becomes 0.
                                    alt -= timeOffset;

                                    float p = pres;
                                    float t = td;
                                    
                                    // Relative humidity as a fraction, so 85 percent becomes 0.85.
                                    float rv = rh / 100.0f;
                                    float rr = pres;

                                    float T0 = t + 273.15f;
                                    // t and td hold the same reading, so T is that reading in
                                    // kelvin and is the temperature used in both potential
                                    // temperature formulas.
                                    float T = td + 273.15f;

                                    // Vapour pressure in hPa uses the Bolton form, e_s = 6.112
                                    // exp(17.67 T/(T+243.5)), with T in °C. The value stored as
                                    // ThetaV below is a virtual potential temperature built from a
                                    // dewpoint recomputed from the mixing ratio.
                                    double es = 6.112 * Math.Exp((17.67 * td) / (td + 243.5));
                                    // e is the actual vapour pressure and w the mixing ratio.
                                    // Since 3.801664 is 0.622 × 6.112, p·w / 3.801664 is close to
                                    // e / 6.112, and the log form inverts the saturation formula
                                    // to give a dewpoint Td in °C.
                                    double e = (rv * es);
                                    double w = (0.622 * e) / (p - e);
                                    double Td = (243.5 * Math.Log((p * w) / 3.801664)) / (17.67 - Math.Log((p * w) / 3.801664));

                                    // Dry potential temperature, T·(1000/p) raised to 287/1004,
                                    // the ratio of the dry-air gas constant to the specific heat
                                    // at constant pressure.
                                    double k = T * Math.Pow((1000.0 / p), (287.0 / 1004.0));
                                    double esd = 6.112 * Math.Exp((17.67 * Td) / (Td + 243.5));
                                    w = (0.622 * esd) / (p - esd);
                                    // The factor 1 + 0.61w turns the potential temperature into a
                                    // virtual potential temperature, using the mixing ratio
                                    // recomputed from Td.
                                    double thetav = k * (1 + 0.61 * w);
                                   
                                    // ws and wd carry theta-v and theta-e here; the ThetaV and
                                    // ThetaE assignments below read them back.
                                    ws = (float)thetav;

                                    // These steps follow Bolton's equivalent potential
                                    // temperature: a lifting-condensation temperature, a dry
                                    // potential temperature with a moisture-dependent exponent,
                                    // and a latent-heat factor. The result is stored in wd and
                                    // later saved as ThetaE.
                                    double te = 55 + (2840 / ((3.5 * Math.Log((double)T) - Math.Log((double)e) - 4.805)));
                                    double teo = T * Math.Pow((1000.0 / p), (0.2854 * (1 - (0.28 * w))));
                                    teo *= Math.Exp(((double)w * (1 + 0.81 * (double)w) * ((3376 / te) - 2.54)));                                 

                                    wd = (float)teo;                                    
                                }
                            }
                            catch
                            {
                                continue;
                            }

                            // These positions get 600 in the final slot.
                            ALPACASPosition position = new ALPACASPosition(i, 0, 0, lat, lon, alt, (uint)((time - referenceTime).TotalSeconds), 600);
                            position.ThetaE = wd;
                            position.ThetaV = ws;
                            // Drops samples whose theta-e came out NaN. For example, a log of a
                            // non-positive value would yield NaN, and such points are kept out of
                            // the overlay.
                            if(!float.IsNaN(wd))
                                parsedPositions.Add(position);

                            // prevTime is updated even when the row was dropped for a NaN theta-e,
                            // because the NaN test only guards the Add.
                            prevTime = time;
                        }

                        // An entry with no usable rows adds no overlay.
                        if(parsedPositions.Count > 0)
                        {
                            GURU2.GIS.Overlay blco_overlay = new GURU2.GIS.WinsondOverlay(ftitle, parsedPositions.ToArray());
                            GURU2.GIS.OverlayManager.TestOverlays.Add(blco_overlay);
                        }                        
                    }
                    break;
                case "gpx-01":
                    Program.Print(Color.Aqua, "GPK", "gpx-01");

                    foreach (string dataLine in dataLines)
                    {
                        ZipArchiveEntry ze = za.GetEntry(dataLine);
                        StreamReader sr = new StreamReader(ze.Open());
                        string text = sr.ReadToEnd();
                        sr.Close();

                        // Trim, zoop to the segment.
                        string etext = text.Substring(text.IndexOf("<trkseg>") + 8);
                        // Only the first track segment in each file is read. A file lacking
                        // </trkseg> makes this Substring throw and abandons the bundle.
                        etext = etext.Substring(0, etext.IndexOf("</trkseg>"));

                        // Splitting on "<trkpt" gives one piece per point. Any leading piece
                        // without lat= fails the parse below and is skipped.
                        string[] points = etext.Split(new string[] { "<trkpt" }, StringSplitOptions.RemoveEmptyEntries);

                        List<ALPACASPosition> parsedPositions = new List<ALPACASPosition>();
                        DateTime referenceTime = new DateTime(1970, 01, 01);

                        for (int i = 0; i < points.Length; i++)
                        {
                            string line = points[i];
                            // Spaces are removed so the attribute searches find lat=" and lon="
                            // whatever the spacing in the file.
                            while (line.Contains(" "))
                                line = line.Replace(" ", "");                            

                            double lat = double.NegativeInfinity;
                            double lon = double.NegativeInfinity;
                            float alt = float.NegativeInfinity;
                            DateTime time;

                            try
                            {
                                // For the text lat="35.1", spos1 lands on "3" and epos1 on the
                                // closing quote, giving "35.1".
                                int spos1 = line.IndexOf("lat=\"") + 5;
                                int epos1 = line.IndexOf('\"', spos1);
                                int len1 = epos1 - spos1;
                                string flat = line.Substring(spos1, len1);

                                lat = Convert.ToDouble(flat, System.Globalization.CultureInfo.InvariantCulture);

                                int spos2 = line.IndexOf("lon=\"") + 5;
                                int epos2 = line.IndexOf('\"', spos2);
                                int len2 = epos2 - spos2;
                                string flon = line.Substring(spos2, len2);

                                lon = Convert.ToDouble(flon, System.Globalization.CultureInfo.InvariantCulture);

                                // A point without <ele> gives a negative length, so Substring
                                // throws and the point is skipped.
                                int spos3 = line.IndexOf("<ele>") + 5;
                                int epos3 = line.IndexOf("</ele>", spos3);
                                int len3 = epos3 - spos3;
                                string fele = line.Substring(spos3, len3);

                                alt = Convert.ToSingle(fele, System.Globalization.CultureInfo.InvariantCulture);

                                int spos4 = line.IndexOf("<time>") + 6;
                                int epos4 = line.IndexOf("</time>", spos4);
                                int len4 = epos4 - spos4;
                                string ftim = line.Substring(spos4, len4);

                                // A time without an offset fails this exact format, and the point
                                // is skipped. Parsed times are converted to UTC before being
                                // turned into epoch seconds.
                                time = DateTime.ParseExact(ftim, "yyyy-MM-dd'T'HH:mm:sszzz", System.Globalization.CultureInfo.InvariantCulture);
                                time = time.ToUniversalTime();
                            }
                            catch
                            {
                                continue;
                            }
                            
                            // Times are stored as epoch seconds after the conversion to UTC, with
                            // 600 in the final slot.
                            ALPACASPosition position = new ALPACASPosition(i, 0, 0, lat, lon, alt, (uint)((time - referenceTime).TotalSeconds), 600);
                            parsedPositions.Add(position);
                        }

                        // Each GPX entry gets its own overlay titled "GPX", even when no point
                        // parsed.
                        GURU2.GIS.Overlay blco_overlay = new GURU2.GIS.SoundingOverlay("GPX", parsedPositions.ToArray());
                        GURU2.GIS.OverlayManager.TestOverlays.Add(blco_overlay);
                    }
                    break;
                case "drone-csv-01":
                    Program.Print(Color.Aqua, "GPK", "drone-csv-01");

                    foreach (string dataLine in dataLines)
                    {
                        // The flight start is the first 14 digits of the entry name after removing
                        // dashes. The first line of the file is a header and is skipped.
                        DateTime timeOfFlight = DateTime.ParseExact(dataLine.Replace("-", "").Substring(0, 14), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);

                        ZipArchiveEntry ze = za.GetEntry(dataLine);
                        StreamReader sr = new StreamReader(ze.Open());
                        string text = sr.ReadToEnd();
                        sr.Close();

                        string[] lines = text.Replace("\r", "").Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        List<ALPACASPosition> parsedPositions = new List<ALPACASPosition>();
                        DateTime referenceTime = new DateTime(1970, 01, 01);
                                             
                        for (int i = 1; i < lines.Length; i++)
                        {
                            string line = lines[i];
                            while (line.Contains(" "))
                                line = line.Replace(" ", "");
                            string[] parts = line.Split(",".ToCharArray());
                            DateTime time = new DateTime(timeOfFlight.Ticks);

                            try
                            {
                                string ts = parts[0];
                                // Column 0 is seconds after the flight start; columns 1 to 3 are
                                // latitude, longitude and altitude.
                                double td = Convert.ToDouble(ts, System.Globalization.CultureInfo.InvariantCulture);
                                time = time.AddSeconds(td);                                
                            }
                            catch
                            {
                                continue;
                            }

                            double lat = double.NegativeInfinity;
                            double lon = double.NegativeInfinity;
                            float alt = float.NegativeInfinity;

                            try
                            {
                                lat = Convert.ToDouble(parts[1], System.Globalization.CultureInfo.InvariantCulture);
                                lon = Convert.ToDouble(parts[2], System.Globalization.CultureInfo.InvariantCulture);
                                alt = Convert.ToSingle(parts[3], System.Globalization.CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                continue;
                            }

                            ALPACASPosition position = new ALPACASPosition(i, 0, 0, lat, lon, alt, (uint)((time - referenceTime).TotalSeconds), 600);
                            // Theta fields are set to 0 for every drone point.
                            position.ThetaE = 0;
                            position.ThetaV = 0;
                            parsedPositions.Add(position);
                        }

                        if (parsedPositions.Count > 0)
                        {
                            GURU2.GIS.Overlay blco_overlay = new GURU2.GIS.SoundingOverlay("CSV", parsedPositions.ToArray());
                            GURU2.GIS.OverlayManager.TestOverlays.Add(blco_overlay);
                        }
                    }
                    break;
                case "satellite-multiproduct-01":
                    // Each entry is a different product.
                    List<SatelliteDataset> sd_sets = new List<SatelliteDataset>();
                    List<string> sd_tempFiles = new List<string>();

                    for (int index = 0; index < dataLines.Count; index++)
                    {
                        string tempRoot = ApplicationData.Folders["Staging"];
                        string targetFileName = dataLines[index];
                        // No separator is added here, so the staging root is expected to end with
                        // one.
                        string tempPath = tempRoot + targetFileName + DateTime.Now.Ticks.ToString();
                        CheckStagingPath(tempRoot, tempPath);

                        // Extract to disk.
                        ZipArchiveEntry entry = za.GetEntry(dataLines[index]);
                        entry.ExtractToFile(tempPath);

                        // Open the Sweep + Zip to perserve it.
                        sd_sets.Add(SatelliteDataset.FromNetCDF(tempPath));
                        sd_tempFiles.Add(tempPath);
                    }
                        
                    // All products are combined into one projected grid. The "as" cast gives null
                    // if the result is some other layer type.
                    ProjectedSquareGrid sd_projsquare = ProjectedSquareGrid.FromSatelliteData(ds, sd_sets, ref CurrentOperation) as ProjectedSquareGrid;

                    datasets.Add(GriddedDataset.FromSingleLayer(ds, sd_projsquare));
                    
                    // Delete each of the temporary files.
                    foreach(string sd_tempFile in sd_tempFiles)
                    {
                        // Staging files are removed only after the combined grid has been built
                        // from them.
                        File.Delete(sd_tempFile);
                    }
                    break;
                case "MRMS-ops":
                case "MRMS-field":
                case "MRMS-ICECHIP-ops":
                case "MRMS-ICECHIP-field":
                    // Each entry is a different product.
                    List<MRMSProduct> smp = MRMSGRIB2.GetProductInfo(format, false);
                    List<MRMSGRIB2> smg = new List<MRMSGRIB2>();
                    Dictionary<string, List<MRMSGRIB2>> smg_gdict = new Dictionary<string, List<MRMSGRIB2>>();
                    Dictionary<string, List<MRMSProduct>> smp_pdict = new Dictionary<string, List<MRMSProduct>>();

                    for (int index = 0; index < dataLines.Count; index++)
                    {
                        string targetFile = dataLines[index];
                        ZipArchiveEntry entry = za.GetEntry(targetFile);
                        // Each entry is copied into memory before being decoded as GRIB2 with the
                        // product description at the same index.
                        MemoryStream ms = new MemoryStream(1000000);
                        Stream stream = entry.Open();
                        stream.CopyTo(ms);
                        stream.Close();

                        // The entry count must not exceed the product list, or smp[index] throws.
                        MRMSGRIB2 mg = new MRMSGRIB2(ms, smp[index]);
                        smg.Add(mg);

                        // Add to the grid dictionary, so that we can
                        // partition our MRMS product grids into groups
                        // containing products on the same grid extents.
                        string gridSizeKey = mg.GridDefinitionSection.MeridianPointCount + "x" + mg.GridDefinitionSection.ParallelPointCount;
                        // Example: a grid of 7000 by 3500 points gives the key "7000x3500", and
                        // every product with that key goes into the same group.
                        if (!smg_gdict.ContainsKey(gridSizeKey))
                        {
                            smg_gdict.Add(gridSizeKey, new List<MRMSGRIB2>());
                            smp_pdict.Add(gridSizeKey, new List<MRMSProduct>());
                        }

                        smg_gdict[gridSizeKey].Add(mg);
                        // smp_pdict mirrors smg_gdict key by key, so each group's products line up
                        // with its grids.
                        smp_pdict[gridSizeKey].Add(smp[index]);
                    }

                    // Create our list of datagridlayers.
                    List<DataGridLayer> smg_groups = new List<DataGridLayer>();

                    // For each of the grouped configurations
                    // of MRMS GRIB data, combine them into 
                    // single grid layers.
                    foreach (string key in smg_gdict.Keys)
                    {
                        // One layer is built per distinct grid size.
                        DataGridLayer dgl = ProjectedSquareGrid.FromMRMSGRIB2(ds, smg_gdict[key], ref CurrentOperation);
                        smg_groups.Add(dgl);
                    }

                    // Combine multiple single layers 
                    // into one data grid layer group.
                    DataGridLayerGroup dgl_group = new DataGridLayerGroup(smg_groups, 0, 0);
                    // All per-size layers end up in one group, wrapped as a single gridded dataset
                    // in the returned list.
                    datasets.Add(GriddedDataset.FromLayerGroup(ds, dgl_group));

                    break;
                case "lma-iop-bundle-v1":
                    // The LMA IoP + CRPSQ field project bundle dataset format, 
                    // wherein a processed LMA dataset is uploaded to 
                    // IEM and made available to public.
                    Program.Print(Color.Aqua, "GPK", "lma-iop-bundle-v1");

                    // Data Collections.
                    List<ALPACASPosition> lpl = new List<ALPACASPosition>();
                    // Lightning positions store whole seconds since the Unix epoch.
                    DateTime lma_time = new DateTime(1970, 1, 1);
                    // Accept and reject counts span the whole bundle, not a single entry.
                    ulong lma_errors = 0, lma_accepts = 0;

                    // Determine the per-second concentration of lightning events.
                    Dictionary<uint, int> lma_flashcounts = new Dictionary<uint, int>(10000);

                    // Each entry is a text file with a header section and then
                    // whitespace-separated data rows.
                    foreach (string dataLine in dataLines)
                    {
                        ZipArchiveEntry ze = za.GetEntry(dataLine);
                        Stream zeStream = ze.Open();
                        MemoryStream zeMemStream = new MemoryStream(10000000);
                        zeStream.CopyTo(zeMemStream);
                        zeStream.Close();
                        zeMemStream.Position = 0;
                        BinaryReader br = new BinaryReader(zeMemStream);
                        zeMemStream.Position = 0;
                        byte[] zeMemBytes = br.ReadBytes((int)zeMemStream.Length);
                        // The entry is copied into memory and decoded as ASCII in one step; the
                        // position is set to 0 before ReadBytes so the whole stream is read.
                        string zeMemText = System.Text.Encoding.ASCII.GetString(zeMemBytes);
                        br.Close();
                        
                        // Parse the day out.
                        /* Data start time: Fri Mar 31 20:01:00 2017 */
                        string[] zeMemLines = zeMemText.Replace("\r", "").Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        DateTime refTime = DateTime.MinValue;
                        int dataIndex = 0;
                        for (int i = 0; i < zeMemLines.Length; i++)
                        {
                            string zeMemLine = zeMemLines[i];
                            // The reference time is the file's start date at midnight, because
                            // data lines give seconds of the day. For example, 72060.5 becomes
                            // 20:01:00.5 on that date.
                            if (zeMemLine.StartsWith("Data start time: "))
                            {
                                zeMemLine = zeMemLine.Substring("Data start time: ".Length);
                                DateTime ttime = DateTime.Parse(zeMemLine, System.Globalization.CultureInfo.InvariantCulture);
                                // Only the date part of the start time is kept, since the data
                                // rows count seconds from midnight.
                                refTime = new DateTime(ttime.Year, ttime.Month, ttime.Day);
                            }
                            // Data rows start on the line after this marker. If the marker is
                            // missing, dataIndex stays 0 and header lines are parsed as data,
                            // where they mostly fail and are skipped.
                            if (zeMemLine.StartsWith("*** data ***"))
                            {
                                dataIndex = i + 1;
                                break;
                            }
                        }

                        // Trim the data to the data.
                        zeMemLines = zeMemLines.Skip(dataIndex).ToArray();

                        // Data Structure:
                        //    seconds_sec_of_day
                        //    lat
                        //    lon
                        //    alt_meter_asl
                        //    reduced chi2
                        //    1/(stdX+stdY+2*stdZ)
                        //    chi for each station (hex)
                        for (int i = 0; i < zeMemLines.Length; i++)
                        {
                            string zeMemLine = zeMemLines[i];
                            // Runs of spaces collapse and empty pieces are dropped, so leading
                            // padding does not shift the columns.
                            while (zeMemLine.IndexOf("  ") > -1)
                                zeMemLine = zeMemLine.Replace("  ", " ");
                            string[] zeMemParts = zeMemLine.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            double lma_seconds, lma_lat, lma_lon;
                            float lma_alt, lma_chi2, lma_sfactor;
                            int lma_stations = 0;

                            try 
                            {
                                lma_seconds = Convert.ToDouble(zeMemParts[0], System.Globalization.CultureInfo.InvariantCulture);
                                lma_lat = Convert.ToDouble(zeMemParts[1], System.Globalization.CultureInfo.InvariantCulture);
                                lma_lon = Convert.ToDouble(zeMemParts[2], System.Globalization.CultureInfo.InvariantCulture);
                                lma_alt = Convert.ToSingle(zeMemParts[3], System.Globalization.CultureInfo.InvariantCulture);
                                lma_chi2 = Convert.ToSingle(zeMemParts[4], System.Globalization.CultureInfo.InvariantCulture);
                                lma_sfactor = Convert.ToSingle(zeMemParts[5], System.Globalization.CultureInfo.InvariantCulture);
                                // The seventh column is a hexadecimal station mask. Whatever this
                                // conversion yields is replaced by the bit count just below.
                                lma_stations = Convert.ToInt32(zeMemParts[6], 16);

                                int cc = 0;
                                // Caches the bit count for each hex mask string. Lightning files
                                // repeat the same station masks across many lines, so each count
                                // is computed once per ingestor. The cache is never cleared.
                                if (this.bit_counts.TryGetValue(zeMemParts[6], out cc))
                                {
                                    lma_stations = cc;
                                }
                                else
                                {
                                    lma_stations = CountBits(lma_stations);
                                    this.bit_counts.Add(zeMemParts[6], lma_stations);
                                }

                                // Points higher than 20000 m, or seen by fewer than 6 stations,
                                // are counted as rejected. Points that fail to parse are skipped
                                // without being counted in either total.
                                if (lma_alt > 20000 || lma_stations < 6)
                                {
                                    lma_errors++;
                                    continue;
                                }
                                // A reduced chi-squared above 1 is rejected as well, after the
                                // altitude and station checks.
                                if (lma_chi2 > 1)
                                {
                                    lma_errors++;
                                    continue;
                                }
                            }
                            catch
                            {
                                continue;
                            }
                            lma_accepts++;

                            // For example, 72060.5 seconds after the reference midnight gives
                            // 20:01:00.5 on the file's date.
                            DateTime lma_rtime = refTime.AddSeconds(lma_seconds);
                            // Seconds since 1970-01-01, truncated to a whole second. It also
                            // serves as the key for the per-second counts, so every source in the
                            // same second shares one bucket.
                            uint lma_deltaTime = (uint)(lma_rtime - lma_time).TotalSeconds;

                            // i counts rows inside the current entry's data section, so the same
                            // index repeats across entries.
                            ALPACASPosition lma_pos = new ALPACASPosition((uint)i, 0, 0, lma_lat, lma_lon, lma_alt, lma_deltaTime, 1);

                            if (!lma_flashcounts.ContainsKey(lma_deltaTime))
                                lma_flashcounts.Add(lma_deltaTime, 1);
                            else
                                lma_flashcounts[lma_deltaTime]++;

                            lpl.Add(lma_pos);
                        }

                        // These totals run across all entries in the bundle, so each entry prints
                        // the cumulative counts so far.
                        Program.Print(Color.DeepSkyBlue, "LMA", "Accepted: " + lma_accepts.ToString());
                        Program.Print(Color.DeepSkyBlue, "LMA", "Rejected: " + lma_errors.ToString());
                    }

                    Program.Print(Color.DeepSkyBlue, "LMA", "DONE");

                    // Pare down to flash times for flash rate calculation
                    Renderer.LMAFlashTimes = lma_flashcounts.Where(x => x.Value >= 1).Select(x => x.Key).ToList();

                    // Each stored count starts at 1, so every second with at least one accepted
                    // source passes the >= 1 test and appears in the list.
                    Program.Print(Color.DeepSkyBlue, "LMA", "Flash times: " + Renderer.LMAFlashTimes.Count);

                    if (lpl.Count > 0)
                    {
                        // One lightning overlay holds the accepted sources from all entries
                        // together.
                        GURU2.GIS.Overlay blco_overlay = new GURU2.GIS.LMAOverlay(lpl.ToArray());
                        GURU2.GIS.OverlayManager.TestOverlays.Add(blco_overlay);
                    }

                    break;
                case "lma-iop-h5-bundle-v1":
                    Program.Print(Color.Aqua, "GPK", "lma-iop-h5-bundle-v1");
                    
                    // Uncompress all of the files.
                    List<string> h5files = new List<string>();
                    foreach (string dataLine in dataLines)
                    {
                        // This case adds its own separator to the staging root before the entry
                        // name.
                        string tempRoot = ApplicationData.Folders["Staging"] + "\\";
                        string targetFile = dataLine;
                        string tempPath = tempRoot + targetFile + DateTime.Now.Ticks.ToString();
                        CheckStagingPath(tempRoot, tempPath);

                        // Extract to disk.
                        ZipArchiveEntry entry = za.GetEntry(dataLine);
                        entry.ExtractToFile(tempPath);

                        h5files.Add(tempPath);
                    }

                    DateTime lma_iop_h5_ref = new DateTime(1970, 1, 1);

                    int lma_iop_h5_flash_count = 0;
                    List<LMA_Event> lma_iop_h5_events_all = new List<LMA_Event>();
                    List<LMA_Flash> lma_iop_h5_flashes_all = new List<LMA_Flash>();
                    List<List<LMA_Event>> lma_iop_h5_events_all_sorted = new List<List<LMA_Event>>();
                    // dataLines and h5files share indices, so the staged file i is named by
                    // dataLines[i].
                    for (int i = 0; i < h5files.Count; i++)
                    {
                        try
                        {
                            // Expects names like "LMA_YYMMDD_HHMMSS_600.h5". The two-digit year is
                            // read as 20YY, so "230415" becomes 2023-04-15. The hour, minute and
                            // second fields are parsed but only the date goes into the offset.
                            string[] h5file_name_parts = dataLines[i].Substring(0, dataLines[i].IndexOf('.')).Split("_".ToCharArray());
                            string Day = h5file_name_parts[1];
                            string TOD = h5file_name_parts[2];
                            string BatchSize = h5file_name_parts[3];
                            int year = Convert.ToInt32(Day.Substring(0, 2));
                            int month = Convert.ToInt32(Day.Substring(2, 2));
                            int dayofmonth = Convert.ToInt32(Day.Substring(4, 2));
                            int hour = Convert.ToInt32(TOD.Substring(0, 2));
                            int minutes = Convert.ToInt32(TOD.Substring(2, 2));
                            int seconds = Convert.ToInt32(TOD.Substring(4, 2));
                            DateTime fileDate = new DateTime(2000 + year, month, dayofmonth);
                            double timeOffset = (fileDate - lma_iop_h5_ref).TotalSeconds;
                            // The dataset paths inside the HDF5 file are rebuilt from the date and
                            // time parts of the name with a fixed "_600" suffix. A file whose
                            // dataset paths differ is not found, and the catch below prints the
                            // error and moves to the next file.
                            string flash_name = "flashes/LMA_" + Day + "_" + TOD + "_600";
                            string events_name = "events/LMA_" + Day + "_" + TOD + "_600";
                            // Do H5.
                            var file = H5File.OpenRead(h5files[i]);
                            // PureHDF reads the flash and event tables straight into arrays of
                            // LMA_Flash and LMA_Event records.
                            var dataset_flash = file.Dataset(flash_name);
                            var data_flash = dataset_flash.Read<LMA_Flash[]>();
                            var dataset_events = file.Dataset(events_name);
                            var data_events = dataset_events.Read<LMA_Event[]>();
                            // Effectively squash all of the sets into one.
                            for (int j = 0; j < data_flash.Length; j++)
                            {
                                // Shifts each file's flash ids past the flashes already loaded, so
                                // ids stay unique once several files are merged. The matching
                                // events are shifted by the same amount.
                                data_flash[j].flash_id += lma_iop_h5_flash_count;
                                // For example, if the first file held 40 flashes, the second
                                // file's flash 0 becomes flash 40.
                                lma_iop_h5_flashes_all.Add(data_flash[j]);
                            }
                            for (int j = 0; j < data_events.Length; j++)
                            {
                                data_events[j].flash_id += lma_iop_h5_flash_count;
                                // Event times in each file are relative to that file's day. Adding
                                // the day's offset from 1970 turns them into absolute epoch
                                // seconds.
                                data_events[j].time += timeOffset;
                                lma_iop_h5_events_all.Add(data_events[j]);

                                // Push this value onto the right slot in an indexed container.
                                if (lma_iop_h5_events_all_sorted.Count <= data_events[j].flash_id)
                                    lma_iop_h5_events_all_sorted.Add(new List<LMA_Event>());
                                // A new slot is added only when an event's id reaches the list
                                // length, so this grouping works when event ids rise in steps of
                                // at most one.
                                lma_iop_h5_events_all_sorted[(int)data_events[j].flash_id].Add(data_events[j]);
                            }
                            // The running count moves on by this file's flash total, ready for
                            // shifting the next file's ids.
                            lma_iop_h5_flash_count += data_flash.Length;
                        }
                        catch (Exception ex)
                        {
                            Program.Print(Color.Red, "HDF", ex.Message);
                        }
                    }


                    List<List<LMA_Event>> lma_iop_h5_events_bynumber = new List<List<LMA_Event>>();
                    for (int i = 0; i < lma_iop_h5_events_all_sorted.Count; i++) {
                        // Only flashes with more than 100 events are kept and drawn. Their events
                        // are sorted by time before the first event's timestamp is printed.
                        if (lma_iop_h5_events_all_sorted[i].Count > 100)
                        {
                            lma_iop_h5_events_all_sorted[i] = lma_iop_h5_events_all_sorted[i].OrderBy(x => x.time).ToList();
                            lma_iop_h5_events_bynumber.Add(lma_iop_h5_events_all_sorted[i]);
                            string ssnone = "ID: " + i + ";\tEvents: " +
                                lma_iop_h5_events_all_sorted[i].Count + ";\t Duration: "
                                + (int)(lma_iop_h5_flashes_all[i].duration * 1000) + "ms";
                            Program.Print(Color.DodgerBlue, "HDF", ssnone);
                            DateTime qq = lma_iop_h5_ref.AddSeconds(lma_iop_h5_events_all_sorted[i][0].time);
                            Program.Print(Color.DodgerBlue, "HDF", qq.ToString("yyyyMMdd_HHmmss"));
                        }
                    }

                    Program.Print(Color.DodgerBlue, "HDF", "Flashes: " + lma_iop_h5_flashes_all.Count);
                    Program.Print(Color.DodgerBlue, "HDF", "Events: " + lma_iop_h5_events_all.Count);

                    if (lma_iop_h5_events_bynumber.Count > 0)
                    {
                        // One overlay holds every kept flash, each as its own time-sorted list of
                        // events.
                        GURU2.GIS.Overlay blco_overlay = new GURU2.GIS.LMAFlashOverlay(lma_iop_h5_events_bynumber);
                        GURU2.GIS.OverlayManager.TestOverlays.Add(blco_overlay);
                    }

                    break;
                case "ptype-01":
                    Program.Print(Color.Aqua, "GPK", "ptype-01");

                    foreach(string dataLine in dataLines)
                    {
                        ZipArchiveEntry ze = za.GetEntry(dataLine);
                        StreamReader sr = new StreamReader(ze.Open());
                        string text = sr.ReadToEnd();
                        sr.Close();

                        string[] lines = text.Replace("\r", "").Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        // The arrays are sized for every line, but only the first "massaged" slots
                        // are filled, so lines that fail leave trailing slots at their defaults of
                        // 0, 0.0 and null.
                        uint[] times = new uint[lines.Length];
                        double[] pcls = new double[lines.Length];
                        double[] scls = new double[lines.Length];
                        string[] types = new string[lines.Length];

                        int massaged = 0;

                        for (int i = 0; i < lines.Length; i++)
                        {
                            string line = lines[i];
                            // A split limit of 4 keeps the type text whole even if it contains
                            // spaces. For example, "1500 0.8 0.2 freezing rain" gives the type
                            // "freezing rain".
                            string[] parts = line.Split(" ".ToCharArray(), 4);

                            uint time = 0;
                            double pcl = double.NegativeInfinity;
                            double scl = double.NegativeInfinity;
                            string type = "";

                            try
                            {
                                time = Convert.ToUInt32(parts[0], System.Globalization.CultureInfo.InvariantCulture);
                                pcl = Convert.ToDouble(parts[1], System.Globalization.CultureInfo.InvariantCulture);
                                scl = Convert.ToDouble(parts[2], System.Globalization.CultureInfo.InvariantCulture);
                                type = parts[3];
                            }
                            catch (Exception ex)
                            {
                                // Bad lines are printed under "PType" and skipped without taking a
                                // slot.
                                Program.Print(Color.Red, "PType", ex.Message);
                                continue;
                            }

                            times[massaged] = time;
                            pcls[massaged] = pcl;
                            scls[massaged] = scl;
                            types[massaged] = type;

                            massaged++;
                        }

                        if (massaged > 0)
                        {
                            GURU2.GIS.Overlay blco_overlay = new GURU2.GIS.PrecipitationTypeOverlay(times, pcls, scls, types);
                            GURU2.GIS.OverlayManager.TestOverlays.Add(blco_overlay);
                        }
                    }
                    break;
            }
            // Closes the archive only on a normal return. An exception leaves it to the caller's
            // catch.
            za.Dispose();
            return datasets;
        }
        
        /// <summary>
        /// Resolves both paths to absolute form and rejects any staging target that does not sit
        /// under the staging root. This blocks zip entry names such as "..\x" from being written
        /// outside the folder. An empty or null root is treated as the current directory. The
        /// comparison ignores case because Windows paths are case-insensitive.
        /// </summary>
        private static void CheckStagingPath(string root, string path)
        {
            string fullRoot = Path.GetFullPath(string.IsNullOrEmpty(root) ? "." + Path.DirectorySeparatorChar : root);
            string fullPath = Path.GetFullPath(path);
            // For example, the root C:\Staging\ and an entry named "..\x" resolve to C:\x, which
            // fails the prefix test and throws.
            if (!fullPath.StartsWith(fullRoot, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Entry name leaves the staging folder: " + path);
        }

        /// <summary>
        /// Counts only the low 16 bits of the station mask, so any station bits above bit 15 are
        /// never counted. For example, hex "3F" (binary 111111) gives 6 and passes the six-station
        /// threshold, while "1F" gives 5 and the point is rejected.
        /// </summary>
        int CountBits(int input)
        {
            int count = 0;

            // Bits 0 to 15 are tested; each mask is a single positive bit, so a non-zero AND means
            // the bit is set.
            for(int i = 0; i < 16; i++)
            {
                int mask = (1 << i);
                if ((input & mask) > 0) count++;
            }

            return count;
        }

        void dbg(string text)
        {
            // Debug output under the "DFI" tag.
            Program.Print(Color.Magenta, "DFI", text);
        }
    }
}
