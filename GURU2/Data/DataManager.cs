/*
 * Keeps every open data series in three static dictionaries (analysis, perusal and live), keyed by
 * display name, together with the selected data binding and the mosaic options. Each Create method
 * picks a sequence number, builds the series, registers it under a temporary key and wraps it in a
 * DataBinding. Live creators also attach a poller and most of them start it. Every add and remove
 * then runs OnAddRemoveDataSeries, which rebuilds series names and dictionary keys, then binding
 * names, then the mosaic options. Removing a live series stops its poller and frees it on a
 * thread-pool thread once polling and ingestion have stopped. The abstract DataSeries and Dataset
 * classes below define what each series and each unit of ingested data must provide.
 */
using GURU2.Utilities;
using SlimDX.Direct3D9;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using GURU2.Polling;
using GURU2.Rendering;
using GURU2.Data.DataSources;
using GURU2.Data.Ingestion;
using Newtonsoft.Json;

namespace GURU2.Data
{
    /// <summary>
    /// Class that manages all datasets that are open in the application.
    /// </summary>
    public class DataManager
    {
        private static DataBinding SelectedDataBinding = null; // The currently selected data binding, the most recently changed within a 3d view. 

        public static DataBinding GetSelectedDataBinding() { return SelectedDataBinding; }
        /// <summary>
        /// The binding is always stored, but the window refresh fires only when the reference
        /// changes, so setting the same binding (or null) twice does not refresh the controls.
        /// </summary>
        public static void SetSelectedDataBinding(DataBinding db)
        {
            bool changed = db != SelectedDataBinding;
            SelectedDataBinding = db;
            if (changed) OnSelectedDataBindingChange();
        }

        // Callback for when the selected data binding changes. Update looper and perusal controls.
        private static void OnSelectedDataBindingChange()
        {
            // Dispatcher.Invoke runs each update synchronously on the window's UI thread, so a
            // caller on a polling or worker thread waits until both refreshes finish.
            Program.winMain.Dispatcher.Invoke(Program.winMain.UpdateLooperControls);
            Program.winMain.Dispatcher.Invoke(Program.winMain.UpdatePerusalControls);
        }

        // Initialization of AnalysisSequenceNumber and LiveSequenceNumber is required to correctly display the formatted string corresponding
        // to a series type in the looper selection DataSet combo box. We must know how many sets are Analysis if the user wants Analysis 2, or
        // how many sets are Live if the user wants Live 0.
        public static int AnalysisSequenceNumber = 1;
        public static int PerusalSequenceNumber = 2;
        /// <summary>
        /// The live creators below post-increment this counter, so the first live series is
        /// numbered 3 and the next 4; nothing in this class lowers it, so removed numbers are not
        /// handed out again.
        /// </summary>
        public static int LiveSequenceNumber = 3;

        /// <summary>
        /// Each dictionary is keyed by the series' current Name. UpdateSeriesNames rekeys entries
        /// whenever names change, and RemoveDataSeries looks entries up by ds.Name, so key and Name
        /// have to stay equal.
        /// </summary>
        public static Dictionary<string, DataSeries> AnalysisDataSeriesDict = new Dictionary<string, DataSeries>();
        public static Dictionary<string, DataSeries> PerusalDataSeriesDict = new Dictionary<string, DataSeries>();
        public static Dictionary<string, DataSeries> LiveDataSeriesDict = new Dictionary<string, DataSeries>();
        public static List<MosaicBinding> Mosaics = new List<MosaicBinding>();
        /// <summary>
        /// Maps a Tag to the SensorNames of the series carrying it;
        /// TEMPORARY_PERiLS_UpdateMosaicOptions replaces the whole dictionary rather than editing
        /// it.
        /// </summary>
        public static Dictionary<string, List<string>> MosaicOptions = new Dictionary<string, List<string>>();

        /// <summary>
        /// Get a list of all open data series.
        /// </summary>
        public static List<DataSeries> GetAllSeries()
        {
            List<DataSeries> dataSeries = new List<DataSeries>();
            // Concat plus ToList copies the values into a new list, so callers such as
            // UpdateSeriesNames can change the dictionaries while looping over the result. Order
            // is analysis, then perusal, then live; an exception from one dictionary is swallowed
            // and only that group is left out.
            try { dataSeries = dataSeries.Concat(AnalysisDataSeriesDict.Values).ToList(); } catch { }
            try { dataSeries = dataSeries.Concat(PerusalDataSeriesDict.Values).ToList(); } catch { }
            try { dataSeries = dataSeries.Concat(LiveDataSeriesDict.Values).ToList(); } catch { }
            return dataSeries;
        }

