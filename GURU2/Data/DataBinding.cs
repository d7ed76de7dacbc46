/*
 * Tracks one selected dataset and layer group within a bound data series, keeps the render
 * surfaces attached to it redrawn, and can link with other bindings so that they all follow the
 * same time. A selection enters through SelectByIndex, SelectByTime, ChangeSelection or the
 * first/last helpers and ends in SelectDataset. SelectDataset moves the looper cursor, fills empty
 * surfaces with products and notifies the active tool. When this binding is the one DataManager
 * reports as selected, it also pushes the first layer's start time to its synchronized partners,
 * which answer through SelectByTime. Synchronized bindings share one Looper object.
 * SelectByTimeLooper and SelectDatasetLooper form a lighter path that never pushes
 * synchronization, moves the cursor or updates window controls.
 */
using GURU2.Rendering;
using GURU2.Data;
using GURU2.Tools;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using GURU2.Utilities;

namespace GURU2.Data
{
    public class DataBinding
    {
        /// <summary>
        /// Synchronization lists are filtered and searched by this Name, so it acts as the
        /// binding's identity between partners.
        /// </summary>
        public string Name = "";
        public string FilterProduct = "[none]";
        public float FilterValue = float.NegativeInfinity;
        public int FilterOperation = 0;
        /// <summary>
        /// Replaced by the partner's looper in BeginSynchronization, and renewed in
        /// EndSynchronization when it was shared.
        /// </summary>
        public Looper DataLooper;
        public bool SynchronizeLow = false;
        /// <summary>
        /// Unset disables filtering. Any other value limits time searches and neighbour moves to
        /// datasets whose lowest layer group's first layer has this type.
        /// </summary>
        public DatasetLayerType TopologyRestriction = DatasetLayerType.Unset;

        private DataSeries BoundDataSeries;

        /// <summary>
        /// Stays -1 whenever nothing is selected.
        /// </summary>
        private int SelectedDatasetIndex = -1;
        private Dataset SelectedDataset = null;
        private DatasetLayerGroup SelectedDatasetLayerGroup = null;

        private List<RenderSurface> RenderSurfaces = new List<RenderSurface>();

        private List<DataBinding> SynchronizedBindings = new List<DataBinding>();

        /// <summary>
        /// Negative infinity is a sentinel for "no fixed slice yet". Searches then use the first
        /// layer group's slice, and level moves fill it from the current group.
        /// </summary>
        private double SelectedFixedAngle = double.NegativeInfinity;

        /// <summary>
        /// Bind runs before the looper exists, so the series is registered before DataLooper is
        /// set.
        /// </summary>
        public DataBinding(DataSeries ds) { Bind(ds); DataLooper = new Looper(this); }

        public Dataset GetSelectedDataset() { return SelectedDataset; }
        public DatasetLayerGroup GetSelectedDatasetLayerGroup() { return SelectedDatasetLayerGroup; }

        public DatasetLayer GetSelectedDatasetLayer(string Product)
        {
            // Returns null when no layer group is selected, before any product lookup.
            if (SelectedDatasetLayerGroup != null) return SelectedDatasetLayerGroup.GetLayer(Product); else return null;
        }

        public void Bind(DataSeries ds) { BoundDataSeries = ds; ds.Bind(this); }

        public void AttachSurface(RenderSurface rs) { RenderSurfaces.Add(rs); }
        /// <summary>
        /// Rerenders every attached surface's control whether or not its product changed.
        /// </summary>
        public void RerenderAttached() { RenderSurfaces.ForEach(x => x.control.Rerender()); }

        public void DetachSurface(RenderSurface rs)
        {
            // Matching is by ID rather than reference, and the surface's back reference is
            // cleared. Decrementing a keeps the loop from skipping the entry that shifts into the
            // removed slot.
            for (int a = 0; a < RenderSurfaces.Count; a++) { if (RenderSurfaces[a].ID == rs.ID) { rs.dataBinding = null; RenderSurfaces.RemoveAt(a--); } }
        }

        /// <summary>
        /// Always removes index 0, because each removal shifts the rest down, and clears every
        /// surface's binding reference.
        /// </summary>
        public void DetachAllSurfaces() { for (int a = 0; a < RenderSurfaces.Count;) { RenderSurface rs = RenderSurfaces[a]; rs.dataBinding = null; RenderSurfaces.RemoveAt(a); } }

        public void ClearSelections() { SelectedDataset = null; SelectedDatasetIndex = -1; SelectedDatasetLayerGroup = null; }

        public DataSeries GetDataSeries() { return BoundDataSeries; }

