using System.Drawing;
using System.Drawing.Drawing2D;

namespace CalraDor
{
    /// <summary>
    /// Button that is not a child window: its owner (CaptionBar) places it and draws it
    /// into its own graphics; enabled/disabled/down drawn like a Btn.
    /// </summary>
    public class BtnEnDisDrw : Btn
    {
        /// <summary>The image is centred and fitted into the button.</summary>
        public bool CenterFit
        {
            get { return Center && fImageFit; }
            set { Center = value; fImageFit = value; }
        }

        /// <summary>The button is drawn pressed.</summary>
        public bool Down
        {
            get { return down; }
            set { down = value; }
        }

        /// <summary>The point (owner's coordinates) is on the button.</summary>
        public bool Contains(int x, int y)
        {
            return Bounds.Contains(x, y);
        }

        /// <summary>Frees the button with its drawing objects.</summary>
        public void DisposeContols()
        {
            Dispose();
        }

        /// <summary>Draws the button at its Bounds into the owner's graphics.</summary>
        public new void Draw(Graphics graphics)
        {
            if (Width <= 0 || Height <= 0)
                return;
            GraphicsState state = graphics.Save();
            graphics.SetClip(Bounds);
            graphics.TranslateTransform(Left, Top);
            base.Draw(graphics);
            graphics.Restore(state);
        }
    }
}
