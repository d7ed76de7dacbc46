using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalviNor.BDManager;
using CalviNor.Utils;
using MOHID.Studio.Business;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using Xunit;

namespace StudioUI.Tests
{
    /// <summary>
    /// One database and one data folder for all tests (the session factory, the installed models and the workspace
    /// manager are process-wide); the models are loaded from the test folder, where the plug-ins are copied.
    /// </summary>
    public sealed class StudioUIFixture : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "StudioUITests_" + Guid.NewGuid().ToString("N"));

        public StudioUIFixture()
        {
            ConfigurationBase.ApplicationDataFolder = Folder;
            TestDatabase.Create("studioui_tests", BDManagerBaseClass.CompanyTypes.ActionTelnovio);
            if (SolutionHandler.InstalledModels.Count == 0)
                SolutionHandler.LoadInstalledModels(null, new List<string>());
        }

        /// <summary>
        /// Runs show, answering each modal window it opens (a dialog, a file dialog, a message box) with the next answer.
        /// </summary>
        public static void Answer(Action show, params Action<Form>[] answers)
        {
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !answered.Contains(f));
                if (form == null || answered.Count == answers.Length) return;
                answered.Add(form);
                answers[answered.Count - 1](form);
            };
            timer.Start();
            try { show(); }
            finally { timer.Dispose(); }
        }

        /// <summary>Clicks the button of the form (or of its children) with this text.</summary>
        public static void Click(Control form, string text)
        {
            Forms.Descendants(form).OfType<Button>().First(b => b.Text.Replace("&", "") == text && b.Visible).PerformClick();
        }

        public void Dispose()
        {
            TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("StudioUI")]
    public class StudioUICollection : ICollectionFixture<StudioUIFixture> { }
}
