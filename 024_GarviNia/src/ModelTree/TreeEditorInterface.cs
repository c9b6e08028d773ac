/*
 * Builds the editor's handlers (tree, editor operations, model commands, collisions, tools,
 * context) from one AsyncCMD, exposes many of their methods as delegate properties and relays
 * their events outward. The constructor creates the handlers, binds the delegates, builds the
 * command collection with undo support and subscribes to events; Init then passes the model data
 * to the command collection and every handler. ModelCMDHandler's CmdExecuted and TreeReloadRequest
 * events drive ReloadTree and AxisReorder, which fire UpdateTreeReq and RefreshSlidersReq to
 * subscribers. A pending tool ID and an axis-refresh flag are set while handling a command and
 * consumed on the next tree reload. The permission level, read from the command collection, gates
 * the machine-editor-only steps.
 */
using System;
using System.Collections.Generic;
using GarviNia.ModelHandling;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using static GarviNia.ModelTree.DataHandling.EditorData;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GLVisualizerNET;
using TelmeDor;
using GarviNia.ModelTree.TreeViewModel;

namespace GarviNia.ModelTree
{
    public class TreeEditorInterface
    {
        //Enums
        [Flags] public enum ePermission { Unknown = 0, User = 1, FullAccess = 2, MachEditor = 4 }
        //Props
        public EditorOperation EdOpH { get; private set; }
        public TreeHandler TreeH { get; private set; }
        public ModelCMDHandler ModelH { get; private set; }
        public CollisionHandler CollH { get; private set; }
        public ToolHandler ToolH { get; private set; }
        public ContextHandler CtxH { get; private set; }
        public EditorMethods EMeths { get; private set; }
        /// <summary>
        /// Cleared while ModelH.Open runs, on Unload and on Dispose; RefreshRun does nothing while
        /// it is false.
        /// </summary>
        public bool ModelLoaded { get; private set; } = false;
        //private fields
        private ModelTreeView _treeView;
        /// <summary>
        /// Supplies the active axis slider and is refreshed by RefreshRun.
        /// </summary>
        private ItemEditor _editorView;
        /// <summary>
        /// Created after the delegate properties; add, insert, delete, undo/redo and the permission
        /// level all go through it.
        /// </summary>
        private CMDCollection _cmd;
        //Private status fields
        private bool RefreshAxisRelated { get; set; } = false;
        /// <summary>
        /// ID of a tool node added by a command under machine-editor permission, or -1 when none is
        /// pending; the next ReloadTree adds a world-coordinate marker and tool for it, then resets
        /// it to -1.
        /// </summary>
        private int ToolAddedOfID { get; set; } = -1;
        //Methods passed to the Editor
        public tAddJointTempNode pAddJointTempNode { get; private set; } = null;
        /// <summary>
        /// Like every p-property, set once in the constructor to a method of EdOpH, TreeH, ToolH,
        /// CollH or of this class.
        /// </summary>
        public tPreviewSelectReference pPreviewSelectReference { get; private set; } = null;
        public tAffirmChanges pAffirmChanges { get; private set; } = null;
        public tCancelChanges pCancelChanges { get; private set; } = null;
        public tSetAdditionData pSetAdditionData { get; private set; } = null;
        public tPreviewSelectSubtreeMeasPoint pPreviewSelectSubtreeMeasPoint { get; private set; } = null;
        public tGetSelectedAxisSlider pGetSelectedAxisSlider { get; private set; } = null;
        public tGetJointData pGetJointData { get; private set; } = null;
        public tGetFileFilter pGetFileFilter { get; private set; } = null;
        public tGetReferenceIsTool pGetReferenceIsTool { get; private set; } = null;
        public tGetRefMatrix pGetRefMatrix { get; private set; } = null;
        public tGetRefCorner pGetRefCorner { get; private set; } = null;
        public tGetMeasFrame pGetMeasFrame { get; private set; } = null;
        public tGetMeasMatrix pGetMeasMatrix { get; private set; } = null;
        public tGetMeasCorner pGetMeasCorner { get; private set; } = null;
        public tGetPathStates pGetPathStates { get; private set; } = null;
        public tGetNode pGetRefNode { get; private set; } = null;
        public tGetToolFrameID pGetToolFrameID { get; private set; } = null;
        public tSetToolRefVisible pSetToolRefVisible { get; private set; } = null;
        public tGetVisualTree pGetVisualTree { get; private set; } = null;
        public tGetNode pGetSelectedNode { get; private set; } = null;
        public tGetPermissionLevel pGetPermissionLevel { get; private set; } = null;
        public tGetNodeByID pGetNodeByID { get; private set; } = null;
        public tMoveMachine pMoveMachine { get; private set; } = null;
        public tActivateTLengthCorr pActivateTLengthCorr { get; private set; } = null;
        public tGetNode pGetVirtualSelected { get; private set; } = null;
        public tGetTreeType pGetTreeType { get; private set; } = null;
        public tGetAllNodeData pGetAllNodeData { get; private set; } = null;
        public tGetEnabledCMDs pGetEnabledCMDs { get; private set; } = null;
        public tUpdateTransformation pUpdateTransformation { get; private set; } = null;
        public tGet<double[]> pGetGlobalCollOffset { get; private set; } = null;
        public tVoid pSetVirtualJoint { get; private set; } = null;
        public tVoid pSetVirtualRB { get; private set; } = null;
        public tVoid pResetVirtual { get; private set; } = null;
        public tSetNodeForPath pSetNodeForPath { get;private set; } = null;
        public tGetCurrentID pGetCurrentID { get; private set; } = null;
        /// <summary>
        /// Shares the tGetNodeByID signature with pGetNodeByID but is bound to
        /// TreeH.GetNodeByAnyID.
        /// </summary>
        public tGetNodeByID pGetNodeByAnyID { get; private set; } = null;
        public tGet<ePath> pGetLatestPath { get; private set; } = null;
        public tGet<int> pGetNumOfTools { get; private set; } = null;
        public tGet<string> pGetFileDefName { get; private set; } = null;

