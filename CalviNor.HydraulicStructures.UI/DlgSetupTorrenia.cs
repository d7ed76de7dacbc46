/*
 * Runs a deployment from a user-chosen archive through TorreniaHandler.DeployTorreniaDatabase and
 * shows its progress and error output in the dialog. The folder button fills the path box, and the
 * run button checks the path, asks for confirmation and disables the inputs. It then redirects
 * Console.Error into memory and awaits the deployment on a worker task. Progress messages flow
 * through ReportProgressUpdate into the rich text box. _runningImport and cts let the cancel
 * button tell whether a run is active and stop it. In sync mode, the Load handler unticks and
 * locks the base-parameter and file options.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.UI.Properties;

namespace CalviNor.HydraulicStructures.UI
{
    public partial class DlgSetupTorrenia : GenericForm
    {
        /// <summary>
        /// True only between the start and the cleanup of the run in kryptonButton1_Click;
        /// btnCancel_Click reads it to decide whether to ask before closing.
        /// </summary>
        private bool _runningImport = false;

        private bool _showAsSync = false;
        /// <summary>
        /// Index in the rich text where a line beginning with '\r' may start overwriting;
        /// ReportProgressUpdate keeps it current.
        /// </summary>
        private int _lastTextPositionStart = 0;

        /// <summary>
        /// A new source is made for each run; its token goes to the deployment and btnCancel_Click
        /// cancels it.
        /// </summary>
        private CancellationTokenSource cts;

        public DlgSetupTorrenia(bool showAsSync = false)
        {
            _showAsSync = showAsSync;

            CreateScope = true;
            ShowBtnCloseAsOkBtn = true;
            ShowBtnOkCancel = false;
            InitializeComponent();
        }

        private void DlgSetupTorrenia_Load(object sender, EventArgs e)
        {
            // Sync mode leaves only the irrigation-unit work and its delete option, with the
            // irrigation checkbox locked in its designer default of checked.
            if (_showAsSync)
            {
                kryptonCheckBoxBaseParameters.Checked = false;
                kryptonCheckBoxBaseParameters.Enabled = false;
                kryptonCheckBoxFiles.Checked = false;
                kryptonCheckBoxFiles.Enabled = false;
                checkBoxIrrigationUnits.Enabled = false;
                HeaderText = Resources.DlgSetupTorrenia_DlgSetupTorrenia_Load_Synchronizing_Irrigation_Units_from_TORRENIA;
            }
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            // During a run, only a Yes answer cancels the token and closes; No or Cancel leave
            // both the dialog and the run going.
            if (_runningImport)
            {
                var resp = MessageBox.Show(
                    Resources.DlgSetupTorrenia_btnCancel_Click_,
                    Resources.DlgSetupTorrenia_btnCancel_Click_WARNING, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (resp == DialogResult.Yes)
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
            if (!File.Exists(kryptonTextBox1.Text))
            {
                MessageBox.Show(Resources.DlgSetupTorrenia_kryptonButton1_Click_File_not_found, Resources.DlgSetupTorrenia_kryptonButton1_Click_File_not_found, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The confirmation is shown only when base parameters or files are selected; answering
            // No ends the click with nothing changed.
            if ((kryptonCheckBoxBaseParameters.Checked || kryptonCheckBoxFiles.Checked) &&
                MessageBox.Show(
                    Resources.DlgSetupTorrenia_kryptonButton1_Click_,
                    Resources.DlgSetupTorrenia_kryptonButton1_Click_Atenção_, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
                DialogResult.No)
            {
                return;
            }

            // The Progress object is created here on the UI thread so its callbacks are posted
            // back to that thread.
            Progress<Tuple<int, string>> progressIndicator = new Progress<Tuple<int, string>>(ReportProgressUpdate);

            // Anything written to Console.Error during the run lands in this stream, with a 10 MiB
            // buffer reserved up front, and is shown once the run ends.
            MemoryStream erros = new MemoryStream();
            erros.Capacity = 10485760;
            var stdErrorTemp = Console.Error;
            Console.SetError(new StreamWriter(erros));

            kryptonButton1.Enabled = false;
            kryptonButton2.Enabled = false;
            kryptonTextBox1.Enabled = false;
            checkBoxIrrigationUnits.Enabled = false;
            kryptonCheckBoxBaseParameters.Enabled = false;
            kryptonCheckBoxFiles.Enabled = false;
            kryptonRichTextBox1.Text = "";

            StartProgress(100);

            _runningImport = true;
            cts = new CancellationTokenSource();
            try
            {
                await Task.Factory.StartNew(() =>
                {
                    TorreniaHandler.DeployTorreniaDatabase(kryptonTextBox1.Text, kryptonCheckBoxBaseParameters.Checked,
                        kryptonCheckBoxFiles.Checked,
                        checkBoxIrrigationUnits.Checked,
                        kryptonCheckBoxDeleteExiting.Checked,
                        progressIndicator, cts.Token);
                });

                
            }
            catch (Exception ex)
            {
                // An exception from the task is rethrown at the await and shown here, and the code
                // then continues to the cleanup below.
                MessageBox.Show(ex.Message, Resources.DlgSetupTorrenia_kryptonButton1_Click_Erros_Found, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The writer buffers text, so it must be flushed before the stream is read, or the
            // last errors would be missing.
            Console.Error.Flush();
            erros.Flush();
            erros.Seek(0, SeekOrigin.Begin);
            Console.SetError(stdErrorTemp);
            // GetBuffer can be longer than the data, so only Length bytes are decoded.
            var error = Encoding.Default.GetString(erros.GetBuffer(), 0, (int)erros.Length);
            if (!string.IsNullOrEmpty(error))
            {
                Clipboard.SetText(error);
                MessageBox.Show(Resources.DlgSetupTorrenia_kryptonButton1_Click_1, Resources.DlgSetupTorrenia_kryptonButton1_Click_Erros_Found, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Clipboard.SetText(error);
            }
            kryptonRichTextBox1.Text += error;

            _runningImport = false;
            kryptonButton1.Enabled = true;
            kryptonButton2.Enabled = true;
            kryptonTextBox1.Enabled = true;
            checkBoxIrrigationUnits.Enabled = true;
            kryptonCheckBoxBaseParameters.Enabled = true;
            kryptonCheckBoxFiles.Enabled = true;

            EndProgress();
        }

        private void ReportProgressUpdate(Tuple<int, string> update)
        {
            // Forwards calls from a non-UI thread to the UI thread and runs the same method there.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)(() => ReportProgressUpdate(update)));
            }
            else
            {
                SetProgessValue(update.Item1);
                if (!string.IsNullOrEmpty(update.Item2))
                {
                    // A message starting with '\r' replaces the text written since the last plain
                    // message. From "abc", "\r10%" gives "abc10%", and then "\r20%" cuts back to
                    // index 3 and gives "abc20%".
                    if (update.Item2[0] == '\r')
                    {
                        update = new Tuple<int, string>(update.Item1, update.Item2.Replace("\r", ""));
                        kryptonRichTextBox1.Text =
                            kryptonRichTextBox1.Text.Remove(_lastTextPositionStart,
                                kryptonRichTextBox1.Text.Length - _lastTextPositionStart);
                        _lastTextPositionStart = kryptonRichTextBox1.Text.Length;
                    }
                    else
                    {
                        // A plain message moves the mark past its own text, so a later '\r'
                        // message does not erase it.
                        _lastTextPositionStart = kryptonRichTextBox1.Text.Length + update.Item2.Length;
                    }
                    kryptonRichTextBox1.Text += update.Item2;
                    kryptonRichTextBox1.SelectionStart = kryptonRichTextBox1.Text.Length;
                    kryptonRichTextBox1.ScrollToCaret();
                }
            }
        }

        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                kryptonTextBox1.Text = openFileDialog1.FileName;
            }
        }

        private void checkBoxIrrigationUnits_CheckedChanged(object sender, EventArgs e)
        {
            // The delete-existing option only matters when irrigation units are being imported, so
            // it follows that checkbox.
            kryptonCheckBoxDeleteExiting.Enabled = checkBoxIrrigationUnits.Checked;
        }
    }
}
