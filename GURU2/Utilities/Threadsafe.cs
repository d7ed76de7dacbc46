using System;
using System.Windows.Controls;

namespace GURU2.Utilities
{
    public static class Threadsafe
    {
        /// <summary>
        /// Sets a label's content on its own dispatcher thread.
        /// </summary>
        public static void UpdateLabel(Label Target, string Text)
        {
            Target.Dispatcher.Invoke(new Action(() => Target.Content = Text));
        }
    }
}
