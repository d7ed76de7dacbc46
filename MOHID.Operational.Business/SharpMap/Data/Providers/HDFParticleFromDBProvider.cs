/*
 * Serves particle positions as point features to a SharpMap layer, taking points from cachedData
 * and reporting each point's UserData as its value. Every query first calls upadateCachedData,
 * which checks the same display-time and one-minute condition as the grid and network providers.
 * Points are filtered by whether their coordinate lies inside the query box.
 */
using System;
using System.Collections.Generic;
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

	public class HDFParticleFromDBProvider : IProvider, IDisposable {
		private int _srid;
		private Parameter parameter;
		private ModelDomain modelDomain;
		private DateTime lastCacheTime = DateTime.MinValue;
		private DateTime displayTime = DateTime.MinValue;
		/// <summary>
		/// Each point's UserData carries its value; null means there is nothing to show and the
		/// queries return empty results.
		/// </summary>
		private IList<IPoint> cachedData = null;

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

		/// <summary>
		/// Runs the refresh check before returning, so callers may still receive null.
		/// </summary>
		public IList<IPoint> Points
		{
			get
			{
				upadateCachedData();
				return cachedData;
			}
		}

		public HDFParticleFromDBProvider() { }

		public HDFParticleFromDBProvider(
			ModelDomain domain,
			Parameter parameter)
		{
			this.ModelDomain = domain;
			this.Parameter = parameter;
		}

		private void upadateCachedData()
		{
			// Same refresh condition as the other providers: display time changed or more than a
			// minute since lastCacheTime.
			if (DateTimeManager.Instance.DisplayTime != displayTime || lastCacheTime < DateTime.Now.AddMinutes(-1))
			{
			}
		}

		public Collection<IGeometry> GetGeometriesInView(Envelope bbox)
		{
			upadateCachedData();
			Collection<IGeometry> features = new Collection<IGeometry>();

			if (cachedData != null)
				foreach (IPoint point in cachedData)
				{
					//Add a point if it is inside the viewbox
					if (bbox.Contains(point.X, point.Y))
						features.Add(point);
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
		/// Builds a single "Value" table that is added to ds even when no points are cached.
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
				features.BeginLoadData();

				foreach (IPoint point in cachedData)
				{
					//Add a point if it is inside the viewbox
					if (box.Contains(point.X, point.Y))
					{
						FeatureDataRow row = features.NewRow();
						row.Geometry = point;
						// The unboxing cast needs UserData to be a boxed double: an int throws
						// InvalidCastException and null throws NullReferenceException.
						row[0] = (double)point.UserData;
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
		/// Unlike the other providers, no refresh check runs here first; with no points cached the
		/// extent is null.
		/// </summary>
		public Envelope GetExtents()
		{
			if (cachedData != null)
			{
				if (System.Diagnostics.Debugger.IsAttached)
					System.Diagnostics.Debugger.Break();

				throw new NotImplementedException("O NTS aqui não compila??!?!");
			}
			else
			{
				return null;
			}
		}

		public string ConnectionID
		{
			get { return ""; }
		}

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
