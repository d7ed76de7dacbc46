/*
 * Grids radar volume observations onto a regular three-dimensional grid with a Barnes objective
 * analysis that runs on a CUDA device. ExecutePrelaunch projects every gate into a transverse
 * Mercator plane centred on the bounding box, keeps the gates inside the grid rectangle, and
 * groups products that share the same sweeps. It then flattens each group into observation arrays,
 * builds the cell centres, the containing-cell index for each observation and a skip mask, and
 * compiles the kernel module. Launch handles one group at a time: it uploads the shared arrays,
 * runs FirstPassSW and then SuccessiveCorrectionSW in chunked launches, and copies the group's
 * columns into GridValues before invoking Callback. ExecutePrelaunch must run before Launch, and
 * BaseTime and the motion settings must be set before ExecutePrelaunch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Drawing;
using System.Runtime.CompilerServices;
using Cudafy;
using Cudafy.Host;
using Cudafy.Translator;
using GURU2.CUDA;
using GURU2.Data;
using GURU2.GIS;
using GURU2.GIS.Projections;
using GURU2.Utilities;
using GURU2.Tools;
using Gavaghan.Geodesy;
using Point = System.Windows.Point;

namespace GURU2.CUDA.Tasks
{
	/// <summary>
	/// Holds the settings, the host-side arrays and the two device kernels for one gridding job.
	/// The public settings are read by ExecutePrelaunch, which fills the private arrays that Launch
	/// consumes.
	/// </summary>
	public class Barnes : Task
	{
		#region Delegates

		/// <summary>
		/// Invoked once at the end of Launch with the finished task, once GridValues has been
		/// filled for every product group.
		/// </summary>
		public delegate void CompletionCallback(Barnes CompletedTask);

		#endregion

		#region Variables

		// Main Thread

		public CompletionCallback Callback;

		/// <summary>
		/// Reference time for motion correction: each gate is shifted by the ray's seconds since
		/// BaseTime times MotionU or MotionV, and sweep radar positions are advected from it. It
		/// needs a real value before ExecutePrelaunch, because the default DateTime makes every
		/// elapsed time enormous.
		/// </summary>
		public DateTime BaseTime;

		// Input Threads

		private float[][,] InputObservations;
		/// <summary>
		/// Both observation arrays hold one entry per product group. Positions are [n,3] rows of
		/// easting and northing in metres from ProjectedOrigin plus height above sea level (0 when
		/// IgnoreZ); values are [n, group product count] in the group's column order.
		/// </summary>
		private float[][,] InputObservationPositions;
		/// <summary>
		/// For each group, the flat index of the grid cell containing each observation, or -1 when
		/// it falls outside the grid; SuccessiveCorrectionSW uses it to read the previous pass
		/// value at the observation.
		/// </summary>
		private int[][] ObservationCells;

		/// <summary>
		/// Rows are cells in x-fastest order (x + y*CX + z*CX*CY). Columns are all Products
		/// concatenated across groups, and each group only writes the columns starting at its own
		/// offset.
		/// </summary>
		private float[,] FlatGridValues;
		/// <summary>
		/// Cell centre positions in metres relative to ProjectedOrigin, with height in the third
		/// column.
		/// </summary>
		private float[,] FlatGridPositions;
		/// <summary>
		/// Per cell and product sums of Gaussian weights; a sum of zero makes the kernels write
		/// NaN.
		/// </summary>
		private float[,] FlatGridWeights;
		/// <summary>
		/// Per cell flag: 1 makes both kernels write NaN to the group's columns and skip
		/// accumulation, while 0 grids the cell normally.
		/// </summary>
		private int[] FlatGridSkip;

		// Output

		public float[,,,] GridValues;

		#endregion

		#region Settings

		/// <summary>
		/// Used as the device task label and in progress strings; the constructor replaces it with
		/// the first radar's name plus " Barnes".
		/// </summary>
		public string Name = "Unnamed";

		// Source Data

		public DataSeries DataSource = null;
		/// <summary>
		/// The constructor indexes the first volume and its first sweep, so an empty list or a
		/// volume without sweeps fails there.
		/// </summary>
		public List<RadarVolume> inData = null;
		/// <summary>
		/// Degrees: LLX and LLY are the lower-left longitude and latitude, and Width and Height are
		/// the extents in degrees.
		/// </summary>
		public BoundingBox GridBounds = null;

		// Interpolation Parameters

		public Projection CoordinateSystem = null;

		/// <summary>
		/// Projected easting and northing of the grid's lower-left corner. The northing is the
		/// projected northing of the south edge midpoint, so the grid starts at the southern
		/// boundary.
		/// </summary>
		public double[] ProjectedOrigin = null;
		/// <summary>
		/// Grid width and height in metres, rounded up to whole cells.
		/// </summary>
		public double[] Dimensions = null;
		/// <summary>
		/// Same easting as ProjectedOrigin with a northing of zero.
		/// </summary>
		public double[] LocalOrigin = null;
		/// <summary>
		/// Cell counts in x and y; the flat grid has CellCounts[0] * CellCounts[1] * ZLayers cells.
		/// </summary>
		public int[] CellCounts = null;

		/// <summary>
		/// Horizontal cell edge in metres. For example, a 25,350 m wide box gives ceil(253.5) = 254
		/// cells and a width of 25,400 m.
		/// </summary>
		public double CellSize = 100.0;

		/// <summary>
		/// Number of vertical layers; layer k sits at LowestLayer + k * ZLayerSpacing.
		/// </summary>
		public int ZLayers = 1;
		public double ZLayerSpacing = 100.0;

		/// <summary>
		/// Coarseness times SmoothingParameter is the Gaussian length K, with weight exp(-d²/K²).
		/// With 250 and 1.33, K = 332.5 m and K² ≈ 110,556 m², so an observation 332.5 m away gets
		/// e^-1 ≈ 0.37.
		/// </summary>
		public double Coarseness = 250.0;
		public double SmoothingParameter = 1.33;
		/// <summary>
		/// Each correction pass multiplies K² by this value raised to the pass number, so with 0.3
		/// pass 1 uses 0.3 K² and the radius shrinks.
		/// </summary>
		public double ConvergenceParameter = 0.3;
		/// <summary>
		/// Total number of passes including the first; 2 gives one correction pass, and 1 or less
		/// runs only the first pass.
		/// </summary>
		public int Passes = 2;

		/// <summary>
		/// Three-dimensional distance in metres beyond which an observation contributes nothing to
		/// a cell.
		/// </summary>
		public double CutoffRadius = 1000.0;
		/// <summary>
		/// Height in metres above sea level of layer 0; it is compared with beam heights above sea
		/// level.
		/// </summary>
		public double LowestLayer = 0.0;

		/// <summary>
		/// When true, every gate is shifted back to its position at BaseTime using MotionU and
		/// MotionV.
		/// </summary>
		public bool MotionCorrect = true;
		/// <summary>
		/// Eastward and northward motion in metres per second; the products with elapsed seconds
		/// are added directly to projected easting and northing.
		/// </summary>
		public double MotionU = 0.0;
		public double MotionV = 0.0;

		/// <summary>
		/// Set by the constructor for a single GeoPPI volume; only then is the skip mask computed.
		/// </summary>
		public bool isSinglePPIVolume = false;

		// Inputs & Outputs

		public List<string> InputProducts = null;

		/// <summary>
		/// Index into InputProducts; in the multi-group path, the group that receives this product
		/// also gets the four trigonometry columns. -1 adds them to no group there.
		/// </summary>
		public int VelocityProductID = -1;
		/// <summary>
		/// Concatenation of the group product lists in group order; it gives the column order of
		/// the flat grids and the fourth dimension of GridValues.
		/// </summary>
		public List<string> Products = null;
		/// <summary>
		/// Maps each input product to the unit of the first sweep in the first volume that lists
		/// it; products with no unit are absent.
		/// </summary>
		public Dictionary<string, string> Units = null;

		#endregion

		#region Internal Settings

		// Group Radar Data By Products Type?

		private bool SingleGroup = false;

		// Ignore Z-Axis?

		public bool IgnoreZ = false;

		#endregion

		#region Nonuniform-to-Regular Mapping Constants

		// Some CUDA functions do not support trig calls. In these cases it may be necessary to send trigonometric
		// values to the GPGPU rather than radial values. Use the Trigonometry Scaler to then bring those values
		// within reasonable ranges when they are sent to the device.

		/// <summary>
		/// Trigonometric values sent to the device are scaled by this factor.
		/// </summary>
		public readonly double TrigonometryScaler = 10000.0;

		#endregion

		#region Module

		/// <summary>
		/// Set by Compile and loaded onto the device at the start of each group in Launch.
		/// </summary>
		private CudafyModule CUDAModule = null;

		#endregion

		#region Constructor

		/// <summary>
		/// Validates the inputs and picks the grouping mode. The first sweeps of all volumes must
		/// share a type. GeoPPI input allows one volume, every cut must hold every product, and
		/// SingleGroup becomes true only if each sweep lists all products in InputProducts order.
		/// RHI and airborne vertical input needs one sweep per volume containing the products, and
		/// always uses SingleGroup.
		/// </summary>
		public Barnes(DataSeries inDataSeries, List<RadarVolume> inVolumes, BoundingBox inBounds, List<string> inProducts, int inVelocityProductID)
		{
			DataSource = inDataSeries;

			inData = inVolumes;
			GridBounds = inBounds;

			InputProducts = inProducts;
			VelocityProductID = inVelocityProductID;

			// Self-Initialization

			Name = inVolumes[0].Sweeps[0].RadarInfo.Name + " Barnes";

			if (inVolumes.Count == 1 && inVolumes[0].Sweeps[0].Type == DatasetLayerType.GeoPPI) isSinglePPIVolume = true;

			// Check inputs for validity.

			foreach (RadarVolume v in inData) if (v.Sweeps[0].Type != inData[0].Sweeps[0].Type) throw new Exception("All inputs sweep types do not match.");

			if (inData[0].Sweeps[0].Type == DatasetLayerType.GeoPPI)
			{
				if (inData.Count > 1) throw new Exception("Too many input PPI volumes.");

				List<string> sortedInputProducts = InputProducts.ToList();
				sortedInputProducts.Sort();
				foreach (RadarVolume v in inData)
				{
					foreach (Cut c in v.Cuts)
					{
						List<string> products = c.GetAllProducts();
						products.Sort();

						// Both lists are sorted, so the intersection equals the required list
						// exactly when every product is present. A duplicated name in
						// InputProducts fails, because Intersect removes duplicates.
						if (!products.Intersect(sortedInputProducts).ToList().SequenceEqual(sortedInputProducts)) throw new Exception("All cuts do not contain required products.");
					}
				}

				SingleGroup = true;
				// InputProducts is not sorted here, and Intersect keeps the sweep's order, so a
				// sweep with all products in a different order clears SingleGroup and sends the
				// data to per-product grouping.
				foreach (RadarVolume v in inData) foreach (Sweep s in v.Sweeps) if (!s.GetProducts().Intersect(InputProducts).ToList().SequenceEqual(InputProducts)) SingleGroup = false;
			}

			if (inData[0].Sweeps[0].Type == DatasetLayerType.GeoRHI || inData[0].Sweeps[0].Type == DatasetLayerType.AirborneVertical)
			{
				SingleGroup = true;
				foreach (RadarVolume v in inData) if (v.Sweeps.Count > 1) throw new Exception("Too many sweeps per volume.");
				foreach (RadarVolume v in inData) if (!v.Sweeps[0].GetProducts().Intersect(InputProducts).ToList().SequenceEqual(InputProducts)) throw new Exception("All sweeps do not contain required products.");
			}
		}

		#endregion

		#region Task Implementation
		
		public override void Compile()
		{
			// Reuses the serialized module next to the executable when it deserializes and its
			// checksums verify; otherwise it translates this class's kernels again and serializes
			// the result.
			CudafyModule km = CudafyModule.TryDeserialize(ApplicationData.Folders["Executable"] + "Barnes.cdfy");
			if (km == null || !km.TryVerifyChecksums())
			{
				km = CudafyTranslator.Cudafy(typeof(Barnes));
				km.Serialize();
			}

			CUDAModule = km;
		}

		/// <summary>
		/// Builds every host array that Launch needs, in order: grid geometry, filtered and grouped
		/// observations, flattened arrays, cell centres, observation cells, skip mask and output
		/// buffer, and finally the module compile.
		/// </summary>
		public override void ExecutePrelaunch()
		{
			foreach (Device d in Controller.Devices) d.CurrentTask = Name + " Prelaunch Sequence";

			// Figure out the limits to the geographic bounding box.

			BoundingBox projectionBounds = new BoundingBox();

			// Pads the box by five gate lengths treated as degrees at 100 km per degree. For
			// example, 250 m gates give 0.0125, which is 0.00625 on each side; the padded box only
			// decides whether a radar lies inside the area.
			double averageRange = (inData[0].Sweeps[0].Rays[0].GateSize * 5.0) / 100000.0;

			projectionBounds.LLX = GridBounds.LLX - averageRange / 2.0;
			projectionBounds.LLY = GridBounds.LLY - averageRange / 2.0;
			projectionBounds.Width = GridBounds.Width + averageRange;
			projectionBounds.Height = GridBounds.Height + averageRange;
			
			// Calculate the boundaries for the gridding and output bounds.

			GeodeticCalculator g = new GeodeticCalculator();

			// The central meridian sits at the box's centre longitude on the WGS84 ellipsoid, so
			// the east-west extent is centred on the projection.
			CoordinateSystem = new TransverseMercator(GridBounds.LLX + (GridBounds.Width / 2.0),
													  Ellipsoid.WGS84.SemiMajorAxis,
													  Ellipsoid.WGS84.SemiMinorAxis);

			double northLength = g.CalculateGeodeticCurve(
					Ellipsoid.WGS84,
					new GlobalCoordinates(
						(GridBounds.LLY + GridBounds.Height),
						GridBounds.LLX),
					new GlobalCoordinates(
						(GridBounds.LLY + GridBounds.Height),
						(GridBounds.LLX + GridBounds.Width))
				).EllipsoidalDistance;

			double southLength = g.CalculateGeodeticCurve(
					Ellipsoid.WGS84,
					new GlobalCoordinates(
						(GridBounds.LLY),
						GridBounds.LLX),
					new GlobalCoordinates(
						(GridBounds.LLY),
						(GridBounds.LLX + GridBounds.Width))
				).EllipsoidalDistance;

			// The longer of the two east-west edges sets the width, so the grid covers the box at
			// both latitudes.
			double xLength = Math.Max(northLength, southLength);

			// North-south extent measured along the box's central meridian.
			double yLength = g.CalculateGeodeticCurve(
					Ellipsoid.WGS84,
					new GlobalCoordinates(
						(GridBounds.LLY),
						(GridBounds.LLX + GridBounds.Width / 2.0)),
					new GlobalCoordinates(
						(GridBounds.LLY + GridBounds.Height),
						(GridBounds.LLX + GridBounds.Width / 2.0))
				).EllipsoidalDistance;

			double fixedWidth = Math.Ceiling(xLength / CellSize) * CellSize;
			double fixedHeight = Math.Ceiling(yLength / CellSize) * CellSize;

			// Projected position of the south edge midpoint; the origin sits half the rounded
			// width west of it.
			double[] projectedCenter = CoordinateSystem.GetProjectedCoordinates(
				GridBounds.LLY,
				GridBounds.LLX + (GridBounds.Width / 2.0));

			ProjectedOrigin = new double[2];
			ProjectedOrigin[0] = projectedCenter[0] - (fixedWidth / 2.0);
			ProjectedOrigin[1] = projectedCenter[1];

			LocalOrigin = new double[2];
			LocalOrigin[0] = projectedCenter[0] - (fixedWidth / 2.0);
			LocalOrigin[1] = 0.0;

			Dimensions = new double[2] { fixedWidth, fixedHeight };

			CellCounts = new int[2];
			CellCounts[0] = (int)Math.Ceiling(fixedWidth / CellSize);
			CellCounts[1] = (int)Math.Ceiling(fixedHeight / CellSize);


			// Convert grid boundaries to projection coordinates for radar observation filtering in the next step

			List<double[]> gridBoundsG = new List<double[]>();

			gridBoundsG.Add(CoordinateSystem.GetGeographicCoordinates(ProjectedOrigin[0], ProjectedOrigin[1]));
			gridBoundsG.Add(CoordinateSystem.GetGeographicCoordinates(ProjectedOrigin[0] + Dimensions[0], ProjectedOrigin[1]));
			gridBoundsG.Add(CoordinateSystem.GetGeographicCoordinates(ProjectedOrigin[0], ProjectedOrigin[1] + Dimensions[1]));
			gridBoundsG.Add(CoordinateSystem.GetGeographicCoordinates(ProjectedOrigin[0] + Dimensions[0], ProjectedOrigin[1] + Dimensions[1]));

			// Projected corners in perimeter order, used by the point-in-polygon test on each
			// gate.
			Point[] boundaries = new Point[4] { new Point(ProjectedOrigin[0], ProjectedOrigin[1]),
												new Point(ProjectedOrigin[0] + Dimensions[0], ProjectedOrigin[1]),
												new Point(ProjectedOrigin[0] + Dimensions[0], ProjectedOrigin[1] + Dimensions[1]),
												new Point(ProjectedOrigin[0], ProjectedOrigin[1] + Dimensions[1]) };

			List<List<float[]>> FilteredObservations = new List<List<float[]>>();
			List<List<float[]>> FilteredObservationPositions = new List<List<float[]>>();

			List<List<Sweep>> GroupedData = new List<List<Sweep>>();
			List<List<string>> GroupedProductLists = new List<List<string>>();

			// Stops at the first sweep holding a unit for each product, so each key is added at
			// most once.
			Units = new Dictionary<string, string>();
			foreach (string s in InputProducts)
			{
				foreach (Sweep v in inData[0].Sweeps)
				{
					if (v.Units.ContainsKey(s))
					{
						Units.Add(s, v.Units[s]);
						break;
					}
				}
			}

			// Runs once when SingleGroup is set, collecting all sweeps of all volumes, and
			// otherwise once per volume.
			for (int a = 0; a < (SingleGroup ? 1 : inData.Count); a++)
			{
				if (SingleGroup)
				{
					// All sweeps go into one group that carries every input product.
					GroupedData.Add(new List<Sweep>());
					foreach (RadarVolume v in inData) foreach (Sweep s in v.Sweeps) GroupedData[0].Add(s);
					GroupedProductLists.Add(InputProducts);

					// Add processed values

					GroupedProductLists[0].Add("% SIN_AZ %");
					GroupedProductLists[0].Add("% COS_AZ %");
					GroupedProductLists[0].Add("% SIN_EL %");
					GroupedProductLists[0].Add("% COS_EL %");
				}
				else
				{
					// Trim cuts to exclude high cuts that are derived from lower cuts.

					inData[0] = RadarVolume.FromCuts(inData[0].Cuts.Where(x => x.FixedAngle < 0.55).ToList(), inData[0].Cuts.Where(x => x.FixedAngle < 0.55).Select(x => x.FixedAngle).ToList());

					// Handling data whose products vary between sweeps is tricky. First sort out which sweeps need to be matched into one product list

					for (int v = 0; v < InputProducts.Count; v++)
					{
						// For product v, collects the first cut's sweep at each angle whose
						// products include it.
						List<Sweep> temp = new List<Sweep>();

						foreach (List<Cut> l in inData[a].CutsByAngle)
						{
							if (l[0].GetAllProducts().Contains(InputProducts[v])) temp.Add(l[0].GetLayer(InputProducts[v]) as Sweep);
						}

						// Products whose sweep lists match element by element share a group; a
						// product missing at any angle gets its own group.
						int addTo = -1;
						for (int z = 0; z < GroupedData.Count; z++)
						{
							if (temp.SequenceEqual(GroupedData[z]))
							{
								GroupedProductLists[z].Add(InputProducts[v]);
								addTo = z;
								break;
							}
						}

						if (addTo == -1)
						{
							GroupedData.Add(temp);
							GroupedProductLists.Add(new List<string>());
							GroupedProductLists.Last().Add(InputProducts[v]);
							addTo = GroupedProductLists.Count - 1;
						}

						// Appends the trigonometry columns after the names added to this group so
						// far.
						if (v == VelocityProductID)
						{
							GroupedProductLists[addTo].Add("% SIN_AZ %");
							GroupedProductLists[addTo].Add("% COS_AZ %");
							GroupedProductLists[addTo].Add("% SIN_EL %");
							GroupedProductLists[addTo].Add("% COS_EL %");
						}
					}
				}

				// Start of the first grouped sweep; it times the advection of the radar position
				// used for sector selection below.
				DateTime VolumeTime = GroupedData[0][0].GetStartTime();


				// Next take each matched product list in groups and build the locations + values arrays.

				for (int v = 0; v < GroupedData.Count; v++)
				{
					FilteredObservations.Add(new List<float[]>());
					FilteredObservationPositions.Add(new List<float[]>());

					for (int x = 0; x < GroupedData[v].Count; x++)
					{
						Sweep sweep = GroupedData[v][x];
						List<Ray> rays = new List<Ray>();

						// A GeoPPI radar inside the padded box keeps all its rays; one outside
						// keeps only the azimuth sector that faces the box.
						if (sweep.Type == DatasetLayerType.GeoPPI)
						{
							if (projectionBounds.ContainsPoint(sweep.RadarInfo.Latitude, sweep.RadarInfo.Longitude))
							{
								rays = sweep.Rays.ToList();
							}
							else
							{
								GeoreferencedPPI s = sweep as GeoreferencedPPI;

								// Moves the radar along bearing mt[1] by mt[0] times the seconds
								// since VolumeTime before measuring azimuths to the box.
								double timeDiff = (sweep.GetStartTime() - VolumeTime).TotalSeconds;
								double[] mt = Meteorology.UV2SD(MotionU, MotionV);
								GlobalCoordinates mtEnd = g.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84,
																					new GlobalCoordinates(sweep.RadarInfo.Latitude, sweep.RadarInfo.Longitude),
																					mt[1],
																					mt[0] * timeDiff);

								double mtLat = mtEnd.Latitude.Degrees;
								double mtLon = mtEnd.Longitude.Degrees;

								double lat1 = projectionBounds.LLY + projectionBounds.Height;
								double lat2 = projectionBounds.LLY;
								double lon1 = projectionBounds.LLX;
								double lon2 = projectionBounds.LLX + projectionBounds.Width;

								// Azimuths from the moved radar to the four corners: lat1A
								// northwest, lat1B northeast, lat2A southwest, lat2B southeast.
								double lat1A = g.CalculateGeodeticCurve(Ellipsoid.WGS84,
																		new GlobalCoordinates(mtLat, mtLon),
																		new GlobalCoordinates(lat1, lon1)).Azimuth.Degrees;
								double lat1B = g.CalculateGeodeticCurve(Ellipsoid.WGS84,
																		new GlobalCoordinates(mtLat, mtLon),
																		new GlobalCoordinates(lat1, lon2)).Azimuth.Degrees;
								double lat2A = g.CalculateGeodeticCurve(Ellipsoid.WGS84,
																		new GlobalCoordinates(mtLat, mtLon),
																		new GlobalCoordinates(lat2, lon1)).Azimuth.Degrees;
								double lat2B = g.CalculateGeodeticCurve(Ellipsoid.WGS84,
																		new GlobalCoordinates(mtLat, mtLon),
																		new GlobalCoordinates(lat2, lon2)).Azimuth.Degrees;

								string vertical = "";
								string horizontal = "";

								// Classifies the moved radar as top, bottom or middle and left,
								// right or middle relative to the box.
								if (mtLat > lat1) vertical = "T";
								else if (mtLat < lat2) vertical = "B";
								else vertical = "M";

								if (mtLon < lon1) horizontal = "L";
								else if (mtLon > lon2) horizontal = "R";
								else horizontal = "M";

								// Convert these coordinates to an entry/exit ray.

								int rayEnt = -1;
								int rayEx = -1;

								// Each case picks the two corners that bound the box as seen from
								// the radar; for example, a radar to the northwest sees it between
								// the northeast and southwest corners. An unmatched case leaves
								// both at -1, which clamps to 0 and 0 and collects no rays.
								switch (vertical + horizontal)
								{
									case "TL":
										rayEnt = s.GetClosestRay(lat1B);
										rayEx = s.GetClosestRay(lat2A);
										break;

									case "TM":
										rayEnt = s.GetClosestRay(lat1B);
										rayEx = s.GetClosestRay(lat1A);
										break;

									case "TR":
										rayEnt = s.GetClosestRay(lat2B);
										rayEx = s.GetClosestRay(lat1A);
										break;

									case "MR":
										rayEnt = s.GetClosestRay(lat2B);
										rayEx = s.GetClosestRay(lat1B);
										break;

									case "BR":
										rayEnt = s.GetClosestRay(lat2A);
										rayEx = s.GetClosestRay(lat1B);
										break;

									case "BM":
										rayEnt = s.GetClosestRay(lat2A);
										rayEx = s.GetClosestRay(lat2B);
										break;

									case "BL":
										rayEnt = s.GetClosestRay(lat1A);
										rayEx = s.GetClosestRay(lat2B);
										break;

									case "ML":
										rayEnt = s.GetClosestRay(lat1A);
										rayEx = s.GetClosestRay(lat2A);
										break;
								}

								// Fill rays.
								if (s.RotatesClockwise == 0) Memory.Swap(ref rayEnt, ref rayEx);

								// Widens the sector by one ray on each side, clamped to the valid
								// index range.
								rayEnt--;
								rayEx++;

								if (rayEnt < 0) rayEnt = 0;
								if (rayEx >= s.Rays.Count) rayEx = s.Rays.Count - 1;

								// Wrap around until hit
								int x2 = rayEnt;
								// Walks forward from rayEnt, wrapping past the last ray to index
								// 0, and stops before rayEx. With 360 rays, entry 350 and exit 10
								// gives rays 350 to 359 and 0 to 9.
								while (x2 != rayEx)
								{
									rays.Add(sweep.Rays[x2]);
									x2++;
									if (x2 >= sweep.Rays.Count) x2 = 0;
								}
							}
						}
						else
						{
							rays = sweep.Rays.ToList();
						}

						// Moment index in this sweep for each group column, or -1 for names the
						// sweep lacks, such as the trigonometry columns.
						int productCountI = GroupedProductLists[v].Count;
						int[] productCodes = new int[GroupedProductLists[v].Count];

						for (int s = 0; s < GroupedProductLists[v].Count; s++)
						{
							if (sweep.Products.Contains(GroupedProductLists[v][s])) productCodes[s] = sweep.GetProductCode(GroupedProductLists[v][s]);
							else productCodes[s] = -1;
						}

						double minEasting = Double.PositiveInfinity;
						double maxEasting = Double.NegativeInfinity;

						double minNorthing = Double.PositiveInfinity;
						double maxNorthing = Double.NegativeInfinity;

						// Centerline of radar.
						GlobalPosition radarLocation = new GlobalPosition(new GlobalCoordinates(sweep.RadarInfo.Latitude, sweep.RadarInfo.Longitude), sweep.RadarInfo.AltitudeMSL + sweep.RadarInfo.AntennaHeightAGL);

						foreach (Ray r in rays)
						{
							// Centerline of radar for airborne vertical.
							if (sweep.Type == DatasetLayerType.AirborneVertical) radarLocation = r.RadarLocation;

							// Calculate location of ray in the projection space and add it to the observation structure.

							double timeDiff = (r.Time - BaseTime).TotalSeconds * MotionU * -1.0;
							double timeDiff2 = (r.Time - BaseTime).TotalSeconds * MotionV * -1.0;

							// Gates before the ray enters the rectangle are skipped, and the first
							// gate outside after entry ends the ray, so only the first contiguous
							// in-grid run is kept.
							bool gotOne = false;

							for (int c = 0; c < r.GateCount; c++)
							{
								BeamGeometry gatePosition = BeamGeometry.ToTarget(
									radarLocation.Coordinates,
									radarLocation.Elevation,
									r.Azimuth,
									r.Elevation,
									r.GetGateRange(c));

								float[] obsPos = new float[3];
								float[] obsVals = new float[productCountI];

								double[] projectedCoordinates = CoordinateSystem.GetProjectedCoordinates(gatePosition.FinalPosition.Latitude.Degrees, gatePosition.FinalPosition.Longitude.Degrees);
								obsPos[0] = (float)projectedCoordinates[0];
								obsPos[1] = (float)projectedCoordinates[1];
								obsPos[2] = (float)gatePosition.BeamHeightASL;

								// Zero heights make the kernel distances horizontal only.
								if (IgnoreZ) obsPos[2] = 0.0f;

								if (MotionCorrect)
								{
									obsPos[0] += (float)timeDiff;
									obsPos[1] += (float)timeDiff2;
								}

								Point p = new Point(obsPos[0], obsPos[1]);

								// Is this observation within our projection bounds? There's no reason to add it to the calculation if it isn't.

								if (!Geometry.IsPointInPolygon(boundaries, p))
								{
									if (gotOne)
									{
										break;
									}

									continue;
								}
								else gotOne = true;

								// Center positions on grid.

								obsPos[0] = (float)(obsPos[0] - ProjectedOrigin[0]);
								obsPos[1] = (float)(obsPos[1] - ProjectedOrigin[1]);

								if (obsPos[0] < minEasting) minEasting = obsPos[0];
								if (obsPos[0] > maxEasting) maxEasting = obsPos[0];

								if (obsPos[1] < minNorthing) minNorthing = obsPos[1];
								if (obsPos[1] > maxNorthing) maxNorthing = obsPos[1];

								// Move the values into a singular float[] in the correct sequence.

								for (int s = 0; s < GroupedProductLists[v].Count; s++)
								{
									// The trigonometry columns hold sin and cos of the emitter
									// azimuth and effective angle times TrigonometryScaler;
									// azimuth 90° gives SIN_AZ 10000 and COS_AZ about 0. The
									// continue statements advance the column loop.
									switch (GroupedProductLists[v][s])
									{
										case "% SIN_AZ %":
											obsVals[s] = (float)(Math.Sin(AngleMath.Radians(gatePosition.EmitterAzimuth)) * TrigonometryScaler);
											continue;

										case "% COS_AZ %":
											obsVals[s] = (float)(Math.Cos(AngleMath.Radians(gatePosition.EmitterAzimuth)) * TrigonometryScaler);
											continue;

										case "% SIN_EL %":
											obsVals[s] = (float)(Math.Sin(AngleMath.Radians(gatePosition.EffectiveAngle)) * TrigonometryScaler);
											continue;

										case "% COS_EL %":
											obsVals[s] = (float)(Math.Cos(AngleMath.Radians(gatePosition.EffectiveAngle)) * TrigonometryScaler);
											continue;

										default:
											// NaN and negative infinity become -1.23E37; the
											// kernels only use values above -1.22E37, so the
											// sentinel never enters a sum.
											float val = r.Moments[productCodes[s]][c];

											if (float.IsNaN(val) || float.IsNegativeInfinity(val))
											{
												val = -1.23E37f;
											}

											obsVals[s] = val;
											continue;
									}
								}

								FilteredObservations[v].Add(obsVals);
								FilteredObservationPositions[v].Add(obsPos);
							}
						}
					}
				}
			}

			// Flatten input into inputs.

			Products = new List<string>();
			// Group a's columns start at the total column count of the groups before it, which
			// Launch tracks as productI.
			foreach (List<string> s in GroupedProductLists) Products = Products.Concat(s).ToList();

			// Copies the per-group lists into rectangular arrays in the same observation order.
			InputObservations = new float[FilteredObservations.Count][,];
			InputObservationPositions = new float[FilteredObservationPositions.Count][,];

			for (int a = 0; a < GroupedData.Count; a++)
			{
				InputObservations[a] = new float[FilteredObservations[a].Count(), GroupedProductLists[a].Count];
				InputObservationPositions[a] = new float[FilteredObservationPositions[a].Count(), 3];

				for (int b = 0; b < FilteredObservations[a].Count(); b++)
				{
					InputObservationPositions[a][b, 0] = FilteredObservationPositions[a][b][0];
					InputObservationPositions[a][b, 1] = FilteredObservationPositions[a][b][1];
					InputObservationPositions[a][b, 2] = FilteredObservationPositions[a][b][2];

					for (int c = 0; c < GroupedProductLists[a].Count; c++) InputObservations[a][b, c] = FilteredObservations[a][b][c];
				}
			}

			// Each grid has its own position (which could be dynamic but is static in this case.) A flattened array will be used so allocate memory for this.

			FlatGridPositions = new float[CellCounts[0] * CellCounts[1] * ZLayers, 3];
			// Values and weights start at zero; FirstPassSW adds into them without clearing first.
			FlatGridValues = new float[CellCounts[0] * CellCounts[1] * ZLayers, Products.Count];
			FlatGridWeights = new float[CellCounts[0] * CellCounts[1] * ZLayers, Products.Count];

			// Get layer offsets.

			double layerXOffset = (CellSize / 2.0);
			double layerYOffset = (CellSize / 2.0);
			double layerZOffset = LowestLayer;

			// A function to retrieve flat array indexes will be supplied to each thread. Fill in positions here.

			for (int zL = 0; zL < ZLayers; zL++)
			{
				for (int yL = 0; yL < CellCounts[1]; yL++)
				{
					for (int xL = 0; xL < CellCounts[0]; xL++)
					{
						// Same flat index as the kernels' thread id and ObservationCells, with x
						// varying fastest.
						FlatGridPositions[xL + yL * CellCounts[0] + zL * CellCounts[0] * CellCounts[1], 0] = (float)(layerXOffset + xL * CellSize);
						FlatGridPositions[xL + yL * CellCounts[0] + zL * CellCounts[0] * CellCounts[1], 1] = (float)(layerYOffset + yL * CellSize);
						FlatGridPositions[xL + yL * CellCounts[0] + zL * CellCounts[0] * CellCounts[1], 2] = (float)(layerZOffset + zL * ZLayerSpacing);
					}
				}
			}

			// Optimize calculations by determining which cells each observation will need to be evaluated with.

			ObservationCells = new int[InputObservations.Length][];

			for (int a = 0; a < InputObservations.Length; a++)
			{
				int obsCount = InputObservations[a].GetLength(0);
				ObservationCells[a] = new int[obsCount];

				for (int b = 0; b < obsCount; b++)
				{
					// Position / Dimensions * count equals position / CellSize because Dimensions
					// are whole cells. The z term rounds to the nearest layer: a height of 260 m
					// with 100 m spacing gives (260 + 50) / 100 = 3.1, which is layer 3. The int
					// cast truncates toward zero, so values between -1 and 0 map to index 0.
					int searchIndexX = (int)(InputObservationPositions[a][b, 0] / Dimensions[0] * CellCounts[0]);
					int searchIndexY = (int)(InputObservationPositions[a][b, 1] / Dimensions[1] * CellCounts[1]);
					int searchIndexZ = (int)((InputObservationPositions[a][b, 2] - LowestLayer + ZLayerSpacing / 2.0) / ZLayerSpacing);

					if (IgnoreZ) searchIndexZ = 0;

					// Observations outside the grid keep -1, and SuccessiveCorrectionSW ignores
					// them.
					if (searchIndexX < 0 || searchIndexY < 0 || searchIndexZ < 0)
					{
						ObservationCells[a][b] = -1;
					}
					else if (searchIndexX >= CellCounts[0] || searchIndexY >= CellCounts[1] || searchIndexZ >= ZLayers)
					{
						ObservationCells[a][b] = -1;
					}
					else
					{
						int flatIndex = searchIndexZ * (CellCounts[0] * CellCounts[1]) + searchIndexY * (CellCounts[0]) + searchIndexX;
						ObservationCells[a][b] = flatIndex;
					}
				}
			}

			// Calculate the location of all sweeps.

			List<GlobalCoordinates> sweepLocations = new List<GlobalCoordinates>();

			// Position of each first-volume sweep's radar, advected from BaseTime by the storm
			// motion.
			for (int a = 0; a < inData[0].Sweeps.Count; a++)
			{
				Sweep sweep = inData[0].Sweeps[a];
				double timeDiff = (sweep.GetStartTime() - BaseTime).TotalSeconds;
				double[] mt = Meteorology.UV2SD(MotionU, MotionV);
				GlobalCoordinates mtEnd = g.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84,
																			new GlobalCoordinates(sweep.RadarInfo.Latitude, sweep.RadarInfo.Longitude),
																			mt[1],
																			mt[0] * timeDiff);

				sweepLocations.Add(mtEnd);
			}

			// For each grid loop through each cell if in terrestrial coordinates.
			// If the beam is completely off the grid, then skip all of the analysis as well as the per-thread analysis at the start of a routine by removing it from the array to go through.

			FlatGridSkip = new int[CellCounts[0] * CellCounts[1] * ZLayers];

			// Array of the same size as the grid needs to be calculated only if the input volume is a singular PPI volume.
			// Index flat grid array and if a beam is not within bounds then set flatgridskip to true

			if (isSinglePPIVolume)
			{
				// Only a single PPI volume gets a skip mask; otherwise every entry stays 0 and no
				// cell is skipped.
				for (int y = 0; y < CellCounts[1]; y++)
				{
					for (int x = 0; x < CellCounts[0]; x++)
					{
						// Get all the heights this grid cell may resolve.

						List<double> beamHeights = new List<double>();

						// For each tilt, computes beam heights at this column for the lower and
						// upper beam edges (tilt ± half beamwidth). It reads layer 0's position
						// because only x and y matter for geography.
						for (int a = 0; a < inData[0].Sweeps.Count; a++)
						{
							Sweep sweep = inData[0].Sweeps[a];
							double fixedAngle = sweep.FixedTiltAngle;

							double lowerAngle = fixedAngle - sweep.RadarInfo.BeamWidth / 2.0;
							double upperAngle = fixedAngle + sweep.RadarInfo.BeamWidth / 2.0;

							double gridPointX = FlatGridPositions[x + y * CellCounts[0], 0];
							double gridPointY = FlatGridPositions[x + y * CellCounts[0], 1];
							double gridPointZ = FlatGridPositions[x + y * CellCounts[0], 2];
							double[] geographicCoordinates = CoordinateSystem.GetGeographicCoordinates(gridPointX + ProjectedOrigin[0], gridPointY + ProjectedOrigin[1]);
							GlobalCoordinates gridPointE = new GlobalCoordinates(geographicCoordinates[0], geographicCoordinates[1]);

							double az = Haversine.GetGreatCircleAzimuth(sweepLocations[a].Latitude.Degrees, sweepLocations[a].Longitude.Degrees, geographicCoordinates[0], geographicCoordinates[1]);
							double tang = Haversine.GetTangentialRange(sweepLocations[a].Latitude.Degrees, sweepLocations[a].Longitude.Degrees, geographicCoordinates[0], geographicCoordinates[1], sweep.RadarInfo.AltitudeMSL + sweep.RadarInfo.AntennaHeightAGL);
							BeamGeometry bgLo = BeamGeometry.ToTarget(sweepLocations[a], sweep.RadarInfo.AltitudeMSL + sweep.RadarInfo.AntennaHeightAGL, az, lowerAngle, tang);
							BeamGeometry bgHi = BeamGeometry.ToTarget(sweepLocations[a], sweep.RadarInfo.AltitudeMSL + sweep.RadarInfo.AntennaHeightAGL, az, upperAngle, tang);

							beamHeights.Add(bgLo.BeamHeightASL);
							beamHeights.Add(bgHi.BeamHeightASL);
						}

						beamHeights.Sort();

						// The extremes over every beam edge of every tilt above this column.
						double minHeight = beamHeights.First();
						double maxHeight = beamHeights.Last();

						double bottomLayer = LowestLayer;

						int bottomLayerZ = 0;
						while (bottomLayer < minHeight && bottomLayerZ < ZLayers && !IgnoreZ)
						{
							FlatGridSkip[x + y * CellCounts[0] + bottomLayerZ * CellCounts[0] * CellCounts[1]] = 0;
							bottomLayer += ZLayerSpacing;
							bottomLayerZ += 1;
						}

						bottomLayer = LowestLayer + ZLayers * ZLayerSpacing;
						bottomLayerZ = ZLayers - 1;

						while (bottomLayer < minHeight && bottomLayerZ >= 0 && !IgnoreZ)
						{
							FlatGridSkip[x + y * CellCounts[0] + bottomLayerZ * CellCounts[0] * CellCounts[1]] = 1;
							bottomLayer -= ZLayerSpacing;
							bottomLayerZ -= 1;
						}
					}
				}
			}

			// Prepare output structure.

			GridValues = new float[CellCounts[0], CellCounts[1], ZLayers, Products.Count];

			// Compile if necessary.
			Compile();
		}

		/// <summary>
		/// Grids each product group in turn on the device given in the parameters, writes the
		/// results into GridValues, then calls Callback.
		/// </summary>
		public override void Launch(object KernelParameters)
		{
			// This task passes kernel parameters.

			KernelParameters kp = KernelParameters as KernelParameters;
			
			// Perform single GPU launch for a single input data source. Controller function shall launch individual task for any other GPUs.

			Device d = kp.GPU;

			// Column offset of the current group within Products and the flat grid columns.
			int productI = 0;

			for (int s = 0; s < InputObservations.Length; s++)
			{
				// It can be helpful to designate special kernel groups to really heavy tasks. This allows some bypassing of TDR limits for busier kernels but when TDR triggers,
				// operations on the GPGPU halt and may not recover.

				int obsN = InputObservations[s].GetLength(0);
				int totalGridN = CellCounts[0] * CellCounts[1] * ZLayers;

				// Estimates 1000 cycles per observation: 50,000 observations at 1,500 MHz gives
				// 5e7 / 1.5e9 ≈ 0.033 s of work per cell, which is printed.
				double secondsPerCell = 1000.0;
				double secondsTotal = secondsPerCell * obsN;
				double secondsPerCycle = secondsTotal / (d.ClockSpeed * 1000000.0);
				
				Program.Print(Color.LimeGreen, "CUDA", d.Name + " - " + secondsPerCycle.ToString("0.000") + "s per cell");

				// Block size is the core count per multiprocessor, and requiredCores is the number
				// of such blocks needed to cover all cells. For example, 1,016,000 cells with 128
				// cores needs 7,938 blocks.
				int coresUsed = d.CoresPerMultiprocessor;
				int requiredCores = (int)Math.Ceiling((double)totalGridN / coresUsed);

				// Account for any necessary blocking to stay within thread-per-block limitations and TDR watchdog timer in Direct3D.

				int threadsPerBlock = (int)(0.2 / secondsPerCycle);
				int totalMultiprocessors = d.Multiprocessors;
				double totalK = requiredCores / totalMultiprocessors;

				int blocks = -1;
				int threadsPerMultiprocessor = -1;

				// Determine whether to lower core specification or add on more blocks.
				// There are probably some better clever ways to optimize this but the gap for requiredCores and coresUsed cannot be less than or equal to totalMultiprocessors

				blocks = totalMultiprocessors;
				// Each launch uses one block per multiprocessor, so the loop count is
				// ceil(requiredCores / blocks). With 20 multiprocessors that is 397 launches of
				// 2,560 cells; the tail threads fall past the cell count and return at the kernel
				// guard.
				threadsPerMultiprocessor = (int)Math.Ceiling((double)requiredCores / blocks);

				// Releases memory and modules left on the device before loading this module.
				GPGPU gpu = CudafyHost.GetDevice(eGPUType.Cuda, d.ID);
				if (gpu.Modules.Count() > 0)
				{
					gpu.FreeAll();
					gpu.UnloadModules();
				}

				bool doLaunch = false;
				int atCount = 0;

				// Compensate for coercive load balancing and retry until success.
				while (!doLaunch && atCount < 10)
				{
					try
					{
						gpu.LoadModule(CUDAModule, true);
						doLaunch = true;
					}
					catch
					{
						atCount++;
						Thread.Sleep(25);
					}
				}

				if (!doLaunch) return;

				// Index order must match FloatParameters in the kernels: convergence, coarseness,
				// smoothing, cutoff.
				float[] floatVals = new float[4];
				floatVals[0] = (float)ConvergenceParameter;
				floatVals[1] = (float)Coarseness;
				floatVals[2] = (float)SmoothingParameter;
				floatVals[3] = (float)CutoffRadius;

				// IntParameters layout: [0] pass number, [1] first thread index, [2] column
				// offset, [3] group product count, [4..6] cell counts. Slots 0 to 3 are rewritten
				// before each launch.
				int[] intVals = new int[7];
				intVals[0] = -1;
				intVals[1] = -1;
				intVals[2] = productI;
				intVals[3] = InputObservations[s].GetLength(1);
				intVals[4] = CellCounts[0];
				intVals[5] = CellCounts[1];
				intVals[6] = ZLayers;

				// The whole flat grids are uploaded for each group, so columns from earlier groups
				// come back unchanged; the kernels only touch this group's columns.
				float[,] GPUGridPositions = gpu.Allocate(FlatGridPositions);
				float[,] GPUGridValues = gpu.Allocate(FlatGridValues);
				float[,] GPUGridWeights = gpu.Allocate(FlatGridWeights);

				float[,] GPUObservationPositions = gpu.Allocate(InputObservationPositions[s]);
				float[,] GPUObservationValues = gpu.Allocate(InputObservations[s]);
				int[] GPUObservationCells = gpu.Allocate(ObservationCells[s]);

				float[] GPUFloatValues = gpu.Allocate(floatVals);
				int[] GPUIntValues = gpu.Allocate(intVals);
				int[] GPUFlatGridSkip = gpu.Allocate(FlatGridSkip);

				// Host buffer for the round trip into previousGrid, the device snapshot of the
				// last pass that the correction kernel reads while GPUGridValues is rewritten.
				float[,] thisPassGrid = new float[CellCounts[0] * CellCounts[1] * ZLayers, Products.Count];
				float[,] previousGrid = gpu.Allocate(thisPassGrid);

				gpu.CopyToDevice(FlatGridPositions, GPUGridPositions);
				gpu.CopyToDevice(FlatGridValues, GPUGridValues);
				gpu.CopyToDevice(FlatGridWeights, GPUGridWeights);

				gpu.CopyToDevice(InputObservationPositions[s], GPUObservationPositions);
				gpu.CopyToDevice(InputObservations[s], GPUObservationValues);
				gpu.CopyToDevice(ObservationCells[s], GPUObservationCells);

				gpu.CopyToDevice(floatVals, GPUFloatValues);
				gpu.CopyToDevice(intVals, GPUIntValues);
				gpu.CopyToDevice(FlatGridSkip, GPUFlatGridSkip);

				d.CurrentTask = Name + " " + (s + 1).ToString() + " of " + InputObservations.Length.ToString() + " / First Pass";

				d.TaskKernelsTotal = threadsPerMultiprocessor;
				d.TaskKernelsCompleted = 0;

				// Synchronizing after each chunk keeps the device progress counters accurate and
				// keeps each launch short.
				for (int pNum = 0; pNum < threadsPerMultiprocessor; pNum++)
				{
					// Start thread index at current countup.

					int threadIndexStart = pNum * blocks * coresUsed;

					intVals[0] = 0;
					intVals[1] = threadIndexStart;
					intVals[2] = productI;
					intVals[3] = InputObservations[s].GetLength(1);

					gpu.CopyToDevice(intVals, GPUIntValues);

					gpu.Launch(blocks, coresUsed).FirstPassSW(GPUGridPositions, GPUGridValues, GPUGridWeights, GPUObservationPositions, GPUObservationValues, GPUObservationCells, GPUFloatValues, GPUIntValues, GPUFlatGridSkip);
					gpu.Synchronize();

					d.TaskKernelsCompleted++;
				}

				// Snapshots the first pass result into previousGrid before any correction pass
				// overwrites GPUGridValues.
				gpu.CopyFromDevice(GPUGridValues, thisPassGrid);
				gpu.CopyToDevice(thisPassGrid, previousGrid);

				// Each correction pass sends its pass number plus one, then refreshes the snapshot
				// so the next pass corrects this pass's result.
				for (int successiveCorrectionI = 1; successiveCorrectionI < Passes; successiveCorrectionI++)
				{
					d.CurrentTask = Name + " " + (s + 1).ToString() + " of " + InputObservations.Length.ToString() + " / Successive Correction Pass " + successiveCorrectionI.ToString();

					d.TaskKernelsTotal = threadsPerMultiprocessor;
					d.TaskKernelsCompleted = 0;

					for (int pNum = 0; pNum < threadsPerMultiprocessor; pNum++)
					{
						// Start thread index at current countup.

						int threadIndexStart = pNum * blocks * coresUsed;

						intVals[0] = successiveCorrectionI + 1;
						intVals[1] = threadIndexStart;
						intVals[2] = productI;
						intVals[3] = InputObservations[s].GetLength(1);

						gpu.CopyToDevice(intVals, GPUIntValues);

						gpu.Launch(blocks, coresUsed).SuccessiveCorrectionSW(GPUGridPositions, previousGrid, GPUGridValues, GPUGridWeights, GPUObservationPositions, GPUObservationValues, GPUObservationCells, GPUFloatValues, GPUIntValues, GPUFlatGridSkip);
						gpu.Synchronize();

						d.TaskKernelsCompleted++;
					}

					gpu.CopyFromDevice(GPUGridValues, thisPassGrid);
					gpu.CopyToDevice(thisPassGrid, previousGrid);
				}

				// Copies back all columns; only this group's columns changed on the device.
				gpu.CopyFromDevice(GPUGridValues, FlatGridValues);
				gpu.CopyFromDevice(GPUGridWeights, FlatGridWeights);

				// Releases the device memory and handle, and the next group acquires the device
				// again.
				gpu.FreeAll();
				gpu.Dispose();

				// Populate output structure.

				for (int x = 0; x < CellCounts[0]; x++)
				{
					for (int y = 0; y < CellCounts[1]; y++)
					{
						for (int z = 0; z < ZLayers; z++)
						{
							int flatIndex = x + y * CellCounts[0] + z * CellCounts[0] * CellCounts[1];
							
							for (int a = 0; a < InputObservations[s].GetLength(1); a++)
							{
								float val = FlatGridValues[flatIndex, productI + a];

								if (!float.IsNaN(val)) GridValues[x, y, z, productI + a] = val;
								else GridValues[x, y, z, productI + a] = float.NegativeInfinity;
							}
						}
					}
				}

				// Moves the column offset past this group's products.
				productI += InputObservations[s].GetLength(1);
			}

			Callback(this);
		}


		/// <summary>
		/// One thread per cell: the Gaussian-weighted mean of every observation within CUTOFF,
		/// weighted by exp(-d² / (SMOOTH*COARSE)²). A column with no valid observations gets NaN.
		/// </summary>
		[Cudafy]
		public static void FirstPassSW(GThread thread, float[,] GridPositions, float[,] GridValues, float[,] GridWeights,
												float[,] ObservationPositions, float[,] ObservationValues, int[] CellAssignments,
												float[] FloatParameters, int[] IntParameters, int[] Skip)
		{
			float CPARAM = FloatParameters[0];
			float COARSE = FloatParameters[1];
			float SMOOTH = FloatParameters[2];
			float CUTOFF = FloatParameters[3];

			int AVG_PASS = IntParameters[0];
			int TPOS = IntParameters[1];
			int PRODDIM = IntParameters[2];
			int PRODCOUNT = IntParameters[3];
			int CELSX = IntParameters[4];
			int CELSY = IntParameters[5];
			int CELSZ = IntParameters[6];

			int blocks = thread.gridDim.x;
			int threads = thread.blockDim.x;


			// Note: These parameters are to be fed in from the host.

			int tid = TPOS + thread.blockIdx.x * threads + thread.threadIdx.x;

			// Threads past the last cell in the final chunk do nothing.
			if (tid >= CELSX * CELSY * CELSZ) return;
			// A skipped cell gets NaN in its group's columns at the PRODDIM offset, and no
			// accumulation is done for it.
			if (Skip[tid] == 1)
			{
				for (int i = 0; i < PRODCOUNT; i++) GridValues[tid, PRODDIM + i] = float.NaN;
				return;
			}

			float distTest = 0.0f;
			float weight = 0.0f;
			float dx;
			float dy;
			float dz;

			// K² is computed once; with K = 332.5 m, an observation 500 m away gets exp(-250,000 /
			// 110,556) ≈ 0.104.
			float CUTOFFK = SMOOTH * COARSE;
			CUTOFFK = CUTOFFK * CUTOFFK;

			float CUTOFFSQ = CUTOFF * CUTOFF;

			for (int i = 0; i < ObservationValues.GetLength(0); i++)
			{
				dx = ObservationPositions[i, 0] - GridPositions[tid, 0];
				dy = ObservationPositions[i, 1] - GridPositions[tid, 1];
				dz = ObservationPositions[i, 2] - GridPositions[tid, 2];

				distTest = dx * dx + dy * dy + dz * dz;

				// Comparing squared distances rejects far observations before any square root is
				// taken.
				if (distTest > CUTOFFSQ)
				{
					continue;
				}

				distTest = GMath.Sqrt(distTest);

				weight = GMath.Exp(-(distTest * distTest) / CUTOFFK);

				// Weigh this cell's value.
				
				for (int b = 0; b < PRODCOUNT; b++)
				{
					// Excludes the missing-value sentinel from both the numerator and the weight
					// sum.
					if (ObservationValues[i, b] > -1.22E37f)
					{
						// Adds onto the uploaded grid values, which relies on the group's columns
						// starting at zero.
						GridValues[tid, PRODDIM + b] += weight * ObservationValues[i, b];
						GridWeights[tid, PRODDIM + b] += weight;
					}
				}
			}

			// Dividing by the weight sum gives the weighted mean; a zero sum gives NaN.
			for (int b = 0; b < PRODCOUNT; b++)
			{
				if (GridWeights[tid, PRODDIM + b] > 0.0f) GridValues[tid, PRODDIM + b] /= GridWeights[tid, PRODDIM + b];
				else GridValues[tid, PRODDIM + b] = Single.NaN;
			}

			return;
		}

		/// <summary>
		/// One thread per cell: it adds the weighted mean of the residuals, observation minus the
		/// previous pass value at the observation's cell, to the cell's previous value, using a
		/// radius scaled by CPARAM to the power of the pass.
		/// </summary>
		[Cudafy]
		public static void SuccessiveCorrectionSW(GThread thread, float[,] GridPositions, float[,] PreviousGridValues, float[,] GridValues, float[,] GridWeights,
												float[,] ObservationPositions, float[,] ObservationValues, int[] CellAssignments,
												float[] FloatParameters, int[] IntParameters, int[] Skip)
		{
			float CPARAM = FloatParameters[0];
			float COARSE = FloatParameters[1];
			float SMOOTH = FloatParameters[2];
			float CUTOFF = FloatParameters[3];

			int AVG_PASS = IntParameters[0];
			int TPOS = IntParameters[1];
			int PRODDIM = IntParameters[2];
			int PRODCOUNT = IntParameters[3];
			int CELSX = IntParameters[4];
			int CELSY = IntParameters[5];
			int CELSZ = IntParameters[6];

			int blocks = thread.gridDim.x;
			int threads = thread.blockDim.x;


			// Note: These parameters are to be fed in from the host.

			int tid = TPOS + thread.blockIdx.x * threads + thread.threadIdx.x;

			// Threads past the last cell in the final chunk do nothing.
			if (tid >= CELSX * CELSY * CELSZ) return;
			// A skipped cell gets NaN in its group's columns at the PRODDIM offset.
			if (Skip[tid] == 1)
			{
				for (int i = 0; i < PRODCOUNT; i++) GridValues[tid, PRODDIM + i] = float.NaN;
				return;
			}

			float distTest = 0.0f;
			float weight = 0.0f;
			float dx;
			float dy;
			float dz;

			float CUTOFFK = SMOOTH * COARSE;
			float CUTOFFSQ = CUTOFF * CUTOFF;

			// This group's columns still hold the last pass result, so they are cleared before
			// accumulating residuals.
			for (int j = 0; j < PRODCOUNT; j++)
			{
				GridValues[tid, PRODDIM + j] = 0.0f;
				GridWeights[tid, PRODDIM + j] = 0.0f;
			}

			for (int i = 0; i < ObservationValues.GetLength(0); i++)
			{
				dx = ObservationPositions[i, 0] - GridPositions[tid, 0];
				dy = ObservationPositions[i, 1] - GridPositions[tid, 1];
				dz = ObservationPositions[i, 2] - GridPositions[tid, 2];

				distTest = dx * dx + dy * dy + dz * dz;

				if (distTest > CUTOFFSQ)
				{
					continue;
				}

				distTest = GMath.Sqrt(distTest);

				// The squared radius is (SMOOTH*COARSE)^2 times CPARAM raised to AVG_PASS - 1. The
				// host sends the pass index plus one, so the first correction pass uses an
				// exponent of 1.
				weight = GMath.Exp(-1.0f * (distTest * distTest) / (GMath.Pow(CPARAM, AVG_PASS - 1) * CUTOFFK * CUTOFFK));

				// Weigh this cell's value.
				if (CellAssignments[i] != -1)
				{
					for (int b = 0; b < PRODCOUNT; b++)
					{
						if (ObservationValues[i, b] > -1.22E37f)
						{
							// The residual uses the previous value of the cell that contains the
							// observation, not an interpolated value.
							GridValues[tid, PRODDIM + b] += weight * (ObservationValues[i, b] - PreviousGridValues[CellAssignments[i], PRODDIM + b]);
							GridWeights[tid, PRODDIM + b] += weight;
						}
					}
				}
			}

			for (int b = 0; b < PRODCOUNT; b++)
			{
				// Previous 30 with residuals +2 and -1 at equal weights gives 30.5. A cell with no
				// valid observation in range becomes NaN even if the previous pass had a value.
				if (GridWeights[tid, PRODDIM + b] > 0.0f) GridValues[tid, PRODDIM + b] = PreviousGridValues[tid, PRODDIM + b] + GridValues[tid, PRODDIM + b] / GridWeights[tid, PRODDIM + b];
				else GridValues[tid, PRODDIM + b] = Single.NaN;
			}

			return;
		}

		#endregion

		#region Accessory Members

		/// <summary>
		/// Returns a constant 0; progress is reported through the device's kernel counters during
		/// Launch.
		/// </summary>
		public override double GetProgress()
		{
			return 0.0;
		}

		/// <summary>
		/// Returns -1; completed launches are counted on the device object instead.
		/// </summary>
		public override int GetCompletedKernels()
		{
			return -1;
		}

		/// <summary>
		/// Returns -1; total launches are set on the device object instead.
		/// </summary>
		public override int GetTotalKernels()
		{
			return -1;
		}

		/// <summary>
		/// Returns the label built in the constructor.
		/// </summary>
		public override string GetName()
		{
			return Name;
		}

		#endregion
	}
}
