/*
 * Holds one map annotation as parallel per-point and per-figure lists, serializes it to and from a
 * versioned binary record that ends in an MD5 digest, and turns it into GPU geometry for drawing.
 * Packed data enters through Unpack, which fills only the plain lists. GenerateGeometry must then
 * build the figure, icon, label and alert buffers that Render binds and draws, and Dispose
 * releases them. Colors are four floats, read as alpha, red, green, blue in both GetColor and
 * Render. Two static lists are shared by all instances.
 */
using GURU2.Rendering;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.IO;

namespace GURU2.Operations
{
    public class Annotation
    {
        public long ID;

        public string Name;

        /// <summary>
        /// Per-point lists: index i in LonLats, IconTypes, IconSizes, IconColors, LabelContents,
        /// LabelSizes, LabelColors and LabelAnchors describes the same point. Pack and
        /// GenerateGeometry index all of them with the same i, so they must have equal lengths.
        /// </summary>
        List<double[]> LonLats;
        List<PolygonDefinitionType> IconTypes;
        List<float> IconSizes;
        List<float[]> IconColors;
        List<string> LabelContents;
        List<float> LabelSizes;
        List<float[]> LabelColors;
        List<LabelAnchorPoint> LabelAnchors;
        /// <summary>
        /// Per-figure lists, indexed alongside FigureData. Each FigureData entry is a list of
        /// two-int vertices, and each color is four floats in alpha, red, green, blue order.
        /// </summary>
        List<bool> isClosedFigure;
        List<List<int[]>> FigureData;
        List<float[]> FigureColorsFG;
        List<float[]> FigureColorsBG;
        List<float> FigureThicknesses;
        public string AlertText;

        PlaceLabelGeometry LabelGeometry;
        PolygonGeometry IconGeometry;
        /// <summary>
        /// Built by GenerateGeometry or passed to the constructor. Entries line up with FigureData,
        /// with null for figures that have no drawable lines.
        /// </summary>
        List<GISGeometry> FigureGeometries;
        
        StaticLabelGeometry AlertGeometry;

        /// <summary>
        /// Pack sets this to the digest of everything it wrote before the digest. Unpack sets it to
        /// the trailing 16 bytes of the packed data.
        /// </summary>
        public byte[] MD5Hash;

        /// <summary>
        /// Geometry is not created here, so GenerateGeometry has to run before Render shows
        /// anything.
        /// </summary>
        public Annotation(byte[] PackedData)
        {
            Unpack(PackedData);
        }

        /// <summary>
        /// Stores the given lists and geometries as they are. A null name becomes "unnamed" so that
        /// Pack can read its length.
        /// </summary>
        public Annotation(string Name, List<double[]> LonLats,
                            List<PolygonDefinitionType> IconTypes, List<float> IconSizes, List<float[]> IconColors, PolygonGeometry IconGeometry,
                            List<string> LabelContents, List<float> LabelSizes, List<float[]> LabelColors, List<LabelAnchorPoint> LabelAnchors, PlaceLabelGeometry LabelGeometry,
                            List<bool> isClosedFigure, List<List<int[]>> FigureData, List<GISGeometry> FigureGeometries, List<float[]> FigureColorsFG, List<float[]> FigureColorsBG, List<float> FigureThicknesses, string AlertText, StaticLabelGeometry AlertGeometry)
        {
            this.Name = Name;
            if (this.Name == null) this.Name = "unnamed";
            this.LonLats = LonLats;
            this.IconTypes = IconTypes;
            this.IconSizes = IconSizes;
            this.IconColors = IconColors;
            this.IconGeometry = IconGeometry;
            this.LabelContents = LabelContents;
            this.LabelSizes = LabelSizes;
            this.LabelColors = LabelColors;
            this.LabelAnchors = LabelAnchors;
            this.LabelGeometry = LabelGeometry;
            this.isClosedFigure = isClosedFigure;
            this.FigureData = FigureData;
            this.FigureGeometries = FigureGeometries;
            this.FigureColorsFG = FigureColorsFG;
            this.FigureColorsBG = FigureColorsBG;
            this.FigureThicknesses = FigureThicknesses;
            this.AlertText = AlertText;
            this.AlertGeometry = AlertGeometry;
        }

