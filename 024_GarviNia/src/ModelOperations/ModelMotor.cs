using System;
using System.Threading;
using System.Drawing.Design;
using WF = System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using AlnoTo;
using AlnoTo.Parameters;
using static AlnoTo.Common.State;
using GarviNia.ModelHandling;
using GarviNia.ModelTree;
using GarviNia.ModelTree.Command;
using GLVisualizerNET;
using GarviNia.ModelOperations;
using TelmeDor;
using static TelmeDor.PopUpCtrl;
using System.Diagnostics;
using static TelmeDor.Config;
using Config = AlnoTo.Direct.Config;
using Channel = AlnoTo.Direct.Channel;

namespace GarviNia.ModelOperations {
  /// <summary>
  /// main class for handling model
  /// </summary>
  public class ModelMotor {
    /// <summary>
    /// reference to control element, where machine views are shown
    /// </summary>
    WF.Control Parent;
    /// <summary>
    /// reference to control element, where messages are shown
    /// </summary>
    Feedback fb;
    /// <summary>
    /// functions of the host canvas (buttons and tool icon refresh)
    /// </summary>
    private Canvas.CanvasFunc canvasFn;
    /// <summary>
    /// loader of the NC and GL parts of the model
    /// </summary>
    private ModelLoader mLoader;
    /// <summary>
    /// manage context for OGL
    /// </summary>
    private SceneHandler   vHandler = null;
    /// <summary>
    /// load and modify all objects in scene
    /// </summary>
    private SceneLoaderNET vLoader  = null;
    /// <summary>
    /// generate temporary nodes
    /// </summary>
    private TempNodeHandler vNode   = null;
    /// <summary>
    /// array list with values that are sent to the view control
    /// </summary>
    private List<float> jointVals;
    /// <summary>
    /// array list with values of collider objects that are sent to the view control, same as jointVals if collision is not defined separately
    /// </summary>
    private List<float> collVals;
    /// <summary>
    /// array of last processed values that are sent to the view control
    /// </summary>
    private float[] oldJointVals;
    /// <summary>
    /// array of last processed values including collider parts that are sent to the view control
    /// </summary>
    private float[] oldCollVals = null;
    /// <summary>
    /// reference instance to the command interface for asynchronous calling
    /// </summary>
    AsyncCMD modelTreeAsyncCMD = null;
    /// <summary>
    /// reference instance to the interface between controls in the editor and the model
    /// </summary>
    TreeEditorInterface mEditor = null;
    /// <summary>
    /// handle special events regarding g-codes and machine methods
    /// </summary>
    SpecialOps specOp = null;
    /// <summary>
    /// reference instance for handling OGL axes movements
    /// </summary>
    AxisHandling axHandler = null;
    /// <summary>
    /// reference instance for handling collisions
    /// </summary>
    CollisionHandling collHandler = null;
    /// <summary>
    /// reference instance for handling virtual stock
    /// </summary>
    StockHandling stockHandler = null;
    /// <summary>
    /// reference instance for handling tool visibility
    /// </summary>
    ToolHandling toolHandler = null;
    /// <summary>
    /// reference instance for handling visibility of scene parts: tool, housing and hide axes
    /// </summary>
    ViewHandling viewHandler = null;
    /// <summary>
    /// Is Motor already initialized (use only once)
    /// </summary>
    private bool IsInitialized { get; set; } = false;
    /// <summary>
    /// visibility of the housing
    /// </summary>
    bool bVisState = true;
    /// <summary>
    /// flag that visibility changed request was received from the notification (PLC)
    /// </summary>
    bool bIsHousingVisChange = false;
    /// <summary>
    /// type of error when loading the null model
    /// </summary>
    int LoadErr = 0;
    /// <summary>
    /// simulation type of mill or lathe
    /// </summary>
    private int Mode { get; set; } = 0;
    /// <summary>
    /// set when the probe compatible mode is required from the control
    /// </summary>
    private bool NeedProbeSim { get; set; } = false;
    /// <summary>
    /// diagnostic stopwatch: time for whole move function
    /// </summary>
    private Stopwatch mySW = new Stopwatch();
    /// <summary>
    /// stopwatch counting time since the start of simulation during one session of simulation
    /// </summary>
    private Stopwatch nonResetSW = new Stopwatch();
    /// <summary>
    /// persistent diagnostic stopwatch: time for whole move function
    /// </summary>
    double LastTime, MaxTime;
    /// <summary>
    /// persistent diagnostic stopwatch: time for communication-reading
    /// </summary>
    double LastCommTime, MinCommTime = Double.MaxValue, MaxCommTime, AvgCommTime;
    /// <summary>
    /// persistent diagnostic stopwatch: time for move function for scene items
    /// </summary>
    double[] LastCmdTime = new double[Config.NumberOfChannels], MinCmdTime = new double[Config.NumberOfChannels], MaxCmdTime = new double[Config.NumberOfChannels], AvgCmdTime = new double[Config.NumberOfChannels];
    /// <summary>
    /// persistent diagnostic stopwatch: time for scene RunOne function
    /// </summary>
    double LastRunOneTime, MinRunOneTime = Double.MaxValue, MaxRunOneTime, AvgRunOneTime;
    /// <summary>
    /// time of last run of the scene runone
    /// </summary>
    long LastRunOneTick = 0;
    /// <summary>
    /// persistent diagnostic stopwatch: time for whole move machine function in scene
    /// </summary>
    double LastMovMachTime, MinMovMachTime = Double.MaxValue, MaxMovMachTime, AvgMovMachTime;
    /// <summary>
    /// persistent diagnostic stopwatch: time for whole cycle between data cycle function calls
    /// </summary>
    double LastCycleTime, MinCycleTime = Double.MaxValue, MaxCycleTime, AvgCycleTime;
    /// <summary>
    /// time of last cycle run
    /// </summary>
    long LastCycleTick = 0;
    /// <summary>
    /// list of timings for diagnostic purposes
    /// </summary>
    List<DiagnosticData> ReadVectorDiag = null;
    /// <summary>
    /// flag, enable main loop function, handling 3D model in graphics context running in parallel with machine NC data calculation
    /// </summary>
    bool MainFuncRun = false;
    /// <summary>
    /// set by Dispose; ends the main loop even when the load sets MainFuncRun afterwards
    /// </summary>
    volatile bool StopRequested = false;
    /// <summary>
    /// main loop function, handling 3D model in graphics context running in parallel with machine NC data calculation
    /// </summary>
    private Thread hMainFunc;
    /// <summary>
    /// value indicating, that the tool, which is viewed should be with material removal enabled
    /// </summary>
    private bool EnableToolWPColl { get; set; } = false;
    /// <summary>
    /// basic constructor
    /// </summary>
    /// <param name="iParent">reference to the host control</param>
    /// <param name="iFeedback">reference to the message output</param>
    /// <param name="func">functions of the host canvas</param>
    public ModelMotor(WF.Control iParent, Feedback iFeedback, Canvas.CanvasFunc func) {
      Parent = iParent;
      fb = iFeedback;
      canvasFn = func;
      specOp = new SpecialOps();
      axHandler = new AxisHandling();
      collHandler = new CollisionHandling();
      stockHandler = new StockHandling();
      toolHandler = new ToolHandling();
      viewHandler = new ViewHandling();
      mLoader = new ModelLoader(fb);
    }
    /// <summary>
    /// initialize variables (use after MachineModelLoad NC model)
    /// </summary>
    /// <param name="iHandler">reference to Scene handler control</param>
    /// <param name="iLoader">reference to Scene loader control</param>
    /// <param name="iNode">reference to Temporary Node handler control</param>
    public void Init(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iNode) {
      // The flag is set before any work, so a second call, even after a failure below, never
      // starts a second main thread.
      if (IsInitialized) return;
      IsInitialized = true;
      fb.InvokeSetMessage("Initializing...");
      try {
        vHandler = iHandler;
        vLoader = iLoader;
        vNode = iNode;
        ModellingData commonData = new ModellingData(vHandler, vLoader, vNode, fb);
        specOp.Init(commonData);
        axHandler.Init(commonData);
        collHandler.Init(commonData);
        stockHandler.Init(commonData);
        toolHandler.Init(commonData);
        viewHandler.Init(commonData);
        // The model is loaded on the new thread rather than here, so the OpenGL context is created
        // on the thread that later drives the scene.
        hMainFunc = new Thread(new ThreadStart(MainFunction));
        hMainFunc.Start();
      } catch (Exception e) {
        fb.InvokeMsgBoxShow(e.Message, "MachineModel - load error", WF.MessageBoxButtons.OK, WF.MessageBoxIcon.Exclamation, WF.MessageBoxDefaultButton.Button1);
      }
    }
    /// <summary>
    /// load NC and GL parts of the model to the real time objects
    /// </summary>
    /// <returns></returns>
    private bool MachineModelLoad() {
      try {
        ModelLoader.LoaderNC ldNCRes = mLoader.StartModelNC(Parent);
        // MainFuncRun is cleared until the GL part loads, so a failed load leaves the main loop
        // off.
        MainFuncRun = false;
        Mode = ldNCRes.Mode;
        LoadErr = ldNCRes.LoadError;
        NeedProbeSim = ldNCRes.ProbeSimNeeded;
        vHandler.InitOGLContext();
        // A failed NC load closes the interface and the application, then loads the default scene
        // so the view still has content until it closes.
        if (!ldNCRes.LoadSucceeded) {
          VELRETORInternal.Interface.Close();
          WF.Application.Exit();
          mLoader.LoadDefaultGL(vHandler);
          return false;
        }

        ModelLoader.LoaderGL ldGLRes = mLoader.StartModelGL(vHandler, "");
        if (ldGLRes.LoadSucceeded) {
          // The collision handler is attached only after a successful GL load, so collision events
          // never arrive for an unloaded scene.
          vHandler.CollisionEvent += new EventHandler(CollisionEventHandler);
          MainFuncRun = true;

          if (ldGLRes.XMLLoaded)
            modelTreeAsyncCMD = new AsyncCMD(vHandler, vLoader, vNode, ldGLRes.XMLFile, false);

          if (Parent is Canvas) ((Canvas)Parent).ActManipMode = ManipModeNET.Undefined;

          AlnoTo.Channel.ModalInfo.EventMCode += new AlnoTo.Channel.ModalInfo.EventMCodeDelegate(specOp.ModalInfo_EventMCode);
          // Beginning of collision surveillance states
          collHandler.RefreshPrmCollEnabled(Mode);
        }
        return ldGLRes.LoadSucceeded;
      } catch (Exception e) {
        fb.InvokeMsgBoxShow(e.Message, "Exception!", WF.MessageBoxButtons.OK, WF.MessageBoxIcon.Error, WF.MessageBoxDefaultButton.Button1);
        /// load the default scene, so that the view stays usable
        mLoader.LoadDefaultGL(vHandler);
        return false;
      }
    }
    /// <summary>
    /// main loop function, handling 3D model in graphics context running in parallel with machine NC data calculation
    /// </summary>
    private void MainFunction() {
      byte HeadChCnt = 0, MeasChCnt = 0, ChuckChCnt = 0;
      try {
        bool iniSucceeded = MachineModelLoad();
        // A mode of zero or less, a stopped run flag or a failed load ends the thread before the
        // loop; the thread handle is cleared so Dispose does not wait forever.
        if (Mode <= 0 || !MainFuncRun || !iniSucceeded) {
          hMainFunc = null;
          VELRETORInternal.Interface.RemoveTransThrdCollision(Thread.CurrentThread.ManagedThreadId);
          return;
        }
        // Axis nodes must be looked up before tools, stock, heads and probes, since they are
        // placed on these axes.
        axHandler.InitVariables();
        axHandler.LookupPhyAxisNodes();
        collHandler.LoadEmpty();
        toolHandler.Start();
        stockHandler.LookupStockNodes();
        specOp.LookupHeadNodes();
        specOp.LookupMeasNodes();

        // initial processing of measurement, stock and change coordinate system visibility
        List<SpecialOps.MeasCollisionItemData> items = specOp.GetMeasCollSafety();
        foreach (SpecialOps.MeasCollisionItemData item in items)
          collHandler.UpdateSafetyDistanceForProbe(item.ID, item.SetCollision);
        specOp.ResetMeasCollSafety();
        /// get visibility buttons state based on viewed elements in scene
        List<PopUpCtrlItemBase> ddi = viewHandler.Start();
        // Both lists start from the scene's current axis values, so the first movement comparison
        // has a full-length baseline.
        jointVals = new List<float>(vHandler.AxesValues);
        collVals = new List<float>(vHandler.AxesValues);
        if (Parent is Canvas && canvasFn != null && canvasFn.pInitButtons != null)
          Parent.Invoke(canvasFn.pInitButtons, collHandler.PrmCAE, ddi);
        fb.InvokeSetMessage("");
        /// processing tool and stock
        Channel.Collision.sCollBuffCmdMultiChElem stockTool = new Channel.Collision.sCollBuffCmdMultiChElem();
        // Initial stock and tool are sent through the same command path as in the loop, by
        // building a command element from each used channel's current state.
        for (int ch = 0; ch < Config.NumberOfChannels; ch++) {
          if (Params.ArrayChannelsUsed[ch]) {
            stockTool.Type = Channel.Collision.eCollBuffCmdType.StockChange;
            // Stock data is 16 bytes, with the group-14 G code at offset 4 and its P value at
            // offset 8; offsets 0 to 3 stay zero.
            stockTool.Data = new byte[16];
            Channel.State.ChGCode chgc = new Channel.State.ChGCode();
            byte ggroup = Channel.State.GetAllGCode((byte)ch, ref chgc);
            // GetAllGCode returning zero means no G-code data for the channel, so no stock command
            // is built.
            if (ggroup > 0) {
              byte[] ggroup14 = BitConverter.GetBytes(chgc.GGroup[14]);/// will be accessed through [1]
              byte[] ggroup14_P = BitConverter.GetBytes(chgc.GGroup14_P);/// will be accessed through [2]
              Array.Copy(ggroup14, 0, stockTool.Data, 4, 4);
              Array.Copy(ggroup14_P, 0, stockTool.Data, 8, 4);
              stockHandler.StockChangeCmd(stockTool, ch);
              UpdateCollAfterStockChange(ch);
              fb.InvokeSetMessage("", "");
            }
            int t0 = -1, w0 = -1;
            int dr = Channel.Collision.GetLastToolID((byte)ch, ref t0, ref w0);
            // A tool command is built only when the last tool ID call returns zero.
            if (dr == 0) {
              stockTool.Type = Channel.Collision.eCollBuffCmdType.ToolChange;
              // Tool data places 4-byte values at offsets 0, 4, 8 and 12 of a 63-byte array;
              // offset 8 receives the tool number t0 again, and offset 12 is zero.
              stockTool.Data = new byte[63];
              byte[] tool = BitConverter.GetBytes(t0);/// will be accessed through [0]
              byte[] toolTip = BitConverter.GetBytes(w0);/// will be accessed through [1]
              byte[] toolWear = BitConverter.GetBytes(t0);/// will be accessed through [2]
              byte[] isMill = null;
              isMill = BitConverter.GetBytes(0);/// will be accessed through [3], currently not used
              Array.Copy(tool, 0, stockTool.Data, 0, tool.Length);
              Array.Copy(toolTip, 0, stockTool.Data, 4, toolTip.Length);
              Array.Copy(toolWear, 0, stockTool.Data, 8, toolWear.Length);
              Array.Copy(isMill, 0, stockTool.Data, 12, isMill.Length);
              bool toolChanged = toolHandler.ToolChangeCmd(stockTool, ch);
              if (toolChanged) SetToolholderSafetyDist();
              if (Parent is Canvas && canvasFn != null && canvasFn.pRefreshToolIcon != null)
                Parent.Invoke(canvasFn.pRefreshToolIcon, toolHandler.ToolType);
              if (toolChanged) fb.InvokeSetMessage("", "");
            }
          }
        }
      } catch (Exception e) {
        fb.InvokeMsgBoxShow("Main\r\n" + e.Message, "VELRETOR Machine model view", WF.MessageBoxButtons.OK, WF.MessageBoxIcon.Exclamation, WF.MessageBoxDefaultButton.Button1);
      }
      // Safety distances are applied even if the setup above threw, so the loop starts with a
      // consistent collision state.
      collHandler.UpdateSafetyDistance();
      /// nonResetSW stopwatch exist only once after loading of Model tab to enable setting time to zero
      nonResetSW.Reset();
      nonResetSW.Start();
      // Tool-workpiece collision mode is set once before the loop; a small negative threshold
      // makes the first contact between tool and workpiece count.
      if (EnableToolWPColl) {/// this allow drawing workpiece with material removal, if sphere material removal is not enabled
        vHandler.UseShadowToolForMaterialRemoval = true;/// dont use collsurvey version of the tool
        vHandler.ThresholdMinDistance = -0.0001;// this allow to detect start of collision between removing workpiece and tool
      }
      // The loop runs until Dispose clears MainFuncRun; each pass catches its own exceptions so
      // one failing pass does not end the thread.
      while (MainFuncRun && !StopRequested) {
        try {
          // processing visibility, if required
          if (VisibleProps.VisibleChangeReq) {
            /// remove visible tool
            int actToolNodeID = -1;
            if (mEditor != null) actToolNodeID = EditorVisibleToolNodeID();
            toolHandler.SetTempNodeVisible(actToolNodeID);
            stockHandler.SetTempNodeVisible();
            viewHandler.SetVisibleReqFulfilled();
          }
          stockHandler.ResetStock();
          bool calcSafetyDistance = false;
          // head change if required by the program
          if (HeadChCnt != specOp.HeadChangeEventCnt) {
            HeadChCnt = specOp.HeadChangeEventCnt;
            specOp.HeadChangeCmd();
          }

          // non-PLC controlled measurement
          if (MeasChCnt != specOp.MeasChangeEventCnt) {
            MeasChCnt = specOp.MeasChangeEventCnt;
            calcSafetyDistance = specOp.MeasStateChangeCmd();
          }
          // non-PLC controlled Chuck
          if (ChuckChCnt != specOp.ChuckChangeEventCnt) {
            ChuckChCnt = specOp.ChuckChangeEventCnt;
            specOp.ChuckStateChangeCmd();
          }

          // Probe safety distances are refreshed only after a measurement state change, then the
          // pending list is reset so the same items are not applied twice.
          if (calcSafetyDistance) {
            List<SpecialOps.MeasCollisionItemData> items = specOp.GetMeasCollSafety();
            foreach (SpecialOps.MeasCollisionItemData item in items)
              collHandler.UpdateSafetyDistanceForProbe(item.ID, item.SetCollision);
            specOp.ResetMeasCollSafety();
          }
          /// time for all others action than view cycle (did not include moving scene)
          double oriMovMachTime = nonResetSW.Elapsed.Ticks;
          /// process moving OGL model
          MoveMachFunction();
          // Stopwatch Elapsed ticks are 100 ns, so dividing by 10 gives microseconds; for example
          // 25000 ticks becomes 2500 us.
          LastMovMachTime = (nonResetSW.Elapsed.Ticks - oriMovMachTime) / 10.0;
          if (LastMovMachTime > MaxMovMachTime) MaxMovMachTime = LastMovMachTime;
          if (LastMovMachTime < MinMovMachTime) MinMovMachTime = LastMovMachTime;
          /// process async commands from the Editor
          if (modelTreeAsyncCMD != null &&
               !modelTreeAsyncCMD.CMDIsEmpty) {
            try {
              modelTreeAsyncCMD.Execute();
              vHandler.MoveMachine(jointVals, false, false);
            } catch (Exception) {
              /// errors of editor commands are ignored
            }
          }
          // The 10 ms sleep paces the loop so it does not keep the core busy between controller
          // reads.
          Thread.Sleep(10);
          long oriCalcTime = nonResetSW.Elapsed.Ticks;
          // 50ms period
          if (oriCalcTime - LastRunOneTick > 500000) {
            LastRunOneTick = nonResetSW.Elapsed.Ticks;
            double oriRunOneTime = LastRunOneTick;
            vHandler.RunOne();
            LastRunOneTime = (nonResetSW.Elapsed.Ticks - oriRunOneTime) / 10.0;
            if (LastRunOneTime > MaxRunOneTime) MaxRunOneTime = LastRunOneTime;
            if (LastRunOneTime < MinRunOneTime) MinRunOneTime = LastRunOneTime;
          }
          /// calculate and store timings for whole cycle
          long newCycleTick = nonResetSW.Elapsed.Ticks;
          // The tick difference is divided as a long before the cast, so the fraction is dropped:
          // 12345 ticks gives 1234 us, not 1234.5.
          LastCycleTime = (double)((newCycleTick - LastCycleTick) / 10);
          LastCycleTick = newCycleTick;
          if (LastCycleTime > MaxCycleTime) MaxCycleTime = LastCycleTime;
          if (LastCycleTime < MinCycleTime) MinCycleTime = LastCycleTime;
        } catch (Exception e) {
          fb.InvokeMsgBoxShow(e.Message + "\r\n" + e.StackTrace, "MachineModel exception", WF.MessageBoxButtons.OK, WF.MessageBoxIcon.Exclamation, WF.MessageBoxDefaultButton.Button1);
        }
      }
      // The thread handle is cleared last; Dispose polls it to know the graphics context is no
      // longer in use.
      VELRETORInternal.Interface.RemoveTransThrdCollision(Thread.CurrentThread.ManagedThreadId);
      hMainFunc = null;
    }
    /// <summary>
    /// read commands from Core, update stock and axes in scene.
    /// </summary>
    private void MoveMachFunction() {
      try {
        if (jointVals != null) {
          mySW.Reset();
          mySW.Start();

          System.TimeSpan t00 = nonResetSW.Elapsed;
          /// get buffer values from core
          int collPointNum = collHandler.GetCollPointNum();
          Channel.Collision.sCollBuffMultiChElem[] collBuff = collHandler.GetCollVals();
          System.TimeSpan t0 = nonResetSW.Elapsed;

          LastCommTime = (t0.Ticks - t00.Ticks) / 10.0;

          bool hasRequest = true;
          bool isMill = false;
          // An empty buffer still runs the loop once, with no request, so the machine is moved by
          // the joint values and PLC-driven parts are refreshed every cycle; SetCollidingNames
          // below is then skipped.
          if (collPointNum == 0) {
            collPointNum++;
            hasRequest = false;
          }
          int j = 0;
          for (; j < collPointNum; j++) {/// requests, responses, messages
            int chIdx = -1;
            /// get first used channel with a command
            for (int i = 0; i < Config.NumberOfChannels; i++) {
              if (!(Params.Channel[i].Used)) continue;
              if (!(collBuff[j].Status[i].Cmd)) continue;
              chIdx = i;
              break;
            }

            if (0 <= chIdx) {
              System.TimeSpan t1 = nonResetSW.Elapsed;
              // The element is cast to the command type only once a command flag is seen; the Type
              // field then picks the tool or stock path and any other type just redraws.
              Channel.Collision.sCollBuffCmdMultiChElem stockTool = (Channel.Collision.sCollBuffCmdMultiChElem)collBuff[j];
              switch (stockTool.Type) {
              case Channel.Collision.eCollBuffCmdType.ToolChange:
                bool toolChanged = toolHandler.ToolChangeCmd(stockTool, chIdx);
                if (toolChanged) {
                  SetToolholderSafetyDist();
                  viewHandler.RefreshTraceOnToolChange(toolHandler.GetActToolIdxs());
                }
                if (Parent is Canvas && canvasFn != null && canvasFn.pRefreshToolIcon != null)
                  Parent.Invoke(canvasFn.pRefreshToolIcon, toolHandler.ToolType);
                if (toolChanged) fb.InvokeSetMessage("", "");
                break;
              case Channel.Collision.eCollBuffCmdType.StockChange:
                /// use processed stock data for drawing
                stockHandler.StockChangeCmd(stockTool, chIdx);
                UpdateCollAfterStockChange(chIdx);
                fb.InvokeSetMessage("", "");
                break;
              }
              /// redraw the scene with the current values
              vHandler.MoveMachine(jointVals, false, false);
              /// save last processed values
              if (oldJointVals == null) oldJointVals = new float[vHandler.AxesValues.Length];
              jointVals.CopyTo(oldJointVals);
              /// refresh colliders by the last coords
              collHandler.SetCollNC(chIdx, j);
              LastCmdTime[chIdx] = (nonResetSW.Elapsed.Ticks - t1.Ticks) / 10.0;
            } else {/// movement request
                    /// save time point for collision calculation
              System.TimeSpan t1 = nonResetSW.Elapsed;
              // Controller axis i is written only when its model axis ID lies inside jointVals;
              // axes with no model node (negative ID) or out of range are dropped without error.
              for (int i = 0; i < Config.NumberOfAxes; i++) {
                int config_axid = axHandler.GetModelAxID(i);
                if ((0 <= config_axid) && (config_axid < jointVals.Count)) {
                  jointVals[config_axid] = collBuff[j].Coords[i];
                  // collVals takes the future coordinates, so colliders can be checked ahead of
                  // the drawn position when collision is defined separately.
                  collVals[config_axid] = collBuff[j].FutureCoords[i];
                }
              }
              /// read and copy variables, which are not sent from the controller
              bool tr = axHandler.ReadPLCTurretPos(ref jointVals, ref collVals);
              bool roHeadAxes = axHandler.ReadPLCAxesPos(ref jointVals, ref collVals);
              List<int> eventIDs = new List<int>();
              eventIDs.Capacity = 10;
              /// process messages
              bool measUpdated = specOp.ReadPLCValueForMeas(ref eventIDs);
              foreach (int eventID in eventIDs) {
                collHandler.UpdateSafetyDistanceForOneItem(eventID);
              }
              // The collision scene is rebuilt only when at least one safety distance changed,
              // since a rebuild is costly; the list is cleared so the next reader starts empty.
              if (eventIDs.Count > 0) {
                eventIDs.Clear();
                vHandler.RebuildCollisionScene();
              }
              SortedList<int, bool> visibilityIDs = new SortedList<int, bool>();
              measUpdated = specOp.ReadPLCValueForShowHide(stockHandler, ref eventIDs, ref visibilityIDs);
              foreach (int eventID in eventIDs) {
                collHandler.UpdateSafetyDistanceForOneItem(eventID);
              }
              if (eventIDs.Count > 0) {
                eventIDs.Clear();
                vHandler.RebuildCollisionScene();
              }
              /////  chuck rotation value is not set in the axis list - we have to read it from PLC
              measUpdated = specOp.ReadPLCChuckValue(ref jointVals, ref collVals, stockHandler.GetStockDataList());

              // The housing flag is cleared before it is applied, so a request arriving while it
              // is processed is kept for the next pass instead of being lost.
              if (bIsHousingVisChange) {
                bIsHousingVisChange = false;
                bool visChanged = specOp.SetVisibleHousing(bVisState, ref eventIDs);
                if (visChanged) {
                  foreach (int eventID in eventIDs) {
                    collHandler.UpdateSafetyDistanceForOneItem(eventID);
                  }
                  if (eventIDs.Count > 0) eventIDs.Clear();
                  vLoader.UpdateMechanism();
                  vHandler.RebuildCollisionScene();
                }
              }

              // Without separate collision values the spindle positions are read here from the
              // controller side; with PrmCAE they are assumed to come with the buffer.
              if (!collHandler.PrmCAE) {
                axHandler.ReadSpindlePos(ref jointVals, ref collVals);
              }

              bool moveMachineOnlyEnabled = true;
              int moveChIdx = 0;
              // Only channel 0 is passed as the moving channel, whatever channel the command came
              // from.
              CollisionHandling.MachMoveResult moveRes = collHandler.GetMachMoved(moveChIdx, j, ref oldJointVals, ref jointVals, ref oldCollVals, ref collVals);
              // isMill is set from whether the machine moved; it gates the redraw, tool
              // measurement reset and the tool steps after this block.
              isMill = moveRes.HasMoved;
              if (isMill) {
                toolHandler.ResetToolMeas();
                /// time for all others action than view cycle (did not contain oglcontrol)
                t1 = nonResetSW.Elapsed;
                // Diagnostics record only the first buffer element of each cycle and stop at 20000
                // entries so the list cannot grow without bound during a long run.
                if ((ReadVectorDiag != null) &&
                     (ReadVectorDiag.Count < 20000) &&
                     (j == 0))
                  ReadVectorDiag.Add(new DiagnosticData(collBuff[j].RequestID, collPointNum, t00.Ticks, t0.Ticks));
                bool isCutEnabled = true;
                bool isCutDisabled = false;
                // With tool-workpiece material removal, cutting state follows only channel 0; a
                // transition to cut disabled scales the tool one way and to cut enabled the other.
                if (EnableToolWPColl) {
                  isCutEnabled = (collBuff[j].Status[0].FutureCuttingEnable == true);
                  isCutDisabled = (collBuff[j].Status[0].FutureCuttingEnable == false);
                  int nodeID = toolHandler.GetActToolNodeID(moveChIdx);
                  if (moveRes.FutureCutDisabled) {
                    toolHandler.SetToolScale(nodeID, true);
                  } else if (moveRes.FutureCutEnabled) {
                    toolHandler.SetToolScale(nodeID, false);
                  }

                  // Workpiece-tool collision is active only while cutting is not enabled, so
                  // material removal during cutting is not reported as a collision.
                  vHandler.ActivateWorkpieceToolCollision = isCutEnabled == false;

                }

                if (collHandler.PrmCAE) vHandler.MoveMachine(jointVals, collVals, isCutEnabled, isCutDisabled);
                else vHandler.MoveMachine(jointVals, isCutEnabled, isCutDisabled);
                collHandler.RefreshLastColl(moveChIdx, j);
                /// after moving machine we can use oldJointVals
                if (oldJointVals == null) oldJointVals = new float[vHandler.AxesValues.Length];
                jointVals.CopyTo(oldJointVals);
                if (collHandler.PrmCAE) {
                  // oldCollVals stays null until separate collision values are used, and code
                  // elsewhere treats null as no separate collider values.
                  if (oldCollVals == null) oldCollVals = new float[vHandler.AxesValues.Length];
                  collVals.CopyTo(oldCollVals);
                }
                LastMovMachTime = (nonResetSW.Elapsed.Ticks - t1.Ticks) / 10.0;
                if (LastMovMachTime > MaxMovMachTime) MaxMovMachTime = LastMovMachTime;
                if (LastMovMachTime < MinMovMachTime) MinMovMachTime = LastMovMachTime;
              }
              collHandler.RefreshColls(j, moveMachineOnlyEnabled);
            }
            if (isMill) {
              // Tool collision refresh runs only without separate collision values and only when
              // the simulation type is SU1 or higher.
              if ((!collHandler.PrmCAE) &&
                   (!(RtInfo.EmType < AlnoTo.Direct.Common.State.EmTypes.EmulTimer))) {
                toolHandler.RefreshMachMoved();
                collHandler.RefreshToolColls(toolHandler.ProbeWpIndex);
              }
              collHandler.StepTools();
              toolHandler.Step();
            }
          }
          t00 = nonResetSW.Elapsed;
          // Colliding names are set only when the controller sent requests, using j, the number of
          // buffer elements processed.
          if (hasRequest) {
            collHandler.SetCollidingNames(j);
          }
          t0 = nonResetSW.Elapsed;
          LastCommTime += ((t0.Ticks - t00.Ticks) / 10.0);
        }
        mySW.Stop();
        LastTime = (mySW.Elapsed.Ticks / 10.0);
        if (MaxTime < LastTime) MaxTime = LastTime;
        if (LastCommTime > MaxCommTime) MaxCommTime = LastCommTime;
        if (LastCommTime < MinCommTime) MinCommTime = LastCommTime;
      } catch (Exception e) {
        fb.InvokeMsgBoxShow(e.Message + "\r\n" + e.StackTrace, "MachineModel exception", WF.MessageBoxButtons.OK, WF.MessageBoxIcon.Exclamation, WF.MessageBoxDefaultButton.Button1);
      }
    }
    /// <summary>
    /// handle collision event from the scene
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CollisionEventHandler(object sender, EventArgs e) {
      int[] axids = axHandler.GetAllModelAx();
      int[,] ba = collHandler.ProcessCollision(axids);
      // Each collision is a pair of node IDs in a two-column array, so Length divided by 2 gives
      // the pair count.
      for (int i = 0; i < ba.Length / 2; i++) {
        int na = ba[i, 0];
        int nb = ba[i, 1];
        // Tool collision checks run only when no separate collision values are used.
        if (!(collHandler.PrmCAE)) {
          bool isWithTool = collHandler.CollIsWithTool;
          bool anyCollision = toolHandler.CollisionWithTool(na, nb, ref isWithTool);
          collHandler.SetToolCollision(isWithTool);
          if (anyCollision)
            collHandler.SetToolMeasCollided();
        }
      }
    }
    /// <summary>
    /// call when Collision surveillance changed to update all its variables
    /// </summary>
    public bool CollSupervisionChanged(bool isON) {
      // Switching is refused for modes below 2 or when no programmed collision points exist, and
      // false tells the caller nothing changed.
      if ((Mode < 2) ||
           (!collHandler.IsCollisionSwithEnabled())) return false;
      collHandler.SetPrmCollisionEnable(isON,Mode);
      return true;
    }
    private void UpdateCollAfterStockChange(int iCh) {
      // A channel index outside the probe flags array disables workpiece-tool collision instead of
      // throwing.
      if (0 <= iCh && iCh < toolHandler.LastTisProbe.Length) {
        if (toolHandler.LastTisProbe[iCh]) vHandler.ActivateWorkpieceToolCollision = true;
        else vHandler.ActivateWorkpieceToolCollision = false;
      } else vHandler.ActivateWorkpieceToolCollision = false;
    }
    /// <summary>
    /// set manipulation mode, reset any move, that is being processed
    /// </summary>
    /// <param name="iMode"></param>
    public bool SetManipMode(ManipModeNET iMode) {
      bool bOK = false;
      if (vHandler != null) {
        vHandler.SetGLManipMode(iMode);
        bOK = true;
      }
      return bOK;
    }
    /// <summary>
    /// get simulation state run or not
    /// </summary>
    /// <returns></returns>
    public bool GetSimIsRunning() {
      return(MainFuncRun);
    }
    /// <summary>
    /// is prm collision possible at all - must be some programmed points in system variables
    /// </summary>
    /// <returns></returns>
    public bool GetCollSwitchEnabled() {
      if (collHandler != null)
        return(collHandler.IsCollisionSwithEnabled());
      else
        return(false);
    }
    /// <summary>
    /// time info structure for passing as is
    /// </summary>
    public struct TimeInfo {
      public double LastTime;
      public double MaxTime;
      public double LastCommTime, MinCommTime, MaxCommTime, AvgCommTime;
      public double[] LastCmdTime, MinCmdTime, MaxCmdTime, AvgCmdTime;
      public double LastRunOneTime, MinRunOneTime, MaxRunOneTime, AvgRunOneTime;
      public double LastMovMachTime, MinMovMachTime, MaxMovMachTime, AvgMovMachTime;
      public double LastCycleTime, MinCycleTime, MaxCycleTime, AvgCycleTime;
      /// <summary>
      /// The explicit cast copies the timing fields into a snapshot; the per-channel arrays are
      /// shared references, not copies.
      /// </summary>
      static public explicit operator TimeInfo(ModelMotor mm) {
        return new TimeInfo { LastTime = mm.LastTime, MaxTime = mm.MaxTime, LastCommTime = mm.LastCommTime, MinCommTime = mm.MinCommTime, MaxCommTime = mm.MaxCommTime, AvgCommTime = mm.AvgCommTime,
          LastCmdTime = mm.LastCmdTime, MinCmdTime = mm.MinCmdTime, MaxCmdTime = mm.MaxCmdTime, AvgCmdTime = mm.AvgCmdTime,
          LastRunOneTime = mm.LastRunOneTime, MinRunOneTime = mm.MinRunOneTime, MaxRunOneTime = mm.MaxRunOneTime, AvgRunOneTime = mm.AvgRunOneTime,
          LastMovMachTime = mm.LastMovMachTime, MinMovMachTime = mm.MinMovMachTime, MaxMovMachTime = mm.MaxMovMachTime, AvgMovMachTime = mm.AvgMovMachTime,
          LastCycleTime = mm.LastCycleTime, MinCycleTime = mm.MinCycleTime, MaxCycleTime = mm.MaxCycleTime, AvgCycleTime = mm.AvgCycleTime};
      }
    }
    /// <summary>
    /// get timing info structure
    /// </summary>
    public TimeInfo GetTimeInfo() {
      return((TimeInfo)this);
    }
    /// <summary>
    /// structure containing initial data for machine model editor
    /// </summary>
    public class TempEditorInitData {
      /// <summary>
      /// reference instance to async command intrumentation
      /// </summary>
      public AsyncCMD CMDAsync { get; private set; }
      /// <summary>
      /// reference to scene handler OGL definition
      /// </summary>
      public SceneHandler ScHandler { get; private set; }
      /// <summary>
      /// reference to scene loader (modify items in scene)
      /// </summary>
      public SceneLoaderNET ScLoader { get; private set; }
      /// <summary>
      /// reference to temporary nodes, used for mechanism operations (remove, etc.)
      /// </summary>
      public TempNodeHandler ScNode { get; private set; }
      /// <summary>
      /// indexes of spindles, e.g. [full_tree_index, xml_element_index]
      /// </summary>
      public SortedList<int, int> ToolNodeXFrameIDs { get; private set; }
      /// <summary>
      /// constructor
      /// </summary>
      /// <param name="iCMDAsync"></param>
      /// <param name="iScHandler"></param>
      /// <param name="iScLoader"></param>
      /// <param name="iScNode"></param>
      /// <param name="iToolNodeXFrameIDs"></param>
      public TempEditorInitData(AsyncCMD iCMDAsync, SceneHandler iScHandler, SceneLoaderNET iScLoader, TempNodeHandler iScNode, SortedList<int, int> iToolNodeXFrameIDs) {
        CMDAsync = iCMDAsync;
        ScHandler = iScHandler;
        ScLoader = iScLoader;
        ScNode = iScNode;
        ToolNodeXFrameIDs = iToolNodeXFrameIDs;
      }
    }
    /// <summary>
    /// update temporary data for use in editor
    /// </summary>
    public TempEditorInitData GetEditorInitData() {
      SortedList<int, int> toolNodeXFrameIDs;
      toolNodeXFrameIDs = toolHandler.GetToolNodeIDxIdx();
      return new TempEditorInitData(modelTreeAsyncCMD, vHandler, vLoader, vNode, toolNodeXFrameIDs);
    }
    /// <summary>
    /// export stock in scene to a file
    /// </summary>
    /// <param name="iFilePath">target file path</param>
    /// <param name="iStockIdx">index of the stock</param>
    /// <param name="STLBin">write binary STL</param>
    public void ExportStock(string iFilePath, int iStockIdx, bool STLBin) {
      stockHandler.Cmd_ExportStock(iFilePath, iStockIdx, STLBin);
    }
    private void SetToolholderSafetyDist() {
      // Only a positive tool STL ID has a colliding geometry; the same safety distance is applied
      // on all three axes.
      if (0 < toolHandler.ToolSTL_ID) {
        bool bOK = vHandler.SetCollidingGeometryOffset(toolHandler.ToolSTL_ID, new double[] { collHandler.GenSafetyDist, collHandler.GenSafetyDist, collHandler.GenSafetyDist });
        TelmeDor.Config.Debug.Write("Collision SetToolholderSafetyDist " + bOK.ToString() + " (" + toolHandler.ToolSTL_ID + ") set:" + collHandler.GenSafetyDist);// $$Translation-Report
      }
    }
    /// <summary>
    /// set visibility of the part in the scene
    /// </summary>
    /// <param name="iPart">part of the scene</param> 
    /// <returns></returns>
    public bool SetVisibility(VisibleProps.VisibilityFlags iPart) {
      bool bOK = viewHandler.SetVisibility(iPart);
      if ((iPart == VisibleProps.VisibilityFlags.vTool)
        && (Parent is Canvas)
        && (canvasFn != null)
        && (canvasFn.pRefreshToolIcon != null)) {
        /// refresh tool buttons in popplist
        Parent.Invoke(canvasFn.pRefreshToolIcon, toolHandler.ToolType);
      }
      return(bOK);
    }
    /// <summary>
    /// change CS visibility - visible to hidden and opposite, only if fixture/workpiece are hidden
    /// </summary>
    public void ChangeCoordSysVisible() {
      viewHandler.ChangeCoordSysVisible();
    }
    /// <summary>
    /// change visibility of stock, when tool has been selected in popplist
    /// </summary>
    /// <param name="iSelected">item just selected</param>
    public void ChangeStockTraceVisible(PopUpCtrlItemBase iSelected) {
      int[] actTool = toolHandler != null ? toolHandler.GetActToolIdxs() : null;
      viewHandler.StockTraceVisibleChanged(iSelected, actTool);
    }
    /// <summary>
    /// reset stock and trace, when the method is called
    /// </summary>
    /// <param name="resetStock">reset stock visibility, which has been set by user, but not workpiece</param>
    /// <param name="resetTrace">reset visibility and deleted tool trace</param>
    public void ResetStockTraceVisible(bool resetStock = false, bool resetTrace = false) {
      if (resetStock) stockHandler.ResetStockRequest();
      if (resetTrace) viewHandler.ResetTrace();
    }
    /// <summary>
    /// user changed view, select it to display in the display
    /// </summary>
    /// <param name="iSelected">number of view in popplist</param>
    public void ChangeView(PopUpCtrlItemBase iSelected) {
      viewHandler.SelectView(iSelected);
    }
    /// <summary>
    /// connect model with model editor (guiding dialog)
    /// </summary>
    /// <param name="iEditorIntf">Reference to the gui interface</param>
    public void ConnectEditor(TreeEditorInterface iEditorIntf) {
      mEditor = iEditorIntf;
      mEditor.RefreshSlidersReq += new TreeEditorInterface.tRefreshSlidersReq(ModelEditor_RefreshSlidersReq);
    }
    /// <summary>
    /// visible tool of the connected editor: a method of its own (not inlined), so the main loop
    /// loads the editor's type, which holds WPF controls, only once an editor is connected
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    int EditorVisibleToolNodeID() { return mEditor.GetVisibleToolNodeID(); }
    /// <summary>
    /// disconnect model from model editor, method must be called
    /// </summary>
    public void DisconnectEditor() {
      // A new delegate on the same method removes the handler added in ConnectEditor, since
      // delegate equality compares target and method. DisconnectEditor throws if no editor is
      // connected, so Dispose checks first.
      mEditor.RefreshSlidersReq -= new TreeEditorInterface.tRefreshSlidersReq(ModelEditor_RefreshSlidersReq);
      mEditor = null;
    }
    /// <summary>
    /// refresh joint value lists after the axes in the model tree have changed
    /// </summary>
    void ModelEditor_RefreshSlidersReq(List<int> iPrevAxIDs = null) {
      // A null list means no previous axis layout, and the lists are left as they are.
      if (iPrevAxIDs == null) return;
      int[] treeAxIDs = null;
      if (axHandler != null) {
        axHandler.LookupPhyAxisNodes();
        treeAxIDs = axHandler.GetAllModelAx();
      }
      if (treeAxIDs != null) {
        float[] joints = new float[vHandler.AxesIDs.Length];
        float[] colls = new float[vHandler.AxesIDs.Length];
        for (int i = 0; i < vHandler.AxesIDs.Length; i++) {
          int j = i;
          // Axes past the previous count are new and are appended with the scene's current values;
          // the tree only adds axes at the end here.
          if (iPrevAxIDs.Count <= j) {///jointVals can only grow in the tree
            jointVals.Insert(i, vHandler.AxesValues[i]);
            collVals.Insert(i, vHandler.AxesValues[i]);
            joints[i] = vHandler.AxesValues[i];
            colls[i] = vHandler.AxesValues[i];
          } else if (vHandler.AxesIDs[i] != iPrevAxIDs[j]) {
            // When the previous axis ID still exists further on, new axes were inserted before it;
            // values are inserted until the IDs line up again.
            if (vHandler.AxesIDs.Contains(iPrevAxIDs[j])) {
              while (vHandler.AxesIDs[i] != iPrevAxIDs[j]) {/// insert missing values
                jointVals.Insert(i, vHandler.AxesValues[i]);
                collVals.Insert(i, vHandler.AxesValues[i]);
                joints[i] = vHandler.AxesValues[i];
                colls[i] = vHandler.AxesValues[i];
                i++;
              }
            } else {
              // A previous axis that no longer exists is removed from both lists.
              jointVals.RemoveAt(i);
              collVals.RemoveAt(i);
            }
          } else {
            // Unchanged axes keep their last drawn values, so the next movement comparison does
            // not see a jump.
            joints[i] = oldJointVals[i];
            if (oldCollVals != null)
              colls[i] = oldCollVals[i];
          }
        }
        // Trailing extra values are cut so the lists match the scene axis count.
        if (jointVals.Count > vHandler.AxesIDs.Length) {
          while (jointVals.Count > vHandler.AxesIDs.Length) {/// remove more values
            jointVals.RemoveAt(jointVals.Count - 1);
            collVals.RemoveAt(collVals.Count - 1);
          }
        }
        oldJointVals = new float[vHandler.AxesIDs.Length];/// save old values
        joints.CopyTo(oldJointVals, 0);
        // oldCollVals is rebuilt only if it already existed, keeping null as the marker for no
        // separate collider values.
        if (oldCollVals != null) {
          oldCollVals = new float[vHandler.AxesIDs.Length];/// save old values
          colls.CopyTo(oldCollVals, 0);
        }
      }
    }
    /// <summary>
    /// destroy all processing in model
    /// </summary>
    /// <returns></returns>
    public bool Dispose() {
      AlnoTo.Channel.ModalInfo.EventMCode -= new AlnoTo.Channel.ModalInfo.EventMCodeDelegate(specOp.ModalInfo_EventMCode);
      if (mEditor != null) DisconnectEditor();
      StopRequested = true;
      MainFuncRun = false;
      // Disposal waits until the main thread clears its handle, and pumps messages meanwhile since
      // that thread calls Invoke on the UI thread and would otherwise deadlock.
      while (hMainFunc != null) {/// wait until async thread with OGL in its context, which is currently processed, finished
        Thread.Sleep(20);
        WF.Application.DoEvents();
      }
      if (vLoader != null) {
        if (viewHandler.UserViewPoint) {
          GLVisualizerNET.ViewPointNET vp = vLoader.GetViewPoint(0);
          var lines = "ViewPointUser_0_" + vp.cameraMatrix + "_200";
          // The user view point of view 0 is written to a file in the current working directory
          // before the loader is disposed.
          System.IO.File.WriteAllText("ViewPointUser.txt", lines);
        }
        vLoader.Dispose();
      }
      // The loader is disposed before the handler because it uses handler data, and the context is
      // closed before the window.
      if (vHandler != null) {/// vLoader must be disposed first, because it uses data from vHandler
        vHandler.CloseOGLContext();
        vHandler.CloseWindow();
        vHandler.Dispose();
      }
      vHandler = null;
      vLoader = null;
      return (true);
    }
  }
}
