// Stand-in for Microsoft Outlook's automation objects (a host program, not rebuilt): a plain mail item
// that lets cThreadProcess run. Send checks that every recipient is an e-mail address and each
// attachment exists; it delivers nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;

namespace Outlook
{
    public enum OlDefaultFolders
    {
        olFolderOutbox = 4
    }

    public enum OlItemType
    {
        olMailItem = 0
    }

    public class Application
    {
        public _NameSpace GetNamespace(string Type)
        {
            return new _NameSpace();
        }

        public object CreateItem(OlItemType ItemType)
        {
            return new _MailItem();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class _NameSpace
    {
        /// <summary>
        /// Does nothing with its arguments, so no profile is chosen and no logon dialog shows.
        /// </summary>
        public void Logon(object Profile, object Password, object ShowDialog, object NewSession)
        {
        }

        /// <summary>
        /// Returns nothing, unlike Outlook, which returns the folder.
        /// </summary>
        public void GetDefaultFolder(OlDefaultFolders FolderType)
        {
        }
    }

    public class Recipient
    {
        internal Recipient(string p_sName)
        {
            Name = p_sName;
        }

        public string Name { get; private set; }
    }

    public class Recipients
    {
        internal readonly List<Recipient> m_lstItems = new List<Recipient>();

        public Recipient Add(string Name)
        {
            Recipient l_objRecipient = new Recipient(Name);
            m_lstItems.Add(l_objRecipient);
            return l_objRecipient;
        }
    }

    public class Attachments
    {
        /// <summary>
        /// Keeps nothing and returns nothing, unlike Outlook, which adds the attachment to the item
        /// and returns it. Here only a missing file is reported.
        /// </summary>
        public void Add(object Source, object Type, object Position, object DisplayName)
        {
            if (!File.Exists(Convert.ToString(Source)))
                throw new FileNotFoundException("Cannot find this file. Verify the path and file name are correct.", Convert.ToString(Source));
        }
    }

    public class _MailItem
    {
        private readonly Recipients m_objRecipients = new Recipients();
        private readonly Attachments m_objAttachments = new Attachments();

        public string To { get; set; } = "";
        public string CC { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Body { get; set; } = "";
        public string HTMLBody { get; set; } = "";
        public bool ReadReceiptRequested { get; set; }
        public bool OriginatorDeliveryReportRequested { get; set; }

        public Recipients Recipients
        {
            get { return m_objRecipients; }
        }

        public Attachments Attachments
        {
            get { return m_objAttachments; }
        }

        public void Send()
        {
            List<string> l_lstNames = new List<string>();
            foreach (Recipient l_objRecipient in m_objRecipients.m_lstItems)
                l_lstNames.Add(l_objRecipient.Name);
            l_lstNames.AddRange(To.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            l_lstNames.AddRange(CC.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            if (l_lstNames.Count == 0)
                throw new InvalidOperationException("There must be at least one name or distribution list in the To, Cc, or Bcc box.");
            foreach (string l_sName in l_lstNames)
            {
                try
                {
                    new MailAddress(l_sName.Trim());
                }
                catch (FormatException)
                {
                    throw new Exception("Outlook does not recognize one or more names.");
                }
            }
        }
    }
}
