/*
 * Shared contracts for GIS data items: an enumeration of item kinds, plus interfaces for items
 * saved to a named file, items that can be reprojected for rendering, and monitoring stations
 * located by latitude and longitude.
 */
using System;
using NHibernate.Mapping.Attributes;
using CalviNor.Utils;
using DotSpatial.Projections;

namespace CalviNor.Shared.Domain
{
    public enum GisDataItemTypes
    {
        Grid,
        GridData,
        DrainageNetwork,
        MeasuredCrossSection,
        XYZPoints,
        [Obsolete]
        ASCIIPolygons,
        HDFGridData,
        ShapeFile,
        NamedGeometryLayer,
        Raster,
        /// <summary>
        /// Has the same numeric value as NamedGeometryLayer, so the two names compare equal and one
        /// switch cannot list both as separate cases.
        /// </summary>
        XMLGeometry = NamedGeometryLayer
    }

    public interface IGisDataItem
    {
        string FileName { get; set; }
        GisDataItemTypes GisDataItemType { get; }
        void Save();
    }

    public interface IReprojectable
    {
        string ProjProjectionString { get; set; }
        DotSpatial.Projections.ICoordinateTransformation RenderTransformation { set; }
    }

    public interface IMonitoringStation
    {
        long ID { get; set; }
        double Latitude { get; set; }
        double Longitude { get; set; }
        string Name { get; set; }
        MonitoringStation.MonitoringStationTypes StationType { get; set; }
    }
}
