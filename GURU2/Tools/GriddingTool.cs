/*
 * Configures and launches single-radar Barnes gridding. The bound data's selected radar volume is
 * recorded when the automatic radio button is checked, and a bounding box is chosen from those
 * kept by BoundsTool. Launch copies the public parameter fields into a Barnes task, wraps it in a
 * PendingGriddingTask and queues both. DualDopplerTool reads the same parameters and box. On the
 * "Bounds" tab, drawing and input are forwarded to BoundsTool.
 */
using GURU2.Data;
using GURU2.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GURU2.Utilities;

namespace GURU2.Tools
{
	public class GriddingTool : Tool
	{
		/// <summary>
		/// The single shared instance returned by Get.
		/// </summary>
		private static GriddingTool Instance = new GriddingTool();

		//Various setting editing controls
		public ComboBox
			cbGriddingDB,
			cbGriddingBB;
		public SelectionChangedEventHandler
			cbGriddingDB_SelectionChanged;
		public RadioButton
			rbGriddingAutomatic,
			rbGriddingManual;

		public Button
			btnGriddingSelectData;

		public Label
			lblGriddingSelectedData,
			lblGriddingDataStartTime,
			lblGriddingDataDuration;

		public Button
			btnLaunchGridding;

		public static Tool Get()
		{
			return Instance;
		}

		/// <summary>
		/// ToolCursor is static on Tool, so this sets the cursor shared by all tools.
		/// </summary>
		public override void OnSelect()
		{
			btnLaunchGridding.Visibility = Visibility.Visible;
			ToolCursor = Cursors.Arrow;
		}

		private DataBinding SelectedDataBinding = null;
		/// <summary>
		/// Public because DualDopplerTool launches against this same box.
		/// </summary>
		public BoundingBox SelectedBoundingBox = null;
		private List<RadarVolume> SelectedDatasets = null;
		/// <summary>
		/// These defaults are copied into every Barnes task at launch, both here and in
		/// DualDopplerTool.
		/// </summary>
		public double CellSize = 100.0;
		public int ZLayers = 1;
		public double ZLayerSpacing = 100.0;
		public double Coarseness = 250.0;
		public double SmoothingParameter = 1.33;
		public double ConvergenceParameter = 0.3;
		public int Passes = 2;
		public double CutoffRadius = 1000.0;
		public double LowestLayer = 0.0;
		public bool MotionCorrect = true;
		public double MotionU = 0.0;
		public double MotionV = 0.0;
		public bool IgnoreZ = false;

		/// <summary>
		/// Launch passes the task only the index of VelocityProduct; this reflectivity name is not
		/// read in this class.
		/// </summary>
		public string ReflectivityProduct = "DZ";
		public string VelocityProduct = "VR";

		/// <summary>
		/// Assigning a binding immediately records its currently selected dataset through
		/// OnChangeDataset.
		/// </summary>
		public void SetDataBinding(DataBinding db)
		{
			SelectedDataBinding = db;
			if(db != null)
			{
				OnChangeDataset(db, db.GetSelectedDataset());
			}
		}

		public DataBinding GetSelectedDataBinding()
		{
			return SelectedDataBinding;
		}

