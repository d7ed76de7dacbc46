/*
 * Runs as a scheduled Quartz job that exchanges SMS messages through a modem. It opens the modem
 * port using the configured settings and reads incoming messages. Each one is stored as a received
 * message, and a "pong" reply is queued for any "ping". It then sends a batch of outbox messages
 * and records the outcome of each. Progress is reported at 30, 50, 75 and 100, and a static flag
 * keeps runs from overlapping.
 */
namespace CalviNor.Plugins.Server.SMSSendAndReceiver
{
    using CalviNor.Comunication.Configuration;
    using CalviNor.Comunication.DAL;
    using CalviNor.Comunication.Domain;
    using CalviNor.Utils.GSM;

    using Common.Logging;

    using PT.FrameworkIntegration.DAL;

    using Quartz;
    using Quartz.Util;

    using System;
    using System.Collections.Generic;
    using System.Threading;

    public class SMSSendAndReceiverJob : IJob
    {
        private ILog logger = LogManager.GetLogger(typeof(SMSSendAndReceiverJob));

        private IProgress<Tuple<int, string>> progress;

        private Semaphore _semaphore;

        /// <summary>
        /// Static, so the flag is shared by every instance of this job rather than held per
        /// instance.
        /// </summary>
        private static bool jobInExecution = false;

        public void Execute(IJobExecutionContext context)
        {
            // When an earlier run has not finished, this run logs a warning and returns without
            // touching the modem or the flag.
            if (jobInExecution)
            {
                logger.Warn("Job already in execution");
                return;
            }

            jobInExecution = true;
            // The port is opened before the try block. If opening throws, the flag is cleared and
            // the exception is passed on to the caller.
            try
            {
                ModemInteractionManager.Instance.OpenModemPort(
                    Configuration.CurrentConfiguration.ModemCOM,
                    Configuration.CurrentConfiguration.ModemBaudRate,
                    Configuration.CurrentConfiguration.ModemTimeOut);
            }
            catch
            {
                jobInExecution = false;
                throw;
            }
            try
            {
                // The progress sink comes from the job's data map under the key "Progress".
                progress = context.JobDetail.JobDataMap["Progress"] as IProgress<Tuple<int, string>>;

                progress.Report(new Tuple<int, string>(30, "Reading Messages"));

                IList<SMSMessageView> smsMessages = ModemInteractionManager.Instance.MessageReceived(true);

                if (smsMessages != null && smsMessages.Count > 0)
                {
                    progress.Report(new Tuple<int, string>(50, "Storing Messages in Inbox"));
                    // One session scope covers every received message and any replies queued for
                    // them.
                    using (var sessionHolder = BDManagerBaseClass.Instance.NewISessionScope(false))
                    {
                        foreach (var rsm in smsMessages)
                        {
                            SMSMessage message = new SMSMessage(
                                SMSMessage.SMSMessageTypes.MessageReceived,
                                SMSMessage.SMSPriorityTypes.MEDIUM,
                                rsm.PhoneNumber,
                                rsm.Message,
                                rsm.TimeStamp);
                            sessionHolder.Save(message);
                            // The text is lowercased and trimmed before comparing, so " PING "
                            // also matches and queues a reply with EXECUTIVE priority.
                            if (rsm.Message.ToLower().Trim() == "ping")
                            {
                                var reply = new SMSMessage(
                                    SMSMessage.SMSMessageTypes.MessageToSend,
                                    SMSMessage.SMSPriorityTypes.EXECUTIVE,
                                    rsm.PhoneNumber,
                                    "pong",
                                    DateTime.Now);
                                sessionHolder.Save(reply);
                            }
                        }
                    }
                }

                progress.Report(new Tuple<int, string>(75, "Sending Messages from Outbox"));
                IList<SMSMessage> messages;
                using (var sessionHolder = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    IComunicationDal iComunicationDal = new ComunicationDal(sessionHolder);
                    // The configured simultaneous-send quantity is passed to the outbox query as
                    // the batch size.
                    messages = iComunicationDal.SMSMessage.GetOutboxMessages(Configuration.CurrentConfiguration.QuantityOfSMSSendSimultaneos);

                    foreach (var sms in messages)
                    {
                        string phoneNumber = sms.PhoneNumber;
                        string body = sms.Message;
                        // The counter goes up before the send attempt, so every attempt is
                        // counted, including one that succeeds.
                        sms.SMSSendTryNumber += 1;
                        bool sendMessage = ModemInteractionManager.Instance.SendSMS(phoneNumber, body);
                        if (sendMessage)
                        {
                            sms.SMSMessageType = SMSMessage.SMSMessageTypes.MessageSent;
                            sms.SMSDateTime = DateTime.Now;
                        }

                        // This check runs whether or not the send succeeded. With a maximum of 3,
                        // the fourth attempt raises the count to 4, which is greater than 3, so
                        // the type becomes MessageSendError and replaces MessageSent.
                        if (sms.SMSSendTryNumber > Configuration.CurrentConfiguration.SMSMaxRetrySendingNumber)
                            sms.SMSMessageType = SMSMessage.SMSMessageTypes.MessageSendError;

                        // The message is saved whether the send succeeded or not, so the
                        // incremented try count is kept.
                        sessionHolder.SaveOrUpdate(sms);
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures while reading, storing or sending are logged and not rethrown, so the
                // port is still closed and the flag cleared.
                logger.Error("Unknown exception during SMS Send and Receiver", ex);
            }
            finally
            {
                ModemInteractionManager.Instance.CloseModemPort();
            }

            progress.Report(new Tuple<int, string>(100, "Finished"));

            // The flag is cleared only after the final report, so the next scheduled run can
            // proceed.
            jobInExecution = false;
        }
    }
}
