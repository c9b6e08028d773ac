/*
 * Runs the engraving sub-operation panel: it builds the inputs for plain text, serial-number or
 * DXF-feature engraving, keeps their visibility in step with the chosen type, font and arc mode,
 * and turns the entered values into NC code. AddControls creates the inputs, then forces change
 * events so TypeCombo_InputChangeCommittedValue, ChrasArc_SelectedItemChanged and
 * Text_InputTextChangedValue set the first visibility and preview. With the VELRETOR font,
 * GetOperationNCCode emits a macro call whose arguments come from GetTextGCode, or the
 * serial-number macro lines. With an installed system font, SendDXFText traces the text through a
 * GDI+ GraphicsPath into dxfControl instead. Every step reads and writes the shared WindowInput
 * dictionary, keyed by the eAddresses names and "O", "I", "J".
 */
using RALNERIO;
using PelnoZo;
using AlnoTo;
using static AlnoTo.Direct.Channel.ToolSolid;
using MiriRel;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using SELRADOR.SubOpData.Patterns;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SELRADOR.SubOpData.EngravePanelInputListItem
{
    /// <summary>
    /// Engraving panel built on SubOpDataBase; its inputs live in WindowInput and are keyed by
    /// address strings.
    /// </summary>
    public class EngravePanelInput : SubOpDataBase
    {
        /// <summary>
        /// Member names are used through ToString as input addresses. VELRETOR is also the value
        /// string of the built-in font entry, which the code compares against the FontFamilies NC
        /// word.
        /// </summary>
        public enum eAddresses
        {
            Center,
            NrOfDigits,
            EngraveType,
            Number,
            MaxNumber,
            NrGlobalVar,
            TEXT,
            FontFamilies,
            VELRETOR,
            G1453,
            CharsOnArc,
            ZeroToO
        }

        private enum MacroAddresses
        {
            A = 1,
            B,
            C,
            I,
            J,
            K,
            E,
            F,
            H,
            L,
            M,
            O,
            P,
            Q,
            R,
            S,
            T,
            U,
            V,
            W,
            X,
            Y
        }

        public override eToolSolidType DefaultToolType
        {
            get
            {
                return eToolSolidType.Drill;
            }
        }

        /// <summary>
        /// Default id, also passed as the source to myMessage.SetMessage when font rendering fails.
        /// </summary>
        public override string SubOperationId { get; set; } = "BottomFinishing";

        public EngravePanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false) { }

        /// <summary>
        /// Adds the tool inputs first, then the engraving inputs in the order they appear on the
        /// panel. It hooks their change handlers and calls base.AddControls last, after the forced
        /// selections below have set visibility.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();

            // The type list depends on myParams (see GetEngraveTypeValue), so it can hold one, two
            // or three entries. Changing it runs TypeCombo_InputChangeCommittedValue.
            eAddresses address = eAddresses.EngraveType;
            InputDataComboBox comboEngraveType = new InputDataComboBox(address.ToString(), lorleToLang.Type, InputDataBase.eLinkType.FuncGcode, InputDataBase.eTagType.Operation, GetEngraveTypeValue());
            comboEngraveType.InputChangeValue += new InputDataComboBox.InputChangeEvent(TypeCombo_InputChangeCommittedValue);
            AddInputControl(comboEngraveType);

            address = eAddresses.TEXT;
            // The text box filters keystrokes through HandlingKey, redraws the preview on each
            // change, and redraws it again on focus when it already holds text.
            InputDataTextBox textEngraveTextInput = new InputDataTextBox(address.ToString(), lorleToLang.Text, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, true, false, DXFPanelInput.dxfHelpIMG, lorleToLang.EngravingTextHelpText + @" ABCDEFGHIJKLMNOPQRSTUVWXYZÁÉÍÓŐÚŰ 0123456789,.:-/&?!+");
            textEngraveTextInput.InputKeyPressValue += new InputDataTextBox.InputKeyPressEvent(HandlingKey);
            textEngraveTextInput.InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(Text_InputTextChangedValue);
            textEngraveTextInput.InputFocusValue += new InputDataBase.FocusEvent(Text_InputFocusValue);
            AddInputControl(textEngraveTextInput);

            address = eAddresses.Center;
            // Value "0" means left alignment and "1" means centre. SendDXFText,
            // IsTextCenterPositioned and GetOperationNCCode all test these values.
            InputDataComboBox comboEngPlace = new InputDataComboBox(address.ToString(), lorleToLang.Text_Place, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, new ComboListItemBase[] {
                new ComboListItemBase(lorleToLang.Left, "0", true, "EngravingLeft", lorleToLang.LeftAlignHelpText),
                new ComboListItemBase(lorleToLang.Geometry_Center, "1", true, "EngravingCenter", lorleToLang.CenterAlignHelpText),
           });
            AddInputControl(comboEngPlace);

            address = eAddresses.Number;
            // Start and maximum serial numbers must be integers greater than zero.
            // GetSerialNumberCode writes them into the macro IF statements.
            InputDataTextBox textSerialNumberFirstInput = new InputDataTextBox(address.ToString(), lorleToLang.SerialStartValue, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "EngravingSerialNumber_first", lorleToLang.SerialStartValueHelpText, InputDataTextBox.eValueType.IntGT0);
            AddInputControl(textSerialNumberFirstInput);

            address = eAddresses.MaxNumber;
            InputDataTextBox textSerialNumberSecondInput = new InputDataTextBox(address.ToString(), lorleToLang.SerialMaxValue, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "EngravingSerialNumber_last", lorleToLang.SerialMaxNumberHelpText, InputDataTextBox.eValueType.IntGT0);
            AddInputControl(textSerialNumberSecondInput);

            // The counter makes the item labels "1" to "9", paired with the values "B1" to "B9".
            // The post-increment runs once per item, in order.
            int i = 1;
            address = eAddresses.NrOfDigits;
            AddInputControl(new InputDataComboBox(address.ToString(), lorleToLang.NrOfNrChars, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, new ComboListItemBase[] {
                new ComboListItemBase("" + i++ , "B1", true, "EngravingSNNumberOfCharacters", lorleToLang.NrOfNrCharsHelpText),
                new ComboListItemBase("" + i++ , "B2", true, "EngravingSNNumberOfCharacters", lorleToLang.NrOfNrCharsHelpText),
                new ComboListItemBase("" + i++ , "B3", true, "EngravingSNNumberOfCharacters", lorleToLang.NrOfNrCharsHelpText),
                new ComboListItemBase("" + i++ , "B4", true, "EngravingSNNumberOfCharacters", lorleToLang.NrOfNrCharsHelpText),
                new ComboListItemBase("" + i++ , "B5", true, "EngravingSNNumberOfCharacters", lorleToLang.NrOfNrCharsHelpText),
                new ComboListItemBase("" + i++ , "B6", true, "EngravingSNNumberOfCharacters", lorleToLang.NrOfNrCharsHelpText),
                new ComboListItemBase("" + i++ , "B7", true, "EngravingSNNumberOfCharacters", lorleToLang.NrOfNrCharsHelpText),
                new ComboListItemBase("" + i++ , "B8", true, "EngravingSNNumberOfCharacters", lorleToLang.NrOfNrCharsHelpText),
                new ComboListItemBase("" + i++ , "B9", true, "EngravingSNNumberOfCharacters", lorleToLang.NrOfNrCharsHelpText)
           }));

            address = eAddresses.NrGlobalVar;
            InputDataTextBox textSerialNumberMacroInput = new InputDataTextBox(address.ToString(), lorleToLang.NrGlobalMacroVar, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "EngravingSNGlobalVariables", lorleToLang.NrGlobalMacroVarHelpText, InputDataTextBox.eValueType.IntGT0);
            AddInputControl(textSerialNumberMacroInput);

            address = eAddresses.ZeroToO;
            // "Yes" stores "0" and "No" stores "1". GetTextGCode gives the character '0' the same
            // code as 'O' only when this word is "1".
            AddInputControl(new InputDataComboBox(address.ToString(), lorleToLang.ZeroToO, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, new ComboListItemBase[]{
                new ComboListItemBase(lorleToLang.Yes, "0", true, "_0_slashed", ""),
                new ComboListItemBase(lorleToLang.No, "1", true, "_0", "")
           }));

            address = eAddresses.FontFamilies;
            // Index 0 is VELRETOR and the installed families follow. A change re-runs
            // Text_InputTextChangedValue, which switches between macro mode and DXF preview mode.
            InputDataComboBox cmbFontFamilies = new InputDataComboBox(address.ToString(), lorleToLang.FontType, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, GetFontFamilies());
            cmbFontFamilies.InputChangeValue += new InputDataComboBox.InputChangeEvent(Text_InputTextChangedValue);
            AddInputControl(cmbFontFamilies);

            address = eAddresses.CharsOnArc;
            // The values "0", "1" and "-1" select straight text, outward arc and inward arc.
            // GetOperationNCCode and GetArcPAramsCode compare against these strings.
            InputDataComboBox comboEngArc = new InputDataComboBox(address.ToString(), lorleToLang.Pattern_Arc, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
           new ComboListItemBase[]
           {
                 new ComboListItemBase(lorleToLang.No, "0", true, "EngraveLine", lorleToLang.CharEngr_LineLayed),
                 new ComboListItemBase(lorleToLang.Outwards, "1", true, "EngraveCircleOut", lorleToLang.CharEngr_ArcOutwardsHelpText),
                 new ComboListItemBase(lorleToLang.Inwards, "-1", true, "EngraveCircleIn", lorleToLang.CharEngr_ArcInwardsHelpText)
           });
            comboEngArc.InputChangeValue += new InputDataComboBox.InputChangeEvent(ChrasArc_SelectedItemChanged);

            AddInputControl(comboEngArc);

            InputDataTextBox textEngCircleRInput = new InputDataTextBox("O", lorleToLang.Geometry_Radius, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "EngraveCircle_Radius", lorleToLang.CharEngr_RadiusHelpText, InputDataTextBox.eValueType.IntGE0);
            AddInputControl(textEngCircleRInput);
            InputDataTextBox textEngCircleIInput = new InputDataTextBox("I", lorleToLang.Geometry_StartAngle, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "EngraveCircleStart", lorleToLang.CharEngr_StartAngleHelpText, InputDataTextBox.eValueType.IntGE0);
            AddInputControl(textEngCircleIInput);
            InputDataTextBox textEngCircleJInput = new InputDataTextBox("J", lorleToLang.Geometry_LastAngle, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "EngraveCircleEnd", lorleToLang.CharEngr_LastAngleHelpText, InputDataTextBox.eValueType.IntGE0);
            AddInputControl(textEngCircleJInput);

            //value is changed to force event
            comboEngraveType.SelectedIndex = -1;
            // Order matters here: the type handler runs first and forces VELRETOR for
            // non-character types, then the arc and font handlers recompute the O/I/J visibility
            // and the preview from that state.
            comboEngraveType.SelectedIndex = 0;
            comboEngArc.SelectedIndex = -1;
            comboEngArc.SelectedIndex = 0;
            cmbFontFamilies.SelectedIndex = -1;
            cmbFontFamilies.SelectedIndex = 0;

            base.AddControls(iEnabled);
        }

        /// <summary>
        /// Re-runs the text-changed logic on focus so the help image and the preview match the
        /// current font. Nothing happens while the text is empty.
        /// </summary>
        private void Text_InputFocusValue(object sender, EventArgs e, string iHelpText, string iHelpImg, string iPanelName)
        {
            if (GetNCValue(eAddresses.TEXT.ToString()) != "")
            {
                Text_InputTextChangedValue(sender, e);
            }
        }

        /// <summary>
        /// Returned as object because the combo constructor takes the item array in that form.
        /// Installed families use the DXF help image, while VELRETOR uses "G1450".
        /// </summary>
        private object GetFontFamilies()
        {
            FontFamily[] fontFamilies = FontFamily.Families;
            ComboListItemBase[] ComboListItemBase = new ComboListItemBase[fontFamilies.Length + 1];
            // VELRETOR is kept at index 0 so that selecting index 0 picks it, and installed
            // families follow from index 1.
            ComboListItemBase[0] = new ComboListItemBase("VELRETOR", "VELRETOR", true, "G1450", "");
            for (int i = 0; i < fontFamilies.Length; i++)
            {
                ComboListItemBase[i + 1] = new ComboListItemBase(fontFamilies[i].Name, fontFamilies[i].Name, true, DXFPanelInput.dxfHelpIMG, "");
            }
            return ComboListItemBase;
        }

        /// <summary>
        /// Reconfigures the panel for the selected font. A system font hides ZeroToO and the arc
        /// choice and draws a DXF preview. VELRETOR shows them and draws nothing here. Both paths
        /// refresh the O/I/J state and the drawing.
        /// </summary>
        private void Text_InputTextChangedValue(object sender, EventArgs e)
        {
            bool isVELRETORText = false;
            // The two font checks are separate ifs, not if/else, so exactly one of them runs for
            // any font value.
            if (WindowInput[eAddresses.FontFamilies.ToString()].NCWord != eAddresses.VELRETOR.ToString())
            {
                try
                {
                    isVELRETORText = false;
                    SetTextHelpTextAndImage(isVELRETORText);
                    SetVisible0StikeThrough(isVELRETORText);
                    SetVisibleArc(isVELRETORText);
                    ChrasArc_SelectedItemChanged(sender, e);

                    // Fixed preview height of 20. The geometry sent to dxfControl is only a
                    // preview; the machining height comes through GetTextGCodeWithoutMacro.
                    double x_height = 20;
                    SendDXFText(x_height);
                }
                catch (Exception)
                {
                    // Any exception while building the font geometry, such as from a FontFamily
                    // that cannot be created, is reported with message code 600 and a message box
                    // instead of propagating.
                    string myMsg = "Error occured while recounting Fonts";
                    myMessage.SetMessage(SubOperationId, myMsg, 600);
                    ShowMessageBoxEventFire(this, new EventArgs(), PanelName, myMsg);
                }
            }
            // Callers such as TypeCombo_InputChangeCommittedValue call this last, so its
            // font-based visibility of ZeroToO and CharsOnArc overrides what they set.
            if (WindowInput[eAddresses.FontFamilies.ToString()].NCWord == eAddresses.VELRETOR.ToString())
            {
                isVELRETORText = true;
                SetTextHelpTextAndImage(isVELRETORText);
                SetVisible0StikeThrough(isVELRETORText);
                SetVisibleArc(isVELRETORText);
                ChrasArc_SelectedItemChanged(sender, e);
            }
            // Runs for both fonts, after visibility has changed.
            RefreshDrawingInput(WindowInput);
        }

        private void SetVisiblePlaceOfText(bool isVELRETORText)
        {
            if (isVELRETORText)
            {
                WindowInput[eAddresses.Center.ToString()].Visible = true;
            }
            else
            {
                WindowInput[eAddresses.Center.ToString()].Visible = false;
            }
        }

        private void SetVisible0StikeThrough(bool isVELRETORText)
        {
            if (isVELRETORText)
            {
                WindowInput[eAddresses.ZeroToO.ToString()].Visible = true;
            }
            else
            {
                WindowInput[eAddresses.ZeroToO.ToString()].Visible = false;
            }
        }

        private void SetVisibleArc(bool isVELRETORText)
        {
            if (isVELRETORText)
            {
                WindowInput[eAddresses.CharsOnArc.ToString()].Visible = true;
            }
            else
            {
                WindowInput[eAddresses.CharsOnArc.ToString()].Visible = false;
            }
        }

        /// <summary>
        /// Each guard returns silently if the panel has no inputs yet, has no TEXT input, or TEXT
        /// is not a text box.
        /// </summary>
        public void SetTextHelpTextAndImage(bool isVELRETORText)
        {
            if (WindowInput != null)
                if (WindowInput.ContainsKey(eAddresses.TEXT.ToString()))
                    if (WindowInput[eAddresses.TEXT.ToString()] is InputDataTextBox)
                    {
                        InputDataTextBox textBoxInput;
                        textBoxInput = WindowInput[eAddresses.TEXT.ToString()] as InputDataTextBox;
                        if (isVELRETORText)
                        {
                            textBoxInput.HelpImage = "G1450";
                        }
                        else
                        {
                            textBoxInput.HelpImage = DXFPanelInput.dxfHelpIMG;
                        }
                    }
        }

        /// <summary>
        /// Character and serial-number entries appear unless myParams.OnlyFeatureGeometries is set.
        /// The features entry uses DXFPanelInput.dxfHelpIMG as its value, which other methods
        /// compare against to detect that type. If neither flag allows an entry, the list is empty.
        /// </summary>
        private object GetEngraveTypeValue()
        {
            List<ComboListItemBase> comboList = new List<ComboListItemBase>();
            if (!myParams.OnlyFeatureGeometries)
            {
                comboList.Add(new ComboListItemBase(lorleToLang.Character, myG.Engrave_Character.OldName, true, "Engraving", lorleToLang.EngravingTextHelpText));
                comboList.Add(new ComboListItemBase(lorleToLang.SerialNumber, myG.Engrave_Number.OldName, true, "EngravingSerialNumber", lorleToLang.SerialNumberHelpText));
            }
            if (myParams.DXFFeatures)
            {
                comboList.Add(new ComboListItemBase(lorleToLang.Pattern_Features, DXFPanelInput.dxfHelpIMG, true, "None", ""));
            }
            return comboList.ToArray();
        }

        /// <summary>
        /// Shows or hides the Center, EngraveType, Number and TEXT inputs together; all other
        /// inputs are left as they are.
        /// </summary>
        public void ShowCharacterInputs(bool iPatternEnable)
        {
            foreach (InputDataBase input in WindowInput.Values)
            {
                if (input.Address == eAddresses.Center.ToString() || input.Address == eAddresses.EngraveType.ToString() || input.Address == eAddresses.Number.ToString() || input.Address == eAddresses.TEXT.ToString())
                {
                    input.Visible = iPatternEnable;
                }
            }
        }

        /// <summary>
        /// Handles a type change: it redraws with the chosen type's NC word, adjusts the font and
        /// arc visibility, and then runs the arc and text handlers so the O/I/J inputs and the
        /// preview follow.
        /// </summary>
        private void TypeCombo_InputChangeCommittedValue(object sender, EventArgs e)
        {
            InputDataBase selectedItem = null;
            // The redraw with the selected NC word only happens when the sender resolves to a
            // selected combo list item. The visibility logic below runs either way.
            if (IsSelectedItemComoListItemBase(sender, e, ref selectedItem))
            {
                RefreshDrawingInput(selectedItem.NCWord);
            }

            // Every type other than character text hides the font choice and forces VELRETOR. The
            // arc combo is hidden only when the type is neither character text nor serial number.
            if (WindowInput[eAddresses.EngraveType.ToString()].NCWord != myG.Engrave_Character.OldName)
            {
                WindowInput[eAddresses.FontFamilies.ToString()].Visible = false;
                if (WindowInput[eAddresses.FontFamilies.ToString()].NCWord != eAddresses.VELRETOR.ToString())
                {
                    (WindowInput[eAddresses.FontFamilies.ToString()] as InputDataComboBox).SetSelectedItem(eAddresses.VELRETOR.ToString());
                }
                if (WindowInput[eAddresses.EngraveType.ToString()].NCWord != myG.Engrave_Number.OldName)
                {
                    WindowInput[eAddresses.CharsOnArc.ToString()].Visible = false;
                }
            }
            else
            {
                WindowInput[eAddresses.FontFamilies.ToString()].Visible = true;
                WindowInput[eAddresses.CharsOnArc.ToString()].Visible = true;
            }
            // Run after the font has been forced to VELRETOR, so isArcVisible sees the final font
            // value.
            ChrasArc_SelectedItemChanged(sender, e);
            // Runs last; its font-based visibility decides the final state of ZeroToO and
            // CharsOnArc.
            Text_InputTextChangedValue(sender, e);
        }

        /// <summary>
        /// Recomputes whether the arc radius and angle inputs are shown and required. Example: arc
        /// "-1", type character and font VELRETOR give true; the same with an installed font gives
        /// false.
        /// </summary>
        private void ChrasArc_SelectedItemChanged(object sender, EventArgs e)
        {
            if (WindowInput != null)
            {
                InputDataBase selectedItem = null;
                if (IsSelectedItemComoListItemBase(sender, e, ref selectedItem))
                {
                    // && binds tighter than ?:, so this reads (arc chosen && type is not the
                    // features entry) ? font is VELRETOR : false. The O/I/J radius and angle
                    // inputs are therefore shown and required only for VELRETOR text on an arc.
                    bool isArcVisible = WindowInput[eAddresses.CharsOnArc.ToString()].NCWord != "0" && (WindowInput[eAddresses.EngraveType.ToString()].NCWord != DXFPanelInput.dxfHelpIMG) ? WindowInput[eAddresses.FontFamilies.ToString()].NCWord == eAddresses.VELRETOR.ToString() : false;

                    // Visible and Required are set together, so hidden O/I/J inputs never block
                    // validation.
                    WindowInput["O"].Visible = isArcVisible;
                    WindowInput["O"].Required = isArcVisible;
                    WindowInput["I"].Visible = isArcVisible;
                    WindowInput["I"].Required = isArcVisible;
                    WindowInput["J"].Visible = isArcVisible;
                    WindowInput["J"].Required = isArcVisible;

                    RefreshDrawingInput(WindowInput);
                }
            }
        }

        /// <summary>
        /// For each engrave type value, registers a list of input addresses through typeInput.
        /// Errors from all three calls are concatenated and sent once.
        /// </summary>
        protected override void AddValidationInputs()
        {
            string errMsg = "";
            // The type input must point at EngraveType before AddInputStruct is called, since each
            // struct is keyed by a value of that input.
            typeInput.Address = eAddresses.EngraveType.ToString();

            List<string> forbiddenInputs = new List<string>() { eAddresses.Center.ToString(), eAddresses.TEXT.ToString(), eAddresses.ZeroToO.ToString(), "O", "I", "J" };
            errMsg += typeInput.AddInputStruct(myG.Engrave_Character.OldName, forbiddenInputs);
            forbiddenInputs = new List<string>() { eAddresses.Center.ToString(), eAddresses.Number.ToString(), eAddresses.MaxNumber.ToString(), eAddresses.NrOfDigits.ToString(), eAddresses.NrGlobalVar.ToString(), eAddresses.ZeroToO.ToString(), "O", "I", "J" };
            errMsg += typeInput.AddInputStruct(myG.Engrave_Number.OldName, forbiddenInputs);
            forbiddenInputs = new List<string>() { };
            // The features entry registers an empty list.
            errMsg += typeInput.AddInputStruct(DXFPanelInput.dxfHelpIMG.ToString(), forbiddenInputs);
            SendErrMsg(errMsg);
        }

        /// <summary>
        /// Prefixes "Q" to whatever GetNCWord returns for the Center input.
        /// </summary>
        public string GetCenterNCWord()
        {
            return "" + "Q" + GetCenterNCValue();
        }

        public string GetCenterNCValue()
        {
            return GetNCWord(eAddresses.Center.ToString());
        }

        /// <summary>
        /// "1" is the value of the centre entry in the Center combo; anything else, including an
        /// empty value, counts as not centred.
        /// </summary>
        public bool IsTextCenterPositioned()
        {
            if (GetCenterNCValue() == "1")
                return true;
            return false;
        }


        /// <summary>
        /// Rejects a keystroke by setting Handled when the key is outside the allowed set.
        /// </summary>
        private void HandlingKey(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // A negated class: anything not listed matches and is blocked. Inside a class \b is
            // backspace, and \p{Cc} keeps control keys such as backspace working. The á-ű and Á-Ű
            // ranges cover whole Unicode spans between those letters. Lowercase is allowed because
            // GetTextGCode upper-cases the text.
            System.Text.RegularExpressions.Regex regexp = new System.Text.RegularExpressions.Regex(@"[^a-zA-Z0-9á-űÁ-Ű\s\b,/\-.:&?!+\p{Cc}]");
            if (regexp.IsMatch(e.KeyChar.ToString()))
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// Renders TEXT in the selected system font as outline figures, draws them into dxfControl,
        /// and returns one list of curve segments per figure. Each figure's segments come from
        /// CurveSeparator.DrawGraphList. With an empty text, it only clears dxfControl and returns
        /// an empty list.
        /// </summary>
        public List<List<SortedList<string, double>>> SendDXFText(double charHeight, string patternPos = null)
        {
            List<List<SortedList<string, double>>> charCodes = new List<List<SortedList<string, double>>>();
            // Clears earlier geometry first, so every call replaces the preview rather than adding
            // to it.
            dxfControl.RemoveDxfAll();
            double patternFirstAxisVal = 0;
            double patternSecondAxisVal = 0;

            // The optional pattern position shifts the text origin. A missing axis word leaves
            // that coordinate at 0.
            if (patternPos != null)
            {
                string errMsg = "";
                List<CNCWord> nCvalues = Reader.BuildNCWordList(patternPos, ref errMsg);
                SortedList<string, double> nCvaluesSortedList = Reader.GetNCWordsSortedList(nCvalues);

                SendErrMsg(errMsg);

                if (nCvaluesSortedList.ContainsKey(FirstAxis))
                {
                    patternFirstAxisVal = nCvaluesSortedList[FirstAxis];
                }

                if (nCvaluesSortedList.ContainsKey(SecondAxis))
                {
                    // Negated because SeparatePoints flips every Y value. The origin offset must
                    // be in GDI+'s downward Y before that flip.
                    patternSecondAxisVal = -nCvaluesSortedList[SecondAxis];
                }
            }

            // The text is used as typed; unlike GetTextGCode, it is not upper-cased.
            string text = WindowInput[eAddresses.TEXT.ToString()].NCValue;
            if (text != "")
            {
                StringFormat stringFormat = new StringFormat();
                // Only "0" gives left alignment; any other value, including empty, centres the
                // string on the origin point.
                if (WindowInput[eAddresses.Center.ToString()].NCWord == "0") // to left alignment
                {
                    stringFormat.Alignment = StringAlignment.Near;
                }
                else // to center alignment
                {
                    stringFormat.Alignment = StringAlignment.Center;
                }


                // The family name comes from the combo. This constructor throws for an unknown
                // name, which Text_InputTextChangedValue catches.
                FontFamily fontFamily = new FontFamily(WindowInput[eAddresses.FontFamilies.ToString()].NCWord);
                int EmHeight = fontFamily.GetEmHeight(FontStyle.Regular);
                int CellAscent = fontFamily.GetCellAscent(FontStyle.Regular);
                int CellDescent = fontFamily.GetCellDescent(FontStyle.Regular);

                // Scales the em size so the ascent-plus-descent cell maps onto charHeight.
                // Example: ascent 1800, descent 450 and em 2048 give ratio 1.25, so charHeight 20
                // gives an em size of 25.
                double ratio = Convert.ToDouble(CellAscent + CellDescent) / Convert.ToDouble(CellAscent);
                float convEmSize = Convert.ToSingle(charHeight * ratio);
                GraphicsPath gp = new GraphicsPath();
                // Lowers the origin by a descent-based amount. With the example metrics and height
                // 20: 2.6 × 20 × 1.25 × 450 / 2048 ≈ 14.28, subtracted from the second-axis value.
                PointF point = new PointF(Convert.ToSingle(patternFirstAxisVal),
                    Convert.ToSingle(patternSecondAxisVal - 2.6 * charHeight * ratio * CellDescent / EmHeight));

                // Style 0 is FontStyle.Regular, matching the metrics read above.
                gp.AddString(text, fontFamily, 0, convEmSize, point, stringFormat);

                // Splits the path into one point list per figure, with Y already flipped.
                List<List<GraphPointTypes>> points = SeparatePoints(gp);

                for (int i = 0; i < points.Count; i++)
                {
                    // Only the last figure gets the true flag passed to DrawGraphList.
                    bool isZUp = i == points.Count - 1;
                    string errMsg = "";
                    CurveSeparator curveSeparator = new CurveSeparator(FirstAxis, GetSecondAxisIfNoY());
                    charCodes.Add(curveSeparator.DrawGraphList(points[i], isZUp, true, dxfControl, ref errMsg));
                    SendErrMsg(errMsg);
                }
                // The GDI+ objects are disposed only when text was rendered; with empty text none
                // were created.
                gp.Dispose();
                fontFamily.Dispose();
                stringFormat.Dispose();
            }
            return charCodes;
        }

        /// <summary>
        /// Splits a GraphicsPath into figures. A new list starts at each point whose type byte is
        /// exactly PathPointType.Start, and every point keeps its raw type byte.
        /// </summary>
        private List<List<GraphPointTypes>> SeparatePoints(GraphicsPath gp)
        {
            // The types and points are copied once into local arrays, because each GraphicsPath
            // property read builds a new array.
            int ptNr = gp.PathTypes.Length;

            byte[] pathtypes = new byte[ptNr];
            Array.Copy(gp.PathTypes, pathtypes, ptNr);

            PointF[] pathpoints = new PointF[ptNr];
            Array.Copy(gp.PathPoints, pathpoints, ptNr);

            List<List<GraphPointTypes>> lines = new List<List<GraphPointTypes>>();

            List<GraphPointTypes> points = null;

            for (int i = 0; i < pathtypes.Length; i++)
            {
                PointF pt = pathpoints[i];
                // Flips Y, because GDI+ Y grows downward while the drawing's second axis grows
                // upward.
                pt.Y = pt.Y * -1;
                // Start is 0, so this compares the whole byte. Points that carry only marker flags
                // do not start a new figure.
                if (pathtypes[i] == (byte)PathPointType.Start)
                {
                    if (points != null && points.Count > 0)
                        lines.Add(points);
                    points = new List<GraphPointTypes>();
                }
                points.Add(new GraphPointTypes(pathtypes[i], pt));
            }
            // Adds the last figure, which has no following Start point to close it.
            if (points != null && points.Count > 0)
                lines.Add(points);

            return lines;
        }

        /// <summary>
        /// Builds this operation's NC code. Character text with VELRETOR becomes a comment echoing
        /// the text, followed by the engrave (or arc engrave) call with per-character codes. Any
        /// other type goes to GetSerialNumberCode.
        /// </summary>
        public override string GetOperationNCCode()
        {
            string engraveType = WindowInput[eAddresses.EngraveType.ToString()].NCWord;
            // A panel without the FontFamilies input is treated like the VELRETOR font. A system
            // font returns an empty string here.
            bool isAnotherKeyOrVELRETORFont = !WindowInput.ContainsKey(eAddresses.FontFamilies.ToString());
            if (!isAnotherKeyOrVELRETORFont)
                if (WindowInput[eAddresses.FontFamilies.ToString()].NCWord == eAddresses.VELRETOR.ToString())
                    isAnotherKeyOrVELRETORFont = true;

            if (isAnotherKeyOrVELRETORFont)
            {
                if (engraveType == myG.Engrave_Character.OldName)
                {
                    string valWordPre = myG.Engrave_Character.NewName;
                    string valWordPost = "";
                    // "1" and "-1" are the outward and inward arc values; "0" or empty keeps the
                    // straight call.
                    if (GetNCWord(eAddresses.CharsOnArc.ToString()) == "1" || GetNCWord(eAddresses.CharsOnArc.ToString()) == "-1")
                    {
                        valWordPre = myG.Engrave_CharacterArc.NewName;
                    }
                    // The echoed comment contains TEXT as typed, not upper-cased. GetTextGCode may
                    // show message boxes while this string is built.
                    return "( " + WindowInput["TEXT"].Address + "=\"" + WindowInput["TEXT"].NCValue + "\" ) " + valWordPre + " " + GetTextGCode() + WorkingAxis + GetNCWord(eAddresses.Center.ToString()) + " " + valWordPost;
                }
                else
                    return GetSerialNumberCode();
            }
            else
                return "";
        }

        /// <summary>
        /// Returns the radius and start/end angle words for arc text, or an empty string when the
        /// arc mode is straight or either angle fails to parse.
        /// </summary>
        public string GetArcPAramsCode()
        {
            string arcType = GetNCWord(eAddresses.CharsOnArc.ToString());
            string arcParamsCode = "";

            if (arcType == "1" || arcType == "-1")
            {
                double arcStart = -1;
                double arcEnd = -1;
                if (Reader.ToDoubleFromString(GetNCValue("I"), ref arcStart) && Reader.ToDoubleFromString(GetNCValue("J"), ref arcEnd))
                {
                    // Outward arcs need the start angle above the end angle, so a smaller start
                    // gets 360 added. Example: I30 J150 becomes I390 J150.
                    if (arcType == "1")
                    {
                        if (arcStart < arcEnd)
                        {
                            arcStart = arcStart + 360;
                        }
                        string arcStartFormat = Reader.CommaToDot(Reader.Rounder(arcStart));
                        string arcEndFormat = Reader.CommaToDot(Reader.Rounder(arcEnd));
                        arcParamsCode += GetNCWord("O")/*CIRCLE RADIUS*/ +
                            " I" + arcStartFormat +
                            " J" + arcEndFormat;
                    }
                    else if (arcType == "-1")
                    {
                        // Inward arcs need the end angle above the start angle. Example: I150 J30
                        // becomes I150 J390.
                        if (arcEnd < arcStart)
                        {
                            arcEnd = arcEnd + 360;
                        }
                        string arcStartFormat = Reader.CommaToDot(Reader.Rounder(arcStart));
                        string arcEndFormat = Reader.CommaToDot(Reader.Rounder(arcEnd));
                        // The inward branch writes "O-" plus the raw radius value, while the
                        // outward branch uses the O input's NC word as it is.
                        string arcRadius = GetNCValue("O");
                        arcParamsCode += "O-" + arcRadius/*CIRCLE RADIUS*/ +
                            " I" + arcStartFormat +
                            " J" + arcEndFormat;
                    }
                }
            }
            return arcParamsCode;
        }

        /// <summary>
        /// Emits macro lines that keep the serial number in the global variable named by
        /// NrGlobalVar. Example with variable 500, start 1 and max 99: "IF[#500 EQ #0] #500 = 1",
        /// the engrave call with A#500, "IF[#500 EQ 99] #3006 = …", then the guarded increment.
        /// </summary>
        private string GetSerialNumberCode()
        {
            string serialNumberStart = GetNCValue(eAddresses.Number.ToString());
            string serialNumberEnd = GetNCValue(eAddresses.MaxNumber.ToString());

            string serialNumberMacroAddress = GetNCValue(eAddresses.NrGlobalVar.ToString());
            // "C" plus the ZeroToO NC word is always appended to the engrave line, whatever the
            // font.
            string ZeroToO = "C" + GetNCWord(eAddresses.ZeroToO.ToString());

            // The variable is set to the start value only while it still equals #0. After that,
            // the value kept from earlier runs is engraved.
            string macroEngraveSqenceNumber =
              "IF[#" + serialNumberMacroAddress + " EQ #0] #" + serialNumberMacroAddress + " = " + serialNumberStart + "\r\n" +
              myG.Engrave_Number.NewName + "A#" + serialNumberMacroAddress + " " + GetNCWordWithSpace(eAddresses.NrOfDigits.ToString()) + WorkingAxis + GetNCWord(eAddresses.Center.ToString()) + " " + ZeroToO + "\r\n" +
              "IF[#" + serialNumberMacroAddress + " EQ " + serialNumberEnd + "] #3006 = (MAX NUMBER REACHED)\r\n"
              ;

            // The increment comes after the engrave line and the maximum check, so each run
            // engraves the current number and leaves the next one for the following run.
            macroEngraveSqenceNumber += "IF[[#_CNTBS]EQ0] #" + serialNumberMacroAddress + " = #" + serialNumberMacroAddress + " + 1\r\n";

            return macroEngraveSqenceNumber;
        }

        public override string FixCode()
        {
            return "";
        }


        /// <summary>
        /// Encodes the upper-cased text as macro arguments: for each character, the next
        /// MacroAddresses letter followed by that character's three-digit code and a space.
        /// Example: "AB" gives "A201 B202 ".
        /// </summary>
        private string GetTextGCode()
        {
            string retCode = "";
            // Upper-casing lets lowercase input, which HandlingKey allows, reach the letter cases.
            string text = WindowInput["TEXT"].NCValue.ToUpper();
            int charDescribeVarNumber = 0;
            // Shared by 'O' and, depending on ZeroToO, by '0'.
            string zeroAsOVar = "215";

            foreach (char c in text)
            {
                // Each character takes the next MacroAddresses letter, A for the first. Past the
                // 22nd character GetName returns null, and the rest of the text is dropped with a message.
                string macroNrStr = Enum.GetName(typeof(MacroAddresses), ++charDescribeVarNumber);
                if (macroNrStr == null)
                {
                    ShowMessageBoxEventFire(this, new EventArgs(), PanelName, "Text too long for engraving");
                    break;
                }
                // The letter is appended before the character is looked up, so even an unknown
                // character uses up a letter.
                retCode += macroNrStr;

                // Each supported character maps to a fixed three-digit code.
                switch (c)
                {
                    case 'A':
                        retCode += "201";
                        break;
                    case 'B':
                        retCode += "202";
                        break;
                    case 'C':
                        retCode += "203";
                        break;
                    case 'D':
                        retCode += "204";
                        break;
                    case 'E':
                        retCode += "205";
                        break;
                    case 'F':
                        retCode += "206";
                        break;
                    case 'G':
                        retCode += "207";
                        break;
                    case 'H':
                        retCode += "208";
                        break;
                    case 'I':
                        retCode += "209";
                        break;
                    case 'J':
                        retCode += "210";
                        break;
                    case 'K':
                        retCode += "211";
                        break;
                    case 'L':
                        retCode += "212";
                        break;
                    case 'M':
                        retCode += "213";
                        break;
                    case 'N':
                        retCode += "214";
                        break;
                    case 'O':
                        retCode += zeroAsOVar;
                        break;
                    case 'P':
                        retCode += "216";
                        break;
                    case 'Q':
                        retCode += "217";
                        break;
                    case 'R':
                        retCode += "218";
                        break;
                    case 'S':
                        retCode += "219";
                        break;
                    case 'T':
                        retCode += "220";
                        break;
                    case 'U':
                        retCode += "221";
                        break;
                    case 'V':
                        retCode += "222";
                        break;
                    case 'W':
                        retCode += "223";
                        break;
                    case 'X':
                        retCode += "224";
                        break;
                    case 'Y':
                        retCode += "225";
                        break;
                    case 'Z':
                        retCode += "226";
                        break;
                    case 'Á':
                        retCode += "227";
                        break;
                    case 'É':
                        retCode += "228";
                        break;
                    case 'Í':
                        retCode += "229";
                        break;
                    case 'Ó':
                        retCode += "230";
                        break;
                    case 'Ö':
                        retCode += "231";
                        break;
                    case 'Ő':
                        retCode += "232";
                        break;
                    case 'Ú':
                        retCode += "233";
                        break;
                    case 'Ü':
                        retCode += "234";
                        break;
                    case 'Ű':
                        retCode += "235";
                        break;
                    case '1':
                        retCode += "236";
                        break;
                    case '2':
                        retCode += "237";
                        break;
                    case '3':
                        retCode += "238";
                        break;
                    case '4':
                        retCode += "239";
                        break;
                    case '5':
                        retCode += "240";
                        break;
                    case '6':
                        retCode += "241";
                        break;
                    case '7':
                        retCode += "242";
                        break;
                    case '8':
                        retCode += "243";
                        break;
                    case '9':
                        retCode += "244";
                        break;

                    case '-':
                        retCode += "245";
                        break;
                    case '/':
                        retCode += "246";
                        break;
                    case ',':
                        retCode += "247";
                        break;
                    case ' ':
                        retCode += "248";
                        break;
                    // '0' gets the 'O' code when the ZeroToO word is "1"; otherwise it keeps its
                    // own code.
                    case '0':
                        if (GetNCWord(eAddresses.ZeroToO.ToString()) == "1")
                        {
                            retCode += zeroAsOVar;
                        }
                        else
                        {
                            retCode += "249";
                        }
                        break;
                    case ':':
                        retCode += "250";
                        break;
                    case '.':
                        retCode += "251";
                        break;
                    case '&':
                        retCode += "252";
                        break;
                    case '?':
                        retCode += "253";
                        break;
                    case '!':
                        retCode += "254";
                        break;
                    case '+':
                        retCode += "255";
                        break;
                    // An unknown character shows a message and adds no code, so only its letter
                    // and a space appear in the output.
                    default:
                        ShowMessageBoxEventFire(this, new EventArgs(), PanelName, lorleToLang.Message_UnknownCharacter + ": " + c);
                        break;

                }
                // The space separates the arguments and also follows the last one.
                retCode += " ";
            }

            return retCode;
        }

        /// <summary>
        /// Builds engraving without the macro. VELRETOR text comes back as G-code from NCTFont. A
        /// system font returns an empty string and puts the DXF segments into charCodes through
        /// SendDXFText. patternPos must not be null.
        /// </summary>
        public string GetTextGCodeWithoutMacro(double charHeight, double depthOfCut, double backDistance, double feedRate, bool center, ref List<List<SortedList<string, double>>> charCodes, bool isVELRETORFont, PatternPositions patternPos, bool workWithW)
        {
            string charCode = "";
            string text = WindowInput["TEXT"].NCValue;

            string firstAxis = GetFirstAxisbyTurnToolType();
            string secondAxis = GetSecondAxisIfNoY();
            string workingAxis = WorkingAxis;

            // Both the axis swap and the tool type passed to NCTFont depend on IsToolRadial.
            if (IsToolRadial())
            {
                //radial tool: the first and second axes are swapped and the first axis becomes the working axis
                string helperAxis = firstAxis;
                firstAxis = secondAxis;
                secondAxis = helperAxis;
                workingAxis = FirstAxis;
            }

            // Created for both font branches but used only in the VELRETOR branch.
            NCTFont velreTorFont = new NCTFont(firstAxis, secondAxis, workingAxis, IsToolRadial(), MachineData.GetControlisTurn());

            // Each character is taken as 0.78 × height wide (0.6 × 1.3). This width sets only the
            // centring offset.
            double charWidth = charHeight * 0.6 * 1.3;
            double firstCharStartPointAxisFirstAxis = 0;

            if (center)
            {
                double addLength = 0.5;
                if (!isVELRETORFont)
                {
                    addLength = 0;
                }
                // Centred text starts half the total width left of the position, shifted back half
                // a character for VELRETOR. Example: 4 characters at height 10 give -15.6 + 3.9 =
                // -11.7.
                firstCharStartPointAxisFirstAxis = (text.Length * charWidth) * -0.5 + charWidth * addLength;
            }

            // Tests the FontFamilies word, not the isVELRETORFont parameter. The parameter only
            // changes the half-character shift in the centring above.
            if (GetNCWord(eAddresses.FontFamilies.ToString()) == eAddresses.VELRETOR.ToString())
            {
                string errMsg = "";
                List<CNCWord> nCvalues = Reader.BuildNCWordList(patternPos.GetPosVal(), ref errMsg);
                SortedList<string, double> returnSet = Reader.GetNCWordsSortedList(nCvalues);
                SendErrMsg(errMsg);
                // The position must contain the FirstAxis word, since the SortedList indexer
                // throws when it is missing. The offset is subtracted: with position 100 and
                // offset -11.7, x is 111.7.
                double x = returnSet[FirstAxis] - firstCharStartPointAxisFirstAxis;
                // The second coordinate is half the character height, whatever the pattern's
                // second-axis value.
                double y = charHeight / 2;

                charCode += velreTorFont.GetThisTextGCode(text, charHeight, depthOfCut, backDistance, feedRate, x, y);
            }
            else
            {
                // Replaces the caller's list through ref; the returned string stays empty in this
                // branch.
                charCodes = SendDXFText(charHeight, patternPos.GetPosVal());
            }
            return charCode;
        }

        /// <summary>
        /// Each time the panel becomes visible, the DXF view shows only the engrave layer.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                ShowOnlyThisDXFLayer(SubOpDataTypes.EDXFLayerTypes.lorleTo_Engrave.ToString());
            }
        }
    }
}
