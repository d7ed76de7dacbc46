/*
 * Stores the oil-weathering settings of one Lagrangian origin as plain settable values, with no
 * logic beyond the constructor's defaults. LagrangianOrigin holds an instance in its LagrangianOil
 * property, but its constructor leaves that property null, so callers create and attach one
 * themselves.
 */
namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
public class LagrangianOil
    {
        public double DtOilIntProcesses { get; set; }
        public double DtOutputTime { get; set; }

        public bool OilSpreading { get; set; }
        public string SpreadingMethod { get; set; }
        public bool OilEvaporation { get; set; }
        public string EvaporationMethod { get; set; }
        public bool OilDispersion { get; set; }
        public string DispersionMethod { get; set; }
        public double DropletsD50 { get; set; }
        public int MethodBwDropletsDiameter { get; set; }
        public int MethodFloatVel { get; set; }
        public bool OilEmulsification { get; set; }
        public string EmulsificationMethod { get; set; }
        public string OilType { get; set; }
        public bool OilSedimentation { get; set; }
        public bool OilDissolution { get; set; }
        public double API { get; set; }
        public double PourPoint { get; set; }
        public double MaxWaterContent { get; set; }
        public double WaxContent { get; set; }
        public double EmulsParameter { get; set; }
        public double ResinContent { get; set; }
        public double SaturateContent { get; set; }
        public double AsphalteneContent { get; set; }
        public double ViscRef { get; set; }
        public double TempViscRef { get; set; }
        public double ViscCinRef { get; set; }
        public double OWInterfacialTension { get; set; }
        public string OilTimeSerie { get; set; }

        /// <summary>
        /// Fills defaults for most settings. OilDissolution, WaxContent, EmulsParameter,
        /// ResinContent, SaturateContent, AsphalteneContent and ViscCinRef are not assigned here,
        /// so they start at false or 0.
        /// </summary>
        public LagrangianOil()
        {
            DtOilIntProcesses = 60;
            DtOutputTime = 60;
            OilSpreading = true;
            SpreadingMethod = "Fay";
            // Evaporation and emulsification start switched off, yet their method names are still
            // set, so turning a flag on later already has a method name in place.
            OilEvaporation = false;
            EvaporationMethod = "EvaporativeExposure";
            OilDispersion = true;
            DispersionMethod = "Mackay";
            DropletsD50 = 0.000005;
            // LagrangianOrigin has its own MethodBwDropletsDiameter, which also defaults to 1. The
            // two are set separately, and nothing shown keeps them in step.
            MethodBwDropletsDiameter = 1;
            MethodFloatVel = 3;
            OilEmulsification = false;
            EmulsificationMethod = "Mackay";
            OilType = "Crude";
            OilSedimentation = false;
            API = 30;
            PourPoint = 5;
            MaxWaterContent = 70;
            ViscRef = 12;
            TempViscRef = 30;
            OWInterfacialTension = 2;
            OilTimeSerie = "Default TS";
        }

    }
}
