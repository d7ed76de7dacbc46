/*
 * Sends SMS messages and reads received ones from the SIM through one GsmComm modem connection
 * shared by a lazily created instance. OpenModemPort must run first, because SendSMS and
 * MessageReceived log an error and return false or null while no connection exists. Both reopen a
 * connection that has been closed. Errors are logged and turned into return values rather than
 * thrown.
 */
using Common.Logging;
using GsmComm.GsmCommunication;
using GsmComm.PduConverter;
using System;
using System.Collections.Generic;

namespace CalviNor.Utils.GSM
{
    public sealed class ModemInteractionManager
    {
        public ModemInteractionManager() { }

        private static ModemInteractionManager instance = null;

        public static ModemInteractionManager Instance
        {
            get
            {
                // The shared instance is created on the first read of Instance and reused after
                // that.
                if (instance == null)
                {
                    instance = new ModemInteractionManager();
                }

                return instance;
            }
        }

        private ILog logger = LogManager.GetLogger(typeof(ModemInteractionManager));

        /// <summary>
        /// Null means no port is open, either because none was opened or because opening failed or
        /// CloseModemPort ran.
        /// </summary>
        private GsmCommMain gsmCommMain = null;

        public void OpenModemPort(int portNumber, int baudRate, int timeOut)
        {
            // Any previous connection is released first, so calling this again does not leave an
            // older port open.
            CloseModemPort();
            try
            {
                gsmCommMain = new GsmCommMain(portNumber, baudRate, timeOut);
                logger.Info("Modem Port created on " + portNumber);
                // Open connection
                gsmCommMain.Open();
                logger.Info("Modem Port opened on " + portNumber);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to Open Modem", ex);
                // A connection that failed to open is cleared, so later send or read calls return
                // their failure value instead of using it.
                CloseModemPort();
            }
        }

        private void gsmCommMain_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
        }

        private void gsmCommMain_PhoneDisconnected(object sender, EventArgs e)
        {
            logger.Info("Phone disconnteced");
        }

        private void gsmCommMain_PhoneConnected(object sender, EventArgs e)
        {
            logger.Info("Phone connected");
        }

        public void CloseModemPort()
        {
            if (gsmCommMain != null)
            {
                // Close runs only on an open connection, but the field is cleared either way.
                if (gsmCommMain.IsOpen())
                    gsmCommMain.Close();
                gsmCommMain = null;
            }
        }

        public bool SendSMS(string destinationNumber, string message)
        {
            try
            {
                if (gsmCommMain == null)
                {
                    logger.Error("Modem not initialized. Call Open Modem Port First");
                    return false;
                }

                if (!gsmCommMain.IsOpen())
                    gsmCommMain.Open();
                // The text is passed through CultureManager.RemoveAccents, then wrapped in an
                // SMS-SUBMIT PDU addressed to destinationNumber.
                SmsSubmitPdu pdu = new SmsSubmitPdu(CultureManager.RemoveAccents(message), destinationNumber, "");
                gsmCommMain.SendMessage(pdu);

                // True only means SendMessage returned without throwing.
                return true;
            }
            catch (Exception ex)
            {
                logger.Error("Error sending SMS to " + destinationNumber, ex);
                return false;
            }
        }

        /// <summary>
        /// Returns null when the modem is missing or any step throws, and an empty list when
        /// nothing qualifies.
        /// </summary>
        public IList<SMSMessageView> MessageReceived(bool deleteAfterRead = true)
        {
            try
            {
                if (gsmCommMain == null)
                {
                    logger.Error("Modem not initialized. Call Open Modem Port First");
                    return null;
                }

                if (!gsmCommMain.IsOpen())
                    gsmCommMain.Open();

                IList<SMSMessageView> listMessage = new List<SMSMessageView>();

                // Reading happens only if the connection reports open; otherwise the empty list is
                // returned.
                if (gsmCommMain.IsOpen())
                {
                    // Messages of every status are read from SIM storage.
                    DecodedShortMessage[] messages = gsmCommMain.ReadMessages(PhoneMessageStatus.All, PhoneStorageType.Sim);

                    foreach (DecodedShortMessage message in messages)
                    {
                        // A stored message that is not a deliver PDU (sent or unsent) is skipped
                        // and left on the SIM.
                        SmsDeliverPdu data = message.Data as SmsDeliverPdu;
                        if (data == null)
                            continue;

                        listMessage.Add(new SMSMessageView()
                        {
                            TimeStamp = data.GetTimestamp().ToDateTime(),
                            PhoneNumber = data.OriginatingAddress,
                            Message = data.UserDataText
                        });

                        // A message is deleted right after it is added. If a later delete throws,
                        // the call returns null, yet the messages deleted before it are already
                        // gone from the SIM.
                        if (deleteAfterRead)
                            gsmCommMain.DeleteMessage(message.Index, PhoneStorageType.Sim);
                    }
                }

                return listMessage;
            }
            catch (Exception ex)
            {
                logger.Error("Error reading SMS messages: ", ex);
                return null;
            }
        }
    }
}
