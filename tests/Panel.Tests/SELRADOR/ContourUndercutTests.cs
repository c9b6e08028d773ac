using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELRADOR.Forms;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.Operations;
using Xunit;
using Xunit.Abstractions;

namespace Panel.Tests.SELRADORTests
{
    /// <summary>
    /// The DIN button of the turning contour panel, as the CAM screen joins it: the type question
    /// answered DIN 76, the dialog answered with a row (as the operator picks it), and the undercut
    /// lands in the contour as new points after the selected one.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ContourUndercutTests : IDisposable
    {
        readonly ITestOutputHelper output;
        readonly string log = Path.Combine(Path.GetTempPath(), "selrador_" + Guid.NewGuid().ToString("N") + ".log");
        readonly bool rtBefore = TelmeDor.Config.RT_OK;

        public ContourUndercutTests(ITestOutputHelper o)
        {
            output = o;
            ProgramTests.OpenKernel(log, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
            // a lathe channel 1 with X and Z = axes 0 and 1
            string[] names = { "X", "Z" };
            for (int i = 0; i < 2; i++)
            {
                AlnoTo.Parameters.Params.Axis[i] = AlnoTo.Parameters.Params.Axis[i] ?? new AlnoTo.Parameters.Params.Ax();
                AlnoTo.Parameters.Params.Axis[i].Name = AlnoTo.Parameters.Params.Axis[i].DispName1 = names[i];
            }
            AlnoTo.Parameters.Params.Channel[0].AxBaseX = 0;
            AlnoTo.Parameters.Params.Channel[0].AxBaseY = -1;
            AlnoTo.Parameters.Params.Channel[0].AxBaseZ = 1;
            AlnoTo.Measure.Axes.InitVariablesOnly();
            AlnoTo.Measure.Axes.AxData[0].Visible = AlnoTo.Measure.Axes.AxData[1].Visible = true;
            AlnoTo.Channel.Positions.InitVariablesOnly();
            AlnoTo.Channel.Positions.ChannelAxisList.Clear();
            AlnoTo.Channel.Positions.ChannelAxisList.Add(new List<int> { 0, 1 });
            AlnoTo.Channel.Positions.ChannelAxisOriginList.Clear();
            AlnoTo.Channel.Positions.ChannelAxisOriginList.Add(new List<int> { 0, 1 });
            MachineData.ClearAXSDatalist();
        }

        public void Dispose()
        {
            TelmeDor.Config.RT_OK = rtBefore;
            MachineData.ClearAXSDatalist();
            AlnoTo.Channel.Positions.ChannelAxisList.Clear();
            AlnoTo.Channel.Positions.ChannelAxisOriginList.Clear();
            VELRETORInternal.Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        /// <summary>Answers the first undercut dialog that shows, with the row whose column col reads text.</summary>
        sealed class DinAnswerer : IDisposable
        {
            readonly Timer timer = new Timer();
            public DatalistFormBase Answered;

            public DinAnswerer(int col, string text)
            {
                // Mono ties the timer to this thread's message queue
                using (Control queue = new Control())
                    Assert.NotEqual(IntPtr.Zero, queue.Handle);
                for (int i = 0; i < 10; i++)
                    Application.DoEvents();
                DateTime since = DateTime.UtcNow;
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToArray())
                    {
                        if (Answered == null && (f is DIN76Form || f is DIN509Form))
                        {
                            Answered = (DatalistFormBase)f;
                            UndercutTests.ChooseRowAndOk(Answered, col, text);
                        }
                        else if (DateTime.UtcNow - since > TimeSpan.FromSeconds(30))
                            f.Close();
                    }
                };
                timer.Start();
            }

            public void Dispose() { timer.Dispose(); }
        }

        static List<string> Points(SELRADOR.SubOpData.SubOpDataBase panel) =>
            panel.GetWindowLine().Where(l => l.StartsWith("BTN")).ToList();

        // A shaft of diameter 20 from Z0 to Z-20, its end point selected: the DIN 76 undercut of M20
        // (the dialog's row d = 20) is added after that point and ends where the dialog's lines end
        // (an arc to X18.8 Z-28.7).
        [Fact]
        public void Din76ButtonAddsTheUndercutToTheTurningContour()
        {
            var main = new lorleToMainData();
            var list = main.boxData.opListData;
            list.LoadPostProcessor();
            list.AddStartItems();
            list.AddNewItem(typeof(OperationBase).Assembly.GetType("SELRADOR.Operations.TurningContourOperation", true), -1, "", null, true, "", "");
            OperationBase op = null;
            for (int i = 0; i < list.OperationsCount(); i++)
                if (list.GetThisOperation(i).myOperation.GetType().Name == "TurningContourOperation")
                    op = list.GetThisOperation(i).myOperation;
            var contour = op.InputPanelList.OfType<SELRADOR.SubOpData.ContourPanelInputlistItem.ContourPanelInput>().Single();
            var r = new NCCodeRader();
            contour.SetWindowInputs(new List<string> {
                "BTNStartPoint " + r.CreateParam("Line", "G1") + r.CreateParam("X", "20") + r.CreateParam("Y", "0"),
                "BTN1 " + r.CreateParam("Line", "G1") + r.CreateParam("X", "20") + r.CreateParam("Y", "-20") }, 0, 1, "");
            List<string> before = Points(contour);

            // the screen asks DIN 509 (OK) or DIN 76 (No)
            main.CallWantToSaveEventBtnsValue += delegate (object s, EventArgs e, ref DialogresultData.VELRETORDialogResultData answer, string p, string h, TelmeDor.VELRETORMessageBoxButtons b, string b1, string b2, string b3)
            {
                answer = DialogresultData.VELRETORDialogResultData.No;
            };
            using (var dialog = new DinAnswerer(1, "20"))
            {
                contour.GetWindowInputList().OfType<InputDataButton>().Single(b => b.Address == "DINImport").ClickBtnClick();
                Assert.IsType<DIN76Form>(dialog.Answered);
                bool corner = false;
                List<string> undercut = ((DIN76Form)dialog.Answered).CalcDin76(20, -20, ref corner);
                List<string> after = Points(contour);
                output.WriteLine(string.Join("\n", undercut) + "\n--\n" + string.Join("\n", after));
                Assert.Equal(before, after.Take(before.Count));
                // each move of the dialog becomes a point (a rounded corner a line and its arc) ending where the move ends
                List<string> added = after.Skip(before.Count).ToList();
                Assert.Equal(undercut.Count + undercut.Count(m => m.Contains(",R")), added.Count);
                foreach (string move in undercut.Where(m => !m.Contains(",R")))
                {
                    var end = System.Text.RegularExpressions.Regex.Match(move, @"Z(\S+) X(\S+)");
                    Assert.Contains(added, p => p.Contains(" X=\"" + end.Groups[2].Value + "\" Y=\"" + end.Groups[1].Value + "\""));
                }
                Assert.Contains("Line=\"G2\" X=\"18.8\" Y=\"-28.7\"", added.Last());
            }
        }

        // Rapid approach axes "X first" on the turning contour's finishing panel: the move to the
        // rapid position X100 Z5 goes X first, then Z.
        [Fact]
        public void RapidApproachXFirstMovesXBeforeZ()
        {
            var main = new lorleToMainData();
            main.boxData.opListData.LoadPostProcessor();
            main.boxData.opListData.AddStartItems();
            var op = ProgramTests.Add(main, "TurningContourOperation");
            var finish = op.InputPanelList.Last(p => p.GetWindowInputList().Any(i => i.Address == "RapidMovementType"));
            op.SetWindowValuesThisPanel(finish.GetType(), new List<string> { new NCCodeRader().CreateParam("RapidMovementType", "XFirst") }, "", false);
            var pos = new List<CNCWord> { new CNCWord { Address = "X", Value = "100" }, new CNCWord { Address = "Z", Value = "5" } };
            Assert.Equal("G0 X100\r\nG0 Z5\r\n", finish.GetRapidPos(pos));
        }
    }
}
