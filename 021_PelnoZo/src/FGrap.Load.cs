/*
 * Sets up the graph form when it loads and keeps its channel, axis and parallel-axis menus in step
 * with machine parameters. FGrap_Load builds one check item per used channel and restores view
 * settings from Config.GraphicValueList, letting form properties override them when they parse. It
 * pushes those settings to graphControl and any split views, starts the background redraw thread
 * and reads the scope states. GetDescartesAxisList sorts each channel's axes into X, Y and Z lists
 * from parameter 103; for the current channel it then runs CheckExistParallelMenu, sets the step
 * size and calls GetDiamAxis. The parallel submenu handlers rebuild bit masks, store them in
 * listAxisParallel and send them on, while GetWorkOffset reads work offsets for the first axis of
 * each list.
 */
using Measure = AlnoTo.Measure;
using Parameters = AlnoTo.Parameters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalraDor;
using AlnoTo;
using AlnoTo.Channel;
using AlnoTo.Direct.Channel;
using TelmeDor;
using GraphicsLine = AlnoTo.Direct.Channel.GraphicsLine;
using Positions = AlnoTo.Channel.Positions;

namespace PelnoZo
{
    public partial class FGrap : TouchForm
    {
        /// <summary>
        /// Load handler. The order of steps matters: the channel menu items must exist before their
        /// checked states are copied from graphControl, and the view settings must be applied
        /// before the redraw thread starts.
        /// </summary>
        private void FGrap_Load(System.Object sender, System.EventArgs e)
        {
            // AfterLoad is set first because graphControl.SetAfterLoad later passes this same
            // value on.
            this.AfterLoad = true;
            GraphControl.SetRealChannels();
            // With a robot channel the G53 entry is relabelled as a base frame. Only the menu text
            // changes; the G53 state itself is restored further down.
            if (AlnoTo.Parameters.Params.HasChRobot)
            {
                migraphG53.Text = "Base (G53)";
            }
            else
            {
                migraphG53.Text = "G53";
            }

            // Makes one candidate menu item per configured channel. Only used channels are added
            // to migraphchs, so a menu position can differ from the channel number; ItemIndex
            // keeps the channel number for later lookups.
            for (int i = 0; i < Config.NumberOfChannels; i++)
            {
                VelretorMenuItem m = new VelretorMenuItem();
                string chName = string.Empty;
                // A channel index past the end of Parameters.Params.Channel gets an empty name,
                // which the next step turns into a default.
                if (i >= 0 && i < Parameters.Params.Channel.Length)
                {
                    chName = Parameters.Params.Channel[i].Name;
                }
                else
                {
                    chName = "";
                }

                // An empty name becomes "CH" plus the one-based index, so i = 2 gives "CH3". A
                // null name is left as it is, because the null check fails.
                if (chName != null && chName.Length == 0)
                {
                    chName = "CH" + (i + 1);
                }

                m.Text = chName;
                m.Type = VelretorMenuItem.tItemMode.CheckItem;
                m.Command += new VelretorMenuItem.tCommand(this.Mi_Command);
                // Items start disabled. Only used channels other than the form's own channel are
                // enabled below, so the channel this form shows cannot be unchecked from this
                // menu.
                m.Enabled = false;
                m.ItemIndex = i;
                if (Parameters.Params.ArrayChannelsUsed[i])
                {
                    this.migraphchs.MenuItems.Add(m);
                    if (i != this.ChannelIndex)
                    {
                        m.Enabled = true;
                        this.ChannelsEnabled[i] = true;
                    }

                    // Per-channel state is created here only for used channels. The
                    // lastCrossVector entries for unused channels therefore stay unset, which is
                    // why the later loop checks them for null.
                    this.GetDescartesAxisList(i);
                    this.lastCrossVector[i] = new GraphicTestVector();
                    this.lastVector[i] = new GraphicTestVector();
                    this.lastVectorCom[i] = new GraphicTestVector();
                    this.lastCrossLength[i] = new GraphicTestVector();
                    this.lastValid[i] = false;
                }
            }

            this.graphControl.SetAfterLoad(this.AfterLoad);
            // Switching channels only makes sense when more than one channel is in use, so the
            // whole channel menu is disabled otherwise.
            this.migraphchs.Enabled = Parameters.Params.NumbOfUsedChannels > 1;
            // Subscribes to parameter changes so channel names and the XY/XZ plane can follow
            // later edits; see VELRETOREventClass_EventParModified.
            Parameters.Params.EventParModified += new Parameters.Params.EventParModifiedDelegate(this.VELRETOREventClass_EventParModified);
            this.GetDeniedAreaValue();
            // Stored defaults for the current channel: indices 0 to 4 hold translation and scale
            // values, 5 to 7 hold rotation flags and 8 holds the quota. These defaults may be
            // replaced by form properties further down.
            double newTransX = Config.GraphicValueList[this.ChannelIndex][0];
            double newTransY = Config.GraphicValueList[this.ChannelIndex][1];
            double newScaleX = Config.GraphicValueList[this.ChannelIndex][2];
            double newScaleY = Config.GraphicValueList[this.ChannelIndex][3];
            double newScaleZ = Config.GraphicValueList[this.ChannelIndex][4];
            bool newRotX = Convert.ToBoolean(Config.GraphicValueList[this.ChannelIndex][5]);
            bool newRotY = Convert.ToBoolean(Config.GraphicValueList[this.ChannelIndex][6]);
            bool newRotZ = Convert.ToBoolean(Config.GraphicValueList[this.ChannelIndex][7]);
            int graphQuota = Convert.ToInt32(Config.GraphicValueList[this.ChannelIndex][8]);
            this.migraphAutoClear.Checked = Convert.ToBoolean(Config.GraphicValueList[this.ChannelIndex][(int)VelretorGraphPosition.ClearView]);
            this.migraphG40.Checked = Convert.ToBoolean(Config.GraphicValueList[this.ChannelIndex][(int)VelretorGraphPosition.G40]); //Refresh dello stato G40/G41-G42
            this.migraphG53.Checked = Convert.ToBoolean(Config.GraphicValueList[this.ChannelIndex][(int)VelretorGraphPosition.G53]); //Refresh dello stato di G53
            this.bShowParallel = Convert.ToBoolean(Config.GraphicValueList[this.ChannelIndex][(int)VelretorGraphPosition.Paralell]);
            // Slot 14 is loaded as an integer bit set. Bits 4 and 5 of it drive the misubIntErr
            // and misubUnwrap check marks.
            this.bitsGraphState.IntNumber = Convert.ToInt32(Config.GraphicValueList[this.ChannelIndex][14]);
            this.misubIntErr.Checked = this.bitsGraphState[4];
            this.misubUnwrap.Checked = this.bitsGraphState[5];
            this.migraphParallelEnabled.Checked = this.bShowParallel; //Refresh stato parallelo
            // Runs the axis scan again for the current channel. The first scan, inside the channel
            // loop, ran before migraphParallelEnabled was restored, and CheckExistParallelMenu
            // reads that check mark when deciding whether to switch parallel display off.
            this.GetDescartesAxisList(this.ChannelIndex);
            
            this.graphControl.ToolEnable = this.migraphVisTool.Checked;
            this.graphControl.ToolLengthEnable = this.misubVisToolLength.Checked;
            this.graphControl.SetGraphAutoClear(this.migraphAutoClear.Checked); //Refresh della grafica: autocancellazione
            this.graphControl.SetGraphG40(this.migraphG40.Checked); //Refresh dello stato G40/G41-G42
            this.graphControl.SetGraphG53(this.migraphG53.Checked); //Refresh dello stato di G53
            this.graphControl.SetGraphParallel(this.bShowParallel); //Refresh stato parallelo #1206
            this.graphControl.SetViewAll();
            // Split views get exactly the same tool, auto-clear, G40, G53 and parallel settings as
            // the main graph, and each one is reset to show everything.
            if (this.bSplit)
            {
                for (int indexSplit = 0; indexSplit < this.graphSplit.Length; indexSplit++) 
                {
                    this.graphSplit[indexSplit].ToolEnable = this.graphControl.ToolEnable;
                    this.graphSplit[indexSplit].ToolLengthEnable = this.graphControl.ToolLengthEnable;
                    this.graphSplit[indexSplit].SetGraphAutoClear(this.migraphAutoClear.Checked); //Refresh della grafica: autocancellazione
                    this.graphSplit[indexSplit].SetGraphG40(this.migraphG40.Checked); //Refresh dello stato G40/G41-G42
                    this.graphSplit[indexSplit].SetGraphG53(this.migraphG53.Checked); //Refresh dello stato di G53
                    this.graphSplit[indexSplit].SetGraphParallel(this.bShowParallel); //Refresh stato parallelo #1206
                    this.graphSplit[indexSplit].SetViewAll();
                }
            }

            // Each of the next nine blocks follows one rule. A non-empty form property replaces
            // the stored value. If it fails to convert, the stored value from
            // Config.GraphicValueList is used again, and an empty property leaves the stored value
            // in place.
            try
            {
                if (this.GetFormProperties(0) != string.Empty)
                {
                    // A new NumberFormatInfo is culture-independent, so a property like "12.5"
                    // parses the same way under any UI culture.
                    newTransX = Convert.ToDouble(this.GetFormProperties(0), new NumberFormatInfo());
                }
            }
            catch
            {
                newTransX = Config.GraphicValueList[this.ChannelIndex][0];
            }

            try
            {
                if (this.GetFormProperties(1) != string.Empty)
                {
                    newTransY = Convert.ToDouble(this.GetFormProperties(1), new NumberFormatInfo());
                }
            }
            catch
            {
                newTransY = Config.GraphicValueList[this.ChannelIndex][1];
            }

            try
            {
                if (this.GetFormProperties(2) != string.Empty)
                {
                    newScaleX = Convert.ToDouble(this.GetFormProperties(2), new NumberFormatInfo());
                }
            }
            catch
            {
                newScaleX = Config.GraphicValueList[this.ChannelIndex][2];
            }

            try
            {
                if (this.GetFormProperties(3) != string.Empty)
                {
                    newScaleY = Convert.ToDouble(this.GetFormProperties(3), new NumberFormatInfo());
                }
            }
            catch
            {
                newScaleY = Config.GraphicValueList[this.ChannelIndex][3];
            }

            try
            {
                if (this.GetFormProperties(4) != string.Empty)
                {
                    newScaleZ = Convert.ToDouble(this.GetFormProperties(4), new NumberFormatInfo());
                }
            }
            catch
            {
                newScaleZ = Config.GraphicValueList[this.ChannelIndex][4];
            }

            try
            {
                if (this.GetFormProperties(5) != string.Empty)
                {
                    // Rotation flags and the quota are converted without a format provider.
                    // Boolean text such as "True" or "False" is expected, and any other text falls
                    // back to the stored flag.
                    newRotX = Convert.ToBoolean(this.GetFormProperties(5));
                }
            }
            catch
            {
                newRotX = Convert.ToBoolean(Config.GraphicValueList[this.ChannelIndex][5]);
            }

            try
            {
                if (this.GetFormProperties(6) != string.Empty)
                {
                    newRotY = Convert.ToBoolean(this.GetFormProperties(6));
                }
            }
            catch
            {
                newRotY = Convert.ToBoolean(Config.GraphicValueList[this.ChannelIndex][6]);
            }

            try
            {
                if (this.GetFormProperties(7) != string.Empty)
                {
                    newRotZ = Convert.ToBoolean(this.GetFormProperties(7));
                }
            }
            catch
            {
                newRotZ = Convert.ToBoolean(Config.GraphicValueList[this.ChannelIndex][7]);
            }

            try
            {
                if (this.GetFormProperties(8) != string.Empty)
                {
                    graphQuota = Convert.ToInt32(this.GetFormProperties(8));
                }
            }
            catch
            {
                graphQuota = Convert.ToInt32(Config.GraphicValueList[this.ChannelIndex][8]);
            }

            // All nine view values go to the main graph in one call, after every override has been
            // resolved.
            this.graphControl.SetTrans(newTransX, newTransY, newScaleX, newScaleY, newScaleZ, newRotX, newRotY, newRotZ, graphQuota); //carica valori trans, scale etc...
            // The form's own channel is always marked as checked in graphControl before the menu
            // check marks are copied from it.
            this.graphControl.SetChannelsChecked(this.ChannelIndex, true); //Refresh of checked menu on ArrayChannelsUsed channels
            for (int i = 0; i < this.migraphchs.MenuItems.Count; i++)
            {
                // ItemIndex holds the channel number, not the menu position, so it is used to
                // index ChannelsChecked.
                int ch = ((VelretorMenuItem)this.migraphchs.MenuItems[i]).ItemIndex;
                if (ch != this.ChannelIndex)
                {
                    this.migraphchs.MenuItems[i].Checked = this.graphControl.ChannelsChecked[ch];
                }
                else
                {
                    this.migraphchs.MenuItems[i].Checked = true;
                }
            }

            // Redraw, buffers and graph variables are set up only after the channel and view state
            // above are complete.
            this.TimerEnabled = true;
            this.RedrawAll();
            this.SetCurrentPV();
            this.graphControl.DrawCrossResetAllChannel();
            this.SetBuffers();
            this.InitGraphVar();
            // Every used channel whose graph is checked has the X of its stored last cross vector
            // moved by 10, after DrawCrossResetAllChannel has run. Channels without a vector are
            // skipped.
            for (int i = 0; i < Config.NumberOfChannels; i++)
            {
                if (Parameters.Params.ArrayChannelsUsed[i])
                {
                    if (this.graphControl.ChannelsChecked[i])
                    {
                        if (this.lastCrossVector[i] != null)
                        {
                            this.lastCrossVector[i].X += 10;
                        }
                    }
                }
            }

            // The indexes are cached from graphControl once, before the redraw thread starts.
            this.iGrIso = graphControl.GetIndexIso;
            this.iGrCar = graphControl.GetIndexCar;
            // killed is set before the thread is created and started.
            this.killed = true;
            // The redraw work runs on its own thread, named after the form Index, at below-normal
            // priority so it takes second place to the UI thread.
            this.ThRedraw = new Thread(new ThreadStart(this.RedrawThread));
            this.ThRedraw.Name = "GraphThread" + this.Index.ToString();
            this.ThRedraw.Priority = ThreadPriority.BelowNormal;
            this.ThRedraw.Start(); //#1194
            //Gestione Scope
            try{
            // Marks the realtime graph data for this channel as having an open window, when such
            // data exists.
            GraphReadFromRt.GraphData lastG = GraphReadFromRt.GetGraphData(this.ChannelIndex);
            if (lastG != null)
            {
                lastG.IsGraphWinOpened = true;
            }
            bool bchecked = false;
            // A check mark is updated only when GetGraphStates returns a positive value. The
            // position and commanded scope flags are also copied into bNeedScopePos and
            // bNeedScopeCom, which GetWorkOffset reads.
            if (GraphicsLine.GetGraphStates(this.ChannelIndex, GraphicsLine.enumGraphState.Scope_Position, ref bchecked) > 0)
            {
                this.misubScopePos.Checked = bchecked;
                this.bNeedScopePos = this.misubScopePos.Checked;
            }
            if (GraphicsLine.GetGraphStates(this.ChannelIndex, GraphicsLine.enumGraphState.Scope_Commanded, ref bchecked) > 0)
            {
                this.misubScopeCom.Checked = bchecked;
                this.bNeedScopeCom = this.misubScopeCom.Checked;
            }
            // The dual scope state only updates its menu check mark; no flag is kept for it.
            if (GraphicsLine.GetGraphStates(this.ChannelIndex, GraphicsLine.enumGraphState.Scope_Dual, ref bchecked) > 0)
            {
                this.misubScopeDual.Checked = bchecked;

            }
            }catch
            {
            }

            // Control.DoubleBuffered is a protected property, so it is set on graphControl through
            // reflection with NonPublic instance binding.
            typeof(Control).InvokeMember("DoubleBuffered",BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic,null,this.graphControl,new object[] { true });
        }