		/// <summary>
		/// Requires a non-empty volume list and a bounding box. Unlike the dual-Doppler launch,
		/// IgnoreZ here does not check the cut count.
		/// </summary>
		public void Launch()
		{
			if((SelectedDatasets != null) && (SelectedBoundingBox != null) && SelectedDatasets.Count != 0)
			{
				if(IgnoreZ)
				{
					if (ZLayers > 1)
						return;

					if (SelectedDatasets.Count > 1)
						return;
				}

				// Products common to the first cut at every angle of the first volume.
				// VelocityProduct's index in that list is -1 if the product is missing.
				List<string> AvailableRefProducts = SelectedDatasets[0].CutsByAngle[0][0].GetAllProducts().ToList();
				for(int c = 1; c < SelectedDatasets[0].CutsByAngle.Count; c++)
					AvailableRefProducts = AvailableRefProducts.Intersect(SelectedDatasets[0].CutsByAngle[c][0].GetAllProducts()).ToList();
				CUDA.Tasks.Barnes BarnesTask = new CUDA.Tasks.Barnes(
						SelectedDataBinding.GetDataSeries(),
						SelectedDatasets,
						SelectedBoundingBox,
						AvailableRefProducts,
						AvailableRefProducts.IndexOf(VelocityProduct)
					);
				BarnesTask.CellSize = CellSize;
				BarnesTask.ZLayers = ZLayers;
				BarnesTask.ZLayerSpacing = ZLayerSpacing;
				BarnesTask.Coarseness = Coarseness;
				BarnesTask.SmoothingParameter = SmoothingParameter;
				BarnesTask.ConvergenceParameter = ConvergenceParameter;
				BarnesTask.Passes = Passes;
				BarnesTask.CutoffRadius = CutoffRadius;
				BarnesTask.LowestLayer = LowestLayer;
				BarnesTask.MotionCorrect = MotionCorrect;
				BarnesTask.MotionU = MotionU;
				BarnesTask.MotionV = MotionV;
				BarnesTask.IgnoreZ = IgnoreZ;
				BarnesTask.BaseTime = SelectedDatasets[0].GetStartTime();


				// The pending record takes the next sequence number and is queued under it before
				// the GPU task is queued.
				PendingGriddingTask pgt = new PendingGriddingTask(BarnesTask);

				BarnesTask.Callback = new CUDA.Tasks.Barnes.CompletionCallback(pgt.GriddingTaskComplete);

				PendingGriddingTasks.QueueTask(pgt);
				CUDA.Controller.QueueTask(BarnesTask);
			}
		}

