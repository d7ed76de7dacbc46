/*
 * Defines the abstract base for a data layer: subclasses supply the product list, times, extrema
 * and main rendering, and this class keeps the shared per-product bookkeeping and draws the
 * screen-space overlay. Minima, Maxima, Units and Products are all keyed by product name and are
 * renamed together. GenerateDescriptionLabel and UpdateProductLabels build the vertex buffers that
 * RenderOverlay later binds, so both need to have run before an overlay is drawn. Each draw goes
 * through ExecuteTechnique on the renderer's immediate context, and the caller binds topology,
 * input layout and vertex buffer first.
 */
using GURU2.Rendering;
using SlimDX.Direct3D11;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Device = SlimDX.Direct3D11.Device;

namespace GURU2.Data
{
    public abstract class DatasetLayer : IDisposable
    {
        public bool disposed = false;
        public SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);

        public string Name = null; // The name of the dataset
        public string SensorName = "(unset)"; // The name of the attached volume that serves as the data source
        public Data.DataSources.DataFile FileInfo = null; // The actual file that serves as a data source
        public DatasetLayerType Type;
        public string ReflectivityProduct = null; // The name of the reflectivity product of this dataset, used for color display.

        /// <summary>
        /// Stays -1 until the layer is given a place in the pool.
        /// </summary>
        public int Index = -1; // Index of this dataset in the pool of all datasets
        public List<String> Products = new List<string>(); // List of names for all products
        public Dictionary<String, StaticLabelGeometry> ProductLabels = new Dictionary<string, StaticLabelGeometry>(); // Screen-space text label geometry of the dataset (useful for representing color tables)
        public Dictionary<String, OverlayPrimitiveGeometry> ProductLabelBGs = new Dictionary<string, OverlayPrimitiveGeometry>(); // Screen-space background for text above

        public StaticLabelGeometry DatasetTitleLabel; // Screen-space text label geometry
        public OverlayPrimitiveGeometry DatasetTitleLabelBG;

        /// <summary>
        /// GetRGBProducts returns this same list instance, so changes made through either one are
        /// seen by both.
        /// </summary>
        public List<string> MultiChannelProducts = new List<string>();
        public Dictionary<string, string> MCPMap = new Dictionary<string, string>(); // Maps multi-channel product names to the real product names

        /// <summary>
        /// Minima, Maxima and Units share product-name keys with Products; RenameProduct moves an
        /// entry in all four, so a product present in one is expected in all of them.
        /// </summary>
        public Dictionary<String, float> Minima = new Dictionary<string, float>();
        public Dictionary<String, float> Maxima = new Dictionary<string, float>();
        public Dictionary<String, String> Units = new Dictionary<string, string>();

        public GISGeometry SyncOverlay = null;

        public List<string> GetRGBProducts()
        {
            return MultiChannelProducts;
        }

        /// <summary>
        /// Runs every pass of the technique, drawing Vertices vertices from vertex 0 with whatever
        /// input layout and vertex buffer the caller last bound, so the binding must come before
        /// the call.
        /// </summary>
        protected void ExecuteTechnique(EffectTechnique T, int Vertices)
        {
            for (int p = 0; p < T.Description.PassCount; ++p)
            {
                T.GetPassByIndex(p).Apply(Renderer.device.ImmediateContext);
                Renderer.device.ImmediateContext.Draw(Vertices, 0);
            }
        }

        public abstract int GetProductCode(String Product);
        public abstract String GetDescription();

        public abstract List<String> GetProducts();
        public abstract DateTime GetStartTime();
        public abstract DateTime GetEndTime();
        public abstract void UpdateExtrema();
        public abstract void Render(String prod, String filter);
        public abstract void Dispose();

        /// <summary>
        /// Product must already be a key in Minima, Maxima and Units, or the indexer throws
        /// KeyNotFoundException. NewName must not already be a key, or Add throws
        /// ArgumentException. If Product is missing from Products, IndexOf returns -1 and the list
        /// indexer throws.
        /// </summary>
        public void RenameProduct(String Product, String NewName)
        {
            float oldMin = Minima[Product];
            Minima.Add(NewName, oldMin);
            Minima.Remove(Product);

            float oldMax = Maxima[Product];
            Maxima.Add(NewName, oldMax);
            Maxima.Remove(Product);

            string oldUnits = Units[Product];
            Units.Add(NewName, oldUnits);
            Units.Remove(Product);

            int idx = Products.IndexOf(Product);
            Products[idx] = NewName;
        }

