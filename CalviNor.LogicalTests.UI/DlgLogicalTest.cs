/*
 * A WinForms list view over logical tests that works on the base view's scope. Load builds both
 * DALs, reads every test in name order, renames repeated names, and binds the result to the grid.
 * It also fills the type filter. The field logicalTests is the shared working list: the type
 * filter replaces it with a fresh query, and the search handler either binds it directly or binds
 * a narrowed copy of it. Each add or edit then runs ReSort, which renames repeated names again and
 * reapplies the grid's sort. Every handler except the empty one uses fields that Load sets, so
 * Load has to run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.LogicalTests.DAL;
using CalviNor.LogicalTests.Domain;
using CalviNor.LogicalTests.UI.Properties;
using CalviNor.Shared.DAL;
using CalviNor.Utils;
using ComponentFactory.Krypton.Toolkit;
using ControlsResources = CalviNor.Generic.UI.Controls.Properties.Resources;

namespace CalviNor.LogicalTests.UI
{
    /// <summary>
    /// Lists the stored logical tests in a grid. The type filter and the name search narrow what is
    /// shown, and Add, Edit and Remove open the matching dialog on the shared scope.
    /// </summary>
    public class DlgLogicalTest : GenericListView
    {
        #region Declarations

        /// <summary>
        /// The list after the type filter. When search text is entered, the binding source shows a
        /// separate copy narrowed by name instead of this list.
        /// </summary>
        private IList<LogicalTest> logicalTests;
        /// <summary>
        /// Set in Load. The filter handler and the combination add both use it to query the store
        /// again.
        /// </summary>
        private ILogicalTestDAL logicalTestDAL;
        /// <summary>
        /// Set in Load. It is used only to check that at least one time series exists before a time
        /// series test is added.
        /// </summary>
        private ISharedDAL sharedDAL;
        /// <summary>
        /// Only the water level dialogs receive these names.
        /// </summary>
        private readonly IList<string> allReservoirNames;

        #endregion

        #region Constructors

        /// <summary>
        /// Nothing is loaded here. The DALs and the list are built in Load on the scope, so the
        /// handlers below rely on Load having run.
        /// </summary>
        public DlgLogicalTest(IList<string> reservoirNames)
        {
            InitializeComponent();
            allReservoirNames = reservoirNames;
        }

        #endregion

        #region Event Handlers

        private void DlgLogicalTimeSeriesTest_Load(object sender, EventArgs e)
        {
            logicalTestDAL = new LogicalTestDAL(scope);
            sharedDAL = new SharedDAL(scope);
            // Ordered by ascending Name, so the first test found for a repeated name is the
            // earliest one in that order.
            logicalTests = new SortableBindingList<LogicalTest>(logicalTestDAL.GetAll().OrderBy(y => y.Name));

            // Fix identical logical test names.
            var duplicates = logicalTests.GroupBy(i => i.Name).Where(g => g.Count() > 1).Select(g => g.Key);
            // Renames only the first test that has each repeated name, and saves it. With three
            // tests named "Pump", one becomes "Pump_" and two stay the same until ReSort runs
            // again. GroupBy buffers the list when the loop starts, so renaming inside the loop
            // does not change which names are visited.
            foreach (var duplicate in duplicates)
            {
                // Takes the first match in list order. For two tests named "Pump", the one listed
                // first is renamed and the other keeps the name.
                var singleLogicalTest = logicalTests.First(l => l.Name == duplicate);
                singleLogicalTest.Name = singleLogicalTest.Name + "_";
                scope.Save(singleLogicalTest);
            }

            // Subscribe before setting DataSource, because assigning it raises CurrentChanged.
            // That first event sets Edit and Remove for the initial row, or disables them when the
            // list is empty.
            logicalTestBindingSource.CurrentChanged += logicalTestBindingSource_CurrentChanged;
            logicalTestBindingSource.DataSource = logicalTests;

            var logicalTestTypes = new List<object>();
            // The first entry is a prompt string, not an enum value. The filter handler treats any
            // entry that is not a LogicalTestTypes value as "all types".
            logicalTestTypes.Add(ControlsResources.DlgLogicalTest_DlgLogicalTimeSeriesTest_Load__Select_Type_);
            // Adds one entry after the prompt for each value the helper returns.
            foreach (LogicalTest.LogicalTestTypes logicalTestType in LogicalTestTypesHelper.GetAllValues())
            {
                logicalTestTypes.Add(logicalTestType);
            }
            kryptonComboBoxLogicTestTypeFilter.DataSource = logicalTestTypes;
        }

        private void logicalTestBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Edit and Remove both read Current without a null check, so they are enabled only
            // while a row is current.
            if (logicalTestBindingSource.Current != null)
            {
                btnEdit.Enabled = true;
                btnRemove.Enabled = true;
            }
            else
            {
                btnEdit.Enabled = false;
                btnRemove.Enabled = false;
            }
        }

        /// <summary>
        /// Both btnAdd and kryptonContextMenuItem1 are wired to this handler. The new object goes
        /// to the dialog, and it joins logicalTests only on OK. While search text is set, the
        /// binding source holds a separate copy, so the new row appears only after the next search
        /// or filter change.
        /// </summary>
        private void btnAdd_LogicalTimeSeriesTest_Click(object sender, EventArgs e)
        {
            // A time series test needs at least one time series to refer to.
            if (sharedDAL.TimeSeries.GetAll().Count > 0)
            {
                LogicalTimeSeriesTest logicalTimeSeriesTest = new LogicalTimeSeriesTest();
                var logicalTimeSeriesTestAddOrEdit = new DlgLogicalTimeSeriesTestAddOrEdit(scope, logicalTimeSeriesTest);

                if (logicalTimeSeriesTestAddOrEdit.ShowDialog() == DialogResult.OK)
                {
                    logicalTests.Add(logicalTimeSeriesTest);
                    // Passing false refreshes the list's items without treating the item
                    // properties as changed.
                    logicalTestBindingSource.ResetBindings(false);
                    ReSort();
                }
            }
            else
            {
                // Shown when no time series is stored, and in that case no dialog opens.
                MessageBox.Show(ControlsResources.DlgLogicalTest_btnAdd_LogicalTimeSeriesTest_Click_1);
            }
        }

        /// <summary>
        /// Both kryptonContextMenuItem2 and nothing else in this view are wired to this handler.
        /// With exactly one stored test, the message below is shown and no dialog opens.
        /// </summary>
        private void btnAdd_LogicalCombination_Click(object sender, EventArgs e)
        {
            // Counts every stored test, not just the filtered rows, because a combination needs
            // two tests to join.
            if (logicalTestDAL.GetAllQueryable().Count() >= 2)
            {
                var logicalCombination = new LogicalCombination();
                var logicalCombinationAddOrEdit = new DlgLogicalCombinationAddOrEdit(scope, logicalCombination);

                if (logicalCombinationAddOrEdit.ShowDialog() == DialogResult.OK)
                {
                    logicalTests.Add(logicalCombination);
                    logicalTestBindingSource.ResetBindings(false);
                    ReSort();
                }
            }
            else
            {
                MessageBox.Show(ControlsResources.DlgLogicalTest_btnAdd_LogicalCombination_Click_2);
            }
        }

        private void btnAdd_Nameless_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Not implemented!");
        }

        /// <summary>
        /// Unlike the time series and combination adds, this one has no precondition, so the dialog
        /// always opens.
        /// </summary>
        private void kryptonContextMenuItemTimeOfDay_Click(object sender, EventArgs e)
        {
            var timeOfDayTest = new TimeOfDayTest();
            var timeOfDayTestAddOrEdit = new DlgLogicalTimeOfDayAddOrEdit(scope, timeOfDayTest);

            if (timeOfDayTestAddOrEdit.ShowDialog() == DialogResult.OK)
            {
                logicalTests.Add(timeOfDayTest);
                logicalTestBindingSource.ResetBindings(false);
                ReSort();
            }
        }

        private void kryptonContextMenuItemLevelInReservoir_Click(object sender, EventArgs e)
        {
            var levelInReservoir = new WaterLevelInWaterContainer();
            // Only this dialog and its edit counterpart get the reservoir names passed to the
            // constructor.
            var levelInReservoirAddOrEdit = new DlgLogicalWaterLevelInReservoirAddOrEdit(scope, levelInReservoir, allReservoirNames);

            if (levelInReservoirAddOrEdit.ShowDialog() == DialogResult.OK)
            {
                logicalTests.Add(levelInReservoir);
                logicalTestBindingSource.ResetBindings(false);
                ReSort();
            }
        }

        private void kryptonContextMenuItemDayOfWeek_Click(object sender, EventArgs e)
        {
            var dayOfWeekTest = new DayOfWeekTest();
            var dayOfWeekTestAddOrEdit = new DlgLogicalDayOfWeekAddOrEdit(scope, dayOfWeekTest);

            if (dayOfWeekTestAddOrEdit.ShowDialog() == DialogResult.OK)
            {
                logicalTests.Add(dayOfWeekTest);
                logicalTestBindingSource.ResetBindings(false);
                ReSort();
            }
        }

        /// <summary>
        /// The edit dialog gets the listed object itself, so its changes show in the row at once.
        /// The type property selects the dialog, not the runtime class.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            var logicalTest = logicalTestBindingSource.Current as LogicalTest;
            Form form = null;
            // Nameless has no edit dialog, so form stays null and the message below is shown.
            switch (logicalTest.LogicalTestType)
            {
                case LogicalTest.LogicalTestTypes.LogicalTimeSeriesTest:
                    form = new DlgLogicalTimeSeriesTestAddOrEdit(scope, logicalTest);
                    break;

                case LogicalTest.LogicalTestTypes.WaterLevelInReservoir:
                    form = new DlgLogicalWaterLevelInReservoirAddOrEdit(scope, logicalTest, allReservoirNames);
                    break;

                case LogicalTest.LogicalTestTypes.DayOfWeek:
                    form = new DlgLogicalDayOfWeekAddOrEdit(scope, logicalTest);
                    break;

                case LogicalTest.LogicalTestTypes.TimeOfDay:
                    form = new DlgLogicalTimeOfDayAddOrEdit(scope, logicalTest);
                    break;

                case LogicalTest.LogicalTestTypes.LogicalCombination:
                    form = new DlgLogicalCombinationAddOrEdit(scope, logicalTest);
                    break;

                case LogicalTest.LogicalTestTypes.Nameless:
                    break;

                default:
                    // Thrown for any LogicalTestTypes value that has no case above.
                    throw new ArgumentOutOfRangeException();
            }

            if (form != null)
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Redraws only the current row, which is enough because the object was changed
                    // in place.
                    logicalTestBindingSource.ResetCurrentItem();
                }
                else
                {
                    // The dialog edits the listed object in place. On cancel, Refresh reloads it
                    // from the store so the row does not keep the abandoned changes.
                    scope.Refresh(logicalTest);
                    logicalTestBindingSource.ResetCurrentItem();
                }
                // Runs after both OK and cancel. A name that the edit made equal to another test's
                // name is therefore renamed here.
                ReSort();

                // Dispose form
                form.Dispose();
            }
            else
            {
                // Reached only for the Nameless type.
                MessageBox.Show("Not implemented!");
            }
        }

        /// <summary>
        /// The confirmation offers Yes, No and Cancel, and only Yes goes on. No and Cancel both
        /// leave everything unchanged.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            var logicalTestToDelete = logicalTestBindingSource.Current as LogicalTest;

            var dialogResult = MessageBox.Show(ControlsResources.DlgLogicalTest_btnRemove_Click_3, ControlsResources.DlgLogicalTest_btnRemove_Click_Remove, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            if (dialogResult == DialogResult.Yes)
            {
                try
                {
                    bool delete = true;
                    // A local DAL on the same scope, used only to read every combination.
                    ILogicalTestDAL logicalTestDAL = new LogicalTestDAL(scope);
                    var logicalCombinations = logicalTestDAL.GetAllLogicalCombinations();
                    foreach (var logicalCombination in logicalCombinations)
                    {
                        // Compares by reference. A test used as either operand of any combination
                        // blocks the removal, and in that case nothing is deleted and no message
                        // is shown.
                        if (logicalCombination.LogicalTest1 == logicalTestToDelete || logicalCombination.LogicalTest2 == logicalTestToDelete)
                        {
                            // The loop keeps scanning after a match, but the result stays false.
                            delete = false;
                        }
                    }

                    if (delete)
                    {
                        // An ID of 0 marks a test that was never stored, so there is nothing to
                        // delete in the scope.
                        if (logicalTestToDelete.ID != 0)
                        {
                            scope.Delete(logicalTestToDelete);
                        }

                        // Commits every pending change in the scope, including any renames saved
                        // by the duplicate-name pass.
                        scope.CommitWithoutClose();
                        // The row leaves the list only after the commit returns. If anything
                        // throws, the list is left unchanged and the error message is shown
                        // instead.
                        logicalTests.Remove(logicalTestToDelete);
                        // Reapplies the current search so that a narrowed copy also drops the row.
                        // This also runs ReSort.
                        kryptonTextBox1_TextChanged(sender, EventArgs.Empty);
                    }
                }
                catch (Exception)
                {
                    // Catches any exception from the combination query, the delete or the commit.
                    MessageBox.Show(ControlsResources.DlgLogicalTest_btnRemove_Click_4);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs after changes to the list or the binding. It first renames repeated names, then
        /// restores the grid's sort column and direction.
        /// </summary>
        private void ReSort()
        {
            // Runs the same duplicate-name pass after every add, edit, filter and search, so each
            // call can save one more rename.
            var duplicates = logicalTests.GroupBy(i => i.Name).Where(g => g.Count() > 1).Select(g => g.Key);
            foreach (var duplicate in duplicates)
            {
                // A renamed test can collide with an existing name. If "Pump" and "Pump" are
                // renamed while "Pump_" already exists, a new "Pump_" pair forms, and a later call
                // turns one of them into "Pump__".
                var singleLogicalTest = logicalTests.First(l => l.Name == duplicate);
                singleLogicalTest.Name = singleLogicalTest.Name + "_";
                scope.Save(singleLogicalTest);
            }

            // Adding items or swapping the DataSource drops the grid's sort, so the user's column
            // and direction are applied again. With no sorted column, the rows keep the list
            // order.
            var dataGridViewColumn = logicTestKryptonDataGridView.SortedColumn;
            if (dataGridViewColumn != null)
            {
                // Any sort order other than Descending, including None, maps to Ascending.
                var direction = logicTestKryptonDataGridView.SortOrder == SortOrder.Descending
                    ? ListSortDirection.Descending
                    : ListSortDirection.Ascending;
                // For a bound grid, this sort is applied through the binding source to whichever
                // list it currently holds.
                logicTestKryptonDataGridView.Sort(dataGridViewColumn, direction);
            }
        }

        #endregion

        /// <summary>
        /// Raised when the user commits a choice in the type combo. The list is rebuilt from the
        /// store each time, so in-memory objects are replaced by freshly queried ones.
        /// </summary>
        private void kryptonComboBoxLogicTestTypeFilter_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var selectedLogicTestType = kryptonComboBoxLogicTestTypeFilter.SelectedItem;
            // The prompt string fails this type test, so choosing it shows all tests.
            if (selectedLogicTestType is LogicalTest.LogicalTestTypes)
            {
                var logicalTestFilter = (LogicalTest.LogicalTestTypes)selectedLogicTestType;
                IList<LogicalTest> logicalTestCollection = new List<LogicalTest>();
                // Reloads from the store on every selection, so the filtered list is built from
                // persisted tests.
                foreach (var logicalTest in logicalTestDAL.GetAll().OrderBy(y => y.Name).ToList())
                {
                    // For example, choosing DayOfWeek keeps only the tests whose LogicalTestType
                    // is DayOfWeek, still in name order.
                    if (logicalTest.LogicalTestType == logicalTestFilter)
                    {
                        logicalTestCollection.Add(logicalTest);
                    }
                }
                // The field now refers to a new list. Later adds go into this list, and Load's
                // list is no longer bound.
                logicalTests = new SortableBindingList<LogicalTest>(logicalTestCollection);
            }
            else
            {
                logicalTests = new SortableBindingList<LogicalTest>(logicalTestDAL.GetAll().OrderBy(x => x.Name));
            }

            // Applies the current name search to the newly filtered list, and that also updates
            // the binding source.
            kryptonTextBox1_TextChanged(sender, e);
        }

        /// <summary>
        /// Also called from the filter and remove handlers with their own sender. Only the text
        /// box's current text matters, so it can run without a text change.
        /// </summary>
        private void kryptonTextBox1_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty. For example, "   " binds the whole working
            // list.
            if (!string.IsNullOrWhiteSpace(kryptonTextBox1.Text))
            {
                // A case-insensitive substring match on Name. For example, "lev" matches "Level
                // North".
                logicalTestBindingSource.DataSource = new SortableBindingList<LogicalTest>(logicalTests.Where(x => x.Name.ToLower().Contains(kryptonTextBox1.Text.ToLower())).ToList());
            }
            else
            {
                // Binds the working list itself, so later Adds to logicalTests reach the grid
                // through ResetBindings.
                logicalTestBindingSource.DataSource = logicalTests;
            }

            // Swapping DataSource drops the grid's sort, which ReSort restores.
            ReSort();
        }

        /// <summary>
        /// The add actions run from the menu items attached to this button's context menu, each
        /// wired in InitializeComponent.
        /// </summary>
        private void kryptonDropButton1_Click(object sender, EventArgs e)
        {

        }

        #region Component Designer generated code

        private IContainer components;
        /// <summary>
        /// Shows three read-only columns bound to Name, FullTestString and LogicalTestType.
        /// AutoGenerateColumns is off, so no other properties appear.
        /// </summary>
        private KryptonDataGridView logicTestKryptonDataGridView;
        private KryptonDropButton kryptonDropButton1;
        private KryptonContextMenu kryptonContextMenu1;
        private KryptonContextMenuCheckButton kryptonContextMenuCheckButton1;
        private KryptonContextMenuCheckButton kryptonContextMenuCheckButton2;
        private KryptonContextMenuItems kryptonContextMenuItems6;
        private KryptonContextMenuItem kryptonContextMenuItem1;
        private KryptonContextMenuItem kryptonContextMenuItem2;
        /// <summary>
        /// Starts typed to LogicalTest so the columns bind before Load assigns a list.
        /// </summary>
        private BindingSource logicalTestBindingSource;
        private DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
        private KryptonContextMenuItem kryptonContextMenuItemTimeOfDay;
        private KryptonContextMenuItem kryptonContextMenuItemLevelInReservoir;
        /// <summary>
        /// Filled in Load with the prompt followed by every type value.
        /// </summary>
        private KryptonComboBox kryptonComboBoxLogicTestTypeFilter;
        private KryptonContextMenuItem kryptonContextMenuItemDayOfWeek;
        private KryptonLabel kryptonLabel1;
        /// <summary>
        /// Each text change runs the name search.
        /// </summary>
        private KryptonTextBox kryptonTextBox1;
        private KryptonLabel kryptonLabel2;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn fullTestStringDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn logicalTestTypeDataGridViewTextBoxColumn;

        /// <summary>
        /// The binding source was created with components, so it is disposed here along with the
        /// other components in that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires every handler in this view, including Load. btnAdd, btnEdit, btnRemove, panel1,
        /// the split container and the header groups are not declared in this class and are only
        /// configured here. Texts and images come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgLogicalTest));
            this.logicTestKryptonDataGridView = new KryptonDataGridView();
            this.nameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.fullTestStringDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.logicalTestTypeDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.logicalTestBindingSource = new BindingSource(this.components);
            this.kryptonDropButton1 = new KryptonDropButton();
            this.kryptonContextMenu1 = new KryptonContextMenu();
            this.kryptonContextMenuItems6 = new KryptonContextMenuItems();
            this.kryptonContextMenuItem1 = new KryptonContextMenuItem();
            this.kryptonContextMenuItem2 = new KryptonContextMenuItem();
            this.kryptonContextMenuItemTimeOfDay = new KryptonContextMenuItem();
            this.kryptonContextMenuItemDayOfWeek = new KryptonContextMenuItem();
            this.kryptonContextMenuItemLevelInReservoir = new KryptonContextMenuItem();
            this.kryptonContextMenuCheckButton1 = new KryptonContextMenuCheckButton();
            this.kryptonContextMenuCheckButton2 = new KryptonContextMenuCheckButton();
            this.kryptonComboBoxLogicTestTypeFilter = new KryptonComboBox();
            this.kryptonLabel1 = new KryptonLabel();
            this.kryptonLabel2 = new KryptonLabel();
            this.kryptonTextBox1 = new KryptonTextBox();
            ((ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((ISupportInitialize)(this.panel1)).BeginInit();
            ((ISupportInitialize)(this.logicTestKryptonDataGridView)).BeginInit();
            ((ISupportInitialize)(this.logicalTestBindingSource)).BeginInit();
            ((ISupportInitialize)(this.kryptonComboBoxLogicTestTypeFilter)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonSplitContainer1
            // 
            resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
            // 
            // kryptonHeaderGroup1
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.logicTestKryptonDataGridView);
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonHeaderGroup2
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonComboBoxLogicTestTypeFilter);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDropButton1);
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Values.Image = Resources.Add;
            this.btnAdd.Values.Text = resources.GetString("btnAdd.Values.Text");
            this.btnAdd.Click += new EventHandler(this.btnAdd_LogicalTimeSeriesTest_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Values.Image = Resources.Edit;
            this.btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Values.Image = Resources.Delete;
            this.btnRemove.Values.Text = resources.GetString("btnRemove.Values.Text");
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // logicTestKryptonDataGridView
            // 
            this.logicTestKryptonDataGridView.AllowUserToAddRows = false;
            this.logicTestKryptonDataGridView.AllowUserToDeleteRows = false;
            this.logicTestKryptonDataGridView.AllowUserToResizeRows = false;
            this.logicTestKryptonDataGridView.AutoGenerateColumns = false;
            this.logicTestKryptonDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.logicTestKryptonDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.fullTestStringDataGridViewTextBoxColumn,
            this.logicalTestTypeDataGridViewTextBoxColumn});
            this.logicTestKryptonDataGridView.DataSource = this.logicalTestBindingSource;
            resources.ApplyResources(this.logicTestKryptonDataGridView, "logicTestKryptonDataGridView");
            this.logicTestKryptonDataGridView.MultiSelect = false;
            this.logicTestKryptonDataGridView.Name = "logicTestKryptonDataGridView";
            this.logicTestKryptonDataGridView.ReadOnly = true;
            this.logicTestKryptonDataGridView.RowHeadersVisible = false;
            this.logicTestKryptonDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.logicTestKryptonDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // fullTestStringDataGridViewTextBoxColumn
            // 
            this.fullTestStringDataGridViewTextBoxColumn.DataPropertyName = "FullTestString";
            resources.ApplyResources(this.fullTestStringDataGridViewTextBoxColumn, "fullTestStringDataGridViewTextBoxColumn");
            this.fullTestStringDataGridViewTextBoxColumn.Name = "fullTestStringDataGridViewTextBoxColumn";
            this.fullTestStringDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // logicalTestTypeDataGridViewTextBoxColumn
            // 
            this.logicalTestTypeDataGridViewTextBoxColumn.DataPropertyName = "LogicalTestType";
            this.logicalTestTypeDataGridViewTextBoxColumn.FillWeight = 70F;
            resources.ApplyResources(this.logicalTestTypeDataGridViewTextBoxColumn, "logicalTestTypeDataGridViewTextBoxColumn");
            this.logicalTestTypeDataGridViewTextBoxColumn.Name = "logicalTestTypeDataGridViewTextBoxColumn";
            this.logicalTestTypeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // logicalTestBindingSource
            // 
            this.logicalTestBindingSource.DataSource = typeof(LogicalTest);
            // 
            // kryptonDropButton1
            // 
            this.kryptonDropButton1.KryptonContextMenu = this.kryptonContextMenu1;
            resources.ApplyResources(this.kryptonDropButton1, "kryptonDropButton1");
            this.kryptonDropButton1.Name = "kryptonDropButton1";
            this.kryptonDropButton1.Splitter = false;
            this.kryptonDropButton1.Values.Image = Resources.Edit;
            this.kryptonDropButton1.Values.Text = resources.GetString("kryptonDropButton1.Values.Text");
            this.kryptonDropButton1.Click += new EventHandler(this.kryptonDropButton1_Click);
            // 
            // kryptonContextMenu1
            // 
            this.kryptonContextMenu1.Items.AddRange(new KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems6});
            // 
            // kryptonContextMenuItems6
            // 
            this.kryptonContextMenuItems6.Items.AddRange(new KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem1,
            this.kryptonContextMenuItem2,
            this.kryptonContextMenuItemTimeOfDay,
            this.kryptonContextMenuItemDayOfWeek,
            this.kryptonContextMenuItemLevelInReservoir});
            // 
            // kryptonContextMenuItem1
            // 
            resources.ApplyResources(this.kryptonContextMenuItem1, "kryptonContextMenuItem1");
            this.kryptonContextMenuItem1.Click += new EventHandler(this.btnAdd_LogicalTimeSeriesTest_Click);
            // 
            // kryptonContextMenuItem2
            // 
            resources.ApplyResources(this.kryptonContextMenuItem2, "kryptonContextMenuItem2");
            this.kryptonContextMenuItem2.Click += new EventHandler(this.btnAdd_LogicalCombination_Click);
            // 
            // kryptonContextMenuItemTimeOfDay
            // 
            resources.ApplyResources(this.kryptonContextMenuItemTimeOfDay, "kryptonContextMenuItemTimeOfDay");
            this.kryptonContextMenuItemTimeOfDay.Click += new EventHandler(this.kryptonContextMenuItemTimeOfDay_Click);
            // 
            // kryptonContextMenuItemDayOfWeek
            // 
            resources.ApplyResources(this.kryptonContextMenuItemDayOfWeek, "kryptonContextMenuItemDayOfWeek");
            this.kryptonContextMenuItemDayOfWeek.Click += new EventHandler(this.kryptonContextMenuItemDayOfWeek_Click);
            // 
            // kryptonContextMenuItemLevelInReservoir
            // 
            resources.ApplyResources(this.kryptonContextMenuItemLevelInReservoir, "kryptonContextMenuItemLevelInReservoir");
            this.kryptonContextMenuItemLevelInReservoir.Click += new EventHandler(this.kryptonContextMenuItemLevelInReservoir_Click);
            // 
            // kryptonContextMenuCheckButton1
            // 
            resources.ApplyResources(this.kryptonContextMenuCheckButton1, "kryptonContextMenuCheckButton1");
            // 
            // kryptonContextMenuCheckButton2
            // 
            resources.ApplyResources(this.kryptonContextMenuCheckButton2, "kryptonContextMenuCheckButton2");
            // 
            // kryptonComboBoxLogicTestTypeFilter
            // 
            this.kryptonComboBoxLogicTestTypeFilter.DropDownWidth = 88;
            resources.ApplyResources(this.kryptonComboBoxLogicTestTypeFilter, "kryptonComboBoxLogicTestTypeFilter");
            this.kryptonComboBoxLogicTestTypeFilter.Name = "kryptonComboBoxLogicTestTypeFilter";
            this.kryptonComboBoxLogicTestTypeFilter.SelectionChangeCommitted += new EventHandler(this.kryptonComboBoxLogicTestTypeFilter_SelectionChangeCommitted);
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonTextBox1
            // 
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
            this.kryptonTextBox1.TextChanged += new EventHandler(this.kryptonTextBox1_TextChanged);
            // 
            // DlgLogicalTest
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "DlgLogicalTest";
            this.Load += new EventHandler(this.DlgLogicalTimeSeriesTest_Load);
            ((ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((ISupportInitialize)(this.panel1)).EndInit();
            ((ISupportInitialize)(this.logicTestKryptonDataGridView)).EndInit();
            ((ISupportInitialize)(this.logicalTestBindingSource)).EndInit();
            ((ISupportInitialize)(this.kryptonComboBoxLogicTestTypeFilter)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
