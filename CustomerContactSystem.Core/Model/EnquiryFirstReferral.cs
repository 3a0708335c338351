/*
 * Holds the user, department and group an enquiry was first referred to; Validate adds one broken
 * rule for each of the three that is null or has Id 0.
 */
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class EnquiryFirstReferral : Entity
    {
        /// <summary>
        /// These three are set independently; nothing here keeps the department and group
        /// consistent with the user's own.
        /// </summary>
        public virtual User FirstReferredTo { get; set; }
        public virtual Department FirstReferredToDepartment { get; set; }
        public virtual UserGroup FirstReferredToGroup { get; set; }

        protected override void Validate()
        {
            if (FirstReferredTo == null || FirstReferredTo.Id == 0)
            {
                AddBrokenRule(new BusinessRule("FirstReferredTo", "Currently referred to is required!"));
            }
            if (FirstReferredToDepartment == null || FirstReferredToDepartment.Id == 0)
            {
                AddBrokenRule(new BusinessRule("FirstReferredToDepartment", "Department is required!"));
            }
            if (FirstReferredToGroup == null || FirstReferredToGroup.Id == 0)
            {
                AddBrokenRule(new BusinessRule("FirstReferredToGroup", "Group is required!"));
            }
        }
    }
}
