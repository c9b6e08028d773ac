/*
 * Runs the graphics form's periodic work and handles events from its graph controls and the
 * runtime reader. Each timer tick syncs stock menu state, then, for every used and checked
 * channel, pushes tool data when the tool direction moved and redraws the position cross when the
 * position moved, mirroring both to the split views. Transformation values flow both ways between
 * graphsetcontrol1 and graphControl. Reader events drive the progress bar and the info text.
 * GetGraphStatusRefresh copies runtime display flags and parallel axis masks into menu checks,
 * Config.GraphicValueList and the controls, while GetPos and GetColor turn axis data and color
 * codes into drawing values.
 */
using Channel = AlnoTo.Channel;
using Direct = AlnoTo.Direct;
using Parameters = AlnoTo.Parameters;
#pragma warning disable 108

namespace PelnoZo
{
    #region using

    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Reflection;
    using System.Resources;
    using System.IO;
    using System.Globalization;
    using System.Reflection.Emit;
    using System.Media;
    using TelmeDor;
    using CalraDor;
    using AlnoTo;
    using System.Numerics;

    #endregion

    public partial class FGrap : TouchForm
    {

        #region private Functions

        #region Form event handling
        /// <summary>
        /// Check timer for new graphical data.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event-arguments.</param>
        void FGrap_TimerTick(object sender, EventArgs e)
        {
            // Exceptions are caught and discarded around the whole tick, so a failure anywhere
            // ends that tick without any message.
            try
            {
                if (Opened != true) return; // P220: no action before form initialized

                #region graphstock
                // While the form is inactive, the stock-show check follows VisibleStock;
                // migraphStockShow_Command then runs on every tick, active or not.
                if (   !Activ   // P156: Forms Side Effect of Stock menu
                    && VisibleStock != migraphStockShow.Checked) migraphStockShow.Checked = VisibleStock;

                // While migraphImport is the first item of the open softkey menu, the softkey
                // texts are refreshed on every tick.
                if (Activ && softkeyForm != null && softkeyForm.GetFirstMenuItem(migraphImport)) softkeyForm.softkey.ChangeText(); // setSoftkey

                migraphStockShow_Command();
                #endregion

                double x = 0, y = 0, z = 0;

                #region set GraphData if Graph-Window opened (to get extendes Modal-State from RT - 06,95)
                // The open-window flag is set again on every tick; a null result is skipped and
                // errors are ignored.
                try { GraphReadFromRt.GraphData graphData = GraphReadFromRt.GetGraphData(ChannelIndex); if (graphData != null) graphData.IsGraphWinOpened = true; } catch { }
                #endregion

                #region refresh GetGraphStatus + GraphEvents (bGetGraphStatus +bGraphEventModal)
                // RecalcCross is not assigned anywhere else in this method, so only movement
                // triggers a cross redraw.
                bool RecalcCross = false;
                // A channel is processed only when it is in use and checked in graphControl; all
                // others keep their stored vectors.
                for (int chnum = 0; chnum < Config.NumberOfChannels; chnum++)
                {
                    if (Parameters.Params.ArrayChannelsUsed[chnum])
                    { 
                    if (graphControl.ChannelsChecked[chnum])
                    { 
                        #region Set all parameter
                        // x, y and z are declared outside the loop, so when GraphActPos is null
                        // they keep the previous channel's values (0 for the first), and the cross
                        // check below still runs with them.
                        if (Channel.GraphicsLine.GraphActPos != null)
                        {
                            getcrosspoint = Channel.GraphicsLine.GraphActPos[chnum];
                            x = getcrosspoint.X;
                            y = getcrosspoint.Y;
                            z = getcrosspoint.Z;
                            lengthX = getcrosspoint.ToolDirX;
                            lengthY = getcrosspoint.ToolDirY;
                            lengthZ = getcrosspoint.ToolDirZ;

                            // Tool data is pushed only when one direction component changed by
                            // more than minStepValue since the last push; if minStepValue were
                            // 0.01, a change in X from 1.000 to 1.005 alone would be ignored.
                            if (Math.Abs(lengthX - lastCrossLength[chnum].X) > minStepValue || 
                                Math.Abs(lengthY - lastCrossLength[chnum].Y) > minStepValue || 
                                Math.Abs(lengthZ - lastCrossLength[chnum].Z) > minStepValue)
                            {
                                lastCrossLength[chnum] = new GraphicTestVector(lengthX, lengthY, lengthZ, Color.Empty);
                                // Plane, tool radius and Q value come from ChannelIndex's state,
                                // while the data is stored under chnum.
                                graphControl.SetTooldata(chnum, Channel.ModalInfo.Ggroup[ChannelIndex, (int)Channel.GGroup.Plane], Channel.State.ChMemState[ChannelIndex].ToolRadius, 0, Channel.State.ChMemState[ChannelIndex].QValue);
                                graphControl.SetToolLength(chnum, lengthX, lengthY, lengthZ);
                                try
                                {
                                    // Split controls are updated only when split mode is on and
                                    // they have been created; errors there are ignored so the main
                                    // control keeps its update.
                                    if (bSplit && bSplitCreate)
                                    {
                                        for (int i = 0; i < graphSplit.Length; i++)
                                        {
                                            graphSplit[i].SetTooldata(chnum, Channel.ModalInfo.Ggroup[ChannelIndex, (int)Channel.GGroup.Plane], Channel.State.ChMemState[ChannelIndex].ToolRadius, 0, Channel.State.ChMemState[ChannelIndex].QValue);
                                            graphSplit[i].SetToolLength(chnum, lengthX, lengthY, lengthZ);
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        #endregion

                        #region Check cross
                        // The color comes from GetColor, which reads the color code of
                        // ChannelIndex, not chnum.
                        GraphicTestVector cport = new GraphicTestVector(x, y, z, GetColor());
                        // The cross is redrawn when any coordinate moved more than minStepValue
                        // from the stored vector; cport was just constructed, so its null test
                        // always passes.
                        if (RecalcCross || (cport != null && lastCrossVector != null && 
                                                            (Math.Abs(cport.X - lastCrossVector[chnum].X) > minStepValue
                                                          || Math.Abs(cport.Y - lastCrossVector[chnum].Y) > minStepValue
                                                          || Math.Abs(cport.Z - lastCrossVector[chnum].Z) > minStepValue)))
                        {
                            graphControl.DrawCross(cport, chnum);
                            if (bSplit)
                                for (int i = 0; i < graphSplit.Length; i++)
                                    graphSplit[i].DrawCross(cport, chnum);
                        }
                        // The vector is stored on every pass, redraw or not, so each comparison is
                        // against the previous tick; movement below minStepValue per tick never
                        // redraws the cross.
                        lastCrossVector[chnum] = cport;
                        #endregion
                    }
                    }
                }
                #endregion

                #region setTouchMode CheckTouchMoveTick()
                // Touch-move checks run on the main control and, in split view, on each split
                // control, and any failure is ignored.
                try
                {
                    graphControl.CheckTouchMoveTick();
                    if (bSplit)
                        for (int i = 0; i < graphSplit.Length; i++)
                            graphSplit[i].CheckTouchMoveTick();
                }
                catch { }
                #endregion

            }
            catch { }
        }

        /// <summary>
        /// Handle index-changed from cylinder-control.
        /// </summary>
        /// <param name="Theta">Indicates, if Theta is Changed</param>
        /// <param name="Fi">Indicates, if Fi is Changed</param>
        /// <param name="OX">Indicates, if OX is Changed</param>
        /// <param name="OY">Indicates, if OY is Changed</param>
        /// <param name="Scaling">Indicates, if Scaling is Changed</param>
        /// <param name="MirrorX">Indicates, if MirrorX is Changed</param>
        /// <param name="MirrorY">Indicates, if MirrorY is Changed</param>
        /// <param name="AxChange">Indicates, if AxChange is Changed</param>
        /// <param name="e">EventArgs</param>
        private void graphsetcontrol1_EventNewSetValue(bool Theta, bool Fi, bool OX, bool OY, bool Scaling, bool MirrorX, bool MirrorY, bool AxChange, EventArgs e)
        {
            // When the user changes scaling, the fit start time is reset before the new scale is
            // applied further down; both checks use the same condition, so they happen together.
            if (Scaling && graphControl.TransScaling != graphsetcontrol1.Scaling)   // Scaling is changed by user
                graphControl.lStartFitTime = DateTime.Now.Ticks;
            // Each flag marks a value the set control reports as changed, and the value is copied
            // only when it differs from the control's, which avoids redundant property sets.
            if ( Theta && graphControl.TransTheta != graphsetcontrol1.Theta)        // Theta is changed by user
                graphControl.TransTheta = graphsetcontrol1.Theta;
            if ( Fi && graphControl.TransFi != graphsetcontrol1.Fi)                 // Fi is changed by user
                graphControl.TransFi = graphsetcontrol1.Fi;
            if ( OX && graphControl.TransOX != graphsetcontrol1.OX)                 // OX is changed by user
                graphControl.TransOX = graphsetcontrol1.OX;
            if ( OY && graphControl.TransOY != graphsetcontrol1.OY)                 // OY is changed by user
                graphControl.TransOY = graphsetcontrol1.OY;
            if ( Scaling && graphControl.TransScaling != graphsetcontrol1.Scaling)  // Scaling is changed by user
                graphControl.TransScaling = graphsetcontrol1.Scaling;
            if ( MirrorX && graphControl.TransMirrorX != graphsetcontrol1.MirrorX)  // MirrorX is changed by user
                graphControl.TransMirrorX = graphsetcontrol1.MirrorX;
            if ( MirrorY && graphControl.TransMirrorY != graphsetcontrol1.MirrorY)  // MirrorY is changed by user
                graphControl.TransMirrorY = graphsetcontrol1.MirrorY;
            if ( AxChange && graphControl.TransAxChange != graphsetcontrol1.AxChange)// AxChange is changed by user
                graphControl.TransAxChange = graphsetcontrol1.AxChange;
        }

        /// <summary>
        /// Handle mouse-click on drawig-graph.
        /// </summary>
        /// <param name="sender">sender-object from axis-control.</param>
        /// <param name="e">EventArgs</param>
        private void graphControl_EventGraphClickItem(object sender, EventArgs e)
        {
            // The sender is expected to be a GraphControl; the cast throws for any other type.
            if (sender == null) return;
            GraphControl gci = (GraphControl)sender;

            string info = "";
            // A negative click index means no item was hit. Next/previous mode shows one info
            // text, and otherwise the item text is followed by its endpoint text.
            if (gci.GetClickItemIndex >= 0)
            {
                if (gci.GetClickItemNextPrev) info = gci.GetClickItemInfo(true, 10); // NextPrev
                else info = gci.GetClickItemInfo(true, 1) + " endpoint: " + gci.GetClickItemInfo(false, 0); // Item and Endpoint
            }
            else info = "no item selected";
            
            if (graphsetcontrol1 != null)
                graphsetcontrol1.TextInfoFromGraphItem(true, gci, info);
        }

        /// <summary>
        /// Handle EventClickClear - is raised after click in moveclear-mode.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">EventArgs.</param>
        private void graphControl_EventClickClear(object sender, EventArgs e)
        {
            // Shifting each stored cross X by 10 makes the next tick see a jump and redraw the
            // cross after the clear, as long as minStepValue is below that shift.
            for (int i = 0; i < Config.NumberOfChannels; i++)
            {
                if (Parameters.Params.ArrayChannelsUsed[i])
                {
                    if (graphControl.ChannelsChecked[i])
                        if (lastCrossVector[i] != null)
                            lastCrossVector[i].X = lastCrossVector[i].X + 10;
                }
            }
            // Shows pointer count, plotted count and lost points for ChannelIndex, for example
            // "Ct:120/118 lost:2"; an index outside the channel range shows the error text
            // instead.
            if (ChannelIndex >= 0 && ChannelIndex < Config.NumberOfChannels)
                graphsetcontrol1.TextInfo = "Ct:" + graphControl.Pointer[ChannelIndex] + "/" + graphControl.PointerPlotted(ChannelIndex) + " lost:" + graphControl.NrLostPointCount[ChannelIndex];
            else
                graphsetcontrol1.TextInfo = "Ct:-1 error";
            // The clear ends any load display: the bar is hidden, set to 100, and bVisProgress is
            // cleared.
            if (progressCt != null && progressCt.Visible)
            {
                progressCt.Visible = false;
                progressCt.Value = 100;
                bVisProgress = false;
            }
        }

        /// <summary>
        /// Handle new value on GraphControl.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="Theta">Indicates, if Theta is Changed</param>
        /// <param name="Fi">Indicates, if Fi is Changed</param>
        /// <param name="OX">Indicates, if OX is Changed</param>
        /// <param name="OY">Indicates, if OY is Changed</param>
        /// <param name="Scaling">Indicates, if Scaling is Changed</param>
        /// <param name="MirrorX">Indicates, if MirrorX is Changed</param>
        /// <param name="MirrorY">Indicates, if MirrorY is Changed</param>
        /// <param name="AxChange">Indicates, if AxChange is Changed</param>
        /// <param name="e">EventArgs</param>
        private void graphControl_EventTransValueChange(Control sender, bool Theta, bool Fi, bool OX, bool OY, bool Scaling, bool MirrorX, bool MirrorY, bool AxChange, EventArgs e)
        {
            // The setting boxes are only refreshed while graphsetcontrol1 is shown in ClientPanel.
            if (ClientPanel.Controls.Contains(graphsetcontrol1))
                FillSettingTextBoxes(Theta, Fi, OX, OY, Scaling, MirrorX, MirrorY, AxChange);
            // stopPainting is set before any redraw. A pure offset change (OX or OY only) just
            // enables RedrawAllTimer, while any change to angle, scale, mirror or axes redraws at
            // once.
            stopPainting = true;
            if ((OX || OY) && !(Theta || Scaling || MirrorX || MirrorY || AxChange))
                RedrawAllTimer.Enabled = true;
            else
                RedrawAll();
        }

        #region GraphReadFromRt handling
        /// <summary>
        /// Maps a channel's save percentage p onto the bar. With chIndex below 0 or one channel it
        /// is 50 + p/2 (40 gives 70); with two channels 50 + ch*25 + p/4 (channel 1 at 80 gives
        /// 95); with more than two 20 + ch*10 + p/10 (channel 2 at 50 gives 45). Results above 100
        /// are clamped.
        /// </summary>
        private void GraphReadFromRt_EventSaveVector(int chIndex, int percent)
        {
            if (progressCt != null)
            {
                if (chIndex < 0)
                    percent = 50 + percent / 2;
                else
                {
                    if (Parameters.Params.NumbOfUsedChannels > 2)
                        percent = 20 + (chIndex * 10) + percent / 10;
                    else if (Parameters.Params.NumbOfUsedChannels > 1)
                        percent = 50 + chIndex * 25 + (percent / 4);
                    else
                        percent = 50 + percent / 2;
                }
                if (percent <= 100)
                    progressCt.Value = percent;
                else
                    progressCt.Value = 100;
            }
        }
        /// <summary>
        /// For a used channel, signals RefreshAllEvent. While the form is neither disposed nor
        /// killed, it uses Invoke to set the info text on the UI thread, because Windows Forms
        /// controls must be updated there. Invoke waits until the UI thread has run the delegate.
        /// </summary>
        private void GraphReadFromRt_EventNewVector(int chIndex, EventArgs e)
        {
            try
            {
                // chIndex indexes ArrayChannelsUsed directly; an out-of-range index lands in the
                // catch and is logged.
                if (Parameters.Params.ArrayChannelsUsed[chIndex])
                {
                    RefreshAllEvent.Set();
                    if (!DisposedForm && killed && graphControl != null)
                        Invoke(new SetTextInfoDelegate(PerformSetTextInfo), new object[] { "Ct:" + graphControl.Pointer[chIndex] });
                }
            }
            catch (Exception ex)
            {
                // The log text records the disposed and killed flags together with the exception
                // text and stack trace, so the form's state at failure can be seen.
                string the_Ex = ("d:" + (DisposedForm).ToString() + " k:" + (killed).ToString() + " " + Config.GetMemoryException(ex));
                the_Ex += " - " + ex.StackTrace;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, (int)Config.LogAreas.GRAPH, 902, "FgrapEventNewVector: " + the_Ex);
            }
        }
        /// <summary>
        /// Set informations into log.
        /// </summary>
        /// <param name="info">text for log.</param>
        private void PerformSetTextToLog(string info)
        {
            // Logs under the GRAPH area with the same message number the other logs in this form
            // use.
            VELRETOREventClass.EventSetMsgFromCSharpFire(0, (int)Config.LogAreas.GRAPH, 902, info);
        }

        /// <summary>
        /// Perform set text to info-object (rectangle on the top of graphic-window).
        /// </summary>
        /// <param name="info">information-text.</param>
        private void PerformSetTextInfo(string info)
        {
            // Skipped once the form is disposed or the set control is gone, so a late Invoke
            // doesn't reach a destroyed control.
            if (!DisposedForm && graphsetcontrol1 != null)
                graphsetcontrol1.TextInfo = info;
        }
        /// <summary>
        /// Perform progress-bar for loading graphic-data.
        /// </summary>
        /// <param name="setvalue">Value for progress-bar.</param>
        private void PerformProgress(int setvalue)
        {
            // A value at or above Maximum completes the bar: bVisProgress is cleared, the bar is
            // set to Maximum if needed and hidden. A lower value is stored in iprogsVal and shown.
            if (progressCt != null)
            {
                if (setvalue >= progressCt.Maximum)
                {
                    bVisProgress = false;
                    if (progressCt.Value != progressCt.Maximum) progressCt.Value = progressCt.Maximum;
                    if (progressCt.Visible) progressCt.Visible = false;
                }
                else
                {
                    iprogsVal = setvalue;
                    progressCt.Value = setvalue;
                }
            }
        }
        #endregion

        /// <summary>
        /// Fill setting-textboxes, sended by graphsetcontrol1_EventNewSetValue
        /// </summary>
        /// <param name="Theta">Indicates, if Theta is Changed</param>
        /// <param name="Fi">Indicates, if Fi is Changed</param>
        /// <param name="OX">Indicates, if OX is Changed</param>
        /// <param name="OY">Indicates, if OY is Changed</param>
        /// <param name="Scaling">Indicates, if Scaling is Changed</param>
        /// <param name="MirrorX">Indicates, if MirrorX is Changed</param>
        /// <param name="MirrorY">Indicates, if MirrorY is Changed</param>
        /// <param name="AxChange">Indicates, if AxChange is Changed</param>
        private void FillSettingTextBoxes(bool Theta, bool Fi, bool OX, bool OY, bool Scaling, bool MirrorX, bool MirrorY, bool AxChange)
        {
            // When all eight flags are set, the set control is first reinitialized from
            // graphControl, and the copies below then change only values that still differ.
            if (Theta && Fi && OX && OY && Scaling && MirrorX && MirrorY && AxChange)
            {
                graphsetcontrol1.SetInitValues(graphControl);
            }
            if ((Theta) && graphsetcontrol1.Theta != graphControl.TransTheta)
                graphsetcontrol1.Theta = graphControl.TransTheta;
            if ((Fi) && graphsetcontrol1.Fi != graphControl.TransFi)
                graphsetcontrol1.Fi = graphControl.TransFi;
            if ((OX) && graphsetcontrol1.OX != graphControl.TransOX)
                graphsetcontrol1.OX = graphControl.TransOX;
            if ((OY) && graphsetcontrol1.OY != graphControl.TransOY)
                graphsetcontrol1.OY = graphControl.TransOY;
            if ((Scaling) && graphsetcontrol1.Scaling != graphControl.TransScaling)
                graphsetcontrol1.Scaling = graphControl.TransScaling;
            if ((MirrorX) && graphsetcontrol1.MirrorX != graphControl.TransMirrorX)
                graphsetcontrol1.MirrorX = graphControl.TransMirrorX;
            if ((MirrorY) && graphsetcontrol1.MirrorY != graphControl.TransMirrorY)
                graphsetcontrol1.MirrorY = graphControl.TransMirrorY;
            if ((AxChange) && graphsetcontrol1.AxChange != graphControl.TransAxChange)
                graphsetcontrol1.AxChange = graphControl.TransAxChange;
        }
        #endregion

        #region other Functions
        /// <summary>
        /// Get position from Axis.
        /// </summary>
        /// <param name="GlobalAxisNumber">Number of axis.</param>
        /// <param name="bTest">if algorithm is set to middle of value and value is in different sign - change sign; else recalculate value for Menu G7_1.</param>
        /// <returns>POsition.</returns>
        double GetPos(int GlobalAxisNumber, bool bTest)
        {
            // Returns 0 for a negative axis or on any exception; otherwise one of three cases
            // below computes the position.
            double pos = 0;
            try
            {
                if (GlobalAxisNumber < 0) return 0;
                // When ModalGroup.TranOrientFifthAx holds 112 and the axis is one of ax1/ax2,
                // ax2's position is taken as an angle a in degrees: ax1 returns px*cos(a) +
                // rt*sin(a), ax2 returns px*sin(a) - rt*cos(a). With px 10, a 90 and rt 0, ax1
                // gives about 0 and ax2 gives 10.
                if (Channel.ModalInfo.Ggroup[ChannelIndex,(int)ModalGroup.TranOrientFifthAx] == 112) // is activ TRAORI
                    if (ax1 == GlobalAxisNumber || ax2 == GlobalAxisNumber)
                    { 
                        double px = Channel.Positions.AxPosAllData[ax1].WorkPiece_ActPos;
                        double py = Channel.Positions.AxPosAllData[ax2].WorkPiece_ActPos;
                        double rt = 0;
                        double rt2 = 0;
                        // rt takes this machine parameter for ax2 only when the read returns zero
                        // or more; otherwise it stays 0.
                        if (AlnoTo.Direct.Parameters.Params.GetDouble(217, (uint)ax2, AlnoTo.Direct.Parameters.Params.ePrmSrc.MCSP, ref rt2) >=0)
                            rt = rt2;
                      
                        // The offset is kept only when G53 is checked, or when the ActPos scope is
                        // on and the ComPos scope is off; otherwise rt is 0.
                        if ((!migraphG53.Checked) && (!bNeedScopePos || bNeedScopeCom)) rt = 0;
                        double trafangle1 = py * Math.PI/ (double)180;
                        py = px * Math.Sin(trafangle1) - rt * Math.Cos(trafangle1);
                        px = px * Math.Cos(trafangle1) + rt * Math.Sin(trafangle1);                       
                        if (ax1 == GlobalAxisNumber) return px;
                        return py;
                    } 
                // In G7.1 mode, retCyc picks which polar axis is scaled by dCyclSize; every term
                // of the normal calculation is multiplied by that factor.
                if (bG7_1 && ax1 == GlobalAxisNumber && retCyc == 1)
                {
                    pos = dCyclSize * Channel.Positions.AxPosAllData[ax1].WorkPiece_ActPos;
                    if ((migraphG53.Checked) || (bNeedScopePos || bNeedScopeCom))
                        pos = dCyclSize * (Channel.Positions.AxPosAllData[ax1].Machine_ActPos - Channel.Positions.AxPosAllData[ax1].DynLengthCorr);
                    else
                        pos += dCyclSize * (Channel.Positions.AxPosAllData[ax1].NullSet + Channel.Positions.AxPosAllData[ax1].NullShift);
                }
                else
                if (bG7_1 && ax2 == GlobalAxisNumber && retCyc == 2)
                {
                    pos = dCyclSize * Channel.Positions.AxPosAllData[ax2].WorkPiece_ActPos;
                    if ((migraphG53.Checked) || (bNeedScopePos || bNeedScopeCom))
                        pos = dCyclSize * (Channel.Positions.AxPosAllData[ax2].Machine_ActPos - Channel.Positions.AxPosAllData[ax2].DynLengthCorr);
                    else
                        pos += dCyclSize * (Channel.Positions.AxPosAllData[ax2].NullSet + Channel.Positions.AxPosAllData[ax2].NullShift);
                }
                else
                {
                    // In G53 display or either scope mode, the result is machine position minus
                    // dynamic length correction; otherwise it is workpiece position plus NullSet
                    // and NullShift, so 5, 100 and 2 give 107.
                    pos = Channel.Positions.AxPosAllData[GlobalAxisNumber].WorkPiece_ActPos;
                    if ((migraphG53.Checked) || (bNeedScopePos || bNeedScopeCom))
                        pos = Channel.Positions.AxPosAllData[GlobalAxisNumber].Machine_ActPos - Channel.Positions.AxPosAllData[GlobalAxisNumber].DynLengthCorr;
                    else
                        pos += Channel.Positions.AxPosAllData[GlobalAxisNumber].NullSet + Channel.Positions.AxPosAllData[GlobalAxisNumber].NullShift;
                }
            }
            catch
            {
                pos = 0;
            }
            return pos;
        }

        /// <summary>
        /// Get drawing-color.
        /// </summary>
        /// <returns>Color depends on bit in GraphicsLine.GraphActColor (Definition from RT-GATE).</returns>
        Color GetColor()
        {
            // Up to 99: codes 60 and 65 give colorTestG0 and other codes from 60 give colorTestG1;
            // 40 and 45 give dark gray and 40 to 59 black; 33 gives the thread color, 0 and 5 the
            // rapid color, and any other code, negative ones included, the normal color. Above 99:
            // 100 and 105 give dark gray, the rest black.
            short the_Color = 0;
            the_Color = Channel.GraphicsLine.GraphActColor[ChannelIndex]; // only for G0, G1, G2, G3, G5, Lines, Circles from RT

            if (the_Color <= 99)
            {
                if (the_Color >= 40)
                {
                    if (the_Color >= 60)
                    {
                        if (the_Color == 60 || the_Color == 65)
                            return colorTestG0;
                        else
                            return colorTestG1;
                    }
                    else
                    {
                        if (the_Color == 40 || the_Color == 45)
                            return Color.DarkGray;
                        else
                            return Color.Black;
                    }
                }
                else
                {
                    if (the_Color == 33)
                        return Display.ColorGraphThread;
                    else
                    {
                        if (the_Color == 0 || the_Color == 5)
                            return Display.ColorGraphRapid;
                        else
                            return Display.ColorGraphNorm;
                    }
                }
            }
            else
            {
                // HW- or Service-failture
                if (the_Color == 100 || the_Color == 105)
                    return Color.DarkGray;
                else
                    return Color.Black;
            }
        }

        /// <summary>
        /// Get GraphStatus refreshed from RT.
        /// </summary>
        void GetGraphStatusRefresh()
        {
            // Each runtime query counts as valid only with a positive return. This first block
            // syncs the three scope items and refreshes softkeys only if one changed while the
            // main operation menu is open.
            bool bTmp = false;
            int iCntCh = 0;
            // OEM
            if (Direct.Channel.GraphicsLine.GetGraphStates(ChannelIndex, Direct.Channel.GraphicsLine.enumGraphState.institutionScope, ref bTmp) > 0 && bNeedScopePos != bTmp)
            {
                iCntCh++;
                misubScopePos.Checked = bTmp;          //--->ItemEvent-->migraphOEMSet(true);
                bNeedScopePos = misubScopePos.Checked;
            }
            if (Direct.Channel.GraphicsLine.GetGraphStates(ChannelIndex, Direct.Channel.GraphicsLine.enumGraphState.manufacturerScope, ref bTmp) > 0 && bNeedScopeCom != bTmp)
            {
                iCntCh++;
                misubScopeCom.Checked = bTmp;          //--->ItemEvent-->migraphOEMSet(true);
                bNeedScopeCom = misubScopeCom.Checked;
            }
            if (Direct.Channel.GraphicsLine.GetGraphStates(ChannelIndex, Direct.Channel.GraphicsLine.enumGraphState.doubleDisplay, ref bTmp) > 0 && misubScopeDual.Checked != bTmp)
            {
                iCntCh++;
                misubScopeDual.Checked = bTmp;          //--->ItemEvent-->migraphOEMSet(true);
            }

            // The scope graph mode is set on every call from the two scope flags, even when
            // nothing changed.
            graphControl.SetGraphMode(Direct.Channel.GraphicsLine.enumGraphState.institutionScope, bNeedScopeCom || bNeedScopePos);            
            if (iCntCh > 0 &&                           // if any OEM-item is changed
                softkeyForm != null && Activ && softkeyForm.softkey.Menu.ActiveMenu != null
              && softkeyForm.softkey.Menu.ActiveMenu == mainMenuOperation  // if Main-Graph-Menu
                ) softkeyForm.softkey.ChangeText();     // refresh softkey
            
            // The counter is reused for the display items, which refresh softkeys only while
            // mainMenuVELRETOR is open.
            iCntCh = 0; // counter for changed-buttons
            int pxChanges, pyChanges, pzChanges; // bit-mask for axis
            if (Direct.Channel.GraphicsLine.GetGraphStates(ChannelIndex, Direct.Channel.GraphicsLine.enumGraphState.timeClearView, ref bTmp) > 0)
            {
                // The bit is recorded on every valid read, while the menu check,
                // Config.GraphicValueList and the controls change only when the value differs. The
                // check round-trips through the stored 1 or 0, so true becomes 1 and then true
                // again.
                bitsGraphState[0] = bTmp;
                if (migraphAutoClear.Checked != bTmp)
                {
                    iCntCh++;
                    Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.ClearView] = bTmp ? 1 : 0;
                    migraphAutoClear.Checked = Convert.ToBoolean(Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.ClearView]);
                    graphControl.SetGraphAutoClear(bTmp);
                    if (bSplit)
                        for (int i = 0; i < graphSplit.Length; i++)
                            graphSplit[i].SetGraphAutoClear(bTmp);
                }
            }
            if (Direct.Channel.GraphicsLine.GetGraphStates(ChannelIndex, Direct.Channel.GraphicsLine.enumGraphState.equal0Calculation, ref bTmp) > 0)
            {
                bitsGraphState[1] = bTmp;
                if (migraphG40.Checked != bTmp)
                {
                    iCntCh++;
                    Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.G40] = bTmp ? 1 : 0;
                    migraphG40.Checked = Convert.ToBoolean(Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.G40]);
                    graphControl.SetGraphG40(bTmp);
                    if (bSplit)
                        for (int i = 0; i < graphSplit.Length; i++)
                            graphSplit[i].SetGraphG40(bTmp);
                }
            }
            if (Direct.Channel.GraphicsLine.GetGraphStates(ChannelIndex, Direct.Channel.GraphicsLine.enumGraphState.calculationG53, ref bTmp) > 0)
            {
                bitsGraphState[2] = bTmp;
                if (migraphG53.Checked != bTmp)
                {
                    iCntCh++;
                    Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.G53] = bTmp ? 1 : 0;
                    migraphG53.Checked = Convert.ToBoolean(Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.G53]);
                    graphControl.SetGraphG53(bTmp);
                    if (bSplit)
                        for (int i = 0; i < graphSplit.Length; i++)
                            graphSplit[i].SetGraphG53(bTmp);
                }
            }
            if (Direct.Channel.GraphicsLine.GetGraphStates(ChannelIndex, Direct.Channel.GraphicsLine.enumGraphState.parallelProjection, ref bTmp) > 0)
            {
                bitsGraphState[3] = bTmp;
                // A parallel change doesn't add to iCntCh; instead it refreshes softkeys itself
                // when the open menu's first item is migraphParallelEnabled.
                if (bShowParallel != bTmp)
                {
                    Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.Paralell] = bTmp ? 1 : 0;
                    bShowParallel = Convert.ToBoolean(Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.Paralell]);
                    migraphParallelEnabled.Checked = bShowParallel;
                    graphControl.SetGraphParallel(bTmp);
                    if (bSplit)
                        for (int i = 0; i < graphSplit.Length; i++)
                            graphSplit[i].SetGraphParallel(bTmp);
                    if (softkeyForm != null && Activ && softkeyForm.softkey.Menu.ActiveMenu != null
                        && softkeyForm.softkey.Menu.ActiveMenu.MenuItems.Count>0
                        && softkeyForm.softkey.Menu.ActiveMenu.MenuItems[0] == migraphParallelEnabled
                        ) softkeyForm.softkey.ChangeText(); // refresh softkey if submenu is open
                }
            }
            if (Direct.Channel.GraphicsLine.GetGraphStates(ChannelIndex, Direct.Channel.GraphicsLine.enumGraphState.unscrollTool, ref bTmp) > 0 && misubUnwrap.Checked != bTmp)
            {
                iCntCh++;
                misubUnwrap.Checked = bTmp;
                bitsGraphState.IntNumber = Convert.ToInt32(Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.G53]);
                bitsGraphState[5] = bTmp;
                graphControl.SetGraphMode(Direct.Channel.GraphicsLine.enumGraphState.unscrollTool, bTmp);
                if (bSplit)
                    for (int i = 0; i < graphSplit.Length; i++)
                        graphSplit[i].SetGraphMode(Direct.Channel.GraphicsLine.enumGraphState.unscrollTool, bTmp);
            }
            if (Direct.Channel.GraphicsLine.GetGraphStates(ChannelIndex, Direct.Channel.GraphicsLine.enumGraphState.toolRelativeDeviation, ref bTmp) > 0 && misubIntErr.Checked != bTmp)
            {
                iCntCh++;
                misubIntErr.Checked = bTmp;
                bitsGraphState.IntNumber = Convert.ToInt32(Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.G53]);
                bitsGraphState[4] = bTmp;
                graphControl.SetGraphMode(Direct.Channel.GraphicsLine.enumGraphState.toolRelativeDeviation, bTmp);
                if (bSplit)
                    for (int i = 0; i < graphSplit.Length; i++)
                        graphSplit[i].SetGraphMode(Direct.Channel.GraphicsLine.enumGraphState.toolRelativeDeviation, bTmp);
            }
            // The axis masks start at 0 before the query, and listAxisParallel keeps the latest
            // valid masks for each channel.
            pxChanges = pyChanges = pzChanges = 0;
            if (Direct.Channel.GraphicsLine.GetGraphAxisMask(ChannelIndex, ref pxChanges, ref pyChanges, ref pzChanges) > 0)
            {
                if (pxChanges != listAxisParallel[ChannelIndex, 0] || pyChanges != listAxisParallel[ChannelIndex, 1] || pzChanges != listAxisParallel[ChannelIndex, 2])
                {
                    listAxisParallel[ChannelIndex, 0] = pxChanges;
                    listAxisParallel[ChannelIndex, 1] = pyChanges;
                    listAxisParallel[ChannelIndex, 2] = pzChanges;
                }

                // The menus are rewritten only when the stored masks differ from the bit structs'
                // current values. Each child item with ItemIndex 0 or more is checked from the bit
                // at that index, and a failure while doing so is ignored.
                if (listAxisParallel[ChannelIndex, 0] != bitsXpar.IntNumber || listAxisParallel[ChannelIndex, 1] != bitsYpar.IntNumber || listAxisParallel[ChannelIndex, 2] != bitsZpar.IntNumber)
                {
                    try
                    {
                        bitsXpar.IntNumber = listAxisParallel[ChannelIndex, 0]; // set int-value as struct
                        bitsYpar.IntNumber = listAxisParallel[ChannelIndex, 1]; // set int-value as struct
                        bitsZpar.IntNumber = listAxisParallel[ChannelIndex, 2]; // set int-value as struct
                        for (int i = 0; i < miParallelX.MenuItems.Count; i++) // set bits from int-Value into menu-items X
                        {
                            VelretorMenuItem mi = (VelretorMenuItem)miParallelX.MenuItems[i];
                            if (mi.ItemIndex > -1)
                                mi.Checked = bitsXpar[mi.ItemIndex];
                        }
                        for (int i = 0; i < miParallelY.MenuItems.Count; i++) // set bits from int-Value into menu-items Y
                        {
                            VelretorMenuItem mi = (VelretorMenuItem)miParallelY.MenuItems[i];
                            if (mi.ItemIndex > -1)
                                mi.Checked = bitsYpar[mi.ItemIndex];
                        }
                        for (int i = 0; i < miParallelZ.MenuItems.Count; i++) // set bits from int-Value into menu-items Z
                        {
                            VelretorMenuItem mi = (VelretorMenuItem)miParallelZ.MenuItems[i];
                            if (mi.ItemIndex > -1)
                                mi.Checked = bitsZpar[mi.ItemIndex];
                        }
                    }
                    catch { }
                    if (softkeyForm != null && Activ) softkeyForm.softkey.ChangeText(); // set Softkeys
                }
            }

            // The counter covers the display items from G40 onward except the parallel flag, which
            // refreshed softkeys itself above.
            if (iCntCh > 0)     // if any buttons are changed
                if (softkeyForm != null && Activ && softkeyForm.softkey.Menu.ActiveMenu != null &&
                    softkeyForm.softkey.Menu.ActiveMenu == mainMenuVELRETOR) softkeyForm.softkey.ChangeText(); // softkeys changed
        }

        /// <summary>
        /// OnDragDrop.
        /// - event is raised when a file is dragged to the window.
        /// </summary>
        /// <param name="filenames">absolute filenames.</param>
        /// <param name="dropevent">only for extended sources: &lt; 0- just format refreshed, 1 = left mouse button, 2 = right mouse button.</param>
        protected override void OnDragDropPrivate(string[] filenames, int dropevent)
        {
            // Only the first file is used, and its extension is compared in lower case. An .xyz
            // file restarts the fit time, shows progress, loads graph data and redraws; an .stl
            // file opens as stock; other files are ignored. Errors, including an empty array, are
            // logged and shown in a message box.
            try
            {
                System.IO.FileInfo _npf = new System.IO.FileInfo(filenames[0]);
                
                if (_npf.Extension.ToLower() == ".xyz")
                {
                    graphControl.lStartFitTime = DateTime.Now.Ticks;
                    ShowProgressBar(true);
                    GraphReadFromRt.OpenGraphData(filenames[0], ChannelIndex);
                    RedrawAll();
                }
                else
                if (_npf.Extension.ToLower() == ".stl")
                {
                    GraphStockOpen(filenames[0], true);
                }
            }
            catch (Exception eofr)
            {
                string the_ex = Config.GetMemoryException(eofr);
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, (int)Config.LogAreas.GRAPH, 902, the_ex);
                try { VELRETORMessageBox.Show(this, the_ex); }
                catch { }
            }
            // The progress bar is hidden after every drop, whether it succeeded, failed or was
            // ignored.
            bVisProgress = false;
            if (progressCt != null)
                progressCt.Visible = bVisProgress;
        }

        /// <summary>
        /// OnMousewheel event, e.g. to scroll file-browser.
        /// </summary>
        /// <param name="e">MouseEventArgs.</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }
        /// <summary>
        /// On Mousewheel for graphic-Form.
        /// </summary>
        /// <param name="e">MouseEventArgs.</param>
        /// <param name="Clicks">clicks of 5er-step.</param>
        /// <param name="Delta">delta-value; plus or minus.</param>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            // The zoom factor is 1.1 for a zero or positive delta and 0.9 for a negative one. The
            // mouse position is moved into client coordinates by subtracting the frame size (Width
            // - ClientSizeMain.Width) and then turned into percent.
            Point trans = new Point(0, 0);
            trans.X += (Width - ClientSizeMain.Width);
            trans.Y += (Height - ClientSizeMain.Height);
            double fparam = 1.1; // factor to zoom
            if (Delta < 0) fparam = 0.9;
            int locX = e.X - trans.X;
            int locY = e.Y - trans.Y;
                        trans = e.Location;
            locX = trans.X - (Width - ClientSizeMain.Width);
            locY = trans.Y - (Height - ClientSizeMain.Height);

            bool makemove = (locX >= 0 && locX <= Width && locY >= 0 && locY <= ClientSizeMain.Height);
            {
                // Integer division produces the percent: with a client width of 800, locX 400
                // gives 50. Both values are then clamped to the range 0 to 100.
                short posx = Convert.ToInt16(locX * 100 / ClientSizeMain.Width);
                short posy = Convert.ToInt16(locY * 100 / ClientSizeMain.Height); // relativ position in procent
                if (posx < 0) posx = 0; if (posy < 0) posy = 0;
                if (posx > 100) posx = 100; if (posy > 100) posy = 100;

                if (makemove)
                {
                    // In split view, the percent is doubled and 100 is subtracted for the right or
                    // bottom half, so 75 becomes 50 in the right pane. Top left zooms
                    // graphSplit[0], top right graphSplit[1], bottom left graphSplit[2] and bottom
                    // right graphControl.
                    if (bSplit)
                    {
                        posx *= 2;
                        posy *= 2; // relativ position in procent
                        if (locX >= 0 && locX <= Width && locY >= 0 && locY <= Height)
                        {
                            if (locY >= Height / 2)
                            {
                                posy -= 100;
                                if (locX >= Width / 2)
                                {
                                    posx -= 100;
                                    graphControl.Zoom(fparam, posx, posy);
                                }
                                else
                                    graphSplit[2].Zoom(fparam, posx, posy);
                            }
                            else
                            {
                                if (locX >= Width / 2)
                                {
                                    posx -= 100;
                                    graphSplit[1].Zoom(fparam, posx, posy);
                                }
                                else
                                    graphSplit[0].Zoom(fparam, posx, posy);
                            }
                        }
                    }
                    else
                        graphControl.Zoom(fparam, posx, posy);
                }
            }
            // The base handler runs after the zoom, whether or not the pointer was inside the
            // client area.
            base.MouseWheelEvent(e, Clicks, Delta);
        }
        #endregion

        /// <summary>
        /// Cleanup opened-forms.
        /// </summary>
        protected override void DisposeAll()
        {
            // Disposes the form's dialog, set control, split controls, brush, timer and progress
            // bar, and clears most of their references, before the base cleanup runs.
            if (saveFileDialog1 != null) saveFileDialog1.Dispose();
            saveFileDialog1 = null;
            if (graphsetcontrol1 != null) graphsetcontrol1.Dispose();
            graphsetcontrol1 = null;
            pClass = null;
            for (int i = 0; i < graphSplit.Length; i++)
                if (graphSplit[i] != null) graphSplit[i].Dispose();
            if (myBrush != null) myBrush.Dispose();
            myBrush = null;
            if (RedrawAllTimer != null) RedrawAllTimer.Dispose();
            if (progressCt != null) progressCt.Dispose();
            progressCt = null;
            base.DisposeAll();
        }
        #endregion

    }

}
