
/*
 * Describes one wave property as a BaseProperty. Its constructor sets the name, units,
 * description, CONSTANT initialization, no file in time, an empty file name and data column -1.
 */
namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public class WavesProperty : BaseProperty
    {
        #region Construcor
        public WavesProperty()
        {
            Name = "Default property name";
            Units = "Default units";
            Description = "Default property description";
            InitializationMethod = "CONSTANT";
            FileInTime = "NONE";
            FileName = "";
            DataColumn = -1;
        }
        #endregion Construcor
    }
}
