/*
 * Lets the user tick irrigation units in a grid and choose a simulation scenario, a date range and
 * an output folder, then gathers the ticked units when Generate is clicked. On load, both binding
 * sources are filled from data-access objects built on the form's scope, and the designer binds
 * the grid and the combo box to them. The check-all and uncheck-all buttons write to the first
 * grid column. The generate handler reads that column back row by row and maps each row to the
 * binding list entry at the same index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.UI
{
    /// <summary>
    /// Form to generate irrigation water consumptions for the selected irrigation units
    /// </summary>
    public partial class DlgIrrigationUnitConsumption : GenericForm
    {
     

        /// <summary>
        /// Initializes a new instance of the <see cref="DlgIrrigationUnitConsumption" /> class.
        /// </summary>
        public DlgIrrigationUnitConsumption()
        {
            InitializeComponent();
            ShowBtnCloseAsOkBtn = true;
            ShowBtnOkCancel = false;
        }

        /// <summary>
        /// This method contains the logic to do when the form is loading
        /// </summary>
        /// <param name="sender">The form that fired the event</param>
        /// <param name="e">The arguments of the  event</param>
        private void DlgCreateConsumption_Load(object sender, EventArgs e)
        {
            ISharedDAL sharedDAL = new SharedDAL(scope);
            IHydraulicStructuresDAL hydraulicStructuresDAL = new HydraulicStructuresDAL(scope);

            // The grid shows these units through the binding source, and its second column is
            // bound to each unit's Name.
            irrigationUnitBindingSource.DataSource = hydraulicStructuresDAL.IrrigationUnit.GetAllBlocks(); 

            // The cast exposes GetAll on the scenario accessor, and the combo box lists the result
            // by Name.
            simulationScenarioBindingSource.DataSource = ((IDALBase<SimulationScenario>)sharedDAL.SimulationScenario).GetAll();

        }

        /// <summary>
        /// Wired to the path button; the text box changes only when the dialog returns OK, so
        /// cancelling keeps the earlier path.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                kryptonTextBoxPathToFile.Text = folderBrowserDialog1.SelectedPath;
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            base.btnOK_Click(sender, e);
        }

        private void kryptonButtonCheckAll_Click(object sender, EventArgs e)
        {
            DataGridViewCheckBoxCell cell;
            foreach (DataGridViewRow row in irrigationUnitKryptonDataGridView.Rows)
            {
                // Column 0 is the checkbox column because the designer adds it first; if the
                // column order changes, this cast yields null.
                cell = row.Cells[0] as DataGridViewCheckBoxCell;
                cell.Value = true;
            }
        }

        private void kryptonButtonUncheckAll_Click(object sender, EventArgs e)
        {
            DataGridViewCheckBoxCell cell;
            foreach (DataGridViewRow row in irrigationUnitKryptonDataGridView.Rows)
            {
                cell = row.Cells[0] as DataGridViewCheckBoxCell;
                cell.Value = false;
            }
        }
        
        private void kryptonButtonGenerate_Click(object sender, EventArgs e)
        {
            IList<IrrigationUnit> selectedStaticIrrigationUnits = new List<IrrigationUnit>();
            int index = 0;
            // The row index picks the bound item, which assumes the grid rows stay in the binding
            // list's order.
            foreach (DataGridViewRow row in irrigationUnitKryptonDataGridView.Rows)
            {
                DataGridViewCheckBoxCell checkCell = (row.Cells[0] as DataGridViewCheckBoxCell);
                // A null value counts as unchecked, so rows that were never ticked are skipped.
                if (checkCell.Value != null && (bool)checkCell.Value) 
                    selectedStaticIrrigationUnits.Add(irrigationUnitBindingSource.List[index] as IrrigationUnit);
                index++;
             }

             IList<IrrigationWaterConsumption> waterConsumptionsIrrigationUnit = new List<IrrigationWaterConsumption>();

             foreach (IrrigationUnit dynamicIrrigationUnit in selectedStaticIrrigationUnits)
             {
                // One new consumption is added per sub-unit: two checked units with 3 and 2
                // sub-units give 5 entries.
                foreach (IrrigationUnit internalDynamicIrrigationUnit in dynamicIrrigationUnit.SubUnits)
                {
                    waterConsumptionsIrrigationUnit.Add(new IrrigationWaterConsumption());
                }
             }

            MessageBox.Show("Code update needed");
        }
    }
}
