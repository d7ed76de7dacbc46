using System;
using System.Drawing;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Studio.Business;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;

namespace MOHID.Studio.UI
{
    /// <summary>
    /// Creates a simulation of Project (continuing PreviousSimulation when set) or, when Simulation is given, edits
    /// its name, description and whether it is a template (the operational model runs copy a project's cold-start
    /// template and its hot-start child). OK stores it; Simulation is then the stored simulation, or the given one with the stored values.
    /// </summary>
    public class DlgSimulation : GenericForm
    {
        private readonly KryptonTextBox nameTextBox = new KryptonTextBox { Dock = DockStyle.Top };
        private readonly KryptonTextBox descriptionTextBox = new KryptonTextBox { Dock = DockStyle.Fill, Multiline = true };
        private readonly KryptonCheckBox templateCheckBox = new KryptonCheckBox { Text = "Template simulation", Dock = DockStyle.Bottom };

        public DlgSimulation()
        {
            Text = HeaderText = "Simulation";
            ClientSize = new Size(400, 240);
            panel1.Controls.Add(descriptionTextBox);
            panel1.Controls.Add(templateCheckBox);
            panel1.Controls.Add(new KryptonLabel { Text = "Description", Dock = DockStyle.Top });
            panel1.Controls.Add(nameTextBox);
            panel1.Controls.Add(new KryptonLabel { Text = "Name", Dock = DockStyle.Top });
            Load += (s, e) =>
            {
                nameTextBox.Text = Simulation != null ? Simulation.Name : "Simulation " + new StudioDAL(scope).Project.GetByID(Project.ID).NextSimID;
                descriptionTextBox.Text = Simulation != null ? Simulation.Description : "";
                templateCheckBox.Checked = Simulation != null && Simulation.IsTemplateSimulation;
            };
        }

        public Project Project { get; set; }
        public Simulation PreviousSimulation { get; set; }
        public Simulation Simulation { get; set; }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            var dal = new StudioDAL(scope);
            var simulation = Simulation != null ? dal.Simulation.GetByID(Simulation.ID)
                : SolutionHandler.CreateSimulation_v2(scope, dal.Project.GetByID(Project.ID), PreviousSimulation == null ? null : dal.Simulation.GetByID(PreviousSimulation.ID));
            simulation.Name = nameTextBox.Text;
            simulation.Description = descriptionTextBox.Text;
            simulation.IsTemplateSimulation = templateCheckBox.Checked;
            scope.SaveOrUpdate(simulation);
            scope.Flush();
            if (Simulation != null) { Simulation.Name = simulation.Name; Simulation.Description = simulation.Description; Simulation.IsTemplateSimulation = simulation.IsTemplateSimulation; }
            else Simulation = simulation;
            base.btnOK_Click(sender, e);
        }
    }
}
