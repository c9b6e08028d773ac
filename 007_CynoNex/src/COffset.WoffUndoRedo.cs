/*
 * Reverses or reapplies one recorded change to a work offset, a work rotation, a work offset
 * comment, a mill or lathe tool offset, a solid tool parameter or a robot tool field, and reports
 * the change as a message. The single method takes one entry, reads the live value it is about to
 * overwrite, writes the value the entry holds, and then stores the overwritten value back in the
 * entry. That way the same entry can reverse this step when it is later run from the other list.
 * After the switch the entry moves from the undo list to the redo list, or the other way round,
 * and is removed at the given index. Tool data is addressed either per channel or through a global
 * index, chosen by Config.NewSaveToFram. When EnabledMillLatheCorr is set for the channel, mill
 * values are copied into the turn data and some lathe solid values are copied into the mill solid
 * data.
 */
using AlnoTo;
using AlnoTo.Parameters;
using TelmeDor;
using MiriRel;
using System;
using System.Windows.Forms;

namespace CynoNex {
    public static partial class COffset {

        /// <summary>
        /// Applies one entry taken from WoffUndoList when Undo is true, or from WoffRedoList when
        /// it is false; index must be that entry's position in the list it came from, because the
        /// entry is removed there at the end. Every case uses the same swap: NewOffsetValue takes
        /// the stored OldOffsetValue, OldOffsetValue takes the current live value, and the live
        /// value becomes NewOffsetValue. For example, an entry holding 5.0 while the table holds
        /// 7.0 writes 5.0, keeps 7.0 in the entry and reports "7 -&gt; 5"; running that entry from
        /// the other list then writes 7.0 back.
        /// </summary>
        public static void WoffDataUndoRedo(WoffUndoVal Undovalue, Boolean Undo, Int32 index) {
            String msgtext;
            Int32 globaloffsetindex;
            Int32 ErrorCode = 0;
            Int32 Global_Tool_ChannelIndex;                                     // globale kanalnummer der tool daten zeits (einzel nummer für daten in sram)
            Int32 Global_Tool_AxisIndex;                                        // globale Achsnummer der tool daten zeits (einzel nummer für daten in sram)

            try {
                // The entry's local axis number is used in two ways: together with the channel it
                // gives the global axis index for work offsets and axis names, and the turn
                // geometry and wear tables use it directly as their axis slot.
                Global_Tool_AxisIndex = Undovalue.LocalAxisNumber;
                Global_Tool_ChannelIndex = Undovalue.ChannelIndex;
                // i is the global axis index for this channel's axis; the work offset table, the
                // position data and Params.Axis display names are indexed with it. The turn
                // geometry and wear cases replace it with the lathe-specific index before building
                // their message, and the other cases keep this value.
                Int32 i = AlnoTo.Channel.Positions.CalGlobalAxisIndex(Global_Tool_AxisIndex, Global_Tool_ChannelIndex);

                // Infotxt is only used to build the result messages; it starts with the redo or
                // undo word, and the code that follows appends a label that names which offset or
                // tool the entry belongs to.
                String Infotxt = COffset_Language.Undo_Redo + " ";
                if (Undo) {
                    Infotxt = COffset_Language.Undo_Undo + " ";
                }

                // This value is passed in the same argument slot of every result message, while
                // the error messages below pass 0 there.
                Int32 CommandFkey = 2;

                // The three work-offset types get a G-code style label chosen by OffsetNumber:
                // negative numbers are special shifts, 0 to 5 are the plain G codes, and higher
                // numbers are extended offsets with a P number; every other entry type gets a tool
                // number label instead.
                if (Undovalue.Type == UndoType.Woffoffset || Undovalue.Type == UndoType.WoffRotate || Undovalue.Type == UndoType.WoffComment) {
                    if (Undovalue.OffsetNumber < 6) {
                        if (Undovalue.OffsetNumber < 0) {
                            // Among negative numbers, -3 is labelled G92, -2 is labelled G52 and
                            // -4 is labelled with the handwheel text; -1 and any number below -4
                            // fall through to the common offset label.
                            if (Undovalue.OffsetNumber == -3) {
                                Infotxt += "G92" + " ";
                            }
                            else if (Undovalue.OffsetNumber == -2) {
                                Infotxt += "G52" + " ";
                            }
                            else if (Undovalue.OffsetNumber == -4) {
                                Infotxt += COffset_Language.Offset_handwheel + " ";
                            }
                            else {
                                Infotxt += COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
                            }
                        }
                        else {
                            // The label adds 54 to the number, so OffsetNumber 0 gives "G54" and
                            // OffsetNumber 5 gives "G59".
                            Infotxt += "G" + (Undovalue.OffsetNumber + 54).ToString().PadLeft(2, '0') + " ";
                        }
                    }
                    else if (Undovalue.OffsetNumber > nrSubWork + 5) {
                        Infotxt += "G54.2" + " P" + (Undovalue.OffsetNumber - nrSubWork - 5).ToString().PadLeft(2, '0') + " ";
                    }
                    else {
                        // Numbers from 6 up to nrSubWork + 5 count from one under G54.1, padded to
                        // two digits: OffsetNumber 6 gives "G54.1 P01" and OffsetNumber 15 gives
                        // "G54.1 P10".
                        Infotxt += "G54.1" + " P" + (Undovalue.OffsetNumber - 5).ToString().PadLeft(2, '0') + " ";
                    }

                }
                else {
                    // Tool entries show a one-based number padded to three digits with no trailing
                    // space: OffsetNumber 0 gives "N001" and OffsetNumber 41 gives "N042". The
                    // case labels below add their own leading space.
                    Infotxt += "N" + (Undovalue.OffsetNumber + 1).ToString().PadLeft(3, '0');
                }

                // These hold the values returned through ref arguments by the integer and enum
                // reads in the solid tool cases. C# requires ref arguments to be assigned before
                // the call, so they start at zero. K2_Icheckerror is shared by the cutting edge
                // case and the type sub case.
                Int32 K2_Icheckerror = 0;
                AlnoTo.Direct.Channel.ToolSolid.eToolSolidType K2_SolidToolType = (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)0;
                AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir K2_ToolDir = (AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir)0;

                Int32 K2_TempToolOffs_ChannelIndex = -1;            // für WriteArray K2_TempToolOffs_ChannelIndex=globaloffsetindex (offsetdaten) =ChannelIndex (tooldaten)
                Int32 K2_TempToolOffsNumber = 0;                    // tool global offset number für toolein axis anzahl und atn file

                // The K2 pair addresses the solid tool data, the robot data and the mirrored turn
                // data. In the new mode it is the entry's own channel and local offset number. In
                // the old mode the channel stays -1 and the number becomes a global tool offset
                // number. That number is computed with the lathe form when the channel is a lathe
                // and with the mill form for every other channel type.
                if (Config.NewSaveToFram) {
                    K2_TempToolOffs_ChannelIndex = Global_Tool_ChannelIndex;
                    K2_TempToolOffsNumber = Undovalue.OffsetNumber;
                }
                else {                                              // im alten modus K2 kanal 0 daten sind nur für globale object tool
                    if (Params.Channel[Global_Tool_ChannelIndex].Type == Params.FormTypeEnum.Lathe) {
                        K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Global_Tool_ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                    }
                    else {
                        K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Global_Tool_ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                    }
                }


                // Entry types without a case here change no data and send no message, but the
                // entry is still moved to the other list after the switch.
                switch (Undovalue.Type) {
                    case UndoType.Woffoffset:
                        // Numbers below -1 are the special shifts, and they are written through
                        // SetWorkShiftSet instead of the work offset table; -1 and all
                        // non-negative numbers use the table in the else branch.
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Undovalue.OffsetNumber < -1) {
                            // N turns the negative offset number into a shift selector: -2 gives
                            // 0, -3 gives 1 and -4 gives 2. It is passed as a signed byte.
                            Int32 N = -2 - Undovalue.OffsetNumber;
                            Double OffsetValue = Undovalue.NewOffsetValue;

                            // When the axis has its Diam flag set, the live value read back is
                            // halved before it is stored in the entry; for example, a NullShift of
                            // 10.0 is stored as 5.0. The i > -1 test only guards this flag lookup.
                            Double divval = 1;
                            if (i > -1 && AlnoTo.Measure.Axes.AxData[i].Diam) {
                                divval = 2;
                            }
                            // -2 reads the live value from NullShift, -3 reads it from NullSet,
                            // and every other number in this branch (-4 and lower) reads it from
                            // NullHndl.
                            if (Undovalue.OffsetNumber == -2) {
                                Undovalue.OldOffsetValue = AlnoTo.Channel.Positions.AxPosAllData[i].NullShift / divval;

                            }
                            else if (Undovalue.OffsetNumber == -3) {
                                Undovalue.OldOffsetValue = AlnoTo.Channel.Positions.AxPosAllData[i].NullSet / divval;
                                // Only for -3 is the value passed on the difference between the
                                // restored value and the live value. With New 3.0 and a live value
                                // of 1.0, 2.0 is written. For -2 and -4 the restored value is
                                // written unchanged.
                                OffsetValue -= Undovalue.OldOffsetValue;

                            }
                            else {
                                Undovalue.OldOffsetValue = AlnoTo.Channel.Positions.AxPosAllData[i].NullHndl / divval;

                            }
                            AlnoTo.Direct.Channel.ActiveToolComp.SetWorkShiftSet((SByte)N, i, OffsetValue);
                        }
                        else {
                            // For -1 and all non-negative numbers, the live value is read and
                            // replaced directly in the table at [offset number, global axis
                            // index], so -1 here addresses row -1 of that indexer.
                            Undovalue.OldOffsetValue = COffsetInterface.WorkOffset.Offset[Undovalue.OffsetNumber, i];
                            COffsetInterface.WorkOffset.Offset[Undovalue.OffsetNumber, i] = Undovalue.NewOffsetValue;
                        }
                        // For interpolation active offset MC2 we need to write ATN (also for rtcp pos change)
                        AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(Undovalue.ChannelIndex, true, false);
                        // ToString follows the current culture, so any comma is replaced by a dot
                        // to keep the old and new numbers in the message in one decimal format.
                        msgtext = Infotxt + Params.Axis[i].DispName1 + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 121, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    // Rotation values are indexed by channel, offset number and plane. The same
                    // refresh as for offsets follows the write, so the changed rotation is also
                    // applied through RefreshWorkOffsAndToolComp.
                    case UndoType.WoffRotate:
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        Undovalue.OldOffsetValue = COffsetInterface.WorkOffset.Rotate[Undovalue.ChannelIndex, Undovalue.OffsetNumber, Undovalue.PlaneNumber];
                        COffsetInterface.WorkOffset.Rotate[Undovalue.ChannelIndex, Undovalue.OffsetNumber, Undovalue.PlaneNumber] = Undovalue.NewOffsetValue;
                        // For interpolation active offset MC2 we need to write ATN
                        AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(Undovalue.ChannelIndex, true, false);
                        // The plane number is shown as a plane G code by adding 17, so plane 0
                        // gives "G17" and plane 2 gives "G19".
                        msgtext = Infotxt + "G" + (17 + Undovalue.PlaneNumber).ToString().PadLeft(2, '0') + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 131, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    // Comments are swapped as strings in the same way as values. No refresh call
                    // follows, unlike the offset and rotation cases.
                    case UndoType.WoffComment:
                        Undovalue.NewCommentValue = Undovalue.OldCommentValue;
                        Undovalue.OldCommentValue = COffsetInterface.WorkOffset.Comment[Undovalue.ChannelIndex, Undovalue.OffsetNumber];
                        COffsetInterface.WorkOffset.Comment[Undovalue.ChannelIndex, Undovalue.OffsetNumber] = Undovalue.NewCommentValue;
                        msgtext = Infotxt + COffset_Language.Comment + " =" + Undovalue.OldCommentValue + " -> " + Undovalue.NewCommentValue;
                        CMessages.SetMsgFromCSharp(0, 9, 121, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    //----------------- Mill ------------------

                    case UndoType.MillLGeom:
                        // In every mill tool case the read and the write use the same address:
                        // [channel, local number] in the new mode and [-1, global number] in the
                        // old mode. If a change used different addresses for the two, the entry
                        // would keep a value from a different slot than the one it overwrites.
                        // globaloffsetindex is computed with the mill form in every mode, but only
                        // the old mode reads it.
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[Undovalue.ChannelIndex, Undovalue.OffsetNumber];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[-1, globaloffsetindex];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetMill.LGeom[Undovalue.ChannelIndex, Undovalue.OffsetNumber] = Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetMill.LGeom[-1, globaloffsetindex] = Undovalue.NewOffsetValue;
                        }
                        msgtext = Infotxt + " L" + COffset_Language.geometry + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        // When mill and lathe correction is linked for this channel, the restored
                        // length geometry is also written into the turn geometry at axis slot 2 of
                        // the set selected by true. The address used there is the K2 pair, not the
                        // mill address.
                        if (COffsetInterface.EnabledMillLatheCorr[Undovalue.ChannelIndex]) {
                            COffsetInterface.ToolOffsetTurn.Geom[K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, 2, true] = Undovalue.NewOffsetValue;                                 // L Geometry
                        }
                        break;

                    // Length wear follows the length geometry pattern. When the link is enabled,
                    // the restored value is also written into the turn wear table at axis slot 2.
                    case UndoType.MillLWear:
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetMill.LWear[Undovalue.ChannelIndex, Undovalue.OffsetNumber];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetMill.LWear[-1, globaloffsetindex];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetMill.LWear[Undovalue.ChannelIndex, Undovalue.OffsetNumber] = Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetMill.LWear[-1, globaloffsetindex] = Undovalue.NewOffsetValue;
                        }

                        msgtext = Infotxt + " L" + COffset_Language.wear + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        if (COffsetInterface.EnabledMillLatheCorr[Undovalue.ChannelIndex]) {
                            COffsetInterface.ToolOffsetTurn.Wear[K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, 2, true] = Undovalue.NewOffsetValue;                                  // L  Wear
                        }
                        break;

                    // Radius geometry has no axis slot. When the link is enabled, the restored
                    // value is mirrored into the turn radius geometry of the true set.
                    case UndoType.MillRGeom:
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetMill.RGeom[Undovalue.ChannelIndex, Undovalue.OffsetNumber];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetMill.RGeom[-1, globaloffsetindex];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetMill.RGeom[Undovalue.ChannelIndex, Undovalue.OffsetNumber] = Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetMill.RGeom[-1, globaloffsetindex] = Undovalue.NewOffsetValue;
                        }
                        msgtext = Infotxt + " R" + COffset_Language.geometry + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        if (COffsetInterface.EnabledMillLatheCorr[Undovalue.ChannelIndex]) {
                            COffsetInterface.ToolOffsetTurn.RGeom[K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, true] = Undovalue.NewOffsetValue;                           // R Geometry
                        }
                        break;

