/*
 * Abstract base for pollers that fetch sensor data into a live data series. It holds the sensor
 * name, series, interval, datastore and state flags, and leaves start, stop, interval changes and
 * archive retrieval to subclasses.
 */
using GURU2.Data;
using GURU2.Data.DataSources;


namespace GURU2.Polling
{
    public abstract class Poller
    {
        public string SensorName;
        protected LiveDataSeries DataSeries;
        protected int PollingIntervalMilliseconds;
        public string DataStore;
        
        public bool isAlive = false;
        /// <summary>
        /// Marked volatile so a change made on one thread is seen by reads on other threads.
        /// </summary>
        public volatile bool ArchiverActive = false;

        public FileFormat ExpectedFormat = FileFormat.Unknown;


        protected Poller()
        {
        }

        public abstract void Initialize(LiveDataSeries DataSeries, string Sensor, int IntervalMilliseconds, string Datastore);
        public abstract void Begin();
        public abstract void End();
        public abstract void SetPollingInterval(int IntervalMilliseconds);
        public abstract void GetArchive(int DurationMinutes);
    }
}
