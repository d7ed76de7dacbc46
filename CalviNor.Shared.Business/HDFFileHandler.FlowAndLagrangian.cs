/*
 * Turns MOHID HDF5 results into derived products: time series of flow across line sections given
 * as named geometries, per-cell 3D volumes, and grid fields built from Lagrangian particle
 * outputs. CalculateFlowThroughSection combines a runoff grid result with a drainage-network
 * result for each section and writes one series file per line. InterpolateLagrangianToNewGrid
 * first refines a water-properties file onto a new grid. Then, for each particle instant, it maps
 * particles to cells, gets cell volumes from GetCellVolume and aggregates particle values per cell
 * and layer with one of the private compute helpers before writing the fields to a new HDF file.
 * ExtractParticlesAlongGridAxis uses a similar column-and-layer test to project particles onto a
 * vertical cut.
 */
using CalviNor.Shared.Domain;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using CalviNor.Shared.Business.Views;
using DotSpatial.Projections;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;

namespace CalviNor.Shared.Business
{
    /// <summary>
    /// Support methods for handling mohid results
    /// </summary>
    public static partial class HDFFileHandler
    {
        /// <summary>
        /// Calculates flow thorugh sections.
        /// </summary>
        /// <param name="hdfFileNameRunoff">The HDF file name runoff.</param>
        /// <param name="hdfFileNameDrainageNetwork">The HDF file name drainage network.</param>
        /// <param name="ngc">The NGC.</param>
        /// <param name="outputFolder">The output folder.</param>
        /// <param name="progress">The progress.</param>
        public static void CalculateFlowThroughSection(string hdfFileNameRunoff, string hdfFileNameDrainageNetwork, NamedGeometryCollection ngc, string outputFolder, IProgress<Tuple<int, string>> progress)
        {
            // Each named geometry is handled on its own, and every geometry counts towards
            // progress, including those that are skipped. With 4 geometries the reports are 25,
            // 50, 75 and 100.
            for (int j = 0; j < ngc.NamedGeometries.Count; j++)
            {
                progress.Report(new Tuple<int, string>(Convert.ToInt32(Convert.ToDouble(j + 1) / Convert.ToDouble(ngc.NamedGeometries.Count) * 100.0), "Computing Section Flow"));

                // Only line strings produce an output file; points or polygons in the collection
                // are passed over without a message.
                if (ngc.NamedGeometries[j].Geometry is ILineString)
                {
                    var cut = ngc.NamedGeometries[j].Geometry as ILineString;
                    // The file name embeds the geometry name, so two geometries with the same name
                    // target the same path.
                    var outputFile = Path.Combine(outputFolder, "Integrated_Flow_" + ngc.NamedGeometries[j].Name + ".srm");

                    var sectionFlowTimeSeriesRunoff = new TimeSeries();
                    // orientation stays +1 when no runoff file is given. It only matters when
                    // runoff and drainage are summed further down.
                    var orientation = 1.0;

                    if (!string.IsNullOrEmpty(hdfFileNameRunoff))
                    {
                        //Load flows
                        GridBasedHDFFile gridRes;
                        // The grid file is opened with lat/lon loading and disposed as soon as the
                        // section flow has been extracted from the "flow X" and "flow Y"
                        // parameters.
                        using (gridRes = LoadGridBasedHDFFile(hdfFileNameRunoff, "/Results", true))
                        {
                            sectionFlowTimeSeriesRunoff = HDFFileHandler.GetFlowThroughSection(gridRes, ParameterManager.Instance.GetByName("flow X"), ParameterManager.Instance.GetByName("flow Y"), cut);
                        }

                        // The loop keeps a running mean of the runoff section flow, so after the
                        // last value media equals sum / count.
                        double sum = 0;
                        double media = 0;
                        int count = 0;

                        foreach (TimeSeriesValue tmsV in sectionFlowTimeSeriesRunoff.Values)
                        {
                            count++;
                            sum += tmsV.Value;
                            media = sum / count;
                        }

                        // The sign is chosen so the runoff series, multiplied by it, has a
                        // positive mean. A mean of -3 gives -1, and a runoff value of -5 then
                        // contributes +5. A mean of exactly 0, which includes an empty series,
                        // gives -1.
                        orientation = media > 0 ? 1 : -1;
                    }

                    TimeSeries drainageFlowTS = new TimeSeries();
                    if (!string.IsNullOrEmpty(hdfFileNameDrainageNetwork))
                    {
                        // The network file is disposed in the finally block, so it is closed even
                        // when extracting the series throws.
                        NetworkBasedHDFFile outputHDFFile = LoadNetworkBasedHDFFile(hdfFileNameDrainageNetwork, "/Results", true);
                        try
                        {
                            // Drainage flow is sampled only at the centroid of the section line,
                            // using the "channel flow" parameter.
                            IPoint centroid = cut.Centroid;

                            drainageFlowTS = DrainageNetworkHandler.GetTimeSeriesFromHDFFile(outputHDFFile, ParameterManager.Instance.GetByName("channel flow"), centroid);
                        }
                        finally
                        {
                            if (outputHDFFile != null)
                                outputHDFFile.Dispose();
                        }
                    }

                    var sectionFlowTimeSeries = new TimeSeries();

                    // There are three cases. With both series present, the two are summed on the
                    // runoff instants. With only drainage, the drainage series is used as is.
                    // Otherwise the runoff series is used, which is empty when no runoff file was
                    // given.
                    if (drainageFlowTS.Values.Count > 0)
                    {
                        if (sectionFlowTimeSeriesRunoff.Values.Count > 0) //Runnoff + drainage
                        {
                            // The combined series carries the drainage series' monitoring station.
                            sectionFlowTimeSeries = new TimeSeries(drainageFlowTS.MonitoringStation); //Monitoring station for statistics purpose

                            foreach (TimeSeriesValue current in sectionFlowTimeSeriesRunoff.Values)
                            {
                                // Drainage is interpolated at each runoff instant, and instants
                                // where interpolation returns null are dropped, so the result can
                                // be shorter than the runoff series. Example: drainage 2.0 plus
                                // runoff -5.0 with orientation -1 gives 7.0.
                                var drainageValues = TimeSeriesHandler.InterpolateInTime(current.Instant, drainageFlowTS);
                                if (drainageValues != null)
                                {
                                    double total = drainageValues.Value + current.Value * orientation;
                                    sectionFlowTimeSeries.AddSeriesValue(new TimeSeriesValue(current.Instant, total));
                                }
                            }

                        }
                        else //drainage
                        {
                            sectionFlowTimeSeries = drainageFlowTS;
                        }
                    }
                    else //runoff
                    {
                        sectionFlowTimeSeries = sectionFlowTimeSeriesRunoff;
                    }

                    // The parameter handed to the writer is looked up by the geometry's name, and
                    // the line's centroid is written as the series location.
                    MOHIDTimeSeriesReader.WriteTimeSeries(ngc.NamedGeometries[j].Name, cut.Centroid, ParameterManager.Instance.GetByName(ngc.NamedGeometries[j].Name), null, sectionFlowTimeSeries.Values, outputFile);
                }
            }

            // Reported once after the loop, even when the collection holds no geometries.
            progress.Report(new Tuple<int, string>(100, "Finished"));
        }

