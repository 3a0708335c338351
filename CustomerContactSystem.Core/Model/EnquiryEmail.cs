/*
 * Stores an enquiry notification email as data to be sent later, with recipient lists and
 * attachment paths kept as semicolon-separated strings. Three factory methods build the HTML body
 * for a comment, a document or a referral. Each one encodes every inserted value and stamps the
 * message with the current time, marked unsent. ToEmail converts a stored record into a BaseEmail
 * for delivery, splitting the lists into individual addresses and attachments.
 */
using System;
using System.Net;
using CustomerContactSystem.Core.Infrastructure.Domain;
using CustomerContactSystem.Core.Infrastructure.Email;

namespace CustomerContactSystem.Core.Model
{
    public class EnquiryEmail : Entity
    {
        public virtual Enquiry Enquiry { get; set; }
        public virtual DateTime DateCreated { get; set; }
        public virtual string SentFrom { get; set; }
        public virtual string SentTo { get; set; }
        public virtual string CcList { get; set; }
        public virtual string BccList { get; set; }
        public virtual string Subject { get; set; }
        public virtual string EmailBody { get; set; }
        public virtual string Attachments { get; set; }
        public virtual bool IsHtml { get; set; }
        /// <summary>
        /// Every factory creates the message with HasBeenSent false and DateSent null.
        /// </summary>
        public virtual bool HasBeenSent { get; set; }
        public virtual DateTime? DateSent { get; set; }

        /// <summary>
        /// Builds the body as paragraphs: who added the comment, the enquiry detail, the comment
        /// and a link. addedBy and the URL are fully encoded, while the detail and the comment keep
        /// their "&lt;br /&gt;" breaks.
        /// </summary>
        public static EnquiryEmail CommentAddedEmail(string sentFrom, string sentTo, string addedBy, string enquiryDetail, string commentDetail, string enquiryViewUrl)
        {
            var newMessage = new EnquiryEmail
                                 {
                                     DateCreated = DateTime.Now,
                                     IsHtml = true,
                                     HasBeenSent = false,
                                     SentFrom = sentFrom,
                                     SentTo = sentTo,
                                     Subject = "Comment added to Enquiry",
                                     EmailBody = "<p>A comment has been added by " + WebUtility.HtmlEncode(addedBy) + " to an enquiry you submitted or are involved in.</p>",
                                 };
            newMessage.EmailBody += "<p><strong>Enquiry:</strong>" + HtmlEncodeKeepingLineBreaks(enquiryDetail) + "</p>";
            newMessage.EmailBody += "<p><strong>Comment:</strong>" + HtmlEncodeKeepingLineBreaks(commentDetail) + "</p>";
            // The URL is HTML-encoded inside the href, so a "&" in a query string becomes "&amp;",
            // which HTML decodes back to "&" in the attribute.
            newMessage.EmailBody += "<p><a href=\"" + WebUtility.HtmlEncode(enquiryViewUrl) + "\">View Enquiry</a></p>";

            return newMessage;
        }

        /// <summary>
        /// Same layout as the comment email, except the comment paragraph is replaced by a link to
        /// the document at documentUrl.
        /// </summary>
        public static EnquiryEmail DocumentAddedEmail(string sentFrom, string sentTo, string addedBy, string enquiryDetail, string documentUrl, string enquiryViewUrl)
        {
            var newMessage = new EnquiryEmail
            {
                DateCreated = DateTime.Now,
                IsHtml = true,
                HasBeenSent = false,
                SentFrom = sentFrom,
                SentTo = sentTo,
                Subject = "Document added to Enquiry",
                EmailBody = "<p>A document has been added by " + WebUtility.HtmlEncode(addedBy) + " to an enquiry you submitted or are involved in.</p>",
            };
            newMessage.EmailBody += "<p><strong>Enquiry:</strong>" + HtmlEncodeKeepingLineBreaks(enquiryDetail) + "</p>";
            newMessage.EmailBody += "<p><strong>Document:</strong> <a href=\"" + WebUtility.HtmlEncode(documentUrl) + "\">View</a></p>";
            newMessage.EmailBody += "<p><a href=\"" + WebUtility.HtmlEncode(enquiryViewUrl) + "\">View Enquiry</a></p>";

            return newMessage;
        }


