using CalviNor.Models.Base;
using System;
using System.Linq;

namespace CalviNor.Models.MohidWater.NumericalModel
{
    /// <summary>
    /// This class represents a Numerical Model data file module
    /// </summary>
    public class MohidWaterModule : INumericalModule
    {

        #region Properties

        /// <summary>
        /// Gets or sets the module name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the data keyword (used on the main data file)
        /// </summary>
        /// <value>
        /// The name of the data file.
        /// </value>
        public string DataKeyword { get; set; }

        /// <summary>
        /// Gets or sets the HDF keyword (use on HDF file generation)
        /// </summary>
        /// <value>
        /// The HDF keyword.
        /// </value>
        public string HDFKeyword { get; set; }

        /// <summary>
        /// Gets or sets the initial key word.
        /// </summary>
        /// <value>
        /// The initial key word.
        /// </value>
        public string InitialKeyWord { get; set; }

        /// <summary>
        /// Gets or sets the final key word.
        /// </summary>
        /// <value>
        /// The final key word.
        /// </value>
        public string FinalKeyWord { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MohidWaterModule"/> class.
        /// </summary>
        /// <param name="name">The module name.</param>
        public MohidWaterModule(string name)
        {
            // Each longer constructor chains to the shorter one, so every value is assigned once,
            // and any keyword an overload does not take stays null.
            Name = name;
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="MohidWaterModule" /> class.
        /// </summary>
        /// <param name="name">The module name.</param>
        /// <param name="dataKeyword">The data keyword used in the data file.</param>
        public MohidWaterModule(string name, string dataKeyword) : this(name)
        {
            DataKeyword = dataKeyword;
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="MohidWaterModule" /> class.
        /// </summary>
        /// <param name="name">The module name.</param>
        /// <param name="dataKeyword">The data keyword used in the data file.</param>
        /// <param name="hDFKeyword">The HDF keyword.</param>
        public MohidWaterModule(string name, string dataKeyword, string hDFKeyword) : this(name, dataKeyword)
        {
            HDFKeyword = hDFKeyword;
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="MohidWaterModule" /> class.
        /// </summary>
        /// <param name="name">The module name.</param>
        /// <param name="dataKeyword">The data keyword used in the data file.</param>
        /// <param name="hDFKeyword">The HDF keyword.</param>
        /// <param name="initialKeyword">The initial keyword.</param>
        /// <param name="finalKeyword">The final keyword.</param>
        public MohidWaterModule(string name, string dataKeyword, string hDFKeyword, string initialKeyword, string finalKeyword) : this(name, dataKeyword, hDFKeyword)
        {
            // Only this overload sets the initial and final keywords; the others leave both null.
            InitialKeyWord = initialKeyword;
            FinalKeyWord = finalKeyword;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the default file.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        public void CreateDefaultFile(string moduleName, string path)
        {
            // The arguments are passed in reverse order, path first. The file is named from
            // moduleName, not from this instance's Name.
            MohidWaterModel.CreateDefaultModuleFile(path, moduleName);
        }

        /// <summary>
        /// Gets the configuration from file.
        /// </summary>
        /// <param name="fullPath">The full path.</param>
        /// <param name="modelObjectDefinition">The current model object definition.</param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public object GetObjectFromFile(string fullPath, object modelObjectDefinition)
        {
            // This module type never reads its settings from a file. It always throws, so callers
            // of INumericalModule must not rely on this method for it.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes the current module to file.
        /// </summary>
        /// <param name="fullPath">The full path.</param>
        /// <exception cref="System.NotSupportedException"></exception>
        public void WriteObjectToFile(object obj, string fullPath)
        {
            // Writing is likewise never supported and always throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
