using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using GraphicsLine = AlnoTo.Direct.Channel.GraphicsLine;
using Params = AlnoTo.Direct.Parameters.Params;

namespace PelnoZo
{
    /// <summary>Message levels of the panel's log (EventSetMsgFromCSharpFire's first argument).</summary>
    static class MsgLevel
    {
        public const int LEVEL_ERR = 0;
    }

    /// <summary>Index of the kernel's modal G group of the 5-axis transformation (Channel.ModalInfo.Ggroup[channel, group]);
    /// the plane's group is AlnoTo.Channel.GGroup.Plane.</summary>
    enum ModalGroup
    {
        TranOrientFifthAx = 21, // TRAORI (G112)
    }

    /// <summary>Places in Config.GraphicValueList[channel] that the graph window keeps (see GraphControl.SetCurrentPV).</summary>
    enum VelretorGraphPosition
    {
        ClearView = 9,
        G40 = 10,
        G53 = 11,
        Paralell = 13,
    }

    // The handlers and helpers of the graph window that its other partial files name but none declares.
    public partial class FGrap
    {
        private delegate void SetTextInfoDelegate(string info);
        private delegate void ProgressDelegate(int setvalue);
        private delegate void DrawingDelegate(bool wasbreak);

        /// <summary>Colours of the test run (G60/G65: rapid, others: feed); one colour with the normal path when TestDifColor is off.</summary>
        private void GetTestColor()
        {
            colorTestG0 = TestDifColor ? Color.Orange : Display.ColorGraphRapid;
            colorTestG1 = TestDifColor ? Color.FromArgb(134, 049, 199) : Display.ColorGraphNorm;
        }

        /// <summary>Software limits of the channel's X, Y and Z axes into the graph; false if the axes are not known yet.</summary>
        private bool GetLimitsValue()
        {
            var axes = AlnoTo.Channel.Positions.AxPosAllData;
            if (axes == null || DescartesAxis.Length <= ChannelIndex || DescartesAxis[ChannelIndex].X == null)
                return false;
            DescartesAxisStruct d = DescartesAxis[ChannelIndex];
            if (d.X.Count > 0 && d.X[0] < axes.Length) { graphControl.LimitXmin = axes[d.X[0]].LimitNeg; graphControl.LimitXmax = axes[d.X[0]].LimitPos; }
            if (d.Y.Count > 0 && d.Y[0] < axes.Length) { graphControl.LimitYmin = axes[d.Y[0]].LimitNeg; graphControl.LimitYmax = axes[d.Y[0]].LimitPos; }
            if (d.Z.Count > 0 && d.Z[0] < axes.Length) { graphControl.LimitZmin = axes[d.Z[0]].LimitNeg; graphControl.LimitZmax = axes[d.Z[0]].LimitPos; }
            return true;
        }

        /// <summary>The denied (protected) area of the channel from its parameters (ParamDenied*); none when they are not set.</summary>
        private void GetDeniedAreaValue()
        {
            graphControl.DeniedAreaPlane = 0;
            if (ParamDeniedXmin == 0)
                return;
            long plane = 0;
            TypeCode type = TypeCode.Empty;
            uint ch = (uint)ChannelIndex;
            if (Params.GetInt64(ParamDeniedPlane, ch, Params.ePrmSrc.Machine, ref plane, ref type) < 0)
                return;
            double v = 0;
            Func<uint, double> read = nr => Params.GetDouble(nr, ch, Params.ePrmSrc.Machine, ref v) >= 0 ? v : 0;
            graphControl.DeniedAreaXmin = read(ParamDeniedXmin); graphControl.DeniedAreaXmax = read(ParamDeniedXmax);
            graphControl.DeniedAreaYmin = read(ParamDeniedYmin); graphControl.DeniedAreaYmax = read(ParamDeniedYmax);
            graphControl.DeniedAreaZmin = read(ParamDeniedZmin); graphControl.DeniedAreaZmax = read(ParamDeniedZmax);
            graphControl.DeniedAreaPlane = (int)plane;
            graphControl.ColorDrawArea = ColorDeniedArea;
        }

