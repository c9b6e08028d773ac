/*
 * Builds the input panel for open-geometry milling, where a top combo picks one, two or three
 * walls, plus a shared base for such sub-operations that turns generation errors into messages and
 * locates geometry words. The constructor keeps the rule lists for every wall type and hands only
 * the first set to the base. Choosing a wall type swaps in that type's rule list and rebuilds the
 * secondary combo from it. When NC code is loaded, the lines are parsed into words, the wall combo
 * is set from the word whose address matches its name, and then the other inputs are filled.
 */
using System.Collections.Generic;
using SELRADOR.MachinePostProc;
using SELRADOR.InputData;
using System;
using TelmeDor;

namespace SELRADOR.SubOpData.OpenGeomMillingPanelInputListItem
{
    internal class OpenGeomMillingGeometry : GeometryPanelInput
    {
        /// <summary>
        /// The outer index of geometryInputList must follow the wall combo's item order, and the
        /// list must not be empty, because index 0 (one wall) seeds the base panel.
        /// </summary>
        public OpenGeomMillingGeometry(SubPanelCtor iSpCtor, List<List<List<InputValues>>> geometryInputList,bool iWorkingPlaneAddress, eOperationType iOperationType)
            : base(iSpCtor, false, geometryInputList[0], iWorkingPlaneAddress, iOperationType)
        {
            FullgeometryInputList = geometryInputList;
        }

        public string MainComboName
        {
            get;
        } = "MainType";

        /// <summary>
        /// Outer index is the wall type; each inner list is one rule, and that rule's first
        /// InputValues supplies the matching secondary combo item.
        /// </summary>
        private List<List<List<InputValues>>> FullgeometryInputList;
        /// <summary>
        /// Enum names are used as the wall combo's item values, and their order matches both the
        /// combo items and the outer index of FullgeometryInputList.
        /// </summary>
        public enum eAddresses
        {
            oneWall,
            twoWalls,
            threeWalls,
        }

        public override void AddControls(bool iEnabled)
        {

            InputDataBase.eTagType tagType = InputDataBase.eTagType.Geometry;
            InputDataComboBox typeCombo = new InputDataComboBox(MainComboName, lorleToLang.Geometry_Type, InputDataBase.eLinkType.FuncGcode, tagType,
                new ComboListItemBase[]
                {
                    new ComboListItemBase(lorleToLang.One_wall, eAddresses.oneWall.ToString(), true, "_1_side_right_empty", ""),
                    new ComboListItemBase(lorleToLang.Two_walls, eAddresses.twoWalls.ToString(), true, "_2_side_top_right_empty", ""),
                    new ComboListItemBase(lorleToLang.Three_walls, eAddresses.threeWalls.ToString(), true, "_3_side_right_empty", "")
                });

            AddInputControl(typeCombo);
  
            base.AddControls(iEnabled);
            // Going through -1 forces a real change to index 0 even if 0 was already selected; the
            // handler is attached only afterwards, so this first selection does not run it.
            typeCombo.SelectedIndex = -1;
            typeCombo.SelectedIndex = 0;
            typeCombo.InputChangeValue += this.TypeCombo_SelectedItemChanged;
        }

        private void TypeCombo_SelectedItemChanged(object sender, EventArgs e)
        {
            if (WindowInput != null && WindowInput.ContainsKey(MainComboName) && WindowInput[MainComboName] is InputDataComboBox)
            {
                // sel is used directly as an index into FullgeometryInputList.
                int sel = (WindowInput[MainComboName] as InputDataComboBox).SelectedIndex;

                VisibleRuleList = FullgeometryInputList[sel];

                if (WindowInput[ComboName] is InputDataComboBox)
                {

                    // Each rule becomes one secondary-combo item; if the chosen wall type has 3
                    // rules, the combo gets 3 items.
                    ComboListItemBase[] lT = new ComboListItemBase[VisibleRuleList.Count];
                    for (int i = 0; i < VisibleRuleList.Count; i++)
                    {
                        List<InputValues> iV = VisibleRuleList[i];
                        lT[i] = new ComboListItemBase(iV[0].LabelText, iV[0].Address, true, iV[0].Picture, iV[0].HelpText);
                    }
                    (WindowInput[ComboName] as InputDataComboBox).DataValue = lT;
                    (WindowInput[ComboName] as InputDataComboBox).SelectedIndex = -1;
                    (WindowInput[ComboName] as InputDataComboBox).SelectedIndex = 0;

                    //Contours input visibility
                    if ((WindowInput[MainComboName] as InputDataComboBox).SelectedIndex == 0)
                    {
                        // With one wall (index 0), the R input is hidden; other wall types leave
                        // its visibility as it is here.
                        WindowInput["R"].Visible = false;
                    }

                    RefreshDrawingInput(WindowInput);
                }
            }
        }

