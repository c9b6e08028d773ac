/*
 * Wraps the controller's work-offset and mill and turn tool-compensation calls in indexer classes,
 * so callers read or write one value with an expression such as Offset[offsetIndex, axis]. Each
 * indexer forwards to a Direct.Channel call that returns an int status and treats any nonzero
 * status as failure. On failure it posts a message through MiriRel.CMessages, tagged with the call
 * site and the indices, and most reads then return 0, 0.0 or an empty string instead of throwing.
 * CWorkOffset, CToolOffsetMill and CToolOffsetTurn only hold one instance of each accessor, and
 * the accessors keep no state of their own. CToolOffsetData lazily builds per-channel offset
 * objects, ToolImages maps tool solid types to bitmaps, and CToolProp is a plain in-memory table.
 */
using System;

using System.Drawing;

using System.Windows.Forms;
using AlnoTo;
using Direct = AlnoTo.Direct;
using VELRETORInternal;

namespace CynoNex
{
    /// <summary>
    /// Reads and writes one work-offset value for an offset index and an axis index, both passed to
    /// the controller unchanged, so their valid range is whatever Get_Offset and Set_Offset accept.
    /// </summary>
    public class CWorkOffset_Offset
    {
        public double this[int offsetIndex, int AxIndex]
        {
            get
            {
                double ret = 0.0;
                // In HMI client mode the controller is queried only while the interface is
                // connected; when it is disconnected the read returns 0.0 and posts no message,
                // unlike a failed call, which posts one.
                if (!Direct.Config.HMIClientMode || Interface.Connected)
                {
                    int result = Direct.Channel.WorkOffsets.Get_Offset(offsetIndex, AxIndex, ref ret);
                    // The cast to uint makes every nonzero status, negative ones included, greater
                    // than zero, so this test equals result != 0; for example a status of -1
                    // becomes 4294967295 and counts as failure.
                    if ((uint)result > 0u)
                    {
                        // The tag text and the indices let the posted message name this accessor
                        // and the requested cell; ret is discarded here, so the caller gets 0.0
                        // rather than a value from a failed call.
                        object[] parts = new object[4] { "Offsetindex 01 I:", offsetIndex, "Ax:", AxIndex };
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                        return 0.0;
                    }
                }
                return ret;
            }
            set
            {
                // The setter has no client-mode or connection check, so it calls the controller
                // even when the getter would skip it; on failure it only posts a message and keeps
                // no local copy of the value.
                int result = Direct.Channel.WorkOffsets.Set_Offset(offsetIndex, AxIndex, value);
                if ((uint)result >0u)
                {
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 02 I:" + offsetIndex + "Ax:" + AxIndex);
                }
            }
        }
    }

    /// <summary>
    /// Reads and writes a work-offset rotation per channel, offset and plane. The indexer order is
    /// channel, offset, plane, but Get_Rotate and Set_Rotate take offset, plane, channel, so a new
    /// call must reorder its arguments the same way.
    /// </summary>
    public class CWorkOffset_Rotate
    {
        public double this[int ChIndex, int offsetIndex, int PlaneIndex]
        {
            get
            {
                double ret = 0.0;
                // Unlike the offset indexer, this read has no client-mode check and always calls
                // the controller.
                int result = Direct.Channel.WorkOffsets.Get_Rotate(offsetIndex, PlaneIndex, ChIndex, ref ret);
                if ((uint)result > 0u)
                {
                    object[] parts = new object[6] { "Offsetindex 03 I:", offsetIndex, "P:", PlaneIndex, " C:", ChIndex };
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                    return 0.0;
                }
                return ret;
            }
            set
            {
                int result = Direct.Channel.WorkOffsets.Set_Rotate(offsetIndex, PlaneIndex, ChIndex, value);
                if ((uint)result > 0u)
                {
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 04 I:" + offsetIndex + "P:" + PlaneIndex + " C:" + ChIndex);
                }
            }
        }
    }
    /// <summary>
    /// Reads and writes the comment text of a work offset; the indexer takes the channel first,
    /// while Get_Comment and Set_Comment take the offset index first.
    /// </summary>
    public class CWorkOffset_Comment
    {
        public string this[int ChIndex, int offsetIndex]
        {
            get
            {
                // Because ret starts empty, a failed read and a successful read of an empty
                // comment both yield an empty string; only the posted message tells them apart.
                string ret = "";
                int result = Direct.Channel.WorkOffsets.Get_Comment(offsetIndex, ChIndex, ref ret);
                if ((uint)result > 0u)
                {
                    object[] parts = new object[4] { "Offsetindex 05 I:", offsetIndex, " C:", ChIndex };
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                    return "";
                }
                return ret;
            }
            set
            {
                int result = Direct.Channel.WorkOffsets.Set_Comment(offsetIndex, ChIndex, value);
                if ((uint)result >0u)
                {
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 06 I:" + offsetIndex + " C:" + ChIndex);
                }
            }
        }
    }
    /// <summary>
    /// Maps tool solid types to the TType bitmaps in ResourceBitmap.
    /// </summary>
    public class ToolImages
    {
        public ToolImages()
      {
        }

