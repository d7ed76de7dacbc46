using CalviNor.GIS.LayerManager;
using CalviNor.Shared.Business;
using CalviNor.Utils.Progress;
using MOHID.Studio.Business.Tools;
using MOHID.Studio.UI.Forms;
using MOHID.Studio.UI.UserControls;
using PT.FrameworkIntegration.UI.Forms;
using SharpMap.Base;
using SharpMap.Layers;
using System.Windows.Forms;

namespace MOHID.Studio.UI.Tools
{
    public partial class DlgInterpolateHDF : GenericMapToolWindow
    {
    }
}