        /// <summary>
        /// Handlers are created first because each delegate below is bound to a handler instance;
        /// Subscribe runs last so every handler and _cmd exist when events are attached.
        /// </summary>
        public TreeEditorInterface(AsyncCMD iCMD, ModelTreeView iTreeView, ItemEditor iEditorView)
        {
            _treeView = iTreeView;
            _editorView = iEditorView;
            // TreeH, EdOpH, ModelH and CollH share the same AsyncCMD; ToolH and CtxH take none.
            TreeH = new TreeHandler(iCMD);
            EdOpH = new EditorOperation(iCMD);
            ModelH = new ModelCMDHandler(iCMD);
            CollH = new CollisionHandler(iCMD);
            ToolH = new ToolHandler();
            CtxH = new ContextHandler();

            //Assign methods
            pAddJointTempNode = new tAddJointTempNode(EdOpH.AddJointTempNode);
            pPreviewSelectReference = new tPreviewSelectReference(EdOpH.PreviewSelectReference);
            pPreviewSelectSubtreeMeasPoint = new tPreviewSelectSubtreeMeasPoint(EdOpH.PreviewSelectSubtreeMeasPoint);
            pGetSelectedAxisSlider = new tGetSelectedAxisSlider(GetSelectedAxisSlider);
            pGetJointData = new tGetJointData(EdOpH.GetJointData);
            pGetReferenceIsTool = new tGetReferenceIsTool(EdOpH.GetReferenceIsTool);
            pGetRefMatrix = new tGetRefMatrix(EdOpH.GetRefMatrix);
            pGetRefCorner = new tGetRefCorner(EdOpH.GetRefCorner);
            pGetRefNode = new tGetNode(EdOpH.GetRefNode);
            pGetMeasFrame = new tGetMeasFrame(EdOpH.GetMeasFrame);
            pGetMeasMatrix = new tGetMeasMatrix(EdOpH.GetMeasMatrix);
            pGetMeasCorner = new tGetMeasCorner(EdOpH.GetMeasCorner);
            pAffirmChanges = new tAffirmChanges(EdOpH.AffirmChanges);
            pCancelChanges = new tCancelChanges(EdOpH.CancelChanges);
            pSetAdditionData = new tSetAdditionData(EdOpH.SetAdditionData);
            pGetFileFilter = new tGetFileFilter(EdOpH.GetFileFilter);
            pGetPathStates = new tGetPathStates(EdOpH.GetPathStates);
            pGetLatestPath = new tGet<ePath>(EdOpH.GetLatestPath);
            pGetFileDefName = new tGet<string>(EdOpH.GetFileDefName);
            pGetTreeType = new tGetTreeType(GetTreeType);
            // TreeHandler
            pGetVisualTree = new tGetVisualTree(TreeH.GetVisualTree);
            pGetSelectedNode = new tGetNode(EdOpH.GetSelectedNode);
            pGetVirtualSelected = new tGetNode(EdOpH.GetVirtualSelected);
            pGetNodeByID = new tGetNodeByID(TreeH.GetNodeByID);
            pGetNodeByAnyID = new tGetNodeByID(TreeH.GetNodeByAnyID);
            pGetAllNodeData = new tGetAllNodeData(TreeH.GetAllNodeData);
            pGetCurrentID = new tGetCurrentID(TreeH.GetCurrentID);
            //ToolHandler
            pGetToolFrameID = new tGetToolFrameID(ToolH.GetToolFrameID);
            pSetToolRefVisible = new tSetToolRefVisible(ToolH.SetToolRefVisible);
            pActivateTLengthCorr = new tActivateTLengthCorr(EdOpH.ActivateTLengthCorr);
            pGetNumOfTools = new tGet<int>(ToolH.GetNumOfTools);
            pGetPermissionLevel = new tGetPermissionLevel(GetPermissionLevel);
            pGetEnabledCMDs = new tGetEnabledCMDs(GetEnabledCMDs);
            pUpdateTransformation = new tUpdateTransformation(TreeH.UpdateTransformation);
            pGetGlobalCollOffset = new tGet<double[]>(CollH.GetGlobalCollOffset);
            pSetVirtualJoint = new tVoid(EdOpH.SetVirtualJoint);
            pSetVirtualRB = new tVoid(EdOpH.SetVirtualRB);
            pResetVirtual = new tVoid(EdOpH.ResetVirtual);
            pSetNodeForPath = new tSetNodeForPath(EdOpH.SetNodeForPath);
            pMoveMachine = new tMoveMachine(EdOpH.MoveMachine);


            //We'll create Command Collection here
            _cmd = new CMDCollection(iCMD,new EditorCMD(),(NeutralMethods)this);
            // Combines this object with the collection's undo methods; its Ask method is handed to
            // the data handlers in Init.
            EMeths = new EditorMethods((NeutralMethods)this, _cmd.UndoMethods);

            Subscribe();
        }
        /// <summary>
        /// The command collection is initialised first, then each data handler with the model data
        /// and EMeths.Ask; CtxH receives only EMeths.
        /// </summary>
        public void Init(ModellingData iModelData)
        {
            //Init Cmd collection
            _cmd.Init(iModelData, (EditorHandlers)this);
            //Init Data handlers
            TreeH.Init(iModelData, EMeths.Ask);
            EdOpH.Init(iModelData, EMeths.Ask);
            ModelH.Init(iModelData, EMeths.Ask);
            CollH.Init(iModelData, EMeths.Ask);
            ToolH.Init(iModelData, EMeths.Ask);
            CtxH.Init(EMeths);
        }

