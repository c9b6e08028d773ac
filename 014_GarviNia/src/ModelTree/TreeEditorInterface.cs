/*
 * Acts as the single façade between the tree view, the item editor and the model-side handlers.
 * The constructor builds one handler each for tree, editing, model commands, collision, tools,
 * stocks and context menus. It exposes their methods as delegate properties and hands itself to
 * the undo layer. Init must follow with the model data before any handler work. Public operations
 * route through the handlers and then raise this class's events so the view can refresh. Events
 * from the handlers return through the private subscribers, which queue follow-up work such as
 * axis refresh or tool markers until the next ReloadTree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GLVisualizerNET;
using GarviNia.ModelHandling;
using GarviNia.ModelHandling.ModelItems;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.DataHandling.EditorData;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.TreeViewModel.Nodes;

namespace GarviNia.ModelTree
{
	public class TreeEditorInterface
	{
		#region data


		/// <summary>
		/// Supplied by the constructor and may be null; InitCtxMenu and Subscribe/Unsubscribe skip
		/// it in that case.
		/// </summary>
		private ModelTreeView _treeView;
		/// <summary>
		/// Used for the active axis slider and for machine-model refresh in RefreshRun, without a
		/// null check.
		/// </summary>
		private ItemEditor    _editorView;
		/// <summary>
		/// Created in the constructor after the delegate wiring; answers permission and
		/// running-state queries and owns undo/redo.
		/// </summary>
		private UndoCmdInterface _undoCmds;
		/// <summary>
		/// Created in the constructor but only usable after Init hands it the model data;
		/// SetVisible and GetVisible read and write visibility through it.
		/// </summary>
		private ShowHide _showHide;

		#region OPERATORS ========================================================================

		/// <summary>
		/// core node editing operations
		/// </summary>
		public EditorOperation EdOpH { get; private set; }

		/// <summary>
		/// works with tree view's data, translates visual changes into model changes
		/// </summary>
		public TreeHandler TreeH { get; private set; }

		/// <summary>
		/// works with model data, operates with model files or model cmd
		/// </summary>
		public ModelCMDHandler ModelH { get; private set; }

		/// <summary>
		/// works with collision meshes and collision state
		/// </summary>
		public CollisionHandler CollH { get; private set; }

		/// <summary>
		/// works with tool data
		/// </summary>
		public ToolHandler ToolH { get; private set; }

		/// <summary>
		/// Loads stocks after Open at MachEditor level, and adds a stock when ReloadTree finds a
		/// pending StockAddedOfID.
		/// </summary>
		public StockHandler StockH { get; private set; }

		/// <summary>
		/// providing context menu and executing ctx-specific cmds
		/// </summary>
		public ContextHandler CtxH { get; private set; }

		#endregion

		#region VARs

		/// <summary>
		/// Delegates needed methods from Editor to TreeHandler/ModelCmdHandler
		/// </summary>
		public EditorMethods EMeths { get; private set; }
		/// <summary>
		/// False while ModelH.Open runs and after Unload or Dispose; RefreshRun does nothing while
		/// it is false.
		/// </summary>
		public Boolean ModelLoaded { get; private set; } = false;

		#region private

		/// <summary>
		/// Set when an axis-type element is added or a delete is recovered; ReloadTree consumes it
		/// after the tree update so RefreshJointData runs on the rebuilt tree.
		/// </summary>
		private bool RefreshAxisRelated { get; set; } = false;
		/// <summary>
		/// ID > 0 if new tool was added.
		/// It is used for automatic setting of ref visibility for tools
		/// </summary>
		private int ToolAddedOfID { get; set; } = -1;
		/// <summary>
		/// Same rule as ToolAddedOfID but for stocks: set only at MachEditor permission, consumed
		/// and reset to -1 by ReloadTree.
		/// </summary>
		private int StockAddedOfID { get; set; } = -1;
		#endregion

		#endregion

		#region Delegates =========================================================
		/// <summary>
		/// The constructor assigns every delegate property in this region, so the null initialisers
		/// hold only until it runs; most point into the handlers, a few into private methods of
		/// this class.
		/// </summary>
		public tAddJointTempNode        pAddJointTempNode         { get; private set; } = null;
		public tPreviewSelectReference  pPreviewSelectReference   { get; private set; } = null;
		public tAffirmChanges           pAffirmChanges            { get; private set; } = null;
		public tCancelChanges           pCancelChanges            { get; private set; } = null;
		public tSetAdditionData         pSetAdditionData          { get; private set; } = null;
		public tPreviewSelectSubtreeMeasPoint pPreviewSelectSubtreeMeasPoint { get; private set; } = null;
		public tGet<SliderData>         pGetSelectedAxisSlider    { get; private set; } = null;
		public tGetJointData            pGetJointData             { get; private set; } = null;
		public tGet<string>             pGetFileFilter            { get; private set; } = null;

		/// <summary>
		/// Reference and measurement getters below all resolve to EdOpH, so their values follow
		/// that handler's current edit state.
		/// </summary>
		public tGet<bool>                pGetReferenceIsTool      { get; private set; } = null;
		public tGet<matH4>               pGetRefMatrix            { get; private set; } = null;
		public tGet<eCorner[]>           pGetRefCorner            { get; private set; } = null;
		public tGet<matH4>               pGetMeasFrame            { get; private set; } = null;
		public tGet<matH4>               pGetMeasMatrix           { get; private set; } = null;
		public tGet<eCorner[]>           pGetMeasCorner           { get; private set; } = null;
		public tGet<Dictionary<ePath, eSeqState>> pGetPathStates     { get; private set; } = null;
		public tGetAllMenuStates         pGetAllMenuStates        { get; private set; } = null;
		public tGetNode                  pGetRefNode              { get; private set; } = null;
		public tGetToolFrameID           pGetToolFrameID          { get; private set; } = null;
		public tSetToolRefVisible        pSetToolRefVisible       { get; private set; } = null;
		public tGetVisualTree            pGetVisualTree           { get; private set; } = null;
		public tGet<NodeBase>            pGetSelectedNode         { get; private set; } = null;
		public tGet<ePermission>         pGetPermissionLevel      { get; private set; } = null;
		public tGetNodeByID              pGetNodeByID             { get; private set; } = null;
		public tGetNodeContByID          pGetNodeContByID         { get; private set; } = null;
		public tMoveMachine              pMoveMachine             { get; private set; } = null;
		public tActivateTLengthCorr      pActivateTLengthCorr     { get; private set; } = null;
		public tGetNode                  pGetVirtualSelected      { get; private set; } = null;
		public tGet<TreeHandler.eTree>   pGetTreeType             { get; private set; } = null;
		public tGetAllNodeData           pGetAllNodeData          { get; private set; } = null;

		public tGet<ModelCMDHandler.EnabledCMDs> pGetEnabledCMDs { get; private set; } = null;

		public tUpdateTransformation     pUpdateTransformation    { get; private set; } = null;
		public tGet<double>              pGetGlobalCollOffset     { get; private set; } = null;
		public tGetCurrentID             pGetCurrentID            { get; private set; } = null;
		public tGetNodeByID              pGetNodeByAnyID          { get; private set; } = null;

		public tGet<int>                 pGetNumOfTools           { get; private set; } = null;
		public tGet<String>              pGetFileDefName          { get; private set; } = null;
		public tGet<String>              pGetDefaultSubtreeName   { get; private set; } = null;
		public tGet<String>              pGetUserDirectory        { get; private set; } = null;
		public tSetVirtualSelected       pSetVirtualSelected      { get; private set; } = null;
		public tVoid                     pStartMenuPath           { get; private set; } = null;
		/// <summary>
		/// Points at GetVisible, which encodes visibility as 0, ±1 or ±2 rather than a bool.
		/// </summary>
		public tGet<int>                 pGetVisible              { get; private set; } = null;
		/// <summary>
		/// Points at SetVisible; passing -1 as the ID makes it act on the currently selected node.
		/// </summary>
		public tSetVisible               pSetVisible              { get; private set; } = null;


		#endregion
        #endregion

        #region CONST
        #endregion

        #region menhods

        #region Custom

        #endregion

        //---------------------------------------------------------------------------
        //---------------------------------------------------------------------------
        //------------------------- constructors ------------------------------------
        public TreeEditorInterface(AsyncCMD iCMD, ModelTreeView iTreeView, ItemEditor iEditorView)
	    {
	        // The view references are stored before the handlers are created because Subscribe,
	        // run last, hooks their events.
	        _treeView = iTreeView;
	        _editorView = iEditorView;
	        _showHide = new ShowHide();

	        //---- basic handlers ------------------------------------------
		    TreeH = new TreeHandler(iCMD);
		    // Tree, editor, model and collision handlers share the same AsyncCMD; tool, stock and
		    // context handlers take no command object.
		    EdOpH = new EditorOperation(iCMD);
		    ModelH = new ModelCMDHandler(iCMD);
		    CollH = new CollisionHandler(iCMD);
		    ToolH = new ToolHandler();
            StockH = new StockHandler();
            CtxH = new ContextHandler();

		    #region delegates

		    // Wiring the delegates before `this` is passed on below means the undo interface and
		    // EditorMethods receive an instance whose delegate properties are already set.
		    pAddJointTempNode       = EdOpH.AddJointTempNode;
		    pPreviewSelectReference = EdOpH.PreviewSelectReference;
		    pPreviewSelectSubtreeMeasPoint = EdOpH.PreviewSelectSubtreeMeasPoint;

		    // Private methods of this class are exposed here, so the undo and editor layers reach
		    // the item editor and undo interface only through these delegates.
		    pGetSelectedAxisSlider   = GetSelectedAxisSlider;
		    pGetJointData            = EdOpH.GetJointData;
		    
		    pGetReferenceIsTool      = EdOpH.GetReferenceIsTool;
		    pGetRefMatrix            = EdOpH.GetRefMatrix;
		    pGetRefCorner            = EdOpH.GetRefCorner;
		    pGetRefNode              = EdOpH.GetRefNode;
		    pGetMeasFrame            = EdOpH.GetMeasFrame;
		    pGetMeasMatrix           = EdOpH.GetMeasMatrix;
		    pGetMeasCorner           = EdOpH.GetMeasCorner;
		    // AffirmChanges and CancelChanges forward to _undoCmds, which does not exist yet at
		    // this point; until it is created these delegates do nothing.
		    pAffirmChanges           = AffirmChanges;
		    pCancelChanges           = CancelChanges;
		    pSetAdditionData         = EdOpH.SetAdditionData;
		    pGetFileFilter           = EdOpH.GetFileFilter;
			pGetPathStates           = EdOpH.GetPathStates;
			pGetFileDefName          = EdOpH.GetFileDefName;
			pGetAllMenuStates        = EdOpH.GetAllMenuStates;
			pGetTreeType             = GetTreeType;
			pGetVisualTree           = TreeH.GetVisualTree;
		    pGetSelectedNode         = TreeH.GetSelectedNode;
			pGetVirtualSelected      = TreeH.GetVirtualSelected;
		    pGetNodeByID             = TreeH.GetNodeByID;
		    pGetNodeByAnyID          = TreeH.GetNodeByAnyID;
		    pGetAllNodeData          = TreeH.GetAllNodeData;
            pGetCurrentID            = TreeH.GetCurrentID;
            pGetNodeContByID         = TreeH.GetNodeContByID;
            
            pGetToolFrameID          = ToolH.GetToolFrameID;
			pSetToolRefVisible       = ToolH.SetToolRefVisible;
		    pActivateTLengthCorr     = EdOpH.ActivateTLengthCorr;
		    pGetNumOfTools           = ToolH.GetNumOfTools;
		    pGetPermissionLevel      = GetPermissionLevel;
            pGetEnabledCMDs          = GetEnabledCMDs;

            pUpdateTransformation    = TreeH.UpdateTransformation;
			pGetGlobalCollOffset     = CollH.GetGlobalCollOffset;

		    pSetVirtualSelected      = SetVirtualSelected;
		    pStartMenuPath           = StartMenuPath;
		    pGetDefaultSubtreeName   = ModelH.GetDefaultSubtreeName;
		    pGetUserDirectory        = ModelH.GetUserDirectory;

		    pMoveMachine             = EdOpH.MoveMachine;
		    pGetVisible              = GetVisible;
		    pSetVisible              = SetVisible;

            #endregion

            // The instance is cast once and the same reference is given to both the undo interface
            // and EditorMethods.
            NeutralMethods eh = (NeutralMethods)this; // because otherwise there was a recursive definition

		    _undoCmds = new UndoCmdInterface(iCMD, eh);
            // EMeths combines this instance with the undo layer's methods; its Ask member is
            // handed to every handler in Init and its Do member carries out the add, insert and
            // delete operations.
            EMeths = new EditorMethods(eh, _undoCmds.UndoMethods);

            #region subscription

            // Must run after _undoCmds exists, otherwise its null check skips the undo event
            // subscription.
            Subscribe();
		    #endregion
	    }


        //----------------------------------------------------------------
        //------------------------- init ---------------------------------
        public void Init(ModellingData iModelData)
        {
	        // The undo layer is initialised first and receives this instance as EditorHandlers;
	        // permission queries used later in Open and LoadModel go through it.
	        _undoCmds.Init(iModelData, (EditorHandlers)this);
	        _showHide.Init(iModelData);

            // Every model handler receives the same model data and the same EMeths.Ask callback.
            TreeH.Init(iModelData, EMeths.Ask);

            EdOpH.Init(iModelData, EMeths.Ask);

            ModelH.Init(iModelData, EMeths.Ask);

            CollH.Init(iModelData, EMeths.Ask);

            ToolH.Init(iModelData, EMeths.Ask);
            
            StockH.Init(iModelData, EMeths.Ask);

            // The context handler gets the whole EMeths rather than only Ask.
            CtxH.Init(EMeths);
            // Runs after CtxH.Init so the tree view is given the menu CtxH holds after
            // initialisation.
            InitCtxMenu();
        }

        //---------------------------------------------------------------
        //------------------------- save --------------------------------
        public bool Save(bool iGenerateSTLName = false)
	    {
		    // The default false for iGenerateSTLName is passed straight through;
		    // TreeView_OperationReq uses this default.
		    return ModelH.Save(iGenerateSTLName);
	    }

        //---------------------------------------------------------------
        //------------------------- save as -----------------------------
        public bool SaveAs(string iFilePath, bool iGenerateSTLName = false)
        {
            var success = ModelH.SaveAs(iFilePath, iGenerateSTLName);
	        // Below MachEditor permission a successful save-as reloads the model from the subtree
	        // files. For example, with FullAccess (2) < MachEditor (4) LoadModel runs, while a
	        // failed save leaves the tree as it was.
	        if (success && GetPermissionLevel() < ePermission.MachEditor)
		        LoadModel();
	        
            return success;
        }

        //---------------------------------------------------------------
        //--------------------- save subtree as -------------------------
        public bool SaveSubtreeAs(string iFilePath, int iSubtreeID, bool iGenerateSTLName = false)
        {
            // Unlike SaveAs, this does not reload the model afterwards.
            return ModelH.SaveSubtreeAs(iFilePath, iSubtreeID, iGenerateSTLName);
        }

        //----------------------------------------------------------------
        //------------------------- open ---------------------------------
        public bool Open(System.IO.FileInfo iFi)
	    {
            // Cleared so RefreshRun ignores ticks while the file is read; it is set true again
            // afterwards even if opening failed.
            ModelLoaded = false; // preventing some events while loading model
		    // Resets the context handler before the new model replaces the old tree.
		    CtxH.Reset();
		    var success = ModelH.Open(iFi);
            ModelLoaded = true;

            // At MachEditor level the tree is built empty from "" instead of from subtree files;
            // otherwise LoadModel builds it.
            if (GetPermissionLevel() >= ePermission.MachEditor)
            {
	            // new empty model
	            var src = TreeH.LoadNew("");
	            // Update raises UpdateTreeReq and AxisReorder with no argument only refreshes the
	            // sliders.
	            Update(src);
	            AxisReorder();
            }
            else
				LoadModel();

            // load tools after model is loaded...
		    if (success && GetPermissionLevel() >= ePermission.MachEditor)
		    {
				// Tools and stocks are attached only after the tree exists: the first returned ID
				// anchors the tools, the second the stocks; a null result skips both.
				var nodeIDs = EdOpH.CreateWorldCoordMarker();
				if (nodeIDs != null)
				{
					ToolH.LoadTools(nodeIDs[0]);
					StockH.LoadStocks(nodeIDs[1]);
				}
			}
		    
		    return success;
	    }


        //=== operations ============

        public bool OpenSubtree(string iFileName)
        {
	        // The tree is reloaded whether or not opening the subtree succeeded.
	        var success = ModelH.OpenSubtree(iFileName);
	        ReloadTree();
	        return success;
        }

        /// <summary>
        /// Differs from CreateUserEditSubtree only in the second argument passed to
        /// ModelH.CreateSubtree.
        /// </summary>
        public bool CreateNewSubtree(string iFilePath)
        {
            return ModelH.CreateSubtree(iFilePath, 0);
        }

        public bool CreateUserEditSubtree(string iDirectory)
	    {
		    return ModelH.CreateSubtree(iDirectory, 1);
	    }

	    /// <summary>
	    /// The virtual selection is set for an Add operation before EMeths.Do performs the
	    /// addition, so the new element is placed relative to it; the returned value is the new
	    /// node's ID.
	    /// </summary>
	    public int AddElement(eAddType iType)
		{
		    TreeH.SetVirtualSelected(eNodeOp.Add);

		    var newNodeID = EMeths.Do.pAddElement(iType, -1, true);
		    return newNodeID;
		}

		/// <summary>
		/// Wraps the STL file in an ElementAdditionData for the given type and routes it through
		/// the complex-add path with the same Add virtual selection.
		/// </summary>
		public int AddComplexElement
		(
			eAddType iType,
			string iSTLFile  
		)
		{
			TreeH.SetVirtualSelected(eNodeOp.Add);

			var addStruct = new ElementAdditionData(iType);
			addStruct.SetSTLFile(iSTLFile);

			var newNodeID = EMeths.Do.pAddComplexElement(addStruct);

			return newNodeID;
		}

        /// <summary>
        /// Same pattern as AddElement, but EMeths.Do receives only the STL file name.
        /// </summary>
        public int AddSTL(string iFileName)
        {
	        TreeH.SetVirtualSelected(eNodeOp.Add);
            var newNodeID = EMeths.Do.pAddSTLFile(iFileName);
	        return newNodeID;
        }

		/// <summary>
		/// Insert uses the MoveDelInsert virtual selection instead of Add, which is the only
		/// difference from AddElement on this side.
		/// </summary>
		public int InsertElement(eAddType iType)
		{
			TreeH.SetVirtualSelected(eNodeOp.MoveDelInsert);

			var newNodeID = EMeths.Do.pInsertElement(iType, -1, true);
			return newNodeID;
		}

		/// <summary>
		/// Same as AddComplexElement but with the MoveDelInsert virtual selection and the insert
		/// path.
		/// </summary>
		public int InsertComplexElement(eAddType iType, string iSTLFile)
		{
			TreeH.SetVirtualSelected(eNodeOp.MoveDelInsert);

			var addStruct = new ElementAdditionData(iType);
			addStruct.SetSTLFile(iSTLFile);

			var newNodeID = EMeths.Do.pInsertComplexElement(addStruct);

			return newNodeID;
		}

	    /// <summary>
	    /// Also reached from TreeView_OperationReq when the tree view requests Remove.
	    /// </summary>
	    public bool DeleteElement()
	    {
		    TreeH.SetVirtualSelected(eNodeOp.MoveDelInsert);

		    return EMeths.Do.pDeleteElement();
	    }

	    /// <summary>
	    /// Runs one step only while the editor app is running and a model is loaded: refresh the
	    /// machine model view, then the collision state, then one EdOpH step.
	    /// </summary>
	    public void RefreshRun()
	    {
		    if (_undoCmds.GetEditorAppRunning() && ModelLoaded)
		    {
			    _editorView.Refresh_MachineModel();
			    CollH.RefreshCollisionState();
			    EdOpH.RunOne();
		    }
	    }

	    /// <summary>
	    /// Called after Loading Model.
	    /// </summary>
	    public void LoadModel()
        {
	        // At MachEditor level this is a no-op, so ReloadModel and the non-editor branches of
	        // Open and SaveAs are the only callers that build the tree here.
	        if (GetPermissionLevel() < ePermission.MachEditor)
	        {
		        var stlFileNames = ModelH.GetSubtreeFileName();
		        // The tree is built first because ModelH.Load needs the root ID of the freshly
		        // built visual tree.
		        var src = TreeH.LoadNew(stlFileNames);
		        ModelH.Load(TreeH.VisualRootNodeID);
		        Update(src);
		        AxisReorder();
	        }
		}

        /// <summary>
        /// load the inited tools
        /// </summary>
        /// <param name="iTNodeXFrameID"></param>
        public void LoadTools(SortedList<int, int> iTNodeXFrameID)
        {
	        ToolH.LoadTools(iTNodeXFrameID);
        }


        /// <summary>
        /// A null source means nothing was rebuilt; the deferred axis, tool, stock and collision
        /// work stays pending until a later reload returns a source.
        /// </summary>
        public void ReloadTree()
	    {
		    var src = TreeH.ReloadTree();
		    if (src != null)
		    {
				Update(src);
			    if (RefreshAxisRelated)
			    {
				    // Runs after Update so joint data refers to the nodes of the rebuilt tree,
				    // then clears the flag so it runs once per request.
				    TreeH.RefreshJointData();
				    RefreshAxisRelated = false;
			    }
			    
			    // Only IDs above zero count as pending; after a marker node is created and paired
			    // with the tool, the ID is reset to -1 so the next reload does not add it twice.
			    if (ToolAddedOfID > 0)
				{
					var markerNodeID = EdOpH.AddWorldCoordMarker(ToolAddedOfID);
					ToolH.AddNewTool(ToolAddedOfID, markerNodeID);
					ToolAddedOfID = -1;
				}

			    if (StockAddedOfID > 0)
			    {
				    // add new stock pair
				    var markerNodeID = EdOpH.AddWorldCoordMarker(StockAddedOfID);
				    StockH.AddNewStock(StockAddedOfID, markerNodeID);
					StockAddedOfID = -1;
			    }

			    // Collision data is reloaded last, after tools and stocks have their marker nodes.
			    CollH.ReloadCollData();
		    }

	    }

	    public void ReloadModel()
	    {
		    // The flag is set before LoadModel, which rebuilds the tree only below MachEditor
		    // permission.
		    TreeH.OpenAfterSaveAs = true;
		    LoadModel();
        }


        /// <summary>
        /// It should be called when editor shortcut becomes activated, because the refresh context menus structures needs activated context. For deactivated editor shortcut, it is not necessary.
        /// </summary>
        public void ResizeTemporaryNodes()
        {
	        // TreeH is set in the constructor, so this guard matters only for an instance whose
	        // construction did not complete.
	        if (TreeH != null)
		        TreeH.ResizeTemporaryNodes();
        }


        public void ChangeTree(TreeHandler.eTree iTreeType)
	    {
		    if (TreeH != null)
		    {
			    // Switching the mode alone does not redraw; ReloadTree rebuilds and fires
			    // UpdateTreeReq for the new mode.
			    TreeH.ChangeTreeMode(iTreeType);
			    ReloadTree();
		    }
	    }

	    public void Unload()
	    {
		    // Only clears the loaded flag; handlers and subscriptions stay in place, unlike
		    // Dispose.
		    ModelLoaded = false;
	    }

	    public void Dispose()
	    {
            // Cleared first so RefreshRun stops before the handlers are disposed.
            ModelLoaded = false;
		    if (EdOpH != null)
			    EdOpH.Dispose();

			if (TreeH != null)
				TreeH.Dispose();

			if (CollH != null)
				CollH.Clear();

		    // Undoes every subscription made in the constructor, including this class's
		    // ElementAdded link to CollH.
		    Unsubscribe();
	    }

        //-------------------------------------------------------
        //----------------- undo/redo ---------------------------
	    public void Undo()
        {
	        _undoCmds.Undo();
        }
        public void Redo()
        {
	        _undoCmds.Redo();
        }

	    /// <summary>
	    /// Returns what the undo interface's GetUndoRedoName supplies, unchanged.
	    /// </summary>
	    public List<string>[] GetUndoRedoList()
	    {
		    return _undoCmds.GetUndoRedoName();
	    }

	    #region update report

	    /// <summary>
	    /// Single point where UpdateTreeReq is raised, used after every tree build or reload.
	    /// </summary>
	    void Update(TreeHandler.NodeTreeSource iSource)
        {
            EventUpdateTreeReqFire(iSource);
        }

	    #endregion

	    #region Axes Data handling

	    public void RefreshAxisSliders()
	    {
		    if (EdOpH != null)
		    {
			    // The event fires before CaptureAxisIDs, so subscribers receive EdOpH.EditorAxes
			    // as the previous-axis-ID argument before the current IDs are captured.
			    EventRefreshSlidersReqFire(EdOpH.EditorAxes);
			    EdOpH.CaptureAxisIDs();
		    }
			else
				EventRefreshSlidersReqFire(null);
	    }

		#endregion

		//-------------------------------------------------------
		//----------------- context menu ------------------------
		#region Context menu


		void InitCtxMenu()
	    {
		    // Assigns the menu only when a tree view was supplied to the constructor.
		    if (_treeView != null)
		    {
			    _treeView.CtxMenu = CtxH.CtxMenu;
		    }
	    }

		#endregion

		//-----
		private ePermission GetPermissionLevel()
	    {
		    // ePermission values compare numerically (User 1, FullAccess 2, MachEditor 4), so
		    // callers use < and >= on the result.
		    return _undoCmds.GetPermissionLevel();
	    }

	    public TreeHandler.eTree GetTreeType()
	    {
		    // Undefined is returned only if TreeH was never created.
		    if (TreeH != null)
			    return TreeH.TreeMode;
		    else
			    return TreeHandler.eTree.Undefined;
	    }

		private SliderData GetSelectedAxisSlider()
	    {
		    return _editorView.GetActiveAxisSlider();
	    }

        public ModelCMDHandler.EnabledCMDs GetEnabledCMDs()
        {
	        var enabledCMDs = ModelH.GetCMDEnable();
	        return enabledCMDs;
        }

        /// <summary>
        /// Exposed through pAffirmChanges; the null check covers calls made before the undo
        /// interface exists.
        /// </summary>
        private void AffirmChanges(ePath iPath, int iNodeID)
        {
	        if (_undoCmds != null) _undoCmds.AffirmChanges(iPath, iNodeID);
        }

        private void CancelChanges(ePath iPath, int iNodeID)
        {
	        if (_undoCmds != null) _undoCmds.CancelChanges(iPath, iNodeID);
        }

        /// <summary>
        /// Setting the virtual selection also starts a menu path in the undo interface; exposed as
        /// pSetVirtualSelected.
        /// </summary>
        private void SetVirtualSelected(int iNodeID)
        {
	        TreeH.SetVirtualSelected(iNodeID);
	        StartMenuPath();
        }

        private void StartMenuPath()
        {
	        _undoCmds.StartOnMenuPath();
        }

        #region visible

        private void SetVisible(bool iVisible, bool iChildren, int iID = -1)
		{
			// -1 means use the selected node's Visible node; if nothing is selected or it has no
			// such node, iID stays -1 and is passed on as is.
			if (iID == -1)
			{
				var selected = pGetSelectedNode();
				if (selected != null)
				{
					var visibleNode = selected.GetNode(eNodeOp.Visible);
					if (visibleNode != null)
						iID = visibleNode.CustomID;
				}
			}

	        // With iChildren the show-hide layer gets the single root ID; otherwise every node in
	        // the container found by that ID is collected and passed as an ID array.
	        if (iChildren)
		        _showHide.ShowItems(iID, iVisible);
	        else
	        {
		        var selected = pGetNodeContByID(iID);
		        if (selected != null)
		        {
			        var visibleNodes = selected.GetAllNode();
			        if (visibleNodes != null)
			        {
				        // The IDs keep the order returned by GetAllNode.
				        var ids = new int[visibleNodes.Length];
				        for (int i = 0; i < visibleNodes.Length; i++)
				        {
					        ids[i] = visibleNodes[i].CustomID;
				        }

				        _showHide.ShowItems(ids, iVisible);
			        }
		        }
	        }

	        // Temporary nodes are updated only when showing; hiding leaves them as they are.
	        if (iVisible)
	        {
		        TreeH.SetTempNodeVisibility(iID);
	        }
		}


		/// <summary>
		/// Returns 2 if the selected node's Visible node is visible and 1 if hidden, negated for
		/// RigidBodyLinkNoSTL nodes (-2 or -1); 0 means no selection or no Visible node.
		/// </summary>
		private int GetVisible()
		{
			var selected = pGetSelectedNode();
			if (selected != null)
			{
				var visibleNode = selected.GetNode(eNodeOp.Visible);
				if (visibleNode != null)
				{
					var vis = _showHide.IsVisible(visibleNode.CustomID, true) ? 2 : 1;
					if (visibleNode.NType == eNodeType.RigidBodyLinkNoSTL)
						vis *= -1;
					return vis;
				}
			}

			return 0;
		}

	    public int GetVisibleToolNodeID()
	    {
		    // Returns the reference node's CustomID when the virtual selection refers to a tool,
		    // otherwise -1.
		    var virtualNode = pGetVirtualSelected();
		    if (virtualNode != null && virtualNode.ED.RefData.IsTool)
			    return virtualNode.ED.RefData.Node.CustomID;
		    else
			    return -1;
	    }

	    public void ShowHideChanged(SortedList<int, bool> iShowHideRootChanges)
	    {
		    // Null or empty input is ignored; otherwise keys and values are split into parallel
		    // arrays in the list's key order, so index i of both arrays describes the same root.
		    if (iShowHideRootChanges != null && iShowHideRootChanges.Count > 0)
				ShowHideChanged(iShowHideRootChanges.Keys.ToArray(), iShowHideRootChanges.Values.ToArray());
	    }

	    public void ShowHideChanged(int[] iShowHideRootID, bool[] iShow)
	    {
		    if (TreeH != null) {
			    // The tree is reloaded only if TreeH reports that the change affected it.
			    bool changed =  TreeH.ShowHideItemChanged(iShowHideRootID, iShow);
			    if (changed)
				    ReloadTree();
			}
	    }

		#endregion

		/// <summary>
		/// A negative ID, the default, only refreshes the sliders and reports true; a real ID first
		/// reorders the axes and refreshes the sliders only if that succeeds.
		/// </summary>
		private bool AxisReorder(int iNewNodeID = -1)
	    {
		    if (iNewNodeID < 0)
		    {
				RefreshAxisSliders();
				return true;
		    }
		    else
		    {
				var success = EdOpH.SetAxisOrder(iNewNodeID);
				if (success)
					RefreshAxisSliders();
				return success;
		    }
	    }

	    #region private handler

	    /// <summary>
	    /// assume selected node set to -3, because after reload is selection selected. But if something from outside changed set of editable object, the last one(in virtual editor) have been canceled and this one should be selected
	    /// </summary>
	    /// <param name="iNodeID"></param>
	    private void PrepareSetSelected(int iNodeID)
	    {
		    // Only a pending value below -1 is replaced. For example, with SelectNodeOnReload at
		    // -3, a call with 42 sets it to 42; a later call with 7 leaves 42, and a call with -1
		    // replaces -3 by -1.
		    if (TreeH != null)
		    {
				if (TreeH.SelectNodeOnReload < -1)
					TreeH.SelectNodeOnReload = iNodeID;
		    }
	    }

        #region subscr

        private void TreeView_SelectedTreeItemChanged(NodeBase selectedNode)
	    {
		    // TreeH is told first, so the virtual selection read through pGetVirtualSelected below
		    // reflects this selection change.
		    TreeH.SelectedNodeChanged(selectedNode); // for selection handling in TreeHandler
		    EdOpH.SelectedItemChanged(pGetVirtualSelected()); // for possible selection change hidden in virtual node operation
		    ModelH.NewSelectedItem(selectedNode); // for lib cmd handling
		    ModelH.NewSelectedVirtual(pGetVirtualSelected()); // for lib cmd handling
		    CtxH.SelectedNodeChanged(selectedNode);

			#region fire for ease

			// External events fire last, after every handler has seen the new selection.
			EventSelectedNodeChangedFire(selectedNode);
            EventVirtualSelectedChangedFire(pGetVirtualSelected());
		    #endregion
        }

        private void TreeView_OperationReq(ModelCMDHandler.eCmdType iCmdType)
        {
	        // Only Save and Remove cause work here; the other command types end in empty cases.
	        switch (iCmdType)
	        {
		        case (ModelCMDHandler.eCmdType.Save):
			        Save();
			        break;
		        case (ModelCMDHandler.eCmdType.SaveAs):
					break;
		        case (ModelCMDHandler.eCmdType.Open):
					break;
		        case (ModelCMDHandler.eCmdType.Add):
					break;
		        case (ModelCMDHandler.eCmdType.Insert):
					break;
		        case (ModelCMDHandler.eCmdType.Replace):
					break;
		        case (ModelCMDHandler.eCmdType.Move):
					break;
		        case (ModelCMDHandler.eCmdType.Remove):
			        DeleteElement();
			        break;
		        case (ModelCMDHandler.eCmdType.RecoverDelete):
					break;
		        case (ModelCMDHandler.eCmdType.Unknown):
					break;
	        }
        }

        // different in that that selected can be marked virtual too.
        void Node_VirtualChanged(NodeView iNewVirtualSelected)
        {
	        // Unlike a tree selection change, only the edit and model handlers learn of it; TreeH
	        // and CtxH are not told.
	        EdOpH.SelectedItemChanged(iNewVirtualSelected); // for possible selection change hidden in virtual node operation
	        ModelH.NewSelectedVirtual(iNewVirtualSelected); // for lib cmd handling

			EventVirtualSelectedChangedFire(iNewVirtualSelected);
        }

        // request from edit points
        private void EditOp_RefreshSlidersReq()
        {
			// Edit-point requests are answered by firing this class's RefreshSlidersReq with the
			// current axes.
			RefreshAxisSliders();
		}

        private void CollHandler_CollisionStateChanged(List<object> changes)
        {
	        // Collision changes are passed on unchanged to CollisionEvent subscribers.
	        EventCollisionEventFire(changes);
        }

        private void CmdHandler_TreeReloadRequest()
        {
	        // Model-side reload requests go through ReloadTree so pending tool, stock and axis
	        // work is done with them.
	        ReloadTree();
        }

        private void CmdHandler_CmdExecuted(ModelCMDHandler.CmdInfo iInfo)
        {
	        // A result with an element type that was not added is a removal: axes are reordered,
	        // and unless a save-as is running, the element's reference and measurement points are
	        // removed and the pending selection becomes -1.
	        if (iInfo.Type != eAddType.None && !iInfo.Added)
            {
                //remove
		        AxisReorder();
		        if (!ModelH.SaveAsInProgress)
		        {
			        EdOpH.DeleteRefAndMeasPts(iInfo.ID);
			        PrepareSetSelected(-1);
		        }
            }
            else
            {
                if (iInfo.Added)
                {
	                // Axis-type additions only mark joint data for refresh; the actual refresh
	                // waits for ReloadTree, once the new nodes exist in the tree.
	                if (ModelCMDHandler.IsAxisJoint(iInfo.Type) || iInfo.Type == eAddType.SubTreeJoint || iInfo.Type == eAddType.LinearAxis || iInfo.Type == eAddType.RotaryAxis)
	                {
		                AxisReorder();
						RefreshAxisRelated = true; // because RefreshJointData heve to called after the tree inited, because the nodes should be found
	                }
	                else if (iInfo.Type == eAddType.Tool && GetPermissionLevel() >= ePermission.MachEditor)
	                {
		                // Tool and stock additions are remembered only at MachEditor permission;
		                // ReloadTree then creates their world-coordinate markers.
		                ToolAddedOfID = iInfo.ID;
	                }
	                else if (iInfo.Type == eAddType.Stock  && GetPermissionLevel() >= ePermission.MachEditor)
	                {
		                StockAddedOfID = iInfo.ID;
	                }

	                // The new element becomes the pending selection for the next reload, then
	                // ElementAdded fires with its ID.
	                PrepareSetSelected(iInfo.ID);
					FireElementAddedEvent(iInfo.ID); // collision handler creates new mesh
                }
                else if (iInfo.Cmd == ModelCMDHandler.eCmdType.SaveAs)
                {
	                // Only sets the flag; no reload happens here.
	                TreeH.OpenAfterSaveAs = true;
                }
                else if (iInfo.Cmd == ModelCMDHandler.eCmdType.RecoverDelete)
                {
	                // axis reorder, because tree deleted nodes in tree. It should atone refreshing sliders too because parents should be found among the axis correctly
	                AxisReorder();
					RefreshAxisRelated = true;
	                // Recovered node data is passed to TreeH only when it is a SortedList<int,
	                // int>; ElementAdded then fires with the default -1.
	                if (iInfo.Data is SortedList<int, int>)
		                TreeH.TreeRecovered((SortedList<int, int>)iInfo.Data);
					FireElementAddedEvent(); // collision handler creates all mesh
				}
                else if (iInfo.Cmd == ModelCMDHandler.eCmdType.Open)
                {
					// clear undos, editor meshes are not created yet...
	                _undoCmds.Clear();
					// After an open the undo history is cleared before ElementAdded fires with -1.
					FireElementAddedEvent(); // collision handler creates all mesh
	            }
            }
        }

        private void CMD_UndoActionExecuted(UndoActionArgs iArgs)
        {
			FireUndoActionExecutedEvent(iArgs);
        }
		#endregion

		private void Subscribe()
	    {
		    // Every subscription here has a matching removal in Unsubscribe, called from Dispose.
		    if (_undoCmds != null) _undoCmds.UndoActionExecuted += CMD_UndoActionExecuted;

		    if (_treeView != null)
		    {
			    _treeView.SelectedTreeItemChanged += TreeView_SelectedTreeItemChanged;
			    _treeView.OperationReq += TreeView_OperationReq;
		    }

		    if (EdOpH != null)
		    {
			    EdOpH.RefreshSlidersReq += EditOp_RefreshSlidersReq;
		    }

		    if (CollH != null)
		    {
			    CollH.CollisionStateChanged += CollHandler_CollisionStateChanged;
			    // This class's own ElementAdded event feeds the collision handler, so
			    // FireElementAddedEvent drives mesh creation there.
			    ElementAdded += CollH.Interface_ElementAdded;
		    }

		    if (ModelH != null)
		    {
			    ModelH.TreeReloadRequest += CmdHandler_TreeReloadRequest;
			    ModelH.CmdExecuted += CmdHandler_CmdExecuted;
		    }

		    if (TreeH != null)
		    {
			    TreeH.VirtualChanged += Node_VirtualChanged;
			}

		}
	    private void Unsubscribe()
	    {
		    if (_undoCmds != null) _undoCmds.UndoActionExecuted -= CMD_UndoActionExecuted;

		    if (_treeView != null)
		    {
			    _treeView.SelectedTreeItemChanged -= TreeView_SelectedTreeItemChanged;
			    _treeView.OperationReq -= TreeView_OperationReq;
		    }

		    if (EdOpH != null)
		    {
			    EdOpH.RefreshSlidersReq -= EditOp_RefreshSlidersReq;
		    }

		    if (CollH != null)
		    {
			    ElementAdded -= CollH.Interface_ElementAdded;
			    CollH.CollisionStateChanged -= CollHandler_CollisionStateChanged;
		    }

		    if (ModelH != null)
		    {
			    ModelH.TreeReloadRequest -= CmdHandler_TreeReloadRequest;
			    ModelH.CmdExecuted -= CmdHandler_CmdExecuted;
		    }

		    if (TreeH != null)
		    {
			    TreeH.VirtualChanged -= Node_VirtualChanged;
			}

		}

        #endregion
        #endregion //--------------------------------------------------------------------

        #region events

        #region system

        #region mouse

        #endregion

        #endregion

        #region custom events


        #region SelectedNodeChanged

        /// <summary>
        /// Raised after a tree selection change once every handler has been updated.
        /// </summary>
        public delegate void tSelectedNodeChanged(NodeBase iNewSelected);
        public event tSelectedNodeChanged SelectedNodeChanged;
        private void EventSelectedNodeChangedFire(NodeBase iNewSelected)
        {
            SelectedNodeChanged?.Invoke(iNewSelected);
        }

        #endregion

        #region VirtualSelectedChanged

        /// <summary>
        /// Raised both on tree selection changes and on virtual-only changes from TreeH.
        /// </summary>
        public delegate void tVirtualSelectedChanged(NodeView iNewVirtual);
        public event tVirtualSelectedChanged VirtualSelectedChanged;
        private void EventVirtualSelectedChangedFire(NodeView iNewVirtual)
        {
            VirtualSelectedChanged?.Invoke(iNewVirtual);
        }

        #endregion

        #region CollisionEvent

        public delegate void tCollisionEvent(List<object> actualState);
        public event tCollisionEvent CollisionEvent;
        private void EventCollisionEventFire(List<object> actualState)
        {
            CollisionEvent?.Invoke(actualState);
        }
        #endregion

        #region UpdateTreeReq

        /// <summary>
        /// Raised by Update for every tree build or reload; the view applies the source it carries.
        /// </summary>
        public delegate void tUpdateTreeReq(TreeHandler.NodeTreeSource iSource);
        public event tUpdateTreeReq UpdateTreeReq;
        private void EventUpdateTreeReqFire(TreeHandler.NodeTreeSource iSource)
        {
            UpdateTreeReq?.Invoke(iSource);
        }
        #endregion

        #region RefreshSlidersReq

        /// <summary>
        /// The argument is EdOpH.EditorAxes, or null when no edit handler exists.
        /// </summary>
        public delegate void tRefreshSlidersReq(List<int> iPrevAxIDs = null);
        public event tRefreshSlidersReq RefreshSlidersReq;
        private void EventRefreshSlidersReqFire(List<int> iPrevAxIDs = null)
        {
            RefreshSlidersReq?.Invoke(iPrevAxIDs);
        }
		#endregion

		#region UndoActionExecuted

		/// <summary>
		/// Relays the undo interface's action-executed event unchanged.
		/// </summary>
		public event UndoMotor.tActionExecuted UndoActionExecuted;
		private void FireUndoActionExecutedEvent(UndoActionArgs iArgs)
		{
			UndoActionExecuted?.Invoke(iArgs);
		}
		#endregion

		#region ElementAdded

		/// <summary>
		/// Raised with the new element's ID after an addition, or with -1 after a recovered delete
		/// or an open.
		/// </summary>
		public delegate void tElementAdded(int iID);
		public event tElementAdded ElementAdded; 

		private void FireElementAddedEvent(int iID = -1)
		{
			ElementAdded?.Invoke(iID);
		}
		#endregion

		#endregion
		#endregion events

		#region Delegate

		//-----------------------------------------------------------------------------------
		#region Private stuff
		//--------------------------------- Delegates------------------------------
		#region TypeDef
		[System.Flags]
		public enum ePermission
		{
			/// <summary>
			/// Declared as flags but compared as ordered numbers, so a higher value means more
			/// rights: MachEditor (4) passes every &gt;= MachEditor check, FullAccess (2) and User
			/// (1) do not.
			/// </summary>
			Unknown = 0,
			User = 1,
			FullAccess = 2,
			MachEditor = 4
		}

		/// <summary>
		/// Delegate types for the p-properties above; optional parameters keep their defaults when
		/// called through a delegate of the same type.
		/// </summary>
		public delegate void tVoid();
		public delegate T tGet<T>();
		public delegate void tSetVirtualSelected(int iNodeID);
		public delegate System.Collections.Generic.SortedList<ePath, GarviNia.ModelTree.TreeViewModel.Nodes.OperationInfoLight> tGetAllMenuStates(NodeView iNode);
		public delegate int tAddJointTempNode(NodeView iJtNode);
		public delegate void tPreviewSelectReference(NodeView newReference);
		public delegate void tPreviewSelectSubtreeMeasPoint(NodeView newMeasNode);
		public delegate void tAffirmChanges(ePath path, int iNodeID = -1);
		public delegate void tCancelChanges(ePath path, int iNodeID = -1);
		public delegate void tSetAdditionData(object newData);
		public delegate JointData.JointProps tGetJointData(NodeView iNode = null);
		public delegate NodeView tGetNode();
		public delegate NodeTreeView tGetVisualTree(bool iWithMeasData = false);
		public delegate SortedList<int, TreeHandler.SavedNodeData> tGetAllNodeData();
		public delegate int tGetToolFrameID(int iNodeID);
		public delegate void tSetToolRefVisible(int iTFrameID = -1);
		public delegate void tActivateTLengthCorr(bool activate);
		public delegate void tMoveMachine(List<float> iAxesValues = null);
		public delegate NodeView tGetNodeByID(int iNodeID);
		public delegate NodeBase tGetNodeContByID(int iNodeID);
		public delegate int tGetCurrentID(int iOldID);
		public delegate void tUpdateTransformation(int iID, matH4 iTrafoChange);
		public delegate void tSetVisible(bool iVisible, bool iChildren, int iID = -1);

		#endregion

		#endregion
		#endregion
	}
}