        /// <summary>
        /// Writes the record in field order: header, name, each point, each figure, alert text,
        /// then the MD5 of all preceding bytes. Each string is stored as its char count followed by
        /// its chars, which BinaryWriter encodes as UTF-8 by default, so Unpack must read chars,
        /// not bytes, for each count. Every per-point list must be at least as long as LonLats, and
        /// every per-figure list at least as long as FigureData.
        /// </summary>
        public byte[] Pack()
        {
            // The capacity is only an initial size; the stream grows if the record is larger.
            MemoryStream ms = new MemoryStream(1000000);
            BinaryWriter bw = new BinaryWriter(ms);

            bw.Write(new byte[] { 0xFA, 0x52, 0x4D, 0x00});
            bw.Write("anno".ToCharArray());
            // Format version; Unpack rejects any value other than 2.
            bw.Write(2);

            bw.Write(Name.Length);
            if(Name.Length > 0) bw.Write(Name.ToCharArray());

            // Each point takes 62 bytes plus its label chars: 16 for the two doubles, 1 for the
            // icon type, 4 for the size, 16 for the icon color, 4 for the label length, 4 for the
            // label size, 16 for the label color and 1 for the anchor. CheckCount in Unpack relies
            // on this minimum.
            bw.Write(LonLats.Count);
            for(int i=0; i<LonLats.Count;i++)
            {
                bw.Write(LonLats[i][0]);
                bw.Write(LonLats[i][1]);

                bw.Write((byte)IconTypes[i]);
                bw.Write(IconSizes[i]);
                bw.Write(IconColors[i][0]);
                bw.Write(IconColors[i][1]);
                bw.Write(IconColors[i][2]);
                bw.Write(IconColors[i][3]);

                bw.Write(LabelContents[i].Length);
                if (LabelContents[i].Length > 0) bw.Write(LabelContents[i].ToCharArray());
                bw.Write(LabelSizes[i]);
                bw.Write(LabelColors[i][0]);
                bw.Write(LabelColors[i][1]);
                bw.Write(LabelColors[i][2]);
                bw.Write(LabelColors[i][3]);
                bw.Write((byte)LabelAnchors[i]);
            }

            // Each figure takes 41 bytes before its vertices (a 1-byte flag, 4-byte thickness, two
            // 16-byte colors and a 4-byte vertex count), then 8 bytes per vertex.
            bw.Write(FigureData.Count);
            for(int w = 0; w<FigureData.Count; w++)
            {
                bw.Write(isClosedFigure[w]);
                bw.Write(FigureThicknesses[w]);
                bw.Write(FigureColorsFG[w][0]);
                bw.Write(FigureColorsFG[w][1]);
                bw.Write(FigureColorsFG[w][2]);
                bw.Write(FigureColorsFG[w][3]);
                bw.Write(FigureColorsBG[w][0]);
                bw.Write(FigureColorsBG[w][1]);
                bw.Write(FigureColorsBG[w][2]);
                bw.Write(FigureColorsBG[w][3]);
                bw.Write(FigureData[w].Count);
                for(int v = 0; v<FigureData[w].Count;v++)
                {
                    bw.Write(FigureData[w][v][0]);
                    bw.Write(FigureData[w][v][1]);
                }
            }

            // A null alert is written as length 0, so after a round trip it comes back as an empty
            // string.
            if(AlertText != null)
            {
                bw.Write(AlertText.Length);
                bw.Write(AlertText.ToCharArray());
            }
            else
            {
                bw.Write(0);
            }

            // The digest covers only the bytes written so far. ToArray is called again after
            // appending it, so the returned array is the body plus 16 digest bytes.
            byte[] Base = ms.ToArray();
            MD5 md5 = MD5.Create();
            MD5Hash = md5.ComputeHash(Base);

            bw.Write(MD5Hash);

            return ms.ToArray();
        }

