using AlnoTo.Channel;
using AlnoTo.Direct;
using AlnoTo.Measure;
using AlnoTo.Parameters;
using TelmeDor;
using MiriRel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static AlnoTo.Direct.Measure.Axes;
using static AlnoTo.Direct.Parameters.Params;
using static CynoNex.COffset.WoffUndoVal;

namespace CynoNex
{
    /// <summary> this is the return for all axis, which only calculate the offset by own axis offsets,than return the value xx, there the axis will be move to </summary>
    public static partial class COffset
    {

        /// <summary> Chcek if user want set offsets by the axis values </summary> 
        /// <param name="chInd">channel index</param>
        /// <param name="AxInd">axis index</param>
        /// <param name="strNewValue">expression value</param>
        /// <param name="workInd">G5x offset index (0-...)</param>
        /// <param name="fType">'Form type': FormType milling or turning</param>
        /// <param name="toolOffsNr">Tool offset number</param>
        /// <param name="toolOffsNrWear">Tool offset number wear</param>
        /// <param name="bWithActToolLength">Calc by the active tool length</param>
        /// <param name="RefAxis">reference axis of the tool length</param>
        /// <param name="bWithCommon">if checkBox Common is checked this bool = true else false </param>
        /// <param name="dCalcOffs">calc. new Axis Offset</param>
        /// <param name="IsSecOffs">is Second offset calc</param>
        /// <param name="SecOffInd">index of the 2. calc Axis</param>
        /// <param name="dCalcSecOffs">calc. new Axis Offset of 2. axis</param>
        /// <param name="messText">messText</param>
        /// <param name="messTextSec">messText of the second Axis</param>
        /// <returns>Calc is valid or not </returns>
        public static bool GetCalcOffsetNewValue(int chInd, int AxInd, string strNewValue, int workInd
                                                    , Params.FormTypeEnum fType, int toolOffsNr, int toolOffsNrWear, bool bWithActToolLength
                                                    , int RefAxis, bool bWithCommon, ref double dCalcOffs, ref bool IsSecOffs, ref int SecOffInd
                                                    , ref double dCalcSecOffs, ref string messText, ref string messTextSec)
        {
            // Every early return and the exception path leave this false. Only the last statement
            // of the milling or turning branch sets it true, so any other form type returns false
            // without touching dCalcOffs.
            bool bCalcValid = false;

            try
            {
                // Text ID handed to every SetMsgFromCSharp call that logs an old-to-new offset
                // change.
                int NumTextID = 11;
                // Stays -1 when no channel is given. The later tool-length match LocChInd ==
                // RefAxis then only holds if RefAxis is also -1.
                int LocChInd = -1;
                int glaxi = AxInd;
                // With a channel, AxInd is a channel-local index and is mapped to the global index
                // glaxi. Without one, AxInd is already taken as global.
                if (chInd > -1)
                { // Axis must be valid
                    LocChInd = AxInd;
                    glaxi = AlnoTo.Channel.Positions.CalGlobalAxisIndex(LocChInd, chInd);
                }

                // The origin index only supplies the name shown in messages. When the lookup
                // yields -1, the placeholder "xx" stays in the text.
                int gloOrInd = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(LocChInd, chInd);
                string strOrgName = "xx";
                if (gloOrInd > -1)
                {
                    strOrgName = Params.Axis[gloOrInd].DispName1;
                }
                // Gates every write into the work-offset table, every undo entry and every log
                // message. With it false, the method only computes and returns values through its
                // ref parameters.
                bool BWoffsUndoList = false; //Save in the Undo-List
                WoffUndoVal singleFirstWoffsChange = new WoffUndoVal();
                bool bDynWorkOffs = false;
                bool bAbsVal = false;
                // Keeps the entry exactly as typed, suffix included, for the message text. The
                // rotation angle and rotary table positions are appended to it later.
                string strOneLineArgs = strNewValue; // for the user info

                string strHmFrac = "";
                double offheman = 0;  // manual user offset/
                // A divisor suffix is split off only when the slash is not the first character.
                // For example "12.5/4" leaves "12.5" with divisor "4", which later gives 3.125.
                // "/4" is not split, so the later number parse throws and ends in the catch.
                int SlashInd = strNewValue.IndexOf("/");
                if (SlashInd > 0)
                { /* /52 => Handrad Factor  => 1/52 */
                    strHmFrac = strNewValue.Remove(0, SlashInd + 1);
                    strNewValue = strNewValue.Remove(SlashInd).TrimEnd();
                }

                if (strNewValue[0] == 'I')
                {
                    strNewValue = strNewValue.Substring(1);
                    bAbsVal = true;
                }

                // Without '#', the whole remaining text is parsed with the nfi number format. A
                // '#' anywhere else, or one not followed by a digit, leaves offheman at 0 with no
                // error.
                if (strNewValue.IndexOf("#") == -1)
                {
                    offheman = Convert.ToDouble(strNewValue, nfi);
                } 
                else if ((strNewValue[0] == '#') && 
                    (strNewValue[1] >= '0') && (strNewValue[1] <= '9'))
                {
                    // Everything after '#' must be an integer; "#12a" throws and ends in the
                    // catch.
                    int macrVarNum = Convert.ToInt32(strNewValue.Remove(0, 1));
                    // Numbers 100 to 499 and 500 to 999 are read the same way through
                    // GetMacroGlobalVar. Any other number leaves offheman at 0, as does a read
                    // that does not return 1.
                    if ((macrVarNum >= 100) && (macrVarNum <= 499))
                    {
                        double macrVarValue = 0;
                        byte macrVarSetByte = 0;
                        if (AlnoTo.Direct.Channel.MacroVariables.GetMacroGlobalVar(macrVarNum,
                                                chInd, ref macrVarValue, ref macrVarSetByte) == 1)
                        {
                            // When bit 0 of the returned set byte is on, the variable counts as 0
                            // instead of its stored value.
                            CMath.IntBits bits;
                            bits.IntNumber = macrVarSetByte;
                            if (bits[0])
                            {
                                offheman = 0;
                            }
                            else
                            {
                                offheman = macrVarValue;
                            }
                        }
                    }
                    else if ((macrVarNum >= 500) && (macrVarNum <= 999))
                    {
                        double macrVarValue = 0;
                        byte macrVarSetByte = 0;
                        // Same read and bit-0 rule as the lower range.
                        if (AlnoTo.Direct.Channel.MacroVariables.GetMacroGlobalVar(macrVarNum, chInd, ref macrVarValue, ref macrVarSetByte) == 1)
                        {
                            CMath.IntBits bits;
                            bits.IntNumber = macrVarSetByte;
                            if (bits[0])
                            {
                                offheman = 0;
                            }
                            else
                            {
                                offheman = macrVarValue;
                            }
                        }
                    }
                }

                if (strHmFrac.Length > 0)
                {
                    offheman /= Convert.ToDouble(strHmFrac, nfi);
                }

                // A 1-based G5x index from 1 to 6 + nrSubWork is accepted directly. With nrSubWork
                // at 48, that is 1 to 54, and 55 to 62 is the next band of eight. Anything else,
                // including 0 and negatives, returns false with an invalid-index message.
                if ((workInd < 1) || (workInd > (6 + nrSubWork)))
                {
                    if ((workInd > (6 + nrSubWork)) && (workInd <= (6 + nrSubWork + 8)))
                    {
                        // The band of eight is accepted only when dynamic work offsets are enabled
                        // for this channel. bDynWorkOffs later enables the kinematic center
                        // subtraction.
                        if (COffsetInterface.EnabledDynamicWorkOffset[chInd])
                        {
                            bDynWorkOffs = true;
                        }
                        else
                        {
                            messText = COffset_Language.WindowUndoOffsetindex + ": " + COffset_Language.Invalid_Value;
                            return bCalcValid;
                        }
                    }
                    else
                    {
                        messText = COffset_Language.WindowUndoOffsetindex + ": " + COffset_Language.Invalid_Value;
                        return bCalcValid;
                    }
                }
                /* For user with G5x index band*/
                workInd -= 1;

                // A negative tool number marks an absolute tool number. Its magnitude becomes the
                // 0-based index, and NoSign keeps the sign.
                bool bAbsToolNo = false; //Need tool again?
                int NoSign = 1;
                /* Abs. tool number */
                if (toolOffsNr < 0)
                {
                    bAbsToolNo = true;
                    // For example, -3 becomes index 2 with NoSign -1, and +3 becomes index 2 with
                    // NoSign 1. The expression (toolOffsNr + 1) * NoSign, passed to CalcAbsValue,
                    // rebuilds the original -3 or 3. An input of 0 gives index -1.
                    toolOffsNr = ((-1 * toolOffsNr) - 1);
                    NoSign = -1;
                }
                else
                {
                    toolOffsNr -= 1;
                }

                /* Add to the tool geom offset, from channel band to Global band*/
                int toolIndGlGeom = CalGlobalToolOffsetNumber(chInd, toolOffsNr, fType);  

                // For wear, only the magnitude matters. A negative wear number sets no flag and
                // just becomes a 0-based index.
                if (toolOffsNrWear < 0)
                {
                    toolOffsNrWear = ((-1 * toolOffsNrWear) - 1);
                }
                else
                {
                    toolOffsNrWear -= 1;
                }

                /* Add to the tool wear offset, from channel band to Global band*/
                int toolIndGlWear = CalGlobalToolOffsetNumber(chInd, toolOffsNrWear, fType);

                // EFFfactor belongs to the first axis and EFFfactDef to the second. Each is 2 for
                // a diameter axis, and machine positions and entered values are divided by it. An
                // entry of 20 on a diameter axis therefore works as 10 in the offset math.
                double EFFfactor = 1;
                double EFFfactDef = 1;
                double dZPosCommon = 0;

                if ((glaxi > -1) && AlnoTo.Measure.Axes.AxData[glaxi].Diam)
                {
                    EFFfactor = 2;
                }

                // The absolute value comes from CalcAbsValue with the rebuilt signed tool numbers.
                // It is added after the divisor step.
                if (bAbsVal)
                {
                    offheman += CalcAbsValue(chInd, glaxi, workInd, fType, (toolOffsNr + 1) * NoSign
                                                  , (toolOffsNrWear + 1) * NoSign, bWithActToolLength, RefAxis);
                }

                // Chooses between the two mirrored rotation formulas used when a second axis is
                // coupled.
                bool bGeoAddAdd = false;
                int Secglaxi = -1;
                int AxAnCor = -1; //second Axis index for the change
                // The loop reads the three Rotate entries of the chosen G5x and stops at the first
                // non-zero one, leaving axMill at 17, 18 or 19. When all three are 0, axMill ends
                // at 20 and no pairing case below matches. When workInd is negative, angle is
                // never read and stays 0.
                int axMill = 17;
                double angle = 0;
                for (; axMill < 20; axMill++)
                {
                    if (workInd > -1)
                    {
                        angle = COffsetInterface.WorkOffset.Rotate[chInd, workInd, axMill - 17];
                    }
                    if (angle != 0)
                    {
                        break;
                    }
                }


                // Global base-axis indices of the channel. Their local indices are looked up only
                // when configured; otherwise they stay -1.
                int Axi1Base = Params.Channel[chInd].AxBaseX;
                int Axi2Base = Params.Channel[chInd].AxBaseY;
                int Axi3Base = Params.Channel[chInd].AxBaseZ;

                int Ax1BaseLoc = -1;
                int Ax2BaseLoc = -1;
                int Ax3BaseLoc = -1;

                if (Axi1Base > -1)
                {
                    Ax1BaseLoc = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(Axi1Base, chInd);
                }
                if (Axi2Base > -1)
                {
                    Ax2BaseLoc = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(Axi2Base, chInd);
                }
                if (Axi3Base > -1)
                {
                    Ax3BaseLoc = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(Axi3Base, chInd);
                }
                // Global rotary axes used by the dynamic work-offset branch. Axis1Rot may be
                // cleared there.
                int Axis1Rot = Params.Channel[chInd].AxRot1;
                int Axis2Rot = Params.Channel[chInd].AxRot2;

                // Pairs the corrected axis with a second axis according to which rotation entry is
                // active. 17 couples X with Y, 18 couples X with Z, and 19 couples Y with Z.
                // bGeoAddAdd is set for X with 17, Y with 19 and Z with 18. A correction axis
                // outside 0 to 2 gives no pair.
                int CorAxis = GetCorrectionAxis(glaxi);
                switch (CorAxis)
                {
                    case 0:  /* X-axis */
                        {
                            if (axMill == 17)
                            {
                                Secglaxi = Ax2BaseLoc;
                                AxAnCor = Axi2Base;
                                bGeoAddAdd = true;
                            }

                            if (axMill == 18)
                            {
                                Secglaxi = Ax3BaseLoc;
                                AxAnCor = Axi3Base;
                            }
                            break;
                        }
                    case 1: /* Y-axis */
                        {
                            if (axMill == 17)
                            {
                                Secglaxi = Ax1BaseLoc;
                                AxAnCor = Axi1Base;
                            }

                            if (axMill == 19)
                            {
                                Secglaxi = Ax3BaseLoc;
                                AxAnCor = Axi3Base;
                                bGeoAddAdd = true;
                            }
                            break;
                        }
                    case 2: /* Z-axis */
                        {
                            if (axMill == 18)
                            {
                                Secglaxi = Ax1BaseLoc;
                                AxAnCor = Axi1Base;
                                bGeoAddAdd = true;
                            }

                            if (axMill == 19)
                            {
                                Secglaxi = Ax2BaseLoc;
                                AxAnCor = Axi2Base;
                            }
                            break;
                        }

                } //CorAxis

                /* 'glaxi' = (normal axis) Abs. position );           */
                /* 'Secglaxi'  = (with angle 'angle') Abs. position ) */
                int SecglaxiGlob = -1;
                // A zero angle drops the second axis. Otherwise the angle is added to the entry
                // text with '.' as decimal mark; 30 appends " /30°/". The second axis's origin
                // index is looked up for its display name in both cases.
                if (Secglaxi > -1)
                {
                    if (angle == 0)
                    {  /* Use only the 1. axis for calc */
                        Secglaxi = -1;
                    }
                    else
                    {
                        /* for the user, '/angle / '*/
                        strOneLineArgs += " /" + angle.ToString().Replace(",", ".") + "°/";
                    }
                    SecglaxiGlob = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(Secglaxi, chInd);
                }
                string secAxOr = "xx";
                if (SecglaxiGlob > -1)
                {
                    secAxOr = Params.Axis[SecglaxiGlob].DispName1;
                }

                // A diameter second axis gets factor 2, like the first axis above.
                if ((AxAnCor > -1) && AlnoTo.Measure.Axes.AxData[AxAnCor].Diam)
                {
                    EFFfactDef = 2;
                }


                string strPrintOffPos1 = "";
                string strPrintOffPos2 = "";
                string strYUnit = "";
                string strPrintOffVal1 = "";
                string messref = "";
                // Suffix naming the second axis after the first in the header text.
                if (AxAnCor > -1)
                {
                    messref = "-" + secAxOr;
                }

                // Row -1 of the work-offset table holds the common offset; the user-info prefix
                // later labels this row as common. The current value is formatted only when it is
                // non-zero.
                double offCurr = 0;
                if (glaxi > -1)
                {
                    offCurr = COffsetInterface.WorkOffset.Offset[-1, glaxi];
                }
                // Decimals shown are the channel increment plus one.
                int nkomma = Params.ChIncrement[chInd] + 1;

                /* Value in mm or inch ? */
                if ((glaxi > -1) && (offCurr != 0))
                {
                    // Rotary axes show degrees. Linear axes are passed through InchDetCalculatorIn
                    // and labelled inch when modal group 6 holds 20 or 70, and mm otherwise.
                    if (AlnoTo.Measure.Axes.AxData[glaxi].Rotary)
                    {
                        strYUnit = "°";
                    }
                    else
                    {
                        offCurr = AlnoTo.Channel.Positions.InchDetCalculatorIn(offCurr * EFFfactor, chInd,
                                                    !AlnoTo.Measure.Axes.AxData[glaxi].Rotary);
                        if ((AlnoTo.Channel.ModalInfo.Ggroup[chInd, 6] == 20)
                                    || (AlnoTo.Channel.ModalInfo.Ggroup[chInd, 6] == 70))
                        { /* G20 / G70: inch */
                            strYUnit = TelmeDor.CommonText.TextUnitInch;
                        }
                        else
                        {
                            strYUnit = TelmeDor.CommonText.TextUnitMm;
                        }
                    }
                    // Trailing zeros and a dangling point are trimmed. With nkomma 4, 12.5 becomes
                    // "12.5000" and then "12.5", while 3 becomes "3.0000", "3." and then "3".
                    strPrintOffPos1 = offCurr.ToString("F" + nkomma).Replace(",", ".");
                    strPrintOffPos1 = strPrintOffPos1.TrimEnd('0');
                    if ((strPrintOffPos1.Length > 0) && (strPrintOffPos1[strPrintOffPos1.Length - 1] == '.'))
                    {
                        strPrintOffPos1 = strPrintOffPos1.Remove(strPrintOffPos1.Length - 1);
                    }
                    strPrintOffVal1 = strOrgName + "=" + strPrintOffPos1 + strYUnit + " ";
                }

                // offCurr is reused for the second axis's common offset. It keeps the first axis's
                // value when there is no second axis, but the next block is then skipped.
                if (AxAnCor > -1)
                {
                    offCurr = COffsetInterface.WorkOffset.Offset[-1, AxAnCor];
                }

                // Same unit choice and trimming as for the first axis, with the second axis's
                // factor and name.
                if ((AxAnCor > -1) && (offCurr != 0))
                {
                    if (AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary)
                    {
                        strYUnit = "°";
                    }
                    else
                    {
                        offCurr = AlnoTo.Channel.Positions.InchDetCalculatorIn(offCurr * EFFfactDef, chInd,
                                                    !AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary);
                        if ((AlnoTo.Channel.ModalInfo.Ggroup[chInd, 6] == 20)
                                    || (AlnoTo.Channel.ModalInfo.Ggroup[chInd, 6] == 70))
                        { /* G20 / G70: inch */
                            strYUnit = TelmeDor.CommonText.TextUnitInch;
                        }
                        else
                        {
                            strYUnit = TelmeDor.CommonText.TextUnitMm;
                        }
                    }
                    strPrintOffPos2 = offCurr.ToString("F" + nkomma).Replace(",", ".");
                    strPrintOffPos2 = strPrintOffPos2.TrimEnd('0');
                    if ((strPrintOffPos2.Length > 0) && (strPrintOffPos2[strPrintOffPos2.Length - 1] == '.'))
                    {
                        strPrintOffPos2 = strPrintOffPos2.Remove(strPrintOffPos2.Length - 1);
                    }
                    strPrintOffVal1 += secAxOr + "=" + strPrintOffPos2 + strYUnit;
                }

                if ((strPrintOffVal1.Length > 0) && (workInd >= 0))
                {
                    _ = COffset_Language.WindowWoffMesw.Replace("!", "") + " " + strOrgName +
                                                  messref;
                }

                string strQ114 = "";
                try
                {
                    // The status read is guarded, so a failing lookup just leaves the "(LOOP
                    // OPEN)" tag off the message.
                    if ((glaxi   > -1) && (AlnoTo.Measure.Axes.AxData[glaxi].Status == PhysAxStates.AxLoopOpen))
                    {
                        strQ114 = "(LOOP OPEN)";
                    }
                }
                catch { }

                string strTextCmdIn = "";
                string strCommAnf = "";
                double CommonValue = 0;
                // When Common is checked, the first axis's common offset is subtracted in the
                // final formula. Otherwise CommonValue stays 0, and the G5x value absorbs the
                // whole difference.
                if (bWithCommon && (glaxi > -1))
                {
                    CommonValue = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[-1, glaxi],
                                                    chInd, !AlnoTo.Measure.Axes.AxData[glaxi].Rotary);
                }

                // Manual user offset:
                double usrVarPos = offheman;
                
                // New value for message output:
                double CalcOffVal = 0;
                // Kinematic center component for the first axis. It stays 0 unless the dynamic
                // branch below sets it, and it is subtracted from the machine position before the
                // offset is derived.
                double calcedOffDynWork = 0;
                int axMFri = -1;
                int axBfri = -1;
                string friBez = "xx";
                string bfriBez = "xx";
                TypeCode prmFoundResult = TypeCode.Empty;
                long u64TechStdV = 0;

                CMatrixVector ActualMillCentPos = new CMatrixVector(); 
                // Runs only for the dynamic G5x band on an enabled channel, and inside only when
                // the corrected axis is one of the three base axes.
                if (bDynWorkOffs && COffsetInterface.EnabledDynamicWorkOffset[chInd]
                                && (glaxi > -1))
                {
                    if ((glaxi == Axi1Base) || (glaxi == Axi2Base)
                                                || (glaxi == Axi3Base))
                    { //Base Axis was used
                        double angTableFriRad = 0;
                        double angTableFri = 0;
                        double angTableBeRad = 0;
                        double angTableBe = 0;
                        double PartBaseZO_X = 0;
                        double PartBaseZO_Y = 0;
                        double fri1KompOfs = 0;  //first Friction wheel angle value
                        double fri1Ist = 0;      // actual position of first friction wheel
                        double be1KompOfs = 0;   //first back wheel (base) angle value
                        double be1Ist = 0;       // actual position of first back wheel (base)
                        double fri2KompOfs = 0;  //second Friction wheel angle value
                        double fri2Ist = 0;      // actual position of second friction wheel
                        double be2KompOfs = 0;   //second back wheel (base) angle value
                        double be2Ist = 0;       // actual position of second back wheel (base)
                        // For a configured rotary axis mapped into this channel, reads its machine
                        // position and its CalcAbsValue result. FWoff.NeedMachPos picks which one
                        // serves as the table angle. Without NeedCommonAngle, the absolute value
                        // has the rotary axis's common offset removed.
                        if (Axis1Rot >= 0 && Axis1Rot < AlnoTo.Direct.Config.NumberOfAxes)
                        {
                            axMFri = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(Axis1Rot, chInd);
                            if (axMFri > -1)
                            {
                                fri1Ist = AlnoTo.Channel.Positions.AxPosAllData[Axis1Rot].Machine_ActPos;
                                fri1KompOfs = CalcAbsValue(chInd, Axis1Rot, workInd, fType, (toolOffsNr + 1) * NoSign
                                                                          , (toolOffsNrWear + 1) * NoSign, bWithActToolLength, RefAxis);
                                int frglaxi = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(axMFri, chInd);
                                friBez = "xx";
                                if (frglaxi > -1)
                                {
                                    friBez = Params.Axis[frglaxi].DispName1;
                                }

                                if (FWoff.NeedMachPos)
                                {
                                    angTableFriRad = fri1Ist;
                                }
                                else
                                {
                                    angTableFriRad = fri1KompOfs;
                                    if (!FWoff.NeedCommonAngle)
                                    {
                                        angTableFriRad -= COffsetInterface.WorkOffset.Offset[-1, Axis1Rot];
                                    }
                                }
                            }
                        }

                        // Same selection for the second rotary axis, whose results feed the bfri
                        // names and values.
                        if (Axis2Rot >= 0 && Axis2Rot < AlnoTo.Direct.Config.NumberOfAxes)
                        {
                            axBfri = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(Axis2Rot, chInd);
                            if (axBfri > -1)
                            {
                                be1Ist = AlnoTo.Channel.Positions.AxPosAllData[Axis2Rot].Machine_ActPos;
                                be1KompOfs = CalcAbsValue(chInd, Axis2Rot, workInd, fType, (toolOffsNr + 1) * NoSign
                                                                         , (toolOffsNrWear + 1) * NoSign, bWithActToolLength, RefAxis);
                                int bfglaxi = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(axBfri, chInd);
                                bfriBez = "xx";
                                if (bfglaxi > -1)
                                {
                                    bfriBez = Params.Axis[bfglaxi].DispName1;
                                }

                                if (FWoff.NeedMachPos)
                                {
                                    angTableBeRad = be1Ist;
                                }
                                else
                                {
                                    angTableBeRad = be1KompOfs;
                                    if (!FWoff.NeedCommonAngle)
                                    {
                                        angTableBeRad -= COffsetInterface.WorkOffset.Offset[-1, Axis2Rot];
                                    }
                                }
                            }
                        }
                        CMatrix Xcompasact = new CMatrix();
                        CMatrix Ycompasact = new CMatrix();
                        CMatrixVector BackTableZeroPoint = new CMatrixVector();
                        char modCinematic = '0';
                        bool KompEditableAc = false;
                        bool driEditAct = false;
                        double KompX = 0;
                        double KompY = 0;
                        double KompZ = 0;
                        double PartMacZO_X = 0;
                        double PartMacZO_Y = 0;
                        double PartMacZO_Z = 0;
                        int friKompIndexAct = -1;
                        int beKompIndexAct = -1;
                        double friKompAngleAct = 0;
                        double beKompAngleAct = 0;
                        double friMacAngleAct = 0;
                        double beMacAngleAct = 0;
                        string AxisName1 = "xx";
                        string AxisName2 = "xx";
                        string ketexpr = "!=0";

                        // Each GetInt64 or GetDouble call counts as found when it returns 0 or
                        // more. Every value that is used falls back to 0 when missing.
                        if (COffsetInterface.EnabledDynamicWorkOffset[chInd])
                        {
                            double dblParamView = 0;

                            /* Work.offset includes Dynam.Machine Work offsets*/
                            if (GetInt64(3200u, (uint)chInd, ePrmSrc.Machine, ref u64TechStdV, ref prmFoundResult) >= 0)
                            {
                                // Parameter 3200 values 1, 2 and 3 select kinematic mode '1', '2'
                                // or '3'. Anything else stays '0'. Modes '0' and '1' compute no
                                // center here, so ActualMillCentPos keeps its constructed value.
                                if (u64TechStdV == 1)
                                {
                                    modCinematic = '1';
                                }
                                if (u64TechStdV == 2)
                                {
                                    modCinematic = '2';
                                }
                                if (u64TechStdV == 3)
                                {
                                    modCinematic = '3';
                                }
                            }

                            GetInt64(3201u, (uint)chInd, ePrmSrc.Machine, ref u64TechStdV, ref prmFoundResult);

                            if (GetInt64(3205u, (uint)chInd, ePrmSrc.Machine, ref u64TechStdV, ref prmFoundResult) >= 0)
                            {
                                friKompIndexAct = (int)u64TechStdV;
                            }
                            else
                            {
                                friKompIndexAct = 0;
                            }

                            // Outside mode 2 the first rotary axis is cleared, so the mode 3
                            // checks below only test the second rotary axis.
                            if (modCinematic != '2')
                            {
                                Axis1Rot = -1;
                            }

                            if (GetInt64(3209u, (uint)chInd, ePrmSrc.Machine, ref u64TechStdV, ref prmFoundResult) >= 0)
                            {
                                beKompIndexAct = (int)u64TechStdV;
                            }
                            else
                            {
                                beKompIndexAct = 0;
                            }

                            // The parameter is taken in degrees and turned into radians, so 90
                            // becomes 90 / 180 * PIvalue, about 1.5708. The same conversion
                            // applies to the second rotary angle below.
                            if (GetDouble(3206u, (uint)chInd, ePrmSrc.Machine, ref dblParamView) >= 0)
                            {
                                friKompAngleAct = (dblParamView / 180) * PIvalue;
                            }
                            else
                            {
                                friKompAngleAct = 0;
                            }

                            if (GetDouble(3207u, (uint)chInd, ePrmSrc.Machine, ref dblParamView) >= 0)
                            {
                                double AngRad = (dblParamView / 180);
                            }
                            if (GetDouble(3210u, (uint)chInd, ePrmSrc.Machine, ref dblParamView) >= 0)
                            {
                                beKompAngleAct = (dblParamView / 180) * PIvalue;
                            }
                            else
                            {
                                beKompAngleAct = 0;
                            }
                            if (GetDouble(3211u, (uint)chInd, ePrmSrc.Machine, ref dblParamView) >= 0)
                            {
                                double AngRad = (dblParamView / 180);
                            }
                            // Bits 0x4 and 0x8 of this parameter become the two edit flags passed
                            // to CalcMatrix.
                            if (GetInt64(3212u, (uint)chInd, ePrmSrc.Machine, ref u64TechStdV, ref prmFoundResult) >= 0)
                            {
                                KompEditableAc = ((u64TechStdV & 0x4) != 0);
                                driEditAct = ((u64TechStdV & 0x8) != 0);
                            }
                            // KompX/Y/Z form one vector and PartMacZO_X/Y/Z another; both feed the
                            // center calculation.
                            if (GetDouble(3213u, (uint)chInd, ePrmSrc.Machine, ref dblParamView) >= 0)
                            {
                                KompX = dblParamView;
                            }
                            else
                            {
                                KompX = 0;
                            }

                            if (GetDouble(3214u, (uint)chInd, ePrmSrc.Machine, ref dblParamView) >= 0)
                            {
                                KompY = dblParamView;
                            }
                            else
                            {
                                KompY = 0;
                            }

                            if (GetDouble(3215u, (uint)chInd, ePrmSrc.Machine, ref dblParamView) >= 0)
                            {
                                KompZ = dblParamView;
                            }
                            else
                            {
                                KompZ = 0;
                            }

                            if (GetDouble(3216u, (uint)chInd, ePrmSrc.Machine, ref dblParamView) >= 0)
                            {
                                PartMacZO_X = dblParamView;
                            }
                            else
                            {
                                PartMacZO_X = 0;
                            }

                            if (GetDouble(3217u, (uint)chInd, ePrmSrc.Machine, ref dblParamView) >= 0)
                            {
                                PartMacZO_Y = dblParamView;
                            }
                            else
                            {
                                PartMacZO_Y = 0;
                            }

                            if (GetDouble(3218u, (uint)chInd, ePrmSrc.Machine, ref dblParamView) >= 0)
                            {
                                PartMacZO_Z = dblParamView;
                            }
                            else
                            {
                                PartMacZO_Z = 0;
                            }
                        } // enabledDyn

                        // Mode 2 checks the first rotary axis in this order: index in range, axis
                        // referenced, and absolute value within 1e-9 of zero. The second rotary
                        // axis is checked for range and reference only. The first failure writes
                        // messText and returns false; a passing axis appends its table angle to
                        // the entry text.
                        if (modCinematic == '2')
                        {
                            CMatrixVector comTest1 = new CMatrixVector(KompX, KompY, KompZ);
                            CMatrixVector comTest2 = new CMatrixVector(PartMacZO_X, PartMacZO_Y, PartMacZO_Z);

                            if (Axis1Rot >= 0)
                            {
                                if (Axis1Rot >= AlnoTo.Direct.Config.NumberOfAxes)
                                {
                                    messText = COffset_Language.Novalidaxis + "\r\n1st. Rot = A" + (Axis1Rot + 1) + "_ax";
                                    return bCalcValid;
                                }
                                else if (!AlnoTo.Measure.Axes.AxData[Axis1Rot].RefOk)
                                {
                                    messText = COffset_Language.NoRef + "\r\n'" + friBez + "' " + COffset_Language.Axis + " (A" + (Axis1Rot + 1) + "-axis)";
                                    return bCalcValid;
                                }
                                else if (Math.Abs(fri1KompOfs) > 1e-9)
                                {
                                    messText = COffset_Language.Absolut_position + ketexpr + "\r\n'" + friBez + "' " + COffset_Language.Axis + " ǂ 0 (A" + (Axis1Rot + 1) + "-axis)\r\n" + fri1KompOfs.ToString().Replace(",", ".");
                                    return bCalcValid;
                                }
                                else
                                {
                                    strOneLineArgs += " /" + friBez + ": " + angTableFriRad.ToString().Replace(",", ".") + "°/";
                                }
                            }

                            if (Axis2Rot >= 0)
                            {
                                if (Axis2Rot >= AlnoTo.Direct.Config.NumberOfAxes)
                                {
                                    messText = COffset_Language.Novalidaxis + "\r\n2nd. Rot = A" + (Axis2Rot + 1) + "_ax";
                                    return bCalcValid;
                                }
                                else if (!AlnoTo.Measure.Axes.AxData[Axis2Rot].RefOk)
                                {
                                    messText = COffset_Language.NoRef + "\r\n'" + bfriBez + "' " + COffset_Language.Axis + " (A" + (Axis2Rot + 1) + "-axis)";
                                    return bCalcValid;
                                }
                                else
                                {
                                    strOneLineArgs += " /" + bfriBez + ": " + angTableBeRad.ToString().Replace(",", ".") + "°/";
                                }
                            }


                            // Each rotary axis contributes its G5x entry plus its common offset.
                            // Unconfigured axes contribute 0.
                            if ((Axis1Rot >= 0) && (Axis1Rot < AlnoTo.Direct.Config.NumberOfAxes))
                            {
                                PartBaseZO_X = COffsetInterface.WorkOffset.Offset[workInd, Axis1Rot];
                                PartBaseZO_X = PartBaseZO_X + COffsetInterface.WorkOffset.Offset[-1, Axis1Rot];
                            }
                            else
                            {
                                PartBaseZO_X = 0;
                            }

                            if ((Axis2Rot >= 0) && (Axis2Rot < AlnoTo.Direct.Config.NumberOfAxes))
                            {
                                PartBaseZO_Y = COffsetInterface.WorkOffset.Offset[workInd, Axis2Rot];
                                PartBaseZO_Y = PartBaseZO_Y + COffsetInterface.WorkOffset.Offset[-1, Axis2Rot];
                            }
                            else
                            {
                                PartBaseZO_Y = 0;
                            }

                            // CalcMatrix fills both matrices by reference, and only Xcompasact is
                            // used. The center is Xcompasact times the PartMacZO vector plus the
                            // Komp vector.
                            CalcMatrix(PartBaseZO_X, PartBaseZO_Y, KompEditableAc, driEditAct, friKompIndexAct, beKompIndexAct, friKompAngleAct, beKompAngleAct, ref Xcompasact, ref Ycompasact);
                            ActualMillCentPos = (Xcompasact * comTest2) + comTest1;
                        }

                        // Mode 3 requires the first rotary axis, when still set, to be referenced,
                        // at machine position 0 within 1e-9, and at exactly 0 in its G5x entry.
                        // The second rotary axis needs range and reference only.
                        if (modCinematic == '3')
                        {
                            if (Axis1Rot >= 0)
                            {
                                if (Axis1Rot >= AlnoTo.Direct.Config.NumberOfAxes)
                                {
                                    messText = COffset_Language.Novalidaxis + "\r\n1st. Rot = A" + (Axis1Rot + 1) + "_ax";
                                    return bCalcValid;
                                }
                                else if (!AlnoTo.Measure.Axes.AxData[Axis1Rot].RefOk)
                                {
                                    messText = COffset_Language.NoRef + "\r\n'" + friBez + "' " + COffset_Language.Axis + " (A" + (Axis1Rot + 1) + "-axis)";
                                    return bCalcValid;
                                }
                                else if (Math.Abs(fri1Ist) > 1e-9)
                                {
                                    messText = COffset_Language.Mach_position + ketexpr + "\r\n'" + friBez + "' " + COffset_Language.Axis + " ǂ 0 (A" + (Axis1Rot + 1) + "-axis)\r\n" + fri1Ist.ToString().Replace(",", ".");
                                    return bCalcValid;
                                }
                                else
                                {
                                    double offTest3 = COffsetInterface.WorkOffset.Offset[workInd, Axis1Rot];
                                    if (offTest3 != 0)
                                    {
                                        messText = COffset_Language.miwoffmix1_1 + ketexpr + "\r\n'" + friBez + "' " + COffset_Language.Axis + " ǂ 0 (A" + (Axis1Rot + 1) + "-axis)\r\n" + offTest3.ToString().Replace(",", ".");
                                        return bCalcValid;
                                    }
                                }
                            }

                            if (Axis2Rot >= 0)
                            {
                                if (Axis2Rot >= AlnoTo.Direct.Config.NumberOfAxes)
                                {
                                    messText = COffset_Language.Novalidaxis + "\r\n2nd. Rot = A" + (Axis2Rot + 1) + "_ax";
                                    return bCalcValid;
                                }
                                else if (!AlnoTo.Measure.Axes.AxData[Axis2Rot].RefOk)
                                {
                                    messText = COffset_Language.NoRef + "\r\n'" + bfriBez + "' " + COffset_Language.Axis + " (A" + (Axis2Rot + 1) + "-axis)";
                                    return bCalcValid;
                                }
                                else
                                {
                                    strOneLineArgs += " /" + bfriBez + ": " + angTableBeRad.ToString().Replace(",", ".") + "°/";
                                }
                            }

                            CMatrixVector comTest1 = new CMatrixVector(KompX, KompY, KompZ);

                            if ((Axis2Rot >= 0) && (Axis2Rot < AlnoTo.Direct.Config.NumberOfAxes))
                            {
                                PartBaseZO_Y = COffsetInterface.WorkOffset.Offset[workInd, Axis2Rot];
                                PartBaseZO_Y = PartBaseZO_Y + COffsetInterface.WorkOffset.Offset[-1, Axis2Rot];
                            }
                            else
                            {
                                PartBaseZO_Y = 0;
                            }

                            // In mode 3 the center is the Komp vector as it stands, with no
                            // rotation applied.
                            ActualMillCentPos = new CMatrixVector(KompX, KompY, KompZ);
                        }
                        // The corrected base axis picks its own component of the center: X for the
                        // first base axis, Y for the second, Z for the third.
                        if (glaxi == Axi1Base)
                        {
                            calcedOffDynWork = ActualMillCentPos.X;
                        }

                        if (glaxi == Axi2Base)
                        {
                            calcedOffDynWork = ActualMillCentPos.Y;
                        }

                        if (glaxi == Axi3Base)
                        {
                            calcedOffDynWork = ActualMillCentPos.Z;
                        }
                    } //glaxi == Axi?Base
                }

                /* For 'user-info'  */
                if (workInd < 6)
                {
                    // Builds the G-code prefix shown in messages from the 0-based index. 0 gives
                    // "G54" and 5 gives "G59". 6 gives "G54.1 P01". With nrSubWork at 48, index 54
                    // gives "G54.2 P01", the first entry of the dynamic band.
                    if (workInd < 0)
                    {
                        strCommAnf += COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
                    }
                    else
                    {
                        strCommAnf += "G" + (54 + workInd).ToString().PadLeft(2, '0') + " ";
                    }
                }
                else if (workInd > (nrSubWork + 5))
                {
                    strCommAnf += "G54.2 P" + (workInd - nrSubWork - 5).ToString().PadLeft(2, '0') + " ";
                }
                else
                {
                    strCommAnf += "G54.1 P" + (workInd - 5).ToString().PadLeft(2, '0') + " ";
                }

                bool bFixedTNo = false;
                bool bFixedTNoW = false;
                // Machine flags decide whether tool corrections go through the rotation solve or
                // are added afterward. Lathe uses bit 0x80 of parameter 1414; mill uses bit 0x08
                // of parameter 1416.
                if ((fType == Params.FormTypeEnum.Lathe)
                        && (GetInt64(1414u, (uint)chInd, ePrmSrc.Machine, ref u64TechStdV, ref prmFoundResult) >= 0))
                {
                    bFixedTNo = ((u64TechStdV & 0x80) != 0);
                }
                if ((fType == Params.FormTypeEnum.Mill)
                        && (GetInt64(1416u, (uint)chInd, ePrmSrc.Machine, ref u64TechStdV, ref prmFoundResult) >= 0))
                {
                    bFixedTNoW = ((u64TechStdV & 0x08) != 0);
                }


                if (fType == Params.FormTypeEnum.Mill)
                {
                    // Milling needs a resolved axis; otherwise it returns false with no message.
                    if (glaxi == -1)
                    {
                        return bCalcValid;
                    }

                    string usrToolNAkt = "";
                    // Tool length is taken only when the local axis is the tool's reference axis
                    // and the geometry number maps to a valid entry. Geometry and wear lengths are
                    // summed, and the sum is negated for an absolute tool number.
                    if ((LocChInd == RefAxis) && (toolIndGlGeom > -1))
                    {
                        /* using tool offset */
                        if (bAbsToolNo)
                        {
                            usrToolNAkt = "(N-" + (toolOffsNr + 1) + ") ";
                        }
                        else
                        {
                            usrToolNAkt = "(N" + (toolOffsNr + 1) + ") ";
                        }

                        // Selects the channel-based tool table indexed by the 0-based number, or
                        // the global table at row -1 indexed by the mapped global number.
                        if (TelmeDor.Config.NewSaveToFram)
                        { /* tools are new and Channel based... */
                            dZPosCommon = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetMill.LGeom[chInd, toolOffsNr] +
                                                            COffsetInterface.ToolOffsetMill.LWear[chInd, toolOffsNr],
                                                            chInd, !AlnoTo.Measure.Axes.AxData[glaxi].Rotary);
                        }
                        else
                        { /* using tool offset */
                            dZPosCommon = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetMill.LGeom[-1, toolIndGlGeom] +
                                                            COffsetInterface.ToolOffsetMill.LWear[-1, toolIndGlGeom],
                                                            chInd, !AlnoTo.Measure.Axes.AxData[glaxi].Rotary);
                        }

                        if (bAbsToolNo)
                        {
                            dZPosCommon *= -1;
                        }
                    }

