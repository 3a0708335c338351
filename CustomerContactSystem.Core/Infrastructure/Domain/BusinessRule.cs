/*
 * Pairs a property name with the message for a failed validation rule, as the entities' Validate
 * methods record them.
 */
namespace CustomerContactSystem.Core.Infrastructure.Domain
{
    public class BusinessRule
    {
        public string Property { get; set; }
        public string Rule { get; set; }

        public BusinessRule(string property, string rule)
        {
            Property = property;
            Rule = rule;
        }
    }
}
