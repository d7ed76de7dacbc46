/*
 * Loads features from a shapefile and turns each row into a GeoReferenceBase. The name and
 * optional description come from the columns named in the provider info, and every object is
 * tagged with its configured type. Each query opens the file, runs an intersection query into a
 * FeatureDataSet and closes the file again. GetAll can keep its result for reuse, while
 * GetAllInEnvelope always reads the file.
 */
using GeoAPI.Geometries;
using SharpMap.Data;
using SharpMap.Data.Providers;
using System.Collections.Generic;


namespace CalviNor.GeographicFeatures.Domain
{
  

    public class ESRIShapeFileProvider : IGeoReferenceBaseProvider
    {
        /// <summary>
        /// Filled by the first GetAll call when CacheObjects is set. Later calls return this same
        /// list instance, so changes a caller makes to it show up in every later result.
        /// </summary>
        IList<GeoReferenceBase> cachedObjects;
        ShapeFile shapeFile = null;
        GeoReferenceBaseProviderInfo providerInfo = null;

        public ESRIShapeFileProvider(GeoReferenceBaseProviderInfo ProviderInfo)
        {
            providerInfo = ProviderInfo;
            // The file is only bound here; it is opened and closed inside each query.
            shapeFile = new ShapeFile(ProviderInfo.FileName);
        }

        public IList<GeoReferenceBase> GetAll()
        {
            if (!providerInfo.CacheObjects || cachedObjects == null)  // We wont cache this and get it again
            {
                FeatureDataSet ds = new FeatureDataSet();
                shapeFile.Open();
                // Querying with the file's own extents matches every feature in it.
                shapeFile.ExecuteIntersectionQuery(shapeFile.GetExtents(), ds);
                shapeFile.Close();

                IList<GeoReferenceBase> lst = new List<GeoReferenceBase>();

                foreach (FeatureDataRow fdr in ds.Tables[0].Rows)
                {
                    var name = System.Convert.ToString(fdr[providerInfo.NameProperty]);
                    var desc = ""; // Default. no desc in DB or in schapefile
                    // When no description column is configured, every object gets an empty
                    // description.
                    if (providerInfo.DescriptionProperty != null)
                        desc = System.Convert.ToString(fdr[providerInfo.DescriptionProperty]);
                    
                    lst.Add(new GeoReferenceBase(name, desc, providerInfo.Type, fdr.Geometry));
                }

                // If we want to cache the objects then cache this
                if(providerInfo.CacheObjects)
                    cachedObjects = lst;

                return lst;
            }
            else
                return cachedObjects;
        }

        public IList<GeoReferenceBase> GetAllInEnvelope(IGeometry envelope)
        {
            FeatureDataSet ds = new FeatureDataSet();
            shapeFile.Open();
            // Only features intersecting the given geometry are returned, and this path neither
            // reads nor fills the cache.
            shapeFile.ExecuteIntersectionQuery(envelope, ds);
            shapeFile.Close();

            IList<GeoReferenceBase> lst = new List<GeoReferenceBase>();

            foreach (FeatureDataRow fdr in ds.Tables[0].Rows)
            {
                var name = System.Convert.ToString(fdr[providerInfo.NameProperty]);
                var desc = ""; // Default. no desc in DB or in schapefile
                if (providerInfo.DescriptionProperty != null)
                    desc = System.Convert.ToString(fdr[providerInfo.DescriptionProperty]);

                lst.Add(new GeoReferenceBase(name, desc, providerInfo.Type, fdr.Geometry));
            }


            return lst;
        }
    }
}
