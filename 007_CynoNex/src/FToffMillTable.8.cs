using AlnoTo.Direct;
using TelmeDor;
using MiriRel;
using GalveNia;
using System;
using System.Windows.Forms;
using AlnoTo;
using static AlnoTo.Parameters;
using CalraDor;

namespace CynoNex
{
    public class FToffMillTable : FWoffTableCommon
    {
        public override int ChannelIndex { get; set; }

        protected override void ScrollJump(int value, bool bFirstLine)
        {
            this.dataListViewTable.ScrollAuto(value - 1, bFirstLine);
            base.ScrollJump(value, bFirstLine);
        }

        protected override void DelGroup(int p)
        {
            if (p < 0)
                return;

            int OffsetNumber = COffsetInterface.ToolOffsetOfChannels[this.ChannelIndex];
            if (Params.Channel[ChannelIndex].Type != Parameters.Params.FormTypeEnum.Mill &&
                Params.Channel[ChannelIndex].Type != Parameters.Params.FormTypeEnum.Combi)
            {
                if (Params.Channel[ChannelIndex].Type != Parameters.Params.FormTypeEnum.Lathe ||
                    COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex] == false)
                    OffsetNumber = 0;
            }
            if (p > OffsetNumber)
                return;

            if (Common.State.NCAccessProtect[3])
            {
                if (TelmeDor.VELRETORMessageBox.Show(this,
                AlnoTo.Language.AccessPlc + "\r\n" +
                AlnoTo.Language.AccessPlc03_COMPG + "\r\n" +
                CommonText.TextContinue, CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo,
                VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No)
                    return;
            }

            if (Common.State.NCAccessProtect[4])
            {
                if (TelmeDor.VELRETORMessageBox.Show(this,
                AlnoTo.Language.AccessPlc + "\r\n" +
                AlnoTo.Language.AccessPlc04_COMPW + "\r\n" +
                CommonText.TextContinue, CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo,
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
                if (Config.NewSaveToFram)
                {
                    Channel.Tables.SetToolOffset_ImportStartStop(Channel.Tables.TablesType.WorkpieceGeometry, false);
                    Channel.Tables.SetToolOffset_ImportStartStop(Channel.Tables.TablesType.WorkpieceOffset, false);
                }
                DelThisGroup(COffset.CalGlobalToolOffsetNumber(ChannelIndex, p, Parameters.Params.FormTypeEnum.Mill), p);
                if (Config.NewSaveToFram)
                {
                    Channel.Tables.SetToolOffset_ImportStartStop(Channel.Tables.TablesType.WorkpieceGeometry, true);
                    Channel.Tables.SetToolOffset_ImportStartStop(Channel.Tables.TablesType.WorkpieceOffset, true);
                }
                CMessages.SetMsgFromCSharp(0, 9, 122, 3, 1 + ChannelIndex, 0, 0, COffset_Language.WindowCommonClrgrp + ": N" + (p + 1).ToString().PadLeft(3, '0'));
            }
        }
    }
}
