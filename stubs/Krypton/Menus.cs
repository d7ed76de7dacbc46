// Stand-in for the Krypton Toolkit's context menu: its items are shown in a ContextMenuStrip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public abstract class KryptonContextMenuItemBase : Component
    {
        internal abstract void AddTo(ToolStripItemCollection items);
    }

    /// <summary>A group of items, shown between separators.</summary>
    public class KryptonContextMenuItems : KryptonContextMenuItemBase
    {
        public List<KryptonContextMenuItemBase> Items { get; } = new List<KryptonContextMenuItemBase>();

        internal override void AddTo(ToolStripItemCollection items)
        {
            if (items.Count > 0)
                items.Add(new ToolStripSeparator());
            foreach (KryptonContextMenuItemBase item in Items)
                item.AddTo(items);
        }
    }

    public class KryptonContextMenuItem : KryptonContextMenuItemBase
    {
        public event EventHandler Click;
        public string Text { get; set; }

        internal override void AddTo(ToolStripItemCollection items)
        {
            items.Add(new ToolStripMenuItem(Text, null, (s, e) => Click?.Invoke(this, e)));
        }
    }

    public class KryptonContextMenuCheckButton : KryptonContextMenuItemBase
    {
        public string Text { get; set; }

        internal override void AddTo(ToolStripItemCollection items)
        {
            // The check state lives only on the ToolStripMenuItem: this stub has no Checked
            // property or event to read it, unlike Krypton's check button.
            items.Add(new ToolStripMenuItem(Text) { CheckOnClick = true });
        }
    }

    public class KryptonContextMenu : Component
    {
        private readonly ContextMenuStrip strip = new ContextMenuStrip();

        public List<KryptonContextMenuItemBase> Items { get; } = new List<KryptonContextMenuItemBase>();

        internal void Show(Control control, Point location)
        {
            strip.Items.Clear();
            foreach (KryptonContextMenuItemBase item in Items)
                item.AddTo(strip.Items);
            strip.Show(control, location);
        }
    }
}
