using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using CalviNor.GIS.LayerManager.Style;
using DotSpatial.Projections;
using GeoAPI.Geometries;
using SharpMap;
using SharpMap.Data.Providers;
using SharpMap.Layers;

namespace CalviNor.GIS.LayerManager
{
    /// <summary>
    /// Raised when layers are added to or removed from the layer manager.
    /// </summary>
    public class LayerManagerEvent : EventArgs { }

    /// <summary>
    /// The layers of the studio map, top layer first, kept in step with the SharpMap map that draws them (bottom
    /// layer first), with the map projection. The layer list is saved to and loaded from an XML file.
    /// </summary>
    public class LayerManager
    {
        public static readonly string WGS84_Proj4String = KnownCoordinateSystems.Geographic.World.WGS1984.ToProj4String();

        private Map map;

        public LayerManager() : this(false) { }

        /// <param name="verticalCut">The manager of a vertical cut window, whose map is a section and not a projection.</param>
        public LayerManager(bool verticalCut)
        {
            VerticalCut = verticalCut;
            Layers = new List<PresistableLayer>();
            AllLayersAvailable = new List<LayerHelper>();
            map = new Map();
        }

        public event EventHandler<LayerManagerEvent> LayerListChanged;

        /// <summary>Raised when the map must be drawn again.</summary>
        internal event EventHandler RefreshRequested;

        public bool VerticalCut { get; private set; }
        public IList<PresistableLayer> Layers { get; private set; }
        public IList<LayerHelper> AllLayersAvailable { get; private set; }
        public ProjectionInfo ProjectionInfo { get; set; }
        public bool TransformMouseCoordinatesToWGS84 { get; set; }

        public string ProjectionInfoString
        {
            get { return ProjectionInfo == null ? null : ProjectionInfo.ToProj4String(); }
        }

        public bool IsGeographic
        {
            get { return ProjectionInfo == null || ProjectionInfo.ToProj4String().Contains("longlat"); }
        }

        public bool MapInWebMercator
        {
            get { return ProjectionInfo != null && ProjectionInfo.ToProj4String().Contains("+proj=merc"); }
        }

        public Map Map
        {
            get { return map; }
            set
            {
                map = value;
                syncMap();
            }
        }

        #region Queries

        public IList<PresistableLayer> GetLayerByType(PresistableLayer.LayerTypes layerType)
        {
            return Layers.Where(l => l.LayerType == layerType).ToList();
        }

        public IList<PresistableLayer> GetLayerByType(Type type)
        {
            return Layers.Where(l => type.IsInstanceOfType(l.Layer)).ToList();
        }

        public IList<PresistableLayer> GetLayerByProvider(Type type)
        {
            return Layers.Where(l => l.Layer is VectorLayer && type.IsInstanceOfType(((VectorLayer)l.Layer).DataSource)).ToList();
        }

        /// <summary>The business object layers (a copy of the list, so layers can be removed while it is read).</summary>
        public IList<PresistableLayer> BusinessObjectLayers
        {
            get { return GetLayerByType(PresistableLayer.LayerTypes.BusinessObjectLayer); }
        }

        public PresistableLayer GetLayerByName(string layerName)
        {
            return Layers.FirstOrDefault(l => l.LayerName == layerName);
        }

        #endregion

        #region Adding and removing

        public void AddLayer(PresistableLayer layer)
        {
            InsertLayer(Layers.Count, layer);
        }

        public void InsertTopLayer(PresistableLayer layer, bool zoomToLayer = false)
        {
            InsertLayer(0, layer);
            if (zoomToLayer && layer.Layer.Envelope != null)
            {
                map.ZoomToBox(layer.Layer.Envelope);
                ForceRefresh();
            }
        }

        /// <summary>
        /// Inserts a layer at a position of the list (0 is the top). The first layer with a projection gives the map
        /// its projection, and the map is zoomed to the first layer.
        /// </summary>
        public void InsertLayer(int index, PresistableLayer layer)
        {
            bool first = Layers.Count == 0;
            Layers.Insert(Math.Min(Math.Max(index, 0), Layers.Count), layer);
            if (ProjectionInfo == null && !VerticalCut && !string.IsNullOrEmpty(layer.ProjectionInfoString))
                ProjectionInfo = ProjectionInfo.FromProj4String(layer.ProjectionInfoString);
            syncMap();
            if (first && layer.Layer.Envelope != null) map.ZoomToBox(layer.Layer.Envelope);
            ForceRefresh(true);
        }

        /// <param name="layer">The layer; nothing happens for null.</param>
        /// <param name="refresh">Whether the layer list and the map are refreshed at once.</param>
        /// <param name="closeEditLayer">Whether the layer leaves edit mode.</param>
        public void RemoveLayer(PresistableLayer layer, bool refresh, bool closeEditLayer)
        {
            if (layer == null || !Layers.Remove(layer)) return;
            if (closeEditLayer) layer.EditEnable = false;
            syncMap();
            if (refresh) ForceRefresh(true);
        }

        public void RemoveAllLayers()
        {
            Layers.Clear();
            ProjectionInfo = null;
            syncMap();
            ForceRefresh(true);
        }

        /// <summary>
        /// Draws the map again; optionally tells the listeners that the layer list changed and zooms to all layers.
        /// </summary>
        public void ForceRefresh(bool layerListChanged = false, bool zoomToExtents = false)
        {
            if (zoomToExtents) map.ZoomToExtents();
            if (layerListChanged && LayerListChanged != null) LayerListChanged(this, new LayerManagerEvent());
            if (RefreshRequested != null) RefreshRequested(this, EventArgs.Empty);
        }

