// Stand-in for SlimDX.Direct3D11 and SlimDX.DXGI: a device whose context accepts every pipeline call and
// draws nothing. Resources keep their descriptions and initial data; timestamp queries report real clock ticks.
using System;
using System.Diagnostics;
using System.IO;
using SlimDX.DXGI;

namespace SlimDX.DXGI
{
    public enum Format { Unknown = 0, R32G32B32A32_Float = 2, R32G32_Float = 16, R32G32_SInt = 18, D32_Float_S8X24_UInt = 20, R32_Typeless = 39, D32_Float = 40, R32_Float = 41, R32_UInt = 42, R32_SInt = 43, R8G8B8A8_UNorm = 28, R16_UInt = 57, R16_SInt = 59, R8_UInt = 62, R8_SInt = 64, B8G8R8A8_UNorm = 87 }

    public struct SampleDescription
    {
        public SampleDescription(int count, int quality) { Count = count; Quality = quality; }
        public int Count { get; set; }
        public int Quality { get; set; }
    }
}

namespace SlimDX.Direct3D11
{
    [Flags] public enum BindFlags { None = 0, VertexBuffer = 1, IndexBuffer = 2, ConstantBuffer = 4, ShaderResource = 8, StreamOutput = 16, RenderTarget = 32, DepthStencil = 64 }
    [Flags] public enum CpuAccessFlags { None = 0, Write = 0x10000, Read = 0x20000 }
    public enum ResourceUsage { Default, Immutable, Dynamic, Staging }
    [Flags] public enum ResourceOptionFlags { None = 0, Shared = 2 }
    public enum PrimitiveTopology { Undefined = 0, PointList = 1, LineList = 2, LineStrip = 3, TriangleList = 4, TriangleStrip = 5 }
    [Flags] public enum DepthStencilClearFlags { Depth = 1, Stencil = 2 }
    public enum BlendOption { Zero = 1, One = 2, SourceAlpha = 5, InverseSourceAlpha = 6 }
    public enum BlendOperation { Add = 1, Subtract, ReverseSubtract, Minimum, Maximum }
    [Flags] public enum ColorWriteMaskFlags { None = 0, Red = 1, Green = 2, Blue = 4, Alpha = 8, All = 15 }
    public enum FillMode { Wireframe = 2, Solid = 3 }
    public enum CullMode { None = 1, Front, Back }
    public enum MapMode { Read = 1, Write, ReadWrite, WriteDiscard, WriteNoOverwrite }
    [Flags] public enum MapFlags { None = 0, DoNotWait = 0x100000 }
    public enum QueryType { Event, Occlusion, Timestamp, TimestampDisjoint }
    [Flags] public enum QueryFlags { None = 0 }
    public enum ShaderResourceViewDimension { Unknown, Buffer, Texture1D, Texture1DArray, Texture2D }
    public enum DriverType { Unknown, Hardware, Reference, Null, Software, Warp }
    [Flags] public enum DeviceCreationFlags { None = 0, SingleThreaded = 1, Debug = 2, BgraSupport = 32 }
    public enum FeatureLevel { Level_9_1 = 0x9100, Level_10_0 = 0xa000, Level_10_1 = 0xa100, Level_11_0 = 0xb000 }

    /// <summary>The stand-in device: it creates resources and a context, and has no adapter behind it.</summary>
    public class Device : ComObject
    {
        public Device(DriverType driverType, DeviceCreationFlags flags, params FeatureLevel[] featureLevels)
        {
            // The first level in the list is reported as if supported, and Level_11_0 when the
            // list is empty. The driver type and flags are ignored. Direct3D instead takes the
            // first level in the list that the hardware supports.
            FeatureLevel = featureLevels.Length > 0 ? featureLevels[0] : FeatureLevel.Level_11_0;
            ImmediateContext = new DeviceContext();
        }
        public DeviceContext ImmediateContext { get; private set; }
        public FeatureLevel FeatureLevel { get; private set; }
    }

