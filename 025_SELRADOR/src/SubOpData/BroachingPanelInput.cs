/*
 * Collects broaching parameters in a panel and turns parsed NC words into a block of G-code text.
 * AddControls adds the tool inputs and then three numeric fields keyed by the EAddresses names C,
 * Q and R. GetBroachingCode reads the working plane from the first word of the list it is given
 * and maps that plane to four coordinate letters and one depth letter. It gathers coordinates, a
 * length value and a depth value from the list, gets a list of depths from Reader.CutDepthList and
 * the Q word from this panel, and writes one positioning pair followed by two lines per depth.
 * GetOperationNCCode builds a separate short string from the R and FeedAxis inputs.
 */
using System;
using System.Collections.Generic;
using SELRADOR.InputData;
using System.Windows.Forms;
using SELRADOR.Operations;
using SELRADOR.MainCtrls;
using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData
{
    /// <summary>
    /// Panel for the broaching sub-operation; its inputs are read back by name through GetNCWord
    /// and GetNCValue.
    /// </summary>
    public class BroachingPanelInput : SubOpDataBase
    {
        /// <summary>
        /// Each member's ToString() is used as a string key: C, Q and R name input controls,
        /// FeedAxis and FirstAxis are compared with NC word text, and G17, G18 and G19 are matched
        /// against the NCWord of the first geometry word.
        /// </summary>
        public enum EAddresses
        {
            P,
            M,
            X,
            Y,
            Z,
            U,
            V,
            W,
            FeedAxis,
            FirstAxis,
            SecondAxis,
            C,
            Q,
            R,
            WorkPlane,
            G17,
            G18,
            G19
        }
        public String FirstInc { get; set; }
        public String SecondInc { get; set; }

        private String BoringGCode { get; set; }

        public override string SubOperationId { get; set; } = "BROACHING";
        public BroachingPanelInput(SubPanelCtor iSpCtor)
            : base(iSpCtor, false)
        {

        }

        protected override void AddValidationInputs()
        {

        }

        /// <summary>
        /// The tool inputs are added before the C, Q and R fields. The enabled state from iEnabled
        /// is applied before base.AddControls is called with true.
        /// </summary>
        public override void AddControls(bool iEnabled = false)
        {
            AddToolInputControls();

            // The C field accepts doubles greater than 0 and below 100 (DoubleGT0 with
            // DoubleLT100). Its help text gives 99 percent as the maximum.
            InputDataTextBox BoreDepthInputCtrl = new InputDataTextBox(EAddresses.C.ToString(), lorleToLang.DepthOfCutRadial,
                                                                       InputDataBase.eLinkType.NCDirectAddress,
                                                                       InputDataBase.eTagType.Operation, false, true,
                                                                       true, false, false, "G410_C",
                                                                       lorleToLang.DepthOfCutRadialHelpText + "\r\n" +
                                                                       lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent,
                                                             InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLT100);
            AddInputControl(BoreDepthInputCtrl);

            InputDataTextBox BoreQInputCtrl = new InputDataTextBox(EAddresses.Q.ToString(), lorleToLang.DepthOfCut,
                                                                   InputDataBase.eLinkType.NCDirectAddress,
                                                                    InputDataBase.eTagType.Operation, false, true,
                                                                     false, false, false, "G83angPointQ",
                                                             lorleToLang.DepthOfCutHelpText, InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(BoreQInputCtrl);


            // R is the only field of the three that takes any double value, including zero and
            // negatives.
            InputDataTextBox BoreRInputCtrl = new InputDataTextBox(EAddresses.R.ToString(), lorleToLang.Fillet,
                                                                   InputDataBase.eLinkType.NCDirectAddress,
                                                                   InputDataBase.eTagType.Operation, false,
                                                                   true, false, false, false,
                  "G81angPointR",
                  lorleToLang.Fillet, InputDataTextBox.eValueType.DoubleAny);
            AddInputControl(BoreRInputCtrl);

            SetControlsEnable(iEnabled);
            base.AddControls(true);
        }

        /// <summary>
        /// Builds the broaching program from a list of words whose first entry names the plane. An
        /// empty list throws ArgumentOutOfRangeException at GeomList[0]. If the first word is none
        /// of G17, G18 or G19, every letter and value stays empty, but the output lines are still
        /// built.
        /// </summary>
        public String GetBroachingCode(List<CNCWord> GeomList)
        {
            String FirstCord = "";
            String SecondCord = "";
            String ThirdCord = "";
            String FourthCord = "";
            String LengthText = "";
            String DepthBroachingText = "";
            String cord1 = "";
            String cord2 = "";
            String cord3 = "";
            String cord4 = "";
            String DepthCordinate1 = "";
            // The output ends with O0 unless some word in the list has NCWord "SecondAxis", in
            // which case it ends with O1.
            bool IsFirstAxis = true;
            String CutDepth, FinalProgramText;
            List<String> Depthlist;
            String Axis;

            // The whole Q word is taken exactly as GetNCWord returns it and is placed unchanged on
            // every G1460 line.
            CutDepth = GetNCWord(EAddresses.Q.ToString());

            FinalProgramText = "";
            // In the G17 plane the coordinate letters are X, Y, U and V, depth moves go along Z,
            // and the depth text comes from address BP. The address tests compare exact,
            // case-sensitive strings, and when an address appears more than once the last value
            // wins.
            if (GeomList[0].NCWord.ToString() == EAddresses.G17.ToString())
            {
                DepthCordinate1 = "Z";
                cord1 = "X";
                cord2 = "Y";
                cord3 = "U";
                cord4 = "V";
                foreach (CNCWord _CNCWord in GeomList)
                {

                    if (_CNCWord.Address == "X")
                    {
                        FirstCord = _CNCWord.Value;
                    }
                    else if (_CNCWord.Address == "Y")
                    {
                        SecondCord = _CNCWord.Value;
                    }
                    else if (_CNCWord.Address == "U")
                    {
                        ThirdCord = _CNCWord.Value;
                    }
                    else if (_CNCWord.Address == "V")
                    {
                        FourthCord = _CNCWord.Value;
                    }
                    else if (_CNCWord.NCWord == "SecondAxis")
                    {
                        IsFirstAxis = false;
                    }
                    else if (_CNCWord.Address == "T")
                    {
                        LengthText = _CNCWord.Value;
                    }
                    else if (_CNCWord.Address == "BP")
                    {
                        DepthBroachingText = _CNCWord.Value;
                    }
                }
            }
            else if (GeomList[0].NCWord.ToString() == EAddresses.G18.ToString())
            {
                // In the G18 plane the coordinate letters are Z, X, W and U, depth moves go along
                // Y, and the depth text comes from address B.
                DepthCordinate1 = "Y";
                cord1 = "Z";
                cord2 = "X";
                cord3 = "W";
                cord4 = "U";
                foreach (CNCWord _CNCWord in GeomList)
                {

                    if (_CNCWord.Address == "Z")
                    {
                        FirstCord = _CNCWord.Value;
                    }
                    else if (_CNCWord.Address == "X")
                    {
                        SecondCord = _CNCWord.Value;
                    }
                    else if (_CNCWord.Address == "W")
                    {
                        ThirdCord = _CNCWord.Value;
                    }
                    else if (_CNCWord.Address == "U")
                    {
                        FourthCord = _CNCWord.Value;
                    }
                    else if (_CNCWord.NCWord == "SecondAxis")
                    {
                        IsFirstAxis = false;
                    }
                    else if (_CNCWord.Address == "T")
                    {
                        LengthText = _CNCWord.Value;
                    }
                    else if (_CNCWord.Address == "B")
                    {
                        DepthBroachingText = _CNCWord.Value;
                    }
                }
            }
            else if (GeomList[0].NCWord.ToString() == EAddresses.G19.ToString())
            {
                // In the G19 plane the coordinate letters are Y, Z, V and W, depth moves go along
                // X, and the depth text comes from address B.
                DepthCordinate1 = "X";
                cord1 = "Y";
                cord2 = "Z";
                cord3 = "V";
                cord4 = "W";
                foreach (CNCWord _CNCWord in GeomList)
                {

                    if (_CNCWord.Address == "Y")
                    {
                        FirstCord = _CNCWord.Value;
                    }
                    else if (_CNCWord.Address == "Z")
                    {
                        SecondCord = _CNCWord.Value;
                    }
                    else if (_CNCWord.Address == "V")
                    {
                        ThirdCord = _CNCWord.Value;
                    }
                    else if (_CNCWord.Address == "W")
                    {
                        FourthCord = _CNCWord.Value;
                    }
                    else if (_CNCWord.NCWord == "SecondAxis")
                    {
                        IsFirstAxis = false;
                    }
                    else if (_CNCWord.Address == "T")
                    {
                        LengthText = _CNCWord.Value;
                    }
                    else if (_CNCWord.Address == "B")
                    {
                        DepthBroachingText = _CNCWord.Value;
                    }
                }
            }
            // The number of passes equals the number of entries in Depthlist. An empty list yields
            // only the two G0 lines.
            Depthlist = Reader.CutDepthList(LengthText, DepthBroachingText, GetNCValue(EAddresses.Q.ToString()));


            if (IsFirstAxis == true)
            { Axis = "O0"; }
            else
            { Axis = "O1"; }


            // First a rapid move to the first two coordinates, then a rapid move on the depth axis
            // to the T value. Example in G17 with X10 Y5 U20 V5 T2: "G0 X10 Y5" and then "G0 Z2".
            FinalProgramText += "G0 " + cord1 + FirstCord + " " + cord2 + SecondCord + "\r\n";
            FinalProgramText += "G0 " + DepthCordinate1 + LengthText + "\r\n";
            foreach (String _depth in Depthlist)
            {
                FinalProgramText += "G1 " + DepthCordinate1 + _depth + "\r\n";
                // Each depth d writes "G1 " plus the depth letter plus d, followed by a G1460 line
                // with all four coordinates. Continuing the example with d = -1 and O0, the second
                // line is "G1460 X10 Y5 U20 V5 " plus the Q word plus " O0".
                FinalProgramText += "G1460 " + cord1 + FirstCord + " " + cord2 + SecondCord + " " + cord3 + ThirdCord + " " + cord4 + FourthCord + " " + CutDepth + " " + Axis + "\r\n";
            }

            return FinalProgramText;
        }

        /// <summary>
        /// Returns the R word followed by a space only when R is non-empty, then O0 or O1. Example:
        /// R word "R2" with FeedAxis set to FirstAxis gives "R2 O0".
        /// </summary>
        public override string GetOperationNCCode()
        {
            string mycode = "";
            String FirstAxisCord = GetNCValue(EAddresses.X.ToString());

            if (GetNCWord(EAddresses.R.ToString()) != "")
            {
                String R = GetNCWord(EAddresses.R.ToString());
                mycode += R + " ";
            }

            // Any FeedAxis text other than exactly "FirstAxis", including an empty one, selects
            // O1.
            if (GetNCWord(EAddresses.FeedAxis.ToString()) == EAddresses.FirstAxis.ToString())
            {

                mycode += "O0";
            }
            else
            {

                mycode += "O1";

            }

            return mycode;
        }

        public override String GetPanelNCCode(int panelId, GenerateNCData genData)
        {
            return base.GetPanelNCCode(panelId, genData);
        }
    }
}
