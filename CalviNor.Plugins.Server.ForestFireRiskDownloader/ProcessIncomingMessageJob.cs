/*
 * Reads every SMS record marked Incoming and handles those ending in "*" by their three-letter
 * prefix. Each handled message is then marked Old so later runs skip it, while messages without
 * the "*" stay Incoming. REP and PNT reports and BAT low-battery reports are parsed into a new
 * OutdoorStatus on the sensor whose phone number shares the sender's last nine characters. RPT
 * replies are checked against the sensor's configured alert numbers. All handlers share the one
 * session scope opened by Execute, and a static flag keeps a second run from starting while one is
 * still going.
 */
using System;
using System.Collections.Generic;
using Quartz;
using Common.Logging;
using CalviNor.Comunication.DAL;
using CalviNor.Comunication.Domain;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using System.Linq;
using PT.FrameworkIntegration.DAL;
using System.Globalization;
using System.Threading;

/************************************************
 * Incoming SMS Message Formats 
 * "REP " + outdoor.Identification + ",Nr:" + identification + ",T:" + temperature + ",H:" + humidity + "," + gps.LocationID + " -T" + timeOffset
 * "PNT " + outdoor.Identification + ",Nr:" + identification + ",T:" + temperature + ",H:" + humidity + "," + gps.LocationID + " -T" + timeOffset
 * "RPT " + outdoor.Identification + ",ON1:" + number 1 + ",ON2:" + number 2
 ************************************************/
namespace CalviNor.Plugins.Server.ForestFireRiskDownloader
{
    public class ProcessIncomingMessageJob : IJob
    {
        /// <summary>
        /// Static, so it is shared by every job instance Quartz creates. It is set on entry and
        /// cleared after the try, and because the catch takes any Exception, a failed run still
        /// frees the next one.
        /// </summary>
        private static bool jobInExecution = false;
        private ILog logger = LogManager.GetLogger(typeof(ProcessIncomingMessageJob));

        /// <summary>
        /// Fixed en-US culture, so ConvertToDouble reads numbers with "." as the decimal point
        /// instead of the server culture's separator.
        /// </summary>
        private static CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");

        private IProgress<Tuple<int, string>> progress;
        private Semaphore _semaphore;

        public void Execute(IJobExecutionContext context)
        {
            if (jobInExecution)
            {
                logger.Warn("Job already in execution");
                return;
            }
            jobInExecution = true;
            try
            {
                // Set by ForestFireRiskPlugin.Start under this same key; here it is used only for
                // the final "Finished" report at 100.
                progress = context.JobDetail.JobDataMap["Progress"] as IProgress<Tuple<int, string>>;

                //Establish DB Connection
                using (ISessionScope scope = BDManager.GetInstance().NewISessionScope(false))
                {

                    //Start Communication DAL
                    IComunicationDal comDAL = new ComunicationDal(scope);

                    // get SMS messages from DB
                    IList<SMSMessage> messages = comDAL.SMSMessage.GetAllQueryable().Where(x => x.SMSMessageType == SMSMessage.SMSMessageTypes.Incoming).ToList();

                    //Start Risk Management DAL
                    IRiskManagementDAL rmDAL = new RiskManagementDAL(scope);
                    //Read a list of sensors
                    IList<Outdoor> sensors = rmDAL.Outdoor.GetAll();

                    //For each message received
                    foreach (var message in messages)
                    {
                        //Verify if message end with *
                        if (message.Message.Trim().EndsWith("*"))
                        {
                            //Remove character * at the end of the message
                            message.Message = message.Message.Trim().Substring(0, message.Message.Trim().Length - 1);
                            //Get message type "REP", "PNT", "RPT" or "BAT"
                            string type = message.Message.Substring(0, Math.Min(3, message.Message.Length));
                            // The trailing "*" is already stripped, so "REP ...*" yields type
                            // "REP". Any other prefix matches no case, yet the message is still
                            // marked Old below.
                            switch (type)
                            {
                                // REP and PNT share one parser; both must carry five
                                // comma-separated fields after the four-character prefix.
                                case "REP"://Update com Status Message
                                case "PNT"://Update com Point Message
                                    UpdateOutdoorStatus(scope, sensors, message);
                                    break;
                                // RPT carries the two alert numbers the sensor holds, checked
                                // against the stored ones.
                                case "RPT"://Update configuration Message
                                    UpdateOutdoorConfigurations(scope, sensors, message);
                                    break;
                                // BAT uses the same five-field layout as REP but records the
                                // reading with the low-battery flag set.
                                case "BAT":
                                    LowBattery(scope, sensors, message);
                                    break;
                            }

                            //Change Message Status: Old
                            message.SMSMessageType = SMSMessage.SMSMessageTypes.Old;
                            // Runs even when the handler logged a failure or returned early, so a
                            // malformed message is not picked up again.
                            scope.Update(message);
                        }
                    }
                }
                // Reached only when the whole pass finished without an exception.
                progress.Report(new Tuple<int, string>(100, "Finished"));
            } catch(Exception ex) 
            {
                logger.Error("Unknown exception during ProcessIncomingMessageJob", ex);
            }
            jobInExecution = false;
        }