        /// <summary>
        /// Called after the series gains or loses datasets, so the selection, looper, surfaces and
        /// window controls are resynchronized with the new size.
        /// </summary>
        public void DataSeriesSizeChanged()
        {
            // With no selection yet, the first dataset and its layer group 0 become the selection.
            if(SelectedDataset == null && BoundDataSeries.Datasets.Count > 0)
            {
                SelectDataset(0, BoundDataSeries.Datasets[0], BoundDataSeries.Datasets[0].GetLayerGroup(0));
            }
            else if (SelectedDataset != null)
            {
                // Datasets may have shifted position, so the stored index is re-read from the
                // selected dataset itself.
                SelectedDatasetIndex = SelectedDataset.Index;
            }

            // An empty series clears the selection. This runs after the branches above, so it wins
            // if the count is zero.
            if(BoundDataSeries.Datasets.Count == 0)
            {
                SelectDataset(-1, null, null);
            }

            DataLooper.Refresh();

            for (int a = 0; a < RenderSurfaces.Count; a++)
            {
                // A failure in one surface is swallowed so the remaining surfaces are still
                // notified.
                try { RenderSurfaces[a].DataBindingSizeChanged(); }
                catch { }
            }

            // Control updates go through the main window's dispatcher so they run on its UI
            // thread. Failures are ignored.
            try { Program.winMain.Dispatcher.Invoke(Program.winMain.UpdatePerusalControls); }
            catch { }
        }

        public void DatasetAdded(Dataset New)
        {
            DataSeriesSizeChanged();

            // Only the first dataset seeds the fixed slice, and only while it is still the
            // sentinel. Later additions keep the existing angle.
            if (BoundDataSeries.Datasets.Count == 1 && double.IsNegativeInfinity(SelectedFixedAngle)) { SelectedFixedAngle = New.GetAllLayerGroups()[0].GetSlice(); }
            RerenderAttached();
            DataLooper.Refresh();
        }

        public void DatasetReplaced(Dataset Old, Dataset New)
        {
            // The old and new datasets are matched by start time rather than reference. The
            // selection is moved only when it pointed at the replaced dataset.
            if (SelectedDataset != null && SelectedDataset.GetStartTime() == Old.GetStartTime())
            {
                // Reselects at the old position and the same layer group index inside the
                // replacement. The new dataset is therefore expected at Old.Index with at least
                // that many groups.
                SelectDataset(Old.Index, BoundDataSeries.Datasets[Old.Index], BoundDataSeries.Datasets[Old.Index].GetAllLayerGroups()[SelectedDatasetLayerGroup.Index]);
            }
            DataLooper.Refresh();
            RerenderAttached();
        }

        public void BeginSynchronization(DataBinding Target)
        {
            // Target first drops its own partners and any shared looper, so it joins from a clean
            // state.
            Target.EndSynchronization();

            AttachTo(Target);
            Target.AttachTo(this); //Attach each other

            // Target's own looper is stopped before being discarded, and from then on both
            // bindings refer to this binding's looper.
            if (Target.DataLooper.isLooping) Target.DataLooper.End();
            Target.DataLooper = DataLooper; //Attach looper to each other
            DataLooper.Bindings.Add(Target);
            DataLooper.Refresh();

            // SynchronizedBindings already holds Target from the AttachTo above, hence the skip.
            // Every other partner is linked to Target in both directions.
            for (int a = 0; a < SynchronizedBindings.Count; a++) //Atach each other's synchronized Processors
            {
                DataBinding db = SynchronizedBindings[a];
                if (db == Target) continue; //Dont attach self to self

                Target.AttachTo(db);
                db.AttachTo(Target);
            }
            DataLooper.Refresh(); //To construct the newly added renderer rows

            // Makes all partners jump to this binding's current time, if it has a selection.
            SendSynchronize();
        }

        public void EndSynchronization()
        {
            // Each partner removes this binding from its own list. The partners stay linked to
            // each other.
            for (int a = 0; a < SynchronizedBindings.Count; a++)
            {
                DataBinding synchronized = SynchronizedBindings[a];

                synchronized.DetachFrom(this); //Detach self from synchronized Binding
            }

            // When the looper is shared, this binding leaves it and gets a fresh one of its own. A
            // looper used only by this binding is kept.
            if (DataLooper.Bindings.Count > 1) //Detach model from original looper, and necessarily renew it
            {
                DataLooper.Bindings.Remove(this);
                DataLooper.Refresh();
                DataLooper = new Looper(this);
            }

            SynchronizedBindings.Clear(); //Clear this synchronized Binding
        }

        public void AttachTo(DataBinding toAttach)
        {
            SynchronizedBindings.Add(toAttach);
        }

        public void DetachFrom(DataBinding toDetach)
        {
            // Filters by Name, so every entry whose Name equals the detached binding's Name is
            // removed, not just that instance.
            SynchronizedBindings = SynchronizedBindings.Where(x => x.Name != toDetach.Name).ToList();
        }

