/*
 * Re-exposes the NCReady bitmap held by ResourceBitmap through a static property.
 */
using System.Drawing;
using System.Resources;

namespace TelmeDor
{
    public class CommonImage
    {
        public static Bitmap NCReady
        {
            get
            {
                return ResourceBitmap.NCReady;
            }
        }
    }
}
