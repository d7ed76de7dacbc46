using System.Windows;
using GURU2.Rendering;

namespace GURU2
{
    /// <summary>
    /// Lists the colour palettes loaded.
    /// </summary>
    public partial class PaletteWindow : Window
    {
        public PaletteWindow()
        {
            InitializeComponent();
            foreach (string name in ColorPaletteManager.Palettes.Keys) lbPalettes.Items.Add(name);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
