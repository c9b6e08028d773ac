/*
 * Defines two editor commands: one sets the global collision offset and one recolors an STL node.
 * Each records the value it replaces on its first execution only, so the Name built from that
 * value keeps the first-seen value however often the command executes.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.TreeViewModel;
using System.Linq;
using Color = System.Drawing.Color;
using System.Windows.Media;
using static GarviNia.ModelTree.DataHandling.JointData;
using System.Windows.Controls;

namespace GarviNia.ModelTree.Command {
    public class CMDUpdateCollisionOffset : EditorCMDBase<bool>
    {
        private readonly double[] _newOffset;
        private double[] _oldOffset;
        public CMDUpdateCollisionOffset(double[] iNewGlobalOffset)
        {
            _newOffset = iNewGlobalOffset;
            // This provisional name shows only the first offset component. DoExecute replaces it
            // with both full triplets, so both arrays need at least three entries.
            Name = "Set global collision offset to " + _newOffset[0] + " mm";
        }
        protected override bool DoExecute(EditorHandlers iHnd)
        {
            if (_oldOffset == null)
                _oldOffset = iHnd.CollH.GetGlobalCollOffset();

            iHnd.CollH.UpdateCollisionOffset(_newOffset);
            Success = true;
            Name = "Set global collision offset from [" + _oldOffset[0] + ", " + _oldOffset[1] + ", " + _oldOffset[2] + "] to [" + _newOffset[0] + ", " + _newOffset[1] + ", " + _newOffset[2] + "] mm";
            return true;
        }
    }
    public class CMDColorSTL : EditorCMDBase<bool>
    {
        private readonly Color _color;
        private int _stlID;
        /// <summary>
        /// Color.Empty marks the old color as not yet captured. If the STL lookup returns null, the
        /// field stays Empty and capture is tried again on the next execution.
        /// </summary>
        private Color _oldcolor = Color.Empty;
        public CMDColorSTL(Color iNewColor, int iSTLID)
        {
            _color = iNewColor;
            _stlID = iSTLID;
            Name = "Change STL color to " + iNewColor.ToString();
        }
        protected override bool DoExecute(EditorHandlers iHnd)
        {
            // The mapped ID is written back into _stlID, so later executions start from the
            // updated ID.
            _stlID = iHnd.TreeH.GetCurrentID(_stlID);
            var node = iHnd.TreeH.GetNodeByID(_stlID);
            if (node != null)
            {
                if (_oldcolor == Color.Empty)
                {
                    var g = iHnd.EdOpH.GetSTL(node);
                    if (g != null) _oldcolor = g.STL_Color;
                    Name = "Change \"" + node.CustomName + "\"'s color from " + _oldcolor.ToString() + " to " + _color.ToString();
                }
            }
            iHnd.EdOpH.ColorSTL(_color, _stlID);

            Success = true;
            return true;
        }
    }
}
