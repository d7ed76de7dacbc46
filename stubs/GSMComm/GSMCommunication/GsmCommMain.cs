// Stand-in for GSMComm (GSMCommunication): a GSM modem on a numbered port. The device is the folder
// <GSMCOMM_DEVICES or %TEMP%/GSMComm>/COM<port>: it is connected when the folder exists; the messages on the SIM are
// the files SM/<index>.txt (sender, timestamp, text on separate lines); each message sent is written to
// Sent/<n>.txt (destination, text); while a file named NoNetwork exists, sending fails.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GsmComm.PduConverter;

namespace GsmComm.GsmCommunication
{
    public enum PhoneMessageStatus { All }

    public static class PhoneStorageType
    {
        public const string Sim = "SM";
    }

    public class DecodedShortMessage
    {
        public DecodedShortMessage(int index, SmsPdu data)
        {
            Index = index;
            Data = data;
        }

        public int Index { get; private set; }
        public SmsPdu Data { get; private set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
    }

    public class GsmCommMain
    {
        private readonly string device;
        private bool open;

        public GsmCommMain(int portNumber, int baudRate, int timeout)
        {
            string root = Environment.GetEnvironmentVariable("GSMCOMM_DEVICES");
            device = Path.Combine(string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "GSMComm") : root, "COM" + portNumber);
        }

        public void Open()
        {
            if (!Directory.Exists(device))
                throw new IOException("No phone connected on " + Path.GetFileName(device) + ".");
            open = true;
        }

        public void Close()
        {
            open = false;
        }

        public bool IsOpen()
        {
            return open;
        }

        public void SendMessage(SmsSubmitPdu pdu)
        {
            CheckOpen();
            if (File.Exists(Path.Combine(device, "NoNetwork")))
                throw new IOException("Message service error: no network.");
            string sent = Directory.CreateDirectory(Path.Combine(device, "Sent")).FullName;
            File.WriteAllText(Path.Combine(sent, (Directory.GetFiles(sent).Length + 1) + ".txt"), pdu.DestinationAddress + "\n" + pdu.UserDataText);
        }

        /// <summary>Every message in the storage (the stand-in keeps no read/unread state).</summary>
        public DecodedShortMessage[] ReadMessages(PhoneMessageStatus status, string storage)
        {
            CheckOpen();
            string folder = Path.Combine(device, storage);
            if (!Directory.Exists(folder))
                return new DecodedShortMessage[0];
            return Directory.GetFiles(folder, "*.txt").Select(file =>
            {
                string[] lines = File.ReadAllText(file).Split(new[] { '\n' }, 3);
                return new DecodedShortMessage(int.Parse(Path.GetFileNameWithoutExtension(file)),
                    new SmsDeliverPdu(lines[0].Trim(), lines[2], DateTime.Parse(lines[1], CultureInfo.InvariantCulture)));
            }).OrderBy(m => m.Index).ToArray();
        }

        public void DeleteMessage(int index, string storage)
        {
            CheckOpen();
            File.Delete(Path.Combine(device, storage, index + ".txt"));
        }

        private void CheckOpen()
        {
            if (!open)
                throw new InvalidOperationException("Port not open.");
        }
    }
}
