/*
 * Shows a field's values one per line under a title naming the field, and hides instead of closing
 * so later Update calls can reuse it.
 */
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for PreviewValuesWindow.xaml
    /// </summary>
    public partial class PreviewValuesWindow
    {
        public delegate void PVWUpdateDelegate(string FieldName, List<string> Values);

        public PreviewValuesWindow()
        {
            InitializeComponent();
        }

        public void Update(string FieldName, List<string> Values)
        {
            Title = FieldName + " - Unique Values";

            var sb = new StringBuilder(5000);

            foreach (var str in Values) sb.AppendLine(str);

            // Exactly 100 values adds a limit marker line; 99 or 101 values add none.
            if (Values.Count == 100) sb.AppendLine("[LIMIT 100]");

            txt.Text = sb.ToString();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps this window object usable for later Update calls.
            e.Cancel = true;
            Hide();
        }
    }
}