        /// <summary>
        /// Skips the four-character prefix, splits on commas and requires exactly five fields. Each
        /// value is read by dropping a fixed number of leading characters from its field, so the
        /// text before each value must have exactly that length.
        /// </summary>
        public static void UpdateOutdoorStatus(ISessionScope scope, IList<Outdoor> outdoors, SMSMessage smsMessage)
        {
            IRiskManagementDAL rmDAL = new RiskManagementDAL(scope);
            string message = smsMessage.Message.Substring(Math.Min(4, smsMessage.Message.Length));
            string[] tokens = message.Split(',');
            ILog logger = LogManager.GetLogger(typeof(ProcessIncomingMessageJob));
            if (tokens.Length != 5)
            {
                logger.Warn("Message in wrong format, only " + tokens.Length + " fields.");
                return;
            }
             
            try
            {
                string identification = tokens[0];
                // Drops four leading characters and inverts the scale: a reported 2 becomes level
                // 6 - 2 = 4. That level must exist for ForestFireRisk, or the null check below
                // drops the message.
                int riskLevel = 6 - System.Convert.ToInt32(tokens[1].Substring(4));
                // Drops the first four characters and the last one, then divides by ten. An
                // eight-character field whose characters five to seven are "235" gives 23.5. Text
                // that does not parse becomes 0 through ConvertToDouble instead of throwing.
                double temperature = ConvertToDouble(tokens[2].Substring(4, tokens[2].Length - 5)) / 10.0;
                double humidity = ConvertToDouble(tokens[3].Substring(4));
                // The fifth field holds the location and the time offset separated by a space; the
                // location skips five leading characters and the offset six.
                string[] tokens2 = tokens[4].Split(' ');
                string gpsLocationID = tokens2[0].Substring(5);
                // The offset is in minutes before now: an offset of 15 dates the reading 15
                // minutes before this run processed it.
                DateTime dateTimeMessage = DateTime.Now.AddMinutes(-System.Convert.ToDouble(tokens2[1].Substring(6)));
                bool lowBattery = false;
                // Compares the last nine characters of both numbers, so numbers that differ only
                // before those nine still match. Single throws when no sensor or more than one
                // matches, and a sender number shorter than nine characters throws too; both end
                // in the catch below.
                Outdoor outdoor = outdoors.Single(x => x.PhoneNumber.Substring(Math.Max(0, x.PhoneNumber.Length - 9)) == smsMessage.PhoneNumber.Substring(smsMessage.PhoneNumber.Length - 9));
                RiskLevel riskLevelEntity = rmDAL.RiskLevel.GetRiskLevel(riskLevel, RiskType.RiskTypes.ForestFireRisk);

                // With no matching risk level the method returns without logging or saving, and
                // the caller still marks the message Old.
                if (riskLevelEntity == null) return;

                OutdoorStatus outdoorStatus =
                    new OutdoorStatus(System.DateTime.Now, temperature, humidity, gpsLocationID, dateTimeMessage
                                   , lowBattery, riskLevelEntity);

                //If the sensor was inoperational set it operational again
                if (outdoor.Inoperational)
                {
                    //Set outdoor with operational date
                    OutdoorInoperational operationalDates = rmDAL.OutdoorInoperational.GetInoperationalDate(outdoor);
                    // Stamps the inoperational record returned for this outdoor with the time the
                    // sensor reported again.
                    operationalDates.DateOperational = DateTime.Now;
                    //Update OutdoorInoperational 
                    outdoor.Inoperational = false;
                    logger.Info("Outdoor set operational: " + outdoor.Name);
                }
                // The new reading is attached to the outdoor before SaveOrUpdate writes it through
                // the scope shared with Execute.
                outdoor.AddNewState(outdoorStatus);

                scope.SaveOrUpdate(outdoor);

                logger.Info("Outdoor succefully updated: " + outdoor.Name);

            }
            catch (Exception e)
            {
                // Any parse, match or save failure lands here as a warning, so one bad message
                // does not stop the loop in Execute.
                logger.Warn("No Outdoor's found with the identification: " + tokens[0] + " or the message is not in the correct format.  ", e);
            }
        }

