/*
 * Builds Direct3D 11 vertex and index buffers for map geometry on the shared Renderer.device. Each
 * object keeps those buffers together with the counts, topology and formats that a draw call
 * needs. GISGeometry and GISGeometry4D pack per-vertex arrays into a DataStream: integer
 * longitude, latitude and ID, plus altitude, time, duration and extra fields in the 4D variants.
 * The stream is then rewound, copied into a GPU buffer and released. MeshDatasetGeometry wraps
 * streams the caller supplies, OverlayPrimitiveGeometry builds one fixed-size vertex, and
 * LabelGeometry is an abstract holder that subclasses fill. In every class Dispose releases the
 * buffers once and is a no-op after that; VertexBuffer must already be assigned, because it is
 * disposed without a null check.
 */
using System;
using System.Linq;
using SlimDX;
using SlimDX.Direct3D11;
using SlimDX.DXGI;
using Device = SlimDX.Direct3D11.Device;
using Resource = SlimDX.Direct3D11.Resource;
using MapFlags = SlimDX.Direct3D11.MapFlags;
using Buffer = SlimDX.Direct3D11.Buffer;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;


namespace GURU2.Rendering
{
    /// <summary>
    /// Holds one vertex buffer of 12-byte vertices and, for Lines and Triangles, an index buffer.
    /// It can be built either from typed per-vertex arrays or from bytes that are already packed.
    /// </summary>
    public class GISGeometry : IDisposable
    {
        /// <summary>
        /// Both constructors leave this at int32, whatever width was passed in, and that is the
        /// width the 12-byte layout and VertexBufferIDFormat describe.
        /// </summary>
        public IndexBitWidth IDBitWidth;
        /// <summary>
        /// The -1 values mark a geometry that is not yet set. Each constructor sets VertexCount and
        /// VertexSize. PrimitiveCount and PrimitiveTopology are set only for the Points, Lines and
        /// Triangles cases; for any other topology value they stay -1 and Undefined.
        /// </summary>
        public int VertexCount = -1;
        public int VertexSize = -1;
        public int PrimitiveCount = -1;
        public PrimitiveTopology PrimitiveTopology = PrimitiveTopology.Undefined;
        public Buffer VertexBuffer = null;
        /// <summary>
        /// Both constructors overwrite this default with R32_UInt to match the 4-byte ID written
        /// into each vertex.
        /// </summary>
        public Format VertexBufferIDFormat = Format.R8_UInt;
        public Buffer IndexBuffer = null;
        /// <summary>
        /// For Points this stays R8_UInt and IndexBuffer stays null, so a null IndexBuffer, not
        /// this format, is what marks a geometry drawn without indices.
        /// </summary>
        public Format IndexBufferFormat = Format.R8_UInt;

        // Track whether Dispose has been called.
        private bool disposed = false;
        // Instantiate a SafeHandle instance.
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);

