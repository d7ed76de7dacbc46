/*
 * A tree node for a project, labelled with the project's name, with image 6 whether selected or
 * not. Its string form is the project's root directory, not the label.
 */
using System.Windows.Forms;
using MOHID.Studio.Domain;


namespace MOHID.Studio.UI
{
    public class TimeSeriesLocationTreeNode : System.Windows.Forms.TreeNode
    {
        private Project project;

        public Project Project
        {
            set { project = value; }
            get { return project; }
        }
               

        public TimeSeriesLocationTreeNode(Project p) : base(p.Name, 6, 6)
        {
            this.Project = p;

        }

        public override string ToString()
        {
            return Project.RootDirectory;
        }
    }
}
