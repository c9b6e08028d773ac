/*
 * Holds at most one pending scene command and runs it against a scene handler, a scene loader and
 * a temporary node handler. AddAsyncCMD accepts a new command only when the slot is empty or its
 * command has finished. In editor mode the command runs at once; otherwise it waits for a later
 * Execute call. Results and messages can be read once the command has finished. Commands that can
 * reshape the mechanism are wrapped in SaveBeforeUM and UpdateAfterUM, which keep
 * PATTERN_GEOM_C_AXIS joint transforms and then rebuild the rigid body graph and collision scene.
 * Each command class derives from AsyncCMDBase<T>, which runs DoExecute once and turns exceptions
 * into MSG.
 */
using System;
using System.Collections.Generic;

using ModelFile;

using GLVisualizerNET;
using TreeEditorInterface;

namespace GarviNia.ModelTree.Command
{
    public class AsyncCMD
    {
        #region Fields

        /// <summary>
        /// Returned by GetAsyncCMDMessage while no stored command has finished.
        /// </summary>
        public static readonly string EmptyMSG = string.Empty;


        /// <summary>
        /// The single stored command. A finished command stays here until AddAsyncCMD replaces it,
        /// so its result and message stay readable.
        /// </summary>
        private IAsyncCMD CMD = null;
        public bool CMDIsEmpty => CMD == null;
        /// <summary>
        /// Starts at User; the constructor raises it to MachEditor in editor mode. Afterwards
        /// GrantFullAccess changes it only outside editor mode, and ChangePrmLevel only inside it.
        /// </summary>
        public ePermission PrmLvl { get; private set; } = ePermission.User;
        public bool EditorApp { get; private set; } = false;
        /// <summary>
        /// Placeholder until the constructor replaces it with the given main name.
        /// </summary>
        public Mach MachFiles { get; private set; } = new Mach("");

        /// <summary>
        /// The constructor points these at this instance's own methods. As public fields, any
        /// caller can reassign them.
        /// </summary>
        public tAddAsyncCMD pAddAsyncCMD = null;
        public tIsAsyncCMDFinished pIsAsyncCMDFinished = null;
        public tGetAsyncCMDResult pGetAsyncCMDResult = null;
        public tGetAsyncCMDMessage pGetAsyncCMDMessage = null;

        SceneHandler vHandler = null;
        SceneLoaderNET vLoader = null;
        TempNodeHandler vNode = null;
        /// <summary>
        /// Node transformations keyed by scene ID. SaveBeforeUM fills this and UpdateAfterUM reads
        /// it. SortedList.Add throws on a duplicate ID.
        /// </summary>
        SortedList<int, matH4> TrafoByID = new SortedList<int, matH4>();
        #endregion
        #region Delegates

        /// <summary>
        /// Signatures match AddAsyncCMD, IsAsyncCMDFinished, GetAsyncCMDResult and
        /// GetAsyncCMDMessage, in that order.
        /// </summary>
        public delegate bool tAddAsyncCMD(IAsyncCMD iCMD);
        public delegate bool tIsAsyncCMDFinished();
        public delegate object tGetAsyncCMDResult();
        public delegate string tGetAsyncCMDMessage();
        #endregion

        #region Functions

        public AsyncCMD(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iNode, string iMachMainName, bool iMachEditorApp = false)
        {
            pAddAsyncCMD = AddAsyncCMD;
            pIsAsyncCMDFinished = IsAsyncCMDFinished;
            pGetAsyncCMDResult = GetAsyncCMDResult;
            pGetAsyncCMDMessage = GetAsyncCMDMessage;
            vHandler = iHandler;
            vLoader = iLoader;
            vNode = iNode;
            MachFiles = new Mach(iMachMainName);
            EditorApp = iMachEditorApp;
            if (iMachEditorApp)
                PrmLvl = ePermission.MachEditor;
        }