        public static List<DataSeries> GetEligibleAnalysisSeries(string Name)
        {
            List<DataSeries> dataSeries = new List<DataSeries>();
            foreach (DataSeries ds in AnalysisDataSeriesDict.Values)
            {
                // string.Equals compares the whole sensor name ordinally and case-sensitively, and
                // only analysis series are searched.
                if (ds.SensorName.Equals(Name)) dataSeries.Add(ds);
            }
            return dataSeries;
        }

        public static DataSeries CreateDORADEPerusalDataSeries(string Path, MainWindow parent)
        {
            int maximumIndex = 0;
            // The new number is the highest existing perusal number plus one, so gaps are not
            // filled: numbers 1 and 4 give 5, and an empty dictionary gives 1.
            if (PerusalDataSeriesDict.Count() > 0) maximumIndex = PerusalDataSeriesDict.Values.Select(x => x.SequenceNumber).Max();
            int newIndex = maximumIndex + 1;
            // This key is only temporary. OnAddRemoveDataSeries below rebuilds Name and the
            // dictionary key from SensorName and the series type.
            string name = "DORADE Perusal / Perusal - " + newIndex;
            PerusalDataSeries d = new PerusalDataSeries(Path, DataSources.FileFormat.DORADESweep);
            d.Name = name;
            d.SequenceNumber = newIndex;
            d.Parent = parent;
            PerusalDataSeriesDict.Add(name, d);
            PerusalDataBinding db = new PerusalDataBinding(d);
            OnAddRemoveDataSeries();
            return d;
        }

        /// <summary>
        /// Create a new AnalysisDataSeries entry.
        /// </summary>
        public static DataSeries CreateAnalysisDataSeries(string SensorName, MainWindow parent)
        {
            // Get the next sequence number, this dataset key format is {SensorName} / Analysis - {i}.
            int maximumIndex = 0;
            if (AnalysisDataSeriesDict.Count() > 0) maximumIndex = AnalysisDataSeriesDict.Values.Select(x => x.SequenceNumber).Max();
            int newIndex = maximumIndex + 1;
            // As with the perusal key, this form is replaced by UpdateSeriesNames during
            // OnAddRemoveDataSeries.
            string name = SensorName + " / Analysis - " + newIndex;

            AnalysisDataSeries d = new AnalysisDataSeries(name, SensorName, new List<DataSources.DataFile>());
            d.Name = name;
            d.SensorName = SensorName;
            d.SequenceNumber = newIndex;
            d.Parent = parent;
            AnalysisDataSeriesDict.Add(name, d);
            DataBinding db = new DataBinding(d);            
            // Renaming has to run after the series is in its dictionary, because UpdateSeriesNames
            // only sees series returned by GetAllSeries.
            OnAddRemoveDataSeries();
            return d;
        }

        /// <summary>
        ///  A dataseries that was preloaded with a list of files and is to be analyzed.
        /// </summary>
        public static DataSeries CreateAnalysisDataSeries(string SensorName, List<DataSources.DataFile> DataFiles, MainWindow parent)
        {
            // Like the other overload, this one uses the highest existing number plus one, so the
            // two never hand out the same number. The shared counter still advances.
            AnalysisSequenceNumber++;
            int i = 1;
            // Example: existing analysis numbers 2 and 5 give i = 6.
            if (AnalysisDataSeriesDict.Count() > 0) i = AnalysisDataSeriesDict.Values.Select(x => x.SequenceNumber).Max() + 1;
            string name = SensorName + " / Analysis - " + i;
            AnalysisDataSeries d = new AnalysisDataSeries(name, SensorName, DataFiles);
            d.SequenceNumber = i;
            d.Parent = parent;
            AnalysisDataSeriesDict.Add(name, d);
            DataBinding db = new DataBinding(d);
            OnAddRemoveDataSeries();
            return d;
        }