        public void GenerateDescriptionLabel()
        {
            float Font_Size = Renderer.BaseDatasetLabelFontSize;
            DatasetTitleLabel = Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[] {0, 1}, new float[] {0, -2}, GetDescription(), Font_Size, LabelAnchorPoint.TopCenter);
            // The width adds 7 to the measured string width and scales it by Font_Size/12. For a
            // string measuring 100 at size 12, Width is 107, and the background starts at x -53.5
            // and y -16 with size 111 by 16. It shares the label's (0, 1) anchor and is black at
            // half opacity.
            float Width = (((float)Renderer.OpenSans.labelFactory.GetStringWidth(GetDescription()) + 7f)) * (Font_Size / 12f);
            DatasetTitleLabelBG = new OverlayPrimitiveGeometry(new float[] { 0, 1 }, new float[] { ((Width) * -0.5f), ((-1) * Font_Size - 4) }, new float[] { (Width + 4), Font_Size + 4 }, new float[2], new float[] { 0, 0, 0, 0.5f });
        }

        public void UpdateProductLabels()
        {
            // The old dictionaries are held here so that their geometry can be disposed after the
            // replacements are in place.
            Dictionary<String, StaticLabelGeometry> label = ProductLabels;
            Dictionary<String, OverlayPrimitiveGeometry> bg = ProductLabelBGs;

            Dictionary<String, StaticLabelGeometry> new_labels = new Dictionary<string, StaticLabelGeometry>();
            Dictionary<String, OverlayPrimitiveGeometry> new_bg = new Dictionary<string, OverlayPrimitiveGeometry>();

            float Font_Size = Renderer.BaseProductLabelFontSize;

            float Ps = Font_Size / 12;

            // Every name across both lists becomes a dictionary key, so a name appearing in both
            // makes Add throw ArgumentException.
            List<string> AllProducts = GetProducts().Concat(GetRGBProducts()).ToList();

            foreach (String prod in AllProducts)
            {
                StaticLabelGeometry lbl = Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[] { 1, 1 }, new float[] { -3, -2 }, prod, Font_Size, LabelAnchorPoint.TopRight);
                // The background grows with the label's PointWidth and is scaled by Ps. At font
                // size 12, Ps is 1, and a PointWidth of 50 gives an x offset of -58, a width of
                // 58, a y offset of -19 and a height of 19, anchored at the top-right (1, 1).
                OverlayPrimitiveGeometry lbg = new OverlayPrimitiveGeometry(new float[] { 1, 1 }, new float[] { -1 * (lbl.PointWidth + 8) * Ps, (-1) * Font_Size - 7 }, new float[] { (lbl.PointWidth + 8) * Ps, Font_Size + 7 }, new float[2], new float[] { 0, 0, 0, 0.5f });

                new_labels.Add(prod, lbl);
                new_bg.Add(prod, lbg);
            }

            // The fields are swapped before the old geometry is disposed, so they never point at
            // disposed buffers.
            ProductLabels = new_labels;
            ProductLabelBGs = new_bg;

            if(label != null)
                foreach (StaticLabelGeometry geo in label.Values)
                    geo.Dispose();
            if (bg != null)
                foreach (OverlayPrimitiveGeometry geo in bg.Values)
                    geo.Dispose();
        }

        public virtual void RenderOverlay(String prod)
        {
            Device dev = Renderer.device;

            // A plain product looks up its own palette. A multi-channel product is mapped through
            // MCPMap to its real product, and that palette replaces any earlier match. If neither
            // applies, cpi stays null, the colour bar is skipped, and only the title and product
            // label are drawn.
            ColorPaletteInstance cpi = null;
            if (Products.Contains(prod))
                cpi = ColorPaletteManager.Get(prod);

            String Result;
            bool MCPFound = MCPMap.TryGetValue(prod, out Result);
            if(MCPFound)
                cpi = ColorPaletteManager.Get(Result);

            if (cpi != null)
            {
                dev.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                dev.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_StaticRectInputLayout;
                dev.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(cpi.Background.VertexBuffer, cpi.Background.VertexSize, 0));
                ExecuteTechnique(Renderer.TXT_RenderStaticRect, cpi.Background.VertexCount);

                dev.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                dev.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_StaticRectInputLayout;
                foreach (OverlayPrimitiveGeometry geo in Renderer.ColorBarBG)
                {
                    dev.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(geo.VertexBuffer, geo.VertexSize, 0));
                    ExecuteTechnique(Renderer.TXT_RenderStaticRect, geo.VertexCount);
                }

                // The filter, user offset and scaler are reset to neutral values (0, 1), so the
                // legend shows the palette steps without any data scaling.
                Renderer.DAT_nSteps.Set(cpi.ColorPalette.Values.Count);
                Renderer.DAT_ColorSteps.SetResource(cpi.ColorPalette.PaletteTexture.TextureSRV);
                Renderer.DAT_FilterActive.Set(0);
                Renderer.DAT_UserOffset.Set(0f);
                Renderer.DAT_UserScaler.Set(1f);
                Renderer.DAT_Offset.Set(0f);
                Renderer.DAT_Scaler.Set(1f);

                dev.ImmediateContext.InputAssembler.InputLayout = Renderer.DAT_RectInputLayout;
                dev.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(Renderer.ColorBarGeometry.VertexBuffer, Renderer.ColorBarGeometry.VertexSize, 0));
                // Both techniques draw the same colour-bar geometry, the background first and the
                // palette legend on top of it.
                ExecuteTechnique(Renderer.DAT_RenderPaletteLegendBackground, Renderer.ColorBarGeometry.VertexCount);
                ExecuteTechnique(Renderer.DAT_RenderPaletteLegend, Renderer.ColorBarGeometry.VertexCount);

                if (cpi.Labels != null)
                {
                    // The Y restriction is switched on only while the palette labels are drawn.
                    Renderer.TXT_RestrictOriginY.Set(1);
                    Renderer.TXT_MinY.Set(10.0f);
                    Renderer.TXT_MaxY.Set(-10.0f);

                    for (int j = 0; j < cpi.Labels.Count; j++)
                    {
                        StaticLabelGeometry geo = cpi.Labels[j];

                        dev.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                        dev.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_StaticInputLayout;
                        dev.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(geo.VertexBuffer, geo.VertexSize, 0));
                        ExecuteTechnique(Renderer.TXT_RenderStaticText, geo.VertexCount);
                    }

                    // Turns the Y restriction off again and zeroes its bounds, so later text draws
                    // are not clipped by these settings.
                    Renderer.TXT_RestrictOriginY.Set(0);
                    Renderer.TXT_MinY.Set(0f);
                    Renderer.TXT_MaxY.Set(0f);
                }
            }

            // The title is drawn on every call, whether or not a palette was found, so
            // DatasetTitleLabelBG and DatasetTitleLabel must already have been built by
            // GenerateDescriptionLabel.
            dev.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
            dev.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_StaticRectInputLayout;
            dev.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(DatasetTitleLabelBG.VertexBuffer, DatasetTitleLabelBG.VertexSize, 0));
            ExecuteTechnique(Renderer.TXT_RenderStaticRect, DatasetTitleLabelBG.VertexCount);

            dev.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
            dev.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_StaticInputLayout;
            dev.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(DatasetTitleLabel.VertexBuffer, DatasetTitleLabel.VertexSize, 0));
            ExecuteTechnique(Renderer.TXT_RenderStaticText, DatasetTitleLabel.VertexCount);

            // Product labels exist only for names passed through UpdateProductLabels, so any other
            // product gets no label.
            if (ProductLabels.ContainsKey(prod))
            {
                dev.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                dev.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_StaticRectInputLayout;
                dev.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(ProductLabelBGs[prod].VertexBuffer, ProductLabelBGs[prod].VertexSize, 0));
                ExecuteTechnique(Renderer.TXT_RenderStaticRect, ProductLabelBGs[prod].VertexCount);

                dev.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                dev.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_StaticInputLayout;
                dev.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(ProductLabels[prod].VertexBuffer, ProductLabels[prod].VertexSize, 0));
                ExecuteTechnique(Renderer.TXT_RenderStaticText, ProductLabels[prod].VertexCount);
            }
        }
    }
}
