/*
 * A ListView that paints its own column headers and its rows. CreateParams adds the fixed
 * owner-draw list style, so Windows asks for a row height and for each row's drawing. WinForms
 * reflects those requests back to this control's WndProc as messages offset by WM_REFLECT; there
 * the control supplies RowHeight and draws each row after the default processing. Headers are
 * painted in OnDrawColumnHeader, with custom colors, font and alignment only while OwnerDrawColumn
 * is set. ColumnsBackColorList supplies the header colors, and columns whose Tag is set show a
 * check mark instead of text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;

namespace TelmeDor
{
    // https://stackoverflow.com/questions/799856/owner-drawn-column-header-in-vista-listview
    public class ListViewEx : ListView
    {
        public enum ListViewDefaults
        {
            /// <summary>
            /// This is the Win32 owner-draw-fixed list style value; with it, Details-view rows are
            /// measured and drawn through WM_MEASUREITEM and WM_DRAWITEM.
            /// </summary>
            LVS_OWNERDRAWFIXED = 1024
        }
        bool mb_Measured;

        /// <summary>
        /// Mirrors the Win32 DRAWITEMSTRUCT field for field, with its RECT flattened into four
        /// ints. GetLParam marshals the message's pointer by this sequential layout, so fields must
        /// not be reordered or retyped.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct DRAWITEMSTRUCT
        {
            public Int32 ctlType;
            public Int32 ctlID;
            public Int32 itemID;
            public Int32 itemAction;
            public Int32 itemState;
            public IntPtr hWndItem;
            public IntPtr hDC;
            public Int32 rcLeft;
            public Int32 rcTop;
            public Int32 rcRight;
            public Int32 rcBottom;
            public IntPtr itemData;
        }

        #region member variable

        /// <summary>
        /// Header painting uses the custom colors, font and alignment only while this is true;
        /// otherwise the default header look is drawn.
        /// </summary>
        private bool bOwnerDrawColumn = false;
        /// <summary>
        /// Row height in pixels, written into the WM_MEASUREITEM reply; a new value matters only
        /// when Windows next sends that message.
        /// </summary>
        private int ms32_RowHeight = 32;

        /// <summary>
        /// Header background per column index. Columns beyond the list use the entry at
        /// ColumnsBackColorSameIndex when that index is inside the list, and the header's own back
        /// color otherwise. For example, with three colors and index 0, column 5 uses the first
        /// color.
        /// </summary>
        public List<Color> ColumnsBackColorList = null;
        public int ColumnsBackColorSameIndex = -1;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Set function
        public bool OwnerDrawColumn { set { bOwnerDrawColumn = value; } }

        #endregion
        public ListViewEx()
        {
            InitializeComponent();

            // Double buffering reduces flicker from the repaints below. OwnerDraw must be true for
            // the header drawing override to be called.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, true);

            OwnerDraw = true;
        }

        [Category("Appearance"), Description("Sets the height of the ListView rows in Details view in pixels.")]
        public int RowHeight
        {
            set
            {
                ms32_RowHeight = value;
            }
            get
            {
                return ms32_RowHeight;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds the owner-draw style when the window is created; without it, the reflected
                // measure and draw messages handled in WndProc would not arrive.
                cp.Style |= (int)ListViewDefaults.LVS_OWNERDRAWFIXED;
                return cp;
            }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            // The base call raises the DrawColumnHeader event before this method paints over the
            // header.
            base.OnDrawColumnHeader(e);

            if (bOwnerDrawColumn)
            {
                if (e.Bounds.Width > 0)
                {
                    Color backColor = e.BackColor;
                    if (ColumnsBackColorList != null)
                    {
                        if (ColumnsBackColorList.Count > e.ColumnIndex)
                        {
                            backColor = ColumnsBackColorList[e.ColumnIndex];
                        }
                        else if (ColumnsBackColorSameIndex > -1 && ColumnsBackColorList.Count > ColumnsBackColorSameIndex)
                        {
                            backColor = ColumnsBackColorList[ColumnsBackColorSameIndex];
                        }
                    }

                    using (SolidBrush brush = new SolidBrush(backColor))
                    {

                        // The fill starts one pixel in from the left edge, leaving the leftmost
                        // pixel column of each header unpainted.
                        Rectangle boundsDraw = e.Bounds;
                        boundsDraw.X += 1;
                        boundsDraw.Width -= 1;
                        e.Graphics.FillRectangle(brush, boundsDraw);
                    }

                    // A header with an image shows only the image, centred, and no text; its
                    // ImageList must be set whenever ImageIndex is 0 or more. The offsets use
                    // integer division: a 100-pixel-wide header with 16-pixel images places the
                    // image 42 pixels from its left edge.
                    if (e.Header.ImageIndex >= 0)
                    {
                        float cx = e.Bounds.Left;
                        float cy = e.Bounds.Top;
                        cx += ((e.Bounds.Width - e.Header.ImageList.ImageSize.Width) / 2);
                        cy += ((e.Bounds.Height - e.Header.ImageList.ImageSize.Height) / 2);
                        e.Graphics.DrawImage(e.Header.ImageList.Images[e.Header.ImageIndex], cx, cy);
                    }
                    else
                    {
                        using (SolidBrush brush = new SolidBrush(e.ForeColor))
                        {
                            var boundsDraw = e.Bounds;
                            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

                            // Alignment follows the column's TextAlign, and Left needs no flag
                            // because it is TextRenderer's default. Column 0 gets HorizontalCenter
                            // in addition, whatever its TextAlign.
                            if (Columns != null && Columns.Count > e.ColumnIndex)
                            {
                                HorizontalAlignment a = Columns[e.ColumnIndex].TextAlign;
                                switch (a)
                                {
                                    case HorizontalAlignment.Right:
                                        flags |= TextFormatFlags.Right;
                                        break;
                                    case HorizontalAlignment.Center:
                                        flags |= TextFormatFlags.HorizontalCenter;
                                        break;
                                }
                            }
                            if (e.ColumnIndex == 0)
                            {

                                flags |= TextFormatFlags.HorizontalCenter;
                            }

                            // The second column's text moves 10 pixels right with only 5 pixels
                            // taken off its width, so its text box reaches 5 pixels past the
                            // header's right edge. Rows use the same offsets in WndProc, so header
                            // and cell text line up.
                            if (e.ColumnIndex == 1)
                            {
                                boundsDraw.X += 10;
                                boundsDraw.Width -= 5;
                            }
                            var tempficCellFont = e.Font;
                            // Header text is always drawn at 10 points in the header font's face
                            // and style, and always in white. A font created here is disposed
                            // after drawing; e.Font, which belongs to the caller, is not.
                            if (tempficCellFont.Size != 10) //ちゃんと見てセットする必要があった模様
                            {
                                tempficCellFont = new Font(tempficCellFont.Name, 10, tempficCellFont.Style);
                            }
                            TextRenderer.DrawText(e.Graphics, e.Header.Text, tempficCellFont, boundsDraw, Color.White, flags);   //! e.Font Is Bad !
                            if (!ReferenceEquals(tempficCellFont, e.Font))
                            {
                                tempficCellFont.Dispose();
                            }
                        }
                    }
                }
            }
            else
            {
                // Default header look when OwnerDrawColumn is off.
                e.DrawBackground();
                e.DrawText();
            }
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // OnDrawItem, OnDrawSubItem and OnNotifyMessage only pass through to the base; row
            // painting happens in WndProc instead.
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
        }

        protected override void OnNotifyMessage(Message m)
        {
            base.OnNotifyMessage(m);
        }

        /// <summary>
        /// Windows MFCで定められている手順に従って描画している。
        /// ListViewの描画はオーナードロー・非オーナードローにかかわらず、
        /// 背景を塗りつぶしてから項目を描画する。
        /// この背景を塗りつぶしてしまう為、描画したものが消されてしまう。
        /// そのためにWM_DRAWITEMで独自に描画を行う。
        /// </summary>
        /// <param name="k_Msg"></param>
        protected override void WndProc(ref Message k_Msg)
        {
            // Default processing runs first, so the row drawing below paints over whatever that
            // processing left.
            base.WndProc(ref k_Msg);

            switch (k_Msg.Msg)
            {
                #region WM_DRAWITEM
                case 0x2000 + 0x2B: // WM_REFLECT + WM_DRAWITEM
                    {
                        // itemID is the row index and is used directly as an index into Items. hDC
                        // is the device context to draw on; it is wrapped in a Graphics that is
                        // disposed after the row.
                        DRAWITEMSTRUCT drawItem = (DRAWITEMSTRUCT)
                                                 k_Msg.GetLParam(typeof(DRAWITEMSTRUCT));

                        using (Graphics g = Graphics.FromHdc(drawItem.hDC))
                        {
                            ListViewItem item = this.Items[drawItem.itemID];

                            // Row background is the item's color, the highlight color when
                            // selected, or the control color when the list is disabled, which
                            // overrides selection.
                            Color itemBack = item.BackColor;
                            if (item.Selected) itemBack = SystemColors.Highlight;
                            if (!this.Enabled) itemBack = SystemColors.Control;
                            using (SolidBrush brush = new SolidBrush(itemBack))
                            {
                                g.FillRectangle(brush, item.Bounds);
                            }

                            // One pen serves the check marks of the whole row; its width of 5
                            // pixels gives the mark its thickness.
                            using (var gridPen = new Pen(Color.FromArgb(91, 115, 143)))
                            {
                                gridPen.Width = 5;

                                for (int i = 0; i < item.SubItems.Count; i++)
                                {
                                    ListViewItem.ListViewSubItem subItem = item.SubItems[i];

                                    // Sub-item 0 reports the bounds of the whole row, so the label
                                    // portion is used instead. When a second sub-item is visible,
                                    // the label is widened to span from the row's left edge to
                                    // where sub-item 1 starts. For example, with sub-item 1 at x
                                    // 80 and the row at x 0, column 0 gets x 0 and width 80, icon
                                    // area included.
                                    Rectangle bounds = (i > 0) ? subItem.Bounds : item.GetBounds(ItemBoundsPortion.Label);

                                    if (i == 0 && item.SubItems.Count > 1)
                                    {
                                        if (item.SubItems[1].Bounds.Width > 0)
                                        {
                                            bounds.X = subItem.Bounds.Left;
                                            bounds.Width = item.SubItems[1].Bounds.Left - subItem.Bounds.Left;
                                        }
                                    }

                                    if (bounds.Width > 0)
                                    {
                                        // A cell gets its own background only when the row is
                                        // neither selected nor disabled and the cell color
                                        // differs, so the selection and disabled colors cover the
                                        // whole row.
                                        if (!(item.Selected) && this.Enabled && itemBack != subItem.BackColor)
                                        {
                                            using (SolidBrush brush = new SolidBrush(subItem.BackColor))
                                            {
                                                g.FillRectangle(brush, bounds);
                                            }
                                        }

                                        // Assigns a new 10-point font, keeping name and style, to
                                        // the sub-item itself, so later paints find size 10 and
                                        // skip this step.
                                        if (subItem.Font.Size != 10) //ちゃんと見てセットする必要があった模様
                                        {
                                            subItem.Font = new Font(subItem.Font.Name, 10, subItem.Font.Style);
                                        }

                                        Color itemFore = subItem.ForeColor;
                                        // Selection and the disabled state also recolor the shared
                                        // pen, so the change carries over to the later cells of
                                        // the row.
                                        if (item.Selected)
                                        {
                                            itemFore = SystemColors.HighlightText;
                                            gridPen.Color = SystemColors.HighlightText;
                                        }
                                        if (!this.Enabled)
                                        {
                                            itemFore = SystemColors.ControlText;
                                            gridPen.Color = SystemColors.ControlText;
                                        }

                                        TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
                                        if (Columns != null && Columns.Count > i)
                                        {
                                            HorizontalAlignment a = Columns[i].TextAlign;
                                            switch (a)
                                            {
                                                case HorizontalAlignment.Right:
                                                    flags |= TextFormatFlags.Right;
                                                    break;
                                                case HorizontalAlignment.Center:
                                                    flags |= TextFormatFlags.HorizontalCenter;
                                                    break;
                                            }
                                        }

                                        // As in the header, column 0 is always centred and column
                                        // 1 shifted, so cell text lines up with the header text.
                                        if (i == 0)
                                        {
                                            flags |= TextFormatFlags.HorizontalCenter;
                                        }

                                        if (i == 1)
                                        {
                                            bounds.X += 10;
                                            bounds.Width -= 5;
                                        }

                                        // A column whose Tag is non-null is a check column: its
                                        // cells draw a check mark for the text "1" and nothing for
                                        // any other text. Sub-items with no matching column draw
                                        // nothing at all.
                                        if (Columns != null && Columns.Count > i)
                                        {
                                            if (Columns[i].Tag != null)
                                            {
                                                if (subItem.Text == "1")
                                                {
                                                    // The mark is two thick lines around the cell
                                                    // centre. For a cell at left 100, width 40, top 0
                                                    // and height 32, ch is 111 and cv is 16. That gives
                                                    // one stroke from (111,16) to (118,23) and one from
                                                    // (116,23) to (129,10).
                                                    int ch = bounds.Left + bounds.Width / 2 - 9;
                                                    int cv = bounds.Top + bounds.Height / 2;
                                                    g.DrawLine(gridPen, ch, cv, ch + 6 + 1, cv + 6 + 1);
                                                    g.DrawLine(gridPen, ch + 5, cv + 7, ch + 6 + 12, cv + 6 - 12);
                                                }
                                            }
                                            else
                                            {
                                                TextRenderer.DrawText(g, subItem.Text, subItem.Font, bounds, itemFore, flags);
                                            }
                                        }
                                    }
                                }
                            }
                            ;
                        }
                        break;
                    }
                #endregion
                #region WM_SHOWWINDOW
                // Nothing is done here beyond the default handling.
                case 0x18: // WM_SHOWWINDOW
                    break;
                #endregion
                #region WM_MEASUREITEM
                case 0x2000 + 0x2c: // WM_REFLECT + WM_MEASUREITEM
                    mb_Measured = true;
                    // 16 is the byte offset of itemHeight in the Win32 MEASUREITEMSTRUCT, after
                    // CtlType, CtlID, itemID and itemWidth, so this sets the row height to
                    // RowHeight. A result of 1 reports the message as handled.
                    Marshal.WriteInt32(k_Msg.LParam + 16, ms32_RowHeight);
                    k_Msg.Result = new IntPtr(1);
                    break;
                #endregion
                default:
                    break;
            }
            return;
        }

        #region dispose
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container created in InitializeComponent together with the
            // control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
