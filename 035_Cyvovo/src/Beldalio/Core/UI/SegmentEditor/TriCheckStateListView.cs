/*
 * Provides a details-mode list view whose rows use three image-based check states and whose first
 * column header draws a select-all checkbox. The image indexes follow the image list keys: 0
 * unchecked, 1 indeterminate, 2 checked. A master list holds every item, while Items holds only
 * those passing the current filter. SetFilter first copies check states from the visible rows back
 * to the master list, then rebuilds Items and recomputes the header state, which is kept as a bool
 * in Columns[0].Tag.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms.VisualStyles;

using System.Drawing.Design;
using System.Security.Permissions;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor {
    public class TriCheckStateListView : ListView {

        /// <summary>
        /// Master list of all items. SetAllItemForShow appends to it and nothing removes from it,
        /// so calling that method twice adds every item twice.
        /// </summary>
        List<ListViewItem> m_listAllItem = new List<ListViewItem>();
        public List<ListViewItem> getListAllItem() { return m_listAllItem; }

        ImageList imgListCheckStatus;

        bool m_bShowCheckBox = true;

        string m_sFilter = "";

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Turning on OwnerDraw sends header and row painting through the overrides below.
        /// </summary>
        public TriCheckStateListView() {
            InitializeComponent();
            View = View.Details;
            FullRowSelect = true;
            OwnerDraw = true;
            GridLines = true;
        }

        public void SetAllItemForShow(ListView.ListViewItemCollection listAllItem) {
            foreach (ListViewItem item in listAllItem)
                m_listAllItem.Add(item as ListViewItem);
        }


        /// <summary>
        /// Cập nhật status (check/uncheck) cho những phần tử đang hiển thị
        /// </summary>
        public void UpdateCurrentItemStatus() {
            for (int i = 0; i < Items.Count; i++) {
                // Rows are matched by text, and the loop stops at the first match. If two master
                // items share the text "A", only the first one receives the visible row's state.
                for (int j = 0; j < m_listAllItem.Count; j++) {
                    if (m_listAllItem[j].Text.CompareTo(this.Items[i].Text) == 0) {
                        m_listAllItem[j].Checked = Items[i].Checked;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Lọc dữ liệu theo filter
        /// </summary>
        public void SetFilter(string sFilter) {
            // The sync has to happen before Items is cleared, or checks made in the current view
            // would be lost. Clearing Items leaves the master list unchanged.
            this.UpdateCurrentItemStatus(); // Cập nhật lại status 

            m_sFilter = sFilter.ToUpper();

            Items.Clear();

            for (int i = 0; i < m_listAllItem.Count; i++) {
                // Matching ignores case: the filter "ab" becomes "AB" and matches "Cable" through
                // "CABLE". An empty filter matches every item.
                if (m_listAllItem[i].Text.ToUpper().Contains(m_sFilter)) {
                    Items.Add(m_listAllItem[i]);
                }
            }

            ValidCheckHeader(true);
        }

        /// <summary>
        /// SmallImageList is assigned only here, so the check images appear only once this method
        /// is called with true.
        /// </summary>
        public void SetShowCheckBox(bool bShowCheckBox) {
            m_bShowCheckBox = bShowCheckBox;

            if (m_bShowCheckBox)
                SmallImageList = imgListCheckStatus;
        }



        /// <summary>
        /// Khi click vào item trong list view
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            ListViewItem item = this.GetItemAt(e.X, e.Y);
            if (item != null && m_bShowCheckBox) {
                ListViewHitTestInfo it = this.HitTest(e.Location);
                // Only a click on the row's image changes its state. Indeterminate goes to
                // checked, not to unchecked. Checked is kept in step with the image so that
                // UpdateCurrentItemStatus copies the right value.
                if (it.Location.Equals(ListViewHitTestLocations.Image)) {
                    if (item.ImageIndex == 0)//uncheck
                    {
                        item.ImageIndex = 2; //check
                        item.Checked = true;
                    } else if (item.ImageIndex == 1) //indeterminate
                      {
                        item.ImageIndex = 2;
                        item.Checked = true;
                    } else if (item.ImageIndex == 2) //check
                      {
                        item.ImageIndex = 0;
                        item.Checked = false;
                    }

                    ValidCheckHeader(true);
                }
            }
            base.OnMouseDown(e);
        }


        /// <summary>
        /// Khi vẽ header
        /// </summary>
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e) {

            if (e.ColumnIndex == 0) {
                e.DrawBackground();

                if (m_bShowCheckBox) {
                    bool bChecked = false;
                    try {
                        // A null Tag converts to false. A Tag that cannot be converted throws, and
                        // the catch leaves the box drawn unchecked.
                        bChecked = Convert.ToBoolean(e.Header.Tag);
                    } catch (Exception) {
                    }
                    CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(e.Bounds.Left + 4, e.Bounds.Top + 6), bChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
                    using (StringFormat sf = new StringFormat()) {
                        Font font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
                        sf.Alignment = StringAlignment.Near;
                        // The text starts 18 pixels in so that it clears the checkbox drawn at 4
                        // pixels.
                        e.Graphics.DrawString(e.Header.Text, font, Brushes.Black, e.Bounds.Left + 18, (float)(e.Bounds.Top + 6), sf);
                    }
                } else {
                    using (StringFormat sf = new StringFormat()) {
                        Font font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
                        sf.Alignment = StringAlignment.Near;
                        e.Graphics.DrawString(e.Header.Text, font, Brushes.Black, e.Bounds.Left + 4, (float)(e.Bounds.Top + 6), sf);
                    }
                }
            } else e.DrawDefault = true;
        }


        protected override void OnColumnClick(ColumnClickEventArgs e) {
            // A header click affects only the visible Items, not the master list. It flips the
            // stored header state and sets every visible row to match, for example all rows to
            // image 2 when the header was unchecked.
            if (e.Column == 0 && m_bShowCheckBox) {
                bool bChecked = false;
                try {
                    bChecked = Convert.ToBoolean(Columns[e.Column].Tag);
                } catch (Exception) {
                }
                Columns[e.Column].Tag = !bChecked;
                foreach (ListViewItem item in Items) {
                    item.Checked = !bChecked;
                    if (!bChecked)
                        item.ImageIndex = 2;
                    else
                        item.ImageIndex = 0;
                }
                this.Invalidate();
            }
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e) {
            // Rows and subitems use the standard drawing; only the first column header is
            // custom-drawn.
            e.DrawDefault = true;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e) {
            e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }

        /// <summary>
        /// Kiểm tra trạng thái checkbox trên phần header
        /// </summary>
        private void ValidCheckHeader(bool bInvalid) {
            // The header counts as checked unless some visible row shows image 0 or 1. Rows 2, 2,
            // 1 give false. An empty list, or rows with no image, give true.
            if (m_bShowCheckBox) {
                bool bChecked = true;
                foreach (ListViewItem item in Items) {
                    if (item.ImageIndex == 1 || item.ImageIndex == 0) bChecked = false;
                }
                Columns[0].Tag = bChecked;
                if (bInvalid) this.Invalidate(true);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The component container owns the check-state image list, so disposing it releases
            // that list.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TriCheckStateListView));
            this.imgListCheckStatus = new ImageList(this.components);
            this.SuspendLayout();
            // 
            // imgListCheckStatus
            // 
            this.imgListCheckStatus.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListCheckStatus.ImageStream"));
            this.imgListCheckStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListCheckStatus.Images.SetKeyName(0, "StatusUnCheck.png");
            this.imgListCheckStatus.Images.SetKeyName(1, "StatusIndeterminate.png");
            this.imgListCheckStatus.Images.SetKeyName(2, "StatusChecked.png");
            // 
            // TriCheckStateListView
            // 
            this.Name = "TriCheckStateListView";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