                    // Using the active tool length replaces the table value with the axis's live
                    // DynLengthCorr divided by EFFfactor. The label becomes "(Nn akt.)" with the
                    // active length cell number.
                    if (bWithActToolLength)
                    {
                        if (glaxi > -1)
                        {
                            dZPosCommon = AlnoTo.Channel.Positions.AxPosAllData[glaxi].DynLengthCorr / EFFfactor;
                        }
                        else
                        {
                            dZPosCommon = 0;
                        }
                        int actTool = 0;
                        actTool = AlnoTo.Channel.Positions.AxPosAllData[glaxi].LengthCellNr;
                        usrToolNAkt = "(N" + actTool + " akt.) ";
                    }

                    // Entered value in axis units plus tool length. Entry 20 on a diameter axis
                    // with tool length 0 gives 10.
                    CalcOffVal = (usrVarPos / EFFfactor) + dZPosCommon;

                    /* Calc. abs. pos. without MCS WOffset in Machinecoordinate system */
                    double absPosMCS = AlnoTo.Channel.Positions.AxPosAllData[glaxi].Machine_ActPos;

                    // A second axis is handled only when a non-zero rotation paired it with this
                    // one. IsSecOffs and SecOffInd are set before its value is computed.
                    if ((Secglaxi > -1) && (AxAnCor > -1))
                    {
                        IsSecOffs = true;
                        SecOffInd = Secglaxi;
                        double geoCalC = 0;
                        double geoCalOffset = 0;
                        string strQ114C = "";
                        try
                        {
                            if (AlnoTo.Measure.Axes.AxData[AxAnCor].Status == PhysAxStates.AxLoopOpen)
                            {
                                strQ114C = "(LOOP OPEN)";
                            }
                        }
                        catch { }
                        // Same common-offset rule as the first axis, applied to the second axis.
                        if (bWithCommon && (AxAnCor > -1))
                        {
                            geoCalC = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[-1, AxAnCor],
                                                          chInd, !AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary);
                        }


