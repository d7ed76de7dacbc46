/*
 * Query contract for Project entities: lookup by name, root projects of one solution or of other
 * solutions, and parentless projects.
 */
using System;
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;

using MOHID.Studio.Domain;

namespace MOHID.Studio.DAL
{
    public interface IProjectDAL:IDALBase<Project>
    {
        Project GetByName(String name);
        IList<Project> GetRootBySolution(Solution s);
        IList<Project> GetUnopenedRoot(Solution s);
        IList<Project> GetProjectsWithoutFatherProjects();
    }
}
