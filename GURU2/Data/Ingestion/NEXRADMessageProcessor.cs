/*
 * Routes each incoming file to a NEXRADLiveVolume matched by file name, creating a new volume and
 * re-sorting by name when the name is unseen.
 */
using GURU2.Data.DataSources;
using Microsoft.Research.Science.Data;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Data.Ingestion{
    public class NEXRADMessageProcessor {
        public LiveDataSeries DataSeries;

        public bool DiscardAboveBase = true;
        public List<NEXRADLiveVolume> Volumes = new List<NEXRADLiveVolume>();

        public NEXRADMessageProcessor(LiveDataSeries lds) {
            DataSeries = lds;
        }

        public void ProcessFile(DataFile df){
            List<string> filenames = Volumes.Select(x => x.File.FileName).ToList();
            int index = filenames.IndexOf(df.FileName);
            if (index > -1){
                Volumes[index].UpdateFile(df);
            } else{
                NEXRADLiveVolume liveVol = new NEXRADLiveVolume(DataSeries, df, this);
                Volumes.Add(liveVol);
                Volumes = Volumes.OrderBy(x => x.File.FileName).ToList();
            }
            // An update to any volume but the first drops the earliest-named one. With volumes A
            // and B, another chunk of B gives index 1 and removes A; a new file removes nothing.
            if (index > 0) Volumes.RemoveAt(0);
        }
    }
}
