using System;
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    /// <summary>
    /// Records who closed an enquiry, when and how, and checks that the closing details are filled
    /// in.
    /// </summary>
    public class EnquiryClosure : Entity
    {
        public virtual DateTime DateClosed { get; set; }
        public virtual User ClosedBy { get; set; }
        public virtual Department ClosedByDepartment { get; set; }
        public virtual UserGroup ClosedByGroup { get; set; }
        public virtual bool CustomerWasContacted { get; set; }
        public virtual string CustomerWasContactedBy { get; set; }
        public virtual bool DeadlineMet { get; set; }
        public virtual string EnquiryResponse { get; set; }

        /// <summary>
        /// Each failed check adds its own broken rule rather than stopping, so one call can report
        /// several missing fields at once.
        /// </summary>
        protected override void Validate()
        {
            // An unset DateTime holds MinValue, so a closure whose date was never assigned fails
            // here.
            if (DateClosed == DateTime.MinValue)
                AddBrokenRule(new BusinessRule("DateClosed", "Date closed is required!"));
            // A user with Id 0 counts as missing, just like a null reference; the department and
            // group checks below follow the same rule.
            if (ClosedBy == null || ClosedBy.Id == 0)
                AddBrokenRule(new BusinessRule("ClosedBy", "Closed by is required!"));
            if (ClosedByDepartment == null || ClosedByDepartment.Id == 0)
                AddBrokenRule(new BusinessRule("ClosedByDepartment", "Closed by department is required!"));
            if (ClosedByGroup == null || ClosedByGroup.Id == 0)
                AddBrokenRule(new BusinessRule("ClosedByGroup", "Closed by group is required!"));
            // A response of only spaces passes, since only null or empty text is rejected.
            if (string.IsNullOrEmpty(EnquiryResponse))
                AddBrokenRule(new BusinessRule("EnquiryResponse", "Enquiry response is required!"));
        }
    }
}