        //Editor GUI Methods
        public bool Save(bool iGenerateSTLName = false) { return ModelH.Save(iGenerateSTLName); }
        /// <summary>
        /// The save methods only forward to ModelH and return its result; iGenerateSTLName defaults
        /// to false.
        /// </summary>
        public bool SaveAs(string iFilePath, bool iGenerateSTLName = false) { return ModelH.SaveAs(iFilePath, iGenerateSTLName); }
        public bool SaveSubtreeAs(string iFilePath,int iSubtreeID, bool iGenerateSTLName = false)
        {
            return ModelH.SaveSubtreeAs(iFilePath,iSubtreeID, iGenerateSTLName);
        }
        /// <summary>
        /// ModelLoaded is set true after ModelH.Open returns, whatever its result. With
        /// machine-editor permission a new tree is loaded from an empty file name and axes are
        /// reordered before the result is checked; the marker and tool steps run only when opening
        /// succeeded.
        /// </summary>
        public bool Open(System.IO.FileInfo iFi)
        {
            ModelLoaded = false;
            bool result = ModelH.Open(iFi);
            ModelLoaded = true;
            
            // Permission is a Flags value compared numerically: MachEditor alone is 4 and passes,
            // User|FullAccess is 3 and fails, and any value carrying the MachEditor bit passes.
            if ((int)GetPermissionLevel() >= (int)ePermission.MachEditor)
            {
                //Load new tree
                TreeHandler.NodeTreeSource source = TreeH.LoadNew("");
                Update(source);
                AxisReorder();
            }

            if (result)
            {
                // CreateWorldCoordMarker may return null, which skips tool loading; otherwise only
                // its first element is passed to ToolH.LoadTools.
                if ((int)GetPermissionLevel() >= (int)ePermission.MachEditor)
                {
                    //Insert marker frame of actual coordinate system under WorldCoordinate system to ToolHandler
                    SortedList<int, int>[] markerPairs = EdOpH.CreateWorldCoordMarker();
                    //Loads data of actual tools and reset selected tool to worldcoordinate
                    if (markerPairs != null) ToolH.LoadTools(markerPairs[0]);
                }
            }
            return result;
        }

