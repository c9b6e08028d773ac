using System.Collections.Generic;
using System.IO;

using GLVisualizerNET;
using MachInterfaceNET;

namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// Storage provider for all upcoming types of views.
    /// If XML contains non standard ViewPoint missing ViewData objects
    /// will be missing.
    /// </summary>
    public class ViewHandler
    {
        #region Variables
        private SceneHandler vHandler;
        private SceneLoaderNET vLoader;
        #endregion

        #region Properties

        /// <summary>
        /// List containing viewdata objects
        /// </summary>
        public List<object> ViewList;

        #endregion

        #region Operations
        /// <summary>
        /// Init ViewHandler
        /// </summary>
        /// <param name="iHandler"></param>
        /// <param name="iLoader"></param>
        public void Init(SceneHandler iHandler, SceneLoaderNET iLoader)
        {
            vHandler = iHandler;
            vLoader = iLoader;
            LoadNew();
        }

        /// <summary>
        /// Create new standard view elements
        /// </summary>
        public void LoadNew()
        {
            ViewList = new List<object>();
            LookupViewPoints();
        }

        /// <summary>
        /// Add view
        /// </summary>
        /// <param name="newType">View element to be added and created</param>
        public bool Add(ViewInfo.eViewType newType)
        {
            int resAdd = AddViewToScene(newType);
            if (resAdd >= 0)
            {
                ViewPointNET newView = vLoader.GetViewPoint(resAdd);
                ViewList.Add(new ViewData(vHandler, vLoader, newType, newView));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determine if any ViewData object of ViewList has same type
        /// </summary>
        /// <param name="iType"></param>
        /// <returns></returns>
        public bool Contains(ViewInfo.eViewType iType)
        {
            for (int i = 0; i < ViewList.Count; i++)
            {
                if ((ViewList[i] as ViewData).Type == iType)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Remove a single view
        /// </summary>
        /// <param name="view">To be removed view</param>
        public void Remove(object view)
        {
            if (view is ViewData)
            {
                bool selectFirst = ViewList.IndexOf(view) == (ViewList.Count - 1);

                ViewList.Remove(view as ViewData);
                vLoader.ClearCameras();
                for (int i = 0; i < ViewList.Count; i++)
                    AddViewToScene((ViewList[i] as ViewData).Type, i);

                if (selectFirst && ViewList.Count > 0)
                    (ViewList[0] as ViewData).SelectView();
            }
        }
        /// <summary>
        /// Set default view element (move to first element)
        /// </summary>
        /// <param name="iView">View to be defaulted</param>
        public void SetDefault(object iView)
        {
            if (iView is ViewData)
            {
                ViewData temp = iView as ViewData;
                if (Contains(temp.Type))
                {
                    ViewList.Remove(temp);
                    ViewList.Insert(0, temp);
                    vLoader.ClearCameras();
                    for (int i = 0; i < ViewList.Count; i++)
                        AddViewToScene((ViewList[i] as ViewData).Type, i);

                    temp.SelectView();
                }
            }
        }

        /// <summary>
        /// Fill ViewList with data from loader and complete missing viewpoints
        /// </summary>
        private void LookupViewPoints()
        {
            int counter = 0;
            while (vHandler.ViewPointSize > counter && vLoader.GetViewPoint(counter) != null)
            {
                string[] nameSplit = vLoader.GetViewPoint(counter).Name.Split(ViewInfo.SplitChar);
                if (nameSplit.Length > 1)
                {
                    // read userview from text if exists
                    if (nameSplit[1]=="USER")
                    {
                        if (File.Exists("ViewPointUser.txt"))
                        {
                            // read in dir format
                            var viewLines = File.ReadAllText("ViewPointUser.txt").Split(ViewInfo.SplitChar);
                            if (viewLines.Length>3) {
                                ViewPointNET userView = new ViewPointNET();
                                userView.Name = viewLines[0];
                                userView.cameraID = System.Convert.ToInt16(viewLines[1]);

                                userView.cameraMatrix = new matH4(viewLines[2].Replace(", ", ":").Replace(',','.').Replace(":", ", "));
                                userView.speed = System.Convert.ToDouble(viewLines[3]);

                                ViewList.Add(new ViewData(vHandler, vLoader, ViewInfo.eViewType.USER, userView));

                            }
                        }
                        else ViewList.Add(new ViewData(vHandler, vLoader, ViewInfo.eViewType.USER, vLoader.GetViewPoint(counter)));
                    }
                    else
                    {
                        foreach (ViewInfo.eViewType eVT in System.Enum.GetValues(typeof(ViewInfo.eViewType)))
                        {
                            if (nameSplit[1] == eVT.ToString())
                            {
                                ViewList.Add(new ViewData(vHandler, vLoader, eVT, vLoader.GetViewPoint(counter)));
                                break;
                            }
                        }
                    }
                }
                counter++;
            }
        }

        /// <summary>
        /// Easy handling view point name
        /// </summary>
        /// <param name="iType">Corresponding type</param>
        private string GetGeneratedName(ViewInfo.eViewType iType)
        {
            return ViewInfo.GetXMLName(iType) + ViewInfo.SplitChar + ViewInfo.GeneratedIndicator;
        }

        /// <summary>
        /// Adds a predefined view to the loader
        /// (new or already stored views if listElement is set)
        /// </summary>
        /// <param name="newType">New adding EnumView</param>
        /// <param name="listElement">index of element to be added, -1 if new</param>
        /// <returns></returns>
        private int AddViewToScene(ViewInfo.eViewType newType, int listElement = -1)
        {
            int result = -1;
            if (ViewInfo.IsOrthographic(newType))
                result = vLoader.AddORTOViewPoint(GetGeneratedName(newType), ViewInfo.GetDir(newType), ViewInfo.GetUpAxis(newType));
            else
                result = vLoader.AddPERSPECTIVEViewPoint(GetGeneratedName(newType), GetPerspDir(newType), GetPerspUpAxis(newType));

            result--;

            if (listElement > -1)
                vLoader.SetViewPoint(result, (ViewList[listElement] as ViewData).Point);

            return result;
        }
        private int AddViewToScene(ViewData newView)
        {
            int result = -1;
            if (ViewInfo.IsOrthographic(newView.Type))
                result = vLoader.AddORTOViewPoint(newView.Name, newView.Direction, newView.UpAxis);
            else
                result = vLoader.AddPERSPECTIVEViewPoint(newView.Name, newView.Direction, newView.UpAxis);

            return result;
        }

        /// <summary>
        /// Get a direction for given iso view type
        /// </summary>
        /// <param name="isoType">Iso type to get a direction for</param>
        private vecH4 GetPerspDir(ViewInfo.eViewType isoType)
        {
            double[,] boundBox = vHandler.GetSceneBoundingBox();    //this calls getscenebbox and therefor doesn't wait for recalc internal bbox llike scene loader getVP();
            double workX = boundBox[1, 0] - boundBox[0, 0];
            double workY = boundBox[1, 1] - boundBox[0, 1];
            double workZ = boundBox[1, 2] - boundBox[0, 2];
            double transX;
            switch (isoType)
            {
                case ViewInfo.eViewType.ISO1:
                    transX = System.Math.Min(workX, workY);
                    return vecH4.V0(-HalfRatio(transX, workX), -HalfRatio(transX, workY), 1.5);
                case ViewInfo.eViewType.ISO2:
                    transX = System.Math.Min(workX, workZ);
                    return vecH4.V0(-HalfRatio(transX, workX), 1.5, -HalfRatio(transX, workZ));
                case ViewInfo.eViewType.ISO3:
                    transX = System.Math.Min(workY, workZ);
                    return vecH4.V0(1.5, -HalfRatio(transX, workY), -HalfRatio(transX, workZ));
                default:
                    return null;
            }
        }
        /// <summary>
        /// Half of part relative to whole (0.5 when both are equal)
        /// </summary>
        private static double HalfRatio(double part, double whole)
        {
            return part == whole ? 0.5 : part / 2 / whole;
        }
        /// <summary>
        /// Get an up axis for given iso view type
        /// </summary>
        /// <param name="isoType">View type to get an up axis for</param>
        private vecH4 GetPerspUpAxis(ViewInfo.eViewType isoType)
        {
            return vecH4.V0(0, 0, 1);
        }
        #endregion
    }
}
