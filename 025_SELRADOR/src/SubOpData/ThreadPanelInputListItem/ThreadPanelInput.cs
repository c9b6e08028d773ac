/*
 * Defines a threading sub-operation panel that gathers the parameters of a two-block G76 cycle and
 * writes its NC code. AddControls registers the inputs, and their address strings (XSTART, X, Z, M
 * and the rest) are later read back by name. The Get…Address overrides map pitch, nominal size,
 * core size and depth onto those inputs. ValidateNCCode first caps the spindle value so that
 * spindle times feed stays within the working axis MaxFeed. GetOperationNCCode then emits a rapid
 * approach line, the two G76 blocks and the coolant-end code, in that order.
 */
using System;


using SELRADOR.InputData;

using AlnoTo.Direct.Channel;
using static AlnoTo.Direct.Channel.ToolSolid;

using SELRADOR.MachinePostProc;
using PelnoZo;

using CalraDor;

namespace SELRADOR.SubOpData.ThreadPanelInputListItem 
{
    public class ThreadPanelInput : SubOpDataBase
    {
        public override ToolSolid.eToolSolidType DefaultToolType
        {
            get { return ToolSolid.eToolSolidType.Thread; }
        }

        public override string SubOperationId { get; set; } = "ThreadCutPanel";

        ThreadDatas thDatas = new ThreadDatas();

        public enum EAddresses
        {
            /// <summary>
            /// X and Z turn into the same literal strings "X" and "Z" that other methods use to
            /// index WindowInput, so these member names and those literals must stay in step.
            /// </summary>
            ThreadCutType, CutDir, XSTART, ZSTART, AngleOfTool, StartAngle, DepthOfThread, FirstCut, Taper, NrOfFinishing, ValOfFinish, MinDepthOfCut, ValOfChamf, R,X,Z
        };

        public ThreadPanelInput(SubPanelCtor iSpCtor)
            : base(iSpCtor, true)
        {
        }

        /// <summary>
        /// The FeedType combo lookup needs AddToolInputControls to have run first. The Feed label
        /// is replaced only after base.AddControls, guarded by ContainsKey, because the Feed input
        /// also holds the thread pitch.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
            AddThreadInputControls();

            (WindowInput[SubOpDataBase.ToolAddresses.FeedType.ToString()] as InputDataComboBox).SetDefaultDataSource(false);
            


