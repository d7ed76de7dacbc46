using System.ComponentModel;
using System.Windows.Forms;
using CalviNor.HydraulicStructures.UI.Properties;
using PT.FrameworkIntegration.DAL;
using TSWizards;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    /// <summary>
    /// First page of the wizard. It holds the shared session scope and points on to "Step2".
    /// </summary>
    public class Step1 : BaseExteriorStep
    {
        private ISessionScope scope;
        private IContainer components = null;

        public Step1(ISessionScope scope)
        {

            // Stored before InitializeComponent so the scope is available to anything the designer
            // code triggers.
            this.scope = scope;
            InitializeComponent();

            // Set after InitializeComponent so these images replace any values the designer
            // applied.
            SideBarImage = Resources.customSideBarImage;
            SideBarLogo = Resources.customSideBarLogo;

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
            base.Dispose(disposing);
        }

       
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step1));
            this.SuspendLayout();
            // 
            // Description
            // 
            resources.ApplyResources(this.Description, "Description");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Workflow;
            this.DoubleBuffered = true;
            this.Name = "Step1";
            this.NextStep = "Step2";
            this.ResumeLayout(false);

        }

       
    }
    
}
