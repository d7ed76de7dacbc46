/*
 * Shows monthly water-need series for each crop group in an editable grid, and rebuilds crop
 * groups from the edited series. On load, the series come either from the wizard's existing
 * subsystem or from the database, using the scenario chosen in the combo box plus a scenario whose
 * name contains "Real". A radio button switches the grid between the non-"Real" and the "Real"
 * series. Users can scale selected cells by a percentage or reload the defaults of the chosen
 * scenario. CropGroups then reads the same shared list of series.
 */
namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    using CalviNor.HydraulicStructures.Business;
    using CalviNor.HydraulicStructures.DAL;
    using CalviNor.HydraulicStructures.Domain;
    using CalviNor.HydraulicStructures.UI.Properties;
    using CalviNor.Generic.UI.Controls;
    using CalviNor.GIS.UI;
    using CalviNor.Shared.DAL;
    using CalviNor.Shared.Domain;
    using CalviNor.Utils;
    using CalviNor.Utils.DAL;
    using ComponentFactory.Krypton.Toolkit;
    using PT.FrameworkIntegration.DAL;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using TSWizards;

    public partial class Step403 : BaseStep
    {
        /// <summary>
        /// Set in OnLoad, so it is null before that and also when Wizard is not a
        /// DlgCreateProjectWizzard; createSeries then takes the database path.
        /// </summary>
        private DlgCreateProjectWizzard baseWizzard = null;
        /// <summary>
        /// Filled once by createSeries and read by CropGroups. The grid is bound to filtered lists
        /// of these same helper objects, so edits made in the grid land in this list.
        /// </summary>
        private IList<MonthlyCiclicTimeSeriesHelper> monthlyCiclicConsumptionSeries = new List<MonthlyCiclicTimeSeriesHelper>();
        private ISessionScope scope;

        /// <summary>
        /// Builds one new CropGroup per distinct helper Name, copying the representative culture
        /// and crops from the database group with the same CultureGroup. First throws if no
        /// database group matches. Each helper then adds a WaterNeeds to its group. For example,
        /// helpers "Maize" (scenario A) and "Maize" (a "Real" scenario) yield one group holding a
        /// "Theoric" and a "Real" WaterNeeds.
        /// </summary>
        public IList<CropGroup> CropGroups
        {
            get
            {
                ISharedDAL sharedDAL = new SharedDAL(scope);
                IHydraulicStructuresDAL hydraulicStructuresDAL = new HydraulicStructuresDAL(scope);
                IList<CropGroup> cropGroups = hydraulicStructuresDAL.CropGroup.GetAll();

                IList<CropGroup> finalCropGroups = new List<CropGroup>();
                CropGroup finalOrExistingCropGroup;

                foreach (var monthlyCiclicTimeSeriesHelper in monthlyCiclicConsumptionSeries)
                {
                    // At most one group per name is ever added here, so SingleOrDefault finds
                    // either nothing or the group already built for an earlier helper of the same
                    // name.
                    finalOrExistingCropGroup = finalCropGroups.Where(cg => cg.CultureGroup == monthlyCiclicTimeSeriesHelper.Name).SingleOrDefault();
                    if (finalOrExistingCropGroup == null)
                    {
                        // Commas are turned into dots on both sides before comparing, so names
                        // that differ only in that separator still match.
                        CropGroup existingCropGroup = cropGroups.Where(x => x.CultureGroup.Replace(",", ".") == monthlyCiclicTimeSeriesHelper.Name.Replace(",", ".")).First();
                        finalOrExistingCropGroup = new CropGroup(monthlyCiclicTimeSeriesHelper.Name, existingCropGroup.RepresentativeCulture);
                        foreach (Crop crop in existingCropGroup.Crops)
                        {
                            finalOrExistingCropGroup.AddCrop(crop);
                        }

                        finalCropGroups.Add(finalOrExistingCropGroup);
                    }

                    WaterNeeds waterNeeds = null;
                    // Any scenario whose name merely contains "Real" counts as real; every other
                    // scenario is collapsed into a new "Theoric" scenario.
                    if (monthlyCiclicTimeSeriesHelper.BaseTimeSeries.SimulationScenario.Name.Contains("Real"))
                        waterNeeds = new WaterNeeds(finalOrExistingCropGroup, new SimulationScenario("Real"));
                    else
                        waterNeeds = new WaterNeeds(finalOrExistingCropGroup, new SimulationScenario("Theoric"));
                      
                    // This takes the helper's current BaseTimeSeries, which kryptonButton1_Click
                    // may have replaced with database defaults.
                    waterNeeds.WaterNeedsValues = monthlyCiclicTimeSeriesHelper.BaseTimeSeries;
                    finalOrExistingCropGroup.AddWaterNeeds(waterNeeds);
                }

                return finalCropGroups;
            }
        }

        public IList<IrrigationMethod> IrrigationMethods
        {
            get
            {
                IHydraulicStructuresDAL hydraulicStructuresDAL = new HydraulicStructuresDAL(scope);
                return hydraulicStructuresDAL.IrrigationMethod.GetAll();
            }
        }

        public Step403(ISessionScope scope)
        {
            // Every DAL created later in this step uses this same scope.
            this.scope = scope;
            InitializeComponent();
            kryptonHeaderGroup1.BringToFront();
        }

        protected override void OnLoad(EventArgs e) 
        {
            this.baseWizzard = this.Wizard as DlgCreateProjectWizzard;

            ISharedDAL sharedDAL = new SharedDAL(scope);
            // This must run before createSeries, which reads
            // simulationScenarioBindingSource.Current to pick the database series. Scenarios with
            // "Real" in the name are excluded from the combo box.
            simulationScenarioBindingSource.DataSource = sharedDAL.SimulationScenario.GetAllQueryable().Where(x => x.Type == SimulationScenario.SimulationScenarioTypes.WaterNeeds && !x.Name.Contains("Real")).ToList();
            // This replaces the designer's "Description" display member, so the combo shows
            // scenario names.
            kryptonComboBox1.DisplayMember = "Name";


            createSeries();
            updateDataGrid();
        }

        private void createSeries()
        {
            IList<CropGroup> cropGroups;
            MonthlyCiclicTimeSeriesHelper monthlyCiclicTimeSeriesHelper;

            // Subsystem path: each stored WaterNeeds becomes one helper. Its scenario is copied
            // onto the series so the "Real" name filters used elsewhere can read it. The combo and
            // reset button are disabled because database defaults are not used here.
            if (baseWizzard != null && baseWizzard.SubSystem != null)
            {
                cropGroups = baseWizzard.SubSystem.CropGroups;
                foreach (CropGroup cropGroup in cropGroups)
                {
                    foreach (WaterNeeds waterNeeds in cropGroup.WaterNeeds)
                    {

                        waterNeeds.WaterNeedsValues.IsCyclic = true;
                        waterNeeds.WaterNeedsValues.SimulationScenario = waterNeeds.SimulationScenario;
                        monthlyCiclicTimeSeriesHelper = new MonthlyCiclicTimeSeriesHelper(waterNeeds.WaterNeedsValues, cropGroup.CultureGroup, 2.592e+09);
                        monthlyCiclicConsumptionSeries.Add(monthlyCiclicTimeSeriesHelper);
                    }
                }
                kryptonComboBox1.Enabled = false;
                kryptonButton1.Enabled = false;
            }
            else
            {
                ISharedDAL sharedDAL = new SharedDAL(scope);
                IHydraulicStructuresDAL hydraulicStructuresDAL = new HydraulicStructuresDAL(scope);
                cropGroups = hydraulicStructuresDAL.CropGroup.GetAll();

                foreach (CropGroup cropGroup in cropGroups)
                {
                    // Database path: each crop group contributes up to two helpers, one for the
                    // selected scenario and one for the first scenario whose name contains "Real".
                    // A group with neither contributes nothing.
                    WaterNeeds waterNeeds = hydraulicStructuresDAL.WaterNeeds.GetAllQueryable().Where(x => x.CropGroup == cropGroup && x.SimulationScenario == (SimulationScenario)simulationScenarioBindingSource.Current).FirstOrDefault();                    
                    if(waterNeeds!=null)
                        monthlyCiclicConsumptionSeries.Add(new MonthlyCiclicTimeSeriesHelper(waterNeeds.WaterNeedsValues, cropGroup.CultureGroup, 2.592e+09));

                    waterNeeds = hydraulicStructuresDAL.WaterNeeds.GetAllQueryable().Where(x => x.CropGroup == cropGroup && x.SimulationScenario.Name.Contains("Real")).FirstOrDefault();
                    if(waterNeeds!=null)
                        monthlyCiclicConsumptionSeries.Add(new MonthlyCiclicTimeSeriesHelper(waterNeeds.WaterNeedsValues, cropGroup.CultureGroup, 2.592e+09));
                }
            }
        }

        protected override void OnNext()
        {
            base.OnNext();
        }

        protected override void OnShowStep(ShowStepEventArgs e)
        {

        }        

        private void kryptonButtonApplyToMonth_Click(object sender, EventArgs e)
        {           
            // Nothing can be scaled without a selection, so the step only warns and returns.
            if (kryptonDataGridView1.SelectedCells.Count == 0)
            {
                MessageBoxHandler.ShowWarningMessage(Resources.Step302_kryptonButtonApplyToMonth_Click_A_2, Resources.Step302_kryptonButtonApplyToMonth_Click_Information);

                return;
            }

            decimal factorValue = kryptonNumericUpDownFactorValue.Value;
            // The factor is a percentage. With 20 a cell of 100 becomes 100 × (20/100 + 1) = 120,
            // and the minimum of -100 turns any cell into 0.
            DialogResult dr1 = MessageBox.Show(string.Format(Resources.Step302_kryptonButtonApplyToMonth_Click_1, factorValue), Resources.Step302_kryptonButtonApplyToMonth_Click_Apply_factor_, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dr1 == DialogResult.Yes)
            {
                foreach (DataGridViewCell cell in kryptonDataGridView1.SelectedCells.Cast<DataGridViewCell>())
                {
                    // Column 0 is the read-only name column, whose text cannot be scaled.
                    if (cell.ColumnIndex == 0)
                        continue;
                    double currentValue = ((double)cell.Value);
                    cell.Value = currentValue * (double)((factorValue / 100) + 1);
                }


                // Refreshes the grid so it shows the values just written back through the bound
                // cells.
                monthlyCiclicTimeSeriesHelperBindingSource.ResetBindings(false);
            }
        }

        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Apply default value of selected scenario to all cultures?", "Reset data", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ISharedDAL sharedDAL = new SharedDAL(scope);
                IHydraulicStructuresDAL hydraulicStructuresDAL = new HydraulicStructuresDAL(scope);
                IList<CropGroup> cropGroups = hydraulicStructuresDAL.CropGroup.GetAll();

                // Only non-"Real" helpers are reset. Each takes the database series for its
                // culture-group name under the currently selected scenario; SingleOrDefault throws
                // if several match and leaves the helper unchanged if none does.
                foreach (MonthlyCiclicTimeSeriesHelper aux in monthlyCiclicConsumptionSeries.Where(x=>!x.BaseTimeSeries.SimulationScenario.Name.Contains("Real")))
                {
                    WaterNeeds waterNeeds = hydraulicStructuresDAL.WaterNeeds.GetAllQueryable().Where(x => x.CropGroup.CultureGroup == aux.Name && x.SimulationScenario == (SimulationScenario)simulationScenarioBindingSource.Current).SingleOrDefault();                    
                    if (waterNeeds != null)
                        aux.BaseTimeSeries = waterNeeds.WaterNeedsValues;
                }
            }

            // Runs whatever the answer to the question, so the grid is always rebound.
            updateDataGrid();

        }

        private void updateDataGrid()
        {
            // Rebinds to a new filtered list of the same helper objects. With kryptonRadioButton1
            // checked, the non-"Real" series are shown; otherwise the "Real" ones are.
            if (kryptonRadioButton1.Checked)
            {
                monthlyCiclicTimeSeriesHelperBindingSource.DataSource = monthlyCiclicConsumptionSeries.Where(x=>!x.BaseTimeSeries.SimulationScenario.Name.Contains("Real")).ToList();
            }
            else
            {
                monthlyCiclicTimeSeriesHelperBindingSource.DataSource = monthlyCiclicConsumptionSeries.Where(x => x.BaseTimeSeries.SimulationScenario.Name.Contains("Real")).ToList();
            }
            monthlyCiclicTimeSeriesHelperBindingSource.ResetBindings(false);         
        }

        private void kryptonRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (kryptonRadioButton1.Checked)
            {
                // The scenario combo and reset button only act on non-"Real" database series. They
                // are re-enabled only on the database path: a wizard is present but has no
                // subsystem.
                if (baseWizzard != null && baseWizzard.SubSystem == null)
                {
                    kryptonComboBox1.Enabled = true;
                    kryptonButton1.Enabled = true;
                }
            }
            else
            {
                kryptonComboBox1.Enabled = false;
                kryptonButton1.Enabled = false;
            }
            // Runs on every change so the grid follows the selected radio button.
            updateDataGrid();
        }
    }
}