        /// <summary>
        /// Gets the cell volume at specific instant.
        /// </summary>
        /// <param name="hdfFileName">Name of the HDF file.</param>
        /// <param name="instant">The instant.</param>
        /// <param name="loadLatLon">if set to true [load lat lon].</param>
        /// <returns></returns>
        public static GridData3D GetCellVolume(string hdfFileName, DateTime instant, bool loadLatLon)
        {
            GridData3D cellsVolume;
            // The file is opened only for this call and disposed before the computed volumes are
            // returned.
            using (var gridResults = LoadGridBasedHDFFile(hdfFileName, "/Results", loadLatLon))
            {
                // The bathymetry mapping decides which columns get an area and volumes; cells
                // outside it keep the factory's initial values.
                GridData bathymetry = gridResults.GetGridData("/Grid/Bathymetry", "WaterPoints3D");

                List<DateTime> instants = gridResults.Instants.ToList();

                // Instants are matched to the minute, so seconds are ignored and the first match
                // wins. If nothing matches, FindIndex returns -1.
                var instantIndex = instants.FindIndex(x =>
                {
                    return x.Date == instant.Date &&
                        x.Hour == instant.Hour &&
                        x.Minute == instant.Minute;
                });

                // Vertical Z datasets are numbered from 1 with five digits. Index 0 gives
                // "Vertical_00001" and index 11 gives "Vertical_00012", while an index of -1 gives
                // "Vertical_00000".
                string pathToZ = "/Grid/VerticalZ/Vertical_" + (instantIndex + 1).ToString("00000");
                GridData3D verticalZ = gridResults.GetGridData3D(pathToZ,
                    "WaterPoints3D");

                // Despite its name, base3DMatrix is 2D. It holds the horizontal area of each cell,
                // which is reused for every layer of that column.
                GridData base3DMatrix = GridDataFactory.CreateBaseMatrix(bathymetry, 0, -99d);
                cellsVolume = GridDataFactory.CreateBaseMatrix3D(bathymetry, 0, -99d, gridResults.NumberOfLayers);

                // Without lat/lon loading, transformation stays null and areas are computed in the
                // grid's own coordinate units.
                CoordinateTransformation transformation = null;
                if (loadLatLon)
                {
                    //Compute UTM zone
                    int middleI = (gridResults.Grid.IUB + gridResults.Grid.ILB) / 2;

                    // The zone comes from the longitude halfway along the middle row: the mean of
                    // ConnectionX at that row's JLB and JUB columns.
                    double longitude = (gridResults.Grid.ConnectionX[middleI, gridResults.Grid.JLB] + gridResults.Grid.ConnectionX[middleI, gridResults.Grid.JUB]) / 2;

                    double zone = (180 + longitude) / 6;
                    int zoneI = Convert.ToInt32(zone);
                    // Convert.ToInt32 rounds to nearest, and this step bumps the value up when
                    // rounding went down, so the result is the ceiling of zone. Longitude -9.5
                    // gives 28.42, which rounds to 28 and becomes 29. Longitude -8.5 gives 28.58,
                    // which stays 29. Longitude -12 gives exactly 28.
                    if (zone > zoneI)
                    {
                        zoneI = zoneI + 1;
                    }

                    string northOrSouth;
                    // The hemisphere follows the sign of OriginY, and an origin of exactly 0 is
                    // treated as south.
                    if (gridResults.Grid.OriginY > 0)
                    {
                        northOrSouth = "N";
                    }
                    else
                    {
                        northOrSouth = "S";
                    }

                    // Builds a name such as "WGS1984UTMZone29N", which is resolved against
                    // DotSpatial's UtmWgs1984 projections.
                    string UTMzone = "WGS1984UTMZone" + zoneI.ToString() + northOrSouth;

                    transformation = new CoordinateTransformation();
                    transformation.Source = KnownCoordinateSystems.Geographic.World.WGS1984;
                    transformation.Target = KnownCoordinateSystems.Projected.UtmWgs1984.GetProjection(UTMzone);
                }

                //Transforming 
                for (int i = 0; i < gridResults.Grid.IUB; i++)
                {
                    // Cells run from 0 to IUB-1 and from 0 to JUB-1. Corners read i+1 and j+1, so
                    // the connection arrays need one more row and one more column than the cell
                    // grid.
                    for (int j = 0; j < gridResults.Grid.JUB; j++)
                    {
                        if (bathymetry.Mapping[i, j])
                        {
                            Coordinate corner1 = new Coordinate(gridResults.Grid.ConnectionX[i, j], gridResults.Grid.ConnectionY[i, j]);
                            Coordinate corner2 = new Coordinate(gridResults.Grid.ConnectionX[i, j + 1], gridResults.Grid.ConnectionY[i, j + 1]);
                            Coordinate corner3 = new Coordinate(gridResults.Grid.ConnectionX[i + 1, j], gridResults.Grid.ConnectionY[i + 1, j]);
                            Coordinate corner4 = new Coordinate(gridResults.Grid.ConnectionX[i + 1, j + 1], gridResults.Grid.ConnectionY[i + 1, j + 1]);

                            IList<Coordinate> vertices;
                            if (transformation != null)
                            {
                                // Corners go in the order 1, 2, 4, 3 so the ring walks around the
                                // cell rather than across its diagonal. Repeating corner 1 closes
                                // the ring, as NetTopologySuite polygon shells require.
                                vertices = new List<Coordinate>() {
                                                GeometryTransform.TransformCoordinate(corner1, transformation.Source, transformation.Target),
                                                GeometryTransform.TransformCoordinate(corner2, transformation.Source, transformation.Target),
                                                GeometryTransform.TransformCoordinate(corner4, transformation.Source, transformation.Target),
                                                GeometryTransform.TransformCoordinate(corner3, transformation.Source, transformation.Target),
                                                GeometryTransform.TransformCoordinate(corner1, transformation.Source, transformation.Target)};
                            }
                            else
                            {
                                vertices = new List<Coordinate>() { corner1, corner2, corner4, corner3, corner1 };
                            }

                            IPolygon centerCell = GeometryFactory.Default.CreatePolygon(vertices.ToArray());

                            // With the UTM transformation the area is in square metres; otherwise
                            // it is in the grid's own units squared.
                            base3DMatrix.Values[i, j] = centerCell.Area;

                            for (int k = 0; k < gridResults.NumberOfLayers; k++)
                            {
                                // Layer thickness is Z at face k minus Z at face k+1, so verticalZ
                                // needs one face more than the number of layers in each column.
                                // Example: area 100 with faces at -2 and -5 gives a volume of 300.
                                if (verticalZ.Mapping[i, j, k])
                                    cellsVolume.Values[i, j, k] = base3DMatrix.Values[i, j] * (verticalZ.Values[i, j, k] - verticalZ.Values[i, j, k + 1]);
                            }
                        }
                    }
                }
            }
            return cellsVolume;
        }