        public bool isSynchronized(DataBinding Target) { return SynchronizedBindings.Select(x => x.Name).Contains(Target.Name); }

        public void SendSynchronize() //Send synchronized across all Bindings
        {
            // Sends the start time of the first layer in the current group to every partner.
            // Nothing is sent when no group is selected.
            for (int a = 0; a < SynchronizedBindings.Count; a++)
            {
                DataBinding target = SynchronizedBindings[a];
                DatasetLayerGroup cur = GetSelectedDatasetLayerGroup();

                if (cur != null)
                {
                    target.ReceiveSynchronize(cur.GetAllLayers()[0].GetStartTime());
                }
            }
        }

        public void ReceiveSynchronize(DateTime TargetTime)
        {
            // The receiver does not suppress synchronization, but SelectDataset only forwards it
            // when the receiver is DataManager's selected binding.
            SelectByTime(TargetTime);
        }

        public List<DataBinding> GetSynchronizedBindings()
        {
            // Returns a copy, so callers can iterate while the synchronization list is rebuilt.
            return SynchronizedBindings.ToList();
        }

        /// <summary>
        /// Central selection step. It stores the index, dataset and group, moves the cursor,
        /// assigns products to empty surfaces, notifies the tool, optionally synchronizes, and
        /// redraws when the group changed.
        /// </summary>
        private void SelectDataset(int Index, Dataset toSelect, DatasetLayerGroup toSelectDLG, bool SuppressSynchronize = false)
        {
            bool RenderAll = false;
            // Group changes are detected by reference. Reselecting the same group skips the full
            // rerender.
            if (toSelectDLG != SelectedDatasetLayerGroup) RenderAll = true;

            SelectedDatasetIndex = Index;
            SelectedDataset = toSelect;
            SelectedDatasetLayerGroup = toSelectDLG;

            if(toSelectDLG != null)
            {
                DataLooper.CursorTime = toSelectDLG.GetStartTime();

                List<string> products = toSelectDLG.GetAllProducts();
                for (int a = 0, b = 0; b < RenderSurfaces.Count && a < products.Count; b++) { if (RenderSurfaces[b].Product == "<none>") RenderSurfaces[b].SelectProduct(products[a++]); } //First load products in order
            }
            else
                DataLooper.CursorTime = DateTime.MinValue;

            if (Tool.SelectedTool != null) Tool.SelectedTool.OnChangeDataset(this, toSelect);

            if (DataManager.GetSelectedDataBinding() == this && !SuppressSynchronize) SendSynchronize(); //Synchronize as currently selected Binding

            if (RenderAll) RerenderAttached();
        }

        /// <summary>
        /// Same bookkeeping as SelectDataset, but it neither touches CursorTime nor assigns
        /// products, so a selection driven from the cursor time does not move the cursor.
        /// </summary>
        private void SelectDatasetLooper(int Index, Dataset toSelect, DatasetLayerGroup toSelectDLG, bool SuppressSynchronize = false)
        {
            bool RenderAll = false;
            if (toSelectDLG != SelectedDatasetLayerGroup) RenderAll = true;

            SelectedDatasetIndex = Index;
            SelectedDataset = toSelect;
            SelectedDatasetLayerGroup = toSelectDLG;

            if (Tool.SelectedTool != null) Tool.SelectedTool.OnChangeDataset(this, toSelect);
            if (DataManager.GetSelectedDataBinding() == this && !SuppressSynchronize) SendSynchronize(); //Synchronize as currently selected Binding

            if (RenderAll) RerenderAttached();
        }

        public void SelectByIndex(int Index)
        {
            // An index of -1 or past the end clears the selection.
            if (Index == -1 || Index >= GetDataSeries().Datasets.Count)
                SelectDataset(-1, null, null);
            else if(TopologyRestriction != DatasetLayerType.Unset && BoundDataSeries.Datasets[Index].GetAllLayerGroups()[0].GetAllLayers()[0].Type != TopologyRestriction) //Find closest instead
            {
                // When the first layer of the dataset's first group does not have the restricted
                // type, the nearest matching group in time around this dataset's start is searched
                // instead.
                SelectByTime(BoundDataSeries.Datasets[Index].GetStartTime());
                //Select closest layer that has the topology restriction
            }
            else //Layer is fine to select
            {
                Dataset selectOut = BoundDataSeries.Datasets[Index];
                DatasetLayerGroup DLGSelectOut = selectOut.GetAllLayerGroups()[0];
                SelectDataset(Index, selectOut, DLGSelectOut);

                // The looper and perusal controls are refreshed only in this direct branch.
                // SelectByTime performs its own refresh.
                try { Program.winMain.Dispatcher.Invoke(Program.winMain.UpdateLooperControls); Program.winMain.Dispatcher.Invoke(Program.winMain.UpdatePerusalControls); }
                catch { }
            }
        }

