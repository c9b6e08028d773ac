using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using TelmeDor;
using Xunit;

namespace Panel.Tests.SELRADORTests
{
    /// <summary>
    /// Reading a panel's tag line back, and Open's question to save the unsaved changes, on a mill
    /// channel of the kernel stand-in.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class CamFindsATests : IDisposable
    {
        readonly string log = Path.Combine(Path.GetTempPath(), "selrador_" + Guid.NewGuid().ToString("N") + ".log");
        readonly string file = Path.Combine(Path.GetTempPath(), "part_" + Guid.NewGuid().ToString("N") + ".my.nct");
        readonly bool rtBefore = TelmeDor.Config.RT_OK, demoBefore = TelmeDor.Config.DemoMode;

        public CamFindsATests()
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
            File.Delete(file);
        }

        static lorleToMainData NewList(params string[] opTypes)
        {
            var main = new lorleToMainData();
            main.boxData.opListData.LoadPostProcessor();
            main.boxData.opListData.AddStartItems();
            foreach (string opType in opTypes)
                ProgramTests.Add(main, opType);
            return main;
        }

        static List<string> Ops(lorleToMainData main) =>
            Enumerable.Range(0, main.boxData.opListData.OperationsCount()).Select(i => main.boxData.opListData.GetThisOperation(i).myOperation.GetType().Name).ToList();

        // A panel's start tag as the program writes it, read between two line ids: its parameters
        // come by name and the tag's own name under Oper.
        [Fact]
        public void TagLineBetweenTheIdsIsReadByItsParameters()
        {
            var code = new List<string> { "G0 X0", "(<Pattern Id=\"1\" Name=\"Two holes\">)", "(</Pattern>)" };
            string e = "";
            var words = new NCCodeRader().BuildNCWordList(code, 0, 2, "Pattern", ref e);
            Assert.Equal(new[] { "Id=1", "Name=Two holes", "Oper=Pattern" }, words.Select(w => w.Address + "=" + w.Value));
        }

        // Open with unsaved changes and no file edited (as a new water-jet program is): Yes to the
        // save question has no file to write to, so the open stops and the changes stay, unsaved.
        [Fact]
        public void YesToSaveWithNoFileEditedKeepsTheChanges()
        {
            NewList("FaceOperation").exportNCCode(file, false);
            var main = NewList("PocketOperation");
            main.boxData.opListData.BNoSaved = true;
            main.CallWantToSaveEventValue += (object s, EventArgs a, ref DialogresultData.VELRETORDialogResultData answer, string path, string header, VELRETORMessageBoxButtons buttons) =>
                answer = DialogresultData.VELRETORDialogResultData.Yes;

            string toOpen = file;
            bool isNew = false, error = false, cancelled = false;
            main.OpenFile(ref toOpen, ref isNew, true, ref error, ref cancelled);

            Assert.True(cancelled, "the open went on");
            Assert.True(main.boxData.opListData.BNoSaved, "the changes count as saved");
            Assert.Equal(new[] { "StartOperation", "PocketOperation", "EndOperation" }, Ops(main));
        }
    }
}
