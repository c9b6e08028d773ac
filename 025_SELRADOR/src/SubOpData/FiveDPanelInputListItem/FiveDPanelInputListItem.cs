/*
 * Turns one FiveDDataList of tilted-plane settings into NC text, and maps rotary angle results
 * back into axis values. FiveDActTransData wraps a data list. Each of its Get methods returns one
 * block of lines ending in CRLF, or an empty string when its condition is not met, and callers
 * join these blocks. FiveDDataList is the plain carrier those methods read, and ResetVals defines
 * its defaults. RotaryAngleCalc calls Calc5DCommand for OperationListData.myChannelIndex and
 * copies one of the calculated positions into the caller's ref arguments.
 */
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using static AlnoTo.Direct.Channel.Positions;

namespace SELRADOR.SubOpData.FiveDPanelInputListItem
{
    class FiveDActTransData
    {
        FiveDDataList trans5AxList;
        /// <summary>
        /// In this class Reader is used only through CommaToDot, to format coordinates and angles.
        /// </summary>
        NCCodeRader Reader = new NCCodeRader();

        public FiveDActTransData(FiveDDataList ifDDataList)
        {
            trans5AxList = ifDDataList;
        }

        /// <summary>
        /// Returns an empty string when the list is null or RefPos is zero or negative. Otherwise
        /// it returns a G69.1 line followed by a G30 line with RefPos as P; RefPos 2 gives "G30 ZI0
        /// P2".
        /// </summary>
        public string GetRefPosLine()
        {
            string line  = "";
            if (trans5AxList != null && trans5AxList.RefPos > 0.0)
                {
                line += "G69.1" + "\r\n";
                line += "G30 ZI0 " + "P" + trans5AxList.RefPos +"\r\n";
            }
            return line;
        }

        /// <summary>
        /// Only the values 1 and 6 produce output. A double 1 concatenates as "1", giving "G53.1".
        /// The default -1 set by ResetVals yields an empty string.
        /// </summary>
        public string GetG53xLine()
        {
            string line = "";

            if (trans5AxList.G53G56 == 1/*G53.1*/ || trans5AxList.G53G56 == 6/*G53.6*/)
                {
                line += "G53." + trans5AxList.G53G56 + "\r\n";
                }
            return line;
        }

        /// <summary>
        /// NominalDirection chooses between two outputs: the three-point G68.2 form built from the
        /// G682 coordinates, XRot and AxOfRot, or the G68.3 form with coordinates included.
        /// </summary>
        public string GetG68XLine(bool headHeadMachine)
        {
            string line="";

             if (trans5AxList.NominalDirection)
            {
                line += GenerateG682P2Code(trans5AxList.G682X, trans5AxList.G682Y, trans5AxList.G682Z, trans5AxList.XRot,trans5AxList.AxOfRot);
            }
             else
             {
                line += GetG683Code(false);
             }
            return line;
        }


        /// <summary>
        /// Builds "G68.3 &lt;P&gt; [X Y Z] R&lt;r&gt;" and leaves out the coordinates when xyI is
        /// true. With P "P1", point (1,2,3) and R 45 it gives "G68.3 P1 X1 Y2 Z3 R45". G683_P is
        /// inserted as raw text.
        /// </summary>
        public string GetG683Code(bool xyI)
        {
            string line = "";
            line += "G68.3 " + trans5AxList.G683_P + " ";
            if (!xyI)
            {
                line += "X" + Reader.CommaToDot(trans5AxList.G682X) + " ";
                line += "Y" + Reader.CommaToDot(trans5AxList.G682Y) + " ";
                line += "Z" + Reader.CommaToDot(trans5AxList.G682Z) + " ";
            }
            line += "R" + Reader.CommaToDot(trans5AxList.G683_R) + "\r\n";
            return line;
        }

        /// <summary>
        /// Only the exact string "OFF" suppresses output. Any other value, including an empty one,
        /// is returned with CRLF appended.
        /// </summary>
        private string GetToolOutCode(string refposCode)
        {
            if (refposCode != "OFF") return (refposCode + "\r\n");
            return"";
        }

