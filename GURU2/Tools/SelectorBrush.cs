/*
 * A selection tool that owns two GPU vertex buffers and cached selection state for a dataset
 * layer. The stream buffer is made once in the constructor; the brush buffer is cleared when the
 * tool is selected, when the dataset changes and when the mouse leaves the surface, the last one
 * also disposing it. A dataset change also drops the cached layer and the row and column maps, and
 * entering the surface is handled as a mouse move.
 */
using GURU2.Rendering;
using GURU2.Data;
using System;
using System.Linq;
using System.Windows.Input;

namespace GURU2.Tools
{
    public class SelectorBrush : Tool
    {
        SlimDX.Direct3D11.Buffer BrushBuffer;
        SlimDX.Direct3D11.Buffer StreamBuffer;

        DatasetLayer SelectionLayer;
        int[] RaysRows;
        int[][] GatesCols;

        // Specific instance of this tool
        static SelectorBrush Instance = new SelectorBrush();
        public static Tool Get()
        {
            return Instance;
        }

        // Constructor
        public SelectorBrush()
        {
            // 768 bytes at a 32-byte stride give room for 24 vertices.
            StreamBuffer = new SlimDX.Direct3D11.Buffer(Renderer.device, 768, SlimDX.Direct3D11.ResourceUsage.Default,
                SlimDX.Direct3D11.BindFlags.VertexBuffer, SlimDX.Direct3D11.CpuAccessFlags.None, SlimDX.Direct3D11.ResourceOptionFlags.None, 32);
        }

        // Called when the tool is selected from the menu
        public override void OnSelect()
        {
            // Clears the brush reference.
            BrushBuffer = null;
            ToolCursor = Cursors.Arrow;
        }

        // Called when the ribbon tab is changed
        public override void OnChangeTab(int NewTab, string Tab)
        {

        }

        // Called when the dataset in DataBinding <db> changes
        public override void OnChangeDataset(DataBinding db, Dataset ds)
        {
            // All cached selection state is dropped so nothing from the previous dataset is
            // reused.
            BrushBuffer = null;
            SelectionLayer = null;
            RaysRows = null;
            GatesCols = null;
        }

        // Draw selection points
        public override void DrawOverlay(RenderSurface RenderSurface)
        {
            if (BrushBuffer != null)
            {
            }
        }

        // Called when a mouse button is pressed, regardless of whether anything is highlighted
        public override bool SuppressDrag()
        {
            return false;
        }
        public override bool SuppressMouseWheel()
        {
            return false;
        }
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
            // Entering is handled exactly like a move.
            return MouseMove(RenderSurface);
        }
        public override bool MouseLeave(RenderSurface RenderSurface)
        {
            // Reference is taken and the field nulled before disposing, so the field never holds a
            // disposed buffer.
            var SB = BrushBuffer;
            BrushBuffer = null;
            if (SB != null)
                SB.Dispose();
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
