/*
 * Queries SMS messages through NHibernate criteria, in the caller's session scope, to choose which
 * outgoing messages to send.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using NHibernate.Criterion;
using CalviNor.Comunication.Domain;

namespace CalviNor.Comunication.DAL
{
    public class SMSMessageDAL : DALBase<SMSMessage>, ISMSMessageDAL
    {
        public SMSMessageDAL(ISessionScope sc)
            : base(sc)
        { }

        /// <summary>
        /// Returns only messages of type MessageToSend, at most quantity of them. Higher
        /// SMSPriority comes first, and among equal priorities the oldest SMSDateTime comes first,
        /// so an urgent message overtakes older routine ones.
        /// </summary>
        public IList<SMSMessage> GetOutboxMessages(int quantity)
        {
            return Scope.Session.CreateCriteria(typeof(SMSMessage))
                .Add(Restrictions.Eq("SMSMessageType", SMSMessage.SMSMessageTypes.MessageToSend))
                .AddOrder(Order.Desc("SMSPriority"))
                .AddOrder(Order.Asc("SMSDateTime"))
                .SetMaxResults(quantity)
                .List<SMSMessage>();
        }

        /// <summary>
        /// Returns the newest unsent message for this exact phone number, or null when there is
        /// none. SetMaxResults(1) keeps UniqueResult from failing when several match.
        /// </summary>
        public SMSMessage GetMessagesNotSendFromOutbox(string phoneNumber)
        {
            return Scope.Session.CreateCriteria(typeof(SMSMessage))
                .Add(Restrictions.Eq("SMSMessageType", SMSMessage.SMSMessageTypes.MessageToSend))
                .Add(Restrictions.Eq("PhoneNumber", phoneNumber))
                .AddOrder(Order.Desc("SMSDateTime"))
                .SetMaxResults(1)
                .UniqueResult<SMSMessage>();
        }
    }
}
