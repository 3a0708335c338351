/*
 * Holds a status change for the Fix Your Street incident linked to an enquiry, recording whether
 * and when it was sent. Validation requires the enquiry, a creation date, a non-zero incident Id
 * and a status; it does not check StatusSent or DateSent.
 */
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class EnquiryFixYourStreetStatusUpdate : Entity
    {
        public virtual Enquiry Enquiry { get; set; }
        public virtual System.DateTime DateCreated { get; set; }
        public virtual int FixYourStreetId { get; set; }
        public virtual string Status { get; set; }
        public virtual bool StatusSent { get; set; }
        public virtual System.DateTime? DateSent { get; set; }

        protected override void Validate()
        {
            if (Enquiry == null)
                AddBrokenRule(new BusinessRule("Enquiry","Enquiry is required!"));

            if (DateCreated == System.DateTime.MinValue)
                AddBrokenRule(new BusinessRule("DateCreated", "Date created is required!"));

            // 0 is the int default, so an incident Id that was never assigned is caught here.
            if(FixYourStreetId==0)
                AddBrokenRule(new BusinessRule("FixYourStreetId", "Fix Your Street Id is required!"));

            if (string.IsNullOrEmpty(Status))
                AddBrokenRule(new BusinessRule("Status","Status is required!"));
        }
    }
}