        /// <summary>
        /// Needs at least three fields. The second and third give the alert numbers after four
        /// leading characters, and a shorter field becomes empty. These are compared with the
        /// numbers stored on the sensor's two alert persons.
        /// </summary>
        public static void UpdateOutdoorConfigurations(ISessionScope scope, IList<Outdoor> outdoors, SMSMessage smsMessage)
        {
            IRiskManagementDAL rmDAL = new RiskManagementDAL(scope);
            ILog logger = LogManager.GetLogger(typeof(ProcessIncomingMessageJob));

            string message = smsMessage.Message.Substring(Math.Min(4, smsMessage.Message.Length));
            string[] tokens = message.Split(',');
            if (tokens.Length < 3)
            {
                logger.Warn("Message in wrong format, only " + tokens.Length + " fields.");
                return;
            }

            string identification = tokens[0];
            string numberAlertA = tokens[1].Substring(Math.Min(4, tokens[1].Length));
            string numberAlertB = tokens[2].Substring(Math.Min(4, tokens[2].Length));

            try
            {
                // Same nine-character phone match as UpdateOutdoorStatus. The inoperational reset
                // below runs before the number check, so any RPT reply marks the sensor
                // operational even when the numbers differ.
                Outdoor outdoor = outdoors.Single(x => x.PhoneNumber.Substring(Math.Max(0, x.PhoneNumber.Length - 9)) == smsMessage.PhoneNumber.Substring(smsMessage.PhoneNumber.Length - 9));

                //If the sensor was inoperational set it operational again
                if (outdoor.Inoperational)
                {
                    //Set outdoor with operational date
                    OutdoorInoperational operationalDates = rmDAL.OutdoorInoperational.GetInoperationalDate(outdoor);
                    operationalDates.DateOperational = DateTime.Now;
                    //Update OutdoorInoperational 
                    outdoor.Inoperational = false;
                }

                string phoneNumberAlertA;
                string phoneNumberAlertB;
                // A missing alert person or number is compared as the text "NO", so a reply of
                // "NO" for that slot counts as a match.
                if (outdoor.AlertPerson1 != null && outdoor.AlertPerson1.PhoneNumber != null)
                    phoneNumberAlertA = outdoor.AlertPerson1.PhoneNumber;
                else phoneNumberAlertA = "NO";

                if (outdoor.AlertPerson2 != null && outdoor.AlertPerson2.PhoneNumber != null)
                    phoneNumberAlertB = outdoor.AlertPerson2.PhoneNumber;
                else phoneNumberAlertB = "NO";
                //Verify if both numbers are the same, if it sucessfully  update Outdoor record
                if (phoneNumberAlertA.CompareTo(numberAlertA) == 0 && phoneNumberAlertB.CompareTo(numberAlertB) == 0)
                {
                    // Reached only when both reported numbers equal the stored ones; records when
                    // the sensor confirmed its alert numbers.
                    outdoor.UpdatePhoneNumberAlertDate = DateTime.Now;
                    logger.Info("Outdoor GSM Alert succefully updated: " + outdoor.Name);
                }
                else
                {
                    // A mismatch in either number only logs an error; the confirmation date stays
                    // as it was.
                    logger.Error("The alert phone numbers were not updated: " + outdoor.Name + ". Possible cause: Mismatch numbers.");
                }
            }
            catch (Exception e)
            {
                logger.Warn("No Outdoor's found with the identification: " + tokens[0] + " or the message is not in the correct format.  ", e);
            }


        }
        /// <summary>
        /// Parses the same five-field layout as UpdateOutdoorStatus, value by value, with the same
        /// widths, risk inversion and nine-character phone match.
        /// </summary>
        public static void LowBattery(ISessionScope scope, IList<Outdoor> outdoors, SMSMessage smsMessage)
        {
            IRiskManagementDAL rmDAL = new RiskManagementDAL(scope);
            string message = smsMessage.Message.Substring(Math.Min(4, smsMessage.Message.Length));
            string[] tokens = message.Split(',');
            ILog logger = LogManager.GetLogger(typeof(ProcessIncomingMessageJob));
            if (tokens.Length != 5)
            {
                logger.Warn("Message in wrong format, only " + tokens.Length + " fields.");
                return;
            }

            try
            {
                string noLocalizacao = tokens[0];
                int riskLevel = 6 - System.Convert.ToInt32(tokens[1].Substring(4));
                double temperature = ConvertToDouble(tokens[2].Substring(4, tokens[2].Length - 5)) / 10.0;
                double humidity = ConvertToDouble(tokens[3].Substring(4));
                string[] tokens2 = tokens[4].Split(' ');
                string gpsLocationID = tokens2[0].Substring(5);
                DateTime dateTimeMessage = DateTime.Now.AddMinutes(-System.Convert.ToDouble(tokens2[1].Substring(6)));
                // Marks this reading as low battery; the rest of the OutdoorStatus is built
                // exactly as in UpdateOutdoorStatus.
                bool lowBattery = true;
                Outdoor outdoor = outdoors.Single(x => x.PhoneNumber.Substring(Math.Max(0, x.PhoneNumber.Length - 9)) == smsMessage.PhoneNumber.Substring(smsMessage.PhoneNumber.Length - 9));
                RiskLevel riskLevelEntity = rmDAL.RiskLevel.GetRiskLevel(riskLevel, RiskType.RiskTypes.ForestFireRisk);

                // As in UpdateOutdoorStatus, an unknown ForestFireRisk level returns silently and
                // leaves the outdoor unchanged.
                if (riskLevelEntity == null) return;

                OutdoorStatus outdoorStatus =
                    new OutdoorStatus(System.DateTime.Now, temperature, humidity, gpsLocationID, dateTimeMessage
                                   , lowBattery, riskLevelEntity);

                //If the sensor was inoperational set it operational again
                if (outdoor.Inoperational)
                {
                    //Set outdoor with operational date
                    OutdoorInoperational operationalDates = rmDAL.OutdoorInoperational.GetInoperationalDate(outdoor);
                    operationalDates.DateOperational = DateTime.Now;
                    //Update OutdoorInoperational 
                    outdoor.Inoperational = false;
                }
                outdoor.AddNewState(outdoorStatus);

                scope.SaveOrUpdate(outdoor);

                logger.Info("Outdoor with Low Battery: " + outdoor.Name);

            }
            catch (Exception e)
            {
                logger.Warn("No Outdoor's found with the identification: " + tokens[0] + " or the message is not in the correct format.  ", e);
            }
        }

        /// <summary>
        /// Parses with NumberStyles.Any and en-US, and TryParse sets the output to 0 on failure.
        /// The value is returned either way, so "12.5" gives 12.5 and "abc" gives 0.
        /// </summary>
        private static double ConvertToDouble(string StringValue)
        {
            double convertedValue;
            Double.TryParse(StringValue, NumberStyles.Any, cultureInfo, out convertedValue);
            return convertedValue;
        }

    }
}
