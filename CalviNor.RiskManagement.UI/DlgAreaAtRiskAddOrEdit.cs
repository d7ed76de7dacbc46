/*
 * Edits one AreaAtRisk in a dialog. The constructor wraps the object in a GenericObjectView that
 * holds the validator and sets the header from the risk type. On Load, two combos are filled with
 * type/label pairs, and the area combo gets the geo references of the selected geo-reference type.
 * Existing objects (ID not 0) are then bound so that the area combo's SelectedItem tracks the
 * object's GeoReferenceBase. The CurrentChanged handlers are attached only at the end of Load, so
 * the positions set earlier do not write back to the object. OK validates and saves through the
 * view, and keeps the dialog open on error.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PT.FrameworkIntegration.DAL;

using CalviNor.Utils;
using CalviNor.Generic.UI.Controls;
using CalviNor.RiskManagement.DAL;
using CalviNor.GeographicFeatures.DAL;
using CalviNor.RiskManagement.Domain;
using System.Collections;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.RiskManagement.UI.Properties;

using CalviNor.RiskManagement.Business;

namespace CalviNor.RiskManagement.UI
{
    public partial class DlgAreaAtRiskAddOrEdit : GenericDetailForm
    {
        #region Private Members

        /// <summary>
        /// Geographic Features DAL
        /// </summary>
        private IGeographicFeaturesDAL GeographicFeaturesDAL;

        /// <summary>
        /// Object to Edit
        /// </summary>
        private GenericObjectView<AreaAtRisk> domainObjectOV;

        #endregion Private Members


        #region Constructors

        public DlgAreaAtRiskAddOrEdit(ISessionScope scope, AreaAtRisk domainObject)
        {
            InitializeComponent();
            
            this.scope = scope;

            // The validator is passed in here, so ValidateAndSaveObject in btnOK_Click runs
            // RiskManagementHandler.ValidateAreaAtRiskAddOrEdit before saving.
            this.domainObjectOV = new GenericObjectView<AreaAtRisk>(scope, domainObject, null, RiskManagementHandler.ValidateAreaAtRiskAddOrEdit);

            string sRiskType;
            // Any enum value without its own case, such as one added later, falls to the default
            // "not defined" name rather than failing.
            switch (domainObjectOV.BusinessObject.RiskType.TypeOfRisk)
            {
                case RiskType.RiskTypes.FloodRisk:
                    sRiskType = ResourceRiskManagement.StrNameFloodRisk;
                    break;
                case RiskType.RiskTypes.ForestFireRisk:
                    sRiskType = ResourceRiskManagement.StrNameForestFireRisk;
                    break;
                case RiskType.RiskTypes.MeteorologicalRisk:
                    sRiskType = ResourceRiskManagement.StrNameMeteorologicalRisk;
                    break;
                case RiskType.RiskTypes.WaterQuality:
                    sRiskType = ResourceRiskManagement.StrNameWaterQualityRisk;
                    break;
                default:
                    sRiskType = ResourceRiskManagement.StrNameNotDefinedRisk;
                    break;
            }

            HeaderText = string.Format(Resources.DlgAreaAtRiskAddOrEdit_DlgAreaAtRiskAddOrEdit_Area_At_Risk___0__, sRiskType);
        }

        #endregion Constructors


        #region Event Handlers

        /// <summary>
        /// Event handler to DialogBox loading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgAreaAtRiskAddOrEdit_Load(object sender, EventArgs e)
        {
            // The DAL is created here, not in the constructor, so the area-list handler must not
            // run before Load.
            GeographicFeaturesDAL = new GeographicFeaturesDAL(this.scope);

            geoReferenceBase_GeoReferenceBaseTypesBindingSource.DataSource = GeoReferenceBase.GetAllTypesValues();
            geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox.DisplayMember = "Value";

            riskType_RiskTypesBindingSource.DataSource = RiskType.GetAllTypesValues();
            riskType_RiskTypesKryptonComboBox.DisplayMember = "Value";
            // The enum's integer value is used as the list index, so this selects the right entry
            // only if GetAllTypesValues lists the types in numeric order from 0.
            riskType_RiskTypesBindingSource.Position = (int)domainObjectOV.BusinessObject.RiskType.TypeOfRisk;
            // Fills the area list with the geo references of the type at the current position,
            // which is the first type unless changed.
            this.geoReferenceBase_GeoReferenceBaseTypesBindingSource_CurrentChanged(sender, e);

            // If the object to edit is not a new object then bind it to the form
            if (domainObjectOV.BusinessObject.ID != 0)
            {
                // For an existing object, the type combo jumps to the type of its current geo
                // reference, and the area list is reloaded to match.
                geoReferenceBase_GeoReferenceBaseTypesBindingSource.Position = (int)domainObjectOV.BusinessObject.GeoReferenceBase.GeoReferenceBaseType;
                this.geoReferenceBase_GeoReferenceBaseTypesBindingSource_CurrentChanged(sender, e);

                // Binding only now lets the designer's SelectedItem binding select the object's
                // own GeoReferenceBase in the area list.
                areaAtRiskBindingSource.DataSource = domainObjectOV.BusinessObject;
            }
            else
            {
                this.geoReferenceBase_GeoReferenceBaseTypesBindingSource_CurrentChanged(sender, e);
                // A new object has no binding, so the first listed area (or null if the list is
                // empty) is written to it directly.
                geoReferenceBaseBindingSourceArea_CurrentChanged(sender, e);
            }

            this.geoReferenceBaseBindingSourceArea.CurrentChanged += new EventHandler(geoReferenceBaseBindingSourceArea_CurrentChanged);
            this.geoReferenceBase_GeoReferenceBaseTypesBindingSource.CurrentChanged += new EventHandler(geoReferenceBase_GeoReferenceBaseTypesBindingSource_CurrentChanged);
            this.riskType_RiskTypesBindingSource.CurrentChanged += new EventHandler(riskType_RiskTypesBindingSource_CurrentChanged);
        }

        private void riskType_RiskTypesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            IRiskManagementDAL rmDAL = new RiskManagementDAL(scope);
            // Items from GetAllTypesValues are key/label pairs; the key is the enum and "Value" is
            // what the combo shows.
            KeyValuePair<RiskType.RiskTypes, string> kp = (KeyValuePair<RiskType.RiskTypes, string>)riskType_RiskTypesBindingSource.Current;

            // Replaces the object's RiskType with the persisted instance for that enum, fetched
            // from a DAL on the same session scope.
            domainObjectOV.BusinessObject.RiskType = rmDAL.RiskType.GetByType(kp.Key);
        }

        private void geoReferenceBaseBindingSourceArea_CurrentChanged(object sender, EventArgs e)
        {
            // BindingSource.Current is null when the list is empty, so the object then gets a null
            // GeoReferenceBase.
            domainObjectOV.BusinessObject.GeoReferenceBase = (GeoReferenceBase)geoReferenceBaseBindingSourceArea.Current;
        }

        private void geoReferenceBase_GeoReferenceBaseTypesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            KeyValuePair<GeoReferenceBase.GeoReferenceBaseTypes, string> kp = (KeyValuePair<GeoReferenceBase.GeoReferenceBaseTypes, string>)geoReferenceBase_GeoReferenceBaseTypesBindingSource.Current;
            IList<GeoReferenceBase> lstGeoReferenceBase = GeographicFeaturesDAL.GeoReferenceBase.GetByGeoReferenceBaseType(kp.Key);
            // Replacing the data source resets the area position, which raises the area handler
            // once it is attached.
            this.geoReferenceBaseBindingSourceArea.DataSource = lstGeoReferenceBase;

            // An empty list disables the area combo so that no stale choice can be made.
            if (lstGeoReferenceBase.Count == 0)
            {
                this.kryptonComboBox1.Enabled = false;
            }
            else
            {
                this.kryptonComboBox1.Enabled = true;
            }
        }

        /// <summary>
        /// Override Event handler to Save Button that operate on the banded object in the main panel of Dalog Box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnOK_Click(object sender, EventArgs e)
        {

            //Manage Object to Edit
            string sError = domainObjectOV.ValidateAndSaveObject();
            // An empty string means validation and save succeeded; any other text is the error to
            // show.
            if (sError != string.Empty)
            {
                MessageBox.Show(sError, Resources.DlgAreaAtRiskAddOrEdit_btnOK_Click_Area_at_Risk_Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // DialogResult None keeps the dialog open, and the early return skips the base OK
                // handling.
                DialogResult = DialogResult.None;
                return;
            }

            //Call base event handler
            base.btnOK_Click(sender, e);
        }

        #endregion Event Handlers
    }
}
