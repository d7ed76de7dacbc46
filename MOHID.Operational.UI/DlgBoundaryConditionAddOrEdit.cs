/*
 * Lets the user edit a boundary condition's type, parameter, target file and provider list, with
 * each control writing its change straight into the condition as soon as it happens. The providers
 * grid shows the condition's OrderedProviders list. Add and Remove change the condition and then
 * reassign that list to the binding source, which rebinds the grid. A kind selector (time series,
 * model domain, constant, hold hours) picks between a source list and a number box. The time
 * series list is narrowed to the condition's parameter and is rebuilt whenever the kind or the
 * parameter changes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Operational.Business;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using PT.FrameworkIntegration.DAL;

namespace MOHID.Operational.UI
{
    /// <summary>
    /// Edits a boundary condition in place: its type, parameter and target file, and its providers in
    /// priority order (a time series, the fields of another model domain, a constant field, or the last
    /// field held for some hours). The domain dialog adds a new condition to the domain on OK and refreshes
    /// an edited one on Cancel.
    /// </summary>
    public class DlgBoundaryConditionAddOrEdit : GenericDetailForm
    {
        /// <summary>
        /// The caller's object is edited directly, not a copy, so every control change is already
        /// in it whether the dialog ends with OK or Cancel.
        /// </summary>
        private readonly BoundaryCondition boundaryCondition;
        private readonly KryptonComboBox providerKindComboBox = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private readonly KryptonComboBox providerSourceComboBox = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
        private readonly KryptonNumericUpDown providerValueNumericUpDown = new KryptonNumericUpDown { DecimalPlaces = 2, Minimum = -100000, Maximum = 100000, Width = 90 };
        /// <summary>
        /// Feeds the providers grid. Add and Remove reassign its DataSource, and that fires the
        /// rebinding handler set up in the constructor.
        /// </summary>
        private readonly BindingSource providersBindingSource = new BindingSource();

        /// <summary>
        /// Whether an existing condition is edited (only the header differs).
        /// </summary>
        public bool Editing { get; set; }

        /// <summary>
        /// The scope must be usable here: the parameter list is queried while the dialog is built,
        /// and later the handler for the kind selector queries it again.
        /// </summary>
        public DlgBoundaryConditionAddOrEdit(ISessionScope scope, BoundaryCondition boundaryCondition)
        {
            // Stored before the parameter query below, which reads it.
            this.scope = scope;
            this.boundaryCondition = boundaryCondition;
            Text = "Boundary Condition";
            ClientSize = new System.Drawing.Size(620, 420);

            // Mono gives a combo its binding context as the dialog is shown, selects the first item then and the binding writes it into
            // the condition: each combo has its own context at once and shows the stored value (the parameter by name) before it is bound.
            var typeComboBox = new KryptonComboBox { BindingContext = new BindingContext(), DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(BoundaryCondition.BoundaryConditionTypes)), SelectedItem = boundaryCondition.BcType, Width = 250 };
            // With OnPropertyChanged, BcType is written the moment the selection changes, not only
            // when the combo loses focus.
            typeComboBox.DataBindings.Add("SelectedValue", boundaryCondition, "BcType", true, DataSourceUpdateMode.OnPropertyChanged);
            var parameterComboBox = new KryptonComboBox { BindingContext = new BindingContext(), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", DataSource = new SharedDAL(scope).Parameter.GetAll().OrderBy(p => p.Name).ToList(), Width = 250 };
            // FirstOrDefault gives null when no parameter has the stored name, for example on a
            // new condition, so the combo then starts with nothing selected.
            parameterComboBox.SelectedItem = parameterComboBox.Items.Cast<Parameter>().FirstOrDefault(p => p.Name == boundaryCondition.ParameterName);
            // No ValueMember is set, so SelectedValue is the Parameter object itself, and that
            // object is what goes into the condition.
            parameterComboBox.DataBindings.Add("SelectedValue", boundaryCondition, "Parameter", true, DataSourceUpdateMode.OnPropertyChanged);
            var targetFileTextBox = new KryptonTextBox { Width = 400 };
            targetFileTextBox.DataBindings.Add("Text", boundaryCondition, "TargetFile", true, DataSourceUpdateMode.OnPropertyChanged);
            var browseButton = new KryptonButton { Text = "...", Width = 30 };
            browseButton.Click += (s, e) =>
            {
                // The current text is the starting file name. With OverwritePrompt off, picking an
                // existing file asks nothing. Cancelling leaves the text unchanged.
                using (var dialog = new SaveFileDialog { FileName = targetFileTextBox.Text, OverwritePrompt = false })
                    if (dialog.ShowDialog() == DialogResult.OK)
                        targetFileTextBox.Text = dialog.FileName;
            };

            // The grid is read-only with no new-row line, so the provider list can change only
            // through the Add and Remove buttons.
            var providersGridView = new KryptonDataGridView { DataSource = providersBindingSource, AutoGenerateColumns = false, ReadOnly = true, AllowUserToAddRows = false, Dock = DockStyle.Fill, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            providersGridView.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "PriorityNumber", HeaderText = "Priority", Width = 60 });
            providersGridView.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Description", HeaderText = "Provider", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            // Mono maps the columns to the properties of the first provider's type when the grid is bound: bind it again with each list.
            providersBindingSource.DataSourceChanged += (s, e) => { providersGridView.DataSource = null; providersGridView.DataSource = providersBindingSource; };
            providersBindingSource.DataSource = boundaryCondition.OrderedProviders;

            // The order of these items is the index that the switch in the Add handler and the
            // visibility tests in the kind handler depend on: 0 and 1 choose from a list, 2 and 3
            // take a number.
            providerKindComboBox.Items.AddRange(new object[] { "Time series", "Model domain fields", "Constant field", "Hold last field (hours)" });
            providerKindComboBox.SelectedIndexChanged += providerKindComboBox_SelectedIndexChanged;
            // The same handler is hooked to the parameter combo, so changing the parameter
            // rebuilds the time series list for it.
            parameterComboBox.SelectedValueChanged += providerKindComboBox_SelectedIndexChanged;
            var addButton = new KryptonButton { Text = "Add" };
            addButton.Click += btnAddProvider_Click;
            var removeButton = new KryptonButton { Text = "Remove" };
            removeButton.Click += (s, e) =>
            {
                // Current is null when the list is empty or nothing is selected, and then Remove
                // does nothing.
                var provider = providersBindingSource.Current as BoundaryConditionProvider;
                if (provider == null) return;
                boundaryCondition.Providers.Remove(provider);
                // Reassigning the list, not only removing from it, is what makes the grid rebind
                // and renumber its rows.
                providersBindingSource.DataSource = boundaryCondition.OrderedProviders;
            };

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // Only this row, the one holding the grid, takes a percentage, so the grid gets all
            // the height left over after the other rows.
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.Controls.Add(new KryptonLabel { Text = "Type:", AutoSize = true }, 0, 0);
            table.Controls.Add(typeComboBox, 1, 0);
            table.Controls.Add(new KryptonLabel { Text = "Parameter:", AutoSize = true }, 0, 1);
            table.Controls.Add(parameterComboBox, 1, 1);
            table.Controls.Add(new KryptonLabel { Text = "Target File:", AutoSize = true }, 0, 2);
            table.Controls.Add(new FlowLayoutPanel { AutoSize = true, Controls = { targetFileTextBox, browseButton } }, 1, 2);
            table.Controls.Add(new KryptonLabel { Text = "Providers:", AutoSize = true }, 0, 3);
            table.Controls.Add(providersGridView, 1, 3);
            table.Controls.Add(new FlowLayoutPanel { AutoSize = true, Controls = { providerKindComboBox, providerSourceComboBox, providerValueNumericUpDown, addButton, removeButton } }, 1, 4);
            panel1.Controls.Add(table);
        }

        protected override void OnLoad(EventArgs e)
        {
            HeaderText = Editing ? "Edit Boundary Condition" : "Add Boundary Condition";
            // Moving the selection from -1 to 0 raises SelectedIndexChanged, which fills the time
            // series list before the dialog first shows.
            providerKindComboBox.SelectedIndex = 0;
            base.OnLoad(e);
        }

        /// <summary>
        /// Time series and model domains are chosen from a list; a constant value or a number of hours
        /// is typed.
        /// </summary>
        private void providerKindComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first drops the previous list. For kinds 2 and 3 nothing is loaded after
            // this, so the hidden combo stays empty.
            providerSourceComboBox.DataSource = null;
            // When the condition has no parameter yet, every time series is listed. Otherwise only
            // series whose parameter has the same name are listed.
            if (providerKindComboBox.SelectedIndex == 0)
                providerSourceComboBox.DataSource = new SharedDAL(scope).TimeSeries.GetAll().Where(ts => boundaryCondition.Parameter == null || ts.Parameter.Name == boundaryCondition.Parameter.Name).ToList();
            else if (providerKindComboBox.SelectedIndex == 1)
            {
                providerSourceComboBox.DisplayMember = "Name";
                providerSourceComboBox.DataSource = new OperationalDAL(scope).ModelDomain.GetAll().ToList();
            }
            // Indices 0 and 1 show the source list and hide the number box. Indices 2 and 3 do the
            // reverse.
            providerSourceComboBox.Visible = providerKindComboBox.SelectedIndex < 2;
            providerValueNumericUpDown.Visible = providerKindComboBox.SelectedIndex >= 2;
        }

        private void btnAddProvider_Click(object sender, EventArgs e)
        {
            BoundaryConditionProvider provider = null;
            // Read up front but used only by the constant case (2) and the hold case (3). The
            // control allows values from -100000 to 100000 with two decimals.
            double value = (double)providerValueNumericUpDown.Value;
            switch (providerKindComboBox.SelectedIndex)
            {
                case 0:
                    // With an empty list nothing is selected, so provider stays null and the
                    // return below skips the add.
                    if (providerSourceComboBox.SelectedItem is TimeSeries)
                        provider = new TimeSeriesProvider((TimeSeries)providerSourceComboBox.SelectedItem);
                    break;
                case 1:
                    var domain = providerSourceComboBox.SelectedItem as ModelDomain;
                    if (domain != null)
                        provider = new FieldBoundaryCondition { ModelDomain = domain, Description = "Fields of " + domain.Name };
                    break;
                case 2:
                    provider = new ConstantValueFieldProvider { Value = value, Description = "Constant value " + value };
                    break;
                case 3:
                    // For example, a value of 6 gives HoursToRemain 6 and the description "Last
                    // field held for 6 hours". Case 2 with 3 gives "Constant value 3".
                    provider = new RemainLastValueFieldProvider { HoursToRemain = value, Description = "Last field held for " + value + " hours" };
                    break;
            }
            if (provider == null) return;
            // Saved with the condition: with the domain for a new one, on OK for an edited one.
            ModelHandler.AddBoundaryConditionProvider(null, boundaryCondition, provider);
            // Reassigning fires the rebind, so the new provider shows in its priority position.
            providersBindingSource.DataSource = boundaryCondition.OrderedProviders;
        }
    }
}
