/*
 * Queues at most one scene-editing command at a time and runs it against a shared scene handler,
 * scene loader and temporary node handler. AsyncCMD holds the single command slot. AddAsyncCMD
 * accepts a new command only after the previous one has finished. It runs the command at once when
 * the permission level's numeric value is 4 or more, and otherwise only stores it until Execute is
 * called. Each command derives from AsyncCMDBase<T>, whose Execute calls DoExecute, turns any
 * exception into a message and then marks the command finished, so a finished command is never
 * rerun. Results and messages are read back through AsyncCMD, and only once the held command
 * reports IsFinished.
 */
using GarviNia.ModelTree.DataHandling;
using System;
using System.Collections.Generic;
using GLVisualizerNET;
using static GarviNia.ModelTree.TreeEditorInterface;

namespace GarviNia.ModelTree.Command {
    /// <summary>
    /// Owns one command slot shared by all callers; an empty slot counts as finished, so the first
    /// AddAsyncCMD call is always accepted.
    /// </summary>
    public class AsyncCMD {
        public bool CMDIsEmpty { get{ return CMD == null; } }
        /// <summary>
        /// Holds the pending or last-run command; it is assigned only in AddAsyncCMD, and only when
        /// the previous occupant is null or finished.
        /// </summary>
        private IAsyncCMD CMD = null;
        /// <summary>
        /// Starts as User; the constructor raises it to MachEditor when editor mode is requested,
        /// and GrantFullAccess can change it only while its numeric value is below 4.
        /// </summary>
        public ePermission PrmLvl { get; private set; } = ePermission.User;
        public MachModelFiles MachFiles { get; private set; } = new MachModelFiles();

        #region Lib
        /// <summary>
        /// These delegate fields point at this instance's own methods once the constructor has run,
        /// so the four slot operations can be handed to code that holds only function references.
        /// </summary>
        public tAddAsyncCMD pAddAsyncCMD = null;
        public tIsAsyncCMDFinished pIsAsyncCMDFinished = null;
        public tGetAsyncCMDResult pGetAsyncCMDResult = null;
        public tGetAsyncCMDMessage pGetAsyncCMDMessage = null;
        #endregion

        #region Preparation
        /// <summary>
        /// Returned by GetAsyncCMDMessage whenever there is no finished command to report on.
        /// </summary>
        public static readonly string EmptyMSG = string.Empty;

        private SceneHandler vHandler = null;
        private SceneLoaderNET vLoader = null;
        private TempNodeHandler vNode = null;

        /// <summary>
        /// Scene node transformations keyed by scene ID, filled by SaveBeforeUM and written back by
        /// UpdateAfterUM; SortedList keys are unique, so Add throws ArgumentException if two
        /// geometry-axis joints report the same scene ID.
        /// </summary>
        private readonly SortedList<int, matH4> TrafoByID = new SortedList<int, matH4>();

        /// <summary>
        /// Binds the delegate fields first, then stores the three collaborators that every
        /// command's Execute receives; editor mode can only raise the level, never lower it below
        /// User.
        /// </summary>
        public AsyncCMD(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iNode, string iMachMainName, bool iMachEditorMode = false) {
            pAddAsyncCMD = new tAddAsyncCMD(AddAsyncCMD);
            pIsAsyncCMDFinished = new tIsAsyncCMDFinished(IsAsyncCMDFinished);
            pGetAsyncCMDResult = new tGetAsyncCMDResult(GetAsyncCMDResult);
            pGetAsyncCMDMessage = new tGetAsyncCMDMessage(GetAsyncCMDMessage);

            this.vHandler = iHandler;
            this.vLoader = iLoader;
            this.vNode = iNode;

            MachFiles.MachFileName = iMachMainName;
            if (iMachEditorMode) PrmLvl = ePermission.MachEditor;
        }

