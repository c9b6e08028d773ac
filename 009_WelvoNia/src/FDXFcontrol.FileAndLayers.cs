/*
 * Loads a DXF file and builds its drawing on background worker threads, paints origin markers and
 * the points of the found object, and keeps per-layer visibility and feed percent. DxfFileRead or
 * DxfFileReRead calls FileRead, which stops any previous FDxfLoad worker and starts a new one.
 * PerformLoadReady takes the layer list and, once loading has finished, calls CalcGraphObjectList.
 * That stops any running FDxfTextGraph worker and starts a new one, whose results
 * PerformTextGraphReady copies into bitmapBuffer0/graphicsBuffer0 before raising the ready events.
 * Zoom, pan and layer changes all end in CalcGraphObjectList, so each of them restarts the graph
 * worker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using TelmeDor;
using static TelmeDor.DxfConverter;

namespace WelvoNia
{
	public partial class FDXFcontrol : TouchEventControl
	{
		/// <summary>
		/// Maps OrigoPoint to screen pixels by centring the drawing extents in ClientSizeMain at
		/// scale GetRatio and flipping Y, since screen Y grows downward. It then adds the zoom
		/// offset and topFixHeight. Example: width 800, extents 100 wide, ratio 4 gives OrigoDx =
		/// (800 - 400) / 2 = 200, and an origin 10 units right of minX lands at 10 * 4 + 200 = 240.
		/// </summary>
		private void DrawOrigo(PaintEventArgs e, byte type)
		{
			try
			{
				if (fDxfTextGraph == null) return;
				double Dx = 0;

				double OrigoDx = (ClientSizeMain.Width - (fDxfTextGraph.maxX - fDxfTextGraph.minX) *
					fDxfTextGraph.GetRatio) / 2;
				double OrigoDy = (ClientSizeMain.Height - (fDxfTextGraph.maxY - fDxfTextGraph.minY) *
					fDxfTextGraph.GetRatio) / 2;

				Dx = (fDxfTextGraph.OrigoPoint.X - fDxfTextGraph.minX) * fDxfTextGraph.GetRatio + OrigoDx;
				double Dy = ClientSizeMain.Height - (fDxfTextGraph.OrigoPoint.Y - fDxfTextGraph.minY) *
					fDxfTextGraph.GetRatio - OrigoDy;
				int ix = (int)(Dx + fDxfTextGraph.GetZoomOffsetX);
				int iy = (int)(Dy + fDxfTextGraph.GetZoomOffsetY) + topFixHeight;
				int iLenX = 50;
				// Tests the box spanned by the two 50 px axis arms, so a marker that is fully
				// off-screen is not drawn.
				if (!CheckInWindow(ix, iy, ix + iLenX, iy - iLenX)) return;
				Pen blackPen = new Pen(Color.Black, 1);

				// A 20 px circle with the upper-left and lower-right quarters filled by horizontal
				// strokes, split by a horizontal line through the centre.
				e.Graphics.DrawEllipse(blackPen, ix - 10, iy - 10, 20, 20);
				e.Graphics.DrawLine(blackPen, ix, iy - 9, ix - 3, iy - 9);
				e.Graphics.DrawLine(blackPen, ix, iy - 8, ix - 5, iy - 8);
				e.Graphics.DrawLine(blackPen, ix, iy - 7, ix - 7, iy - 7);
				e.Graphics.DrawLine(blackPen, ix, iy - 6, ix - 8, iy - 6);
				e.Graphics.DrawLine(blackPen, ix, iy - 5, ix - 8, iy - 5);
				e.Graphics.DrawLine(blackPen, ix, iy - 4, ix - 9, iy - 4);
				e.Graphics.DrawLine(blackPen, ix, iy - 3, ix - 10, iy - 3);
				e.Graphics.DrawLine(blackPen, ix, iy - 2, ix - 10, iy - 2);
				e.Graphics.DrawLine(blackPen, ix, iy - 1, ix - 10, iy - 1);

				e.Graphics.DrawLine(blackPen, ix - 10, iy, ix + 10, iy);

				e.Graphics.DrawLine(blackPen, ix + 10, iy + 1, ix, iy + 1);
				e.Graphics.DrawLine(blackPen, ix + 10, iy + 02, ix, iy + 2);
				e.Graphics.DrawLine(blackPen, ix + 9, iy + 3, ix, iy + 3);
				e.Graphics.DrawLine(blackPen, ix + 9, iy + 4, ix, iy + 4);
				e.Graphics.DrawLine(blackPen, ix + 8, iy + 5, ix, iy + 5);
				e.Graphics.DrawLine(blackPen, ix + 8, iy + 6, ix, iy + 6);
				e.Graphics.DrawLine(blackPen, ix + 7, iy + 7, ix, iy + 7);
				e.Graphics.DrawLine(blackPen, ix + 5, iy + 8, ix, iy + 8);
				e.Graphics.DrawLine(blackPen, ix + 3, iy + 9, ix, iy + 9);

				// Axis colours depend on type: the X arm is green for 2 or 4, blue for 1, else
				// red; the Y arm is blue for 2, 4 or 6, red for 1, else green. So type 6 gives a
				// red X arm and a blue Y arm.
				blackPen.Width = 2;
                if (type == 2 || type == 4)
                {
                    blackPen.Color = Color.Green;
                }
                else if (type == 1)
                {
                    blackPen.Color = Color.Blue;
                }
                else
                {
                    blackPen.Color = Color.Red;
                }
                e.Graphics.DrawLine(blackPen, ix, iy, ix + iLenX, iy);
                if (type == 2 || type == 4 || type == 6)
                {
                    blackPen.Color = Color.Blue;
                }
                else if (type == 1)
                {
                    blackPen.Color = Color.Red;
                }
                else
                {
                    blackPen.Color = Color.Green;
                }
                e.Graphics.DrawLine(blackPen, ix, iy, ix, iy - iLenX);

				blackPen.Dispose();
			}
			catch (Exception ex)
			{
				// Errors during painting are reported through the message event with stack details
				// instead of leaving the paint handler.
				string sStack = Config.GetMemoryException(ex);
				VELRETOREventClass.EventSetMsgFromCSharpFire(11, 9, 902, "DxfOrigo error:" + sStack);
			}
		}
		/// <summary>
		/// Draws a second origin marker only when Origo2Point differs from OrigoPoint, then marks
		/// the object at foundIndex. Here the zoom offset is added before truncation, and the
		/// visibility test allows a 10 px margin around the client area.
		/// </summary>
		private void DrawGraphOrigo(PaintEventArgs e)
		{
			if (fDxfTextGraph == null ||
				fDxfTextGraph.OrigoPoint.Equals(fDxfTextGraph.Origo2Point)) return;

			Pen redPen = new Pen(Color.Black, 1);
			double Dx = 0;
			double Dy = 0;
			int iDx = 0;
			int iDy = 0;


			double OrigoDx = (ClientSizeMain.Width - (fDxfTextGraph.maxX - fDxfTextGraph.minX) *
				fDxfTextGraph.GetRatio) / 2;
			double OrigoDy = (ClientSizeMain.Height - (fDxfTextGraph.maxY - fDxfTextGraph.minY) *
				fDxfTextGraph.GetRatio) / 2;
			Dx = (fDxfTextGraph.Origo2Point.X - fDxfTextGraph.minX) * fDxfTextGraph.GetRatio + OrigoDx + fDxfTextGraph.GetZoomOffsetX;
			Dy = ClientSizeMain.Height - (fDxfTextGraph.Origo2Point.Y - fDxfTextGraph.minY) *
				fDxfTextGraph.GetRatio - OrigoDy + fDxfTextGraph.GetZoomOffsetY;
			iDx = (int)(Dx);
			iDy = (int)(Dy) + topFixHeight;
			if (Dx + 10 >= 0 && Dy + 10 >= 0 && Dx - 10 < (double)ClientSizeMain.Width &&
				Dy - 10 < (double)ClientSizeMain.Height)
			{
				e.Graphics.DrawEllipse(redPen, iDx - 10, iDy - 10, 20, 20);
				e.Graphics.DrawLine(redPen, iDx, iDy - 9, iDx - 3, iDy - 9);
				e.Graphics.DrawLine(redPen, iDx, iDy - 8, iDx - 5, iDy - 8);
				e.Graphics.DrawLine(redPen, iDx, iDy - 7, iDx - 7, iDy - 7);
				e.Graphics.DrawLine(redPen, iDx, iDy - 6, iDx - 8, iDy - 6);
				e.Graphics.DrawLine(redPen, iDx, iDy - 5, iDx - 8, iDy - 5);
				e.Graphics.DrawLine(redPen, iDx, iDy - 4, iDx - 9, iDy - 4);
				e.Graphics.DrawLine(redPen, iDx, iDy - 3, iDx - 10, iDy - 3);
				e.Graphics.DrawLine(redPen, iDx, iDy - 2, iDx - 10, iDy - 2);
				e.Graphics.DrawLine(redPen, iDx, iDy - 1, iDx - 10, iDy - 1);

				e.Graphics.DrawLine(redPen, iDx - 10, iDy, iDx + 10, iDy);

				e.Graphics.DrawLine(redPen, iDx + 10, iDy + 1, iDx, iDy + 1);
				e.Graphics.DrawLine(redPen, iDx + 10, iDy + 02, iDx, iDy + 2);
				e.Graphics.DrawLine(redPen, iDx + 9, iDy + 3, iDx, iDy + 3);
				e.Graphics.DrawLine(redPen, iDx + 9, iDy + 4, iDx, iDy + 4);
				e.Graphics.DrawLine(redPen, iDx + 8, iDy + 5, iDx, iDy + 5);
				e.Graphics.DrawLine(redPen, iDx + 8, iDy + 6, iDx, iDy + 6);
				e.Graphics.DrawLine(redPen, iDx + 7, iDy + 7, iDx, iDy + 7);
				e.Graphics.DrawLine(redPen, iDx + 5, iDy + 8, iDx, iDy + 8);
				e.Graphics.DrawLine(redPen, iDx + 3, iDy + 9, iDx, iDy + 9);
			}
			redPen.Dispose();


			// The found object gets 10 px dots at its start (CadetBlue), its end (Chocolate) and,
			// when Radius > 0, its centre (DarkOliveGreen). Each dot is tested against the client
			// area with a 5 px margin.
			if (foundIndex > -1)
			{
				int i = foundIndex;
				SolidBrush bl = new SolidBrush(Color.CadetBlue);
				GraphObject go = fDxfTextGraph.GraphObjectList[i];
				// With a non-zero rotation, the object is transformed first so the dots sit on the
				// rotated drawing.
				if (fDxfTextGraph.RotationValue != 0)
					go = fDxfTextGraph.GetTransformObject(go, 1);
				Dx = (go.StartPoint.X - fDxfTextGraph.minX) * fDxfTextGraph.GetRatio + OrigoDx + fDxfTextGraph.GetZoomOffsetX;
				Dy = ClientSizeMain.Height - (go.StartPoint.Y - fDxfTextGraph.minY) *
					fDxfTextGraph.GetRatio - OrigoDy + fDxfTextGraph.GetZoomOffsetY;
				if (Dx + 5 >= 0 && Dy + 5 >= 0 && Dx - 5 < (double)ClientSizeMain.Width && Dy - 5 < (double)ClientSizeMain.Height)
				{
					e.Graphics.FillEllipse(bl, (int)(Dx) - 5, (int)(Dy) - 5 + topFixHeight, 10, 10);
				}

				// The same brush is reused for the next dot by changing its colour.
				bl.Color = Color.Chocolate;

				Dx = (go.EndPoint.X - fDxfTextGraph.minX) * fDxfTextGraph.GetRatio + OrigoDx + fDxfTextGraph.GetZoomOffsetX;
				Dy = ClientSizeMain.Height - (go.EndPoint.Y - fDxfTextGraph.minY) *
					fDxfTextGraph.GetRatio - OrigoDy + fDxfTextGraph.GetZoomOffsetY;
				if (Dx + 5 >= 0 && Dy + 5 >= 0 && Dx - 5 < (double)ClientSizeMain.Width && Dy - 5 < (double)ClientSizeMain.Height)
				{
					e.Graphics.FillEllipse(bl, (int)(Dx) - 5, (int)(Dy) - 5 + topFixHeight, 10, 10);
				}

				if (go.Radius > 0)
				{
					bl.Color = Color.DarkOliveGreen;
					Dx = (go.CenterPoint.X - fDxfTextGraph.minX) * fDxfTextGraph.GetRatio + OrigoDx + fDxfTextGraph.GetZoomOffsetX;
					Dy = ClientSizeMain.Height - (go.CenterPoint.Y - fDxfTextGraph.minY) *
						fDxfTextGraph.GetRatio - OrigoDy + fDxfTextGraph.GetZoomOffsetY;
					if (Dx + 5 >= 0 && Dy + 5 >= 0 && Dx - 5 < (double)ClientSizeMain.Width && Dy - 5 < (double)ClientSizeMain.Height)
					{
						e.Graphics.FillEllipse(bl, (int)(Dx) - 5, (int)(Dy) - 5 + topFixHeight, 10, 10);
					}
				}
				bl.Dispose();
			}
		}

		public void CalcGraphObjectListOnlyGraph()
		{
			CalcGraphObjectList(true, false, false);
		}
		public void CalcGraphObjectListOnlyProgram()
		{
			CalcGraphObjectList(false, true, false);
		}
		public void CalcGraphObjectListWithProgram()
		{
			CalcGraphObjectList(false, false, false);
		}
		/// <summary>
		/// Runs only when a file is set or bDrawFromList is on. onlyGraph and onlyText go to the
		/// worker as OnlyGraph/OnlyText, and onlyDxfItem as ReadOnlyDxfFile. A running worker is
		/// stopped and a new worker thread is always started in this branch.
		/// </summary>
		private void CalcGraphObjectList(bool onlyGraph, bool onlyText, bool onlyDxfItem)
		{
			try
			{
				if (DXFfile != null || bDrawFromList)
				{
					if (!onlyDxfItem)
						EventLoadDxfFileFire(FDXFcontrol.ChangeIndex.DrawChange, false, false);
					if (fDxfTextGraph != null)
					{
						// Asks the current worker to stop, then polls up to 31 times with a 1 ms
						// sleep while pumping UI messages; if it is still running, its thread is
						// aborted.
						fDxfTextGraph.WorkBreak = true;
						int nCounter = 0;
						do
						{
							nCounter++;
							Thread.Sleep(1);
							Application.DoEvents();
						}
						while (nCounter <= 30 && fDxfTextGraph.WorkRun);
						if (fDxfTextGraph.WorkRun) tDxfTextGraph.Abort();
					}
					// The origin is captured before a possible rebuild so the new graph object
					// keeps the same origin.
					double Dx = 0;
					double Dy = 0;
					if (fDxfTextGraph != null)
					{
						Dx = fDxfTextGraph.OrigoPoint.X;
						Dy = fDxfTextGraph.OrigoPoint.Y;
					}
					// && binds tighter than ||, so this reads as (onlyDxfItem with both other
					// flags false) or no graph object yet. The three public wrappers pass
					// onlyDxfItem false and so rebuild only when none exists, while
					// PerformLoadReady passes (false, false, true) to force a rebuild.
					if ((!onlyGraph && !onlyText) && onlyDxfItem || fDxfTextGraph == null)
					{
						if (fDxfTextGraph != null) fDxfTextGraph.DisposeData();
						if (DXFfile == null || bDrawFromList)
						{
							fDxfTextGraph = new FDxfTextGraph(this, null, bVisItemCount);
						}
						else fDxfTextGraph = new FDxfTextGraph(this, DXFfile.FullName, bVisItemCount);

						fDxfTextGraph.minAngleStep = minTolAngleStep;
						fDxfTextGraph.minValueDiff = minToleranceValue;
						fDxfTextGraph.CuttingMode = bCuttingMode;
						fDxfTextGraph.VisibleGridLines = bVisGridLines;

						fDxfTextGraph.SetDxfEncoding(ActualDxfEncoding, bUnitMM);
						// The saved origin is applied through SetOrigo only for modes ordered
						// before ChangeSpinAxis.
						if (typeMod < FDXFcontrol.SelectTypeProperty.ChangeSpinAxis)
						{
							fDxfTextGraph.OrigoPoint.X = Dx;
							fDxfTextGraph.OrigoPoint.Y = Dy;
							fDxfTextGraph.SetOrigo(false);
						}

					}
					else fDxfTextGraph.SetValues(this);

					fDxfTextGraph.InitMinMaxValueSet(maxX, minX, maxY, minY);
					fDxfTextGraph.DisableMovementZ = TypeNoZmove;
					fDxfTextGraph.MillOrLathe = TypeModeMill;
					// The origin is written again after SetValues/InitMinMaxValueSet, so the
					// worker always starts with the captured origin.
					fDxfTextGraph.OrigoPoint.X = Dx;
					fDxfTextGraph.OrigoPoint.Y = Dy;

					fDxfTextGraph.OnlyGraph = onlyGraph;
					fDxfTextGraph.OnlyText = onlyText;
					fDxfTextGraph.ReadOnlyDxfFile = onlyDxfItem;
					// The worker runs at BelowNormal priority so painting and input on the UI
					// thread keep precedence.
					tDxfTextGraph = new Thread(new ThreadStart(fDxfTextGraph.DoWork));
					tDxfTextGraph.Priority = ThreadPriority.BelowNormal;
					tDxfTextGraph.Name = "ViewDxfThread";
					tDxfTextGraph.Start();
				}
				else if (DXFfile == null)
				{
					// No file and no list: reset the graph, clear the buffer and report an empty
					// program list.
					if (fDxfTextGraph != null) fDxfTextGraph.Init();
					if (graphicsBuffer0 != null) graphicsBuffer0.Clear(SystemColors.Window);
					Bitmap bm = bitmapBuffer0;
					// A clone is passed because PerformTextGraphReady disposes bitmapBuffer0
					// before cloning its argument; the clone is disposed here afterwards.
					if (bm != null) bm = (Bitmap)bitmapBuffer0.Clone();
					//no program
					PerformTextGraphReady(true, graphicsBuffer0, bm, new List<string>(), null,
						null);
					if (bm != null) bm.Dispose();
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Resets the zoom factor to 1, and recomputes only when the graph actually has a zoom or
		/// transform to undo.
		/// </summary>
		private void ResetZoom()
		{
			fZoom = 1;
			if (fDxfTextGraph != null)
			{
				if (fDxfTextGraph.IsZoom() || fDxfTextGraph.IsTransform())
				{
					fDxfTextGraph.ResetTransform(false);
					CalcGraphObjectList(true, false, false);
				}
			}
		}
		/// <summary>
		/// A zero move returns early, so no worker restart happens for nothing.
		/// </summary>
		private void MoveImage(double Dx, double Dy)
		{
			if (fDxfTextGraph == null) return;
			if (Dx == 0 && Dy == 0) return;

			fDxfTextGraph.SetOffset(Dx, Dy, false);
			CalcGraphObjectList(true, false, false);
		}
		/// <summary>
		/// dZ multiplies the cumulative fZoom, and dZ == 0 resets it to 1. The current offset is
		/// scaled by dZ (passed with true), then shifted by sX*dZ - sX (passed with false).
		/// Example: dZ = 2 and sX = 100 adds 100 to X.
		/// </summary>
		private void Zoom(double dZ, double sX, double sY)
		{
			if (dZ != 0) fZoom *= dZ;
			else fZoom = 1.0d;
			// Recomputes only if the resulting zoom differs from the graph's, so dZ = 1 does
			// nothing.
			if (fDxfTextGraph != null && fDxfTextGraph.SetZoom != fZoom)
			{
				fDxfTextGraph.SetZoom = fZoom;
				fDxfTextGraph.SetOffset(fDxfTextGraph.GetZoomOffsetX * dZ, fDxfTextGraph.GetZoomOffsetY * dZ, true);
				fDxfTextGraph.SetOffset(sX * dZ - sX, sY * dZ - sY, false);
				CalcGraphObjectList(true, false, false);
			}
		}
		public void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
		{
		}
		/// <summary>
		/// Stores lStartOpen in debug mode; PerformTextGraphReady uses it to log how long opening
		/// took. A null, empty or missing file clears everything and raises start/finish pairs of
		/// DxfChange and LayerChange with an empty layer list.
		/// </summary>
		public void DxfFileRead(string filename)
		{
			if (TelmeDor.Config.GetDebug)
			{
				lStartOpen = (DateTime.Now.Ticks);
				TelmeDor.Config.Debug.Write("Dxf open start: " + filename);
			}
			bDrawFromList = false;
			if (filename != null && filename.Length > 0) DXFfile = new FileInfo(filename);
			else DXFfile = null;

			if (DXFfile != null && DXFfile.Exists)
			{
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 192, "Dxf: '" + DXFfile.FullName + "'");

				// For an existing graph, it returns to Select mode, drops the transform, raises
				// _eZP and unchecks both WP menu items before loading.
				if (fDxfTextGraph != null)
				{
					typeMod = SelectTypeProperty.Select;
					fDxfTextGraph.ResetTransform(true);
					if (_eZP != null) _eZP(this, new EventArgs());
					DxfWPSet = false;
                    DxfWPSetArc = false;
                    EnabledCheckedChangeFire(false, (int)EnabledMenu.MiDxfWPSet, false);
					EnabledCheckedChangeFire(false, (int)EnabledMenu.MiDxfWPSetArc, false);
					EventPositionFreezingFire(false);
				}

				if (LayerList == null)
					LayerList = new SortedList<string, LayerProperties>();
				else
					LayerList.Clear();
				FileRead();
			}
			else
			{
				iLastFound = -1;
				fZoom = 1;
				EventLoadDxfFileFire(FDXFcontrol.ChangeIndex.DxfChange, true, false);
				try{if(fDxfTextGraph!=null)fDxfTextGraph.Init();}catch{}
				EventLoadDxfFileFire(FDXFcontrol.ChangeIndex.LayerChange, true, false);
				if (LayerList == null)
					LayerList = new SortedList<string, LayerProperties>();
				else
					LayerList.Clear();
				EventLoadDxfFileFire(FDXFcontrol.ChangeIndex.LayerChange, true, true);
				EventLoadDxfFileFire(FDXFcontrol.ChangeIndex.DxfChange, true, true);
			}
		}

		/// <summary>
		/// onlyText recomputes just the program from the loaded data; otherwise the buffer is
		/// cleared to BackColor and the file is loaded again.
		/// </summary>
		public void DxfFileReRead(bool onlyText)
		{
			if (!onlyText && graphicsBuffer0 != null) graphicsBuffer0.Clear(this.BackColor);
			if (onlyText) CalcGraphObjectListOnlyProgram();
			else FileRead();
		}
		/// <summary>
		/// Clears the selection undo list and sets bStartDxf, so the first finished
		/// PerformTextGraphReady checks layer visibility and raises the DxfChange finish event.
		/// </summary>
		private void FileRead()
		{
			try
			{
				if (fDxfTextGraph != null)
					fDxfTextGraph.GraphSelUndoList.Clear();
			}
			catch { }

			bStartDxf = true;
			iLastFound = -1;
			fZoom = 1;

			EventLoadDxfFileFire(FDXFcontrol.ChangeIndex.DxfChange, true, false);
			EventLoadDxfFileFire(FDXFcontrol.ChangeIndex.LayerChange, true, false);
			if (LayerList == null)
				LayerList = new SortedList<string, LayerProperties>();
			else
				LayerList.Clear();
			bWasShowChange = false;

			string sStart = "";
			if (DXFfile != null) sStart = DXFfile.FullName;

			// Stops the previous loader by polling up to 15001 times with 1 ms sleeps (no message
			// pumping here), then aborts its thread if it is still running.
			if (fDxfLoad != null)
			{
				fDxfLoad.WorkBreak = true;
				int nCounter = 0;
				do
				{
					nCounter++;
					Thread.Sleep(1);
				}
				while (nCounter <= 15000 && fDxfLoad.WorkRun);
				if (fDxfLoad.WorkRun) tDxfLoad.Abort();
			}
			// With no file set, the loader gets an empty path.
			fDxfLoad = new FDxfLoad(this, sStart);
			tDxfLoad = new Thread(new ThreadStart(fDxfLoad.DoWork));
			tDxfLoad.Priority = ThreadPriority.BelowNormal;
			tDxfLoad.Name = "LoadDxfThread";
			tDxfLoad.Start();
		}
		#region PerformFinish
		/// <summary>
		/// Takes the loader's layer list and creates a new enumerator only when loading has
		/// finished. A null encoding falls back to Config.EncodingDefault. The position status is
		/// reset to zero, and a finished load starts a forced graph rebuild through
		/// CalcGraphObjectList(false, false, true).
		/// </summary>
		private void PerformLoadReady(bool finished, bool unit,
	SortedList<string, LayerProperties> iLayerList, Encoding readEnc)
		{
			try
			{
				LayerList = new SortedList<string, LayerProperties>();
				LayerList = iLayerList;
				if (finished) EnumLayerList = LayerList.GetEnumerator();
				bUnitMM = unit;
				if (readEnc == null) readEnc = Config.EncodingDefault;
				ActualDxfEncoding = readEnc;

				EventLoadDxfFileFire(FDXFcontrol.ChangeIndex.LayerChange, true, finished);
				if (finished) CheckLayerVisible();
				GraphObjectListOk = false;
				strPosStatus = strAx1 + "0.0 " + strAx2 + "0.0 ";
				LabelPosStatusRefresh(false);
				if (finished)
					CalcGraphObjectList(false, false, true);
			}
			catch (Exception e)
			{
				TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902,
				 "Dxfcontrol loadready error:" + e.Message);
			}
		}
		/// <summary>
		/// In the two WP change modes the status label is left alone; otherwise it shows ready. On
		/// finish, bSelChain and the index are passed to _eClickDxf.
		/// </summary>
		private void PerformClickFinished(bool finish, int clickindex)
		{
			if (typeMod != SelectTypeProperty.ChangeWP && typeMod != SelectTypeProperty.ChangeCircleWP)
			{
				labelStatus.Text = strReady;
			}
			if (finish && _eClickDxf != null) _eClickDxf(bSelChain, clickindex);
		}
		/// <summary>
		/// Does nothing until an enumerator exists. A fresh one is taken from LayerList so it
		/// reflects the list as it is now.
		/// </summary>
		public void GetEnumLayerListInit()
		{
			if (EnumLayerList != null)
			{
				if (LayerList != null) EnumLayerList = LayerList.GetEnumerator();
				else EnumLayerList.Reset();
			}
		}
		/// <summary>
		/// Returns false at the end of the list and also on any exception, such as a null
		/// enumerator or a list changed since the enumerator was made. LayerRopi is left unchanged
		/// in those cases.
		/// </summary>
		public bool GetEnumLayerList(ref LayerProperties LayerRopi)
		{
			try
			{
				if (EnumLayerList.MoveNext())
				{
					LayerRopi = EnumLayerList.Current.Value;
					return true;
				}
				else return false;
			}
			catch
			{
			}

			return false;
		}
		/// <summary>
		/// When both a Graphics and a Bitmap are given, the buffers are replaced by a clone of the
		/// bitmap with its own Graphics, so the caller keeps ownership of what it passed.
		/// </summary>
		private void PerformTextGraphReady(bool finished, Graphics GraphicsPuffer, Bitmap BitmapPuffer,
			List<string> iProgramList, List<GraphObject> iSelectList, List<int> iIndexList)
		{
			try
			{
				if
				(
					 GraphicsPuffer != null &&
					BitmapPuffer != null
				)
				{
					if (bitmapBuffer0 != null)
					{
						bitmapBuffer0.Dispose();
						bitmapBuffer0 = null;
					}
					if (graphicsBuffer0 != null) graphicsBuffer0.Dispose();
					bitmapBuffer0 = (Bitmap)BitmapPuffer.Clone();
					graphicsBuffer0 = Graphics.FromImage(bitmapBuffer0);
				}
				if (bitmapBuffer0 != null) sizeSave = bitmapBuffer0.Size;
				else sizeSave = Size.Empty;

				// With no program list and no buffer, the status is stored; on the first finish
				// the layer check and DxfChange run and the method returns without invalidating.
				if (iProgramList == null && graphicsBuffer0 == null)
				{
					GraphObjectListOk = finished;
					if (bStartDxf & finished)
					{
						bStartDxf = false;
						CheckLayerVisible();
						EventLoadDxfFileFire(FDXFcontrol.ChangeIndex.DxfChange, true, finished);
						return;
					}
				}
				Invalidate();
				GraphObjectListOk = finished;
				if (bStartDxf & finished)
				{
					bStartDxf = false;
					CheckLayerVisible();
					EventLoadDxfFileFire(FDXFcontrol.ChangeIndex.DxfChange, true, finished);
				}
				EventLoadDxfFileFire(FDXFcontrol.ChangeIndex.DrawChange, false, finished);
				EventTextGraphReadyFire(finished, iProgramList);
				EventTextGraphSelectReadyFire(finished, iProgramList, iSelectList, iIndexList);

				// On finish with timing active, the elapsed time and object count are logged; the
				// count is -1 when no graph list exists.
				if (finished)
				{
					GraphObjectListOk = true;
					if (lStartOpen > 0)
					{
						int nCounter = -1;
						if (fDxfTextGraph != null && fDxfTextGraph.GraphObjectList != null)
						{
							nCounter = fDxfTextGraph.GraphObjectList.Count;
						}

						// Elapsed ticks are formatted as mm:ss.ffff, so a duration over an hour
						// wraps around.
						TelmeDor.Config.Debug.Write("Dxf read finish: " +
							new DateTime(DateTime.Now.Ticks - lStartOpen).ToString("mm:ss.ffff ") + "count:" + nCounter);
						lStartOpen = 0;
					}
				}
			}
			catch (Exception e)
			{
				VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902,
					"Dxfcontrol textgraph error:" + e.Message);
			}
		}
		#endregion//PerformFinish
		/// <summary>
		/// bWasShowChange is set true if any layer is hidden; an empty list gives false.
		/// </summary>
		private void CheckLayerVisible()
		{
			bool bfind = false;
			for (int i = 0; i < LayerList.Count; i++)
			{
				if (!LayerList.Values[i].Visible)
				{
					bfind = true;
					break;
				}
			}
			bWasShowChange = bfind;
		}
		/// <summary>
		/// Returns the LayerList index of the layer of the last selected object, or -1 with no
		/// graph or no selection.
		/// </summary>
		public int GetActLayerIndex
		{
			get
			{
				int i = -1;
				if (fDxfTextGraph != null && fDxfTextGraph.GraphSelectListIndex.Count > 0)
				{
					int k = fDxfTextGraph.GraphSelectListIndex[fDxfTextGraph.GraphSelectListIndex.Count - 1];
					string kLay = fDxfTextGraph.GraphObjectList[k].Layer;
					i = LayerList_IndexOfKey(kLay);
				}
				return i;
			}
		}
		/// <summary>
		/// An empty value gives 0. A non-numeric value or a bad row is silently ignored by the
		/// catch. The updated entry is written back under its key.
		/// </summary>
		public void SetLayerPercent(string value, int row)
		{
			try
			{
				int iPer = 0;
				if (value.Length > 0)
				{
					iPer = Convert.ToInt32(value);
				}
				string sName = LayerList.Keys[row];
				LayerProperties LayerRopi = LayerList[sName];
				LayerRopi.FeedPercent = iPer;
				LayerList[sName] = LayerRopi;
			}
			catch
			{
			}
		}
		/// <summary>
		/// Value codes: "2" makes only the layer at row visible. With row &lt; 0 the change applies
		/// to all layers: "-2" sets every layer to the opposite of the first layer's state, "-1"
		/// toggles each layer, "1" shows all and anything else hides all. With row &gt;= 0, that
		/// layer is visible only for "1". Example: A visible and B hidden become both hidden with
		/// "-2", and A hidden, B visible with "-1".
		/// </summary>
		public void ShowHideLayer(string value, int row)
		{
			try
			{
				bWasShowChange = true;
				if (value == "2")// solo
				{
					string s = "";
					for (int i = 0; i < LayerList.Keys.Count; i++)
					{
						s = LayerList.Keys[i];
						LayerProperties LayerRopi = LayerList[s];
						LayerRopi.Visible = (i == row);
						LayerList[s] = LayerRopi;
					}

				}
				else if (row < 0)
				{
					bool b = false;
					for (int i = 0; i < LayerList.Keys.Count; i++)
					{
						string s = LayerList.Keys[i];
						LayerProperties LayerRopi = LayerList[s];
						if (i == 0) b = !LayerRopi.Visible;
						if (value == "-2") LayerRopi.Visible = b;
						else if (value == "-1") LayerRopi.Visible = !LayerRopi.Visible;
						else LayerRopi.Visible = (value == "1");
						LayerList[s] = LayerRopi;
					}
				}
				else
				{
					string s = LayerList.Keys[row];
					LayerProperties LayerRopi = LayerList[s];
					LayerRopi.Visible = (value == "1");
					LayerList[s] = LayerRopi;
				}
				// Recomputes graph-only and text-only output together after any visibility change.
				CalcGraphObjectList(true, true, false);
			}
			catch (Exception e)
			{
				TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902,
					"Dxfcontrol layer on/off error:" + e.Message);
				VELRETORMessageBox.Show(e.Message);
			}
		}
		/// <summary>
		/// Changes one layer without recomputing; returns false for an unknown name.
		/// </summary>
		public bool ShowHideLayerOne(string name, bool visible)
		{
			bool b = false;
			if (LayerList.IndexOfKey(name) >= 0)
			{
				LayerProperties LayerRopi = LayerList[name];
				LayerRopi.Visible = visible;
				LayerList[name] = LayerRopi;
				b = true;
			}
			return b;
		}
		/// <summary>
		/// The percent is truncated to int, so 75.9 becomes 75. Returns false when there are no
		/// layers or the name is not found.
		/// </summary>
		public bool SetLayerPercent(string layerName, double setPercent)
		{
			bool b = false;
			try
			{
				if (LayerListCount == 0) return b;
				if (LayerList.ContainsKey(layerName))
				{
					LayerProperties LayerRopi = LayerList[layerName];
					LayerRopi.FeedPercent = (int)setPercent;
					LayerList[layerName] = LayerRopi;
					b = true;
				}
			}
			catch
			{
			}
			return b;
		}
		/// <summary>
		/// SortedList.Add throws on a duplicate name. The enumerator is recreated because the old
		/// one becomes invalid once the list changes.
		/// </summary>
		private void AddNewLayer(string layerName)
		{
			LayerProperties LayerRopi = new LayerProperties(0, "Continouis", layerName);
			LayerList.Add(layerName, LayerRopi);
			EnumLayerList = LayerList.GetEnumerator();
			EventLoadDxfFileFire(FDXFcontrol.ChangeIndex.LayerChange, false, true);
		}
		public void RemoveDxfAll()
		{
			RemoveDxfAll(true, false);
		}
		public void RemoveDxfAndLayerAll()
		{
			RemoveDxfAll(true, true);
		}
	}
}
