/*
 * Adds an empty constructor and two empty handlers, for setting changes and saves, to the
 * generated settings class.
 */
namespace MOHID.UI.Studio.Properties
{
    internal sealed partial class Settings
    {
        public Settings()
        {
        }

        private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e)
        {
        }

        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