        public static DataSeries CreateGRLevelXLiveDataSeries(NEXRADL2DataSource Source, string SensorName, MainWindow parent)
        {
            // The live creators in this class share this counter and post-increment it, so no two
            // of them hand out the same number.
            int i = LiveSequenceNumber++;
            string name = SensorName + " / Live - " + i;
            // The polling folder is built by plain concatenation as Polling prefix, source name,
            // sensor name, each followed by a backslash, so every source and sensor pair gets its
            // own subfolder.
            string pollingDir = ApplicationData.Folders["Polling"] + Source.Name + "\\" + SensorName + "\\";
            LiveDataSeries d = new LiveDataSeries(name, SensorName, Source);
            d.Tag = Source.Tag;
            d.SequenceNumber = i;
            d.Parent = parent;
            d.Poller = new GRLevelXPoller(d, SensorName, 10000, pollingDir, Source.URL);
            // Of the live creators here, only this one attaches a NEXRADMessageProcessor.
            d.nmp = new NEXRADMessageProcessor(d);
            LiveDataSeriesDict.Add(name, d);
            DataBinding db = new DataBinding(d);
            // Polling starts only after the series is in LiveDataSeriesDict and has a binding, so
            // data the poller delivers lands on a series already reachable through GetAllSeries
            // and GetBindings.
            d.BeginPolling();
            OnAddRemoveDataSeries();
            return d;
        }
        public static DataSeries CreateGURULiveDataSeries(string SensorName, MainWindow parent)
        {
            int i = LiveSequenceNumber++;
            GURUDataSource d = DataSourceManager.FARMDataSource;
            string name = SensorName + " / Live - " + i;
            string pollingDir = ApplicationData.Folders["Polling"] + d.Name + "\\" + SensorName + "\\";
            LiveDataSeries ds = new LiveDataSeries(name, SensorName, d);
            // Of the live creators here, only this one sets RequiresCorrection.
            ds.RequiresCorrection = true;
            ds.Tag = d.Tag;
            ds.SequenceNumber = i;
            ds.Parent = parent;
            ds.Poller = new GURUPoller(ds, SensorName, 10000, pollingDir, d.URL);
            LiveDataSeriesDict.Add(name, ds);
            DataBinding db = new DataBinding(ds);
            ds.BeginPolling();
            OnAddRemoveDataSeries();
            return ds;
        }
        public static DataSeries CreateMRMSLiveDataSeries(string SensorName, List<MRMSProduct> Products, string GPKFormat, MainWindow parent, int[] Bounds)
        {
            int i = LiveSequenceNumber++;
            string name = SensorName + " / Live - " + i;
            // Substring(5) drops the first five characters of the sensor name for the folder name;
            // a SensorName shorter than five characters throws ArgumentOutOfRangeException before
            // anything is registered.
            string pollingDir = ApplicationData.Folders["Polling"] + "MRMS\\" + SensorName.Substring(5) + "\\";
            // There is no data source and Tag is never set, so Tag stays empty and this series is
            // left out of MosaicOptions.
            LiveDataSeries d = new LiveDataSeries(name, SensorName, null);
            d.SequenceNumber = i;
            d.Parent = parent;
            d.Poller = new MRMSPoller(d, SensorName, Products, GPKFormat, GURU2.Data.DataSources.FileFormat.GURU_PK, 10000, pollingDir);
            // The bounds are set before BeginPolling, so they are in place when polling starts.
            d.MRMSBounds = Bounds;
            LiveDataSeriesDict.Add(name, d);
            DataBinding db = new DataBinding(d);
            d.BeginPolling();
            
            OnAddRemoveDataSeries();
            return d;
        }

        public static DataSeries CreateFTPLiveDataSeries(FTPDataSource Source, string SensorName, MainWindow parent)
        {
            int i = LiveSequenceNumber++;
            string name = SensorName + " / Live - " + i;
            string pollingDir = ApplicationData.Folders["Polling"] + Source.Name + "\\" + SensorName + "\\";
            LiveDataSeries d = new LiveDataSeries(name, SensorName, Source);
            d.SequenceNumber = i;
            d.Parent = parent;
            // UriBuilder combines the host with the configured port. AbsoluteUri ends with a slash
            // for a bare host, and TrimEnd removes it so the poller receives the base address
            // without a trailing slash.
            d.Poller = new FTPPoller(d, SensorName, 10000, pollingDir, new UriBuilder(Source.Host) { Port = Source.Port }.Uri.AbsoluteUri.TrimEnd('/'), Source.Username, Source.Password, Source.RootDirectory);
            LiveDataSeriesDict.Add(name, d);
            DataBinding db = new DataBinding(d);
            d.BeginPolling();
            
            OnAddRemoveDataSeries();
            return d;
        }

