/*
 * Loads a binary font file of per-glyph signed distance fields into three textures and builds a
 * VectorLabelFactory from each glyph's character, width and height. The textures hold per-glyph
 * bounds, atlas texture coordinates, and one atlas of all distance fields. A glyph's record index
 * n ties everything together. Its bounds and coordinates sit at cell [n % RowSize, n / RowSize],
 * its distance field sits at that cell times Resolution, and the factory writes n as the font ID
 * into each vertex. The factory's generators each compute a start offset per label in their own
 * way, then run the same per-character loop that writes fixed-stride vertices into a buffer
 * created on Renderer.device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SlimDX;
using SlimDX.Direct3D11;
using Buffer = SlimDX.Direct3D11.Buffer;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.IO;


namespace GURU2.Rendering
{
    /// <summary>
    /// Everything is built once in the constructor from a single file, and the public fields are
    /// only assigned there.
    /// </summary>
    public class VectorFont
    {
        /// <summary>
        /// Replaced in the constructor by the part of the path after the last backslash.
        /// </summary>
        public string Name = "UNNAMED";
        public string Header;
        /// <summary>
        /// Filled from the file in this order: Version, then Resolution, Records and RowSize.
        /// Resolution is the side length of each glyph's square distance field, Records is the
        /// glyph count, and RowSize is the number of glyphs per atlas row.
        /// </summary>
        public int Version, Resolution, Records, RowSize;

        /// <summary>
        /// Glyph bounds (x1v, x2v, y1v, y2v), one texel per glyph cell.
        /// </summary>
        public TextureObject2D VTex;
        /// <summary>
        /// Glyph texture coordinates, remapped so that each one addresses its own glyph's region of
        /// DTex rather than a 0..1 range.
        /// </summary>
        public TextureObject2D TTex;
        /// <summary>
        /// Atlas of all distance fields, RowSize*Resolution by RowCount*Resolution values.
        /// </summary>
        public TextureObject2D DTex;

        /// <summary>
        /// Built from the glyph lists in record order, so its character IDs match the cell layout
        /// of the textures.
        /// </summary>
        public VectorLabelFactory labelFactory;

        public VectorFont(string file)
        {
            // FileMode.Open throws if the file does not exist. The reader is disposed at the end
            // of parsing, which also closes the file stream.
            BinaryReader br = new BinaryReader(new FileStream(file, FileMode.Open));
            // If the path has no backslash, LastIndexOf returns -1 and the whole path becomes the
            // name.
            Name = file.Substring(file.LastIndexOf('\\') + 1);
            Header = new string(br.ReadChars(4));
            Version = br.ReadInt32();
            Resolution = br.ReadInt32();
            Records = br.ReadInt32();
            RowSize = br.ReadInt32();
            // Rounds up so that a partial last row still gets a column. For example, Records 40
            // and RowSize 16 give 2.5, so RowCount is 3; the 8 unused cells stay zero.
            int RowCount = (int)Math.Ceiling((float)Records / RowSize);

            List<SignedDistanceField> s = new List<SignedDistanceField>();
            // Records are read back to back, so their position in the file is the glyph index n
            // used for every texture cell and font ID.
            for (int i = 0; i < Records; i++) s.Add(SignedDistanceField.FromReader(br, Resolution));
            br.Dispose();

            List<int> IDs = s.Select(x => x.ID).ToList();
            List<char> Chars = s.Select(x => x.Character).ToList();
            List<float> Widths = s.Select(x => x.Width).ToList();
            List<float> Heights = s.Select(x => x.Height).ToList();

            List<float> v_x1 = s.Select(x => x.x1v).ToList(), v_x2 = s.Select(x => x.x2v).ToList();
            List<float> v_y1 = s.Select(x => x.y1v).ToList(), v_y2 = s.Select(x => x.y2v).ToList();
            List<float> t_x1 = s.Select(x => x.x1t).ToList(), t_x2 = s.Select(x => x.x2t).ToList();
            List<float> t_y1 = s.Select(x => x.y1t).ToList(), t_y2 = s.Select(x => x.y2t).ToList();
            List<float[,]> DistanceFields = s.Select(x => x.Distances).ToList();

            // Each list becomes a [RowSize, RowCount] grid with glyph n at [n % RowSize, n /
            // RowSize]. The same layout is used for DTex below.
            float[,] VX1Tex = Make2D(v_x1, RowSize, RowCount);
            float[,] VX2Tex = Make2D(v_x2, RowSize, RowCount);
            float[,] VY1Tex = Make2D(v_y1, RowSize, RowCount);
            float[,] VY2Tex = Make2D(v_y2, RowSize, RowCount);

            float[,] TX1Tex = Make2D(t_x1, RowSize, RowCount);
            float[,] TX2Tex = Make2D(t_x2, RowSize, RowCount);
            float[,] TY1Tex = Make2D(t_y1, RowSize, RowCount);
            float[,] TY2Tex = Make2D(t_y2, RowSize, RowCount);


            // dw and dh are the fractions of the atlas taken by one cell along each axis. A
            // coordinate's first index uses dh and its second uses dw, because the grids are
            // indexed [RowSize, RowCount].
            float dw = 1.0f / RowCount;
            float dh = 1.0f / RowSize;
            for (int y = 0; y < RowSize; y++)
            {
                for (int x = 0; x < RowCount; x++)
                {
                    // Shifts a 0..1 coordinate into the cell's span. With RowSize 16, cell index 3
                    // and a stored value 0.5, this gives 3/16 + 0.5/16 = 0.21875.
                    TX1Tex[y, x] = y * dh + TX1Tex[y, x] * dh;
                    TX2Tex[y, x] = y * dh + TX2Tex[y, x] * dh;
                    TY1Tex[y, x] = x * dw + TY1Tex[y, x] * dw;
                    TY2Tex[y, x] = x * dw + TY2Tex[y, x] * dw;
                }
            }

            float maxval = float.NegativeInfinity, minval = float.PositiveInfinity;
            // One Resolution-square block per glyph cell. For example, RowSize 16, RowCount 3 and
            // Resolution 32 give a 512 by 96 array.
            float[,] DTex = new float[RowSize * Resolution, RowCount * Resolution];
            for (int n = 0; n < DistanceFields.Count; n++)
            {
                // These are the same cell indices Make2D uses, so a glyph's distance block lines
                // up with its bounds and texture coordinates.
                int xoffs = n % RowSize;
                int yoffs = n / RowSize;
                int xoffr = xoffs * Resolution;
                int yoffr = yoffs * Resolution;
                for (int i = 0; i < Resolution; i++) for (int k = 0; k < Resolution; k++)
                    {
                        // Copies the glyph's field with its first index along the RowSize axis,
                        // matching the [RowSize, RowCount] grids.
                        DTex[xoffr + i, yoffr + k] = DistanceFields[n][i, k];
                        if (DistanceFields[n][i, k] < 500.0f)
                        {
                            if (DistanceFields[n][i, k] < minval) minval = DistanceFields[n][i, k];
                            if (DistanceFields[n][i, k] > maxval) maxval = DistanceFields[n][i, k];
                        }
                    }
            }

            // The four arrays are handed over together in x1, x2, y1, y2 order; TTex below uses
            // the same order.
            VTex = new TextureObject2D(VX1Tex, VX2Tex, VY1Tex, VY2Tex);
            TTex = new TextureObject2D(TX1Tex, TX2Tex, TY1Tex, TY2Tex);
            // The "this." prefix is required because the local array named DTex hides the field.
            this.DTex = new TextureObject2D(DTex);

            // The three lists keep record order, which is what lets the factory use list position
            // as the glyph's atlas index.
            labelFactory = new VectorLabelFactory(Chars, Widths, Heights);
        }

        /// <summary>
        /// Fills column-major by RowSize: the first index runs 0..RowSize-1, then the second index
        /// advances. With RowSize 4, the value at position 6 lands at [2, 1]. Cells past the end of
        /// Values stay 0. Values longer than RowSize*RowCount would step past the second dimension
        /// and throw IndexOutOfRangeException.
        /// </summary>
        private static float[,] Make2D(List<float> Values, int RowSize, int RowCount)
        {
            float[,] output = new float[RowSize, RowCount];
            int Y = 0, X = 0;
            foreach (float value in Values)
            {
                output[X++, Y] = value;
                if (X == RowSize)
                {
                    Y++;
                    X = 0;
                }
            }
            return output;
        }
        /// <summary>
        /// Integer version of the same fill, with identical layout and bounds rules.
        /// </summary>
        private static int[,] Make2D(List<int> Values, int RowSize, int RowCount)
        {
            int[,] output = new int[RowSize, RowCount];
            int Y = 0, X = 0;
            foreach (int value in Values)
            {
                output[X++, Y] = value;
                if (X == RowSize)
                {
                    Y++;
                    X = 0;
                }
            }
            return output;
        }
    }

    /// <summary>
    /// Turns label text into per-character vertex buffers. Every label character must be a key of
    /// these dictionaries, because the generators use the indexer, which throws
    /// KeyNotFoundException for unknown characters.
    /// </summary>
    public class VectorLabelFactory
    {
        /// <summary>
        /// Maps a character to its record index in the font file, which is the glyph slot written
        /// as the font ID.
        /// </summary>
        private Dictionary<Char, int> CharacterIDs = new Dictionary<char, int>();
        private Dictionary<Char, float> CharacterWidths = new Dictionary<char, float>();
        /// <summary>
        /// A height of 0 marks a character that only advances the pen, such as one with no drawn
        /// shape. No vertex is emitted for it.
        /// </summary>
        private Dictionary<Char, float> CharacterHeights = new Dictionary<char, float>();

        /// <summary>
        /// The three lists are read in parallel by index, so Widths and Heights need at least as
        /// many entries as Characters.
        /// </summary>
        public VectorLabelFactory(List<char> Characters, List<float> Widths, List<float> Heights)
        {
            for (int i = 0; i < Characters.Count; i++)
            {
                // When a character appears more than once, the first pass adds it and the
                // unconditional assignments below overwrite it each time, so the last record with
                // that character wins.
                if (!CharacterIDs.ContainsKey(Characters[i]))
                {
                    CharacterIDs.Add(Characters[i], (Int16)i);
                    CharacterWidths.Add(Characters[i], Widths[i]);
                    CharacterHeights.Add(Characters[i], Heights[i]);
                }
                CharacterIDs[Characters[i]] = (short)i;
                CharacterWidths[Characters[i]] = Widths[i];
                CharacterHeights[Characters[i]] = Heights[i];
            }
        }

        /// <summary>
        /// Every label starts at the same offset (uXOff, uYOff), and characters advance to the
        /// right by their font widths. The three lists are read by label index, so LabelSizes and
        /// LabelTexts need at least Coordinates.Count entries.
        /// </summary>
        public PlaceLabelGeometry GeneratePlaceLabelVBO(List<double[]> Coordinates, List<float> LabelSizes, List<string> LabelTexts, float uXOff = 0, float uYOff = 0)
        {
            // Counts only characters with height above 0, since those are the only ones that get a
            // vertex. This sizes the buffer exactly.
            int CharCount = LabelTexts.Select(x => x.ToArray().Where(y => CharacterHeights[y] > 0).Count()).Sum();
            // Vertex layout, 32 bytes: int X, int Y, float xOff, float yOff, short scale, short
            // order, int font ID, float 0, int label index.
            int ByteStride = 32;

            // With no visible characters at all, no buffer is made and callers receive null.
            if (CharCount == 0) return null;

            // The stream is created both readable and writable, and sized to match SizeInBytes so
            // the buffer is filled completely.
            DataStream stream = new DataStream(CharCount * ByteStride, true, true);
            BufferDescription vbufDesc = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = ByteStride * CharCount,
                StructureByteStride = ByteStride
            };

            for (int i = 0; i < Coordinates.Count; i++)
            {
                // xOff and yOff are in unscaled font units, the same units as CharacterWidths. The
                // label's scale travels separately in the vertex.
                float xOff = 0.0f + uXOff, yOff = 0.0f + uYOff;
                // Scale is relative to a 12-unit size: LabelSizes 18 gives 1.5, which is written
                // below as 150.
                float size = LabelSizes[i] / 12.0f;

                char[] c = LabelTexts[i].ToCharArray();

                for (int j = 0; j < c.Length; j++)
                {
                    // Invisible characters still move the pen, so a space widens the gap without
                    // using a vertex slot.
                    if (CharacterHeights[c[j]] == 0)
                    {
                        xOff += CharacterWidths[c[j]];
                        continue;
                    }
                    // The coordinate is scaled and truncated to an int; 1.0 becomes 11930464. The
                    // Y factor is twice the X factor.
                    stream.Write((int)(Coordinates[i][0] * 11930464.711111112)); // X Vector for Mercator Quad Tree
                    stream.Write((int)(Coordinates[i][1] * 23860929.422222223)); // Y Vector for Mercator Quad Tree
                    stream.Write((float)xOff); // xOff (within Font)
                    stream.Write((float)yOff); // yOff (within Font)
                    stream.Write((Int16)(size * 100.0)); // Scale
                    // j counts every character, including skipped ones, so the order values of a
                    // label can have gaps.
                    stream.Write((Int16)j); // Ordering
                    stream.Write(CharacterIDs[c[j]]); // Font ID
                    stream.Write((float)0);
                    // The label index lets every character vertex be traced back to its entry in
                    // Coordinates and LabelTexts.
                    stream.Write(i);
                    xOff += CharacterWidths[c[j]];
                }
            }

            // Rewinds the written data so the Buffer constructor reads from the first vertex.
            stream.Position = 0;
            Buffer vertexBuffer = new Buffer(Renderer.device, stream, vbufDesc);
            // The data is already copied into the GPU buffer at creation, so the stream can be
            // released here.
            stream.Dispose();

            return new PlaceLabelGeometry(vertexBuffer, ByteStride, CharCount);
        }
        // Generates a label with support for unique per-character offsets
        public PlaceLabelGeometry GeneratePlaceLabelVBO(List<double[]> Coordinates, List<float> LabelSizes, List<string> LabelTexts, List<float> uXOff, List<float> uYOff)
        {
            // Same layout as the fixed-offset overload, but each label has its own start offset,
            // taken from uXOff[i] and uYOff[i].
            int CharCount = LabelTexts.Select(x => x.ToArray().Where(y => CharacterHeights[y] > 0).Count()).Sum();
            int ByteStride = 32;

            if (CharCount == 0) return null;

            DataStream stream = new DataStream(CharCount * ByteStride, true, true);
            BufferDescription vbufDesc = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = ByteStride * CharCount,
                StructureByteStride = ByteStride
            };

            for (int i = 0; i < Coordinates.Count; i++)
            {
                float size = LabelSizes[i] / 12.0f;
                // The offsets are divided by the label's scale. For example, uXOff 6 with
                // LabelSizes 24 (size 2) starts the text at font x 3. A LabelSizes of 0 makes this
                // division produce infinity, or NaN for 0/0.
                float xOff = 0.0f + uXOff[i] / size, yOff = 0.0f + uYOff[i] / size;

                char[] c = LabelTexts[i].ToCharArray();

                for (int j = 0; j < c.Length; j++)
                {
                    if (CharacterHeights[c[j]] == 0)
                    {
                        xOff += CharacterWidths[c[j]];
                        continue;
                    }
                    stream.Write((int)(Coordinates[i][0] * 11930464.711111112)); // X Vector for Mercator Quad Tree
                    stream.Write((int)(Coordinates[i][1] * 23860929.422222223)); // Y Vector for Mercator Quad Tree
                    stream.Write(xOff); // xOff (within Font)
                    stream.Write(yOff); // yOff (within Font)
                    stream.Write((Int16)(size * 100.0)); // Scale
                    stream.Write((Int16)j); // Ordering
                    stream.Write(CharacterIDs[c[j]]); // Font ID
                    stream.Write((float)0);
                    stream.Write(i);
                    xOff += CharacterWidths[c[j]];

                }
            }

            stream.Position = 0;
            Buffer vertexBuffer = new Buffer(Renderer.device, stream, vbufDesc);
            stream.Dispose();

            return new PlaceLabelGeometry(vertexBuffer, ByteStride, CharCount);
        }

        // Version that supports anchor point w/ 9 position support
        public PlaceLabelGeometry GeneratePlaceLabelVBO(List<double[]> Coordinates, List<float> LabelSizes, List<string> LabelTexts, List<LabelAnchorPoint> Anchors)
        {
            // Positions each label around its point according to Anchors[i]; the other steps match
            // the fixed-offset overload.
            int CharCount = LabelTexts.Select(x => x.ToArray().Where(y => CharacterHeights[y] > 0).Count()).Sum();
            int ByteStride = 32;

            if (CharCount == 0) return null;

            DataStream stream = new DataStream(CharCount * ByteStride, true, true);
            BufferDescription vbufDesc = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = ByteStride * CharCount,
                StructureByteStride = ByteStride
            };

            for (int i = 0; i < Coordinates.Count; i++)
            {
                // Full label width in font units, including zero-height characters, which is
                // needed for centering and right alignment.
                float width = GetStringWidth(LabelTexts[i]); // Full StringWidth
                float xOff = 0, yOff = 0;
                // Offsets are in font units, independent of size. With width 40, TopCenter gives
                // (-20, -10) and TopRight gives (-40, -10). Any anchor not listed keeps (0, 0), so
                // the text starts at the point.
                switch (Anchors[i])
                {
                    case LabelAnchorPoint.TopCenter:
                        xOff = (-0.5f * width);
                        yOff = -10;
                        break;
                    case LabelAnchorPoint.TopRight:
                        xOff = (-1f * width);
                        yOff = -10;
                        break;
                    case LabelAnchorPoint.BottomRight:
                        xOff = (-1f * width);
                        yOff = 0;
                        break;
                    case LabelAnchorPoint.MiddleLeft:
                        xOff = (0f);
                        yOff = -5;
                        break;
                    case LabelAnchorPoint.MiddleCenter:
                        xOff = (-0.5f * width);
                        yOff = -5;
                        break;
                }
                float size = LabelSizes[i] / 12.0f;

                char[] c = LabelTexts[i].ToCharArray();

                for (int j = 0; j < c.Length; j++)
                {
                    if (CharacterHeights[c[j]] == 0)
                    {
                        xOff += CharacterWidths[c[j]];
                        continue;
                    }
                    stream.Write((int)(Coordinates[i][0] * 11930464.711111112)); // X Vector for Mercator Quad Tree
                    stream.Write((int)(Coordinates[i][1] * 23860929.422222223)); // Y Vector for Mercator Quad Tree
                    stream.Write((float)xOff); // xOff (within Font)
                    stream.Write((float)yOff); // yOff (within Font)
                    stream.Write((Int16)(size * 100.0)); // Scale
                    stream.Write((Int16)j); // Ordering
                    stream.Write(CharacterIDs[c[j]]); // Font ID
                    stream.Write((float)0);
                    stream.Write(i);
                    xOff += CharacterWidths[c[j]];
                }
            }

            stream.Position = 0;
            Buffer vertexBuffer = new Buffer(Renderer.device, stream, vbufDesc);
            stream.Dispose();

            return new PlaceLabelGeometry(vertexBuffer, ByteStride, CharCount);
        }

        /// <summary>
        /// Places each label on a ring of radius Radii[i] around its point, in the direction
        /// AngleOffsets[i].
        /// </summary>
        public PlaceLabelGeometry GeneratePlaceLabelVBO(List<double[]> Coordinates, List<float> LabelSizes, List<string> LabelTexts, List<double> AngleOffsets, List<double> Radii)
        {
            int CharCount = LabelTexts.Select(x => x.ToArray().Where(y => CharacterHeights[y] > 0).Count()).Sum();
            int ByteStride = 32;

            if (CharCount == 0) return null;

            DataStream stream = new DataStream(CharCount * ByteStride, true, true);
            BufferDescription vbufDesc = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = ByteStride * CharCount,
                StructureByteStride = ByteStride
            };

            for (int i = 0; i < Coordinates.Count; i++)
            {
                float width = GetStringWidth(LabelTexts[i]);
                float xOff = 0.0f, yOff = 0.0f;
                // This overwrites entries in the caller's AngleOffsets list: NaN becomes 0 and
                // values are clamped to -180..180.
                if (double.IsNaN(AngleOffsets[i])) AngleOffsets[i] = 0;
                if (AngleOffsets[i] < -180) AngleOffsets[i] = -180;
                if (AngleOffsets[i] > 180) AngleOffsets[i] = 180;
                // The base vertical shift uses the raw label size, not size / 12. LabelSizes 12
                // gives -3.
                yOff = -1f * LabelSizes[i] / 4f;
                // At exactly 0 or ±180 the text is centered and shifted by 0.66 of the radius.
                // Other positive angles keep the left edge at the point; negative angles start at
                // -width so the text ends at the point.
                if (AngleOffsets[i] == 0)
                {
                    xOff = -0.5f * width;
                    yOff += (float)Radii[i] * 0.66f;
                }
                else if (AngleOffsets[i] == 180 || AngleOffsets[i] == -180)
                {
                    xOff = -0.5f * width;
                    yOff += (float)Radii[i] * -1f * 0.66f;
                }
                else if (AngleOffsets[i] > 0)
                {
                    // For example, angle 90 with radius 10 and LabelSizes 12 gives xOff 3.3 and a
                    // yOff of about -3, since the cosine term is about 0.
                    xOff += (float)(Math.Sin(GURU2.Utilities.AngleMath.Radians(AngleOffsets[i])) * Radii[i] * 0.33);
                    yOff += (float)(Math.Cos(GURU2.Utilities.AngleMath.Radians(AngleOffsets[i])) * Radii[i] * 0.66);
                }
                else if (AngleOffsets[i] < 0)
                {
                    xOff = -1 * width;
                    xOff += (float)(Math.Sin(GURU2.Utilities.AngleMath.Radians(AngleOffsets[i])) * Radii[i] * 0.33);
                    yOff += (float)(Math.Cos(GURU2.Utilities.AngleMath.Radians(AngleOffsets[i])) * Radii[i] * 0.66);
                }
                float size = LabelSizes[i] / 12.0f;

                char[] c = LabelTexts[i].ToCharArray();

                for (int j = 0; j < c.Length; j++)
                {
                    if (CharacterHeights[c[j]] == 0)
                    {
                        xOff += CharacterWidths[c[j]];
                        continue;
                    }
                    stream.Write((int)(Coordinates[i][0] * 11930464.711111112)); // X Vector for Mercator Quad Tree
                    stream.Write((int)(Coordinates[i][1] * 23860929.422222223)); // Y Vector for Mercator Quad Tree
                    stream.Write((float)xOff); // xOff (within Font)
                    stream.Write((float)yOff); // yOff (within Font)
                    stream.Write((Int16)(size * 100.0)); // Scale
                    stream.Write((Int16)j); // Ordering
                    stream.Write(CharacterIDs[c[j]]); // Font ID
                    stream.Write((float)0);
                    stream.Write(i);
                    xOff += CharacterWidths[c[j]];
                }
            }

            stream.Position = 0;
            Buffer vertexBuffer = new Buffer(Renderer.device, stream, vbufDesc);
            stream.Dispose();

            return new PlaceLabelGeometry(vertexBuffer, ByteStride, CharCount);
        }
        
        /// <summary>
        /// Same per-character layout as the place labels, plus the label's start time and duration,
        /// giving a 40-byte stride.
        /// </summary>
        public TemporalPlaceLabelGeometry GenerateTemporalPlaceLabelVBO(List<double[]> Coordinates, List<float> LabelSizes, List<string> LabelTexts, List<UInt32> UnixTimes, List<UInt32> Durations)
        {
            int CharCount = LabelTexts.Select(x => x.ToArray().Where(y => CharacterHeights[y] > 0).Count()).Sum();
            int ByteStride = 40;

            if (CharCount == 0) return null;

            DataStream stream = new DataStream(CharCount * ByteStride, true, true);
            BufferDescription vbufDesc = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = ByteStride * CharCount,
                StructureByteStride = ByteStride
            };
            // Tracks the latest UnixTimes[i] + Durations[i] among labels that produce at least one
            // vertex.
            UInt32 maxUTime = 0;

            for (int i = 0; i < Coordinates.Count; i++)
            {
                // Text starts 4 font units right of and below the point in offset terms, the same
                // start the dotted labels use for their text.
                float xOff = (4.0f), yOff = (4.0f);
                float size = LabelSizes[i] / 12.0f;

                char[] c = LabelTexts[i].ToCharArray();

                for (int j = 0; j < c.Length; j++)
                {
                    if (CharacterHeights[c[j]] == 0)
                    {
                        xOff += CharacterWidths[c[j]];
                        continue;
                    }
                    stream.Write((int)(Coordinates[i][0] * 11930464.711111112)); // X Vector for Mercator Quad Tree
                    stream.Write((int)(Coordinates[i][1] * 23860929.422222223)); // Y Vector for Mercator Quad Tree
                    stream.Write((float)xOff); // xOff (within Font)
                    stream.Write((float)yOff); // yOff (within Font)
                    stream.Write((Int16)(size * 100.0)); // Scale
                    stream.Write((Int16)j); // Ordering
                    stream.Write(CharacterIDs[c[j]]); // Font ID
                    stream.Write((float)0);
                    stream.Write(i);

                    stream.Write(UnixTimes[i]);
                    stream.Write(Durations[i]);
                    if (UnixTimes[i] + Durations[i] > maxUTime) maxUTime = UnixTimes[i] + Durations[i];

                    xOff += CharacterWidths[c[j]];
                }
            }

            stream.Position = 0;
            Buffer vertexBuffer = new Buffer(Renderer.device, stream, vbufDesc);
            stream.Dispose();

            // The time span is measured from the first label's time. For example, times 100 and
            // 150 with durations 20 and 30 give a maximum of 180 and a span of 80. UnixTimes[0]
            // must exist, which holds whenever CharCount is above 0.
            return new TemporalPlaceLabelGeometry(vertexBuffer, ByteStride, CharCount, UnixTimes[0], maxUTime - UnixTimes[0]);
        }

        /// <summary>
        /// Emits one extra bullet vertex per label before its text. There is no null return for an
        /// empty input here.
        /// </summary>
        public PlaceLabelGeometry GenerateDottedPlaceLabelVBO(List<double[]> Coordinates, List<float> LabelSizes, List<string> LabelTexts)
        {
            // One added slot per coordinate reserves room for each label's bullet, so the buffer
            // holds visible characters plus bullets.
            int CharCount = LabelTexts.Select(x => x.ToArray().Where(y => CharacterHeights[y] > 0).Count()).Sum() + Coordinates.Count;
            int ByteStride = 32;

            DataStream stream = new DataStream(CharCount * ByteStride, true, true);
            BufferDescription vbufDesc = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = ByteStride * CharCount,
                StructureByteStride = ByteStride
            };


            for (int i = 0; i < Coordinates.Count; i++)
            {
                // The bullet is drawn 1.5 times the text scale. LabelSizes 12 gives a bullet scale
                // of 150 against a text scale of 100.
                float sizefac = 1.5f;
                float size = LabelSizes[i] / 12.0f * sizefac;

                // Bullet point for each street- default: value 829
                stream.Write((int)(Coordinates[i][0] * 11930464.711111112)); // X Vector for Mercator Quad Tree
                stream.Write((int)(Coordinates[i][1] * 23860929.422222223)); // Y Vector for Mercator Quad Tree
                // The bullet offset scales with sizefac, giving (-2.25, -4.5) in font units.
                stream.Write((float)(-1.5f * sizefac)); // xOff (within Font)
                stream.Write((float)(-3f * sizefac)); // yOff (within Font)
                stream.Write((Int16)(size * 100.0)); // Scale
                stream.Write((Int16)0); // Ordering
                // Written as a literal slot index rather than through CharacterIDs, so it points
                // at glyph record 829 whatever that glyph is.
                stream.Write(829); // Font ID
                stream.Write((float)0);
                stream.Write(i);

                // Street Name- caller can change xOff and yOff to control where the displayed text appears for each street.
                float xOff = (4.0f), yOff = (4.0f);
                // Resets the scale to the plain text size after the bullet's enlarged one.
                size = LabelSizes[i] / 12.0f;

                char[] c = LabelTexts[i].ToCharArray();

                for (int j = 0; j < c.Length; j++)
                {
                    if (CharacterHeights[c[j]] == 0)
                    {
                        xOff += CharacterWidths[c[j]];
                        continue;
                    }
                    stream.Write((int)(Coordinates[i][0] * 11930464.711111112)); // X Vector for Mercator Quad Tree
                    stream.Write((int)(Coordinates[i][1] * 23860929.422222223)); // Y Vector for Mercator Quad Tree
                    stream.Write((float)xOff); // xOff (within Font)
                    stream.Write((float)yOff); // yOff (within Font)
                    stream.Write((Int16)(size * 100.0)); // Scale
                    // The first text character also gets order 0, the same as the bullet.
                    stream.Write((Int16)j); // Ordering
                    stream.Write(CharacterIDs[c[j]]); // Font ID
                    stream.Write((float)0);
                    stream.Write(i);
                    xOff += CharacterWidths[c[j]];
                }
            }

            stream.Position = 0;
            Buffer vertexBuffer = new Buffer(Renderer.device, stream, vbufDesc);
            stream.Dispose();

            return new PlaceLabelGeometry(vertexBuffer, ByteStride, CharCount);
        }
        
        /// <summary>
        /// Builds one label at a float Origin, with an extra Offset added to the anchor position.
        /// </summary>
        public StaticLabelGeometry GenerateStaticLabelVBO(float[] Origin, float[] Offset, string Text, float Size, LabelAnchorPoint Anchor)
        {
            float width = GetStringWidth(Text); // Full StringWidth
            // A text with no visible characters gives CharCount 0, and null is returned.
            int CharCount = Text.ToCharArray().Where(y => CharacterHeights[y] > 0).Count();
            int ByteStride = 32;

            if (CharCount == 0) return null;

            DataStream stream = new DataStream(CharCount * ByteStride, true, true);
            BufferDescription vbufDesc = new BufferDescription
            {
                BindFlags = BindFlags.VertexBuffer,
                Usage = ResourceUsage.Default,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None,
                SizeInBytes = ByteStride * CharCount,
                StructureByteStride = ByteStride
            };

            // Size is relative to 12, as in the place label generators.
            float size = Size / 12.0f;
            float xOff = 0, yOff = 0;
            // Same anchor offsets as the anchored place overload, plus Offset[0] and Offset[1].
            // Unlisted anchors leave just the Offset.
            switch (Anchor)
            {
                case LabelAnchorPoint.TopCenter:
                    xOff = (-0.5f * width) + Offset[0];
                    yOff = -10 + Offset[1];
                    break;
                case LabelAnchorPoint.TopRight:
                    xOff = (-1f * width) + Offset[0];
                    yOff = -10 + Offset[1];
                    break;
                case LabelAnchorPoint.BottomRight:
                    xOff = (-1f * width) + Offset[0];
                    yOff = 0 + Offset[1];
                    break;
                case LabelAnchorPoint.MiddleLeft:
                    xOff = (0) + Offset[0];
                    yOff = -5 + Offset[1];
                    break;
                case LabelAnchorPoint.MiddleCenter:
                    xOff = (-0.5f * width) + Offset[0];
                    yOff = -5 + Offset[1];
                    break;
            }

            char[] c = Text.ToCharArray();

            for (int j = 0; j < c.Length; j++)
            {
                if (CharacterHeights[c[j]] == 0)
                {
                    xOff += CharacterWidths[c[j]];
                    continue;
                }
                // Origin is written as raw floats rather than scaled ints. Both take 4 bytes, so
                // the 32-byte layout is unchanged.
                stream.Write(Origin[0]); // X Vector for Mercator Quad Tree
                stream.Write(Origin[1]); // Y Vector for Mercator Quad Tree
                stream.Write((float)xOff); // xOff (within Font)
                stream.Write((float)yOff); // yOff (within Font)
                stream.Write((Int16)(size * 100.0)); // Scale
                stream.Write((Int16)j); // Ordering
                stream.Write(CharacterIDs[c[j]]); // Font ID
                stream.Write((float)0);
                // The label index field is always 0 because there is only one label.
                stream.Write(0);
                xOff += CharacterWidths[c[j]];
            }

            stream.Position = 0;
            Buffer vertexBuffer = new Buffer(Renderer.device, stream, vbufDesc);
            stream.Dispose();
            // The unscaled width is returned with the geometry, so callers get the same measure
            // the anchoring used.
            return new StaticLabelGeometry(width, vertexBuffer, ByteStride, CharCount);
        }

        /// <summary>
        /// Sums the unscaled font widths of every character, spaces included. Unlike the vertex
        /// generators, it does not throw on an unknown character: it falls back to the last entry
        /// of CharacterWidths.Values instead. With an empty font, that Last call throws
        /// InvalidOperationException.
        /// </summary>
        public float GetStringWidth(string text)
        {
            float fac = 1.0f;
            return text.ToCharArray().Select(x => { float n; bool b = CharacterWidths.TryGetValue(x, out n); if (b) return n * fac; else return CharacterWidths.Values.Last(); }).Sum();
        }
    }

}
