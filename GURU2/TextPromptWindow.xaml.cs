/*
 * Prompt that collects one line of text into Result. Canceled is set only by the Cancel button, so
 * closing the window any other way leaves Result null and Canceled false.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for TextPromptWindow.xaml
    /// </summary>
    public partial class TextPromptWindow : Window
    {
        public string Result = null;
        public bool Canceled = false;
        public TextPromptWindow(string Title)
        {
            InitializeComponent();
            this.Title = Title;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Result = null;
            Canceled = true;
            this.Close();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            if (txtInput.Text.Length > 0)
            {
                // Braces are stripped after the non-empty check, so the input "{}" closes the
                // window with an empty Result.
                Result = txtInput.Text.Replace("{", "").Replace("}", "");
                this.Close();
            }
            else
            {
                MessageBox.Show("You must enter a value.");
            }
        }
    }
}
