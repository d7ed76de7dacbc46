/*
 * Holds a module's name and keyword strings, set through chained constructors, and hands creation
 * of the module's default file to MohidLandModel.
 */
namespace CalviNor.Models.MohidLand.NumericalModel
{
    public class MohidLandModule : CalviNor.Models.Base.INumericalModule
    {
        public string Name { get; set; }
        public string DataKeyword { get; set; }
        public string HDFKeyword { get; set; }
        public string InitialKeyWord { get; set; }
        public string FinalKeyWord { get; set; }
        /// <summary>
        /// Only Name is set here, so every keyword property stays null until a longer constructor
        /// assigns it.
        /// </summary>
        public MohidLandModule(string name)
        {
            Name = name;
        }
        public MohidLandModule(string name, string dataKeyword) : this(name)
        {
            DataKeyword = dataKeyword;
        }
        public MohidLandModule(string name, string dataKeyword, string hDFKeyword) : this(name, dataKeyword)
        {
            HDFKeyword = hDFKeyword;
        }
        /// <summary>
        /// Each constructor chains to the next shorter one, so Name, then DataKeyword, then
        /// HDFKeyword are assigned before the initial and final keywords.
        /// </summary>
        public MohidLandModule(string name, string dataKeyword, string hDFKeyword, string initialKeyword, string finalKeyword) : this(name, dataKeyword, hDFKeyword)
        {
            InitialKeyWord = initialKeyword;
            FinalKeyWord = finalKeyword;
        }
        /// <summary>
        /// The moduleName argument is used rather than the Name property, and the call passes path
        /// first.
        /// </summary>
        public void CreateDefaultFile(string moduleName, string path)
        {
            MohidLandModel.CreateDefaultModuleFile(path, moduleName);
        }
        public object GetObjectFromFile(string fullPath, object modelObjectDefinition)
        {
            return null;
        }
        public void WriteObjectToFile(object obj, string fullPath)
        {
        }
    }
}
