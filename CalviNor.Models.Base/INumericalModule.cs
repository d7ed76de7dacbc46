namespace CalviNor.Models.Base
{
    /// <summary>
    /// A module of a numerical model, with its data file.
    /// </summary>
    public interface INumericalModule
    {
        string Name { get; }

        void CreateDefaultFile(string moduleName, string path);
        object GetObjectFromFile(string fullPath, object modelObjectDefinition);
        void WriteObjectToFile(object obj, string fullPath);
    }
}