        /// <summary>
        /// Searches every allowed dataset, at the slice closest to the fixed angle, for the nearest
        /// group start before and at or after TargetTime. It selects whichever is closer if it lies
        /// within 600 seconds, and otherwise clears the selection.
        /// </summary>
        public void SelectByTime(DateTime TargetTime, bool SuppressSynchronize = false)
        {
            const double TIME_TOLERANCE = 600; //In seconds

            TimeSpan FutureClosestStart = TimeSpan.MaxValue;
            int FutureClosestStart_Index = -1;
            Dataset FutureClosestStart_Dataset = null;
            DatasetLayerGroup FutureClosestStart_DLG = null;

            TimeSpan PastClosestEnd = TimeSpan.MaxValue;
            int PastClosestEnd_Index = -1;
            Dataset PastClosestEnd_Dataset = null;
            DatasetLayerGroup PastClosestEnd_DLG = null;

            double TIME_TOLERANCE_PAST = TIME_TOLERANCE, TIME_TOLERANCE_FUTURE = TIME_TOLERANCE;			

            List<Dataset> InitialDatasets = BoundDataSeries.Datasets; //Apply classification Restriction
            // The restriction is tested on the first layer of each dataset's lowest layer group.
            if (TopologyRestriction != DatasetLayerType.Unset) InitialDatasets = BoundDataSeries.Datasets.Where(x => x.GetLowestLayer().GetAllLayers()[0].Type == TopologyRestriction).ToList();

            //Find the closest DL in each dataset
            for (int a = 0; a < InitialDatasets.Count; a++)
            {
                Dataset dataset = InitialDatasets[a];
                List<DatasetLayerGroup> cur = null;
                cur = dataset.GetAllLayerGroups();

                double SelectedAngle = SelectedFixedAngle;
                // Each dataset without a fixed angle uses its own first group's slice.
                if (double.IsNegativeInfinity(SelectedAngle)) SelectedAngle = cur[0].GetSlice(); //Infinity means 'current'

                int Slice = Statistics.GetClosestIndex(dataset.GetSlices(), SelectedAngle);
                // Only groups at the closest slice remain candidates, so time matching never
                // crosses to another elevation.
                cur = cur.Where(x => x.LayerIndex == Slice).ToList();

                foreach (DatasetLayerGroup dl in cur)
                {
                    TimeSpan timeDif_Start = dl.GetAllLayers()[0].GetStartTime() - TargetTime;
                    // A group starting exactly at TargetTime counts as a future match, because
                    // zero passes here but fails the strict test for past matches.
                    if(timeDif_Start.TotalSeconds >= 0 && timeDif_Start < FutureClosestStart)
                    {
                        FutureClosestStart = timeDif_Start;
                        FutureClosestStart_Dataset = dataset;
                        FutureClosestStart_DLG = dl;
                        FutureClosestStart_Index = a;
                    }
                }
                foreach (DatasetLayerGroup dl in cur)
                {
                    TimeSpan timeDif_End = TargetTime - dl.GetAllLayers()[0].GetStartTime();
                    if (timeDif_End.TotalSeconds > 0 && timeDif_End < PastClosestEnd)
                    {
                        PastClosestEnd = timeDif_End;
                        PastClosestEnd_Dataset = dataset;
                        PastClosestEnd_DLG = dl;
                        PastClosestEnd_Index = a;
                    }
                }
            }

            // For TargetTime 12:00:00 with candidate starts at 11:58:00 (past, 120 s) and 12:03:00
            // (future, 180 s), the past group wins. With 11:58:00 and 12:01:00 (60 s) the future
            // group wins instead. A candidate 700 s away in either direction is never chosen.
            if (PastClosestEnd_Index > -1 && PastClosestEnd.TotalSeconds < TIME_TOLERANCE_PAST && PastClosestEnd < FutureClosestStart)
            {
                SelectDataset(PastClosestEnd_Index, PastClosestEnd_Dataset, PastClosestEnd_DLG, SuppressSynchronize);
            }
            else if (FutureClosestStart_Index > -1 && FutureClosestStart.TotalSeconds < TIME_TOLERANCE_FUTURE && FutureClosestStart < PastClosestEnd)
            {
                SelectDataset(FutureClosestStart_Index, FutureClosestStart_Dataset, FutureClosestStart_DLG, SuppressSynchronize);
            }
            else
            {
                SelectDataset(-1, null, null, SuppressSynchronize);
            }

            // These calls are not wrapped in try/catch, unlike the other dispatcher calls.
            Program.winMain.Dispatcher.Invoke(Program.winMain.UpdateLooperControls);
            Program.winMain.Dispatcher.Invoke(Program.winMain.UpdatePerusalControls);
        }

