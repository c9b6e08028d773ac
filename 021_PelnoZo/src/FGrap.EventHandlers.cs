/*
 * Keeps the graphics form's menu captions, enabled states and view plane in step with the control.
 * A language change relabels the menu items, and run-state and test-state events recompute which
 * items may be used. G-code modal events update the polar-axis pair and the plane the view
 * follows. InitGraphVar primes that state by feeding the G-code handler groups 21 and 2 as if
 * those events had arrived. Key handlers send arrow and page keys to rotation or zoom-window
 * commands when those softkey menus are open, and otherwise pan the graph control. First
 * activation subscribes to the runtime reader's vector events, hiding unsubscribes them, and
 * activation and closing both set killed and signal RefreshAllEvent.
 */
using Channel = AlnoTo.Channel;
using Direct = AlnoTo.Direct;
using System;
using System.Numerics;
using System.Windows.Forms;

using CalraDor;
using AlnoTo;
using TelmeDor;
using CalvoLio;

namespace PelnoZo
{
    public partial class FGrap : TouchForm
    {
        /// <summary>
        /// Reassigns every localized caption from Graphic_Language and ends with the base call, so
        /// the base form applies its own texts after this form's items are set.
        /// </summary>
        protected override void SetLanguageModified ()
        {
            // Culture has to be set before any caption is read, because every Graphic_Language
            // property below resolves against it.
            Graphic_Language.Culture = AlnoTo.Language.Culture;

            Caption = Graphic_Language.GraphCaption;

            migraphAutoClear.Text = Graphic_Language.migraphAutoClear;
            migraphchs.Text = Graphic_Language.migraphchs;
            migraphG0.Text = Graphic_Language.migraphG0;
            migraphG40.Text = Graphic_Language.migraphG40;
            migraphG53.Text = Graphic_Language.migraphG53;
            migraphgraph.Text = Graphic_Language.migraphgraph;
            migraphgraphClear.Text = Graphic_Language.migraphgraphClear;
            migraphgraphline.Text = Graphic_Language.migraphgraphline;
            migraphgraphRedraw.Text = Graphic_Language.migraphgraphRedraw;
            migraphgraphsave.Text = Graphic_Language.migraphgraphsave;
            migraphgraphSketch.Text = Graphic_Language.migraphgraphSketch;
            migraphmove.Text = Graphic_Language.migraphmove;
            migraphmove5.Text = Graphic_Language.migraphmove5;
            migraphmove6.Text = Graphic_Language.migraphmove6;
            migraphmove7.Text = Graphic_Language.migraphmove7;
            migraphmove8.Text = Graphic_Language.migraphmove8;
            migraphmoveDown.Text = Graphic_Language.migraphmoveDown;
            migraphmoveLeft.Text = Graphic_Language.migraphmoveLeft;
            migraphmoveRight.Text = Graphic_Language.migraphmoveRight;
            migraphmoveUp.Text = Graphic_Language.migraphmoveUp;
            migraphParallel.Text = Graphic_Language.migraphParallel;
            migraphParallelEnabled.Text = Graphic_Language.migraphenabled;
            // The three parallel axis items reuse the parallel caption with an axis letter in
            // front, for example "X " followed by that caption.
            miParallelX.Text = "X " + Graphic_Language.migraphParallel;
            miParallelY.Text = "Y " + Graphic_Language.migraphParallel;
            miParallelZ.Text = "Z " + Graphic_Language.migraphParallel;
            migraphRedo.Text = Graphic_Language.migraphRedo;
            migraphrot.Text = Graphic_Language.migraphrot;
            migraphrotDown.Text = Graphic_Language.migraphrotDown;
            migraphrotLeft.Text = Graphic_Language.migraphrotLeft;
            migraphrotRight.Text = Graphic_Language.migraphrotRight;
            migraphrotUp.Text = Graphic_Language.migraphrotUp;
            migraphsplit.Text = Graphic_Language.migraphsplit;
            migraphUndo.Text = Graphic_Language.migraphUndo;
            migraphview.Text = Graphic_Language.migraphview;
            migraphviewCar.Text = Graphic_Language.migraphviewCar;
            migraphviewFKR.Text = Graphic_Language.migraphviewFKR;
            migraphviewIso.Text = Graphic_Language.migraphviewIso;
            migraphviewSet.Text = Graphic_Language.migraphviewSet;
            migraphviewXY.Text = Graphic_Language.migraphviewXY;
            migraphviewZX.Text = Graphic_Language.migraphviewZX;
            migraphviewZY.Text = Graphic_Language.migraphviewZY;
            migraphXYset.Text = Graphic_Language.migraphXYset;
            migraphXZset.Text = Graphic_Language.migraphXZset;
            migraphYZset.Text = Graphic_Language.migraphYZset;
            migraphzoom.Text = Graphic_Language.migraphzoom;
            migraphzoomfit.Text = Graphic_Language.migraphzoomfit;
            migraphzoomIn.Text = Graphic_Language.migraphzoomIn;
            migraphzoomOut.Text = Graphic_Language.migraphzoomOut;
            migraphzoomwin.Text = Graphic_Language.migraphzoomwin;
            migraphzoomwinDown.Text = Graphic_Language.migraphzoomwinDown;
            migraphzoomwinIn.Text = Graphic_Language.migraphzoomwinIn;
            migraphzoomwinLeft.Text = Graphic_Language.migraphzoomwinLeft;
            migraphzoomwinOut.Text = Graphic_Language.migraphzoomwinOut;
            migraphzoomwinRight.Text = Graphic_Language.migraphzoomwinRight;
            migraphzoomwinSet.Text = Graphic_Language.migraphzoomwinSet;
            migraphzoomwinUp.Text = Graphic_Language.migraphzoomwinUp;
            migrapnew.Text = Graphic_Language.migrapnew;
            misubgraph0.Text = Graphic_Language.misubgraph0;
            misubgraph9.Text = Graphic_Language.misubgraph9;
            misubgraphsave.Text = Graphic_Language.misubgraphsave;
            migraphtrans.Text = Graphic_Language.migraphtrans;
            migraphLimitNo.Text = Graphic_Language.migraphLimitNo;
            migraphLimitShow.Text = Graphic_Language.migraphLimitShow;
            migraphVisTool.Text = Graphic_Language.migraphToolRadius;
            migraphColor.Text = Graphic_Language.migraphToolColor;
            migraphExport.Text = Graphic_Language.migraphgraphsave;
            migraphImport.Text = CommonText.MenuImport;
            migraphAutoPlane.Text = Graphic_Language.migraphAutoPlane;
            migraphzoomWithG0.Text = Graphic_Language.migraphzoomWithG0;
            misubVisToolLength.Text = Graphic_Language.migraphToolLength;
            // The IEN item joins a fixed prefix with the shared on/off caption, and the unwrap
            // item keeps a fixed text that does not depend on the language.
            misubIntErr.Text = "IEN "+CommonText.OnOff;
            misubUnwrap.Text = "Unwrap (G7.1)";

            // Screens taller than 768 pixels get the longer "Scope mode" captions for the two
            // position items, and smaller screens get the short form; the dual item always uses
            // the long text.
            if (Display.FullScreen.Height > 768)
            {
                misubScopePos.Text = "Scope mode ActPos";
                misubScopeCom.Text = "Scope mode ComPos";
            }
            else
            {
                misubScopePos.Text = "Scope ActPos";
                misubScopeCom.Text = "Scope ComPos";
            }
            misubScopeDual.Text = "Scope mode Dual";

            // This second assignment replaces the caption migraphExport received earlier, so the
            // combined import/export text is the one that stays.
            migraphExport.Text = CommonText.MenuImport + " /" + CommonText.MenuExport;
            // The CL save item only receives a caption when CL data saving is enabled; otherwise
            // its text is left as it was.
            if (EnabledCLDataSave)
            {
                migraphsaveCl.Text = Graphic_Language.migraphgraphsave + " CL";
            }
            migraphStockSet.Text = Graphic_Language.StockSet;
            migraphStockFit.Text = Graphic_Language.StockFit;
            migraphStockChange.Text = Graphic_Language.StockChange;
            migraphStockShow.Text = Graphic_Language.StockShow;
            migraphStockSave.Text = Graphic_Language.StockExport;
            migraphStockDel.Text = Graphic_Language.StockDelete;
            // The localized XYZ file filter is stored in strFilterXyz for later use by file
            // dialogs of this form.
            strFilterXyz = CommonText.TextFilesFilterXyz;


            // STL caption and filter are only set when STL opening is enabled, and an openFile
            // dialog that already exists gets the new filter at once.
            if (EnabledStlOpen)
            {
                migraphStockOpen.Text = Graphic_Language.StockOpen;
                strFilterStl = CommonText.TextFilesFilterStl;
                if(openFile != null)
                {
                    openFile.Filter = strFilterStl;
                }
            }
            base.SetLanguageModified();
        }

