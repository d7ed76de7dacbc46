using System.Collections.Generic;
using System.Windows.Forms;

namespace CalviNor.Utils.Presenter.UI
{
    /// <summary>An area of a presenter window; it is split into child containers or holds content.</summary>
    public class ContentContainer : Panel
    {
        public IList<ContentContainer> ChildContainer { get; } = new List<ContentContainer>();

        /// <summary>Whether the user made this container (content goes only into those).</summary>
        public bool UserContainer { get; set; }
    }
}
