/*
 * Holds a named curve as two lists of doubles, X values and Y values, each read and replaced whole
 * through plain get/set properties.
 */
using System.Collections;
using System.Collections.Generic;

namespace CalviNor.HydraulicStructures.Domain
{
    public class DataCurve
    {
        #region Properties
        public virtual string CurveName
        {
            get { return curveName; }
            set { curveName = value; }
        }

        public IList<double> XData
        {
            get { return xData; }
            set { xData = value; }
        }

        public IList<double> YData
        {
            get { return yData; }
            set { yData = value; }
        }
        #endregion

        #region Variables
        private string curveName;
        private IList<double> xData;
        private IList<double> yData;
        #endregion

        /// <summary>
        /// Leaves the name and both lists null; nothing here keeps XData and YData the same length.
        /// </summary>
        public DataCurve()
        {
        }
    }
}
