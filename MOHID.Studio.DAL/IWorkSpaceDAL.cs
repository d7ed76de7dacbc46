/*
 * Query contract for WorkSpace entities, adding a name-sorted list and lookup by name.
 */
using System;
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;
using MOHID.Studio.Domain;

namespace MOHID.Studio.DAL
{
    public interface IWorkSpaceDAL:IDALBase<WorkSpace>
    {
        IList<WorkSpace> GetSortByName();

        WorkSpace GetByName(String name);

    }
}