        /// <summary>
        /// VLatitude.Length sets the vertex count, so VLongitude and VGISID must be at least that
        /// long or the write loop throws. PIndices is dereferenced for Lines and Triangles, so it
        /// is required there. For Points it is never read and may be null.
        /// </summary>
        public GISGeometry(GISTopology Topology, IndexBitWidth IDWidth, int[] VLatitude, int[] VLongitude, int[] VGISID, int[] PIndices = null)
        {
            VertexCount = VLatitude.Length;
            IDBitWidth = IDWidth;
            switch (Topology)
            {
                case GISTopology.Points:
                    PrimitiveCount = VLatitude.Length;
                    break;
                case GISTopology.Lines:
                    // Integer division drops any leftover index: 7 indices give 3 lines, while all
                    // 7 values are still uploaded below.
                    PrimitiveCount = PIndices.Length / 2;
                    break;
                case GISTopology.Triangles:
                    PrimitiveCount = PIndices.Length / 3;
                    break;
            }
            // This replaces the IDWidth stored above, so the ID switch in the vertex loop takes
            // the int32 case and every vertex stays exactly VertexSize bytes.
            IDBitWidth = IndexBitWidth.int32;
            // 4 + 4 + 4 = 12 bytes, holding longitude, latitude and ID. For example, 1000 vertices
            // give a 12000-byte buffer.
            VertexSize = sizeof(int) * 2 + sizeof(uint);
            VertexBufferIDFormat = Format.R32_UInt;
            switch (Topology)
            {
                case GISTopology.Points:
                    PrimitiveTopology = PrimitiveTopology.PointList;
                    break;
                case GISTopology.Lines:
                    PrimitiveTopology = PrimitiveTopology.LineList;
                    break;
                case GISTopology.Triangles:
                    PrimitiveTopology = PrimitiveTopology.TriangleList;
                    break;
            }

            int vertexBufferSize = VertexCount * VertexSize;
            // Default usage with no CPU access means the GPU reads the buffer and the CPU cannot
            // map it. Its contents come only from the initial data passed at creation, so changing
            // the geometry means building a new object.
            var bd = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = vertexBufferSize,
                StructureByteStride = VertexSize
            };
            var vertexDatastream = new DataStream(vertexBufferSize, true, true);
            for (int i = 0; i < VertexCount; i++)
            {
                // Longitude is written before latitude, the reverse of the parameter order; this
                // written order is the layout anything reading the buffer sees at byte offsets 0
                // and 4, with the ID at 8.
                vertexDatastream.Write(VLongitude[i]);
                vertexDatastream.Write(VLatitude[i]);
                switch (IDBitWidth)
                {
                    case IndexBitWidth.int8:
                        vertexDatastream.Write((byte)VGISID[i]);
                        break;
                    case IndexBitWidth.int16:
                        vertexDatastream.Write((ushort)VGISID[i]);
                        break;
                    case IndexBitWidth.int32:
                        vertexDatastream.Write((uint)VGISID[i]);
                        break;
                }
            }
            // After the writes the stream position sits at the end. Rewinding to 0 makes the
            // buffer's initial data start at vertex 0.
            vertexDatastream.Position = 0;
            VertexBuffer = new Buffer(Renderer.device, vertexDatastream, bd);
            // Direct3D copies the initial data when the buffer is created, so the stream can be
            // released right away.
            vertexDatastream.Dispose();

