/*
 * Project data access over DALBase, using HQL and criteria queries on the scope's session to find
 * projects by name, by solution membership or by missing parent.
 */
using System;
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;

using NHibernate.Criterion;

using MOHID.Studio.Domain;


namespace MOHID.Studio.DAL
{
    public class ProjectDAL:DALBase<Project>,IProjectDAL
    {
         public ProjectDAL(ISessionScope scope)
            : base(scope)
        {
            
        }

        public Project GetByName(String name)
        {
            return Scope.Session.CreateQuery("from Project p where p.Name = :name").SetString("name",name).UniqueResult<Project>();
        }

        public IList<Project> GetUnopenedRoot(Solution s)
        {
            // Collects the projects of every solution except s; no distinct or ordering is
            // applied.
            return Scope.Session.CreateQuery("select sol.Projects from Solution sol where sol <> :s").SetEntity("s", s).List<Project>();
         
        }

        public IList<Project> GetRootBySolution(Solution s)
        {
            // Goes through the ProjectInSolution link entity, returning the Project side of each
            // link to s.
            return Scope.Session.CreateQuery("select ps.Project from ProjectInSolution ps where ps.Solution = :s").SetEntity("s", s).List<Project>();
         
        }

        public IList<Project> GetProjectsWithoutFatherProjects()
        {
            // Top-level projects are those with a null FatherProject, returned alphabetically by
            // Name.
            return Scope.Session.CreateCriteria(typeof(Project)).Add(Restrictions.IsNull("FatherProject"))
                .AddOrder(Order.Asc("Name")).List<Project>();
        }
    }
}
