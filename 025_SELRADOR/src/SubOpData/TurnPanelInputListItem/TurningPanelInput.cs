/*
 * Builds a turning panel and turns its values into NC text. The panel holds tool inputs, a cut
 * type choice among G79, G77 and G78, and a start-point mode. It also holds start and end
 * coordinates, depth of cut, clearance and, outside assisted manufacturing, a chamfer. All members
 * share the WindowInput dictionary keyed by address strings, so AddControls must run before the
 * change handlers or code generation index it. GetOperationNCCode picks one of two generators by
 * MachinePostProc.myParams.AssistedManufacturing, and GetG97G96InG76Thread may replace a G96
 * surface speed with a fixed G97 spindle speed.
 */
using System;
using System.Collections.Generic;
using SELRADOR.InputData;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData.TurnPanelInputListItem
{
    public class TurningPanelInput : SubOpDataBase
    {
        /// <summary>
        /// Strings made from these names serve as input keys (StartPointType, Clearence, Chamfer)
        /// or as option values (Stock, Custom) compared against the selected items.
        /// </summary>
        public enum EAddresses
        {
            Stock,
            StartPointType,
            Custom,
            Clearence,
            Chamfer
        }

        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType
        {
            get
            {
                return AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.Turn;
            }
        }
        /// <summary>
        /// Default identifier of this sub-operation; the setter allows it to be reassigned.
        /// </summary>
        public override string SubOperationId
        {
            get;
            set;
        } = "TurnFacing";
        public TurningPanelInput(SubPanelCtor iSpCtor)
            : base(iSpCtor, true)
        {
        }
        /// <summary>
        /// Order matters here: the controls are registered first, base.AddControls runs afterwards,
        /// and the start-point combo is then reselected.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();

            // The TurnType option values are the G codes themselves, so later code reads the
            // selected cut type straight from this combo's NC word.
            InputDataComboBox cbo = new InputDataComboBox("TurnType", lorleToLang.DirectionOfCut, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, new ComboListItemBase[] { new ComboListItemBase(lorleToLang.G79Name, "G79", true, "G79Eh", lorleToLang.G79HelpText), new ComboListItemBase(lorleToLang.G77Name, "G77", true, "G77Eh", lorleToLang.G77HelpText), new ComboListItemBase(lorleToLang.G78Name, "G78", true, "G78Eh", lorleToLang.G78HelpText) });
            AddInputControl(cbo);
            cbo.InputChangeValue += new InputDataComboBox.InputChangeEvent(TurnType_SelectedItemChanged);

            InputDataComboBox cboFaceType = new InputDataComboBox(EAddresses.StartPointType.ToString(), lorleToLang.Geometry_StartPoint, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, new ComboListItemBase[] { new ComboListItemBase(lorleToLang.Start_Stock, EAddresses.Stock.ToString(), true, "WorkPiecePanel", ""), new ComboListItemBase(lorleToLang.Custom, EAddresses.Custom.ToString(), true, "StockNone", "") });
            AddInputControl(cboFaceType);
            cboFaceType.InputChangeValue += new InputDataComboBox.InputChangeEvent(Stock_SelectedItemChanged);

            // XSTART and ZSTART only feed the output in Custom mode; in Stock mode the start comes
            // from stock data, and Stock_SelectedItemChanged hides these fields.
            AddInputControl(new InputDataTextBox("XSTART", FirstAxis + " " + lorleToLang.Geometry_StartPoint, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G79StartPt", lorleToLang.Geometry_StartPointHelpText, InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox("ZSTART", WorkingAxis + " " + lorleToLang.Geometry_StartPoint, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G79StartPt", lorleToLang.Geometry_StartPointHelpText, InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox("X", FirstAxis + " " + lorleToLang.EndPoint, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G79EndPt", lorleToLang.Geometry_EndPointHelpText, InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox("Z", WorkingAxis + " " + lorleToLang.EndPoint, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G79EndPt", lorleToLang.Geometry_EndPointHelpText, InputDataTextBox.eValueType.DoubleAny));
            // J may be left empty; the help text states one cut as the default, and each generator
            // has its own branch for an empty J.
            AddInputControl(new InputDataTextBox("J", lorleToLang.DepthOfCut, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G79DofCut", lorleToLang.DepthOfCutHelpText + "\r\n" + lorleToLang.DefaultValueOneCut, InputDataTextBox.eValueType.DoubleGT0));

            // Both generators take the clearance as 1 when this field is empty, which matches the
            // default given in the help text.
            InputDataTextBox clear = new InputDataTextBox(EAddresses.Clearence.ToString(), lorleToLang.AmountofClearance, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "lorleTo_LOGO", lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " 1 mm (" + lorleToLang.Geometry_Radius + ")", InputDataTextBox.eValueType.DoubleAny);
            AddInputControl(clear);
            // The chamfer input exists only outside assisted manufacturing, which is why later
            // code checks ContainsKey before touching it.
            if (!MachinePostProc.myParams.AssistedManufacturing)
            {
                InputDataTextBox cham = new InputDataTextBox(EAddresses.Chamfer.ToString(), lorleToLang.ChamferAmount, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G79_Chamfer", lorleToLang.ChamferTurningHelptext, InputDataTextBox.eValueType.DoubleGT0);
                AddInputControl(cham);
            }

            base.AddControls(iEnabled);
            // Going through -1 makes the selection of index 0 a real change, so the Stock/Custom
            // rules are applied to the start fields right after creation.
            cboFaceType.SelectedIndex = -1;
            cboFaceType.SelectedIndex = 0;
        }
        /// <summary>
        /// In Stock mode the start coordinates come from stock data, so XSTART and ZSTART become
        /// optional and hidden; Custom makes them required and visible again. The drawing is
        /// refreshed only while the panel is shown.
        /// </summary>
        private void Stock_SelectedItemChanged(object sender, EventArgs e)
        {
            bool disable = false;
            if ((WindowInput[EAddresses.StartPointType.ToString()] as InputDataComboBox).SelectedItem.Val.ToString() == EAddresses.Stock.ToString())
            {
                disable = true;
            }
            WindowInput["XSTART"].Required = !disable;
            WindowInput["ZSTART"].Required = !disable;
            WindowInput["XSTART"].Visible = !disable;
            WindowInput["ZSTART"].Visible = !disable;
            if (this.Visible)
            {
                this.RefreshDrawingInput(WindowInput);
            }
        }
        /// <summary>
        /// Each guard returns silently: no inputs yet, no feed type entry, or a feed type entry
        /// that is not a combo box all leave the feed list unchanged.
        /// </summary>
        public void SetG94G95Values(bool getG94G95)
        {
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(ToolAddresses.FeedType.ToString()))
                {
                    if (WindowInput[ToolAddresses.FeedType.ToString()] is InputDataComboBox)
                    {
                        (WindowInput[ToolAddresses.FeedType.ToString()] as InputDataComboBox).SetDefaultDataSource(getG94G95);
                    }
                }
            }
        }
        /// <summary>
        /// Each G code gets its own help images. G77 and G78 label the depth of cut as a diameter
        /// value. G78 hides the chamfer and passes false for the feed list, while G77 and G79 show
        /// the chamfer and pass the inverse of assisted manufacturing.
        /// </summary>
        private void TurnType_SelectedItemChanged(object sender, EventArgs e)
        {
            if (WindowInput["TurnType"].NCWord == "G77")
            {
                WindowInput["XSTART"].HelpImage = "G77StartPt";
                WindowInput["ZSTART"].HelpImage = "G77StartPt";
                WindowInput["X"].HelpImage = "G77EndPt";
                WindowInput["Z"].HelpImage = "G77EndPt";
                WindowInput["J"].HelpImage = "G77DofCut";
                (WindowInput["J"]).HelpTxt = lorleToLang.DepthOfCutHelpText + " (" + lorleToLang.Stock_Diameter + ")\r\n" + lorleToLang.DefaultValueOneCut;
                (WindowInput["J"]).LabelText = lorleToLang.DepthOfCut + " (" + lorleToLang.Stock_Diameter + ")";;
                // The chamfer may be absent, because AddControls creates it only outside assisted
                // manufacturing.
                if (WindowInput.ContainsKey(EAddresses.Chamfer.ToString()))
                {
                    WindowInput[EAddresses.Chamfer.ToString()].Visible = true;
                    WindowInput[EAddresses.Chamfer.ToString()].HelpImage = "G77_Chamfer";
                }
                SetG94G95Values(!MachinePostProc.myParams.AssistedManufacturing);
            }
            if (WindowInput["TurnType"].NCWord == "G78")
            {
                WindowInput["XSTART"].HelpImage = "G78StartPt";
                WindowInput["ZSTART"].HelpImage = "G78StartPt";
                WindowInput["X"].HelpImage = "G78EndPt";
                WindowInput["Z"].HelpImage = "G78EndPt";
                WindowInput["J"].HelpImage = "G78DofCut";
                (WindowInput["J"]).HelpTxt = lorleToLang.DepthOfCutHelpText + " (" + lorleToLang.Stock_Diameter + ")\r\n" + lorleToLang.DefaultValueOneCut;
                (WindowInput["J"]).LabelText = lorleToLang.DepthOfCut + " (" + lorleToLang.Stock_Diameter + ")";
                if (WindowInput.ContainsKey(EAddresses.Chamfer.ToString()))
                {
                    WindowInput[EAddresses.Chamfer.ToString()].Visible = false;
                }
                SetG94G95Values(false);
            }
            if (WindowInput["TurnType"].NCWord == "G79")
            {
                WindowInput["XSTART"].HelpImage = "G79StartPt";
                WindowInput["ZSTART"].HelpImage = "G79StartPt";
                WindowInput["X"].HelpImage = "G79EndPt";
                WindowInput["Z"].HelpImage = "G79EndPt";
                WindowInput["J"].HelpImage = "G79DofCut";
                (WindowInput["J"]).HelpTxt = lorleToLang.DepthOfCutHelpText + "\r\n" + lorleToLang.DefaultValueOneCut;
                (WindowInput["J"]).LabelText = lorleToLang.DepthOfCut;;
                if (WindowInput.ContainsKey(EAddresses.Chamfer.ToString()))
                {
                    WindowInput[EAddresses.Chamfer.ToString()].Visible = true;
                    WindowInput[EAddresses.Chamfer.ToString()].HelpImage = "G79_Chamfer";
                }
                SetG94G95Values(!MachinePostProc.myParams.AssistedManufacturing);
            }
            if (this.Visible)
            {
                this.RefreshDrawingInput(WindowInput);
            }
        }

        /// <summary>
        /// Only a G96 word is changed, and only for G78, or for G77 and G79 in assisted
        /// manufacturing; in every other case both ref values stay as given.
        /// </summary>
        protected override void GetG97G96InG76Thread(ref string g96g97Val, ref string sVal, MachinePostProc.GenerateNCData genData)
        {
            if (g96g97Val.Trim() == "G96")
            {
                if (GetNCWord("TurnType") == "G78" || ((GetNCWord("TurnType") == "G77" || GetNCWord("TurnType") == "G79") && MachinePostProc.myParams.AssistedManufacturing))
                {
                    // G78 uses the X end value as the diameter. G77 and G79 use the mean of X end
                    // and X start, where X start is the stock D value in Stock mode.
                    double diam = 0;
                    if (GetNCWord("TurnType") == "G78")
                    {
                        diam = GetxDiam();
                    }
                    else
                    {
                        double xend = Reader.ToDoubleFromString(WindowInput["X"].NCValue);
                        bool stock = (WindowInput[EAddresses.StartPointType.ToString()] as InputDataComboBox).SelectedItem.Val.ToString() == EAddresses.Stock.ToString();
                        double xstart = Reader.ToDoubleFromString(stock ? genData.StockData["D"].ToString() : GetNCValue("XSTART"));

                        diam = (xend + xstart) / 2;
                    }
                    // Example: S 200 at diameter 50 gives 1000 * 200 / (50 * pi) = 1273.2, which
                    // Reader.ToIntFromDouble turns into 1273, emitted after G97.
                    double g42Oper = CalcSfromG96ForSetDiameter(sVal, diam);
                    sVal = Reader.CommaToDot((double)Reader.ToIntFromDouble(g42Oper));
                    g96g97Val = "G97 ";
                }
            }
        }

        /// <summary>
        /// Converts a surface speed into a spindle speed with n = 1000 * v / (pi * d). Because this
        /// is double division, a zero diameter gives an infinite or NaN result.
        /// </summary>
        private double CalcSfromG96ForSetDiameter(string sVal, double diam)
        {
            double g96a = Reader.ToDoubleFromString(sVal);
            return 1000 * g96a / (diam * Math.PI);
        }

        private double GetxDiam()
        {
            return Reader.ToDoubleFromString(WindowInput["X"].NCValue);
        }
        /// <summary>
        /// Chooses the plain CNC generator or the assisted manufacturing one from the global
        /// parameter; both return an empty string on a stock data error.
        /// </summary>
        public override string GetOperationNCCode(MachinePostProc.GenerateNCData genData)
        {
            string val = "";
            if (!MachinePostProc.myParams.AssistedManufacturing)
            {
                val = GetOperationCNCCode(genData);
            }
            else
            {
                val = GetOperationNCCodeAssistedManufacturing(genData);
            }
            return val;
        }
        /// <summary>
        /// The factors g42X and g42Z are 2 on diameter axes and 1 otherwise, so clearance and
        /// chamfer offsets are doubled where an axis is programmed in diameter.
        /// </summary>
        private string GetOperationCNCCode(MachinePostProc.GenerateNCData genData)
        {
            bool stock = (WindowInput[EAddresses.StartPointType.ToString()] as InputDataComboBox).SelectedItem.Val.ToString() == EAddresses.Stock.ToString();
            double clear = Reader.ToDoubleFromString(GetNCValue(EAddresses.Clearence.ToString())=="" ? "1" : GetNCValue(EAddresses.Clearence.ToString()));
            double g42X = AxS.AxList[FirstAxis].IsDiam ? 2 : 1;
            double g42Z = AxS.AxList[WorkingAxis].IsDiam ? 2 : 1;
            // Stock mode needs both K and D from the stock data. Without them the start-point
            // input is flagged, an error is raised and no code is produced.
            if (stock)
            {
                if (!genData.StockData.ContainsKey("K") || !genData.StockData.ContainsKey("D"))
                {
				    SetValidationWindowinput(EAddresses.StartPointType.ToString(), false);
                    ValidateErrorEventFire(PanelName + "\r\n" + lorleToLang.Turning_StockError);
                    return "";
                }
            }
            // Example with stock D 50, K 2, clearance 1, X in diameter and Z not: the start is X50
            // Z-2, and the rapid approach point becomes X52 Z-1.
            string zstart = stock ? (-genData.StockData["K"]).ToString() : GetNCValue("ZSTART");
            string xstart = stock ? genData.StockData["D"].ToString() : GetNCValue("XSTART");
            string ZstartG42 = Reader.CommaToDot((Reader.ToDoubleFromString(Reader.CommaToDot(zstart)) + clear * g42Z).ToString());
            string XstartG42 = Reader.CommaToDot((Reader.ToDoubleFromString(Reader.CommaToDot(xstart)) + Math.Abs(clear) * g42X).ToString());

            string val = "";
            string turnType = GetNCWord("TurnType");

            val += GetRapidPosTurn(XstartG42, ZstartG42);

            // The line begins with the cut type G code, followed by whatever GetMillTurnCode adds.
            val += "\r\n" + turnType + GetMillTurnCode() + " ";
            // Without J, the base class output completes this line. With J, one block is written
            // per depth returned by Reader.CutDepthList.
            if (GetNCValue("J") == "")
            {
                val += base.GetOperationNCCode() + "\r\n";
            }
            else
            {
                List<string> cutDepths = new List<string>();
                // G77 and G78 step X from the start toward the X end at the fixed Z end; G79 steps
                // Z from the start toward the Z end at the fixed X end.
                if (turnType == "G77" || turnType == "G78")
                {
                    foreach (string depth in Reader.CutDepthList(xstart, GetNCValue("X"), GetNCValue("J")))
                    {
                        val += FirstAxis + depth + " " + WorkingAxis + GetNCValue("Z") + "\r\n";
                    }
                }
                else if (turnType == "G79")
                {
                    foreach (string depth in Reader.CutDepthList(zstart, GetNCValue("Z"), GetNCValue("J")))
                    {
                        val += FirstAxis + GetNCValue("X") + " " + WorkingAxis + depth + "\r\n";
                    }
                }
            }
            // Chamfer passes are added for G77 and G79 only, and only when a positive chamfer was
            // entered.
            if (turnType != "G78")
            {
                double chamf = Reader.ToDoubleFromString(GetNCValue(EAddresses.Chamfer.ToString()) == "" ? "0" : GetNCValue(EAddresses.Chamfer.ToString()));
                if (chamf > 0)
                {
                    string startX = xstart;
                    string startZ = zstart;
                    // The chamfer corner takes the end value on the stepped axis: G79 uses the Z
                    // end with the start X, and G77 uses the X end with the start Z.
                    if (turnType == "G79")
                    {
                        startZ = GetNCValue("Z");
                    }
                    else
                        if (turnType == "G77")
                        {
                            startX = GetNCValue("X");
                        }

                    double xStart = Reader.ToDoubleFromString(startX);
                    double zStart = Reader.ToDoubleFromString(startZ);


                    // p1 is the corner moved inward on X by the chamfer, and p2 is the corner
                    // moved back on Z; MyVector.x holds X and y holds Z.
                    MyVector p1 = new MyVector(xStart - chamf * g42X, zStart);
                    MyVector p2 = new MyVector(xStart, zStart - chamf * g42Z);
                    string jStr = GetNCValue("J");
                    List<double> doffCutList = null;
                    if (jStr != "")
                    {
                        double dof = Reader.ToDoubleFromString(jStr);
                        // For G79 the depth is doubled before it is compared with the chamfer's X
                        // extent. When that extent is larger, passes are spread from p2.x to p1.x
                        // with that step; otherwise a single pass is made at p1.x.
                        if (turnType == "G79") dof *= 2;
                        if (chamf * g42X > dof)
                        {
                            double x1 = p2.x;
                            double x2 = p1.x;
                            doffCutList = Reader.CutDepthList(x1, x2, dof);
                        }
                    }
                    if (doffCutList == null)
                    {
                        doffCutList = new List<double>() { p1.x };
                    }

                    // Each pass approaches under G42 with clearance beyond both ends, cuts a line
                    // parallel to the chamfer shifted by the pass offset, then cancels with G40;
                    // later passes first rapid back on Z. Example: corner X40 Z0, chamfer 2,
                    // clearance 1, X in diameter gives p1 X36 Z0 and p2 X40 Z-2, so the pass is
                    // G42 G0 X34 Z1 then G1 X42 Z-3.
                    for (int i = 0; i < doffCutList.Count; i++)
                    {
                        string cmd = "";
                        if (i > 0)
                        {
                            cmd += "G0 " + WorkingAxis + (p1.y + clear * g42Z) + Environment.NewLine;
                        }
                        cmd += "G42 G0 " + FirstAxis + (doffCutList[i] - clear * g42X) + " " + WorkingAxis + (p1.y + clear * g42Z) + Environment.NewLine;
                        cmd += "G1 " + FirstAxis + (p2.x + (doffCutList[i] - p1.x) + clear * g42X) + " " + WorkingAxis + (p2.y - clear * g42Z) + Environment.NewLine;
                        cmd += "G40" + Environment.NewLine;
                        // Replaces any decimal commas that culture-dependent double formatting may
                        // have produced.
                        cmd = Reader.CommaToDot(cmd);
                        val += cmd;
                    }
                }
            }
            val += GetNCCoolantEnd() + "\r\n";
            // The closing rapid move writes I0 after each axis letter.
            val += "G0 " + FirstAxis + "I0 " + WorkingAxis + "I0" + "\r\n";
            return val;
        }

        /// <summary>
        /// Uses the same preparation and stock check as the CNC path, but writes each pass as
        /// explicit G1 moves with tagged retract blocks. It emits no chamfer and no final rapid
        /// move.
        /// </summary>
        private string GetOperationNCCodeAssistedManufacturing(MachinePostProc.GenerateNCData genData)
        {
            bool stock = (WindowInput[EAddresses.StartPointType.ToString()] as InputDataComboBox).SelectedItem.Val.ToString() == EAddresses.Stock.ToString();
            double clear = Reader.ToDoubleFromString(GetNCValue(EAddresses.Clearence.ToString()) == "" ? "1" : GetNCValue(EAddresses.Clearence.ToString()));
            double g42X = AxS.AxList[FirstAxis].IsDiam ? 2 : 1;
            double g42Z = AxS.AxList[WorkingAxis].IsDiam ? 2 : 1;
            if (stock)
            {
                if (!genData.StockData.ContainsKey("K") || !genData.StockData.ContainsKey("D"))
                {
                    SetValidationWindowinput(EAddresses.StartPointType.ToString(), false);
                    ValidateErrorEventFire(PanelName + "\r\n" + lorleToLang.Turning_StockError);
                    return "";
                }
            }
            string zstart = stock ? (-genData.StockData["K"]).ToString() : GetNCValue("ZSTART");
            string xstart = stock ? genData.StockData["D"].ToString() : GetNCValue("XSTART");
            string ZstartG42 = Reader.CommaToDot((Reader.ToDoubleFromString(Reader.CommaToDot(zstart)) + clear * g42Z).ToString());
            string XstartG42 = Reader.CommaToDot((Reader.ToDoubleFromString(Reader.CommaToDot(xstart)) + Math.Abs(clear) * g42X).ToString());

            string val = "";
            string turnType = GetNCWord("TurnType");
            // Marks the start of the block with the cut type inside a (<...>) tag.
            val = val + "\r\n(<" + turnType + ">)" + "\r\n";
            val += GetRapidPosTurn(XstartG42, ZstartG42);
            string stockEnd = GetNCValue("J");
            List<string> cutDepths = new List<string>();
            switch (turnType)
            {
                case "G77":
                case "G78":
                    {
                        // Without J, the whole X distance from start to end becomes one step; for
                        // example, X start 50 and X end 40 give a step of 10.
                        if (stockEnd == "")
                        {
                            stockEnd = (Reader.ToDoubleFromString(Reader.CommaToDot(xstart))
                                 - Reader.ToDoubleFromString(Reader.CommaToDot(GetNCValue("X")))).ToString();
                        }
                        foreach (string xstr in Reader.CutDepthList(xstart, GetNCValue("X"), stockEnd))
                        {
                            {
                                val += "G1 " + FirstAxis + xstr + " " + WorkingAxis + ZstartG42 + "\r\n";
                                val += "G1 " + FirstAxis + xstr + " " + WorkingAxis + GetNCValue("Z") + "\r\n";
                                // The retract and return moves add the step and the clearance to
                                // the pass X without the diameter factor; for example, pass X45,
                                // step 5 and clearance 1 retract to X51. The (<SKIP>) and
                                // (<MoveXZStart>) tags mark these moves.
                                val += "(<SKIP>) G0 " + FirstAxis + Reader.CommaToDot((Reader.ToDoubleFromString(Reader.CommaToDot(xstr)) + Reader.ToDoubleFromString(Reader.CommaToDot(stockEnd)) + clear).ToString()) + " " +
                                    WorkingAxis + GetNCValue("Z") + "\r\n";
                                val += "(<MoveXZStart>) G0 " + FirstAxis + Reader.CommaToDot((Reader.ToDoubleFromString(Reader.CommaToDot(xstr)) + Reader.ToDoubleFromString(Reader.CommaToDot(stockEnd)) + clear).ToString()) + " " +
                                    WorkingAxis + ZstartG42 + "\r\n";
                            }
                        }
                        break;
                    }
                case "G79":
                    {
                        // Same scheme on Z: an empty J uses the full Z distance as the step, and
                        // each pass cuts along X from the approach X to the X end.
                        if (stockEnd == "")
                        {
                            stockEnd = (Reader.ToDoubleFromString(Reader.CommaToDot(zstart))
                                 - Reader.ToDoubleFromString(Reader.CommaToDot(GetNCValue("Z")))).ToString();
                        }
                
                        foreach (string zstr in Reader.CutDepthList(zstart, GetNCValue("Z"), stockEnd))
                        {
                            {
                                val += "G1 " + FirstAxis + XstartG42 + " " + WorkingAxis + zstr + "\r\n";
                                val += "G1 " + FirstAxis + GetNCValue("X") + " " + WorkingAxis + zstr + "\r\n";
                                val += "(<SKIP>) G0 " + FirstAxis + GetNCValue("X") + " " +
                                    WorkingAxis + Reader.CommaToDot((Reader.ToDoubleFromString(Reader.CommaToDot(zstr)) + Reader.ToDoubleFromString(Reader.CommaToDot(stockEnd)) + clear).ToString()) + "\r\n";
                                val += "(<MoveZXStart>) G0 " + FirstAxis + XstartG42 + " " +
                                    WorkingAxis + Reader.CommaToDot((Reader.ToDoubleFromString(Reader.CommaToDot(zstr)) + Reader.ToDoubleFromString(Reader.CommaToDot(stockEnd)) + clear).ToString()) + "\r\n";
                            }
                        }
                        break;
                    }

            }

            val += GetNCCoolantEnd() + "\r\n";


            return val;
        }
        /// <summary>
        /// Selects Custom before the base class reads the NC lines, so the loaded code is treated
        /// as having an explicit start point rather than one taken from stock data.
        /// </summary>
        public override void SetWindowInputs(List<string> nCCode, int startLineId, int endlineId, string iFileName)
        {
            (WindowInput[EAddresses.StartPointType.ToString()] as InputDataComboBox).SetSelectedItem(EAddresses.Custom.ToString());
            base.SetWindowInputs(nCCode, startLineId, endlineId, iFileName);
        }
    }
}