        /// <summary>
        /// Time lookup used from the looper. It favours a group whose first layer ends just after
        /// TargetTime, and selects through SelectDatasetLooper with synchronization suppressed.
        /// </summary>
        public void SelectByTimeLooper(DateTime TargetTime, double ToleranceSeconds = 300)
        {
            double TIME_TOLERANCE = 600;

            //Find the closest DL in each dataset to the cursor time
            TimeSpan FutureClosestStart = TimeSpan.MaxValue;
            // Candidates start as the current selection, but their distances start at
            // TimeSpan.MaxValue, so they only win if a later scan replaces them.
            int FutureClosestStart_Index = SelectedDatasetIndex;
            Dataset FutureClosestStart_Dataset = SelectedDataset;
            DatasetLayerGroup FutureClosestStart_DLG = GetSelectedDatasetLayerGroup();

            TimeSpan PastClosestEnd = TimeSpan.MaxValue;
            int PastClosestEnd_Index = SelectedDatasetIndex;
            Dataset PastClosestEnd_Dataset = SelectedDataset;
            DatasetLayerGroup PastClosestEnd_DLG = GetSelectedDatasetLayerGroup();

            double TIME_TOLERANCE_PAST = TIME_TOLERANCE, TIME_TOLERANCE_FUTURE = TIME_TOLERANCE;		

            List<Dataset> InitialDatasets = BoundDataSeries.Datasets.ToList() as List<Dataset>; //Apply classification Restriction
            if (TopologyRestriction != DatasetLayerType.Unset) InitialDatasets = BoundDataSeries.Datasets.ToList().
                    Where(x => x.GetLowestLayer().GetAllLayers()[0].Type == TopologyRestriction).ToList();

            for (int a = 0; a < InitialDatasets.Count; a++)
            {
                Dataset dataset = InitialDatasets[a];
                List<DatasetLayerGroup> cur = null;
                cur = dataset.GetAllLayerGroups();

                double SelectedAngle = SelectedFixedAngle;
                if (double.IsNegativeInfinity(SelectedAngle)) SelectedAngle = cur[0].GetSlice(); //Infinity means 'current'

                int Slice = Statistics.GetClosestIndex(dataset.GetSlices(), SelectedAngle);
                cur = cur.Where(x => x.LayerIndex == Slice).ToList();

                foreach (DatasetLayerGroup dl in cur)
                {
                    // Unlike SelectByTime, the future distance is measured to the first layer's
                    // end time, so a scan still in progress at TargetTime counts as future.
                    TimeSpan timeDif_Start = dl.GetAllLayers()[0].GetEndTime() - TargetTime;
                    if (timeDif_Start.TotalSeconds >= 0 && timeDif_Start < FutureClosestStart)
                    {
                        FutureClosestStart = timeDif_Start;
                        FutureClosestStart_Dataset = dataset;
                        FutureClosestStart_DLG = dl;
                        FutureClosestStart_Index = a;
                    }
                }
                foreach (DatasetLayerGroup dl in cur)
                {
                    TimeSpan timeDif_End = TargetTime - dl.GetAllLayers()[0].GetStartTime();
                    if (timeDif_End.TotalSeconds > 0 && timeDif_End < PastClosestEnd)
                    {
                        PastClosestEnd = timeDif_End;
                        PastClosestEnd_Dataset = dataset;
                        PastClosestEnd_DLG = dl;
                        PastClosestEnd_Index = a;
                    }
                }
            }

            // Priority order: a group ending within 60 s and nearer than any past start, then the
            // nearest past start within 600 s, then a group ending within 600 s. For TargetTime
            // 12:00:00 and a group running 11:55:00 to 12:00:30, the end is 30 s away and the
            // start 300 s, so that group is chosen by the first branch.
            if (FutureClosestStart_Index > -1 && FutureClosestStart.TotalSeconds < 60 && FutureClosestStart < PastClosestEnd)
            {
                SelectDatasetLooper(FutureClosestStart_Index, FutureClosestStart_Dataset, FutureClosestStart_DLG, true);
            }
            else if (PastClosestEnd_Index > -1 && PastClosestEnd.TotalSeconds < TIME_TOLERANCE_PAST)
            {
                SelectDatasetLooper(PastClosestEnd_Index, PastClosestEnd_Dataset, PastClosestEnd_DLG, true);
            }
            else if (FutureClosestStart_Index > -1 && FutureClosestStart.TotalSeconds < TIME_TOLERANCE_FUTURE)
            {
                SelectDatasetLooper(FutureClosestStart_Index, FutureClosestStart_Dataset, FutureClosestStart_DLG, true);
            }
            else
            {
                // Nothing within tolerance clears the selection, again without synchronizing.
                SelectDatasetLooper(-1, null, null, true);
            }
        }

