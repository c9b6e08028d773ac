/*
 * Computes the position of one axis in the coordinates of a work offset from the live machine
 * position. A rotary axis is only shifted by its work offset and wrapped into one turn. Any other
 * axis has the work offset, the entry at index -1 of the same table, an optional dynamic sum
 * offset and the mill or turning tool correction subtracted; when the work offset carries a
 * rotation, the result is turned together with the partner axis of that plane. Shared tables come
 * from COffsetInterface and live values from AlnoTo, and the method calls itself for the channel's
 * rotary axes.
 */
using System;
using AlnoTo;
using System.Linq;
using System.Windows.Forms;

namespace CynoNex
{
    public static partial class COffset
    {
        #region Methods

        /// <summary> Calculates absolute value of positions. Used for calculating lengths of probes automatically.</summary>
        /// <param name="globalAxis">Axis index</param>
        /// <param name="workNr">Work offset that should be used in the calc</param>
        /// <param name="toolOffsNr">Tool offset that should be used in the calculation</param>
        /// <returns>Absolute value of given global axis</returns>

        private static double CalcAbsValue(int chInd, int globalAxis, int workNr, AlnoTo.Parameters.Params.FormTypeEnum fType, int toolOffsNr, int toolOffsNrWear, bool bWithActToolLength, int RefAxis)
        {
            double absVal = 0.0;

            // An index below 0 or above NumberOfAxes returns 0.0 at once, so every later use of
            // globalAxis as an index is at least 0.
            if (globalAxis < 0 || globalAxis > AlnoTo.Direct.Config.NumberOfAxes)
            {
                return absVal;
            }

            // Rotary axes skip tool and rotation handling: the result is the machine actual
            // position minus the workNr offset (none when workNr is negative), wrapped into one
            // turn when CircVal is positive.
            if (AlnoTo.Measure.Axes.AxData[globalAxis].Rotary)
            {
                double Offset = 0;

                if (workNr > -1)
                {
                    Offset = COffsetInterface.WorkOffset.Offset[workNr, globalAxis];
                }
                absVal = AlnoTo.Channel.Positions.AxPosAllData[globalAxis].Machine_ActPos - Offset;
                double CVal = AlnoTo.Measure.Axes.AxData[globalAxis].CircVal;
                if (CVal > 0)
                {
                    // C# % keeps the sign of the dividend, so a negative remainder is lifted by
                    // one CircVal: position -30, no offset and CircVal 360 give -30 % 360 = -30
                    // and then 330.
                    absVal %= CVal;
                    if (absVal < 0)
                    {
                        absVal += CVal;
                    }
                }
                return absVal;
            }

            bool bPosOffset = true; //Test
            int bPosOffsetinit;
            double CalcCorrection;
            double CalcCorrectionTol;
            int AX1ToRot, AX2ToRot, AX1Source, AX2Source, AX3Source;
            int AxInd1, AxInd2;
            bool bPosOffsetSys = true;
            bool bMachinePos = false;

            int iAxH1, iAxH2, iAxH3, iAxRot1, iAxRot2;

            CalcCorrection = 0;
            CalcCorrectionTol = 0;
            // bPosOffsetinit is 1 here, so the rotation lookup below runs whenever workNr is 0 or
            // more; AX1ToRot, AX2ToRot, AxInd1 and AxInd2 stay -1 unless a non-zero rotation is
            // found.
            bPosOffsetinit = 1;
            double DomPosOffs = 0;

            bool bToolPercent = true;
            /* For the first we sort out the axes that have to be considered. We also check if axes are
* involved in square offset or rotation. Then, the program calcualtes the corrected positions
* for all combined axes 
*/
            AX1ToRot = -1;
            AX2ToRot = -1;
            AX1Source = -1;
            AX2Source = -1;
            AX3Source = -1;

            AxInd1 = -1;
            AxInd2 = -1;

            // Global indices of the channel's three main linear axes; -1 means the axis is not
            // set, and only set axes are converted to channel-local indices, so AX*Source stays -1
            // otherwise.
            iAxH1 = AlnoTo.Parameters.Params.Channel[chInd].AxBaseX;      // 1. Geraden-Hauptachse            (i_X)
            iAxH2 = AlnoTo.Parameters.Params.Channel[chInd].AxBaseY;    // 2. Geraden-Hauptachse            (i_Y)
            iAxH3 = AlnoTo.Parameters.Params.Channel[chInd].AxBaseZ;      // 3. Geraden-Hauptachse            (i_Z)

            if (iAxH1 > -1)
            {
                AX1Source = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(iAxH1, chInd);
            }
            if (iAxH2 > -1)
            {
                AX2Source = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(iAxH2, chInd);
            }
            if (iAxH3 > -1)
            {
                AX3Source = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(iAxH3, chInd);
            }

            // Global indices of the channel's two rotary axes, used for the dynamic offset below,
            // where iAxRot1 may be cleared to -1.
            iAxRot1 = AlnoTo.Parameters.Params.Channel[chInd].AxRot1;
            iAxRot2 = AlnoTo.Parameters.Params.Channel[chInd].AxRot2;

            bool bToolState = false;
            int iToolLenVersel = 1;

            // Tool numbers arrive 1-based with the sign as a flag: -3 becomes index 2 with
            // bToolState set and iToolLenVersel -1, while 3 becomes index 2 with sign +1; 0
            // becomes -1.
            if (toolOffsNr < 0)
            {
                bToolState = true;
                toolOffsNr = (-1) * toolOffsNr - 1;
                iToolLenVersel = -1;
            }
            else
            {
                toolOffsNr -= 1;
            }

            // The wear number gets the same 1-based to 0-based conversion, but its sign is dropped
            // and not recorded.
            if (toolOffsNrWear < 0)
            {
                toolOffsNrWear = (-1) * toolOffsNrWear - 1;
            }
            else
            {
                toolOffsNrWear -= 1;
            }


            if (bPosOffsetinit != 0)
            {
                if (workNr >= 0)
                {
                    DomPosOffs = 0;
                    double val;
                    int RotOffsetInd;

                    // Reads the three rotation entries of the work offset in order 0, 1, 2 and
                    // stops at the first non-zero one; when all are 0 the loop ends with val 0 and
                    // no rotation is used. Only one rotation is taken even if several are set.
                    for (RotOffsetInd = 0, val = 0; RotOffsetInd < 3; RotOffsetInd++)
                    {
                        val = COffsetInterface.WorkOffset.Rotate[chInd, workNr, RotOffsetInd];
                        if (val != 0)
                        {
                            break;
                        }
                    }
                    if (val != 0)
                    {
                        // The angle is divided by 180 and multiplied by PIvalue, the unit Math.Cos
                        // and Math.Sin take later. Entry 0 pairs X with Y, entry 1 Z with X and
                        // entry 2 Y with Z; AxInd holds the global and AX*ToRot the local index of
                        // each axis in the pair.
                        DomPosOffs = val / 180.0 * PIvalue;

                        if (RotOffsetInd == 0)
                        {
                            AxInd1 = iAxH1;
                            AxInd2 = iAxH2;
                            AX1ToRot = AX1Source;
                            AX2ToRot = AX2Source;
                        }
                        if (RotOffsetInd == 1)
                        {
                            AxInd1 = iAxH3;
                            AxInd2 = iAxH1;
                            AX1ToRot = AX3Source;
                            AX2ToRot = AX1Source;
                        }
                        if (RotOffsetInd == 2)
                        {
                            AxInd1 = iAxH2;
                            AxInd2 = iAxH3;
                            AX1ToRot = AX2Source;
                            AX2ToRot = AX3Source;
                        }
                    }
                    else { DomPosOffs = 0; }
                }
                else { DomPosOffs = 0; }
            }
            else { DomPosOffs = 0; }

            bool bCorrSumOffset = false;
            bool bType = false;

            // Machine parameters are read only when a rotation is active, because bType and
            // bCorrSumOffset are used only in the rotated path; a value counts only when GetInt64
            // returns 0 or more.
            if (DomPosOffs != 0)
            {
                /* Here we want to check if we read through the 3D/6D machine data. We need to know if we want to 
* correct toollength in view of geometry only or not.
*/

                long val = 0;
                System.TypeCode typecode = TypeCode.Empty;
                if (fType == AlnoTo.Parameters.Params.FormTypeEnum.Lathe &&
                    AlnoTo.Direct.Parameters.Params.GetInt64(1414, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref val, ref typecode) >= 0)
                {
                    // Lathe: bit 7 of parameter 1414 decides whether the turning correction is
                    // taken off before the rotation (set) or afterwards unrotated (clear); val
                    // 0x80 sets bType.
                    bType = (val & (1 << 7)) != 0;
                }
                if (fType == AlnoTo.Parameters.Params.FormTypeEnum.Mill &&
                    AlnoTo.Direct.Parameters.Params.GetInt64(1416, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref val, ref typecode) >= 0)
                {
                    // Mill: bit 3 of parameter 1416 decides whether the tool length is taken off
                    // before the rotation (set) or its rotated parts afterwards (clear); val 0x08
                    // sets bCorrSumOffset.
                    bCorrSumOffset = (val & (1 << 3)) != 0;
                }
            }

            int Axis = 0;
            CMatrixVector SumOffsUpdated = new CMatrixVector();
            bool bCondition;
            // The dynamic sum offset applies only when the channel has it enabled and workNr is
            // strictly greater than nrSubWork + 5; otherwise SumOffsUpdated is cleared and adds
            // nothing.
            bCondition = COffsetInterface.EnabledDynamicWorkOffset[chInd] && (workNr > (nrSubWork + 5));
            if (bCondition)
            {
                double AbsValAX1ToRot = 0, AbsValAX2ToRot = 0;
                // A rotary axis is read only when its index is valid and it belongs to this
                // channel. With bMachinePos false and bPosOffsetSys true as set above, only the
                // recursive call runs, and it goes no deeper because a rotary axis leaves through
                // the early return at the top.
                if ((iAxRot1 >= 0) && (iAxRot1 < AlnoTo.Direct.Config.NumberOfAxes))
                {
                    if (AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(iAxRot1, chInd) > -1)
                    {
                        if (!bMachinePos)
                        {
                            if (AlnoTo.Measure.Axes.AxData[iAxRot1].Rotary)
                            {
                                // Tool numbers are rebuilt in 1-based signed form, (2 + 1) * -1 =
                                // -3, so the callee decodes them as this call did; the wear number
                                // takes the tool number's sign.
                                AbsValAX1ToRot = CalcAbsValue(chInd, iAxRot1, workNr, fType, (toolOffsNr + 1) * iToolLenVersel, (toolOffsNrWear + 1) * iToolLenVersel, bWithActToolLength, RefAxis);
                            }
                            if (!bPosOffsetSys)
                            {
                                AbsValAX1ToRot -= COffsetInterface.WorkOffset.Offset[-1, iAxRot1];
                            }
                            /* This is probably not incredibly accurate (from the viewpoint of the value calculated at the time the probing operation was executed)
* but a change in the zero offset, work offset and tool corrections are not to be expected in the course
* of the probing process.
*/
                        }
                        else
                        {
                            AbsValAX1ToRot = AlnoTo.Channel.Positions.AxPosAllData[iAxRot1].Machine_ActPos;
                        }
                    }
                }
                if ((iAxRot2 >= 0) && (iAxRot2 < AlnoTo.Direct.Config.NumberOfAxes))
                {
                    if (AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(iAxRot2, chInd) > -1)
                    {
                        if (!bMachinePos)
                        {
                            if (AlnoTo.Measure.Axes.AxData[iAxRot2].Rotary)
                            {
                                AbsValAX2ToRot = CalcAbsValue(chInd, iAxRot2, workNr, fType, (toolOffsNr + 1) * iToolLenVersel, (toolOffsNrWear + 1) * iToolLenVersel, bWithActToolLength, RefAxis);
                            }
                            if (!bPosOffsetSys)
                            {
                                AbsValAX2ToRot -= COffsetInterface.WorkOffset.Offset[-1, iAxRot2];
                            }
                            /* This is probably not incredibly accurate (from the viewpoint of the value calculated at the time the probing operation was executed)
* but a change in the zero offset, work offset and tool corrections are not to be expected in the course
* of the probing process.
*/
                        }
                        else
                        {
                            AbsValAX2ToRot = AlnoTo.Channel.Positions.AxPosAllData[iAxRot2].Machine_ActPos;
                        }
                    }
                }
                CMatrix myOffsetMat = new CMatrix();
                CMatrix myOffsetMat2 = new CMatrix();

                CMatrixVector CorrectMachDataVecOffset = new CMatrixVector();
                CMatrixVector CorrectMechDataVecRot = new CMatrixVector();

                char type = '0';
                bool nonLinearCorrSys = false, nonLinearCorrTool = false;
                double CorectorValueAbsRot1 = 0;
                double CorectorValueAbsRot2 = 0;
                double CorrectorValueAbsRot1 = 0;
                double CorrectorValueAbsRot2 = 0;
                double CorrectorValueAbsRot3 = 0;
                double CorrectorValueAbsRot1Tool = 0;
                double CorrectorValueAbsRot2Tool = 0;
                double CorrectorValueAbsRot3Tool = 0;

                int sysMasterAx = -1;
                int toolMasterAx = -1;

                double sysMasterAxPos = 0;
                double toolMasterAxPos = 0;

                // Reads the channel's dynamic-offset setup from machine parameters; a value whose
                // read fails keeps its default: type stays '0', and master axes, angles and
                // corrector values become 0.
                if (COffsetInterface.EnabledDynamicWorkOffset[chInd])
                {
                    long val = 0;
                    System.TypeCode typecode = TypeCode.Empty;
                    double valD = 0;
                    // Only 1, 2 and 3 set type; any other value leaves '0', for which neither
                    // branch below runs and SumOffsUpdated keeps the vector created above.
                    if (AlnoTo.Direct.Parameters.Params.GetInt64(3200, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref val, ref typecode) >= 0)
                    {
                        if (val == 1)
                        {
                            type = '1';
                        }
                        if (val == 2)
                        {
                            type = '2';
                        }
                        if (val == 3)
                        {
                            type = '3';
                        }
                    }
                    //DM1: this flag determines the reference system
                    int sysDataInd = 0;
                    AlnoTo.Direct.Parameters.Params.GetInt64(3201, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref val, ref typecode);
                    if (AlnoTo.Direct.Parameters.Params.GetInt64(3205, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref val, ref typecode) >= 0)
                    {
                        sysMasterAx = (int)val;
                    }
                    else
                        sysMasterAx = 0;

                    // Only type '2' uses the first rotary axis, so iAxRot1 is cleared for every
                    // other type.
                    if (type != '2')
                    {
                        iAxRot1 = -1;
                    }

                    if (AlnoTo.Direct.Parameters.Params.GetInt64(3209, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref val, ref typecode) >= 0)
                    {
                        toolMasterAx = (int)val;
                    }
                    else
                        toolMasterAx = 0;

                    // Master-axis angles are divided by 180 and multiplied by PIvalue like the
                    // rotation angle above.
                    if (AlnoTo.Direct.Parameters.Params.GetDouble(3206, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valD) >= 0)
                    {
                        sysMasterAxPos = valD / 180.0 * PIvalue;
                    }
                    else
                        sysMasterAxPos = 0;

                    if (AlnoTo.Direct.Parameters.Params.GetDouble(3207, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valD) >= 0)
                    {
                        CorrectorValueAbsRot2 = valD / 180.0;
                    }

                    if (AlnoTo.Direct.Parameters.Params.GetDouble(3210, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valD) >= 0)
                    {
                        toolMasterAxPos = valD / 180.0 * PIvalue;
                    }
                    else
                        toolMasterAxPos = 0;

                    if (AlnoTo.Direct.Parameters.Params.GetDouble(3211, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valD) >= 0)
                    {
                        CorrectorValueAbsRot2Tool = valD / 180.0;
                    }
                    // Bits 2 and 3 of parameter 3212 give nonLinearCorrSys and nonLinearCorrTool,
                    // which CalcMatrix receives; val 0x0C sets both.
                    if (AlnoTo.Direct.Parameters.Params.GetInt64(3212, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref val, ref typecode) >= 0)
                    {
                        nonLinearCorrSys = ((val & (1 << 2)) != 0);
                        nonLinearCorrTool = ((val & (1 << 3)) != 0);
                    }

                    // Parameters 3213 to 3215 fill the task vector and 3216 to 3218 the tool
                    // vector, in that order as the three constructor arguments.
                    if (AlnoTo.Direct.Parameters.Params.GetDouble(3213, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valD) >= 0)
                    {
                        CorrectorValueAbsRot3 = valD;
                    }
                    else
                        CorrectorValueAbsRot3 = 0;

                    if (AlnoTo.Direct.Parameters.Params.GetDouble(3214, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valD) >= 0)
                    {
                        CorrectorValueAbsRot1 = valD;
                    }
                    else
                        CorrectorValueAbsRot1 = 0;

                    if (AlnoTo.Direct.Parameters.Params.GetDouble(3215, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valD) >= 0)
                    {
                        CorrectorValueAbsRot2 = valD;
                    }
                    else
                        CorrectorValueAbsRot2 = 0;

                    if (AlnoTo.Direct.Parameters.Params.GetDouble(3216, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valD) >= 0)
                    {
                        CorrectorValueAbsRot3Tool = valD;
                    }
                    else
                        CorrectorValueAbsRot3Tool = 0;

                    if (AlnoTo.Direct.Parameters.Params.GetDouble(3217, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valD) >= 0)
                    {
                        CorrectorValueAbsRot1Tool = valD;
                    }
                    else
                        CorrectorValueAbsRot1Tool = 0;

                    if (AlnoTo.Direct.Parameters.Params.GetDouble(3218, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valD) >= 0)
                    {
                        CorrectorValueAbsRot2Tool = valD;
                    }
                    else
                        CorrectorValueAbsRot2Tool = 0;
                }

                // Type '2': each rotary offset is the workNr entry plus the -1 entry of the
                // work-offset table for that axis, or 0 when the axis is not valid. CalcMatrix
                // fills myOffsetMat from these and the flags, master axes and positions, and the
                // sum offset is myOffsetMat times the tool vector plus the task vector.
                if (type == '2')
                {
                    CMatrixVector task = new CMatrixVector(CorrectorValueAbsRot3, CorrectorValueAbsRot1, CorrectorValueAbsRot2);
                    CMatrixVector tool = new CMatrixVector(CorrectorValueAbsRot3Tool, CorrectorValueAbsRot1Tool, CorrectorValueAbsRot2Tool);
                    if ((iAxRot1 >= 0) && (iAxRot1 < AlnoTo.Direct.Config.NumberOfAxes))
                    {
                        CorectorValueAbsRot1 = COffsetInterface.WorkOffset.Offset[workNr, iAxRot1];
                        CorectorValueAbsRot1 += COffsetInterface.WorkOffset.Offset[-1, iAxRot1];
                    }
                    else
                    {
                        CorectorValueAbsRot1 = 0;
                    }
                    if ((iAxRot2 >= 0) && (iAxRot2 < AlnoTo.Direct.Config.NumberOfAxes))
                    {
                        CorectorValueAbsRot2 = COffsetInterface.WorkOffset.Offset[workNr, iAxRot2];
                        CorectorValueAbsRot2 += COffsetInterface.WorkOffset.Offset[-1, iAxRot2];

                    }
                    else
                    {
                        CorectorValueAbsRot2 = 0;
                    }
                    
                    CalcMatrix(CorectorValueAbsRot1, CorectorValueAbsRot2, nonLinearCorrSys, nonLinearCorrTool, sysMasterAx, toolMasterAx, sysMasterAxPos, toolMasterAxPos, ref myOffsetMat, ref myOffsetMat2);

                    SumOffsUpdated = myOffsetMat * tool + task;
                }

                if (type == '3')
                {
                    // Type '3': the task vector is taken as it stands, so the first component
                    // comes from parameter 3213, the second from 3214 and the third from 3215.
                    CMatrixVector task = new CMatrixVector(CorrectorValueAbsRot3, CorrectorValueAbsRot1, CorrectorValueAbsRot2);

                    if ((iAxRot2 >= 0) && (iAxRot2 < AlnoTo.Direct.Config.NumberOfAxes))
                    {
                        CorectorValueAbsRot2 = COffsetInterface.WorkOffset.Offset[workNr, iAxRot2];
                        CorectorValueAbsRot2 += COffsetInterface.WorkOffset.Offset[-1, iAxRot2];
                    }
                    else
                    {
                        CorectorValueAbsRot2 = 0;
                    }
                    SumOffsUpdated = task;

                }
            }
            else
            {
                SumOffsUpdated.Clear();
            }



            // Global number of the tool offset, used to index the shared table and as the -1 check
            // that a tool is set.
            int toolOffsNrGlobal = CalGlobalToolOffsetNumber(chInd, toolOffsNr, fType);

            double WorkOffsetAbs = 0;
            double WorkOffsetSumOffs = 0.0;
            // Picks the sum-offset component that matches the axis: X for the first main axis, Y
            // for the second and Z for the third; any other axis gets 0.
            if (bCondition && (globalAxis > -1))
            {
                if (globalAxis == iAxH1) WorkOffsetSumOffs = SumOffsUpdated.X;
                if (globalAxis == iAxH2) WorkOffsetSumOffs = SumOffsUpdated.Y;
                if (globalAxis == iAxH3) WorkOffsetSumOffs = SumOffsUpdated.Z;
            }
            // Channel-local index of the axis, compared with RefAxis: on a mill only the axis
            // equal to RefAxis receives the tool length.
            Axis = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(globalAxis, chInd);
            double toolOffsetMill, toolOffsetTurn;

            toolOffsetMill = 0;
            toolOffsetTurn = 0;
            if (fType == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
            {
                if (globalAxis == -1)
                {
                    return 0;
                }

                if (Axis == RefAxis)
                {
                    if (workNr > -1)
                    {
                        WorkOffsetAbs = COffsetInterface.WorkOffset.Offset[workNr, globalAxis];
                    }
                    if (toolOffsNrGlobal > -1)
                    {
                        // NewSaveToFram selects the table layout: per channel with the local tool
                        // index, or the shared table at row -1 with the global tool number. The
                        // length is geometry plus wear, negated when the tool number came in
                        // negative.
                        if (TelmeDor.Config.NewSaveToFram)
                        {
                            toolOffsetMill = ((double)(COffsetInterface.ToolOffsetMill.LGeom[chInd, toolOffsNr] + COffsetInterface.ToolOffsetMill.LWear[chInd, toolOffsNr]));
                        }
                        else
                        {
                            toolOffsetMill = ((double)(COffsetInterface.ToolOffsetMill.LGeom[-1, toolOffsNrGlobal] + COffsetInterface.ToolOffsetMill.LWear[-1, toolOffsNrGlobal]));
                        }

                        if (bToolState == true)
                        {
                            toolOffsetMill = toolOffsetMill * (-1);
                        }
                        CalcCorrection = toolOffsetMill;
                    }
                }
                else
                {
                    // Axes other than RefAxis get only the work offset, no tool length.
                    if (workNr > -1)
                    {
                        WorkOffsetAbs = COffsetInterface.WorkOffset.Offset[workNr, globalAxis];
                    }
                }

                // The -1 entry of the work-offset table is added for every axis, even when workNr
                // selects no entry.
                WorkOffsetAbs += COffsetInterface.WorkOffset.Offset[-1, globalAxis];
            }
            else
            if (fType == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
            {

                // Lathe: the axis is mapped to a correction axis 0 to 2; GetSecondCorrection
                // returns an extra turning correction and may change iToolLenVersel2, the sign
                // applied to the whole correction below.
                int AxCorInd = GetCorrectionAxis(globalAxis);
                if (AxCorInd > 2)
                    AxCorInd = -1; //turntool: only correction axes X, Y and Z are processed! Others are ignored!
                int iToolLenVersel2 = 1;

                toolOffsetTurn = GetSecondCorrection(chInd, AxCorInd, toolOffsNrGlobal, toolOffsNr, ref iToolLenVersel2);
                int toolOffsNrWearn = CalGlobalToolOffsetNumber(chInd, toolOffsNrWear, fType);

                // The Lathe branch reads the workNr entry for workNr > -2, while the Mill branch
                // does so only for workNr > -1.
                if (workNr > -2)
                {
                    if (globalAxis != -1)
                    {
                        WorkOffsetAbs = COffsetInterface.WorkOffset.Offset[workNr, globalAxis];
                    }
                }
                WorkOffsetAbs += COffsetInterface.WorkOffset.Offset[-1, globalAxis];

                double Geom = 0.0;
                double Wear = 0.0;
                // Geometry and wear are read only for a correction axis 0 to 2; for -1 both stay 0
                // and only the second correction counts.
                if (AxCorInd != -1)
                {
                    if (toolOffsNrGlobal > -1)
                    {
                        if (TelmeDor.Config.NewSaveToFram)
                        {
                            Geom = COffsetInterface.ToolOffsetTurn.Geom[chInd, toolOffsNr, AxCorInd, bToolPercent];
                        }
                        else
                        {
                            Geom = COffsetInterface.ToolOffsetTurn.Geom[-1, toolOffsNrGlobal, AxCorInd, bToolPercent];
                        }
                        
                    }
                    // Wear uses the wear number: its global form for the shared table and its
                    // local index for the per-channel table.
                    if (toolOffsNrWearn > -1)
                    {
                        if (TelmeDor.Config.NewSaveToFram)
                        {
                            Wear = COffsetInterface.ToolOffsetTurn.Wear[chInd, toolOffsNrWear, AxCorInd, bToolPercent];
                        }
                        else
                        {
                            Wear = COffsetInterface.ToolOffsetTurn.Wear[-1, toolOffsNrWearn, AxCorInd, bToolPercent];
                        }
                    }
                }

                // Geometry 10, second correction 0.5, wear -0.2 and sign +1 add 10.3 to
                // CalcCorrection; the bToolState sign is not used on a lathe.
                CalcCorrection += (Geom + toolOffsetTurn + Wear) * iToolLenVersel2;

            }
            // Diameter axes double the correction: 1.5 becomes 3.0.
            if ((globalAxis > -1) && (AlnoTo.Measure.Axes.AxData[globalAxis].Diam))
            {
                CalcCorrection *= 2.0;
            }

            // With bWithActToolLength the axis's live DynLengthCorr replaces all tool correction
            // computed above, and the doubling does not apply to it.
            if (bWithActToolLength)
            {
                if (globalAxis > -1)
                {
                    CalcCorrection = AlnoTo.Channel.Positions.AxPosAllData[globalAxis].DynLengthCorr;
                }
                else
                {
                    CalcCorrection = 0;
                }
            }

            // On a diameter axis the work offset is doubled as well, before it enters the result.
            if (AlnoTo.Measure.Axes.AxData[globalAxis].Diam)
            {
                WorkOffsetAbs *= 2.0;
            }
            if ((globalAxis > -1) && (AlnoTo.Measure.Axes.AxData[globalAxis].Diam))
            {
                toolOffsetTurn *= 2.0;
            }
            // Unrotated result: machine actual position minus the summed offsets passed through
            // InchDetCalculatorIn with the linear-axis flag. If InchDetCalculatorIn returns its
            // input unchanged, position 250, work offset 100, sum offset 0 and correction 50 give
            // 100.
            absVal = AlnoTo.Channel.Positions.AxPosAllData[globalAxis].Machine_ActPos - AlnoTo.Channel.Positions.InchDetCalculatorIn(WorkOffsetAbs + WorkOffsetSumOffs + CalcCorrection, chInd, !AlnoTo.Measure.Axes.AxData[globalAxis].Rotary);
            // The same value without the tool correction; the rotated path starts from it and
            // handles the correction by itself.
            CalcCorrectionTol = AlnoTo.Channel.Positions.AxPosAllData[globalAxis].Machine_ActPos - AlnoTo.Channel.Positions.InchDetCalculatorIn(WorkOffsetAbs + WorkOffsetSumOffs, chInd, !AlnoTo.Measure.Axes.AxData[globalAxis].Rotary);
            // Rotation applies only to the two axes of the rotated plane and only with a non-zero
            // angle; any other axis keeps the value above until the final wrap.
            if ((((globalAxis == AxInd1) || (globalAxis == AxInd2)) && (DomPosOffs != 0)) && bPosOffset)
            {
                double NextValPos = 0, NextValStepOffset = 0, SecorrectT = 0;
                double absValtemp = CalcCorrectionTol;

                // For the first axis of the plane, the partner AxInd2 is evaluated the same way,
                // giving NextValPos, its position after work offsets, and NextValStepOffset, its
                // tool correction.
                if (globalAxis == AxInd1)
                {
                    if (AxInd2 > -1)
                    {
                        double WorkOffsetAbs2 = 0;
                        if (fType == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
                        {
                            // With bCorrSumOffset set, the tool length of this axis is taken off
                            // before rotating.
                            if (bCorrSumOffset) absValtemp -= CalcCorrection;

                            // The partner gets the mill tool length only when its local index
                            // equals RefAxis, the same rule as for the axis itself.
                            if (AX2ToRot == RefAxis)
                            {
                                if (workNr > -1)
                                {
                                    WorkOffsetAbs2 = COffsetInterface.WorkOffset.Offset[workNr, AxInd2];
                                }
                                if (toolOffsNrGlobal > -1)
                                {
                                    if (TelmeDor.Config.NewSaveToFram)
                                    {
                                        SecorrectT = ((double)(COffsetInterface.ToolOffsetMill.LGeom[chInd, toolOffsNr] + COffsetInterface.ToolOffsetMill.LWear[chInd, toolOffsNr]));
                                    }
                                    else
                                    {
                                        SecorrectT = ((double)(COffsetInterface.ToolOffsetMill.LGeom[-1, toolOffsNrGlobal] + COffsetInterface.ToolOffsetMill.LWear[-1, toolOffsNrGlobal]));
                                    }
                                    if (bToolState == true)
                                    {
                                        SecorrectT = SecorrectT * (-1);
                                    }
                                    NextValStepOffset = SecorrectT;
                                    if (bCorrSumOffset) NextValPos -= NextValStepOffset;
                                }
                            }
                            else
                            {
                                if (workNr > -1)
                                {
                                    WorkOffsetAbs2 = COffsetInterface.WorkOffset.Offset[workNr, AxInd2];
                                }
                            }

                            // As for the axis itself, the -1 work-offset entry is added to the
                            // partner in every case.
                            WorkOffsetAbs2 += COffsetInterface.WorkOffset.Offset[-1, AxInd2];
                        }
                        else
                        if (fType == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                        {
                            // With bType set, the turning correction of this axis is taken off
                            // before rotating.
                            if (bType) absValtemp -= CalcCorrection;

                            int AxCorInd = GetCorrectionAxis(AxInd2);
                            if (AxCorInd > 2)
                                AxCorInd = -1; //turntool: only correction axes X, Y and Z are processed! Others are ignored!
                            int iToolLenVersel2 = 1;

                            // The partner's turning correction is built from the same sources as
                            // the axis's own: second correction, geometry and wear of its
                            // correction axis, times the returned sign.
                            SecorrectT = GetSecondCorrection(chInd, AxCorInd, toolOffsNrGlobal, toolOffsNr, ref iToolLenVersel2);
                            int toolOffsNrWearn = CalGlobalToolOffsetNumber(chInd, toolOffsNrWear, fType);

                            if (workNr > -2)
                            {
                                if (AxInd2 != -1)
                                {
                                    WorkOffsetAbs2 = COffsetInterface.WorkOffset.Offset[workNr, AxInd2];
                                }
                            }
                            WorkOffsetAbs2 += COffsetInterface.WorkOffset.Offset[-1, AxInd2];
                            double Geom = 0.0;
                            double Wear = 0.0;
                            if (AxCorInd != -1)
                            {
                                if (toolOffsNrGlobal > -1)
                                {
                                    if (TelmeDor.Config.NewSaveToFram)
                                    {
                                        Geom = COffsetInterface.ToolOffsetTurn.Geom[chInd, toolOffsNr, AxCorInd, bToolPercent];
                                    }
                                    else
                                    {
                                        Geom = COffsetInterface.ToolOffsetTurn.Geom[-1, toolOffsNrGlobal, AxCorInd, bToolPercent];
                                    }

                                }
                                if (toolOffsNrWearn > -1)
                                {
                                    if (TelmeDor.Config.NewSaveToFram)
                                    {
                                        Wear = COffsetInterface.ToolOffsetTurn.Wear[chInd, toolOffsNrWear, AxCorInd, bToolPercent];
                                    }
                                    else
                                    {
                                        Wear = COffsetInterface.ToolOffsetTurn.Wear[-1, toolOffsNrWearn, AxCorInd, bToolPercent];
                                    }
                                }
                            }

                            NextValStepOffset += (Geom + SecorrectT + Wear) * iToolLenVersel2;

                        }
                        // The partner's correction is doubled on a diameter axis and replaced by
                        // its DynLengthCorr under bWithActToolLength, as for the axis itself.
                        if ((AxInd2 > -1) && (AlnoTo.Measure.Axes.AxData[AxInd2].Diam))
                        {
                            NextValStepOffset *= 2.0;
                        }
                        if (bWithActToolLength)
                        {
                            if (AxInd2 > -1)
                            {
                                NextValStepOffset = AlnoTo.Channel.Positions.AxPosAllData[AxInd2].DynLengthCorr;
                            }
                            else
                            {
                                NextValStepOffset = 0;
                            }
                        }
                        if (AlnoTo.Measure.Axes.AxData[AxInd2].Diam)
                        {
                            WorkOffsetAbs2 *= 2.0;
                        }
                        if ((AxInd2 > -1) && (AlnoTo.Measure.Axes.AxData[AxInd2].Diam))
                        {
                            SecorrectT *= 2.0;
                        }
                        // Partner position after its work offsets, halved on a diameter axis so
                        // both axes are rotated as radius values.
                        NextValPos = AlnoTo.Channel.Positions.AxPosAllData[AxInd2].Machine_ActPos - AlnoTo.Channel.Positions.InchDetCalculatorIn(WorkOffsetAbs2, chInd, !AlnoTo.Measure.Axes.AxData[AxInd2].Rotary);
                        if (AlnoTo.Measure.Axes.AxData[AxInd2].Diam)
                        {
                            NextValPos /= 2.0;
                        }
                        // With bType set, the partner's correction is taken off too, halved on a
                        // diameter axis to match the halved position.
                        if (bType)
                        {
                            if (AlnoTo.Measure.Axes.AxData[AxInd2].Diam)
                            {
                                NextValPos -= NextValStepOffset / 2.0;
                            }
                            else
                            {
                                NextValPos -= NextValStepOffset;
                            }
                        }
                    }
                    // The axis itself is turned into a radius value for the rotation and doubled
                    // back afterwards.
                    if (AlnoTo.Measure.Axes.AxData[globalAxis].Diam)
                    {
                        absValtemp /= 2.0;
                    }

                    // Plane rotation for the first axis: a·cos + b·sin, with a this axis and b the
                    // partner. At 90° with a = 10 and b = 5 the result is about 5; at 30° with a =
                    // 10 and b = 0 it is 8.66.
                    absValtemp = (absValtemp * Math.Cos(DomPosOffs)) + (NextValPos * Math.Sin(DomPosOffs));
                    if (AlnoTo.Measure.Axes.AxData[globalAxis].Diam)
                    {
                        absValtemp *= 2.0;
                    }

                    // Only the rotated path subtracts the axis's NullShift and NullSet, after the
                    // rotation.
                    absValtemp -= AlnoTo.Channel.Positions.AxPosAllData[globalAxis].NullShift + AlnoTo.Channel.Positions.AxPosAllData[globalAxis].NullSet;
                    // Lathe with bType clear: the correction is subtracted unrotated after the
                    // rotation.
                    if (bType == false)
                    {
                        if (fType == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                        {
                            absValtemp -= CalcCorrection;
                        }
                    }
                    // Mill with bCorrSumOffset clear: the rotated parts of both tool lengths are
                    // subtracted. When only one of the two axes is a diameter axis, the partner's
                    // correction is scaled by 2 or 1/2 into this axis's unit, so a partner
                    // correction of 1.0 counts as 2.0 on a diameter axis.
                    if (bCorrSumOffset == false)
                    {
                        if (fType == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
                        {
                            if ((AlnoTo.Measure.Axes.AxData[globalAxis].Diam) && (AxInd2 > -1) && !(AlnoTo.Measure.Axes.AxData[AxInd2].Diam))
                            {
                                absValtemp = absValtemp - (CalcCorrection * Math.Cos(DomPosOffs)) - (NextValStepOffset * 2 * Math.Sin(DomPosOffs));
                            }
                            else
                            if (!(AlnoTo.Measure.Axes.AxData[globalAxis].Diam) && (AxInd2 > -1) && (AlnoTo.Measure.Axes.AxData[AxInd2].Diam))
                            {
                                absValtemp = absValtemp - (CalcCorrection * Math.Cos(DomPosOffs)) - (NextValStepOffset / 2 * Math.Sin(DomPosOffs));
                            }
                            else
                            {
                                absValtemp = absValtemp - (CalcCorrection * Math.Cos(DomPosOffs)) - (NextValStepOffset * Math.Sin(DomPosOffs));
                            }
                        }
                    }
                    absVal = absValtemp;
                }
                // Second axis of the plane: the same steps with AxInd1 as partner, but the sine
                // terms enter with the opposite sign.
                if (globalAxis == AxInd2)
                {
                    if (AxInd1 > -1)
                    {
                        double WorkOffsetAbs2 = 0;
                        if (fType == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
                        {
                            if (bCorrSumOffset) absValtemp -= CalcCorrection;
                            // The partner AxInd1 gets the mill tool length only when its local
                            // index equals RefAxis.
                            if (AX1ToRot == RefAxis)
                            {
                                if (workNr > -1)
                                {
                                    WorkOffsetAbs2 = COffsetInterface.WorkOffset.Offset[workNr, AxInd1];
                                }
                                if (toolOffsNrGlobal > -1)
                                {
                                    if (TelmeDor.Config.NewSaveToFram)
                                    {
                                        SecorrectT = ((double)(COffsetInterface.ToolOffsetMill.LGeom[chInd, toolOffsNr] + COffsetInterface.ToolOffsetMill.LWear[chInd, toolOffsNr]));
                                    }
                                    else
                                    {
                                        SecorrectT = ((double)(COffsetInterface.ToolOffsetMill.LGeom[-1, toolOffsNrGlobal] + COffsetInterface.ToolOffsetMill.LWear[-1, toolOffsNrGlobal]));
                                    }

                                    if (bToolState == true)
                                    {
                                        SecorrectT = SecorrectT * (-1);
                                    }
                                    NextValStepOffset = SecorrectT;
                                    if (bCorrSumOffset) NextValPos -= NextValStepOffset;
                                }
                            }
                            else
                            {
                                if (workNr > -1)
                                {
                                    WorkOffsetAbs2 = COffsetInterface.WorkOffset.Offset[workNr, AxInd1];
                                }
                            }

                            WorkOffsetAbs2 += COffsetInterface.WorkOffset.Offset[-1, AxInd1];
                        }
                        else
                        if (fType == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                        {
                            if (bType) absValtemp -= CalcCorrection;
                            int AxCorInd = GetCorrectionAxis(AxInd1);
                            if (AxCorInd > 2)
                                AxCorInd = -1; //turntool: only correction axes X, Y and Z are processed! Others are ignored!
                            int iToolLenVersel2 = 1;

                            // The partner's turning correction again combines second correction,
                            // geometry and wear, times the returned sign.
                            SecorrectT = GetSecondCorrection(chInd, AxCorInd, toolOffsNrGlobal, toolOffsNr, ref iToolLenVersel2);
                            int toolOffsNrWearn = CalGlobalToolOffsetNumber(chInd, toolOffsNrWear, fType);

                            if (workNr > -2)
                            {
                                if (AxInd1 != -1)
                                {
                                    WorkOffsetAbs2 = COffsetInterface.WorkOffset.Offset[workNr, AxInd1];
                                }
                            }
                            WorkOffsetAbs2 += COffsetInterface.WorkOffset.Offset[-1, AxInd1];
                            double Geom = 0.0;
                            double Wear = 0.0;
                            if (AxCorInd != -1)
                            {
                                if (toolOffsNrGlobal > -1)
                                {
                                    if (TelmeDor.Config.NewSaveToFram)
                                    {
                                        Geom = COffsetInterface.ToolOffsetTurn.Geom[chInd, toolOffsNr, AxCorInd, bToolPercent];
                                    }
                                    else
                                    {
                                        Geom = COffsetInterface.ToolOffsetTurn.Geom[-1, toolOffsNrGlobal, AxCorInd, bToolPercent];
                                    }

                                }
                                if (toolOffsNrWearn > -1)
                                {
                                    if (TelmeDor.Config.NewSaveToFram)
                                    {
                                        Wear = COffsetInterface.ToolOffsetTurn.Wear[chInd, toolOffsNrWear, AxCorInd, bToolPercent];
                                    }
                                    else
                                    {
                                        Wear = COffsetInterface.ToolOffsetTurn.Wear[-1, toolOffsNrWearn, AxCorInd, bToolPercent];
                                    }
                                }
                            }

                            NextValStepOffset += (Geom + SecorrectT + Wear) * iToolLenVersel2;

                        }
                        if ((AxInd1 > -1) && (AlnoTo.Measure.Axes.AxData[AxInd1].Diam))
                        {
                            NextValStepOffset *= 2.0;
                        }
                        if (bWithActToolLength)
                        {
                            if (AxInd1 > -1)
                            {
                                NextValStepOffset = AlnoTo.Channel.Positions.AxPosAllData[AxInd1].DynLengthCorr;
                            }
                            else
                            {
                                NextValStepOffset = 0;
                            }
                        }
                        if (AlnoTo.Measure.Axes.AxData[AxInd1].Diam)
                        {
                            WorkOffsetAbs2 *= 2.0;
                        }
                        if ((AxInd1 > -1) && (AlnoTo.Measure.Axes.AxData[AxInd1].Diam))
                        {
                            SecorrectT *= 2.0;
                        }
                        // Partner position after its work offsets, halved on a diameter axis as in
                        // the first-axis case.
                        NextValPos = AlnoTo.Channel.Positions.AxPosAllData[AxInd1].Machine_ActPos - AlnoTo.Channel.Positions.InchDetCalculatorIn(WorkOffsetAbs2, chInd, !AlnoTo.Measure.Axes.AxData[AxInd1].Rotary);
                        if (AlnoTo.Measure.Axes.AxData[AxInd1].Diam)
                        {
                            NextValPos /= 2.0;
                        }
                        if (bType)
                        {
                            if (AlnoTo.Measure.Axes.AxData[AxInd1].Diam)
                            {
                                NextValPos -= NextValStepOffset / 2.0;
                            }
                            else
                            {
                                NextValPos -= NextValStepOffset;
                            }
                        }
                    }
                    if (AlnoTo.Measure.Axes.AxData[globalAxis].Diam)
                    {
                        absValtemp /= 2.0;
                    }

                    // Plane rotation for the second axis: b·cos − a·sin, with b this axis and a
                    // the partner. At 90° with a = 10 and b = 5 the result is about −10; at 30°
                    // with a = 10 and b = 0 it is −5.
                    absValtemp = (absValtemp * Math.Cos(DomPosOffs)) - (NextValPos * Math.Sin(DomPosOffs));
                    if (AlnoTo.Measure.Axes.AxData[globalAxis].Diam)
                    {
                        absValtemp *= 2.0;
                    }

                    // NullShift and NullSet are removed after rotating, as for the first axis.
                    absValtemp -= AlnoTo.Channel.Positions.AxPosAllData[globalAxis].NullShift + AlnoTo.Channel.Positions.AxPosAllData[globalAxis].NullSet;
                    if (bType == false)
                    {
                        if (fType == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                        {
                            absValtemp -= CalcCorrection;
                        }
                    }
                    // Here the partner's rotated correction is added rather than subtracted,
                    // matching the − sin term of this axis's rotation.
                    if (bCorrSumOffset == false)
                    {
                        if (fType == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
                        {
                            if ((AlnoTo.Measure.Axes.AxData[globalAxis].Diam) && (AxInd1 > -1) && !(AlnoTo.Measure.Axes.AxData[AxInd1].Diam))
                            {
                                absValtemp = absValtemp - (CalcCorrection * Math.Cos(DomPosOffs)) + (NextValStepOffset * 2 * Math.Sin(DomPosOffs));
                            }
                            else
                            if (!(AlnoTo.Measure.Axes.AxData[globalAxis].Diam) && (AxInd1 > -1) && (AlnoTo.Measure.Axes.AxData[AxInd1].Diam))
                            {
                                absValtemp = absValtemp - (CalcCorrection * Math.Cos(DomPosOffs)) + (NextValStepOffset / 2 * Math.Sin(DomPosOffs));
                            }
                            else
                            {
                                absValtemp = absValtemp - (CalcCorrection * Math.Cos(DomPosOffs)) + (NextValStepOffset * Math.Sin(DomPosOffs));
                            }
                        }
                    }
                    absVal = absValtemp;
                }
            }

            // Any axis with a positive CircVal is wrapped into one turn as in the rotary branch;
            // with CircVal 0 or less, absVal is returned unchanged.
            double conversionFactor = AlnoTo.Measure.Axes.AxData[globalAxis].CircVal;
            if (conversionFactor > 0)
            {

                absVal %= conversionFactor;
                if (absVal < 0)
                {
                    absVal += conversionFactor;
                }
            }

            return absVal;
        }
#endregion Methods
    }
}
