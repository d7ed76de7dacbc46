/*
 * On each poll of its live series, downloads the plot configuration and stores it as the series'
 * PlotConfig, which ImageStreamTask reads, then applies the header to the deployment. Header
 * fields 0, 4 and 6 to 9 give the radar name, heading, position and fix time. Fields 10 to 12
 * replace the position when field 13 is 1. The radar is found by name or created, then
 * overwritten, and the deployment geometry is updated.
 */
using System;
using GURU2.Operations;
using GURU2.Data;

namespace GURU2.Events.Tasks
{
    public class UpdateWebPlotConfigTask : TriggerableTask
    {
        LiveDataSeries TargetDataSeries;
        string Host = null;
        int Sensor = -1;

        public UpdateWebPlotConfigTask(LiveDataSeries ds, string Host, int Sensor)
        {
            this.Name = "CfgRecv";
            this.TargetDataSeries = ds;
            this.Host = Host;
            this.Sensor = Sensor;
        }

        public override bool ConditionsMet(Event e)
        {
            if (!(e as DataSourcePolledEvent is DataSourcePolledEvent evt)) return false;

            return evt.DataSeries == TargetDataSeries;
        }

        public override void Run(Object e)
        {
            string cfg = "";
            using (System.Net.WebClient wc = new System.Net.WebClient())
            {
                try
                {
                    cfg = wc.DownloadString(this.Host + "api/plot-cfg.php?id=" + Sensor);
                }
                catch { }
            }

            // A failed or empty download leaves the previous PlotConfig and the deployment
            // unchanged.
            if (cfg.Length == 0) return;
            TargetDataSeries.PlotConfig = cfg;

            string[] Contents = TargetDataSeries.PlotConfig.Split("\n".ToCharArray());
            string[] Header = Contents[0].Split("\t".ToCharArray());

            // With fewer than 10 fields the text is still stored but no radar is updated; 10
            // fields is the least that covers index 9.
            if (Header.Length < 10) return;

            string SC = Header[0];
            double Heading_Deg = Convert.ToDouble(Header[4], System.Globalization.CultureInfo.InvariantCulture);
            double Latitude_Base = Convert.ToDouble(Header[6], System.Globalization.CultureInfo.InvariantCulture);
            double Longitude_Base = Convert.ToDouble(Header[7], System.Globalization.CultureInfo.InvariantCulture);
            double Altitude_Base = Convert.ToDouble(Header[8], System.Globalization.CultureInfo.InvariantCulture);
            int FixedTime = Convert.ToInt32(Header[9]);

            // The override needs at least 14 fields with field 13 exactly 1. Otherwise the base
            // position is used and OverridePosition is reset to false.
            if (Header.Length >= 14 && Header[13] == "1")
            {
                Latitude_Base = Convert.ToDouble(Header[10], System.Globalization.CultureInfo.InvariantCulture);
                Longitude_Base = Convert.ToDouble(Header[11], System.Globalization.CultureInfo.InvariantCulture);
                Altitude_Base = Convert.ToDouble(Header[12], System.Globalization.CultureInfo.InvariantCulture);
                TargetDataSeries.OverridePosition = true;
            } else
            {
                TargetDataSeries.OverridePosition = false;
            }

            DeployedRadar dr = Deployment.GetRadar(SC);
            if (dr == null)
            {
                dr = new DeployedRadar();
                dr.Name = SC;
                Deployment.Radars.Add(dr);
            }

            dr.Heading = Heading_Deg;
            dr.Latitude = Latitude_Base;
            dr.Longitude = Longitude_Base;
            dr.Altitude = Altitude_Base;
            dr.FixTime = FixedTime;

            Deployment.UpdateGeometry();
        }
    }
}
