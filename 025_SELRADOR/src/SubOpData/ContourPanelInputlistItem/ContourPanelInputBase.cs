/*
 * Adds the working-plane and bottom-point inputs, turns NC text into contour lines for display,
 * and notifies listeners when the contour changes. Editing either plane input runs the derived
 * ConvertNCCodeForDXFANDContourRoughingSplineContourPoints and passes its result, with GetPlanes,
 * to ContourChangedEventFire. That method decides from the first contour's end points whether it
 * is open before raising ContourChangedEventValue. Derived classes supply the conversion methods
 * and the switch handler, and can use ConvertNCCodeToDXF with the axis order from
 * GetSecondAxisFromMachineType.
 */
using System;
using System.Collections.Generic;
using TelmeDor;
using System.Collections;
using System.Windows.Forms;
using SELRADOR.MachinePostProc;
using SELRADOR;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    public abstract class ContourPanelInputBase:SubOpDataBase
    {
        public bool IsIsland { get; private set; }  //呼び出し元で初期値を設定できそう なので setterをつけないで非表示にする
        /// <summary>
        /// Set only in ContourChangedEventFire, so it describes the last contour sent to listeners
        /// and is false before the first one.
        /// </summary>
        public bool IsOpened { get; private set; }
        protected int thisContourNumber = 0;

        public ContourPanelInputBase(SubPanelCtor iSpCtor, int iTurnContourCounter, bool iTurningCycle, bool iIsIsland)
            : base(iSpCtor, iTurningCycle)
        {
            this.IsIsland = iIsIsland;
            AddPlaneControls();

            // An island panel starts with the data switch unchecked; the switch handler is
            // attached only when a switch exists.
            if (switchData != null)
            {
                if (IsIsland)
                {
                    switchData.Checked = false;
                }
                switchData.InputDataSwitchValues += new SELRADOR.InputData.InputDataSwitch.InputDataSwitchCtrlEvent(SwitchCtrl_SwitchCtrlValue);
            }
        }

        protected abstract void SwitchCtrl_SwitchCtrlValue(object sender, EventArgs e);

        #region controls
        /// <summary>
        /// Both inputs are created only for milling outside laser mode. Each has its own key, label
        /// and help text, and the same change handler.
        /// </summary>
        private void AddPlaneControls()
        {
            if (!this.TurningCycle && !MachinePostProc.myParams.LaserMode)
            {
                SELRADOR.InputData.InputDataTextBox id = new SELRADOR.InputData.InputDataTextBox(
                    GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(),
                    lorleToLang.WorkingPlane,
                    SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
                    SELRADOR.InputData.InputDataBase.eTagType.Operation,
                    false,
                    false,
                    true,
                    false,
                    false,
                    "G430_B",
                    lorleToLang.WorkingPlaneHelpText,
                    SELRADOR.InputData.InputDataTextBox.eValueType.DoubleAny);
                id.InputTextChangedValue += new SELRADOR.InputData.InputDataTextBox.InputTextChangedEvent(Plane_InputTextChangedValue);
                AddInputControl(id);
            }
            if (!this.TurningCycle && !MachinePostProc.myParams.LaserMode)
            {
                SELRADOR.InputData.InputDataTextBox id = new SELRADOR.InputData.InputDataTextBox(
                    GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(),
                    lorleToLang.BottomPoint,
                    SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
                    SELRADOR.InputData.InputDataBase.eTagType.Operation,
                    false,
                    false,
                    true,
                    false,
                    false,
                    "G430_Z",
                    lorleToLang.BottomPointHelpText,
                    SELRADOR.InputData.InputDataTextBox.eValueType.DoubleAny);
                id.InputTextChangedValue += new SELRADOR.InputData.InputDataTextBox.InputTextChangedEvent(Plane_InputTextChangedValue);
                AddInputControl(id);
            }
        }
        /// <summary>
        /// Runs only once both plane inputs exist. The planes may still be null when a value is
        /// empty or invalid, and the conversion's error text is dropped. isPocket is the inverse of
        /// IsIsland, and the opened argument is recomputed inside ContourChangedEventFire.
        /// </summary>
        private void Plane_InputTextChangedValue(object sender, EventArgs e)
        {
            if (WindowInput.ContainsKey(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString()))
            {
                if (WindowInput.ContainsKey(GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString()))
                {
                    string errText = "";
                    ContourLine plane = GetPlanes();
                    List<List<ContourLine>> dxfCode = ConvertNCCodeForDXFANDContourRoughingSplineContourPoints(ref errText);
                    ContourChangedEventFire(sender, e, dxfCode, plane, !IsIsland, IsOpened);
                }
            }
        }

        #region input
        /// <summary>
        /// Returns null unless both inputs exist, both NC values are non-empty and both pass
        /// ValidateWindowinput. Otherwise it returns a line keyed by the two enum names, holding
        /// the parsed numbers.
        /// </summary>
        public ContourLine GetPlanes()
        {
            ContourLine plane = null;
            if (WindowInput.ContainsKey(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString()))
            {
                if (WindowInput.ContainsKey(GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString()))
                {
                    string wpV = GetNCValue(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString());
                    string btV = GetNCValue(GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString());
                    if (wpV != "" && btV != "")
                    {
                        if (ValidateWindowinput(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString()))
                        {
                            if (ValidateWindowinput(GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString()))
                            {
                                plane = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
                                plane.CurrentContour.Add(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(), Reader.ToDoubleFromString(wpV));
                                plane.CurrentContour.Add(GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(), Reader.ToDoubleFromString(btV));
                            }
                        }
                    }
                }
            }

            return plane;
        }
        #endregion
        #endregion

        #region dxf
        public abstract List<List<ContourLine>> GetSortedOperationNCCode();
        public abstract List<List<ContourLine>> ConvertNCCodeForDXFANDContourRoughing(ref string errorText, ref List<bool> contourContdouble);
        public abstract List<List<ContourLine>> ConvertNCCodeForDXFANDContourRoughingSplineContourPoints(ref string errorText);
        public abstract List<string> GetSingleMarkerCodeForKEKOForAllContours();
        /// <summary>
        /// When WorkingAxis equals the axis from GetSecondAxisFromMachineType, the two axes passed
        /// to CalcContourPoints are swapped and instantCode is set. For example, FirstAxis X with
        /// WorkingAxis and second axis both Z gives Z first and X second. An exception is reported
        /// through SendErrMsg and returns null without touching errorText, so callers must handle
        /// null.
        /// </summary>
        protected List<ContourLine> ConvertNCCodeToDXF(List<string> ncCodeList, ref string errorText, ref List<bool> contourContdouble)
        {
            string fa = GetSecondAxisFromMachineType();
            string fi = FirstAxis;
            string se = fa;
            if (WorkingAxis == fa)
            {
                //今は、fiはXしか来ないので、WorkingAxisのチェックを加えたので、セカンドx2の軸ではfirstが横軸になりる
                fi = fa;
                se = FirstAxis;
            }

            bool instantCode = false;
            if (GetSecondAxisFromMachineType() == WorkingAxis)
            {
                instantCode = true;
            }
            try
            {
                CalcContourPoints cCP = new CalcContourPoints(fi, se, null);
                List<ContourLine> convertedNCCode = cCP.ConvertListToDXFAndPocketRoughing(ncCodeList,
                    false, instantCode, ref errorText, ref contourContdouble,false);
                for (int i = 0; i < convertedNCCode.Count; i++)
                {
                    // Each converted line is written to the debug log as joined NC words.
                    myMessage.SetDebugInfo(Reader.JoinNCWord(convertedNCCode[i]));
                }
                return convertedNCCode;
            }
            catch (Exception)
            {
                //返されるNCコードは空です
                SendErrMsg(lorleToLang.Message_Error + "  ConvertToDXF error");
            }
            return null;
        }
        /// <summary>
        /// Returns SecondAxis, except in turning (by cycle or by machine control) with a clockwise
        /// cut direction, where WorkingAxis is returned. The two enums are compared through their
        /// int values.
        /// </summary>
        protected string GetSecondAxisFromMachineType()
        {
            string sA = SecondAxis;
            if (this.TurningCycle || MachineData.GetControlisTurn())
            {
                if ((int)CutDir == (int)eCutDirection.clockWise)//2010.6.12 左側面加工のとき（右工具）での、円弧補間のG2かG3かの判断条件を変更。
                            //これが無いと、CounterClockWiseの際で、NCを変換する時に、最後のパスがG2、G3取り違えによるエラーを起こし、
                            //XとZが隣り合う軸になった時、G3で下に行くのを防いでいるデータ（ Is there any sense or function to this snippet below?）
                            //とやらが、効いてしまい変なDXFデータを生成してしまう
                {
                    sA = WorkingAxis;
                }
            }
            return sA;
        }
        #endregion 
        
        #region Other
        /// <summary>
        /// Copies only the X, Y and Z entries of currentPos into inheritedPos, adding or
        /// overwriting; other keys are ignored.
        /// </summary>
        protected void UpdateInheritedPosition(SortedList<string, double> currentPos, ref SortedList<string, double> inheritedPos)
        {
            // update the inherited Position
            foreach (KeyValuePair<string, double> kvp in currentPos)
            {
                if (kvp.Key == "X" || kvp.Key == "Y" || kvp.Key == "Z")
                {
                    if (!inheritedPos.ContainsKey(kvp.Key))
                    {
                        inheritedPos.Add(kvp.Key, kvp.Value);
                    }
                    else
                    {
                        inheritedPos[kvp.Key] = currentPos[kvp.Key];
                    }
                }
            }
        }
        /// <summary>
        /// Works the opposite way to UpdateInheritedPosition and never overwrites: X, Y or Z
        /// missing from currentPos are filled from inheritedPos. Example: current {G 1, X 5} with
        /// inherited {X 0, Y 2, Z −1} becomes {G 1, X 5, Y 2, Z −1}.
        /// </summary>
        protected void UpdateStartPoints(ref SortedList<string, double> currentPos, SortedList<string, double> inheritedPos)//もし別の引数で座標値をもたないMを持つ場合、
                //currentPosがスタート地点を失ってしまうことになる
        {
            foreach (KeyValuePair<string, double> kvp in inheritedPos)
            {
                if (kvp.Key == "X" || kvp.Key == "Y" || kvp.Key == "Z")
                {
                    if (!currentPos.ContainsKey(kvp.Key))
                    {
                        currentPos.Add(kvp.Key, kvp.Value);
                    }
                }
            }
        }
        #endregion

        #region ContourChangedEvent
        public delegate void ContourChangedEvent(object sender, EventArgs e, List<List<ContourLine>> pocketContourListForRough, ContourLine planes, bool isPocket, bool opened);
        /// <summary>
        /// The custom accessors forward to this private delegate, so only ContourChangedEventFire
        /// can invoke it.
        /// </summary>
        private ContourChangedEvent contourChange;
        public event ContourChangedEvent ContourChangedEventValue
        {
            add { contourChange += value; }
            remove { contourChange -= value; }
        }
        /// <summary>
        /// Nothing is raised when there are no listeners, when InputEnable is false (the data
        /// becomes null), or when the list is empty. The opened argument is always overwritten, and
        /// only the first contour decides. It counts as closed when its first and last lines both
        /// hold both axes and the values agree after nCodeRader.Rounder(value, 2); otherwise it is
        /// open. IsOpened is updated before listeners run.
        /// </summary>
        protected void ContourChangedEventFire(object sender, EventArgs e, List<List<ContourLine>> pocketContourListForRough, ContourLine planes, bool isPocket, bool opened)
        {
            if (contourChange != null)
            {
                List<List<ContourLine>> imageData = pocketContourListForRough;
                if (!InputEnable)
                {
                    imageData = null;
                }

                if (imageData != null && imageData.Count > 0)
                {
                    NCCodeRader nCodeRader = new NCCodeRader();
                    //移動量が０で急速位置決め用のLをつくってしまうので、開・閉の塗りつぶしを見分けるためにスタートポイントとエンドポイントが一緒なら、閉で塗りつぶす
                    if (imageData[0][0].CurrentContour.ContainsKey(FirstAxis) && imageData[0][0].CurrentContour.ContainsKey(SecondAxis) &&
                        imageData[0][imageData[0].Count - 1].CurrentContour.ContainsKey(FirstAxis) && imageData[0][imageData[0].Count - 1].CurrentContour.ContainsKey(SecondAxis))
                    {
                        //CompareDoubleで計算してもたまにもれる.
                        if (nCodeRader.Rounder(imageData[0][0].CurrentContour[FirstAxis], 2) == nCodeRader.Rounder(imageData[0][imageData[0].Count - 1].CurrentContour[FirstAxis], 2) &&
                            nCodeRader.Rounder(imageData[0][0].CurrentContour[SecondAxis], 2) == nCodeRader.Rounder(imageData[0][imageData[0].Count - 1].CurrentContour[SecondAxis], 2))
                        {
                            opened = false;
                        }
                        else
                        {
                            opened = true;
                        }
                    }
                    else
                    {
                        opened = true;
                    }
                    IsOpened = opened;
                    contourChange(sender, e, imageData, planes, isPocket, opened);
                }
            }
        }
        #endregion
    }
}