        /// <summary>
        /// Adds paragraphs for the customer, the detail and the deadline; only the date part of the
        /// deadline is shown.
        /// </summary>
        public static EnquiryEmail ReferralEmail(string sentFrom, string sentTo, string enquiryViewUrl,string referredBy, string customer, string enquiryDetail, DateTime deadline)
        {
            var newMessage = new EnquiryEmail
                                 {
                                     DateCreated = DateTime.Now,
                                     IsHtml = true,
                                     HasBeenSent = false,
                                     SentFrom = sentFrom,
                                     SentTo = sentTo,
                                     Subject = "Enquiry Referred to You",
                                     EmailBody = "<p>You have been referred an enquiry by " + WebUtility.HtmlEncode(referredBy) + ". The details are as follows:-.</p>",
                                 };
            newMessage.EmailBody += "<p><strong>Customer:</strong>" + WebUtility.HtmlEncode(customer) + "</p>";
            newMessage.EmailBody += "<p><strong>Detail:</strong>" + HtmlEncodeKeepingLineBreaks(enquiryDetail) + "</p>";
            // ToShortDateString follows the current culture, so the date's format depends on where
            // the code runs.
            newMessage.EmailBody += "<p><strong>Deadline:</strong>" + deadline.ToShortDateString() + "</p>";
            newMessage.EmailBody += "<p><a href=\"" + WebUtility.HtmlEncode(enquiryViewUrl) + "\">View Enquiry</a></p>";

            return newMessage;
        }

        /// <summary>
        /// Details and comments are stored with "<br />" for line breaks; everything else in them
        /// is encoded.
        /// </summary>
        private static string HtmlEncodeKeepingLineBreaks(string text)
        {
            // For example, "a<br />b" encodes to "a&lt;br /&gt;b", and the Replace restores "a<br
            // />b", while "<br>" or any other tag stays encoded. The text must not be null:
            // HtmlEncode returns null for it, and Replace would then throw.
            return WebUtility.HtmlEncode(text).Replace("&lt;br /&gt;", "<br />");
        }

        public virtual BaseEmail ToEmail()
        {
            var ccsEmail = new BaseEmail
                               {
                                   IsHtml = IsHtml,
                                   Recipient = SentTo,
                                   SentFrom = SentFrom,
                                   Subject = Subject
                               };
            // Write adds EmailBody exactly as stored, without the paragraph wrapping that
            // WriteLineToBody would add.
            ccsEmail.Write(EmailBody);

            string[] emails;
            // The lists are split on ';' only, so "first;second" gives two Cc addresses. An empty
            // entry, such as one left by a trailing ';', reaches MailAddress and makes it throw.
            if (string.IsNullOrEmpty(CcList) == false)
            {
                emails = CcList.Split(';');
                foreach (var email in emails)
                {
                    ccsEmail.AddCcAddress(email);
                }
            }

            if (string.IsNullOrEmpty(BccList) == false)
            {
                emails = BccList.Split(';');
                foreach (var email in emails)
                {
                    ccsEmail.AddBccAddress(email);
                }
            }

            if (string.IsNullOrEmpty(Attachments) == false)
            {
                // Each ';'-separated entry is treated as a file path and opened by AddAttachment.
                emails = Attachments.Split(';');
                foreach (var email in emails)
                {
                    ccsEmail.AddAttachment(email);
                }
            }

            return ccsEmail;
        }

        /// <summary>
        /// Enquiry, sender, recipient, subject and body are required, with one rule for each that
        /// is missing; Cc, Bcc, attachments and sent status are not checked.
        /// </summary>
        protected override void Validate()
        {
            if (Enquiry == null)
                AddBrokenRule(new BusinessRule("Enquiry", "Enquiry is required!"));

            if (string.IsNullOrEmpty(SentFrom))
                AddBrokenRule(new BusinessRule("SentFrom", "Sent from is required!"));

            if (string.IsNullOrEmpty(SentTo))
                AddBrokenRule(new BusinessRule("SentTo", "Sent to is required!"));

            if (string.IsNullOrEmpty(Subject))
                AddBrokenRule(new BusinessRule("Subject", "Subject is required!"));

            if (string.IsNullOrEmpty(EmailBody))
                AddBrokenRule(new BusinessRule("EmailBody", "Email body is required!"));
        }
    }
}
