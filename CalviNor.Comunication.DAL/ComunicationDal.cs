/*
 * Groups the communication data access objects for one session scope; it currently exposes only
 * the SMS message DAL.
 */
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Comunication.DAL
{
    public class ComunicationDal : IComunicationDal
    {
        public ComunicationDal(ISessionScope scope)
        {
            SMSMessage = new SMSMessageDAL(scope);
        }

        private ISMSMessageDAL smsMessage;
        public ISMSMessageDAL SMSMessage
        {
            get { return this.smsMessage; }
            set { this.smsMessage = value; }
        }
    }
}
