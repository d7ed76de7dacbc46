/*
 * Runs the forest fire risk plugin's jobs end to end against the shared test database. The
 * download job pulls daily DBF tables from a local FTP server into area statuses and outdoor SMS
 * messages. The incoming message job turns SMS replies from outdoors into statuses or
 * configuration records, and the plugin schedules both jobs on cron expressions. Each test seeds
 * its data in one session scope, runs a job directly or lets the scheduler run it, then opens a
 * fresh scope to read what was committed. Phone numbers, area codes and names differ between tests
 * because they all write into the one database.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using CalviNor.Comunication.DAL;
using CalviNor.Comunication.Domain;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.Plugins.Server.ForestFireRiskDownloader;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using NetTopologySuite.IO;
using PT.FrameworkIntegration.DAL;
using Quartz;
using Tests.Common;
using Xunit;

namespace Risk.Tests
{
    /// <summary>
    /// The Database collection gives these tests the shared DatabaseFixture and keeps them from
    /// running in parallel with the other tests of that collection, since they all use one
    /// database.
    /// </summary>
    [Collection("Database")]
    public class ForestFireTests
    {
        /// <summary>A run of a job as the scheduler makes it, with a progress that does nothing.</summary>
        static JobContext Run()
        {
            // The same kind of context, with this ProcessIncomingMessageJob detail, is also passed
            // to the download job. A Progress built with no handler raises no callback, and
            // FireTimeUtc is now at each call.
            var job = JobBuilder.Create<ProcessIncomingMessageJob>().Build();
            job.JobDataMap["Progress"] = new Progress<Tuple<int, string>>();
            return new JobContext { JobDetail = job, FireTimeUtc = DateTimeOffset.UtcNow };
        }

        [Fact]
        public void DownloadJobImportsTheNewFilesOfTheFtpServerOnceAndPointsTheOutdoorsAtTheirLevel()
        {
            // The served folder is the FTP root. It gets yesterday's table with three rows and an
            // empty table dated five days earlier, each named by its dd-MM-yyyy date.
            string served = Temp.Folder();
            DateTime yesterday = DateTime.Today.AddDays(-1);
            var header = new DbaseFileHeader();
            header.AddColumn("CODE", 'C', 10, 0);
            // Each row is CODE, the area code, then F1 to F13. Only F13 is non-zero: 9 for the
            // first row and 4 for the others, so 0801 gets 4 and 9999 matches no saved area.
            for (int i = 1; i <= 13; i++) header.AddColumn("F" + i, 'N', 10, 0);
            // 0802's level, 9, is no level of the risk: its row adds no status, and the rows after it still do.
            Data.WriteDbf(Path.Combine(served, "rcm_stats24_" + yesterday.ToString("dd-MM-yyyy") + ".dbf"), header, 3,
                i => new ArrayList(new object[] { new[] { "0802", "0801", "9999" }[i] }.Concat(Enumerable.Range(1, 13).Select(c => (object)(double)(c == 13 ? (i == 0 ? 9 : 4) : 0))).ToList()));
            Data.WriteDbf(Path.Combine(served, "rcm_stats24_" + yesterday.AddDays(-5).ToString("dd-MM-yyyy") + ".dbf"), header, 0, null);
            GeoReferenceBase county, unknownLevel;
            Outdoor outdoor;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                // Lagos and Albufeira are squares at x 310 and 300 whose codes match the table
                // rows. The outdoor sits at Albufeira's centroid with AutomaticUpdateMode set, and
                // the test expects it to receive an SMS.
                RiskManagementTests.ForestFire(scope);
                unknownLevel = RiskManagementTests.SaveArea(scope, "Lagos", "0802", GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, 310);
                county = RiskManagementTests.SaveArea(scope, "Albufeira", "0801", GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, 300);
                outdoor = new Outdoor("Albufeira 1", "", county.Geometry.Centroid, "+351933333333", false) { County = county, AutomaticUpdateMode = true };
                scope.Save(outdoor);
            }

            // pyftpdlib serves the folder on localhost behind a login, and the settings below
            // point the job at the server's Port with the same credentials.
            using (var ftp = new LocalServer("pyftpdlib", "-i localhost -p {0} -u fire -P secret -d " + served))
            {
                var settings = ForestFireRiskDownloadConfiguration.CurrentConfiguration;
                settings.FTPHost = "localhost:" + ftp.Port;
                settings.FTPUsername = "fire";
                settings.FTPPassword = "secret";
                // The job runs twice to check that a table already fetched is not imported again:
                // the area must still end with a single status.
                new ForestFireRiskDownloadJob().Execute(Run());
                new ForestFireRiskDownloadJob().Execute(Run());
            }

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                AreaAtRisk area = new RiskManagementDAL(scope).AreaAtRisk.GetAreaAtRiskByRiskType(county, RiskType.RiskTypes.ForestFireRisk);
                RiskStatus status = Assert.Single(area.RiskStatusList);
                // For a table dated yesterday, the status date is yesterday plus a day and a half,
                // that is noon today, and its level is the F13 value 4.
                Assert.Equal(new object[] { 4, yesterday.AddDays(1.5) }, new object[] { status.RiskLevel.Level, status.Date });
                Assert.Empty(new RiskManagementDAL(scope).AreaAtRisk.GetAreaAtRiskByRiskType(unknownLevel, RiskType.RiskTypes.ForestFireRisk).RiskStatusList);
                // The outdoor is looked up by its number as stored, prefix included, and the test
                // expects exactly one message with this text.
                SMSMessage sms = Assert.Single(new ComunicationDal(scope).SMSMessage.GetAll(), s => s.PhoneNumber == outdoor.PhoneNumber);
                Assert.Equal("PNT;2*", sms.Message);
            }
            // Of the two served files, only one ends up in the storage directory.
            Assert.Single(Directory.GetFiles(ForestFireRiskDownloadConfiguration.CurrentConfiguration.FTPStorageDirectory));
        }

        [Fact]
        public void IncomingMessagesOfAnOutdoorAddItsStatusAndAreMarkedOld()
        {
            // The stored number carries +351, while the incoming messages come from the same
            // number without it; the job is expected to tie them together.
            Outdoor outdoor = new Outdoor("Loule 1", "", Data.Square(0, 0).Centroid, "+351944444444", false);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                RiskManagementTests.ForestFire(scope);
                scope.Save(outdoor);
                // The level field holds 6 - level; the fields are read from fixed offsets.
                scope.Save(new SMSMessage(SMSMessage.SMSMessageTypes.Incoming, SMSMessage.SMSPriorityTypes.Mid, "944444444", "REP L1,LVL:2,TMP:215C,HUM:40,GPSID7 DELAY:5*", DateTime.Now));
                scope.Save(new SMSMessage(SMSMessage.SMSMessageTypes.Incoming, SMSMessage.SMSPriorityTypes.Mid, "944444444", "BAT L1,LVL:3,TMP:180C,HUM:50,GPSID7 DELAY:0*", DateTime.Now));
            }

            new ProcessIncomingMessageJob().Execute(Run());

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var statuses = new RiskManagementDAL(scope).Outdoor.GetByID(outdoor.ID).OrderStatusList;
                // LVL:2 and LVL:3 give levels 4 and 3 by 6 - level. TMP:215C and TMP:180C come
                // back as battery levels 21.5 and 18.0, read from the same offsets in both the REP
                // and the BAT message.
                Assert.Equal(new[] { 4, 3 }, statuses.Select(s => s.RiskLevel.Level).OrderByDescending(l => l));
                Assert.Equal(new[] { 21.5, 18.0 }, statuses.OrderByDescending(s => s.RiskLevel.Level).Select(s => s.BatteryLevel));
                // Only the status from the BAT message, level 3, is expected to have its door
                // state set.
                Assert.True(statuses.Single(s => s.RiskLevel.Level == 3).DoorState);
                // Every message from this number is expected to have become Old once the job has
                // read it.
                Assert.All(new ComunicationDal(scope).SMSMessage.GetAll().Where(s => s.PhoneNumber == "944444444"), s => Assert.Equal(SMSMessage.SMSMessageTypes.Old, s.SMSMessageType));
            }
        }

        [Fact]
        public void AnOutdoorWithoutPhoneNumberDoesNotStopTheMessagesOfTheOthers()
        {
            // Silves 2, which has an empty number, is saved first; the test expects the message
            // still to add its status to Silves 1.
            Outdoor outdoor = new Outdoor("Silves 1", "", Data.Square(0, 0).Centroid, "+351981111111", false);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                RiskManagementTests.ForestFire(scope);
                // An outdoor of Outdoors.txt whose block has no PHONE.
                scope.Save(new Outdoor("Silves 2", "", Data.Square(0, 0).Centroid, "", false));
                scope.Save(outdoor);
            }
            SaveIncoming("981111111", "REP S1,LVL:2,TMP:215C,HUM:40,GPSID7 DELAY:5*");

            new ProcessIncomingMessageJob().Execute(Run());

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                Assert.Equal(4, Assert.Single(new RiskManagementDAL(scope).Outdoor.GetByID(outdoor.ID).OrderStatusList).RiskLevel.Level);
        }

        /// <summary>
        /// Saves each text as a Mid priority Incoming message from the number, all in one scope. It
        /// returns the messages so their IDs can be checked after the job runs.
        /// </summary>
        static SMSMessage[] SaveIncoming(string phoneNumber, params string[] texts)
        {
            SMSMessage[] messages = texts.Select(t => new SMSMessage(SMSMessage.SMSMessageTypes.Incoming, SMSMessage.SMSPriorityTypes.Mid, phoneNumber, t, DateTime.Now)).ToArray();
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                foreach (SMSMessage message in messages) scope.Save(message);
            return messages;
        }

        /// <summary>
        /// Reloads each message by ID in a fresh scope and expects every one of them to be Old.
        /// </summary>
        static void AssertOld(params SMSMessage[] messages)
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                Assert.All(messages, m => Assert.Equal(SMSMessage.SMSMessageTypes.Old, new ComunicationDal(scope).SMSMessage.GetByID(m.ID).SMSMessageType));
        }

        [Fact]
        public void ShortIncomingMessagesAreMarkedOldAndTheOthersOfTheRunStillRead()
        {
            Outdoor outdoor = new Outdoor("Tavira 1", "", Data.Square(0, 0).Centroid, "+351966666666", false);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                RiskManagementTests.ForestFire(scope);
                scope.Save(outdoor);
            }
            // A star alone, a message shorter than a type, and types with no fields.
            SMSMessage[] messages = SaveIncoming("966666666", "*", "OK*", "REP*", "BAT*", "REP T1,LVL:2,TMP:215C,HUM:40,GPSID7 DELAY:5*");

            // Four of the five messages carry no usable fields. The test expects all five to
            // become Old and only the full REP to add a status, level 4 from LVL:2.
            new ProcessIncomingMessageJob().Execute(Run());

            AssertOld(messages);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                Assert.Equal(4, Assert.Single(new RiskManagementDAL(scope).Outdoor.GetByID(outdoor.ID).OrderStatusList).RiskLevel.Level);
        }

        [Fact]
        public void AConfigurationReplyWithTooFewFieldsIsMarkedOld()
        {
            // No outdoor has this number. Replies with no fields, or with only ON1, are expected
            // to be marked Old without stopping the run.
            SMSMessage[] messages = SaveIncoming("977777777", "RPT T2,ON1:NO*", "RPT T2*", "RPT*");

            new ProcessIncomingMessageJob().Execute(Run());

            AssertOld(messages);
        }

        [Fact]
        public void AConfigurationReplyWithTheAlertNumbersRecordsTheUpdateAndAMismatchDoesNot()
        {
            // Both outdoors share this alert person. Only the reply whose ON1 equals the person's
            // number should set UpdatePhoneNumberAlertDate.
            Person alert = new Person("Rita", "Dias", "+351930000021", "rita@localhost");
            Outdoor updated = new Outdoor("Olhao 1", "", Data.Square(0, 0).Centroid, "+351988888888", alert, null, false);
            Outdoor mismatched = new Outdoor("Olhao 2", "", Data.Square(0, 0).Centroid, "+351989999999", alert, null, false);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(alert);
                scope.Save(updated);
                scope.Save(mismatched);
            }
            // The reply carries the numbers the configuration message sent, "NO" for a missing one, after their labels.
            SaveIncoming("988888888", "RPT O1,ON1:+351930000021,ON2:NO*");
            // This ON1 differs from the alert person's number in its last digit, so the date of
            // Olhao 2 is expected to stay null.
            SaveIncoming("989999999", "RPT O2,ON1:+351930000022,ON2:NO*");

            new ProcessIncomingMessageJob().Execute(Run());

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                Assert.NotNull(new RiskManagementDAL(scope).Outdoor.GetByID(updated.ID).UpdatePhoneNumberAlertDate);
                Assert.Null(new RiskManagementDAL(scope).Outdoor.GetByID(mismatched.ID).UpdatePhoneNumberAlertDate);
            }
        }

        /// <summary>
        /// Polls up to 100 times at 100 ms, about ten seconds. It uses a new scope each time so the
        /// read sees what the scheduler's thread committed; false means the message never became
        /// Old.
        /// </summary>
        static bool Processed(SMSMessage message)
        {
            for (int i = 0; i < 100; i++)
            {
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                    if (new ComunicationDal(scope).SMSMessage.GetByID(message.ID).SMSMessageType == SMSMessage.SMSMessageTypes.Old) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        static SMSMessage SaveIncoming()
        {
            // An ACK* from a number no other test uses; the plugin test only waits for it to be
            // marked Old.
            return SaveIncoming("955555555", "ACK*").Single();
        }

        [Fact]
        public void PluginRunsTheIncomingMessageJobOnItsScheduleAgainAfterAStop()
        {
            // Quartz cron expressions carry a seconds field: 0/1 fires every second, so both jobs
            // run well within the polls below.
            ForestFireRiskDownloadConfiguration.CurrentConfiguration.IncomingMessageCronExpression = "0/1 * * * * ?";
            ForestFireRiskDownloadConfiguration.CurrentConfiguration.CheckOutdoorsInopCronExpression = "0/1 * * * * ?";
            Outdoor silent = new Outdoor("Never reported", "", Data.Square(0, 0).Centroid, "+351933333333", false);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(silent);
            var plugin = new ForestFireRiskPlugin();
            // A start that fails on a cron expression schedules nothing: the next start schedules every job.
            ForestFireRiskDownloadConfiguration.CurrentConfiguration.IncomingMessageCronExpression = "every second";
            Assert.False(plugin.Start());
            Assert.Equal("Off", plugin.GetPluginDetails().PluginStatus);
            ForestFireRiskDownloadConfiguration.CurrentConfiguration.IncomingMessageCronExpression = "0/1 * * * * ?";
            Assert.True(plugin.Start());
            Assert.True(Processed(SaveIncoming()));
            // The check of the outdoors runs on its own schedule: the outdoor that never reported is inoperational.
            bool inoperational = false;
            // Rereads the outdoor up to 100 times at 100 ms until the inop check job has flagged
            // it.
            for (int i = 0; i < 100 && !inoperational; i++, Thread.Sleep(100))
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                    inoperational = new RiskManagementDAL(scope).Outdoor.GetByID(silent.ID).Inoperational;
            Assert.True(inoperational);
            Assert.True(plugin.Stop());
            // A second Stop on a plugin that is already stopped returns false.
            Assert.False(plugin.Stop());

            // Starting again after a stop must schedule the jobs afresh: the status reads On and a
            // new message gets processed.
            Assert.True(plugin.Start());
            Assert.Equal("On", plugin.GetPluginDetails().PluginStatus);
            Assert.True(Processed(SaveIncoming()));
            plugin.Stop();
        }
    }
}
