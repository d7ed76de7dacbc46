/*
 * Runs the SMS plugin and its scheduled job against the test database and a device folder that the
 * environment variable GSMCOMM_DEVICES points the modem code to. A file in the COM7 device's SM
 * folder is read as a received message, and each sent message shows up as a file in its Sent
 * folder. SmsFixture writes the configuration once for the class. Each test's constructor rebuilds
 * the COM7 folder, so files left by one test cannot reach the other. The first test drives the
 * whole plugin and polls the Sent folder, while the second test calls the job directly twice to
 * reach the retry limit.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CalviNor.Comunication.Domain;
using CalviNor.Plugins.Server.SMSSendAndReceiver;
using CalviNor.Utils;
using PT.FrameworkIntegration.DAL;
using Quartz;
using Tests.Common;
using Xunit;

namespace Server.Tests
{
    /// <summary>
    /// The test database, settings in a folder of their own (modem on COM7, one retry, the job every second) and
    /// the stand-in modem's folder.
    /// </summary>
    public sealed class SmsFixture : IDisposable
    {
        public readonly DatabaseFixture Database = new DatabaseFixture();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "server_tests_" + Guid.NewGuid().ToString("N"));

        public SmsFixture()
        {
            ConfigurationBase.ApplicationDataFolder = Folder;
            // ModemCOM 7 has to match the COM7 folder that the test constructor creates under the
            // devices folder, or no device is found.
            File.WriteAllText(Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "Comunication.config"),
                "<Configuration><ModemCOM>7</ModemCOM><SMSMaxRetrySendingNumber>1</SMSMaxRetrySendingNumber>" +
                "<ModemSendAndReceiveCron>0/1 * * * * ?</ModemSendAndReceiveCron></Configuration>");
            // This is a process-wide setting, so it stays in force for every other test that runs
            // in the same process.
            Environment.SetEnvironmentVariable("GSMCOMM_DEVICES", Path.Combine(Folder, "devices"));
        }

        public void Dispose()
        {
            Database.Dispose();
            // Runs after the database is disposed and removes the configuration file and every
            // device folder recursively.
            Directory.Delete(Folder, true);
        }
    }

    public class SmsTests : IClassFixture<SmsFixture>
    {
        private readonly string modem;

        public SmsTests(SmsFixture fixture)
        {
            // The whole COM7 folder is dropped, including Sent and a NoNetwork marker left by the
            // retry test, because either would change what the next test sees.
            modem = Path.Combine(fixture.Folder, "devices", "COM7");
            if (Directory.Exists(modem))
                Directory.Delete(modem, true);
            Directory.CreateDirectory(Path.Combine(modem, "SM"));
        }

        private static SMSMessage Queue(string text)
        {
            // Saved in a scope that is disposed before returning, so the plugin or job later finds
            // the message through a session of its own.
            var sms = new SMSMessage(SMSMessage.SMSMessageTypes.MessageToSend, SMSMessage.SMSPriorityTypes.Mid, "+351910000002", text, DateTime.Now);
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(sms);
            return sms;
        }

        private static SMSMessage Read(string text)
        {
            // Single throws unless exactly one message has this text, so every text stored by
            // these tests must be unique across the shared database.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope())
                return scope.Session.Query<SMSMessage>().Single(m => m.Message == text);
        }

        [Fact]
        public void PluginStoresReceivedMessagesAnswersPingAndSendsTheOutbox()
        {
            // Lines are sender, receive time and body; the padded body " Ping " checks that the
            // stored text keeps its spaces while still being answered with "pong".
            File.WriteAllText(Path.Combine(modem, "SM", "3.txt"), "+351910000001\n2026-05-01T10:00:00\n Ping ");
            Queue("queued");
            var plugin = new SMSSendAndReceiverPlugin();
            Assert.True(plugin.Start());
            // Waits at most 100 × 200 ms = 20 s for two sent files: the reply to the ping and the
            // queued outbox message.
            for (int i = 0; i < 100 && (!Directory.Exists(Path.Combine(modem, "Sent")) || Directory.GetFiles(Path.Combine(modem, "Sent")).Length < 2); i++)
                Thread.Sleep(200);
            Assert.True(plugin.Stop());

            // An empty SM folder shows that the plugin removes a message file once it has stored
            // it.
            Assert.Empty(Directory.GetFiles(Path.Combine(modem, "SM")));
            SMSMessage received = Read(" Ping ");
            Assert.Equal(SMSMessage.SMSMessageTypes.Incoming, received.SMSMessageType);
            Assert.Equal(new DateTime(2026, 5, 1, 10, 0, 0), received.SMSDateTime);
            // Sorting by file name puts the reply first; each file holds the recipient number, a
            // newline and the text.
            string[] sent = Directory.GetFiles(Path.Combine(modem, "Sent")).OrderBy(f => f).Select(File.ReadAllText).ToArray();
            Assert.Equal(new[] { "+351910000001\npong", "+351910000002\nqueued" }, sent);
            Assert.Equal(SMSMessage.SMSMessageTypes.MessageSent, Read("queued").SMSMessageType);
            // The reply is stored as its own message and went out on its first attempt.
            Assert.Equal(1, Read("pong").SMSSendTryNumber);
        }

        [Fact]
        public void MessageThatCannotBeSentIsRetriedThenMarkedAsError()
        {
            // The empty NoNetwork file in the device folder makes every send attempt fail.
            File.WriteAllText(Path.Combine(modem, "NoNetwork"), "");
            Queue("unsent");
            IJobDetail job = JobBuilder.Create<SMSSendAndReceiverJob>().Build();
            // The job reads "Progress" from its data map, and this handler ignores the reports.
            job.JobDataMap["Progress"] = new Progress<Tuple<int, string>>(p => { });

            // First run: attempt 1 fails, and with the retry limit of 1 from the configuration the
            // message stays MessageToSend.
            new SMSSendAndReceiverJob().Execute(new JobContext { JobDetail = job });
            Assert.Equal(SMSMessage.SMSMessageTypes.MessageToSend, Read("unsent").SMSMessageType);
            // Second run: attempt 2 passes the limit, so the message becomes MessageSendError with
            // a try count of 2.
            new SMSSendAndReceiverJob().Execute(new JobContext { JobDetail = job });
            SMSMessage sms = Read("unsent");
            Assert.Equal(SMSMessage.SMSMessageTypes.MessageSendError, sms.SMSMessageType);
            Assert.Equal(2, sms.SMSSendTryNumber);
        }
    }
}
