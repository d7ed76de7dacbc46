using System.ComponentModel.Composition;
using CalviNor.Shared.Domain;
using CalviNor.Shared.UI.Properties;
using CalviNor.Generic.UI.Controls;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.UI.Interfaces;

namespace CalviNor.Shared.UI
{
    /// <summary>
    /// The studio tool that adds a time series, with its values, to the database (page "MOHID Files", panel "Time
    /// Series"; GenericMainForm.LoadToolPlugins finds it through MEF). The dialog works in a session scope of its
    /// own, closed with it.
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class TimeSeriesAddTool : DialogPlugInTool
    {
        public TimeSeriesAddTool()
            : base("MOHID Files", "Time Series", "New Time Series", "Adds a time series of a parameter, with its values, to the database.", Resources.Add, () =>
            {
                ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope();
                var dialog = new DlgTimeSeriesAddOrEdit(scope, new TimeSeries(), false, true, CalviNorApplications.CalviNorHydrology);
                dialog.FormClosed += (s, e) => scope.Dispose();
                return dialog;
            }) { }
    }
}
