/*
 * Lets the user regroup the radar datasets of one DataSeries. Datasets with one layer are listed
 * as single sweeps and those with more as volumes, with each list item's Tag holding its
 * RadarVolume. Making a volume merges the selected sweeps, then uses that volume's fixed-angle
 * sequence as a pattern to group later runs of sweeps automatically. Making sweeps splits each
 * selected volume back into one-cut volumes. Every change goes straight into ManagedSeries, and
 * both lists are rebuilt from it afterwards.
 */
using GURU2.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for LayerGroupingWindow.xaml
    /// </summary>
    public partial class LayerGroupingWindow : Window
    {
        public LayerGroupingWindow(Data.DataSeries ds)
        {
            InitializeComponent();
            Topmost = true;
            ManagedSeries = ds;
            UpdateListBoxes();
        }

        private DataSeries ManagedSeries = null;
        /// <summary>
        /// Both lists are rebuilt from ManagedSeries.Datasets on every call, so the listed order
        /// follows the series. A sweep reads like "0.50° - 12:34:56"; a volume reads like "12:34:56
        /// (3)", where 3 is its cut count. Each dataset is cast to RadarVolume, and Cuts[0] is
        /// used.
        /// </summary>
        private void UpdateListBoxes()
        {
            // Update ListBoxes
            List<Dataset> runningSweeps = new List<Dataset>();
            List<Dataset> VolumesAlreadyCut = new List<Dataset>();
            foreach (Dataset d in ManagedSeries.Datasets)
            {
                if (d.GetLayerCount() > 1)
                    VolumesAlreadyCut.Add(d);
                else
                    runningSweeps.Add(d);
            }
            SweepsListBox.Items.Clear();
            foreach (Dataset d in runningSweeps)
            {
                RadarVolume rv = d as RadarVolume;
                DateTime start = rv.GetStartTime();
                double angle = rv.Cuts[0].FixedAngle;
                ListBoxItem lbi = new ListBoxItem();
                lbi.Content = angle.ToString("0.00") + "° - " + start.ToString("HH:mm:ss");
                lbi.Tag = rv;
                SweepsListBox.Items.Add(lbi);
            }
            VolumesListBox.Items.Clear();
            foreach (Dataset d in VolumesAlreadyCut)
            {
                RadarVolume rv = d as RadarVolume;
                DateTime start = rv.GetStartTime();
                double angle = rv.Cuts[0].FixedAngle;
                ListBoxItem lbi = new ListBoxItem();
                lbi.Content = start.ToString("HH:mm:ss") + " (" + rv.Cuts.Count.ToString() + ")";
                lbi.Tag = rv;
                VolumesListBox.Items.Add(lbi);
            }
        }

        private void ButtonMakeVolume_Click(object sender, RoutedEventArgs e)
        {
            List<RadarVolume> sels = GetSelectedVolumes(SweepsListBox);
            RadarVolume rv = MakeVolume(sels);
            if (rv != null)
            {
                ManagedSeries.AddDataset(rv);
                // The list must be refreshed here because AutoVolumize takes its candidates from
                // SweepsListBox. The merged sweeps are no longer in the series, so they drop out
                // of that list.
                UpdateListBoxes();
                AutoVolumize(rv);
                UpdateListBoxes();
            }
        }

        private void ButtonMakeSweeps_Click(object sender, RoutedEventArgs e)
        {
            List<RadarVolume> sels = GetSelectedVolumes(VolumesListBox);
            foreach (RadarVolume d in sels)
                ManagedSeries.RemoveDataset(d);
            foreach (RadarVolume rv in sels)
            {
                foreach (Cut c in rv.Cuts)
                {
                    // take cut out from volume
                    c.Index = 0;
                    c.LayerIndex = 0;
                    c.IndexWithinLayer = 0;
                    List<Cut> cuts = new List<Cut>();
                    cuts.Add(c);
                    List<double> sweepa = new List<double>();
                    sweepa.Add(c.FixedAngle);
                    // The fixed-angle list has one entry, matching the single cut.
                    RadarVolume nrv = RadarVolume.FromCuts(cuts, sweepa);
                    ManagedSeries.AddDataset(nrv);
                }
            }
            UpdateListBoxes();
        }

        /// <summary>
        /// The inputs leave the series before the merge. The caller adds the result to the series
        /// only when it is not null.
        /// </summary>
        RadarVolume MakeVolume(List<RadarVolume> ToVolumize)
        {
            foreach (RadarVolume d in ToVolumize)
                ManagedSeries.RemoveDataset(d);
            return RadarVolume.FromMerger(ToVolumize);
        }

        void AutoVolumize(RadarVolume rv)
        {
            // Slides a window of ToMatch.Count consecutive sweeps along the current sweep list. A
            // window whose rounded angles differ from the pattern by 0.2 or less on average is
            // merged into a volume.
            List<double> ToMatch = rv.FixedAngles;
            List<RadarVolume> AllVolumes = GetAllVolumes(SweepsListBox);
            // The bound is re-evaluated after each merge shrinks AllVolumes, so the loop stops
            // once fewer sweeps than the pattern length remain.
            for (int i = 0; i < AllVolumes.Count - ToMatch.Count + 1; i++)
            {
                List<double> Discrepancies = new List<double>();
                for (int j = 0; j < ToMatch.Count; j++)
                {
                    // perform a simple rounding operation to make sure we get 0.05 and 0.1 as the same fixed angle
                    double angle = ((int)(AllVolumes[i + j].Cuts[0].FixedAngle * 10 + 0.5)) / 10.0;
                    // Only the candidate is rounded; the pattern angle is used as it is. For
                    // example, a pattern of 0.5, 0.9, 1.3 against sweeps at 0.48, 0.88, 1.34
                    // rounds those to 0.5, 0.9, 1.3, for an average discrepancy of 0.
                    Discrepancies.Add(Math.Abs(angle-ToMatch[j]));
                }
                double AverageOfDiscrepancies = Discrepancies.Average(x => x);
                if (AverageOfDiscrepancies <= 0.2)
                {
                    List<RadarVolume> VolumesToVolumize = new List<RadarVolume>();
                    for (int j = 0; j < ToMatch.Count; j++)
                    {
                        // Each pass takes the sweep at i and removes it, so the next sweep slides
                        // into index i. After ToMatch.Count passes the whole window has been
                        // consumed.
                        VolumesToVolumize.Add(AllVolumes[i]);
                        ManagedSeries.RemoveDataset(AllVolumes[i]);
                        AllVolumes.RemoveAt(i);
                    }
                    RadarVolume nRV = MakeVolume(VolumesToVolumize);
                    if (nRV != null)
                    {
                        ManagedSeries.AddDataset(nRV);
                    }
                    // Offsets the loop's i++ so the same start index is checked again, now holding
                    // the sweep that followed the merged window.
                    i--;
                }
            }
        }

        List<RadarVolume> GetSelectedVolumes(ListBox LB)
        {
            List<RadarVolume> selsweeps = new List<RadarVolume>();
            foreach (ListBoxItem lbi in LB.SelectedItems)
            {
                selsweeps.Add(lbi.Tag as RadarVolume);
            }
            return selsweeps;
        }

        /// <summary>
        /// Returns every listed sweep in display order, which AutoVolumize relies on to take
        /// consecutive sweeps.
        /// </summary>
        List<RadarVolume> GetAllVolumes(ListBox LB)
        {
            List<RadarVolume> allsweeps = new List<RadarVolume>();
            foreach (ListBoxItem lbi in LB.Items)
            {
                allsweeps.Add(lbi.Tag as RadarVolume);
            }
            return allsweeps;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Changes have already been applied to ManagedSeries, so Cancel does not undo them.
        /// </summary>
        private void ButtonCN_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
