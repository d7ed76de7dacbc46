/*
 * Shows a list of geo locations in a sortable grid, one vulnerability index value per row, and
 * sets the window title and header from the chosen index type. The constructor stores the caller's
 * list, the index type and the details flag, and the Load handler reads them later. If the caller
 * passed no list, Load builds one from the active geo location index records for the three
 * vulnerability index types. When the details flag is set, double-clicking a row reloads that
 * location by ID and opens it in a modal details dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using CalviNor.GIS.UI;
using CalviNor.Generic.UI.Controls;
using CalviNor.CoastalRisk.Business;
using CalviNor.CoastalRisk.Domain;
using CalviNor.CoastalRisk.DAL;
using CalviNor.Utils;

namespace CalviNor.CoastalRisk.UI
{
    public partial class DlgGeoLocationRiskView : GenericForm
    {
        /// <summary>
        /// Load has a case only for the first four values. GenericVulnerabilityIndex and NotDefined
        /// leave Text and HeaderText as they were and show the caller's list, or an empty grid.
        /// </summary>
        public enum VulnerabilityIndexTypes
        {
            EnvironmentalVulnerabilityIndex = 0,
            SocioEconomicVulnerabilityIndex = 1,
            EcologicalVulnerabilityIndex = 2,
            GenericVulnerabilityIndex = 10,
            CoastalPollutedIndex = 90,
            NotDefined = 99
        };

        private IList<GeoLocationView> geoLocations = null;
        /// <summary>
        /// NotDefined is the default, so a form made with the parameterless constructor gets no
        /// title change and shows an empty grid.
        /// </summary>
        private VulnerabilityIndexTypes selectedVulnerabilityIndex = VulnerabilityIndexTypes.NotDefined;

        bool showGeoRisk = false;
        /// <summary>
        /// Gives a form with no rows and no double-click handler, as used by the designer.
        /// </summary>
        public DlgGeoLocationRiskView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If geos is null, Load fills the grid from the DAL for the three vulnerability types, and
        /// leaves it empty for the other index types. The double-click handler is attached only
        /// here and only when showGeoRisk is true.
        /// </summary>
        public DlgGeoLocationRiskView(
            IList<GeoLocationView> geos,
            VulnerabilityIndexTypes vulnerabilityIndex,
            bool showGeoRisk)
        {
            InitializeComponent();
            this.geoLocations = geos;
            this.selectedVulnerabilityIndex = vulnerabilityIndex;
            this.showGeoRisk = showGeoRisk;
            if (showGeoRisk)
                kryptonDataGridViewGeoLocationRisk.CellDoubleClick += kryptonDataGridViewGeoLocationRisk_CellDoubleClick;
        }

        /// <summary>
        /// Shows the risk values recorded for the geo location of the row.
        /// </summary>
        private void kryptonDataGridViewGeoLocationRisk_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The row is taken from the binding source's Current item, so it follows the grid's
            // position after sorting. A header double-click has RowIndex -1, and an empty grid
            // gives a null Current; both return without opening anything.
            GeoLocationView view = geoLocationViewBindingSource.Current as GeoLocationView;
            if (e.RowIndex < 0 || view == null)
                return;
            // The dialog gets a GeoLocation fetched again by the view's ID, not the grid row
            // itself. The using block disposes the dialog once its modal loop ends.
            using (Form dlg = new DlgGeoLocationRiskDetails(scope, new CoastalRiskDAL(scope).GeoLocation.GetByID(view.ID)))
            {
                dlg.ShowDialog(this);
            }
        }

        private void DlgGeoLocationRisk_Load(object sender, EventArgs e)
        {
            // The guard keeps the designer from running the switch and the DAL queries.
            if (this.DesignMode == false)
            {
                switch (this.selectedVulnerabilityIndex)
                {
                    case VulnerabilityIndexTypes.EnvironmentalVulnerabilityIndex:
                        this.Text = "Environmental Vulnerability Indexes";
                        this.HeaderText = "Environmental Risk";
                        // A list from the caller is shown unchanged; the DAL is queried only when
                        // none was given. Each active index record becomes one row of geometry,
                        // the chosen index value, name and ID, so three active records give three
                        // rows showing EnvironmentalIndex.
                        if (geoLocations == null)
                        {
                            geoLocations = new List<GeoLocationView>();
                            ICoastalRiskDAL dao = new CoastalRiskDAL(scope);
                            IList<GeoLocationIndexes> activeIndexes = dao.GeoLocationIndexes.GetAllActiveGeoLocation();
                            foreach (GeoLocationIndexes gi in activeIndexes)
                            {
                                geoLocations.Add(
                                    new GeoLocationView(
                                        gi.GeoLocation.Geometry,
                                        gi.EnvironmentalIndex,
                                        gi.GeoLocation.Name,
                                        gi.GeoLocation.ID
                                    )
                                );
                            }
                        }
                        break;
                    case VulnerabilityIndexTypes.SocioEconomicVulnerabilityIndex:
                        this.Text = "Socio-Economic Vulnerability Indexes";
                        this.HeaderText = "Socio-Economic";
                        // Same loading as the environmental case, except each row takes
                        // SocioEconomicIndex.
                        if (geoLocations == null)
                        {
                            geoLocations = new List<GeoLocationView>();
                            ICoastalRiskDAL dao = new CoastalRiskDAL(scope);
                            IList<GeoLocationIndexes> activeIndexes = dao.GeoLocationIndexes.GetAllActiveGeoLocation();
                            foreach (GeoLocationIndexes gi in activeIndexes)
                            {
                                geoLocations.Add(
                                    new GeoLocationView(
                                        gi.GeoLocation.Geometry,
                                        gi.SocioEconomicIndex,
                                        gi.GeoLocation.Name,
                                        gi.GeoLocation.ID
                                    )
                                );
                            }
                        }
                        break;
                    case VulnerabilityIndexTypes.EcologicalVulnerabilityIndex:
                        this.Text = "Ecological Vulnerability Indexes";
                        this.HeaderText = "Ecological";
                        // Same loading again, with each row taking EcologicalIndex.
                        if (geoLocations == null)
                        {
                            geoLocations = new List<GeoLocationView>();
                            ICoastalRiskDAL dao = new CoastalRiskDAL(scope);
                            IList<GeoLocationIndexes> activeIndexes = dao.GeoLocationIndexes.GetAllActiveGeoLocation();
                            foreach (GeoLocationIndexes gi in activeIndexes)
                            {
                                geoLocations.Add(
                                    new GeoLocationView(
                                        gi.GeoLocation.Geometry,
                                        gi.EcologicalIndex,
                                        gi.GeoLocation.Name,
                                        gi.GeoLocation.ID
                                    )
                                );
                            }
                        }
                        break;
                    // This case sets only the titles and loads nothing, so the grid shows the
                    // caller's list, or an empty one.
                    case VulnerabilityIndexTypes.CoastalPollutedIndex:
                        this.Text = "Coastal Polluted Risk Indexes";
                        this.HeaderText = "Coastal Polluted";
                        break;
                }
                // Replaces the type-only DataSource set in the designer with the real rows; the
                // sortable wrapper lets users sort by column. This runs whatever the index, using
                // the caller's list, the one loaded above, or an empty list when neither exists.
                if (geoLocations == null)
                    geoLocations = new List<GeoLocationView>();
                geoLocationViewBindingSource.DataSource = new SortableBindingList<GeoLocationView>(geoLocations);
            }
        }

    }
}
