/*
 * Builds the DataListView.DataComboList choice lists for the offset tables' combo cells. Each
 * entry pairs a display text from COffset_Language (or the Q number) with the integer the cell
 * stores and, for tool types and Q, a bitmap from ResourceBitmap. Turn and robot entries store the
 * cast ToolSolid.eToolSolidType values, mill entries store their position 0..11, Q entries 0..9
 * and directions the cast ToolSolidLathe.eSolidToolDir values. Every call builds a new list, and
 * entry order is the order the combo offers.
 */
using System.Drawing;
using TelmeDor;
using ToolSolid = AlnoTo.Direct.Channel.ToolSolid;
using ToolSolidLathe = AlnoTo.Direct.Channel.ToolSolidLathe;

namespace CynoNex
{
    /// <summary>
    /// The choice lists of the offset tables' combo cells: tool types (mill, turn, robot), turning tool
    /// directions and tool nose positions (Q), each entry with its kernel id and its image.
    /// </summary>
    public static class ToolTypeResource
    {
        /// <summary>Q (tool nose position) 0..9; the images of Q1..Q9.</summary>
        public static DataListView.DataComboList GetToolNoseValueQ(int chIndex)
        {
            // Array position is the Q value. Position 0 is added with a null image; for example, q
            // = 3 yields text "3", value 3 and TQ32. The loop length follows this array, giving
            // ten entries.
            Image[] im = { null, ResourceBitmap.TQ14, ResourceBitmap.TQ23, ResourceBitmap.TQ32, ResourceBitmap.TQ41,
                           ResourceBitmap.TQ55, ResourceBitmap.TQ68, ResourceBitmap.TQ77, ResourceBitmap.TQ86, ResourceBitmap.TQ90 };
            DataListView.DataComboList list = new DataListView.DataComboList();
            for (int q = 0; q < im.Length; q++)
                list.Add(q.ToString(), q, im[q]);
            return list;
        }

        /// <summary>The cutting directions of a turning tool (ToolSolidLathe.eSolidToolDir).</summary>
        public static DataListView.DataComboList GetTurnToolDir()
        {
            DataListView.DataComboList list = new DataListView.DataComboList();
            // Directions carry no image. Each value is the enum cast, so the cell holds the
            // direction's own number, not the entry's position in the list.
            list.Add(COffset_Language.MillToolDir1, (int)ToolSolidLathe.eSolidToolDir.Axial);
            list.Add(COffset_Language.MillToolDir2, (int)ToolSolidLathe.eSolidToolDir.Radial);
            list.Add(COffset_Language.MillToolDir3, (int)ToolSolidLathe.eSolidToolDir.AxialRev);
            list.Add(COffset_Language.MillToolDir4, (int)ToolSolidLathe.eSolidToolDir.RadialBack);
            list.Add(COffset_Language.MillToolDir5, (int)ToolSolidLathe.eSolidToolDir.AxialBi);
            return list;
        }

        /// <summary>The turning tool types (ids 21..28), with their images.</summary>
        public static DataListView.DataComboList GetTurnTools()
        {
            DataListView.DataComboList list = new DataListView.DataComboList();
            list.Add(COffset_Language.LatheType1, (int)ToolSolid.eToolSolidType.Turn, ResourceBitmap.TType21);
            // Inner variants reuse the outer tool's bitmap and are named with the outer name, a
            // space and the inner suffix.
            list.Add(COffset_Language.LatheType1 + " " + COffset_Language.LatheTypeInner, (int)ToolSolid.eToolSolidType.TurnInner, ResourceBitmap.TType21);
            list.Add(COffset_Language.LatheType2, (int)ToolSolid.eToolSolidType.Groove, ResourceBitmap.TType23);
            list.Add(COffset_Language.LatheType2 + " " + COffset_Language.LatheTypeInner, (int)ToolSolid.eToolSolidType.GrooveInner, ResourceBitmap.TType23);
            list.Add(COffset_Language.LatheType3, (int)ToolSolid.eToolSolidType.Parting, ResourceBitmap.TType25);
            list.Add(COffset_Language.LatheType4, (int)ToolSolid.eToolSolidType.Thread, ResourceBitmap.TType27);
            list.Add(COffset_Language.LatheType4 + " " + COffset_Language.LatheTypeInner, (int)ToolSolid.eToolSolidType.ThreadInner, ResourceBitmap.TType27);
            return list;
        }

        /// <summary>The milling tool types (ids 0..11), with their images.</summary>
        public static DataListView.DataComboList GetMillTools()
        {
            // typeNames and im are parallel arrays: position i gives the text, the stored value
            // and the image, e.g. i = 5 gives MillType5, value 5 and TType5. The loop runs over
            // typeNames.Length, so im must be at least as long. Unlike the turn and robot lists,
            // the stored value is the position, not an enum cast.
            string[] typeNames = { COffset_Language.MillTypeNone, COffset_Language.MillType1, COffset_Language.MillType2, COffset_Language.MillType3,
                              COffset_Language.MillType4, COffset_Language.MillType5, COffset_Language.MillType6, COffset_Language.MillType7,
                              COffset_Language.MillType8, COffset_Language.MillType9, COffset_Language.MillType10, COffset_Language.MillType11 };
            Image[] im = { ResourceBitmap.TType0, ResourceBitmap.TType1, ResourceBitmap.TType2, ResourceBitmap.TType3,
                           ResourceBitmap.TType4, ResourceBitmap.TType5, ResourceBitmap.TType6, ResourceBitmap.TType7,
                           ResourceBitmap.TType8, ResourceBitmap.TType9, ResourceBitmap.TType10, ResourceBitmap.TType11 };
            DataListView.DataComboList list = new DataListView.DataComboList();
            for (int i = 0; i < typeNames.Length; i++)
                list.Add(typeNames[i], i, im[i]);
            return list;
        }

        /// <summary>The robot tool types (ids 1001..1003), with their images.</summary>
        public static DataListView.DataComboList GetRobotTools()
        {
            DataListView.DataComboList list = new DataListView.DataComboList();
            // Robot entries store the cast enum values, each with its own bitmap.
            list.Add(COffset_Language.RobotType1, (int)ToolSolid.eToolSolidType.RobotToolFull, ResourceBitmap.TType1001);
            list.Add(COffset_Language.RobotType2, (int)ToolSolid.eToolSolidType.RobotToolBase, ResourceBitmap.TType1002);
            list.Add(COffset_Language.RobotType3, (int)ToolSolid.eToolSolidType.RobotToolOnly, ResourceBitmap.TType1003);
            return list;
        }
    }
}
