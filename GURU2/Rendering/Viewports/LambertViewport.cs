/*
 * Converts between screen pixels and latitude/longitude through a Lambert projection centred on
 * the view origin. It also keeps lookup textures and per-feature visibility textures in step with
 * the view. Move, Zoom and SetLocation change Origin or MetersPerPixel, rebuild the projection,
 * rebuild the LambertCache, then request a visibility pass. At most one thread runs that pass at a
 * time; this is coordinated by FeaturesInvalid and ThreadActive under lock(this). The pass queries
 * the shapefile and placemark spatial indexes for the visible box and publishes 0/1 float grids.
 * Replaced textures are disposed only after their successors are assigned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GURU.Core;
using GURU.Core.Threading;
using GURU2.GIS;
using GURU2.GIS.Projections;
using GURU2.GIS.RTree;
using Point = System.Windows.Point;
using GURU2.Utilities;

namespace GURU2.Rendering.Viewports
{
	/// <summary>
	/// Samples rho across a latitude band, relative to the band's midpoint, and for narrow views
	/// also samples the sine and cosine of n times the longitude offset. Each set of samples is
	/// uploaded as a texture. The bounds are stored multiplied by fixed factors; LonFactor is the
	/// reciprocal of the scaled full width.
	/// </summary>
	public class LambertCache
	{
		public const int EntriesPerRow = 1024;

		public double Height;

		public int SouthBound;

		public int NorthBound;

		public double CenterRho;

		public TextureObject2D RhoTexture;

		public bool CacheTrig;

		public double HalfWidth;

		public int LonBound;

		public float LonFactor;

		public TextureObject2D SinTexture;

		public TextureObject2D CosTexture;

		public LambertCache(Lambert projection, double SLat, double NLat, double HalfLonWidth)
		{
			SouthBound = (int)(SLat * 23860929.422222223);
			NorthBound = (int)(NLat * 23860929.422222223);
			Height = (NLat - SLat) * 23860929.422222223;
			CenterRho = projection.GetRho(AngleMath.Radians(SLat + (NLat - SLat) / 2.0));
			// Sample i lies at SLat + i*Range/1024, so the last sample falls one step short of
			// NLat.
			int sampleCount = 1024;
			float[] pArr = new float[sampleCount];
			float[] sArr = new float[sampleCount];
			float[] cArr = new float[sampleCount];
			double Range = NLat - SLat;
			double pStep = Range / sampleCount;
			// Below 10 degrees of half width the trig tables are built; otherwise CacheTrig,
			// HalfWidth, LonBound and LonFactor keep their defaults and only RhoTexture is
			// created.
			if (HalfLonWidth < 10.0)
			{
				HalfWidth = HalfLonWidth;
				LonBound = (int)(11930464.711111112 * HalfLonWidth);
				LonFactor = (float)(1.0 / (11930464.711111112 * HalfLonWidth * 2.0));
				CacheTrig = true;
			}
			double aStep = HalfLonWidth * 2.0 / sampleCount;
			// Each iteration writes only its own index, so no locking is needed. Trig sample i
			// uses the longitude offset -HalfLonWidth + i*2*HalfLonWidth/1024.
			Parallel.For(0, sampleCount, delegate(int i)
			{
				pArr[i] = (float)(projection.GetRho(AngleMath.Radians(SLat + pStep * i)) - CenterRho);
				if (CacheTrig)
				{
					double x = AngleMath.Radians(projection.n * (0.0 - HalfLonWidth + aStep * i));
					sArr[i] = (float)Math.Sin(x);
					cArr[i] = (float)Math.Cos(x);
				}
			});
			// Samples fill one column of EntriesPerRow rows before the next column starts. With
			// 1024 samples there is a single column, and sample 1023 lands at row 1023, column 0.
			int columnCount = (int)Math.Ceiling(sampleCount * 1.0 / EntriesPerRow);
			float[,] rhoTable = new float[EntriesPerRow, columnCount];
			float[,] sinTable = new float[EntriesPerRow, columnCount];
			float[,] cosTable = new float[EntriesPerRow, columnCount];
			int column = 0;
			int row = 0;
			for (int j = 0; j < pArr.Length; j++)
			{
				rhoTable[row, column] = pArr[j];
				if (CacheTrig)
				{
					sinTable[row, column] = sArr[j];
					cosTable[row, column] = cArr[j];
				}
				row++;
				if (row == EntriesPerRow)
				{
					row = 0;
					column++;
				}
			}
			RhoTexture = new TextureObject2D(rhoTable);
			if (CacheTrig)
			{
				SinTexture = new TextureObject2D(sinTable);
				CosTexture = new TextureObject2D(cosTable);
			}
		}
	}

	public class LambertViewport : Viewport
	{
		/// <summary>
		/// Rebuilt whenever Origin changes, because ClientToSpatial measures projected metres from
		/// the view centre rather than subtracting Origin.
		/// </summary>
		public Lambert projection;

		public LambertCache pCache;

		/// <summary>
		/// Keyed by shapefile Name. Each entry is a 4096-row grid holding 1 for records inside the
		/// visible box.
		/// </summary>
		public Dictionary<string, TextureObject2D> VisibilityTextures_SHP;

		/// <summary>
		/// One texture per entry of Geographer.PlacemarkSets, kept in the same order.
		/// </summary>
		public List<TextureObject2D> VisibilityTextures_PLC;

		/// <summary>
		/// Cleared at the start of each visibility pass and set by every request. ThreadActive
		/// marks that some thread is inside UpdateVisibleFeatures.
		/// </summary>
		private volatile bool FeaturesInvalid = false;

		private volatile bool ThreadActive = false;

		public readonly double MinMPP = 0.1;

		public readonly double MaxMPP = 15000.0;

		public LambertViewport(ViewportSet Parent, Point Origin, double Scale)
		{
			this.Parent = Parent;
			this.Origin = Origin;
			MetersPerPixel = Scale;
			projection = new Lambert(Origin.Y, Origin.X, Origin.Y);
			TickLabel = Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[2] { 1f, -1f }, new float[2] { -3f, 3f }, "1km ticks", Renderer.BaseScaleLabelFontSize, LabelAnchorPoint.BottomRight);
			TickLabelBackground = new OverlayPrimitiveGeometry(new float[2] { 1f, -1f }, new float[2]
			{
				(0f - (TickLabel.PointWidth + 6f)) * Renderer.BaseScaleLabelFontSize / 12f,
				0f
			}, new float[2]
			{
				(TickLabel.PointWidth + 6f) * Renderer.BaseScaleLabelFontSize / 12f,
				Renderer.BaseScaleLabelFontSize + 5f
			}, new float[2], new float[4] { 0f, 0f, 0f, 0.5f });
		}

		/// <summary>
		/// With toSave, only Origin and MetersPerPixel are copied. Otherwise the projection and
		/// labels are rebuilt, and each source visibility texture is cloned, keeping its key or
		/// list position.
		/// </summary>
		public LambertViewport(ViewportSet Parent, LambertViewport src, bool toSave = false)
		{
			this.Parent = Parent;
			Origin = src.Origin;
			MetersPerPixel = src.MetersPerPixel;
			if (!toSave)
			{
				projection = new Lambert(Origin.Y, Origin.X, Origin.Y);
				TickLabel = Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[2] { 1f, -1f }, new float[2] { -3f, 3f }, "1km ticks", Renderer.BaseScaleLabelFontSize, LabelAnchorPoint.BottomRight);
				TickLabelBackground = new OverlayPrimitiveGeometry(new float[2] { 1f, -1f }, new float[2]
				{
					(0f - (TickLabel.PointWidth + 6f)) * Renderer.BaseScaleLabelFontSize / 12f,
					0f
				}, new float[2]
				{
					(TickLabel.PointWidth + 6f) * Renderer.BaseScaleLabelFontSize / 12f,
					Renderer.BaseScaleLabelFontSize + 5f
				}, new float[2], new float[4] { 0f, 0f, 0f, 0.5f });
				VisibilityTextures_SHP = new Dictionary<string, TextureObject2D>();
				foreach (KeyValuePair<string, TextureObject2D> item in src.VisibilityTextures_SHP)
				{
					VisibilityTextures_SHP.Add(item.Key, item.Value.Clone());
				}
				VisibilityTextures_PLC = new List<TextureObject2D>();
				foreach (TextureObject2D texture in src.VisibilityTextures_PLC)
				{
					VisibilityTextures_PLC.Add(texture.Clone());
				}
			}
		}

		/// <summary>
		/// Reads origin longitude, origin latitude and scale as three doubles, in that order.
		/// </summary>
		public LambertViewport(ViewportSet Parent, BinaryReader br)
		{
			this.Parent = Parent;
			Origin = new Point(br.ReadDouble(), br.ReadDouble());
			MetersPerPixel = br.ReadDouble();
		}

		/// <summary>
		/// Scale is constrained before the caches are rebuilt, because the cache extent depends on
		/// MetersPerPixel. Features are then recomputed on the calling thread, or by the running
		/// worker if one is active.
		/// </summary>
		public override void Refresh(Size ClientSize)
		{
			ConstrainByArc(ClientSize);
			UpdateCaches();
			RefreshVisibleFeatures();
		}

		/// <summary>
		/// Same as Refresh(Size), but it constrains against the parent's largest render surface.
		/// </summary>
		public void Refresh()
		{
			ConstrainByArc(Parent.GetMaxRenderSurfaceSize());
			UpdateCaches();
			RefreshVisibleFeatures();
		}

		/// <summary>
		/// If a worker is already active, it will see the flag and run another pass, so this call
		/// returns. Otherwise the calling thread claims the role and computes synchronously.
		/// </summary>
		private void RefreshVisibleFeatures()
		{
			lock (this)
			{
				FeaturesInvalid = true;
				if (ThreadActive)
				{
					return;
				}
				ThreadActive = true;
			}
			UpdateVisibleFeatures();
		}

		/// <summary>
		/// Like RefreshVisibleFeatures, but the pass runs on a ThreadManager thread, so Move, Zoom
		/// and SetLocation return immediately.
		/// </summary>
		private void UpdateVisibleFeaturesAsync()
		{
			lock (this)
			{
				FeaturesInvalid = true;
				if (!ThreadActive)
				{
					ThreadActive = true;
					Wrapper<bool> ThreadCompleteFlag = new Wrapper<bool>();
					ThreadManager.LaunchThread(UpdateVisibleFeatures, ref ThreadCompleteFlag, "visible features");
				}
			}
		}

		private void UpdateVisibleFeatures()
		{
			// The flag is cleared before the work starts, so a request that arrives mid-pass
			// causes one more pass with the newer view.
			while (FeaturesInvalid)
			{
				FeaturesInvalid = false;
				Size MaxRenderSurfaceSize = Parent.GetMaxRenderSurfaceSize();
				MaxRenderSurfaceSize = new Size(MaxRenderSurfaceSize.Width, MaxRenderSurfaceSize.Height);
				double[] bottomLeft = ClientToSpatial(MaxRenderSurfaceSize, new Point(0.0, MaxRenderSurfaceSize.Height));
				double[] bottomRight = ClientToSpatial(MaxRenderSurfaceSize, new Point(MaxRenderSurfaceSize.Width, MaxRenderSurfaceSize.Height));
				double[] topLeft = ClientToSpatial(MaxRenderSurfaceSize, new Point(0.0, 0.0));
				double[] topRight = ClientToSpatial(MaxRenderSurfaceSize, new Point(MaxRenderSurfaceSize.Width, 0.0));
				double[] bottomCenter = ClientToSpatial(MaxRenderSurfaceSize, new Point(MaxRenderSurfaceSize.Width / 2.0, MaxRenderSurfaceSize.Height));
				double[] topCenter = ClientToSpatial(MaxRenderSurfaceSize, new Point(MaxRenderSurfaceSize.Width / 2.0, 0.0));
				double northLat;
				double eastLon;
				double westLon;
				double southLat;
				// With a positive standard parallel, parallels bow toward the pole. The top centre
				// is therefore taken as north, a bottom corner as south, and the top corners as
				// the longitude limits; the other branch mirrors this.
				if (projection.StandardParallel0 > 0.0)
				{
					northLat = topCenter[1];
					eastLon = topRight[0];
					westLon = topLeft[0];
					southLat = bottomLeft[1];
				}
				else
				{
					southLat = bottomCenter[1];
					eastLon = bottomRight[0];
					westLon = bottomLeft[0];
					northLat = topLeft[1];
				}
				Dictionary<string, TextureObject2D> Result = new Dictionary<string, TextureObject2D>();
				for (int i = 0; i < Geographer.ShapefilePackages.Count; i++)
				{
					ShapefileMetadata shapefileMetadata = Geographer.ShapefilePackages[i];
					if (!shapefileMetadata.LoadGeometry || shapefileMetadata.SpatialIndex == null)
					{
						continue;
					}
					List<int> intersecting;
					// westLon > eastLon means the box crosses the antimeridian, so the query is split
					// into [westLon, 180] and [-180, eastLon].
					if (westLon > eastLon)
					{
						intersecting = shapefileMetadata.SpatialIndex.Intersects(new Rectangle((float)westLon, (float)southLat, 180f, (float)northLat, 0f, 0f));
						intersecting = intersecting.Concat(shapefileMetadata.SpatialIndex.Intersects(new Rectangle(-180f, (float)southLat, (float)eastLon, (float)northLat, 0f, 0f))).ToList();
					}
					else
					{
						intersecting = shapefileMetadata.SpatialIndex.Intersects(new Rectangle((float)westLon, (float)southLat, (float)eastLon, (float)northLat, 0f, 0f));
					}
					// Record numbers are 1-based. Example: with 5000 records the grid has 2
					// columns, and record 5000 becomes index 4999, column 1, row 903.
					int rowsPerColumn = 4096;
					int columnCount = (int)Math.Ceiling(shapefileMetadata.Records * 1.0 / rowsPerColumn);
					float[,] visibility = new float[rowsPerColumn, columnCount];
					int column = 0;
					int row = 0;
					foreach (int item in intersecting)
					{
						int recordNumber = shapefileMetadata.SpatialIndexIDMap[item];
						int recordIndex = recordNumber - 1;
						column = (int)(recordIndex * 1.0 / rowsPerColumn);
						row = recordIndex - column * rowsPerColumn;
						visibility[row, column] = 1f;
					}
					// Add throws if two loaded packages share a Name.
					Result.Add(shapefileMetadata.Name, new TextureObject2D(visibility));
				}
				Dictionary<string, TextureObject2D> oldVisibilityTextures_SHP = VisibilityTextures_SHP;
				VisibilityTextures_SHP = Result;
				double counterclockwiseAzimuthalSeparation = AngleMath.GetCounterclockwiseAzimuthalSeparation(eastLon, westLon);
				double latitudeSpan = northLat - southLat;
				// The visible box is split into 5x5 cells, and each cell keeps its two most
				// populous placemarks. At most 50 placemarks per set are marked, spread across the
				// view.
				int cellRows = 5;
				int cellColumns = 5;
				double cellWidth = counterclockwiseAzimuthalSeparation / cellColumns;
				double cellHeight = latitudeSpan / cellRows;
				List<TextureObject2D> placemarkTextures = new List<TextureObject2D>();
				for (int j = 0; j < Geographer.PlacemarkSets.Count; j++)
				{
					int rowsPerColumn = 4096;
					int columnCount = (int)Math.Ceiling(Geographer.PlacemarkSets[j].Entries.Count * 1.0 / rowsPerColumn);
					float[,] visibility = new float[rowsPerColumn, columnCount];
					int column = 0;
					int row = 0;
					for (int k = 0; k < cellColumns; k++)
					{
						double cellWest = westLon + cellWidth * k;
						double cellEast = westLon + cellWidth * k + cellWidth;
						// Cell edges past 180 wrap around. Example: with westLon 170 and cellWidth
						// 4, cell 2 spans 178 to -178, so cellWest > cellEast and the query is
						// split.
						cellWest = ((cellWest > 180.0) ? (cellWest - 360.0) : cellWest);
						cellEast = ((cellEast > 180.0) ? (cellEast - 360.0) : cellEast);
						for (int l = 0; l < cellRows; l++)
						{
							double top = southLat + cellHeight * l + cellHeight;
							double bottom = southLat + cellHeight * l;
							List<PlacemarkEntry> placemarks;
							if (cellWest > cellEast)
							{
								placemarks = Geographer.PlacemarkSets[j].SpatialIndex.Intersects(new Rectangle((float)cellWest, (float)bottom, 180f, (float)top, 0f, 0f));
								placemarks = placemarks.Concat(Geographer.PlacemarkSets[j].SpatialIndex.Intersects(new Rectangle(-180f, (float)bottom, (float)cellEast, (float)top, 0f, 0f))).ToList();
							}
							else
							{
								placemarks = Geographer.PlacemarkSets[j].SpatialIndex.Intersects(new Rectangle((float)cellWest, (float)bottom, (float)cellEast, (float)top, 0f, 0f));
							}
							placemarks = placemarks.OrderByDescending((PlacemarkEntry e) => e.Population).Take(2).ToList();
							for (int m = 0; m < placemarks.Count; m++)
							{
								PlacemarkEntry placemarkEntry = placemarks[m];
								// Placemark IDs are used directly as 0-based indexes.
								int placemarkIndex = placemarkEntry.ID;
								column = (int)(placemarkIndex * 1.0 / rowsPerColumn);
								row = placemarkIndex - column * rowsPerColumn;
								visibility[row, column] = 1f;
							}
						}
					}
					placemarkTextures.Add(new TextureObject2D(visibility));
				}
				List<TextureObject2D> oldVisibilityTextures_PLC = VisibilityTextures_PLC;
				VisibilityTextures_PLC = placemarkTextures;
				// The rerender is requested while the new textures are in place and before the old
				// ones are disposed.
				Parent.RerenderAttached();
				if (oldVisibilityTextures_SHP != null)
				{
					foreach (TextureObject2D texture in oldVisibilityTextures_SHP.Values)
					{
						texture.Dispose();
					}
				}
				if (oldVisibilityTextures_PLC != null)
				{
					foreach (TextureObject2D texture in oldVisibilityTextures_PLC)
					{
						texture.Dispose();
					}
				}
				// Requests that arrive during the pause are handled together by the next pass.
				Thread.Sleep(10);
			}
			// The loop test runs outside the lock, so a request may arrive after the loop exits
			// while ThreadActive is still true, and that request returns without starting work.
			// This check relaunches the pass asynchronously in that case.
			lock (this)
			{
				ThreadActive = false;
				if (FeaturesInvalid)
				{
					UpdateVisibleFeaturesAsync();
				}
			}
		}

		/// <summary>
		/// x = (X - Width/2)*scale and y = (Height/2 - Y)*scale, measured from the projection
		/// centre. Returns [longitude, latitude], with longitude wrapped once into -180..180.
		/// </summary>
		public override double[] ClientToSpatial(Size ClientSize, Point Coordinates)
		{
			double x = (0.0 - ClientSize.Width * 0.5 * MetersPerPixel) + Coordinates.X * MetersPerPixel;
			double y = (0.0 - ClientSize.Height * 0.5 * MetersPerPixel) + (ClientSize.Height - Coordinates.Y) * MetersPerPixel;
			double[] geographicCoordinates = projection.GetGeographicCoordinates(x, y);
			if (geographicCoordinates[0] < -180.0)
			{
				geographicCoordinates[0] += 360.0;
			}
			if (geographicCoordinates[0] > 180.0)
			{
				geographicCoordinates[0] -= 360.0;
			}
			return geographicCoordinates;
		}

		public override double[] SpatialToClient(Size ClientSize, Point Coordinates)
		{
			// GetProjectedCoordinates takes latitude first, while Coordinates.X holds longitude.
			double[] projectedCoordinates = projection.GetProjectedCoordinates(Coordinates.Y, Coordinates.X);
			double clientX = (projectedCoordinates[0] - (0.0 - ClientSize.Width * 0.5 * MetersPerPixel)) / MetersPerPixel;
			double clientY = ClientSize.Height - (projectedCoordinates[1] - (0.0 - ClientSize.Height * 0.5 * MetersPerPixel)) / MetersPerPixel;
			return new double[2] { clientX, clientY };
		}

		/// <summary>
		/// MPP is used as given, without Zoom's MinMPP/MaxMPP or arc limits. The projection is
		/// rebuilt before UpdateCaches because the cache reads it.
		/// </summary>
		public void SetLocation(double newLon, double newLat, double MPP)
		{
			if (newLon > 180.0)
			{
				newLon -= 360.0;
			}
			if (newLon < -180.0)
			{
				newLon += 360.0;
			}
			Origin = new Point(newLon, newLat);
			projection = new Lambert(Origin.Y, Origin.X, Origin.Y);
			MetersPerPixel = MPP;
			UpdateCaches();
			UpdateVisibleFeaturesAsync();
			OpenStreetMap.TriggerSampling();
		}

		/// <summary>
		/// Both pointer positions are inverted through the current projection, and Origin shifts by
		/// their signed difference. Latitude is kept 10 degrees plus half the screen arc away from
		/// the poles. At 600 pixels high and 1000 m per pixel, half the arc is about 2.7 degrees,
		/// so latitude stays within ±77.3.
		/// </summary>
		public override void Move(Size ClientSize, Point Last, Point Current)
		{
			double lastX = (0.0 - ClientSize.Width * 0.5 * MetersPerPixel) + Last.X * MetersPerPixel;
			double lastY = (0.0 - ClientSize.Height * 0.5 * MetersPerPixel) + (ClientSize.Height - Last.Y) * MetersPerPixel;
			double currentX = (0.0 - ClientSize.Width * 0.5 * MetersPerPixel) + Current.X * MetersPerPixel;
			double currentY = (0.0 - ClientSize.Height * 0.5 * MetersPerPixel) + (ClientSize.Height - Current.Y) * MetersPerPixel;
			double[] lastGeographic = projection.GetGeographicCoordinates(lastX, lastY);
			double[] currentGeographic = projection.GetGeographicCoordinates(currentX, currentY);
			double lonShift = AngleMath.GetSignedAzimuthalSeparation(currentGeographic[0], lastGeographic[0]);
			double latShift = AngleMath.GetSignedAzimuthalSeparation(currentGeographic[1], lastGeographic[1]);
			double poleMargin = 10.0;
			double metersPerCircle = 4.003017359204114E+07;
			double halfScreenArc = 0.5 * ClientSize.Height * MetersPerPixel / metersPerCircle;
			halfScreenArc *= 360.0;
			double maxLatitude = 90.0 - poleMargin - halfScreenArc;
			double newLon = Origin.X + lonShift;
			if (newLon > 180.0)
			{
				newLon -= 360.0;
			}
			if (newLon < -180.0)
			{
				newLon += 360.0;
			}
			double newLat = Origin.Y + latShift;
			if (newLat > maxLatitude)
			{
				newLat = maxLatitude;
			}
			if (newLat < -1.0 * maxLatitude)
			{
				newLat = -1.0 * maxLatitude;
			}
			Origin = new Point(newLon, newLat);
			projection = new Lambert(Origin.Y, Origin.X, Origin.Y);
			UpdateCaches();
			UpdateVisibleFeaturesAsync();
			OpenStreetMap.TriggerSampling();
		}

		/// <summary>
		/// After the scale is clamped, the origin latitude is held inside Move's pole limit. Origin
		/// then shifts by how far the geographic point under the cursor moved, so that point stays
		/// roughly in place.
		/// </summary>
		public override void Zoom(Size ClientSize, Point Coordinates, double ZoomAmount)
		{
			double[] before = ClientToSpatial(ClientSize, Coordinates);
			MetersPerPixel *= 1.0 + ZoomAmount;
			if (MetersPerPixel < MinMPP)
			{
				MetersPerPixel = MinMPP;
			}
			if (MetersPerPixel > MaxMPP)
			{
				MetersPerPixel = MaxMPP;
			}
			ConstrainByArc(ClientSize);
			double poleMargin = 10.0;
			double metersPerCircle = 4.003017359204114E+07;
			double halfScreenArc = 0.5 * ClientSize.Height * MetersPerPixel / metersPerCircle;
			halfScreenArc *= 360.0;
			double maxLatitude = 90.0 - poleMargin - halfScreenArc;
			// Zero and negative latitudes take the southern check.
			if (!(Origin.Y > 0.0))
			{
				if (Origin.Y < maxLatitude * -1.0)
				{
					Origin = new Point(Origin.X, maxLatitude * -1.0);
					projection = new Lambert(Origin.Y, Origin.X, Origin.Y);
				}
			}
			else if (Origin.Y > maxLatitude)
			{
				Origin = new Point(Origin.X, maxLatitude);
				projection = new Lambert(Origin.Y, Origin.X, Origin.Y);
			}
			double[] after = ClientToSpatial(ClientSize, Coordinates);
			Origin = new Point(Origin.X - (after[0] - before[0]), Origin.Y - (after[1] - before[1]));
			projection = new Lambert(Origin.Y, Origin.X, Origin.Y);
			UpdateCaches();
			UpdateVisibleFeaturesAsync();
			OpenStreetMap.TriggerSampling();
		}

		public override void RegisterClick(Size ClientSize, Point Coordinates)
		{
			double[] spatial = ClientToSpatial(ClientSize, Coordinates);
			LastClick = new Point(spatial[0], spatial[1]);
		}

		public override string GetCoordinateString(Size ClientSize, Point Coordinates)
		{
			double[] spatial = ClientToSpatial(ClientSize, Coordinates);
			return spatial[1].ToString("0.000000") + " " + spatial[0].ToString("0.000000");
		}

		/// <summary>
		/// One point is 1/72 inch, and a metre is 39.3701 inches, so a point is about 0.000352778
		/// m. At 1 m per pixel this returns about 2834.6.
		/// </summary>
		public double GetScaleDenominator()
		{
			double inchesPerPoint = 1.0 / 72.0;
			double metersPerPoint = inchesPerPoint / 39.3701;
			return MetersPerPixel / metersPerPoint;
		}

		public void UpdateCaches()
		{
			Size maxRenderSurfaceSize = Parent.GetMaxRenderSurfaceSize();
			UpdateGeodesyCache(maxRenderSurfaceSize);
		}

		public void UpdateGeodesyCache(Size MaxSize)
		{
			// The band is the origin latitude ± the arc of the full surface height, at least 5
			// degrees and at most ±89. Example: 1000 pixels at 100 m per pixel is about 0.9
			// degrees, raised to 5, so at latitude 45 the band is 40 to 50.
			double arc = GetArcLength((0.0 + MaxSize.Height) * MetersPerPixel);
			if (arc < 5.0)
			{
				arc = 5.0;
			}
			double northLat = Origin.Y + arc;
			double southLat = Origin.Y - arc;
			northLat = Math.Min(northLat, 89.0);
			southLat = Math.Max(southLat, -89.0);
			double[] bottomLeft = ClientToSpatial(MaxSize, new Point(0.0, MaxSize.Height));
			double[] topLeft = ClientToSpatial(MaxSize, new Point(0.0, 0.0));
			// Takes the larger separation from the reference longitude to either left corner.
			// Values above 225 are folded by 360 and then made positive.
			double halfLonWidth = Math.Max(AngleMath.GetAzimuthalSeparation(projection.ReferenceLongitude, bottomLeft[0]), AngleMath.GetAzimuthalSeparation(projection.ReferenceLongitude, topLeft[0]));
			if (halfLonWidth > 225.0)
			{
				halfLonWidth -= 360.0;
			}
			halfLonWidth = Math.Abs(halfLonWidth);
			// Sine and cosine textures exist only when CacheTrig was set, so only then are they
			// disposed.
			LambertCache oldCache = pCache;
			pCache = new LambertCache(projection, southLat, northLat, halfLonWidth);
			if (oldCache != null)
			{
				oldCache.RhoTexture.Dispose();
				if (oldCache.CacheTrig)
				{
					oldCache.SinTexture.Dispose();
					oldCache.CosTexture.Dispose();
				}
			}
		}

		/// <summary>
		/// Caps half the screen arc at 30 degrees by shrinking MetersPerPixel. Example: 1000 pixels
		/// at 15000 m per pixel gives about 67.4 degrees, so the scale falls to about 6672.
		/// </summary>
		private void ConstrainByArc(Size ClientSize)
		{
			double metersPerCircle = 4.003017359204114E+07;
			double halfScreenArc = 0.5 * ClientSize.Height * MetersPerPixel / metersPerCircle;
			halfScreenArc *= 360.0;
			double maxHalfArc = 30.0;
			if (halfScreenArc > maxHalfArc)
			{
				MetersPerPixel *= maxHalfArc / halfScreenArc;
				Parent.RerenderAttached();
			}
		}

		/// <summary>
		/// A quarter of metersPerCircle converts to 90 degrees.
		/// </summary>
		private double GetArcLength(double Meters)
		{
			double metersPerCircle = 4.003017359204114E+07;
			double degrees = Meters / metersPerCircle;
			degrees *= 360.0;
			return degrees;
		}
	}
}
