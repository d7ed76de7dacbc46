using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;
using CalviNor.Generic.UI.Controls;
using CalviNor.GIS.LayerManager;
using MOHID.Studio.DAL;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.UI.Forms;
using MOHID.Studio.Business;
using PT.FrameworkIntegration.UI.Interfaces;
using MOHID.UI.Studio;
using CalviNor.Generic.UI.Controls.Properties;
using Qios.DevSuite.Components;

namespace MOHID.Studio.UI
{
    public class StudioModule:Form
    {
        #region Properties

        /// <summary>
        /// Gets or sets the dock panel handler. This is used to the system know where to dock the forms.
        /// </summary>
        /// <value>The dock panel.</value>
        public DockPanel DockPanel { get; set; }

        /// <summary>
        /// Gets or sets the calvinor aplication handler. Necessary to handle the settings that are saved to disk
        /// </summary>
        /// <value>The calvinor aplication.</value>
        public CalviNorApplications CalviNorAplication { get; set; }

        /// <summary>
        /// Gets or sets the explorer window.
        /// </summary>
        /// <value>The explorer window holding the solution tree.</value>
        public ExplorerWindow Explorer { get; set; }

        /// <summary>
        /// Gets or sets the main window handler. This is used to the system know the main form.
        /// </summary>
        /// <value>The actual form. BASE form.</value>
        public GenericMainForm MainWindow { get; set; }
        #endregion

        /// <summary>
        /// Component required
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="StudioModule"/> class.
        /// </summary>
        public StudioModule()
        {
            InitializeComponent();
        }

        public void InitializeModule(SplashScreenHandler splash, GenericMainForm mainForm, int index, CalviNorApplications application)
        {
            DockPanel = mainForm.dockPanelMain;
            CalviNorAplication = application;
            MainWindow = mainForm;
            //Init Project Manager
            splash.SetNewMessage(Resources.StudioModule_InitializeModule_Starting_Project_Management);
            mainForm.qRibbonMain.Controls.Add(qRibbonPageProject);
            qRibbonPageProject.ButtonOrder = index;
            Explorer.CurrentNodeChanged += Explorer_CurrentNodeChanged;
            WorkSpaceManager.Instance.SolutionChanged += WorkSpace_SolutionChanged;
            WorkSpaceManager.Instance.WorkSpaceChanged += Instance_WorkSpaceChanged;
        }

        public void SetLagrangianWizardMenu()
        {
            IPlugInTool tool = MainWindow.GetToolByGroupSubGroupAndName("MOHID Files", "MOHID Water", "Lagrangian Spill Wizard");
            if(tool == null || !tool.ToolLicensed)
                qRibbonItemLagrangianWizard.Visible = false;
        }

        /// <summary>
        /// Handles the WorkSpaceChanged event of the Instance control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void Instance_WorkSpaceChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Handle solution changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WorkSpace_SolutionChanged(object sender, EventArgs e)
        {
            // If there's no solution, disable project related menu buttons
            if(WorkSpaceManager.Instance.CurrentSolution == null)
            {
                qRibbonItemSolutionClose.Enabled = false;
                qRibbonItemDomainNew.Enabled = false;
                qRibbonItemDomainOpen.Enabled = false;
                qRibbonItemDomainProperties.Enabled = false;
                qRibbonItemDomainRemove.Enabled = false;
                qRibbonItemSimulationCopy.Enabled = false;
                qRibbonItemSimulationPaste.Enabled = false;
                qRibbonItemSimulationDelete.Enabled = false;
                qRibbonItemModelsExecute.Enabled = false;
                qRibbonItemModelsSchedule.Enabled = false;
            }
            else
            {
                //We have a valid solution. Activate Solution Explorer and enable some options, like create new project
                if(!Explorer.Visible)
                    Explorer.Show(DockPanel);

                qRibbonItemDomainNew.Enabled = true;
                qRibbonItemDomainOpen.Enabled = true;
                qRibbonItemSolutionClose.Enabled = true;
            }
        }