        /// <summary>
        /// Computes the polygon area.
        /// </summary>
        /// <param name="vertices">The vertices.</param>
        /// <returns></returns>
        public static double ComputePolygonArea(List<Coordinate> vertices)
        {
            // Appending the first vertex closes the ring but also changes the caller's list, which
            // grows by one on each call. An empty list throws here.
            vertices.Add(vertices[0]);

            // Applies the shoelace formula over consecutive vertex pairs, and Math.Abs makes the
            // winding direction irrelevant. For the unit square (0,0),(1,0),(1,1),(0,1) the terms
            // are 0, 1, 1 and 0, giving 2 / 2 = 1. On a list that is already closed, the extra
            // edge contributes 0, so repeated calls give the same area.
            return Math.Abs(vertices.Take(vertices.Count - 1).Select((x, i) => x.X * vertices[i + 1].Y - vertices[i + 1].X * x.Y).Sum() / 2);
        }

        /// <summary>
        /// Interpolates the lagrangian to new grid.
        /// </summary>
        /// <param name="inputLagrangianHdf">The input lagrangian HDF.</param>
        /// <param name="inputWaterPropertiesHdf">The input water properties HDF.</param>
        /// <param name="outputHdf">The output HDF.</param>
        /// <param name="datasetPathDic">The dataset path dic.</param>
        /// <param name="refinedGrid">The refined grid.</param>
        /// <param name="verticalRefinementStep">The vertical refinement step.</param>
        /// <param name="kMinRefinement">The k minimum refinement.</param>
        /// <param name="kMaxRefinement">The k maximum refinement.</param>
        /// <param name="useLatLon">if set to <c>true</c> [use lat lon].</param>
        /// <param name="gridPropertyMethod">The grid property method.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="ct">The ct.</param>
        public static void InterpolateLagrangianToNewGrid(string inputLagrangianHdf, string inputWaterPropertiesHdf, string outputHdf, IDictionary<string, string> datasetPathDic, Grid refinedGrid, int verticalRefinementStep, int kMinRefinement, int kMaxRefinement, bool useLatLon, string gridPropertyMethod, IProgress<Tuple<int, string>> progress, System.Threading.CancellationToken ct)
        {
            // Make refined hdf
            string waterPropsRefinedFile = Path.Combine(Path.GetDirectoryName(inputWaterPropertiesHdf), Path.GetFileNameWithoutExtension(inputWaterPropertiesHdf)) + "_refined.hdf5";

            // Bathymetry is read inside the using blocks and used for writing after they have
            // closed.
            GridData bathymetry = null;

            progress.Report(new Tuple<int, string>(0, "Starting Refinement to new Grid"));
            // The refined file path is passed as the output, and that path is opened right after,
            // so this step has to finish first. The cancellation token is only used by this call.
            RefineHDFFileInNewNestedGrid(inputWaterPropertiesHdf, refinedGrid, verticalRefinementStep, kMinRefinement, kMaxRefinement, waterPropsRefinedFile, progress, ct, datasetPathDic);

            // Compute Property on lagrangian grid
            progress.Report(new Tuple<int, string>(0, "Starting Computing Lagrangian Grid Results"));
            // Holds one list of 3D fields per particle parameter, plus one vertical Z grid per
            // processed instant; both go to the writer at the end.
            IDictionary<Parameter, IList<GridData3D>> outputResults = new Dictionary<Parameter, IList<GridData3D>>();
            IList<GridData3D> outputVolumesVerticalZ = new List<GridData3D>();
            using (var gridResults = LoadGridBasedHDFFile(waterPropsRefinedFile, "/Results", useLatLon))
            {
                using (var lagrangianOutput = LoadParticleBasedHDFFile(inputLagrangianHdf, "/Results", useLatLon, false))
                {
                    double processInstantLoop = 0;
                    // The progress denominator is the number of dataset-path mappings, while the
                    // numerator counts processed particle datasets. Progress therefore reaches 100
                    // only if each mapped dataset is processed exactly once.
                    double numberOfInstantsToProcess = datasetPathDic.Keys.Count;
                    // Cells X Y for coordinate transformation
                    bathymetry = gridResults.GetGridData("/Grid/Bathymetry", "WaterPoints3D");

                    // Process Instant by instant
                    IList<HDFDataSet> particleDataSets = lagrangianOutput.HDFDataSets.Where(dataset => !dataset.IsAux).ToList();

                    // Each distinct parameter among the non-auxiliary datasets gets an empty list
                    // up front. Distinct is needed because Add throws on a repeated key.
                    IList<Parameter> particleParameters = particleDataSets.Select(dataset => dataset.Parameter).Distinct().ToList();
                    foreach (var parameter in particleParameters)
                    {
                        IList<GridData3D> gridData3D = new List<GridData3D>();
                        outputResults.Add(parameter, gridData3D);
                    }

                    // Non-auxiliary datasets are grouped by instant, so all properties of one
                    // instant share the particle positions, vertical Z and cell volumes.
                    foreach (var particleDataSetsToProcessInInstant in particleDataSets.GroupBy(x => x.DataSetInstant))
                    {
                        // Particle positions are read from the first auxiliary dataset of the
                        // instant of the group being processed.
                        var positionDataSet = lagrangianOutput.HDFDataSets.First(x => x.IsAux && x.DataSetInstant == particleDataSetsToProcessInInstant.Key);
                        var particlesPosition = lagrangianOutput.GetParticles(positionDataSet.FullDataSetPath, positionDataSet.Parameter.Name, useLatLon);

                        var volumeDataSet = lagrangianOutput.HDFDataSets.First(x => x.IsAux && x.DataSetInstant == particleDataSetsToProcessInInstant.Key);
                        var particlesVolume = lagrangianOutput.GetParticles(volumeDataSet.FullDataSetPath, volumeDataSet.Parameter.Name, useLatLon).Select(particle => particle.Z).ToList();

                        List<DateTime> instants = gridResults.Instants.ToList();

                        // Uses the same minute-level matching as GetCellVolume to find the refined
                        // file's instant for this particle instant.
                        var instantIndex = instants.FindIndex(x =>
                        {
                            return x.Date == particleDataSetsToProcessInInstant.Key.Date &&
                                x.Hour == particleDataSetsToProcessInInstant.Key.Hour &&
                                x.Minute == particleDataSetsToProcessInInstant.Key.Minute;
                        });
                        string pathToZ = "/Grid/VerticalZ/Vertical_" + (instantIndex + 1).ToString("00000");
                        GridData3D verticalZ = gridResults.GetGridData3D(pathToZ,
                            "WaterPoints3D");

                        // One vertical Z grid is added per instant group, in grouping order,
                        // alongside the per-parameter field lists.
                        outputVolumesVerticalZ.Add(verticalZ);

                        // GetCellVolume reopens the refined file by path and recomputes the cell
                        // areas for every instant.
                        GridData3D cellsVolume = GetCellVolume(gridResults.Path, particleDataSetsToProcessInInstant.Key, useLatLon);

                        foreach (var particleDs in particleDataSetsToProcessInInstant)
                        {
                            //Get Grid data of interest to integrate
                            var particlesProperty = lagrangianOutput.GetParticles(particleDs.FullDataSetPath, particleDs.Parameter.Name, useLatLon).Select(particle => particle.Z).ToList();

                            var gridFullDataSet = "";
                            // Maps the particle dataset path to a dataset in the refined grid
                            // file; when the key is absent, TryGetValue leaves gridFullDataSet
                            // null. The loaded field gives the result its shape and supplies the
                            // grid used by GetIJ.
                            datasetPathDic.TryGetValue(particleDs.FullDataSetPath, out gridFullDataSet);
                            GridData3D gridProperty = gridResults.GetGridData3D(gridFullDataSet, "WaterPoints3D");

                            // Calculate volumes of interest to do the integration
                            var lagrangianParticles = new ConcurrentBag<LagrangianParticle>();

                            // Get positions of particles lagrangeans
                            Parallel.For(0, particlesProperty.Count, k =>
                            {
                                int iGridData = 0;
                                int jGridData = 0;
                                // GetIJ finds the horizontal cell of particle k. A ConcurrentBag
                                // is used because particles are added from several threads, so
                                // their order is not kept.
                                gridProperty.Grid.GetIJ(particlesPosition[k], out iGridData, out jGridData);

                                // The constructor takes j before i, so jGridData is passed first.
                                lagrangianParticles.Add(new LagrangianParticle(particlesPosition[k], jGridData, iGridData, particlesProperty[k]));
                            });

                            GridData3D outputGrid3D = null;
                            // Datasets whose names contain "amount_" always become an amount per
                            // cell volume, whatever gridPropertyMethod says. Other datasets match
                            // only the exact, case-sensitive strings "Maximum" or "Average".
                            if (particleDs.DataSetName.Contains("amount_"))
                            {
                                outputGrid3D = computeOilAndHNSProperty(gridProperty, cellsVolume, verticalZ, lagrangianParticles);
                            }
                            else
                            {
                                if (gridPropertyMethod == "Maximum")
                                {
                                    outputGrid3D = computeMaximumProperty(gridProperty, cellsVolume, verticalZ, lagrangianParticles);
                                }
                                else if (gridPropertyMethod == "Average")
                                {
                                    outputGrid3D = computeAverageProperty(gridProperty, cellsVolume, verticalZ, lagrangianParticles);
                                }
                            }

                            processInstantLoop += 1;
                            progress.Report(new Tuple<int, string>(Convert.ToInt32((processInstantLoop / numberOfInstantsToProcess) * 100), "Computed integrated result at instant  " + particleDs.DataSetInstant + "\nProperty : " + particleDs.Parameter.Name));

                            // The field is stamped with its dataset's instant and appended to its
                            // parameter's list, which therefore ends up in instant-group order.
                            outputGrid3D.Instant = particleDs.DataSetInstant;
                            IList<GridData3D> rGridList = outputResults.Where(dicElement => dicElement.Key == particleDs.Parameter).Select(dicElement => dicElement.Value).First();
                            rGridList.Add(outputGrid3D);
                        }
                    }
                }
            }

            // The 2D results dictionary stays empty, so only 3D fields are written.
            IDictionary<Parameter, IList<GridData>> outputResults2D = new Dictionary<Parameter, IList<GridData>>();

            // Writes the 3D fields together with the refined bathymetry and the per-instant
            // vertical Z grids to outputHdf.
            WriteGridBasedHDFFile(outputHdf, outputResults2D, outputResults, bathymetry, outputVolumesVerticalZ);

            progress.Report(new Tuple<int, string>(100, "Finished computing properties"));
        }

