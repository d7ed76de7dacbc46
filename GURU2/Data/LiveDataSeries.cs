/*
 * Models a data series fed by a Poller, which must be assigned before BeginPolling or EndPolling
 * is called. Incoming files are queued to the Ingestor, and the first file ingested renames the
 * series to that file's sensor name. When App.MaxDatasets_Live is positive, adding datasets trims
 * the oldest ones beyond that limit and disposes them. Bindings are moved off a dataset before it
 * is removed, and they follow the newest dataset unless App.PlotterMode is set.
 */
using GURU2.Data.Ingestion;
using GURU2.Events;
using GURU2.Polling;
using GURU2.Rendering;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Data;

public class LiveDataSeries : AnalysisDataSeries
{
    public Poller Poller;
    public DataSource PollingSource;

    public bool RequiresRename = true;
    public bool RequiresCorrection = true;
    public bool OverridePosition = false;

    public string OverrideSensorName = null;
    public int[] MRMSBounds = null;
    public NEXRADMessageProcessor nmp = null;

    public Dictionary<int, List<Listener>> PlottingListeners = new Dictionary<int, List<Listener>>();
    public string PlotConfig = null;
    private const int MaxDatasets = 10;
    private const int MaxDurationMinutes = 60;

    public LiveDataSeries(string Name, string SensorName, DataSource src)
        : base(Name, SensorName)
    {
        Type = DataSeriesType.Live;
        PollingSource = src;
    }

    public void BeginPolling()
    {
        Poller.Begin();
    }

    public void EndPolling()
    {
        Poller.End();
    }

    public override void AddDataset(Dataset ds)
    {
        base.AddDataset(ds);

        //  If there are too many datasets, remove the oldest one from the datset collection and also dispose of it
        if (Datasets.Count > App.MaxDatasets_Live && App.MaxDatasets_Live > 0)
        {
            Dataset tDataset = Datasets[0];
            // Bindings showing the oldest dataset move to index 1 first, so none is left pointing
            // at the dataset about to be disposed.
            foreach (DataBinding d in Bindings) if (d.GetSelectedDataset() == tDataset) d.SelectByIndex(1);
            RemoveDataset(Datasets[0]);
            tDataset.Dispose();
        }

        //  Bindings that showed the previous newest dataset move on to the newest one
        foreach (DataBinding d in Bindings)
            if (Datasets.Last().Index - 1 == d.GetSelectedDataset().Index && !App.PlotterMode)
                d.SelectByIndex(Datasets.Last().Index);
    }

    public override void AddOrUpdateDataset(Dataset ds)
    {
        base.AddOrUpdateDataset(ds);

        // Unlike AddDataset, this loops under MutEx until the count is within the limit. Bindings
        // are not moved here.
        lock (MutEx)
            while (Datasets.Count > App.MaxDatasets_Live && App.MaxDatasets_Live > 0)
            {
                Dataset tDataset = Datasets[0];
                RemoveDataset(Datasets[0]);
                tDataset.Dispose();
            }
    }

    public override void IngestDataFile(DataSources.DataFile df)
    {
        Ingestor.QueueFiles(new[] { df }.ToList(), false);

        if (RequiresRename)
        {
            SensorName = df.SensorName;
            DataManager.UpdateSeriesNames();
            DataManager.UpdateBindingNames();

            RequiresRename = false;
        }
    }

    public override void IngestDataFiles(List<DataSources.DataFile> dfs)
    {
        // Every file in the batch is queued, but only the first one's sensor name is used for the
        // rename.
        Ingestor.QueueFiles(dfs, false);

        if (RequiresRename)
        {
            SensorName = dfs[0].SensorName;
            DataManager.UpdateSeriesNames();
            DataManager.UpdateBindingNames();
        }
    }
}
