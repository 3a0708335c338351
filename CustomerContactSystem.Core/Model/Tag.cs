/*
 * A tag entity that holds only a name; Validate records one broken rule when TagName is null or
 * empty.
 */
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class Tag : Entity
    {
        //Required
        public virtual string TagName { get; set; }

        protected override void Validate()
        {
            if (string.IsNullOrEmpty(TagName))
            {
                AddBrokenRule(new BusinessRule("TagName", "Tag name is required!"));
            }
        }
    }
}