            // XSTART and ZSTART are NCNOTDirectAddress, unlike X and Z. Their values reach the
            // output only through GetXRapidPos and GetOperationNCCode, never as words in the G76
            // blocks.
            AddInputControl(new InputDataTextBox(EAddresses.XSTART.ToString(), FirstAxis + " " + lorleToLang.Geometry_StartPoint, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G76_start_point","", InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox(EAddresses.X.ToString(), FirstAxis + " " + lorleToLang.EndPoint, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G76_end_point", "", InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox(EAddresses.DepthOfThread.ToString(), lorleToLang.NewFncG76ThreadDepthK, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G76_thread_depth", lorleToLang.NewFncG76ThreadDepthK + "\r\n" + lorleToLang.NewFncG76AlwaysRadiusPositive, InputDataTextBox.eValueType.DoubleGT0));

            AddInputControl(new InputDataTextBox(EAddresses.ZSTART.ToString(), WorkingAxis + " " + lorleToLang.Geometry_StartPoint, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G76_Z_start_point", lorleToLang.Thread_ZStartHelpText, InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox(EAddresses.Z.ToString(), WorkingAxis + " " + lorleToLang.EndPoint, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G76_end_point", "", InputDataTextBox.eValueType.DoubleAny));

            // The profile angle goes into the first G76 P word through MakeItTwoChar, so values of
            // 100 or more would take three characters there.
            AddInputControl(new InputDataTextBox(ToolAddresses.Angle.ToString(), lorleToLang.Thread_ProfileAngle, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G76_tool_angle", lorleToLang.Thread_ProfileAngleHelpText, InputDataTextBox.eValueType.IntGT0, InputDataTextBox.eMaxValueType.IntLT100));

            AddInputControl(new InputDataTextBox(EAddresses.MinDepthOfCut.ToString(), lorleToLang.NewFncG76ThreadStartofAngleFirst, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G76_minimal_depth_of_cut", lorleToLang.NewFncG76ThreadStartofAngleFirst + "\r\n" + lorleToLang.NewFncG76AlwaysRadiusPositive, InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox(EAddresses.FirstCut.ToString(), lorleToLang.NewFncG76ThreadStartofAngleFirstS2, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G76_first_depth", lorleToLang.NewFncG76ThreadStartofAngleFirstS2 + "\r\n" + lorleToLang.NewFncG76AlwaysRadiusPositive, InputDataTextBox.eValueType.DoubleGT0));
            // The retract distance uses the plain key "M". If it is left empty, GetXRapidPos uses
            // 2, which matches the default shown in the help text.
            AddInputControl(new InputDataTextBox("M", lorleToLang.ThreadPullbackDistance, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G76_Retract", lorleToLang.ThreadPullbackDistanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm, InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox(EAddresses.ValOfChamf.ToString(), lorleToLang.NewFncG76Pullout, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G76_Pullout", lorleToLang.NewFncG76PulloutHelpText + "\r\n" + lorleToLang.DefaultValue +" "+0, InputDataTextBox.eValueType.IntGE0, InputDataTextBox.eMaxValueType.IntLT100));

            AddInputControl(new InputDataTextBox(EAddresses.NrOfFinishing.ToString(), lorleToLang.NewFncG76AllowanceFinishingCircle, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G76Es", lorleToLang.NewFncG76AllowanceFinishingCircle + "\r\n" + lorleToLang.DefaultValue + " " + 0, InputDataTextBox.eValueType.IntGE0, InputDataTextBox.eMaxValueType.IntLT100));
            AddInputControl(new InputDataTextBox(EAddresses.ValOfFinish.ToString(), lorleToLang.NewFncG76FinishinAllowance, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G76Es", lorleToLang.NewFncG76FinishinAllowance + "\r\n" + lorleToLang.NewFncG76AlwaysRadiusPositive + "\r\n" + lorleToLang.DefaultValue + " " + 0, InputDataTextBox.eValueType.DoubleGE0));
            AddInputControl(new InputDataTextBox(EAddresses.Taper.ToString(), lorleToLang.Tapering, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G76_Tapering", lorleToLang.TaperingHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0, InputDataTextBox.eValueType.DoubleAny));

            base.AddControls(iEnabled);
            if (this.WindowInput.ContainsKey(ToolAddresses.Feed.ToString()))
            {
                this.WindowInput[ToolAddresses.Feed.ToString()].LabelText = lorleToLang.Thread_PitchOfThread;
            }

        }

        protected override string GetPicthOfThreadAddress()
        {
            return ToolAddresses.Feed.ToString();
        }

        /// <summary>
        /// Nominal size and core size go to opposite X inputs: for an external thread the nominal
        /// size goes to XSTART and the core size to X, and for an internal thread the reverse.
        /// </summary>
        protected override string GetNominalSizeAddress(bool isExternalThread)
        {
            if (isExternalThread)
                return EAddresses.XSTART.ToString();
            else
                return "X";
        }

        protected override string GetCoreSizeAddress(bool isExternalThread)
        {
            if (!isExternalThread)
                return EAddresses.XSTART.ToString();
            else
                return "X";
        }

        protected override string GetDepthOfThreadAddress()
        {
            return EAddresses.DepthOfThread.ToString();
        }

        /// <summary>
        /// ValidateFMax may rewrite the spindle input, so the base validation sees the capped
        /// value.
        /// </summary>
        public override bool ValidateNCCode()
        {
            ValidateFMax();
            return base.ValidateNCCode();
        }

        /// <summary>
        /// Feed per minute is spindle times feed, and turningsAtMax is MaxFeed divided by feed.
        /// With MaxFeed 5000, feed 2 and S 3000, the product 6000 exceeds 5000, so under G97 S
        /// becomes floor(2500) = 2500. A zero feed gives a product of 0, so nothing changes.
        /// </summary>
        void ValidateFMax()
        {
            int FMaxMmPerMin = AxS.AxList[WorkingAxis].MaxFeed;
            string sVal = GetNCValue(ToolAddresses.Spindle.ToString());
            string g96g97Val = GetNCWord(ToolAddresses.CutSpeed.ToString());
            double spindle = Reader.ToDoubleFromString(sVal);
            if (g96g97Val == "G96")
            {
                spindle = CalcSfromG96(sVal);
            }
            double fval = Reader.ToDoubleFromString(GetNCValue(ToolAddresses.Feed.ToString()));
            double MmPerMin = spindle * fval;
            double turningsAtMax = FMaxMmPerMin / fval;
            if (MmPerMin > FMaxMmPerMin)
            {
                if (g96g97Val == "G96")
                {
                    double x = GetxDiam();
                    // Under G96 the S value is a cutting speed. The capped spindle value is
                    // converted back at diameter X: with 2500 and X 20, 2500·π·20/1000 = 157.08,
                    // floored to 157.
                    double sNew = (turningsAtMax * Math.PI * x) / 1000d;
                    WindowInput[ToolAddresses.Spindle.ToString()].NCValue = Reader.CommaToDot(Math.Floor(sNew));
                }
                else
                {
                    WindowInput[ToolAddresses.Spindle.ToString()].NCValue = Reader.CommaToDot(Math.Floor(turningsAtMax));
                }
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, lorleToLang.Operation + ": " + PanelName + "\r\n" + lorleToLang.Message_ThreadTurningFeedOverride);
            }
        }

        /// <summary>
        /// The first line holds the rapid X move, an optional Y0 word, and the WorkingAxis letter
        /// with the ZSTART value.
        /// </summary>
        public override string GetOperationNCCode()
        {
            return GetPositioningCode() + WorkingAxis + GetNCValue(EAddresses.ZSTART.ToString()) + "\r\n" + GetThreadCode() + GetNCCoolantEnd() + "\r\n";
        }
        /// <summary>
        /// A G96 cutting speed is replaced by the equivalent spindle value at diameter X, and the
        /// word becomes "G97 " with a trailing space. Trim lets a padded "G96 " match; any other
        /// word leaves both refs unchanged.
        /// </summary>
        protected override void GetG97G96InG76Thread(ref string g96g97Val, ref string sVal, GenerateNCData genData)
        {
            if (g96g97Val.Trim() == "G96")
            {
                double sNew = CalcSfromG96(sVal);
                sVal = Reader.CommaToDot(Reader.ToIntFromDouble(sNew));
                g96g97Val = "G97 ";
            }
        }

        /// <summary>
        /// Spindle value from cutting speed: 1000·speed/(π·X). Speed 150 at X 20 gives 150000/62.83
        /// ≈ 2387.3. X is the end-point input, not XSTART.
        /// </summary>
        private double CalcSfromG96(string sVal)
        {
            double x = GetxDiam();
            double speed = Reader.ToDoubleFromString(sVal);
            double sNew = 1000d * speed / (x * Math.PI);
            return sNew;
        }

        private double GetxDiam()
        {
            return Reader.ToDoubleFromString(WindowInput["X"].NCValue);
        }

        string GetPositioningCode()
        {
            string retval = "";
            retval += "G0 " + FirstAxis + Reader.CommaToDot(GetXRapidPos()) + " ";
            string Y0Code = GetY0IfTurnMachWithY();
            if(Y0Code!="")
                retval += Y0Code+" ";
            return retval;
        }

        /// <summary>
        /// Places the rapid X one retract distance beyond XSTART: outward for an external thread
        /// and inward for an internal one. With XSTART 20 and M empty, this gives 22 or 18; with M
        /// = 3, it gives 23 or 17.
        /// </summary>
        string GetXRapidPos()
        {
            double xStart = Reader.ToDoubleFromString(WindowInput[EAddresses.XSTART.ToString()].NCValue);
            double xEnd = Reader.ToDoubleFromString(WindowInput["X"].NCValue);
            double retract = 2;
            if (WindowInput["M"].NCValue != "")
                retract = Reader.ToDoubleFromString(WindowInput["M"].NCValue);
            double xRapida = 0 ;
            if (GetThreadisExternal())
                xRapida = xStart + retract;
            else
                xRapida = xStart - retract;

            return xRapida.ToString();

        }

        /// <summary>
        /// Both lines open with "G76", the mill-turn code and a space. The first line carries P, Q
        /// and an optional R; the second carries the X and Z words, Q first cut, P depth, optional
        /// R taper and the feed word.
        /// </summary>
        string GetThreadCode()
        {
            string retval = "";
            string G76_1 = "G76" + GetMillTurnCode() + " ";
            retval += G76_1;
            // P joins three two-character fields in the order NrOfFinishing, ValOfChamf, tool
            // angle. For example, 1, empty and 60 give P010060.
            retval += "P" + MakeItTwoChar(GetNCValue(EAddresses.NrOfFinishing.ToString())) + MakeItTwoChar(GetNCValue(EAddresses.ValOfChamf.ToString())) + MakeItTwoChar(GetNCValue(ToolAddresses.Angle.ToString())) + " ";
            retval += "Q" + GetNCValue(EAddresses.MinDepthOfCut.ToString()) + " ";
            if (GetNCValue(EAddresses.ValOfFinish.ToString()) != "")
                retval += "R" + GetNCValue(EAddresses.ValOfFinish.ToString());
            retval += "\r\n";
            retval += G76_1;
            retval +=  GetNCWordWithSpace("X") + GetNCWordWithSpace("Z");
            retval += "Q" + GetNCValue(EAddresses.FirstCut.ToString())+" ";
            retval +="P" + GetNCValue(EAddresses.DepthOfThread.ToString()) + " ";
            if (GetNCValue(EAddresses.Taper.ToString()) != "")
                retval += "R" + GetNCValue(EAddresses.Taper.ToString()) + " ";
            retval += Feedrate();
            retval += "\r\n";
            return retval;
        }

        /// <summary>
        /// Pads on the left to two characters: "" gives "00" and "5" gives "05". Text of two or
        /// more characters is returned unchanged.
        /// </summary>
        string MakeItTwoChar(string v)
        {
            if (v.Length == 0)
                return "00";
            if (v.Length == 1)
                return "0" + v;
            return v;
        }
    }
}
