/*
 * Builds and holds the list of named camera views for a scene, read from the scene loader's view
 * points. Init must run first, because it stores the handler and loader that LookupViewPoints and
 * every ViewData use. It then calls LoadNew, which replaces the list instead of adding to it. Each
 * ViewData wraps one view point with its view type and applies it through SelectView, and the ISO
 * helpers derive a look direction and an up axis from the scene bounding box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GLVisualizerNET;

namespace GarviNia.ModelTree.DataHandling
{
    public class ViewHandler
    {
        #region ATTRIBUTES
        private SceneHandler vHandler;
        private SceneLoaderNET vLoader;

        /// <summary>
        /// Every entry that the code here adds is a ViewData, which Contains relies on when it
        /// casts.
        /// </summary>
        public List<Object> ViewList;
        #endregion

        #region CONSTRUCTORS
        public ViewHandler() { }
        #endregion

        public void Init(SceneHandler iHandler, SceneLoaderNET iLoader)
        {
            vHandler = iHandler;
            vLoader = iLoader;

            LoadNew();
        }
        public void LoadNew()
        {
            ViewList = new List<Object>();
            LookupViewPoints();
        }

        public bool Add(ViewInfo.eViewType newType)
        {
            int element = AddViewToScene(newType);
            // The element index is zero-based; a negative one means nothing was added.
            if(element >= 0)
            {
                ViewPointNET vp = vLoader.GetViewPoint(element);
                ViewList.Add(new ViewData(vHandler, vLoader, newType, vp));
               
                return true;
            }
            else
                return false;
        }

        public bool Contains(ViewInfo.eViewType iType)
        {
            for(int i = 0; i < ViewList.Count;i++)
            {
                if (((ViewData)ViewList[i]).Type == iType)
                    return true;
            }
            return false;
        }

        public void Remove(Object view)
        {
        }

        public void SetDefault(Object iView)
        {
        }

        private void LookupViewPoints()
        {
            int i = 0;
            // The scan stops at the handler's view point count or at the first index for which the
            // loader returns null, whichever comes first.
            while (vHandler.ViewPointSize > i && vLoader.GetViewPoint(i) != null)
            {
                // Names are split on ViewInfo.SplitChar, and only names with a second part are
                // considered; that part selects the view type.
                string[] split = vLoader.GetViewPoint(i).Name.Split(ViewInfo.SplitChar);
                if (split.Length > 1)
                {
                    if (split[1] == "USER")
                    {
                        // The relative path resolves against the current working directory. When
                        // the file exists it replaces the scene's USER view point, and if it has
                        // fewer than four fields no USER view is added at all.
                        if (File.Exists("ViewPointUser.txt"))
                        {
                            string[] viewData = File.ReadAllText("ViewPointUser.txt").Split(ViewInfo.SplitChar);
                            if(viewData.Length > 3)
                            {
                                ViewPointNET nvPoint = new ViewPointNET();
                                nvPoint.Name = viewData[0];
                                nvPoint.cameraID = Convert.ToInt16(viewData[1]);
                                // Decimal commas become points while the ', ' separators survive:
                                // '1,5, 2,0' becomes '1,5:2,0', then '1.5:2.0', then '1.5, 2.0'.
                                nvPoint.cameraMatrix = new matH4(viewData[2].Replace(", ",":").Replace(',','.').Replace(":",", "));
                                nvPoint.speed = Convert.ToDouble(viewData[3]);
                                ViewList.Add(new ViewData(vHandler, vLoader, ViewInfo.eViewType.USER,  nvPoint));
                            }                              
                        }
                        else
                            ViewList.Add(new ViewData(vHandler, vLoader, ViewInfo.eViewType.USER,  vLoader.GetViewPoint(i)));
                    }
                    else
                    {
                        // The second name part must exactly match an enum member's name, and names
                        // matching no member are skipped.
                        foreach (ViewInfo.eViewType type in Enum.GetValues(typeof(ViewInfo.eViewType)))
                        {
                            if (split[1] == type.ToString())
                            {
                                ViewList.Add(new ViewData( vHandler, vLoader, type, vLoader.GetViewPoint(i)));
                                break;
                            }
                        }
                    }
                }
                i++;
            }
        }

        private string GetGeneratedName(ViewInfo.eViewType iType)
        {
            // The name ends with GeneratedIndicator, which ViewData.ToString detects to label a
            // view as generated.
            return ViewInfo.GetXMLName(iType) + ViewInfo.SplitChar + ViewInfo.GeneratedIndicator;
        }

        private int AddViewToScene(ViewInfo.eViewType newType, int listElement = -1)
        {
            return -1;
        }

        private int AddViewToScene(ViewData newView)
        {
            return -1;
        }

        #region VIEW_EDIT CALCULATIONS
        /// <summary>
        /// Lengths are bbox[1, axis] minus bbox[0, axis]. For ISO1 with lenX 10 and lenY 20, mLen
        /// is 10 and the direction is (-0.5, -0.25, 1.5). View types other than the three ISO ones
        /// give null.
        /// </summary>
        private vecH4 GetPerspDir(ViewInfo.eViewType isoType)
        {
            double[,] bbox = vHandler.GetSceneBoundingBox();
            double lenX = bbox[1, 0] - bbox[0, 0];
            double lenY = bbox[1, 1] - bbox[0, 1];
            double lenZ = bbox[1, 2] - bbox[0, 2];
            double mLen;

            switch (isoType)
            {
                case ViewInfo.eViewType.ISO1:
                    mLen = Math.Min(lenX, lenY);
                    return vecH4.Direction(-HalfRatio(mLen, lenX), -HalfRatio(mLen, lenY), 1.5);
                case ViewInfo.eViewType.ISO2:
                    mLen = Math.Min(lenX, lenZ);
                    return vecH4.Direction(-HalfRatio(mLen, lenX), 1.5, -HalfRatio(mLen, lenZ));
                case ViewInfo.eViewType.ISO3:
                    mLen = Math.Min(lenY, lenZ);
                    return vecH4.Direction(1.5, -HalfRatio(mLen, lenY), -HalfRatio(mLen, lenZ));
                default:
                    return null;
            }
        }
        /// <summary>
        /// Half of part relative to whole; 0.5 when both are equal, so a flat box (0/0) gives no NaN.
        /// </summary>
        private static double HalfRatio(double part, double whole)
        {
            return part == whole ? 0.5 : part / 2 / whole;
        }
        /// <summary>
        /// For each type, the up axis is the axis that carries the fixed 1.5 component in
        /// GetPerspDir.
        /// </summary>
        private vecH4 GetPerspUpAxis(ViewInfo.eViewType isoType)
        {
            switch (isoType)
            {
                case ViewInfo.eViewType.ISO1:
                    return vecH4.Direction(0, 0, 1);
                case ViewInfo.eViewType.ISO2:
                    return vecH4.Direction(0, 1, 0);
                case ViewInfo.eViewType.ISO3:
                    return vecH4.Direction(1, 0, 0);
                default:
                    return null;
            }
        }
        #endregion
    } //end class ViewHandler

    public class ViewData
    {
        private SceneHandler vHandler;
        private SceneLoaderNET vLoader;
        /// <summary>
        /// Point must be set, since the ID is read from its camera ID.
        /// </summary>
        public int ID { get { return Point.cameraID; } }
        public ViewInfo.eViewType Type { get; private set; }
        public ViewPointNET Point { get; private set; }
        public vecH4 UpAxis { get; private set; }
        public vecH4 Direction { get; private set; }
        public string Name { get { return this.ToString(); } }
        public ViewData(SceneHandler iHandler, SceneLoaderNET iLoader, ViewInfo.eViewType iType, ViewPointNET iPoint)
        {
            vHandler = iHandler;
            vLoader = iLoader;

            Type = iType;
            Point = iPoint;
        }

        public void SelectView()
        {
            // The handler selects the view and fits the window only when the loader reports the
            // view point as changed.
            bool changed = vLoader.SetViewPoint(this.ID, Point);
            if(changed)
            {
                vHandler.SelectViewPoint((uint)ID);
                vHandler.FitWindow();
            }
        }

        #region OVERRIDES
        public override string ToString()
        {
            string addInfo = "";
            // Names ending with GeneratedIndicator, such as those built by GetGeneratedName, get '
            // generated' appended to the display name.
            if (Point != null && Point.Name != null && Point.Name.EndsWith(ViewInfo.GeneratedIndicator))
                addInfo = " generated";
            return ViewInfo.GetName(Type) + addInfo;
        }
        #endregion
    } //end class ViewData
}