                    // Radius wear follows the radius geometry pattern, and the restored value is
                    // mirrored into the turn radius wear of the true set.
                    case UndoType.MillRWear:
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetMill.RWear[Undovalue.ChannelIndex, Undovalue.OffsetNumber];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetMill.RWear[-1, globaloffsetindex];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetMill.RWear[Undovalue.ChannelIndex, Undovalue.OffsetNumber] = Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetMill.RWear[-1, globaloffsetindex] = Undovalue.NewOffsetValue;
                        }
                        msgtext = Infotxt + " R" + COffset_Language.wear + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        if (COffsetInterface.EnabledMillLatheCorr[Undovalue.ChannelIndex]) {
                            COffsetInterface.ToolOffsetTurn.RWear[K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, true] = Undovalue.NewOffsetValue;                                  // R Wear
                        }
                        break;

                    // The integer Q value is kept in the entry as a double. It is written back
                    // with an (Int32) cast, which truncates toward zero: 2.9 gives 2 and -2.9
                    // gives -2. The mirrored turn Q value gets the same truncated number.
                    case UndoType.MillQ:
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetMill.QValue[Undovalue.ChannelIndex, Undovalue.OffsetNumber];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetMill.QValue[-1, globaloffsetindex];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetMill.QValue[Undovalue.ChannelIndex, Undovalue.OffsetNumber] = (Int32)Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetMill.QValue[-1, globaloffsetindex] = (Int32)Undovalue.NewOffsetValue;
                        }
                        // Only the old value goes through the comma-to-dot replacement; the new
                        // value is printed with plain ToString.
                        msgtext = Infotxt + " Q =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        if (COffsetInterface.EnabledMillLatheCorr[Undovalue.ChannelIndex]) {
                            COffsetInterface.ToolOffsetTurn.QValue[K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, true] = (Int32)Undovalue.NewOffsetValue;                                    // Q Value
                        }
                        break;

                    // Mill comments use the same new-mode and old-mode addressing as the mill
                    // values. When the link is enabled, the restored text is copied into the turn
                    // comment at the K2 address.
                    case UndoType.MillComment:
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        Undovalue.NewCommentValue = Undovalue.OldCommentValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldCommentValue = COffsetInterface.ToolOffsetMill.Comment[Undovalue.ChannelIndex, Undovalue.OffsetNumber];
                        }
                        else {
                            Undovalue.OldCommentValue = COffsetInterface.ToolOffsetMill.Comment[-1, globaloffsetindex];
                        }

                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetMill.Comment[Undovalue.ChannelIndex, Undovalue.OffsetNumber] = Undovalue.NewCommentValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetMill.Comment[-1, globaloffsetindex] = Undovalue.NewCommentValue;
                        }
                        msgtext = Infotxt + COffset_Language.Comment + " =" + Undovalue.OldCommentValue + " -> " + Undovalue.NewCommentValue;
                        CMessages.SetMsgFromCSharp(0, 9, 123, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        if (COffsetInterface.EnabledMillLatheCorr[Undovalue.ChannelIndex]) {
                            COffsetInterface.ToolOffsetTurn.Comment[K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, true] = Undovalue.NewCommentValue;                    // Tool Comment
                        }
                        break;

                    //----------------- Turn ------------------

                    case UndoType.TurnIGeom:
                        // For the message, i is recomputed as the lathe global axis index so that
                        // the axis display name matches the lathe axis. The turn table itself is
                        // indexed by the local axis number, with true selecting the first of its
                        // two sets.
                        i = CalLatheGlobalAxisIndex(Global_Tool_AxisIndex, Undovalue.ChannelIndex);
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[Undovalue.ChannelIndex, Undovalue.OffsetNumber, Global_Tool_AxisIndex, true];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[-1, globaloffsetindex, Global_Tool_AxisIndex, true];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetTurn.Geom[Undovalue.ChannelIndex, Undovalue.OffsetNumber, Global_Tool_AxisIndex, true] = Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetTurn.Geom[-1, globaloffsetindex, Global_Tool_AxisIndex, true] = Undovalue.NewOffsetValue;
                        }
                        // The axis display name is joined directly to the geometry text with no
                        // space between them.
                        msgtext = Infotxt + " " + Params.Axis[i].DispName1 + COffset_Language.geometry + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 123, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnIWear:
                        // Turn wear in the first set mirrors the geometry case: the lathe axis
                        // index is used for the name, and the local axis number with true is used
                        // for the table slot.
                        i = CalLatheGlobalAxisIndex(Global_Tool_AxisIndex, Undovalue.ChannelIndex);
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[Undovalue.ChannelIndex, Undovalue.OffsetNumber, Global_Tool_AxisIndex, true];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[-1, globaloffsetindex, Global_Tool_AxisIndex, true];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetTurn.Wear[Undovalue.ChannelIndex, Undovalue.OffsetNumber, Global_Tool_AxisIndex, true] = Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetTurn.Wear[-1, globaloffsetindex, Global_Tool_AxisIndex, true] = Undovalue.NewOffsetValue;
                        }
                        msgtext = Infotxt + " " + Params.Axis[i].DispName1 + COffset_Language.wear + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 123, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnIRGeom:
                        // Turn radius values have no axis slot, so i is not recomputed here and
                        // this message shows no axis name. The address again depends on the save
                        // mode.
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RGeom[Undovalue.ChannelIndex, Undovalue.OffsetNumber, true];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RGeom[-1, globaloffsetindex, true];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetTurn.RGeom[Undovalue.ChannelIndex, Undovalue.OffsetNumber, true] = Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetTurn.RGeom[-1, globaloffsetindex, true] = Undovalue.NewOffsetValue;
                        }
                        msgtext = Infotxt + " R" + COffset_Language.geometry + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 123, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnIRWear:
                        // Turn radius wear of the first set follows the radius geometry pattern,
                        // with the same mode-dependent addressing and no axis in the message.
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RWear[Undovalue.ChannelIndex, Undovalue.OffsetNumber, true];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RWear[-1, globaloffsetindex, true];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetTurn.RWear[Undovalue.ChannelIndex, Undovalue.OffsetNumber, true] = Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetTurn.RWear[-1, globaloffsetindex, true] = Undovalue.NewOffsetValue;
                        }
                        msgtext = Infotxt + " R" + COffset_Language.wear + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 123, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnIQ:
                        // Lathe Q values are written with Convert.ToInt32, which rounds to the
                        // nearest integer and sends halves to the even neighbour: 2.5 gives 2, 3.5
                        // gives 4 and 2.7 gives 3. This differs from the truncating cast used for
                        // mill Q values.
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.QValue[Undovalue.ChannelIndex, Undovalue.OffsetNumber, true];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.QValue[-1, globaloffsetindex, true];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetTurn.QValue[Undovalue.ChannelIndex, Undovalue.OffsetNumber, true] = Convert.ToInt32(Undovalue.NewOffsetValue);
                        }
                        else {
                            COffsetInterface.ToolOffsetTurn.QValue[-1, globaloffsetindex, true] = Convert.ToInt32(Undovalue.NewOffsetValue);
                        }
                        msgtext = Infotxt + " Q =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 123, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnIComment:
                        // Lathe comments of the first set are swapped as strings at the same
                        // mode-dependent address, with no mirroring to mill data.
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        Undovalue.NewCommentValue = Undovalue.OldCommentValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldCommentValue = COffsetInterface.ToolOffsetTurn.Comment[Undovalue.ChannelIndex, Undovalue.OffsetNumber, true];
                        }
                        else {
                            Undovalue.OldCommentValue = COffsetInterface.ToolOffsetTurn.Comment[-1, globaloffsetindex, true];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetTurn.Comment[Undovalue.ChannelIndex, Undovalue.OffsetNumber, true] = Undovalue.NewCommentValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetTurn.Comment[-1, globaloffsetindex, true] = Undovalue.NewCommentValue;
                        }
                        msgtext = Infotxt + " " + COffset_Language.Comment + " =" + Undovalue.OldCommentValue + " -> " + Undovalue.NewCommentValue;
                        CMessages.SetMsgFromCSharp(0, 9, 123, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnIIGeom:
                        // Cases of the second turn set repeat those of the first one, except that
                        // false selects the other set in every table access.
                        i = CalLatheGlobalAxisIndex(Global_Tool_AxisIndex, Undovalue.ChannelIndex);
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[Undovalue.ChannelIndex, Undovalue.OffsetNumber, Global_Tool_AxisIndex, false];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[-1, globaloffsetindex, Global_Tool_AxisIndex, false];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetTurn.Geom[Undovalue.ChannelIndex, Undovalue.OffsetNumber, Global_Tool_AxisIndex, false] = Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetTurn.Geom[-1, globaloffsetindex, Global_Tool_AxisIndex, false] = Undovalue.NewOffsetValue;
                        }
                        msgtext = Infotxt + " " + Params.Axis[i].DispName1 + COffset_Language.geometry + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 136, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnIIWear:
                        // Second-set turn wear recomputes the lathe axis index for the axis name
                        // and uses the local axis number with false for the table slot.
                        i = CalLatheGlobalAxisIndex(Global_Tool_AxisIndex, Undovalue.ChannelIndex);
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[Undovalue.ChannelIndex, Undovalue.OffsetNumber, Global_Tool_AxisIndex, false];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[-1, globaloffsetindex, Global_Tool_AxisIndex, false];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetTurn.Wear[Undovalue.ChannelIndex, Undovalue.OffsetNumber, Global_Tool_AxisIndex, false] = Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetTurn.Wear[-1, globaloffsetindex, Global_Tool_AxisIndex, false] = Undovalue.NewOffsetValue;
                        }
                        msgtext = Infotxt + " " + Params.Axis[i].DispName1 + COffset_Language.wear + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 136, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnIIRGeom:
                        // Second-set radius geometry has no axis slot and uses false to address
                        // the other set.
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RGeom[Undovalue.ChannelIndex, Undovalue.OffsetNumber, false];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RGeom[-1, globaloffsetindex, false];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetTurn.RGeom[Undovalue.ChannelIndex, Undovalue.OffsetNumber, false] = Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetTurn.RGeom[-1, globaloffsetindex, false] = Undovalue.NewOffsetValue;
                        }
                        msgtext = Infotxt + " R" + COffset_Language.geometry + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 136, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnIIRWear:
                        // Second-set radius wear follows the same pattern as the first set, with
                        // false in the read and in the write.
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RWear[Undovalue.ChannelIndex, Undovalue.OffsetNumber, false];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RWear[-1, globaloffsetindex, false];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetTurn.RWear[Undovalue.ChannelIndex, Undovalue.OffsetNumber, false] = Undovalue.NewOffsetValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetTurn.RWear[-1, globaloffsetindex, false] = Undovalue.NewOffsetValue;
                        }
                        msgtext = Infotxt + " R" + COffset_Language.wear + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, 9, 136, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnIIQ:
                        // Second-set Q values are also written with Convert.ToInt32, so they round
                        // in the same way as the first set.
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.QValue[Undovalue.ChannelIndex, Undovalue.OffsetNumber, false];
                        }
                        else {
                            Undovalue.OldOffsetValue = COffsetInterface.ToolOffsetTurn.QValue[-1, globaloffsetindex, false];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetTurn.QValue[Undovalue.ChannelIndex, Undovalue.OffsetNumber, false] = Convert.ToInt32(Undovalue.NewOffsetValue);
                        }
                        else {
                            COffsetInterface.ToolOffsetTurn.QValue[-1, globaloffsetindex, false] = Convert.ToInt32(Undovalue.NewOffsetValue);
                        }
                        msgtext = Infotxt + " Q =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 136, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnIIComment:
                        // Second-set comments use the same swap and addressing, with false
                        // selecting the set.
                        globaloffsetindex = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        Undovalue.NewCommentValue = Undovalue.OldCommentValue;
                        if (Config.NewSaveToFram) {
                            Undovalue.OldCommentValue = COffsetInterface.ToolOffsetTurn.Comment[Undovalue.ChannelIndex, Undovalue.OffsetNumber, false];
                        }
                        else {
                            Undovalue.OldCommentValue = COffsetInterface.ToolOffsetTurn.Comment[-1, globaloffsetindex, false];
                        }
                        if (Config.NewSaveToFram) {
                            COffsetInterface.ToolOffsetTurn.Comment[Undovalue.ChannelIndex, Undovalue.OffsetNumber, false] = Undovalue.NewCommentValue;
                        }
                        else {
                            COffsetInterface.ToolOffsetTurn.Comment[-1, globaloffsetindex, false] = Undovalue.NewCommentValue;
                        }
                        msgtext = Infotxt + " " + COffset_Language.Comment + " =" + Undovalue.OldCommentValue + " -> " + Undovalue.NewCommentValue;
                        CMessages.SetMsgFromCSharp(0, 9, 136, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    // --------------------- solid tool types mill
                    case UndoType.MillType:
                        // In the old mode, each solid tool case recomputes the global number with
                        // the form that matches the case, here mill, so a mill entry on a lathe
                        // channel still addresses mill numbering. In the new mode the channel and
                        // local number set earlier are kept.
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_Type(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref K2_SolidToolType);
                        // Old is replaced only when the read succeeds. On failure it still equals
                        // New from the line above, so the message reports no change, while the
                        // write below is still attempted.
                        if (ErrorCode == 0) {
                            Undovalue.OldOffsetValue = (Double)K2_SolidToolType;
                        }
                        else {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 19 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        // The stored double is cast to Int32 and then to the solid tool type enum,
                        // so a fractional value is truncated before it becomes an enum value.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.SetToolSolidMill_Type(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)(Int32)Undovalue.NewOffsetValue);     // setting data to MC2 sram
                        if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 20 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " " + COffset_Language.WindowPhaseNType + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.MillCornerRgeo:
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // From here on, the numeric solid reads write straight into the entry's
                        // OldOffsetValue through ref, so no separate scratch variable is involved.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_NoseRad(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref Undovalue.OldOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 21 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.SetToolSolidMill_NoseRad(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 22 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " " + COffset_Language.MillCornerR + " " + COffset_Language.geometry + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.MillCornerRwear:
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // Mill corner radius wear is read and written through the nose radius wear
                        // calls of ToolSolid, with the same error reporting as the other solid
                        // values.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.GetNoseRadWear(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref Undovalue.OldOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 23 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.SetNoseRadWear(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 24 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " " + COffset_Language.MillCornerR + " " + COffset_Language.wear + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.MillAngle:
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // The mill angle is stored through the drill angle calls, and the message
                        // uses the phase angle label text.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.GetDrillAngle(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref Undovalue.OldOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 25 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.SetDrillAngle(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 26 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " " + COffset_Language.PhaseAngle + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.MillCutLength:
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // Mill cut length follows the same read, report and write steps. Error
                        // reports carry the K2 number and channel together with the returned code.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.GetCutLength(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref Undovalue.OldOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 27 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.SetCutLength(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 28 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " " + COffset_Language.MillCutLength + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.MillCutEdge:
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // Unlike the type cases, Old is taken from K2_Icheckerror before the error
                        // code is checked, so it is replaced even when the read fails. The number
                        // of cutting edges is written back with an (Int32) cast, which truncates a
                        // fractional value.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.GetNumbOfCuttingEdges(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref K2_Icheckerror);
                        Undovalue.OldOffsetValue = K2_Icheckerror;
                        if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 29 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.SetNumbOfCuttingEdges(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, (Int32)Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 30 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " " + COffset_Language.MillNrTeeth + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.MillShankDia:
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Mill);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // Shank diameter follows the numeric pattern. The label text has any '!'
                        // characters removed before it is placed in the message.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.GetShankDiam(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref Undovalue.OldOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 31 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolid.SetShankDiam(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 32 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " " + COffset_Language.MillShank.Replace("!", "") + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    // --------------------- solid tool types lathe
                    case UndoType.TurnTType:
                        // Lathe solid cases recompute the global number with the lathe form in the
                        // old mode. The lathe type is read into the same enum variable that the
                        // mill type case uses, and Old is replaced only when the read succeeds.
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolSolidLathe_Type(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref K2_SolidToolType);
                        if (ErrorCode == 0) {
                            Undovalue.OldOffsetValue = (Double)K2_SolidToolType;
                        }
                        else {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 53 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.SetToolSolidLathe_Type(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)(Int32)Undovalue.NewOffsetValue);     // setting data to MC2 sram
                        if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 54 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " " + COffset_Language.WindowPhaseNType + " =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);

                        // When the link is enabled, the restored lathe type is also written as the
                        // mill solid type. The error text for that write is the same as the one
                        // used by the mill type case.
                        if (COffsetInterface.EnabledMillLatheCorr[Undovalue.ChannelIndex]) {
                            ErrorCode = AlnoTo.Direct.Channel.ToolSolid.SetToolSolidMill_Type(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)(Int32)Undovalue.NewOffsetValue);     // setting data to MC2 sram
                            if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                                CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 20 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                            }
                        }
                        break;

                    case UndoType.TurnTDir:
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // The tool direction is read into its own enum variable, and Old is
                        // replaced only on success. The stored double is truncated to Int32 before
                        // it is converted to the direction enum for the write.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolDir(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref K2_ToolDir);
                        if (ErrorCode == 0) {
                            Undovalue.OldOffsetValue = (Double)K2_ToolDir;
                        }
                        else {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 51 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.SetToolDir(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, (AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir)(Int32)Undovalue.NewOffsetValue);     // setting data to MC2 sram
                        if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 52 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " Dir. =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnTTypeSub:  // Type Sub
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // The type sub value shares K2_Icheckerror with the cutting edge case.
                        // Here Old is replaced only when the read succeeds, and the value is
                        // written back truncated to Int32.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolTypeSub(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref K2_Icheckerror);
                        if (ErrorCode == 0) {
                            Undovalue.OldOffsetValue = K2_Icheckerror;
                        }
                        else {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 55 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.SetToolTypeSub(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, (Int32)Undovalue.NewOffsetValue);        // setting data to MC2 sram
                        if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 56 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " TypeSub =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnTThick:  // Thickness
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // Lathe thickness follows the numeric ref pattern. When the link is
                        // enabled, the restored value is also written as the mill shank diameter.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.GetThickness(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref Undovalue.OldOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 65 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.SetThickness(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 66 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " Thick. =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);

                        if (COffsetInterface.EnabledMillLatheCorr[Undovalue.ChannelIndex]) {
                            ErrorCode = AlnoTo.Direct.Channel.ToolSolid.SetShankDiam(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                            if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                                CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 32 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                            }
                        }
                        break;

                    case UndoType.TurnTAngle:  // Angle
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // The lathe form angle is restored and, with the link enabled, also
                        // written as the mill drill angle.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.GetFormAngle(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref Undovalue.OldOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 59 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.SetFormAngle(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 60 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " Angle =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);

                        if (COffsetInterface.EnabledMillLatheCorr[Undovalue.ChannelIndex]) {
                            ErrorCode = AlnoTo.Direct.Channel.ToolSolid.SetDrillAngle(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                            if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                                CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 26 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                            }
                        }
                        break;

                    case UndoType.TurnTCLength:  // C.length
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // The lathe cut length is restored and, with the link enabled, also
                        // written as the mill cut length through the ToolSolid call.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.GetCutLength(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref Undovalue.OldOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 63 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.SetCutLength(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 64 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " C.Length =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);

                        if (COffsetInterface.EnabledMillLatheCorr[Undovalue.ChannelIndex]) {
                            ErrorCode = AlnoTo.Direct.Channel.ToolSolid.SetCutLength(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                            if (ErrorCode != 0) {                                        // wenn fehler beim schreiben dann testmeldung
                                CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 28 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                            }
                        }
                        break;

                    case UndoType.TurnTCWidth:  // C.width
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // The lathe cut width is restored with no mirroring to mill data, even
                        // when the link is enabled.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.GetCutWidth(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref Undovalue.OldOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 61 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.SetCutWidth(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 62 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " C.Width =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnTExtraC:  // ExtraC
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // ExtraC is restored as a double. With the link enabled, it is also
                        // written as the mill number of cutting edges after an (Int32) cast, so
                        // 3.8 becomes 3.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraC(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref Undovalue.OldOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 67 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.SetLengthExtraC(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 68 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " ExtraC =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);

                        if (COffsetInterface.EnabledMillLatheCorr[Undovalue.ChannelIndex]) {
                            ErrorCode = AlnoTo.Direct.Channel.ToolSolid.SetNumbOfCuttingEdges(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, (Int32)Undovalue.NewOffsetValue);
                            if (ErrorCode != 0) {
                                CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 30 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                            }
                        }
                        break;

                    case UndoType.TurnTExtraD:   // ExtraD
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // ExtraD is restored with no mirroring to mill data.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraD(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref Undovalue.OldOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 69 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.SetLengthExtraD(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 70 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " ExtraD =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.TurnTExtraE:  // ExtraE
                        if (!Config.NewSaveToFram) {                                    // im alten modus K2 kanal 0 daten sind nur für globale object tool
                            K2_TempToolOffsNumber = CalGlobalToolOffsetNumber(Undovalue.ChannelIndex, Undovalue.OffsetNumber, Params.FormTypeEnum.Lathe);
                        }
                        Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                        // ExtraE is restored with no mirroring to mill data. Its message labels
                        // the value as AngleB.
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraE(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, ref Undovalue.OldOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 71 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }
                        ErrorCode = AlnoTo.Direct.Channel.ToolSolidLathe.SetLengthExtraE(K2_TempToolOffs_ChannelIndex, K2_TempToolOffsNumber, Undovalue.NewOffsetValue);
                        if (ErrorCode != 0) {
                            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 72 I:" + K2_TempToolOffsNumber.ToString() + " ch:" + K2_TempToolOffs_ChannelIndex.ToString() + " ret" + (ErrorCode).ToString());
                        }

                        msgtext = Infotxt + " AngleB =" + Undovalue.OldOffsetValue.ToString().Replace(",", ".") + " -> " + Undovalue.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, 9, 122, CommandFkey, 1 + Undovalue.ChannelIndex, 0, 0, msgtext);
                        break;

                    case UndoType.RobotXGeom:
                    case UndoType.RobotYGeom:
                    case UndoType.RobotZGeom:
                    case UndoType.RobotAGeom:
                    case UndoType.RobotBGeom:
                    case UndoType.RobotCGeom:
                        // The six robot cases share one path. They need a non-negative channel
                        // whose tool data entry is an OffsetDataRobot. Otherwise nothing is
                        // written and no message is sent, but the entry is still moved between the
                        // lists.
                        if (0 <= Undovalue.ChannelIndex) {
                            OffsetDataRobot ToolOffsetValueRobot = CToolOffsetData.Params[Undovalue.ChannelIndex] as OffsetDataRobot;
                            if (ToolOffsetValueRobot != null) {
                                Undovalue.NewOffsetValue = Undovalue.OldOffsetValue;
                                Object O;
                                // Each robot type selects its own field through its enum value
                                // minus 61. The number is the K2 number prepared before the
                                // switch. Old is replaced only when GetFieldValue returns 0, and
                                // the boxed value is unboxed as NCdouble before it is converted to
                                // double.
                                if (ToolOffsetValueRobot.GetFieldValue(K2_TempToolOffsNumber, (Int32)Undovalue.Type - 61, out O) == 0) {
                                    Undovalue.OldOffsetValue = (Double)(NCdouble)O;
                                }
                                // The write is tagged with the Undo caller for both undo and redo.
                                // These cases send no result message.
                                ToolOffsetValueRobot.SetFieldValue(K2_TempToolOffsNumber, (Int32)Undovalue.Type - 61, Undovalue.NewOffsetValue, OffsetDataBase.eSetFiledCaller.Undo, null);
                            }
                        }
                        break;
                }

                // The entry is appended to the opposite list before it is removed from its source
                // list, so it keeps the swapped values that let it reverse this step. Both moves
                // are skipped if any write above throws, so the entry then stays where it was,
                // even if some values were already written.
                if (Undo) {
                    WoffToRedoList(Undovalue);
                    WoffUndoList.RemoveAt(index);
                }
                else {
                    WoffToUndoList(Undovalue);
                    WoffRedoList.RemoveAt(index);
                }
            }
            catch {
                // Any exception from the switch or from the list moves ends here, for example an
                // index outside a table or a failed unboxing. The user gets an invalid value box
                // with no owner control, and nothing is rethrown to the caller.
                VELRETORMessageBox.Show((Control)null, COffset_Language.Invalid_Value);
            }
        }
    }
}
