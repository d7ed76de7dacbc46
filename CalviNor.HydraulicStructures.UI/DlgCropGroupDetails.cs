/*
 * Edits a crop group in a dialog. Two text boxes bind to the group, a grid lists its crops sorted
 * by name, and a second grid lists its water needs per simulation scenario, with a column chart of
 * the selected entry. The constructor wraps the group in a GenericObjectView; every handler reads
 * its BusinessObject, and its ValidateAndSaveObject decides whether OK closes the dialog. On load,
 * a group with no water needs gets four zero-valued monthly series created and saved. Changing the
 * selection and editing a series both redraw the chart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Utils;
using CalviNor.HydraulicStructures.Business;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using CalviNor.XYGraph.Manager;

namespace CalviNor.HydraulicStructures.UI
{
    public partial class DlgCropGroupDetails : GenericForm
    {
        #region Constructors

        /// <summary>
        /// The object view receives the group, the list returned by GetAllWithWaterNeeds and the
        /// crop-group validator. InitializeComponent runs first because it creates the binding
        /// sources that the Load handler fills.
        /// </summary>
        public DlgCropGroupDetails(ISessionScope scope, CropGroup domainObject)
        {
            this.InitializeComponent();
            this.scope = scope;

            IHydraulicStructuresDAL structuresDAL = new HydraulicStructuresDAL(scope);
            domainObjectOV =
                new GenericObjectView<CropGroup>(scope, domainObject,
                    structuresDAL.CropGroup.GetAllWithWaterNeeds(),
                    new GenericObjectView<CropGroup>.ObjectValidatorDelegate(ObjectValidator.ValidateCropGroup));
        }

        #endregion

        #region Form Events

        private void DlgCropGroupDetails_Load(object sender, EventArgs e)
        {
            domainBindingSource.DataSource = this.domainObjectOV.BusinessObject;

            // The handler is attached before DataSource is set, so the change of current item
            // caused by assigning the list already reaches it and sets the Remove button.
            subDomainBindingSource.CurrentChanged += subDomainBindingSource_CurrentChanged;
            // The grid shows a separate name-sorted copy of Crops, so Add and Remove must change
            // both the group's collection and this list.
            subDomainBindingSource.DataSource =
                new SortableBindingList<Domain.Crop>(this.domainObjectOV.BusinessObject.Crops.OrderBy(c => c.Name).ToList());

            // Defaults are created only when the group has no water needs, one series per
            // scenario, in the order Wet, Normal, Dry, Average Real.
            if (domainObjectOV.BusinessObject.WaterNeeds.Count == 0)
            {
                //Create some sample data
                ISharedDAL sharedDAL = new SharedDAL(scope);
                // SingleOrDefault returns null when no WaterNeeds scenario has this name and throws
                // when there are several; a null scenario is passed on unchecked.
                SimulationScenario wet =
                    (from x in sharedDAL.SimulationScenario.GetAllQueryable()
                     where x.Name == "Wet" && x.Type == SimulationScenario.SimulationScenarioTypes.WaterNeeds
                     select x).SingleOrDefault();

                SimulationScenario normal =
                    (from x in sharedDAL.SimulationScenario.GetAllQueryable()
                     where x.Name == "Normal" && x.Type == SimulationScenario.SimulationScenarioTypes.WaterNeeds
                     select x).SingleOrDefault();

                SimulationScenario dry =
                    (from x in sharedDAL.SimulationScenario.GetAllQueryable()
                     where x.Name == "Dry" && x.Type == SimulationScenario.SimulationScenarioTypes.WaterNeeds
                     select x).SingleOrDefault();

                SimulationScenario average =
                    (from x in sharedDAL.SimulationScenario.GetAllQueryable()
                     where x.Name == "Average Real" && x.Type == SimulationScenario.SimulationScenarioTypes.WaterNeeds
                     select x).SingleOrDefault();

                // The same station and parameter are used for all four series, and each series is
                // added to this station.
                MonitoringStation torrenia = sharedDAL.MonitoringStation.GetByNameAndType("TORRENIA", MonitoringStation.MonitoringStationTypes.WaterStructure);
                Parameter plantWN = sharedDAL.Parameter.GetByName("Plant Water Needs");

                createSingleTimeSeries(plantWN, wet, torrenia);
                createSingleTimeSeries(plantWN, normal, torrenia);
                createSingleTimeSeries(plantWN, dry, torrenia);
                createSingleTimeSeries(plantWN, average, torrenia);
            }
            // The grid is bound after the defaults are created, so it shows them too.
            waterNeedsBindingSource.DataSource = this.domainObjectOV.BusinessObject.WaterNeeds;
        }
        
        /// <summary>
        /// Builds a cyclic series of 12 zeros dated the 15th of each month of 1900 (i=0 gives 15
        /// Jan, i=11 gives 15 Dec). It attaches the series to the station and links it to the crop
        /// group through a new WaterNeeds for whichever scenario the caller passes as wet.
        /// </summary>
        private void createSingleTimeSeries(Parameter p, SimulationScenario wet, MonitoringStation ms)
        {
            TimeSeries tsWet = new TimeSeries();
            tsWet.IsCyclic = true;
            for (int i = 0; i < 12; i++)
                tsWet.AddSeriesValue(new TimeSeriesValue(new DateTime(1900, 1, 15).AddMonths(i), 0));
            tsWet.Parameter = p;
            tsWet.SimulationScenario = wet;

            ms.AddTimeSeries(tsWet);

            WaterNeeds wn = new WaterNeeds(this.domainObjectOV.BusinessObject, wet);

            // The series is saved before the WaterNeeds that references it, and both are saved
            // before the group's collection takes the new entry.
            scope.Save(tsWet);
            wn.WaterNeedsValues = tsWet;
            scope.Save(wn);
            this.domainObjectOV.BusinessObject.AddWaterNeeds(wn);
        }
        
        /// <summary>
        /// Remove is enabled only while a crop is current, so it is off for an empty list.
        /// </summary>
        void subDomainBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Null sender and arguments are acceptable because the redraw reads only
            // waterNeedsBindingSource.Current.
            subDomainKkryptonDataGridViewWaterNeeds_CellValueChanged(null, null);
            if (subDomainBindingSource.Current != null)
            {
                this.kryptonButtonRemove.Enabled = true;
            }
            else
            {
                this.kryptonButtonRemove.Enabled = false;
            }
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // An empty string means validation passed and the object was saved; any other text is
            // the error message to show.
            string validationReturn = domainObjectOV.ValidateAndSaveObject();

            if (validationReturn != string.Empty)
            { 
                MessageBox.Show(validationReturn, Properties.Resources.DlgCropGroupDetails_btnOK_Click_Invalid_Field, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // Setting None keeps the dialog open so the user can correct the field.
                this.DialogResult = DialogResult.None;
            }
            else
                base.btnOK_Click(sender, e);
        }

        #endregion

        #region Buttons Events
        private void kryptonButtonAdd_Click(object sender, EventArgs e)
        {
            // The new crop starts with an empty name, which the user fills in the grid.
            var subDomainObject = new Domain.Crop("");
            this.domainObjectOV.BusinessObject.AddCrop(subDomainObject);

            this.subDomainBindingSource.Add(subDomainObject);

            // The new crop is appended at the end of the bound list, so the last index selects it.
            // For example, with three crops Count becomes 4, and Position 3 is the new row. This
            // holds while the bound list and Crops have equal counts.
            this.subDomainBindingSource.Position = this.domainObjectOV.BusinessObject.Crops.Count - 1;
        }
        
        private void kryptonButtonRemove_Click(object sender, EventArgs e)
        {
            // Only Yes proceeds; No and Cancel both leave everything unchanged.
            if (MessageBox.Show("Remove select crop?\nAll cultivated areas with this crop will also be removed!", "Removing crop",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) ==
                DialogResult.Yes)
            {
                Crop subDomainObject = this.subDomainBindingSource.Current as Crop;

                IHydraulicStructuresDAL structuresDAL = new HydraulicStructuresDAL(scope);
                // Every cultivated area whose crop ID matches is deleted through the scope before
                // the crop leaves the group.
                IList<CultivatedArea> cultivatedAreas = structuresDAL.CultivatedArea.GetAllQueryable().Where(x => x.Crop.ID == subDomainObject.ID).ToList();
                foreach (CultivatedArea cultivatedArea in cultivatedAreas)
                {
                    scope.Delete(cultivatedArea);
                }

                // The crop must leave both the group and the bound copy, because they are separate
                // lists.
                this.domainObjectOV.BusinessObject.Crops.Remove(subDomainObject);
                this.subDomainBindingSource.Remove(subDomainObject);
            }
        }

        /// <summary>
        /// Opens the monthly cyclic editor on the selected entry's series, titled as representative
        /// culture, a dash, then scenario name. The factor is 1000 × 3600 × 24 × 30 =
        /// 2,592,000,000, which is 1000 times the seconds in a 30-day month; the chart applies the
        /// same scale.
        /// </summary>
        private void kryptonButtonEditTimeSeries_Click(object sender, EventArgs e)
        {
            CalviNor.Shared.DAL.ISharedDAL sharedDAl = new Shared.DAL.SharedDAL(scope);

            CropGroup cg = domainBindingSource.DataSource as CropGroup;
            WaterNeeds wn = waterNeedsBindingSource.Current as WaterNeeds;
            TimeSeries ts = wn.WaterNeedsValues;

            Shared.UI.DlgMonthyCiclicTimeSeriesDetails dlg =
               new Shared.UI.DlgMonthyCiclicTimeSeriesDetails(ts,
                                                                     cg.RepresentativeCulture + "-" + wn.SimulationScenario.Name,
                                                                     1000d * 3600 * 24 * 30,
                                                                     Properties.Resources.DlgValleyDamedReservoirTimeSeries_DlgValleyDamedReservoirTimeSeries_Load_mm_month);
            dlg.ShowDialog();
            // The chart is redrawn so that edits made in the dialog show at once.
            subDomainKkryptonDataGridViewWaterNeeds_CellValueChanged(null, null);
        }
        #endregion

        /// <summary>
        /// Rebuilds the chart from the current water needs; because it clears first, having no
        /// current entry leaves an empty chart. It runs on CellEnter and CellValueChanged and is
        /// also called directly with nulls.
        /// </summary>
        private void subDomainKkryptonDataGridViewWaterNeeds_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var wn = waterNeedsBindingSource.Current as WaterNeeds;
            this.graphControl1.Chart.Series.Clear();
            if (wn != null)
            {
                var ts = new Shared.Domain.TimeSeries();
                foreach (Shared.Domain.TimeSeriesValue v in wn.WaterNeedsValues.Values)
                {
                    // Values are scaled into a new series so the stored one is untouched; for
                    // example, a stored 1e-8 is plotted as 25.92.
                    ts.AddSeriesValue(new Shared.Domain.TimeSeriesValue(v.Instant, v.Value * 1000 * 3600 * 24 * 30));
                }

                var series = SeriesFactory.CreateSeriesFromTimeSeries(ts);
                series.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column;
                graphControl1.Chart.Series.Add(series);

                // Series[0] is the series just added, since the collection was cleared above.
                graphControl1.Chart.Series[0].Color = System.Drawing.Color.Blue;
                graphControl1.Chart.Series[0].Name = Properties.Resources.DlgCropGroupDetails_subDomainKkryptonDataGridViewWaterNeeds_CellValueChanged_Plant_Water_Needs;

                graphControl1.Chart.ChartAreas[0].AxisX.IsInterlaced = true;
                // The Y axis is fixed at 300, so values above it are not fully shown.
                graphControl1.Chart.ChartAreas[0].AxisY.Maximum = 300;
                // Labels show abbreviated month names at monthly intervals.
                graphControl1.Chart.ChartAreas[0].AxisX.LabelStyle.Format = "MMM";
                graphControl1.Chart.ChartAreas[0].AxisX.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Months;
                // The axis spans 1 Jan to 31 Dec 1900 because the default series places its points
                // on the 15th of each month of 1900.
                graphControl1.Chart.ChartAreas[0].AxisX.Minimum =
                    Convert.ToSingle(new DateTime(1900, 1, 1).ToOADate());
                graphControl1.Chart.ChartAreas[0].AxisX.Maximum =
                    Convert.ToSingle(new DateTime(1900, 12, 31).ToOADate());
                graphControl1.Chart.ChartAreas[0].AxisY.Title = Properties.Resources.DlgCropGroupDetails_subDomainKkryptonDataGridViewWaterNeeds_CellValueChanged_mm_month;
            }
        }
    }
}
