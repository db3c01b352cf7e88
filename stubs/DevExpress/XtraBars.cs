// Stand-in for the DevExpress bars (DevExpress.XtraBars), built on System.Windows.Forms tool strips.
// Not DevExpress: each bar shows its links as a tool strip inside the dock control of its side, items
// whose Visibility is Never are not shown, clicking an item raises its ItemClick, and a popup menu
// opens on a right click with the same items. Only the members that the project's forms call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    public enum BarCanDockStyle { Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public enum BarItemLinkAlignment { Default, Left, Right }

    public class ItemClickEventArgs : EventArgs
    {
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItem : Component
    {
        public string Caption { get; set; }

        public Image Glyph { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public BarItemVisibility Visibility { get; set; }

        public BarItemLinkAlignment Alignment { get; set; }

        public event ItemClickEventHandler ItemClick;

        internal void PerformClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs());
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; }

        public bool BeginGroup { get; }

        /// <summary>The strip items of these links: a separator before each group, none for hidden items.</summary>
        internal static IEnumerable<ToolStripItem> ToStripItems(IEnumerable<LinkPersistInfo> links)
        {
            foreach (var link in links.Where(l => l.Item.Visibility != BarItemVisibility.Never))
            {
                if (link.BeginGroup) yield return new ToolStripSeparator();
                var item = link.Item;
                var button = new ToolStripButton(item.Caption, item.Glyph, (s, e) => item.PerformClick(), item.Name);
                button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                if (item.Alignment == BarItemLinkAlignment.Right) button.Alignment = ToolStripItemAlignment.Right;
                yield return button;
            }
        }
    }

    public class OptionsBar
    {
        public bool UseWholeRow { get; set; }

        public bool AllowQuickCustomization { get; set; }

        public bool DrawDragBorder { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }

        public string Text { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle { get; set; }

        public BarCanDockStyle CanDockStyle { get; set; }

        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        public OptionsBar OptionsBar { get; } = new OptionsBar();
    }

    public class BarDockControl : Panel
    {
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu(IContainer container)
        {
            container.Add(this);
        }

        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        public BarManager Manager { get; set; }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container)
        {
            container.Add(this);
        }

        public List<Bar> Bars { get; } = new List<Bar>();

        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();

        public List<BarItem> Items { get; } = new List<BarItem>();

        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();

        public Control Form { get; set; }

        public int MaxItemId { get; set; }

        public Bar StatusBar { get; set; }

        /// <summary>The menu opens on a right click on the control, with the links it has then.</summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            var strip = new ContextMenuStrip();
            strip.Opening += (s, e) =>
            {
                strip.Items.Clear();
                strip.Items.AddRange(LinkPersistInfo.ToStripItems(menu.LinksPersistInfo).ToArray());
            };
            control.ContextMenuStrip = strip;
        }

        public void BeginInit()
        {
        }

        /// <summary>Puts each bar, as a tool strip, inside the dock control of its side.</summary>
        public void EndInit()
        {
            foreach (var bar in Bars)
            {
                var dock = DockControls.FirstOrDefault(d => d.Dock.ToString() == bar.DockStyle.ToString());
                if (dock == null) continue;
                var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, Text = bar.Text };
                strip.Items.AddRange(LinkPersistInfo.ToStripItems(bar.LinksPersistInfo).ToArray());
                dock.Controls.Add(strip);
            }
        }
    }
}