        /// <summary>
        /// The tree is reloaded even when opening the subtree fails, and the result is returned
        /// afterwards.
        /// </summary>
        public bool OpenSubtree(string iFileName)
        {
            bool result = ModelH.OpenSubtree(iFileName);
            ReloadTree();
            return result;
        }
        /// <summary>
        /// Both creators call ModelH.CreateSubtree and differ only in the second argument, 0 here
        /// and 1 in CreateUserEditSubtree.
        /// </summary>
        public bool CreateNewSubtree(string iFilePath) { return ModelH.CreateSubtree(iFilePath,0); }
        public bool CreateUserEditSubtree(string iDirectory) { return ModelH.CreateSubtree(iDirectory,1); }
        /// <summary>
        /// Passes the type with -1 and true to the collection's add delegate and returns its int
        /// result; InsertElement does the same through pInsertElement.
        /// </summary>
        public int AddElement(eNodeType iType)
        {
            return _cmd.pAddElement.Invoke(iType, -1, true);
        }
        /// <summary>
        /// Complex additions wrap the type and STL file name in an ElementAdditionData before
        /// invoking the collection delegate.
        /// </summary>
        public int AddComplexElement(eNodeType iType, string iSTLFile)
        {
            ElementAdditionData data = new ElementAdditionData(iType);
            data.SetSTLFile(iSTLFile);
            return _cmd.pAddComplexElement.Invoke(data);
        }
        public int AddSTL(string iFileName)
        {
            return _cmd.pAddSTLFile.Invoke(iFileName);
        }
        public int InsertElement(eNodeType iType)
        {
            return _cmd.pInsertElement.Invoke(iType, -1, true);
        }
        public int InsertComplexElement(eNodeType iType, string iSTLFile)
        {
            ElementAdditionData data = new ElementAdditionData(iType);
            data.SetSTLFile(iSTLFile);
            return _cmd.pInsertComplexElement.Invoke(data);
        }
        public bool DeleteElement()
        {
            return _cmd.pDeleteElement.Invoke();
        }

        /// <summary>
        /// Runs only with machine-editor permission and a loaded model: the machine model is
        /// refreshed in the editor view, collision state is recomputed, then EdOpH.RunOne runs.
        /// </summary>
        public void RefreshRun()
        {
            if ((int)GetPermissionLevel() >= (int)ePermission.MachEditor && ModelLoaded)
            {
                _editorView.Refresh_MachineModel();
                CollH.RefreshCollisionState();
                EdOpH.RunOne();
            }
        }