        private void syncMap()
        {
            if (map == null) return;
            map.Layers.Clear();
            foreach (var l in Layers.Reverse()) map.Layers.Add(l.Layer);
        }

        #endregion

        #region Projections

        /// <summary>
        /// Takes a layer whose projection changed: the map gets that projection when the layer is its only layer.
        /// The layers are drawn without reprojection in this build.
        /// </summary>
        public void applyTransformationToSingleLayer(Layer layer)
        {
            if (Layers.Count == 1 && Layers[0].Layer == layer && !string.IsNullOrEmpty(layer.Proj4Projection))
                ProjectionInfo = ProjectionInfo.FromProj4String(layer.Proj4Projection);
        }

        public string GetProjInfoForNewLayers()
        {
            return ProjectionInfo == null ? WGS84_Proj4String : ProjectionInfo.ToProj4String();
        }

        public void SetGeographicWgs84ProjectionOnLayer(PresistableLayer layer)
        {
            layer.ProjectionInfoString = WGS84_Proj4String;
        }

        /// <summary>
        /// The transformation between two projections; null when either is missing or both are the same.
        /// </summary>
        public static CoordinateTransformation CreateCoordinateTransformationBetweenLayers(string fromProj4String, string toProj4String)
        {
            if (string.IsNullOrEmpty(fromProj4String) || string.IsNullOrEmpty(toProj4String) || fromProj4String.Trim() == toProj4String.Trim())
                return null;
            return new CoordinateTransformation
            {
                Source = ProjectionInfo.FromProj4String(fromProj4String),
                Target = ProjectionInfo.FromProj4String(toProj4String)
            };
        }

        /// <summary>
        /// A geometry drawn on the map, in WGS84 when TransformMouseCoordinatesToWGS84 is set and the map is
        /// projected, else as it is.
        /// </summary>
        public IGeometry GetTransformedGeometry(IGeometry geometry)
        {
            if (!TransformMouseCoordinatesToWGS84 || IsGeographic) return geometry;
            return GeometryHandler.TransformGeometry(geometry, ProjectionInfo, KnownCoordinateSystems.Geographic.World.WGS1984);
        }

        #endregion

        #region Saving and loading

        /// <summary>
        /// Writes the layers (not the temporary ones), top first, with their kind, file, projection and style.
        /// </summary>
        public void Save(string fileName)
        {
            var serializer = new XmlSerializer(typeof(LayerStyle));
            var root = new XElement("LayerManager", new XAttribute("Projection", ProjectionInfoString ?? ""));
            foreach (var l in Layers.Where(l => !l.TemporaryLayer))
            {
                var e = new XElement("Layer", new XAttribute("Type", l.LayerType), new XAttribute("Name", l.LayerName ?? ""),
                    new XAttribute("File", l.FileName ?? ""), new XAttribute("Projection", l.ProjectionInfoString ?? ""),
                    new XAttribute("Enabled", l.Layer.Enabled));
                var presistable = l.Layer as IPresistableLayer;
                if (presistable != null)
                {
                    e.Add(new XAttribute("Class", l.Layer.GetType().AssemblyQualifiedName), new XAttribute("Info", presistable.ConstructorInfo));
                }
                if (l.LayerStyle != null)
                {
                    var style = new XDocument();
                    using (var w = style.CreateWriter()) serializer.Serialize(w, l.LayerStyle);
                    e.Add(style.Root);
                }
                root.Add(e);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            new XDocument(root).Save(fileName);
        }

        /// <summary>
        /// Replaces the layers with those of a file written by Save. Business object layers are rebuilt from the
        /// modules' AllLayersAvailable entries of the same name.
        /// </summary>
        public void LoadLayerManagerFromXML(string fileName)
        {
            var serializer = new XmlSerializer(typeof(LayerStyle));
            var root = XDocument.Load(fileName).Root;
            Layers.Clear();
            string projection = (string)root.Attribute("Projection");
            ProjectionInfo = string.IsNullOrEmpty(projection) ? null : ProjectionInfo.FromProj4String(projection);
            foreach (var e in root.Elements("Layer"))
            {
                var type = (PresistableLayer.LayerTypes)Enum.Parse(typeof(PresistableLayer.LayerTypes), (string)e.Attribute("Type"));
                string name = (string)e.Attribute("Name"), file = (string)e.Attribute("File"), proj = (string)e.Attribute("Projection");
                var styleElement = e.Element("LayerStyle");
                LayerStyle style = null;
                if (styleElement != null)
                    using (var r = styleElement.CreateReader()) style = (LayerStyle)serializer.Deserialize(r);

                PresistableLayer layer;
                var layerClass = (string)e.Attribute("Class");
                if (layerClass != null)
                {
                    var rebuild = Type.GetType(layerClass, true).GetMethod("RebuildFromInfo", BindingFlags.Public | BindingFlags.Static);
                    layer = new PresistableLayer(type, (Layer)rebuild.Invoke(null, new object[] { name, (string)e.Attribute("Info") }), style);
                }
                else
                    layer = LayerFactory.CreateLayer(type, name, file, proj, style, AllLayersAvailable);
                if (layer == null) continue;
                layer.LayerName = name;
                layer.FileName = string.IsNullOrEmpty(file) ? layer.FileName : file;
                if (!string.IsNullOrEmpty(proj)) layer.ProjectionInfoString = proj;
                layer.Layer.Enabled = (bool)e.Attribute("Enabled");
                Layers.Add(layer);
            }
            syncMap();
            map.ZoomToExtents();
            ForceRefresh(true);
        }

        #endregion
    }
}
