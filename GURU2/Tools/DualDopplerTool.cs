/*
 * Sets up dual-Doppler gridding from two radar data bindings, a primary and a secondary. Each
 * binding's selected radar volume is recorded and described on its own labels. Launch builds one
 * Barnes task per side, using the bounding box and parameters of the shared GriddingTool instance.
 * Both tasks report to one PendingDualDopplerTask. On the "Bounds" tab, drawing and input are
 * forwarded to BoundsTool.
 */
using GURU2.Data;
using GURU2.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GURU2.Tools
{
	public class DualDopplerTool : Tool
	{
		/// <summary>
		/// The single shared instance returned by Get.
		/// </summary>
		private static DualDopplerTool Instance = new DualDopplerTool();

		//Various setting editing controls
		public RadioButton
			rbDDPrimaryDBAutomatic,
			rbDDPrimaryDBManual,

			rbDDSecondaryDBAutomatic,
			rbDDSecondaryDBManual;

		/// <summary>
		/// OnSelect and OnChangeDataset read these controls directly, so they must be assigned
		/// before those methods run.
		/// </summary>
		public Button
			btnDDPrimaryDBSelectData,
			btnDDSecondaryDBSelectData;

		public Label
			lblDDPrimaryDBSelectedData,
			lblDDPrimaryDBDataStartTime,
			lblDDPrimaryDBDataDuration,

			lblDDSecondaryDBSelectedData,
			lblDDSecondaryDBDataStartTime,
			lblDDSecondaryDBDataDuration;

		public Button
			btnLaunchGriding;

		public static Tool Get()
		{
			return Instance;
		}

		public override void OnSelect()
		{
			btnLaunchGriding.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// When a side's flag is false, OnChangeDataset ignores changes on that side's binding:
		/// neither its labels nor its stored volume are updated.
		/// </summary>
		public bool PrimaryDBAutoSelect = true, SecondaryDBAutoSelect = true;
		private DataBinding PrimaryDB = null;
		private DataBinding SecondaryDB = null;
		private List<RadarVolume> PrimaryDatasets = null;
		private List<RadarVolume> SecondaryDatasets = null;

		public DataBinding GetPrimaryDataBinding()
		{
			return PrimaryDB;
		}

		public DataBinding GetSecondaryDataBinding()
		{
			return SecondaryDB;
		}

		/// <summary>
		/// Assigning a binding at once pulls in its currently selected dataset through
		/// OnChangeDataset. Passing null clears only the binding and keeps the previously stored
		/// volumes.
		/// </summary>
		public void SetPrimaryDataBinding(DataBinding db)
		{
			PrimaryDB = db;
			if (db != null)
			{
				OnChangeDataset(db, db.GetSelectedDataset());
			}
		}

		public void SetSecondaryDataBinding(DataBinding db)
		{
			SecondaryDB = db;
			if (db != null)
			{
				OnChangeDataset(db, db.GetSelectedDataset());
			}
		}

		/// <summary>
		/// Launch does nothing unless both bindings, both volume lists (each non-empty) and
		/// GriddingTool's bounding box are present.
		/// </summary>
		public void Launch()
		{
			GriddingTool tool = GriddingTool.Get() as GriddingTool;
			if(PrimaryDatasets != null && SecondaryDatasets != null && 
				tool.SelectedBoundingBox != null && PrimaryDatasets.Count > 0 && SecondaryDatasets.Count > 0 &&
				PrimaryDB != null && SecondaryDB != null)
			{
				// With IgnoreZ set, only one layer is accepted, with one volume and one cut per
				// side; anything else returns silently.
				if(tool.IgnoreZ)
				{
					if(tool.ZLayers > 1)
						return;

					if (PrimaryDatasets.Count > 1 || SecondaryDatasets.Count > 1)
						return;

					if (PrimaryDatasets[0].Cuts.Count > 1 || SecondaryDatasets[0].Cuts.Count > 1)
						return;
				}


				// Products are intersected across the first cut at every angle of the first
				// volume. For example, {DZ, VR, ZDR} and {DZ, VR} give {DZ, VR}. The velocity
				// index is VR's position in that list, or -1 if it is absent.
				List<string> AvailableRefProducts = PrimaryDatasets[0].CutsByAngle[0][0].GetAllProducts().ToList();
				for (int c = 1; c < PrimaryDatasets[0].CutsByAngle.Count; c++)
					AvailableRefProducts = AvailableRefProducts.Intersect(PrimaryDatasets[0].CutsByAngle[c][0].GetAllProducts()).ToList();
				CUDA.Tasks.Barnes BarnesTask = new CUDA.Tasks.Barnes(
						PrimaryDB.GetDataSeries(),
						PrimaryDatasets,
						tool.SelectedBoundingBox,
						AvailableRefProducts,
						AvailableRefProducts.IndexOf(tool.VelocityProduct)
					);
				BarnesTask.CellSize = tool.CellSize;
				BarnesTask.ZLayers = tool.ZLayers;
				BarnesTask.ZLayerSpacing = tool.ZLayerSpacing;
				BarnesTask.Coarseness = tool.Coarseness;
				BarnesTask.SmoothingParameter = tool.SmoothingParameter;
				BarnesTask.ConvergenceParameter = tool.ConvergenceParameter;
				BarnesTask.Passes = tool.Passes;
				BarnesTask.CutoffRadius = tool.CutoffRadius;
				BarnesTask.LowestLayer = tool.LowestLayer;
				// Motion correction is always on here, whatever tool.MotionCorrect holds.
				BarnesTask.MotionCorrect = true;
				BarnesTask.BaseTime = PrimaryDatasets[0].GetStartTime();
				BarnesTask.MotionU = tool.MotionU;
				BarnesTask.MotionV = tool.MotionV;
				BarnesTask.IgnoreZ = tool.IgnoreZ;

				// The secondary product list is built the same way but on its own, so the velocity
				// index can differ between the two tasks.
				List<string> AvailableRefProducts2 = SecondaryDatasets[0].CutsByAngle[0][0].GetAllProducts().ToList();
				for (int c = 1; c < SecondaryDatasets[0].CutsByAngle.Count; c++)
					AvailableRefProducts2 = AvailableRefProducts2.Intersect(SecondaryDatasets[0].CutsByAngle[c][0].GetAllProducts()).ToList();
				CUDA.Tasks.Barnes BarnesTask2 = new CUDA.Tasks.Barnes(
						SecondaryDB.GetDataSeries(),
						SecondaryDatasets,
						tool.SelectedBoundingBox,
						AvailableRefProducts2,
						AvailableRefProducts2.IndexOf(tool.VelocityProduct)
					);
				BarnesTask2.CellSize = tool.CellSize;
				BarnesTask2.ZLayers = tool.ZLayers;
				BarnesTask2.ZLayerSpacing = tool.ZLayerSpacing;
				BarnesTask2.Coarseness = tool.Coarseness;
				BarnesTask2.SmoothingParameter = tool.SmoothingParameter;
				BarnesTask2.ConvergenceParameter = tool.ConvergenceParameter;
				BarnesTask2.Passes = tool.Passes;
				BarnesTask2.CutoffRadius = tool.CutoffRadius;
				BarnesTask2.LowestLayer = tool.LowestLayer;
				BarnesTask2.MotionCorrect = true;
				// Both tasks take BaseTime from the primary volume, so the two grids share one
				// time reference.
				BarnesTask2.BaseTime = PrimaryDatasets[0].GetStartTime();
				BarnesTask2.MotionU = tool.MotionU;
				BarnesTask2.MotionV = tool.MotionV;
				BarnesTask2.IgnoreZ = tool.IgnoreZ;

				// Both tasks share one pending record as their completion callback. The record is
				// queued before either task is handed to the GPU controller.
				PendingDualDopplerTask pdd = new PendingDualDopplerTask(BarnesTask, BarnesTask2);

				BarnesTask.Callback = new CUDA.Tasks.Barnes.CompletionCallback(pdd.GriddingTaskComplete);
				BarnesTask2.Callback = new CUDA.Tasks.Barnes.CompletionCallback(pdd.GriddingTaskComplete);

				PendingDualDopplerTasks.QueueTask(pdd);
				CUDA.Controller.QueueTask(BarnesTask);
				CUDA.Controller.QueueTask(BarnesTask2);
			}
		}

		/// <summary>
		/// Only radar volumes are handled. If the same binding is both primary and secondary, the
		/// primary branch wins.
		/// </summary>
		public override void OnChangeDataset(DataBinding db, Dataset ds)
		{
			if (db != null && ds != null)
			{
				if (ds.Type == DatasetType.RadarVolume)
				{
					RadarVolume rv = ds as RadarVolume;
					// Indexing Sweeps[0] requires at least one sweep.
					Sweep s = rv.Sweeps[0];
					Label lblSelDataset = null, lblStarttime = null, lblDuration = null;

					if(db == PrimaryDB && PrimaryDBAutoSelect)
					{
						lblSelDataset = lblDDPrimaryDBSelectedData;
						lblStarttime = lblDDPrimaryDBDataStartTime;
						lblDuration = lblDDPrimaryDBDataDuration;
					} else if(db == SecondaryDB && SecondaryDBAutoSelect)
					{
						lblSelDataset = lblDDSecondaryDBSelectedData;
						lblStarttime = lblDDSecondaryDBDataStartTime;
						lblDuration = lblDDSecondaryDBDataDuration;
					}	

					if(lblSelDataset != null)
					{
						// The label always reports one volume, because only the single volume rv
						// is stored.
						Utilities.Threadsafe.UpdateLabel(
							lblSelDataset, rv.Sweeps.Count().ToString() + " sweeps in " + 1.ToString() + " volume");
						Utilities.Threadsafe.UpdateLabel(
							lblStarttime, rv.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss") + " Z");
						// The comparisons are strict. For example, 3725 s gives 1 h, leaving 125
						// s, then 2 m, then 5 s: "1h 2m 5s ". Exactly 3600 s skips the hours step
						// and gives "60m 0s ".
						TimeSpan Duration = rv.GetEndTime() - rv.GetStartTime();
						string DurationText = "";
						if (Duration.TotalSeconds > 3600)
						{
							// The cast happens before the division, so this is integer division of
							// whole seconds.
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
						Utilities.Threadsafe.UpdateLabel(
							lblDuration, DurationText);

						// The side's previous selection is replaced by a new one-element list, not
						// appended to.
						if(db == PrimaryDB)
						{
							PrimaryDatasets = new List<RadarVolume>();
							PrimaryDatasets.Add(rv);
						}
						else if(db == SecondaryDB)
						{
							SecondaryDatasets = new List<RadarVolume>();
							SecondaryDatasets.Add(rv);
						}
					}
				}
			}
		}

		/// <summary>
		/// Outside the "Bounds" tab, the bounding box drawn is GriddingTool's, the same box that
		/// Launch uses.
		/// </summary>
		public override void DrawOverlay(RenderSurface RenderSurface)
		{
			switch (Tab)
			{
				case  "Bounds":
					(BoundsTool.Get() as BoundsTool).DrawOverlay(RenderSurface);
					break;
				default:
					GriddingTool tool = GriddingTool.Get() as GriddingTool;
					if(tool.SelectedBoundingBox != null)
						(BoundsTool.Get() as BoundsTool).DrawBoundingBox(RenderSurface, tool.SelectedBoundingBox);
					break;
			}
		}

		/// <summary>
		/// This and every input handler below forward to BoundsTool only on the "Bounds" tab, and
		/// return false on any other tab.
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