        public partial class LagrangianParticle
        {
            private IPoint particlePosition;
            private double iGrid;
            private double jGrid;

            /// <summary>
            /// The parameter order is j then i. ParticlePosition and the private field are set to
            /// the same point.
            /// </summary>
            public LagrangianParticle(IPoint particlePosition, int jGrid, int iGrid, double particleProperty)
            {
                this.particlePosition = ParticlePosition = particlePosition;
                this.iGrid = iGrid;
                this.jGrid = jGrid;
                ParticleProperty = particleProperty;
            }

            public int I { get { return (int)iGrid; } }

            public int J { get { return (int)jGrid; } }
        }

        #region AuxiliarComputations

        /// <summary>
        /// Turns particle amounts into a per-cell concentration: each particle in a cell's layer
        /// adds its amount divided by that cell's volume. Example: particles of 5 and 3 in a cell
        /// of volume 200 add 0.04.
        /// </summary>
        private static GridData3D computeOilAndHNSProperty(GridData3D gridProperty, GridData3D volumes, GridData3D verticalZ, ConcurrentBag<LagrangianParticle> lagrangianParticles)
        {
            // The result copies the shape of gridProperty, and cells without particles keep the
            // factory's initial value.
            GridData3D propertyResult = GridDataFactory.CreateBaseMatrix3D(gridProperty, -99d, 0);

            // Work is split across j, so each iteration writes only its own j slice and no two
            // threads write the same element.
            Parallel.For(0, propertyResult.Grid.JUB, j =>
            {
                for (int i = 0; i < propertyResult.Grid.IUB; i++)
                {
                    // k stops at KUB-2 because the layer's lower face is read at k+1.
                    for (int k = 0; k < propertyResult.KUB - 1; k++)
                    {
                        if (verticalZ.Mapping[i, j, k])
                        {
                            var particlesInVolume = lagrangianParticles.Where(particle => (i == particle.J) && (j == particle.I) && ((particle.ParticlePosition.Z <= verticalZ.Values[i, j, k]) && (particle.ParticlePosition.Z >= verticalZ.Values[i, j, k + 1]))).ToList();
                            if (particlesInVolume.Any())
                            {
                                foreach (var particle in particlesInVolume)
                                {
                                    propertyResult.Values[i, j, k] += (particle.ParticleProperty / volumes.Values[i, j, k]);
                                }
                            }
                        }
                    }
                }
            });
            return propertyResult;
        }

