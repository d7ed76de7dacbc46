/*
 * Tests how vessel tracking data reaches the shared test database: the CSV export download and
 * conversion, the KMZ and KML snapshot download, parsing and position update, the ship details
 * page update, the seeding of vessel type groups, and vessel validation and removal checks.
 * Configuration.CurrentConfiguration is one shared object, and each test sets the fields it needs,
 * through Region for snapshots or UpdateDetails for details pages. Files are served by a local
 * HTTP server from a temporary folder. Stored reads a vessel back in its own session with its
 * positions and voyages loaded, so assertions can walk them afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CalviNor.Utils;
using CalviNor.VehicleTracking.Business;
using CalviNor.VehicleTracking.Business.MarineTraffic;
using CalviNor.VehicleTracking.DAL;
using CalviNor.VehicleTracking.Domain;
using ICSharpCode.SharpZipLib.Zip;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using VehicleTracking.VehicleTracking.Business;
using Xunit;
using Status = CalviNor.VehicleTracking.Domain.VehiclePosition.VehicleStatusTypes;
using Types = CalviNor.VehicleTracking.Domain.Vessel.VesselTypes;
using Configuration = CalviNor.VehicleTracking.Business.Configuration;

namespace CoastalRisk.Tests
{
    /// <summary>
    /// Sharing the Database collection with RiskWindowTests keeps tests of both classes from
    /// running in parallel on the one database and data folder.
    /// </summary>
    [Collection("Database")]
    public class VehicleTrackingTests
    {
        /// <summary>The download region of the KMZ tests, with the cargo, fishing and tanker filter on.</summary>
        internal static Configuration Region()
        {
            // The shared configuration is changed in place and returned, so later tests keep
            // seeing these values.
            var configuration = Configuration.CurrentConfiguration;
            configuration.DownloadRegionLongitudeWest = -10;
            configuration.DownloadRegionLongitudeEast = -8;
            configuration.DownloadRegionLatitudeSouth = 37;
            configuration.DownloadRegionLatitudeNorth = 40;
            configuration.FilterVesselTypebyCargoFishingTanker = true;
            return configuration;
        }

        static Vessel Stored(string mmsi)
        {
            // Returns null for an unknown MMSI.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var vessel = new VehicleTrackingDAL(scope).Vessel.GetVesselByMMSI(mmsi);
                // Enumerating both collections inside the scope loads them, so they can be read
                // after the scope is disposed.
                if (vessel != null) { vessel.VehiclePositions.ToList(); vessel.VehicleVoyages.ToList(); }
                return vessel;
            }
        }

        [Fact]
        public void ExportedPositionsAreStoredForCargoTankerAndTugOnly()
        {
            using (var server = LocalServer.Http(Temp.Folder()))
            {
                // The key and the rest of the service path follow the configured address, here as a query.
                Configuration.CurrentConfiguration.MarineTrafficExportUrl = server.Url + "export.csv?";
                // The rows have SHIPTYPE 70, 80 and 60. The first has DEADWEIGHT 0 and the second
                // 40000.
                File.WriteAllLines(Path.Combine(server.Folder, "export.csv"), new[]
                {
                    "MMSI,LAT,LON,SPEED,COURSE,TIMESTAMP,SHIPNAME,SHIPTYPE,IMO,CALLSIGN,FLAG,CLASS,DWT,BUILT,DESTINATION,ETA,LENGTH,WIDTH,DRAUGHT,GT,DEADWEIGHT,YEAR",
                    "263100001,38.5,-9.5,125,270,2021-05-01 10:00:00,BULKY,70,9100001,CS1,PT,,,,SINES,2021-05-02 08:00:00,100,20,8,5000,0,2001",
                    "263100002,38.6,-9.6,0,0,2021-05-01 10:00:00,OILY,80,9100002,CS2,PT,,,,LISBOA,,180,30,10,9000,40000,",
                    "263100003,38.7,-9.7,100,10,2021-05-01 10:00:00,FERRY,60,9100003,CS3,PT,,,,LISBOA,,50,10,3,500,0,"
                });

                // The processed file is kept under a name stamped to the minute.
                foreach (var old in Directory.GetFiles(ConfigurationBase.ApplicationTempFolder, "MARINE_TRAFFIC_*.csv")) File.Delete(old);

                // Downloads the export from the configured address and stores its rows.
                MarineTrafficDownloader.DownloadXml();

                var cargo = Stored("263100001");
                Assert.Equal(Types.Cargo, cargo.VesselType);
                // With DEADWEIGHT 0, dead weight is estimated from length, width and draught: 100
                // × 20 × 8 × 0.72 × 1.025 = 11808.
                Assert.Equal(100 * 20 * 8 * 0.72 * 1.025, cargo.DeadWeight, 6);
                Assert.True(cargo.DeadWeightEstimated);
                var position = cargo.VehiclePositions.Single();
                // SPEED 125 in the file is stored as 12.5.
                Assert.Equal(new[] { -9.5, 38.5, 12.5 }, new[] { position.Longitude, position.Latitude, position.Speed });
                Assert.Equal(Status.Underway, position.VehicleStatusType);
                Assert.Equal("SINES", cargo.VehicleVoyages.Single().Destination);
                // The second row's speed of 0 gives the Stopped status, and its given dead weight
                // of 40000 is kept as it is.
                Assert.Equal(Status.Stopped, Stored("263100002").VehiclePositions.Single().VehicleStatusType);
                Assert.Equal(40000, Stored("263100002").DeadWeight);
                // No vessel is stored for the SHIPTYPE 60 row.
                Assert.Null(Stored("263100003"));
                // After the old files were deleted above, exactly one processed file remains.
                Assert.Single(Directory.GetFiles(ConfigurationBase.ApplicationTempFolder, "MARINE_TRAFFIC_*.csv"));
            }
        }

        [Fact]
        public void ExportedRowOfAStoredVesselKeepsItsCreationDate()
        {
            var created = new DateTime(2020, 1, 1);
            // Its next properties update is a day ahead, so the details update does not treat this
            // ship as due.
            Db.Save(new Vessel("KNOWN", "PT", "263500001", Types.Cargo) { DateCreated = created, NextVesselPropertiesUpdateDateTime = DateTime.Now.AddDays(1) });
            string csv = Path.Combine(Temp.Folder(), "export.csv");
            File.WriteAllLines(csv, new[]
            {
                "MMSI,LAT,LON,SPEED,COURSE,TIMESTAMP,SHIPNAME,SHIPTYPE,IMO,CALLSIGN,FLAG,CLASS,DWT,BUILT,DESTINATION,ETA,LENGTH,WIDTH,DRAUGHT,GT,DEADWEIGHT,YEAR",
                "263500001,38.5,-9.5,125,270,2021-05-05 10:00:00,KNOWN,70,9500001,CS5,PT,,,,SINES,,100,20,8,5000,30000,"
            });

            // ConvertFile reads the local file directly, with no download.
            MarineTrafficDownloader.ConvertFile(csv);

            var vessel = Stored("263500001");
            Assert.Single(vessel.VehiclePositions);
            // The stored vessel gains the row's position but keeps its earlier creation date.
            Assert.Equal(created, vessel.DateCreated);
        }

        /// <summary>
        /// Builds one placemark string. The style URL is 45 x characters followed by the colour.
        /// The description is HTML-escaped and holds a flag, a speed and course of 12 knots/90
        /// degrees, and a ship details link carrying the MMSI. Coordinates use the invariant
        /// culture, so the decimal point does not depend on the machine's locale.
        /// </summary>
        internal static string Placemark(string name, string colour, double lon, double lat, string mmsi)
        {
            return "<Placemark><name>" + name + "</name><styleUrl>#" + new string('x', 45) + colour + "</styleUrl>" +
                "<description>&lt;b&gt;Flag:&lt;/b&gt;&amp;nbsp;Portugal&amp;nbsp;&lt;img src='f.png'/&gt;&lt;b&gt;Speed/Course:&lt;/b&gt;&amp;nbsp;12 knots/90&amp;deg;" +
                "&lt;a href=\"http://www.marinetraffic.com/ais/shipdetails.aspx?mmsi=" + mmsi + "\"&gt;&lt;/a&gt;</description>" +
                "<Point><coordinates>" + lon.ToString(CultureInfo.InvariantCulture) + "," + lat.ToString(CultureInfo.InvariantCulture) + ",0</coordinates></Point></Placemark>";
        }

        /// <summary>
        /// Writes kml as the only entry, doc.kml, of an uncompressed zip. Disposing the stream
        /// finishes the archive.
        /// </summary>
        internal static void WriteKmz(string path, string kml)
        {
            using (var zip = new ZipOutputStream(File.Create(path)))
            {
                zip.SetLevel(0);
                zip.PutNextEntry(new ZipEntry("doc.kml"));
                var bytes = Encoding.UTF8.GetBytes(kml);
                zip.Write(bytes, 0, bytes.Length);
            }
        }

        [Fact]
        public void KmzSnapshotUpdatesShipsOfTheRegionAtTheConfiguredInterval()
        {
            var configuration = Region();
            // With an interval of 10, the updates at 10:00, 10:05 and 10:15 leave two positions
            // for the cargo ship, as asserted below: the 10:05 update comes within the interval
            // after the first.
            configuration.VesselPositionUpdateInterval = 10;
            using (var server = LocalServer.Http(Temp.Folder()))
            {
                // The 30000-space comment and level 0 make ships.kmz larger than broken.kmz's
                // 30000 bytes, while small.kmz holds just two bytes. The download must give an
                // empty result for both of those files.
                string kml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml><Document>" +
                    Placemark("ANCHORED CARGO", "green_", -9.1, 38.1, "263200001") + Placemark("TANKER", "red", -9.2, 38.2, "263200002") +
                    Placemark("BLUE", "blue", -9.3, 38.3, "263200003") + Placemark("FAR CARGO", "green", -20, 38.4, "263200004") +
                    "<!--" + new string(' ', 30000) + "--></Document></kml>";
                WriteKmz(Path.Combine(server.Folder, "ships.kmz"), kml);
                File.WriteAllText(Path.Combine(server.Folder, "small.kmz"), "PK");
                File.WriteAllText(Path.Combine(server.Folder, "broken.kmz"), new string('x', 30000));
                // The temporary files present before the downloads, so that files added by them
                // can be told apart.
                var before = Directory.GetFiles(Path.GetTempPath(), "tmp*");

                // The extracted file is named to the second and a second extraction within one fails, so an earlier test's
                // extraction is left a second behind.
                System.Threading.Thread.Sleep(1000);
                string kmlFile = DownloadVehicleInfo.DownloadAndExtractVesselFileFromMarineTraffic(server.Url + "ships.kmz");
                Assert.Equal("", DownloadVehicleInfo.DownloadAndExtractVesselFileFromMarineTraffic(server.Url + "small.kmz"));
                Assert.Equal("", DownloadVehicleInfo.DownloadAndExtractVesselFileFromMarineTraffic(server.Url + "broken.kmz"));
                // No downloaded archive is left in the temporary folder.
                var served = Directory.GetFiles(server.Folder).Select(f => new FileInfo(f).Length).ToList();
                // A leftover downloaded archive is recognised by having the length of one of the
                // served files.
                Assert.DoesNotContain(Directory.GetFiles(Path.GetTempPath(), "tmp*").Except(before), f => File.Exists(f) && served.Contains(new FileInfo(f).Length));
                var stamp = new DateTime(2021, 5, 2, 10, 0, 0);
                DownloadVehicleInfo.UpdateVesselsPositionFromMarineTraffic(kmlFile, stamp);
                DownloadVehicleInfo.UpdateVesselsPositionFromMarineTraffic(kmlFile, stamp.AddMinutes(5));
                DownloadVehicleInfo.UpdateVesselsPositionFromMarineTraffic(kmlFile, stamp.AddMinutes(15));
            }

            var cargo = Stored("263200001");
            Assert.Equal(Types.Cargo, cargo.VesselType);
            Assert.Equal("Portugal", cargo.Flag);
            // The green_ style on the cargo ship gives Anchored, and the red tanker below is
            // Underway.
            Assert.Equal(Status.Anchored, cargo.LastPositionReceived.VehicleStatusType);
            Assert.Equal(2, cargo.VehiclePositions.Count);
            var tanker = Stored("263200002").LastPositionReceived;
            // Speed 12 and course 90 come from the description's 12 knots/90.
            Assert.Equal(new[] { -9.2, 38.2, 12, 90 }, new[] { tanker.Longitude, tanker.Latitude, tanker.Speed, tanker.Course });
            Assert.Equal(Status.Underway, tanker.VehicleStatusType);
            // No vessel is stored for the blue placemark, nor for the one at longitude -20, west
            // of the region's -10 edge.
            Assert.Null(Stored("263200003"));
            Assert.Null(Stored("263200004"));
        }

        [Fact]
        public void KmlPlacemarkWithoutSpeedCoordinatesOrDetailLinkIsSkippedAndTheOthersAreRead()
        {
            Region();
            string kml = Path.Combine(Temp.Folder(), "ships.kml");
            // Each middle placemark breaks one part: the Speed/Course label, the coordinates, the
            // details link or the style URL, which is hidden in an XML comment.
            File.WriteAllText(kml, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml><Document>" + Placemark("FIRST", "green", -9.1, 38.1, "264620001") +
                Placemark("NO SPEED", "green", -9.2, 38.2, "264620002").Replace("Speed/Course:", "Course:") +
                Placemark("NO COORDINATES", "green", -9.3, 38.3, "264620003").Replace("<coordinates>-9.3,38.3,0</coordinates>", "") +
                Placemark("NO LINK", "green", -9.4, 38.4, "264620004").Replace("shipdetails.aspx", "ship") +
                Placemark("NO STYLE", "green", -9.5, 38.5, "264620005").Replace("<styleUrl>", "<!--").Replace("</styleUrl>", "-->") +
                Placemark("LAST", "red", -9.6, 38.6, "264620006") + "</Document></kml>");

            var views = DownloadVehicleInfo.ParseKMLMarineTraffic(kml);

            // Only the first and last placemarks are read, in file order, so a broken placemark
            // does not stop the parse.
            Assert.Equal(new[] { "264620001", "264620006" }, views.Select(v => v.MMSI));
        }

        [Fact]
        public void KmzSnapshotGivesAShipAddedByHandItsFirstPositionAndGoesOnWithTheNextShips()
        {
            Region();
            // Saved as the vessel list's Add saves it: no position yet.
            Db.Save(new Vessel("BY HAND", "PT", "264610001", Types.Cargo) { NextVesselPropertiesUpdateDateTime = DateTime.Now.AddDays(1) });
            string kml = Path.Combine(Temp.Folder(), "ships.kml");
            File.WriteAllText(kml, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml><Document>" +
                Placemark("BY HAND", "green", -9.1, 38.1, "264610001") + Placemark("NEXT", "red", -9.2, 38.2, "264610002") + "</Document></kml>");

            // The ship saved without a position gets its first one, and the update then goes on to
            // the next placemark's ship.
            DownloadVehicleInfo.UpdateVesselsPositionFromMarineTraffic(kml, new DateTime(2021, 5, 8, 10, 0, 0));

            Assert.Equal(-9.1, Stored("264610001").VehiclePositions.Single().Longitude);
            Assert.Equal(-9.2, Stored("264610002").VehiclePositions.Single().Longitude);
        }

        [Fact]
        public void DetailsPageUpdatesTheVesselsThatAreDue()
        {
            var stamp = new DateTime(2021, 5, 3, 10, 0, 0);
            var due = new Vessel("OLD NAME", "ES", "263300001", Types.Cargo) { NextVesselPropertiesUpdateDateTime = stamp.AddMinutes(-1) };
            // The last voyage has draught 8, which the page's missing draught will differ from.
            due.AddNewVoyage(new VehicleVoyage("SINES", null, 8, stamp.AddDays(-1)));

            // Only 263300001 is due one minute before the stamp and has a page. The name comes
            // from the title before " - Ship details" and the flag from the flag: class.
            UpdateDetails(stamp, new[] { due, new Vessel("LATER", "ES", "263300002", Types.Cargo) { NextVesselPropertiesUpdateDateTime = stamp.AddDays(1) } },
                "263300001", "<html><head><title>NEW NAME - Ship details</title></head><body><img class=\"flag:PT\"/>" +
                    "<span>IMO: </span><b>9300001</b><span>Year Built: </span><b>2005</b>" +
                    "<span>Length \u00d7 Breadth: </span><b>200 &times; 30 m</b><span>DeadWeight: </span><b>50000 t</b>" +
                    "<div class=\"panel-body\"><img data-original=\"http://photos/1.jpg\" alt=\"ship\"/></div></body></html>");

            var vessel = Stored("263300001");
            Assert.Equal(new[] { "NEW NAME", "PT", "9300001", "http://photos/1.jpg" }, new[] { vessel.Name, vessel.Flag, vessel.IMO, vessel.Photo });
            Assert.Equal(new[] { 2005.0, 200, 30, 50000 }, new[] { vessel.Year, vessel.Length, vessel.Breadth, vessel.DeadWeight });
            // The next update is the stamp plus the 60-minute interval that UpdateDetails sets.
            Assert.Equal(stamp.AddMinutes(60), vessel.NextVesselPropertiesUpdateDateTime);
            // The page gives no draught, which differs from the last voyage's: a new voyage is added.
            Assert.Equal(new[] { 8.0, 0 }, vessel.VehicleVoyages.Select(v => v.Draught));
            // The ship due a day later is left unchanged.
            Assert.Equal("LATER", Stored("263300002").Name);
        }

        [Fact]
        public void DetailsPageWithoutNameOrFlagKeepsTheStoredOnesAndAStoredShipWithoutFlagIsUpdated()
        {
            var stamp = new DateTime(2021, 5, 6, 10, 0, 0);
            // Both ships are due. The first page has neither a name in its title nor a flag, while
            // the second page gives the flag ES to a ship stored without one.
            UpdateDetails(stamp, new[] { new Vessel("KEPT NAME", "PT", "263600001", Types.Cargo) { NextVesselPropertiesUpdateDateTime = stamp.AddMinutes(-1) },
                    new Vessel("SAME NAME", null, "263600002", Types.Cargo) { NextVesselPropertiesUpdateDateTime = stamp.AddMinutes(-1) } },
                "263600001", "<html><head><title>Ship details</title></head></html>",
                "263600002", "<html><head><title>SAME NAME - Ship details</title></head><body><img class=\"flag:ES\"/></body></html>");

            var kept = Stored("263600001");
            Assert.Equal(new[] { "KEPT NAME", "PT" }, new[] { kept.Name, kept.Flag });
            Assert.Equal(stamp.AddMinutes(60), kept.NextVesselPropertiesUpdateDateTime);
            var flagged = Stored("263600002");
            Assert.Equal(new[] { "SAME NAME", "ES" }, new[] { flagged.Name, flagged.Flag });
            Assert.Equal(stamp.AddMinutes(60), flagged.NextVesselPropertiesUpdateDateTime);
        }

        [Fact]
        public void DetailsPageGivesANewShipItsFirstVoyage()
        {
            var stamp = new DateTime(2021, 5, 7, 10, 0, 0);
            // Saved as the position update saves a ship it meets first: no voyage, due at once.
            UpdateDetails(stamp, new[] { new Vessel("NEW SHIP", "PT", "264600001", Types.Cargo) { NextVesselPropertiesUpdateDateTime = stamp.AddSeconds(-1) } },
                "264600001", "<html><head><title>NEW SHIP - Ship details</title></head></html>");

            var vessel = Stored("264600001");
            // The new ship's first voyage is stamped with the update time.
            Assert.Equal(stamp, vessel.VehicleVoyages.Single().UpdateDateTime);
            Assert.Equal(stamp.AddMinutes(60), vessel.NextVesselPropertiesUpdateDateTime);
        }

        /// <summary>
        /// Saves the ships and runs the details update at the stamp, with the pages given as MMSI and page pairs (60-minute
        /// interval). Ships of other tests still due would take the five places of a run; their pages are missing here, which
        /// puts them off for a day, so they are run off first.
        /// </summary>
        static void UpdateDetails(DateTime stamp, Vessel[] ships, params string[] mmsiAndPage)
        {
            var configuration = Configuration.CurrentConfiguration;
            // No pause after each details request, and a 60-minute interval between updates.
            configuration.ThreadSleepTimeAfterDownloadRequest = 0;
            configuration.VesselPropertiesUpdateInterval = 60;
            using (var server = LocalServer.Http(Temp.Folder()))
            {
                configuration.MarineTrafficShipDetailsUrl = server.Url + "ships/";
                // Runs off ships from other tests that are due at stamp, for at most 20 rounds,
                // before this test's ships are saved.
                for (int i = 0; i < 20 && Due(stamp) > 0; i++) DownloadVehicleInfo.UpdateVesselsPropertiesFromMarineTraffic(stamp);
                Db.Save(ships);
                Directory.CreateDirectory(Path.Combine(server.Folder, "ships"));
                for (int i = 0; i < mmsiAndPage.Length; i += 2)
                    File.WriteAllText(Path.Combine(server.Folder, "ships", mmsiAndPage[i]), mmsiAndPage[i + 1], new UTF8Encoding(false));

                DownloadVehicleInfo.UpdateVesselsPropertiesFromMarineTraffic(stamp);
            }
        }

        static int Due(DateTime stamp)
        {
            // Counts the vessels whose next properties update is at or before stamp.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                return new VehicleTrackingDAL(scope).Vessel.GetAllQueryable().Count(v => v.NextVesselPropertiesUpdateDateTime <= stamp);
        }

        [Fact]
        public void VesselTypeGroupsAreSeededOnceAndReadBackAsTheirTypes()
        {
            VehicleTrackingHandler.VesselTypesDeploy();
            // Called twice, and the count of 136 below shows that the second call added no groups.
            VehicleTrackingHandler.VesselTypesDeploy();

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var groups = new VehicleTrackingDAL(scope).VesselTypeGroup.GetAll();
                Assert.Equal(136, groups.Count);
                // Every group's family name must map to a defined vessel type.
                Assert.DoesNotContain(groups, g => Vessel.GetVesselTypeByTypeName(g.VesselTypeFamilyGroup) == Types.NotDefined);
                Assert.Equal(Types.ReferencePoint, Vessel.GetVesselTypeByTypeName(groups.First(g => g.VesselTypeDescription == "Navigation AID").VesselTypeFamilyGroup));
                Assert.Equal(Types.HighSpeed, Vessel.GetVesselTypeByTypeName(groups.First(g => g.VesselTypeDescription == "High Speed Craft").VesselTypeFamilyGroup));
            }
        }

        [Fact]
        public void VesselIsValidatedAndRemovableOnlyWithoutPositionsOrVoyages()
        {
            // ID 5 marks this vessel as saved, so validating it against a list that holds itself
            // passes, while a new vessel with the same MMSI does not.
            var saved = new Vessel("A", "PT", "263400001") { ID = 5 };
            var list = new[] { saved, new Vessel("B", "PT", "263400002") };
            Assert.Equal("The Name is empty", ObjectValidator.ValidateVessel(new Vessel("", "PT", "1"), list));
            Assert.Equal("MMSI must be unique", ObjectValidator.ValidateVessel(new Vessel("C", "PT", "263400001"), list));
            Assert.Equal("", ObjectValidator.ValidateVessel(saved, list));
            Assert.Equal("Vessel Type must be unique", ObjectValidator.ValidateVesselTypeGroup(new VesselTypeGroup("Tug", Types.Tug), new[] { new VesselTypeGroup("Tug", Types.Tug) }));

            var idle = new Vessel("IDLE", "PT", "263400003");
            var moving = new Vessel("MOVING", "PT", "263400004");
            moving.AddNewPosition(new VehiclePosition(-9, 38, 1, 0, Status.Underway, new DateTime(2021, 5, 4)));
            Db.Save(idle, moving);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                // True for a vessel with no positions or voyages, meaning it can be removed. False
                // once it has a position.
                Assert.True(VehicleTrackingHandler.CheckDependencyForVessel(scope, idle));
                Assert.False(VehicleTrackingHandler.CheckDependencyForVessel(scope, moving));
            }
        }
    }
}
