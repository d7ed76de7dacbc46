/*
 * Lets the user pick a layer kind, a parameter, a mapping data set and an instant for the HDF file
 * in FileName. It then wraps the matching HDF animation in a PresistableLayer and inserts it on
 * top of the map. loadFile opens the file on Load and again each time the layer kind changes,
 * because lagrangian and grid results are read differently. The HDFFile it keeps is disposed on
 * each reload and when the form closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.Generic.UI.Controls;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using ComponentFactory.Krypton.Toolkit;
using SharpMap.Layers;

namespace MOHID.Studio.UI
{
    /// <summary>
    /// Adds a parameter of a results file (FileName) to the map at an instant: grid results as coloured cells or
    /// arrows, lagrangian results as particles. Network and reservoir results have no map layer here.
    /// </summary>
    public class DlgAddHDFPolygonLayer : GenericForm
    {
        /// <summary>
        /// All six kinds are offered in the type list, but only the first three produce a layer in
        /// btnOK_Click.
        /// </summary>
        public enum LayerTypes { POLYGON, VECTOR, LAGRANGIAN, DRAINAGE_NETWORK, DRAINAGE_NETWORK_VECTOR, RESERVOIRS }

        private readonly LayerManager layerManager;
        private readonly KryptonComboBox typeComboBox = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(LayerTypes)) };
        private readonly KryptonComboBox parameterComboBox = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly KryptonComboBox mappingComboBox = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        /// <summary>
        /// The minimum stays at the control's default of 0, and instants are counted from 0, as the
        /// label states.
        /// </summary>
        private readonly KryptonNumericUpDown instantUpDown = new KryptonNumericUpDown { Maximum = 100000 };
        /// <summary>
        /// The file opened last. It only supplies the parameter names and is kept so it can be
        /// disposed.
        /// </summary>
        private HDFFile file;

        public DlgAddHDFPolygonLayer(LayerManager layerManager, StyleManager styleManager, LayerTypes layerType)
        {
            this.layerManager = layerManager;
            Text = HeaderText = "Add HDF Layer";
            ClientSize = new Size(340, 300);
            CreateScope = false;
            var inputs = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            foreach (var row in new Tuple<string, Control>[] { Tuple.Create("Layer type", (Control)typeComboBox), Tuple.Create("Parameter", (Control)parameterComboBox),
                Tuple.Create("Mapping", (Control)mappingComboBox), Tuple.Create("Instant (0 is the first)", (Control)instantUpDown) })
            {
                inputs.Controls.Add(new KryptonLabel { Text = row.Item1, AutoSize = true });
                inputs.Controls.Add(row.Item2);
            }
            panel1.Controls.Add(inputs);
            // The work is deferred to Load so that FileName, which the caller sets after
            // construction, is available.
            Load += (s, e) =>
            {
                // The initial type is set before the change handler is attached, so loadFile runs
                // once here instead of twice.
                typeComboBox.SelectedItem = layerType;
                typeComboBox.SelectedIndexChanged += (o, a) => loadFile();
                loadFile();
            };
        }

        public string FileName { get; set; }

        private LayerTypes LayerType
        {
            get { return (LayerTypes)typeComboBox.SelectedItem; }
        }

        /// <summary>
        /// Lists the parameters of the results group and the mapping data sets of the grid.
        /// </summary>
        private void loadFile()
        {
            if (file != null) file.Dispose();
            // Only LAGRANGIAN reads particle-based results. Every other kind, including network
            // and reservoir, reads the file as grid-based under /Results.
            file = LayerType == LayerTypes.LAGRANGIAN ? (HDFFile)HDFFileHandler.LoadParticleBasedHDFFile(FileName, "/Results", layerManager.IsGeographic)
                : HDFFileHandler.LoadGridBasedHDFFile(FileName, "/Results", layerManager.IsGeographic);
            // Distinct keeps each parameter name once, even when several data sets share it.
            parameterComboBox.DataSource = file.HDFDataSets.Select(d => d.Parameter.Name).Distinct().ToList();
            bool is3D;
            int layers;
            // Mapping elements come from a separate reader, which the using block closes at once.
            // The is3D and layers outputs are not used.
            using (var reader = new HDFReader(FileName))
                mappingComboBox.DataSource = reader.GetMappingElements(out is3D, out layers);
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // The layer name joins the file name without its extension and the parameter. For
            // example, Hydro.hdf5 and temperature give "Hydro - temperature".
            string parameter = parameterComboBox.SelectedItem as string, name = Path.GetFileNameWithoutExtension(FileName) + " - " + parameter;
            int instant = (int)instantUpDown.Value;
            bool geographic = layerManager.IsGeographic;
            PresistableLayer layer;
            switch (LayerType)
            {
                case LayerTypes.POLYGON:
                    layer = new PresistableLayer(PresistableLayer.LayerTypes.GridDataHDF5Animation,
                        new HDFGridDataAnimation(name, FileName, parameter, mappingComboBox.SelectedItem as string, instant, geographic, "/Results", false));
                    break;
                case LayerTypes.VECTOR:
                    layer = new PresistableLayer(PresistableLayer.LayerTypes.VectorHDF5Animation,
                        new HDFVectorAnimation(name, FileName, parameter, mappingComboBox.SelectedItem as string, instant, geographic, "/Results"));
                    break;
                case LayerTypes.LAGRANGIAN:
                    // Particle layers take no mapping data set, so the mapping choice plays no
                    // part here.
                    layer = new PresistableLayer(PresistableLayer.LayerTypes.ParticleHDF5Animation,
                        new HDFParticleAnimation(name, FileName, parameter, instant, geographic, "/Results"));
                    break;
                default:
                    // Returning before base.btnOK_Click keeps the dialog open so another type can
                    // be chosen.
                    MessageBox.Show("Network and reservoir results cannot be drawn on the map.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
            }
            // The source file name is also stored on the layer itself.
            layer.FileName = FileName;
            layerManager.InsertTopLayer(layer, true);
            base.btnOK_Click(sender, e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (file != null) file.Dispose();
            base.OnFormClosed(e);
        }
    }
}