        /// <summary>
        /// Reads the record in the exact order Pack writes it. Every list is replaced first, so a
        /// partly read record leaves them partly filled rather than holding older data. Each count
        /// passes through CheckCount before its loop, so a corrupt count fails with
        /// EndOfStreamException instead of driving a long read.
        /// </summary>
        private void Unpack(byte[] PackedData)
        {
            LonLats= new List<double[]>();
            IconTypes= new List<PolygonDefinitionType>();
            IconSizes= new List<float>();
            IconColors= new List<float[]>();
            LabelContents= new List<string>();
            LabelSizes= new List<float>();
            LabelColors= new List<float[]>();
            LabelAnchors= new List<LabelAnchorPoint>();
            isClosedFigure= new List<bool>();
            FigureThicknesses= new List<float>();
            FigureColorsFG= new List<float[]>();
            FigureColorsBG= new List<float[]>();
            FigureData= new List<List<int[]>>();
            FigureGeometries= new List<GISGeometry>();

            MemoryStream ms = new MemoryStream(PackedData);
            BinaryReader br = new BinaryReader(ms);
            byte[] MagicHeader = br.ReadBytes(4);
            // Without this header none of the fields below are read. Every list stays empty, Name
            // and AlertText stay unset, and the 16 bytes right after the header become MD5Hash.
            if(MagicHeader.SequenceEqual(new byte[]{ 0xFA, 0x52, 0x4D, 0x00 }))
            {
                string ContentType = new string(br.ReadChars(4));
                if (ContentType != "anno") throw new Exception("unsupported content type");

                int Version = br.ReadInt32();
                if (Version != 2) throw new Exception("unsupported version");

                // This default is kept when the stored name length is zero or negative.
                Name = "unnamed";
                int NameLength = CheckCount(br.ReadInt32(), br, 1);
                if(NameLength > 0) Name = new string(br.ReadChars(NameLength));

                // 62 is the smallest number of bytes one point can occupy, as written by Pack.
                int N = CheckCount(br.ReadInt32(), br, 62);
                for (int j = 0; j < N; j++)
                {
                    LonLats.Add(new double[] { br.ReadDouble(), br.ReadDouble() });
                    IconTypes.Add((PolygonDefinitionType)br.ReadByte());
                    float IconSize = br.ReadSingle();
                    // A negative-infinity icon size is replaced by 10.
                    if (Single.IsNegativeInfinity(IconSize)) IconSize = 10f;
                    IconSizes.Add(IconSize);
                    IconColors.Add(new float[] { br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle() });
                    
                    string LabelContent = "";
                    int LabelLength = CheckCount(br.ReadInt32(), br, 1);
                    if(LabelLength > 0) LabelContent = new string(br.ReadChars(LabelLength));
                    LabelContents.Add(LabelContent);
                    
                    LabelSizes.Add(br.ReadSingle());
                    LabelColors.Add(new float[] { br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle() });
                    LabelAnchors.Add((LabelAnchorPoint)br.ReadByte());
                }
                
                // 41 bytes is the smallest figure record: flag, thickness, two colors and vertex
                // count, with no vertices.
                int NFigures = CheckCount(br.ReadInt32(), br, 41);
                for(int i=0;i<NFigures;i++)
                {
                    isClosedFigure.Add(br.ReadBoolean());
                    FigureThicknesses.Add(br.ReadSingle());
                    FigureColorsFG.Add(new float[]{ br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle() });
                    FigureColorsBG.Add(new float[]{ br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle() });

                    // Added before its vertices are read, so FigureData[i] is the list the inner
                    // loop fills.
                    FigureData.Add(new List<int[]>());
                    int NVertex = CheckCount(br.ReadInt32(), br, 8);
                    for(int k=0;k<NVertex;k++)
                    {
                        FigureData[i].Add(new int[]{br.ReadInt32(), br.ReadInt32()});
                    }

                }

                AlertText = "";
                int AlertLength = CheckCount(br.ReadInt32(), br, 1);
                if (AlertLength > 0) AlertText = new string(br.ReadChars(AlertLength));
            }
            
            // These are the 16 digest bytes that Pack appended last.
            MD5Hash = br.ReadBytes(16);
            br.Close();
        }

        /// <summary>
        /// Returns count unchanged when the remaining bytes could hold count items of at least
        /// minBytesPerItem each, and throws otherwise. Example: with 100 bytes left and 2 points
        /// declared, 100 / 62 is 1 by integer division, so 2 &gt; 1 throws. Zero and negative
        /// counts are returned unchecked, and the callers' loops and length tests then read nothing
        /// for them.
        /// </summary>
        private static int CheckCount(int count, BinaryReader br, int minBytesPerItem)
        {
            long remaining = br.BaseStream.Length - br.BaseStream.Position;
            if (count > 0 && count > remaining / minBytesPerItem)
                throw new EndOfStreamException("packed annotation is shorter than its declared length");
            return count;
        }

