/*
 * Scrolls the offset grid and clears a single offset group after access and permission checks.
 * DelGroup accepts only group indexes below the channel's offset count, which is zero unless the
 * channel is mill, mill-turn, or lathe with mill-lathe correction. It then asks for confirmation
 * under each active access protection, checks user permission and asks to confirm the deletion.
 * Finally it calls DelThisGroup, with mill table import stopped around it when NewSaveToFram is
 * set, and logs the cleared group.
 */
using AlnoTo.Direct;
using TelmeDor;
using MiriRel;
using GalveNia;
using System;
using System.Windows.Forms;
using AlnoTo;
using AlnoTo.Parameters;
using CalraDor;

namespace CynoNex
{
    public partial class FToffMillTable : OffsetTableBase
    {

        protected override void ScrollJump(int value, bool bFirstLine)
        {
            // The grid scroll is given value - 1 before the base class handles the jump.
            this.dataListViewTable.ScrollAuto(value - 1, bFirstLine);
            base.ScrollJump(value, bFirstLine);
        }

        protected override void DelGroup(int p)
        {
            if (p < 0)
                return;

            // A group index at or above this count is ignored, e.g. p = 100 with 100 offsets.
            int OffsetNumber = COffsetInterface.ToolOffsetOfChannels[this.ChannelIndex];
            if (Params.Channel[ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Mill &&
                Params.Channel[ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.MillTurn)
            {
                if (Params.Channel[ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Lathe ||
                    COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex] == false)
                    OffsetNumber = 0;
            }
            if (p >= OffsetNumber)
                return;

            // Each active protection flag adds a Yes/No prompt defaulting to No; answering No
            // aborts the deletion.
            if (AlnoTo.Common.State.NCAccessProtect[3])
            {
                if (TelmeDor.VELRETORMessageBox.Show(this,
                AlnoTo.Language.AccessPlc + "\r\n" +
                AlnoTo.Language.AccessPlc03_COMPG + "\r\n" +
                TelmeDor.CommonText.TextContinue, TelmeDor.CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo,
                VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No)
                    return;
            }

            if (AlnoTo.Common.State.NCAccessProtect[4])
            {
                if (TelmeDor.VELRETORMessageBox.Show(this,
                AlnoTo.Language.AccessPlc + "\r\n" +
                AlnoTo.Language.AccessPlc04_COMPW + "\r\n" +
                TelmeDor.CommonText.TextContinue, TelmeDor.CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo,
                VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No)
                    return;
            }

            if (CUser.GetPermissions(this, 2) == false)
                return;

            if (TelmeDor.VELRETORMessageBox.Show(this,
                COffset_Language.DelThisGroup + "\r\nN" + (p + 1).ToString(),
                COffset_Language.DelGroup,
                VELRETORMessageBoxButtons.YesNo,
                VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
            {
                // Import on both mill tables is stopped before the delete and restarted after it,
                // so the delete's writes happen while import is stopped.
                if (TelmeDor.Config.NewSaveToFram)
                {
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_MILLOFF, false);
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_MILLSOLIDOFF, false);
                }
                DelThisGroup(COffset.CalGlobalToolOffsetNumber(ChannelIndex, p, AlnoTo.Parameters.Params.FormTypeEnum.Mill), p);
                if (TelmeDor.Config.NewSaveToFram)
                {
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_MILLOFF, true);
                    AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_MILLSOLIDOFF, true);
                }
                // Logs the cleared group as a one-based, three-digit number, e.g. p = 4 gives
                // 'N005'.
                CMessages.SetMsgFromCSharp(0, 9, 122, 3, 1 + ChannelIndex, 0, 0, COffset_Language.WindowCommonClrgrp + ": N" + (p + 1).ToString().PadLeft(3, '0'));
            }
        }
    }
}
