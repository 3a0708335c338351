/*
 * Fixes the identifier type of EntityBase to int for the model's entities.
 */
namespace CustomerContactSystem.Core.Infrastructure.Domain
{
    public abstract class Entity : EntityBase<int> { }
}
