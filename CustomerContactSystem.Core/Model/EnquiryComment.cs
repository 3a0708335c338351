/*
 * Records a comment a user made on an enquiry, with a flag for whether it was sent to
 * FixYourStreet and the comment id it received there. Validate checks only the enquiry, author,
 * date and text.
 */
using System;
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class EnquiryComment : Entity
    {
        //Required
        public virtual Enquiry Enquiry { get; set; }
        public virtual User AddedBy { get; set; }
        public virtual DateTime CommentDate { get; set; }
        public virtual string Comment { get; set; }
        public virtual bool SentToFixYourStreet { get; set; }
        public virtual int FixYourStreetCommentId { get; set; }

        protected override void Validate()
        {
            if (Enquiry == null)
            {
                AddBrokenRule(new BusinessRule("Enquiry", "Enquiry is required!"));
            }

            // A user whose Id is still 0 counts as missing, the same as null.
            if (AddedBy == null || AddedBy.Id == 0)
            {
                AddBrokenRule(new BusinessRule("AddedBy", "Added by is required!"));
            }

            // DateTime.MinValue is the default for an unassigned DateTime, so it stands for a date
            // that was never set.
            if (CommentDate == DateTime.MinValue)
            {
                AddBrokenRule(new BusinessRule("CommentDate", "Comment date is required!"));
            }

            if (string.IsNullOrEmpty(Comment))
            {
                AddBrokenRule(new BusinessRule("Comment", "Comment is required!"));
            }
        }
    }
}
