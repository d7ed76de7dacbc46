namespace GURU2.Data.DataSources
{
    /// <summary>
    /// Holds field-radar block fields only; nothing here reads or writes them.
    /// </summary>
    public class FieldRadar
    {
        public uint BlockOffset;
        public string ID; // 'F', 'R', 'A', 'D'
        public int Length; //number of subsequent bytes in this structure
        public int DataSystemID; //data acquisition system software used
        public float LossOut; //dB
        public float LossIn; //dB
        public float LossRJoint; //dB
        public float AntennaVerticalDimension;
        public float AntennaHorizontalDimension;
        public float AntennaNoiseTemperature;
        public float ReceiverNoiseFigure;
        public float XBandGain; //dB
        public float ConversionGain; //dB
        public float ProcessorConst;
        /// <summary>
        /// The five-element arrays each hold one value per slot, so code filling them must not pass
        /// more than five values.
        /// </summary>
        public float[] TransmitPower = new float[5]; //dBm (peak)
        public float[] ReceiverGain = new float[5]; //dB
        public float[] IFGain = new float[5]; //dB
        public float[] ScaleFactor = new float[5]; //dBz
        public int DelayTubeAntenna; //nsec
        public int DelayAtoD; //nsec - diff A to D conv rate
        public int DelayTimingModuleTestPulse; //nsec
        public int DelayModulatorOn; //nsec
        public int DelayModulatorOff; //nsec
        public float PeakPowerOffset; //dBm
        public float TestPulseOffset; //dBm
        public float EPlaneAngle; //deg - use for polar diag
        public float HPlaneAngle; //deg - use for polar diag
        public float EncoderAntennaUp;  // deg
        public float PitchAntennaUp;  // deg
        public short IndependentTimeFrequencyFlag; // 0=not ind, 1=independently
        public short IndependentFrequencyGate;
        public short TimeSeriesGate;  // number of gates recorded in i,q or t time series
        public short NumBaseParams; //number of base parameters, normally 5

        /// <summary>
        /// Fixed at 52 bytes and not derived from the fields below, so it must be changed by hand
        /// if the layout changes.
        /// </summary>
        public uint IntendedLength = 52; 
        public string FileName;
    } 
}
