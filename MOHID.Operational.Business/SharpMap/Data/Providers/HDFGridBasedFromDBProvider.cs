/*
 * Supplies a SharpMap layer with one polygon per mapped grid cell, read from an HDF results file
 * whose database record lies nearest the application's display time. Every query method first
 * calls upadateCachedData, which reloads the GridData only when the display time has changed or
 * the last load is more than a minute old, and otherwise keeps serving cachedData. A reload opens
 * a database session, takes the nearer in time of two candidate dataset records, drops it if it is
 * over an hour away, and reads one layer of the grid from the file. Queries then walk all cells,
 * skip unmapped ones and keep those whose envelope meets the view box.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Shared.Domain.Exceptions;
using CalviNor.Utils;
using GeoAPI.Geometries;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using PT.FrameworkIntegration.DAL;
using SharpMap.Data;
using NetTopologySuite.Geometries;

namespace SharpMap.Data.Providers {
	public class HDFGridBasedFromDBProvider : IProvider, IDisposable {
		/// <summary>
		/// Only stored and returned through SRID; nothing here uses it to transform geometry.
		/// </summary>
		private int _srid;
		private Parameter parameter;
		private ModelDomain modelDomain;
		/// <summary>
		/// Layer index handed to GetGridData; -99 is replaced on load by the file's layer count,
		/// and that replacement is written back, so later reloads use the count.
		/// </summary>
		private int slice;
		/// <summary>
		/// Both stamps start at MinValue so the very first query always loads.
		/// </summary>
		private DateTime lastCacheTime = DateTime.MinValue;
		private DateTime displayTime = DateTime.MinValue;
		private GridData cachedData = null;

		public Parameter Parameter
		{
			get { return parameter; }
			set { parameter = value; }
		}

		public ModelDomain ModelDomain
		{
			get { return modelDomain; }
			set { modelDomain = value; }
		}

		public int Slice
		{
			get { return slice; }
			set { slice = value; }
		}

		/// <summary>
		/// Runs the refresh check first, so the result can be null when no dataset is close enough
		/// in time.
		/// </summary>
		public GridData GridData
		{
			get
			{
				upadateCachedData();
				return cachedData;
			}
		}

		public HDFGridBasedFromDBProvider() { }

		public HDFGridBasedFromDBProvider(
			ModelDomain domain,
			Parameter parameter,
			int slice)
		{
			this.ModelDomain = domain;
			this.Parameter = parameter;
			this.Slice = slice;
		}

		private void upadateCachedData()
		{
			// Example: display time unchanged and last load 30 s ago, so no reload; 61 s ago, so
			// reload. The stamps are set before loading, so if the load throws, calls within the
			// next minute at the same display time do not retry.
			if (DateTimeManager.Instance.DisplayTime != displayTime || lastCacheTime < DateTime.Now.AddMinutes(-1))
			{
				displayTime = DateTimeManager.Instance.DisplayTime;
				lastCacheTime = DateTime.Now;

				using (ISessionScope session = BDManagerBaseClass.Instance.NewISessionScope(false))
				{
					IOperationalDAL dal = new OperationalDAL(session);

					// Replaces the field with a fresh copy read by ID; ModelDomain must be set
					// before any query.
					modelDomain = dal.ModelDomain.GetByID(ModelDomain.ID);

					HDFDataSet firstHDF = dal.HDFDataset.GetHDFDataSet(ModelDomain, Parameter, DateTimeManager.Instance.DisplayTime, true);
					HDFDataSet secondHDF = dal.HDFDataset.GetHDFDataSet(ModelDomain, Parameter, DateTimeManager.Instance.DisplayTime, false);

					HDFDataSet hdf = null;

					if(firstHDF != null && secondHDF != null)
					{
						// Example: display 12:00, first record at 11:40 (20 min) and second at
						// 12:30 (30 min), so the first wins; on a tie the strict comparison picks
						// the second.
						TimeSpan firstDistance = (firstHDF.DataSetInstant - DateTimeManager.Instance.DisplayTime).Duration();
						TimeSpan secondDistance = (secondHDF.DataSetInstant - DateTimeManager.Instance.DisplayTime).Duration();

						if(secondDistance > firstDistance)
							hdf = firstHDF;
						else
							hdf = secondHDF;
					}
					else if(firstHDF != null)
						hdf = firstHDF;
					else if(secondHDF != null)
						hdf = secondHDF;

					// Only a gap strictly over one hour is rejected: a record at 13:30 against
					// display 12:00 (90 min) leaves the layer empty, while exactly 60 min is kept.
					if(hdf != null && (hdf.DataSetInstant - DateTimeManager.Instance.DisplayTime).Duration() > TimeSpan.FromHours(1))
						hdf = null;

					if (hdf != null)
					{
						// The file is opened on each reload and disposed in the finally block even
						// if GetGridData throws; in that case cachedData keeps its previous value.
						GridBasedHDFFile gridBasedHDF = HDFFileHandler.LoadGridBasedHDFFile(hdf.HDFFile.Path, "/Results", true);

						try
						{
							if (Slice == -99)
							{
								Slice = gridBasedHDF.NumberOfLayers;
							}

							// Only the first mapping element of the file is used.
							cachedData = gridBasedHDF.GetGridData(hdf.FullDataSetPath, gridBasedHDF.MappingElements[0], Slice);
						}
						finally
						{
							if (gridBasedHDF != null)
								gridBasedHDF.Dispose();
						}
					}
					else
					{
						cachedData = null;
					}
				}
			}
		}

		public Collection<IGeometry> GetGeometriesInView(Envelope bbox)
		{
			upadateCachedData();
			Collection<IGeometry> features = new Collection<IGeometry>();

			// j runs over rows in the outer loop, i over columns; IUB and JUB are exclusive
			// bounds.
			if (cachedData != null)
				for (int j = 0; j < cachedData.Grid.JUB; j++)
					for (int i = 0; i < cachedData.Grid.IUB; i++)
					{
						//Ignore grid without mapping
						if (!cachedData.Mapping[i, j])
							continue;

						IPolygon polygon = cachedData.Grid.GetPolygon(i, j);

						//Add a polygon if any part of it is inside the viewbox
						if (bbox.Intersects(((IGeometry)polygon).EnvelopeInternal))
							features.Add(polygon);
					}

			return features;
		}

		public Collection<uint> GetObjectIDsInView(Envelope bbox)
		{
			throw new NotImplementedException();
		}

		public IGeometry GetGeometryByID(uint oid)
		{
			throw new NotImplementedException();
		}

		public void ExecuteIntersectionQuery(IGeometry geom, FeatureDataSet ds)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Fills a one-column "Value" table with one row per kept cell, holding Values[i, j]; the
		/// table is added to ds even when nothing is loaded, so callers always get one new table.
		/// </summary>
		public void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
		{
			upadateCachedData();
			FeatureDataTable features = new FeatureDataTable();
			DataColumn column = new DataColumn();
			column.DataType = Type.GetType("System.Double");
			column.ColumnName = "Value";
			features.Columns.Add(column);

			if (cachedData != null)
			{
				// BeginLoadData and EndLoadData bracket the bulk add so the DataTable suspends
				// notifications and constraint checks while rows go in.
				features.BeginLoadData();

				for (int j = 0; j < cachedData.Grid.JUB; j++)
					for (int i = 0; i < cachedData.Grid.IUB; i++)
					{
						//Ignore grid without mapping
						if (!cachedData.Mapping[i, j])
							continue;

						IPolygon grid = cachedData.Grid.GetPolygon(i, j);

						//Add a polygon if any part of it is inside the viewbox
						if (box.Intersects(((IGeometry)grid).EnvelopeInternal))
						{
							FeatureDataRow row = features.NewRow();
							row.Geometry = grid;
							row[0] = cachedData.Values[i, j];
							features.AddRow(row);
						}
					}

				features.EndLoadData();
			}
			ds.Tables.Add(features);
		}

		public int GetFeatureCount()
		{
			throw new System.NotImplementedException();
		}

		public FeatureDataRow GetFeature(uint RowID)
		{
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Reports the extent of the loaded grid after refreshing it, so it is null only when no
		/// data could be loaded.
		/// </summary>
		public Envelope GetExtents()
		{
			upadateCachedData();
			if (cachedData != null)
				return cachedData.Grid.Envelope;
			else
				return null;
		}

		public string ConnectionID
		{
			get { return ""; }
		}

		/// <summary>
		/// Open and Close do nothing; data is fetched lazily by the query methods.
		/// </summary>
		public void Open()
		{
		}

		public void Close()
		{
		}

		public bool IsOpen
		{
			// Reports open as soon as a ModelDomain is set, whether or not any data has loaded.
			get { return ModelDomain != null; }
		}

		public int SRID
		{
			get { return _srid; }
			set { _srid = value; }
		}

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion IDisposable Members
	}
}
