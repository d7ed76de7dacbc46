/*
 * Shows one vessel's fields as label and control pairs in a two-column table, filled from the
 * vessel when the dialog opens. On OK every field is written back to the vessel first. The vessel
 * is then validated against all stored vessels read through the same scope, and it is saved only
 * if validation passes. A failed check keeps the dialog open with the edits already in the vessel.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.VehicleTracking.DAL;
using CalviNor.VehicleTracking.Domain;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;
using VehicleTracking.VehicleTracking.Business;

namespace CalviNor.VehicleTracking.UI
{
    /// <summary>
    /// Adds or edits one vessel. OK copies the fields to the vessel, checks it against the stored vessels and
    /// saves it in the scope.
    /// </summary>
    public class DlgVesselDetails : GenericDetailForm
    {
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
        private readonly Vessel vessel;
        private readonly KryptonTextBox nameKryptonTextBox;
        private readonly KryptonTextBox mmsiKryptonTextBox;
        private readonly KryptonTextBox imoKryptonTextBox;
        private readonly KryptonTextBox flagKryptonTextBox;
        private readonly KryptonComboBox typeKryptonComboBox;
        private readonly KryptonNumericUpDown yearKryptonNumericUpDown;
        private readonly KryptonNumericUpDown lengthKryptonNumericUpDown;
        private readonly KryptonNumericUpDown breadthKryptonNumericUpDown;
        private readonly KryptonNumericUpDown deadWeightKryptonNumericUpDown;
        private readonly KryptonCheckBox useVesselKryptonCheckBox;

        public DlgVesselDetails(ISessionScope scope, Vessel vessel)
        {
            // The scope is kept in the inherited field. btnOK_Click uses it both to read the
            // stored vessels and to save this one.
            this.scope = scope;
            this.vessel = vessel;
            DomainObject = vessel;
            Text = HeaderText = "Vessel";
            Width = 420;
            Height = 420;
            panel1.Controls.Add(table);
            // With two columns the table fills row by row, so each AddField call puts a label and
            // its control on one row in call order.
            nameKryptonTextBox = AddField("Name:", new KryptonTextBox { Text = vessel.Name });
            mmsiKryptonTextBox = AddField("MMSI:", new KryptonTextBox { Text = vessel.MMSI });
            imoKryptonTextBox = AddField("IMO:", new KryptonTextBox { Text = vessel.IMO });
            flagKryptonTextBox = AddField("Flag:", new KryptonTextBox { Text = vessel.Flag });
            typeKryptonComboBox = AddField("Type:", new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            typeKryptonComboBox.Items.AddRange(Enum.GetValues(typeof(Vessel.VesselTypes)).Cast<object>().ToArray());
            // The items are the boxed enum values, so the vessel's type selects the matching item
            // by value.
            typeKryptonComboBox.SelectedItem = vessel.VesselType;
            // The year must lie within 0..9999, the control's range, or setting Value throws when
            // the dialog is built.
            yearKryptonNumericUpDown = AddField("Year:", new KryptonNumericUpDown { Maximum = 9999, Value = vessel.Year });
            lengthKryptonNumericUpDown = AddField("Length (m):", Number(vessel.Length));
            breadthKryptonNumericUpDown = AddField("Breadth (m):", Number(vessel.Breadth));
            deadWeightKryptonNumericUpDown = AddField("Dead weight (t):", Number(vessel.DeadWeight));
            useVesselKryptonCheckBox = AddField("Use in risk:", new KryptonCheckBox { Checked = vessel.UseVessel });
        }

        private static KryptonNumericUpDown Number(double value)
        {
            // The minimum stays at the control default of 0. Two decimal places are shown.
            return new KryptonNumericUpDown { Maximum = decimal.MaxValue, DecimalPlaces = 2, Value = (decimal)value };
        }

        /// <summary>
        /// Adds the label, then the control filling its cell, and returns the control so it can be
        /// kept in a field.
        /// </summary>
        private T AddField<T>(string label, T control) where T : Control
        {
            table.Controls.Add(new KryptonLabel { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            control.Dock = DockStyle.Fill;
            table.Controls.Add(control);
            return control;
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            vessel.Name = nameKryptonTextBox.Text;
            vessel.MMSI = mmsiKryptonTextBox.Text;
            vessel.IMO = imoKryptonTextBox.Text;
            vessel.Flag = flagKryptonTextBox.Text;
            vessel.VesselType = (Vessel.VesselTypes)typeKryptonComboBox.SelectedItem;
            vessel.Year = (int)yearKryptonNumericUpDown.Value;
            vessel.Length = (double)lengthKryptonNumericUpDown.Value;
            vessel.Breadth = (double)breadthKryptonNumericUpDown.Value;
            vessel.DeadWeight = (double)deadWeightKryptonNumericUpDown.Value;
            vessel.UseVessel = useVesselKryptonCheckBox.Checked;

            // An empty string means the vessel passed. The stored vessels are read through a DAL
            // on the same scope.
            string error = ObjectValidator.ValidateVessel(vessel, new VehicleTrackingDAL(scope).Vessel.GetAll());
            if (error != string.Empty)
            {
                MessageBox.Show(error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // DialogResult None keeps the dialog open for correction. The vessel already holds
                // the edited values.
                DialogResult = DialogResult.None;
                return;
            }
            // The update time is set only once validation has passed, just before saving.
            vessel.DateUpdated = DateTime.Now;
            scope.SaveOrUpdate(vessel);
            // The base OK handler runs only after the save.
            base.btnOK_Click(sender, e);
        }
    }
}
