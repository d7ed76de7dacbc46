using System.Linq;
using CalviNor.Models.Base;
using WeifenLuo.WinFormsUI.Docking;

namespace MOHID.Studio.UI.ModuleProperties
{
    /// <summary>
    /// Opens the module files in editors docked as documents in DockPanel; a file already open is brought to front.
    /// </summary>
    public class ModulePropertiesManager
    {
        private static ModulePropertiesManager instance;

        public static ModulePropertiesManager Instance
        {
            get { return instance ?? (instance = new ModulePropertiesManager()); }
        }

        public DockPanel DockPanel { get; set; }

        /// <summary>
        /// Opens the file in the text editor.
        /// </summary>
        public void DisplayModuleProperties(string fileName)
        {
            DisplayModuleProperties(fileName, null, null);
        }

        /// <summary>
        /// Opens the file in the property grid of the module's object, or in the text editor when obj is null.
        /// </summary>
        public void DisplayModuleProperties(string fileName, object obj, INumericalModule module)
        {
            var form = GetByFileName(fileName);
            if (form != null)
                form.Activate();
            else
                new ModulePropertiesForm(fileName, obj, module).Show(DockPanel, DockState.Document);
        }

        public ModulePropertiesForm GetByFileName(string fileName)
        {
            return DockPanel == null ? null : DockPanel.Contents.OfType<ModulePropertiesForm>().FirstOrDefault(f => f.FileName == fileName);
        }
    }
}