            //Index buffer isn't used for points
            if (Topology != GISTopology.Points)
            {
                int indexBufferSize;
                // 16-bit indices are used when every vertex number fits in a ushort. For example,
                // 40000 vertices and 600 indices give R16_UInt and 1200 bytes, while 70000
                // vertices give R32_UInt and 2400 bytes. Index values are assumed to be below
                // VertexCount; the cast keeps only their low bits.
                if (VertexCount < 65536)
                {
                    IndexBufferFormat = Format.R16_UInt;
                    indexBufferSize = PIndices.Length * 2;
                }
                else
                {
                    IndexBufferFormat = Format.R32_UInt;
                    indexBufferSize = PIndices.Length * 4;
                }
                var ibd = new BufferDescription()
                {
                    BindFlags = BindFlags.IndexBuffer,
                    Usage = ResourceUsage.Default,
                    CpuAccessFlags = CpuAccessFlags.None,
                    OptionFlags = ResourceOptionFlags.None,
                    SizeInBytes = indexBufferSize
                };
                var indexDatastream = new DataStream(indexBufferSize, true, true);
                // The branch follows the format chosen above, so each index takes 2 or 4 bytes and
                // the writes fill indexBufferSize exactly.
                switch (IndexBufferFormat)
                {
                    case Format.R16_UInt:
                        for (int i = 0; i < PIndices.Length; i++) indexDatastream.Write((ushort)PIndices[i]);
                        break;
                    case Format.R32_UInt:
                        for (int i = 0; i < PIndices.Length; i++) indexDatastream.Write((uint)PIndices[i]);
                        break;
                }

                indexDatastream.Position = 0;
                IndexBuffer = new Buffer(Renderer.device, indexDatastream, ibd);
                indexDatastream.Dispose();
            }
        }

        /// <summary>
        /// Takes bytes already laid out by the caller at VertexSize bytes per vertex. VertexCount
        /// is the integer quotient, so 1200 bytes at 12 bytes per vertex give 100 vertices.
        /// IndexBufferBytes is read as 4-byte indices and is required for Lines and Triangles.
        /// </summary>
        public GISGeometry(GISTopology Topology, int VertexSize, byte[] VertexBufferBytes, byte[] IndexBufferBytes = null)
        {
            this.VertexSize = VertexSize;
            VertexCount = VertexBufferBytes.Length / VertexSize;
            switch (Topology)
            {
                case GISTopology.Points:
                    PrimitiveCount = VertexCount;
                    break;
                case GISTopology.Lines:
                    // Bytes are turned into indices and then into primitives: 48 bytes are 12
                    // indices, which make 6 lines here or 4 triangles in the next case.
                    PrimitiveCount = IndexBufferBytes.Length / sizeof(int) / 2;
                    break;
                case GISTopology.Triangles:
                    PrimitiveCount = IndexBufferBytes.Length / sizeof(int) / 3;
                    break;
            }

            // These report 32-bit IDs whatever the supplied bytes actually contain, so the
            // caller's packing must match a 4-byte ID.
            IDBitWidth = IndexBitWidth.int32;
            VertexBufferIDFormat = Format.R32_UInt;
            switch (Topology)
            {
                case GISTopology.Points:
                    PrimitiveTopology = PrimitiveTopology.PointList;
                    break;
                case GISTopology.Lines:
                    PrimitiveTopology = PrimitiveTopology.LineList;
                    break;
                case GISTopology.Triangles:
                    PrimitiveTopology = PrimitiveTopology.TriangleList;
                    break;
            }

            // VertexBufferBytes.Length needs to be a whole multiple of VertexSize so that the
            // bytes written below equal this stream's size and the buffer's SizeInBytes.
            var Datastream = new DataStream(VertexCount * VertexSize, true, true);
            var bd = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = VertexSize * VertexCount,
                StructureByteStride = VertexSize
            };
            Datastream.Write(VertexBufferBytes, 0, VertexBufferBytes.Length);
            Datastream.Position = 0;
            VertexBuffer = new Buffer(Renderer.device, Datastream, bd);
            Datastream.Dispose();

            //Index buffer isn't used for points
            if (Topology != GISTopology.Points)
            {
                // This path always uses R32_UInt and never the 16-bit choice the array constructor
                // makes for small meshes, which is why PrimitiveCount above divides by
                // sizeof(int).
                IndexBufferFormat = Format.R32_UInt;
                var DatastreamI = new DataStream(IndexBufferBytes.Length, true, true);
                DatastreamI.Write(IndexBufferBytes, 0, IndexBufferBytes.Length);
                var ibd = new BufferDescription()
                {
                    BindFlags = BindFlags.IndexBuffer,
                    Usage = ResourceUsage.Default,
                    CpuAccessFlags = CpuAccessFlags.None,
                    OptionFlags = ResourceOptionFlags.None,
                    SizeInBytes = IndexBufferBytes.Length
                };
                // Rewinding makes the index buffer's initial data start at the first index rather
                // than at the end of the written bytes.
                DatastreamI.Position = 0;
                IndexBuffer = new Buffer(Renderer.device, DatastreamI, ibd);
                DatastreamI.Dispose();
            }
        }

        #region Explicit Resource Management

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// On the first call with disposing true, this releases the handle, the vertex buffer and,
        /// when present, the index buffer. With disposing false, the block only sets the flag, and
        /// any later call returns without doing anything.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    handle.Dispose();
                    // Both constructors assign VertexBuffer, so it is non-null for any object that
                    // finished construction.
                    VertexBuffer.Dispose();
                    // IndexBuffer stays null for Points, hence the check.
                    if (IndexBuffer != null) IndexBuffer.Dispose();
                }

                // Note disposing has been done.
                disposed = true;
            }
        }

        ~GISGeometry()
        {
        }
        #endregion
    }

    /// <summary>
    /// Like GISGeometry, but each vertex also carries a time and a duration. Three constructors
    /// build 20-, 24- and 32-byte vertices. Indices are always uploaded as 32-bit values, whatever
    /// the vertex count.
    /// </summary>
    public class GISGeometry4D : IDisposable
    {
        /// <summary>
        /// These fields mean the same as in GISGeometry, with -1 and Undefined until a constructor
        /// sets them.
        /// </summary>
        public IndexBitWidth IDBitWidth;
        public int VertexCount = -1;
        public int VertexSize = -1;
        public int PrimitiveCount = -1;
        public PrimitiveTopology PrimitiveTopology = PrimitiveTopology.Undefined;
        public Buffer VertexBuffer = null;
        public Format VertexBufferIDFormat = Format.R8_UInt;
        public Buffer IndexBuffer = null;
        public Format IndexBufferFormat = Format.R8_UInt;

        // Track whether Dispose has been called.
        private bool disposed = false;
        // Instantiate a SafeHandle instance.
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);
        //160 bit
        public GISGeometry4D(GISTopology Topology, IndexBitWidth IDWidth, Int32[] VLatitude, Int32[] VLongitude, Int32[] VGISID, UInt32[] VUnixTime, UInt32[] VDuration, Int32[] PIndices = null)
        {
            // This builds the 20-byte layout. VLatitude.Length sets the count, and VLongitude,
            // VGISID, VUnixTime and VDuration must each be at least that long. PIndices is needed
            // for Lines and Triangles only.
            VertexCount = VLatitude.Length;
            IDBitWidth = IDWidth;
            switch (Topology)
            {
                case GISTopology.Points:
                    PrimitiveCount = VLatitude.Length;
                    break;
                case GISTopology.Lines:
                    PrimitiveCount = PIndices.Length / 2;
                    break;
                case GISTopology.Triangles:
                    PrimitiveCount = PIndices.Length / 3;
                    break;
            }
            // The IDWidth stored above is replaced, so the ID is always written as 4 bytes and the
            // stride stays 20.
            IDBitWidth = IndexBitWidth.int32;
            // Five 4-byte fields make 20 bytes, at offsets 0 for longitude, 4 for latitude, 8 for
            // ID, 12 for time and 16 for duration. For example, 500 vertices give 10000 bytes.
            VertexSize = sizeof(Int32) * 2 + sizeof(Int32) * 2 + sizeof(uint); // 4x5 = 160
            VertexBufferIDFormat = Format.R32_UInt;
            switch (Topology)
            {
                case GISTopology.Points:
                    PrimitiveTopology = PrimitiveTopology.PointList;
                    break;
                case GISTopology.Lines:
                    PrimitiveTopology = PrimitiveTopology.LineList;
                    break;
                case GISTopology.Triangles:
                    PrimitiveTopology = PrimitiveTopology.TriangleList;
                    break;
            }

            var vds = new DataStream(VertexCount * VertexSize, true, true);
            var bd = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = VertexSize * VertexCount,
                StructureByteStride = VertexSize
            };
            for (int i = 0; i < VertexCount; i++)
            {
                // Longitude comes first, matching GISGeometry, so the first 12 bytes of each
                // vertex share that class's layout.
                vds.Write(VLongitude[i]);
                vds.Write(VLatitude[i]);
                switch (IDBitWidth)
                {
                    case IndexBitWidth.int8:
                        vds.Write((byte)VGISID[i]);
                        break;
                    case IndexBitWidth.int16:
                        vds.Write((UInt16)VGISID[i]);
                        break;
                    case IndexBitWidth.int32:
                        vds.Write((UInt32)VGISID[i]);
                        break;
                }
                // Time and duration follow the ID, filling offsets 12 and 16.
                vds.Write(VUnixTime[i]);
                vds.Write(VDuration[i]);
            }
            // Rewinding makes the buffer's initial data start at vertex 0.
            vds.Position = 0;
            VertexBuffer = new Buffer(Renderer.device, vds, bd);
            vds.Dispose();

            //Index buffer isn't used for points
            if (Topology != GISTopology.Points)
            {
                int IndexBufferByteSize;
                // Unlike GISGeometry, this never switches to 16-bit indices: 600 indices always
                // take 2400 bytes, even for a small mesh.
                IndexBufferFormat = Format.R32_UInt;
                IndexBufferByteSize = PIndices.Length * 4;
                var ids = new DataStream(IndexBufferByteSize, true, true);
                for (int i = 0; i < PIndices.Length; i++) ids.Write((UInt32)PIndices[i]);
                var ibd = new BufferDescription()
                {
                    BindFlags = BindFlags.IndexBuffer,
                    Usage = ResourceUsage.Default,
                    CpuAccessFlags = CpuAccessFlags.None,
                    OptionFlags = ResourceOptionFlags.None,
                    SizeInBytes = IndexBufferByteSize
                };

                ids.Position = 0;
                IndexBuffer = new Buffer(Renderer.device, ids, ibd);
                ids.Dispose();
            }
        }

        //192 bit
        public GISGeometry4D(GISTopology Topology, IndexBitWidth IDWidth, Int32[] VLatitude, Int32[] VLongitude, float[] VAltitude, Int32[] VGISID, UInt32[] VUnixTime, UInt32[] VDuration, Int32[] PIndices = null)
        {
            // This builds the 24-byte layout with a float altitude. VAltitude is indexed alongside
            // the other arrays and must be as long as VLatitude.
            VertexCount = VLatitude.Length;
            IDBitWidth = IDWidth;
            switch (Topology)
            {
                case GISTopology.Points:
                    PrimitiveCount = VLatitude.Length;
                    break;
                case GISTopology.Lines:
                    PrimitiveCount = PIndices.Length / 2;
                    break;
                case GISTopology.Triangles:
                    PrimitiveCount = PIndices.Length / 3;
                    break;
            }
            // Forcing int32 keeps the ID at 4 bytes, so the altitude-shifted layout below stays at
            // a fixed 24-byte stride.
            IDBitWidth = IndexBitWidth.int32;
            // Six 4-byte fields make 24 bytes. Altitude sits at offset 8, pushing ID to 12, time
            // to 16 and duration to 20.
            VertexSize = sizeof(Int32) * 2 + sizeof(float) + sizeof(Int32) * 2 + sizeof(uint); // 4x6 = 192
            VertexBufferIDFormat = Format.R32_UInt;
            switch (Topology)
            {
                case GISTopology.Points:
                    PrimitiveTopology = PrimitiveTopology.PointList;
                    break;
                case GISTopology.Lines:
                    PrimitiveTopology = PrimitiveTopology.LineList;
                    break;
                case GISTopology.Triangles:
                    PrimitiveTopology = PrimitiveTopology.TriangleList;
                    break;
            }

            var vds = new DataStream(VertexCount * VertexSize, true, true);
            var bd = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = VertexSize * VertexCount,
                StructureByteStride = VertexSize
            };
            for (int i = 0; i < VertexCount; i++)
            {
                vds.Write(VLongitude[i]);
                vds.Write(VLatitude[i]);
                // Altitude is written as a 4-byte float between latitude and ID, unlike the
                // integer coordinates before it.
                vds.Write(VAltitude[i]);
                switch (IDBitWidth)
                {
                    case IndexBitWidth.int8:
                        vds.Write((byte)VGISID[i]);
                        break;
                    case IndexBitWidth.int16:
                        vds.Write((UInt16)VGISID[i]);
                        break;
                    case IndexBitWidth.int32:
                        vds.Write((UInt32)VGISID[i]);
                        break;
                }
                vds.Write(VUnixTime[i]);
                vds.Write(VDuration[i]);
            }
            vds.Position = 0;
            VertexBuffer = new Buffer(Renderer.device, vds, bd);
            vds.Dispose();

            //Index buffer isn't used for points
            if (Topology != GISTopology.Points)
            {
                int IndexBufferByteSize;
                IndexBufferFormat = Format.R32_UInt;
                // Every index takes 4 bytes, matching the R32_UInt format just set.
                IndexBufferByteSize = PIndices.Length * 4;
                var ids = new DataStream(IndexBufferByteSize, true, true);
                for (int i = 0; i < PIndices.Length; i++) ids.Write((UInt32)PIndices[i]);
                var ibd = new BufferDescription()
                {
                    BindFlags = BindFlags.IndexBuffer,
                    Usage = ResourceUsage.Default,
                    CpuAccessFlags = CpuAccessFlags.None,
                    OptionFlags = ResourceOptionFlags.None,
                    SizeInBytes = IndexBufferByteSize
                };

                ids.Position = 0;
                IndexBuffer = new Buffer(Renderer.device, ids, ibd);
                ids.Dispose();
            }
        }

        //256 bit
        public GISGeometry4D(GISTopology Topology, IndexBitWidth IDWidth, Int32[] VLatitude, Int32[] VLongitude, float[] VAltitude, Int32[] VGISID, UInt32[] VSUBID, float[] VFLASH, UInt32[] VUnixTime, UInt32[] VDuration, Int32[] PIndices = null)
        {
            // This builds the 32-byte layout, which adds VSUBID and VFLASH. Both must be at least
            // VLatitude.Length long.
            VertexCount = VLatitude.Length;
            IDBitWidth = IDWidth;
            switch (Topology)
            {
                case GISTopology.Points:
                    PrimitiveCount = VLatitude.Length;
                    break;
                case GISTopology.Lines:
                    PrimitiveCount = PIndices.Length / 2;
                    break;
                case GISTopology.Triangles:
                    PrimitiveCount = PIndices.Length / 3;
                    break;
            }
            IDBitWidth = IndexBitWidth.int32;
            // Eight 4-byte fields make 32 bytes. For example, 2000 vertices give a 64000-byte
            // buffer.
            VertexSize = sizeof(Int32) * 2 + sizeof(float) + sizeof(Int32) * 2 + sizeof(uint) + sizeof(uint) + sizeof(float); // 4x8 = 256
            VertexBufferIDFormat = Format.R32_UInt;
            switch (Topology)
            {
                case GISTopology.Points:
                    PrimitiveTopology = PrimitiveTopology.PointList;
                    break;
                case GISTopology.Lines:
                    PrimitiveTopology = PrimitiveTopology.LineList;
                    break;
                case GISTopology.Triangles:
                    PrimitiveTopology = PrimitiveTopology.TriangleList;
                    break;
            }

            var vds = new DataStream(VertexCount * VertexSize, true, true);
            var bd = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = VertexSize * VertexCount,
                StructureByteStride = VertexSize
            };
            for (int i = 0; i < VertexCount; i++)
            {
                vds.Write(VLongitude[i]);
                vds.Write(VLatitude[i]);
                vds.Write(VAltitude[i]);
                switch (IDBitWidth)
                {
                    case IndexBitWidth.int8:
                        vds.Write((byte)VGISID[i]);
                        break;
                    case IndexBitWidth.int16:
                        vds.Write((UInt16)VGISID[i]);
                        break;
                    case IndexBitWidth.int32:
                        vds.Write((UInt32)VGISID[i]);
                        break;
                }
                vds.Write(VUnixTime[i]);
                vds.Write(VDuration[i]);
                // SUBID and FLASH are written last, after time and duration, even though the
                // parameters list them earlier. The offsets are longitude 0, latitude 4, altitude
                // 8, ID 12, time 16, duration 20, SUBID 24 and FLASH 28.
                vds.Write(VSUBID[i]);
                vds.Write(VFLASH[i]);
            }
            // Rewinding makes the buffer's initial data start at vertex 0.
            vds.Position = 0;
            VertexBuffer = new Buffer(Renderer.device, vds, bd);
            vds.Dispose();

            //Index buffer isn't used for points
            if (Topology != GISTopology.Points)
            {
                int IndexBufferByteSize;
                IndexBufferFormat = Format.R32_UInt;
                IndexBufferByteSize = PIndices.Length * 4;
                var ids = new DataStream(IndexBufferByteSize, true, true);
                for (int i = 0; i < PIndices.Length; i++) ids.Write((UInt32)PIndices[i]);
                var ibd = new BufferDescription()
                {
                    BindFlags = BindFlags.IndexBuffer,
                    Usage = ResourceUsage.Default,
                    CpuAccessFlags = CpuAccessFlags.None,
                    OptionFlags = ResourceOptionFlags.None,
                    SizeInBytes = IndexBufferByteSize
                };

                ids.Position = 0;
                IndexBuffer = new Buffer(Renderer.device, ids, ibd);
                ids.Dispose();
            }
        }

        #region Explicit Resource Management

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This follows the same rules as GISGeometry: a single release of the handle and buffers
        /// when disposing is true, with later calls skipped by the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    handle.Dispose();
                    VertexBuffer.Dispose();
                    // IndexBuffer is null for Points geometry, so it is disposed only when
                    // present.
                    if (IndexBuffer != null) IndexBuffer.Dispose();
                }
                disposed = true;
            }
        }

        ~GISGeometry4D()
        {
        }
        #endregion
    }

    /// <summary>
    /// Holds the vertex buffer, size and point width for label geometry, plus their disposal. The
    /// protected constructor sets nothing, so a subclass must assign VertexBuffer before Dispose
    /// runs, because Dispose(true) calls it without a null check.
    /// </summary>
    public abstract class LabelGeometry : IDisposable
    {
        /// <summary>
        /// Negative infinity marks a width that is not set; nothing in this class reads it.
        /// </summary>
        public float PointWidth = float.NegativeInfinity;
        public int VertexCount = -1;
        public int VertexSize = -1;
        /// <summary>
        /// Labels default to a point list, one vertex per primitive.
        /// </summary>
        public PrimitiveTopology PrimitiveTopology = PrimitiveTopology.PointList;
        public Buffer VertexBuffer = null;

        // Track whether Dispose has been called.
        private bool disposed = false;
        // Instantiate a SafeHandle instance.
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);
        protected LabelGeometry() { }
        #region Explicit Resource Management

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    handle.Dispose();
                    // There is no index buffer here; the vertex buffer is the only GPU resource
                    // this class releases.
                    VertexBuffer.Dispose();
                }

                // Note disposing has been done.
                disposed = true;
            }
        }

        ~LabelGeometry()
        {
        }
        #endregion
    }

    /// <summary>
    /// Wraps vertex and index data that the caller has already packed into DataStreams. The counts
    /// and size are taken as given, not derived from the data.
    /// </summary>
    public class MeshDatasetGeometry : IDisposable
    {
        /// <summary>
        /// VertexCount and VertexSize together set the vertex buffer's byte size in the
        /// constructor.
        /// </summary>
        public int VertexCount;// The number of vertices that compose the mesh
        public int VertexSize;// The number of bytes that compose each vertex
        public int PrimitiveCount;
        public DataStream VertexDatastream;
        public DataStream IndexDatastream;
        // Track whether Dispose has been called.
        private bool disposed = false;
        // Instantiate a SafeHandle instance.
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);

        public Buffer VertexBuffer = null;
        public Buffer IndexBuffer = null;
        public Format IndexBufferFormat = Format.R32_UInt;
        public TextureObject1D NextBeamAdjacency = null;
        public TextureObject1D PrevBeamAdjacency = null;

        public TextureObject2D ContiguousX = null;
        public TextureObject2D ContiguousY = null;
        private bool Cached = false;

        /// <summary>
        /// The streams are read but neither rewound nor disposed here, so their position and
        /// lifetime remain the caller's concern. Indices is optional; without it IndexBuffer stays
        /// null.
        /// </summary>
        public MeshDatasetGeometry(int VertexSize, int VertexCount, int PrimitiveCount, DataStream Vertices, DataStream Indices = null)
        {
            this.VertexSize = VertexSize;
            this.VertexCount = VertexCount;
            this.PrimitiveCount = PrimitiveCount;
            // SizeInBytes is VertexSize × VertexCount, for example 32 × 10000 = 320000, so
            // Vertices must supply at least that many bytes.
            var bd = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = VertexSize * VertexCount,
                StructureByteStride = VertexSize
            };
            VertexBuffer = new Buffer(Renderer.device, Vertices, bd);
            if (Indices != null)
            {
                // The index buffer size is the whole stream length. IndexBufferFormat keeps its
                // R32_UInt default, so Indices must hold 4-byte indices; for example, 3000
                // triangles make 9000 indices and 36000 bytes.
                var bdi = new BufferDescription()
                {
                    BindFlags = BindFlags.IndexBuffer,
                    Usage = ResourceUsage.Default,
                    CpuAccessFlags = CpuAccessFlags.None,
                    OptionFlags = ResourceOptionFlags.None,
                    SizeInBytes = (int)Indices.Length
                };
                IndexBuffer = new Buffer(Renderer.device, Indices, bdi);
            }
        }

        #region Explicit Resource Management

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the vertex buffer's SizeInBytes is counted, for example 320000 for 10000 vertices
        /// of 32 bytes; IndexBuffer is not included.
        /// </summary>
        public long GetMemoryUsageBytes()
        {
            long MemoryUsageBytes = 0;
            MemoryUsageBytes += VertexBuffer.Description.SizeInBytes;
            return MemoryUsageBytes;
        }

        private void FreeVertexBuffer()
        {
            // Clearing Cached and disposing happen under a lock on the buffer object, so any other
            // code locking the same object sees both steps together.
            lock (VertexBuffer)
            {
                Cached = false;
                VertexBuffer.Dispose();
            }
        }
       
        /// <summary>
        /// Unlike the other classes here, the buffers are released whether or not disposing is
        /// true. Only the handle depends on that flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    handle.Dispose();
                }
                VertexBuffer.Dispose();
                if (IndexBuffer != null) IndexBuffer.Dispose();
                disposed = true;
            }
        }

        ~MeshDatasetGeometry()
        {
        }
        #endregion
    }

    /// <summary>
    /// Builds one 48-byte vertex from five float arrays, drawn as a single point. It owns only that
    /// vertex buffer.
    /// </summary>
    public class OverlayPrimitiveGeometry : IDisposable
    {
        public int VertexCount = -1;
        public int VertexSize = -1;
        public PrimitiveTopology PrimitiveTopology = PrimitiveTopology.PointList;
        public Buffer VertexBuffer = null;

        public OverlayPrimitiveGeometry(float[] ScreenOrigin, float[] PointOffset, float[] Size, float[] SizeOffsetPoint, float[] Color)
        {
            {

                // 4 bytes × 6 × 2 = 48 bytes, which is room for 12 floats in the single vertex.
                VertexSize = 4 * 6 * 2;
                VertexCount = 1;
                var vds = new SlimDX.DataStream(VertexSize * VertexCount, true, true);
                var bd = new SlimDX.Direct3D11.BufferDescription()
                {
                    BindFlags = SlimDX.Direct3D11.BindFlags.VertexBuffer,
                    Usage = SlimDX.Direct3D11.ResourceUsage.Default,
                    CpuAccessFlags = SlimDX.Direct3D11.CpuAccessFlags.None,
                    OptionFlags = SlimDX.Direct3D11.ResourceOptionFlags.None,
                    SizeInBytes = VertexSize * VertexCount,
                    StructureByteStride = VertexSize
                };

                // The arrays are written whole and in this order. Their lengths must add up to 12
                // floats to fill the 48 bytes, for example 2 + 2 + 2 + 2 + 4, which puts Color at
                // offset 32.
                ScreenOrigin.ToList().ForEach(x => vds.Write(x));
                PointOffset.ToList().ForEach(x => vds.Write(x));
                Size.ToList().ForEach(x => vds.Write(x));
                SizeOffsetPoint.ToList().ForEach(x => vds.Write(x));
                Color.ToList().ForEach(x => vds.Write(x));

                // Rewinding makes the buffer's initial data start at ScreenOrigin's first float.
                vds.Position = 0;
                VertexBuffer = new SlimDX.Direct3D11.Buffer(Renderer.device, vds, bd);
            }
        }
        // Track whether Dispose has been called.
        private bool disposed = false;
        // Instantiate a SafeHandle instance.
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);

        #region Explicit Resource Management

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The first call with disposing true releases the handle and the vertex buffer; the flag
        /// makes any later call do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    handle.Dispose();
                    VertexBuffer.Dispose();
                }

                // Note disposing has been done.
                disposed = true;
            }
        }

        ~OverlayPrimitiveGeometry()
        {
        }
        #endregion
    }
}
