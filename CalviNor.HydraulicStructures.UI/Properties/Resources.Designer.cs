namespace CalviNor.HydraulicStructures.UI.Properties
{
    /// <summary>The images and strings of Resources.resx.</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("CalviNor.HydraulicStructures.UI.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static global::System.Drawing.Bitmap LogoTORRENIA { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("LogoTORRENIA"); } }
        internal static global::System.Drawing.Bitmap customSideBarImage { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("customSideBarImage"); } }
        internal static global::System.Drawing.Bitmap customSideBarLogo { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("customSideBarLogo"); } }
        internal static global::System.Drawing.Bitmap Add { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add"); } }
        internal static global::System.Drawing.Bitmap Edit { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Edit"); } }
        internal static global::System.Drawing.Bitmap Delete { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Delete"); } }
        internal static global::System.Drawing.Bitmap Check { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Check"); } }
        internal static global::System.Drawing.Bitmap Uncheck { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Uncheck"); } }
        internal static global::System.Drawing.Bitmap PropertiesMulti { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PropertiesMulti"); } }
        internal static global::System.Drawing.Bitmap Ticket { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Ticket"); } }
        internal static global::System.Drawing.Bitmap Search { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Search"); } }
        internal static global::System.Drawing.Bitmap Folder { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Folder"); } }
        internal static global::System.Drawing.Bitmap SelectArea { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SelectArea"); } }
        internal static global::System.Drawing.Bitmap Workflow { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Workflow"); } }
        internal static global::System.Drawing.Bitmap Cancel { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Cancel"); } }
        internal static global::System.Drawing.Bitmap Marker_Reservoir { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Marker_Reservoir"); } }
        internal static global::System.Drawing.Bitmap Marker_PowerPlant { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Marker_PowerPlant"); } }
        internal static global::System.Drawing.Bitmap Marker_Pump { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Marker_Pump"); } }
        internal static global::System.Drawing.Bitmap Marker_Channel { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Marker_Channel"); } }
        internal static global::System.Drawing.Bitmap Marker_Gate { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Marker_Gate"); } }
        internal static global::System.Drawing.Bitmap Marker_Irrigation { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Marker_Irrigation"); } }
        internal static global::System.Drawing.Bitmap Marker_CultivatedArea { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Marker_CultivatedArea"); } }
        internal static global::System.Drawing.Bitmap Marker_WaterConsumer { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Marker_WaterConsumer"); } }

        internal static string DlgChannelReachDetails_btnOK_Click_Invalid_Field { get { return ResourceManager.GetString("DlgChannelReachDetails_btnOK_Click_Invalid_Field"); } }
        internal static string DlgChannelReachDetails_DlgChannelReachDetails_Load_Height_ { get { return ResourceManager.GetString("DlgChannelReachDetails_DlgChannelReachDetails_Load_Height_"); } }
        internal static string DlgChannelReachDetails_DlgChannelReachDetails_Load_Height { get { return ResourceManager.GetString("DlgChannelReachDetails_DlgChannelReachDetails_Load_Height"); } }
        internal static string DlgChannelReachDetails_DlgChannelReachDetails_Load_Width_ { get { return ResourceManager.GetString("DlgChannelReachDetails_DlgChannelReachDetails_Load_Width_"); } }
        internal static string DlgChannelReachDetails_DlgChannelReachDetails_Load_Diameter_ { get { return ResourceManager.GetString("DlgChannelReachDetails_DlgChannelReachDetails_Load_Diameter_"); } }
        internal static string DlgChannelReachDetails_DlgChannelReachDetails_Load_Bottom_Width_ { get { return ResourceManager.GetString("DlgChannelReachDetails_DlgChannelReachDetails_Load_Bottom_Width_"); } }
        internal static string DlgChannelReachDetails_DlgChannelReachDetails_Load_Top_Width_ { get { return ResourceManager.GetString("DlgChannelReachDetails_DlgChannelReachDetails_Load_Top_Width_"); } }
        internal static string DlgCreateProjectWizzard_DlgCreateProjectWizzard_Seguinte { get { return ResourceManager.GetString("DlgCreateProjectWizzard_DlgCreateProjectWizzard_Seguinte"); } }
        internal static string DlgCreateProjectWizzard_DlgCreateProjectWizzard_Finalizar { get { return ResourceManager.GetString("DlgCreateProjectWizzard_DlgCreateProjectWizzard_Finalizar"); } }
        internal static string DlgCreateProjectWizzard_DlgCreateProjectWizzard_Sair_Wizard_ { get { return ResourceManager.GetString("DlgCreateProjectWizzard_DlgCreateProjectWizzard_Sair_Wizard_"); } }
        internal static string DlgCreateProjectWizzard_DlgCreateProjectWizzard_ { get { return ResourceManager.GetString("DlgCreateProjectWizzard_DlgCreateProjectWizzard_"); } }
        internal static string DlgCropGroupDetails_btnOK_Click_Invalid_Field { get { return ResourceManager.GetString("DlgCropGroupDetails_btnOK_Click_Invalid_Field"); } }
        internal static string DlgCropGroupDetails_subDomainKkryptonDataGridViewWaterNeeds_CellValueChanged_Plant_Water_Needs { get { return ResourceManager.GetString("DlgCropGroupDetails_subDomainKkryptonDataGridViewWaterNeeds_CellValueChanged_Plant_Water_Needs"); } }
        internal static string DlgCropGroupDetails_subDomainKkryptonDataGridViewWaterNeeds_CellValueChanged_mm_month { get { return ResourceManager.GetString("DlgCropGroupDetails_subDomainKkryptonDataGridViewWaterNeeds_CellValueChanged_mm_month"); } }
        internal static string DlgValleyDamedReservoirTimeSeries_DlgValleyDamedReservoirTimeSeries_Load_mm_month { get { return ResourceManager.GetString("DlgValleyDamedReservoirTimeSeries_DlgValleyDamedReservoirTimeSeries_Load_mm_month"); } }
        internal static string DlgEnergyTariffSchedule_btnRemove_Click_Do_you_want_to_remove_ { get { return ResourceManager.GetString("DlgEnergyTariffSchedule_btnRemove_Click_Do_you_want_to_remove_"); } }
        internal static string DlgEnergyTariffSchedule_btnRemove_Click_Remove { get { return ResourceManager.GetString("DlgEnergyTariffSchedule_btnRemove_Click_Remove"); } }
        internal static string DlgEnergyTariffSchedule_validateEnergySchedulers_Validation_fails { get { return ResourceManager.GetString("DlgEnergyTariffSchedule_validateEnergySchedulers_Validation_fails"); } }
        internal static string DlgGenericWaterConsumerDetails_btnOK_Click_Invalid_Field { get { return ResourceManager.GetString("DlgGenericWaterConsumerDetails_btnOK_Click_Invalid_Field"); } }
        internal static string DlgGenericWaterConsumerDetails_kryptonButtonView_Click_dam3_month { get { return ResourceManager.GetString("DlgGenericWaterConsumerDetails_kryptonButtonView_Click_dam3_month"); } }
        internal static string DlgIrrigationUnitDetails_btnOK_Click_Invalid_Field { get { return ResourceManager.GetString("DlgIrrigationUnitDetails_btnOK_Click_Invalid_Field"); } }
        internal static string DlgIrrigationUnitDetails_kryptonButtonCropDistribution_Click_Crop_Type { get { return ResourceManager.GetString("DlgIrrigationUnitDetails_kryptonButtonCropDistribution_Click_Crop_Type"); } }
        internal static string DlgIrrigationUnitDetails_kryptonButtonCropDistribution_Click_Area { get { return ResourceManager.GetString("DlgIrrigationUnitDetails_kryptonButtonCropDistribution_Click_Area"); } }
        internal static string DlgIrrigationUnitDetails_kryptonButtonCropDistribution_Click_ { get { return ResourceManager.GetString("DlgIrrigationUnitDetails_kryptonButtonCropDistribution_Click_"); } }
        internal static string DlgIrrigationUnitDetails_kryptonButtonCropDistribution_Click_Crop_Distribution { get { return ResourceManager.GetString("DlgIrrigationUnitDetails_kryptonButtonCropDistribution_Click_Crop_Distribution"); } }
        internal static string DlgManualGateDetails_btnOK_Click_Invalid_Field { get { return ResourceManager.GetString("DlgManualGateDetails_btnOK_Click_Invalid_Field"); } }
        internal static string DlgPowerPlantDetails_btnOK_Click_Invalid_Field { get { return ResourceManager.GetString("DlgPowerPlantDetails_btnOK_Click_Invalid_Field"); } }
        internal static string DlgPumpDetails_btnOK_Click_Invalid_Field { get { return ResourceManager.GetString("DlgPumpDetails_btnOK_Click_Invalid_Field"); } }
        internal static string DlgPumpDetails_DlgPumpDetails__No_Condition_ { get { return ResourceManager.GetString("DlgPumpDetails_DlgPumpDetails__No_Condition_"); } }
        internal static string DlgSetupTorrenia_btnCancel_Click_ { get { return ResourceManager.GetString("DlgSetupTorrenia_btnCancel_Click_"); } }
        internal static string DlgSetupTorrenia_btnCancel_Click_WARNING { get { return ResourceManager.GetString("DlgSetupTorrenia_btnCancel_Click_WARNING"); } }
        internal static string DlgSetupTorrenia_DlgSetupTorrenia_Load_Synchronizing_Irrigation_Units_from_TORRENIA { get { return ResourceManager.GetString("DlgSetupTorrenia_DlgSetupTorrenia_Load_Synchronizing_Irrigation_Units_from_TORRENIA"); } }
        internal static string DlgSetupTorrenia_kryptonButton1_Click_File_not_found { get { return ResourceManager.GetString("DlgSetupTorrenia_kryptonButton1_Click_File_not_found"); } }
        internal static string DlgSetupTorrenia_kryptonButton1_Click_ { get { return ResourceManager.GetString("DlgSetupTorrenia_kryptonButton1_Click_"); } }
        internal static string DlgSetupTorrenia_kryptonButton1_Click_Atenção_ { get { return ResourceManager.GetString("DlgSetupTorrenia_kryptonButton1_Click_Atenção_"); } }
        internal static string DlgSetupTorrenia_kryptonButton1_Click_1 { get { return ResourceManager.GetString("DlgSetupTorrenia_kryptonButton1_Click_1"); } }
        internal static string DlgSetupTorrenia_kryptonButton1_Click_Erros_Found { get { return ResourceManager.GetString("DlgSetupTorrenia_kryptonButton1_Click_Erros_Found"); } }
        internal static string Step302_kryptonButtonApplyToMonth_Click_A_2 { get { return ResourceManager.GetString("Step302_kryptonButtonApplyToMonth_Click_A_2"); } }
        internal static string Step302_kryptonButtonApplyToMonth_Click_Information { get { return ResourceManager.GetString("Step302_kryptonButtonApplyToMonth_Click_Information"); } }
        internal static string Step302_kryptonButtonApplyToMonth_Click_1 { get { return ResourceManager.GetString("Step302_kryptonButtonApplyToMonth_Click_1"); } }
        internal static string Step302_kryptonButtonApplyToMonth_Click_Apply_factor_ { get { return ResourceManager.GetString("Step302_kryptonButtonApplyToMonth_Click_Apply_factor_"); } }
        internal static string Step5_OnLoad_dam3_month { get { return ResourceManager.GetString("Step5_OnLoad_dam3_month"); } }
        internal static string Step5_OnNext_Error_in_water_source_for_consumer__0__ { get { return ResourceManager.GetString("Step5_OnNext_Error_in_water_source_for_consumer__0__"); } }
        internal static string Step8_OnShowStep_Agriculture_Conditions { get { return ResourceManager.GetString("Step8_OnShowStep_Agriculture_Conditions"); } }
    }
}
