/*
 * Hook that runs one logical test; being void, it reports its result through the test object.
 */
using CalviNor.LogicalTests.Domain;
using System;
using GeoAPI.Geometries;

namespace CalviNor.RiskManagement.Business
{
    public delegate void PerformLogicalTestDelegate (ILogicalTest logicalTest, object parameter1, DateTime instant);
}