        public delegate bool tAddAsyncCMD(IAsyncCMD iCMD);
        /// <summary>
        /// While the current command is unfinished this returns false and leaves the slot
        /// unchanged. Otherwise it replaces the slot. At levels of 4 or more it runs the command
        /// immediately and returns that run's outcome. Below that it returns true without running
        /// anything, leaving Execute to the caller.
        /// </summary>
        public bool AddAsyncCMD(IAsyncCMD iCMD) {
            if (IsAsyncCMDFinished()) {
                this.CMD = iCMD;
                if ((int)PrmLvl >= 4)
                    return Execute();
                else return true;
            } else return false;
        }

        public delegate bool tIsAsyncCMDFinished();
        public bool IsAsyncCMDFinished() {
            // For AsyncCMDBase commands a run that ended in an exception also counts as finished,
            // because IsFinished is set on both paths.
            return CMD == null || (CMD != null && CMD.IsFinished == true);
        }

        public delegate Object tGetAsyncCMDResult();
        public Object GetAsyncCMDResult() {
            // Before the command finishes this yields null, which a caller cannot tell apart from
            // a finished command whose result is null, such as the Object-typed commands below; a
            // failed int command yields a boxed 0.
            if (CMD != null && CMD.IsFinished == true) {
                return CMD.GetResult();
            } else return null;
        }

        /// <summary>
        /// Precondition: the slot holds a command, otherwise CMD.Execute throws
        /// NullReferenceException; an AsyncCMDBase command that already finished returns false
        /// without running again.
        /// </summary>
        public bool Execute() {
            return CMD.Execute(this.vHandler, this.vLoader, this.vNode);
        }

        public delegate String tGetAsyncCMDMessage();
        public String GetAsyncCMDMessage() {
            // MSG is set only when DoExecute threw, so a command that finished successfully
            // reports its initial empty string here.
            if (CMD != null && CMD.IsFinished == true) {
                return CMD.MSG;
            } else return EmptyMSG;
        }

        public void GrantFullAccess(bool grant) {
            // Levels with numeric value 4 or more are left untouched, so the ePermission numbers
            // decide whether a granted FullAccess can later be revoked through this method.
            if ((int)PrmLvl < 4) {
                if (grant) PrmLvl = ePermission.FullAccess; else PrmLvl = ePermission.User;
            }
        }

        #endregion

        /// <summary>
        /// Clears the map first so entries from an earlier save do not survive, then records the
        /// current transformation of every GeometryAxis joint by its scene ID; this must run before
        /// UpdateAfterUM, which only restores what was recorded here.
        /// </summary>
        private void SaveBeforeUM() {
            TrafoByID.Clear();
            AXIS_JOINT_NET[] aj = vLoader.GetAllAxisJoint();
            for(int i = 0;i < aj.Length; i++) {
                if (aj[i].JOINT_TYPE == AXIS_JOINT_TYPE_NET.GeometryAxis) {
                    int sceneID = aj[i].JOINT_SCENE_ID;
                    TrafoByID.Add(sceneID, vHandler.GetNodeTransformation(sceneID));
                }
            }
        }

        /// <summary>
        /// Fetches the joint list again and restores only the scene IDs recorded by the last save,
        /// skipping null entries. Joints added since that save are left alone, and saved IDs that
        /// are no longer listed are ignored. The map is not cleared afterwards, so a second call
        /// writes the same values again.
        /// </summary>
        private void UpdateAfterUM() {
            AXIS_JOINT_NET[] aj = vLoader.GetAllAxisJoint();
            for (int i = 0; i < aj.Length; i++) {
                if(TrafoByID.ContainsKey(aj[i].JOINT_SCENE_ID)) {
                    int sceneID = aj[i].JOINT_SCENE_ID;
                    if(!ReferenceEquals(TrafoByID[sceneID], null))
                        vHandler.SetNodeTransformation(sceneID, TrafoByID[sceneID]);
                }
            }
        }
    }

