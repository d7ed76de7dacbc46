/*
 * Shows vessels in a read-only, sortable grid and lets the user add, edit or remove them, or
 * refresh them from MarineTraffic downloads. Loading, edits and deletes all go through the form's
 * scope, and vessels handed in from elsewhere are read again by ID into that scope on Load. The
 * sortable binding list held by the object-list helper feeds the binding source behind the grid.
 * The current row decides whether Edit and Remove are enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PT.FrameworkIntegration.DAL;
using CalviNor.VehicleTracking.DAL;
using CalviNor.VehicleTracking.Domain;
using CalviNor.Utils;
using CalviNor.VehicleTracking.Business;
using CalviNor.VehicleTracking.Business.MarineTraffic;
using CalviNor.Generic.UI.Controls;
using ComponentFactory.Krypton.Toolkit;
using CalviNor.VehicleTracking.UI.Properties;

namespace CalviNor.VehicleTracking.UI
{
    public partial class DlgVessel : GenericListView
    {
        /// <summary>
        /// Null means Load reads every vessel; otherwise only these vessels are shown, until a
        /// finished download replaces them with all vessels.
        /// </summary>
        private IList<Vessel> vessels;

        protected GenericObjectListView<Vessel> vesselsOV = new GenericObjectListView<Vessel>();

        public DlgVessel()
        {
            InitializeComponent();
            addDownloadButtons();
        }

        /// <summary>
        /// Used to list a chosen set of vessels, such as those behind several map positions; those
        /// objects may belong to another scope, so Load reloads them.
        /// </summary>
        public DlgVessel(IList<Vessel> vessels)
        {
            InitializeComponent();
            addDownloadButtons();

            this.vessels = vessels;
        }

        /// <summary>
        /// The MarineTraffic downloads, below Add, Edit and Remove: the vessel list, the details of the vessels due
        /// and the positions of the KMZ file. Each runs off the window's thread (the list download waits for its own
        /// completion event) and the vessels are read again when it ends.
        /// </summary>
        private void addDownloadButtons()
        {
            addDownloadButton("Download Vessels", MarineTrafficDownloader.DownloadXml);
            addDownloadButton("Update Details", () => DownloadVehicleInfo.UpdateVesselsPropertiesFromMarineTraffic(DateTime.Now));
            addDownloadButton("Download KMZ", () =>
            {
                string kmlFile = DownloadVehicleInfo.DownloadAndExtractVesselFileFromMarineTraffic(Business.Configuration.CurrentConfiguration.MarineTrafficKmzUrl);
                if (kmlFile != string.Empty)
                    DownloadVehicleInfo.UpdateVesselsPositionFromMarineTraffic(kmlFile, DateTime.Now);
            });
        }

        private void addDownloadButton(string text, Action download)
        {
            var button = new KryptonButton { Dock = DockStyle.Top, Text = text };
            button.Click += (s, e) =>
            {
                // Stays disabled until the worker ends, so the same download can't run twice at
                // once.
                button.Enabled = false;
                var worker = new BackgroundWorker();
                worker.DoWork += (ws, we) => download();
                worker.RunWorkerCompleted += (ws, we) =>
                {
                    button.Enabled = true;
                    // Runs on the window's thread once the download ends, whether or not it threw;
                    // clearing the scope drops cached objects so the reread sees the new data.
                    scope.Clear();
                    vessels = new VehicleTrackingDAL(scope).Vessel.GetAll();
                    vesselsOV.BusinessObjects = new SortableBindingList<Vessel>(vessels);
                    vesselBindingSource.DataSource = vesselsOV.BusinessObjects;
                };
                worker.RunWorkerAsync();
            };
            kryptonHeaderGroup2.Panel.Controls.Add(button);
            // A child at index 0 is docked last, so with Dock Top each new button lands below the
            // ones already in the panel, and the three appear in call order.
            kryptonHeaderGroup2.Panel.Controls.SetChildIndex(button, 0);
        }

        private void DlgVessel_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                var dao = new VehicleTrackingDAL(scope);

                vesselsOV.Scope = scope;

                if (vessels == null)
                {
                    vessels = dao.Vessel.GetAll();
                }
                else
                {
                    // Each given vessel is fetched again by ID through this form's scope, so edits
                    // and deletes here act on objects that the scope tracks.
                    IList<Vessel> newVessels = new List<Vessel>();

                    foreach (Vessel vessel in vessels)
                    {
                        newVessels.Add(dao.Vessel.GetByID(vessel.ID));
                    }

                    vessels = newVessels;
                }

                vesselsOV.BusinessObjects = new SortableBindingList<Vessel>(vessels);

                this.vesselBindingSource.CurrentChanged += new EventHandler(vesselBindingSource_CurrentChanged);
                this.vesselBindingSource.DataSource = vesselsOV.BusinessObjects;

                // Column 0 is Name, so the list opens in name order.
                vesselKryptonDataGridView.Sort(vesselKryptonDataGridView.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            }
        }

        private void vesselBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Edit and Remove act on the current item, so they are enabled only while one exists.
            if (vesselBindingSource.Current != null)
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

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Vessel vessel = new Vessel();

            using (DlgVesselDetails dlg = new DlgVesselDetails(scope, vessel))
            {
                // The new vessel joins the list when the dialog returns OK, or whatever the result
                // once the vessel holds a non-zero ID.
                if (dlg.ShowDialog() == DialogResult.OK || vessel.ID != 0)
                {
                    vesselsOV.BusinessObjects.Add(vessel);
                    this.vesselBindingSource.ResetBindings(false);

                    ReSort(vesselKryptonDataGridView, vessel);
                }
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            Vessel vessel = vesselBindingSource.Current as Vessel;

            using (DlgVesselDetails dlg = new DlgVesselDetails(scope, vessel))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    vesselBindingSource.ResetCurrentItem();

                    ReSort(vesselKryptonDataGridView);
                }
                else
                {
                    // On cancel the vessel is read again through the scope, which drops changes
                    // the dialog made to it, and then its row is redrawn.
                    scope.Refresh(vessel);
                    vesselBindingSource.ResetCurrentItem();
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Edit and Remove are disabled while nothing is current, so this handler expects a
            // current vessel.
            Vessel vessel = vesselBindingSource.Current as Vessel;

            //Check with business rules if we can delete the vessel
            if (!VehicleTrackingHandler.CheckDependencyForVessel(scope, vessel))
            {
                MessageBox.Show("The Vessel (" + vessel.Name + ") have some dependencies objects.", "Object in use", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Popup for confirmation
            if (MessageBox.Show("Do you want to remove the Vessel " + vessel.Name + "(" + vessel.MMSI + ")?", "Remove vessel", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // Only Yes removes; No and Cancel leave the vessel as it is. A vessel with ID 0 is
                // only taken off the list, and the commit leaves the scope open for later edits.
                vesselsOV.BusinessObjects.Remove(vessel);
                if (vessel.ID != 0) scope.Delete(vessel);

                scope.CommitWithoutClose();
            }
        }

        private void DlgFieldCampaign_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.vesselBindingSource.CurrentChanged -= new EventHandler(vesselBindingSource_CurrentChanged);
        }
    }
}