        /// <summary>
        /// Parameter-change handler. A negative listindex runs both branches below, so all of them
        /// are refreshed; list 3 refreshes channel names and list 1 refreshes the drawing plane.
        /// </summary>
        private void VELRETOREventClass_EventParModified(int listindex, int valueindex)
        {
            try
            {
                if (listindex < 0 || listindex == 3)
                {
                    // index counts only used channels, which matches the order in which FGrap_Load
                    // added menu items. The Count check skips any name with no matching item.
                    // Names are copied exactly as stored, without the "CH" default used at load.
                    int index = 0;
                    for (int i = 0; i < Config.NumberOfChannels; i++)
                    {
                        if (Parameters.Params.ArrayChannelsUsed[i])
                        {
                            if (this.migraphchs.MenuItems.Count > index)
                            {
                                this.migraphchs.MenuItems[index].Text = Parameters.Params.Channel[i].Name;
                            }

                            index++;
                        }
                    }
                }

                if (listindex < 0 || listindex == 1)
                {
                    // Only the form's own channel is handled, and the loop stops once that channel
                    // has been found.
                    for (uint index = 0; index < Config.NumberOfChannels; index++)
                    {
                        if (Parameters.Params.ArrayChannelsUsed[index] && this.ChannelIndex == index)
                        {
                            long[] i64Value = new long[1];
                            TypeCode[] tcType = new TypeCode[1];
                            // Reads Int64 parameter 1 for this channel from the default source. A
                            // value of 1 selects the XY view, 0 selects the XZ view, and any other
                            // value, or a negative return code, leaves the view unchanged.
                            int iret = AlnoTo.Direct.Parameters.Params.GetInt64(1, index, AlnoTo.Direct.Parameters.Params.ePrmSrc.default1, ref i64Value[0], ref tcType[0]);
                            if (iret >= 0 && i64Value[0] == 1)
                            {
                                this.miXY_Command();
                            }
                            else if (iret >= 0 && i64Value[0] == 0)
                            {
                                this.miXZ_Command();
                            }

                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported as a message tagged "Graph11" with code 902 instead of
                // being thrown back into the parameter event.
                string st = "Graph11: " + Config.GetMemoryException(ex);
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, st); //900+i
            }
        }

        /// <summary>
        /// Sorts the axes of a used channel into the DescartesAxis X, Y and Z lists and records
        /// primary axes in axisX, axisY and axisZ, with -1 meaning none. Whether or not the channel
        /// is used, it then refreshes the parallel menu, and for the form's own channel it also
        /// sets the step size and the diameter flags.
        /// </summary>
        private void GetDescartesAxisList(int chIndex)
        {
            if (Parameters.Params.ArrayChannelsUsed[chIndex])
            {
                // Lists are created on first use and cleared on later calls, so running the scan
                // again leaves no stale axes behind.
                if (this.DescartesAxis[chIndex].X == null)
                {
                    this.DescartesAxis[chIndex].X = new List<int>();
                }
                else
                {
                    this.DescartesAxis[chIndex].X.Clear();
                }

                if (this.DescartesAxis[chIndex].Y == null)
                {
                    this.DescartesAxis[chIndex].Y = new List<int>();
                }
                else
                {
                    this.DescartesAxis[chIndex].Y.Clear();
                }

                if (this.DescartesAxis[chIndex].Z == null)
                {
                    this.DescartesAxis[chIndex].Z = new List<int>();
                }
                else
                {
                    this.DescartesAxis[chIndex].Z.Clear();
                }

                long vlong = 0;
                TypeCode vtype = TypeCode.Empty;
                axisX[chIndex] = -1;
                axisY[chIndex] = -1;
                axisZ[chIndex] = -1;
                for (int i = 0; i < Positions.ChannelAxisList[chIndex].Count; i++)
                {
                    // CalGlobalAxisIndex turns the channel-local position i into a global axis
                    // index. Parameter 103 is then read for that global axis.
                    int chAxis = Positions.CalGlobalAxisIndex(i, chIndex);
                    if (AlnoTo.Direct.Parameters.Params.GetInt64(103, (uint)chAxis, AlnoTo.Direct.Parameters.Params.ePrmSrc.read, ref vlong, ref vtype) >= 0)
                    {
                        // The parameter value minus one selects the slot. Values giving a slot
                        // outside 0 to 6 are skipped, and slot 3 matches no case, so it is ignored
                        // too.
                        long lDc = vlong - 1;
                        if (lDc < 0 || lDc > 6)
                        {
                            continue;
                        }

                        // Slots 0 to 2 insert the axis at the front of X, Y or Z and record it as
                        // primary; slots 4 to 6 append it. For example, axes with values 5 then 1
                        // give the X list [second axis, first axis], so index 0 holds the primary
                        // axis whenever one exists.
                        switch (lDc)
                        {
                            case 0:
                                axisX[chIndex] = chAxis;
                                this.DescartesAxis[chIndex].X.Insert(0, chAxis);
                                break;
                            case 1:
                                axisY[chIndex] = chAxis;
                                this.DescartesAxis[chIndex].Y.Insert(0, chAxis);
                                break;
                            case 2:
                                axisZ[chIndex] = chAxis;
                                this.DescartesAxis[chIndex].Z.Insert(0, chAxis);
                                break;
                            case 4:
                                this.DescartesAxis[chIndex].X.Add(chAxis);
                                break;
                            case 5:
                                this.DescartesAxis[chIndex].Y.Add(chAxis);
                                break;
                            case 6:
                                this.DescartesAxis[chIndex].Z.Add(chAxis);
                                break;
                        }
                    }
                }
            }

            this.CheckExistParallelMenu(chIndex);
            if (chIndex == this.ChannelIndex)
            {
                // For increments 2 to 6 the minimum step is ten to the minus increment; for
                // example, 4 gives 0.0001. Any other value uses 0.001.
                switch (Parameters.Params.ChIncrement[chIndex])
                {
                    case 2:
                        this.minStepValue = 0.01;
                        break;
                    case 3:
                        this.minStepValue = 0.001;
                        break;
                    case 4:
                        this.minStepValue = 0.0001;
                        break;
                    case 5:
                        this.minStepValue = 0.00001;
                        break;
                    case 6:
                        this.minStepValue = 0.000001;
                        break;
                    default:
                        this.minStepValue = 0.001;
                        break;
                }

                this.GetDiamAxis();
            }
        }

        /// <summary>
        /// Rebuilds the X, Y and Z parallel submenus for the form's own channel and enables the
        /// parallel menu only when it is usable. Calls for other channels return at once.
        /// </summary>
        private void CheckExistParallelMenu(int chIndex)
        {
            if (chIndex != this.ChannelIndex)
            {
                return;
            }

            // The check masks are restored from listAxisParallel, which the click handlers below
            // write back into.
            this.bitsXpar.IntNumber = listAxisParallel[chIndex, 0];
            this.bitsYpar.IntNumber = listAxisParallel[chIndex, 1];
            this.bitsZpar.IntNumber = listAxisParallel[chIndex, 2];
            bool parallelEnabled = false; //Parallelo disabilitato inizialmente
            // Parallel display needs at least one Cartesian list holding more than one axis. A
            // channel whose lists were never built keeps it disabled.
            if (this.DescartesAxis.Length > chIndex && this.DescartesAxis[chIndex].X != null)
            {
                parallelEnabled = this.DescartesAxis[chIndex].X.Count > 1 || this.DescartesAxis[chIndex].Y.Count > 1 || this.DescartesAxis[chIndex].Z.Count > 1;
            }

            if (parallelEnabled)
            {
                // The enable flag is then narrowed to whether any of the three submenus is
                // actually attached to migraphParallel.
                parallelEnabled = this.migraphParallel.MenuItems.Contains(this.miParallelX) || this.migraphParallel.MenuItems.Contains(this.miParallelY) || this.migraphParallel.MenuItems.Contains(this.miParallelZ);
                //#1206
                this.miParallelX.MenuItems.Clear();
                int axIndex = -1;
                // Each axis in the list becomes a check item. Its ItemIndex is the global axis
                // index, its text is the axis display name, and its check mark is the mask bit at
                // that axis index. A negative index gets a placeholder text and no check state.
                for (int i = 0; i < this.DescartesAxis[chIndex].X.Count; i++)
                {
                    axIndex = this.DescartesAxis[chIndex].X[i];
                    VelretorMenuItem mnuItemParX = new VelretorMenuItem();
                    mnuItemParX.ItemIndex = axIndex;
                    mnuItemParX.Type = VelretorMenuItem.tItemMode.CheckItem;
                    if (axIndex > -1)
                    {
                        mnuItemParX.Text = Parameters.Params.Axis[axIndex].DispName1;
                    }
                    else
                    {
                        mnuItemParX.Text = "xx";
                    }

                    mnuItemParX.Click += new EventHandler(this.Miitemx_Click);
                    this.miParallelX.MenuItems.Add(mnuItemParX);
                    if (axIndex > -1)
                    {
                        mnuItemParX.Checked = this.bitsXpar[axIndex];
                    }
                }

                this.miParallelY.MenuItems.Clear();
                for (int i = 0; i < this.DescartesAxis[chIndex].Y.Count; i++)
                {
                    axIndex = this.DescartesAxis[chIndex].Y[i];
                    VelretorMenuItem mnuItemParY = new VelretorMenuItem();
                    mnuItemParY.ItemIndex = axIndex;
                    mnuItemParY.Type = VelretorMenuItem.tItemMode.CheckItem;
                    if (axIndex > -1)
                    {
                        mnuItemParY.Text = Parameters.Params.Axis[axIndex].DispName1;
                    }
                    else
                    {
                        mnuItemParY.Text = "yy";
                    }

                    mnuItemParY.Click += new EventHandler(this.Miitemy_Click);
                    this.miParallelY.MenuItems.Add(mnuItemParY);
                    if (axIndex > -1)
                    {
                        mnuItemParY.Checked = this.bitsYpar[axIndex];
                    }
                }

                this.miParallelZ.MenuItems.Clear();

                for (int i = 0; i < this.DescartesAxis[chIndex].Z.Count; i++)
                {
                    axIndex = this.DescartesAxis[chIndex].Z[i];
                    VelretorMenuItem mnuItemParZ = new VelretorMenuItem();
                    mnuItemParZ.ItemIndex = axIndex;
                    mnuItemParZ.Type = VelretorMenuItem.tItemMode.CheckItem;
                    if (axIndex > -1)
                    {
                        mnuItemParZ.Text = Parameters.Params.Axis[axIndex].DispName1;
                    }
                    else
                    {
                        mnuItemParZ.Text = "zz";
                    }

                    mnuItemParZ.Click += new EventHandler(this.Miitemz_Click);
                    this.miParallelZ.MenuItems.Add(mnuItemParZ);
                    if (axIndex > -1)
                    {
                        mnuItemParZ.Checked = this.bitsZpar[axIndex];
                    }
                }
            }

            // If parallel display was on but the menu has just become unusable, the realtime
            // parallel state is switched off and the graph status is read back.
            this.migraphParallel.Enabled = parallelEnabled;
            if (this.migraphParallelEnabled.Checked && !this.migraphParallel.Enabled)
            {
                this.SetGraphStateToRT(GraphicsLine.enumGraphState.Parallel, false);
                this.GetGraphStatusRefresh();
            }

        }

        /// <summary>
        /// Rebuilds the X mask from scratch using every item's check state. The clicked item is
        /// written last, so its state decides its own bit. The mask is stored for the channel and
        /// all three masks go to the realtime side together.
        /// </summary>
        private void Miitemx_Click(object sender, EventArgs e)
        {
            this.bitsXpar.IntNumber = 0;
            for (int i = 0; i < this.miParallelX.MenuItems.Count; i++)
            {
                VelretorMenuItem menuItem = (VelretorMenuItem)this.miParallelX.MenuItems[i];
                int axisIndex = menuItem.ItemIndex;
                if (axisIndex > -1)
                {
                    this.bitsXpar[axisIndex] = menuItem.Checked;
                }
            }

            VelretorMenuItem clickedItem = (VelretorMenuItem)sender;
            int clickedAxisIndex = clickedItem.ItemIndex;
            if (clickedAxisIndex > -1)
            {
                this.bitsXpar[clickedAxisIndex] = clickedItem.Checked;
            }

            listAxisParallel[this.ChannelIndex, 0] = this.bitsXpar.IntNumber;
            AlnoTo.Direct.Channel.GraphicsLine.SetGraphAxisMask(this.ChannelIndex, this.bitsXpar.IntNumber, this.bitsYpar.IntNumber, this.bitsZpar.IntNumber);
        }

        /// <summary>
        /// Same steps as the X handler, for the Y submenu and column 1 of listAxisParallel.
        /// </summary>
        private void Miitemy_Click(object sender, EventArgs e)
        {
            this.bitsYpar.IntNumber = 0;
            for (int i = 0; i < this.miParallelY.MenuItems.Count; i++)
            {
                VelretorMenuItem menuItem = (VelretorMenuItem)this.miParallelY.MenuItems[i];
                int axisIndex = menuItem.ItemIndex;
                if (axisIndex > -1)
                {
                    this.bitsYpar[axisIndex] = menuItem.Checked;
                }
            }

            VelretorMenuItem clickedItem = (VelretorMenuItem)sender;
            int clickedAxisIndex = clickedItem.ItemIndex;
            if (clickedAxisIndex > -1)
            {
                this.bitsYpar[clickedAxisIndex] = clickedItem.Checked;
            }

            listAxisParallel[this.ChannelIndex, 1] = this.bitsYpar.IntNumber;
            AlnoTo.Direct.Channel.GraphicsLine.SetGraphAxisMask(this.ChannelIndex, this.bitsXpar.IntNumber, this.bitsYpar.IntNumber, this.bitsZpar.IntNumber);
        }

        /// <summary>
        /// Same steps as the X handler, for the Z submenu and column 2 of listAxisParallel.
        /// </summary>
        private void Miitemz_Click(object sender, EventArgs e)
        {
            this.bitsZpar.IntNumber = 0;
            for (int i = 0; i < this.miParallelZ.MenuItems.Count; i++)
            {
                VelretorMenuItem menuItem = (VelretorMenuItem)this.miParallelZ.MenuItems[i];
                int axisIndex = menuItem.ItemIndex;
                if (axisIndex > -1)
                {
                    this.bitsZpar[axisIndex] = menuItem.Checked;
                }
            }

            VelretorMenuItem clickedItem = (VelretorMenuItem)sender;
            int clickedAxisIndex = clickedItem.ItemIndex;
            if (clickedAxisIndex > -1)
            {
                this.bitsZpar[clickedAxisIndex] = clickedItem.Checked;
            }

            listAxisParallel[this.ChannelIndex, 2] = this.bitsZpar.IntNumber;
            AlnoTo.Direct.Channel.GraphicsLine.SetGraphAxisMask(this.ChannelIndex, this.bitsXpar.IntNumber, this.bitsYpar.IntNumber, this.bitsZpar.IntNumber);
        }
        
        /// <summary>
        /// Reads work offset woffs for the first X, Y and Z axis of the form's channel and returns
        /// true when every existing axis was read. It returns false for woffs outside 0 to 5, when
        /// neither scope flag nor G53 is active, on a failed read, or on any exception. In those
        /// cases the outputs stay zero or hold only the components read so far.
        /// </summary>
        public bool GetWorkOffset(int woffs, ref double dx, ref double dy, ref double dz)
        {
            bool btop = true;
            try
            {
                btop = woffs >= 0 && woffs < 6;
                dx = 0;
                dy = 0;
                // The outputs are zeroed before any check, so an axis that is missing from its
                // list contributes 0 to the drawing.
                dz = 0;                 //Init. per disattivare i due assi nella rappres. grafica

                if (btop)
                {
                    // Offsets are needed only while a scope view or G53 is active; otherwise the
                    // method returns false with all outputs at zero.
                    btop = this.bNeedScopeCom || this.bNeedScopePos || this.migraphG53.Checked;
                    if (btop)
                    {
                        int chAxis1 = -1;
                        int chAxis2 = -1;
                        int chAxis3 = -1;
                        double dOffs = 0;
                        double dCoeff = 1;
                        // Only index 0 of each list is used. That is the primary axis when one
                        // exists, otherwise the first appended axis.
                        if (this.DescartesAxis[this.ChannelIndex].X.Count > 0)
                        {
                            chAxis1 = this.DescartesAxis[this.ChannelIndex].X[0];
                        }

                        if (this.DescartesAxis[this.ChannelIndex].Y.Count > 0)
                        {
                            chAxis2 = this.DescartesAxis[this.ChannelIndex].Y[0];
                        }

                        if (this.DescartesAxis[this.ChannelIndex].Z.Count > 0)
                        {
                            chAxis3 = this.DescartesAxis[this.ChannelIndex].Z[0];
                        }

                        if (chAxis1 > -1)
                        {
                            // Diameter axes double the offset before conversion; for example, an
                            // offset of 12.5 becomes 25. InchDetCalculatorIn is told whether the
                            // axis is linear, which means not rotary.
                            if (Measure.Axes.AxData[chAxis1].Diam)
                            {
                                dCoeff = 2;
                            }
                            else
                            {
                                dCoeff = 1;
                            }

                            if (WorkOffsets.Get_Offset(woffs, chAxis1, ref dOffs) == 0)
                            {
                                dx = Positions.InchDetCalculatorIn(dOffs * dCoeff, this.ChannelIndex, !Measure.Axes.AxData[chAxis1].Rotary);
                                // With CommonOffsetWith set, offset index -1 is converted the same
                                // way and added. A failed read or a zero value adds nothing.
                                if (this.CommonOffsetWith)
                                {
                                    if (WorkOffsets.Get_Offset(-1, chAxis1, ref dOffs) == 0 && dOffs != 0)
                                    {
                                        dOffs = Positions.InchDetCalculatorIn(dOffs * dCoeff, this.ChannelIndex, !Measure.Axes.AxData[chAxis1].Rotary);
                                    }
                                    else
                                    {
                                        dOffs = 0;
                                    }

                                    dx += dOffs;
                                }
                            }
                            else
                            {
                                // A failed read of the requested offset stops the method at once,
                                // so any later axes are not read.
                                return false;
                            }
                        }

                        if (chAxis2 > -1)
                        {
                            if (Measure.Axes.AxData[chAxis2].Diam)
                            {
                                dCoeff = 2;
                            }
                            else
                            {
                                dCoeff = 1;
                            }

                            if (WorkOffsets.Get_Offset(woffs, chAxis2, ref dOffs) == 0)
                            {
                                dy = Positions.InchDetCalculatorIn(dOffs * dCoeff, this.ChannelIndex, !Measure.Axes.AxData[chAxis2].Rotary);
                                if (this.CommonOffsetWith)
                                {
                                    if (WorkOffsets.Get_Offset(-1, chAxis2, ref dOffs) == 0 && dOffs != 0)
                                    {
                                        dOffs = Positions.InchDetCalculatorIn(dOffs * dCoeff, this.ChannelIndex, !Measure.Axes.AxData[chAxis2].Rotary);
                                    }
                                    else
                                    {
                                        dOffs = 0;
                                    }

                                    dy += dOffs;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }

                        if (chAxis3 > -1)
                        {
                            if (Measure.Axes.AxData[chAxis3].Diam)
                            {
                                dCoeff = 2;
                            }
                            else
                            {
                                dCoeff = 1;
                            }

                            if (WorkOffsets.Get_Offset(woffs, chAxis3, ref dOffs) == 0)
                            {
                                dz = Positions.InchDetCalculatorIn(dOffs * dCoeff, this.ChannelIndex, !Measure.Axes.AxData[chAxis3].Rotary);
                                if (this.CommonOffsetWith)
                                {
                                    if (WorkOffsets.Get_Offset(-1, chAxis3, ref dOffs) == 0 && dOffs != 0)
                                    {
                                        dOffs = Positions.InchDetCalculatorIn(dOffs * dCoeff, this.ChannelIndex, !Measure.Axes.AxData[chAxis3].Rotary);
                                    }
                                    else
                                    {
                                        dOffs = 0;
                                    }

                                    dz += dOffs;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch
            {
                btop = false;
            }

            return btop;
        }
        
        /// <summary>
        /// Sends the diameter flag of the first axis in each list to graphControl. An empty list, a
        /// negative index or a channel without lists leaves that flag false.
        /// </summary>
        private void GetDiamAxis()
        {
            bool bX = false;
            bool bY = false;
            bool bZ = false;
            if (this.ChannelIndex >= 0 && this.DescartesAxis.Length > this.ChannelIndex && this.DescartesAxis[this.ChannelIndex].X != null)
            {
                if (this.DescartesAxis[this.ChannelIndex].X.Count > 0 && this.DescartesAxis[this.ChannelIndex].X[0] > -1)
                {
                    bX = Measure.Axes.AxData[this.DescartesAxis[this.ChannelIndex].X[0]].Diam;
                }

                if (this.DescartesAxis[this.ChannelIndex].Y.Count > 0 && this.DescartesAxis[this.ChannelIndex].Y[0] > -1)
                {
                    bY = Measure.Axes.AxData[this.DescartesAxis[this.ChannelIndex].Y[0]].Diam;
                }

                if (this.DescartesAxis[this.ChannelIndex].Z.Count > 0 && this.DescartesAxis[this.ChannelIndex].Z[0] > -1)
                {
                    bZ = Measure.Axes.AxData[this.DescartesAxis[this.ChannelIndex].Z[0]].Diam;
                }
            }

            this.graphControl.SetDiamProp(bX, bY, bZ);
        }

        /// <summary>
        /// The mouse down, up and move handlers on the form itself do nothing.
        /// </summary>
        private void FGrap_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void FGrap_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void FGrap_MouseMove(object sender, MouseEventArgs e)
        {
        }
    }
}
