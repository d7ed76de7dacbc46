/*
 * Holds the settings of a Lagrangian HNS run as plain get/set properties with no logic and no
 * validation. There are eight on/off process switches, one interval for those processes, and ten
 * physical or rate values. Nothing is computed here: a caller fills the object and later reads it
 * back, and every value passes through unchanged.
 */
namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    /// <summary>
    /// Has no base class, so it carries none of the name, units or file fields that the
    /// BaseProperty classes have.
    /// </summary>
    public class LagrangianHNS
    {
        /// <summary>
        /// Backing field for DtHNSIntProcesses; it is a double, so fractional intervals are
        /// accepted.
        /// </summary>
        private double _dtHnsIntProcesses;
        private bool _hnsSpreading;
        private bool _hnsEvaporation;
        private bool _hnsEntrainment;
        private bool _hnsDissolution;
        private bool _hnsVolatilization;
        private bool _organicCompound;
        private bool _hnsSedimentation;
        private bool _hnsDegradation;
        /// <summary>
        /// The constructor never sets the ten doubles declared from here down, so they start at
        /// 0.0. A zero in any of them can mean either an assigned zero or a value that was never
        /// filled in.
        /// </summary>
        private double _density;
        private double _viscosity;
        private double _molecularWeight;
        private double _vaporPressure;
        private double _waterSolubility;
        private double _owPartitionCoef;
        private double _interfacialTension;
        private double _airDegradationRate;
        private double _waterDegradationRate;
        private double _sedimentDegradationRate;

        /// <summary>
        /// Constructor.
        /// </summary>
        public LagrangianHNS()
        {
            // The interval starts at 60. Only HNSSpreading starts enabled; the six other process
            // switches and OrganicCompound are set to false explicitly, which matches the bool
            // default, so exactly one process is on.
            DtHNSIntProcesses = 60;
            HNSSpreading = true;
            HNSEvaporation = false;
            HNSEntrainment = false;
            HNSDissolution = false;
            HNSVolatilization = false;
            OrganicCompound = false;
            HNSSedimentation = false;
            HNSDegradation = false;
        }

        /// <summary>
        /// The setter has no check, so a zero or negative interval is stored exactly as given.
        /// </summary>
        public double DtHNSIntProcesses
        {
            get { return _dtHnsIntProcesses; }
            set { _dtHnsIntProcesses = value; }
        }

        public bool HNSSpreading
        {
            get { return _hnsSpreading; }
            set { _hnsSpreading = value; }
        }

        public bool HNSEvaporation
        {
            get { return _hnsEvaporation; }
            set { _hnsEvaporation = value; }
        }

        public bool HNSEntrainment
        {
            get { return _hnsEntrainment; }
            set { _hnsEntrainment = value; }
        }

        public bool HNSDissolution
        {
            get { return _hnsDissolution; }
            set { _hnsDissolution = value; }
        }

        public bool HNSVolatilization
        {
            get { return _hnsVolatilization; }
            set { _hnsVolatilization = value; }
        }

        public bool OrganicCompound
        {
            get { return _organicCompound; }
            set { _organicCompound = value; }
        }

        public bool HNSSedimentation
        {
            get { return _hnsSedimentation; }
            set { _hnsSedimentation = value; }
        }

        public bool HNSDegradation
        {
            get { return _hnsDegradation; }
            set { _hnsDegradation = value; }
        }

        public double Density
        {
            get { return _density; }
            set { _density = value; }
        }

        public double Viscosity
        {
            get { return _viscosity; }
            set { _viscosity = value; }
        }

        public double MolecularWeight
        {
            get { return _molecularWeight; }
            set { _molecularWeight = value; }
        }

        public double VaporPressure
        {
            get { return _vaporPressure; }
            set { _vaporPressure = value; }
        }

        public double WaterSolubility
        {
            get { return _waterSolubility; }
            set { _waterSolubility = value; }
        }

        public double OWPartitionCoef
        {
            get { return _owPartitionCoef; }
            set { _owPartitionCoef = value; }
        }
        public double InterfacialTension
        {
            get { return _interfacialTension; }
            set { _interfacialTension = value; }
        }

        /// <summary>
        /// The three degradation rates are independent of HNSDegradation. Setting a rate does not
        /// turn the switch on, and turning the switch off leaves the stored rates in place.
        /// </summary>
        public double AirDegradationRate
        {
            get { return _airDegradationRate; }
            set { _airDegradationRate = value; }
        }

        public double WaterDegradationRate
        {
            get { return _waterDegradationRate; }
            set { _waterDegradationRate = value; }
        }

        public double SedimentDegradationRate
        {
            get { return _sedimentDegradationRate; }
            set { _sedimentDegradationRate = value; }
        }
    }
}
