using System;
using System.Collections.Generic;
using CalviNor.GIS.LayerManager.Style;

namespace CalviNor.GIS.LayerManager
{
    /// <summary>
    /// A layer drawn with a layer style.
    /// </summary>
    public interface IStyledLayer
    {
        LayerStyle LayerStyle { get; set; }
    }

    /// <summary>
    /// A layer that is saved with the layer manager as its constructor information; the layer class rebuilds it
    /// through its static RebuildFromInfo(string layerName, string info).
    /// </summary>
    public interface IPresistableLayer
    {
        string ConstructorInfo { get; }
    }

    /// <summary>
    /// A layer with data at several instants; SetLayerVisibility shows the data nearest the display time.
    /// </summary>
    public interface ITimeBasedAnimation
    {
        DateTime? MinInstant { get; }
        DateTime? MaxInstant { get; }
        IList<DateTime> Instants { get; set; }
        void SetLayerVisibility();
    }
}

namespace SharpMap.Layers
{
    using System.Collections;
    using CalviNor.GIS.LayerManager.Style;
    using SharpMap.Styles;

    /// <summary>
    /// What a business object layer does: gets its objects, draws each one and acts on the objects the user
    /// queries on the map.
    /// </summary>
    public interface IBusinessObjectLayerDataActions
    {
        /// <summary>Whether the objects change with the display time (read again on every drawing).</summary>
        bool IsVariableLayer { get; }
        LayerStyle LayerStyle { get; set; }
        IList GetDataAction();
        void DoQueryLayerAction(IList objects);
        VectorStyle GetVectorStyle(object obj);
        bool HasCustomVectorStyle { get; }
    }
}

// Namespaces the code names in using directives only; a namespace exists in an assembly only through a type.
namespace CalviNor.GIS.LayerManager.MapForms { internal static class Namespace { } }
namespace CalviNor.GIS.UI.Tools { internal static class Namespace { } }
namespace CalviNor.GIS.UI.InfoWindows { internal static class Namespace { } }
namespace CalviNor.GIS.UI.Expressions { internal static class Namespace { } }
namespace CalviNor.GIS.MapProjections { internal static class Namespace { } }
namespace CalviNor.Gis.Common { internal static class Namespace { } }
