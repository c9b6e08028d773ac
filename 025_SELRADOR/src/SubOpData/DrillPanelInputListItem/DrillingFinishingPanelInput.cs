using System;
using System.Collections.Generic;
using System.Globalization;


using AlnoTo;

namespace SELRADOR.SubOpData.DrillPanelInputListItem
{
    /// <summary>
    /// 斷 削挽ｽ崎尓のパネル表示入力データクラス
    /// </summary>
    class DrillingFinishingPanelInput : SubOpDataBase
    {
        private bool IsCenterdrilling;

        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType
        {
            get
            {
                return AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.Drilltap;
            }
        }

        public override string SubOperationId { get; set; } = "DrillFinish";

        /// <summary>
        /// 颯ｷ譽玲乢窶冱ｽｬ藤づ皮ｹ晢ｼ樔ｸ無ｽｹ譏懶ｽｴ証ｰ邵ｺ霈費ｼ邵ｺ蜷ｶ竏ｪ邵ｺ・➡
        /// </summary>
        public DrillingFinishingPanelInput(SubPanelCtor iSpCTor
                                        , bool iIsCenterdrilling)
            :base(iSpCTor, false)
        {
            // The base constructor receives false as its second argument; the centre-drilling flag
            // is kept only in this class.
            IsCenterdrilling = iIsCenterdrilling;
        }
		
        /// <summary>
        /// 隨主陟暦ｽｾ蜥らｨ闊檎樟郢晢ｽ｡郢晢ｽｼ邵ｺ荵晢ｿｽ
        /// NCMakerConfig.xml邵ｺ讙主宗隲､陟包ｽ･邵ｺ・・｡霈費ｼ邵ｺ蜷ｶ竏ｪ郢ｧ竏ｽ・つ•ｰ郢昜ｹ昴・郢昴・繝ｻ邵ｺ讙趣ｿｽ・ｸ陷雁多・邵ｺ・｡邵ｺ蜷ｶ縲堤ｸｺ蜷ｶ竏ｪ
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            // 隴弱・・ｪ陟費ｽｱ騾・根ｽｿ邵ｺ・ｮ陟･諛・・
            AddToolInputControlsForThread();

            // 郢ｧ・ｿ郢昴・繝ｻ闔・･陷峨・
            SELRADOR.InputData.InputDataComboBox icbbType =
                        new SELRADOR.InputData.InputDataComboBox("TapType", lorleToLang.Drill_TapType,
                                                              InputData.InputDataBase.eLinkType.FuncGcode,
                                                              InputData.InputDataBase.eTagType.Operation,
                                                              new SELRADOR.InputData.ComboListItemBase[]{
                                new SELRADOR.InputData.ComboListItemBase(lorleToLang.Drill_TapRigid, eTappingType.Ridig, true,
                                                                      "G842M", lorleToLang.Drill_TapRigidHelpText),
                                new SELRADOR.InputData.ComboListItemBase(lorleToLang.Drill_TapSpring, eTappingType.Spring, true,
                                                                      "G842M", lorleToLang.Drill_TapSpringHelpText)});
            // The handler is subscribed before the SelectedIndex reset below, so it also runs for
            // the initial selection.
            icbbType.InputChangeValue += new SELRADOR.InputData.InputDataComboBox.InputChangeEvent(TypeCombo_InputChangeValue);
            AddInputControl(icbbType);

