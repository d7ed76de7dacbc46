/*
 * Runs a command console window. Lines typed into the input box are handled in
 * TextBox_PreviewKeyDown, which keeps a browsable history and passes each submitted line to
 * ProcessCommand. ProcessCommand splits the line into lowercased and original-case words, matches
 * the first word against a fixed set of commands, checks the argument count with ValidateCommand,
 * and then calls into the data, rendering, GIS, threading and network modules. All output goes
 * through Print, ThreadsafePrint and DelegatedPrint. These move each entry onto the UI thread, log
 * it, append coloured text to the rich text document and trim the oldest blocks past MaxLines.
 * DisplayQueueProcessor drains MessageQueue through the same path until ThreadKill is set, which
 * Window_Closing does when it hides the window instead of closing it.
 */
using GURU.Core;
using GURU.Core.ALPACAS;
using GURU.Core.Threading;
using GURU2.Data;
using GURU2.Data.Metadata;
using GURU2.Events.Tasks;
using GURU2.GIS;
using GURU2.Rendering;
using GURU2.Rendering.Viewports;
using GURU2.Utilities;
using Gavaghan.Geodesy;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using GURU2.Data.DataSources;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for ConsoleWindow.xaml
    /// </summary>
    public partial class ConsoleWindow : Window
    {
        /// <summary>
        /// Entries are in entry order, with the oldest at index 0.
        /// </summary>
        private List<string> CommandQueue = new List<string>();
        /// <summary>
        /// Index into CommandQueue of the entry shown while browsing with Up and Down. While
        /// browsing it stays between 0 and CommandQueue.Count - 1, and submitting a line puts it
        /// back to -1.
        /// </summary>
        private int CommandQueueIndex = -1;
        /// <summary>
        /// This is the number of printed entries kept in the document before the oldest are
        /// removed.
        /// </summary>
        private int MaxLines = 150;
        /// <summary>
        /// Number of entries DelegatedPrint has written that are still counted as present.
        /// DelegatedPrint adds one per entry and ConstrainTextRange subtracts one per removed
        /// block, so after every print it is at most MaxLines.
        /// </summary>
        private int CurrentLines = 0;
        /// <summary>
        /// This is a shared flag object so a running loop sees a change made elsewhere.
        /// </summary>
        private Wrapper<bool> ThreadKill = new Wrapper<bool>() { Value = false };
        /// <summary>
        /// Thread-safe queue of entries waiting to be shown. DisplayQueueProcessor takes them out
        /// in arrival order and prints each through ThreadsafePrint, so the UI document is only
        /// touched on the UI thread.
        /// </summary>
        private ConcurrentQueue<ConsoleEntry> MessageQueue = new ConcurrentQueue<ConsoleEntry>();

        /// <summary>
        /// Read only in Window_Closing. While it is false, every close request is turned into a
        /// hide. When it is true, the close goes ahead and the window's output and history are
        /// discarded with it.
        /// </summary>
        public bool ForceClose = false;

        /// <summary>
        /// Builds the controls declared in XAML. No history, output or background loop is started
        /// here.
        /// </summary>
        public ConsoleWindow()
        {
            InitializeComponent();
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Runs before the input box handles a key. Up and Down walk CommandQueue and copy the
        /// chosen entry into the box, Return submits the box text, and every other key is left
        /// alone. e.Handled is not set, so the text box still receives these keys after this
        /// handler.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                if (CommandQueue.Count > 0)
                {
                    // -1 means the user is not browsing history. The first Up or Down press jumps
                    // to the newest entry.
                    if (CommandQueueIndex == -1)
                        CommandQueueIndex = CommandQueue.Count - 1;
                    else
                    {
                        // Up stops at the oldest entry and does not wrap.
                        if (CommandQueueIndex > 0)
                            CommandQueueIndex--;
                    }

                    // For example, with three stored commands the first Up shows index 2, the next
                    // shows 1, then 0, and further presses stay on 0.
                    InputTextbox.Text = CommandQueue[CommandQueueIndex];
                    // Puts the caret after the recalled text so the user can keep typing at its
                    // end.
                    InputTextbox.CaretIndex = InputTextbox.Text.Length;
                }
            }
            else if (e.Key == Key.Down)
            {
                if (CommandQueue.Count > 0)
                {
                    // While not browsing, Down does the same as Up and shows the newest entry. The
                    // two keys only differ once browsing has started.
                    if (CommandQueueIndex == -1)
                        CommandQueueIndex = CommandQueue.Count - 1;
                    else
                    {
                        // Down stops at the newest entry and does not wrap or clear the box.
                        if (CommandQueueIndex < CommandQueue.Count - 1)
                            CommandQueueIndex++;
                    }

                    // With three stored commands, Down from index 0 shows 1, then 2, and then
                    // stays on 2.
                    InputTextbox.Text = CommandQueue[CommandQueueIndex];
                    InputTextbox.CaretIndex = InputTextbox.Text.Length;
                }
            }
            else if (e.Key == Key.Return)
            {
                // The raw text is kept with its original case and tabs, so history recalls exactly
                // what was typed, not the normalised form ProcessCommand works on.
                string Command = InputTextbox.Text;
                InputTextbox.Text = "";
                // Every entered line is stored, including empty lines and repeats. An empty line
                // adds history but ProcessCommand ignores it.
                CommandQueue.Add(Command);
                // Resets browsing so the next Up starts again from the newest command.
                CommandQueueIndex = -1;
                // The box is cleared and the history updated before the command runs, so a command
                // that blocks or throws still leaves both in their new state.
                ProcessCommand(Command);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Unless ForceClose is set, closing only hides the window so it can be shown again
            // with its output and history intact.
            if (!ForceClose)
            {
                // Stops the DisplayQueueProcessor loop while the window is hidden.
                ThreadKill.Value = true;
                // The cancel flag has to be set before the handler returns, because WPF carries
                // out the close once the Closing handlers finish without it.
                e.Cancel = true;
                Hide();
                // Tells the main window the console is no longer visible.
                GURU2.Program.winMain.ConsoleHidden();
            }
        }

        /// <summary>
        /// Compares the number of words after the command word with the exact count a command
        /// expects. Callers run the command only when this returns null, and otherwise either print
        /// the returned text or drop it, depending on the case.
        /// </summary>
        private string ValidateCommand(string[] cmdSegs, int args)
        {
            // Arguments are counted without the command word. For example, "rhi 1.5 2" splits into
            // 3 pieces, which is 2 arguments.
            if (cmdSegs.Length - 1 < args)
                return "Not enough arguments.";
            else if (cmdSegs.Length - 1 > args)
                return "Too many arguments.";
            // Null means the count matched exactly. Any string returned is the message to print.
            return null;
        }

        /// <summary>
        /// Parses one line and runs the matching command. Matching is case-insensitive because it
        /// uses the lowercased words, and repeated spaces are ignored because empty pieces are
        /// dropped. Most cases echo the line, check the argument count, and then do their work
        /// inside a try block that either swallows or prints exceptions. Some cases echo through
        /// Program.Print instead of this window's Print. A command whose numeric arguments fail to
        /// parse usually prints nothing beyond the echo.
        /// </summary>
        public void ProcessCommand(string cmd)
        {
            // Tabs become spaces because both splits below split only on spaces.
            cmd = cmd.Replace('\t', ' ');
            // The lowercased pieces are used for matching commands and parsing numbers. Both
            // arrays come from the same split of the same text, so their indexes refer to the same
            // words.
            string[] segs = cmd.ToLower().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // These pieces keep the user's casing and are used for names, tags, product IDs and
            // folder parts.
            string[] unm_segs = cmd.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // A blank or whitespace-only line splits into no words, so it returns here before
            // anything is echoed.
            if (segs.Length == 0) return;
            // Holds the ValidateCommand result. Every case reuses this one variable, and in the
            // time case it is assigned twice.
            string final;
            switch (segs[0])
            {
                // Takes one integer. With -1 the first series from DataManager.GetAllSeries is
                // used. The series is given to a new SweepQCTask, which is registered with
                // Events.Dispatcher as a listener on the SweepLoaded event type.
                case "eventtest":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 1);
                    if (final == null)
                    {
                        try
                        {
                            int Sweep = Convert.ToInt32(segs[1]);
                            DataSeries Series = null;

                            List<DataSeries> Series2 = DataManager.GetAllSeries();
                            // With -1 and no series loaded, indexing the empty list throws, and
                            // the catch below prints that exception's message.
                            if (Sweep == -1) Series = Series2[0];

                            SweepQCTask task = new SweepQCTask(Series);
                            Events.Listener lstn = new Events.Listener(Events.EventType.SweepLoaded, task);
                            Events.Dispatcher.RegisterListener(lstn);
                        }
                        catch (Exception ex)
                        {
                            // Parse failures and any other exceptions from this case are printed
                            // indented beneath the echoed command, with no source tag.
                            CommandPrint("    " + ex.Message);
                        }
                    }
                    else Print(Color.OrangeRed, "GURU2", final);
                    break;
                // Takes no arguments. Prints one orange-red GURU2 entry for each line returned by
                // ThreadManager.GetThreadList.
                case "listthreads":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        List<string> dg = ThreadManager.GetThreadList();
                        foreach (string qq in dg)
                            Print(Color.OrangeRed, "GURU2", qq);
                    }
                    else Print(Color.OrangeRed, "GURU2", final);
                    break;
                // Takes one thread number and passes it to ThreadManager.RequestTerminateThread. A
                // non-integer argument, or any exception from the request, is swallowed, so only
                // the echo appears.
                case "killthread":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 1);
                    if (final == null)
                    {
                        try
                        {
                            int tquita = Convert.ToInt32(segs[1]);
                            ThreadManager.RequestTerminateThread(tquita);
                        }
                        catch { }
                    }
                    else Print(Color.OrangeRed, "GURU2", final);
                    break;
                // Takes no arguments. Projects a fixed latitude and longitude with a
                // TransverseMercator built from -95 and the WGS84 semi-major and semi-minor axes,
                // then converts the result back. The start, projected and recovered values are
                // printed so the two conversions can be compared.
                case "utmtest":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        GIS.Projections.TransverseMercator UTMProjection = new GIS.Projections.TransverseMercator(-95, Ellipsoid.WGS84.SemiMajorAxis, Ellipsoid.WGS84.SemiMinorAxis);
                        double testlat = 41.0481346;
                        double testlon = -101.9458715;

                        Print(Color.Orange, "UTMTest", "Begin LL: " + testlat.ToString() + " " + testlon.ToString());

                        // The projected result is read as two array elements, index 0 and index 1,
                        // and those same two values are fed back into GetGeographicCoordinates.
                        double[] utepc = UTMProjection.GetProjectedCoordinates(testlat, testlon);

                        Print(Color.Orange, "UTMTest", "UTM: " + utepc[0].ToString() + " " + utepc[1].ToString());

                        // Reverse the results
                        double[] gucom = UTMProjection.GetGeographicCoordinates(utepc[0], utepc[1]);

                        Print(Color.Orange, "UTMTest", "Final LL: " + gucom[0].ToString() + " " + gucom[1].ToString());
                    }
                    else Print(Color.OrangeRed, "GURU2", final);
                    break;
                // Takes no arguments. Creates an analysis series named Dummy, builds a dummy
                // projected square grid layer for it, and adds that layer as a single-layer
                // gridded dataset. This case has no try block, so an exception from these calls
                // leaves ProcessCommand.
                case "dummygrid":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        DataSeries nds = DataManager.CreateAnalysisDataSeries("Dummy", Program.winMain);

                        int k = 0;
                        // k starts at 0 and is passed by reference, so FromDummy can change it.
                        DataGridLayer dgl = ProjectedSquareGrid.FromDummy(nds, ref k);
                        nds.AddDataset(GriddedDataset.FromSingleLayer(nds, dgl));
                    }
                    else Print(Color.OrangeRed, "GURU2", final);
                    break;
                // Takes two decimals and passes them to the main window's ExtractRHIConsole. The
                // numbers are parsed with the invariant culture, so a dot is the decimal separator
                // whatever the system locale. Bad numbers are ignored without a message.
                case "rhi":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 2);
                    if (final == null)
                    {
                        try
                        {
                            double x = Convert.ToDouble(segs[1], System.Globalization.CultureInfo.InvariantCulture);
                            double y = Convert.ToDouble(segs[2], System.Globalization.CultureInfo.InvariantCulture);

                            Program.winMain.ExtractRHIConsole(x, y);
                        }
                        catch { }
                    }
                    else Print(Color.OrangeRed, "GURU2", final);
                    break;
                case "multi_rhi":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 2);
                    if (final == null)
                    {
                        try
                        {
                            // These take whole numbers, unlike rhi, which takes decimals.
                            int x = Convert.ToInt32(segs[1]);
                            int y = Convert.ToInt32(segs[2]);

                            // A decimal such as 1.5 makes ToInt32 throw, and the command then does
                            // nothing after the echo.
                            Program.winMain.ExtractMultiRHIConsole(x, y);
                        }
                        catch { }
                    }
                    else Print(Color.OrangeRed, "GURU2", final);
                    break;
                // Takes no arguments and lists the CUDA devices with the tag CUDA. From this case
                // on, most commands report a wrong argument count through CommandPrint in plain
                // white, not as the orange-red GURU2 entry used by the cases above.
                case "cuda":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            // Lists each device, or prints a single line when none is found.
                            if (CUDA.Controller.Devices.Count > 0)
                            {
                                foreach (CUDA.Device dev in CUDA.Controller.Devices)
                                {
                                    Print(Color.GreenYellow, "CUDA", dev.ToString());
                                }
                            }
                            else
                            {
                                Print(Color.GreenYellow, "CUDA", "No supported CUDA devices.");
                            }
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes one integer count and hands it to
                // CUDA.Benchmarks.BarnesStandard.AsynchronousTest. Any error, including a
                // non-integer count, is swallowed after the echo.
                case "barnes":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 1);
                    if (final == null)
                    {
                        try
                        {
                            int qty = Convert.ToInt32(segs[1]);
                            CUDA.Benchmarks.BarnesStandard.AsynchronousTest(qty);
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Requires one decimal argument. Only when that argument parses with the invariant
                // culture is Rendering.Renderer.RerenderAll called.
                case "shp":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 1);
                    if (final == null)
                    {
                        try
                        {
                            double yieldv = Convert.ToDouble(segs[1], System.Globalization.CultureInfo.InvariantCulture);

                            Rendering.Renderer.RerenderAll();
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Echoes the raw line through Program.Print. Takes one azimuth as a decimal,
                // applies it with Rotate to layers of the selected layer group of the selected
                // binding, and then rerenders. With no selected binding, only the rerender
                // happens.
                case "rotate":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 1);
                    if (final == null)
                    {
                        try
                        {
                            double azimuth = Convert.ToDouble(segs[1], System.Globalization.CultureInfo.InvariantCulture);
                            // If a binding is selected but has no selected layer group, dlg is
                            // null, the loop throws, and the catch skips the rerender.
                            if (DataManager.GetSelectedDataBinding() != null)
                            {
                                DatasetLayerGroup dlg = DataManager.GetSelectedDataBinding().GetSelectedDatasetLayerGroup();
                                foreach (DatasetLayer d in dlg.GetAllLayers())
                                {
                                    // Only georeferenced PPI layers are rotated, and other layer
                                    // types are left alone.
                                    if (d.Type == DatasetLayerType.GeoPPI)
                                    {
                                        (d as GeoreferencedPPI).Rotate(azimuth);
                                    }
                                }
                            }
                            Rendering.Renderer.RerenderAll();
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes no arguments. Widens the main window by one unit 1000 times, saving a
                // screenshot and sleeping 10 ms after each step. The loop runs on the thread that
                // called ProcessCommand, so the sleeps alone hold that thread for at least 10
                // seconds.
                case "widthtest":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            for (int i = 0; i < 1000; i++)
                            {
                                Program.winMain.Width += 1;
                                Program.winMain.SaveScreenshot();
                                System.Threading.Thread.Sleep(10);
                            }
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes azimuth, elevation and range as decimals. The radar comes from the first
                // layer of the selected group, which must be a Cut whose first layer is a
                // GeoreferencedPPI. The command prints the latitude and longitude that
                // BeamGeometry.ToTarget reaches from the radar's position and MSL altitude. A
                // failed cast or lookup throws, and the exception is swallowed.
                case "targettest":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 3);
                    if (final == null)
                    {
                        try
                        {
                            double az = Convert.ToDouble(segs[1], System.Globalization.CultureInfo.InvariantCulture);
                            double el = Convert.ToDouble(segs[2], System.Globalization.CultureInfo.InvariantCulture);
                            double rg = Convert.ToDouble(segs[3], System.Globalization.CultureInfo.InvariantCulture);

                            Radar radar = ((DataManager.GetSelectedDataBinding().GetSelectedDatasetLayerGroup() as Cut).GetAllLayers()[0] as GeoreferencedPPI).RadarInfo;

                            // The radar's latitude, longitude and AltitudeMSL are the start of the
                            // beam, and the three parsed values are passed through in the same
                            // order.
                            BeamGeometry target = BeamGeometry.ToTarget(new GlobalCoordinates(radar.Latitude, radar.Longitude), radar.AltitudeMSL, az, el, rg);

                            Print(Color.Orange, "Coordinates", target.FinalPosition.Latitude.Degrees.ToString() + " " + target.FinalPosition.Longitude.Degrees.ToString());
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                case "elevcorr":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes no arguments. Reloads placemark set 0 from the uscities CSV with the flag
                // true and then rerenders.
                case "merz":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            // The CSV path is joined to the Executable folder entry by plain
                            // concatenation, so the result depends on that entry ending with a
                            // path separator.
                            string subpath = ApplicationData.Folders["Executable"] + @"Resources\uscities.csv";

                            PlacemarkSet ps = Geographer.PlacemarkSets[0];
                            // The new set replaces slot 0 before the old label geometry is
                            // disposed, so the slot never holds disposed geometry. merz and marz
                            // differ only in the flag passed here.
                            Geographer.PlacemarkSets[0] = new PlacemarkSet(subpath, true);
                            ps.LabelGeometry.Dispose();

                            Rendering.Renderer.RerenderAll();
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Same as merz, except that the new PlacemarkSet is built with the flag false.
                case "marz":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            string subpath = ApplicationData.Folders["Executable"] + @"Resources\uscities.csv";

                            PlacemarkSet ps = Geographer.PlacemarkSets[0];
                            Geographer.PlacemarkSets[0] = new PlacemarkSet(subpath, false);
                            ps.LabelGeometry.Dispose();

                            Rendering.Renderer.RerenderAll();
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                case "post":
                    break;
                // Takes no arguments. Builds the beam geometry between two fixed points from fixed
                // arguments and prints the emitter angle, the range in kilometres, the earth
                // radius at each end and their difference. Then, for each elevation in elevstep,
                // it follows the same azimuth and range with ToTarget and prints the beam height
                // above sea level and that height minus a fixed offset, labelled AGL.
                case "jb":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            Radar Beale = RadarIndex.getRadar("KLNX");
                            BeamGeometry bg = BeamGeometry.FromTarget(new GlobalCoordinates(41.957943, -100.576225), new GlobalCoordinates(43.4508, -100.5244), 948, 9753.6);

                            CommandPrint("Target Elev.: " + bg.EmitterAngle.ToString("0.00"));
                            // BeamRange is divided by 1000 and printed with two decimals, so a
                            // range of 150000 prints as 150.00km.
                            CommandPrint("Beam Range: " + (bg.BeamRange / 1000.0f).ToString("0.00") + "km");
                            CommandPrint("r1: " + bg.InitialEarthRadius.ToString("0") + "m");
                            CommandPrint("r2: " + bg.FinalEarthRadius.ToString("0") + "m");
                            CommandPrint("dr: " + (bg.FinalEarthRadius - bg.InitialEarthRadius).ToString("0") + "m");

                            double[] elevstep = new double[] { 0.5, 0.9, 1.3, 1.8, 2.4, 3.1 };
                            foreach (double elev in elevstep)
                            {
                                if (elev == 1.8) elevstep[0] = 0.5;

                                BeamGeometry beam = BeamGeometry.ToTarget(new GlobalCoordinates(41.957943, -100.576225),
                                    948, bg.EmitterAzimuth, elev, bg.BeamRange);

                                // Elevations are printed with one decimal and heights with one
                                // decimal, in metres.
                                CommandPrint(elev.ToString("0.0") + " Elev. Height: " + beam.BeamHeightASL.ToString("0.0") + "m MSL / " + (beam.BeamHeightASL - 706.6).ToString("0.0") + "m AGL");
                            } 
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes no arguments. Builds three prompt inputs, a text field, a dropdown filled
                // from Client.ChatGroupNames and a file picker, and shows them in a
                // DynamicPromptWindow. ShowDialog is modal, so ProcessCommand does not return
                // until the dialog closes.
                case "prompttest":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            List<PromptWindowInput> err = new List<PromptWindowInput>();
                            err.Add(new PromptWindowInput("depl-name", "Deployment Name", PromptWindowInputType.Text, null));
                            err.Add(new PromptWindowInput("grps", "Share to Group", PromptWindowInputType.Dropdown, Client.ChatGroupNames.ToArray()));
                            err.Add(new PromptWindowInput("cal", "Input Calibration File", PromptWindowInputType.File, null));
                            DynamicPromptWindow dpw = new DynamicPromptWindow("testwin", err);
                            dpw.ShowDialog();
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Exports one product of the selected PPI layer as a KML file of coloured gate
                // polygons. The product ID keeps its original case, and that same string is passed
                // to GetSelectedDatasetLayer, GetProductCode and ColorPaletteManager.Get. The file
                // is built in two passes over the same gates: first one Style per gate, then one
                // Placemark per gate that refers to its style by id. Both passes skip the same
                // gates, so every style reference has a matching style.
                case "kml":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 1);
                    if (final == null)
                    {
                        try
                        {
                            string productID = unm_segs[1];
                            // A return here leaves ProcessCommand with no message printed.
                            if (DataManager.GetSelectedDataBinding() == null || DataManager.GetSelectedDataBinding().GetSelectedDatasetLayerGroup() == null) return;
                            GeoreferencedPPI ppi = DataManager.GetSelectedDataBinding().GetSelectedDatasetLayer(productID) as GeoreferencedPPI;
                            // The as cast yields null when the layer found for this product is not
                            // a GeoreferencedPPI, and the export then stops here without a
                            // message.
                            if (ppi == null) return;
                            // -1 means the layer has no moment for this product, and nothing is
                            // exported.
                            int pci = ppi.GetProductCode(productID);
                            if (pci == -1) return;

                            StringBuilder sb = new StringBuilder();

                            // KML Header
                            sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                            sb.AppendLine("<kml xmlns=\"http://www.opengis.net/kml/2.2\">");

                            // Main folder
                            sb.AppendLine("\t<Folder>");
                            sb.AppendLine("\t\t<name>Sweep</name>");

                            // Declare a style for each gate
                            for (int i = 0; i < ppi.Rays.Count; i++)
                            {
                                // Only gates 0 to GateCount/2 - 1 of each ray are exported.
                                for (int j = 0; j < ppi.Rays[i].GateCount / 2; j++)
                                {
                                    // Moments is indexed first by the product code found above and
                                    // then by gate number, so v is this product's value at gate j
                                    // of ray i.
                                    float v = ppi.Rays[i].Moments[pci][j];
                                    // Gates with no value (negative infinity or NaN) get no style
                                    // and no polygon.
                                    if (float.IsNegativeInfinity(v) || float.IsNaN(v)) continue;

                                    // The gate's near edge is half a gate before GetGateRange(j),
                                    // and its far edge is half a gate before GetGateRange(j + 1).
                                    // With a 250 m gate and GetGateRange(j) = 1000, srange is 875.
                                    double srange = ppi.Rays[i].GetGateRange(j) - ppi.Rays[i].GateSize / 2.0d;
                                    double erange = ppi.Rays[i].GetGateRange(j + 1) - ppi.Rays[i].GateSize / 2.0d;
                                    // Gates whose near edge would be behind the radar are skipped.
                                    if (srange < 0)
                                        continue;

                                    // Chase down the color from the palette
                                    ColorPaletteInstance cpi = ColorPaletteManager.Get(productID);
                                    ColorPalette cp = cpi.ColorPalette;
                                    // The palette's own scaler and offset are saved, replaced by
                                    // the instance's values while GetColor runs, and then put
                                    // back, so the shared palette object ends as it started.
                                    double _s = cp.Scaler, _o = cp.Offset;
                                    cp.Offset = cpi.Offset;
                                    cp.Scaler = cpi.Scaler;
                                    System.Drawing.Color c = cp.GetColor(v);
                                    cp.Offset = _o;
                                    cp.Scaler = _s;

                                    // Construct the style (AABBGGRR)
                                    sb.AppendLine("\t<Style id=\"r" + i.ToString() + "g" + j.ToString() + "\">");
                                    sb.AppendLine("\t\t<PolyStyle>");
                                    // KML colours are alpha, blue, green, red. Opaque pure red
                                    // becomes FF0000FF.
                                    sb.AppendLine("\t\t\t<color>" + c.A.ToString("X2") + c.B.ToString("X2") + c.G.ToString("X2") + c.R.ToString("X2") + "</color>");
                                    sb.AppendLine("\t\t\t<colorMode>normal</colorMode>");
                                    sb.AppendLine("\t\t\t<fill>1</fill>");
                                    sb.AppendLine("\t\t\t<outline>0</outline>");
                                    sb.AppendLine("\t\t</PolyStyle>");
                                    sb.AppendLine("\t</Style>");
                                }
                            }

                            // Create the gates
                            for (int i = 0; i < ppi.Rays.Count; i++)
                            {
                                // This pass uses the same gate range, value test and srange test
                                // as the style pass, so each placemark written here has a style
                                // declared above.
                                for (int j = 0; j < ppi.Rays[i].GateCount / 2; j++)
                                {
                                    float v = ppi.Rays[i].Moments[pci][j];
                                    if (float.IsNegativeInfinity(v) || float.IsNaN(v)) continue;

                                    double srange = ppi.Rays[i].GetGateRange(j) - ppi.Rays[i].GateSize / 2.0d;
                                    double erange = ppi.Rays[i].GetGateRange(j + 1) - ppi.Rays[i].GateSize / 2.0d;
                                    if (srange < 0)
                                        continue;

                                    // Open the placemark and reference the style
                                    sb.AppendLine("\t<Placemark>");
                                    sb.AppendLine("\t\t<name>r" + i.ToString() + "g" + j.ToString() + "</name>");
                                    sb.AppendLine("\t\t<styleUrl>#r" + i.ToString() + "g" + j.ToString() + "</styleUrl>");
                                    sb.AppendLine("\t\t<Polygon>");
                                    sb.AppendLine("\t\t\t<altitudeMode>absolute</altitudeMode>");
                                    sb.AppendLine("\t\t\t<outerBoundaryIs>");
                                    sb.AppendLine("\t\t\t\t<LinearRing>");
                                    sb.AppendLine("\t\t\t\t\t<coordinates>");

                                    // Calculate gate corner position
                                    BeamGeometry bsS = ppi.GeometryToTarget(ppi.Rays[i].LeftBound, ppi.Rays[i].Elevation, srange);
                                    BeamGeometry beS = ppi.GeometryToTarget(ppi.Rays[i].LeftBound, ppi.Rays[i].Elevation, erange);
                                    BeamGeometry beE = ppi.GeometryToTarget(ppi.Rays[i].RightBound, ppi.Rays[i].Elevation, erange);
                                    BeamGeometry bsE = ppi.GeometryToTarget(ppi.Rays[i].RightBound, ppi.Rays[i].Elevation, srange);

                                    GlobalCoordinates coordSS = bsS.FinalPosition;
                                    GlobalCoordinates coordSE = beS.FinalPosition;
                                    GlobalCoordinates coordES = bsE.FinalPosition;
                                    GlobalCoordinates coordEE = beE.FinalPosition;

                                    // Longitude,Latitude,Altitude
                                    // Long, Lat are in Degrees
                                    // Alt is in meters.
                                    System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
                                    // The ring visits near-left, near-right, far-right and
                                    // far-left, then returns to near-left, so it goes around the
                                    // gate without crossing itself. Numbers use the invariant
                                    // culture so decimals are written with a dot and commas only
                                    // separate the fields.
                                    sb.AppendLine("\t\t\t\t\t\t" + coordSS.Longitude.Degrees.ToString(inv) + "," + coordSS.Latitude.Degrees.ToString(inv) + "," + bsS.BeamHeightASL.ToString(inv));
                                    sb.AppendLine("\t\t\t\t\t\t" + coordES.Longitude.Degrees.ToString(inv) + "," + coordES.Latitude.Degrees.ToString(inv) + "," + bsE.BeamHeightASL.ToString(inv));
                                    sb.AppendLine("\t\t\t\t\t\t" + coordEE.Longitude.Degrees.ToString(inv) + "," + coordEE.Latitude.Degrees.ToString(inv) + "," + beE.BeamHeightASL.ToString(inv));
                                    sb.AppendLine("\t\t\t\t\t\t" + coordSE.Longitude.Degrees.ToString(inv) + "," + coordSE.Latitude.Degrees.ToString(inv) + "," + beS.BeamHeightASL.ToString(inv));
                                    // Close the ring so that the piece of geometry is complete.
                                    sb.AppendLine("\t\t\t\t\t\t" + coordSS.Longitude.Degrees.ToString(inv) + "," + coordSS.Latitude.Degrees.ToString(inv) + "," + bsS.BeamHeightASL.ToString(inv));

                                    sb.AppendLine("\t\t\t\t\t</coordinates>");
                                    sb.AppendLine("\t\t\t\t</LinearRing>");
                                    sb.AppendLine("\t\t\t</outerBoundaryIs>");
                                    sb.AppendLine("\t\t</Polygon>");
                                    sb.AppendLine("\t</Placemark>");
                                }
                            }

                            // Close the folder
                            sb.AppendLine("\t\t</Folder>");

                            // End the KML file
                            sb.AppendLine("</kml>");

                            // The tick count in the name gives each export its own file name.
                            File.WriteAllText(ApplicationData.Folders["Exports"] + @"KML-" + DateTime.Now.Ticks.ToString() + ".kml", sb.ToString());
                        }
                        catch (Exception ex)
                        {
                            // Unlike most cases, a failure here prints the message and the stack
                            // trace. DelegatedPrint turns their newlines into carriage returns, so
                            // the whole report is counted as one entry.
                            CommandPrint(" > " + ex.Message + "\n\n" + ex.StackTrace);
                        }
                    }
                    else CommandPrint(final);
                    break;
                // Takes no arguments. Calls GetCloseRay on a null GeoreferencedPPI reference,
                // which throws NullReferenceException. There is no try block here, so the
                // exception leaves ProcessCommand.
                case "crash":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        GeoreferencedPPI ppi = null;
                        ppi.GetCloseRay(0, 1);
                    }
                    else CommandPrint(final);
                    break;
                // Dispatches on the second word. None of these subcommands prints the
                // argument-count message, so a wrong count does nothing visible beyond the echo.
                case "alpacas":
                    CommandPrint(" > " + cmd);

                    // With the word alpacas alone, ProcessCommand returns right after the echo.
                    if (segs.Length < 2) return;
                    // An unknown subcommand falls through without any message.
                    switch (segs[1])
                    {
                        case "trak-archive":
                            // The subcommand word counts as an argument, so the archive requests
                            // take a start and an end after it.
                            final = ValidateCommand(segs, 3);
                            if (final == null)
                            {
                                try
                                {
                                    // Start and end must be non-negative whole numbers that fit in
                                    // a UInt32. A negative or decimal value makes the conversion
                                    // throw, and the exception is swallowed.
                                    uint start = Convert.ToUInt32(segs[2]);
                                    uint end = Convert.ToUInt32(segs[3]);
                                    // Archive requests are sent only while the client is
                                    // authenticated. Otherwise nothing happens and nothing is printed.
                                    if (Client.Authenticated) Client.GetTrackingArchive(start, end);
                                }
                                catch { }
                            }
                            break;
                        case "chat-archive":
                            final = ValidateCommand(segs, 3);
                            if (final == null)
                            {
                                try
                                {
                                    uint start = Convert.ToUInt32(segs[2]);
                                    uint end = Convert.ToUInt32(segs[3]);
                                    if (Client.Authenticated) Client.GetChatArchive(start, end);
                                }
                                catch { }
                            }
                            break;
                        case "trak-reset":
                            // This takes one argument, which is the subcommand word itself, so
                            // nothing may follow it.
                            final = ValidateCommand(segs, 1);
                            if (final == null)
                            {
                                // The tracker values are copied into a list before the loop, and
                                // each tracker's LastSequenceNumber is then set to 0.
                                List<Tracker> csm = Client.ActiveTrackers.Values.ToList();
                                foreach (Tracker tre in csm)
                                    tre.LastSequenceNumber = 0;
                            }
                            break;
                        case "chat-reset":
                            final = ValidateCommand(segs, 1);
                            if (final == null)
                            {
                                // The chat message, ACK request and ACK response sequence counters
                                // are all reset to 0 together.
                                Client.ChatMessageSeqn = 0;
                                Client.ACKRequestSeqn = 0;
                                Client.ACKResponseSeqn = 0;
                            }
                            break;
                        case "ignore-depl":
                            final = ValidateCommand(segs, 1);
                            if (final == null)
                            {
                                // x * -1 + 1 switches between 0 and 1: 0 becomes 1 and 1 becomes
                                // 0.
                                App.ALPACAS_IgnoreElementDeploy = App.ALPACAS_IgnoreElementDeploy * -1 + 1;
                            }
                            break;
                        case "ignore-rdrm":
                            final = ValidateCommand(segs, 1);
                            if (final == null)
                            {
                                // Same 0/1 toggle as ignore-depl, applied to
                                // App.ALPACAS_IgnoreRadarRemove.
                                App.ALPACAS_IgnoreRadarRemove = App.ALPACAS_IgnoreRadarRemove * -1 + 1;
                            }
                            break;
                        case "ignore-dprm":
                            final = ValidateCommand(segs, 1);
                            if (final == null)
                            {
                                // Same 0/1 toggle, applied to App.ALPACAS_IgnorePodRemove.
                                App.ALPACAS_IgnorePodRemove = App.ALPACAS_IgnorePodRemove * -1 + 1;
                            }
                            break;
                        case "ignore-mnrm":
                            final = ValidateCommand(segs, 1);
                            if (final == null)
                            {
                                // Same 0/1 toggle, applied to App.ALPACAS_IgnoreMesonetRemove.
                                App.ALPACAS_IgnoreMesonetRemove = App.ALPACAS_IgnoreMesonetRemove * -1 + 1;
                            }
                            break;
                        case "ignore-nmrm":
                            final = ValidateCommand(segs, 1);
                            if (final == null)
                            {
                                // Same 0/1 toggle, applied to App.ALPACAS_IgnoreNonmesonetRemove.
                                App.ALPACAS_IgnoreNonmesonetRemove = App.ALPACAS_IgnoreNonmesonetRemove * -1 + 1;
                            }
                            break;
                    }
                    break;
                case "time":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    // With no arguments, prints the current UTC time as whole seconds since
                    // 1970-01-01.
                    if (final == null)
                    {
                        // The "0" format rounds TotalSeconds to a whole number, so a fractional
                        // second is rounded, not cut off.
                        CommandPrint((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds.ToString("0"));
                        break;
                    }

                    // With six arguments (year, month, day, hour, minute, second), converts that
                    // time to seconds since 1970. For example, "time 1970 1 2 0 0 0" prints 86400.
                    final = ValidateCommand(segs, 6);
                    if (final == null)
                    {
                        try
                        {
                            int yr = Convert.ToInt32(segs[1]);
                            int mo = Convert.ToInt32(segs[2]);
                            int dy = Convert.ToInt32(segs[3]);
                            int hr = Convert.ToInt32(segs[4]);
                            int mn = Convert.ToInt32(segs[5]);
                            int sc = Convert.ToInt32(segs[6]);

                            // Years before 1970 print nothing.
                            if (yr < 1970)
                                break;

                            // The six values are used exactly as given, with no time zone
                            // adjustment. An impossible date such as month 13 makes the DateTime
                            // constructor throw, and nothing is printed.
                            CommandPrint((new DateTime(yr, mo, dy, hr, mn, sc) - new DateTime(1970, 1, 1)).TotalSeconds.ToString("0"));
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                case "event":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                    }
                    else CommandPrint(final);
                    break;
                // Takes no arguments. Prints every data series as "sequence number: name [tag]",
                // which lists the numbers that ds-tag accepts.
                case "ds":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        List<DataSeries> ls = (DataManager.GetAllSeries());
                        foreach (DataSeries ds in ls)
                        {
                            CommandPrint(ds.SequenceNumber.ToString() + ": " + ds.Name + " [" + ds.Tag + "]");
                        }
                    }
                    else CommandPrint(final);
                    break;
                case "ds-tag":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 2);
                    if (final == null)
                    {
                        try
                        {
                            int SequenceNumber = Convert.ToInt32(segs[1]);
                            // Taken from the unlowered pieces so the tag keeps its case.
                            string subtag = unm_segs[2];

                            // The tag is set only when exactly one series has that sequence
                            // number.
                            List<DataSeries> subser = DataManager.GetAllSeries().Where(x => x.SequenceNumber == SequenceNumber).ToList();
                            if (subser.Count == 1)
                            {
                                subser[0].Tag = subtag;
                                // The updated series is printed in the same format as the ds
                                // listing, and the mosaic options are then refreshed.
                                CommandPrint(subser[0].SequenceNumber.ToString() + ": " + subser[0].Name + " [" + subser[0].Tag + "]");

                                DataManager.TEMPORARY_PERiLS_UpdateMosaicOptions();
                            }
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes no arguments. Starts GURU.Core.Data.Georeference.NMEA with an endpoint
                // built from App.NMEAHost and App.NMEAPort. IPAddress.Parse accepts only a numeric
                // address, not a host name, and this case has no try block.
                case "nmea":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        GURU.Core.Data.Georeference.NMEA.Begin(new IPEndPoint(IPAddress.Parse(App.NMEAHost), App.NMEAPort));
                    }
                    else CommandPrint(final);
                    break;
                // No argument count is checked here. Every word of the line, in its original case,
                // is added in order to DORADESweep.paramsToLoad.
                case "dorade-filter":
                    CommandPrint(" > " + cmd);

                    try
                    {
                        // The list is replaced with a new one, not added to.
                        DORADESweep.paramsToLoad = new List<string>();
                        for (int h = 0; h < unm_segs.Length; h++) DORADESweep.paramsToLoad.Add(unm_segs[h]);
                    }
                    catch { }
                    break;
                // Takes one decimal heading and stores it in DORADESweep.truckHeading. A wrong
                // argument count does nothing and prints nothing, because final is not printed in
                // this case.
                case "dorade-rotate":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 1);
                    if (final == null)
                    {
                        try
                        {
                            double hdg = Convert.ToDouble(segs[1], System.Globalization.CultureInfo.InvariantCulture);
                            DORADESweep.truckHeading = hdg;
                        }
                        catch { }
                    }
                    break;
                // Takes latitude then longitude, both as invariant-culture decimals, and stores
                // them in DORADESweep.truckLatitude and truckLongitude. As with dorade-rotate, a
                // wrong count prints nothing.
                case "dorade-geolocate":
                    CommandPrint(" > " + cmd);

                    final = ValidateCommand(segs, 2);
                    if (final == null)
                    {
                        try
                        {
                            double lat = Convert.ToDouble(segs[1], System.Globalization.CultureInfo.InvariantCulture);
                            double lon = Convert.ToDouble(segs[2], System.Globalization.CultureInfo.InvariantCulture);
                            DORADESweep.truckLatitude = lat;
                            DORADESweep.truckLongitude = lon;
                        }
                        catch { }
                    }
                    break;
                // Echoes the raw line through Program.Print. If a binding is selected but has no
                // selected group, dlg is null, the exception is swallowed and the rerender is
                // skipped.
                case "rhi-flip":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            if (DataManager.GetSelectedDataBinding() != null)
                            {
                                DatasetLayerGroup dlg = DataManager.GetSelectedDataBinding().GetSelectedDatasetLayerGroup();
                                foreach (DatasetLayer d in dlg.GetAllLayers())
                                {
                                    // Only RHI layers in the selected group are inverted.
                                    if (d.Type == DatasetLayerType.GeoRHI)
                                    {
                                        (d as RHI).Invert();
                                    }
                                }
                            }
                            Rendering.Renderer.RerenderAll();
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes no arguments. Runs GIS.Geographer.MergeTIGERRoads on a ThreadManager
                // thread named TIGER merge, with a fixed folder as the thread argument. Unlike the
                // tiger-merge commands, it leaves Geographer's Subdomain and bounds as they are.
                case "shp-test":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            Wrapper<bool> swuq = new Wrapper<bool>();
                            ParameterizedThreadStart thread = new ParameterizedThreadStart(GIS.Geographer.MergeTIGERRoads);
                            ThreadManager.LaunchThread(thread, @"C:\Users\analyst\Documents\TIGER Roads\Colorado\", ref swuq, "TIGER merge");
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                case "tiger-merge-all":
                    Program.Print(Color.White, "", cmd);

                    // Takes one folder name, which is appended to a fixed base folder. The merge
                    // then runs on its own ThreadManager thread named TIGER merge.
                    final = ValidateCommand(segs, 1);
                    if (final == null)
                    {
                        try
                        {
                            // Clears any subdomain and bounds left by an earlier tiger-merge-sub
                            // so the whole folder is merged.
                            GIS.Geographer.Subdomain = null;
                            GIS.Geographer.MinLat = double.NegativeInfinity;
                            GIS.Geographer.MinLon = double.NegativeInfinity;
                            GIS.Geographer.MaxLat = double.PositiveInfinity;
                            GIS.Geographer.MaxLon = double.PositiveInfinity;

                            Wrapper<bool> swgq = new Wrapper<bool>();
                            ParameterizedThreadStart thread = new ParameterizedThreadStart(GIS.Geographer.MergeTIGERRoads);
                            // The folder part comes from the lowercased pieces here, but from the
                            // original-case pieces in tiger-merge-sub.
                            ThreadManager.LaunchThread(thread, @"C:\Users\analyst\Documents\TIGER Roads\" + segs[1] + @"\", ref swgq, "TIGER merge");
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                case "tiger-merge-sub":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 6);
                    if (final == null)
                    {
                        try
                        {
                            // Arguments are folder, subdomain, min lat, min lon, max lat, max lon.
                            // A "*" leaves that bound unlimited.
                            GIS.Geographer.Subdomain = unm_segs[2];
                            GIS.Geographer.MinLat = double.NegativeInfinity;
                            GIS.Geographer.MinLon = double.NegativeInfinity;
                            GIS.Geographer.MaxLat = double.PositiveInfinity;
                            GIS.Geographer.MaxLon = double.PositiveInfinity;
                            // The bounds are read from the lowercased words, which makes no
                            // difference to numbers or "*". For example, "tiger-merge-sub CO north
                            // 37 * 41 *" sets MinLat to 37 and MaxLat to 41 and leaves both
                            // longitudes unlimited.
                            if (segs[3] != "*") GIS.Geographer.MinLat = Convert.ToDouble(segs[3], System.Globalization.CultureInfo.InvariantCulture);
                            if (segs[4] != "*") GIS.Geographer.MinLon = Convert.ToDouble(segs[4], System.Globalization.CultureInfo.InvariantCulture);
                            if (segs[5] != "*") GIS.Geographer.MaxLat = Convert.ToDouble(segs[5], System.Globalization.CultureInfo.InvariantCulture);
                            if (segs[6] != "*") GIS.Geographer.MaxLon = Convert.ToDouble(segs[6], System.Globalization.CultureInfo.InvariantCulture);

                            Wrapper<bool> swfq = new Wrapper<bool>();
                            ParameterizedThreadStart thread = new ParameterizedThreadStart(GIS.Geographer.MergeTIGERRoads);
                            ThreadManager.LaunchThread(thread, @"C:\Users\analyst\Documents\TIGER Roads\" + unm_segs[1] + @"\", ref swfq, "TIGER merge");
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes no arguments. Passes a fixed zip from the Test folder to
                // LSRMonitor.ProcessZIP, with the folder entry and file name joined by plain
                // concatenation.
                case "lsr-test":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            LSRMonitor.ProcessZIP(ApplicationData.Folders["Test"] + @"lsr_24hour.zip");
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes no arguments. Passes a fixed zip from the Test folder to
                // WarningMonitor.ProcessZIP, built the same way as in lsr-test.
                case "ww-test":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            WarningMonitor.ProcessZIP(ApplicationData.Folders["Test"] + @"current_ww.zip");
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                case "watch":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 1);
                    if (final == null)
                    {
                        try
                        {
                            // The argument is seconds since 1970-01-01 and must fit in an Int32.
                            DateTime ts = new DateTime(1970, 1, 1).AddSeconds(Convert.ToInt32(segs[1]));
                            // For example, "watch 3600" sets a valid time one hour after the
                            // epoch. A value past Int32 range makes ToInt32 throw, and the
                            // exception is swallowed.
                            WatchMonitor.SetValidTime(ts);
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Parses one decimal as a float with the invariant culture and prints the raw line
                // with the parsed value used as the source text.
                case "str_test":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 1);
                    if (final == null)
                    {
                        try
                        {
                            float suq = Convert.ToSingle(segs[1], System.Globalization.CultureInfo.InvariantCulture);
                            Program.Print(Color.White, suq.ToString(), cmd);
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes no arguments and calls OpenStreetMap.SaveLookupTexture. Any exception is
                // swallowed.
                case "osm-save":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            OpenStreetMap.SaveLookupTexture();
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes no arguments. Prints the text from Renderer.GetDeviceInfo as a lawn-green
                // entry tagged DirectX.
                case "dxdiag":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            Program.Print(Color.LawnGreen, "DirectX", Renderer.GetDeviceInfo());
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                case "aviate":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            // Switches between imperial and other units and redraws so the change
                            // shows.
                            Viewport.UseImperialUnits = !Viewport.UseImperialUnits;
                            Renderer.RerenderAll();
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes a folder, a second text argument and two whole numbers, all taken from the
                // original-case words.
                case "mrms-archive":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 4);
                    if (final == null)
                    {
                        try
                        {
                            string dir = unm_segs[1];
                            string dmy = unm_segs[2];
                            uint yr = Convert.ToUInt32(unm_segs[3]);
                            uint yr2 = Convert.ToUInt32(unm_segs[4]);

                            // Arguments keep their case. The two numeric arguments must be
                            // non-negative whole numbers.
                            MRMSArchiver.Setup(dir, dmy, yr, yr2);
                            // Setup receives all four arguments before the thread is launched. Run
                            // itself takes no parameters and is handed over only through this
                            // ThreadStart.
                            ThreadStart starter = new ThreadStart(MRMSArchiver.Run);
                            Wrapper<bool> thw = new Wrapper<bool>();
                            // The archiver runs on its own managed thread, so the console stays
                            // responsive.
                            ThreadManager.LaunchThread(starter, ref thw, "MRMS Archiver");
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                // Takes one angle and clamps it to the range 3 to 90. For example, 1.5 is stored
                // as 3 and 120 is stored as 90.
                case "dual":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 1);
                    if (final == null)
                    {
                        try
                        {
                            // This conversion uses the current culture, unlike the other decimal
                            // arguments, which are parsed with the invariant culture.
                            App.DualDoppler_BeamCrossingAngle = Convert.ToDouble(segs[1]);

                            // The crossing angle is held between 3 and 90.
                            if (App.DualDoppler_BeamCrossingAngle < 3)
                                App.DualDoppler_BeamCrossingAngle = 3;
                            else if (App.DualDoppler_BeamCrossingAngle > 90)
                                App.DualDoppler_BeamCrossingAngle = 90;
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                case "hextest":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 0);
                    if (final == null)
                    {
                        try
                        {
                            int t = 0;
                            // The new series is built the same way as in dummygrid, but with a
                            // hexagonal grid and the name HEXTEST.
                            AnalysisDataSeries ds = DataManager.CreateAnalysisDataSeries("HEXTEST", Program.winMain) as AnalysisDataSeries;
                            DataGridLayer hgl = ProjectedHexagonalGrid.FromDummy(ds, ref t);
                            ds.AddDataset(GriddedDataset.FromSingleLayer(ds, hgl));
                            // Shows the new series on the first render surface and makes it the
                            // selected binding.
                            Renderer.RenderSurfaces[0].SetDataBinding(ds.Bindings[0]);
                            DataManager.SetSelectedDataBinding(ds.Bindings[0]);
                        }
                        catch (Exception ec)
                        {
                            // Failures here print the message and then the stack trace as two red
                            // entries tagged HEX.
                            Program.Print(Color.Red, "HEX", ec.Message);
                            Program.Print(Color.Red, "HEX", ec.StackTrace);
                        }
                    }
                    else CommandPrint(final);
                    break;
                case "loop-smv":
                    Program.Print(Color.White, "", cmd);

                    final = ValidateCommand(segs, 2);
                    if (final == null)
                    {
                        try
                        {
                        }
                        catch { }
                    }
                    else CommandPrint(final);
                    break;
                default:
                    CommandPrint(" > " + cmd);
                    // Unknown commands are echoed first, then reported.
                    Print(Color.OrangeRed, "GURU2", "Command not recognized.");
                    break;
            }
        }

        private void CommandPrint(string text)
        {
            // Plain command output has no source, so it prints in white without brackets.
            Print(Color.White, "", text);
        }

        /// <summary>
        /// Prints to the console.
        /// </summary>
        /// <param name="Color">The color of the Source parameter.</param>
        /// <param name="Source">The segment generating the message.</param>
        /// <param name="Message">Text to print to the console.</param>
        public void Print(Color Color, string Source, string Message)
        {
            // Wraps the three values in a ConsoleEntry and prints it synchronously through
            // ThreadsafePrint, so Print can be called from any thread and returns only after the
            // entry has been written.
            ThreadsafePrint(new ConsoleEntry(Color, Source, Message));
        }

        /// <summary>
        /// Prints to the console from a child thread.
        /// </summary>
        /// <param name="ce"></param>
        public void ThreadsafePrint(ConsoleEntry ce)
        {
            // The delegate wraps DelegatedPrint so that Dispatcher.Invoke can pass the entry as
            // its single argument.
            PrintDelegate pd = new PrintDelegate(DelegatedPrint);
            // Dispatcher.Invoke is synchronous. A caller on a worker thread blocks until the UI
            // thread has written the entry, and on the UI thread the delegate runs at once.
            this.Dispatcher.Invoke(pd, ce);
        }

        /// <summary>
        /// Prints to the console using the main thread.
        /// </summary>
        /// <param name="ce"></param>
        public void DelegatedPrint(ConsoleEntry ce)
        {
            // A null entry is ignored before anything is logged or counted.
            if (ce == null) return;
            // Newlines inside the message become carriage returns before it is logged or shown.
            // Only the "\n" added below ends the entry, and CurrentLines counts one line per entry
            // on that basis.
            ce.Message = ce.Message.Replace("\n", "\r");
            
            // Every entry is logged before it is displayed, including entries later trimmed from
            // view.
            Logger.Log(ce.Source, ce.Message);

            // An empty source prints the message alone in white. Otherwise the entry is printed as
            // "[ source ] message", with the source in the given colour.
            if (ce.Source == "")
            {
                WriteTextRange(ce.Message + "\n", Color.White);
            }
            else
            {
                var holder = ce.Source;
                var source = holder;
                // The bracketed form is written as four appends, each in its own colour. Only the
                // last append ends with the newline that closes the entry.
                WriteTextRange("[ ", Color.White);
                WriteTextRange(ce.Source, ce.Color);
                WriteTextRange(" ] ", Color.White);
                WriteTextRange(ce.Message + "\n", Color.LightGray);
            }
            CurrentLines++;
            // Trimming starts only once the count passes MaxLines. One block is removed per
            // counted entry, so the count stays in step with the document only while each entry
            // adds one block.
            if (CurrentLines > MaxLines) ConstrainTextRange();
        }

        /// <summary>
        /// Writes text to the end of the text area, with the specified color.
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="TextColor"></param>
        public void WriteTextRange(string Text, Color TextColor)
        {
            System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
            // This is an empty range at the end of the document, so setting Text appends. The
            // colour below applies only to the text just added.
            System.Windows.Documents.TextRange tr = new System.Windows.Documents.TextRange(Console.Document.ContentEnd, Console.Document.ContentEnd);
            tr.Text = Text;
            // The System.Drawing colour is rebuilt as a WPF colour from its alpha, red, green and
            // blue channels, so transparency carries over.
            tr.ApplyPropertyValue(System.Windows.Documents.TextElement.ForegroundProperty, new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(TextColor.A, TextColor.R, TextColor.G, TextColor.B)));

            if (Console.CaretPosition == Console.Document.ContentEnd) Console.ScrollToEnd();
            if (Console.Selection.End == Console.Selection.End.DocumentEnd) Console.ScrollToEnd();
            // The view always ends scrolled to the bottom after a write, whatever the caret or
            // selection position.
            Console.ScrollToEnd();
        }

        /// <summary>
        /// Constrains the console to a certain number of blocks.
        /// </summary>
        public void ConstrainTextRange()
        {
            // Removes the oldest blocks until the count is back at MaxLines. With a limit of 150,
            // the 151st entry removes exactly one block.
            while (CurrentLines > MaxLines)
            {
                // FirstBlock is the oldest entry, because WriteTextRange only ever appends at
                // ContentEnd.
                Console.Document.Blocks.Remove(Console.Document.Blocks.FirstBlock);
                CurrentLines--;
            }
            // Scrolls to the bottom again after trimming, because removing blocks from the top can
            // move the view.
            Console.ScrollToEnd();
        }

        /// <summary>
        /// Drains the shared queue and sleeps 1 ms between passes. It stops once ThreadKill is set,
        /// which hiding the window does. Each entry goes through ThreadsafePrint, so draining waits
        /// on the UI thread for every entry.
        /// </summary>
        public void DisplayQueueProcessor()
        {
            // Each pass empties the queue completely before sleeping, so a burst of entries is
            // printed without a 1 ms pause between them.
            while (!ThreadKill.Value)
            {
                ConsoleEntry subentry;
                while (MessageQueue.TryDequeue(out subentry))
                {
                    // ThreadsafePrint blocks until the UI thread has written the entry, so entries
                    // reach the document in the order they were dequeued.
                    ThreadsafePrint(subentry);
                }

                System.Threading.Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Signature ThreadsafePrint uses to hand DelegatedPrint to the window's dispatcher with
        /// one ConsoleEntry argument.
        /// </summary>
        private delegate void PrintDelegate(ConsoleEntry ce);
    }
}