        /// <summary>
        /// Static lists shared across all annotations in the process.
        /// </summary>
        public static List<Annotation> All = new List<Annotation>();
        public static List<long> RetractedIDs = new List<long>();

        /// <summary>
        /// Builds figure line buffers, the icon polygon buffer, the place-label buffer and the
        /// alert-text buffer from the plain lists. Figure geometries are appended to
        /// FigureGeometries, so its indices match FigureData only if it starts empty. After Dispose
        /// it is null, so a new list is created.
        /// </summary>
        public void GenerateGeometry()
        {
            //make figure geometries
            if (FigureGeometries == null) FigureGeometries = new List<GISGeometry>();
            for(int k=0;k<FigureData.Count;k++)
            {
                // Figures with no vertices get a null entry, so FigureGeometries keeps the same
                // indices as FigureData.
                if (FigureData[k].Count == 0)
                {
                    FigureGeometries.Add(null);
                    continue;
                }

                // Closed figures get one extra segment joining the last vertex back to the first.
                int ExtraFinalElements = 0;
                if (isClosedFigure[k]) ExtraFinalElements = 2;

                // The indices form a line list with two entries per segment. For 4 vertices an
                // open figure gives 0,1,1,2,2,3, and a closed one adds 0,3 for a length of 8.
                int[] Indices = new int[((FigureData[k].Count - 1) * 2) + ExtraFinalElements];
                for (int i = 0; i < FigureData[k].Count - 1; i++)
                {
                    Indices[i * 2] = i;
                    Indices[i * 2 + 1] = i + 1;
                }
                if (ExtraFinalElements > 0)
                {
                    Indices[Indices.Length - 2] = 0;
                    Indices[Indices.Length - 1] = FigureData[k].Count - 1;
                }

                GISGeometry g = null;
                // A single-vertex open figure yields no indices and stays null, while a
                // single-vertex closed figure gets the pair 0,0. The second vertex component is
                // passed before the first, and the third coordinate is zero for every vertex.
                if(Indices.Length != 0)
                g = new GISGeometry(GISTopology.Lines, IndexBitWidth.int32, FigureData[k].Select(x => x[1]).ToArray(), FigureData[k].Select(x => x[0]).ToArray(), FigureData[k].Select(x=>0).ToArray(), Indices);
                FigureGeometries.Add(g);
            }
            

            //Make PolygonGeometry
            
            List<PolygonDefinition> GlyphDefs = new List<PolygonDefinition>();
            // Icon types not covered by the switch add no polygon, so GlyphDefs can have fewer
            // entries than there are points.
            for (int i = 0; i < IconTypes.Count; i++)
            {
                PolygonDefinitionType iconType = IconTypes[i];

                switch (iconType)
                {
                    case PolygonDefinitionType.Triacontagon:
                        // The LonLats components are passed in reverse order, and the sizes are
                        // passed negated.
                        GlyphDefs.Add(PolygonDefinition.GenerateTriacontagon(LonLats[i][1], LonLats[i][0], IconSizes[i] * -1f, IconSizes[i] * -1f, GetColor(IconColors[i]))); break;
                    case PolygonDefinitionType.Triangle:
                        GlyphDefs.Add(PolygonDefinition.GenerateTriangle(LonLats[i][1], LonLats[i][0], IconSizes[i] * -1f, GetColor(IconColors[i]))); break;
                    case PolygonDefinitionType.Square:
                        GlyphDefs.Add(PolygonDefinition.GenerateSquare(LonLats[i][1], LonLats[i][0], IconSizes[i] * -1f, IconSizes[i] * -1f, GetColor(IconColors[i]))); break;
                    case PolygonDefinitionType.Star:
                        GlyphDefs.Add(PolygonDefinition.GenerateStar(LonLats[i][1], LonLats[i][0], IconSizes[i] * -1f, GetColor(IconColors[i]))); break;
                    case PolygonDefinitionType.Rhombus:
                        // The rhombus uses 0.6 of the size for its first dimension and the full
                        // size for its second, both negated.
                        GlyphDefs.Add(PolygonDefinition.GenerateRhombus(LonLats[i][1], LonLats[i][0], IconSizes[i] * -0.6, IconSizes[i] * -1f, GetColor(IconColors[i]))); break;
                }
            }
            PolygonGeometry IconGeometry = null;
            if (GlyphDefs.Count > 0) IconGeometry = new PolygonGeometry(GlyphDefs);
            
            //Make LabelGeometry
            PlaceLabelGeometry LabelGeometry = null;
            // Labels are built only when at least one point has a non-empty label. All points are
            // still passed, empty labels included.
            if (LabelContents.Select(x => x.Length).Sum() > 0)
            {
                // Half of each icon size, passed as both of the last two arguments; an icon of
                // size 10 gives 5.
                List<float> bg = IconSizes.Select(x => x / 2f).ToList();
                LabelGeometry = Renderer.OpenSans.labelFactory.GeneratePlaceLabelVBO(LonLats, LabelSizes, LabelContents, bg, bg);
            }
            
            //Make AlertGeometry
            StaticLabelGeometry AlertGeometry = null;
            if (AlertText != null && AlertText.Length>0)
            {
                // The alert is placed by fixed values rather than any point's position, with a
                // middle-center anchor.
                AlertGeometry = Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[] { 0f, 0.66f }, new float[] { 0, -2 }, AlertText, 60, LabelAnchorPoint.MiddleCenter);
            }


