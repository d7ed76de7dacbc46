using System.IO;
using System.Windows.Forms;
using MOHID.Studio.Domain;

namespace MOHID.Studio.UI
{
    /// <summary>
    /// Root node of the explorer tree: the open solution.
    /// </summary>
    public class SolutionTreeNode : TreeNode
    {
        public Solution Solution { get; set; }

        public SolutionTreeNode(Solution s) : base(s.SolutionName, 0, 0)
        {
            Solution = s;
        }
    }

    /// <summary>
    /// Node of one domain; its image is the one its model registered under the model name.
    /// </summary>
    public class ProjectTreeNode : TreeNode
    {
        public Project Project { get; set; }

        public ProjectTreeNode(Project p) : base(p.Name)
        {
            Project = p;
            ImageKey = SelectedImageKey = p.NumericalModelName;
            ToolTipText = p.RootDirectory;
        }
    }

    /// <summary>
    /// Node of one simulation of a domain.
    /// </summary>
    public class SimulationTreeNode : TreeNode
    {
        public Project Project { get; set; }
        public Simulation Simulation { get; set; }

        public SimulationTreeNode(Project p, Simulation s) : base(s.Name, 5, 5)
        {
            Project = p;
            Simulation = s;
            ToolTipText = s.Description;
        }
    }

    /// <summary>
    /// Node of a folder of a domain's general data; the text is the folder name.
    /// </summary>
    public class GeneralDataFolderTreeNode : TreeNode
    {
        public Project Project { get; set; }
        public string Directory { get; set; }

        public GeneralDataFolderTreeNode(Project p, string directory) : base(Path.GetFileName(directory), 6, 7)
        {
            Project = p;
            Directory = directory;
            ToolTipText = directory;
        }
    }
}
