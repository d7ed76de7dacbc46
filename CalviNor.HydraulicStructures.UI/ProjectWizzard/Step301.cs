/*
 * A wizard step that, on each forward entry, fills every reservoir chosen in Step3 with the series
 * calculated for Step2's scenario and binds them to a grid. The grid's level column can be edited
 * by hand or filled from INAG at Step2's start instant through the button.
 */
using System;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.Domain;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;
using TSWizards;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    /// <summary>
    /// The selected reservoirs: their natural inflow, ecological flow, evaporation and precipitation
    /// series are taken for the hydrological scenario of Step2, and their initial water levels can be
    /// edited or read from INAG at the start instant.
    /// </summary>
    public class Step301 : BaseStep
    {
        /// <summary>
        /// Every handler call in OnShowStep uses the scope given to the constructor.
        /// </summary>
        private readonly ISessionScope scope;
        /// <summary>
        /// Adding and deleting rows are turned off, so the grid only ever shows the bound
        /// reservoirs.
        /// </summary>
        private readonly KryptonDataGridView kryptonDataGridView1 = new KryptonDataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
        /// <summary>
        /// A type as the data source gives the grid the reservoir's schema, so the columns bind
        /// before any reservoirs are set.
        /// </summary>
        private readonly BindingSource reservoirBindingSource = new BindingSource { DataSource = typeof(ValleyDamedReservoir) };
        private readonly KryptonButton kryptonButtonInag = new KryptonButton { Text = "Initial levels from INAG", Dock = DockStyle.Bottom };

        public Step301(ISessionScope scope)
        {
            this.scope = scope;
            Description.Text = "Reservoirs: boundary conditions of the hydrological scenario and initial water levels";
            kryptonDataGridView1.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Reservoir", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            kryptonDataGridView1.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "InitialWaterLevel", HeaderText = "Initial Water Level [m]" });
            kryptonDataGridView1.DataSource = reservoirBindingSource;
            Controls.Add(kryptonDataGridView1);
            Controls.Add(kryptonButtonInag);
            // Docking follows reverse z-order, so bringing the Fill grid to the front lets the
            // bottom button dock first. The grid then fills the space that is left.
            kryptonDataGridView1.BringToFront();
            kryptonButtonInag.Click += kryptonButtonInag_Click;
            NextStep = "Step302";
            PreviousStep = "Step3";
        }

        protected override void OnShowStep(ShowStepEventArgs e)
        {
            // Coming back from Step302 skips the recalculation and rebinding, so edited levels
            // stay as they are.
            if (e.Direction != BaseWizard.StepDirection.Forward)
                return;
            var scenario = ((Step2)Wizard.GetStep("Step2")).HidrologicalScenario;
            var reservoirs = ((Step3)Wizard.GetStep("Step3")).SelectedReservoirs;
            foreach (var reservoir in reservoirs)
            {
                HydraulicStructuresHandler.CalculateRevoirNaturalInflow(scope, reservoir, scenario);
                HydraulicStructuresHandler.CalculateReservoirEcologicalFlow(scope, reservoir, scenario);
                // Evaporation is the one calculation that does not take the scenario.
                HydraulicStructuresHandler.CalculateReservoirEvaporation(scope, reservoir);
                HydraulicStructuresHandler.CalculateReservoirPrecipitation(scope, reservoir, scenario);
            }
            // Until the first forward entry the grid has no rows.
            reservoirBindingSource.DataSource = reservoirs;
        }

        private void kryptonButtonInag_Click(object sender, EventArgs e)
        {
            var startInstant = ((Step2)Wizard.GetStep("Step2")).ModuleModel.StartInstant;
            // A failure stops the loop for the remaining reservoirs, but levels already set are
            // kept.
            try
            {
                foreach (ValleyDamedReservoir reservoir in reservoirBindingSource)
                {
                    DateTime refDate;
                    // The reference date is read but not used.
                    double level = HydraulicStructuresHandler.GetInitialWaterLevelFromInag(reservoir, startInstant, out refDate);
                    // -1: the reservoir has no INAG station, or the download gave no values.
                    if (level != -1)
                        reservoir.InitialWaterLevel = level;
                }
            }
            catch (Exception ex)
            {
                MessageBoxHandler.ShowErrorMessage(ex.Message, "INAG", ex);
            }
            // This runs after an error too, so the grid shows any levels updated before the
            // failure.
            reservoirBindingSource.ResetBindings(false);
        }
    }
}
