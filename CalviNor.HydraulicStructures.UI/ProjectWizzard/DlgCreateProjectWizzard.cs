/*
 * Runs a project-creation wizard whose steps all share one database session scope. The constructor
 * opens the scope and sets the localized button and prompt texts. When the base wizard raises
 * LoadSteps, the handler registers every step under a string key and hands each one the same
 * scope. The finished simulation is read back through Simulation from the step keyed Step8, and
 * Dispose closes the scope.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CalviNor.HydraulicStructures.Business.Modules;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.UI.Properties;
using MOHID.Studio.Domain;
using PT.FrameworkIntegration.DAL;
using TSWizards;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    public class DlgCreateProjectWizzard : BaseWizard
    {
        private IContainer components = null;

        public DlgCreateProjectWizzard()
        {
            InitializeComponent();
            // The scope is opened once per dialog and kept until Dispose, so data edited in one
            // step stays visible to the later steps that share it.
            scope = BDManagerBaseClass.Instance.NewISessionScope(false);

            NextString = Resources.DlgCreateProjectWizzard_DlgCreateProjectWizzard_Seguinte;
            FinishString = Resources.DlgCreateProjectWizzard_DlgCreateProjectWizzard_Finalizar;
            AskExitMessage = Resources.DlgCreateProjectWizzard_DlgCreateProjectWizzard_Sair_Wizard_;
            AskMessage = Resources.DlgCreateProjectWizzard_DlgCreateProjectWizzard_;
        }

        private ISessionScope scope;
        public SubSystem SubSystem { get; set; }
        public ModuleModel ModuleModel { get; set; }
        public ModuleOptimization ModuleOptimization { get; set; }
        public Simulation PreviousSimulation { get; set; }

        public Simulation Simulation
        {
            get
            {
                // The step is looked up by its key, so this returns null until LoadSteps has
                // registered Step8, or if that key holds another step type.
                var step8 = GetStep("Step8") as Step8;
                return step8 != null ? step8.Simulation : null;
            }
        }

       
        private void DlgCreateProjectWizzard_LoadSteps(object sender, EventArgs e)
        {
            // The keys are what the steps' NextStep values and GetStep refer to: Step1 moves on to
            // Step2, and Simulation reads Step8. Renaming a key here means changing the matching
            // references too. Step1 is the only step added without the logo.
            AddStep("Step1", new Step1(scope));
            AddStep("Step2", new Step2(scope) { Logo = Properties.Resources.LogoTORRENIA });
            AddStep("Step3", new Step3(scope) { Logo = Properties.Resources.LogoTORRENIA });            
            AddStep("Step301", new Step301(scope) { Logo = Properties.Resources.LogoTORRENIA });            
            AddStep("Step302", new Step302(scope) { Logo = Properties.Resources.LogoTORRENIA });            
            AddStep("Step303", new Step303(scope) { Logo = Properties.Resources.LogoTORRENIA });            
            AddStep("Step4", new Step4(scope) { Logo = Properties.Resources.LogoTORRENIA });
            AddStep( "Step401", new Step401(scope) { Logo = Properties.Resources.LogoTORRENIA });
            AddStep("Step403", new Step403(scope) { Logo = Properties.Resources.LogoTORRENIA });
            AddStep("Step5", new Step5(scope) { Logo = Properties.Resources.LogoTORRENIA });
            AddStep("Step501", new Step501(scope) { Logo = Properties.Resources.LogoTORRENIA });
            AddStep("Step6", new Step6(scope) { Logo = Properties.Resources.LogoTORRENIA });
            AddStep("Step7", new Step7(scope) { Logo = Properties.Resources.LogoTORRENIA });
            AddStep("Step8", new Step8(scope) { Logo = Properties.Resources.LogoTORRENIA });
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && scope != null)
            {
                // Closed without a commit, so a cancelled wizard stores none of its edits.
                scope.CloseSession();
                // Clearing the field makes a second Dispose call skip the close.
                scope = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCreateProjectWizzard));
            this.SuspendLayout();
            // 
            // wizardTop
            // 
            resources.ApplyResources(this.wizardTop, "wizardTop");
            // 
            // cancel
            // 
            resources.ApplyResources(this.cancel, "cancel");
            this.cancel.Values.Image = ((System.Drawing.Image)(resources.GetObject("cancel.Values.Image")));
            this.cancel.Values.Text = resources.GetString("cancel.Values.Text");
            // 
            // back
            // 
            resources.ApplyResources(this.back, "back");
            this.back.Values.Image = ((System.Drawing.Image)(resources.GetObject("back.Values.Image")));
            this.back.Values.Text = resources.GetString("back.Values.Text");
            // 
            // next
            // 
            resources.ApplyResources(this.next, "next");
            this.next.Values.Image = ((System.Drawing.Image)(resources.GetObject("next.Values.Image")));
            this.next.Values.Text = resources.GetString("next.Values.Text");
            // 
            // panelStep
            // 
            this.panelStep.BackColor = System.Drawing.SystemColors.WindowFrame;
            resources.ApplyResources(this.panelStep, "panelStep");
            // 
            // DlgCreateProjectWizzard
            // 
            this.AllowClose = TSWizards.AllowClose.OnlyNext;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.FirstStepName = "Step1";
            this.Logo = null;
            this.Name = "DlgCreateProjectWizzard";
            this.SideBarLogo = global::CalviNor.HydraulicStructures.UI.Properties.Resources.LogoTORRENIA;
            this.LoadSteps += new System.EventHandler(this.DlgCreateProjectWizzard_LoadSteps);
            this.ResumeLayout(false);

        }
    }
}
