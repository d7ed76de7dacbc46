// Stand-in for GSMComm (PDUConverter): plain holders of the short-message parts the project reads or fills
// (no PDU encoding: the stand-in modem keeps messages as text).
using System;

namespace GsmComm.PduConverter
{
    public abstract class SmsPdu
    {
        public string UserDataText { get; protected set; }
    }

    /// <summary>A message to be sent.</summary>
    public class SmsSubmitPdu : SmsPdu
    {
        public SmsSubmitPdu(string userDataText, string destinationAddress, string smscAddress)
        {
            UserDataText = userDataText;
            DestinationAddress = destinationAddress;
            SmscAddress = smscAddress;
        }

        public string DestinationAddress { get; private set; }
        public string SmscAddress { get; private set; }
    }

    /// <summary>A message received by the phone.</summary>
    public class SmsDeliverPdu : SmsPdu
    {
        private readonly SmsTimestamp timestamp;

        public SmsDeliverPdu(string originatingAddress, string userDataText, DateTime timestamp)
        {
            OriginatingAddress = originatingAddress;
            UserDataText = userDataText;
            this.timestamp = new SmsTimestamp(timestamp);
        }

        public string OriginatingAddress { get; private set; }

        public SmsTimestamp GetTimestamp()
        {
            return timestamp;
        }
    }

    public class SmsTimestamp
    {
        private readonly DateTime dateTime;

        public SmsTimestamp(DateTime dateTime)
        {
            this.dateTime = dateTime;
        }

        public DateTime ToDateTime()
        {
            return dateTime;
        }
    }
}
