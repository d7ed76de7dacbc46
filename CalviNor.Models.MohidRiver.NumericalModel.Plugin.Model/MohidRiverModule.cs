/*
 * Describes one module of the river model by its display name and the keywords under which its
 * data, HDF, initial and final file paths go into the run's keyword file. The constructors chain,
 * each adding keywords to the shorter overload. Keywords that are not passed stay null, and
 * WriteNomfichFile treats a null HDF, initial or final keyword as absent. Default file creation is
 * handed to the model.
 */
using CalviNor.Models.Base;
using System;

namespace CalviNor.Models.MohidRiver.NumericalModel
{
    public class MohidRiverModule : INumericalModule
    {
        public string Name
        {
            get;
            set;
        }

        public string DataKeyword
        {
            get;
            set;
        }

        public string HDFKeyword
        {
            get;
            set;
        }

        public string InitialKeyWord
        {
            get;
            set;
        }

        public string FinalKeyWord
        {
            get;
            set;
        }

        public MohidRiverModule(string name)
        {
            Name = name;
        }

        public MohidRiverModule(string name, string dataKeyword)
            : this(name)
        {
            DataKeyword = dataKeyword;
        }

        public MohidRiverModule(string name, string dataKeyword, string hDFKeyword)
            : this(name, dataKeyword)
        {
            HDFKeyword = hDFKeyword;
        }

        public MohidRiverModule(string name, string dataKeyword, string hDFKeyword, string initialKeyword, string finalKeyword)
            : this(name, dataKeyword, hDFKeyword)
        {
            InitialKeyWord = initialKeyword;
            FinalKeyWord = finalKeyword;
        }

        public void CreateDefaultFile(string moduleName, string path)
        {
            // The arguments are swapped here because the model's method takes the path first and
            // the module name second.
            MohidRiverModel.CreateDefaultModuleFile(path, moduleName);
        }

        public object GetObjectFromFile(string fullPath, object modelObjectDefinition)
        {
            return null;
        }

        public void WriteObjectToFile(object obj, string fullPath)
        {
            throw new NotSupportedException();
        }
    }
}