    /// <summary>
    /// One-shot command: subclasses supply the work in DoExecute, and Execute wraps it with the
    /// running, success and finished flags and the error message.
    /// </summary>
    public class AsyncCMDBase<T> : IAsyncCMD {
        public T Result { get; private set; }
        public bool Success { get; protected set; }
        public bool CmdIsRunning { get; private set; }
        public bool IsFinished { get; private set; }

        public Object GetResult() {
            return Result;
        }

        /// <summary>
        /// Success is reset and CmdIsRunning raised before DoExecute, and IsFinished is set only
        /// afterwards, on both the success and the exception path. On an exception, MSG takes the
        /// exception text, Success stays false and Result keeps its default, for example 0 for the
        /// int commands.
        /// </summary>
        public bool Execute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            // A finished command returns false here even if its first run succeeded, so each
            // instance does its work at most once.
            if (IsFinished) return false;
            this.CmdIsRunning = true;
            this.Success = false;
            try {
                Result = DoExecute(vHandler, vLoader, vNode);
                Success = true;
            } catch(Exception e) {
                MSG = e.Message;
            }
            this.CmdIsRunning = false;
            this.IsFinished = true;
            return Success;
        }

        /// <summary>
        /// The base version does nothing and yields default(T), so a subclass without an override
        /// still finishes with Success true and that default as Result.
        /// </summary>
        protected virtual T DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return default(T);
        }

        public string MSG { get; private set; } = "";
    }

    /// <summary>
    /// Most of the commands below store their constructor arguments in readonly fields and forward
    /// them to one call on the loader, the scene handler or the temporary node handler. For the int
    /// and bool commands, that call's return value becomes Result.
    /// </summary>
    public class AsyncCMDAddRigidBody : AsyncCMDBase<int> {
        private readonly RIGID_BODY_NET_2 rb;

        public AsyncCMDAddRigidBody(RIGID_BODY_NET_2 iRb) {
            rb = iRb;
        }

        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return vLoader.AddRigidBody(rb);
        }
    }
    public class AsyncCMDAddFixedJoint : AsyncCMDBase<int> {
        private readonly int sceneID;
        private readonly RIGID_BODY_NET_2 link;
        private readonly matH4 jtrafo;
        private readonly bool relativQ;
        private readonly vecH4 rot_center;
        public AsyncCMDAddFixedJoint(int iSceneID, RIGID_BODY_NET_2 iLink, matH4 iJtrafo, bool iRelativQ = true, vecH4 iRot_center = null) {
            sceneID = iSceneID;
            link = iLink;
            jtrafo = iJtrafo;
            relativQ = iRelativQ;
            rot_center = iRot_center;
        }

        /// <summary>
        /// A null rotation centre, the constructor's default, selects the loader overload that
        /// takes no centre at all.
        /// </summary>
        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            if (!ReferenceEquals(rot_center, null))
                return vLoader.AddFixedJoint(sceneID, link, jtrafo, relativQ, rot_center);
            else return vLoader.AddFixedJoint(sceneID, link, jtrafo, relativQ);
        }
    }
    public class AsyncCMDAddTranslationalJoint : AsyncCMDBase<int> {
        private readonly int sceneID;
        private readonly RIGID_BODY_NET_2 link;
        private readonly matH4 jtrafo;
        private readonly string jvar;
        public AsyncCMDAddTranslationalJoint(int iSceneID, RIGID_BODY_NET_2 iLink, matH4 iJtrafo, string iJvar) {
            sceneID = iSceneID;
            link = iLink;
            jtrafo = iJtrafo;
            jvar = iJvar;
        }

        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return vLoader.AddTranslationalJoint(sceneID, link, jtrafo, jvar);
        }
    }
    public class AsyncCMDAddRotationalJoint : AsyncCMDBase<int> {
        private readonly int sceneID;
        private readonly RIGID_BODY_NET_2 link;
        private readonly matH4 jtrafo;
        private readonly string jvar;
        public AsyncCMDAddRotationalJoint(int iSceneID, RIGID_BODY_NET_2 iLink, matH4 iJtrafo, string iJvar) {
            sceneID = iSceneID;
            link = iLink;
            jtrafo = iJtrafo;
            jvar = iJvar;
        }

        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return vLoader.AddRotationalJoint(sceneID, link, jtrafo, jvar);
        }
    }
    public class AsyncCMDAddSTLGeometry : AsyncCMDBase<bool> {
        private readonly int parentID;
        private readonly STL_GEOM_NET_2 stlNET;
        public AsyncCMDAddSTLGeometry(int iParentID, STL_GEOM_NET_2 iSTLNET) {
            parentID = iParentID;
            stlNET = iSTLNET;
        }

        /// <summary>
        /// If the loader yields no rigid body for parentID, the null-conditional chain gives false
        /// instead of calling AddSTLGeometry.
        /// </summary>
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(parentID);
            return rb?.AddSTLGeometry(stlNET) ?? false;
        }
    }
    public class AsyncCMDAddSubtreeJoint : AsyncCMDBase<int> {
        private readonly int sceneID;
        private readonly matH4 jtrafo;
        private readonly string scene_path;
        private readonly bool useLightsQ;
        private readonly bool useCamerasQ;
        public AsyncCMDAddSubtreeJoint(int iSceneID, matH4 iTrafo, string iScenePath, bool iUseLights = false, bool iUseCameras = false) {
            sceneID = iSceneID;
            jtrafo = iTrafo;
            scene_path = iScenePath;
            useLightsQ = iUseLights;
            useCamerasQ = iUseCameras;
        }

        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return vLoader.AddSubtreeJoint(sceneID, jtrafo, scene_path, useLightsQ, useCamerasQ);
        }
    }
    public class AsyncCMDReconnectLinkTo : AsyncCMDBase<int> {
        private readonly int linkID;
        private readonly int newParentID;
        private readonly matH4 jtrafo;
        public AsyncCMDReconnectLinkTo(int iLinkID, int iNewParentID, matH4 iJtrafo = null) {
            linkID = iLinkID;
            newParentID = iNewParentID;
            jtrafo = iJtrafo;
        }

        /// <summary>
        /// A null joint transformation, the constructor's default, selects the two-argument loader
        /// overload.
        /// </summary>
        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            if (!ReferenceEquals(jtrafo, null))
                return vLoader.ReconnectLinkTo(linkID, newParentID, jtrafo);
            else return vLoader.ReconnectLinkTo(linkID, newParentID);
        }
    }
    public class AsyncCMDDeleteBranch : AsyncCMDBase<bool> {
        private readonly int linkID;
        public AsyncCMDDeleteBranch(int iLinkID) {
            linkID = iLinkID;
        }

        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            // Deletion goes through the scene handler, not the loader, even though the argument is
            // a link ID.
            return vHandler.DeleteBranch(linkID);
        }
    }
    public class AsyncCMDUpdateMechanism : AsyncCMDBase<Object> {
        public AsyncCMDUpdateMechanism() {
        }

        /// <summary>
        /// Result is always null here, so only Success and MSG tell whether UpdateMechanism threw.
        /// </summary>
        protected override object DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            vLoader.UpdateMechanism();
            return null;
        }
    }
    public class AsyncCMDRebuildRigidBodyGraph : AsyncCMDBase<Object> {
        public AsyncCMDRebuildRigidBodyGraph() {
        }
        protected override object DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            vLoader.RebuildRigidBodyGraph();
            return null;
        }
    }
    public class AsyncCMDRebuildCollisionScene : AsyncCMDBase<Object> {
        public AsyncCMDRebuildCollisionScene() {
        }
        protected override object DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            // As with the other Object-typed commands, success is visible only through Success and
            // MSG.
            vHandler.RebuildCollisionScene();
            return null;
        }
    }
    public class AsyncCMDSetNodeTransformation : AsyncCMDBase<bool> {
        private readonly int nodeID;
        private readonly matH4 mx;
        public AsyncCMDSetNodeTransformation(int iNodeID, matH4 iMx) {
            nodeID = iNodeID;
            mx = iMx;
        }
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return vHandler.SetNodeTransformation(nodeID, mx);
        }
    }
    public class AsyncCMDSetNodeName : AsyncCMDBase<bool> {
        private readonly int nodeID;
        private readonly string name;
        public AsyncCMDSetNodeName(int iNodeID, string iName) {
            nodeID = iNodeID;
            name = iName;
        }
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return vHandler.SetNodeName(nodeID, name);
        }
    }
    public class AsyncCMDSetRelativNodeTrafoParameters : AsyncCMDBase<bool> {
        private readonly int id;
        /// <summary>
        /// The @ prefix lets the C# keyword params serve as a field name.
        /// </summary>
        private readonly float[] @params;
        public AsyncCMDSetRelativNodeTrafoParameters(int iID, float[] iParams) {
            id = iID;
            @params = iParams;
        }
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return vLoader.SetRelativTrafoParameters(id, @params);
        }
    }
    public class AsyncCMDAddFrame : AsyncCMDBase<int> {
        private readonly int linkNodeID;
        private readonly double framesize;
        public AsyncCMDAddFrame(int iLinkNodeID, double iFramesize) {
            linkNodeID = iLinkNodeID;
            framesize = iFramesize;
        }
        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return vNode.AddFrame(linkNodeID, framesize);
        }
    }
    public class AsyncCMDRemoveFrame : AsyncCMDBase<bool> {
        private readonly int id;
        public AsyncCMDRemoveFrame(int iID) {
            id = iID;
        }
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return vNode.RemoveFrame(id);
        }
    }
    public class AsyncCMDSetFramePlacement : AsyncCMDBase<bool> {
        private readonly int id;
        private readonly matH4 mx;
        public AsyncCMDSetFramePlacement(int iID, matH4 iMx) {
            id = iID;
            mx = iMx;
        }
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return vNode.SetFramePlacement(id, mx);
        }
    }
    public class AsyncCMDSetFrameSize : AsyncCMDBase<bool> {
        private readonly int id;
        private readonly float size;
        public AsyncCMDSetFrameSize(int iID, float iSize) {
            id = iID;
            size = iSize;
        }
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return vNode.SetFrameSize(id, size);
        }
    }
    public class AsyncCMDActivateFrameNode : AsyncCMDBase<bool> {
        private readonly int id;
        private readonly bool activeQ;
        public AsyncCMDActivateFrameNode(int iID, bool iActiveQ) {
            id = iID;
            activeQ = iActiveQ;
        }
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            return vNode.ActivateFrameNode(id, activeQ);
        }
    }
    public class AsyncCMDSTLColor : AsyncCMDBase<Object> {
        private readonly STL_GEOM_NET_2 stl;
        private readonly System.Drawing.Color color;
        public AsyncCMDSTLColor(STL_GEOM_NET_2 iSTL, System.Drawing.Color iColor) {
            stl = iSTL;
            color = iColor;
        }
        /// <summary>
        /// Sets the colour directly on the given STL object without using any of the three
        /// collaborators, and Result is null.
        /// </summary>
        protected override object DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            stl.STL_Color = color;
            return null;
        }
    }
    public class AsyncCMDReplaceSTLGeom : AsyncCMDBase<bool> {
        private readonly int parentID;
        private readonly int STL_Shape_ID;
        private readonly STL_GEOM_NET_2 stlNET;
        public AsyncCMDReplaceSTLGeom(int iParentID, int iSTL_Shape_ID, STL_GEOM_NET_2 iSTLNET) {
            parentID = iParentID;
            STL_Shape_ID = iSTL_Shape_ID;
            stlNET = iSTLNET;
        }

        /// <summary>
        /// A missing rigid body for parentID gives false through the null-conditional chain, and
        /// the shape ID picks which geometry on that body is replaced.
        /// </summary>
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) {
            RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(parentID);
            return rb?.ReplaceSTLGeom(STL_Shape_ID, stlNET) ?? false;
        }
    }
}
