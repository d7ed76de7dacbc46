/*
 * Merges moving time series into a monitoring station in two ways. The first walks the series of a
 * temporary station and adds to the other station each one whose parameter and date are not
 * already present there, returning how many were added. The second works through a session scope
 * supplied by the caller. It finds the station's series for a parameter, creating and attaching
 * one if the station has none, and replaces that series' values inside the new series'
 * start-to-end window with the new values before saving it.
 */
namespace CalviNor.Shared.Business
{
    using CalviNor.Shared.DAL;
    using CalviNor.Shared.Domain;
    using PT.FrameworkIntegration.DAL;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class MovingTimeSeriesHandler
    {
        #region DataBase

        public static int InsertMovingTimeSeriesInDataBase(MonitoringStation msDB, MonitoringStation msTemp)
        {
            // Counts only the series actually added, so a temporary station whose series all exist
            // already yields 0.
            int countMovingTimeSeries = 0;

            using (PT.FrameworkIntegration.DAL.ISessionScope sc = PT.FrameworkIntegration.DAL.BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                CalviNor.Shared.DAL.ISharedDAL dal = new CalviNor.Shared.DAL.SharedDAL(sc);

                foreach (MovingTimeSeries movingTimeSeries in msTemp.MovingTimeSeries)
                {
                    // A series is skipped only when one with both the same parameter and the same
                    // date is found; a match on the parameter alone is not enough.
                    if (msDB.GetMovingTimeSeriesByParameterAndDate(movingTimeSeries.Parameter, movingTimeSeries.Date) == null)
                    {
                        msDB.AddMovingTimeSeries(movingTimeSeries);
                        countMovingTimeSeries++;
                    }
                }
            }

            return countMovingTimeSeries;
        }

        /// <summary>
        /// Saves the moving time series to data base.
        /// </summary>
        /// <param name="sc">The SC.</param>
        /// <param name="station">The station.</param>
        /// <param name="newSeries">The new series.</param>
        public static void BestMovingTimeSeriesToDataBase(ISessionScope sc, MonitoringStation station, MovingTimeSeries newSeries)
        {
            // Both instants must be set: reading Value on an unset nullable DateTime throws
            // InvalidOperationException before anything is changed.
            DateTime startInsert = newSeries.StartInstant.Value;
            DateTime endInsert = newSeries.EndInstant.Value;

            // Matching is by parameter ID rather than by reference, and SingleOrDefault throws if
            // the station holds more than one series for that ID.
            MovingTimeSeries timeSeries = station.MovingTimeSeries.Where(x => x.Parameter.ID == newSeries.Parameter.ID).SingleOrDefault();

            // A missing series is created starting at the insert start, attached to the station,
            // and the station is saved before any values are touched.
            if (timeSeries == null)
            {
                timeSeries = new MovingTimeSeries(station, newSeries.Parameter, startInsert);
                station.AddMovingTimeSeries(timeSeries);

                sc.SaveOrUpdate(station);
            }

            if (timeSeries.Values.Count > 0)
            {
                // The window is inclusive at both ends: for a window from 01:00 to 03:00, existing
                // values at 01:00, 02:00 and 03:00 are removed and one at 04:00 is kept. ToList
                // takes the matches first so removal does not change the collection being
                // enumerated.
                IList<MovingTimeSeriesValue> itemsToRemove = timeSeries.Values.Where(obj =>
                    obj.DateTime >= startInsert && obj.DateTime <= endInsert).ToList();

                foreach (var i in itemsToRemove)
                {
                    timeSeries.RemoveSeriesValues(i);
                }
            }

            // The new values are added after the removal, so inside the window only they remain,
            // while existing values outside it are kept.
            timeSeries.AddSeriesValues(newSeries.Values);

            sc.SaveOrUpdate(timeSeries);
        }
        #endregion DataBase
    }
}
