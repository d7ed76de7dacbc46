/*
 * Settings window that loads App's static settings into its controls when constructed and writes
 * them back along two paths. Check boxes and radio buttons push their state into App as soon as
 * they change, through one shared handler keyed by each control's Tag string. Text fields are read
 * only when the window closes; three ConvertText overloads parse them, fall back to a default on
 * bad input and clamp to a range. Closing then saves the settings and hides the window rather than
 * closing it, so the same instance can be shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for ConfigurationWindow.xaml
    /// </summary>
    public partial class ConfigurationWindow : Window
    {
        /// <summary>
        /// Text boxes are filled here once; integer flags count as on when greater than zero, so
        /// any positive value checks its box.
        /// </summary>
        public ConfigurationWindow()
        {
            this.InitializeComponent();

            // ToString uses the current culture, so on a comma-decimal system 40.0 shows as
            // "40,000000"; the float and double ConvertText overloads turn the comma back into a
            // dot when reading it.
            this.txtStartupLatitude.Text = App.StartupLatitude.ToString("0.000000");
            this.txtStartupLongitude.Text = App.StartupLongitude.ToString("0.000000");
            this.txtStartupScale.Text = App.StartupMetersPerPixel.ToString("0.0");

            this.txtFontMagnify.Text = App.BaseFontScaler.ToString("0.0");
            this.txtPlaceLabelFontSize.Text = App.BasePlaceLabelFontSize.ToString("0.0");
            this.txtLegendLabelFontSize.Text = App.BaseLegendFontSize.ToString("0.0");
            this.txtDatasetLabelFontSize.Text = App.BaseDatasetLabelFontSize.ToString("0.0");
            this.txtProductLabelFontSize.Text = App.BaseProductLabelFontSize.ToString("0.0");
            this.txtScaleLabelFontSize.Text = App.BaseScaleLabelFontSize.ToString("0.0");
            this.txtColorBarWidth.Text = App.ColorBarWidth.ToString("0.0");

            this.ckbRayQC_dorade.IsChecked = (App.RayQC_Default_DORADE > 0) ? true : false;
            this.ckbRayQC_msg31.IsChecked = (App.RayQC_Default_Message31 > 0) ? true : false;
            this.ckbRayQC_uf.IsChecked = (App.RayQC_Default_UFVolume > 0) ? true : false;
            this.ckbRayQC_cfrad.IsChecked = (App.RayQC_Default_CFRadial > 0) ? true : false;
            this.ckbRayQC_wdssii.IsChecked = (App.RayQC_Default_WDSSIIpkg > 0) ? true : false;
            this.ckbRayQC_sigmet.IsChecked = (App.RayQC_Default_SigmetRAW > 0) ? true : false;

            this.ckbShowIQTabs.IsChecked = (App.IQTabsVisible > 0) ? true : false;
            this.ckbShowOrientationTab.IsChecked = (App.NMEATabVisible > 0) ? true : false;

            this.txtNMEAHost.Text = App.NMEAHost;
            this.txtNMEAPort.Text = App.NMEAPort.ToString();
            // Each radio pair is driven by one flag: 0 selects TCP and any positive value selects
            // UDP, while a negative value selects neither.
            this.rdo_NMEA_TCP.IsChecked = (App.NMEAGatewayUDP == 0);
            this.rdo_NMEA_UDP.IsChecked = (App.NMEAGatewayUDP > 0);
            this.rdo_NMEA_0183.IsChecked = (App.NMEA0183 > 0);
            this.rdo_NMEA_2000.IsChecked = (App.NMEA0183 == 0);

            this.txtLoopInverseFramerate.Text = App.Loop_FrameInterval.ToString();
            this.txtLoopSpeed.Text = App.Loop_Speed.ToString();
            this.txtLoopEndPause.Text = App.Loop_EndPause.ToString();
            this.ckbRerenderLooper.IsChecked = (App.Loop_RenderEachStep > 0) ? true : false;

            this.ckbShowGPSTab.IsChecked = (App.GPSTabVisible > 0) ? true : false;
            this.ckbGPSEnable.IsChecked = (App.GPS_Enable > 0) ? true : false;
            this.ckbGPSAutoconnect.IsChecked = (App.GPS_Autoconnect > 0) ? true : false;
            this.ckbGPSLog.IsChecked = (App.GPS_LogAllMessages > 0) ? true : false;
            this.ckbGPSReport.IsChecked = (App.GPS_ReportToALPACAS > 0) ? true : false;

            this.rdoGPSCurrent.IsChecked = (App.GPS_DisplayModeCurrent > 0) ? true : false;
            this.rdoGPSTimeCursor.IsChecked = (App.GPS_DisplayModeSingle > 0) ? true : false;
            this.rdoGPSBreadcrumbs.IsChecked = (App.GPS_DisplayModeTrail > 0) ? true : false;

            this.txtGPSCOMPort.Text = App.GPS_COMPort;
            this.txtGPSBaud.Text = App.GPS_BaudRate.ToString();
            this.txtGPSTrailDuration.Text = App.GPS_TrailDuration.ToString();
            this.txtGPSTrailInterval.Text = App.GPS_TrailInterval.ToString();

            this.rdoLooperTop.IsChecked = (App.Layout_LooperPositionTop > 0) ? true : false;
            this.rdoLooperBottom.IsChecked = (App.Layout_LooperPositionBottom > 0) ? true : false;

            this.txtBackgroundR.Text = App.Renderer_MapBG_R.ToString();
            this.txtBackgroundG.Text = App.Renderer_MapBG_G.ToString();
            this.txtBackgroundB.Text = App.Renderer_MapBG_B.ToString();

            this.txtMaxAnalysisDatasets.Text = App.MaxDatasets_Analysis.ToString();
            this.txtMaxLiveDatasets.Text = App.MaxDatasets_Live.ToString();
            this.txtMaxPerusalDatasets.Text = App.MaxDatasets_Perusal.ToString();

            this.rdo_OSMLookupLower.IsChecked = (App.OSM_LookupStatusBar > 0) ? true : false;
            this.rdo_OSMLookupFrame.IsChecked = (App.OSM_LookupDataFrame > 0) ? true : false;

            // Only 1, 2, 4 and 8 map to a button; any other stored sample count leaves every MSAA
            // button unchecked.
            switch (App.Renderer_MSAA)
            {
                case 1: this.rdo_MSAA1.IsChecked = true; break;
                case 2: this.rdo_MSAA2.IsChecked = true; break;
                case 4: this.rdo_MSAA4.IsChecked = true; break;
                case 8: this.rdo_MSAA8.IsChecked = true; break;
            }
        }

        /// <summary>
        /// Toggle controls have already written App through CheckBox_Checked, so only the text
        /// fields are collected here before the save.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Font sizes are clamped only from below at zero; the default is used only when the
            // text cannot be parsed, e.g. "abc" gives 1.0 and "-2" gives 0.
            App.BaseFontScaler = ConvertText(this.txtFontMagnify.Text, 1.0f, 0.0f);
            App.BasePlaceLabelFontSize = ConvertText(this.txtPlaceLabelFontSize.Text, 12.0f, 0.0f);
            App.BaseLegendFontSize = ConvertText(this.txtLegendLabelFontSize.Text, 12.0f, 0.0f);
            App.BaseDatasetLabelFontSize = ConvertText(this.txtDatasetLabelFontSize.Text, 14.0f, 0.0f);
            App.BaseProductLabelFontSize = ConvertText(this.txtProductLabelFontSize.Text, 16.0f, 0.0f);
            App.BaseScaleLabelFontSize = ConvertText(this.txtScaleLabelFontSize.Text, 14.0f, 0.0f);
            App.ColorBarWidth = ConvertText(this.txtColorBarWidth.Text, 12.0f, 0.0f);

            // Latitude is held to [-80, 80]: "95" becomes 80 and an empty box becomes 40.0.
            App.StartupLatitude = ConvertText(this.txtStartupLatitude.Text, 40.0, -80.0, 80.0);
            App.StartupLongitude = ConvertText(this.txtStartupLongitude.Text, -100.0, -180.0, 180.0);
            App.StartupMetersPerPixel = ConvertText(this.txtStartupScale.Text, 1000.0, 0.5, 15000.0);
            
            // Host and COM port strings are stored as typed, with no parsing or range check.
            App.NMEAHost = this.txtNMEAHost.Text.ToString();
            // Out-of-range ports are clamped, not rejected: "70000" becomes 65535.
            App.NMEAPort = ConvertText(this.txtNMEAPort.Text, 3829, 0, 65535);

            App.Loop_FrameInterval = ConvertText(this.txtLoopInverseFramerate.Text, 33, 10, 200);
            App.Loop_Speed = ConvertText(this.txtLoopSpeed.Text, 300, 1, 10000);
            App.Loop_EndPause = ConvertText(this.txtLoopEndPause.Text, 500, 0, 10000);

            App.GPS_COMPort = this.txtGPSCOMPort.Text;
            App.GPS_BaudRate = ConvertText(this.txtGPSBaud.Text, 4800, 100, 921600);
            App.GPS_TrailDuration = ConvertText(this.txtGPSTrailDuration.Text, 3600, 0, 86400);
            App.GPS_TrailInterval = ConvertText(this.txtGPSTrailInterval.Text, 10, 0, 60);

            App.Renderer_MapBG_R = ConvertText(this.txtBackgroundR.Text, 0, 0, 255);
            App.Renderer_MapBG_G = ConvertText(this.txtBackgroundG.Text, 0, 0, 255);
            App.Renderer_MapBG_B = ConvertText(this.txtBackgroundB.Text, 0, 0, 255);

            // With no upper bound in practice, an empty or non-numeric entry stores 0 here.
            App.MaxDatasets_Analysis = ConvertText(this.txtMaxAnalysisDatasets.Text, 0, 0, int.MaxValue);
            App.MaxDatasets_Live = ConvertText(this.txtMaxLiveDatasets.Text, 10, 0, 255);
            // Min and Max are both 1, so this setting is always 1 whatever was entered.
            App.MaxDatasets_Perusal = ConvertText(this.txtMaxPerusalDatasets.Text, 1, 1, 1);

            // Runs after every App field above is updated, so the saved settings include this
            // session's edits.
            App.WriteGeneralSettings();

            // Cancelling the close keeps the window object alive; Hide makes it disappear so it
            // can be reopened with its current values.
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Parses with the current culture; any exception, including overflow, is swallowed and
        /// Default is kept, so "99999999999" yields Default rather than Max, and "3.5" or "" also
        /// yields Default.
        /// </summary>
        private int ConvertText(string Text, int Default, int Min = int.MinValue, int Max = int.MaxValue)
        {
            int Val = Default;

            try
            {
                Val = System.Convert.ToInt32(Text);
            }
            catch
            {
            }

            // Min is applied before Max, so if Min exceeded Max the result would equal Max.
            if (Val < Min) Val = Min;
            if (Val > Max) Val = Max;

            return Val;
        }

        /// <summary>
        /// Commas become dots before an invariant-culture parse, so "1,5" reads as 1.5, but
        /// "1,000.5" becomes "1.000.5", fails, and returns Default.
        /// </summary>
        private float ConvertText(string Text, float Default, float Min = float.NegativeInfinity, float Max = float.PositiveInfinity)
        {
            float Val = Default;

            try
            {
                Val = System.Convert.ToSingle(Text.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
            }

            // An infinite or NaN result, such as from the text "NaN", is set to 0 before clamping,
            // so it ends at 0 or at the nearest bound when 0 lies outside the range.
            if ((float.IsInfinity(Val)) || (float.IsNaN(Val)))
                Val = 0;
            if (Val < Min) Val = Min;
            if (Val > Max) Val = Max;

            return Val;
        }

        /// <summary>
        /// Same steps as the float overload in double precision: comma-to-dot, invariant parse,
        /// Default on failure, non-finite values to 0, then clamping.
        /// </summary>
        private double ConvertText(string Text, double Default, double Min = double.NegativeInfinity, double Max = double.PositiveInfinity)
        {
            double Val = Default;

            try
            {
                Val = System.Convert.ToDouble(Text.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
            }

            if ((double.IsInfinity(Val)) || (double.IsNaN(Val)))
                Val = 0;
            if (Val < Min) Val = Min;
            if (Val > Max) Val = Max;

            return Val;
        }

        /// <summary>
        /// Shared handler for the toggle controls; each control's Tag names which App field to set,
        /// and the state becomes 1 or 0.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            ToggleButton obj = sender as ToggleButton;
            // Requires the sender to be a ToggleButton with a non-null Tag and a non-null
            // IsChecked.
            string NameID = obj.Tag.ToString();
            int Checked = obj.IsChecked.Value ? 1 : 0;

            // A Tag that matches no case changes nothing.
            switch (NameID)
            {
                case "dorade": App.RayQC_Default_DORADE = Checked; break;
                case "sigmet": App.RayQC_Default_SigmetRAW = Checked; break;
                case "msg31": App.RayQC_Default_Message31 = Checked; break;
                case "uf": App.RayQC_Default_UFVolume = Checked; break;
                case "cfrad": App.RayQC_Default_CFRadial = Checked; break;
                case "wdssii": App.RayQC_Default_WDSSIIpkg = Checked; break;

                case "show_iq": App.IQTabsVisible = Checked; break;
                case "show_hdg": App.NMEATabVisible = Checked; break;
                case "show_gps": App.GPSTabVisible = Checked; break;

                // TCP and 2000 write the inverse of their state, so checking TCP stores 0 in the
                // UDP flag and checking 2000 stores 0 in the 0183 flag, matching how the
                // constructor reads those flags.
                case "nmea_tcp": App.NMEAGatewayUDP = 1 - Checked; break;
                case "nmea_udp": App.NMEAGatewayUDP = Checked; break;
                case "nmea0183": App.NMEA0183 = Checked; break;
                case "nmea2000": App.NMEA0183 = 1 - Checked; break;
                case "looprerender": App.Loop_RenderEachStep = Checked; break;

                case "gps_enable": App.GPS_Enable = Checked; break;
                case "gps_auto": App.GPS_Autoconnect = Checked; break;
                case "gps_log": App.GPS_LogAllMessages = Checked; break;
                case "gps_report": App.GPS_ReportToALPACAS = Checked; break;

                case "gps_display_current": App.GPS_DisplayModeCurrent = Checked; break;
                case "gps_display_single": App.GPS_DisplayModeSingle = Checked; break;
                case "gps_display_trail": App.GPS_DisplayModeTrail = Checked; break;

                case "looper_top": App.Layout_LooperPositionTop = Checked; break;
                case "looper_bottom": App.Layout_LooperPositionBottom = Checked; break;
                
                // The MSAA cases ignore the checked state and set the sample count each time the
                // handler runs for that Tag.
                case "msaa1": App.Renderer_MSAA = 1; break;
                case "msaa2": App.Renderer_MSAA = 2; break;
                case "msaa4": App.Renderer_MSAA = 4; break;
                case "msaa8": App.Renderer_MSAA = 8; break;

                case "OSMLower": App.OSM_LookupStatusBar = Checked; break;
                case "OSMFrame": App.OSM_LookupDataFrame = Checked; break;
            }

        }

        /// <summary>
        /// Copies the chosen port name into the text box, which is what Window_Closing saves.
        /// </summary>
        private void cbCOMPort_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.txtGPSCOMPort.Text = this.cbCOMPort.Items[cbCOMPort.SelectedIndex].ToString();
        }

        private void btnRefreshCOMPorts_Click(object sender, RoutedEventArgs e)
        {
            // Detached so that clearing the items and resetting the selection below do not run the
            // handler and overwrite the typed port name.
            this.cbCOMPort.SelectionChanged -= cbCOMPort_SelectionChanged;
            this.cbCOMPort.Items.Clear();
            // A blank first entry lets the user pick nothing and so clear the port text box.
            this.cbCOMPort.Items.Add("");

            // Returns the serial port names present on this machine, such as "COM3".
            string[] ports = SerialPort.GetPortNames();
            foreach (string port in ports)
            {
                this.cbCOMPort.Items.Add(port);
            }
            // Selecting the blank entry while the handler is detached leaves the text box as it
            // was.
            this.cbCOMPort.SelectedIndex = 0;
            this.cbCOMPort.SelectionChanged += cbCOMPort_SelectionChanged;
        }
    }
}