        /// <summary>
        /// Picks the bitmap by switching on the type; a value not listed in the switch leaves
        /// bitmap null, so callers must handle a null result.
        /// </summary>
        public static Bitmap GetToolTypeImage(Direct.Channel.ToolSolid.eToolSolidType type)
        {
            Bitmap bitmap = (Bitmap) null;
            switch (type)
            {
                case Direct.Channel.ToolSolid.eToolSolidType.NotDefined:
                    bitmap = ResourceBitmap.TType0;
                    break;
                case Direct.Channel.ToolSolid.eToolSolidType.EndMill:
                    bitmap = ResourceBitmap.TType1;
                    break;
                case Direct.Channel.ToolSolid.eToolSolidType.Ballnose:
                    bitmap = ResourceBitmap.TType2;
                    break;
                case Direct.Channel.ToolSolid.eToolSolidType.Drill:
                    bitmap = ResourceBitmap.TType3;
                    break;
                case Direct.Channel.ToolSolid.eToolSolidType.Drilltap:
                    bitmap = ResourceBitmap.TType4;
                    break;
                case Direct.Channel.ToolSolid.eToolSolidType.TaperMill:
                    bitmap = ResourceBitmap.TType5;
                    break;
                case Direct.Channel.ToolSolid.eToolSolidType.TSlot:
                    bitmap = ResourceBitmap.TType6;
                    break;
                case Direct.Channel.ToolSolid.eToolSolidType.Lollipop:
                    bitmap = ResourceBitmap.TType7;
                    break;
                case Direct.Channel.ToolSolid.eToolSolidType.Probe:
                    bitmap = ResourceBitmap.TType8;
                    break;
                case Direct.Channel.ToolSolid.eToolSolidType.CornerRounder:
                    bitmap = ResourceBitmap.TType9;
                    break;
                case Direct.Channel.ToolSolid.eToolSolidType.Threadmill:
                    bitmap = ResourceBitmap.TType10;
                    break;
                case Direct.Channel.ToolSolid.eToolSolidType.FaceMill:
                    bitmap = ResourceBitmap.TType11;
                    break;
            }
            return bitmap;
        }

