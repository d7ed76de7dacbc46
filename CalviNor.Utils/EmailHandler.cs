using System;
using System.Net;
using System.Net.Mail;

namespace CalviNor.Utils
{
    /// <summary>Sends mail through the SMTP server of the shared settings (<see cref="Configuration"/>).</summary>
    public static class EmailHandler
    {
        /// <summary>Sends a plain text message, with an optional attached file and copy address. Returns whether it was sent.</summary>
        public static bool SendEmailMessage(string subject, string message, string address, string attachment, string copyAddress = null)
        {
            var mail = new MailMessage { Subject = subject, Body = message };
            return Send(mail, address, attachment, copyAddress);
        }

        /// <summary>Sends an HTML message (an alternate view with its linked images).</summary>
        public static bool SendEmailMessageHTML(string address, string subject, AlternateView view, string attachment, string copyAddress)
        {
            var mail = new MailMessage { Subject = subject, IsBodyHtml = true };
            mail.AlternateViews.Add(view);
            return Send(mail, address, attachment, copyAddress);
        }

        private static bool Send(MailMessage mail, string address, string attachment, string copyAddress)
        {
            Configuration settings = Configuration.CurrentConfiguration;
            try
            {
                using (mail)
                using (var client = new SmtpClient(settings.SMTPServer, settings.SMTPPort))
                {
                    mail.From = new MailAddress(settings.MailFrom);
                    mail.To.Add(address);
                    if (!string.IsNullOrEmpty(copyAddress)) mail.CC.Add(copyAddress);
                    if (!string.IsNullOrEmpty(attachment)) mail.Attachments.Add(new Attachment(attachment));
                    client.EnableSsl = settings.SMTPSSL;
                    if (!string.IsNullOrEmpty(settings.SMTPUsername))
                        client.Credentials = new NetworkCredential(settings.SMTPUsername, settings.SMTPPassword);
                    client.Send(mail);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
