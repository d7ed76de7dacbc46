/*
 * Contract Solution implements: ID, SolutionName, its project list, and Equals.
 */
namespace MOHID.Studio.Domain
{
    using System.Collections.Generic;

    public interface ISolution
    {
        bool Equals(object obj);

        int ID { get; set; }

        IList<Project> Projects { get; set; }

        string SolutionName { get; set; }
    }
}
