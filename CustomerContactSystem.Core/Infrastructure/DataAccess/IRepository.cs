/*
 * Generic persistence contract for querying items, adding, updating and deleting them, and
 * fetching them by id, with no constraint on T.
 */
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Infrastructure.DataAccess
{
    public interface IRepository<T>
    {
        System.Linq.IQueryable<T> Query();
        void Add(T entity);
        void Update(T entity);
        void Delete(T entity);
        T GetById(object id);
        T LoadReference(object id);
    }
}