        void Explorer_CurrentNodeChanged(object sender, EventArgs e)
        {
            SuspendLayout();

            // If we selected the Solution node or none...
            if(Explorer.CurrentNode is SolutionTreeNode)
            {
                qRibbonItemDomainNew.Enabled = true;
                qRibbonItemDomainOpen.Enabled = true;
                qRibbonItemDomainProperties.Enabled = false;
                qRibbonItemDomainRemove.Enabled = false;

                qRibbonItemSimulationNew.Enabled = false;
                qRibbonItemSimulationProperties.Enabled = false;
                qRibbonItemSimulationDelete.Enabled = false;
                qRibbonItemSimulationCopy.Enabled = false;
                qRibbonItemSimulationPaste.Enabled = false;
                qRibbonItemSimulationClean.Enabled = false;

                qRibbonItemModelsExecute.Enabled = false;
            }
            else if(Explorer.CurrentNode is ProjectTreeNode)
            {
                //Check if current model is able to create child project/simulation (Nested project case)
                using(ISessionScope sessionScope = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    StudioDAL da = new StudioDAL(sessionScope);
                    CalviNor.Models.Base.INumericalModel model = SolutionHandler.GetModelByName(da.Project.GetByID(((ProjectTreeNode)Explorer.CurrentNode).Project.ID).NumericalModelName);
                    if(model.AllowNestedModels)
                        qRibbonItemDomainNew.Enabled = true;
                    else
                        qRibbonItemDomainNew.Enabled = false;
                }

                qRibbonItemDomainRemove.Enabled = true;
                qRibbonItemDomainOpen.Enabled = false;
                qRibbonItemDomainProperties.Enabled = true;

                qRibbonItemSimulationNew.Enabled = true;
                qRibbonItemSimulationProperties.Enabled = false;
                qRibbonItemSimulationDelete.Enabled = false;
                qRibbonItemSimulationCopy.Enabled = false;
                qRibbonItemSimulationPaste.Enabled = false;
                qRibbonItemSimulationClean.Enabled = false;

                qRibbonItemModelsExecute.Enabled = false;
            }
            else if(Explorer.CurrentNode is SimulationTreeNode)
            {
                qRibbonItemDomainNew.Enabled = false;
                qRibbonItemDomainRemove.Enabled = false;
                qRibbonItemDomainOpen.Enabled = false;
                qRibbonItemDomainProperties.Enabled = false;

                using(ISessionScope sessionScope = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    StudioDAL da = new StudioDAL(sessionScope);
                    CalviNor.Models.Base.INumericalModel model = SolutionHandler.GetModelByName(da.Project.GetByID(((SimulationTreeNode)Explorer.CurrentNode).Project.ID).NumericalModelName);
                    if(model.AllowContinuousSimulations)
                        qRibbonItemSimulationNew.Enabled = true;
                    else
                        qRibbonItemSimulationNew.Enabled = false;
                }
                
                qRibbonItemSimulationProperties.Enabled = true;
                qRibbonItemSimulationDelete.Enabled = true;
                qRibbonItemSimulationCopy.Enabled = true;
                qRibbonItemSimulationPaste.Enabled = true;
                qRibbonItemSimulationClean.Enabled = true;

                qRibbonItemModelsExecute.Enabled = true;
            }else if(Explorer.CurrentNode is GeneralDataFolderTreeNode)
            {
                qRibbonItemDomainNew.Enabled = false;
                qRibbonItemDomainRemove.Enabled = false;
                qRibbonItemDomainOpen.Enabled = false;
                qRibbonItemDomainProperties.Enabled = false;

                qRibbonItemSimulationNew.Enabled = false;
                qRibbonItemSimulationProperties.Enabled = false;
                qRibbonItemSimulationDelete.Enabled = false;
                qRibbonItemSimulationCopy.Enabled = false;
                qRibbonItemSimulationPaste.Enabled = false;
                qRibbonItemSimulationClean.Enabled = false;

                qRibbonItemModelsExecute.Enabled = false;
            }
            if(WorkSpaceManager.Instance.CurrentSolution != null)
                qRibbonItemModelsSchedule.Enabled = true;
            else
                qRibbonItemModelsSchedule.Enabled = false;

            ResumeLayout();
        }

        #region Event Handlers

