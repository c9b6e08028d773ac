/*
 * Defines the command objects that EditorCMD queues and runs, plus two bundles that connect them
 * to the editor. EditorFunc is filled by an explicit cast from EditorCMD and hands its four
 * delegates to CMDInvoke, which uses them to submit a command and poll for its result.
 * EditorHandlers is filled by an explicit cast from TreeEditorInterface, and EditorCMD passes it
 * to every command's Execute. EditorCMDBase<T> wraps each subclass's DoExecute with a run-once
 * flag, exception capture into MSG and a Success flag. The subclasses usually resolve their stored
 * IDs through TreeH, call ModelH or EdOpH, and then rewrite Name from the affected node's
 * CustomName.
 */
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.TreeViewModel;
using System;
using System.Linq;
using static GarviNia.ModelTree.DataHandling.EditorData;

namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// Függvény pointerek, amik asszociálva vannak a GarviNia-beli függvényekkel
    /// </summary>
    public class EditorFunc
    {
        #region Properties

        /// <summary>
        /// The setters are private, so only the explicit cast below fills these. A
        /// default-constructed EditorFunc keeps all four null, and CMDInvoke.CallEditorCMD then
        /// reports an initialization error instead of calling them.
        /// </summary>
        public EditorCMD.tAddEditorCMD pAddEditorCMD { get; private set; } = null;
        public EditorCMD.tGetEditorCMDMessage pGetEditorCMDMessage { get; private set; } = null;
        public EditorCMD.tGetEditorCMDResult pGetEditorCMDResult { get; private set; } = null;
        public EditorCMD.tIsEditorCMDFinished pIsEditorCMDFinished { get; private set; } = null;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Explicit casting modellező környezetből, mint paraméter.
        /// </summary>
        /// <param name="iCMD"> Modellező környezetből végezzük a castolást.</param>
        public static explicit operator EditorFunc(EditorCMD iCMD)
        {
            // Copies the delegate references taken from the EditorCMD, so calls made through this
            // EditorFunc reach that instance's AddCMD, IsCMDFinished, GetCMDResult and
            // GetCMDMessage. A null EditorCMD throws on the first field read.
            EditorFunc Func = new EditorFunc();
            Func.pAddEditorCMD = iCMD.pAddEditorCMD;
            Func.pGetEditorCMDMessage = iCMD.pGetEditorCMDMessage;
            Func.pGetEditorCMDResult = iCMD.pGetEditorCMDResult;
            Func.pIsEditorCMDFinished = iCMD.pIsEditorCMDFinished;

            return Func;
        }

        #endregion Methods
    }

    /// <summary>
    /// Parancsok, amik feldolgozásra kerülnek a fa vizualizációjában
    /// </summary>
    public class EditorCMDBase<T> : IEditorCMD
    {
        #region Fields

        /// <summary>
        /// Standard .NET custom format: at least one integer digit and up to four decimals, with
        /// trailing zeros dropped, so 2.50000 becomes "2.5" and 3.141592 becomes "3.1416".
        /// </summary>
        protected readonly string NumFormat = "0.####";

        #endregion Fields

        #region Properties

        /// <summary>
        /// Result holds what DoExecute returned. IsFinished becomes true after Execute and is what
        /// EditorCMD.IsCMDFinished, and through it CMDInvoke's wait loop, checks. MSG keeps the
        /// exception text of a failed run.
        /// </summary>
        public T Result { get; private set; }
        public bool CmdIsRunning { get; private set; }
        public bool IsFinished { get; private set; }
        public string MSG { get; private set; } = "";
        public string Name { get; protected set; } = "";
        public bool Success { get; protected set; } = false;

        #endregion Properties

        #region Methods

        /// <summary>
        /// A parancs végrehajtása.
        /// </summary>
        public bool Execute(EditorHandlers iHndl)
        {
            // A command runs once. A second Execute returns false without calling DoExecute until
            // ResetResults clears IsFinished.
            if (IsFinished == true) return false;

            CmdIsRunning = true;
            // Subclasses set Success inside DoExecute. If DoExecute throws before doing so, the
            // command reports failure.
            Success = false; // execution failed by default
            try
            {
                // When DoExecute throws, Result keeps its previous value, which is default(T) on a
                // first run or after ResetResults.
                Result = DoExecute(iHndl);
            }
            catch (System.Exception ex)
            {
                // Only the message is kept. CMDInvoke reads it through GetCMDMessage and shows it
                // as the command's MSG or appends it to its failure text.
                this.MSG = ex.Message;
            }
            CmdIsRunning = false;
            // Set on both the normal and the exception path, so a caller polling IsCMDFinished
            // always stops waiting once Execute returns.
            IsFinished = true;

            return Success;
        }

        /// <summary>
        /// The base version does nothing and leaves Success false. Each subclass overrides it with
        /// the real operation.
        /// </summary>
        protected virtual T DoExecute(EditorHandlers iHnd)
        {
            return default(T);
        }

        /// <summary>
        /// Returns Result boxed as object. With T = int or bool the box is never null, so a value
        /// such as -1 from a failed add still reaches CMDInvoke as a non-null result.
        /// </summary>
        public object GetResult()
        {
            return Result;
        }

        /// <summary>
        /// Clears a finished command so Execute will run it again. A command that has not finished
        /// is left untouched. Name and the ID fields that DoExecute rewrote keep their values.
        /// </summary>
        public void ResetResults()
        {
            if (IsFinished)
            {
                Result = default(T);
                MSG = "";
                IsFinished = false;
            }
        }

        /// <summary>
        /// Hook that lets a caller change a parameter before the command is run again. The base
        /// ignores the value, and only some subclasses override it.
        /// </summary>
        public virtual void UpdateParam(object iResult)
        {
            return;
        }

        #endregion Methods
    }

    /// <summary>
    /// Ezzel a class-szal lehet csak parancsot adni
    /// </summary>
    public class EditorHandlers
    {
        #region Properties

        /// <summary>
        /// The five handlers every command works through. They are copied from the
        /// TreeEditorInterface by the cast below, and only that cast can set them.
        /// </summary>
        public EditorOperation EdOpH { get; private set; }
        public ModelCMDHandler ModelH { get; private set; }
        public TreeHandler TreeH { get; private set; }
        public CollisionHandler CollH { get; private set; }
        public ToolHandler ToolH { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Explicit casting modellező környezetből, mint paraméter.
        /// </summary>
        /// <param name="iEd"> Modellező környezetből végezzük a castolást.</param>
        public static explicit operator EditorHandlers(TreeEditorInterface iEd)
        {
            // Copies each handler reference from the interface. A null interface throws on the
            // first property read.
            EditorHandlers editorHandlers = new EditorHandlers();
            editorHandlers.EdOpH = iEd.EdOpH;
            editorHandlers.ModelH = iEd.ModelH;
            editorHandlers.TreeH = iEd.TreeH;
            editorHandlers.CollH = iEd.CollH;
            editorHandlers.ToolH = iEd.ToolH;

            return editorHandlers;
        }


        #endregion Methods
    }

    /// <summary>
    /// Üres elem hozzáadása a fához
    /// </summary>
    public class CMDAddElement : EditorCMDBase<int>
    {
        #region Fields

        // szülő azonosítója
        private int _parentID;

        // elem típusa
        private readonly eNodeType _type;

        // fát újratöltjük-e
        private readonly bool _reloadTree;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The Name built here from the enum text is replaced in DoExecute with the new node's
        /// name, but only when the tree is reloaded.
        /// </summary>
        public CMDAddElement(eNodeType iType, int iParentID, bool iReloadTree)
        {
            _type = iType;
            _parentID = iParentID;
            _reloadTree = iReloadTree;

            this.Name = "Add " + iType.ToString() + " element";
        }

        #endregion Constructors

        #region Methods

        protected override int DoExecute(EditorHandlers iHnd)
        {
            // The stored parent ID goes through TreeH.GetCurrentID, and the resolved value is
            // written back to the field. A later run after ResetResults starts from this resolved
            // ID.
            _parentID = iHnd.TreeH.GetCurrentID(_parentID);
            int result = iHnd.ModelH.AddElement(_type, _parentID, _reloadTree);

            // ModelH.AddElement returns the new node's ID, and any negative value counts as
            // failure. For example, 0 succeeds and -1 fails.
            Success = result > -1;
            // The new node is looked up by ID only when the tree was reloaded, so without a reload
            // Name stays the type-based text from the constructor.
            if (Success && _reloadTree)
            {
                NodeView node = iHnd.TreeH.GetNodeByID(result);

                if (node != null)
                {
                    // For a node with a complex part that is not a stock tool, the name is taken
                    // from its complex joint.
                    if (node.ComplexExists && !node.IsStockTool())
                        node = node.Complex.Joint;

                    Name = "Add element of name: " + node.CustomName;
                }
            }

            return result;
        }
        #endregion Methods
    }

    /// <summary>
    /// STL fájl elem hozzáadása a fához
    /// </summary>
    public class CMDAddSTLFile : EditorCMDBase<int>
    {
        #region Fields

        private readonly string _path;
        private int _parentID;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// FileInfo.Name is the file name with its extension, so a path ending in "parts/base.stl"
        /// gives "Add STL: base.stl". The path is not opened here.
        /// </summary>
        public CMDAddSTLFile(string iFilePath, int iParentID)
        {
            _path = iFilePath;
            _parentID = iParentID;

            System.IO.FileInfo fInfo = new System.IO.FileInfo(iFilePath);
            this.Name = "Add STL: " + fInfo.Name;
        }

        #endregion Constructors

        #region Methods

        protected override int DoExecute(EditorHandlers iHnd)
        {
            // Same ID resolution as the other add commands. The parent ID is rewritten before
            // ModelH.AddSTLFile, and a result above -1 means success.
            _parentID = iHnd.TreeH.GetCurrentID(_parentID);
            int result = iHnd.ModelH.AddSTLFile(_path, _parentID);

            Success = result > -1;
            return result;
        }

        #endregion Methods
    }

    /// <summary>
    /// Indikátor elem hozzáadása a fához
    /// </summary>
    public class CMDAddMeasurePoint : EditorCMDBase<int>
    {
        #region Fields

        private NodeMeasData _node;

        #endregion Fields

        #region Constructors

        public CMDAddMeasurePoint()
        {
            this.Name = "Add measure point";
        }

        #endregion Constructors

        #region Methods

        protected override int DoExecute(EditorHandlers iHnd)
        {
            // The constructor never fills _node. When it does not exist, the editor's virtually
            // selected node is converted and stored, so a repeated run reuses that node.
            if (!_node.Exist) _node = (NodeMeasData)iHnd.EdOpH.GetVirtualSelected();

            // GetNodeByAnyID looks up the live view from the stored ID. That view is what
            // EdOpH.AddMeasurePoint receives.
            NodeView virtualNode = iHnd.TreeH.GetNodeByAnyID(_node.ID);

            int result = iHnd.EdOpH.AddMeasurePoint(virtualNode);
            Success = result > -1;
            if (Success)
            {
                if (virtualNode != null)
                {
                    if (virtualNode.ComplexExists)
                        virtualNode = virtualNode.Complex.Joint;

                    // Naming follows the success of AddMeasurePoint. A complex node is named by
                    // its joint's CustomName.
                    this.Name = "Add measure point to: " + virtualNode.CustomName;
                }
            }

            return result;
        }

        #endregion Methods
    }

    /// <summary>
    /// Összetett elem hozzáadása a fához
    /// </summary>
    public class CMDAddComplexElement : EditorCMDBase<int>
    {
        #region Fields

        // összetett elem definícója
        private readonly ElementAdditionData _data;

        // szülő azonosítója
        private int _parentID;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// _data may be null. DoExecute then reads the file and type from the virtually selected
        /// node's AdditionData instead.
        /// </summary>
        public CMDAddComplexElement(ElementAdditionData iData, int iParentID)
        {
            _data = iData;
            _parentID = iParentID;

            this.Name = "Add element with STL";
        }

        #endregion Constructors

        #region Methods

        protected override int DoExecute(EditorHandlers iHnd)
        {

            System.IO.FileInfo fInfo = null;

            // Local copy of the parent ID. It is filled from the virtual selection when it is -1,
            // but it is used only for the subtree lookup after the add.
            int parentID = _parentID;
            eNodeType nodeType = eNodeType.None;

            NodeView elem = null;

            // megnézzük, honnan érhető el a geometria elérési útja: a megadott adatokból, vagy ha nincs ilyen, a virtuálisan kiválasztott elemből.
            if (_data != null)
            {
                // An empty FName leaves fInfo null. That skips the file-based naming and the
                // subtree lookup below.
                if (_data.FName != "") fInfo = new System.IO.FileInfo(_data.FName);
                nodeType = _data.Type;
            }
            else
            {
                // Fallback when no data was given. Both FName and Type come from the selected
                // node's AdditionData, and fInfo needs a non-null, non-empty FName.
                elem = iHnd.EdOpH.GetVirtualSelected();
                if (elem != null && elem.ED.AdditionData != null)
                {
                    if (elem.ED.AdditionData.FName != null && elem.ED.AdditionData.FName != "")
                        fInfo = new System.IO.FileInfo(elem.ED.AdditionData.FName);

                    nodeType = elem.ED.AdditionData.Type;
                }
            }

            // -1 means no parent was given, so the selected node's CustomID stands in for the
            // subtree lookup. The selection is fetched here only if the fallback above did not
            // already fetch it.
            if (parentID == -1)
            {
                if (elem == null) elem = iHnd.EdOpH.GetVirtualSelected();

                parentID = elem.CustomID;
            }

            // The add itself uses the field, not the local parentID. The resolved value is written
            // back to _parentID and passed to ModelH.AddComplexElement together with _data.
            _parentID = iHnd.TreeH.GetCurrentID(_parentID);
            int result = iHnd.ModelH.AddComplexElement(_data, _parentID);
            Success = result > -1;
            if (Success)
            {
                // For a subtree joint loaded from a file, the returned ID is replaced by
                // ModelH.GetSubtreeID for that parent and the file's full path.
                if (nodeType == eNodeType.SubTreeJoint && fInfo != null)
                    result = iHnd.ModelH.GetSubtreeID(parentID, fInfo.FullName);

                NodeView virtualNode = iHnd.TreeH.GetNodeByID(result);

                if (virtualNode != null)
                {
                    // The Name has three forms. Non-STL, non-subtree types that have a file become
                    // "Add \"joint\" with STL: file.stl". A subtree joint becomes "Add subtree
                    // \"name\"". Everything else becomes "Add \"name\"".
                    if (fInfo != null && nodeType != eNodeType.STLGeometry && nodeType != eNodeType.SubTreeJoint)
                    {
                        if (virtualNode.ComplexExists)
                            virtualNode = virtualNode.Complex.Joint;
                        this.Name = "Add \"" + virtualNode.CustomName + "\" with STL: " + fInfo.Name;
                    }
                    else if (nodeType == eNodeType.SubTreeJoint)
                    {
                        // For a subtree, the first child becomes the reported result. With no
                        // children, both the result and the Name stay as they were.
                        NodeView reference = virtualNode.Children.Count > 0 ? virtualNode.Children[0] : null;

                        if (reference != null)
                        {
                            // The first child's CustomID replaces the result, so the caller
                            // receives that ID rather than the joint's.
                            result = reference.CustomID;

                            this.Name = "Add subtree \"" + virtualNode.CustomName + "\"";
                        }
                    }
                    else
                    {
                        this.Name = "Add \"" + virtualNode.CustomName + "\"";
                    }
                }

            }

            return result;
        }

        #endregion Methods
    }

    /// <summary>
    /// Üres elem beszúrása a fába
    /// </summary>
    public class CMDInsertElement : EditorCMDBase<int>
    {
        #region Fields

        // elem típusa
        private readonly eNodeType _type;

        // beszúrás helye  ID: ez lesz a beszúrt elem a szülője.

        private int _insertToID;

        // fát újratöltjük-e
        private readonly bool _reloadTree;

        #endregion Fields

        #region Constructors

        public CMDInsertElement(eNodeType iType, int iInsertToID, bool iReloadTree)
        {
            _type = iType;
            _insertToID = iInsertToID;
            _reloadTree = iReloadTree;

            this.Name = "Insert element of type " + iType.ToString();
        }

        #endregion Constructors

        #region Methods

        protected override int DoExecute(EditorHandlers iHnd)
        {
            // The target ID is resolved and written back, as in the add commands. The new element
            // is inserted with this ID as its parent.
            _insertToID = iHnd.TreeH.GetCurrentID(_insertToID);

            int result = iHnd.ModelH.InsertElement(_type, _insertToID, _reloadTree);
            Success = result > -1;
            // As in CMDAddElement, the Name is rebuilt from the inserted node only when the tree
            // is reloaded. Here any complex node is named by its joint, stock tool or not.
            if (Success && _reloadTree)
            {
                NodeView node = iHnd.TreeH.GetNodeByID(result);

                if (node != null)
                {
                    if (node.ComplexExists)
                        node = node.Complex.Joint;
                    Name = "Insert element of name: " + node.CustomName;
                }
            }

            return result;
        }

        #endregion Methods
    }

    /// <summary>
    /// Összetett elem beszúrása a fába
    /// </summary>
    public class CMDInsertComplexElement : EditorCMDBase<int>
    {
        #region Fields

        // összetett elem definícója
        private readonly ElementAdditionData _data;

        // beszúrás helye  ID: ez lesz a beszúrt elem a szülője.
        private int _insertToID;

        // geometria részek
        private string _stlName = "";

        #endregion Fields

        #region Constructors

        public CMDInsertComplexElement(ElementAdditionData iData, int iInsertToID)
        {
            _data = iData;
            _insertToID = iInsertToID;

            this.Name = "Insert element with STL";
        }

        #endregion Constructors

        #region Methods

        protected override int DoExecute(EditorHandlers iHnd)
        {
            // The STL file name is worked out only on the first run and kept in _stlName, so a
            // repeated run reuses it. It comes from _data, or, when _data is null, from the
            // selected node's AdditionData.
            if (_stlName == "")
            {
                if (_data != null)
                {
                    if (_data.FName != "")
                        _stlName = new System.IO.FileInfo(_data.FName).Name;
                }
                else
                {
                    NodeView vNode = iHnd.EdOpH.GetVirtualSelected();
                    if (vNode != null && vNode.ED.AdditionData != null && vNode.ED.AdditionData.FName != "")
                        _stlName = new System.IO.FileInfo(vNode.ED.AdditionData.FName).Name;
                }
            }
            // Resolution happens after the file-name step but before ModelH.InsertComplexElement.
            // Any negative result means failure.
            _insertToID = iHnd.TreeH.GetCurrentID(_insertToID);
            int result = iHnd.ModelH.InsertComplexElement(_data, _insertToID);
            Success = result > -1;

            if (Success)
            {
                NodeView NodeIns = iHnd.TreeH.GetNodeByID(result);

                if (NodeIns != null)
                {
                    if (NodeIns.ComplexExists)
                        NodeIns = NodeIns.Complex.Joint;

                    // The file name is added to the Name even when it stayed empty, giving for
                    // example "Insert \"joint\" with STL: ".
                    Name = "Insert \"" + NodeIns.CustomName + "\" with STL: " + _stlName;
                }
            }

            return result;
        }

        #endregion Methods
    }

    /// <summary>
    /// Elem beszúrásának vissza visszaállítása (node elem és összekötő elem törlése)
    /// </summary>
    public class CMDUndoInsertElement : EditorCMDBase<bool>
    {
        #region Fields

        // beszúrott elem ID-je
        private int _elemID;

        // beszúrás helye  ID: ez lesz a beszúrt elem a szülője.
        private int _insertToID;

        #endregion Fields

        #region Constructors

        public CMDUndoInsertElement(int iInsertedElemID, int iInsertToID)
        {
            _elemID = iInsertedElemID;
            _insertToID = iInsertToID;

            this.Name = "Delete inserted element";
        }

        #endregion Constructors

        #region Methods

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            // Both IDs are resolved before the undo, because ModelH.UndoInsertElement needs the
            // current element and its current parent.
            _elemID = iHnd.TreeH.GetCurrentID(_elemID);
            _insertToID = iHnd.TreeH.GetCurrentID(_insertToID);

            Success = iHnd.ModelH.UndoInsertElement(_elemID, _insertToID);

            return Success;
        }

        public override void UpdateParam(object iResult)
        {
            // Accepts only an int, for example the ID returned by an insert command's run, and
            // stores it as the element to remove. Values of any other type leave _elemID
            // unchanged.
            if (iResult is int) _elemID = (int)iResult;
        }

        #endregion Methods
    }

    /// <summary>
    /// Beszúrt elem visszaállítása (node elem és összekötő elem létrehozása)
    /// </summary>
    public class CMDRedoInsertElement : EditorCMDBase<int>
    {
        #region Fields

        // beszúrt elemek fa struktúra
        private PseudoTree _tree;

        // beszúrás helye  ID: ez lesz a beszúrt elem a szülője.
        private int _insertToID;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Beszúrt elem visszaállítása (node elem és összekötő elem létrehozása) konstruktor
        /// </summary>
        /// <param name="iTree">beszúrt elem fa struktúra</param>
        /// <param name="iInsertToID">beszúrás helye (ez lesz a beszúrt elem a szülője)</param>
        /// <param name="iName">Historybe beírandó név</param>
        public CMDRedoInsertElement(PseudoTree iTree, int iInsertToID, string iName)
        {
            _tree = iTree;
            _insertToID = iInsertToID;

            // An empty iName selects the default history label. Any other text is used unchanged.
            if (iName != "")
                this.Name = iName;
            else
                this.Name = "Recover inserted element";
        }

        #endregion Constructors

        #region Methods

        protected override int DoExecute(EditorHandlers iHnd)
        {
            _insertToID = iHnd.TreeH.GetCurrentID(_insertToID);

            // _tree describes what to rebuild under the resolved parent. A result above -1 is the
            // ID of the rebuilt node.
            int result = iHnd.ModelH.RedoInsertElement(_tree, _insertToID);
            Success = result > -1;
            if (Success)
            {
                NodeView node = iHnd.TreeH.GetNodeByID(result);

                // The rebuilt node is handed to _tree.Store, so the same PseudoTree holds the node
                // produced by this run.
                _tree.Store(node);
            }

            return result;
        }

        #endregion Methods
    }

    /// <summary>
    /// Elem törlése
    /// </summary>
    public class CMDDeleteElement : EditorCMDBase<bool>
    {
        #region Fields

        // törölendő elem azonosítója
        private int _nodeID;

        #endregion Fields

        #region Constructors

        public CMDDeleteElement(int iNodeID)
        {
            _nodeID = iNodeID;

            this.Name = "Delete element";
        }

        #endregion Constructors

        #region Methods

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            // -1 survives resolution only if GetCurrentID returns it unchanged. In that case the
            // Name is taken from the editor's selected node rather than from an ID lookup.
            _nodeID = iHnd.TreeH.GetCurrentID(_nodeID);
            // This lookup only builds the history label. The deletion itself uses _nodeID.
            NodeView node = _nodeID == -1 ? iHnd.EdOpH.GetSelectedNode() : iHnd.TreeH.GetNodeByID(_nodeID);

            if (node != null)
            {
                if (node.ComplexExists)
                    node = node.Complex.Joint;

                this.Name = "Delete \"" + node.CustomName + "\"";
            }

            // Deletion happens whether or not a node was found for naming, so a missing node
            // leaves the constructor's "Delete element" label.
            Success = iHnd.ModelH.DeleteElement(_nodeID);

            return Success;
        }

        public override void UpdateParam(object iResult)
        {
            // An int replaces the ID to delete, which lets a result from another command be fed in
            // before a rerun. Other values are ignored.
            if (iResult is int) _nodeID = (int)iResult;
        }

        #endregion Methods
    }

    /// <summary>
    /// Indikátor beállítás törlése
    /// </summary>
    public class CMDDeleteFrame : EditorCMDBase<bool>
    {
        #region Fields

        // a referencia elemet tartalmazó keret
        private readonly bool _isReference;

        // törlendő keret azonosítója
        private readonly NodeMeasData _node;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Törlendő keret konstruktor.
        /// </summary>
        /// <param name="iIsReference">A referencia elemet tartalmazó keret</param>
        /// <param name="iNode">Törlendő keret eleme</param>
        public CMDDeleteFrame(bool iIsReference, NodeView iNode)
        {
            _isReference = iIsReference;
            // The node is kept as NodeMeasData, and DoExecute later finds the live view again
            // through its ID and Exist flag.
            _node = (NodeMeasData)iNode;

            this.Name = "Delete indicator frame";
        }

        #endregion Constructors

        #region Methods

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            string name = "";
            string nameType = "";

            NodeView parentNode = null;

            // When the stored node does not exist, parentNode stays null, and EdOpH.DeleteFrame
            // still receives that null.
            if (_node.Exist)
            {
                parentNode = iHnd.TreeH.GetNodeByAnyID(_node.ID);

                if (parentNode != null)
                {
                    name = " from \"" + parentNode.CustomName + "\"";

                    // Reference frames take precedence, then subtree joints. For example, a
                    // reference frame on node "A" gives "Delete reference point indicator frame
                    // from \"A\"".
                    if (_isReference)
                        nameType = "reference point ";
                    else if (parentNode.NType == eNodeType.SubTreeJoint)
                        nameType = "subtree measure point ";
                    else
                        nameType = "measure point ";
                }
            }

            // The descriptive Name is applied only when DeleteFrame succeeds. Otherwise the
            // constructor text stays.
            Success = iHnd.EdOpH.DeleteFrame(_isReference, parentNode);
            if (Success)
                this.Name = "Delete " + nameType + "indicator frame" + name;

            return Success;
        }

        #endregion Methods
    }

    /// <summary>
    /// Elem áthelyezése a fán belül
    /// </summary>
    public class CMDMoveElement : EditorCMDBase<int>
    {
        #region Fields

        // áthelyezett elem azonosítője
        private int _movedID;

        // áthelyezés célja azonosítója
        private int _targetID;

        #endregion Fields

        #region Constructors

        public CMDMoveElement(int iMovedID, int iTargetID)
        {
            _movedID = iMovedID;
            _targetID = iTargetID;

            this.Name = "Move element in tree";
        }

        #endregion Constructors

        #region Methods

        protected override int DoExecute(EditorHandlers iHnd)
        {
            // Both IDs are resolved and written back before ModelH.MoveElement. Any negative
            // result means failure.
            _movedID = iHnd.TreeH.GetCurrentID(_movedID);
            _targetID = iHnd.TreeH.GetCurrentID(_targetID);

            int result = iHnd.ModelH.MoveElement(_movedID, _targetID);
            Success = result > -1;
            if (Success)
            {
                NodeView node1 = iHnd.TreeH.GetNodeByID(_movedID);
                NodeView node2 = iHnd.TreeH.GetNodeByID(_targetID);
                // Stock tools keep their own CustomName, while other complex nodes are named by
                // their joint, for both the moved node and the target.
                if (node1.ComplexExists && !node1.IsStockTool())
                    node1 = node1.Complex.Joint;

                if (node2.ComplexExists && !node2.IsStockTool())
                    node2 = node2.Complex.Joint;

                // Gives for example "Moved \"Arm\" to \"Base\" in tree". The names are read after
                // the move succeeded.
                if (node1 != null && node2 != null)
                    this.Name = "Moved \"" + node1.CustomName + "\" to \"" + node2.CustomName + "\" in tree";
            }

            return result;
        }

        #endregion Methods
    }

    /// <summary>
    /// Csere nodeok közt.
    /// </summary>
    public class CMDReplaceSTL : EditorCMDBase<bool>
    {
        #region Fields

        // csere helye (régi node hova lesz behelyettesítve).
        private readonly NodeMeasData _node;

        // új elem (geometria)
        private readonly ElementAdditionData _data;

        #endregion Fields

        #region Constructors

        public CMDReplaceSTL(NodeView iNode, ElementAdditionData iData)
        {
            _node = (NodeMeasData)iNode;
            _data = iData;

            this.Name = "Replace STL";
        }

        #endregion Constructors

        #region Methods

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            NodeView n = null;

            // The live node is looked up only when the stored node exists and a non-empty file
            // name was given. Otherwise ModelH.ReplaceSTL receives a null node.
            if (_node.Exist && _data != null && _data.FName != "")
            {
                n = iHnd.TreeH.GetNodeByAnyID(_node.ID);
                if (n != null)
                    Name = "Replace \"" + n.CustomName + "\" by \"" + new System.IO.FileInfo(_data.FName).Name + "\"";
            }

            // The Name is only updated when the node was found. Success comes directly from
            // ModelH.ReplaceSTL.
            Success = iHnd.ModelH.ReplaceSTL(n, _data);

            return Success;
        }

        #endregion Methods
    }

    /// <summary>
    /// Elem törlésének vissza visszaállítása
    /// </summary>
    public class CMDUndoDeleteElement : EditorCMDBase<int>
    {
        #region Fields

        // fa struktúra, ez alapján épül fel a visszaállított fa.
        private PseudoTree _tree;

        /// <summary>
        /// fagraphic állapota,
        /// </summary>
        private NodeTreeView _treeState;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Elem törlésének vissza visszaállítása constructor
        /// </summary>
        /// <param name="iTree">fa struktúra, ez alapján épül fel a visszaállított fa.</param>
        /// <param name="iTreeState">fagraphic állapota,</param>
        /// <param name="iName">Historybe beírandó név</param>
        public CMDUndoDeleteElement(PseudoTree iTree, NodeTreeView iTreeState, string iName)
        {
            _tree = iTree;
            _treeState = iTreeState;


            if (iName != "")
                Name = iName;
            else
                Name = "Recover element(s)";
        }

        #endregion Constructors

        #region Methods

        protected override int DoExecute(EditorHandlers iHnd)
        {
            // Unlike most commands, no ID is resolved here. The whole rebuild is driven by _tree,
            // and a result above -1 is the restored root's ID.
            int result = iHnd.ModelH.UndoDeleteElement(_tree);
            Success = result > -1;
            if (Success)
            {
                // Measurement elements are recreated from the saved tree-view state only after the
                // nodes exist again, and only on success.
                iHnd.EdOpH.RecreateMeasElements(_treeState);

                NodeView node = iHnd.TreeH.GetNodeByID(result);
                // The restored node is stored back into _tree, so the shared PseudoTree holds the
                // node from this run.
                _tree.Store(node);
            }

            return result;
        }

        #endregion Methods
    }

    /// <summary>
    /// Keret törlésének visszavárólítása
    /// </summary>
    public class CMDUndoDeleteFrame : EditorCMDBase<bool>
    {
        #region Fields

        // a referencia elemet tartalmazó keret
        private readonly bool _isReference;

        // keret azonosítója, visszaállítva lesz hozzáadva a modellhez
        private readonly NodeMeasData _node;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Keret törlésének visszavárólítása konstruktor
        /// </summary>
        /// <param name="iIsReference">A referencia elemet tartalmazó keret</param>
        /// <param name="iNode">keret eleme, visszaállítva lesz hozzáadva a modellhez</param>
        /// <param name="iName">Historybe beírandó név</param>
        public CMDUndoDeleteFrame(bool iIsReference, NodeView iNode, string iName = "")
        {
            _isReference = iIsReference;
            _node = (NodeMeasData)iNode;

            if (iName != "") Name = iName;
            else Name = "Recover indicator frame(s)";
        }

        #endregion Constructors

        #region Methods

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            // Restores the frame from the stored node data. Success is whatever
            // EdOpH.UndoDeleteFrame returns, and Name keeps its constructor value.
            Success = iHnd.EdOpH.UndoDeleteFrame(_isReference, _node);

            return Success;
        }

        #endregion Methods
    }

    /// <summary>
    /// Elem mozgatása közvetlenül
    /// </summary>
    public class CMDMoveBody : EditorCMDBase<bool>
    {

        #region Fields

        private readonly TransformCalc _tc;
        // mozgatandó test azonosítója
        private int _nodeID;
        private readonly string _name;
        #endregion Fields

        #region Constructors
        public CMDMoveBody(TransformCalc iTransform, int iID, string iName = "")
        {
            _tc = iTransform;
            _nodeID = iID;
            _name = iName;

            // The default label uses TransformCalc.ToString. DoExecute rewrites it with the node's
            // name only when no iName was given.
            if (iName != "")
                this.Name = iName;
            else
                this.Name = "Move body directly to: " + iTransform.ToString();
        }

        #endregion Constructors

        #region Methods

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            // The resolved ID is written back before MoveBody. MoveBody returns nothing, so the
            // command always reports success.
            _nodeID = iHnd.TreeH.GetCurrentID(_nodeID);
            iHnd.EdOpH.MoveBody(_tc, _nodeID);

            Success = true;

            NodeView node = iHnd.TreeH.GetNodeByID(_nodeID);
            // _name is the constructor argument, so a label supplied by the caller is never
            // replaced here.
            if (node != null && _name == "")
            {
                string name = node.ComplexExists ? node.Complex.Joint.CustomName : node.CustomName;
                Name = "Move \"" + name + "\" directly to: " + _tc.ToString();
            }

            return true;
        }

        #endregion Methods
    }

    /// <summary>
    /// Elem mozgatása mérés által
    /// </summary>
    public class CMDMoveBodyMeasured : EditorCMDBase<bool>
    {
        #region Fields

        // cserélendő értékek 
        private readonly ChangedValue _cv;

        // mozgatandó elem azonosítója
        private NodeMeasData _node;

        #endregion Fields

        #region Constructors

        public CMDMoveBodyMeasured(ChangedValue iTransform, NodeView iNode)
        {
            this._cv = iTransform;
            this._node = (NodeMeasData)iNode;

            this.Name = "Move body via measurement";
        }

        #endregion Constructors

        #region Methods

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            NodeView n = null;
            // When the stored node does not exist, n stays null, and MoveBodyMeasured still
            // receives null. The Name uses the changed value's text for its axis.
            if (_node.Exist)
            {
                n = iHnd.TreeH.GetNodeByAnyID(_node.ID);
                if (n != null)
                {
                    string name = n.ComplexExists ? n.Complex.Joint.CustomName : n.CustomName;
                    Name = "Move \"" + name + "\" via measurement to " + _cv.Value.GetValString(_cv.Axis);
                }
            }

            iHnd.EdOpH.MoveBodyMeasured(_cv, n);

            Success = true;
            return true;
        }

        #endregion Methods
    }

    /// <summary>
    /// Mérőkeret mozgatása
    /// </summary>
    public class CMDMoveFrame : EditorCMDBase<bool>
    {
        #region Fields

        // a referncia elemet határoló keret
        private readonly bool _isRef;

        // keretet melyik sarka határozza meg
        private readonly eCorner _cc;

        // módosított érték
        private readonly ChangedValue _cv;

        // módosított elem azonosítója
        private NodeMeasData _node;

        #endregion Fields

        #region Constructors

        public CMDMoveFrame(bool iIsReference, eCorner iChangedCorner, ChangedValue iTransform, NodeView iNode)
        {
            _isRef = iIsReference;
            _cc = iChangedCorner;
            _cv = iTransform;
            _node = (NodeMeasData)iNode;

            this.Name = "Move indicator frame";
        }

        #endregion Constructors

        #region Methods

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            NodeView n = null;
            if (_node.Exist)
            {
                n = iHnd.TreeH.GetNodeByAnyID(_node.ID);
                if (n != null)
                {
                    string name = n.ComplexExists ? n.Complex.Joint.CustomName : n.CustomName;
                    string nametype = "";
                    if (_isRef)
                        nametype = "reference point ";
                    else if (n.NType == eNodeType.SubTreeJoint)
                        nametype = "subtree measure point ";
                    else
                        nametype = "measure point ";

                    string change = "";
                    // A set corner takes precedence, and the changed value is used only when the
                    // corner is eCorner.None. With neither, the label ends in "to ".
                    if (_cc != eCorner.None)
                    {
                        CornerCBox cbCornerName = new CornerCBox(_cc);
                        change = cbCornerName.ToString();
                    }
                    else if (_cv != null)
                    {
                        change = _cv.Value.GetValString(_cv.Axis);
                    }

                    Name = "Move " + nametype + "indicator frame of " + name + " to " + change;
                }
            }

            // Called even when no live node was found. Success is always reported true because
            // MoveFrame returns nothing.
            iHnd.EdOpH.MoveFrame(_isRef, n, _cc, _cv);

            Success = true;
            return true;
        }

        #endregion Methods
    }

    /// <summary>
    /// Meghívja a referencia kiválasztó a kiválasztott elemnél.
    /// </summary>
    public class CMDSelectReference : EditorCMDBase<int>
    {

        #region Fields

        private readonly NodeMeasData _newRef;
        private readonly NodeMeasData _node;
        #endregion Fields

        #region Constructors

        public CMDSelectReference(NodeView iNewReference, NodeView iNode)
        {
            _newRef = (NodeMeasData)iNewReference;
            _node = (NodeMeasData)iNode;
            this.Name = "Change reference element";
        }

        #endregion Constructors

        #region Methods

        protected override int DoExecute(EditorHandlers iHnd)
        {
            NodeView nref = null;
            // The target node is looked up without a prior existence check, and the Name is built
            // only if it is found.
            NodeView n = iHnd.TreeH.GetNodeByAnyID(_node.ID);
            if (n != null)
            {
                string name = n.ComplexExists ? n.Complex.Joint.CustomName : n.CustomName;
                // A new reference that does not exist leaves nref null. This is labelled as
                // deleting the reference, and SelectReference receives null.
                if (_newRef.Exist)
                {
                    nref = iHnd.TreeH.GetNodeByAnyID(_newRef.ID);
                    if (nref != null)
                        Name = "Select \"" + name + "\"'s new reference element: " + nref.CustomName;
                }
                else
                    Name = "Delete reference element of \"" + name + "\"";
            }

            // Returns an int, and any negative value counts as failure. The Name was already set
            // before this call, whatever the outcome.
            int result = iHnd.EdOpH.SelectReference(nref, n);

            Success = result > -1;
            return result;
        }

        #endregion Methods
    }

    /// <summary>
    /// Referencia törlés indítása
    /// </summary>
    public class CMDDeleteReference : EditorCMDBase<bool>
    {
        #region Fields

        // referenciatörlés helye (szülő node)
        private readonly NodeMeasData _parentNode;

        #endregion Fields

        #region Constructors

        public CMDDeleteReference(NodeView iParentNode)
        {
            _parentNode = (NodeMeasData)iParentNode;

            this.Name = "Delete reference element";
        }

        #endregion Constructors

        #region Methods

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            NodeView n = iHnd.TreeH.GetNodeByAnyID(_parentNode.ID);
            if (n != null)
                Name = "Delete reference element of \"" + n.CustomName + "\"";
            // Runs even when the node lookup returned null. Success is always reported true.
            iHnd.EdOpH.DeleteReference(n);

            Success = true;
            return true;
        }

        #endregion Methods
    }

    /// <summary>
    /// Mérési módszer beállítása a kiválasztott elemnél
    /// </summary>
    public class CMDSetMeasureMethod : EditorCMDBase<bool>
    {

        #region Fields

        /// <summary>
        /// beállítandó node azonosítója
        /// </summary>

        private int _nodeID;
        private readonly MeasureMethod _method;
        #endregion Fields

        #region Constructors

        public CMDSetMeasureMethod(int iNodeID, eMeasMethod iMethod)
        {
            _nodeID = iNodeID;
            _method = new MeasureMethod(iMethod);
            this.Name = "Set measure method";
        }

        #endregion Constructors

        #region Methods

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            // The stored ID is not passed through TreeH.GetCurrentID here, unlike the ID-based
            // commands above.
            NodeView n = iHnd.TreeH.GetNodeByAnyID(_nodeID);
            if (n != null)
            {
                string name = n.ComplexExists ? n.Complex.Joint.CustomName : n.CustomName;
                Name = "Set measure method of \"" + name + "\" to " + _method.ToString().ToLower();
                // Writes the method straight into the node's RefData without going through EdOpH.
                // Success stays false when no node was found.
                n.ED.RefData.MeasMethod = _method.Method;
                Success = true;
            }

            return Success;
        }

        #endregion Methods
    }

    /// <summary>
    /// Részfa mérőelem kiválasztása
    /// </summary>
    public class CMDSelectSubtreeMeasPoint : EditorCMDBase<int>
    {

        #region Fields

        private readonly NodeMeasData _newMeasNode;
        private readonly NodeMeasData _node;
        #endregion Fields

        #region Constructors

        public CMDSelectSubtreeMeasPoint(NodeView iNewMeasNode, NodeView iNode)
        {
            _newMeasNode = (NodeMeasData)iNewMeasNode;
            _node = (NodeMeasData)iNode;
            this.Name = "Change subtree measure element";
        }

        #endregion Constructors

        #region Methods

        protected override int DoExecute(EditorHandlers iHnd)
        {
            NodeView nsbtr = null;
            NodeView n = iHnd.TreeH.GetNodeByAnyID(_node.ID);
            if (n != null)
            {
                // Mirrors CMDSelectReference. A missing new node means removal and passes null as
                // the first argument.
                if (_newMeasNode.Exist)
                {
                    nsbtr = iHnd.TreeH.GetNodeByAnyID(_newMeasNode.ID);
                    if (nsbtr != null)
                        Name = "Select \"" + n.CustomName + "\"'s new subtree measure element: " + nsbtr.CustomName;
                }
                else
                    Name = "Delete subtree measure element of \"" + n.CustomName + "\"";
            }

            // Any negative return counts as failure. The Name reflects the request even when the
            // call fails.
            int result = iHnd.EdOpH.SelectSubtreeMeasPoint(nsbtr, n);

            Success = result > -1;
            return result;
        }

        #endregion Methods
    }
}
