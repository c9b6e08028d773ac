/*
 * Runs on the command queue: it takes a snapshot of the OpenGL view and saves it either to a file
 * path or as PNG to a stream, depending on the constructor used.
 */
using GLVisualizerNET;
using System.Drawing.Imaging;
using System.IO;

namespace GarviNia.ModelTree.Command
{
    public class AsyncSnapOpenGLImage : AsyncCMDBase<bool>
    {
        private readonly string _filePath;
        /// <summary>
        /// Stays null when the path constructor is used, which makes DoExecute save to the path
        /// instead.
        /// </summary>
        private readonly FileStream _stream = null;
        public AsyncSnapOpenGLImage(string iImagePath)
        {
            _filePath = iImagePath;
        }
        public AsyncSnapOpenGLImage(FileStream iStream)
        {
            _stream = iStream;
        }

        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            bool ret= false;
            var img = vHandler.SnapOpenGLImage();
            try
            {
                if (_stream != null)
                    img.Save(_stream, ImageFormat.Png);
                else
                    img.Save(_filePath);
            }
            finally
            {
                // The snapshot is disposed even if saving throws. The exception still propagates,
                // so true is returned only after a save that worked.
                img.Dispose();
            }
            ret = true;
            return ret;
        }
    }
}
