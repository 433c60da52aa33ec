// Stand-in for the MAPI session and message controls (MSMAPI, served by the host's mail program, not
// rebuilt): plain objects that let cThreadProcess run. ResolveName and Send check the addresses, the
// session and the attachment files; nothing is delivered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;

namespace MSMAPI
{
    public class MAPISession
    {
        private static int m_iLastSessionID;

        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public bool DownLoadMail { get; set; } = true;
        public int SessionID { get; private set; }

        /// <summary>
        /// Takes no notice of UserName, Password or DownLoadMail and shows no dialog. It only hands
        /// out the next number from a counter shared by all sessions, whereas the MAPI control
        /// signs on through the mail system.
        /// </summary>
        public void SignOn()
        {
            SessionID = System.Threading.Interlocked.Increment(ref m_iLastSessionID);
        }

        public void SignOff()
        {
            SessionID = 0;
        }
    }

    /// <summary>A message composed through indexed recipients and attachments: setting RecipIndex /
    /// AttachmentIndex to the current count adds a new one, whose fields the Recip* / Attachment* properties set.</summary>
    public class MAPIMessages
    {
        private sealed class RecipientData
        {
            public short Type;
            public string Address = "";
            public string DisplayName = "";
        }

        private sealed class AttachmentData
        {
            public int Position;
            public string PathName = "";
            public string Name = "";
        }

        private readonly List<RecipientData> m_lstRecipients = new List<RecipientData>();
        private readonly List<AttachmentData> m_lstAttachments = new List<AttachmentData>();
        private int m_iRecipIndex;
        private int m_iAttachmentIndex;

        public int SessionID { get; set; }
        public string MsgSubject { get; set; } = "";
        public string MsgNoteText { get; set; } = "";
        public bool MsgReceiptRequested { get; set; }

        public void Compose()
        {
            m_lstRecipients.Clear();
            m_lstAttachments.Clear();
            m_iRecipIndex = 0;
            m_iAttachmentIndex = 0;
            MsgSubject = "";
            MsgNoteText = "";
        }

        public int RecipCount
        {
            get { return m_lstRecipients.Count; }
        }

        public int RecipIndex
        {
            get { return m_iRecipIndex; }
            set
            {
                if (value < 0 || value > m_lstRecipients.Count)
                    throw new ArgumentOutOfRangeException("RecipIndex");
                if (value == m_lstRecipients.Count)
                    m_lstRecipients.Add(new RecipientData());
                m_iRecipIndex = value;
            }
        }

        public short RecipType
        {
            get { return CurrentRecipient.Type; }
            set { CurrentRecipient.Type = value; }
        }

        public string RecipAddress
        {
            get { return CurrentRecipient.Address; }
            set { CurrentRecipient.Address = value ?? ""; }
        }

        public string RecipDisplayName
        {
            get { return CurrentRecipient.DisplayName; }
            set { CurrentRecipient.DisplayName = value ?? ""; }
        }

        /// <summary>
        /// Only checks that the address parses as an e-mail address. The MAPI control looks the
        /// name up in the address book and fills in the resolved recipient.
        /// </summary>
        public void ResolveName()
        {
            try
            {
                new MailAddress(CurrentRecipient.Address.Trim());
            }
            catch (FormatException)
            {
                throw new Exception("Unknown recipient: '" + CurrentRecipient.Address + "'.");
            }
        }

        public int AttachmentIndex
        {
            get { return m_iAttachmentIndex; }
            set
            {
                if (value < 0 || value > m_lstAttachments.Count)
                    throw new ArgumentOutOfRangeException("AttachmentIndex");
                if (value == m_lstAttachments.Count)
                    m_lstAttachments.Add(new AttachmentData());
                m_iAttachmentIndex = value;
            }
        }

        public int AttachmentPosition
        {
            get { return CurrentAttachment.Position; }
            set { CurrentAttachment.Position = value; }
        }

        public string AttachmentPathName
        {
            get { return CurrentAttachment.PathName; }
            set { CurrentAttachment.PathName = value ?? ""; }
        }

        public string AttachmentName
        {
            get { return CurrentAttachment.Name; }
            set { CurrentAttachment.Name = value ?? ""; }
        }

        /// <summary>
        /// vDialog is ignored, so no compose dialog ever appears, and MsgReceiptRequested has no
        /// effect.
        /// </summary>
        public void Send(object vDialog)
        {
            if (SessionID == 0)
                throw new InvalidOperationException("Not signed on to a MAPI session.");
            if (m_lstRecipients.Count == 0)
                throw new InvalidOperationException("The message has no recipient.");
            foreach (AttachmentData l_objAttachment in m_lstAttachments)
            {
                if (!File.Exists(l_objAttachment.PathName))
                    throw new FileNotFoundException("Attachment not found.", l_objAttachment.PathName);
            }
        }

        private RecipientData CurrentRecipient
        {
            get
            {
                if (m_iRecipIndex >= m_lstRecipients.Count)
                    throw new InvalidOperationException("No recipient at RecipIndex " + m_iRecipIndex + ".");
                return m_lstRecipients[m_iRecipIndex];
            }
        }

        private AttachmentData CurrentAttachment
        {
            get
            {
                if (m_iAttachmentIndex >= m_lstAttachments.Count)
                    throw new InvalidOperationException("No attachment at AttachmentIndex " + m_iAttachmentIndex + ".");
                return m_lstAttachments[m_iAttachmentIndex];
            }
        }
    }
}
