using System.Runtime.CompilerServices;

namespace MOHID.Studio.UI.Properties
{
    /// <summary>The strings and images of Resources.resx, read by the explorer, the module editor and the tool windows.</summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("MOHID.Studio.UI.Properties.Resources", typeof(Resources).Assembly)); }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        private static string S([CallerMemberName] string name = null) { return ResourceManager.GetString(name, Culture); }

        private static global::System.Drawing.Bitmap B([CallerMemberName] string name = null) { return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name, Culture); }

        public static string DlgCompareSimulation_kryptonButtonCompare_Click_ { get { return S(); } }
        public static string DlgCompareSimulation_kryptonButtonCompare_Click_2 { get { return S(); } }
        public static string DlgCompareSimulation_kryptonButtonCompare_Click_File_are_equal { get { return S(); } }
        public static string DlgCompareSimulation_kryptonButtonCompare_Click_Files_are_different { get { return S(); } }
        public static string DlgCompareSimulation_kryptonButtonCompare_Click_Information { get { return S(); } }
        public static string DlgCompareSimulation_kryptonButtonCompare_Click_Only_in_ { get { return S(); } }
        public static string DlgConstructBoxes_ValidateWindow_1 { get { return S(); } }
        public static string DlgConstructBoxes_ValidateWindow_2 { get { return S(); } }
        public static string DlgConstructBoxes_bw_RunWorkerCompleted_2 { get { return S(); } }
        public static string DlgConstructBoxes_bw_RunWorkerCompleted_4 { get { return S(); } }
        public static string DlgConstructBoxes_bw_RunWorkerCompleted_Error { get { return S(); } }
        public static string DlgConstructBoxes_bw_RunWorkerCompleted_Information { get { return S(); } }
        public static string DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_1 { get { return S(); } }
        public static string DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_2 { get { return S(); } }
        public static string DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_Add_Layer { get { return S(); } }
        public static string DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_Failed_to_save_Grid { get { return S(); } }
        public static string DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_Grid_not_ready { get { return S(); } }
        public static string DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_Points { get { return S(); } }
        public static string DlgConstructConstantSpacedGrid_updateGrid_Error { get { return S(); } }
        public static string DlgConstructConstantSpacedGrid_updateGrid_Failed_to_generate_grid { get { return S(); } }
        public static string DlgConstructGridDataFromGridAndRaster_ValidateWindow_1 { get { return S(); } }
        public static string DlgConstructGridDataFromGridAndXYZ_ValidateWindow_1 { get { return S(); } }
        public static string DlgConstructGridDataFromGridAndXYZ_ValidateWindow_2 { get { return S(); } }
        public static string DlgConstructGridDataFromGridAndXYZ_bw_RunWorkerCompleted_Grid_Data_created { get { return S(); } }
        public static string DlgConstructGridDataFromGridAndXYZ_bw_RunWorkerCompleted_Information { get { return S(); } }
        public static string DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_1 { get { return S(); } }
        public static string DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_Replace_File { get { return S(); } }
        public static string DlgConstructGridDataTimeSeriesLocation_DlgConstructGridDataTimeSeriesLocation_Load__empty_ { get { return S(); } }
        public static string DlgConstructGridDataTimeSeriesLocation_ValidateWindow_1 { get { return S(); } }
        public static string DlgConstructGridDataTimeSeriesLocation_kryptonButtonbtnProcess_Click_1 { get { return S(); } }
        public static string DlgConstructGridDataTimeSeriesLocation_kryptonButtonbtnProcess_Click_2 { get { return S(); } }
        public static string DlgConstructGridDataTimeSeriesLocation_kryptonButtonbtnProcess_Click_Existing_XML_File { get { return S(); } }
        public static string DlgConstructGridDataTimeSeriesLocation_kryptonButtonbtnProcess_Click_Timeseries_Location { get { return S(); } }
        public static string DlgConstructNamedLines_kryptonButton2_Click_ { get { return S(); } }
        public static string DlgConstructNamedLines_kryptonButton2_Click_1 { get { return S(); } }
        public static string DlgConstructNamedLines_kryptonButton2_Click_Add_Layer { get { return S(); } }
        public static string DlgConstructNamedLines_kryptonButton2_Click_Points { get { return S(); } }
        public static string DlgConstructNamedLines_kryptonButtonRemoveAll_Click_Remove_all_lines { get { return S(); } }
        public static string DlgConstructNamedLines_kryptonButtonRemoveAll_Click_Remove_all_the_lines_ { get { return S(); } }
        public static string DlgConstructNamedLines_kryptonButtonRemove_Click_Remove_lines { get { return S(); } }
        public static string DlgConstructNamedLines_kryptonButtonRemove_Click_Remove_the_selected_line_ { get { return S(); } }
        public static string DlgConstructNamedLines_kryptonButtonRemove_Click_line { get { return S(); } }
        public static string DlgConstructNamedLines_kryptonButtonRemove_Click_lines { get { return S(); } }
        public static string DlgConstructNamedPoints_DlgConstructNamedPoints_Construct_Named_Points { get { return S(); } }
        public static string DlgConstructNamedPoints_DlgConstructNamedPoints_Construct_XYZ_Points { get { return S(); } }
        public static string DlgConstructNamedPoints_kryptonButton2_Click_1 { get { return S(); } }
        public static string DlgConstructNamedPoints_kryptonButton2_Click_2 { get { return S(); } }
        public static string DlgConstructNamedPoints_kryptonButton2_Click_Add_Layer { get { return S(); } }
        public static string DlgConstructNamedPoints_kryptonButton2_Click_Points { get { return S(); } }
        public static string DlgConstructNamedPoints_kryptonButtonRemoveAll_Click_Remove_all_points { get { return S(); } }
        public static string DlgConstructNamedPoints_kryptonButtonRemoveAll_Click_Remove_all_the_points_ { get { return S(); } }
        public static string DlgConstructNamedPoints_kryptonButtonRemove_Click_Remove_points { get { return S(); } }
        public static string DlgConstructNamedPoints_kryptonButtonRemove_Click_Remove_the_selected_point_ { get { return S(); } }
        public static string DlgConstructNamedPoints_kryptonButtonRemove_Click_point { get { return S(); } }
        public static string DlgConstructNamedPoints_kryptonButtonRemove_Click_points { get { return S(); } }
        public static string DlgConstructNamedPolygons_kryptonButton2_Click_1 { get { return S(); } }
        public static string DlgConstructNamedPolygons_kryptonButton2_Click_2 { get { return S(); } }
        public static string DlgConstructNamedPolygons_kryptonButton2_Click_Add_Layer { get { return S(); } }
        public static string DlgConstructNamedPolygons_kryptonButton2_Click_Points { get { return S(); } }
        public static string DlgConstructNamedPolygons_kryptonButtonRemoveAll_Click_Remove_all_poligons { get { return S(); } }
        public static string DlgConstructNamedPolygons_kryptonButtonRemoveAll_Click_Remove_all_the_polygons_ { get { return S(); } }
        public static string DlgConstructNamedPolygons_kryptonButtonRemove_Click_Remove_poligons { get { return S(); } }
        public static string DlgConstructNamedPolygons_kryptonButtonRemove_Click_Remove_the_selected_polygon_ { get { return S(); } }
        public static string DlgConstructNamedPolygons_kryptonButtonRemove_Click_polygon { get { return S(); } }
        public static string DlgConstructNamedPolygons_kryptonButtonRemove_Click_polygons { get { return S(); } }
        public static string DlgConstructNestedGrid_ValidateWindow_1 { get { return S(); } }
        public static string DlgConstructNestedGrid_generateSubGrid_Failed_to_generate_grid { get { return S(); } }
        public static string DlgConstructNestedGrid_generateSubGrid_Not_implemented { get { return S(); } }
        public static string DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_ { get { return S(); } }
        public static string DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_1 { get { return S(); } }
        public static string DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_Add_Layer { get { return S(); } }
        public static string DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_Error { get { return S(); } }
        public static string DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_Failed_to_save_Grid { get { return S(); } }
        public static string DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_Grid_not_ready { get { return S(); } }
        public static string DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_Points { get { return S(); } }
        public static string DlgConstructNodeTimeSeriesLocation_ValidateWindow_1 { get { return S(); } }
        public static string DlgConstructNodeTimeSeriesLocation_kryptonButtonbtnProcess_Click_1 { get { return S(); } }
        public static string DlgConstructNodeTimeSeriesLocation_kryptonButtonbtnProcess_Click_2 { get { return S(); } }
        public static string DlgConstructNodeTimeSeriesLocation_kryptonButtonbtnProcess_Click_Existing_XML_File { get { return S(); } }
        public static string DlgConstructNodeTimeSeriesLocation_kryptonButtonbtnProcess_Click_Node_Time_Series_Location { get { return S(); } }
        public static string DlgConstructSoilData_ValidateWindow_1 { get { return S(); } }
        public static string DlgConstructSoilData_kryptonButton1_Click_Select_Slope { get { return S(); } }
        public static string DlgConstructSoilData_kryptonButton2_Click_Select_Soil_Depth { get { return S(); } }
        public static string DlgConstructSoilData_kryptonButton3_Click_Bottom_Level { get { return S(); } }
        public static string DlgConstructSoilData_kryptonButton4_Click_Water_Level { get { return S(); } }
        public static string DlgConstructSoilData_kryptonButtonSaveAndClose_Click_Question { get { return S(); } }
        public static string DlgConstructSoilData_kryptonButtonSaveAndClose_Click_Replace_existing_file_s_ { get { return S(); } }
        public static string DlgConstructSoilData_kryptonButtonSaveAndClose_Click_Soil_Data { get { return S(); } }
        public static string DlgConstructSoilData_kryptonButtonSaveAndClose_Click_Soil_Data_files_created_ { get { return S(); } }
        public static string DlgConstructVariableSpacedGrid_kryptonButtonGenerate_Click_1 { get { return S(); } }
        public static string DlgConstructVariableSpacedGrid_kryptonButtonGenerate_Click_2 { get { return S(); } }
        public static string DlgConstructVariableSpacedGrid_kryptonButtonGenerate_Click_Add_Layer { get { return S(); } }
        public static string DlgConstructVariableSpacedGrid_kryptonButtonGenerate_Click_Failed_to_save_Grid { get { return S(); } }
        public static string DlgConstructVariableSpacedGrid_kryptonButtonGenerate_Click_Points { get { return S(); } }
        public static string DlgConstructVariableSpacedGrid_updateGrid_Error { get { return S(); } }
        public static string DlgConstructVariableSpacedGrid_updateGrid_Failed_to_generate_grid { get { return S(); } }
        public static string DlgCopySimulation_kryptonButtonCopy_Click_1 { get { return S(); } }
        public static string DlgCopySimulation_kryptonButtonCopy_Click_2 { get { return S(); } }
        public static string DlgCopySimulation_kryptonButtonCopy_Click_3 { get { return S(); } }
        public static string DlgCopySimulation_kryptonButtonCopy_Click_4 { get { return S(); } }
        public static string DlgCopySimulation_kryptonButtonCopy_Click_5 { get { return S(); } }
        public static string DlgCopySimulation_kryptonButtonCopy_Click_7 { get { return S(); } }
        public static string DlgCopySimulation_kryptonButtonCopy_Click_Copy_Module_Data_Files_ { get { return S(); } }
        public static string DlgCopySimulation_kryptonButtonCopy_Click_Copying_ { get { return S(); } }
        public static string DlgCopySimulation_kryptonButtonCopy_Click_Done_ { get { return S(); } }
        public static string DlgCopySimulation_kryptonButtonCopy_Click_Error { get { return S(); } }
        public static string DlgCopySimulation_kryptonButtonCopy_Click_Information { get { return S(); } }
        public static string DlgCopySimulation_kryptonButtonCopy_Click_Question { get { return S(); } }
        public static string DlgCreateTimeSeriesFromDB_ValidateWindow_1 { get { return S(); } }
        public static string DlgCreateTimeSeriesFromDB_kryptonButton2_Click_1 { get { return S(); } }
        public static string DlgCreateTimeSeriesFromDB_kryptonButton2_Click_2 { get { return S(); } }
        public static string DlgCreateTimeSeriesFromDB_kryptonButton2_Click_Information { get { return S(); } }
        public static string DlgCreateTimeSeriesFromDB_kryptonButton2_Click_Time_Series { get { return S(); } }
        public static string DlgCreateTimeSeriesFromDB_kryptonButton2_Click_Time_series_has_no_data_for_the_selected_period_ { get { return S(); } }
        public static string DlgDefaultCrossSections_ValidateWindow_1 { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButton2_Click_ { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButton2_Click_Default_Cross_Sections { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButton2_Click_File_Saved_ { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButtonAdd_Click_A_Cross_Section_with_the_Drainage_Area__0__is_already_in_the_list { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButtonAdd_Click_A_Cross_Section_with_the_Strahler_Order__0__is_already_in_the_list { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButtonAdd_Click_Information { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButtonLoad_Click_Error_loading_file_ { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButtonLoad_Click_File_loaded_ { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButtonLoad_Click_Loading_Cross_Sections { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButtonRemove_Click_Remove_cross_section { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButtonRemove_Click_Remove_selected_cross_section { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButtonSave_Click_Error_saving_file_ { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButtonSave_Click_File_saved_ { get { return S(); } }
        public static string DlgDefaultCrossSections_kryptonButtonSave_Click_Saving_Cross_Sections { get { return S(); } }
        public static string DlgDelineateBasin_ValidateWindow_1 { get { return S(); } }
        public static string DlgDelineateBasin_kryptonButton5_Click_1 { get { return S(); } }
        public static string DlgDelineateBasin_kryptonButton5_Click_2 { get { return S(); } }
        public static string DlgDelineateBasin_kryptonButton5_Click_3 { get { return S(); } }
        public static string DlgDelineateBasin_kryptonButton5_Click_Error { get { return S(); } }
        public static string DlgDelineateBasin_kryptonButton5_Click_Processing { get { return S(); } }
        public static string DlgDelineateBasin_kryptonButton5_Click_Replace_Layer { get { return S(); } }
        public static string DlgDelineateBasin_kryptonButton5_Click_Status { get { return S(); } }
        public static string DlgInterpolateHDF_ValidateWindow_1 { get { return S(); } }
        public static string DlgInterpolateHDF_ValidateWindow_2 { get { return S(); } }
        public static string DlgInterpolateHDF_bw_RunWorkerCompleted_1 { get { return S(); } }
        public static string DlgInterpolateHDF_bw_RunWorkerCompleted_Information { get { return S(); } }
        public static string DlgInterpolateHDF_kryptonButton5_Click_Warning { get { return S(); } }
        public static string DlgInterpolateHDF_kryptonButton5_Click_You_must_select_at_least_one_item { get { return S(); } }
        public static string DlgProcessFloodRisk_ValidateWindow_1 { get { return S(); } }
        public static string DlgProjectAddOrEdit_btnOK_Click_Invalid_Domain { get { return S(); } }
        public static string DlgProjectAddOrEdit_btnOK_Click_Root_Directory_is_not_empty { get { return S(); } }
        public static string DlgProjectAddOrEdit_btnOK_Click_Root_Directory_is_not_writable { get { return S(); } }
        public static string DlgRemoveDepressions_ValidateWindow_1 { get { return S(); } }
        public static string DlgRemoveDepressions_kryptonButtonSaveAndClose_Click_1 { get { return S(); } }
        public static string DlgRemoveDepressions_kryptonButtonSaveAndClose_Click_3 { get { return S(); } }
        public static string DlgRemoveDepressions_kryptonButtonSaveAndClose_Click_Remove_Depressions { get { return S(); } }
        public static string DlgRemoveDepressions_kryptonButtonSaveAndClose_Click_Replace_File { get { return S(); } }
        public static string DlgShapeToGridData_ValidateWindow_1 { get { return S(); } }
        public static string DlgShapeToGridData_ValidateWindow_2 { get { return S(); } }
        public static string DlgShapeToGridData_bw_RunWorkerCompleted_Error { get { return S(); } }
        public static string DlgShapeToGridData_bw_RunWorkerCompleted_Grid_Data_created { get { return S(); } }
        public static string DlgShapeToGridData_bw_RunWorkerCompleted_Grid_Data_creation_failed { get { return S(); } }
        public static string DlgShapeToGridData_bw_RunWorkerCompleted_Task_complete { get { return S(); } }
        public static string DlgShapeToGridData_kryptonButton4_Click_1_Error_saving_file_ { get { return S(); } }
        public static string DlgShapeToGridData_kryptonButton4_Click_1_File_saved_ { get { return S(); } }
        public static string DlgShapeToGridData_kryptonButton4_Click_1_Shapefile_Mapping { get { return S(); } }
        public static string DlgShapeToGridData_kryptonButton5_Click_1 { get { return S(); } }
        public static string DlgShapeToGridData_kryptonButton5_Click_Replace_File { get { return S(); } }
        public static string DlgVerticalCut_ValidateWindow_ { get { return S(); } }
        public static string DlgVerticalCut_kryptonButton1_Click_HDF_File_does_not_contains_3D_data { get { return S(); } }
        public static string DlgVerticalCut_kryptonButton1_Click_Vertical_Cut { get { return S(); } }
        public static string ExplorerWindow_CloseSolution_Description { get { return S(); } }
        public static string ModulePropertiesForm_ModulePropertiesForm_FormClosing_1 { get { return S(); } }
        public static string ModulePropertiesForm_ModulePropertiesForm_FormClosing_File_Changed { get { return S(); } }
        public static string ModulePropertiesForm_SaveFile_1 { get { return S(); } }
        public static string ModulePropertiesForm_SaveFile_Error { get { return S(); } }
        public static string ModulePropertiesForm_fileWatcher_Changed_1 { get { return S(); } }
        public static string ModulePropertiesForm_fileWatcher_Changed_File_changed { get { return S(); } }
        public static global::System.Drawing.Bitmap Add { get { return B(); } }
        public static global::System.Drawing.Bitmap Cancel { get { return B(); } }
        public static global::System.Drawing.Bitmap Delete { get { return B(); } }
        public static global::System.Drawing.Bitmap Down { get { return B(); } }
        public static global::System.Drawing.Bitmap Execute { get { return B(); } }
        public static global::System.Drawing.Bitmap Folder { get { return B(); } }
        public static global::System.Drawing.Bitmap GridData { get { return B(); } }
        public static global::System.Drawing.Bitmap List { get { return B(); } }
        public static global::System.Drawing.Bitmap Location { get { return B(); } }
        public static global::System.Drawing.Bitmap New { get { return B(); } }
        public static global::System.Drawing.Bitmap Open { get { return B(); } }
        public static global::System.Drawing.Bitmap Refresh { get { return B(); } }
        public static global::System.Drawing.Bitmap Save { get { return B(); } }
        public static global::System.Drawing.Bitmap Select_Area { get { return B(); } }
        public static global::System.Drawing.Bitmap Toolbox16 { get { return B(); } }
        public static global::System.Drawing.Bitmap Up { get { return B(); } }
        public static global::System.Drawing.Bitmap Zoom { get { return B(); } }
    }
}
