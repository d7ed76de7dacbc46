using System;
using System.IO;
using CalviNor.Models.Base;

namespace CalviNor.Models.HydraulicStructures.NumericalModel
{
    /// <summary>
    /// A module of the hydraulic structures model: the keyword of its data file in Nomfich.dat and the
    /// writer of its object (the subsystem, or the model and optimization settings) to that file.
    /// </summary>
    public class HydraulicStructuresModule : INumericalModule
    {
        private readonly Action<object, string> write;

        public HydraulicStructuresModule(string name, string dataKeyword, Action<object, string> write)
        {
            Name = name;
            DataKeyword = dataKeyword;
            this.write = write;
        }

        public string Name { get; private set; }
        public string DataKeyword { get; private set; }

        /// <summary>An empty file: the simulation wizard writes the module's data.</summary>
        public void CreateDefaultFile(string moduleName, string path)
        {
            File.WriteAllText(path, "");
        }

        public object GetObjectFromFile(string fullPath, object modelObjectDefinition)
        {
            return null;
        }

        public void WriteObjectToFile(object obj, string fullPath)
        {
            write(obj, fullPath);
        }
    }
}
