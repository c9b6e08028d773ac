using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using Xunit;

namespace Panel.Tests.SELRADORTests
{
    /// <summary>
    /// Drilling inputs checked as the operation list checks them, on a mill channel of the kernel
    /// stand-in (as ProgramTests opens it).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class CamFindsBTests : IDisposable
    {
        readonly string log = Path.Combine(Path.GetTempPath(), "selrador_b_" + Guid.NewGuid().ToString("N") + ".log");
        readonly bool rtBefore = TelmeDor.Config.RT_OK, demoBefore = TelmeDor.Config.DemoMode;

        public CamFindsBTests()
        {
            ProgramTests.OpenKernel(log, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
            TelmeDor.Config.DemoMode = false;
        }

        public void Dispose()
        {
            TelmeDor.Config.RT_OK = rtBefore;
            TelmeDor.Config.DemoMode = demoBefore;
            MachineData.ClearAXSDatalist();
            VELRETORInternal.Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        static List<string> Params(params string[] av)
        {
            var r = new NCCodeRader();
            var l = new List<string>();
            for (int i = 0; i < av.Length; i += 2) l.Add(r.CreateParam(av[i], av[i + 1]));
            return l;
        }

        // A dwell of 0 typed for plain drilling (G81) is refused there; switched to peck drilling
        // (G83), which hides the dwell and never writes it, the drilling is valid again.
        [Fact]
        public void PeckDrillingIgnoresTheHiddenDwell()
        {
            var main = new lorleToMainData();
            main.boxData.opListData.LoadPostProcessor();
            main.boxData.opListData.AddStartItems();
            var drill = ProgramTests.Add(main, "DrillingOperation");
            var type = typeof(OperationListData).Assembly.GetType("SELRADOR.SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput", true);
            var panel = drill.InputPanelList.First(p => p.GetType() == type);

            drill.SetWindowValuesThisPanel(type, Params("Type", "G81", "Tool", "3", "Spindle", "2000", "Feed", "120", "R", "2", "Z", "-12", "P", "0"), "", false);
            Assert.False(panel.ValidateNCCode());

            drill.SetWindowValuesThisPanel(type, Params("Type", "G83", "Q", "2", "E", "1"), "", false);
            Assert.True(panel.ValidateNCCode());
        }
    }
}
