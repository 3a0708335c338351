/*
 * Records one referral of an enquiry, on a given date, to a user, a department and a group.
 * Validation requires the enquiry, a set referral date and all three targets to be saved. It
 * reports one rule per gap, so up to five rules come back.
 */
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class EnquiryReferral : Entity
    {
        public virtual Enquiry Enquiry { get; set; }
        public virtual System.DateTime DateReferred { get; set; }
        public virtual User ReferredTo { get; set; }
        public virtual Department ReferredToDepartment { get; set; }
        public virtual UserGroup ReferredToGroup { get; set; }

        protected override void Validate()
        {
            if (Enquiry == null)
                AddBrokenRule(new BusinessRule("Enquiry", "Enquiry is required!"));

            if (DateReferred == System.DateTime.MinValue)
                AddBrokenRule(new BusinessRule("DateReferred", "Date referred is required!"));

            // A target with Id 0 is unsaved and counts as missing, the same as null.
            if (ReferredTo == null || ReferredTo.Id == 0)
                AddBrokenRule(new BusinessRule("ReferredTo", "Referred to is required!"));

            if (ReferredToDepartment == null || ReferredToDepartment.Id == 0)
                AddBrokenRule(new BusinessRule("ReferredToDepartment", "Department is required!"));

            if (ReferredToGroup == null || ReferredToGroup.Id == 0)
                AddBrokenRule(new BusinessRule("ReferredToGroup", "Group is required!"));
        }
    }
}