        /// <summary>
        /// Tree loading for permission levels below MachEditor, e.g. User|FullAccess at 3: the tree
        /// is loaded from the subtree file name, ModelH loads with the tree's visual root ID, then
        /// the tree update fires and sliders are refreshed.
        /// </summary>
        public void LoadModel()
        {
            if ((int)GetPermissionLevel() < (int)ePermission.MachEditor)
            {
                string file = ModelH.GetSubtreeFileName();
                TreeHandler.NodeTreeSource source = TreeH.LoadNew(file);
                ModelH.Load(TreeH.VisualRootNodeID);
                Update(source);
                AxisReorder();
            }
        }

        public void LoadTools(SortedList<int, int> iTNodeXFrameID)
        {
            ToolH.LoadTools(iTNodeXFrameID);
        }

        /// <summary>
        /// Steps run in this order: the tree update event fires, joint data is refreshed if
        /// RefreshAxisRelated was flagged, a pending tool gets a world-coordinate marker whose ID
        /// is registered with ToolH, and collision data is reloaded last. Both pending values are
        /// reset so each change is handled once.
        /// </summary>
        public void ReloadTree()
        {
            TreeHandler.NodeTreeSource source = TreeH.ReloadTree();
            Update(source);
            if (RefreshAxisRelated) { TreeH.RefreshJointData(); RefreshAxisRelated = false; }
            // -1 means no tool is pending; an ID of 0 is skipped as well because the test is
            // greater than 0.
            if (ToolAddedOfID > 0)
            {
                int markerID = EdOpH.AddWorldCoordMarker(ToolAddedOfID);
                ToolH.AddNewTool(ToolAddedOfID, markerID);
                ToolAddedOfID = -1;
            }
            CollH.ReloadCollData();
        }
        public void ResizeTemporaryNodes() { if (TreeH != null) TreeH.ResizeTemporaryNodes(); }
        /// <summary>
        /// Switching the tree mode always triggers a full ReloadTree, including its pending-state
        /// handling.
        /// </summary>
        public void ChangeTree(TreeHandler.eTree iTreeType)
        {
            if (TreeH != null)
            {
                TreeH.ChangeTreeMode(iTreeType);
                ReloadTree();
            }
        }

        /// <summary>
        /// Only clears ModelLoaded, which stops RefreshRun; handlers and subscriptions stay in
        /// place.
        /// </summary>
        public void Unload()
        {
            ModelLoaded = false;
        }

        /// <summary>
        /// Clears ModelLoaded, disposes the editor-operation and tree handlers, clears collision
        /// data, then detaches every event handler attached in Subscribe.
        /// </summary>
        public void Dispose()
        {
            ModelLoaded = false;
            if (EdOpH != null) EdOpH.Dispose();
            if (TreeH != null) TreeH.Dispose();
            if (CollH != null) CollH.Clear();
            Unsubscribe();
        }

        /// <summary>
        /// Undo and redo go through the command collection; its UndoActionExecuted event is
        /// re-raised as this class's UndoActionExecuted.
        /// </summary>
        public void Undo() { _cmd.Undo(); }
        public void Redo() { _cmd.Redo(); }
        public List<string>[] GetUndoRedoList() { return _cmd.GetUndoRedoList(); }

        /// <summary>
        /// Every tree load and reload reaches subscribers through this single UpdateTreeReq call.
        /// </summary>
        private void Update(TreeHandler.NodeTreeSource iSource) 
        {
            //fire even with Node tree source
            EventUpdateTreeReqFire(iSource);
        }
        /// <summary>
        /// Listeners receive EdOpH.EditorAxes before EdOpH.CaptureAxisIDs runs; without EdOpH the
        /// event fires with a null list.
        /// </summary>
        public void RefreshAxisSliders()
        {
            if (EdOpH != null) 
            { 
                EventRefreshSlidersReqFire(EdOpH.EditorAxes);
                EdOpH.CaptureAxisIDs();
            }
            else EventRefreshSlidersReqFire();
        }

        /// <summary>
        /// Read from the command collection on each call, so every permission check uses the
        /// current level.
        /// </summary>
        private ePermission GetPermissionLevel()
        {
            return _cmd.GetPermissionLevel();
        }
        /// <summary>
        /// Returns Undefined when no tree handler exists.
        /// </summary>
        public TreeHandler.eTree GetTreeType()
        {
            if (TreeH != null) return TreeH.TreeMode;
            else return TreeHandler.eTree.Undefined;
        }

