// Stand-in for Qios DevSuite's ribbon: a QRibbon is a TabControl of ribbon pages, each page lays its
// panels out left to right (scrolling sideways when wider than the window), each panel is a titled group
// holding its items on a ToolStrip, and the caption's application button drops down the QRibbonMenuWindow
// given as its CustomChildWindow.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Qios.DevSuite.Components.Ribbon
{
    public class QRibbonForm : Form
    {
    }

    /// <summary>The ribbon: its pages are kept in the order of their ButtonOrder.</summary>
    public class QRibbon : QTabControl, ISupportInitialize
    {
        private bool sorting;

        public QRibbon()
        {
            Dock = DockStyle.Top;
            Height = 120;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            SortPages();
        }

        internal void SortPages()
        {
            TabPage[] pages = TabPages.Cast<TabPage>().ToArray();
            TabPage[] sorted = pages.OrderBy(p => (p as QRibbonPage)?.ButtonOrder ?? 0).ToArray();
            if (sorting || pages.SequenceEqual(sorted))
                return;
            sorting = true;
            TabPage selected = SelectedTab;
            TabPages.Clear();
            TabPages.AddRange(sorted);
            SelectedTab = selected;
            sorting = false;
        }

        public Guid PersistGuid { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// A ribbon tab; its Items are its panels, shown left to right in the order added. A page wider than the
    /// window scrolls sideways.
    /// </summary>
    public class QRibbonPage : QTabPage, ISupportInitialize
    {
        private int buttonOrder;

        public QRibbonPage()
        {
            Items = new QRibbonPanelCollection(this);
            AutoScroll = true;
        }

        /// <summary>The panels side by side, as high as the page less the scroll bar that a wider row needs; the
        /// scroll range is the whole row (Mono measures it from the panels, of which those scrolled off count less).</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            int rowWidth = Items.Sum(p => p.Width);
            AutoScrollMinSize = new Size(rowWidth, 0);
            int x = AutoScrollPosition.X;
            int height = Height - (rowWidth > Width ? SystemInformation.HorizontalScrollBarHeight : 0);
            foreach (QRibbonPanel panel in Items)
            {
                panel.SetBounds(x, 0, panel.Width, height);
                x += panel.Width;
            }
            base.OnLayout(levent);
        }

        /// <summary>A page left scrolled comes back at its start: Mono, showing it again, would size the scroll bar from the
        /// scrolled panels and lose the panels left of the window.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (!Visible)
                AutoScrollPosition = Point.Empty;
            base.OnVisibleChanged(e);
        }

        public Guid PersistGuid { get; set; }
        public QRibbonPanelCollection Items { get; }

        /// <summary>Orders the page's tab among the ribbon's tabs (lower first).</summary>
        public int ButtonOrder
        {
            get { return buttonOrder; }
            set
            {
                buttonOrder = value;
                (Parent as QRibbon)?.SortPages();
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class QRibbonPanelCollection : Collection<QRibbonPanel>
    {
        private readonly QRibbonPage page;

        internal QRibbonPanelCollection(QRibbonPage page)
        {
            this.page = page;
        }

        protected override void InsertItem(int index, QRibbonPanel item)
        {
            base.InsertItem(index, item);
            page.Controls.Add(item);
        }
    }

    /// <summary>A titled group of ribbon items; clicking an item raises its ItemActivated.</summary>
    public class QRibbonPanel : GroupBox
    {
        private readonly ToolStrip strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false };

        public QRibbonPanel()
        {
            Controls.Add(strip);
            Items = new QCompositeItemCollection(item =>
            {
                item.View = item.CreateView();
                strip.Items.Add(item.View);
                item.Sync();
                FitWidth();
            });
        }

        public string Title { get { return Text; } set { Text = value; FitWidth(); } }
        public Icon Icon { get; set; }
        public string ItemName { get; set; }
        public QPartConfiguration Configuration { get; } = new QPartConfiguration();
        public QCompositeItemCollection Items { get; }

        internal void FitWidth()
        {
            Width = Math.Max(strip.PreferredSize.Width, TextRenderer.MeasureText(Text ?? "", Font).Width) + 12;
        }
    }

    public class QRibbonItem : QCompositeItem
    {
    }

    public class QRibbonSeparator : QCompositeSeparator
    {
    }

    /// <summary>The caption's menu button; shows ForegroundImage, else its icon.</summary>
    public class QRibbonApplicationButton : QCompositeItem
    {
        private Image foregroundImage;

        public Image ForegroundImage { get { return foregroundImage; } set { foregroundImage = value; Sync(); } }

        internal override Image Image => foregroundImage ?? base.Image;

        internal override void Sync()
        {
            base.Sync();
            if (View != null && View.Image == null && string.IsNullOrEmpty(View.Text))
                View.Text = "Menu";
        }
    }

    /// <summary>The bar above the ribbon that holds the application button.</summary>
    public class QRibbonCaption : ToolStrip, ISupportInitialize
    {
        private readonly ToolStripDropDownButton button = new ToolStripDropDownButton { ShowDropDownArrow = false, ImageScaling = ToolStripItemImageScaling.None };
        private QRibbonApplicationButton applicationButton;

        public QRibbonCaption()
        {
            Dock = DockStyle.Top;
            GripStyle = ToolStripGripStyle.Hidden;
            QGlobalFont.Apply(this);
            button.DropDownOpening += (s, e) =>
            {
                button.DropDownItems.Clear();
                applicationButton?.CustomChildWindow?.Fill(button.DropDownItems);
            };
        }

        public QPartConfiguration Configuration { get; } = new QPartConfiguration();

        public QRibbonApplicationButton ApplicationButton
        {
            get { return applicationButton; }
            set
            {
                applicationButton = value;
                Items.Remove(button);
                if (value == null)
                    return;
                value.ParentControl = this;
                value.View = button;
                Items.Insert(0, button);
                value.Sync();
            }
        }

        /// <summary>Without an image of its own, the button shows the form's icon when the icon is set visible.</summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            Form form = FindForm();
            if (applicationButton != null && applicationButton.Image == null && form?.Icon != null && Configuration.IconConfiguration.Visible == QTristateBool.True)
                button.Image = form.Icon.ToBitmap();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The application menu: its Items, then its FooterItems.</summary>
    public class QRibbonMenuWindow : QCompositeWindow
    {
        public QRibbonMenuWindow()
        {
            FooterItems = new QCompositeItemCollection(null);
        }

        public QCompositeItemCollection FooterItems { get; }
        public QPartConfiguration CompositeConfiguration { get; } = new QPartConfiguration();

        internal override void Fill(ToolStripItemCollection items)
        {
            base.Fill(items);
            if (FooterItems.Count > 0)
                items.Add(new ToolStripSeparator());
            foreach (QCompositeItem item in FooterItems)
                if (item.Visible)
                    items.Add(item.CreateMenuItem());
        }
    }

    public class QRibbonSubMenuWindow : QCompositeWindow
    {
    }
}
