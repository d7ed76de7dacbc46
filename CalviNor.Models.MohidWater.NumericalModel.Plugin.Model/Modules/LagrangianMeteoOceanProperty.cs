/*
 * Describes a meteo-ocean property for the Lagrangian module. It adds a list of file names, a mask
 * dimension and a field name to the BaseProperty fields, and the constructor gives all of them
 * starting values.
 */
using System.Collections;
using System.Collections.Generic;
using CalviNor.Models.Base;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    /// <summary>
    /// This class defines an property's object specified for the lagrangian module. Inherits BaseProperty form CalviNor.Models.Base namespace.
    /// </summary>
    public class LagrangianMeteoOceanProperty : BaseProperty
    {
        private IList<string> _meteoOceanFiles;
        private int _maskDim;
        private string _fieldName;

        public IList<string> MeteoOceanFiles
        {
            get { return _meteoOceanFiles; }
            set { _meteoOceanFiles = value; }
        }

        public int MaskDim
        {
            get { return _maskDim; }
            set { _maskDim = value; }
        }

        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        public LagrangianMeteoOceanProperty()
        {
            // Each instance gets its own empty list, so names can be added right away. The public
            // setter can still replace the list, even with null.
            MeteoOceanFiles = new List<string>();
            Name = "Default Property Name";
            Description = "Default Description";
            Units = "Default units";
            FieldName = "";
            MaskDim = -99;
        }
    }
}
