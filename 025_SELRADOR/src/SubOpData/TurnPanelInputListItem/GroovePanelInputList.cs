/*
 * Builds the grooving input panel and turns its values into NC code. The panel has a direction
 * combo (radial G75 or axial G74), start and end points, per-axis depths of cut, and escape and
 * relief fields. Text-change handlers make each axis's depth-of-cut field required only when both
 * that axis's start and end are filled, and the direction handler switches which end coordinate is
 * required. GetOperationNCCode emits either two canned-cycle blocks or, in AssistedManufacturing
 * mode, an expanded sequence of G0/G1 moves built from Reader.CutDepthList. In assisted mode a G96
 * surface speed is also converted to a G97 spindle speed, with the X start value used as the
 * diameter.
 */
using System;
using System.Collections.Generic;
using static AlnoTo.Direct.Channel.ToolSolid;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData.TurnPanelInputListItem
{
    public class GroovePanelInputList : SubOpDataBase
    {
        public override eToolSolidType DefaultToolType
        {
            get { return eToolSolidType.Groove; }
        }

        public override string SubOperationId { get; set; } = "Grooving";

        /// <summary>
        /// Member names act as control keys through ToString. DofCut is always used with an "X" or
        /// "Z" suffix. GetOperationCNCCode compares the RapidMovementType word against the Together
        /// and XFirst names.
        /// </summary>
        public enum EAddresses
        {
            TurnType,
            XSTART,
            ZSTART,
            DofCut,
            R,
            RELIEF,
            RapidMovementType,
            Together,
            XFirst,
            ZFirst
        }

        public GroovePanelInputList(SubPanelCtor iSpCtor) : base(iSpCtor, true)
        {
        }

        /// <summary>
        /// Tool controls come first and base.AddControls comes last. The start points are not
        /// direct addresses, while the end points use the plain "X" and "Z" keys as direct
        /// addresses. Rapid-movement, escape and relief controls are added only outside assisted
        /// mode.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
            InputDataComboBox lTurnType = new InputDataComboBox(EAddresses.TurnType.ToString(), lorleToLang.DirectionOfCut, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, new ComboListItemBase(lorleToLang.Radial, "G75", true, "G75E", lorleToLang.G75HelpText), new ComboListItemBase(lorleToLang.Axial, "G74", true, "G74E", lorleToLang.G74HelpText));
            this.AddInputControl(lTurnType);
            lTurnType.InputChangeValue += new InputDataComboBox.InputChangeEvent(TurnType_SelectedItemChanged);

            if (!myParams.AssistedManufacturing)
            {
                AddTurnMovementControls();
            }
            InputDataTextBox lXStart = new InputDataTextBox(EAddresses.XSTART.ToString(), FirstAxis + " " + lorleToLang.Geometry_StartPoint, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G75_startpoint", lorleToLang.Geometry_StartPointHelpText, InputDataTextBox.eValueType.DoubleAny);
            // The start and end fields of one axis share a handler, so editing either re-evaluates
            // whether that axis's depth of cut is required.
            lXStart.InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(X_InputTextChangedValue);
            this.AddInputControl(lXStart);

            InputDataTextBox lZStart = new InputDataTextBox(EAddresses.ZSTART.ToString(), WorkingAxis + " " + lorleToLang.Geometry_StartPoint, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G75_startpoint", lorleToLang.Geometry_StartPointHelpText, InputDataTextBox.eValueType.DoubleAny);
            lZStart.InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(Z_InputTextChangedValue);
            this.AddInputControl(lZStart);

            InputDataTextBox lXEnd = new InputDataTextBox("X", FirstAxis + " " + lorleToLang.EndPoint, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G75_endpoint", lorleToLang.Geometry_EndPointHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.RadGrooveToolWidth, InputDataTextBox.eValueType.DoubleAny);
            lXEnd.InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(X_InputTextChangedValue);
            this.AddInputControl(lXEnd);

            InputDataTextBox lZEnd = new InputDataTextBox("Z", WorkingAxis + " " + lorleToLang.EndPoint, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G75_endpoint", lorleToLang.Geometry_EndPointHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.RadGrooveToolWidth, InputDataTextBox.eValueType.DoubleAny);
            lZEnd.InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(Z_InputTextChangedValue);
            this.AddInputControl(lZEnd);

            // When a depth is left empty it means one cut: the code generators derive it from the
            // start-to-end distance or set it to "0".
            this.AddInputControl(new InputDataTextBox(EAddresses.DofCut.ToString() + "X", FirstAxis + " " + lorleToLang.DepthOfCut + " (" + lorleToLang.Geometry_Radius + ")", InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G75_depth_of_cut_X", lorleToLang.DepthOfCutHelpText + "\r\n" + lorleToLang.DefaultValueOneCut, InputDataTextBox.eValueType.DoubleGT0));
            this.AddInputControl(new InputDataTextBox(EAddresses.DofCut.ToString() + "Z", WorkingAxis + " " + lorleToLang.DepthOfCut, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G75_depth_of_cut_Z", lorleToLang.DepthOfCutHelpText + "\r\n" + lorleToLang.DefaultValueOneCut, InputDataTextBox.eValueType.DoubleGT0));
            if (!myParams.AssistedManufacturing)
            {
                InputDataTextBox lEscape = new InputDataTextBox(EAddresses.R.ToString(), lorleToLang.Escape, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G75_retract", lorleToLang.EscapingHelpText, InputDataTextBox.eValueType.DoubleGT0);
                // Defaults of 0.5 for escape and 0.1 for relief; both feed R words in the
                // canned-cycle blocks.
                lEscape.NCValue = "0.5";
                this.AddInputControl(lEscape);
                InputDataTextBox lRelief = new InputDataTextBox(EAddresses.RELIEF.ToString(), lorleToLang.Relief, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G75_relief", lorleToLang.G74G75ReliefHelpText, InputDataTextBox.eValueType.DoubleGE0);
                lRelief.NCValue = "0.1";
                this.AddInputControl(lRelief);
            }
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// The ContainsKey checks skip the update while either Z field is not yet registered. For
        /// example, ZSTART "-5" with an empty Z leaves DofCutZ optional, and filling Z makes it
        /// required.
        /// </summary>
        private void Z_InputTextChangedValue(object sender, EventArgs e)
        {
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(EAddresses.ZSTART.ToString()) && WindowInput.ContainsKey("Z"))
                {
                    bool lReq = false;
                    if (GetNCValue(EAddresses.ZSTART.ToString()).Length > 0 && GetNCValue("Z").Length > 0) lReq = true;
                    WindowInput[EAddresses.DofCut.ToString() + "Z"].Required = lReq;
                }
            }
        }

        /// <summary>
        /// Same rule as the Z handler, applied to XSTART, X and DofCutX.
        /// </summary>
        private void X_InputTextChangedValue(object sender, EventArgs e)
        {
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(EAddresses.XSTART.ToString()) && WindowInput.ContainsKey("X"))
                {
                    bool lReq = false;
                    if (GetNCValue(EAddresses.XSTART.ToString()).Length > 0 && GetNCValue("X").Length > 0) lReq = true;
                    WindowInput[EAddresses.DofCut.ToString() + "X"].Required = lReq;
                }
            }
        }

        /// <summary>
        /// Radial G75 requires the X end point and axial G74 requires the Z end. Any other word,
        /// including no selection, takes the else branch.
        /// </summary>
        private void TurnType_SelectedItemChanged(object sender, EventArgs e)
        {
            if (GetNCWord(EAddresses.TurnType.ToString()) == "G75")
            {
                WindowInput["X"].Required = true;
                WindowInput["Z"].Required = false;
            }
            else
            {
                WindowInput["X"].Required = false;
                WindowInput["Z"].Required = true;
            }
        }

        /// <summary>
        /// Acts only on G96 in assisted mode; otherwise both ref values pass through unchanged. The
        /// computed speed goes through Reader.ToIntFromDouble, and the mode becomes G97 with a
        /// trailing space.
        /// </summary>
        protected override void GetG97G96InG76Thread(ref string g96g97Val, ref string sVal, GenerateNCData genData)
        {
            if (g96g97Val.Trim() == "G96" && myParams.AssistedManufacturing == true)
            {
                double dSval = CalcSfromG96(sVal);
                sVal = Reader.CommaToDot((double)Reader.ToIntFromDouble(dSval));
                g96g97Val = "G97 ";
            }
        }

        /// <summary>
        /// Computes s = 1000·vc / (π·d). For example, vc 150 with an XSTART of 50 gives 150000 /
        /// 157.08 ≈ 954.9.
        /// </summary>
        private double CalcSfromG96(string sVal)
        {
            double xDiam = GetxDiam();
            double vc = Reader.ToDoubleFromString(sVal);
            double s = 1000 * vc / (xDiam * Math.PI);
            return s;
        }

        /// <summary>
        /// The diameter is read from the X start field, not from the X end point.
        /// </summary>
        private double GetxDiam()
        {
            return Reader.ToDoubleFromString(WindowInput[EAddresses.XSTART.ToString()].NCValue);
        }

        public override string GetOperationNCCode()
        {
            string lCode = "";

            if (!myParams.AssistedManufacturing)
            {
                lCode = GetOperationCNCCode();
            }
            else
            {
                lCode = GetOperationNCCodeAssistedManufacturing();
            }

            return lCode;
        }

        /// <summary>
        /// Fills empty inputs before emitting code. For G75, an empty X depth becomes |X − XSTART|,
        /// so XSTART 40 and X 30 give P10; the Z depth becomes "0" and the Z end falls back to
        /// ZSTART. G74 mirrors this on the other axis.
        /// </summary>
        private string GetOperationCNCCode()
        {
            string lTypeOfCut = GetNCWord(EAddresses.TurnType.ToString());
            string lCode = "";
            string lDofX = GetNCValue(EAddresses.DofCut.ToString() + "X");
            string lDofZ = GetNCValue(EAddresses.DofCut.ToString() + "Z");
            string lXEnd = GetNCValue("X");
            string lZEnd = GetNCValue("Z");
            if (lTypeOfCut == "G75")
            {
                if (lDofX == "")
                    lDofX = Reader.CommaToDot(Math.Abs(Reader.ToDoubleFromString(GetNCValue("X")) - Reader.ToDoubleFromString(GetNCValue(EAddresses.XSTART.ToString()))).ToString());
                if (lDofZ == "")
                    lDofZ = "0";
                if (lZEnd == "")
                    lZEnd = GetNCValue(EAddresses.ZSTART.ToString());
            }
            if (lTypeOfCut == "G74")
            {
                if (lDofZ == "")
                    lDofZ = Reader.CommaToDot(Math.Abs(Reader.ToDoubleFromString(GetNCValue("Z")) - Reader.ToDoubleFromString(GetNCValue(EAddresses.ZSTART.ToString()))).ToString());
                if (lDofX == "")
                    lDofX = "0";
                if (lXEnd == "")
                    lXEnd = GetNCValue(EAddresses.XSTART.ToString());
            }
            // Together gives one G0 line with both axes and XFirst gives two lines, X then Z. Any
            // other word, including an empty one, gives Z first, then X.
            if (GetNCWord(EAddresses.RapidMovementType.ToString()) == EAddresses.Together.ToString())
            {
                lCode += "G0 " + FirstAxis + GetNCValue(EAddresses.XSTART.ToString()) + " " + WorkingAxis + GetNCValue(EAddresses.ZSTART.ToString());
            }
            else
                if (GetNCWord(EAddresses.RapidMovementType.ToString()) == EAddresses.XFirst.ToString())
            {
                lCode += "G0 " + FirstAxis + GetNCValue(EAddresses.XSTART.ToString()) + "\r\n" + "G0 " + WorkingAxis + GetNCValue(EAddresses.ZSTART.ToString());
            }
            else
            {
                lCode += "G0 " + WorkingAxis + GetNCValue(EAddresses.ZSTART.ToString()) + "\r\n" + "G0 " + FirstAxis + GetNCValue(EAddresses.XSTART.ToString());
            }

            lCode += GetY0IfTurnMachWithY() + "\r\n";
            // The first block carries the escape word and the second carries the end point, P and
            // Q depths and the R relief.
            lCode += lTypeOfCut + GetMillTurnCode() + " " + GetNCWord(EAddresses.R.ToString()) + "\r\n";
            lCode += lTypeOfCut + GetMillTurnCode() + " " + FirstAxis + lXEnd + " " + WorkingAxis + lZEnd + " P" + lDofX + " Q" + lDofZ + " R" + GetNCValue(EAddresses.RELIEF.ToString()) + "\r\n";
            return lCode;
        }

        /// <summary>
        /// Expands the cycle into explicit moves, starting with a "(&lt;G75&gt;)" or
        /// "(&lt;G74&gt;)" tag and a message line. For G75 the approach is Z then X. Each Z
        /// position from Reader.CutDepthList gets a feed to the X end, a rapid back to the X start
        /// and a rapid to the next Z. A final plunge and retract follow the loop, so when the Z end
        /// equals the Z start only one plunge is emitted.
        /// </summary>
        private string GetOperationNCCodeAssistedManufacturing()
        {
            string lTypeOfCut = GetNCWord(EAddresses.TurnType.ToString());
            string lCode = "";
            lCode += "(<" + lTypeOfCut + ">)\r\n";

            string lDofX = GetNCValue(EAddresses.DofCut.ToString() + "X");
            string lDofZ = GetNCValue(EAddresses.DofCut.ToString() + "Z");
            string lXEnd = GetNCValue("X");
            string lZEnd = GetNCValue("Z");
            string lXStart = GetNCValue(EAddresses.XSTART.ToString());
            string lZStart = GetNCValue(EAddresses.ZSTART.ToString());

            if (lTypeOfCut == "G75")
            {
                lCode += "#_MSG= " + Reader.CommentThis("A fogásokat törd meg " + lDofX + " mm-enként.") + "\r\n";
                // The Z depth is derived only when a Z end exists; without one, the Z end becomes
                // ZSTART and no depth list is built.
                if (lDofZ == "" && lZEnd != "")
                    lDofZ = Reader.CommaToDot(Math.Abs(Reader.ToDoubleFromString(GetNCValue("Z")) - Reader.ToDoubleFromString(lZStart)).ToString());
                if (lZEnd == "")
                    lZEnd = GetNCValue(EAddresses.ZSTART.ToString());

                lCode += "G0 " + WorkingAxis + lZStart + "\r\n";
                lCode += "G0 " + FirstAxis + lXStart + "\r\n";
                List<string> lCutDepthList = new List<string>();
                // The comparison is between strings, so the list is built whenever the two texts
                // differ.
                if (lZEnd != lZStart)
                    lCutDepthList = Reader.CutDepthList(lZStart, lZEnd, lDofZ);
                foreach (string DofZ in lCutDepthList)
                {
                    lCode += "G1 " + FirstAxis + lXEnd + "\r\n";           //bemarok a fogásra
                    lCode += "(<MoveXStart>) G0 " + FirstAxis + lXStart + "\r\n";//gyorsjárattal visszahátrálok
                    lCode += "G0 " + WorkingAxis + DofZ + "\r\n";                    //elmozdulok a következő z fogásra
                }
                lCode += "G1 " + FirstAxis + lXEnd + "\r\n";
                lCode += "(<MoveXStart>) G0 " + FirstAxis + lXStart + "\r\n";
            }
            // Mirrors the G75 branch with the axes swapped: the approach is X then Z, it feeds to
            // the Z end, and it steps through X positions.
            if (lTypeOfCut == "G74")
            {
                lCode += "#_MSG= " + Reader.CommentThis("A fogásokat törd meg " + lDofZ + " mm-enként.") + "\r\n";
                if (lDofX == "" && lXEnd != "")
                    lDofX = Reader.CommaToDot(Math.Abs(Reader.ToDoubleFromString(GetNCValue("X")) - Reader.ToDoubleFromString(lXStart)).ToString());
                if (lXEnd == "")
                    lXEnd = GetNCValue(EAddresses.XSTART.ToString());

                lCode += "G0 " + FirstAxis + lXStart + "\r\n";
                lCode += "G0 " + WorkingAxis + lZStart + "\r\n";
                List<string> lCutDepthList = new List<string>();
                if (lXEnd != lXStart)
                    lCutDepthList = Reader.CutDepthList(lXStart, lXEnd, lDofX);
                foreach (string DofX in lCutDepthList)
                {
                    lCode += "G1 " + WorkingAxis + lZEnd + "\r\n";           //bemarok a fogásra
                    lCode += "(<MoveZStart>) G0 " + WorkingAxis + lZStart + "\r\n";//gyorsjárattal visszahátrálok
                    lCode += "G0 " + FirstAxis + DofX + "\r\n";                    //elmozdulok a következő x fogásra
                }
                lCode += "G1 " + WorkingAxis + lZEnd + "\r\n";
                lCode += "(<MoveZStart>) G0 " + WorkingAxis + lZStart + "\r\n";
            }
            
            return lCode;
        }
    }
}