        /// <summary>
        /// Primes polar-axis and plane state by calling the G-code handler for groups 21 and 2 on
        /// the current channel, as though both modal groups had just changed; the handler reads
        /// neither the -1 value nor the null argument.
        /// </summary>
        private void InitGraphVar ()
        {
            // Menu enable states are computed first, so they reflect the current run and test
            // state before plane handling can change the view.
            SetMenuG40G53();
            RtInterface_EventGCode(ChannelIndex, 21, -1, null);
            RtInterface_EventGCode(ChannelIndex, 2, -1, null);
        }

        /// <summary>
        /// Recomputes the enabled state of the items that depend on program run and test state, and
        /// records in changed whether any of the six tracked items flipped, so softkey texts are
        /// only refreshed when needed.
        /// </summary>
        private void SetMenuG40G53 ()
        {
            bool changed = false;
            bool enable;
            // The first group (G40, limit, IEN) is usable only while the channel's test flag is
            // set and level 1 of the program table reports no running program.
            enable = Channel.State.ArrayTest[ChannelIndex] && Channel.Programs.ChProgLevelMdiAut[ChannelIndex, 1].ProgramRun == 0;
            if (migraphG40.Enabled != enable)
            {
                changed = true;
                migraphG40.Enabled = enable;
            }
            if (migraphLimitNo.Enabled != enable)
            {
                changed = true;
                // migraphG40.Enabled was already set to enable above, so copying it keeps the
                // limit and IEN items equal to the G40 item.
                migraphLimitNo.Enabled = migraphG40.Enabled;
            }
            if (misubIntErr.Enabled != enable)
            {
                changed = true;
                misubIntErr.Enabled = migraphG40.Enabled;
            }
            
            // The second group (G53, parallel enable, unwrap) depends only on no program running,
            // not on the test flag.
            enable = (Channel.Programs.ChProgLevelMdiAut[ChannelIndex, 1].ProgramRun == 0);
            if (migraphG53.Enabled != enable)
            {
                changed = true;
                migraphG53.Enabled = enable;
            }
            if(migraphParallelEnabled.Enabled != enable)
            {
                changed = true;
                migraphParallelEnabled.Enabled = migraphG53.Enabled;
            }
            if (misubUnwrap.Enabled != enable)
            {
                changed = true;
                misubUnwrap.Enabled = migraphG53.Enabled;
            }
            // Each parallel axis submenu is enabled only when parallel display is on and the
            // parallel-enable item is usable, and each child follows its parent; these assignments
            // do not set changed, so on their own they cause no softkey refresh.
            miParallelX.Enabled = bShowParallel && migraphParallelEnabled.Enabled;
            foreach (MenuItem item in miParallelX.MenuItems)
            {
                item.Enabled = miParallelX.Enabled;
            }

            miParallelY.Enabled = bShowParallel && migraphParallelEnabled.Enabled;
            foreach (MenuItem item in miParallelY.MenuItems)
            {
                item.Enabled = miParallelY.Enabled;
            }

            miParallelZ.Enabled = bShowParallel && migraphParallelEnabled.Enabled;
            foreach (MenuItem item in miParallelZ.MenuItems)
            {
                item.Enabled = miParallelZ.Enabled;
            }

            // Softkey texts are refreshed only while the form is active and a softkey form exists.
            if (softkeyForm != null && Activ)
            {
                if (changed) softkeyForm.softkey.ChangeText();
            }
        }

