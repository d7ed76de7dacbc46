/*
 * Browses a directory of sweep files one at a time. The constructor lists the paths and names and,
 * if any exist, loads the first one. RequestedFile holds the index of the file to show, or -1 when
 * there is none. Each load queues the file to the Ingestor, and AddDataset keeps only the newest
 * dataset, so one file is in memory at a time.
 */
using GURU2.Data.DataSources;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GURU2.Data;

public class PerusalDataSeries : AnalysisDataSeries
{
    public bool RequiresRename = true;
    public int RequestedFile = -1;

    public List<string> DatasetPaths = new List<string>();
    public List<string> DatasetNames = new List<string>();

    public PerusalDataSeries(string path, FileFormat format)
    {
        Type = DataSeriesType.Perusal;

        // Only DORADE sweeps are listed; any other format leaves the lists empty and RequestedFile
        // at -1.
        if (format == FileFormat.DORADESweep)
        {
            var paths = Directory.GetFiles(path, "swp.*");
            DatasetPaths = paths.ToList();
            // The display name is the text after the last backslash, so "C:\d\swp.1" gives
            // "swp.1".
            DatasetNames = paths.Select(x => x.Substring(x.LastIndexOf('\\') + 1)).ToList();
        }

        if (DatasetNames.Count > 0)
        {
            RequestedFile = 0;

            DataFile df = new DataFile(DatasetPaths[RequestedFile]);
            IngestDataFile(df);
        }
    }

    public void UpdateLoadedFile()
    {
        if (RequestedFile != -1)
        {
            DataFile df = new DataFile(DatasetPaths[RequestedFile]);
            IngestDataFile(df);
        }
    }

    /// <summary>
    /// The series is renamed only on the first file; the flag then stops later loads from renaming
    /// it.
    /// </summary>
    public override void IngestDataFile(DataFile df)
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

    public override void IngestDataFiles(List<DataFile> df)
    {
        Ingestor.QueueFiles(df, false);

        if (RequiresRename)
        {
            SensorName = df[0].SensorName;
            DataManager.UpdateSeriesNames();
            DataManager.UpdateBindingNames();
        }
    }

    public override void AddDataset(Dataset ds)
    {
        // Removing the previous dataset first keeps the series at one dataset.
        if (Datasets.Count > 0)
            RemoveDataset(Datasets[0]);

        base.AddDataset(ds);
    }

}
