using System.Windows.Forms;

namespace CalviNor.Generic
{
    /// <summary>The property grid the module and wizard forms show an object's settings in.</summary>
    public class PropertyGridControl : PropertyGrid
    {
    }
}
