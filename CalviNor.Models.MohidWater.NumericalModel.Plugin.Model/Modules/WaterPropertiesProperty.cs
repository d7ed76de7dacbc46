
/*
 * Describes one water property as a BaseProperty extended with process switches and a minimum
 * value. Its constructor fills every field with defaults, so a new instance is usable before any
 * configuration.
 */
namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public class WaterPropertiesProperty : BaseProperty
    {
        #region Properties

        public bool AdvectionDiffusion { get; set; }
        public bool Discharges { get; set; }
        public bool Particulate { get; set; }
        public bool BottomFluxes { get; set; }
        public bool SurfaceFluxes { get; set; }
        public bool VerticalMovement { get; set; }
        public double MinValue { get; set; }
        public bool WaterQuality { get; set; }
        public bool CEQualW2 { get; set; }
        public bool Life { get; set; }

        #endregion Properties

        #region Construcor

        /// <summary>
        /// AdvectionDiffusion is the only process switch that starts true, and MinValue starts at
        /// -99. VerticalMovement and Life are not set here, so they keep false.
        /// </summary>
        public WaterPropertiesProperty()
        {
            Name = "Default property name";
            Units = "Default units";
            Description = "Default property description";
            InitializationMethod = "CONSTANT";
            FileInTime = "NONE";
            FileName = "";
            DataColumn = -1;
            BoxesValues = null;
            DefaultValue = 0;
            MinValue = -99;
            RemainConstant = false;
            BottomFluxes = false;
            SurfaceFluxes = false;
            TimeSerie = false;
            OutputHdf = false;
            AdvectionDiffusion = true;
            Discharges = false;
            Particulate = false;
            WaterQuality = false;
            CEQualW2 = false;
        }

        #endregion Construcor
    }
}
