using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.GIS.UI;
using CalviNor.Shared.Domain;
using CalviNor.Studio.API;
using ComponentFactory.Krypton.Toolkit;
using GeoAPI.Geometries;
using PT.FrameworkIntegration.UI.Forms;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Forms;
using SharpMap.Layers;
using WeifenLuo.WinFormsUI.Docking;

// Named in a using directive only (the tool window is reached as MOHID.Studio.UI.Tools.GenericMapToolWindow).
namespace CalviNor.GIS.UI.Forms { internal static class Namespace { } }

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// A tool window docked beside the map: it works on the layer manager and map control of the main window. The
    /// tool in use gets the map's clicks through MapBox_GeometryDefined / MapBox_MapQueried and the end of geometry
    /// editions through MapControl_GeometryEditionConcluded; geoTempLayer is a temporary geometry layer the tool
    /// may put on the map. A long task shows its progress in progressBarForTools (StartProgress ... EndProgress)
    /// and can be cancelled through cts.
    /// </summary>
    public class GenericMapToolWindow : GenericDockableToolWindow
    {
        protected KryptonPanel kryptonPanelToolDescription;
        protected KryptonSplitContainer kryptonSplitContainerBasePanel;
        protected ProgressBar progressBarForTools;

        protected MapBox.Tools previousTool;
        protected PresistableLayer geoTempLayer;
        protected readonly CultureInfo cultureInfoUS = new CultureInfo("en-US");
        protected bool runningBackgroundTask;
        protected CancellationTokenSource cts = new CancellationTokenSource();
        protected Progress<Tuple<int, string>> progressIndicator;
        private static GenericMapToolWindow toolInUse;

        public GenericMapToolWindow()
        {
            kryptonPanelToolDescription = new KryptonPanel { Dock = DockStyle.Top, Height = 40 };
            // The tools lay their groups out on Panel1 alone; it scrolls where the dock is shorter than the groups.
            kryptonSplitContainerBasePanel = new KryptonSplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, Panel2Collapsed = true };
            kryptonSplitContainerBasePanel.Panel1.AutoScroll = true;
            progressBarForTools = new ProgressBar { Dock = DockStyle.Bottom, Visible = false };
            kryptonPanelMain.Controls.Add(kryptonSplitContainerBasePanel);
            kryptonPanelMain.Controls.Add(kryptonPanelToolDescription);
            kryptonPanelMain.Controls.Add(progressBarForTools);
            progressIndicator = new Progress<Tuple<int, string>>();
            geoTempLayer = new PresistableLayer(PresistableLayer.LayerTypes.Geometry,
                new VectorLayer("Temporary Layer", new NamedGeometryProvider(new NamedGeometryCollection())), StyleFactory.GetDefaultSymbolStyle()) { TemporaryLayer = true };
            FormClosing += (s, e) => GenericMapToolWindow_FormClosing(s, e);
        }

        public LayerManager LayerManager { get; set; }
        public MapControl MapControl { get; set; }
        public StyleManager StyleManager { get; set; }
        public IExplorerWindowAPI ExplorerWindow { get; set; }
        public DockPanel DockPanelMain { get; set; }

        public MapBox MapBox
        {
            get { return MapControl.mapBox; }
        }

        /// <summary>
        /// Opens a tool window docked to the left of the map, unless its ValidateWindow finds that the map lacks what
        /// the tool needs: then the message is shown and the window is disposed.
        /// </summary>
        public static void ShowToolWindow(GenericMapToolWindow dlg, LayerManager layerManager, MapControl mapControl, DockPanel dockPanel, IExplorerWindowAPI explorerWindow)
        {
            dlg.LayerManager = layerManager;
            dlg.MapControl = mapControl;
            dlg.DockPanelMain = dockPanel;
            dlg.ExplorerWindow = explorerWindow;
            dlg.StyleManager = new StyleManager();
            dlg.geoTempLayer.ProjectionInfoString = layerManager.GetProjInfoForNewLayers();

            string error = dlg.ValidateWindow();
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error, dlg.TabText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                dlg.Dispose();
                return;
            }

            dlg.previousTool = mapControl.mapBox.ActiveTool;
            // The map's picks go to the tool in use: the one shown, whose tab is chosen or that is clicked in last.
            dlg.VisibleChanged += (s, e) => { if (dlg.Visible) dlg.TakeMapPicks(); };
            dlg.Enter += (s, e) => dlg.TakeMapPicks();
            dlg.Show(dockPanel, DockState.DockLeft);
        }

        /// <summary>Gives the map's clicks and geometry editions to this tool window alone, from the one in use before.</summary>
        private void TakeMapPicks()
        {
            if (toolInUse == this) return;
            if (toolInUse != null) toolInUse.ReleaseMapPicks();
            toolInUse = this;
            MapBox.GeometryDefined += MapBox_GeometryDefined;
            MapBox.MapQueried += MapBox_MapQueried;
            MapControl.GeometryEditionConcluded += MapControl_GeometryEditionConcluded;
        }

        private void ReleaseMapPicks()
        {
            MapBox.GeometryDefined -= MapBox_GeometryDefined;
            MapBox.MapQueried -= MapBox_MapQueried;
            MapControl.GeometryEditionConcluded -= MapControl_GeometryEditionConcluded;
            if (toolInUse == this) toolInUse = null;
        }

        /// <summary>
        /// Empty when the tool can work on the current map, else the message telling what is missing.
        /// </summary>
        public virtual string ValidateWindow()
        {
            return "";
        }

        protected virtual void MapBox_GeometryDefined(IGeometry geometry) { }

        protected virtual void MapBox_MapQueried(FeatureDataTable data) { }

        protected virtual void MapControl_GeometryEditionConcluded(object o, GeometryEditionConcludedEventArgs eventArgs) { }

        /// <summary>
        /// Cancels a running task, detaches the map events and gives the map back the tool it had.
        /// </summary>
        protected virtual void GenericMapToolWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            cts.Cancel();
            if (MapControl == null) return;
            ReleaseMapPicks();
            MapBox.ActiveTool = previousTool;
        }

        protected void StartProgress(int maximum)
        {
            runningBackgroundTask = true;
            cts = new CancellationTokenSource();
            progressBarForTools.Style = ProgressBarStyle.Continuous;
            progressBarForTools.Maximum = maximum;
            progressBarForTools.Value = 0;
            progressBarForTools.Visible = true;
        }

        protected void StartProgressWithoutMax()
        {
            StartProgress(100);
            progressBarForTools.Style = ProgressBarStyle.Marquee;
        }

        protected void ReportProgressUpdate(Tuple<int, string> value)
        {
            progressBarForTools.Value = Math.Max(0, Math.Min(value.Item1, progressBarForTools.Maximum));
        }

        protected void EndProgress()
        {
            runningBackgroundTask = false;
            progressBarForTools.Visible = false;
            progressBarForTools.Value = 0;
        }
    }
}
