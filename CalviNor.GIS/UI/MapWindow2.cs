/*
 * Hosts one MapControl, filling the whole area, inside a docked window. Map and LayerManager pass
 * straight through to the control, so setting the window's layer manager sets the control's.
 * StyleManager and ShowMouseCoordinates are plain stored values that this class does not read.
 */
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using SharpMap;
using WeifenLuo.WinFormsUI.Docking;

namespace CalviNor.GIS.UI
{
    /// <summary>
    /// A docked document window with its own map control, layer manager and style manager.
    /// </summary>
    public class MapWindow2 : DockContent
    {
        public MapWindow2()
        {
            MapControl = new MapControl { Dock = DockStyle.Fill };
            Controls.Add(MapControl);
        }

        public MapControl MapControl { get; private set; }
        public StyleManager StyleManager { get; set; }
        public bool ShowMouseCoordinates { get; set; }

        public Map Map
        {
            // The map is read from the control's mapBox on every access, so it follows any map the
            // control swaps in.
            get { return MapControl.mapBox.Map; }
        }

        public LayerManager.LayerManager LayerManager
        {
            get { return MapControl.LayerManager; }
            set { MapControl.LayerManager = value; }
        }
    }
}