        /// <summary>
        /// Moves the selection one step within the current dataset or into a time-adjacent one,
        /// then updates the cursor, partners, controls and surfaces. With no selection, it selects
        /// the first dataset at the fixed slice instead.
        /// </summary>
        public virtual void ChangeSelection(DataBindingMove movement)
        {
            if(SelectedDataset == null)
            {
                DataSeries ds = GetDataSeries();
                if (ds.Datasets != null && ds.Datasets.Count > 0)
                {
                    SelectFirstByLevel();
                }
            }
            else
            {
                List<Dataset> InitialDatasets = BoundDataSeries.Datasets.ToList(); //Apply classification Restriction
                // Neighbours come from the restricted set of datasets.
                if (TopologyRestriction != DatasetLayerType.Unset) InitialDatasets = BoundDataSeries.Datasets.Where(x => x.GetLowestLayer().GetAllLayers()[0].Type == TopologyRestriction).ToList();

                //Then retreive surrounding datasets for iteration over adjacent datasets
                if (!InitialDatasets.Contains(SelectedDataset)) InitialDatasets.Add(SelectedDataset); //Fix the case where the current dataset neglects the restriction but doesnt change the SelectedDataset
                // Sorting by start time makes the list positions on either side of the current
                // dataset its previous and next neighbours in time.
                InitialDatasets = InitialDatasets.OrderBy(x => x.GetStartTime()).ToList();

                int index = InitialDatasets.IndexOf(SelectedDataset);

                int IndexMinus = index - 1;
                int IndexPlus = index + 1;
                // Either neighbour stays null at the ends of the list, which turns cross-dataset
                // moves there into no-ops.
                Dataset DatasetMinus = null; if (IndexMinus > -1) DatasetMinus = InitialDatasets[IndexMinus];
                Dataset DatasetPlus = null; if (IndexPlus < InitialDatasets.Count) DatasetPlus = InitialDatasets[IndexPlus];

                DatasetLayerGroup foundLayer = null;
                bool found = false;

                switch (movement)
                {
                    case (DataBindingMove.UpLevel):
                        found = SelectedDataset.HasLayerUp(SelectedDatasetLayerGroup, out foundLayer);
                        if (found)
                        {
                            // Level moves also set the fixed slice, so later time moves and
                            // searches stay at the newly chosen elevation.
                            SelectedFixedAngle = foundLayer.GetSlice();
                            SelectedDatasetLayerGroup = foundLayer;
                            SelectedFixedAngle = SelectedDatasetLayerGroup.GetSlice(); //In case of topology restriction
                        }
                        break;
                    case (DataBindingMove.DownLevel):
                        found = SelectedDataset.HasLayerDown(SelectedDatasetLayerGroup, out foundLayer);
                        if (found)
                        {
                            SelectedFixedAngle = foundLayer.GetSlice();
                            SelectedDatasetLayerGroup = foundLayer;
                            SelectedFixedAngle = SelectedDatasetLayerGroup.GetSlice(); //In case of topology restriction
                        }
                        break;
                    case (DataBindingMove.HighestLevel):
                        SelectedDatasetLayerGroup = SelectedDataset.GetHighestLayer();
                        SelectedFixedAngle = SelectedDatasetLayerGroup.GetSlice(); //In case of topology restriction
                        break;
                    case (DataBindingMove.LowestLevel):
                        SelectedDatasetLayerGroup = SelectedDataset.GetLowestLayer();
                        SelectedFixedAngle = SelectedDatasetLayerGroup.GetSlice(); //In case of topology restriction
                        break;
                    case (DataBindingMove.NextByTime):
                        found = SelectedDataset.HasLayerNextByTime(SelectedDatasetLayerGroup, out foundLayer);
                        // Within the current dataset, only the group reference changes here. The
                        // cursor, synchronization and rerender are handled after the switch.
                        if (found) { SelectedDatasetLayerGroup = foundLayer; break; }
                        if (DatasetPlus != null)
                        {
                            found = DatasetPlus.HasLayerNextByTime(null, out foundLayer);
                            // Crossing into a neighbour goes through SelectDataset with the
                            // neighbour's own Index, which also moves the cursor and fills
                            // surfaces.
                            if (found) { SelectDataset(DatasetPlus.Index, DatasetPlus, foundLayer); }
                        }
                        break;
                    case (DataBindingMove.PreviousByTime):
                        found = SelectedDataset.HasLayerPreviousByTime(SelectedDatasetLayerGroup, out foundLayer);
                        if (found) { SelectedDatasetLayerGroup = foundLayer; break; }
                        if (DatasetMinus != null)
                        {
                            // This step moves back into the previous scan through
                            // HasLayerPreviousByTime(null), as PeekNext does for the same move.
                            found = DatasetMinus.HasLayerPreviousByTime(null, out foundLayer);
                            if (found) { SelectDataset(DatasetMinus.Index, DatasetMinus, foundLayer); }
                        }
                        break;
                    case (DataBindingMove.NextByLevel):
                        // The first level step fixes the slice to the current group's, so stepping
                        // keeps that elevation from then on.
                        if (double.IsNegativeInfinity(SelectedFixedAngle)) SelectedFixedAngle = SelectedDatasetLayerGroup.GetSlice(); //Infinity means 'current'
                        found = SelectedDataset.HasLayerNextByLevel(SelectedDatasetLayerGroup, SelectedFixedAngle, out foundLayer);
                        if (found) { SelectedDatasetLayerGroup = foundLayer; break; }
                        if (DatasetPlus != null)
                        {
                            // Passing null asks the neighbour for its first matching group at the
                            // fixed slice.
                            found = DatasetPlus.HasLayerNextByLevel(null, SelectedFixedAngle, out foundLayer);
                            if (found) { SelectDataset(DatasetPlus.Index, DatasetPlus, foundLayer); }
                        }
                        break;
                    case (DataBindingMove.PreviousByLevel):
                        if (double.IsNegativeInfinity(SelectedFixedAngle)) SelectedFixedAngle = SelectedDatasetLayerGroup.GetSlice(); //Infinity means 'current'
                        found = SelectedDataset.HasLayerPreviousByLevel(SelectedDatasetLayerGroup, SelectedFixedAngle, out foundLayer);
                        if (found) { SelectedDatasetLayerGroup = foundLayer; break; }
                        if (DatasetMinus != null)
                        {
                            found = DatasetMinus.HasLayerPreviousByLevel(null, SelectedFixedAngle, out foundLayer);
                            if (found) { SelectDataset(DatasetMinus.Index, DatasetMinus, foundLayer); }
                        }
                        break;
                }

                // Skipped when a move leaves no group. RerenderAttached below still runs in every
                // case.
                if(SelectedDatasetLayerGroup != null)
                {
                    DataLooper.CursorTime = SelectedDatasetLayerGroup.GetStartTime();

                    if (DataManager.GetSelectedDataBinding() == this) SendSynchronize(); //Synchronize as currently selected Binding
                    Program.winMain.Dispatcher.Invoke(Program.winMain.UpdateLooperControls);
                    Program.winMain.Dispatcher.Invoke(Program.winMain.UpdatePerusalControls);
                }

                RerenderAttached();
            }
        }

