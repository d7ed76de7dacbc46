using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.Comunication.Domain;

namespace CalviNor.Comunication.DAL
{
    public interface ISMSMessageDAL : IDALBase<SMSMessage>
    {
        /// <summary>
        /// The next messages to send: at most quantity, highest priority first, then oldest first.
        /// </summary>
        IList<SMSMessage> GetOutboxMessages(int quantity);

        /// <summary>
        /// A message to the phone number that is still waiting to be sent, or null.
        /// </summary>
        SMSMessage GetMessagesNotSendFromOutbox(string phoneNumber);
    }
}
