using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELRADOR.Forms;
using SELRADOR.Macro;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using Xunit;

namespace Panel.Tests.SELRADORTests
{
    public class SELRADORTests
    {
        // The CAM settings come from the group "lorleToSmartDialog" of the panel's settings file:
        // a number above zero switches a flag on, zero switches it off, an absent key keeps it.
        [Fact]
        public void SettingsGroupSwitchesFlagsByNumber()
        {
            var group = new SortedList<string, object> { { "dxffeatures", "0" }, { "lasermode", "2" }, { "waterjetmode", "0" } };
            bool dxf = myParams.DXFFeatures, laser = myParams.LaserMode, water = myParams.WaterJetMode, marker = myParams.FeatureMarker;
            TelmeDor.Config.SettingsDat.EntryList["lorleToSmartDialog"] = group;
            myParams.DXFFeatures = true;
            myParams.LaserMode = false;
            myParams.WaterJetMode = true;
            myParams.FeatureMarker = true;
            try
            {
                myParams.Init();
                Assert.False(myParams.DXFFeatures);
                Assert.True(myParams.LaserMode);
                Assert.False(myParams.WaterJetMode);
                Assert.True(myParams.FeatureMarker);   // key absent: value kept
            }
            finally
            {
                TelmeDor.Config.SettingsDat.EntryList.Remove("lorleToSmartDialog");
                myParams.DXFFeatures = dxf; myParams.LaserMode = laser; myParams.WaterJetMode = water; myParams.FeatureMarker = marker;
            }
        }

        // A cycle macro installed on the control is called by its path under LORLETO:
        // the "Macro_" prefix goes, underscores become folder separators.
        [Fact]
        public void MacroResourceNameBecomesItsCallName()
        {
            var conv = new MacroNameConv("Macro_Pocket_Rect", "Macro_Pocket_Rect");
            Assert.Equal("Macro_Pocket_Rect", conv.OldName);
            Assert.Equal("LORLETO <Pocket\\Rect.NCT>", conv.NewName);
        }

        // Two arc-to-line corners rounded with ,R, a plain line between them: both corners get
        // their rounding arc (the first must not spoil the running position for the second).
        [Fact]
        public void TwoRoundedArcToLineCornersAreBothRounded()
        {
            var calc = new SELRADOR.SubOpData.ContourPanelInputlistItem.CalcContourPoints("X", "Y", "test");
            string e = "";
            var flags = new List<bool>();
            var contour = calc.ConvertListToDXFAndPocketRoughing(new List<string> {
                "G1 X0 Y0", "G1 X10 Y0", "G3 X20 Y10 R10 ,R2", "G1 X30 Y10", "G3 X40 Y20 R10 ,R2", "G1 X50 Y20" }, false, false, ref e, ref flags);
            Assert.Equal(2, contour.Count(l => l.CurrentContour["G"] == 2));
        }

        // The message box answer text maps to the CAM dialog result; an answer it does not know is OK.
        [Fact]
        public void DialogAnswerMapsToResultAndUnknownIsOk()
        {
            var d = new DialogresultData();
            Assert.Equal(DialogresultData.VELRETORDialogResultData.Cancel, d.GetVELRETORDialogValue("Cancel"));
            Assert.Equal(DialogresultData.VELRETORDialogResultData.No, d.GetVELRETORDialogValue("No"));
            Assert.Equal(DialogresultData.VELRETORDialogResultData.OK, d.GetVELRETORDialogValue("Abort"));
        }

