/*
 * Puts the module's dialogs on the studio as tools. Each exported class hands a name, a
 * description, an icon and a dialog factory to the shared base, which fixes the page and panel for
 * every tool. Import and insert tools pass a plain factory. The two add tools pass a factory that
 * takes a session scope and opens the dialog on a fresh, blank entity. Each factory is a lambda,
 * so every call builds a new dialog and, for add tools, a new entity.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.EnvironmentalMonitoring.UI.Properties;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;

namespace CalviNor.EnvironmentalMonitoring.UI
{
    /// <summary>
    /// A studio tool of the environmental monitoring module (page "Data Base", panel "Environmental
    /// Monitoring"); GenericMainForm.LoadToolPlugins finds each one through MEF. It opens its dialog.
    /// </summary>
    public abstract class EnvironmentalMonitoringTool : DialogPlugInTool
    {
        /// <summary>
        /// Used by tools whose dialog needs no session scope; the factory is handed on unchanged
        /// together with the fixed page and panel names.
        /// </summary>
        protected EnvironmentalMonitoringTool(string toolName, string toolDescription, Image icon, Func<Form> createDialog)
            : base("Data Base", "Environmental Monitoring", toolName, toolDescription, icon, createDialog) { }

        /// <summary>A tool whose add/edit dialog works in a session scope of its own, closed with the dialog.</summary>
        protected EnvironmentalMonitoringTool(string toolName, string toolDescription, Image icon, Func<ISessionScope, Form> createDialog)
            : base("Data Base", "Environmental Monitoring", toolName, toolDescription, icon, createDialog) { }
    }

    /// <summary>
    /// The Export attribute is what makes a tool discoverable; a class without it is never listed
    /// even if it derives from the base.
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class ImportXlsTimeSeriesTool : EnvironmentalMonitoringTool
    {
        /// <summary>
        /// The lambda only runs when the base calls the factory, so no dialog exists until then.
        /// </summary>
        public ImportXlsTimeSeriesTool() : base("Import Time Series", "Imports the values of a station from a spreadsheet.", Resources.Import, () => new DlgImportXlsValuesTimeSeries()) { }
    }

    [Export(typeof(IPlugInTool))]
    public class ImportXlsProfileTool : EnvironmentalMonitoringTool
    {
        public ImportXlsProfileTool() : base("Import Profile", "Imports a depth profile of a station from a spreadsheet.", Resources.Import, () => new DlgImportXlsValuesProfile()) { }
    }

    [Export(typeof(IPlugInTool))]
    public class ImportXlsBoatCruiseTool : EnvironmentalMonitoringTool
    {
        public ImportXlsBoatCruiseTool() : base("Import Boat Cruise", "Imports the values of a boat cruise from a spreadsheet.", Resources.Import, () => new DlgImportXlsValuesBoatCruise()) { }
    }

    [Export(typeof(IPlugInTool))]
    public class TimeSeriesValuesInsertTool : EnvironmentalMonitoringTool
    {
        public TimeSeriesValuesInsertTool() : base("Insert Campaign Values", "Inserts laboratory values of a field campaign.", Resources.Edit, () => new DlgTimeSeriesValuesInsert()) { }
    }

    [Export(typeof(IPlugInTool))]
    public class TorreniaImportXlsMatrixTool : EnvironmentalMonitoringTool
    {
        public TorreniaImportXlsMatrixTool() : base("Import Campaign Matrix", "Imports the matrix sheet of a field campaign.", Resources.Import, () => new DlgTorreniaImportXlsMatrix()) { }
    }

    [Export(typeof(IPlugInTool))]
    public class TorreniaImportXlsChemestryTool : EnvironmentalMonitoringTool
    {
        public TorreniaImportXlsChemestryTool() : base("Import Campaign Chemistry", "Imports the chemistry sheet of a field campaign.", Resources.Import, () => new DlgTorreniaImportXlsChemestry()) { }
    }

    [Export(typeof(IPlugInTool))]
    public class TorreniaImportXlsProfileTool : EnvironmentalMonitoringTool
    {
        public TorreniaImportXlsProfileTool() : base("Import Campaign Profile", "Imports the profile sheet of a station in a field campaign.", Resources.Import, () => new DlgTorreniaImportXlsProfile()) { }
    }

    [Export(typeof(IPlugInTool))]
    public class InagParameterAddTool : EnvironmentalMonitoringTool
    {
        /// <summary>
        /// The factory gets the scope from the base and wraps a new InagParameter built with 0 and
        /// an empty string. Nothing entered in one dialog is therefore carried into the next add.
        /// </summary>
        public InagParameterAddTool() : base("Add INAG Parameter", "Links an INAG (SNIRH) parameter to a parameter of the database.", Resources.Add, scope => new DlgInagParameterAddOrEdit(scope, new InagParameter(0, string.Empty))) { }
    }

    [Export(typeof(IPlugInTool))]
    public class VisitedPointAddTool : EnvironmentalMonitoringTool
    {
        /// <summary>
        /// A new visit starts on DateTime.Today, which is the current date at midnight, with no
        /// time of day.
        /// </summary>
        public VisitedPointAddTool() : base("Add Visited Point", "Records a visit to a station in a field campaign, with its weather and files.", Resources.Add, scope => new DlgVisitedPointAddOrEdit(scope, new VisitedPoint(DateTime.Today))) { }
    }
}
