// Stand-in for Chilkat's MailMan and Email (the SMTP component): mail sent with System.Net.Mail to the
// SmtpHost / SmtpPort the caller sets. UnlockComponent always refuses: it is a licence call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;

namespace Chilkat
{
    /// <summary>A mail message; built as a System.Net.Mail message when it is sent or saved.</summary>
    public class Email
    {
        private readonly List<string> m_lstTo = new List<string>();
        private readonly List<string> m_lstCC = new List<string>();
        private readonly List<string> m_lstAttachments = new List<string>();
        private bool m_bHtml;

        public string From { get; set; } = "";

        public string Subject { get; set; } = "";

        public string Body { get; set; } = "";

        /// <summary>Asks for a read receipt (Disposition-Notification-To the sender).</summary>
        public bool ReturnReceipt { get; set; }

        public void SetHtmlBody(string html)
        {
            Body = html;
            m_bHtml = true;
        }

        /// <summary>Adds the comma-separated addresses.</summary>
        public bool AddMultipleTo(string commaSeparatedAddresses)
        {
            m_lstTo.Add(commaSeparatedAddresses);
            return true;
        }

        public bool AddMultipleCC(string commaSeparatedAddresses)
        {
            m_lstCC.Add(commaSeparatedAddresses);
            return true;
        }

        public bool AddFileAttachment(string path)
        {
            if (!File.Exists(path))
                return false;
            m_lstAttachments.Add(path);
            return true;
        }

        /// <summary>Writes the message as an .eml file.</summary>
        public bool SaveEml(string emlFilePath)
        {
            string l_sPickup = Path.Combine(Path.GetTempPath(), "eml_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(l_sPickup);
            try
            {
                using (MailMessage l_objMessage = ToMailMessage())
                using (SmtpClient l_objClient = new SmtpClient())
                {
                    l_objClient.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    l_objClient.PickupDirectoryLocation = l_sPickup;
                    l_objClient.Send(l_objMessage);
                }
                if (File.Exists(emlFilePath))
                    File.Delete(emlFilePath);
                File.Move(Directory.GetFiles(l_sPickup)[0], emlFilePath);
                return true;
            }
            finally
            {
                Directory.Delete(l_sPickup, true);
            }
        }

        internal MailMessage ToMailMessage()
        {
            MailMessage l_objMessage = new MailMessage();
            try
            {
                l_objMessage.From = new MailAddress(From);
                foreach (string l_sTo in m_lstTo)
                {
                    if (l_sTo.Trim() != "")
                        l_objMessage.To.Add(l_sTo);
                }
                foreach (string l_sCC in m_lstCC)
                {
                    if (l_sCC.Trim() != "")
                        l_objMessage.CC.Add(l_sCC);
                }
                l_objMessage.Subject = Subject;
                l_objMessage.Body = Body;
                l_objMessage.IsBodyHtml = m_bHtml;
                if (ReturnReceipt)
                    l_objMessage.Headers.Add("Disposition-Notification-To", From);
                foreach (string l_sPath in m_lstAttachments)
                    l_objMessage.Attachments.Add(new Attachment(l_sPath));
                return l_objMessage;
            }
            catch
            {
                l_objMessage.Dispose();
                throw;
            }
        }
    }

    /// <summary>Sends Email objects through an SMTP server.</summary>
    public class MailMan
    {
        public string SmtpHost { get; set; } = "";

        public int SmtpPort { get; set; } = 25;

        /// <summary>Encrypts the session (System.Net.Mail: STARTTLS on SmtpPort).</summary>
        public bool SmtpSsl { get; set; }

        public string SmtpUsername { get; set; } = "";

        public string SmtpPassword { get; set; } = "";

        /// <summary>"NONE" sends no credentials; otherwise System.Net.Mail picks the method the server offers.</summary>
        public string SmtpAuthMethod { get; set; } = "";

        /// <summary>Licence call: there is no licence here, so it always refuses.</summary>
        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        /// <summary>Sends the message; false when it cannot be sent.</summary>
        public bool SendEmail(Email email)
        {
            try
            {
                using (MailMessage l_objMessage = email.ToMailMessage())
                using (SmtpClient l_objClient = new SmtpClient(SmtpHost, SmtpPort))
                {
                    l_objClient.EnableSsl = SmtpSsl;
                    if (SmtpUsername != "" && !string.Equals(SmtpAuthMethod, "NONE", StringComparison.OrdinalIgnoreCase))
                        l_objClient.Credentials = new NetworkCredential(SmtpUsername, SmtpPassword);
                    l_objClient.Send(l_objMessage);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