            // The fields change only here, after all three geometries have been built.
            this.IconGeometry = IconGeometry;
            this.LabelGeometry = LabelGeometry;
            this.AlertGeometry = AlertGeometry;
        }

        /// <summary>
        /// Maps a four-float color to System.Drawing.Color with color[0] as alpha, matching the
        /// order Render uses.
        /// </summary>
        private System.Drawing.Color GetColor(float[] color)
        {
            return System.Drawing.Color.FromArgb(ConvertComponent(color[0]), ConvertComponent(color[1]), ConvertComponent(color[2]), ConvertComponent(color[3]));
        }

        /// <summary>
        /// Scales a 0-to-1 component to 0–255, truncating and then clamping. 0.5 gives 127 (127.5
        /// truncated), 1.2 gives 306 and is clamped to 255, and -0.1 gives 0.
        /// </summary>
        private int ConvertComponent(float component)
        {
            int i = (int)(component * 255);
            if (i < 0) return 0;
            else if (i > 255) return 255;
            else return i;
        }


        /// <summary>
        /// Draws figures, then icons, then place labels, then the alert, each only if its geometry
        /// exists and its flag is set; icons follow RenderLabels, not RenderGeometry.
        /// FigureGeometries must not be null, so this cannot run after Dispose until
        /// GenerateGeometry rebuilds it. FigureThicknesses and both figure color lists must cover
        /// every index of FigureGeometries.
        /// </summary>
        public void Render(RenderSurface RenderSurface, bool RenderGeometry, bool RenderLabels, bool RenderAlert)
        {
            int N = FigureGeometries.Count;

            Renderer.SHP_DisableMembership.Set((float)1.0f);
            Renderer.SHP_FilterVisibility.Set((float)0f);
            Renderer.TXT_FilterVisibility.Set((float)0f);

            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.LineList;

            for (int i = 0; i < N; i++)
            {
                GISGeometry g = FigureGeometries[i];

                if(g != null && RenderGeometry && true)
                {
                    // Dividing the thickness by meters per pixel converts it to pixels, used as
                    // the half width. It is then divided by the render texture size and scaled by
                    // DPI. Example: 100 at 20 meters per pixel is 5 pixels, and on a
                    // 1000-pixel-wide texture at DPI scale 1 the X half width is 0.005.
                    float HalfLineWidth = (float)(FigureThicknesses[i] / (double)RenderSurface.viewport.GeoVP.MetersPerPixel);

                    Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(g.VertexBuffer, g.VertexSize, 0));
                    Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(g.IndexBuffer, g.IndexBufferFormat, 0);
                    Renderer.SHP_A.Set(FigureColorsFG[i][0]);
                    Renderer.SHP_R.Set(FigureColorsFG[i][1]);
                    Renderer.SHP_G.Set(FigureColorsFG[i][2]);
                    Renderer.SHP_B.Set(FigureColorsFG[i][3]);
                    Renderer.SHP_XHalfLineWidth.Set((HalfLineWidth / RenderSurface.control.RenderEngine.TextureWidth) * (float)Renderer.DPIScale);
                    Renderer.SHP_YHalfLineWidth.Set((HalfLineWidth / RenderSurface.control.RenderEngine.TextureHeight) * (float)Renderer.DPIScale);
                    // Each line segment uses two indices, so the index count is twice the
                    // primitive count.
                    Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, g.PrimitiveCount * 2);
                    // A second pass over the same lines uses the background color at 1.57 times
                    // the half width.
                    Renderer.SHP_R.Set(FigureColorsBG[i][1]);
                    Renderer.SHP_G.Set(FigureColorsBG[i][2]);
                    Renderer.SHP_B.Set(FigureColorsBG[i][3]);
                    Renderer.SHP_A.Set(FigureColorsBG[i][0]);
                    Renderer.SHP_XHalfLineWidth.Set(((HalfLineWidth*1.57f) / RenderSurface.control.RenderEngine.TextureWidth) * (float)Renderer.DPIScale);
                    Renderer.SHP_YHalfLineWidth.Set(((HalfLineWidth*1.57f) / RenderSurface.control.RenderEngine.TextureHeight) * (float)Renderer.DPIScale);
                    Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, g.PrimitiveCount * 2);
                }
            }

            // The field values are read once into locals for the checks and draws below.
            PolygonGeometry IconGeometry = this.IconGeometry;
            PlaceLabelGeometry LabelGeometry = this.LabelGeometry;

            // Icons are drawn as a point list over all of their vertices with the ellipse fill
            // technique, after the topology and input layout are switched away from the line
            // settings used above.
            if(IconGeometry != null && RenderLabels)
            {
                Renderer.TXT_MetersPerPoint.Set((float)RenderSurface.viewport.GetScale(Data.DatasetLayerType.GeoPPI));
                Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.PointList;
                Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalEllipseInputLayout;
                
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(IconGeometry.VertexBuffer, IconGeometry.VertexSize, 0));
                Renderer.TXT_RenderGeographicalEllipseFill.GetPassByIndex(0).Apply(Renderer.device.ImmediateContext);
                Renderer.device.ImmediateContext.Draw(IconGeometry.VertexCount, 0);
            }


            if(LabelGeometry != null && RenderLabels)
            {
                Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.PointList;
                Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalInputLayout;
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(LabelGeometry.VertexBuffer, LabelGeometry.VertexSize, 0));
                
                // Place labels always use a white fill with a black border, whatever the per-point
                // LabelColors hold.
                Renderer.TXT_FillColor.Set( new SlimDX.Vector4(1.0f, 1.0f, 1.0f, 1.0f));
                Renderer.TXT_BorderColor.Set( new SlimDX.Vector4(0f, 0f, 0f, 1f));
                Renderer.ExecuteTechnique(Renderer.TXT_RenderGeographicalText, LabelGeometry.VertexCount);
            }


            if (AlertGeometry != null && RenderAlert)
            {
                var White = new SlimDX.Vector4(1.0f, 1.0f, 1.0f, 1.0f);
                var Black = new SlimDX.Vector4(0f, 0f, 0f, 1f);
                var Red = new SlimDX.Vector4(1.0f, 0f, 0f, 1f);
                Renderer.TXT_FillColor.Set(Red);
                Renderer.TXT_BorderColor.Set(White);

                Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.PointList;
                Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_StaticInputLayout;
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new SlimDX.Direct3D11.VertexBufferBinding(AlertGeometry.VertexBuffer, AlertGeometry.VertexSize, 0));
                Renderer.ExecuteTechnique(Renderer.TXT_RenderStaticText, AlertGeometry.VertexCount);

                // Restores the white fill and black border after the red alert text, so later text
                // draws get the colors the place labels use.
                Renderer.TXT_FillColor.Set(White);
                Renderer.TXT_BorderColor.Set(Black);
            }
        }

        /// <summary>
        /// Releases every GPU geometry this annotation holds and nulls the references, so repeated
        /// calls do nothing more.
        /// </summary>
        public void Dispose()
        {
            if (LabelGeometry != null) LabelGeometry.Dispose();
            LabelGeometry = null;
            if (IconGeometry != null) IconGeometry.Dispose();
            IconGeometry = null;
            if(FigureGeometries != null)
            {
                for (int i = 0; i < FigureGeometries.Count; i++) if (FigureGeometries[i] != null) FigureGeometries[i].Dispose();
            }
            FigureGeometries = null;
            if (AlertGeometry != null) AlertGeometry.Dispose();
            AlertGeometry = null;
        }
    }
}
