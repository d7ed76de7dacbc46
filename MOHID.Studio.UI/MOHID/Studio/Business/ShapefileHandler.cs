using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CalviNor.Shared.Domain;
using MOHID.Studio.Domain;

namespace MOHID.Studio.Business
{
    /// <summary>
    /// Turns the features of a shapefile into grid data values.
    /// </summary>
    public static class ShapefileHandler
    {
        /// <summary>
        /// A grid data on the grid of gridDataFile whose defined cells take the value mapped to the column value of
        /// the feature holding the cell centre (the column at columnIndex), or defaultValue where no feature or
        /// mapping is found.
        /// </summary>
        public static GridData ShapeFileToGridData(string gridDataFile, string shapeFile, int columnIndex, IList<ShapeFileMapping> mappings, double defaultValue, BackgroundWorker worker)
        {
            var gridData = new GridData(gridDataFile);
            string column = CalviNor.GIS.LayerManager.ShapefileHandler.GetShapefileFeatureColumns(shapeFile)[columnIndex].Name;
            var features = CalviNor.GIS.LayerManager.ShapefileHandler.ExtractNamedGeometryListFromShapeFileColumn(shapeFile, column).ToList();
            for (int i = 0; i < gridData.Grid.IUB; i++)
            {
                for (int j = 0; j < gridData.Grid.JUB; j++)
                {
                    if (!gridData.Mapping[i, j]) continue;
                    var center = gridData.Grid.CenterPoint(i, j);
                    var feature = features.FirstOrDefault(f => f.Geometry.Contains(center));
                    var mapping = feature == null ? null : mappings.FirstOrDefault(m => m.ShapeFileFeature == feature.Name);
                    gridData.Values[i, j] = mapping == null ? defaultValue : mapping.Value;
                }
                worker.ReportProgress(100 * (i + 1) / gridData.Grid.IUB);
            }
            return gridData;
        }
    }
}
