using System.Windows;
using GURU2.GIS;

namespace GURU2
{
    /// <summary>
    /// Lists the loaded placemark sets and their entry counts.
    /// </summary>
    public partial class PlacemarkWindow : Window
    {
        public PlacemarkWindow()
        {
            InitializeComponent();
            IsVisibleChanged += (s, e) =>
            {
                lbPlacemarkSets.Items.Clear();
                foreach (PlacemarkSet set in Geographer.PlacemarkSets) lbPlacemarkSets.Items.Add(set.Entries.Count + " placemarks");
            };
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