            AddInputControl(new InputData.InputDataTextBox("R", lorleToLang.Geometry_StartPoint,
                                    InputData.InputDataBase.eLinkType.NCDirectAddress,
                                    InputData.InputDataBase.eTagType.Operation,
                                    false, false, true, false, false,
                                    "G81angPointR", lorleToLang.RapidHelpText,
                                    InputData.InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputData.InputDataTextBox("Z", lorleToLang.EndPoint,
                                    InputData.InputDataBase.eLinkType.NCDirectAddress,
                                    InputData.InputDataBase.eTagType.Operation,
                                    false, false, true, false, false,
                                    "G81angPointZ", lorleToLang.BottomPointHelpText,
                                    InputData.InputDataTextBox.eValueType.DoubleAny));
            // The Q help text appends the default one-cut note on a new line.
            SELRADOR.InputData.InputDataTextBox itxtQCutValue = 
                                        new InputData.InputDataTextBox("Q", lorleToLang.DepthOfCut,
                                    InputData.InputDataBase.eLinkType.NCDirectAddress,
                                    InputData.InputDataBase.eTagType.Operation,
                                    false, false, false, false, false,
                                    "G83angPointQ", lorleToLang.DepthOfCutHelpText + "\r\n" + lorleToLang.DefaultValueOneCut,
                                    InputData.InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(itxtQCutValue);

            SELRADOR.InputData.InputDataTextBox itxtE = new InputData.InputDataTextBox("E", lorleToLang.Drill_ApproachDistance,
                                    InputData.InputDataBase.eLinkType.NCDirectAddress,
                                    InputData.InputDataBase.eTagType.Operation,
                                    false, false, false, false, false,
                                    "G83angPointE", lorleToLang.Drill_ApproachDistanceHelpText,
                                    InputData.InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(itxtE);

            SELRADOR.InputData.InputDataTextBox itxtI = new InputData.InputDataTextBox("I", lorleToLang.Drill_TapBackSpeed,
                                    InputData.InputDataBase.eLinkType.NCDirectAddress,
                                    InputData.InputDataBase.eTagType.Operation,
                                    false, false, false, false, false,
                                    "G842M", lorleToLang.Drill_TapBackSpeedHelpText,
                                    InputData.InputDataTextBox.eValueType.IntGT0);
            AddInputControl(itxtI);

            // The PTC selection ("1" or "0") is the value GetOperationNCCode puts into the
            // parameter block it prepends for non-Spring types.
            SELRADOR.InputData.InputDataComboBox icbbLvlMove =
                        new SELRADOR.InputData.InputDataComboBox("PTC", lorleToLang.Drill_Type,
                                                              InputData.InputDataBase.eLinkType.FuncGcode,
                                                              InputData.InputDataBase.eTagType.Operation,
                                                              new SELRADOR.InputData.ComboListItemBase[]{
                                new SELRADOR.InputData.ComboListItemBase(lorleToLang.Drill_PeckDrilling, "1", true,
                                                                      "G83ang", lorleToLang.Drill_Drill_PeckDrillingHelpText),
                                new SELRADOR.InputData.ComboListItemBase(lorleToLang.Drill_HighSpeedPeckDrilling, "0", true,
                                                                      "wizG73angs", lorleToLang.Drill_HighSpeedPeckDrillingHelpText)});
            AddInputControl(icbbLvlMove);

            // Setting -1 and then 0 forces an actual index change, so the change handler applies
            // the Rigid visibility even if index 0 was already selected.
            icbbType.SelectedIndex = -1;
            icbbType.SelectedIndex = 0;
            // 郢ｧ・｢郢ｧﾂ郢晢ｽｳ郢晏干讒弱・逎九・・ｬt邵ｺ蜉ｱ竏ｪ闖ｫ譎擾ｽｸd郢ｧ蛛ｵ・ｸ・ｺ邵ｺ蜉ｱ竏ｪ
            if (MachinePostProc.myParams.AssistedManufacturing)
            {
                icbbType.SelectedIndex = 1;
                icbbType.Visible = false;
            }
            // base.AddControls runs last, after all of this class's inputs have been added and
            // disabled.
            SetControlsEnable(false);
            base.AddControls(true);
        }

        protected override string GetToolNumberPicture()
        {
            return "Tool_Tap";
        }
        protected override string GetToolDiameterPicture()
        {
            return "Tool_Tap_Diameter";
        }


        public override string GetNCSpindleCode()
        { // 邵ｺ蜉ｱ・郢昜ｹ晢ｽｵ郢ｧﾂ郢晢ｽｳ지・
            // Prefixes G97 to the spindle word built by the base class.
            return "G97 " + base.GetNCSpindleCode();
        }
        public override string GetNCFeed()
        { // 邵ｺ蜉ｱ・郢昜ｹ晢ｽｵ郢ｧﾂ郢晢ｽｳ지・
            // Feed is written as G95 F plus the Feed address value and a line break; SubOpEndTags
            // later emits G94 to switch the feed mode back.
            return "G95 F" + GetNCValue(ToolAddresses.Feed.ToString()) + "\r\n";
        }

        
        /// <summary>
        /// 陷医・ﾂ・｡陷阪・・ｶ蜑・ｽｰ髦ｮ譎擾ｽ臥ｸｲ蜈ｷ竏ｪ邵ｺ蜉ｱ・譎冗樟郢晢ｽ｡郢晢ｽｼ邵ｺ荵晢ｿｽ
        /// </summary>
        public override string GetNCRotation()
        {
            // Rigid tapping emits no M3 or M4 here. Spring tapping maps Rotation to M3 for
            // clockwise and M4 for counter-clockwise, and any other value yields an empty string.
            if (WindowInput["TapType"].NCWord == eTappingType.Ridig.ToString())
            {
                return "";
            }
            else
            {
                if (WindowInput["Rotation"].NCWord == eRotationDir.ClockWise.ToString())
                {
                    return "M3";
                }
                else if (WindowInput["Rotation"].NCWord == eRotationDir.CounterClockWise.ToString())
                {
                    return "M4";
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 郢ｧ・ｿ郢昴・繝ｻ邵ｺ讙趣ｽｿ・･髫輔・
        /// </summary>
        private void TypeCombo_InputChangeValue(object sender, EventArgs e)
        {
            // Visibility changes only when a ComboListItemBase is selected, so a cleared selection
            // such as the -1 reset in AddControls goes straight to the redraw.
            if (((SELRADOR.InputData.InputDataComboBox)sender).SelectedItem != null &&
                ((SELRADOR.InputData.InputDataComboBox)sender).SelectedItem is SELRADOR.InputData.ComboListItemBase)
            {
                switch (((SELRADOR.InputData.InputDataComboBox)sender).SelectedIndex)
                {
                    case 0: // Rigid髫包ｽｱ
                        WindowInput["Q"].Visible = true;
                        WindowInput["E"].Visible = true;
                        WindowInput["I"].Visible = true;
                        WindowInput["PTC"].Visible = true;
                        break;
                    case 1: // Spring髫包ｽｱ
                        WindowInput["Q"].Visible = false;
                        WindowInput["E"].Visible = false;
                        WindowInput["I"].Visible = false;
                        WindowInput["PTC"].Visible = false;
                        break;
                    default:
                        break;
                }
            }
            // The drawing refresh runs on every change, including those that changed no
            // visibility.
            RefreshDrawingInput(WindowInput);
        }
        

        /// <summary>
        /// 陷阪・・ｶ螟奇ｼ邵ｺ・ｮfunctionG陷肴サ・ｿ诂・ｨ諛ｶﾂ竏ｪ邵ｺ蜉ｱ・郢昜ｹ晏握EGMtap_ver2(LmTapping.lmb)
        /// </summary>
        public override string GetFuncGCode()
        {
            string val = "";
            InputData.InputDataComboBox cboTapType = (InputData.InputDataComboBox)WindowInput["TapType"];
            // Looks up the code using the tap type as the row and the cast rotation value as the
            // column; each stored code is ten times the G number. Example: row 0, column 0 gives
            // 842, and 842 / 10.0 = 84.2, which becomes "G84.2". The comma replace keeps a decimal
            // point under cultures that format numbers with a comma.
            if (cboTapType.SelectedItem.ValueType == typeof(eTappingType))
            {
                eTappingType ett = (eTappingType)cboTapType.SelectedItem.Val;
                InputData.InputDataComboBox cboRotation = (InputData.InputDataComboBox)WindowInput["Rotation"];
                if (cboTapType.SelectedItem.ValueType == typeof(eTappingType))
                {
                    eRotationDir erd = (eRotationDir)cboRotation.SelectedItem.Val;

                    val = (TappingCode[(short)ett][(short)erd] / 10.0).ToString().Replace(',', '.');

                    return "G" + val;
                }
            }
            // When TapType does not hold an eTappingType value, no G code is emitted.
            return "";
        }

        /// <summary>
        /// 郢昜ｹ昶螺郢ｧ螳夲ｽｷ・ｮ髯ｷ蜴・ｼ・
        /// </summary>
        protected override void AddValidationInputs()
        {
            // Collects the messages from both registrations so they can be sent once.
            string errMsg = "";

            // 髯ｷ蜴・ｼ臥ｹｧ・ｿ郢昴・繝ｻ
            typeInput.Address = "TapType";

            // Spring requires only R and Z; Ridig also requires Q, E and I, the same inputs the
            // combo handler shows for Rigid.
            List<string> iArraySpring = new List<string>{ "R", "Z" };
            errMsg += typeInput.AddInputStruct(eTappingType.Spring.ToString(), iArraySpring);
            List<string> iArrayRigid = new List<string> { "R", "Z", "Q", "E", "I" };
            errMsg += typeInput.AddInputStruct(eTappingType.Ridig.ToString(), iArrayRigid);
            
            SendErrMsg(errMsg);
        }

        /// <summary>
        /// 陷阪・・ｶ蜑・ｽｰ邵ｺ・ｮFuncGcode邵ｺ荳岩櫑邵ｺ螟擾ｽ・郢晏干笳・ｾ讎奇ｼ邵ｺ蜉ｱ竏ｪ邵ｺ霈費ｼ邵ｺ蜷ｶ竏ｪ遯ｶ竏夲ｿｽ・ｽ邵ｺ雜｣・ｹｧ讙趣ｽｪ荵晢ｼ・
        /// </summary>
        /// <param name="iNCCode">NC竏ｫ隴趣ｽｽ騾・ｿｽ</param>
        /// <returns>臟第得・ｹｧ蠕奇ｼ菫・ｽ｡郢ｧ荵晢ｼ我ｸ岩・邵ｺ譏ｶ竏ｪ髮区ｩｸ繝ｻ髣包ｽｿ邵ｲ竏ｫ・・ｹ譎冗樟郢晢ｽ｡郢晢ｽｼ邵ｺ蜉ｱ竏ｪ邵ｺ・ｯTrue</returns>
        private bool SetFuncGCode(MachinePostProc.CNCWord iNCCode)
        {
            short iCode = (short)(Convert.ToDouble(
                iNCCode.Value.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) * 10 + 0.5);

            eTappingType ett = eTappingType.Ridig;
            eRotationDir erd = eRotationDir.ClockWise;

            bool isFind = false;
            // Searches every tap type and rotation cell for the code. With no match, both combos
            // are left untouched and the method returns false.
            for (int en = 0; en < TappingEnumLength; en++)
            {
                for (int rd = 0; rd < RotationDirLength; rd++)
                {
                    if (iCode == TappingCode[en][rd])
                    {
                        ett = (eTappingType)(short)en;
                        erd = (eRotationDir)(short)rd;
                        isFind = true;
                        break;
                    }
                }
            }
            if (isFind)
            {
                InputData.InputDataComboBox cboEttLIst = (InputData.InputDataComboBox)WindowInput["TapType"];
                InputData.InputDataComboBox cboErdLIst = (InputData.InputDataComboBox)WindowInput["Rotation"];

                // Selects by enum value, matching the Val types that GetFuncGCode casts back.
                cboEttLIst.SetSelectedItem(ett);
                cboErdLIst.SetSelectedItem(erd);

                return true;
            }
            return false;

        }

        public override void DecodeOperationCode(ref List<MachinePostProc.CNCWord> ncWordList)
        {
            foreach (SELRADOR.MachinePostProc.CNCWord i in ncWordList)
            {
                // Skips G words whose value starts with 9, such as the G97 and G95 this class
                // writes. Other G words that match no table cell change nothing, because the
                // result of SetFuncGCode is not used.
                if (i.NCWord.StartsWith("G") && i.Value.StartsWith("9") == false)
                {
                    SetFuncGCode(i);
                }
            }
        }

        public override string GetOperationNCCode()
        {
            string gStr = "";

            gStr += GetFuncGCode();

            // Parameter
            gStr += " " + GetNCWord("R");
            // Z is written as the working-axis letter followed by the Z value, not as a fixed Z
            // word.
            gStr += " " + WorkingAxis + GetNCValue("Z");
            if (GetNCWord("TapType") != "Spring")
            {
                if (GetNCWord("Q") != "")
                {
                    gStr += " " + GetNCWord("Q");
                }
                if (GetNCWord("E") != "")
                {
                    gStr += " " + GetNCWord("E");
                }
                if (GetNCWord("I") != "")
                {
                    gStr += " " + GetNCWord("I");
                }
                if (GetNCWord("PTC") != "")
                {
                    // A non-empty PTC places a block of G10 L52, N1503 Q3 R with the PTC value,
                    // and G11 ahead of the whole cycle line built so far.
                    gStr = "G10 L52\r\nN1503 Q3 R" + GetNCWord("PTC") + "\r\nG11\r\n" + gStr;
                }
            }
            // On a turning control, the G74 cycle (table code 740) is rewritten as G84.1. The
            // check calls GetFuncGCode again rather than inspecting gStr.
            if (MachinePostProc.MachineData.GetControlisTurn() && GetFuncGCode() == "G74")
            {
                gStr = gStr.Replace("G74", "G84.1");
            }

            return gStr;
        }

        /// <summary>
        /// This cycle needs no opening tags.
        /// </summary>
        public override string SubOpStartTags()
        {
            return "";
        }
        public override string SubOpEndTags()
        {
            // Closes the cycle with G80 and restores the feed mode with G94.
            return "G80 G94";
        }
        public override string GetPanelNCCode(int panelId, MachinePostProc.GenerateNCData genData)
        {
            return base.GetPanelNCCode(panelId, genData);
        }

        /// <summary>
        /// These enum name counts bound the loops in SetFuncGCode, so each enum must have no more
        /// members than TappingCode has rows or columns.
        /// </summary>
        private static readonly int TappingEnumLength = Enum.GetNames(typeof(eTappingType)).Length;
        private static readonly int RotationDirLength = Enum.GetNames(typeof(eRotationDir)).Length;
        /// <summary>
        /// Rows are indexed by the eTappingType value and columns by the rotation value. Each entry
        /// is ten times the emitted G number, so 842 gives G84.2 and 740 gives G74.
        /// </summary>
        private static readonly short[][] TappingCode = new short[][]
        {
            new short[] { 842, 843 },
            new short[] { 840, 740 }
        };

        /// <summary>
        /// The numeric values double as TappingCode row indices, so reordering or renumbering them
        /// changes the emitted and decoded codes.
        /// </summary>
        public enum eTappingType : short
        {
            Ridig = 0,
            Spring = 1,
        }
    }
}
