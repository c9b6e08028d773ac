using GLVisualizerNET;
using MachInterfaceNET;
using System;

namespace GarviNia.ModelTree.DataHandling
{
    public class ViewData
    {
        #region Variables
        private SceneHandler vHandler;
        private SceneLoaderNET vLoader;
        #endregion

        /// <summary>
        /// Reffering to an existing ViewPointNET stored in loader or empty if type is not ORTHOGRAPHIC
        /// </summary>
        public int ID { get { return Point.cameraID; } }
        /// <summary>
        /// Specific iso/front/back/top/bottom/... type
        /// </summary>
        public ViewInfo.eViewType Type { get; private set; }
        /// <summary>
        /// Holds transformation matrix and additional information
        /// </summary>
        public ViewPointNET Point { get; private set; }
        /// <summary>
        /// Preferable up direction
        /// </summary>
        public vecH4 UpAxis { get; private set; }
        /// <summary>
        /// Preferable viewing direction
        /// </summary>
        public vecH4 Direction { get; private set; }
        /// <summary>
        /// Returns StringVal
        /// </summary>
        public string Name { get { return this.ToString(); } }

        public ViewData(SceneHandler iHandler, SceneLoaderNET iLoader, ViewInfo.eViewType iType, ViewPointNET iPoint)
        {
            vHandler = iHandler;
            vLoader = iLoader;
            Type = iType;
            Point = iPoint;
        }

        /// <summary>
        /// Selects view and fits scene in window
        /// </summary>
        public void SelectView(bool iFitWindow = true)
        {
            if(vLoader.SetViewPoint(ID, Point))
            {
                vHandler.SelectViewPoint((uint)ID);
                if (iFitWindow)
                    vHandler.FitWindow();
            }
        }

        public override string ToString()
        {
            string generated = "";
            if (Point != null && Point.Name != null && Point.Name.EndsWith(ViewInfo.GeneratedIndicator))
                generated = " generated";
            return ViewInfo.GetName(Type) + generated;
        }
    }
}
