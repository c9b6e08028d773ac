using AlnoTo.Direct.Parameters;
using System;
using System.Windows.Forms;
using Params = AlnoTo.Parameters.Params;
namespace CynoNex
{
    public partial class FWoff : CalraDor.TouchForm
    {

        private void PoslabelRefresh()
        {
            if (this.bRotZEn)
            {
                if (this.workoffsetnumber < 0)
                {
                    this.dRot = 0.0;
                }
                else
                {
                    int index = 0;
                    double num1 = 0.0;
                    for (index = 0; index < 3; ++index)
                    {
                        num1 = COffsetInterface.WorkOffset.Rotate[this.ChannelIndex, this.workoffsetnumber, index];
                        if (num1 != 0.0)
                            break;
                    }
                    if (num1 != 0.0)
                    {
                        this.dRot = num1 / 180.0 * Math.PI;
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
            bool flag1 = TelmeDor.Config.Debug.CountNr == 0;
            int num2 = -1;
            int num3 = -1;
            bool flag2 = COffsetInterface.EnabledDynamicWorkOffset[base.ChannelIndex] && this.workoffsetnumber > this.nrSubWork + 5;
            if (flag2)
            {
                double num4 = 0.0;
                double num5 = 0.0;
                double num6 = 0.0;
                double num7 = 0.0;
                if (this.axRotFirst >= 0 && this.axRotFirst < TelmeDor.Config.NumberOfAxes)
                {
                    num2 = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(this.axRotFirst, base.ChannelIndex);
                    if (num2 > -1)
                    {
                        if (!FWoff.NeedMachPos)
                        {
                            if (this.AbsPos.Count > 0 && num2 < this.AbsPos.Count)
                                num4 = this.AbsPos[num2];
                            if (!FWoff.NeedCommonAngle)
                                num4 -= COffsetInterface.WorkOffset.Offset[-1, this.axRotFirst];
                        }
                        else if (this.MachPos.Count > 0 && num2 < this.MachPos.Count)
                            num4 = this.MachPos[num2];
                    }
                }
                if (this.axRotSec >= 0 && this.axRotSec < TelmeDor.Config.NumberOfAxes)
                {
                    num3 = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(this.axRotSec, base.ChannelIndex);
                    if (num3 > -1)
                    {
                        if (!FWoff.NeedMachPos)
                        {
                            if (this.AbsPos.Count > 0 && num3 < this.AbsPos.Count)
                                num5 = this.AbsPos[num3];
                            if (!FWoff.NeedCommonAngle)
                                num5 -= COffsetInterface.WorkOffset.Offset[-1, this.axRotSec];
                        }
                        else if (this.MachPos.Count > 0 && num3 < this.MachPos.Count)
                            num5 = this.MachPos[num3];
                    }
                }
                if (flag1)
                    TelmeDor.Config.Debug.Write("A" + (object)this.axRotFirst + "(" + (object)num2 + ") " + (object)num4 + " A" + (object)this.axRotSec + "(" + (object)num3 + ") " + (object)num5);
                CMatrixVector cmatrixVector = new CMatrixVector();
                if (this.c5DTyp == '2')
                {
                    CMatrixVector vector = new CMatrixVector(this.dRot1X, this.dRot1Y, this.dRot1Z);
                    CMatrixVector cmatrixVector1 = new CMatrixVector(this.dRot2X, this.dRot2Y, this.dRot2Z);
                    if (this.axRotFirst >= 0 && this.axRotFirst < TelmeDor.Config.NumberOfAxes)
                    {
                        num6 = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.axRotFirst];
                        num6 += COffsetInterface.WorkOffset.Offset[-1, this.axRotFirst];
                    }
                    else
                        num6 = 0.0;
                    if (this.axRotSec >= 0 && this.axRotSec < TelmeDor.Config.NumberOfAxes)
                    {
                        num7 = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.axRotSec];
                        num7 += COffsetInterface.WorkOffset.Offset[-1, this.axRotSec];
                    }
                    else
                        num7 = 0.0;
                    this.CalcMatrix(num6, num7);
                    this.vectorOffs5D = this.matrix1 * cmatrixVector1 + vector;
                    if (flag1)
                        TelmeDor.Config.Debug.Write("5D x: " + (object)this.vectorOffs5D.X + " y: " + (object)this.vectorOffs5D.Y + " z: " + (object)this.vectorOffs5D.Z);
                }
                if (this.c5DTyp == '3')
                {
                    CMatrixVector vector = new CMatrixVector(this.dRot1X, this.dRot1Y, this.dRot1Z);
                    double num9;
                    if (this.axRotSec >= 0 && this.axRotSec < TelmeDor.Config.NumberOfAxes)
                    {
                        num9 = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.axRotSec];
                        num9 += COffsetInterface.WorkOffset.Offset[-1, this.axRotSec];
                    }
                    else
                        num9 = 0.0;
                    this.vectorOffs5D = vector;
                    if (flag1)
                        TelmeDor.Config.Debug.Write("5D x: " + (object)this.vectorOffs5D.X + " y: " + (object)this.vectorOffs5D.Y + " z: " + (object)this.vectorOffs5D.Z);
                }
            }
            else
            {
                this.vectorOffs5D.Clear();
                if (flag1)
                    TelmeDor.Config.Debug.Write("5D x: " + (object)this.vectorOffs5D.X + " y: " + (object)this.vectorOffs5D.Y + " z: " + (object)this.vectorOffs5D.Z);
            }
            int index1 = COffset.CalGlobalToolOffsetNumber(this.ChannelIndex, this.tooloffsetnumber, this.formTypeActive);
            int index2 = -1;
            int num10 = -1;
            int num11 = index1;
            if (TelmeDor.Config.NewSaveToFram)
            {
                num10 = this.ChannelIndex;
                num11 = this.tooloffsetnumber;
            }
            int num12 = 0;
            if (this.c5DTyp != '0')
            {
                if (this.axZ > -1 && AlnoTo.Channel.Positions.AxPosAllData[this.axZ].LengthCellNr != 0)
                    num12 = AlnoTo.Channel.Positions.AxPosAllData[this.axZ].LengthCellNr;
                if (num12 == 0 && this.axY > -1 && AlnoTo.Channel.Positions.AxPosAllData[this.axY].LengthCellNr != 0)
                    num12 = AlnoTo.Channel.Positions.AxPosAllData[this.axY].LengthCellNr;
                if (num12 == 0 && this.axX > -1 && AlnoTo.Channel.Positions.AxPosAllData[this.axX].LengthCellNr != 0)
                    num12 = AlnoTo.Channel.Positions.AxPosAllData[this.axX].LengthCellNr;
            }
            for (int localAxisIndex = 0; localAxisIndex < AlnoTo.Channel.Positions.ChannelAxisList[this.ChannelIndex].Count; ++localAxisIndex)
            {
                index2 = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localAxisIndex, this.ChannelIndex);
                double num4 = AlnoTo.Channel.Positions.AxPosAllData[index2].Machine_ActPos;
                double num5 = 0.0;
                double num6 = 0.0;
                if (flag2 && index2 > -1)
                {
                    if (index2 == this.axX)
                        num6 = this.vectorOffs5D.X;
                    if (index2 == this.axY)
                        num6 = this.vectorOffs5D.Y;
                    if (index2 == this.axZ)
                        num6 = this.vectorOffs5D.Z;
                }
                double num7 = 0.0;
                double num13 = 0.0;
                if (this.formTypeActive == Params.FormTypeEnum.Mill)
                {
                    if (index2 == -1)
                        return;
                    if (localAxisIndex == this.RefAxis)
                    {
                        if (this.workoffsetnumber > -1)
                            num5 = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, index2];
                        if (index1 > -1)
                        {
                            if (TelmeDor.Config.NewSaveToFram)
                                num7 = COffsetInterface.ToolOffsetMill.LGeom[this.ChannelIndex, this.tooloffsetnumber] + COffsetInterface.ToolOffsetMill.LWear[this.ChannelIndex, this.tooloffsetnumber];
                            else
                                num7 = COffsetInterface.ToolOffsetMill.LGeom[-1, index1] + COffsetInterface.ToolOffsetMill.LWear[-1, index1];
                            if (this.bRefAxisNeg)
                                num7 *= -1.0;
                            num13 = num7;
                        }
                    }
                    else
                    {
                        if (this.workoffsetnumber > -1)
                            num5 = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, index2];
                        if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex] && (localAxisIndex == this.axLocX || localAxisIndex == this.axLocY || localAxisIndex == this.axLocZ) && index1 > -1)
                        {
                            int r = 0;
                            if (localAxisIndex == this.axLocY)
                                r = 1;
                            else if (localAxisIndex == this.axLocZ)
                                r = 2;
                            num7 = COffsetInterface.ToolOffsetTurn.Geom[num10, num11, r, true];
                            num7 += COffsetInterface.ToolOffsetTurn.Wear[num10, num11, r, true];
                            if (this.bRefAxisNeg)
                                num7 *= -1.0;
                            num13 = num7;
                        }
                    }
                    num5 += COffsetInterface.WorkOffset.Offset[-1, index2];
                }
                else if (this.formTypeActive == Params.FormTypeEnum.Lathe)
                {
                    int correctionAxis = this.GetCorrectionAxis(index2);
                    if (correctionAxis > 2)
                        correctionAxis = -1;
                    int wayValue = 1;
                    num7 = this.GetSecondCorrection(correctionAxis, index1, this.tooloffsetnumber, ref wayValue);
                    int globalToolOffsetNumber = COffset.CalGlobalToolOffsetNumber(this.ChannelIndex, this.tooloffsetnumberwear, this.formTypeActive);
                    if (this.workoffsetnumber > -2 && index2 != -1)
                        num5 = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, index2];
                    num5 += COffsetInterface.WorkOffset.Offset[-1, index2];
                    double num8 = 0.0;
                    double num9 = 0.0;
                    if (correctionAxis != -1)
                    {
                        if (index1 > -1)
                        {
                            if (TelmeDor.Config.NewSaveToFram)
                                num8 = COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, this.tooloffsetnumber, correctionAxis, true];
                            else
                                num8 = COffsetInterface.ToolOffsetTurn.Geom[-1, index1, correctionAxis, true];
                        }
                        if (globalToolOffsetNumber > -1)
                        {
                            if (TelmeDor.Config.NewSaveToFram)
                                num9 = COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, this.tooloffsetnumberwear, correctionAxis, true];
                            else
                                num9 = COffsetInterface.ToolOffsetTurn.Wear[-1, globalToolOffsetNumber, correctionAxis, true];
                        }
                    }
                    num13 += (num8 + num7 + num9) * (double)wayValue;
                }
                if (index2 > -1 && AlnoTo.Measure.Axes.AxData[index2].Diam)
                    num13 *= 2.0;
                if (this.miwoffCorrAct.Checked && this.bStateWork)
                {
                    if (index2 > -1)
                        num13 = AlnoTo.Channel.Positions.AxPosAllData[index2].DynLengthCorr;
                    else
                        num13 = 0.0;
                }
                if (AlnoTo.Measure.Axes.AxData[index2].Diam)
                    num5 *= 2.0;
                if (index2 > -1 && AlnoTo.Measure.Axes.AxData[index2].Diam)
                    num7 *= 2.0;
                double num14 = num4;
                if (COffsetInterface.SlantAngleValues[base.ChannelIndex].Enabled && index2 > -1)
                {
                    sbyte slantIndex = 0;
                    num14 = COffset.GetMachPosWithSlant(base.ChannelIndex, index2, ref slantIndex);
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
                double newValue = num14 - AlnoTo.Channel.Positions.InchDetCalculatorIn(num5 + num6 + num13, this.ChannelIndex, !AlnoTo.Measure.Axes.AxData[index2].Rotary);
                double num18 = num14 - AlnoTo.Channel.Positions.InchDetCalculatorIn(num5 + num6, this.ChannelIndex, !AlnoTo.Measure.Axes.AxData[index2].Rotary);
                this.PosMach.SetValue(localAxisIndex, num4);
                if (this.MachPos.ContainsKey(localAxisIndex))
                    this.MachPos.Remove(localAxisIndex);
                this.MachPos.Add(localAxisIndex, num4);
                bool bRotated = false;
                if (index2 == this.ax1 || index2 == this.ax2)
                {
                    if (this.dRot != 0.0)
                    {
                        if (!this.miwoffNoRot.Enabled || !this.miwoffNoRot.Checked)
                        {
                            double num8 = 0.0;
                            double num9 = 0.0;
                            double num15 = 0.0;
                            double a = num18;
                            if (index2 == this.ax1)
                            {
                                this.PosAbs.SetRotValue(localAxisIndex, (byte)1, this.dRot * 180.0 / Math.PI);
                                if (this.ax2 > -1)
                                {
                                    double value1 = 0.0;
                                    sbyte index3;
                                    if (this.formTypeActive == Params.FormTypeEnum.Mill)
                                    {
                                        if (this.bRTM)
                                            a -= num13;
                                        if (this.axLoc2 == this.RefAxis)
                                        {
                                            if (this.workoffsetnumber > -1)
                                                value1 = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.ax2];
                                            if (index1 > -1)
                                            {
                                                if (TelmeDor.Config.NewSaveToFram)
                                                    num9 = COffsetInterface.ToolOffsetMill.LGeom[this.ChannelIndex, this.tooloffsetnumber] + COffsetInterface.ToolOffsetMill.LWear[this.ChannelIndex, this.tooloffsetnumber];
                                                else
                                                    num9 = COffsetInterface.ToolOffsetMill.LGeom[-1, index1] + COffsetInterface.ToolOffsetMill.LWear[-1, index1];
                                                if (this.bRefAxisNeg)
                                                    num9 *= -1.0;
                                                num15 = num9;
                                                if (this.bRTM)
                                                    num8 -= num15;
                                            }
                                        }
                                        else
                                        {
                                            if (this.workoffsetnumber > -1)
                                                value1 = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.ax2];
                                            if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex] && (this.axLoc2 == this.axLocX || this.axLoc2 == this.axLocY || this.axLoc2 == this.axLocZ) && index1 > -1)
                                            {
                                                int r = 0;
                                                if (this.axLoc2 == this.axLocY)
                                                    r = 1;
                                                if (this.axLoc2 == this.axLocZ)
                                                    r = 2;
                                                num9 = COffsetInterface.ToolOffsetTurn.Geom[num10, num11, r, true];
                                                num9 += COffsetInterface.ToolOffsetTurn.Wear[num10, num11, r, true];
                                                if (this.bRefAxisNeg)
                                                    num9 *= -1.0;
                                                num15 = num9;
                                                if (this.bRTM)
                                                    num8 -= num15;
                                            }
                                        }
                                        value1 += COffsetInterface.WorkOffset.Offset[-1, this.ax2];
                                    }
                                    else if (this.formTypeActive == Params.FormTypeEnum.Lathe)
                                    {
                                        if (this.bRTL)
                                            a -= num13;
                                        int correctionAxis = this.GetCorrectionAxis(this.ax2);
                                        if (correctionAxis > 2)
                                            correctionAxis = -1;
                                        int wayValue = 1;
                                        num9 = this.GetSecondCorrection(correctionAxis, index1, this.tooloffsetnumber, ref wayValue);
                                        int globalToolOffsetNumber = COffset.CalGlobalToolOffsetNumber(this.ChannelIndex, this.tooloffsetnumberwear, this.formTypeActive);
                                        if (this.workoffsetnumber > -2 && this.ax2 != -1)
                                            value1 = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.ax2];
                                        value1 += COffsetInterface.WorkOffset.Offset[-1, this.ax2];
                                        double num21 = 0.0;
                                        double num22 = 0.0;
                                        if (correctionAxis != -1)
                                        {
                                            if (index1 > -1)
                                            {
                                                if (TelmeDor.Config.NewSaveToFram)
                                                    num21 = COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, this.tooloffsetnumber, correctionAxis, true];
                                                else
                                                    num21 = COffsetInterface.ToolOffsetTurn.Geom[-1, index1, correctionAxis, true];
                                            }
                                            if (globalToolOffsetNumber > -1)
                                            {
                                                if (TelmeDor.Config.NewSaveToFram)
                                                    num22 = COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, this.tooloffsetnumberwear, correctionAxis, true];
                                                else
                                                    num22 = COffsetInterface.ToolOffsetTurn.Wear[-1, globalToolOffsetNumber, correctionAxis, true];
                                            }
                                        }
                                        num15 += (num21 + num9 + num22) * (double)wayValue;
                                    }
                                    if (AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                        num15 *= 2.0;
                                    if (this.miwoffCorrAct.Checked && this.bStateWork)
                                    {
                                        if (this.ax2 > -1)
                                            num15 = AlnoTo.Channel.Positions.AxPosAllData[this.ax2].DynLengthCorr;
                                        else
                                            num15 = 0.0;
                                    }
                                    if (AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                        value1 *= 2.0;
                                    if (this.ax2 > -1 && AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                        num9 *= 2.0;
                                    index3 = (sbyte)0;
                                    num8 = COffset.GetMachPosWithSlant(base.ChannelIndex, this.ax2, ref index3);
                                    num8 -= AlnoTo.Channel.Positions.InchDetCalculatorIn(value1, this.ChannelIndex, !AlnoTo.Measure.Axes.AxData[this.ax2].Rotary);
                                    if (AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                        num8 /= 2.0;
                                    if (this.bRTL)
                                    {
                                        if (AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                        {
                                            num8 -= num15 / 2.0;
                                        }
                                        else
                                        {
                                            num8 -= num15;
                                        }
                                    }
                                }
                                if (AlnoTo.Measure.Axes.AxData[index2].Diam)
                                    a /= 2.0;
                                double num19 = a * Math.Cos(this.dRot) + num8 * Math.Sin(this.dRot);
                                if (AlnoTo.Measure.Axes.AxData[index2].Diam)
                                    num19 *= 2.0;
                                double num20 = num19 - (AlnoTo.Channel.Positions.AxPosAllData[index2].NullShift + AlnoTo.Channel.Positions.AxPosAllData[index2].NullSet);
                                if (!this.bRTL && this.formTypeActive == Params.FormTypeEnum.Lathe)
                                    num20 -= num13;
                                if (!this.bRTM && this.formTypeActive == Params.FormTypeEnum.Mill)
                                {
                                    if (AlnoTo.Measure.Axes.AxData[this.ax1].Diam && this.ax2 > -1 && !AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                    {
                                        num20 = num20 - num13 * Math.Cos(this.dRot) - num15 * 2.0 * Math.Sin(this.dRot);
                                    }
                                    else if (!AlnoTo.Measure.Axes.AxData[this.ax1].Diam && this.ax2 > -1 && AlnoTo.Measure.Axes.AxData[this.ax2].Diam)
                                    {
                                        num20 = num20 - num13 * Math.Cos(this.dRot) - num15 / 2.0 * Math.Sin(this.dRot);
                                    }
                                    else
                                    {
                                        num20 = num20 - num13 * Math.Cos(this.dRot) - num15 * Math.Sin(this.dRot);
                                    }
                                }
                                a = num20;
                            }
                            if (index2 == this.ax2)
                            {
                                this.PosAbs.SetRotValue(localAxisIndex, (byte)2, this.dRot * 180.0 / Math.PI);
                                if (this.ax1 > -1)
                                {
                                    double value1 = 0.0;
                                    sbyte index3;
                                    if (this.formTypeActive == Params.FormTypeEnum.Mill)
                                    {
                                        if (this.bRTM)
                                            a -= num13;
                                        if (this.axLoc1 == this.RefAxis)
                                        {
                                            if (this.workoffsetnumber > -1)
                                                value1 = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.ax1];
                                            if (index1 > -1)
                                            {
                                                if (TelmeDor.Config.NewSaveToFram)
                                                    num9 = COffsetInterface.ToolOffsetMill.LGeom[this.ChannelIndex, this.tooloffsetnumber] + COffsetInterface.ToolOffsetMill.LWear[this.ChannelIndex, this.tooloffsetnumber];
                                                else
                                                    num9 = COffsetInterface.ToolOffsetMill.LGeom[-1, index1] + COffsetInterface.ToolOffsetMill.LWear[-1, index1];
                                                if (this.bRefAxisNeg)
                                                    num9 *= -1.0;
                                                num15 = num9;
                                                if (this.bRTM)
                                                    num8 -= num15;
                                            }
                                        }
                                        else
                                        {
                                            if (this.workoffsetnumber > -1)
                                                value1 = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.ax1];
                                            if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex] && (this.axLoc1 == this.axLocX || this.axLoc1 == this.axLocY || this.axLoc1 == this.axLocZ) && index1 > -1)
                                            {
                                                int r = 0;
                                                if (this.axLoc1 == this.axLocY)
                                                    r = 1;
                                                else if (this.axLoc1 == this.axLocZ)
                                                    r = 2;
                                                num9 = COffsetInterface.ToolOffsetTurn.Geom[num10, num11, r, true];
                                                num9 += COffsetInterface.ToolOffsetTurn.Wear[num10, num11, r, true];
                                                if (this.bRefAxisNeg)
                                                    num9 *= -1.0;
                                                num15 = num9;
                                                if (this.bRTM)
                                                    num8 -= num15;
                                            }
                                        }
                                        value1 += COffsetInterface.WorkOffset.Offset[-1, this.ax1];
                                    }
                                    else if (this.formTypeActive == Params.FormTypeEnum.Lathe)
                                    {
                                        if (this.bRTL)
                                            a -= num13;
                                        int correctionAxis = this.GetCorrectionAxis(this.ax1);
                                        if (correctionAxis > 2)
                                            correctionAxis = -1;
                                        int wayValue = 1;
                                        num9 = this.GetSecondCorrection(correctionAxis, index1, this.tooloffsetnumber, ref wayValue);
                                        int globalToolOffsetNumber = COffset.CalGlobalToolOffsetNumber(this.ChannelIndex, this.tooloffsetnumberwear, this.formTypeActive);
                                        if (this.workoffsetnumber > -2 && this.ax1 != -1)
                                            value1 = COffsetInterface.WorkOffset.Offset[this.workoffsetnumber, this.ax1];
                                        value1 += COffsetInterface.WorkOffset.Offset[-1, this.ax1];
                                        double num21 = 0.0;
                                        double num22 = 0.0;
                                        if (correctionAxis != -1)
                                        {
                                            if (index1 > -1)
                                            {
                                                if (TelmeDor.Config.NewSaveToFram)
                                                    num21 = COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, this.tooloffsetnumber, correctionAxis, true];
                                                else
                                                    num21 = COffsetInterface.ToolOffsetTurn.Geom[-1, index1, correctionAxis, true];
                                            }
                                            if (globalToolOffsetNumber > -1)
                                            {
                                                if (TelmeDor.Config.NewSaveToFram)
                                                    num22 = COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, this.tooloffsetnumberwear, correctionAxis, true];
                                                else
                                                    num22 = COffsetInterface.ToolOffsetTurn.Wear[-1, globalToolOffsetNumber, correctionAxis, true];
                                            }
                                        }
                                        num15 += (num21 + num9 + num22) * (double)wayValue;
                                    }
                                    if (this.ax1 > -1 && AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                        num15 *= 2.0;
                                    if (this.miwoffCorrAct.Checked && this.bStateWork)
                                    {
                                        if (this.ax1 > -1)
                                            num15 = AlnoTo.Channel.Positions.AxPosAllData[this.ax1].DynLengthCorr;
                                        else
                                            num15 = 0.0;
                                    }
                                    if (AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                        value1 *= 2.0;
                                    if (this.ax1 > -1 && AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                        num9 *= 2.0;
                                    index3 = (sbyte)0;
                                    num8 = COffset.GetMachPosWithSlant(base.ChannelIndex, this.ax1, ref index3);
                                    num8 -= AlnoTo.Channel.Positions.InchDetCalculatorIn(value1, this.ChannelIndex, !AlnoTo.Measure.Axes.AxData[this.ax1].Rotary);
                                    if (AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                        num8 /= 2.0;
                                    if (this.bRTL)
                                    {
                                        if (AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                        {
                                            num8 -= num15 / 2.0;
                                        }
                                        else
                                        {
                                            num8 -= num15;
                                        }
                                    }
                                }
                                if (AlnoTo.Measure.Axes.AxData[index2].Diam)
                                    a /= 2.0;
                                double num19 = a * Math.Cos(this.dRot) - num8 * Math.Sin(this.dRot);
                                if (AlnoTo.Measure.Axes.AxData[index2].Diam)
                                    num19 *= 2.0;
                                double num20 = num19 - (AlnoTo.Channel.Positions.AxPosAllData[index2].NullShift + AlnoTo.Channel.Positions.AxPosAllData[index2].NullSet);
                                if (!this.bRTL && this.formTypeActive == Params.FormTypeEnum.Lathe)
                                    num20 -= num13;
                                if (!this.bRTM && this.formTypeActive == Params.FormTypeEnum.Mill)
                                {
                                    if (AlnoTo.Measure.Axes.AxData[this.ax2].Diam && this.ax1 > -1 && !AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                    {
                                        num20 = num20 - num13 * Math.Cos(this.dRot) + num15 * 2.0 * Math.Sin(this.dRot);
                                    }
                                    else if (!AlnoTo.Measure.Axes.AxData[this.ax2].Diam && this.ax1 > -1 && AlnoTo.Measure.Axes.AxData[this.ax1].Diam)
                                    {
                                        num20 = num20 - num13 * Math.Cos(this.dRot) + num15 / 2.0 * Math.Sin(this.dRot);
                                    }
                                    else
                                    {
                                        num20 = num20 - num13 * Math.Cos(this.dRot) + num15 * Math.Sin(this.dRot);
                                    }
                                }
                                a = num20;
                            }
                            newValue = a;
                            bRotated = true;
                        }
                    }
                }
                if (!bRotated)
                    this.PosAbs.SetRotValue(localAxisIndex, (byte)0, 0.0);
                double circVal = AlnoTo.Measure.Axes.AxData[index2].CircVal;
                if (circVal > 0.0)
                {
                    newValue %= circVal;
                    if (newValue < 0.0)
                        newValue += circVal;
                }
                int num16 = 0;
                if (num7 != 0.0 || !this.bLathe)
                    num16 = this.tooloffsetnumber + 1;
                if (!this.bLathe && localAxisIndex != this.RefAxis)
                {
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        if (localAxisIndex != this.axLocX && localAxisIndex != this.axLocY && localAxisIndex != this.axLocZ)
                            num16 = 0;
                        else if ((localAxisIndex == this.axLocX || localAxisIndex == this.axLocY) && num7 == 0.0)
                            num16 = 0;
                    }
                    else
                        num16 = 0;
                }
                if (this.miwoffCorrAct.Checked && this.bStateWork && !this.bLathe && index2 > -1)
                {
                    num16 = AlnoTo.Channel.Positions.AxPosAllData[index2].LengthCellNr;
                    if (this.c5DTyp != '0' && (localAxisIndex == this.axLocX || localAxisIndex == this.axLocY || localAxisIndex == this.axLocZ))
                    {
                        if (num16 == 0)
                            num16 = num12;
                        num7 = AlnoTo.Channel.Positions.AxPosAllData[index2].DynLengthCorr;
                    }
                }
                this.PosAbs.SetHValue(localAxisIndex, num16, num7, true);
                this.PosAbs.SetValue(localAxisIndex, newValue);
                if (this.AbsPos.ContainsKey(localAxisIndex))
                    this.AbsPos.Remove(localAxisIndex);
                this.AbsPos.Add(localAxisIndex, newValue);
            }
        }

        private int GetCorrectionAxis(int globalAxis)
        {
            long num = 0;
            TypeCode typeCode = TypeCode.Empty;
            int correctionAxis = -1;
            if (AlnoTo.Direct.Parameters.Params.GetInt64(103U, (uint)globalAxis, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref num, ref typeCode) >= 0 && !((long)(num - 1L) > 6L))
            {
                switch (num - 1L)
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

        private double GetSecondCorrection(int axis, int globalTool, int localTool, ref int wayValue)
        {
            double num = 0.0;
            wayValue = 1;
            if (axis > -1 && axis < 3)
            {
                wayValue = AlnoTo.Channel.State.ChMemState[base.ChannelIndex].SecCorrX;
                if (axis == 1)
                    wayValue = AlnoTo.Channel.State.ChMemState[base.ChannelIndex].SecCorrY;
                if (axis == 2)
                    wayValue = AlnoTo.Channel.State.ChMemState[base.ChannelIndex].SecCorrZ;
                if (wayValue != 0 && globalTool > -1)
                {
                    if (TelmeDor.Config.NewSaveToFram)
                        num = COffsetInterface.ToolOffsetTurn.Geom[base.ChannelIndex, localTool, axis, false];
                    else
                        num = COffsetInterface.ToolOffsetTurn.Geom[-1, globalTool, axis, false];
                }
                if (wayValue == 0)
                    wayValue = 1;
            }
            return num;
        }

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

        private void miwoffclose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FWoff_Activated(object sender, EventArgs e)
        {
        }

        private void FWoff_Click(object sender, EventArgs e)
        {
            this.AllControlsDeselect(false);
        }

    }
}
