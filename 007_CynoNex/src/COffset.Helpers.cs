/*
 * Provides the COffset helpers that turn channel-local tool-offset numbers into global table
 * indexes, match axes to correction axes 0 to 2 through their machine value of parameter 103, read
 * geometry for a second correction, and hold the work-offset undo and redo lists. The
 * local-to-global mapping puts the common block first, then each channel's own entries in channel
 * order. The undo and redo lists are created on first use and keep their newest entry at index 0.
 */
using TelmeDor;
using AlnoTo;
using AlnoTo.Parameters;
using MiriRel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace CynoNex
{
    public static partial class COffset
    {
        /// <summary>
        /// Reads machine parameter 103 of the given global axis and maps a stored 1, 2 or 3 to
        /// correction axis 0, 1 or 2. Any other value, or a read that returns a negative code,
        /// gives -1.
        /// </summary>
        private static int GetCorrectionAxis(int globalAxis)
        {
            int iOriginAxis = -1;
            long iRetinAxisConstant = 0;
            System.TypeCode iRetinTypeCode = TypeCode.Empty;
            if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64(103, (uint)globalAxis, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref iRetinAxisConstant, ref iRetinTypeCode))
            {
                switch (iRetinAxisConstant - 1)
                {
                    case 0:
                        iOriginAxis = 0;
                        break;
                    case 1:
                        iOriginAxis = 1;
                        break;
                    case 2:
                        iOriginAxis = 2;
                        break;
                }
            }
            return iOriginAxis;
        }

        /// <summary>
        /// Returns the geometry offset of the tool on the given correction axis when the channel's
        /// second-correction flag for that axis is set, and 0 otherwise. wayValue receives that
        /// flag. Both a flag of 0 and the no-axis case (-1) are reported as 1, so wayValue is never
        /// 0 on return.
        /// </summary>
        private static double GetSecondCorrection(int chInd, int axis, int globalTool, int localTool, ref int wayValue)
        {
            double value = 0;
            wayValue = 1;
            if (axis != -1)
            {
                // X is the default, so every axis other than 1 or 2 reads the X flag.
                wayValue = AlnoTo.Channel.State.ChMemState[chInd].SecCorrX;
                if (axis == 1)
                    wayValue = AlnoTo.Channel.State.ChMemState[chInd].SecCorrY;
                if (axis == 2)
                    wayValue = AlnoTo.Channel.State.ChMemState[chInd].SecCorrZ;

                if (wayValue != 0 && globalTool > -1)
                {
                    // With NewSaveToFram the table is addressed by channel and local tool.
                    // Otherwise it is addressed by channel -1 and the global tool number.
                    if (TelmeDor.Config.NewSaveToFram)
                        value = COffsetInterface.ToolOffsetTurn.Geom[chInd, localTool, axis, false];
                    else
                        value = COffsetInterface.ToolOffsetTurn.Geom[-1, globalTool, axis, false];
                }
                if (wayValue == 0)
                    wayValue = 1;
            }
            return value;
        }

        /// <summary>
        /// Maps a zero-based channel-local offset number to its global index. Numbers below the
        /// common count stay unchanged; the common count comes from Mill or Lathe and is 0 for
        /// other form types. Other numbers are shifted past the common block and all earlier
        /// channels. Example: common 10, channel counts 30 and 40, channel 1, local 15 gives
        /// 15-10=5, then 10+30=40, minus 10*1 is 30, plus 5 is 35. Returns -3 at or above
        /// NumberOfMaxToolOffsets-1 and -2 at or above the channel's own count.
        /// </summary>
        public static int CalGlobalToolOffsetNumber(int ChannelIndex, int LocalTooloffsetNumber, Params.FormTypeEnum fType)
        {
            if (LocalTooloffsetNumber >= AlnoTo.Direct.Config.NumberOfMaxToolOffsets - 1)
            {
                // The message is posted only when the number differs from the last rejected one,
                // so repeated calls with the same number report it once.
                if (lastTErrorNr != LocalTooloffsetNumber)
                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, ChannelIndex, 0, 0, "ToolOffsetNumber: " + (LocalTooloffsetNumber + 1));
                lastTErrorNr = LocalTooloffsetNumber;
                return -3;
            }

            if (LocalTooloffsetNumber >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                return -2;

            int globalToolOffsetNumber = 0;
            int totOffsetTool = 0;
            if (fType == Params.FormTypeEnum.Mill)
                totOffsetTool = COffsetInterface.ToolOffsetCommonM;
            if (fType == Params.FormTypeEnum.Lathe)
                totOffsetTool = COffsetInterface.ToolOffsetCommonT;
            if (LocalTooloffsetNumber < totOffsetTool) //Does the ToolOffsetNumber refer to the common correction?
            {
                globalToolOffsetNumber = LocalTooloffsetNumber;
                return globalToolOffsetNumber;
            }
            bool isChannelSeted = false;
            LocalTooloffsetNumber -= totOffsetTool;
            globalToolOffsetNumber = totOffsetTool;
            for (int i = 0; i < ChannelIndex; i++)
            {
                globalToolOffsetNumber += COffsetInterface.ToolOffsetOfChannels[i];
                isChannelSeted = true;
            }
            // The common count is taken off once per earlier channel, so each channel count is
            // treated as including the shared entries.
            if (isChannelSeted)
                globalToolOffsetNumber -= totOffsetTool * ChannelIndex;
            globalToolOffsetNumber += LocalTooloffsetNumber;
            // The sum is checked again, since a valid local number can still land past the global
            // maximum.
            if (globalToolOffsetNumber >= AlnoTo.Direct.Config.NumberOfMaxToolOffsets - 1)
                return -3;
            return globalToolOffsetNumber;
        }

        /// <summary>
        /// Same mapping as CalGlobalToolOffsetNumber but with the arguments swapped, and it takes a
        /// one-based number. It returns -2 for a channel outside 0..NumberOfChannels-1 and -1 for a
        /// number outside 1..channel count. It has no upper-limit check and posts no message.
        /// Example: number 1 in a valid channel gives 0 when the common count is positive.
        /// </summary>
        public static int CalGlobalToolOffsetNumberStatic(int LocalTooloffsetNumber, int ChannelIndex, Params.FormTypeEnum fType)
        {
            if (ChannelIndex < 0 || ChannelIndex >= AlnoTo.Direct.Config.NumberOfChannels)
                return -2;
            if (LocalTooloffsetNumber < 1 || LocalTooloffsetNumber > COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                return -1;
            LocalTooloffsetNumber -= 1;//user is using a 1 based system but the system beneath is 0 based

            int globalToolOffsetNumber = 0;
            int totOffsetTool = 0;
            if (fType == Params.FormTypeEnum.Mill)
                totOffsetTool = COffsetInterface.ToolOffsetCommonM;
            if (fType == Params.FormTypeEnum.Lathe)
                totOffsetTool = COffsetInterface.ToolOffsetCommonT;
            if (LocalTooloffsetNumber < totOffsetTool) //Does the ToolOffsetNumber refer to the common correction?
            {
                globalToolOffsetNumber = LocalTooloffsetNumber;
                return globalToolOffsetNumber;
            }

            bool isChannelSeted = false;
            LocalTooloffsetNumber -= totOffsetTool;
            globalToolOffsetNumber = totOffsetTool;
            for (int i = 0; i < ChannelIndex; i++)
            {
                globalToolOffsetNumber += COffsetInterface.ToolOffsetOfChannels[i];
                isChannelSeted = true;
            }
            if (isChannelSeted)
                globalToolOffsetNumber -= totOffsetTool * ChannelIndex;
            globalToolOffsetNumber += LocalTooloffsetNumber;

            return globalToolOffsetNumber;
        }

        /// <summary>
        /// Walks the axes in the channel's view list and converts each to its global index. It
        /// returns the first whose parameter 103 value minus 1 equals local (0, 1 or 2), and -1
        /// when no axis matches.
        /// </summary>
        private static int CalLatheGlobalAxisIndex(int local, int channel)
        {
            long iRetinAxisConstant = 0;
            System.TypeCode iRetinTypeCode = TypeCode.Empty;
            int globalIndex = -1;
            int nr_axis = CViewAxisList.GetViewAxisListCount(channel);
            for (int i = 0; i < nr_axis; i++)
            {
                globalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, channel);
                if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64(103, (uint)globalIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref iRetinAxisConstant, ref iRetinTypeCode))
                {
                    switch (iRetinAxisConstant - 1)
                    {
                        case 0:
                            if (local == 0)
                                return globalIndex;
                            break;
                        case 1:
                            if (local == 1)
                                return globalIndex;
                            break;
                        case 2:
                            if (local == 2)
                                return globalIndex;
                            break;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Makes sure the list exists, then inserts at the front so index 0 is the newest entry.
        /// </summary>
        public static void WoffToUndoList(WoffUndoVal Undovalue)
        {
            CallUndoList(Undovalue.ChannelIndex);
            WoffUndoList.Insert(0, Undovalue);
        }

        /// <summary>
        /// Creates the list on first use. The channel argument is not used, so one list holds
        /// entries for all channels.
        /// </summary>
        public static void CallUndoList(int iChannelIndex)
        {
            if (WoffUndoList == null)
                WoffUndoList = new List<WoffUndoVal>();
        }

        /// <summary>
        /// Redo counterpart of WoffToUndoList, also keeping the newest entry at index 0.
        /// </summary>
        public static void WoffToRedoList(WoffUndoVal Undovalue)
        {
            CallRedoList(Undovalue.ChannelIndex);
            WoffRedoList.Insert(0, Undovalue);
        }

        public static void CallRedoList(int iChannelIndex)
        {
            if (WoffRedoList == null)
                WoffRedoList = new List<WoffUndoVal>();
        }
    }
}
