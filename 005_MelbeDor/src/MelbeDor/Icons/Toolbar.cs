using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelbeDor.Icons;

namespace MelbeDor.Icons
{
    /// <summary>Size of the toolbar's icons in pixels (grows with the screen's DPI).</summary>
    public class ToolBarIconBase
    {
        public static int xySize = 32;
    }

    /// <summary>One tool of the ladder toolbar: its picture, the element it puts on the ladder, its mouse cursor (NCursor).</summary>
    public class ToolBarIcon : ToolBarIconBase
    {
        public Image MyImage;
        public Type Elem;
        public byte Cursor_type;
    }
}

namespace MelbeDor
{
    /// <summary>The editor's mouse cursors: the index of each in ToolbarImages (cur0 .. cur12), as PlcForm numbers them.</summary>
    public static class NCursor
    {
        // PlcForm: Opened_cur 0, Closed_cur 1, Out_cur 2, OutNot_cur 3, Left_cur 4, Down_cur 5, Right_cur 6,
        // NormalL_cur 7, LForm_cur 8, Vertical_cur 9, SimpleLine_cur 10, Instruction_cur 11, Up_cur 12.
        public const byte HORIZONTALPANEL = 0, VERTICALPANEL = 1, CIRCLE = 2, NESW = 3, PRINT = 4, SYMBOL = 5, ODBC = 6,
            RCORNER = 7, LCORNER = 8, TARGET = 9, AREA = 10, NONWR = 11, UPSIDEDOWN = 12;
    }

    /// <summary>
    /// A group of tools on the toolbar: shows its current tool (Icon); a touch selects it, and when the
    /// group holds more tools their list (isf) opens to choose another.
    /// </summary>
    public class GroupIcon : Control
    {
        public List<ToolBarIcon> iconList = new List<ToolBarIcon>();
        private ToolBarIcon icon;
        /// <summary>The list of the group's tools, open while choosing.</summary>
        public FlowLayoutPanel isf;
        private bool selected;

        public GroupIcon()
        {
            Size = new Size(ToolBarIconBase.xySize, ToolBarIconBase.xySize);
        }

        public ToolBarIcon Icon
        {
            get { return icon; }
            set { icon = value; Invalidate(); }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (icon != null && icon.MyImage != null)
                e.Graphics.DrawImage(icon.MyImage, ClientRectangle);
            if (iconList.Count > 1)
                e.Graphics.FillPolygon(Brushes.Black, new Point[] { new Point(Width - 7, Height - 1), new Point(Width - 1, Height - 1), new Point(Width - 1, Height - 7) });
            if (selected)
                e.Graphics.DrawRectangle(Pens.Red, 0, 0, Width - 1, Height - 1);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            GroupPanel panel = Parent as GroupPanel;
            if (panel != null)
                panel.SelectGroupIcon(this);
            if (iconList.Count > 1)
                ShowList();
        }

        private void ShowList()
        {
            Control top = TopLevelControl ?? Parent;
            if (isf == null)
            {
                isf = new FlowLayoutPanel();
                isf.BorderStyle = BorderStyle.FixedSingle;
                isf.BackColor = SystemColors.Control;
                foreach (ToolBarIcon ti in iconList)
                {
                    ToolBarIcon tool = ti;
                    PictureBox pb = new PictureBox();
                    pb.Size = new Size(ToolBarIconBase.xySize, ToolBarIconBase.xySize);
                    pb.SizeMode = PictureBoxSizeMode.StretchImage;
                    pb.Image = tool.MyImage;
                    pb.Click += delegate
                    {
                        Icon = tool;
                        isf.Visible = false;
                        if (Parent is GroupPanel)
                            ((GroupPanel)Parent).SelectGroupIcon(this);
                    };
                    isf.Controls.Add(pb);
                }
                isf.Size = new Size((ToolBarIconBase.xySize + 6) * Math.Min(8, iconList.Count) + 4,
                    (ToolBarIconBase.xySize + 6) * ((iconList.Count + 7) / 8) + 4);
                top.Controls.Add(isf);
            }
            isf.Location = top.PointToClient(PointToScreen(new Point(0, Height)));
            isf.Visible = true;
            isf.BringToFront();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && isf != null)
                isf.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>The toolbar's selection tool: with it the ladder selects instead of putting elements.</summary>
    public class SelectionModeIcon : GroupIcon
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillPolygon(Brushes.Black, new Point[] { new Point(Width / 4, Height / 8), new Point(Width / 4, Height * 7 / 8),
                new Point(Width / 2, Height * 5 / 8), new Point(Width * 3 / 4, Height * 5 / 8) });
            base.OnPaint(e);
        }
    }

    /// <summary>
    /// The toolbar: one of its groups is selected at a time; IconSelected tells the tool to put on the
    /// ladder (null: the selection tool).
    /// </summary>
    public class GroupPanel : Panel
    {
        public delegate void IconSelectedDelegate(ToolBarIcon icon);
        public event IconSelectedDelegate IconSelected;

        public void SelectGroupIcon(GroupIcon group)
        {
            foreach (Control c in Controls)
                if (c is GroupIcon)
                {
                    ((GroupIcon)c).Selected = c == group;
                    if (c != group && ((GroupIcon)c).isf != null)
                        ((GroupIcon)c).isf.Visible = false;
                }
            if (IconSelected != null)
                IconSelected(group is SelectionModeIcon ? null : group.Icon);
        }
    }
}
