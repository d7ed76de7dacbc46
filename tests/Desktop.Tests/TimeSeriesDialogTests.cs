using System;
using System.Reflection;
using System.Windows.Forms;
using CalviNor.BDManager;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Shared.UI;
using CalviNor.Generic.UI.Controls;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using Xunit;

namespace Desktop.Tests
{
    public sealed class DatabaseFixture : IDisposable
    {
        public DatabaseFixture() { TestDatabase.Create("desktop_tests"); }

        public void Dispose() { TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString); }
    }

    public class OkTimeSeriesDialog : DlgTimeSeriesAddOrEdit
    {
        public OkTimeSeriesDialog(ISessionScope scope, TimeSeries series) : base(scope, series, false, false, CalviNorApplications.CalviNorSediments) { }
        public ComboBox Stations { get { return (ComboBox)typeof(DlgTimeSeriesAddOrEdit).GetField("monitoringStationKryptonComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this); } }
        public void Ok() { btnOK_Click(this, EventArgs.Empty); }
        public void AddValue() { typeof(DlgTimeSeriesAddOrEdit).GetMethod("btnAdd_KryptonButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, new object[] { this, EventArgs.Empty }); }
    }

    public class TimeSeriesDialogTests : IClassFixture<DatabaseFixture>
    {
        [Fact]
        public void OkSavesTheNewSeriesWithTheChosenStationAndItsAddedValueOnce()
        {
            var series = new TimeSeries(new Parameter("Temperature", "Temperature"), TimeSeries.TimeSeriesTypes.Surface);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var station = new MonitoringStation("Buoy");
                scope.Save(series.Parameter);
                scope.Save(station);
                using (var dialog = new OkTimeSeriesDialog(scope, series))
                {
                    dialog.Show();
                    dialog.Stations.SelectedItem = station;
                    dialog.AddValue();
                    dialog.Ok();
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                scope.RollbackWithoutClose();
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                TimeSeries saved = new SharedDAL(scope).TimeSeries.GetByID(series.ID);
                Assert.Equal("Buoy", saved.MonitoringStationName);
                Assert.Equal("Temperature", saved.ParameterName);
                Assert.Single(saved.Values);
            }
        }
    }
}
