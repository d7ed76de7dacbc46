using GURU2.Rendering;

namespace GURU2.Tools
{
    /// <summary>
    /// This is a tool with no behaviour: every handler does nothing and reports every input as not
    /// handled.
    /// </summary>
    public class RGBProductTool : Tool
    {
        // Specific instance of this tool
        static RGBProductTool Instance = new RGBProductTool();
        public static Tool Get()
        {
            return Instance;
        }

        // Constructor
        public RGBProductTool()
        {

        }

        // Called when the tool is selected from the menu
        public override void OnSelect()
        {
        }

        // Called when the ribbon tab is changed
        public override void OnChangeTab(int NewTab, string Tab)
        {

        }

        // Called when the dataset in DataBinding <db> changes
        public override void OnChangeDataset(Data.DataBinding db, Data.Dataset ds)
        {

        }

        // Draw selection points
        public override void DrawOverlay(RenderSurface RenderSurface)
        {
        }

        // Called when a mouse button is pressed, regardless of whether anything is highlighted
        public override bool SuppressDrag()
        {
            // Returning false lets the view keep its normal drag and wheel behaviour while this
            // tool is active.
            return false;
        }
        public override bool SuppressMouseWheel()
        {
            return false;
        }
        /// <summary>
        /// Every mouse and key handler returns false, so input always passes through to the default
        /// handling.
        /// </summary>
        public override bool MouseDown()
        {
            return false;
        }
        public override bool MouseUp()
        {
            return false;
        }
        public override bool MouseMove(RenderSurface RenderSurface)
        {
            return false;
        }
        public override bool MouseWheel()
        {
            return false;
        }
        public override bool MouseEnter(RenderSurface RenderSurface)
        {
            return false;
        }
        public override bool MouseLeave(RenderSurface RenderSurface)
        {
            return false;
        }
        public override bool KeyDown()
        {
            return false;
        }
        public override bool KeyUp()
        {
            return false;
        }
    }
}
