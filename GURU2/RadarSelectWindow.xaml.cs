/*
 * Lists every site of a NEXRADL2DataSource with checkboxes for polling and favorites. When the
 * window is closed, it syncs the live data series and the source's favorites with those
 * checkboxes. Sites unknown to the radar index are still listed, using the raw site code. Closing
 * is cancelled and the window is hidden instead, so the same instance and its checkbox states are
 * kept between showings.
 */
using GURU2.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GURU2
{
    public class RadarEntry
    {
        public bool Poll {get;set;}
        public bool Favorite { get; set; }
        public string Site { get; set; }
        public string WFO { get; set; }
        public string Location { get; set; }
        public string State { get; set; }
        /// <summary>
        /// Equals both the entry's position in PollingSources and the site's position in Sites,
        /// because exactly one entry is added per site, in order.
        /// </summary>
        public int Index { get; set; }
        public RadarEntry() { }
    }
    /// <summary>
    /// Interaction logic for RadarSelectWindow.xaml
    /// </summary>
    public partial class RadarSelectWindow : Window
    {
        public List<RadarEntry> PollingSources = new List<RadarEntry>();
        private NEXRADL2DataSource Source;
        public RadarSelectWindow(NEXRADL2DataSource src)
        {
            InitializeComponent();
            Source = src;
            for (int i = 0; i < src.Sites.Count; i++)
            {
                Radar r = Data.Metadata.RadarIndex.getRadar(src.Sites[i]);
                if (r != null)
                {
                    // Favorite is matched on the index's name for known radars and on the raw site
                    // code otherwise. That same string becomes Site, which Window_Closing uses to
                    // look up series and favorites.
                    RadarEntry re = new RadarEntry() { Poll = false, Site = r.Name, WFO = r.WFO, Location = r.Location, State = r.State, Index = i, Favorite = src.Favorites.Contains(r.Name) };
                    PollingSources.Add(re);
                } else
                {
                    RadarEntry re = new RadarEntry() { Poll = false, Site = src.Sites[i], WFO = src.Sites[i], Location = "", State = "", Index = i, Favorite = src.Favorites.Contains(src.Sites[i]) };
                    PollingSources.Add(re);
                }
            }
            foreach (RadarEntry rs in PollingSources)
                lvRadarSites.Items.Add(rs);
        }

        private void PollingCheckBox_CheckChanged(object sender, RoutedEventArgs e)
        {
            CheckBox nCB = sender as CheckBox;
            // The checkbox Tag is cast to int and used as a position in PollingSources.
            PollingSources[(int)nCB.Tag].Poll = nCB.IsChecked.Value;
        }

        private void FavoriteCheckBox_CheckChanged(object sender, RoutedEventArgs e)
        {
            CheckBox nCB = sender as CheckBox;
            PollingSources[(int)nCB.Tag].Favorite = nCB.IsChecked.Value;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            List<LiveDataSeries> LiveDataToAssign = new List<LiveDataSeries>();

            for (int i = 0; i < PollingSources.Count; i++)
            {
                RadarEntry re = PollingSources[i];
                // Every site is checked, not only the changed ones. A checked site reuses its
                // existing live series or creates one; an unchecked site loses any series it has.
                LiveDataSeries LDS = DataManager.GetDataseriesByShortname(re.Site, DataManager.LiveDataSeriesDict) as LiveDataSeries;
                if (re.Poll)
                {
                    if (LDS != null)
                    {
                        LiveDataToAssign.Add(LDS);
                    }
                    else
                    {
                        LiveDataSeries LDST = DataManager.CreateGRLevelXLiveDataSeries(Source, re.Site, Program.winMain) as LiveDataSeries;
                        LiveDataToAssign.Add(LDST);
                    }
                }
                else
                {
                    if (LDS != null)
                    {
                        // The selection is cleared before removal if it points at this series, so
                        // no binding is left referring to the removed series.
                        if (DataManager.GetSelectedDataBinding() != null)
                            if (DataManager.GetSelectedDataBinding().GetDataSeries() == LDS)
                                DataManager.SetSelectedDataBinding(null);
                        DataManager.RemoveDataSeries(LDS);
                    }
                }
                // Favorites are added or removed so that Source.Favorites matches the checkbox,
                // and no duplicate is added.
                if (re.Favorite)
                {
                    if (!Source.Favorites.Contains(re.Site))
                    {
                        Source.Favorites.Add(re.Site);
                    }
                } else
                {
                    if (Source.Favorites.Contains(re.Site))
                    {
                        Source.Favorites.Remove(re.Site);
                    }
                }
            }
            // Called after the favorites loop, so it sees the updated list.
            DataSourceManager.WriteGRLevelX();
            // Receives both reused and newly created series for the polled sites.
            DataManager.AssignUnassignedFrames(LiveDataToAssign);
            // Cancelling the close and hiding the window keeps it reusable.
            e.Cancel = true;
            this.Hide();
        }
    }
}
