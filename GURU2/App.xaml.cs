/*
 * The App class keeps process-wide startup settings as public static fields with built-in
 * defaults. It saves them to a gzip-compressed binary file in the configuration folder and reads
 * them back. LoadGeneralSettings reads a leading version number, then reads each later block only
 * if the stored version reaches that block's number, so an older file leaves newer fields at their
 * defaults. WriteGeneralSettings always writes version 24 with every field in the same order.
 * ApplyGeneralSettings pushes font sizes and deployment flags into Renderer and Deployment, and
 * GURU2_Startup turns command-line switches into plotter, unit and dual-Doppler settings.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Windows;
using System.IO;
using System.IO.Compression;
using System.IO.Ports;
using System.CodeDom;
using GURU2.Utilities;
using GURU2.Tools;
using GURU2.Rendering;
using GURU2.Rendering.Viewports;
using GURU2.Operations;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {

        static public int BuildNumber = 50;
        static public string BuildInfo = " (SI 2026)";
        /// <summary>
        /// Starts at 1 and is raised by LoadGeneralSettings to the highest block number it reads,
        /// from 2 up to 24. A version-1 file leaves it at 1. WriteGeneralSettings writes the
        /// literal 24 and does not consult this field.
        /// </summary>
        public static int GeneralSettingsVersion = 1;

        // BASIC STARTUP SETTINGS
        public static float BaseFontScaler = 1.0f;
        /// <summary>
        /// These label sizes, together with BaseFontScaler above, form the version-1 block of the
        /// file and are copied into Renderer by ApplyGeneralSettings.
        /// </summary>
        public static float BasePlaceLabelFontSize = 12.0f;
        public static float BaseLegendFontSize = 12.0f;
        public static float BaseDatasetLabelFontSize = 14.0f;
        public static float BaseScaleLabelFontSize = 14.0f;
        /// <summary>
        /// The startup map centre and scale are also in the version-1 block. At 12500 meters per
        /// pixel, a 1000-pixel-wide panel spans 12,500 km.
        /// </summary>
        public static double StartupLatitude = 40.0;
        public static double StartupLongitude = -100.0;
        public static double StartupMetersPerPixel = 12500.0;
        public static float BaseProductLabelFontSize = 16f;

        /// <summary>
        /// Stays null until a version-2-or-later file is loaded or WriteGeneralSettings snapshots
        /// the first viewport set into it.
        /// </summary>
        public static ViewportSet StartupView = null;
        public static int PanelRows = 2;
        public static int PanelCols = 2;
        /// <summary>
        /// A positive value means a serialized CustomLayout follows this flag in the file. Both
        /// load and write test the flag with "&gt; 0", so the layout is present only in that case.
        /// </summary>
        public static int UseCustomLayout = 0;
        public static RenderSurfaceLayout CustomLayout = null;
        public static int ShowConsole = 0;
        public static int DockChat = 0;
        public static int DockChatFrame = -1;
        public static int ShowCities = 1;
        public static int ShowDistanceScale = 1;
        public static int ALPACAS_UseShortLabels = 0;
        public static int ALPACAS_DownloadDeployment = 1;
        public static int ALPACAS_DownloadAnnotation = 1;
        public static int DockConsole = 0;
        public static int DockConsoleFrame = -1;
        public static int ALPACAS_PositionBreadcrumbs = 0;
        public static int Deployment_ShowRadars = 1;
        public static int Deployment_ShowDualLobes = 1;
        public static int Deployment_ShowMesonets = 1;
        public static int Deployment_ShowNonmesonets = 1;
        public static int Deployment_ShowDeployableMesonet = 1;
        public static int ALPACAS_BlinkTrackingAssets = 1;
        public static int RayQC_Default_DORADE = 0;
        public static int RayQC_Default_Message31 = 0;
        public static int RayQC_Default_SigmetRAW = 0;
        public static int RayQC_Default_UFVolume = 0;
        public static int RayQC_Default_CFRadial = 0;
        public static int RayQC_Default_WDSSIIpkg = 0;
        public static int IQTabsVisible = 0;
        public static int NMEATabVisible = 0;
        /// <summary>
        /// Persisted as an int32 length followed by that many ASCII bytes. An empty string is
        /// stored as length 0 with no bytes.
        /// </summary>
        public static string NMEAHost = "";
        public static int NMEAPort = 3829;
        public static int NMEAGatewayUDP = 1;
        public static int NMEA0183 = 1;
        public static int NMEACorrectionEnable = 0;
        public static double NMEAOverrideHeading = 0.0;
        public static double WindowStartupTop = 0.0;
        public static double WindowStartupLeft = 0.0;
        public static double WindowStartupWidth = 1024.0;
        public static double WindowStartupHeight = 768.0;
        public static float ColorBarWidth = 12f;
        public static int WindowStartupState = 0;
        public static int Loop_FrameInterval = 33;
        public static int Loop_Speed = 300;
        public static int Loop_EndPause = 500;
        public static int Loop_RenderEachStep = 0;
        public static int LSR_PollIAState = 0;
        public static int LSR_ShowTorn = 1;
        public static int LSR_ShowHail = 1;
        public static int LSR_ShowWind = 1;
        public static int LSR_ShowFlood = 1;
        public static int WW_PollIAState = 0;
        public static int WW_ShowTornadoWtch = 1;
        public static int WW_ShowSvrTstmWtch = 1;
        public static int WW_ShowTornadoWarn = 1;
        public static int WW_ShowSvrTstmWarn = 1;
        public static int WW_ShowFlFloodWarn = 1;
        public static int GPSTabVisible = 0;
        public static int GPS_Enable = 0;
        /// <summary>
        /// Stored with the same length-prefixed ASCII scheme as NMEAHost. An empty name writes only
        /// a zero length.
        /// </summary>
        public static string GPS_COMPort = "";
        public static int GPS_BaudRate = 4800;
        public static int GPS_Autoconnect = 0;
        public static int GPS_LogAllMessages = 0;
        public static int GPS_ReportToALPACAS = 0;
        public static int GPS_DisplayModeSingle = 0;
        public static int GPS_DisplayModeTrail = 0;
        public static int GPS_TrailDuration = 3600;
        public static int GPS_TrailInterval = 10;
        public static int Layout_LooperPositionTop = 1;
        public static int Layout_LooperPositionBottom = 0;
        public static int GPS_DisplayModeCurrent = 1;
        public static int OSM_ShowLayer = 1;
        /// <summary>
        /// The default map background colour as separate red, green and blue ints, 25/25/102.
        /// Loaded values are not range-checked here.
        /// </summary>
        public static int Renderer_MapBG_R = 25;
        public static int Renderer_MapBG_G = 25;
        public static int Renderer_MapBG_B = 102;
        public static int Winsond_PollData = 0;
        public static int Winsond_ShowBalloons = 0;
        public static int Winsond_ShowTrails = 0;
        public static int OSM_SamplePanel = -1;
        /// <summary>
        /// Multisample count. Loading accepts only 1, 2, 4 or 8 and replaces anything else with 1.
        /// </summary>
        public static int Renderer_MSAA = 1;
        public static int MaxDatasets_Analysis = 0;
        public static int MaxDatasets_Live = 10;
        public static int MaxDatasets_Perusal = 1;
        public static int OSM_LookupStatusBar = 1;
        public static int OSM_LookupDataFrame = 0;
        public static int GPS_SnapToLocation = 0;
        public static int GPS_SnapToLocationDelay = 10;

        /// <summary>
        /// Fills the static fields from General.cfg if the file exists. Fields whose block is
        /// absent from an older file keep their current values.
        /// </summary>
        public static void LoadGeneralSettings()
        {
            // The folder string is concatenated directly with the file name, so the configured
            // folder value is expected to end with a path separator.
            string CFGFile = ApplicationData.Folders["Configuration"] + @"General.cfg";

            // With no file present, nothing is read and every field keeps its default.
            if (System.IO.File.Exists(CFGFile))
            {
                // Any exception, such as bad gzip data or a truncated stream, ends loading
                // silently. Fields read before the failure keep their new values and later ones
                // keep their defaults, so a half-read file can mix the two.
                try
                {
                    // The whole file is read into memory, decompressed into a second memory
                    // stream, and that stream is rewound to 0. Without the rewind the BinaryReader
                    // would start at the end and fail on the first read.
                    MemoryStream fs = new MemoryStream(System.IO.File.ReadAllBytes(CFGFile));
                    GZipStream cs = new GZipStream(fs, CompressionMode.Decompress);
                    MemoryStream ms = new MemoryStream();
                    cs.CopyTo(ms);
                    cs.Close();
                    ms.Position = 0;
                    System.IO.BinaryReader sr = new System.IO.BinaryReader(ms);

                    // Blocks are cumulative. For example, version 9 reads blocks 1 through 9 in
                    // order, and each block's reads must match the order WriteGeneralSettings
                    // writes them.
                    int Version = sr.ReadInt32();
                    // A version of 0 or below reads nothing further, leaving all defaults.
                    if (Version >= 1)
                    {
                        BaseFontScaler = sr.ReadSingle();
                        BasePlaceLabelFontSize = sr.ReadSingle();
                        BaseLegendFontSize = sr.ReadSingle();
                        BaseDatasetLabelFontSize = sr.ReadSingle();
                        BaseScaleLabelFontSize = sr.ReadSingle();
                        StartupLatitude = sr.ReadDouble();
                        StartupLongitude = sr.ReadDouble();
                        StartupMetersPerPixel = sr.ReadDouble();
                        BaseProductLabelFontSize = sr.ReadSingle();
                    }

                    // Version 2 adds the saved viewport set, read by ViewportSet's stream
                    // constructor. That constructor must consume exactly what ViewportSet.ToStream
                    // writes, or every later field is misread.
                    if (Version >= 2)
                    {
                        GeneralSettingsVersion = 2;

                        StartupView = new ViewportSet(sr);
                        
                        PanelRows = sr.ReadInt32();
                        PanelCols = sr.ReadInt32();

                        UseCustomLayout = sr.ReadInt32();
                        // The layout bytes are present only when the flag just read is positive.
                        // This mirrors the condition used when writing.
                        if (UseCustomLayout > 0)
                            CustomLayout = new RenderSurfaceLayout(sr);

                        ShowConsole = sr.ReadInt32();

                        DockChat = sr.ReadInt32();
                        DockChatFrame = sr.ReadInt32();
                    }

                    // Versions 3 through 7 each append a fixed run of int32 flags in the same
                    // order the writer emits them.
                    if (Version >= 3)
                    {
                        GeneralSettingsVersion = 3;

                        ShowCities = sr.ReadInt32();
                        ShowDistanceScale = sr.ReadInt32();
                        ALPACAS_UseShortLabels = sr.ReadInt32();
                        ALPACAS_DownloadDeployment = sr.ReadInt32();
                        ALPACAS_DownloadAnnotation = sr.ReadInt32();
                    }

                    if (Version >= 4)
                    {
                        GeneralSettingsVersion = 4;

                        DockConsole = sr.ReadInt32();
                        DockConsoleFrame = sr.ReadInt32();
                        ALPACAS_PositionBreadcrumbs = sr.ReadInt32();
                    }

                    if (Version >= 5)
                    {
                        GeneralSettingsVersion = 5;

                        Deployment_ShowRadars = sr.ReadInt32();
                        Deployment_ShowDualLobes = sr.ReadInt32();
                        Deployment_ShowMesonets = sr.ReadInt32();
                        Deployment_ShowNonmesonets = sr.ReadInt32();
                        Deployment_ShowDeployableMesonet = sr.ReadInt32();
                    }

                    if (Version >= 6)
                    {
                        GeneralSettingsVersion = 6;

                        ALPACAS_BlinkTrackingAssets = sr.ReadInt32();
                    }

                    if (Version >= 7)
                    {
                        GeneralSettingsVersion = 7;

                        RayQC_Default_DORADE = sr.ReadInt32();
                        RayQC_Default_Message31 = sr.ReadInt32();
                        RayQC_Default_SigmetRAW = sr.ReadInt32();
                        RayQC_Default_UFVolume = sr.ReadInt32();
                        RayQC_Default_CFRadial = sr.ReadInt32();
                        RayQC_Default_WDSSIIpkg = sr.ReadInt32();

                        IQTabsVisible = sr.ReadInt32();
                    }

                    // NMEA 
                    if (Version >= 8)
                    {
                        GeneralSettingsVersion = 8;

                        NMEATabVisible = sr.ReadInt32();
                        int NMEAHostNameLen = sr.ReadInt32();
                        // A length of zero or below yields an empty host. Otherwise exactly that
                        // many bytes are consumed and decoded as ASCII.
                        NMEAHost = (NMEAHostNameLen > 0) ? System.Text.Encoding.ASCII.GetString(sr.ReadBytes(NMEAHostNameLen)) : "";
                        NMEAPort = sr.ReadInt32();
                        NMEAGatewayUDP = sr.ReadInt32();
                        NMEA0183 = sr.ReadInt32();
                    }

                    if (Version >= 9)
                    {
                        GeneralSettingsVersion = 9;

                        NMEACorrectionEnable = sr.ReadInt32();
                        NMEAOverrideHeading = sr.ReadDouble();
                    }

                    // Version 10 stores the main window position and size as four doubles: top,
                    // left, width, height.
                    if (Version >= 10)
                    {
                        GeneralSettingsVersion = 10;

                        WindowStartupTop = sr.ReadDouble();
                        WindowStartupLeft = sr.ReadDouble();
                        WindowStartupWidth = sr.ReadDouble();
                        WindowStartupHeight = sr.ReadDouble();
                    }

                    if (Version >= 11)
                    {
                        GeneralSettingsVersion = 11;

                        ColorBarWidth = sr.ReadSingle();
                    }

                    if (Version >= 12)
                    {
                        GeneralSettingsVersion = 12;

                        WindowStartupState = sr.ReadInt32();
                    }

                    if (Version >= 13)
                    {
                        GeneralSettingsVersion = 13;

                        Loop_FrameInterval = sr.ReadInt32();
                        Loop_Speed = sr.ReadInt32();
                        Loop_EndPause = sr.ReadInt32();
                        Loop_RenderEachStep = sr.ReadInt32();
                    }

                    // Version 14 adds eleven int32 values: five for LSR options and six for watch
                    // and warning options.
                    if (Version >= 14)
                    {
                        GeneralSettingsVersion = 14;

                        LSR_PollIAState = sr.ReadInt32();
                        LSR_ShowTorn = sr.ReadInt32();
                        LSR_ShowHail = sr.ReadInt32();
                        LSR_ShowWind = sr.ReadInt32();
                        LSR_ShowFlood = sr.ReadInt32();

                        WW_PollIAState = sr.ReadInt32();
                        WW_ShowTornadoWtch = sr.ReadInt32();
                        WW_ShowSvrTstmWtch = sr.ReadInt32();
                        WW_ShowTornadoWarn = sr.ReadInt32();
                        WW_ShowSvrTstmWarn = sr.ReadInt32();
                        WW_ShowFlFloodWarn = sr.ReadInt32();
                    }

                    if (Version >= 15)
                    {
                        GeneralSettingsVersion = 15;

                        GPSTabVisible = sr.ReadInt32();
                    }

                    // Version 16 adds the serial GPS settings and trail options.
                    if (Version >= 16)
                    {
                        GeneralSettingsVersion = 16;

                        GPS_Enable = sr.ReadInt32();
                        int COMPortNameLen = sr.ReadInt32();
                        // Unlike NMEAHost, a zero or negative length leaves GPS_COMPort unchanged
                        // rather than resetting it to empty.
                        if (COMPortNameLen > 0)
                            GPS_COMPort = System.Text.Encoding.ASCII.GetString(sr.ReadBytes(COMPortNameLen));
                        GPS_BaudRate = sr.ReadInt32();
                        GPS_Autoconnect = sr.ReadInt32();
                        GPS_LogAllMessages = sr.ReadInt32();
                        GPS_ReportToALPACAS = sr.ReadInt32();
                       
                        GPS_DisplayModeSingle = sr.ReadInt32();
                        GPS_DisplayModeTrail = sr.ReadInt32();

                        GPS_TrailDuration = sr.ReadInt32();
                        GPS_TrailInterval = sr.ReadInt32();
                    }

                    if (Version >= 17)
                    {
                        GeneralSettingsVersion = 17;

                        Layout_LooperPositionTop = sr.ReadInt32();
                        Layout_LooperPositionBottom = sr.ReadInt32();
                    }

                    if (Version >= 18)
                    {
                        GeneralSettingsVersion = 18;

                        GPS_DisplayModeCurrent = sr.ReadInt32();
                    }

                    if (Version >= 19)
                    {
                        GeneralSettingsVersion = 19;

                        OSM_ShowLayer = sr.ReadInt32();
                        Renderer_MapBG_R = sr.ReadInt32();
                        Renderer_MapBG_G = sr.ReadInt32();
                        Renderer_MapBG_B = sr.ReadInt32();

                        Winsond_PollData = sr.ReadInt32();
                        Winsond_ShowBalloons = sr.ReadInt32();
                        Winsond_ShowTrails = sr.ReadInt32();
                    }

                    if (Version >= 20)
                    {
                        GeneralSettingsVersion = 20;

                        OSM_SamplePanel = sr.ReadInt32();
                    }

                    if (Version >= 21)
                    {
                        GeneralSettingsVersion = 21;

                        Renderer_MSAA = sr.ReadInt32();
                        // For example, a stored 16 or 0 is replaced by 1, while 4 is kept.
                        if ((Renderer_MSAA != 1) &&
                            (Renderer_MSAA != 2) &&
                            (Renderer_MSAA != 4) &&
                            (Renderer_MSAA != 8))
                            Renderer_MSAA = 1;
                    }

                    if (Version >= 22)
                    {
                        GeneralSettingsVersion = 22;

                        MaxDatasets_Analysis = sr.ReadInt32();
                        MaxDatasets_Live = sr.ReadInt32();
                        MaxDatasets_Perusal = sr.ReadInt32();
                    }

                    if (Version >= 23)
                    {
                        GeneralSettingsVersion = 23;

                        OSM_LookupStatusBar = sr.ReadInt32();
                        OSM_LookupDataFrame = sr.ReadInt32();
                    }

                    // Version 24 is the last block read and matches the version number
                    // WriteGeneralSettings writes. A new setting needs a new block here and a
                    // matching write appended at the end.
                    if (Version >= 24)
                    {
                        GeneralSettingsVersion = 24;

                        GPS_SnapToLocation = sr.ReadInt32();
                        GPS_SnapToLocationDelay = sr.ReadInt32();
                    }
                }
                catch
                { } // just ignore corrupt config files
            }
        }

        /// <summary>
        /// Copies the loaded font sizes into Renderer and turns the deployment int flags into
        /// bools. It should run after LoadGeneralSettings for the file's values to take effect.
        /// </summary>
        public static void ApplyGeneralSettings()
        {
            Renderer.BaseFontScaler = BaseFontScaler;
            Renderer.BasePlaceLabelFontSize = BasePlaceLabelFontSize;
            Renderer.BaseLegendFontSize = BaseLegendFontSize;
            Renderer.BaseDatasetLabelFontSize = BaseDatasetLabelFontSize;
            Renderer.BaseScaleLabelFontSize = BaseScaleLabelFontSize;
            Renderer.BaseProductLabelFontSize = BaseProductLabelFontSize;

            // Any value above zero means true. Zero or a negative value turns the layer off.
            Deployment.RenderRadars = Deployment_ShowRadars > 0;
            Deployment.RenderDuals = Deployment_ShowDualLobes > 0;
            Deployment.RenderMesonetVehicles = Deployment_ShowMesonets > 0;
            Deployment.RenderNonmesonetVehicles = Deployment_ShowNonmesonets > 0;
            Deployment.RenderDeployableMesonet = Deployment_ShowDeployableMesonet > 0;
        }

        // WRITE SETTINGS
        private static object SaveLock = new object();

        /// <summary>
        /// Serializes every setting to General.cfg as version 24, replacing the previous file.
        /// </summary>
        public static void WriteGeneralSettings()
        {
            string CFGFile = ApplicationData.Folders["Configuration"] + @"General.cfg";

            // The lock keeps two concurrent callers from writing the same file at once and
            // interleaving their output.
            lock (SaveLock)
            {
                try
                {
                    // Before writing, StartupView is replaced by a clone of the first viewport
                    // set, so the current view becomes the saved startup view. With no sets, the
                    // previous StartupView is kept.
                    if (ViewportSet.AllSets.Count > 0)
                        StartupView = ViewportSet.AllSets[0].Clone(true);
                    
                    // FileMode.Create truncates any existing file. The BinaryWriter writes through
                    // the compressor straight to disk.
                    GZipStream ws = new GZipStream(new FileStream(CFGFile, FileMode.Create), CompressionLevel.Optimal);
                    System.IO.BinaryWriter sw = new System.IO.BinaryWriter(ws);

                    // This number tells LoadGeneralSettings which blocks follow. It must equal the
                    // highest block the loader knows, and the field order below must match the
                    // loader's reads exactly.
                    sw.Write(24); // version

                    sw.Write(BaseFontScaler);
                    sw.Write(BasePlaceLabelFontSize);
                    sw.Write(BaseLegendFontSize);
                    sw.Write(BaseDatasetLabelFontSize);
                    sw.Write(BaseScaleLabelFontSize);
                    sw.Write(StartupLatitude);
                    sw.Write(StartupLongitude);
                    sw.Write(StartupMetersPerPixel);
                    sw.Write(BaseProductLabelFontSize);

                    // Paired with the ViewportSet(BinaryReader) constructor used when loading
                    // version 2.
                    StartupView.ToStream(sw);

                    sw.Write(PanelRows); // 1 -> 2 
                    sw.Write(PanelCols);

                    sw.Write(UseCustomLayout); // 1 => 2 
                    if (UseCustomLayout > 0)
                        CustomLayout.ToStream(sw);

                    sw.Write(ShowConsole);

                    sw.Write(DockChat); // (0) bool whether to dock chat
                    sw.Write(DockChatFrame); // (-1) frame index to dock into

                    sw.Write(ShowCities);
                    sw.Write(ShowDistanceScale);
                    sw.Write(ALPACAS_UseShortLabels);
                    sw.Write(ALPACAS_DownloadDeployment);
                    sw.Write(ALPACAS_DownloadAnnotation);

                    sw.Write(DockConsole);
                    sw.Write(DockConsoleFrame);
                    sw.Write(ALPACAS_PositionBreadcrumbs);

                    sw.Write(Deployment_ShowRadars);
                    sw.Write(Deployment_ShowDualLobes);
                    sw.Write(Deployment_ShowMesonets);
                    sw.Write(Deployment_ShowNonmesonets);
                    sw.Write(Deployment_ShowDeployableMesonet);

                    sw.Write(ALPACAS_BlinkTrackingAssets);

                    sw.Write(RayQC_Default_DORADE);
                    sw.Write(RayQC_Default_Message31);
                    sw.Write(RayQC_Default_SigmetRAW);
                    sw.Write(RayQC_Default_UFVolume);
                    sw.Write(RayQC_Default_CFRadial);
                    sw.Write(RayQC_Default_WDSSIIpkg);

                    sw.Write(IQTabsVisible);

                    sw.Write(NMEATabVisible);
                    // The prefix is the character count. ASCII encoding yields one byte per
                    // character, so the loader's byte count matches, and characters outside ASCII
                    // are written as '?'.
                    sw.Write(NMEAHost.Length);
                    if (NMEAHost.Length > 0)
                        sw.Write(System.Text.Encoding.ASCII.GetBytes(NMEAHost));
                    sw.Write(NMEAPort);
                    sw.Write(NMEAGatewayUDP);
                    sw.Write(NMEA0183);

                    sw.Write(NMEACorrectionEnable);
                    sw.Write(NMEAOverrideHeading);

                    sw.Write(WindowStartupTop);
                    sw.Write(WindowStartupLeft);
                    sw.Write(WindowStartupWidth);
                    sw.Write(WindowStartupHeight);

                    sw.Write(ColorBarWidth);

                    sw.Write(WindowStartupState);

                    sw.Write(Loop_FrameInterval);
                    sw.Write(Loop_Speed);
                    sw.Write(Loop_EndPause);
                    sw.Write(Loop_RenderEachStep);

                    sw.Write(LSR_PollIAState);
                    sw.Write(LSR_ShowTorn);
                    sw.Write(LSR_ShowHail);
                    sw.Write(LSR_ShowWind);
                    sw.Write(LSR_ShowFlood);

                    sw.Write(WW_PollIAState);
                    sw.Write(WW_ShowTornadoWtch);
                    sw.Write(WW_ShowSvrTstmWtch);
                    sw.Write(WW_ShowTornadoWarn);
                    sw.Write(WW_ShowSvrTstmWarn);
                    sw.Write(WW_ShowFlFloodWarn);

                    sw.Write(GPSTabVisible);

                    sw.Write(GPS_Enable);
                    // Same length-prefix scheme as NMEAHost. The loader reads these bytes only
                    // when the stored length is positive.
                    sw.Write(GPS_COMPort.Length);
                    if (GPS_COMPort.Length > 0)
                        sw.Write(System.Text.Encoding.ASCII.GetBytes(GPS_COMPort));
                    sw.Write(GPS_BaudRate);
                    sw.Write(GPS_Autoconnect);
                    sw.Write(GPS_LogAllMessages);
                    sw.Write(GPS_ReportToALPACAS);
                    sw.Write(GPS_DisplayModeSingle);
                    sw.Write(GPS_DisplayModeTrail);
                    sw.Write(GPS_TrailDuration);
                    sw.Write(GPS_TrailInterval);

                    sw.Write(Layout_LooperPositionTop);
                    sw.Write(Layout_LooperPositionBottom);

                    sw.Write(GPS_DisplayModeCurrent);

                    sw.Write(OSM_ShowLayer);
                    sw.Write(Renderer_MapBG_R);
                    sw.Write(Renderer_MapBG_G);
                    sw.Write(Renderer_MapBG_B);

                    sw.Write(Winsond_PollData);
                    sw.Write(Winsond_ShowBalloons);
                    sw.Write(Winsond_ShowTrails);

                    sw.Write(OSM_SamplePanel);

                    // Written as is. The 1/2/4/8 check happens only on load.
                    sw.Write(Renderer_MSAA);

                    sw.Write(MaxDatasets_Analysis);
                    sw.Write(MaxDatasets_Live);
                    sw.Write(MaxDatasets_Perusal);

                    sw.Write(OSM_LookupStatusBar);
                    sw.Write(OSM_LookupDataFrame);

                    sw.Write(GPS_SnapToLocation);
                    sw.Write(GPS_SnapToLocationDelay);

                    // Closing the gzip stream flushes the remaining compressed data and trailer
                    // and closes the FileStream beneath it. Without it the file would be
                    // incomplete and fail to load.
                    ws.Close();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Holds the raw command-line arguments for the rest of the program once startup has run.
        /// </summary>
        public static string[] Args = null;

        /// <summary>
        /// Handles the Startup event by scanning the arguments for known switches. Unknown
        /// arguments are ignored.
        /// </summary>
        private void GURU2_Startup(object sender, StartupEventArgs e)
        {
            Args = e.Args;

            // Values that follow a switch are also checked as switches on later iterations, but
            // they match a case only if they equal a switch name.
            for (int i = 0; i < Args.Length; i++)
            {
                switch (Args[i])
                {
                    case "-plot":

                        // -plot expects three following arguments: data source, sensor and host.
                        // If any is missing, the index error turns plotter mode back off, but
                        // values already read stay set. For example, "-plot a b" sets the source
                        // and sensor yet leaves PlotterMode false.
                        PlotterMode = true;

                        try { PlotterDataSource = Args[i + 1]; }
                        catch { PlotterMode = false; }

                        try { PlotterSensor = Args[i + 2]; }
                        catch { PlotterMode = false; }

                        try { PlotterHost = Args[i + 3]; }
                        catch { PlotterMode = false; }

                        break;
                    case "-aviate":

                        // -aviate takes no value and switches viewports to imperial units.
                        Viewport.UseImperialUnits = true;
                        
                        break;
                    case "-dual":

                        // -dual resets the angle to 30, then tries to parse the next argument as a
                        // double and clamps the result to 3..90. For example, "-dual 120" gives
                        // 90, "-dual 1" gives 3, and "-dual x" or a missing value leaves 30.
                        DualDoppler_BeamCrossingAngle = 30;

                        try { DualDoppler_BeamCrossingAngle = Convert.ToDouble(Args[i + 1]); }
                        catch { }

                        if (DualDoppler_BeamCrossingAngle < 3)
                            DualDoppler_BeamCrossingAngle = 3;
                        else if (DualDoppler_BeamCrossingAngle > 90)
                            DualDoppler_BeamCrossingAngle = 90;

                        break;
                }
            }
        }

        public static int ALPACAS_BlinkState = 0;

        /// <summary>
        /// These runtime values are not part of General.cfg and start from these defaults on every
        /// launch.
        /// </summary>
        public static bool NMEAIgnore = false;
        public static GeoreferenceType NMEAGeoreference = GeoreferenceType.Manual;

        public static bool RenderLabels = true;

        /// <summary>
        /// Created when the type is initialised. No port name or baud rate is applied to it here.
        /// </summary>
        public static SerialPort GPSPort = new SerialPort();

        /// <summary>
        /// Set only by the -plot switch in GURU2_Startup.
        /// </summary>
        public static bool PlotterMode = false;
        public static string PlotterDataSource = null;
        public static string PlotterSensor = null;
        public static string PlotterHost = null;

        // DUAL DOPPLER
        public static double DualDoppler_BeamCrossingAngle = 30;

        /// <summary>
        /// Ignore actual local deployment/remove for client-side testing
        /// </summary>
        public static int ALPACAS_IgnoreElementDeploy = 0;
        /// <summary>
        /// These ALPACAS flags are not saved to or loaded from General.cfg, so they keep these
        /// defaults unless other code changes them.
        /// </summary>
        public static int ALPACAS_IgnoreRadarRemove = 0;
        public static int ALPACAS_IgnorePodRemove = 0;
        public static int ALPACAS_IgnoreMesonetRemove = 0;
        public static int ALPACAS_IgnoreNonmesonetRemove = 0;

        public static int ALPACAS_AllowDuplicateNames = 0;

        public static int ALPACAS_ForceAddNoUpdate = 0;
    }
}
