/*
 * Keeps a time-ordered collection of datasets built from ingested data files, fed through a
 * DataFileIngestor that is handed this series. Every change to the collection happens under the
 * MutEx lock; it is followed by a re-sort by start time and by IndexDatasets, so each dataset's
 * Index matches its position. Attached DataBindings are told about additions, replacements and
 * size changes. PPI and GeoPPI sweeps that share a start time are merged into one RadarVolume
 * rather than stored side by side.
 */
using Cudafy;
using GURU2.Data.DataSources;
using SlimDX.Direct3D9;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GURU2.Data
{
    public class AnalysisDataSeries : DataSeries
    {
        public DataFileIngestor Ingestor;
        private List<string> IngestedFiles = new List<string>();

        public AnalysisDataSeries() : base()
        {
            // The ingestor gets a reference back to this series so that it can add what it
            // decodes.
            Ingestor = new DataFileIngestor(this);
            Type = DataSeriesType.Analysis;
        }

        public AnalysisDataSeries(string Name, string SensorName) : base()
        {
            this.Name = Name;
            this.SensorName = SensorName;

            Ingestor = new DataFileIngestor(this);

            Type = DataSeriesType.Analysis;
        }

        public AnalysisDataSeries(string Name, string SensorName, List<DataFile> df) : base()
        {
            this.Name = Name;
            this.SensorName = SensorName;

            Ingestor = new DataFileIngestor(this);
            IngestDataFiles(df);

            Type = DataSeriesType.Analysis;
        }

        public virtual void IngestDataFiles(List<DataFile> df)
        {
			// Files are only queued here; datasets reach the series later, through the add
			// methods, as the ingestor works through its queue.
			Ingestor.QueueFiles(df, false);
        }

        public virtual void IngestDataFile(DataFile df)
        {
            Ingestor.QueueFiles(new DataFile[] { df }.ToList(), false);
        }

        public override void AddDataset(Dataset ds)
        {
            lock (MutEx)
            {
                // A cap of zero or less means unlimited. Once the cap is reached, the dataset is
                // dropped silently, even one that would only merge into an existing time.
                if (Datasets.Count >= App.MaxDatasets_Analysis && App.MaxDatasets_Analysis > 0) return;

                // Only the first layer of the first layer group decides which path is taken, so ds
                // must have at least one of each, or this line throws.
                DatasetLayer TestLayer = ds.GetAllLayerGroups()[0].GetAllLayers()[0];

                if (TestLayer.Type == DatasetLayerType.GeoPPI || TestLayer.Type == DatasetLayerType.PPI)
                {
                    // Existing datasets are matched against this layer's start time, not against
                    // the start time of ds itself.
                    List<Dataset> coSimTimes = Datasets.Where(x => x.GetStartTime() == TestLayer.GetStartTime()).ToList();

                    if (coSimTimes.Count > 0)
                    {
                        if (coSimTimes.Count > 1)
                        {
                            throw new Exception("ERROR: Multiple simultaneous datasets.");
                        }
                        List<RadarVolume> mg = new List<RadarVolume>();
                        for (int i = 0; i < coSimTimes.Count; i++)
                        {
                            mg.Add(coSimTimes[i] as RadarVolume);
                        }
                        mg.Add(ds as RadarVolume);

                        // With exactly one match, the stored volume and the new one are merged,
                        // and the result takes the old entry's slot. The merged dataset replaces
                        // the stored one without a DatasetAdded call; bindings only hear about it
                        // through DataSeriesSizeChanged below.
                        ds = RadarVolume.FromMerger(mg);

                        for (int i = 1; i < coSimTimes.Count; i++)
                        {
                            RemoveDataset(coSimTimes[i]);
                        }

                        int x = Datasets.IndexOf(coSimTimes[0]);
                        Datasets[x] = ds;
                    }
                    else
                    {
                        Datasets.Add(ds);

                        foreach (DataBinding db in Bindings)
                        {
                            db.DatasetAdded(ds);
                        }
                    }

                    // Sorting by ticks and re-indexing afterwards keeps Index equal to list
                    // position for bindings.
                    Datasets = Datasets.OrderBy((x => x.GetStartTime().Ticks)).ToList();
                    IndexDatasets();

                    foreach (DataBinding db in Bindings)
                    {
                        db.DataSeriesSizeChanged();
                    }
                }
                else
                {
                    Datasets.Add(ds);
                    Datasets = Datasets.OrderBy((x => x.GetStartTime().Ticks)).ToList();
                    IndexDatasets();

                    foreach (DataBinding db in Bindings)
                    {
                        db.DatasetAdded(ds);
                    }
                }
            }
        }

        public override void AddOrUpdateDataset(Dataset ds)
        {
            lock (MutEx)
            {
                List<Dataset> coStarts = Datasets.Where(x => x.GetStartTime() == ds.GetStartTime()).ToList();

                if (coStarts.Count > 0)
                {
                    if (coStarts.Count > 1)
                    {
                        // Two or more datasets at one start time break the one-per-time rule that
                        // both add methods keep.
                        throw new Exception("ERROR: Multiple simultaneous datasets.");
                    }

                    int x = Datasets.IndexOf(coStarts[0]);
                    Dataset tmpD = Datasets[x];
                    // The replaced dataset is not disposed here. Its finalizer is suppressed, and
                    // bindings receive both the old and the new dataset.
                    GC.SuppressFinalize(tmpD);
                    Datasets[x] = ds;
                    IndexDatasets();

                    foreach (DataBinding db in Bindings)
                    {
                        db.DatasetReplaced(tmpD, ds);
                    }
                }
                else
                {
                    // The cap only limits new start times; replacing an existing time is always
                    // allowed, even at the limit.
                    if (Datasets.Count >= App.MaxDatasets_Analysis && App.MaxDatasets_Analysis > 0) return;

                    Datasets.Add(ds);

                    foreach (DataBinding db in Bindings)
                    {
                        db.DatasetAdded(ds);
                    }
                }

                Datasets = Datasets.OrderBy((x => x.GetStartTime().Ticks)).ToList();
                IndexDatasets();
            }

            // Size notifications are sent after the lock is released.
            foreach (DataBinding db in Bindings)
            {
                db.DataSeriesSizeChanged();
            }
        }

        public override void RemoveDataset(Dataset ds)
        {
            lock(MutEx)
            {
                Datasets.Remove(ds);
                // Removal keeps the remaining order. For example, removing the second of three
                // sorted datasets leaves indices 0 and 1, which the stable sort that follows does
                // not change.
                IndexDatasets();
                Datasets = Datasets.OrderBy((x => x.GetStartTime().Ticks)).ToList();
            }

            foreach(DataBinding db in Bindings)
            {
                db.DataSeriesSizeChanged();
            }
        }

        /// <summary>
        /// Not locked itself; the callers in this class call it while already holding MutEx.
        /// </summary>
        public void IndexDatasets()
        {
            for(int n = 0; n < Datasets.Count; n++)
            {
                Datasets[n].Index = n;
            }
        }


        public override void AddDatasets(List<Dataset> ds)
        {
            foreach (Dataset d in ds)
            {
                // Each dataset goes through the full lock, cap, merge and notify path on its own,
                // so datasets after the cap is reached are dropped.
                AddDataset(d);
            }
        }

        public override void DetachDependents()
        {
			for(int n = 0; n < Bindings.Count; n++)
			{
				DataBinding db = Bindings[n];
				db.ClearSelections();
                db.RerenderAttached();
                db.DetachAllSurfaces();
            }

            // With the list cleared, later add or remove calls notify no one.
            Bindings.Clear();
        }

        public override void Free()
        {
            lock (MutEx)
            {
                for (int n = 0; n < Datasets.Count; n++)
                {
                    Datasets[n].Dispose();
                }

                // After this, any method that reads Datasets fails, so Free must come last.
                Datasets = null;
            }
        }

        public override void GetQueueSize(ref int FileQueue, ref int SweepQueue)
        {
            Ingestor.GetQueueSize(ref FileQueue, ref SweepQueue);
        }


        /// <summary>
        /// Counts datasets whose first layer group holds no layer other than GeoPPI. For example,
        /// layers [GeoPPI, GeoPPI] give validSubs 0 and are counted, and so is a dataset with no
        /// layer groups, while [PPI] gives 1 and is not counted. The result is true when at least
        /// one dataset is counted.
        /// </summary>
        public override bool CanCreateVolumes()
        {
            int count = 0;
            for (int x = 0; x < Datasets.Count; x++)
            {
                Dataset d = Datasets[x];
                List<DatasetLayerGroup> lg = d.GetAllLayerGroups();

                int validSubs = 0;

                if (lg.Count > 0)
                {
                    List<DatasetLayer> layers = lg[0].GetAllLayers();
                    foreach (DatasetLayer l in layers)
                    {
                        if (l.Type != DatasetLayerType.GeoPPI) validSubs++;
                    }
                }

                if (validSubs == 0) count++;
            }

            return count > 0;
        }
    }
}
