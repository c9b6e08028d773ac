/*
 * Holds one change to a frame: either a corner choice or a changed value. Each constructor clears
 * the other part, to eCorner.None or null.
 */
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.Command;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    internal struct FrameMovement
    {
        public eCorner ChangedCorner { get; private set; }
        public ChangedValue ChangedVal { get; private set; }

        public FrameMovement(eCorner iCorner)
        {
            ChangedCorner = iCorner;
            ChangedVal = null;
        }
        public FrameMovement(ChangedValue iVal)
        {
            ChangedVal = iVal;
            ChangedCorner = eCorner.None;
        }
    }
}
