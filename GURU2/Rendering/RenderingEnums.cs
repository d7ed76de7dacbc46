namespace GURU2.Rendering
{
    /// <summary>Width of the feature IDs stored with geometry vertices.</summary>
    public enum IndexBitWidth { int8, int16, int32 }

    /// <summary>Stored as a byte in annotation files.</summary>
    public enum PolygonDefinitionType { Triangle, Square, Rhombus, Star, Triacontagon }

    /// <summary>Stored as a byte in annotation files.</summary>
    public enum LabelAnchorPoint { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public enum GISTopology { Points, Lines, Triangles }

    public enum VBOType { Unknown, Integer, FloatingPoint }

    public enum RenderMode { SingleLayer, RadarMosaic }
}
