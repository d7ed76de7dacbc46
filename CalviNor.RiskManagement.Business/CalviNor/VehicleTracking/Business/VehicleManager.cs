/*
 * Supplies risk levels for vehicle tracking through the IRiskProvider contract and runs logical
 * tests against an area geometry. Each method opens its own session scope and disposes it before
 * returning. PerformLogicalTest chooses its work by the runtime type of the test object and
 * reports the outcome as the integer value of a LogicalTest.Results member.
 */
using System;
using System.Collections.Generic;
using CalviNor.Comunication.DAL;
using CalviNor.Comunication.Domain;
using CalviNor.GeographicFeatures.DAL;
using CalviNor.LogicalTests.DAL;
using CalviNor.LogicalTests.Domain;
using CalviNor.RiskManagement.Business;
using CalviNor.RiskManagement.DAL;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.VehicleTracking.Business
{
	using GeoAPI.Geometries;
	using CalviNor.GeographicFeatures.Domain;

	public sealed partial class VehicleManager : IRiskProvider
	{
		private PerformLogicalTestDelegate _performLogicalTests;
		public PerformLogicalTestDelegate PerformLogicalTests { get { return _performLogicalTests; } set { _performLogicalTests = value; } }

		public int GetRiskLevelAtArea(long areaAtRiskID , DateTime instant , IDictionary <int, CalviNor.LogicalTests.Domain.ILogicalTest> logicalTests)
		{
			using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope (false)) {
				
				IGeographicFeaturesDAL geographicFeaturesDAL = new GeographicFeaturesDAL (scope);

				/* Gets the area */
				var area = geographicFeaturesDAL.GeoReferenceBase.GetByID (areaAtRiskID);

				for (int i = logicalTests.Count ; i > 1 ; i--)
				{
					throw new NotImplementedException ("Commentei as linhas em baixo");
				}

				// With a dictionary of zero or one entries the loop body never runs, so the area
				// gets level 1.
				return 1;
			}
		}

        public static int PerformLogicalTest(object LT, object Area , DateTime Instant)
        {
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
				
			    // Any other test type, null included, falls through to False; a non-null Area that
			    // is not an IGeometry makes the cast throw InvalidCastException.
			    if (LT is LogicalItemsInAreaTest)
					return (int)PerformLogicalVehicleInAreaTest (scope, (LogicalItemsInAreaTest)LT, (IGeometry)Area , Instant);
			

				return (int) LogicalTest.Results.False;
            }
        }

	}
}
