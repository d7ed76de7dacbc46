/*
 * Serves a gridded vector field, built from an X and a Y component stored in an HDF results file,
 * to a SharpMap layer, picking the file from the database by the application's current display
 * time. Each data access (VectorField, GetGeometriesInView, ExecuteIntersectionQuery, GetExtents)
 * first calls upadateCachedData, which reloads only when the display time has changed or the cache
 * is over a minute old. A reload looks up two candidate datasets, keeps the one nearest the
 * display time, and discards it if it is more than an hour away. It then loads the file and builds
 * the field from the matching X and Y datasets. The state shared between calls is cachedData plus
 * the displayTime and lastCacheTime stamps that decide when to reload.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using GeoAPI.Geometries;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using PT.FrameworkIntegration.DAL;
using SharpMap.Data;

namespace SharpMap.Data.Providers
{
    public class HDFVectorFieldProviderFromDB : IProvider, IDisposable
    {
        /// <summary>
        /// Only stored and returned through SRID; no geometry built here is stamped with it.
        /// </summary>
        private int srid;
        CalviNor.Shared.Domain.Parameter parameter;
        MOHID.Operational.Domain.ModelDomain modelDomain;
        /// <summary>
        /// Layer index passed to GetVectorField. The value -99 is replaced by the file's
        /// NumberOfLayers on the first load, so the Slice property reads back a different value
        /// afterwards.
        /// </summary>
        int slice;


        public CalviNor.Shared.Domain.Parameter Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }

        public MOHID.Operational.Domain.ModelDomain ModelDomain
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
        /// Both stamps start at MinValue, so the first access always reloads.
        /// </summary>
        DateTime lastCacheTime = DateTime.MinValue;
        DateTime displayTime = DateTime.MinValue;

        /// <summary>
        /// Stays null before the first access and whenever no dataset lies within an hour of the
        /// display time; every reader checks for null.
        /// </summary>
        CalviNor.Shared.Domain.GridVectorField cachedData = null;

        /// <summary>
        /// Triggers a refresh before returning, so the result can be null.
        /// </summary>
        public CalviNor.Shared.Domain.GridVectorField VectorField
        {
            get 
            {
                upadateCachedData();
                return cachedData;
            
            }
        }

        #region Constructors

        /// <summary>
        /// Leaves ModelDomain null, so IsOpen is false until ModelDomain is set. ModelDomain and
        /// Parameter must both be set before any data access, because a refresh queries with them.
        /// </summary>
        public HDFVectorFieldProviderFromDB()
        {
        }

        public HDFVectorFieldProviderFromDB(MOHID.Operational.Domain.ModelDomain domain, CalviNor.Shared.Domain.Parameter parameter, int slice)
        {
            this.ModelDomain = domain;
            this.Parameter = parameter;
            this.Slice = slice;
        }

        #endregion

        /// <summary>
        /// Reloads when the display time differs from the one last loaded, or when the last load is
        /// more than a minute old. For example, with the display time unchanged and a load at
        /// 10:00:00, a call at 10:00:30 reuses the cache and a call at 10:01:01 reloads. Both
        /// stamps are set before the query runs, so an exception during loading does not trigger a
        /// retry within the same minute for the same display time.
        /// </summary>
        private void upadateCachedData()
        {
            if (   CalviNor.Utils.DateTimeManager.Instance.DisplayTime != displayTime 
                || lastCacheTime < DateTime.Now.AddMinutes(-1)
                )
            {
                // Query DB on a new datetime, must refresh cache
                displayTime = CalviNor.Utils.DateTimeManager.Instance.DisplayTime;
                lastCacheTime = DateTime.Now;

                // The session is opened per refresh and disposed when the block ends, so no
                // connection is held between calls.
                using (ISessionScope newSession = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    IOperationalDAL operationalDal = new OperationalDAL(newSession);

                    // The two lookups differ only in the final flag. Their results are treated as
                    // the candidates on either side of the display time.
                    CalviNor.Shared.Domain.HDFDataSet prevDS = operationalDal.HDFDataset.GetHDFDataSet(ModelDomain, Parameter, CalviNor.Utils.DateTimeManager.Instance.DisplayTime, true);
                    CalviNor.Shared.Domain.HDFDataSet nextDS = operationalDal.HDFDataset.GetHDFDataSet(ModelDomain, Parameter, CalviNor.Utils.DateTimeManager.Instance.DisplayTime, false);

                    CalviNor.Shared.Domain.HDFDataSet closestDS;
                    if(prevDS != null && nextDS != null)
                    {
                        TimeSpan prevDelta = (prevDS.DataSetInstant - CalviNor.Utils.DateTimeManager.Instance.DisplayTime).Duration();
                        TimeSpan nextDelta = (nextDS.DataSetInstant - CalviNor.Utils.DateTimeManager.Instance.DisplayTime).Duration();

                        // A tie goes to nextDS. With a display time of 12:00, candidates at 11:40
                        // and 12:20 are both 20 minutes away, so 12:20 wins. Candidates at 11:50
                        // and 12:20 give 11:50.
                        if (nextDelta > prevDelta)
                            closestDS = prevDS;
                        else
                            closestDS = nextDS;
                    }
                    else if (prevDS != null)
                    {
                        closestDS = prevDS;
                    }
                    else if (nextDS != null)
                    {
                        closestDS = nextDS;
                    }
                    else
                    {
                        closestDS = null;
                    }

                    // A dataset more than one hour from the display time counts as no data. For a
                    // display time of 12:00, a closest dataset at 13:30 is dropped, and the layer
                    // shows nothing.
                    if ((closestDS != null) && ((closestDS.DataSetInstant - CalviNor.Utils.DateTimeManager.Instance.DisplayTime).Duration() > System.TimeSpan.FromHours(1)))
                    {
                        closestDS = null;
                    }

                    if (closestDS != null)
                    {
                        // Reads the /Results group of the file whose path the chosen dataset
                        // records.
                        CalviNor.Shared.Domain.GridBasedHDFFile file = CalviNor.Shared.Business.HDFFileHandler.LoadGridBasedHDFFile(closestDS.HDFFile.Path, "/Results", true);

                        try
                        {
                            // -99 asks for the file's layer count.
                            if (Slice == -99)
                            {
                                Slice = file.NumberOfLayers;
                            }

                            string parameterXName;
                            string parameterYName;

                            // The vector parameter's name is split into the names of its X and Y
                            // component parameters.
                            ParameterManager.Instance.TranslateXYNames(Parameter.Name, out parameterXName, out parameterYName);

                            System.Collections.Generic.IList<HDFDataSet> xDataSets = file.GetDataSetByParameter(ParameterManager.Instance.GetByName(parameterXName));
                            System.Collections.Generic.IList<HDFDataSet> yDataSets = file.GetDataSetByParameter(ParameterManager.Instance.GetByName(parameterYName));

                            // Matching on DataSetIndex keeps both components at the same instant
                            // as the chosen dataset.
                            CalviNor.Shared.Domain.HDFDataSet xDS = xDataSets.Where(h => h.DataSetIndex == closestDS.DataSetIndex).SingleOrDefault();
                            CalviNor.Shared.Domain.HDFDataSet yDS = yDataSets.Where(h => h.DataSetIndex == closestDS.DataSetIndex).SingleOrDefault();

                            // The first mapping element of the file supplies the cell mask. The
                            // new field replaces the old cache only when it is built without an
                            // exception.
                            cachedData = file.GetVectorField(xDS.FullDataSetPath, yDS.FullDataSetPath, file.MappingElements[0], Slice);                        
                        }
                        finally
                        {
                            // The file is disposed even if lookup or building throws. The
                            // exception still propagates, and cachedData keeps its previous
                            // contents.
                            if (file != null)
                                file.Dispose();
                        }
                    }
                    else
                    {
                        // Clearing the cache makes every reader return empty results or a null
                        // envelope.
                        cachedData = null;
                    }
                }
            }
            
        }

        #region IProvider Members

        /// <summary>
        /// Walks every cell, j up to JUB and i up to IUB, and returns the polygon of each mapped
        /// cell whose envelope intersects bbox.
        /// </summary>
        public Collection<GeoAPI.Geometries.IGeometry> GetGeometriesInView(GeoAPI.Geometries.Envelope bbox)
        {
            upadateCachedData();

            Collection<GeoAPI.Geometries.IGeometry> objectlist = new Collection<GeoAPI.Geometries.IGeometry>();
            if (cachedData != null)
            {
                for (int j = 0; j < cachedData.Grid.JUB; j++)
                {
                    for (int i = 0; i < cachedData.Grid.IUB; i++)
                    {
                        if (cachedData.Mapping[i, j])
                        {
                            GeoAPI.Geometries.IPolygon p = cachedData.Grid.GetPolygon(i, j);
                            if (bbox.Intersects(p.EnvelopeInternal))
                                objectlist.Add(p);
                        }
                    }
                }
            }
            // Empty, never null, when there is no data.
            return objectlist;
        }

        public Collection<uint> GetObjectIDsInView(GeoAPI.Geometries.Envelope bbox)
        {
            throw new NotImplementedException();
        }

        public GeoAPI.Geometries.IGeometry GetGeometryByID(uint oid)
        {
            throw new NotImplementedException();
        }

        public void ExecuteIntersectionQuery(GeoAPI.Geometries.IGeometry geom, FeatureDataSet ds)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fills one table with a row for each mapped cell whose polygon envelope meets the box.
        /// The row geometry is the cell's centre point, so a centre just outside the box is still
        /// returned when its cell overlaps the box. Each row carries the cell indices, both
        /// components, the modulus and the rotation.
        /// </summary>
        public void ExecuteIntersectionQuery(GeoAPI.Geometries.Envelope box, FeatureDataSet ds)
        {
            upadateCachedData();

            FeatureDataTable dt = new FeatureDataTable();
            System.Data.DataColumn col1 = new System.Data.DataColumn();
            col1.DataType = Type.GetType("System.Int32");
            col1.ColumnName = "I";
            dt.Columns.Add(col1);
            System.Data.DataColumn col2 = new System.Data.DataColumn();
            col2.DataType = Type.GetType("System.Int32");
            col2.ColumnName = "J";
            dt.Columns.Add(col2);

            System.Data.DataColumn col3 = new System.Data.DataColumn();
            col3.DataType = Type.GetType("System.Double");
            col3.ColumnName = "X";
            dt.Columns.Add(col3);
            System.Data.DataColumn col4 = new System.Data.DataColumn();
            col4.DataType = Type.GetType("System.Double");
            col4.ColumnName = "Y";
            dt.Columns.Add(col4);
            System.Data.DataColumn col5 = new System.Data.DataColumn();
            col5.DataType = Type.GetType("System.Double");
            col5.ColumnName = "Modulus";
            dt.Columns.Add(col5);
            System.Data.DataColumn col6 = new System.Data.DataColumn();
            col6.DataType = Type.GetType("System.Double");
            col6.ColumnName = "Rotation";
            dt.Columns.Add(col6);

            if (cachedData != null)
            {
                // Suspends notifications and constraint checks during the bulk add, and
                // EndLoadData restores them.
                dt.BeginLoadData();
                for (int j = 0; j < cachedData.Grid.JUB; j++)
                {
                    for (int i = 0; i < cachedData.Grid.IUB; i++)
                    {
                        if (cachedData.Mapping[i, j])
                        {
                            GeoAPI.Geometries.IPolygon p = cachedData.Grid.GetPolygon(i, j);
                            if (box.Intersects(p.EnvelopeInternal))
                            {
                                FeatureDataRow newrow = dt.NewRow();
                                newrow.Geometry = cachedData.Grid.CenterPoint(i, j);
                                newrow["I"] = i;
                                newrow["J"] = j;
                                newrow["X"] = cachedData.X[i, j];
                                newrow["Y"] = cachedData.Y[i, j];
                                newrow["Modulus"] = cachedData.GetModulus(i, j);
                                newrow["Rotation"] = cachedData.GetRotation(i, j);
                                if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
                                dt.AddRow(newrow);

                            }
                        }
                    }
                }
                dt.EndLoadData();
            }
            // The table is added even with no data, empty but with all six columns.
            ds.Tables.Add(dt);
        }

        public int GetFeatureCount()
        {
            throw new NotImplementedException();
        }

        public FeatureDataRow GetFeature(uint RowID)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns the extents of the dataset
        /// </summary>
        /// <returns>Extents as a Envelope</returns>
        public GeoAPI.Geometries.Envelope GetExtents()
        {
            // The cache is refreshed first, so this is null only when no data could be loaded.
            upadateCachedData();
            // The grid's envelope, or null when nothing is loaded.
            if (cachedData != null)
                return cachedData.Grid.Envelope;
            else
                return null;
        }

        /// <summary>
        /// Always empty; there is no connection string to report.
        /// </summary>
        public string ConnectionID
        {
            get { return ""; }
        }


        /// <summary>
        /// Open and Close do nothing, because each refresh opens and closes its own session.
        /// </summary>
        public void Open()
        {
            //nothing to Open
        }

        public void Close()
        {
            //nothing to Close
        }

        /// <summary>
        /// Depends only on ModelDomain; Parameter may still be unset.
        /// </summary>
        public bool IsOpen
        {
            get { return ModelDomain != null; }
        }

        /// <summary>
        /// Returns the spatial reference ID (CRS)
        /// </summary>
        public int SRID
        {
            get { return srid; }
            set { srid = value; }
        }

        #endregion

        public void Dispose()
        {
            throw new NotImplementedException();
        }
    }

}
