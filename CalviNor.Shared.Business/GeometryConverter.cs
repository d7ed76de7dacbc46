/*
 * Offers six one-call conversions with identical bodies; only the two paths and the log text
 * differ, so the direction is set purely by which path is loaded and which is saved.
 */
using CalviNor.Shared.Domain;
using Common.Logging;
using System;

namespace CalviNor.Shared.Business
{
    /// <summary>
    /// Each method loads a file into a NamedGeometryCollection and saves it under the other name,
    /// so the file formats are picked by the collection's Load and SaveAs.
    /// </summary>
    public static class GeometryConverter
    {
        /// <summary>
        /// Returns true only once both Load and SaveAs have completed without throwing.
        /// </summary>
        public static bool ConvertPolyonToNamedGeometry(string polygonFile, string namedGeometryFile)
        {
            // Errors are logged and reported as false, so callers must check the result rather
            // than catch exceptions.
            try
            {
                // The exception filter is the general Exception type, so a missing file, a read
                // error or a write error all end in the same false result.
                var geometries = NamedGeometryCollection.Load(polygonFile);
                geometries.SaveAs(namedGeometryFile);
                return true;
            }
            catch (Exception e)
            {
                // The logger is fetched only on the failure path and is keyed to this class's
                // type, so every conversion failure here is written under one logger name.
                var Log = LogManager.GetLogger(typeof(GeometryConverter));
                Log.Error("Error Converting Polygon File", e);
                return false;
            }
        }
        /// <summary>
        /// Same steps as the polygon conversion; only the source path name and the logged message
        /// differ.
        /// </summary>
        public static bool ConvertLinesToNamedGeometry(string lineFile, string namedGeometryFile)
        {
            try
            {
                var geometries = NamedGeometryCollection.Load(lineFile);
                geometries.SaveAs(namedGeometryFile);
                return true;
            }
            catch (Exception e)
            {
                var Log = LogManager.GetLogger(typeof(GeometryConverter));
                Log.Error("Error Converting Line File", e);
                return false;
            }
        }
        public static bool ConvertPointsToNamedGeometry(string pointFile, string namedGeometryFile)
        {
            try
            {
                var geometries = NamedGeometryCollection.Load(pointFile);
                geometries.SaveAs(namedGeometryFile);
                return true;
            }
            catch (Exception e)
            {
                var Log = LogManager.GetLogger(typeof(GeometryConverter));
                Log.Error("Error Converting Named Point File", e);
                return false;
            }
        }
        /// <summary>
        /// Reverse direction of the point conversion: the named geometry file is now the source and
        /// pointFile the target.
        /// </summary>
        public static bool ConvertNamedGeometryToPoints(string namedGeometryFile, string pointFile)
        {
            try
            {
                var geometries = NamedGeometryCollection.Load(namedGeometryFile);
                geometries.SaveAs(pointFile);
                return true;
            }
            catch (Exception e)
            {
                var Log = LogManager.GetLogger(typeof(GeometryConverter));
                // This message is the same text as in the points-to-named-geometry conversion, so
                // the log line alone does not show which direction failed.
                Log.Error("Error Converting Named Point File", e);
                return false;
            }
        }
        public static bool ConvertNamedGeometryToLines(string namedGeometryFile, string lineFile)
        {
            try
            {
                // Nothing here inspects the loaded geometries, so whatever the file holds is
                // passed to SaveAs unchanged.
                var geometries = NamedGeometryCollection.Load(namedGeometryFile);
                geometries.SaveAs(lineFile);
                return true;
            }
            catch (Exception e)
            {
                var Log = LogManager.GetLogger(typeof(GeometryConverter));
                Log.Error("Error Converting Named Line File", e);
                return false;
            }
        }
        /// <summary>
        /// The target parameter is named lineFile and the log text mentions lines, but this method
        /// is the polygon output.
        /// </summary>
        public static bool ConvertNamedGeometryToPolygons(string namedGeometryFile, string lineFile)
        {
            try
            {
                var geometries = NamedGeometryCollection.Load(namedGeometryFile);
                geometries.SaveAs(lineFile);
                return true;
            }
            catch (Exception e)
            {
                var Log = LogManager.GetLogger(typeof(GeometryConverter));
                // This message matches the one in the named-geometry-to-lines conversion, so the
                // logged exception is needed to tell the two apart.
                Log.Error("Error Converting Named Line File", e);
                return false;
            }
        }
    }
}
