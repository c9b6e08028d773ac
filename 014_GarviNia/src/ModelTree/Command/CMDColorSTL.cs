/*
 * Recolors one STL body through the editor-operation handler and keeps a readable command name.
 * DoExecute re-resolves the stored ID, captures the previous color once, rewrites Name with the
 * node's name and both colors, then applies the new color.
 */
using GLVisualizerNET;
using NCT;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.TreeViewModel.Nodes;

namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// Color the selected STL command.
    /// </summary>
    public class CMDColorSTL : EditorCMDBase<bool>
    {
        private readonly System.Drawing.Color _color;
        private int _stlID;
        /// <summary>
        /// Color.Empty marks the old color as not yet captured; once a real color is read it is
        /// kept for every later execution.
        /// </summary>
        private System.Drawing.Color _oldcolor = System.Drawing.Color.Empty;

        public CMDColorSTL(System.Drawing.Color iNewColor, int iSTLID)
        {
            _color = iNewColor;
            _stlID = iSTLID;
            this.Name = "Change STL color to " + iNewColor;
        }

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            _stlID = iHnd.TreeH.GetCurrentID(_stlID);
            NodeView n = iHnd.TreeH.GetNodeByID(_stlID);
            if (n != null)
            {
                if (_oldcolor == System.Drawing.Color.Empty)
                {
                    STL_GEOM_NET_2 stl = iHnd.EdOpH.GetSTL(n);
                    if (stl != null) _oldcolor = stl.STL_Color;
                    this.Name = "Change \"" + n.CustomName + "\"'s color from " + _oldcolor + " to " + _color;
                }
            }

            // Called even when no node was found, and Success is set regardless.
            iHnd.EdOpH.ColorSTL(_color, _stlID);
            Success = true;

            return true;
        }
    }
}