        private void CallGraphChangePlane (bool @set)
        {
            if (bSplit) return;
            if ((graphControl.GetThetaXY && graphControl.GetFiXY)
            || (graphControl.GetThetaXZ && graphControl.GetFiXZ)
            || (graphControl.GetThetaZY && graphControl.GetFiZY))
            {
                // Only the three TGrPlane values are handled; any other iPlane value leaves the
                // view unchanged.
                switch (iPlane)
                {
                    case (int)TelmeDor.TGrPlane.XY: /* XY */
                        graphControl.SetViewXY(graphControl.GetViewXYZ(iPlane - 17));
                        break;
                    case (int)TelmeDor.TGrPlane.XZ: /* XZ */
                        graphControl.SetViewXZ(graphControl.GetViewXYZ(iPlane - 17));
                        break;
                    case (int)TelmeDor.TGrPlane.YZ: /* ZY */
                        graphControl.SetViewYZ(graphControl.GetViewXYZ(iPlane - 17)); 
                        break;
                }
            }
        }

        private void GetSetRegistry_EventUserNameChange (string username, int permissions)
        {
        }

        private void RtInterface_EventAxisChange (int chIndex)
        {
            GetDescartesAxisList(chIndex);
        }

        /// <summary>
        /// Recalculates diameter axes only when the reported global axis belongs to this form's
        /// channel, and does nothing before loading has finished or while the axis list is null.
        /// </summary>
        private void RtInterface_EventAxisDiam (int AxIndex, EventArgs e)
        {
            if (!GetAfterLoad()) return;
            if (Channel.Positions.ChannelAxisList == null) return;
            bool ch = false;
            // The count check keeps ChannelIndex inside the list; each local axis i is then mapped
            // to its global index so it can be compared with AxIndex.
            if (Channel.Positions.ChannelAxisList.Count > ChannelIndex)
            {
                for (int i = 0; i < Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
                {
                    if (Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex) == AxIndex)
                    {
                        ch = true;
                        break;
                    }
                }
            }
            if (ch)
                GetDiamAxis();
        }

