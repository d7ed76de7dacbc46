/*
 * Tests the risk management side against the shared test database. It covers seeding of the forest
 * fire and flood risk types, picking an area's risk level from the logical tests tied to its
 * levels, and the dashboard manager. It also covers loading areas from shapefiles and outdoors
 * from Outdoors.txt, and the job that flags outdoors that stopped reporting and reports them by
 * mail and SMS. The static helpers ForestFire and SaveArea are also called by the forest fire
 * tests to seed their data.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CalviNor.Comunication.DAL;
using CalviNor.Comunication.Domain;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.RiskManagement.Business;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using CalviNor.RiskManagement.UI;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using Xunit;
using RiskConfiguration = CalviNor.RiskManagement.Domain.Configuration;
using UtilsConfiguration = CalviNor.Utils.Configuration;

namespace Risk.Tests
{
    [Collection("Database")]
    public class RiskManagementTests
    {
        /// <summary>
        /// Seeds the forest fire risk type through the deploy step, then loads the type in the
        /// given scope. A repeat call to the seeding step returns false, as the determine test
        /// asserts.
        /// </summary>
        public static RiskType ForestFire(ISessionScope scope)
        {
            RiskManagementDeploy.SetUpForestFireRisk();
            return new RiskManagementDAL(scope).RiskType.GetByType(RiskType.RiskTypes.ForestFireRisk);
        }

        /// <summary>
        /// Saves a named area of the given type as the 10 by 10 square at (x, 0). Tests pick
        /// different x values, while the shapefile test makes Beja at 205 overlap Alvito and Cuba.
        /// </summary>
        public static GeoReferenceBase SaveArea(ISessionScope scope, string name, string code, GeoReferenceBase.GeoReferenceBaseTypes type, double x)
        {
            var geo = new GeoReferenceBase(name, code, type, Data.Square(x, 0));
            scope.Save(geo);
            return geo;
        }

        [Fact]
        public void DetermineRiskLevelGivesTheLevelOfThePassingTestOfTheAreaSeededOnce()
        {
            AreaAtRisk area, undefined, none;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                RiskType fire = ForestFire(scope);
                // Three areas of the same risk: Mertola gets a logical test for each level above
                // 0, Serpa gets the levels without tests, and Moura gets no levels at all.
                area = new AreaAtRisk(SaveArea(scope, "Mertola", "0209", GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, 100), fire);
                undefined = new AreaAtRisk(SaveArea(scope, "Serpa", "0213", GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, 110), fire);
                scope.Save(area);
                scope.Save(undefined);
                // An area with no risk levels: the dashboard never offers it, and the risk provider gives it its default level 1.
                none = new AreaAtRisk(SaveArea(scope, "Moura", "0210", GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, 120), fire);
                scope.Save(none);
                foreach (RiskLevel level in fire.RiskLevels.Where(l => l.Level > 0))
                {
                    // Above 10 for 1.5 hours of 00:00-03:00; the level 5 test needs them all, the others less.
                    var test = LogicalTestTests.TimeSeriesTest(false, 10, level.Level == 5 ? 1.5 : 0.1, 0, 20, 20, 0);
                    test.Name = "Mertola " + level.Level;
                    scope.Save(test.TimeSeries);
                    scope.Save(test);
                    scope.Save(new RiskLevelAtAreaAtRisk(area) { RiskLevel = level, LogicalTest = test });
                    scope.Save(new RiskLevelAtAreaAtRisk(undefined) { RiskLevel = level });
                }
                // Only Mertola has a test on every level, so it is the one area in the list.
                Assert.Equal(new[] { area }, RiskManagementHandler.ShowOnlyAreasAtRiskWithAllLogicalTestsDefined(scope, fire));
            }

            // The type was seeded at the start of this test, so seeding again returns false.
            Assert.False(RiskManagementDeploy.SetUpForestFireRisk());
            // Three hours after T0, all 1.5 hours above 10 lie in the window. Every test passes
            // and the highest passing level, 5, is chosen.
            Assert.Equal(5, RiskManagementManager.Instance.DetermineRiskLevel(area, LogicalTestTests.T0.AddHours(3)).Level);
            // At 01:00 only half an hour lies above 10: the level 5 test fails, the level 4 test passes.
            Assert.Equal(4, RiskManagementManager.Instance.DetermineRiskLevel(area, LogicalTestTests.T0.AddHours(1)).Level);
            // With no values in the window every test fails, which gives the provider's default level 1.
            Assert.Equal(1, RiskManagementManager.Instance.DetermineRiskLevel(area, LogicalTestTests.T0.AddDays(10)).Level);
            // Moura has no levels, so even at T0 it falls to the default 1.
            Assert.Equal(1, RiskManagementManager.Instance.DetermineRiskLevel(none, LogicalTestTests.T0).Level);
        }

        [Fact]
        public void FloodRiskIsSeededWithANameForEachLevel()
        {
            // Flood levels are expected to be exactly 1 to 5, each with its own name.
            RiskManagementDeploy.SetUpFloodRisk();
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var levels = new RiskManagementDAL(scope).RiskType.GetByType(RiskType.RiskTypes.FloodRisk).RiskLevels;
                Assert.Equal(new[] { 1, 2, 3, 4, 5 }, levels.Select(l => l.Level));
                Assert.Equal(5, levels.Select(l => l.Name).Distinct().Count());
            }
        }

        [Fact]
        public void DashboardOfAnAreaIsRemovedByTheAreaLoadedInAnotherSession()
        {
            AreaAtRisk area;
            RiskManagementDeploy.SetUpFloodRisk();
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                area = new AreaAtRisk(SaveArea(scope, "Moura", "0211", GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, 130), new RiskManagementDAL(scope).RiskType.GetByType(RiskType.RiskTypes.FloodRisk));
                scope.Save(area);
            }
            // The private refreshTimer is disposed through reflection so that the periodic refresh
            // cannot change the dashboards during the test.
            var manager = new UCDashBoardManager(true);
            ((System.Threading.Timer)typeof(UCDashBoardManager).GetField("refreshTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager)).Dispose();
            manager.AddDashboardControl(new UCDashBoard(area, manager));

            // The area is reloaded in another session, so the manager gets a different object with
            // the same ID; the test expects the removal to find the dashboard anyway.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                manager.RemoveDashboardControlByAreaAtRisk(new RiskManagementDAL(scope).AreaAtRisk.GetByID(area.ID));

            Assert.Empty(manager.Dashboards);
        }

        [Fact]
        public void DashboardsAreRefreshedOnTheThreadThatMadeTheManager()
        {
            // The current context is saved and restored below, because the
            // WindowsFormsSynchronizationContext set here would otherwise stay on the test thread.
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var manager = new UCDashBoardManager(false);
            int refreshThread = 0;
            manager.UCDashboardListChanged += (s, e) => refreshThread = Thread.CurrentThread.ManagedThreadId;
            // Posts to a WindowsFormsSynchronizationContext run only when this thread pumps
            // messages. Application.DoEvents is therefore called up to 50 times at 100 ms, about
            // five seconds, until the first UCDashboardListChanged arrives.
            for (int i = 0; i < 50 && refreshThread == 0; i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            ((System.Threading.Timer)typeof(UCDashBoardManager).GetField("refreshTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager)).Dispose();
            SynchronizationContext.SetSynchronizationContext(context);

            // The event is expected on the thread that created the manager, not on the thread-pool
            // thread of the System.Threading.Timer.
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, refreshThread);
        }

        [Fact]
        public void OutdoorsAreFoundByTheirDescription()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(new Outdoor("Moura 1", "Moura castle", Data.Square(0, 0).Centroid, "+351933333333", false));
                // Single also checks that no other outdoor has this description.
                Assert.Equal("Moura 1", new RiskManagementDAL(scope).Outdoor.GetByDescription("Moura castle").Single().Name);
            }
        }

        [Fact]
        public void AreasComeFromAShapefileAndOutdoorsFromTheirFileWithTheAreasHoldingThem()
        {
            string folder = Temp.Folder();
            // Two counties at x 200 and 210 come from one shapefile, then a district at 205 from
            // another, each written to its own temporary folder.
            Assert.True(RiskManagementDeploy.LoadAreasFromShapeFile(Data.WriteShapefile(folder, Tuple.Create("Alvito", Data.Square(200, 0)), Tuple.Create("Cuba", Data.Square(210, 0))),
                GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits));
            Assert.True(RiskManagementDeploy.LoadAreasFromShapeFile(Data.WriteShapefile(Temp.Folder(), Tuple.Create("Beja", Data.Square(205, 0))),
                GeoReferenceBase.GeoReferenceBaseTypes.DistrictLimits));
            // A shapefile that does not exist makes the load return false.
            Assert.False(RiskManagementDeploy.LoadAreasFromShapeFile(Path.Combine(folder, "none.shp"), GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits));
            // Outdoors.txt is read from the map data folder: one block between <BeginOutdoor> and
            // <EndOutdoor>, with one "KEY : value" line per field.
            File.WriteAllText(Path.Combine(RiskConfiguration.CurrentConfiguration.PathToMapData, "Outdoors.txt"),
                "<BeginOutdoor>\nNAME : Alvito 1\nDESCRIPTION : Castle\nCOORD_X : 208\nCOORD_Y : 5\nPHONE : 912345678\n<EndOutdoor>\n");

            RiskManagementDeploy.LoadOutdoorsFromFile();

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                Outdoor outdoor = new RiskManagementDAL(scope).Outdoor.GetAll().Single(o => o.Name == "Alvito 1");
                // The point (208, 5) lies in Alvito (x 200 to 210) and in Beja (205 to 215), not
                // in Cuba. Alvito and Beja are expected as its county and district, and COORD_X
                // becomes the Longitude.
                Assert.Equal(new[] { "Castle", "912345678", "Alvito", "Beja" }, new[] { outdoor.Description, outdoor.PhoneNumber, outdoor.County.Name, outdoor.District.Name });
                Assert.Equal(208, outdoor.Longitude);
            }
        }

        [Fact]
        public void CheckOutdoorsInopJobMarksSilentOutdoorsAndReportsThemByMailAndSms()
        {
            string maildir = Path.Combine(Temp.Folder(), "mail");
            // aiosmtpd listens on localhost, and its Mailbox handler stores each mail in a
            // Maildir; delivered mails land in the new subfolder read below.
            using (var smtp = new LocalServer("aiosmtpd", "-n -l localhost:{0} -c aiosmtpd.handlers.Mailbox " + maildir))
            {
                var mail = UtilsConfiguration.CurrentConfiguration;
                mail.SMTPServer = "localhost";
                mail.SMTPPort = smtp.Port;
                mail.Save();
                var settings = RiskConfiguration.CurrentConfiguration;
                settings.ReportByEmail = settings.ReportBySMS = true;
                settings.ReportMail = "reports@localhost";
                settings.ReportPhoneNumber = "+351900000001";
                // ReportByEmail and ReportBySMS are both on, so one run should yield a mail and an
                // SMS to the report number.
                settings.CheckOutdoorsInopInterval = 24;
                settings.Save();
                Outdoor silent = new Outdoor("Silent", "", Data.Square(0, 0).Centroid, "+351911111111", false);
                Outdoor reporting = new Outdoor("Reporting", "", Data.Square(0, 0).Centroid, "+351922222222", false);
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    RiskLevel level = ForestFire(scope).RiskLevels[1];
                    // Reporting gets a status from an hour ago, inside the interval of 24; Silent
                    // gets none.
                    reporting.AddNewState(new OutdoorStatus(DateTime.Now.AddHours(-1), 90, 20, "1.0", DateTime.Now, false, level));
                    scope.Save(silent);
                    scope.Save(reporting);
                }

                // The job is run directly, with a null context.
                new CheckOutdoorsInopJob().Execute(null);

                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    var dal = new RiskManagementDAL(scope);
                    Assert.True(dal.Outdoor.GetByID(silent.ID).Inoperational);
                    Assert.False(dal.Outdoor.GetByID(reporting.ID).Inoperational);
                    Assert.Contains(new ComunicationDal(scope).SMSMessage.GetAll(), s => s.PhoneNumber == "+351900000001" && s.SMSMessageType == SMSMessage.SMSMessageTypes.MessageToSend);
                }
                // The stored mail is split at its first blank line into headers and body; the body
                // is base64-encoded UTF-8 text.
                string[] message = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(maildir, "new")))).Split(new[] { "\n\n" }, 2, StringSplitOptions.None);
                string body = Encoding.UTF8.GetString(Convert.FromBase64String(message[1]));
                Assert.Contains("To: reports@localhost", message[0]);
                // The report lists Silent, as " - Silent (", and leaves Reporting out.
                Assert.Contains(" - Silent (", body);
                Assert.DoesNotContain("Reporting", body);
            }
        }
    }
}
