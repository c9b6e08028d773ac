using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo;
using System.Runtime.InteropServices;
using System.Threading;

namespace TelmeDor
	{
	/// <summary>
	/// Summary description for MainSoftkeyForm
	/// </summary>
	public class NCTSoftKeyForm : VELRETORFormBase
                {
				static double piVal = Math.PI;
				static float dpiX = 0;
				static float dpiY = 0;
				[DllImport ("user32.dll")]
				private static extern bool CloseGestureInfoHandle (IntPtr hGestureInfo);
				bool bsetWinQueryEnd;
                bool penStarted = false;
				protected bool DisabledWindowFlip = true;
				long lEventTimeLast = DateTime.Now.Ticks;
				long lEventTimeAct;
                WinCEAPI.eGestureID lastgesture = WinCEAPI.eGestureID.GID_BEGIN;
				public TextBox textboxNeedFocus = new TextBox();
				bool bProcEn = true;
                int MonitorStatus;

                 Point _ptFirst;
                 Point _ptSecond;
				 int _iArguments;
                 bool bstartAngle = false;
				IntPtr wParamAct = IntPtr.Zero;
				IntPtr lParamAct = IntPtr.Zero;
				string strCopyData = "";
				const int DBT_DEVICEARRIVAL = 0x8000;
				const int DBT_DEVICEREMOVEPENDING = 0x8003;
				const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
				protected Control ActiveControlForm = null;
				public bool RunningOwnRemote = false;
				WinCEAPI.COPYDATASTRUCT copyDataStruct;
				bool isUsbChange = false;
				bool isUsbAdd = false;
				bool isUsbChangeRun = false;
				bool isUsbChangeNext = false;
				delegate void CallRefreshFolderFileDelegate(string name, bool bFolder, bool bExist);

				CallRefreshFolderFileDelegate CallRefreshFolderFile;
				byte repeatCall = 0;
				bool bRotStop = false;
				public delegate void SetExitMessageDelegate(int indexProc, string mess);
				public SetExitMessageDelegate SetExitMessage;
				Thread thRotating = null;
				int waitVal1 = 2500;
				int waitVal2 = 5000;
				public string PathBackupSecond = "";
				public string TextProcessInfo = "";
				public static readonly DateTime StartRunningTime = DateTime.Now;

				bool bCreate = false;
				bool bafterInit = false;
				bool bClose = false;

				private int displayHeight = DisplayScreen.ScreenSize.Height;
				private int displayWidth = DisplayScreen.ScreenSize.Width;

                public static int DivideProHeight = 15;
				int formHeight = DisplayScreen.ScreenSize.Height / DivideProHeight;
				Point locationSave = new Point (0, 0);
				public Point GetLastLocation
						{
						get
								{
								return locationSave;
								}
						}

				bool _movingOrSizing;

				public SoftKey softkey
						{
						get
								{
								return sofkeyPanel != null ? sofkeyPanel.softkey : null;
								}
						}

				public bool MultiChannel
						{
						get
								{
								return sofkeyPanel != null ? sofkeyPanel.MultiChannel : base.MultiChannel;
								}
						set
								{
								if (sofkeyPanel != null)
										sofkeyPanel.MultiChannel = value;
								else
										base.MultiChannel = value;
								}
						}

				public NCTSoftKeyPanel SofkeyPanel
						{
						get
								{
								return sofkeyPanel;
								}
						}

				public NCTSoftKeyPanel GetThis
						{
						get
								{
								return sofkeyPanel;
								}
						}

				public bool GetFirstMenuItem (VelretorMenuItem miitem)
						{
						bool retVal = false;
						if (sofkeyPanel != null &&sofkeyPanel.softkey != null)
								retVal = sofkeyPanel.softkey.GetFirstMenuItem (miitem);
						return retVal;
						}

				public bool SetEnabledWithoutSoftkey
						{
						set
								{
								if (!value)
										Enabled = value;
								foreach (Control con in Controls)
										if (value || !(con is NCTSoftKeyPanel))
												con.Enabled = value;
								if (!value)
										Enabled = !value;
								}
						}

				public Point GetLocationWithSideForm
						{
						get
								{
								Point retVal = Location;
								if (Visible)
										{
										int addWidth = (Width - ClientSize.Width) / 2;
										retVal.X += addWidth + DisplayScreen.ClientRectangle.Left;
										retVal.Y += Height - ClientSize.Height + addWidth + DisplayScreen.ClientRectangle.Top;
										}
								return retVal;
								}
						}

				public virtual bool GetSearchWindow (FormClassEnum iFormClass, string iComment, int iChannelIndex, int viewIndex, int jumpIndex, ref Control foundControl)
						{
						return false;
						}

				public int GetMonitorStateStatus ()
						{
						return MonitorStatus;
						}

				public virtual bool SetMonitorStateStatus (bool off)
						{
						if (MonitorStatus == 2)
								{
								int lParam = -1;
								if (off)
										lParam = 2;
								return WinCEAPI.SendMessage (new IntPtr (-1), WinCEAPI.WM_SYSCOMMAND, WinCEAPI.SC_MONITORPOWER, lParam) != 0;
								}
						else
								return false;
						}

				public virtual void BackupLoad (int type, string strPathname = null)
						{
						}

				public virtual void BackupSave (int type)
						{
						}

				public virtual void CreatePosLog ()
						{
						}

				public virtual bool SetMopButton (int buttonNr, bool down)
						{
						return false;
						}

				public virtual bool SetActiveWindows (FormClassEnum actClass, int formindex, string comm)
						{
						return false;
						}

				public virtual void SetControlType (int type, ref Control control)
						{
						}
				public virtual void SetControlProperty (Control control, int propType)
						{
						}
				public virtual bool SendMailAuto (int chInd, int type)
						{
						return false;
						}
				#pragma warning disable
				public virtual string GetGCodeText (int ch, string gcode, string fullSentence, ref string[] infoArr)
						{
						return "";
						}
				public virtual string GetToffsetComment (string value)
						{
						return "";
						}
				public virtual bool GetMacroVariableValue (int ch, int varname, ref string val)
						{
						return false;
						}
				public virtual bool GetGMacroSubProgName (int ch, string gVal, ref string subname, ref bool getModal)
						{
						return false;
						}
				#pragma warning restore
				public virtual IEnumerable<string> GetRecycleBinFilenames()
						{
						return null;
						}

				public virtual void SetShowFilesinDir (string filename)
						{
						}

				public virtual void AddNctForm (VELRETORForm NewNctForm)
						{
						}
				public virtual void AddNctForm (VELRETORFormBasePortable NewNctForm)
						{
						}
				public virtual void AddNctForm (VELRETORFormPanel NewNctFormPanel)
						{
						}

				public int FormHeight
						{
						get
								{
								return formHeight;
								}
						set
								{
								formHeight = value;
								FormResize ();
								}
						}
				public void CloseReally ()
						{
						bClose = true;
						if (bCreate)
								Close ();
						}

				public override Font Font
						{
						get
								{
								return base.Font;
								}
						set
								{
								if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
										{
										base.Font = value;
										softkey.Font = value;
										}
								}
						}

				public override void SetMenu ()
						{
						if (SofkeyPanel != null)
								SofkeyPanel.skeyAllMenu = skeyAllMenu;
						softkey.Menu = skeyAllMenu;
						base.SetMenu ();
						if (!Activ && GetAfterLoad ())
								ShowWindow ();
						}

				public override void ShowWindow ()
						{
						if (SofkeyPanel != null)
								SofkeyPanel.ShowWindow ();
						base.ShowWindow ();
						}

                public NCTSoftKeyForm()
                        {
                        GetDpi();
                        FormBorderStyle = FormBorderStyle.None;
                        MaximizeBox = false;
                        AutoDrawCaption = false;
						InitializeComponent ();
						bafterInit = true;
						GetRegistryTime ();
						FormBorderStyle = FormBorderStyle.None;
                        FormResize();
						skeyAllMenu.CloseLetItBe = false;
						textboxNeedFocus.Name = "textboxNeedFocus";
						textboxNeedFocus.Bounds =  new Rectangle (10, 10, 0, 10);
						textboxNeedFocus.KeyDown += textboxNeedFocus_KeyDown;
						textboxNeedFocus.KeyUp += textboxNeedFocus_KeyUp;
						Controls.Add (textboxNeedFocus);
						CallRefreshFolderFile = new CallRefreshFolderFileDelegate (PerformCallRefreshFolderFile);
						Config.MainForm = this;
						#if !XP_CHECK
						try
								{
								if (WinCEAPI.NoCallErrorRTW && !WinCEAPI.RegisterTouchWindow (Handle, 0))
										Config.Debug.Write ("RegisterTouchWindow error: MainSoftkeyForm");
								}
						catch //no multitouch device
								{
								WinCEAPI.SetCallErrorRTW ();
								}
						#endif
						}

				private void GetDpi ()
						{
						if (dpiX == 0)
								{
								Graphics g = this.CreateGraphics ();
								try
										{
										dpiX = g.DpiX;
										dpiY = g.DpiY;
										}
								finally
										{
										g.Dispose ();
										}
								}
						}

				public bool EnableGestureConfigSet(bool bstop)
						{
						WinCEAPI.GESTUREINFO gi = new WinCEAPI.GESTUREINFO();
						WinCEAPI.GetGestureInfo(this.Handle, ref gi);

						WinCEAPI.GESTURECONFIG[] gc;
						if (bstop)
								gc = new WinCEAPI.GESTURECONFIG[]{ new WinCEAPI.GESTURECONFIG()	{ dwID = 3, dwWant = 1, dwBlock = 0}, // zoom
						new WinCEAPI.GESTURECONFIG()	{ dwID = 5, dwWant = 1, dwBlock = 0}, // rotate
						 new WinCEAPI.GESTURECONFIG(){ dwID = 4, dwWant = 1, dwBlock = 0}}; // pan
						else
								gc = new WinCEAPI.GESTURECONFIG[]{ new WinCEAPI.GESTURECONFIG()	{ dwID = 0, dwWant = 1, dwBlock = 0}}; // all gestures
						return  WinCEAPI.SetGestureConfig (this.Handle, 0, (uint)(gc.Length), gc, (uint) Marshal.SizeOf(typeof(WinCEAPI.GESTURECONFIG)));
						}

				void CreateThread ()
						{
						try
								{
								if (thRotating == null)
										{
										bRotStop = false;
										thRotating = new Thread (new ThreadStart(thRotatingStart));
										thRotating.Name = "thRotating";
										thRotating.Priority = ThreadPriority.Lowest;
										thRotating.Start ();
										}
								}
						catch
								{
								}
						}

				void CloseThread ()
						{
						try
								{
								if (thRotating != null)
										{
										bRotStop = true;
										Thread.Sleep (20);
										if (thRotating != null)
												thRotating.Abort ();
										}
								thRotating = null;
								}
						catch
								{
								}
						}

				void thRotatingStart ()
						{
						while (!bRotStop)
								{
								if (isUsbChange)
										{
                                        isUsbChangeRun = true;

                                        if (isUsbAdd)
											{
											if (Config.GetPlatformCE)
													Thread.Sleep (waitVal1);
											this.Invoke (CallRefreshFolderFile, null, true, false);
											if (isUsbChangeNext)
												{
												repeatCall++;
												if (repeatCall > 2)
														isUsbChange = false;
												}
											else
												isUsbChange = false;
											}
								   else
								   {
									   if (Config.GetPlatformCE)
                                            {
                                           Thread.Sleep (waitVal2);
                                           Application.DoEvents();
                                            }
										this.Invoke (CallRefreshFolderFile, null, true, true);
										if (isUsbChangeNext)
												{
												repeatCall++;
												if (repeatCall > 2)
														isUsbChange = false;
												}
										else
												isUsbChange = false;
									}

                                        isUsbChangeRun = false;
                                }
								Thread.Sleep (10);
								}
						thRotating = null;
						}

				void PerformCallRefreshFolderFile (string name, bool bFolder, bool bExist)
						{
						if (bFolder)
								VELRETOREventClass.EventFolderModifiedFire (name, bExist);
						else
								VELRETOREventClass.EventFileModifiedFire (name, bExist);
						}

				protected void RefreshActTimeValue ()
						{
						long lTimeAct = DateTime.Now.Ticks;
						if (lTimeAct > lEventTimeLast)
								lEventTimeLast = lTimeAct;
						}

				protected override void OnPreviewKeyDown (PreviewKeyDownEventArgs e)
						{
						base.OnPreviewKeyDown (e);
						}

				protected override bool ProcessCmdKey (ref Message msg, Keys keyData)
						{
						try
								{
								bool retVal = base.ProcessCmdKey (ref msg, keyData);
								return retVal;
								}
						catch (Exception ex)
								{
								string str = ex.Message;
								return false;
								}
						}

				protected override void WndProc (ref Message m)
						{
						const int WM_GESTURE = 0x0119;
						const int WM_ENTERSIZEMOVE = 0x0231;
						const int WM_TABLET_FLICK = 0x02CB;
						const int WM_TABLET_QUERYSYSTEMGESTURESTATUS = 0x02CC;
						const int WM_DPICHANGED = 0x02E0;
						lEventTimeAct = DateTime.Now.Ticks;
						bool bHandled = Config.Debug.DebugTest;
						bool bCallBase = true;
						bool bSysCommand = false;

						try
								{
								if (bProcEn && !DisposedForm)
										switch (m.Msg)
												{

												case WinCEAPI.WM_ENABLE: //0x0A display on:1/display off:0
														if (Config.Debug.DebugTouch)
																Config.Debug.Write ("MainWindow WM_ENABLE " + m.WParam.ToString () + "/" + m.LParam.ToString () + " " + DateTime.Now.ToString ("mm:ss.ffffff"));

														break;
                                                case WM_TABLET_QUERYSYSTEMGESTURESTATUS:

                                                        if(Config.Debug.DebugTouch)
                                                                Config.Debug.Write("SoftkeyWndPoc WM_TABLET_QUERYSYSTEMGESTURESTATUS " + (m.Result).ToString() + " " + DateTime.Now.ToString("ss.ffff"));

                                                        break; 
                                                case WM_TABLET_FLICK:
                                                        if (Config.Debug.DebugTouch)
                                                                Config.Debug.Write("SoftkeyWndPoc WM_TABLET_FLICK " + (m.Result).ToString() + " " + DateTime.Now.ToString("ss.ffff"));
                                                        break;
												case WinCEAPI.WM_SYSCOMMAND:
															{
															int iCommand = m.WParam.ToInt32() & 0xfff0;
															if (Config.Debug.DebugTouch)
																		Config.Debug.Write ("SoftkeyWndPoc WM_SYSCOMMAND: " + iCommand + " " + m.WParam.ToInt64 () + " " + m.LParam.ToInt64 () + " " + DateTime.Now.ToString ("mm:ss.ffff"));
															if (iCommand == WinCEAPI.SC_MONITORPOWER)
																	{
																	bSysCommand = true;
																	MonitorStatus = m.LParam.ToInt32 ();
																	if (MonitorStatus == 2)
																			VELRETOREventClass.EventSetMsgFromCSharpFire (23, 9, 203, "Monitor OFF");
																	else if (MonitorStatus == 1)
																			VELRETOREventClass.EventSetMsgFromCSharpFire (23, 9, 203, "Monitor STANDBY");
																	else if (MonitorStatus == -1)
																			VELRETOREventClass.EventSetMsgFromCSharpFire (23, 9, 203, "Monitor ON");
																	else
																			VELRETOREventClass.EventSetMsgFromCSharpFire (23, 9, 203, "Monitor status:" + MonitorStatus);

																	}
															}
														break;
												case WinCEAPI.WM_QUERYENDSESSION:
														bClose = true;
														bsetWinQueryEnd = true;
														break;
												case WinCEAPI.WM_TIMECHANGE:
														String strLasteventtime = "";
														String strTime = "";
														if (lEventTimeAct - lEventTimeLast > TimeSpan.TicksPerSecond * 10)
																strLasteventtime = "Last eventtime before WM_TIMECHANGE: " + new DateTime (lEventTimeLast).ToString ();
														strTime = "System WM_TIMECHANGE: " + DateTime.Now.ToString () + " " + m.WParam.ToString () + "/" + m.LParam.ToString () + " " + m.HWnd.ToString () + " " + m.Result.ToString ();
														Config.Debug.Write (strTime);
														VELRETOREventClass.EventSetMsgFromCSharpFire (0, 9, 203, strTime);
														if (strLasteventtime.Length > 0)
																VELRETOREventClass.EventSetMsgFromCSharpFire (0, 9, 203, strLasteventtime);
														break;
												case WinCEAPI.WM_WINDOWPOSCHANGING:
														WinCEAPI.WINDOWPOS wp = Marshal.PtrToStructure<WinCEAPI.WINDOWPOS> (m.LParam);
														bool bMove = false;
														int workAreaY = Screen.FromControl (this).WorkingArea.Y;
														if (Height == ClientSize.Height && GetAfterLoad () && wp.y > -32000)
																bMove = wp.y != workAreaY;
														if ((penStarted || bMove) && DisabledWindowFlip)
																{
																m.Result = new IntPtr (1);
																wp.flags |= WinCEAPI.SWP.SWP_NOMOVE;
																Marshal.StructureToPtr (wp, m.LParam, true);
																}
														break;
												case WM_ENTERSIZEMOVE:
														_movingOrSizing = true;
														break;
												case WinCEAPI.WM_EXITSIZEMOVE:
														_movingOrSizing = false;
														break;
												case WinCEAPI.WM_COPYDATA:
														wParamAct = m.WParam;
														lParamAct = m.LParam;
														copyDataStruct = (WinCEAPI.COPYDATASTRUCT) System.Runtime.InteropServices.Marshal.PtrToStructure (m.LParam, typeof(WinCEAPI.COPYDATASTRUCT));
														if (copyDataStruct.cbData > 0)
																strCopyData = Marshal.PtrToStringUni (copyDataStruct.lpData, (int) copyDataStruct.cbData / 2).Split ('\0')[0];
														else
																strCopyData = "";
														IntPtr wParamMess = wParamAct;
														IntPtr lParamMess = lParamAct;
														string strCopyMess = strCopyData;
														Thread threadMess = new Thread (new ThreadStart (() => GetMessageFromProcess (wParamMess, lParamMess, strCopyMess)));
														threadMess.Name = "threadMess";
														threadMess.Start ();
														break;
                                                case WinCEAPI.WM_DEVICECHANGE:
                                                        int deviceEvent = m.WParam.ToInt32();
                                                        switch (deviceEvent)
                                                                {
                                                                case DBT_DEVICEARRIVAL:
                                                                        repeatCall = 0;
                                                                        isUsbAdd = true;
                                                                        isUsbChangeNext = isUsbChangeRun;
                                                                        isUsbChange = true;
                                                                        break;
                                                                case DBT_DEVICEREMOVECOMPLETE:
                                                                        repeatCall = 0;
                                                                        isUsbAdd = false;
                                                                        isUsbChange = true;
                                                                        isUsbChangeNext = isUsbChangeRun;
                                                                        break;
                                                                }
                                                        break;

												case WM_GESTURE:
														if (Config.Debug.DebugTouch)
																Config.Debug.Write ("SoftkeyWndPoc WM_GESTURE " + m.Result.ToString () + " " + DateTime.Now.ToString ("ss.ffff"));
														WinCEAPI.GESTUREINFO gi = new WinCEAPI.GESTUREINFO ();
														gi.cbSize = (uint) Marshal.SizeOf (gi);
														if (WinCEAPI.GetGestureInfo (m.LParam, ref gi))
															{
															WinCEAPI.eGestureID gestureID = gi.dwID;
															switch (gestureID)
																	{
																	case WinCEAPI.eGestureID.GID_BEGIN:
																			if (Config.Debug.DebugTouch)
																					Config.Debug.Write ("WM_GESTURE GID_BEGIN " + Control.FromHandle (gi.hwndTarget));
																			break;
																	case WinCEAPI.eGestureID.GID_END:
																			if (Config.Debug.DebugTouch)
																					Config.Debug.Write ("WM_GESTURE GID_END " + Control.FromHandle (gi.hwndTarget) + " " + gi.ptsLocation.x + "x" + gi.ptsLocation.y);
																			_ptSecond.X = (int)gi.ptsLocation.x;
																			_ptSecond.Y = (int)gi.ptsLocation.y;

																			_ptSecond = PointToClient(_ptSecond);

																			if (lastgesture == WinCEAPI.eGestureID.GID_PAN)
																					{
																					penStarted = false;
																					bHandled = MultiTouchMove(Control.FromHandle(gi.hwndTarget), _ptSecond.X - _ptFirst.X, _ptSecond.Y - _ptFirst.Y, 255);
																					}
																			bCallBase = !bHandled;
																			_ptFirst = _ptSecond;

																			break;
																	case WinCEAPI.eGestureID.GID_ZOOM:
																			if (Config.Debug.DebugTouch)
																					Config.Debug.Write ("WM_GESTURE GID_ZOOM");
																			bHandled = Config.EnabledTouchEvent;
																			switch (gi.dwFlags)
																					{
																					case 1:
																							if (Config.Debug.DebugTouch)
																									Config.Debug.Write ("Multitouch zoom first:" + gi.ullArguments + "\r\nCent:" + gi.ptsLocation.x + "," + gi.ptsLocation.y);
																							_iArguments = (int)(gi.ullArguments & 0xffffffff);
																							_ptFirst.X = (int)gi.ptsLocation.x;
																							_ptFirst.Y = (int)gi.ptsLocation.y;
																							_ptFirst = PointToClient(_ptFirst);
																							break;
																					default:
																							bool bFirst = gi.dwFlags == 4;
																							_ptSecond.X = (int)gi.ptsLocation.x;
																							_ptSecond.Y = (int)gi.ptsLocation.y;
																							_ptSecond = PointToClient(_ptSecond);
																							Point zoomCenter = new Point((_ptFirst.X + _ptSecond.X) / 2, (_ptFirst.Y + _ptSecond.Y) / 2);
																							double zoom = (double)(gi.ullArguments & 0xffffffff) / _iArguments;
																							if (Config.Debug.DebugTouch)
																									Config.Debug.Write("Multitouch zoom: Dist:" + gi.ullArguments + " Cent:" + gi.ptsLocation.x + "," + gi.ptsLocation.y);
																							bHandled = MultiTouchZoom(Control.FromHandle(gi.hwndTarget), zoom, zoomCenter.X, zoomCenter.Y, bFirst);
																							bCallBase = !bHandled;
																							_ptFirst = _ptSecond;
																							_iArguments = (int)(gi.ullArguments & 0xffffffff);
																							break;
																					}
																			break;
																	case WinCEAPI.eGestureID.GID_PAN:
																			if (Config.Debug.DebugTouch)
																					Config.Debug.Write ("WM_GESTURE GID_PAN " + Convert.ToString (gi.ptsLocation.x) + "." + Convert.ToString (gi.ptsLocation.y));
																			bHandled = Config.EnabledTouchEvent;

																			switch (gi.dwFlags)
																					{
																					case 1:
																							penStarted = true;
																							_ptFirst.X = (int)gi.ptsLocation.x;
																							_ptFirst.Y = (int)gi.ptsLocation.y;
																							_ptFirst = PointToClient(_ptFirst);

																							bHandled = MultiTouchMove(Control.FromHandle(gi.hwndTarget), gi.ptsLocation.x, gi.ptsLocation.y, 0);
																							break;
																					default:
																							_ptSecond.X = (int)gi.ptsLocation.x;
																							_ptSecond.Y = (int)gi.ptsLocation.y;
																							_ptSecond = PointToClient(_ptSecond);

																							byte type = 1;
																							if (gi.dwFlags == 2)
																									type = 2;
																							if (gi.dwFlags == 4)
																									{
																									type = 3;
																									penStarted = false;
																									}
																							if (gi.dwFlags == 6)
																									{
																									type = 4;
																									penStarted = false;
																									}

																							bHandled = MultiTouchMove(Control.FromHandle(gi.hwndTarget), _ptSecond.X - _ptFirst.X, _ptSecond.Y - _ptFirst.Y, type);
																							_ptFirst = _ptSecond;

																							break;
																					}
																			bCallBase = !bHandled;

																			break;
																	case WinCEAPI.eGestureID.GID_ROTATE:
																			if (Config.Debug.DebugTouch)
																					Config.Debug.Write ("WM_GESTURE GID_ROTATE");
																			bHandled = Config.Debug.DebugTest;
																			_ptFirst.X = (int)gi.ptsLocation.x;
																			_ptFirst.Y = (int)gi.ptsLocation.y;
																			_ptFirst = PointToClient(_ptFirst);
																			double dtmp = ArgToRadians ((long)gi.ullArguments & 0xffffffffL);
																			double drot = dtmp;
																			double drotdif = Double.NaN;  //bei first ist noch nichts da vorher-> nan

																			switch (gi.dwFlags)
																					{
																					case 1:
																							bstartAngle = true;
																							_iArguments = (int)(gi.ullArguments & 0xffffffff);

																							break;
																					default:
																							drotdif = dtmp - ArgToRadians(_iArguments);
																							if (bstartAngle)
																								{
																								bstartAngle = false;
																								drotdif = dtmp;
																								}
																							_iArguments = (int)(gi.ullArguments & 0xffffffff);

																							break;
																					}

																			bHandled = MultiTouchRotate(Control.FromHandle(gi.hwndTarget), drot, drotdif,
																				_ptFirst.X, _ptFirst.Y);
																			bCallBase = !bHandled;
																			break;
																	case WinCEAPI.eGestureID.GID_TWOFINGERTAP:
																			if (Config.Debug.DebugTouch)
																					Config.Debug.Write ("WM_GESTURE GID_TWOFINGERTAP");
																			bHandled = Config.EnabledTouchEvent;
																			break;
																	case WinCEAPI.eGestureID.GID_PRESSANDTAP:
																			if (Config.Debug.DebugTouch)
																					Config.Debug.Write ("WM_GESTURE GID_PRESSANDTAP");
																			bHandled = Config.EnabledTouchEvent;
																			break;
																	default:
																			if (Config.Debug.DebugTouch)
																					Config.Debug.Write ("Gesture ID unknown (default)ID:" + Convert.ToString (gi.dwID));
																			break;
																	}
															lastgesture = gi.dwID;
															if (Config.Debug.DebugTouch)
																Config.Debug.Write ("WM_GESTURE info:" + gi.hwndTarget.ToString () + " " + gi.ptsLocation.x + "x" + gi.ptsLocation.y + " " + bHandled.ToString ());
															}
														else if (Config.Debug.DebugTouch)
																Config.Debug.Write ("GetGestureInfo error");
												break;
												case WinCEAPI.WM_TOUCH:
														if (Config.Debug.DebugTouch)
																Config.Debug.Write ("SoftkeyWndPoc WM_TOUCH " + (m.Result).ToString () + " " + DateTime.Now.ToString ("ss.ffff"));
														try
																{
																int inputsCount = (int)m.WParam;
																WinCEAPI.TOUCHINPUT[] touchInputs = new WinCEAPI.TOUCHINPUT[inputsCount];
																int cbSize = Marshal.SizeOf(typeof(WinCEAPI.TOUCHINPUT));
																if (touchInputs != null)
																		{
																		if (WinCEAPI.GetTouchInputInfo (m.LParam, (uint)inputsCount, ref touchInputs))
																				{
																				for (int index = 0; index < touchInputs.Length; index++)
																						{
																						if (Config.Debug.DebugTouch)
																								Config.Debug.Write ("WM_TOUCH info:" + touchInputs[index].dwFlags + " " + touchInputs[index].x + "x" + touchInputs[index].y + " " + Control.FromHandle (m.HWnd));
																						TouchEventArgs args = new TouchEventArgs (Control.FromHandle (m.HWnd), dpiX, dpiY, ref touchInputs[index]);
																						if (Config.Debug.DebugTouch)
																								Config.Debug.Write ("WM_TOUCH info:" + args.Id + args.IsPrimaryContact.ToString () + " " + args.IsTouchDown.ToString () + "/" + args.IsTouchMove.ToString () + "/" + args.IsTouchMove.ToString () + " " + args.Location);
																						if (args.IsTouchDown)
																								OnTouchDown (args);
																						if (args.IsTouchMove)
																								OnTouchMove (args);
																						if (args.IsTouchUp)
																								OnTouchUp (args);
																						}
																				}
																		}
																}
														finally
																{
																WinCEAPI.CloseTouchInputHandle (m.LParam);
																}
														bCallBase = false;
														break;
												case WM_DPICHANGED:
														float load = (((Int32) m.WParam) & 0xffff) / 96.0f;
														break;
												default:
														break;
												}
								}
						catch (Exception ex)
								{
								VELRETOREventClass.EventSetMsgFromCSharpFire (0, 9, 902, ex.Message);
								}
						if (bHandled)
								m.Result = new IntPtr (1);
						lEventTimeLast = lEventTimeAct;
						if (bCallBase)
								base.WndProc (ref m);
						else if (m.Msg == WM_GESTURE)
								CloseGestureInfoHandle (m.LParam);
						if (MonitorStatus == 2 && !bSysCommand && m.Msg == 0x21) // if monitor off and mouse activates the window, set monitor on
								{
								MonitorStatus = -1;
								VELRETOREventClass.EventSetMsgFromCSharpFire (23, 9, 203, "Monitor ON");
								}
						}

				protected override void DefWndProc (ref Message m)
						{
						const int WM_GESTURE = 0x0119;
						try
								{
								switch (m.Msg)
										{
                                        case WM_GESTURE:
                                            {
												if (Config.Debug.DebugTouch)
													Config.Debug.Write("SoftkeyDefWndPoc WM_GESTURE " + (m.Result).ToString() + " " + DateTime.Now.ToString("ss.ffff"));
											break;
											}
										case WinCEAPI.WM_TOUCH:
												if (Config.Debug.DebugTouch)
														Config.Debug.Write ("SoftkeyDefWndPoc WM_TOUCH " + (m.Result).ToString () + " " + DateTime.Now.ToString ("ss.ffff"));
												break;
										}
								}
						catch (Exception ex)
								{
								VELRETOREventClass.EventSetMsgFromCSharpFire (0, 9, 902, ex.Message);
								}
						base.DefWndProc (ref m);
						}

				bool MultiTouchRotate (Control control, double drot, double drotdif, int centerX, int centerY)
						{
						bool bHandled = false;
						if (Config.Debug.DebugTouch)
								Config.Debug.Write ("MultiTouchRotate: " + control + " " + drot + " " + (drot * 180.0 / piVal) + "° " + centerX + " " + centerY);
						if (control is TouchEventControl && !TouchEventControl.GetTouchEventHandled)
								{
								bHandled = true;
								if (drotdif.Equals(Double.NaN))
								(control as TouchEventControl).MultiTouchRotate(control, (drot * 180.0 / piVal), drotdif, centerX, centerY);
								else
								(control as TouchEventControl).MultiTouchRotate(control, (drot * 180.0 / piVal), (drotdif * 180.0 / piVal), centerX, centerY);
								}
						return bHandled;
						}

				bool MultiTouchMove (Control control, int movex, int movey, byte type)
						{
						bool bHandled = false;
						if (Config.Debug.DebugTouch)
								Config.Debug.Write ("MultiTouchMove: " + control + " " + movex + " " + movey + " " + type);
						if (control is TouchEventControl && !TouchEventControl.GetTouchEventHandled)
								{
								bHandled = true;
								(control as TouchEventControl).MultiTouchMove (control, type, movex, movey);
								}
						else if (control is NumericTextBox)
								{
								bHandled = false;
								(control as NumericTextBox).MultiTouchMove (control, type, movex, movey);
								}
						else if (control is TouchSplitter)
								{
								bHandled = true;
								(control as TouchSplitter).MultiTouchMove (control, type, movex, movey);
								}
						else if (control is VELRETORLabel)
								{
								bHandled = true;
								(control as VELRETORLabel).MultiTouchMove (control, type, movex, movey);
								}
						else if (control is QuataVelLabel)
								{
								}
						else if (control is QuataVelControl)
								{
								bHandled = true;
								(control as QuataVelControl).MultiTouchMove (control, type, movex, movey);
								}
						else if (control is NCTSpindleControl)
								{
								bHandled = true;
								(control as NCTSpindleControl).MultiTouchMove (control, type, movex, movey);
								}
						return bHandled;
						}

                protected virtual bool MultiTouchZoom (Control control, double zoom, int centerX, int centerY, bool blast)
						{
						bool bHandled = false;
						if (Config.Debug.DebugTouch)
								Config.Debug.Write ("MultiTouchZoom:" + control + " " + zoom + " Cent:" + centerX + " " + centerY + " " + blast.ToString ());
						if (control is TouchEventControl && !TouchEventControl.GetTouchEventHandled)
								{
								bHandled = true;
								(control as TouchEventControl).MultiTouchZoom (control, zoom, centerX, centerY, blast);
								}
						return bHandled;
						}

				protected static double ArgToRadians (long arg)
						{
						return (arg / 65535.0 * 4 * piVal - 2 * piVal);
						}
				public bool CloseActiveForm ()
						{
						if (ActiveControlForm == null)
								return false;
						if (ActiveControlForm is VELRETORFormBase)
								(ActiveControlForm as VELRETORFormBase).Close ();
						else if (ActiveControlForm is VELRETORFormPanelBase)
								(ActiveControlForm as VELRETORFormPanelBase).Close ();
						else
								return false;
						return true;
						}

				void GetMessageFromProcess (IntPtr wParam, IntPtr lParam, string copyData)
						{
						try
								{
								VELRETOREventClass.EventSetMsgFromCSharpFire (0, 9, 203, "/w:" + wParam.ToInt32 () + "/ \"" + copyData + "\"");
								if (wParam.ToInt32 () > 100 && wParam.ToInt32 () < 103)
										Invoke (CallRefreshFolderFile, copyData, false, wParam.ToInt32 () == 102 ? true : false);
								else if (wParam.ToInt32 () > 300 && wParam.ToInt32 () < 311)
										{
										if (copyData.IndexOf ("#") != -1)
												{
												int ch = -1;
												int wz_index = -2; //noch nicht gefunden
                                                int localIndex = -1;
                                                bool incr = false;
												double dValue = 0;
                                                bool bMetr = true;

												string[] list = copyData.Split (' ');
												for (int i = 0; i < list.Length; i++)
														{
														int pos1 = list[i].IndexOf ("=");
														if (pos1 > -1)
																{
																string name = list[i].Substring (0, pos1);
                                                                string value = list[i].Substring (pos1 + 1);
																if (value.Length > 0 && value[0] == 'I')
																		{
																		incr = true;
																		value = value.Substring (1);
																		}
																int pos2 = name.IndexOf ("[");
																if (pos2 > -1)
																		{
																		string indchStr = name.Substring (pos2 + 1).Replace ("]", "");
																		name = name.Substring (0, pos2);
																		localIndex = (Convert.ToInt32 (indchStr) - 1);
																		}
																if (name == "#_WZCMN")
																		{
																		wz_index = -1;
																		}
																else if (name.Length > 5 && name.Substring (0, 5) == "#_WZG")
																		{
																		int wzgpos = Convert.ToInt32 (name.Substring (5));
																		if (wzgpos > 53 && wzgpos < 60)
																				{
																				wz_index = wzgpos - 54;
																				}
																		}
																else if (name.Length > 5 && name.Substring (0, 5) == "#_WZP")
																		{
																		int wzpos = Convert.ToInt32 (name.Substring (5));
																		if (wzpos > 0 && wzpos < 100)
																				{
																				wz_index = wzpos + 5;
																				}
																		}
																if (System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0] != ',')
																		value = value.Replace (',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
																if (System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0] != '.')
																		value = value.Replace ('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
																dValue = Convert.ToDouble (value);
                                                                }
                                                        else //without "="
																{
																pos1 = list[i].ToUpper().IndexOf ("CH");
																if (pos1 > -1)
																		{
																		if (list[i].Length - pos1 - 2 < 2)
																				ch = Convert.ToInt32 (list[i].Substring (pos1 + 2, list[i].Length - pos1 - 2));
																		else
																				ch = Convert.ToInt32 (list[i].Substring (pos1 + 2, 2));
																		ch--;
																		}
																else if (list[i].Length == 3 && list[i].Substring (0, 2).ToUpper () == "G2")
																		{
                                                                        if (list[i][2] == '0')
                                                                                bMetr = false;
                                                                            else
                                                                                bMetr = true;
                                                                        }
																}
														}
                                                RewriteValueWP_fromProcess (ch, localIndex, wz_index, dValue, incr, bMetr);
                                                }
                                        }
								else if (wParam.ToInt32 () >= 500 && wParam.ToInt32 () <= 501)
                                        {
                                        if (copyData == null)
                                                return;
                                        string[] parts = copyData.Split('_');
                                        if (parts[0].ToLower() == "win")
                                            {
                                            int windowId = -1;
                                            int ch = -1;
                                            int parm1 = -1;
                                            int parm2 = -1;
                                            if (parts.Length > 1 && parts[1].Length > 0)
                                                    windowId = Convert.ToInt32(parts[1]);
                                            if (parts.Length > 2 && parts[2].Length > 0)
                                                    ch = Convert.ToInt32(parts[2]);
                                            if (parts.Length > 3 && parts[3].Length > 0)
                                                    parm1 = Convert.ToInt32(parts[3]);
                                            if (parts.Length > 4 && parts[4].Length > 0)
                                                    parm2 = Convert.ToInt32(parts[4]);
                                            CallWindows_fromProcess(windowId, ch, parm1, parm2);
                                            }
										}
						}
						catch (Exception ex)
						{
								VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "FromProcess: " + ex.Message);
								VELRETORMessageBox.Show (this, ex.Message);
						}
				}

		#pragma warning disable
		protected virtual void RewriteValueWP_fromProcess (int newch, int localindex, int offsetindex, double dValue, bool bIncr, bool bMetr)
				{
				}
		#pragma warning restore

		protected virtual void CallWindows_fromProcess (int iWindowId, int iCh, int iParam1, int iParams2)
				{
				}

		public virtual bool GetPermissionsForForm (Control parentform, int NeedLevel)
				{
				return false;
				}

		public virtual bool SetParamsValue(uint num, int idx, string value)
        {return false;}

		public virtual bool ShowEditorNewWindow(string filename, int index, int type, Control parent)
        {return false;}

		public virtual bool ShowKeyboard (Control formshow)
        {
        return false; // not here
        }

		public virtual bool ShowMachineKeyboard()
        {
        return false; // not here
        }

		public virtual void GetTextProcessInfo ()
						{
						}

				#pragma warning disable
				internal static short HIWORD (IntPtr dwValue)
						{
						return (short) (((Int64) dwValue >> 16) & 0xffff);
						}

				internal static short LOWORD (IntPtr dwValue)
						{
						return (short) ((Int64) dwValue & 0xffff);
						}

				internal static ushort HIWORD (uint dwValue)
						{
						return (ushort) (dwValue >> 16);
						}

				public virtual void ClearBoundsService ()
						{
						}

				protected virtual void SetFullScreenCorrected ()
						{
						}
				#pragma warning restore
				void GetRegistryTime ()
						{
						}

				void SetRegistryTime ()
				{
				}
		private void FormResize ()
				{
				Bounds = DisplayScreen.ScreenSizeReal;
				if (sofkeyPanel != null)
						sofkeyPanel.Bounds = new Rectangle (0, DisplayScreen.ScreenSize.Height - formHeight, DisplayScreen.ScreenSize.Width, formHeight);
				}

		public virtual bool SendKeyboardChar (string sendchar, bool caps)
				{
				try
						{
						if (sendchar != null && sendchar.Length == 1 && "+^%~(){}[]".IndexOf (sendchar) >= 0)
								sendchar = "{" + sendchar + "}";
						if (caps)
								SendKeys.Send ("{CAPSLOCK}" + sendchar);
						else
								SendKeys.Send (sendchar);
						}
				catch
						{
						return false;
						}
				return true;
				}

		protected virtual void CheckLocationSize ()
				{
				}
		public void SetLocationSize ()
				{
				formHeight = DisplayScreen.ScreenSize.Height - DisplayScreen.ClientRectangle.Height - DisplayScreen.ClientRectangle.Top;
				if (displayHeight != DisplayScreen.ScreenSize.Height || displayWidth != DisplayScreen.ScreenSize.Width)
						{
						displayHeight = DisplayScreen.ScreenSize.Height;
						displayWidth = DisplayScreen.ScreenSize.Width;
						formHeight = DisplayScreen.ScreenSize.Height - DisplayScreen.ClientRectangle.Height - DisplayScreen.ClientRectangle.Top;
						}
				if (DisplayScreen.ScreenSize.Width < Config.ActFullScreenMonitor.Width && DisplayScreen.ScreenSize.Height < Config.ActFullScreenMonitor.Height && FormBorderStyle == FormBorderStyle.None)
						{
						FormBorderStyle = FormBorderStyle.FixedDialog;
						return;
						}
				if (FormBorderStyle == FormBorderStyle.None)
						{
						if (DisplayScreen.ScreenSizeReal.Width < DisplayScreen.ScreenSizeReal.Height)
								Bounds = DisplayScreen.ScreenSizeReal;
						else
								Bounds = DisplayScreen.ScreenSize;
						}
				else
						{
						if (ClientSize.Width > 0 && ClientSize.Height > 0)
								{
								if (_movingOrSizing)
										return;
								int addWidth = 0;
								if (bafterInit)
										addWidth = Width - ClientSize.Width;
								int addHeight = Height - ClientSize.Height;
								int width = DisplayScreen.ScreenSize.Width + addWidth;
								int height = DisplayScreen.ScreenSize.Height + addHeight;
								if (width > Config.ActFullScreenMonitor.Width)
									width = Config.ActFullScreenMonitor.Width;
								if (height > Config.ActFullScreenMonitor.Height)
									height = Config.ActFullScreenMonitor.Height;
								Bounds = new Rectangle (DisplayScreen.ScreenSize.Left, DisplayScreen.ScreenSize.Top, width, height);
								if (bafterInit && (DisplayScreen.ScreenSize.Width != ClientSize.Width || DisplayScreen.ScreenSize.Height != ClientSize.Height))
										SetFullScreenCorrected ();
								}
						}
				if (sofkeyPanel != null)
						sofkeyPanel.Bounds = new Rectangle (0, DisplayScreen.ScreenSize.Height - formHeight, DisplayScreen.ScreenSize.Width, formHeight);
                }

				protected virtual void OnTouchDown (TouchEventArgs e)
						{
						}

				protected virtual void OnTouchUp (TouchEventArgs e)
						{
						}

				protected virtual void OnTouchMove (TouchEventArgs e)
						{
						}

				protected override void OnMouseWheel (MouseEventArgs e)
						{
						base.OnMouseWheel (e);
						}

				protected override void OnHandleCreated (EventArgs e)
						{
						bCreate = true;
						base.OnHandleCreated (e);
						CreateThread ();
						}

				protected override void OnHandleDestroyed (EventArgs e)
						{
						SetRegistryTime ();
						CloseThread ();
						#if (!XP_CHECK)
						try
								{
								if (WinCEAPI.NoCallErrorRTW)
										WinCEAPI.UnregisterTouchWindow (this.Handle);
								}
						catch //no multitouch device
								{
								}
							#endif
						if (AlnoTo.Direct.Config.HMIClientMode)
								VELRETORInternal.Interface.Close ();
						base.OnHandleDestroyed (e);
						}

				protected override void OnLoad (EventArgs e)
						{
						if (bClose)
								Close ();
						SetLocationSize ();
						base.OnLoad (e);
						}

				protected override void OnResize (EventArgs e)
						{
						SetLocationSize ();
						base.OnResize (e);
						}

				protected override void OnActivated(EventArgs e)
						{
						}

				protected override void OnLocationChanged (EventArgs e)
						{
						if (WindowState != FormWindowState.Minimized)
								locationSave = Location;

						base.OnLocationChanged (e);
						}

				protected override void OnMove (EventArgs e)
						{
						base.OnMove (e);
						}

				protected override void OnFormClosing (FormClosingEventArgs e)
						{
						if (e.CloseReason == CloseReason.WindowsShutDown)
								{
								if (!bClose)
										{
										bClose = true;
										e.Cancel = false;
										VELRETOREventClass.EventSetMsgFromCSharpFire (20, 9, 203, "Windows will shut down");
										CloseThread();
										}
								}
						base.OnFormClosing (e);
						}

				protected override void OnFormClosed (FormClosedEventArgs e)
						{

						base.OnFormClosed (e);
						}

                protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
                        {
                        if (bsetWinQueryEnd)
                                {
                                bsetWinQueryEnd = false;
                                VELRETOREventClass.EventSetMsgFromCSharpFire(20, 9, 203,
                                    "this is a logoff, shutdown, or reboot of Windows");
                                }

                        if (!bClose)
                                {
                                e.Cancel = true;
                                if (VELRETORMessageBox.Show(this, ResourceDirectory.CloseReally,
                                        "TORTADEX " + ResourceDirectory.miClose + "?",
                                        VELRETORMessageBoxButtons.YesNo) == VELRETORDialogResult.Yes)
                                        {
                                        e.Cancel = false;
                                        CloseThread();
                                        }
                                else
                                        return;
                                }
                        else
                                {
                                e.Cancel = false;
                                CloseThread();
                                }
                        base.OnClosing(e);
                        }
				protected override void OnClosed(System.EventArgs e)
						{
						base.OnClosed(e);

						}

                public void OnKeyDown(object sender, KeyEventArgs e)
                        {
                        if (MonitorStatus == 2) // off
                                {
                                MonitorStatus = -1; // on
                                VELRETOREventClass.EventSetMsgFromCSharpFire(23, 9, 203, "Monitor ON");
                                }
                        if (sofkeyPanel != null && sender != null)
                                sofkeyPanel.OnKeyDown(null, e);
                        OnKeyDown(e);
                        }

                public void OnKeyUp(object sender, KeyEventArgs e)
                        {
                        if (sofkeyPanel != null && sender != null)
                                sofkeyPanel.OnKeyUp(null, e);
                        OnKeyUp(e);
                        }

                protected override void OnKeyDown(KeyEventArgs e)
                        {
                        if (e.Alt && e.KeyCode == Keys.F4)
                                {
                                bClose = true; // wenn alt+f4 dann fenster und nicht alles zu...
                                Close();
                                return;
                                }
                        base.OnKeyDown(e);
                        }
                private void textboxNeedFocus_KeyDown(object sender, KeyEventArgs e)
                        {
                        OnKeyDown(sender, e);
                        }

                private void textboxNeedFocus_KeyUp(object sender, KeyEventArgs e)
                        {
                        OnKeyUp(sender, e);
                        }
                /// <summary> 
                /// Clean up any resources being used.
                /// </summary>
                protected override void Dispose(bool disposing)
                        {
                        if (disposing && (components != null))
                                {
                                components.Dispose();
                                }

                        base.Dispose(disposing);
                        }

                #region Windows Form Designer generated code

                /// <summary>
                /// Required method for Designer support - do not modify
                /// the contents of this method with the code editor.
                /// </summary>
                private void InitializeComponent()
                        {
						components = new System.ComponentModel.Container();
						sofkeyPanel = new TelmeDor.NCTSoftKeyPanel();
						SuspendLayout();
						sofkeyPanel.Location = new System.Drawing.Point(0, 405);
						sofkeyPanel.Name = "sofkeyPanel";
						sofkeyPanel.Size = new System.Drawing.Size(638, 50);
						sofkeyPanel.TabIndex = 0;
						AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
						AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
						Controls.Add(sofkeyPanel);
						Name = "NCTSoftKeyForm";
						ResumeLayout(false);
                        }
				#endregion

                private System.ComponentModel.IContainer components;
                private NCTSoftKeyPanel sofkeyPanel;
                }
        }
