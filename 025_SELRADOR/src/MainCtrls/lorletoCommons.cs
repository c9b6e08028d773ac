/*
 * Shared helpers for controls and icons. ActivateControl and GetmySELRADOR both rely on
 * SearchTouchForm to find the TouchForm that contains a control. The image helpers resize a bitmap
 * into a new one and rotate a bitmap in place in right-angle steps. They also build grey and
 * red-tinted copies of an icon for inactive and failed states, starting either from a bitmap or
 * from a resource name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;

namespace SELRADOR.MainCtrls
{
    public class lorletoCommons
    {
        // Complete the activation of a control. Used for controls added at runtime.
        public static void ActivateControl(Control NewBtn)
        {
            // Registers a control added at runtime with its enclosing TouchForm so that form
            // handles its events; a control outside any TouchForm is left untouched.
            TouchForm mySELRADORTouch = SearchTouchForm(NewBtn);
            if (mySELRADORTouch != null)
            {
                if (mySELRADORTouch != null)
                    mySELRADORTouch.AddControlEventToForm(NewBtn);
            }
        }

        public static TouchForm GetmySELRADOR(Control iCTRL)
        {
            return SearchTouchForm(iCTRL);
        }

        /// <summary>
        /// Returns the control itself when it is a TouchForm, otherwise the nearest TouchForm among
        /// its parents, or null if there is none; iCtrl must not be null.
        /// </summary>
        public static TouchForm SearchTouchForm(Control iCtrl)
        {
            if (iCtrl is TouchForm)
                return (iCtrl as TouchForm);

            for (Control Ctrl = iCtrl.Parent; Ctrl != null; Ctrl = Ctrl.Parent)
            {
                if (Ctrl is TouchForm)
                    return (Ctrl as TouchForm);
            }
            return null;
        }

        //--20/05/2019
        public Image SetImageSize(Image image, int width, int height)
        {
            // Draws the whole source into a new bitmap of exactly width by height, so the aspect
            // ratio is not kept, and the caller owns and must dispose the result. The source DPI
            // is copied across.
            Rectangle destRect = new Rectangle(0, 0, width, height);
            Bitmap destImage = new Bitmap(width, height);
            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            using (var graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy writes source pixels, alpha included, instead of blending them with
                // the empty destination.
                graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
                {
                    // Mirroring the source past its edges stops bicubic sampling from pulling in
                    // transparent pixels, which would otherwise leave a faint border.
                    wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }
        //--It's shouldn't be in this class
        //--But it's convenient.
        //--Who wants to use it can use it.
        public static void RotateBitmap(ref Bitmap bitmap, int degree)
        {
            // Rotates clockwise in place, changing the bitmap the caller holds. Only 90, 180 and
            // 270 have any effect; any other value, or a null bitmap, leaves it unchanged.
            if (bitmap != null)
            {
                switch (degree)
                {
                    case 90:
                        bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case 180:
                        bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 270:
                        bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    default:
                        break;
                }
            }
        }

        //--Get Grey Icon
        public static void GetInactiveIcon(ref Bitmap fMyIcon, ref Bitmap fMyIconInactive, ref Bitmap fMyIconFailedGenerate, Bitmap bitmap)
        {
            try
            {
                // fMyIcon receives the same bitmap object, while the other two outputs are new
                // copies of it; a null bitmap sets all three outputs to null.
                fMyIcon = null;
                fMyIcon = bitmap;
                fMyIconInactive = null;
                fMyIconFailedGenerate = null;
                if (bitmap != null)
                {
                    fMyIconInactive = (Bitmap)fMyIcon.Clone(new Rectangle(0, 0, fMyIcon.Width, fMyIcon.Height), fMyIcon.PixelFormat);
                    fMyIconFailedGenerate = (Bitmap)fMyIcon.Clone(new Rectangle(0, 0, fMyIcon.Width, fMyIcon.Height), fMyIcon.PixelFormat);
                    System.Drawing.Color pixel;
                    for (int i = 0; i < fMyIconInactive.Height; i++)
                    {
                        for (int j = 0; j < fMyIconInactive.Width; j++)
                        {
                            pixel = fMyIconInactive.GetPixel(j, i);
                            int alpha = pixel.A;
                            int r = pixel.R;
                            int g = pixel.G;
                            int b = pixel.B;
                            // Grey is the plain average of the three channels with alpha kept, so
                            // (120, 60, 30) becomes (70, 70, 70).
                            int Avg = (r + g + b) / 3;
                            fMyIconInactive.SetPixel(j, i, System.Drawing.Color.FromArgb(alpha, Avg, Avg, Avg));
                        }
                    }
                    for (int i = 0; i < fMyIconFailedGenerate.Height; i++)
                    {
                        for (int j = 0; j < fMyIconFailedGenerate.Width; j++)
                        {
                            pixel = fMyIconFailedGenerate.GetPixel(j, i);
                            int alpha = pixel.A;
                            int r = pixel.R;
                            int g = pixel.G;
                            int b = pixel.B;
                            // The failed copy keeps red and sets green and blue to a sixth of the
                            // channel sum, so (120, 60, 30) becomes (120, 35, 35), a darker red
                            // tint.
                            int Avg = (r + g + b) / 6;
                            fMyIconFailedGenerate.SetPixel(j, i, System.Drawing.Color.FromArgb(alpha, r, Avg, Avg));
                        }
                    }





                }

            }
            catch (Exception)
            {
                throw;
            }



        }

        /// <summary>
        /// Looks the bitmap up by resource name. A name missing from the resources gives null and
        /// therefore three null outputs, and a resource that is not a Bitmap throws
        /// InvalidCastException.
        /// </summary>
        public void GetInactiveIcon(ref Bitmap fMyIcon, ref Bitmap fMyIconInactive, ref Bitmap fMyIconFailedGenerate, string bitmap)
        {
            try
            {
                Bitmap theBitmap = (Bitmap)Resources.ResourceManager.GetObject(bitmap);
                GetInactiveIcon(ref fMyIcon, ref fMyIconInactive, ref fMyIconFailedGenerate, theBitmap);
            }

            catch (Exception)
            {
                throw;
            }


        }
    }
}
