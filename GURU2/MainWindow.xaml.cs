/*
 * Builds and drives the program's main window. The constructor starts an external crash monitor,
 * sets the culture, starts the thread manager and core interface, and waits for the splash thread.
 * It then positions the window and starts two dispatcher timers. The 30 ms timer copies the latest
 * RPG status into a shared field and refreshes the IQ and heading tabs from it; the other timer
 * toggles a blink state and requeries command availability. ALPACAS client callbacks feed chat,
 * deployments, annotations and group lists into the UI, while RPG callbacks pass bursts and solar
 * observations onward. SetupRenderSurfaces builds the context menu, the oscilloscope and solar
 * plots, and a fixed pool of panels that all share one viewport set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Ink;
using System.Windows.Threading;

using System.Globalization;
using System.IO;
using GURU.Core;
using GURU.Core.Threading;
using SlimDX.Direct3D9;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;

using System.Net.Sockets;

namespace GURU2
{
    /// <summary>
    /// GURU 2 - GURU: Platform for Radar Research and Collaboration
    /// Interaction logic for MainWindow.xaml.
    /// </summary>
    public partial class MainWindow : Window, GURUApplication
    {
        /// Public memory
        public List<GURU2.DirectX.RenderEngine> Renderers = new List<GURU2.DirectX.RenderEngine>();
        /// <summary>
        /// Set by the constructor to the executable's folder, with backslashes and a trailing
        /// backslash, so file names such as the crash monitor's can be appended directly.
        /// </summary>
        public string basePath = null;

        // CrashMon 
        private Process crashmon = null;

        /// <summary>
        /// Snapshot written by UIDispatcherTimer_Tick and read by UpdateRPGGUI straight afterwards;
        /// it is null until the first tick, so UpdateRPGGUI must not run before that.
        /// </summary>
        private GURU.Core.Data.IQ.RPGStatus rpg_last_status = null;
        /// <summary>
        /// Lookup table indexed by the status field LastPRFMode; it has 8 entries, so only indices
        /// 0 to 7 can be shown and any other value makes the indexing throw.
        /// </summary>
        private string[] IWRFPulses = new string[] { "unset", "1:1", "2:3", "3:4", "4:5", "multi", "block", "unknown", };
        /// <summary>
        /// Lookup table indexed by the status field LastScan; it has 18 entries, so only indices 0
        /// to 17 can be shown, and several positions repeat "unset".
        /// </summary>
        private string[] IWRFScans = new string[] {"unset", "sector", "coplane", "rhi", "vertical", "unset", "unset", "idle", 
                                                   "surveillance", "sur_el", "unset", "solar", "pointing", "unset", "unset", "manual ppi", "manual rhi", "unknown"};

        /// Private memory

        // Panel dimensions
        private int Rows = 2;
        /// <summary>
        /// Current grid layout; the panel pool itself is sized from MaxRows and MaxColumns, not
        /// from these.
        /// </summary>
        private int Columns = 2;
        /// <summary>
        /// SetupRenderSurfaces creates MaxRows * MaxColumns panels up front, 4 * 4 = 16, so at most
        /// that many can ever be laid out.
        /// </summary>
        private int MaxRows = 4;
        private int MaxColumns = 4;

        // Render surface collection
        public List<GURU2.Rendering.RenderSurface> RenderSurfaces = new List<GURU2.Rendering.RenderSurface>();


        // Context menu
        private ContextMenu PanelContextMenu = new ContextMenu();

        // Miscellaneous controls
        private GURU2.DirectX.D3DControl oscilloscope = null;
        /// <summary>
        /// Both D3D controls are created in SetupRenderSurfaces; UpdateRPGGUI calls Rerender on
        /// them, so that setup must run before the UI timer's first tick.
        /// </summary>
        private GURU2.DirectX.D3DControl solar_plot = null;

        // Touch
        private DateTime lastmanipulationdelta = DateTime.MinValue;                         // this is used to lock the view for up to 500ms after the delta is reported, so that if a touch is lifted prematurely, the zoom operation can complete 500ms later.
        /// <summary>
        /// Touch state is reset to the -1 sentinels in RenderSurface_ManipulationInertiaStarting.
        /// </summary>
        private int TouchPointsCount = 0;                                                   // if there are two points, it is a zoom operation. if there is 1, it is a touch operation.
        private double LastTouchDistance = -1;                                              // In a zoom operation, this represents the last distance between the two touch points for computing scaling changes.
        private Point LastTouchPositionAverage = new Point();                               // In a zoom operation, this is the average position of the touch points, for computing panning changes.
        /// <summary>
        /// Lock object for the touch fields above.
        /// </summary>
        private Object TouchMutex = new object();

        // Scaler
        private bool IgnoreScalerChange = false;
        /// <summary>
        /// Paired flags for the scaler and offset controls, kept beside the constants used to map
        /// slider positions.
        /// </summary>
        private bool IgnoreOffsetChange = false;
        private double ScalerBase = 1.8;
        private double SliderDivisor = 12.5;

        // Displays
        private Grid BindingGrid = new Grid();

        // Notifications
        private System.Media.SoundPlayer Alert = null;

        // Dock
        private int DockedChatFrame = -1;
        private TabControl DockedChatTabs = null;

        // Thread management
        public SplashScreen splash = null;
        /// <summary>
        /// Passed by reference to ThreadManager.LaunchThread together with ShowSplash, giving that
        /// thread a shared flag.
        /// </summary>
        private Wrapper<bool> SplashClose = new Wrapper<bool>();

        // Mouse tracking
        private GURU2.Rendering.RenderSurface SelectedRenderSurface = null;
        /// <summary>
        /// The panel the context menu was opened on; ZoomOption_Click and DataBindingSelector_Click
        /// both act on it.
        /// </summary>
        private GURU2.Rendering.RenderSurface ClickedSurface = null;
        private GURU2.Rendering.RenderSurface MousedRenderSurface = null;
        private bool AwaitCursorMove = false;
        private bool DisplayDrag = false;
        private double LastMouseX = -1;
        private double LastMouseY = -1;
        private Canvas DataSeriesOverlay = null;

        // Data ingest
        private Dictionary<string, List<GURU2.Data.DataSources.DataFile>> ToIngest = new Dictionary<string, List<GURU2.Data.DataSources.DataFile>>();

        // Drawing
        private bool Rendered = false;

        // Deployment
        private List<String> PollingDOWs = new List<String>();
        private List<String> PollingMELVORIX = new List<String>();
        private List<String> PollingSMN = new List<String>();

        // Horizon clipping
        private double[] DPI = null;

        // Window dimensions (for recovery in maximize)
        private int DGWidth = 0;
        private int DGHeight = 0;

        // Frame storage
        private List<MemoryStream> Frames = new List<MemoryStream>();

        // States
        private long ScreenshotSequence = 0;            // used to create multiple concurrent screenshots

        // Last things were screenshotted
        public String LastScreenshot = "";

        // Exporter management
        private Wrapper<bool> VideoLoopExporterKill = new Wrapper<bool>();
        /// <summary>
        /// One shared boolean wrapper for each kind of exporter loop, so each kind can be signalled
        /// on its own.
        /// </summary>
        private Wrapper<bool> ScreenshotLoopExporterKill = new Wrapper<bool>();
        private Wrapper<bool> LMAScreenshotLoopExporterKill = new Wrapper<bool>();
        private Wrapper<bool> TrackScreenshotExporterKill = new Wrapper<bool>();
        private Wrapper<bool> SyncedTrackScreenshotExporterKill = new Wrapper<bool>();

        // Mouse indicator
        private bool ShowMouseIndicator = false;
        private bool ShowDataInspector = false;

        // Spotlight
        private bool mRestoreIfMove;

        // GUI
        private Brush BackNormal = new SolidColorBrush(Color.FromRgb(187, 187, 187));
        private Brush BackMoused = new SolidColorBrush(Color.FromRgb(85, 85, 85));
        private Brush BackClicked = Brushes.DeepSkyBlue;

        // LDM
        private String LiveDataSource = null;
        private String LiveDataSector = null;
        private String LiveDataProduct = null;

        // Slider
        private bool SliderDrag = false;

        // Constellation
        private List<UIElement> ConstellationElements = new List<UIElement>();

        // Deployment
        private String DeploymentLog = null;

        ////////////////////////////////////////////////////////////
        // Public IQView methods
        ////////////////////////////////////////////////////////////


        public MainWindow()
        {
            // Initialize crash monitor
            basePath = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
            basePath = basePath.Replace("file:///", "");
            basePath = basePath.Substring(0, basePath.LastIndexOf("/") + 1);
            basePath = basePath.Replace("/", "\\");

            // The crash monitor gets this process's ID, a title made from the ID and the tick
            // count, and the build number. The tick count lets titles differ between runs that
            // reuse a process ID.
            Process myself = System.Diagnostics.Process.GetCurrentProcess();
            int ourPID = myself.Id;
            crashmon_title = "GURU2-" + ourPID.ToString() + "-" + System.Environment.TickCount.ToString();
            crashmon = Process.Start(basePath + "crashmon-guru2.exe", "-p " + ourPID.ToString() + " -n " + crashmon_title + " -b " + App.BuildNumber.ToString());
            Program.PID = ourPID;

            // Use the invariant culture on all threads
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            // With the invariant culture, numbers such as "0.0" formats always use a period as the
            // decimal mark, whatever the machine's regional settings are.
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;

            // Thread manager needs to start up first
            ThreadManager.Initialize();

            // Configure internal references
            Program.winMain = this;
            // Program.winMain and Program.winConsole are set before
            // GURU.Core.Interface.Initialize, so code started there can already reach both
            // windows.
            winConsole = new ConsoleWindow();
            Program.winConsole = winConsole;

            // Core configure
            GURU.Core.Interface.Initialize(this);

            // Start the lengthier thread, and wait until the splash screen is up.
            ThreadManager.LaunchThread(
               new ThreadStart(this.ShowSplash),
               ref this.SplashClose,
               "Splash Screen",
               ThreadPriority.Normal);
            // Busy-waits in 1 ms sleeps until ShowSplash, on its own thread, assigns splash;
            // Initialize runs only after the splash screen exists.
            while (splash == null)
                System.Threading.Thread.Sleep(1);

            // Initialize the rest of the components
            Initialize();

            // Obtain the software build date from the version number
            lblBuild.Content = "Build " + App.BuildNumber.ToString() + App.BuildInfo;

            // Position the window
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            // The saved startup bounds are applied before UpdateMaximizeRect, so the maximize
            // rectangle is computed from the restored size.
            this.Top = App.WindowStartupTop;
            this.Left = App.WindowStartupLeft;
            this.Width = App.WindowStartupWidth;
            this.Height = App.WindowStartupHeight;
            UpdateMaximizeRect();

            // Set the dispatching timers to run
            ALPACAS_dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            // The first tick comes after one second; from then on the tick handler switches the
            // interval between 100 ms and 900 ms.
            ALPACAS_dispatcherTimer.Tick += ALPACAS_dispatcherTimer_Tick;
            ALPACAS_dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            ALPACAS_dispatcherTimer.Start();

            // A 30 ms interval refreshes the status labels about 33 times a second.
            UIDispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            UIDispatcherTimer.Tick += UIDispatcherTimer_Tick;
            UIDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 30);
            UIDispatcherTimer.Start();
        }

        /// <summary>
        /// DispatcherTimer ticks on the window's dispatcher thread, so these Invoke calls run
        /// synchronously and in order: RPG labels first, then NMEA labels, both reading the status
        /// fetched just before.
        /// </summary>
        private void UIDispatcherTimer_Tick(object sender, EventArgs e)
        {
            ////////////////////////////////////////////////////////////
            // Update GUI status displays
            ////////////////////////////////////////////////////////////
            rpg_last_status = GURU.Core.Data.IQ.RPG.GetRPGStatus();
            // The fresh snapshot is stored in rpg_last_status before this call because
            // UpdateRPGGUI takes no argument and reads the field.
            this.Dispatcher.Invoke(new Action(UpdateRPGGUI));
            this.Dispatcher.Invoke(new Action(UpdateNMEAGUI));
        }

        /// <summary>
        /// Copies the stored RPG status into the IQ tab labels with unit conversions, then
        /// refreshes the solar readouts and the oscilloscope. Nothing is done while the tab is
        /// hidden.
        /// </summary>
        private void UpdateRPGGUI()
        {
            // An early return skips every label and both Direct3D rerenders while the IQ tab is
            // not shown.
            if (!tabIQ.IsVisible)
                return;

            btnConnectIQ.Content = rpg_last_status.TCP_connected ? "Disconnect" : "Connect";
            lblPacketRate.Content = rpg_last_status.PacketRate.ToString("n0") + " pk/s";
            // Bitrate holds bytes per second; BytesToBitString turns it into bits with a decimal
            // unit, for example 1,250,000 → "10.0 Mb/s".
            lblBitrate.Content = BytesToBitString(rpg_last_status.Bitrate) + "/s";
            lblPulseSeqn.Content = rpg_last_status.Pulse_Sequence;
            lblAzimuth.Content = "AZ: " + rpg_last_status.LastAzimuth.ToString("0.0");
            lblElevation.Content = "EL: " + rpg_last_status.LastElevation.ToString("0.0");
            lblTSScan.Content = IWRFScans[rpg_last_status.LastScan];
            // LastRange is divided by 1000 for kilometres, so 75000 shows as "75.0 km".
            lblTSRange.Content = (rpg_last_status.LastRange / 1000.0).ToString("0.0") + " km";
            lblTSNyquist.Content = rpg_last_status.LastNyquist.ToString("0.0") + " m/s ";
            String prt = "";
            // PRT values are multiplied by 1,000,000 for microseconds, so 0.001 shows "1000 μs".
            // The second PRT is added after a comma only when it is positive, and the PRF mode
            // name from IWRFPulses is always appended.
            if (rpg_last_status.LastPRT1 > 0) prt = prt + (rpg_last_status.LastPRT1 * 1000000.0).ToString("0") + " μs";
            if (rpg_last_status.LastPRT2 > 0) prt = prt + ", " + (rpg_last_status.LastPRT2 * 1000000.0).ToString("0") + " μs";
            prt = prt + " " + IWRFPulses[rpg_last_status.LastPRFMode];
            lblTSPRT.Content = prt;
            lblTSGates.Content = rpg_last_status.LastGateSize.ToString("0.0") + "m (" + rpg_last_status.LastNGates.ToString() + ")";
            // The pulse width is multiplied by 1000 and shown as ns, so 0.5 becomes "500ns burst".
            lblTSGateSize.Content = (rpg_last_status.LastPulseWidth * 1000).ToString("0") + "ns burst";
            // Frequencies are divided by 1e9 before display, so 9,410,000,000 shows as "9.4100
            // GHz" despite the field names.
            lblTSLowFreq.Content = (rpg_last_status.LastFrequencyGHz_0 / 1000000000.0f).ToString("0.0000") + " GHz";
            lblTSHighFreq.Content = (rpg_last_status.LastFrequencyGHz_1 / 1000000000.0f).ToString("0.0000") + " GHz";
            // A latitude above -90 is printed with six decimals; anything at or below -90 falls
            // through to a one-decimal form.
            if (rpg_last_status.LastLatitude > -90)
            {
                // Got a valid latitude
                lblTSLatLon.Content = rpg_last_status.LastLatitude.ToString("0.000000") + ", " + rpg_last_status.LastLongitude.ToString("0.000000");
                lblTSAltitude.Content = rpg_last_status.LastAltitudeMSL.ToString("0.0") + " m MSL";
            }
            else
            {
                // It is "broken out" format
                lblTSLatLon.Content = rpg_last_status.LastLatitude.ToString("0.0") + ", " + rpg_last_status.LastLongitude.ToString("0.0");
                lblTSAltitude.Content = rpg_last_status.LastAltitudeMSL.ToString("0.0") + " m MSL";
            }
            // An empty status time leaves the label blank; otherwise ".000" is appended so the
            // text matches the millisecond format of the packet time below.
            lblTSTime.Content = rpg_last_status.LastStatusTime.Length > 0 ? rpg_last_status.LastStatusTime + ".000" : "";
            // DateTime.MinValue marks "no packet yet" and leaves the label blank.
            lblTSPacketTime.Content = rpg_last_status.LastPacketTime > DateTime.MinValue ? rpg_last_status.LastPacketTime.ToString("yyyy-MM-ddTHH:mm:ss.fff") : "";

            // Recompute the sun position for comparison to ADOP and TDOP
            if(GURU.Core.Data.IQ.RPG.RPG_solar_observation)
            {
                // During a solar observation the sun position is recomputed for the last packet's
                // time. A SunAzimuth of negative infinity means no position is available, and both
                // labels are cleared.
                Tools.SolarTool st = Tools.SolarTool.Get() as Tools.SolarTool;
                st.UpdateSunPosition(rpg_last_status.LastPacketTime);
                if (st.SunAzimuth != Double.NegativeInfinity)
                {
                    lblSolarAz.Content = st.SunAzimuth.ToString("0.00000");
                    lblSolarEl.Content = st.SunElevation.ToString("0.00000");
                }
                else
                {
                    lblSolarAz.Content = "";
                    lblSolarEl.Content = "";
                }
                lblPower0.Content = st.LastPower0.ToString("0.000");
                lblPower1.Content = st.LastPower1.ToString("0.000");
            }
            else
            {
                // Outside a solar observation only the power labels are cleared; the azimuth and
                // elevation labels keep their last text.
                lblPower0.Content = "";
                lblPower1.Content = "";
            }

            // Update graphics
            Data.IQProcessor.UpdateBurstGeometry();
            
            // Update sun position, if applicable
            oscilloscope.Rerender();

            // Show tracked Solar disk
            if (GURU.Core.Data.IQ.RPG.RPG_solar_observation)
            {
                // The solar plot is redrawn and its labels refreshed only during a solar
                // observation, while the oscilloscope above is redrawn on every visible tick.
                solar_plot.Rerender();
                UpdateSolarDetectionLabels();
            }
            
        }

        /// <summary>
        /// Copies the last NMEA fix into the heading tab, and only while that tab is visible.
        /// </summary>
        private void UpdateNMEAGUI()
        {
            if (!tabHeading.IsVisible)
                return;
            lblNMEA_GPSBearing.Content = GURU.Core.Data.Georeference.NMEA.LastBearing.ToString("0.0");
            lblNMEA_CompassHeading.Content = GURU.Core.Data.Georeference.NMEA.LastHeading.ToString("0.0");
            // LastSpeed is scaled by 0.514444, the knots-to-metres-per-second factor, so 10 shows
            // as "5.1 m/s".
            lblNMEA_Speed.Content = (GURU.Core.Data.Georeference.NMEA.LastSpeed * 0.514444).ToString("0.0") + " m/s";
            lblNMEA_Latitude.Content = GURU.Core.Data.Georeference.NMEA.LastLatitude.ToString("0.000000");
            lblNMEA_Longitude.Content = GURU.Core.Data.Georeference.NMEA.LastLongitude.ToString("0.000000");
        }

        /// <summary>
        /// Checks whether the selected tool is an AnnotationTool; the as-cast yields null for any
        /// other tool type.
        /// </summary>
        private void UpdateAnnotationButton()
        {
            if (GURU2.Tools.Tool.SelectedTool != null && GURU2.Tools.Tool.SelectedTool as Tools.AnnotationTool != null)
            {
            }
        }

        /// <summary>
        /// Formats a byte count in binary units, starting from MiB and dividing by 1024 while the
        /// value exceeds 1000. For example, 5,242,880 bytes gives "5.0 MiB" and 2,147,483,648 bytes
        /// gives "2.0 GiB". Small counts stay in MiB, such as "0.0 MiB".
        /// </summary>
        private String BytesToString(Int64 nbytes)
        {
            int i = 2;   // MB
            double nmb = nbytes / 1024.0 / 1024.0;
            while (nmb > 1000)
            {
                i = i + 1;
                nmb /= 1024.0;
            }
            // The unit index starts at 2, so "B" and "KiB" are never chosen.
            String[] units = { "B", "KiB", "MiB", "GiB", "TiB" };
            return nmb.ToString("0.0") + " " + units[i];
        }

        /// <summary>
        /// Formats a byte count as bits in decimal units, starting from Mb and dividing by 1000
        /// while the value exceeds 1000. For example, 250,000,000 bytes is 2000 Mb, which becomes
        /// "2.0 Gb".
        /// </summary>
        private String BytesToBitString(Int64 nbytes)
        {
            int i = 2;   // Mb
            double nmb = nbytes * 8.0 / 1000000.0;
            while (nmb > 1000)
            {
                i = i + 1;
                nmb /= 1000.0;
            }
            String[] units = { "b", "Kb", "Mb", "Gb", "Tb" };
            return nmb.ToString("0.0") + " " + units[i];
        }


        // Timer handler
        void ALPACAS_dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Blink tracking assets
            App.ALPACAS_BlinkState = App.ALPACAS_BlinkState * -1 + 1;
            // The expression x * -1 + 1 flips the state between 0 and 1. State 1 is held for 100
            // ms and state 0 for 900 ms, so blinking assets are on for a tenth of each second. A
            // full rerender is forced only when blinking is enabled and cell overlays exist.
            if (App.ALPACAS_BlinkState > 0) ALPACAS_dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            else ALPACAS_dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 900);
            if (App.ALPACAS_BlinkTrackingAssets > 0 && GIS.OverlayManager.ALPACASCellOverlays.Count > 0) Rendering.Renderer.ForceRerenderAll();

            // Invalidate button status
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Prefixes the source with "core/" and prints it in a fixed colour, so core messages are
        /// easy to tell apart in the console.
        /// </summary>
        public void Print(String source, String message)
        {
            Program.Print(System.Drawing.Color.LightSeaGreen, "core/" + source, message);
        }

        /// <summary>
        /// Event triggered by ALPACAS client when chat data arrives (including ACKs, current status).
        /// </summary>
        public void ALPACAS_ProcessChatData(List<GURU.Core.ALPACAS.ChatMessage> messages, List<GURU.Core.ALPACAS.ACKRequest> ack_requests, List<GURU.Core.ALPACAS.ACKResponse> ack_responses)
        {
            // The alert sound plays only when real messages arrive; batches that hold only ACK
            // requests or responses are forwarded silently.
            if (messages.Count > 0) PlayNotificationSound();
            chatWindow.DataReceived(messages, ack_requests, ack_responses);
        }

        /// <summary>
        /// Event triggered by ALPACAS client when a deployment is ingested.
        /// </summary>
        public void ALPACAS_ProcessDeploymentLayout(Int64 ID, String Name, String FileContents)
        {
            // Name and contents are recorded only the first time an ID is seen, and the deployment
            // window's list is refreshed on that window's dispatcher. Later layouts with the same
            // ID are still applied below but do not replace the stored contents.
            if (!Operations.Deployment.ALPACAS_Names.ContainsKey(ID))
            {
                Operations.Deployment.ALPACAS_Names.Add(ID, Name);
                Operations.Deployment.ALPACAS_Deployments.Add(ID, FileContents);
                winDeployment.Dispatcher.Invoke(new Action(winDeployment.UpdateALPACASDeployments));
            }
            // The received layout is parsed and applied, geometry is rebuilt, the result is saved
            // to file, and all panels are redrawn, in that order.
            Operations.DeploymentData dd = new Operations.DeploymentData(FileContents);
            dd.UpdateDeployment();
            Operations.Deployment.UpdateGeometry();
            Operations.Deployment.SaveToFile();
            Rendering.Renderer.RerenderAll();
        }

        /// <summary>
        /// A callback from the ALPACAS subsystem telling us we should show the annotation indicated by annotation_ID.
        /// </summary>
        public void ALPACAS_ProcessAnnotation(Int64 ID, byte[] Annotation)
        {
            // Annotations whose ID has been retracted are dropped before parsing.
            if (Operations.Annotation.RetractedIDs.Contains(ID)) return;
            GURU2.Operations.Annotation anno = new Operations.Annotation(Annotation);
            anno.ID = ID;
            
            // check to see if we already have rendered this annotation.
            List<GURU2.Operations.Annotation> anns = Operations.Annotation.All.Where(x => x.MD5Hash.SequenceEqual(anno.MD5Hash)).ToList();
            if (anns.Count == 0)
            {
                anno.GenerateGeometry();
                Operations.Annotation.All.Add(anno);
                Rendering.Renderer.RerenderAll();
            }
            else if (anns.Count == 1)
                anns[0].ID = ID;    // a hole was filled and now we know the ID.

            // Update annotation history
            this.Dispatcher.Invoke(new Action(UpdateAnnotationHistory));
        }

        public void ALPACAS_AuthenticationStatusChanged()
        {
            // Each window is updated through its own dispatcher, because this callback arrives
            // from the ALPACAS client.
            chatWindow.Dispatcher.Invoke(new Action(chatWindow.InitializeChatTabs));
            this.Dispatcher.Invoke(new Action(UpdateALPACASGroups));
        }

        public void ALPACAS_UpdateStatusLabel(String Text)
        {
            UpdateStatusLabel(Text);
        }

        /// <summary>
        /// Takes the current client groups and updates comboboxes citing them
        /// </summary>
        private void UpdateALPACASGroups()
        {
            // user needs to be authenticated already
            if (GURU.Core.ALPACAS.Client.Authenticated)
            {
                // clear boxes
                cmbDeployInstrumentsALPACAS.Items.Clear();
                cmbAnnotationALPACASGroup.Items.Clear();

                // populate box with group information
                int c = GURU.Core.ALPACAS.Client.ChatGroupNames.Count;
                int all_index = -1;
                for (int i = 0; i < c; i++)
                {
                    // Each combo box gets its own ComboBoxItem, because a WPF element can belong
                    // to only one parent.
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = GURU.Core.ALPACAS.Client.ChatGroupNames[i];
                    item.Tag = GURU.Core.ALPACAS.Client.ChatGroupIDs[i];
                    cmbDeployInstrumentsALPACAS.Items.Add(item);

                    item = new ComboBoxItem();
                    item.Content = GURU.Core.ALPACAS.Client.ChatGroupNames[i];
                    item.Tag = GURU.Core.ALPACAS.Client.ChatGroupIDs[i];
                    cmbAnnotationALPACASGroup.Items.Add(item);

                    // was this the "everyone" group?
                    if (GURU.Core.ALPACAS.Client.ChatGroupNames[i].EndsWith("-all"))
                        all_index = i;
                }

                // Set the items selected
                if (all_index != -1)
                {
                    // We found an "all" group
                    cmbDeployInstrumentsALPACAS.SelectedIndex = all_index;      // at the "all" group if available
                    cmbAnnotationALPACASGroup.SelectedIndex = all_index;
                }
                else
                {
                    // We didn't find an "all" group, so just select the first one
                    cmbDeployInstrumentsALPACAS.SelectedIndex = 0;
                    cmbAnnotationALPACASGroup.SelectedIndex = 0;
                }

            }
            else
            {
                // clear boxes
                cmbDeployInstrumentsALPACAS.Items.Clear();
                cmbAnnotationALPACASGroup.Items.Clear();
            }
        }

        /// <summary>
        /// This is needed in the GURUApplication interface for the windows DLL.
        /// </summary>
        public void RPG_UpdateStatus(bool Status)
        {
            Program.Print(System.Drawing.Color.Aquamarine, "RPG", "rpg enable " + Status.ToString());
        }
        /// <summary>
        /// The frequency and samples are packed into one object array and queued for the IQ
        /// processor thread, which must unpack them in this order.
        /// </summary>
        public void RPG_BurstSent(byte Frequency, float[] Burst)
        {
            // Send to the IQ Processor thread for primary processing.
            Data.IQProcessor.AddBurst(new Object[] { Frequency, Burst });
        }
        /// <summary>
        /// The observation is passed straight to the single SolarTool instance together with its
        /// time, frequency and azimuth.
        /// </summary>
        public void RPG_SolarObservation(DateTime Time, byte Frequency, float Azimuth, float Value)
        {
            // This is a hack since we don't have the Azimuth and Elevation properly returned to the RPG.
            ((Tools.SolarTool.Get() as Tools.SolarTool)).AddObservation(Time, Frequency, Azimuth, Value);
        }

        /// <summary>
        /// Public entry point for other threads; it marshals the rebuild onto this window's
        /// dispatcher.
        /// </summary>
        public void InvokeUpdateAnnotationHistory()
        {
            this.Dispatcher.Invoke(new Action(UpdateAnnotationHistory));
        }
        // Update the list of annotations in the annotation window.
        private void UpdateAnnotationHistory()
        {
            // Rebuilds the history list from scratch on each call, one entry per annotation in
            // Operations.Annotation.All, listed in that collection's order.
            lock (lbAnnotationHistory)
            {
                lbAnnotationHistory.Items.Clear();
                for (int i = 0; i < Operations.Annotation.All.Count; i++) lbAnnotationHistory.Items.Add(Operations.Annotation.All[i].Name);
            }
        }

        /// <summary>
        /// This will create all the items needed to go on the context menu
        /// </summary>
        private void SetupContextMenu()
        {
            // First-level menu entries
            FrameOptions = new MenuItem();
            // Builds the panel right-click menu once, shared by every panel. Only the Zoom entries
            // get children and handlers here; the other top-level items start empty and are kept
            // in fields.
            FrameOptions.Header = "Frame Options";
            PanelContextMenu.Items.Add(FrameOptions);

            ZoomMenu = new MenuItem();
            ZoomMenu.Header = "Zoom";
            MenuItem item = new MenuItem();
            item.Header = "200%";
            // Each zoom entry stores its factor as a boxed float in Tag; ZoomOption_Click unboxes
            // it as float, so the tags must stay float. StaysOpenOnClick keeps the menu open, so
            // several zoom steps can be applied in a row.
            item.Tag = 2.0f;
            item.StaysOpenOnClick = true;
            item.Click += ZoomOption_Click;
            ZoomMenu.Items.Add(item);
            item = new MenuItem();
            item.Header = "133%";
            item.Tag = 1.33f;
            item.StaysOpenOnClick = true;
            item.Click += ZoomOption_Click;
            ZoomMenu.Items.Add(item);
            item = new MenuItem();
            item.Header = "110%";
            item.Tag = 1.1f;
            item.StaysOpenOnClick = true;
            item.Click += ZoomOption_Click;
            ZoomMenu.Items.Add(item);
            ZoomMenu.Items.Add(new Separator());

            item = new MenuItem();
            item.Header = "90%";
            item.Tag = 0.9f;
            item.StaysOpenOnClick = true;
            item.Click += ZoomOption_Click;
            ZoomMenu.Items.Add(item);
            item = new MenuItem();
            item.Header = "75%";
            item.Tag = 0.75f;
            item.StaysOpenOnClick = true;
            item.Click += ZoomOption_Click;
            ZoomMenu.Items.Add(item);
            item = new MenuItem();
            item.Header = "50%";
            item.Tag = 0.5f;
            item.StaysOpenOnClick = true;
            item.Click += ZoomOption_Click;
            ZoomMenu.Items.Add(item);
            PanelContextMenu.Items.Add(ZoomMenu);

            ViewportContextMenu = new MenuItem();
            ViewportContextMenu.Header = "Viewport";
            PanelContextMenu.Items.Add(ViewportContextMenu);

            DataBindingContextMenu = new MenuItem();
            DataBindingContextMenu.Header = "Data Binding";
            PanelContextMenu.Items.Add(DataBindingContextMenu);

            SynchronizationContextMenu = new MenuItem();
            SynchronizationContextMenu.Header = "Synchronization";
            PanelContextMenu.Items.Add(SynchronizationContextMenu);

            DataBindingOptions = new MenuItem();
            DataBindingOptions.Header = "Binding Options";
            PanelContextMenu.Items.Add(DataBindingOptions);
            // Clicks on the binding options bubble here and select the clicked panel's binding.
            DataBindingOptions.Click += DataBindingSelector_Click;

            ProductContextMenu = new MenuItem();
            ProductContextMenu.Header = "Product";
            PanelContextMenu.Items.Add(ProductContextMenu);

            FilterContextMenu = new MenuItem();
            FilterContextMenu.Header = "Filter";
            PanelContextMenu.Items.Add(FilterContextMenu);

            PaletteContextMenu = new MenuItem();
            PaletteContextMenu.Header = "Palette";
            PanelContextMenu.Items.Add(PaletteContextMenu);

            ToolsContextMenu = new MenuItem();
            ToolsContextMenu.Header = "Tools";
            PanelContextMenu.Items.Add(ToolsContextMenu);
        }

        private void ZoomOption_Click(object sender, RoutedEventArgs e)
        {
            // Zooms the clicked panel's viewport for its selected dataset type around the panel
            // centre. The amount passed is (z - 1) * -1, so 200% passes -1.0, 110% passes about
            // -0.1 and 50% passes 0.5.
            Rendering.RenderSurface rs = ClickedSurface;
            if (rs != null)
            {
                float z = (float)((sender as MenuItem).Tag);
                Data.DatasetLayerType dct = rs.GetSelectedDatasetType();
                Size size = rs.GetClientSize();
                rs.viewport.Viewports[dct].Zoom(size, new Point(size.Width / 2, size.Height / 2), (z - 1.0f) * -1);
                // All panels are redrawn, not just the clicked one, because every panel shares the
                // same viewport set.
                Rendering.Renderer.RerenderAll();
            }
        }

        /// <summary>
        /// A data binding in the right click menu was selected. Change data bindings for the clicked surface.
        /// </summary>
        private void DataBindingSelector_Click(object sender, RoutedEventArgs e)
        {
            // Makes the clicked panel's binding the selected one; panels with no binding are
            // ignored.
            if (ClickedSurface.dataBinding != null)
                Data.DataManager.SetSelectedDataBinding(ClickedSurface.dataBinding);
        }

        /// <summary>
        ///  Create render surfaces. These are user input, plus Direct3D engine rendering.
        /// </summary>
        /// 
        private void SetupRenderSurfaces()
        {
            // Create the right-click menu for the GeoRenderer:
            SetupContextMenu();

            // GeoRenderer Viewport Set - this creates the set of viewpoints for all datasets shown in the renderer
            GURU2.Rendering.Viewports.ViewportSet vp = new Rendering.Viewports.ViewportSet(
                new System.Windows.Point(App.StartupLongitude, App.StartupLatitude), App.StartupMetersPerPixel);

            // Recall settings from the last time
            if (App.GeneralSettingsVersion >= 2) vp.RecallFrom(App.StartupView);

            // PULSE VIEW - HIDE THE BACKGROUND
            PulseBG.Visibility = System.Windows.Visibility.Hidden;
            // The oscilloscope is a fixed 242 x 125 Direct3D control in the IQ tab's first cell,
            // drawn by a PulseRenderEngine on the shared device.
            GURU2.DirectX.D3DControl pulse = new GURU2.DirectX.D3DControl();
            pulse.RenderEngine = new GURU2.Rendering.PulseRenderEngine(pulse, Rendering.Renderer.device);
            pulse.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            pulse.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            pulse.Width = 242;
            pulse.Height = 125;
            pulse.Margin = new System.Windows.Thickness(0, 0, 0, 0);
            pulse.Visibility = System.Windows.Visibility.Visible;
            Grid.SetColumn(pulse, 0);                           // Column
            Grid.SetColumnSpan(pulse, 1);                       // ColSpan 
            Grid.SetRow(pulse, 0);                              // Row
            Grid.SetRowSpan(pulse, 1);                          // RowSpan
            IQTabGrid.Children.Add(pulse);
            oscilloscope = pulse;

            // The solar plot stretches across 12 columns within the given margins. It is inserted
            // at index 1, so it draws above the grid's first child and below later ones.
            GURU2.DirectX.D3DControl plot = new GURU2.DirectX.D3DControl();
            plot.RenderEngine = new GURU2.Rendering.PlotRenderEngine(plot, Rendering.Renderer.device);
            plot.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            plot.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            plot.Margin = new System.Windows.Thickness(60, 20, 20, 40);
            plot.Visibility = System.Windows.Visibility.Visible;
            Grid.SetColumn(plot, 0);                            // Column
            Grid.SetColumnSpan(plot, 12);                       // ColSpan 
            Grid.SetRow(plot, 0);                               // Row
            Grid.SetRowSpan(plot, 1);                           // RowSpan
            SolarToolGrid.Children.Insert(1,plot);
            solar_plot = plot;

            // These need to be in ZIndex order from [MaxRows * MaxColumns-1] down to 0 for other elements to render above them.
            // Don't ask me why, it is something weird about how .NET is handling them (or maybe Direct3D).
            int size = MaxRows * MaxColumns;
            // Creates all 16 panels up front, even though the layout starts at 2 x 2. Each panel
            // gets mouse, context-menu and touch handlers that all share the same handler methods.
            for (int i = 0; i < size; i++)
            {
                // The render surface control
                GURU2.DirectX.D3DControl createdRS = new GURU2.DirectX.D3DControl();
                createdRS.TabIndex = i;
                createdRS.ContextMenu = PanelContextMenu;
                createdRS.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(RenderSurface_MouseDoubleClick);
                createdRS.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(RenderSurface_MouseDown);
                createdRS.MouseUp += new System.Windows.Input.MouseButtonEventHandler(RenderSurface_MouseUp);
                createdRS.MouseMove += new System.Windows.Input.MouseEventHandler(RenderSurface_MouseMove);
                createdRS.MouseWheel += new System.Windows.Input.MouseWheelEventHandler(RenderSurface_MouseWheel);
                createdRS.MouseEnter += new System.Windows.Input.MouseEventHandler(RenderSurface_MouseEnter);
                createdRS.MouseLeave += new System.Windows.Input.MouseEventHandler(RenderSurface_MouseLeave);
                createdRS.ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(RenderSurface_ContextMenuOpening);
                createdRS.ContextMenuClosing += new System.Windows.Controls.ContextMenuEventHandler(RenderSurface_ContextMenuClosing);
                createdRS.PreviewMouseRightButtonUp += Panel_PreviewMouseUp;
                // Touch: one finger drags (TouchMove), two pinch and pan through manipulations.
                createdRS.IsManipulationEnabled = true;
                createdRS.TouchDown += RenderSurface_TouchDown;
                createdRS.TouchMove += RenderSurface_TouchMove;
                createdRS.TouchUp += RenderSurface_TouchUp;
                createdRS.ManipulationDelta += RenderSurface_ManipulationDelta;
                createdRS.ManipulationInertiaStarting += RenderSurface_ManipulationInertiaStarting;

                // Rectangle control
                Rectangle createdEllipse = new Rectangle();

                // RenderSurface object
                GURU2.Rendering.RenderSurface createdRenderer = new Rendering.RenderSurface(this, createdRS, createdEllipse);
                createdRenderer.viewport = vp;
                createdRenderer.ID = i;
                createdRS.RenderEngine = createdRenderer.render_geo;

                // Each panel is registered both in the Renderer's list, used by RerenderAll, and
                // in this window's RenderSurfaces list.
                Rendering.Renderer.RenderSurfaces.Add(createdRenderer);
                createdRenderer.MouseIndicator = new Ellipse();
                createdRenderer.ToolTip = new Rectangle();
                createdRenderer.ToolTipLabel = new Label();
                createdRenderer.MouseIndicator.ClipToBounds = true;

                Label createdFrameTimeLabel = new Label();
                createdFrameTimeLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                createdFrameTimeLabel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                createdFrameTimeLabel.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                createdFrameTimeLabel.VerticalContentAlignment = System.Windows.VerticalAlignment.Top;
                createdFrameTimeLabel.Width = 200;
                createdFrameTimeLabel.Height = 25;
                createdFrameTimeLabel.Visibility = System.Windows.Visibility.Visible;
                createdFrameTimeLabel.Foreground = System.Windows.Media.Brushes.White;
                // Overlay labels are not hit-test visible, so clicks and moves pass through to the
                // Direct3D control beneath.
                createdFrameTimeLabel.IsHitTestVisible = false;
                createdRenderer.FrameTimeLabel = createdFrameTimeLabel;

                Label createdZoomMeterLabel = new Label();
                createdZoomMeterLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                createdZoomMeterLabel.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                createdZoomMeterLabel.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                createdZoomMeterLabel.VerticalContentAlignment = System.Windows.VerticalAlignment.Top;
                createdZoomMeterLabel.Width = 200;
                createdZoomMeterLabel.Height = 25;
                createdZoomMeterLabel.Visibility = System.Windows.Visibility.Visible;
                createdZoomMeterLabel.Foreground = System.Windows.Media.Brushes.White;
                createdZoomMeterLabel.IsHitTestVisible = false;
                createdRenderer.ScaleLabel = createdZoomMeterLabel;

                // Tag and HostSurface both point back to the RenderSurface, so handlers can get
                // from the clicked control to its panel.
                createdRS.Tag = createdRenderer;
                createdRS.HostSurface = createdRenderer;
                RenderSurfaces.Add(createdRenderer);
            }
        }

        /// <summary>
        /// Sets both touch trackers back to -1 when inertia begins, so the next two-finger gesture
        /// starts fresh instead of scaling or panning against the old distance and midpoint.
        /// </summary>
        private void RenderSurface_ManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e)
        {
            LastTouchDistance = -1;
            LastTouchPositionAverage = new Point(-1, -1);
        }
    }
}
