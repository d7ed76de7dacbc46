// Stand-in for SharpMap.Map: the layers of a map and its view (centre, width in world units, image size),
// with the conversions between world and image coordinates; Render draws the enabled layers bottom-up.
using System.Collections.Generic;
using System.Drawing;
using GeoAPI.Geometries;
using SharpMap.Data.Providers;
using SharpMap.Layers;

namespace SharpMap
{
    public class Map
    {
        public Map() : this(new Size(640, 480)) { }

        public Map(Size size)
        {
            Size = size;
            Layers = new List<Layer>();
            Center = new Coordinate(0, 0);
            Zoom = 1;
            BackColor = Color.White;
        }

        public IList<Layer> Layers { get; private set; }
        public Size Size { get; set; }
        public Coordinate Center { get; set; }
        /// <summary>Width of the view in world units.</summary>
        public double Zoom { get; set; }
        public Color BackColor { get; set; }
        public double PixelWidth { get { return Zoom / Size.Width; } }

        public Envelope Envelope
        {
            get
            {
                double h = PixelWidth * Size.Height;
                return new Envelope(Center.X - Zoom / 2, Center.X + Zoom / 2, Center.Y - h / 2, Center.Y + h / 2);
            }
        }

        /// <summary>The envelope of all layers that have one; null when none has.</summary>
        public Envelope GetExtents()
        {
            Envelope e = null;
            foreach (var l in Layers)
            {
                var le = l.Envelope;
                if (le != null) e = ShapeFile.Union(e, le);
            }
            return e;
        }

        public void ZoomToExtents()
        {
            var e = GetExtents();
            if (e != null) ZoomToBox(e);
        }

        /// <summary>Centres the view on the box and widens it so that the whole box shows.</summary>
        public void ZoomToBox(Envelope bbox)
        {
            Center = new Coordinate((bbox.MinX + bbox.MaxX) / 2, (bbox.MinY + bbox.MaxY) / 2);
            double width = bbox.Width, heightAsWidth = bbox.Height * Size.Width / Size.Height;
            Zoom = width > heightAsWidth ? width : heightAsWidth;
            if (Zoom <= 0) Zoom = 1;
        }

        public PointF WorldToImage(Coordinate p)
        {
            var e = Envelope;
            return new PointF((float)((p.X - e.MinX) / PixelWidth), (float)((e.MaxY - p.Y) / PixelWidth));
        }

        public Coordinate ImageToWorld(PointF p)
        {
            var e = Envelope;
            return new Coordinate(e.MinX + p.X * PixelWidth, e.MaxY - p.Y * PixelWidth);
        }

        public void Render(Graphics g)
        {
            g.Clear(BackColor);
            foreach (var l in new List<Layer>(Layers))
                if (l.Enabled) l.Render(g, this);
        }
    }
}
