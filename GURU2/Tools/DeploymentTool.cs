/*
 * A tool that ignores all input: every handler returns false, the selection, tab, dataset and
 * overlay hooks are empty, and Get returns one shared instance. Its public static RetrievablePods
 * list and ToRetrieve field are not read or written anywhere in this file.
 */
namespace GURU2.Tools
{
    using GURU2.Data;
    using GURU2.Operations;
    using GURU2.Rendering;
    using System.Collections.Generic;
    using System.Windows;

    public class DeploymentTool : Tool
    {
        private static DeploymentTool Instance = new DeploymentTool();

        public static Tool Get()
        {
            return Instance;
        }

        public override void OnSelect()
        {
        }

        public override void OnChangeTab(int NewTab, string Tab)
        {

        }

        public override void OnChangeDataset(DataBinding db, Dataset ds)
        {

        }

        public override void DrawOverlay(RenderSurface RenderSurface)
        {
        }

        /// <summary>
        /// Static, so the class holds one list shared by all callers; it starts empty.
        /// </summary>
        public static List<DeployedPod> RetrievablePods = new List<DeployedPod>();
        /// <summary>
        /// Starts as null; like RetrievablePods, it is class-wide rather than per instance.
        /// </summary>
        public static DeployedPod ToRetrieve = null;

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
