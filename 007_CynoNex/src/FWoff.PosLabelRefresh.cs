/*
 * Recomputes the position labels of every axis in the form's channel. For each local axis it takes
 * the machine position and subtracts the selected work offset, the base offset (row -1), an
 * optional 5D offset vector and the mill or lathe tool length correction. When a work-offset
 * rotation is active it instead rotates the pair of axes in the chosen plane, then wraps circular
 * axes. It writes value, H number and rotation or slant markers into PosAbs and PosMach and keeps
 * the numbers in AbsPos and MachPos. The rotation plane and angle (ax1, ax2, dRot) are chosen
 * first and read inside the axis loop, so that order must be kept.
 */
using AlnoTo.Direct.Parameters;
using System;
using System.Windows.Forms;
using Params = AlnoTo.Parameters.Params;
namespace CynoNex
{
    public partial class FWoff : CalraDor.TouchForm
    {

        /// <summary>
        /// Runs in three stages whose order matters: pick the rotation plane and angle, build
        /// vectorOffs5D, then loop over the channel's local axes. Each axis ends up either as slant
        /// machine position minus converted offsets and correction, or, for ax1/ax2 under an active
        /// rotation, as the rotated pair result. The same final number goes to the PosAbs label and
        /// to AbsPos.
        /// </summary>
        private void PoslabelRefresh()
        {
            // dRot is reset to zero on every path where no rotation applies, so an angle left from
            // a previously selected offset never survives into the loop.
            if (this.bRotZEn)
            {
                // A negative work offset number has no rotation row to read, so no rotation is
                // used.
                if (this.workoffsetnumber < 0)
                {
                    this.dRot = 0.0;
                }
                else
                {
                    int index = 0;
                    double rotateAngle = 0.0;
                    // Scans the three rotation entries and stops at the first non-zero one, so
                    // index then names the rotation plane. Only one rotation is used even if
                    // several are set. If all three are zero the loop ends with index 3 and
                    // rotateAngle 0, which falls into the else branch below.
                    for (index = 0; index < 3; ++index)
                    {
                        rotateAngle = COffsetInterface.WorkOffset.Rotate[this.ChannelIndex, this.workoffsetnumber, index];
                        if (rotateAngle != 0.0)
                            break;
                    }
                    if (rotateAngle != 0.0)
                    {
                        // Degrees to radians, e.g. 30 gives about 0.5236. The loop converts back
                        // to degrees only for the label marker.
                        this.dRot = rotateAngle / 180.0 * Math.PI;
                        // Entry 0 rotates the X/Y pair, entry 1 the Z/X pair and entry 2 the Y/Z
                        // pair, keeping the cyclic order X, Y, Z, X. ax1/ax2 are global axis
                        // indexes and axLoc1/axLoc2 the matching local ones; when dRot is 0 they
                        // keep whatever plane was set before.
                        if (index == 0)
                        {
                            this.ax1 = this.axX;
                            this.ax2 = this.axY;
                            this.axLoc1 = this.axLocX;
                            this.axLoc2 = this.axLocY;
                        }
                        if (index == 1)
                        {
                            this.ax1 = this.axZ;
                            this.ax2 = this.axX;
                            this.axLoc1 = this.axLocZ;
                            this.axLoc2 = this.axLocX;
                        }
                        if (index == 2)
                        {
                            this.ax1 = this.axY;
                            this.ax2 = this.axZ;
                            this.axLoc1 = this.axLocY;
                            this.axLoc2 = this.axLocZ;
                        }
                    }
                    else
                        this.dRot = 0.0;
                }
            }
            else
                this.dRot = 0.0;
            // Debug lines are written only when CountNr is zero.
            bool writeDebug = TelmeDor.Config.Debug.CountNr == 0;
            // Stay -1 when the rotary axis is out of range or does not map into this channel.
            int rotFirstLocal = -1;
            int rotSecLocal = -1;
            // The 5D offset applies only when the channel enables it and the work offset number is
            // above nrSubWork + 5; with nrSubWork 3, for example, numbers 9 and up qualify.
            bool dynamicWorkOffset = COffsetInterface.EnabledDynamicWorkOffset[base.ChannelIndex] && this.workoffsetnumber > this.nrSubWork + 5;
            if (dynamicWorkOffset)
            {
                double rotFirstPos = 0.0;
                double rotSecPos = 0.0;
                double rotFirstOffset = 0.0;
                double rotSecOffset = 0.0;
                // The global rotary index must lie within the configured axis count before it is
                // mapped to a local index.
                if (this.axRotFirst >= 0 && this.axRotFirst < TelmeDor.Config.NumberOfAxes)
                {
                    rotFirstLocal = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(this.axRotFirst, base.ChannelIndex);
                    if (rotFirstLocal > -1)
                    {
                        // Without NeedMachPos the position is taken from AbsPos, the displayed
                        // value last stored for that local axis, and the base offset (row -1) is
                        // removed unless NeedCommonAngle is set. With NeedMachPos the stored
                        // machine position from MachPos is used. A local index not below the entry
                        // count leaves the value at 0.
                        if (!FWoff.NeedMachPos)
                        {
                            if (this.AbsPos.Count > 0 && rotFirstLocal < this.AbsPos.Count)
                                rotFirstPos = this.AbsPos[rotFirstLocal];
                            if (!FWoff.NeedCommonAngle)
                                rotFirstPos -= COffsetInterface.WorkOffset.Offset[-1, this.axRotFirst];
                        }
                        else if (this.MachPos.Count > 0 && rotFirstLocal < this.MachPos.Count)
                            rotFirstPos = this.MachPos[rotFirstLocal];
                    }
                }
                // Same selection for the second rotary axis, with the same range check, mapping
                // and source choice.
                if (this.axRotSec >= 0 && this.axRotSec < TelmeDor.Config.NumberOfAxes)
                {
                    rotSecLocal = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(this.axRotSec, base.ChannelIndex);
                    if (rotSecLocal > -1)
                    {
                        if (!FWoff.NeedMachPos)
                        {
                            if (this.AbsPos.Count > 0 && rotSecLocal < this.AbsPos.Count)
                                rotSecPos = this.AbsPos[rotSecLocal];
                            if (!FWoff.NeedCommonAngle)
                                rotSecPos -= COffsetInterface.WorkOffset.Offset[-1, this.axRotSec];
                        }
                        else if (this.MachPos.Count > 0 && rotSecLocal < this.MachPos.Count)
                            rotSecPos = this.MachPos[rotSecLocal];
                    }
                }
                // Logs each rotary axis as its global index, its local index in parentheses and
                // the position gathered above.
                if (writeDebug)
                    TelmeDor.Config.Debug.Write("A" + this.axRotFirst + "(" + rotFirstLocal + ") " + rotFirstPos + " A" + this.axRotSec + "(" + rotSecLocal + ") " + rotSecPos);
                CMatrixVector cmatrixVector = new CMatrixVector();
                // For type '2' the offset is the second rotation vector turned by matrix1 plus the
                // first vector. matrix1 is read right after CalcMatrix receives the two rotary
                // offsets, so that call must stay before the product. If matrix1 were the
                // identity, rot1 (10, 0, 0) and rot2 (0, 0, 50) would give (10, 0, 50).
                if (this.c5DTyp == '2')
                {
                    CMatrixVector vector = new CMatrixVector(this.dRot1X, this.dRot1Y, this.dRot1Z);
                    CMatrixVector vectorRot2 = new CMatrixVector(this.dRot2X, this.dRot2Y, this.dRot2Z);
                    if (this.axRotFirst >= 0 && this.axRotFirst < TelmeDor.Config.NumberOfAxes)
                    {
                        // Rotary offset = selected work offset plus base offset (row -1) for that
                        // axis; an axis out of range contributes 0.
                        rotFirstOffset = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.axRotFirst];
                        rotFirstOffset += COffsetInterface.WorkOffset.Offset[-1, this.axRotFirst];
                    }
                    else
                        rotFirstOffset = 0.0;
                    if (this.axRotSec >= 0 && this.axRotSec < TelmeDor.Config.NumberOfAxes)
                    {
                        rotSecOffset = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.axRotSec];
                        rotSecOffset += COffsetInterface.WorkOffset.Offset[-1, this.axRotSec];
                    }
                    else
                        rotSecOffset = 0.0;
                    this.CalcMatrix(rotFirstOffset, rotSecOffset);
                    this.vectorOffs5D = this.matrix1 * vectorRot2 + vector;
                    if (writeDebug)
                        TelmeDor.Config.Debug.Write("5D x: " + this.vectorOffs5D.X + " y: " + this.vectorOffs5D.Y + " z: " + this.vectorOffs5D.Z);
                }
                // For type '3' the first rotation vector is used on its own, independent of the
                // rotary positions.
                if (this.c5DTyp == '3')
                {
                    CMatrixVector vector = new CMatrixVector(this.dRot1X, this.dRot1Y, this.dRot1Z);
                    double secAxisOffset;
                    if (this.axRotSec >= 0 && this.axRotSec < TelmeDor.Config.NumberOfAxes)
                    {
                        secAxisOffset = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.axRotSec];
                        secAxisOffset += COffsetInterface.WorkOffset.Offset[-1, this.axRotSec];
                    }
                    else
                        secAxisOffset = 0.0;
                    this.vectorOffs5D = vector;
                    if (writeDebug)
                        TelmeDor.Config.Debug.Write("5D x: " + this.vectorOffs5D.X + " y: " + this.vectorOffs5D.Y + " z: " + this.vectorOffs5D.Z);
                }
            }
            else
            {
                // Without a dynamic work offset the vector is zeroed, so offset5D is 0 for every
                // axis in the loop.
                this.vectorOffs5D.Clear();
                if (writeDebug)
                    TelmeDor.Config.Debug.Write("5D x: " + this.vectorOffs5D.X + " y: " + this.vectorOffs5D.Y + " z: " + this.vectorOffs5D.Z);
            }
            // The local tool number is resolved to a global tool-table index; a negative result
            // skips every table read below that checks globalToolNr > -1.
            int globalToolNr = COffset.CalGlobalToolOffsetNumber(this.ChannelIndex, this.tooloffsetnumber, this.formTypeActive);
            int globalAxisIndex = -1;
            int toolChannel = -1;
            int toolNr = globalToolNr;
            // With NewSaveToFram the tool tables are addressed by channel and local tool number,
            // otherwise by row -1 and the global number. toolChannel/toolNr hold that choice for
            // the turning-table reads in mill mode.
            if (TelmeDor.Config.NewSaveToFram)
            {
                toolChannel = this.ChannelIndex;
                toolNr = this.tooloffsetnumber;
            }
            // Fallback H number for the dynamic correction display: the first non-zero
            // LengthCellNr among the Z, then Y, then X axes. It stays 0 when c5DTyp is '0' or none
            // of those axes has one.
            int lengthCellNr = 0;
            if (this.c5DTyp != '0')
            {
                if (this.axZ > -1 && AlnoTo.Channel.Positions.AxPosAllData[this.axZ].LengthCellNr != 0)
                    lengthCellNr = AlnoTo.Channel.Positions.AxPosAllData[this.axZ].LengthCellNr;
                if (lengthCellNr == 0 && this.axY > -1 && AlnoTo.Channel.Positions.AxPosAllData[this.axY].LengthCellNr != 0)
                    lengthCellNr = AlnoTo.Channel.Positions.AxPosAllData[this.axY].LengthCellNr;
                if (lengthCellNr == 0 && this.axX > -1 && AlnoTo.Channel.Positions.AxPosAllData[this.axX].LengthCellNr != 0)
                    lengthCellNr = AlnoTo.Channel.Positions.AxPosAllData[this.axX].LengthCellNr;
            }
            // Visits every local axis of the channel in order; each pass rebuilds that axis's
            // label from its current machine position.
            for (int localAxisIndex = 0; localAxisIndex < AlnoTo.Channel.Positions.ChannelAxisList[this.ChannelIndex].Count; ++localAxisIndex)
            {
                globalAxisIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localAxisIndex, this.ChannelIndex);
                double machinePos = AlnoTo.Channel.Positions.AxPosAllData[globalAxisIndex].Machine_ActPos;
                double workOffsetValue = 0.0;
                double offset5D = 0.0;
                // Only the global X, Y and Z axes get a component of the 5D vector; every other
                // axis keeps 0.
                if (dynamicWorkOffset && globalAxisIndex > -1)
                {
                    if (globalAxisIndex == this.axX)
                        offset5D = this.vectorOffs5D.X;
                    if (globalAxisIndex == this.axY)
                        offset5D = this.vectorOffs5D.Y;
                    if (globalAxisIndex == this.axZ)
                        offset5D = this.vectorOffs5D.Z;
                }
                double toolCorr = 0.0;
                double lengthCorr = 0.0;
                if (this.formTypeActive == Params.FormTypeEnum.Mill)
                {
                    // In mill mode an unmapped axis ends the whole refresh, so axes after it keep
                    // the labels from the previous call.
                    if (globalAxisIndex == -1)
                        return;
                    // The reference axis gets the milling length correction LGeom + LWear, negated
                    // when bRefAxisNeg is set. Example: 100 + (-0.5) gives 99.5, or -99.5 when
                    // negated.
                    if (localAxisIndex == this.RefAxis)
                    {
                        if (this.workoffsetnumber > -1)
                            workOffsetValue = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, globalAxisIndex];
                        if (globalToolNr > -1)
                        {
                            if (TelmeDor.Config.NewSaveToFram)
                                toolCorr = COffsetInterface.ToolOffsetMill.LGeom[this.ChannelIndex, this.tooloffsetnumber] + COffsetInterface.ToolOffsetMill.LWear[this.ChannelIndex, this.tooloffsetnumber];
                            else
                                toolCorr = COffsetInterface.ToolOffsetMill.LGeom[-1, globalToolNr] + COffsetInterface.ToolOffsetMill.LWear[-1, globalToolNr];
                            if (this.bRefAxisNeg)
                                toolCorr *= -1.0;
                            lengthCorr = toolCorr;
                        }
                    }
                    else
                    {
                        // Other axes get a turning correction only when mill-lathe correction is
                        // enabled for the channel and the axis is X, Y or Z; r selects column 0, 1
                        // or 2 to match that axis.
                        if (this.workoffsetnumber > -1)
                            workOffsetValue = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, globalAxisIndex];
                        if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex] && (localAxisIndex == this.axLocX || localAxisIndex == this.axLocY || localAxisIndex == this.axLocZ) && globalToolNr > -1)
                        {
                            int r = 0;
                            if (localAxisIndex == this.axLocY)
                                r = 1;
                            else if (localAxisIndex == this.axLocZ)
                                r = 2;
                            toolCorr = COffsetInterface.ToolOffsetTurn.Geom[toolChannel, toolNr, r, true];
                            toolCorr += COffsetInterface.ToolOffsetTurn.Wear[toolChannel, toolNr, r, true];
                            if (this.bRefAxisNeg)
                                toolCorr *= -1.0;
                            lengthCorr = toolCorr;
                        }
                    }
                    // The base offset (row -1) is added for every mill axis, whether or not a work
                    // offset is selected.
                    workOffsetValue += COffsetInterface.WorkOffset.Offset[-1, globalAxisIndex];
                }
                else if (this.formTypeActive == Params.FormTypeEnum.Lathe)
                {
                    // Only correction axes 0 to 2 are used; GetCorrectionAxis results 3 to 5 are
                    // treated as no correction axis.
                    int correctionAxis = this.GetCorrectionAxis(globalAxisIndex);
                    if (correctionAxis > 2)
                        correctionAxis = -1;
                    int wayValue = 1;
                    // Here toolCorr holds only the second geometry correction, and wayValue
                    // receives the channel's sign for this correction axis.
                    toolCorr = this.GetSecondCorrection(correctionAxis, globalToolNr, this.tooloffsetnumber, ref wayValue);
                    int globalToolOffsetNumber = COffset.CalGlobalToolOffsetNumber(this.ChannelIndex, this.tooloffsetnumberwear, this.formTypeActive);
                    if (this.workoffsetnumber > -2 && globalAxisIndex != -1)
                        workOffsetValue = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, globalAxisIndex];
                    workOffsetValue += COffsetInterface.WorkOffset.Offset[-1, globalAxisIndex];
                    double turnGeom = 0.0;
                    double turnWear = 0.0;
                    if (correctionAxis != -1)
                    {
                        if (globalToolNr > -1)
                        {
                            if (TelmeDor.Config.NewSaveToFram)
                                turnGeom = COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, this.tooloffsetnumber, correctionAxis, true];
                            else
                                turnGeom = COffsetInterface.ToolOffsetTurn.Geom[-1, globalToolNr, correctionAxis, true];
                        }
                        // Wear uses the separate wear offset number tooloffsetnumberwear, resolved
                        // to its own global index above, so geometry and wear can come from
                        // different tool rows.
                        if (globalToolOffsetNumber > -1)
                        {
                            if (TelmeDor.Config.NewSaveToFram)
                                turnWear = COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, this.tooloffsetnumberwear, correctionAxis, true];
                            else
                                turnWear = COffsetInterface.ToolOffsetTurn.Wear[-1, globalToolOffsetNumber, correctionAxis, true];
                        }
                    }
                    // Example: geometry 5, second correction 1, wear 0.2 and wayValue -1 give a
                    // lengthCorr of -6.2.
                    lengthCorr += (turnGeom + toolCorr + turnWear) * (double)wayValue;
                }
                // Diameter axes show doubled values, so the correction is doubled as well; -6.2
                // becomes -12.4.
                if (globalAxisIndex > -1 && AlnoTo.Measure.Axes.AxData[globalAxisIndex].Diam)
                    lengthCorr *= 2.0;
                // With the correction view checked in work state, the live DynLengthCorr of the
                // axis replaces the computed correction. It is taken as is, after the diameter
                // doubling step, so it is not doubled.
                if (this.miwoffCorrAct.Checked && this.bStateWork)
                {
                    if (globalAxisIndex > -1)
                        lengthCorr = AlnoTo.Channel.Positions.AxPosAllData[globalAxisIndex].DynLengthCorr;
                    else
                        lengthCorr = 0.0;
                }
                // The work offset and toolCorr are doubled on diameter axes the same way as the
                // length correction.
                if (AlnoTo.Measure.Axes.AxData[globalAxisIndex].Diam)
                    workOffsetValue *= 2.0;
                if (globalAxisIndex > -1 && AlnoTo.Measure.Axes.AxData[globalAxisIndex].Diam)
                    toolCorr *= 2.0;
                double slantMachPos = machinePos;
                // With slant enabled the slant-adjusted machine position replaces the raw one. A
                // negative slant index is shown as 0 with angle 0; otherwise the channel's slant
                // angle is shown with it.
                if (COffsetInterface.SlantAngleValues[base.ChannelIndex].Enabled && globalAxisIndex > -1)
                {
                    sbyte slantIndex = 0;
                    slantMachPos = COffset.GetMachPosWithSlant(base.ChannelIndex, globalAxisIndex, ref slantIndex);
                    double slantAngle = 0.0;
                    if ((int)slantIndex < 0)
                    {
                        slantIndex = (sbyte)0;
                    }
                    else
                    {
                        slantAngle = COffsetInterface.SlantAngleValues[base.ChannelIndex].AngleValue;
                    }
                    this.PosAbs.SetSlantValue(localAxisIndex, (byte)slantIndex, slantAngle);
                }
                // newValue includes the length correction; posNoToolCorr leaves it out so the
                // rotation code can decide where to apply it. Both convert the offset sum with a
                // flag that is true for non-rotary axes. Example: machine 250, work offset 100, 5D
                // 0 and correction 99.5 give 50.5.
                double newValue = slantMachPos - AlnoTo.Channel.Positions.InchDetCalculatorIn(workOffsetValue + offset5D + lengthCorr, this.ChannelIndex, !AlnoTo.Measure.Axes.AxData[globalAxisIndex].Rotary);
                double posNoToolCorr = slantMachPos - AlnoTo.Channel.Positions.InchDetCalculatorIn(workOffsetValue + offset5D, this.ChannelIndex, !AlnoTo.Measure.Axes.AxData[globalAxisIndex].Rotary);
                // The machine label and MachPos always get the unslanted machine position.
                // Removing before adding replaces any older entry for this axis instead of
                // throwing on a duplicate key.
                this.PosMach.SetValue(localAxisIndex, machinePos);
                if (this.MachPos.ContainsKey(localAxisIndex))
                    this.MachPos.Remove(localAxisIndex);
                this.MachPos.Add(localAxisIndex, machinePos);
                bool bRotated = false;
                // Rotation applies only to the two axes of the chosen plane and only while dRot is
                // non-zero, so a plane left in ax1/ax2 from an earlier call is not used when there
                // is no angle.
                if (globalAxisIndex == this.ax1 || globalAxisIndex == this.ax2)
                {
                    if (this.dRot != 0.0)
                    {
                        // Rotation is skipped when the no-rotation menu item is both enabled and
                        // checked.
                        if (!this.miwoffNoRot.Enabled || !this.miwoffNoRot.Checked)
                        {
                            double otherAxisPos = 0.0;
                            double otherToolCorr = 0.0;
                            double otherLengthCorr = 0.0;
                            // Starts from the position without length correction, so each mode
                            // below decides whether the correction is taken off before or after
                            // rotating.
                            double axisPos = posNoToolCorr;
                            // For ax1 the partner is ax2. Its position is rebuilt here from its
                            // own slant machine position and offsets instead of being taken from
                            // the loop, since the loop handles one axis at a time.
                            if (globalAxisIndex == this.ax1)
                            {
                                // Marks the label as the first axis of the rotated pair, with the
                                // angle back in degrees.
                                this.PosAbs.SetRotValue(localAxisIndex, (byte)1, this.dRot * 180.0 / Math.PI);
                                if (this.ax2 > -1)
                                {
                                    double otherWorkOffset = 0.0;
                                    sbyte otherSlantIndex;
                                    if (this.formTypeActive == Params.FormTypeEnum.Mill)
                                    {
                                        // With bRTM the length correction is subtracted before
                                        // rotation; without it, both corrections are rotated and
                                        // subtracted from the result further down.
                                        if (this.bRTM)
                                            axisPos -= lengthCorr;
                                        // The partner's work offset and correction follow the same
                                        // rules as the current axis: milling length for the
                                        // reference axis, and a turning column for X/Y/Z under
                                        // mill-lathe correction.
                                        if (this.axLoc2 == this.RefAxis)
                                        {
                                            if (this.workoffsetnumber > -1)
                                                otherWorkOffset = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.ax2];
                                            if (globalToolNr > -1)
                                            {
                                                if (TelmeDor.Config.NewSaveToFram)
                                                    otherToolCorr = COffsetInterface.ToolOffsetMill.LGeom[this.ChannelIndex, this.tooloffsetnumber] + COffsetInterface.ToolOffsetMill.LWear[this.ChannelIndex, this.tooloffsetnumber];
                                                else
                                                    otherToolCorr = COffsetInterface.ToolOffsetMill.LGeom[-1, globalToolNr] + COffsetInterface.ToolOffsetMill.LWear[-1, globalToolNr];
                                                if (this.bRefAxisNeg)
                                                    otherToolCorr *= -1.0;
                                                otherLengthCorr = otherToolCorr;
                                                if (this.bRTM)
                                                    otherAxisPos -= otherLengthCorr;
                                            }
                                        }
                                        else
                                        {
                                            if (this.workoffsetnumber > -1)
                                                otherWorkOffset = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.ax2];
                                            if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex] && (this.axLoc2 == this.axLocX || this.axLoc2 == this.axLocY || this.axLoc2 == this.axLocZ) && globalToolNr > -1)
                                            {
                                                int r = 0;
                                                if (this.axLoc2 == this.axLocY)
                                                    r = 1;
                                                if (this.axLoc2 == this.axLocZ)
                                                    r = 2;
                                                otherToolCorr = COffsetInterface.ToolOffsetTurn.Geom[toolChannel, toolNr, r, true];
                                                otherToolCorr += COffsetInterface.ToolOffsetTurn.Wear[toolChannel, toolNr, r, true];
                                                if (this.bRefAxisNeg)
                                                    otherToolCorr *= -1.0;
                                                otherLengthCorr = otherToolCorr;
                                                if (this.bRTM)
                                                    otherAxisPos -= otherLengthCorr;
                                            }
                                        }
                                        otherWorkOffset += COffsetInterface.WorkOffset.Offset[-1, this.ax2];
                                    }
                                    else if (this.formTypeActive == Params.FormTypeEnum.Lathe)
                                    {
                                        // With bRTL the lathe correction is taken off before
                                        // rotation; without it, it is subtracted unrotated after
                                        // rotation.
                                        if (this.bRTL)
                                            axisPos -= lengthCorr;
                                        int correctionAxis = this.GetCorrectionAxis(this.ax2);
                                        if (correctionAxis > 2)
                                            correctionAxis = -1;
                                        int wayValue = 1;
                                        otherToolCorr = this.GetSecondCorrection(correctionAxis, globalToolNr, this.tooloffsetnumber, ref wayValue);
                                        int globalToolOffsetNumber = COffset.CalGlobalToolOffsetNumber(this.ChannelIndex, this.tooloffsetnumberwear, this.formTypeActive);
                                        if (this.workoffsetnumber > -2 && this.ax2 != -1)
                                            otherWorkOffset = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.ax2];
                                        otherWorkOffset += COffsetInterface.WorkOffset.Offset[-1, this.ax2];
                                        double otherTurnGeom = 0.0;
                                        double otherTurnWear = 0.0;
                                        if (correctionAxis != -1)
                                        {
                                            if (globalToolNr > -1)
                                            {
                                                if (TelmeDor.Config.NewSaveToFram)
                                                    otherTurnGeom = COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, this.tooloffsetnumber, correctionAxis, true];
                                                else
                                                    otherTurnGeom = COffsetInterface.ToolOffsetTurn.Geom[-1, globalToolNr, correctionAxis, true];
                                            }
                                            if (globalToolOffsetNumber > -1)
                                            {
                                                if (TelmeDor.Config.NewSaveToFram)
                                                    otherTurnWear = COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, this.tooloffsetnumberwear, correctionAxis, true];
                                                else
                                                    otherTurnWear = COffsetInterface.ToolOffsetTurn.Wear[-1, globalToolOffsetNumber, correctionAxis, true];
                                            }
                                        }
                                        otherLengthCorr += (otherTurnGeom + otherToolCorr + otherTurnWear) * (double)wayValue;
                                    }
                                    // The partner gets the same diameter doubling and
                                    // dynamic-correction override as the current axis, so both
                                    // sides of the rotation share one scale.
                                    if (AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                        otherLengthCorr *= 2.0;
                                    if (this.miwoffCorrAct.Checked && this.bStateWork)
                                    {
                                        if (this.ax2 > -1)
                                            otherLengthCorr = AlnoTo.Channel.Positions.AxPosAllData[this.ax2].DynLengthCorr;
                                        else
                                            otherLengthCorr = 0.0;
                                    }
                                    if (AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                        otherWorkOffset *= 2.0;
                                    if (this.ax2 > -1 && AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                        otherToolCorr *= 2.0;
                                    // The partner position is its slant machine position minus its
                                    // converted work offset. Its slant index is read but not
                                    // shown, since only the current axis gets a label.
                                    otherSlantIndex = (sbyte)0;
                                    otherAxisPos = COffset.GetMachPosWithSlant(base.ChannelIndex, this.ax2, ref otherSlantIndex);
                                    otherAxisPos -= AlnoTo.Channel.Positions.InchDetCalculatorIn(otherWorkOffset, this.ChannelIndex, !AlnoTo.Measure.Axes.AxData[this.ax2].Rotary);
                                    // Diameter values are halved so the rotation works on
                                    // undoubled coordinates; a diameter result is doubled again
                                    // after rotating.
                                    if (AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                        otherAxisPos /= 2.0;
                                    // With bRTL the partner's correction is subtracted here,
                                    // halved when it had been doubled for a diameter axis.
                                    if (this.bRTL)
                                    {
                                        if (AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                        {
                                            otherAxisPos -= otherLengthCorr / 2.0;
                                        }
                                        else
                                        {
                                            otherAxisPos -= otherLengthCorr;
                                        }
                                    }
                                }
                                // The current axis is halved on diameter axes for the same reason
                                // as its partner.
                                if (AlnoTo.Measure.Axes.AxData[globalAxisIndex].Diam)
                                    axisPos /= 2.0;
                                // ax1 takes cos times its own value plus sin times its partner's.
                                // Example at 30 degrees: own 10 and partner 0 give 10 x 0.866 =
                                // 8.66.
                                double rotatedPos = axisPos * Math.Cos(this.dRot) + otherAxisPos * Math.Sin(this.dRot);
                                if (AlnoTo.Measure.Axes.AxData[globalAxisIndex].Diam)
                                    rotatedPos *= 2.0;
                                // The axis's NullShift and NullSet are subtracted from the rotated
                                // value.
                                double displayPos = rotatedPos - (AlnoTo.Channel.Positions.AxPosAllData[globalAxisIndex].NullShift + AlnoTo.Channel.Positions.AxPosAllData[globalAxisIndex].NullSet);
                                // Without bRTL the lathe correction is subtracted here, after
                                // rotation and without rotating it.
                                if (!this.bRTL && this.formTypeActive == Params.FormTypeEnum.Lathe)
                                    displayPos -= lengthCorr;
                                if (!this.bRTM && this.formTypeActive == Params.FormTypeEnum.Mill)
                                {
                                    // Without bRTM both length corrections are rotated with the
                                    // same angle and subtracted. When exactly one axis of the pair
                                    // is a diameter axis, the partner's correction is doubled or
                                    // halved to match the scale of this axis.
                                    if (AlnoTo.Measure.Axes.AxData[this.ax1].Diam && this.ax2 > -1 && !AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                    {
                                        displayPos = displayPos - lengthCorr * Math.Cos(this.dRot) - otherLengthCorr * 2.0 * Math.Sin(this.dRot);
                                    }
                                    else if (!AlnoTo.Measure.Axes.AxData[this.ax1].Diam && this.ax2 > -1 && AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                    {
                                        displayPos = displayPos - lengthCorr * Math.Cos(this.dRot) - otherLengthCorr / 2.0 * Math.Sin(this.dRot);
                                    }
                                    else
                                    {
                                        displayPos = displayPos - lengthCorr * Math.Cos(this.dRot) - otherLengthCorr * Math.Sin(this.dRot);
                                    }
                                }
                                axisPos = displayPos;
                            }
                            // For ax2 the partner is ax1; the steps mirror the ax1 branch with the
                            // roles swapped, and the sine terms change sign.
                            if (globalAxisIndex == this.ax2)
                            {
                                // Marks the label as the second axis of the rotated pair.
                                this.PosAbs.SetRotValue(localAxisIndex, (byte)2, this.dRot * 180.0 / Math.PI);
                                if (this.ax1 > -1)
                                {
                                    double otherWorkOffset = 0.0;
                                    sbyte otherSlantIndex;
                                    if (this.formTypeActive == Params.FormTypeEnum.Mill)
                                    {
                                        if (this.bRTM)
                                            axisPos -= lengthCorr;
                                        if (this.axLoc1 == this.RefAxis)
                                        {
                                            if (this.workoffsetnumber > -1)
                                                otherWorkOffset = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.ax1];
                                            if (globalToolNr > -1)
                                            {
                                                if (TelmeDor.Config.NewSaveToFram)
                                                    otherToolCorr = COffsetInterface.ToolOffsetMill.LGeom[this.ChannelIndex, this.tooloffsetnumber] + COffsetInterface.ToolOffsetMill.LWear[this.ChannelIndex, this.tooloffsetnumber];
                                                else
                                                    otherToolCorr = COffsetInterface.ToolOffsetMill.LGeom[-1, globalToolNr] + COffsetInterface.ToolOffsetMill.LWear[-1, globalToolNr];
                                                if (this.bRefAxisNeg)
                                                    otherToolCorr *= -1.0;
                                                otherLengthCorr = otherToolCorr;
                                                if (this.bRTM)
                                                    otherAxisPos -= otherLengthCorr;
                                            }
                                        }
                                        else
                                        {
                                            if (this.workoffsetnumber > -1)
                                                otherWorkOffset = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.ax1];
                                            if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex] && (this.axLoc1 == this.axLocX || this.axLoc1 == this.axLocY || this.axLoc1 == this.axLocZ) && globalToolNr > -1)
                                            {
                                                int r = 0;
                                                if (this.axLoc1 == this.axLocY)
                                                    r = 1;
                                                else if (this.axLoc1 == this.axLocZ)
                                                    r = 2;
                                                otherToolCorr = COffsetInterface.ToolOffsetTurn.Geom[toolChannel, toolNr, r, true];
                                                otherToolCorr += COffsetInterface.ToolOffsetTurn.Wear[toolChannel, toolNr, r, true];
                                                if (this.bRefAxisNeg)
                                                    otherToolCorr *= -1.0;
                                                otherLengthCorr = otherToolCorr;
                                                if (this.bRTM)
                                                    otherAxisPos -= otherLengthCorr;
                                            }
                                        }
                                        otherWorkOffset += COffsetInterface.WorkOffset.Offset[-1, this.ax1];
                                    }
                                    else if (this.formTypeActive == Params.FormTypeEnum.Lathe)
                                    {
                                        if (this.bRTL)
                                            axisPos -= lengthCorr;
                                        int correctionAxis = this.GetCorrectionAxis(this.ax1);
                                        if (correctionAxis > 2)
                                            correctionAxis = -1;
                                        int wayValue = 1;
                                        otherToolCorr = this.GetSecondCorrection(correctionAxis, globalToolNr, this.tooloffsetnumber, ref wayValue);
                                        int globalToolOffsetNumber = COffset.CalGlobalToolOffsetNumber(this.ChannelIndex, this.tooloffsetnumberwear, this.formTypeActive);
                                        if (this.workoffsetnumber > -2 && this.ax1 != -1)
                                            otherWorkOffset = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.ax1];
                                        otherWorkOffset += COffsetInterface.WorkOffset.Offset[-1, this.ax1];
                                        double otherTurnGeom = 0.0;
                                        double otherTurnWear = 0.0;
                                        if (correctionAxis != -1)
                                        {
                                            if (globalToolNr > -1)
                                            {
                                                if (TelmeDor.Config.NewSaveToFram)
                                                    otherTurnGeom = COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, this.tooloffsetnumber, correctionAxis, true];
                                                else
                                                    otherTurnGeom = COffsetInterface.ToolOffsetTurn.Geom[-1, globalToolNr, correctionAxis, true];
                                            }
                                            if (globalToolOffsetNumber > -1)
                                            {
                                                if (TelmeDor.Config.NewSaveToFram)
                                                    otherTurnWear = COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, this.tooloffsetnumberwear, correctionAxis, true];
                                                else
                                                    otherTurnWear = COffsetInterface.ToolOffsetTurn.Wear[-1, globalToolOffsetNumber, correctionAxis, true];
                                            }
                                        }
                                        otherLengthCorr += (otherTurnGeom + otherToolCorr + otherTurnWear) * (double)wayValue;
                                    }
                                    if (this.ax1 > -1 && AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                        otherLengthCorr *= 2.0;
                                    if (this.miwoffCorrAct.Checked && this.bStateWork)
                                    {
                                        if (this.ax1 > -1)
                                            otherLengthCorr = AlnoTo.Channel.Positions.AxPosAllData[this.ax1].DynLengthCorr;
                                        else
                                            otherLengthCorr = 0.0;
                                    }
                                    if (AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                        otherWorkOffset *= 2.0;
                                    if (this.ax1 > -1 && AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                        otherToolCorr *= 2.0;
                                    otherSlantIndex = (sbyte)0;
                                    otherAxisPos = COffset.GetMachPosWithSlant(base.ChannelIndex, this.ax1, ref otherSlantIndex);
                                    otherAxisPos -= AlnoTo.Channel.Positions.InchDetCalculatorIn(otherWorkOffset, this.ChannelIndex, !AlnoTo.Measure.Axes.AxData[this.ax1].Rotary);
                                    if (AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                        otherAxisPos /= 2.0;
                                    if (this.bRTL)
                                    {
                                        if (AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                        {
                                            otherAxisPos -= otherLengthCorr / 2.0;
                                        }
                                        else
                                        {
                                            otherAxisPos -= otherLengthCorr;
                                        }
                                    }
                                }
                                if (AlnoTo.Measure.Axes.AxData[globalAxisIndex].Diam)
                                    axisPos /= 2.0;
                                // ax2 takes cos times its own value minus sin times its partner's.
                                // Example at 30 degrees: own 0 and partner 10 give -5, the second
                                // half of the pair started at 419.
                                double rotatedPos = axisPos * Math.Cos(this.dRot) - otherAxisPos * Math.Sin(this.dRot);
                                if (AlnoTo.Measure.Axes.AxData[globalAxisIndex].Diam)
                                    rotatedPos *= 2.0;
                                double displayPos = rotatedPos - (AlnoTo.Channel.Positions.AxPosAllData[globalAxisIndex].NullShift + AlnoTo.Channel.Positions.AxPosAllData[globalAxisIndex].NullSet);
                                if (!this.bRTL && this.formTypeActive == Params.FormTypeEnum.Lathe)
                                    displayPos -= lengthCorr;
                                if (!this.bRTM && this.formTypeActive == Params.FormTypeEnum.Mill)
                                {
                                    if (AlnoTo.Measure.Axes.AxData[this.ax2].Diam && this.ax1 > -1 && !AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                    {
                                        // The plus signs match the minus in the ax2 rotation
                                        // formula, so the corrections turn with the position.
                                        displayPos = displayPos - lengthCorr * Math.Cos(this.dRot) + otherLengthCorr * 2.0 * Math.Sin(this.dRot);
                                    }
                                    else if (!AlnoTo.Measure.Axes.AxData[this.ax2].Diam && this.ax1 > -1 && AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                    {
                                        displayPos = displayPos - lengthCorr * Math.Cos(this.dRot) + otherLengthCorr / 2.0 * Math.Sin(this.dRot);
                                    }
                                    else
                                    {
                                        displayPos = displayPos - lengthCorr * Math.Cos(this.dRot) + otherLengthCorr * Math.Sin(this.dRot);
                                    }
                                }
                                axisPos = displayPos;
                            }
                            // The rotated result replaces the plain value computed before the
                            // rotation step.
                            newValue = axisPos;
                            bRotated = true;
                        }
                    }
                }
                // Unrotated axes are marked with kind 0 and angle 0, so a rotation marker from an
                // earlier refresh does not stay on the label.
                if (!bRotated)
                    this.PosAbs.SetRotValue(localAxisIndex, (byte)0, 0.0);
                // Axes with a positive CircVal wrap into the range from 0 up to CircVal. C# %
                // keeps the sign of the left operand, so negatives are shifted up: with 360, -30
                // becomes 330 and 370 becomes 10.
                double circVal = AlnoTo.Measure.Axes.AxData[globalAxisIndex].CircVal;
                if (circVal > 0.0)
                {
                    newValue %= circVal;
                    if (newValue < 0.0)
                        newValue += circVal;
                }
                // The H number shown is the 1-based tool offset number. In lathe mode it appears
                // only when toolCorr, the second correction, is non-zero.
                int hNumber = 0;
                if (toolCorr != 0.0 || !this.bLathe)
                    hNumber = this.tooloffsetnumber + 1;
                // In mill mode non-reference axes lose the H number unless mill-lathe correction
                // is on. In that case Z keeps it, and X or Y keep it only when their turning
                // correction is non-zero.
                if (!this.bLathe && localAxisIndex != this.RefAxis)
                {
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        if (localAxisIndex != this.axLocX && localAxisIndex != this.axLocY && localAxisIndex != this.axLocZ)
                            hNumber = 0;
                        else if ((localAxisIndex == this.axLocX || localAxisIndex == this.axLocY) && toolCorr == 0.0)
                            hNumber = 0;
                    }
                    else
                        hNumber = 0;
                }
                // Under the dynamic correction view the H number comes from the axis's
                // LengthCellNr. For X/Y/Z with c5DTyp not '0', a zero value falls back to the cell
                // found before the loop, and the shown correction becomes DynLengthCorr.
                if (this.miwoffCorrAct.Checked && this.bStateWork && !this.bLathe && globalAxisIndex > -1)
                {
                    hNumber = AlnoTo.Channel.Positions.AxPosAllData[globalAxisIndex].LengthCellNr;
                    if (this.c5DTyp != '0' && (localAxisIndex == this.axLocX || localAxisIndex == this.axLocY || localAxisIndex == this.axLocZ))
                    {
                        if (hNumber == 0)
                            hNumber = lengthCellNr;
                        toolCorr = AlnoTo.Channel.Positions.AxPosAllData[globalAxisIndex].DynLengthCorr;
                    }
                }
                // The same newValue goes to the label and to AbsPos, replacing any older entry for
                // this axis.
                this.PosAbs.SetHValue(localAxisIndex, hNumber, toolCorr, true);
                this.PosAbs.SetValue(localAxisIndex, newValue);
                if (this.AbsPos.ContainsKey(localAxisIndex))
                    this.AbsPos.Remove(localAxisIndex);
                this.AbsPos.Add(localAxisIndex, newValue);
            }
        }

        /// <summary>
        /// Reads machine parameter 103U for the axis and maps it: 1 to 3 give 0 to 2, and 5 to 7
        /// give 3 to 5. A failed read, the value 4, or any value outside the cases leaves -1. Lathe
        /// callers treat results above 2 as no correction axis.
        /// </summary>
        private int GetCorrectionAxis(int globalAxis)
        {
            long paramValue = 0;
            TypeCode typeCode = TypeCode.Empty;
            int correctionAxis = -1;
            // Values up to 7 pass this check; zero and negative values also pass but match no
            // case, so they return -1 as well.
            if (AlnoTo.Direct.Parameters.Params.GetInt64(103U, (uint)globalAxis, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref paramValue, ref typeCode) >= 0 && !((paramValue - 1L) > 6L))
            {
                switch (paramValue - 1L)
                {
                    case 0:
                        correctionAxis = 0;
                        break;
                    case 1:
                        correctionAxis = 1;
                        break;
                    case 2:
                        correctionAxis = 2;
                        break;
                    case 4:
                        correctionAxis = 3;
                        break;
                    case 5:
                        correctionAxis = 4;
                        break;
                    case 6:
                        correctionAxis = 5;
                        break;
                }
            }
            return correctionAxis;
        }

        /// <summary>
        /// Returns the second geometry correction, read with the last index false, for turning axis
        /// 0 to 2, and sets wayValue from the channel's SecCorrX, SecCorrY or SecCorrZ. The table
        /// is read only when that value is non-zero and the global tool number is valid. An axis
        /// outside 0 to 2 returns 0 with wayValue 1.
        /// </summary>
        private double GetSecondCorrection(int axis, int globalTool, int localTool, ref int wayValue)
        {
            double secondCorr = 0.0;
            wayValue = 1;
            if (axis > -1 && axis < 3)
            {
                // Starts from the X value and overrides it for axes 1 and 2, so axis 0 keeps
                // SecCorrX.
                wayValue = AlnoTo.Channel.State.ChMemState[base.ChannelIndex].SecCorrX;
                if (axis == 1)
                    wayValue = AlnoTo.Channel.State.ChMemState[base.ChannelIndex].SecCorrY;
                if (axis == 2)
                    wayValue = AlnoTo.Channel.State.ChMemState[base.ChannelIndex].SecCorrZ;
                if (wayValue != 0 && globalTool > -1)
                {
                    // The same NewSaveToFram choice as the caller decides between channel and
                    // local tool number or row -1 and global tool number.
                    if (TelmeDor.Config.NewSaveToFram)
                        secondCorr = COffsetInterface.ToolOffsetTurn.Geom[base.ChannelIndex, localTool, axis, false];
                    else
                        secondCorr = COffsetInterface.ToolOffsetTurn.Geom[-1, globalTool, axis, false];
                }
                // The caller multiplies the whole lathe correction by wayValue, so 0 is reported
                // as 1 to keep geometry and wear in the sum.
                if (wayValue == 0)
                    wayValue = 1;
            }
            return secondCorr;
        }

        /// <summary>
        /// Moves focus between the sender's text boxes: Direction 2 opens the previous box and 4
        /// the next one. Other directions do nothing, and a negative axis index leaves the focus
        /// where it is.
        /// </summary>
        private void EventTextBoxMove(TelmeDor.QuataVelControl sender, int LocalAxisIndex, int Direction, double Value, EventArgs e)
        {
            switch (Direction)
            {
                case 2:
                    if (LocalAxisIndex <= -1)
                        break;
                    sender.OpenPreviousTextBox();
                    break;
                case 4:
                    if (LocalAxisIndex <= -1)
                        break;
                    sender.OpenNextTextBox();
                    break;
            }
        }

        /// <summary>
        /// Menu handler that closes this form.
        /// </summary>
        private void miwoffclose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FWoff_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clicking the form background deselects all controls, passing false to
        /// AllControlsDeselect.
        /// </summary>
        private void FWoff_Click(object sender, EventArgs e)
        {
            this.AllControlsDeselect(false);
        }

    }
}
