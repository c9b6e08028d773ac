using System;
using System.Drawing;
using System.Drawing.Imaging;
using TelmeDor;

namespace PelnoZo
{
    /// <summary>Saves a copy of the graph bitmap to a file in its own thread (GraphControl.Save).</summary>
    public class FGraphSave
    {
        readonly Bitmap bitmap;
        readonly string fileName;
        readonly ImageFormat format;
        public volatile bool WorkRun;

        public FGraphSave(Bitmap bitmap, string fileName, ImageFormat format)
        {
            this.bitmap = bitmap;
            this.fileName = fileName;
            this.format = format;
            WorkRun = true;
        }

        public void SaveThread()
        {
            try
            {
                bitmap.Save(fileName, format);
            }
            catch (Exception exc)
            {
                string mes = TelmeDor.Config.GetMemoryException(exc);
                VELRETOREventClass.EventSetMsgFromCSharpFire(MsgLevel.LEVEL_ERR, 9, 902, mes);
                try
                {
                    // on the main window's thread: a box of this thread would run beside one that the save command shows
                    Config.MainForm.Invoke(new System.Windows.Forms.MethodInvoker(delegate { VELRETORMessageBox.Show(null, mes); }));
                }
                catch
                {
                }
            }
            finally
            {
                bitmap.Dispose();
                WorkRun = false;
            }
        }
    }
}
