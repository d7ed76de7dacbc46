/*
 * Lists the palettes held by ColorPaletteManager and edits the comment and product assignments of
 * each palette's ColorPaletteInstance. The window keeps no state of its own: it reads and writes
 * the manager's shared Palettes and PaletteInstances. Saving first creates an instance if the
 * palette has none. It then replaces that instance's comment and assignments and strips those
 * products from every other instance, so each product belongs to at most one palette. Finally it
 * writes the configuration, clears the cache and redraws every surface.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GURU2.Rendering;

namespace GURU2
{
    /// <summary>
    /// Assigns products to the loaded colour palettes (with a comment each) and saves the
    /// assignments to Palettes.cfg; a product assigned to one palette leaves any other.
    /// </summary>
    public partial class PaletteWindow : Window
    {
        public PaletteWindow()
        {
            InitializeComponent();
            foreach (string name in ColorPaletteManager.Palettes.Keys) lbPalettes.Items.Add(name);
        }

        private ColorPaletteInstance Instance(string name)
        {
            // The list shows the keys of Palettes, so an instance is found only when its palette's
            // FileName equals that key; null means the palette has no instance yet.
            return ColorPaletteManager.PaletteInstances.FirstOrDefault(x => x.ColorPalette.FileName == name);
        }

        private void lbPalettes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ColorPaletteInstance cpi = Instance(lbPalettes.SelectedItem as string);
            // With no selection or no instance, both boxes are blanked rather than keeping the
            // previous palette's text.
            txtComment.Text = cpi?.Comments ?? "";
            txtAssignments.Text = cpi == null ? "" : string.Join(Environment.NewLine, cpi.Assignments);
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            string name = lbPalettes.SelectedItem as string;
            if (name == null) return;
            ColorPaletteInstance cpi = Instance(name);
            // A palette saved for the first time gets a new instance, added to the shared list so
            // that later lookups and the write below include it.
            if (cpi == null)
            {
                cpi = ColorPaletteManager.Palettes[name].GetInstance();
                ColorPaletteManager.PaletteInstances.Add(cpi);
            }
            cpi.Comments = txtComment.Text;
            // Splitting on both CR and LF with empty entries removed turns "A\r\nB" into two items
            // rather than three; Distinct then drops repeated product names.
            cpi.Assignments = txtAssignments.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Distinct().ToList();
            // Example: if palette A lists X and Y and palette B is saved with X, A is left with
            // only Y.
            foreach (ColorPaletteInstance other in ColorPaletteManager.PaletteInstances.Where(x => x != cpi)) other.Assignments.RemoveAll(x => cpi.Assignments.Contains(x));
            // The configuration is written before the cache is cleared and the surfaces redrawn,
            // so the redraw sees the new assignments.
            ColorPaletteManager.WriteConfiguration();
            ColorPaletteManager.ClearCache();
            Renderer.RerenderAll();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