        /// <summary>
        /// Uses the same cell and layer selection as the amount case but stores the largest
        /// particle value found in each occupied cell.
        /// </summary>
        private static GridData3D computeMaximumProperty(GridData3D gridProperty, GridData3D volumes, GridData3D verticalZ, ConcurrentBag<LagrangianParticle> lagrangianParticles)
        {
            GridData3D propertyResult = GridDataFactory.CreateBaseMatrix3D(gridProperty, -99d, 0);

            Parallel.For(0, propertyResult.Grid.JUB, j =>
            {
                for (int i = 0; i < propertyResult.Grid.IUB; i++)
                {
                    for (int k = 0; k < propertyResult.KUB - 1; k++)
                    {
                        if (verticalZ.Mapping[i, j, k])
                        {
                            var particlesInVolume = lagrangianParticles.Where(particle => (i == particle.J) && (j == particle.I) && ((particle.ParticlePosition.Z <= verticalZ.Values[i, j, k]) && (particle.ParticlePosition.Z >= verticalZ.Values[i, j, k + 1]))).ToList();
                            if (particlesInVolume.Any())
                            {
                                propertyResult.Values[i, j, k] = particlesInVolume.Select(s => s.ParticleProperty).Max();
                            }
                        }
                    }
                }
            });
            return propertyResult;
        }

