/*
 * Data access contract for parameters: single lookups by name or by display name, plus three
 * sorted list queries.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public interface IParameterDAL : IDALBase<Parameter>
    {
        Parameter GetByName(string Name);

        IList<Parameter> GetSorted();

        IList<Parameter> GetSortByName();

        IList<Parameter> GetSortByDisplayName();
        Parameter GetByDisplayName( string displayName );
    }
}
