/*
 * A button-like Windows Forms control that, on mouse down, lays a grid of image panels into its
 * parent to the left of itself and lets the user pick one of them. The Items grid supplies one
 * PopUpCtrlItemBase per cell. ShowItems builds a myPanel for each cell, adds it to the parent and
 * keeps it in PopUpCtrlList, and HideItems removes and disposes those panels. Clicking an enabled
 * panel sets SelectedItem, hides the grid and raises SelectedItemChanged. fSelectVisible records
 * whether the panels are shown, so opening or closing twice in a row has no extra effect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class PopUpCtrl : UserControl
    {

        /// <summary>
        /// One selectable entry: the image for each state plus an arbitrary payload. The images are
        /// fixed at construction, while Enabled can change at any time and is read both when the
        /// grid is built and when a panel is clicked.
        /// </summary>
        public class PopUpCtrlItemBase
        {
            public Image Normal { get; private set; }
            public Image Selected { get; private set; }
            public Image Disabled { get; private set; }
            public object AdditionalData {get; private set;}
            public bool Enabled { get; set; } = true;

            public PopUpCtrlItemBase(Image iNormal, Image iSelected, Image iDisabled, object iAdditionalData)
            {
                Normal = iNormal;
                Selected = iSelected;
                Disabled = iDisabled;
                AdditionalData = iAdditionalData;
            }
        }


        /// <summary>
        /// Applied as BackgroundImageLayout to each popped-up panel, not to this control itself.
        /// </summary>
        public ImageLayout ItemsImageLayout { get; set; } = ImageLayout.Center;
        /// <summary>
        /// Pixel gap added between neighbouring panels, both horizontally and vertically.
        /// </summary>
        public int SpaceBetweenItems { get; set; } = 3;

        public delegate void SelectedItemChangedDelegate(PopUpCtrlItemBase iSelected, EventArgs e);
        /// <summary>
        /// Backing store for the SelectedItemChanged event; null while no handler is attached.
        /// </summary>
        private SelectedItemChangedDelegate _rSelectedItemChanged;

        PopUpCtrlItemBase[,] fItems = null;
        /// <summary>
        /// Panels that ShowItems has added to the parent, kept so that HideItems can find and
        /// dispose them.
        /// </summary>
        List<Control> PopUpCtrlList = new List<Control>();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Panel for one grid cell that keeps its item, so the click handler can recover the item
        /// from the sender.
        /// </summary>
        public class myPanel : Panel
        {
            public PopUpCtrlItemBase Data { get; private set; }

            public myPanel(PopUpCtrlItemBase iNewItem)
            {
                this.Data = iNewItem;
                this.BackgroundImage = Data.Normal;
            }
        }

        public PopUpCtrl()
        {
            InitializeComponent();
        }

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        ]
        public PopUpCtrlItemBase[,] Items
        {
            get
            {
                return fItems;
            }
            set
            {
                fItems = value;
                // Replacing the grid also selects its [0,0] element, so the array must be non-null
                // and non-empty in both dimensions, or this indexer throws.
                this.SelectedItem = fItems[0, 0];
            }
        }

        PopUpCtrlItemBase fSelectedItem = null;
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        ]
        public PopUpCtrlItemBase SelectedItem
        {
            get
            {
                return fSelectedItem;
            }
            set
            {
                fSelectedItem = value;
                // The control shows the selected item's Normal image, while the popup panel for
                // that same item uses its Selected image; a null selection clears the background.
                if (SelectedItem != null)
                    this.BackgroundImage = SelectedItem.Normal;
                else
                    this.BackgroundImage = null;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e){
             base.OnPaintBackground(e); 
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Each mouse down toggles the popup between open and closed.
        /// </summary>
        private void PopUpCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            if (fSelectVisible)
                HideItems();
            else
                ShowItems();
        }

        /// <summary>
        /// Losing focus closes an open popup; HideItems does nothing if the popup is already
        /// closed.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            HideItems();
        }


        bool fSelectVisible = false;
        private void ShowItems()
        {
            if (!fSelectVisible)
            {
                // Rows come from dimension 0 and columns from dimension 1.
                int iMax = Items.GetLength(0);
                int jMax = Items.GetLength(1);
                for (int i = 0; i < iMax; i++)
                {
                    for (int j = 0; j < jMax; j++)
                    {
                        myPanel pnlTmp = new myPanel(Items[i,j]);
                        pnlTmp.Name = this.Name + "_" + i + "_" + j;
                        pnlTmp.Size = this.Size;
                        // Columns extend leftwards and rows downwards from the control's own
                        // position in parent coordinates. For example, a 48x48 control at
                        // (200,100) with spacing 3 puts cell [0,0] at (149,100) and cell [1,1] at
                        // (98,151).
                        pnlTmp.Location = new Point( this.Location.X - (j+1) * (this.Width + SpaceBetweenItems), this.Location.Y + i * (this.Height + SpaceBetweenItems));
                        pnlTmp.BackgroundImageLayout = ItemsImageLayout;

                        // An enabled item shows its Selected image only when it is the current
                        // selection and that image exists. A disabled item shows Disabled when
                        // present. Every other case falls back to Normal.
                        if (Items[i, j].Enabled)
                        {
                            if (SelectedItem == Items[i, j] && Items[i, j].Selected != null)
                                pnlTmp.BackgroundImage = Items[i, j].Selected;
                            else
                                pnlTmp.BackgroundImage = Items[i, j].Normal;
                        }
                        else
                            if (Items[i, j].Disabled != null)
                                pnlTmp.BackgroundImage = Items[i, j].Disabled;
                            else
                                pnlTmp.BackgroundImage = Items[i, j].Normal;

                        pnlTmp.Click += SelectItem_Click;

                        PopUpCtrlList.Add(pnlTmp);
                        //Add to parent and bring to front
                        this.Parent.Controls.Add(pnlTmp);
                        // Child index 0 is the frontmost z-order slot, so each panel draws over
                        // the parent's existing children.
                        this.Parent.Controls.SetChildIndex(pnlTmp, 0);
                    }
                }

                fSelectVisible = true;
            }

        }

        /// <summary>
        /// Clicks on disabled panels are ignored and leave the popup open. For an enabled item, the
        /// selection is updated before the panels are removed, and handlers run only after the
        /// popup is gone, so they see the new SelectedItem.
        /// </summary>
        void SelectItem_Click(object sender, EventArgs e)
        {
            if (sender is myPanel)
            {
                PopUpCtrlItemBase iItem = (sender as myPanel).Data;
                if (iItem.Enabled)
                {
                    SelectedItem = iItem;
                    HideItems();

                    EventSelectedItemChangedFire(SelectedItem);
                }
            }


        }

        private void HideItems()
        {
            if (fSelectVisible)
            {
                // Only panels still held by the parent and named with this control's prefix are
                // detached and disposed. The list is cleared in every case, so the next ShowItems
                // starts empty.
                for (int i = 0; i < PopUpCtrlList.Count; i++)
                {
                    int iIdx = this.Parent.Controls.IndexOf(PopUpCtrlList[i]);

                    if (iIdx >= 0)
                    {
                        if (this.Parent.Controls[iIdx].Name.StartsWith(this.Name + "_"))
                        {
                            this.Parent.Controls[iIdx].Click -= new EventHandler(SelectItem_Click);
                            this.Parent.Controls.RemoveAt(iIdx);
                            PopUpCtrlList[i].Dispose();
                        }
                    }
                }
                PopUpCtrlList.Clear();



                fSelectVisible = false;
            }


        }

        /// <summary>
        /// Explicit accessors over the private delegate; handlers receive the chosen item and an
        /// empty EventArgs.
        /// </summary>
        public event SelectedItemChangedDelegate SelectedItemChanged
        {
            add
            {
                _rSelectedItemChanged += value;

            }
            remove
            {
                _rSelectedItemChanged -= value;
            }
        }


        /// <summary>
        /// Called only from SelectItem_Click, so assigning SelectedItem or Items in code does not
        /// raise the event.
        /// </summary>
        private void EventSelectedItemChangedFire(PopUpCtrlItemBase iSelected)
        {
            if (_rSelectedItemChanged != null)
            {
                _rSelectedItemChanged(iSelected, new EventArgs());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Name = "PopUpCtrl";
            this.Size = new System.Drawing.Size(48, 48);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PopUpCtrl_MouseDown);
            this.ResumeLayout(false);
        }

    }


}
