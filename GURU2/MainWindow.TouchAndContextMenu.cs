/*
 * Turns touch input on the render surfaces into panning and pinch zooming, and rebuilds the
 * surface context menu from the state of the clicked surface. TouchDown and TouchUp keep a finger
 * count that is shared under TouchMutex. TouchMove and ManipulationDelta share
 * LastTouchPositionAverage and LastTouchDistance, where -1 means there is no earlier sample.
 * UpdateContextMenu clears and refills each submenu in turn, and it tags every item with the
 * objects its click handler needs. OpenStreetMapLookup_Click stores the chosen sampling panel and
 * persists that choice.
 */
using GURU.Core;
using GURU2.Data;
using GURU2.DirectX;
using GURU2.GIS;
using GURU2.Operations;
using GURU2.Rendering;
using GURU2.Rendering.Viewports;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    /// 
    public partial class MainWindow : Window, GURUApplication
    {

    #region Events

        #region Mouse and Touch

        /// <summary>
        /// Handles pinch and two-finger pan. Events that arrive within 15 ms of the last processed
        /// one are dropped. With one finger it only records the position and resets the pinch
        /// distance. With two fingers it pans by the shift of the finger average, and from the
        /// second two-finger event on it also zooms by the change in finger spread. Any other
        /// finger count only refreshes the throttle timestamp.
        /// </summary>
        private void RenderSurface_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            // The timestamp is only set at the end of a processed event, so the 15 ms window
            // counts from the last event that was handled, not from the last one that was dropped.
            if ((DateTime.Now - lastmanipulationdelta).TotalMilliseconds < 15) return;
            
            // The sender must be a D3DControl. Any other type makes the `as` cast yield null, and
            // the property access then throws.
            RenderSurface rs = (sender as D3DControl).HostSurface;
            
            int count = e.Manipulators.Count();
            
            if (count == 1)
            {
                // Clearing the distance means a later two-finger event first records a fresh
                // spread instead of zooming against a stale one.
                LastTouchDistance = -1;
                
                // This single finger's position becomes the pan origin for the next event.
                LastTouchPositionAverage = e.Manipulators.Select(x => x.GetPosition(rs.control)).ToList()[0];
            }
            
            if (count == 2)
            {
                // Two-point manipulation; translate and zoom.

                List<Point> locations = e.Manipulators.Select(x => x.GetPosition(rs.control)).ToList();

                // This is the vector from the first finger to the second. It is used for both the
                // spread and the zoom anchor.
                double deltax = locations[1].X - locations[0].X;
                double deltay = locations[1].Y - locations[0].Y;
                // Despite its name, this is the plain Euclidean distance between the two fingers,
                // because the root is taken.
                double sqr_dist = Math.Sqrt(deltax * deltax + deltay * deltay);
                
                // Adding half the delta to the first point gives the midpoint between the fingers.
                // The zoom is anchored there.
                double leftx = locations[0].X + deltax / 2;
                double lefty = locations[0].Y + deltay / 2;
                
                // For exactly two points this equals the midpoint. It serves as the pan reference,
                // while the zoom uses the separately computed anchor.
                Point new_average = new Point(locations.Select(x => x.X).Average(),
                                              locations.Select(x => x.Y).Average());
                
                // An X of -1 marks that no earlier position exists, so the first event never pans.
                // The active tool can also veto the drag.
                if (LastTouchPositionAverage.X != -1 && Tools.Tool.AllowDrag())
                {

                    rs.viewport.Move(rs.GetSelectedDatasetType(),
                                     rs.GetClientSize(),
                                     LastTouchPositionAverage,
                                     new_average);
                }

                // The first two-finger event only stores the spread. Zooming needs an earlier
                // distance to compare against.
                if (LastTouchDistance != -1)
                {
                    Point pos = new Point(leftx, lefty);
                    double wheeldelta = 0;
                    
                    // The result is positive when the fingers close and negative when they spread.
                    // For a spread going from 100 to 80, the delta is 1 - 80/100 = 0.2. For a
                    // spread going from 100 to 200, it is -(1 - 100/200) = -0.5.
                    if (sqr_dist < LastTouchDistance)
                    {
                        wheeldelta = 1 - (sqr_dist / LastTouchDistance) ;
                    }
                    else
                    {
                        wheeldelta = (1 - (LastTouchDistance / sqr_dist)) * -1;
                    }

                    // This clamps the magnitude to 0.5. For a spread going from 100 to 400, the
                    // raw delta is -0.75. It is multiplied by 1 / (0.75 / 0.5), which gives -0.5.
                    // The sign is kept.
                    if (Math.Abs(wheeldelta) > (1.0 / 2.0))
                    {
                        wheeldelta *= (1 / (Math.Abs(wheeldelta) / (1.0 / 2.0)));
                    }

                    // The zoom is gated on the tool's wheel permission, so touch zoom follows the
                    // same rule as the mouse wheel.
                    if(Tools.Tool.AllowMouseWheel())
                        rs.viewport.Zoom(rs.GetSelectedDatasetType(),
                                     rs.GetClientSize(),
                                     pos,
                                     wheeldelta);

                    // Attached views are rerendered even when the tool blocked the zoom, for
                    // example to show a pan that happened above.
                    rs.viewport.RerenderAttached();
                }

                // The current spread and average become the reference for the next event.
                LastTouchDistance = sqr_dist;
                LastTouchPositionAverage = new_average;
            }

            lastmanipulationdelta = DateTime.Now;
        }

        /// <summary>
        /// Pans with one finger by moving the viewport from the last recorded position to this
        /// touch point. The position is recorded on every move, whatever the finger count, so later
        /// pans start from where the finger is now.
        /// </summary>
        private void RenderSurface_TouchMove(object sender, TouchEventArgs e)
        {
            RenderSurface rs = (sender as D3DControl).HostSurface;

            int curr = 0;
            // The count is read under the lock only for the log line below.
            lock (TouchMutex)
            {
                curr = TouchPointsCount;
            }
            
            TouchPoint tp = e.GetTouchPoint(rs.control);
            Point pos = tp.Position;
            
            // A pan happens only while exactly one finger is down. Multi-finger motion is left to
            // the manipulation handler.
            if (LastTouchPositionAverage.X != -1 && Tools.Tool.AllowDrag() && TouchPointsCount == 1)
            {
                rs.viewport.Move(rs.GetSelectedDatasetType(),
                                     rs.GetClientSize(),
                                     LastTouchPositionAverage,
                                     pos);
            }

            LastTouchPositionAverage = pos;

            Program.Print(System.Drawing.Color.Goldenrod, "Touch", rs.ID + ": " + curr + " MOVE");
        }

        /// <summary>
        /// Decrements the shared finger count. When the count reaches zero, it releases touch
        /// capture for this device. When one finger is left, it clears the pinch distance so that
        /// adding a second finger again starts a fresh pinch.
        /// </summary>
        private void RenderSurface_TouchUp(object sender, TouchEventArgs e)
        {
            RenderSurface rs = (sender as D3DControl).HostSurface;

            int curr = 0;
            lock (TouchMutex)
            {
                TouchPointsCount--;
                curr = TouchPointsCount;
            }

            if (TouchPointsCount == 0)
                rs.control.ReleaseTouchCapture(e.TouchDevice);
            else
                if (TouchPointsCount == 1)
                LastTouchDistance = -1;

            Program.Print(System.Drawing.Color.Goldenrod, "Touch", rs.ID + ": " + curr + " UP");
        }

        /// <summary>
        /// Increments the shared finger count and logs it. The count later decides between
        /// single-finger pan and pinch handling.
        /// </summary>
        private void RenderSurface_TouchDown(object sender, TouchEventArgs e)
        {
            RenderSurface rs = (sender as D3DControl).HostSurface;
            
            int curr = 0;
            lock (TouchMutex)
            {
                TouchPointsCount++;
                curr = TouchPointsCount;
            }

            Program.Print(System.Drawing.Color.Goldenrod, "Touch", rs.ID + ": " + curr + " DOWN");
        }

        /// <summary>
        /// Makes the clicked surface's data binding the globally selected binding. It uses
        /// ClickedSurface rather than the sender, so ClickedSurface must already refer to the
        /// surface that was hit.
        /// </summary>
        private void RenderSurface_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.ClickedSurface.dataBinding != null)
                GURU2.Data.DataManager.SetSelectedDataBinding(this.ClickedSurface.dataBinding);
        }
        #endregion

        #region Context Menu

        /// <summary>
        /// Hides the panel that accompanies the context menu whenever the menu closes.
        /// </summary>
        private void RenderSurface_ContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            this.PanelContextMenu.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows that panel while the context menu is open.
        /// </summary>
        private void RenderSurface_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            this.PanelContextMenu.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Rebuilds every context submenu for ClickedSurface: frame options, binding options,
        /// viewport, binding choice, synchronization, product, filter, palette and tools. Each
        /// submenu is cleared first, so repeated calls do not pile up items. Only the first
        /// sections check ClickedSurface for null, and the later ones dereference it directly, so
        /// callers need it set. Submenus with nothing to offer are disabled instead of hidden.
        /// </summary>
        private void UpdateContextMenu()
        {
            this.FrameOptions.Items.Clear();

            if (ClickedSurface != null)
            {
                MenuItem optItem = new MenuItem();
                optItem.Header = "Smoothe";
                optItem.Click += Smoothing_Click;
                // The checkmark mirrors the surface's current smoothing flag.
                if (ClickedSurface.Smoothe) optItem.IsChecked = true; else optItem.IsChecked = false;
                FrameOptions.Items.Add(optItem);

                optItem = new MenuItem();
                optItem.Header = "Dock Chat";
                optItem.Click += DockChat_Click;
                FrameOptions.Items.Add(optItem);

                optItem = new MenuItem();
                optItem.Header = "OpenStreetMap Lookup";
                optItem.Click += OpenStreetMapLookup_Click;
                // The entry is checked when this surface's position in RenderSurfaces is the panel
                // that OpenStreetMap samples from.
                if (RenderSurfaces.IndexOf(ClickedSurface) == OpenStreetMap.SamplingPanel) optItem.IsChecked = true;
                FrameOptions.Items.Add(optItem);
            }

            // This stays empty, and is therefore disabled, only when no surface was clicked.
            if (FrameOptions.Items.Count == 0)
            {
                FrameOptions.IsEnabled = false;
            }
            else
            {
                FrameOptions.IsEnabled = true;
            }



            DataBindingOptions.Items.Clear();

            // The binding options appear only for a clicked surface that has a binding.
            if (ClickedSurface != null && ClickedSurface.dataBinding != null)
            {
                MenuItem optItem = new MenuItem();
                optItem.Header = "Select Binding";
                optItem.Click += SelectDataBinding_Click;
                // The handler receives the binding through Tag instead of reading ClickedSurface
                // again later.
                optItem.Tag = ClickedSurface.dataBinding;
                DataBinding db = DataManager.GetSelectedDataBinding();
                if (db != null)
                {
                    // Bindings are matched by Name, not by reference. With no globally selected
                    // binding, the item keeps its default unchecked state.
                    if (ClickedSurface.dataBinding.Name.Equals(db.Name)) optItem.IsChecked = true; else optItem.IsChecked = false;
                }
                this.DataBindingOptions.Items.Add(optItem);

                optItem = new MenuItem();
                optItem.Header = "Synchronize Low";
                optItem.Click += SynchronizeLow_Click;
                if (ClickedSurface.dataBinding.SynchronizeLow) optItem.IsChecked = true; else optItem.IsChecked = false;
                this.DataBindingOptions.Items.Add(optItem);

                optItem = new MenuItem();
                optItem.Header = "Restrict Topology";
                // Adds one sub-item per layer type in the binding's series. Each is tagged with a
                // pair of (binding, type). The entry is disabled when the series reports no types.
                List<DatasetLayerType> dlt = ClickedSurface.dataBinding.GetDataSeries().GetDatasetLayerTypes();
                if (dlt.Count > 0)
                {
                    foreach (DatasetLayerType type in dlt)
                    {
                        MenuItem sub = new MenuItem();
                        sub.Header = type.ToString();
                        sub.Tag = new object[] { ClickedSurface.dataBinding, type };
                        sub.Click += Topology_Click;
                        if (type == ClickedSurface.dataBinding.TopologyRestriction) sub.IsChecked = true;
                        optItem.Items.Add(sub);
                    }
                    optItem.IsEnabled = true;
                }
                else
                {
                    optItem.IsEnabled = false;
                }
                this.DataBindingOptions.Items.Add(optItem);
                
                this.DataBindingOptions.IsEnabled = true;
            }
            else
            {
                this.DataBindingOptions.IsEnabled = false;
            }




            ViewportContextMenu.Items.Clear();

            // Adds one entry per viewport set, and the entry whose ID matches the surface's
            // current viewport is checked. Every entry is tagged with the surface, so the handler
            // knows which surface to rebind.
            foreach(ViewportSet vset in ViewportSet.AllSets)
            {
                MenuItem substeer = new MenuItem();
                substeer.Header = vset.ID.ToString();
                substeer.Tag = ClickedSurface;
                substeer.Click += ViewportSelect_Click;
                if (ClickedSurface.viewport.ID == vset.ID) substeer.IsChecked = true;
                this.ViewportContextMenu.Items.Add(substeer);
            }

            // This entry shares ViewportSelect_Click with the set entries and carries the same
            // surface in Tag.
            MenuItem subtemp = new MenuItem();
            subtemp.Header = "Clone current...";
            subtemp.Tag = this.ClickedSurface;
            subtemp.Click += ViewportSelect_Click;
            this.ViewportContextMenu.Items.Add(subtemp);




            // Names are refreshed before any menu text or name comparison below relies on them.
            DataManager.UpdateBindingNames();

            DataBindingContextMenu.Items.Clear();

            List<DataSeries> series = DataManager.GetAllSeries();
            
            foreach (DataSeries ds in series)
            {
                bool multi = ds.Bindings.Count > 1;
                for (int j = 0; j < ds.Bindings.Count; j++)
                {
                    DataBinding binding = ds.Bindings[j];
                    MenuItem item = new MenuItem();
                    item.Header = binding.Name;
                    item.Tag = binding;
                    item.Click += DataBindingSelect_Click;
                    // The binding counts as active only when names match and the surface has no
                    // mosaic assigned, so a surface that shows a mosaic checks no plain binding.
                    if (this.ClickedSurface != null && this.ClickedSurface.dataBinding != null && this.ClickedSurface.dataBinding.Name.Equals(binding.Name) && this.ClickedSurface.Mosaic == null) item.IsChecked = true; else item.IsChecked = false;
                    DataBindingContextMenu.Items.Add(item);
                }
            }
            
            // Mosaics follow a separator and are labelled by their list index, for example "Mosaic
            // 0" and "Mosaic 1".
            if (DataManager.Mosaics.Count > 0)
            {
                DataBindingContextMenu.Items.Add(new Separator());
                for (int i = 0; i < DataManager.Mosaics.Count; i++)
                {
                    MosaicBinding binding = DataManager.Mosaics[i];
                    MenuItem item = new MenuItem();
                    item.Header = "Mosaic " + i;
                    item.Tag = binding;
                    item.Click += MosaicBindingAssign_Click;
                    // The cast to Object forces a reference comparison, so only the exact mosaic
                    // instance on this surface is checked.
                    if (this.ClickedSurface.RenderMode == RenderMode.RadarMosaic && (Object)this.ClickedSurface.Mosaic == (Object)binding) item.IsChecked = true; else item.IsChecked = false;
                    DataBindingContextMenu.Items.Add(item);
                }
            }
            
            // Enablement depends only on the series count, so mosaics alone do not enable this
            // submenu.
            if (series.Count == 0) DataBindingContextMenu.IsEnabled = false; else DataBindingContextMenu.IsEnabled = true;





            // Offers every other binding as a synchronization partner, checked when it is already
            // synchronized with the clicked surface's binding.
            SynchronizationContextMenu.Items.Clear();
            
            List<DataBinding> bindings = DataManager.GetBindings();
            
            if(ClickedSurface.dataBinding != null)
            {
                this.SynchronizationContextMenu.IsEnabled = true;

                // The surface's own binding is excluded by Name. If no other binding remains, the
                // submenu is disabled.
                bindings = bindings.Where(x => x.Name != ClickedSurface.dataBinding.Name).ToList();
            
                if (bindings.Count > 0)
                {
                    foreach (DataBinding binding in bindings)
                    {
                        MenuItem item = new MenuItem();
                        item.Header = binding.Name;
                        item.Tag = binding;
                        item.Click += SynchronizeBinding_Click;
                        if (ClickedSurface.dataBinding.isSynchronized(binding)) item.IsChecked = true;
                        SynchronizationContextMenu.Items.Add(item);
                    }
                }
                else
                {
                    SynchronizationContextMenu.IsEnabled = false;
                }
            }
            else
            {
                SynchronizationContextMenu.IsEnabled = false;
            }






            // Builds the product list. In single-layer mode, products come from the selected layer
            // group. In mosaic mode, each mosaic member gets its own nested list. In any other
            // case the submenu is disabled.
            ProductContextMenu.Items.Clear();
            
            if (ClickedSurface.dataBinding != null && ClickedSurface.dataBinding.GetSelectedDataset() != null && ClickedSurface.RenderMode == RenderMode.SingleLayer)
            {   
                this.ProductContextMenu.IsEnabled = true;
                
                Dataset dataset = ClickedSurface.dataBinding.GetSelectedDataset();

                DatasetLayerGroup group = ClickedSurface.dataBinding.GetSelectedDatasetLayerGroup();

                List<List<string>> Products = group.GetProducts();

                List<List<string>> RGBProducts = group.GetRGBProducts();

                List<List<string>> NonData = group.GetNonDataProducts();
                
                // Each RGB list is merged into the product group at the same index, so Products
                // needs at least as many groups as RGBProducts. For example, [[A,B],[C]] with RGB
                // [[X]] and non-data [[N]] becomes [[A,B,X],[C],[N]].
                for (int i = 0; i < RGBProducts.Count; i++)
                    Products[i] = Products[i].Concat(RGBProducts[i]).ToList();
                
                NonData.ForEach(x => Products.Add(x));

                // For radar volumes, each analysis sweep adds one more group that holds its
                // products followed by its multi-channel products.
                RadarVolume volume = dataset as RadarVolume;
                if (volume != null)
                {
                    // Add Analysis Sweeps
                    for (int i = 0; i < volume.AnalysisSweeps.Count; i++)
                    {
                        Products.Add(volume.AnalysisSweeps[i].Products.Concat(volume.AnalysisSweeps[i].MultiChannelProducts).ToList());
                    }
                }
                
                for (int i = 0; i < Products.Count; i++)
                {
                    List<string> proD = Products[i];

                    foreach (string prod in proD)
                    {
                        MenuItem item = new MenuItem();
                        // WPF treats a single underscore in a MenuItem header as an access-key
                        // marker, so underscores are doubled to show them literally. Tag keeps the
                        // raw product name for the handler.
                        item.Header = prod.Replace("_", "__");
                        item.Tag = prod;
                        item.Click += ProductSelect_Click;
                        // The menu stays open after a click, so several products can be tried in a
                        // row.
                        item.StaysOpenOnClick = true;
                        if (prod == ClickedSurface.Product) item.IsChecked = true;
                        this.ProductContextMenu.Items.Add(item);
                    }

                    // Separators go between groups only, never after the last one. The example
                    // above shows as A B X | C | N.
                    if (i < Products.Count - 1) ProductContextMenu.Items.Add(new Separator());
                }
            }
            else if (ClickedSurface.Mosaic != null && ClickedSurface.RenderMode == RenderMode.RadarMosaic)
            {
                ProductContextMenu.IsEnabled = true;
                
                for (int m = 0; m < ClickedSurface.Mosaic.Members.Count; m++)
                {
                    // Each member's products come from its first binding's selected layer group.
                    // Members without a group are skipped, with no header.
                    DatasetLayerGroup group = ClickedSurface.Mosaic.Members[m].Bindings[0].GetSelectedDatasetLayerGroup();

                    if (group == null) continue;

                    List<List<string>> products = group.GetProducts();

                    List<List<string>> RGBProducts = group.GetRGBProducts();

                    List<List<string>> NonData = group.GetNonDataProducts();

                    for (int i = 0; i < RGBProducts.Count; i++)
                        products[i] = products[i].Concat(RGBProducts[i]).ToList();

                    NonData.ForEach(x => products.Add(x));

                    MenuItem mheader = new MenuItem();
                    mheader.Header = ClickedSurface.Mosaic.MemberNames[m];
                    this.ProductContextMenu.Items.Add(mheader);

                    for (int i = 0; i < products.Count; i++)
                    {
                        List<string> proD = products[i];
                        
                        foreach (string prod in proD)
                        {
                            MenuItem item = new MenuItem();
                            item.Header = prod.Replace("_", "__");
                            // The handler receives the mosaic, the member name, the product and
                            // the member's header item, so it can update that member's selection.
                            item.Tag = new object[] { ClickedSurface.Mosaic, ClickedSurface.Mosaic.MemberNames[m], prod, mheader };
                            item.Click += MosaicProductSelect_Click;
                            item.StaysOpenOnClick = true;
                            // A product is checked when it is the one recorded for this member in
                            // the mosaic's selected-product map.
                            if (prod == ClickedSurface.Mosaic.SelectedProducts[ClickedSurface.Mosaic.MemberNames[m]]) item.IsChecked = true;
                            mheader.Items.Add(item);
                        }

                        if (i < products.Count - 1) mheader.Items.Add(new Separator());
                    }
                }
            }
            else
            {
                this.ProductContextMenu.IsEnabled = false;
            }

           


            // Builds the filter editor from the "FilterDefinition" template. The product combo
            // starts with "[none]", so product positions shift by one. The slider position is
            // derived from the binding's filter value.
            FilterContextMenu.Items.Clear();
            
            if (ClickedSurface.dataBinding != null && ClickedSurface.dataBinding.GetSelectedDataset() != null)
            {
                FilterContextMenu.IsEnabled = true;

                MenuItem filterButton = new MenuItem();
                ControlTemplate template = (ControlTemplate)this.FindResource("FilterDefinition");
                filterButton.Template = template;
                // The template must be applied before FindName can locate its named parts below.
                filterButton.ApplyTemplate();
                filterButton.StaysOpenOnClick = true;

                FilterContextMenu.Items.Add(filterButton);

                Rectangle backingRect = (Rectangle)(filterButton.Template.FindName("BackgroundRectangle", filterButton));
                backingRect.Fill = SystemColors.MenuBrush;

                ComboBox opsPicker = (ComboBox)filterButton.Template.FindName("ProductsComboBox", filterButton);

                List<string> products = ClickedSurface.dataBinding.GetSelectedDatasetLayerGroup().GetAllProducts();

                // Index 0 is "[none]", so a match is offset by one. With products [Z, V] and
                // FilterProduct V, the index is 2. A filter product that is not in the list
                // selects "[none]".
                int index = 0;
                if (products.Contains(ClickedSurface.dataBinding.FilterProduct)) 
                    index = products.IndexOf(ClickedSurface.dataBinding.FilterProduct) + 1;

                opsPicker.Items.Add("[none]");
                for (int i = 0; i < products.Count; i++) opsPicker.Items.Add(products[i]);

                opsPicker.SelectedIndex = index;
                // The combo carries the slider in Tag, and the slider below carries the value
                // label, so each handler can reach its sibling control.
                opsPicker.Tag = filterButton.Template.FindName("FilterSlider", filterButton);
                opsPicker.SelectionChanged += FilterProduct_SelectionChanged;

                opsPicker = (ComboBox)filterButton.Template.FindName("OperationComboBox", filterButton);
                // The stored operation number is used directly as the combo index.
                opsPicker.SelectedIndex = ClickedSurface.dataBinding.FilterOperation;
                opsPicker.SelectionChanged += ComparisonSelector_SelectionChanged;
                
                Slider slider = (Slider)filterButton.Template.FindName("FilterSlider", filterButton);
                slider.ValueChanged += FilterSlider_ValueChanged;
                slider.Tag = filterButton.Template.FindName("ValueLabel", filterButton);

                String fProd = ClickedSurface.dataBinding.FilterProduct;
                DatasetLayer layer = ClickedSurface.GetSelectedDatasetLayer(fProd);

                float normalized = (float)((slider.Value - slider.Minimum) / (slider.Maximum - slider.Minimum));

                if (layer != null && fProd != "[none]")
                {
                    float min = layer.Minima[fProd];
                    float max = layer.Maxima[fProd];
                    // Equal extremes get a tiny spread so that the division below is never by
                    // zero.
                    if(min == max) max += 0.000001f;

                    float value = ClickedSurface.dataBinding.FilterValue;

                    // A negative-infinity filter value is shown at the product minimum.
                    if (float.IsNegativeInfinity(value))
                        value = min;

                    // The value is mapped linearly from [min, max] onto the slider span. For min
                    // 0, max 50, value 25 and a slider from 0 to 100, the result is 50.
                    double val = ((value - min) / (max - min)) * (slider.Maximum - slider.Minimum);

                    // Results that are not usable, such as NaN or negative infinity, fall back to
                    // the slider minimum.
                    if (double.IsNegativeInfinity(val) || double.IsNaN(val))
                        val = slider.Minimum;

                    slider.Value = val;
                }
                else
                {
                    slider.Value = slider.Minimum;
                }
                
                (slider.Tag as System.Windows.Controls.Label).Content = ClickedSurface.dataBinding.FilterValue.ToString("0.00");
            }
            else
            {
                FilterContextMenu.IsEnabled = false;
            }






            // Builds the palette editor for the surface's current product. The offset and scaler
            // sliders, their text boxes and the auto-range button are initialised from the palette
            // instance.
            PaletteContextMenu.Items.Clear();

            if (ClickedSurface.dataBinding != null && ClickedSurface.dataBinding.GetSelectedDataset() != null)
            {
                DatasetLayer layer = ClickedSurface.dataBinding.GetSelectedDatasetLayer(ClickedSurface.Product);
                string prod = ClickedSurface.Product;

                if (layer != null)
                {
                    // A plain product uses its own palette. A multi-channel product uses the
                    // palette of the product it maps to in MCPMap. Any other product, or a missing
                    // layer, leaves no palette, and the submenu is disabled.
                    if (layer.Products.Contains(prod))
                    {
                        ;
                    }
                    else if (layer.MultiChannelProducts.Contains(prod) && layer.MCPMap.ContainsKey(prod))
                    {
                        prod = layer.MCPMap[ClickedSurface.Product];
                    }
                    else
                    {
                        prod = null;
                    }
                }
                else
                {
                    prod = null;
                }

                if (prod != null)
                {
                    PaletteContextMenu.IsEnabled = true;

                    MenuItem button = new MenuItem();
                    ControlTemplate template = (ControlTemplate)this.FindResource("PaletteDefinition");
                    button.Template = template;
                    button.ApplyTemplate();
                    button.StaysOpenOnClick = true;

                    PaletteContextMenu.Items.Add(button);

                    Rectangle backingRect = (Rectangle)(button.Template.FindName("BackgroundRectangle", button));
                    backingRect.Fill = SystemColors.MenuBrush;

                    // Palettes are looked up by the resolved product name, not necessarily by the
                    // surface's product.
                    ColorPaletteInstance inst = ColorPaletteManager.Get(prod);
                    double min = inst.MaxUserOffset * -1;
                    double max = inst.MaxUserOffset;

                    double net = 0;

                    double userOff = inst.UserOffset * inst.UserScaler;

                    net += userOff;

                    // The effective offset (offset times scaler) is mapped from [-MaxUserOffset,
                    // MaxUserOffset] to 0..1 and then scaled to the slider. With MaxUserOffset 10,
                    // offset 2 and scaler 1.5, net is 3, so (3 + 10) / 20 = 0.65, which puts a
                    // 0..100 slider at 65.
                    double normalized = (net - min) / (max - min);

                    Slider offSlider = (Slider)button.Template.FindName("OffsetSlider", button);
                    TextBox offBox = (TextBox)button.Template.FindName("OffsetTextBox", button);

                    offSlider.Value = normalized * offSlider.Maximum;
                    offSlider.ValueChanged += OffsetSlider_ValueChanged;
                    offSlider.MouseDoubleClick += OffsetSlider_MouseDoubleClick;
                    // Every control carries the template item in Tag, so its handler can find the
                    // sibling controls in the same template.
                    offSlider.Tag = button;

                    offBox.Text = (inst.UserOffset * inst.UserScaler).ToString("0.00");
                    offBox.TextChanged += OffsetTextBox_TextChanged;
                    offBox.Tag = button;

                    Slider scaSlider = (Slider)button.Template.FindName("ScalerSlider", button);
                    TextBox scaBox = (TextBox)button.Template.FindName("ScalerTextBox", button);
                    
                    double scaler = inst.UserScaler;
                    // The scaler slider is logarithmic and centred on a scaler of 1, because log 1
                    // = 0. With ScalerBase 2, SliderDivisor 10, scaler 4 and a 0..100 slider, the
                    // result is 50 + 2 × 10 = 70.
                    double sliderPos = Math.Log(scaler, this.ScalerBase);
                    sliderPos *= this.SliderDivisor;
                    double normalizedSlider = ((scaSlider.Maximum - scaSlider.Minimum) / 2) + sliderPos;
                    
                    // Scalers too small or too large for the slider range are pinned to its ends.
                    if (normalizedSlider < scaSlider.Minimum)
                        normalizedSlider = scaSlider.Minimum;

                    if (normalizedSlider > scaSlider.Maximum)
                        normalizedSlider = scaSlider.Maximum;

                    scaSlider.Value = normalizedSlider;
                    scaSlider.ValueChanged += ScalerSlider_ValueChanged;
                    scaSlider.MouseDoubleClick += ScalerSlider_MouseDoubleClick;
                    scaSlider.Tag = button;

                    scaBox.Text = (inst.UserScaler).ToString("0.00");
                    scaBox.TextChanged += ScalerTextBox_TextChanged;
                    scaBox.Tag = button;

                    Button autoButton = (Button)button.Template.FindName("AutoRangeButton", button);
                    autoButton.Tag = button;
                    autoButton.Click += AutorangeButton_Click;
                }
                else
                {
                    PaletteContextMenu.IsEnabled = false;
                }
            }
            else
            {
                PaletteContextMenu.IsEnabled = false;
            }
            
            




            // Builds the tools list from the selected dataset and layer. The entries offered are
            // markers, deployment, Msg31 export, grid export and wind recalculation.
            ToolsContextMenu.Items.Clear();
            
            if (this.ClickedSurface != null && this.ClickedSurface.dataBinding != null)
            {
                Dataset dataset = ClickedSurface.dataBinding.GetSelectedDataset();
                DatasetLayer layer = ClickedSurface.GetSelectedDatasetLayer();

                if (dataset != null)
                {
                    // Markers are offered for GeoPPI layers, or for any layer of a Grid3D dataset.
                    // They are tagged with the selected layer group that the markers belong to.
                    if (ClickedSurface.GetSelectedDatasetLayer() != null && (layer.Type == DatasetLayerType.GeoPPI || dataset.Type == DatasetType.Grid3D))
                    {
                        DatasetLayerGroup kls = ClickedSurface.dataBinding.GetSelectedDatasetLayerGroup();

                        MenuItem button = new MenuItem();
                        button.Header = "Place Marker";
                        button.Tag = kls;
                        button.Click += PlaceMarker_Click;
                        ToolsContextMenu.Items.Add(button);
                        
                        button = new MenuItem();
                        button.Header = "Remove Marker";
                        button.Tag = kls;
                        button.Click += RemoveMarker_Click;
                        // Removing stays disabled until the group holds a marker.
                        if (!kls.Marked) button.IsEnabled = false;
                        ToolsContextMenu.Items.Add(button);
                    }

                    // Deployment is offered only for GeoPPI layers.
                    if (ClickedSurface.GetSelectedDatasetLayer() != null && layer.Type == DatasetLayerType.GeoPPI)
                    {
                        DatasetLayerGroup kls = ClickedSurface.dataBinding.GetSelectedDatasetLayerGroup();

                        MenuItem button = new MenuItem();
                        button.Header = "Add to Deployment";
                        button.Tag = kls;
                        button.Click += AddToDeployment_Click;
                        ToolsContextMenu.Items.Add(button);
                    }

                    // The dataset itself decides whether it can be exported to Msg31.
                    if (dataset.CanExportMsg31())
                    {
                        MenuItem button = new MenuItem();
                        button.Header = "Export to Msg31 (RadarScope)";
                        button.Click += LegacyExport_Click;
                        ToolsContextMenu.Items.Add(button);
                    }

                    if (layer != null && layer.Type == DatasetLayerType.GeoGrid)
                    {
                        // A GeoGrid layer is treated as a DataGridLayer. Conformal and
                        // dual-Doppler conformal grids can be exported, and only dual-Doppler
                        // grids offer the wind recalculation.
                        DataGridLayer gridlayer = layer as DataGridLayer;
                        if (gridlayer.GridType == GridType.ConformalGrid || gridlayer.GridType == GridType.ConformalDualDopplerGrid)
                        {
                            MenuItem button = new MenuItem();
                            button.Header = "Export to file...";
                            button.Click += ExportGridToFile_Click;
                            ToolsContextMenu.Items.Add(button);
                        }

                        if (gridlayer.GridType == GridType.ConformalDualDopplerGrid)
                        {
                            MenuItem button = new MenuItem();
                            button.Header = "Recalculate Winds";
                            button.Click += RecalculateWinds_Click;
                            ToolsContextMenu.Items.Add(button);
                        }
                    }
                }
            }

            // The submenu is disabled when no tool applied.
            if (ToolsContextMenu.Items.Count == 0) ToolsContextMenu.IsEnabled = false; else ToolsContextMenu.IsEnabled = true;
        }

        /// <summary>
        /// Makes the clicked surface the OpenStreetMap sampling panel, starts sampling, and saves
        /// the panel index to the general settings so the choice persists.
        /// </summary>
        private void OpenStreetMapLookup_Click(object sender, RoutedEventArgs e)
        {
            if (ClickedSurface != null)
            {
                int index = RenderSurfaces.IndexOf(ClickedSurface);
                OpenStreetMap.SamplingPanel = index;
                OpenStreetMap.TriggerSampling();
                App.OSM_SamplePanel = index;
                App.WriteGeneralSettings();
            }
        }
        #endregion

        #endregion
    }
}
