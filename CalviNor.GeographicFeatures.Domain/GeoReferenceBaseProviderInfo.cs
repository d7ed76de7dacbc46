/*
 * Describes where a provider reads its features: the file, an optional dataset path, and the
 * columns holding name and description. It also holds the type to assign, a spatial reference id
 * and whether results are cached. The class is marked serializable and can be written as XML, with
 * the live provider instance excluded. Each constructor fills a different subset of the
 * properties.
 */
using System;
using System.Xml.Serialization;

namespace CalviNor.GeographicFeatures.Domain
{
    [Serializable]
    public class GeoReferenceBaseProviderInfo
    {
        #region Public Enums

        /// <summary>
        /// Lista de tipos de Provider.
        /// </summary>
        public enum ProviderTypes { ESRIShapeFile, ESRIGeoDataBase, PortugalDB };

        #endregion Public Enums

        #region Properties

        public string FileName { get; set; }

        public string DatasetPath { get; set; }

        public string DescriptionProperty { get; set; }

        public string NameProperty { get; set; }

        public GeoReferenceBase.GeoReferenceBaseTypes Type { get; set; }

        public ProviderTypes ProviderType { get; set; }

        /// <summary>
        /// Excluded from XML so the settings can be saved and loaded without the provider object.
        /// </summary>
        [XmlIgnore]
        public IGeoReferenceBaseProvider GeoReferenceBaseProvider { get; set; }

        public int SRID { get; set; }

        /// <summary>
        /// Read by ESRIShapeFileProvider.GetAll to decide whether to keep its first result.
        /// </summary>
        public bool CacheObjects { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Needed by XmlSerializer; it leaves CacheObjects false and every string null.
        /// </summary>
        public GeoReferenceBaseProviderInfo()
        {

        }

        public GeoReferenceBaseProviderInfo(string FileName, string DescriptionProperty, string NameProperty, string TypeProperty, GeoReferenceBase.GeoReferenceBaseTypes GeoType,
            ProviderTypes ProviderType)
        {
            this.FileName = FileName;
            this.DescriptionProperty = DescriptionProperty;
            this.NameProperty = NameProperty;
            this.Type = GeoType;
            this.ProviderType = ProviderType;
            
            // Both constructors that take a description column turn caching on.
            this.CacheObjects = true;
            
        }

        public GeoReferenceBaseProviderInfo(string FileName, string DatasetPath, string DescriptionProperty, string NameProperty, string TypeProperty, GeoReferenceBase.GeoReferenceBaseTypes GeoType,
    ProviderTypes ProviderType)
        {
            this.FileName = FileName;
            this.DatasetPath = DatasetPath;
            this.DescriptionProperty = DescriptionProperty;
            this.NameProperty = NameProperty;
            this.Type = GeoType;
            this.ProviderType = ProviderType;

            this.CacheObjects = true;

        }

        /// <summary>
        /// Sets no DescriptionProperty, so providers built from it give empty descriptions. This is
        /// the only constructor that sets SRID and lets the caller choose caching.
        /// </summary>
        public GeoReferenceBaseProviderInfo(string fileName, string nameProperty, 
            GeoReferenceBase.GeoReferenceBaseTypes geoType, ProviderTypes providerType, int srid, bool cacheObj)
        {
            this.FileName = fileName;
            this.NameProperty = nameProperty;
            this.Type = geoType;
            this.ProviderType = providerType;
            this.SRID = srid;
            this.CacheObjects = cacheObj;
        }

        #endregion Constructors
    }
}