        /// <summary>
        /// Bound to pGetSelectedAxisSlider; the editor view supplies its active axis slider.
        /// </summary>
        private SliderData GetSelectedAxisSlider() { return _editorView.GetActiveAxisSlider(); }

        public ModelCMDHandler.EnabledCMDs GetEnabledCMDs() { return ModelH.GetCMDEnable(); }
        /// <summary>
        /// Uses the virtual selection, not the tree selection: returns the node's CustomID when its
        /// reference data marks it as a tool, and -1 otherwise or when nothing is virtually
        /// selected.
        /// </summary>
        public int GetVisibleToolNodeID()
        {
            NodeView nView = pGetVirtualSelected.Invoke();
            if (nView != null && nView.ED.RefData.IsTool) return nView.ED.RefData.Node.CustomID;
            else return -1;
        }

        /// <summary>
        /// With the default -1 it only refreshes sliders and returns true; with a node ID it asks
        /// EdOpH.SetAxisOrder first and refreshes only on success. Example: AxisReorder(7) with
        /// SetAxisOrder returning false returns false and fires no refresh.
        /// </summary>
        private bool AxisReorder(int iNewNodeID = -1)
        {
            //Axis Reorder
            if(iNewNodeID < 0)
            {
                RefreshAxisSliders();
                return true;
            }
            else
            {
                bool result = EdOpH.SetAxisOrder(iNewNodeID);
                if(result) RefreshAxisSliders();
                return result;
            }
        }

        /// <summary>
        /// Stores the node to select on the next reload only while TreeH.SelectNodeOnReload is
        /// below -1. Example: with -2 stored, PrepareSetSelected(5) stores 5; with 3 or -1 stored,
        /// the value is kept.
        /// </summary>
        private void PrepareSetSelected(int iNodeID)
        {
            if (TreeH != null && TreeH.SelectNodeOnReload < -1) TreeH.SelectNodeOnReload = iNodeID;
        }

        /// <summary>
        /// Editor operations, the tree handler and the model handler are informed in that order
        /// before SelectedNodeChanged is raised; the last two receive the node cast to NodeView.
        /// </summary>
        private void TreeView_SelectedTreeItemChanged(object selectedNode)
        {
            EdOpH.SelectedItemChanged(selectedNode);
            TreeH.SelectedNodeChanged((NodeView)selectedNode);
            ModelH.NewSelectedItem((NodeView)selectedNode);
            EventSelectedNodeChangedFire(selectedNode);
        }

        /// <summary>
        /// Ignores its argument and re-reads the virtual selection from EdOpH for both the tree
        /// handler and the outgoing event.
        /// </summary>
        private void EditOp_VirtualChanged(NodeView iNewVirtualSelected)
        {
            TreeH.SelectedNodeChanged(EdOpH.GetVirtualSelected());
            EventVirtualSelectedChangedFire(EdOpH.GetVirtualSelected());
        }
        private void EditOp_RefreshSlidersReq()
        {
            RefreshAxisSliders();
        }

        private void CollHandler_CollisionStateChanged(List<object> changes)
        {
            EventCollisionEventFire(changes);
        }