        /// <summary>
        /// Uses the same selection and stores the arithmetic mean of the particle values; values 2,
        /// 4 and 9 give 5.
        /// </summary>
        private static GridData3D computeAverageProperty(GridData3D gridProperty, GridData3D volumes, GridData3D verticalZ, ConcurrentBag<LagrangianParticle> lagrangianParticles)
        {
            GridData3D propertyResult = GridDataFactory.CreateBaseMatrix3D(gridProperty, -99d, 0);

            Parallel.For(0, propertyResult.Grid.JUB, j =>
            {
                for (int i = 0; i < propertyResult.Grid.IUB; i++)
                {
                    for (int k = 0; k < propertyResult.KUB - 1; k++)
                    {
                        if (verticalZ.Mapping[i, j, k])
                        {
                            var particlesInVolume = lagrangianParticles.Where(particle => (i == particle.J) && (j == particle.I) && ((particle.ParticlePosition.Z <= verticalZ.Values[i, j, k]) && (particle.ParticlePosition.Z >= verticalZ.Values[i, j, k + 1]))).ToList();
                            if (particlesInVolume.Any())
                            {
                                propertyResult.Values[i, j, k] = particlesInVolume.Average(s => s.ParticleProperty);
                            }
                        }
                    }
                }
            });
            return propertyResult;
        }

