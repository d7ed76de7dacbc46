namespace CalviNor.RiskManagement.UI
{
    partial class UCDashBoard
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCDashBoard));
            this.dashBoard1 = new CalviNor.Utils.Presenter.UI.DashBoard();
            this.buttonSpecHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonHeaderGroup1
            // 
            this.kryptonHeaderGroup1.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroup1});
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.dashBoard1);
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // dashBoard1
            // 
            this.dashBoard1.BackColor = System.Drawing.Color.Transparent;
            this.dashBoard1.Caption = "label1";
            this.dashBoard1.CurrentColor = System.Drawing.Color.Empty;
            this.dashBoard1.DashBoardColors = ((System.Collections.ObjectModel.Collection<System.Drawing.Color>)(resources.GetObject("dashBoard1.DashBoardColors")));
            this.dashBoard1.EnableClick = false;
            this.dashBoard1.LegendFont = new System.Drawing.Font("Times New Roman", 12F);
            resources.ApplyResources(this.dashBoard1, "dashBoard1");
            this.dashBoard1.MaximumText = "";
            this.dashBoard1.MinimumText = "";
            this.dashBoard1.Name = "dashBoard1";
            this.dashBoard1.OrderInverted = true;
            this.dashBoard1.PoiterDirectionClockWise = true;
            this.dashBoard1.ShowCaption = true;
            this.dashBoard1.ShowLegend = true;
            this.dashBoard1.Value = 75D;
            // 
            // buttonSpecHeaderGroup1
            // 
            resources.ApplyResources(this.buttonSpecHeaderGroup1, "buttonSpecHeaderGroup1");
            this.buttonSpecHeaderGroup1.UniqueName = "F0B6A8ED24B240A1F0B6A8ED24B240A1";
            this.buttonSpecHeaderGroup1.Click += new System.EventHandler(this.buttonSpecHeaderGroup1_Click);
            // 
            // UCDashBoard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "UCDashBoard";
            this.UncollapsedHeight = 150;
            this.Load += new System.EventHandler(this.UCDashboard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private CalviNor.Utils.Presenter.UI.DashBoard dashBoard1;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroup1;
    }
}
