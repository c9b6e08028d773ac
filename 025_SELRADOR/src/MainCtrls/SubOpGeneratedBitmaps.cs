/*
 * Caches the normal, inactive and failed icon bitmaps per button name. On the first request for a
 * name they are created through lorletoCommons.GetInactiveIcon, and every later call returns the
 * stored set.
 */
using System.Collections.Generic;

namespace SELRADOR.MainCtrls
{
    public class SubOpGeneratedBitmaps
    {
       public GenBitmaps GetIcons(string btnName)
        {
            // Each name is generated once; whatever bitmaps come back, including null ones, are
            // cached and reused.
            if (!subOPBitmapList.ContainsKey(btnName))
            {
                GenerateIcons(btnName);
            }
            
            return subOPBitmapList[btnName];
        }

        private void GenerateIcons(string btnName)
        {
            System.Drawing.Bitmap iIcon = null;
            System.Drawing.Bitmap iInactiveCon = null;
            System.Drawing.Bitmap iFailedCon = null;
            lorletoCommons myCommon = new lorletoCommons();
            myCommon.GetInactiveIcon( ref iIcon, ref iInactiveCon, ref iFailedCon, btnName);
            GenBitmaps myBitmap = new GenBitmaps(iIcon, iInactiveCon, iFailedCon);
            subOPBitmapList.Add(btnName, myBitmap);
        }


        System.Collections.Generic.SortedList<string, GenBitmaps> subOPBitmapList = new System.Collections.Generic.SortedList<string, GenBitmaps>();

        /// <summary>
        /// The struct holds three references, so copies share the same Bitmap objects, and
        /// disposing a bitmap from any copy affects the cached entry.
        /// </summary>
        public struct GenBitmaps
        {
            private System.Drawing.Bitmap icon;
            private System.Drawing.Bitmap inactiveICon;
            private System.Drawing.Bitmap failedIcon;

            public GenBitmaps(System.Drawing.Bitmap iIcon, System.Drawing.Bitmap iInactiveCon, System.Drawing.Bitmap iFailedCon)
            {
                icon = iIcon;
                inactiveICon = iInactiveCon;
                failedIcon = iFailedCon;
            }

            public System.Drawing.Bitmap GetIcon()
            {
                return icon;
            }

            public System.Drawing.Bitmap GetInactiveICon()
            {
                return inactiveICon;
            }

            public System.Drawing.Bitmap GetFailedIcon()
            {
                return failedIcon;
            }
        }
    }
}
