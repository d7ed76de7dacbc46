using CalviNor.Models.Base;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    /// <summary>
    /// This class defines an property's object specified for the freevertical movement module. Inherits BaseProperty form CalviNor.Models.Base namespace.
    /// </summary>
    public class FreeVerticalMovementProperty : BaseProperty
    {
        /// <summary>
        /// Buffer for SaltInt.
        /// </summary>
        private bool _saltInt;
        /// <summary>
        /// Buffer for SaltIntValue.
        /// </summary>
        private double _saltIntValue;
        /// <summary>
        /// Buffer for WSType.
        /// </summary>
        private int _wsType;
        /// <summary>
        /// Buffer for WSValue.
        /// </summary>
        private double _wsValue;
        /// <summary>
        /// Buffer for FreeVertImpExpAdv.
        /// </summary>
        private bool _freeVertImpExpAdv;
        /// <summary>
        /// Buffer for KL.
        /// </summary>
        private double _kl;
        /// <summary>
        /// Buffer for KL1.
        /// </summary>
        private double _kl1;
        /// <summary>
        /// Buffer for ML.
        /// </summary>
        private double _ml;
        /// <summary>
        /// Buffer for M.
        /// </summary>
        private double _m;

        /// <summary>
        /// Constructor.
        /// </summary>
        public FreeVerticalMovementProperty()
        {
            Name = "Default property name";
            Units = "Default units";
            Description = "Default property description";

            // SaltInt starts on while SaltIntValue is -1, so a caller that turns the flag on must
            // also supply a real value.
            SaltInt = true;
            SaltIntValue = -1;
            // WSType 1 pairs with WSValue 0.00001 as the starting settling setting.
            WSType = 1;
            WSValue = 0.00001;
            // Starts off, so this choice is only made when a caller turns it on.
            FreeVertImpExpAdv = false;
            // KL, KL1, ML and M all start at -1, meaning not set; any code that reads them should
            // treat -1 as unset, not as a number to use.
            KL = -1;
            KL1 = -1;
            ML = -1;
            M = -1;
        }

        public bool SaltInt
        {
            get { return _saltInt; }
            set { _saltInt = value; }
        }

        public double SaltIntValue
        {
            get { return _saltIntValue; }
            set { _saltIntValue = value; }
        }

        public int WSType
        {
            get { return _wsType; }
            set { _wsType = value; }
        }

        public double WSValue
        {
            get { return _wsValue; }
            set { _wsValue = value; }
        }

        public bool FreeVertImpExpAdv
        {
            get { return _freeVertImpExpAdv; }
            set { _freeVertImpExpAdv = value; }
        }

        public double KL
        {
            get { return _kl; }
            set { _kl = value; }
        }

        public double KL1
        {
            get { return _kl1; }
            set { _kl1 = value; }
        }

        public double ML
        {
            get { return _ml; }
            set { _ml = value; }
        }

        public double M
        {
            get { return _m; }
            set { _m = value; }
        }

    }
}
