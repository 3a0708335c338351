/*
 * Holds the user, department and group that an enquiry is currently referred to, each of them
 * required. Validation reports one rule for each that is null or still has Id 0, so up to three
 * rules come back.
 */
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class EnquiryCurrentReferral : Entity
    {
        public virtual User CurrentlyReferredTo { get; set; }
        public virtual Department CurrentlyReferredToDepartment { get; set; }
        public virtual UserGroup CurrentlyReferredToGroup { get; set; }

        protected override void Validate()
        {
            // Id 0 marks an entity that has not been saved, and it is treated the same as no
            // selection.
            if (CurrentlyReferredTo == null || CurrentlyReferredTo.Id == 0)
                AddBrokenRule(new BusinessRule("CurrentlyReferredTo", "Currently referred to is required!"));

            if (CurrentlyReferredToDepartment == null || CurrentlyReferredToDepartment.Id == 0)
                AddBrokenRule(new BusinessRule("CurrentlyReferredToDepartment", "Department is required!"));

            if (CurrentlyReferredToGroup == null || CurrentlyReferredToGroup.Id == 0)
                AddBrokenRule(new BusinessRule("CurrentlyReferredToGroup", "Group is required!"));

        }
    }
}
