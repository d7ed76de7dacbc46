using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.LogicalTests.Domain;
using CalviNor.RiskManagement.DAL;
using Common.Logging;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.RiskManagement.Business
{
	/// <summary>
	/// Risk provider that walks level tests from the highest key downward and returns the first
	/// level whose test result is decided true.
	/// </summary>
	public sealed class TimeSeriesRiskManager : IRiskProvider
	{
      private PerformLogicalTestDelegate _performLogicalTests;
      public PerformLogicalTestDelegate PerformLogicalTests { get { return _performLogicalTests; } set { _performLogicalTests = value; } }

		public int GetRiskLevelAtArea(long areaAtRiskID , DateTime instant , IDictionary <int, ILogicalTest> logicalTests)
		{
			ILog log = LogManager.GetLogger (typeof(TimeSeriesRiskManager));

			using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope (false)) {

				IRiskManagementDAL riskManagementDAL = new RiskManagementDAL (scope);

				/* Gets the area at risk */
				var areaAtRisk = riskManagementDAL.AreaAtRisk.GetByID (areaAtRiskID);

				   // Keys are visited downward from the largest and level 1 is never tested. A
				   // key missing below the maximum is skipped. An empty dictionary gives level 1.
				   for (int i = logicalTests.Keys.DefaultIfEmpty(1).Max(); i > 1; i--)
				   {
					   if (!logicalTests.ContainsKey(i))
						   continue;
					   var logicalTest = logicalTests[i];
	               
					   // A null entry for a level ends the walk with -1 rather than skipping to
					   // the next lower level.
					   if (logicalTest != null)
						   {
						   // The delegate must be assigned and must set CurrentResult on the test,
						   // because the result is read from the test itself afterwards.
						   PerformLogicalTests(logicalTest, areaAtRisk.Geometry, instant);
						   LogicalTest.Results result = logicalTest.CurrentResult;

							   if (result == LogicalTest.Results.True)
								   return i;

							   // A False at a level moves on to the next lower level, as does a
							   // result that is neither True nor False.
							   if (result == LogicalTest.Results.False)
								   continue;
						   }
					   else
						   return -1;
				   }
               
				   // Reached only when every level above 1 ended False or undecided or had no
				   // test, so level 1 is the default.
				   return 1;
			   }
		}
	}
}
