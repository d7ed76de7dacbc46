/*
 * Supplies one shared LabelingTool whose tool callbacks do nothing: lifecycle hooks are empty and
 * every input hook returns false.
 */
using GURU2.Data;
using GURU2.Rendering;
using GURU2.Utilities;
using Windows = System.Windows;
using Point = System.Windows.Point;
using Ellipse = System.Windows.Shapes.Ellipse;
using Path = System.Windows.Shapes.Path;

namespace GURU2.Tools
{
    public class LabelingTool : Tool
    {
        /// <summary>
        /// Hides the base Get with new and returns the single static instance created when the type
        /// is initialized.
        /// </summary>
        public static new Tool Get()
        {
            return LabelingTool.Instance;
        }
        private static LabelingTool Instance = new LabelingTool();

        /// <summary>
        /// Selecting the tool, changing tab or changing dataset leaves no state behind.
        /// </summary>
        public override void OnSelect() { }
        public override void OnChangeTab(int NewTab, string Tab) { }
        public override void OnChangeDataset(DataBinding db, Dataset ds) { }

        public override void DrawOverlay(RenderSurface RenderSurface) { }
        public override bool SuppressDrag() { return false; }
        public override bool SuppressMouseWheel() { return false; }
        /// <summary>
        /// Each input callback returns false without reading anything.
        /// </summary>
        public override bool MouseDown() { return false; }
        public override bool MouseUp() { return false; }
        public override bool MouseMove(RenderSurface RenderSurface) { return false; }
        public override bool MouseWheel() { return false; }
        public override bool MouseEnter(RenderSurface RenderSurface) { return false; }
        public override bool MouseLeave(RenderSurface RenderSurface) { return false; }
        public override bool KeyDown() { return false; }
        public override bool KeyUp() { return false; }
    }
}