        /// <summary>
        /// Reports the group that ChangeSelection would move to, without selecting it, and returns
        /// null when nothing is selected or no step exists. The level cases may still set the fixed
        /// slice.
        /// </summary>
        public DatasetLayerGroup PeekNext(DataBindingMove movement)
        {
            if (SelectedDataset == null) return null; //There is no selection in this Binding model
            else
            {
                DatasetLayerGroup foundLayer = null;
                bool found = false;
                switch (movement)
                {
                    case (DataBindingMove.UpLevel):
                        found = SelectedDataset.HasLayerUp(SelectedDatasetLayerGroup, out foundLayer);
                        if (found) return foundLayer; else return null;
                    case (DataBindingMove.DownLevel):
                        found = SelectedDataset.HasLayerDown(SelectedDatasetLayerGroup, out foundLayer);
                        if (found) return foundLayer; else return null;
                    case (DataBindingMove.HighestLevel):
                        return SelectedDataset.GetHighestLayer();
                    case (DataBindingMove.LowestLevel):
                        return SelectedDataset.GetLowestLayer();
                    case (DataBindingMove.NextByTime):
                        found = SelectedDataset.HasLayerNextByTime(SelectedDatasetLayerGroup, out foundLayer);
                        if (found)
                        {
                            return foundLayer;
                        }
                        else
                        {
                            // Neighbours here are adjacent positions in the unfiltered, unsorted
                            // series, by index.
                            int DatasetPlus = SelectedDatasetIndex + 1;
                            if (DatasetPlus < BoundDataSeries.Datasets.Count)
                            {
                                Dataset DatasetPlusObj = BoundDataSeries.Datasets[DatasetPlus];
                                found = DatasetPlusObj.HasLayerNextByTime(null, out foundLayer);
                                if (found) return foundLayer; else return null;
                            }
                        }
                        // When no next dataset exists, the break leads to returning foundLayer,
                        // which holds whatever the failed lookup above left in it.
                        break;
                    case (DataBindingMove.PreviousByTime):
                        found = SelectedDataset.HasLayerPreviousByTime(SelectedDatasetLayerGroup, out foundLayer);
                        if (found)
                        {
                            return foundLayer;
                        }
                        else
                        {
                            int DatasetMinus = SelectedDatasetIndex - 1;
                            if (DatasetMinus >= 0)
                            {
                                Dataset DatasetMinusObj = BoundDataSeries.Datasets[DatasetMinus];
                                found = DatasetMinusObj.HasLayerPreviousByTime(null, out foundLayer);
                                if (found) return foundLayer; else return null;
                            }
                        }
                        break;
                    case (DataBindingMove.NextByLevel):
                        if (double.IsNegativeInfinity(SelectedFixedAngle)) SelectedFixedAngle = SelectedDatasetLayerGroup.GetSlice(); //Infinity means 'current'
                        found = SelectedDataset.HasLayerNextByLevel(SelectedDatasetLayerGroup, SelectedFixedAngle, out foundLayer);
                        if (found)
                        {
                            return foundLayer;
                        }
                        else
                        {
                            int DatasetPlus = SelectedDatasetIndex + 1;
                            if (DatasetPlus < BoundDataSeries.Datasets.Count)
                            {
                                Dataset DatasetPlusObj = BoundDataSeries.Datasets[DatasetPlus];
                                found = DatasetPlusObj.HasLayerNextByLevel(null, SelectedFixedAngle, out foundLayer);
                                if (found) return foundLayer; else return null;
                            }
                        }
                        break;
                    case (DataBindingMove.PreviousByLevel):
                        if (double.IsNegativeInfinity(SelectedFixedAngle)) SelectedFixedAngle = SelectedDatasetLayerGroup.GetSlice(); //Infinity means 'current'
                        found = SelectedDataset.HasLayerPreviousByLevel(SelectedDatasetLayerGroup, SelectedFixedAngle, out foundLayer);
                        if (found)
                        {
                            return foundLayer;
                        }
                        else
                        {
                            int DatasetMinus = SelectedDatasetIndex - 1;
                            if (DatasetMinus >= 0)
                            {
                                Dataset DatasetMinusObj = BoundDataSeries.Datasets[DatasetMinus];
                                found = DatasetMinusObj.HasLayerPreviousByLevel(null, SelectedFixedAngle, out foundLayer);
                                if (found) return foundLayer; else return null;
                            }
                        }
                        break;
                }
                return foundLayer;
            }
        }

