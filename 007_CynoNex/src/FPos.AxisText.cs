/*
 * Drives the axis rows of the position form's three grids: PosAbs, PosRemaind and PosEnd. Each
 * loop turns a channel-local row index into a global axis index with CalGlobalAxisIndex, then uses
 * it to set names, the linear flag, units, edit rights and visibility. PosRemaind and PosEnd copy
 * PosAbs's row layout and font size through its events. A machine-position edit in PosAbs is
 * divided by two for diameter axes, converted, and written to the axis. The lastMachine_ fields
 * carry the chosen axis from one change event to the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo;

namespace CynoNex
{
    /// <summary>
    /// Zusammenfassung für FPos.
    /// </summary>
    public partial class FPos : CalraDor.TouchForm
    {
        #region Windows-Code

        /// <summary>
        /// Acts only on robot channels. A row is skipped if either its global or its origin index
        /// is negative. With iRobotLogicalAxisName set and a non-empty DispName2, that name is
        /// shown. In that case the flag is forced true when the origin axis is the channel's base
        /// X, Y or Z, and otherwise stays true only for non-rotary axes. Without that name,
        /// DispName1 is shown and the flag is true only for non-rotary axes.
        /// </summary>
        private void SetAxesName(bool iRobotLogicalAxisName)
        {
            int AxGlIndex = 0;
            int AxOrIndex = 0;
            bool toDeg=false;
            if (ChannelIndex >= 0 && AlnoTo.Parameters.Params.Channel[ChannelIndex].Type == AlnoTo.Parameters.Params.FormTypeEnum.Robot)
            {
                // Guards against an empty channel list before it is indexed by ChannelIndex.
                if (AlnoTo.Channel.Positions.ChannelAxisList.Count < 1)
                    return;
                for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
                {
                    AxGlIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
                    if (AxGlIndex >= 0)
                    {
                        toDeg = !AlnoTo.Measure.Axes.AxData[AxGlIndex].Rotary;
                        string axName = "";
                        AxOrIndex = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(i, ChannelIndex);
                        if (AxOrIndex >= 0)
                        {
                            if (iRobotLogicalAxisName &&
                                AlnoTo.Parameters.Params.Axis[AxOrIndex].DispName2 != null &&
                                AlnoTo.Parameters.Params.Axis[AxOrIndex].DispName2.Length > 0)
                            {
                                axName = AlnoTo.Parameters.Params.Axis[AxOrIndex].DispName2;              // Anzeigeachse 2
                                if (AxOrIndex == AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseX ||
                                    AxOrIndex == AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseY ||
                                    AxOrIndex == AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseZ)
                                {
                                    toDeg = true;
                                }
                            }
                            else
                            {
                                axName = AlnoTo.Parameters.Params.Axis[AxOrIndex].DispName1;             // Anzeigeachse 1
                                toDeg = !AlnoTo.Measure.Axes.AxData[AxGlIndex].Rotary;
                            }
                            // Only PosAbs gets the name, while all three grids get the same linear
                            // flag so their rows stay in step.
                            PosAbs.SetTextAxis(i, axName);
                            PosAbs.SetLinear(i, toDeg);
                            PosRemaind.SetLinear(i, toDeg);
                            PosEnd.SetLinear(i, toDeg);

                            SetAxisTextUnit(AxGlIndex, i, toDeg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every PosRemaind row is first made read-only. Then only the row whose global index
        /// equals AxIndex goes through SetAxisTextBoxEnable. If no row matches, all rows stay
        /// read-only.
        /// </summary>
        private void SetTextBoxEnable(int AxIndex)
        {
            for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
            {
                PosRemaind.SetTextBoxWriteEnable(i, false);

                int AxGlIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
                if (AxIndex == AxGlIndex)
                {
                    SetAxisTextBoxEnable(AxGlIndex, i);
                }
            }
        }

        private void SetTextUnit()
        {
            int AxGlIndex = 0;
            for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
            {
                AxGlIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
                // Passes false as the flag for every row, whatever the axis type.
                SetAxisTextUnit(AxGlIndex, i, false);
            }
        }

        /// <summary>
        /// Shows or hides a row in all three grids and in the channel's axis list together, so they
        /// never disagree.
        /// </summary>
        private void SetVisible(int LocalAxisIndex, bool Value)
        {
            PosAbs.SetControlVisible(LocalAxisIndex, Value);
            PosRemaind.SetControlVisible(LocalAxisIndex, Value);
            PosEnd.SetControlVisible(LocalAxisIndex, Value);
            CViewAxisList.SetViewAxisListItem(ChannelIndex, LocalAxisIndex, Value);
        }

        #endregion

        #region Events Screen PosAbs
        /// <summary>
        /// Wired to the Click of all three grids, so a click on any of them hides the work-number
        /// combo and closes open edit boxes everywhere.
        /// </summary>
        private void PosAbs_Click(object sender, EventArgs e)
        {
            comboWorkNr.Visible = false;
            PosAbs.CloseTextBox(false);
            PosRemaind.CloseTextBox(false);
            PosEnd.CloseTextBox(false);
        }

        private void PosAbs_EventChangeLocation(List<int> Locations, object sender)
        {
            // Copies PosAbs's row positions and middle lines into the other grids so their rows
            // line up.
            PosRemaind.SetControlLocationList(Locations, PosAbs.GetMiddleLineList());
            PosEnd.SetControlLocationList(Locations, PosAbs.GetMiddleLineList());
        }

        private void PosAbs_EventFontReSize(Font FontSize, object sender)
        {
            if (AlnoTo.Channel.Positions.ChannelAxisList != null &&
                AlnoTo.Channel.Positions.ChannelAxisList.Count > 0)
            {
                PosRemaind.SetMaxFontSize(FontSize.Size);
                PosEnd.SetMaxFontSize(FontSize.Size);                
            }
        }        

        private void PosAbs_EventChangeMachPos(bool change, int localAxis, double newVal, object sender, EventArgs e)
        {
            // The axis is captured only when change goes from false to true. Later events of the
            // same change keep writing to that axis, even if localAxis differs.
            if (!lastMachine_ChangeByMouse & change)
            {
                lastMachine_AxisLocal = localAxis;
                lastMachine_ActPos = newVal;
                lastMachine_AxisGlobal = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localAxis, ChannelIndex);
                AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(localAxis, ChannelIndex);
            }
            lastMachine_ChangeByMouse = change;

            if (change)
            {
                // The shown value is stored before halving and unit conversion.
                lastMachine_ActPos = newVal;

                bool mm;
                if (lastMachine_AxisGlobal > -1 && 
                    AlnoTo.Measure.Axes.AxData[lastMachine_AxisGlobal].Diam)
                {
                    // A diameter axis stores a radius position. For example, 20 shown becomes 10
                    // written.
                    newVal = newVal / 2;
                }
                if (lastMachine_AxisGlobal > -1)
                {
                    mm = !AlnoTo.Measure.Axes.AxData[lastMachine_AxisGlobal].Rotary;
                }
                else
                {
                    // With no resolved axis, the value is converted as a linear one.
                    mm = true;
                }

                newVal = AlnoTo.Channel.Positions.InchDetCalculatorOut(newVal, ChannelIndex, mm);
                AlnoTo.Direct.Measure.Axes.SetAxisMachinePosition(lastMachine_AxisGlobal, newVal);
            }
        }

       
        # endregion
    }
}
