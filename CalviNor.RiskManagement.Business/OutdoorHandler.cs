/*
 * Helpers that parse incoming text into dates and forest-fire risk statuses for county areas, and
 * that queue command SMS messages to outdoors. UpdateRiskStatus resolves a county by name, creates
 * its forest-fire area at risk on first use and appends a status only when the reported date is
 * newer than the last one. The SMS methods skip outdoors with phone numbers under nine characters
 * and build commands of the form CODE;arguments*. None of these methods commits the scope.
 */
using System;
using CalviNor.Comunication.DAL;
using CalviNor.Comunication.Domain;
using CalviNor.RiskManagement.Domain;
using CalviNor.RiskManagement.DAL;
using PT.FrameworkIntegration.DAL;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.GeographicFeatures.DAL;
using Common.Logging;
using CalviNor.Utils;
using CalviNor.Utils.Configurations;


namespace CalviNor.RiskManagement.Business
{
    public static class OutdoorHandler
    {
        /// <summary>
        /// Parts are read as day/month/year. Fewer than three parts throws
        /// IndexOutOfRangeException, and a non-numeric part throws FormatException.
        /// </summary>
        public static DateTime ConvertToDate(String StringValue)
        {                      
            string[] date = StringValue.Split('/');
            return new DateTime(Convert.ToInt32(date[2]), Convert.ToInt32(date[1]), Convert.ToInt32(date[0]));
        }      

        public static void UpdateRiskStatus(ISessionScope scope,string strData)
        {            
            IRiskManagementDAL rmDAL = new RiskManagementDAL(scope);
            IGeographicFeaturesDAL geoDAL = new GeographicFeaturesDAL(scope);
            ILog logger = LogManager.GetLogger(typeof(OutdoorHandler));
            // Index 1 is the county name, 2 the date and 3 the numeric level; index 0 is not read.
            // The lookup and both conversions run outside the try below, so a bad date or level
            // throws to the caller.
            string[] data = strData.Split(',');

            GeoReferenceBase geoRef = geoDAL.GeoReferenceBase.GetGeoByNameAndByType(data[1], GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits);

            DateTime date = Convert.ToDateTime(data[2]);
            int level = Convert.ToInt32(data[3]);

            //verify is the date isn't newer them the current dateTime

            if (date > DateTimeManager.Instance.Now)
            {
                // A status dated after the current time is dropped without logging.
                return;      
            }

            // Any failure inside, such as a null county or a missing risk level, is only logged as
            // a warning with the county name and the status is skipped.
            try
            {
                //get the areaatRisk given the concelho name and type Forest Fire Risk
                AreaAtRisk areaAtRisk = rmDAL.AreaAtRisk.GetAreaAtRiskByRiskType(geoRef, Domain.RiskType.RiskTypes.ForestFireRisk);
                // First status for this county: the area is created under the forest-fire risk
                // type and saved through it.
                if (areaAtRisk == null)
                {
                    //create a new risktype and areaatrisk
                    RiskType riskType = rmDAL.RiskType.GetByType(Domain.RiskType.RiskTypes.ForestFireRisk);
                    areaAtRisk = new AreaAtRisk(geoRef);
                    riskType.AddNewAreaAtRisk(areaAtRisk);
                    scope.SaveOrUpdate(riskType);
                }

                //update status
                if ( areaAtRisk.LastStatus == null || ( areaAtRisk.LastStatus != null &&
                    DateTime.Compare(date, areaAtRisk.LastStatus.Date) > 0))
                {
                    // Reached only when the area has no status or the new date is strictly later,
                    // so a repeated report for the same date is ignored.
                    RiskLevel riskLevel = rmDAL.RiskLevel.GetRiskLevel(level, Domain.RiskType.RiskTypes.ForestFireRisk);
                    areaAtRisk.AddNewState(new RiskStatus(date, riskLevel));
                    scope.SaveOrUpdate(areaAtRisk);
                    logger.Info("Risk Level added at " + DateTimeManager.Instance.Now.Day + "/" + DateTimeManager.Instance.Now.Month + "/" +
                                DateTimeManager.Instance.Now.Year + ": " + riskLevel.Level + " in " + data[1] + ".");

                }

            }
            catch (Exception)
            {
                logger.Warn("Area at Risk not found: " + data[1]);                
           }                                             
        }

        public static void SendSMSToOutdoorConfigGSMAlert(ISessionScope scope, Outdoor od, SMSMessage.SMSPriorityTypes smsPriority)
        {
           // A null PhoneNumber throws here; shorter numbers return without saving anything.
           if (od.PhoneNumber.Length < 9) return;
          
           String alertPhone1, alertPhone2;

           if (od.AlertPerson1 != null && od.AlertPerson1.PhoneNumber != null) alertPhone1 = od.AlertPerson1.PhoneNumber; else alertPhone1 = "NO";
           if (od.AlertPerson2 != null && od.AlertPerson2.PhoneNumber != null) alertPhone2 = od.AlertPerson2.PhoneNumber; else alertPhone2 = "NO";

           // Example: outdoor A1 with only the first alert person's number P1 gives CFG;A1,P1,NO*.
           String message = "CFG;" + od.Name + "," + alertPhone1 + "," + alertPhone2 + "*";

                           
           SMSMessage sms = new SMSMessage(SMSMessage.SMSMessageTypes.Análise, smsPriority,od.PhoneNumber, message, DateTime.Now);
           scope.Save(sms);

        }

        public static void SendSMSToOutdoorToUpdatePointerDefiningLevel(ISessionScope scope, Outdoor od, int level, SMSMessage.SMSPriorityTypes smsPriority)
        {
            if (od.PhoneNumber.Length < 9) return;

            IComunicationDal smsDAO = new ComunicationDal(scope);
            // If a message to this number is still waiting in the outbox, its text is replaced
            // below instead of queuing a second one.
            SMSMessage sms = smsDAO.SMSMessage.GetMessagesNotSendFromOutbox(od.PhoneNumber);
                       

            // Inverts the level, so 1 becomes 5 and level 2 sends PNT;4*.
            level = 6 - level;

            string message = "PNT;" + level.ToString() + "*";
           
            if (sms == null)  sms = new SMSMessage(SMSMessage.SMSMessageTypes.Análise, smsPriority,od.PhoneNumber, message, DateTime.Now);
            else sms.Message = message;
            scope.SaveOrUpdate(sms);

            // Records when the command was queued, not when it is sent.
            od.LastSentSMSTime = DateTimeManager.Instance.Now;
            scope.SaveOrUpdate(od);
        }


        public static void SendSMSToOutdoorToAskForReport(ISessionScope scope, Outdoor od, SMSMessage.SMSPriorityTypes smsPriority)
        {
            if (od.PhoneNumber.Length < 9) return;

            string message = "REP;*";
            SMSMessage sms = new SMSMessage(SMSMessage.SMSMessageTypes.Análise, smsPriority, od.PhoneNumber, message, DateTime.Now);
            scope.Save(sms);
                    
        }
    }
}
