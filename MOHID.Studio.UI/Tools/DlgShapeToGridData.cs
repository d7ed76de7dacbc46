/*
 * Builds a grid data file from a shapefile layer by giving each distinct value of a chosen
 * attribute column a number. On load the dialog binds the open grid layers and shapefile layers to
 * two combos, and every change of shapefile reloads that file's feature columns. The populate
 * button fills valueMapping with the column's distinct values, each set to 0, and those mappings
 * can be saved to XML and loaded back, matched by feature. Process checks the grid size against
 * the license, settles the output path and removes stale layers, then disables the inputs and
 * starts a BackgroundWorker that converts and saves the file. On completion the inputs are enabled
 * again, and the new file is added as the top layer and kept in presistableLayer so that the next
 * run removes it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.GIS.UI;
using CalviNor.Shared.Domain;
using CalviNor.Shared.UI.Forms;

namespace MOHID.Studio.UI.Tools
{
	public partial class DlgShapeToGridData : GenericMapToolWindow
	{
		/// <summary>
		/// Returns an empty string when the tool can run, otherwise a resource message; the grid
		/// check comes first, so with neither layer open only the grid message is shown.
		/// </summary>
		public override string ValidateWindow()
		{
			//Grid Layer check
			if (LayerManager.GetLayerByType(typeof(SharpMap.Layers.FastGridDataLayer)).Count == 0)
				return Studio.UI.Properties.Resources.DlgShapeToGridData_ValidateWindow_1;
			else if (LayerManager.GetLayerByProvider(typeof(SharpMap.Data.Providers.ShapeFile)).Count == 0)//A grid exists now make sure there is a shape layer
				return Studio.UI.Properties.Resources.DlgShapeToGridData_ValidateWindow_2;//No point in executing this part if no shapefile
			else
				return "";
		}
		/// <summary>
		/// Layer added by the last completed run; Process removes it from LayerManager before
		/// starting again.
		/// </summary>
		private PresistableLayer presistableLayer = null;
		/// <summary>
		/// One entry per distinct value of the selected column with the number it maps to;
		/// populate, load, save and the background work all use this list.
		/// </summary>
		private List<Studio.Domain.ShapeFileMapping> valueMapping = new List<Studio.Domain.ShapeFileMapping>();
		/// <summary>
		/// Created on the first Process and reused afterwards, so its handlers are attached only
		/// once.
		/// </summary>
		private System.ComponentModel.BackgroundWorker bw;
		private IList<FeatureColumn> featureColumns;

		public DlgShapeToGridData()
		{
			InitializeComponent();
		}

		private void DlgDelineateBasin_Load(object sender, EventArgs e)
		{
			// The default starts as zero with two decimals in the current culture; bw_DoWork
			// parses it back with NumberConverter.ConvertToDouble.
			kryptonTextBoxDefault.Text = 0.00.ToString("N2");
			presistableLayerBindingSourceDTM.DataSource = LayerManager.GetLayerByType(typeof(SharpMap.Layers.FastGridDataLayer));//Bind the list of avaiable grid layers
			presistableLayerBindingSourceShape.DataSource = LayerManager.GetLayerByProvider(typeof(SharpMap.Data.Providers.ShapeFile));//Bind the list of avaiable shape layers
			

			// The handler is subscribed after the DataSource is set and then called once by hand,
			// so the feature column combo is filled for the shapefile selected at load.
			presistableLayerBindingSourceShape.CurrentChanged += new EventHandler(presistableLayerBindingSourceShape_CurrentChanged);
			presistableLayerBindingSourceShape_CurrentChanged(null, null);

		}

		void presistableLayerBindingSourceShape_CurrentChanged(object sender, EventArgs e)
		{
			PresistableLayer pl = presistableLayerBindingSourceShape.Current as PresistableLayer;
			featureColumns = ShapefileHandler.GetShapefileFeatureColumns(pl.FileName);
			featureColumnBindingSource.DataSource = featureColumns;
		}

		/// <summary>
		/// An output file needs a name in an existing folder.
		/// </summary>
		private bool checkIfOutputFileIsValid(string fileName)
		{
			// The name is made absolute against the current directory before its folder is
			// checked, so a bare "out.dat" is checked against the working folder; an empty name
			// returns false before any Path call.
			return !string.IsNullOrEmpty(fileName) && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(fileName)));
		}

		//Process the operation
		private void kryptonButton5_Click(object sender, EventArgs e)
		{
			PresistableLayer gridLayer = presistableLayerBindingSourceDTM.Current as PresistableLayer;
			GridData grid = new GridData(gridLayer.FileName);
			// IUB times JUB gives the grid point count; any non-empty message from the license
			// check stops the run before a file is touched.
			string check = CalviNor.LicenseManager.LicenseManager.Instance.CheckNumberOfGridPoints(grid.Grid.IUB * grid.Grid.JUB);
			if (!string.IsNullOrEmpty(check))
			{
				MessageBox.Show(check, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			//Check if file exists and delete it to avoid having an error popping up later
			if (string.IsNullOrEmpty(fileNameTextBox.Text))
			{
				// Offered only when no name was typed; cancelling leaves the box empty, and the
				// next check then returns.
				if (saveFileDialog2.ShowDialog() == DialogResult.OK)
					fileNameTextBox.Text = saveFileDialog2.FileName;
			}

			if (!checkIfOutputFileIsValid(fileNameTextBox.Text)) return;

			if (System.IO.File.Exists(fileNameTextBox.Text))
			{
				// Only Yes goes on; No and Cancel both leave the file and the layers as they were.
				if (MessageBox.Show(Studio.UI.Properties.Resources.DlgShapeToGridData_kryptonButton5_Click_1, Studio.UI.Properties.Resources.DlgShapeToGridData_kryptonButton5_Click_Replace_File, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
				{
					//The User doesn't want this file to be replaced exit
					return;
				}
				else
				{
					System.IO.File.Delete(fileNameTextBox.Text);
					// A layer named after the file's name without extension is removed as well, so
					// the map keeps no layer for the deleted file.
					if (LayerManager.GetLayerByName(System.IO.Path.GetFileNameWithoutExtension(fileNameTextBox.Text)) != null)
						LayerManager.RemoveLayer(LayerManager.GetLayerByName(System.IO.Path.GetFileNameWithoutExtension(fileNameTextBox.Text)), true, true);
				}
			}

			//Was it saved with previous execution - remove the layer
			if (presistableLayer != null)
			{
				LayerManager.RemoveLayer(presistableLayer, true, true);
			}

			//Make sure things are visible
			progressBarForTools.Visible = true;
			progressBarForTools.Style = ProgressBarStyle.Marquee;
			// Disabling the input groups keeps the selections that bw_DoWork reads the same while
			// it runs.
			kryptonHeaderGroup1.Enabled = false;
			kryptonHeaderGroup2.Enabled = false;
			kryptonHeaderGroup4.Enabled = false;

			//Fire of the process
			if (bw == null)
			{
				bw = new System.ComponentModel.BackgroundWorker();
				bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
				bw.WorkerReportsProgress = true;
				bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(bw_ProgressChanged);
				bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
			}
			bw.RunWorkerAsync();
		}

		private void bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			progressBarForTools.Visible = false;
			kryptonHeaderGroup1.Enabled = true;
			kryptonHeaderGroup2.Enabled = true;
			kryptonHeaderGroup4.Enabled = true;
			//Handles the UI part of the process
			try
			{
				// Opens whatever the worker saved at the output path; an exception here or in the
				// insert is shown as the failure message.
				presistableLayer = LayerFactory.GridDataLayer(fileNameTextBox.Text);
				// Index 0 puts the new grid above every other layer.
				LayerManager.InsertLayer(0, presistableLayer);
				progressBarForTools.Value = 0;
				MessageBox.Show(Studio.UI.Properties.Resources.DlgShapeToGridData_bw_RunWorkerCompleted_Grid_Data_created, Studio.UI.Properties.Resources.DlgShapeToGridData_bw_RunWorkerCompleted_Task_complete, MessageBoxButtons.OK, MessageBoxIcon.Information);
				CalviNor.Shared.Business.RecentFileManager.Instance.AddFile(fileNameTextBox.Text, FileTypes.SHAPEFILE_TO_GRIDDATA, FileSubTypes.NONE);//Add to the list of recent file opened
			}
			catch (Exception ex)
			{
				MessageBox.Show(Studio.UI.Properties.Resources.DlgShapeToGridData_bw_RunWorkerCompleted_Grid_Data_creation_failed, Studio.UI.Properties.Resources.DlgShapeToGridData_bw_RunWorkerCompleted_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				progressBarForTools.Value = 0;
			}
		}

		private void bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			progressBarForTools.Value = e.ProgressPercentage / 100;
		}

		private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			PresistableLayer gridLayer = presistableLayerBindingSourceDTM.Current as PresistableLayer;
			PresistableLayer shapeFileLayer = presistableLayerBindingSourceShape.Current as PresistableLayer;
			// The column goes to the converter as its position in the bound feature column list,
			// not as its name.
			int i = featureColumnBindingSource.IndexOf(featureColumnBindingSource.Current as FeatureColumn);
			// The worker itself is passed so the converter can report progress through it; the
			// result is saved under the output path from the text box.
			GridData gd = Business.ShapefileHandler.ShapeFileToGridData(gridLayer.FileName, shapeFileLayer.FileName, i, valueMapping, CalviNor.Utils.NumberConverter.ConvertToDouble(kryptonTextBoxDefault.Text), bw);
			gd.SaveAs(fileNameTextBox.Text);
		}


		//Populate fields based on column selected
		private void kryptonButton1_Click(object sender, EventArgs e)
		{
			PresistableLayer shapeFileLayer = presistableLayerBindingSourceShape.Current as PresistableLayer;

			FeatureColumn fc = featureColumnBindingSource.Current as FeatureColumn;
			
			IList<string> list = ShapefileHandler.GetShapeFileDistinctColumnValues(shapeFileLayer.FileName, fc.Name);
			// Clearing drops any loaded or edited values, so every distinct value starts again at
			// 0.
			valueMapping.Clear();

			foreach (string v in list)
			{
				valueMapping.Add(new Domain.ShapeFileMapping(v, 0));
			}

			shapeFileMappingBindingSource.DataSource = new CalviNor.Utils.SortableBindingList<Studio.Domain.ShapeFileMapping>(valueMapping);
			shapeFileMappingBindingSource.ResetBindings(false);

			// Process is switched on only when there is at least one value; an empty list leaves
			// it as it was.
			if (valueMapping.Count > 0) kryptonButtonProcess.Enabled = true;

		}

		//Load in mapping
		private void kryptonButton2_Click(object sender, EventArgs e)
		{
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					XmlSerializer serializer = new XmlSerializer(typeof(List<Studio.Domain.ShapeFileMapping>));
					StreamReader reader = File.OpenText(openFileDialog1.FileName);
					// The reader prohibits DTDs and has no XmlResolver, so the file is parsed
					// without fetching external content.
					XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
					List<Studio.Domain.ShapeFileMapping> sfmFile = (List<Studio.Domain.ShapeFileMapping>)serializer.Deserialize(xmlReader);
					reader.Close();
					foreach (Studio.Domain.ShapeFileMapping sfm in sfmFile)
					{
						// Entries are matched by ShapeFileFeature: a match takes the file's value,
						// an unknown feature is appended, and entries absent from the file keep
						// their values.
						Studio.Domain.ShapeFileMapping existingSFM = valueMapping.Where(s => s.ShapeFileFeature == sfm.ShapeFileFeature).FirstOrDefault();
						if (existingSFM != null) existingSFM.Value = sfm.Value;
						else valueMapping.Add(sfm);
					}
				}
				catch (Exception ex)
				{
					// Any read or parse error is reported and the current mapping is kept.
					MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// The grid is rebound even after an error, so it shows every entry merged before
				// the failure.
				shapeFileMappingBindingSource.DataSource = new CalviNor.Utils.SortableBindingList<Studio.Domain.ShapeFileMapping>(valueMapping);
				shapeFileMappingBindingSource.ResetBindings(false);
			}
		}

		//Save mapping to file
		private void kryptonButton4_Click_1(object sender, EventArgs e)
		{
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{					
					// The serialized type is List<ShapeFileMapping>, the same type the load reads,
					// so a saved file can be loaded back.
					XmlSerializer serializer = new XmlSerializer(valueMapping.GetType());					
					StreamWriter writer = File.CreateText(saveFileDialog1.FileName);					
					serializer.Serialize(writer, valueMapping);
					writer.Flush();
					writer.Close();
					MessageBox.Show(Studio.UI.Properties.Resources.DlgShapeToGridData_kryptonButton4_Click_1_File_saved_, Studio.UI.Properties.Resources.DlgShapeToGridData_kryptonButton4_Click_1_Shapefile_Mapping, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch (Exception ex)
				{
					MessageBox.Show(Studio.UI.Properties.Resources.DlgShapeToGridData_kryptonButton4_Click_1_Error_saving_file_, Studio.UI.Properties.Resources.DlgShapeToGridData_kryptonButton4_Click_1_Shapefile_Mapping, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void kryptonButtonBrowse_Click_1(object sender, EventArgs e)
		{
			// The dialog opens with the current text as its suggested name.
			saveFileDialog2.FileName = fileNameTextBox.Text;
			if (saveFileDialog2.ShowDialog() == DialogResult.OK)
				fileNameTextBox.Text = saveFileDialog2.FileName;
		}
	}
}