                        double calcedOffDynWorkC = 0;
                        // The second axis subtracts its own center component when it is also a
                        // base axis in the dynamic band.
                        if (bDynWorkOffs && COffsetInterface.EnabledDynamicWorkOffset[chInd] && (AxAnCor > -1))
                        {
                            if ((AxAnCor == Axi1Base) || (AxAnCor == Axi2Base) || (AxAnCor == Axi3Base))
                            { //Base Axis was used
                                if (AxAnCor == Axi1Base)
                                {
                                    calcedOffDynWorkC = ActualMillCentPos.X;
                                }

                                if (AxAnCor == Axi2Base)
                                {
                                    calcedOffDynWorkC = ActualMillCentPos.Y;
                                }

                                if (AxAnCor == Axi3Base)
                                {
                                    calcedOffDynWorkC = ActualMillCentPos.Z;
                                }
                            }
                        }
                        // The second axis's target is whatever CalcAbsValue returns for it, so the
                        // solve keeps that value while the first axis takes the entered one.
                        double dCOParVal = CalcAbsValue(chInd, AxAnCor, workInd, fType, (toolOffsNr + 1) * NoSign
                                                                            , (toolOffsNrWear + 1) * NoSign, bWithActToolLength, RefAxis);

                        double absPosMCSC = AlnoTo.Channel.Positions.AxPosAllData[AxAnCor].Machine_ActPos;

