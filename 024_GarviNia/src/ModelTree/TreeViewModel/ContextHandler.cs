using System.Collections.Generic;
using System.Collections.ObjectModel;

using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.Command;

namespace GarviNia.ModelTree.TreeViewModel
{
    /// <summary>
    /// Builds the tree's context menu and controls which entries are visible for the current
    /// permission level.
    /// </summary>
    public class ContextHandler
    {
        /// <summary>
        /// Holds context actions that can be binded by the view 
        /// </summary>
        private SortedList<eCtxBtn, ContextAction> Menu = new SortedList<eCtxBtn, ContextAction>();
        /// <summary>
        /// Needed for setting names of tree items, workpiece, tools
        /// </summary>
        private EditorMethods fMethods = null;

        #region Context menu commands
        /// <summary>
        /// <para> Checks which and if clipboard is empty when nodes in tree are cutted or copied </para>
        /// </summary>
        public bool ClipboardEmpty { get; private set; } = true;

        /// <summary>
        /// Reference to a tree node which activated context menu
        /// </summary>
        private NodeView SelectedNode = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public ContextHandler()
        {
        }

        /// <summary>
        /// Initializes context menu buttons and stores them with their button type as key
        /// </summary>
        /// <param name="iMethods">EditorMethods</param>
        public void Init(EditorMethods iMethods)
        {
            fMethods = iMethods;
            // The SortedList orders entries by the eCtxBtn value, not by the order they are added,
            // so the separator keyed as Unknown sorts before Cut.
            Menu.Add(eCtxBtn.Cut, new ContextAction("Cut", this.Cut));
            Menu.Add(eCtxBtn.Copy, new ContextAction("Copy", this.Copy));
            Menu.Add(eCtxBtn.Paste, new ContextAction("Paste", this.Paste));
            // Adding a key twice throws, so Init must be called only once per instance.
            Menu.Add(eCtxBtn.Unknown, new ContextAction("separator", null));
            Menu.Add(eCtxBtn.SetName, new ContextAction("Set name", this.SetName));
        }
        #endregion
        /// <summary>
        /// Returns the command collection that the tree view should render so that the menu can be depicted on the UI
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<ContextAction> GetCtxMenu()
        {
            // A new collection is built on every call, so the view must fetch it again after
            // Update changes visibility.
            ObservableCollection<ContextAction> visibles = new ObservableCollection<ContextAction>();
            foreach (KeyValuePair<eCtxBtn, ContextAction> pair in Menu)
            {
                if (pair.Value.Visible)
                    visibles.Add(pair.Value);
            }
            return visibles;
        }
        /// <summary>
        /// Stores the node which activated the context menu
        /// </summary>
        /// <param name="iNewSelected"></param>
        public void SelectedNodeChanged(NodeView iNewSelected)
        {
            if (iNewSelected != null)
            { 
            }
            else
                { }
            SelectedNode = iNewSelected;
        }
        /// <summary>
        /// Called when the contextmenu gets visible Loaded event i.e. when it apears on screen
        /// </summary>
         public void Update()
        {
            // Requires Init to have run first; fMethods is null before that.
            TreeEditorInterface.ePermission Permission = fMethods.Ask.pGetPermissionLevel();
            // Set name is shown only for permission levels above User; the other entries keep
            // their hidden default here.
            Menu[eCtxBtn.SetName].Visible = (Permission > TreeEditorInterface.ePermission.User);
        }
        /// <summary>
        /// Called when the context menu disappears;
        /// Can be used to reset/clean up temporary context menu commands.
        /// </summary>
        public void Reset()
        {
            ClipboardEmpty = true;
        }

        #region Command abstracts
        private void Cut()
        {
        }

        private void Copy()
        {
        }

        private void Paste()
        {
        }

        private void SetName()
        {
        }
        #endregion
        /// <summary>
        /// Possible button types in menu
        /// </summary>
        private enum eCtxBtn
        {
            Unknown = 0, Cut, Copy, Paste, SetName
        }
    }
}
