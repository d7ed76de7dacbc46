using System.Collections.Generic;
using NHibernate;
using System.Linq;

namespace PT.FrameworkIntegration.DAL
{
    /// <summary>
    /// Interface for basic DAL opertions.
    /// </summary>
    public interface IDALBase<ObjectType>
    {
        /// <summary>
        /// All members read through this scope; it must not be null.
        /// </summary>
        ISessionScope Scope { get; }
        /// <summary>
        /// Returns default when the record does not exist or is soft-deleted.
        /// </summary>
        ObjectType GetByID(object ID);
        ObjectType GetByID(object ID, params string[] eagerProps);

        /// <summary>
        /// Implementations may return null rather than an empty list when no session is open.
        /// </summary>
        IList<ObjectType> GetAll();
        IList<ObjectType> GetAll(params string[] EagerProperties);
        /// <summary>
        /// The returned query may be server-side or in memory depending on the database.
        /// </summary>
        IQueryable<ObjectType> GetAllQueryable();

        /// <summary>
        /// Gets the list of all elements from the database that matches the element  given as a parameter.
        /// Gets all none null properties that are set on the given object and uses them in the selection.
        /// </summary>
        /// <param name="example"></param>
        /// <returns></returns>
        IList<ObjectType> GetByExample(ObjectType example);

        /// <summary>
        /// Gets the list of all elements from the database that matches the element  given as a parameter.
        /// Gets all none null properties that are set on the given object and uses them in the selection .
        /// </summary>
        /// <param name="example"></param>
        /// <param name="excludeProperties">List of properties to exclude in the selection.</param>
        /// <returns></returns>
        IList<ObjectType> GetByExample(ObjectType example, IList<string> excludeProperties);

        /// <summary>
        /// Gets the list of all elements from the database that matches the element  given as a parameter.
        /// Gets all none null properties that are set on the given object and uses them in the selection.
        /// </summary>
        /// <param name="example"></param>
        /// <param name="excludeProperties">List of properties to exclude in the selection.</param>
        /// <param name="excludeNulls">Exclude nulls properties from example selection?</param>
        /// <param name="excludeZeros">Exclude values like zero or false from example selection?</param>
        /// <returns></returns>
        IList<ObjectType> GetByExample(ObjectType example, IList<string> excludeProperties, bool excludeNulls, bool excludeZeros);

        /// <summary>
        /// queryString is a fragment appended after "from EntityName"; null or empty results come
        /// back as null.
        /// </summary>
        IList<ObjectType> GetAllWithCustomQuery(string queryString);
        IList<ObjectType> GetAllWithCustomQuery(string queryString, int firstRow, int maxRows);
    }//IDALBase
}
