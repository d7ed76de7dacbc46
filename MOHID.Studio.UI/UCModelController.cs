/*
 * Collapsing panel that shows a running job's progress. Assigning ProgressStatus subscribes to its
 * StatusChanged event, and each update is marshalled to the UI thread to fill the labels and the
 * bar. Assigning null resets and hides the display, and the two buttons only raise events for the
 * host.
 */
using CalviNor.Utils.Progress;
using System;
using System.Windows.Forms;

namespace MOHID.Studio.UI
{
    public partial class UCModelController : CalviNor.Generic.UI.Controls.UCCollapsingPanel
    {
        public UCModelController()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears the text that the designer applied from resources, so nothing shows before the
        /// first status update.
        /// </summary>
        private void UCModelController_Load(object sender, EventArgs e)
        {
            kryptonLabelPercentage.Text = "";
            kryptonLabelProcess.Text = "";
            kryptonLabelTask.Text = "";

            CollapseDirection = CollapseDirections.None;
        }

        #region Events 

        public event EventHandler<EventArgs> KillRequested;
        public event EventHandler<EventArgs> OutputRequested;

        #endregion


        #region Properties

        /// <summary>
        /// Wraps the public progressStatus field; assigning that field directly skips both the
        /// subscription and the null reset done here.
        /// </summary>
        public IProgressStatus ProgressStatus
        {
            get { return progressStatus; }
            set
            {
                progressStatus = value;
                if (progressStatus != null)
                {
                    progressStatus.StatusChanged += progressStatus_StatusChanged;
                }
                else
                {
                    // The handler makes the buttons and the bar visible, so the hiding lines below
                    // must run after this call.
                    progressStatus_StatusChanged(this, new ProgressEventArgs("", "", 0));
                    kryptonLabelPercentage.Text = "";
                    kryptonLabelProcess.Text = "";
                    kryptonLabelTask.Text = "";
                    kryptonButtonStopRunningModel.Visible = false;
                    kryptonButtonSeeModelOutput.Visible = false;
                    progressBar1.Visible = false;
                }
            }
        }

        #endregion

        private void progressStatus_StatusChanged(object sender, ProgressEventArgs e)
        {
            // Updates can arrive on a worker thread; BeginInvoke posts the same call to the UI
            // thread without waiting for it.
            if (InvokeRequired)
            {
                System.Windows.Forms.MethodInvoker action =
                    delegate
                    {
                        progressStatus_StatusChanged(sender, e);
                    };

                BeginInvoke(action);
            }
            else
            {
                // Only the bar value is clamped: 150 sets the bar to 100 while the label reads
                // 150%.
                if (e.Percentage >= 0)
                {
                    progressBar1.Value = Math.Min(Convert.ToInt32(e.Percentage), 100);
                    kryptonLabelPercentage.Text = Convert.ToInt32(e.Percentage) + "%";
                }
                else
                {
                    // With a negative percentage, the bar advances one step per update as a moving
                    // indicator, wrapping to Minimum once it reaches Maximum, and the percentage
                    // label is blanked.
                    if (progressBar1.Value < progressBar1.Maximum) progressBar1.Value += 1;
                    else progressBar1.Value = progressBar1.Minimum;
                    kryptonLabelPercentage.Text = "";
                }
                kryptonLabelTask.Text = e.TaskName;
                kryptonLabelProcess.Text = e.ProcessName;
                kryptonButtonStopRunningModel.Visible = true;
                kryptonButtonSeeModelOutput.Visible = true;
                progressBar1.Visible = true;
            }
        }

        private void kryptonButtonStopRunningModel_Click(object sender, EventArgs e)
        {
            if (KillRequested != null) KillRequested(this, new EventArgs());
        }

        private void kryptonButtonSeeModelOutput_Click(object sender, EventArgs e)
        {
            if (OutputRequested != null) OutputRequested(this, new EventArgs());
        }
    }
}
