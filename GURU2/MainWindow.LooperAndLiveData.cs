/*
 * Drives the main window's time looper slider, the perusal file list, the live data source menu
 * and the frame layout editor, all acting on the binding that DataManager reports as selected. A
 * slider drag runs from press through moves to release: the press suspends that binding's looper
 * and hooks ValueChanged, the moves push new slider values that ValueChanged turns into cursor
 * times, and the release unhooks it and resumes the looper. SliderDrag is the shared flag that
 * lets mouse moves act only between press and release. The live data menu is rebuilt from scratch,
 * and its checkmarks come from matching existing live series against each source and site, so the
 * toggle handlers and PopulateLiveDataSources must agree on how a series is identified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GURU.Core;
using GURU2.Data;
using GURU2.Data.Datasets;
using GURU2.Data.Metadata;
using GURU2.Rendering;
using GURU2.Tools;


namespace GURU2 {
	 /// <summary>
	 /// Interaction logic for MainWindow.xaml
	 /// </summary>
	 public partial class MainWindow : Window, GURUApplication {
		  /// <summary>
		  /// Shows the selected binding's name and cursor time on the looper labels; with no
		  /// selected binding both labels keep their old text.
		  /// </summary>
		  public void UpdateLooperLabel() {
				DataBinding currentDB = DataManager.GetSelectedDataBinding();
				if (currentDB != null) {
					 lblDBNameLooper.Content = currentDB.Name;
					 // A DataStart within the first 1000 ticks, such as a default DateTime, leaves
					 // the time label unchanged, so a looper with no start set shows no cursor
					 // time.
					 if (currentDB.DataLooper.DataStart.Ticks > 1000) {
						  lblLooperTime.Content = currentDB.DataLooper.CursorTime.ToString("yyyy/MM/dd HH:mm:ss");
					 }
				}
		  }

		  /// <summary>
		  /// Starts a slider drag by jumping the cursor straight to the pressed point instead of
		  /// letting the slider step toward it.
		  /// </summary>
		  private void sldLooper_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
				// Capturing the mouse keeps move and release events coming to the slider even when
				// the pointer leaves it, so the drag always ends in sldLooper_PreviewMouseUp.
				sldLooper.CaptureMouse();
				double x = e.GetPosition(sldLooper).X;

            DataBinding currentDB = DataManager.GetSelectedDataBinding();
				if (currentDB != null) {
					 Looper dl = currentDB.DataLooper;
					 // Suspend stays set for the whole drag and is cleared on mouse up, so the
					 // looper does not move the cursor while the user holds it.
					 dl.Suspend = true;
					 // Maps the pointer to a 0..1 fraction with a 4 pixel margin on each side. For
					 // example, with ActualWidth 208 and x 104 the fraction is 100 / 200 = 0.5,
					 // and a 3600 second DataDuration puts the cursor 1800 seconds after
					 // DataStart.
					 double sliderTime = (x - 4) / (sldLooper.ActualWidth - 8);
					 if (sliderTime < 0) sliderTime = 0;
					 if (sliderTime > 1) sliderTime = 1;
					 DateTime t = dl.DataStart.AddSeconds(dl.DataDuration.TotalSeconds * sliderTime);
					 dl.SetCursorTime(t);
					 // The value is set before ValueChanged is hooked below, so this press sets
					 // the cursor only through the SetCursorTime call above.
					 sldLooper.Value = sliderTime;

					 SliderDrag = true;
					 // Each location set is told the new time so its selection follows the cursor
					 // during the drag.
					 foreach (BasicLocationSet bls in BasicLocationSet.All)
						  bls.SetSelected(t);
				}
				// The handler is hooked even when no binding is selected; every later value change
				// until mouse up moves the cursor through sldLooper_ValueChanged.
				sldLooper.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sldLooper_ValueChanged);
		  }

		  /// <summary>
		  /// Acts only while SliderDrag is set, using the same margin mapping as the press, then
		  /// redraws every render surface.
		  /// </summary>
		  private void sldLooper_MouseMove(object sender, MouseEventArgs e) {
				DataBinding currentDB = DataManager.GetSelectedDataBinding();
				if (currentDB != null && SliderDrag) {
					 Looper dl = currentDB.DataLooper;
					 double x = e.GetPosition(sldLooper).X;
					 double sliderTime = (x - 4) / (sldLooper.ActualWidth - 8);
					 if (sliderTime < 0) sliderTime = 0;
					 if (sliderTime > 1) sliderTime = 1;
					 DateTime t = dl.DataStart.AddSeconds(dl.DataDuration.TotalSeconds * sliderTime);
					 // Setting Value fires sldLooper_ValueChanged, which does the SetCursorTime
					 // call that this method makes no call of its own for.
					 sldLooper.Value = sliderTime;
					 foreach (BasicLocationSet bls in BasicLocationSet.All)
						  bls.SetSelected(t);
					 Renderer.RerenderAll();
				}
		  }

		  /// <summary>
		  /// Ends the drag in the reverse order of the press: flag cleared, capture released,
		  /// handler unhooked, looper resumed.
		  /// </summary>
		  private void sldLooper_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
				SliderDrag = false;
				sldLooper.ReleaseMouseCapture();
				// A new delegate built from the same method still unhooks the one added on press,
				// since delegate removal compares target and method.
				sldLooper.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(sldLooper_ValueChanged);
				DataBinding currentDB = DataManager.GetSelectedDataBinding();
				if (currentDB != null) {
					 Looper dl = currentDB.DataLooper;
					 dl.Suspend = false;
				}
		  }

		  /// <summary>
		  /// Converts the slider's 0..1 value into a time within the looper's span, moves the
		  /// cursor there and refreshes the looper controls.
		  /// </summary>
		  private void sldLooper_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
				DataBinding currentDB = DataManager.GetSelectedDataBinding();
				if (currentDB != null) {
					 Looper dl = currentDB.DataLooper;
					 DateTime t = dl.DataStart.AddSeconds(dl.DataDuration.TotalSeconds * sldLooper.Value);
					 dl.SetCursorTime(t);
					 UpdateLooperControls();
				}
		  }

		  /// <summary>
		  /// Lets the user pick a folder and hands it to DataManager to build a DORADE perusal
		  /// series; a cancelled dialog does nothing.
		  /// </summary>
		  private void mi_PeruseDORADE_Click(object sender, MouseButtonEventArgs e) {
				System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();

				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					 string folder = dialog.SelectedPath;
					 DataManager.CreateDORADEPerusalDataSeries(folder, this);
				}
		  }

		  private void lbPerusal_SelectionChanged(object sender, SelectionChangedEventArgs e) {
				// Controls are setup when a new data binding is selected, so the SelectionChanged event handlers are
				// in place.  So this section initiates a new file load on the new binding, and re-enables
				// the SelectionChanged handlers.
				DataBinding currentDB = DataManager.GetSelectedDataBinding();
				PerusalDataBinding currentPDB = currentDB as PerusalDataBinding;
				int currentIndex = lbPerusal.SelectedIndex;

				if (currentDB != null) {
					 if (currentPDB != null) {
						  PerusalDataSeries pds = currentPDB.GetDataSeries() as PerusalDataSeries;
						  // SelectedIndex is -1 when nothing is selected, which for a perusal
						  // series is mapped to the first file.
						  if (currentIndex == -1) currentIndex = 0;  // No -1s for NetCDFs.
						  pds.RequestedFile = currentIndex;
						  // Changing RequestedFile alone loads nothing; UpdateLoadedFile must
						  // follow for the new file to be read.
						  pds.UpdateLoadedFile();
					 } else {
						  currentDB.SelectByIndex(currentIndex); // This calls back to the DataBinding RequestFile method, dealing with its own Perusal.
					 }
				} else {
					 // With no selected binding the perusal tab is hidden and emptied rather than
					 // left showing another binding's list.
					 tabPerusal.Visibility = Visibility.Hidden;
					 lblPerusalBinding.Content = "";
					 lbPerusal.Items.Clear();
				}
		  }

		  /// <summary>
		  /// Fills the perusal tab from the selected binding and marks its current item, or hides
		  /// and clears the tab when nothing is selected.
		  /// </summary>
		  public void UpdatePerusalControls() {
				DataBinding currentDB = DataManager.GetSelectedDataBinding();
				PerusalDataBinding currentPDB = currentDB as PerusalDataBinding;
				if (currentDB != null) {
					 tabPerusal.Visibility = Visibility.Visible;
					 lblPerusalBinding.Content = currentDB.Name;
					 List<string> items = currentDB.GetPerusalItems();
					 lbPerusal.SelectionChanged -= lbPerusal_SelectionChanged;  // We don't want this callback to really do a thing, yet.  
					 // Clearing and refilling the list with the handler detached keeps these
					 // changes from starting file loads.
					 lbPerusal.Items.Clear();
					 foreach (string item in items) {
						  lbPerusal.Items.Add(item);
					 }
					 int selected = -1;
					 if (currentPDB != null) {
						  // A perusal series marks the file it was asked for, while other bindings
						  // mark the index of their selected dataset, or nothing when there is
						  // none.
						  selected = (currentPDB.GetDataSeries() as PerusalDataSeries).RequestedFile;
					 } else {
						  Dataset currentDataset = currentDB.GetSelectedDataset();
						  if (currentDataset != null) {
								selected = currentDB.GetSelectedDataset().Index;
						  }
					 }
					 // A value of -1 leaves the list with no selection.
					 lbPerusal.SelectedIndex = selected;
					 // Re-attached only after the selection is set, so later user clicks load
					 // files but the refresh itself does not.
					 lbPerusal.SelectionChanged += lbPerusal_SelectionChanged;
				} else {
					 tabPerusal.Visibility = Visibility.Hidden;
					 // The first tab is selected so the hidden perusal tab is not left as the
					 // visible one.
					 tabsUpperRight.SelectedIndex = 0;
					 lblPerusalBinding.Content = "";
					 lbPerusal.Items.Clear();
				}
		  }

		  /// <summary>
		  /// Shows the data sources window as a topmost modal dialog; the call blocks until that
		  /// window closes.
		  /// </summary>
		  private void ManageDataSourcesMenuItem_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
				DataSourceManager.winDataSources.Topmost = true;
				DataSourceManager.winDataSources.ShowDialog();
		  }

		  /// <summary>
		  /// Rebuilds the whole live data menu on each call, in order: FARM, MRMS, GOES-E, GOES-W,
		  /// NEXRAD sources when present, FTP sources when present, then Manage. Every checkable
		  /// item starts checked when a matching live series already exists.
		  /// </summary>
		  private void PopulateLiveDataSources() {
				CreateDataSeriesMenuItem.Items.Clear();

				MenuItem mi;
				MenuItem miProduct;

				// FARM Quicklooks
				MenuItem source = new MenuItem();
				source.Header = "FARM quicklooks";
				source.Tag = "FARM";
				source.MouseEnter += DataMenu_Source_MouseEnter;
				CreateDataSeriesMenuItem.Items.Add(source);
				CreateDataSeriesMenuItem.Items.Add(new Separator());

				foreach (string site in DataSourceManager.FARMDataSource.Sites) {
					 mi = new MenuItem();
					 mi.IsCheckable = true;
					 mi.StaysOpenOnClick = true;
					 mi.PreviewMouseUp += FARMData_PreviewMouseUp;
					 mi.Header = site;
					 // The tag carries the source and site that FARMData_PreviewMouseUp unpacks to
					 // find or create the series.
					 mi.Tag = new object[] { DataSourceManager.FARMDataSource, site };
					 // Checked only when exactly one live series polls FARM with a sensor name
					 // starting with the site; zero or several matches leave it unchecked.
					 if (DataManager.LiveDataSeriesDict.Values.Where(x => ((x as LiveDataSeries).PollingSource == DataSourceManager.FARMDataSource) && x.SensorName.StartsWith(site)).Count() == 1) mi.IsChecked = true;
					 source.Items.Add(mi);
				}
				// A FARM source with no sites is still listed but greyed out.
				if (DataSourceManager.FARMDataSource.Sites.Count == 0) source.IsEnabled = false;

				// NOAA MRMS
				MenuItem mrms = new MenuItem();
				mrms.Header = "NOAA MRMS";
				miProduct = new MenuItem();
				miProduct.Header = "Reflectivity";
				// The tag holds the short name suffix and four integers that MRMS_DataSource_Click
				// unpacks as boxed ints into the array it passes to CreateMRMSLiveDataSeries.
				miProduct.Tag = new object[] { "field", 0, 0, 7000, 3500 };
				miProduct.IsCheckable = true;
				miProduct.StaysOpenOnClick = true;
				// The short name here must match the one MRMS_DataSource_Click builds from the tag
				// ("MRMS-" + suffix + " / Live"), or the check state and the toggle will disagree.
				miProduct.IsChecked = DataManager.GetDataseriesByShortname("MRMS-field / Live", DataManager.LiveDataSeriesDict) != null;
				miProduct.Click += MRMS_DataSource_Click;
				mrms.Items.Add(miProduct);
				miProduct = new MenuItem();
				miProduct.Header = "Severe Weather";
				miProduct.Tag = new object[] { "ops", 0, 0, 7000, 3500 };
				miProduct.IsCheckable = true;
				miProduct.StaysOpenOnClick = true;
				miProduct.IsChecked = DataManager.GetDataseriesByShortname("MRMS-ops / Live", DataManager.LiveDataSeriesDict) != null;
				miProduct.Click += MRMS_DataSource_Click;
				mrms.Items.Add(miProduct);

				miProduct = new MenuItem();
				miProduct.Header = "Reflectivity (ICECHIP)";
				miProduct.Tag = new object[] { "ICECHIP-field", 2000, 500, 4250, 3000 };
				miProduct.IsCheckable = true;
				miProduct.StaysOpenOnClick = true;
				miProduct.IsChecked = DataManager.GetDataseriesByShortname("MRMS-ICECHIP-field / Live", DataManager.LiveDataSeriesDict) != null;
				miProduct.Click += MRMS_DataSource_Click;
				mrms.Items.Add(miProduct);
				miProduct = new MenuItem();
				miProduct.Header = "Severe Weather (ICECHIP)";
				miProduct.Tag = new object[] { "ICECHIP-ops", 2000, 500, 4250, 3000 };
				miProduct.IsCheckable = true;
				miProduct.StaysOpenOnClick = true;
				miProduct.IsChecked = DataManager.GetDataseriesByShortname("MRMS-ICECHIP-ops / Live", DataManager.LiveDataSeriesDict) != null;
				miProduct.Click += MRMS_DataSource_Click;
				mrms.Items.Add(miProduct);

				CreateDataSeriesMenuItem.Items.Add(mrms);
				CreateDataSeriesMenuItem.Items.Add(new Separator());

				// GOES-E
				MenuItem ge = new MenuItem();
				ge.Header = "GOES-E (AWS)";
				ge.Tag = "GOES-E";
				ge.MouseEnter += DataMenu_Source_MouseEnter;
				CreateDataSeriesMenuItem.Items.Add(ge);
				// GOES-W
				MenuItem gw = new MenuItem();
				gw.Header = "GOES-W (AWS)";
				gw.Tag = "GOES-W";
				gw.MouseEnter += DataMenu_Source_MouseEnter;
				CreateDataSeriesMenuItem.Items.Add(gw);

				// Populate GOES-E and GOES-W source menu details.
				string[] products = new string[] {
					 "C", "M1", "M2"
				};
				// Sector headers pair by index with the product codes above, so "C" is shown as
				// CONUS for GOES-E and as PACUS for GOES-W.
				string[] sectorNames = new string[] {
					 "CONUS", "Mesoscale 1", "Mesoscale 2"
				};
				string[] sectorNamesPACUS = new string[] {
					 "PACUS", "Mesoscale 1", "Mesoscale 2"
				};
				string[] products2 = new string[]{
					"VIS+IR"
				};
				string[] productNames2 = new string[]{
					 "L1b Visible + IR"
				};

				// GOES-E
				ge.Items.Clear();
				// Builds one submenu per sector, each holding one item per product, which gives
				// three checkable items for GOES-E.
				for (int i = 0; i < products.Length; i++) {
					 source = new MenuItem();
					 source.Header = sectorNames[i];
					 source.Tag = products[i];
					 source.MouseEnter += DataMenu_GOESSector_MouseEnter;
					 for (int j = 0; j < products2.Length; j++) {
						  mi = new MenuItem();
						  mi.Header = productNames2[j];
						  mi.Tag = products2[j];
						  mi.MouseEnter += DataMenu_GOESProduct_MouseEnter;
						  mi.PreviewMouseDown += GOES_CreateLiveSeries_PreviewMouseDown;
						  mi.IsCheckable = true;
						  mi.StaysOpenOnClick = true;
						  source.Items.Add(mi);
						  // The short name joins satellite, sector code and product, for example
						  // "GOES-E M1 VIS+IR".
						  LiveDataSeries l = DataManager.GetDataseriesByShortname("GOES-E " + products[i] + " " + products2[j], DataManager.LiveDataSeriesDict) as LiveDataSeries;
						  if (l != null) mi.IsChecked = true;
					 }
					 ge.Items.Add(source);
				}

				// GOES-W
				gw.Items.Clear();
				for (int i = 0; i < products.Length; i++) {
					 source = new MenuItem();
					 source.Header = sectorNamesPACUS[i];
					 source.Tag = products[i];
					 source.MouseEnter += DataMenu_GOESSector_MouseEnter;
					 for (int j = 0; j < products2.Length; j++) {
						  mi = new MenuItem();
						  mi.Header = productNames2[j];
						  mi.Tag = products2[j];
						  mi.MouseEnter += DataMenu_GOESProduct_MouseEnter;
						  mi.PreviewMouseDown += GOES_CreateLiveSeries_PreviewMouseDown;
						  mi.IsCheckable = true;
						  mi.StaysOpenOnClick = true;
						  source.Items.Add(mi);
						  // Same lookup as for GOES-E, but with the "GOES-W " prefix, so the two
						  // satellites' series are told apart only by that prefix.
						  LiveDataSeries l = DataManager.GetDataseriesByShortname("GOES-W " + products[i] + " " + products2[j], DataManager.LiveDataSeriesDict) as LiveDataSeries;
						  if (l != null) mi.IsChecked = true;
					 }
					 gw.Items.Add(source);
				}

				// NEXRAD Stations
				if (DataSourceManager.GRLevelXSources.Count > 0) {
					 CreateDataSeriesMenuItem.Items.Add(new Separator());

					 foreach (NEXRADL2DataSource grx in DataSourceManager.GRLevelXSources) {
						  MenuItem srcMenu = new MenuItem();
						  srcMenu.Header = grx.Name;
						  CreateDataSeriesMenuItem.Items.Add(srcMenu);

						  // Sources with fewer than 10 sites list every site; larger ones get a
						  // site picker plus their favorites instead.
						  if (grx.Sites.Count < 10) {  // Show full list if it is reasonably small.
								foreach (string site in grx.Sites) {
									 source = new MenuItem();
									 source.IsCheckable = true;
									 source.StaysOpenOnClick = true;
									 source.PreviewMouseUp += GRXFavorite_PreviewMouseUp;
									 // This is a NETL2 Source.  Allow station name draws to the menu regardless of "full list" vs "favorites".
									 Radar r = RadarIndex.getRadar(site);
									 if (r != null) {
										  source.Header = r.Name + " - " + r.Location;
										  source.Tag = new object[] { grx, r.Name };
									 } else {
										  source.Header = site;
										  source.Tag = new object[] { grx, site };
									 }
									 // As for FARM, the check needs exactly one live series from
									 // this source whose sensor name starts with the site.
									 if (DataManager.LiveDataSeriesDict.Values.Where(x => ((x as LiveDataSeries).PollingSource == grx) && x.SensorName.StartsWith(site)).Count() == 1) source.IsChecked = true;
									 srcMenu.Items.Add(source);
								}
						  } else {
								source = new MenuItem();
								source.Header = "Select site...";
								source.Tag = grx;
								source.Click += GRLevelXSiteSelect_Click;

								srcMenu.Items.Add(source);

								srcMenu.Items.Add(new Separator());

								// An empty favorites list shows a disabled placeholder so the
								// submenu is not left with only the picker.
								if (grx.Favorites.Count > 0) {
									 foreach (string site in grx.Favorites) {
										  source = new MenuItem();
										  source.IsCheckable = true;
										  source.StaysOpenOnClick = true;
										  source.PreviewMouseUp += GRXFavorite_PreviewMouseUp;
										  Radar r = RadarIndex.getRadar(site);
										  if (r != null) {
												source.Header = r.Name + " - " + r.Location;
												source.Tag = new object[] { grx, r.Name };
										  } else {
												source.Header = site;
												source.Tag = new object[] { grx, site };
										  }
										  if (DataManager.LiveDataSeriesDict.Values.Where(x => ((x as LiveDataSeries).PollingSource == grx) && x.SensorName.StartsWith(site)).Count() == 1) source.IsChecked = true;
										  srcMenu.Items.Add(source);
									 }
								} else {
									 source = new MenuItem();
									 source.Header = "(no favorites)";
									 source.IsEnabled = false;
									 srcMenu.Items.Add(source);
								}
						  }
					 }
				}

				// FTP Data Sources
				if (DataSourceManager.FTPSources.Count > 0) {
					 CreateDataSeriesMenuItem.Items.Add(new Separator());
					 foreach (FTPDataSource ftp in DataSourceManager.FTPSources) {
						  MenuItem srcMenu = new MenuItem();
						  srcMenu.Header = ftp.Name;
						  CreateDataSeriesMenuItem.Items.Add(srcMenu);
						  // An FTP source with no sites appears greyed out and has no child items.
						  if (ftp.Sites.Count == 0) srcMenu.IsEnabled = false;
						  foreach (string site in ftp.Sites) {
								source = new MenuItem();
								source.Header = site;
								source.Tag = new object[] { ftp, site };
								source.StaysOpenOnClick = true;
								source.IsCheckable = true;
								source.Click += FTPSite_Click;
								// Unlike the other sources, any number of matching series above
								// zero checks the item, which matches FTPSite_Click removing the
								// first match.
								if (DataManager.LiveDataSeriesDict.Values.Where(x => (x.SensorName.StartsWith(site) && (x as LiveDataSeries).PollingSource == ftp)).Count() > 0) {
									 source.IsChecked = true;
								}
								srcMenu.Items.Add(source);
						  }
					 }
				}

				CreateDataSeriesMenuItem.Items.Add(new Separator());

				source = new MenuItem();
				source.Header = "Manage...";
				// The Manage item opens the data sources dialog on mouse up through the same
				// handler used elsewhere.
				source.PreviewMouseUp += ManageDataSourcesMenuItem_PreviewMouseDown;
				CreateDataSeriesMenuItem.Items.Add(source);
		  }

		  /// <summary>
		  /// Toggles an MRMS live series: an existing one with the tagged short name is removed,
		  /// otherwise one is created and shown.
		  /// </summary>
		  private void MRMS_DataSource_Click(object sender, RoutedEventArgs e) {
				MenuItem mi = sender as MenuItem;
				object[] mrms = mi.Tag as object[];
				string v = mrms[0].ToString();
				int[] wasd = new int[] { (int)mrms[1], (int)mrms[2], (int)mrms[3], (int)mrms[4] };
				// For a tag beginning "ICECHIP-field" the name is "MRMS-ICECHIP-field", and the
				// lookup below uses "MRMS-ICECHIP-field / Live".
				string nameLive = "MRMS-" + v;
				List<MRMSProduct> prods = MRMSGRIB2.GetProductInfo(nameLive, false);
				LiveDataSeries ds = DataManager.GetDataseriesByShortname(nameLive + " / Live", DataManager.LiveDataSeriesDict) as LiveDataSeries;
				if (ds != null) {
					 // Clears the selection first when the selected binding belongs to this
					 // series, so the window is not left pointing at a removed series.
					 if (DataManager.GetSelectedDataBinding() != null) if (DataManager.GetSelectedDataBinding().GetDataSeries() == ds) DataManager.SetSelectedDataBinding(null);
					 DataManager.RemoveDataSeries(ds);
				} else {
					 DataSeries sds = DataManager.CreateMRMSLiveDataSeries(nameLive, prods, nameLive, this, wasd);

					 // A new series goes into every visible render surface that has no binding
					 // yet; surfaces already showing data keep it.
					 List<RenderSurface> rses = Renderer.RenderSurfaces.Where(x => (x.control.IsVisible && x.dataBinding == null)).ToList();
					 if (rses.Count > 0) {
						  rses.ForEach(x => x.SetDataBinding(sds.Bindings[0]));
					 }
					 // Selected only when nothing else is, so adding a series does not take over
					 // an existing selection.
					 if (DataManager.GetSelectedDataBinding() == null) {
						  DataManager.SetSelectedDataBinding(sds.Bindings[0]);
					 }
				}
		  }

		  /// <summary>
		  /// Toggles the FTP series for the tagged site: the first series whose sensor name starts
		  /// with the site and that polls this source is removed, otherwise a new one is created.
		  /// </summary>
		  private void FTPSite_Click(object sender, RoutedEventArgs e) {
				MenuItem mi = sender as MenuItem;
				object[] tag = mi.Tag as object[];
				FTPDataSource ftp = tag[0] as FTPDataSource;
				string site = tag[1] as string;
				List<LiveDataSeries> lds = DataManager.LiveDataSeriesDict.Values.Where(x => x.SensorName.StartsWith(site) && (x as LiveDataSeries).PollingSource == ftp).Select(x => x as LiveDataSeries).ToList();
				if (lds.Count() > 0) {
					 DataManager.RemoveDataSeries(lds[0]);
				} else {
					 List<LiveDataSeries> sources = new List<LiveDataSeries>();
					 LiveDataSeries l = DataManager.CreateFTPLiveDataSeries(ftp, site, this) as LiveDataSeries;
					 // The sensor name is set to the plain site, which is what the StartsWith
					 // checks here and in the menu match against.
					 l.OverrideSensorName = site;
					 sources.Add(l);
					 // The new series is passed in a list of one so DataManager can give it any
					 // frames that have no binding.
					 DataManager.AssignUnassignedFrames(sources);
				}
		  }

		  /// <summary>
		  /// Same toggle as FTPSite_Click for a NEXRAD source, using the radar name or raw site
		  /// stored in the tag.
		  /// </summary>
		  private void GRXFavorite_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
				MenuItem mi = sender as MenuItem;
				object[] tag = mi.Tag as object[];
				NEXRADL2DataSource grx = tag[0] as NEXRADL2DataSource;
				string site = tag[1] as string;
				List<LiveDataSeries> lds = DataManager.LiveDataSeriesDict.Values.Where(x => x.SensorName.StartsWith(site) && (x as LiveDataSeries).PollingSource == grx).Select(x => x as LiveDataSeries).ToList();
				if (lds.Count() > 0) {
					 DataManager.RemoveDataSeries(lds[0]);
				} else {
					 List<LiveDataSeries> sources = new List<LiveDataSeries>();
					 LiveDataSeries l = DataManager.CreateGRLevelXLiveDataSeries(grx, site, this) as LiveDataSeries;
					 l.OverrideSensorName = site;
					 sources.Add(l);
					 DataManager.AssignUnassignedFrames(sources);
				}
		  }

		  /// <summary>
		  /// Same toggle for FARM; the source in the tag is used only to match existing series,
		  /// since the create call takes just the site.
		  /// </summary>
		  private void FARMData_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
				MenuItem mi = sender as MenuItem;
				object[] tag = mi.Tag as object[];
				GURUDataSource grx = tag[0] as GURUDataSource;
				string site = tag[1] as string;
				List<LiveDataSeries> lds = DataManager.LiveDataSeriesDict.Values.Where(x => x.SensorName.StartsWith(site) && (x as LiveDataSeries).PollingSource == grx).Select(x => x as LiveDataSeries).ToList();
				if (lds.Count() > 0) {
					 DataManager.RemoveDataSeries(lds[0]);
				} else {
					 List<LiveDataSeries> sources = new List<LiveDataSeries>();
					 LiveDataSeries l = DataManager.CreateGURULiveDataSeries(site, this) as LiveDataSeries;
					 l.OverrideSensorName = site;
					 sources.Add(l);
					 DataManager.AssignUnassignedFrames(sources);
				}
		  }

		  /// <summary>
		  /// Opens the source's own site picker as a topmost modal dialog for sources too large to
		  /// list every site.
		  /// </summary>
		  private void GRLevelXSiteSelect_Click(object sender, RoutedEventArgs e) {
				MenuItem mi = sender as MenuItem;
				NEXRADL2DataSource grx = mi.Tag as NEXRADL2DataSource;
				grx.selectWindow.Topmost = true;
				grx.selectWindow.ShowDialog();
		  }

		  /// <summary>
		  /// Fills the layout list before showing the layout grid and its tab, then switches to
		  /// that tab.
		  /// </summary>
		  private void DefineFrameLayout_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
				PopulateLayoutListbox();
				UserLayoutGrid.Visibility = Visibility.Visible;
				tbpCreateLayout.Visibility = Visibility.Visible;
				tabsUpperRight.SelectedItem = tbpCreateLayout;
		  }

		  private void txtLayoutName_TextChanged(object sender, TextChangedEventArgs e) {
				string name = txtLayoutName.Text;

				// An empty name shows a prompt in the error label; any text clears it.
				if (name == "") {
					 lblLayoutNameError.Content = "name layout";
				} else {
					 lblLayoutNameError.Content = "";
				}
		  }

		  private void btnRemoveRenderSurface_Click(object sender, RoutedEventArgs e) {
				LayoutManager.RemoveLast();
		  }
		  /// <summary>
		  /// Hides the layout grid and collapses its tab, then returns to the metadata tab.
		  /// </summary>
		  private void btnLayoutDone_Click(object sender, RoutedEventArgs e) {
				UserLayoutGrid.Visibility = Visibility.Hidden;
				tbpCreateLayout.Visibility = Visibility.Collapsed;
				tabsUpperRight.SelectedItem = tbpMetadata;
		  }

		  /// <summary>
		  /// Turns the pointer position into a cell by scaling it to the column and row counts and
		  /// truncating. For example, with 12 columns and ActualWidth 600, x 275 gives 5.5, which
		  /// becomes column 5.
		  /// </summary>
		  private void UserLayoutGrid_PreviewMouseMove(object sender, MouseEventArgs e) {
				Point p = e.GetPosition(UserLayoutGrid);
				p.X = (p.X / UserLayoutGrid.ActualWidth) * UserLayoutGrid.ColumnDefinitions.Count;
				p.Y = (p.Y / UserLayoutGrid.ActualHeight) * UserLayoutGrid.RowDefinitions.Count;
				// The clamp holds both indices within 0..11 whatever the grid's column and row
				// counts.
				if (p.X < 0) p.X = 0;
				if (p.X > 11) p.X = 11;
				if (p.Y < 0) p.Y = 0;
				if (p.Y > 11) p.Y = 11;
				LayoutManager.UpdateMousedCell((int)p.X, (int)p.Y);
		  }
	 }
}
