/*
 * Reads monitoring results from Excel spreadsheets through Excel COM interop and turns them into
 * view rows for time series and moving (profile) series, then checks those results for duplicates
 * and for series already stored. Four lazily built static maps tie each stored Parameter to its
 * sheet column in the old and new matrix and profile layouts. The matrix and profile loaders try
 * an old-layout reader and, when it gives null, a new-layout reader, calling closeExcel after each
 * read; the chemistry loader has a single reader. closeExcel releases the COM objects held in
 * instance fields and restores the thread culture. The check methods work on parsed results: one
 * looks for repeated rows within the file, and two query the database, opening a session per
 * check, for series that match stored ones.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Business;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.EnvironmentalMonitoring.Business.Views;
using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.EnvironmentalMonitoring.Domain;
using Common.Logging;
using CalviNor.Utils;
using System.Text.RegularExpressions;

namespace CalviNor.EnvironmentalMonitoring.Business
{
    public partial class ExcelHandlerTORRENIA
    {

        private const int initialRow = 6;

        // global objects
        private Microsoft.Office.Interop.Excel.Application ExcelApp;
        /// <summary>
        /// Culture in effect before a file is read, restored by closeExcel.
        /// </summary>
        private CultureInfo oldCI;
        /// <summary>
        /// The Excel handles live in instance fields rather than locals so closeExcel can release
        /// them after a read. Two reads running at once on the same instance would therefore share,
        /// and overwrite, the same three handles.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Workbook Workbook;
        private Microsoft.Office.Interop.Excel.Worksheet WorkSheet;

        /// <summary>
        /// Built on first access and kept for the process lifetime. Later edits to parameter names
        /// in the database are not seen until restart.
        /// </summary>
        private static Dictionary<Parameter, int> parameterColumnMatrix;

        /// <summary>
        /// Public and static, so every instance and every caller shares this one map. Reading a
        /// column means looking it up with a Parameter key, and the match follows the Parameter
        /// type's own equality.
        /// </summary>
        public static Dictionary<Parameter, int> ParameterColumnMatrix
        {
            // The first call performs one lookup by name per entry below. Later calls only return
            // the cached map.
            get
            {
                // Each key comes from a lookup by parameter name. Dictionary.Add throws if two
                // names resolve to the same Parameter, so every name in this list must map to a
                // distinct parameter. Values are the sheet columns read for the old matrix layout;
                // skipped numbers are columns not mapped here.
                if (parameterColumnMatrix == null)
                {
                    // The new map is stored in the field before it is filled, and the null check
                    // above only guards that first creation.
                    parameterColumnMatrix = new Dictionary<Parameter, int>();
                    // Example: the parameter found under the name temperature maps to column 6, so
                    // a lookup with that parameter returns 6 from this layout.
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("temperature"), 6);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("ph"), 7);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("conductivity"), 8);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("dissolved oxygen percent saturation"), 9);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("dissolved oxygen concentration"), 10);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("oxidation reduction potential"), 11);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("turbidity"), 12);
                    // cot sits at 14 after turbidity at 12, so 13 has no entry. Most of the
                    // entries that follow step by two.
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("cot"), 14);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("cbo5"), 16);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("cqo"), 18);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("nitrate-N"), 20);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("nitrate"), 22);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("nitrite-N"), 24);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("nitrite"), 26);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("NH4-N"), 28);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("ammonia nitrogen"), 30);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("kjeldahl nitrogen"), 32);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("total nitrogen"), 34);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("reactive phosphorus"), 36);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("phosphates"), 38);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("pentaoxide"), 40);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("orthophosphate"), 42);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("total phosphorus"), 44);
                    // From oxidizability on, steps of one and two are mixed (44, 45, 47, 49, 50,
                    // 51). Each column has to be checked against the sheet when editing rather
                    // than inferred from its neighbours.
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("oxidizability"), 45);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("sdt"), 47);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("sst"), 49);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("calcium"), 50);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("chlorides"), 51);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("magnesium"), 52);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("sodium"), 53);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("iron"), 55);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("manganese"), 57);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("hardness"), 59);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("alkalinity"), 60);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("sar"), 61);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("boron"), 63);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("aluminum"), 65);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("arsenic"), 67);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("barium"), 69);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("beryllium"), 71);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("cadmium"), 73);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("lead"), 75);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("cobalt"), 77);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("copper"), 79);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("chromium"), 81);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("fluorine"), 83);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("nickel"), 85);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("selenium"), 87);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("vanadium"), 89);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("zinc"), 91);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("molybdenum"), 93);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("lithium"), 95);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("sulfates"), 96);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("tin"), 98);
                    // The microbiology and plankton block starts here. From salmonella at 105 on,
                    // most columns step by one.
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("total coliform"), 100);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("fecal coliform"), 102);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("fecal streptococci"), 104);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("salmonella"), 105);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("eggs of intestinal parasites"), 106);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("chlorophyll a"), 107);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("diatoms"), 108);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("percentage diatoms"), 109);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("cyanobacteria cyanophytes"), 110);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("percentage cyanobacteria cyanophytes"), 111);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("chlorophytes"), 112);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("percentage of chlorophytes"), 113);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("chriptofits"), 114);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("percentage of chriptofits"), 115);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("chrisofits"), 116);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("percentage of chrisofits"), 117);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("euglenid"), 118);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("percentage of euglenid"), 119);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("dinoflagellates pirrofits"), 120);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("percentage of dinoflagellates pirrofits"), 121);
                    // This layout maps only the percentage of prasitofits, at 123, and has no
                    // entry at 122. The new layout maps the count, the percentage and the mm3
                    // value.
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("percentage of prasitofits"), 123);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("unidentified (results planktonic)"), 124);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("percentage of unidentified (results planktonic)"), 125);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("total - phytoplankton results"), 126);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("percentage of total - phytoplankton results"), 127);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("phytotoxicity (inside cells)"), 129);
                    parameterColumnMatrix.Add(ParameterManager.Instance.GetByName("phytotoxicity (outside cells)"), 131);
                }
                // Returns the same instance on every call, so a caller that changes the dictionary
                // changes it for every later reader.
                return parameterColumnMatrix;
            }
        }

        /// <summary>
        /// Cache for the new matrix layout map. It stays null until the property below is first
        /// read.
        /// </summary>
        private static Dictionary<Parameter, int> parameterColumnMatrixNewFormat;

        /// <summary>
        /// Shared by every caller in the same way as the old matrix map, but with its own cache, so
        /// building one map never builds the other.
        /// </summary>
        public static Dictionary<Parameter, int> ParameterColumnMatrixNewFormat
        {
            get
            {
                // Same rules as the old matrix map, but the columns follow the new layout, which
                // adds parameters the old one lacks. Adding a parameter needs both its exact
                // stored name and its column in this layout.
                if (parameterColumnMatrixNewFormat == null)
                {
                    parameterColumnMatrixNewFormat = new Dictionary<Parameter, int>();
                    // Example: temperature moves from column 6 in the old matrix layout to 34
                    // here. The first block, through turbidity (12 to 40), is shifted by 28.
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("temperature"), 34);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("ph"), 35);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("conductivity"), 36);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("dissolved oxygen percent saturation"), 37);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("dissolved oxygen concentration"), 38);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("oxidation reduction potential"), 39);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("turbidity"), 40);
                    // color, odor and dissolved organic matter have no column in the old layout.
                    // Inserting them pushes cot from 14 there to 48 here, a shift of 34.
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("color"), 42);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("odor"), 44);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("dissolved organic matter"), 46);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("cot"), 48);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("cbo5"), 50);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("cqo"), 52);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("nitrate-N"), 54);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("nitrate"), 56);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("nitrite-N"), 58);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("nitrite"), 60);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("NH4-N"), 62);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("ammonia nitrogen"), 64);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("kjeldahl nitrogen"), 66);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("total nitrogen"), 68);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("reactive phosphorus"), 70);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("phosphates"), 72);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("pentaoxide"), 74);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("total phosphorus"), 76);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("oxidizability"), 78);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("sdt"), 80);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("sst"), 82);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("calcium"), 84);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("chlorides"), 86);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("magnesium"), 88);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("sodium"), 90);
                    // 'iron dissolved' and 'iron' are different names. They must resolve to
                    // different parameters, or Add throws when the map is first built.
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("iron dissolved"), 92);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("iron"), 94);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("manganese"), 96);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("hardness"), 98);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("alkalinity"), 100);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("sar"), 102);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("boron"), 104);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("aluminum"), 106);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("arsenic"), 108);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("barium"), 110);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("beryllium"), 112);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("cadmium"), 114);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("lead"), 116);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("cobalt"), 118);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("copper"), 120);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("chromium"), 122);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("fluorine"), 124);
                    // fluorine and fluoride sit side by side at 124 and 126. As with the iron
                    // pair, each must resolve to its own parameter.
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("fluoride"), 126);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("nickel"), 128);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("selenium"), 130);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("vanadium"), 132);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("zinc"), 134);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("molybdenum"), 136);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("lithium"), 138);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("sulfates"), 140);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("tin"), 142);
                    // The entries from potassium through cimoxanil have no counterpart in the old
                    // matrix map, so a file in the old layout never yields values for them.
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("potassium"), 144);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("mercury"), 146);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("phenols"), 148);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("cyanides"), 150);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("surfactants substances"), 152);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("extractable substances with chloroform"), 154);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("polynuclear aromatic hydrocarbons"), 156);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("dissolved or emulssionados hydrocarbons"), 158);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("oils and fat"), 160);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("pesticides total"), 162);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("atrazine"), 164);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("terbuthylazine"), 166);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("matalaxil"), 168);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("chlorpyrifos"), 170);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("cimoxanil"), 172);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("total coliform"), 174);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("fecal coliform"), 176);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("fecal streptococci"), 178);
                    // From salmonella at 179 the step drops to one, matching the old layout, where
                    // salmonella follows at 105.
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("salmonella"), 179);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("eggs of intestinal parasites"), 180);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("chlorophyll a"), 181);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("diatoms"), 182);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("percentage diatoms"), 183);
                    // Each plankton group here takes three adjacent columns: count, percentage and
                    // mm3. diatoms, for example, use 182, 183 and 184.
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("diatoms mm3"), 184);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("cyanobacteria cyanophytes"), 185);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("percentage cyanobacteria cyanophytes"), 186);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("cyanobacteria cyanophytes mm3"), 187);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("chlorophytes"), 188);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("percentage of chlorophytes"), 189);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("chlorophytes mm3"), 190);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("chriptofits"), 191);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("percentage of chriptofits"), 192);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("chriptofits mm3"), 193);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("chrisofits"), 194);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("percentage of chrisofits"), 195);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("chrisofits mm3"), 196);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("euglenid"), 197);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("percentage of euglenid"), 198);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("euglenid mm3"), 199);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("dinoflagellates pirrofits"), 200);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("percentage of dinoflagellates pirrofits"), 201);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("dinoflagellates pirrofits mm3"), 202);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("prasitofits"), 203);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("percentage of prasitofits"), 204);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("prasitofits mm3"), 205);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("unidentified (results planktonic)"), 206);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("percentage of unidentified (results planktonic)"), 207);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("total - phytoplankton results"), 208);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("percentage of total - phytoplankton results"), 209);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("total - phytoplankton results mm3"), 210);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("phytotoxicity (inside cells)"), 212);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("phytotoxicity (outside cells)"), 214);
                    parameterColumnMatrixNewFormat.Add(ParameterManager.Instance.GetByName("phytotoxicity (total microcistine)"), 216);
                }
                // Returns the cached map shared by all callers, like the other three properties.
                return parameterColumnMatrixNewFormat;
            }
        }

        /// <summary>
        /// Cache for the old profile layout map. It is null until its property is first read.
        /// </summary>
        private static Dictionary<Parameter, int> parameterColumnProfile;

        /// <summary>
        /// Profile columns are a separate numbering from matrix columns, so a reader must use the
        /// map for the kind of sheet it is reading.
        /// </summary>
        public static Dictionary<Parameter, int> ParameterColumnProfile
        {
            get
            {
                // Columns for the old profile layout. The profile layout is separate from the
                // matrix layout, so the same parameter sits in different columns here.
                if (parameterColumnProfile == null)
                {
                    parameterColumnProfile = new Dictionary<Parameter, int>();
                    // Example: temperature is column 2 here, 6 in the old matrix layout and 5 in
                    // the new profile layout. Column 8 has no entry between pressure at 7 and ph
                    // at 9.
                    parameterColumnProfile.Add(ParameterManager.Instance.GetByName("temperature"), 2);
                    parameterColumnProfile.Add(ParameterManager.Instance.GetByName("conductivity"), 3);
                    parameterColumnProfile.Add(ParameterManager.Instance.GetByName("salinity"), 4);
                    parameterColumnProfile.Add(ParameterManager.Instance.GetByName("dissolved oxygen percent saturation"), 5);
                    parameterColumnProfile.Add(ParameterManager.Instance.GetByName("dissolved oxygen concentration"), 6);
                    parameterColumnProfile.Add(ParameterManager.Instance.GetByName("pressure"), 7);
                    parameterColumnProfile.Add(ParameterManager.Instance.GetByName("ph"), 9);
                    parameterColumnProfile.Add(ParameterManager.Instance.GetByName("oxidation reduction potential"), 10);
                    parameterColumnProfile.Add(ParameterManager.Instance.GetByName("turbidity"), 11);
                    parameterColumnProfile.Add(ParameterManager.Instance.GetByName("chlorophyll a"), 12);
                }
                return parameterColumnProfile;
            }
        }

        /// <summary>
        /// Cache for the new profile layout map. It is null until its property is first read.
        /// </summary>
        private static Dictionary<Parameter, int> parameterColumnProfileNewFormat;

        public static Dictionary<Parameter, int> ParameterColumnProfileNewFormat
        {
            get
            {
                // Columns for the new profile layout, which adds nutrient parameters. Each name
                // must match a stored parameter and resolve to a distinct key.
                if (parameterColumnProfileNewFormat == null)
                {
                    parameterColumnProfileNewFormat = new Dictionary<Parameter, int>();
                    // The order differs from the old profile layout as well as the numbers. ph
                    // moves from 9 to 6 and salinity from 4 to 7, so entries cannot be copied
                    // across by offset.
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("temperature"), 5);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("ph"), 6);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("salinity"), 7);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("conductivity"), 8);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("dissolved oxygen percent saturation"), 9);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("dissolved oxygen concentration"), 10);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("oxidation reduction potential"), 11);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("chlorophyll a"), 12);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("turbidity"), 13);
                    // The nutrient columns step by two from 15 to 27. These parameters have no
                    // entry in the old profile map.
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("nitrate-N"), 15);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("nitrate"), 17);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("NH4-N"), 19);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("ammonia nitrogen"), 21);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("kjeldahl nitrogen"), 23);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("total nitrogen"), 25);
                    parameterColumnProfileNewFormat.Add(ParameterManager.Instance.GetByName("total phosphorus"), 27);
                }
                return parameterColumnProfileNewFormat;
            }
        }

        // Methods

        public IList<TimeSeriesValuesParseFromExcelView> LoadMatrixFromXLS(string fileNameAndPath, FieldCampaign fc)
        {
            // This starting empty list is replaced on every path: by the reader's result, or by
            // null in the catch.
            IList<TimeSeriesValuesParseFromExcelView> list = new List<TimeSeriesValuesParseFromExcelView>();
            try
            {
                // A null from the old-layout reader is taken as the sign that the file is not in
                // that layout, and the new-layout reader is tried next.
                list = readXLSFromMatrixFile(fileNameAndPath, fc);
                // closeExcel releases whatever the instance fields hold. It runs after each read,
                // not once at the end, so the second read starts with the first read's handles
                // already released.
                closeExcel(fileNameAndPath);

                if (list == null)
                {
                    // The file path and campaign are passed unchanged to the new-layout reader.
                    // Its result is returned as is, even when it is also null.
                    list = readXLSFromMatrixFileNewFormat(fileNameAndPath, fc);
                    // This close runs only on the fallback path and matches the close after the
                    // first read.
                    closeExcel(fileNameAndPath);
                }
            }
            catch (Exception)
            {
                // Any failure from either reader or from a close ends here. The cause is not
                // logged or passed on, so callers can only see a null result and must treat null
                // as failure.
                closeExcel(fileNameAndPath);
                list = null;
            }
            // The result is null on failure, the old-layout list when that reader gave one, or
            // otherwise whatever the new-layout reader returned.
            return list;
        }

        /// <summary>
        /// Returns the message for the first row found that shares date, station, series type and
        /// parameter with another row, or an empty string when every such combination is unique. An
        /// empty list also yields an empty string. Each row is compared against the whole list, so
        /// the check grows with the square of the row count.
        /// </summary>
        public string ValidateXLSParsedFromMatrix(IList<TimeSeriesValuesParseFromExcelView> viewList)
        {
            // Reused on each pass to hold every row matching the current row's four fields, the
            // current row included.
            IList<TimeSeriesValuesParseFromExcelView> list;
            // The search stops at the first duplicate found, so one call reports at most one
            // conflict even when several exist.
            foreach (TimeSeriesValuesParseFromExcelView view in viewList)
            {
                // All four fields must match for two rows to count as a duplicate; the same
                // parameter at the same station and date but a different series type is allowed.
                list = viewList.Where(t => t.Date == view.Date && t.MonitoringStationName == view.MonitoringStationName && t.TimeSeriesTypeName == view.TimeSeriesTypeName && t.ParameterName == view.ParameterName).ToList<TimeSeriesValuesParseFromExcelView>();
                // A count of 1 is the row matching itself, so only a count above 1 means a real
                // duplicate.
                if (list.Count > 1)
                {
                    // list[0] is the first matching row in list order, which may be an earlier row
                    // than the current one. Convert.ToDateTime turns Date into a DateTime before
                    // it is formatted as a date only.
                    return "The parsed file have more than one value for the parameter " + list[0].ParameterName +
                        " in the time series " + list[0].TimeSeriesTypeName + " from " + list[0].MonitoringStationName + " at " +
                        DateTimeManager.FormattedDate(Convert.ToDateTime(list[0].Date), DateTimeManager.DateTimeFormats.SqlDateOnly);
                }
            }
            // The empty string means no duplicate was found, so callers test for it rather than
            // for null.
            return "";
        }

        /// <summary>
        /// Same old-then-new fallback as the matrix loader. A null from the old-layout reader
        /// triggers the new-layout reader, and any exception makes the result null.
        /// </summary>
        public IList<MovingTimeSeriesValuesParseFromExcelView> LoadProfileFromXLS(string fileNameAndPath, string monitoringStationName, FieldCampaign fc)
        {
            // As in the matrix loader, this starting list is always replaced: by a reader's
            // result, or by null.
            IList<MovingTimeSeriesValuesParseFromExcelView> list = new List<MovingTimeSeriesValuesParseFromExcelView>();

            try
            {
                // The station name is passed to both profile readers unchanged. Profile rows
                // depend on a station given by the caller, while matrix rows carry their own
                // station name.
                list = readXLSFromProfileFile(fileNameAndPath, monitoringStationName, fc);
                // The old-layout read is closed before any fallback, so the new-layout reader
                // starts with the previous handles already released.
                closeExcel(fileNameAndPath);

                if (list == null)
                {
                    // Runs only when the old-layout reader returned null. Its result, null
                    // included, becomes the method's result.
                    list = readXLSFromProfileFileNewFormat(fileNameAndPath, monitoringStationName, fc);
                    closeExcel(fileNameAndPath);
                }
            }
            catch (Exception)
            {
                // The catch swallows the error and returns null, so a failed read and an
                // unrecognised layout both look the same to the caller.
                closeExcel(fileNameAndPath);
                list = null;
            }
            // The result is null on failure, or the list from whichever reader ran last.
            return list;
        }

        /// <summary>
        /// Unlike the matrix and profile loaders, there is no fallback layout and no catch, so
        /// exceptions from the reader reach the caller. Excel is closed whether or not the read
        /// returns normally.
        /// </summary>
        public IList<TimeSeriesValuesParseFromExcelView> LoadChemistryFromXLS(string fileNameAndPath, FieldCampaign fieldCampaign)
        {
            // Left unassigned on purpose. The compiler accepts this because, if the read throws,
            // the return below is never reached.
            IList<TimeSeriesValuesParseFromExcelView> list;
            try
            {
                // Whatever the reader returns, null included, is passed straight back.
                list = readXLSFromChemistryFile(fileNameAndPath, fieldCampaign);
            }
            finally
            {
                // Runs on both the normal path and the exception path, so the COM objects are
                // released before any exception reaches the caller.
                closeExcel(fileNameAndPath);
            }
            return list;
        }

        /// <summary>
        /// Expects a one-row, 1-based range array as Excel returns for a row read, so (1, i) walks
        /// columns 1 to Length. Empty cells become "" and other cells are trimmed; for example,
        /// cells " 7.2 " and empty give ["7.2", ""]. The output index is shifted by one so the
        /// result is 0-based.
        /// </summary>
        private static string[] convertToStringArray(Array values)
        {
            // Length counts every element of the array, so it equals the column count only for a
            // single-row range. A range with more rows would make the loop index past the last
            // column.
            string[] strings = new string[values.Length];
            for (int i = 1; i <= values.Length; i++)
            {
                // Example: for a range of cells [" a ", null, "3"], this gives ["a", "", "3"].
                if (values.GetValue(1, i) == null)
                    strings[i - 1] = "";
                else
                    strings[i - 1] = values.GetValue(1, i).ToString().Trim();
            }
            return strings;
        }

        /// <summary>
        /// Releases the worksheet, then the workbook, then quits and releases the application, so
        /// no COM references stay open when Excel exits. The collect and wait for finalizers clear
        /// runtime wrappers still holding COM objects, which otherwise can keep the Excel process
        /// alive. The thread culture is put back from oldCI only when every earlier step succeeds.
        /// If any release throws, the error is logged and the remaining steps, including restoring
        /// the culture, are skipped.
        /// </summary>
        private void closeExcel(string filename)
        {
            // Each release comes before its field is set to null, and the worksheet is released
            // before the workbook it belongs to, then the workbook before the application.
            try
            {
                // liberta a workSheet
                Marshal.ReleaseComObject(WorkSheet);
                // Dropping the field's reference lets the collection below reclaim the runtime
                // wrapper.
                WorkSheet = null;
                //liberta o book
                Marshal.ReleaseComObject(Workbook);
                // As with the worksheet, the field is cleared so no managed reference to the
                // workbook remains.
                Workbook = null;

                // liberta a app e fecha a o ficheiro
                ExcelApp.Quit();
                Marshal.ReleaseComObject(ExcelApp);
                // The application is released only after Quit, so Excel is told to close before
                // its last reference goes away.
                ExcelApp = null;

                // Collect and then wait for finalizers, so wrappers queued for finalization
                // actually release their COM references before the method returns.
                GC.Collect();
                // Without this wait, finalizers could still be pending when the method returns,
                // and the Excel process could outlive the call.
                GC.WaitForPendingFinalizers();
                // restaura a cultura
                Thread.CurrentThread.CurrentCulture = oldCI;
            }
            catch (Exception exception)
            {
                // Logged rather than rethrown, so a failed close never hides the result of the
                // read that came before it.
                ILog log = LogManager.GetLogger(typeof(ExcelHandlerTORRENIA));
                // A logger is fetched on each failure. The message carries the file name, so a
                // failed close can be traced to its file.
                log.Error("Failing closing file: " + filename + "\n Exception: \n", exception);
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive on a single letter. Lowercase, padded or longer
        /// codes fall to Unknown, so callers should trim first.
        /// </summary>
        private TimeSeries.TimeSeriesTypes getTimeSeriesType(string xlsRead)
        {
            // Example: "M" gives Water_column, while "m" or " M" give Unknown.
            switch (xlsRead)
            {
                // Letter codes and their types are fixed here. A new series type needs a new case,
                // or its rows are read as Unknown.
                case "S": return TimeSeries.TimeSeriesTypes.Surface;
                case "M": return TimeSeries.TimeSeriesTypes.Water_column;
                case "F": return TimeSeries.TimeSeriesTypes.Background;
                case "C": return TimeSeries.TimeSeriesTypes.Completed_depth;
                // Any code not listed maps to Unknown rather than throwing.
                default: return TimeSeries.TimeSeriesTypes.Unknown;
            }
        }

        /// <summary>
        /// The pattern removes every whitespace character, including interior ones, so " 12 5 "
        /// becomes "125". A null input makes Replace throw; the catch then returns the input
        /// unchanged, so null comes back as null.
        /// </summary>
        private string removeWhiteSpace(string str)
        {
            try
            {
                // \s* also matches the empty string between characters. Replacing an empty match
                // with an empty string changes nothing, so only whitespace runs are removed.
                Regex regex = new Regex(@"\s*");
                return regex.Replace(str, string.Empty);
            }
            catch (Exception)
            {
                // Returning the input keeps callers from handling errors here. The cost is that a
                // failure passes the string back untouched.
                return str;
            }
        }

        /// <summary>
        /// Returns the series from the file that already have a stored series with the same
        /// parameter, station, type and start and end instants. Series with no values are skipped.
        /// A new session is opened for each series checked, and each series with values must have
        /// both StartInstant and EndInstant set.
        /// </summary>
        public IList<TimeSeries> SimultaneosDatesForTimeSeries(IList<MonitoringStation> monitoringStationsXLS)
        {
            // The result keeps the spreadsheet's TimeSeries objects, not the stored ones, so
            // callers can tell which parsed series clash.
            IList<TimeSeries> timeSeriesSimultaneosDates = new List<TimeSeries>();

            // Each station and each of its series is checked one by one, so the database work
            // grows with the number of series that have values.
            foreach (MonitoringStation monitoringStation in monitoringStationsXLS)
            {
                foreach (TimeSeries timeSeries in monitoringStation.TimeSeries)
                {
                    // Empty series cannot clash with stored data, and their instants may be unset,
                    // so they are skipped before .Value is read.
                    if (timeSeries.Values.Count > 0)
                    {
                        // Each check gets its own short session, which is disposed when the using
                        // block ends, before the next series is checked.
                        using (ISessionScope sess = BDManagerBaseClass.GetInstance().NewISessionScope())
                        {
                            // The data-access object is bound to this session and used only for
                            // the one query.
                            SharedDAL sharedDAL = new SharedDAL(sess);
                            // The station passed here is the one built from the spreadsheet, not a
                            // stored station looked up by name. A series is added when the query
                            // finds at least one stored match.
                            if (sharedDAL.TimeSeries.GetByParameterMonitoringStationAndDate(timeSeries.Parameter, monitoringStation,
                                                                                            timeSeries.TimeSeriesType,
                                                                                            timeSeries.StartInstant.Value,
                                                                                            timeSeries.EndInstant.Value).Count >
                                0) timeSeriesSimultaneosDates.Add(timeSeries);
                        }
                    }
                }
            }

            // An empty list means no parsed series matches a stored one. A series is added at most
            // once, because each is checked once.
            return timeSeriesSimultaneosDates;
        }

        /// <summary>
        /// Only the first moving series of the station is checked, so the station must hold at
        /// least one; an empty list makes the index throw before any database work. The station is
        /// looked up again by name and type so the query receives the stored entity rather than the
        /// one built from the spreadsheet.
        /// </summary>
        public IList<MovingTimeSeries> SimultaneosDatesForMovingTimeSeries(MonitoringStation monitoringStation, string stationName)
        {
            // Holds at most one entry, since only one moving series is checked.
            IList<MovingTimeSeries> movingTimeSeriesSimultaneosDates = new List<MovingTimeSeries>();

            // StartInstant must have a value here, or reading .Value throws
            // InvalidOperationException.
            MovingTimeSeries movingTimeSeries = monitoringStation.MovingTimeSeries[0];
            // One session serves both the station lookup and the series query, so both read from
            // the same scope.
            using (ISessionScope sess = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                // Both the station lookup and the series query go through this data-access object.
                SharedDAL sharedDAL = new SharedDAL(sess);
                // Only the parameter, station and start instant are compared, with no end instant.
                // A stored series starting at the same instant counts as a match whenever it ends.
                if (sharedDAL.MovingTimeSeries.GetByParameterMonitoringStationAndDate(movingTimeSeries.Parameter,
                                                                                      sharedDAL.MonitoringStation.GetByNameAndType(monitoringStation.Name, monitoringStation.StationType),
                                                                                      movingTimeSeries.StartInstant.Value).Count > 0) movingTimeSeriesSimultaneosDates.Add(movingTimeSeries);
            }

            // Returns an empty list or the one spreadsheet series that matched.
            return movingTimeSeriesSimultaneosDates;
        }

    }
}