        public static DataSeries CreateAWSGOESLiveDataSeries(string Satellite, string Sector, string Product, MainWindow parent)
        {
            int i = LiveSequenceNumber++;
            string sensorName = Satellite + " " + Sector + " " + Product;
            string name = sensorName + " / Live - " + i;
            string pollingDir = ApplicationData.Folders["Polling"] +
                Satellite + "\\" + Sector + "\\" + Product + "\\";
            // The bucket is chosen from the last letter of Satellite. A name ending in neither E
            // nor W leaves Bucket empty.
            string Bucket = "";
            if (Satellite.EndsWith("E")) Bucket = "noaa-goes19";
            if (Satellite.EndsWith("W")) Bucket = "noaa-goes18";
            // The first character of Sector is appended to each product name; an empty Sector
            // throws here.
            string S = Sector.Substring(0, 1);
            List<int> BandIndices = new List<int>();
            List<string> ProductNames = new List<string>();

            // Only VIS+IR is handled. Its four band indices pair by position with the four product
            // names: three ABI-L1b-Rad entries and one ABI-L2-CMIP entry.
            if (Product == "VIS+IR")
            {
                BandIndices = new int[] { 1, 2, 3, 13 }.ToList();
                ProductNames = new string[] { "ABI-L1b-Rad" + S, "ABI-L1b-Rad" + S, "ABI-L1b-Rad" + S, "ABI-L2-CMIP" + S }.ToList();
            }
            else
            {
                // LiveSequenceNumber has already been advanced at this point, so a rejected
                // product still uses up a live number, although nothing is registered.
                throw new NotSupportedException("Unsupported GOES product: " + Product);
            }
            
            LiveDataSeries GOES16 = new LiveDataSeries(name, sensorName, null);
            // Tag is Satellite and Sector joined by a hyphen, so
            // TEMPORARY_PERiLS_UpdateMosaicOptions groups series of the same satellite and sector
            // together.
            GOES16.Tag = Satellite + "-" + Sector;
            GOES16.SequenceNumber = i;
            GOES16.Parent = parent;
            GOES16.Poller = new GOESBandPoller(GOES16, sensorName, Product, FileFormat.GURU_PK, 10000, pollingDir, Bucket, Sector, ProductNames, BandIndices);
            LiveDataSeriesDict.Add(name, GOES16);
            DataBinding db = new DataBinding(GOES16);
            GOES16.BeginPolling();
            OnAddRemoveDataSeries();
            return GOES16;
        }

        public static DataSeries GetDataseriesByShortname(string ShortName, Dictionary<string, DataSeries> Dict)
        {
            List<DataSeries> dss = new List<DataSeries>();
            for (int i = 0; i < Dict.Count; i++)
            {
                // Keys and Values of a Dictionary enumerate in matching order, so the same index
                // pairs a key with its series. The match is an ordinal substring test on the key.
                if (Dict.Keys.ElementAt(i).Contains(ShortName)) dss.Add(Dict.Values.ElementAt(i));
            }

            // Exactly one match returns it, none returns null, and two or more throw. For example,
            // "KTLX" matches both "KTLX / Live 3" and "KTLX / Live 4".
            if (dss.Count == 1) return dss[0];
            else if (dss.Count == 0) return null;
            else throw new Exception("Multiple candidate dataseries!");
        }

        public static DataSeries GetDataseriesByShortname(string ShortName, List<DataSeries> Dict)
        {
            List<DataSeries> dss = new List<DataSeries>();
            for (int i = 0; i < Dict.Count; i++)
            {
                // Same rules as the dictionary overload, but the substring test runs on each
                // series' Name.
                if (Dict[i].Name.Contains(ShortName)) dss.Add(Dict[i]);
            }

            if (dss.Count == 1) return dss[0];
            else if (dss.Count == 0) return null;
            else throw new Exception("Multiple candidate dataseries!");
        }

