namespace CalviNor.HydraulicStructures.UI
{
	partial class DlgPumpDetails
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPumpDetails));
			this.kryptonHeaderGroup1 = new global::ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
			this.kryptonComboBox1 = new global::ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.pump_PumpStatusTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.kryptonLabel3 = new global::ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel9 = new global::ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel8 = new global::ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel5 = new global::ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel7 = new global::ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonTextBox6 = new global::ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.pumpBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.kryptonTextBox5 = new global::ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.kryptonTextBox4 = new global::ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.kryptonTextBox2 = new global::ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.kryptonRichTextBox1 = new global::ComponentFactory.Krypton.Toolkit.KryptonRichTextBox();
			this.kryptonLabelDescription = new global::ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabelName = new global::ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonTextBoxName = new global::ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
			this.kryptonHeaderGroup1.Panel.SuspendLayout();
			this.kryptonHeaderGroup1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pump_PumpStatusTypesBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pumpBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.kryptonHeaderGroup1);
			// 
			// kryptonHeaderGroup1
			// 
			this.kryptonHeaderGroup1.HeaderStylePrimary = global::ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
			resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
			this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
			this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
			// 
			// kryptonHeaderGroup1.Panel
			// 
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBox1);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel9);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel8);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel7);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox6);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox5);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox4);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox2);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRichTextBox1);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelDescription);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelName);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxName);
			this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
			this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
			// 
			// kryptonComboBox1
			// 
			this.kryptonComboBox1.DataSource = this.pump_PumpStatusTypesBindingSource;
			this.kryptonComboBox1.DropDownWidth = 202;
			resources.ApplyResources(this.kryptonComboBox1, "kryptonComboBox1");
			this.kryptonComboBox1.Name = "kryptonComboBox1";
			// 
			// pump_PumpStatusTypesBindingSource
			// 
			this.pump_PumpStatusTypesBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.Pump.PumpStatusTypes);
			// 
			// kryptonLabel3
			// 
			resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
			this.kryptonLabel3.Name = "kryptonLabel3";
			this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
			// 
			// kryptonLabel9
			// 
			resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
			this.kryptonLabel9.Name = "kryptonLabel9";
			this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
			// 
			// kryptonLabel8
			// 
			resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
			this.kryptonLabel8.Name = "kryptonLabel8";
			this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
			// 
			// kryptonLabel5
			// 
			resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
			this.kryptonLabel5.Name = "kryptonLabel5";
			this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
			// 
			// kryptonLabel7
			// 
			resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
			this.kryptonLabel7.Name = "kryptonLabel7";
			this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
			// 
			// kryptonTextBox6
			// 
			this.kryptonTextBox6.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.pumpBindingSource, "HeadLoss", true));
			resources.ApplyResources(this.kryptonTextBox6, "kryptonTextBox6");
			this.kryptonTextBox6.Name = "kryptonTextBox6";
			// 
			// pumpBindingSource
			// 
			this.pumpBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.Pump);
			// 
			// kryptonTextBox5
			// 
			this.kryptonTextBox5.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.pumpBindingSource, "NominalHeight", true));
			resources.ApplyResources(this.kryptonTextBox5, "kryptonTextBox5");
			this.kryptonTextBox5.Name = "kryptonTextBox5";
			// 
			// kryptonTextBox4
			// 
			this.kryptonTextBox4.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.pumpBindingSource, "Efficiency", true));
			resources.ApplyResources(this.kryptonTextBox4, "kryptonTextBox4");
			this.kryptonTextBox4.Name = "kryptonTextBox4";
			// 
			// kryptonTextBox2
			// 
			this.kryptonTextBox2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.pumpBindingSource, "NominalFlow", true));
			resources.ApplyResources(this.kryptonTextBox2, "kryptonTextBox2");
			this.kryptonTextBox2.Name = "kryptonTextBox2";
			// 
			// kryptonRichTextBox1
			// 
			this.kryptonRichTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.pumpBindingSource, "Description", true));
			resources.ApplyResources(this.kryptonRichTextBox1, "kryptonRichTextBox1");
			this.kryptonRichTextBox1.Name = "kryptonRichTextBox1";
			// 
			// kryptonLabelDescription
			// 
			resources.ApplyResources(this.kryptonLabelDescription, "kryptonLabelDescription");
			this.kryptonLabelDescription.Name = "kryptonLabelDescription";
			this.kryptonLabelDescription.Values.Text = resources.GetString("kryptonLabelDescription.Values.Text");
			// 
			// kryptonLabelName
			// 
			resources.ApplyResources(this.kryptonLabelName, "kryptonLabelName");
			this.kryptonLabelName.Name = "kryptonLabelName";
			this.kryptonLabelName.Values.Text = resources.GetString("kryptonLabelName.Values.Text");
			// 
			// kryptonTextBoxName
			// 
			this.kryptonTextBoxName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.pumpBindingSource, "Name", true));
			resources.ApplyResources(this.kryptonTextBoxName, "kryptonTextBoxName");
			this.kryptonTextBoxName.Name = "kryptonTextBoxName";
			// 
			// DlgPumpDetails
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Name = "DlgPumpDetails";
			this.Load += new System.EventHandler(this.DlgPumpDetails_Load);
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
			this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
			this.kryptonHeaderGroup1.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
			this.kryptonHeaderGroup1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pump_PumpStatusTypesBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pumpBindingSource)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
		private ComponentFactory.Krypton.Toolkit.KryptonRichTextBox kryptonRichTextBox1;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelDescription;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelName;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxName;
		private System.Windows.Forms.BindingSource pumpBindingSource;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
		private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBox1;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox6;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox5;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox4;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox2;
		private System.Windows.Forms.BindingSource pump_PumpStatusTypesBindingSource;
	}
}
