/*
 * Supplies a SharpMap layer with a river network's nodes and reaches, read from the HDF results
 * file whose database record lies nearest the application's display time. Each query first calls
 * updateCachedData, which reloads the NetworkData only when the display time changed or the last
 * load is over a minute old. The nearer of two candidate records is used unless it is more than an
 * hour away, in which case nothing is shown. ExecuteIntersectionQuery turns the cached network
 * into two feature tables, nodes then reaches, whose columns are filled by index, so their order
 * must match the row assignments.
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
	public class HDFNetworkBasedFromDBProvider : IProvider, IDisposable {
		private int _srid;
		private Parameter parameter;
		private ModelDomain modelDomain;
		private DateTime lastCacheTime = DateTime.MinValue;
		private DateTime displayTime = DateTime.MinValue;
		/// <summary>
		/// Null when no dataset lies within an hour of the display time, or before the first load.
		/// </summary>
		private NetworkData cachedData = null;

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

		public HDFNetworkBasedFromDBProvider() { }

		public HDFNetworkBasedFromDBProvider(
			ModelDomain domain,
			Parameter parameter)
		{
			this.ModelDomain = domain;
			this.Parameter = parameter;
		}

		/// <summary>
		/// Same refresh rule as the grid provider, except that ModelDomain is used as set and not
		/// re-read from the database.
		/// </summary>
		private void updateCachedData()
		{
			// The stamps are updated before loading, so a failed load is not retried until the
			// display time changes or a minute passes.
			if (DateTimeManager.Instance.DisplayTime != displayTime || lastCacheTime < DateTime.Now.AddMinutes(-1))
			{
				displayTime = DateTimeManager.Instance.DisplayTime;
				lastCacheTime = DateTime.Now;

				using (ISessionScope session = BDManagerBaseClass.Instance.NewISessionScope(false))
				{
					IOperationalDAL dal = new OperationalDAL(session);

					HDFDataSet firstHDF = dal.HDFDataset.GetHDFDataSet(ModelDomain, Parameter, DateTimeManager.Instance.DisplayTime, true);
					HDFDataSet secondHDF = dal.HDFDataset.GetHDFDataSet(ModelDomain, Parameter, DateTimeManager.Instance.DisplayTime, false);

					HDFDataSet hdf = null;

					if(firstHDF != null && secondHDF != null)
					{
						// Example: display 12:00, records at 11:50 (10 min) and 12:05 (5 min), so
						// the second is used; equal distances also pick the second.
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

					// A gap strictly over one hour clears the choice, so the layer shows nothing
					// rather than stale results.
					if(hdf != null && (hdf.DataSetInstant - DateTimeManager.Instance.DisplayTime).Duration() > TimeSpan.FromHours(1))
						hdf = null;

					if (hdf != null)
					{
						// The file is disposed in finally even if reading fails; cachedData then
						// keeps its previous value.
						NetworkBasedHDFFile networkBasedHDF = HDFFileHandler.LoadNetworkBasedHDFFile(hdf.HDFFile.Path, "/Results", true);

						try
						{
							// A null first argument is passed to GetNetworkData.
							cachedData = networkBasedHDF.GetNetworkData(null, hdf.FullDataSetPath);
						}
						finally
						{
							if (networkBasedHDF != null)
								networkBasedHDF.Dispose();
						}
					}
					else
					{
						cachedData = null;
					}
				}
			}
		}

		/// <summary>
		/// Each geometry in Network.Geometry is kept when its bounding box meets the view box.
		/// </summary>
		public Collection<IGeometry> GetGeometriesInView(Envelope bbox)
		{
			updateCachedData();
			Collection<IGeometry> features = new Collection<IGeometry>();

			if (cachedData != null)
				foreach (IGeometry geometry in cachedData.Network.Geometry)
				{
					//Add a geometry if any part of it is inside the viewbox
					if (bbox.Intersects(geometry.EnvelopeInternal))
						features.Add(geometry);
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
		/// Both tables are built and added to ds before the data check, so ds always gains exactly
		/// two tables, empty when nothing is loaded.
		/// </summary>
		public void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
		{
			updateCachedData();
			FeatureDataTable nodes = new FeatureDataTable();
			DataColumn column = new DataColumn();

			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "Node ID";
			nodes.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Double");
			column.ColumnName = "X";
			nodes.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Double");
			column.ColumnName = "Y";
			nodes.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "Section Type";
			nodes.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "Section Origin";
			nodes.Columns.Add(column);

			FeatureDataTable reaches = new FeatureDataTable();
			column = new DataColumn();

			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "Reach ID";
			reaches.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "Up Node ID";
			reaches.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "Down Node ID";
			reaches.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.Int32");
			column.ColumnName = "Strahler Order ID";
			reaches.Columns.Add(column);

			// Value column carries the per-reach result, indexed from ReachValues below.
			DataColumn valueColumn = null;
			valueColumn = new DataColumn();
			valueColumn.DataType = Type.GetType("System.Double");
			valueColumn.ColumnName = "Value";
			reaches.Columns.Add(valueColumn);

			ds.Tables.Add(nodes);
			ds.Tables.Add(reaches);

			if (cachedData != null)
			{
				nodes.BeginLoadData();

				foreach (NetworkNode node in cachedData.Network.Nodes)
				{
					// Nodes are kept only when their coordinate lies inside the box.
					if (box.Contains(node.Coordinate))
					{
						FeatureDataRow row = nodes.NewRow();
						row[0] = node.ID;
						row[1] = node.Coordinate.X;
						row[2] = node.Coordinate.Y;
						row[3] = (int)node.CrossSection.SectionType;
						row[4] = (int)node.CrossSection.SectionOrigin;
						row.Geometry = node.CoordinateAsGeometry;
						nodes.AddRow(row);
					}
				}

				nodes.EndLoadData();

				reaches.BeginLoadData();

				foreach (NetworkReach reach in cachedData.Network.Reaches)
				{
					// Node lookup assumes IDs start at 1 and Nodes is ordered by ID:
					// UpStreamNodeID 5 reads Nodes[4]. This runs for every reach before the box
					// test, so a bad ID throws even for reaches outside the view.
					NetworkNode upNode = cachedData.Network.Nodes[reach.UpStreamNodeID - 1];
					NetworkNode downNode = cachedData.Network.Nodes[reach.DownStreamNodeID - 1];

					// Unlike nodes and the grid cells, a reach needs its whole envelope inside the
					// box; a reach crossing the view edge is left out.
					if (box.Contains(reach.NTSLine.EnvelopeInternal))
					{
						FeatureDataRow row = reaches.NewRow();
						row[0] = reach.ID;
						row[1] = upNode.ID;
						row[2] = downNode.ID;
						row[3] = reach.StrahlerOrder;
						// Reach values are indexed the same way as nodes: reach ID 3 reads
						// ReachValues[2].
						if (valueColumn != null)
							row[4] = cachedData.ReachValues[reach.ID - 1];

						row.Geometry = reach.NTSLine;
						reaches.AddRow(row);
					}
				}

				reaches.EndLoadData();
			}
		}

		public int GetFeatureCount()
		{
			throw new System.NotImplementedException();
		}

		public FeatureDataRow GetFeature(uint RowID)
		{
			throw new System.NotImplementedException();
		}

		public Envelope GetExtents()
		{
			updateCachedData();
			// The extent is the envelope of the whole network geometry, or null when nothing is
			// loaded.
			if (cachedData != null)
				return cachedData.Network.Geometry.EnvelopeInternal;
			else
				return null;
		}

		public string ConnectionID
		{
			get { return ""; }
		}

		/// <summary>
		/// Open and Close do nothing; loading happens inside the queries.
		/// </summary>
		public void Open()
		{
		}

		public void Close()
		{
		}

		public bool IsOpen
		{
			// Open means only that a ModelDomain is set.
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