        /// <summary>
        /// Get all DataBindings in this system.
        /// </summary>
        public static List<DataBinding> GetBindings()
        {
            // Bindings come out grouped by series, in GetAllSeries order (analysis, perusal,
            // live), and in each series' own Bindings order.
            List<DataSeries> series = GetAllSeries();
            List<DataBinding> bindings = new List<DataBinding>();
            foreach (DataSeries ds in series)
            {
                for (int i = 0; i < ds.Bindings.Count; i++)
                {
                    DataBinding db = ds.Bindings[i];
                    bindings.Add(db);
                }
            }
            return bindings;
        }

        public static void RemoveDataSeries(DataSeries ds)
        {
            // Remove all slice loopers associated with this dataseries.
            foreach (DataBinding db in ds.Bindings)
            {
                // Each binding is taken out of its looper's list, but ds.Bindings itself is left
                // as it is.
                db.DataLooper.Bindings.Remove(db);
            }

            // Dataset that derive from LiveDataSeries contain additional resources that we must free.
            switch (ds.Type)
            {
                case DataSeriesType.Live:
                    // The removal relies on ds.Name still equalling the dictionary key, which
                    // UpdateSeriesNames keeps true.
                    LiveDataSeriesDict.Remove(ds.Name);                    
                    LiveDataSeries Stream = ds as LiveDataSeries;
                    // The poller is told to end and dependents are detached at once on the calling
                    // thread. Freeing the series is left to a worker, so this call does not wait
                    // for polling to stop.
                    Stream.Poller.End();
                    Stream.DetachDependents();
                    System.Threading.ThreadPool.QueueUserWorkItem(AwaitLiveDataSeriesEnd, Stream);
                    break;
                case DataSeriesType.Analysis:
                    AnalysisDataSeriesDict.Remove(ds.Name);
                    break;
                case DataSeriesType.Perusal:
                    PerusalDataSeriesDict.Remove(ds.Name);
                    break;

            }
            OnAddRemoveDataSeries();
        }

        public static void AwaitLiveDataSeriesEnd(object StateInfo)
        {
            // Sleeps in 10 ms steps, first until the poller is no longer alive and then until the
            // ingestor stops loading. If either never stops, this worker keeps waiting and Free is
            // never reached.
            LiveDataSeries Stream = StateInfo as LiveDataSeries;
            while (Stream.Poller.isAlive) System.Threading.Thread.Sleep(10);
            while (Stream.Ingestor.isLoading) System.Threading.Thread.Sleep(10);
            // Free runs only after both loops exit, so resources are not released while a poll or
            // an ingest is still using them.
            Stream.Free();
        }

        private static void OnAddRemoveDataSeries()
        {
            // Order matters: binding names are copied from series names, and mosaic options read
            // SensorName and Tag from the refreshed set.
            UpdateSeriesNames();
            UpdateBindingNames();
            TEMPORARY_PERiLS_UpdateMosaicOptions();
        }

        public static void UpdateSeriesNames()
        {
            List<DataSeries> all = DataManager.GetAllSeries();
            // This flag applies to all series. If any two series share a SensorName with different
            // sequence numbers, every series gets its number appended, including series with
            // unrelated sensors.
            bool name = false;
            foreach (DataSeries ds in all)
            {
                foreach (DataSeries ds2 in all)
                {
                    // Example: an analysis series numbered 1 and a live series numbered 3, both
                    // for the same sensor, set the flag. Comparing a series with itself never
                    // does, because the numbers are equal.
                    if (ds.SensorName.Equals(ds2.SensorName) && ds.SequenceNumber != ds2.SequenceNumber)
                    {
                        name = true;
                        break;
                    }
                }
            }

            foreach (DataSeries ds in all)
            {
                string OldName = ds.Name;
                // The name is rebuilt from scratch as SensorName plus the type suffix, which
                // discards the temporary "- n" key form used by the Create methods.
                ds.Name = ds.SensorName;
                switch (ds.Type)
                {
                    case DataSeriesType.Analysis:
                        ds.Name += " / Analysis";
                        break;
                    case DataSeriesType.Live:
                        ds.Name += " / Live";
                        break;
                    case DataSeriesType.Perusal:
                        ds.Name += " / Perusal";
                        break;
                }

                // With numbering on, "KTLX / Live" becomes "KTLX / Live 3". Within one dictionary
                // the sequence numbers are distinct, so the new names do not collide.
                if (name) ds.Name += " " + ds.SequenceNumber.ToString();
                switch (ds.Type)
                {
                    case DataSeriesType.Analysis:
                        // Rekeying removes the old key and then adds the new one. This is safe
                        // during the loop because all is a separate list, and Add would throw
                        // ArgumentException only if two series in one dictionary ended up with the
                        // same name.
                        AnalysisDataSeriesDict.Remove(OldName);
                        AnalysisDataSeriesDict.Add(ds.Name, ds);
                        break;
                    case DataSeriesType.Live:
                        LiveDataSeriesDict.Remove(OldName);
                        LiveDataSeriesDict.Add(ds.Name, ds);
                        break;
                    case DataSeriesType.Perusal:
                        PerusalDataSeriesDict.Remove(OldName);
                        PerusalDataSeriesDict.Add(ds.Name, ds);
                        break;
                }
            }
        }

