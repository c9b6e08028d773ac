/*
 * Adds abandon moves to a converted contour, held as a list of ContourLine elements whose
 * CurrentContour maps address keys to values. A contour whose first and last points match is
 * treated as closed. It goes to ClosedContourAbandon's longest-arc or longest-line routine, picked
 * either by the element at approachID or by approachType with a fallback to the other routine. Any
 * other contour is open. It may first be reversed, with Left and Right swapped, and then gets a
 * move at each end from OpenContourAbandon. The list is updated through ref, and any exception
 * becomes text appended to errText rather than being rethrown.
 */
using SELRADOR.MachinePostProc;
using System;
using System.Collections.Generic;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    public class Abandon
    {
        /// <summary>
        /// Supplies the FirstAxis and SecondAxis keys used to read coordinates from each element;
        /// the same object is handed to both abandon helpers.
        /// </summary>
        AxesSpindles AxS;
        public string FirstAxis => AxS.FirstAxis;
        public string SecondAxis => AxS.SecondAxis;

        public Abandon(AxesSpindles iAxS)
        {
            AxS = iAxS;
        }
        /// <summary>
        /// approachID picks a specific element for a closed contour, and any value outside
        /// 0..Count-1, such as -1, makes the method choose automatically. errText is only appended
        /// to here, never cleared.
        /// </summary>
        public void AddAbandon(ref List<ContourLine> convertedPocketNCCodeList, string g41g42Temp, double approachVal,
                            double diamVal, bool m3Rotation, bool downMilling, string approachType, int approachID,
                            double approachOverlap, bool reverseOpenContour, double nrOfPasses, string approachDirection, bool abandonIsG0, int correctionNumber, ref string errText)
        {
            try
            {
                NCCodeRader Reader = new NCCodeRader();
                double gVal = -1;
                bool approachAdded = false;
                ClosedContourAbandon CloAb = new ClosedContourAbandon(AxS);
                OpenContourAbandon OpenAb = new OpenContourAbandon(AxS);
                // The closed test compares the first and last elements' coordinates after each
                // passes through Reader.Rounder with argument 2. An empty list throws here and
                // ends in the catch block; a single-element list compares an element with itself
                // and counts as closed.
                if (Reader.Rounder(convertedPocketNCCodeList[0].CurrentContour[FirstAxis], 2) ==
                        Reader.Rounder(convertedPocketNCCodeList[convertedPocketNCCodeList.Count - 1].CurrentContour[FirstAxis],2)
                        && Reader.Rounder(convertedPocketNCCodeList[0].CurrentContour[SecondAxis], 2) ==
                        Reader.Rounder(convertedPocketNCCodeList[convertedPocketNCCodeList.Count - 1].CurrentContour[SecondAxis], 2)) // handle as closed contour
                {
                    // With a valid approachID, the G code of that element decides the routine: G2
                    // or G3 goes to the arc routine and anything else to the line routine, with no
                    // fallback if nothing is added.
                    if (approachID > -1 && approachID < convertedPocketNCCodeList.Count)
                    {
                        gVal = convertedPocketNCCodeList[approachID].CurrentContour["G"];
                        if (gVal == 2 || gVal == 3)
                        {
                            CloAb.GetLongestArcCode(ref convertedPocketNCCodeList, g41g42Temp, approachVal,
                                                    diamVal, m3Rotation, downMilling, approachID,
                                                    ref approachAdded, approachOverlap, false, nrOfPasses, abandonIsG0,correctionNumber,ref errText);
                        }
                        else
                        {
                            CloAb.GetLongestLineCode(ref convertedPocketNCCodeList, g41g42Temp, approachVal,
                                                    diamVal, m3Rotation, downMilling, approachID,
                                                    ref approachAdded, approachOverlap, false, nrOfPasses, abandonIsG0, correctionNumber, ref errText);
                        }
                    }
                    // Abandon is set to Automatic, so search for longest arc or line and add the ponint
                    else if (approachType == ContourFinishingPanelBase.EAddresses.ToArc.ToString() || gVal == 2 || gVal == 3)
                    {
                        // In this automatic branch gVal is still -1, so only approachType decides
                        // the order. ToArc tries the longest arc first and falls back to the
                        // longest line while approachAdded stays false; the else branch tries line
                        // first, then arc.
                        CloAb.GetLongestArcCode(ref convertedPocketNCCodeList, g41g42Temp, approachVal,
                                                    diamVal, m3Rotation, downMilling, approachID,
                                                    ref approachAdded, approachOverlap, false, nrOfPasses, abandonIsG0, correctionNumber, ref errText);
                        if (!approachAdded)
                        {
                            CloAb.GetLongestLineCode(ref convertedPocketNCCodeList, g41g42Temp, approachVal,
                                                    diamVal, m3Rotation, downMilling, approachID,
                                                    ref approachAdded, approachOverlap, false, nrOfPasses, abandonIsG0, correctionNumber, ref errText);
                        }
                    }
                    else
                    {
                        CloAb.GetLongestLineCode(ref convertedPocketNCCodeList, g41g42Temp, approachVal,
                                                    diamVal, m3Rotation, downMilling, approachID,
                                                    ref approachAdded, approachOverlap, false, nrOfPasses, abandonIsG0, correctionNumber, ref errText);
                        if (!approachAdded)
                        {
                            CloAb.GetLongestArcCode(ref convertedPocketNCCodeList, g41g42Temp, approachVal,
                                                    diamVal, m3Rotation, downMilling, approachID,
                                                    ref approachAdded, approachOverlap, false, nrOfPasses, abandonIsG0, correctionNumber, ref errText);
                        }
                    }
                }
                else // is open contour
                {
                    // side is fixed at 1 for open contours, so InSide and Outside map as for side
                    // 1 in GetG41G42Val; OnCo records whether the setting is one of the OnContour
                    // variants.
                    double g41g42Val = 0;
                    int side = 1;
                    bool OnCo = false;
                    AbandonMethods AbMet =
                        new AbandonMethods(FirstAxis,SecondAxis);
                    g41g42Val = AbMet.GetG41G42Val(side, g41g42Temp, ref OnCo);
                  
                    // Reversing runs the contour the other way, so Left and Right are swapped. The
                    // swapped value is what g41g42Val is recomputed from and what the later
                    // end-move calls receive.
                    if (reverseOpenContour)
                    {
                        if (g41g42Temp == ContourFinishingPanelBase.EAddresses.Left.ToString())
                        {
                            g41g42Temp = ContourFinishingPanelBase.EAddresses.Right.ToString();
                        }
                        else if (g41g42Temp == ContourFinishingPanelBase.EAddresses.Right.ToString())
                        {
                            g41g42Temp = ContourFinishingPanelBase.EAddresses.Left.ToString();
                        }
                        g41g42Val = AbMet.GetG41G42Val(side,g41g42Temp, ref OnCo);
                        ReverseContour ReverseC = new ReverseContour(convertedPocketNCCodeList,
                                                                     g41g42Val,FirstAxis,SecondAxis);
                        // ReverseC was built with the computed 41 or 42 value, but for an
                        // OnContour setting ReverseThisContour itself receives 40. The reversed
                        // list replaces the caller's list through ref.
                        if (OnCo)
                        {
                            g41g42Val = 40;
                        }
                        convertedPocketNCCodeList = ReverseC.ReverseThisContour(convertedPocketNCCodeList, g41g42Val);
                    }
                    // The start move depends on element 1, the first motion element: G1 gets the
                    // line-based move and any other G the arc-based one, both anchored at index 1.
                    if (convertedPocketNCCodeList[1].CurrentContour["G"] == 1)
                    {
                        OpenAb.GetOpenLineCode(ref convertedPocketNCCodeList, g41g42Temp,
                                            approachVal, diamVal, m3Rotation, downMilling, 1,
                                            approachOverlap, nrOfPasses, approachDirection, abandonIsG0, correctionNumber);
                        
                    }
                    else
                    {
                        OpenAb.GetOpenArcCode(ref convertedPocketNCCodeList, g41g42Temp,
                                            approachVal, diamVal, m3Rotation, downMilling, 1,
                                            approachOverlap, nrOfPasses, approachDirection, abandonIsG0, correctionNumber);
                    }
                    // This check runs after the start call has updated the list through ref, so
                    // Count - 1 refers to the last element of the list as it now stands.
                    if (convertedPocketNCCodeList[convertedPocketNCCodeList.Count - 1].CurrentContour["G"] == 1)
                    {
                        OpenAb.GetOpenLineCode(ref convertedPocketNCCodeList, g41g42Temp, approachVal,
                                                diamVal, m3Rotation, downMilling, convertedPocketNCCodeList.Count - 1, approachOverlap, nrOfPasses, approachDirection, abandonIsG0, correctionNumber);
                    }
                    else
                    {
                        OpenAb.GetOpenArcCode(ref convertedPocketNCCodeList, g41g42Temp, approachVal,
                        diamVal, m3Rotation, downMilling, convertedPocketNCCodeList.Count - 1, approachOverlap, nrOfPasses, approachDirection, abandonIsG0, correctionNumber);
                    }
                }
            }
            catch (Exception )
            {
                // Any exception above lands here. The abandon error text is passed to
                // myMessage.SetMessage with "Abandon" and 600, then appended to errText together
                // with the contact text, after a line break if errText already holds text. Changes
                // made to the list before the failure stay in place.
                string errMsg = lorleToLang.Message_AbandonError;
                myMessage.SetMessage("Abandon", errMsg, 600);
                if (errText != "")
                    errText += "\r\n";
                errText += errMsg + "\r\n" +
                    lorleToLang.Message_Contact;
            }
        }


    }
}