        /// <summary>
        /// A reload request from ModelH runs the full ReloadTree.
        /// </summary>
        private void CmdHandler_TreeReloadRequest() { ReloadTree(); }
        /// <summary>
        /// Branches are exclusive and checked in order: a typed node that was not added counts as
        /// deleted, any added node comes next, and the SaveAs, RecoverDelete and Open branches are
        /// reached only when Type is None and Added is false.
        /// </summary>
        private void CmdHandler_CmdExecuted(ModelCMDHandler.CmdInfo iInfo)
        {
            if (iInfo.Type != eNodeType.None && !iInfo.Added) //Deleted Node
            {
                AxisReorder();
                // During a save-as the deleted node's reference and measuring points are kept and
                // the selection is not reset.
                if (!ModelH.SaveAsInProgress)
                {
                    EdOpH.DeleteRefAndMeasPts(iInfo.ID);
                    PrepareSetSelected(-1); //Dont Select any node
                }
            }
            else if (iInfo.Added) //Added Node (RecoverDelete, Paste, Add)
            {
                // Axis joints and subtree joints reorder axes now and flag joint data for refresh
                // on the next ReloadTree; a tool added under machine-editor permission is queued
                // in ToolAddedOfID instead.
                if (ModelCMDHandler.IsAxisJoint(iInfo.Type) || iInfo.Type == eNodeType.SubTreeJoint)
                {
                    AxisReorder();
                    RefreshAxisRelated = true;
                }
                else if (iInfo.Type == eNodeType.Tool && (int)GetPermissionLevel() >= (int)ePermission.MachEditor) 
                { 
                    ToolAddedOfID = iInfo.ID; 
                }
                // Every added node becomes the selection for the next reload, provided no
                // selection is already stored.
                PrepareSetSelected(iInfo.ID);
            }
            else if (iInfo.Cmd == ModelCMDHandler.eCmdType.SaveAs)
            {
                // Only sets the tree handler's OpenAfterSaveAs flag; nothing is reloaded here.
                TreeH.OpenAfterSaveAs = true;
            }
            else if (iInfo.Cmd == ModelCMDHandler.eCmdType.RecoverDelete)
            {
                AxisReorder();
                RefreshAxisRelated = true;
                // Recovered data is forwarded only when it is a SortedList<int, int>; other data
                // is ignored, though axes are still reordered and flagged.
                if (iInfo.Data is SortedList<int, int>) TreeH.TreeRecovered((SortedList<int, int>)iInfo.Data);
            }
            else if (iInfo.Cmd == ModelCMDHandler.eCmdType.Open)
            {
                // Opening a model clears the undo history.
                _cmd.ClearUndo();
            }
        }

        private void CMD_UndoActionExecuted(UndoActionArgs iArgs)
        {
            FireUndoActionExecutedEvent(iArgs);
        }

        #region Event and methods
        /// <summary>
        /// Each handler is attached only if its source is not null; Unsubscribe detaches exactly
        /// the same set, so both methods must change together.
        /// </summary>
        private void Subscribe()
        {
            if(_cmd != null)_cmd.UndoActionExecuted += CMD_UndoActionExecuted;
            if(_treeView != null) _treeView.SelectedTreeItemChanged += TreeView_SelectedTreeItemChanged;
            if (EdOpH != null) 
            { 
                EdOpH.VirtualChanged += EditOp_VirtualChanged; 
                EdOpH.RefreshSlidersReq += EditOp_RefreshSlidersReq;
            }
            if(CollH != null) CollH.CollisionStateChanged += CollHandler_CollisionStateChanged;
            if (ModelH != null)
            {
                ModelH.TreeReloadRequest += CmdHandler_TreeReloadRequest;
                ModelH.CmdExecuted += CmdHandler_CmdExecuted;
            }
        }
        private void Unsubscribe()
        {
            if (_cmd != null) _cmd.UndoActionExecuted -= CMD_UndoActionExecuted;
            if (_treeView != null) _treeView.SelectedTreeItemChanged -= TreeView_SelectedTreeItemChanged;
            if (EdOpH != null)
            {
                EdOpH.VirtualChanged -= EditOp_VirtualChanged;
                EdOpH.RefreshSlidersReq -= EditOp_RefreshSlidersReq;
            }
            if (CollH != null) CollH.CollisionStateChanged -= CollHandler_CollisionStateChanged;
            if (ModelH != null)
            {
                ModelH.TreeReloadRequest -= CmdHandler_TreeReloadRequest;
                ModelH.CmdExecuted -= CmdHandler_CmdExecuted;
            }
        }

        /// <summary>
        /// The Fire helpers below use ?.Invoke, so raising an event with no subscribers does
        /// nothing.
        /// </summary>
        public delegate void tSelectedNodeChanged(object iNewSelected);
        public event tSelectedNodeChanged SelectedNodeChanged;
        private void EventSelectedNodeChangedFire(object iNewSelected)
        {
            SelectedNodeChanged?.Invoke(iNewSelected);
        }

