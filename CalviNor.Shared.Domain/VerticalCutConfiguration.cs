namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// Settings of a vertical cut through 3D results: the cell range cut (1-based I, J, K), its
    /// direction, the depth range and how depths are drawn.
    /// </summary>
    public class VerticalCutConfiguration
    {
        /// <summary>
        /// A cut along a grid axis: along X (J varies, I fixed) or along Y; the axis cut tool names them
        /// HorizontalCut and VerticalCut.
        /// </summary>
        public enum VerticalCutDirections
        {
            AxisX,
            AxisY,
            VerticalCut = AxisY,
            HorizontalCut = AxisX
        }

        public int StartI { get; set; }
        public int StartJ { get; set; }
        public int StartK { get; set; }
        public int EndI { get; set; }
        public int EndJ { get; set; }
        public int EndK { get; set; }
        public VerticalCutDirections CutDirection { get; set; }
        public bool Geographic { get; set; }
        public double MinZ { get; set; }
        public double MaxZ { get; set; }
        public int nLayers { get; set; }
        public int DensifyFactor { get; set; }

        /// <summary>
        /// Depths are drawn upside down (as elevations) when set.
        /// </summary>
        public bool Inverted { get; set; }

        public double VerticalDistortion { get; set; }

        /// <summary>
        /// -1 when Inverted, else 1.
        /// </summary>
        public double InversionFactor
        {
            get { return Inverted ? -1 : 1; }
        }

        public VerticalCutConfiguration()
        {
            VerticalDistortion = 1;
            nLayers = 1;
            DensifyFactor = 1;
        }
    }
}
