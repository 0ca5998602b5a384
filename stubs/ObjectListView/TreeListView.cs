// Stand-in for the ObjectListView library (namespace BrightIdeasSoftware), which no package
// registry here serves. It holds only what the Key Manager (GnuPGKKeyManager) calls: a tree of
// model objects shown as rows of a details ListView, one row a root and its children indented
// under it while it is expanded, column text and image from the columns' getters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate bool CanExpandGetterDelegate(object model);
    public delegate IEnumerable ChildrenGetterDelegate(object model);
    public delegate object AspectGetterDelegate(object rowObject);
    public delegate object ImageGetterDelegate(object rowObject);

    /// <summary>A column whose text and image come from the row's model object.</summary>
    public class OLVColumn : ColumnHeader
    {
        public AspectGetterDelegate AspectGetter;
        public ImageGetterDelegate ImageGetter;
    }

    /// <summary>A row of the list, holding the model object it shows.</summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; private set; }
    }

    /// <summary>
    /// Rows are real ListView items: VirtualMode is kept but not handed to the ListView, since Mono's
    /// ListView refuses Items.Clear() in virtual mode, which the Key Manager calls. OwnerDraw is
    /// honoured: the rows are drawn here with their indent, expander and image.
    /// </summary>
    public class TreeListView : ListView, ISupportInitialize
    {
        private IEnumerable roots = new ArrayList();
        private readonly List<object> expanded = new List<object>();
        private bool selectionChangePosted;
        private object selectedBeforeHandle;

        public TreeListView()
        {
            AllColumns = new List<OLVColumn>();
            HighlightBackgroundColor = SystemColors.Highlight;
            HighlightForegroundColor = SystemColors.HighlightText;
        }

        public event EventHandler SelectionChanged;

        public CanExpandGetterDelegate CanExpandGetter { get; set; }
        public ChildrenGetterDelegate ChildrenGetter { get; set; }
        public List<OLVColumn> AllColumns { get; private set; }
        public string EmptyListMsg { get; set; }
        public Font EmptyListMsgFont { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public object ItemRenderer { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public new bool VirtualMode { get; set; }

        public IEnumerable Roots
        {
            get { return roots; }
            set
            {
                roots = value;
                BuildList(false);
            }
        }

        public ListViewItem SelectedItem
        {
            get
            {
                if (!IsHandleCreated)
                {
                    return RowOf(selectedBeforeHandle);
                }
                return SelectedItems.Count > 0 ? SelectedItems[0] : null;
            }
            set
            {
                // Mono's ListView keeps no selection made before its handle exists, so that one
                // is kept here and made in OnHandleCreated.
                if (!IsHandleCreated)
                {
                    selectedBeforeHandle = value == null ? null : ((OLVListItem)value).RowObject;
                    return;
                }
                SelectedItems.Clear();
                if (value != null)
                {
                    value.Selected = true;
                    value.Focused = true;
                }
            }
        }

        public object SelectedObject
        {
            get { return SelectedItem == null ? null : ((OLVListItem)SelectedItem).RowObject; }
        }

        public void SelectAll()
        {
            foreach (ListViewItem item in Items)
            {
                item.Selected = true;
            }
        }

        public void ToggleExpansion(object model)
        {
            if (!expanded.Remove(model) && CanExpandGetter != null && CanExpandGetter(model))
            {
                expanded.Add(model);
            }
            BuildList(true);
        }

        /// <summary>Makes the rows anew from the roots and the expanded ones' children.</summary>
        public void BuildList(bool shouldPreserveState)
        {
            object selected = SelectedObject;
            BeginUpdate();
            Items.Clear();
            foreach (object root in roots)
            {
                AddRow(root, 0);
                if (expanded.Contains(root) && ChildrenGetter != null)
                {
                    foreach (object child in ChildrenGetter(root))
                    {
                        AddRow(child, 1);
                    }
                }
            }
            if (shouldPreserveState)
            {
                SelectedItem = RowOf(selected);
            }
            EndUpdate();
        }

        private ListViewItem RowOf(object model)
        {
            foreach (OLVListItem item in Items)
            {
                if (item.RowObject == model)
                {
                    return item;
                }
            }
            return null;
        }

        private void AddRow(object model, int level)
        {
            OLVListItem item = new OLVListItem(model);
            item.IndentCount = level;
            for (int i = 0; i < Columns.Count; i++)
            {
                OLVColumn column = (OLVColumn)Columns[i];
                string text = column.AspectGetter == null ? "" : Convert.ToString(column.AspectGetter(model));
                if (i == 0)
                {
                    item.Text = text;
                }
                else
                {
                    item.SubItems.Add(text);
                }
            }
            Items.Add(item);
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        /// <summary>
        /// One SelectionChanged follows a batch of selection changes, once they are all made, so
        /// its handlers never see the empty selection between a deselect and a select.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!selectionChangePosted && IsHandleCreated)
            {
                selectionChangePosted = true;
                BeginInvoke(new MethodInvoker(delegate
                {
                    selectionChangePosted = false;
                    OnSelectionChanged(EventArgs.Empty);
                }));
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SelectedItem = RowOf(selectedBeforeHandle);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            OLVListItem item = (OLVListItem)e.Item;
            OLVColumn column = (OLVColumn)Columns[e.ColumnIndex];
            Rectangle bounds = e.Bounds;
            using (Brush back = new SolidBrush(item.Selected ? HighlightBackgroundColor : BackColor))
            {
                e.Graphics.FillRectangle(back, bounds);
            }
            Color fore = item.Selected ? HighlightForegroundColor : ForeColor;
            if (e.ColumnIndex == 0)
            {
                bounds.X += 16 * item.IndentCount;
                if (CanExpandGetter != null && CanExpandGetter(item.RowObject))
                {
                    TextRenderer.DrawText(e.Graphics, expanded.Contains(item.RowObject) ? "-" : "+", Font,
                        new Rectangle(bounds.X, bounds.Y, 12, bounds.Height), fore, TextFormatFlags.VerticalCenter);
                }
                bounds.X += 12;
            }
            if (column.ImageGetter != null && SmallImageList != null && (e.ColumnIndex == 0 || ShowImagesOnSubItems))
            {
                object image = column.ImageGetter(item.RowObject);
                if (image is int && (int)image < SmallImageList.Images.Count)
                {
                    e.Graphics.DrawImage(SmallImageList.Images[(int)image], bounds.X, bounds.Y + (bounds.Height - 16) / 2, 16, 16);
                    bounds.X += 18;
                }
            }
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, bounds, fore,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
