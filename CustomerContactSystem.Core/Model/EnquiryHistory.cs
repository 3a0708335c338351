/*
 * Holds one dated event in an enquiry's history. Validation reports a rule for a missing enquiry,
 * an unset EventDate (still DateTime.MinValue) and an empty EventDetail, up to three in all.
 */
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class EnquiryHistory : Entity
    {
        public virtual Enquiry Enquiry { get; set; }
        public virtual System.DateTime EventDate { get; set; }
        public virtual string EventDetail { get; set; }

        protected override void Validate()
        {
            if (Enquiry == null)
                AddBrokenRule(new BusinessRule("Enquiry","Enquiry is required!"));

            if (EventDate == System.DateTime.MinValue)
                AddBrokenRule(new BusinessRule("EventDate","Event date is required!"));

            if (string.IsNullOrEmpty(EventDetail))
                AddBrokenRule(new BusinessRule("EventDetail","Event detail is required!"));
        }
    }
}
