/*
 * Copies one turning tool offset group to another slot in the table, or swaps the two slots when
 * asked, and records every changed value in the offset undo list. The source and target groups are
 * read first, the source values are written to the target, and the target is read back so each
 * undo entry pairs the old value with the one actually stored. For a swap, the target's saved
 * original values are then written to the source in the same way. The axis, wear, solid-tool and
 * holder data are covered only when the first table (and the extra-cell flag) is active. Every
 * read or write failure becomes a status message rather than an abort.
 */
using System;
using MiriRel;
using AlnoTo;
using TelmeDor;
using CalvoLio;
using GalveNia;
using AlnoTo.Parameters;
using AlnoTo.Direct;
using AlnoTo.Direct.Channel;

namespace CynoNex
{
	public partial class FToffTurnTable : OffsetTableBase
	{
		/// <summary>
		/// Copies offset group iFrom onto iTo, or exchanges them when bReplace is true. Both
		/// numbers are zero-based; messages and undo comments show them plus one (iFrom 0 appears
		/// as N1). Returns early without changing anything if the user declines either
		/// access-protect prompt or lacks permission level 2.
		/// </summary>
		private void CopyGroup(int iFrom, int iTo, bool bReplace)
		{
			// Any exception from the controller calls below is caught at the end and reported, so
			// a partial copy can remain without any rollback.
			try
			{
				// Each access-protect flag asks its own Yes/No question with No as the default
				// button, so pressing Enter cancels; both prompts must be answered Yes before the
				// permission check runs.
				if (AlnoTo.Common.State.NCAccessProtect[3] && VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG + "\r\n" + TelmeDor.CommonText.TextContinue, TelmeDor.CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No)
					return;
				if (AlnoTo.Common.State.NCAccessProtect[4] && VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW + "\r\n" + TelmeDor.CommonText.TextContinue, TelmeDor.CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No)
					return;
				if (!CUser.GetPermissions(this, 2))
					return;

				// Global offset numbers are the default addressing, used together with channel -1;
				// the NewSaveToFram setting switches to the local slot number with the real
				// channel instead.
				int GlobalIndex1 = COffset.CalGlobalToolOffsetNumber(ChannelIndex, iFrom, Params.FormTypeEnum.Lathe);
				int GlobalIndex2 = COffset.CalGlobalToolOffsetNumber(ChannelIndex, iTo, Params.FormTypeEnum.Lathe);
				int Index1 = GlobalIndex1;
				int Index2 = GlobalIndex2;

				int ch1 = -1;
				// RetVal1 and RetVal2 only carry return codes for logging; a non-zero code never
				// stops the method.
				int RetVal1 = -1, RetVal2 = -1;
				if (TelmeDor.Config.NewSaveToFram)
				{
					Index1 = iFrom;
					Index2 = iTo;
					ch1 = ChannelIndex;
				}

				// Suffix 1 holds the source group as read, suffix 2 holds the target group before
				// it is overwritten, and suffix 3 is reused for each read-back after a write. The
				// extra first-table fields are zero unless GetAllDataFirst fills them.
				byte xc01 = 0, xc02 = 0, xc03 = 0;
				double rw03 = 0, w3 = 0, y3 = 0, a3 = 0, v3 = 0, x3 = 0, z3 = 0, b3 = 0;
				double rw01 = 0, w1 = 0, y1 = 0, a1 = 0, v1 = 0, x1 = 0, z1 = 0, b1 = 0;
				double rw02 = 0, w2 = 0, y2 = 0, a2 = 0, v2 = 0, x2 = 0, z2 = 0, b2 = 0;
				// The first table fills all nine values (rw, v, w, x, y, z, a, b, xc), while the
				// second table fills only rw, w and y. Because of this, every later use of the
				// other fields is guarded by FirstTable.
				if (FirstTable)
				{
					RetVal1 = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataFirst(ch1, Index1, ref rw01, ref v1, ref w1, ref x1, ref y1, ref z1, ref a1, ref b1, ref xc01);
				}
				else
				{
					RetVal1 = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataSec(ch1, Index1, ref rw01, ref w1, ref y1);
				}
				if (RetVal1 != 0)
				{
					CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, 0, 0, 0, 0, "Offsetindex All I:" + Index1 + " ch:" + ch1 + " ret" + RetVal1);
				}
				// The target must be read before anything is written to it: set 2 is both the
				// "old" side of the target undo entries and the data written back to the source in
				// a swap.
				if (FirstTable)
				{
					RetVal1 = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataFirst(ch1, Index2, ref rw02, ref v2, ref w2, ref x2, ref y2, ref z2, ref a2, ref b2, ref xc02);
				}
				else
				{
					RetVal1 = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataSec(ch1, Index2, ref rw02, ref w2, ref y2);
				}
				if (RetVal1 != 0)
				{
					CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, 0, 0, 0, 0, "Offsetindex All I:" + Index2 + " ch:" + ch1 + " ret" + RetVal1);
				}
				// Both comments are captured before either is changed. sOld1 is the target's
				// original comment and sOld2 is the source's. This lets the swap below hand the
				// target its original text and not the copied one.
				string sOld1 = COffsetInterface.ToolOffsetTurn.Comment[ch1, Index2, FirstTable];
				string sOld2 = COffsetInterface.ToolOffsetTurn.Comment[ch1, Index1, FirstTable];
				// Two undo labels share one timestamp. For example, at 14:03:09 with iFrom 2 and
				// iTo 5, strTime1 ends "<- N3" and labels changes made to the target, while
				// strTime2 ends "<- N6" and labels changes made to the source during a swap.
				string strTime1 = DateTime.Now.ToString("HH:mm:ss");
				string strTime2 = strTime1 + " " + COffset_Language.WindowCommonImp + " <- N" + (iTo + 1);
				strTime1 += " " + COffset_Language.WindowCommonImp + " <- N" + (iFrom + 1);
				// The copy itself: source set 1 is written over the target slot.
				if (FirstTable)
				{
					RetVal1 = AlnoTo.Direct.Channel.ToolCompTurn.SetAllDataFirst(ch1, Index2, rw01, v1, w1, x1, y1, z1, a1, b1, xc01);
				}
				else
				{
					RetVal1 = AlnoTo.Direct.Channel.ToolCompTurn.SetAllDataSec(ch1, Index2, rw01, w1, y1);
				}
				if (RetVal1 != 0)
				{
					CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, 0, 0, 0, 0, "Offsetindex Set All3D I:" + Index2 + " ch:" + ch1 + " ret" + RetVal1);
				}
				// The target is read back into set 3, so the undo entries record what the store
				// now holds rather than what was sent.
				if (FirstTable)
				{
					RetVal2 = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataFirst(ch1, Index2, ref rw03, ref v3, ref w3, ref x3, ref y3, ref z3, ref a3, ref b3, ref xc03);
				}
				else
				{
					RetVal2 = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataSec(ch1, Index2, ref rw03, ref w3, ref y3);
				}
				if (RetVal2 != 0)
				{
					CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + Index2 + " ch:" + ch1 + " ret" + RetVal2);
				}
				// A single undo record is reused for every entry; only the fields that differ per
				// entry are reassigned before each WoffToUndoList call.
				COffset.WoffUndoVal ourUndo = new COffset.WoffUndoVal();
				ourUndo.ChannelIndex = ChannelIndex;
				ourUndo.Comment = strTime1;
				ourUndo.OffsetNumber = iTo;
				// Geometry values rw, w and y map to local axes 0, 1 and 2, and each axis is
				// recorded only if IsAxisXYZ enables it.
				if (IsAxisXYZ[0])
				{
					ourUndo.LocalAxisNumber = 0;
					ourUndo.OldOffsetValue = rw02;
					ourUndo.NewOffsetValue = rw03;
					if (FirstTable)
						ourUndo.Type = COffset.UndoType.TurnIGeom;
					else
						ourUndo.Type = COffset.UndoType.TurnIIGeom;
					// An entry is added only when the value changed. For example, if the target
					// already held the same geometry as the source, old equals read-back and
					// nothing is recorded.
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
				}
				if (IsAxisXYZ[1])
				{
					ourUndo.LocalAxisNumber = 1;
					ourUndo.OldOffsetValue = w2;
					ourUndo.NewOffsetValue = w3;
					if (FirstTable)
						ourUndo.Type = COffset.UndoType.TurnIGeom;
					else
						ourUndo.Type = COffset.UndoType.TurnIIGeom;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
				}
				if (IsAxisXYZ[2])
				{
					ourUndo.LocalAxisNumber = 2;
					ourUndo.OldOffsetValue = y2;
					ourUndo.NewOffsetValue = y3;
					if (FirstTable)
						ourUndo.Type = COffset.UndoType.TurnIGeom;
					else
						ourUndo.Type = COffset.UndoType.TurnIIGeom;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
				}
				// Axis and numeric values are zeroed so that the comment entry carries only
				// comment data.
				ourUndo.LocalAxisNumber = 0;
				ourUndo.OldOffsetValue = 0;
				ourUndo.NewOffsetValue = 0;

				ourUndo.OldCommentValue = sOld1;
				if (FirstTable)
					ourUndo.Type = COffset.UndoType.TurnIComment;
				else
					ourUndo.Type = COffset.UndoType.TurnIIComment;
				// The target gets the source's comment, and the value stored is read back as the
				// new side of the comment undo entry.
				COffsetInterface.ToolOffsetTurn.Comment[ch1, Index2, FirstTable] = sOld2;
				ourUndo.NewCommentValue = COffsetInterface.ToolOffsetTurn.Comment[ch1, Index2, FirstTable];
				if (ourUndo.OldCommentValue != ourUndo.NewCommentValue)
					COffset.WoffToUndoList(ourUndo);
				// The comment fields are cleared so that later numeric entries made with the same
				// record carry no comment text.
				ourUndo.OldCommentValue = "";
				ourUndo.NewCommentValue = "";

				// These are first-table-only fields. a and b are recorded as radius geometry and
				// wear, and xc as the TurnIQ value, all with axis number 0. The wear values v, x
				// and z follow the same IsAxisXYZ gating as the geometry.
				if (FirstTable)
				{
					ourUndo.LocalAxisNumber = 0;
					ourUndo.OldOffsetValue = a2;
					ourUndo.NewOffsetValue = a3;
					ourUndo.Type = COffset.UndoType.TurnIRGeom;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.OldOffsetValue = b2;
					ourUndo.NewOffsetValue = b3;
					ourUndo.Type = COffset.UndoType.TurnIRWear;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.LocalAxisNumber = 0;
					ourUndo.OldOffsetValue = xc02;
					ourUndo.NewOffsetValue = xc03;
					ourUndo.Type = COffset.UndoType.TurnIQ;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					if (IsAxisXYZ[0])
					{
						ourUndo.LocalAxisNumber = 0;
						ourUndo.OldOffsetValue = v2;
						ourUndo.NewOffsetValue = v3;
						ourUndo.Type = COffset.UndoType.TurnIWear;
						if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
							COffset.WoffToUndoList(ourUndo);
					}
					if (IsAxisXYZ[1])
					{
						ourUndo.LocalAxisNumber = 1;
						ourUndo.OldOffsetValue = x2;
						ourUndo.NewOffsetValue = x3;
						ourUndo.Type = COffset.UndoType.TurnIWear;
						if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
							COffset.WoffToUndoList(ourUndo);
					}
					if (IsAxisXYZ[2])
					{
						ourUndo.LocalAxisNumber = 2;
						ourUndo.OldOffsetValue = z2;
						ourUndo.NewOffsetValue = z3;
						ourUndo.Type = COffset.UndoType.TurnIWear;
						if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
							COffset.WoffToUndoList(ourUndo);
					}
				}
				// Solid-tool and holder data use their own numbering: suffix 1 is the source and 2
				// the original target, and 3 is the read-back for the solid data only. Holder data
				// uses holder1/holdA for the source and holder2/holdB for the target.
				AlnoTo.Direct.Channel.ToolSolid.eToolSolidType type1 = 0, type2 = 0, type3 = 0;
				AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir dir1 = 0, dir2 = 0, dir3 = 0;
				int sub1 = 0, sub2 = 0, sub3 = 0;
				double thick1 = 0, dia1 = 0, angle1 = 0, cWidth1 = 0, cLength1 = 0, extraC1 = 0, extraD1 = 0, extraE1 = 0;
				double thick2 = 0, dia2 = 0, angle2 = 0, cWidth2 = 0, cLength2 = 0, extraC2 = 0, extraD2 = 0, extraE2 = 0;
				double thick3 = 0, dia3 = 0, angle3 = 0, cWidth3 = 0, cLength3 = 0, extraC3 = 0, extraD3 = 0, extraE3 = 0;
				AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder holder1 = 0, holder2 = 0;
				double holdA1 = 0, holdA2 = 0, holdA3 = 0, holdA4 = 0, holdA5 = 0, holdA6 = 0, holdA7 = 0, holdA8 = 0, holdA9 = 0, holdA10 = 0;
				double holdB1 = 0, holdB2 = 0, holdB3 = 0, holdB4 = 0, holdB5 = 0, holdB6 = 0, holdB7 = 0, holdB8 = 0, holdB9 = 0, holdB10 = 0;
				// Solid-tool shape and holder data exist only when the extra cells are shown and
				// the first table is active; otherwise only the offset values and comments are
				// copied.
				if (bMoreCell && FirstTable)
				{
					RetVal2 = AlnoTo.Direct.Channel.ToolSolidLathe.GetAllData(ch1, Index1, ref type1, ref dir1, ref sub1, ref thick1, ref dia1, ref angle1, ref cWidth1, ref cLength1, ref extraC1, ref extraD1, ref extraE1);
					if (RetVal2 != 0)
					{
						CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + Index1 + " ch:" + ch1 + " ret" + RetVal2);
					}
					RetVal2 = AlnoTo.Direct.Channel.ToolSolidLathe.GetAllData(ch1, Index2, ref type2, ref dir2, ref sub2, ref thick2, ref dia2, ref angle2, ref cWidth2, ref cLength2, ref extraC2, ref extraD2, ref extraE2);
					if (RetVal2 != 0)
					{
						CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + Index2 + " ch:" + ch1 + " ret" + RetVal2);
					}
					// Same order as the offset copy: read the source, read the target, write the
					// source over the target, then read back into set 3 for the undo comparison.
					RetVal2 = AlnoTo.Direct.Channel.ToolSolidLathe.SetAllData(ch1, Index2, type1, dir1, sub1, thick1, dia1, angle1, cWidth1, cLength1, extraC1, extraD1, extraE1);
					if (RetVal2 != 0)
					{
						CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, 0, 0, 0, 0, "Offsetindex Set All3D I:" + Index2 + " ch:" + ch1 + " ret" + RetVal2);
					}
					RetVal2 = AlnoTo.Direct.Channel.ToolSolidLathe.GetAllData(ch1, Index2, ref type3, ref dir3, ref sub3, ref thick3, ref dia3, ref angle3, ref cWidth3, ref cLength3, ref extraC3, ref extraD3, ref extraE3);
					if (RetVal2 != 0)
					{
						CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + Index2 + " ch:" + ch1 + " ret" + RetVal2);
					}
					// Channel, comment and offset number are set again before the solid-tool
					// entries. Each of the eleven solid fields gets its own undo type and is
					// recorded only if it changed. Enum fields are stored as their integer values.
					ourUndo.ChannelIndex = ChannelIndex;
					ourUndo.Type = COffset.UndoType.TurnTType;

					ourUndo.Comment = strTime1;
					ourUndo.OffsetNumber = iTo;
					ourUndo.OldOffsetValue = (int)type2;
					ourUndo.NewOffsetValue = (int)type3;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.Type = COffset.UndoType.TurnTDir;
					ourUndo.OldOffsetValue = (int)dir2;
					ourUndo.NewOffsetValue = (int)dir3;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.Type = COffset.UndoType.TurnTTypeSub;
					ourUndo.OldOffsetValue = sub2;
					ourUndo.NewOffsetValue = sub3;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.Type = COffset.UndoType.TurnTThick;
					ourUndo.OldOffsetValue = thick2;
					ourUndo.NewOffsetValue = thick3;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.Type = COffset.UndoType.TurnTDia;
					ourUndo.OldOffsetValue = dia2;
					ourUndo.NewOffsetValue = dia3;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.Type = COffset.UndoType.TurnTAngle;
					ourUndo.OldOffsetValue = angle2;
					ourUndo.NewOffsetValue = angle3;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.Type = COffset.UndoType.TurnTCWidth;
					ourUndo.OldOffsetValue = cWidth2;
					ourUndo.NewOffsetValue = cWidth3;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.Type = COffset.UndoType.TurnTCLength;
					ourUndo.OldOffsetValue = cLength2;
					ourUndo.NewOffsetValue = cLength3;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.Type = COffset.UndoType.TurnTExtraC;
					ourUndo.OldOffsetValue = extraC2;
					ourUndo.NewOffsetValue = extraC3;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.Type = COffset.UndoType.TurnTExtraD;
					ourUndo.OldOffsetValue = extraD2;
					ourUndo.NewOffsetValue = extraD3;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.Type = COffset.UndoType.TurnTExtraE;
					ourUndo.OldOffsetValue = extraE2;
					ourUndo.NewOffsetValue = extraE3;
					if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
						COffset.WoffToUndoList(ourUndo);
					// Holder data is copied from source to target without a read-back and without
					// undo entries, and its return codes are not reported.
					RetVal2 = AlnoTo.Direct.Channel.ToolHolderLathe.GetAllData(ch1, Index1, ref holder1, ref holdA1, ref holdA2, ref holdA3, ref holdA4, ref holdA5, ref holdA6, ref holdA7, ref holdA8, ref holdA9, ref holdA10);
					RetVal2 = AlnoTo.Direct.Channel.ToolHolderLathe.GetAllData(ch1, Index2, ref holder2, ref holdB1, ref holdB2, ref holdB3, ref holdB4, ref holdB5, ref holdB6, ref holdB7, ref holdB8, ref holdB9, ref holdB10);
					RetVal2 = AlnoTo.Direct.Channel.ToolHolderLathe.SetAllData(ch1, Index2, holder1, holdA1, holdA2, holdA3, holdA4, holdA5, holdA6, holdA7, holdA8, holdA9, holdA10);
				}

				// Swap mode: the target's original set 2, saved before the copy, is written to the
				// source slot. The source then holds the former target contents.
				if (bReplace)
				{
					if (FirstTable)
					{
						RetVal1 = AlnoTo.Direct.Channel.ToolCompTurn.SetAllDataFirst(ch1, Index1, rw02, v2, w2, x2, y2, z2, a2, b2, xc02);
					}
					else
					{
						RetVal1 = AlnoTo.Direct.Channel.ToolCompTurn.SetAllDataSec(ch1, Index1, rw02, w2, y2);
					}
					if (RetVal1 != 0)
					{
						CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, 0, 0, 0, 0, "Offsetindex Set All3D I:" + Index1 + " ch:" + ch1 + " ret" + RetVal1);
					}

					// The source is read back into set 3, overwriting the target read-back that is
					// no longer needed. For the second table, only rw, w and y are refreshed.
					if (FirstTable)
					{
						RetVal2 = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataFirst(ch1, Index1, ref rw03, ref v3, ref w3, ref x3, ref y3, ref z3, ref a3, ref b3, ref xc03);
					}
					else
					{
						RetVal1 = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataSec(ch1, Index1, ref rw03, ref w3, ref y3);
					}
					if (RetVal2 != 0)
					{
						CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + Index1 + " ch:" + ch1 + " ret" + RetVal2);
					}

					// Undo entries for the source use iFrom and strTime2. Their old side is set 1,
					// which is the source as it was before the swap.
					ourUndo.OffsetNumber = iFrom;
					ourUndo.Comment = strTime2;
					if (IsAxisXYZ[0])
					{
						ourUndo.LocalAxisNumber = 0;
						ourUndo.OldOffsetValue = rw01;
						ourUndo.NewOffsetValue = rw03;
						if (FirstTable)
							ourUndo.Type = COffset.UndoType.TurnIGeom;
						else
							ourUndo.Type = COffset.UndoType.TurnIIGeom;
						if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
							COffset.WoffToUndoList(ourUndo);
					}
					if (IsAxisXYZ[1])
					{
						ourUndo.LocalAxisNumber = 1;
						ourUndo.OldOffsetValue = w1;
						ourUndo.NewOffsetValue = w3;
						if (FirstTable)
							ourUndo.Type = COffset.UndoType.TurnIGeom;
						else
							ourUndo.Type = COffset.UndoType.TurnIIGeom;
						if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
							COffset.WoffToUndoList(ourUndo);
					}
					if (IsAxisXYZ[2])
					{
						ourUndo.LocalAxisNumber = 2;
						ourUndo.OldOffsetValue = y1;
						ourUndo.NewOffsetValue = y3;
						if (FirstTable)
							ourUndo.Type = COffset.UndoType.TurnIGeom;
						else
							ourUndo.Type = COffset.UndoType.TurnIIGeom;
						if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
							COffset.WoffToUndoList(ourUndo);
					}
					ourUndo.LocalAxisNumber = 0;
					ourUndo.OldOffsetValue = 0;
					ourUndo.NewOffsetValue = 0;
					// The source's old comment (sOld2) is the old side, and the source receives
					// the target's original comment (sOld1), read back as the new side.
					ourUndo.OldCommentValue = sOld2;
					if (FirstTable)
						ourUndo.Type = COffset.UndoType.TurnIComment;
					else
						ourUndo.Type = COffset.UndoType.TurnIIComment;
					COffsetInterface.ToolOffsetTurn.Comment[ch1, Index1, FirstTable] = sOld1;
					ourUndo.NewCommentValue = COffsetInterface.ToolOffsetTurn.Comment[ch1, Index1, FirstTable];
					if (ourUndo.OldCommentValue != ourUndo.NewCommentValue)
						COffset.WoffToUndoList(ourUndo);
					ourUndo.OldCommentValue = "";
					ourUndo.NewCommentValue = "";

					// These mirror the target's first-table entries, comparing the source's
					// original a, b, xc and wear values with the read-back.
					if (FirstTable)
					{
						ourUndo.LocalAxisNumber = 0;
						ourUndo.OldOffsetValue = a1;
						ourUndo.NewOffsetValue = a3;
						ourUndo.Type = COffset.UndoType.TurnIRGeom;
						if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
							COffset.WoffToUndoList(ourUndo);
						ourUndo.OldOffsetValue = b1;
						ourUndo.NewOffsetValue = b3;
						ourUndo.Type = COffset.UndoType.TurnIRWear;
						if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
							COffset.WoffToUndoList(ourUndo);
						ourUndo.LocalAxisNumber = 0;
						ourUndo.OldOffsetValue = xc01;
						ourUndo.NewOffsetValue = xc03;
						ourUndo.Type = COffset.UndoType.TurnIQ;
						if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
							COffset.WoffToUndoList(ourUndo);
						if (IsAxisXYZ[0])
						{
							ourUndo.LocalAxisNumber = 0;
							ourUndo.OldOffsetValue = v1;
							ourUndo.NewOffsetValue = v3;
							ourUndo.Type = COffset.UndoType.TurnIWear;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
						}
						if (IsAxisXYZ[1])
						{
							ourUndo.LocalAxisNumber = 1;
							ourUndo.OldOffsetValue = x1;
							ourUndo.NewOffsetValue = x3;
							ourUndo.Type = COffset.UndoType.TurnIWear;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
						}
						if (IsAxisXYZ[2])
						{
							ourUndo.LocalAxisNumber = 2;
							ourUndo.OldOffsetValue = z1;
							ourUndo.NewOffsetValue = z3;
							ourUndo.Type = COffset.UndoType.TurnIWear;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
						}
						ourUndo.LocalAxisNumber = 0;
					}

					// This repeats the outer condition, so inside a swap the solid data moves in
					// the other direction: the target's original solid values (set 2) go to the
					// source, followed by a read-back and undo entries.
					if (bMoreCell && FirstTable)
					{
						if (bReplace)
						{
							RetVal2 = AlnoTo.Direct.Channel.ToolSolidLathe.SetAllData(ch1, Index1, type2, dir2, sub2, thick2, dia2, angle2, cWidth2, cLength2, extraC2, extraD2, extraE2);
							if (RetVal2 != 0)
							{
								CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, 0, 0, 0, 0, "Offsetindex Set All3D I:" + Index1 + " ch:" + ch1 + " ret" + RetVal2);
							}

							RetVal2 = AlnoTo.Direct.Channel.ToolSolidLathe.GetAllData(ch1, Index1, ref type3, ref dir3, ref sub3, ref thick3, ref dia3, ref angle3, ref cWidth3, ref cLength3, ref extraC3, ref extraD3, ref extraE3);
							if (RetVal2 != 0)
							{
								CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + Index1 + " ch:" + ch1 + " ret" + RetVal2);
							}

							// The comment and offset number are set again here. The undo entries
							// for the source's solid data use strTime2 and iFrom, with set 1 as
							// the old values.
							ourUndo.ChannelIndex = ChannelIndex;
							ourUndo.Type = COffset.UndoType.TurnTType;
							ourUndo.Comment = strTime2;
							ourUndo.OffsetNumber = iFrom;
							ourUndo.OldOffsetValue = (int)type1;
							ourUndo.NewOffsetValue = (int)type3;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
							ourUndo.Type = COffset.UndoType.TurnTDir;
							ourUndo.OldOffsetValue = (int)dir1;
							ourUndo.NewOffsetValue = (int)dir3;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
							ourUndo.Type = COffset.UndoType.TurnTTypeSub;
							ourUndo.OldOffsetValue = sub1;
							ourUndo.NewOffsetValue = sub3;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
							ourUndo.Type = COffset.UndoType.TurnTThick;
							ourUndo.OldOffsetValue = thick1;
							ourUndo.NewOffsetValue = thick3;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
							ourUndo.Type = COffset.UndoType.TurnTDia;
							ourUndo.OldOffsetValue = dia1;
							ourUndo.NewOffsetValue = dia3;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
							ourUndo.Type = COffset.UndoType.TurnTAngle;
							ourUndo.OldOffsetValue = angle1;
							ourUndo.NewOffsetValue = angle3;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
							ourUndo.Type = COffset.UndoType.TurnTCWidth;
							ourUndo.OldOffsetValue = cWidth1;
							ourUndo.NewOffsetValue = cWidth3;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
							ourUndo.Type = COffset.UndoType.TurnTCLength;
							ourUndo.OldOffsetValue = cLength1;
							ourUndo.NewOffsetValue = cLength3;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
							ourUndo.Type = COffset.UndoType.TurnTExtraC;
							ourUndo.OldOffsetValue = extraC1;
							ourUndo.NewOffsetValue = extraC3;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
							ourUndo.Type = COffset.UndoType.TurnTExtraD;
							ourUndo.OldOffsetValue = extraD1;
							ourUndo.NewOffsetValue = extraD3;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
							ourUndo.Type = COffset.UndoType.TurnTExtraE;
							ourUndo.OldOffsetValue = extraE1;
							ourUndo.NewOffsetValue = extraE3;
							if (ourUndo.OldOffsetValue != ourUndo.NewOffsetValue)
								COffset.WoffToUndoList(ourUndo);
							// The source receives the target's original holder data, which was
							// read before the target was overwritten. No undo entries are recorded
							// for it.
							RetVal2 = AlnoTo.Direct.Channel.ToolHolderLathe.SetAllData(ch1, Index1, holder2, holdB1, holdB2, holdB3, holdB4, holdB5, holdB6, holdB7, holdB8, holdB9, holdB10);
						}
					}
				}
				// The first table reports with MsgWk.Replace and text index 4; the second table
				// uses Replace2nd with index 5. The channel is passed one-based.
				int uiText = 4;
				// The arrow in the final message shows the mode. For example, iFrom 0 and iTo 3
				// produce "N1 <-> N4" for a swap and "N1 -> N4" for a copy; any "!" is removed
				// from the localized label first.
				if (bReplace)
				{
					if (FirstTable)
					{
						CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, (int)CMessages.MsgWk.Replace, uiText, 1 + ChannelIndex, 0, 0, COffset_Language.WindowCommonCopygrp.Replace("!", "") + " N" + (iFrom + 1) + " <-> N" + (iTo + 1));
					}
					else
					{
						CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, (int)CMessages.MsgWk.Replace2nd, uiText + 1, 1 + ChannelIndex, 0, 0, COffset_Language.WindowCommonCopygrp.Replace("!", "") + " N" + (iFrom + 1) + " <-> N" + (iTo + 1));
					}
				}
				else
				{
					if (FirstTable)
					{
						CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, (int)CMessages.MsgWk.Replace, uiText, 1 + ChannelIndex, 0, 0, COffset_Language.WindowCommonCopygrp.Replace("!", "") + " N" + (iFrom + 1) + " -> N" + (iTo + 1));
					}
					else
					{
						CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, (int)CMessages.MsgWk.Replace2nd, uiText + 1, 1 + ChannelIndex, 0, 0, COffset_Language.WindowCommonCopygrp.Replace("!", "") + " N" + (iFrom + 1) + " -> N" + (iTo + 1));
					}
				}
			}
			catch (Exception e)
			{
				// The error text combines the exception description from GetMemoryException with
				// its stack trace. It is posted as a status message with the offset-reading-error
				// code before being shown to the user.
				string sErrMsg = TelmeDor.Config.GetMemoryException(e);
				sErrMsg = sErrMsg + " - " + e.StackTrace;
				CMessages.SetMsgFromCSharp((int)CMessages.MessageTypeDef.UserMessageStatus, (int)CMessages.msgClass.System, 902, (int)CMessages.MsgWk.OfsReadingError, 0, 0, 0, sErrMsg);
				// The error dialog has no owner window. A failure while showing it is swallowed,
				// so the catch block itself cannot throw.
				try
				{
					VELRETORMessageBox.Show(null, sErrMsg);
				}
				catch { }
			}
		}
	}
}