    public class InputAssemblerWrapper
    {
        public InputLayout InputLayout { get; set; }
        public PrimitiveTopology PrimitiveTopology { get; set; }
        public void SetVertexBuffers(int firstSlot, params VertexBufferBinding[] bindings) { }
        public void SetIndexBuffer(Buffer indexBuffer, Format format, int offset) { }
    }

    public class OutputMergerWrapper
    {
        public BlendState BlendState { get; set; }
        public void SetTargets(params RenderTargetView[] renderTargets) { }
        public void SetTargets(DepthStencilView depthStencil, params RenderTargetView[] renderTargets) { }
    }

    public class RasterizerWrapper
    {
        public RasterizerState State { get; set; }
        public void SetViewports(params Viewport[] viewports) { }
    }

    public class StreamOutputWrapper
    {
        public void SetTargets(params StreamOutputBufferBinding[] bindings) { }
    }

    /// <summary>Takes pipeline state and draw calls and renders nothing. Queries ended on it are stamped with the clock.</summary>
    public class DeviceContext : ComObject
    {
        public InputAssemblerWrapper InputAssembler { get; } = new InputAssemblerWrapper();
        public OutputMergerWrapper OutputMerger { get; } = new OutputMergerWrapper();
        public RasterizerWrapper Rasterizer { get; } = new RasterizerWrapper();
        public StreamOutputWrapper StreamOutput { get; } = new StreamOutputWrapper();

        public void Draw(int vertexCount, int startVertexLocation) { }
        public void DrawIndexed(int indexCount, int startIndexLocation, int baseVertexLocation) { }
        public void DrawAuto() { }
        public void Flush() { }
        public void ClearRenderTargetView(RenderTargetView view, Color4 color) { }
        public void ClearDepthStencilView(DepthStencilView view, DepthStencilClearFlags flags, float depth, byte stencil) { }
        public void ResolveSubresource(Resource source, int sourceSubresource, Resource destination, int destinationSubresource, Format format) { }

        /// <summary>
        /// The destination gets the source's own array, not a copy, so both resources then share
        /// Contents. Direct3D copies the data into the destination.
        /// </summary>
        public void CopyResource(Resource source, Resource destination) { destination.Contents = source.Contents; }

        public DataBox MapSubresource(Resource resource, int subresource, MapMode mode, MapFlags flags)
        {
            var t = resource as Texture2D;
            // The row pitch is always Width × 16 bytes, one four-float texel, whatever the Format.
            // For example, Width 256 and Height 4 give a pitch of 4096 and a size of 16384 bytes.
            // A buffer gets pitch 0 and the length of its Contents. Direct3D sets the pitch from
            // the format and the driver.
            int pitch = t != null ? t.Description.Width * 16 : 0;
            long size = t != null ? (long)pitch * t.Description.Height : resource.Contents != null ? resource.Contents.Length : 0;
            var data = new DataStream(size, true, true);
            if (resource.Contents != null) data.Write(resource.Contents, 0, (int)Math.Min(size, resource.Contents.Length));
            data.Position = 0;
            return new DataBox(pitch, (int)size, data);
        }

        /// <summary>
        /// Bytes written into a mapped stream are never copied back into Contents, so mapping for a
        /// write changes nothing here, unlike Direct3D.
        /// </summary>
        public void UnmapSubresource(Resource resource, int subresource) { }

        public void Begin(Asynchronous data) { data.Began = Stopwatch.GetTimestamp(); }
        public void End(Asynchronous data) { data.Ended = Stopwatch.GetTimestamp(); }

        public T GetData<T>(Asynchronous data) where T : struct
        {
            var s = GetData(data);
            return s.Read<T>();
        }

        /// <summary>A timestamp query gives its tick; a disjoint query gives the frequency and "not disjoint".</summary>
        public DataStream GetData(Asynchronous data)
        {
            var s = new DataStream(16, true, true);
            var q = data as Query;
            if (q != null && q.Description.Type == QueryType.TimestampDisjoint) { s.Write((ulong)Stopwatch.Frequency); s.Write(0UL); }
            else { s.Write((ulong)data.Ended); s.Write(0UL); }
            s.Position = 0;
            return s;
        }
    }

