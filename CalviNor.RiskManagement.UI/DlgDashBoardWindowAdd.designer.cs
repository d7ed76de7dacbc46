using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalviNor.RiskManagement.Domain;

namespace CalviNor.RiskManagement.UI
{
    partial class DlgDashBoardWindowAdd
    {
        /// <summary>
        /// Variável necessária do designer.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Limpar os recursos que estão a ser usados.
        /// </summary>
        /// <param name="disposing">true se for necessário desfazer os recursos geridos; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Designer de Windows Forms

        /// <summary>
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalviNor.RiskManagement.UI.DlgDashBoardWindowAdd));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.addDashBoardKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.areaAtRiskKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.areaAtRiskBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.areaAtRiskKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.areaAtRiskBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonHeaderGroup1);
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // kryptonHeaderGroup1
            // 
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.addDashBoardKryptonButton);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.areaAtRiskKryptonComboBox);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // addDashBoardKryptonButton
            // 
            this.addDashBoardKryptonButton.Values.Image = ((Image)(CalviNor.RiskManagement.UI.Properties.Resources.Add));
            resources.ApplyResources(this.addDashBoardKryptonButton, "addDashBoardKryptonButton");
            this.addDashBoardKryptonButton.Name = "addDashBoardKryptonButton";
            this.addDashBoardKryptonButton.Values.Text = resources.GetString("addDashBoardKryptonButton.Values.Text");
            this.addDashBoardKryptonButton.Click += new System.EventHandler(this.addDashBoardKryptonButton_Click);
            // 
            // areaAtRiskKryptonComboBox
            // 
            this.areaAtRiskKryptonComboBox.DataSource = this.areaAtRiskBindingSource;
            this.areaAtRiskKryptonComboBox.DisplayMember = "AreaID";
            this.areaAtRiskKryptonComboBox.DropDownWidth = 128;
            resources.ApplyResources(this.areaAtRiskKryptonComboBox, "areaAtRiskKryptonComboBox");
            this.areaAtRiskKryptonComboBox.Name = "areaAtRiskKryptonComboBox";
            this.areaAtRiskKryptonComboBox.ValueMember = "Area";
            // 
            // areaAtRiskBindingSource
            // 
            this.areaAtRiskBindingSource.DataSource = typeof(CalviNor.RiskManagement.Domain.AreaAtRisk);
            // 
            // DlgDashBoardWindowAdd
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.KeyPreview = true;
            this.Name = "DlgDashBoardWindowAdd";
            this.Load += new System.EventHandler(this.DlgDashBoardWindowAdd_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.areaAtRiskKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.areaAtRiskBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private System.Windows.Forms.BindingSource areaAtRiskBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonButton addDashBoardKryptonButton;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox areaAtRiskKryptonComboBox;

        #endregion
    }
}
