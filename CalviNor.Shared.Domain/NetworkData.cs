/*
 * Holds one set of node and reach values, an optional time, and the network they belong to, and
 * works out the largest and smallest reach value on demand. Both lists start empty and can be
 * replaced through their setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalviNor.Shared.Domain
{
    public class NetworkData
    {
        #region Fields

        private IList<double> nodeValues;
        private IList<double> reachValues;
        private DateTime? instant;
        private Network network;

        #endregion

        #region Ctor

        /// <summary>
        /// Starting with empty lists lets callers add values at once without null checks.
        /// </summary>
        public NetworkData()
        {
            this.NodeValues = new List<double>();
            this.ReachValues = new List<double>();
        }
        #endregion

        #region Properties

        public IList<double> NodeValues
        {
            get { return nodeValues; }
            set { nodeValues = value; }
        }

        public IList<double> ReachValues
        {
            get { return reachValues; }
            set { reachValues = value; }
        }

        /// <summary>
        /// Sorts all reach values in descending order on every read and takes the first. An empty
        /// list makes First throw.
        /// </summary>
        public double Maximum { 
            get { 
                return ReachValues.OrderByDescending(d => d).First(); 
            } 
        }

        /// <summary>
        /// Sorts in ascending order instead. For reach values 3, 1, 2 this gives 1, and Maximum
        /// gives 3.
        /// </summary>
        public double Mininum { 
            get { 
                return ReachValues.OrderBy(d => d).First(); 
            } 
        }

        public DateTime? Instant
        {
            get { return instant; }
            set { instant = value; }
        }

        public Network Network
        {
            get { return network; }
            set { network = value; }
        }

        #endregion
    }
}
