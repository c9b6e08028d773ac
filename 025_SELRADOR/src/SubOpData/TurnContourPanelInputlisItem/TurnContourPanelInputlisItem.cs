/*
 * Provides three turning input panels. DinPanelInput offers four two-way choices keyed by its
 * private enum, whose member names also serve as the stored combo values that its Selected
 * predicates compare against. TurnContourFinishPanelInput adds turn movement controls to the tool
 * panel and puts a G0 Y line in front of its code when GetY0IfTurnMachWithY returns a Y word.
 * TurnContourPanelInput collects the cycle type, start point, depth, escape and allowances, and
 * its two change handlers relabel inputs and show or hide them. Its GetOperationNCCode emits a
 * rapid move to the start point followed by two cycle lines whose P and Q numbers come from the
 * counter given to the constructor.
 */
using System;
using System.Collections.Generic;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using static AlnoTo.Direct.Channel.ToolSolid;

namespace SELRADOR.SubOpData.TurnContourPanelInputlisItem
{
    /// <summary>
    /// Each combo is keyed by an enum name. The Place, Dir and Position combos store enum names
    /// (Corner/StartPoint, Left/Right, Ext/Int) as their values, while EF stores the plain letters
    /// E and F.
    /// </summary>
    class DinPanelInput : SubOpDataBase
    {
        private enum EAddresses
        {
            EF,
            Place,
            Corner,
            StartPoint,

            Dir,
            Left,
            Right,

            Position,
            Ext,
            Int
        }

        /// <summary>
        /// Adds the four combos in the order EF, Place, Dir, Position. The Selected methods below
        /// read them back by the same keys.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            var ekl = new InputDataComboBox(EAddresses.EF.ToString(), lorleToLang.DIN509EF, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                            new ComboListItemBase("E", "E", true, "DIN509E", ""), new ComboListItemBase("F", "F", true, "DIN509F", ""));
            AddInputControl(ekl);

        var placeL = new InputDataComboBox(EAddresses.Place.ToString(), lorleToLang.DIN509Place, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                new ComboListItemBase(lorleToLang.DIN509PlaceCorner, EAddresses.Corner.ToString(), true, "DIN509CornerPt", ""), new ComboListItemBase(lorleToLang.DIN509PlaceStart, EAddresses.StartPoint.ToString(), true, "DIN509StartPt", ""));
            AddInputControl(placeL);
            
        var dirL = new InputDataComboBox(EAddresses.Dir.ToString(), lorleToLang.DIN509Dir, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
          new ComboListItemBase(lorleToLang.Left, EAddresses.Left.ToString(), true, "DIN509Left", ""), new ComboListItemBase(lorleToLang.Right, EAddresses.Right.ToString(), true, "DIN509Right", ""));
            AddInputControl(dirL);

        var posL = new InputDataComboBox(EAddresses.Position.ToString(), lorleToLang.DIN509Place, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
         new ComboListItemBase(lorleToLang.DIN76Ext, EAddresses.Ext.ToString(), true, "DIN509Ext", ""), new ComboListItemBase(lorleToLang.DIN76Int, EAddresses.Int.ToString(), true, "DIN509Int", ""));
            AddInputControl(posL);
        }

        /// <summary>
        /// Returns true only when the EF combo holds "F"; any other value gives false.
        /// </summary>
        public bool SelectedIsF()
        {
            return GetNCWord(EAddresses.EF.ToString()) == "F";
        }

        /// <summary>
        /// Each of these predicates compares the stored NC word with an enum name, so the second
        /// choice or any other value yields false.
        /// </summary>
        public bool SelectedIsCorner()
        {
            return GetNCWord(EAddresses.Place.ToString()) == EAddresses.Corner.ToString();
        }

        public bool SelectedIsLeft()
        {
            return GetNCWord(EAddresses.Dir.ToString()) == EAddresses.Left.ToString();
        }

