/*
 * Puts a graph into chosen presenter containers. The dialog lists the containers in their given
 * order, and OK maps each checked index back to the same container. Each checked container gets a
 * new content, either a live view of the chart repainted on display time changes or a bitmap of it
 * taken at that moment. It replaces whatever the container held.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Utils;
using CalviNor.Utils.Presenter;
using CalviNor.Utils.Presenter.UI;

namespace CalviNor.XYGraph.UI
{
    /// <summary>
    /// Exports a graph to the presenter: the checked containers of the presenter window get a content showing
    /// the graph, either an image of it as it is now, or (dynamic) the graph itself, drawn again at every display
    /// time change.
    /// </summary>
    public class DlgCheckGraphWindowForPresenter : Form
    {
        private readonly CheckedListBox checkedListBoxContainers = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly GraphControl graph;
        private readonly IList<ContentContainer> containers;
        private readonly float contentScaleFactor;
        private readonly bool dynamic;

        public DlgCheckGraphWindowForPresenter(string title, GraphControl graph, IList<ContentContainer> containers, float contentScaleFactor, bool dynamic)
        {
            this.graph = graph;
            this.containers = containers;
            this.contentScaleFactor = contentScaleFactor;
            this.dynamic = dynamic;
            Text = title;
            ClientSize = new Size(300, 240);
            StartPosition = FormStartPosition.CenterParent;
            var buttonOK = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            buttonOK.Click += buttonOK_Click;
            AcceptButton = buttonOK;
            Controls.Add(checkedListBoxContainers);
            Controls.Add(buttonOK);
            for (int i = 0; i < containers.Count; i++)
                checkedListBoxContainers.Items.Add(string.IsNullOrEmpty(containers[i].Name) ? "Area " + (i + 1) : containers[i].Name);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            foreach (int i in checkedListBoxContainers.CheckedIndices.Cast<int>())
            {
                PresenterContent content;
                if (dynamic)
                {
                    content = new RealTimeMiniGraphContent(graph.Chart);
                    // Each live content subscribes to the shared time manager's event, so every
                    // display time change repaints it from the chart.
                    DateTimeManager.Instance.DisplayTimeChanged += (s, a) => content.Invalidate();
                }
                else
                {
                    // The image is taken once, at the graph's current size. Zoom layout then keeps
                    // its aspect ratio inside the container.
                    var image = new Bitmap(graph.Width, graph.Height);
                    graph.Chart.DrawToBitmap(image, new Rectangle(Point.Empty, graph.Size));
                    content = new PresenterContent { BackgroundImage = image, BackgroundImageLayout = ImageLayout.Zoom };
                }
                content.Name = Text;
                content.Dock = DockStyle.Fill;
                // Fonts are scaled by the given factor, so 8.25 pt with a factor of 1.5 becomes
                // 12.375 pt.
                content.Font = new Font(content.Font.FontFamily, content.Font.Size * contentScaleFactor);
                // Existing controls are removed, so each checked container holds only the new
                // content.
                containers[i].Controls.Clear();
                containers[i].Controls.Add(content);
            }
        }
    }
}
