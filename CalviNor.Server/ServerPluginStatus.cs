namespace CalviNor.Server
{
    /// <summary>
    /// State of a server plug-in. The plug-ins name their states differently: Off/On, Idle/Running,
    /// Stopped/Running, and Started (the state the SMS plug-in is created in).
    /// </summary>
    public enum ServerPluginStatus { Off, On, Idle, Running, Stopped, Started }

    public static class ServerPluginStatusHelper
    {
        /// <summary>
        /// The text shown for the state in the plug-in details.
        /// </summary>
        public static string GetDescription(ServerPluginStatus status)
        {
            return status.ToString();
        }
    }
}
