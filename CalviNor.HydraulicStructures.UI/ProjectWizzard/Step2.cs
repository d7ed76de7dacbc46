/*
 * Collects run settings into a ModuleModel through WinForms data binding and passes it to the
 * surrounding wizard. The constructor loads weather-condition scenarios into a list-backed binding
 * source that drives the combo box. Each forward entry either binds the wizard's existing model
 * and restores its scenario by name, or binds a fresh model with a default name and dates. Event
 * handlers tie the channel options to the reservoir options and adjust the start instant, and
 * OnNext blocks a reversed date range. The scenario name reaches the model only when ModuleModel
 * is read, which OnNext and every handler do.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.HydraulicStructures.Business.Modules;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;
using TSWizards;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    /// <summary>
    /// Wizard page for the run's name, dates, time steps, output options, hydrological scenario and
    /// process flags. All fields bind to the ModuleModel held by moduleModelBindingSource.
    /// </summary>
    public class Step2 : BaseStep
    {
        private ISessionScope scope; 

        /// <summary>
        /// Owns both binding sources, because they are created with it as their container, so
        /// Dispose releases them too.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private KryptonHeaderGroup kryptonHeaderGroup1;
        private KryptonRichTextBox kryptonRichTextBox1;
        private KryptonHeaderGroup kryptonHeaderGroup2;
        private KryptonTextBox kryptonTextBox1;
        private KryptonDateTimePicker kryptonDateTimePicker2;
        private KryptonDateTimePicker kryptonDateTimePicker1;
        private KryptonLabel kryptonLabel3;
        private KryptonLabel kryptonLabel2;
        private KryptonLabel kryptonLabel1;
        private KryptonHeaderGroup kryptonHeaderGroup3;
        private KryptonTextBox kryptonTextBox2;
        private KryptonTextBox kryptonTextBox3;
        private KryptonLabel kryptonLabel6;
        private KryptonLabel kryptonLabel5;
        private KryptonLabel kryptonLabel4;
        private KryptonCheckBox kryptonCheckBoxAlwaysOptimization;
        private KryptonCheckBox kryptonCheckBoxNaturalInflow;
        private KryptonCheckBox kryptonCheckBoxEcologicalFlow;
        private KryptonCheckBox kryptonCheckBoxChannelsEvaporation;
        private KryptonCheckBox kryptonCheckBoxReservoirsEvaporation;
        private KryptonCheckBox kryptonCheckBox1;
        /// <summary>
        /// Holds one model at a time; replacing its DataSource in OnShowStep rebinds every
        /// model-bound control at once.
        /// </summary>
        private System.Windows.Forms.BindingSource moduleModelBindingSource;
        private KryptonRichTextBox kryptonRichTextBoxDescription;
        private KryptonLabel kryptonLabel10;
        private KryptonLabel kryptonLabel9;
        private KryptonLabel kryptonLabel8;
        private KryptonTextBox kryptonTextBoxSimulationName;
        /// <summary>
        /// Its Current item is the combo's selection, because the combo uses this source both as
        /// its item list and for its Text binding.
        /// </summary>
        private System.Windows.Forms.BindingSource simulationScenarioBindingSource;
        private KryptonCheckBox kryptonCheckBoxChannelsPrecipitation;
        private KryptonCheckBox kryptonCheckBoxReservoirsPrecipitation;
        private KryptonComboBox kryptonComboBoxHidrologicalScenario;
        private KryptonLabel kryptonLabel7;
        private KryptonCheckBox kryptonCheckBox2;

        public ModuleModel ModuleModel
        {
            get
            {
                // Reading this property also copies the selected scenario's name into the model.
                // Callers therefore always get a model that matches the combo box.
                var model = moduleModelBindingSource.Current as ModuleModel;

                if (HidrologicalScenario != null && model != null)
                {
                    model.HidrologicalScenario = HidrologicalScenario.Name;
                }
                return moduleModelBindingSource.Current as ModuleModel; 
            }
        }

        public SimulationScenario HidrologicalScenario
        {
            get
            {
                // Null when no hydrologic scenario exists or none is selected.
                return simulationScenarioBindingSource.Current as SimulationScenario;
            }
        }

        public Step2(ISessionScope scope)
        {
            this.scope = scope; 

            InitializeComponent();

            Logo = UI.Properties.Resources.LogoTORRENIA;

            SharedDAL sharedDAL = new SharedDAL(scope);

            // The combo and HidrologicalScenario share this source's position, so picking an item
            // in the list moves Current.
            kryptonComboBoxHidrologicalScenario.DataSource = simulationScenarioBindingSource;

            // ToList gives a List, which implements IList. OnShowStep casts DataSource to IList to
            // restore the selection; a plain query would make that cast null and skip it.
            simulationScenarioBindingSource.DataSource = sharedDAL.SimulationScenario
                                .GetAllQueryable()
                                .Where(x => x.Type == SimulationScenario.SimulationScenarioTypes.WeatherConditions).ToList();
        }
        
        protected override void OnShowStep(ShowStepEventArgs e)
        {
            // Only forward moves rebind. Coming back from a later step keeps the current model and
            // edits.
            if (e.Direction == BaseWizard.StepDirection.Forward)
            {
                DlgCreateProjectWizzard baseWizzard = Wizard as DlgCreateProjectWizzard;

                if (baseWizzard != null && baseWizzard.SubSystem != null)
                {
                    // Matches by name, because the model stores only the scenario name, not the
                    // object.
                    var subSystemParameters = simulationScenarioBindingSource.DataSource as IList<SimulationScenario>;

                    if (subSystemParameters != null && subSystemParameters.Count > 0)
                    {
                        // If no name matches, the combo keeps whatever item it already shows, and
                        // the next read of ModuleModel overwrites the stored name with that item's
                        // name.
                        var hidrologicalScen = subSystemParameters.FirstOrDefault(x => x.Name == baseWizzard.ModuleModel.HidrologicalScenario);

                        if (hidrologicalScen != null)
                        {
                            kryptonComboBoxHidrologicalScenario.SelectedItem = hidrologicalScen; 
                        }
                    }
                    // Binds the wizard's own instance, so edits on this page change that object
                    // directly and are still there after going back and forward again.
                    moduleModelBindingSource.DataSource = baseWizzard.ModuleModel;
                    // Optimisation cannot be changed when editing an existing subsystem.
                    kryptonCheckBoxAlwaysOptimization.Enabled = false; 
                }
                else
                {

                    // Default window runs from 1 January to 1 October of the current year. The
                    // name uses the pattern yyyyMMdd-HH:mm inside angle brackets.
                    ModuleModel moduleModel = new ModuleModel(false)
                    {
                        ScenarioName = string.Format("<Scenario-{0}>", DateTime.Now.ToString("yyyyMMdd-HH:mm")),
                        StartInstant = new DateTime(DateTime.Now.Year, 1, 1),
                        EndInstant = new DateTime(DateTime.Now.Year, 10, 1),
                    };
                    // A new model is bound on each forward entry without a subsystem, so earlier
                    // edits on this page are replaced whenever the user arrives again from Step1.
                    moduleModelBindingSource.DataSource = moduleModel;
                }
            }
        }

        /// <summary>
        /// With EndInstant at 1 October 00:00, picking 30 September 12:00 gives 12 hours, so the
        /// value is written and bindings refresh. Picking 1 March gives 5,136 hours, so this
        /// handler writes nothing and the value is left to the picker's own StartInstant binding.
        /// </summary>
        private void kryptonDateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            // The model is written and bindings refreshed only when the picked start is less than
            // 24 hours before the end, or after it.
            if (ModuleModel.EndInstant.Subtract(kryptonDateTimePicker1.Value).TotalHours < 24)
            {
                ModuleModel.StartInstant = kryptonDateTimePicker1.Value;
                // false refreshes values only; the property list is unchanged.
                moduleModelBindingSource.ResetBindings(false); 
            }
        }

        /// <summary>
        /// Writes the model's channel flag straight from the reservoir box, so checking reservoirs
        /// turns channel evaporation on in both the model and the box, and unchecking turns both
        /// off. UseReservoirEvaporation itself is set only through the reservoir box's binding.
        /// </summary>
        private void kryptonCheckBoxReservoirsEvaporation_CheckedChanged(object sender, EventArgs e)
        {
            ModuleModel.UseChannelEvaporation = kryptonCheckBoxReservoirsEvaporation.Checked;
            // The channel option is available only while the reservoir option is on. Unchecking
            // reservoirs also clears channels.
            kryptonCheckBoxChannelsEvaporation.Enabled = kryptonCheckBoxReservoirsEvaporation.Checked;
            kryptonCheckBoxChannelsEvaporation.Checked = kryptonCheckBoxReservoirsEvaporation.Checked;
            kryptonCheckBoxChannelsEvaporation.Invalidate(); 
        }

        /// <summary>
        /// Reading ModuleModel in this check also stores the selected scenario name in the model
        /// before the wizard moves on.
        /// </summary>
        protected override void OnNext()
        {

            // Equal start and end pass. Returning without base.OnNext keeps the user on this page.
            if (ModuleModel.StartInstant > ModuleModel.EndInstant)
            {
                MessageBoxHandler.ShowWarningMessage("The dates are incorrect. \nThe End Instant must be higher then the Start Instant.", "Error in instants");

                
                return;
            }
            

            base.OnNext();
        }

        private void kryptonCheckBoxReservoirsPrecipitation_CheckStateChanged(object sender, EventArgs e)
        {
            // Writes the channel flag from the reservoir box's state. UseReservoirPrecipitation
            // itself is set only through that box's own binding.
            ModuleModel.UseChannelPrecipitation = kryptonCheckBoxReservoirsPrecipitation.Checked;
            // Same coupling as evaporation, but triggered by CheckStateChanged.
            kryptonCheckBoxChannelsPrecipitation.Enabled = kryptonCheckBoxReservoirsPrecipitation.Checked;
            kryptonCheckBoxChannelsPrecipitation.Checked = kryptonCheckBoxReservoirsPrecipitation.Checked;
            kryptonCheckBoxChannelsPrecipitation.Invalidate(); 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the three header groups and binds each input to a ModuleModel property by name.
        /// Both binding sources start with a Type as their data source, so these property names
        /// resolve before the constructor and OnShowStep assign real data. The combo shows Name and
        /// uses Description as its value. NextStep and PreviousStep name the neighbouring wizard
        /// pages.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step2));
            this.kryptonHeaderGroup1 = new KryptonHeaderGroup();
            this.kryptonRichTextBoxDescription = new KryptonRichTextBox();
            this.moduleModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonRichTextBox1 = new KryptonRichTextBox();
            this.kryptonLabel10 = new KryptonLabel();
            this.kryptonLabel9 = new KryptonLabel();
            this.kryptonLabel8 = new KryptonLabel();
            this.kryptonTextBoxSimulationName = new KryptonTextBox();
            this.kryptonHeaderGroup2 = new KryptonHeaderGroup();
            this.kryptonCheckBox1 = new KryptonCheckBox();
            this.kryptonLabel5 = new KryptonLabel();
            this.kryptonTextBox3 = new KryptonTextBox();
            this.kryptonTextBox2 = new KryptonTextBox();
            this.kryptonTextBox1 = new KryptonTextBox();
            this.kryptonLabel6 = new KryptonLabel();
            this.kryptonDateTimePicker2 = new KryptonDateTimePicker();
            this.kryptonDateTimePicker1 = new KryptonDateTimePicker();
            this.kryptonLabel3 = new KryptonLabel();
            this.kryptonLabel2 = new KryptonLabel();
            this.kryptonLabel4 = new KryptonLabel();
            this.kryptonLabel1 = new KryptonLabel();
            this.kryptonHeaderGroup3 = new KryptonHeaderGroup();
            this.kryptonComboBoxHidrologicalScenario = new KryptonComboBox();
            this.simulationScenarioBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel7 = new KryptonLabel();
            this.kryptonCheckBoxChannelsPrecipitation = new KryptonCheckBox();
            this.kryptonCheckBoxReservoirsPrecipitation = new KryptonCheckBox();
            this.kryptonCheckBoxAlwaysOptimization = new KryptonCheckBox();
            this.kryptonCheckBoxNaturalInflow = new KryptonCheckBox();
            this.kryptonCheckBox2 = new KryptonCheckBox();
            this.kryptonCheckBoxEcologicalFlow = new KryptonCheckBox();
            this.kryptonCheckBoxChannelsEvaporation = new KryptonCheckBox();
            this.kryptonCheckBoxReservoirsEvaporation = new KryptonCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.moduleModelBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxHidrologicalScenario)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simulationScenarioBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // Description
            // 
            resources.ApplyResources(this.Description, "Description");
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRichTextBoxDescription);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRichTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel10);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxSimulationName);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonRichTextBoxDescription
            // 
            this.kryptonRichTextBoxDescription.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.moduleModelBindingSource, "ScenarioDescription", true));
            resources.ApplyResources(this.kryptonRichTextBoxDescription, "kryptonRichTextBoxDescription");
            this.kryptonRichTextBoxDescription.Name = "kryptonRichTextBoxDescription";
            this.kryptonRichTextBoxDescription.StateNormal.Border.Draw = InheritBool.False;
            this.kryptonRichTextBoxDescription.StateNormal.Border.DrawBorders = PaletteDrawBorders.TopBottomLeftRight;
            // 
            // moduleModelBindingSource
            // 
            this.moduleModelBindingSource.DataSource = typeof(ModuleModel);
            // 
            // kryptonRichTextBox1
            // 
            resources.ApplyResources(this.kryptonRichTextBox1, "kryptonRichTextBox1");
            this.kryptonRichTextBox1.Name = "kryptonRichTextBox1";
            this.kryptonRichTextBox1.StateNormal.Border.Draw = InheritBool.False;
            this.kryptonRichTextBox1.StateNormal.Border.DrawBorders = PaletteDrawBorders.TopBottomLeftRight;
            // 
            // kryptonLabel10
            // 
            resources.ApplyResources(this.kryptonLabel10, "kryptonLabel10");
            this.kryptonLabel10.Name = "kryptonLabel10";
            this.kryptonLabel10.Values.Text = resources.GetString("kryptonLabel10.Values.Text");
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
            // kryptonTextBoxSimulationName
            // 
            this.kryptonTextBoxSimulationName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.moduleModelBindingSource, "ScenarioName", true));
            resources.ApplyResources(this.kryptonTextBoxSimulationName, "kryptonTextBoxSimulationName");
            this.kryptonTextBoxSimulationName.Name = "kryptonTextBoxSimulationName";
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonCheckBox1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTextBox3);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTextBox2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDateTimePicker2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDateTimePicker1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonCheckBox1
            // 
            this.kryptonCheckBox1.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.moduleModelBindingSource, "HDFOutput", true));
            this.kryptonCheckBox1.LabelStyle = LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBox1, "kryptonCheckBox1");
            this.kryptonCheckBox1.Name = "kryptonCheckBox1";
            this.kryptonCheckBox1.Values.Text = resources.GetString("kryptonCheckBox1.Values.Text");
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // kryptonTextBox3
            // 
            this.kryptonTextBox3.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.moduleModelBindingSource, "HDFStep", true));
            resources.ApplyResources(this.kryptonTextBox3, "kryptonTextBox3");
            this.kryptonTextBox3.Name = "kryptonTextBox3";
            // 
            // kryptonTextBox2
            // 
            this.kryptonTextBox2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.moduleModelBindingSource, "TimeSeriesStep", true));
            resources.ApplyResources(this.kryptonTextBox2, "kryptonTextBox2");
            this.kryptonTextBox2.Name = "kryptonTextBox2";
            // 
            // kryptonTextBox1
            // 
            this.kryptonTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.moduleModelBindingSource, "TimeStep", true));
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // kryptonDateTimePicker2
            // 
            this.kryptonDateTimePicker2.CalendarTodayDate = new System.DateTime(2012, 6, 21, 0, 0, 0, 0);
            resources.ApplyResources(this.kryptonDateTimePicker2, "kryptonDateTimePicker2");
            this.kryptonDateTimePicker2.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.moduleModelBindingSource, "EndInstant", true));
            this.kryptonDateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.kryptonDateTimePicker2.Name = "kryptonDateTimePicker2";
            // 
            // kryptonDateTimePicker1
            // 
            this.kryptonDateTimePicker1.CalendarTodayDate = new System.DateTime(2012, 6, 21, 0, 0, 0, 0);
            resources.ApplyResources(this.kryptonDateTimePicker1, "kryptonDateTimePicker1");
            this.kryptonDateTimePicker1.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.moduleModelBindingSource, "StartInstant", true));
            this.kryptonDateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.kryptonDateTimePicker1.Name = "kryptonDateTimePicker1";
            this.kryptonDateTimePicker1.ValueChanged += new System.EventHandler(this.kryptonDateTimePicker1_ValueChanged);
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonComboBoxHidrologicalScenario);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonCheckBoxChannelsPrecipitation);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonCheckBoxReservoirsPrecipitation);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonCheckBoxAlwaysOptimization);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonCheckBoxNaturalInflow);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonCheckBox2);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonCheckBoxEcologicalFlow);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonCheckBoxChannelsEvaporation);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonCheckBoxReservoirsEvaporation);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonComboBoxHidrologicalScenario
            // 
            this.kryptonComboBoxHidrologicalScenario.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.simulationScenarioBindingSource, "Name", true));
            this.kryptonComboBoxHidrologicalScenario.DisplayMember = "Name";
            this.kryptonComboBoxHidrologicalScenario.DropDownWidth = 180;
            resources.ApplyResources(this.kryptonComboBoxHidrologicalScenario, "kryptonComboBoxHidrologicalScenario");
            this.kryptonComboBoxHidrologicalScenario.Name = "kryptonComboBoxHidrologicalScenario";
            this.kryptonComboBoxHidrologicalScenario.ValueMember = "Description";
            // 
            // simulationScenarioBindingSource
            // 
            this.simulationScenarioBindingSource.DataSource = typeof(SimulationScenario);
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // kryptonCheckBoxChannelsPrecipitation
            // 
            this.kryptonCheckBoxChannelsPrecipitation.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.moduleModelBindingSource, "UseChannelPrecipitation", true));
            resources.ApplyResources(this.kryptonCheckBoxChannelsPrecipitation, "kryptonCheckBoxChannelsPrecipitation");
            this.kryptonCheckBoxChannelsPrecipitation.LabelStyle = LabelStyle.NormalControl;
            this.kryptonCheckBoxChannelsPrecipitation.Name = "kryptonCheckBoxChannelsPrecipitation";
            this.kryptonCheckBoxChannelsPrecipitation.Values.Text = resources.GetString("kryptonCheckBoxChannelsPrecipitation.Values.Text");
            // 
            // kryptonCheckBoxReservoirsPrecipitation
            // 
            this.kryptonCheckBoxReservoirsPrecipitation.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.moduleModelBindingSource, "UseReservoirPrecipitation", true));
            this.kryptonCheckBoxReservoirsPrecipitation.LabelStyle = LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxReservoirsPrecipitation, "kryptonCheckBoxReservoirsPrecipitation");
            this.kryptonCheckBoxReservoirsPrecipitation.Name = "kryptonCheckBoxReservoirsPrecipitation";
            this.kryptonCheckBoxReservoirsPrecipitation.Values.Text = resources.GetString("kryptonCheckBoxReservoirsPrecipitation.Values.Text");
            this.kryptonCheckBoxReservoirsPrecipitation.CheckStateChanged += new System.EventHandler(this.kryptonCheckBoxReservoirsPrecipitation_CheckStateChanged);
            // 
            // kryptonCheckBoxAlwaysOptimization
            // 
            this.kryptonCheckBoxAlwaysOptimization.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.moduleModelBindingSource, "UseOptimization", true));
            this.kryptonCheckBoxAlwaysOptimization.LabelStyle = LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxAlwaysOptimization, "kryptonCheckBoxAlwaysOptimization");
            this.kryptonCheckBoxAlwaysOptimization.Name = "kryptonCheckBoxAlwaysOptimization";
            this.kryptonCheckBoxAlwaysOptimization.Values.Text = resources.GetString("kryptonCheckBoxAlwaysOptimization.Values.Text");
            // 
            // kryptonCheckBoxNaturalInflow
            // 
            this.kryptonCheckBoxNaturalInflow.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.moduleModelBindingSource, "UseReservoirNaturalInflow", true));
            this.kryptonCheckBoxNaturalInflow.LabelStyle = LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxNaturalInflow, "kryptonCheckBoxNaturalInflow");
            this.kryptonCheckBoxNaturalInflow.Name = "kryptonCheckBoxNaturalInflow";
            this.kryptonCheckBoxNaturalInflow.Values.Text = resources.GetString("kryptonCheckBoxNaturalInflow.Values.Text");
            // 
            // kryptonCheckBox2
            // 
            this.kryptonCheckBox2.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.moduleModelBindingSource, "CalculateEnergy", true));
            resources.ApplyResources(this.kryptonCheckBox2, "kryptonCheckBox2");
            this.kryptonCheckBox2.LabelStyle = LabelStyle.NormalControl;
            this.kryptonCheckBox2.Name = "kryptonCheckBox2";
            this.kryptonCheckBox2.Values.Text = resources.GetString("kryptonCheckBox2.Values.Text");
            // 
            // kryptonCheckBoxEcologicalFlow
            // 
            this.kryptonCheckBoxEcologicalFlow.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.moduleModelBindingSource, "UseEcologicalFlow", true));
            this.kryptonCheckBoxEcologicalFlow.LabelStyle = LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxEcologicalFlow, "kryptonCheckBoxEcologicalFlow");
            this.kryptonCheckBoxEcologicalFlow.Name = "kryptonCheckBoxEcologicalFlow";
            this.kryptonCheckBoxEcologicalFlow.Values.Text = resources.GetString("kryptonCheckBoxEcologicalFlow.Values.Text");
            // 
            // kryptonCheckBoxChannelsEvaporation
            // 
            this.kryptonCheckBoxChannelsEvaporation.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.moduleModelBindingSource, "UseChannelEvaporation", true));
            resources.ApplyResources(this.kryptonCheckBoxChannelsEvaporation, "kryptonCheckBoxChannelsEvaporation");
            this.kryptonCheckBoxChannelsEvaporation.LabelStyle = LabelStyle.NormalControl;
            this.kryptonCheckBoxChannelsEvaporation.Name = "kryptonCheckBoxChannelsEvaporation";
            this.kryptonCheckBoxChannelsEvaporation.Values.Text = resources.GetString("kryptonCheckBoxChannelsEvaporation.Values.Text");
            // 
            // kryptonCheckBoxReservoirsEvaporation
            // 
            this.kryptonCheckBoxReservoirsEvaporation.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.moduleModelBindingSource, "UseReservoirEvaporation", true));
            this.kryptonCheckBoxReservoirsEvaporation.LabelStyle = LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBoxReservoirsEvaporation, "kryptonCheckBoxReservoirsEvaporation");
            this.kryptonCheckBoxReservoirsEvaporation.Name = "kryptonCheckBoxReservoirsEvaporation";
            this.kryptonCheckBoxReservoirsEvaporation.Values.Text = resources.GetString("kryptonCheckBoxReservoirsEvaporation.Values.Text");
            this.kryptonCheckBoxReservoirsEvaporation.CheckedChanged += new System.EventHandler(this.kryptonCheckBoxReservoirsEvaporation_CheckedChanged);
            // 
            // Step2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.kryptonHeaderGroup3);
            this.Controls.Add(this.kryptonHeaderGroup2);
            this.Controls.Add(this.kryptonHeaderGroup1);
            this.Name = "Step2";
            this.NextStep = "Step3";
            this.PreviousStep = "Step1";
            this.Controls.SetChildIndex(this.Description, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup1, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup2, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.moduleModelBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxHidrologicalScenario)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simulationScenarioBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
