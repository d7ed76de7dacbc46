/*
 * Parses a text palette into sorted colour stops, maps float values to colours by interpolating
 * between neighbouring stops, and uploads the stops to a Direct3D 11 float texture. Both
 * constructors pass raw text to Load. Load fills Values, Labels and the scaling fields, resolves
 * the end-colour markers, derives Min, Max and MaxUserOffset, and then calls MakeTexture, so
 * Renderer.device must be usable before any palette is built. GetColor reads Values and the four
 * scaling fields on every call. The texture is only rebuilt by MakeTexture, so it must be called
 * again after Values changes. Dispose releases the texture.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using System.Drawing;
using System.Globalization;
using SlimDX;
using SlimDX.Direct3D11;
using SlimDX.DXGI;

namespace GURU2.Rendering
{
    public class ColorPalette : IDisposable
    {
        public bool CubeHelix = false;
        /// <summary>
        /// Colour that GetColor returns for NaN input and that MakeTexture writes into row 0 of the
        /// texture; an "RF:" line in the palette text replaces it.
        /// </summary>
        public Color RF = Color.FromArgb(64, 0, 64);
        /// <summary>
        /// RF packed as an ARGB int; Load sets it from RF, and an "RF:" line rebuilds it with alpha
        /// forced to 0xFF.
        /// </summary>
        public int ARGBRF = 0;



        /// <summary>
        /// One 9-float stop per entry: [0] threshold, [1..4] start R,G,B,A on a 0-255 scale, [5..8]
        /// end R,G,B,A. After Load the list is sorted by threshold; -1 and -2 in slot 5 are markers
        /// that Load resolves.
        /// </summary>
        public List<float[]> Values = new List<float[]>();
        /// <summary>
        /// Label text keyed by value, filled from "Label:" lines; a repeated value makes
        /// Dictionary.Add throw.
        /// </summary>
        public Dictionary<float, string> Labels = new Dictionary<float, string>();        
        public String FileName = "DEFAULT";
        public String Product = "DEFAULT";
        public String Unit = "NA";
        /// <summary>
        /// Scaler and Offset come from the file. UserScaler and UserOffset are applied after them
        /// in GetColor as (((v + Offset) * Scaler) + UserOffset) * UserScaler.
        /// </summary>
        public double Scaler = 1;
        public double Offset = 0;
        public double UserScaler = 1;
        public double UserOffset = 0;
        /// <summary>
        /// Set by Load to the larger absolute threshold of the first and last stop, e.g. -84 and 80
        /// give 84.
        /// </summary>
        public double MaxUserOffset = 0;
        /// <summary>
        /// Min and Max hold the first and last thresholds after sorting, so they span the whole
        /// stop range.
        /// </summary>
        public double Min = 0;
        public double Max = 0;
        public int ScalerTB = 500;  // trackbar values
        public int OffsetTB = 500;
        /// <summary>
        /// Set from a "Step:" line; Load does not use it.
        /// </summary>
        public double LegendStep = 1;


        /// <summary>
        /// Built by MakeTexture; each call assigns a new object here.
        /// </summary>
        public TextureObject2D PaletteTexture;
        public SlimDX.Direct3D11.Buffer deviceProjBuf;
        public SlimDX.Direct3D11.PixelShader pixelShader;

        /// <summary>
        /// If set to true, palette will not be editable
        /// </summary>
        public bool isReference = false;

        ///<summary>
        ///Factor used to compute opacity, fixed by default at 1.0f
        ///</summary>
        public float OpacityFactor = 1.0f;


        /// <summary>
        /// Keyed by input value; ClearCache empties it.
        /// </summary>
        private Dictionary<float, Color> ColorCache = new Dictionary<float, Color>();

        public ColorPalette()
        {
            // Built-in palette in the same text format that Load parses from files; every entry is
            // a SolidColor line, so each band keeps one flat colour.
            String content = "Product:\tsolo\r\nUnits:\t\tunitless\r\nStep:\t\t14\r\nScale:\t\t1.0\r\nOffset:\t\t0.0\r\n\r\nSolidColor:\t-84\t120\t5\t163\r\nSolidColor:\t-80\t103\t58\t143\r\nSolidColor:\t-76\t42\t14\t148\r\nSolidColor:\t-72\t58\t14\t171\r\nSolidColor:\t-68\t74\t14\t195\r\nSolidColor:\t-64\t90\t36\t229\r\nSolidColor:\t-60\t106\t96\t254\r\nSolidColor:\t-56\t113\t143\t254\r\nSolidColor:\t-52\t72\t150\t154\r\nSolidColor:\t-48\t48\t133\t95\r\nSolidColor:\t-44\t1\t113\t0\r\nSolidColor:\t-40\t0\t125\t0\r\nSolidColor:\t-36\t0\t137\t0\r\nSolidColor:\t-32\t15\t149\t15\r\nSolidColor:\t-28\t45\t161\t45\r\nSolidColor:\t-24\t74\t173\t74\r\nSolidColor:\t-20\t103\t184\t103\r\nSolidColor:\t-16\t133\t196\t133\r\nSolidColor:\t-12\t161\t208\t161\r\nSolidColor:\t-8\t191\t220\t191\r\nSolidColor:\t-4\t208\t228\t208\r\nSolidColor:\t0\t236\t228\t176\r\nSolidColor:\t4\t239\t219\t90\r\nSolidColor:\t8\t239\t207\t0\r\nSolidColor:\t12\t239\t195\t6\r\nSolidColor:\t16\t239\t183\t14\r\nSolidColor:\t20\t236\t171\t22\r\nSolidColor:\t24\t222\t159\t30\r\nSolidColor:\t28\t208\t147\t38\r\nSolidColor:\t32\t193\t135\t46\r\nSolidColor:\t36\t179\t123\t54\r\nSolidColor:\t40\t165\t112\t62\r\nSolidColor:\t44\t150\t100\t64\r\nSolidColor:\t48\t136\t88\t64\r\nSolidColor:\t52\t124\t84\t76\r\nSolidColor:\t56\t160\t80\t96\r\nSolidColor:\t60\t159\t1\t0\r\nSolidColor:\t64\t183\t22\t48\r\nSolidColor:\t68\t207\t38\t70\r\nSolidColor:\t72\t224\t54\t91\r\nSolidColor:\t76\t242\t70\t91\r\nSolidColor:\t80\t255\t3\t0\r\n";
            // Set before Load so that the error message in Load can name this palette.
            FileName = "carbone42";
            Load(content);
        }

        public ColorPalette(String path)
        {
            // Keeps the text after the last backslash and cuts it at the last ".pal". A name
            // without ".pal" makes LastIndexOf return -1, and Substring then throws.
            FileName = path.Substring(path.LastIndexOf('\\') + 1);
            FileName = FileName.Substring(0, FileName.LastIndexOf(".pal"));
            string content = "";

            using (StreamReader sr = new StreamReader(path)) {
                content = sr.ReadToEnd();
            }

            Load(content);
        }

        private void Load(string content)
        {
            // Normalises whitespace so that every line becomes single-space separated. The loops
            // repeat until no tab, double space or blank line is left, because one Replace pass
            // can leave new pairs behind.
            String file = content.Replace("\r", "");
            while(file.IndexOf("\t") > -1)
                file = file.Replace("\t", " ");
            while (file.IndexOf("  ") > -1)
                file = file.Replace("  ", " ");
            while (file.IndexOf("\n\n") > -1)
                file = file.Replace("\n\n", "\n");
            String[] lines = file.Split('\n');

            ARGBRF = RF.ToArgb();

            foreach (String line in lines)
            {
                String[] parts;
                String cleanedLine = line.Trim();
                // Anything after ';' is treated as a comment and dropped before splitting.
                if (cleanedLine.IndexOf(";") != -1)
                    cleanedLine = cleanedLine.Substring(0, cleanedLine.IndexOf(";"));
                parts = cleanedLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                if (parts.Length == 0)
                {
                    continue;
                }
                
                // Keys are case-insensitive and include the trailing colon; unknown keys are
                // skipped. Decimal values use the invariant culture, while colour components go
                // through plain integer conversion.
                switch (parts[0].ToLower())
                {
                    case "product:":
                        Product = parts[1];
                        break;
                    case "units:":
                        Unit = parts[1];
                        break;
                    case "scale:":
                        Scaler = Convert.ToDouble(parts[1], CultureInfo.InvariantCulture);
                        break;
                    case "offset:":
                        Offset = Convert.ToDouble(parts[1], CultureInfo.InvariantCulture);
                        break;
                    case "step:":
                        LegendStep = Convert.ToDouble(parts[1], CultureInfo.InvariantCulture);
                        break;
                    case "rf:":
                        RF = Color.FromArgb(Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]), Convert.ToInt32(parts[3]));
                        // Convert.ToByte makes any component above 255 throw here, after RF has
                        // already been assigned on the line above.
                        ARGBRF = 0xFF << 24 | (Convert.ToByte(parts[1]) << 16) | (Convert.ToByte(parts[2]) << 8) | (Convert.ToByte(parts[3]));
                        break;
                    case "label:":
                        // Re-split into at most three parts so that the label text keeps its
                        // spaces; quotes are then stripped.
                        parts = cleanedLine.Split(new char[] { ' ' }, 3);
                        float labelValue = Convert.ToSingle(parts[1], CultureInfo.InvariantCulture);
                        string labelText = parts[2].Replace("\"", "");
                        Labels.Add(labelValue, labelText);
                        break;
                    case "color:":
                        // "Color:" with 5 parts leaves -1 in the end slots, so the stop fades
                        // toward the next stop. With 8 parts the end RGB is explicit and alpha is
                        // 255. Any other count leaves the end slots at 0. Lines with fewer than 5
                        // parts still add an all-zero stop.
                        float[] v = new float[9];
                        if (parts.Length >= 5)
                        {
                            v[0] = Convert.ToSingle(parts[1], CultureInfo.InvariantCulture);
                            v[1] = Convert.ToInt32(parts[2]);
                            v[2] = Convert.ToInt32(parts[3]);
                            v[3] = Convert.ToInt32(parts[4]);
                            v[4] = 255.0f;
                        }
                        if (parts.Length == 5)
                        {
                            v[5] = -1;
                            v[6] = -1;
                            v[7] = -1;
                            v[8] = -1;
                        }
                        else if(parts.Length == 8)
                        {
                            v[5] = Convert.ToInt32(parts[5]);
                            v[6] = Convert.ToInt32(parts[6]);
                            v[7] = Convert.ToInt32(parts[7]);
                            v[8] = 255.0f;
                        }
                        Values.Add(v);
                        break;
                    case "color4:":
                        // Same as "Color:" but with an explicit start alpha in part 5. Here 6
                        // parts means fade to the next stop and 10 parts gives an explicit end
                        // RGBA.
                        v = new float[9];
                        if (parts.Length >= 5)
                        {
                            v[0] = Convert.ToSingle(parts[1], CultureInfo.InvariantCulture);
                            v[1] = Convert.ToInt32(parts[2]);
                            v[2] = Convert.ToInt32(parts[3]);
                            v[3] = Convert.ToInt32(parts[4]);
                            v[4] = Convert.ToInt32(parts[5]);
                        }
                        if (parts.Length == 6)
                        {
                            v[5] = -1;
                            v[6] = -1;
                            v[7] = -1;
                            v[8] = -1;
                        }
                        else if (parts.Length == 10)
                        {
                            v[5] = Convert.ToInt32(parts[6]);
                            v[6] = Convert.ToInt32(parts[7]);
                            v[7] = Convert.ToInt32(parts[8]);
                            v[8] = Convert.ToInt32(parts[9]);
                        }
                        Values.Add(v);
                        break;
                    case "solidcolor:":
                        // The -2 marker makes the end colour equal the start colour, so GetColor
                        // yields a flat band instead of a gradient.
                        v = new float[9];
                        if (parts.Length >= 5)
                        {
                            v[0] = Convert.ToSingle(parts[1], CultureInfo.InvariantCulture);
                            v[1] = Convert.ToInt32(parts[2]);
                            v[2] = Convert.ToInt32(parts[3]);
                            v[3] = Convert.ToInt32(parts[4]);
                            v[4] = 255.0f;
                        }
                        if (parts.Length == 5)
                        {
                            v[5] = -2;
                            v[6] = -2;
                            v[7] = -2;
                            v[8] = -2;
                        }
                        else if (parts.Length == 8)
                        {
                            v[5] = Convert.ToInt32(parts[5]);
                            v[6] = Convert.ToInt32(parts[6]);
                            v[7] = Convert.ToInt32(parts[7]);
                            v[8] = 255.0f;
                        }
                        Values.Add(v);
                        break;
                    case "solidcolor4:":
                        v = new float[9];
                        if (parts.Length >= 5)
                        {
                            v[0] = Convert.ToSingle(parts[1], CultureInfo.InvariantCulture);
                            v[1] = Convert.ToInt32(parts[2]);
                            v[2] = Convert.ToInt32(parts[3]);
                            v[3] = Convert.ToInt32(parts[4]);
                            v[4] = Convert.ToInt32(parts[5]);
                        }
                        if (parts.Length == 6)
                        {
                            v[5] = -2;
                            v[6] = -2;
                            v[7] = -2;
                            v[8] = -2;
                        }
                        else if (parts.Length == 10)
                        {
                            v[5] = Convert.ToInt32(parts[6]);
                            v[6] = Convert.ToInt32(parts[7]);
                            v[7] = Convert.ToInt32(parts[8]);
                            v[8] = Convert.ToInt32(parts[9]);
                        }
                        Values.Add(v);
                        break;
                }
            }

            try
            {
                // OrderBy is a stable sort, so stops with equal thresholds keep their file order.
                // The marker pass below depends on this order, because "next" must mean the next
                // higher threshold.
                Values = Values.OrderBy(arr => arr[0]).ToList<float[]>();
            }
            catch
            {
            }
            // With no stops, a message is shown and a two-stop fallback spanning 0 to 1 is
            // inserted, so GetColor and MakeTexture always have entries to index.
            if (Values.Count == 0)
            {
                MessageBox.Show("Error reading palette: " + FileName);

                Values.Add(new float[]{0,0,0,0,1,1,1,1,1});
                Values.Add(new float[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 });
            }

            for (int ii = 0; ii < Values.Count; ii++)
            {
                // A -1 marker copies the next stop's start RGBA as the end colour. On the last
                // stop the marker stays -1, and MakeTexture uploads it as -1/255.
                if (Values[ii][5] == -1 && ii < Values.Count - 1)   // Default: Grow towards right
                {
                    Values[ii][5] = Values[ii + 1][1];
                    Values[ii][6] = Values[ii + 1][2];
                    Values[ii][7] = Values[ii + 1][3];
                    Values[ii][8] = Values[ii + 1][4];
                }
                else if (Values[ii][5] == -2)   // Force solid color
                {
                    Values[ii][5] = Values[ii][1];
                    Values[ii][6] = Values[ii][2];
                    Values[ii][7] = Values[ii][3];
                    Values[ii][8] = Values[ii][4];
                }
            }
            try
            { 
                MaxUserOffset = Math.Max(Math.Abs(Values[0][0]), Math.Abs(Values[Values.Count - 1][0]));
            }
            catch
            {
            }
            try
            {
                Min = Math.Min(Values[0][0], Values[Values.Count - 1][0]);
                Max = Math.Max(Values[0][0], Values[Values.Count - 1][0]);
            }
            catch
            {
            }
            MakeTexture();
        }

        public ColorPaletteInstance GetInstance()
        {
            return new ColorPaletteInstance(this);
        }

        public void ClearCache()
        {
            ColorCache.Clear();
        }

        public virtual Color GetColor(float inputValue)
        {
            
            if (float.IsNaN(inputValue)) return RF;

            // Example with all four scaling fields at their defaults (0, 1, 0, 1): input 2 gives
            // vj = 2.
            double vj = (((inputValue + Offset) * Scaler) + UserOffset) * UserScaler;
            // Values below the first threshold return the first start colour, and values at or
            // past the last threshold return the last start colour. OpacityFactor is applied only
            // on the interpolated path.
            if (vj < Values[0][0])
                return Color.FromArgb((int)Values[0][4],(int) Values[0][1], (int)Values[0][2], (int)Values[0][3]);

            int j = 0;
            // Advances j to the first stop whose threshold exceeds vj; the decrement below then
            // selects the stop the value falls in.
            while (vj >= Values[j][0])
            {
                j++;
                if (j == Values.Count)
                    return Color.FromArgb((int)Values[j-1][4],(int)Values[j - 1][1],
                        (int)Values[j - 1][2], (int)Values[j - 1][3]);
            }

            j--;
            // Example: stops at 0 and 4 with vj = 2 give factor 0.5. For a solid stop, the inc
            // values are 0, so the start colour comes back unchanged.
            float factor = ((float)vj - Values[j][0]) / (Values[j + 1][0] - Values[j][0]);

            float incR = Values[j][5] - Values[j][1];
            float incG = Values[j][6] - Values[j][2];
            float incB = Values[j][7] - Values[j][3];
            float incA = Values[j][8] - Values[j][4];
            
            int r = (int)(Values[j][1] + incR * factor);
            int g = (int)(Values[j][2] + incG * factor);
            int b = (int)(Values[j][3] + incB * factor);
            int a = (int)(Values[j][4] + incA * factor);

            
            // Channels are truncated to int rather than rounded. Alpha is scaled by OpacityFactor
            // last.
            return Color.FromArgb((int)(a* OpacityFactor), r, g, b);
        }

        public virtual void MakeTexture()
        {
            
            // Row 0 is a header carrying RF in columns 1-4. Rows 1..Count each hold one stop: the
            // raw threshold in column 0 and all eight colour slots divided by 255.
            int rawDataLength = (this.Values.Count + 1) * 9;
            Single[] RawData;

            RawData = new Single[rawDataLength];
            RawData[1] = RF.R / 255.0f;
            RawData[2] = RF.G / 255.0f;
            RawData[3] = RF.B / 255.0f;
            RawData[4] = RF.A / 255.0f;
            
            for (int i = 0; i < this.Values.Count; i++)
            {
                RawData[(i + 1) * 9 + 0] = Values[i][0];
                for (int j = 1; j < 9; j++)
                {
                    RawData[(i + 1) * 9 + j] = Values[i][j] / 255.0f;
                }
            }
           


            Texture2DDescription texDescription = new SlimDX.Direct3D11.Texture2DDescription
            {
                ArraySize = 1,
                BindFlags = BindFlags.ShaderResource,
                CpuAccessFlags = CpuAccessFlags.None,
                Format = SlimDX.DXGI.Format.R32_Float,
                MipLevels = 1,
                OptionFlags = ResourceOptionFlags.None,
                Usage = ResourceUsage.Default,
                Width = 9,
                Height = this.Values.Count + 1,
                SampleDescription = new SlimDX.DXGI.SampleDescription(1, 0)
            };


            DataStream texStream = new DataStream(RawData, true, true);
            // Row pitch is 36 bytes: 9 floats of 4 bytes each, matching Width = 9 with R32_Float.
            DataRectangle texRectangle = new DataRectangle(36, texStream);
            SlimDX.Direct3D11.Texture2D texture = new Texture2D(Renderer.device, texDescription, texRectangle);

            ShaderResourceViewDescription textureSRVDesc = new ShaderResourceViewDescription
            {
                Format = texDescription.Format,
                Dimension = SlimDX.Direct3D11.ShaderResourceViewDimension.Texture2D,
                MipLevels = texDescription.MipLevels,
                MostDetailedMip = 0
            };

            ShaderResourceView srv = new ShaderResourceView(Renderer.device, texture, textureSRVDesc);





            // The stream and rectangle are stored along with the texture and view, so the texture
            // object owns all of them.
            TextureObject2D newtexture = new TextureObject2D();
            newtexture.Device = Renderer.device;
            newtexture.TextureStream = texStream;
            newtexture.TextureRectangle = texRectangle;
            newtexture.Texture = texture;
            newtexture.TextureSRV = srv;
            newtexture.RayLength = 9;

            PaletteTexture = newtexture;
        }

        public void Dispose()
        {
            // Standard dispose pattern. The finalizer is suppressed because managed disposal has
            // already run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing.
            if (disposed)
                return;

            if (disposing)
            {
                // release other disposable objects
                handle.Dispose();
            }

            // The palette texture is released whether or not disposing is true.
            if (PaletteTexture != null)
                PaletteTexture.Dispose();

            disposed = true;
        }
        private bool disposed = false;
        private System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);
    }
}
