/*
 * Turns TimeSeries data into chart series: every TimeSeriesValue contributes its Instant as X and
 * its Value as Y, gathered into two parallel lists and bound with one DataBindXY call. The Create
 * methods also set axis, line type and width, while the Bind methods refill an existing series and
 * leave its styling and name as they are.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using CalviNor.Shared.Domain;

namespace CalviNor.XYGraph.Manager {
    public static class SeriesFactory {

        /// <summary>
        /// Draws with FastLine at width 2 and names the series after the TimeSeries' own ToString
        /// text.
        /// </summary>
        public static Series CreateSeriesFromTimeSeries(TimeSeries timeSeries) {
            Series result = new Series();
            result.XAxisType = AxisType.Primary;
            result.YAxisType = AxisType.Primary;
            result.ChartType = SeriesChartType.FastLine;
            result.BorderWidth = 2;

            IList<DateTime> x = new List<DateTime>();
            IList<double> y = new List<double>();
            foreach (TimeSeriesValue tsv in timeSeries.Values) {
                x.Add(tsv.Instant);
                y.Add(tsv.Value);
            }
            result.Points.DataBindXY(x, y);
            result.Name = timeSeries.ToString();
            return result;
        }

        /// <summary>
        /// Builds a vertical marker line from two points at the same instant, e.g. 12:00 with min 0
        /// and max 10 gives (12:00, 0) and (12:00, 10); it is kept out of the legend.
        /// </summary>
        public static Series CreateCurrentDateTimeSeries(string name, DateTime instant, double min, double max) {
            Series result = new Series(name);
            result.XAxisType = AxisType.Primary;
            result.YAxisType = AxisType.Primary;
            result.ChartType = SeriesChartType.Line;
            result.BorderWidth = 3;
            result.Color = Color.OrangeRed;
            result.IsVisibleInLegend = false;

            IList<DateTime> x = new List<DateTime>();
            IList<double> y = new List<double>();
            x.Add(instant);
            x.Add(instant);
            y.Add(min);
            y.Add(max);
            result.Points.DataBindXY(x, y);
            return result;
        }

        public static void BindSeriesToTimeSeries(Series series, TimeSeries timeSeries) {
            IList<DateTime> x = new List<DateTime>();
            IList<double> y = new List<double>();
            foreach (TimeSeriesValue tsv in timeSeries.Values) {
                x.Add(tsv.Instant);
                y.Add(tsv.Value);
            }
            series.Points.DataBindXY(x, y);
        }

        /// <summary>
        /// Same binding as above but from a caller-supplied list, so only those values are drawn.
        /// </summary>
        public static void BindSeriesValues(Series series, IList<TimeSeriesValue> seriesValues) {
            IList<DateTime> x = new List<DateTime>();
            IList<double> y = new List<double>();
            foreach (TimeSeriesValue tsv in seriesValues) {
                x.Add(tsv.Instant);
                y.Add(tsv.Value);
            }
            series.Points.DataBindXY(x, y);
        }

    }
}
