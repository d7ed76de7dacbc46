/*
 * Contract of the database manager that BDManagerBaseClass loads by reflection: session factory
 * access, flags for the underlying database engine, session scope creation, database reset and
 * schema version checks.
 */
using System;
using NHibernate;

namespace PT.FrameworkIntegration.DAL
{
    public interface IBDManagerBaseClass
    {
        #region public methods

        /// <summary>
        /// Gets the session factory.
        /// </summary>
        /// <returns></returns>
        ISessionFactory GetSessionFactory();

        /// <summary>
        /// DALBase.GetAllQueryable reads this to switch to in-memory querying.
        /// </summary>
        bool IsSQLLite { get; }
        bool IsSqlServer { get; }
        bool IsPgSqlServer { get; }

        #region ISessionScope

        ISessionScope NewISessionScope();
        ISessionScope NewISessionScope(bool useTransaction);
        ISessionScope NewNamedISessionScope(string name, bool useTransaction = true);

        #endregion

        /// <summary>
        /// Resets the DB
        /// </summary>
        bool ResetDatabase();

        bool ResetDatabase(bool dropGeoFeatures);


        #region DB Version
        System.Version GetDBVersion();
        /// <summary>
        /// Version parts are passed as strings here, while GetDBVersion returns a System.Version.
        /// </summary>
        bool ValidateDBVersion(string major, string minor, string revision);
        void UpdateDBToVersion(string Major, string Minor, string Revision);
        #endregion
        #endregion
    }//Class IBDManager
}
