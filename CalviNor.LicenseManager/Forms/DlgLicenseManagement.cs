/*
 * Lets the user see the licence state and enter a serial number. The form opens with the caller's
 * message and with the current serial number and status from the shared LicenseManager instance.
 * The Register button passes the typed number to that instance and then reads the status again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalviNor.LicenseManager.Forms
{
    /// <summary>
    /// Shows why the licence stopped an action (the message given), the licence status and serial number, and
    /// registers a new serial number, which the licence server then validates.
    /// </summary>
    public class DlgLicenseManagement : Form
    {
        private readonly Label labelStatus = new Label { Dock = DockStyle.Top, Height = 40 };
        private readonly TextBox textBoxSerialNumber = new TextBox { Dock = DockStyle.Top };
        private readonly Button buttonRegister = new Button { Text = "Register", Dock = DockStyle.Right };
        private readonly Button buttonClose = new Button { Text = "Close", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };

        public DlgLicenseManagement(string message)
        {
            Text = "License";
            ClientSize = new Size(420, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // Escape or Close ends the dialog with Cancel; Register has no dialog result, so the
            // form stays open to show the new status.
            CancelButton = buttonClose;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.AddRange(new Control[] { buttonRegister, buttonClose });
            // Top-docked controls added later are docked first. From the top the order is the
            // message, the status, the "Serial number:" label and the text box, with the buttons
            // at the bottom.
            Controls.AddRange(new Control[] { buttons, textBoxSerialNumber, new Label { Text = "Serial number:", Dock = DockStyle.Top }, labelStatus, new Label { Text = message, Dock = DockStyle.Top, Height = 40 } });
            textBoxSerialNumber.Text = LicenseManager.Instance.LicenseSerialNumber;
            buttonRegister.Click += buttonRegister_Click;
            ShowStatus();
        }

        private void buttonRegister_Click(object sender, EventArgs e)
        {
            LicenseManager.Instance.Register(textBoxSerialNumber.Text);
            ShowStatus();
        }

        private void ShowStatus()
        {
            // Restricted usage is added to the status text, e.g. "License status: " followed by
            // the status and " (restricted usage)".
            labelStatus.Text = "License status: " + LicenseManager.Instance.LicenseStatus + (LicenseManager.Instance.UsageIsRestricted ? " (restricted usage)" : "");
        }
    }
}
