/*
 * A dialog for adding or editing one VisitedPoint within a session scope. The constructor wraps
 * the object in a GenericObjectView with a validator. Load fills the field campaign and station
 * lists, applies defaults to new objects, binds the files grid, and connects each weather enum
 * combo box to a handler that writes the chosen key back to the object. The file buttons act on
 * the grid's current row and commit their changes at once. OK merges the two date pickers into
 * DateOfVisit, then validates and saves.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.Utils;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.Shared.DAL;
using CalviNor.EnvironmentalMonitoring.UI.Properties;
using System.Diagnostics;
using System.IO;
using CalviNor.EnvironmentalMonitoring.Configuration;

namespace CalviNor.EnvironmentalMonitoring.UI
{
    /// <summary>
    /// Dialog for adding or editing a visited point.
    /// </summary>
    public class DlgVisitedPointAddOrEdit
        : CalviNor.Generic.UI.Controls.GenericDetailForm
    {
        #region — Private Members —
        /// <summary>
        /// Holds the edited VisitedPoint and its validator; every handler reads and writes
        /// BusinessObject through it.
        /// </summary>
        GenericObjectView<CalviNor.EnvironmentalMonitoring.Domain.VisitedPoint> domainObjectOV;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;

        /// <summary>
        /// Filled in Load, sorted by date interval, and used as the field campaign combo box's
        /// list.
        /// </summary>
        IList<FieldCampaign> fieldCampaigns = null;
        /// <summary>
        /// Filled in Load, sorted by name, and used as the monitoring point combo box's list.
        /// </summary>
        IList<CalviNor.Shared.Domain.MonitoringStation> monitoringStations = null;
        /// <summary>
        /// Short-format picker; saveObject takes only its date part, while
        /// dateOfVisitDateTimePicker1 supplies the time of day.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dateOfVisitDateTimePicker;
        private System.Windows.Forms.BindingSource visitedPointBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox monitoringPointKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer2;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView visitedPointFileKryptonDataGridView;
        private System.Windows.Forms.BindingSource visitedPointFileBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnRemove;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnView;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnImportFile;
        /// <summary>
        /// Up-down picker with a custom format; saveObject takes only its time of day. Both pickers
        /// bind to DateOfVisit.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dateOfVisitDateTimePicker1;
        private System.Windows.Forms.BindingSource monitoringStationBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox fieldCampaignKryptonComboBox;
        private System.Windows.Forms.BindingSource fieldCampaignBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox oilTracesKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox foamKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox visitedPoint_RainTypesKryptonComboBox;
        private System.Windows.Forms.BindingSource visitedPoint_RainTypesBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox visitedPoint_WavesTypesKryptonComboBox;
        private System.Windows.Forms.BindingSource visitedPoint_WavesTypesBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox visitedPoint_WindDirectionTypesKryptonComboBox;
        private System.Windows.Forms.BindingSource visitedPoint_WindDirectionTypesBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox visitedPoint_WindTypesKryptonComboBox;
        private System.Windows.Forms.BindingSource visitedPoint_WindTypesBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox visitedPoint_SkyWeatherTypesKryptonComboBox;
        private System.Windows.Forms.BindingSource visitedPoint_SkyWeatherTypesBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel13;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel11;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel12;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel10;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel14;
        private ComponentFactory.Krypton.Toolkit.KryptonRichTextBox notesKryptonRichTextBox;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn FileName;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        #endregion

        /// <summary>
        /// Constructor for this class.
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="domainObject"></param>
        public DlgVisitedPointAddOrEdit(PT.FrameworkIntegration.DAL.ISessionScope scope, VisitedPoint domainObject)
        {
            // The designer controls must exist before any field or binding below is touched.
            InitializeComponent();
            this.scope = scope;

            // The null argument is passed as-is; ValidateVisitedPoint runs when
            // ValidateAndSaveObject is called on OK or when adding a file.
            domainObjectOV
                = new CalviNor.Utils.GenericObjectView<CalviNor.EnvironmentalMonitoring.Domain.VisitedPoint>
                      (scope, 
                      domainObject, 
                      null, 
                      new GenericObjectView<VisitedPoint>.ObjectValidatorDelegate(ObjectValidator.ValidateVisitedPoint));
        }

        /// <summary>
        /// Runs once before the dialog is shown. The order of steps matters because handlers are
        /// attached before or after DataSource and Position changes on purpose.
        /// </summary>
        private void DlgVisitedPointAddOrEdit_Load(object sender, System.EventArgs e)
        {
            // Both data access objects share the dialog's scope, so the lists they load belong to
            // the same session as the edited object.
            EnvironmentalMonitoringDAL emDal = new EnvironmentalMonitoringDAL(scope);
            SharedDAL sDal = new SharedDAL(scope);

            fieldCampaigns = emDal.FieldCampaign.GetSortByDateInterval();
            fieldCampaignBindingSource.DataSource = fieldCampaigns;

            monitoringStations = sDal.MonitoringStation.GetSortByName();
            monitoringStationBindingSource.DataSource = monitoringStations;

            // An ID of 0 marks an object not yet saved. Only saved objects start with their file
            // list, and only new ones get the weather defaults.
            if (domainObjectOV.BusinessObject.ID != 0)
            {
                // This binding is replaced later in Load, when setting
                // visitedPointBindingSource.DataSource raises CurrentChanged and the list is
                // rewrapped.
                visitedPointFileBindingSource.DataSource = domainObjectOV.BusinessObject.VisitedPointFiles;
            }
            else { 
                //set default values
                domainObjectOV.BusinessObject.RainType = VisitedPoint.RainTypes.SinLluvia;
                // The defaults are set before the enum binding sources are positioned below, so a
                // new object opens with these entries selected.
                domainObjectOV.BusinessObject.SkyWeatherType = VisitedPoint.SkyWeatherTypes.Cubierto;
                domainObjectOV.BusinessObject.WavesType = VisitedPoint.WavesTypes.Normal_Puch;
                domainObjectOV.BusinessObject.WindDirectionType = VisitedPoint.WindDirectionTypes.N;
                domainObjectOV.BusinessObject.WindType = VisitedPoint.WindTypes.Calma;
            }
                // Attached before the visited point is bound, so the Remove and View buttons
                // follow the grid's current row from the first rebinding.
                visitedPointFileBindingSource.CurrentChanged += new EventHandler(visitedPointFileBindingSource_CurrentChanged);

            //Bind
            visitedPointBindingSource.CurrentChanged += new EventHandler(visitedPointBindingSource_CurrentChanged);

            //Set the manually changed DataSource
            visitedPointBindingSource.DataSource = domainObjectOV.BusinessObject;

            // Each enum list holds KeyValuePair entries whose Value is shown. The handlers below
            // cast Current back to that pair to read the Key.
            visitedPoint_SkyWeatherTypesBindingSource.DataSource = VisitedPoint.GetSkyWeatherTypesValues();
            visitedPoint_SkyWeatherTypesKryptonComboBox.DisplayMember = "Value";
            // Position is set from the enum's numeric value, so the list's index must equal that
            // value. For example, a value of 2 selects the third entry.
            visitedPoint_SkyWeatherTypesBindingSource.Position = (int)domainObjectOV.BusinessObject.SkyWeatherType;
            // The handler is attached after Position is set, so positioning does not write back to
            // the object; only later user changes do.
            visitedPoint_SkyWeatherTypesBindingSource.CurrentChanged += new EventHandler(visitedPoint_SkyWeatherTypesBindingSource_CurrentChanged);

            visitedPoint_WindTypesBindingSource.DataSource = VisitedPoint.GetWindTypesTypesValues();
            visitedPoint_WindTypesKryptonComboBox.DisplayMember = "Value";
            visitedPoint_WindTypesBindingSource.Position = (int)domainObjectOV.BusinessObject.WindType;
            visitedPoint_WindTypesBindingSource.CurrentChanged += new EventHandler(visitedPoint_WindTypesBindingSource_CurrentChanged);

            visitedPoint_WindDirectionTypesBindingSource.DataSource = VisitedPoint.GetWindDirectionTypesValues();
            visitedPoint_WindDirectionTypesKryptonComboBox.DisplayMember = "Value";
            visitedPoint_WindDirectionTypesBindingSource.Position = (int)domainObjectOV.BusinessObject.WindDirectionType;
            visitedPoint_WindDirectionTypesBindingSource.CurrentChanged += new EventHandler(visitedPoint_WindDirectionTypesBindingSource_CurrentChanged);

            visitedPoint_WavesTypesBindingSource.DataSource = VisitedPoint.GetWavesTypesValues();
            visitedPoint_WavesTypesKryptonComboBox.DisplayMember = "Value";
            visitedPoint_WavesTypesBindingSource.Position = (int)domainObjectOV.BusinessObject.WavesType;
            visitedPoint_WavesTypesBindingSource.CurrentChanged += new EventHandler(visitedPoint_WavesTypesBindingSource_CurrentChanged);

            visitedPoint_RainTypesBindingSource.DataSource = VisitedPoint.GetRainTypesValues();
            visitedPoint_RainTypesKryptonComboBox.DisplayMember = "Value";
            visitedPoint_RainTypesBindingSource.Position = (int)domainObjectOV.BusinessObject.RainType;
            visitedPoint_RainTypesBindingSource.CurrentChanged += new EventHandler(visitedPoint_RainTypesBindingSource_CurrentChanged);

            // Reattaches the business object to the session after all bindings are set.
            scope.Reconnect(domainObjectOV.BusinessObject);
        }

        /// <summary>
        /// Writes the selected pair's Key into the object. The four handlers below do the same for
        /// their own enum.
        /// </summary>
        private void visitedPoint_SkyWeatherTypesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            domainObjectOV.BusinessObject.SkyWeatherType = ((KeyValuePair<VisitedPoint.SkyWeatherTypes, string>)visitedPoint_SkyWeatherTypesBindingSource.Current).Key;
        }

        private void visitedPoint_WindTypesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            domainObjectOV.BusinessObject.WindType = ((KeyValuePair<VisitedPoint.WindTypes, string>)visitedPoint_WindTypesBindingSource.Current).Key;
        }

        private void visitedPoint_WindDirectionTypesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            domainObjectOV.BusinessObject.WindDirectionType = ((KeyValuePair<VisitedPoint.WindDirectionTypes, string>)visitedPoint_WindDirectionTypesBindingSource.Current).Key;
        }

        private void visitedPoint_WavesTypesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            domainObjectOV.BusinessObject.WavesType = ((KeyValuePair<VisitedPoint.WavesTypes, string>)visitedPoint_WavesTypesBindingSource.Current).Key;
        }

        private void visitedPoint_RainTypesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            domainObjectOV.BusinessObject.RainType = ((KeyValuePair<VisitedPoint.RainTypes, string>)visitedPoint_RainTypesBindingSource.Current).Key;
        }

        /// <summary>
        /// Rebuilds the file grid from the object's VisitedPointFiles whenever the bound visited
        /// point changes, and empties the grid when there is none.
        /// </summary>
        private void visitedPointBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (visitedPointBindingSource.Current != null)
            {
                // The SortableBindingList wrapper lets the grid sort its columns. A new wrapper is
                // made on each call.
                visitedPointFileBindingSource.DataSource =
                    new SortableBindingList<VisitedPointFile>(domainObjectOV.BusinessObject.VisitedPointFiles);

                // Reapplies the grid's sort order after its data source was replaced.
                ReSort(visitedPointFileKryptonDataGridView);
            }
            else
            {
                // Clear empties the file binding source, which leaves Current null and so disables
                // Remove and View.
                visitedPointFileBindingSource.Clear();
            }
        }
        /// <summary>
        /// Remove and View are enabled only while a file row is current. Their handlers depend on
        /// this to get a non-null file.
        /// </summary>
        private void visitedPointFileBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (visitedPointFileBindingSource.Current != null)
            {
                btnRemove.Enabled = true;
                btnView.Enabled = true;
            }
            else
            {
                btnRemove.Enabled = false;
                btnView.Enabled = false;
            }
        }

        /// <summary>
        /// saveObject runs first, so validation sees the merged date and time of the visit.
        /// </summary>
        protected override void btnOK_Click(object sender, System.EventArgs e)
        {
            saveObject();
            // An empty string means the object passed validation and was saved. Any other text is
            // the message to show.
            string result = domainObjectOV.ValidateAndSaveObject();

            if (result != string.Empty)
            {
                MessageBox.Show(result, Resources.DlgVisitedPointAddOrEdit_btnOK_Click_Invalid_Visited_Point, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Setting None keeps the dialog open after the error, so the user can correct the
                // input.
                this.DialogResult = DialogResult.None;
                return;
            }

            // The base handler is reached only on success and finishes the OK action.
            base.btnOK_Click(sender, e);
        }

        /// <summary>
        /// Adds an attached file. A new visited point must be saved and committed first, so the
        /// file can refer to a stored owner.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            DialogResult result;
            string res;
            if (domainObjectOV.BusinessObject.ID == 0)
            {
                // Yes saves and continues. No and Cancel both leave without adding a file.
                result = MessageBox.Show(Resources.DlgVisitedPointAddOrEdit_btnAdd_Click_1, Resources.DlgVisitedPointAddOrEdit_btnAdd_Click_Save_,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                if (result == DialogResult.Yes)
                {
                    saveObject();
                    res = domainObjectOV.ValidateAndSaveObject();

                    if (res != string.Empty)
                    {
                        MessageBox.Show(res, Resources.DlgVisitedPointAddOrEdit_btnAdd_Click_Invalid_Visited_Point_, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    // After validation succeeds, the object is saved again and the session is
                    // committed without closing, so the scope stays usable for the file dialog.
                    domainObjectOV.SaveObject();
                    scope.CommitWithoutClose();
                }
                else {
                    return;
                }
            }
            // The file is created with the visited point as its owner but is added to the
            // collection only if its own dialog returns OK.
            var visitedPointFile = new VisitedPointFile(domainObjectOV.BusinessObject);

            // The child dialog shares the scope, and the using block disposes it whether or not a
            // file was accepted.
            using (var dlgVisitedPointFile = new DlgVisitedPointFile(scope, visitedPointFile))
            {
                if (dlgVisitedPointFile.ShowDialog() == DialogResult.OK)
                {
                    domainObjectOV.BusinessObject.AddFile(visitedPointFile);

                    // Refreshes the visited point bindings; ReSort then reorders the grid and is
                    // given the new file.
                    visitedPointBindingSource.ResetBindings(false);
                    ReSort(visitedPointFileKryptonDataGridView, visitedPointFile);
                }
            }
        }

        /// <summary>
        /// Removes the current file after confirmation. Current is non-null here because the button
        /// is enabled only for a current row.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            VisitedPointFile visitedPointFile
                    = visitedPointFileBindingSource.Current as VisitedPointFile;

            // The file name fills the placeholder in the confirmation text. Only Yes removes the
            // file.
            DialogResult result = MessageBox.Show(string.Format(Resources.DlgVisitedPointAddOrEdit_btnRemove_Click_1, visitedPointFile.FileName), Resources.DlgVisitedPointAddOrEdit_btnRemove_Click_Remove_File,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

            if (result == DialogResult.Yes)
            {
                domainObjectOV.BusinessObject.RemoveFile(visitedPointFile);
                
                // Refreshes the visited point bindings after the file leaves its collection.
                visitedPointBindingSource.ResetBindings(false);
                // A file with ID 0 was never stored, so it is only dropped from the collection and
                // not deleted from the session.
                if (visitedPointFile.ID != 0)
                {
                    scope.Delete(visitedPointFile);
                }
                // The removal is committed at once, whatever button later closes this dialog.
                scope.CommitWithoutClose();
            }
        }

        /// <summary>
        /// Writes the file's stored bytes to the temporary directory and opens the result through
        /// the shell.
        /// </summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            VisitedPointFile visitedPointFile
                    = visitedPointFileBindingSource.Current as VisitedPointFile;

            // The path is plain concatenation, so TempDirectory must end with a separator. For
            // example, "C:\Temp\" plus "a.pdf" gives "C:\Temp\a.pdf". WriteAllBytes overwrites any
            // file already there.
            File.WriteAllBytes(Configuration.Configuration.CurrentConfiguration.TempDirectory + visitedPointFile.FileName,
                visitedPointFile.StorageFile);
            Process.Start(Configuration.Configuration.CurrentConfiguration.TempDirectory + visitedPointFile.FileName);    
        }

        /// <summary>
        /// Copies into the object the value that the two date pickers edit together.
        /// </summary>
        private void saveObject()
        {
            VisitedPoint visitedPoint = domainObjectOV.BusinessObject;
            // Takes the date at midnight from the first picker and adds the second picker's time
            // of day. A chosen day with 14:30 on the time picker gives that day at 14:30.
            visitedPoint.DateOfVisit = dateOfVisitDateTimePicker.Value.Date.Add(dateOfVisitDateTimePicker1.Value.TimeOfDay);
        }

        /// <summary>
        /// Detaches the grid handlers attached in Load.
        /// </summary>
        private void DlgVisitedPointAddOrEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removing a new delegate instance works because delegates are equal when they share
            // target and method.
            visitedPointFileBindingSource.CurrentChanged -= new EventHandler(visitedPointFileBindingSource_CurrentChanged);

            visitedPointBindingSource.CurrentChanged -= new EventHandler(visitedPointBindingSource_CurrentChanged);
        }
        #region — Windows Form Designer generated code —

        /// <summary>
        /// Owns the binding sources created with it in InitializeComponent, so disposing it
        /// releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the owned components only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and data bindings. Binding sources first get types as DataSource,
        /// which give the schema only; Load replaces them with real lists and the object. panel1
        /// comes from the base form and hosts the outer split container.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgVisitedPointAddOrEdit));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel14 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.notesKryptonRichTextBox = new ComponentFactory.Krypton.Toolkit.KryptonRichTextBox();
            this.visitedPointBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel13 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel11 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel12 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.visitedPoint_RainTypesKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.visitedPoint_RainTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.visitedPoint_WavesTypesKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.visitedPoint_WavesTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.visitedPoint_WindDirectionTypesKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.visitedPoint_WindDirectionTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.visitedPoint_WindTypesKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.visitedPoint_WindTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.visitedPoint_SkyWeatherTypesKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.visitedPoint_SkyWeatherTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.oilTracesKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.foamKryptonCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.fieldCampaignKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.fieldCampaignBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.dateOfVisitDateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.monitoringPointKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.monitoringStationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dateOfVisitDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.kryptonSplitContainer2 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.visitedPointFileKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.visitedPointFileBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.btnRemove = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnView = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnImportFile = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonComboBox1 = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPointBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_RainTypesKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_RainTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_WavesTypesKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_WavesTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_WindDirectionTypesKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_WindDirectionTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_WindTypesKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_WindTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_SkyWeatherTypesKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_SkyWeatherTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldCampaignKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldCampaignBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringPointKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel1)).BeginInit();
            this.kryptonSplitContainer2.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel2)).BeginInit();
            this.kryptonSplitContainer2.Panel2.SuspendLayout();
            this.kryptonSplitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPointFileKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPointFileBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonSplitContainer1);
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel14);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.notesKryptonRichTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel13);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel11);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel12);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel10);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.visitedPoint_RainTypesKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.visitedPoint_WavesTypesKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.visitedPoint_WindDirectionTypesKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.visitedPoint_WindTypesKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.visitedPoint_SkyWeatherTypesKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.oilTracesKryptonCheckBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.foamKryptonCheckBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.fieldCampaignKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.dateOfVisitDateTimePicker1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.monitoringPointKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.dateOfVisitDateTimePicker);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel14
            // 
            resources.ApplyResources(this.kryptonLabel14, "kryptonLabel14");
            this.kryptonLabel14.Name = "kryptonLabel14";
            this.kryptonLabel14.Values.Text = resources.GetString("kryptonLabel14.Values.Text");
            // 
            // notesKryptonRichTextBox
            // 
            this.notesKryptonRichTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.visitedPointBindingSource, "Notes", true));
            resources.ApplyResources(this.notesKryptonRichTextBox, "notesKryptonRichTextBox");
            this.notesKryptonRichTextBox.Name = "notesKryptonRichTextBox";
            // 
            // visitedPointBindingSource
            // 
            this.visitedPointBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.VisitedPoint);
            // 
            // kryptonLabel13
            // 
            resources.ApplyResources(this.kryptonLabel13, "kryptonLabel13");
            this.kryptonLabel13.Name = "kryptonLabel13";
            this.kryptonLabel13.Values.Text = resources.GetString("kryptonLabel13.Values.Text");
            // 
            // kryptonLabel11
            // 
            resources.ApplyResources(this.kryptonLabel11, "kryptonLabel11");
            this.kryptonLabel11.Name = "kryptonLabel11";
            this.kryptonLabel11.Values.Text = resources.GetString("kryptonLabel11.Values.Text");
            // 
            // kryptonLabel12
            // 
            resources.ApplyResources(this.kryptonLabel12, "kryptonLabel12");
            this.kryptonLabel12.Name = "kryptonLabel12";
            this.kryptonLabel12.Values.Text = resources.GetString("kryptonLabel12.Values.Text");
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
            // kryptonLabel7
            // 
            resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // visitedPoint_RainTypesKryptonComboBox
            // 
            this.visitedPoint_RainTypesKryptonComboBox.DataSource = this.visitedPoint_RainTypesBindingSource;
            this.visitedPoint_RainTypesKryptonComboBox.DropDownWidth = 201;
            resources.ApplyResources(this.visitedPoint_RainTypesKryptonComboBox, "visitedPoint_RainTypesKryptonComboBox");
            this.visitedPoint_RainTypesKryptonComboBox.Name = "visitedPoint_RainTypesKryptonComboBox";
            // 
            // visitedPoint_RainTypesBindingSource
            // 
            this.visitedPoint_RainTypesBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.VisitedPoint.RainTypes);
            // 
            // visitedPoint_WavesTypesKryptonComboBox
            // 
            this.visitedPoint_WavesTypesKryptonComboBox.DataSource = this.visitedPoint_WavesTypesBindingSource;
            this.visitedPoint_WavesTypesKryptonComboBox.DropDownWidth = 176;
            resources.ApplyResources(this.visitedPoint_WavesTypesKryptonComboBox, "visitedPoint_WavesTypesKryptonComboBox");
            this.visitedPoint_WavesTypesKryptonComboBox.Name = "visitedPoint_WavesTypesKryptonComboBox";
            // 
            // visitedPoint_WavesTypesBindingSource
            // 
            this.visitedPoint_WavesTypesBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.VisitedPoint.WavesTypes);
            // 
            // visitedPoint_WindDirectionTypesKryptonComboBox
            // 
            this.visitedPoint_WindDirectionTypesKryptonComboBox.DataSource = this.visitedPoint_WindDirectionTypesBindingSource;
            this.visitedPoint_WindDirectionTypesKryptonComboBox.DropDownWidth = 201;
            resources.ApplyResources(this.visitedPoint_WindDirectionTypesKryptonComboBox, "visitedPoint_WindDirectionTypesKryptonComboBox");
            this.visitedPoint_WindDirectionTypesKryptonComboBox.Name = "visitedPoint_WindDirectionTypesKryptonComboBox";
            // 
            // visitedPoint_WindDirectionTypesBindingSource
            // 
            this.visitedPoint_WindDirectionTypesBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.VisitedPoint.WindDirectionTypes);
            // 
            // visitedPoint_WindTypesKryptonComboBox
            // 
            this.visitedPoint_WindTypesKryptonComboBox.DataSource = this.visitedPoint_WindTypesBindingSource;
            this.visitedPoint_WindTypesKryptonComboBox.DropDownWidth = 176;
            resources.ApplyResources(this.visitedPoint_WindTypesKryptonComboBox, "visitedPoint_WindTypesKryptonComboBox");
            this.visitedPoint_WindTypesKryptonComboBox.Name = "visitedPoint_WindTypesKryptonComboBox";
            // 
            // visitedPoint_WindTypesBindingSource
            // 
            this.visitedPoint_WindTypesBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.VisitedPoint.WindTypes);
            // 
            // visitedPoint_SkyWeatherTypesKryptonComboBox
            // 
            this.visitedPoint_SkyWeatherTypesKryptonComboBox.DataSource = this.visitedPoint_SkyWeatherTypesBindingSource;
            this.visitedPoint_SkyWeatherTypesKryptonComboBox.DropDownWidth = 176;
            resources.ApplyResources(this.visitedPoint_SkyWeatherTypesKryptonComboBox, "visitedPoint_SkyWeatherTypesKryptonComboBox");
            this.visitedPoint_SkyWeatherTypesKryptonComboBox.Name = "visitedPoint_SkyWeatherTypesKryptonComboBox";
            // 
            // visitedPoint_SkyWeatherTypesBindingSource
            // 
            this.visitedPoint_SkyWeatherTypesBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.VisitedPoint.SkyWeatherTypes);
            // 
            // oilTracesKryptonCheckBox
            // 
            this.oilTracesKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.visitedPointBindingSource, "OilTraces", true));
            this.oilTracesKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.oilTracesKryptonCheckBox, "oilTracesKryptonCheckBox");
            this.oilTracesKryptonCheckBox.Name = "oilTracesKryptonCheckBox";
            this.oilTracesKryptonCheckBox.Values.Text = resources.GetString("oilTracesKryptonCheckBox.Values.Text");
            // 
            // foamKryptonCheckBox
            // 
            this.foamKryptonCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.visitedPointBindingSource, "Foam", true));
            this.foamKryptonCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.foamKryptonCheckBox, "foamKryptonCheckBox");
            this.foamKryptonCheckBox.Name = "foamKryptonCheckBox";
            this.foamKryptonCheckBox.Values.Text = resources.GetString("foamKryptonCheckBox.Values.Text");
            // 
            // fieldCampaignKryptonComboBox
            // 
            this.fieldCampaignKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.visitedPointBindingSource, "FieldCampaign", true));
            this.fieldCampaignKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.visitedPointBindingSource, "FieldCampaign", true));
            this.fieldCampaignKryptonComboBox.DataSource = this.fieldCampaignBindingSource;
            this.fieldCampaignKryptonComboBox.DisplayMember = "DateInterval";
            this.fieldCampaignKryptonComboBox.DropDownWidth = 203;
            resources.ApplyResources(this.fieldCampaignKryptonComboBox, "fieldCampaignKryptonComboBox");
            this.fieldCampaignKryptonComboBox.Name = "fieldCampaignKryptonComboBox";
            this.fieldCampaignKryptonComboBox.ValueMember = "ID";
            // 
            // fieldCampaignBindingSource
            // 
            this.fieldCampaignBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.FieldCampaign);
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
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
            // dateOfVisitDateTimePicker1
            // 
            resources.ApplyResources(this.dateOfVisitDateTimePicker1, "dateOfVisitDateTimePicker1");
            this.dateOfVisitDateTimePicker1.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.visitedPointBindingSource, "DateOfVisit", true));
            this.dateOfVisitDateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateOfVisitDateTimePicker1.Name = "dateOfVisitDateTimePicker1";
            this.dateOfVisitDateTimePicker1.ShowUpDown = true;
            // 
            // monitoringPointKryptonComboBox
            // 
            this.monitoringPointKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.visitedPointBindingSource, "MonitoringPoint", true));
            this.monitoringPointKryptonComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.visitedPointBindingSource, "MonitoringPoint", true));
            this.monitoringPointKryptonComboBox.DataSource = this.monitoringStationBindingSource;
            this.monitoringPointKryptonComboBox.DisplayMember = "Name";
            this.monitoringPointKryptonComboBox.DropDownWidth = 121;
            resources.ApplyResources(this.monitoringPointKryptonComboBox, "monitoringPointKryptonComboBox");
            this.monitoringPointKryptonComboBox.Name = "monitoringPointKryptonComboBox";
            this.monitoringPointKryptonComboBox.ValueMember = "ID";
            // 
            // monitoringStationBindingSource
            // 
            this.monitoringStationBindingSource.DataSource = typeof(CalviNor.Shared.Domain.MonitoringStation);
            // 
            // dateOfVisitDateTimePicker
            // 
            this.dateOfVisitDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.visitedPointBindingSource, "DateOfVisit", true));
            this.dateOfVisitDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateOfVisitDateTimePicker, "dateOfVisitDateTimePicker");
            this.dateOfVisitDateTimePicker.Name = "dateOfVisitDateTimePicker";
            // 
            // kryptonSplitContainer2
            // 
            this.kryptonSplitContainer2.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainer2, "kryptonSplitContainer2");
            this.kryptonSplitContainer2.Name = "kryptonSplitContainer2";
            // 
            // kryptonSplitContainer2.Panel1
            // 
            resources.ApplyResources(this.kryptonSplitContainer2.Panel1, "kryptonSplitContainer2.Panel1");
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.kryptonHeaderGroup3);
            // 
            // kryptonSplitContainer2.Panel2
            // 
            this.kryptonSplitContainer2.Panel2.Controls.Add(this.kryptonHeaderGroup2);
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.visitedPointFileKryptonDataGridView);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // visitedPointFileKryptonDataGridView
            // 
            this.visitedPointFileKryptonDataGridView.AllowUserToAddRows = false;
            this.visitedPointFileKryptonDataGridView.AllowUserToDeleteRows = false;
            this.visitedPointFileKryptonDataGridView.AllowUserToResizeRows = false;
            this.visitedPointFileKryptonDataGridView.AutoGenerateColumns = false;
            this.visitedPointFileKryptonDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.visitedPointFileKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FileName,
            this.dataGridViewTextBoxColumn3});
            this.visitedPointFileKryptonDataGridView.DataSource = this.visitedPointFileBindingSource;
            resources.ApplyResources(this.visitedPointFileKryptonDataGridView, "visitedPointFileKryptonDataGridView");
            this.visitedPointFileKryptonDataGridView.MultiSelect = false;
            this.visitedPointFileKryptonDataGridView.Name = "visitedPointFileKryptonDataGridView";
            this.visitedPointFileKryptonDataGridView.ReadOnly = true;
            this.visitedPointFileKryptonDataGridView.RowHeadersVisible = false;
            this.visitedPointFileKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.visitedPointFileKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // FileName
            // 
            this.FileName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.FileName.DataPropertyName = "FileName";
            resources.ApplyResources(this.FileName, "FileName");
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Description";
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // visitedPointFileBindingSource
            // 
            this.visitedPointFileBindingSource.DataSource = typeof(CalviNor.EnvironmentalMonitoring.Domain.VisitedPointFile);
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.btnRemove);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.btnView);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.btnImportFile);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Values.Image = global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.Delete;
            this.btnRemove.Values.Text = resources.GetString("btnRemove.Values.Text");
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnView
            // 
            resources.ApplyResources(this.btnView, "btnView");
            this.btnView.Name = "btnView";
            this.btnView.Values.Image = global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.Search;
            this.btnView.Values.Text = resources.GetString("btnView.Values.Text");
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnImportFile
            // 
            resources.ApplyResources(this.btnImportFile, "btnImportFile");
            this.btnImportFile.Name = "btnImportFile";
            this.btnImportFile.Values.Image = global::CalviNor.EnvironmentalMonitoring.UI.Properties.Resources.Attach;
            this.btnImportFile.Values.Text = resources.GetString("btnImportFile.Values.Text");
            this.btnImportFile.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonSplitContainer2);
            // 
            // kryptonComboBox1
            // 
            this.kryptonComboBox1.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.visitedPointBindingSource, "SkyWeatherType", true));
            this.kryptonComboBox1.DropDownWidth = 121;
            resources.ApplyResources(this.kryptonComboBox1, "kryptonComboBox1");
            this.kryptonComboBox1.Name = "kryptonComboBox1";
            // 
            // DlgVisitedPointAddOrEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgVisitedPointAddOrEdit";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgVisitedPointAddOrEdit_FormClosing);
            this.Load += new System.EventHandler(this.DlgVisitedPointAddOrEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.visitedPointBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_RainTypesKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_RainTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_WavesTypesKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_WavesTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_WindDirectionTypesKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_WindDirectionTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_WindTypesKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_WindTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_SkyWeatherTypesKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPoint_SkyWeatherTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldCampaignKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldCampaignBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringPointKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitoringStationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel1)).EndInit();
            this.kryptonSplitContainer2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel2)).EndInit();
            this.kryptonSplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).EndInit();
            this.kryptonSplitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.visitedPointFileKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitedPointFileBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
