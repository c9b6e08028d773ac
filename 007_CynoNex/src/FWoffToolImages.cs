/*
 * Collects the tool-type bitmaps into one image array, plus a map from each tool type to its
 * position in that array, so a list control can show a type's picture by index. GetToolTypeImage
 * supplies each picture through a switch over ToolSolid.eToolSolidType. GetToolTypeImageAll asks
 * it once per enum value and leaves out types that have no picture.
 */
using System.Collections.Generic;
using System.Drawing;
using ToolSolid = AlnoTo.Direct.Channel.ToolSolid;

namespace CynoNex
{
    public partial class FWoff
    {
        /// <summary>
        /// The tool type images of the tables (mill types 0..11, turn 21..28, robot 1001..1003): the list of the
        /// distinct images, and for each tool type the index of its image in that list.
        /// </summary>
        public static bool GetToolTypeImageAll(ref Image[] images, ref SortedList<ToolSolid.eToolSolidType, int> indexList)
        {
            List<Image> list = new List<Image>();
            // A null map is created so the caller receives one through the ref parameter; an
            // existing map is cleared, so no entry from an earlier call survives.
            if (indexList == null)
                indexList = new SortedList<ToolSolid.eToolSolidType, int>();
            indexList.Clear();
            // Enum.GetValues also returns alias names that share a value, and SortedList.Add would
            // throw on the repeated key; the ContainsKey check below skips them.
            foreach (ToolSolid.eToolSolidType type in System.Enum.GetValues(typeof(ToolSolid.eToolSolidType)))
            {
                Image im = GetToolTypeImage(type);
                if (im == null || indexList.ContainsKey(type))
                    continue;
                // IndexOf compares with Equals, so two types share one array entry only when their
                // getters return objects that compare equal; otherwise each type gets its own
                // entry.
                int idx = list.IndexOf(im);
                if (idx < 0)
                {
                    list.Add(im);
                    idx = list.Count - 1;
                }
                indexList.Add(type, idx);
            }
            images = list.ToArray();
            // False when no type has a picture; images is then an empty array, not null.
            return images.Length > 0;
        }

        /// <summary>The image of one tool type (null for a type without one); inner turning tools share the outer one's.</summary>
        public static Bitmap GetToolTypeImage(ToolSolid.eToolSolidType type)
        {
            // Inner turning types fall through to the outer type's bitmap; any value not listed
            // returns null, which GetToolTypeImageAll leaves out of the map.
            switch (type)
            {
                case ToolSolid.eToolSolidType.NotDefined: return ResourceBitmap.TType0;
                case ToolSolid.eToolSolidType.EndMill: return ResourceBitmap.TType1;
                case ToolSolid.eToolSolidType.Ballnose: return ResourceBitmap.TType2;
                case ToolSolid.eToolSolidType.Drill: return ResourceBitmap.TType3;
                case ToolSolid.eToolSolidType.Drilltap: return ResourceBitmap.TType4;
                case ToolSolid.eToolSolidType.TaperMill: return ResourceBitmap.TType5;
                case ToolSolid.eToolSolidType.TSlot: return ResourceBitmap.TType6;
                case ToolSolid.eToolSolidType.Lollipop: return ResourceBitmap.TType7;
                case ToolSolid.eToolSolidType.Probe: return ResourceBitmap.TType8;
                case ToolSolid.eToolSolidType.CornerRounder: return ResourceBitmap.TType9;
                case ToolSolid.eToolSolidType.Threadmill: return ResourceBitmap.TType10;
                case ToolSolid.eToolSolidType.FaceMill: return ResourceBitmap.TType11;
                case ToolSolid.eToolSolidType.Turn:
                case ToolSolid.eToolSolidType.TurnInner: return ResourceBitmap.TType21;
                case ToolSolid.eToolSolidType.Groove:
                case ToolSolid.eToolSolidType.GrooveInner: return ResourceBitmap.TType23;
                case ToolSolid.eToolSolidType.Parting: return ResourceBitmap.TType25;
                case ToolSolid.eToolSolidType.Thread:
                case ToolSolid.eToolSolidType.ThreadInner: return ResourceBitmap.TType27;
                case ToolSolid.eToolSolidType.RobotToolFull: return ResourceBitmap.TType1001;
                case ToolSolid.eToolSolidType.RobotToolBase: return ResourceBitmap.TType1002;
                case ToolSolid.eToolSolidType.RobotToolOnly: return ResourceBitmap.TType1003;
            }
            return null;
        }
    }
}