        /// <summary>A channel of the channels menu was (un)checked: the graph draws the checked ones.</summary>
        private void Mi_Command()
        {
            foreach (MenuItem m in migraphchs.MenuItems)
            {
                VelretorMenuItem vm = m as VelretorMenuItem;
                if (vm != null && vm.ItemIndex >= 0)
                    graphControl.SetChannelsChecked(vm.ItemIndex, vm.Checked || vm.ItemIndex == ChannelIndex);
            }
            if (bSplit)
                foreach (GraphControl g in graphSplit)
                    g.ChannelsChecked = graphControl.ChannelsChecked;
            SetCurrentPV();
            RedrawAll();
        }

        private void migraphAutoPlane_Command()
        {
            bAutoPlane = migraphAutoPlane.Checked;
        }

        /// <summary>Colours the path by tool (read while plotting).</summary>
        private void migraphColor_Command()
        {
            RedrawAll();
        }

        /// <summary>The kernel draws without checking the limits.</summary>
        private void migraphLimitNo_Command()
        {
            SetGraphStateToRT(GraphicsLine.enumGraphState.GrNoLimit, migraphLimitNo.Checked);
        }

        private void ShowLimits(bool show)
        {
            graphControl.ShowLimits = show;
            if (bSplit)
                foreach (GraphControl g in graphSplit)
                    g.ShowLimits = show;
            if (show)
                RefreshLimit(ChannelIndex, true);
            else
            {
                graphControl.Invalidate();
                if (bSplit)
                    foreach (GraphControl g in graphSplit)
                        g.Invalidate();
            }
        }

        private void migraphLimitShow_Command()
        {
            ShowLimits(migraphLimitShow.Checked);
        }

        // held down, the limits show for a moment
        private void migraphLimitShow_EventDown(object sender, EventArgs e)
        {
            graphControl.ShowLimits = true;
            if (GetLimitsValue())
                graphControl.CalcLimitStock(true);
            graphControl.Invalidate();
        }

        private void migraphLimitShow_EventUp(object sender, EventArgs e)
        {
            ShowLimits(migraphLimitShow.Checked);
        }

        private void migraphUndo_Command()
        {
            UndoView();
        }

        private void migraphRedo_Command()
        {
            RedoView();
        }

        private void SetGraphMode(GraphicsLine.enumGraphState state, bool set)
        {
            SetGraphStateToRT(state, set);
            graphControl.SetGraphMode(state, set);
            if (bSplit)
                foreach (GraphControl g in graphSplit)
                    g.SetGraphMode(state, set);
        }

        /// <summary>Scope mode: the path of the actual positions.</summary>
        private void migraphScope_Command()
        {
            bNeedScopePos = misubScopePos.Checked;
            SetGraphMode(GraphicsLine.enumGraphState.GrScopeMode, bNeedScopePos);
            graphControl.SetGraphMode(GraphicsLine.enumGraphState.GrScopeMode, bNeedScopeCom || bNeedScopePos);
        }

        /// <summary>Scope mode: the path of the commanded positions.</summary>
        private void misubScopeCom_Command()
        {
            bNeedScopeCom = misubScopeCom.Checked;
            SetGraphStateToRT(GraphicsLine.enumGraphState.GrScopeModeAct, bNeedScopeCom);
            graphControl.SetGraphMode(GraphicsLine.enumGraphState.GrScopeMode, bNeedScopeCom || bNeedScopePos);
        }

        private void misubScopeDual_Command()
        {
            SetGraphStateToRT(GraphicsLine.enumGraphState.GrScopeModeDual, misubScopeDual.Checked);
        }

