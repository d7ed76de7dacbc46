// Stand-in for Qios DevSuite's general components: composite items (menu items, buttons, separators)
// that raise ItemActivated when clicked in a ToolStrip, the composite windows that hold them, the
// global font and colour scheme, the tab control and the status bar.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Qios.DevSuite.Components
{
    public enum QTristateBool { Undefined, True, False }
    public enum QPartAlignment { Near, Centered, Far }
    public enum QPartDirection { Horizontal, Vertical }

    public delegate void QCompositeEventHandler(object sender, QCompositeEventArgs e);

    public class QCompositeEventArgs : EventArgs
    {
    }

    /// <summary>Layout settings of an item, panel, caption or window; nested settings are made on first use.</summary>
    public class QPartConfiguration
    {
        private QPartConfiguration icon, title, caption, showDialog, content, documentArea;

        public QTristateBool Visible { get; set; } = QTristateBool.Undefined;
        public Size IconSize { get; set; } = new Size(16, 16);
        public QPartAlignment AlignmentHorizontal { get; set; }
        public QPartDirection Direction { get; set; }
        public Size MinimumSize { get; set; }
        public Size MaximumSize { get; set; }
        public bool StretchVertical { get; set; }
        public bool ShrinkHorizontal { get; set; }
        public bool WrapText { get; set; }
        public QPartConfiguration IconConfiguration => icon ?? (icon = new QPartConfiguration());
        public QPartConfiguration TitleConfiguration => title ?? (title = new QPartConfiguration());
        public QPartConfiguration CaptionConfiguration => caption ?? (caption = new QPartConfiguration());
        public QPartConfiguration ShowDialogConfiguration => showDialog ?? (showDialog = new QPartConfiguration());
        public QPartConfiguration ContentConfiguration => content ?? (content = new QPartConfiguration());
        public QPartConfiguration DocumentAreaConfiguration => documentArea ?? (documentArea = new QPartConfiguration());
    }

    /// <summary>A colour per theme name.</summary>
    public class QColor
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string themeName, Color color, bool fireChangeEvent)
        {
            colors[themeName] = color;
        }

        internal Color Current
        {
            get
            {
                Color color;
                return colors.TryGetValue(QColorScheme.Global.CurrentTheme, out color) ? color : Color.Empty;
            }
        }
    }

    public class QColorScheme
    {
        public static QColorScheme Global { get; } = new QColorScheme();
        public bool InheritCurrentThemeFromWindows { get; set; } = true;
        public string CurrentTheme { get; set; } = "LunaBlue";
        public QColor CompositeItemBackground1 { get; } = new QColor();
    }

    /// <summary>The font of every Qios control made after it is set, unless taken from Windows.</summary>
    public class QGlobalFont
    {
        public static QGlobalFont Instance { get; } = new QGlobalFont();
        public bool InheritFromWindows { get; set; } = true;
        public Font Font { get; set; } = Control.DefaultFont;

        internal static void Apply(Control control)
        {
            if (!Instance.InheritFromWindows)
                control.Font = Instance.Font;
        }
    }

    /// <summary>
    /// An item of a ribbon panel or menu. On a ribbon it shows as a ToolStripButton kept in step with
    /// its title, icon and state; in a menu as a ToolStripMenuItem (a sub-menu when it has a
    /// CustomChildWindow). Clicking it raises ItemActivated.
    /// </summary>
    public class QCompositeItem : Component
    {
        private string title;
        private Icon icon;
        private bool enabled = true, visible = true;
        private QCompositeWindow customChildWindow;
        internal ToolStripItem View;

        public event QCompositeEventHandler ItemActivated;

        public string ItemName { get; set; }
        public QPartConfiguration Configuration { get; } = new QPartConfiguration();
        public QColorScheme ColorScheme { get; } = new QColorScheme();
        public Control ParentControl { get; internal set; }
        public string Title { get { return title; } set { title = value; Sync(); } }
        public Icon Icon { get { return icon; } set { icon = value; Sync(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Sync(); } }
        public bool Visible { get { return visible; } set { visible = value; Sync(); } }

        public QCompositeWindow CustomChildWindow
        {
            get { return customChildWindow; }
            set
            {
                customChildWindow = value;
                if (value != null)
                    value.ParentItem = this;
            }
        }

        internal virtual Image Image => icon == null ? null : new Icon(icon, Configuration.IconConfiguration.IconSize).ToBitmap();

        internal void Activate()
        {
            ItemActivated?.Invoke(this, new QCompositeEventArgs());
        }

        internal virtual ToolStripItem CreateView()
        {
            var button = new ToolStripButton();
            button.Click += (s, e) => Activate();
            return button;
        }

        internal virtual ToolStripItem CreateMenuItem()
        {
            var item = new ToolStripMenuItem(title, Image) { Enabled = enabled };
            Color back = ColorScheme.CompositeItemBackground1.Current;
            if (!back.IsEmpty)
                item.BackColor = back;
            if (customChildWindow != null)
                customChildWindow.Fill(item.DropDownItems);
            else
                item.Click += (s, e) => Activate();
            return item;
        }

        internal virtual void Sync()
        {
            if (View == null || View is ToolStripSeparator)
                return;
            View.Text = title;
            View.Image = Image;
            View.Enabled = enabled;
            View.Visible = visible;
            View.Alignment = Configuration.AlignmentHorizontal == QPartAlignment.Far ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            View.TextImageRelation = Configuration.Direction == QPartDirection.Vertical ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            View.ImageScaling = ToolStripItemImageScaling.None;
            (View.Owner?.Parent as Ribbon.QRibbonPanel)?.FitWidth();
        }
    }

    public class QCompositeMenuItem : QCompositeItem
    {
    }

    public class QCompositeLargeMenuItem : QCompositeItem
    {
    }

    public class QCompositeButton : QCompositeItem
    {
    }

    public class QCompositeSeparator : QCompositeItem
    {
        internal override ToolStripItem CreateView() => new ToolStripSeparator();
        internal override ToolStripItem CreateMenuItem() => new ToolStripSeparator();
    }

    /// <summary>Items in order; each added item is handed to the owner.</summary>
    public class QCompositeItemCollection : Collection<QCompositeItem>
    {
        private readonly Action<QCompositeItem> added;

        internal QCompositeItemCollection(Action<QCompositeItem> added)
        {
            this.added = added;
        }

        protected override void InsertItem(int index, QCompositeItem item)
        {
            base.InsertItem(index, item);
            added?.Invoke(item);
        }
    }

    /// <summary>A window of composite items, shown as the drop-down of the item that owns it.</summary>
    public class QCompositeWindow : Control
    {
        public QCompositeWindow()
        {
            Items = new QCompositeItemCollection(null);
        }

        public QCompositeItemCollection Items { get; }
        public QCompositeItem ParentItem { get; internal set; }

        internal virtual void Fill(ToolStripItemCollection items)
        {
            foreach (QCompositeItem item in Items)
                if (item.Visible)
                    items.Add(item.CreateMenuItem());
        }
    }

    public class QTabPage : TabPage
    {
    }

    public class QTabControl : TabControl
    {
        public QTabControl()
        {
            QGlobalFont.Apply(this);
        }

        public QTabPage ActiveTabPage
        {
            get { return SelectedTab as QTabPage; }
            set
            {
                if (TabPages.Contains(value))
                    SelectedTab = value;
            }
        }

        public void ActivateTabPage(QTabPage page)
        {
            ActiveTabPage = page;
        }
    }

    public class QStatusBarPanel : ToolStripStatusLabel
    {
    }

    public class QStatusBar : StatusStrip
    {
        private int textVerticalMargin;

        public QStatusBar()
        {
            QGlobalFont.Apply(this);
            Panels = new QStatusBarPanelCollection(this);
        }

        public QStatusBarPanelCollection Panels { get; }

        public int TextVerticalMargin
        {
            get { return textVerticalMargin; }
            set
            {
                textVerticalMargin = value;
                Padding = new Padding(Padding.Left, value, Padding.Right, value);
            }
        }
    }

    public class QStatusBarPanelCollection
    {
        private readonly QStatusBar owner;

        internal QStatusBarPanelCollection(QStatusBar owner)
        {
            this.owner = owner;
        }

        public void AddRange(QStatusBarPanel[] panels)
        {
            owner.Items.AddRange(panels);
        }
    }
}
