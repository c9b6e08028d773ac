/*
 * Drives a 3D machine model from controller data on a background thread. After loading the model,
 * it replays each used channel's current G-code state and last tool into the scene. It then loops
 * until stopped, reading buffered collision commands, moving the model's joints and refreshing
 * collision state. The work is split across handler objects for special operations, axes,
 * collisions, stock, tools and views, which all receive one shared ModellingData in Init; this
 * class sequences the calls among them and the scene handler. The expected call order is
 * constructor, Init (which starts the worker thread), optional ConnectEditor/DisconnectEditor, and
 * finally Dispose, which stops the loop and waits for the thread before releasing the scene.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using GLVisualizerNET;
using AlnoTo;
using TelmeDor;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree;
using GarviNia.ModelHandling;
using GarviNia.ModelHandling.ViewProps;
using GarviNia.ModelHandling.ModelItems.ToolMeasProbe;
using DirectConfig = AlnoTo.Direct.Config;
using DirectChannel = AlnoTo.Direct.Channel;

namespace GarviNia.ModelOperations
{
    /// <summary>
    /// Public members are called from the UI thread while MainFunction runs on its own thread, so
    /// the fields below are read and written by both threads.
    /// </summary>
    public class ModelMotor
    {
        /// <summary>
        /// Bundle handed to the model tree editor so it works on the same async command queue,
        /// scene handler, loader and temporary node handler as the running loop, plus the tool node
        /// to frame index map.
        /// </summary>
        public class TempEditorInitData
        {
            public AsyncCMD CMDAsync { get; private set; }
            public SceneHandler ScHandler { get; private set; }
            public SceneLoaderNET ScLoader { get; private set; }
            public TempNodeHandler ScNode { get; private set; }
            public SortedList<int, int> ToolNodeXFrameIDs { get; private set; }
            public TempEditorInitData(AsyncCMD iCMDAsync,
                                      SceneHandler iScHandler,
                                      SceneLoaderNET iScLoader,
                                      TempNodeHandler iScNode,
                                      SortedList<int, int> iToolNodeXFrameIDs)
            {
                CMDAsync = iCMDAsync;
                ScHandler = iScHandler;
                ScLoader = iScLoader;
                ScNode = iScNode;
                ToolNodeXFrameIDs = iToolNodeXFrameIDs;
            }
        }

        #region TimeInfo
        /// <summary>
        /// Snapshot of the timing statistics. All values are in microseconds, because they are
        /// stopwatch ticks (100 ns each) divided by ten.
        /// </summary>
        public struct TimeInfo
        {
            public double LastTime;
            public double MaxTime;
            public double LastCommTime;
            public double MinCommTime;
            public double MaxCommTime;
            public double AvgCommTime;
            // channel commands
            public double[] LastCmdTime;
            public double[] MinCmdTime;
            public double[] MaxCmdTime;
            public double[] AvgCmdTime;
            // visualizer core function RunOne()
            public double LastRunOneTime;
            public double MinRunOneTime;
            public double MaxRunOneTime;
            public double AvgRunOneTime;
            // visualizer core function MoveVis
            public double LastMovMachTime;
            public double MinMovMachTime;
            public double MaxMovMachTime;
            public double AvgMovMachTime;
            // cycle time
            public double LastCycleTime;
            public double MinCycleTime;
            public double MaxCycleTime;
            public double AvgCycleTime;

            /// <summary>
            /// Copies every statistic field by field. The four per-channel arrays are reference
            /// types, so a snapshot shares them with the motor, and later per-channel writes by the
            /// worker thread show through in an earlier snapshot.
            /// </summary>
            public static explicit operator TimeInfo(ModelMotor mm)
            {
                return new TimeInfo()
                {
                    LastTime = mm.LastTime,
                    MaxTime = mm.MaxTime,
                    LastCommTime = mm.LastCommTime,
                    MinCommTime = mm.MinCommTime,
                    MaxCommTime = mm.MaxCommTime,
                    AvgCommTime = mm.AvgCommTime,
                    LastCmdTime = mm.LastCmdTime,
                    MinCmdTime = mm.MinCmdTime,
                    MaxCmdTime = mm.MaxCmdTime,
                    AvgCmdTime = mm.AvgCmdTime,
                    LastRunOneTime = mm.LastRunOneTime,
                    MinRunOneTime = mm.MinRunOneTime,
                    MaxRunOneTime = mm.MaxRunOneTime,
                    AvgRunOneTime = mm.AvgRunOneTime,
                    LastMovMachTime = mm.LastMovMachTime,
                    MinMovMachTime = mm.MinMovMachTime,
                    MaxMovMachTime = mm.MaxMovMachTime,
                    AvgMovMachTime = mm.AvgMovMachTime,
                    LastCycleTime = mm.LastCycleTime,
                    MinCycleTime = mm.MinCycleTime,
                    MaxCycleTime = mm.MaxCycleTime,
                    AvgCycleTime = mm.AvgCycleTime
                };
            }
        }
        #endregion

        /// <summary>
        /// LastTime and MaxTime cover one whole MoveMachFunction call measured with mySW.
        /// </summary>
        private double LastTime = 0;
        private double MaxTime = 0;

        private double LastCommTime = 0;
        /// <summary>
        /// Minimum trackers start at double.MaxValue so the first measured sample always replaces
        /// them.
        /// </summary>
        private double MinCommTime = double.MaxValue;
        private double MaxCommTime = 0;
        private double AvgCommTime = 0;
        /// <summary>
        /// Per-channel arrays are sized by the configured channel count. MoveMachFunction writes
        /// LastCmdTime only for channel indexes below that length.
        /// </summary>
        private double[] LastCmdTime = new double[DirectConfig.NumberOfChannels];
        private double[] MinCmdTime = new double[DirectConfig.NumberOfChannels];
        private double[] MaxCmdTime = new double[DirectConfig.NumberOfChannels];
        private double[] AvgCmdTime = new double[DirectConfig.NumberOfChannels];

        private double LastRunOneTime = 0;
        private double MinRunOneTime = double.MaxValue;
        private double MaxRunOneTime = 0;
        private double AvgRunOneTime = 0;

        private double LastMovMachTime = 0;
        private double MinMovMachTime = double.MaxValue;
        private double MaxMovMachTime = 0;
        private double AvgMovMachTime = 0;

        private double LastCycleTime = 0;
        private double MinCycleTime = double.MaxValue;
        private double MaxCycleTime = 0;
        private double AvgCycleTime = 0;
        /// <summary>
        /// Tick stamps of the last RunOne call and of the end of the last loop cycle, both on
        /// nonResetSW. Starting at zero means the first render waits until 50 ms after the loop
        /// starts, and the first cycle time is measured from the loop start.
        /// </summary>
        private long LastRunOneTick = 0;
        private long LastCycleTick = 0;


        private SceneHandler vHandler = null;
        private SceneLoaderNET vLoader = null;
        private TempNodeHandler vNode = null;

        /// <summary>
        /// mySW is reset for every MoveMachFunction call; nonResetSW runs continuously from the
        /// start of the main loop and is the time base for all other stamps.
        /// </summary>
        private Stopwatch mySW = new Stopwatch();
        private Stopwatch nonResetSW = new Stopwatch();

        /// <summary>
        /// Canvas callbacks are only invoked when the parent is a Canvas and the callback is set,
        /// and always through Invoke so they run on the UI thread.
        /// </summary>
        private Control Parent;
        private Feedback fb;
        private Canvas.CanvasFunc canvasFn;

        private ModelLoader mLoader;
        private SyncCmd _sdkCmd = null;
        /// <summary>
        /// Created only when the model load also loaded an XML file; otherwise it stays null, and
        /// GetEditorInitData passes it on as it is.
        /// </summary>
        private AsyncCMD modelTreeAsyncCMD = null;
        /// <summary>
        /// Set by ConnectEditor and cleared by DisconnectEditor; the loop checks it for null before
        /// each use.
        /// </summary>
        private TreeEditorInterface mEditor = null;
        private SpecialOps specOp = null;
        private AxisHandling axHandler = null;
        private CollisionHandling collHandler = null;
        private StockHandling stockHandler = null;
        private ToolHandling toolHandler = null;
        private ViewHandling viewHandler = null;

        #region handeles
        /// <summary>
        /// Worker thread running MainFunction. The worker sets this to null as its last step, and
        /// Dispose polls for that to know the thread has finished.
        /// </summary>
        Thread hMainFunc;
        /// <summary>
        /// Delegate to GetWrld2Mach, passed inside ModellingData so the handlers can query the
        /// current world-to-machine transform.
        /// </summary>
        private TreeEditorInterface.tGet<matH4> pGetWrld2Mach;
        #endregion

        #region local variables
        /// <summary>
        /// Joint vector handed to MoveMachine, indexed by model axis ID. collVals holds the same
        /// axes at the future coordinates used for the look-ahead collision check. Both are built
        /// from the scene's current axis values once the model is loaded.
        /// </summary>
        List<float> jointVals;
        List<float> collVals;
        /// <summary>
        /// Copies of the vectors from the last applied move, compared by GetMachMoved to detect
        /// motion. They are created on first use and resized by ModelEditor_RefreshSlidersReq.
        /// </summary>
        float[] oldJointVals;
        float[] oldCollVals;

        /// <summary>
        /// World transform of the first stock node, captured at startup; GetWrld2Mach multiplies it
        /// with the current parent transform.
        /// </summary>
        private matH4 _origWrld2Mach = new matH4();
        private bool IsInitialized { get; set; } = false;
        private bool MainFuncRun = false;
        /// <summary>
        /// Written by Dispose on the calling thread and read by the worker loop, hence volatile.
        /// </summary>
        private volatile bool StopRequested = false;
        /// <summary>
        /// Set just before the main loop starts and cleared right after it ends.
        /// </summary>
        public bool IsRunning { get; private set; } = false;

        /// <summary>
        /// LoadErr, Mode and NeedProbeSim come from the NC model load. Mode 0 stops MainFunction
        /// before the loop, and CollSupervisionChanged compares Mode against 2.
        /// </summary>
        private int LoadErr = 0;
        private int Mode { get; set; } = 0;
        private bool NeedProbeSim { get; set; } = false;
        /// <summary>
        /// When true at loop start, the scene uses the shadow tool for material removal, and
        /// MoveMachFunction derives the collision check flags from the cutting-enable status.
        /// </summary>
        private bool EnableToolWPColl { get; set; } = false;
        #endregion
        /// <summary>
        /// Optional diagnostic record of read commands; entries are only added when the list
        /// exists, up to 20000 entries.
        /// </summary>
        List<DiagnosticData> ReadVectorDiag = null;

        /// <summary>
        /// Creates all handlers and the sync command wrapper but touches no scene objects; those
        /// arrive in Init.
        /// </summary>
        public ModelMotor(Control iParent, Feedback iFeedback, Canvas.CanvasFunc func)
        {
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
            _sdkCmd = new SyncCmd();
            pGetWrld2Mach = new TreeEditorInterface.tGet<matH4>(GetWrld2Mach);
        }

        /// <summary>
        /// Stores the scene objects, gives every handler the same ModellingData and starts the
        /// worker thread. The handlers are initialised before the thread starts because
        /// MainFunction uses them at once.
        /// </summary>
        public void Init(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iNode)
        {
            // IsInitialized is set before the try block, so a second call returns immediately even
            // if the first one failed.
            if (IsInitialized) return;
            IsInitialized = true;
            fb.SetMessage("Initializing...");
            try
            {
                vHandler = iHandler;
                vLoader = iLoader;
                vNode = iNode;
                // One shared context object: every handler sees the same scene handler, loader,
                // node handler, feedback, sync command and transform delegate.
                ModellingData modToOp = new ModellingData(vHandler, vLoader, vNode, fb, _sdkCmd, pGetWrld2Mach);
                specOp.Init(modToOp);
                axHandler.Init(modToOp);
                collHandler.Init(modToOp);
                stockHandler.Init(modToOp);
                toolHandler.Init(modToOp);
                viewHandler.Init(modToOp);

                #region Thread
                // Model loading itself happens on this thread in MachineModelLoad, so Init returns
                // before the model is loaded.
                hMainFunc = new Thread(MainFunction);
                hMainFunc.Start();
                #endregion
            }
            catch (Exception e)
            {
                // Only a warning box is shown; no exception reaches the caller.
                fb.MsgBoxShow(e.Message, "MachineModel - load error", Feedback.eMsgType.Warning);
            }
        }

        /// <summary>
        /// Loads the NC configuration, creates the OpenGL context and then loads the GL model.
        /// Returns true only when the GL model loaded. On NC failure or any exception, the default
        /// GL model is loaded instead and false is returned. MainFuncRun ends up true only on a
        /// successful GL load, and that flag keeps the main loop alive.
        /// </summary>
        private bool MachineModelLoad()
        {
            try
            {
                ModelLoader.LoaderNC NCModels = mLoader.StartModelNC();
                // Cleared first so a failed load leaves the loop disabled.
                MainFuncRun = false;
                LoadErr = NCModels.LoadError;
                NeedProbeSim = NCModels.ProbeSimNeeded;
                Mode = NCModels.Mode;

                // The context is created before either branch, because both the default model and
                // the real GL model are loaded into it.
                vHandler.InitOGLContext();
                if (!NCModels.LoadSucceeded)
                {
                    mLoader.LoadDefaultGL(vHandler);
                    return false;
                }

                ModelLoader.LoaderGL GLModels = mLoader.StartModelGL(vHandler, "");
                if (GLModels.LoadSucceeded)
                {
                    // Scene collision events go to CollisionEventHandler from now on; Dispose
                    // removes this subscription.
                    vHandler.CollisionEvent += CollisionEventHandler;
                    MainFuncRun = true;
                    if (GLModels.XMLLoaded)
                    {
                        // The async command queue and the sync command wrapper's link to it only
                        // exist when an XML model file was loaded.
                        modelTreeAsyncCMD = new AsyncCMD(vHandler, vLoader, vNode, GLModels.XMLFile, false);
                        _sdkCmd.Init(modelTreeAsyncCMD);
                    }
                    // Mouse manipulation of the canvas is switched off after loading.
                    if (Parent is Canvas) ((Canvas)Parent).ActManipMode = ManipModeNET.eManipModeNone;
                    // M-code events from the channel modal info go to the special operations
                    // handler; Dispose unsubscribes.
                    AlnoTo.Channel.ModalInfo.EventMCode += specOp.ModalInfo_EventMCode;

                    collHandler.RefreshPrmCollEnabled(Mode);
                }
                return GLModels.LoadSucceeded;
            }
            catch (Exception e)
            {
                fb.MsgBoxShow(e.Message, "Exception!", Feedback.eMsgType.Error);
                mLoader.LoadDefaultGL(vHandler);
                return false;
            }
        }

        /// <summary>
        /// Worker thread body: loads the model, brings it to the controller's current state, then
        /// loops about every 10 ms plus execution time until stopped. Exceptions during setup are
        /// shown, and the loop still starts if MainFuncRun is true. Exceptions inside a cycle are
        /// shown, and the loop continues with the next cycle. On exit it clears IsRunning, removes
        /// the thread's collision registration and nulls hMainFunc so Dispose can finish.
        /// </summary>
        private void MainFunction()
        {
            // Last seen values of the special operation event counters. A change is detected by
            // inequality only, so several events between two cycles count as one, and a byte wrap
            // from 255 to 0 still reads as a change.
            byte del_cnt = 0;
            byte meas_cnt = 0;
            byte chuck_cnt = 0;

            try
            {
                bool GLLoaded = MachineModelLoad();
                // This early exit also removes the thread from the collision interface and clears
                // hMainFunc, so Dispose does not wait forever.
                if ((Mode == 0) || !MainFuncRun || !GLLoaded)
                {
                    hMainFunc = null;
                    AlnoTo.Interface.RemoveTransThrdCollision(Thread.CurrentThread.ManagedThreadId);
                    return;
                }
                // store original node transformation, in case of handling transformation of stock node
                int[] stockNode = vHandler.StockNodeID;
                // Only the first stock node is used; with no stock node, _origWrld2Mach stays a
                // default matrix.
                if (stockNode != null &&
                    stockNode.Length > 0)
                    _origWrld2Mach = vHandler.GetNodeWORLDTransformation(stockNode[0]);

                // prepare axis handling for main loop
                axHandler.InitVariables();
                // The axis, collision, tool, stock and special-operation handlers are prepared in
                // this order before the replay below issues stock and tool change commands.
                axHandler.LookupPhyAxisNodes();
                // prepare collision handling for main loop
                collHandler.LoadEmpty();
                // at start the old turret position will (no mater what it was present in the context) be send with it's visibility
                toolHandler.Start();
                stockHandler.LookupStockNodes();
                specOp.Lookup();
                // prepare the positioning of all visualization windows in this machine
                List<PopUpCtrl.PopUpCtrlItemBase> viewModes = viewHandler.Start();
                // Probe items register their safety distances before the loop; the loop repeats
                // this whenever the tool measuring collision state changes.
                List<MeasCollisionItemData> collItems = specOp.GetCollItems();
                foreach (var probe in collItems)
                    collHandler.UpdateSafetyDistanceForProbe(probe.ID, probe.SetCollision);
                // start off Axes with empty values
                jointVals = new List<float>(vHandler.AxesValues);
                // Both vectors start as separate copies of the scene's current axis values.
                collVals = new List<float>(vHandler.AxesValues);
                // Sends the collision parameter and the view mode list to the canvas so it can
                // build its buttons.
                if (Parent is Canvas &&
                    canvasFn != null && canvasFn.pInitButtons != null)
                    Parent.Invoke(canvasFn.pInitButtons, new object[] { collHandler.PrmCAE, viewModes });
                fb.ClearMessage();

                // Synthetic commands replay the controller's present state for each used channel,
                // through the same handler methods the loop uses for buffered commands.
                DirectChannel.Collision.sCollBuffCmdMultiChElem Lastcmd = new DirectChannel.Collision.sCollBuffCmdMultiChElem();
                for (int ch = 0; ch < DirectConfig.NumberOfChannels; ch++)
                {
                    if (AlnoTo.Parameters.Params.ArrayChannelsUsed[ch])
                    {
                        Lastcmd.Type = DirectChannel.Collision.eCollBuffCmdType.NC_GCODECOMMAND;
                        // 16-byte G-code payload: the group 14 value is copied to bytes 4 to 7 and
                        // its P value to bytes 8 to 11, while the other bytes stay zero. Only the
                        // first four bytes of each BitConverter result are copied.
                        Lastcmd.Data = new byte[16];
                        DirectChannel.State.ChGCode G_AktValue;
                        G_AktValue = new DirectChannel.State.ChGCode();
                        byte G_Count = DirectChannel.State.GetAllGCode(ch, ref G_AktValue);
                        // The stock change is replayed only when the channel reports at least one
                        // active G code.
                        if (G_Count > 0)
                        {
                            byte[] arr1 = BitConverter.GetBytes(G_AktValue.GGroup[14]);
                            byte[] arr2 = BitConverter.GetBytes(G_AktValue.GGroup14_P);
                            Array.Copy(arr1, 0, Lastcmd.Data, 4, 4);
                            Array.Copy(arr2, 0, Lastcmd.Data, 8, 4);
                            stockHandler.StockChangeCmd(Lastcmd, ch);
                            UpdateCollAfterStockChange(ch);
                            fb.ClearMessage();
                        }

                        // recreate infrastructure of toolholder
                        int arNo = -1;
                        int toolID = -1;
                        // A return value of 0 means a last tool is known for this channel; its
                        // values arrive in arNo and toolID.
                        int res = DirectChannel.Collision.GetLastToolID(ch, ref arNo, ref toolID);
                        if (res == 0)
                        {
                            Lastcmd.Type = DirectChannel.Collision.eCollBuffCmdType.NC_TOOLCHANGE;
                            // 63-byte tool change payload laid out as four 4-byte integers at
                            // offsets 0, 4, 8 and 12: arNo, toolID, arNo again, then 2. The
                            // remaining bytes stay zero.
                            Lastcmd.Data = new byte[63];
                            byte[] barr1 = BitConverter.GetBytes(arNo);
                            byte[] barr2 = BitConverter.GetBytes(toolID);
                            byte[] barr3 = BitConverter.GetBytes(arNo);
                            byte[] barr4 = null;
                            barr4 = BitConverter.GetBytes(2); // outgoing type
                            Array.Copy(barr1, 0, Lastcmd.Data, 0, barr1.Length);
                            Array.Copy(barr2, 0, Lastcmd.Data, 4, barr2.Length);
                            Array.Copy(barr3, 0, Lastcmd.Data, 8, barr3.Length);
                            Array.Copy(barr4, 0, Lastcmd.Data, 12, barr4.Length);
                            // The safety distance is reapplied only when the tool handler reports
                            // that the tool really changed.
                            bool changed = toolHandler.ToolChangeCmd(Lastcmd, ch);
                            if (changed)
                                SetToolholderSafetyDist(ch);

                            if (Parent is Canvas &&
                                canvasFn != null && canvasFn.pRefreshToolIcon != null)
                                Parent.Invoke(canvasFn.pRefreshToolIcon, new object[] { toolHandler.ToolType });
                        }
                        // Camera buttons are refreshed for each used channel, after that channel's
                        // stock and tool replay.
                        if (Parent is Canvas &&
                        canvasFn != null && canvasFn.pRefreshCameraBtns != null)
                            Parent.Invoke(canvasFn.pRefreshCameraBtns, new object[] { GetCameraProps() });
                    }
                }
            }
            catch (Exception ex)
            {
                // Setup errors do not stop the function; the loop below still runs if MainFuncRun
                // was set.
                fb.MsgBoxShow("Main\r\n" + ex.Message, "VELRETOR Machine model view", Feedback.eMsgType.Warning);
            }

            // start of the main while loop
            collHandler.UpdateSafetyDistance();
            // timing information
            nonResetSW.Reset();
            nonResetSW.Start();
            // Shadow tool material removal with a slightly negative distance threshold is only
            // configured here, once, for the whole loop.
            if (EnableToolWPColl)
            {
                vHandler.UseShadowToolForMaterialRemoval = true;
                vHandler.ThresholdMinDistance = -0.0001;
            }
            // IsRunning copies MainFuncRun at this point, so it stays false if loading failed.
            IsRunning = MainFuncRun;
            // Either Dispose flag ends the loop at the start of the next cycle; the current cycle
            // always completes.
            while (MainFuncRun && !StopRequested)
            {
                try
                {
                    fb.CycleStarted();
                    // Visibility requests from the UI are applied here on the worker thread.
                    // Housing or machine changes toggle the special operations' visibility. A
                    // request with no flags re-applies temporary node visibility for tool and
                    // stock. The request is then marked fulfilled.
                    if (VisibleProps.VisibleChangeReq)
                    {
                        if ((VisibleProps.VisibleChanges &
                             (VisibleProps.VisibilityFlags.vHousing | VisibleProps.VisibilityFlags.vMachine))
                            != VisibleProps.VisibilityFlags.vNone)
                            specOp.SetVisible(VisibleProps.VisibleHousing && VisibleProps.VisibleMachine);
                        if (VisibleProps.VisibleChanges == VisibleProps.VisibilityFlags.vNone)
                        {
                            // -1 is passed when no editor is connected.
                            int visTool = -1;
                            if (mEditor != null)
                                visTool = mEditor.GetVisibleToolNodeID();
                            toolHandler.SetTempNodeVisible(visTool);
                            stockHandler.SetTempNodeVisible();
                        }
                        viewHandler.SetVisibleReqFulfilled();
                    }
                    // reinitiate stock visibility
                    stockHandler.ResetStock();
                    // check measuring signal from machine
                    bool delChng = false;
                    if (del_cnt != specOp.HeadChangeEventCnt)
                    {
                        del_cnt = specOp.HeadChangeEventCnt;
                        delChng = true;
                    }
                    bool measChng = false;
                    if (meas_cnt != specOp.MeasChangeEventCnt)
                    {
                        meas_cnt = specOp.MeasChangeEventCnt;
                        measChng = true;
                    }
                    bool chuckChng = false;
                    if (chuck_cnt != specOp.ChuckChangeEventCnt)
                    {
                        chuck_cnt = specOp.ChuckChangeEventCnt;
                        chuckChng = true;
                    }
                    // The three change flags tell the special operations handler which event
                    // groups fired since the last cycle. Its result says whether tool measuring
                    // collisions or the mechanism need updating.
                    SpecialOps.StateChanges schange = specOp.ExeChangeCmds(delChng, measChng, chuckChng);
                    if (schange.ToolMeasCollChanged)
                    {
                        var probes = specOp.GetCollItems();
                        List<int> ckTlIDs = new List<int>();
                        // One slot per channel, where -1 means no active tool probe ID;
                        // GetActiveChToolsProbeId fills the slots it finds.
                        ckTlIDs.AddRange(Enumerable.Repeat<int>(-1, DirectConfig.NumberOfChannels));
                        toolHandler.GetActiveChToolsProbeId(probes, ref ckTlIDs);
                        collHandler.SetToolNodeActTool(-1, toolHandler.GetToolNodeActTool);
                        foreach (var probe in probes)
                        {
                            // A probe on a channel with an active tool ID gets its safety distance
                            // set on that tool ID. A probe with no channel, an out-of-range
                            // channel or no active tool uses its own ID. Example: probe.Ch 1 with
                            // ckTlIDs[1] = 7 updates ID 7.
                            if (probe.Ch > -1 && probe.Ch < ckTlIDs.Count && ckTlIDs[probe.Ch] > -1)
                                collHandler.UpdateSafetyDistanceForProbe(ckTlIDs[probe.Ch], probe.SetCollision);
                            else
                                collHandler.UpdateSafetyDistanceForProbe(probe.ID, probe.SetCollision);
                        }
                    }
                    if (schange.UpdateReq)
                    {
                        // The mechanism update runs through the sync command wrapper, then the
                        // collision scene is rebuilt so it matches the changed mechanism.
                        _sdkCmd.CallSyncCmd<object>(new AsyncCMDUpdateMechanism());
                        vHandler.RebuildCollisionScene();
                    }
                    // Pending model tree commands are executed once per cycle, then the machine is
                    // redrawn at the unchanged joint values with both check flags false.
                    if (modelTreeAsyncCMD != null
                        && !modelTreeAsyncCMD.CMDIsEmpty
                        && !modelTreeAsyncCMD.IsAsyncCMDFinished())
                    {
                        try
                        {
                            modelTreeAsyncCMD.Execute();
                            vHandler.MoveMachine(jointVals, false, false); // static values
                        }
                        catch (Exception e)
                        {
                            fb.MsgBoxShow(e.Message + "\r\n" + e.StackTrace, "MachineModel exception", Feedback.eMsgType.Error, Feedback.eFbSourceType.MachFuncError);
                        }
                    }
                    // Tick differences divided by ten give microseconds. This outer measurement of
                    // the whole MoveMachFunction call overwrites the LastMovMachTime that the
                    // function may set inside.
                    double t_nonreset = nonResetSW.Elapsed.Ticks;
                    MoveMachFunction();
                    LastMovMachTime = (nonResetSW.Elapsed.Ticks - t_nonreset) / 10.0;
                    if (LastMovMachTime > MaxMovMachTime) MaxMovMachTime = LastMovMachTime;
                    if (LastMovMachTime < MinMovMachTime) MinMovMachTime = LastMovMachTime;

                    // A fixed 10 ms pause per cycle keeps the loop from spinning.
                    Thread.Sleep(10);
                    long tickNow = nonResetSW.Elapsed.Ticks;
                    // Rendering runs at most once per 50 ms, which is 500000 ticks of 100 ns. With
                    // cycles of about 15 ms, RunOne fires roughly every fourth cycle.
                    if (tickNow - LastRunOneTick > 500000) // 0.05s = 50ms
                    {
                        // The stamp is taken before RunOne, so the 50 ms interval is measured from
                        // one render start to the next.
                        LastRunOneTick = nonResetSW.Elapsed.Ticks;
                        double t0 = LastRunOneTick;
                        vHandler.RunOne();
                        LastRunOneTime = (nonResetSW.Elapsed.Ticks - t0) / 10.0;
                        if (LastRunOneTime > MaxRunOneTime) MaxRunOneTime = LastRunOneTime;
                        if (LastRunOneTime < MinRunOneTime) MinRunOneTime = LastRunOneTime;
                    }
                    // 0.01s = 10ms (sleep time) and maybe +/- 0.005s = 5ms for execution, so prefered value 15000
                    // 0.02s + Execution (Rendering takes 0.025s) = 0.035s = 35000
                    // at 0.06s is the first shake visible (since rendering = 25 ms), but less for rendering
                    long tickEnd = nonResetSW.Elapsed.Ticks;
                    // Integer division gives whole microseconds; for example, 150000 ticks between
                    // cycle ends becomes 15000 µs, or 15 ms.
                    LastCycleTime = (tickEnd - LastCycleTick) / 10L;
                    LastCycleTick = tickEnd;
                    if (LastCycleTime > MaxCycleTime) MaxCycleTime = LastCycleTime;
                    if (LastCycleTime < MinCycleTime) MinCycleTime = LastCycleTime;
                }
                catch (Exception ex)
                {
                    // A failing cycle is reported, and the loop continues with the next one.
                    fb.MsgBoxShow(ex.Message + "\r\n" + ex.StackTrace, "MachineModel exception", Feedback.eMsgType.Error, Feedback.eFbSourceType.MachFuncError);
                }
            }
            IsRunning = false;
            // A normal exit removes the thread's collision registration, the same as the early
            // exit path.
            AlnoTo.Interface.RemoveTransThrdCollision(Thread.CurrentThread.ManagedThreadId);
            // Clearing the handle last releases the wait in Dispose.
            hMainFunc = null;
        }

        /// <summary>
        /// Processes every buffered collision command once. An entry flagged for a used channel is
        /// a tool change or a G-code stock change for that channel. An entry with no channel flag
        /// carries axis coordinates and is applied as a move with collision checking when
        /// GetMachMoved reports motion. After an entry with a move, tools and probes are stepped.
        /// Any exception is reported as a move error and ends this call.
        /// </summary>
        private void MoveMachFunction()
        {
            try
            {
                // Nothing runs until MainFunction has built jointVals.
                if (jointVals != null)
                {
                    mySW.Reset();
                    mySW.Start();

                    TimeSpan t1 = nonResetSW.Elapsed;
                    // The count is read before the values; the loop below uses cmdCnt as the
                    // number of entries to take from commands.
                    int cmdCnt = collHandler.GetCollPointNum();

                    var commands = collHandler.GetCollVals();

                    TimeSpan t2 = nonResetSW.Elapsed;

                    LastCommTime = (t2.Ticks - t1.Ticks) / 10.0;
                    bool CheckCmd = true;
                    bool resetMeas = false;
                    // With no entries, one pass still runs over entry 0, but SetCollidingNames is
                    // skipped afterwards.
                    if (cmdCnt == 0) // case for no change in movement but the collision status e. g. after parameter collision on/off
                    {
                        cmdCnt++;
                        CheckCmd = false;
                    }

                    // c is declared outside the loop because its final value, the number of
                    // processed entries, is passed to SetCollidingNames.
                    int c = 0;
                    for (; c < cmdCnt; c++)
                    {
                        int chUsed = -1;
                        // The first used channel whose Cmd flag is set owns the entry; later
                        // channels are not checked.
                        for (int ch = 0; ch < DirectConfig.LimitOfChannels; ch++)
                        {
                            if (!AlnoTo.Parameters.Params.Channel[ch].Used) continue;
                            if (commands[c].Status[ch].Cmd)
                            {
                                chUsed = ch;
                                break;
                            }
                        }

                        if (0 <= chUsed)
                        {
                            TimeSpan t1c = nonResetSW.Elapsed;
                            // The entry is cast to the multi-channel buffer element that the tool
                            // and stock handlers expect.
                            DirectChannel.Collision.sCollBuffCmdMultiChElem cmd = (DirectChannel.Collision.sCollBuffCmdMultiChElem)commands[c];
                            switch (cmd.Type)
                            {
                                case DirectChannel.Collision.eCollBuffCmdType.NC_TOOLCHANGE:
                                    // On a real tool change, the toolholder safety distance is
                                    // reset and the trace view is told about the new active tools.
                                    // The tool icon is refreshed either way.
                                    bool changed = toolHandler.ToolChangeCmd(cmd, chUsed);
                                    if (changed)
                                    {
                                        SetToolholderSafetyDist(chUsed);
                                        viewHandler.RefreshTraceOnToolChange(toolHandler.GetActToolIdxs());
                                    }
                                    if (Parent is Canvas &&
                                        canvasFn != null && canvasFn.pRefreshToolIcon != null)
                                        Parent.Invoke(canvasFn.pRefreshToolIcon, new object[] { toolHandler.ToolType });
                                    break;
                                case DirectChannel.Collision.eCollBuffCmdType.NC_GCODECOMMAND:
                                    // A G-code command changes the stock. Workpiece-tool collision
                                    // is then switched on or off for the channel's probe state.
                                    stockHandler.StockChangeCmd(cmd, chUsed);
                                    UpdateCollAfterStockChange(chUsed);
                                    if (Parent is Canvas &&
                                        canvasFn != null && canvasFn.pRefreshCameraBtns != null)
                                        Parent.Invoke(canvasFn.pRefreshCameraBtns, new object[] { GetCameraProps() });

                                    fb.ClearMessage();
                                    break;
                            }

                            // After a channel command, the model is redrawn at the current joints
                            // with both check flags false. The joints are then copied so the next
                            // move comparison starts from here.
                            vHandler.MoveMachine(jointVals, false, false); // static values
                            if (oldJointVals == null) oldJointVals = new float[vHandler.AxesValues.Length];
                            jointVals.CopyTo(oldJointVals);

                            // Tells the collision handler that entry c was an NC command on
                            // chUsed.
                            collHandler.SetCollNC(chUsed, c);
                            // Per-command time is kept only for channels inside the array size.
                            if (chUsed < LastCmdTime.Length)
                                LastCmdTime[chUsed] = (nonResetSW.Elapsed.Ticks - t1c.Ticks) / 10.0;
                        }
                        else // start if nothing changed
                        {
                            // Motion entry: model axis positions are taken from the entry's
                            // coordinates. PLC values, special operations and spindle reads may
                            // then overwrite individual axes before the move test.
                            TimeSpan t0 = nonResetSW.Elapsed;
                            bool resetTool = false;
                            for (int i = 0; i < DirectConfig.NumberOfAxes; i++)
                            {
                                // Controller axis i maps to a model axis ID; axes with a negative
                                // ID or an ID past the vector are skipped. Example:
                                // GetModelAxID(2) = 5 writes Coords[2] into jointVals[5] and
                                // FutureCoords[2] into collVals[5].
                                int jID = axHandler.GetModelAxID(i);
                                if (0 <= jID && jID < jointVals.Count)
                                {
                                    jointVals[jID] = commands[c].Coords[i];
                                    collVals[jID] = commands[c].FutureCoords[i];
                                }
                            }

                            // update turret and axes positions
                            resetTool = axHandler.ReadPLCTurretPos(ref jointVals, ref collVals);
                            // Turret and PLC-driven axes are written after the coordinates, so
                            // their values win.
                            bool resetAxPos = axHandler.ReadPLCAxesPos(ref jointVals, ref collVals);
                            // Special operations read their PLC values against the current stock
                            // list and return visibility, joint and collision value changes.
                            var changes = specOp.ReadPLCValues(stockHandler.GetStockDataList());
                            // Rotary table visibility changes are forwarded only when an editor is
                            // connected.
                            if (mEditor != null &&
                                changes.RotTableVisChngd.Count > 0)
                                mEditor.ShowHideChanged(changes.RotTableVisChngd.Keys.ToArray(), changes.RotTableVisChngd.Values.ToArray());
                            foreach (KeyValuePair<int, bool> stockVis in changes.StockVisChngd)
                            {
                                stockHandler.StockAddDelChange(stockVis.Key, stockVis.Value);
                            }
                            // JointValChngd and CollValChngd are walked with the same index, so
                            // CollValChngd must hold at least as many entries as JointValChngd.
                            for (int i = 0; i < changes.JointValChngd.Count; i++)
                            {
                                jointVals[changes.JointValChngd.Keys[i]] = changes.JointValChngd.Values[i];
                                collVals[changes.CollValChngd.Keys[i]] = changes.CollValChngd.Values[i];
                            }
                            if (changes.UpdateReq)
                            {
                                // The scene is rebuilt immediately so the move below is checked
                                // against the changed scene.
                                vHandler.RebuildCollisionScene();
                            }
                            // Read Spindel position
                            if (!collHandler.PrmCAE)
                            {
                                axHandler.ReadSpindlePos(ref jointVals, ref collVals);
                            }
                            // Distance data is not existent for this axis position, get current...
                            bool cDiag = true;
                            int tlExChgCh = 0;
                            // Channel 0 is passed as the tool exchange channel. GetMachMoved
                            // compares the snapshots with the new vectors and also reports whether
                            // future cutting was just enabled or disabled.
                            CollisionHandling.MachMoveResult HasMoved = collHandler.GetMachMoved(tlExChgCh, c, ref oldJointVals,
                                                                               ref jointVals,
                                                                               ref oldCollVals, ref collVals);
                            // resetMeas keeps its value for later entries of this call, because
                            // only this branch assigns it. A channel command entry that follows a
                            // move therefore also steps the tools.
                            resetMeas = HasMoved.HasMoved;
                            if (resetMeas)
                            {
                                toolHandler.ResetToolMeas();
                                // t0 = time before comm, t1 = after, t2 = end of collision calc, t0 data copied and ...= after movement
                                t0 = nonResetSW.Elapsed;
                                // Diagnostics record only the first entry of a batch, with its
                                // request ID, the batch size and the read start and end stamps.
                                if (ReadVectorDiag != null && ReadVectorDiag.Count < 20000 && c == 0)
                                    ReadVectorDiag.Add(new DiagnosticData(commands[c].RequestID, cmdCnt, t1.Ticks, t2.Ticks));

                                // Defaults are control check on and pre-check off. With
                                // EnableToolWPColl, both follow the first channel's future cutting
                                // flag: cutting enabled gives a control check, disabled gives a
                                // pre-check, and the tool is scaled when cutting switches.
                                bool ctrlCheck = true;
                                bool preCheck = false;
                                bool tlUseShWp = vHandler.UseShadowToolForMaterialRemoval;
                                if (EnableToolWPColl)
                                {
                                    ctrlCheck = commands[c].Status[0].FutureCuttingEnable;
                                    preCheck = !commands[c].Status[0].FutureCuttingEnable;
                                    int toolNodeId = toolHandler.GetActToolNodeID(tlExChgCh);
                                    if (HasMoved.FutureCutDisabled)
                                    {
                                        toolHandler.SetToolScale(toolNodeId, true);
                                    }
                                    else if (HasMoved.FutureCutEnabled)
                                    {
                                        toolHandler.SetToolScale(toolNodeId, false);
                                    }
                                    // Workpiece-tool collision is active only while the control
                                    // check is off.
                                    vHandler.ActivateWorkpieceToolCollision = !ctrlCheck;
                                }

                                // all nodes of Toolholder will be updated
                                if (collHandler.PrmCAE)
                                    vHandler.MoveMachine(jointVals, collVals, ctrlCheck, preCheck);
                                else
                                    vHandler.MoveMachine(jointVals, ctrlCheck, preCheck);
                                // chX_Coll == true for any coll before test (also the Thread) and coll during test 
                                    collHandler.RefreshLastColl(tlExChgCh, c);
                                // Snapshots are updated only after an applied move, so later
                                // comparisons are made against the last applied position.
                                if (oldJointVals == null) oldJointVals = new float[vHandler.AxesValues.Length];
                                jointVals.CopyTo(oldJointVals);
                                // The collision snapshot is kept only when PrmCAE is on, which is
                                // also the only case where collVals is passed to MoveMachine.
                                if (collHandler.PrmCAE)
                                {
                                    if (oldCollVals == null) oldCollVals = new float[vHandler.AxesValues.Length];
                                    collVals.CopyTo(oldCollVals);
                                }
                                // Time of the applied move alone, from just before MoveMachine;
                                // MainFunction later overwrites it with the time of the whole
                                // call.
                                LastMovMachTime = (nonResetSW.Elapsed.Ticks - t0.Ticks) / 10.0;
                                if (LastMovMachTime > MaxMovMachTime) MaxMovMachTime = LastMovMachTime;
                                if (LastMovMachTime < MinMovMachTime) MinMovMachTime = LastMovMachTime;
                            }
                            // set coll flags and start material removal if coll
                            collHandler.RefreshColls(c, cDiag);
                        }// end if nothing changed
                        // After an entry with a move, probe collisions are refreshed under the
                        // shown mode check, and the collision and tool handlers each advance one
                        // step.
                        if (resetMeas)
                        {
                            if (!collHandler.PrmCAE && (int)AlnoTo.Common.State.RtInfo.EmType >= 3)
                            {
                                toolHandler.RefreshMachMoved();
                                collHandler.RefreshToolColls(toolHandler.ProbeWpIndex);
                            }
                            collHandler.StepTools();
                            toolHandler.Step();

                        }
                    }//end for commands
                    // The second part of LastCommTime is the time spent naming colliding items,
                    // added to the buffer read time.
                    t1 = nonResetSW.Elapsed;
                    // only display the latest collision points
                    if (CheckCmd)
                    {
                        // At this point c equals the number of processed entries.
                        collHandler.SetCollidingNames(c);
                    }
                    t2 = nonResetSW.Elapsed;

                    LastCommTime += (t2.Ticks - t1.Ticks) / 10.0;
                }
                mySW.Stop();
                // Duration of the whole call in microseconds.
                LastTime = mySW.Elapsed.Ticks / 10.0;

                if (MaxTime < LastTime) MaxTime = LastTime;
                if (LastCommTime > MaxCommTime) MaxCommTime = LastCommTime;
                if (LastCommTime < MinCommTime) MinCommTime = LastCommTime;
            }
            catch (Exception ex)
            {
                fb.MsgBoxShow(ex.Message + "\r\n" + ex.StackTrace, "MachineModel exception", Feedback.eMsgType.Error, Feedback.eFbSourceType.MachMoveError);
            }
        }

        /// <summary>
        /// Scene collision callback: ProcessCollision returns colliding node pairs as rows of a
        /// two-column array. For each pair, the tool handler decides whether the active tool was
        /// involved and whether that was a measuring contact, and the collision handler records
        /// both. Pairs are only evaluated when PrmCAE is off.
        /// </summary>
        private void CollisionEventHandler(object sender, EventArgs e)
        {
            int collCnt = 0;
            int[] chAxIDs = axHandler.GetAllModelAx();
            int[,] tmpCollIDs = collHandler.ProcessCollision(chAxIDs);
            // Length counts all cells, so halving it gives the number of rows; for example, three
            // pairs give a Length of 6 and three iterations.
            for (int c = 0; c < tmpCollIDs.Length / 2; c++)
            {
                int i = tmpCollIDs[c, 0];
                int j = tmpCollIDs[c, 1];
                if (!collHandler.PrmCAE)
                {
                    // The current tool collision flag is passed in, may be updated by the tool
                    // handler, and is then stored back.
                    bool toolColl = collHandler.CollIsWithTool;
                    bool isToolCollMeas = toolHandler.CollisionWithTool(i, j, ref toolColl);
                    collHandler.SetToolCollision(toolColl);
                    // collision of the active tool with the probe
                    if (isToolCollMeas)
                        collHandler.SetToolMeasCollided();
                    collCnt++;
                }
            }
        }

        #region Complex functions
        /// <summary>
        /// Switch Collision Supervision on/off
        /// </summary>
        /// <param name="isON"> On/Off</param>
        /// <returns> true=changed, false=no change</returns>
        public bool CollSupervisionChanged(bool isON)
        {
            // Returns false without changing anything when Mode is below 2 or the collision
            // handler does not allow switching.
            if (Mode < 2 || !collHandler.IsCollisionSwithEnabled())
                // less than OEM root is allowed to switch coll on/off
                return false;

            collHandler.SetPrmCollisionEnable(isON, Mode);
            return true;
        }

        /// <summary>
        /// Workpiece-tool collision follows the channel's probe flag from the tool handler, and a
        /// channel outside that array turns it off. Example: iCh 1 with LastTisProbe[1] true turns
        /// it on.
        /// </summary>
        private void UpdateCollAfterStockChange(int iCh)
        {
            if (iCh >= 0 && iCh < toolHandler.LastTisProbe.Length)
            {
                if (toolHandler.LastTisProbe[iCh])
                    vHandler.ActivateWorkpieceToolCollision = true;
                else
                    vHandler.ActivateWorkpieceToolCollision = false;
            }
            else
                vHandler.ActivateWorkpieceToolCollision = false;
        }

        /// <summary>
        /// Returns false only when Init has not yet supplied a scene handler, or after Dispose.
        /// </summary>
        public bool SetManipMode(ManipModeNET iMode)
        {
            bool canChange = false;
            if (vHandler != null)
            {
                vHandler.SetGLManipMode(iMode);
                canChange = true;
            }
            return canChange;
        }

        /// <summary>
        /// Reports MainFuncRun, which is true from a successful GL load until Dispose.
        /// </summary>
        public bool GetSimIsRunning()
        {
            return MainFuncRun;
        }

        public bool GetCollSwitchEnabled()
        {
            if (collHandler != null)
                return collHandler.IsCollisionSwithEnabled();
            return false;
        }

        /// <summary>
        /// Uses the explicit conversion in TimeInfo to copy the current statistics.
        /// </summary>
        public TimeInfo GetTimeInfo() { return (TimeInfo)this; }

        /// <summary>
        /// Hands the editor the shared scene objects and the async command queue, which is null
        /// when no XML model was loaded.
        /// </summary>
        public TempEditorInitData GetEditorInitData()
        {
            int[] lstChMode = new int[1];
            List<int> toolMeasIDsEdiror = new List<int>(); // shows which IDs of LinearGroupIDs are active tools
            SortedList<int, int> toolNodeXFrameIDs = toolHandler.GetToolNodeIDxIdx(); // shows assignment of XFrameIDs to toolnodeIDs
            return new TempEditorInitData(modelTreeAsyncCMD, vHandler, vLoader, vNode, toolNodeXFrameIDs);
        }

        /// <summary>
        /// Camera base selection also receives the active stock node IDs.
        /// </summary>
        public void SetCamera(CameraBase iCameraBase)
        {
            if (viewHandler != null)
            {
                List<int> actStockIDs = stockHandler.GetActiveStockNodeIDs();
                viewHandler.SelectCameraBase(iCameraBase, actStockIDs);
            }
        }

        /// <summary>
        /// Reports the current camera base type, a fixed true flag and whether any stock node is
        /// active. Without a view handler, a default attribute object is returned.
        /// </summary>
        public CameraBaseAttr GetCameraProps()
        {
            if (viewHandler != null)
            {
                List<int> actStockIDs = stockHandler.GetActiveStockNodeIDs();
                return new CameraBaseAttr(viewHandler.CameraBaseType,
                                          true, (actStockIDs != null &&
                                                 actStockIDs.Count > 0));
            }
            else
                return new CameraBaseAttr();
        }

        public void ExportStock(string iFilePath, int iStockIdx, bool STLBin)
        {
            stockHandler.Cmd_ExportStock(iFilePath, iStockIdx, STLBin);
        }

        /// <summary>
        /// Points collision handling at the channel's active tool node. It then applies the general
        /// safety distance as an offset to the tool geometry and rebuilds the collision scene so
        /// the offset takes effect. The geometry step runs only for a positive tool geometry ID.
        /// </summary>
        private void SetToolholderSafetyDist(int ch)
        {
            if (toolHandler != null)
                collHandler.SetToolNodeActTool(ch, toolHandler.GetToolNodeActTool);
            if (toolHandler.ToolSTL_ID > 0)
            {
                bool ok = vHandler.SetCollidingGeometryOffset(toolHandler.ToolSTL_ID, collHandler.GenSafetyDist);
                // The result is written to the debug log together with the geometry ID and the
                // distance.
                TelmeDor.Config.Debug.Write("Collision SetToolholderSafetyDist " + ok.ToString() + " (" +
                    toolHandler.ToolSTL_ID + ") set:" + collHandler.GenSafetyDist);
                vHandler.RebuildCollisionScene();
            }
        }
        #endregion

        /// <summary>
        /// World-to-machine transform used by the handlers: the current world transform of the
        /// first stock node's parent, times the stock world transform captured at startup. Without
        /// stock nodes, a default matrix is the first factor; without a scene handler, null is
        /// returned.
        /// </summary>
        private matH4 GetWrld2Mach()
        {
            if (vHandler != null)
            {
                matH4 stckWrldM = new matH4();
                if (vHandler.StockNodeID.Length != 0)
                    stckWrldM = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(vHandler.StockNodeID[0]));
                matH4 wrld2mach = stckWrldM * _origWrld2Mach;
                return wrld2mach;
            }
            return null;
        }
        #region visibility

        /// <summary>
        /// Tool visibility also needs the canvas tool icon refreshed; other parts only go to the
        /// view handler.
        /// </summary>
        public bool SetVisibility(VisibleProps.VisibilityFlags iPart)
        {
            bool chged = viewHandler.SetVisibility(iPart);
            if (iPart == VisibleProps.VisibilityFlags.vTool)
            {
                if (Parent is Canvas &&
                    canvasFn != null && canvasFn.pRefreshToolIcon != null)
                    Parent.Invoke(canvasFn.pRefreshToolIcon, new object[] { toolHandler.ToolType });
            }
            return chged;
        }

        public void ChangeCoordSysVisible()
        {
            viewHandler.ChangeCoordSysVisible();
        }

        /// <summary>
        /// Stock trace selection needs the active tool indexes; they are null when there is no tool
        /// handler.
        /// </summary>
        public void ChangeStockTraceVisible(PopUpCtrl.PopUpCtrlItemBase iSelected)
        {
            int[] toolIdx = toolHandler != null ? toolHandler.GetActToolIdxs() : null;
            viewHandler.StockTraceVisibleChanged(iSelected, toolIdx);
        }

        /// <summary>
        /// Both resets are optional and independent; with the default arguments, nothing happens.
        /// </summary>
        public void ResetStockTraceVisible(bool resetStock = false, bool resetTrace = false)
        {
            if (resetStock)
                stockHandler.ResetStockRequest();
            if (resetTrace)
                viewHandler.ResetTrace();
        }
        #endregion

        public void ChangeView(PopUpCtrl.PopUpCtrlItemBase iSelected)
        {
            viewHandler.SelectView(iSelected);
        }

        public void FitView()
        {
            if (vHandler != null)
                vHandler.FitWindow();
        }

        #region model editor
        /// <summary>
        /// Connects a model tree editor. From then on it can request slider refreshes after axis
        /// edits and report added elements. It is also told the current show/hide states of special
        /// items at once.
        /// </summary>
        public void ConnectEditor(TreeEditorInterface iEditorIntf)
        {
            mEditor = iEditorIntf;
            mEditor.RefreshSlidersReq += ModelEditor_RefreshSlidersReq;
            mEditor.ElementAdded += ModelEditor_ElementAdded;
            var states = specOp.GetShowHideStates(); // get status of visibility for RotTable etc.
            mEditor.ShowHideChanged(states.Keys.ToArray(), states.Values.ToArray());
        }

        /// <summary>
        /// Unsubscribes both editor events; does nothing when no editor is connected.
        /// </summary>
        public void DisconnectEditor()
        {
            if (mEditor != null)
            {
                mEditor.ElementAdded -= ModelEditor_ElementAdded;
                mEditor.RefreshSlidersReq -= ModelEditor_RefreshSlidersReq;
                mEditor = null;
            }
        }

        /// <summary>
        /// A non-negative ID updates the safety distance of that item only; -1 recomputes all of
        /// them.
        /// </summary>
        private void ModelEditor_ElementAdded(int iID = -1)
        {
            if (collHandler != null)
            {
                if (iID > -1)
                    collHandler.UpdateSafetyDistanceForOneItem(iID);
                else
                    collHandler.UpdateSafetyDistance();
            }
        }

        /// <summary>
        /// Realigns jointVals and collVals to a changed axis list after editing, using the axis IDs
        /// from before the edit. Where the old list has run out, the current scene value is
        /// inserted. Where IDs differ and the old ID still exists, new axes are inserted until the
        /// IDs line up; where the old ID is gone, its entry is removed. Matching IDs keep the last
        /// applied value. Extra trailing entries are then dropped, and the snapshots are rebuilt at
        /// the new length.
        /// </summary>
        private void ModelEditor_RefreshSlidersReq(List<int> iPrevAxIDs = null)
        {
            // Null means no previous axis list was passed, and nothing is realigned.
            if (iPrevAxIDs != null)
            {
                int[] chAxIDs = null;
                if (axHandler != null)
                {
                    // The axis node lookup is redone first so later coordinate mapping uses the
                    // edited model.
                    axHandler.LookupPhyAxisNodes();
                    chAxIDs = axHandler.GetAllModelAx();
                }
                if (chAxIDs != null)
                {
                    float[] tempJV = new float[vHandler.AxesIDs.Length];
                    float[] tempCV = new float[vHandler.AxesIDs.Length];
                    for (int i = 0; i < vHandler.AxesIDs.Length; i++)
                    {
                        int idx = i;
                        // Example: old IDs [10,20], new IDs [10,20,30]. At i = 2 the old list has
                        // only two entries, so axis 30 gets the scene's current value.
                        if (iPrevAxIDs.Count <= idx)
                        {
                            jointVals.Insert(i, vHandler.AxesValues[i]);
                            collVals.Insert(i, vHandler.AxesValues[i]);
                            tempJV[i] = vHandler.AxesValues[i];
                            tempCV[i] = vHandler.AxesValues[i];
                        }
                        else if (vHandler.AxesIDs[i] != iPrevAxIDs[idx])
                        {   // don't take the whole range
                            // Example: old [10,20], new [10,15,20]. At i = 1, ID 15 differs from
                            // 20 and 20 still exists, so a value for 15 is inserted and i advances
                            // until AxesIDs[i] is 20 again.
                            if (vHandler.AxesIDs.Contains(iPrevAxIDs[idx]))
                            {   // if old ID exists in new axes, there are new axes
                                while (vHandler.AxesIDs[i] != iPrevAxIDs[idx])
                                {
                                    jointVals.Insert(i, vHandler.AxesValues[i]);
                                    collVals.Insert(i, vHandler.AxesValues[i]);
                                    tempJV[i] = vHandler.AxesValues[i];
                                    tempCV[i] = vHandler.AxesValues[i];
                                    i++;
                                }
                            }
                            else
                            {   // if old id does not exist anymore, axes have to be removed
                                // Example: old [10,20,30], new [10,30]. At i = 1, ID 20 is no
                                // longer present, so its entry is removed.
                                jointVals.RemoveAt(i);
                                collVals.RemoveAt(i);
                            }
                        }
                        else
                        {
                            // An unchanged axis keeps the last applied value from the snapshot,
                            // not the value in jointVals.
                            tempJV[i] = oldJointVals[i];
                            if (oldCollVals != null) tempCV[i] = oldCollVals[i];
                        }
                    }
                    // Drops entries beyond the new axis count so both vectors match the scene.
                    if (jointVals.Count > vHandler.AxesIDs.Length)
                    {
                        while (jointVals.Count > vHandler.AxesIDs.Length)
                        {
                            jointVals.RemoveAt(jointVals.Count - 1);
                            collVals.RemoveAt(collVals.Count-1);
                        }
                    }
                    // in the unlikely chance of two consecutive editing with one move command
                    // we need to update the arguments for last collision calc
                    oldJointVals = new float[vHandler.AxesIDs.Length];
                    tempJV.CopyTo(oldJointVals, 0);
                    // The collision snapshot is only rebuilt if it already existed, which requires
                    // an earlier PrmCAE move.
                    if (oldCollVals != null)
                    {
                        oldCollVals = new float[vHandler.AxesIDs.Length];
                        tempCV.CopyTo(oldCollVals, 0);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Stops the worker and releases the scene, always returning true. The wait pumps messages
        /// with Application.DoEvents because the worker reaches the UI through Parent.Invoke, which
        /// blocks until the UI thread runs the callback. Without pumping, a caller on the UI thread
        /// would wait on the worker while the worker waits on it.
        /// </summary>
        public bool Dispose()
        {
            AlnoTo.Channel.ModalInfo.EventMCode -= specOp.ModalInfo_EventMCode;
            if (mEditor != null) DisconnectEditor();
            // Both flags are set so the loop ends at the start of its next cycle.
            StopRequested = true;
            MainFuncRun = false;
            // Polls every 20 ms until the worker clears hMainFunc; if no thread was ever started,
            // the wait is skipped.
            while (hMainFunc != null)
            {
                Thread.Sleep(20);
                Application.DoEvents();
            }
            if (vLoader != null)
            {
                // A user view point is written to ViewPointUser.txt in the current working
                // directory before the loader is disposed.
                if (viewHandler.UserViewPoint)
                {
                    ViewPointNET vPoint = vLoader.GetViewPoint(0);
                    string tst = "ViewPointUser_0_" + vPoint.cameraMatrix + "_200";
                    File.WriteAllText("ViewPointUser.txt", tst);
                }
                vLoader.Dispose();
            }
            if (vHandler != null)
            {
                // The collision event is unsubscribed before the OpenGL context and the window are
                // closed.
                vHandler.CollisionEvent -= CollisionEventHandler;
                vHandler.CloseOGLContext();
                vHandler.CloseWindow();
                vHandler.Dispose();
            }
            // The fields are cleared so later calls such as SetManipMode or FitView find no scene
            // handler and do nothing.
            vHandler = null;
            vLoader = null;
            return true;
        }
    }
}
