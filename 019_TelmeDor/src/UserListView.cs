/*
 * Owner-draws ListView items as a white tile holding the item's large image, with a translucent
 * blue overlay when selected and a centred caption below the image. The constructor prepares the
 * StringFormat and the overlay bitmap that OnDrawItem reuses for every item, and Dispose releases
 * both. Caption height depends on selection: unselected items get one font-height line, and
 * selected ones get as much height as the wrapped caption measures.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace TelmeDor
{
    public class UserListView : ListView
    {
        public HorizontalAlignment ItemAligment;
        private StringFormat sf = new StringFormat();
        private Image selectIm = null;

        private System.ComponentModel.IContainer components = null;

        public UserListView()
        {
            InitializeComponent();

            DoubleBuffered = true;
            sf.Alignment = StringAlignment.Center;

            // A 180 x 180 bitmap filled with translucent blue. OnDrawItem stretches it over the
            // tile of a selected item.
            selectIm = new Bitmap(180, 180);
            using (Graphics g = Graphics.FromImage(selectIm))
            {
                g.Clear(Color.FromArgb(220, 0, 128, 255));
                g.Clear(Color.FromArgb(220, 50, 150, 255));
                g.Dispose();
            }
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (OwnerDraw)
            {
                bool isSelected = (e.State & ListViewItemStates.Selected) != 0;
                // With HideSelection off, selection is taken from SelectedItems instead of
                // e.State, and only the first selected item counts.
                if (!HideSelection)
                {
                    isSelected = false;
                    if (SelectedItems != null && SelectedItems.Count > 0)
                    {
                        isSelected = SelectedItems[0].Index == e.ItemIndex;
                    }
                }

                Rectangle r = e.Bounds;
                Rectangle imgR = e.Bounds;
                int imgWidth = e.Bounds.Width;
                int imgBorder = 0;
                // With a large image list, the tile is the image size centred in the bounds, moved
                // 10 px down and made 10 px taller. The image is shrunk by 30 px (for sizes over
                // 140) or by 15 px, and is centred in the tile. Example: 160 px images in 200 px
                // bounds at (0,0) give tile (20,10,160x170) and image (35,17,130x130).
                if (LargeImageList != null)
                {
                    r.Size = LargeImageList.ImageSize;

                    r.X = r.X + (e.Bounds.Width - r.Width) / 2;
                    r.Y += 10;

                    if (LargeImageList.ImageSize.Width > 140)
                    {
                        imgWidth = LargeImageList.ImageSize.Width - 30;
                    }
                    else
                    {
                        imgWidth = LargeImageList.ImageSize.Width - 15;
                    }

                    imgBorder = (LargeImageList.ImageSize.Width - imgWidth) / 2;

                    r.Height += 10;
                    imgR = r;
                }

                e.Graphics.FillRectangle(Brushes.White, r);

                // Without an image list, imgR becomes a square as wide as the bounds, with no
                // border.
                imgR.Size = new Size(imgWidth, imgWidth);
                imgR.X += imgBorder;
                imgR.Y += imgBorder / 2;

                if (isSelected)
                {
                    if (LargeImageList != null)
                    {
                        if (e.Item.ImageIndex > -1)
                        {
                            e.Graphics.DrawImage(LargeImageList.Images[e.Item.ImageIndex], imgR);
                        }
                    }
                    // Drawn after the item image, so the overlay covers and tints it; the overlay
                    // is drawn through a gamma adjustment of 0.5.
                    using (ImageAttributes img = new ImageAttributes())
                    {
                        img.SetGamma(0.5f);
                        e.Graphics.DrawImage(selectIm, r, 0, 0, selectIm.Width, selectIm.Height, GraphicsUnit.Pixel, img);
                    }
                }
                else
                {
                    if (LargeImageList != null)
                    {
                        if (e.Item.ImageIndex > -1)
                        {
                            e.Graphics.DrawImage(LargeImageList.Images[e.Item.ImageIndex], imgR);
                        }
                    }
                }
                int addY = 3;

                // Captions are drawn only outside Details view and only when the text is
                // non-empty.
                if (View != View.Details)
                {
                    if (e.Item.Text.Length > 0)
                    {
                        int height = e.Item.Font.Height + 5;

                        if (LargeImageList != null & isSelected)
                        {
                            height = e.Bounds.Height - LargeImageList.ImageSize.Height;
                        }
                        else
                        {
                            height = e.Item.Font.Height;
                        }
                        // A selected caption is measured wrapped at the tile width and given its
                        // full measured height. If that exceeds the room computed above, the
                        // caption starts 3 px above the image bottom instead of 3 px below.
                        if (isSelected)
                        {
                            SizeF szf = e.Graphics.MeasureString(e.Item.Text, e.Item.Font, r.Width);
                            if (szf.Height > height)
                            {
                                addY = -3;
                            }
                            height = Convert.ToInt32(szf.Height) + 1;
                        }
                        e.Graphics.DrawString(e.Item.Text, e.Item.Font, Brushes.Black, new Rectangle(r.Left, imgR.Top + imgR.Height + addY, r.Width, height), sf);
                    }
                }
            }

            base.OnDrawItem(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Frees the overlay bitmap and the StringFormat created in the constructor.
                if (selectIm != null)
                {
                    selectIm.Dispose();
                }
                selectIm = null;
                if (sf != null)
                {
                    sf.Dispose();
                }
                sf = null;
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }    
}
