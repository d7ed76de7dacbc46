namespace MOHID.Studio.UI.ModuleProperties
{
    partial class ModulePropertiesForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModulePropertiesForm));
            this.textEditorControl1 = new ICSharpCode.TextEditor.TextEditorControl();
            this.propertyGridControl1 = new CalviNor.Generic.PropertyGridControl();
            this.SuspendLayout();
            // 
            // textEditorControl1
            // 
            this.textEditorControl1.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            resources.ApplyResources(this.textEditorControl1, "textEditorControl1");
            this.textEditorControl1.IsReadOnly = false;
            this.textEditorControl1.Name = "textEditorControl1";
            this.textEditorControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textEditorControl1_KeyDown);
            // 
            // propertyGridControl1
            // 
            resources.ApplyResources(this.propertyGridControl1, "propertyGridControl1");
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.propertyGridControl1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridControl1_PropertyValueChanged);
            // 
            // ModulePropertiesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.propertyGridControl1);
            this.Controls.Add(this.textEditorControl1);
            this.Name = "ModulePropertiesForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ModulePropertiesForm_FormClosing);
            this.Load += new System.EventHandler(this.ModulePropertiesForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModulePropertiesForm_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion

        private ICSharpCode.TextEditor.TextEditorControl textEditorControl1;
        private CalviNor.Generic.PropertyGridControl propertyGridControl1;
    }
}
