/*
 * Holds the model run settings (start and end instants, three time steps and the optimization
 * switch) and moves them to and from a keyword data file through EnterData. WriteToFile sets one
 * keyword per property and then saves. The static ReadFromFile builds a new instance from the same
 * keywords, so the keyword names in the two methods must stay the same.
 */
using System;
using System.ComponentModel;
using System.IO;
using CalviNor.Generic;
using CalviNor.Utils;

namespace CalviNor.HydraulicStructures.Business
{
    [TypeConverter(typeof(ListExpandableConverter))]
    public class ModuleParametersHelper
    {
        #region Public Properties

        #region Model Run Information

        /// <summary>
        /// The leading tabs set the order of the grid rows: under alphabetical sorting more tabs
        /// sort earlier, so Start Instant comes first and the untabbed Activate Optimization comes
        /// last.
        /// </summary>
        [DisplayName("\t\t\t\t\t\t\t\tStart Instant")]
        [Description("The model start instant")]
        public DateTime StartInstant { get; set; }

        [DisplayName("\t\t\t\t\t\tEnd Instant")]
        [Description("The model end instant")]
        public DateTime EndInstant { get; set; }

        [DisplayName("\t\t\t\t\tModel TimeStep")]
        [Description("The model running time step")]
        public double TimeStep { get; set; }

        [DisplayName("\t\tModel Output Values TimeStep")]
        [Description("The model outpt time step for the time series values")]
        public double ModuleOutputTimeStep { get; set; }

        [DisplayName("\tModel Output Map (HDF) TimeStep")]
        [Description("The model outpt time step for the Map(HDF)")]
        public double ModuleOutputTimeStepHDF { get; set; }

        [DisplayName(@"Activate Optimization")]
        [Description("If the optimization model is to be activated.")]
        public bool UseOptimization { get; set; }
        #endregion

        #endregion

        #region Public Methods

        public void WriteToFile(string filePath)
        {
            using (var file = new EnterData(filePath, FileAccess.ReadWrite, true))
            {
                file.SetData("START", StartInstant);
                file.SetData("END", EndInstant);

                file.SetData("DT", TimeStep);
                file.SetData("DT_OUTPUT_TIME", ModuleOutputTimeStep);
                file.SetData("OUTPUT_TIME", ModuleOutputTimeStepHDF);

                file.SetData("OPTIMIZATION", UseOptimization);

                file.Save();
            }
        }

        public static ModuleParametersHelper ReadFromFile(string filePath)
        {
            var helper = new ModuleParametersHelper();

            using (var file = new EnterData(filePath, FileAccess.Read, true))
            {
                var startInstant = default(DateTime);
                file.GetData("START", ref startInstant);
                helper.StartInstant = startInstant;

                var endInstant = default(DateTime);
                file.GetData("END", ref endInstant);
                helper.EndInstant = endInstant;

                // Each local is given a value before its GetData call and is assigned whether or
                // not the keyword was found. If GetData leaves the value untouched on a miss, a
                // missing DT gives a TimeStep of -99.0 and a missing date gives DateTime.MinValue.
                var timeStep = -99.0;
                file.GetData("DT", ref timeStep);
                helper.TimeStep = timeStep;

                var outputTimeStep = 0.0;
                file.GetData("DT_OUTPUT_TIME", ref outputTimeStep);
                helper.ModuleOutputTimeStep = outputTimeStep;
                // The same local is reused here: if OUTPUT_TIME does not set it,
                // ModuleOutputTimeStepHDF takes the DT_OUTPUT_TIME value, so 3600 read for
                // DT_OUTPUT_TIME and no OUTPUT_TIME gives 3600 for both.
                file.GetData("OUTPUT_TIME", ref outputTimeStep);
                helper.ModuleOutputTimeStepHDF = outputTimeStep;

                var useOptimization = false;
                file.GetData("OPTIMIZATION", ref useOptimization);
                helper.UseOptimization = useOptimization;
            }

            return helper;
        }
        #endregion
    }
}