        /// <summary>
        /// Ignores other channels. For group 21, the value 112 marks bG12_1 and fetches the two
        /// polar axes as global indices, and any other value clears bG12_1 and sets both axes to
        /// -1. For group 2, the plane value goes to iPlane and the view is re-applied when
        /// automatic plane is on.
        /// </summary>
        private void RtInterface_EventGCode (int chIndex, int Group, int Value, EventArgs e)
        {
            if (chIndex != ChannelIndex) return;
            if (Group == 21)
            {
                if (Channel.ModalInfo.Ggroup[ChannelIndex, 21] == 112)
                {
                    if (!bG12_1)
                    {
                        bG12_1 = true;
                    }
                    // A return value other than 1 leaves no valid polar pair, so both axes become
                    // -1; those -1 values are still passed through CalGlobalAxisIndex below.
                    if (Direct.Channel.Positions.GetPolarAxisIndex(ChannelIndex, ref ax1, ref ax2) != 1)
                    {
                        ax1 = -1;
                        ax2 = -1;
                    }
                    ax1 = Channel.Positions.CalGlobalAxisIndex(ax1, ChannelIndex);
                    ax2 = Channel.Positions.CalGlobalAxisIndex(ax2, ChannelIndex);
                }
                else
                {
                    bG12_1 = false;
                    ax1 = -1;
                    ax2 = -1;
                }
            }

            if (Group == 2)
            {
                // iPlane is stored even when automatic plane is off, so a later
                // CallGraphChangePlane uses the latest plane.
                iPlane = Channel.ModalInfo.Ggroup[ChannelIndex, 2];
                if (bAutoPlane)
                {
                    CallGraphChangePlane(true);
                }
            }
        }

