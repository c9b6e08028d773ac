/*
 * Changes the global collision offset through the collision handler, recording the previous value
 * so the command name reports both.
 */
using GLVisualizerNET;
using NCT;

namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// Update collision offset command.
    /// </summary>
    public class CMDUpdateCollisionOffset : EditorCMDBase<bool>
    {
        private readonly double _newOffset;
        private double _oldOffset;

        public CMDUpdateCollisionOffset(double iNewGlobalOffset)
        {
            _newOffset = iNewGlobalOffset;
            this.Name = "Set global collision offset to " + _newOffset + " mm";
        }

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            // Read before the update, so 0.5 changed to 2 gives "Set global collision offset from
            // [0.5] to [2] mm".
            _oldOffset = iHnd.CollH.GetGlobalCollOffset();
            iHnd.CollH.UpdateCollisionOffset(_newOffset);

            Success = true;

            Name = "Set global collision offset from [" + _oldOffset + "] to [" + _newOffset + "] mm";
            return true;
        }
    }
}