        protected override void SetWindowInputVisible(List<InputValues> addressList)
        {
            // The wall combo is shown before the base applies the address list to the remaining
            // inputs.
            WindowInput[MainComboName].Visible = true;

            base.SetWindowInputVisible(addressList);
        }

        public override void SetWindowInputs(List<string> nCCode, int startLineId, int endlineId, string iFileName)
        {
            // Controls are created on first use so that WindowInput exists before any values are
            // written into it.
            if (!controlsAdded)
            {
                AddControls(true);
            }
            List<CNCWord> myCNCWordList = new List<CNCWord>();
            string result = "";
            // Parse problems are collected in result and passed on through SendErrMsg instead of
            // stopping the load.
            myCNCWordList = Reader.BuildNCWordList(nCCode, startLineId, endlineId, ref result);
            SendErrMsg(result);

            #region Set Wall Combo

            // The wall type is set before the other words are written into the inputs.
            SetWallsValue(myCNCWordList);

            #endregion

            FillWindowInputFromNCWords(myCNCWordList);
        }

        private void SetWallsValue(List<CNCWord> ncwordlist)
        {
            // Words are keyed by address, so the "MainType" word's value, such as "twoWalls", is
            // what gets selected.
            SortedList<string, string> myWordList = Reader.GetNCWordsSortedListString(ncwordlist);
            if (WindowInput != null && WindowInput.ContainsKey(MainComboName))
            {
                if (myWordList.ContainsKey(MainComboName))
                {
                    string val = myWordList[MainComboName];
                    if (WindowInput[MainComboName] is InputDataComboBox)
                    {
                        (WindowInput[MainComboName] as InputDataComboBox).SetSelectedItem(val);
                    }
                }
            }

        }
    }

    public abstract class OpenGeomMillingPanelInputBase : SubOpDataBase
    {
        public OpenGeomMillingPanelInputBase(SubPanelCtor iSpCTor)
            : base(iSpCTor, false) { }

        /// <summary>
        /// No does nothing; ChamValErr and ChamDepthErr have no case, so the event fires with an
        /// empty message.
        /// </summary>
        public void CheckGenerationError(EErrors err)
        {
            if (err != EErrors.No)
            {
                string errMsg = "";
                switch (err)
                {
                    case EErrors.OffsetError:
                        errMsg = lorleToLang.Error_Offset;
                        break;
                    case EErrors.BottomOffsetError:
                        errMsg = lorleToLang.Error_BottomAllowanceTooLarge;
                        break;
                    case EErrors.RadiusError:
                        errMsg = lorleToLang.Error_Radius;
                        break;
                    case EErrors.LargeToolError:
                        errMsg = lorleToLang.Error_LargeTool;
                        break;
                }

                ValidateErrorEventFire(errMsg);
            }
        }

        public abstract string GetCornerOperationNCCode(List<List<CNCWord>> geometryLine);

        /// <summary>
        /// Only the first geometry line is searched for addresses L, W, R and B; FindIndex returns
        /// -1 for any address that is absent.
        /// </summary>
        public void AssignIndexes(List<List<CNCWord>> geometryLine, ref int iOfLength, ref int iOfWidth, ref int iOfRad, ref int iOfDepth)
        {
            iOfLength = geometryLine[0].FindIndex(new Predicate<CNCWord>(input => (input).Address == "L"));
            iOfWidth = geometryLine[0].FindIndex(new Predicate<CNCWord>(input => (input).Address == "W"));
            iOfRad = geometryLine[0].FindIndex(new Predicate<CNCWord>(input => (input).Address == "R"));
            iOfDepth = geometryLine[0].FindIndex(new Predicate<CNCWord>(input => (input).Address == "B"));
        }

        public enum EErrors
        {
            No,
            OffsetError,
            BottomOffsetError,
            RadiusError,
            LargeToolError,
            ChamValErr,
            ChamDepthErr
        }
    }
}
