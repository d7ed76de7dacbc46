/*
 * Shows a list of options and records which one was picked: OK stores the combo box's selected
 * index in Result, Cancel sets Canceled, and closing by the title bar leaves Result at -1 with
 * Canceled false.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for DropdownPromptWindow.xaml
    /// </summary>
    public partial class DropdownPromptWindow : Window
    {
        public int Result = -1;
        public bool Canceled = false;

        public DropdownPromptWindow(string Title, List<string> Options)
        {
            InitializeComponent();
            this.Title = Title;
            Options.ForEach(x => cmbInput.Items.Add(x));
            // The first option is preselected, so OK with no change gives a Result of 0.
            cmbInput.SelectedIndex = 0;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Result = -1;
            Canceled = true;
            Close();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            Result = cmbInput.SelectedIndex;
            Close();
        }
    }
}