                        double douProgrDelT = 0;
                        // Tool length for the second axis is taken only when that axis is the
                        // reference axis. The active-length option again replaces it with
                        // DynLengthCorr over EFFfactDef.
                        if ((Secglaxi == RefAxis) && (toolIndGlGeom > -1))
                        {
                            if (TelmeDor.Config.NewSaveToFram)
                            {
                                douProgrDelT = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetMill.LGeom[chInd, toolOffsNr] +
                                                                   COffsetInterface.ToolOffsetMill.LWear[chInd, toolOffsNr],
                                                                   chInd, !AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary);
                            }
                            else
                            {
                                douProgrDelT = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetMill.LGeom[-1, toolIndGlGeom] +
                                                                   COffsetInterface.ToolOffsetMill.LWear[-1, toolIndGlGeom],
                                                                   chInd, !AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary);
                            }
                            if (bAbsToolNo)
                            {
                                douProgrDelT *= -1;
                            }
                        }
                        if (bWithActToolLength)
                        {
                            if (AxAnCor > -1)
                            {
                                douProgrDelT = AlnoTo.Channel.Positions.AxPosAllData[AxAnCor].DynLengthCorr / EFFfactDef;
                            }
                            else
                            {
                                douProgrDelT = 0;
                            }
                        }

                        // A is the first axis target and B the second axis target, both in axis
                        // units.
                        double refPointPoolwerFraFerA = usrVarPos / EFFfactor;
                        double actPointLengthVarB = dCOParVal / EFFfactDef;
                        // Unless tool numbers are fixed, both tool lengths are rotated by +angle
                        // and folded into A and B before the solve. bGeoAddAdd picks the sign
                        // pairing of the sine terms.
                        if (!bFixedTNoW)
                        {
                            if (bGeoAddAdd)
                            {
                                refPointPoolwerFraFerA = refPointPoolwerFraFerA + (dZPosCommon * Math.Cos((angle / 180) * PIvalue)) + (douProgrDelT * Math.Sin((angle / 180) * PIvalue));
                                actPointLengthVarB = actPointLengthVarB + (douProgrDelT * Math.Cos((angle / 180) * PIvalue)) - (dZPosCommon * Math.Sin((angle / 180) * PIvalue));
                            }
                            else
                            {
                                refPointPoolwerFraFerA = refPointPoolwerFraFerA + (dZPosCommon * Math.Cos((angle / 180) * PIvalue)) - (douProgrDelT * Math.Sin((angle / 180) * PIvalue));
                                actPointLengthVarB = actPointLengthVarB + (douProgrDelT * Math.Cos((angle / 180) * PIvalue)) + (dZPosCommon * Math.Sin((angle / 180) * PIvalue));
                            }
                        }
                        // With c = cos(-angle) and s = sin(-angle), the solve finds P (CalcOffVal)
                        // and Q (geoCalOffset) with A = P·c − Q·s and B = P·s + Q·c; the
                        // denominator c² + s² is 1. For angle 30, A = 10 and B = 0, this gives P ≈
                        // 8.660 and Q ≈ 5.0.
                        if (bGeoAddAdd)
                        {
                            CalcOffVal = ((refPointPoolwerFraFerA * Math.Cos((-angle / 180) * PIvalue)) + (actPointLengthVarB * Math.Sin((-angle / 180) * PIvalue)))
                                                    / ((Math.Cos((-angle / 180) * PIvalue) * Math.Cos((-angle / 180) * PIvalue))
                                                                    + (Math.Sin((-angle / 180) * PIvalue) * Math.Sin((-angle / 180) * PIvalue)));
                            // The division by cos(-angle) gives an infinite or NaN double at ±90
                            // degrees instead of throwing.
                            geoCalOffset = (actPointLengthVarB - (CalcOffVal * Math.Sin((-angle / 180) * PIvalue))) / Math.Cos((-angle / 180) * PIvalue);
                        }
                        else
                        {
                            // Mirrored solve with A = P·c + Q·s and B = −P·s + Q·c. For angle 30,
                            // A = 10 and B = 0, Q = −5 and P ≈ 8.660.
                            geoCalOffset = ((actPointLengthVarB * Math.Cos((-angle / 180) * PIvalue)) + (refPointPoolwerFraFerA * Math.Sin((-angle / 180) * PIvalue)))
                                                    / ((Math.Cos((-angle / 180) * PIvalue) * Math.Cos((-angle / 180) * PIvalue))
                                                                    + (Math.Sin((-angle / 180) * PIvalue) * Math.Sin((-angle / 180) * PIvalue)));
                            CalcOffVal = (refPointPoolwerFraFerA - (geoCalOffset * Math.Sin((-angle / 180) * PIvalue))) / Math.Cos((-angle / 180) * PIvalue);
                        }
                        // With fixed tool numbers, each tool length is added to its own axis after
                        // the solve, without rotation.
                        if (bFixedTNoW)
                        {
                            CalcOffVal += dZPosCommon;
                            geoCalOffset += douProgrDelT;
                        }
                        // The old table value is captured before any write, so the undo entry can
                        // hold both old and new values.
                        if (BWoffsUndoList)
                        {
                            singleFirstWoffsChange.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workInd, AxAnCor];
                        }
                        // Second axis offset: machine position minus its center component, divided
                        // by its factor, minus its common offset and its solved value, then passed
                        // through InchDetCalculatorOut.
                        dCalcSecOffs = AlnoTo.Channel.Positions.InchDetCalculatorOut(((absPosMCSC - calcedOffDynWorkC) / EFFfactDef) - geoCalC - geoCalOffset,
                                                                              chInd, !AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary);

                        // With undo enabled, the result is written into the G5x row. The undo
                        // entry is queued only when the value actually changed.
                        if (BWoffsUndoList)
                        {
                            COffsetInterface.WorkOffset.Offset[workInd, AxAnCor] = dCalcSecOffs;
                            singleFirstWoffsChange.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workInd, AxAnCor];
                            singleFirstWoffsChange.ChannelIndex = chInd;
                            singleFirstWoffsChange.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas + "(2.)";
                            singleFirstWoffsChange.OffsetNumber = workInd;
                            singleFirstWoffsChange.LocalAxisNumber = Secglaxi;
                            singleFirstWoffsChange.Type = UndoType.Woffoffset;
                            if (singleFirstWoffsChange.OldOffsetValue != singleFirstWoffsChange.NewOffsetValue)
                            {
                                WoffToUndoList(singleFirstWoffsChange);
                            }
                        }

                        // When the second axis's own index differs from its origin index, its own
                        // name is added in parentheses.
                        if ((AxAnCor != SecglaxiGlob) && (AxAnCor > -1))
                        {
                            secAxOr += " (" + Params.Axis[AxAnCor].DispName1 + ")";
                        }

                        // Template for the second axis with {0} for the value and the rotation
                        // angle appended.
                        messTextSec = strCommAnf + usrToolNAkt + "(2.)" + secAxOr + strQ114C + " ={0} /" + angle.ToString().Replace(",", ".") + "°/";

                        if (BWoffsUndoList)
                        {
                            strTextCmdIn = strCommAnf + usrToolNAkt + "(2.)" + secAxOr + strQ114C + " =" + singleFirstWoffsChange.OldOffsetValue.ToString().Replace(",", ".") + " -> " + singleFirstWoffsChange.NewOffsetValue.ToString().Replace(",", ".") + " /" + angle.ToString().Replace(",", ".") + "°/";
                        }
                    }

                    // The shared undo record is reloaded with the first axis's old value before
                    // its own write.
                    if (BWoffsUndoList)
                    {
                        singleFirstWoffsChange.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workInd, glaxi];
                    }

                    // The new offset is chosen so that machine position minus offset minus common
                    // and tool parts equals the entry. For example, Z at machine −300 with entry 0
                    // and tool length 150 gives −300 − 0 − 150 = −450. Then −300 − (−450) − 150 =
                    // 0.
                    dCalcOffs = AlnoTo.Channel.Positions.InchDetCalculatorOut((absPosMCS - calcedOffDynWork) / EFFfactor - CommonValue - CalcOffVal,
                                                                      chInd, !AlnoTo.Measure.Axes.AxData[glaxi].Rotary);
                    // Same write-and-queue rule as the second axis, recorded under the local axis
                    // index.
                    if (BWoffsUndoList)
                    {
                        COffsetInterface.WorkOffset.Offset[workInd, glaxi] = dCalcOffs;
                        singleFirstWoffsChange.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workInd, glaxi];
                        singleFirstWoffsChange.ChannelIndex = chInd;
                        singleFirstWoffsChange.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas;
                        singleFirstWoffsChange.OffsetNumber = workInd; // G54-57, WOFF or KONST-User
                        singleFirstWoffsChange.LocalAxisNumber = LocChInd;
                        singleFirstWoffsChange.Type = UndoType.Woffoffset;
                        if (singleFirstWoffsChange.OldOffsetValue != singleFirstWoffsChange.NewOffsetValue)
                        {
                            WoffToUndoList(singleFirstWoffsChange);
                        }
                    }

                    // When the axis's own index differs from its origin index, its own name
                    // follows the origin name in parentheses.
                    if ((glaxi != gloOrInd) && (glaxi > -1))
                    {
                        strOrgName += " (" + Params.Axis[glaxi].DispName1 + ")";
                    }

                    // Message template: G-code prefix, tool label, axis name, loop tag, {0} for
                    // the caller's value, and the entry text in parentheses.
                    messText = strCommAnf + usrToolNAkt + strOrgName + strQ114 + " =" + "{0} (" + strOneLineArgs + ")";
                    // With undo enabled, an old-to-new line is logged per axis: the second axis's
                    // line only if one was built. The channel's work offsets and tool compensation
                    // are then refreshed.
                    if (BWoffsUndoList)
                    {
                        strCommAnf += usrToolNAkt + strOrgName + strQ114 + " =" + singleFirstWoffsChange.OldOffsetValue.ToString().Replace(",", ".") + " -> " + singleFirstWoffsChange.NewOffsetValue.ToString().Replace(",", ".") + " (" + strOneLineArgs + ")";
                        CMessages.SetMsgFromCSharp(0, 9, 128, NumTextID, 1 + chInd, 0, 0, strCommAnf);

                        if (strTextCmdIn.Length > 0)
                        {
                            CMessages.SetMsgFromCSharp(0, 9, 128, NumTextID, 1 + chInd, 0, 0, strTextCmdIn);
                        }
                        AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(chInd, true, false);
                    }

                    // Reaching here is the only success path for milling.
                    bCalcValid = true;
                }

                /*-------------------------------------------*/
                /* ------- Turning --------------------------*/
                /*-------------------------------------------*/
                if (fType == Params.FormTypeEnum.Lathe)
                {
                    // The turning correction axis index is kept only for 0 to 2. Higher indices
                    // become -1, which skips the tool-table reads below.
                    int turnAxis = GetCorrectionAxis(glaxi);
                    if (turnAxis > 2)
                    {
                        turnAxis = -1; /* normaly X and Z */
                    }
                    int diameterfactor = 1;

                    // GetSecondCorrection also sets diameterfactor by reference. That factor later
                    // scales the whole tool correction sum.
                    double SecondCorrectU = GetSecondCorrection(chInd, turnAxis, toolIndGlGeom, toolOffsNr,
                                                                           ref diameterfactor);
                    if (glaxi > -1)
                    {
                        /* to display value in mm / inch */
                        SecondCorrectU = AlnoTo.Channel.Positions.InchDetCalculatorIn(SecondCorrectU, chInd,
                                                                    !AlnoTo.Measure.Axes.AxData[glaxi].Rotary);
                    }

                    // Turning refuses a negative work-offset index and an unresolved axis,
                    // returning false with no message.
                    if (workInd < 0)
                    {
                        return bCalcValid; /* common offs are not valid for all formaus*/
                    }

                    if (glaxi == -1)
                    {
                        return bCalcValid; /* No valid axis! */
                    }

                    /* Calc. abs. pos. without MCS WOffset in Machinecoordinate system */
                    double absPosMCS = AlnoTo.Channel.Positions.AxPosAllData[glaxi].Machine_ActPos;

                    // Old value captured before any write, as in the milling branch.
                    if (BWoffsUndoList)
                    {
                        singleFirstWoffsChange.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workInd, glaxi];
                    }
                    /* Calculate corection with Tool-geometry , wear only tool axis Compensation*/
                    double progrDelTGeom = 0;
                    double progrDelTWear = 0;
                    double turnMCorAdd = 0;

                    string turnCurrToolN = "";
                    // Reads turning geometry and wear for the correction axis from the
                    // channel-based or global table, following the same NewSaveToFram choice as
                    // milling.
                    if (turnAxis != -1)
                    {
                        if (toolIndGlGeom > -1)
                        {
                            turnCurrToolN = "(N" + (toolOffsNr + 1) + ") ";
                            if (TelmeDor.Config.NewSaveToFram)
                            {
                                progrDelTGeom = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[chInd, toolOffsNr, turnAxis, true]
                                                                    , chInd, !AlnoTo.Measure.Axes.AxData[glaxi].Rotary);
                            }
                            else
                            {
                                progrDelTGeom = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[-1, toolIndGlGeom, turnAxis, true]
                                                                    , chInd, !AlnoTo.Measure.Axes.AxData[glaxi].Rotary);
                            }
                        }
                        if (toolIndGlWear != -1)
                        {
                            // The wear number is added to the label only when it differs from the
                            // geometry one. Geometry 3 with wear 4 gives "(N3) (Nw4) ". Geometry 3
                            // with wear 3 gives "(N3) ". With no valid geometry entry, only "(Nw4)
                            // " appears.
                            if (turnCurrToolN != ("(N" + (toolOffsNrWear + 1) + ") "))
                            {
                                turnCurrToolN += "(Nw" + (toolOffsNrWear + 1) + ") "; /* Add wear */
                            }
                            if (TelmeDor.Config.NewSaveToFram)
                            {
                                progrDelTWear = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Wear[chInd, toolOffsNrWear, turnAxis, true]
                                                                    , chInd, !AlnoTo.Measure.Axes.AxData[glaxi].Rotary);
                            }
                            else
                            {
                                progrDelTWear = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Wear[-1, toolIndGlWear, turnAxis, true]
                                                                    , chInd, !AlnoTo.Measure.Axes.AxData[glaxi].Rotary);
                            }
                        }
                    }

                    // Geometry plus wear plus the second correction, times diameterfactor. For
                    // example, 1.0 + 0.2 + 0 with factor 2 gives 2.4.
                    turnMCorAdd = (progrDelTGeom + progrDelTWear + SecondCorrectU) * diameterfactor;

                    // The active-length option replaces the whole sum with DynLengthCorr over
                    // EFFfactor and labels the tool "(N akt.)".
                    if (bWithActToolLength)
                    {
                        if (glaxi > -1)
                        {
                            turnMCorAdd = AlnoTo.Channel.Positions.AxPosAllData[glaxi].DynLengthCorr / EFFfactor;
                        }
                        else
                        {
                            turnMCorAdd = 0;
                        }
                        turnCurrToolN = "(N akt.) ";
                    }

                    /* Caluculate Offset */
                    CalcOffVal = turnMCorAdd + (usrVarPos / EFFfactor);

                    /* Calculate a second correction axis for - for example- Turning-Facing-tool */
                    if ((Secglaxi > -1) && (AxAnCor > -1))
                    {
                        // Paired second axis for turning, such as the facing case in the original
                        // comment below, set before its value is computed.
                        IsSecOffs = true;
                        SecOffInd = Secglaxi;
                        double geoCalC = 0;
                        double geoCalOffset = 0;
                        string strQ114C = "";

                        try
                        {
                            if (AlnoTo.Measure.Axes.AxData[AxAnCor].Status == PhysAxStates.AxLoopOpen)
                            {
                                strQ114C = "(LOOP OPEN)";
                            }
                        }
                        catch { }

                        // Common offset and CalcAbsValue target for the second axis, the same as
                        // in milling.
                        if (bWithCommon && (AxAnCor > -1))
                        {
                            geoCalC = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[-1, AxAnCor],
                                                          chInd, !AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary);
                        }

                        double dCOParVal = CalcAbsValue(chInd, AxAnCor, workInd, fType, (toolOffsNr + 1) * NoSign
                                                                                        , (toolOffsNrWear + 1) * NoSign, bWithActToolLength, RefAxis);
                        double absPosMCSC = AlnoTo.Channel.Positions.AxPosAllData[AxAnCor].Machine_ActPos;


                        /* Set the correct axis indes: */
                        /* default 0..'X', 1..'Y', 2.. 'Z' */
                        int turnAxisC = GetCorrectionAxis(AxAnCor);
                        // The second axis gets its own turning correction axis, with indices above
                        // 2 cleared the same way.
                        if (turnAxisC > 2)
                        {
                            turnAxisC = -1; /* normaly X and Z */
                        }
                        int diameterfactor2 = 1;

                        /* Calculate turning offset */
                        double progrDelTGeom2 = 0;
                        double progrDelTWear2 = 0;
                        // The second axis uses the same geometry and wear numbers as the first but
                        // reads them on its own correction axis. It has its own diameter factor.
                        double SecondCorrectU2 = GetSecondCorrection(chInd, turnAxisC, toolIndGlGeom, toolOffsNr,
                                                                           ref diameterfactor2);
                        if (AxAnCor > -1)
                        {
                            SecondCorrectU2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(SecondCorrectU2, chInd,
                                                                        !AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary);
                        }

                        double turnMCorAdd2 = 0;

                        if (turnAxisC != -1)
                        {
                            if (toolIndGlGeom > -1)
                            {
                                if (TelmeDor.Config.NewSaveToFram)
                                {
                                    progrDelTGeom2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[chInd, toolOffsNr, turnAxisC, true]
                                                                        , chInd, !AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary);
                                }
                                else
                                {
                                    progrDelTGeom2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[-1, toolIndGlGeom, turnAxisC, true]
                                                                        , chInd, !AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary);
                                }
                            }
                            if (toolIndGlWear != -1)
                            {
                                if (TelmeDor.Config.NewSaveToFram)
                                {
                                    progrDelTWear2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Wear[chInd, toolOffsNrWear, turnAxisC, true]
                                                                        , chInd, !AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary);
                                }
                                else
                                {
                                    progrDelTWear2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Wear[-1, toolIndGlWear, turnAxisC, true]
                                                                        , chInd, !AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary);
                                }
                            }
                        }
                        turnMCorAdd2 = (progrDelTGeom2 + progrDelTWear2 + SecondCorrectU2) * diameterfactor2;

                        if (bWithActToolLength)
                        {
                            if (AxAnCor > -1)
                            {
                                turnMCorAdd2 = AlnoTo.Channel.Positions.AxPosAllData[AxAnCor].DynLengthCorr / EFFfactDef;
                            }
                            else
                            {
                                turnMCorAdd2 = 0;
                            }
                        }

                        double refPointPoolwerFraFerA = usrVarPos / EFFfactor;
                        double actPointLengthVarB = dCOParVal / EFFfactDef;

                        // Unlike milling, turning folds each axis's own tool correction into A and
                        // B directly, without rotating it, before the same solve.
                        if (!bFixedTNo)
                        {
                            refPointPoolwerFraFerA = refPointPoolwerFraFerA + turnMCorAdd;
                            actPointLengthVarB = actPointLengthVarB + turnMCorAdd2;
                        }
                        // Same two mirrored solves as in milling, with the same behavior at ±90
                        // degrees.
                        if (bGeoAddAdd)
                        {
                            CalcOffVal = ((refPointPoolwerFraFerA * Math.Cos((-angle / 180) * PIvalue)) + (actPointLengthVarB * Math.Sin((-angle / 180) * PIvalue)))
                                                       / ((Math.Cos((-angle / 180) * PIvalue) * Math.Cos((-angle / 180) * PIvalue))
                                                                     + (Math.Sin((-angle / 180) * PIvalue) * Math.Sin((-angle / 180) * PIvalue)));
                            geoCalOffset = (actPointLengthVarB - (CalcOffVal * Math.Sin((-angle / 180) * PIvalue))) / Math.Cos((-angle / 180) * PIvalue);

                        }
                        else
                        {
                            geoCalOffset = ((actPointLengthVarB * Math.Cos((-angle / 180) * PIvalue)) + (refPointPoolwerFraFerA * Math.Sin((-angle / 180) * PIvalue)))
                                                       / ((Math.Cos((-angle / 180) * PIvalue) * Math.Cos((-angle / 180) * PIvalue))
                                                                     + (Math.Sin((-angle / 180) * PIvalue) * Math.Sin((-angle / 180) * PIvalue)));
                            CalcOffVal = (refPointPoolwerFraFerA - (geoCalOffset * Math.Sin((-angle / 180) * PIvalue))) / Math.Cos((-angle / 180) * PIvalue);
                        }
                        // With fixed tool numbers, the corrections are added per axis after the
                        // solve instead.
                        if (bFixedTNo)
                        {
                            CalcOffVal = CalcOffVal + turnMCorAdd;
                            geoCalOffset = geoCalOffset + turnMCorAdd2;
                        }

                        if (BWoffsUndoList)
                        {
                            singleFirstWoffsChange.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workInd, AxAnCor];
                        }

                        // Unlike milling, the second turning axis does not subtract a kinematic
                        // center component.
                        dCalcSecOffs = AlnoTo.Channel.Positions.InchDetCalculatorOut((absPosMCSC / EFFfactDef) - geoCalC - geoCalOffset,
                                                                              chInd, !AlnoTo.Measure.Axes.AxData[AxAnCor].Rotary);

                        if (BWoffsUndoList)
                        {
                            COffsetInterface.WorkOffset.Offset[workInd, AxAnCor] = dCalcSecOffs;
                            singleFirstWoffsChange.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workInd, AxAnCor];
                            singleFirstWoffsChange.ChannelIndex = chInd;
                            singleFirstWoffsChange.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas + "(2.)";
                            singleFirstWoffsChange.OffsetNumber = workInd;
                            singleFirstWoffsChange.LocalAxisNumber = Secglaxi;
                            singleFirstWoffsChange.Type = UndoType.Woffoffset;
                            if (singleFirstWoffsChange.OldOffsetValue != singleFirstWoffsChange.NewOffsetValue)
                            {
                                WoffToUndoList(singleFirstWoffsChange);
                            }
                        }

                        // Adds the second axis's own name in parentheses when it differs from its
                        // origin name, as in milling.
                        if ((AxAnCor != SecglaxiGlob) && (AxAnCor > -1))
                        {
                            secAxOr += " (" + Params.Axis[AxAnCor].DispName1 + ")";
                        }

                        // Second-axis template using the turning tool label.
                        messTextSec = strCommAnf + turnCurrToolN + "(2.)" + secAxOr + strQ114C + " ={0} /" + angle.ToString().Replace(",", ".") + "°/";

                        if (BWoffsUndoList)
                        {
                            strTextCmdIn = strCommAnf + turnCurrToolN + "(2.)" + secAxOr + strQ114C + " =" + singleFirstWoffsChange.OldOffsetValue.ToString().Replace(",", ".") + " -> " + singleFirstWoffsChange.NewOffsetValue.ToString().Replace(",", ".") + " /" + angle.ToString().Replace(",", ".") + "°/";
                        }
                    }


                    if (BWoffsUndoList)
                    {
                        singleFirstWoffsChange.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workInd, glaxi];
                    }
                    // Same offset relation as milling: machine position minus center over factor,
                    // minus common and calculated parts.
                    dCalcOffs = AlnoTo.Channel.Positions.InchDetCalculatorOut(((absPosMCS - calcedOffDynWork) / EFFfactor) - CommonValue - CalcOffVal,
                                                                        chInd, !AlnoTo.Measure.Axes.AxData[glaxi].Rotary);

                    // Undo write, queued only when the value changed.
                    if (BWoffsUndoList)
                    {
                        COffsetInterface.WorkOffset.Offset[workInd, glaxi] = dCalcOffs;
                        singleFirstWoffsChange.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workInd, glaxi];
                        singleFirstWoffsChange.ChannelIndex = chInd;
                        singleFirstWoffsChange.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas;
                        singleFirstWoffsChange.OffsetNumber = workInd; // G54-57, WOFF or KONST-User
                        singleFirstWoffsChange.LocalAxisNumber = LocChInd;
                        singleFirstWoffsChange.Type = UndoType.Woffoffset;
                        if (singleFirstWoffsChange.OldOffsetValue != singleFirstWoffsChange.NewOffsetValue)
                        {
                            WoffToUndoList(singleFirstWoffsChange);
                        }
                    }

                    if ((glaxi != gloOrInd) && (glaxi > -1))
                    {
                        strOrgName += " (" + Params.Axis[glaxi].DispName1 + ")";
                    }

                    // Turning message template, shaped like the milling one but with the turning
                    // tool label.
                    messText = strCommAnf + turnCurrToolN + strOrgName + strQ114 + " =" + "{0} (" + strOneLineArgs + ")";
                    // Logs the old-to-new lines and refreshes the channel's work offsets and tool
                    // compensation, as in milling.
                    if (BWoffsUndoList)
                    {
                        strCommAnf += turnCurrToolN + strOrgName + strQ114 + " =" + singleFirstWoffsChange.OldOffsetValue.ToString().Replace(",", ".") + " -> " + singleFirstWoffsChange.NewOffsetValue.ToString().Replace(",", ".") + " (" + strOneLineArgs + ")";
                        CMessages.SetMsgFromCSharp(0, 9, 128, NumTextID, 1 + chInd, 0, 0, strCommAnf);

                        if (strTextCmdIn.Length > 0)
                        {
                            CMessages.SetMsgFromCSharp(0, 9, 128, NumTextID, 1 + chInd, 0, 0, strTextCmdIn);
                        }
                        AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(chInd, true, false);
                    }
                    // Only success path for turning.
                    bCalcValid = true;
                }
            }
            catch (Exception ReturSystemOffsetCall)
            {
                // The message, plus the inner exception's message when there is one, is posted
                // prefixed with "Offs calc: ". The method then falls through to return false.
                string errTxt = ReturSystemOffsetCall.Message;
                if (ReturSystemOffsetCall.InnerException != null)
                {
                    errTxt += " - " + ReturSystemOffsetCall.InnerException.Message;
                }
                CMessages.SetMsgFromCSharp(0, 9, 902, 9, 0, 0, 0, "Offs calc: " + errTxt);
            }

            // False unless a milling or turning branch finished; ref outputs may still hold
            // partial results.
            return bCalcValid;
        }
    }
}
