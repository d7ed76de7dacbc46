using System;
using NHibernate;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.BDManager
{
    /// <summary>
    /// One NHibernate session, with a transaction when asked. Disposing it commits the open
    /// transaction (or flushes the session when there is none) and closes the session.
    /// </summary>
    public class SessionScope : ISessionScope
    {
        readonly bool useTransaction;
        ITransaction transaction;

        public SessionScope(ISessionFactory factory, bool useTransaction)
        {
            this.useTransaction = useTransaction;
            Session = factory.OpenSession();
            BeginTransaction();
        }

        public ISession Session { get; set; }
        public IStatelessSession StatelessSession { get; set; }

        void BeginTransaction()
        {
            if (useTransaction)
                transaction = Session.BeginTransaction();
        }

        #region transaction

        public void AbortTransaction()
        {
            if (transaction != null && transaction.IsActive)
                transaction.Rollback();
        }

        /// <summary>
        /// Commits the transaction and starts the next one; without a transaction, flushes.
        /// </summary>
        public void CommitWithoutClose()
        {
            if (transaction != null && transaction.IsActive)
                transaction.Commit();
            else if (Session.FlushMode != FlushMode.Manual)
                Session.Flush();
            BeginTransaction();
        }

        public void CommitAndClose()
        {
            CommitWithoutClose();
            CloseSession();
        }

        /// <summary>
        /// Rolls back, forgets the session's unsaved changes and starts the next transaction.
        /// </summary>
        public void RollbackWithoutClose()
        {
            AbortTransaction();
            Session.Clear();
            BeginTransaction();
        }

        public void RollbackAndClose()
        {
            AbortTransaction();
            CloseSession();
        }

        /// <summary>
        /// Closes the session; an uncommitted transaction is rolled back.
        /// </summary>
        public void CloseSession()
        {
            if (Session.IsOpen)
                Session.Close();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public void Dispose(bool disposing)
        {
            if (disposing && Session.IsOpen)
            {
                CommitWithoutClose();
                transaction?.Dispose();
                Session.Dispose();
            }
        }

        #endregion

        #region session

        public void Clear() { Session.Clear(); }
        public bool Contains(object obj) { return Session.Contains(obj); }
        public void Delete(object obj) { Session.Delete(obj); }
        public void DisableAutoFlush() { Session.FlushMode = FlushMode.Manual; }
        public void Disconnect(object obj) { Session.Evict(obj); }
        public void Evict(object obj) { Session.Evict(obj); }
        public void Flush() { Session.Flush(); }
        public bool IsDirty() { return Session.IsDirty(); }
        public void LockObject(object obj) { Session.Lock(obj, LockMode.Upgrade); }
        public object Refresh(object obj) { Session.Refresh(obj); return obj; }
        public void Save(object obj) { Session.Save(obj); }
        public object SaveCopy(object obj) { return Session.Merge(obj); }
        public object Merge(object obj) { return Session.Merge(obj); }
        public void SaveOrUpdate(object obj) { Session.SaveOrUpdate(obj); }
        public void Update(object obj) { Session.Update(obj); }

        /// <summary>
        /// Attaches a detached object, unchanged, so that its lazy members load and later changes
        /// are tracked; a new object is left as it is.
        /// </summary>
        public void Reconnect(object obj)
        {
            if (obj == null || Session.Contains(obj)) return;
            try { Session.Lock(obj, LockMode.None); }
            catch (TransientObjectException) { }
        }

        public void InitializeLazyProperties(object obj)
        {
            var metadata = Session.SessionFactory.GetClassMetadata(NHibernateUtil.GetClass(obj));
            foreach (var name in metadata.PropertyNames)
                NHibernateUtil.Initialize(metadata.GetPropertyValue(obj, name));
        }

        public void InitializeLazyProperty(object instance, string propertyName)
        {
            NHibernateUtil.Initialize(Session.SessionFactory.GetClassMetadata(NHibernateUtil.GetClass(instance)).GetPropertyValue(instance, propertyName));
        }

        /// <summary>
        /// Loads a proxy and returns the object behind it.
        /// </summary>
        public object IntializeProxyObject(object val)
        {
            NHibernateUtil.Initialize(val);
            return Session.GetSessionImplementation().PersistenceContext.Unproxy(val);
        }

        #endregion
    }
}