        public static void UpdateBindingNames()
        {
            List<DataSeries> AllSeries = GetAllSeries();
            foreach (DataSeries ds in AllSeries)
            {
                // A series with one binding gives that binding the series name as it is. With two
                // or more, each gets its position appended, for example "KTLX / Live (B1)" and
                // "KTLX / Live (B2)".
                bool parenthesize = ds.Bindings.Count > 1;
                for (int i = 0; i < ds.Bindings.Count; i++)
                {
                    DataBinding db = ds.Bindings[i];
                    string name = ds.Name;
                    if (parenthesize) name += " (B" + (i + 1) + ")";
                    db.Name = name;
                }
            }
        }

        public static void TEMPORARY_PERiLS_UpdateMosaicOptions()
        {
            Dictionary<string, List<string>> Options = new Dictionary<string, List<string>>();
            List<DataSeries> DSS = DataManager.GetAllSeries();
            for (int i = 0; i < DSS.Count; i++)
            {
                DataSeries ds = DSS[i];
                // Series whose Tag is still the default empty string are skipped, so they never
                // appear as mosaic options.
                if (ds.Tag != "")
                {
                    if (!Options.ContainsKey(ds.Tag)) Options.Add(ds.Tag, new List<string>());
                    Options[ds.Tag].Add(ds.SensorName);
                }
            }
            // A new dictionary is assigned rather than the old one being edited, so code that
            // keeps a reference to the previous MosaicOptions continues to see the old contents.
            MosaicOptions = Options;
            // One line is printed per tag with the number of sensor names under it; for example,
            // two series tagged T print "T: 2".
            foreach (var kv in Options) Program.Print(System.Drawing.Color.PowderBlue, "Mosaic", kv.Key + ": " + kv.Value.Count);
        }

        /// <summary>
        /// Function iterates across all visible, empty renderers. Retrieves the first LiveDataSeries in the array of new data sets. Sets first empty renderer to data binding, property handlers of render surface take care of the rest.
        /// </summary>
        /// <param name="NewDataSeries">Array of recently loaded data series.</param>
        public static void AssignUnassignedFrames(List<LiveDataSeries> NewDataSeries)
        {
            // Get all open but unassigned rendering surfaces.
            List<RenderSurface> Surfaces = Renderer.RenderSurfaces.Where(x => x.control.IsVisible == true && x.dataBinding == null).ToList();
            // If we found any...
            if (Surfaces.Count > 0 && NewDataSeries.Count > 0)
            {
                // Assign every unassigned surface to the first new data series.
                Surfaces.ForEach((x) => x.SetDataBinding(NewDataSeries[0].Bindings[0]));
            }

            // Selection falls to the first new series only when nothing is selected yet. An
            // existing selection is kept, and SetSelectedDataBinding then refreshes the controls.
            if (NewDataSeries.Count > 0 && DataManager.GetSelectedDataBinding() == null)
            {
                DataManager.SetSelectedDataBinding(NewDataSeries[0].Bindings[0]);
            }
        }

