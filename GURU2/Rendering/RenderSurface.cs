using GURU2.DirectX;
using GURU2.Rendering.Viewports;
using SlimDX.Direct3D9;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace GURU2.Rendering
{
    public class RenderSurface
    {
        public int ID;
        public MainWindow Parent;
        public D3DControl control;
        public Rectangle rect;
        public RenderEngine engine { get; set; }

        public Rectangle ToolTip;
        public System.Windows.Shapes.Ellipse MouseIndicator;
        public Label ToolTipLabel;
        public Label FrameTimeLabel;
        public Label ScaleLabel;

        public bool Smoothe;

        public Data.MosaicBinding Mosaic = null;

        public int Row = 0;
        public int Col = 0;
        public int RowSpan = 0;
        public int ColSpan = 0;

        private ViewportSet ViewPort = null;
        /// <summary>
        /// The value must not be null, because the setter calls AttachRenderSurface on it; the old
        /// set, if any, is detached first.
        /// </summary>
        public ViewportSet viewport
        {
            get { return ViewPort; }
            set
            {
                if (ViewPort != null)
                {
                    ViewPort.DetachRenderSurface(this);
                }
                ViewPort = value;
                ViewPort.AttachRenderSurface(this);
            }
        }
        public RenderMode RenderMode = RenderMode.SingleLayer;


        public Data.DataBinding dataBinding = null;
        public ViewportSet prevViewport = null;
        public Data.DataBinding prevDataBinding = null;
        public GeometricRenderEngine render_geo = null;

        public FrameMonitor FrameDaemon = null;
        public StaticLabelGeometry ProductMissingLabel = null;
        public string Product = "<none>";

        public RenderSurface(MainWindow winMain, D3DControl ctl, Rectangle r)
        {
            Parent = winMain;
            control = ctl;
            rect = r;

            // The geometry engine gets a back-reference to this surface, and the "set product"
            // label is built once here, centred at size 20.
            render_geo = new GeometricRenderEngine(ctl, Renderer.device);
            render_geo.rs = this;
            ProductMissingLabel = Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[2], new float[] { 0, 12 }, "set product", 20, LabelAnchorPoint.MiddleCenter);
        }

        public void SetFPSLabelText(string text)
        {
            // Does nothing while no label is assigned.
            if (FrameTimeLabel == null) return;
            Parent.UpdateLabel(FrameTimeLabel, text);
        }

        public void SetScaleLabelText(string text)
        {
            if (ScaleLabel == null) return;
            Parent.UpdateLabel(ScaleLabel, text);
        }

        /// <summary>
        /// db must not be null, because AttachSurface is called on it. RenderMode and Mosaic are
        /// reset before the new binding is attached.
        /// </summary>
        public void SetDataBinding(Data.DataBinding db)
        {
            if (dataBinding != null)
            {
                dataBinding.DetachSurface(this);
                dataBinding = null;
            }
            RenderMode = RenderMode.SingleLayer;
            Mosaic = null;
            dataBinding = db;
            dataBinding.AttachSurface(this);
            OnDataBindingChange();
        }
        public void DataBindingSizeChanged()
        {
        }
        /// <summary>
        /// Client size defaults to 1 by 1 until SetClientSize is called, and GetClientSize returns
        /// it as a Size.
        /// </summary>
        double Width = 1;
        double Height = 1;

        public void OnDataBindingChange()
        {

            if (dataBinding != null)
            {
                Data.DatasetLayerGroup dlg = dataBinding.GetSelectedDatasetLayerGroup();
                if (dlg != null)
                {
                    // An unset product takes the one that SelectUniqueProduct picks from the
                    // selected layer group.
                    if (Product.Equals("<none>"))
                    {
                        Product = dlg.SelectUniqueProduct();
                    }

                    List<string> avail_products = dlg.GetAllProducts();
                    // A product the group no longer offers is replaced, except on live series,
                    // where it is kept even when absent.
                    if (!avail_products.Contains(Product) && dataBinding.GetDataSeries().Type != Data.DataSeriesType.Live)
                    {
                        Product = dlg.SelectUniqueProduct();
                    }

                }
            }
            // Rerenders even when there is no binding or no layer group.
            Renderer.RerenderAll();
        }


        public void SelectProduct(string Product)
        {
            this.Product = Product;
            Renderer.RerenderAll();
        }

        public void SetClientSize(double Width, double Height)
        {
            this.Width = Width;
            this.Height = Height;
        }

        public Size GetClientSize()
        {
            return new Size(Width, Height);
        }

        public Data.Dataset GetSelectedDataset()
        {
            if (dataBinding != null)
                return dataBinding.GetSelectedDataset();
            else return null;
        }
        /// <summary>
        /// Uses the current Product; the overload below takes an explicit one.
        /// </summary>
        public Data.DatasetLayer GetSelectedDatasetLayer()
        {
            if (dataBinding != null)
                return dataBinding.GetSelectedDatasetLayer(Product);
            else return null;
        }
        public Data.DatasetLayer GetSelectedDatasetLayer(string Product)
        {
            if (dataBinding != null)
                return dataBinding.GetSelectedDatasetLayer(Product);
            else return null;
        }
        public Data.DatasetLayerType GetSelectedDatasetType()
        {
            if (dataBinding != null)
            {
                Data.DatasetLayer dl = dataBinding.GetSelectedDatasetLayer(Product);
                if (dl != null) return dl.Type;
            }
            // With no binding, or no layer for Product, the type defaults to GeoPPI.
            return Data.DatasetLayerType.GeoPPI;
        }
    }
}