    public abstract class Asynchronous : ComObject
    {
        internal long Began, Ended;
    }

    public class QueryDescription
    {
        public QueryDescription(QueryType type, QueryFlags flags) { Type = type; Flags = flags; }
        public QueryType Type { get; set; }
        public QueryFlags Flags { get; set; }
    }

    public class Query : Asynchronous
    {
        public Query(Device device, QueryDescription description) { Description = description; }
        public QueryDescription Description { get; private set; }
    }

    public abstract class Resource : ComObject
    {
        /// <summary>The bytes the resource was created with (or copied into it).</summary>
        internal byte[] Contents;

        internal static byte[] Bytes(DataStream data)
        {
            if (data == null) return null;
            var b = new byte[data.Length];
            long p = data.Position; data.Position = 0; data.Read(b, 0, b.Length); data.Position = p;
            return b;
        }
    }

    public struct BufferDescription
    {
        public BufferDescription(int sizeInBytes, ResourceUsage usage, BindFlags bindFlags, CpuAccessFlags cpuAccessFlags, ResourceOptionFlags optionFlags, int structureByteStride)
        {
            SizeInBytes = sizeInBytes; Usage = usage; BindFlags = bindFlags; CpuAccessFlags = cpuAccessFlags; OptionFlags = optionFlags; StructureByteStride = structureByteStride;
        }
        public int SizeInBytes { get; set; }
        public ResourceUsage Usage { get; set; }
        public BindFlags BindFlags { get; set; }
        public CpuAccessFlags CpuAccessFlags { get; set; }
        public ResourceOptionFlags OptionFlags { get; set; }
        public int StructureByteStride { get; set; }
    }

    public class Buffer : Resource
    {
        public Buffer(Device device, BufferDescription description) { Description = description; }
        /// <summary>
        /// Contents takes all of the stream's bytes from position 0, whatever sizeInBytes says, and
        /// the stream's Position is restored afterwards. Direct3D reads SizeInBytes bytes.
        /// </summary>
        public Buffer(Device device, DataStream data, BufferDescription description) { Description = description; Contents = Bytes(data); }
        public Buffer(Device device, int sizeInBytes, ResourceUsage usage, BindFlags bindFlags, CpuAccessFlags accessFlags, ResourceOptionFlags optionFlags, int structureByteStride)
            : this(device, new BufferDescription(sizeInBytes, usage, bindFlags, accessFlags, optionFlags, structureByteStride)) { }
        public Buffer(Device device, DataStream data, int sizeInBytes, ResourceUsage usage, BindFlags bindFlags, CpuAccessFlags accessFlags, ResourceOptionFlags optionFlags)
            : this(device, data, new BufferDescription(sizeInBytes, usage, bindFlags, accessFlags, optionFlags, 0)) { }
        public Buffer(Device device, DataStream data, int sizeInBytes, ResourceUsage usage, BindFlags bindFlags, CpuAccessFlags accessFlags, ResourceOptionFlags optionFlags, int structureByteStride)
            : this(device, data, new BufferDescription(sizeInBytes, usage, bindFlags, accessFlags, optionFlags, structureByteStride)) { }
        public BufferDescription Description { get; private set; }
    }