        /// <summary>
        /// A live series polling a DOW upload folder (Path) on the first configured FTP source. The caller
        /// starts the polling.
        /// </summary>
        public static LiveDataSeries CreateRELAMPAGOLiveDataSeries(string SensorName, string Path)
        {
            // Always uses the first configured FTP source; an empty FTPSources list throws here.
            FTPDataSource source = DataSourceManager.FTPSources[0];
            int i = LiveSequenceNumber++;
            string name = SensorName + " / Live - " + i;
            string pollingDir = ApplicationData.Folders["Polling"] + source.Name + "\\" + SensorName + "\\";
            LiveDataSeries d = new LiveDataSeries(name, SensorName, source);
            d.SequenceNumber = i;
            d.Parent = Program.winMain;
            // Unlike CreateFTPLiveDataSeries, the poller's root directory is the Path argument
            // rather than the source's RootDirectory.
            d.Poller = new FTPPoller(d, SensorName, 10000, pollingDir, new UriBuilder(source.Host) { Port = source.Port }.Uri.AbsoluteUri.TrimEnd('/'), source.Username, source.Password, Path);
            LiveDataSeriesDict.Add(name, d);
            DataBinding db = new DataBinding(d);
            OnAddRemoveDataSeries();
            return d;
        }
    }

    

    /// <summary>
    /// Abstract class DataSeries represents one dimension of FARM ingested radar data.
    /// For Analysis-type Datasets, this is a sequence of VolumeScans (Volume Coverage Patterns)
    /// For Live-type Datasets, this is just one dimension of a constant stream of VolumeScans, possibly ingested in arbitrary order.
    /// For Perusal-type Datasets, this is a singular selected VolumeScan.
    /// </summary>
    public abstract class DataSeries
    {
        public DataSeriesType Type;
        public MainWindow Parent = null;
        /// <summary>
        /// GetFileDatasets and GetDatasetSlices hold this lock while they walk Datasets.
        /// </summary>
        public object MutEx = new object();
        /// <summary>
        /// Stays empty unless a creator sets it; only series with a non-empty Tag are grouped into
        /// MosaicOptions.
        /// </summary>
        public string Tag = "";
        public string Name = "NONE";
        public string SensorName = "NONE";
        /// <summary>
        /// Sets the number in the creator's temporary key and is appended to Name by
        /// UpdateSeriesNames when numbering is needed.
        /// </summary>
        public int SequenceNumber = 0;
        public List<Dataset> Datasets = new List<Dataset>();
        /// <summary>
        /// Filled through Bind. UpdateBindingNames names each binding by its position in this list,
        /// so changing the order changes the B1/B2 suffixes.
        /// </summary>
        public List<DataBinding> Bindings = new List<DataBinding>();

        public abstract void GetQueueSize(ref int FileQueue, ref int SweepQueue);

        public abstract bool CanCreateVolumes();

        public abstract void AddDataset(Dataset ds);

        public abstract void AddDatasets(List<Dataset> ds);

        public abstract void RemoveDataset(Dataset ds);

        public abstract void AddOrUpdateDataset(Dataset ds);

        public void Bind(DataBinding db)
        {
            Bindings.Add(db);
        }

