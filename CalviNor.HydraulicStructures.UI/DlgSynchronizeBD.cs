/*
 * Dialog that synchronises databases with a reference database picked from a combo box, then shows
 * progress and the captured error log. On load, the combo lists every "*.bd.xml" file in the
 * configuration folder. The button stops its own options from being changed, sends Console.Error
 * into a memory buffer and runs HydraulicStructuresHandler.SynchronizeDataBases on a background
 * task. When that task ends, it restores Console.Error, appends the buffered text to the rich text
 * box and enables the controls again. While a run is active, _runningImport and cts let Cancel ask
 * for confirmation and cancel the run.
 */
using CalviNor.Generic.UI.Controls;
using CalviNor.HydraulicStructures.Business;
using PT.FrameworkIntegration.DAL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalviNor.HydraulicStructures.UI.Properties;
using CalviNor.Utils;

namespace CalviNor.HydraulicStructures.UI
{
    public partial class DlgSynchronizeBD : GenericForm
    {
        /// <summary>
        /// A new source is created for each run. btnCancel_Click reads it to cancel the background
        /// synchronisation.
        /// </summary>
        CancellationTokenSource cts;

        public DlgSynchronizeBD()
        {
            CreateScope = true;
            ShowBtnCloseAsOkBtn = true;
            ShowBtnOkCancel = false;

            InitializeComponent();
        }

        /// <summary>
        /// True from just before the task starts until after the log is shown. It decides whether
        /// Cancel asks first.
        /// </summary>
        private bool _runningImport = false;
        /// <summary>
        /// Where the last overwritable progress message starts in the text box.
        /// ReportProgressUpdate uses it to overwrite that message.
        /// </summary>
        private int _lastTextPositionStart = 0;

        private void DlgSetupTorrenia_Load(object sender, EventArgs e)
        {
            List<string> bdNames = Directory.EnumerateFiles(ConfigurationBase.ApplicationConfigurationFolder, "*.bd.xml").ToList();
            // Both extensions are stripped, so "Main.bd.xml" becomes "Main.bd" and then "Main".
            List<string> names = bdNames.Select(x => Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(x))).ToList();

            if (names.Count > 0)
            {
                kryptonComboBox1.DataSource = names;
                kryptonComboBox1.DisplayMember = "Name";
                kryptonComboBox1.ResetBindings();
            }
            else
            {
                // With no database files, the combo is disabled and stays empty, so the button
                // reports that no connection is chosen.
                kryptonComboBox1.Enabled = false;
            }
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            if (_runningImport)
            {
                // The user must answer Yes before the token is cancelled and the dialog closes. No
                // or Cancel leaves the run going.
                var dr = MessageBox.Show(Resources.DlgSetupTorrenia_btnCancel_Click_, Resources.DlgSetupTorrenia_btnCancel_Click_WARNING, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (dr == DialogResult.Yes)
                {
                    if (cts != null)
                    {
                        cts.Cancel();
                    }
                    base.btnCancel_Click(sender, e);
                }
            }
            else
            {
                base.btnCancel_Click(sender, e);
            }
        }

        private async void kryptonButton1_Click(object sender, EventArgs e)
        {
            IProgress<Tuple<int, string>> progressIndicator = null;
            string namedConnection = null;

            namedConnection = kryptonComboBox1.SelectedItem as string;

            if(String.IsNullOrEmpty(namedConnection))
            {
                MessageBox.Show("É necessário definir uma ligação à BD de referência", "AVISO");
                return;
            }

            // Progress<T> is created here on the UI thread, so its callbacks are posted back to
            // that thread's context.
            progressIndicator = new Progress<Tuple<int, string>>(ReportProgressUpdate);

            // memory buffer for the log file
            MemoryStream logStream = new MemoryStream();
            // 10485760 bytes is 10 × 1024 × 1024, a 10 MB buffer reserved up front.
            logStream.Capacity = 10485760;
            // Kept so the process-wide error stream can be put back once the run ends.
            var origStream = Console.Error;

            TextWriter logWritter;
            logWritter = new StreamWriter(logStream);
            Console.SetError(logWritter);

            // block user interface during migration
            kryptonButton1.Enabled = false;
            checkBoxIrrigationUnits.Enabled = false;
            kryptonCheckBoxBaseParameters.Enabled = false;
            kryptonCheckBoxFiles.Enabled = false;
            kryptonRichTextBox1.Text = "";
            _lastTextPositionStart = 0;

            StartProgress(100);

            _runningImport = true;

            // create the background task
            cts = new CancellationTokenSource();

            try
            {
                await Task.Factory.StartNew(() =>
                {
                    // Passes three check-box options, the progress reporter, the token and the
                    // chosen connection name. Anything the sync writes to Console.Error goes into
                    // logStream.
                    HydraulicStructuresHandler.SynchronizeDataBases(kryptonCheckBoxFiles.Checked, checkBoxIrrigationUnits.Checked, kryptonCheckBoxClearAreas.Checked, progressIndicator, cts.Token, namedConnection);

                });
            }
            catch (Exception)
            {
                // A sync cancelled from Cancel stops with OperationCanceledException: no error to show.
                if (!cts.IsCancellationRequested)
                    MessageBox.Show("Errors occured during the syncronization!\nPlease check the log file for more information!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            

            // Console.Error now wraps logWritter, so flushing it pushes pending text into
            // logStream before the buffer is read.
            var logWriter = Console.Error;
            logWriter.Flush();
            logStream.Flush();
            logStream.Seek(0, SeekOrigin.Begin);

            Console.SetError(origStream);
            // GetBuffer can be longer than the data written, so only Length bytes are decoded,
            // using Encoding.Default.
            var logFileText = Encoding.Default.GetString(logStream.GetBuffer(), 0, (int)logStream.Length);
            kryptonRichTextBox1.Text += logFileText;

            _runningImport = false;

            
            kryptonButton1.Enabled = true;
            checkBoxIrrigationUnits.Enabled = true;
            kryptonCheckBoxBaseParameters.Enabled = true;
            kryptonCheckBoxFiles.Enabled = true;

            EndProgress();
        }

        private void ReportProgressUpdate(Tuple<int, string> update)
        {
            if (this.InvokeRequired)
            {

                var d = new MethodInvoker(() => ReportProgressUpdate(update));
                this.Invoke(d);
            }
            else
            {
                // The percentage is applied even when the message text is empty.
                SetProgessValue(update.Item1);

                if (!string.IsNullOrEmpty(update.Item2))
                {
                    // A message starting with '\r' replaces the text written since the mark.
                    // Example: with "abc" shown, "xy" sets the mark to 5. Then "\r1" gives
                    // "abcxy1", and "\r2" removes "1" and gives "abcxy2".
                    if (update.Item2[0] == '\r')
                    {
                        update = new Tuple<int, string>(update.Item1, update.Item2.Replace("\r", ""));
                        kryptonRichTextBox1.Text = kryptonRichTextBox1.Text.Remove(_lastTextPositionStart, kryptonRichTextBox1.Text.Length - _lastTextPositionStart);
                        _lastTextPositionStart = kryptonRichTextBox1.Text.Length;
                    }
                    else
                    {
                        _lastTextPositionStart = kryptonRichTextBox1.Text.Length + update.Item2.Length;
                    }

                    kryptonRichTextBox1.Text += update.Item2;
                    kryptonRichTextBox1.SelectionStart = kryptonRichTextBox1.Text.Length;
                    kryptonRichTextBox1.ScrollToCaret();
                }
            }
        }
    }
}