        public bool SelectedIsExt()
        {
            return GetNCWord(EAddresses.Position.ToString()) == EAddresses.Ext.ToString();
        }

    }

    internal class TurnContourFinishPanelInput : ToolPanelInput
    {
        public TurnContourFinishPanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, true) { }

        /// <summary>
        /// The base controls come first, and the turn movement controls are appended after them.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            base.AddControls(iEnabled);
            AddTurnMovementControls();
        }

        /// <summary>
        /// When GetY0IfTurnMachWithY returns a non-empty word, a G0 line carrying it precedes the
        /// base NC code. Otherwise the base code is returned as it is.
        /// </summary>
        public override string GetOperationNCCode()
        {
            string code = "";
            string Y0 = GetY0IfTurnMachWithY();
            if (Y0 != "")
            {
                code += "G0" + Y0 + "\r\n";
            }
            code += base.GetOperationNCCode();
            return code;
        }

    }

    /// <summary>
    /// Input panel of turn contour.
    /// For turning contour  NC code generation.
    /// </summary>
    public class TurnContourPanelInput : SubOpDataBase
    {
        /// <summary>
        /// This number is used for the P word of the second cycle line, and Q is this value plus
        /// one.
        /// </summary>
        private int thisContourNumber;

        public override eToolSolidType DefaultToolType { get { return eToolSolidType.Turn; } }
        public override string SubOperationId
        { get; set; }
        = "TurnContourPanel";

        private enum EAddresses
        {
            TurnType,
            XSTART,
            ZSTART,
            DofCut,
            XAllow,
            ZAllow,
            R,
            W,
            RoughType,
            StartPointType,
            Stock,
            Custom,
            Clearence
        }

        /// <summary>
        /// Creates  instance of TurnContourPanelInput.
        /// </summary>
        /// <param name="iSpCtor">Object with sub operation constructor data</param>
        /// <param name="iTurnContourCounter">Counts all TurnContour instances + 1</param>
        public TurnContourPanelInput(SubPanelCtor iSpCtor, int iTurnContourCounter)
            :
           base(iSpCtor, true)
        {
            // For example, a counter of 4 gives contour number 3, so the cycle lines carry P3 Q4.
            // A counter of 1 gives P0 Q1.
            thisContourNumber = iTurnContourCounter - 1;
        }

        /// <summary>
        /// Adds tool input controls.
        /// Adds controls with TurnContour panel specific controls.
        /// </summary>
        /// <param name="iEnabled">Controls enabled</param>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
            // The selected value G71, G72 or G73 is read back with GetNCWord. It selects the cycle
            // code, the letter of the depth word and whether the W word is written.
            var turnTypeInput = new InputDataComboBox(EAddresses.TurnType.ToString(), lorleToLang.DirectionOfCut, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                new ComboListItemBase("G71", "G71", true, "G71Es", lorleToLang.G77HelpText), new ComboListItemBase("G72", "G72", true, "G72Es", lorleToLang.G79HelpText), new ComboListItemBase("G73", "G73", true, "G73Es", lorleToLang.G73HelpText));
            turnTypeInput.InputChangeValue += new InputDataComboBox.InputChangeEvent(TurntypeCombo_SelectedItemChanged);
            AddInputControl(turnTypeInput);

            // The stored value Full, Without or Rest decides whether GetTurnRoughingCode appends
            // nothing, H1 or H-1.
            var roughTypeInput = new InputDataComboBox(EAddresses.RoughType.ToString(), lorleToLang.Rough_Name, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                new ComboListItemBase(lorleToLang.G71_Whole, "Full", true, "contourrough_complete", lorleToLang.G71_WholeHelpText), new ComboListItemBase(lorleToLang.G71_Without, "Without", true, "contourrough_skip", lorleToLang.G71_WithoutHelpText), new ComboListItemBase(lorleToLang.G71_Rest, "Rest", true, "contourrough_rest", lorleToLang.G71_RestHelpText));
            AddInputControl(roughTypeInput);

            // Stock takes the start point from the stock data K and D. Custom uses the XSTART and
            // ZSTART boxes.
            var startPointTypeL = new InputDataComboBox(EAddresses.StartPointType.ToString(), lorleToLang.Geometry_StartPoint, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
            new ComboListItemBase(lorleToLang.Start_Stock, EAddresses.Stock.ToString(), true, "WorkPiecePanel", ""), new ComboListItemBase(lorleToLang.Custom, EAddresses.Custom.ToString(), true, "StockNone", ""));
            AddInputControl(startPointTypeL);
            startPointTypeL.InputChangeValue += new InputDataComboBox.InputChangeEvent(StartPoint_SelectedItemChanged);

            AddInputControl(new InputDataTextBox(EAddresses.XSTART.ToString(), FirstAxis + " " + lorleToLang.Geometry_StartPoint, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G71StartPt", "", InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox(EAddresses.ZSTART.ToString(), WorkingAxis + " " + lorleToLang.Geometry_StartPoint, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G71StartPt", "", InputDataTextBox.eValueType.DoubleAny));

            AddInputControl(new InputDataTextBox(EAddresses.DofCut.ToString(), lorleToLang.DepthOfCut + " (" + lorleToLang.Geometry_Radius + ")", InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G71DofCut", "", InputDataTextBox.eValueType.DoubleAny));
            // R starts at 0.5. When G73 is selected, the turn type handler relabels this same box
            // as the number of cuts.
            var RTB = new InputDataTextBox(EAddresses.R.ToString(), lorleToLang.Escape, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, true, false, false, "G71Escape", "R", InputDataTextBox.eValueType.DoubleAny);
            RTB.NCValue = "0.5";
            AddInputControl(RTB);
            AddInputControl(new InputDataTextBox(EAddresses.XAllow.ToString(), FirstAxis + " " + lorleToLang.Allowance + " (" + lorleToLang.Stock_Diameter + ")", InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G71XAllow", lorleToLang.G71_XAllowanceHelpText, InputDataTextBox.eValueType.DoubleAny));

            AddInputControl(new InputDataTextBox(EAddresses.ZAllow.ToString(), WorkingAxis + " " + lorleToLang.Allowance, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G71ZAllow", lorleToLang.G71_ZAllowanceHelpText, InputDataTextBox.eValueType.DoubleAny));

            // The W box is written only under G73, and the turn type handler shows it only for
            // that choice.
            AddInputControl(new InputDataTextBox(EAddresses.W.ToString(), WorkingAxis + " " + lorleToLang.AllowanceRough, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G73ZRoughAllow", "W", InputDataTextBox.eValueType.DoubleAny));

            // The clearance box stays hidden until the Stock start point is chosen. An empty value
            // counts as 1 in GetOperationNCCode.
            var clearanceTB = new InputDataTextBox(EAddresses.Clearence.ToString(), lorleToLang.AmountofClearance, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "lorleTo_LOGO", lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " 1 mm (" + lorleToLang.Geometry_Radius + ")",InputDataTextBox.eValueType.DoubleAny);

            clearanceTB.Visible = false;
            AddInputControl(clearanceTB);

            // Every control, including the hidden clearance box, must already be added at this
            // point, because both handlers index WindowInput by these keys. Resetting to -1 first
            // makes each assignment of 0 a change, so the handlers run and set labels, help images
            // and visibility for the first choices.
            turnTypeInput.SelectedIndex = -1;
            turnTypeInput.SelectedIndex = 0; // gives rise to event to refresh drawing
            startPointTypeL.SelectedIndex = -1;
            startPointTypeL.SelectedIndex = 0;
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// Stock hides the X/Z start boxes, drops their required flag and shows the clearance box;
        /// Custom does the reverse. The drawing is refreshed only when the panel itself is visible.
        /// </summary>
        private void StartPoint_SelectedItemChanged(object sender, System.EventArgs e)
        {
            if (((InputDataComboBox)WindowInput[EAddresses.StartPointType.ToString()]).SelectedItem.Val.ToString() == EAddresses.Stock.ToString())
            {

                WindowInput[EAddresses.XSTART.ToString()].Required = false;
                WindowInput[EAddresses.ZSTART.ToString()].Required = false;

                WindowInput[EAddresses.XSTART.ToString()].Visible = false;
                WindowInput[EAddresses.ZSTART.ToString()].Visible = false;
                WindowInput[EAddresses.Clearence.ToString()].Visible = true;
            }
            else
            {
                WindowInput[EAddresses.XSTART.ToString()].Required = true;
                WindowInput[EAddresses.ZSTART.ToString()].Required = true;
                WindowInput[EAddresses.XSTART.ToString()].Visible = true;
                WindowInput[EAddresses.ZSTART.ToString()].Visible = true;
                WindowInput[EAddresses.Clearence.ToString()].Visible = false;
            }
            if (Visible) RefreshDrawingInput(WindowInput);

        }

        // Called when turn type combo changed.
        private void TurntypeCombo_SelectedItemChanged(object sender, System.EventArgs e)
        {
            InputDataBase selectedItem = null;
            // Nothing changes unless the sender's selection is a combo list item. In that case the
            // labels and help images of the depth and R boxes are set for the chosen cycle, and
            // the drawing is refreshed afterwards.
            if (IsSelectedItemComoListItemBase(sender, e, ref selectedItem))
            {
                if (selectedItem.NCWord == "G73")
                {
                    // Under G73 the DofCut box holds the X rough allowance and R holds the number
                    // of cuts, but GetTurnRoughingCode still writes them as the U and R words.
                    WindowInput[EAddresses.DofCut.ToString()].LabelText = FirstAxis + " " + lorleToLang.AllowanceRough + " (" + lorleToLang.Geometry_Radius + ")";
                    WindowInput[EAddresses.DofCut.ToString()].HelpImage = "G73XRoughAllow";
                    WindowInput[EAddresses.R.ToString()].LabelText = lorleToLang.NrOfCuts;
                    WindowInput[EAddresses.R.ToString()].HelpImage = "G73NrofCuts";
                    WindowInput[EAddresses.W.ToString()].Visible = true;

                    WindowInput[EAddresses.XSTART.ToString()].HelpImage = "G73StartPt";
                    WindowInput[EAddresses.ZSTART.ToString()].HelpImage = "G73StartPt";
                    WindowInput[EAddresses.XAllow.ToString()].HelpImage = "G73XAllow";
                    WindowInput[EAddresses.ZAllow.ToString()].HelpImage = "G73ZAllow";
                }

                // G72 and G71 set the same labels and hide W; they differ only in their help
                // images.
                if (selectedItem.NCWord == "G72")
                {
                    WindowInput[EAddresses.DofCut.ToString()].LabelText = lorleToLang.DepthOfCut + " (" + lorleToLang.Geometry_Radius + ")";
                    WindowInput[EAddresses.DofCut.ToString()].HelpImage = "G72DofCut";
                    WindowInput[EAddresses.R.ToString()].LabelText = lorleToLang.Escape;
                    WindowInput[EAddresses.R.ToString()].HelpImage = "G72Escape";
                    WindowInput[EAddresses.W.ToString()].Visible = false;

                    WindowInput[EAddresses.XSTART.ToString()].HelpImage = "G72StartPt";
                    WindowInput[EAddresses.ZSTART.ToString()].HelpImage = "G72StartPt";
                    WindowInput[EAddresses.XAllow.ToString()].HelpImage = "G72XAllow";
                    WindowInput[EAddresses.ZAllow.ToString()].HelpImage = "G72ZAllow";
                }
                if (selectedItem.NCWord == "G71")
                {
                    WindowInput[EAddresses.DofCut.ToString()].LabelText = lorleToLang.DepthOfCut + " (" + lorleToLang.Geometry_Radius + ")";
                    WindowInput[EAddresses.DofCut.ToString()].HelpImage = "G71DofCut";
                    WindowInput[EAddresses.R.ToString()].LabelText = lorleToLang.Escape;
                    WindowInput[EAddresses.R.ToString()].HelpImage = "G71Escape";
                    WindowInput[EAddresses.W.ToString()].Visible = false;

                    WindowInput[EAddresses.XSTART.ToString()].HelpImage = "G71StartPt";
                    WindowInput[EAddresses.ZSTART.ToString()].HelpImage = "G71StartPt";
                    WindowInput[EAddresses.XAllow.ToString()].HelpImage = "G71XAllow";
                    WindowInput[EAddresses.ZAllow.ToString()].HelpImage = "G71ZAllow";
                }
                RefreshDrawingInput(WindowInput);
            }
        }

        /// <summary>
        /// Returns an empty string and marks the start point input invalid when Stock is chosen but
        /// the stock data lack K or D.
        /// </summary>
        public override string GetOperationNCCode(GenerateNCData genData)
        {
            
            bool isStockValue = ((InputDataComboBox)WindowInput[EAddresses.StartPointType.ToString()]).SelectedItem.Val.ToString() == EAddresses.Stock.ToString();
            // Clearance applies only to the Stock start point. With Custom it is forced to 0, so
            // the entered X/Z start is used unchanged.
            double clearance = isStockValue ? Reader.ToDoubleFromString(GetNCValue(EAddresses.Clearence.ToString()) == "" ? "1" : GetNCValue(EAddresses.Clearence.ToString())) : 0d;
            // A factor of 2 doubles the clearance on an axis flagged IsDiam.
            double firstAxFactor = AxS.AxList[FirstAxis].IsDiam ? 2 : 1;
            double wokAxFactor = AxS.AxList[WorkingAxis].IsDiam ? 2 : 1;
            if (isStockValue) {
                if (!genData.StockData.ContainsKey("K") || !genData.StockData.ContainsKey("D")) {
                    SetValidationWindowinput(EAddresses.StartPointType.ToString(), false);
                    ValidateErrorEventFire(PanelName + "\r\n" + lorleToLang.Turning_StockError);
                    return "";
                }
            }
            
            // turnType is 1 for G72 and 0 otherwise. As a result G72 adds clearance to X only,
            // while G71 and G73 add it to Z only.
            double turnType = GetNCWord(EAddresses.TurnType.ToString()) == "G72" ? 1 : 0;
            // With the Stock start, Z is the negated K value and X is the D value. Take K 50, D
            // 40, an empty clearance (1), Z not a diameter axis and X a diameter axis. G71 then
            // gives Z -49 and X 40, and G72 gives Z -50 and X 42.
            string mZStart = isStockValue ? (-genData.StockData["K"]).ToString() : GetNCValue(EAddresses.ZSTART.ToString());
            string xStart = isStockValue ? genData.StockData["D"].ToString() : GetNCValue(EAddresses.XSTART.ToString());
            // Both start values pass through Reader.CommaToDot before they are parsed and again
            // after they are formatted.
            var zStartWithClear = Reader.CommaToDot((Reader.ToDoubleFromString(Reader.CommaToDot(mZStart)) + ((1 - turnType) * clearance * wokAxFactor)).ToString());
            var xStartWithClear = Reader.CommaToDot((Reader.ToDoubleFromString(Reader.CommaToDot(xStart)) + ((turnType) * Math.Abs(clearance) * firstAxFactor)).ToString());

            // The rapid move to the start point is placed before the two cycle lines.
            return GetRapidPosTurn(xStartWithClear, zStartWithClear) + GetTurnRoughingCode();
        }

        /// <summary>
        /// Get block of code for; G7x ,..
        /// </summary>
        private string GetTurnRoughingCode()
        {
            // Builds two lines that share the same prefix of cycle G code, mill-turn code and a
            // space. The first line carries the depth and R words; the second carries P/Q with
            // optional allowances and an H word.
            string code = "";
            string millTurnCode = GetMillTurnCode();
            var operation = GetNCWord(EAddresses.TurnType.ToString()) + millTurnCode + " ";
            code += operation;
            // The depth goes under U, except that G72 uses W. G73 keeps U but inserts its W word
            // first.
            string uType = "U";
            if (GetNCWord(EAddresses.TurnType.ToString()) == "G72")
            {
                uType = "W";
            }
            else if (GetNCWord(EAddresses.TurnType.ToString()) == "G73")
            {
                code += GetNCWordWithSpace(EAddresses.W.ToString());
            }
            // Take G71, depth 2, contour number 3, X allowance 0.4, Z allowance 0.1 and Full. Line
            // one is the prefix, U2 and the R word. Line two is the prefix followed by P3 Q4 U0.4
            // W0.1.
            code += uType + GetNCValue(EAddresses.DofCut.ToString()) + " " + GetNCWordWithSpace(EAddresses.R.ToString()) + "\r\n" +
                   operation + "P" + thisContourNumber + " Q" + (thisContourNumber + 1);
            // Each allowance is appended only when its NC word is non-empty.
            if (GetNCWord(EAddresses.XAllow.ToString()) != "")
            {
                code += " U" + GetNCValue(EAddresses.XAllow.ToString());
            }
            if (GetNCWord(EAddresses.ZAllow.ToString()) != "")
            {
                code += " W" + GetNCValue(EAddresses.ZAllow.ToString());
            }
            // Full adds no H word; Without adds H1, and Rest adds H-1.
            if (GetNCWord(EAddresses.RoughType.ToString()) == "Without")
            {
                code += " H1";
            }
            else if (GetNCWord(EAddresses.RoughType.ToString()) == "Rest")
            {
                code += " H-1";
            }
            code += "\r\n";
            return code;

        }

        /// <summary>
        /// Selects the Custom start point before the base class loads values from the given NC
        /// lines. This puts the panel in the mode that uses explicit X and Z start values.
        /// </summary>
        public override void SetWindowInputs(List<string> nCCode, int startLineId, int endlineId, string iFileName)
        {
            ((InputDataComboBox)WindowInput[EAddresses.StartPointType.ToString()]).SetSelectedItem(EAddresses.Custom.ToString());
            base.SetWindowInputs(nCCode, startLineId, endlineId, iFileName);
        }

    }
}