        /// <summary>
        /// Writes nothing when angleOfRot is zero. Otherwise Q1 is the given point, and Q2 and Q3
        /// are two more points offset from it, chosen by which EWindowInputs name equals axOfRot.
        /// The sine and cosine parts are written as bracket expression text, not computed here. If
        /// axOfRot matches none of the three names, only the Q1 line is written.
        /// </summary>
        private string GenerateG682P2Code(double xPos, double yPos, double zPos, double angleOfRot, string axOfRot)
        {
            string line = "";

            if (angleOfRot != 0)
            {
                // The control reads a dot as the decimal separator.
                string x = Reader.CommaToDot(xPos), y = Reader.CommaToDot(yPos), z = Reader.CommaToDot(zPos), angle = Reader.CommaToDot(angleOfRot);
                line += "G68.2 P2 Q1 X" + x + " Y" + y + " Z" + z + "\r\n";


                // With First, point (10,0,5) and angle 30: Q2 is X[10+ 1] Y0 Z5 and Q3 is X10 Y[0+
                // 10 * COS30] Z[5+ 10 * SIN30]. So Q2 steps along X and Q3 steps in the Y-Z plane
                // at the given angle.
                if (axOfRot == PlaneDefining.EWindowInputs.First.ToString())
                {
                    line += "G68.2 P2 Q2 X[" + x + "+ 1] Y" + y + " Z" + z + "\r\n";
                    line += "G68.2 P2 Q3 X" + x + " Y[" + y + "+ 10 * COS" + angle + "] Z[" + z + "+ 10 * SIN" + angle + "] \r\n";
                }
                else if (axOfRot == PlaneDefining.EWindowInputs.Second.ToString())
                {
                    // With Second, Q2 steps in the X-Z plane, with Z decreasing by the sine term,
                    // and Q3 steps 1 along Y.
                    line += "G68.2 P2 Q2 X[" + x + "+ 10 * COS" + angle + "] Y" + y + " Z[" + z + "- 10 * SIN" + angle + "] \r\n";
                    line += "G68.2 P2 Q3 X" + x + " Y[" + y + "+ 1] Z" + z + "\r\n";
                }
                else if (axOfRot == PlaneDefining.EWindowInputs.Third.ToString())
                {
                    // With Third, Q2 steps in the X-Y plane and Q3 steps 1 down along Z.
                    line += "G68.2 P2 Q2 X[" + x + "+ 10 * COS" + angle + "] Y[" + y + " + 10 * SIN" + angle + "] Z" + z + "\r\n";
                    line += "G68.2 P2 Q3 X" + x + " Y" + y + " Z[" + z + " - 1]\r\n";
                }
            }
            return line;
        }

    }
    /// <summary>
    /// Callers write the public fields directly. The constructor runs ResetVals, and calling it
    /// again restores every field to its default so an instance can be reused.
    /// </summary>
    public class FiveDDataList
    {
        public string Trans5AxType;

        public double FirstRotaryAxisPos;
        public double FirstRotaryAxisErr;
        public double SecondRotaryAxisPos;
        public double SecondRotaryAxisErr;

        public double G682X;
        public double G682Y;
        public double G682Z;
        public double G682I;
        public double G682J;
        public double G682K;

        public string AxOfRot;
        public double XRot;

        public double RefPos;
        /// <summary>
        /// Stored as a double, but GetG53xLine reads it as the digit after "G53.".
        /// </summary>
        public double G53G56;

        public double G683_R;
        /// <summary>
        /// True selects the G68.2 three-point output in GetG68XLine; false selects the G68.3 output
        /// with coordinates.
        /// </summary>
        public bool NominalDirection;
        public string G683_P;
        public PlaneDefining.Eside SideId = PlaneDefining.Eside.None;

        public FiveDDataList()
        {
            ResetVals();
        }

        public void ResetVals()
        {
            Trans5AxType = "";

            FirstRotaryAxisPos = 0;
            FirstRotaryAxisErr = 0;
            SecondRotaryAxisPos = 0;
            SecondRotaryAxisErr = 0;

            G682X = 0;
            G682Y = 0;
            G682Z = 0;
            G682I = 0;
            G682J = 0;
            G682K = 0;

            AxOfRot = "";
            XRot = 0;
            SideId = PlaneDefining.Eside.None;
            RefPos = 0;
            // -1 is neither of the values 1 and 6 that GetG53xLine accepts, so a freshly reset
            // list emits no G53 line.
            G53G56 = -1;
            G683_R = 0;
            G683_P = "";
            NominalDirection = false;
        }
    }

