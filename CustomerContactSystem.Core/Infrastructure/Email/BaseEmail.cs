/*
 * Accumulates an outgoing email: sender, recipient, subject, body, Cc and Bcc addresses, and file
 * attachments, each added through its own method. The lists are created on first use and exposed
 * read-only, or as null when nothing was added. Comma-joined string forms of the attachment paths
 * and the copied addresses are kept alongside. Write appends raw text to the StringBuilder body,
 * while WriteLineToBody wraps text in a paragraph.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Mail;
using System.Text;

namespace CustomerContactSystem.Core.Infrastructure.Email
{
    public class BaseEmail
    {
        /// <summary>
        /// This is protected and created lazily by each body-writing method, so a subclass that
        /// touches it directly must handle null.
        /// </summary>
        protected StringBuilder _messageContent;
        /// <summary>
        /// Each added path is followed by a comma, which AttachmentsString trims off; for example,
        /// adding "a.pdf" then "b.pdf" stores "a.pdf,b.pdf,".
        /// </summary>
        private string _filePaths = "";
        private List<Attachment> _attachments;
        private List<MailAddress> _ccAddresses;
        private List<MailAddress> _bccAddresses;

        public string Recipient { get; set; }
        public string SentFrom { get; set; }
        public string Subject { get; set; }
        public bool IsHtml { get; set; }

        public string MessageContent
        {
            get
            {
                return _messageContent == null ? "" : _messageContent.ToString();
            }
        }

        public ReadOnlyCollection<Attachment> Attachments
        {
            get
            {
                // Returns null, not an empty collection, until an attachment is added; the same
                // holds for CcAddresses and BccAddresses.
                return _attachments == null ? null : _attachments.AsReadOnly();
            }
        }

        public string AttachmentsString
        {
            get
            {
                return _filePaths.Trim(',');
            }
        }

        public ReadOnlyCollection<MailAddress> CcAddresses
        {
            get
            {
                return _ccAddresses == null ? null : _ccAddresses.AsReadOnly();
            }
        }

        public string CcAdressesString
        {
            get
            {
                string addresses = "";
                if(_ccAddresses!=null)
                    addresses = _ccAddresses.Aggregate(addresses, (current, addy) => current + (addy.Address + ","));

                return addresses.Trim(',');
            }
        }

        public ReadOnlyCollection<MailAddress> BccAddresses
        {
            get
            {
                return _bccAddresses == null ? null : _bccAddresses.AsReadOnly();
            }
        }

        public string BccAdressesString
        {
            get
            {
                string addresses = "";
                if (_bccAddresses != null)
                    addresses = _bccAddresses.Aggregate(addresses, (current, addy) => current + (addy.Address + ","));

                return addresses.Trim(',');
            }
        }

        public void AddAttachment(string filePath)
        {
            if (_attachments == null)
                _attachments = new List<Attachment>();

            // The Attachment constructor opens the file at filePath, so a bad path throws here and
            // neither the list nor _filePaths changes.
            var attachment = new Attachment(filePath);
            
            _attachments.Add(attachment);

            _filePaths += filePath + ",";
        }

        public void AddCcAddress(string emailAddress)
        {
            // The address is parsed before the list is touched, so a malformed address throws
            // FormatException and leaves the list as it was.
            var mailAddress = new MailAddress(emailAddress);
            if (_ccAddresses == null)
                _ccAddresses = new List<MailAddress>();
            _ccAddresses.Add(mailAddress);

        }

        public void AddBccAddress(string emailAddress)
        {
            var mailAddress = new MailAddress(emailAddress);
            if (_bccAddresses == null)
                _bccAddresses = new List<MailAddress>();
            _bccAddresses.Add(mailAddress);
        }

        public void Write(string messageText)
        {
            if (_messageContent == null)
                _messageContent = new StringBuilder();
            _messageContent.Append(messageText);
        }

        public void WriteLineToBody(string messageText)
        {
            if (_messageContent == null)
                _messageContent = new StringBuilder();
            _messageContent.Append("<p>" + messageText + "</p>");
            // The separator depends on IsHtml at the moment of the call, so IsHtml must be set
            // before lines are written.
            _messageContent.Append(IsHtml ? "<br>" : Environment.NewLine);
        }

        public void WriteHtmlLinkToBody(string linkUrl, string linkText)
        {
            if (_messageContent == null)
                _messageContent = new StringBuilder();

            // The link is appended with no separator, so any spacing around it is up to the
            // caller.
            _messageContent.Append("<a href=\"" + linkUrl + "\" title=\"" + linkText + "\">" + linkText + "</a>");
        }

    }

}
