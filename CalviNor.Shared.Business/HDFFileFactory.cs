/*
 * Turns a folder of ASCII grid files named results_*.asc into one grid-based HDF5 file. The file
 * names are ordered, each file is read into a GridData, and each is stamped with a time instant
 * from its position in that order. The list is then written out under a single parameter.
 */
using System;
using System.Collections.Generic;
using CalviNor.Shared.Domain;
using GeoAPI.CoordinateSystems.Transformations;

namespace CalviNor.Shared.Business
{
    public class HDFFileFactory
    {
        #region <<Methods>>

        public static GridBasedHDFFile ConstructFromGridData(Grid targetGrid, IList<GridData> originalGrids)
        {
            return null;
        }

        public static void ConvertASCGridsToHDF()
        { 
            #region << load the ASC files >>

            string[] allASCGridFiles = System.IO.Directory.GetFiles(@"D:\MohidProjects\Test Data File Management\Amersfoort\exe", "results_*.asc");

            Array.Sort(allASCGridFiles, (a, b) => a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b));

            IList<GridData> gridDatas = new List<GridData>();

            // The first grid in sorted order is stamped with this instant, and each later one is
            // stamped 300 seconds after the one before it.
            DateTime currentDate = new DateTime(2000, 1, 1);

            // Instants follow the file names in numeric order (shorter names first, then ordinal),
            // so results_2 comes before results_10.
            foreach (string ascGridFile in allASCGridFiles)
            { 
                GridData currentGridData = GridDataFactory.CreateFromASCIIGrid(ascGridFile, 5, 1.0, double.MinValue, double.MaxValue);

                currentGridData.Instant = currentDate;

                gridDatas.Add(currentGridData);
                
                // Instants come only from position. For example, the third file gets 2000-01-01
                // 00:10:00, whatever its contents.
                currentDate = currentDate.AddSeconds(300);
            }

            #endregion

            #region << write the hdf file >>

            // Every grid collected above goes into this one file under the "Water Column"
            // parameter, in the order of the list.
            HDFFileHandler.WriteGridBasedHDFFile(@"D:\MohidProjects\Test Data File Management\Amersfoort\exe\result.hdf5",
                                                            new Parameter("Water Column"),
                                                            gridDatas,
                                                            null);
            #endregion
        }
        #endregion
    }
}
