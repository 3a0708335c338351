/*
 * Department entity with a single rule: GetBrokenRules reports a DepartmentName rule when the name
 * is null or empty.
 */
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class Department : Entity
    {
        public virtual string DepartmentName { get; set; }

        protected override void Validate()
        {
            if (string.IsNullOrEmpty(DepartmentName))
                AddBrokenRule(new BusinessRule("DepartmentName", "Department name is required!"));
        }
    }
}