        /// <summary>
        /// Returns the twelve images in the same order the switch in GetToolTypeImage uses, so
        /// position i holds TTypei; adding a type means updating both places together.
        /// </summary>
        public static Image[] GetToolTypeImageAllMill()
        {
            return new Image[12] { (Image) ResourceBitmap.TType0, (Image) ResourceBitmap.TType1, (Image) ResourceBitmap.TType2, (Image) ResourceBitmap.TType3, (Image) ResourceBitmap.TType4, (Image) ResourceBitmap.TType5, (Image) ResourceBitmap.TType6, (Image) ResourceBitmap.TType7, (Image) ResourceBitmap.TType8, (Image) ResourceBitmap.TType9, (Image) ResourceBitmap.TType10, (Image) ResourceBitmap.TType11 };
        }
    }
    /// <summary>
    /// Groups the single-value work-offset accessors and adds an indexer that fetches a whole
    /// offset record for one offset index and channel in a single call.
    /// </summary>
    public class CWorkOffset
    {
        public tWorkOffset this[int offsetIndex, int iChIndex]
        {
            get
            {
                // The arrays are allocated before the call and passed to Get_All by ref: Offset
                // gets one slot per configured axis and Rotate gets three, so a machine with five
                // axes yields a five-element Offset array.
                tWorkOffset tWorkOffset = default(tWorkOffset);
                tWorkOffset.Offset = new double[Direct.Config.NumberOfAxes];
                tWorkOffset.Rotate = new double[3];
                // When disconnected in client mode no call is made, and the record comes back with
                // zero-filled arrays and the default Comment.
                if (!Direct.Config.HMIClientMode || Interface.Connected)
                {
                    int result = Direct.Channel.WorkOffsets.Get_All(offsetIndex, iChIndex, ref tWorkOffset.Offset, ref tWorkOffset.Rotate, ref tWorkOffset.Comment);
                    // Unlike the single-value accessors, a failed Get_All still returns the record
                    // with whatever the arrays hold after the call, so zeros in the result do not
                    // show whether the read failed.
                    if ((uint)result > 0u)
                    {
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "OffsetindexAll 01 I:" + offsetIndex);
                    }
                }
                return tWorkOffset;
            }
            set
            {
            }
        }
        /// <summary>
        /// Each accessor holds no state, so one instance serves every caller of this group.
        /// </summary>
        public CWorkOffset_Offset Offset = new CWorkOffset_Offset();
        public CWorkOffset_Rotate Rotate = new CWorkOffset_Rotate();
        public CWorkOffset_Comment Comment = new CWorkOffset_Comment();
    }
    /// <summary>
    /// Mill tool length geometry, addressed by channel and offset index in the same order that
    /// GetLGeom and SetLGeom take them.
    /// </summary>
    public class CToolOffsetMill_LGeom
    {
        public double this[int chIndex, int offsetIndex]
        {
            get
            {
                double ret = 0.0;
                int result = Direct.Channel.ToolCompMill.GetLGeom(chIndex, offsetIndex, ref ret);
                if ((uint)result > 0u)
                {
                    object[] parts = new object[4] { "Offsetindex 07 I:", offsetIndex, " ch:", chIndex };
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                    return 0.0;
                }
                return ret;
            }
            set
            {
                int result = Direct.Channel.ToolCompMill.SetLGeom(chIndex, offsetIndex, value);
                if ((uint)result >0u)
                {
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 08 I:" + offsetIndex + " ch:" + chIndex);
                }
            }
        }
    }
    /// <summary>
    /// Mill tool length wear; same pattern and argument order as the length geometry accessor.
    /// </summary>
    public class CToolOffsetMill_LWear
    {
        public double this[int chIndex, int offsetIndex]
        {
            get
            {
                double ret = 0.0;
                int result = Direct.Channel.ToolCompMill.GetLWear(chIndex, offsetIndex, ref ret);
                if ((uint)result > 0u)
                {
                    object[] parts = new object[4] { "Offsetindex 09 I:", offsetIndex, " ch:", chIndex };
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                    return 0.0;
                }
                return ret;
            }
            set
            {
                int result = Direct.Channel.ToolCompMill.SetLWear(chIndex, offsetIndex, value);
                if ((uint)result >0u)
                {
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 10 I:" + offsetIndex + " ch:" + chIndex);
                }
            }
        }
    }
    /// <summary>
    /// Mill tool radius geometry; same pattern, with failed reads returning 0.0.
    /// </summary>
    public class CToolOffsetMill_RGeom
    {
        public double this[int chIndex, int offsetIndex]
        {
            get
            {
                double ret = 0.0;
                int result = Direct.Channel.ToolCompMill.GetRGeom(chIndex, offsetIndex, ref ret);
                if ((uint)result > 0u)
                {
                    object[] parts = new object[4] { "Offsetindex 11 I:", offsetIndex, " ch:", chIndex };
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                    return 0.0;
                }
                return ret;
            }
            set
            {
                int result = Direct.Channel.ToolCompMill.SetRGeom(chIndex, offsetIndex, value);
                if ((uint)result >0u)
                {
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 12 I:" + offsetIndex + " ch:" + chIndex);
                }
            }
        }
    }
   /// <summary>
   /// Mill tool radius wear; same pattern, with failed reads returning 0.0.
   /// </summary>
   public class CToolOffsetMill_RWear
  {
        public double this[int chIndex, int offsetIndex]
        {
            get
            {
                double ret = 0.0;
                int result = Direct.Channel.ToolCompMill.GetRWear(chIndex, offsetIndex, ref ret);
                if ((uint)result > 0u)
                {
                    object[] parts = new object[4] { "Offsetindex 13 I:", offsetIndex, " ch:", chIndex };
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                    return 0.0;
                }
                return ret;
            }
            set
            {
                int result = Direct.Channel.ToolCompMill.SetRWear(chIndex, offsetIndex, value);
                if ((uint)result > 0u)
                {
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 14 I:" + offsetIndex + " ch:" + chIndex);
                }
            }
        }
    }
    /// <summary>
    /// Integer-valued compensation entry, so a failed read returns 0 rather than 0.0.
    /// </summary>
    public class CToolOffsetMill_QValue
    {
        public int this[int chIndex, int offsetIndex]
        {
            get
            {
                int ret = 0;
                int result = Direct.Channel.ToolCompMill.GetQValue(chIndex, offsetIndex, ref ret);
                if ((uint)result > 0u)
                {
                    object[] parts = new object[4] { "Offsetindex 15 I:", offsetIndex, " ch:", chIndex };
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                    return 0;
                }
                return ret;
            }
            set
            {
                int result = Direct.Channel.ToolCompMill.SetQValue(chIndex, offsetIndex, value);
                if ((uint)result >0u)
                {
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 16 I:" + offsetIndex + " ch:" + chIndex);
                }
            }
        }
    }
    /// <summary>
    /// Mill compensation comment; a failed read returns an empty string, which looks the same as an
    /// empty comment that was read successfully.
    /// </summary>
    public class CToolOffsetMill_Comment
    {
        public string this[int chIndex, int offsetIndex]
        {
            get
            {
                string ret = "";
                int result = Direct.Channel.ToolCompMill.GetComment(chIndex, offsetIndex, ref ret);
                if ((uint)result > 0u)
                {
                    object[] parts = new object[4] { "Offsetindex 17 I:", offsetIndex, " ch:", chIndex };
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                    return "";
                }
                return ret;
            }
            set
            {
                int result = Direct.Channel.ToolCompMill.SetComment(chIndex, offsetIndex, value);
                if ((uint)result >0u)
                {
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 18 I:" + offsetIndex + " ch:" + chIndex);
                }
            }
        }
    }
    /// <summary>
    /// Bundles the six mill compensation accessors, so a caller writes for example mill.LWear[ch,
    /// 3] = 0.02 to set the length wear of offset 3 on channel ch.
    /// </summary>
    public class CToolOffsetMill
    {
        public CToolOffsetMill_LGeom LGeom = new CToolOffsetMill_LGeom();
        public CToolOffsetMill_LWear LWear = new CToolOffsetMill_LWear();
        public CToolOffsetMill_RGeom RGeom = new CToolOffsetMill_RGeom();
        public CToolOffsetMill_RWear RWear = new CToolOffsetMill_RWear();
        public CToolOffsetMill_QValue QValue = new CToolOffsetMill_QValue();
        public CToolOffsetMill_Comment Comment = new CToolOffsetMill_Comment();
    }
    /// <summary>
    /// Holds one offset data object per channel, built on first access and reused afterwards.
    /// </summary>
    public static class CToolOffsetData
    {
        /// <summary>
        /// Stays null until Params is first read; Init never rebuilds it, so channel configuration
        /// changes made after that point are not reflected.
        /// </summary>
        private static OffsetDataBase[] fParams;

        public static OffsetDataBase[] Params
        {
            get
            {
                // Init runs on every access but returns at once once the array exists.
                Init();
                return fParams;
            }
        }

        private static void Init()
        {
            if (fParams != null)
            {
                return;
            }
            // Channels that are not used, or whose type is not Mill, Lathe or Robot, leave their
            // slot null; with channels 0 and 2 used as Mill and Lathe, Params[1] stays null, so
            // callers must check each entry.
            fParams = new OffsetDataBase[Direct.Config.NumberOfChannels];
            int chIndex = 0;
            while (chIndex < AlnoTo.Parameters.Params.ArrayChannelsUsed.Length)
            {
                if (AlnoTo.Parameters.Params.ArrayChannelsUsed[chIndex])
                {
                    AlnoTo.Parameters.Params.FormTypeEnum type = AlnoTo.Parameters.Params.Channel[chIndex].Type;
                    switch (type)
                    {
                        case AlnoTo.Parameters.Params.FormTypeEnum.Mill:
                            {
                                fParams[chIndex] = new OffsetDataMill(chIndex);
                                break;
                            }
                        case AlnoTo.Parameters.Params.FormTypeEnum.Lathe:
                            {
                                fParams[chIndex] = new OffsetDataLathe(chIndex);
                                break;
                            }
                        case AlnoTo.Parameters.Params.FormTypeEnum.Robot:
                            {
                                fParams[chIndex] = new OffsetDataRobot(chIndex);
                                break;
                            }
                    }
                }
                chIndex++;
            }
        }
    }
    /// <summary>
    /// Turn tool geometry per channel, offset and axis. FirstTable picks the controller table:
    /// GetGeom and SetGeom when it is true, GetGeom2 and SetGeom2 when it is false, each with its
    /// own message tag.
    /// </summary>
    public class CToolOffsetTurn_Geom
    {
        public double this[int chIndex, int offsetIndex, int AxIndex, bool FirstTable]
        {
            get
            {
                double ret = 0.0;
                if (FirstTable)
                {
                    int result = Direct.Channel.ToolCompTurn.GetGeom(chIndex, offsetIndex, AxIndex, ref ret);
                    if ((uint)result > 0u)
                    {
                        object[] parts = new object[6] { "Offsetindex 19 I:", offsetIndex, "Ax:", AxIndex, " ch:", chIndex };
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                        return 0.0;
                    }
                    return ret;
                }
                int result2 = Direct.Channel.ToolCompTurn.GetGeom2(chIndex, offsetIndex, AxIndex, ref ret);
                if ((uint)result2 > 0u)
                {
                    object[] parts2 = new object[6] { "Offsetindex 20 I:", offsetIndex, "Ax:", AxIndex, " ch:", chIndex };
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts2));
                    return 0.0;
                }
                return ret;
            }
            set
            {
                if (FirstTable)
                {
                    int result = Direct.Channel.ToolCompTurn.SetGeom(chIndex, offsetIndex, AxIndex, value);
                    if ((uint)result > 0u)
                    {
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 21 I:" + offsetIndex + "Ax:" + AxIndex + " ch:" + chIndex);
                    }
                }
                else
                {
                    int result = Direct.Channel.ToolCompTurn.SetGeom2(chIndex, offsetIndex, AxIndex, value);
                    if ((uint)result > 0u)
                    {
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 22 I:" + offsetIndex + "Ax:" + AxIndex + " ch:" + chIndex);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turn tool wear per channel, offset and axis. Only the first table has controller calls: with
    /// FirstTable false the getter returns 0.0 without any call and the setter drops the value.
    /// </summary>
    public class CToolOffsetTurn_Wear
    {
        public double this[int chIndex, int offsetIndex, int AxIndex, bool FirstTable]
        {
            get
            {
                double ret = 0.0;
                if (FirstTable)
                {
                    int result = Direct.Channel.ToolCompTurn.GetWear(chIndex, offsetIndex, AxIndex, ref ret);
                    if ((uint)result > 0u)
                    {
                        object[] parts = new object[6] { "Offsetindex 23 I:", offsetIndex, "Ax:", AxIndex, " ch:", chIndex };
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                        return 0.0;
                    }
                    return ret;
                }
                return 0.0;
            }
            set
            {
                if (FirstTable)
                {
                    int result = Direct.Channel.ToolCompTurn.SetWear(chIndex, offsetIndex, AxIndex, value);
                    if ((uint)result >0u)
                    {
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 25 I:" + offsetIndex + "Ax:" + AxIndex + " ch:" + chIndex);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turn tool radius geometry, without an axis index; like wear, only FirstTable true reaches
    /// the controller, and false reads 0.0 and drops writes.
    /// </summary>
    public class CToolOffsetTurn_RGeom
    {
        public double this[int chIndex, int offsetIndex, bool FirstTable]
        {
            get
            {
                double ret = 0.0;
                if (FirstTable)
                {
                    int result = Direct.Channel.ToolCompTurn.GetRGeom(chIndex, offsetIndex, ref ret);
                    if ((uint)result > 0u)
                    {
                        object[] parts = new object[4] { "Offsetindex 27 I:", offsetIndex, " ch:", chIndex };
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                        return 0.0;
                    }
                    return ret;
                }
                return 0.0;
            }
            set
            {
                if (FirstTable)
                {
                    int result = Direct.Channel.ToolCompTurn.SetRGeom(chIndex, offsetIndex, value);
                    if ((uint)result >0u)
                    {
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 29 I:" + offsetIndex + " ch:" + chIndex);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turn tool radius wear; same first-table-only behaviour as the radius geometry accessor.
    /// </summary>
    public class CToolOffsetTurn_RWear
    {
        public double this[int chIndex, int offsetIndex, bool FirstTable]
        {
            get
            {
                double ret = 0.0;
                if (FirstTable)
                {
                    int result = Direct.Channel.ToolCompTurn.GetRWear(chIndex, offsetIndex, ref ret);
                    if ((uint)result > 0u)
                    {
                        object[] parts = new object[4] { "Offsetindex 31 I:", offsetIndex, " ch:", chIndex };
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                        return 0.0;
                    }
                    return ret;
                }
                return 0.0;
            }
            set
            {
                if (FirstTable)
                {
                    int result = Direct.Channel.ToolCompTurn.SetRWear(chIndex, offsetIndex, value);
                    if ((uint)result > 0u)
                    {
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 33 I:" + offsetIndex + " ch:" + chIndex);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Exposed as an int, read through an int ref and written to SetQValue as a double; converting
    /// any int to double is exact. Only the first table is backed.
    /// </summary>
    public class CToolOffsetTurn_QValue
    {
        public int this[int chIndex, int offsetIndex, bool FirstTable]
        {
            get
            {
                int ret = 0;
                if (FirstTable)
                {
                    int result = Direct.Channel.ToolCompTurn.GetQValue(chIndex, offsetIndex, ref ret);
                    if ((uint)result > 0u)
                    {
                        object[] parts = new object[4] { "Offsetindex 35 I:", offsetIndex, " ch:", chIndex };
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                        return 0;
                    }
                    return ret;
                }
                return 0;
            }
            set
            {
                if (FirstTable)
                {
                    int result = Direct.Channel.ToolCompTurn.SetQValue(chIndex, offsetIndex, (double)value);
                    if ((uint)result > 0u)
                    {
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 37 I:" + offsetIndex + " ch:" + chIndex);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Both tables are backed here, as with geometry: GetComment and SetComment for the first,
    /// GetComment2 and SetComment2 for the second, each with its own tag.
    /// </summary>
    public class CToolOffsetTurn_Comment
    {
        public string this[int chIndex, int offsetIndex, bool FirstTable]
        {
            get
            {
                string ret = "";
                if (FirstTable)
                {
                    int result = Direct.Channel.ToolCompTurn.GetComment(chIndex, offsetIndex, ref ret);
                    if ((uint)result > 0u)
                    {
                        object[] parts = new object[4] { "Offsetindex 39 I:", offsetIndex, " ch:", chIndex };
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts));
                        return "";
                    }
                    return ret;
                }
                int result2 = Direct.Channel.ToolCompTurn.GetComment2(chIndex, offsetIndex, ref ret);
                if ((uint)result2 > 0u)
                {
                    object[] parts2 = new object[4] { "Offsetindex 40 I:", offsetIndex, " ch:", chIndex };
                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, string.Concat(parts2));
                    return "";
                }
                return ret;
            }
            set
            {
                if (FirstTable)
                {
                    int result = Direct.Channel.ToolCompTurn.SetComment(chIndex, offsetIndex, value);
                    if ((uint)result > 0u)
                    {
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 41 I:" + offsetIndex + " ch:" + chIndex);
                    }
                }
                else
                {
                    int result = Direct.Channel.ToolCompTurn.SetComment2(chIndex, offsetIndex, value);
                    if ((uint)result > 0u)
                    {
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 42 I:" + offsetIndex + " ch:" + chIndex);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Bundles the turn accessors; unlike the mill group, every indexer takes FirstTable to pick
    /// the compensation table, and geometry and wear also take an axis index.
    /// </summary>
    public class CToolOffsetTurn
    {
        public CToolOffsetTurn_Geom Geom = new CToolOffsetTurn_Geom();
        public CToolOffsetTurn_Wear Wear = new CToolOffsetTurn_Wear();
        public CToolOffsetTurn_RGeom RGeom = new CToolOffsetTurn_RGeom();
        public CToolOffsetTurn_RWear RWear = new CToolOffsetTurn_RWear();
        public CToolOffsetTurn_QValue QValue = new CToolOffsetTurn_QValue();
        public CToolOffsetTurn_Comment Comment = new CToolOffsetTurn_Comment();
    }
    /// <summary>
    /// Keeps tool properties only in memory, in a table that starts as all zeros; it makes no
    /// controller calls.
    /// </summary>
    public class CToolProp
    {
        /// <summary>
        /// Sized once, when the object is created, from TelmeDor.Config.NumberOfTools rows by 17
        /// columns, so a later change in that count does not resize it.
        /// </summary>
        private double[,] fToolProp = new double[TelmeDor.Config.NumberOfTools, 17];

        /// <summary>
        /// The indices are not checked here; an i outside 0 to NumberOfTools-1 or a j outside 0 to
        /// 16 throws IndexOutOfRangeException from the array.
        /// </summary>
        public double this[int i, int j]
        {
            get
            {
                return fToolProp[i, j];
            }
            set
            {
                fToolProp[i, j] = value;
            }
        }
    }
}