		/// <summary>
		/// Any binding is accepted here; the db argument is only null-checked.
		/// </summary>
		public override void OnChangeDataset(DataBinding db, Dataset ds)
		{
			if(db != null && ds != null)
			{
				if(ds.Type == DatasetType.RadarVolume)
				{
					RadarVolume rv = ds as RadarVolume;
					Sweep s = rv.Sweeps[0];
					// IsChecked is a nullable bool, so .Value throws if the button is
					// indeterminate.
					if(rbGriddingAutomatic.IsChecked.Value)
					{
						Threadsafe.UpdateLabel(
							lblGriddingSelectedData, rv.Sweeps.Count().ToString() + " sweeps in " + 1.ToString() + " volume");
						Threadsafe.UpdateLabel(
							lblGriddingDataStartTime, rv.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss") + " Z");
						// Strict comparisons, as in the dual-Doppler tool: 3725 s gives "1h 2m 5s
						// ", and exactly 60 s gives "1m 0s " only if above 60, otherwise "60s ".
						TimeSpan Duration = rv.GetEndTime() - rv.GetStartTime();
						string DurationText = "";
						if (Duration.TotalSeconds > 3600)
						{
							int hrs = (int)Duration.TotalSeconds / 3600;
							Duration = Duration.Subtract(new TimeSpan(hrs, 0, 0));
							DurationText += hrs.ToString() + "h ";
						}
						if (Duration.TotalSeconds > 60)
						{
							int mins = (int)Duration.TotalSeconds / 60;
							Duration = Duration.Subtract(new TimeSpan(0, mins, 0));
							DurationText += mins.ToString() + "m ";
						}
						int secs = (int)Duration.TotalSeconds;
						DurationText += secs.ToString() + "s ";
						Threadsafe.UpdateLabel(
							lblGriddingDataDuration, DurationText);

						// Each change replaces the selection with a single volume.
						SelectedDatasets = new List<RadarVolume>();
						SelectedDatasets.Add(rv);
					}
				}
			}
		}

		//Needed when data binding or bounds have changed
		public void UpdateBoundsCombobox()
		{
			// Rebuilds the list from BoundsTool. Each item is labelled "Name (sequence)", with an
			// empty name shown as "Unnamed", and the item's Tag holds the box itself.
			cbGriddingBB.Items.Clear();
			BoundsTool tool = BoundsTool.Get() as BoundsTool;
			List<BoundingBox> BoundingBoxes = tool.GetAllBoundingBoxes();
			for(int c = 0; c < BoundingBoxes.Count; c++)
			{
				string BoundingBoxName = BoundingBoxes[c].Name;
				if (BoundingBoxName == "")
					BoundingBoxName = "Unnamed";
				BoundingBoxName += " (" + BoundingBoxes[c].SequenceNumber.ToString() + ")";
				ComboBoxItem cbi = new ComboBoxItem();
				cbi.Content = BoundingBoxName;
				cbi.Tag = BoundingBoxes[c];
				cbGriddingBB.Items.Add(cbi);
				// The selection is restored by matching sequence number, not by object identity.
				if (SelectedBoundingBox != null && SelectedBoundingBox.SequenceNumber == BoundingBoxes[c].SequenceNumber)
				{
					cbGriddingBB.SelectedIndex = c;
				}
			}

			// If the selected box is no longer in the list, or none was selected, the selection is
			// cleared both here and in the combo box.
			if(!BoundingBoxes.Contains(SelectedBoundingBox))
			{
				SelectedBoundingBox = null;
				cbGriddingBB.SelectedIndex = -1;
			}
		}
		//Tool specific rendering change depending on mode. Temporarily modifies or uploads
		//the target render surface's view matrix.
		public override void DrawOverlay(RenderSurface RenderSurface)
		{
			// Outside the "Bounds" tab, only the selected box is drawn, and only if one exists.
			switch (Tab)
			{
				case "Bounds":
					(BoundsTool.Get() as BoundsTool).DrawOverlay(RenderSurface);
					break;
				default:
					if(SelectedBoundingBox != null)
						(BoundsTool.Get() as BoundsTool).DrawBoundingBox(RenderSurface, SelectedBoundingBox);
					break;
			}
		}

		/// <summary>
		/// This and the input handlers below defer to BoundsTool on the "Bounds" tab and return
		/// false elsewhere.
		/// </summary>
		public override bool SuppressDrag()
		{
			if (Tab == "Bounds")
				return (BoundsTool.Get() as BoundsTool).SuppressDrag();
			return false;
		}

		public override bool SuppressMouseWheel()
		{
			if (Tab == "Bounds")
				return (BoundsTool.Get() as BoundsTool).SuppressMouseWheel();
			return false;
		}

		public override bool MouseDown()
		{
			if (Tab == "Bounds")
				return (BoundsTool.Get() as BoundsTool).MouseDown();
			return false;
		}

		public override bool MouseUp()
		{
			if (Tab == "Bounds")
				return (BoundsTool.Get() as BoundsTool).MouseUp();
			return false;
		}

		public override bool MouseMove(RenderSurface RenderSurface)
		{
			if (Tab == "Bounds")
				return (BoundsTool.Get() as BoundsTool).MouseMove(RenderSurface);
			return false;
		}

		public override bool MouseWheel()
		{
			if (Tab == "Bounds")
				return (BoundsTool.Get() as BoundsTool).MouseWheel();
			return false;
		}

		public override bool MouseEnter(RenderSurface RenderSurface)
		{
			if (Tab == "Bounds")
				return (BoundsTool.Get() as BoundsTool).MouseEnter(RenderSurface);
			return false;
		}

		public override bool MouseLeave(RenderSurface RenderSurface)
		{
			if (Tab == "Bounds")
				return (BoundsTool.Get() as BoundsTool).MouseLeave(RenderSurface);
			return false;
		}

		public override bool KeyDown()
		{
			if (Tab == "Bounds")
				return (BoundsTool.Get() as BoundsTool).KeyDown();
			return false;
		}

		public override bool KeyUp()
		{
			if (Tab == "Bounds")
				return (BoundsTool.Get() as BoundsTool).KeyUp();
			return false;
		}
	}
}
