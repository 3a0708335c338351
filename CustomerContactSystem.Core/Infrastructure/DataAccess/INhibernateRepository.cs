/*
 * Extends the generic repository with NHibernate's QueryOver API, for entity types only.
 */
using CustomerContactSystem.Core.Infrastructure.Domain;
using NHibernate;

namespace CustomerContactSystem.Core.Infrastructure.DataAccess
{
    public interface INhibernateRepository<T> : IRepository<T> where T : Entity
    {
        IQueryOver<T, T> QueryOver();
    }
}
