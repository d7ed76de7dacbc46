using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.RiskManagement.Business;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using CalviNor.RiskManagement.UI.Properties;
using CalviNor.Utils;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;
using WeifenLuo.WinFormsUI.Docking;

namespace CalviNor.RiskManagement.UI
{
    /// <summary>
    /// A studio tool of the risk management (page "Risk Management", panel "Administration");
    /// GenericMainForm.LoadToolPlugins finds each one through MEF. It opens its dialog.
    /// </summary>
    public abstract class RiskManagementTool : DialogPlugInTool
    {
        protected RiskManagementTool(string toolName, string toolDescription, Image icon, Func<Form> createDialog)
            : base(Resources.RiskManagementModule_InitializeModule_Risk_Management, Resources.RiskManagementModule_InitializeModule_Administration.Trim(),
                   toolName, toolDescription, icon, createDialog) { }

        /// <summary>
        /// The detail dialog of a new object, in a session scope of its own: the object is saved when the dialog
        /// closes with OK, and the scope is closed with the dialog.
        /// </summary>
        protected static Func<Form> AddDialog<T>(Func<ISessionScope, T> createObject, Func<ISessionScope, T, Form> createDialog)
        {
            return InOwnScope(scope =>
            {
                T domainObject = createObject(scope);
                Form dialog = createDialog(scope, domainObject);
                dialog.FormClosed += (s, e) =>
                {
                    if (dialog.DialogResult == DialogResult.OK)
                        scope.SaveOrUpdate(domainObject);
                };
                return dialog;
            });
        }

        /// <summary>The list of the stored objects, in a session scope of its own, whose Edit opens the object's detail dialog.</summary>
        protected static Func<Form> ListDialog<T>(Func<IRiskManagementDAL, IList<T>> all, Func<ISessionScope, T, Form> createDialog) where T : class
        {
            return InOwnScope(scope => new DlgObjectList<T>(scope, all(new RiskManagementDAL(scope)), x => createDialog(scope, x)));
        }
    }

    [Export(typeof(IPlugInTool))]
    public class AreaAtRiskAddTool : RiskManagementTool
    {
        public AreaAtRiskAddTool()
            : base("Area at Risk", "Adds an area at risk: a geographic area and the risk type evaluated on it.", Resources.Add,
                   AddDialog(scope => new AreaAtRisk(new RiskManagementDAL(scope).RiskType.GetByType(RiskType.RiskTypes.FloodRisk)), (scope, area) => new DlgAreaAtRiskAddOrEdit(scope, area))) { }
    }

    [Export(typeof(IPlugInTool))]
    public class RiskInfoAddTool : RiskManagementTool
    {
        public RiskInfoAddTool()
            : base("Risk Information", "Adds a notification rule: who is told when an area reaches a risk level.", Resources.Add,
                   AddDialog(scope => new RiskInformation(), (scope, info) => new DlgRiskInfoAddOrEdit(scope, info, RiskType.RiskTypes.FloodRisk))) { }
    }

    [Export(typeof(IPlugInTool))]
    public class PersonGroupAddTool : RiskManagementTool
    {
        public PersonGroupAddTool()
            : base("Group", "Adds a group of persons to notify.", Resources.Add,
                   AddDialog(scope => new PersonGroup(), (scope, group) => new DlgPersonGroupAddOrEdit(scope, group))) { }
    }

    [Export(typeof(IPlugInTool))]
    public class AreasAtRiskTool : RiskManagementTool
    {
        public AreasAtRiskTool()
            : base("Areas at Risk", "Lists the areas at risk; Edit opens an area.", Resources.Edit,
                   ListDialog(dal => dal.AreaAtRisk.GetAll(), (scope, area) => new DlgAreaAtRiskAddOrEdit(scope, area))) { }
    }

    [Export(typeof(IPlugInTool))]
    public class NotificationRulesTool : RiskManagementTool
    {
        public NotificationRulesTool()
            : base("Notification Rules", "Lists the notification rules; Edit opens a rule.", Resources.Edit,
                   ListDialog(dal => dal.RiskInformation.GetAll(), (scope, info) => new DlgRiskInfoAddOrEdit(scope, info, info.RiskType))) { }
    }

    [Export(typeof(IPlugInTool))]
    public class PersonGroupsTool : RiskManagementTool
    {
        public PersonGroupsTool()
            : base("Groups", "Lists the groups of persons to notify; Edit opens a group.", Resources.Edit,
                   ListDialog(dal => dal.PersonGroup.GetAll(), (scope, group) => new DlgPersonGroupAddOrEdit(scope, group))) { }
    }

    [Export(typeof(IPlugInTool))]
    public class ConfigurationsTool : RiskManagementTool
    {
        /// <summary>The Close button saves the settings.</summary>
        public ConfigurationsTool()
            : base("Configurations", "Edits the settings of the risk management.", Resources.PropertiesMulti, () => new DlgConfigurations { ShowBtnCloseAsOkBtn = true }) { }
    }