        /// <summary>
        /// Returns false and keeps the current command while it is unfinished. In editor mode the
        /// new command runs immediately and its success is returned. Otherwise true only means it
        /// was stored, and Execute must be called later.
        /// </summary>
        public bool AddAsyncCMD(IAsyncCMD iCMD)
        {
            if (IsAsyncCMDFinished())
            {
                CMD = iCMD;
                if (EditorApp)
                    return Execute();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// True when no command is stored or the stored one has finished, successfully or not.
        /// </summary>
        public bool IsAsyncCMDFinished()
        {
            return CMD == null ||
                   CMD != null && CMD.IsFinished;
        }

        /// <summary>
        /// Null both while the command is unfinished and when a finished command's result is null,
        /// so null alone does not show which case applies.
        /// </summary>
        public object GetAsyncCMDResult()
        {
            if (CMD != null && CMD.IsFinished)
            {
                return CMD.GetResult();
            }
            else
                return null;
        }

        /// <summary>
        /// Runs the stored command on the calling thread and needs a stored command. A command that
        /// has already finished returns false without rerunning, but the save and restore steps
        /// still run for the three wrapped types.
        /// </summary>
        public bool Execute()
        {
            // These three command types can rebuild the mechanism. Without the save and restore,
            // PATTERN_GEOM_C_AXIS joint nodes would lose their current transformations.
            var needUM = CMD is AsyncCMDUpdateMechanism || CMD is AsyncCMDAddSTLGeometry || CMD is AsyncCMDReplaceSTLGeom;
            if (needUM)
                SaveBeforeUM();
            var retBool = CMD.Execute(vHandler, vLoader, vNode);
            if (needUM)
                UpdateAfterUM();

            return retBool;
        }

        /// <summary>
        /// Runs the given command directly, bypassing the stored slot, so it neither blocks nor
        /// replaces a pending command. The success flag is discarded; when DoExecute throws, Result
        /// is default(T), and only iCMD.Success and iCMD.MSG reveal the failure.
        /// </summary>
        public T SyncExecute<T>(AsyncCMDBase<T> iCMD)
        {
            var needUM = iCMD is AsyncCMDUpdateMechanism || iCMD is AsyncCMDAddSTLGeometry || iCMD is AsyncCMDReplaceSTLGeom;
            if (needUM)
                SaveBeforeUM();
            var succ = iCMD.Execute(vHandler, vLoader, vNode);
            if (needUM)
                UpdateAfterUM();
            return iCMD.Result;
        }

        /// <summary>
        /// Empty until the stored command finishes. After that it holds the exception message on
        /// failure, or an empty string on success.
        /// </summary>
        public string GetAsyncCMDMessage()
        {
            if (CMD != null && CMD.IsFinished)
            {
                return CMD.MSG;
            }
            else
                return EmptyMSG;
        }

        /// <summary>
        /// Only acts outside editor mode, switching between FullAccess and User. In editor mode the
        /// call is silently ignored.
        /// </summary>
        public void GrantFullAccess(bool grant)
        {
            if (!EditorApp)
            {
                if (grant)
                    PrmLvl = ePermission.FullAccess;
                else
                    PrmLvl = ePermission.User;
            }
        }

        /// <summary>
        /// Only acts in editor mode; elsewhere the level is left unchanged without signalling it.
        /// </summary>
        public void ChangePrmLevel(ePermission iNewLvl)
        {
            if (EditorApp)
                PrmLvl = iNewLvl;
        }

        /// <summary>
        /// Returns whether the machine files were actually replaced, which happens only in editor
        /// mode.
        /// </summary>
        public bool SetMachFiles(string iMachFileName)
        {
            if (EditorApp)
                MachFiles = new Mach(iMachFileName);
            return EditorApp;
        }

        /// <summary>
        /// Clears the previous snapshot, then records the current node transformation of each
        /// PATTERN_GEOM_C_AXIS joint, keyed by its scene ID.
        /// </summary>
        private void SaveBeforeUM()
        {
            TrafoByID.Clear();
            var axisJoints = vLoader.GetAllAxisJoint();
            for (int i = 0; i < axisJoints.Length; i++)
            {
                if (axisJoints[i].JOINT_TYPE == AXIS_JOINT_TYPE_NET.PATTERN_GEOM_C_AXIS)
                {
                    var sceneID = axisJoints[i].JOINT_SCENE_ID;
                    TrafoByID.Add(sceneID, vHandler.GetNodeTransformation(sceneID));
                }
            }
        }

        /// <summary>
        /// Re-reads the joint list because the command may have changed it. Each joint whose scene
        /// ID was saved gets its transformation back; saved null matrices are skipped, and the
        /// joint type is not checked again.
        /// </summary>
        private void UpdateAfterUM()
        {
            var axisJoints = vLoader.GetAllAxisJoint();
            for (int i = 0; i < axisJoints.Length; i++)
            {
                if (TrafoByID.ContainsKey(axisJoints[i].JOINT_SCENE_ID))
                {
                    var sceneID = axisJoints[i].JOINT_SCENE_ID;
                    if (TrafoByID[sceneID] != null)
                        vHandler.SetNodeTransformation(sceneID, TrafoByID[sceneID]);
                }
            }
            // The rebuild runs whenever any axis joint exists, even if no transformation was
            // restored.
            if (axisJoints.Length != 0)
            {
                vLoader.RebuildRigidBodyGraph();
                vHandler.RebuildCollisionScene();
            }
        }
        #endregion
    }

    #region Command Classes

    #region BaseClass
    /// <summary>
    /// One-shot command base. Execute runs DoExecute at most once and records Result, Success, MSG
    /// and IsFinished for the owner to read.
    /// </summary>
    public class AsyncCMDBase<T> : IAsyncCMD
    {
        public T Result { get; private set; }
        public bool Success { get; protected set; }
        public bool CmdIsRunning { get; private set; }
        public bool IsFinished { get; private set; }
        public string MSG { get; private set; } = "";

        public object GetResult() => Result;

        /// <summary>
        /// A second call returns false and leaves Result and MSG unchanged. Any exception from
        /// DoExecute is caught. MSG takes its message, Success stays false and Result keeps its
        /// previous value, default(T) on first run.
        /// </summary>
        public bool Execute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            if (IsFinished)
                return false;
            CmdIsRunning = true;
            Success = false;
            try
            {
                Result = DoExecute(vHandler, vLoader, vNode);
                Success = true;
            }
            catch (Exception e)
            {
                MSG = e.Message;
            }
            CmdIsRunning = false;
            // Set on failure as well as success, so a failed command also frees the AsyncCMD slot.
            IsFinished = true;

            return Success;
        }

        /// <summary>
        /// The base version changes nothing in the scene and yields default(T).
        /// </summary>
        protected virtual T DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode) => default(T);
    }
    #endregion

