using NHibernate.Mapping.Attributes;
using System;

namespace CalviNor.Comunication.Domain
{
    /// <summary>
    /// A text message: one received from the modem (inbox) or one queued to be sent by it (outbox), with its
    /// state and the number of tries to send it.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class SMSMessage
    {
        /// <summary>
        /// State of a message. Incoming is the name under which the received messages are read; Análise and
        /// Message are names under which messages are queued to be sent.
        /// </summary>
        public enum SMSMessageTypes { MessageToSend = 0, MessageSent = 1, MessageSendError = 2, MessageReceived = 3, Old = 4, Incoming = MessageReceived, Análise = MessageToSend, Message = MessageToSend }

        /// <summary>
        /// Priority in the outbox, lowest first. MEDIUM is another name of Mid.
        /// </summary>
        public enum SMSPriorityTypes { Baixa = 0, Mid = 1, High = 2, EXECUTIVE = 3, MEDIUM = Mid }

        #region Properties

        private long id;
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        private SMSMessageTypes smsMessageType;
        [Property]
        public virtual SMSMessageTypes SMSMessageType
        {
            get { return smsMessageType; }
            set { smsMessageType = value; }
        }

        private SMSPriorityTypes smsPriority;
        [Property]
        public virtual SMSPriorityTypes SMSPriority
        {
            get { return smsPriority; }
            set { smsPriority = value; }
        }

        private string phoneNumber;
        [Property]
        public virtual string PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }

        private string message;
        [Property(Length = 3999)]
        public virtual string Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// When the message was received, queued or sent.
        /// </summary>
        private DateTime smsDateTime;
        [Property]
        public virtual DateTime SMSDateTime
        {
            get { return smsDateTime; }
            set { smsDateTime = value; }
        }

        private int smsSendTryNumber;
        [Property]
        public virtual int SMSSendTryNumber
        {
            get { return smsSendTryNumber; }
            set { smsSendTryNumber = value; }
        }

        #endregion

        #region Constructors

        public SMSMessage() { }

        public SMSMessage(SMSMessageTypes type, SMSPriorityTypes priority, string phoneNumber, string message, DateTime dateTime)
        {
            SMSMessageType = type;
            SMSPriority = priority;
            PhoneNumber = phoneNumber;
            Message = message;
            SMSDateTime = dateTime;
        }

        #endregion
    }
}
