using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.PLC;
using AlnoTo.Direct.Parameters;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.AlnoToTests
{
    /// <summary>
    /// AlnoTo's transfer layer against the kernel stand-in (stubs/kernel/libNCTpthreadIO.so beside the
    /// assemblies): each request must reach the kernel through Interface and its channel handler, and
    /// show in the stand-in's log (KERNEL_STANDIN_LOG).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class KernelLinkTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test writes to a fresh, uniquely
        /// named file and never reads another test's lines.
        /// </summary>
        readonly string log = Path.Combine(Path.GetTempPath(), "alnoto_kernel_" + Guid.NewGuid().ToString("N") + ".log");

        public KernelLinkTests()
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            // Closing here drops any connection left by an earlier test;
            // TransferWhileNotConnectedFailsWithoutReachingTheKernel depends on Connected being
            // false at this point.
            Interface.Close();
        }

        public void Dispose()
        {
            // The connection is closed before the variable is cleared and the log removed;
            // File.Delete does not throw when no request was ever logged and the file does not
            // exist.
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        /// <summary>
        /// Returns the log lines whose first space-separated field equals methodId; for example
        /// "71102 2 1 12.5" matches 71102. A missing log gives an empty array, which lets
        /// Assert.Empty show that nothing reached the kernel.
        /// </summary>
        string[] Requests(uint methodId)
        {
            if (!File.Exists(log))
                return new string[0];
            return File.ReadAllLines(log).Where(l => l.Split(' ')[0] == methodId.ToString()).ToArray();
        }

        [Fact]
        public void InitOpensTheChannelsAndRegistersTheProcess()
        {
            Assert.True(Interface.Init());
            Assert.True(Interface.Connected);
            Assert.Equal(CommInterface.eLoadSt.Loaded, Interface.LoadState);
            // 9901001 is the registration request, and its line must carry the current process id
            // after a space.
            string reg = Assert.Single(Requests(9901001));
            Assert.Contains(" " + System.Diagnostics.Process.GetCurrentProcess().Id, reg);
        }

        [Fact]
        public void WorkOffsetIsSentAndReadBack()
        {
            Assert.True(Interface.Init());
            Assert.Equal(0, WorkOffsets.Set_Offset(2, 1, 12.5));
            Assert.Equal("71102 2 1 12.5", Assert.Single(Requests(71102)).Trim());

            double value = 12.5;
            Assert.Equal(0, WorkOffsets.Get_Offset(2, 1, ref value));
            Assert.Single(Requests(71101));
            Assert.Equal(12.5, value);
        }

        [Fact]
        public void ToolOffsetIsSentAndReadBack()
        {
            Assert.True(Interface.Init());
            Assert.Equal(0, ToolCompMill.SetLGeom(0, 7, 101.25));
            Assert.Contains("101.25", Assert.Single(Requests(71202)));

            double value = 0;
            Assert.Equal(0, ToolCompMill.GetLGeom(0, 7, ref value));
            Assert.StartsWith("71201 0 7", Assert.Single(Requests(71201)));
        }

        [Fact]
        public void PlcRegisterIsSentAndReadBack()
        {
            Assert.True(Interface.Init());
            // 4711 is sent as the register value and must show in the log unchanged after register
            // 300.
            Assert.Equal(0, Registers.PlcSetReg(300, 4711));
            Assert.Equal("30204 300 4711", Assert.Single(Requests(30204)).Trim());

            int value = -1;
            Assert.Equal(0, Registers.PlcGetReg(300, ref value));
            Assert.StartsWith("30208 300", Assert.Single(Requests(30208)));
            Assert.Equal(0, value);
        }

        [Fact]
        public void EtherCatStateRequestCarriesTheStateAndTheErrorClear()
        {
            Assert.True(Interface.Init());
            AlnoTo.Direct.EtherCAT.State.SetStatus(AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_PreOp, true);
            // The state goes as 5 and the true error-clear flag goes as 1.
            Assert.Equal("50104 5 1", Assert.Single(Requests(50104)).Trim());
        }

        [Fact]
        public void PalletCartPlaceGetsItsPalletRow()
        {
            Assert.True(Interface.Init());
            Assert.Equal(0, AlnoTo.Direct.PalletManagement.PalletCart.setPalletCart_RowId(1, 3, 7, true));
            // The final true is logged as 1.
            Assert.Equal("110313 1 3 7 1", Assert.Single(Requests(110313)).Trim());
        }

        [Fact]
        public void ParameterIsSentAndReadBack()
        {
            Assert.True(Interface.Init());
            Assert.Equal(0, Params.SetDouble(1337, 2, Params.ePrmCaller.HMI, 0.75));
            // Params.ePrmCaller.HMI goes as 8 in this request; in the read below, ePrmSrc.Machine
            // goes as 2.
            Assert.StartsWith("20108 1337 2 8 0.75", Assert.Single(Requests(20108)));

            double value = -1;
            Assert.Equal(0, Params.GetDouble(1337, 2, Params.ePrmSrc.Machine, ref value));
            Assert.StartsWith("20105 1337 2 2", Assert.Single(Requests(20105)));
        }

        [Fact]
        public void MacroVariableIsSentAndReadBack()
        {
            Assert.True(Interface.Init());
            Assert.Equal(0, MacroVariables.SetMacroGlobalVar(500, 0, 3.5, 0));
            Assert.StartsWith("70404 500 0 3.5", Assert.Single(Requests(70404)));

            double value = -1;
            byte isNull = 1;
            Assert.Equal(0, MacroVariables.GetMacroGlobalVar(500, 0, ref value, ref isNull));
            Assert.StartsWith("70403 500 0", Assert.Single(Requests(70403)));
        }

        [Fact]
        public void AWorkOffsetChangeShowsTheNewOffsetWhenItsEventFires()
        {
            Assert.True(Interface.Init());
            // The static channel flags and modal fields are saved before they are changed, so the
            // finally block can restore them for the tests that follow.
            AlnoTo.Parameters.Params.InitVariablesOnly();
            bool usedBefore = AlnoTo.Parameters.Params.ArrayChannelsUsed[0];
            AlnoTo.Parameters.Params.ArrayChannelsUsed[0] = true;
            AlnoTo.Channel.ModalInfo.Init();
            int groupBefore = AlnoTo.Channel.ModalInfo.Ggroup[0, 14];
            string idBefore = AlnoTo.Channel.ModalInfo.WorkOffsetID[0], nameBefore = AlnoTo.Channel.ModalInfo.WorkOffsetName[0];
            string shown = null;
            // The handler copies WorkOffsetID[0] at the moment the event fires for channel 0 and
            // group 14, so the first assertion below checks that the ID is already updated when
            // handlers run, not only afterwards.
            AlnoTo.Channel.ModalInfo.EventGCodeDelegate onGCode = (ch, group, value, e) => { if (ch == 0 && group == 14) shown = AlnoTo.Channel.ModalInfo.WorkOffsetID[0]; };
            AlnoTo.Channel.ModalInfo.EventGCode += onGCode;
            try
            {
                State.ChGCode gCodes = new State.ChGCode();
                gCodes.Init();
                gCodes.GGroup[14] = 54;                     // G54 active
                // The first refresh sets group 14 to 54, so that the second refresh is a change
                // from 54 to 55.
                AlnoTo.Channel.ModalInfo.RefreshGCoce(0, gCodes);
                gCodes.GGroup[14] = 55;                     // the program switches to G55
                AlnoTo.Channel.ModalInfo.RefreshGCoce(0, gCodes);

                Assert.Equal("G55", shown);
                Assert.Equal("G55", AlnoTo.Channel.ModalInfo.WorkOffsetID[0]);
            }
            finally
            {
                AlnoTo.Channel.ModalInfo.EventGCode -= onGCode;
                AlnoTo.Channel.ModalInfo.Ggroup[0, 14] = groupBefore;
                AlnoTo.Channel.ModalInfo.WorkOffsetID[0] = idBefore;
                AlnoTo.Channel.ModalInfo.WorkOffsetName[0] = nameBefore;
                AlnoTo.Parameters.Params.ArrayChannelsUsed[0] = usedBefore;
            }
        }

        [Fact]
        public void ProgramSearchCarriesItsIterationNumber()
        {
            Assert.True(Interface.Init());
            Assert.Equal(0, BlockSearch.SetProgramSearch(0, 1, "O1000.nc", 0, 0, 300));
            // The file name goes in quotes, and the iteration number 300 is the last field.
            Assert.Equal("70801 0 1 \"O1000.nc\" 0 0 300", Assert.Single(Requests(70801)).Trim());
        }

        [Fact]
        public void NvramReadAsksForItsRequestAndElementLength()
        {
            Assert.True(Interface.Init());
            AlnoTo.Direct.Common.State.eResultVal result = new AlnoTo.Direct.Common.State.eResultVal();
            AlnoTo.Direct.Service.NVRAM.GetRequestState(7, ref result);
            Assert.Equal("90704 7", Assert.Single(Requests(90704)).Trim());

            int[] data = new int[2];
            byte[] crc = new byte[2];
            AlnoTo.Direct.Service.NVRAM.GetData(7, 0, 2, ref data, ref crc);
            // The final 4 is the element length, the byte size of an int in data.
            Assert.Equal("90705 7 0 2 4", Assert.Single(Requests(90705)).Trim());
        }

        [Fact]
        public void LatheHolderPartValueIsSentAndTheKernelsReturnRead()
        {
            Assert.True(Interface.Init());
            Assert.Equal(0, ToolHolderLathe.SetLathePartData(0, 1, ToolHolderLathe.eToolHolderPartItem.HolderHeight, 12.5));
            Assert.Equal("71806 0 1 0 12.5", Assert.Single(Requests(71806)).Trim());
            double value = -1;
            Assert.Equal(0, ToolHolderLathe.GetLathePartData(0, 1, ToolHolderLathe.eToolHolderPartItem.HolderHeight, ref value));
            Assert.Equal("71805 0 1 0", Assert.Single(Requests(71805)).Trim());      // the height is asked for, not sent
        }

        [Fact]
        public void ToolNicknameIsAskedForNotSent()
        {
            Assert.True(Interface.Init());
            string nickname = "old";
            AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_NickName(5, ref nickname);
            Assert.Equal("80104 5", Assert.Single(Requests(80104)).Trim());       // only the row goes in; the name comes back
        }

        [Fact]
        public void ToolRowUserDoubleIsAskedForNotSent()
        {
            Assert.True(Interface.Init());
            double value = 1.5;
            AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_UserDouble(5, 2, ref value);
            Assert.Equal("80118 5 2", Assert.Single(Requests(80118)).Trim());     // the row and index go in; the value comes back
        }

        [Fact]
        public void ToolRowUserDoubleIsSentWholeAndTheCuttingEdgeReturnRead()
        {
            Assert.True(Interface.Init());
            Assert.Equal(0, AlnoTo.Direct.ToolManagement.ToolTable.setToolRow_UserDouble(5, 2, 1.5, true));
            Assert.Equal("80136 5 2 1.5 1", Assert.Single(Requests(80136)).Trim());     // the row, the index, all 8 bytes of the value, the mutex flag
            // Only the return code of this second call is checked; its log line is not examined.
            Assert.Equal(0, AlnoTo.Direct.ToolManagement.ToolTable.setToolRow_CuttingEdge(5, AlnoTo.Direct.ToolManagement.ToolTable.eCuttingEdgeModCmd.AddNew, 2, 1, true));
        }

        [Fact]
        public void TraceRecordIsAskedForNotSent()
        {
            Assert.True(Interface.Init());
            int time = 0;
            string name = "";
            double p1 = 0, p2 = 0;
            AlnoTo.Direct.Development.Trace.GetRec(3, ref time, ref name, ref p1, ref p2);
            Assert.Equal("100206 3", Assert.Single(Requests(100206)).Trim());     // only the record's index goes in
        }

        [Fact]
        public void ProgramIntdDataCarriesItsLastToolChangeFlag()
        {
            Assert.True(Interface.Init());
            string file = "";
            int ptr = 0, len = 0, iter = 0;
            Assert.Equal(0, BlockSearch.GetProgramIntdData(0, 3, true, ref file, ref ptr, ref len, ref iter));
            // The true last-tool-change flag is logged as 1.
            Assert.Equal("70808 0 3 1", Assert.Single(Requests(70808)).Trim());
        }

        [Fact]
        public void LanguageChangeHandlersReadTheNewLanguage()
        {
            // This test does not connect; the old culture is saved and put back, because Culture
            // is shared by every test.
            System.Globalization.CultureInfo before = AlnoTo.Language.Culture, seen = null;
            EventHandler onChange = (s, e) => seen = AlnoTo.Language.Culture;
            AlnoTo.LanguageManager.LanguageChanged += onChange;
            try
            {
                AlnoTo.LanguageManager.SetLanguage("de-DE");
                // seen is null unless the handler ran, so a missing event fails the test here as
                // well.
                Assert.Equal("de-DE", seen == null ? null : seen.Name);
            }
            finally
            {
                AlnoTo.LanguageManager.LanguageChanged -= onChange;
                AlnoTo.Language.Culture = before;
            }
        }

        [Fact]
        public void TransferWhileNotConnectedFailsWithoutReachingTheKernel()
        {
            // Nothing has called Init since the constructor's Close, so the transfer returns -1
            // and must leave no line in the log.
            Assert.False(Interface.Connected);
            Assert.Equal(-1, WorkOffsets.Set_Offset(2, 1, 12.5));
            Assert.Empty(Requests(71102));
        }

        [Fact]
        public void TransferTimesAreMeasuredWhileMeasureIsOn()
        {
            Assert.True(Interface.Init());
            Interface.MeasureEnable = true;         // as the real-time page turns it on and resets min and max (Watch shows them)
            // The minimum is set high and the maximum to 0, so the first measured time replaces
            // both.
            Interface.TimMinVal = 9999999;
            Interface.TimMaxVal = 0;
            double value = 0;
            WorkOffsets.Get_Offset(2, 1, ref value);
            WorkOffsets.Get_Offset(2, 2, ref value);
            Interface.MeasureEnable = false;

            // The lower bound of double.Epsilon requires a time strictly above zero, which shows
            // that a measurement was actually taken.
            Assert.InRange(Interface.TimMaxVal, double.Epsilon, 1e6);       // microseconds
            Assert.InRange(Interface.TimMinVal, double.Epsilon, Interface.TimMaxVal);
        }

        [Fact]
        public void WatchShowsTheTimesOfTheStatusRefreshWhileMeasureIsOn()
        {
            Assert.True(Interface.Init());
            // Unlike the test above, the reset here comes before measuring is turned on, in the
            // order the real-time page uses.
            Interface.TimMinVal = 9999999;          // the real-time page's reset, then its first activation
            Interface.TimMaxVal = 0;
            Interface.MeasureEnable = true;
            State.tChState st = new State.tChState();
            State.GetChState(1, ref st);            // the status channel, as the refresh thread reads it
            Interface.MeasureEnable = false;

            Assert.InRange(Interface.TimMaxVal, double.Epsilon, 1e6);
            Assert.InRange(Interface.TimMinVal, double.Epsilon, Interface.TimMaxVal);
        }
    }
}
