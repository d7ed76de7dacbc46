/*
 * Singleton that works out an area's current risk level by asking each registered risk provider
 * and keeping the highest level reported. On first access, Instance creates the object and
 * registers a time-series provider wired to LogicalTestHandler.PerformLogicalTest.
 * DetermineRiskLevel reloads the area in its own session scope. It gathers the logical test
 * configured for each level above zero and passes them to every provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.RiskManagement.Domain;
using CalviNor.LogicalTests.Domain;
using CalviNor.LogicalTests.Business;

using PT.FrameworkIntegration.DAL;
using Common.Logging;
using CalviNor.RiskManagement.DAL;

namespace CalviNor.RiskManagement.Business
{
    public sealed class RiskManagementManager
    {
        private static RiskManagementManager _instance = null;
        
        public IList<IRiskProvider> RiskProviders { get; set; }

        private RiskManagementManager()
        {
            // Instance is the only shown caller of this private constructor.
            if (_instance != null)
            {
                throw new Exception("This is a Singleton, use GetInstance instead...");
            }

            this.RiskProviders = new List<IRiskProvider>();
            _instance = this;
        }

        public RiskLevel DetermineRiskLevel(AreaAtRisk areaAtRisk, DateTime date)
        {
            ILog logger = LogManager.GetLogger(typeof(RiskManagementManager));
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.DisableAutoFlush();
                IRiskManagementDAL dao = new RiskManagementDAL(scope);

                // Reloaded by ID in this scope, so the caller's object only needs a valid ID.
                areaAtRisk = dao.AreaAtRisk.GetByID(areaAtRisk.ID);

                //set the root default level - the first level defined by constructor
                RiskLevel resultLevel = areaAtRisk.RiskType.RiskLevels[0];

                //What are the logical tests to be performed?
                IDictionary<int, ILogicalTest> logicalTestsToAnalyse = new Dictionary<int, ILogicalTest>();
                IList<RiskLevelAtAreaAtRisk> tests = dao.RiskLevelAtAreaAtRisk.GetAllRiskByArea(areaAtRisk);
                logger.DebugFormat("Found {0} RiskLevels Tests for area {1}.", tests.Count, areaAtRisk.AreaID);
                foreach (RiskLevel rl in areaAtRisk.RiskType.RiskLevels)
                {
                    if (rl.Level > 0)
                    {
                        // SingleOrDefault throws if the area has two tests for one level, and Add
                        // throws if two levels share a number; levels without a test are left out
                        // of the dictionary.
                        RiskLevelAtAreaAtRisk riskLevelAtArea = tests.SingleOrDefault(x => x.RiskLevel.Level == rl.Level);
                        if (riskLevelAtArea != null)
                        {
                            logicalTestsToAnalyse.Add(rl.Level, riskLevelAtArea.LogicalTest);                            
                        }
                    }
                }
                

                //now ask all the risk providers who claim to handle this risk type
                logger.DebugFormat("Using {0} RiskProviders.",RiskProviders.Count);
                foreach (IRiskProvider rp in RiskProviders)
                {
                    int rlLevel = rp.GetRiskLevelAtArea(areaAtRisk.ID, date, logicalTestsToAnalyse);
                    logger.DebugFormat("RiskLevel Calculated is {0} for RiskArea {1}.", rlLevel, areaAtRisk.AreaID);
                    // Only a strictly higher level replaces the result, so providers returning 2
                    // and 4 give level 4, while a value at or below the current level changes
                    // nothing.
                    if (rlLevel > resultLevel.Level)
                        resultLevel = areaAtRisk.RiskType.RiskLevels.SingleOrDefault<RiskLevel>(x => x.Level == rlLevel);
                }              

                // Detaches the entities loaded here before the scope is disposed.
                scope.Clear();
                return resultLevel;
            }
        }            

        public static RiskManagementManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RiskManagementManager();
                    //init TSM
                    IRiskProvider timeSeriesRP = new TimeSeriesRiskManager();
                    timeSeriesRP.PerformLogicalTests = LogicalTestHandler.PerformLogicalTest;
                    // The constructor already stored the new object in _instance, so this nested
                    // access returns it instead of creating another.
                    RiskManagementManager.Instance.RiskProviders.Add(timeSeriesRP);

                    return _instance;
                }
                else
                {
                    return _instance;
                }
            }
        }
    }
}
