using System.Linq;
using CalviNor.Utils.Presenter.UI;
using WeifenLuo.WinFormsUI.Docking;

namespace CalviNor.Utils.Presenter.API
{
    /// <summary>Creates and finds the presenter windows of a dock panel.</summary>
    public static class PresenterWindowFactory
    {
        public static int PresenterWindowsCount(DockPanel dockPanel)
        {
            return dockPanel.Contents.OfType<PresenterLayoutWindow>().Count();
        }

        public static PresenterLayoutWindow CreatePresenterWindow(DockPanel dockPanel)
        {
            return new PresenterLayoutWindow();
        }

        /// <summary>The first presenter window of the dock panel, or null.</summary>
        public static PresenterLayoutWindow GetDefaultPresenterWindow(DockPanel dockPanel)
        {
            return dockPanel.Contents.OfType<PresenterLayoutWindow>().FirstOrDefault();
        }
    }
}
