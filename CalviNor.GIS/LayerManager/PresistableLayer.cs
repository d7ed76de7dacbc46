using CalviNor.GIS.LayerManager.Style;
using SharpMap.Data.Providers;
using SharpMap.Layers;

namespace CalviNor.GIS.LayerManager
{
    /// <summary>
    /// A map layer as the layer manager keeps and saves it: its kind, the SharpMap layer, the file it was read from,
    /// its style and projection. A temporary layer is not saved.
    /// </summary>
    public class PresistableLayer
    {
        /// <summary>
        /// The kinds of layer. Some kinds are known to the tools under several names; those names share one value.
        /// A raster (a group of GDAL raster layers) is known as XYZ to the tool that reads rasters; the points of an
        /// XYZ file are XYZPoints.
        /// </summary>
        public enum LayerTypes
        {
            Grid,
            GridModule,
            GridData,
            Geometry,
            ShapeFile,
            XYZ,
            XYZEditionLayer,
            DrainageNetwork,
            GridDataHDF5Animation,
            VectorHDF5Animation,
            ParticleHDF5Animation,
            GeneralNetCDF,
            BusinessObjectLayer,
            XYZPoints,
            Raster = XYZ,
            Shapefile = ShapeFile,
            GIS_Shape = ShapeFile,
            Fields = ShapeFile,
            Vector = Geometry,
            VectorLayer = Geometry,
            VectorData = Geometry,
            Mestre = Geometry,
            All = Geometry,
            HDF = GridDataHDF5Animation,
            Hdf = GridDataHDF5Animation,
            Vectors = VectorHDF5Animation
        }

        private LayerStyle layerStyle;

        public PresistableLayer(LayerTypes layerType, Layer layer)
        {
            LayerType = layerType;
            Layer = layer;
            var shapeFile = layer is VectorLayer ? ((VectorLayer)layer).DataSource as ShapeFile : null;
            if (shapeFile != null) FileName = shapeFile.ConnectionID;
            // A layer that draws with a style of its own is kept with that style.
            var styled = layer as IStyledLayer;
            if (styled != null) layerStyle = styled.LayerStyle;
        }

        public PresistableLayer(LayerTypes layerType, Layer layer, LayerStyle layerStyle) : this(layerType, layer)
        {
            LayerStyle = layerStyle;
        }

        public LayerTypes LayerType { get; set; }
        public Layer Layer { get; set; }
        public string FileName { get; set; }
        public bool TemporaryLayer { get; set; }
        public bool EditEnable { get; set; }
        public bool DataChanged { get; set; }

        public string LayerName
        {
            get { return Layer.LayerName; }
            set { Layer.LayerName = value; }
        }

        /// <summary>
        /// The name the tools' layer lists show.
        /// </summary>
        public string LayerDisplayName
        {
            get { return LayerName; }
        }

        public string ProjectionInfoString
        {
            get { return Layer.Proj4Projection; }
            set { Layer.Proj4Projection = value; }
        }

        /// <summary>
        /// The style the layer is drawn with; a plain vector layer takes it as its SharpMap vector style.
        /// </summary>
        public LayerStyle LayerStyle
        {
            get { return layerStyle; }
            set
            {
                layerStyle = value;
                var styled = Layer as IStyledLayer;
                if (styled != null)
                    styled.LayerStyle = value;
                else if (Layer is VectorLayer && value != null)
                    ((VectorLayer)Layer).Style = value.GetVectorStyle(0);
            }
        }

        public override string ToString()
        {
            return LayerName;
        }
    }
}
