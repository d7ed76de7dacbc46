/*
 * Converts gridded NetCDF output from several sources into grid-based HDF5 files, and checks
 * whether an existing HDF5 file covers a requested time span and parameter. Each converter opens a
 * NetCDFReader and builds a Grid from the coordinate variables. It then turns the "units"
 * attribute of the time variable into a reference DateTime plus one instant per stored time value.
 * Next it opens an HDFWriter with a first GridData and reads each selected variable value by value
 * through GetNextValue, one grid per instant in i-major, j-minor order, handing each grid to the
 * writer. The writer is always closed in a finally block, including when cancellation returns
 * early.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.Utils.NetCDF;
using Common.Logging;

namespace CalviNor.Shared.Business
{
    public static partial class HDFFileHandler
    {
        /// <summary>
        /// Every file in the mapping must share the first file's grid size and time axis. The first
        /// file also supplies the land/sea mapping that the writer starts from. Errors are not
        /// thrown to the caller: any exception ends the conversion, and its message is left in
        /// errorCode. An empty errorCode therefore means success, or a cancellation.
        /// </summary>
        public static void ConvertMyOceanToHDF5(IDictionary<string, string> fileParameterMapping, string outputFile,
            IProgress<Tuple<int, string>> progress, System.Threading.CancellationToken cts, ref string errorCode)
        {
            IList<double> timeValues = null;
            IList<DateTime> dates = new List<DateTime>();
            Grid grid = null;
            GridData3D firstGridData = null;
            HDFWriter writer = null;

            // Cleared first, so that a caller reusing the same string cannot mistake an old
            // message for a new failure.
            errorCode = String.Empty;

            try
            {
                // Starts as the file count, but is set again to files times instants once the
                // instants are known, because progress is counted per written time step.
                double totalCounter = fileParameterMapping.Count;
                double completedFiles = 0;

                foreach (KeyValuePair<string, string> parameterAndFile in fileParameterMapping)
                {
                    using (NetCDFReader netcdfReader = new NetCDFReader(parameterAndFile.Value))
                    {
                        IList<double> cLongitudes = netcdfReader.GetVariableVector("longitude");
                        IList<double> cLatitudes = netcdfReader.GetVariableVector("latitude");

                        // Coordinates are sorted ascending before the grid is built, so the grid
                        // origin is the smallest longitude and latitude regardless of how the file
                        // stores them. An axis stored descending is then read into the grid from
                        // its last row (latitude) or column (longitude) back.
                        bool latitudesDescending = cLatitudes[0] > cLatitudes[cLatitudes.Count - 1];
                        bool longitudesDescending = cLongitudes[0] > cLongitudes[cLongitudes.Count - 1];
                        cLongitudes = cLongitudes.OrderBy(x => x).ToList();
                        cLatitudes = cLatitudes.OrderBy(x => x).ToList();

                        Grid grid2 = Grid.BuildFromCenterCoordinates(cLongitudes, cLatitudes, 4);

                        // The time values are read from every file, but only the first file's list
                        // and its units are kept. Later files are only compared against them.
                        IList<double> localTimeValues = (IList<double>) netcdfReader.GetVariableVector("time_counter");

                        // The first file fixes the reference grid, the time axis and the mapping.
                        // Every later file goes to the else branch and is checked against them.
                        if (grid == null)
                        {
                            grid = grid2;
                            timeValues = localTimeValues;
                            firstGridData = new GridData3D(grid, 1);

                            // The iterator must be selected before GetNextValue is called. Values
                            // come out in i-major, j-minor order, matching the nested loops, which
                            // run an axis stored descending from its upper end.
                            netcdfReader.SelectArrayIterator(parameterAndFile.Key);
                            // Cells whose raw value equals _FillValue get Mapping false. The
                            // comparison uses the stored value, before scaling, so the fill value
                            // matches exactly.
                            double missingValue = (double) netcdfReader.GetAttribute(parameterAndFile.Key, "_FillValue");

                            // The condition i >= 0 && i < IUB covers both directions. Ascending, i
                            // runs 0..IUB-1. Descending, it starts at IUB-1 and stops once i
                            // reaches -1. Only one time layer is read here, which is enough to
                            // mark the mapped cells.
                            for (int i = latitudesDescending ? firstGridData.Grid.IUB - 1 : 0; i >= 0 && i < firstGridData.Grid.IUB; i += latitudesDescending ? -1 : 1)
                            {
                                for (int j = longitudesDescending ? firstGridData.Grid.JUB - 1 : 0; j >= 0 && j < firstGridData.Grid.JUB; j += longitudesDescending ? -1 : 1)
                                {
                                    firstGridData.Values[i, j, 0] = netcdfReader.GetNextValue();

                                    if (firstGridData.Values[i, j, 0].Equals(missingValue))
                                        firstGridData.Mapping[i, j, 0] = false;
                                    else
                                        firstGridData.Mapping[i, j, 0] = true;
                                }
                            }

                            // The writer is created from the first grid and its mapping, so the
                            // mapping of later parameters and files is not written separately.
                            writer = StartGridBasedHDFFile(outputFile, firstGridData);

                            // The units text is split on spaces, and token 2 must be a date in
                            // year-month-day form. With "hours since Y-M-D", for example, the time
                            // value 36 becomes the reference date plus 36 hours.
                            string[] timeUnits =
                                ((string) netcdfReader.GetAttribute("time_counter", "units")).Split(new[] {' '},
                                    StringSplitOptions.RemoveEmptyEntries);
                            string[] dateValues = timeUnits[2].Split(new[] {'-'}, StringSplitOptions.RemoveEmptyEntries);
                            DateTime dateRef = new DateTime(Convert.ToInt32(dateValues[0]),
                                Convert.ToInt32(dateValues[1]),
                                Convert.ToInt32(dateValues[2]));

                            // Only hours, days and seconds are accepted. Any other first token
                            // throws, and the message ends up in errorCode.
                            if (timeUnits[0] == "hours")
                                foreach (double value in timeValues)
                                {
                                    double localTime = value;
                                    dates.Add(dateRef.AddHours(localTime));
                                }
                            else if (timeUnits[0] == "days")
                                foreach (double value in timeValues)
                                {
                                    double localTime = value;
                                    dates.Add(dateRef.AddDays(localTime));
                                }
                            else if (timeUnits[0] == "seconds")
                                foreach (double value in timeValues)
                                {
                                    double localTime = value;
                                    dates.Add(dateRef.AddSeconds(localTime));
                                }
                            else
                                throw new Exception("Invalid Time Units");
                        }
                        else
                        {
                            // Only the dimensions are compared. Two grids with the same IUB and
                            // JUB but different coordinates pass this check.
                            if (grid2.IUB != grid.IUB || grid2.JUB != grid.JUB)
                                throw new Exception("Inconsistent Model Grids");

                            // The time values must match in count and, one by one, to within
                            // 1e-10. Later files are then written against the first file's dates.
                            if (localTimeValues.Count != timeValues.Count)
                                throw new Exception("Inconsistent Number of Time Values");

                            for (int i = 0; i < localTimeValues.Count; i++)
                            {
                                if ((Math.Abs(localTimeValues[i] - timeValues[i])) > 0.0000000001)
                                    throw new Exception("Inconsistent Time Values");
                            }
                        }

                        // A file whose mapping key matches none of its variable names writes
                        // nothing and raises no error. Its progress steps are then never counted.
                        IList<string> variablesInFile = netcdfReader.GetVariableNames();
                        Boolean is2D = false;

                        foreach (string variableName in variablesInFile)
                            if (parameterAndFile.Key == variableName)
                            {
                                netcdfReader.SelectArrayIterator(variableName);

                                string parameterName = parameterAndFile.Key;
                                // Known keys are renamed to parameter names that ParameterManager
                                // can look up. Any other key is looked up under its own name. Only
                                // "ssh" is written as a 2D grid, and every other variable goes out
                                // as a single-layer 3D grid.
                                if (parameterAndFile.Key == "u")
                                {
                                    parameterName = "velocity U";
                                    is2D = false;
                                }
                                else if (parameterAndFile.Key == "v")
                                {
                                    parameterName = "velocity V";
                                    is2D = false;
                                }
                                else if (parameterAndFile.Key == "ssh")
                                {
                                    parameterName = "water level";
                                    is2D = true;
                                }

                                // The packed values are decoded as raw * scale_factor +
                                // add_offset. Kelvin units are then shifted to Celsius. For
                                // example, raw 1000 with scale 0.01, offset 280 and units "K"
                                // gives 10 + 280 - 273.15 = 16.85.
                                double addOffset = (double) netcdfReader.GetAttribute(variableName, "add_offset");
                                double scaleFactor = (double) netcdfReader.GetAttribute(variableName, "scale_factor");
                                string units = (string) netcdfReader.GetAttribute(variableName, "units");
                                double missingValue = (double) netcdfReader.GetAttribute(variableName, "_FillValue");
                                double unitOffset = units == "K" ? (-273.15) : 0;

                                int localCounter = 0;

                                int gridCounter = 1;
                                // Computed from the first file's instant count. With 2 files and
                                // 10 instants the total is 20, so after 5 written steps the next
                                // report is 25.
                                totalCounter = fileParameterMapping.Count*dates.Count;

                                foreach (DateTime date in dates)
                                {
                                    // The progress is reported before the step is written. The
                                    // percentage therefore counts only the steps already
                                    // completed, and the label is the instant's date.
                                    progress.Report(
                                        new Tuple<int, string>(
                                            Convert.ToInt32(
                                                (completedFiles/(totalCounter))*
                                                100d),
                                            date.ToString("yy-MM-dd")));

                                    if (is2D)
                                    {
                                        GridData gridData = new GridData(grid);
                                        // Fill cells are replaced by -9.9e+15 and the same number
                                        // is stored as FillValue. That keeps values and FillValue
                                        // in step for the writer.
                                        gridData.FillValue = -9.9e+15;
                                        gridData.Instant = date;

                                        // Returning here still runs the finally block, which
                                        // closes the writer. errorCode stays empty, so a cancelled
                                        // run looks like one that finished.
                                        if (cts.IsCancellationRequested)
                                            return;

                                        for (int i = latitudesDescending ? gridData.Grid.IUB - 1 : 0; i >= 0 && i < gridData.Grid.IUB; i += latitudesDescending ? -1 : 1)
                                        {
                                            for (int j = longitudesDescending ? gridData.Grid.JUB - 1 : 0; j >= 0 && j < gridData.Grid.JUB; j += longitudesDescending ? -1 : 1)
                                            {
                                                gridData.Values[i, j] = netcdfReader.GetNextValue();

                                                // The fill check runs on the raw value, before
                                                // scaling, as for the mapping. A scaled fill value
                                                // would no longer match _FillValue.
                                                if (gridData.Values[i, j].Equals(missingValue))
                                                    gridData.Values[i, j] = -9.9e+15;
                                                else
                                                    gridData.Values[i, j] = gridData.Values[i, j]*scaleFactor +
                                                                            addOffset + unitOffset;
                                                localCounter++;
                                            }
                                        }

                                        // gridCounter starts at 1 for each matched variable and
                                        // rises once per instant, so it numbers the time steps
                                        // within one parameter.
                                        AddGridDataToGridBaseHDFFile(writer, gridData,
                                            ParameterManager.Instance.GetByName(parameterName),
                                            gridCounter);
                                    }
                                    else
                                    {
                                        // This is the same read and decode as the 2D branch,
                                        // written into layer 0 of a one-layer 3D grid.
                                        GridData3D gridData = new GridData3D(grid, 1);
                                        gridData.FillValue = -9.9e+15;
                                        gridData.Instant = date;

                                        if (cts.IsCancellationRequested)
                                            return;

                                        for (int i = latitudesDescending ? gridData.Grid.IUB - 1 : 0; i >= 0 && i < gridData.Grid.IUB; i += latitudesDescending ? -1 : 1)
                                        {
                                            for (int j = longitudesDescending ? gridData.Grid.JUB - 1 : 0; j >= 0 && j < gridData.Grid.JUB; j += longitudesDescending ? -1 : 1)
                                            {
                                                gridData.Values[i, j, 0] = netcdfReader.GetNextValue();

                                                if (gridData.Values[i, j, 0].Equals(missingValue))
                                                    gridData.Values[i, j, 0] = -9.9e+15;
                                                else
                                                    gridData.Values[i, j, 0] = gridData.Values[i, j, 0]*scaleFactor +
                                                                               addOffset + unitOffset;
                                                localCounter++;
                                            }
                                        }

                                        AddGridData3DToGridBaseHDFFile(writer, gridData,
                                            ParameterManager.Instance.GetByName(parameterName),
                                            gridCounter);
                                    }

                                    gridCounter++;
                                    // Counts written time steps, not files, to match the per-step
                                    // totalCounter.
                                    completedFiles++;
                                }
                            }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message is kept, and the exception type and stack are dropped. A
                // half-written output file is still closed by the finally block below.
                errorCode = e.Message;
            }
            finally
            {
                // The writer stays null if the first file fails before StartGridBasedHDFFile. Then
                // there is nothing to close.
                if (writer != null)
                    CloseWriter(writer);
            }
        }

        /// <summary>
        /// Converts one file on a curvilinear grid of fixed size 138 by 171. The grid is built from
        /// flat lon/lat vectors, and every requested variable is written for each instant.
        /// Exceptions go to the caller, but the writer is closed in the finally block.
        /// </summary>
        public static void ConvertMeteoGalizaToHDF5(string inputFile, string outputFile,
            IDictionary<string, Parameter> variablesToProcess,
            IProgress<Tuple<int, string>> progressIndicator,
            System.Threading.CancellationToken cancellationToken)
        {
            IList<DateTime> dates = new List<DateTime>();

            using (NetCDFReader netcdfReader = new NetCDFReader(inputFile))
            {
                IList<double> longitudes = netcdfReader.GetVariableVector("lon");
                IList<double> latitudes = netcdfReader.GetVariableVector("lat");

                // These dimensions are fixed in code rather than read from the file. The lon and
                // lat vectors must hold at least iDim*jDim entries, filled row by row.
                int iDim = 138;
                int jDim = 171;

                double[,] longs = new double[iDim,jDim];
                double[,] lats = new double[iDim,jDim];
                int counter = 0;

                // The flat vectors are unpacked in row-major order. Entry counter = i*jDim + j
                // goes to cell (i, j), so entry 171 lands at (1, 0).
                for (int i = 0; i < iDim; i++)
                    for (int j = 0; j < jDim; j++)
                    {
                        longs[i, j] = longitudes[counter];
                        lats[i, j] = latitudes[counter];
                        counter++;
                    }

                Grid grid = Grid.BuildVariableGrid(longs, lats);
                
                IList<double> timeValues = netcdfReader.GetVariableVector("time");

                GridData firstGridData = new GridData(grid);

                // The writer is opened before the time units are parsed, so the try/finally that
                // follows closes it even if parsing fails.
                HDFWriter writer = StartGridBasedHDFFile(outputFile, firstGridData);
                try
                {

                // The units here must carry a time token as well. Token 2 is split on '-' into
                // year, month and day, and token 3 on ':' into hour, minute and second. Time
                // values are always taken as seconds from that instant.
                string[] timeUnits =
                    ((string) netcdfReader.GetAttribute("time", "units")).Split(new[] {' '},
                        StringSplitOptions.RemoveEmptyEntries);
                string[] dateValues = timeUnits[2].Split(new[] {'-'}, StringSplitOptions.RemoveEmptyEntries);
                string[] timeValuesStr = timeUnits[3].Split(new[] {':'}, StringSplitOptions.RemoveEmptyEntries);
                DateTime dateRef = new DateTime(Convert.ToInt32(dateValues[0]),
                    Convert.ToInt32(dateValues[1]),
                    Convert.ToInt32(dateValues[2]),
                    Convert.ToInt32(timeValuesStr[0]),
                    Convert.ToInt32(timeValuesStr[1]),
                    Convert.ToInt32(timeValuesStr[2]));

                foreach (double value in timeValues)
                {
                    double localTime = value;
                    dates.Add(dateRef.AddSeconds(localTime));
                }

                // Each variable gets its own iterator and its own run of instants. The values are
                // read in order, one full grid per instant, so the variable must hold exactly that
                // layout.
                foreach (string currentVariable in variablesToProcess.Keys)
                {
                    netcdfReader.SelectArrayIterator(currentVariable);

                    // Only variables named "temp" or "sst" are shifted by -273.15. Every other
                    // variable is written as read, with no fill-value handling.
                    double unitOffset = currentVariable == "temp" || currentVariable == "sst" ? (-273.15) : 0;

                    int localCounter = 0;

                    int gridCounter = 1;
                    foreach (DateTime date in dates)
                    {
                        GridData gridData = new GridData(grid);
                        gridData.Instant = date;

                        // Cancellation is checked once per instant. Returning leaves the instants
                        // written so far in the file, and the finally block closes it.
                        if (cancellationToken.IsCancellationRequested)
                            return;

                        for (int i = 0; i < gridData.Grid.IUB; i++)
                        {
                            for (int j = 0; j < gridData.Grid.JUB; j++)
                            {
                                gridData.Values[i, j] = netcdfReader.GetNextValue() + unitOffset;

                                localCounter++;
                            }
                        }

                        AddGridDataToGridBaseHDFFile(writer, gridData, variablesToProcess[currentVariable],
                            gridCounter);
                        gridCounter++;
                    }
                }
                }
                finally
                {
                    CloseWriter(writer);
                }
            }
        }

        /// <summary>
        /// Like the converter above, but the grid size comes from the caller as imax by jmax. Land
        /// cells come from a "mask" variable, and a bathymetry grid is also written beside the
        /// output file. The mask sets which cells are mapped for the writer and for the bathymetry.
        /// </summary>
        public static void ConvertMohidThreddsToHdf5(string inputFile, string outputFile,
            IDictionary<string, Parameter> variablesToProcess, int imax, int jmax,
            IProgress<Tuple<int, string>> progressIndicator, System.Threading.CancellationToken cancellationToken)
        {
            IList<DateTime> dates = new List<DateTime>();

            using (NetCDFReader netcdfReader = new NetCDFReader(inputFile))
            {
                IList<double> longitudes = netcdfReader.GetVariableVector("lon");
                IList<double> latitudes = netcdfReader.GetVariableVector("lat");

                // imax*jmax must not exceed the length of the lon and lat vectors, or the indexing
                // below throws.
                double[,] longs = new double[imax, jmax];
                double[,] lats = new double[imax, jmax];
                int counter = 0;

                for (int i = 0; i < imax; i++)
                    for (int j = 0; j < jmax; j++)
                    {
                        longs[i, j] = longitudes[counter];
                        lats[i, j] = latitudes[counter];
                        counter++;
                    }

                Grid grid = Grid.BuildVariableGrid(longs, lats);

                // Mask values above 0.5 count as water, set to 1 and mapped. Anything else becomes
                // -99 and unmapped. A mask value of 0.4, for example, is treated as land.
                netcdfReader.SelectArrayIterator("mask");

                GridData gridData = new GridData(grid);
                counter = 0;

                for (int i = 0; i < gridData.Grid.IUB; i++)
                {
                    for (int j = 0; j < gridData.Grid.JUB; j++)
                    {
                        if (netcdfReader.GetNextValue() > 0.5)
                        {
                            gridData.Values[i, j] = 1;
                            gridData.Mapping[i, j] = true;
                        }
                        else
                        {
                            gridData.Values[i, j] = -99;
                            gridData.Mapping[i, j] = false;
                        }
                        counter++;
                    }
                }

                netcdfReader.SelectArrayIterator("bathymetry");

                // The bathymetry is copied from the mask grid, so it starts with the mask's values
                // and then has its values replaced cell by cell below.
                GridData bathymetry = GridDataFactory.CopyGridData(gridData);

                counter = 0;

                for (int i = 0; i < gridData.Grid.IUB; i++)
                {
                    for (int j = 0; j < gridData.Grid.JUB; j++)
                    {
                        // The value is read for every cell, land included. Skipping the read on
                        // land cells would shift every later value onto the wrong cell.
                        double hValue = netcdfReader.GetNextValue();
                        if (gridData.Mapping[i, j])
                        {
                            bathymetry.Values[i, j] = hValue;
                        }
                        else
                        {
                            bathymetry.Values[i, j] = -99;
                        }
                        counter++;
                    }
                }

                // The bathymetry grid file sits next to the output, with ".hdf5" swapped for
                // ".dat".
                string gridFileName = outputFile.Replace(".hdf5", ".dat");

                // An existing grid file is left untouched. Repeated conversions into the same
                // folder keep the first bathymetry written.
                if(!File.Exists(gridFileName))
                    bathymetry.SaveAs(gridFileName);

                // The writer gets both the mask grid and the bathymetry, and is closed in the
                // finally block.
                HDFWriter writer = StartGridBasedHDFFile(outputFile, gridData, bathymetry);
                try
                {

                IList<double> timeValues = netcdfReader.GetVariableVector("time");

                string[] timeUnits =
                    ((string) netcdfReader.GetAttribute("time", "units")).Split(new[] {' '},
                        StringSplitOptions.RemoveEmptyEntries);
                // The time units are parsed as in the converter above: a date token and a time
                // token, with values counted in seconds.
                string[] dateValues = timeUnits[2].Split(new[] {'-'}, StringSplitOptions.RemoveEmptyEntries);
                string[] timeValuesStr = timeUnits[3].Split(new[] {':'}, StringSplitOptions.RemoveEmptyEntries);
                DateTime dateRef = new DateTime(Convert.ToInt32(dateValues[0]),
                    Convert.ToInt32(dateValues[1]),
                    Convert.ToInt32(dateValues[2]),
                    Convert.ToInt32(timeValuesStr[0]),
                    Convert.ToInt32(timeValuesStr[1]),
                    Convert.ToInt32(timeValuesStr[2]));

                foreach (double value in timeValues)
                {
                    double localTime = value;
                    dates.Add(dateRef.AddSeconds(localTime));
                }

                foreach (string currentVariable in variablesToProcess.Keys)
                {
                    netcdfReader.SelectArrayIterator(currentVariable);

                    double unitOffset = currentVariable == "temp" || currentVariable == "sst" ? (-273.15) : 0;

                    int localCounter = 0;

                    int gridCounter = 1;
                    foreach (DateTime date in dates)
                    {
                        GridData gridData2 = new GridData(grid);
                        gridData2.Instant = date;

                        if (cancellationToken.IsCancellationRequested)
                            return;

                        for (int i = 0; i < gridData2.Grid.IUB; i++)
                        {
                            for (int j = 0; j < gridData2.Grid.JUB; j++)
                            {
                                gridData2.Values[i, j] = netcdfReader.GetNextValue() + unitOffset;

                                // Any value below -99 is taken as missing. It is set to -99 and
                                // unmapped, so a value such as -1e20 becomes -99 while -50 is
                                // kept. The check runs after the Kelvin shift, so it applies to
                                // the shifted value.
                                if (gridData2.Values[i, j] < (-99))
                                {
                                    gridData2.Values[i, j] = -99;
                                    gridData2.Mapping[i, j] = false;
                                }

                                localCounter++;
                            }
                        }

                        AddGridDataToGridBaseHDFFile(writer, gridData2, variablesToProcess[currentVariable],
                            gridCounter);
                        gridCounter++;
                    }
                }
                }
                finally
                {
                    CloseWriter(writer);
                }
            }
        }

        /// <summary>
        /// Converts one file on a fixed 243 by 197 grid whose coordinates may contain NaN. Cell
        /// corners are derived from the centre coordinates, and the grid is built from those
        /// corners before the variables are written.
        /// </summary>
        public static void ConvertFalmouthDataToHDF5(string inputFile, string outputFile,
            IDictionary<string, Parameter> variablesToProcess,
            IProgress<Tuple<int, string>> progressIndicator,
            System.Threading.CancellationToken cancellationToken)
        {
            IList<DateTime> dates = new List<DateTime>();

            using (NetCDFReader netcdfReader = new NetCDFReader(inputFile))
            {
                IList<double> longitudes = netcdfReader.GetVariableVector("lon");
                IList<double> latitudes = netcdfReader.GetVariableVector("lat");

                // The dimensions are fixed in code, and the lon and lat vectors are unpacked row
                // by row as in the converters above.
                int iDim = 243;
                int jDim = 197;

                double[,] longs = new double[iDim, jDim];
                double[,] lats = new double[iDim, jDim];
                double[,] connlongs = new double[iDim+1,jDim+1];
                double[,] connlats = new double[iDim+1,jDim+1];
                int counter = 0;

                for (int i = 0; i < iDim; i++)
                    for (int j = 0; j < jDim; j++)
                    {
                        // NaN coordinates become -9e+15 so that the corner averaging below can
                        // skip them with a plain comparison.
                        longs[i, j] = Double.IsNaN(longitudes[counter]) ? -9e+15 : longitudes[counter];
                        lats[i, j] = Double.IsNaN(latitudes[counter])? -9e+15 : latitudes[counter];
                        counter++;
                    }

                // There is one more corner than there are centres in each direction. Corner (i, j)
                // averages the valid centres among (i-1..i, j-1..j). An interior corner (5, 7)
                // therefore averages centres (4,6), (4,7), (5,6) and (5,7), while edge corners use
                // two centres and outer corners use one.
                for (int i = 0; i <= iDim; i++)
                    for (int j = 0; j <= jDim; j++)
                    {
                        double longitudeSum = 0;
                        double latitudeSum = 0;
                        int longitudeCount = 0;
                        int latitudeCount = 0;

                        for (int iIter = -1; iIter <= 0; iIter++)
                            for (int jIter = -1; jIter <= 0; jIter++)
                            {
                                // Only cells inside the centre array count. Corner (0,0)
                                // therefore has centre (0,0) as its only neighbour.
                                if (i + iIter >= 0 && j + jIter >= 0 && i + iIter < iDim && j + jIter < jDim)
                                {
                                    // The -4.5e+15 threshold sits halfway to the -9e+15 marker. It
                                    // rejects the marker and accepts any real coordinate.
                                    if (longs[i+iIter,j+jIter] > -4.5e+15)
                                    {
                                        longitudeSum += longs[i + iIter, j + jIter];
                                        longitudeCount++;
                                    }
                                    if (lats[i + iIter, j + jIter] > -4.5e+15)
                                    {
                                        latitudeSum += lats[i + iIter, j + jIter];
                                        latitudeCount++;
                                    }
                                }
                            }

                        // A corner whose neighbours are all invalid keeps the -9e+15 marker
                        // instead of an average.
                        connlongs[i, j] = longitudeCount > 0 ? (longitudeSum/longitudeCount) : -9e+15;
                        connlats[i, j] = latitudeCount > 0 ? (latitudeSum/latitudeCount) : -9e+15;
                        counter++;
                    }

                // The grid is built from the corner arrays, so the centres themselves are not
                // passed on.
                Grid grid = Grid.BuildVariableGridFromConnections(connlongs, connlats, 4);
                // The grid is saved under a fixed name in the temp folder before the HDF5 file is
                // started.
                grid.FileName = Path.Combine(Path.GetTempPath(), "TestGrid.grd");
                grid.Save();

                IList<double> timeValues = netcdfReader.GetVariableVector("time");

                GridData firstGridData = new GridData(grid);

                HDFWriter writer = StartGridBasedHDFFile(outputFile, firstGridData);
                try
                {

                string[] timeUnits =
                    ((string)netcdfReader.GetAttribute("time", "units")).Split(new[] { ' ' },
                        StringSplitOptions.RemoveEmptyEntries);
                string[] dateValues = timeUnits[2].Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                string[] timeValuesStr = timeUnits[3].Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                // The reference instant is set in code, and every time value is added to it as
                // hours. The parsed units tokens are not used to build it.
                DateTime dateRef = new DateTime(2013,1, 1, 0, 0, 0);

                foreach (double value in timeValues)
                {
                    double localTime = value;
                    dates.Add(dateRef.AddHours(localTime));
                }

                foreach (string currentVariable in variablesToProcess.Keys)
                {
                    netcdfReader.SelectArrayIterator(currentVariable);

                    double unitOffset = currentVariable == "temp" || currentVariable == "sst" ? (-273.15) : 0;

                    int localCounter = 0;

                    int gridCounter = 1;
                    foreach (DateTime date in dates)
                    {
                        GridData gridData = new GridData(grid);
                        gridData.Instant = date;

                        if (cancellationToken.IsCancellationRequested)
                            return;

                        for (int i = 0; i < gridData.Grid.IUB; i++)
                        {
                            for (int j = 0; j < gridData.Grid.JUB; j++)
                            {
                                // The unit offset is added before the NaN check. NaN plus any
                                // offset stays NaN, so missing cells still become -99.
                                double value = netcdfReader.GetNextValue() + unitOffset;

                                gridData.Values[i, j] = Double.IsNaN(value) ? -99 : value;

                                localCounter++;
                            }
                        }

                        AddGridDataToGridBaseHDFFile(writer, gridData, variablesToProcess[currentVariable],
                            gridCounter);
                        gridCounter++;
                    }
                }
                }
                finally
                {
                    CloseWriter(writer);
                }
            }
        }

        /// <summary>
        /// Returns true only when the file's start instant is at or before startDate, its final
        /// instant is at or after endDate, and it holds a parameter with exactly this name. For
        /// example, a file spanning instants 1 to 10 gives true for 2 to 5 and false for 0 to 5.
        /// </summary>
        public static bool ValidateHdfStartDateEndDateParameter(string filename, DateTime startDate, DateTime endDate, String parameterName)
        {
            bool fileIsInvalid = false;

            // The file is opened on its "/Results" group and disposed when the check ends.
            using (GridBasedHDFFile hdf = LoadGridBasedHDFFile(filename, "/Results", true))
            {
                if (hdf.StartInstant <= startDate &&
                    hdf.FinalInstant >= endDate &&
                    hdf.ParameterInFile.Any(x => x.Name == parameterName))
                    fileIsInvalid = true;
                else
                {
                
                    // Only the failed case is logged, at debug level, with the requested span,
                    // parameter and file name.
                    ILog logger = LogManager.GetLogger(typeof (HDFFileHandler));
                    logger.Debug("HDF File Handler: Validate HDF Dates and Parameters - The file don't contain values for:\n\tStart Date: "+startDate.ToString("yyyy-MM-dd HH:mm:ss")+"\n\tEnd Date:"+endDate.ToString("yyyy-MM-dd HH:mm:ss")+"\n\tParameter name: "+parameterName+"\n\tFilename: "+filename);
                }

            }

            // The flag is true when the file covers the request and false otherwise. Exceptions
            // from loading the file go to the caller.
            return fileIsInvalid;
        }
    }
}
