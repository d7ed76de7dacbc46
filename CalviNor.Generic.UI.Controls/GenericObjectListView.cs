using CalviNor.Utils;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Generic.UI.Controls
{
    /// <summary>
    /// The objects a list dialog shows (bound to its grid) and the scope they were read in.
    /// </summary>
    public class GenericObjectListView<T>
    {
        public ISessionScope Scope { get; set; }
        public SortableBindingList<T> BusinessObjects { get; set; }
    }
}
