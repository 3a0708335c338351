/*
 * Holds a customer's name, postal address and contact preferences. It derives a display name and a
 * one-line address from them, and its Validate records one broken rule for each of the three
 * required fields that is null or empty.
 */
using System.Linq;
using System.Text;
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class Customer : Entity
    {
        //Required
        public virtual string FirstName { get; set; }
        public virtual string SecondName { get; set; }
        public virtual string Address1 { get; set; }
        
        //Optional
        public virtual string Address2 { get; set; }
        public virtual string Address3 { get; set; }
        public virtual string Address4 { get; set; }
        public virtual string Address5 { get; set; }
        public virtual string Email { get; set; }
        public virtual string Phone { get; set; }
        public virtual string Fax { get; set; }
        public virtual bool CanBeContactedForFeedback { get; set; }
        public virtual bool Flagged { get; set; }

        public virtual string FullName
        {
            get
            {
                // String concatenation treats null as empty, so a missing SecondName gives the
                // first name followed by a trailing space rather than null.
                return FirstName + " " + SecondName;
            }
        }

        public virtual string AddressLine
        {
            get
            {
                // Address1 is always written first, even when empty. Each later line is added with
                // a comma separator only if it has text, so gaps are skipped: Address1 "A",
                // Address2 empty and Address3 "C" give "A, C".
                var sb = new StringBuilder();
                sb.Append(Address1);
                if (!string.IsNullOrEmpty(Address2)) { sb.Append(", " + Address2); }
                if (!string.IsNullOrEmpty(Address3)) { sb.Append(", " + Address3); }
                if (!string.IsNullOrEmpty(Address4)) { sb.Append(", " + Address4); }
                if (!string.IsNullOrEmpty(Address5)) { sb.Append(", " + Address5); }
                return sb.ToString();
            }
        }

        protected override void Validate()
        {
            // Each check adds its own rule, so all three missing fields are reported together;
            // text made only of whitespace counts as filled.
            if (string.IsNullOrEmpty(FirstName))
            {
                AddBrokenRule(new BusinessRule("FirstName", "First name is required!"));
            }

            if (string.IsNullOrEmpty(SecondName))
            {
                AddBrokenRule(new BusinessRule("SecondName", "Second name is required!"));
            }

            if (string.IsNullOrEmpty(Address1))
            {
                AddBrokenRule(new BusinessRule("Address1", "Addres 1 is required!"));
            }
        }
    }
}
