namespace CalviNor.Generic.UI.Controls.Properties
{
    /// <summary>The strings of Resources.resx, read by the forms of the parts that use these controls.</summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("CalviNor.Generic.UI.Controls.Properties.Resources", typeof(Resources).Assembly)); }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_ { get { return ResourceManager.GetString("DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_", Culture); } }
        public static string DlgCreateOrOpenWorkSpace_DlgCreateOrOpenWorkSpace_2 { get { return ResourceManager.GetString("DlgCreateOrOpenWorkSpace_DlgCreateOrOpenWorkSpace_2", Culture); } }
        public static string DlgGeoReferenceBaseImportFromNamedGeometryCollection_importKryptonButton_Click_1 { get { return ResourceManager.GetString("DlgGeoReferenceBaseImportFromNamedGeometryCollection_importKryptonButton_Click_1", Culture); } }
        public static string DlgLogicalTest_DlgLogicalTimeSeriesTest_Load__Select_Type_ { get { return ResourceManager.GetString("DlgLogicalTest_DlgLogicalTimeSeriesTest_Load__Select_Type_", Culture); } }
        public static string DlgLogicalTest_btnAdd_LogicalCombination_Click_2 { get { return ResourceManager.GetString("DlgLogicalTest_btnAdd_LogicalCombination_Click_2", Culture); } }
        public static string DlgLogicalTest_btnAdd_LogicalTimeSeriesTest_Click_1 { get { return ResourceManager.GetString("DlgLogicalTest_btnAdd_LogicalTimeSeriesTest_Click_1", Culture); } }
        public static string DlgLogicalTest_btnRemove_Click_3 { get { return ResourceManager.GetString("DlgLogicalTest_btnRemove_Click_3", Culture); } }
        public static string DlgLogicalTest_btnRemove_Click_4 { get { return ResourceManager.GetString("DlgLogicalTest_btnRemove_Click_4", Culture); } }
        public static string DlgLogicalTest_btnRemove_Click_Remove { get { return ResourceManager.GetString("DlgLogicalTest_btnRemove_Click_Remove", Culture); } }
        public static string DlgSaveOrDischardWorkSpace_DlgSaveOrDischardWorkSpace_Load_Discard_workspace_changes { get { return ResourceManager.GetString("DlgSaveOrDischardWorkSpace_DlgSaveOrDischardWorkSpace_Load_Discard_workspace_changes", Culture); } }
        public static string DlgSaveOrDischardWorkSpace_DlgSaveOrDischardWorkSpace_Load_Save_workspace { get { return ResourceManager.GetString("DlgSaveOrDischardWorkSpace_DlgSaveOrDischardWorkSpace_Load_Save_workspace", Culture); } }
        public static string DlgSaveOrDischardWorkSpace_DlgSaveOrDischardWorkSpace_Load_Saving { get { return ResourceManager.GetString("DlgSaveOrDischardWorkSpace_DlgSaveOrDischardWorkSpace_Load_Saving", Culture); } }
        public static string DlgSaveOrDischardWorkSpace_btnOK_Click_Saving_Workspace { get { return ResourceManager.GetString("DlgSaveOrDischardWorkSpace_btnOK_Click_Saving_Workspace", Culture); } }
        public static string ExplorerWindow_CreateNewSimulation_1 { get { return ResourceManager.GetString("ExplorerWindow_CreateNewSimulation_1", Culture); } }
        public static string ExplorerWindow_DeleteSimulation_1 { get { return ResourceManager.GetString("ExplorerWindow_DeleteSimulation_1", Culture); } }
        public static string ExplorerWindow_DeleteSimulation_2 { get { return ResourceManager.GetString("ExplorerWindow_DeleteSimulation_2", Culture); } }
        public static string ExplorerWindow_DeleteSimulation_3 { get { return ResourceManager.GetString("ExplorerWindow_DeleteSimulation_3", Culture); } }
        public static string ExplorerWindow_DeleteSimulation_Delete_simulation { get { return ResourceManager.GetString("ExplorerWindow_DeleteSimulation_Delete_simulation", Culture); } }
        public static string ExplorerWindow_OpenExistingProject_ { get { return ResourceManager.GetString("ExplorerWindow_OpenExistingProject_", Culture); } }
        public static string ExplorerWindow_OpenExistingProject_Open_project { get { return ResourceManager.GetString("ExplorerWindow_OpenExistingProject_Open_project", Culture); } }
        public static string ExplorerWindow_OpenSolutionFromName_2 { get { return ResourceManager.GetString("ExplorerWindow_OpenSolutionFromName_2", Culture); } }
        public static string ExplorerWindow_OpenSolutionFromName_3 { get { return ResourceManager.GetString("ExplorerWindow_OpenSolutionFromName_3", Culture); } }
        public static string ExplorerWindow_OpenSolutionFromName_5 { get { return ResourceManager.GetString("ExplorerWindow_OpenSolutionFromName_5", Culture); } }
        public static string ExplorerWindow_RemoveProject_1 { get { return ResourceManager.GetString("ExplorerWindow_RemoveProject_1", Culture); } }
        public static string ExplorerWindow_RemoveProject_4 { get { return ResourceManager.GetString("ExplorerWindow_RemoveProject_4", Culture); } }
        public static string ExplorerWindow_RemoveProject_Remove_domain { get { return ResourceManager.GetString("ExplorerWindow_RemoveProject_Remove_domain", Culture); } }
        public static string ExplorerWindow_deleteFolder_1 { get { return ResourceManager.GetString("ExplorerWindow_deleteFolder_1", Culture); } }
        public static string ExplorerWindow_deleteFolder_2 { get { return ResourceManager.GetString("ExplorerWindow_deleteFolder_2", Culture); } }
        public static string ExplorerWindow_deleteFolder_Delete_directory { get { return ResourceManager.GetString("ExplorerWindow_deleteFolder_Delete_directory", Culture); } }
        public static string ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_1 { get { return ResourceManager.GetString("ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_1", Culture); } }
        public static string ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_2 { get { return ResourceManager.GetString("ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_2", Culture); } }
        public static string ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_3 { get { return ResourceManager.GetString("ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_3", Culture); } }
        public static string ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_4 { get { return ResourceManager.GetString("ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_4", Culture); } }
        public static string ExplorerWindow_deleteToolStripMenuItemTimeSeriesFile_Click_1 { get { return ResourceManager.GetString("ExplorerWindow_deleteToolStripMenuItemTimeSeriesFile_Click_1", Culture); } }
        public static string ExplorerWindow_deleteToolStripMenuItem_Click_1 { get { return ResourceManager.GetString("ExplorerWindow_deleteToolStripMenuItem_Click_1", Culture); } }
        public static string ExplorerWindow_deleteToolStripMenuItem_Click_2 { get { return ResourceManager.GetString("ExplorerWindow_deleteToolStripMenuItem_Click_2", Culture); } }
        public static string ExplorerWindow_openFileViewFromDataGridTimeSeriesFile_1 { get { return ResourceManager.GetString("ExplorerWindow_openFileViewFromDataGridTimeSeriesFile_1", Culture); } }
        public static string ExplorerWindow_openFileViewFromDataGridViewHDFFile_1 { get { return ResourceManager.GetString("ExplorerWindow_openFileViewFromDataGridViewHDFFile_1", Culture); } }
        public static string ExplorerWindow_openFileViewFromDataGridViewHDFFile_2 { get { return ResourceManager.GetString("ExplorerWindow_openFileViewFromDataGridViewHDFFile_2", Culture); } }
        public static string ExplorerWindow_toolStripMenuItemAddToMap_Click_1 { get { return ResourceManager.GetString("ExplorerWindow_toolStripMenuItemAddToMap_Click_1", Culture); } }
        public static string ExplorerWindow_toolStripMenuItemAddToMap_Click_2 { get { return ResourceManager.GetString("ExplorerWindow_toolStripMenuItemAddToMap_Click_2", Culture); } }
        public static string ExplorerWindow_toolStripMenuItemShowTopology_Click_Information { get { return ResourceManager.GetString("ExplorerWindow_toolStripMenuItemShowTopology_Click_Information", Culture); } }
        public static string ExplorerWindow_treeView1_AfterLabelEdit_1 { get { return ResourceManager.GetString("ExplorerWindow_treeView1_AfterLabelEdit_1", Culture); } }
        public static string ExplorerWindow_treeView1_AfterLabelEdit_2 { get { return ResourceManager.GetString("ExplorerWindow_treeView1_AfterLabelEdit_2", Culture); } }
        public static string ExplorerWindow_treeView1_AfterLabelEdit_3 { get { return ResourceManager.GetString("ExplorerWindow_treeView1_AfterLabelEdit_3", Culture); } }
        public static string ExplorerWindow_treeView1_AfterLabelEdit_4 { get { return ResourceManager.GetString("ExplorerWindow_treeView1_AfterLabelEdit_4", Culture); } }
        public static string ExplorerWindow_ucModelController1_KillRequested_Stop_Model { get { return ResourceManager.GetString("ExplorerWindow_ucModelController1_KillRequested_Stop_Model", Culture); } }
        public static string ExplorerWindow_ucModelController1_KillRequested_Stop_current_model_ { get { return ResourceManager.GetString("ExplorerWindow_ucModelController1_KillRequested_Stop_current_model_", Culture); } }
        public static string Step3_OnNext_1 { get { return ResourceManager.GetString("Step3_OnNext_1", Culture); } }
        public static string Step3_OnNext_2 { get { return ResourceManager.GetString("Step3_OnNext_2", Culture); } }
        public static string Step6_OnNext_1 { get { return ResourceManager.GetString("Step6_OnNext_1", Culture); } }
        public static string Step6_OnNext_Error_Settings { get { return ResourceManager.GetString("Step6_OnNext_Error_Settings", Culture); } }
        public static string DlgChannelDetails_saveObject_Invalid_Channel { get { return ResourceManager.GetString("DlgChannelDetails_saveObject_Invalid_Channel", Culture); } }
        public static string Step8_OnShowStep_Agriculture_Water_Consumers { get { return ResourceManager.GetString("Step8_OnShowStep_Agriculture_Water_Consumers", Culture); } }
        public static string Step8_OnShowStep_Channels { get { return ResourceManager.GetString("Step8_OnShowStep_Channels", Culture); } }
        public static string Step8_OnShowStep_Conditional_Operating_Conditions { get { return ResourceManager.GetString("Step8_OnShowStep_Conditional_Operating_Conditions", Culture); } }
        public static string Step8_OnShowStep_Domestic_Industrial_Water_Consumers { get { return ResourceManager.GetString("Step8_OnShowStep_Domestic_Industrial_Water_Consumers", Culture); } }
        public static string Step8_OnShowStep_Managable_Flow_Structures { get { return ResourceManager.GetString("Step8_OnShowStep_Managable_Flow_Structures", Culture); } }
        public static string Step8_OnShowStep_Optimization_Conditions { get { return ResourceManager.GetString("Step8_OnShowStep_Optimization_Conditions", Culture); } }
        public static string Step8_OnShowStep_ReservoirRefoces { get { return ResourceManager.GetString("Step8_OnShowStep_ReservoirRefoces", Culture); } }
        public static string Step8_OnShowStep_Reservoirs { get { return ResourceManager.GetString("Step8_OnShowStep_Reservoirs", Culture); } }
        public static string Step8_OnShowStep_Scenario_Settings { get { return ResourceManager.GetString("Step8_OnShowStep_Scenario_Settings", Culture); } }
        public static string Step8_OnShowStep_Weather_Scenarios { get { return ResourceManager.GetString("Step8_OnShowStep_Weather_Scenarios", Culture); } }
        public static string StudioModule_InitializeModule_Starting_Project_Management { get { return ResourceManager.GetString("StudioModule_InitializeModule_Starting_Project_Management", Culture); } }
        public static string StudioModule_qRibbonItemSimulationClean_ItemActivated_1 { get { return ResourceManager.GetString("StudioModule_qRibbonItemSimulationClean_ItemActivated_1", Culture); } }
        public static string StudioModule_qRibbonItemSimulationClean_ItemActivated_2 { get { return ResourceManager.GetString("StudioModule_qRibbonItemSimulationClean_ItemActivated_2", Culture); } }
    }
}
