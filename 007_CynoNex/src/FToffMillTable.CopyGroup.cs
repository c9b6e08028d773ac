/*
 * Copies one milling tool-offset group into another in the mill offset table, or swaps the two
 * when replace mode is chosen. The menu command gets the source, target and mode from a CopyForm
 * dialog and asks for confirmation. It checks both one-based numbers against the channel's offset
 * count and passes zero-based indices to CopyGroup. CopyGroup goes through the access-protection
 * prompts and a permission check, then reads every value of both groups before its first write. It
 * writes the source values into the target and, in replace mode, the target's former values into
 * the source, logging most changed fields to the undo list through one shared WoffUndoVal. On
 * channels with combined mill-lathe correction it also copies the turning compensation, the lathe
 * solid-tool data and the holder data.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using TelmeDor;
using CalvoLio;
using MiriRel;
using AlnoTo;
using AlnoTo.Parameters;
using AlnoTo.Direct.Channel;
using CynoNex;
using GalveNia;

namespace CynoNex
{
    public partial class FToffMillTable: OffsetTableBase
    {
		/// <summary>Copy group: the groups from CopyForm, asked again, go to CopyGroup (as the turning table's command does).</summary>
		protected override void miofftblcpygrp_Command()
		{
			CopyForm copfm = new CopyForm();
			// Preselects the current grid row as the source. The grid row is zero-based while the
			// dialog and all messages use one-based N numbers, so row 0 shows as N1.
			copfm.CopyIndexFrom = dataListViewTable.CurrentRowIndex + 1;
			copfm.ParentPanel = this;
			// Centres the dialog over this panel in screen coordinates: the top-level window
			// position, plus the panel's offset inside it, plus half the size difference. Example:
			// window left 100, panel left 20, panel width 600 and dialog width 300 give 100 + 20 +
			// 150 = 270.
			copfm.Location = new System.Drawing.Point(this.TopLevelControl.Left + this.Left + (this.Width - copfm.Width) / 2, this.TopLevelControl.Top + this.Top + (this.Height - copfm.Height) / 2);
			// Nothing happens unless the dialog returns OK, so cancelling leaves both groups
			// untouched.
			if (copfm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// The user may have changed the preselected source in the dialog, so all three
				// values are read back from it here.
				int copyIndexFrom = copfm.CopyIndexFrom;
				int copyIndexTo = copfm.CopyIndexTo;
				bool bCopyIndexReplace = copfm.CopyReplaceData;
				// Confirmation text: replace mode shows the pair as N<from> <-> N<to>. A plain
				// copy shows N<from> -> N<to> and adds an overwrite warning that names the target
				// group.
				VELRETORDialogResult doit;
				if (bCopyIndexReplace)
					doit = VELRETORMessageBox.Show(this, COffset_Language.ReallyChange + "\n" + "N" + copyIndexFrom + " <-> N" + copyIndexTo, COffset_Language.Replace, VELRETORMessageBoxButtons.YesNo);
				else
					doit = VELRETORMessageBox.Show(this, COffset_Language.ReallyCopy + "\n" + "N" + copyIndexFrom + " -> N" + copyIndexTo + "\n" + string.Format(COffset_Language.ReallyRewrite, "N" + copyIndexTo), TelmeDor.CommonText.TextOverwrite, VELRETORMessageBoxButtons.YesNo);
				// Only a Yes answer goes on; No returns with both groups unchanged.
				if (doit == VELRETORDialogResult.Yes)
				{
					// Number of tool offsets configured for this channel; valid group numbers run
					// from 1 up to this count.
					int GlobOffsOfCH = COffsetInterface.ToolOffsetOfChannels[this.ChannelIndex];
					// Rejects equal numbers and anything outside 1..count, then converts both
					// numbers to zero-based indices. Example: with 20 offsets, N3 to N5 calls
					// CopyGroup(2, 4, mode). N0, N21, or N5 to N5 instead shows the input-error
					// box with the allowed range [1 - 20].
					if (copyIndexFrom != copyIndexTo && copyIndexFrom > 0 && copyIndexTo > 0 && copyIndexFrom <= GlobOffsOfCH && copyIndexTo <= GlobOffsOfCH)
						CopyGroup((copyIndexFrom - 1), (copyIndexTo - 1), bCopyIndexReplace);
					else
						VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!" + "\r\n"
							+ COffset_Language.miwoffmix2_2.Replace("!", "") + " [1 - " + GlobOffsOfCH + "]", TelmeDor.CommonText.TextError);
				}
			}
			// ShowDialog does not dispose a form when it closes, so the dialog is released here
			// once its values have been used.
			copfm.Dispose();
		}

		/// <summary>
		/// Copies group iFrom into group iTo, both zero-based within the channel; with bReplace it
		/// also writes iTo's former values into iFrom, so the two groups exchange contents. Every
		/// value of both groups is read before the first write, which lets the swap use the
		/// target's original values after the target has already been overwritten. A nonzero return
		/// from a single get or set call is reported as message 902 and does not stop the copy. An
		/// exception ends the method, and writes made before it stay in place.
		/// </summary>
		private void CopyGroup(int iFrom, int iTo, bool bReplace)
		{
			try
			{
				// When write protection for tool geometry is active, the user is asked whether to
				// continue. The second button is the default, so confirming the default answer
				// returns without changing anything.
				if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect] && VELRETORMessageBox.Show(this,
					AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG + "\r\n" + TelmeDor.CommonText.TextContinue,
					TelmeDor.CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question,
					VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No) return;
		
				// Same prompt for tool wear protection. Both prompts can appear one after the
				// other, and No at either one returns.
				if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolWearProtect] && VELRETORMessageBox.Show(this,
					AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW + "\r\n" + TelmeDor.CommonText.TextContinue,
					TelmeDor.CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question,
					VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No) return;
		
				// Returns when the permission check with level 2 fails; this check runs only after
				// both protection prompts have been passed.
				if (!CUser.GetPermissions(this, 2)) return;
		
				// Global tool-offset numbers of the two groups, computed from the channel and the
				// local index for the milling form type.
				int offsetindexto = COffset.CalGlobalToolOffsetNumber(ChannelIndex, iTo, Params.FormTypeEnum.Mill);
				int offsetindexfrom = COffset.CalGlobalToolOffsetNumber(ChannelIndex, iFrom, Params.FormTypeEnum.Mill);
				// Channel passed to every store call. The default is -1 together with the global
				// offset numbers; both are replaced below when NewSaveToFram is set.
				int iCH = -1;
				int offsetindexfromFram = offsetindexfrom;
				int offsetindextoFram = offsetindexto;
		
				int retf1 = 0;
				int retf2 = 0;
				int MillNumOfCuttingEdges_from = 0;
				int MillNumOfCuttingEdges_to = 0;
				int MillSolidNumCut = 0;
				
				// Initial values only; the GetAllData calls below overwrite these types through
				// ref.
				ToolSolid.eToolSolidType typefrom = ToolSolid.eToolSolidType.EndMill;
				ToolSolid.eToolSolidType typeto = ToolSolid.eToolSolidType.EndMill;
				ToolSolid.eToolSolidType typesub = ToolSolid.eToolSolidType.EndMill;
				// With NewSaveToFram the store is addressed by the real channel index and the
				// zero-based local index, instead of channel -1 and the global number. Every later
				// read and write uses iCH with the two ...Fram indices, so this choice covers the
				// whole method.
				if (Config.NewSaveToFram)
				{
					iCH = ChannelIndex;
					offsetindexfromFram = iFrom;
					offsetindextoFram = iTo;
				}
				
				//MillCorr
				double MillLGeom_from = 0, MillLWear_from = 0, MillRGeom_from = 0, MillRWear_from = 0;
				// The _from variables hold the source group and the _to variables the target
				// group, both as they were before any write. They are not changed by the writes,
				// apart from the overwrites noted further down.
				double MillLGeom_to = 0, MillLWear_to = 0, MillRGeom_to = 0, MillRWear_to = 0;
				//MillTOPO
				double MillTypNose_from = 0, MillCutLength_from = 0, MillAngle_from = 0, MillTypNoseWear_from = 0, MillShank_from = 0;
				double MillTypNose_to = 0, MillCutLength_to = 0, MillAngle_to = 0, MillTypNoseWear_to = 0, MillShank_to = 0;
				// Q values of both groups. ToolCompMill.GetAll fills them, and on mill-lathe
				// channels the turning read overwrites them again.
				byte ToolSolidQValue_from = 0, ToolSolidQValue_to = 0;
		
				// Reads the source's length and radius geometry and wear, plus its Q. A nonzero
				// return is reported as message 902 with index, channel and return code, but the
				// copy goes on with the values the variables hold after the call.
				retf1 = ToolCompMill.GetAll(iCH, offsetindexfromFram, ref MillLGeom_from, ref MillLWear_from, ref MillRGeom_from, ref MillRWear_from, ref ToolSolidQValue_from);
				if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex All I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf1);
				// The target's current values are read as well. They become the old values in the
				// undo entries and, in replace mode, the new values of the source.
				retf2 = ToolCompMill.GetAll(iCH, offsetindextoFram, ref MillLGeom_to, ref MillLWear_to, ref MillRGeom_to, ref MillRWear_to, ref ToolSolidQValue_to);
				if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex All I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
				// Solid-tool data of both groups, in out-parameter order: type, nose radius, cut
				// length, number of cutting edges, angle, nose radius wear and shank diameter.
				retf1 = ToolSolid.GetAllData(iCH, offsetindexfromFram, ref typefrom, ref MillTypNose_from, ref MillCutLength_from, ref MillNumOfCuttingEdges_from, ref MillAngle_from, ref MillTypNoseWear_from, ref MillShank_from);
				if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf1);
				retf2 = ToolSolid.GetAllData(iCH, offsetindextoFram, ref typeto, ref MillTypNose_to, ref MillCutLength_to, ref MillNumOfCuttingEdges_to, ref MillAngle_to, ref MillTypNoseWear_to, ref MillShank_to);
				if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
		
				// Hole Comments
				string CommentToCopy = COffsetInterface.ToolOffsetMill.Comment[iCH, offsetindextoFram];
				// CommentToCopy holds the target's current comment and CommentReplace holds the
				// source's comment. The copy writes CommentReplace into the target, and the swap
				// writes CommentToCopy into the source.
				string CommentReplace = COffsetInterface.ToolOffsetMill.Comment[iCH, offsetindexfromFram];
				// Both report strings start with the current time as hh:mm:ss, followed by the
				// import text and the group the values came from. CommentReplaceReport names the
				// one-based source and tags the target's entries; CommentToCopyReport names the
				// one-based target and tags the source's entries in a swap. Example: iFrom 2 and
				// iTo 4 give endings " <- N3" and " <- N5".
				string CommentReplaceReport = System.DateTime.Now.ToString("HH:mm:ss");
				string CommentToCopyReport = CommentReplaceReport + " " + COffset_Language.WindowCommonImp + " <- N" + ((iTo + 1).ToString());
				CommentReplaceReport = CommentReplaceReport + " " + COffset_Language.WindowCommonImp + " <- N" + ((iFrom + 1).ToString());
				// One undo record is reused for every entry. Channel, group, comment and type are
				// set here, and only the fields that differ are changed before each WoffToUndoList
				// call, so any field left alone carries over into the next entry.
				COffset.WoffUndoVal undoValToCopy = new COffset.WoffUndoVal();
				undoValToCopy.ChannelIndex = ChannelIndex;
				undoValToCopy.Type = COffset.UndoType.MillLGeom;
				undoValToCopy.Comment = CommentReplaceReport;
				undoValToCopy.OffsetNumber = iTo;
				undoValToCopy.OldOffsetValue = MillLGeom_to;
		
				// start Copy
		
				// MILL KORREKTUREN
				// L GEOM KORREKTUREN
				COffsetInterface.ToolOffsetMill.LGeom[iCH, offsetindextoFram] = MillLGeom_from;
				// The value is read back from the store, so the undo entry holds what the store
				// reports after the write. An entry is added only when that value differs from the
				// target's old value, so copying identical values leaves no undo entry.
				undoValToCopy.NewOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[iCH, offsetindextoFram];
				if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
					COffset.WoffToUndoList(undoValToCopy);
				// L WEAR KORREKTUREN
				undoValToCopy.Type = COffset.UndoType.MillLWear;
				// Length wear, radius geometry and radius wear follow the same write, read-back
				// and compare steps; only Type and the two values change between entries.
				undoValToCopy.OldOffsetValue = MillLWear_to;
				COffsetInterface.ToolOffsetMill.LWear[iCH, offsetindextoFram] = MillLWear_from;
				undoValToCopy.NewOffsetValue = COffsetInterface.ToolOffsetMill.LWear[iCH, offsetindextoFram];
				if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
					COffset.WoffToUndoList(undoValToCopy);
				// R GEOM KORREKTUREN
				undoValToCopy.Type = COffset.UndoType.MillRGeom;
				undoValToCopy.OldOffsetValue = MillRGeom_to;
				COffsetInterface.ToolOffsetMill.RGeom[iCH, offsetindextoFram] = MillRGeom_from;
				undoValToCopy.NewOffsetValue = COffsetInterface.ToolOffsetMill.RGeom[iCH, offsetindextoFram];
				if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
					COffset.WoffToUndoList(undoValToCopy);
				// R WEAR KORREKTUREN
				undoValToCopy.Type = COffset.UndoType.MillRWear;
				undoValToCopy.OldOffsetValue = MillRWear_to;
				COffsetInterface.ToolOffsetMill.RWear[iCH, offsetindextoFram] = MillRWear_from;
				undoValToCopy.NewOffsetValue = COffsetInterface.ToolOffsetMill.RWear[iCH, offsetindextoFram];
				if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
					COffset.WoffToUndoList(undoValToCopy);
				//Only Toposchneiden/Sl
				undoValToCopy.Type = COffset.UndoType.MillCornerRgeo;
				// Nose radius goes through a ToolSolid setter and getter instead of an indexer.
				// The getter writes straight into NewOffsetValue through ref, and errors from
				// either call are reported without stopping the copy.
				undoValToCopy.OldOffsetValue = MillTypNose_to;
				retf1 = ToolSolid.SetToolSolidMill_NoseRad(iCH, offsetindextoFram, MillTypNose_from);
				if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 22 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf1);
				retf2 = ToolSolid.GetToolSolidMill_NoseRad(iCH, offsetindextoFram, ref undoValToCopy.NewOffsetValue);
				if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 21 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
				if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
					COffset.WoffToUndoList(undoValToCopy);
		
				undoValToCopy.Type = COffset.UndoType.MillCornerRwear;
				// Nose radius wear, handled with the same set, read-back and compare sequence.
				undoValToCopy.OldOffsetValue = MillTypNoseWear_to;
				retf1 = ToolSolid.SetNoseRadWear(iCH, offsetindextoFram, MillTypNoseWear_from);
				if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 24 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf1);
				retf2 = ToolSolid.GetNoseRadWear(iCH, offsetindextoFram, ref undoValToCopy.NewOffsetValue);
				if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 23 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
				if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
					COffset.WoffToUndoList(undoValToCopy);
		
				// Mill Taster
				if (!COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
				{
					// This block runs only on channels without combined mill-lathe correction, and
					// copies type, Q, angle, cut length, cutting edges and shank diameter. On
					// mill-lathe channels the type, shank, angle, cut length and edges are instead
					// set from the lathe solid data in the bMoreCell block further down.
					undoValToCopy.Type = COffset.UndoType.MillType;
					// The tool type enum is stored in the undo record as its integer value. The
					// read-back goes into typesub, so typeto keeps the target's original type for
					// the swap.
					undoValToCopy.OldOffsetValue = (int)typeto;
					retf1 = ToolSolid.SetToolSolidMill_Type(iCH, offsetindextoFram, typefrom);
					if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 20 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf1);
					retf2 = ToolSolid.GetToolSolidMill_Type(iCH, offsetindextoFram, ref typesub);
					if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 19 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
					undoValToCopy.NewOffsetValue = (int)typesub;
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
		
					// Qvalue abfangen
					undoValToCopy.Type = COffset.UndoType.MillQ;
					// Q is written through the mill table indexer rather than a ToolSolid setter,
					// with the usual read-back and compare.
					undoValToCopy.OldOffsetValue = ToolSolidQValue_to;
					COffsetInterface.ToolOffsetMill.QValue[iCH, offsetindextoFram] = ToolSolidQValue_from;
					undoValToCopy.NewOffsetValue = COffsetInterface.ToolOffsetMill.QValue[iCH, offsetindextoFram];
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
		
					undoValToCopy.Type = COffset.UndoType.MillAngle;
					undoValToCopy.OldOffsetValue = MillAngle_to;
					// Angle, cut length, cutting edges and shank diameter each use their own
					// ToolSolid setter and getter pair, in the same pattern.
					retf1 = ToolSolid.SetDrillAngle(iCH, offsetindextoFram, MillAngle_from);
					if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 26 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf1);
					retf2 = ToolSolid.GetDrillAngle(iCH, offsetindextoFram, ref undoValToCopy.NewOffsetValue);
					if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 25 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
		
					undoValToCopy.Type = COffset.UndoType.MillCutLength;
					// Cut length: the old target value is logged against the value read back after
					// the write.
					undoValToCopy.OldOffsetValue = MillCutLength_to;
					retf1 = ToolSolid.SetCutLength(iCH, offsetindextoFram, MillCutLength_from);
					if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 28 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf1);
					retf2 = ToolSolid.GetCutLength(iCH, offsetindextoFram, ref undoValToCopy.NewOffsetValue);
					if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 27 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
		
					undoValToCopy.Type = COffset.UndoType.MillCutEdge;
					undoValToCopy.OldOffsetValue = MillNumOfCuttingEdges_to;
					retf1 = ToolSolid.SetNumbOfCuttingEdges(iCH, offsetindextoFram, MillNumOfCuttingEdges_from);
					if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 30 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf1);
					// The cutting-edge getter fills an int, so the count is read into
					// MillSolidNumCut and then copied into the undo record.
					retf2 = ToolSolid.GetNumbOfCuttingEdges(iCH, offsetindextoFram, ref MillSolidNumCut);
					if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 29 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
					undoValToCopy.NewOffsetValue = MillSolidNumCut;
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
		
					undoValToCopy.Type = COffset.UndoType.MillShankDia;
					// Shank diameter, the last field copied for channels without mill-lathe
					// correction.
					undoValToCopy.OldOffsetValue = MillShank_to;
					retf1 = ToolSolid.SetShankDiam(iCH, offsetindextoFram, MillShank_from);
					if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 32 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf1);
					retf2 = ToolSolid.GetShankDiam(iCH, offsetindextoFram, ref undoValToCopy.NewOffsetValue);
					if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 31 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
		
				}
		
		
				//Comment
				COffsetInterface.ToolOffsetMill.Comment[iCH, offsetindextoFram] = CommentReplace;
				// The comment is read back after the write, so CommentReplace now holds the stored
				// text. That stored text is also used for the turning comment and as the old
				// comment in the swap.
				CommentReplace = COffsetInterface.ToolOffsetMill.Comment[iCH, offsetindextoFram];
				undoValToCopy.Type = COffset.UndoType.MillComment;
				undoValToCopy.OldCommentValue = CommentToCopy;
				undoValToCopy.NewCommentValue = CommentReplace;
				// Comment changes are logged through Old/NewCommentValue; the numeric value fields
				// still hold whatever the previous entry left in them.
				if (undoValToCopy.OldCommentValue != undoValToCopy.NewCommentValue)
					COffset.WoffToUndoList(undoValToCopy);
		
				// The comment fields are cleared so that the numeric entries which follow carry no
				// comment change.
				undoValToCopy.OldCommentValue = "";
				undoValToCopy.NewCommentValue = "";
		
				//Turn
				byte IQ_new = 0;
				// _from and _to hold each group's turning compensation before any write, and _new
				// holds the target's values read back after the write. The lathe solid-tool and
				// holder variables below follow the same naming.
				double IGeomX_new = 0, IGeomY_new = 0, IGeomZ_new = 0, IRGeom_new = 0, IWearX_new = 0, IWearY_new = 0, IWearZ_new = 0, IRWear_new = 0;
				double IGeomX_from = 0, IGeomY_from = 0, IGeomZ_from = 0, IRGeom_from = 0, IWearX_from = 0, IWearY_from = 0, IWearZ_from = 0, IRWear_from = 0;
				double IGeomX_to = 0, IGeomY_to = 0, IGeomZ_to = 0, IRGeom_to = 0, IWearX_to = 0, IWearY_to = 0, IWearZ_to = 0, IRWear_to = 0;
				//TopoExtra
				int MillTopoNose_typefrom = 0, MillTopoNose_typeto = 0, MillTopoNose_typeSub = 0;
				double MillWERKVL_from = 0, MillTPVL_from = 0, MillTopoLength1_from = 0, MillTopoLength2_from = 0, MillTopoLength3_from = 0, MillDZVL_from = 0, MillPLACEVL_from = 0, MillDXVL_from = 0;
				double MillWERKVL_to = 0, MillTPVL_to = 0, MillTopoLength1_to = 0, MillTopoLength2_to = 0, MillTopoLength3_to = 0, MillDZVL_to = 0, MillPLACEVL_to = 0, MillDXVL_to = 0;
				double MillWERKVL_new = 0, MillTPVL_new = 0, MillTopoLength1_new = 0, MillTopoLength2_new = 0, MillTopoLength3_new = 0, MillDZVL_new = 0, MillPLACEVL_new = 0, MillDXVL_new = 0;
				ToolSolidLathe.eSolidToolDir SolidToolDir_from = ToolSolidLathe.eSolidToolDir.Axial;
				ToolSolidLathe.eSolidToolDir SolidToolDir_to = ToolSolidLathe.eSolidToolDir.Axial;
				ToolSolidLathe.eSolidToolDir SolidToolDir_toSub = ToolSolidLathe.eSolidToolDir.Axial;
				ToolHolderLathe.eToolHolder ToolHolderType_from = ToolHolderLathe.eToolHolder.None;
				ToolHolderLathe.eToolHolder ToolHolderType_to = ToolHolderLathe.eToolHolder.None;
				double MillTPSP_from = 0, MillTPSPVL_from = 0, MillTPSPVLW_from = 0, MillKIND_from = 0, MillPLACE_from = 0, MillTPVLW_from = 0, MillKINDVLW_from = 0, MillPLACEVLW_from = 0, MillTPVLWacalc_from = 0, MillKINDVLWacalc_from = 0;
				double MillTPSP_to = 0, MillTPSPVL_to = 0, MillTPSPVLW_to = 0, MillKIND_to = 0, MillPLACE_to = 0, MillTPVLW_to = 0, MillKINDVLW_to = 0, MillPLACEVLW_to = 0, MillTPVLWacalc_to = 0, MillKINDVLWacalc_to = 0;
		
				// Combined mill-lathe correction: the group also exists as a turning compensation
				// record, which is kept in step with the mill values just written.
				if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
				{
					//MillCorr
					retf1 = ToolCompTurn.GetAllDataFirst(iCH, offsetindexfromFram, ref IGeomX_from, ref IWearX_from, ref IGeomY_from, ref IWearY_from, ref IGeomZ_from, ref IWearZ_from, ref IRGeom_from, ref IRWear_from, ref ToolSolidQValue_from);
					// This read overwrites ToolSolidQValue_from with the source's turning Q, and
					// the next one overwrites ToolSolidQValue_to. As a result, every later Q write
					// in this branch uses turning Q values.
					if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex All I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf1);
					retf2 = ToolCompTurn.GetAllDataFirst(iCH, offsetindextoFram, ref IGeomX_to, ref IWearX_to, ref IGeomY_to, ref IWearY_to, ref IGeomZ_to, ref IWearZ_to, ref IRGeom_to, ref IRWear_to, ref ToolSolidQValue_to);
					if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex All I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
		
					//Werkzeug tauschen
					IGeomZ_from = MillLGeom_from;
					// Z geometry and wear, and radius geometry and wear, of both records are
					// replaced with the mill length and radius values read before the copy. The
					// turning record written to the target therefore takes X and Y from the
					// source's turning data, and Z and R from the source's mill data.
					IGeomZ_to = MillLGeom_to;
					IRGeom_from = MillRGeom_from;
					IRGeom_to = MillRGeom_to;
					IWearZ_from = MillLWear_from;
					IWearZ_to = MillLWear_to;
					IRWear_from = MillRWear_from;
					IRWear_to = MillRWear_to;
		
					// Writes the combined source values to the target's turning record, then reads
					// it back into the _new variables for the undo comparison.
					retf1 = ToolCompTurn.SetAllDataFirst(iCH, offsetindextoFram, IGeomX_from, IWearX_from, IGeomY_from, IWearY_from, IGeomZ_from, IWearZ_from, IRGeom_from, IRWear_from, ToolSolidQValue_from);
					if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex Set All3D I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf1);
					retf2 = ToolCompTurn.GetAllDataFirst(iCH, offsetindextoFram, ref IGeomX_new, ref IWearX_new, ref IGeomY_new, ref IWearY_new, ref IGeomZ_new, ref IWearZ_new, ref IRGeom_new, ref IRWear_new, ref IQ_new);
					if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
		
					// gleiches Verhalten wie im Frame
					if (Params.Channel[base.ChannelIndex].AxBaseX > -1)
					{
						// Undo entries are made only for axes the channel has configured (AxBase >
						// -1), with LocalAxisNumber 0 for X and 1 for Y. The group number is set
						// again here because the record is shared.
						undoValToCopy.OffsetNumber = iTo;
						undoValToCopy.LocalAxisNumber = 0;
						undoValToCopy.OldOffsetValue = IGeomX_to;
						undoValToCopy.NewOffsetValue = IGeomX_new;
						undoValToCopy.Type = COffset.UndoType.TurnIGeom;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						// X wear entry, compared the same way as X geometry.
						undoValToCopy.LocalAxisNumber = 0;
						undoValToCopy.OldOffsetValue = IWearX_to;
						undoValToCopy.NewOffsetValue = IWearX_new;
						undoValToCopy.Type = COffset.UndoType.TurnIWear;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
					}
		
					if (Params.Channel[base.ChannelIndex].AxBaseY > -1)
					{
						// Y axis entries, made only when the channel has a Y axis configured.
						undoValToCopy.LocalAxisNumber = 1;
						undoValToCopy.OldOffsetValue = IGeomY_to;
						undoValToCopy.NewOffsetValue = IGeomY_new;
						undoValToCopy.Type = COffset.UndoType.TurnIGeom;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						undoValToCopy.LocalAxisNumber = 1;
						undoValToCopy.OldOffsetValue = IWearY_to;
						undoValToCopy.NewOffsetValue = IWearY_new;
						undoValToCopy.Type = COffset.UndoType.TurnIWear;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
					}
		
					if (Params.Channel[base.ChannelIndex].AxBaseZ > -1)
					{
						undoValToCopy.LocalAxisNumber = 2;
						undoValToCopy.OldOffsetValue = IGeomZ_to;
						undoValToCopy.NewOffsetValue = IGeomZ_new;
						undoValToCopy.Type = COffset.UndoType.TurnIGeom;
						undoValToCopy.LocalAxisNumber = 2;
						undoValToCopy.OldOffsetValue = IWearZ_to;
						undoValToCopy.NewOffsetValue = IWearZ_new;
						undoValToCopy.Type = COffset.UndoType.TurnIWear;
					}
		
					undoValToCopy.LocalAxisNumber = 0;
					undoValToCopy.OldOffsetValue = IRGeom_to;
					undoValToCopy.NewOffsetValue = IRGeom_new;
					undoValToCopy.Type = COffset.UndoType.TurnIRGeom;
					undoValToCopy.OldOffsetValue = IRWear_to;
					undoValToCopy.NewOffsetValue = IRWear_new;
					undoValToCopy.Type = COffset.UndoType.TurnIRWear;
					undoValToCopy.LocalAxisNumber = 0;
					// Q is logged against the target's original turning Q.
					undoValToCopy.OldOffsetValue = ToolSolidQValue_to;
					undoValToCopy.NewOffsetValue = IQ_new;
					undoValToCopy.Type = COffset.UndoType.TurnIQ;
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
					// The mill table's Q is set to the value read back from the turning record, so
					// both tables show the same Q for the group.
					COffsetInterface.ToolOffsetMill.QValue[iCH, offsetindextoFram] = IQ_new;
		
		
					//Kommentar Turn SL
		
					undoValToCopy.LocalAxisNumber = 0;
					undoValToCopy.OldOffsetValue = 0;
					undoValToCopy.NewOffsetValue = 0;
					undoValToCopy.OldCommentValue = CommentToCopy;
					undoValToCopy.Type = COffset.UndoType.TurnIComment;
		
					// The turning record's comment, addressed with an extra true index, receives
					// the same text as the mill comment.
					COffsetInterface.ToolOffsetTurn.Comment[iCH, offsetindextoFram, true] = CommentReplace;
					undoValToCopy.NewCommentValue = COffsetInterface.ToolOffsetTurn.Comment[iCH, offsetindextoFram, true];
					undoValToCopy.OldCommentValue = "";
					undoValToCopy.NewCommentValue = "";
		
					//Mill TOPO PARAMETER 2
		
					if (bMoreCell)
					{
						// Lathe solid-tool data of both groups. These reads overwrite typefrom and
						// typeto, so from here on, including the swap, the types come from the
						// lathe solid data.
						retf2 = ToolSolidLathe.GetAllData(iCH, offsetindexfromFram, ref typefrom, ref SolidToolDir_from, ref MillTopoNose_typefrom, ref MillWERKVL_from, ref MillTPVL_from, ref MillTopoLength1_from, ref MillTopoLength2_from, ref MillTopoLength3_from, ref MillDZVL_from, ref MillPLACEVL_from, ref MillDXVL_from);
						if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf2);
						retf2 = ToolSolidLathe.GetAllData(iCH, offsetindextoFram, ref typeto, ref SolidToolDir_to, ref MillTopoNose_typeto, ref MillWERKVL_to, ref MillTPVL_to, ref MillTopoLength1_to, ref MillTopoLength2_to, ref MillTopoLength3_to, ref MillDZVL_to, ref MillPLACEVL_to, ref MillDXVL_to);
						if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
		
						// Copies the source's lathe solid data to the target, then reads it back
						// into the _new and Sub variables for the undo comparison.
						retf2 = ToolSolidLathe.SetAllData(iCH, offsetindextoFram, typefrom, SolidToolDir_from, MillTopoNose_typefrom, MillWERKVL_from, MillTPVL_from, MillTopoLength1_from, MillTopoLength2_from, MillTopoLength3_from, MillDZVL_from, MillPLACEVL_from, MillDXVL_from);
						if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex Set All3D I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
		
		
						retf2 = ToolSolidLathe.GetAllData(iCH, offsetindextoFram, ref typesub, ref SolidToolDir_toSub, ref MillTopoNose_typeSub, ref MillWERKVL_new, ref MillTPVL_new, ref MillTopoLength1_new, ref MillTopoLength2_new, ref MillTopoLength3_new, ref MillDZVL_new, ref MillPLACEVL_new, ref MillDXVL_new);
						if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf2);
		
						// The shared record's channel, group and report comment are set again
						// before the lathe solid entries.
						undoValToCopy.ChannelIndex = ChannelIndex;
						undoValToCopy.Type = COffset.UndoType.TurnTType;
						undoValToCopy.Comment = CommentReplaceReport;
						undoValToCopy.OffsetNumber = iTo;
						undoValToCopy.OldOffsetValue = (int)typeto;
						undoValToCopy.NewOffsetValue = (int)typesub;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						// The target's mill solid type is set to the type read back from the lathe
						// data, so both views hold the same type.
						retf1 = ToolSolid.SetToolSolidMill_Type(iCH, offsetindextoFram, typesub);
						if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 20 I:" + offsetindextoFram + " ch:" + iCH + " ret" + retf1);
						// Direction and subtype are only logged here, because SetAllData has
						// already written them.
						undoValToCopy.Type = COffset.UndoType.TurnTDir;
						undoValToCopy.OldOffsetValue = (int)SolidToolDir_to;
						undoValToCopy.NewOffsetValue = (int)SolidToolDir_toSub;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						undoValToCopy.Type = COffset.UndoType.TurnTTypeSub;
						undoValToCopy.OldOffsetValue = MillTopoNose_typeto;
						undoValToCopy.NewOffsetValue = MillTopoNose_typeSub;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						undoValToCopy.Type = COffset.UndoType.TurnTThick;
						undoValToCopy.OldOffsetValue = MillWERKVL_to;
						undoValToCopy.NewOffsetValue = MillWERKVL_new;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						// The thickness value is also written as the solid-tool shank diameter. In
						// the same way, the first length feeds SetDrillAngle, the third length
						// feeds SetCutLength and the DZVL value feeds SetNumbOfCuttingEdges below.
						retf1 = ToolSolid.SetShankDiam(iCH, offsetindextoFram, undoValToCopy.NewOffsetValue);
						undoValToCopy.Type = COffset.UndoType.TurnTDia;
						undoValToCopy.OldOffsetValue = MillTPVL_to;
						undoValToCopy.NewOffsetValue = MillTPVL_new;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						undoValToCopy.Type = COffset.UndoType.TurnTAngle;
						undoValToCopy.OldOffsetValue = MillTopoLength1_to;
						undoValToCopy.NewOffsetValue = MillTopoLength1_new;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						// The first length read back is written as the drill angle of the mill
						// solid data.
						retf1 = ToolSolid.SetDrillAngle(iCH, offsetindextoFram, undoValToCopy.NewOffsetValue);
						undoValToCopy.Type = COffset.UndoType.TurnTCWidth;
						undoValToCopy.OldOffsetValue = MillTopoLength2_to;
						undoValToCopy.NewOffsetValue = MillTopoLength2_new;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						undoValToCopy.Type = COffset.UndoType.TurnTCLength;
						undoValToCopy.OldOffsetValue = MillTopoLength3_to;
						undoValToCopy.NewOffsetValue = MillTopoLength3_new;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						// The third length read back is written as the cut length.
						retf1 = ToolSolid.SetCutLength(iCH, offsetindextoFram, undoValToCopy.NewOffsetValue);
						undoValToCopy.Type = COffset.UndoType.TurnTExtraC;
						undoValToCopy.OldOffsetValue = MillDZVL_to;
						undoValToCopy.NewOffsetValue = MillDZVL_new;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						// The DZVL value is truncated to int for the edge count; for example 3.7
						// becomes 3 and -1.5 becomes -1.
						retf1 = ToolSolid.SetNumbOfCuttingEdges(iCH, offsetindextoFram, (int)undoValToCopy.NewOffsetValue);
						undoValToCopy.Type = COffset.UndoType.TurnTExtraD;
						undoValToCopy.OldOffsetValue = MillPLACEVL_to;
						undoValToCopy.NewOffsetValue = MillPLACEVL_new;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						undoValToCopy.Type = COffset.UndoType.TurnTExtraE;
						undoValToCopy.OldOffsetValue = MillDXVL_to;
						undoValToCopy.NewOffsetValue = MillDXVL_new;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
		
						// gezogenes Werkzeug
						retf2 = ToolHolderLathe.GetAllData(iCH, offsetindexfromFram, ref ToolHolderType_from, ref MillTPSP_from, ref MillTPSPVL_from, ref MillTPSPVLW_from, ref MillKIND_from, ref MillPLACE_from, ref MillTPVLW_from, ref MillKINDVLW_from, ref MillPLACEVLW_from, ref MillTPVLWacalc_from, ref MillKINDVLWacalc_from);
						retf2 = ToolHolderLathe.GetAllData(iCH, offsetindextoFram, ref ToolHolderType_to, ref MillTPSP_to, ref MillTPSPVL_to, ref MillTPSPVLW_to, ref MillKIND_to, ref MillPLACE_to, ref MillTPVLW_to, ref MillKINDVLW_to, ref MillPLACEVLW_to, ref MillTPVLWacalc_to, ref MillKINDVLWacalc_to);
						retf2 = ToolHolderLathe.SetAllData(iCH, offsetindextoFram, ToolHolderType_from, MillTPSP_from, MillTPSPVL_from, MillTPSPVLW_from, MillKIND_from, MillPLACE_from, MillTPVLW_from, MillKINDVLW_from, MillPLACEVLW_from, MillTPVLWacalc_from, MillKINDVLWacalc_from);
					}
				} //MILL TURN Correction EN
		
				// Replace mode: the source group receives the target's values captured at the
				// start, so the two groups exchange contents. Example: N3 length geometry 100 and
				// N5 length geometry 120 give N5 = 100 after the copy, and N3 = 120 after this
				// block.
				if (bReplace)
				{
					// Neue Geometrie
					undoValToCopy.ChannelIndex = ChannelIndex;
					// Entries from here on describe the source group: OffsetNumber is iFrom, and
					// the report comment names the target group as the origin.
					undoValToCopy.Type = COffset.UndoType.MillLGeom;
					undoValToCopy.Comment = CommentToCopyReport;
					undoValToCopy.OffsetNumber = iFrom;
					undoValToCopy.OldOffsetValue = MillLGeom_from;
					// Each source field follows the same write, read-back and compare pattern as
					// the target side, with the _from and _to roles reversed.
					COffsetInterface.ToolOffsetMill.LGeom[iCH, offsetindexfromFram] = MillLGeom_to;
					undoValToCopy.NewOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[iCH, offsetindexfromFram];
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
		
					undoValToCopy.Type = COffset.UndoType.MillLWear;
					undoValToCopy.OldOffsetValue = MillLWear_from;
					COffsetInterface.ToolOffsetMill.LWear[iCH, offsetindexfromFram] = MillLWear_to;
					undoValToCopy.NewOffsetValue = COffsetInterface.ToolOffsetMill.LWear[iCH, offsetindexfromFram];
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
		
					undoValToCopy.Type = COffset.UndoType.MillRGeom;
					undoValToCopy.OldOffsetValue = MillRGeom_from;
					COffsetInterface.ToolOffsetMill.RGeom[iCH, offsetindexfromFram] = MillRGeom_to;
					undoValToCopy.NewOffsetValue = COffsetInterface.ToolOffsetMill.RGeom[iCH, offsetindexfromFram];
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
		
					undoValToCopy.Type = COffset.UndoType.MillRWear;
					undoValToCopy.OldOffsetValue = MillRWear_from;
					COffsetInterface.ToolOffsetMill.RWear[iCH, offsetindexfromFram] = MillRWear_to;
					undoValToCopy.NewOffsetValue = COffsetInterface.ToolOffsetMill.RWear[iCH, offsetindexfromFram];
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
		
					//Only Toposchneiden/Sl
					undoValToCopy.Type = COffset.UndoType.MillCornerRgeo;
					undoValToCopy.OldOffsetValue = MillTypNose_from;
					// Nose radius and nose radius wear of the source take the target's former
					// ToolSolid values.
					retf1 = ToolSolid.SetToolSolidMill_NoseRad(iCH, offsetindexfromFram, MillTypNose_to);
					if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 22 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf1);
					retf2 = ToolSolid.GetToolSolidMill_NoseRad(iCH, offsetindexfromFram, ref undoValToCopy.NewOffsetValue);
					if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 21 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf2);
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
		
					undoValToCopy.Type = COffset.UndoType.MillCornerRwear;
					undoValToCopy.OldOffsetValue = MillTypNoseWear_from;
					retf1 = ToolSolid.SetNoseRadWear(iCH, offsetindexfromFram, MillTypNoseWear_to);
					if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 24 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf1);
					retf2 = ToolSolid.GetNoseRadWear(iCH, offsetindexfromFram, ref undoValToCopy.NewOffsetValue);
					if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 23 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf2);
					if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
						COffset.WoffToUndoList(undoValToCopy);
		
					// Mill Taster
					if (!COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
					{
						undoValToCopy.Type = COffset.UndoType.MillType;
						undoValToCopy.OldOffsetValue = (int)typefrom;
						// typeto still holds the target's original type because the earlier
						// read-back went into typesub.
						retf1 = ToolSolid.SetToolSolidMill_Type(iCH, offsetindexfromFram, typeto);
						if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 20 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf1);
						retf2 = ToolSolid.GetToolSolidMill_Type(iCH, offsetindexfromFram, ref typesub);
						if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 19 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf2);
						undoValToCopy.NewOffsetValue = (int)typesub;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
		
						// Qvalue abfangen
						undoValToCopy.Type = COffset.UndoType.MillQ;
						undoValToCopy.OldOffsetValue = ToolSolidQValue_from;
						// Q comes from the target's original record. On mill-lathe channels this
						// block is skipped, and Q is set from the turning data further down.
						COffsetInterface.ToolOffsetMill.QValue[iCH, offsetindexfromFram] = ToolSolidQValue_to;
						undoValToCopy.NewOffsetValue = COffsetInterface.ToolOffsetMill.QValue[iCH, offsetindexfromFram];
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
		
						undoValToCopy.Type = COffset.UndoType.MillAngle;
						undoValToCopy.OldOffsetValue = MillAngle_from;
						retf1 = ToolSolid.SetDrillAngle(iCH, offsetindexfromFram, MillAngle_to);
						if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 26 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf1);
						retf2 = ToolSolid.GetDrillAngle(iCH, offsetindexfromFram, ref undoValToCopy.NewOffsetValue);
						if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 25 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf2);
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
		
						undoValToCopy.Type = COffset.UndoType.MillCutLength;
						undoValToCopy.OldOffsetValue = MillCutLength_from;
						retf1 = ToolSolid.SetCutLength(iCH, offsetindexfromFram, MillCutLength_to);
						if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 28 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf1);
						retf2 = ToolSolid.GetCutLength(iCH, offsetindexfromFram, ref undoValToCopy.NewOffsetValue);
						if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 27 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf2);
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
		
						undoValToCopy.Type = COffset.UndoType.MillCutEdge;
						undoValToCopy.OldOffsetValue = MillNumOfCuttingEdges_from;
						// The edge count is again read back through the int variable before it is
						// logged.
						retf1 = ToolSolid.SetNumbOfCuttingEdges(iCH, offsetindexfromFram, MillNumOfCuttingEdges_to);
						if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 30 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf1);
						retf2 = ToolSolid.GetNumbOfCuttingEdges(iCH, offsetindexfromFram, ref MillSolidNumCut);
						if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 29 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf2);
						undoValToCopy.NewOffsetValue = MillSolidNumCut;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
		
						undoValToCopy.Type = COffset.UndoType.MillShankDia;
						undoValToCopy.OldOffsetValue = MillShank_from;
						retf1 = ToolSolid.SetShankDiam(iCH, offsetindexfromFram, MillShank_to);
						if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 32 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf1);
						retf2 = ToolSolid.GetShankDiam(iCH, offsetindexfromFram, ref undoValToCopy.NewOffsetValue);
						if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex 31 I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf2);
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
					}
		
					//Comment
					COffsetInterface.ToolOffsetMill.Comment[iCH, offsetindexfromFram] = CommentToCopy;
					// The source takes the target's former comment. The logged old comment is the
					// stored source comment read earlier, which is the text just copied to the
					// target.
					CommentToCopy = COffsetInterface.ToolOffsetMill.Comment[iCH, offsetindexfromFram];
					undoValToCopy.Type = COffset.UndoType.MillComment;
					undoValToCopy.OldCommentValue = CommentReplace;
					undoValToCopy.NewCommentValue = CommentToCopy;
					if (undoValToCopy.OldCommentValue != undoValToCopy.NewCommentValue)
						COffset.WoffToUndoList(undoValToCopy);
		
					//corr turn
					if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
					{
						// The source's turning record takes the target's former X and Y turning
						// values, its Z and R values taken from the mill data, and the target's
						// turning Q.
						retf1 = ToolCompTurn.SetAllDataFirst(iCH, offsetindexfromFram, IGeomX_to, IWearX_to, IGeomY_to, IWearY_to, IGeomZ_to, IWearZ_to, IRGeom_to, IRWear_to, ToolSolidQValue_to);
						if (retf1 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex Set All3D I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf1);
						retf2 = ToolCompTurn.GetAllDataFirst(iCH, offsetindexfromFram, ref IGeomX_new, ref IWearX_new, ref IGeomY_new, ref IWearY_new, ref IGeomZ_new, ref IWearZ_new, ref IRGeom_new, ref IRWear_new, ref IQ_new);
						if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf2);
						// The group number switches to the source for the turning undo entries.
						undoValToCopy.OffsetNumber = iFrom;
						if (Params.Channel[base.ChannelIndex].AxBaseX > -1)
						{
							// X entries for the source, compared against the source's turning
							// values from before the swap.
							undoValToCopy.LocalAxisNumber = 0;
							undoValToCopy.OldOffsetValue = IGeomX_from;
							undoValToCopy.NewOffsetValue = IGeomX_new;
							undoValToCopy.Type = COffset.UndoType.TurnIGeom;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
							undoValToCopy.LocalAxisNumber = 0;
							undoValToCopy.OldOffsetValue = IWearX_from;
							undoValToCopy.NewOffsetValue = IWearX_new;
							undoValToCopy.Type = COffset.UndoType.TurnIWear;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
						}
		
						if (Params.Channel[base.ChannelIndex].AxBaseY > -1)
						{
							// Y entries for the source, made only when the channel has a Y axis
							// configured.
							undoValToCopy.LocalAxisNumber = 1;
							undoValToCopy.OldOffsetValue = IGeomY_from;
							undoValToCopy.NewOffsetValue = IGeomY_new;
							undoValToCopy.Type = COffset.UndoType.TurnIGeom;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
							undoValToCopy.LocalAxisNumber = 1;
							undoValToCopy.OldOffsetValue = IWearY_from;
							undoValToCopy.NewOffsetValue = IWearY_new;
							undoValToCopy.Type = COffset.UndoType.TurnIWear;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
						}
		
						if (Params.Channel[base.ChannelIndex].AxBaseZ > -1)
						{
							undoValToCopy.LocalAxisNumber = 2;
							undoValToCopy.OldOffsetValue = IGeomZ_from;
							undoValToCopy.NewOffsetValue = IGeomZ_new;
							undoValToCopy.Type = COffset.UndoType.TurnIGeom;
							undoValToCopy.LocalAxisNumber = 2;
							undoValToCopy.OldOffsetValue = IWearZ_from;
							undoValToCopy.NewOffsetValue = IWearZ_new;
							undoValToCopy.Type = COffset.UndoType.TurnIWear;
						}
		
						//Kommentar Turn SL
		
						undoValToCopy.LocalAxisNumber = 0;
						undoValToCopy.OldOffsetValue = 0;
						undoValToCopy.NewOffsetValue = 0;
						undoValToCopy.OldCommentValue = CommentReplace;
						undoValToCopy.Type = COffset.UndoType.TurnIComment;
		
						// The source's turning comment receives the target's former comment.
						COffsetInterface.ToolOffsetTurn.Comment[iCH, offsetindexfromFram, true] = CommentToCopy;
						undoValToCopy.NewCommentValue = COffsetInterface.ToolOffsetTurn.Comment[iCH, offsetindexfromFram, true];
						undoValToCopy.OldCommentValue = "";
						undoValToCopy.NewCommentValue = "";
		
						undoValToCopy.LocalAxisNumber = 0;
						undoValToCopy.OldOffsetValue = IRGeom_from;
						undoValToCopy.NewOffsetValue = IRGeom_new;
						undoValToCopy.Type = COffset.UndoType.TurnIRGeom;
						undoValToCopy.OldOffsetValue = IRWear_from;
						undoValToCopy.NewOffsetValue = IRWear_new;
						undoValToCopy.Type = COffset.UndoType.TurnIRWear;
						undoValToCopy.LocalAxisNumber = 0;
						// Q entry for the source; afterwards the source's mill Q is aligned with
						// the turning Q just read back.
						undoValToCopy.OldOffsetValue = ToolSolidQValue_from;
						undoValToCopy.NewOffsetValue = IQ_new;
						undoValToCopy.Type = COffset.UndoType.TurnIQ;
						if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
							COffset.WoffToUndoList(undoValToCopy);
						COffsetInterface.ToolOffsetMill.QValue[iCH, offsetindexfromFram] = IQ_new;
		
						//MillTOPO
						if (bMoreCell)
						{
							// The source's lathe solid data takes the target's former values. The
							// same mirroring into mill type, shank, angle, cut length and edges
							// follows as on the target side.
							retf2 = ToolSolidLathe.SetAllData(iCH, offsetindexfromFram, typeto, SolidToolDir_to, MillTopoNose_typeto, MillWERKVL_to, MillTPVL_to, MillTopoLength1_to, MillTopoLength2_to, MillTopoLength3_to, MillDZVL_to, MillPLACEVL_to, MillDXVL_to);
							if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex Set All3D I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf2);
							retf2 = ToolSolidLathe.GetAllData(iCH, offsetindexfromFram, ref typesub, ref SolidToolDir_toSub, ref MillTopoNose_typeSub, ref MillWERKVL_new, ref MillTPVL_new, ref MillTopoLength1_new, ref MillTopoLength2_new, ref MillTopoLength3_new, ref MillDZVL_new, ref MillPLACEVL_new, ref MillDXVL_new);
							if (retf2 != 0) CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Offsetindex All3D I:" + offsetindexfromFram + " ch:" + iCH + " ret" + retf2);


							undoValToCopy.ChannelIndex = ChannelIndex;
							undoValToCopy.Type = COffset.UndoType.TurnTType;
							undoValToCopy.Comment = CommentToCopyReport;
							undoValToCopy.OffsetNumber = iFrom;
							// typefrom was overwritten by the lathe read, so the old type logged
							// here is the source's lathe solid type.
							undoValToCopy.OldOffsetValue = (int)typefrom;
							undoValToCopy.NewOffsetValue = (int)typesub;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
							retf1 = ToolSolid.SetToolSolidMill_Type(iCH, offsetindexfromFram, typesub);
							undoValToCopy.Type = COffset.UndoType.TurnTDir;
							undoValToCopy.OldOffsetValue = (int)SolidToolDir_from;
							undoValToCopy.NewOffsetValue = (int)SolidToolDir_toSub;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
							undoValToCopy.Type = COffset.UndoType.TurnTTypeSub;
							undoValToCopy.OldOffsetValue = MillTopoNose_typefrom;
							undoValToCopy.NewOffsetValue = MillTopoNose_typeSub;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
							undoValToCopy.Type = COffset.UndoType.TurnTThick;
							undoValToCopy.OldOffsetValue = MillWERKVL_from;
							undoValToCopy.NewOffsetValue = MillWERKVL_new;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
							retf1 = ToolSolid.SetShankDiam(iCH, offsetindexfromFram, undoValToCopy.NewOffsetValue);
							undoValToCopy.Type = COffset.UndoType.TurnTDia;
							undoValToCopy.OldOffsetValue = MillTPVL_from;
							undoValToCopy.NewOffsetValue = MillTPVL_new;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
							undoValToCopy.Type = COffset.UndoType.TurnTAngle;
							undoValToCopy.OldOffsetValue = MillTopoLength1_from;
							undoValToCopy.NewOffsetValue = MillTopoLength1_new;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
							retf1 = ToolSolid.SetDrillAngle(iCH, offsetindexfromFram, undoValToCopy.NewOffsetValue);
							undoValToCopy.Type = COffset.UndoType.TurnTCWidth;
							undoValToCopy.OldOffsetValue = MillTopoLength2_from;
							undoValToCopy.NewOffsetValue = MillTopoLength2_new;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
							undoValToCopy.Type = COffset.UndoType.TurnTCLength;
							undoValToCopy.OldOffsetValue = MillTopoLength3_from;
							undoValToCopy.NewOffsetValue = MillTopoLength3_new;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
							retf1 = ToolSolid.SetCutLength(iCH, offsetindexfromFram, undoValToCopy.NewOffsetValue);
							undoValToCopy.Type = COffset.UndoType.TurnTExtraC;
							undoValToCopy.OldOffsetValue = MillDZVL_from;
							undoValToCopy.NewOffsetValue = MillDZVL_new;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
							// The DZVL value read back is truncated to int for the source's edge
							// count, as on the target side.
							retf1 = ToolSolid.SetNumbOfCuttingEdges(iCH, offsetindexfromFram, (int)undoValToCopy.NewOffsetValue);
							undoValToCopy.Type = COffset.UndoType.TurnTExtraD;
							undoValToCopy.OldOffsetValue = MillPLACEVL_from;
							undoValToCopy.NewOffsetValue = MillPLACEVL_new;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
							undoValToCopy.Type = COffset.UndoType.TurnTExtraE;
							undoValToCopy.OldOffsetValue = MillDXVL_from;
							undoValToCopy.NewOffsetValue = MillDXVL_new;
							if (undoValToCopy.OldOffsetValue != undoValToCopy.NewOffsetValue)
								COffset.WoffToUndoList(undoValToCopy);
		
							//HolerTYP
							retf2 = ToolHolderLathe.SetAllData(iCH, offsetindexfromFram, ToolHolderType_to, MillTPSP_to, MillTPSPVL_to, MillTPSPVLW_to, MillKIND_to, MillPLACE_to, MillTPVLW_to, MillKINDVLW_to, MillPLACEVLW_to, MillTPVLWacalc_to, MillKINDVLWacalc_to);
						}
					}
				}
		
				int syou = 3;
				// Reports the finished operation as message 122 with the one-based channel number.
				// The text uses one-based group numbers, with "<->" for a swap and "->" for a
				// copy; for example, iFrom 2 and iTo 4 give N3 -> N5.
				if (bReplace)
				{
					CMessages.SetMsgFromCSharp(0, 9, 122, syou, 1 + ChannelIndex, 0, 0, COffset_Language.WindowCommonCopygrp + " N" + (iFrom + 1) + " <-> N" + (iTo + 1));
				}
				else
				{
					CMessages.SetMsgFromCSharp(0, 9, 122, syou, 1 + ChannelIndex, 0, 0, COffset_Language.WindowCommonCopygrp + " N" + (iFrom + 1) + " -> N" + (iTo + 1));
				}
			}
			catch (Exception ex)
			{
				// An exception is turned into a text with its stack trace appended, reported as
				// message 902, and shown in a message box without an owner.
				string exMessage = Config.GetMemoryException(ex);
				exMessage = exMessage + " - " + ex.StackTrace;
				CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0, exMessage);
				// Showing the box may itself throw; that exception is swallowed so the handler
				// never rethrows.
				try
				{
					VELRETORMessageBox.Show((Control)null, exMessage);
				}
				catch { }
			}
		
		}
    }
}
