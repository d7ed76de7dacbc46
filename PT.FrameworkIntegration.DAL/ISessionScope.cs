/*
 * Unit-of-work wrapper around either a full NHibernate session or a stateless session, with
 * transaction commit, rollback and close operations and actions on single objects; being
 * disposable, it can be scoped with a using block.
 */
using System;

using NHibernate;

namespace PT.FrameworkIntegration.DAL
{
    public interface ISessionScope : IDisposable
    {
        void AbortTransaction();
        void Clear();
        void CloseSession();
        void CommitAndClose();
        void CommitWithoutClose();
        bool Contains(object obj);
        void Delete(object obj);
        void DisableAutoFlush();
        void Disconnect(object obj);
        void Dispose(bool disposing);
        void Evict(object obj);
        void Flush();
        void InitializeLazyProperties(object obj);
        void InitializeLazyProperty(object instance, string propertyName);
        object IntializeProxyObject(object val);
        bool IsDirty();
        void LockObject(object obj);

        void Reconnect(object obj);
        object Refresh(object obj);
        void RollbackAndClose();
        void RollbackWithoutClose();
        void Save(object obj);
        object SaveCopy(object obj);
        object Merge(object obj);
        void SaveOrUpdate(object obj);
        /// <summary>
        /// DALBase checks this for null first; most of its reads give up without it, and only
        /// GetByID(object) turns to StatelessSession.
        /// </summary>
        ISession Session { get; set; }
        IStatelessSession StatelessSession { get; set; }
        void Update(object obj);
    }
}
