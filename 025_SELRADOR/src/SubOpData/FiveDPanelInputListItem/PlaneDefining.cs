/*
 * Builds the input panel for a five-axis working-plane step and turns the user's entries into
 * plane data held in a FiveDDataList. AddControls creates the inputs once. The set and order of
 * inputs differ on head-head machines, and afterwards each combo is pushed through a change so its
 * handler applies visibility and help images for the default item. The change handlers feed into
 * one another: edits to the angle, the axis or the direction all run XRot_InputTextChangedValue,
 * which refreshes the G68.3 images, picks a help picture and, for a valid angle, asks
 * RotaryAngleCalc for rotary axis positions shown in read-only fields. At NC generation GetNCLine
 * only refills Trans5AxList and returns an empty string, and GetTrans5AxList then adds side,
 * retract and G53 values before handing out that same list. Inputs are looked up in WindowInput by
 * string ids taken from enum names and literals, so those ids, the helper keys and the enum
 * members must stay in step.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using AlnoTo;
using AlnoTo.Direct;
using AlnoTo.Parameters;
using SELRADOR.InputData;
using SELRADOR.MainCtrls;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData.StartPanelInputListItem;
using System.Data.SqlTypes;

namespace SELRADOR.SubOpData.FiveDPanelInputListItem
{
    public class PlaneDefining : SubOpDataBase
    {
        /// <summary>
        /// One list instance is reused for every generation: Update5AxList resets and refills it,
        /// GetTrans5AxList adds three more values and returns this same object, so a caller holding
        /// it sees later refills.
        /// </summary>
        FiveDDataList Trans5AxList = new FiveDDataList();
        /// <summary>
        /// Evaluated once when the object is built, using the channel index current at that moment;
        /// AddControls, GetRotationAxisComboData and UpdateJalralixVals branch on this snapshot,
        /// while XRot_InputTextChangedValue asks IsHeadHedMachine and IsTableTableMachine instead.
        /// </summary>
        private bool headheadmach = Params.Channel[OperationListData.myChannelIndex].MechanicalType == Params.Mach5DType.HeadHead;

        /// <summary>
        /// This sub-operation reports the Always technology type, whatever else is selected.
        /// </summary>
        public override MainCtrls.SubPanelNCCode.TechnologyType TechNologyType
        {
            get { return SubPanelNCCode.TechnologyType.Always; }
        }
        public override string SubOperationId { get; set; }= "PlaneDefining";

        public PlaneDefining(SubPanelCtor iSpCtor)
            : base(iSpCtor, false)
        {}
        /// <summary>
        /// Creates every input in a fixed order, which is also the order in which they are added to
        /// the panel. It then drives the defaults through the change handlers, and only after that
        /// calls the base implementation.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            // Only machines that are not head-head get the retract choice; GetRefPosDefVal()
            // returns -1 later when this input is absent.
            if (!headheadmach) 
                {
                InputDataComboBox refposNumber = new InputDataComboBox(EWindowInputs.RefPos.ToString(),
                    lorleToLang.Retract,
                    InputDataBase.eLinkType.NCDirectAddress,
                    InputDataBase.eTagType.Operation,
                    new ComboListItemBase[]
                        {
                        new ComboListItemBase(lorleToLang.No,"OFF",true,"G30_no_moving" ,lorleToLang.Off),
                        new ComboListItemBase("G30 ZI0 P1","G30 ZI0 P1",true,"G30P1",lorleToLang.RefPosHelpText),
                        new ComboListItemBase("G30 ZI0 P2","G30 ZI0 P2",true,"G30P2",lorleToLang.RefPosHelpText),
                        new ComboListItemBase("G30 ZI0 P3","G30 ZI0 P3",true,"G30P3",lorleToLang.RefPosHelpText),
                        new ComboListItemBase("G30 ZI0 P4","G30 ZI0 P4",true,"G30P4",lorleToLang.RefPosHelpText),
                        }
                    );
                AddInputControl(refposNumber);

                // With the five items here, the default is index 2, the "G30 ZI0 P2" entry, unless
                // the DefaultRefPos parameter names a valid index from 0 to 4.
                int defaultIndex = GetRefPosDefVal(refposNumber);

                refposNumber.SelectedIndex = defaultIndex;
            }

            InputDataComboBox xyAxDirOrigin = null;

            // The NC word of the chosen item, "G69.1" or "OneAx", is what
            // planeCombo_InputChangeValue, Update5AxList and GetSideId compare against; the OneAx
            // word comes from nameof, so it always equals the Eside member name.
            InputDataComboBox planeCombo = new InputDataComboBox (
                EWindowInputs.PlaneDef.ToString(),
                lorleToLang.PlaneDef,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Geometry,
                new ComboListItemBase[]
                    {
                        new ComboListItemBase(lorleToLang.Off,"G69.1",true,"lorleTo_LOGO",""),
                        new ComboListItemBase(lorleToLang.OneAxRot,nameof(Eside.OneAx),true,"_5D_Rotary_Y" ,lorleToLang.OneAxRotHelpText),
                    }
                );
            planeCombo.InputChangeValue += new InputDataComboBox.InputChangeEvent(planeCombo_InputChangeValue);
            AddInputControl(planeCombo);

            // The ids "X", "Y" and "Z" are the keys that SetPlaneXYZInputsVisible, GenerateXYZCode
            // and Update5AxList look up, so renaming them here breaks those lookups; the labels
            // follow the machine's axis names.
            AddInputControl(new InputDataTextBox(  "X", FirstAxis + " " + lorleToLang.Offset,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation
                ,false,false,true,false,false,"G2902_I",lorleToLang.NewWZeroPointHelpText
                ,InputDataTextBox.eValueType.DoubleAny
                                                  ));

            AddInputControl(new InputDataTextBox("Y", SecondAxis + " "+ lorleToLang.Offset,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false,false,true,false,false,"G2902_J",lorleToLang.NewWZeroPointHelpText,
                InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox("Z", WorkingAxis + " " +lorleToLang.Offset
                , InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,false,true,false,false,"G2902_K",lorleToLang.NewWZeroPointHelpText
                ,InputDataTextBox.eValueType.DoubleAny
                ));
            
                // I, J and K hold the Euler values and are shown only for the plane words handled
                // by the Euler and G68.2 branch of planeCombo_InputChangeValue; GenerateEulerCode
                // writes them.
                AddInputControl(new InputDataTextBox("I", "I",
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false,false,true,false,false,"lorleTo_LOGO",lorleToLang.EulerI,
                InputDataTextBox.eValueType.DoubleAny));

            AddInputControl(new InputDataTextBox( "J", "J",
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false,false,true,false,false,"lorleTo_LOGO",lorleToLang.EulerJ,
                InputDataTextBox.eValueType.DoubleAny));

            AddInputControl(new InputDataTextBox("K", "K",
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false,false,true,false,false,"lorleTo_LOGO",lorleToLang.EulerK,
                InputDataTextBox.eValueType.DoubleAny));

            // The Q2 triple starts labelled as I, J and K; SetQ2LabelVisible relabels it to X, Y
            // and Z for G68.2 P2 and back again for P3, matching the letters that the second-line
            // generators write.
            AddInputControl(new InputDataTextBox("IQ2", "Q2 I",
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false,false,true,false,false,"lorleTo_LOGO"
                ,""
                ,
                InputDataTextBox.eValueType.DoubleAny));
            
                AddInputControl(new InputDataTextBox(
                "JQ2", "Q2 J", InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,false,true,false,false,"lorleTo_LOGO"
                ,""
                ,
                InputDataTextBox.eValueType.DoubleAny));
            
                AddInputControl(new InputDataTextBox(
                "KQ2",  "Q2 K", InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,false,true,false,false,"lorleTo_LOGO"
                ,""
                ,
                InputDataTextBox.eValueType.DoubleAny));

            AddInputControl(new InputDataTextBox(
                "IQ3", "Q3 X", InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,false,true,false,false,"lorleTo_LOGO"
                ,""
                ,
                InputDataTextBox.eValueType.DoubleAny));
            
                AddInputControl(new InputDataTextBox(
                "JQ3", "Q3 Y", InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,false,true,false,false,"lorleTo_LOGO"
                ,""
                    ,InputDataTextBox.eValueType.DoubleAny));

            
                AddInputControl(new InputDataTextBox(
                "KQ3", "Q3 Z", InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,false,true,false,false,"lorleTo_LOGO","",
                InputDataTextBox.eValueType.DoubleAny));

            InputDataComboBox qValueCombo = null;
            // Each item's NC word is the Q code placed after "P1" in a G68.2 P1 line, and its
            // label gives the order of the rotations; the combo is shown only for that plane word.
            qValueCombo = new InputDataComboBox(
                EWindowInputs.QValue.ToString(),
                "Sequence of rotation",
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Geometry,
                new ComboListItemBase[]
                    {
                        new ComboListItemBase("XYZ","Q123",true,"lorleTo_LOGO","Q123"),
                        new ComboListItemBase("XZY","Q132",true,"lorleTo_LOGO","Q132"),
                        new ComboListItemBase("YXZ","Q213",true,"lorleTo_LOGO","Q213"),
                        new ComboListItemBase("YZX","Q231",true,"lorleTo_LOGO","Q231"),
                        new ComboListItemBase("ZXY","Q312",true,"lorleTo_LOGO","Q312"),
                        new ComboListItemBase("ZYX","Q321",true,"lorleTo_LOGO","Q321"),
                    } 
                );
            AddInputControl(qValueCombo);

            // The item list depends on the machine type: head-head machines offer three rotation
            // axes and all others two, and the item values First, Second and Third are the strings
            // that the image and angle logic compare.
            InputDataComboBox axOfRotItemList = new InputDataComboBox
                (
                EWindowInputs.AxOfRot.ToString(),
                lorleToLang.AxOfRot,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Geometry,
                GetRotationAxisComboData()
                );
            // A change of axis reruns the whole help-image and angle update through
            // XRot_InputTextChangedValue, with this combo as sender, so the new picture is placed
            // on this combo.
            axOfRotItemList.InputChangeValue += CalculatedPosData_InputChangeCommittedValue;
            AddInputControl(axOfRotItemList);

            // Uses the NCNOTDirectAddress link, unlike the offset fields; its text is read as a
            // signed angle by GetRotLTZERO and ConvertACValsFromAngle and is passed raw to
            // RotaryAngleCalc.
            InputDataTextBox xRot = new InputDataTextBox(
                EWindowInputs.XRot.ToString(),
                lorleToLang.AngleOfRotHelpText,
                InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                false, false, true, false, false, "Jalralix_X_90", lorleToLang.AngleOfRotHelpText,
                InputDataTextBox.eValueType.DoubleAny
                );
            xRot.InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(XRot_InputTextChangedValue);
            AddInputControl(xRot);

            // On machines that are not head-head, the calculated-position fields are added here,
            // before the direction combo; on head-head machines they come after the G68.3 combo,
            // so the panel order differs between the two.
            if (!headheadmach)
                AddRotaryAxPos();
            else
            {
                // Head-head machines get a two-way switch; when its value is "1", both
                // G683_g682Switch_InputDataSwitchValues and Se45HeadTypeInputsVisible hide the XY
                // rotation input below.
                InputDataSwitch nominalEdDirection = new InputDataSwitch(EHeadWinInputs.NominalDirection.ToString()
                    , lorleToLang.NominalPlane,
                    InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Geometry,
                    "Jalralix_Tool_dir", "Jalralix_Nominal", lorleToLang.Plane_ToolDirHelpText, lorleToLang.Plane_NominalPlaneHelpText, false
                );
                nominalEdDirection.InputDataSwitchValues += G683_g682Switch_InputDataSwitchValues;
                AddInputControl(nominalEdDirection);

                // The XY rotation is capped by DoubleLE360 and is copied into G683_R by
                // Update5AxList whenever the input exists.
                AddInputControl(new InputDataTextBox(EHeadWinInputs.Rotation.ToString()
                    , "XY " + lorleToLang.Rotation,
                    InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation
   , false, false, true, false, false, "Rotation", lorleToLang.PLane_G683HelpText, InputDataTextBox.eValueType.DoubleAny,
                     InputDataTextBox.eMaxValueType.DoubleLE360
                    ));
            }

            // Pos1 and Pos2 choose between the P1 and P2 help pictures and are passed to
            // RotaryAngleCalc as calcedPos; as with the axis combo, a change here runs
            // XRot_InputTextChangedValue.
            InputDataComboBox CalculatedPosData = new InputDataComboBox(
                EHeadWinInputs.CalculatedPos.ToString(), FirstRotaryAxis + " " + lorleToLang.Axis + " " + lorleToLang.Tool_SpindleDirection,
                InputDataBase.eLinkType.NCDirectAddress,
   InputDataBase.eTagType.Geometry,
                new ComboListItemBase[]
                    {
                        new ComboListItemBase(lorleToLang.Positive, EHeadWinInputs.Pos1.ToString(), true,"lorleTo_LOGO"
                        ,""
                        ),
                        new ComboListItemBase(lorleToLang.Negative , EHeadWinInputs.Pos2.ToString(), true, "lorleTo_LOGO",""),
                    }
                );
            CalculatedPosData.InputChangeValue += CalculatedPosData_InputChangeCommittedValue;
            AddInputControl(CalculatedPosData);

            // The item words P2 and P0 end up in G683_P; the change handler swaps only the help
            // pictures, according to the axis and the sign of the angle.
            InputDataComboBox g683pVal = new InputDataComboBox(EHeadWinInputs.RotationPVal.ToString(), lorleToLang.G68_3_LabelText,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Geometry,
                new ComboListItemBase[]
                    {
                        new ComboListItemBase("2" ,EHeadWinInputs.P2.ToString(), true, "lorleTo_LOGO", lorleToLang.G68_3_HelpText),
                        new ComboListItemBase("0" ,EHeadWinInputs.P0.ToString(), true, "lorleTo_LOGO",lorleToLang.G68_3_HelpText),
                    }
                );
            g683pVal.InputChangeValue += new InputDataComboBox.InputChangeEvent(G683pVal_InputChangeValue);
            AddInputControl(g683pVal);

            // The error fields exist only on head-head machines, which is why UpdateAxAndErrorVals
            // checks each key before writing to it.
            if (headheadmach)
            {
                AddRotaryAxPos();

                InputDataTextBox rotAx1Err = new InputDataTextBox(EHeadWinInputs.FirstRotaryAxisErr.ToString(),
                    FirstAxis + " " + lorleToLang.Angle_Error,
                    InputDataBase.eLinkType.NCNOTDirectAddress,
                    InputDataBase.eTagType.Operation,
                    false,false,true,false,false,"lorleTo_LOGO","",
                    InputDataTextBox.eValueType.DoubleAny,InputDataTextBox.eMaxValueType.DoubleLE360);
                // The field is disabled because UpdateAxAndErrorVals fills it from
                // RotaryAngleCalc, not from the user.
                rotAx1Err.Enabled = false;
                AddInputControl(rotAx1Err);

                InputDataTextBox rotAx2Err = new InputDataTextBox(EHeadWinInputs.SecondRotaryAxisErr.ToString(),
                    SecondAxis + " " + lorleToLang.Angle_Error,
                    InputDataBase.eLinkType.NCNOTDirectAddress,
                    InputDataBase.eTagType.Operation,
                    false, false, true, false, false, "lorleTo_LOGO", "",
                    InputDataTextBox.eValueType.DoubleAny,
                    InputDataTextBox.eMaxValueType.DoubleLE360);
                rotAx2Err.Enabled = false;
                AddInputControl(rotAx2Err);
            }

            // Setting a non-empty value and then clearing it makes the final assignment a real
            // change, so the angle starts empty and its text-change handling runs once for that
            // state.
            xRot.NCValue = "0";
            xRot.NCValue = "";
            // Each pair first moves away from the target index and then selects it, so the final
            // assignment is a change even if the index was already 0; this lets the change
            // handlers set images and visibility for the default item.
            axOfRotItemList.SelectedIndex = -1;
            axOfRotItemList.SelectedIndex = 0;
            g683pVal.SelectedIndex = -1;
            g683pVal.SelectedIndex = 0;
            CalculatedPosData.SelectedIndex = -1;
            CalculatedPosData.SelectedIndex = 0;
            // Passing through index 1 and back to 0 ends on "G69.1", whose branch in
            // planeCombo_InputChangeValue hides the offset, Euler, Q and one-axis inputs.
            planeCombo.SelectedIndex = 1;
            planeCombo.SelectedIndex = 0;
            if (xyAxDirOrigin != null)
            {
                xyAxDirOrigin.SelectedIndex = 1;
                xyAxDirOrigin.SelectedIndex = 0;
            }
            // Head-head machines then switch to the one-axis mode, which makes the offset,
            // one-axis and head inputs visible again.
            if (headheadmach)
            {
                planeCombo.SetSelectedItem(nameof(Eside.OneAx));
            }
            base.AddControls(iEnabled);//It is important to call after add controls and not before
        }

        /// <summary>
        /// Recomputes the help images of the G68.3 P combo from the current rotation axis and the
        /// sign of the angle. It runs on its own combo's change and also at the start of every
        /// XRot_InputTextChangedValue call.
        /// </summary>
        private void G683pVal_InputChangeValue(object sender, EventArgs e)
        {
            GetNCWord(EHeadWinInputs.RotationPVal.ToString());
            string g682P = GetNCWord(EWindowInputs.AxOfRot.ToString());
            InputDataBase xrot = WindowInput[EWindowInputs.XRot.ToString()];
            // Only a valid, parsable angle below zero counts as negative; an empty angle or 0
            // gives false.
            bool rotValLEZero = GetRotLTZERO(xrot);
            if (WindowInput[EHeadWinInputs.RotationPVal.ToString()] is InputDataComboBox)
                (WindowInput[EHeadWinInputs.RotationPVal.ToString()] as InputDataComboBox).SetHelpImage(
                    GetG683PValComboList(g682P == EWindowInputs.First.ToString(), rotValLEZero));
        }

        /// <summary>
        /// Chooses one of four image sets. Axis First uses Rear pictures for a negative angle and
        /// Front otherwise, and any other axis uses Left or Right. Example: axis Second with angle
        /// -30 gives G68_3_P2_Left and G68_3_Left. Every set keeps the same labels and words, P2
        /// then P0, so only the pictures change.
        /// </summary>
        private ComboListItemBase[] GetG683PValComboList(bool isFirstAxSelected, bool rotValLEZero)
        {
            ComboListItemBase[] G673PValComboList = null;
            if (isFirstAxSelected)
            {
                if (rotValLEZero)
                    G673PValComboList = new ComboListItemBase[]
                    {
                        new ComboListItemBase("2" ,
                            EHeadWinInputs.P2.ToString(), true,"G68_3_P2_Rear", lorleToLang.G68_3_HelpText),
                        new ComboListItemBase("0" ,
                            EHeadWinInputs.P0.ToString(), true,"G68_3_Rear", lorleToLang.G68_3_HelpText),
                    };
                else
                    G673PValComboList = new ComboListItemBase[]
                    {
                        new ComboListItemBase("2" ,
                            EHeadWinInputs.P2.ToString(), true,"G68_3_P2_Front", lorleToLang.G68_3_HelpText),
                        new ComboListItemBase("0" ,
                            EHeadWinInputs.P0.ToString(), true,"G68_3_Front", lorleToLang.G68_3_HelpText),
                    };
            }
            else
            {
                if (rotValLEZero)
                    G673PValComboList = new ComboListItemBase[]
                    {
                        new ComboListItemBase("2" ,
                            EHeadWinInputs.P2.ToString(), true,"G68_3_P2_Left", lorleToLang.G68_3_HelpText),
                        new ComboListItemBase("0" ,
                            EHeadWinInputs.P0.ToString(), true, "G68_3_Left", lorleToLang.G68_3_HelpText),
                    };
                else
                    G673PValComboList = new ComboListItemBase[]
                    {
                        new ComboListItemBase("2" ,
                            EHeadWinInputs.P2.ToString(), true, "G68_3_P2_Right", lorleToLang.G68_3_HelpText),
                        new ComboListItemBase("0" ,
                            EHeadWinInputs.P0.ToString(), true, "G68_3_Right", lorleToLang.G68_3_HelpText),
                    };
            }

            return G673PValComboList;
        }

        /// <summary>
        /// Returns the array typed as object, which is how the combo constructor receives it: three
        /// entries on head-head machines and two otherwise, with the first two identical in both
        /// lists.
        /// </summary>
        object GetRotationAxisComboData()
        {
            ComboListItemBase[] headRotaxisItemList = new ComboListItemBase[]
            {
                new ComboListItemBase(FirstAxis ,
                    EWindowInputs.First.ToString(), true, "Jalralix_X_90",
                    lorleToLang.AxOfRotHelpText),
                new ComboListItemBase(SecondAxis ,
                    EWindowInputs.Second.ToString(),true, "Jalralix_Y90",
                    lorleToLang.AxOfRotHelpText),
                new ComboListItemBase(WorkingAxis ,
                    EWindowInputs.Third.ToString(),true, "Jalralix_Z90",
                    lorleToLang.AxOfRotHelpText)
            };

            ComboListItemBase[] tableRotaxisItemList = new ComboListItemBase[]
            {
                new ComboListItemBase(FirstAxis ,
                    EWindowInputs.First.ToString(), true,"Jalralix_X_90",
                    lorleToLang.AxOfRotHelpText),
                new ComboListItemBase(SecondAxis ,
                    EWindowInputs.Second.ToString(), true,"Jalralix_Y90",
                    lorleToLang.AxOfRotHelpText)
            };
            if (headheadmach)
                return headRotaxisItemList;

            return tableRotaxisItemList;
        }

        /// <summary>
        /// Adds two disabled fields that UpdateAxAndErrorVals fills after each valid angle change;
        /// their ids are also read back by Update5AxList into FirstRotaryAxisPos and
        /// SecondRotaryAxisPos.
        /// </summary>
        private void AddRotaryAxPos()
        {
            InputDataTextBox rotAx1Pos = new InputDataTextBox(EHeadWinInputs.FirstRotaryAxisPos.ToString(),
                FirstRotaryAxis + " " + lorleToLang.CalcedAxisPosition,
                InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Operation,
                false,false,true,false,false,"lorleTo_LOGO","",
                InputDataTextBox.eValueType.DoubleAny,InputDataTextBox.eMaxValueType.DoubleLE360);
            rotAx1Pos.Enabled = false;
            AddInputControl(rotAx1Pos);

            InputDataTextBox rotAx2Pos = new InputDataTextBox(EHeadWinInputs.SecondRotaryAxisPos.ToString(),
                SecondRotaryAxis + " " + lorleToLang.CalcedAxisPosition,
                InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Operation,
                false, false, true, false, false, "lorleTo_LOGO", "",
                InputDataTextBox.eValueType.DoubleAny,
                InputDataTextBox.eMaxValueType.DoubleLE360);
            rotAx2Pos.Enabled = false;
            AddInputControl(rotAx2Pos);
        }

        /// <summary>
        /// Runs when the two-way switch changes: a value of "1" hides the XY rotation input, any
        /// other value shows it, and the drawing is then refreshed; nothing happens when either
        /// input is absent.
        /// </summary>
        private void G683_g682Switch_InputDataSwitchValues(object sender, EventArgs e)
        {
            bool nominalEdDirectionBool = false;
            if (WindowInput.ContainsKey(EHeadWinInputs.NominalDirection.ToString()))
            {
                nominalEdDirectionBool = (GetNCValue(EHeadWinInputs.NominalDirection.ToString()) == "1");
                if (WindowInput.ContainsKey(EHeadWinInputs.Rotation.ToString()))
                {
                    bool nominalEdDirectionBoolInv = !nominalEdDirectionBool;
                    WindowInput[EHeadWinInputs.Rotation.ToString()].Visible = nominalEdDirectionBoolInv;
                    RefreshDrawingInput(WindowInput);
                }
            }
        }

        /// <summary>
        /// Lets the axis and direction combos share the angle handler, passing themselves as sender
        /// so the chosen picture lands on them.
        /// </summary>
        private void CalculatedPosData_InputChangeCommittedValue(object sender, EventArgs e)
        {
            XRot_InputTextChangedValue(sender,e);
        }

        /// <summary>
        /// Central update after any change to the angle, axis or direction. It first refreshes the
        /// G68.3 images, then picks a help picture from the machine type, axis, angle sign and
        /// direction, and finally recalculates the rotary positions when the angle is valid.
        /// </summary>
        private void XRot_InputTextChangedValue(object sender, EventArgs e)
        {
            G683pVal_InputChangeValue(sender, e);
            string g682P = GetNCWord(EWindowInputs.AxOfRot.ToString());
            InputDataBase xrot = WindowInput[EWindowInputs.XRot.ToString()];
            bool rotValLEZero = GetRotLTZERO(xrot);
            string jalralixImageName = "Jalralix_X_90";
            string calcedPos = GetNCWord(EHeadWinInputs.CalculatedPos.ToString());
            // On head-head machines, axis Third uses a Z picture that ignores the direction
            // choice; Second and any other value use Y or X pictures with a _P2 suffix when the
            // direction is not Pos1, and the _90 form marks a negative angle.
            if (IsHeadHedMachine())
            {
                if (g682P == EWindowInputs.Third.ToString())
                {
                    if (!rotValLEZero)
                        jalralixImageName = "Jalralix_Z90";
                    else
                        jalralixImageName = "Jalralix_Z_90";
                }
                else if (g682P == EWindowInputs.Second.ToString())
                {
                    if (!rotValLEZero)
                        if (calcedPos == nameof(EHeadWinInputs.Pos1))
                            jalralixImageName = "Jalralix_Y90";
                        else
                            jalralixImageName = "Jalralix_Y90_P2";
                    else
                        if (calcedPos == nameof(EHeadWinInputs.Pos1))
                        jalralixImageName = "Jalralix_Y_90";
                    else
                        jalralixImageName = "Jalralix_Y_90_P2";
                }
                else
                {
                    if (!rotValLEZero)
                        if (calcedPos == nameof(EHeadWinInputs.Pos1))
                            jalralixImageName = "Jalralix_X90";
                        else
                            jalralixImageName = "Jalralix_X90_P2";
                    else
                        if (calcedPos == nameof(EHeadWinInputs.Pos1))
                            jalralixImageName = "Jalralix_X_90";
                        else
                            jalralixImageName = "Jalralix_X_90_P2";
                }
            }
            else if (IsTableTableMachine())
            {
                // On table-table machines, only the A/C or B/C axis pairs combined with axis First
                // or Second change the name, and any other combination keeps the initial
                // Jalralix_X_90. Example: A/C, axis Second, angle -45 and direction Pos2 give
                // _5D_TTACY_90_P2.
                if (FirstRotaryAxis == "A" && SecondRotaryAxis == "C")
                {
                    if (g682P == EWindowInputs.First.ToString())
                    {
                        if (!rotValLEZero)
                        {
                            if (calcedPos == nameof(EHeadWinInputs.Pos1))
                                jalralixImageName = "_5D_TTACX90_P1";
                            else
                                jalralixImageName = "_5D_TTACX90_P2";
                        }
                        else
                        {
                            if (calcedPos == nameof(EHeadWinInputs.Pos1))
                                jalralixImageName = "_5D_TTACX_90_P1";
                            else
                                jalralixImageName = "_5D_TTACX_90_P2";
                        }
                    }
                    else if (g682P == EWindowInputs.Second.ToString())
                    {
                        if (!rotValLEZero)
                        {
                            if (calcedPos ==
                                nameof(EHeadWinInputs.Pos1))
                                jalralixImageName = "_5D_TTACY90_P1";
                            else
                                jalralixImageName = "_5D_TTACY90_P2";
                        }
                        else
                        {
                            if (calcedPos == nameof(EHeadWinInputs.Pos1))
                                jalralixImageName = "_5D_TTACY_90_P1";
                            else
                                jalralixImageName = "_5D_TTACY_90_P2";
                        }
                    }
                }
                else if (FirstRotaryAxis == "B" && SecondRotaryAxis == "C")
                {
                    if (g682P == EWindowInputs.First.ToString())
                    {
                        if (!rotValLEZero)
                        {
                            if (calcedPos == nameof(EHeadWinInputs.Pos1))
                                jalralixImageName = "_5D_TTBCX90_P1";
                            else
                                jalralixImageName = "_5D_TTBCX90_P2";
                        }
                        else
                        {
                            if (calcedPos == nameof(EHeadWinInputs.Pos1))
                                jalralixImageName = "_5D_TTBCX_90_P1";
                            else
                                jalralixImageName = "_5D_TTBCX_90_P2";
                        }
                    }
                    else if (g682P == EWindowInputs.Second.ToString())
                    {
                        if (!rotValLEZero)
                        {
                            if (calcedPos == nameof(EHeadWinInputs.Pos1))
                                jalralixImageName = "_5D_TTBCY90_P1";
                            else
                                jalralixImageName = "_5D_TTBCY90_P2";
                        }
                        else
                        {
                            if (calcedPos == nameof(EHeadWinInputs.Pos1))
                                jalralixImageName = "_5D_TTBCY_90_P1";
                            else
                                jalralixImageName = "_5D_TTBCY_90_P2";
                        }
                    }
                }
            }
            // The picture goes on whichever control raised the change: a combo gets it through
            // SetHelpImage, and a text box gets it as HelpImage followed by a focus event.
            if (sender is InputDataComboBox)
                (sender as InputDataComboBox).SetHelpImage(jalralixImageName);
            else if (sender is InputDataTextBox)
            {
                (sender as InputDataTextBox).HelpImage = jalralixImageName;
                (sender as InputDataTextBox).InputFocusEventFire();
            }
            // The calculated position and error fields are recomputed only for a valid angle;
            // otherwise they keep their previous values.
            if(xrot.Validation)
                UpdateJalralixVals();
        }

        /// <summary>
        /// Returns true only when the value is non-empty, the input reports Validation, the text
        /// parses and the number is strictly negative. For example, "-0.5" gives true, while "0" or
        /// an unparsable text gives false.
        /// </summary>
        private bool GetRotLTZERO(InputDataBase xRotInput)
        {
            string xRotAngleVal = GetNCValue(xRotInput.Address);
            bool valLTZero = false;
            if (xRotAngleVal != "" && xRotInput.Validation)
            {
                double xRotAngleDoubleVal = 0;
                if (Reader.ToDoubleFromString(xRotAngleVal,
                    ref xRotAngleDoubleVal) && xRotAngleDoubleVal < 0)
                {
                    valLTZero = true;
                }
            }
            return valLTZero;
        }

        /// <summary>
        /// Builds the nominal angle input, with Fi1 0 and Fi2 the XRot angle, picks the rotation
        /// command from the axis and lets RotaryAngleCalc fill both positions and errors through
        /// ref. An error text is shown in a message box, but the returned values are still written
        /// to the fields.
        /// </summary>
        void UpdateJalralixVals()
        {
            double firstAxVal = 0, secondAxVal = 0, firstAxisErr = 0, secondAxisErr = 0;
            AlnoTo.Direct.Channel.Positions.sAngleCalcInp acNominalPos = new AlnoTo.Direct.Channel.Positions.sAngleCalcInp();
            AlnoTo.Direct.Channel.Positions.sAngleCalcOut[] acRotPosInp = new AlnoTo.Direct.Channel.Positions.sAngleCalcOut[2];

            string g682P = GetNCWord(EWindowInputs.AxOfRot.ToString());

            // Axis Second maps to cmd_RotCB_Angle and every other choice to cmd_RotCA_Angle.
            AlnoTo.Direct.Channel.Positions.e5DCmd rotDir = GetRotDir();
            ConvertACValsFromAngle(ref acNominalPos,ref rotDir);
            RotaryAngleCalc rotCalc = new RotaryAngleCalc();
            string Errtxt = "";
            string xRotAngleChainText = GetNCValue(EWindowInputs.XRot.ToString());
            string calcedPos = GetNCWord(EHeadWinInputs.CalculatedPos.ToString());
            // Besides the nominal angles, the call receives the axis word, the command, the
            // head-head flag, the raw angle text and the direction word; the results come back
            // only through the ref arguments.
            rotCalc.GetRotaryVals(ref firstAxVal,
                ref secondAxVal, ref firstAxisErr, ref secondAxisErr,
                ref acRotPosInp, acNominalPos, ref Errtxt, g682P, rotDir, headheadmach, xRotAngleChainText, calcedPos);
            if (Errtxt != "")
            {
                ShowMessageBoxEventFire(this, new EventArgs(), this.PanelName, Errtxt);
            }
            UpdateAxAndErrorVals(firstAxVal, secondAxVal, firstAxisErr, secondAxisErr);
        }

        /// <summary>
        /// Each value is written only if its field exists. The position fields are present on both
        /// machine types, because AddRotaryAxPos runs in either branch of AddControls, but the
        /// error fields exist only on head-head machines.
        /// </summary>
        private void UpdateAxAndErrorVals(double firstAxVal,
            double secondAxVal, double firstAxisErr, double secondAxisErr)
        {
            if (WindowInput.ContainsKey(EHeadWinInputs.FirstRotaryAxisPos.ToString()))
            {
                WindowInput[EHeadWinInputs.FirstRotaryAxisPos.ToString()].NCValue = Reader.CommaToDot(firstAxVal);
            }
            if (WindowInput.ContainsKey(EHeadWinInputs.SecondRotaryAxisPos.ToString()))
            {
                WindowInput[EHeadWinInputs.SecondRotaryAxisPos.ToString()].NCValue = Reader.CommaToDot(secondAxVal);
            }
            if (WindowInput.ContainsKey(EHeadWinInputs.FirstRotaryAxisErr.ToString()))
            {
                WindowInput[EHeadWinInputs.FirstRotaryAxisErr.ToString()].NCValue = Reader.CommaToDot(firstAxisErr);
            }
            if (WindowInput.ContainsKey(EHeadWinInputs.SecondRotaryAxisErr.ToString()))
            {
                WindowInput[EHeadWinInputs.SecondRotaryAxisErr.ToString()].NCValue = Reader.CommaToDot(secondAxisErr);
            }
        }

        /// <summary>
        /// Only the word Second switches to cmd_RotCB_Angle; First, Third and anything else keep
        /// cmd_RotCA_Angle.
        /// </summary>
        private AlnoTo.Direct.Channel.Positions.e5DCmd GetRotDir()
        {
            AlnoTo.Direct.Channel.Positions.e5DCmd rotDir = AlnoTo.Direct.Channel.Positions.e5DCmd.cmd_RotCA_Angle;
            string axOfRot = GetNCWord(EWindowInputs.AxOfRot.ToString());
            if (axOfRot == EWindowInputs.Second.ToString())
                rotDir = AlnoTo.Direct.Channel.Positions.e5DCmd.cmd_RotCB_Angle;
            return rotDir;
        }

        /// <summary>
        /// Fi1 is always 0 and Fi2 is the XRot angle, or 0 when its text does not parse; for
        /// example, "30" gives Fi1 0 and Fi2 30.
        /// </summary>
        private void ConvertACValsFromAngle(ref AlnoTo.Direct.Channel.Positions.sAngleCalcInp acNominalPos, ref AlnoTo.Direct.Channel.Positions.e5DCmd rotDir)
        {

            double acCalcFi1 = 0, acCalcFi2 = 0;
            string xRotAngleChainText = GetNCValue(EWindowInputs.XRot.ToString());
            double xRotAngleDoubleVal = 0;
            if (Reader.ToDoubleFromString(xRotAngleChainText,
                ref xRotAngleDoubleVal))
            {
                acCalcFi2 = xRotAngleDoubleVal;
            }
            acNominalPos.Fi1 = acCalcFi1;
            acNominalPos.Fi2 = acCalcFi2;   
        }

        /// <summary>
        /// Points typeInput at the DynamicPos input and registers the five G54 ids under its
        /// "Custom" choice; any error text returned is passed on to SendErrMsg.
        /// </summary>
        protected override void AddValidationInputs()
        {
            typeInput.Address = EWindowInputs.DynamicPos.ToString();
            string error = "";
            List<string> CustomInputIds = new List<string> { EWindowInputs.XG54.ToString(), EWindowInputs.YG54.ToString(), EWindowInputs.ZG54.ToString(), EWindowInputs.BG54.ToString(), EWindowInputs.CG54.ToString() };
            error += typeInput.AddInputStruct("Custom", CustomInputIds);
            SendErrMsg(error);
        }

        /// <summary>
        /// True only when DynamicW is a combo whose selected item value is exactly "G54.2 P0";
        /// GenerateG542Code then starts its line with that word instead of G0.
        /// </summary>
        bool G542Selected()
        {
            if (WindowInput[EWindowInputs.DynamicW.ToString()] is InputDataComboBox)
                return (WindowInput[EWindowInputs.DynamicW.ToString()] as InputDataComboBox).SelectedItem.Val.ToString() == "G54.2 P0";
            return false;
        }

        /// <summary>
        /// Sets the visibility of the input groups from the chosen plane word, then refreshes the
        /// drawing once the controls have been added.
        /// </summary>
        private void planeCombo_InputChangeValue(object sender, EventArgs e)
        {
            object selectedObject = ((InputDataComboBox)sender).SelectedItem;      
            if (selectedObject != null && selectedObject is ComboListItemBase)
            {
                ComboListItemBase selectedItem = selectedObject as ComboListItemBase;
                string selectedValue = selectedItem.Val.ToString();
                if (selectedValue == "G69.1")
                {
                    SetPlaneXYZInputsVisible(false);
                    SetEulerPlaneInputsVisible(false);
                    SetQValueVisible(false);
                    SetPlaneOneAxInputsVisible(false);
                    SetQ2ValueVisible(false);
                    Se45HeadTypeInputsVisible(false);
                }
                else if (selectedValue == "Euler"
                    || selectedValue == "G68.2 P4" || selectedValue == "G68.2 P1"
                    || selectedValue == "G68.2 P3" || selectedValue == "G68.2 P2")
                {
                    // For Euler and G68.2 words, the offsets are always shown; I, J and K are
                    // shown for all but P2, the Q sequence only for P1, the Q2 triple for P3 and
                    // P2 with matching labels, and the Q3 triple only for P2.
                    Se45HeadTypeInputsVisible(false);
                    SetPlaneXYZInputsVisible(true);
                    if (selectedValue != "G68.2 P2")
                        SetEulerPlaneInputsVisible(true);
                    else
                        SetEulerPlaneInputsVisible(false);
                    SetPlaneOneAxInputsVisible(false);
                    if (selectedValue == "G68.2 P1")
                        SetQValueVisible(true);
                    else
                        SetQValueVisible(false);
                    if (selectedValue == "G68.2 P3" || selectedValue == "G68.2 P2")
                    {
                        SetQ2ValueVisible(true);
                        SetQ2LabelVisible(selectedValue);
                    }
                    else
                        SetQ2ValueVisible(false);
                    if (selectedValue == "G68.2 P2")
                        SetQ3ValueVisible(true);
                    else
                        SetQ3ValueVisible(false);
                }
                else
                {
                    // Trace for "OneAx": it is an Eside name, so GetSideIsSelected returns true
                    // and the negation gives false, after which the OneAx check forces true; a
                    // side word such as "Left" stays false and hides the offset, one-axis and head
                    // inputs.
                    SetQValueVisible(false);
                    SetQ2ValueVisible(false);
                    SetQ3ValueVisible(false);
                    SetEulerPlaneInputsVisible(false);

                    bool sideSelected = !GetSideIsSelected(selectedValue);
                    if (sideSelected && selectedValue == "G69.1")
                        sideSelected = false;
                    if (selectedValue == nameof(Eside.OneAx))
                        sideSelected = true;
                    SetPlaneXYZInputsVisible(sideSelected);
                    SetPlaneOneAxInputsVisible(sideSelected);

                    Se45HeadTypeInputsVisible(sideSelected);
                }

                // The redraw is skipped while ControlsAdded is false.
                if (ControlsAdded)
                    RefreshDrawingInput(WindowInput);
            }
        }

        /// <summary>
        /// The member names double as NC words: GetSideIsSelected, GetSideId and
        /// GenerateG682SideNcCode compare strings against ToString results, and the OneAx item
        /// value comes from nameof, so renaming a member changes what matches.
        /// </summary>
        public enum Eside
        {
            Top,
            Left,
            Right,
            Front,
            Back,
            Bottom,
            OneAx,
            SideId,
            None
        }
        /// <summary>
        /// Linear, case-sensitive comparison against every member name, so it also returns true for
        /// OneAx, SideId and None.
        /// </summary>
        public bool GetSideIsSelected(string selectedItem)
        {
            foreach (Eside eSide in (Eside[])Enum.GetValues(typeof(Eside)))
            {
                if (selectedItem == eSide.ToString())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This helper and the ones below index WindowInput with fixed ids, which must match the
        /// ids given to the inputs in AddControls.
        /// </summary>
        void SetEulerPlaneInputsVisible(bool visible)
        {
            WindowInput["I"].Visible = visible;
            WindowInput["J"].Visible = visible;
            WindowInput["K"].Visible = visible;
        }

        void SetQ2ValueVisible(bool visible)
        {
            WindowInput["IQ2"].Visible = visible;
            WindowInput["JQ2"].Visible = visible;
            WindowInput["KQ2"].Visible = visible;
        }

        /// <summary>
        /// For P2 the Q2 labels become X, Y and Z, matching the letters in
        /// GenerateP2SecondLineCode; any other value gets I, J and K, as GenerateP3SecondLineCode
        /// writes.
        /// </summary>
        void SetQ2LabelVisible(string selectedValue)
        {
            if (selectedValue == "G68.2 P2")
            {
                WindowInput["IQ2"].LabelText = "Q2 X";
                WindowInput["JQ2"].LabelText = "Q2 Y";
                WindowInput["KQ2"].LabelText = "Q2 Z";
            }
            else
            {
                WindowInput["IQ2"].LabelText = "Q2 I";
                WindowInput["JQ2"].LabelText = "Q2 J";
                WindowInput["KQ2"].LabelText = "Q2 K";
            }
        }
        void SetQ3ValueVisible(bool visible)
        {
            WindowInput["IQ3"].Visible = visible;
            WindowInput["JQ3"].Visible = visible;
            WindowInput["KQ3"].Visible = visible;
        }
        void SetQValueVisible(bool visible)
        {
            WindowInput[EWindowInputs.QValue.ToString()].Visible = visible;
        }

        void SetPlaneXYZInputsVisible(bool sideSelected)
        {
            WindowInput["X"].Visible = sideSelected;
            WindowInput["Y"].Visible = sideSelected;
            WindowInput["Z"].Visible = sideSelected;
        }

        void SetPlaneOneAxInputsVisible(bool sideSelected)
        {
            WindowInput["XRot"].Visible = sideSelected;
            WindowInput[EWindowInputs.AxOfRot.ToString()].Visible = sideSelected;
        }

        /// <summary>
        /// The names serve as input ids through ToString, and First, Second and Third also serve as
        /// the axis combo's item values that the handlers compare.
        /// </summary>
        public enum EWindowInputs
        {
            DynamicW,
            DynamicPos,
            G5316,
            PlaneDef,
            FOS,
            XG54,
            YG54,
            ZG54,
            BG54,
            CG54,
            RotDirection,
            RefPos,
            QValue,
            XYAxDirOrigin,
            AxOfRot,
            First,
            Second,
            XRot,
            Third
        }

        /// <summary>
        /// Mixes input ids with item values such as Pos1, Pos2, P2 and P0;
        /// Se45HeadTypeInputsVisible walks every member and relies on ContainsKey to skip the names
        /// that are not inputs.
        /// </summary>
        public enum EHeadWinInputs
        {
            FirstRotaryAxisPos,
            SecondRotaryAxisPos,
            FirstRotaryAxisErr,
            SecondRotaryAxisErr,
            CalculatedPos,
            Pos1,
            Pos2,
            Rotation,
            NominalDirection,
            RotationPVal,
            P2,
            P0
        }
        /// <summary>
        /// Shows or hides every head input that exists; when showing, Rotation is then kept hidden
        /// if NominalDirection is "1", so this helper agrees with the switch handler.
        /// </summary>
        void Se45HeadTypeInputsVisible(bool visible45AngleHeadTypeInputs)
        {
            foreach (EHeadWinInputs eHeadWinIn in
    (EHeadWinInputs[])Enum.GetValues(typeof(EHeadWinInputs)))
            {
                string IdString = eHeadWinIn.ToString();
                if (WindowInput.ContainsKey(IdString))
                    WindowInput[IdString].Visible = visible45AngleHeadTypeInputs;
            }
            if (visible45AngleHeadTypeInputs && WindowInput.ContainsKey(EHeadWinInputs.Rotation.ToString())
                && WindowInput.ContainsKey(EHeadWinInputs.NominalDirection.ToString()))
                WindowInput[EHeadWinInputs.Rotation.ToString()].Visible =
                    GetNCValue(EHeadWinInputs.NominalDirection.ToString()) != "1";
        }

        public enum EG682
        {
            G682X,
            G682Y,
            G682Z,
            G682I,
            G682J,
            G682K,
            G68Type
        }


        private void TypeCombo_InputChangeValue(object sender, EventArgs e)
        {
            object selectedObject = ((InputDataComboBox)sender).SelectedItem;
            if (selectedObject != null && selectedObject is ComboListItemBase)
            {
                if ((selectedObject as ComboListItemBase).Val.ToString() == "G53.1")
                {
                    WindowInput["FOS"].Visible = true;
                }
                else
                {
                    WindowInput["FOS"].Visible = false;
                }
                if (controlsAdded)
                    RefreshDrawingInput(WindowInput);
            }
        }

        /// <summary>
        /// Returns no NC text; its only effect is to refill Trans5AxList, so it must run before
        /// GetTrans5AxList for that list to match the current inputs.
        /// </summary>
        public override string GetNCLine(GenerateNCData genData)
        {
            Update5AxList(genData);
            return "";
        }

        /// <summary>
        /// Adds the side, retract and G53 values on top of what Update5AxList stored, and returns
        /// the shared field itself.
        /// </summary>
        public FiveDDataList GetTrans5AxList()
        {
            Trans5AxList.SideId = GetSideId();
            Trans5AxList.RefPos = GetRefPosDefVal();
            Trans5AxList.G53G56 = GetG5356Value();  
            return Trans5AxList;
        }

        /// <summary>
        /// Takes the last character of the retract value and parses it; for example, "G30 ZI0 P2"
        /// gives "2" and so 2. It returns -1 when the input is absent, and Last() throws on an
        /// empty value.
        /// </summary>
        double GetRefPosDefVal()
        {
            double refPosVal = -1;
            if (WindowInput.ContainsKey(EWindowInputs.RefPos.ToString()))
            {
                string refPosString = GetNCValue(EWindowInputs.RefPos.ToString());
                refPosString = refPosString.Last().ToString();
                Reader.ToDoubleFromString(refPosString, ref refPosVal);
            }
            return refPosVal;
        }

        /// <summary>
        /// Returns -1 unless the G5316 word is "G53.1" or "G53.6", which map to 1 and 6; for
        /// example, "G53.6" loses its prefix, leaving "6", and gives 6.
        /// </summary>
        double GetG5356Value()
        {
            double g5356Val = -1;
            if (WindowInput.ContainsKey(EWindowInputs.G5316.ToString()))
            {
                string g5356VString = GetNCWord(EWindowInputs.G5316.ToString());
                g5356VString = g5356VString.Replace("G53.", "");
                if (g5356VString == "1")
                {
                    g5356Val = 1;
                }
                else if (g5356VString == "6")
                {
                    g5356Val = 6;
                }
            }
            return g5356Val;
        }

        /// <summary>
        /// The first member whose name equals the plane word wins; "G69.1" matches none and gives
        /// None, and "OneAx" gives Eside.OneAx.
        /// </summary>
        private Eside GetSideId()
        {
            Eside sideId = Eside.None;
            string planeDef = GetNCWord(EWindowInputs.PlaneDef.ToString());
            foreach (Eside eSide in (Eside[])Enum.GetValues(typeof(Eside)))
            {
                if (eSide.ToString() == planeDef)
                {
                    sideId = eSide;
                    break;
                }
            }
            return sideId;
        }

        /// <summary>
        /// The default index is 2. DefaultRefPos replaces it only when it is non-empty, parses as
        /// an int and lies between 0 and one less than the item count; with five items, "4" gives
        /// 4, while "5" or "-1" gives 2.
        /// </summary>
        private int GetRefPosDefVal(InputDataComboBox toolOut)
        {
            int defval = 2;
            if (myParams.DefaultRefPos != "")
            {
                int defIndex = -1;
                if (Reader.ToIntFromString(myParams.DefaultRefPos, ref defIndex))
                {
                    if (defIndex > -1 && (toolOut.DataValue as ComboListItemBase[]).Length > defIndex)
                        defval = defIndex;
                }
            }
            return defval;
        }

        /// <summary>
        /// Resets Trans5AxList and refills it from the current inputs; for "G69.1" it stays as
        /// ResetVals left it.
        /// </summary>
        private void Update5AxList(GenerateNCData genData)
        {
            string ncCode = "";
            Trans5AxList.ResetVals();
            var getalue = WindowInput[EWindowInputs.PlaneDef.ToString()].NCWord;
            string planeNCWord = getalue;
            if (planeNCWord != "G69.1")
            {
                // In one-axis mode the offsets, axis word, direction flag, angle, XY rotation,
                // calculated positions and errors, and the G68.3 P word are copied; numeric values
                // go through GetThisG68Val, so blank entries give 0.
                if (planeNCWord == nameof(Eside.OneAx))
                {
                    Trans5AxList.Trans5AxType = nameof(Eside.OneAx);
                    GetThisG68Val("X", ref Trans5AxList.G682X);
                    GetThisG68Val("Y", ref Trans5AxList.G682Y);
                    GetThisG68Val("Z", ref Trans5AxList.G682Z);

                    if (WindowInput.ContainsKey(EWindowInputs.AxOfRot.ToString()))
                        Trans5AxList.AxOfRot = GetNCWord(EWindowInputs.AxOfRot.ToString());
                    if (WindowInput.ContainsKey(EHeadWinInputs.NominalDirection.ToString()))
                        Trans5AxList.NominalDirection = (GetNCValue(EHeadWinInputs.NominalDirection.ToString()) == "1");


                    GetThisG68Val(EWindowInputs.XRot.ToString(), ref Trans5AxList.XRot);

                    if (WindowInput.ContainsKey(EHeadWinInputs.Rotation.ToString()))
                        GetThisG68Val(EHeadWinInputs.Rotation.ToString(), ref Trans5AxList.G683_R);
                    

                    GetThisG68Val(EHeadWinInputs.FirstRotaryAxisPos.ToString(), ref Trans5AxList.FirstRotaryAxisPos);
                    GetThisG68Val(EHeadWinInputs.FirstRotaryAxisErr.ToString(), ref Trans5AxList.FirstRotaryAxisErr);
                    GetThisG68Val(EHeadWinInputs.SecondRotaryAxisPos.ToString(), ref Trans5AxList.SecondRotaryAxisPos);
                    GetThisG68Val(EHeadWinInputs.SecondRotaryAxisErr.ToString(), ref Trans5AxList.SecondRotaryAxisErr);
                    if (WindowInput.ContainsKey(EHeadWinInputs.RotationPVal.ToString()))
                        Trans5AxList.G683_P = GetNCWord(EHeadWinInputs.RotationPVal.ToString());
                }
                else if (planeNCWord == "Euler" || planeNCWord == "G68.2 P4" || planeNCWord == "G68.2 P1"
                    || planeNCWord == "G68.2 P3" || planeNCWord == "G68.2 P2")
                {
                       // Besides building text, GenerateXYZCode and GenerateEulerCode write every
                       // non-empty X, Y, Z and I, J, K value into the G682 fields of Trans5AxList.
                       ncCode += GenerateG542Code(GetNCValue("X"), GetNCValue("Y"));
                    ncCode += "G68.2 ";
                    if (planeNCWord == "G68.2 P4")
                    {
                        ncCode += "P4 " + GenerateEulerCode();
                    }
                    else if (planeNCWord == "G68.2 P1")
                    {
                        ncCode += "P1 " + GetNCWordWithSpace(EWindowInputs.QValue.ToString()) + GenerateEulerCode();
                    }
                    else if (planeNCWord == "G68.2 P3")
                    {
                        ncCode += "P3 Q1 " + GenerateEulerCode();
                        ncCode += "G68.2 P3 Q2 " + GenerateP3SecondLineCode();
                    }
                    else if (planeNCWord == "G68.2 P2")
                    {
                        ncCode += "P2 Q1 " + GenerateXYZCode() + "\r\n";
                        ncCode += "G68.2 P2 Q2 " + GenerateP2SecondLineCode();
                        ncCode += "G68.2 P2 Q3 " + GenerateP2ThirdLineCode();
                    }
                    else if (planeNCWord == "Euler")
                    {
                        ncCode += GenerateEulerCode();
                    }
                }
                else
                {
                    // Any other word is treated as a stock side, and the plane point and angles
                    // are derived from the stock size in genData.StockData.
                    ncCode += GenerateG682SideNcCode(planeNCWord, genData.StockData);
                }
                ncCode += GetNCWordWithEnter("G5316");
            }
        }

        /// <summary>
        /// Resets the target to 0 first, so a blank or unparsable entry yields 0. Combo inputs are
        /// read by NC word and all others by NC value; for example, "12.5" gives 12.5.
        /// </summary>
        private void GetThisG68Val(string v, ref double g682Val)
        {
            g682Val = 0;
            string ncVal = "";
            if (WindowInput.ContainsKey(v) && WindowInput[v] is InputDataComboBox)
            {
                ncVal = GetNCWord(v);
            }
            else
            {
                ncVal = GetNCValue(v);
            }
            if (ncVal != "")
            {
                double ncValDouble = 0;
                if (Reader.ToDoubleFromString(ncVal, ref ncValDouble))
                {
                    g682Val = ncValDouble;
                }
            }
        }

        /// <summary>
        /// Derives a plane point and three angles for a named side of a rectangular G2902 or G2905
        /// stock, working on the list returned by GetListClone, and stores them in Trans5AxList.
        /// </summary>
        private string GenerateG682SideNcCode(string planeNCWord, SortedList<string, double> stockData)
        {
            ListClone listClone= new ListClone();
            SortedList<string, double> stockDataCopy = listClone.GetListClone(stockData);
            string ncCode = "";

            double pointOnX, pointOnY, pointOnZ, normalX, normalY, normalZ;
            // Because && binds tighter than ||, this reports an error when the "G" key is missing
            // or the code is neither G2902 nor G2905; in that case a message is shown and
            // Trans5AxList keeps its reset values.
            if (!stockDataCopy.ContainsKey("G") || "G" + stockDataCopy["G"] != StartDefaults.eStockCode.G2902.ToString()
                && "G" + stockDataCopy["G"] != StartDefaults.eStockCode.G2905.ToString())
            {
                string Errtxt = "Stock not G2902 or G2905 error";
                myMessage.SetMessage(PanelName, Errtxt, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), this.PanelName, Errtxt);
                return "";
            }
            // For G2905, X and Y both take D and Z takes H, so the code below can read X, Y and Z
            // for either stock code; Add throws if X, Y or Z is already present.
            if("G" + stockDataCopy["G"] == StartDefaults.eStockCode.G2905.ToString())
            {
                stockDataCopy.Add("X", stockDataCopy["D"]);
                stockDataCopy.Add("Y", stockDataCopy["D"]);
                stockDataCopy.Add("Z", stockDataCopy["H"]);
                stockDataCopy.Remove("D");
                stockDataCopy.Remove("H");
            }
            // The point starts at half the stock X and Y and at Z 0, with all angles 0, which is
            // the result for any side not listed below, such as Top.
            pointOnX = stockDataCopy["X"] / 2;
            pointOnY = stockDataCopy["Y"] / 2;
            pointOnZ = 0;
            normalX = 0;
            normalY = 0;
            normalZ = 0;
            // Example: G2902 stock with X 100, Y 60 and I, J, K 0, side Left, gives point -50, 0,
            // 0 and angles 90, -90, 0, so G682X is -50 and the two rotary positions are 90 and
            // -90.
            if (planeNCWord == Eside.Left.ToString())
            {
                pointOnX *= -1;
                pointOnY = 0;
                normalX = 90;
                normalY = -90;
                normalZ = 0;
            }
            else if (planeNCWord == Eside.Right.ToString())
            {
                pointOnY = 0;
                normalX = -90;
                normalY = -90;
                normalZ = 0;
            }
            else if (planeNCWord == Eside.Front.ToString())
            {
                pointOnX = 0;
                pointOnY *= -1;
                normalX = 0;
                normalY = 90;
                normalZ = 180;
            }
            else if (planeNCWord == Eside.Back.ToString())
            {
                pointOnX = 0;
                normalX = 0;
                normalY = -90;
                normalZ = 0;
            }
            // The first two angles are stored both as the rotary axis positions and, below, as
            // G682I and G682J.
            Trans5AxList.FirstRotaryAxisPos = normalX;
            Trans5AxList.SecondRotaryAxisPos = normalY;

            // The stock I, J and K values are subtracted from the point, so these keys must exist
            // in the stock data.
            Trans5AxList.G682X = pointOnX - stockDataCopy["I"];
            Trans5AxList.G682Y = pointOnY - stockDataCopy["J"];
            Trans5AxList.G682Z = pointOnZ - stockDataCopy["K"];

            Trans5AxList.G682I = normalX;
            Trans5AxList.G682J = normalY;
            Trans5AxList.G682K = normalZ;
            return ncCode;
        }

        /// <summary>
        /// Returns "1" only when the RotDirection value is exactly "Positive"; every other value,
        /// including an empty one, gives "-1".
        /// </summary>
        private string GetFirstRotaryDirectionValue()
        {
            bool usePositiveValue = true;
            if (WindowInput[EWindowInputs.RotDirection.ToString()].NCValue != "Positive")
                usePositiveValue = false;
            if (usePositiveValue)
                return "1";
            return "-1";
        }

        /// <summary>
        /// Builds one positioning line and returns an empty string when there is no DynamicPos
        /// input. Example: Auto, X "10", Y "5", axes A and C, Positive, without G54.2 gives "G0 X10
        /// Y5 A1 C0" followed by CRLF.
        /// </summary>
        private string GenerateG542Code(string xPos, string yPos)
        {
            string ncline = "";
            if (WindowInput.ContainsKey(EWindowInputs.DynamicPos.ToString()))
            {
                string DynamicPos = WindowInput[EWindowInputs.DynamicPos.ToString()].NCWord;
                if (G542Selected())
                {
                    ncline += GetNCWord(EWindowInputs.DynamicW.ToString());
                }
                else
                {
                    ncline += "G0";
                }
                // In Auto mode, axis words are added only when both X and Y are given; with either
                // one empty, the line is just the prefix and the line end.
                if (DynamicPos == "Auto")
                {
                    if (xPos != "" && yPos != "")
                    {
                        string firstRotaryDirection = GetFirstRotaryDirectionValue();
                        ncline += " X" + xPos +
                        " Y" + yPos + " " + FirstRotaryAxis + firstRotaryDirection +
                        " " + SecondRotaryAxis + "0";
                    }
                }
                else if (DynamicPos == "Custom")
                {
                    // In Custom mode, each non-empty G54 field is appended on its own, with the B
                    // and C fields written under the machine's first and second rotary axis
                    // letters.
                    if(GetNCValue(EWindowInputs.XG54.ToString()) != "")
                    {
                        ncline += " X" + GetNCValue(EWindowInputs.XG54.ToString());
                    }
                    if (GetNCValue(EWindowInputs.YG54.ToString()) != "")
                    {
                        ncline += " Y" + GetNCValue(EWindowInputs.YG54.ToString());
                    }
                    if (GetNCValue(EWindowInputs.ZG54.ToString()) != "")
                    {
                        ncline += " Z" + GetNCValue(EWindowInputs.ZG54.ToString());
                    }
                    if (GetNCValue(EWindowInputs.BG54.ToString()) != "")
                    {
                        ncline += " " + FirstRotaryAxis + GetNCValue(EWindowInputs.BG54.ToString());
                    }
                    if (GetNCValue(EWindowInputs.CG54.ToString()) != "")
                    {
                        ncline += " " + SecondRotaryAxis +GetNCValue(EWindowInputs.CG54.ToString());
                    }
                }
                ncline += "\r\n";
            }
            return ncline;
        }

        /// <summary>
        /// Writes the X, Y and Z words, then I, J and K, each followed by a space and each parsed
        /// into Trans5AxList as it goes, and ends the line with CRLF.
        /// </summary>
        private string GenerateEulerCode()
        {
            string euler = "";
            euler += GenerateXYZCode();

            if (GetNCWord("I") != "")
            {
                euler += GetNCWordWithSpace("I");
                GetThisG68Val("I", ref Trans5AxList.G682I);
            }
            if (GetNCWord("J") != "")
            {
                euler += GetNCWordWithSpace("J");
                GetThisG68Val("J", ref Trans5AxList.G682J);
            }
            if (GetNCWord("K") != "")
            {
                euler += GetNCWordWithSpace("K");
                GetThisG68Val("K", ref Trans5AxList.G682K);
            }
            euler += "\r\n";
            return euler;
        }

        /// <summary>
        /// Adds only the non-empty words and no line end, so callers append their own, as the P2
        /// first line and GenerateEulerCode do.
        /// </summary>
        private string GenerateXYZCode()
        {
            string xyz = "";
            if (GetNCWord("X") != "")
            {
                xyz += GetNCWordWithSpace("X");
                GetThisG68Val("X", ref Trans5AxList.G682X);
            }
            if (GetNCWord("Y") != "")
            {
                GetThisG68Val("Y", ref Trans5AxList.G682Y);
                xyz += GetNCWordWithSpace("Y");
            }
            if (GetNCWord("Z") != "")
            {
                xyz += GetNCWordWithSpace("Z");
                GetThisG68Val("Z", ref Trans5AxList.G682Z);
            }
            return xyz;
        }

        /// <summary>
        /// Emptiness is checked on the NC word but the NC value is written; each part except K ends
        /// with a space, and the line always ends with CRLF even when all three are empty.
        /// </summary>
        private string GenerateP3SecondLineCode()
        {
            string secondLine = "";
            if (GetNCWord("IQ2") != "")
            {
                secondLine += "I" + GetNCValue("IQ2") + " ";
            }
            if (GetNCWord("JQ2") != "")
            {
                secondLine += "J" + GetNCValue("JQ2") + " ";
            }
            if (GetNCWord("KQ2") != "")
            {
                secondLine += "K" + GetNCValue("KQ2");
            }
            secondLine += "\r\n";
            return secondLine;
        }

        /// <summary>
        /// Reads the same Q2 fields as the P3 line but writes them under X, Y and Z, matching the
        /// labels set for G68.2 P2.
        /// </summary>
        private string GenerateP2SecondLineCode()
        {
            string secondLine = "";
            if (GetNCWord("IQ2") != "")
            {
                secondLine += "X" + GetNCValue("IQ2") + " ";
            }
            if (GetNCWord("JQ2") != "")
            {
                secondLine += "Y" + GetNCValue("JQ2") + " ";
            }
            if (GetNCWord("KQ2") != "")
            {
                secondLine += "Z" + GetNCValue("KQ2");
            }
            secondLine += "\r\n";
            return secondLine;
        }

        /// <summary>
        /// Writes the Q3 triple as X, Y and Z for the third G68.2 P2 line, using the same emptiness
        /// and spacing rules as the Q2 lines.
        /// </summary>
        private string GenerateP2ThirdLineCode()
        {
            string thirdLine = "";
            if (GetNCWord("IQ3") != "")
            {
                thirdLine += "X" + GetNCValue("IQ3") + " ";
            }
            if (GetNCWord("JQ3") != "")
            {
                thirdLine += "Y" + GetNCValue("JQ3") + " ";
            }
            if (GetNCWord("KQ3") != "")
            {
                thirdLine += "Z" + GetNCValue("KQ3");
            }
            thirdLine += "\r\n";
            return thirdLine;
        }

        private string GenerateFOSCode()
        {
            string codeline = "G69.1\r\n";
            if (GetNCWord("G5316") == "G53.1")
            {
                if (GetNCWord("FOS") == "YES")
                {
                    return codeline + "G10 L52\r\nN3212 Q7 R1\r\nG11\r\n";
                }
                else
                {
                    return codeline + "G10 L52\r\nN3212 Q7 R0\r\nG11\r\n";
                }
            }
            return "";
        }
    }
}
