/*
 * Query contract for Solution entities, adding lookup by name and a list sorted by name.
 */
using System;
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;

using MOHID.Studio.Domain;

namespace MOHID.Studio.DAL
{
    public interface ISolutionDAL:IDALBase<Solution>
    {
        Solution GetByName(String SolutionName);
        IList<Solution> GetSortByName();
    }
}