    #region BODE
    public class AsyncCMDAddRigidBody : AsyncCMDBase<int>
    {
        private readonly RIGID_BODY_NET_2 rb;

        public AsyncCMDAddRigidBody(RIGID_BODY_NET_2 iRb)
        {
            rb = iRb;
        }

        /// <summary>
        /// Returns whatever int the loader's AddRigidBody gives back.
        /// </summary>
        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vLoader.AddRigidBody(rb);
        }
    }
    #endregion

    #region JointOperations
    public class AsyncCMDAddFixedJoint : AsyncCMDBase<int>
    {
        private readonly int sceneID;
        private readonly RIGID_BODY_NET_2 link;
        private readonly matH4 jtrafo;
        private readonly bool relativQ;
        private readonly vecH4 rot_center;

        public AsyncCMDAddFixedJoint(int iSceneID, RIGID_BODY_NET_2 iLink, matH4 iJtrafo, bool iRelativQ = true, vecH4 iRot_center = null)
        {
            sceneID = iSceneID;
            link = iLink;
            jtrafo = iJtrafo;
            relativQ = iRelativQ;
            rot_center = iRot_center;
        }

        /// <summary>
        /// With no rotation centre, the loader overload without that argument is used.
        /// </summary>
        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            if (rot_center != null)
                return vLoader.AddFixedJoint(sceneID, link, jtrafo, relativQ, rot_center);
            else
                return vLoader.AddFixedJoint(sceneID, link, jtrafo, relativQ);
        }
    }

    public class AsyncCMDAddTranslationalJoint : AsyncCMDBase<int>
    {
        private readonly int sceneID;
        private readonly RIGID_BODY_NET_2 link;
        private readonly matH4 jtrafo;
        private readonly string jvar;

        public AsyncCMDAddTranslationalJoint(int iSceneID, RIGID_BODY_NET_2 iLink, matH4 iJtrafo, string iJvar)
        {
            sceneID = iSceneID;
            link = iLink;
            jtrafo = iJtrafo;
            jvar = iJvar;
        }

        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vLoader.AddTranslationalJoint(sceneID, link, jtrafo, jvar);
        }
    }

    public class AsyncCMDAddRotationalJoint : AsyncCMDBase<int>
    {
        private readonly int sceneID;
        private readonly RIGID_BODY_NET_2 link;
        private readonly matH4 jtrafo;
        private readonly string jvar;

        public AsyncCMDAddRotationalJoint(int iSceneID, RIGID_BODY_NET_2 iLink, matH4 iJtrafo, string iJvar)
        {
            sceneID = iSceneID;
            link = iLink;
            jtrafo = iJtrafo;
            jvar = iJvar;
        }

        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vLoader.AddRotationalJoint(sceneID, link, jtrafo, jvar);
        }
    }
    #endregion

    #region Geometries
    /// <summary>
    /// Listed in AsyncCMD among the types that trigger the save and restore of axis joint
    /// transforms.
    /// </summary>
    public class AsyncCMDAddSTLGeometry : AsyncCMDBase<bool>
    {
        private readonly int parentID;
        private readonly STL_GEOM_NET_2 stlNET;

        public AsyncCMDAddSTLGeometry(int iParentID, STL_GEOM_NET_2 iSTLNET)
        {
            parentID = iParentID;
            stlNET = iSTLNET;
        }

        /// <summary>
        /// Returns false when the loader has no rigid body for parentID. Otherwise it returns the
        /// rigid body's own AddSTLGeometry result.
        /// </summary>
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            var nodeRB = vLoader.GetRigidBody(parentID);
            if (nodeRB != null)
                return nodeRB.AddSTLGeometry(stlNET);

            return false;
        }
    }
    #endregion
    #region Subtrees
    public class AsyncCMDAddSubtreeJoint : AsyncCMDBase<int>
    {
        private readonly int sceneID;
        private readonly matH4 jtrafo;
        private readonly string scene_path;
        private readonly bool useLightsQ;
        private readonly bool useCamerasQ;

        /// <summary>
        /// Lights and cameras from the loaded scene are excluded unless requested.
        /// </summary>
        public AsyncCMDAddSubtreeJoint(int iSceneID, matH4 iTrafo, string iScenePath, bool iUseLights = false, bool iUseCameras = false)
        {
            sceneID = iSceneID;
            jtrafo = iTrafo;
            scene_path = iScenePath;
            useLightsQ = iUseLights;
            useCamerasQ = iUseCameras;
        }

        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vLoader.AddSubtreeJoint(sceneID, jtrafo, scene_path, useLightsQ, useCamerasQ);
        }
    }
    #endregion
    #region GraphOperations

    public class AsyncCMDReconnectLinkTo : AsyncCMDBase<int>
    {
        private readonly int linkID;
        private readonly int newParentID;
        private readonly matH4 jtrafo;

        public AsyncCMDReconnectLinkTo(int iLinkID, int iNewParentID, matH4 iJtrafo = null)
        {
            linkID = iLinkID;
            newParentID = iNewParentID;
            jtrafo = iJtrafo;
        }

        /// <summary>
        /// A null jtrafo selects the two-argument overload.
        /// </summary>
        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            if (jtrafo != null)
                return vLoader.ReconnectLinkTo(linkID, newParentID, jtrafo);
            else
                return vLoader.ReconnectLinkTo(linkID, newParentID);

        }
    }

    public class AsyncCMDDeleteBranch : AsyncCMDBase<bool>
    {
        private readonly int linkID;

        public AsyncCMDDeleteBranch(int iLinkID)
        {
            linkID = iLinkID;
        }

        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            // Deletion goes through the SceneHandler, not the loader.
            return vHandler.DeleteBranch(linkID);
        }
    }
    #endregion
    #region Scene

    public class AsyncCMDUpdateMechanism : AsyncCMDBase<object>
    {
        public AsyncCMDUpdateMechanism()
        {
        }

        /// <summary>
        /// Has no result; its effect on joint transforms is handled by AsyncCMD's save and restore
        /// around it.
        /// </summary>
        protected override object DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            vLoader.UpdateMechanism();
            return null;
        }
    }

    public class AsyncCMDRebuildRigidBodyGraph : AsyncCMDBase<object>
    {
        public AsyncCMDRebuildRigidBodyGraph()
        {
        }

        protected override object DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            // The same rebuild that UpdateAfterUM performs, available as a standalone command.
            vLoader.RebuildRigidBodyGraph();
            return null;
        }
    }

    public class AsyncCMDRebuildCollisionScene : AsyncCMDBase<object>
    {
        public AsyncCMDRebuildCollisionScene()
        {
        }

        protected override object DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            // Also part of UpdateAfterUM, but available here on its own.
            vHandler.RebuildCollisionScene();
            return null;
        }
    }
    #endregion
    #region Node Settings
    public class AsyncCMDSetNodeTransformation : AsyncCMDBase<bool>
    {
        private readonly int nodeID;
        private readonly matH4 mx;

        public AsyncCMDSetNodeTransformation(int iNodeID, matH4 iMx)
        {
            nodeID = iNodeID;
            mx = iMx;
        }

        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vHandler.SetNodeTransformation(nodeID, mx);
        }
    }

    public class AsyncCMDSetNodeName : AsyncCMDBase<bool>
    {
        private readonly int nodeID;
        private readonly string name;

        public AsyncCMDSetNodeName(int iNodeID, string iName)
        {
            nodeID = iNodeID;
            name = iName;
        }

        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vHandler.SetNodeName(nodeID, name);
        }
    }
    #endregion
    #region Frames
    public class AsyncCMDAddFrame : AsyncCMDBase<int>
    {
        private readonly int linkNodeID;
        private readonly double framesize;

        public AsyncCMDAddFrame(int iLinkNodeID, double iFramesize)
        {
            linkNodeID = iLinkNodeID;
            framesize = iFramesize;
        }

        protected override int DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            // Frame operations go through the TempNodeHandler rather than the scene loader.
            return vNode.AddFrame(linkNodeID, framesize);
        }
    }

    public class AsyncCMDRemoveFrame : AsyncCMDBase<bool>
    {
        private readonly int id;

        public AsyncCMDRemoveFrame(int iID)
        {
            id = iID;
        }

        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vNode.RemoveFrame(id);
        }
    }

    public class AsyncCMDSetFramePlacement : AsyncCMDBase<bool>
    {
        private readonly int id;
        private readonly matH4 mx;

        public AsyncCMDSetFramePlacement(int iID, matH4 iMx)
        {
            id = iID;
            mx = iMx;
        }

        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vNode.SetFramePlacement(id, mx);
        }
    }

    public class AsyncCMDSetFrameSize : AsyncCMDBase<bool>
    {
        private readonly int id;
        private readonly float size;

        public AsyncCMDSetFrameSize(int iID, float iSize)
        {
            id = iID;
            size = iSize;
        }

        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vNode.SetFrameSize(id, size);
        }
    }

    public class AsyncCMDActivateFrameNode : AsyncCMDBase<bool>
    {
        private readonly int id;
        private readonly bool activeQ;

        public AsyncCMDActivateFrameNode(int iID, bool iActiveQ)
        {
            id = iID;
            activeQ = iActiveQ;
        }

        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vNode.ActivateFrameNode(id, activeQ);
        }
    }
    #endregion
    public class AsyncCMDSetRelativNodeTrafoParameters : AsyncCMDBase<bool>
    {
        private readonly int id;
        /// <summary>
        /// Stores the caller's array reference, so changes made to the array before execution are
        /// what the loader receives.
        /// </summary>
        private readonly float[] @params;

        public AsyncCMDSetRelativNodeTrafoParameters(int iID, float[] iParams)
        {
            id = iID;
            @params = iParams;
        }

        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vLoader.SetRelativTrafoParameters(id, @params);
        }
    }


  #endregion
}