        // Import from a saved program (OperationBox): the chooser lists the program's operations by
        // their positions, each shown ticked; OK gives the import every ticked position.
        [Fact]
        public void ImportChooserGivesEveryTickedOperation()
        {
            using (var parent = new Form())
            using (var chooser = new DatalistFormBase(new SortedList<int, string> { { 0, "Face" }, { 1, "Pocket" } }, "Operation", parent) { ItemsUnique = false })
            {
                typeof(DatalistFormBase).GetMethod("OkBtn_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chooser, new object[] { null, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, chooser.DialogResult);
                Assert.Equal(new[] { "0", "1" }, (List<string>)chooser.SelectedItems);
            }
        }

        // An increment-form arc on the X/Z pair that gives only I: the missing K counts as 0 and
        // the radius is the length of the offsets.
        [Fact]
        public void ArcOnXZWithOnlyIGetsKZeroAndItsRadius()
        {
            var r = new NCCodeRader();
            string e = "";
            var start = r.GetNCWordsContourLine(r.BuildNCWordList("G1 X10 Z0", ref e));
            var arc = r.GetNCWordsContourLine(r.BuildNCWordList("G2 X20 Z0 I5", ref e));
            var converted = new SELRADOR.SubOpData.ContourPanelInputlistItem.CircleData("X", "Z").GetCircleConvertedCode(arc, start, true);
            Assert.Equal(0.0, converted.CurrentContour["K"]);
            Assert.Equal(5.0, converted.CurrentContour["R"]);
        }

        // A zero of the built-in engraving font (NCTFont) is cut in two strokes: between them the
        // tool goes up to the retract height before any rapid move, and plunges again with feed.
        [Fact]
        public void EngravedZeroRetractsBeforeRapidMoves()
        {
            string nc = new SELRADOR.SubOpData.EngravePanelInputListItem.NCTFont("X", "Y", "Z", false, false).GetThisTextGCode("0", 10, 1, 2, 100, 0, 0);
            bool down = false;
            foreach (string l in nc.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (l == "G0 Z2") down = false;
                else if (l.StartsWith("G0")) Assert.False(down || l.StartsWith("G0 Z"), l);
                else if (l.StartsWith("G1 Z-")) down = true;
            }
        }

        // A driven tool on a lathe with its speed as cutting speed (G96, 100 m/min), tool diameter 10
        // (the caller passes the Diameter field): with assisted manufacturing the computed rpm goes
        // out under G97, since G96 would take it as m/min.
        [Fact]
        public void TurnToolCuttingSpeedGoesOutAsRpmUnderG97()
        {
            bool assisted = myParams.AssistedManufacturing;
            myParams.AssistedManufacturing = true;
            try
            {
                var ttc = Activator.CreateInstance(typeof(OperationListData).Assembly.GetType("SELRADOR.SubOpData.TurnToolChange", true), false, "M3", "M8", "F100");
                var axs = new AxesSpindles(new SortedList<string, Axis>(), "X", "Y", "Z", "", "", "", "C", "", "S1", "S2", "");
                var code = ttc.GetType().GetMethod("GetNCSpindleCode", BindingFlags.Instance | BindingFlags.NonPublic)
                              .Invoke(ttc, new object[] { 2, "G96 ", "100", axs, "01", "10" });
                Assert.Equal("G97 S2=3183\r\n", code);
            }
            finally
            {
                myParams.AssistedManufacturing = assisted;
            }
        }

        // Roughing an open pocket open on side T2 (40 x 30, corner radius 10, 5 deep) with a tool of
        // 8: the corner cleanup after the passes feeds down to the depth as the passes do, never rapids.
        [Fact]
        public void OpenPocketT2CornerCleanupFeedsDownToDepth()
        {
            var mill = Activator.CreateInstance(typeof(OperationListData).Assembly.GetType("SELRADOR.SubOpData.OpenGeomMillingPanelInputListItem.ThreeSideMillingCode", true), "X", "Y", "Z");
            var geometry = new List<List<CNCWord>> { new List<CNCWord> {
                new CNCWord { Address = "T2", Value = "" }, new CNCWord { Address = "sX", Value = "25" }, new CNCWord { Address = "sY", Value = "0" },
                new CNCWord { Address = "L", Value = "40" }, new CNCWord { Address = "W", Value = "30" }, new CNCWord { Address = "R", Value = "10" },
                new CNCWord { Address = "Z", Value = "-5" }, new CNCWord { Address = "B", Value = "5" } } };
            var code = (string)mill.GetType().GetMethod("GetThreeSideRoughCode").Invoke(mill, new object[] { geometry, 8.0, 3.0, "-1", 0.0, 0.0, 2.0, "UP" });
            var lines = code.Split(new[] { "\r\n" }, StringSplitOptions.None);

            Assert.Contains("G2 XI6 YI6 R6", lines);
            Assert.DoesNotContain("G0 Z-5", lines);
        }

        // The SET button of a DXF feature, as the CAM screen builds it (InputCTRLFeature's "Object"
        // InputCtrlButton): a click at the button's centre reaches the button, not the label beside it.
        [Fact]
        public void FeatureSetButtonIsNotCoveredByItsLabel()
        {
            using (var feature = new SELRADOR.InputCtrl.InputCTRLFeature("Feature1", "Feature", false, "Geom", "Mark1", "Mark2", false, false))
            {
                var ctrl = feature.Controls["inputCtrlButton1"];
                var button = ctrl.Controls["button1"];
                var centre = new System.Drawing.Point(button.Left + button.Width / 2, button.Top + button.Height / 2);
                Assert.Same(button, ctrl.GetChildAtPoint(centre));
            }
        }

        // A half moon: a clockwise half circle of radius 10 about (0,0) from (-10,0) over (0,10) to
        // (10,0), closed along the diameter. The lead-in splits the arc, the longest element, at its
        // middle, (0,10); no point of the contour may lie on the other half of the circle.
        [Fact]
        public void ClockwiseHalfCircleIsSplitOnTheArc()
        {
            ContourLine Line(params double[] gxyij)
            {
                var l = new SortedList<string, double> { { "G", gxyij[0] }, { "X", gxyij[1] }, { "Y", gxyij[2] } };
                if (gxyij.Length > 3) { l.Add("I", gxyij[3]); l.Add("J", gxyij[4]); }
                return new ContourLine(l, ContourLine.LineType.Default);
            }
            var contour = new List<ContourLine> { Line(1, -10, 0), Line(2, 10, 0, 10, 0), Line(1, -10, 0) };
            var axes = new AxesSpindles(new SortedList<string, Axis>(), "X", "Y", "Z", "U", "V", "W", "A", "B", "S1", "S2", "S3");
            bool chosen = false;
            string err = "";
            new ClosedContourAbandon(axes).GetLongestArcCode(ref contour, "Outside", 2, 4, true, true, -1, ref chosen, 0, false, 1, false, 1, ref err);
            Assert.True(chosen);
            Assert.Contains(contour, l => Math.Abs(l.CurrentContour["X"]) < 1e-6 && Math.Abs(l.CurrentContour["Y"] - 10) < 1e-6);
            Assert.DoesNotContain(contour, l => l.CurrentContour["Y"] < -1e-6);
        }

        // A DXF contour of a line and a spline drawn back to the line's end, with the origin at X10:
        // the spline is walked from the line's end to its other end and shifted by the origin like
        // the line, so the contour stays joined.
        [Fact]
        public void DxfSplineFollowsTheContourShiftedByTheOrigin()
        {
            var calc = typeof(OperationListData).Assembly.GetType("SELRADOR.SubOpData.DXFPanelInputListItem.CalcGrapObj", true);
            var origo = new[] { new CNCWord { Address = "X", Value = "10" }, new CNCWord { Address = "Y", Value = "0" }, new CNCWord { Address = "A", Value = "0" }, new CNCWord { Address = "S", Value = "1" } };
            var line = new TelmeDor.DxfConverter.GraphObject("", TelmeDor.DxfConverter.DxfItemType.Line) { EndPoint = new TelmeDor.DxfConverter.DoublePoint(10, 0) };
            var spline = new TelmeDor.DxfConverter.GraphObject("", TelmeDor.DxfConverter.DxfItemType.Spline)
            {
                StartPoint = new TelmeDor.DxfConverter.DoublePoint(20, 5), EndPoint = new TelmeDor.DxfConverter.DoublePoint(10, 0),
                SplinePoints = new List<TelmeDor.DxfConverter.SplinePointsItem> { new TelmeDor.DxfConverter.SplinePointsItem(20, 5, 0, 0, 0), new TelmeDor.DxfConverter.SplinePointsItem(15, 2, 0, 0, 0), new TelmeDor.DxfConverter.SplinePointsItem(10, 0, 0, 0, 0) }
            };
            var chain = new List<SELRADOR.SubOpData.DXFPanelInputListItem.ConnectedGraphItem> { new SELRADOR.SubOpData.DXFPanelInputListItem.ConnectedGraphItem(0, false), new SELRADOR.SubOpData.DXFPanelInputListItem.ConnectedGraphItem(1, false) };
            var args = new object[] { chain, new List<TelmeDor.DxfConverter.GraphObject> { line, spline }, new TelmeDor.DxfConverter.DoublePoint(0, 0), null, false, "", false, null };
            var code = (List<string>)calc.GetMethod("GetThisGraphObjListGCode").Invoke(Activator.CreateInstance(calc, "X", "Y", origo), args);
            Assert.Equal(new[] { "G0 X-10 Y0", "G1 X0 Y0", "G1 X5 Y2", "G1 X10 Y5" }, code);
        }

        // A profile offset 0.5 to its left (G41): right, up, back and down across its first line, then a
        // quarter arc. The loop is cut out at the crossing, and the path ends with the arc, without going
        // back over blocks from before the cut.
        [Fact]
        public void OffsetPathEndsWithItsArcOnceALoopIsCut()
        {
            Assert.Equal(new[] { "G1 X0 Y0.5", "G1 X6.5 Y0.5", "G1 X6.5 Y-5", "G3 I3.5 J0 X10 Y-8.5" },
                Offset(true, new[] { 1.0, 0, 0 }, new[] { 1.0, 10, 0 }, new[] { 1.0, 10, 5 }, new[] { 1.0, 6, 5 }, new[] { 1.0, 6, -5 }, new[] { 3.0, 10, -9, 4, 0 }));
        }

        // A profile with a step and a half round, offset 0.5 to its left: the round comes down across the
        // line of the first block past that block's end, which is no crossing, so the step stays.
        [Fact]
        public void ArcPastTheEndOfAnEarlierLineCutsNoLoop()
        {
            Assert.Equal(new[] { "G1 X-10 Y0.5", "G1 X9.5 Y0.5", "G1 X9.5 Y5.5", "G1 X15 Y5.5", "G2 I0 J-5.5 X15 Y-5.5" },
                Offset(true, new[] { 1.0, -10, 0 }, new[] { 1.0, 10, 0 }, new[] { 1.0, 10, 5 }, new[] { 1.0, 15, 5 }, new[] { 2.0, 15, -5, 0, -5 }));
        }

        // A full circle of radius 10 about (0,0), counter-clockwise from (10,0): offset 0.5 to its right
        // (G42) the path runs outside it, radius 10.5; to its left (G41) inside, radius 9.5.
        [Fact]
        public void FullCircleIsOffsetToTheSideAsked()
        {
            Assert.Equal(new[] { "G1 I0 J0 X10.5 Y0", "G3 I-10.5 J0 X10.5 Y0" }, Offset(false, new[] { 1.0, 10, 0 }, new[] { 3.0, 10, 0, -10, 0 }));
            Assert.Equal(new[] { "G1 I0 J0 X9.5 Y0", "G3 I-9.5 J0 X9.5 Y0" }, Offset(true, new[] { 1.0, 10, 0 }, new[] { 3.0, 10, 0, -10, 0 }));
        }

        // A quarter arc in the Z/X plane (a lathe contour: centre offsets K and I), counter-clockwise
        // from Z10 X0 about (0,0) to Z0 X10: 90 degrees of radius 10.
        [Fact]
        public void ArcAngleOfAnArcInTheZXPlane()
        {
            var contour = new List<ContourLine> {
                new ContourLine(new SortedList<string, double> { { "G", 1 }, { "Z", 10 }, { "X", 0 } }, ContourLine.LineType.Default),
                new ContourLine(new SortedList<string, double> { { "G", 3 }, { "Z", 0 }, { "X", 10 }, { "K", -10 }, { "I", 0 } }, ContourLine.LineType.Default) };
            bool above180 = false;
            double gamma = 0, radius = 0;
            new AbandonMethods("Z", "X").GetArcAngle(contour, 1, ref above180, ref gamma, ref radius);
            Assert.Equal(90, gamma, 6);
            Assert.Equal(10, radius, 6);
        }

        // The contour of blocks G, X, Y (and I, J of an arc) offset 0.5 to its left (G41) or right, a line a block.
        static List<string> Offset(bool isG41, params double[][] blocks)
        {
            var contour = blocks.Select(g =>
            {
                var l = new SortedList<string, double> { { "G", g[0] }, { "X", g[1] }, { "Y", g[2] } };
                if (g.Length > 3) { l.Add("I", g[3]); l.Add("J", g[4]); }
                return new ContourLine(l, ContourLine.LineType.Default);
            }).ToList();
            var axes = new AxesSpindles(new SortedList<string, Axis>(), "X", "Y", "Z", "U", "V", "W", "A", "B", "S1", "S2", "S3");
            return new SimpleContour(axes).CalculateContour(contour, 0.5, isG41, false, false).Select(l => new NCCodeRader().JoinNCWord(l)).ToList();
        }
    }
}
