/*
 * Carries the sender number, text and timestamp of one received SMS.
 */
using System;

namespace CalviNor.Utils.GSM
{
    public class SMSMessageView
    {
        public string PhoneNumber { get; set; }
        public string Message { get; set; }
        public DateTime TimeStamp { get; set; }
    }
}
