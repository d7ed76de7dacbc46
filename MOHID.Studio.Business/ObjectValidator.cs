using System.Collections.Generic;
using System.Linq;
using MOHID.Studio.Domain;

namespace MOHID.Studio.Business
{
    /// <summary>
    /// Validators of the studio's objects: each returns an empty string when valid, otherwise the message for the
    /// first rule that fails.
    /// </summary>
    public static class ObjectValidator
    {
        /// <summary>A workspace name no stored workspace has, from the given name or "New Workspace" when it is empty.</summary>
        public static string WorkspaceNameGenerator(string workspaceName, IList<WorkSpace> workSpaces)
        {
            if (string.IsNullOrEmpty(workspaceName))
                workspaceName = CalviNor.Shared.Domain.Properties.Resources.ObjectValidator_WorkspaceNameGenerator_New_Workspace;
            return UniqueNameGenerator.GenerateUniqueName(workspaceName, workSpaces.Select(w => w.Name).ToList());
        }

        public static string ValidateWorkspaceName(string workspaceName, IList<WorkSpace> workSpaces)
        {
            if (string.IsNullOrEmpty(workspaceName))
                return "No name given";
            if (workSpaces.Any(w => w.Name == workspaceName))
                return "A Workspace with the same name already exists";
            return string.Empty;
        }

        public static string ValidateProject(Project project, IList<Project> allProjects)
        {
            if (string.IsNullOrEmpty(project.Name))
                return "No name given";
            if (allProjects.Any(p => p.ID != project.ID && p.Name == project.Name))
                return "A Domain with the same name already exists";
            if (string.IsNullOrEmpty(project.RootDirectory))
                return "No root directory given";
            if (project.Model == null)
                return "No numerical model selected";
            return string.Empty;
        }
    }
}
