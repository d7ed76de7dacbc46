using System;
using System.Drawing;
using SharpMap.Layers;

namespace CalviNor.GIS.LayerManager
{
    /// <summary>
    /// A business object layer a module offers: its name, the actions that fill it, the type of its objects and
    /// its icon; LayerSelected tells whether it is on the map.
    /// </summary>
    public class LayerHelper
    {
        public string LayerName { get; set; }
        public IBusinessObjectLayerDataActions LayerActions { get; set; }
        public Type LayerType { get; set; }
        public Image LayerIcon { get; set; }
        public bool LayerSelected { get; set; }
    }
}
