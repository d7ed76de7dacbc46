/*
 * Repaints itself with a live image of another control: each paint renders the whole graph to a
 * bitmap and stretches it into this control's area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CalviNor.Utils.Presenter
{
    /// <summary>Presenter content that shows a graph control scaled down to its own size.</summary>
    public class RealTimeMiniGraphContent : PresenterContent
    {
        private readonly Control graph;

        public RealTimeMiniGraphContent(Control graph)
        {
            this.graph = graph;
            // Every repaint draws a full image, and double buffering keeps that from flickering.
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A Bitmap cannot have a zero width or height, so a collapsed graph paints nothing.
            if (graph.Width <= 0 || graph.Height <= 0) return;
            using (var image = new Bitmap(graph.Width, graph.Height))
            {
                graph.DrawToBitmap(image, new Rectangle(Point.Empty, graph.Size));
                // The image is stretched to the client area without keeping the graph's aspect
                // ratio.
                e.Graphics.DrawImage(image, ClientRectangle);
            }
        }
    }
}
