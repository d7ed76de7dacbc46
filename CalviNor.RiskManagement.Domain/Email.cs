/*
 * Records an email to be sent or already attempted, stored through NHibernate with its address,
 * subject, body, success flag and timestamp. The constructors route the body through the Message
 * setter, so its 3999-character limit also applies to constructor input. Each constructor except
 * the parameterless one stamps SendDate with the local DateTime.Now.
 */
using NHibernate.Mapping.Attributes;
using System;
using System.Linq;

namespace CalviNor.RiskManagement.Domain
{
    /// <summary>
    /// Class that represents an Email that was sent or to be sent.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class Email
    {
        #region Properties

        private long id;

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }


        private string subject;
        [Property]
        public virtual string Subject
        {
            get { return subject; }
            set { subject = value; }
        }


        private string message;
        [Property(Length=3999)]
        public virtual string Message
        {
            get { return message; }
            // Strings longer than 3999 characters keep only their first 3999, and null is stored
            // as null.
            set { if(value!=null) message = value.Substring(0, Math.Min(value.Length,3999)); else message = value; }
        }


        private string address;
        [Property]
        public virtual string Address
        {
            get { return address; }
            set { address = value; }
        }


        private bool successSend;
        [Property]
        public virtual bool SuccessSend
        {
            get { return successSend; }
            set { successSend = value; }
        }


        private DateTime sendDate;
        [Property]
        public virtual DateTime SendDate
        {
            get { return sendDate; }
            set { sendDate = value; }
        }

        string attachment;

        /// <summary>
        /// Has no mapping attribute, so unlike the other properties the attachment path is held
        /// only in memory and is not stored.
        /// </summary>
        public virtual string Attachment
        {
            get { return attachment; }
            set { attachment = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Used when NHibernate loads an email; it leaves SuccessSend false, SendDate at
        /// DateTime.MinValue and the other fields null.
        /// </summary>
        public Email() { }


        public Email(string address, string subject, string msg)
        {
            Address = address;
            Subject = subject;
            Message = msg;
            SuccessSend = false;
            SendDate = DateTime.Now;
        }


        public Email(string address, string subject, string msg,  string attach)
        {
            Address = address;
            Subject = subject;
            Message = msg;
            SuccessSend = false;
            Attachment = attach;
            SendDate = DateTime.Now;
            
        }
              

        /// <summary>
        /// Records a send whose outcome is already known, passed in as success. Unlike the
        /// attachment constructor, it leaves Attachment null.
        /// </summary>
        public Email(string address, string subject, string msg, Boolean success)
        {
            Address = address;
            Subject = subject;
            Message = msg;
            SuccessSend = success;
            SendDate = DateTime.Now;
        }
        #endregion
    }
}
