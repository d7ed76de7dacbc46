/*
 * Lets the user pick simulations and run options, then hands them back through properties once the
 * dialog closes. On Load it reloads the solution by the ID of the Solution property, so Solution
 * must be set before the dialog is shown. It fills a checked list with one entry per simulation,
 * limited to one domain when Project is set, and proposes a batch file path. OK turns the checked
 * entries into SimulationsToExecute, grouped by domain. Callers read that together with
 * ScheduleType, Priority, BatchFileName, LogDT and LogCPU.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;

namespace MOHID.Studio.UI.ProjectManagement
{
    /// <summary>
    /// Chooses the simulations of the solution (or of one domain) to run, and how: inside the studio (only offered
    /// when no run is going on), as a batch file started in a separate process, or as a batch file only.
    /// </summary>
    public class DlgScheduleSimulations : GenericForm
    {
        public enum ScheduleTypes { InSideStudio, SeparateProcess, BatchFile }

        private readonly CheckedListBox simulationsList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly KryptonComboBox scheduleTypeComboBox = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly KryptonComboBox priorityComboBox = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(ProcessPriorityClass)) };
        private readonly KryptonTextBox batchFileTextBox = new KryptonTextBox { Width = 300 };
        private readonly KryptonCheckBox logDTCheckBox = new KryptonCheckBox { Text = "Log time step", AutoSize = true };
        private readonly KryptonCheckBox logCPUCheckBox = new KryptonCheckBox { Text = "Log CPU time", AutoSize = true };

        public DlgScheduleSimulations(bool allowInSideStudio)
        {
            Text = HeaderText = "Schedule Simulations";
            ClientSize = new Size(420, 420);
            // InSideStudio is offered only when allowed, so index 0 is InSideStudio or, when it is
            // not allowed, SeparateProcess; the list is then just SeparateProcess and BatchFile.
            scheduleTypeComboBox.Items.AddRange((allowInSideStudio ? new object[] { ScheduleTypes.InSideStudio } : new object[0])
                .Concat(new object[] { ScheduleTypes.SeparateProcess, ScheduleTypes.BatchFile }).ToArray());
            scheduleTypeComboBox.SelectedIndex = 0;
            // The priority list is bound to every ProcessPriorityClass value, and Normal is
            // preselected.
            priorityComboBox.SelectedItem = ProcessPriorityClass.Normal;
            var options = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 110, FlowDirection = FlowDirection.TopDown };
            options.Controls.AddRange(new Control[] { scheduleTypeComboBox, priorityComboBox, batchFileTextBox, logDTCheckBox, logCPUCheckBox });
            panel1.Controls.Add(simulationsList);
            // The fill-docked list is added before the bottom panel, so the panel takes its strip
            // first and the list fills the space above it.
            panel1.Controls.Add(options);
            Load += DlgScheduleSimulations_Load;
        }

        public Solution Solution { get; set; }
        /// <summary>When set, only the simulations of this domain are offered.</summary>
        public Project Project { get; set; }
        /// <summary>
        /// Stays null until OK is pressed. It then has one key per domain that has at least one
        /// checked simulation, and is empty when nothing is checked.
        /// </summary>
        public Dictionary<Project, IList<Simulation>> SimulationsToExecute { get; private set; }
        public bool LogDT { get { return logDTCheckBox.Checked; } }
        public bool LogCPU { get { return logCPUCheckBox.Checked; } }
        /// <summary>
        /// Read from the selected item rather than the index, because the index shifts when
        /// InSideStudio is not offered.
        /// </summary>
        public ScheduleTypes ScheduleType { get { return (ScheduleTypes)scheduleTypeComboBox.SelectedItem; } }
        public string BatchFileName { get { return batchFileTextBox.Text; } }
        public ProcessPriorityClass Priority { get { return (ProcessPriorityClass)priorityComboBox.SelectedItem; } }

        private void DlgScheduleSimulations_Load(object sender, EventArgs e)
        {
            // The loaded instance is separate from the Solution property; if Solution is null,
            // reading its ID throws.
            var solution = new StudioDAL(scope).Solution.GetByID(Solution.ID);
            // Domains are matched by ID rather than by reference, because the solution was just
            // reloaded and holds different instances.
            foreach (var project in solution.Projects.Where(p => Project == null || p.ID == Project.ID))
                foreach (var simulation in project.Simulations)
                    simulationsList.Items.Add(new SimulationItem { Project = project, Simulation = simulation });
            // Takes the root directory of the first domain. With no domains, or a null root, it
            // falls back to the temp folder, giving for example "<temp>\RunSimulations.bat".
            batchFileTextBox.Text = Path.Combine(solution.Projects.Select(p => p.RootDirectory).FirstOrDefault() ?? Path.GetTempPath(), "RunSimulations.bat");
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // All items of one domain hold the same Project instance from the loaded solution, so
            // grouping puts them under one key.
            SimulationsToExecute = simulationsList.CheckedItems.Cast<SimulationItem>().GroupBy(i => i.Project)
                .ToDictionary(g => g.Key, g => (IList<Simulation>)g.Select(i => i.Simulation).ToList());
            // The result is built before the base handler runs.
            base.btnOK_Click(sender, e);
        }

        /// <summary>
        /// Stores the domain and the simulation behind each list entry; ToString gives the text the
        /// list shows.
        /// </summary>
        private class SimulationItem
        {
            public Project Project;
            public Simulation Simulation;

            public override string ToString()
            {
                return Project.Name + " - " + Simulation.Name;
            }
        }
    }
}
