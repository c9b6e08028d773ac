/*
 * Handles the graph window's menu commands: view presets, zoom, pan and rotation, drawing options,
 * image and path-data files, and the stock box. Each command changes graphControl first. When
 * bSplit is set, the same change is copied to every control in graphSplit. Drawing options that
 * the kernel must also know go through SetGraphStateToRT, which sends them to this channel and to
 * every other used channel checked in graphControl.ChannelsChecked. The stock commands share
 * pathStlFile: while an STL file is loaded, the manual stock items stay disabled and the box comes
 * from that file's bounds.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using TelmeDor;
using CalraDor;

using AlnoTo;
using AlnoTo.Common;
using AlnoTo.Parameters;

using System.Media;

namespace PelnoZo
{
    public partial class FGrap : CalraDor.TouchForm
    {
        /// <summary>
        /// The argument encodes the channel as a negative number: channel 0 gives -2 and channel 1
        /// gives -3.
        /// </summary>
        private void miviewgrapnew_Command()
        {
            // New window for graphic
            EventNewWindowFire(-2 - ChannelIndex);
        }
		private void migraphXYset_Command()
		{
		}

		private void migraphXZset_Command()
		{
		}

		private void migraphYZset_Command()
		{
		}
		
		/// <summary>
		/// iGrChange remembers which view command ran last: 0 for a fixed view, 1 for isometric and
		/// 2 for the other cycling view. A repeated press moves to the next of the four isometric
		/// views, wrapping 4 to 1. The first press after any other view shows the current iGrIso
		/// again without moving on.
		/// </summary>
		private void miIsometric_Command()
		{
			if (iGrChange == 1)
			{
				iGrIso++;
				if (iGrIso>4) iGrIso=1;
			}
			iGrChange=1;
			graphControl.SetViewIso(iGrIso);
		}

		/// <summary>
		/// Cycles iGrCar through 1 to 4 the same way as the isometric command, but only while
		/// iGrChange is still 2 from the previous press.
		/// </summary>
		private void migraphviewCar_Command()
		{
			if (iGrChange==2)
			{
				iGrCar++;
				if (iGrCar>4) iGrCar=1;
			}
			iGrChange=2;
			graphControl.SetViewCar(iGrCar);
		}

        /// <summary>
        /// Every fixed view sets iGrChange to 0, so the next isometric or cycling press shows its
        /// current view again instead of moving on. Among the XY items, the plain item passes 0,
        /// the XY variants pass 1 to 4 and the YX variants pass 5 to 8.
        /// </summary>
        private void miXY_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXY(0);
        }
        private void miviewXY1_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXY(1);
        }
        private void miviewXY2_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXY(2);
        }
        private void miviewYX1_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXY(5);
        }
        private void miviewYX2_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXY(6);
        }
        private void miviewXY3_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXY(3);
        }
        private void miviewXY4_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXY(4);
        }
        private void miviewYX3_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXY(7);
        }
        private void miviewYX4_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXY(8);
        }
		/// <summary>
		/// The YZ items use the same numbering as the XY ones: 0 for the plain item, 1 to 4 for YZ
		/// and 5 to 8 for ZY.
		/// </summary>
		private void miZY_Command()
		{
			iGrChange=0;
			graphControl.SetViewYZ(0);
		}
        private void miviewYZ1_Command()
        {
            iGrChange = 0;
            graphControl.SetViewYZ(1);
        }
        private void miviewYZ2_Command()
        {
            iGrChange = 0;
            graphControl.SetViewYZ(2);
        }
        private void miviewZY1_Command()
        {
            iGrChange = 0;
            graphControl.SetViewYZ(5);
        }
        private void miviewZY2_Command()
        {
            iGrChange = 0;
            graphControl.SetViewYZ(6);
        }
        private void miviewYZ3_Command()
        {
            iGrChange = 0;
            graphControl.SetViewYZ(3);
        }
        private void miviewYZ4_Command()
        {
            iGrChange = 0;
            graphControl.SetViewYZ(4);
        }
        private void miviewZY3_Command()
        {
            iGrChange = 0;
            graphControl.SetViewYZ(7);
        }
        private void miviewZY4_Command()
        {
            iGrChange = 0;
            graphControl.SetViewYZ(8);
        }
		private void miXZ_Command()
		{
			iGrChange=0;
			graphControl.SetViewXZ(0);
		}

        /// <summary>
        /// The XZ items don't follow their names' order: xz1 passes 7, xz2 passes 5, zx1 passes 4,
        /// zx2 passes 1, xz3 passes 3, xz4 passes 2, zx3 passes 6 and zx4 passes 8. Keep these
        /// pairs as they are when changing the menu.
        /// </summary>
        private void miviewxz1_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXZ(7);
        }
        private void miviewxz2_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXZ(5);
        }
        private void miviewzx1_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXZ(4);
        }
        private void miviewzx2_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXZ(1);
        }
        private void miviewxz3_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXZ(3);
        }
        private void miviewxz4_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXZ(2);
        }
        private void miviewzx3_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXZ(6);
        }
        private void miviewzx4_Command()
        {
            iGrChange = 0;
            graphControl.SetViewXZ(8);
        }
		/// <summary>
		/// Checking the item shows the settings panel along the right edge, as tall as the client
		/// area minus fixheightclear. The Contains test adds the panel and hooks its events only
		/// once, so repeated checks don't register the handlers twice. Every check reloads the
		/// panel's values from graphControl and refills all its text boxes. Unchecking removes the
		/// panel and unhooks its events.
		/// </summary>
		private void migraphviewSet_Command()
		{
			if (migraphviewSet.Checked)
			{
				if (!ClientPanel.Controls.Contains(graphsetcontrol1))
				{
                    graphsetcontrol1.Bounds = new Rectangle(clientSize.Width - graphsetcontrol1.Width, 0, graphsetcontrol1.Width, clientSize.Height-fixheightclear);
					ClientPanel.Controls.Add(graphsetcontrol1);
					AddControlEventToForm(graphsetcontrol1);
                    graphsetcontrol1.BringToFront();
                }
				graphsetcontrol1.SetInitValues(this.graphControl);
				FillSettingTextBoxes(true,true,true,true,true,true,true,true);
                graphsetcontrol1.Height = (clientSize.Height-fixheightclear);
                graphsetcontrol1.Location = new Point(clientSize.Width - graphsetcontrol1.Width, 0);
            }
			else if(ClientPanel.Controls.Contains(graphsetcontrol1))
			{
				ClientPanel.Controls.Remove(graphsetcontrol1);
				RemoveControlEventToForm(graphsetcontrol1);
			}
		}
		
		private void migraphviewFKR_Command()
		{
            RedrawAll();
		}

		private void migraphzoom_Command()
		{
		}
		private void migraphzoom_EscapePressed()
		{
		}
        /// <summary>
        /// Starts the background redraw thread at below-normal priority, named with this window's
        /// Index. While ThRedraw still holds a thread, later calls start no second one. killed is
        /// set to true before the thread starts.
        /// </summary>
        private void CallRedrawThread()
        {
            if (ThRedraw == null)
            {
                killed = true;
                ThRedraw = new Thread(RedrawThread);
                ThRedraw.Name = "GraphThread" + Index.ToString();
                ThRedraw.Priority = System.Threading.ThreadPriority.BelowNormal;
                ThRedraw.Start();
            }
        }
		/// <summary>
		/// Makes sure the redraw thread exists before fitting the main view and then each split
		/// view.
		/// </summary>
		private void mi_fit_Command()
		{
            CallRedrawThread();
            graphControl.Fit();
            if (bSplit)
            {
                for (int a = 0; a < graphSplit.Length; a++)
                {
                    graphSplit[a].Fit();
                }
            }
		}
		
		private void mi_ZoomIn_Command()
		{
			// Zooms in by a factor of 1.1. Zooming out uses 0.9, which is not the exact inverse:
			// one step in and one step out leaves 1.1 × 0.9 = 0.99 of the original scale.
			graphControl.Zoom(1.1,50,50);
		}

		private void miZoomOut_Command()
		{
			graphControl.Zoom(.9,50,50);
		}

		private void migraphzoomWithG0_Command()
		{
			// This only stores the flag; the fit reads FitWithG0 later.
			FitWithG0 = migraphzoomWithG0.Checked;
		}

		private void migraphzoomwin_Command()
		{
			// Starts the zoom window. Escape clears it, the direction and size items move or
			// resize it, and the set item applies it.
			graphControl.ZoomWin();
		}
		private void migraphzoomwin_EscapePressed()
		{
			graphControl.ZoomWinClear();
		}

		private void migraphzoomwinLeft_Command()
		{
			graphControl.ZoomWinLeft();
		}


		private void migraphzoomwinRight_Command()
		{
			graphControl.ZoomWinRight();
		}

		private void migraphzoomwinDown_Command()
		{
			graphControl.ZoomWinDown();
		}

		private void migraphzoomwinUp_Command()
		{
			graphControl.ZoomWinUp();
		}

		private void migraphzoomwinIn_Command()
		{
			graphControl.ZoomWinIn();
		}

		private void migraphzoomwinOut_Command()
		{
			graphControl.ZoomWinOut();
		}

		private void migraphzoomwinSet_Command()
		{
			// After the zoom window is applied, the active menu goes back to the zoom menu.
			graphControl.ZoomWinSet();
			skeyAllMenu.ActiveMenu = migraphzoom;
		}
		
		private void miLeft_Command()
		{
			// These four commands move the view by the step chosen with the migraphmove items.
			graphControl.MoveLeft(false);
		}

		private void miRight_Command()
		{
			graphControl.MoveRight(false);
		}

		private void miDown_Command()
		{
			graphControl.MoveDown(false);
		}

		private void miUp_Command()
		{
			graphControl.MoveUp(false);
		}

		/// <summary>
		/// The four step items set the move step to 1, 5, 10 and 25.
		/// </summary>
		private void migraphmove5_Command()
		{
			graphControl.SetStepMove = 1;
		}

		private void migraphmove6_Command()
		{
			graphControl.SetStepMove = 5;
		}

		private void migraphmove7_Command()
		{
			graphControl.SetStepMove = 10;
		}

		private void migraphmove8_Command()
		{
			graphControl.SetStepMove = 25;
		}

		private void migraphrotLeft_Command()
		{
			graphControl.RotLeft();
		}

		private void migraphrotRight_Command()
		{
			graphControl.RotRight();
		}

		private void migraphrotDown_Command()
		{
			graphControl.RotDown();
		}

		private void migraphrotUp_Command()
		{
			graphControl.RotUp();
		}

		/// <summary>
		/// Clear runs first, then the progress bar is hidden if it is still showing.
		/// </summary>
		private void miClear_Command()
		{
            Clear();
			if(progressCt!=null && progressCt.Visible)
			{
				progressCt.Visible = false;
			}
		}
        /// <summary>
        /// Sends a drawing state to the kernel, first for this channel and then for every other
        /// used channel checked in the channels menu. ChannelIndex is skipped in the loop because
        /// it was already set. Example: with ChannelIndex 1, channels 0 and 2 used, and only 2
        /// checked, the state goes to channel 1 and then channel 2. Any exception is swallowed, so
        /// channels after a failing one keep their old state.
        /// </summary>
        private void SetGraphStateToRT(AlnoTo.Direct.Channel.GraphicsLine.enumGraphState grSet, 
            bool bMenuChecked)
        {
            try
            {
                AlnoTo.Direct.Channel.GraphicsLine.SetGraphStates(ChannelIndex, grSet, bMenuChecked);
                for (int a = 0; a < TelmeDor.Config.NumberOfChannels; a++)
                {
                    if (AlnoTo.Parameters.Params.ArrayChannelsUsed[a])
                    {
                        if (graphControl.ChannelsChecked[a] && a != ChannelIndex)
                            AlnoTo.Direct.Channel.GraphicsLine.SetGraphStates(a, grSet, bMenuChecked);
                    }
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// The local views change before the kernel, so the window reflects the menu even if the
        /// kernel call fails silently.
        /// </summary>
        private void migraphAutoClear_Command()
		{
            graphControl.SetGraphAutoClear(migraphAutoClear.Checked);
            if (bSplit)
            {
                for (int a = 0; a < graphSplit.Length; a++)
                {
                    graphSplit[a].SetGraphAutoClear(migraphAutoClear.Checked);                    
                }
            }
            SetGraphStateToRT(AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.AutoClear, migraphAutoClear.Checked);
        }

		/// <summary>
		/// SetCurrentPV runs last so that the stored graph values pick up the new G40 state.
		/// </summary>
		private void migraphG40_Command()
		{
			graphControl.SetGraphG40(migraphG40.Checked);
            if (bSplit)
            {
                for (int a = 0; a < graphSplit.Length; a++)
                {
                    graphSplit[a].SetGraphG40(migraphG40.Checked);
                }
            }
            SetGraphStateToRT(AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.G40Enable, migraphG40.Checked);
            SetCurrentPV();
		}

        /// <summary>
        /// The denied-area parameters are read again before the mode changes. After SetCurrentPV,
        /// the limits are recomputed and redrawn for this channel with the new G53 setting.
        /// </summary>
        private void migraphG53_Command()
        {
            GetDeniedAreaValue();
            graphControl.SetGraphG53(migraphG53.Checked);
            if (bSplit)
            {
                for (int a = 0; a < graphSplit.Length; a++)
                {
                    graphSplit[a].SetGraphG53(migraphG53.Checked);
                }
            }
            SetGraphStateToRT(AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.G53Enable, migraphG53.Checked);
            SetCurrentPV();

            RefreshLimit(ChannelIndex, true);
        }
        private void migraphParallel_Command()
        {
        }

        /// <summary>
        /// After the parallel state is sent and stored, SetMenuG40G53 updates the related G40 and
        /// G53 menu items.
        /// </summary>
        private void migraphParallelEnabled_Command()
        {
            bShowParallel = migraphParallelEnabled.Checked;
            graphControl.SetGraphParallel(bShowParallel);
            if (bSplit)
            {
                for (int a = 0; a < graphSplit.Length; a++)
                {
                    graphSplit[a].SetGraphParallel(bShowParallel);
                }
            }
            SetGraphStateToRT(AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.ParallelEnable, bShowParallel);
            SetCurrentPV();
            SetMenuG40G53();
        }
		/// <summary>
		/// The rapid-move display is set only in the views, not sent to the kernel, and then the
		/// whole graph is redrawn.
		/// </summary>
		private void migraphG0_Command()
		{
			graphControl.SetGraphG0(migraphG0.Checked);
            if (bSplit)
            {
                for (int a = 0; a < graphSplit.Length; a++)
                {
                    graphSplit[a].SetGraphG0(migraphG0.Checked);
                }
            }
            RedrawAll();
		}

		private void migraphgraphRedraw_Command()
		{
			// Stamps the current time on graphControl before the redraw. The line and import
			// commands do the same.
			graphControl.lStartFitTime = System.DateTime.Now.Ticks;
			RedrawAll();		
		}
		/// <summary>
		/// Switches sketch view in all views without calling RedrawAll.
		/// </summary>
		private void migraphgraphSketch_Command()
		{
			graphControl.SetViewSketch(migraphgraphSketch.Checked);
            if (bSplit)
            {
                for (int a = 0; a < graphSplit.Length; a++)
                {
                    graphSplit[a].SetViewSketch(migraphgraphSketch.Checked);
                }
            }
        }

        private void migraphgraphline_Command()
        {
            graphControl.lStartFitTime = System.DateTime.Now.Ticks;
            graphControl.SetGraphLine(migraphgraphline.Checked);
            if (bSplit)
            {
                for (int a = 0; a < graphSplit.Length; a++)
                {
                    graphSplit[a].SetGraphLine(migraphgraphline.Checked);
                }
            }
            RedrawAll();
        }

		/// <summary>
		/// Saves the image only when the item acts as a plain action.
		/// </summary>
		private void migraphExport_Command()
		{
			if(migraphExport.Type == VelretorMenuItem.tItemMode.Action)
			{
				migraphgraphsave_Command();
			}
		}
		
		/// <summary>
		/// Loads path data from an .xyz file into this channel and redraws it. The file dialog is
		/// created the first time it is needed and reused after that. Errors are logged as
		/// LEVEL_ERR with the codes shown and then shown in a message box. The box sits in its own
		/// try, so a failure there cannot escape the handler.
		/// </summary>
		private void migraphImport_Command()
		{
            try
            {
                if (openFile == null)
                    openFile = new CalraDor.FileDialogOpenNew(this);
                openFile.Filter = strFilterXyz;
                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    graphControl.lStartFitTime = System.DateTime.Now.Ticks;
                    ShowProgressBar(true);
                    GraphReadFromRt.OpenGraphData(openFile.FileName, ChannelIndex);

                    RedrawAll();
                }
            }
            catch (Exception exc)
            {
                string mes = TelmeDor.Config.GetMemoryException(exc);
                VELRETOREventClass.EventSetMsgFromCSharpFire(MsgLevel.LEVEL_ERR, 9, 902, mes);
                try
                {
                    VELRETORMessageBox.Show(this, mes);
                }
                catch
                {

                }
            }
			// Runs after both success and failure, so the progress bar shown for the load is
			// always hidden again.
			bVisProgress = false;
			if (progressCt != null)
				progressCt.Visible = bVisProgress;
        }

		/// <summary>
		/// Saves the view as an image and, when EnabledDataSave is set, also saves the path data
		/// next to it.
		/// </summary>
		private void migraphgraphsave_Command()
		{
			try
			{
				// The suggested file name is the window's title.
				saveFileDialog1.FileName = this.Text;
				if (saveFileDialog1.ShowDialog()== System.Windows.Forms.DialogResult.OK)
				{
                    string path = saveFileDialog1.FileName;
                    bool fileExists = (new FileInfo(path)).Exists;
                    if (fileExists)
                    {
                        // If the file already exists and access protection is on, the save is
                        // refused with a message. The return happens before the progress bar is
                        // shown, so there is nothing to hide.
                        if (State.NCAccessProtect[0])
                        {
                            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                            return;
                        }
                    }
					this.Refresh();
					ImageFormat format;
					// FilterIndex counts from 1: 2 gives JPEG, 3 GIF and 4 PNG, and 1 or any other
					// value gives BMP.
					switch(saveFileDialog1.FilterIndex)
					{
						case 2:
							format = ImageFormat.Jpeg; break;
						case 3:
							format = ImageFormat.Gif; break;
						case 4:
							format = ImageFormat.Png; break;
						default:
							format = ImageFormat.Bmp; break;
					}
					ShowProgressBar(true);
                    // A split layout is captured as one image of the whole window. A single view
                    // saves itself through graphControl.Save.
                    if (bSplit)
                    {
                        // Split window image
                        Bitmap bmp = WinCEAPI.GetDesktopImage(this);
                        if (bmp != null)
                        {
                            try
                            {
                                bmp.Save(path, format);
                                // The modified-file event reports whether an existing file was
                                // overwritten.
                                VELRETOREventClass.EventFileModifiedFire(path, fileExists);
                            }
                            finally
                            {
                                // The captured bitmap is disposed even when saving it throws.
                                bmp.Dispose();
                            }
                        }
                    }
                    else
                        graphControl.Save(path, fileExists, format);

					if (progressCt!=null) 
						progressCt.Value = 40;
					if (EnabledDataSave)
					{
						try
						{
							// Builds the data file name from the image path by swapping the
							// extension for .xyz: C:\out\part.png becomes C:\out\part.xyz. A
							// backslash is added only when the directory name lacks one, so a root
							// folder such as C:\ gets no second backslash.
							FileInfo fi = new FileInfo(path);
							path = fi.DirectoryName;
							if (path.Length > 0 && path[path.Length-1] != '\\')
								path += "\\";
							path += fi.Name.Substring(0,fi.Name.Length-fi.Extension.Length) + ".xyz";
                            GraphReadFromRt.SaveGraphData(path,ChannelIndex);
						}
						catch(Exception graphexception)
						{
							// A failed data save is reported on its own; the image is already
							// written by this point.
							string mes = TelmeDor.Config.GetMemoryException(graphexception);
                            VELRETOREventClass.EventSetMsgFromCSharpFire(MsgLevel.LEVEL_ERR, 9, 902, mes);
							VELRETORMessageBox.Show(this, mes);

						}
					}
				}
			}
			catch(Exception exc)
			{
				string mes = TelmeDor.Config.GetMemoryException(exc);
                VELRETOREventClass.EventSetMsgFromCSharpFire(MsgLevel.LEVEL_ERR, 9, 902, mes);
                try
                {
                    VELRETORMessageBox.Show(this, mes);
                }
                catch
                {
                }
			}
			
			// Hides the progress bar on every path through the method except the early return for
			// protected files.
			bVisProgress = false;
			if (progressCt != null)
				progressCt.Visible = bVisProgress;
			
		}
		/// <summary>
		/// Maps an axis code to a stock value. 1 gives Xmax, 2 Ymin, 3 Ymax, 4 Zmin and 5 Zmax. Any
		/// other code below 10, including 0 and negatives, gives Xmin. 11, 12 and 13 give StockWPI,
		/// StockWPJ and StockWPK, and 10 or any other code from 10 up gives 0.0.
		/// </summary>
		public double StockPosition(int ax)
		{
			if(ax<10)
			{
				switch (ax)
				{
					case 1:
						return graphControl.StockXmax;
					case 2:
						return graphControl.StockYmin;
					case 3:
						return graphControl.StockYmax;
					case 4:
						return graphControl.StockZmin;
					case 5:
						return graphControl.StockZmax;
					default:
						return graphControl.StockXmin;
				}
			}
			else
			switch (ax)
			{
				case 11:
					return graphControl.StockWPI;
				case 12:
					return graphControl.StockWPJ;
				case 13:
					return graphControl.StockWPK;
				default:
					return 0.0;
			}
		}
		/// <summary>
		/// Returns false and leaves dir unchanged when there is no graph control.
		/// </summary>
		public bool StockTypeDir(ref int dir)
		{
			bool ret = false;
			if (graphControl!=null)
			{
				ret = true;
				dir = graphControl.StockDir;
			}
			return ret;
		}

		/// <summary>
		/// Sets the stock box to the bounds of the loaded STL file, or to a cube from -100 to 100
		/// on each axis when they can't be read.
		/// </summary>
		private void GetStockMinMax(bool initIJK)
		{
			double minx=-100, maxx=100;
			double miny=-100, maxy=100;
			double minz=-100, maxz=100;
            int numTriangles = -1;
            string numTriangleNormal = "";

			if (GraphReadFromRt.StlGetStockMinMaxFromFile(pathStlFile, ref numTriangles, ref minx, ref maxx, ref miny, 
                ref maxy, ref minz, ref maxz, ref numTriangleNormal) == false)
            {
                // The defaults are assigned again on failure because the reader receives the
                // bounds by ref and may have changed some of them before it failed.
                minx = -100; 
                miny = -100;
                minz = -100;
                maxx = 100;
                maxy = 100;
                maxz = 100;
            }
            // StockDir is always reset to -1 here, whatever the file holds.
            graphControl.StockDir = -1;
            graphControl.StockXmin = minx;
			graphControl.StockYmin = miny;
			graphControl.StockZmin = minz;
			graphControl.StockXmax = maxx;
			graphControl.StockYmax = maxy;
			graphControl.StockZmax = maxz;
			// The work-piece orientation I, J and K is reset only on request.
			if (initIJK)
			{
				graphControl.StockWPI = 0.0;
				graphControl.StockWPJ = 0.0;
				graphControl.StockWPK = 0.0;
			}
		}

		private void migraphStockOpen_Command()
		{
			if (EnabledStlOpen == true)
			{
                // ret stays empty when the dialog is cancelled, and GraphStockOpen still runs with
                // it, which unloads any STL file and enables the manual stock items again.
                string ret = "";
				openFile.Filter=strFilterStl;
				if (openFile.ShowDialog() == DialogResult.OK)
                {
                    ret = openFile.FileName;
				}
				GraphStockOpen(ret,true);
			}
		}

        /// <summary>
        /// Stores the STL path, updates the box from it and copies the whole stock state to each
        /// split view. The manual stock items (change, fit and set) are enabled only while no file
        /// is loaded. A null name is treated as empty. Any exception is swallowed, so a failure
        /// partway leaves the split views partly updated.
        /// </summary>
        private void GraphStockOpen(string stlfilename, bool initIJK)
        {
            try
            {
                if (stlfilename == null) stlfilename = "";
                pathStlFile = stlfilename;

                this.migraphStockChange.Enabled = pathStlFile.Length == 0;
                this.migraphStockFit.Enabled = this.migraphStockChange.Enabled;
                this.migraphStockSet.Enabled = this.migraphStockChange.Enabled;

                GetStockMinMax(initIJK);
                graphControl.CalcLimitStock(false);
                // The box is recomputed in every case, but the views are repainted only while the
                // stock is shown.
                if (graphControl.StockShow) graphControl.Invalidate();

                if (bSplit)
                {
                    for (int a = 0; a < graphSplit.Length; a++)
                    {
                        graphSplit[a].StockShow = graphControl.StockShow;
                        graphSplit[a].StockDir = graphControl.StockDir;
                        graphSplit[a].StockWPindex = graphControl.StockWPindex;
                        graphSplit[a].StockWPX = graphControl.StockWPX;
                        graphSplit[a].StockWPY = graphControl.StockWPY;
                        graphSplit[a].StockWPZ = graphControl.StockWPZ;
                        graphSplit[a].StockXmax = graphControl.StockXmax;
                        graphSplit[a].StockXmin = graphControl.StockXmin;
                        graphSplit[a].StockYmax = graphControl.StockYmax;
                        graphSplit[a].StockYmin = graphControl.StockYmin;
                        graphSplit[a].StockZmax = graphControl.StockZmax;
                        graphSplit[a].StockZmin = graphControl.StockZmin;
                        graphSplit[a].StockDmin = graphControl.StockDmin;
                        graphSplit[a].ActWPindex = graphControl.ActWPindex;
                        graphSplit[a].ActWPX = graphControl.ActWPX;
                        graphSplit[a].ActWPY = graphControl.ActWPY;
                        graphSplit[a].ActWPZ = graphControl.ActWPZ;
                        graphSplit[a].StockWPI = graphControl.StockWPI;
                        graphSplit[a].StockWPJ = graphControl.StockWPJ;
                        graphSplit[a].StockWPK = graphControl.StockWPK;
                        graphSplit[a].CalcLimitStock(false);
                        if (graphControl.StockShow) graphSplit[a].Invalidate();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unloads the STL file and enables the manual stock items again. The box keeps its current
        /// bounds until the stock is fitted, set or opened again.
        /// </summary>
        private void migraphStockDel_Command()
        {
            if (EnabledStlOpen == true)
            {
                pathStlFile = "";
                this.migraphStockChange.Enabled = pathStlFile.Length == 0;
                this.migraphStockFit.Enabled = this.migraphStockChange.Enabled;
                this.migraphStockSet.Enabled = this.migraphStockChange.Enabled;
            }
        }

		/// <summary>
		/// Hiding the stock also unchecks stock editing, and the change item is enabled only while
		/// the stock is shown. The split views receive only the show flag and a repaint.
		/// </summary>
		private void migraphStockShow_Command()
		{
            VisibleStock = migraphStockShow.Checked;
            graphControl.StockShow = migraphStockShow.Checked;
			if (!migraphStockShow.Checked)
			{
                this.migraphStockChange.Checked = false;
			}
            this.migraphStockChange.Enabled = migraphStockShow.Checked;
            graphControl.StockChange = this.migraphStockChange.Checked;

			graphControl.Invalidate();
            if (bSplit)
            {
                for (int a = 0; a < graphSplit.Length; a++)
                {
                    graphSplit[a].StockShow = graphControl.StockShow;
                    graphSplit[a].Invalidate();
                }
            }
        }
		private void migraphStockChange_Command()
		{
            // The editing state is set only on the main view, not on the split views.
            graphControl.StockChange = migraphStockChange.Checked;
            graphControl.Invalidate();
		}
		/// <summary>
		/// Resets the work-piece offsets and orientation, then fits the box round the path without
		/// rapid moves. The state is copied to the split views the same way as when an STL file is
		/// opened.
		/// </summary>
		private void migraphStockFit_Command()
		{
            try
            {
                
                graphControl.ActWPX = 0.0;
                graphControl.ActWPY = 0.0;
                graphControl.ActWPZ = 0.0;
                graphControl.StockWPindex = -1;
                graphControl.StockWPX = 0.0;
                graphControl.StockWPY = 0.0;
                graphControl.StockWPZ = 0.0;
                graphControl.StockWPI = 0.0;
                graphControl.StockWPJ = 0.0;
                graphControl.StockWPK = 0.0;
                graphControl.StockXmin = GraphReadFromRt.getListMinXWithoutG0(ChannelIndex);
                graphControl.StockXmax = GraphReadFromRt.getListMaxXWithoutG0(ChannelIndex);
                graphControl.StockYmin = GraphReadFromRt.getListMinYWithoutG0(ChannelIndex);
                graphControl.StockYmax = GraphReadFromRt.getListMaxYWithoutG0(ChannelIndex);
                // On a lathe channel, X is made symmetric about the axis: a path with Xmax 40
                // gives Xmin -40. StockDir is set to 0.
                if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Type == Params.FormTypeEnum.Lathe)
                {
                    graphControl.StockXmin = -graphControl.StockXmax;
                    graphControl.StockDir = 0;
                }
                // A channel without a Y axis takes its Y range from X. On a lathe that is the
                // already mirrored X range, for example -40 to 40.
                if (axisY[ChannelIndex] < 0)
                {
                    graphControl.StockYmin = graphControl.StockXmin;
                    graphControl.StockYmax = graphControl.StockXmax;
                }
                graphControl.StockZmin = GraphReadFromRt.getListMinZWithoutG0(ChannelIndex);
                graphControl.StockZmax = GraphReadFromRt.getListMaxZWithoutG0(ChannelIndex);
                graphControl.CalcLimitStock(false);
                if (graphControl.StockShow) graphControl.Invalidate();

                if (bSplit)
                {
                    for (int a = 0; a < graphSplit.Length; a++)
                    {
                        graphSplit[a].StockShow = graphControl.StockShow;
                        graphSplit[a].StockDir = graphControl.StockDir;
                        graphSplit[a].StockWPindex = graphControl.StockWPindex;
                        graphSplit[a].StockWPX = graphControl.StockWPX;
                        graphSplit[a].StockWPY = graphControl.StockWPY;
                        graphSplit[a].StockWPZ = graphControl.StockWPZ;
                        graphSplit[a].StockXmax = graphControl.StockXmax;
                        graphSplit[a].StockXmin = graphControl.StockXmin;
                        graphSplit[a].StockYmax = graphControl.StockYmax;
                        graphSplit[a].StockYmin = graphControl.StockYmin;
                        graphSplit[a].StockZmax = graphControl.StockZmax;
                        graphSplit[a].StockZmin = graphControl.StockZmin;
                        graphSplit[a].StockDmin = graphControl.StockDmin;
                        graphSplit[a].ActWPindex = graphControl.ActWPindex;
                        graphSplit[a].ActWPX = graphControl.ActWPX;
                        graphSplit[a].ActWPY = graphControl.ActWPY;
                        graphSplit[a].ActWPZ = graphControl.ActWPZ;
                        graphSplit[a].StockWPI = graphControl.StockWPI;
                        graphSplit[a].StockWPJ = graphControl.StockWPJ;
                        graphSplit[a].StockWPK = graphControl.StockWPK;
                        graphSplit[a].CalcLimitStock(false);
                        if (graphControl.StockShow) graphSplit[a].Invalidate();
                    }
                }
            }
            catch
            {
            }
		}
    }
}
