/*
 * Declares Unicode Cdecl bindings to the robot tool offset exports of NCTrtch.dll, mapped by
 * EntryPoint to shorter C# names. Each offset entry, chosen by channel and offset index, has
 * per-axis offset and rotation values, a comment, and a call that reads all offsets and rotations
 * in one go. Getters return through ref parameters or caller arrays.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
  class ToolCompRobotDLL
  {
    [DllImport("NCTrtch.dll", EntryPoint = "GetToolOffsetRobot_Offset", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetOffset(int chIndex, int offsetIndex, int iAxisIndex, ref double Value);

    [DllImport("NCTrtch.dll", EntryPoint = "SetToolOffsetRobot_Offset", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int SetOffset(int chIndex, int offsetIndex, int iAxisIndex, double Value);

    [DllImport("NCTrtch.dll", EntryPoint = "GetToolOffsetRobot_Rotate", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetRotate(int chIndex, int offsetIndex, int iAxisIndex, ref double Value);

    [DllImport("NCTrtch.dll", EntryPoint = "SetToolOffsetRobot_Rotate", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int SetRotate(int chIndex, int offsetIndex, int iAxisIndex, double Value);

    /// <summary>
    /// The comment comes back as a raw pointer written into Value, which the caller converts to a
    /// string itself.
    /// </summary>
    [DllImport("NCTrtch.dll", EntryPoint = "GetToolOffsetRobot_Comment", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetComment(int chIndex, int offsetIndex, ref System.IntPtr Value);

    [DllImport("NCTrtch.dll", EntryPoint = "SetToolOffsetRobot_Comment", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int SetComment (int chIndex, int offsetIndex,
      [MarshalAs(UnmanagedType.LPWStr)]string Value);

    /// <summary>
    /// Double arrays are blittable, so the marshaler pins them and the native side writes straight
    /// into the caller's arrays; each should hold at least three elements, as SizeConst declares.
    /// </summary>
    [DllImport("NCTrtch.dll", EntryPoint = "GetToolOffsetRobot_All", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetAll (int iChIndex, int iOffsetIndex, 
      [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] double[] oOffset, 
      [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] double[] oRotate);
  }
}
