/*
 * Lets the user draw and edit rectangular geographic bounding boxes on a render surface, and keeps
 * the box list in sync with a combobox and five text boxes. In Creating state, a Ctrl+left press
 * adds a box and selects it, MouseMove sizes it from its anchor, and the release returns the tool
 * to None. In None, a Ctrl+left press on a corner handle found by CheckResizeHandleHit enters
 * Resizing, and MouseMove drags that corner until the button is released. The selection is a
 * single index shared by the mouse handlers, the text box sync and the combobox, which lists each
 * box one slot later because slot 0 is "Create new...". Adding or renaming a box also rebuilds the
 * gridding tool's bounds combobox.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Globalization;

using GURU2.Data;
using GURU2.Rendering;

namespace GURU2.Tools
{
    /// <summary>
    /// Interaction mode: None is idle, Creating waits for a Ctrl+left press to add a box, and
    /// Resizing follows a corner drag until release.
    /// </summary>
    public enum BoundsToolState
    {
        None,
        Creating,
        Resizing
    }

    public class BoundsTool : Tool
    {
        /// <summary>
        /// Single shared instance returned by Get, so the box list and selection belong to one
        /// object for the whole program.
        /// </summary>
        static BoundsTool Instance = new BoundsTool();

        /// <summary>
        /// Assigned by the owner; UpdateCombobox and OnSelect use it without a null check.
        /// </summary>
        public ComboBox cbBoundingBoxes = null;
        /// <summary>
        /// True only while UpdateCombobox rebuilds the items, so code reacting to selection changes
        /// can tell a rebuild from a user pick.
        /// </summary>
        public bool IgnoreCBChange = false;

        /// <summary>
        /// Starts in Creating so the first Ctrl+left press adds a box.
        /// </summary>
        private BoundsToolState State = BoundsToolState.Creating;
        /// <summary>
        /// -1 means no box; otherwise an index into BoundingBoxes, shown at combobox index
        /// SelectedBoundingBox + 1.
        /// </summary>
        private int SelectedBoundingBox = -1;
        private List<BoundingBox> BoundingBoxes = new List<BoundingBox>();

        private bool MouseoverEffect = false;

        /// <summary>
        /// Set by CheckResizeHandleHit: 1 for fixed 10-pixel handles on small boxes, 2 for
        /// proportional handles, and 0 when handles are not armed.
        /// </summary>
        private int ResizeHandleSize = 0;

        public BoundsTool()
        {
            
        }

        public static Tool Get()
        {
            return Instance;
        }

        public override void OnSelect()
        {
            ToolCursor = Cursors.Arrow;

            // With no selection, the text boxes are cleared and Creating is armed; otherwise the
            // selection is re-read from the combobox (minus one for the "Create new..." slot) and
            // the tool goes idle.
            if (SelectedBoundingBox == -1)
            {
                SelectBoundingBox(-1);

                SetState(BoundsToolState.Creating);
            }
            else
            {
                SelectBoundingBox(cbBoundingBoxes.SelectedIndex - 1);
                SetState(BoundsToolState.None);
            }
        }

        public override void OnChangeDataset(DataBinding db, Dataset ds)
        {

        }

        /// <summary>
        /// The owner assigns these delegates and text boxes; AttachHandlers and DetachHandlers wire
        /// them, and all text box work is skipped while txtBoundingBoxLatitudeOrigin is null.
        /// </summary>
        public TextChangedEventHandler NameChanged;
        public TextBox txtBoundingBoxName;
        public TextChangedEventHandler ParametersChanged;
        public TextBox txtBoundingBoxLatitudeOrigin;
        public TextBox txtBoundingBoxLongitudeOrigin;
        public TextBox txtBoundingBoxWidth;
        public TextBox txtBoundingBoxHeight;

        /// <summary>
        /// Every mode change rerenders all surfaces.
        /// </summary>
        public void SetState(BoundsToolState inState)
        {
            State = inState;

            Renderer.RerenderAll();
        }

        /// <summary>
        /// Sets the selection without touching the combobox and refreshes the text boxes with
        /// handlers detached; idx must be -1 or a valid index, or the list indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public BoundingBox SelectBoundingBox(int idx)
        {
            SelectedBoundingBox = idx;

            UpdateTextBoxes(false);

            if (idx == -1)
                return null;
            else
                return BoundingBoxes[idx];
        }

        public BoundingBox GetSelectedBoundingBox()
        {
            if (SelectedBoundingBox == -1)
                return null;
            else
                return BoundingBoxes[SelectedBoundingBox];
        }

        /// <summary>
        /// Returns a new list that holds the same BoundingBox objects: callers can't add or remove
        /// boxes, but changes to a returned box change the tool's box.
        /// </summary>
        public List<BoundingBox> GetAllBoundingBoxes()
        {
            return BoundingBoxes.ToList();
        }

        /// <summary>
        /// Renames only when a box is selected, but always rebuilds this tool's combobox and the
        /// gridding tool's bounds list so both show the new label.
        /// </summary>
        public void UpdateBoundingBoxName(string NewName)
        {
            if (SelectedBoundingBox != -1)
                BoundingBoxes[SelectedBoundingBox].Name = NewName;

            UpdateCombobox();
            (GriddingTool.Get() as GriddingTool).UpdateBoundsCombobox();
        }

        public void UpdateBoundingBoxFromText()
        {
            // Text edits apply only while idle; in Creating and Resizing, the mouse handlers write
            // the box and push its values into the text boxes.
            if (State != BoundsToolState.None)
                return;

            if (SelectedBoundingBox != -1)
            {
                BoundingBox bb = BoundingBoxes[SelectedBoundingBox];

                // All four fields are parsed before any is assigned. A blank or partial field,
                // such as "-" while typing, throws, the exception is swallowed, and the box stays
                // unchanged until every field parses.
                try
                {
                    double Latitude = Convert.ToDouble(txtBoundingBoxLatitudeOrigin.Text, CultureInfo.InvariantCulture);
                    double Longitude = Convert.ToDouble(txtBoundingBoxLongitudeOrigin.Text, CultureInfo.InvariantCulture);

                    double Width = Convert.ToDouble(txtBoundingBoxWidth.Text, CultureInfo.InvariantCulture);
                    double Height = Convert.ToDouble(txtBoundingBoxHeight.Text, CultureInfo.InvariantCulture);

                    // Latitude feeds the Y origin LLY and longitude the X origin LLX.
                    bb.LLX = Longitude;
                    bb.LLY = Latitude;

                    bb.Width = Width;
                    bb.Height = Height;

                    Renderer.RerenderAll();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Called after MouseDown adds a box, to rebuild both comboboxes that list the boxes.
        /// </summary>
        public void OnBoundingBoxCollectionChange()
        {
            UpdateCombobox();
            (GriddingTool.Get() as GriddingTool).UpdateBoundsCombobox();
        }

        public void DetachHandlers()
        {
            if (txtBoundingBoxLatitudeOrigin != null)
            {
                txtBoundingBoxName.TextChanged -= NameChanged;
                txtBoundingBoxLatitudeOrigin.TextChanged -= ParametersChanged;
                txtBoundingBoxLongitudeOrigin.TextChanged -= ParametersChanged;
                txtBoundingBoxWidth.TextChanged -= ParametersChanged;
                txtBoundingBoxHeight.TextChanged -= ParametersChanged;
            }
        }

        /// <summary>
        /// Removing a delegate that isn't subscribed does nothing, but each attach adds another
        /// subscription, so attach and detach calls must stay paired or the handlers fire more than
        /// once.
        /// </summary>
        public void AttachHandlers()
        {
            if (txtBoundingBoxLatitudeOrigin != null)
            {
                txtBoundingBoxName.TextChanged += NameChanged;
                txtBoundingBoxLatitudeOrigin.TextChanged += ParametersChanged;
                txtBoundingBoxLongitudeOrigin.TextChanged += ParametersChanged;
                txtBoundingBoxWidth.TextChanged += ParametersChanged;
                txtBoundingBoxHeight.TextChanged += ParametersChanged;
            }
        }

        /// <summary>
        /// Handle false detaches the handlers around the writes, so setting Text doesn't raise
        /// NameChanged or ParametersChanged; Handle true lets those events fire. Every call in this
        /// file passes false.
        /// </summary>
        public void UpdateTextBoxes(bool Handle)
        {
            if (txtBoundingBoxLatitudeOrigin != null)
            {
                if (!Handle)
                    DetachHandlers();

                if (SelectedBoundingBox > -1)
                {
                    BoundingBox bb = BoundingBoxes[SelectedBoundingBox];

                    txtBoundingBoxName.Text = bb.Name;
                    // The invariant culture is used both when parsing and for this formatting.
                    txtBoundingBoxLatitudeOrigin.Text = bb.LLY.ToString("0.00000", CultureInfo.InvariantCulture);
                    // Values show five decimals, e.g. 12.3456789 becomes "12.34568", so if the
                    // text is parsed back through UpdateBoundingBoxFromText, the box takes the
                    // rounded value.
                    txtBoundingBoxLongitudeOrigin.Text = bb.LLX.ToString("0.00000", CultureInfo.InvariantCulture);
                    txtBoundingBoxWidth.Text = bb.Width.ToString("0.00000", CultureInfo.InvariantCulture);
                    txtBoundingBoxHeight.Text = bb.Height.ToString("0.00000", CultureInfo.InvariantCulture);
                }
                else
                {
                    txtBoundingBoxName.Text = "";
                    txtBoundingBoxLatitudeOrigin.Text = "";
                    txtBoundingBoxLongitudeOrigin.Text = "";
                    txtBoundingBoxWidth.Text = "";
                    txtBoundingBoxHeight.Text = "";
                }

                if (!Handle)
                    AttachHandlers();
            }
        }

        public void UpdateCombobox()
        {
            // Clearing and refilling Items changes the selection, so the flag stays set until
            // SelectedIndex is restored.
            IgnoreCBChange = true;

            cbBoundingBoxes.Items.Clear();
            cbBoundingBoxes.Items.Add("Create new...");

            for (int i = 0; i < BoundingBoxes.Count; i++)
            {
                // Labels are the name plus the sequence number, so boxes with equal names stay
                // distinct; an empty name with SequenceNumber 3 shows as "Unnamed (3)".
                string Name = BoundingBoxes[i].Name;
                if (Name == "")
                    Name = "Unnamed";
                Name += " (" + BoundingBoxes[i].SequenceNumber.ToString() + ")";

                cbBoundingBoxes.Items.Add(Name);
            }

            // Offset by one for the "Create new..." slot, so no selection (-1) selects slot 0.
            cbBoundingBoxes.SelectedIndex = SelectedBoundingBox + 1;

            IgnoreCBChange = false;

            // Rebuilding ends with a text box refresh, so a new selection made through this method
            // also updates the fields.
            UpdateTextBoxes(false);
        }
      
        public override void DrawOverlay(RenderSurface RenderSurface)
        {
            if (RenderSurface == null)
                return;

            if (RenderSurface.viewport == null)
                return;

            var dataBinding = RenderSurface.dataBinding;
            DatasetLayer dataLayer = null;

            if (dataBinding != null)
                dataLayer = dataBinding.GetSelectedDatasetLayer(RenderSurface.Product);

            // Without a binding or a selected layer, the surface is treated as GeoPPI.
            DatasetLayerType dataLayerType = DatasetLayerType.GeoPPI;
            if (dataLayer != null)
                dataLayerType = dataLayer.Type;

            if (dataLayerType == DatasetLayerType.GeoPPI || dataLayerType == DatasetLayerType.GeoGrid)
            {
            }
        }

        public void DrawBoundingBox(RenderSurface RenderSurface, BoundingBox inBoundingBox)
        {
            if (RenderSurface == null)
                return;

            if (RenderSurface.viewport == null)
                return;

            var dataBinding = RenderSurface.dataBinding;
            DatasetLayer dataLayer = null;

            if (dataBinding != null)
                dataLayer = dataBinding.GetSelectedDatasetLayer(RenderSurface.Product);

            DatasetLayerType dataLayerType = DatasetLayerType.GeoPPI;
            if (dataLayer != null)
                dataLayerType = dataLayer.Type;

            if (dataLayerType == DatasetLayerType.GeoPPI || dataLayerType == DatasetLayerType.GeoGrid)
            {
            }
        }

        /// <summary>
        /// While Ctrl is held, drag and wheel are suppressed on the surface, leaving Ctrl+drag to
        /// box creation and resizing.
        /// </summary>
        public override bool SuppressDrag()
        {
            return ControlKey;
        }

        public override bool SuppressMouseWheel()
        {
            return ControlKey;
        }

        public override bool MouseDown()
        {
            var dataBinding = RenderSurface.dataBinding;
            DatasetLayer dataLayer = null;

            if (dataBinding != null)
                dataLayer = dataBinding.GetSelectedDatasetLayer(RenderSurface.Product);

            DatasetLayerType dataLayerType = DatasetLayerType.GeoPPI;
            if (dataLayer != null)
                dataLayerType = dataLayer.Type;

            // Only GeoPPI and GeoGrid layers take box input; other layer types go straight to the
            // text box refresh.
            if (dataLayerType == DatasetLayerType.GeoPPI || dataLayerType == DatasetLayerType.GeoGrid)
            {
                Point MousePos = MousePosition;

                // ClientToSpatial returns X first, so MouseVals is {x, y} and MouseLatLong swaps
                // it to {y, x}; the constructor receives x, then y.
                double[] MouseVals = RenderSurface.viewport.ClientToSpatial(dataLayerType, RenderSurface.GetClientSize(), MousePos);
                double[] MouseLatLong = new double[] { MouseVals[1], MouseVals[0] };

                if (State == BoundsToolState.Creating && PressedButton == MouseButton.Left && ControlKey == true)
                {
                    // The new box is selected by direct assignment rather than SelectBoundingBox;
                    // the combobox rebuild in OnBoundingBoxCollectionChange then selects its entry
                    // and refreshes the text boxes.
                    BoundingBox bb = new BoundingBox(MouseLatLong[1], MouseLatLong[0]);
                    BoundingBoxes.Add(bb);
                    SelectedBoundingBox = BoundingBoxes.Count - 1;

                    OnBoundingBoxCollectionChange();

                    Renderer.RerenderAll();
                }

                // Resizing starts only from idle, with a selection, when the press lands on a
                // corner handle.
                if (State == BoundsToolState.None && PressedButton == MouseButton.Left && ControlKey == true && SelectedBoundingBox > -1)
                {
                    ResizeHandle SelectedHandle = CheckResizeHandleHit();

                    if (SelectedHandle != ResizeHandle.None)
                    {
                        BoundingBox bb = BoundingBoxes[SelectedBoundingBox];

                        // ResizingBegin keeps the press point in spatial X,Y; MouseMove adds the
                        // mouse's offset from it to OriginalHandlePosition.
                        bb.ResizingBegin = new Point(MouseVals[0], MouseVals[1]);

                        // Each handle anchors the opposite corner and records its own corner. For
                        // example, BottomRight on a box with LLX 10, LLY 20, Width 5 and Height 4
                        // anchors (10, 24) and starts from (15, 20).
                        switch (SelectedHandle)
                        {
                            case ResizeHandle.BottomRight:
                                bb.AnchorX = bb.LLX;
                                bb.AnchorY = bb.LLY + bb.Height;
                                bb.OriginalHandlePosition = new Point(bb.LLX + bb.Width, bb.LLY);
                                break;

                            case ResizeHandle.BottomLeft:
                                bb.AnchorX = bb.LLX + bb.Width;
                                bb.AnchorY = bb.LLY + bb.Height;
                                bb.OriginalHandlePosition = new Point(bb.LLX, bb.LLY);
                                break;

                            case ResizeHandle.TopRight:
                                bb.AnchorX = bb.LLX;
                                bb.AnchorY = bb.LLY;
                                bb.OriginalHandlePosition = new Point(bb.LLX + bb.Width, bb.LLY + bb.Height);
                                break;

                            case ResizeHandle.TopLeft:
                                bb.AnchorX = bb.LLX + bb.Width;
                                bb.AnchorY = bb.LLY;
                                bb.OriginalHandlePosition = new Point(bb.LLX, bb.LLY + bb.Height);
                                break;
                        }

                        State = BoundsToolState.Resizing;

                        Renderer.RerenderAll();
                    }
                }
            }

            // The text boxes are refreshed on every press, whether or not a box changed.
            UpdateTextBoxes(false);

            return false;
        }

        public override bool MouseUp()
        {
            var dataBinding = RenderSurface.dataBinding;
            DatasetLayer dataLayer = null;

            if (dataBinding != null)
                dataLayer = dataBinding.GetSelectedDatasetLayer(RenderSurface.Product);

            DatasetLayerType dataLayerType = DatasetLayerType.GeoPPI;
            if (dataLayer != null)
                dataLayerType = dataLayer.Type;

            if (dataLayerType == DatasetLayerType.GeoPPI || dataLayerType == DatasetLayerType.GeoGrid)
            {
                // A Ctrl+left release ends creation, so each further box needs Creating to be
                // armed again through SetState or OnSelect.
                if (State == BoundsToolState.Creating && ReleasedButton == MouseButton.Left && ControlKey == true)
                {
                    State = BoundsToolState.None;
                    Renderer.RerenderAll();
                }
                else if (State == BoundsToolState.Resizing || (State == BoundsToolState.Resizing && ReleasedButton == MouseButton.Left && ControlKey == true))
                {
                    // Any release while Resizing ends the drag, whatever the button or Ctrl state.
                    State = BoundsToolState.None;
                    Renderer.RerenderAll();
                }
            }

            UpdateTextBoxes(false);

            return false;
        }

        /// <summary>
        /// Hit-tests the mouse against the selected box's corner handles in client pixels and
        /// returns the first match in the order TopRight, TopLeft, BottomRight, BottomLeft. Handles
        /// are armed only while Ctrl is held outside Creating. SelectedBoundingBox must be a valid
        /// index.
        /// </summary>
        private ResizeHandle CheckResizeHandleHit()
        {
            BoundingBox bb = BoundingBoxes[SelectedBoundingBox];

            // Ptop is the client point of the spatial (LLX, LLY) corner and Pbot that of (LLX +
            // Width, LLY + Height); both are always projected as GeoPPI, whatever the layer type.
            double[] Ptop = RenderSurface.viewport.SpatialToClient(DatasetLayerType.GeoPPI, RenderSurface.GetClientSize(), new Point(bb.LLX, bb.LLY));
            double[] Pbot = RenderSurface.viewport.SpatialToClient(DatasetLayerType.GeoPPI, RenderSurface.GetClientSize(), new Point(bb.LLX + bb.Width, bb.LLY + bb.Height));

            // Offset method so that resize handles are properly aligned with box
            Ptop[0] = (int)Ptop[0] + 0.5;
            Ptop[1] = (int)Ptop[1] + 0.5;
            Pbot[0] = (int)Pbot[0] + 0.5;
            Pbot[1] = (int)Pbot[1] + 0.5;

            // After the snap to pixel centres (103.7 becomes 103.5), H is Ptop's y minus Pbot's y.
            // It is positive only when client y grows as spatial y falls; FBot and FTop are those
            // two client rows.
            double W = Pbot[0] - Ptop[0];
            double H = Ptop[1] - Pbot[1];

            float FTop = (float)Pbot[1];
            float FBot = (float)Ptop[1];
            float FLft = (float)Ptop[0];
            float FRgt = (float)Pbot[0];

            float MaxResizeHandle = 25;

            float Hw;
            float Hh;

            // Boxes under 32 pixels on either side, including a negative H, get fixed 10×10
            // handles placed just outside the left and right edges; larger boxes get handles
            // inside the edges.
            if (H < 32 || W < 32)
            {
                ResizeHandleSize = 1;

                if (ControlKey == true && State != BoundsToolState.Creating)
                {
                    Hw = 10;
                    Hh = 10;

                    System.Drawing.RectangleF HandleTL = new System.Drawing.RectangleF((float)(FLft - Hw), (float)(FBot - Hh), (float)(Hw), (float)(Hh));
                    System.Drawing.RectangleF HandleTR = new System.Drawing.RectangleF((float)(FRgt), (float)(FBot - Hh), (float)(Hw), (float)(Hh));
                    System.Drawing.RectangleF HandleBL = new System.Drawing.RectangleF((float)(FLft - Hw), (float)(FTop), (float)(Hw), (float)(Hh));
                    System.Drawing.RectangleF HandleBR = new System.Drawing.RectangleF((float)(FRgt), (float)(FTop), (float)(Hw), (float)(Hh));

                    if (HandleTR.Contains((float)MousePosition.X, (float)MousePosition.Y) == true)
                    {
                        return ResizeHandle.TopRight;
                    }
                    if (HandleTL.Contains((float)MousePosition.X, (float)MousePosition.Y) == true)
                    {
                        return ResizeHandle.TopLeft;
                    }
                    if (HandleBR.Contains((float)MousePosition.X, (float)MousePosition.Y) == true)
                    {
                        return ResizeHandle.BottomRight;
                    }
                    if (HandleBL.Contains((float)MousePosition.X, (float)MousePosition.Y) == true)
                    {
                        return ResizeHandle.BottomLeft;
                    }

                    return ResizeHandle.None;
                }
            }
            else
            {
                if (ControlKey == true && State != BoundsToolState.Creating)
                {
                    ResizeHandleSize = 2;

                    // Each handle is a third of the side minus one, capped at 25: W 60 gives 19,
                    // and W 120 gives 39, capped to 25. The two handles on a side therefore never
                    // overlap.
                    Hw = (float)(W / 3.0) - 1;
                    Hh = (float)(H / 3.0) - 1;

                    Hw = Math.Min(Hw, MaxResizeHandle);
                    Hh = Math.Min(Hh, MaxResizeHandle);

                    System.Drawing.RectangleF HandleTL = new System.Drawing.RectangleF((float)(FLft), (float)(FBot), (float)(Hw), (float)(Hh));
                    System.Drawing.RectangleF HandleTR = new System.Drawing.RectangleF((float)(FRgt - Hw), (float)(FBot), (float)(Hw), (float)(Hh));
                    System.Drawing.RectangleF HandleBL = new System.Drawing.RectangleF((float)(FLft), (float)(FTop - Hh), (float)(Hw), (float)(Hh));
                    System.Drawing.RectangleF HandleBR = new System.Drawing.RectangleF((float)(FRgt - Hw), (float)(FTop - Hh), (float)(Hw), (float)(Hh));

                    if (HandleTR.Contains((float)MousePosition.X, (float)MousePosition.Y) == true)
                    {
                        return ResizeHandle.TopRight;
                    }
                    if (HandleTL.Contains((float)MousePosition.X, (float)MousePosition.Y) == true)
                    {
                        return ResizeHandle.TopLeft;
                    }
                    if (HandleBR.Contains((float)MousePosition.X, (float)MousePosition.Y) == true)
                    {
                        return ResizeHandle.BottomRight;
                    }
                    if (HandleBL.Contains((float)MousePosition.X, (float)MousePosition.Y) == true)
                    {
                        return ResizeHandle.BottomLeft;
                    }

                    return ResizeHandle.None;
                }
            }

            // Reached when Ctrl is up or State is Creating.
            ResizeHandleSize = 0;

            return ResizeHandle.None;
        }

        public override bool MouseMove(RenderSurface RenderSurface)
        {
            // Viewport and binding come from the shared Tool.RenderSurface, while the client size
            // comes from the RenderSurface argument.
            var dataBinding = Tool.RenderSurface.dataBinding;
            DatasetLayer dataLayer = null;

            if (dataBinding != null)
                dataLayer = dataBinding.GetSelectedDatasetLayer(Tool.RenderSurface.Product);

            DatasetLayerType dataLayerType = DatasetLayerType.GeoPPI;
            if (dataLayer != null)
                dataLayerType = dataLayer.Type;

            if (dataLayerType == DatasetLayerType.GeoPPI || dataLayerType == DatasetLayerType.GeoGrid)
            {
                double[] MouseVals = Tool.RenderSurface.viewport.ClientToSpatial(dataLayerType, RenderSurface.GetClientSize(), MousePosition);
                double[] MouseLatLong = new double[] { MouseVals[1], MouseVals[0] };

                // Creation drag: the box spans from its anchor to the mouse, and Min/Max keep
                // Width and Height non-negative whichever way the mouse moves; anchor x 10 with
                // mouse x 7 gives LLX 7 and Width 3.
                if (State == BoundsToolState.Creating && LeftButtonDown && ControlKey == true && SelectedBoundingBox > -1)
                {
                    BoundingBox bb = BoundingBoxes[SelectedBoundingBox];

                    double x0 = bb.AnchorX;
                    double y0 = bb.AnchorY;
                    double x = MouseLatLong[1];
                    double y = MouseLatLong[0];

                    bb.LLX = Math.Min(x0, x);
                    bb.LLY = Math.Min(y0, y);

                    x = Math.Max(x0, x);
                    y = Math.Max(y0, y);

                    bb.Width = x - bb.LLX;
                    bb.Height = y - bb.LLY;

                    UpdateTextBoxes(false);

                    Renderer.RerenderAll();
                }

                // Resize drag: the dragged corner follows the mouse's spatial offset since the
                // press, and dragging past the anchor flips the box. For example, anchor x 10,
                // handle 20, press 19.5 and mouse 5 give x 5.5, so LLX 5.5 and Width 4.5.
                if (State == BoundsToolState.Resizing && LeftButtonDown && ControlKey == true && SelectedBoundingBox > -1)
                {
                    BoundingBox bb = BoundingBoxes[SelectedBoundingBox];

                    double x0 = bb.AnchorX;
                    double y0 = bb.AnchorY;

                    // Calculate delta in spatial coordinates, rather than relative to its' present position
                    double x = bb.OriginalHandlePosition.X + MouseLatLong[1] - bb.ResizingBegin.X;
                    double y = bb.OriginalHandlePosition.Y + MouseLatLong[0] - bb.ResizingBegin.Y;

                    bb.LLX = Math.Min(x0, x);
                    bb.LLY = Math.Min(y0, y);

                    x = Math.Max(x0, x);
                    y = Math.Max(y0, y);

                    bb.Width = x - bb.LLX;
                    bb.Height = y - bb.LLY;

                    UpdateTextBoxes(false);

                    Renderer.RerenderAll();
                }

                // Hover redraw: a rerender happens only when the mouse is within 25 pixels of the
                // selected box's client rectangle or MouseoverEffect is set, so moves far from the
                // box don't redraw.
                if (SelectedBoundingBox > -1)
                {
                    BoundingBox bb = BoundingBoxes[SelectedBoundingBox];

                    // Here Ptop is the (LLX, LLY + Height) corner and Pbot the (LLX + Width, LLY)
                    // corner, the opposite pairing to CheckResizeHandleHit, projected with the
                    // layer's own type.
                    double[] Ptop = Tool.RenderSurface.viewport.SpatialToClient(dataLayerType, RenderSurface.GetClientSize(), new Point(bb.LLX, bb.LLY + bb.Height));
                    double[] Pbot = Tool.RenderSurface.viewport.SpatialToClient(dataLayerType, RenderSurface.GetClientSize(), new Point(bb.LLX + bb.Width, bb.LLY));

                    System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float)Ptop[0] - 25, (float)Ptop[1] - 25, (float)(Pbot[0] - Ptop[0]) + 50, (float)(Pbot[1] - Ptop[1]) + 50);
                    if (MouseoverEffect == true || rect.Contains((float)MousePosition.X, (float)MousePosition.Y))
                        Renderer.RerenderAll();
                }
            }

            return false;
        }

        public override bool MouseWheel()
        {
            return false;
        }

        /// <summary>
        /// Pointer enter and leave and every key press or release rerender, so surfaces redraw when
        /// hover or the Ctrl state, which gates creating and resizing, changes.
        /// </summary>
        public override bool MouseEnter(RenderSurface RenderSurface)
        {
            Renderer.RerenderAll();
            return false;
        }


        public override bool MouseLeave(RenderSurface RenderSurface)
        {
            Renderer.RerenderAll();
            return false;
        }

        public override bool KeyDown()
        {
            Renderer.RerenderAll();
            return false;
        }

        public override bool KeyUp()
        {
            Renderer.RerenderAll();
            return false;
        }
    }

}
