/*
 * Edits the shared list Placemark.Entries. Each show or hide of the window re-reads that list and
 * the Placemark.Render flag, so the window never keeps its own copy. After every add or remove it
 * calls Placemark.Update and rebuilds the list box in entry order, which lets Remove use the
 * selected index directly. Closing only hides the window, so the same instance is reused.
 */
using System;
using System.Globalization;
using System.Windows;
using GURU2.GIS;
using GURU2.Rendering;

namespace GURU2
{
    /// <summary>
    /// Edits the user's placemarks drawn over the map (Placemark): adds one by name and position,
    /// removes the selected one, and shows or hides them all.
    /// </summary>
    public partial class PlacemarkWindow : Window
    {
        public PlacemarkWindow()
        {
            InitializeComponent();
            // IsVisibleChanged fires on both show and hide, so the checkbox and list are refreshed
            // each time the window reappears.
            IsVisibleChanged += (s, e) => { ckbShow.IsChecked = Placemark.Render; ListPlacemarks(); };
        }

        private void ListPlacemarks()
        {
            lbPlacemarks.Items.Clear();
            // List items are added in the order of Entries, one per entry, so a list index is also
            // an index into Entries.
            foreach (PlacemarkEntry p in Placemark.Entries) lbPlacemarks.Items.Add(p.Name + " (" + p.Latitude.ToString("0.000") + ", " + p.Longitude.ToString("0.000") + ")");
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            float lat, lon;
            // Parsing uses the invariant culture, so "45.5" is read the same under any locale. The
            // bounds are inclusive: -90 and 180 pass, while 90.5 and -181 are rejected.
            if (txtName.Text.Length == 0 || !float.TryParse(txtLatitude.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out lat) || !float.TryParse(txtLongitude.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out lon)
                || Math.Abs(lat) > 90 || Math.Abs(lon) > 180)
            {
                MessageBox.Show("A placemark needs a name, a latitude (-90 to 90) and a longitude (-180 to 180).", "Placemarks");
                return;
            }
            // The entry is added to the shared list first; Placemark.Update then runs after the
            // change, and the list box is rebuilt from the updated list.
            Placemark.Entries.Add(new PlacemarkEntry(txtName.Text, lat, lon, 0));
            Placemark.Update();
            ListPlacemarks();
        }

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            if (lbPlacemarks.SelectedIndex < 0) return;
            // Removal by list index relies on the list box being rebuilt from Entries after every
            // change.
            Placemark.Entries.RemoveAt(lbPlacemarks.SelectedIndex);
            Placemark.Update();
            ListPlacemarks();
        }

        private void ckbShow_Changed(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate checkbox counts as hidden.
            Placemark.Render = ckbShow.IsChecked == true;
            Renderer.RerenderAll();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close and hiding keeps this instance alive for the next show, which
            // refreshes it through IsVisibleChanged.
            e.Cancel = true;
            Hide();
        }
    }
}