        /// <summary>
        /// Selects the first dataset at the slice closest to the fixed angle, and its first group
        /// at that slice.
        /// </summary>
        public void SelectFirstByLevel()
        {
            DataSeries ds = GetDataSeries();
            if (ds.Datasets.Count > 0)
            {
                Dataset first = ds.Datasets.First();
                List<double> levels = first.GetSlices();
                int levelIndex = Statistics.GetClosestIndex(levels, SelectedFixedAngle);
                // A -1 result from GetClosestIndex falls back to the first slice.
                if (levelIndex == -1) levelIndex = 0;
                DatasetLayerGroup closestLayer = first.GetSliceLayerGroups(levelIndex)[0];
                SelectDataset(0, first, closestLayer);
                RerenderAttached();
            }
        }

        /// <summary>
        /// Mirror of SelectFirstByLevel that takes the last dataset and the last group at the
        /// chosen slice.
        /// </summary>
        public void SelectLastByLevel()
        {
            DataSeries ds = GetDataSeries();
            if (ds.Datasets.Count > 0)
            {
                Dataset last = ds.Datasets.Last();
                List<double> levels = last.GetSlices();
                int levelIndex = Statistics.GetClosestIndex(levels, SelectedFixedAngle);
                if (levelIndex == -1) levelIndex = 0;
                DatasetLayerGroup closestLayer = last.GetSliceLayerGroups(levelIndex).Last();
                SelectDataset(ds.Datasets.Count - 1, last, closestLayer);
                // Rerenders through the global Renderer rather than only the attached surfaces.
                Renderer.RerenderAll();
            }
        }

        /// <summary>
        /// Lists dataset names in series order for the perusal controls.
        /// </summary>
        public virtual List<string> GetPerusalItems()
        {
            List<string> ret = new List<string>();
            try
            {
                if (BoundDataSeries.Datasets == null) return ret;
                for (int a = 0; a < BoundDataSeries.Datasets.Count; a++)
                {
                    Dataset dataset = BoundDataSeries.Datasets[a];
                    ret.Add(dataset.Name);
                }
            }
            catch
            {

            }
            return ret;
        }
    }
}
