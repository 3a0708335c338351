/*
 * Implements the generic repository over one NHibernate ISession that the caller supplies and that
 * this class never opens or disposes. Reads go straight to the session. Add, Update and Delete
 * each run in their own transaction and commit at once, so each write is flushed by itself rather
 * than batched with others.
 */
using CustomerContactSystem.Core.Infrastructure.DataAccess;
using CustomerContactSystem.Core.Infrastructure.Domain;
using NHibernate;
using NHibernate.Linq;

namespace CustomerContactSystem.Core.DataAccess.nHibernate
{
    public class NhibernateRepository<T> : INhibernateRepository<T> where T : Entity
    {
        private readonly ISession _session;

        public NhibernateRepository(ISession session)
        {
            _session = session;   
        }

        public ISession Session
        {
            get { return _session; }
        }

        public System.Linq.IQueryable<T> Query()
        {
            return _session.Query<T>();
        }

        public NHibernate.IQueryOver<T,T> QueryOver()
        {
            return _session.QueryOver<T>();
        }

        public void Add(T entity)
        {
            // If Save throws, the using block disposes the uncommitted transaction, and NHibernate
            // rolls it back.
            using (var tx = _session.BeginTransaction())
            {
                _session.Save(entity);
                tx.Commit();
            }
        }

        public void Update(T entity)
        {
            using (var tx = _session.BeginTransaction())
            {
                _session.Update(entity);
                tx.Commit();
            }
        }

        public void Delete(T entity)
        {
            using (var tx = _session.BeginTransaction())
            {
                _session.Delete(entity);
                tx.Commit();
            }
        }

        public T GetById(object id)
        {
            return _session.Get<T>(id);
        }

        /// <summary>
        /// Load returns a proxy without querying the database, and a missing row only surfaces as
        /// an exception when the proxy is first used. GetById instead returns null.
        /// </summary>
        public T LoadReference(object id)
        {
            return _session.Load<T>(id);
        }
    }
}
