/*
 * Category that an enquiry is filed under, owned by a department; validation does not check
 * AvailableForSelection.
 */
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class EnquiryCategory : Entity
    {
        public virtual Department Department { get; set; }
        public virtual string CategoryName { get; set; }
        public virtual bool AvailableForSelection { get; set; }

        protected override void Validate()
        {
            // A Department with Id 0 has not been saved, so it counts as unselected, the same as
            // null.
            if (Department == null || Department.Id == 0)
                AddBrokenRule(new BusinessRule("Department", "Please select a department!"));

            if(string.IsNullOrEmpty(CategoryName))
                AddBrokenRule(new BusinessRule("CategoryName","Category name is required!"));
        }
    }
}
