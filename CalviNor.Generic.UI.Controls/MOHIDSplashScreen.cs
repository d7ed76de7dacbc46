using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CalviNor.Generic.UI.Controls
{
    /// <summary>
    /// The start-up splash window that SplashScreenHandler runs on its own thread: background
    /// image, version and licence text, the current status message, a progress bar advanced one
    /// step per message, and a strip of sixteen image boxes.
    /// </summary>
    public class MOHIDSplashScreen : Form
    {
        private readonly Label labelVersion = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleRight, BackColor = Color.Transparent };
        private readonly Label labelLicense = new Label { Dock = DockStyle.Bottom, Height = 20, BackColor = Color.Transparent };
        private readonly Label labelStatus = new Label { Dock = DockStyle.Bottom, Height = 20, BackColor = Color.Transparent };
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 10, Step = 1 };
        private readonly PictureBox[] pictureBoxes = Enumerable.Range(0, 16).Select(i => new PictureBox { Size = new Size(24, 24), Margin = new Padding(2), SizeMode = PictureBoxSizeMode.Zoom }).ToArray();

        public MOHIDSplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(520, 320);
            BackgroundImageLayout = ImageLayout.Stretch;
            var strip = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 28, WrapContents = false, BackColor = Color.Transparent };
            strip.Controls.AddRange(pictureBoxes);
            Controls.AddRange(new Control[] { labelLicense, strip, labelStatus, progressBar, labelVersion });
        }

        public Image BackGround
        {
            get { return BackgroundImage; }
            set { BackgroundImage = value; }
        }

        public PictureBox PictureBox1 { get { return pictureBoxes[0]; } }
        public PictureBox PictureBox2 { get { return pictureBoxes[1]; } }
        public PictureBox PictureBox3 { get { return pictureBoxes[2]; } }
        public PictureBox PictureBox4 { get { return pictureBoxes[3]; } }
        public PictureBox PictureBox5 { get { return pictureBoxes[4]; } }
        public PictureBox PictureBox6 { get { return pictureBoxes[5]; } }
        public PictureBox PictureBox7 { get { return pictureBoxes[6]; } }
        public PictureBox PictureBox8 { get { return pictureBoxes[7]; } }
        public PictureBox PictureBox9 { get { return pictureBoxes[8]; } }
        public PictureBox PictureBox10 { get { return pictureBoxes[9]; } }
        public PictureBox PictureBox11 { get { return pictureBoxes[10]; } }
        public PictureBox PictureBox12 { get { return pictureBoxes[11]; } }
        public PictureBox PictureBox13 { get { return pictureBoxes[12]; } }
        public PictureBox PictureBox14 { get { return pictureBoxes[13]; } }
        public PictureBox PictureBox15 { get { return pictureBoxes[14]; } }
        public PictureBox PictureBox16 { get { return pictureBoxes[15]; } }

        /// <summary>
        /// Shows the first message, the version and licence text; the bar counts progressBarMaxValue
        /// steps. The window handle is made here, on the splash thread, so that calls from other
        /// threads see InvokeRequired and are marshalled to it.
        /// </summary>
        public void StartSplashScreen(string message, string versionText, string licenseText, int progressBarMaxValue, bool useTransparency)
        {
            labelStatus.Text = message;
            labelVersion.Text = versionText;
            labelLicense.Text = licenseText;
            progressBar.Maximum = progressBarMaxValue;
            if (useTransparency)
                TransparencyKey = BackColor;
            CreateHandle();
        }

        /// <summary>Fills the progress bar before the window closes.</summary>
        public void StopSplashScreen()
        {
            progressBar.Value = progressBar.Maximum;
        }

        public void SetNewStatusMessage(string message)
        {
            labelStatus.Text = message;
            labelStatus.Refresh();
        }

        public void SetProgressStep()
        {
            progressBar.PerformStep();
        }
    }
}