    /// <summary>
    /// Loads the district and county maps from the shapefiles chosen (the Name of each feature names the area), after
    /// the user agrees.
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class LoadMapsTool : RiskManagementTool
    {
        public LoadMapsTool()
            : base("Load Maps", "Loads the district and county areas from shapefiles.", Resources.Folder, null) { }

        public override void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            if (MessageBox.Show(mainWindow, Resources.DlgConfigMap_kryptonLoadShapeButton_Click_Deseja_inserir_os_mapas_dos_distritos_e_concelhos_,
                    Resources.DlgConfigMap_kryptonLoadShapeButton_Click_Inserção_de_mapas, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            bool loaded = true;
            foreach (var type in new[] { GeoReferenceBase.GeoReferenceBaseTypes.DistrictLimits, GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits })
                using (var dlg = new OpenFileDialog { Title = GeoReferenceBase.GetTypeDescription(type), Filter = "Shapefile (*.shp)|*.shp" })
                    if (dlg.ShowDialog(mainWindow) == DialogResult.OK)
                        loaded &= RiskManagementDeploy.LoadAreasFromShapeFile(dlg.FileName, type);
            RiskManagementDeploy.CorrectLoadedAreasFromShapeFile();
            if (loaded)
                MessageBoxHandler.ShowInfoMessage(Resources.DlgConfigMap_kryptonLoadShapeButton_Click_Os_mapas_foram_introduzidos_com_sucesso_, Resources.DlgConfigMap_kryptonLoadShapeButton_Click_Tarefa_concluída_com_êxito);
            else
                MessageBoxHandler.ShowErrorMessage(Resources.DlgConfigMap_kryptonLoadShapeButton_Click_2, Resources.DlgConfigMap_kryptonLoadShapeButton_Click_3);
        }
    }

    /// <summary>Imports the outdoors of Outdoors.txt in the map data folder (PathToMapData of the settings).</summary>
    [Export(typeof(IPlugInTool))]
    public class LoadOutdoorsTool : RiskManagementTool
    {
        public LoadOutdoorsTool()
            : base("Load Outdoors", "Imports the outdoors of Outdoors.txt in the map data folder.", Resources.Folder, null) { }

        public override void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            RiskManagementDeploy.LoadOutdoorsFromFile();
        }
    }

    /// <summary>
    /// The flood risk dashboard: a window beside the map with a gauge per area at risk, showing the level that the
    /// area's logical tests give now, and the dialog that adds the areas; the gauges shown are kept in a layout file.
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class FloodRiskLevelTool : RiskManagementTool
    {
        public FloodRiskLevelTool()
            : base("Flood Risk Level", "Shows the flood risk level of the areas at risk.", Resources.PropertiesMulti, null) { }

        public static string LayoutFile
        {
            get { return Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "FloodRiskDashBoard.xml"); }
        }

        public override void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope())
                if (new RiskManagementDAL(scope).AreaAtRisk.GetAllSortByName(RiskType.RiskTypes.FloodRisk).Count == 0)
                {
                    MessageBoxHandler.ShowWarningMessage(Resources.RiskManagementModule_qRibbonItemFloodRiskLevel_ItemActivated_There_are_no_Areas_At_Risk__Define_First_Areas_At_Risk, ToolName);
                    return;
                }
            UCDashBoardManager manager = UCDashBoardManager.Load(LayoutFile);
            var window = new DockContent { Text = ToolName, AutoScroll = true };
            var dialog = new DlgDashBoardWindowAdd(RiskType.RiskTypes.FloodRisk, manager);
            // The manager raises the change on its timer's thread; the window lays the gauges out on its own, and the
            // add dialog offers again an area whose gauge was removed.
            EventHandler<EventArgs> listChanged = (s, e) =>
            {
                if (!window.IsDisposed)
                    window.BeginInvoke((Action)(() => { if (ShowDashBoards(window, manager) && !dialog.IsDisposed) dialog.UpdateAreasAtRiskComboBox(); }));
            };
            window.FormClosed += (s, e) => manager.UCDashboardListChanged -= listChanged;
            window.Show(mainWindow.dockPanelMain, DockState.DockRight);
            ShowDashBoards(window, manager);
            manager.UCDashboardListChanged += listChanged;
            dialog.Show(mainWindow);
        }

        /// <summary>The manager's gauges, first on top (each is docked at the top); a changed layout is saved. True when it changed.</summary>
        private static bool ShowDashBoards(Control window, UCDashBoardManager manager)
        {
            if (window.IsDisposed || window.Controls.Cast<Control>().Reverse().SequenceEqual(manager.ucDashBoards))
                return false;
            window.Controls.Clear();
            window.Controls.AddRange(manager.ucDashBoards.Reverse().ToArray<Control>());
            // Mono sizes the scrolled area before it docks the gauges, so a second layout lets it hold them all.
            window.PerformLayout();
            manager.Save(LayoutFile);
            return true;
        }
    }
}