        /// <summary>Interpolation (IEN) errors drawn or skipped.</summary>
        private void misubIntErr_Command()
        {
            bitsGraphState[4] = misubIntErr.Checked;
            SetGraphMode(GraphicsLine.enumGraphState.GrIENerr, misubIntErr.Checked);
            SetCurrentPV();
        }

        /// <summary>Unwrapped (rolled out, G7.1) drawing of the cylinder surface.</summary>
        private void misubUnwrap_Command()
        {
            bitsGraphState[5] = misubUnwrap.Checked;
            SetGraphMode(GraphicsLine.enumGraphState.GrUnfold, misubUnwrap.Checked);
            SetCurrentPV();
        }

        private void misubTestDifColor_Command()
        {
            TestDifColor = misubTestDifColor.Checked;
            GetTestColor();
            RedrawAll();
        }

        /// <summary>The tool (its radius) drawn at the cross.</summary>
        private void migraphVisTool_Command()
        {
            graphControl.ToolEnable = migraphVisTool.Checked;
            if (bSplit)
                foreach (GraphControl g in graphSplit)
                    g.ToolEnable = migraphVisTool.Checked;
            graphControl.Invalidate();
        }

        /// <summary>The tool length (its direction) drawn at the cross.</summary>
        private void misubVisToolLength_Command()
        {
            graphControl.ToolLengthEnable = misubVisToolLength.Checked;
            if (bSplit)
                foreach (GraphControl g in graphSplit)
                    g.ToolLengthEnable = misubVisToolLength.Checked;
            graphControl.Invalidate();
        }

        private void misubgraph0_Command()
        {
            // the item only keeps its check state: nothing in the window reads it
        }

        private void misubgraphsave_Command()
        {
            migraphgraphsave_Command();
        }

        /// <summary>Saves the path as CL data (.xyz) and hands it to the configured CL program, if one is set.</summary>
        private void migraphsaveCl_Command()
        {
            using (SaveFileDialog d = new SaveFileDialog { Filter = strFilterXyz, FileName = Text })
            {
                if (d.ShowDialog(this) != DialogResult.OK)
                    return;
                GraphReadFromRt.SaveGraphData(d.FileName, ChannelIndex);
                if (EnabledCLDataCallExe.Length > 0 && File.Exists(EnabledCLDataCallExe))
                    System.Diagnostics.Process.Start(EnabledCLDataCallExe, "\"" + d.FileName + "\" " + EnabledCLDataCall);
            }
        }

        /// <summary>The stock box is set round the path (without rapid moves).</summary>
        private void migraphStockSet_Command()
        {
            int ch = ChannelIndex;
            if (GraphReadFromRt.GetGraphData(ch).CountNr == 0)
                return;
            graphControl.StockXmin = GraphReadFromRt.getListMinXWithoutG0(ch); graphControl.StockXmax = GraphReadFromRt.getListMaxXWithoutG0(ch);
            graphControl.StockYmin = GraphReadFromRt.getListMinYWithoutG0(ch); graphControl.StockYmax = GraphReadFromRt.getListMaxYWithoutG0(ch);
            graphControl.StockZmin = GraphReadFromRt.getListMinZWithoutG0(ch); graphControl.StockZmax = GraphReadFromRt.getListMaxZWithoutG0(ch);
            graphControl.StockDir = -1;
            graphControl.CalcLimitStock(false);
            graphControl.Invalidate();
        }

        /// <summary>Exports the stock box as an ASCII STL file (12 triangles), to be opened again as a stock.</summary>
        private void migraphStockSave_Command()
        {
            using (SaveFileDialog d = new SaveFileDialog { Filter = strFilterStl })
            {
                if (d.ShowDialog(this) != DialogResult.OK)
                    return;
                GraphReadFromRt.StlSaveBox(d.FileName, graphControl.StockXmin, graphControl.StockXmax, graphControl.StockYmin,
                    graphControl.StockYmax, graphControl.StockZmin, graphControl.StockZmax);
            }
        }
    }
}
