/*
 * Models one enquiry as an aggregate: details and references sit in public properties, while tags,
 * avoidables, comments, documents, referrals, history, FixYourStreet status updates and emails
 * live in private sets that callers only see as read-only sequences. Changes to those sets go
 * through the methods here, and most of them also append an EnquiryHistory entry saying what
 * changed and who did it. When FixYourStreetId is set, comments, commitments and closures may also
 * queue EnquiryFixYourStreetStatusUpdate records with StatusSent false, and several methods queue
 * EnquiryEmail records for notifications. For linked enquiries Close posts its response through
 * AddComment, so comment side effects also occur on closure. Validate reports each missing
 * required field through AddBrokenRule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomerContactSystem.Core.Infrastructure.Domain;
using CustomerContactSystem.Core.Infrastructure.Utility;

namespace CustomerContactSystem.Core.Model
{
    public class Enquiry : Entity
    {
        #region Fields

        /// <summary>
        /// Zero means the enquiry has no FixYourStreet link, and the methods below then skip status
        /// updates and first-response timing.
        /// </summary>
        public virtual int FixYourStreetId { get; set; }
        public virtual DateTime DateOfEnquiry { get; set; }
        public virtual EnquiryClassification Classification { get; set; }
        public virtual EnquiryCategory Category { get; set; }
        public virtual EnquirySource Source { get; set; }
        public virtual User SubmittedBy { get; set; }
        public virtual Department SubmittedByDepartment { get; set; }
        public virtual UserGroup SubmittedByGroup { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual Rep Rep { get; set; }
        public virtual string EnquiryDetail { get; set; }
        public virtual DateTime Deadline { get; set; }
        public virtual bool IsMediaEnquiry { get; set; }
        public virtual bool IsConfidential { get; set; }
        /// <summary>
        /// Free-text status line; Refer and Close overwrite it and reuse the same text as the
        /// history entry detail, and Validate requires it to be non-empty.
        /// </summary>
        public virtual string CurrentStatus { get; set; }
        /// <summary>
        /// Hours from DateOfEnquiry to the first response sent to FixYourStreet; zero or less means
        /// not yet recorded, so AddComment and Close set it only once.
        /// </summary>
        public virtual double FirstResponseTime { get; set; }
        public virtual EnquiryFirstReferral FirstReferral { get; set; }
        public virtual EnquiryCurrentReferral CurrentReferral { get; set; }
        public virtual EnquiryClosure Closure { get; set; }
        public virtual EnquiryCommitmentClosure CommitmentClosure { get; set; }
        public virtual EnquiryDeletion Deletion { get; set; }

        #region Private Collections

        /// <summary>
        /// Backing sets, created as HashSet in the constructor, so adding an item equal to one
        /// already held (by the element type's equality) stores nothing; they are readonly and only
        /// changed through the methods below.
        /// </summary>
        private readonly ICollection<Tag> _tags;
        private readonly ICollection<EnquiryAvoidable> _avoidables;
        private readonly ICollection<EnquiryComment> _comments;
        private readonly ICollection<EnquiryDocument> _documents;
        private readonly ICollection<EnquiryReferral> _referrals;
        private readonly ICollection<EnquiryHistory> _history;
        private readonly ICollection<EnquiryFixYourStreetStatusUpdate> _fixYourStreetStatusUpdates;
        private readonly ICollection<EnquiryEmail> _emails;

        #endregion

        #region Exposed Collections

        /// <summary>
        /// Select(x =&gt; x) wraps the set in a lazy projection, so callers cannot cast the result
        /// back to ICollection and add or remove items, and each enumeration reads the live set;
        /// the other collection properties follow the same pattern.
        /// </summary>
        public virtual IEnumerable<Tag> Tags
        {
            get { return _tags.Select(x => x); }
        }

        public virtual IEnumerable<EnquiryAvoidable> Avoidables
        {
            get { return _avoidables.Select(x => x); }
        }

        public virtual IEnumerable<EnquiryComment> Comments
        {
            get { return _comments.Select(x => x); }
        }

        public virtual IEnumerable<EnquiryDocument> Documents
        {
            get { return _documents.Select(x => x); }
        }

        public virtual IEnumerable<EnquiryReferral> Referrals
        {
            get { return _referrals.Select(x => x); }
        }

        public virtual IEnumerable<EnquiryHistory> History
        {
            get { return _history.Select(x => x); }
        }

        public virtual IEnumerable<EnquiryFixYourStreetStatusUpdate> FixYourStreetStatusUpdates
        {
            get { return _fixYourStreetStatusUpdates.Select(x => x); }
        }

        public virtual IEnumerable<EnquiryEmail> Emails
        {
            get { return _emails.Select(x => x); }
        }

        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Every collection starts empty and non-null, which the Add, Remove and Contains calls
        /// throughout this class rely on.
        /// </summary>
        public Enquiry()
        {
            _tags = new HashSet<Tag>();
            _avoidables = new HashSet<EnquiryAvoidable>();
            _comments = new HashSet<EnquiryComment>();
            _documents = new HashSet<EnquiryDocument>();
            _referrals = new HashSet<EnquiryReferral>();
            _history = new HashSet<EnquiryHistory>();
            _fixYourStreetStatusUpdates = new HashSet<EnquiryFixYourStreetStatusUpdate>();
            _emails = new HashSet<EnquiryEmail>();
        }

        #endregion

        #region Methods

        #region FixYourStreet Updates

        /// <summary>
        /// Queues an unsent status update stamped with the current time; does nothing when
        /// FixYourStreetId is zero.
        /// </summary>
        public virtual void AddFixYourStreetStatusUpdate(string status)
        {
            if (FixYourStreetId == 0) return;
            _fixYourStreetStatusUpdates.Add(new EnquiryFixYourStreetStatusUpdate
            {
                Enquiry = this,
                DateCreated = DateTime.Now,
                FixYourStreetId = FixYourStreetId,
                Status = status,
                StatusSent = false
            });
        }

        #endregion

        #region Tag

        /// <summary>
        /// Returns early when the tag is already held, so tagging twice writes no second history
        /// line; tag must be non-null because its TagName goes into the history text.
        /// </summary>
        public virtual void AddTag(string username, Tag tag)
        {
            if (_tags.Contains(tag)) return;
            _tags.Add(tag);
            _history.Add(new EnquiryHistory
                {
                    EventDate = DateTime.Now,
                    EventDetail = "Tagged with " + tag.TagName + " by " + username
                }
                );
        }

        /// <summary>
        /// Writes the removal to history even if the tag was not in the set, since the result of
        /// Remove is not checked.
        /// </summary>
        public virtual void RemoveTag(string username, Tag tag)
        {
            _tags.Remove(tag);
            _history.Add(new EnquiryHistory
                {
                    EventDate = DateTime.Now,
                    EventDetail = "Tag, " + tag.TagName + ", removed by " + username
                }
                );
        }

        #endregion

        #region Avoidable

        /// <summary>
        /// Sets the back-reference to this enquiry before adding; an avoidable already held is left
        /// untouched.
        /// </summary>
        public virtual void AddAvoidable(EnquiryAvoidable avoidable)
        {
            if (_avoidables.Contains(avoidable)) return;
            avoidable.Enquiry = this;
            _avoidables.Add(avoidable);
        }

        /// <summary>
        /// Clears the back-reference first, whether or not the avoidable was in the set.
        /// </summary>
        public virtual void RemoveAvoidable(EnquiryAvoidable avoidable)
        {
            avoidable.Enquiry = null;
            _avoidables.Remove(avoidable);
        }

        #endregion

        #region Category

        /// <summary>
        /// Captures the old category and department names before reassigning so the history line
        /// shows both, e.g. 'Category updated from A (X) to B (Y)'. The current Category, the new
        /// category and both Departments must be non-null or building the text throws; the early
        /// return on equality means re-selecting the same category logs nothing.
        /// </summary>
        public virtual void ChangeCategory(EnquiryCategory category)
        {
            if (Category == category) return;
            var oldCategoryName = Category.CategoryName;
            var oldCategoryDepartment = Category.Department.DepartmentName;
            Category = category;
            _history.Add(new EnquiryHistory
                             {
                                 Enquiry = this,
                                 EventDate = DateTime.Now,
                                 EventDetail = "Category updated from " + oldCategoryName + " (" + oldCategoryDepartment + ") to " + Category.CategoryName + " (" + Category.Department.DepartmentName + ")"
                             });
        }

        #endregion

        #region Email

        /// <summary>
        /// Builds an HTML email with empty attachment, CC and BCC lists, queues it unsent in the
        /// emails set and returns it; the history entry reuses the email's DateCreated so both
        /// carry the same timestamp.
        /// </summary>
        public virtual EnquiryEmail EmailCustomer(string emailContent, string sentFrom, string sentTo, string subject, string username)
        {
            var email = new EnquiryEmail
                              {
                                  Attachments = "",
                                  BccList = "",
                                  CcList = "",
                                  DateCreated = DateTime.Now,
                                  EmailBody = emailContent,
                                  Enquiry = this,
                                  HasBeenSent = false,
                                  IsHtml = true,
                                  SentFrom = sentFrom,
                                  SentTo = sentTo,
                                  Subject = subject,
                              };
            _emails.Add(email);
            _history.Add(new EnquiryHistory
                             {
                                 Enquiry = this,
                                 EventDate = email.DateCreated,
                                 EventDetail = "Email sent to customer by " + username + " - see comment for detail"
                             });
            return email;
        }

        /// <summary>
        /// Adds a comment and drives its side effects in order: store the comment, record a first
        /// FixYourStreet response, mark a commitment complete, write history, then queue
        /// notification emails.
        /// </summary>
        public virtual EnquiryComment AddComment(User addedBy, string commentText, bool sendToFixYourStreet, bool completesCommitment, bool notifySubmitter, User otherUser, string viewUrl)
        {
            // The text is HTML-stripped and newlines become '<br />', e.g. 'a\nb' is stored as
            // 'a<br />b'; that stored form is what the notification emails below carry.
            var comment = new EnquiryComment
                              {
                                  AddedBy = addedBy,
                                  Comment = commentText.HtmlStripped().Replace("\n", "<br />"),
                                  CommentDate = DateTime.Now,
                                  Enquiry = this,
                                  FixYourStreetCommentId = 0,
                                  SentToFixYourStreet = sendToFixYourStreet
                              };

            _comments.Add(comment);

            if (FixYourStreetId > 0)
            {
                // The first comment sent to FixYourStreet fixes FirstResponseTime: an enquiry
                // dated 09:00 commented on at 13:30 gets 4.5. The 'P' update is dated one minute
                // back so it sorts before a 'C' update queued later in this call when ordered by
                // DateCreated.
                if (sendToFixYourStreet && FirstResponseTime <= 0)
                {
                    FirstResponseTime = comment.CommentDate.Subtract(DateOfEnquiry).TotalHours;
                    _fixYourStreetStatusUpdates.Add(new EnquiryFixYourStreetStatusUpdate
                                                        {
                                                            DateCreated = DateTime.Now.AddMinutes(-1),
                                                            Enquiry = this,
                                                            FixYourStreetId = FixYourStreetId,
                                                            Status = "P",
                                                            StatusSent = false
                                                        });
                }
            }
            var commitmentAddition = "";
            // Commitment completion applies only when a commitment exists; with
            // completesCommitment true it marks it completed, adds the suffix to the history text
            // and, for linked enquiries, queues a 'C' update.
            if (CommitmentClosure != null)
            {
                if (completesCommitment)
                {
                    CommitmentClosure.Completed = true;
                    commitmentAddition = " completing Commitment";
                    if (FixYourStreetId > 0)
                    {
                        _fixYourStreetStatusUpdates.Add(new EnquiryFixYourStreetStatusUpdate
                                                            {
                                                                DateCreated = DateTime.Now,
                                                                Enquiry = this,
                                                                FixYourStreetId = FixYourStreetId,
                                                                Status = "C",
                                                                StatusSent = false
                                                            });
                    }

                }
            }
            // History uses the comment's own timestamp; addedBy must be non-null for its
            // DisplayName to be read.
            _history.Add(new EnquiryHistory
                             {
                                 Enquiry = this,
                                 EventDate = comment.CommentDate,
                                 EventDetail = "Comment added by " + addedBy.DisplayName + commitmentAddition
                             });

            // Requires SubmittedBy to be set; the email carries the stripped comment text and
            // viewUrl.
            if (notifySubmitter)
            {
                var commentEmail = EnquiryEmail.CommentAddedEmail(addedBy.Email, SubmittedBy.Email, addedBy.DisplayName, EnquiryDetail, comment.Comment, viewUrl);
                commentEmail.Enquiry = this;
                _emails.Add(commentEmail);
            }

            // A second, independent email goes to otherUser, so the same person receives two if
            // they are also the submitter and notifySubmitter is true.
            if (otherUser != null)
            {
                var commentEmail = EnquiryEmail.CommentAddedEmail(addedBy.Email, otherUser.Email, addedBy.DisplayName, EnquiryDetail, comment.Comment, viewUrl);
                commentEmail.Enquiry = this;
                _emails.Add(commentEmail);
            }

            return comment;
        }

        /// <summary>
        /// Looks the comment up by Id; SingleOrDefault throws if more than one comment shares that
        /// Id, and the method returns null and records nothing when none matches. Unlike
        /// AddComment, it queues no FixYourStreet updates or emails and sets no first-response
        /// time, though it can still mark the commitment completed.
        /// </summary>
        public virtual EnquiryComment UpdateComment(string username, int commentId, string commentText, bool sendToFixYourStreet, bool completesCommitment)
        {
            var comment = _comments.SingleOrDefault(c => c.Id == commentId);
            if (comment != null)
            {
                comment.Comment = commentText.HtmlStripped().Replace("\n", "<br />");
                comment.SentToFixYourStreet = sendToFixYourStreet;
                var commitmentAddition = "";
                if (CommitmentClosure != null)
                {
                    if (completesCommitment)
                    {
                        CommitmentClosure.Completed = true;
                        commitmentAddition = " completing Commitment";
                    }
                }
                _history.Add(new EnquiryHistory
                                 {
                                     Enquiry = this,
                                     EventDate = DateTime.Now,
                                     EventDetail = "Comment updated by " + username + commitmentAddition
                                 });
            }
            return comment;
        }

        /// <summary>
        /// Ignores an unknown commentId without error; otherwise removes the comment and logs the
        /// deletion.
        /// </summary>
        public virtual void RemoveComment(string username, int commentId)
        {
            var comment = _comments.SingleOrDefault(c => c.Id == commentId);
            if (comment == null) return;
            _comments.Remove(comment);
            _history.Add(new EnquiryHistory
                             {
                                 Enquiry = this,
                                 EventDate = DateTime.Now,
                                 EventDetail = "Comment deleted by " + username
                             });

        }

        #endregion

        #region Document

        /// <summary>
        /// Records document metadata and returns it; the stored file name is a fresh GUID plus the
        /// given type, e.g. type 'pdf' gives '&lt;guid&gt;.pdf'.
        /// </summary>
        public virtual EnquiryDocument AddDocument(User addedBy, string documentName, string documentDescription, bool notifySubmitter, User otherUser, string viewUrl, string documentRoot, string documentType)
        {
            var document = new EnquiryDocument
            {
                Enquiry = this,
                AddedBy = addedBy,
                DateAdded = DateTime.Now,
                DocumentDescription = documentDescription,
                DocumentName = documentName,
                DocumentType = documentType,
                FileName = Guid.NewGuid() + "." + documentType
            };
            _documents.Add(document);
            _history.Add(new EnquiryHistory
            {
                Enquiry = this,
                EventDate = document.DateAdded,
                EventDetail = "Document, " + document.DocumentName + ", added by " + addedBy.DisplayName
            }
            );
            // The link in each email is documentRoot, SavePath() and FileName joined as they are,
            // with no separator added here; notifying the submitter requires SubmittedBy to be
            // set.
            if (notifySubmitter)
            {
                var documentEmail = EnquiryEmail.DocumentAddedEmail(addedBy.Email, SubmittedBy.Email, addedBy.DisplayName, EnquiryDetail, documentRoot + document.SavePath() + document.FileName, viewUrl);
                documentEmail.Enquiry = this;
                _emails.Add(documentEmail);
            }
            if (otherUser != null)
            {
                var documentEmail = EnquiryEmail.DocumentAddedEmail(addedBy.Email, otherUser.Email, addedBy.DisplayName, EnquiryDetail, documentRoot + document.SavePath() + document.FileName, viewUrl);
                documentEmail.Enquiry = this;
                _emails.Add(documentEmail);
            }
            return document;
        }

        /// <summary>
        /// Changes the name and description of a document found by Id; returns null and logs
        /// nothing when absent, and SingleOrDefault throws on duplicate Ids.
        /// </summary>
        public virtual EnquiryDocument UpdateDocument(string username, int documentId, string documentName, string documentDescription)
        {
            var document = _documents.SingleOrDefault(d => d.Id == documentId);
            if (document != null)
            {
                document.DocumentName = documentName;
                document.DocumentDescription = documentDescription;
                _history.Add(new EnquiryHistory
                                 {
                                     Enquiry = this,
                                     EventDate = DateTime.Now,
                                     EventDetail = "Document updated by " + username
                                 });
            }
            return document;

        }

        /// <summary>
        /// The deleted document's name is still read for the history text after removal, because
        /// the local reference keeps the object.
        /// </summary>
        public virtual void RemoveDocument(string username, int documentId)
        {
            var document = _documents.SingleOrDefault(d => d.Id == documentId);
            if (document == null) return;
            _documents.Remove(document);
            _history.Add(new EnquiryHistory
                             {
                                 Enquiry = this,
                                 EventDate = DateTime.Now,
                                 EventDetail = "Document, " + document.DocumentName + ", deleted by " + username
                             });
        }

        #endregion

        #region Referral

        /// <summary>
        /// Creates a referral that copies the recipient's current department and group, overwrites
        /// CurrentStatus with 'Referred to X by Y', logs that same text and queues a referral email
        /// to the recipient; FirstReferral and CurrentReferral are not touched here.
        /// </summary>
        public virtual EnquiryReferral Refer(User referredBy, User referredTo, string viewUrl)
        {
            var referral = new EnquiryReferral
                               {
                                   Enquiry = this,
                                   DateReferred = DateTime.Now,
                                   ReferredTo = referredTo,
                                   ReferredToDepartment = referredTo.Department,
                                   ReferredToGroup = referredTo.UserGroup
                               };
            _referrals.Add(referral);
            CurrentStatus = "Referred to " + referredTo.DisplayName + " by " + referredBy.DisplayName;
            _history.Add(new EnquiryHistory
                             {
                                 Enquiry = this,
                                 EventDate = referral.DateReferred,
                                 EventDetail = CurrentStatus
                             });

            // An enquiry without a customer is described as 'Anonymous' in the email; otherwise
            // full name and address line are joined with a comma.
            var customerAddress = "Anonymous";
            if(Customer != null)
            {
                customerAddress = Customer.FullName + ", " + Customer.AddressLine;
            }
            var referralEmail = EnquiryEmail.ReferralEmail(referredBy.Email, referredTo.Email, viewUrl, referredBy.DisplayName, customerAddress, EnquiryDetail, Deadline);
            referralEmail.Enquiry = this;
            _emails.Add(referralEmail);

            return referral;
        }

        #endregion

        #region Close

        /// <summary>
        /// Sets the closure and records the enquiry as closed; closure.ClosedBy, EnquiryResponse
        /// and DateClosed are read below and must be populated.
        /// </summary>
        public virtual void Close(string username, EnquiryClosure closure, bool addStatus)
        {
            Closure = closure;
            // For linked enquiries the closing response is posted as a FixYourStreet comment
            // through AddComment, which also sets FirstResponseTime and queues a 'P' update if no
            // response was recorded yet.
            if (FixYourStreetId > 0)
            {
                AddComment(closure.ClosedBy, closure.EnquiryResponse, true, false, false, null, "");
            }
            // A 'C' update is queued here only when addStatus is true and no commitment exists.
            if (addStatus && FixYourStreetId > 0 && CommitmentClosure == null)
            {
                var statusUpdate = new EnquiryFixYourStreetStatusUpdate
                                       {
                                           Enquiry = this,
                                           DateCreated = closure.DateClosed,
                                           FixYourStreetId = FixYourStreetId,
                                           Status = "C",
                                           StatusSent = false
                                       };
                _fixYourStreetStatusUpdates.Add(statusUpdate);
            }
            // Because AddComment ran first, this fallback only takes effect when that call left
            // FirstResponseTime at zero or below, e.g. when the enquiry date is not earlier than
            // the current time.
            if (FixYourStreetId > 0 && FirstResponseTime <= 0)
            {
                FirstResponseTime = closure.DateClosed.Subtract(DateOfEnquiry).TotalHours;
            }
            // CurrentStatus becomes 'Closed by <username>', and the history entry uses the closure
            // date rather than the current time.
            CurrentStatus = "Closed by " + username;
            _history.Add(new EnquiryHistory
                             {
                                 Enquiry = this,
                                 EventDate = closure.DateClosed,
                                 EventDetail = CurrentStatus
                             });
        }

        #endregion

        #region Commitment

        /// <summary>
        /// Attaching the commitment lets AddComment and UpdateComment complete it and stops Close
        /// from queuing its own 'C' update; linked enquiries get an 'M' update dated dateAdded.
        /// </summary>
        public virtual void AddCommitment(string username, EnquiryCommitmentClosure commitmentClosure, DateTime dateAdded)
        {
            CommitmentClosure = commitmentClosure;
            if (FixYourStreetId > 0)
            {
                var statusUpdate = new EnquiryFixYourStreetStatusUpdate
                {
                    Enquiry = this,
                    DateCreated = dateAdded,
                    FixYourStreetId = FixYourStreetId,
                    Status = "M",
                    StatusSent = false
                };
                _fixYourStreetStatusUpdates.Add(statusUpdate);
            }
            _history.Add(new EnquiryHistory
                             {
                                 Enquiry = this,
                                 EventDate = dateAdded,
                                 EventDetail = "Commitment added by " + username
                             });
        }

        #endregion

        #region Enquiry History

        /// <summary>
        /// Appends an entry with caller-supplied date and text. The Contains check compares the new
        /// instance using EnquiryHistory's equality, so it only skips a duplicate if that equality
        /// matches by value.
        /// </summary>
        public virtual void AddHistory(DateTime eventDate, string eventText)
        {
            var historyItem = new EnquiryHistory
                                  {
                                      Enquiry = this,
                                      EventDate = eventDate,
                                      EventDetail = eventText
                                  };
            if (!_history.Contains(historyItem))
            {
                _history.Add(historyItem);
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Records the deletion details and a history line dated at DateOfDeletion; nothing is
        /// removed from the collections.
        /// </summary>
        public virtual void Delete(string username, EnquiryDeletion deletion)
        {
            Deletion = deletion;
            _history.Add(new EnquiryHistory
            {
                EventDate = deletion.DateOfDeletion,
                EventDetail = "Deleted by " + username
            }
            );
        }

        #endregion

        #region Customer

        /// <summary>
        /// Captures the current customer's description before clearing it so the history names who
        /// was removed; on an already anonymous enquiry it logs 'Anonymous'.
        /// </summary>
        public virtual void SetAsAnonymous(string username)
        {
            var customerAddress = "Anonymous";
            if (Customer != null)
            {
                customerAddress = Customer.FullName + ", " + Customer.AddressLine;
            }
            Customer = null;
            _history.Add(new EnquiryHistory
            {
                Enquiry = this,
                EventDate = DateTime.Now,
                EventDetail = "Customer (" + customerAddress + ") removed and Set as anonymous by " + username,
            });
        }

        /// <summary>
        /// customer must be non-null, since its FullName and AddressLine are read for the history
        /// text after assignment.
        /// </summary>
        public virtual void ChangeCustomer(string username, Customer customer)
        {
            var customerAddress = "Anonymous";
            if (Customer != null)
            {
                customerAddress = Customer.FullName + ", " + Customer.AddressLine;
            }
            Customer = customer;
            _history.Add(new EnquiryHistory
            {
                Enquiry = this,
                EventDate = DateTime.Now,
                EventDetail = "Customer changed from " + customerAddress + " to " + Customer.FullName + ", " + Customer.AddressLine + " by " + username,
            });
        }

        #endregion


        #endregion

        /// <summary>
        /// Each missing value adds its own rule, so several can be reported together. Dates count
        /// as missing at DateTime.MinValue, strings when null or empty, and referenced entities
        /// when null or with Id 0. Customer and Rep are not checked, so an anonymous enquiry
        /// passes.
        /// </summary>
        protected override void Validate()
        {
            if (DateOfEnquiry == DateTime.MinValue)
            {
                AddBrokenRule(new BusinessRule("DateOfEnquiry", "Date of enquiry is required!"));
            }
            if (Classification == null || Classification.Id == 0)
            {
                AddBrokenRule(new BusinessRule("Classification", "Classification is required!"));
            }
            if (Category == null || Category.Id == 0)
            {
                AddBrokenRule(new BusinessRule("Category", "Category is required!"));
            }
            if (Source == null || Source.Id == 0)
            {
                AddBrokenRule(new BusinessRule("Source", "Source is required!"));
            }
            if (SubmittedBy == null || SubmittedBy.Id == 0)
            {
                AddBrokenRule(new BusinessRule("SubmittedBy", "Submitted by is required!"));
            }
            if (SubmittedByDepartment == null || SubmittedByDepartment.Id == 0)
            {
                AddBrokenRule(new BusinessRule("SubmittedByDepartment", "Submitted by department is required!"));
            }
            if (SubmittedByGroup == null || SubmittedByGroup.Id == 0)
            {
                AddBrokenRule(new BusinessRule("SubmittedByGroup", "Submitted by group is required!"));
            }
            if (string.IsNullOrEmpty(EnquiryDetail))
            {
                AddBrokenRule(new BusinessRule("EnquiryDetail", "Enquiry detail is required!"));
            }
            if (Deadline == DateTime.MinValue)
            {
                AddBrokenRule(new BusinessRule("Deadline", "Deadline is required!"));
            }
            if (string.IsNullOrEmpty(CurrentStatus))
            {
                AddBrokenRule(new BusinessRule("CurrentStatus", "Current status is required!"));
            }

        }
    }
}
