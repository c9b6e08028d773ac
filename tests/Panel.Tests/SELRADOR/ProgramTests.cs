using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.Operations;
using Xunit;
using Xunit.Abstractions;

namespace Panel.Tests.SELRADORTests
{
    /// <summary>
    /// A CAM program of a face, a pocket and a drilling step, built through the operation list as
    /// lorleToMain builds it (operations created by type, inputs set on their panels), on a mill
    /// channel of the kernel stand-in (which answers no options: no licence).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ProgramTests : IDisposable
    {
        readonly ITestOutputHelper output;
        readonly string log = Path.Combine(Path.GetTempPath(), "selrador_" + Guid.NewGuid().ToString("N") + ".log");
        readonly string file = Path.Combine(Path.GetTempPath(), "part_" + Guid.NewGuid().ToString("N") + ".my.nct");
        readonly bool rtBefore = TelmeDor.Config.RT_OK, demoBefore = TelmeDor.Config.DemoMode;

        public ProgramTests(ITestOutputHelper o)
        {
            output = o;
            OpenKernel(log, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
            TelmeDor.Config.DemoMode = false;
        }

        /// <summary>The kernel stand-in (logging to log) with channel 1 of the given type, its real-time part up.</summary>
        internal static void OpenKernel(string log, AlnoTo.Parameters.Params.FormTypeEnum type)
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            VELRETORInternal.Interface.Close();
            VELRETORInternal.Interface.Init();
            AlnoTo.Parameters.Params.InitVariablesOnly();
            AlnoTo.Parameters.Params.Channel[0] = AlnoTo.Parameters.Params.Channel[0] ?? new AlnoTo.Parameters.Params.Ch();
            AlnoTo.Parameters.Params.Channel[0].Type = type;
            AlnoTo.Parameters.Params.Channel[0].MechanicalType = 0;
            TelmeDor.Config.RT_OK = true;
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

        static Type T(string name) => typeof(OperationListData).Assembly.GetType("SELRADOR." + name, true);

        static List<string> Params(params string[] av)
        {
            var r = new NCCodeRader();
            var l = new List<string>();
            for (int i = 0; i < av.Length; i += 2) l.Add(r.CreateParam(av[i], av[i + 1]));
            return l;
        }

        internal static OperationBase Add(lorleToMainData main, string opType)
        {
            var list = main.boxData.opListData;
            list.AddNewItem(T("Operations." + opType), -1, "", null, true, "", "");
            for (int i = 0; i < list.OperationsCount(); i++)
                if (list.GetThisOperation(i).myOperation.GetType().Name == opType)
                    return list.GetThisOperation(i).myOperation;
            return null;
        }

        static OperationBase Op(lorleToMainData main, string opType)
        {
            var list = main.boxData.opListData;
            for (int i = 0; i < list.OperationsCount(); i++)
                if (list.GetThisOperation(i).myOperation.GetType().Name == opType)
                    return list.GetThisOperation(i).myOperation;
            return null;
        }

        static lorleToMainData NewProgram()
        {
            var main = new lorleToMainData();
            main.boxData.opListData.LoadPostProcessor();
            main.boxData.opListData.AddStartItems();
            var face = Add(main, "FaceOperation");
            face.SetWindowValuesThisPanel(T("SubOpData.GeometryPanelInput"), Params("Type", "G1410", "U", "60", "V", "40", "X", "0", "Y", "0", "workPlane", "0", "bottomPoint", "-1"), "", false);
            face.SetWindowValuesThisPanel(T("SubOpData.FacePanelInputListItem.FacePanelInput"), Params("Tool", "1", "Spindle", "2000", "Feed", "800", "C", "70"), "", false);
            var pocket = Add(main, "PocketOperation");
            pocket.SetWindowValuesThisPanel(T("SubOpData.GeometryPanelInput"), Params("U", "40", "V", "30", "R", "5", "bottomPoint", "-6"), "", false);
            var drill = Add(main, "DrillingOperation");
            drill.SetWindowValuesThisPanel(T("SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput"), Params("Tool", "3", "Feed", "120", "R", "2", "Z", "-12"), "", false);
            drill.SetWindowValuesThisPanel(T("SubOpData.PatternPanelInput"), Params("Pt1", "10;5", "Pt2", "30;5"), "", false);
            return main;
        }

        static string Generate(OperationBase op, string nextOpFirstTool = "")
        {
            var sp = new List<SubPanelNCCode>();
            var gen = new GenerateNCData(new SortedList<string, double>(), nextOpFirstTool, new List<CNCWord>(), "", new CNCWord(), ref sp, null,
                                         new ToolProbeNCCode("", "", "", false, false, false),
                                         new SortedList<string, List<SELRADOR.SubOpData.Patterns.PatternPositions>>(), false, "", null, false, false);
            return op.GenerateNCCode(gen);
        }

        static List<string> Lines(string nc) => nc.Split(new[] { "\r\n" }, StringSplitOptions.None).Select(l => l.Trim()).ToList();

        // The window data (inputs in comment tags) without the unused thread-milling panel of the
        // drilling step: with its blank thread type, reopening refills its size list from that
        // type (none), so its "Standard" placeholder comes back empty.
        static string WindowData(string nc) =>
            System.Text.RegularExpressions.Regex.Replace(nc.Substring(nc.IndexOf("(<WindowData>)")),
                                                         @"\(<DrillThreadMill .*?\(</DrillThreadMill>\)", "", System.Text.RegularExpressions.RegexOptions.Singleline);

        // The kernel stand-in answers no CAM option and the temporary licence has run out (and the
        // network gives no date): the program holds the licence line, the demo alarm and M30 only.
        [Fact]
        public void ProgramWithoutLicenceHoldsOnlyTheDemoAlarm()
        {
            var main = NewProgram();
            string nc = "";
            Assert.True(main.GenerateNCcode(ref nc, true));
            output.WriteLine(nc);

            var lines = Lines(nc);
            int alarm = lines.FindIndex(l => l.StartsWith("#_ALM=("));
            Assert.True(alarm > 0);
            Assert.Equal("M30", lines.Skip(alarm + 1).First(l => l != ""));
            Assert.DoesNotContain(lines, l => l.StartsWith("G81") || l.StartsWith("G43") || l.StartsWith("#_MSG"));
        }

        // The drilling step writes its canned cycle from its inputs: the tool, the cycle stored with
        // G99 L0 (no positioning plane), one line a hole of the pattern, G80 and the coolant off.
        [Fact]
        public void DrillingWritesItsCycleFromItsInputs()
        {
            var drill = Op(NewProgram(), "DrillingOperation");
            var lines = Lines(Generate(drill));
            output.WriteLine(string.Join("\n", lines));

            Assert.Contains("T3 D3", lines.Select(l => System.Text.RegularExpressions.Regex.Replace(l, " +", " ")));
            int cycle = lines.IndexOf("G81 R2 Z-12 G99 L0");
            Assert.True(cycle > 0);
            Assert.Equal(new[] { "X10 Y5", "X30 Y5", "G80", "M9" }, lines.Skip(cycle + 1).Take(4));
        }

        // Drilling on a grid (Square, sub type Grid) of one row: the holes lie on that row.
        [Fact]
        public void GridOfOneRowDrillsOnThatRow()
        {
            var drill = Op(NewProgram(), "DrillingOperation");
            drill.SetWindowValuesThisPanel(T("SubOpData.PatternPanelInput"),
                Params("Type", "Grid", "SSPX", "0", "SSPY", "5", "HHoles", "3", "VHoles", "1", "SLengthX", "20", "SLengthY", "10"), "", false);
            var lines = Lines(Generate(drill));
            output.WriteLine(string.Join("\n", lines));

            int cycle = lines.IndexOf("G81 R2 Z-12 G99 L0");
            Assert.True(cycle > 0);
            Assert.Equal(new[] { "X0 Y5", "X10 Y5", "X20 Y5", "G80" }, lines.Skip(cycle + 1).Take(4));
        }

        // Drilling on free coordinates: "XI5 Y0", then "Y10". X came only incrementally, so the second
        // hole keeps X where the first left it (XI0).
        [Fact]
        public void CoordinateLineAfterAnIncrementalXKeepsX()
        {
            var drill = Op(NewProgram(), "DrillingOperation");
            drill.SetWindowValuesThisPanel(T("SubOpData.PatternPanelInput"), Params("Type", "Coordinates", "Coordinates", "XI5 Y0\r\nY10"), "", false);
            var lines = Lines(Generate(drill));
            output.WriteLine(string.Join("\n", lines));

            int cycle = lines.IndexOf("G81 R2 Z-12 G99 L0");
            Assert.True(cycle > 0);
            Assert.Equal(new[] { "XI5 Y0", "XI0 Y10", "G80" }, lines.Skip(cycle + 1).Take(3));
        }

        // On a machine that changes tools with M6 (bit 0 of N1338, here through the post
        // processor's unit-test switch), the face operation's tool call is T1 D1, M6, then the
        // next operation's first tool (T3 of the drilling) called ahead.
        [Fact]
        public void ToolChangeWithM6CallsTheNextTool()
        {
            bool testMode = MachineData.unitTestMode, m6 = MachineData.unitTestm6Value;
            MachineData.unitTestMode = true;
            MachineData.unitTestm6Value = true;
            try
            {
                var main = NewProgram();
                string next = Op(main, "DrillingOperation").GetFirstTool("");
                var lines = Lines(Generate(Op(main, "FaceOperation"), next)).Select(l => System.Text.RegularExpressions.Regex.Replace(l, " +", " ")).ToList();
                output.WriteLine(string.Join("\n", lines));

                int call = lines.IndexOf("T1 D1");
                Assert.True(call > 0);
                Assert.Equal(new[] { "M6", "T3" }, lines.Skip(call + 1).Take(2));
            }
            finally
            {
                MachineData.unitTestMode = testMode;
                MachineData.unitTestm6Value = m6;
            }
        }

        // Boring with G76 (the boring panel) and the tool turning M4: every hole line gets M4,
        // the cycle carries the shift Q.
        [Fact]
        public void BoringG76WithM4PutsM4OnEveryHole()
        {
            var drill = Op(NewProgram(), "DrillingOperation");
            drill.SetWindowValuesThisPanel(T("SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput"), Params("InputEnable", "False"), "", false);
            drill.SetWindowValuesThisPanel(T("SubOpData.DrillPanelInputListItem.DrillingBoringPanelInput"),
                Params("InputEnable", "True", "Type", "G76", "Tool", "5", "Feed", "60", "Rotation", "M4", "R", "1", "Z", "-8", "Q", "0.2"), "", false);
            var lines = Lines(Generate(drill));
            output.WriteLine(string.Join("\n", lines));

            int cycle = lines.IndexOf("G76 R1 Z-8 Q0.2 G99 L0");
            Assert.True(cycle > 0);
            Assert.Equal(new[] { "X10 Y5 M4", "X30 Y5 M4", "G80" }, lines.Skip(cycle + 1).Take(3));
            Assert.DoesNotContain(lines, l => l.StartsWith("G81"));
        }

        // Text in the NCT font is engraved through the macro with the work plane shift G52 Z5: every
        // position of the pattern is engraved under that shift, not only the first.
        [Fact]
        public void NctEngravingShiftsEveryPositionToTheWorkPlane()
        {
            var engrave = Add(NewProgram(), "EngravingOperation");
            engrave.SetWindowValuesThisPanel(T("SubOpData.GeometryPanelInput"), Params("workPlane", "5", "bottomPoint", "4.8", "R", "2", "B", "10"), "", false);
            engrave.SetWindowValuesThisPanel(T("SubOpData.PatternPanelInput"), Params("Pt1", "10;5", "Pt2", "30;5"), "", false);
            engrave.SetWindowValuesThisPanel(T("SubOpData.EngravePanelInputListItem.EngravePanelInput"), Params("Tool", "4", "TEXT", "AB", "FontFamilies", "VELRETOR"), "", false);
            var lines = Lines(Generate(engrave));
            output.WriteLine(string.Join("\n", lines));

            var macros = Enumerable.Range(0, lines.Count).Where(i => lines[i].Contains(@"Engrave\Params.NCT")).ToList();
            Assert.Equal(2, macros.Count);
            Assert.All(macros, m => Assert.Equal("G52 Z5", lines.Take(m).Last(l => l.StartsWith("G52"))));
        }

        // With optimized drilling offered and chosen, reaming (G85, which has no optimized form)
        // is written as a plain canned cycle on every hole, so it is closed with G80.
        [Fact]
        public void ReamingWithOptimizedChosenIsClosedWithG80()
        {
            bool opt = myParams.OptimizedDrill;
            myParams.OptimizedDrill = true;
            try
            {
                var drill = Op(NewProgram(), "DrillingOperation");
                drill.SetWindowValuesThisPanel(T("SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput"), Params("Type", "G85", "O", "1"), "", false);
                var lines = Lines(Generate(drill));
                output.WriteLine(string.Join("\n", lines));

                Assert.Contains("G85 R2 Z-12 G99 L0", lines);
                Assert.Equal(new[] { "X10 Y5", "X30 Y5", "G80" }, lines.SkipWhile(l => !l.StartsWith("G85")).Skip(1).Take(3));
            }
            finally
            {
                myParams.OptimizedDrill = opt;
            }
        }

        // Thread milling of pitch 0.7 from R0 to Z-2.1 (three whole pitches) keeps its start point
        // R0 on every pass.
        [Fact]
        public void ThreadMillingOverWholePitchesKeepsItsStartPoint()
        {
            var drill = Op(NewProgram(), "DrillingOperation");
            drill.SetWindowValuesThisPanel(T("SubOpData.DrillPanelInputListItem.DrillingThreadMilling"), Params("Tool", "4", "F", "0.7", "D", "4", "X", "3.3", "R", "0", "Z", "-2.1"), "", false);
            var lines = Lines(drill.InputPanelList.First(p => p is SELRADOR.SubOpData.DrillPanelInputListItem.DrillingThreadMilling).GetOperationNCCode()).Where(l => l != "").ToList();
            output.WriteLine(string.Join("\n", lines));

            Assert.NotEmpty(lines);
            Assert.All(lines, l => Assert.Contains(" R0 Z", l));
        }

        // Saved as .my.nct, the program keeps each operation's inputs in its comment tags and opens
        // back to the same operations with the same inputs.
        [Fact]
        public void SavedProgramOpensBackToTheSameOperationsAndInputs()
        {
            var main = NewProgram();
            main.exportNCCode(file, false);
            string saved = File.ReadAllText(file);
            Assert.Contains("Type=\"G81\" R=\"2\" Z=\"-12\"", saved);

            var opened = new lorleToMainData();
            opened.boxData.opListData.LoadPostProcessor();
            bool isNew = false, error = false;
            opened.OpenSelectedFile(file, ref isNew, true, ref error);
            Assert.False(error);

            var names = new List<string>();
            for (int i = 0; i < opened.boxData.opListData.OperationsCount(); i++)
                names.Add(opened.boxData.opListData.GetThisOperation(i).myOperation.GetType().Name);
            Assert.Equal(new[] { "StartOperation", "FaceOperation", "PocketOperation", "DrillingOperation", "EndOperation" }, names);
            Assert.Equal("-12", Op(opened, "DrillingOperation").InputPanelList[1].GetNCValue("Z"));

            string before = "", after = "";
            main.GenerateNCcode(ref before, false);
            opened.GenerateNCcode(ref after, false);
            Assert.Equal(WindowData(before), WindowData(after));
        }

        // The face panel's radial step is a percent of the tool diameter below 100: 150 makes the
        // face operation invalid, 70 leaves it valid.
        [Fact]
        public void FaceRadialStepOf100PercentOrMoreIsRefused()
        {
            var face = Op(NewProgram(), "FaceOperation");
            var panel = T("SubOpData.FacePanelInputListItem.FacePanelInput");

            face.ValidateInputPanelList();
            Assert.True(face.OpValidated);

            face.SetWindowValuesThisPanel(panel, Params("C", "150"), "", false);
            face.ValidateInputPanelList();
            Assert.False(face.OpValidated);
        }

        // A contour step finished with smoothing (G5.1 Q2) and no G1 conversion: each pass that
        // switches smoothing on switches it off again (G5.1 Q0) after the contour.
        [Fact]
        public void ContourFinishingSwitchesSmoothingOffAfterEachPass()
        {
            var op = Add(NewProgram(), "ContourRoughingOperation");
            var r = new NCCodeRader();
            op.InputPanelList.OfType<SELRADOR.SubOpData.ContourPanelInputlistItem.ContourPanelInput>().First().SetWindowInputs(new List<string> {
                "BTNStartPoint " + r.CreateParam("Line", "G1") + r.CreateParam("X", "0") + r.CreateParam("Y", "0"),
                "BTN1 " + r.CreateParam("Line", "G1") + r.CreateParam("X", "40") + r.CreateParam("Y", "0"),
                "BTN2 " + r.CreateParam("Line", "G1") + r.CreateParam("X", "40") + r.CreateParam("Y", "30"),
                "BTN3 " + r.CreateParam("Line", "G1") + r.CreateParam("X", "0") + r.CreateParam("Y", "30"),
                "BTN4 " + r.CreateParam("Line", "G1") + r.CreateParam("X", "0") + r.CreateParam("Y", "0") }, 0, 4, "");
            op.SetWindowValuesThisPanel(T("SubOpData.ContourPanelInputlistItem.ContourPanelInput"), Params("workPlane", "0", "bottomPoint", "-5"), "", false);
            op.SetWindowValuesThisPanel(T("SubOpData.ContourPanelInputlistItem.ContourFinishingPanelInput"),
                Params("Tool", "4", "Diameter", "10", "Feed", "500", "DepthOfCut", "2", "SmoothInterpolation", "SmoothInterpolation_Q2"), "", false);
            var lines = Lines(Generate(op));
            output.WriteLine(string.Join("\n", lines));

            int on = lines.Count(l => l.StartsWith("G5.1 Q2"));
            Assert.True(on > 0);
            Assert.Equal(on, lines.Count(l => l == "G5.1 Q0"));
        }

        // The Start stock's DXF date, as the save writes it (lorleToOpenFile.GetModificationDate), passes
        // the open's date check against a file of the same day and fails it against one of another day.
        [Fact]
        public void SavedDXFDateComparesByDayOnOpen()
        {
            var chosen = (lorleToOpenFile)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(lorleToOpenFile));
            typeof(lorleToOpenFile).GetField("modificationDate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(chosen, new DateTime(2026, 3, 5, 9, 7, 2));
            var start = Op(NewProgram(), "StartOperation");
            start.SetWindowValuesThisPanel(T("SubOpData.DXFPanelInputListItem.DXFPanelInput"), Params("DXFFileModDate", chosen.GetModificationDate()), "", false);
            var dxf = (SELRADOR.SubOpData.DXFPanelInputListItem.DXFPanelInput)start.InputPanelList.First(p => p is SELRADOR.SubOpData.DXFPanelInputListItem.DXFPanelInput);
            var check = dxf.GetType().GetMethod("CheckDXFFileModDate", BindingFlags.Instance | BindingFlags.NonPublic);

            check.Invoke(dxf, new object[] { new DateTime(2026, 3, 5, 17, 0, 0) });
            Assert.Equal("", dxf.DXFLoadErrors);
            check.Invoke(dxf, new object[] { new DateTime(2026, 3, 6, 9, 7, 2) });
            Assert.Equal("DXF File Date error!", dxf.DXFLoadErrors);
        }

        // In assisted manufacturing the start panel has no work coordinate lists: the program's
        // work coordinates come back empty instead of the lookup failing.
        [Fact]
        public void AssistedManufacturingStartHasNoWorkPieces()
        {
            bool am = myParams.AssistedManufacturing;
            try
            {
                var main = new lorleToMainData();
                main.boxData.opListData.LoadPostProcessor();
                myParams.AssistedManufacturing = true;
                main.boxData.opListData.AddStartItems();
                var start = Op(main, "StartOperation");
                Assert.Empty((List<string>)start.GetType().GetMethod("GetWorkPieces").Invoke(start, null));
            }
            finally
            {
                myParams.AssistedManufacturing = am;
            }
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

        static lorleToMainData NewList(params string[] opTypes)
        {
            var main = new lorleToMainData();
            main.boxData.opListData.LoadPostProcessor();
            main.boxData.opListData.AddStartItems();
            foreach (string opType in opTypes)
                Add(main, opType);
            return main;
        }

        /// <summary>Ticks the group's switch (GOP1 is its first member), as a touch on it does.</summary>
        static void Tick(OperationBase group, string address)
        {
            var inputs = (System.Collections.IDictionary)typeof(SELRADOR.SubOpData.SubOpDataBase).GetField("WindowInput", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(group.InputPanelList[0]);
            ((SELRADOR.InputData.InputDataSwitch)inputs[address]).Checked = true;
        }

        static List<string> Generated(lorleToMainData main) =>
            main.boxData.opListData.GetGenerationControlList().Select(b => b.myOperation.GetType().Name).ToList();

        // A touch probe step is no group member: the group's second switch is the pocket, and the
        // group generates the pocket where it stands.
        [Fact]
        public void GroupAfterATouchProbeGeneratesTheOperationItsSwitchNames()
        {
            var main = NewList("TouchProbeOperation", "FaceOperation", "PocketOperation", "GroupOperation");
            Tick(Op(main, "GroupOperation"), "GOP2");
            Assert.Equal(new[] { "StartOperation", "TouchProbeOperation", "FaceOperation", "PocketOperation", "PocketOperation", "EndOperation" }, Generated(main));
        }

        // The face, ticked in the group, dragged behind the pocket: the tick moves with it, so the
        // group still generates the face.
        [Fact]
        public void DraggedOperationKeepsItsTickInTheGroup()
        {
            var main = NewList("FaceOperation", "PocketOperation", "GroupOperation");
            Tick(Op(main, "GroupOperation"), "GOP1");
            main.boxData.opListData.MovetItem(1, 2);
            Assert.Equal(new[] { "StartOperation", "PocketOperation", "FaceOperation", "FaceOperation", "EndOperation" }, Generated(main));
        }

        // The Start stock's DXF feature finder reports 6 mm holes: a drilling step named 6 is added.
        [Fact]
        public void FeatureFinderAddsADrillingNamedByTheHoleDiameter()
        {
            var main = NewList();
            typeof(OperationListData).GetMethod("StartOp_FeatureFinderValue", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(main.boxData.opListData, new object[] { null, EventArgs.Empty, new SortedList<double, string> { { 6, Params("FeatureCombo", "1")[0] } } });
            Assert.Equal("6", Op(main, "DrillingOperation").CustomName);
        }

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
            main.CallWantToSaveEventValue += (object s, EventArgs a, ref DialogresultData.VELRETORDialogResultData answer, string path, string header, TelmeDor.VELRETORMessageBoxButtons buttons) =>
                answer = DialogresultData.VELRETORDialogResultData.Yes;

            string toOpen = file;
            bool isNew = false, error = false, cancelled = false;
            main.OpenFile(ref toOpen, ref isNew, true, ref error, ref cancelled);

            Assert.True(cancelled, "the open went on");
            Assert.True(main.boxData.opListData.BNoSaved, "the changes count as saved");
            var list = main.boxData.opListData;
            Assert.Equal(new[] { "StartOperation", "PocketOperation", "EndOperation" }, Enumerable.Range(0, list.OperationsCount()).Select(i => list.GetThisOperation(i).myOperation.GetType().Name));
        }

        // A dwell of 0 typed for plain drilling (G81) is refused there; switched to peck drilling
        // (G83), which hides the dwell and never writes it, the drilling is valid again.
        [Fact]
        public void PeckDrillingIgnoresTheHiddenDwell()
        {
            var drill = Op(NewList("DrillingOperation"), "DrillingOperation");
            var type = T("SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput");
            var panel = drill.InputPanelList.First(p => p.GetType() == type);

            drill.SetWindowValuesThisPanel(type, Params("Type", "G81", "Tool", "3", "Spindle", "2000", "Feed", "120", "R", "2", "Z", "-12", "P", "0"), "", false);
            Assert.False(panel.ValidateNCCode());

            drill.SetWindowValuesThisPanel(type, Params("Type", "G83", "Q", "2", "E", "1"), "", false);
            Assert.True(panel.ValidateNCCode());
        }
    }
}
