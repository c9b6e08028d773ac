/*
 * Manages the graph window's lifecycle, layout and view-menu state for FGrap. Closing, handle
 * destruction and OnClosed clear the channel's window-open flag and set killed to false so the
 * background RedrawThread leaves its loop; OnClosed also detaches the static event handlers, and
 * handle destruction aborts the thread. RedrawAll brings the view-menu checks in line with
 * graphControl's orientation and then arms RedrawAllTimer. The timer's tick resets buffers,
 * rewinds each checked channel's Pointer to the clear item and signals RefreshAllEvent, which
 * starts a new pass of the redraw thread. In split mode, Fit, Clear, the timer tick and resizing
 * update the three graphSplit views alongside graphControl.
 */
namespace PelnoZo
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Diagnostics;
	using global::System.Drawing;
	using global::System.IO;
	using global::System.Numerics;
	using global::System.Text;
	using global::System.Threading;
	using global::System.Windows.Forms;
	using global::Microsoft.Win32;
	using global::CalraDor;
	using global::AlnoTo;
	using static global::AlnoTo.AutoRefresh;
	using global::AlnoTo.Channel;
	using global::AlnoTo.Direct;
	using global::AlnoTo.Measure;
	using global::AlnoTo.Parameters;
	using global::CalvoLio;
	using global::TelmeDor;
	using global::GalveNia;
	using Config = global::TelmeDor.Config;
	public partial class FGrap : TouchForm { 
		/// <summary>
		/// Clears the IsGraphWinOpened flag of this channel's graph data before the form closes.
		/// Any exception from the lookup is swallowed, so closing always reaches base.OnClosing.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
		    try
		    {
                GraphReadFromRt.GraphData gdata = GraphReadFromRt.GetGraphData(ChannelIndex);
                if (gdata != null) 
                    gdata.IsGraphWinOpened = false;
            }
		    catch
		    {
		    }
			base.OnClosing(e);
		}
		/// <summary>
		/// Setting killed to false ends the redraw thread's while (killed) loop. The handlers this
		/// form attached to static events are then detached; a static event keeps a reference to
		/// each handler's target, so otherwise the closed form would stay reachable and keep
		/// receiving events.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			killed = false;
			// Stores the current view's eight names through SetFormProperties one last time before
			// teardown.
			SetCurrentPV();
			GraphReadFromRt.EventNewVector -= GraphReadFromRt_EventNewVector;
			GraphReadFromRt.EventSaveVector -= GraphReadFromRt_EventSaveVector;
			AlnoTo.Channel.State.EventOperationTest -= RtInterface_EventOperationTest;
			AlnoTo.Channel.Programs.EventProgramRun -= RtInterface_EventProgramRun;
			AlnoTo.Channel.ModalInfo.EventGCode -= RtInterface_EventGCode;
			AlnoTo.Channel.Positions.EventAxisChange -= RtInterface_EventAxisChange;
			AlnoTo.Channel.GraphicsLine.EventGraphData -= RtInterface_EventGraphData;
			AlnoTo.Measure.Axes.EventAxisDiam -= RtInterface_EventAxisDiam;
			AlnoTo.AutoRefresh.EventFirstRefreshDataRun -= AutoRefresh_EventFirstRefreshRun;
			AlnoTo.Parameters.Params.EventParModified -= VELRETOREventClass_EventParModified;
			GalveNia.GetSetRegistry.EventUserNameChange -= GetSetRegistry_EventUserNameChange;
			base.OnClosed(e);
		}
		/// <summary>
		/// Re-syncs three checkable menu items with their backing flags. The softkey text is
		/// rebuilt only when a check actually changes, the form is Activ, and the menu holding that
		/// item is the active one or is reported by GetFirstMenuItem.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
		    try
		    {
                if (misubTestDifColor.Checked != TestDifColor)
                {
                    misubTestDifColor.Checked = TestDifColor;
                    if (softkeyForm != null) {
                        if (Activ && softkeyForm.softkey.Menu.ActiveMenu != null && softkeyForm.softkey.Menu.ActiveMenu == mainMenuOperation) 
                            softkeyForm.softkey.ChangeText();
                    }
                }
                if (migraphAutoPlane.Checked != bAutoPlane)
                {
                    migraphAutoPlane.Checked = bAutoPlane;
                    if (softkeyForm != null) {
                        if (Activ  && softkeyForm.softkey.Menu.ActiveMenu != null && softkeyForm.softkey.Menu.ActiveMenu == migraphgraph) 
                            softkeyForm.softkey.ChangeText();
                    }
                }
                if (migraphzoomWithG0.Checked != FitWithG0)
                {
                    migraphzoomWithG0.Checked = FitWithG0;
                    if (softkeyForm != null) {
                        if (Activ && softkeyForm.softkey != null && softkeyForm.softkey.GetFirstMenuItem(migraphzoom))
                            softkeyForm.softkey.ChangeText();
                    }
                }
                // Runs on every activation, whether or not a check changed.
                GetGraphStatusRefresh();
            }
		    catch
		    {
		    }
            // Exceptions from the resync are swallowed, so base activation always runs.
            base.OnActivated(e);
		}
		/// <summary>
		/// Repeats the flag reset done in OnClosing. It then stops the redraw loop and aborts
		/// ThRedraw if the field is still set; RedrawThread clears that field itself when it exits.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
		    try
		    {
                GraphReadFromRt.GraphData gdata = GraphReadFromRt.GetGraphData(ChannelIndex);
                if (gdata != null)
                    gdata.IsGraphWinOpened = false;
            }
		    catch
		    {
		    }
            killed = false;
			if (ThRedraw != null)
				ThRedraw.Abort();
			base.OnHandleDestroyed(e);
		}
		/// <summary>
		/// With an empty body, WinForms never erases the background before a paint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e){}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}
		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
		}
		/// <summary>
		/// WindowSize caches the last size seen, so layout runs only when Size differs from it.
		/// Layout is skipped while the cached size still has a zero width or height, which means
		/// the first resize only records the size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (WindowSize != Size)
			{
				if (WindowSize.Width != 0 && WindowSize.Height != 0)
				{
					clientSize = ClientSizeMain;
					if (bSplit)
					{
					    graphControl.Bounds = new Rectangle(ClientSizeMain.Width / 2,
					        ClientSizeMain.Height / 2, ClientSizeMain.Width / 2, ClientSizeMain.Height / 2);
                        // i % 2 picks the column and i / 2 picks the row. For a ClientSizeMain of
                        // 800x600, split 0 sits at (0,0), split 1 at (400,0) and split 2 at
                        // (0,300), each 400x300; graphControl takes the fourth quadrant at
                        // (400,300).
                        for (var i = 0; i < 3; i++)
                            graphSplit[i].Bounds = new Rectangle((i % 2) * (ClientSizeMain.Width / 2),
                                                            (i / 2) * (ClientSizeMain.Height / 2), ClientSizeMain.Width / 2, ClientSizeMain.Height / 2);
					}
                    // When the settings panel is hosted, it is pinned to the right edge and
                    // stretched to the client height less fixheightclear.
                    if (ClientPanel != null && ClientPanel.Controls.Contains(graphsetcontrol1))
                    {
                        graphsetcontrol1.Height = clientSize.Height - fixheightclear;
                        graphsetcontrol1.Location = new Point(clientSize.Width - graphsetcontrol1.Width, 0);
                    }
                }
				// Recorded even when layout was skipped, so the next resize to a different size
				// does the layout.
				WindowSize = Size;
			}
			base.OnResize(e);
		}
		/// <summary>
		/// Keys typed into a NumericTextBox stay with that box and are not passed to the form's
		/// base key handling. OnKeyUp below follows the same rule.
		/// </summary>
		protected override void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (!(sender is NumericTextBox))
				base.OnKeyDown(sender, e);
		}
		protected override void OnKeyUp(object sender, KeyEventArgs e)
		{
			if (!(sender is NumericTextBox))
				base.OnKeyUp(sender, e);
		}
		#region toolbarEvents		
		/// <summary>
		/// Fits the main view to its content, and in split mode each split view as well. RedrawAll
		/// then syncs the menus and schedules a full redraw.
		/// </summary>
		public void Fit()
		{
			graphControl.Fit();
			if (bSplit)
			{
				for (var i = 0; i < graphSplit.Length; i++)
					graphSplit[i].Fit();
			}
			RedrawAll();
		}
		/// <summary>
		/// Sets the view-menu checks from graphControl's current angles, mirror flags and axis
		/// swap. It records in change whether a tracked check moved, so the softkey text is rebuilt
		/// only then. It ends by arming RedrawAllTimer; the repaint itself happens in
		/// RedrawAllTimer_Tick.
		/// </summary>
		public void RedrawAll()
		{
			var change = false;
			// sv[0..7] hold a snapshot of the eight sub-view checks of the plane being processed.
			// sv[8] holds GetFirstMenuItem(migraphviewIso) and gates the comparisons of the four
			// top-level view items.
			var sv = new bool[9];
			if (softkeyForm != null)
				sv[8] = softkeyForm.GetFirstMenuItem(migraphviewIso);
			if (migraphviewIso != null)
			{
				// Compares the old check with the new state before the check is written.
				if (sv[8])
					change = migraphviewIso.Checked != (graphControl.GetThetaIso && graphControl.GetFiIso);
				if (graphControl.GetThetaIso && graphControl.GetFiIso)
					migraphviewIso.Checked = true;
				else
					migraphviewIso.Checked = false;
			}
			if (migraphviewCar != null)
			{
				if (sv[8] && !change)
					change = migraphviewCar.Checked != (graphControl.GetThetaCar && graphControl.GetFiCar);
				if (graphControl.GetThetaCar && graphControl.GetFiCar)
					migraphviewCar.Checked = true;
				else
					migraphviewCar.Checked = false;
			}
			if (migraphviewXY != null)
			{
				if (sv[8] && !change)
					change = migraphviewXY.Checked != (graphControl.GetThetaXY && graphControl.GetFiXY);
				var isFirstMenuItem = false;
				// Once change is true, the snapshot is skipped and isFirstMenuItem stays false.
				// This keeps the comparison at the end of the block from overwriting the earlier
				// true with false.
				if (!change)
				{
					if (softkeyForm != null)
						isFirstMenuItem = softkeyForm.GetFirstMenuItem(miviewXY1);
					if (isFirstMenuItem)
					{
						sv[0] = miviewXY1.Checked;
						sv[1] = miviewXY2.Checked;
						sv[2] = miviewXY3.Checked;
						sv[3] = miviewXY4.Checked;
						sv[4] = miviewYX1.Checked;
						sv[5] = miviewYX2.Checked;
						sv[6] = miviewYX3.Checked;
						sv[7] = miviewYX4.Checked;
					}
				}
				// In an exact XY view, MirrorX, MirrorY and AxChange select one of eight items.
				// Each of the eight flag combinations matches exactly one test below, so exactly
				// one item ends up checked. For example, MirrorX and AxChange set with MirrorY
				// clear checks only miviewYX2.
				if (graphControl.GetThetaXY && graphControl.GetFiXY)
				{
					migraphviewXY.Checked = true;
					if (!graphControl.GetMirrorX && !graphControl.GetMirrorY && !graphControl.GetAxChange)
						miviewXY1.Checked = true;
					else
						miviewXY1.Checked = false;
					if (!graphControl.GetMirrorX && graphControl.GetMirrorY && !graphControl.GetAxChange)
						miviewXY2.Checked = true;
					else
						miviewXY2.Checked = false;
					if (!graphControl.GetMirrorX && !graphControl.GetMirrorY && graphControl.GetAxChange)
						miviewYX1.Checked = true;
					else
						miviewYX1.Checked = false;
					if (graphControl.GetMirrorX && !graphControl.GetMirrorY && graphControl.GetAxChange)
						miviewYX2.Checked = true;
					else
						miviewYX2.Checked = false;
					if (graphControl.GetMirrorX && graphControl.GetMirrorY && !graphControl.GetAxChange)
						miviewXY3.Checked = true;
					else
						miviewXY3.Checked = false;
					if (graphControl.GetMirrorX && !graphControl.GetMirrorY && !graphControl.GetAxChange)
						miviewXY4.Checked = true;
					else
						miviewXY4.Checked = false;
					if (!graphControl.GetMirrorX && graphControl.GetMirrorY && graphControl.GetAxChange)
						miviewYX3.Checked = true;
					else
						miviewYX3.Checked = false;
					if (graphControl.GetMirrorX && graphControl.GetMirrorY && graphControl.GetAxChange)
						miviewYX4.Checked = true;
					else
						miviewYX4.Checked = false;
				}
				else
				{
					// Otherwise all eight are cleared and GetViewXYZ(0) decides: 1 to 4 check XY1
					// to XY4, 5 to 8 check YX1 to YX4, and any other value leaves all eight
					// unchecked.
					migraphviewXY.Checked = false;
					miviewXY1.Checked = false;
					miviewYX3.Checked = false;
					miviewXY3.Checked = false;
					miviewYX2.Checked = false;
					miviewYX1.Checked = false;
					miviewXY2.Checked = false;
					miviewYX4.Checked = false;
					miviewXY4.Checked = false;
					switch (graphControl.GetViewXYZ(0))
					{
						case 1:
							miviewXY1.Checked = true;
							break;
						case 2:
							miviewXY2.Checked = true;
							break;
						case 3:
							miviewXY3.Checked = true;
							break;
						case 4:
							miviewXY4.Checked = true;
							break;
						case 5:
							miviewYX1.Checked = true;
							break;
						case 6:
							miviewYX2.Checked = true;
							break;
						case 7:
							miviewYX3.Checked = true;
							break;
						case 8:
							miviewYX4.Checked = true;
							break;
					}
				}
				// Any difference between the snapshot and the new checks sets change; the chain
				// stops testing at the first difference.
				if (isFirstMenuItem)
				{
					change = sv[0] != miviewXY1.Checked;
					if (!change)
						change = sv[1] != miviewXY2.Checked;
					if (!change)
						change = sv[2] != miviewXY3.Checked;
					if (!change)
						change = sv[3] != miviewXY4.Checked;
					if (!change)
						change = sv[4] != miviewYX1.Checked;
					if (!change)
						change = sv[5] != miviewYX2.Checked;
					if (!change)
						change = sv[6] != miviewYX3.Checked;
					if (!change)
						change = sv[7] != miviewYX4.Checked;
				}
			}
			if (migraphviewZX != null)
			{
				if (sv[8] && !change)
					change = migraphviewZX.Checked != (graphControl.GetThetaXZ && graphControl.GetFiXZ);
				var isFirstMenuItem = false;
				if (!change)
				{
					if (softkeyForm != null)
						isFirstMenuItem = softkeyForm.GetFirstMenuItem(miviewxz1);
					if (isFirstMenuItem)
					{
						sv[0] = miviewxz1.Checked;
						sv[1] = miviewxz2.Checked;
						sv[2] = miviewxz3.Checked;
						sv[3] = miviewxz4.Checked;
						sv[4] = miviewzx1.Checked;
						sv[5] = miviewzx2.Checked;
						sv[6] = miviewzx3.Checked;
						sv[7] = miviewzx4.Checked;
					}
				}
				// Same eight-way choice for XZ, but with a different mapping. No flags checks
				// miviewzx2, AxChange alone checks miviewxz2, and all three flags check miviewzx4.
				if (graphControl.GetThetaXZ && graphControl.GetFiXZ)
				{
					migraphviewZX.Checked = true;
					if (!graphControl.GetMirrorX && graphControl.GetMirrorY && graphControl.GetAxChange)
						miviewxz1.Checked = true;
					else
						miviewxz1.Checked = false;
					if (!graphControl.GetMirrorX && !graphControl.GetMirrorY && graphControl.GetAxChange)
						miviewxz2.Checked = true;
					else
						miviewxz2.Checked = false;
					if (graphControl.GetMirrorX && !graphControl.GetMirrorY && !graphControl.GetAxChange)
						miviewzx1.Checked = true;
					else
						miviewzx1.Checked = false;
					if (!graphControl.GetMirrorX && !graphControl.GetMirrorY && !graphControl.GetAxChange)
						miviewzx2.Checked = true;
					else
						miviewzx2.Checked = false;
					if (graphControl.GetMirrorX && !graphControl.GetMirrorY && graphControl.GetAxChange)
						miviewzx3.Checked = true;
					else
						miviewzx3.Checked = false;
					if (graphControl.GetMirrorX && graphControl.GetMirrorY && !graphControl.GetAxChange)
						miviewxz3.Checked = true;
					else
						miviewxz3.Checked = false;
					if (!graphControl.GetMirrorX && graphControl.GetMirrorY && !graphControl.GetAxChange)
						miviewxz4.Checked = true;
					else
						miviewxz4.Checked = false;
					if (graphControl.GetMirrorX && graphControl.GetMirrorY && graphControl.GetAxChange)
						miviewzx4.Checked = true;
					else
						miviewzx4.Checked = false;
				}
				else
				{
					migraphviewZX.Checked = false;
					miviewxz1.Checked = false;
					miviewxz3.Checked = false;
					miviewzx3.Checked = false;
					miviewzx2.Checked = false;
					miviewzx1.Checked = false;
					miviewxz2.Checked = false;
					miviewxz4.Checked = false;
					miviewzx4.Checked = false;
					// Codes map in a different order than in the XY block: 1 zx2, 2 xz4, 3 xz3, 4
					// zx1, 5 xz2, 6 zx3, 7 xz1, 8 zx4.
					switch (graphControl.GetViewXYZ(1))
					{
						case 1:
							miviewzx2.Checked = true;
							break;
						case 2:
							miviewxz4.Checked = true;
							break;
						case 3:
							miviewxz3.Checked = true;
							break;
						case 4:
							miviewzx1.Checked = true;
							break;
						case 5:
							miviewxz2.Checked = true;
							break;
						case 6:
							miviewzx3.Checked = true;
							break;
						case 7:
							miviewxz1.Checked = true;
							break;
						case 8:
							miviewzx4.Checked = true;
							break;
					}
				}
				if (isFirstMenuItem)
				{
					change = sv[0] != miviewxz1.Checked;
					if (!change)
						change = sv[1] != miviewxz2.Checked;
					if (!change)
						change = sv[2] != miviewxz3.Checked;
					if (!change)
						change = sv[3] != miviewxz4.Checked;
					if (!change)
						change = sv[4] != miviewzx1.Checked;
					if (!change)
						change = sv[5] != miviewzx2.Checked;
					if (!change)
						change = sv[6] != miviewzx3.Checked;
					if (!change)
						change = sv[7] != miviewzx4.Checked;
				}
			}
			if (migraphviewZY != null)
			{
				if (sv[8] && !change)
					change = migraphviewZY.Checked != (graphControl.GetThetaZY && graphControl.GetFiZY);
				var isFirstMenuItem = false;
				if (!change)
				{
					// The gate tests miviewYZ1, while the snapshot and the comparison cover both
					// the ZY and the YZ items.
					if (softkeyForm != null)
						isFirstMenuItem = softkeyForm.GetFirstMenuItem(miviewYZ1);
					if (isFirstMenuItem)
					{
						sv[0] = miviewZY1.Checked;
						sv[1] = miviewZY2.Checked;
						sv[2] = miviewZY3.Checked;
						sv[3] = miviewZY4.Checked;
						sv[4] = miviewYZ1.Checked;
						sv[5] = miviewYZ2.Checked;
						sv[6] = miviewYZ3.Checked;
						sv[7] = miviewYZ4.Checked;
					}
				}
				// For ZY, no flags checks miviewYZ1, AxChange alone checks miviewZY1, and all
				// three flags check miviewZY4.
				if (graphControl.GetThetaZY && graphControl.GetFiZY)
				{
					migraphviewZY.Checked = true;
					if (!graphControl.GetMirrorX && !graphControl.GetMirrorY && graphControl.GetAxChange)
						miviewZY1.Checked = true;
					else
						miviewZY1.Checked = false;
					if (graphControl.GetMirrorX && !graphControl.GetMirrorY && graphControl.GetAxChange)
						miviewZY2.Checked = true;
					else
						miviewZY2.Checked = false;
					if (!graphControl.GetMirrorX && !graphControl.GetMirrorY && !graphControl.GetAxChange)
						miviewYZ1.Checked = true;
					else
						miviewYZ1.Checked = false;
					if (!graphControl.GetMirrorX && graphControl.GetMirrorY && !graphControl.GetAxChange)
						miviewYZ2.Checked = true;
					else
						miviewYZ2.Checked = false;
					if (graphControl.GetMirrorX && graphControl.GetMirrorY && !graphControl.GetAxChange)
						miviewYZ3.Checked = true;
					else
						miviewYZ3.Checked = false;
					if (graphControl.GetMirrorX && !graphControl.GetMirrorY && !graphControl.GetAxChange)
						miviewYZ4.Checked = true;
					else
						miviewYZ4.Checked = false;
					if (!graphControl.GetMirrorX && graphControl.GetMirrorY && graphControl.GetAxChange)
						miviewZY3.Checked = true;
					else
						miviewZY3.Checked = false;
					if (graphControl.GetMirrorX && graphControl.GetMirrorY && graphControl.GetAxChange)
						miviewZY4.Checked = true;
					else
						miviewZY4.Checked = false;
				}
				else
				{
					migraphviewZY.Checked = false;
					miviewYZ1.Checked = false;
					miviewZY3.Checked = false;
					miviewYZ3.Checked = false;
					miviewZY2.Checked = false;
					miviewZY1.Checked = false;
					miviewYZ2.Checked = false;
					miviewZY4.Checked = false;
					miviewYZ4.Checked = false;
					// 1 to 4 check YZ1 to YZ4, and 5 to 8 check ZY1 to ZY4.
					switch (graphControl.GetViewXYZ(2))
					{
						case 1:
							miviewYZ1.Checked = true;
							break;
						case 2:
							miviewYZ2.Checked = true;
							break;
						case 3:
							miviewYZ3.Checked = true;
							break;
						case 4:
							miviewYZ4.Checked = true;
							break;
						case 5:
							miviewZY1.Checked = true;
							break;
						case 6:
							miviewZY2.Checked = true;
							break;
						case 7:
							miviewZY3.Checked = true;
							break;
						case 8:
							miviewZY4.Checked = true;
							break;
					}
				}
				if (isFirstMenuItem)
				{
					change = sv[0] != miviewZY1.Checked;
					if (!change)
						change = sv[1] != miviewZY2.Checked;
					if (!change)
						change = sv[2] != miviewZY3.Checked;
					if (!change)
						change = sv[3] != miviewZY4.Checked;
					if (!change)
						change = sv[4] != miviewYZ1.Checked;
					if (!change)
						change = sv[5] != miviewYZ2.Checked;
					if (!change)
						change = sv[6] != miviewYZ3.Checked;
					if (!change)
						change = sv[7] != miviewYZ4.Checked;
				}
			}
			// The softkey text is rebuilt only when a tracked check moved and the form is Activ.
			if (softkeyForm != null && change && Activ)
				softkeyForm.softkey.ChangeText();
			RedrawAllTimer.Enabled = true;
		}
		/// <summary>
		/// Starts a full redraw pass. Setting stopPainting makes RedrawThread break out of its
		/// current batch, and disabling the timer makes each arming produce a single tick.
		/// </summary>
		void RedrawAllTimer_Tick(object sender, EventArgs e)
		{
			stopPainting = true;
			RedrawAllTimer.Enabled = false;
            var gdata = GraphReadFromRt.GetGraphData(ChannelIndex);
            // The progress bar is shown only when this channel holds vectors.
            if (gdata != null) 
                ShowProgressBar(gdata.NumberOfAllVectors != 0);
            SetBuffers();
			for (var i = 0; i < Config.NumberOfChannels; i++)
			{
				if (Params.ArrayChannelsUsed[i])
				{
					// For each used, checked channel that has a cross vector, every view rewinds
					// its Pointer to GraphReadFromRt's clear item number. That number is where
					// RedrawThread resumes reading in its next pass.
					if (graphControl.ChannelsChecked[i] && lastCrossVector[i] != null)
					{
						graphControl.Pointer[i] = GraphReadFromRt.GetClearItemNr(i);
						if (bSplit)
						{
							for (var j = 0; j < graphSplit.Length; j++)
								graphSplit[j].Pointer[i] = GraphReadFromRt.GetClearItemNr(i);
						}
						lastCrossVector[i].X += 10;
					}
				}
			}
			// start is set on every view before RefreshAllEvent wakes the redraw thread blocked in
			// WaitOne.
			graphControl.start = true;
		    if (bSplit)
		    {
		        foreach (var t in graphSplit)
		            t.start = true;
		    }
			RefreshAllEvent.Set();
            Invalidate();
			// Undo/redo state and the view names are refreshed after the redraw has been
			// triggered.
			graphControl.SetUndoRedo();
			SetCurrentPV();
		}
		/// <summary>
		/// Adds progressCt to ClientPanel on first use and keeps it 120 px from the right edge and
		/// 16 px from the bottom. Value is reset to Minimum only when the bar goes from hidden to
		/// visible. Any exception is swallowed.
		/// </summary>
		void ShowProgressBar(bool setvis)
		{
			try
			{
                if (!ClientPanel.Controls.Contains(progressCt))
				{
                    ClientPanel.Controls.Add(progressCt);
					progressCt.BringToFront();
				}
				bVisProgress = setvis;
				if (bVisProgress && progressCt.Visible != bVisProgress)
					progressCt.Value = progressCt.Minimum;
				progressCt.Visible = bVisProgress;
				progressCt.Location = new Point(ClientSizeMain.Width - 120, ClientSizeMain.Height - 16);
            }
            catch { }
		}
		/// <summary>
		/// Clears the current channel. The main view gets SetTransClear(true) and the split views
		/// SetTransClear(false), then the channel's data in GraphReadFromRt and its graph buffer
		/// are cleared.
		/// </summary>
		void Clear()
		{
			graphControl.SetTransClear(true);
			// TextInfo shows the main view's Pointer against its plotted count as they were before
			// the clear.
			graphsetcontrol1.TextInfo = "clear Ct:" + graphControl.Pointer[ChannelIndex] + "/" + graphControl.PointerPlotted(ChannelIndex);
			// The gap check in RedrawThread now compares the next counter with 0.
			lastReadID[ChannelIndex] = 0;
			if (bSplit)
			{
				for (var i = 0; i < graphSplit.Length; i++)
				{
					if (graphSplit[i] != null)
						graphSplit[i].SetTransClear(false);
				}
			}
			GraphReadFromRt.Clear(ChannelIndex);
            AlnoTo.Direct.Channel.GraphicsLine.ClearGraphPuff(ChannelIndex);
			for (var i = 0; i < Config.NumberOfChannels; i++)
			{
				if (Params.ArrayChannelsUsed[i])
				{
					if (graphControl.ChannelsChecked[i] && lastCrossVector[i] != null)
						lastCrossVector[i].X += 10;
				}
			}
		}
		/// <summary>
		/// Passes the first eight names returned by graphControl.SetCurrentPV to SetFormProperties;
		/// the returned list must hold at least eight entries.
		/// </summary>
		void SetCurrentPV()
		{
			var pvnames = graphControl.SetCurrentPV();
			for (var i = 0; i < 8; i++)
				SetFormProperties(i, pvnames[i]);
    	}
		#endregion toolbarEvents
	}
}
