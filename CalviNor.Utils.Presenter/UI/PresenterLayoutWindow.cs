using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalviNor.Utils.Presenter.UI
{
    /// <summary>A dockable presenter window: its root container fills it and holds one user area, where content is placed; ContentScaleFactor is the scale of the content placed in it.</summary>
    public class PresenterLayoutWindow : DockContent
    {
        public PresenterLayoutWindow()
        {
            Text = "Presenter";
            RootContainer = new ContentContainer { Dock = DockStyle.Fill };
            Controls.Add(RootContainer);
            var area = new ContentContainer { Dock = DockStyle.Fill, UserContainer = true };
            RootContainer.ChildContainer.Add(area);
            RootContainer.Controls.Add(area);
        }

        public ContentContainer RootContainer { get; }

        public float ContentScaleFactor { get; set; } = 1f;
    }
}
