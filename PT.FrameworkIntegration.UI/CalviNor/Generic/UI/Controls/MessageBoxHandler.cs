/*
 * Shows modal OK message boxes with an error, warning or information icon, all through
 * showMessageBoxMessage. The overloads that take an exception first log through Common.Logging
 * under this type's logger, at Error or Warn level, and only then show the box, so the log entry
 * is written before the dialog blocks.
 */
using System.Windows.Forms;
using Common.Logging;

namespace CalviNor.Generic.UI.Controls
{
    public static class MessageBoxHandler
    {
        public static void ShowErrorMessage(string message, string caption)
        {
            showMessageBoxMessage(message, caption, MessageBoxIcon.Error);
        }

        public static void ShowErrorMessage(string message, string caption, System.Exception ex)
        {
            var logger = LogManager.GetLogger(typeof(MessageBoxHandler));
            // With an exception, the logged text is the message and the exception message joined
            // by a hyphen, e.g. "Save failed-Access denied", and the exception is attached; a null
            // exception logs the bare message.
            if (ex != null)
                logger.Error(string.Format("{0}-{1}", message, ex.Message), ex);
            else
                logger.Error(message);
            
            showMessageBoxMessage(message, caption, MessageBoxIcon.Error);
        }

        private static void showMessageBoxMessage(string message, string caption, MessageBoxIcon icon)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, icon);
        }

        public static void ShowWarningMessage(string message, string caption)
        {
            showMessageBoxMessage(message, caption, MessageBoxIcon.Warning);
        }

        public static void ShowWarningMessage(string message, string caption, System.Exception ex)
        {
            var logger = LogManager.GetLogger(typeof(MessageBoxHandler));
            if (ex != null)
                logger.Warn(string.Format("{0}-{1}", message, ex.Message), ex);
            else
                logger.Warn(message);

            showMessageBoxMessage(message, caption, MessageBoxIcon.Warning);
        }

        public static void ShowInfoMessage(string message, string caption)
        {
            showMessageBoxMessage(message, caption, MessageBoxIcon.Information);
        }
    }
}