        #endregion

        /// <summary>
        /// Extracts the particles along grid axis.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="gridDataPoints">The grid data points.</param>
        /// <param name="verticalZ">The vertical z.</param>
        /// <param name="lagrangianParticles">The lagrangian particles.</param>
        /// <returns></returns>
        public static IList<IPoint> ExtractParticlesAlongGridAxis(VerticalCutConfiguration config, IList<GridDataPoint> gridDataPoints, GridData3D verticalZ, ConcurrentBag<LagrangianParticle> lagrangianParticles)
        {
            IList<IPoint> outputParticlesList = new List<IPoint>();
            CoordinateTransformation transformation = null;
            // Geographic positions are projected to Web Mercator so horizontal positions along the
            // cut are in metres rather than degrees.
            if (config.Geographic)
            {
                transformation = new CoordinateTransformation();
                transformation.Source = KnownCoordinateSystems.Geographic.World.WGS1984;
                transformation.Target = KnownCoordinateSystems.Projected.World.WebMercator;
            }

            foreach (var gridDataPoint in gridDataPoints)
            {
                var particlesInJ = lagrangianParticles.Where(particle => (particle.I == gridDataPoint.I) && (particle.J == gridDataPoint.J)).ToList();
                if (particlesInJ.Any())
                {
                    // Layers run up to KUB-2 with an inclusive face test, so a particle lying on a
                    // face is emitted once for each layer it matches.
                    for (int k = 0; k < verticalZ.KUB - 1; k++)
                    {
                        if (verticalZ.Mapping[gridDataPoint.I, gridDataPoint.J, k])
                        {
                            var particlesInMapping = particlesInJ.Where(particle => (particle.ParticlePosition.Z <= verticalZ.Values[gridDataPoint.I, gridDataPoint.J, k]) && (particle.ParticlePosition.Z >= verticalZ.Values[gridDataPoint.I, gridDataPoint.J, k + 1])).ToList();
                            if (particlesInMapping.Any())
                            {
                                foreach (var particle in particlesInMapping)
                                {
                                    IPoint point;
                                    // AxisX cuts use X as the horizontal coordinate; any other
                                    // direction uses Y.
                                    if (config.CutDirection == VerticalCutConfiguration.VerticalCutDirections.AxisX)
                                    {
                                        if (transformation != null)
                                        {
                                            Coordinate transformedCoordinate = GeometryTransform.TransformCoordinate(new Coordinate(particle.ParticlePosition.X, particle.ParticlePosition.Y), transformation.Source, transformation.Target);
                                            // The point's Y is depth scaled by VerticalDistortion
                                            // and InversionFactor, and its Z carries the particle
                                            // value. Example: Z of -10 with distortion 5 and
                                            // inversion -1 gives 50.
                                            point = new Point(transformedCoordinate.X, particle.ParticlePosition.Z * config.VerticalDistortion * config.InversionFactor, particle.ParticleProperty);
                                        }
                                        else
                                        {
                                            point = new Point(particle.ParticlePosition.X, particle.ParticlePosition.Z * config.VerticalDistortion * config.InversionFactor, particle.ParticleProperty);
                                        }
                                    }
                                    else
                                    {
                                        if (transformation != null)
                                        {
                                            Coordinate transformedCoordinate = GeometryTransform.TransformCoordinate(new Coordinate(particle.ParticlePosition.X, particle.ParticlePosition.Y), transformation.Source, transformation.Target);
                                            point = new Point(transformedCoordinate.Y, particle.ParticlePosition.Z * config.VerticalDistortion * config.InversionFactor, particle.ParticleProperty);
                                        }
                                        else
                                        {
                                            point = new Point(particle.ParticlePosition.Y, particle.ParticlePosition.Z * config.VerticalDistortion * config.InversionFactor, particle.ParticleProperty);
                                        }
                                    }

                                    outputParticlesList.Add(point);
                                }
                            }
                        }
                    }
                }
            }
            // Points are ordered by grid point and then by layer. The list is empty when no
            // particle falls in the listed columns.
            return outputParticlesList;
        }
    }
}
