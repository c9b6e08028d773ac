using System.Drawing;

namespace TelmeDor
{
    /// <summary>One entry of VELRETORLabel.TextIconList: an icon drawn before the text, and its text.</summary>
    public struct TextIconStruct
    {
        public Bitmap BitmapIcon;
        public string Text;
    }
}
