/*
 * Writes a bitmap to a file in a given image format as a background job whose progress callers
 * poll through WorkRun; a failure is sent out as a message event rather than thrown.
 */
using System.Drawing;
using System.Drawing.Imaging;
using TelmeDor;

namespace WelvoNia
{
    internal class FDxfGraphSave
    {
        // subroutine Thread-running
        private bool fRun;

        public bool WorkRun => fRun;


        // Constructor
        public FDxfGraphSave(Bitmap ibitmapBuffer0, string ifilename, ImageFormat iIMF)
        {
            bitmapBuffer0 = ibitmapBuffer0;
            FileName = ifilename;
            IMF = iIMF;
        }

        private string FileName = "";
        private Bitmap bitmapBuffer0;
        private ImageFormat IMF;

        // Save the drawing bitmap as image file
        public void SaveGraphThread()
        {
            fRun = true;
            try
            {
                bitmapBuffer0.Save(FileName, IMF);
            }
            catch (System.Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, "Dxf: " + ex.Message);
            }
            finally
            {
                // Runs in finally, so WorkRun returns to false after both success and failure.
                fRun = false;
            }
        }
    }
}
