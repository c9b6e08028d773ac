using System.Drawing;
using TelmeDor;

namespace CalraDor
{
    /// <summary>
    /// Touch real form (side forms) without caption bar: style colours and resize hooks.
    /// </summary>
    public class TouchRealFormBase : VELRETORFormBase
    {
        protected Color CaptionTextColor, CaptionColor, BorderColor, InactiveCaptionTextColor, InactiveCaptionColor, InactiveBorderColor;
        protected Size OriginalClientSize;

        public TouchRealFormBase()
        {
            isTouchForm = true;
        }

        /// <summary>Colours of the caption (active/inactive) and of the client area.</summary>
        public void SetColors(Color captionText, Color caption, Color border, Color inactiveCaptionText, Color inactiveCaption, Color inactiveBorder, Color fore, Color back)
        {
            CaptionTextColor = captionText;
            CaptionColor = caption;
            BorderColor = border;
            InactiveCaptionTextColor = inactiveCaptionText;
            InactiveCaptionColor = inactiveCaption;
            InactiveBorderColor = inactiveBorder;
            ForeColor = fore;
            BackColor = back;
        }

        /// <summary>The window takes the current style when it opens.</summary>
        protected override void OnLoad(System.EventArgs e)
        {
            SetFormStyle();
            base.OnLoad(e);
        }

        public virtual void SetFormStyle()
        {
        }

        public virtual void StoreOriginalSizes()
        {
            OriginalClientSize = ClientSize;
        }

        public virtual void DoResizeControls()
        {
        }
    }
}
