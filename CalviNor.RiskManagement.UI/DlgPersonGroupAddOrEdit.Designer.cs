using CalviNor.Utils;

namespace CalviNor.RiskManagement.UI
{
    partial class DlgPersonGroupAddOrEdit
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

        #region Código gerado pelo Windows Form Designer

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPersonGroupAddOrEdit));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.removeKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.addKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonRichTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonRichTextBox();
            this.personGroupBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.personsOutGroupKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.personAvaiableGroupBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.personsInGroupKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.personInGroupBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.nameKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.personGroupBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.personsOutGroupKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.personAvaiableGroupBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.personsInGroupKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.personInGroupBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonHeaderGroup1);
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.removeKryptonButton);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.addKryptonButton);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRichTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.personsOutGroupKryptonDataGridView);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.personsInGroupKryptonDataGridView);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.nameKryptonTextBox);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // removeKryptonButton
            // 
            resources.ApplyResources(this.removeKryptonButton, "removeKryptonButton");
            this.removeKryptonButton.Name = "removeKryptonButton";
            this.removeKryptonButton.Values.Image = global::CalviNor.RiskManagement.UI.Properties.Resources.Right;
            this.removeKryptonButton.Values.Text = resources.GetString("removeKryptonButton.Values.Text");
            this.removeKryptonButton.Click += new System.EventHandler(this.removeKryptonButton_Click);
            // 
            // addKryptonButton
            // 
            resources.ApplyResources(this.addKryptonButton, "addKryptonButton");
            this.addKryptonButton.Name = "addKryptonButton";
            this.addKryptonButton.Values.Image = global::CalviNor.RiskManagement.UI.Properties.Resources.Left;
            this.addKryptonButton.Values.Text = resources.GetString("addKryptonButton.Values.Text");
            this.addKryptonButton.Click += new System.EventHandler(this.addKryptonButton_Click);
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // kryptonRichTextBox1
            // 
            this.kryptonRichTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.personGroupBindingSource, "Description", true));
            resources.ApplyResources(this.kryptonRichTextBox1, "kryptonRichTextBox1");
            this.kryptonRichTextBox1.Name = "kryptonRichTextBox1";
            // 
            // personGroupBindingSource
            // 
            this.personGroupBindingSource.DataSource = typeof(CalviNor.RiskManagement.Domain.PersonGroup);
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // personsOutGroupKryptonDataGridView
            // 
            this.personsOutGroupKryptonDataGridView.AllowUserToAddRows = false;
            this.personsOutGroupKryptonDataGridView.AllowUserToDeleteRows = false;
            this.personsOutGroupKryptonDataGridView.AllowUserToResizeRows = false;
            this.personsOutGroupKryptonDataGridView.AutoGenerateColumns = false;
            this.personsOutGroupKryptonDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.personsOutGroupKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn4});
            this.personsOutGroupKryptonDataGridView.DataSource = this.personAvaiableGroupBindingSource;
            resources.ApplyResources(this.personsOutGroupKryptonDataGridView, "personsOutGroupKryptonDataGridView");
            this.personsOutGroupKryptonDataGridView.Name = "personsOutGroupKryptonDataGridView";
            this.personsOutGroupKryptonDataGridView.ReadOnly = true;
            this.personsOutGroupKryptonDataGridView.RowHeadersVisible = false;
            this.personsOutGroupKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.personsOutGroupKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "FullName";
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // personAvaiableGroupBindingSource
            // 
            this.personAvaiableGroupBindingSource.DataSource = typeof(CalviNor.RiskManagement.Domain.Person);
            // 
            // personsInGroupKryptonDataGridView
            // 
            this.personsInGroupKryptonDataGridView.AllowUserToAddRows = false;
            this.personsInGroupKryptonDataGridView.AllowUserToDeleteRows = false;
            this.personsInGroupKryptonDataGridView.AllowUserToResizeRows = false;
            this.personsInGroupKryptonDataGridView.AutoGenerateColumns = false;
            this.personsInGroupKryptonDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.personsInGroupKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3});
            this.personsInGroupKryptonDataGridView.DataSource = this.personInGroupBindingSource;
            resources.ApplyResources(this.personsInGroupKryptonDataGridView, "personsInGroupKryptonDataGridView");
            this.personsInGroupKryptonDataGridView.Name = "personsInGroupKryptonDataGridView";
            this.personsInGroupKryptonDataGridView.ReadOnly = true;
            this.personsInGroupKryptonDataGridView.RowHeadersVisible = false;
            this.personsInGroupKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.personsInGroupKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "FullName";
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // personInGroupBindingSource
            // 
            this.personInGroupBindingSource.DataSource = typeof(CalviNor.RiskManagement.Domain.Person);
            // 
            // nameKryptonTextBox
            // 
            this.nameKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.personGroupBindingSource, "Name", true));
            resources.ApplyResources(this.nameKryptonTextBox, "nameKryptonTextBox");
            this.nameKryptonTextBox.Name = "nameKryptonTextBox";
            // 
            // DlgPersonGroupAddOrEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgPersonGroupAddOrEdit";
            this.Load += new System.EventHandler(this.DlgPersonGroupAddOrEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.personGroupBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.personsOutGroupKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.personAvaiableGroupBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.personsInGroupKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.personInGroupBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private System.Windows.Forms.BindingSource personGroupBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox nameKryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView personsOutGroupKryptonDataGridView;
        private System.Windows.Forms.BindingSource personInGroupBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView personsInGroupKryptonDataGridView;
        private System.Windows.Forms.BindingSource personAvaiableGroupBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonRichTextBox kryptonRichTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonButton removeKryptonButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton addKryptonButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    }
}
