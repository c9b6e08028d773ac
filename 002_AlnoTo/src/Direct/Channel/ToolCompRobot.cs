/*
 * Publishes robot tool compensation data per channel and offset index: per-axis offset and rotate
 * values, a comment, and all values at once. Each call is forwarded to ToolCompRobotSerialize, and
 * its result is returned unchanged. SetComment also raises ToolComp's comment-modified event, but
 * only when the serializer returns 0.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    public class ToolCompRobot
    {
        /// <summary>
        /// iAxisIndex selects which axis value of the given offset is read into Value.
        /// </summary>
        public static int GetOffset(int chIndex, int offsetIndex, int iAxisIndex, ref double Value)
        {
            return ToolCompRobotSerialize.GetOffset(chIndex, offsetIndex, iAxisIndex, ref Value);
        }
        public static int SetOffset(int chIndex, int offsetIndex, int iAxisIndex, double Value)
        {

            return ToolCompRobotSerialize.SetOffset(chIndex, offsetIndex, iAxisIndex, Value);
        }

        public static int GetRotate(int chIndex, int offsetIndex, int iAxisIndex, ref double Value)
        {
            return ToolCompRobotSerialize.GetRotate(chIndex, offsetIndex, iAxisIndex, ref Value);
        }
        public static int SetRotate(int chIndex, int offsetIndex, int iAxisIndex, double Value)
        {

            return ToolCompRobotSerialize.SetRotate(chIndex, offsetIndex, iAxisIndex, Value);
        }

        public static int GetComment(int chIndex, int offsetIndex, ref string Value)
        {
            return ToolCompRobotSerialize.GetComment(chIndex, offsetIndex, ref Value);
        }
        public static int SetComment(int chIndex, int offsetIndex, [MarshalAs(UnmanagedType.LPWStr)] string Value)
        {
            int rslt = 0;
            rslt = ToolCompRobotSerialize.SetComment(chIndex, offsetIndex, Value);
            // A zero result counts as success here; any other result skips the event.
            if (rslt == 0)
            {
                ToolComp.EventCorrCommentTypeModifiedFire(offsetIndex, chIndex,0);
            }
            return rslt;
        }


        /// <summary>
        /// A callback shape with ref outputs oLGeom, oLWear, oRGeom, oRWear and a one-byte oQValue;
        /// GetAll below uses arrays instead.
        /// </summary>
        public delegate int GetAll_Callback(int iChIndex, int iOffsetIndex
                                            , ref double oLGeom, ref double oLWear, ref double oRGeom, ref double oRWear
                                            , ref byte oQValue);
        /// <summary>
        /// Both arrays are passed by reference, so the callee may replace the caller's array
        /// objects, not just their elements.
        /// </summary>
        public static int GetAll(int iChIndex, int iOffsetIndex
                                , ref double[] oOffset, ref double[] oRotate)
        {
            return ToolCompRobotSerialize.GetAll(iChIndex, iOffsetIndex, ref oOffset, ref oRotate);
        }

    }
}
