/*
 * Handles the main window's lifecycle and keyboard events, and builds an overlay for assigning
 * incoming data files to analysis series. Each group of files in ToIngest gets a row. Its combobox
 * writes the chosen series name into every file of the group. Its OK button ingests the files,
 * removes the group and rebuilds the overlay until no group is left. Keyboard shortcuts act only
 * while txtDummyFocus holds focus, and every key still reaches the active Tool. InitializeTools
 * stores each tool singleton in its menu item's Tag, which ToolMenuItem_PreviewMouseUp reads back,
 * alongside geometry, sidelobe-export and shutdown routines.
 */
using GURU2.Data;
using GURU2.Data.DataSources;
using GURU2.GIS;
using GURU2.Rendering.Viewports;
using GURU2.Tools;
using GURU2.Utilities;
using GURU.Core;
using GURU.Core.Threading;
using Gavaghan.Geodesy;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace GURU2
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : GURUApplication
	{
		
		/// <summary>
		/// Rebuilds the overlay from scratch on every call, so rows always mirror ToIngest. Drops
		/// onto the grid are accepted only while no group awaits assignment. Locking DataGrid
		/// serialises rebuilds that use the same lock.
		/// </summary>
		private void RefreshDataSeriesOverlay()
		{
			lock (DataGrid)
			{
				ClearDataSeriesOverlay();
				if (ToIngest.Count() > 0)
				{
					SetupDataSeriesOverlay();
					DataGrid.AllowDrop = false;
				}
				else DataGrid.AllowDrop = true;
			}
		}

		/// <summary>
		/// Detaches the current overlay canvas, if any, and forgets it, so a later
		/// SetupDataSeriesOverlay starts from an empty grid.
		/// </summary>
		private void ClearDataSeriesOverlay()
		{
			if (DataSeriesOverlay != null)
			{
				DataGrid.Children.Remove(DataSeriesOverlay);
			}
			DataSeriesOverlay = null;
		}

		/// <summary>
		/// Covers the whole grid (12 columns by 12 rows) with a half-transparent grey canvas, then
		/// stacks one 400 by 50 row per ToIngest entry.
		/// </summary>
		private void SetupDataSeriesOverlay()
		{
			DataSeriesOverlay = new Canvas();
			DataSeriesOverlay.Visibility = Visibility.Visible;
			DataSeriesOverlay.Margin = new Thickness(0, 0, 0, 0);
			// Alpha 128 of 255 makes the overlay about half transparent, so the grid beneath stays
			// faintly visible.
			DataSeriesOverlay.Background = new SolidColorBrush(Color.FromArgb(128, 128, 128, 128));
			DataGrid.Children.Add(DataSeriesOverlay);
			Grid.SetColumn(DataSeriesOverlay, 0);
			Grid.SetColumnSpan(DataSeriesOverlay, 12);
			Grid.SetRow(DataSeriesOverlay, 0);
			Grid.SetRowSpan(DataSeriesOverlay, 12);

			/*  ADD CONTROLS   */
			//  Get a generic size/spacing
			int margin = 10;
			// Rows start at y = 10 and advance by itemHeight + margin = 60, so the third group's
			// row sits at y = 130.
			int top = margin;
			int left = margin;
			// The second line of each row (series label, combobox and button) sits 20 pixels below
			// the row's top.
			int lowerRowShift = 20;
			int itemHeight = 50;
			int itemWidth = 400;
			//  For each sensor, add a rectangle for a background
			foreach(KeyValuePair<string, List<DataFile>> pair in ToIngest)
			{
				//  Add box
				Rectangle r = new Rectangle();
				r.Width = itemWidth;
				r.Height = itemHeight;
				r.Stroke = new SolidColorBrush(Colors.Black);
				r.StrokeThickness = 1;
				r.Fill = new SolidColorBrush(Color.FromArgb(255, 51, 51, 51));
				Canvas.SetLeft(r, left);
				Canvas.SetTop(r, top);
				DataSeriesOverlay.Children.Add(r);
				//  Add label
				System.Windows.Controls.Label l = new System.Windows.Controls.Label();
				// Builds text such as "KXYZ - 1 file", with the "s" added below only when the
				// group holds more than one file.
				l.Content = pair.Key + " - " + pair.Value.Count().ToString()
						  + " file";
				if (pair.Value.Count() > 1) l.Content += "s";
				Canvas.SetLeft(l, left + 0);
				Canvas.SetTop(l, top + -4);
				DataSeriesOverlay.Children.Add(l);
				//  Add label
				l = new System.Windows.Controls.Label();
				l.Content = "Add to series: ";
				Canvas.SetLeft(l, left + 0);
				Canvas.SetTop(l, top + lowerRowShift);
				DataSeriesOverlay.Children.Add(l);
				//  Find all eligible data series
				List<DataSeries> dataSeries = DataManager.GetEligibleAnalysisSeries(pair.Key);
				//  Add combobox of eligible data series
				ComboBox cb = new ComboBox();
				foreach (DataSeries ds in dataSeries)
					cb.Items.Add(ds.Name);
				// "<new>" is always the last item, and DataSeriesAdd_Click treats it as a request
				// to create a series. With no eligible series it is the only item.
				cb.Items.Add("<new>");
				//  Show data series in combobox
				cb.IsEditable = false; //  Don't want people making up names that don't exist
				cb.Width = 200;
				// The combobox and the button share the same List<DataFile> through their Tags, so
				// the selection handler updates exactly the files the button later ingests.
				cb.Tag = pair.Value;
				cb.SelectionChanged += DataSeriesCB_SelectionChanged;
				// Set after the handler is attached, so it fires at once and every file's
				// DestinationDataSeries starts as the first item, an eligible series or "<new>".
				cb.SelectedIndex = 0;
				Canvas.SetLeft(cb, left + 80);
				Canvas.SetTop(cb, top + lowerRowShift);
				DataSeriesOverlay.Children.Add(cb);
				//  Add button
				Button b = new Button();
				b.Content = "OK";
				b.Tag = pair.Value;
				b.Click += DataSeriesAdd_Click;
				// The button sits 5 pixels right of the combobox: 10 + 80 + 200 + 5 = 295.
				Canvas.SetLeft(b, Canvas.GetLeft(cb) + cb.Width + 5);
				Canvas.SetTop(b, top + lowerRowShift);
				DataSeriesOverlay.Children.Add(b);
				top += itemHeight + margin;
			}
		}

		/// <summary>
		/// Only the first file's destination is read, which holds because the combobox handler
		/// gives every file in the group the same value.
		/// </summary>
		private void DataSeriesAdd_Click(object sender, RoutedEventArgs e)
		{
			Button b = sender as Button;
			var dataFile = b.Tag as List<DataFile>;
			if (dataFile[0].DestinationDataSeries.Equals("<new>"))
			{
				DataSeries ds = DataManager.CreateAnalysisDataSeries(dataFile[0].SensorName, dataFile, this);
			}
			else
			{
				// Looks the series up by name through the dictionary indexer, so a name missing
				// from AnalysisDataSeriesDict throws instead of returning null.
				AnalysisDataSeries ads = DataManager.AnalysisDataSeriesDict[dataFile[0].DestinationDataSeries] as AnalysisDataSeries;
				ads.IngestDataFiles(dataFile);
			}
			// Removes the group by the first file's SensorName, so this only takes effect when the
			// ToIngest key equals that name.
			ToIngest.Remove(dataFile[0].SensorName);
			// The rebuild creates fresh comboboxes at index 0, which resets the pending
			// destination of every remaining group to its first item.
			RefreshDataSeriesOverlay();

		}

		/// <summary>
		/// Copies the selected series name into every file of the group tagged on the combobox. A
		/// cleared selection would write null.
		/// </summary>
		private void DataSeriesCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ComboBox cb = sender as ComboBox;
			var dataFile = cb.Tag as List<DataFile>;
			foreach (var file in dataFile)
			{
				file.DestinationDataSeries = (string) cb.SelectedItem;
			}
		}

		void Window_Initialized(object sender, EventArgs e)
		{
			// Keeps the window above others while it initialises. ContentRendered turns this off
			// again.
			Topmost = true;
		}

		void Window_ContentRendered(object sender, EventArgs e)
		{
			Topmost = false;
			// Settings, the authentication-status handler and the GNSS constellation update run
			// only after the first render, with Rendered already true.
			Rendered = true;
			
			ApplySettings();
			ALPACAS_AuthenticationStatusChanged();
			UpdateGNSSConstellation();

			// A value of -1 or below leaves OpenStreetMap sampling off. Any other value selects
			// the panel before sampling is triggered.
			if (App.OSM_SamplePanel > -1)
			{
				OpenStreetMap.SamplingPanel = App.OSM_SamplePanel;
				OpenStreetMap.TriggerSampling();
			}
		}

		void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			//  Handle app shortcuts if the dummy textbox is focused
			if (txtDummyFocus.IsKeyboardFocused)
			{
				// Despite its name, this flag is true only when Control is the sole modifier held.
				// It picks the by-time or extreme-level variant of each arrow move.
				bool shift = (e.KeyboardDevice.Modifiers == ModifierKeys.Control);
				if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down)
				{
					// Arrow keys are marked handled only when a data binding is selected,
					// otherwise they continue to normal routing.
					if (DataManager.GetSelectedDataBinding() != null)
					{
						var db = DataManager.GetSelectedDataBinding();
						if (e.Key == Key.Left)
						{
							if (shift) db.ChangeSelection(DataBindingMove.PreviousByTime);
							else db.ChangeSelection(DataBindingMove.PreviousByLevel);
						}
						else if (e.Key == Key.Right)
						{
							if (shift) db.ChangeSelection(DataBindingMove.NextByTime);
							else db.ChangeSelection(DataBindingMove.NextByLevel);
						}
						else if (e.Key == Key.Up)
						{
							if (shift) db.ChangeSelection(DataBindingMove.HighestLevel);
							else db.ChangeSelection(DataBindingMove.UpLevel);
						}
						else if (e.Key == Key.Down)
						{
							if (shift) db.ChangeSelection(DataBindingMove.LowestLevel);
							else db.ChangeSelection(DataBindingMove.DownLevel);
						}
						e.Handled = true;
					}
				}
				if (shift && e.Key == Key.A) SelectTool(AnnotationTool.Get());
				else if (shift && e.Key == Key.I) SelectTool(DeploymentTool.Get());
				else if (shift && e.Key == Key.M) SelectTool(MeasureTool.Get());
				// Digits follow keyboard order: D1 picks product 0, D9 product 8 and D0 product 9.
				// Number-pad keys fall outside this range.
				if (e.Key >= Key.D0 && e.Key <= Key.D9)
				{
					int productIndex = -1;
					switch(e.Key)
					{
						case Key.D1: productIndex = 0; break;
						case Key.D2: productIndex = 1; break;
						case Key.D3: productIndex = 2; break;
						case Key.D4: productIndex = 3; break;
						case Key.D5: productIndex = 4; break;
						case Key.D6: productIndex = 5; break;
						case Key.D7: productIndex = 6; break;
						case Key.D8: productIndex = 7; break;
						case Key.D9: productIndex = 8; break;
						case Key.D0: productIndex = 9; break;
					}
					if(ClickedSurface != null)
					{
						if (ClickedSurface.dataBinding != null)
						{
							var dlg = ClickedSurface.dataBinding.GetSelectedDatasetLayerGroup();
							if (dlg != null)
							{
								var ProductsByCategory = dlg.GetProducts();
								var RGBProductsByCategory = dlg.GetRGBProducts();
								var NonDataProductsByCategory = dlg.GetNonDataProducts();

								// Flattens categories in order: data products, then RGB products,
								// then non-data products when that category exists. For example,
								// categories [A,B] and RGB [C] give A, B, C, so key 3 picks C and
								// key 4 does nothing. The RGB list must have at least as many
								// categories as the products list.
								List<string> products = new List<string>();
								for (int ci = 0; ci < ProductsByCategory.Count; ci++)
								{
									products = products.Concat(ProductsByCategory[ci]).ToList();
									products = products.Concat(RGBProductsByCategory[ci]).ToList();
									if (NonDataProductsByCategory.Count > ci) products = products.Concat(NonDataProductsByCategory[ci]).ToList();
								}

								if (productIndex < products.Count)
								{
									ClickedSurface.Product = products[productIndex];
									ClickedSurface.control.Rerender();
								}
							}
						}
					}
				}
				// Space acts like the play/pause button, which is called directly with null
				// arguments.
				if (e.Key == Key.Space) btnPsePlay_Click(null, null);
				// The active tool still receives every key here, even one already used as a
				// shortcut above.
				Tool.KeyDown(e);
			}
			else
				Tool.KeyDown(e);
		}

		private void Window_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			Tool.KeyUp(e);
		}

		private void GISLayerVisibility_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
		
		} 

		private void RegionSelect_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{

		}

		private void TestGeometry()
		{
			CartesianCoordinate observation = new CartesianCoordinate(0, 0, 0);
			Radar FromRadar = GURU2.Data.Metadata.RadarIndex.getRadar("KBMX");
			CartesianCoordinate FromRadar_Cartesian = CartesianCoordinate.FromGlobalCoordinates(FromRadar.Latitude, FromRadar.Longitude, FromRadar.AltitudeMSL + FromRadar.AntennaHeightAGL);
			double Azimuth = 2125;
			double Width = 250;
			double Elevation = 0f;
			double Degree = 0.5;
			int h = 0;
			// With h = 0 the two beam edges sit half a width either side of the azimuth: 2125 -
			// 125 = 2000 and 2125 + 125 = 2250.
			double AngleA = Azimuth - Width / 2.0 + (Width * h);
			double AngleB = Azimuth - Width / 2.0 + (Width * (h + 1));

			BeamGeometry target1 = BeamGeometry.ToTarget(new Gavaghan.Geodesy.GlobalCoordinates(FromRadar.Latitude, FromRadar.Longitude), FromRadar.AltitudeMSL + FromRadar.AntennaHeightAGL, Elevation, Degree, AngleA);
			BeamGeometry target2 = BeamGeometry.ToTarget(new Gavaghan.Geodesy.GlobalCoordinates(FromRadar.Latitude, FromRadar.Longitude), FromRadar.AltitudeMSL + FromRadar.AntennaHeightAGL, Elevation, Degree, AngleB);
			CartesianCoordinate target1_Cartesian = CartesianCoordinate.FromGlobalCoordinates(target1.FinalPosition.Latitude.Degrees, target1.FinalPosition.Longitude.Degrees, target1.BeamHeightASL);
			CartesianCoordinate target2_Cartesian = CartesianCoordinate.FromGlobalCoordinates(target2.FinalPosition.Latitude.Degrees, target2.FinalPosition.Longitude.Degrees, target2.BeamHeightASL);
			double d2 = target1_Cartesian.DistanceTo(target2_Cartesian).Range;
			double dx = target2_Cartesian.X - target1_Cartesian.X;
			double dy = target2_Cartesian.Y - target1_Cartesian.Y;
			double dz = target2_Cartesian.Z - target1_Cartesian.Z;
			int scale = 50;
			// Moves target1 by 50 times the target1-to-target2 vector, giving a point to compare
			// with the beam target 50 widths further round, computed as test2.
			CartesianCoordinate test = CartesianCoordinate.Modify(target1_Cartesian, dx * scale, dy * scale, dz * scale);
			GlobalCoordinates test1 = test.ToGlobalCoordinates();
			GlobalCoordinates test2 = BeamGeometry.ToTarget(new GlobalCoordinates(FromRadar.Latitude, FromRadar.Longitude), FromRadar.AltitudeMSL + FromRadar.AntennaHeightAGL, Elevation, Degree, AngleA + (Width * scale)).FinalPosition;
			double d3 = target1_Cartesian.DistanceTo(test).Range;
			int FromSourceLatLon = (int)(FromRadar.Latitude * 1e7);
			int FromSourceLonLon = (int)(FromRadar.Longitude * 1e7);

			// This float block and the double block below repeat the triangle calculation of
			// GetGeographicalOffset on the radar and the test point. dt then compares their
			// elevation results.
			float a = (float)System.Math.Sqrt(((float)FromRadar_Cartesian.X * (float)FromRadar_Cartesian.X + (float)FromRadar_Cartesian.Y * (float)FromRadar_Cartesian.Y));
			float b = (float)System.Math.Sqrt(((float)test.X * (float)test.X + (float)test.Y * (float)test.Y));
			float c = (float)FromRadar_Cartesian.Z;
			float d = (float)test.Z;
			float aa2 = (float)Math.Sqrt(a * a + c * c);
			float bb2 = (float)Math.Sqrt(b * b + d * d);
			float ab = b - a;
			float cd = d - c;
			float dc = (float)Math.Sqrt(ab * ab + cd * cd);
			float dd = dc; //  Inverse of normal usage on purpose
			float e = Math.Min(aa2, bb2);
			float f = Math.Max(aa2, bb2);
			float h2 = (float)Math.Sin(
						  Math.Acos(
							  dd / (2 * e)
							  +
							  e / (2 * dd)
							  -
							  (f * f) / (2 * dd * e)
							  )
						  );
			float g = (dd * h2) / f;
			float i = (float)AngleMath.Degrees(Math.Asin(g));
			float ac = (float)AngleMath.Degrees((float)Math.Atan2(c, a));
			float bd = (float)AngleMath.Degrees((float)Math.Atan2(d, b));
			float j = bd - ac;

			double rx1 = Math.Sqrt(FromRadar_Cartesian.X * FromRadar_Cartesian.X + FromRadar_Cartesian.Y * FromRadar_Cartesian.Y);
			double rx2 = Math.Sqrt(test.X * test.X + test.Y * test.Y);
			double ry1 = FromRadar_Cartesian.Z;
			double ry2 = test.Z;
			double ru2 = Math.Sqrt(rx1 * rx1 + ry1 * ry1);
			double rv2 = Math.Sqrt(rx2 * rx2 + ry2 * ry2);
			double rw = rx2 - rx1;
			double rz = ry2 - ry1;
			double ry = Math.Sqrt(rw * rw + rz * rz);
			double sx = ry;
			double sy = Math.Min(ru2, rv2);
			double sz = Math.Max(ru2, rv2);
			double mh = Math.Sin(
						   Math.Acos(
							   sx / (2 * sy)
							   +
							   sy / (2 * sx)
							   -
							   (sz * sz) / (2 * sx * sy)
							   )
					   );
			double rr = (sx * mh) / sz;
			double rs = AngleMath.Degrees(Math.Asin(rr));
			double ru = AngleMath.Degrees(Math.Atan2(ry1, rx1));
			double rv = AngleMath.Degrees(Math.Atan2(ry2, rx2));
			double rt = rv - ru;

			float[] tf2 = GetGeographicalOffset(new float[]{(float)FromRadar_Cartesian.X, (float)FromRadar_Cartesian.Y, (float)FromRadar_Cartesian.Z}, new float[]{(float)test.X, (float)test.Y, (float)test.Z});

			#region Proof of concept
			double dt = 1 + Math.Abs(rs - i);
			double dLat = test2.Latitude.Degrees - FromRadar.Latitude;
			double dLon = test2.Longitude.Degrees - FromRadar.Longitude;
			#endregion
		}

		//  Return the geographic azimuth and elevation of the observation relative to the radar
		private float[] GetGeographicalOffset(float[] Radar, float[] Observation)
		{

			#region Original

			// a and b are distances from the z axis, and c and d are heights. e and f are then the
			// distances of radar and observation from the origin, and j is the distance between
			// them.
			float a = (float)System.Math.Sqrt((Radar[0] * Radar[0] + Radar[1] * Radar[1]));
			float b = (float)System.Math.Sqrt((Observation[0] * Observation[0] + Observation[1] * Observation[1]));
			float c = Radar[2];
			float d = Observation[2];
			float e = (float)Math.Sqrt(a * a + c * c);
			float f = (float)Math.Sqrt(b * b + d * d);
			float g = b - a;
			float i = d - c;
			float j = (float)Math.Sqrt(g * g + i * i);
			float k = j;
			float l = Math.Min(e, f);
			float m = Math.Max(e, f);
			// The bracket equals (k² + l² - m²) / (2kl), the law of cosines for the angle opposite
			// m. Then o = k·sin/m gives, by the law of sines, the sine of the angle opposite k,
			// the angle at the origin. Example: k = 3, l = 4, m = 5 gives 0.375 + 0.667 - 1.042 =
			// 0, so the sine is 1, o = 0.6 and the result is 36.87°. Coincident points make k zero
			// and the result NaN.
			float n = (float)Math.Sin(
						  Math.Acos(
							  k / (2 * l)
							  +
							  l / (2 * k)
							  -
							  (m * m) / (2 * k * l)
							  )
						  );
			float o = (k * n) / m;
			float elevationOffsetDegrees = (float)AngleMath.Degrees(Math.Asin(o));
			// Asin only yields a non-negative angle here, so the sign is forced negative when the
			// observation lies below the radar in z.
			if(Radar[2] > Observation[2] && elevationOffsetDegrees > 0) elevationOffsetDegrees *= -1;

			var ua = d / b;
			var ub = a * ua;
			var uc = ub - c;
			var ud = (float)Math.Atan2(c + uc / 2, a);
			var ue = (float)AngleMath.Degrees(ud);
			var ce = (float)Math.Cos(ud) * uc;
			var cf = (float)Math.Atan2(ce / 2, a) * 2;
			var cg = (float)AngleMath.Degrees(cf);

			a = Radar[0];
			b = Observation[0];
			c = Radar[1];
			d = Observation[1];
			e = (float)Math.Sqrt(a * a + c * c);
			f = (float)Math.Sqrt(b * b + d * d);

			g = b - a;
			i = d - c;
			j = (float)Math.Sqrt(g * g + i * i);
			k = j;
			l = Math.Min(e, f);
			m = Math.Max(e, f);
			n = (float)Math.Sin(Math.Acos(
							k / (2 * l)
							+
							l / (2 * k)
							-
							(m * m) / (2 * k * l)));
			o = (k * n) / m;
			float bg = (float)AngleMath.Degrees(Math.Asin(o));

			// Overwrites the triangle result with the difference of the two points' angles round
			// the z axis, in radians. For radar (1, 0) and observation (0, 1) this is π/2 - 0 =
			// 1.5708.
			bg = (float)(Math.Atan2(d, b) - Math.Atan2(c, a));

			return new [] {elevationOffsetDegrees, bg};
			#endregion
		}

		private void MenuItem_Click(object sender, RoutedEventArgs e)
		{
			MakeSidelobePlot();
		}

		/// <summary>
		/// Requires the selected dataset to be a RadarVolume. Each gate of sweep 0 at or above 32
		/// dBZ in DBZHC becomes a reference point at offset 0. The same gate index in every other
		/// sweep, on the ray nearest that azimuth, adds an entry at that sweep's elevation holding
		/// its dB difference from the reference.
		/// </summary>
		private void MakeSidelobePlot()
		{
			DataBinding binding = DataManager.GetSelectedDataBinding();
			if (binding != null)
			{
				RadarVolume rv = binding.GetSelectedDataset() as RadarVolume;
				float minZhh = 32;
				string product = "DBZHC";
				int productCode = rv.Sweeps[0].GetProductCode(product);
				List<AngleEntry> list = new List<AngleEntry>();
				for (int i = 0; i < rv.Sweeps[0].Rays.Count; i++)
				{
					for (int j = 0; j < rv.Sweeps[0].Rays[i].GateCount; j++)
					{
						float dbzh = rv.Sweeps[0].Rays[i].Moments[productCode][j];
						// Negative infinity and NaN values are skipped, in the reference sweep and
						// in the other sweeps alike.
						if (float.IsNegativeInfinity(dbzh) || float.IsNaN(dbzh)) continue;
						if (dbzh >= minZhh)
						{
							//  Add the center to the list
							list.Add(new AngleEntry(rv.Sweeps[0].Rays[i].RawElevation, 0));
							//  Gather all the outer points
							for (int s = 1; s < rv.Sweeps.Count; s++)
							{
								int ray = rv.Sweeps[s].GetRay(rv.Sweeps[0].Rays[i].Azimuth);
								float otherDbzh = rv.Sweeps[s].Rays[ray].Moments[productCode][j];
								if (float.IsNegativeInfinity(otherDbzh) || float.IsNaN(otherDbzh)) continue;
								list.Add(new AngleEntry(rv.Sweeps[s].Rays[ray].RawElevation, otherDbzh - dbzh));
							}
						}
					}
				}

				list = list.OrderBy(x => x.Angle).ToList();
				string fileName = "E:\\Sidelobes\\" + rv.Sweeps[0].RadarInfo.Name + ".csv";
				// FileMode.Create overwrites an existing file of the same radar name.
				StreamWriter sw = new StreamWriter(new FileStream(fileName, FileMode.Create));
				sw.WriteLine("Angle,DB");
				for (int i = 0; i < list.Count; i++)
				{
					sw.WriteLine(list[i].Angle.ToString() + "," + list[i].DBOffset.ToString());
				}
				sw.Close();

				//  Make binned values
				int bins = list.Count / 1000;
				List<List<AngleEntry>> binned = new List<List<AngleEntry>>();
				for (int i = 0; i < bins; i++)
				{
					binned.Add(new List<AngleEntry>());
					for (int j = 0; j < 1000; j++)
					{
						binned[i].Add(list[i * 1000 + j]);
					}
				}
				fileName = "E:\\Sidelobes\\" + rv.Sweeps[0].RadarInfo.Name + "_binned.csv";
				sw = new StreamWriter(new FileStream(fileName, FileMode.Create));
				sw.WriteLine("Angle,DB");
				for (int i = 0; i < binned.Count; i++)
				{
					// Each bin line pairs the angular average of its angles, from
					// AngleMath.AverageAngles, with the plain mean of its dB offsets.
					sw.WriteLine(
						  AngleMath.AverageAngles(binned[i].Select(x => x.Angle)).ToString()
						+ ","
						+ binned[i].Select(x => x.DBOffset).Average().ToString()
					);
				}
				sw.Close();
			}
		}

		/// <summary>
		/// Unticks the console menu item and saves ShowConsole as 0, so the setting persists
		/// through the general settings file.
		/// </summary>
		public void ConsoleHidden()
		{
			ConsoleMenuItem.IsChecked = false;
			App.ShowConsole = 0;
			App.WriteGeneralSettings();
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Shutdown order: stop GNSS, dispose palettes and shapefiles, close the helper
			// windows, then terminate managed threads. Only after that are settings saved and
			// external windows signalled.
			LocalGNSS.End();

			Rendering.ColorPaletteManager.DisposeAll();
			Shapefile.DisposeAll();

			// ForceClose is set before Close so the console window actually closes rather than
			// just hiding.
			winConsole.ForceClose = true;
			winConsole.Close();
			winCoprocessor.Close();

			ThreadManager.TerminateAll();

			//  Deauth to prevent annotation window trying stuff after it closes
			if (GURU.Core.ALPACAS.Client.Authenticated) GURU.Core.ALPACAS.Client.Authenticated = false;

			//  Save startup viewport
			App.StartupView = ViewportSet.AllSets[0].Clone(true);

			App.WriteGeneralSettings();

			// First throws if the crashmon process has no window handles. The first handle is
			// signalled twice, once in the loop and once after it.
			var pHandlesEnumerable = EnumerateProcessWindowHandles(crashmon.Id);
			IntPtr proc = pHandlesEnumerable.First();
			foreach (var h in pHandlesEnumerable) SendExitSignal(h);
			SendExitSignal(proc);

			// The window ends the application with exit code 3829, set both through Shutdown and
			// on Environment.ExitCode.
			Application.Current.Shutdown(3829);
			System.Environment.ExitCode = 3829;
		}

		#region Verify Calibrations

		private void Regions_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{

		}


		#endregion

		#region Dual-Doppler tool
		/// <summary>
		/// Fetches each tool singleton, stores it in its menu item's Tag for
		/// ToolMenuItem_PreviewMouseUp, and hands it the tab pages and controls it drives.
		/// tabBounds is shared by the bounds, dual-Doppler and gridding tools. tabGridParameters
		/// and btnExecuteGridding are shared by dual-Doppler and gridding.
		/// </summary>
		private void InitializeTools()
		{
			BoundsTool BoundsTool = GURU2.Tools.BoundsTool.Get() as BoundsTool;
			BoundsToolMenuItem.Tag = BoundsTool;
			//  Bounds stuff
			BoundsTool.TabPages.Add(tabBounds);
			BoundsTool.cbBoundingBoxes = cbBoundingBoxes;
			BoundsTool.NameChanged = txtBoundingBoxName_TextChanged;
			BoundsTool.txtBoundingBoxName = txtBoundingBoxName;
			BoundsTool.ParametersChanged = BoundingBoxParameters_TextChanged;
			BoundsTool.txtBoundingBoxLatitudeOrigin = txtBoundingBoxOriginLatitude;
			BoundsTool.txtBoundingBoxLongitudeOrigin = txtBoundingBoxOriginLongitude;
			BoundsTool.txtBoundingBoxWidth = txtBoundingBoxWidth;
			BoundsTool.txtBoundingBoxHeight = txtBoundingBoxHeight;

			DualDopplerTool DualDopplerTool = GURU2.Tools.DualDopplerTool.Get() as DualDopplerTool;
			DualDopplerToolMenuItem.Tag = DualDopplerTool;
			//  Everything else
			DualDopplerTool.TabPages.Add(tabBounds);
			DualDopplerTool.TabPages.Add(tabDualDopplerDataSources);
			DualDopplerTool.TabPages.Add(tabGridParameters);
			DualDopplerTool.TabPages.Add(tabDualDopplerSynthesis);
			DualDopplerTool.rbDDPrimaryDBAutomatic = rbDDPrimaryDBAutomatic;
			DualDopplerTool.rbDDPrimaryDBManual = rbDDPrimaryDBManual;
			DualDopplerTool.btnDDPrimaryDBSelectData = btnDDPrimaryDBSelectData;
			DualDopplerTool.lblDDPrimaryDBSelectedData = lblDDPrimaryDBSelectedData;
			DualDopplerTool.lblDDPrimaryDBDataStartTime = lblDDPrimaryDBDataStart;
			DualDopplerTool.lblDDPrimaryDBDataDuration = lblDDPrimaryDBDataDuration;
			DualDopplerTool.rbDDSecondaryDBAutomatic = rbDDSecondaryDBAutomatic;
			DualDopplerTool.rbDDSecondaryDBManual = rbDDSecondaryDBManual;
			DualDopplerTool.btnDDSecondaryDBSelectData = btnDDSecondaryDBSelectData;
			DualDopplerTool.lblDDSecondaryDBSelectedData = lblDDSecondaryDBSelectedData;
			DualDopplerTool.lblDDSecondaryDBDataStartTime = lblDDSecondaryDBDataStart;
			DualDopplerTool.lblDDSecondaryDBDataDuration = lblDDSecondaryDBDataDuration;
			DualDopplerTool.btnLaunchGriding = btnExecuteGridding;

			GriddingTool GriddingTool = GURU2.Tools.GriddingTool.Get() as GriddingTool;
			GriddingToolMenuItem.Tag = GriddingTool;
			//  Bounds stuff
			GriddingTool.TabPages.Add(tabBounds);
			GriddingTool.TabPages.Add(tabGriddingDataSource);
			GriddingTool.TabPages.Add(tabGridParameters);
			GriddingTool.cbGriddingDB = cbGriddingDB;
			GriddingTool.cbGriddingDB_SelectionChanged = cbGriddingDB_SelectionChanged;
			GriddingTool.cbGriddingBB = cbGriddingBoundingBox;
			GriddingTool.rbGriddingAutomatic = rbGriddingAutomatic;
			GriddingTool.rbGriddingManual = rbGriddingManual;
			GriddingTool.btnGriddingSelectData = btnGriddingSelectData;
			GriddingTool.lblGriddingSelectedData = lblGriddingSelectedData;
			GriddingTool.lblGriddingDataStartTime = lblGriddingDataStartTime;
			GriddingTool.lblGriddingDataDuration = lblGriddingDataDuration;
			GriddingTool.btnLaunchGridding = btnExecuteGridding;

			AxisymmetricAnalysisTool AxisymmetricTool = GURU2.Tools.AxisymmetricAnalysisTool.Get() as AxisymmetricAnalysisTool;
			AxisymmetricMenuItem.Tag = AxisymmetricTool;
			AxisymmetricTool.TabPages.Add(tabAxisymData);

			AnnotationTool AnnotationTool = GURU2.Tools.AnnotationTool.Get() as AnnotationTool;
			miALPACASAnnotations.Tag = AnnotationTool;
			AnnotationTool.TabPages.Add(tabAnnotationDeployment);
			AnnotationTool.TabPages.Add(tabAnnotationAnotation);
			AnnotationTool.TabPages.Add(tabAnnotationHistory);

			SolarTool SolarTool = GURU2.Tools.SolarTool.Get() as SolarTool;
			SolarAlignmentMenuItem.Tag = SolarTool;
			SolarTool.TabPages.Add(tabSolar);
			SolarTool.TabPages.Add(tabSolarDetect);

			LabelingTool LabelingTool = GURU2.Tools.LabelingTool.Get() as LabelingTool;

			DeploymentTool DeploymentTool = GURU2.Tools.DeploymentTool.Get() as DeploymentTool;
			DeployInstrumentsMenuItem.Tag = DeploymentTool;
			DeploymentTool.TabPages.Add(tabInstrumentDeploy);

			MeasureTool MeasureTool = GURU2.Tools.MeasureTool.Get() as MeasureTool;
			MeasureMenuItem.Tag = MeasureTool;

			RGBProductTool RGBProductTool = GURU2.Tools.RGBProductTool.Get() as RGBProductTool;
			RGBProductMenuItem.Tag = RGBProductTool;

			// Called only after every tool has its controls wired, passing null rather than any of
			// the tools above.
			SelectTool(null);
		}

		private void ToolMenuItem_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			// Relies on the Tag set in InitializeTools. A menu item without a Tool in its Tag
			// passes null to SelectTool.
			Tool tool = (sender as MenuItem).Tag as Tool;
			SelectTool(tool);
		}

		#endregion
	}
}
