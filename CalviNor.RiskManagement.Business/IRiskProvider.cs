/*
 * Contract for components that turn an area at risk, an instant and a set of keyed logical tests
 * into one integer risk level.
 */
using CalviNor.LogicalTests.Domain;
using System;
using System.Collections.Generic;
using GeoAPI.Geometries;

namespace CalviNor.RiskManagement.Business
{
    public interface IRiskProvider
    {
		int GetRiskLevelAtArea(long areaAtRskID, DateTime instant, IDictionary<int, ILogicalTest> logicalTestsToPerform);

        PerformLogicalTestDelegate PerformLogicalTests { get; set; }

    }
}
