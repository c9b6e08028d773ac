using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using Xunit;

namespace Panel.Tests.SELRADORTests
{
    /// <summary>
    /// The CAM screen as the main window holds it, on a mill channel of the kernel stand-in (which
    /// answers no options: the licence and machine-model checks refuse as they would).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ScreenTests : IDisposable
    {
        readonly string log = Path.Combine(Path.GetTempPath(), "selrador_" + Guid.NewGuid().ToString("N") + ".log");
        readonly bool rtBefore = TelmeDor.Config.RT_OK;

        public ScreenTests()
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            VELRETORInternal.Interface.Close();
            VELRETORInternal.Interface.Init();
            AlnoTo.Parameters.Params.InitVariablesOnly();
            AlnoTo.Parameters.Params.Channel[0] = AlnoTo.Parameters.Params.Channel[0] ?? new AlnoTo.Parameters.Params.Ch();
            AlnoTo.Parameters.Params.Channel[0].Type = AlnoTo.Parameters.Params.FormTypeEnum.Mill;
            AlnoTo.Parameters.Params.Channel[0].MechanicalType = 0;
            TelmeDor.Config.RT_OK = true;
        }

        public void Dispose()
        {
            TelmeDor.Config.RT_OK = rtBefore;
            MachineData.ClearAXSDatalist();
            VELRETORInternal.Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        // Opened from the main window (Program > CAM), the screen's load puts the start items (Start stock,
        // END) into its operation list once.
        [Fact]
        public void OpenedScreenHoldsTheStartItemsOnce()
        {
            using (var shell = new TORTADEX.SoftKeyForm())
            {
                shell.Show();
                TelmeDor.Config.RT_OK = true;
                var screen = (SELRADOR.lorleToSmartDialog)shell.OpenScreen(TelmeDor.FormClassEnum.lorleTo, "", -1, -1, true);
                Application.DoEvents();
                var main = (lorleToMain)typeof(SELRADOR.lorleToSmartDialog).GetField("myNCTuc1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
                var data = (lorleToMainData)typeof(lorleToMain).GetField("mainData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
                var list = data.boxData.opListData;
                var ops = Enumerable.Range(0, list.OperationsCount()).Select(i => list.GetThisOperation(i).myOperation.GetType().Name).ToList();
                Assert.Equal(new[] { "StartOperation", "EndOperation" }, ops);
                Assert.False(screen.machmodelEnabled);
                shell.CloseReally();
            }
        }
    }
}
