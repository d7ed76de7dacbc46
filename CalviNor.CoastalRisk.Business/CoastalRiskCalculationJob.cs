/*
 * Runs one scheduled coastal-risk pass as a Quartz job. When the configuration enables the
 * Lagrangian path, it points the working model directory at a new temp folder, saves the
 * configuration and runs the model. It then computes vessel risk and geo-location risk for the
 * same timestamp, each in its own try, so a failure in one does not skip the other. Last, it
 * deletes the temp folder. A static flag makes a trigger that fires while a run is active return
 * without doing anything.
 */
using System;
using Quartz;
using PT.FrameworkIntegration.DAL;
using Common.Logging;
using System.Threading;
using System.Configuration;
using CalviNor.CoastalRisk.Business;
using Framework.DAL;
using CalviNor.CoastalRisk.DAL;
using CalviNor.CoastalRisk.Domain;
using CalviNor.Utils;

namespace CalviNor.CoastalRisk.Business {
	public class CoastalRiskCalculationJob : IJob {
		/// <summary>
		/// Static, so it is shared by every instance of the job in the process.
		/// </summary>
		static bool jobInExecution = false;

		public void Execute(IJobExecutionContext context) {
			if (!jobInExecution) {
				jobInExecution = true;
				try {

				ILog logger = LogManager.GetLogger(typeof(CoastalRiskCalculationJob));

				// One timestamp is captured here and passed to every step, so the model and both
				// risk passes work against the same moment.
				DateTime now = DateTime.Now;
				logger.Info("Coastal Risk Calculation Service Job - Start: " + now.ToString("yyyy-MM-dd HH:mm:ss"));

				if (Configuration.CurrentConfiguration.DetermineRiskUsingLagrangian) {
					// Update WorkingModelRootDirectory
					Configuration.CurrentConfiguration.WorkingModelRootDirectory = FileHandler.GetTempDirectory();
					logger.Debug("Coastal Risk Calculation Service Job - Created folder: " + Configuration.CurrentConfiguration.WorkingModelRootDirectory);

					Configuration.CurrentConfiguration.Save();

					// Now execute in Lagrangian
					logger.Debug("Coastal Risk Calculation Service Job - Run Lagrangian");
					string error;

					// No progress handler is attached, and the default token is never cancelled.
					// An exception here is not caught locally, so it skips both risk steps and the
					// folder cleanup; only the finally block still runs.
					CoastalRiskHandler.RunLagrangianModel(now, Configuration.CurrentConfiguration, new System.Progress<Tuple<int, string>>(), new CancellationToken(), out error);
				}

				// Now do normal things
				try {
					logger.Debug("Coastal Risk Calculation Service Job - Determine Vessel Risk");

					// Wrapped separately so that an error here is logged and the geo-location pass
					// below still runs.
					CoastalRiskHandler.DetermineVesselRiskService(now);
				}
				catch (Exception ex) {
					logger.Error("Coastal Risk Calculation Service Job - Error #1!\n", ex);
				}

				try {
					logger.Debug("Coastal Risk Calculation Service Job - Determine Geo Location Risk");

					CoastalRiskHandler.DetermineRiskForGeoLocationWithService(now, false);
				}
				catch (Exception ex) {
					logger.Error("Coastal Risk Calculation Service Job - Error #2!\n", ex);
				}

				if (Configuration.CurrentConfiguration.DetermineRiskUsingLagrangian) {
					// Lastly clean directory
					logger.Debug("Coastal Risk Calculation Service Job - Deleting folder: " + Configuration.CurrentConfiguration.WorkingModelRootDirectory);
					// Removes the temp folder assigned before the model run, once both risk passes
					// have finished or failed.
					FileHandler.DeleteDirectory(Configuration.CurrentConfiguration.WorkingModelRootDirectory);
				}

				logger.Info("Coastal Risk Calculation Service Job - Finish");

				}
				finally {
					// Reset even if an exception escapes the earlier steps, so later runs are not
					// blocked.
					jobInExecution = false;
				}
			}
		}
	}
}
