/*
 * Downloads one parameter's readings for one station and date range from the SNIRH web page. It
 * scrapes the date cells and value cells out of the returned HTML table with regexes and pairs
 * them by position. Each reading becomes a time series value scaled as value ×
 * multiplicationFactor + addValue. Any failure in building the request, the download, date parsing
 * or pairing is logged, and the method returns null.
 */
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.Shared.Domain;
using Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace CalviNor.EnvironmentalMonitoring.Business
{
    public static class INAGDownloader
    {
        public static TimeSeries DownloadTimeSeries
            (InagMonitoringStation station, InagParameter parameter, DateTime start, DateTime end, double multiplicationFactor, double addValue)
        {
            ILog log = LogManager.GetLogger(typeof(INAGDownloader));

            try
            {
                // In a format string '/' is the culture's date separator, so under a culture that
                // uses '-' the dates come out as dd-MM-yyyy.
                string URIString = Configuration.Configuration.CurrentConfiguration.SnirhUrl + "snirh/_dadosbase/site/janela_verdados.php?sites="
                                   +station.InagID
                                   +"&pars="
                                   +parameter.InagID
                                   +"&tmin="
                                   +start.ToString("dd/MM/yyyy")
                                   +"&tmax="
                                   +end.ToString("dd/MM/yyyy");

                // Turns every '-' in the whole URL back into '/', which normalises the dates. It
                // would also change any hyphen in the base URL or in the IDs.
                URIString = URIString.Replace('-', '/');

                Uri uri = new Uri(URIString);
                HttpWebRequest request;
                // This first request, to the base URL, is never sent. It only serves to create the
                // CookieContainer that is then attached to the real request.
                request = (HttpWebRequest)WebRequest.Create(new Uri(Configuration.Configuration.CurrentConfiguration.SnirhUrl));
                request.CookieContainer = new CookieContainer();
                CookieContainer cookieContainer = request.CookieContainer;
                request = (HttpWebRequest)WebRequest.Create(uri);
                request.CookieContainer = cookieContainer;
                HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse();
                // The response body is decoded as UTF-7 before the table cells are matched.
                StreamReader readStream = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF7);
                String result = readStream.ReadToEnd();
                readStream.Close();
                readStream.Dispose();
                webResponse.Dispose();

                string cellOpenTag = "<td nowrap=\"nowrap\" align=\"center\" class=\"tbl_val\">";
                string cellCloseTag = "</td>";

                // The lazy group (.|\n)*? lets a cell span lines and stops at the first closing
                // tag, so each match is exactly one cell. Centred cells hold the timestamps.
                Regex regex = new Regex(cellOpenTag + "((.|\n)*?)" + cellCloseTag, RegexOptions.IgnoreCase);
                IList<DateTime> dateList = new List<DateTime>();
                foreach (Match m in regex.Matches(result))
                {
                    var item = m.Value.Replace(cellOpenTag, "").Replace(cellCloseTag, "");
                    // Dates are read in Portuguese format. One malformed cell throws here and
                    // makes the whole download return null.
                    DateTime dt = DateTime.Parse(item, new System.Globalization.CultureInfo("pt-PT", false));
                    dateList.Add(dt);
                }

                cellOpenTag = "<td align=\"right\" class=\"tbl_val\">";
                cellCloseTag = "</td>";
                regex = new Regex(cellOpenTag + "((.|\n)*?)" + cellCloseTag, RegexOptions.IgnoreCase);
                IList<double> valueList = new List<double>();
                try
                {
                    foreach (Match m in regex.Matches(result))
                    {
                        try
                        {
                            var item = m.Value.Replace(cellOpenTag, "").Replace(cellCloseTag, "");
                            double val;
                            // A value that fails to parse leaves val at 0, and that 0 is still
                            // added, which keeps the values aligned with the dates.
                            double.TryParse(item, System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("en-US"), out val);

                            valueList.Add(val);
                        }
                        catch (Exception ex)
                        {
                            log.Error("Failure adding values. (Problems in conversion?)." + ex);
                        }
                    }
                }
                catch (Exception e)
                {
                    log.Warn("Error while getting the INAG values:" + e);
                }

                TimeSeries timeSeries = new TimeSeries(parameter.Parameter, station.Location);

                // Dates and values are paired by index. Extra values are ignored, and fewer values
                // than dates throw and end in the null return. For example, a value of 2.5 with
                // factor 10 and add 1 is stored as 26.
                for (int i = 0; i < dateList.Count; i++)
                {
                    timeSeries.AddSeriesValue(new TimeSeriesValue(dateList[i], (valueList[i]*multiplicationFactor)+addValue));
                }

                return timeSeries;
            }
            catch (Exception e)
            {
                log.Error("Error downloading INAG values: "+ e);
                return null;
            }
        }
    }

}
