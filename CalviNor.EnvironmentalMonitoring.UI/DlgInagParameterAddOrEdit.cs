/*
 * Edits one InagParameter in a dialog, linking it to a shared Parameter and to an agency ID and
 * name. On load, the parameter combo is filled from the shared DAL sorted by name and the picker
 * list from an import file, and then the edited object is bound to the controls. Two radio buttons
 * route through EnablePanel, so that either the list picker or the typed ID and name fields are
 * active. On OK, a picked entry is copied onto the object, and then the object view validates and
 * saves it. Any errors keep the dialog open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using CalviNor.EnvironmentalMonitoring.DAL;
using PT.FrameworkIntegration.DAL;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.Utils;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.EnvironmentalMonitoring.UI
{
    /// <summary>
    /// Dialog that links a monitored parameter to an agency code and name, taken either from the
    /// imported list or typed in by hand.
    /// </summary>
    public class DlgInagParameterAddOrEdit : CalviNor.Generic.UI.Controls.GenericDetailForm
    {
        #region Private Variables

        /// <summary>
        /// Holds the edited object together with every stored InagParameter and the validator. Load
        /// reads BusinessObject from it, and btnOK_Click saves through it.
        /// </summary>
        private GenericObjectView<InagParameter> domainObjectOV;

        private IContainer components;
        private KryptonHeaderGroup kryptonHeaderGroup1;
        private KryptonComboBox parameterKryptonComboBox;
        private BindingSource inagParameterBindingSource;
        private TextBox inagIDTextBox;
        private KryptonLabel kryptonLabel4;
        private KryptonLabel kryptonLabel3;
        private KryptonTextBox inagNameKryptonTextBox;
        private KryptonLabel kryptonLabel5;
        private BindingSource parameterBindingSource;
        private KryptonLabel kryptonLabel6;
        private KryptonRadioButton kryptonRadioButtonNewInagParameter;
        private KryptonRadioButton kryptonRadioButtonFromFile;
        private KryptonComboBox inagParametrKryptonComboBox;
        private BindingSource inagParameterListBindingSource;

        #endregion

        #region Constructor

        public DlgInagParameterAddOrEdit(ISessionScope scope, InagParameter domainObject)
            : base()
        {
            // Creates the controls and binding sources, which Load later fills.
            InitializeComponent();

            this.scope = scope;

            IEnvironmentalMonitoringDAL emDAL = new EnvironmentalMonitoringDAL(scope);
            // Built in the constructor because both Load and btnOK_Click read BusinessObject from
            // it.
            domainObjectOV = new GenericObjectView<InagParameter>(scope,domainObject,emDAL.InagParameter.GetAll(),new GenericObjectView<InagParameter>.ObjectValidatorDelegate(ObjectValidator.ValidateInagParameter));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The two lists are filled before inagParameterBindingSource receives the edited object,
        /// so the parameter combo already holds its items when its SelectedValue binding to
        /// Parameter is applied.
        /// </summary>
        private void DlgInagParameterAddOrEdit_Load(object sender, EventArgs e)
        {
            ISharedDAL sharedDAL = new SharedDAL(scope);
            IEnvironmentalMonitoringDAL environmentalMonitoringDAL = new EnvironmentalMonitoringDAL(scope);

            // Load Parameters ComboBox 
            var parameters = sharedDAL.Parameter.GetSortByName();
            // Feeds parameterKryptonComboBox, whose SelectedValue is bound to the edited object's
            // Parameter.
            parameterBindingSource.DataSource = parameters;

            // Load Inag Parameters from file 

            var inagParametersFromFile = INAGImportFiles.LoadInagParametersFromFile();
            // Feeds inagParametrKryptonComboBox. Its Current entry is what btnOK_Click copies when
            // the file option is checked.
            inagParameterListBindingSource.DataSource = inagParametersFromFile;

            
            // The handler is attached before Checked is set, so EnablePanel runs and the typed
            // fields start disabled.
            kryptonRadioButtonFromFile.CheckedChanged += kryptonRadioButtonFromFile_CheckedChanged;
            kryptonRadioButtonFromFile.Checked = true;


            // If needed, initialize domain object
            if (domainObjectOV.BusinessObject.ID == 0)
            {
                // Needs at least one parameter; a new entry defaults to the first one sorted by
                // name.
                domainObjectOV.BusinessObject.Parameter = parameters[0];
            }
            else
            {
                // Existing entries open in manual mode; checking this button unchecks the file
                // option, whose handler then enables the typed fields.
                kryptonRadioButtonNewInagParameter.Checked = true;
            }
            // Load DataBindings
            inagParameterBindingSource.DataSource = domainObjectOV.BusinessObject;
            
            // Reconnect the Domain object with the Session Scope
            scope.Reconnect(domainObjectOV.BusinessObject);
        }

        /// <summary>
        /// Raised on both check and uncheck, so choosing manual mode, which unchecks this button,
        /// runs EnablePanel(false).
        /// </summary>
        void kryptonRadioButtonFromFile_CheckedChanged(object sender, EventArgs e)
        {
            EnablePanel(kryptonRadioButtonFromFile.Checked);
        }

        /// <summary>
        /// true enables only the imported-list picker; false enables only the typed ID and name
        /// fields.
        /// </summary>
        private void EnablePanel(bool enable)
        {
            // Labels and inputs switch together, so exactly one way of entering the agency values
            // is usable at a time.
            kryptonLabel3.Enabled = !enable;
            kryptonLabel4.Enabled = !enable;
            inagIDTextBox.Enabled = !enable;
            inagNameKryptonTextBox.Enabled = !enable;
            kryptonLabel6.Enabled = enable;
            inagParametrKryptonComboBox.Enabled = enable;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Runs the base OK handler only after a successful save. Every failing path sets
        /// DialogResult to None and returns early.
        /// </summary>
        protected override void btnOK_Click(object sender, EventArgs e)
        {

            // Populate domain object propertie
            if (kryptonRadioButtonFromFile.Checked)
            {
                // Needs an entry selected in the imported list; its ID and name replace whatever
                // the bound text boxes hold.
                InagParameter param = (InagParameter) inagParameterListBindingSource.Current;
                if (param == null)
                {
                    // The same resource string serves as both the message and the caption.
                    MessageBox.Show(Properties.Resources.DlgInagParameterAddOrEdit_btnOK_Click_Invalid_Parameter, Properties.Resources.DlgInagParameterAddOrEdit_btnOK_Click_Invalid_Parameter,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning here skips validation, so nothing is saved while no entry is
                    // selected.
                    DialogResult = DialogResult.None;
                    return;
                }
                domainObjectOV.BusinessObject.InagID = param.InagID;
                domainObjectOV.BusinessObject.InagName = param.InagName;
                // The typed fields show the copied ID and name, so that closing, which validates them, writes the same back.
                inagParameterBindingSource.ResetBindings(false);
            }


            // Validate the domain object
            string errors = domainObjectOV.ValidateAndSaveObject();

            // An empty string means the object passed validation and was saved.
            if (errors != String.Empty)
            {
                // errors is the text returned by ValidateAndSaveObject, shown as is.
                MessageBox.Show(errors, Properties.Resources.DlgInagParameterAddOrEdit_btnOK_Click_Invalid_Parameter,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Keeps the dialog open so the user can correct the entry.
                DialogResult = DialogResult.None;
                return;
            }

            // Reached only after a successful save.
            base.btnOK_Click(sender, e);
        }

        /// <summary>
        /// The designer container owns the three binding sources created with it, so disposing it
        /// releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Setting a type as the DataSource of a binding source only gives it a schema for the
        /// bindings. Load replaces each one with real data. inagParameterBindingSource binds the ID
        /// box, the name box and the parameter combo to the edited object.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgInagParameterAddOrEdit));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.inagParametrKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.inagParameterListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonRadioButtonNewInagParameter = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonRadioButtonFromFile = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.inagNameKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.inagParameterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.parameterKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.parameterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.inagIDTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inagParametrKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inagParameterListBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inagParameterBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterBindingSource)).BeginInit();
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.inagParametrKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRadioButtonNewInagParameter);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRadioButtonFromFile);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.inagNameKryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.parameterKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.inagIDTextBox);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // inagParametrKryptonComboBox
            // 
            this.inagParametrKryptonComboBox.DataSource = this.inagParameterListBindingSource;
            this.inagParametrKryptonComboBox.DisplayMember = "InagName";
            this.inagParametrKryptonComboBox.DropDownWidth = 252;
            resources.ApplyResources(this.inagParametrKryptonComboBox, "inagParametrKryptonComboBox");
            this.inagParametrKryptonComboBox.Name = "inagParametrKryptonComboBox";
            // 
            // inagParameterListBindingSource
            // 
            this.inagParameterListBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.InagParameter);
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // kryptonRadioButtonNewInagParameter
            // 
            resources.ApplyResources(this.kryptonRadioButtonNewInagParameter, "kryptonRadioButtonNewInagParameter");
            this.kryptonRadioButtonNewInagParameter.Name = "kryptonRadioButtonNewInagParameter";
            this.kryptonRadioButtonNewInagParameter.Values.Text = resources.GetString("kryptonRadioButtonNewInagParameter.Values.Text");
            // 
            // kryptonRadioButtonFromFile
            // 
            resources.ApplyResources(this.kryptonRadioButtonFromFile, "kryptonRadioButtonFromFile");
            this.kryptonRadioButtonFromFile.Name = "kryptonRadioButtonFromFile";
            this.kryptonRadioButtonFromFile.Values.Text = resources.GetString("kryptonRadioButtonFromFile.Values.Text");
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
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
            // inagNameKryptonTextBox
            // 
            this.inagNameKryptonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.inagParameterBindingSource, "InagName", true));
            resources.ApplyResources(this.inagNameKryptonTextBox, "inagNameKryptonTextBox");
            this.inagNameKryptonTextBox.Name = "inagNameKryptonTextBox";
            // 
            // inagParameterBindingSource
            // 
            this.inagParameterBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.InagParameter);
            // 
            // parameterKryptonComboBox
            // 
            this.parameterKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.inagParameterBindingSource, "Parameter", true));
            this.parameterKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.inagParameterBindingSource, "ParameterName", true));
            this.parameterKryptonComboBox.DataSource = this.parameterBindingSource;
            this.parameterKryptonComboBox.DisplayMember = "Name";
            this.parameterKryptonComboBox.DropDownWidth = 121;
            resources.ApplyResources(this.parameterKryptonComboBox, "parameterKryptonComboBox");
            this.parameterKryptonComboBox.Name = "parameterKryptonComboBox";
            // 
            // parameterBindingSource
            // 
            this.parameterBindingSource.DataSource = typeof(CalviNor.Shared.Domain.Parameter);
            // 
            // inagIDTextBox
            // 
            this.inagIDTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.inagParameterBindingSource, "InagID", true));
            resources.ApplyResources(this.inagIDTextBox, "inagIDTextBox");
            this.inagIDTextBox.Name = "inagIDTextBox";
            // 
            // DlgInagParameterAddOrEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgInagParameterAddOrEdit";
            this.Load += new System.EventHandler(this.DlgInagParameterAddOrEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.inagParametrKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inagParameterListBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inagParameterBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
