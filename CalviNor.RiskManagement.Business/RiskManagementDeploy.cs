/*
 * Seeds the database with the risk catalogue and with geographic reference data. Each risk method
 * opens its own session scope, looks its risk type up through the risk DAL, and only when it is
 * absent saves a set of colours and then a new type whose numbered levels point at those colours,
 * so repeated runs add nothing. The loaders read the map data folder of the current configuration:
 * one turns shapefile features into areas, one removes an area with an empty name, and one builds
 * outdoor points from a block-structured text file. No state is kept between calls; the database
 * is the only thing they share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using CalviNor.GeographicFeatures.DAL;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using Common.Logging;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using PT.FrameworkIntegration.DAL;
using SharpMap.Converters.WellKnownBinary;
using SharpMap.Data.Providers;

namespace CalviNor.RiskManagement.Business
{
    /// <summary>
    /// Clase estática que permite consolidar ciertos datos que deberían estar en la Base Datos.
    /// </summary>
    public static class RiskManagementDeploy
    {

        /// <summary>
        /// Method that sets the <see cref="RiskType" /> ForestFire and the <see cref="RiskLevel" /> on  the riskProperty.
        /// </summary>
        /// <returns>True if riskProperty does not exist prior to setup. False otherwise.</returns>
        public static bool SetUpForestFireRisk()
        {
            // Stays false when the type already exists, so a caller can tell whether this run
            // created it.
            bool result = false;
            using (ISessionScope ses = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                IRiskManagementDAL dal = new RiskManagementDAL(ses);
                // The lookup is what makes the method idempotent: everything below runs only on a
                // database without this risk type.
                RiskType riskProperty = dal.RiskType.GetByType(RiskType.RiskTypes.ForestFireRisk);
                if (riskProperty == null)
                {
                    riskProperty = new RiskType();
                    riskProperty.Description = ResourceRiskManagement.StrNameForestFireRisk;
                    riskProperty.TypeOfRisk = RiskType.RiskTypes.ForestFireRisk;
                    // The colours are saved before the risk type, so every level added below
                    // refers to a colour already held by the session. Gray is the colour given to
                    // level 0 below.
                    RiskLevelColor col = new RiskLevelColor(Color.Gray);
                    ses.Save(col);
                    RiskLevelColor col1 = new RiskLevelColor(Color.Green);
                    ses.Save(col1);
                    RiskLevelColor col2 = new RiskLevelColor(Color.Yellow);
                    ses.Save(col2);
                    RiskLevelColor col3 = new RiskLevelColor(Color.DarkOrange);
                    ses.Save(col3);
                    RiskLevelColor col4 = new RiskLevelColor(Color.Red);
                    ses.Save(col4);
                    RiskLevelColor col5 = new RiskLevelColor(Color.DarkRed);
                    ses.Save(col5);

                    // Six levels, 0 to 5, ordered from gray through green, yellow, dark orange and
                    // red to dark red, so a higher number means a darker warning colour.
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrFireRiskLevel0, 0, col));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrFireRiskLevel1, 1, col1));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrFireRiskLevel2, 2, col2));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrFireRiskLevel3, 3, col3));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrFireRiskLevel4, 4, col4));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrFireRiskLevel5, 5, col5));
                    // Saving the type after all levels are added persists it together with its
                    // complete level list.
                    ses.Save(riskProperty);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Method that sets the <see cref="RiskType" /> Meteorologic and the <see cref="RiskLevel" /> on  the riskProperty.
        /// </summary>
        public static void SetUpMeteorologicRisk()
        {
            // Same pattern as the forest fire setup, but returns nothing, so a caller cannot tell
            // whether the type was created.
            using (ISessionScope ses = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                IRiskManagementDAL dal = new RiskManagementDAL(ses);
                RiskType riskProperty = dal.RiskType.GetByType(RiskType.RiskTypes.MeteorologicalRisk);
                if (riskProperty == null)
                {
                    riskProperty = new RiskType();
                    riskProperty.TypeOfRisk = RiskType.RiskTypes.MeteorologicalRisk;
                    riskProperty.Description = ResourceRiskManagement.StrNameMeteorologicalRisk;
                    // Five colours for five levels; orange, not dark orange, is used at level 3.
                    RiskLevelColor col = new RiskLevelColor(Color.Gray);
                    ses.Save(col);
                    RiskLevelColor col1 = new RiskLevelColor(Color.Green);
                    ses.Save(col1);
                    RiskLevelColor col2 = new RiskLevelColor(Color.Yellow);
                    ses.Save(col2);
                    RiskLevelColor col3 = new RiskLevelColor(Color.Orange);
                    ses.Save(col3);
                    RiskLevelColor col4 = new RiskLevelColor(Color.Red);
                    ses.Save(col4);
                    // Levels 0 to 4, each paired with the colour saved for it above.
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrMeteoRiskLevel0, 0, col));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrMeteoRiskLevel1, 1, col1));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrMeteoRiskLevel2, 2, col2));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrMeteoRiskLevel3, 3, col3));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrMeteoRiskLevel4, 4, col4));
                    ses.Save(riskProperty);
                }
            }
        }

        /// <summary>
        /// Method that sets the <see cref="RiskType" /> Flood and the <see cref="RiskLevel" /> on  the riskProperty.
        /// </summary>
        public static void SetUpFloodRisk()
        {
            using (ISessionScope ses = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                IRiskManagementDAL dal = new RiskManagementDAL(ses);
                // Only creates the type when no flood risk type exists yet.
                RiskType riskProperty = dal.RiskType.GetByType(RiskType.RiskTypes.FloodRisk);
                if (riskProperty == null)
                {
                    riskProperty = new RiskType();
                    riskProperty.Description = ResourceRiskManagement.StrNameFloodRisk;
                    riskProperty.TypeOfRisk = RiskType.RiskTypes.FloodRisk;
                    RiskLevelColor col = new RiskLevelColor(Color.Gray);
                    ses.Save(col);
                    RiskLevelColor col1 = new RiskLevelColor(Color.Green);
                    ses.Save(col1);
                    RiskLevelColor col2 = new RiskLevelColor(Color.Yellow);
                    ses.Save(col2);
                    RiskLevelColor col3 = new RiskLevelColor(Color.Orange);
                    ses.Save(col3);
                    RiskLevelColor col4 = new RiskLevelColor(Color.OrangeRed);
                    ses.Save(col4);
                    RiskLevelColor col5 = new RiskLevelColor(Color.Red);
                    ses.Save(col5);

                    // Flood levels start at 1 rather than 0: green at 1 up to red at 5.
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrFloodRiskLevel1, 1, col1));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrFloodRiskLevel2, 2, col2));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrFloodRiskLevel3, 3, col3));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrFloodRiskLevel4, 4, col4));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrFloodRiskLevel5, 5, col5));
                    ses.Save(riskProperty);
                }
            }
        }

        /// <summary>
        /// Method that sets the <see cref="RiskType" /> WaterQuality and the <see cref="RiskLevel" /> on  the riskProperty.
        /// </summary>
        public static void CheckForWaterQualityRisk()
        {
            // Runs the same create-if-absent check as the setup methods, for the water quality
            // type.
            using (ISessionScope ses = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                IRiskManagementDAL dal = new RiskManagementDAL(ses);
                RiskType riskProperty = dal.RiskType.GetByType(RiskType.RiskTypes.WaterQuality);
                if (riskProperty == null)
                {
                    riskProperty = new RiskType();
                    riskProperty.Description = ResourceRiskManagement.StrNameWaterQualityRisk;
                    riskProperty.TypeOfRisk = RiskType.RiskTypes.WaterQuality;
                    RiskLevelColor col = new RiskLevelColor(Color.Gray);
                    ses.Save(col);
                    RiskLevelColor col1 = new RiskLevelColor(Color.Green);
                    ses.Save(col1);
                    RiskLevelColor col2 = new RiskLevelColor(Color.Yellow);
                    ses.Save(col2);
                    RiskLevelColor col3 = new RiskLevelColor(Color.Red);
                    ses.Save(col3);
                    // Four levels, numbered 0 to 3, colored gray, green, yellow and red.
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrMeteoRiskLevel0, 0, col));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrMeteoRiskLevel1, 1, col1));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrMeteoRiskLevel2, 2, col2));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrMeteoRiskLevel4, 3, col3));
                    ses.Save(riskProperty);
                }
            }
        }

        /// <summary>
        /// Method that sets the <see cref="RiskType" /> VesselTrafic and the <see cref="RiskLevel" /> on  the riskProperty.
        /// </summary>
        public static void SetupVesselTrafficRisk()
        {
            // Only creates the type when no vessel traffic type exists yet.
            using (ISessionScope ses = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                IRiskManagementDAL dal = new RiskManagementDAL(ses);
                RiskType riskProperty = dal.RiskType.GetByType(RiskType.RiskTypes.VesselTrafficRisk);
                if (riskProperty == null)
                {
                    riskProperty = new RiskType();
                    riskProperty.Description = ResourceRiskManagement.StrNameVesselRisk;
                    riskProperty.TypeOfRisk = RiskType.RiskTypes.VesselTrafficRisk;
                    // Four colours for the four levels; the variable numbering skips col1, but the
                    // levels themselves run 0 to 3.
                    RiskLevelColor col = new RiskLevelColor(Color.Gray);
                    ses.Save(col);
                    RiskLevelColor col2 = new RiskLevelColor(Color.Green);
                    ses.Save(col2);
                    RiskLevelColor col3 = new RiskLevelColor(Color.Yellow);
                    ses.Save(col3);
                    RiskLevelColor col4 = new RiskLevelColor(Color.Red);
                    ses.Save(col4);
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrVesselRiskLevel0, 0, col));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrVesselRiskLevel1, 1, col2));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrVesselRiskLevel2, 2, col3));
                    riskProperty.AddNewStateLevel(new RiskLevel(ResourceRiskManagement.StrVesselRiskLevel3, 3, col4));
                    ses.Save(riskProperty);
                }
            }

        }

        /// <summary>
        /// Method that reads shapefiles and creates georeferencesbase for every single shape.
        /// </summary>
        /// <param name="shapeFile">Path to the resource shapefile.</param>
        /// <param name="geoType">GeoReferenceBaseType.</param>
        public static bool LoadAreasFromShapeFile(string shapeFile, GeoReferenceBase.GeoReferenceBaseTypes geoType)
        {
            // Maps a subdistrict name to its code; only filled and consulted for the subdistrict
            // type.
            Dictionary<string, string> dicSK = new Dictionary<string, string>();
            string[] datos;

            if (geoType == GeoReferenceBase.GeoReferenceBaseTypes.SkSubdistrict)
            {
                // Each row is split on commas, with the code in the first field and the name in
                // the second. A row with fewer than two fields, or a name that repeats, makes this
                // loop throw, and it sits outside the try block below.
                var the_rows = File.ReadAllLines(Path.Combine(Domain.Configuration.CurrentConfiguration.PathToMapData, "AreaCode.txt"), Encoding.UTF7);
                foreach (var row in the_rows)
                {
                    datos = row.Split(',');
                    // Lookups later use the upper-cased area name against this case-sensitive
                    // dictionary, so names in the file only match when written in upper case.
                    // Example: row "101,NORTH" stores key "NORTH" with value "101"; a shape named
                    // "North" becomes "NORTH" and gets description "101".
                    dicSK.Add(datos[1], datos[0]);
                }
            }

            // Areas are collected in memory first, so an exception in any feature leaves nothing
            // saved.
            IList<GeoReferenceBase> areas = new List<GeoReferenceBase>();
            try
            {
                ShapeFile locationFile = new ShapeFile(shapeFile, false);
                locationFile.Encoding = Encoding.UTF7;
                locationFile.Open();
                // Asking for the IDs inside the file's full extent returns every feature in the
                // shapefile.
                var objectIDList = locationFile.GetObjectIDsInView(locationFile.GetExtents());
                foreach (uint objectID in objectIDList)
                {
                    var featureDataRow = locationFile.GetFeature(objectID);
                    WKBReader reader = new NetTopologySuite.IO.WKBReader();
                    // The geometry is written to well-known binary and read back with the
                    // NetTopologySuite reader, converting the SharpMap geometry into the NTS
                    // geometry the area constructor takes. The name comes from the "Name"
                    // attribute; the as cast yields null when that value is not a string.
                    GeoReferenceBase area = new GeoReferenceBase(featureDataRow["Name"] as string, null, geoType, reader.Read(GeometryToWKB.Write(featureDataRow.Geometry)));
                    if (geoType == GeoReferenceBase.GeoReferenceBaseTypes.SkSubdistrict)
                    {
                        string val;
                        // A name with no code in the dictionary still gets a description,
                        // "Undefined Code", instead of being skipped.
                        if (dicSK.TryGetValue(area.Name.ToUpper(), out val))
                            area.Description = val;
                        else
                            area.Description = "Undefined Code";
                    }
                    areas.Add(area);
                }
            }
            catch (Exception)
            {
                // The exception itself is discarded; only a fixed message is logged and the method
                // returns false without touching the database.
                ILog logger = LogManager.GetLogger(typeof(RiskManagementDeploy));
                logger.Error("Error: Trouble on loading ShapeFiles.");
                return false;
            }
            // Saving happens in a separate scope after reading, one SaveOrUpdate per collected
            // area.
            using (ISessionScope ses = BDManagerBaseClass.GetInstance().NewISessionScope(false))
            {
                foreach (GeoReferenceBase area in areas)
                {
                    ses.SaveOrUpdate(area);
                }
            }

            return true;
        }

        /// <summary>
        /// Method that deletes the first loaded area whose name is empty.
        /// </summary>
        public static void CorrectLoadedAreasFromShapeFile()
        {
            try
            {
                // Loads every area and scans for the first with an empty name.
                using (ISessionScope ses = BDManagerBaseClass.GetInstance().NewISessionScope())
                {
                    IGeographicFeaturesDAL geographicFeatureDAL = new GeographicFeaturesDAL(ses);
                    IList<GeoReferenceBase> areas = geographicFeatureDAL.GeoReferenceBase.GetAll();
                    foreach (GeoReferenceBase geo in areas)
                    {
                        // Only the empty string matches; an area whose name is null is not
                        // deleted.
                        if ((geo.Name) == "")
                        {
                            ses.Delete(geo);
                            // Stops after the first match, so at most one area is removed per
                            // call; a second empty-named area needs another call.
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while loading or deleting is logged with a fixed message and not
                // rethrown.
                ILog logger = LogManager.GetLogger(typeof(RiskManagementDeploy));
                logger.Error("Error on deleting Area named: \" \".");
            }
        }


        /// <summary>
        /// Builds one outdoor record per marked block in a text file from the map data folder.
        /// </summary>
        public static void LoadOutdoorsFromFile()
        {
            string path = Path.Combine(Domain.Configuration.CurrentConfiguration.PathToMapData, "Outdoors.txt");
            // A missing file is not an error: the method simply returns without opening a session.
            if (File.Exists(path))
            {
                using (ISessionScope ses = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    using (Utils.EnterData data = new Utils.EnterData(path, FileAccess.Read, true))
                    {
                        // Each pass moves to the next block between the begin and end markers; the
                        // loop ends when no further block is found.
                        while (data.ExtractBlock("<BeginOutdoor>", "<EndOutdoor>"))
                        {
                            // Fresh defaults for every block, so no value from an earlier block
                            // carries over to the next one.
                            string name = "";
                            string description = "";
                            double coord_x = 0;
                            double coord_y = 0;
                            string phone = "";

                            // Each field is read by its key into the matching local through a ref
                            // parameter.
                            data.GetData("NAME", ref name);
                            data.GetData("DESCRIPTION", ref description);
                            data.GetData("COORD_X", ref coord_x);
                            data.GetData("COORD_Y", ref coord_y);
                            data.GetData("PHONE", ref phone);


                            // The point takes COORD_X as X and COORD_Y as Y.
                            Outdoor newOutdoor = new Outdoor(name, description, new NetTopologySuite.Geometries.Point(coord_x, coord_y), phone, null, null, false);
                            // Areas are assigned from the point using the same session before the
                            // outdoor is saved, so it is stored with its areas already set.
                            RiskManagementHandler.SetOutdoorAreasFromPoint(ses, newOutdoor);
                            ses.Save(newOutdoor);
                        }
                    }
                }
            }
        }
    }
}
