namespace CalviNor.Server
{
    /// <summary>
    /// What api/ServerManager shows of a plug-in.
    /// </summary>
    public class PluginDetails
    {
        public string PluginName { get; set; }
        public string PluginStatus { get; set; }
        public string PluginVersion { get; set; }
        public string PluginDescription { get; set; }
    }
}
