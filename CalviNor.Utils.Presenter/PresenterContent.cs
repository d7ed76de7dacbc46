using System.Windows.Forms;

namespace CalviNor.Utils.Presenter
{
    /// <summary>A piece of content that a presenter window can show; grouped by PresenterContentManager.</summary>
    public class PresenterContent : UserControl
    {
    }
}
