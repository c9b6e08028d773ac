/*
 * Runs on the command queue and sets the colour of an STL geometry object the caller already
 * holds. It returns null, so a caller going through CallAsyncCMD gets null back.
 */
using GLVisualizerNET;
using System.Drawing;

namespace GarviNia.ModelTree.Command
{
    public class AsyncCMDSTLColor : AsyncCMDBase<object>
    {
        private readonly STL_GEOM_NET_2 stl;
        private readonly Color color;
        public AsyncCMDSTLColor(STL_GEOM_NET_2 iSTL, Color iColor)
        {
            stl = iSTL;
            color = iColor;
        }
        protected override object DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            stl.STL_Color = color;
            return null;
        }
    }
}
