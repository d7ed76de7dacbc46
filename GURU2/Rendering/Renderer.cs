/*
 * Holds the rendering state that all drawing code shares: the device, the registered surfaces, the
 * font scales, the shared buffers and handles into one compiled effect. Initialize must run once
 * with the device before any of these handles, layouts or buffers are used. It fills the technique
 * and variable fields by reflection, so each field's name must be exactly a name in the effect
 * file. RerenderAll and ForceRerenderAll pass a redraw request to every registered surface's
 * control. The ExecuteTechnique methods apply each pass of a technique on the immediate context
 * and issue one draw per pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SlimDX.D3DCompiler;
using SlimDX.DXGI;
using SlimDX.Direct3D11;
using GURU2.Utilities;
using Buffer = SlimDX.Direct3D11.Buffer;

namespace GURU2.Rendering
{
    /// <summary>
    /// The shared Direct3D 11 device and the effect every layer draws with: its techniques, its
    /// variables and input layouts, named as in the effect, plus the fonts and shared geometry.
    /// </summary>
    public static class Renderer
    {
        /// <summary>
        /// Null until Initialize stores it; TextureObject2D reads this field when constructed, so
        /// textures must be built after Initialize.
        /// </summary>
        public static Device device;
        /// <summary>
        /// Every surface in this list is redrawn by RerenderAll and ForceRerenderAll.
        /// </summary>
        public static List<RenderSurface> RenderSurfaces = new List<RenderSurface>();
        public static double DPIScale = 1.0;
        public static float BaseFontScaler = 1f, BasePlaceLabelFontSize = 12f, BaseLegendFontSize = 12f, BaseDatasetLabelFontSize = 14f, BaseScaleLabelFontSize = 14f, BaseProductLabelFontSize = 16f;

        public static VectorFont OpenSans;
        public static OverlayPrimitiveGeometry ColorBarGeometry;
        public static List<OverlayPrimitiveGeometry> ColorBarBG = new List<OverlayPrimitiveGeometry>();
        /// <summary>Meshes shared by the grids of one sensor, by sensor name.</summary>
        public static Dictionary<string, MeshDatasetGeometry> MRMSGeometry = new Dictionary<string, MeshDatasetGeometry>();
        public static List<uint> LMAFlashTimes = null;
        /// <summary>Range tick vertices and their count; the stream-out buffer of expanded text.</summary>
        public static Buffer TIX_Vertices, TXT_StreamBuffer;
        public static int TickCount = 0;

        /// <summary>
        /// Filled by Initialize through GetTechniqueByName using each field's own name, so a field
        /// must keep the exact name of its technique in the effect.
        /// </summary>
        public static EffectTechnique DAT_RenderCartesianMeshPalette, DAT_RenderCartesianMeshRGB, DAT_RenderGeographicalHexagonalMeshPalette,
            DAT_RenderGeographicalMeshPalette, DAT_RenderGeographicalMeshPalette_Textured, DAT_RenderGeographicalMeshRG, DAT_RenderGeographicalMeshRGB,
            DAT_RenderGeographicalMeshRGBV_Textured, DAT_RenderGeographicalMeshRGB_Textured, DAT_RenderPaletteLegend, DAT_RenderPaletteLegendBackground,
            PLT_RenderLinesOscilloscope, PLT_RenderLinesSolar, SHP_RenderFill, SHP_RenderLines, SHP_RenderLinesStyled, SHP_RenderLinesStyledID,
            SHP_RenderPoints2D, SHP_RenderPoints2DT, SHP_RenderPoints3DT, SHP_RenderPoints3DTFlash, SHP_RenderPoints3DTFlash_RHI, SHP_RenderPoints3DT_RHI,
            TXT_ExpandLinePrimitives, TXT_RenderGeographicalEllipseFill, TXT_RenderGeographicalEllipseSB, TXT_RenderGeographicalText,
            TXT_RenderGeographicalTextTemporal, TXT_RenderStaticRect, TXT_RenderStaticText, TXT_RenderTicks;

        /// <summary>
        /// These are not set by the reflection loop; each is created from the layouts table in
        /// Initialize, whose keys must match these field names.
        /// </summary>
        public static InputLayout DAT_InputLayout, DAT_InputLayout_Textured, DAT_RectInputLayout, PLT_PulseInputLayout, PLT_SolarInputLayout,
            SHP_InputLayout, SHP_InputLayout3DTemporal, SHP_InputLayout3DTemporalFlash, SHP_InputLayoutStyled, SHP_InputLayoutTemporal,
            TXT_GeographicalEllipseInputLayout, TXT_GeographicalInputLayout, TXT_GeographicalTemporalInputLayout, TXT_LinePrimitiveInputLayout,
            TXT_StaticInputLayout, TXT_StaticRectInputLayout, TXT_TickLayout;

        /// <summary>
        /// Bound by the reflection loop with AsResource, chosen from the field's declared type.
        /// </summary>
        public static EffectResourceVariable DAT_BData, DAT_ColorSteps, DAT_CosCache, DAT_GData, DAT_MosaicMaxGates, DAT_NextAdjacency, DAT_PrevAdjacency,
            DAT_RData, DAT_SinCache, DAT_filterData, DAT_valueData, SHP_Cache, SHP_Membership, SHP_StyleData, SHP_Visibility, TXT_Cache, TXT_SDFData,
            TXT_TextureCoordinates, TXT_VertexOffsets, TXT_Visibility;

        /// <summary>
        /// Bound with AsVector because of the declared type; effect variables of these names are
        /// read as vectors.
        /// </summary>
        public static EffectVectorVariable TXT_BorderColor, TXT_FillColor, TXT_TickColor;

        /// <summary>
        /// Bound with AsScalar; the prefix matches the group of techniques that use each variable
        /// (DAT, PLT, SHP, TXT).
        /// </summary>
        public static EffectScalarVariable DAT_CacheBound, DAT_CacheFactor, DAT_CenterX, DAT_CenterY, DAT_DrawDepth, DAT_EnableRGB, DAT_F, DAT_FilterActive,
            DAT_FilterComparison, DAT_FilterValue, DAT_InverseCanvasHalfHeight, DAT_InverseCanvasHalfWidth, DAT_MosaicRestrict, DAT_NoData, DAT_Nyquist,
            DAT_Offset, DAT_PtScaleX, DAT_PtScaleY, DAT_RF, DAT_RLon, DAT_RotatesClockwise, DAT_SP0, DAT_Scaler, DAT_Smooth, DAT_TextureGates,
            DAT_TextureRays, DAT_TrigCached, DAT_UserOffset, DAT_UserScaler, DAT_n, DAT_nSteps, DAT_p0, PLT_AzCenter, PLT_BurstCount,
            PLT_DetectionThreshold, PLT_FirstBurst, PLT_HalfAzWindow, PLT_LatestBurst0, PLT_LatestBurst1, PLT_MaxMag, PLT_MinMag, PLT_Samples, SHP_A,
            SHP_B, SHP_CacheCenter, SHP_CacheHeight, SHP_CacheNorth, SHP_CacheSouth, SHP_CenterX, SHP_CenterY, SHP_CurrentTime, SHP_DPIScale,
            SHP_DisableMembership, SHP_DrawDepth, SHP_F, SHP_FilterVisibility, SHP_G, SHP_GeographicScale, SHP_InverseCanvasHalfHeight,
            SHP_InverseCanvasHalfWidth, SHP_R, SHP_RHIRadarAzi, SHP_RHIRadarLat, SHP_RHIRadarLon, SHP_RHIRange, SHP_RHITolerance, SHP_RLon, SHP_SP0,
            SHP_SelectedIndex, SHP_TemporalFilterMode, SHP_TextureHeight, SHP_TextureWidth, SHP_XHalfLineWidth, SHP_YHalfLineWidth, SHP_n, SHP_p0,
            TXT_CacheCenter, TXT_CacheHeight, TXT_CacheNorth, TXT_CacheSouth, TXT_CurrentTime, TXT_DotSizeX, TXT_DotSizeY, TXT_DrawDepth,
            TXT_EdgeThreshold, TXT_F, TXT_FilterVisibility, TXT_InverseCanvasHalfHeight, TXT_InverseCanvasHalfWidth, TXT_LineWeight, TXT_MaxX,
            TXT_MaxY, TXT_MetersPerPoint, TXT_MinX, TXT_MinY, TXT_OutsideBorder, TXT_PtScaleX, TXT_PtScaleY, TXT_RLon, TXT_ReductionDivisor,
            TXT_RestrictOriginX, TXT_RestrictOriginY, TXT_SP0, TXT_TickSize, TXT_TickSpacing, TXT_TickWeight, TXT_n, TXT_p0;

        /// <summary>
        /// Loads the label font (Resources\OpenSans.sdf beside the executable).
        /// </summary>
        public static void LoadAssets()
        {
            // The folder string is joined to the file name with no separator, so it must already
            // end in one.
            OpenSans = new VectorFont(ApplicationData.Folders["Executable"] + @"Resources\OpenSans.sdf");
        }

        /// <summary>
        /// Every element is per-vertex, with semantic index 0 and input slot 0, so each layout
        /// reads one interleaved vertex buffer; the offset is in bytes from the start of the
        /// vertex.
        /// </summary>
        static InputElement E(string name, Format format, int offset) { return new InputElement(name, 0, format, offset, 0); }

        /// <summary>
        /// Compiles the effect (Resources\GURU2.fx beside the executable) and binds every technique and
        /// variable above to the effect's member of the same name; each input layout describes the
        /// vertices of the buffers drawn with it, for the first pass of a technique that draws them.
        /// Then creates the shared buffers and legend geometry.
        /// </summary>
        public static void Initialize(Device d)
        {
            // The device is stored first, because the buffers and geometry created below, and all
            // later drawing, use it.
            device = d;
            // The effect is compiled from source at run time with the fx_5_0 profile and no extra
            // flags.
            Effect effect = new Effect(d, ShaderBytecode.CompileFromFile(ApplicationData.Folders["Executable"] + @"Resources\GURU2.fx", "fx_5_0", ShaderFlags.None, EffectFlags.None));
            // Only public static fields are visited, and the field's type picks the binding;
            // fields of any other type, such as the device, lists, buffers and input layouts, are
            // skipped here.
            foreach (FieldInfo f in typeof(Renderer).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (f.FieldType == typeof(EffectTechnique)) f.SetValue(null, effect.GetTechniqueByName(f.Name));
                else if (f.FieldType == typeof(EffectScalarVariable)) f.SetValue(null, effect.GetVariableByName(f.Name).AsScalar());
                else if (f.FieldType == typeof(EffectVectorVariable)) f.SetValue(null, effect.GetVariableByName(f.Name).AsVector());
                else if (f.FieldType == typeof(EffectResourceVariable)) f.SetValue(null, effect.GetVariableByName(f.Name).AsResource());
            }
            // Positions are fixed-point latitude and longitude (Int32); times are Unix seconds.
            InputElement[] place = { E("POSITION", Format.R32G32_SInt, 0), E("OFFSET", Format.R32G32_Float, 8), E("SCALE", Format.R16_SInt, 16), E("ORDER", Format.R16_SInt, 18), E("GLYPH", Format.R32_SInt, 20), E("WEIGHT", Format.R32_Float, 24), E("LABEL", Format.R32_SInt, 28) };
            // 48 bytes per vertex: four float pairs at 0, 8, 16 and 24, then a float4 colour from
            // 32 to 48. The legend and the static rectangles share it.
            InputElement[] rect = { E("ORIGIN", Format.R32G32_Float, 0), E("OFFSET", Format.R32G32_Float, 8), E("SIZE", Format.R32G32_Float, 16), E("SIZEOFFSET", Format.R32G32_Float, 24), E("COLOR", Format.R32G32B32A32_Float, 32) };
            // 24 bytes per vertex; the Flash variant appends SUBID at 24 and FLASH at 28, for 32
            // bytes.
            InputElement[] temporal3D = { E("POSITION", Format.R32G32_SInt, 0), E("ALTITUDE", Format.R32_Float, 8), E("ID", Format.R32_UInt, 12), E("TIME", Format.R32_UInt, 16), E("DURATION", Format.R32_UInt, 20) };
            // This table is built after the reflection loop because Tuple.Create reads the
            // technique fields' current values, which are null before that loop. The place vertex
            // is 32 bytes, and the temporal version adds TIME and DURATION at 32 and 36, for 40.
            // The static text variant swaps the 8-byte integer POSITION for an 8-byte float
            // ORIGIN, so Skip(1) leaves every later offset valid. The ellipse vertex ends with its
            // colour at 48, for 64 bytes.
            var layouts = new Dictionary<string, Tuple<EffectTechnique, InputElement[]>>
            {
                { "DAT_InputLayout", Tuple.Create(DAT_RenderGeographicalMeshPalette, new[] { E("POSITION", Format.R32G32_SInt, 0), E("RAY", Format.R16_SInt, 8), E("GATE", Format.R16_SInt, 10), E("VERT_ID", Format.R8_SInt, 12) }) },
                { "DAT_InputLayout_Textured", Tuple.Create(DAT_RenderGeographicalMeshPalette_Textured, new[] { E("POSITION", Format.R32G32_SInt, 0), E("TEXCOORD", Format.R32G32_Float, 8) }) },
                { "DAT_RectInputLayout", Tuple.Create(DAT_RenderPaletteLegend, rect) },
                { "PLT_PulseInputLayout", Tuple.Create(PLT_RenderLinesOscilloscope, new[] { E("SEQUENCE", Format.R32_SInt, 0), E("PULSE", Format.R32_SInt, 4), E("SAMPLE", Format.R32_SInt, 8), E("VALUE", Format.R32_Float, 12) }) },
                { "PLT_SolarInputLayout", Tuple.Create(PLT_RenderLinesSolar, new[] { E("FLAG", Format.R32_SInt, 0), E("FREQUENCY", Format.R32_SInt, 4), E("AZIMUTH", Format.R32_Float, 8), E("POWER", Format.R32_Float, 12) }) },
                { "SHP_InputLayout", Tuple.Create(SHP_RenderLines, new[] { E("POSITION", Format.R32G32_SInt, 0), E("ID", Format.R32_UInt, 8) }) },
                { "SHP_InputLayoutStyled", Tuple.Create(SHP_RenderLinesStyled, new[] { E("POSITION", Format.R32G32_SInt, 0), E("ID", Format.R32_UInt, 8), E("STYLE", Format.R8_UInt, 12) }) },
                { "SHP_InputLayoutTemporal", Tuple.Create(SHP_RenderPoints2DT, new[] { E("POSITION", Format.R32G32_SInt, 0), E("ID", Format.R32_UInt, 8), E("TIME", Format.R32_UInt, 12), E("DURATION", Format.R32_UInt, 16) }) },
                { "SHP_InputLayout3DTemporal", Tuple.Create(SHP_RenderPoints3DT, temporal3D) },
                { "SHP_InputLayout3DTemporalFlash", Tuple.Create(SHP_RenderPoints3DTFlash, temporal3D.Concat(new[] { E("SUBID", Format.R32_UInt, 24), E("FLASH", Format.R32_Float, 28) }).ToArray()) },
                { "TXT_GeographicalInputLayout", Tuple.Create(TXT_RenderGeographicalText, place) },
                { "TXT_GeographicalTemporalInputLayout", Tuple.Create(TXT_RenderGeographicalTextTemporal, place.Concat(new[] { E("TIME", Format.R32_UInt, 32), E("DURATION", Format.R32_UInt, 36) }).ToArray()) },
                { "TXT_StaticInputLayout", Tuple.Create(TXT_RenderStaticText, new[] { E("ORIGIN", Format.R32G32_Float, 0) }.Concat(place.Skip(1)).ToArray()) },
                { "TXT_StaticRectInputLayout", Tuple.Create(TXT_RenderStaticRect, rect) },
                { "TXT_GeographicalEllipseInputLayout", Tuple.Create(TXT_RenderGeographicalEllipseSB, new[] { E("POSITION", Format.R32G32_SInt, 0), E("SIZE", Format.R32G32_Float, 8), E("RADII", Format.R32G32_Float, 16),
                    E("ANGLE", Format.R32_Float, 24), E("STEPS", Format.R32_SInt, 28), E("STEPSIZE", Format.R32_Float, 32), E("ROTATE", Format.R32_Float, 36), E("TIME", Format.R32_SInt, 40), E("DURATION", Format.R32_SInt, 44), E("COLOR", Format.R32G32B32A32_Float, 48) }) },
                // The ellipse pass streams out 32-byte line vertices into TXT_StreamBuffer.
                { "TXT_LinePrimitiveInputLayout", Tuple.Create(TXT_ExpandLinePrimitives, new[] { E("POSITION", Format.R32G32B32A32_Float, 0), E("COLOR", Format.R32G32B32A32_Float, 16) }) },
                { "TXT_TickLayout", Tuple.Create(TXT_RenderTicks, new[] { E("POSITION", Format.R32G32_Float, 0) }) },
            };
            // Each layout is checked against the input signature of pass 0 of its technique.
            // GetField returns null for a key with no matching public field, so the keys must
            // match the field names exactly.
            foreach (var l in layouts)
                typeof(Renderer).GetField(l.Key).SetValue(null, new InputLayout(d, l.Value.Item1.GetPassByIndex(0).Description.Signature, l.Value.Item2));
            // 1 << 20 is 1,048,576 bytes, room for 32,768 of the 32-byte line vertices. The buffer
            // is bound both as a stream-out target and as a vertex buffer, so expanded lines are
            // drawn straight from it.
            TXT_StreamBuffer = new Buffer(d, new BufferDescription(1 << 20, ResourceUsage.Default, BindFlags.VertexBuffer | BindFlags.StreamOutput, CpuAccessFlags.None, ResourceOptionFlags.None, 0));
            // 16 bytes holds two vertices of TXT_TickLayout's 8-byte float pair.
            TIX_Vertices = new Buffer(d, new BufferDescription(16, ResourceUsage.Default, BindFlags.VertexBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0));
            // The five arrays have the lengths of the rect layout's five elements: 2, 2, 2, 2 and
            // 4 floats.
            ColorBarGeometry = new OverlayPrimitiveGeometry(new float[] { 1f, -1f }, new float[] { -60f, 40f }, new float[] { 20f, 200f }, new float[2], new float[] { 1f, 1f, 1f, 1f });
            // The background has the same first array as the bar. Its offset is 10 smaller on both
            // axes and its size larger by 40 and 20, and its colour is black at alpha 0.5.
            ColorBarBG.Add(new OverlayPrimitiveGeometry(new float[] { 1f, -1f }, new float[] { -70f, 30f }, new float[] { 60f, 220f }, new float[2], new float[] { 0f, 0f, 0f, 0.5f }));
        }

        public static string GetDeviceInfo()
        {
            // This reports "no device" until Initialize has run.
            return device == null ? "no device" : "Direct3D 11 device, feature level " + device.FeatureLevel;
        }

        public static void RerenderAll()
        {
            // The loop runs over a copy of the list, so a surface that is added or removed while
            // redrawing does not break the enumeration.
            foreach (RenderSurface rs in RenderSurfaces.ToArray()) rs.control.Rerender();
        }

        public static void ForceRerenderAll()
        {
            // This also iterates a copy, like RerenderAll, but calls ForceRerender on each
            // control.
            foreach (RenderSurface rs in RenderSurfaces.ToArray()) rs.control.ForceRerender();
        }

        /// <summary>
        /// Draws Vertices vertices of the bound buffers once per pass of the technique.
        /// </summary>
        public static void ExecuteTechnique(EffectTechnique T, int Vertices)
        {
            // The vertex buffer, input layout and effect variables must already be set; Apply
            // sends the variables' current values, so a variable must be set before this call to
            // take effect.
            for (int p = 0; p < T.Description.PassCount; p++)
            {
                T.GetPassByIndex(p).Apply(device.ImmediateContext);
                // Each pass draws the same vertices, starting from vertex 0.
                device.ImmediateContext.Draw(Vertices, 0);
            }
        }

        public static void ExecuteTechniqueIndexed(EffectTechnique T, int Indices)
        {
            // This expects an index buffer to be bound; each pass draws from index 0 with base
            // vertex 0.
            for (int p = 0; p < T.Description.PassCount; p++)
            {
                T.GetPassByIndex(p).Apply(device.ImmediateContext);
                device.ImmediateContext.DrawIndexed(Indices, 0, 0);
            }
        }
    }
}
