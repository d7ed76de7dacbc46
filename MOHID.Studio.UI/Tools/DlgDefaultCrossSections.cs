/*
 * Builds a table of trapezoidal default cross sections, keyed either by Strahler order or by
 * drained area, and applies it to the drainage network of a chosen network layer. Load binds the
 * layer combo box and the list for the checked mode. Add and Remove edit that list in memory, and
 * Save and Load write or read it as XML. The apply button hands the list to
 * DrainageNetworkHandler.FillSectionsWithGivenValues and saves the network when that call returns
 * no message. Every handler reads the Strahler radio button to pick its list and binding source,
 * so the two modes share the window but never their data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.Utils.Progress;
using SharpMap.Layers;
using MOHID.Studio.UI.Properties;
using System.IO;
using System.Xml.Serialization;
using System.Linq;
using PT.FrameworkIntegration.UI.Forms;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// The layer list comes from the LayerManager reached through this.LayerManager. The window
    /// works on the layer selected in presistableLayerKryptonComboBox.
    /// </summary>
    public class DlgDefaultCrossSections : GenericMapToolWindow
    {
        /// <summary>
        /// Holds the Strahler-mode table, with unique orders while entries come from Add. A file
        /// load replaces this reference, so the binding source must be pointed at the new list
        /// afterwards.
        /// </summary>
        private List<StrahlerOrderCrossSection> strahlerCrossSectionList = new List<StrahlerOrderCrossSection>();
        /// <summary>
        /// Holds the drained-area table, with areas in square metres. As with the Strahler list, a
        /// file load swaps the reference, and kryptonButtonLoad_Click rebinds for that reason.
        /// </summary>
        private List<DrainageAreaCrossSection> drainageAreaCrossSectionList = new List<DrainageAreaCrossSection>();
        private PresistableLayer presistableLayer = null;

        /// <summary>
        /// The three binding sources are created with this container, so Dispose releases them
        /// through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource presistableLayerBindingSource;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox presistableLayerKryptonComboBox;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup2;
        private System.Windows.Forms.BindingSource strahlerOrderCrossSectionBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView strahlerOrderCrossSectionKryptonDataGridView;
        private CalviNor.Shared.UI.UCCrossSection ucCrossSection1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonLoad;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonSave;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown kryptonNumericUpDown1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox bottomWidthKryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox heightKryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox topWidthKryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonAdd;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonRemove;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup4;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioCrossSectionDrainedArea;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioCrossSectionStrahler;
        private System.Windows.Forms.BindingSource drainageAreaCrossSectionBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox areakryptonTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView drainageAreaCrossSectionKryptonDataGridView;
        /// <summary>
        /// Shows DrainageArea as stored, in square metres, not the km2 value typed into
        /// areakryptonTextBox1.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Area;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn kryptonDataGridViewTextBoxColumn2;

        #region Validate Tool
        /// <summary>
        /// An empty string means the tool can open. Any other value is the message explaining why
        /// it cannot, here the lack of any network layer.
        /// </summary>
        public override string ValidateWindow()
        {
            // The tool cannot open while no layer of type FastNetworkLayer is loaded. In that case
            // the resource message is returned to the caller.
            if (this.LayerManager.GetLayerByType(typeof(FastNetworkLayer)).Count == 0)
                return Resources.DlgDefaultCrossSections_ValidateWindow_1;

            // Empty means valid and the window may open.
            return "";
        }
        #endregion

        public DlgDefaultCrossSections()
        {
            // InitializeComponent checks the Strahler radio button, so the first Load runs in
            // Strahler mode.
            InitializeComponent();
        }

        private void DlgDefaultCrossSections_Load(object sender, EventArgs e)
        {

            // This list is the same one ValidateWindow checks. That check keeps the tool from
            // opening with no network layer to apply sections to.
            presistableLayerBindingSource.DataSource = this.LayerManager.GetLayerByType(typeof(FastNetworkLayer));
            // Sections built here are always trapezoidal, so the preview control must not let the
            // user change the type.
            ucCrossSection1.AllowSectionTypeChange = false;
            // Only one mode is live at a time. Its binding source is pointed at its list and the
            // other grid and key input are hidden. The label text is set here and replaces the
            // designer text.
            if (kryptonRadioCrossSectionStrahler.Checked)
            {
                // The list object itself is bound. Later Add and Remove calls change it in place
                // and then call ResetBindings so the grid sees the change.
                strahlerOrderCrossSectionBindingSource.DataSource = strahlerCrossSectionList;
                strahlerOrderCrossSectionBindingSource.CurrentChanged += new EventHandler(strahlerOrderCrossSectionBindingSource_CurrentChanged);
                // The list is empty on first open, so this call clears the preview and disables
                // Remove.
                strahlerOrderCrossSectionBindingSource_CurrentChanged(null, null);

                // Relabels the shared key input for the order number.
                this.kryptonLabel5.Text = " Strahler:";
                this.strahlerOrderCrossSectionKryptonDataGridView.Visible = true;
                this.drainageAreaCrossSectionKryptonDataGridView.Visible = false;
                this.kryptonNumericUpDown1.Visible = true;
                this.areakryptonTextBox1.Visible = false;
            }
            else
            {
                // Same binding steps as the Strahler branch, but for the area list.
                drainageAreaCrossSectionBindingSource.DataSource = drainageAreaCrossSectionList;
                drainageAreaCrossSectionBindingSource.CurrentChanged += new EventHandler(drainageAreaCrossSectionBindingSource_CurrentChanged);
                drainageAreaCrossSectionBindingSource_CurrentChanged(null, null);

                // The label names km2 because kryptonButtonAdd_Click converts the typed value from
                // square kilometres.
                this.kryptonLabel5.Text = "Area(km2):";
                this.strahlerOrderCrossSectionKryptonDataGridView.Visible = false;
                this.drainageAreaCrossSectionKryptonDataGridView.Visible = true;
                this.kryptonNumericUpDown1.Visible = false;
                this.areakryptonTextBox1.Visible = true;
            }
        }

        /// <summary>
        /// Keeps the preview and the Remove button in step with the selected row. It is called
        /// directly with nulls during Load so that state is right before any selection change
        /// fires.
        /// </summary>
        private void strahlerOrderCrossSectionBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty, for example on first open or after the last
            // row is removed.
            if (strahlerOrderCrossSectionBindingSource.Current == null)
            {
                ucCrossSection1.CrossSection = null;
                kryptonButtonRemove.Enabled = false;
            }
            else
            {
                // The preview shows the same CrossSection object the list holds.
                ucCrossSection1.CrossSection = ((StrahlerOrderCrossSection)strahlerOrderCrossSectionBindingSource.Current).CrossSection;
                kryptonButtonRemove.Enabled = true;
            }
        }
        /// <summary>
        /// Mirrors the Strahler handler for the drained-area binding source. It is subscribed and
        /// called only by Load.
        /// </summary>
        private void drainageAreaCrossSectionBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (drainageAreaCrossSectionBindingSource.Current == null)
            {
                ucCrossSection1.CrossSection = null;
                kryptonButtonRemove.Enabled = false;
            }
            else
            {
                ucCrossSection1.CrossSection = ((DrainageAreaCrossSection)drainageAreaCrossSectionBindingSource.Current).CrossSection;
                kryptonButtonRemove.Enabled = true;
            }
        }

        private void kryptonButtonAdd_Click(object sender, EventArgs e)
        {
            // Each Add creates a fresh section, so list entries never share a CrossSection
            // instance.
            CrossSection xs = new CrossSection();
            try
            {
                // All three widths and the height must convert. Only a FormatException is caught
                // here, and it leaves the list unchanged.
                xs.TopWidth = CalviNor.Utils.NumberConverter.ConvertToDouble(topWidthKryptonTextBox.Text);
                xs.BottomWidth = CalviNor.Utils.NumberConverter.ConvertToDouble(bottomWidthKryptonTextBox.Text);
                xs.Height = CalviNor.Utils.NumberConverter.ConvertToDouble(heightKryptonTextBox.Text);
            }
            catch (FormatException)
            {
                // Returns silently, with no message, so a bad number simply adds nothing.
                return;
            }
            // The type and terrain level are fixed here rather than read from the form. This
            // matches the preview, where the type cannot be changed.
            xs.SectionType = CrossSection.CrossSectionTypes.Trapezoidal;
            xs.TerrainLevel = 0.0;
            if (kryptonRadioCrossSectionStrahler.Checked)
            {
                // The designer sets the box minimum to 1, so the order is at least 1. A box value
                // of 3 becomes order 3.
                int newOrder = Convert.ToInt32(kryptonNumericUpDown1.Value);
                // Strahler orders are kept unique: a second entry for an order already in the list
                // is refused with a warning, not added.
                if (strahlerCrossSectionList.Where(xs1 => xs1.StrahlerOrder == newOrder).Count() == 1)
                {
                    // Warns and adds nothing. The grid and its selection stay as they were.
                    MessageBox.Show(string.Format(Resources.DlgDefaultCrossSections_kryptonButtonAdd_Click_A_Cross_Section_with_the_Strahler_Order__0__is_already_in_the_list, newOrder.ToString()), Resources.DlgDefaultCrossSections_kryptonButtonAdd_Click_Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    strahlerCrossSectionList.Add(new StrahlerOrderCrossSection(newOrder, xs));
                    // ResetBindings tells the grid to reread the list, so the new row appears.
                    strahlerOrderCrossSectionBindingSource.ResetBindings(false);
                }
            }
            else
            {
                double areaIn;
                // double.TryParse reads the text with the current culture. Text that does not
                // parse returns with no message.
                if (!double.TryParse(areakryptonTextBox1.Text, out areaIn))
                {
                    return;
                }
                // The text box takes square kilometres and the list stores square metres, so 2.5
                // entered becomes 2500000. The grid's Area column shows this stored value in m2.
                double aream2 = areaIn * 1000000;
                // Exact double equality on the converted area; it only catches a repeat when the
                // same text is entered again. The Count() == 1 test relies on the list never
                // holding two entries with the same key, which this method keeps by refusing the
                // add.
                if (drainageAreaCrossSectionList.Where(xs1 => xs1.DrainageArea == aream2).Count() == 1)
                {
                    // The message quotes the km2 value as typed, not the stored square metres.
                    MessageBox.Show(string.Format(Resources.DlgDefaultCrossSections_kryptonButtonAdd_Click_A_Cross_Section_with_the_Drainage_Area__0__is_already_in_the_list, areaIn.ToString()), Resources.DlgDefaultCrossSections_kryptonButtonAdd_Click_Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    drainageAreaCrossSectionList.Add(new DrainageAreaCrossSection(aream2, xs));
                    // Refreshes the area grid so the new row shows.
                    drainageAreaCrossSectionBindingSource.ResetBindings(false);
                }
            }
        }

        private void kryptonButtonSave_Click(object sender, EventArgs e)
        {
            // The dialog starts in the application templates folder with a suggested file name.
            // The user may still pick another path.
            saveFileDialog1.InitialDirectory = ConfigurationBase.ApplicationTemplatesFolder;
            saveFileDialog1.FileName = "CrossSectionDefinitions.xml";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // CreateText replaces any existing file at the chosen path.
                    StreamWriter myWriter = File.CreateText(saveFileDialog1.FileName);
                    // Only the list for the active mode goes into the file, so a template holds
                    // either Strahler or drained-area sections, never both. Loading a file in the
                    // wrong mode fails in Deserialize and lands in the catch block.
                    if (kryptonRadioCrossSectionStrahler.Checked)
                    {
                        // The serializer type is the list's runtime type,
                        // List<StrahlerOrderCrossSection>. That is the same type
                        // kryptonButtonLoad_Click deserializes in this mode.
                        XmlSerializer mySerializer = new XmlSerializer(strahlerCrossSectionList.GetType());
                        mySerializer.Serialize(myWriter, strahlerCrossSectionList);
                    }
                    else
                    {
                        XmlSerializer mySerializer = new XmlSerializer(drainageAreaCrossSectionList.GetType());
                        mySerializer.Serialize(myWriter, drainageAreaCrossSectionList);
                    }
                    // The writer is closed only on success. If Serialize throws, the catch block
                    // shows the error without closing the stream.
                    myWriter.Flush();
                    myWriter.Close();
                    // Confirms the save only after the writer is closed.
                    MessageBox.Show(Resources.DlgDefaultCrossSections_kryptonButtonSave_Click_File_saved_, Resources.DlgDefaultCrossSections_kryptonButtonSave_Click_Saving_Cross_Sections, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception)
                {
                    MessageBox.Show(Resources.DlgDefaultCrossSections_kryptonButtonSave_Click_Error_saving_file_, Resources.DlgDefaultCrossSections_kryptonButtonSave_Click_Saving_Cross_Sections, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void kryptonButtonLoad_Click(object sender, EventArgs e)
        {
            // No file name is preset, so the dialog opens in the templates folder.
            openFileDialog1.InitialDirectory = ConfigurationBase.ApplicationTemplatesFolder;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The reader is closed only on the success path, after Deserialize returns.
                    StreamReader myReader = File.OpenText(openFileDialog1.FileName);
                    if (kryptonRadioCrossSectionStrahler.Checked)
                    {
                        // This type must match what Save wrote in Strahler mode. A drained-area
                        // file fails here.
                        XmlSerializer mySerializer = new XmlSerializer(typeof(List<StrahlerOrderCrossSection>));
                        // Load replaces the whole list for the active mode and does not merge it
                        // with the current entries. Duplicate keys in the file are accepted as
                        // they come.
                        strahlerCrossSectionList = (List<StrahlerOrderCrossSection>)mySerializer.Deserialize(myReader);
                    }
                    else
                    {
                        XmlSerializer mySerializer = new XmlSerializer(typeof(List<DrainageAreaCrossSection>));
                        // Area files hold square metres as saved, so they load without any
                        // conversion.
                        drainageAreaCrossSectionList = (List<DrainageAreaCrossSection>)mySerializer.Deserialize(myReader);

                    }
                    myReader.Close();
                    // Reports success before the grid is rebound below.
                    MessageBox.Show(Resources.DlgDefaultCrossSections_kryptonButtonLoad_Click_File_loaded_, Resources.DlgDefaultCrossSections_kryptonButtonLoad_Click_Loading_Cross_Sections, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception)
                {
                    MessageBox.Show(Resources.DlgDefaultCrossSections_kryptonButtonLoad_Click_Error_loading_file_, Resources.DlgDefaultCrossSections_kryptonButtonLoad_Click_Loading_Cross_Sections, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // A failed load empties only the list for the current mode. Whatever the other
                    // mode holds stays as it was.
                    if (kryptonRadioCrossSectionStrahler.Checked)
                    {
                        // After this reset, the rebind below shows an empty Strahler grid.
                        strahlerCrossSectionList = new List<StrahlerOrderCrossSection>();
                    }
                    else
                    {
                        drainageAreaCrossSectionList = new List<DrainageAreaCrossSection>();
                    }
                }
                // Rebinding comes after both the success and the failure paths. Deserialize
                // returns a new list, and the binding source would otherwise still point at the
                // old one. After a failed load the grid shows the fresh empty list.
                if (kryptonRadioCrossSectionStrahler.Checked)
                {
                    // Only the data source changes here. The CurrentChanged subscription made in
                    // Load stays on the same BindingSource object and keeps working.
                    strahlerOrderCrossSectionBindingSource.DataSource = strahlerCrossSectionList;
                }
                else
                {
                    drainageAreaCrossSectionBindingSource.DataSource = drainageAreaCrossSectionList;
                }
            }
        }

        private void kryptonButtonRemove_Click(object sender, EventArgs e)
        {
            // Only Yes removes a row. No and Cancel leave the list untouched.
            if (MessageBox.Show(Resources.DlgDefaultCrossSections_kryptonButtonRemove_Click_Remove_selected_cross_section, Resources.DlgDefaultCrossSections_kryptonButtonRemove_Click_Remove_cross_section, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (kryptonRadioCrossSectionStrahler.Checked)
                {
                    // The Remove button is enabled only while a row is current, which the
                    // CurrentChanged handlers ensure. ResetBindings then refreshes the grid so a
                    // new current row is picked.
                    StrahlerOrderCrossSection xs = strahlerOrderCrossSectionBindingSource.Current as StrahlerOrderCrossSection;
                    // Remove takes out the first list entry equal to the current row.
                    strahlerCrossSectionList.Remove(xs);
                    strahlerOrderCrossSectionBindingSource.ResetBindings(false);
                }
                else
                {
                    DrainageAreaCrossSection xs = drainageAreaCrossSectionBindingSource.Current as DrainageAreaCrossSection;
                    // Same removal for the area list. ResetBindings makes a new row current and
                    // updates the Remove button.
                    drainageAreaCrossSectionList.Remove(xs);
                    drainageAreaCrossSectionBindingSource.ResetBindings(false);
                }
            }
        }

        private void kryptonButton2_Click(object sender, EventArgs e)
        {

            // Nothing happens when no network layer is selected.
            if (presistableLayerBindingSource.Current != null)
            {
                // The combo box lists only FastNetworkLayer entries from Load, so the layer is
                // expected to be non-null here.
                PresistableLayer layer = presistableLayerBindingSource.Current as PresistableLayer;
                // The combo box is filled only with layers of type FastNetworkLayer, so this cast
                // matches what Load bound.
                Network drainageNetwork = ((FastNetworkLayer)layer.Layer).Network;
                // Stays empty unless FillSectionsWithGivenValues returns text.
                string result = "";
                if (kryptonRadioCrossSectionStrahler.Checked)
                {
                    // The whole Strahler list is passed, with orders unique when they came from
                    // Add.
                    result = DrainageNetworkHandler.FillSectionsWithGivenValues(drainageNetwork, strahlerCrossSectionList);
                }
                else
                {
                    // Areas are passed in square metres, as stored.
                    result = DrainageNetworkHandler.FillSectionsWithGivenValues(drainageNetwork, drainageAreaCrossSectionList);
                }
                // An empty string from FillSectionsWithGivenValues means success. Only then is the
                // network saved and the window closed. Any other text is shown to the user after
                // the resource prefix, and the network is not saved.
                if (string.IsNullOrEmpty(result))
                {
                    // Saving happens only after every section was filled without a message.
                    drainageNetwork.Save();
                    MessageBox.Show(Resources.DlgDefaultCrossSections_kryptonButton2_Click_File_Saved_, Resources.DlgDefaultCrossSections_kryptonButton2_Click_Default_Cross_Sections, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Closing ends the session, and the in-memory lists are lost unless they were
                    // saved to a file first.
                    this.Close();
                }
                else
                {
                    MessageBox.Show(Resources.DlgDefaultCrossSections_kryptonButton2_Click_ + result, Resources.DlgDefaultCrossSections_kryptonButton2_Click_Default_Cross_Sections, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void kryptonRadioCrossSectionStrahler_CheckedChanged(object sender, EventArgs e)
        {
            // Raised when either radio button changes, because the two are exclusive. Running the
            // Load logic again rebinds the grid for the chosen mode. It also subscribes the
            // CurrentChanged handler again, so after several switches one change of selection
            // calls the handler more than once.
            DlgDefaultCrossSections_Load(sender, e);
        }

        /// <summary>
        /// Disposes the components container, which holds the binding sources, before the base
        /// cleanup.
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
        /// Builds the controls from the form's resources and wires the handlers. Load, the Strahler
        /// radio CheckedChanged event and the four buttons are hooked up, with kryptonButton1 going
        /// to kryptonButton2_Click. Both grids are read-only with single full-row selection, and
        /// their columns are bound to StrahlerOrder, DrainageArea and CrossSection. The layer combo
        /// box shows LayerName.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDefaultCrossSections));
            this.kryptonHeaderGroup1 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.presistableLayerKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.presistableLayerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup2 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.drainageAreaCrossSectionKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.drainageAreaCrossSectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonRadioCrossSectionDrainedArea = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonRadioCrossSectionStrahler = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonButtonRemove = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonHeaderGroup3 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.areakryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonButtonAdd = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonNumericUpDown1 = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.bottomWidthKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.heightKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.topWidthKryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonButtonLoad = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButtonSave = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.strahlerOrderCrossSectionKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.dataGridViewTextBoxColumn1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.strahlerOrderCrossSectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup4 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.ucCrossSection1 = new CalviNor.Shared.UI.UCCrossSection();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.Area = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kryptonDataGridViewTextBoxColumn2 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel1)).BeginInit();
            this.kryptonSplitContainerBasePanel.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel2)).BeginInit();
            this.kryptonSplitContainerBasePanel.Panel2.SuspendLayout();
            this.kryptonSplitContainerBasePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelToolDescription)).BeginInit();
            this.kryptonPanelToolDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(((GenericDockableToolWindow)this).kryptonPanelMain)).BeginInit();
            ((GenericDockableToolWindow)this).kryptonPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drainageAreaCrossSectionKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drainageAreaCrossSectionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.strahlerOrderCrossSectionKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.strahlerOrderCrossSectionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).BeginInit();
            this.kryptonHeaderGroup4.Panel.SuspendLayout();
            this.kryptonHeaderGroup4.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonSplitContainerBasePanel
            // 
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup4);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.ucCrossSection1);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup2);
            resources.ApplyResources(this.kryptonSplitContainerBasePanel, "kryptonSplitContainerBasePanel");
            // 
            // kryptonPanelToolDescription
            // 
            resources.ApplyResources(this.kryptonPanelToolDescription, "kryptonPanelToolDescription");
            this.kryptonPanelToolDescription.StateNormal.Color1 = System.Drawing.Color.White;
            // 
            // kryptonPanelMain
            // 
            resources.ApplyResources(((GenericDockableToolWindow)this).kryptonPanelMain, "kryptonPanelMain");
            ((GenericDockableToolWindow)this).kryptonPanelMain.StateNormal.Color1 = System.Drawing.Color.DarkGray;
            ((GenericDockableToolWindow)this).kryptonPanelMain.StateNormal.Color2 = System.Drawing.Color.LightGray;
            ((GenericDockableToolWindow)this).kryptonPanelMain.StateNormal.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Rounding4;
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.InitialStateCollapsed = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.presistableLayerKryptonComboBox);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // presistableLayerKryptonComboBox
            // 
            resources.ApplyResources(this.presistableLayerKryptonComboBox, "presistableLayerKryptonComboBox");
            this.presistableLayerKryptonComboBox.DataSource = this.presistableLayerBindingSource;
            this.presistableLayerKryptonComboBox.DisplayMember = "LayerName";
            this.presistableLayerKryptonComboBox.DropDownWidth = 234;
            this.presistableLayerKryptonComboBox.Name = "presistableLayerKryptonComboBox";
            this.presistableLayerKryptonComboBox.ValueMember = "DataChanged";
            // 
            // presistableLayerBindingSource
            // 
            this.presistableLayerBindingSource.DataSource = typeof(CalviNor.GIS.LayerManager.PresistableLayer);
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.InitialStateCollapsed = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonRadioCrossSectionDrainedArea);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonRadioCrossSectionStrahler);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonRemove);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonHeaderGroup3);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonLoad);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonSave);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.strahlerOrderCrossSectionKryptonDataGridView);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.drainageAreaCrossSectionKryptonDataGridView);
            resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // drainageAreaCrossSectionKryptonDataGridView
            // 
            this.drainageAreaCrossSectionKryptonDataGridView.AllowUserToAddRows = false;
            this.drainageAreaCrossSectionKryptonDataGridView.AllowUserToDeleteRows = false;
            this.drainageAreaCrossSectionKryptonDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.drainageAreaCrossSectionKryptonDataGridView, "drainageAreaCrossSectionKryptonDataGridView");
            this.drainageAreaCrossSectionKryptonDataGridView.AutoGenerateColumns = false;
            this.drainageAreaCrossSectionKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Area,
            this.kryptonDataGridViewTextBoxColumn2});
            this.drainageAreaCrossSectionKryptonDataGridView.DataSource = this.drainageAreaCrossSectionBindingSource;
            this.drainageAreaCrossSectionKryptonDataGridView.MultiSelect = false;
            this.drainageAreaCrossSectionKryptonDataGridView.Name = "drainageAreaCrossSectionKryptonDataGridView";
            this.drainageAreaCrossSectionKryptonDataGridView.ReadOnly = true;
            this.drainageAreaCrossSectionKryptonDataGridView.RowHeadersVisible = false;
            this.drainageAreaCrossSectionKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.drainageAreaCrossSectionKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // drainageAreaCrossSectionBindingSource
            // 
            this.drainageAreaCrossSectionBindingSource.DataSource = typeof(CalviNor.Shared.Domain.DrainageAreaCrossSection);
            // 
            // kryptonRadioCrossSectionDrainedArea
            // 
            resources.ApplyResources(this.kryptonRadioCrossSectionDrainedArea, "kryptonRadioCrossSectionDrainedArea");
            this.kryptonRadioCrossSectionDrainedArea.Name = "kryptonRadioCrossSectionDrainedArea";
            this.kryptonRadioCrossSectionDrainedArea.Values.Text = resources.GetString("kryptonRadioCrossSectionDrainedArea.Values.Text");
            // 
            // kryptonRadioCrossSectionStrahler
            // 
            this.kryptonRadioCrossSectionStrahler.Checked = true;
            resources.ApplyResources(this.kryptonRadioCrossSectionStrahler, "kryptonRadioCrossSectionStrahler");
            this.kryptonRadioCrossSectionStrahler.Name = "kryptonRadioCrossSectionStrahler";
            this.kryptonRadioCrossSectionStrahler.Values.Text = resources.GetString("kryptonRadioCrossSectionStrahler.Values.Text");
            this.kryptonRadioCrossSectionStrahler.CheckedChanged += new System.EventHandler(this.kryptonRadioCrossSectionStrahler_CheckedChanged);
            // 
            // kryptonButtonRemove
            // 
            resources.ApplyResources(this.kryptonButtonRemove, "kryptonButtonRemove");
            this.kryptonButtonRemove.Name = "kryptonButtonRemove";
            this.kryptonButtonRemove.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Delete;
            this.kryptonButtonRemove.Values.Text = resources.GetString("kryptonButtonRemove.Values.Text");
            this.kryptonButtonRemove.Click += new System.EventHandler(this.kryptonButtonRemove_Click);
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.InitialStateCollapsed = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.areakryptonTextBox1);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonAdd);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonNumericUpDown1);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.bottomWidthKryptonTextBox);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.heightKryptonTextBox);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.topWidthKryptonTextBox);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // areakryptonTextBox1
            // 
            resources.ApplyResources(this.areakryptonTextBox1, "areakryptonTextBox1");
            this.areakryptonTextBox1.Name = "areakryptonTextBox1";
            // 
            // kryptonButtonAdd
            // 
            resources.ApplyResources(this.kryptonButtonAdd, "kryptonButtonAdd");
            this.kryptonButtonAdd.Name = "kryptonButtonAdd";
            this.kryptonButtonAdd.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Add;
            this.kryptonButtonAdd.Values.Text = resources.GetString("kryptonButtonAdd.Values.Text");
            this.kryptonButtonAdd.Click += new System.EventHandler(this.kryptonButtonAdd_Click);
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
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonNumericUpDown1
            // 
            resources.ApplyResources(this.kryptonNumericUpDown1, "kryptonNumericUpDown1");
            this.kryptonNumericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.kryptonNumericUpDown1.Name = "kryptonNumericUpDown1";
            this.kryptonNumericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // bottomWidthKryptonTextBox
            // 
            resources.ApplyResources(this.bottomWidthKryptonTextBox, "bottomWidthKryptonTextBox");
            this.bottomWidthKryptonTextBox.Name = "bottomWidthKryptonTextBox";
            // 
            // heightKryptonTextBox
            // 
            resources.ApplyResources(this.heightKryptonTextBox, "heightKryptonTextBox");
            this.heightKryptonTextBox.Name = "heightKryptonTextBox";
            // 
            // topWidthKryptonTextBox
            // 
            resources.ApplyResources(this.topWidthKryptonTextBox, "topWidthKryptonTextBox");
            this.topWidthKryptonTextBox.Name = "topWidthKryptonTextBox";
            // 
            // kryptonButtonLoad
            // 
            resources.ApplyResources(this.kryptonButtonLoad, "kryptonButtonLoad");
            this.kryptonButtonLoad.Name = "kryptonButtonLoad";
            this.kryptonButtonLoad.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Open;
            this.kryptonButtonLoad.Values.Text = resources.GetString("kryptonButtonLoad.Values.Text");
            this.kryptonButtonLoad.Click += new System.EventHandler(this.kryptonButtonLoad_Click);
            // 
            // kryptonButtonSave
            // 
            resources.ApplyResources(this.kryptonButtonSave, "kryptonButtonSave");
            this.kryptonButtonSave.Name = "kryptonButtonSave";
            this.kryptonButtonSave.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Save;
            this.kryptonButtonSave.Values.Text = resources.GetString("kryptonButtonSave.Values.Text");
            this.kryptonButtonSave.Click += new System.EventHandler(this.kryptonButtonSave_Click);
            // 
            // strahlerOrderCrossSectionKryptonDataGridView
            // 
            this.strahlerOrderCrossSectionKryptonDataGridView.AllowUserToAddRows = false;
            this.strahlerOrderCrossSectionKryptonDataGridView.AllowUserToDeleteRows = false;
            this.strahlerOrderCrossSectionKryptonDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.strahlerOrderCrossSectionKryptonDataGridView, "strahlerOrderCrossSectionKryptonDataGridView");
            this.strahlerOrderCrossSectionKryptonDataGridView.AutoGenerateColumns = false;
            this.strahlerOrderCrossSectionKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.strahlerOrderCrossSectionKryptonDataGridView.DataSource = this.strahlerOrderCrossSectionBindingSource;
            this.strahlerOrderCrossSectionKryptonDataGridView.MultiSelect = false;
            this.strahlerOrderCrossSectionKryptonDataGridView.Name = "strahlerOrderCrossSectionKryptonDataGridView";
            this.strahlerOrderCrossSectionKryptonDataGridView.ReadOnly = true;
            this.strahlerOrderCrossSectionKryptonDataGridView.RowHeadersVisible = false;
            this.strahlerOrderCrossSectionKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.strahlerOrderCrossSectionKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "StrahlerOrder";
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "CrossSection";
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // strahlerOrderCrossSectionBindingSource
            // 
            this.strahlerOrderCrossSectionBindingSource.DataSource = typeof(CalviNor.Shared.Domain.StrahlerOrderCrossSection);
            // 
            // kryptonHeaderGroup4
            // 
            resources.ApplyResources(this.kryptonHeaderGroup4, "kryptonHeaderGroup4");
            this.kryptonHeaderGroup4.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup4.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup4.InitialStateCollapsed = false;
            this.kryptonHeaderGroup4.Name = "kryptonHeaderGroup4";
            // 
            // kryptonHeaderGroup4.Panel
            // 
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonButton1);
            resources.ApplyResources(this.kryptonHeaderGroup4.Panel, "kryptonHeaderGroup4.Panel");
            this.kryptonHeaderGroup4.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup4.ValuesPrimary.Heading");
            this.kryptonHeaderGroup4.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup4.ValuesPrimary.Image")));
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // kryptonButton1
            // 
            resources.ApplyResources(this.kryptonButton1, "kryptonButton1");
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Save;
            this.kryptonButton1.Values.Text = resources.GetString("kryptonButton1.Values.Text");
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton2_Click);
            // 
            // ucCrossSection1
            // 
            this.ucCrossSection1.AllowSectionTypeChange = true;
            resources.ApplyResources(this.ucCrossSection1, "ucCrossSection1");
            this.ucCrossSection1.CollapseDirection = CalviNor.Generic.UI.Controls.UCCollapsingPanel.CollapseDirections.Up;
            this.ucCrossSection1.CrossSection = null;
            this.ucCrossSection1.Name = "ucCrossSection1";
            this.ucCrossSection1.UncollapsedHeight = 303;
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // saveFileDialog2
            // 
            resources.ApplyResources(this.saveFileDialog2, "saveFileDialog2");
            // 
            // Area
            // 
            this.Area.DataPropertyName = "DrainageArea";
            resources.ApplyResources(this.Area, "Area");
            this.Area.Name = "Area";
            this.Area.ReadOnly = true;
            // 
            // kryptonDataGridViewTextBoxColumn2
            // 
            this.kryptonDataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.kryptonDataGridViewTextBoxColumn2.DataPropertyName = "CrossSection";
            resources.ApplyResources(this.kryptonDataGridViewTextBoxColumn2, "kryptonDataGridViewTextBoxColumn2");
            this.kryptonDataGridViewTextBoxColumn2.Name = "kryptonDataGridViewTextBoxColumn2";
            this.kryptonDataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // DlgDefaultCrossSections
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgDefaultCrossSections";
            this.Load += new System.EventHandler(this.DlgDefaultCrossSections_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel1)).EndInit();
            this.kryptonSplitContainerBasePanel.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel2)).EndInit();
            this.kryptonSplitContainerBasePanel.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel)).EndInit();
            this.kryptonSplitContainerBasePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelToolDescription)).EndInit();
            this.kryptonPanelToolDescription.ResumeLayout(false);
            this.kryptonPanelToolDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(((GenericDockableToolWindow)this).kryptonPanelMain)).EndInit();
            ((GenericDockableToolWindow)this).kryptonPanelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.drainageAreaCrossSectionKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drainageAreaCrossSectionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.strahlerOrderCrossSectionKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.strahlerOrderCrossSectionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).EndInit();
            this.kryptonHeaderGroup4.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup4.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).EndInit();
            this.kryptonHeaderGroup4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