        public List<Dataset> GetFileDatasets(string FileName)
        {
            List<Dataset> ds = new List<Dataset>();
            lock (MutEx)
            {
                foreach (Dataset dataset in Datasets)
                {
                    // A dataset with its own FileInfo is matched on that file name only. A dataset
                    // without one is matched through the FileInfo of its layers.
                    if (dataset.FileInfo != null && dataset.FileInfo.FileName == FileName) ds.Add(dataset);
                    else if (dataset.FileInfo == null)
                    {
                        // Correct neglect to require files within dataset layer types
                        List<DatasetLayerGroup> groups = dataset.GetAllLayerGroups();
                        foreach (DatasetLayerGroup group in groups)
                        {
                            List<DatasetLayer> layers = group.GetAllLayers();
                            // The dataset is added once for each matching layer, so the result can
                            // hold the same dataset more than once.
                            foreach (DatasetLayer layer in layers)if (layer.FileInfo != null && layer.FileInfo.FileName == FileName) ds.Add(dataset);                            
                        }
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// Retrieves dataset layer groups across all datasets whose slice matches the specified slice within the given tolerance.
        /// </summary>
        /// <param name="Slice">Slice to be matched.</param>
        /// <param name="Equality">Tolerance for the match.</param>
        public List<DatasetLayerGroup> GetDatasetSlices(double Slice, double Equality)
        {
            List<DatasetLayerGroup> ds = new List<DatasetLayerGroup>();
            lock (MutEx)
            {
                // Matches are concatenated in dataset order, each using
                // Dataset.GetSliceLayerGroups with the same tolerance.
                for (int d = 0; d < Datasets.Count; d++) ds = ds.Concat(Datasets[d].GetSliceLayerGroups(Slice, Equality)).ToList();
            }
            return ds;
        }

        public List<DatasetLayerType> GetDatasetLayerTypes()
        {
            List<DatasetLayerType> dlt = new List<DatasetLayerType>();
            for (int d = 0; d < Datasets.Count; d++)
            {
                List<DatasetLayerGroup> dlgs = Datasets[d].GetAllLayerGroups();
                for (int g = 0; g < dlgs.Count; g++)
                {
                    List<DatasetLayer> Layers = dlgs[g].GetAllLayers();
                    for (int l = 0; l < Layers.Count; l++)
                    {
                        dlt.Add(Layers[l].Type);
                    }
                }
            }
            // Distinct keeps the first occurrence of each layer type, so the order follows the
            // first dataset, group and layer where each type appears.
            return dlt.Distinct().ToList();
        }

        public abstract void Free();

        public abstract void DetachDependents();
    }

    /// <summary>
    /// Dataset is an abstract class that represents one unit of radar data, ingested from the outside world.
    /// </summary>
    public abstract class Dataset : IDisposable
    {
        public DatasetType Type = DatasetType.Unknown;
        protected bool disposed = false;
        protected System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);
        public string Name = null;
        public int Index = -1;
        public DataFile FileInfo = null;

        public abstract List<List<string>> GetProducts(DatasetLayerGroup LayerGroup);

        public abstract int GetLayerCount();

        public abstract bool HasLayerNextByTime(DatasetLayerGroup LayerGroup, out DatasetLayerGroup RequestedLayer);

        public abstract bool HasLayerPreviousByTime(DatasetLayerGroup LayerGroup, out DatasetLayerGroup RequestedLayer);

        public abstract bool HasLayerNextByLevel(DatasetLayerGroup LayerGroup, double Level, out DatasetLayerGroup RequestedLayer);

        public abstract bool HasLayerPreviousByLevel(DatasetLayerGroup LayerGroup, double Level, out DatasetLayerGroup RequestedLayer);

        public abstract bool HasLayerUp(DatasetLayerGroup LayerGroup, out DatasetLayerGroup RequestedLayer);

        public abstract bool HasLayerDown(DatasetLayerGroup LayerGroup, out DatasetLayerGroup RequestedLayer);

        public abstract List<DatasetLayerGroup> GetAllLayerGroups();

        public abstract DatasetLayerGroup GetLowestLayer();

        public abstract DatasetLayerGroup GetHighestLayer();

        public abstract DatasetLayerGroup GetLayerGroup(int ID);

        public abstract DateTime GetStartTime();

        public abstract DateTime GetEndTime();

        // Capability Detection

        public abstract bool CanExportMsg31();

        public abstract bool CanExtractRHI();

        public abstract bool CanExtractTrackedRHI();

        // Sub-Getters

        public abstract List<double> GetSlices();

        public abstract List<DatasetLayerGroup> GetSliceLayerGroups(int Index);

        public List<DatasetLayerGroup> GetSliceLayerGroups(double Slice, double Equality)
        {
            List<DatasetLayerGroup> All = GetAllLayerGroups();
            // The tolerance is strict: with Slice 1.0 and Equality 0.25, a group at 1.2 matches
            // but one at 1.25 does not, because 0.25 is not less than 0.25.
            return All.Where(x => Math.Abs(x.GetSlice() - Slice) < Equality).ToList();
        }

        public abstract double GetSliceEquality();

        // Getters for memory usage information

        public abstract long GetMemoryUsageBytes();

        public abstract long GetTextureMemoryUsageBytes();

        public abstract long GetGeometryMemoryUsageBytes();

        public abstract long GetDataMemoryUsageBytes();

        public abstract void Dispose();
    }
}
