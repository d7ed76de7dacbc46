using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using WeifenLuo.WinFormsUI.Docking;

namespace PT.FrameworkIntegration.UI.Forms
{
    /// <summary>A tool window docked in the main window's dock panel, its controls on kryptonPanelMain.</summary>
    public class GenericDockableToolWindow : DockContent
    {
        public KryptonPanel kryptonPanelMain;

        public GenericDockableToolWindow()
        {
            kryptonPanelMain = new KryptonPanel { Dock = DockStyle.Fill };
            Controls.Add(kryptonPanelMain);
        }
    }
}
