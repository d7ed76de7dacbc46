/*
 * Keeps a list of provider entries, each pairing configuration with a live provider object that
 * StartProvider builds for the entry's provider type. Instance lazily loads the manager from the
 * default config file through XmlSerializer, and the loaded entries that lack a provider are then
 * started. Query methods walk the entries in list order, keep those whose type matches and whose
 * provider was started, and concatenate the provider results. Save writes the configuration back
 * to XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using GeoAPI.Geometries;
using CalviNor.GeographicFeatures.Domain;

namespace CalviNor.GeographicFeatures.Business
{
    public sealed class GeoReferenceBaseManager
    {
        /// <summary>
        /// Set on first Instance access and then returned by every later read, so config file
        /// changes are not picked up again.
        /// </summary>
        private static GeoReferenceBaseManager _instance = null;
        private  List<GeoReferenceBaseProviderInfo> providers = new List<GeoReferenceBaseProviderInfo>();

        /// <summary>
        /// XmlSerializer in Load builds the manager through this constructor; it starts no
        /// providers.
        /// </summary>
        public GeoReferenceBaseManager()
        {
        }

        
        /// <summary>
        /// Keeps the caller's list object and starts each entry that has no provider yet.
        /// </summary>
        public GeoReferenceBaseManager(List<GeoReferenceBaseProviderInfo> providers)
        {
            this.providers = providers;
            foreach (GeoReferenceBaseProviderInfo p in this.providers)
                if (p.GeoReferenceBaseProvider == null) StartProvider(p);
        }

        public static GeoReferenceBaseManager Instance
        {
            get
            {
                // A failed load still yields an empty manager, and that empty manager is what gets
                // cached.
                if (_instance == null) _instance = Load(DefaultConfigFile);
                return _instance;
            }
        }


        


        [XmlElement(IsNullable = true)]
        public static string DefaultConfigFile
        {
            get
            {
                return Path.Combine(Utils.ConfigurationBase.ApplicationConfigurationFolder,"GeoReferenceBaseManager.config");
            }
        }


        public List<GeoReferenceBaseProviderInfo> Providers
        {
            get { return providers; }
            // Replacing the list starts none of its entries.
            set { providers = value; }
        }


        public void AddProvider(GeoReferenceBaseProviderInfo ProviderInfo)
        {
            providers.Add(ProviderInfo);
            // If starting fails, the entry stays in the list with no provider.
            StartProvider(ProviderInfo);
        }

       

        static private void StartProvider(GeoReferenceBaseProviderInfo ProviderInfo)
        {
           
            // Any exception while building a provider is swallowed, so the entry stays without a
            // provider and later queries skip it.
            try
            {
                // Only ESRIShapeFile builds a provider; any other type leaves
                // GeoReferenceBaseProvider as it was.
                switch (ProviderInfo.ProviderType)
                {
                    case GeoReferenceBaseProviderInfo.ProviderTypes.ESRIShapeFile:
                        ProviderInfo.GeoReferenceBaseProvider = new ESRIShapeFileProvider(ProviderInfo);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }



        

     




        public void ResetProviders()
        {
            // Only removes entries from the list.
            providers.Clear();
        }




        public static GeoReferenceBaseManager Load(string FileName)
        {
            FileStream stream = null;
            GeoReferenceBaseManager mgr = new GeoReferenceBaseManager();
            try
            {
                stream = File.OpenRead(FileName);
                XmlSerializer ser = new XmlSerializer(typeof(GeoReferenceBaseManager));

                mgr = (GeoReferenceBaseManager)ser.Deserialize(stream);

                // Deserialization does not start providers, so they are started here after the
                // list is filled.
                foreach (GeoReferenceBaseProviderInfo p in mgr.providers)
                    if (p.GeoReferenceBaseProvider == null) StartProvider(p);
                
            }

            catch (Exception ex)
            {
                ex.ToString();
                // Any failure, such as a missing file, bad XML or a provider start error, gives an
                // empty manager instead of an exception.
                mgr = new GeoReferenceBaseManager();
            }

            finally
            {
                // Runs on success and on failure, so the file handle is released before returning.
                if (stream != null) stream.Close();
            }

            return mgr;

           

        }

        public void Save(string FileName)
        {

            Stream stream = null;
            try
            {
                // File.Create overwrites an existing file.
                stream = File.Create(FileName);
                XmlSerializer ser = new XmlSerializer(typeof(GeoReferenceBaseManager));
                ser.Serialize(stream, this);
            }
            catch
            {
                // Every failure, including file access errors, surfaces as this one exception
                // type.
                throw new InvalidOperationException("Unable to serialize GeoReferenceBaseManager");
            }
            finally
            {
                if (stream != null) stream.Close();
            }
        }


        public void Save()
        {
            Save(DefaultConfigFile);
        }


        public IList<GeoReferenceBase> GetByType(GeoReferenceBase.GeoReferenceBaseTypes Type)
        {
            IList<GeoReferenceBase> list = new List<GeoReferenceBase>();


            // Matching entries without a started provider are skipped.
            foreach (GeoReferenceBaseProviderInfo p in this.providers)
                if (p.Type == Type && p.GeoReferenceBaseProvider != null)
                    foreach (GeoReferenceBase point in p.GeoReferenceBaseProvider.GetAll())
                        list.Add(point);

            
                return list;
        }


        public IList<GeoReferenceBase> GetByTypeInEnvelope(GeoReferenceBase.GeoReferenceBaseTypes Type, IGeometry envelope)
        {
            IList<GeoReferenceBase> list = new List<GeoReferenceBase>();


            // The same envelope is passed to each matching provider, and results are appended in
            // entry order.
            foreach (GeoReferenceBaseProviderInfo p in this.providers)
                if (p.Type == Type && p.GeoReferenceBaseProvider != null)
                    foreach (GeoReferenceBase point in p.GeoReferenceBaseProvider.GetAllInEnvelope(envelope))
                        list.Add(point);


            return list;
        }

        public IList<GeoReferenceBase> GetInEnvelope(IGeometry envelope)
        {
            IList<GeoReferenceBase> list = new List<GeoReferenceBase>();
            

            // No type filter here: every entry with a started provider is queried.
            foreach (GeoReferenceBaseProviderInfo p in this.providers)
                if (p.GeoReferenceBaseProvider != null)
                foreach (GeoReferenceBase point in p.GeoReferenceBaseProvider.GetAllInEnvelope(envelope))
                  list.Add(point);

            
            return list;
        }


        public IList<GeoReferenceBase> GetByTypeAndByName(GeoReferenceBase.GeoReferenceBaseTypes Type,string Name)
        {
            IList<GeoReferenceBase> list = new List<GeoReferenceBase>();


            // Every point of each matching provider is fetched with GetAll before filtering.
            foreach (GeoReferenceBaseProviderInfo p in this.providers)
                if (p.Type == Type && p.GeoReferenceBaseProvider != null)
                    foreach (GeoReferenceBase point in p.GeoReferenceBaseProvider.GetAll())
                    if(point.Name== Name)
                        list.Add(point);


            return list;
        }

    }
}
