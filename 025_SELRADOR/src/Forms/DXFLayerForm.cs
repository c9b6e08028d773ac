/*
 * Lets the user edit a layer list in the inherited grid, which the base constructor fills from the
 * given sorted list. AddBtn appends a row with three preset sub-items, and DelBtn removes the
 * current row; both refresh the scrollbar afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TelmeDor;
using static TelmeDor.DataListView;
using CalraDor;
using SELRADOR.SubOpData.DXFPanelInputListItem;


namespace SELRADOR.Forms
{
    public class DXFLayerForm : DatalistFormBase
    {
        private System.ComponentModel.IContainer components;
        private CalraDor.Btn AddBtn;
        private CalraDor.Btn DelBtn;

        #region public constructors
        public DXFLayerForm() { }

        public DXFLayerForm(SortedList<string, DXFLayerProp> dataList, Control iParent, string iHeaderText, string firstColumnName)
            : base(dataList, iParent, iHeaderText, firstColumnName, true)
        {
            InitializeComponent();
            SetParent(iParent);
        }
        #endregion



        #region private methods
        protected virtual void AddBtn_Click(object sender, EventArgs e)
        {
            // The new row always starts with the same three sub-item values.
            DataListViewItem i = new DataListViewItem();
            i.SubItems.Add("Réteg neve");
            i.SubItems.Add("1");
            i.SubItems.Add("100");
            listViewVELRETOR.Items.Add(i);
            listViewVELRETOR.InvalidateScrollbar(true);
        }

        protected virtual void DelBtn_Click(object sender, EventArgs e)
        {
            // Does nothing when no row is current; the scrollbar is refreshed in both cases.
            if (listViewVELRETOR.CurrentRowIndex > -1)
                listViewVELRETOR.Items.RemoveAt(listViewVELRETOR.CurrentRowIndex);
            listViewVELRETOR.InvalidateScrollbar(true);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AddBtn = new CalraDor.Btn(this.components);
            this.DelBtn = new CalraDor.Btn(this.components);
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // captionBar
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.captionBar.Size = new System.Drawing.Size(678, 22);
            //
            // ClientPanel
            //
            this.ClientPanel.Controls.Add(this.AddBtn);
            this.ClientPanel.Controls.Add(this.DelBtn);
            this.ClientPanel.Size = new System.Drawing.Size(678, 594);
            //
            // AddBtn
            //
            this.AddBtn.BackColor = System.Drawing.Color.White;
            this.AddBtn.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.AddBtn.BorderRounded = true;
            this.AddBtn.BorderStyle = CalraDor.Btn.tBorderStyle.None;
            this.AddBtn.ButtonImageFit = false;
            this.AddBtn.BackgroundImage = Resources.addBtn_gray;
            this.AddBtn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.AddBtn.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.AddBtn.InactiveBorderColor = System.Drawing.SystemColors.InactiveBorder;
            this.AddBtn.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.AddBtn.Location = new System.Drawing.Point(291, 524);
            this.AddBtn.Name = "AddBtn";
            this.AddBtn.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.AddBtn.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.AddBtn.Size = new System.Drawing.Size(96, 60);
            this.AddBtn.StayDown = false;
            this.AddBtn.TransparentImage = true;
            this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
            this.AddBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            //
            // DelBtn
            //
            this.DelBtn.BackColor = System.Drawing.Color.White;
            this.DelBtn.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.DelBtn.BorderRounded = true;
            this.DelBtn.BorderStyle = CalraDor.Btn.tBorderStyle.None;
            this.DelBtn.ButtonImageFit = false;
            this.DelBtn.BackgroundImage = Resources.delete_gray;
            this.DelBtn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.DelBtn.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.DelBtn.InactiveBorderColor = System.Drawing.SystemColors.InactiveBorder;
            this.DelBtn.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.DelBtn.Location = new System.Drawing.Point(416, 524);
            this.DelBtn.Name = "DelBtn";
            this.DelBtn.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.DelBtn.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.DelBtn.Size = new System.Drawing.Size(96, 60);
            this.DelBtn.StayDown = false;
            this.DelBtn.TransparentImage = true;
            this.DelBtn.Click += new System.EventHandler(this.DelBtn_Click);
            this.DelBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            //
            // DXFLayerForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Location = new System.Drawing.Point(200, 100);
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
