/*
 * Generic NHibernate data access for one entity type, working through an ISessionScope given by a
 * constructor or a derived class. Reads prefer the scope's full Session, and most methods return
 * null or default when it is absent; only GetByID(object) falls back to the StatelessSession.
 * Entities implementing IAuditable whose DeletedTimestamp is set are treated as deleted and kept
 * out of ID and GetAll lookups. GetAllQueryable asks the global database manager whether the store
 * is SQLite, and so chooses between an in-memory list and a LINQ provider query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using System.Collections;
using System.Linq.Expressions;
using NHibernate.Linq;
using System.Data;


namespace PT.FrameworkIntegration.DAL
{
    /// <summary>
    /// NONE makes AddOrderCriteria leave the criteria unordered.
    /// </summary>
    public enum OrderEnum { ASC, DESC, NONE };

    /// <summary>
    /// Abstract clase that supply basic implementation for IDALBase<T>.
    /// </summary>
    public abstract class DALBase<ObjectType> : IDALBase<ObjectType>
    {

        #region Initialization
        /// <summary>
        /// The parameterless constructor leaves this null until a derived class assigns Scope, and
        /// every query method dereferences it.
        /// </summary>
        private ISessionScope m_Scope;

        public DALBase()
        {
        }
        public DALBase(ISessionScope sc)
        {
            Scope = sc;
        }
        #endregion

        #region Helper Criteria and HQL Queries

        /// <summary>
        /// Adds the order criteria.
        /// </summary>
        /// <param name="pCriteria">The CRITERIA.</param>
        /// <param name="pOrder">The _Order.</param>
        /// <param name="pPropertyName">Name of the _Property.</param>
        /// <returns></returns>
        public ICriteria AddOrderCriteria(ICriteria pCriteria, OrderEnum pOrder, string pPropertyName)
        {
            if (pOrder == OrderEnum.ASC)
            {
                pCriteria = pCriteria.AddOrder(Order.Asc(pPropertyName));
            }
            else if (pOrder == OrderEnum.DESC)
            {
                pCriteria = pCriteria.AddOrder(Order.Desc(pPropertyName));
            }

            return pCriteria;
        }

        #endregion

        public ISessionScope Scope
        {
            get { return m_Scope; }
            protected set { this.m_Scope = value; }
        }

        #region IDALBase<E> Members

        public ObjectType GetByID(object ID)
        {
            // Soft delete is checked on the loaded instance here, so an IAuditable row with
            // DeletedTimestamp set comes back as null instead of being excluded by the query.
            if (Scope.Session != null)
            {
                var sess = Scope.Session;
                object obj = sess.Get<ObjectType>(ID);
                var auditable = obj as IAuditable;
                if (auditable != null)
                {
                    if (auditable.DeletedTimestamp.HasValue)
                        obj = null;
                }
                return (ObjectType)obj;
            }
            else
            {
                // Only reached when the scope has no full Session.
                var statelessSess = Scope.StatelessSession;
                object obj = statelessSess.Get<ObjectType>(ID);
                var auditable = obj as IAuditable;
                if (auditable != null)
                {
                    if (auditable.DeletedTimestamp.HasValue)
                        obj = null;
                }
                return (ObjectType)obj;
            }
        }

        public ObjectType GetByID(object ID, params string[] eagerProps)
        {
            if (Scope.Session != null)
            {
                var sess = Scope.Session;
                var crit = sess.CreateCriteria(typeof(ObjectType))
                    .Add(Restrictions.Eq("ID", ID));
                // The check is on the declared type, so the filter becomes part of the SQL rather
                // than a test after loading.
                if (typeof(IAuditable).IsAssignableFrom(typeof(ObjectType)))
                {
                    crit.Add(Restrictions.IsNull("DeletedTimestamp"));
                }
                if (eagerProps.Length > 0)
                {
                    foreach (var s in eagerProps)
                        crit.SetFetchMode(s, FetchMode.Eager);
                    //http://nhforge.org/doc/nh/en/index.html#performance-fetching
                }
                // Eager fetching joins child rows and repeats the root row; the distinct
                // transformer collapses them so UniqueResult sees one entity for the ID.
                return crit.SetResultTransformer(new DistinctRootEntityResultTransformer())
                    .UniqueResult<ObjectType>();
            }
            else
                return default(ObjectType);
        }
        public IList<ObjectType> GetAll()
        {
            if (Scope.Session != null)
            {
                if (typeof(IAuditable).IsAssignableFrom(typeof(ObjectType)))
                {
                    return Scope.Session.CreateCriteria(typeof(ObjectType))
                        .Add(Restrictions.IsNull("DeletedTimestamp"))
                        .List<ObjectType>();
                }
                else
                {
                    return Scope.Session.CreateCriteria(typeof(ObjectType))
                        .List<ObjectType>();
                }
            }
            // Callers get null, not an empty list, when the scope has no Session.
            return null;
        }

        public IQueryable<ObjectType> GetAllQueryable()
        {
            IQueryable<ObjectType> res = null;
            // SQLite loads every non-deleted row through GetAll and queries it in memory; other
            // databases get a provider-translated query, where no DeletedTimestamp filter is
            // added.
            if (BDManagerBaseClass.Instance.IsSQLLite)
            {
                res = this.GetAll().AsQueryable();
            }
            else
            {
                res =
                    (from e in Scope.Session.Query<ObjectType>()
                     select e);
            }
            return res;
        }

        public IList<ObjectType> GetAll(params string[] EagerProperties)
        {
            if (Scope.Session != null)
            {
                var sess = Scope.Session;
                var crit = sess.CreateCriteria(typeof(ObjectType));
                if (typeof(IAuditable).IsAssignableFrom(typeof(ObjectType)))
                {
                    crit.Add(Restrictions.IsNull("DeletedTimestamp"));
                }
                if (EagerProperties != null)
                {
                    // Two or more eager properties throw; zero or one is accepted.
                    if (EagerProperties.Count() > 1) throw new InvalidOperationException("Method has to be reviewed.");
                    foreach (var s in EagerProperties)
                        crit.SetFetchMode(s, FetchMode.Eager);    //stackoverflow.com/questions/11530129/nullreferenceexception-in-nhibernate-criteria-query
                    //http://nhforge.org/doc/nh/en/index.html#performance-fetching
                }
                return crit.SetResultTransformer(new DistinctRootEntityResultTransformer()).List<ObjectType>();
            }
            else
                return null;
        }

        public IList<ObjectType> GetByExample(ObjectType example)
        {
            // Defaults: no excluded properties, and null and zero-valued properties are ignored
            // when matching.
            return GetByExample(example, new List<string>(), true, true);
        }

        public IList<ObjectType> GetByExample(ObjectType example, IList<string> excludeProperties)
        {
            return GetByExample(example, excludeProperties, true, true);
        }

        public IList<ObjectType> GetByExample(ObjectType example, IList<string> excludeProperties,
                                               bool excludeNulls, bool excludeZeros)
        {
            // Query by example matches on the example's property values; no soft-delete filter is
            // added in this method.
            Example crit = Example.Create(example);
            if (excludeNulls)
                crit = crit.ExcludeNulls();
            if (excludeZeros)
                crit = crit.ExcludeZeroes();

            foreach (string s in excludeProperties)
                crit = crit.ExcludeProperty(s);

            return Scope.Session.CreateCriteria(typeof(ObjectType)).Add(crit).List<ObjectType>();
        }

        public IList<ObjectType> GetAllWithCustomQuery(string queryString)
        {
            // int.MinValue is the sentinel for no paging in the overload below.
            return GetAllWithCustomQuery(queryString, int.MinValue, int.MinValue);
        }

        public IList<ObjectType> GetAllWithCustomQuery(string queryString, int firstRow, int maxRows)
        {
            if (queryString != null)
            {
                // The text is appended right after the entity name, so it must begin with a space:
                // " where Name = 'x'" on an entity named Item gives "from Item where Name = 'x'".
                queryString = "from " + typeof(ObjectType).Name + queryString;
            }
            else
            {
                queryString = "from " + typeof(ObjectType).Name;
            }

            ISession sess = Scope.Session;

            try
            {
                IQuery q = sess.CreateQuery(queryString);
                // Example: firstRow 20 and maxRows 10 return the 21st to 30th rows in query order.
                if (firstRow != int.MinValue) q.SetFirstResult(firstRow);
                if (maxRows != int.MinValue) q.SetMaxResults(maxRows);

                IList<ObjectType> l = q.List<ObjectType>();

                // An empty result is reported as null, not as an empty list.
                if (l == null || l.Count == 0)
                    return null;
                else
                    return l;
            }
            catch (Exception ex)
            {
                // Any failure while creating or running the query is wrapped together with the
                // generated HQL text.
                throw new DataException(
                    "Could not perform Find for custom query : " + queryString, ex);
            }
        }
        #endregion
    }
}