        private void qRibbonItemSolutionNew_ItemActivated(object sender, QCompositeEventArgs e)
        {
            if(WorkSpaceManager.Instance.CurrentWorkSpace == null)
            {
                MessageBox.Show("To create a solution you have to create/open a workspace first!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            String newSolution = string.Empty;
            using(DlgSolution dlg = new DlgSolution(true))
            {
                if(dlg.ShowDialog() == DialogResult.OK)
                {
                    newSolution = dlg.NewSolutionName;
                }
                else
                    return;
            }

            if(!String.IsNullOrEmpty(newSolution))
                WorkSpaceManager.Instance.SetActiveSolution(newSolution);
        }

        private void qRibbonItemSolutionOpen_ItemActivated(object sender, QCompositeEventArgs e)
        {
            if(WorkSpaceManager.Instance.CurrentWorkSpace == null)
            {
                MessageBox.Show("To open a solution you have to create/open a workspace first!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            String newSolution = string.Empty;
            using(DlgSolution dlg = new DlgSolution(false))
            {
                if(dlg.ShowDialog() == DialogResult.OK)
                {
                    newSolution = dlg.NewSolutionName;
                }
                else
                    return;
            }

            if(!String.IsNullOrEmpty(newSolution))
                WorkSpaceManager.Instance.SetActiveSolution(newSolution);
        }
        
        private void qRibbonItemSolutionClose_ItemActivated(object sender, QCompositeEventArgs e)
        {
           WorkSpaceManager.Instance.CloseCurrentSolution();
        }

        private void qRibbonItemSolutionManage_ItemActivated(object sender, QCompositeEventArgs e)
        {
            using(DlgSolutionManagement dlg = new DlgSolutionManagement(Explorer))
            {
                dlg.ShowDialog();
            }
        }

        #region Project Menu Buttons
        private void qRibbonItemDomainNew_ItemActivated(object sender, QCompositeEventArgs e)
        {
            Explorer.CreateNewProject();
        }

        private void qRibbonItemDomainOpen_ItemActivated(object sender, QCompositeEventArgs e)
        {
            Explorer.OpenExistingProject();
        }

        private void qRibbonItemDomainProperties_ItemActivated(object sender, QCompositeEventArgs e)
        {
            Explorer.ShowProjectProperties();
        }

        private void qRibbonItemDomainRemove_ItemActivated(object sender, QCompositeEventArgs e)
        {
            Explorer.RemoveProject();
        }

        private void qRibbonItemDomainManage_ItemActivated(object sender, QCompositeEventArgs e)
        {
            using(DlgProjectManagement dlg = new DlgProjectManagement(Explorer))
            {
                dlg.ShowDialog();
            }
        }
        #endregion

        #region Simulations Menu Buttons
        private void qRibbonItemSimulationNew_ItemActivated(object sender, QCompositeEventArgs e)
        {
            Explorer.CreateNewSimulation();
        }

        private void qRibbonItemSimulationProperties_ItemActivated(object sender, QCompositeEventArgs e)
        {
            Explorer.ShowSimulationProperties();
        }

        private void qRibbonItemSimulationDelete_ItemActivated(object sender, QCompositeEventArgs e)
        {
            Explorer.DeleteSimulation();
        }

        private void qRibbonItemSimulationCopy_ItemActivated(object sender, QCompositeEventArgs e)
        {
            Explorer.CopyCurrentDataFiles();
        }

        private void qRibbonItemSimulationPaste_ItemActivated(object sender, QCompositeEventArgs e)
        {
            Explorer.PasteCurrentDataFiles();
        }

        private void qRibbonItemSimulationClean_ItemActivated(object sender, QCompositeEventArgs e)
        {
            if(MessageBox.Show(CalviNor.Generic.UI.Controls.Properties.Resources.StudioModule_qRibbonItemSimulationClean_ItemActivated_1, Resources.StudioModule_qRibbonItemSimulationClean_ItemActivated_2, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
            {
                Explorer.CleanResultFiles();
            }
        }
        #endregion
        #region Tools Menu Buttons
        private void qRibbonItemLagrangianWizard_Activated(object sender, QCompositeEventArgs e)
        {
            IPlugInTool tool = MainWindow.GetToolByGroupSubGroupAndName("MOHID Files", "MOHID Water", "Lagrangian Spill Wizard");
            if(tool != null)
            {
                tool.InitializeTool(MainWindow, Explorer.LayerManager, new CalviNor.GIS.UI.MapControl(), Explorer);
            }else
            {
                MessageBox.Show("Tool not found!\nPlease check your installation", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region Execution Menu Buttons
        private void qRibbonItemModelsExecute_ItemActivated(object sender, QCompositeEventArgs e)
        {
            Explorer.ExecuteSimulation(null, true);
        }

        private void qRibbonItemModelsSchedule_ItemActivated(object sender, QCompositeEventArgs e)
        {
            Explorer.ScheduleSimulations();
        }

        #endregion
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StudioModule));
            this.qRibbon1 = new Qios.DevSuite.Components.Ribbon.QRibbon();
            this.qRibbonPageProject = new Qios.DevSuite.Components.Ribbon.QRibbonPage();
            this.qRibbonPanel1 = new Qios.DevSuite.Components.Ribbon.QRibbonPanel();
            this.qRibbonItemSolutionNew = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonItemSolutionOpen = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonItemSolutionClose = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonSeparator1 = new Qios.DevSuite.Components.Ribbon.QRibbonSeparator();
            this.qRibbonItemSolutionManage = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonPanel2 = new Qios.DevSuite.Components.Ribbon.QRibbonPanel();
            this.qRibbonItemDomainNew = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonItemDomainOpen = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonItemDomainProperties = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonItemDomainRemove = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonSeparator2 = new Qios.DevSuite.Components.Ribbon.QRibbonSeparator();
            this.qRibbonItemDomainManage = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonPanel3 = new Qios.DevSuite.Components.Ribbon.QRibbonPanel();
            this.qRibbonItemSimulationNew = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonItemSimulationProperties = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonItemSimulationDelete = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonItemSimulationCopy = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonItemSimulationPaste = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonSeparator3 = new Qios.DevSuite.Components.Ribbon.QRibbonSeparator();
            this.qRibbonItemSimulationClean = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonItemLagrangianWizard = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonPanel4 = new Qios.DevSuite.Components.Ribbon.QRibbonPanel();
            this.qRibbonItemModelsExecute = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            this.qRibbonItemModelsSchedule = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
            ((System.ComponentModel.ISupportInitialize)(this.qRibbon1)).BeginInit();
            this.qRibbon1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.qRibbonPageProject)).BeginInit();
            this.SuspendLayout();
            // 
            // qRibbon1
            // 
            this.qRibbon1.ActiveTabPage = this.qRibbonPageProject;
            this.qRibbon1.Controls.Add(this.qRibbonPageProject);
            resources.ApplyResources(this.qRibbon1, "qRibbon1");
            this.qRibbon1.Name = "qRibbon1";
            this.qRibbon1.PersistGuid = new System.Guid("1071788f-6aba-43fd-9e77-8185dbe632b8");
            // 
            // qRibbonPageProject
            // 
            this.qRibbonPageProject.ButtonOrder = 0;
            this.qRibbonPageProject.Items.Add(this.qRibbonPanel1);
            this.qRibbonPageProject.Items.Add(this.qRibbonPanel2);
            this.qRibbonPageProject.Items.Add(this.qRibbonPanel3);
            this.qRibbonPageProject.Items.Add(this.qRibbonPanel4);
            resources.ApplyResources(this.qRibbonPageProject, "qRibbonPageProject");
            this.qRibbonPageProject.Name = "qRibbonPageProject";
            this.qRibbonPageProject.PersistGuid = new System.Guid("beea7bce-e389-4456-a25c-db7039916c71");
            // 
            // qRibbonPanel1
            // 
            this.qRibbonPanel1.Configuration.CaptionConfiguration.ShowDialogConfiguration.Visible = Qios.DevSuite.Components.QTristateBool.True;
            this.qRibbonPanel1.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonPanel1.Icon")));
            this.qRibbonPanel1.Items.Add(this.qRibbonItemSolutionNew);
            this.qRibbonPanel1.Items.Add(this.qRibbonItemSolutionOpen);
            this.qRibbonPanel1.Items.Add(this.qRibbonItemSolutionClose);
            this.qRibbonPanel1.Items.Add(this.qRibbonSeparator1);
            this.qRibbonPanel1.Items.Add(this.qRibbonItemSolutionManage);
            resources.ApplyResources(this.qRibbonPanel1, "qRibbonPanel1");
            // 
            // qRibbonItemSolutionNew
            // 
            this.qRibbonItemSolutionNew.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemSolutionNew.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemSolutionNew.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemSolutionNew.Configuration.MinimumSize = new System.Drawing.Size(40, 22);
            this.qRibbonItemSolutionNew.Configuration.StretchVertical = true;
            this.qRibbonItemSolutionNew.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemSolutionNew.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemSolutionNew.Icon")));
            resources.ApplyResources(this.qRibbonItemSolutionNew, "qRibbonItemSolutionNew");
            this.qRibbonItemSolutionNew.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemSolutionNew_ItemActivated);
            // 
            // qRibbonItemSolutionOpen
            // 
            this.qRibbonItemSolutionOpen.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemSolutionOpen.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemSolutionOpen.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemSolutionOpen.Configuration.MinimumSize = new System.Drawing.Size(50, 22);
            this.qRibbonItemSolutionOpen.Configuration.StretchVertical = true;
            this.qRibbonItemSolutionOpen.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemSolutionOpen.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemSolutionOpen.Icon")));
            resources.ApplyResources(this.qRibbonItemSolutionOpen, "qRibbonItemSolutionOpen");
            this.qRibbonItemSolutionOpen.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemSolutionOpen_ItemActivated);
            // 
            // qRibbonItemSolutionClose
            // 
            this.qRibbonItemSolutionClose.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemSolutionClose.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemSolutionClose.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemSolutionClose.Configuration.MinimumSize = new System.Drawing.Size(40, 22);
            this.qRibbonItemSolutionClose.Configuration.StretchVertical = true;
            this.qRibbonItemSolutionClose.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemSolutionClose.Enabled = false;
            this.qRibbonItemSolutionClose.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemSolutionClose.Icon")));
            resources.ApplyResources(this.qRibbonItemSolutionClose, "qRibbonItemSolutionClose");
            this.qRibbonItemSolutionClose.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemSolutionClose_ItemActivated);
            // 
            // qRibbonItemSolutionManage
            // 
            this.qRibbonItemSolutionManage.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemSolutionManage.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemSolutionManage.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemSolutionManage.Configuration.MinimumSize = new System.Drawing.Size(50, 22);
            this.qRibbonItemSolutionManage.Configuration.StretchVertical = true;
            this.qRibbonItemSolutionManage.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemSolutionManage.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemSolutionManage.Icon")));
            resources.ApplyResources(this.qRibbonItemSolutionManage, "qRibbonItemSolutionManage");
            this.qRibbonItemSolutionManage.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemSolutionManage_ItemActivated);
            // 
            // qRibbonPanel2
            // 
            this.qRibbonPanel2.Configuration.CaptionConfiguration.ShowDialogConfiguration.Visible = Qios.DevSuite.Components.QTristateBool.True;
            this.qRibbonPanel2.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonPanel2.Icon")));
            this.qRibbonPanel2.Items.Add(this.qRibbonItemDomainNew);
            this.qRibbonPanel2.Items.Add(this.qRibbonItemDomainOpen);
            this.qRibbonPanel2.Items.Add(this.qRibbonItemDomainProperties);
            this.qRibbonPanel2.Items.Add(this.qRibbonItemDomainRemove);
            this.qRibbonPanel2.Items.Add(this.qRibbonSeparator2);
            this.qRibbonPanel2.Items.Add(this.qRibbonItemDomainManage);
            resources.ApplyResources(this.qRibbonPanel2, "qRibbonPanel2");
            // 
            // qRibbonItemDomainNew
            // 
            this.qRibbonItemDomainNew.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemDomainNew.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemDomainNew.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemDomainNew.Configuration.MinimumSize = new System.Drawing.Size(49, 22);
            this.qRibbonItemDomainNew.Configuration.StretchVertical = true;
            this.qRibbonItemDomainNew.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemDomainNew.Enabled = false;
            this.qRibbonItemDomainNew.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemDomainNew.Icon")));
            resources.ApplyResources(this.qRibbonItemDomainNew, "qRibbonItemDomainNew");
            this.qRibbonItemDomainNew.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemDomainNew_ItemActivated);
            // 
            // qRibbonItemDomainOpen
            // 
            this.qRibbonItemDomainOpen.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemDomainOpen.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemDomainOpen.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemDomainOpen.Configuration.MinimumSize = new System.Drawing.Size(40, 22);
            this.qRibbonItemDomainOpen.Configuration.StretchVertical = true;
            this.qRibbonItemDomainOpen.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemDomainOpen.Enabled = false;
            this.qRibbonItemDomainOpen.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemDomainOpen.Icon")));
            resources.ApplyResources(this.qRibbonItemDomainOpen, "qRibbonItemDomainOpen");
            this.qRibbonItemDomainOpen.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemDomainOpen_ItemActivated);
            // 
            // qRibbonItemDomainProperties
            // 
            this.qRibbonItemDomainProperties.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemDomainProperties.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemDomainProperties.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemDomainProperties.Configuration.MinimumSize = new System.Drawing.Size(55, 22);
            this.qRibbonItemDomainProperties.Configuration.StretchVertical = true;
            this.qRibbonItemDomainProperties.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemDomainProperties.Enabled = false;
            this.qRibbonItemDomainProperties.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemDomainProperties.Icon")));
            resources.ApplyResources(this.qRibbonItemDomainProperties, "qRibbonItemDomainProperties");
            this.qRibbonItemDomainProperties.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemDomainProperties_ItemActivated);
            // 
            // qRibbonItemDomainRemove
            // 
            this.qRibbonItemDomainRemove.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemDomainRemove.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemDomainRemove.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemDomainRemove.Configuration.MinimumSize = new System.Drawing.Size(50, 22);
            this.qRibbonItemDomainRemove.Configuration.StretchVertical = true;
            this.qRibbonItemDomainRemove.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemDomainRemove.Enabled = false;
            this.qRibbonItemDomainRemove.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemDomainRemove.Icon")));
            resources.ApplyResources(this.qRibbonItemDomainRemove, "qRibbonItemDomainRemove");
            this.qRibbonItemDomainRemove.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemDomainRemove_ItemActivated);
            // 
            // qRibbonItemDomainManage
            // 
            this.qRibbonItemDomainManage.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemDomainManage.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemDomainManage.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemDomainManage.Configuration.MinimumSize = new System.Drawing.Size(50, 22);
            this.qRibbonItemDomainManage.Configuration.StretchVertical = true;
            this.qRibbonItemDomainManage.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemDomainManage.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemDomainManage.Icon")));
            resources.ApplyResources(this.qRibbonItemDomainManage, "qRibbonItemDomainManage");
            this.qRibbonItemDomainManage.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemDomainManage_ItemActivated);
            // 
            // qRibbonPanel3
            // 
            this.qRibbonPanel3.Configuration.CaptionConfiguration.ShowDialogConfiguration.Visible = Qios.DevSuite.Components.QTristateBool.True;
            this.qRibbonPanel3.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonPanel3.Icon")));
            this.qRibbonPanel3.ItemName = "qRibbonPanel3";
            this.qRibbonPanel3.Items.Add(this.qRibbonItemSimulationNew);
            this.qRibbonPanel3.Items.Add(this.qRibbonItemSimulationProperties);
            this.qRibbonPanel3.Items.Add(this.qRibbonItemSimulationDelete);
            this.qRibbonPanel3.Items.Add(this.qRibbonItemSimulationCopy);
            this.qRibbonPanel3.Items.Add(this.qRibbonItemSimulationPaste);
            this.qRibbonPanel3.Items.Add(this.qRibbonSeparator3);
            this.qRibbonPanel3.Items.Add(this.qRibbonItemSimulationClean);
            this.qRibbonPanel3.Items.Add(this.qRibbonItemLagrangianWizard);
            resources.ApplyResources(this.qRibbonPanel3, "qRibbonPanel3");
            // 
            // qRibbonItemSimulationNew
            // 
            this.qRibbonItemSimulationNew.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemSimulationNew.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemSimulationNew.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemSimulationNew.Configuration.MinimumSize = new System.Drawing.Size(40, 22);
            this.qRibbonItemSimulationNew.Configuration.StretchVertical = true;
            this.qRibbonItemSimulationNew.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemSimulationNew.Enabled = false;
            this.qRibbonItemSimulationNew.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemSimulationNew.Icon")));
            resources.ApplyResources(this.qRibbonItemSimulationNew, "qRibbonItemSimulationNew");
            this.qRibbonItemSimulationNew.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemSimulationNew_ItemActivated);
            // 
            // qRibbonItemSimulationProperties
            // 
            this.qRibbonItemSimulationProperties.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemSimulationProperties.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemSimulationProperties.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemSimulationProperties.Configuration.MinimumSize = new System.Drawing.Size(60, 22);
            this.qRibbonItemSimulationProperties.Configuration.StretchVertical = true;
            this.qRibbonItemSimulationProperties.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemSimulationProperties.Enabled = false;
            this.qRibbonItemSimulationProperties.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemSimulationProperties.Icon")));
            resources.ApplyResources(this.qRibbonItemSimulationProperties, "qRibbonItemSimulationProperties");
            this.qRibbonItemSimulationProperties.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemSimulationProperties_ItemActivated);
            // 
            // qRibbonItemSimulationDelete
            // 
            this.qRibbonItemSimulationDelete.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemSimulationDelete.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemSimulationDelete.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemSimulationDelete.Configuration.MinimumSize = new System.Drawing.Size(40, 22);
            this.qRibbonItemSimulationDelete.Configuration.StretchVertical = true;
            this.qRibbonItemSimulationDelete.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemSimulationDelete.Enabled = false;
            this.qRibbonItemSimulationDelete.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemSimulationDelete.Icon")));
            resources.ApplyResources(this.qRibbonItemSimulationDelete, "qRibbonItemSimulationDelete");
            this.qRibbonItemSimulationDelete.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemSimulationDelete_ItemActivated);
            // 
            // qRibbonItemSimulationCopy
            // 
            this.qRibbonItemSimulationCopy.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemSimulationCopy.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemSimulationCopy.Configuration.MaximumSize = new System.Drawing.Size(150, 0);
            this.qRibbonItemSimulationCopy.Configuration.MinimumSize = new System.Drawing.Size(40, 22);
            this.qRibbonItemSimulationCopy.Configuration.StretchVertical = true;
            this.qRibbonItemSimulationCopy.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemSimulationCopy.Enabled = false;
            this.qRibbonItemSimulationCopy.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemSimulationCopy.Icon")));
            resources.ApplyResources(this.qRibbonItemSimulationCopy, "qRibbonItemSimulationCopy");
            this.qRibbonItemSimulationCopy.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemSimulationCopy_ItemActivated);
            // 
            // qRibbonItemSimulationPaste
            // 
            this.qRibbonItemSimulationPaste.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemSimulationPaste.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemSimulationPaste.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemSimulationPaste.Configuration.MinimumSize = new System.Drawing.Size(55, 22);
            this.qRibbonItemSimulationPaste.Configuration.StretchVertical = true;
            this.qRibbonItemSimulationPaste.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemSimulationPaste.Enabled = false;
            this.qRibbonItemSimulationPaste.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemSimulationPaste.Icon")));
            resources.ApplyResources(this.qRibbonItemSimulationPaste, "qRibbonItemSimulationPaste");
            this.qRibbonItemSimulationPaste.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemSimulationPaste_ItemActivated);
            // 
            // qRibbonItemSimulationClean
            // 
            this.qRibbonItemSimulationClean.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemSimulationClean.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemSimulationClean.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemSimulationClean.Configuration.MinimumSize = new System.Drawing.Size(40, 22);
            this.qRibbonItemSimulationClean.Configuration.StretchVertical = true;
            this.qRibbonItemSimulationClean.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemSimulationClean.Enabled = false;
            this.qRibbonItemSimulationClean.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemSimulationClean.Icon")));
            resources.ApplyResources(this.qRibbonItemSimulationClean, "qRibbonItemSimulationClean");
            this.qRibbonItemSimulationClean.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemSimulationClean_ItemActivated);
            // 
            // qRibbonItemLagrangianWizard
            // 
            this.qRibbonItemLagrangianWizard.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemLagrangianWizard.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemLagrangianWizard.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemLagrangianWizard.Configuration.MinimumSize = new System.Drawing.Size(40, 22);
            this.qRibbonItemLagrangianWizard.Configuration.StretchVertical = true;
            this.qRibbonItemLagrangianWizard.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemLagrangianWizard.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemLagrangianWizard.Icon")));
            resources.ApplyResources(this.qRibbonItemLagrangianWizard, "qRibbonItemLagrangianWizard");
            this.qRibbonItemLagrangianWizard.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemLagrangianWizard_Activated);
            // 
            // qRibbonPanel4
            // 
            this.qRibbonPanel4.Configuration.CaptionConfiguration.ShowDialogConfiguration.Visible = Qios.DevSuite.Components.QTristateBool.True;
            this.qRibbonPanel4.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonPanel4.Icon")));
            this.qRibbonPanel4.Items.Add(this.qRibbonItemModelsExecute);
            this.qRibbonPanel4.Items.Add(this.qRibbonItemModelsSchedule);
            resources.ApplyResources(this.qRibbonPanel4, "qRibbonPanel4");
            // 
            // qRibbonItemModelsExecute
            // 
            this.qRibbonItemModelsExecute.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemModelsExecute.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemModelsExecute.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemModelsExecute.Configuration.MinimumSize = new System.Drawing.Size(40, 22);
            this.qRibbonItemModelsExecute.Configuration.ShrinkHorizontal = true;
            this.qRibbonItemModelsExecute.Configuration.StretchVertical = true;
            this.qRibbonItemModelsExecute.Configuration.TitleConfiguration.ShrinkHorizontal = true;
            this.qRibbonItemModelsExecute.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemModelsExecute.Configuration.TitleConfiguration.WrapText = true;
            this.qRibbonItemModelsExecute.Enabled = false;
            this.qRibbonItemModelsExecute.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemModelsExecute.Icon")));
            resources.ApplyResources(this.qRibbonItemModelsExecute, "qRibbonItemModelsExecute");
            this.qRibbonItemModelsExecute.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemModelsExecute_ItemActivated);
            // 
            // qRibbonItemModelsSchedule
            // 
            this.qRibbonItemModelsSchedule.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
            this.qRibbonItemModelsSchedule.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qRibbonItemModelsSchedule.Configuration.MaximumSize = new System.Drawing.Size(150, 100);
            this.qRibbonItemModelsSchedule.Configuration.MinimumSize = new System.Drawing.Size(55, 22);
            this.qRibbonItemModelsSchedule.Configuration.StretchVertical = true;
            this.qRibbonItemModelsSchedule.Configuration.TitleConfiguration.StretchVertical = true;
            this.qRibbonItemModelsSchedule.Enabled = false;
            this.qRibbonItemModelsSchedule.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonItemModelsSchedule.Icon")));
            resources.ApplyResources(this.qRibbonItemModelsSchedule, "qRibbonItemModelsSchedule");
            this.qRibbonItemModelsSchedule.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qRibbonItemModelsSchedule_ItemActivated);
            // 
            // StudioModule
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.qRibbon1);
            this.Name = "StudioModule";
            ((System.ComponentModel.ISupportInitialize)(this.qRibbon1)).EndInit();
            this.qRibbon1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.qRibbonPageProject)).EndInit();
            this.ResumeLayout(false);

        }

        private Qios.DevSuite.Components.Ribbon.QRibbon qRibbon1;
        private Qios.DevSuite.Components.Ribbon.QRibbonPage qRibbonPageProject;
        private Qios.DevSuite.Components.Ribbon.QRibbonPanel qRibbonPanel1;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemSolutionNew;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemSolutionOpen;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemSolutionClose;
        private Qios.DevSuite.Components.Ribbon.QRibbonSeparator qRibbonSeparator1;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemSolutionManage;
        private Qios.DevSuite.Components.Ribbon.QRibbonPanel qRibbonPanel2;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemDomainNew;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemDomainOpen;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemDomainProperties;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemDomainRemove;
        private Qios.DevSuite.Components.Ribbon.QRibbonSeparator qRibbonSeparator2;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemDomainManage;
        private Qios.DevSuite.Components.Ribbon.QRibbonPanel qRibbonPanel3;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemSimulationNew;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemSimulationProperties;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemSimulationDelete;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemSimulationCopy;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemSimulationPaste;
        private Qios.DevSuite.Components.Ribbon.QRibbonSeparator qRibbonSeparator3;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemSimulationClean;
        private Qios.DevSuite.Components.Ribbon.QRibbonPanel qRibbonPanel4;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemModelsExecute;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemModelsSchedule;
        private Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItemLagrangianWizard;

    }
}
