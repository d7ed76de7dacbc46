using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.CoastalRisk.DAL;
using CalviNor.CoastalRisk.Domain;
using CalviNor.Models.MohidWater.NumericalModel;
using CalviNor.Models.MohidWater.PostProcess;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.Utils.Geometry;
using CalviNor.VehicleTracking.Business;
using Common.Logging;
using GeoAPI.Geometries;
using ICSharpCode.SharpZipLib.Zip;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.DAL;
using CalviNor.VehicleTracking.Domain;

namespace CalviNor.CoastalRisk.Business
{
    /// <summary>
    /// Static entry point that syncs stored geolocations with the KML file; a location absent from
    /// the file stays stored but inactive, and its index history is kept.
    /// </summary>
    public static class GeoLocationHandler
    {
        #region helper methods

        /// <summary>
        /// Auxiliar function that inactivates all previously database GeoLocations
        /// </summary>
        /// <param name="scope"> session scope of interection with database</param>
        /// <param name="geoLocations"> Geolocations present in the database </param>
        private static void inactiveGeoLocation(ISessionScope scope, IList<GeoLocation> geoLocations)
        {
            // Materialised first so that changing Active inside the loop does not alter the
            // sequence being iterated.
            IList<GeoLocation> locations = geoLocations.Where(g => g.Active).ToList();
            foreach (var geoLocation in locations)
            {
                geoLocation.Active = false;
                scope.SaveOrUpdate(geoLocation);
            }
        }

        #endregion

        #region Get Functions

        /// <summary>
        /// Method that Iterates given KML File with geoLocation and parses all geoinformation (Name,Description, Coordinates, Environmental, SocioEconomic and Ecological indexes)
        /// * After parsing all geolocations, update persistent updated on the database where/if applicable. All other geolocations are marked as inativate. 
        /// </summary>
        public static void ActivateGeoLocations()
        {
           // The KML path comes from the shared configuration, so this method takes no arguments.
           string filename = Configuration.CurrentConfiguration.PathToFileKml;
            // One timestamp for the whole run, so every index row added in this pass carries the
            // same instant.
            DateTime timeStamp = DateTime.Now; // Used to set the timestamp of the current State!

            // Check for Parse errors and general KML errors   
            IList<KMLParserView> geoLocationsParsed = KMLHandler.ParseKMLfile(filename);
            // ParseKMLfile returns null when the file is missing; an empty list then deactivates
            // every stored location instead of failing.
            if (geoLocationsParsed == null)
            {
                geoLocationsParsed = new List<KMLParserView>();
            }

            // All deactivations and updates go through this one scope, so each location ends the
            // pass either re-activated or inactive.
            using (ISessionScope scope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
            {
                ICoastalRiskDAL coastalRiskDal = new CoastalRiskDAL(scope);
                IList<GeoLocation> geoLocations = coastalRiskDal.GeoLocation.GetAll();
                // Everything is deactivated first; the loop below re-activates only names found in
                // the file, which leaves the rest inactive.
                if (geoLocations.Count > 0) inactiveGeoLocation(scope,geoLocations); // Inactive all GeoLocations not present on the KML file
                foreach (var view in geoLocationsParsed)
                {
                    // Names are the matching key; SingleOrDefault throws if two stored locations
                    // share a name, and that aborts the whole refresh.
                    GeoLocation geoLocation = geoLocations.Where(ge => ge.Name == view.Name).SingleOrDefault();
                    if (geoLocation == null)
                    {
                        geoLocation = new GeoLocation(view.Name, view.Description, view.Geometry);
                        geoLocations.Add(geoLocation);
                        geoLocation.AddIndex(new GeoLocationIndexes(timeStamp, view.EnvironmentalIndex, view.SocioEconomicIndex, view.EcologicalIndex));
                    }
                    else
                    {
                        // Verify if indexes are already setup for this geoloaction if not set them up
                        if (geoLocation.CurrentGeoLocationIndex.SocioEconomicIndex != view.SocioEconomicIndex || geoLocation.CurrentGeoLocationIndex.EnvironmentalIndex != view.EnvironmentalIndex || geoLocation.CurrentGeoLocationIndex.EcologicalIndex != view.EcologicalIndex)
                        {
                            // A new index row is added only when one of the three values differs
                            // from the current one, so unchanged locations keep their history
                            // without duplicates.
                            geoLocation.AddIndex(new GeoLocationIndexes(timeStamp, view.EnvironmentalIndex, view.SocioEconomicIndex, view.EcologicalIndex));
                        }


                    }
                    // Set after the deactivation above, so a location present in the file always
                    // ends the run active.
                    geoLocation.Active = true;// Active this geolocation because it's present on the KML File
                    scope.SaveOrUpdate(geoLocation);
                }

            }
            
        }
        #endregion

    }
}
