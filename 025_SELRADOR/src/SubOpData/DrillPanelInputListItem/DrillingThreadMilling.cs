/*
 * Defines a thread-milling sub-operation for the drill panel and turns its inputs into NC lines.
 * AddControls registers combo and text inputs in WindowInput under the EAddresses names and wires
 * the tooth-type combo so the tooth-count box is shown only for multi-tooth tools.
 * GetOperationNCCode reads the same keys back, derives a Z step and a series of radial D values,
 * and writes one line per radial pass and Z position. The protected overrides give the base class
 * the picture names and input keys for tool and thread data.
 */
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData.ThreadPanelInputListItem;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static SELRADOR.SubOpData.SubOpDataBase;

namespace SELRADOR.SubOpData.DrillPanelInputListItem
{
	public class DrillingThreadMilling : SubOpDataBase
	{
		/// <summary>
		/// Input keys for this operation; each member's ToString() is the WindowInput key of one
		/// control, so renaming a member changes the key used in both AddControls and
		/// GetOperationNCCode.
		/// </summary>
		public enum EAddresses
		{
			ThreadDir,
			NrOfTeeth,
			ThreadDistorted,
			F,
			D,
			X,
			R,
            Z,
            /// <summary>
            /// Tooth count; it only affects the Z step when the tooth type is multi-tooth (A1).
            /// </summary>
            N,
            /// <summary>
            /// Optional radial step; when non-zero it replaces the nominal minus core difference as
            /// the radial step.
            /// </summary>
            CutRadial
		}

        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType
        {
            get { return AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.Threadmill; }
        }
        public override string SubOperationId { get; set; } = "DrillThreadMill";

        public DrillingThreadMilling(SubPanelCtor iSpCTor)
            : base(iSpCTor, false)
        {
        }

