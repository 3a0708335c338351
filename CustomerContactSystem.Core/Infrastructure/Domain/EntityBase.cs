/*
 * Base for entities: subclasses report validation failures through AddBrokenRule inside Validate,
 * and GetBrokenRules collects them. Equality and hashing go by Id once an entity has been given
 * one.
 */
using System.Collections.Generic;

namespace CustomerContactSystem.Core.Infrastructure.Domain
{
    public abstract class EntityBase<TId>
    {
        private readonly List<BusinessRule> _brokenRules = new List<BusinessRule>();
        protected abstract void Validate();

        public virtual TId Id { get; set; }

        public virtual IEnumerable<BusinessRule> GetBrokenRules()
        {
            // The list is cleared first so that rules from an earlier call are not reported twice.
            // The returned list is this same instance, so a later call rewrites what an earlier
            // caller holds.
            _brokenRules.Clear();
            Validate();
            return _brokenRules;
        }

        protected void AddBrokenRule(BusinessRule businessRule)
        {
            _brokenRules.Add(businessRule);
        }

        public override bool Equals(object entity)
        {
            // Defers to the == operator, so Equals and == always agree.
            return entity != null && entity is EntityBase<TId> && this == (EntityBase<TId>)entity;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public static bool operator ==(EntityBase<TId> entity1, EntityBase<TId> entity2)
        {
            if ((object)entity1 == null && (object)entity2 == null)
                return true;
            if ((object)entity1 == null || (object)entity2 == null)
                return false;
            if ((object)entity1 == (object)entity2)
                return true;
            // A lazy proxy derives from its entity's class, so either may be the other's type.
            if (!entity1.GetType().IsInstanceOfType(entity2) && !entity2.GetType().IsInstanceOfType(entity1))
                return false;
            // Two distinct objects are equal only when both have a non-default Id and the Ids
            // match as strings; an unsaved entity equals only itself. For example, two Department
            // instances with Id 5 are equal, but two new ones with Id 0 are not.
            if (!IsTransient(entity1) && !IsTransient(entity2))
                return entity1.Id.ToString() == entity2.Id.ToString();
            return false;
        }

        public static bool operator !=(EntityBase<TId> entity1, EntityBase<TId> entity2)
        {
            return !(entity1 == entity2);
        }

        private static bool IsTransient(EntityBase<TId> obj)
        {
            // An entity is transient while its Id still equals default(TId), such as 0 for int.
            return obj != null && Equals(obj.Id, default(TId));
        }
    }
}
