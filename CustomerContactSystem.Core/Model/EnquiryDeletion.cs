/*
 * Records when and why an enquiry was deleted, optionally naming the enquiry it duplicated;
 * Validate requires both a date and a reason.
 */
using System;
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class EnquiryDeletion : Entity
    {
        //Required
        public virtual DateTime DateOfDeletion { get; set; }
        public virtual string ReasonForDeletion { get; set; }

        //Optional
        public virtual int DuplicateOfEnquiryId { get; set; }

        protected override void Validate()
        {
            if (DateOfDeletion == DateTime.MinValue)
            {
                AddBrokenRule(new BusinessRule("DateOfDeletion", "Date of deletion is required!"));
            }

            if (string.IsNullOrEmpty(ReasonForDeletion))
            {
                AddBrokenRule(new BusinessRule("ReasonForDeletion", "Reason for deletion is required!"));
            }    
        }
    }
}
