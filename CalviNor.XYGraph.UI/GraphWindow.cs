/*
 * A dockable window that shows a chart on the right and, on the left, a grid listing the chart's
 * series above a series editor and an axis editor. On Load, the grid is bound through
 * seriesBindingSource to the chart's own series collection, and the axis editor gets the first
 * chart area's axes. Load also subscribes the layout, axis and display-time handlers, and Closing
 * removes them again. Picking a grid row feeds the series editor and raises CurrentSeriesChanged.
 * Each resize handler queues its work with BeginInvoke. The two export buttons pass the chart
 * control to a presenter dialog and then put it back into the right panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.IO;
using ComponentFactory.Krypton.Toolkit;
using CalviNor.XYGraph.Manager;
using CalviNor.Utils;
using CalviNor.Utils.Presenter.UI;
using CalviNor.Utils.Presenter;
using static CalviNor.Generic.UI.Controls.UCCollapsingPanel;
using CalviNor.Utils.Presenter.API;

namespace CalviNor.XYGraph.UI
{
    public partial class GraphWindow : DockContent
    {
        #region Public Fields

        /// <summary>
        /// Name that marks the display-time series. AddDisplayTime and updateRealTimeSeries find
        /// that series only by this name, so a user series with the same name would be taken for
        /// it.
        /// </summary>
        public const String DisplayTime = "Display Time";

        #endregion Public Fields

        #region Public Events

        /// <summary>
        /// Raised at the end of each CurrentChanged handling, also when the selection has become
        /// null.
        /// </summary>
        public event EventHandler CurrentSeriesChanged;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// The series selected in the grid, or null when nothing is current.
        /// </summary>
        public Series CurrentSeries
        {
            get { return seriesBindingSource.Current as Series; }
        }
        /// <summary>
        /// Returns the chart's own collection. AddSeries and RemoveSeries reset the grid's bindings
        /// after a change, but changes made directly through this property do not.
        /// </summary>
        public IList<Series> Series
        {
            get { return graphControl1.Chart.Series; }
        }

        /// <summary>
        /// Set by LoadConfiguration: true after a load that succeeded, false after one that threw.
        /// ApplyConfiguration leaves it unchanged.
        /// </summary>
        public Boolean GraphLoaded
        {
            get { return _graphLoaded; }
        }

        #endregion Public Properties

        #region Private Fields

        /// <summary>
        /// Width of the left header group, saved when the panel collapses and restored as the
        /// splitter distance when it expands.
        /// </summary>
        private int _cacheWidth;
        private Boolean _graphLoaded;

        #endregion Private Fields

        #region Public Constructors

        public GraphWindow()
        {
            InitializeComponent();
            // Removes any series the chart control starts with, so the grid starts empty.
            this.graphControl1.Chart.Series.Clear();
            // Mono raises no CurrentCellDirtyStateChanged when a check box is clicked, so the click on the
            // Visible box commits the toggle to Series.Enabled itself.
            this.kryptonDataGridView1.CellContentClick += (s, e) => this.kryptonDataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        #endregion Public Constructors

        #region Control Events

        /// <summary>
        /// Only series that exist at load time get border width 2 and marker size 5. Series added
        /// later keep their own styling.
        /// </summary>
        private void MapWindow_Load(object sender, EventArgs e)
        {
            this.ucAxisControl1.Axises = this.graphControl1.Chart.ChartAreas[0].Axes;
            // Subscribed before DataSource is set, so the current-item change caused by binding is
            // already handled.
            this.seriesBindingSource.CurrentChanged += new EventHandler(seriesBindingSource_CurrentChanged);
            foreach (Series serie in this.graphControl1.Chart.Series)
            {
                serie.BorderWidth = 2;
                serie.MarkerSize = 5;
            }
            this.seriesBindingSource.DataSource = this.graphControl1.Chart.Series;
            this.ucAxisControl1.CollapsingChanged += new EventHandler(ucControl_CollapsingChanged);
            this.ucSeriesControl1.CollapsingChanged += new EventHandler(ucControl_CollapsingChanged);
            this.SizeChanged += new EventHandler(ucControl_CollapsingChanged);
            // Runs the first layout pass, which is queued only once the split container has a
            // handle.
            GraphWindow_SizeChanged(null, null);
            // Closing removes this subscription and the ones around it, so the shared manager and
            // the child controls stop calling into a closed window.
            DateTimeManager.Instance.DisplayTimeChanged += new EventHandler<EventArgs>(Instance_DisplayTimeChanged);
            ucAxisControl1.AxisYChanged += new EventHandler<EventArgs>(ucAxisControl1_AxisYChanged);
            this.Closing += new System.ComponentModel.CancelEventHandler(GraphWindow_Closing);
        }

        private void GraphWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DateTimeManager.Instance.DisplayTimeChanged -= Instance_DisplayTimeChanged;
            ucAxisControl1.AxisYChanged -= ucAxisControl1_AxisYChanged;
            ucAxisControl1.CollapsingChanged -= ucControl_CollapsingChanged;
            ucSeriesControl1.CollapsingChanged -= ucControl_CollapsingChanged;
            this.SizeChanged -= ucControl_CollapsingChanged;
        }

        /// <summary>
        /// Stacks the left panel from the bottom up. The axis editor sits 7 px above the bottom
        /// edge, the series editor 6 px above it, and the grid takes the rest. Example: with a
        /// panel 500 high, axis editor 183 and series editor 164, the axis Y is 500-7-183=310, the
        /// series Y is 310-6-164=140, and the grid height is 140-6=134. The grid's location is not
        /// set here. The method also runs when the window itself resizes.
        /// </summary>
        private void ucControl_CollapsingChanged(object sender, EventArgs e)
        {
            Int32 width = this.kryptonHeaderGroup1.Panel.Width - 6;
            Point axisoriginalstelle = new Point(3, this.kryptonHeaderGroup1.Panel.Height - 7 - this.ucAxisControl1.Height);
            Point seriesoriginalstelle = new Point(3, axisoriginalstelle.Y - ucSeriesControl1.Height - 6);
            Int32 datagridviewkhöhe = seriesoriginalstelle.Y - 3 - 3;
            this.kryptonDataGridView1.Size = new Size(width, datagridviewkhöhe);
            this.ucSeriesControl1.Size = new Size(width, this.ucSeriesControl1.Height);
            this.ucAxisControl1.Size = new Size(width, this.ucAxisControl1.Height);
            this.ucAxisControl1.Location = axisoriginalstelle;
            this.ucSeriesControl1.Location = seriesoriginalstelle;
        }

        /// <summary>
        /// The heading's point count is a snapshot, taken when the selection changes.
        /// </summary>
        private void seriesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (this.seriesBindingSource.Current != null)
            {
                Series actualSeries = this.seriesBindingSource.Current as Series;
                this.ucSeriesControl1.Series = actualSeries;
                this.kryptonHeaderGroup1.ValuesSecondary.Heading = String.Format(
                    Properties.Resources.GraphWindow_seriesBindingSource_CurrentChanged_1,
                    actualSeries.Name, actualSeries.Points.Count.ToString());
            }
            else
            {
                this.ucSeriesControl1.Series = null;
                this.kryptonHeaderGroup1.ValuesSecondary.Heading = "";
            }
            // Raised after the editor and heading are updated, so handlers see the new
            // CurrentSeries.
            if (CurrentSeriesChanged != null) CurrentSeriesChanged(this, new EventArgs());
        }

        /// <summary>
        /// FixedPanel tells which state the panel is in. Collapsing fixes Panel1 and uses the
        /// header group's preferred height as both the minimum size and the splitter distance. It
        /// also turns the header to the right edge and moves the toggle button to the near end.
        /// Expanding undoes each of these steps.
        /// </summary>
        private void buttonSpecHeaderGroup1_Click(object sender, EventArgs e)
        {
            this.kryptonSplitContainer1.SuspendLayout();
            if (this.kryptonSplitContainer1.FixedPanel == FixedPanel.None)
            {
                this.kryptonSplitContainer1.FixedPanel = FixedPanel.Panel1;
                this.kryptonSplitContainer1.IsSplitterFixed = true;
                // Saved before the splitter moves, so expanding returns to the earlier width.
                this._cacheWidth = this.kryptonHeaderGroup1.Width;
                Int32 height = this.kryptonHeaderGroup1.PreferredSize.Height;
                this.kryptonSplitContainer1.Panel1MinSize = height;
                this.kryptonSplitContainer1.SplitterDistance = height;
                this.kryptonHeaderGroup1.HeaderPositionPrimary = VisualOrientation.Right;
                this.kryptonHeaderGroup1.ButtonSpecs[0].Edge = PaletteRelativeEdgeAlign.Near;
            }
            else
            {
                this.kryptonSplitContainer1.FixedPanel = FixedPanel.None;
                this.kryptonSplitContainer1.IsSplitterFixed = false;
                // Lowers the minimum again so the user can drag the splitter narrower than the
                // collapsed size.
                this.kryptonSplitContainer1.Panel1MinSize = 25;
                this.kryptonSplitContainer1.SplitterDistance = this._cacheWidth;
                this.kryptonHeaderGroup1.HeaderPositionPrimary = VisualOrientation.Top;
                this.kryptonHeaderGroup1.ButtonSpecs[0].Edge = PaletteRelativeEdgeAlign.Far;
            }
            this.kryptonSplitContainer1.ResumeLayout();
        }

        #endregion Control Events

        #region Public Methods

        /// <summary>
        /// The grid is refreshed explicitly, with ResetBindings(false), after the chart collection
        /// changes.
        /// </summary>
        public void AddSeries(Series s)
        {
            this.graphControl1.Chart.Series.Add(s);
            seriesBindingSource.ResetBindings(false);
        }

        public void RemoveSeries(Series s)
        {
            this.graphControl1.Chart.Series.Remove(s);
            seriesBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Adds the display-time line once. Does nothing when a series with that name already
        /// exists.
        /// </summary>
        public void AddDisplayTime()
        {
            if (Series.All(x => x.Name != DisplayTime))
            {
                this.graphControl1.Chart.ChartAreas[0].AxisY.Minimum = this.graphControl1.Chart.ChartAreas[0].AxisY.Minimum;
                this.graphControl1.Chart.ChartAreas[0].AxisY.Maximum = this.graphControl1.Chart.ChartAreas[0].AxisY.Maximum;
                // The line runs from the Y minimum to 0.99999 of the maximum. With a maximum of
                // 100 its top lies at 99.999, just under the axis top. updateRealTimeSeries
                // rebuilds it from the same two values.
                Series displayTimeSeries = SeriesFactory.CreateCurrentDateTimeSeries(DisplayTime, DateTimeManager.Instance.DisplayTime, this.graphControl1.Chart.ChartAreas[0].AxisY.Minimum,
                    0.99999 * this.graphControl1.Chart.ChartAreas[0].AxisY.Maximum);
                this.graphControl1.Chart.Series.Add(displayTimeSeries);
                seriesBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Writes the chart with all serializable content.
        /// </summary>
        public void SaveConfiguration(String fileName)
        {
            this.graphControl1.Chart.Serializer.Content = SerializationContents.All;
            this.graphControl1.Chart.Serializer.Save(fileName);
        }

        public void LoadConfiguration(String fileName)
        {
            // Series are cleared before loading, so after a failed load the chart has no series.
            // This method does not reset the grid's bindings.
            this.graphControl1.Chart.Series.Clear();
            this.graphControl1.Chart.Serializer.Content = SerializationContents.All;
            this.graphControl1.Chart.Serializer.Format = SerializationFormat.Xml;
            this.graphControl1.Chart.Serializer.SerializableContent = "*.*";
            // A failure shows a message box and sets GraphLoaded to false instead of throwing.
            try
            {
                this.graphControl1.Chart.Serializer.Load(fileName);
                _graphLoaded = true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Could not open File" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _graphLoaded = false;
            }
        }

        /// <summary>
        /// Loads a configuration but keeps the current data. The current series are copied into an
        /// array, the file is loaded, and the points of old series i move to loaded series i.
        /// Example: 3 old series and a file with 2 series give the 2 loaded series the points of
        /// the first 2 old ones, and the third old series' points are not carried over. Loaded
        /// series beyond the old count keep whatever the file gave them. Errors from Load are not
        /// caught here.
        /// </summary>
        public void ApplyConfiguration(String fileName)
        {
            Series[] oldSeries = new Series[this.graphControl1.Chart.Series.Count];
            this.graphControl1.Chart.Series.CopyTo(oldSeries, 0);
            this.graphControl1.Chart.Serializer.Content = SerializationContents.All;
            this.graphControl1.Chart.Serializer.Load(fileName);
            Int32 i = 0;
            foreach (Series serie in this.graphControl1.Chart.Series)
            {
                // i only grows while both bounds hold. Once it reaches either count, the remaining
                // iterations change nothing.
                if (i < graphControl1.Chart.Series.Count && i < oldSeries.GetLength(0))
                {
                    this.graphControl1.Chart.Series[i].Points.Clear();
                    foreach (DataPoint dp in oldSeries[i].Points)
                    {
                        this.graphControl1.Chart.Series[i].Points.Add(dp);
                    }
                    i++;
                }
            }
            seriesBindingSource.ResetBindings(false);
            // The axis editor is pointed at the first chart area's axes again after the load.
            this.ucAxisControl1.Axises = this.graphControl1.Chart.ChartAreas[0].Axes;
        }

        /// <summary>
        /// FilterIndex is 1-based, so the dialog's filter, taken from its resources, must list PNG,
        /// BMP and GIF in that order. Any other index throws, and the catch reports it like any
        /// other failure to save.
        /// </summary>
        public void SaveImage()
        {
            try
            {
                if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ChartImageFormat imageFormat;
                    switch (saveFileDialog1.FilterIndex)
                    {
                        case 1:
                            imageFormat = ChartImageFormat.Png;
                            break;

                        case 2:
                            imageFormat = ChartImageFormat.Bmp;
                            break;

                        case 3:
                            imageFormat = ChartImageFormat.Gif;
                            break;

                        default:
                            throw new NotImplementedException("Invalid Image Format");
                    }
                    this.graphControl1.Chart.SaveImage(saveFileDialog1.FileName, imageFormat);
                    MessageBox.Show(Properties.Resources.GraphWindow_SaveImage_1 + saveFileDialog1.FileName, Properties.Resources.GraphWindow_SaveImage_Image_saved, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.GraphWindow_SaveImage_2 + e.Message, Properties.Resources.GraphWindow_SaveImage_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void buttonSpecHeaderGroup2_Click(object sender, EventArgs e)
        {
            this.graphControl1.ShowAdvancedProperties();
        }

        private void GraphWindow_SizeChanged(object sender, EventArgs e)
        {
            if (this.kryptonSplitContainer1.IsHandleCreated)
            {
                // BeginInvoke queues the resize to run after the current layout pass. The handle
                // check skips size events raised before the controls have handles.
                this.BeginInvoke(new MethodInvoker(GraphWindow_ChangeSize));
            }
        }

        private void GraphWindow_ChangeSize()
        {
            this.kryptonSplitContainer1.Location = new Point(2, 2);
            // Leaves a 2 px margin on every side. A window of 800×600 gives a container of 796×596
            // at (2,2).
            this.kryptonSplitContainer1.Size = new Size(this.Width - 4, this.Height - 4);
        }

        private void kryptonSplitContainer1_Panel1_SizeChanged(object sender, EventArgs e)
        {
            if (this.kryptonHeaderGroup1.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(kryptonSplitContainer1_Panel1_ChangeSize));
            }
        }

        private void kryptonSplitContainer1_Panel1_ChangeSize()
        {
            this.kryptonHeaderGroup1.Location = new Point(3, 3);
            // The height comes from the split container, not from Panel1, minus 3 px margins top
            // and bottom.
            this.kryptonHeaderGroup1.Size = new Size(this.kryptonSplitContainer1.Panel1.Width - 6, this.kryptonSplitContainer1.Height - 6);
        }

        private void kryptonSplitContainer1_Panel2_SizeChanged(object sender, EventArgs e)
        {
            if (this.kryptonHeaderGroup2.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(kryptonSplitContainer1_Panel2_ChangeSize));
            }
        }

        private void kryptonSplitContainer1_Panel2_ChangeSize()
        {
            this.kryptonHeaderGroup2.Location = new Point(3, 3);
            this.kryptonHeaderGroup2.Size = new Size(this.kryptonSplitContainer1.Panel2.Width - 6, this.kryptonSplitContainer1.Height - 6);
        }

        private void kryptonHeaderGroup1_Panel_SizeChanged(object sender, EventArgs e)
        {
            // Queued only when all three children have handles, because the queued method moves
            // all three.
            if (this.ucAxisControl1.IsHandleCreated && this.ucSeriesControl1.IsHandleCreated && this.kryptonDataGridView1.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(kryptonHeaderGroup1_Panel_ChangeSize));
            }
        }

        /// <summary>
        /// Same bottom-up stacking as ucControl_CollapsingChanged, but with 3 px gaps, and the grid
        /// is also placed at (3,3). Example: panel 500, axis 183, series 164 put the axis at Y 314,
        /// the series at Y 147, and give the grid 500-12-183-164=141. Widths come from the header
        /// group here, not from its panel.
        /// </summary>
        private void kryptonHeaderGroup1_Panel_ChangeSize()
        {
            this.ucAxisControl1.Location = new Point(3, this.kryptonHeaderGroup1.Panel.Height - this.ucAxisControl1.Height - 3);
            this.ucSeriesControl1.Location = new Point(3, this.ucAxisControl1.Location.Y - 3 - this.ucSeriesControl1.Height);
            this.kryptonDataGridView1.Location = new Point(3, 3);
            this.ucAxisControl1.Size = new Size(this.kryptonHeaderGroup1.Width - 6, this.ucAxisControl1.Height);
            this.ucSeriesControl1.Size = new Size(this.kryptonHeaderGroup1.Width - 6, this.ucSeriesControl1.Height);
            this.kryptonDataGridView1.Size = new Size(this.kryptonHeaderGroup1.Width - 6, this.kryptonHeaderGroup1.Panel.Height - 12 - this.ucAxisControl1.Size.Height - this.ucSeriesControl1.Height);
        }

        /// <summary>
        /// Uses the existing default presenter window or creates and shows one. If the new window
        /// has no root container, it is disposed and the export stops. The dialog gets the visible
        /// leaf containers and false as its last argument. Exceptions from the dialog are
        /// swallowed. The finally block always puts the chart control back into the right panel,
        /// which in WinForms takes it out of any other parent.
        /// </summary>
        private void buttonSpecHeaderGroupExport_Click(object sender, EventArgs e)
        {
            PresenterLayoutWindow presenterWindow = null;
            if (PresenterWindowFactory.PresenterWindowsCount(this.DockPanel) == 0)
            {
                presenterWindow = PresenterWindowFactory.CreatePresenterWindow(this.DockPanel);
                presenterWindow.Show(this.DockPanel);
                if (presenterWindow.RootContainer == null)
                {
                    presenterWindow.Dispose();
                    return;
                }
            }
            else
            {
                presenterWindow = PresenterWindowFactory.GetDefaultPresenterWindow(this.DockPanel);
                presenterWindow.Show();
            }
            var childContainers = this.GetChildContainers(presenterWindow.RootContainer).ToList();
            try
            {
                var dlgCheck = new DlgCheckGraphWindowForPresenter("XY Graph", this.graphControl1, childContainers, presenterWindow.ContentScaleFactor, false);
                dlgCheck.ShowDialog();
            }
            catch
            {
            }
            finally
            {
                this.kryptonHeaderGroup2.Panel.Controls.Add(graphControl1);
            }
        }

        private void buttonSpecHeaderExportDynamic_Click(object sender, EventArgs e)
        {
            // Unlike the static export, this stops the shared DateTimeManager and resets its
            // offset first, and then passes true to the dialog.
            DateTimeManager.Instance.Stop();
            DateTimeManager.Instance.ResetOffSet();
            PresenterLayoutWindow presenterWindow = null;
            if (PresenterWindowFactory.PresenterWindowsCount(this.DockPanel) == 0)
            {
                presenterWindow = PresenterWindowFactory.CreatePresenterWindow(this.DockPanel);
                presenterWindow.Show(this.DockPanel);
                if (presenterWindow.RootContainer == null)
                {
                    presenterWindow.Dispose();
                    return;
                }
            }
            else
            {
                presenterWindow = PresenterWindowFactory.GetDefaultPresenterWindow(this.DockPanel);
                presenterWindow.Show();
            }
            var childContainers = this.GetChildContainers(presenterWindow.RootContainer).ToList();
            try
            {
                var dlgCheck = new DlgCheckGraphWindowForPresenter("XY Graph", this.graphControl1, childContainers, presenterWindow.ContentScaleFactor, true);
                dlgCheck.ShowDialog();
            }
            catch
            {
            }
            finally
            {
                this.kryptonHeaderGroup2.Panel.Controls.Add(graphControl1);
            }
        }

        /// <summary>
        /// Flattens the container tree below the given container, which is itself never included.
        /// Only visible user containers count. One with children gives its qualifying leaves, not
        /// itself, and a hidden or non-user container drops its whole subtree. Example: root→A{B
        /// leaf, C hidden} and D leaf gives [B, D].
        /// </summary>
        private IList<ContentContainer> GetChildContainers(ContentContainer contentContainer)
        {
            IList<ContentContainer> contentContainers = new List<ContentContainer>();
            foreach (var childContainer in contentContainer.ChildContainer)
            {
                if (childContainer.UserContainer && childContainer.Visible)
                {
                    if (childContainer.ChildContainer != null && childContainer.ChildContainer.Count > 0)
                    {
                        contentContainers = contentContainers.Concat(GetChildContainers(childContainer)).ToList();
                    }
                    else
                    {
                        contentContainers.Add(childContainer);
                    }
                }
            }
            return contentContainers;
        }

        /// <summary>
        /// Repaints the chart after an edit in the grid, such as toggling the check box bound to
        /// Series.Enabled.
        /// </summary>
        private void kryptonDataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (this.graphControl1 != null)
                this.graphControl1.Update();
        }

        /// <summary>
        /// Commits a check-box edit at once, so CellValueChanged fires on the click and not only
        /// when the cell loses focus.
        /// </summary>
        private void kryptonDataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (this.kryptonDataGridView1.IsCurrentCellDirty)
            {
                this.kryptonDataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// The display time can change on another thread. Invoke re-runs this handler on the UI
        /// thread, and only there is the line updated.
        /// </summary>
        private void Instance_DisplayTimeChanged(object sender, EventArgs e)
        {
            if (InvokeRequired) Invoke((MethodInvoker)(() => Instance_DisplayTimeChanged(sender, e)));
            else
                updateRealTimeSeries();
        }

        private void ucAxisControl1_AxisYChanged(object sender, EventArgs e)
        {
            updateRealTimeSeries();
        }

        /// <summary>
        /// Rebinds the display-time series to two points with the same X, which draws a vertical
        /// line. Example: display time T on an axis from 0 to 50 gives (T,0) and (T,49.9995).
        /// Nothing happens when no such series exists.
        /// </summary>
        private void updateRealTimeSeries()
        {
            Series displayTimeSeries = Series.FirstOrDefault(x => x.Name == DisplayTime);
            if (displayTimeSeries != null)
            {
                IList<DateTime> displayTime = new List<DateTime>();
                IList<Double> y_SeriesMaximums = new List<Double>();
                displayTime.Add(DateTimeManager.Instance.DisplayTime);
                displayTime.Add(DateTimeManager.Instance.DisplayTime);
                y_SeriesMaximums.Add(this.graphControl1.Chart.ChartAreas[0].AxisY.Minimum);
                y_SeriesMaximums.Add(0.99999 * this.graphControl1.Chart.ChartAreas[0].AxisY.Maximum);
                displayTimeSeries.Points.DataBindXY(displayTime, y_SeriesMaximums);
            }
        }

        #endregion Private Methods
    }
}
