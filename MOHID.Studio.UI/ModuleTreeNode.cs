/*
 * Tree node that carries the project, simulation and numerical module it stands for, using the
 * module name as both its label and its tooltip.
 */
using System.Windows.Forms;

namespace MOHID.Studio.UI
{
    public class ModuleTreeNode : TreeNode
    {
        public MOHID.Studio.Domain.Project Project { get; set; }
        public Domain.Simulation Simulation { get; set; }

        public CalviNor.Models.Base.INumericalModule Module { get; set; }

        /// <summary>
        /// m must not be null, since its Name is read at once. Both image indexes are 12, so the
        /// icon stays the same when the node is selected.
        /// </summary>
        public ModuleTreeNode(MOHID.Studio.Domain.Project p, Domain.Simulation s, CalviNor.Models.Base.INumericalModule m)
            : base(m.Name, 12, 12)
        {
            Project = p;
            Simulation = s;
            Module = m;
            ToolTipText = Module.Name;
        }

        public override string ToString()
        {
            return "Simulation " + Simulation.SimulationID.ToString() + " - " + Module.Name;
        }
    }
}
