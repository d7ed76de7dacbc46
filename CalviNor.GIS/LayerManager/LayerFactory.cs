using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CalviNor.Shared.Business;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.Shared.Domain;
using SharpMap.Data.Providers;
using SharpMap.Layers;

namespace CalviNor.GIS.LayerManager
{
    /// <summary>
    /// The kinds of Bing Maps background.
    /// </summary>
    public enum BingMapType { Roads, Aerial, Hybrid }

    /// <summary>
    /// Builds the layers of each kind from their files; each layer is named after its file.
    /// </summary>
    public static class LayerFactory
    {
        public static PresistableLayer GridLayer(string fileName, LayerStyle layerStyle)
        {
            var grid = new Grid(fileName);
            return new PresistableLayer(PresistableLayer.LayerTypes.Grid, new FastGridLayer(Path.GetFileNameWithoutExtension(fileName), grid), layerStyle) { FileName = fileName };
        }

        /// <summary>
        /// A grid data layer, coloured by a gradient over the range of its mapped values.
        /// </summary>
        public static PresistableLayer GridDataLayer(string fileName)
        {
            var gridData = new GridData(fileName);
            var style = (GradientLayerStyle)StyleFactory.GetDefaultGradientStyle();
            var values = gridData.MappedGridDataPoints.Select(p => p.Value).ToList();
            if (values.Count > 0)
            {
                style.MinValue = values.Min();
                style.MaxValue = values.Max();
            }
            return new PresistableLayer(PresistableLayer.LayerTypes.GridData, new FastGridDataLayer(Path.GetFileNameWithoutExtension(fileName), gridData), style) { FileName = fileName };
        }

        public static PresistableLayer GeometryLayer(string fileName, LayerStyle layerStyle)
        {
            var provider = new NamedGeometryProvider(fileName);
            return new PresistableLayer(PresistableLayer.LayerTypes.Geometry, new VectorLayer(Path.GetFileNameWithoutExtension(fileName), provider), layerStyle)
            {
                FileName = fileName,
                ProjectionInfoString = provider.NamedGeometryCollection.Proj4String
            };
        }

        /// <summary>
        /// The points of an XYZ file, coloured by a gradient over their Z range, in the file's projection or else the one given.
        /// </summary>
        public static PresistableLayer XYZLayer(string fileName, string proj4String)
        {
            var points = XYZPoints.CreateFromFile(fileName);
            var layer = new FastPointLayer(Path.GetFileNameWithoutExtension(fileName), points.Geometries.Cast<GeoAPI.Geometries.IPoint>().ToArray(),
                string.IsNullOrEmpty(points.ProjProjectionString) ? proj4String : points.ProjProjectionString);
            var style = (GradientLayerStyle)StyleFactory.GetDefaultGradientStyle();
            if (points.Count > 0)
            {
                style.MinValue = points.Geometries.Min(p => ((GeoAPI.Geometries.IPoint)p).Z);
                style.MaxValue = points.Geometries.Max(p => ((GeoAPI.Geometries.IPoint)p).Z);
            }
            return new PresistableLayer(PresistableLayer.LayerTypes.XYZPoints, layer, style) { FileName = fileName };
        }

        /// <summary>
        /// A raster file that GDAL reads (GeoTIFF, ASCII grid...), as a group holding its raster layer, in the
        /// raster's projection.
        /// </summary>
        public static PresistableLayer RasterLayer(string fileName)
        {
            var raster = new GdalRasterLayerCachingProxy(Path.GetFileNameWithoutExtension(fileName), fileName);
            var group = new LayerGroup(raster.LayerName) { Proj4Projection = raster.Proj4Projection };
            group.Layers.Add(raster);
            return new PresistableLayer(PresistableLayer.LayerTypes.Raster, group) { FileName = fileName };
        }

        public static PresistableLayer DrainageNetworkLayer(string fileName, LayerStyle layerStyle)
        {
            var network = new Network(fileName);
            return new PresistableLayer(PresistableLayer.LayerTypes.DrainageNetwork, new FastNetworkLayer(Path.GetFileNameWithoutExtension(fileName), network), layerStyle) { FileName = fileName };
        }

        /// <summary>
        /// A layer of the objects the actions give, drawn with the symbol when given, else with the actions' styles.
        /// </summary>
        public static PresistableLayer CreateBusinessObjectLayer<T>(string layerName, IBusinessObjectLayerDataActions layerDataActions, Image symbol, string proj4String)
        {
            var layer = new BusinessObjectLayer<T>(layerName, layerDataActions, symbol) { Proj4Projection = proj4String };
            return new PresistableLayer(PresistableLayer.LayerTypes.BusinessObjectLayer, layer);
        }

