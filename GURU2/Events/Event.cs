/*
 * Defines the messages passed through the Dispatcher: an abstract base carrying an EventType tag
 * and a printable message, plus four concrete events. Each concrete event sets its own Type in its
 * constructor and holds the DataSeries it reports on, along with the loaded volume, cut or sweep
 * where there is one. Listeners match events only on Type, so a new subclass that does not set it
 * carries the enum's default value and reaches the wrong listeners.
 */
using System;
using System.Collections.Concurrent;
using GURU2.Data;

using GURU.Core.Threading;

namespace GURU2.Events
{
    public abstract class Event
    {
        /// <summary>
        /// Compared by Listener.Trigger against the type each listener waits for.
        /// </summary>
        public EventType Type;

        /// <summary>
        /// The Dispatcher prints this text for every event before any listener sees it.
        /// </summary>
        public abstract string GetMessage();
    }

    public class RadarVolumeLoadedEvent : Event
    {
        public GURU2.Data.DataSeries DataSeries;
        public RadarVolume RadarVolume;

        public RadarVolumeLoadedEvent(GURU2.Data.DataSeries DS, RadarVolume RV)
        {
            Type = EventType.RadarVolumeLoaded;
            DataSeries = DS;
            RadarVolume = RV;
        }

        public override string GetMessage()
        {
            return "(" + DataSeries.SensorName + ")  Radar volume loaded: " + RadarVolume.Name;
        }
    }

    public class CutLoadedEvent : Event
    {
        public GURU2.Data.DataSeries DataSeries;
        public Cut Cut;

        public CutLoadedEvent(GURU2.Data.DataSeries DS, Cut C)
        {
            Type = EventType.CutLoaded;
            DataSeries = DS;
            Cut = C;
        }

        public override string GetMessage()
        {
            string line;
            // The plural is chosen only above one sweep, so 3 sweeps at FixedAngle 0.5 reads "3
            // sweeps at 0.50°", while both 1 and 0 sweeps use "sweep"; the angle is formatted with
            // the current culture's decimal separator.
            if (Cut.Sweeps.Count > 1) line = "(" + DataSeries.SensorName + ")  Cut loaded: " + Cut.Sweeps.Count.ToString() + " sweeps at " + Cut.FixedAngle.ToString("0.00") + "°";
            else line = "(" + DataSeries.SensorName + ")  Cut loaded: " + Cut.Sweeps.Count.ToString() + " sweep at " + Cut.FixedAngle.ToString("0.00") + "°";
            return line;
        }
    }

    public class SweepLoadedEvent : Event
    {
        public GURU2.Data.DataSeries DataSeries;
        public Sweep Sweep;

        public SweepLoadedEvent(GURU2.Data.DataSeries DS, Sweep S)
        {
            Type = EventType.SweepLoaded;
            DataSeries = DS;
            Sweep = S;
        }

        public override string GetMessage()
        {
            return "(" + DataSeries.SensorName + ")  Sweep loaded: " + Sweep.Name;
        }
    }

    public class DataSourcePolledEvent : Event
    {
        public GURU2.Data.DataSeries DataSeries;

        public DataSourcePolledEvent(GURU2.Data.DataSeries DS)
        {
            Type = EventType.DataSourcePolled;
            DataSeries = DS;
        }

        public override string GetMessage()
        {
            return "(" + DataSeries.SensorName + ")  Polled";
        }
    }
}
