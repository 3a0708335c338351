/*
 * Holds a monitoring user, an assigned user, a deadline and a completion flag. Validation requires
 * both users to be saved and the deadline to be set, and it ignores Completed.
 */
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class EnquiryCommitmentClosure : Entity
    {
        public virtual User MonitoredBy { get; set; }
        public virtual User AssignedTo { get; set; }
        public virtual System.DateTime Deadline { get; set; }
        public virtual bool Completed { get; set; }

        protected override void Validate()
        {
            if (MonitoredBy == null || MonitoredBy.Id == 0)
                AddBrokenRule(new BusinessRule("MonitoredBy", "Monitored by is required!"));

            if (AssignedTo == null || AssignedTo.Id == 0)
                AddBrokenRule(new BusinessRule("AssignedTo","Assigned to is required!"));

            // DateTime.MinValue is the value of a DateTime that was never assigned, so it stands
            // for "no deadline".
            if (Deadline == System.DateTime.MinValue)
                AddBrokenRule(new BusinessRule("Deadline","Deadline is required!"));
        }
    }
}