        /// <summary>
        /// A change in run state can enable or disable the G40 and G53 groups, so the menu state is
        /// recomputed.
        /// </summary>
        private void RtInterface_EventProgramRun (int chIndex, int chModes, int chRun, EventArgs e)
        {
            SetMenuG40G53();
        }

        /// <summary>
        /// After the runtime has cleared the graph data, the transformation-clear state is reset to
        /// false on the main control and, in split view, on each split control.
        /// </summary>
        private void RtInterface_EventGraphData (int chIndex, int DataLength, bool wasClear, EventArgs e)
        {
            if (wasClear)
            {
                graphControl.SetTransClear(false);
                if (bSplit)
                {
                    for (int i = 0; i < graphSplit.Length; i++)
                    {
                        graphSplit[i].SetTransClear(false);
                    }
                }
            }
        }

        /// <summary>
        /// The test flag decides the G40 group, so a test-mode change recomputes the menu state.
        /// </summary>
        private void RtInterface_EventOperationTest (int chIndex, EventArgs e)
        {
            SetMenuG40G53();
        }

        /// <summary>
        /// Setting killed to false stops GraphReadFromRt_EventNewVector from marshalling text to
        /// this form, and the signal wakes anything waiting on RefreshAllEvent.
        /// </summary>
        private void FGrap_Closed (object sender, EventArgs e)
        {
            killed = false;
            RefreshAllEvent.Set();
        }