        /// <summary>
        /// A Bing Maps background layer. The tiles come from a web service that this build does not reach, so the
        /// layer draws nothing; it is in web mercator.
        /// </summary>
        public static PresistableLayer InitializeMapBing(BingMapType mapType)
        {
            var layer = new LayerGroup("Bing " + mapType) { Proj4Projection = DotSpatial.Projections.KnownCoordinateSystems.Projected.World.WebMercator.ToProj4String() };
            return new PresistableLayer(PresistableLayer.LayerTypes.Geometry, layer) { TemporaryLayer = true };
        }

        /// <summary>
        /// Puts on the manager (of a vertical cut window) the section along the grid axis of the configuration (cells
        /// StartI..EndI or StartJ..EndJ, layers StartK..EndK): the colour parameter and the arrows (the velocity along
        /// the axis and the vertical one), written first to a temporary results file. An empty file name is left out; the
        /// particles are not drawn in the section.
        /// </summary>
        public static void CreateVerticalCutLayers(LayerManager layerManager, StyleManager styleManager, VerticalCutConfiguration config,
            string colorFileName, string parameterName, LayerStyle colorStyle, string arrowsFileName, string arrowParameter, LayerStyle arrowStyle,
            string particleFileName, string particleParameterName, LayerStyle particleStyle, IProgress<Tuple<int, string>> progress, CancellationToken ct)
        {
            if (string.IsNullOrEmpty(colorFileName) && string.IsNullOrEmpty(arrowsFileName)) return;
            string cutFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".hdf5");
            HDFFileHandler.CreateVerticalFile(cutFile, config, colorFileName, parameterName, arrowsFileName, arrowParameter, null, progress, ct);
            if (ct.IsCancellationRequested) return;
            if (!string.IsNullOrEmpty(colorFileName))
                layerManager.AddLayer(new PresistableLayer(PresistableLayer.LayerTypes.GridDataHDF5Animation,
                    new HDFGridDataAnimation("Color", cutFile, parameterName, "WaterPoints2D", 0, false, "/Results", false), colorStyle));
            if (!string.IsNullOrEmpty(arrowsFileName))
                layerManager.InsertTopLayer(new PresistableLayer(PresistableLayer.LayerTypes.VectorHDF5Animation,
                    new HDFVectorAnimation("Vector", cutFile, arrowParameter, "WaterPoints2D", 0, false, "/Results"), arrowStyle));
        }

        /// <summary>
        /// A layer read back from the layer manager file; null for a business object layer no module offers.
        /// </summary>
        internal static PresistableLayer CreateLayer(PresistableLayer.LayerTypes type, string name, string fileName, string proj4String, LayerStyle style, IList<LayerHelper> businessObjectLayers)
        {
            switch (type)
            {
                case PresistableLayer.LayerTypes.Grid:
                case PresistableLayer.LayerTypes.GridModule:
                    var grid = GridLayer(fileName, style);
                    grid.LayerType = type;
                    return grid;
                case PresistableLayer.LayerTypes.GridData:
                    var gridData = GridDataLayer(fileName);
                    if (style != null) gridData.LayerStyle = style;
                    return gridData;
                case PresistableLayer.LayerTypes.Geometry:
                    return GeometryLayer(fileName, style);
                case PresistableLayer.LayerTypes.Raster:
                    return RasterLayer(fileName);
                case PresistableLayer.LayerTypes.XYZPoints:
                    var xyz = XYZLayer(fileName, proj4String);
                    if (style != null) xyz.LayerStyle = style;
                    return xyz;
                case PresistableLayer.LayerTypes.DrainageNetwork:
                    return DrainageNetworkLayer(fileName, style);
                case PresistableLayer.LayerTypes.ShapeFile:
                    return new PresistableLayer(type, new VectorLayer(name, new ShapeFile(fileName)), style);
                case PresistableLayer.LayerTypes.BusinessObjectLayer:
                    var helper = businessObjectLayers.FirstOrDefault(h => h.LayerName == name);
                    if (helper == null) return null;
                    helper.LayerSelected = true;
                    var create = typeof(LayerFactory).GetMethod("CreateBusinessObjectLayer").MakeGenericMethod(helper.LayerType);
                    return (PresistableLayer)create.Invoke(null, new object[] { name, helper.LayerActions, null, proj4String });
                default:
                    return null;
            }
        }
    }
}
