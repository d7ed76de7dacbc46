namespace MOHID.Studio.Domain
{
    using System.Collections.Generic;

    /// <summary>
    /// The projects the studio has open; the explorer looks up the project of a watched folder here.
    /// </summary>
    public static class UserSettings
    {
        public static IList<Project> Projects { get; set; } = new List<Project>();
    }
}