        public delegate void tVirtualSelectedChanged(object iNewVirtual);
        public event tVirtualSelectedChanged VirtualSelectedChanged;
        private void EventVirtualSelectedChangedFire(object iNewVirtual)
        {
            VirtualSelectedChanged?.Invoke(iNewVirtual);
        }

        public delegate void tCollisionEvent(List<object> actualState);
        public event tCollisionEvent CollisionEvent;
        private void EventCollisionEventFire(List<object> actualState)
        {
            CollisionEvent?.Invoke(actualState);
        }

        public delegate void tUpdateTreeReq(TreeHandler.NodeTreeSource iSource);
        public event tUpdateTreeReq UpdateTreeReq;
        private void EventUpdateTreeReqFire(TreeHandler.NodeTreeSource iSource)
        {
            UpdateTreeReq?.Invoke(iSource);
        }

        /// <summary>
        /// iPrevAxIDs defaults to null, which is what subscribers receive when EdOpH is missing.
        /// </summary>
        public delegate void tRefreshSlidersReq(List<int> iPrevAxIDs = null);
        public event tRefreshSlidersReq RefreshSlidersReq;
        private void EventRefreshSlidersReqFire(List<int> iPrevAxIDs = null)
        {
            RefreshSlidersReq?.Invoke(iPrevAxIDs);
        }

        /// <summary>
        /// Uses UndoMotor's delegate type and is raised from the command collection's
        /// UndoActionExecuted.
        /// </summary>
        public event UndoMotor.tActionExecuted UndoActionExecuted;

        private void FireUndoActionExecutedEvent(UndoActionArgs iArgs)
        {
            UndoActionExecuted?.Invoke(iArgs);
        }
        #endregion
        //Method Declarations
        public delegate void tActivateTLengthCorr(bool activate);
        /// <summary>
        /// Signatures for the p-properties above; tVoid and tGet&lt;T&gt; serve several
        /// argument-less properties.
        /// </summary>
        public delegate int tAddJointTempNode(NodeView iJtNode);
        public delegate void tPreviewSelectReference(object newReference);
        public delegate void tAffirmChanges(ePath path, int iNodeID = -1);
        public delegate void tCancelChanges(ePath path, int iNodeID = -1);
        public delegate void tSetAdditionData(object newData);
        public delegate void tPreviewSelectSubtreeMeasPoint(object newMeasNode);
        public delegate SliderData tGetSelectedAxisSlider();
        public delegate JointData.JointProps tGetJointData();
        public delegate string tGetFileFilter();
        public delegate bool tGetReferenceIsTool();
        public delegate matH4 tGetRefMatrix();
        public delegate eCorner[] tGetRefCorner();
        public delegate matH4 tGetMeasFrame();
        public delegate matH4 tGetMeasMatrix();
        public delegate eCorner[] tGetMeasCorner();
        public delegate Dictionary<ePath, eSeqState> tGetPathStates();
        public delegate NodeView tGetNode();
        public delegate int tGetToolFrameID(int iNodeID);
        public delegate void tSetToolRefVisible(int iTFrameID = -1);
        public delegate NodeTreeView tGetVisualTree(bool iWithMeasData = false);
        public delegate ePermission tGetPermissionLevel();
        public delegate NodeView tGetNodeByID(int iNodeID);
        public delegate TreeHandler.eTree tGetTreeType();
        public delegate void tMoveMachine(List<float> iAxesValues = null);
        public delegate SortedList<int, TreeHandler.SavedNodeData> tGetAllNodeData();
        public delegate void tVoid();
        public delegate ModelCMDHandler.EnabledCMDs tGetEnabledCMDs();
        public delegate void tUpdateTransformation(int iID, matH4 iTrafoChange);
        public delegate T tGet<T>();
        public delegate void tSetNodeForPath(List<ePath> iPath);
        /// <summary>
        /// Takes an old ID and returns an int; bound to TreeH.GetCurrentID.
        /// </summary>
        public delegate int tGetCurrentID(int iOldID);
    }
}