        private void FGrap_Deactivate (object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Subscribes to the reader's new-vector and save-vector events and sets killed to true,
        /// which lets GraphReadFromRt_EventNewVector update the info text; RefreshAllEvent is then
        /// signalled.
        /// </summary>
        private void FGrap_EventFirstActivated (Control sender)
        {
            GraphReadFromRt.EventNewVector += new GraphReadFromRt.EventNewVectorDelegate(GraphReadFromRt_EventNewVector);
            GraphReadFromRt.EventSaveVector += new GraphReadFromRt.EventSaveVectorDelegate(GraphReadFromRt_EventSaveVector);
            killed = true;
            RefreshAllEvent.Set();
        }

        /// <summary>
        /// Removing freshly created delegates works because delegate equality compares target and
        /// method, so both earlier subscriptions are detached.
        /// </summary>
        private void FGrap_HideEventTick (object sender, EventArgs e)
        {
            GraphReadFromRt.EventNewVector -= new GraphReadFromRt.EventNewVectorDelegate(GraphReadFromRt_EventNewVector);
            GraphReadFromRt.EventSaveVector -= new GraphReadFromRt.EventSaveVectorDelegate(GraphReadFromRt_EventSaveVector);
        }

        /// <summary>
        /// Without Shift or Alt, the open softkey menu is identified by its first item:
        /// migraphrotLeft means the rotation menu and migraphzoomwinLeft the zoom-window menu, and
        /// arrows run the matching command. Otherwise arrows pan graphControl, and the Ctrl state
        /// is passed to the pan call.
        /// </summary>
        private void FGrap_KeyDown (object sender, KeyEventArgs e)
        {
            if (!e.Shift && !e.Alt)   // shift state
            {
                if (e.KeyCode == Keys.Up)
                {
                    if (softkeyForm.softkey.Menu.ActiveMenu.MenuItems[0] == migraphrotLeft)
                    {
                        migraphrotUp_Command();
                    }
                    else if (softkeyForm.softkey.Menu.ActiveMenu.MenuItems[0] == migraphzoomwinLeft)
                    {
                        migraphzoomwinUp_Command();
                    }
                    else
                    {
                        graphControl.MoveUp(e.Control);
                    }
                }
                else if (e.KeyCode == Keys.Down)
                {
                    if (softkeyForm.softkey.Menu.ActiveMenu.MenuItems[0] == migraphrotLeft)
                    {
                        migraphrotDown_Command();
                    }
                    else if (softkeyForm.softkey.Menu.ActiveMenu.MenuItems[0] == migraphzoomwinLeft)
                    {
                        migraphzoomwinDown_Command();
                    }
                    else
                    {
                        graphControl.MoveDown(e.Control);
                    }
                }
                else if (e.KeyCode == Keys.Left)
                {
                    if (softkeyForm.softkey.Menu.ActiveMenu.MenuItems[0] == migraphrotLeft)
                    {
                        migraphrotLeft_Command();
                    }
                    else if (softkeyForm.softkey.Menu.ActiveMenu.MenuItems[0] == migraphzoomwinLeft)
                    {
                        migraphzoomwinLeft_Command();
                    }
                    else
                    {
                        graphControl.MoveLeft(e.Control);
                    }
                }
                else if (e.KeyCode == Keys.Right)
                {
                    if (softkeyForm.softkey.Menu.ActiveMenu.MenuItems[0] == migraphrotLeft)
                    {
                        migraphrotRight_Command();
                    }
                    else if (softkeyForm.softkey.Menu.ActiveMenu.MenuItems[0] == migraphzoomwinLeft)
                    {
                        migraphzoomwinRight_Command();
                    }
                    else
                    {
                        graphControl.MoveRight(e.Control);
                    }
                }
                else if (e.KeyCode == Keys.Prior && !e.Control)
                {
                    if (softkeyForm.softkey.Menu.ActiveMenu.MenuItems[0] == migraphzoomwinLeft)
                    {
                        migraphzoomwinOut_Command();
                    }
                    else
                    {
                        graphControl.MoveUp(true);
                        graphControl.MoveUp(true);
                    }
                }
                else if (e.KeyCode == Keys.Next && !e.Control)
                {
                    if (softkeyForm.softkey.Menu.ActiveMenu.MenuItems[0] == migraphzoomwinLeft)
                    {
                        migraphzoomwinIn_Command();
                    }
                    else
                    {
                        graphControl.MoveDown(true);
                        graphControl.MoveDown(true);
                    }
                }
                else if (e.KeyCode == Keys.Add || e.KeyCode == Keys.Multiply)
                {
                    graphControl.Zoom(1.1, 50, 50);
                }
                else if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.Divide)
                {
                    graphControl.Zoom(0.9, 50, 50);
                }
            }
            // Delete is tested outside the modifier check, so Delete with Shift or Alt also
            // clears.
            if (e.KeyCode == Keys.Delete)
            {
                miClear_Command();
            }
        }

        /// <summary>
        /// Escape turns sketch mode off and drops any zoom window, and it refreshes softkeys only
        /// if sketch had been on and the form is active. Enter without modifiers in the zoom-window
        /// menu applies the zoom window.
        /// </summary>
        private void FGrap_KeyUp (object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                bool ch = migraphgraphSketch.Checked;
                migraphgraphSketch.Checked = false;
                graphControl.SetViewSketch(migraphgraphSketch.Checked);
                graphControl.ZoomWinClear();
                if (ch && Activ)
                {
                    softkeyForm.softkey.ChangeText();
                }
            }
            if (e.KeyCode == Keys.Return && !e.Shift && !e.Alt && !e.Control && softkeyForm.softkey.Menu.ActiveMenu.MenuItems[0] == migraphzoomwinLeft)
            {
                migraphzoomwinSet_Command();
            }
        }
    }
}