    class RotaryAngleCalc
    {
        NCCodeRader Reader = new NCCodeRader();

        /// <summary>
        /// Results come back only through the ref parameters, and outputs a branch does not assign
        /// keep the caller's values. A nonzero Calc5DCommand result is reported only in errText,
        /// and the positions are still copied when the array has more than one entry. Pos2 selects
        /// the second calculated position and any other calcedPosVal selects the first. Nothing is
        /// copied when xRotVal is empty.
        /// </summary>
        public void GetRotaryVals(ref double firstAxVal, ref double secondAxVal, ref double firstAxisErr, ref double secondAxisErr, ref sAngleCalcOut[] acCalcedPos,
             sAngleCalcInp acNominalPos, ref string errText, string axofRotVal, e5DCmd rotDir, bool headheadmach, string xRotVal, string calcedPosVal)
        {
            if (headheadmach)
            {
                if (axofRotVal != PlaneDefining.EWindowInputs.Third.ToString())
                {
                    acNominalPos.DivFi1 = -1;
                    acNominalPos.DivFi2 = -1;
                    int calcres5DABC = Calc5DCommand(OperationListData.myChannelIndex, rotDir, acNominalPos, ref acCalcedPos);
                    if (calcres5DABC != 0)
                    {
                        errText = ("5D ABC Calculation error. Result: " + calcres5DABC);
                    }

                    if (xRotVal != "" && acCalcedPos.Length > 1)
                    {
                        if (calcedPosVal == PlaneDefining.EHeadWinInputs.Pos2.ToString())
                        {
                            firstAxVal = acCalcedPos[1].Fi1;
                            secondAxVal = acCalcedPos[1].Fi2;
                            firstAxisErr = acCalcedPos[1].ErrFi1;
                            secondAxisErr = acCalcedPos[1].ErrFi2;
                        }
                        else
                        {
                            firstAxVal = acCalcedPos[0].Fi1;
                            secondAxVal = acCalcedPos[0].Fi2;
                            firstAxisErr = acCalcedPos[0].ErrFi1;
                            secondAxisErr = acCalcedPos[0].ErrFi2;
                        }

                    }

                }
                else
                {
                    // For the Third axis no calculation runs. The first axis takes the nominal Fi2
                    // converted by ToIntFromDouble, the second axis is fixed at 180, and both
                    // error outputs are left untouched.
                    int firstAxisval = Reader.ToIntFromDouble(acNominalPos.Fi2);
                    firstAxVal = firstAxisval;
                    secondAxVal = 180;
                }
            }
            else

            {
                // This branch matches the head-head branch except that Fi1 and Fi2 are swapped:
                // the first axis takes Fi2 and its error, and the second takes Fi1 and its error.
                if (axofRotVal != PlaneDefining.EWindowInputs.Third.ToString())
                {
                    acNominalPos.DivFi1 = -1;
                    acNominalPos.DivFi2 = -1;
                    int calcres5DABC = Calc5DCommand(OperationListData.myChannelIndex, rotDir, acNominalPos, ref acCalcedPos);
                    if (calcres5DABC != 0)
                    {
                        errText = ("5D ABC Calculation error. Result: " + calcres5DABC);
                    }

                    if (xRotVal != "" && acCalcedPos.Length > 1)
                    {
                        if (calcedPosVal == PlaneDefining.EHeadWinInputs.Pos2.ToString())
                        {
                            firstAxVal = acCalcedPos[1].Fi2;
                            secondAxVal = acCalcedPos[1].Fi1;
                            firstAxisErr = acCalcedPos[1].ErrFi2;
                            secondAxisErr = acCalcedPos[1].ErrFi1;
                        }
                        else
                        {
                            firstAxVal = acCalcedPos[0].Fi2;
                            secondAxVal = acCalcedPos[0].Fi1;
                            firstAxisErr = acCalcedPos[0].ErrFi2;
                            secondAxisErr = acCalcedPos[0].ErrFi1;
                        }

                    }

                }
                else
                {
                    int firstAxisval = Reader.ToIntFromDouble(acNominalPos.Fi2);
                    firstAxVal = firstAxisval;
                    secondAxVal = 180;
                }
            }


        }
    }
}