    public struct Texture2DDescription
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int MipLevels { get; set; }
        public int ArraySize { get; set; }
        public Format Format { get; set; }
        public SampleDescription SampleDescription { get; set; }
        public ResourceUsage Usage { get; set; }
        public BindFlags BindFlags { get; set; }
        public CpuAccessFlags CpuAccessFlags { get; set; }
        public ResourceOptionFlags OptionFlags { get; set; }
    }

    public class Texture2D : Resource
    {
        public Texture2D(Device device, Texture2DDescription description) { Description = description; }
        /// <summary>
        /// The rectangle's pitch is ignored, and the bytes are kept as one block.
        /// </summary>
        public Texture2D(Device device, Texture2DDescription description, DataRectangle data) { Description = description; Contents = Bytes(data.Data); }
        public Texture2DDescription Description { get; private set; }
    }

    public struct ShaderResourceViewDescription
    {
        public Format Format { get; set; }
        public ShaderResourceViewDimension Dimension { get; set; }
        public int MipLevels { get; set; }
        public int MostDetailedMip { get; set; }
    }

    public class ShaderResourceView : ComObject
    {
        public ShaderResourceView(Device device, Resource resource) { Resource = resource; }
        /// <summary>
        /// The view description is ignored, so the view always covers the whole resource as given.
        /// </summary>
        public ShaderResourceView(Device device, Resource resource, ShaderResourceViewDescription description) { Resource = resource; }
        public Resource Resource { get; private set; }
    }

    public class RenderTargetView : ComObject
    {
        public RenderTargetView(Device device, Resource resource) { Resource = resource; }
        public Resource Resource { get; private set; }
    }

    public class DepthStencilView : ComObject
    {
        public DepthStencilView(Device device, Resource resource) { Resource = resource; }
        public Resource Resource { get; private set; }
    }

    public struct RenderTargetBlendDescription
    {
        public bool BlendEnable { get; set; }
        public BlendOption SourceBlend { get; set; }
        public BlendOption DestinationBlend { get; set; }
        public BlendOperation BlendOperation { get; set; }
        public BlendOption SourceBlendAlpha { get; set; }
        public BlendOption DestinationBlendAlpha { get; set; }
        public BlendOperation BlendOperationAlpha { get; set; }
        public ColorWriteMaskFlags RenderTargetWriteMask { get; set; }
    }

    public class BlendStateDescription
    {
        public bool AlphaToCoverageEnable { get; set; }
        public bool IndependentBlendEnable { get; set; }
        public RenderTargetBlendDescription[] RenderTargets { get; } = new RenderTargetBlendDescription[8];
    }

    public class BlendState : ComObject
    {
        public BlendStateDescription Description { get; private set; }
        public static BlendState FromDescription(Device device, BlendStateDescription description) { return new BlendState { Description = description }; }
    }

    public class RasterizerStateDescription
    {
        public FillMode FillMode { get; set; }
        public CullMode CullMode { get; set; }
        public bool IsFrontCounterclockwise { get; set; }
        public bool IsMultisampleEnabled { get; set; }
        public bool IsAntialiasedLineEnabled { get; set; }
    }

    public class RasterizerState : ComObject
    {
        public RasterizerStateDescription Description { get; private set; }
        public static RasterizerState FromDescription(Device device, RasterizerStateDescription description) { return new RasterizerState { Description = description }; }
    }

    public struct Viewport
    {
        public Viewport(float x, float y, float width, float height, float minZ, float maxZ) { X = x; Y = y; Width = width; Height = height; MinZ = minZ; MaxZ = maxZ; }
        public float X, Y, Width, Height, MinZ, MaxZ;
    }

    public struct VertexBufferBinding
    {
        public VertexBufferBinding(Buffer vertexBuffer, int stride, int offset) { Buffer = vertexBuffer; Stride = stride; Offset = offset; }
        public Buffer Buffer { get; set; }
        public int Stride { get; set; }
        public int Offset { get; set; }
    }

    public struct StreamOutputBufferBinding
    {
        public StreamOutputBufferBinding(Buffer buffer, int offset) { Buffer = buffer; Offset = offset; }
        public Buffer Buffer { get; set; }
        public int Offset { get; set; }
    }

    public struct InputElement
    {
        public InputElement(string name, int index, Format format, int offset, int slot) { SemanticName = name; SemanticIndex = index; Format = format; AlignedByteOffset = offset; Slot = slot; }
        public string SemanticName { get; set; }
        public int SemanticIndex { get; set; }
        public Format Format { get; set; }
        public int AlignedByteOffset { get; set; }
        public int Slot { get; set; }
    }

    public class InputLayout : ComObject
    {
        public InputLayout(Device device, D3DCompiler.ShaderSignature shaderSignature, InputElement[] elements) { Elements = elements; }
        public InputElement[] Elements { get; private set; }
    }

    /// <summary>An effect as a set of named techniques and variables; applying a pass changes nothing.</summary>
    public class Effect : ComObject
    {
        public Effect(Device device, D3DCompiler.ShaderBytecode data) { }
        /// <summary>
        /// Any name gives a technique, so a misspelt name is never reported. SlimDX returns a
        /// technique whose IsValid is false.
        /// </summary>
        public EffectTechnique GetTechniqueByName(string name) { return new EffectTechnique(name); }
        public EffectVariable GetVariableByName(string name) { return new EffectVariable(name); }
    }

    public struct TechniqueDescription
    {
        public string Name { get; set; }
        public int PassCount { get; set; }
    }

    public struct PassDescription
    {
        public string Name { get; set; }
        public D3DCompiler.ShaderSignature Signature { get; set; }
    }

    public class EffectTechnique
    {
        internal EffectTechnique(string name) { Description = new TechniqueDescription { Name = name, PassCount = 1 }; }
        public TechniqueDescription Description { get; private set; }
        /// <summary>
        /// The index is ignored, and the pass is named after its technique and has an empty
        /// signature. Every technique also reports PassCount 1, whatever the effect file holds.
        /// </summary>
        public EffectPass GetPassByIndex(int index) { return new EffectPass(Description.Name); }
    }

    public class EffectPass
    {
        internal EffectPass(string technique) { Description = new PassDescription { Name = technique, Signature = new D3DCompiler.ShaderSignature() }; }
        public PassDescription Description { get; private set; }
        public void Apply(DeviceContext context) { }
    }

    public class EffectVariable
    {
        internal EffectVariable(string name) { Name = name; }
        public string Name { get; private set; }
        public EffectScalarVariable AsScalar() { return new EffectScalarVariable(Name); }
        public EffectVectorVariable AsVector() { return new EffectVectorVariable(Name); }
        public EffectResourceVariable AsResource() { return new EffectResourceVariable(Name); }
    }

    /// <summary>Holds the last value set, as the effect's constant buffer would.</summary>
    public class EffectScalarVariable : EffectVariable
    {
        internal EffectScalarVariable(string name) : base(name) { }
        public object Value { get; private set; }
        public void Set(float value) { Value = value; }
        public void Set(int value) { Value = value; }
        public void Set(uint value) { Value = value; }
        public void Set(bool value) { Value = value; }
        public void Set(float[] value) { Value = value; }
        public void Set(int[] value) { Value = value; }
    }

    public class EffectVectorVariable : EffectVariable
    {
        internal EffectVectorVariable(string name) : base(name) { }
        public object Value { get; private set; }
        public void Set(Vector4 value) { Value = value; }
        public void Set(Color4 value) { Value = value; }
        public void Set(Vector4[] value) { Value = value; }
    }

    public class EffectResourceVariable : EffectVariable
    {
        internal EffectResourceVariable(string name) : base(name) { }
        public ShaderResourceView Resource { get; private set; }
        public void SetResource(ShaderResourceView view) { Resource = view; }
    }
}

namespace SlimDX.D3DCompiler
{
    public class ShaderSignature : ComObject { }

    public enum ShaderFlags { None = 0 }

    public enum EffectFlags { None = 0 }

    /// <summary>Compiled shader code: here the effect file's bytes as read, since nothing is compiled or drawn.</summary>
    public class ShaderBytecode : ComObject
    {
        ShaderBytecode(byte[] data) { Data = data; }
        public byte[] Data { get; private set; }
        /// <summary>
        /// The profile and flags are ignored, and a file that would not compile is accepted as long
        /// as it can be read.
        /// </summary>
        public static ShaderBytecode CompileFromFile(string fileName, string profile, ShaderFlags shaderFlags, EffectFlags effectFlags) { return new ShaderBytecode(System.IO.File.ReadAllBytes(fileName)); }
    }
}

namespace SlimDX.Direct3D11
{
    public class PixelShader : ComObject { }
}
