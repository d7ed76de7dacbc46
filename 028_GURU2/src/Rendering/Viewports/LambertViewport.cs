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
	/// Lookup tables for a latitude band, stored as textures of 1024 rows per column. Entry i is
	/// sampled at SLat + i*(NLat-SLat)/1024, so the last entry falls one step short of NLat.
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
			// SouthBound, NorthBound and Height share one scale factor, so Height equals
			// NorthBound - SouthBound up to truncation.
			SouthBound = (int)(SLat * 23860929.422222223);
			NorthBound = (int)(NLat * 23860929.422222223);
			Height = (NLat - SLat) * 23860929.422222223;
			CenterRho = projection.GetRho(AngleMath.Radians(SLat + (NLat - SLat) / 2.0));
			int num = 1024;
			float[] pArr = new float[num];
			float[] sArr = new float[num];
			float[] cArr = new float[num];
			double Range = NLat - SLat;
			double pStep = Range / (double)num;
			// Sin and cos tables are built only for a half-width under 10 degrees. Otherwise
			// HalfWidth, LonBound and LonFactor stay zero and SinTexture and CosTexture stay null,
			// so callers must check CacheTrig first.
			if (HalfLonWidth < 10.0)
			{
				HalfWidth = HalfLonWidth;
				LonBound = (int)(11930464.711111112 * HalfLonWidth);
				// LonFactor is the reciprocal of twice LonBound's scaled width, so it maps the
				// full width 2*HalfLonWidth onto 1.
				LonFactor = (float)(1.0 / (11930464.711111112 * HalfLonWidth * 2.0));
				CacheTrig = true;
			}
			double aStep = HalfLonWidth * 2.0 / (double)num;
			// Each iteration writes only its own index, and CacheTrig is fixed before the loop, so
			// no locking is needed. Rho is stored relative to CenterRho, which keeps the float
			// values near zero.
			Parallel.For(0, num, delegate(int i)
			{
				pArr[i] = (float)(projection.GetRho(AngleMath.Radians(SLat + pStep * (double)i)) - CenterRho);
				if (CacheTrig)
				{
					// Angle samples start at -HalfLonWidth and step by 2*HalfLonWidth/1024; each
					// is multiplied by projection.n before sin and cos.
					double x = AngleMath.Radians(projection.n * (0.0 - HalfLonWidth + aStep * (double)i));
					sArr[i] = (float)Math.Sin(x);
					cArr[i] = (float)Math.Cos(x);
				}
			});
			// Entry j goes to row j % 1024 and column j / 1024. With 1024 entries this gives a
			// single column.
			int num2 = (int)Math.Ceiling((double)num * 1.0 / 1024.0);
			float[,] array = new float[1024, num2];
			float[,] array2 = new float[1024, num2];
			float[,] array3 = new float[1024, num2];
			int num3 = 0;
			int num4 = 0;
			for (int j = 0; j < pArr.Length; j++)
			{
				array[num4, num3] = pArr[j];
				if (CacheTrig)
				{
					array2[num4, num3] = sArr[j];
					array3[num4, num3] = cArr[j];
				}
				num4++;
				if (num4 == 1024)
				{
					num4 = 0;
					num3++;
				}
			}
			RhoTexture = new TextureObject2D(array);
			if (CacheTrig)
			{
				SinTexture = new TextureObject2D(array2);
				CosTexture = new TextureObject2D(array3);
			}
		}
	}

	/// <summary>
	/// The projection is rebuilt from Origin whenever Origin changes. ClientToSpatial and
	/// SpatialToClient treat the screen centre as projected (0,0).
	/// </summary>
	public class LambertViewport : Viewport
	{
		public Lambert projection;

		public LambertCache pCache;

		public Dictionary<string, TextureObject2D> VisibilityTextures_SHP;

		public List<TextureObject2D> VisibilityTextures_PLC;

		/// <summary>
		/// Shared between the calling thread and the feature worker; volatile so each sees the
		/// other's writes.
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
				(float)Renderer.BaseScaleLabelFontSize + 5f
			}, new float[2], new float[4] { 0f, 0f, 0f, 0.5f });
		}

		/// <summary>
		/// With toSave set, only Origin and scale are copied; projection, labels and visibility
		/// textures stay unset.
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
					(float)Renderer.BaseScaleLabelFontSize + 5f
				}, new float[2], new float[4] { 0f, 0f, 0f, 0.5f });
				// Entries go through Clone instead of sharing src's references, because
				// UpdateVisibleFeatures disposes the textures it replaces.
				VisibilityTextures_SHP = new Dictionary<string, TextureObject2D>();
				foreach (KeyValuePair<string, TextureObject2D> item in src.VisibilityTextures_SHP)
				{
					VisibilityTextures_SHP.Add(item.Key, item.Value.Clone());
				}
				VisibilityTextures_PLC = new List<TextureObject2D>();
				foreach (TextureObject2D item2 in src.VisibilityTextures_PLC)
				{
					VisibilityTextures_PLC.Add(item2.Clone());
				}
			}
		}

		/// <summary>
		/// Reads Origin X, Origin Y, then MetersPerPixel; the writer must use the same order.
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

		public void Refresh()
		{
			ConstrainByArc(Parent.GetMaxRenderSurfaceSize());
			UpdateCaches();
			RefreshVisibleFeatures();
		}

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
		/// The lock makes the ThreadActive check and set one step, so this method launches at most
		/// one worker at a time.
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
			// Each pass projects the screen corners and edge midpoints of the largest render
			// surface to get a latitude/longitude box around the view.
			while (FeaturesInvalid)
			{
				FeaturesInvalid = false;
				Size MaxRenderSurfaceSize = Parent.GetMaxRenderSurfaceSize();
				MaxRenderSurfaceSize = new Size(MaxRenderSurfaceSize.Width, MaxRenderSurfaceSize.Height);
				double[] array = ClientToSpatial(MaxRenderSurfaceSize, new Point(0.0, MaxRenderSurfaceSize.Height));
				double[] array2 = ClientToSpatial(MaxRenderSurfaceSize, new Point(MaxRenderSurfaceSize.Width, MaxRenderSurfaceSize.Height));
				double[] array3 = ClientToSpatial(MaxRenderSurfaceSize, new Point(0.0, 0.0));
				double[] array4 = ClientToSpatial(MaxRenderSurfaceSize, new Point(MaxRenderSurfaceSize.Width, 0.0));
				double[] array5 = ClientToSpatial(MaxRenderSurfaceSize, new Point(MaxRenderSurfaceSize.Width / 2.0, MaxRenderSurfaceSize.Height));
				double[] array6 = ClientToSpatial(MaxRenderSurfaceSize, new Point(MaxRenderSurfaceSize.Width / 2.0, 0.0));
				double lat3;
				double lon4;
				double lon3;
				double lat4;
				// On a conic view the pole-ward screen edge spans the widest longitude range and
				// reaches its extreme latitude at its midpoint. So in the north the north bound
				// comes from the top centre and the longitudes from the top corners, and in the
				// south the south bound and the longitudes come from the bottom edge.
				if (projection.StandardParallel0 > 0.0)
				{
					lat3 = array6[1];
					lon4 = array4[0];
					lon3 = array3[0];
					lat4 = array[1];
				}
				else
				{
					lat4 = array5[1];
					lon4 = array2[0];
					lon3 = array[0];
					lat3 = array3[1];
				}
				Dictionary<string, TextureObject2D> Result = new Dictionary<string, TextureObject2D>();
				for (int i = 0; i < Geographer.ShapefilePackages.Count; i++)
				{
					ShapefileMetadata shapefileMetadata = Geographer.ShapefilePackages[i];
					if (!shapefileMetadata.LoadGeometry || shapefileMetadata.SpatialIndex == null)
					{
						continue;
					}
					List<int> list;
					// lon3 > lon4 means the box crosses the antimeridian, so the query is split
					// into [lon3, 180] and [-180, lon4].
					if (lon3 > lon4)
					{
						list = shapefileMetadata.SpatialIndex.Intersects(new Rectangle((float)lon3, (float)lat4, 180f, (float)lat3, 0f, 0f));
						list = list.Concat(shapefileMetadata.SpatialIndex.Intersects(new Rectangle(-180f, (float)lat4, (float)lon4, (float)lat3, 0f, 0f))).ToList();
					}
					else
					{
						list = shapefileMetadata.SpatialIndex.Intersects(new Rectangle((float)lon3, (float)lat4, (float)lon4, (float)lat3, 0f, 0f));
					}
					// One flag per record, laid out as 4096 rows and ceil(Records/4096) columns.
					// Record numbers from the ID map are 1-based, so record 5000 sets row 903 of
					// column 1.
					int num = 4096;
					int num2 = (int)Math.Ceiling((double)shapefileMetadata.Records * 1.0 / (double)num);
					float[,] array7 = new float[num, num2];
					int num3 = 0;
					int num4 = 0;
					foreach (int item in list)
					{
						int num5 = shapefileMetadata.SpatialIndexIDMap[item];
						int num6 = num5 - 1;
						num3 = (int)((double)num6 * 1.0 / (double)num);
						num4 = num6 - num3 * num;
						array7[num4, num3] = 1f;
					}
					Result.Add(shapefileMetadata.Name, new TextureObject2D(array7));
				}
				// The new set is published before the old one is disposed, so the field never
				// holds disposed textures.
				Dictionary<string, TextureObject2D> visibilityTextures_SHP = VisibilityTextures_SHP;
				VisibilityTextures_SHP = Result;
				// The box is cut into a 5 by 5 grid, and each cell keeps only its two most
				// populous placemarks, so a set marks at most 50 entries.
				double counterclockwiseAzimuthalSeparation = AngleMath.GetCounterclockwiseAzimuthalSeparation(lon4, lon3);
				double num7 = lat3 - lat4;
				int num8 = 5;
				int num9 = 5;
				double num10 = counterclockwiseAzimuthalSeparation / (double)num9;
				double num11 = num7 / (double)num8;
				List<TextureObject2D> list2 = new List<TextureObject2D>();
				for (int j = 0; j < Geographer.PlacemarkSets.Count; j++)
				{
					int num12 = 4096;
					int num13 = (int)Math.Ceiling((double)Geographer.PlacemarkSets[j].Entries.Count * 1.0 / (double)num12);
					float[,] array8 = new float[num12, num13];
					int num14 = 0;
					int num15 = 0;
					for (int k = 0; k < num9; k++)
					{
						// Cell edges past 180 wrap to the negative side. A cell whose west edge
						// then lies east of its east edge is split like the box above.
						double num16 = lon3 + num10 * (double)k;
						double num17 = lon3 + num10 * (double)k + num10;
						num16 = ((num16 > 180.0) ? (num16 - 360.0) : num16);
						num17 = ((num17 > 180.0) ? (num17 - 360.0) : num17);
						for (int l = 0; l < num8; l++)
						{
							double top = lat4 + num11 * (double)l + num11;
							double bottom = lat4 + num11 * (double)l;
							List<PlacemarkEntry> list3;
							if (num16 > num17)
							{
								list3 = Geographer.PlacemarkSets[j].SpatialIndex.Intersects(new Rectangle((float)num16, (float)bottom, 180f, (float)top, 0f, 0f));
								list3 = list3.Concat(Geographer.PlacemarkSets[j].SpatialIndex.Intersects(new Rectangle(-180f, (float)bottom, (float)num17, (float)top, 0f, 0f))).ToList();
							}
							else
							{
								list3 = Geographer.PlacemarkSets[j].SpatialIndex.Intersects(new Rectangle((float)num16, (float)bottom, (float)num17, (float)top, 0f, 0f));
							}
							list3 = list3.OrderByDescending((PlacemarkEntry e) => e.Population).Take(2).ToList();
							for (int m = 0; m < list3.Count; m++)
							{
								PlacemarkEntry placemarkEntry = list3[m];
								int iD = placemarkEntry.ID;
								// Placemark IDs are used as 0-based indices, unlike the 1-based
								// shapefile record numbers.
								int num18 = iD;
								num14 = (int)((double)num18 * 1.0 / (double)num12);
								num15 = num18 - num14 * num12;
								array8[num15, num14] = 1f;
							}
						}
					}
					list2.Add(new TextureObject2D(array8));
				}
				List<TextureObject2D> visibilityTextures_PLC = VisibilityTextures_PLC;
				VisibilityTextures_PLC = list2;
				Parent.RerenderAttached();
				if (visibilityTextures_SHP != null)
				{
					foreach (TextureObject2D value2 in visibilityTextures_SHP.Values)
					{
						value2.Dispose();
					}
				}
				if (visibilityTextures_PLC != null)
				{
					foreach (TextureObject2D item2 in visibilityTextures_PLC)
					{
						item2.Dispose();
					}
				}
				Thread.Sleep(10);
			}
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
		/// The result is [longitude, latitude]. A single ±360 correction maps longitude into [-180,
		/// 180] only when the raw value lies within one turn of that range.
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
			// GetProjectedCoordinates takes latitude first, while Coordinates holds longitude in
			// X.
			double[] projectedCoordinates = projection.GetProjectedCoordinates(Coordinates.Y, Coordinates.X);
			double num = (projectedCoordinates[0] - (0.0 - ClientSize.Width * 0.5 * MetersPerPixel)) / MetersPerPixel;
			double num2 = ClientSize.Height - (projectedCoordinates[1] - (0.0 - ClientSize.Height * 0.5 * MetersPerPixel)) / MetersPerPixel;
			return new double[2] { num, num2 };
		}

		/// <summary>
		/// Longitude is wrapped by one turn only, so input must lie within (-540, 540).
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
		/// Both cursor positions are unprojected, Origin is shifted by their longitude and latitude
		/// difference, and the projection is rebuilt around the new Origin.
		/// </summary>
		public override void Move(Size ClientSize, Point Last, Point Current)
		{
			double x2 = (0.0 - ClientSize.Width * 0.5 * MetersPerPixel) + Last.X * MetersPerPixel;
			double y = (0.0 - ClientSize.Height * 0.5 * MetersPerPixel) + (ClientSize.Height - Last.Y) * MetersPerPixel;
			double x3 = (0.0 - ClientSize.Width * 0.5 * MetersPerPixel) + Current.X * MetersPerPixel;
			double y2 = (0.0 - ClientSize.Height * 0.5 * MetersPerPixel) + (ClientSize.Height - Current.Y) * MetersPerPixel;
			double[] geographicCoordinates = projection.GetGeographicCoordinates(x2, y);
			double[] geographicCoordinates2 = projection.GetGeographicCoordinates(x3, y2);
			double signedAzimuthalSeparation = AngleMath.GetSignedAzimuthalSeparation(geographicCoordinates2[0], geographicCoordinates[0]);
			double num = AngleMath.GetSignedAzimuthalSeparation(geographicCoordinates2[1], geographicCoordinates[1]);
			// The latitude limit keeps the pole-ward screen edge at least 10 degrees from the
			// pole: 90 - 10 - half-screen arc. A height of 1000 px at 2000 m/px spans 1e6 m, about
			// 9.0 degrees, so Origin latitude is clamped to about ±71.0.
			double num2 = 10.0;
			// Metres per full 360-degree circle, the same value GetArcLength uses.
			double num3 = 4.003017359204114E+07;
			double val = 0.5 * ClientSize.Height * MetersPerPixel / num3;
			val *= 360.0;
			double num4 = 90.0 - num2 - val;
			double num5 = Origin.X + signedAzimuthalSeparation;
			if (num5 > 180.0)
			{
				num5 -= 360.0;
			}
			if (num5 < -180.0)
			{
				num5 += 360.0;
			}
			double num6 = Origin.Y + num;
			if (num6 > num4)
			{
				num6 = num4;
			}
			if (num6 < -1.0 * num4)
			{
				num6 = -1.0 * num4;
			}
			Origin = new Point(num5, num6);
			projection = new Lambert(Origin.Y, Origin.X, Origin.Y);
			UpdateCaches();
			UpdateVisibleFeaturesAsync();
			OpenStreetMap.TriggerSampling();
		}

		/// <summary>
		/// Keeps the geographic point under the cursor fixed. It is read before the scale change
		/// and again afterwards, and Origin is shifted by the difference in one correction step.
		/// </summary>
		public override void Zoom(Size ClientSize, Point Coordinates, double ZoomAmount)
		{
			double[] array = ClientToSpatial(ClientSize, Coordinates);
			// A ZoomAmount of -1 or below makes the scale zero or negative, and the clamp lifts it
			// to MinMPP. ConstrainByArc may lower the scale again afterwards.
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
			double num = 10.0;
			double num2 = 4.003017359204114E+07;
			double val = 0.5 * ClientSize.Height * MetersPerPixel / num2;
			val *= 360.0;
			double num3 = 90.0 - num - val;
			if (!(Origin.Y > 0.0))
			{
				if (Origin.Y < num3 * -1.0)
				{
					Origin = new Point(Origin.X, num3 * -1.0);
					projection = new Lambert(Origin.Y, Origin.X, Origin.Y);
				}
			}
			else if (Origin.Y > num3)
			{
				Origin = new Point(Origin.X, num3);
				projection = new Lambert(Origin.Y, Origin.X, Origin.Y);
			}
			double[] array2 = ClientToSpatial(ClientSize, Coordinates);
			Origin = new Point(Origin.X - (array2[0] - array[0]), Origin.Y - (array2[1] - array[1]));
			projection = new Lambert(Origin.Y, Origin.X, Origin.Y);
			UpdateCaches();
			UpdateVisibleFeaturesAsync();
			OpenStreetMap.TriggerSampling();
		}

		public override void RegisterClick(Size ClientSize, Point Coordinates)
		{
			double[] array = ClientToSpatial(ClientSize, Coordinates);
			LastClick = new Point(array[0], array[1]);
		}

		public override string GetCoordinateString(Size ClientSize, Point Coordinates)
		{
			double[] array = ClientToSpatial(ClientSize, Coordinates);
			return array[1].ToString("0.000000") + " " + array[0].ToString("0.000000");
		}

		/// <summary>
		/// Metres per typographic point: (1/72 inch) / 39.3701 inches per metre ≈ 0.000352778, so 1
		/// m/px gives about 1:2835.
		/// </summary>
		public double GetScaleDenominator()
		{
			double num = 1.0 / 72.0;
			double num2 = num / 39.3701;
			return MetersPerPixel / num2;
		}

		public void UpdateCaches()
		{
			Size maxRenderSurfaceSize = Parent.GetMaxRenderSurfaceSize();
			UpdateGeodesyCache(maxRenderSurfaceSize);
		}

		/// <summary>
		/// The cached band covers Origin latitude ± the arc of the full surface height, at least 5
		/// degrees and never past ±89. A height of 1000 px at 1000 m/px gives about 9.0 degrees
		/// each way.
		/// </summary>
		public void UpdateGeodesyCache(Size MaxSize)
		{
			double num = GetArcLength((0.0 + MaxSize.Height) * MetersPerPixel);
			if (num < 5.0)
			{
				num = 5.0;
			}
			double val = Origin.Y + num;
			double val2 = Origin.Y - num;
			val = Math.Min(val, 89.0);
			val2 = Math.Max(val2, -89.0);
			double[] array = ClientToSpatial(MaxSize, new Point(0.0, MaxSize.Height));
			double[] array2 = ClientToSpatial(MaxSize, new Point(0.0, 0.0));
			// Only the left corners are measured, which relies on the view being symmetric about
			// ReferenceLongitude. A separation above 225 is treated as wrapped: 300 becomes 60.
			double num2 = Math.Max(AngleMath.GetAzimuthalSeparation(projection.ReferenceLongitude, array[0]), AngleMath.GetAzimuthalSeparation(projection.ReferenceLongitude, array2[0]));
			if (num2 > 225.0)
			{
				num2 -= 360.0;
			}
			num2 = Math.Abs(num2);
			// The new cache is assigned before the old textures are disposed. Sin and Cos textures
			// exist only when CacheTrig was set.
			LambertCache lambertCache = pCache;
			pCache = new LambertCache(projection, val2, val, num2);
			if (lambertCache != null)
			{
				lambertCache.RhoTexture.Dispose();
				if (lambertCache.CacheTrig)
				{
					lambertCache.SinTexture.Dispose();
					lambertCache.CosTexture.Dispose();
				}
			}
		}

		/// <summary>
		/// Caps the half-height arc at 30 degrees by shrinking MetersPerPixel. A height of 1000 px
		/// at 15000 m/px gives 7.5e6 m, about 67.4 degrees, so the scale drops to about 6670.
		/// </summary>
		private void ConstrainByArc(Size ClientSize)
		{
			double val = 4.003017359204114E+07;
			double val2 = 0.5 * ClientSize.Height * MetersPerPixel / val;
			val2 *= 360.0;
			double num = 30.0;
			if (val2 > num)
			{
				MetersPerPixel *= num / val2;
				Parent.RerenderAttached();
			}
		}

		private double GetArcLength(double Meters)
		{
			double val = 4.003017359204114E+07;
			double val2 = Meters / val;
			val2 *= 360.0;
			return val2;
		}
	}
}