        /// <summary>
        /// Control order follows the calls below: tool inputs, thread inputs, then this operation's
        /// combos and text boxes.
        /// </summary>
        public override void AddControls(bool iEnabled)
		{
            AddToolInputControls();
            AddThreadInputControls();

            ComboListItemBase[] _liThreadDir = new ComboListItemBase[]
            {
                new ComboListItemBase(lorleToLang.Right, "B0", true, "Thread_right_handed", lorleToLang.RightThreadHelpText),
                new ComboListItemBase(lorleToLang.Left, "B1", true, "Thread_left_handed", lorleToLang.LeftThreadHelptext)
            };
            AddInputControl(new InputDataComboBox(EAddresses.ThreadDir.ToString(), lorleToLang.Thread_Direction, InputDataComboBox.eLinkType.NCDirectAddress, InputDataComboBox.eTagType.Operation, _liThreadDir));
            
            ComboListItemBase[] _liNrOfTeeth = new ComboListItemBase[]
            {
                new ComboListItemBase(lorleToLang.Thread_OneTeeth, "A0", true, "ThreadMill_single_point", lorleToLang.ThreadMilling_OneTeethHelpText),
                new ComboListItemBase(lorleToLang.Thread_MoreTeeth, "A1", true, "ThreadMill", lorleToLang.ThreadMilling_MoreTeethHelpText)
            };
            InputDataComboBox _cboNrOfTeeth = new InputDataComboBox(EAddresses.NrOfTeeth.ToString(), lorleToLang.ThreadMilling_ToolType, InputDataComboBox.eLinkType.NCDirectAddress, InputDataComboBox.eTagType.Operation, _liNrOfTeeth);
            // The handler keeps the N box's visibility in step with the tooth-type selection.
            _cboNrOfTeeth.InputChangeValue += new InputDataComboBox.InputChangeEvent(nrOfTeeth_InputChangeValue);
            AddInputControl(_cboNrOfTeeth);

            ComboListItemBase[] _liThreadDistortedCheck = new ComboListItemBase[]
            {
                new ComboListItemBase(lorleToLang.Yes, "I1", true, "Stop", lorleToLang.ThreadDistorted_CheckOnHelpText),
                new ComboListItemBase(lorleToLang.No, "I0", true, "Stop_No", lorleToLang.ThreadDistorted_CheckOffHelpText)
            };
            AddInputControl(new InputDataComboBox(EAddresses.ThreadDistorted.ToString(), lorleToLang.ThreadDistorted_Check, InputDataComboBox.eLinkType.NCDirectAddress, InputDataComboBox.eTagType.Operation, _liThreadDistortedCheck));

            AddInputControl(new InputDataTextBox(EAddresses.F.ToString(), lorleToLang.Thread_PitchOfThread, InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false, "Pitch", lorleToLang.Thread_PitchOfThreadHelpText, InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox(EAddresses.D.ToString(), lorleToLang.Thread_NominalSize, InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false, "Thread_Internal_nominal_diameter", lorleToLang.Thread_NominalSizeHelpText, InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox(EAddresses.X.ToString(), lorleToLang.Thread_CoreSize, InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false, "Thread_internal_core_diameter", lorleToLang.Thread_CoreSizeHelpText, InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox(EAddresses.R.ToString(), lorleToLang.Geometry_StartPoint, InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false, "ThreadMilling_Internal_retraction_multi_point", lorleToLang.ThreadMilling_RPointHelpText, InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox(EAddresses.Z.ToString(), lorleToLang.EndPoint, InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false, "ThreadMilling_Internal_end_pont_multi_point", lorleToLang.ThreadMilling_BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny));

            // Unlike the boxes above, N and CutRadial use NCNOTDirectAddress and are not marked
            // like them; their values are read back in GetOperationNCCode to derive the Z and
            // radial steps.
            InputDataTextBox _txtNrOfTeeth = new InputDataTextBox(EAddresses.N.ToString(), lorleToLang.NrOfTeeth, InputDataTextBox.eLinkType.NCNOTDirectAddress, InputDataTextBox.eTagType.Operation, false, false, false, false, false, "ThreadMill_NrOfTeeth", lorleToLang.ThreadMilling_NrOfTeethHelpText, InputDataTextBox.eValueType.IntGT0);
            AddInputControl(_txtNrOfTeeth);

            InputDataTextBox _txtCutRadial = new InputDataTextBox(EAddresses.CutRadial.ToString(), lorleToLang.DepthOfCutRadial, InputDataTextBox.eLinkType.NCNOTDirectAddress, InputDataTextBox.eTagType.Operation, false, false, false, false, false, "G424_I", lorleToLang.DepthOfCutRadialHelpTextCurrentUnit, InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(_txtCutRadial);

            SetControlsEnable(false);
            base.AddControls(true);

            // Setting -1 before 0 makes the index actually change even if it was already 0, so the
            // tooth-type handler can run for the default single-tooth entry and set N's
            // visibility.
            _cboNrOfTeeth.SelectedIndex = -1;
            _cboNrOfTeeth.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the N box only when the selected tooth-type word is A1 (multi-tooth) and hides it
        /// otherwise, then redraws the input picture.
        /// </summary>
        private void nrOfTeeth_InputChangeValue(object sender, EventArgs e)
        {
            // Does nothing if the tooth-type combo is not registered; the N lookup below expects
            // the N key to exist.
            if (WindowInput.ContainsKey(EAddresses.NrOfTeeth.ToString()))
            {
                bool _bShowNOfTeeth = false;
                if (WindowInput[EAddresses.NrOfTeeth.ToString()].NCWord == "A1")
                    _bShowNOfTeeth = true;

                WindowInput[EAddresses.N.ToString()].Visible = _bShowNOfTeeth;
                RefreshDrawingInput(WindowInput);
            }
        }

        protected override string GetToolNumberPicture()
        {
            return "ThreadMill_Tool";
        }
        protected override string GetToolDiameterPicture()
        {
            return "ThreadMill_Diameter";
        }
        protected override string GetPicthOfThreadAddress()
        {
            return EAddresses.F.ToString();
        }

        /// <summary>
        /// Returns D whether the thread is external or internal.
        /// </summary>
        protected override string GetNominalSizeAddress(bool isExternalThread)
        {
            return EAddresses.D.ToString();
        }
        /// <summary>
        /// Returns X whether the thread is external or internal.
        /// </summary>
        protected override string GetCoreSizeAddress(bool isExternalThread)
        {
            return EAddresses.X.ToString();
        }
        /// <summary>
        /// Builds the full NC text: a radial D series is crossed with a Z series, and the inner
        /// loop writes one line per Z value for each D value.
        /// </summary>
        public override string GetOperationNCCode()
        {
            string _ncCode = "";
            string _intExt = "";
            string _threadDir = "";
            string _nrOfTeeth = "";
            string _threadDistorted= "";
            double _dThreadPitch = 0;
            double _dNomSize = 0;
            double _dCoreSize = 0;
            double _dStartPoint = 0;
            double _dEndPoint = 0;
            double _dNOfTeeth = 0;
            double _dCutDepth = 0;

            // The inside/outside selection comes from the thread inputs added by
            // AddThreadInputControls, not from this class's own keys.
            string _intExtKey = ThreadDatas.EAddresses.InSideOutSide.ToString();

            if (WindowInput.ContainsKey(_intExtKey))
            {
                _intExt = GetNCWordWithSpace(_intExtKey);
            }
            string _threadDirKey = EAddresses.ThreadDir.ToString();
            if (WindowInput.ContainsKey(_threadDirKey))
            {
                _threadDir = GetNCWordWithSpace(_threadDirKey);
            }
            string _nrOfTeethKey = EAddresses.NrOfTeeth.ToString();
            if (WindowInput.ContainsKey(_nrOfTeethKey))
            {
                _nrOfTeeth = GetNCWordWithSpace(_nrOfTeethKey);
            }
            string _threadDistortedKey = EAddresses.ThreadDistorted.ToString();
            if (WindowInput.ContainsKey(_threadDistortedKey))
            {
                _threadDistorted = GetNCWordWithSpace(_threadDistortedKey);
            }
            string _pitch = EAddresses.F.ToString();
            if (WindowInput.ContainsKey(_pitch))
            {
                _dThreadPitch = Reader.ToDoubleFromString(GetNCValue(_pitch));
            }
            string _nominalSize = EAddresses.D.ToString();
            if (WindowInput.ContainsKey(_nominalSize))
            {
                _dNomSize = Reader.ToDoubleFromString(GetNCValue(_nominalSize));
            }
            string _coreSize = EAddresses.X.ToString();
            if (WindowInput.ContainsKey(_coreSize))
            {
                _dCoreSize = Reader.ToDoubleFromString(GetNCValue(_coreSize));
            }
            string _startPoint = EAddresses.R.ToString();
            if (WindowInput.ContainsKey(_startPoint))
            {
                _dStartPoint = Reader.ToDoubleFromString(GetNCValue(_startPoint));
            }
            string _endPoint = EAddresses.Z.ToString();
            if (WindowInput.ContainsKey(_endPoint))
            {
                _dEndPoint = Reader.ToDoubleFromString(GetNCValue(_endPoint));
            }
            string _NOfTeeth = EAddresses.N.ToString();
            // An empty N or CutRadial value leaves the number at 0, which selects the defaults
            // below.
            if (WindowInput.ContainsKey(_NOfTeeth) && GetNCValue(_NOfTeeth) != "")
            {
                _dNOfTeeth = Reader.ToDoubleFromString(GetNCValue(_NOfTeeth));
            }
            string _cutDepth = EAddresses.CutRadial.ToString();
            if (WindowInput.ContainsKey(_cutDepth) && GetNCValue(_cutDepth) != "")
            {
                _dCutDepth = Reader.ToDoubleFromString(GetNCValue(_cutDepth));
            }

            // Z step: 1000 unless a multi-tooth tool has a tooth count; then pitch times (N - 1),
            // or pitch times N when N is 1. Example: pitch 1.5 and N 5 give 1.5 * 4 = 6.
            double _dzSafety = 1000;
            // The comparison with "A1 " depends on GetNCWordWithSpace returning the word with a
            // trailing space.
            if (_dNOfTeeth != 0 && _nrOfTeeth == "A1 ")
            {
                _dzSafety = _dThreadPitch * (_dNOfTeeth - 1);
                if (_dNOfTeeth == 1)
                    _dzSafety = _dThreadPitch * _dNOfTeeth;
            }
            // Start point is moved so the R-to-Z distance is a whole number of pitches. Example: R
            // 2, Z -10.5, pitch 1.5 gives 12.5 / 1.5 = 8.33, rounded up to 9, so R becomes 9 * 1.5
            // - 10.5 = 3. The 1e-9 tolerance keeps exact multiples unchanged despite
            // floating-point error.
            double _dPitchCount = (_dStartPoint - _dEndPoint) / _dThreadPitch;
            if (Math.Abs(_dPitchCount - Math.Round(_dPitchCount)) > 1e-9)
            {
                _dStartPoint = (Math.Ceiling(_dPitchCount) * _dThreadPitch) + _dEndPoint;
            }
            // The resulting list supplies the Z word of each line; the changed start point is also
            // what is written as R.
            List<double> _zValuesList = Reader.CutDepthList(_dStartPoint, _dEndPoint, _dzSafety);

            double _dRStepMax = (_dNomSize - _dCoreSize);
            // if step is set by sub op data input then set _dRStepMax = input value
            if (_dCutDepth != 0)
                _dRStepMax = _dCutDepth;

            // The last entry of the radial list is dropped and the nominal size is put first, so
            // index 0 is always the nominal size.
            List<double> _dRForInternl = Reader.CutDepthList(_dNomSize, _dCoreSize, _dRStepMax);
            _dRForInternl.RemoveAt(_dRForInternl.Count - 1);
            _dRForInternl.Insert(0, _dNomSize);

            // Passes run from the last radial entry back to index 0, so the final pass always uses
            // D equal to the nominal size.
            for (int i = _dRForInternl.Count - 1; i >= 0; i--)
            {
                int _iFinish = 0;
                for (int j = 0; j <= _zValuesList.Count - 1; j++)
                {
                    // P is 1 only on the line for the last Z value of each radial pass and 0 on
                    // all others.
                    if (j == _zValuesList.Count - 1)
                        _iFinish = 1;
                    // Word order per line: cycle name, the inside/outside, direction, tooth-type
                    // and distorted-check words (each already ending in a space), then F, D, X, R,
                    // Z, P and T values.
                    _ncCode += myG.Drill_Milling.NewName + " "
                        + _intExt
                        + _threadDir
                        + _nrOfTeeth
                        + _threadDistorted
                        + "F" + _dThreadPitch
                        + " D" + _dRForInternl[i]
                        + " X" + _dCoreSize
                        + " R" + _dStartPoint
                        + " Z" + _zValuesList[j]
                        + " P" + _iFinish
                        + " T" + GetNCToolCorrectionNumber()
                        + "\r\n";
                }
            }
            // Doubles joined to strings use the current culture, which may write a comma as
            // decimal separator; Reader.CommaToDot is applied to the whole text before returning.
            return Reader.CommaToDot(_ncCode);
        }
    }
}
