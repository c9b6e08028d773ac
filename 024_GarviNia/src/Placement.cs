/*
 * Hosts a model-tree editor inside an ElementHost on a touch form and maps its menu and softkey
 * items onto editor commands: new, open, save, add and insert joints or STL geometry, delete,
 * undo, redo, layout, font size, permission level and tree view. The constructor only stores the
 * scene, loader and temporary-node handlers, and they reach the editor when Init supplies the
 * command object. Init must therefore run before the form loads, because Load reads the permission
 * level from that object. Menu enabling flows one way: the editor reports which commands are
 * allowed, and SetControlVisibility copies those flags onto the items at init, at load, after new
 * or open, after a permission change and on every selection change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using GLVisualizerNET;
using CalraDor;
using TelmeDor;
using GalveNia;

using CMDHandler = GarviNia.ModelTree.DataHandling.ModelCMDHandler;
using eNodeType = GarviNia.ModelTree.DataHandling.eNodeType;

namespace GarviNia
{
    public class Placement : TouchRealForm
    {
        /// <summary>
        /// Scene, loader and temporary-node handlers are kept from construction until Init passes
        /// them to the editor together with the command object.
        /// </summary>
        private SceneHandler           m_sceneHandler    = null;
        private SceneLoaderNET         m_sceneLodaer     = null;
        private TempNodeHandler        m_tempNodeHandler = null;
        /// <summary>
        /// Command object supplied by Init; its PrmLvl gates the permission switches and the
        /// tree-view menu, and it stays null until Init runs.
        /// </summary>
        private ModelTree.Command.AsyncCMD CMD           = null;
        /// <summary>
        /// One dialog is created with the form and reused by every Save As.
        /// </summary>
        private NCTSaveFileDialog      saveSceneFileDialog= new NCTSaveFileDialog();

        /// <summary>
        /// Only stores the handlers and configures the window; the editor is not usable until Init
        /// is called.
        /// </summary>
        public Placement(SceneHandler vEnt, SceneLoaderNET loader, TempNodeHandler vNode)
        {
            m_sceneHandler    = vEnt;
            m_sceneLodaer     = loader;
            m_tempNodeHandler = vNode;

            //This call is required by the Windows Form Designer.
            InitializeComponent();

            CloseReally         = true;
            MoveEnabled         = true;
            captionBar.MoveBtnVisible  = true;

            Caption        = "NCT Model Editor";
            ChannelIndex   = -1; //no channel specific
            ServiceWindow  = true;
                                                            //Do not include location in V7_Examine, e.g. SL,DO
            XPLocationExamine = false;                       //because this controls the actibe Hotkey Section
            Config.EnableWinOpen   = true;

            captionBar.MenuBtnVisible       = true;
            CloseReally                     = true;  //causes automatic closing when main winodw closes
        }

        /// <summary>
        /// Hands every collaborator to the editor, then syncs the menus with its enabled commands.
        /// Undo and redo start disabled until the editor's first undo event reports the stack
        /// states.
        /// </summary>
        public void Init(ModelTree.Command.AsyncCMD iCMD)
        {
            CMD = iCMD;
            modelEditor.Init(m_sceneHandler,m_sceneLodaer,m_tempNodeHandler,CMD);
            SetControlVisibility();

            ((MenuItem)mi_Undo).Enabled = false;
            ((MenuItem)mi_Redo).Enabled = false;
        }
        /// <summary>
        /// Passes the tool node to frame ID map straight through to the editor.
        /// </summary>
        public void SetToolNodes(SortedList<int,int> toolNodeXFrameIDs)
        {
            if(modelEditor !=null)
                modelEditor.SetToolIDs(toolNodeXFrameIDs);
        }
        /// <summary>
        /// Event subscriptions are made here rather than in Init, so selection and undo events only
        /// update menus once the form is loading; the menus are then refreshed again.
        /// </summary>
        private void Placement_Load(object sender, EventArgs e)
        {
            AddSubscriptions();
            SetControlVisibility();
        }
        public ModelTree.TreeEditorInterface GetEditor()
        {
            return modelEditor.GetEditor();
        }
        /// <summary>
        /// Calls Open without a file, then re-reads the enabled commands, because the editor's
        /// state changes with the model.
        /// </summary>
        private void miNew_Click(object sender, EventArgs e)
        {
            modelEditor.Open(null);
            SetControlVisibility();
        }
        /// <summary>
        /// Only xml scenes and x3d files are offered. After a file is opened, undo and redo are
        /// disabled again until the editor reports new stack states.
        /// </summary>
        private void miOpen_Click(object sender, EventArgs e)
        {
          VELRETOROpenFileDialog ofd = new VELRETOROpenFileDialog();
          ofd.Filter            = "NCTScene(.xml)|*.xml|X3D(.x3d)|*.x3d";
          if (ofd.ShowDialog()  == DialogResult.OK)
          {
              System.IO.FileInfo file = new System.IO.FileInfo(ofd.FileName);
              modelEditor.Open(file);
              SetControlVisibility();

              ((MenuItem)mi_Undo).Enabled = false;
              ((MenuItem)mi_Redo).Enabled = false;
          }
        }
        /// <summary>
        /// Passes an empty path, whereas Save As passes the chosen file name; how the editor treats
        /// an empty path is decided inside Save.
        /// </summary>
        private void miSave_Click(object sender, EventArgs e)
        {
            modelEditor.Save("");
        }
        private void miSaveAs_Click(object sender, EventArgs e)
        {
          // FilterIndex is 1-based, so 1 preselects the NCTScene xml entry.
          saveSceneFileDialog.Filter = "NCTScene(.xml)|*.xml|X3D(.x3d)|*.x3d | All files(*.*)|*.*";
          saveSceneFileDialog.FilterIndex = 1;

          if (saveSceneFileDialog.ShowDialog() == DialogResult.OK)
              modelEditor.Save(saveSceneFileDialog.FileName);
        }
        /// <summary>
        /// OpenSTL returns an empty string on cancel, so the IsNullOrEmpty check skips the Add when
        /// no file was picked. The other STL-based handlers follow the same pattern.
        /// </summary>
        private void miAddFixed_Click(object sender, EventArgs e)
        {
            string s = OpenSTL();
            if(!string.IsNullOrEmpty(s))
                modelEditor.Add(eNodeType.RelativeFixedJoint,s);
        }

        private void miAddTrl_Click(object sender, EventArgs e)
        {
           string s = OpenSTL();
           if(!string.IsNullOrEmpty(s))
               modelEditor.Add(eNodeType.TranslationalJoint,s);
        }

        private void miAddRot_Click(object sender, EventArgs e)
        {
            string s = OpenSTL();
            if (!string.IsNullOrEmpty(s))
                modelEditor.Add(eNodeType.RotationalJoint, s);
        }
        /// <summary>
        /// A subtree is taken from a scene xml file rather than an STL file, and the chosen path
        /// goes to Add unchanged.
        /// </summary>
        private void miAddSubtree_Click(object sender, EventArgs e)
        {
            VELRETOROpenFileDialog ofd = new VELRETOROpenFileDialog();
            ofd.Filter            = "NCTScene(.xml)|*.xml";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                modelEditor.Add(eNodeType.SubTreeJoint, ofd.FileName);
            }
        }
        private void miAddSTL_Click(object sender, EventArgs e)
        {
            string s = OpenSTL();
            if(!string.IsNullOrEmpty(s))
                modelEditor.Add(eNodeType.STLGeometry,s);
        }
        /// <summary>
        /// Same file choice as the Add handlers, but it calls Insert instead of Add with the same
        /// node kind.
        /// </summary>
        private void miInsertFixed_Click(object sender, EventArgs e)
        {
            string s = OpenSTL();
            if(!string.IsNullOrEmpty(s))
                modelEditor.Insert(eNodeType.RelativeFixedJoint,s);
        }

        private void miInsertTrl_Click(object sender, EventArgs e)
        {
            string s = OpenSTL();
            if(!string.IsNullOrEmpty(s))
                modelEditor.Insert(eNodeType.TranslationalJoint,s);
        }

        private void miInsertRot_Click(object sender, EventArgs e)
        {
            string s = OpenSTL();
            if(!string.IsNullOrEmpty(s))
                modelEditor.Insert(eNodeType.RotationalJoint,s);
        }
        private void miDelete_Click(object sender, EventArgs e)
        {
            modelEditor.Delete();
        }
        private void miUndo_Click(object sender, EventArgs e)
        {
            modelEditor.Undo();
        }
        private void miRedo_Click(object sender, EventArgs e)
        {
            modelEditor.Redo();
        }
        private void miChangeLayout_Click(object sender, EventArgs e)
        {
          modelEditor.ChangeLayout();
        }
        /// <summary>
        /// Steps the editor font by one unit; the Font- handler passes -1.0.
        /// </summary>
        private void miIncrFontSize_Click(object sender, EventArgs e)
        {
          modelEditor.ChangeFontSize(1.0);
        }
        private void miDecrFontSize_Click(object sender, EventArgs e)
        {
          modelEditor.ChangeFontSize(-1.0);
        }
        /// <summary>
        /// Works only while the level is below 2 and only if GetPermissions accepts. For example,
        /// PrmLvl 1 leads to the check and, on success, to full access and a refresh of the editor
        /// and menus. PrmLvl 2 or higher does nothing.
        /// </summary>
        private void miFullVersion_Click(object sender, EventArgs e)
        {
            if (CMD != null && (int)CMD.PrmLvl < 2)
            {
                if (GalveNia.CUser.GetPermissions(this, 0))
                {
                    CMD.GrantFullAccess(true);
                    modelEditor.Update();
                    SetControlVisibility();
                }
            }
        }
        /// <summary>
        /// Works only above level 1. It revokes full access and resets the tree to the JointGeom
        /// view, because SetControlVisibility then disables the tree-view menu unless the level is
        /// still above 1.
        /// </summary>
        private void miUserVersion_Click(object sender, EventArgs e)
        {
            if (CMD != null && (int)CMD.PrmLvl > 1)
            {
                CMD.GrantFullAccess(false);
                modelEditor.ChangeTreeView(ModelTree.DataHandling.TreeHandler.eTree.JointGeom);
                modelEditor.Update();
                SetControlVisibility();
            }
        }
        /// <summary>
        /// The same level check as the tree-view menu enabling, so a click on a disabled item still
        /// has no effect below level 2.
        /// </summary>
        private void miNormalTree_Click(object sender, EventArgs e)
        {
            if (CMD != null && (int)CMD.PrmLvl > 1)
            {
                modelEditor.ChangeTreeView(ModelTree.DataHandling.TreeHandler.eTree.JointGeom);
                modelEditor.Update();
            }
        }
        /// <summary>
        /// Switches to the LinkJoint tree, which is reachable only above permission level 1.
        /// </summary>
        private void miFullTree_Click(object sender, EventArgs e)
        {
            if (CMD != null && (int)CMD.PrmLvl > 1)
            {
                modelEditor.ChangeTreeView(ModelTree.DataHandling.TreeHandler.eTree.LinkJoint);
                modelEditor.Update();
            }
        }

        private void jogController_JogValueChanged()
        {

        }

        private void contextMenuLink_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
        /// <summary>
        /// When the window goes away, full access is revoked, the editor is disposed and the
        /// editor's event handlers are detached, before the base class finishes destroying the
        /// handle.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
          CMD.GrantFullAccess(false);
          modelEditor.Dispose();
          RemoveSubscriptions();
          base.OnHandleDestroyed(e);
        }
        #region TouchRealForm functions
        public override void DoResizeControls()
        {
        }
        public override void StoreOriginalSizes()
        {
        }
        #endregion
        #region Control visibility
        /// <summary>
        /// Refreshes every command-dependent item from the editor's current flags, and the
        /// tree-view menu from the permission level.
        /// </summary>
        void SetControlVisibility()
        {
            if( modelEditor != null)
                SetControlVisibility(modelEditor.GetEnabledCMDs());
            SetTreeViewMenu();
        }
        /// <summary>
        /// Each joint group follows one flag. The "Add new element" folder stays enabled while any
        /// of the add-joint, add-STL or insert-joint flags is set.
        /// </summary>
        void SetControlVisibility(CMDHandler.EnabledCMDs  cmdEn)
        {
            ((MenuItem)mi_AddFixed).Enabled     = cmdEn.AddJointEnabled;
            ((MenuItem)mi_AddTrl).Enabled       = cmdEn.AddJointEnabled;
            ((MenuItem)mi_AddRot).Enabled       = cmdEn.AddJointEnabled;
            ((MenuItem)mi_AddSubtree).Enabled   = cmdEn.AddJointEnabled;
            ((MenuItem)mi_AddSTL).Enabled       = cmdEn.AddSTLEnabled;

            ((MenuItem)mi_InsertFixed).Enabled  = cmdEn.InsertJointEnabled;
            ((MenuItem)mi_InsertTrl).Enabled    = cmdEn.InsertJointEnabled;
            ((MenuItem)mi_InsertRot).Enabled    = cmdEn.InsertJointEnabled;

            ((MenuItem)mi_Delete).Enabled       = cmdEn.DeleteEnabled;

            ((MenuItem)mi_Open).Enabled         = cmdEn.OpenEnabled;
            ((MenuItem)mi_Save).Enabled         = cmdEn.SaveEnabled;
            ((MenuItem)mi_SaveAs).Enabled       = cmdEn.SaveAsEnabled;

            ((MenuItem)mi_NewElem).Enabled      = cmdEn.AddJointEnabled || cmdEn.AddSTLEnabled || cmdEn.InsertJointEnabled ;

            // The softkey labels are refreshed after the enabled states change, so the softkey bar
            // matches the menu.
            if (softkeyForm != null)
            {
              softkeyForm.softkey.ChangeText();
            }
        }

        /// <summary>
        /// Enables the tree-view folder and each of its children only above level 1. For example,
        /// PrmLvl 1 disables the folder and both the Normal and Full items, and PrmLvl 2 enables
        /// all three.
        /// </summary>
        void SetTreeViewMenu()
        {
            if(modelEditor != null)
            {
                bool enat = ((int)CMD.PrmLvl > 1);

                for(int i = 0; i < mi_TreeView.MenuItems.Count; i++) mi_TreeView.MenuItems[i].Enabled = enat;
                ((MenuItem)mi_TreeView).Enabled = enat;
            }
        }
        #endregion

        #region (de)subscription
        /// <summary>
        /// Hooks selection changes to menu enabling and undo events to the undo and redo items.
        /// </summary>
        void AddSubscriptions()
        {
            modelEditor.SelectedItemChanged +=new ModelTree.ModelEditor.tSelectedItemChanged(ModelEditor_SelectedItemChanged);
            modelEditor.UndoActionExecuted  +=new ModelTree.UndoMotor.tActionExecuted(ModelEditor_UndoActionExecuted);
        }
        /// <summary>
        /// New delegate instances still detach the handlers, because delegate removal compares
        /// target and method.
        /// </summary>
        void RemoveSubscriptions()
        {
            modelEditor.SelectedItemChanged -=new ModelTree.ModelEditor.tSelectedItemChanged(ModelEditor_SelectedItemChanged);
            modelEditor.UndoActionExecuted  -=new ModelTree.UndoMotor.tActionExecuted(ModelEditor_UndoActionExecuted);
        }
        #endregion

        #region event handling
        /// <summary>
        /// The editor pushes the enabled commands for the new selection, so no query back to the
        /// editor is needed.
        /// </summary>
        private void ModelEditor_SelectedItemChanged(CMDHandler.EnabledCMDs cmdEn)
        {
            SetControlVisibility(cmdEn);
        }
        /// <summary>
        /// Undo and redo are enabled exactly when their stacks are non-empty, as reported with each
        /// executed action.
        /// </summary>
        private void ModelEditor_UndoActionExecuted(ModelTree.UndoActionArgs iArgs)
        {
            ((MenuItem)mi_Undo).Enabled = !iArgs.UndoStackEmpty;
            ((MenuItem)mi_Redo).Enabled = !iArgs.RedoStackEmpty;
        }
        #endregion
        /// <summary>
        /// Returns the chosen STL path, or an empty string on cancel, which callers check before
        /// changing the tree.
        /// </summary>
        string OpenSTL()
        {
            VELRETOROpenFileDialog ofd = new VELRETOROpenFileDialog();
            ofd.Filter            = "STL(.stl)|*.stl";
            if (ofd.ShowDialog() == DialogResult.OK)
                return ofd.FileName;
            else
                return string.Empty;
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then defers to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.ContextMenuStrip contextMenuLink;
        private System.Windows.Forms.ToolStripMenuItem jogGeometryToolStripMenuItem;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the menu items, assigns their softkey or folder modes, texts and click handlers,
        /// nests the sub-items under the View, Add new element, Permission and Tree View folders,
        /// places the editor into an ElementHost that fills ClientPanel, and hooks Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Placement));
            this.contextMenuLink = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.jogGeometryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editorHost = new System.Windows.Forms.Integration.ElementHost();
            this.modelEditor = new GarviNia.ModelTree.ModelEditor();
            this.contextMenuLink.SuspendLayout();
            this.mi_New = new TelmeDor.VelretorMenuItem();
            this.mi_Open = new TelmeDor.VelretorMenuItem();
            this.mi_Save = new TelmeDor.VelretorMenuItem();
            this.mi_SaveAs = new TelmeDor.VelretorMenuItem();
            this.mi_NewElem = new TelmeDor.VelretorMenuItem();
            this.mi_Delete = new TelmeDor.VelretorMenuItem();
            this.mi_View = new TelmeDor.VelretorMenuItem();
            this.mi_Undo = new TelmeDor.VelretorMenuItem();
            this.mi_Redo = new TelmeDor.VelretorMenuItem();
            this.mi_Extras = new TelmeDor.VelretorMenuItem();
            this.mi_TreeView = new TelmeDor.VelretorMenuItem();
            this.mi_AddFixed = new TelmeDor.VelretorMenuItem();
            this.mi_AddTrl = new TelmeDor.VelretorMenuItem();
            this.mi_AddRot = new TelmeDor.VelretorMenuItem();
            this.mi_AddSubtree = new TelmeDor.VelretorMenuItem();
            this.mi_AddSTL = new TelmeDor.VelretorMenuItem();
            this.mi_InsertFixed = new TelmeDor.VelretorMenuItem();
            this.mi_InsertTrl = new TelmeDor.VelretorMenuItem();
            this.mi_InsertRot = new TelmeDor.VelretorMenuItem();
            this.mi_ChangeLayout = new TelmeDor.VelretorMenuItem();
            this.mi_IncrFontSize = new TelmeDor.VelretorMenuItem();
            this.mi_DecrFontSize = new TelmeDor.VelretorMenuItem();
            this.mi_FullVersion = new TelmeDor.VelretorMenuItem();
            this.mi_UserVersion = new TelmeDor.VelretorMenuItem();
            this.mi_NormalTree = new TelmeDor.VelretorMenuItem();
            this.mi_FullTree = new TelmeDor.VelretorMenuItem();
            this.SuspendLayout();
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_New);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_Open);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_Save);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_SaveAs);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_View);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_NewElem);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_Undo);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_Redo);
            this.mainMenuVELRETOR.MenuItems.Add(this.mi_Delete);
            // 
            // mainMenuOperation
            // 
            this.mainMenuOperation.MenuItems.Add(this.mi_Extras);
            this.mainMenuOperation.MenuItems.Add(this.mi_TreeView);
            // 
            // mi_New
            // 
            resources.ApplyResources(this.mi_New, "mi_New");
            this.mi_New.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_New.Text = "New";
            this.mi_New.Click += new System.EventHandler(this.miNew_Click);
            // 
            // mi_Open
            // 
            resources.ApplyResources(this.mi_Open, "mi_Open");
            this.mi_Open.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_Open.Text = "Open";
            this.mi_Open.Click += new System.EventHandler(this.miOpen_Click);
            // 
            // mi_Save
            // 
            resources.ApplyResources(this.mi_Save, "mi_Save");
            this.mi_Save.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_Save.Text = "Save";
            this.mi_Save.Click += new System.EventHandler(this.miSave_Click);
            // 
            // mi_SaveAs
            // 
            resources.ApplyResources(this.mi_SaveAs, "mi_SaveAs");
            this.mi_SaveAs.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_SaveAs.Text = "Save As";
            this.mi_SaveAs.Click += new System.EventHandler(this.miSaveAs_Click);
            // 
            // mi_View
            // 
            resources.ApplyResources(this.mi_View, "mi_View");
            this.mi_View.Type = TelmeDor.VelretorMenuItem.tItemMode.Folder;
            this.mi_View.Text = "View";
            this.mi_View.MenuItems.Add(this.mi_ChangeLayout);
            this.mi_View.MenuItems.Add(this.mi_IncrFontSize);
            this.mi_View.MenuItems.Add(this.mi_DecrFontSize);
            // 
            // mi_ChangeLayout
            // 
            resources.ApplyResources(this.mi_ChangeLayout, "mi_ChangeLayout");
            this.mi_ChangeLayout.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_ChangeLayout.Text = "Change layout";
            this.mi_ChangeLayout.Click += new System.EventHandler(this.miChangeLayout_Click);
            // 
            // mi_IncrFontSize
            // 
            resources.ApplyResources(this.mi_IncrFontSize, "mi_IncrFontSize");
            this.mi_IncrFontSize.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_IncrFontSize.Text = "Font+";
            this.mi_IncrFontSize.Click += new System.EventHandler(this.miIncrFontSize_Click);
            // 
            // mi_DecrFontSize
            // 
            resources.ApplyResources(this.mi_DecrFontSize, "mi_DecrFontSize");
            this.mi_DecrFontSize.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_DecrFontSize.Text = "Font-";
            this.mi_DecrFontSize.Click += new System.EventHandler(this.miDecrFontSize_Click);
            // 
            // mi_NewElem
            // 
            resources.ApplyResources(this.mi_NewElem, "mi_AddNew");
            this.mi_NewElem.Type = TelmeDor.VelretorMenuItem.tItemMode.Folder;
            this.mi_NewElem.Text = "Add new element";
            this.mi_NewElem.MenuItems.Add(this.mi_AddFixed);
            this.mi_NewElem.MenuItems.Add(this.mi_AddTrl);
            this.mi_NewElem.MenuItems.Add(this.mi_AddRot);
            this.mi_NewElem.MenuItems.Add(this.mi_AddSubtree);
            this.mi_NewElem.MenuItems.Add(this.mi_AddSTL);
            this.mi_NewElem.MenuItems.Add(this.mi_InsertFixed);
            this.mi_NewElem.MenuItems.Add(this.mi_InsertTrl);
            this.mi_NewElem.MenuItems.Add(this.mi_InsertRot);
            // 
            // mi_AddFixed
            // 
            resources.ApplyResources(this.mi_AddFixed, "mi_AddFixed");
            this.mi_AddFixed.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_AddFixed.Text = "Add fix";
            this.mi_AddFixed.Click += new System.EventHandler(this.miAddFixed_Click);
            // 
            // mi_AddTrl
            // 
            resources.ApplyResources(this.mi_AddTrl, "mi_AddTrl");
            this.mi_AddTrl.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_AddTrl.Text = "Add translational";
            this.mi_AddTrl.Click += new System.EventHandler(this.miAddTrl_Click);
            // 
            // mi_AddRot
            // 
            resources.ApplyResources(this.mi_AddRot, "mi_AddRot");
            this.mi_AddRot.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_AddRot.Text = "Add rotational";
            this.mi_AddRot.Click += new System.EventHandler(this.miAddRot_Click);
            // 
            // mi_AddSubtree
            // 
            resources.ApplyResources(this.mi_AddSubtree, "mi_AddSubtree");
            this.mi_AddSubtree.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_AddSubtree.Text = "Add subtree";
            this.mi_AddSubtree.Click += new System.EventHandler(this.miAddSubtree_Click);
            // 
            // mi_AddSTL
            // 
            resources.ApplyResources(this.mi_AddSTL, "mi_AddSTL");
            this.mi_AddSTL.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_AddSTL.Text = "Add STL";
            this.mi_AddSTL.Click += new System.EventHandler(this.miAddSTL_Click);
            // 
            // mi_InsertFixed
            // 
            resources.ApplyResources(this.mi_InsertFixed, "mi_InsertFixed");
            this.mi_InsertFixed.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_InsertFixed.Text = "Insert fix";
            this.mi_InsertFixed.Click += new System.EventHandler(this.miInsertFixed_Click);
            // 
            // mi_InsertTrl
            // 
            resources.ApplyResources(this.mi_InsertTrl, "mi_InsertTrl");
            this.mi_InsertTrl.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_InsertTrl.Text = "Insert translational";
            this.mi_InsertTrl.Click += new System.EventHandler(this.miInsertTrl_Click);
            // 
            // mi_InsertRot
            // 
            resources.ApplyResources(this.mi_InsertRot, "mi_InsertRot");
            this.mi_InsertRot.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_InsertRot.Text = "Insert rotational";
            this.mi_InsertRot.Click += new System.EventHandler(this.miInsertRot_Click);
            // 
            // mi_Undo
            // 
            resources.ApplyResources(this.mi_Undo, "mi_Undo");
            this.mi_Undo.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_Undo.Text = "Undo";
            this.mi_Undo.Click += new System.EventHandler(this.miUndo_Click);
            // 
            // mi_Redo
            // 
            resources.ApplyResources(this.mi_Redo, "mi_Redo");
            this.mi_Redo.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_Redo.Text = "Redo";
            this.mi_Redo.Click += new System.EventHandler(this.miRedo_Click);
            // 
            // mi_Delete
            // 
            resources.ApplyResources(this.mi_Delete, "mi_Delete");
            this.mi_Delete.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_Delete.Text = "Delete selected";
            this.mi_Delete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // mi_Extras
            // 
            resources.ApplyResources(this.mi_Extras, "mi_Extras");
            this.mi_Extras.Type = TelmeDor.VelretorMenuItem.tItemMode.Folder;
            this.mi_Extras.Text = "Permission";
            this.mi_Extras.MenuItems.Add(this.mi_FullVersion);
            this.mi_Extras.MenuItems.Add(this.mi_UserVersion);
            // 
            // mi_FullVersion
            // 
            resources.ApplyResources(this.mi_FullVersion, "mi_FullVersion");
            this.mi_FullVersion.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_FullVersion.Text = "Full version";
            this.mi_FullVersion.Click += new System.EventHandler(this.miFullVersion_Click);
            // 
            // mi_UserVersion
            // 
            resources.ApplyResources(this.mi_UserVersion, "mi_UserVersion");
            this.mi_UserVersion.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_UserVersion.Text = "User version";
            this.mi_UserVersion.Click += new System.EventHandler(this.miUserVersion_Click);
            // 
            // mi_TreeView
            // 
            resources.ApplyResources(this.mi_TreeView, "mi_TreeView");
            this.mi_TreeView.Type = TelmeDor.VelretorMenuItem.tItemMode.Folder;
            this.mi_TreeView.Text = "Tree View";
            this.mi_TreeView.MenuItems.Add(this.mi_NormalTree);
            this.mi_TreeView.MenuItems.Add(this.mi_FullTree);
            // 
            // mi_NormalTree
            // 
            resources.ApplyResources(this.mi_NormalTree, "mi_NormalTree");
            this.mi_NormalTree.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_NormalTree.Text = "Normal";
            this.mi_NormalTree.Click += new System.EventHandler(this.miNormalTree_Click);
            // 
            // mi_FullTree
            // 
            resources.ApplyResources(this.mi_FullTree, "mi_FullTree");
            this.mi_FullTree.Type = TelmeDor.VelretorMenuItem.tItemMode.SoftkeyItem;
            this.mi_FullTree.Text = "Full";
            this.mi_FullTree.Click += new System.EventHandler(this.miFullTree_Click);
            // 
            // contextMenuLink
            // 
            this.contextMenuLink.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.jogGeometryToolStripMenuItem});
            this.contextMenuLink.Name = "contextMenuStrip1";
            this.contextMenuLink.Size = new System.Drawing.Size(145, 26);
            // 
            // jogGeometryToolStripMenuItem
            // 
            this.jogGeometryToolStripMenuItem.Name = "jogGeometryToolStripMenuItem";
            this.jogGeometryToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.jogGeometryToolStripMenuItem.Text = "JogGeometry";
            // 
            // editorHost
            // 
            this.editorHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editorHost.Location = new System.Drawing.Point(0, 0);
            this.editorHost.Name = "editorHost";
            this.editorHost.Size = new System.Drawing.Size(200, 100);
            this.editorHost.TabIndex = 1;
            this.editorHost.Text = "editorHost";
            this.editorHost.Child = this.modelEditor;
            this.editorHost.BackColor = System.Drawing.Color.White;
            // 
            // Placement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(823, 551);
            this.ClientPanel.Controls.Add(this.editorHost);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "Placement";
            this.Text = "Machine model Editor";
            this.Load += new System.EventHandler(this.Placement_Load);
            this.contextMenuLink.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #region Controls

        /// <summary>
        /// Bridges the editor control into this Windows Forms window and docks it to fill the
        /// client panel.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost editorHost;
        /// <summary>
        /// Editor created in InitializeComponent; all commands go through it, and it is disposed
        /// when the window handle is destroyed.
        /// </summary>
        private GarviNia.ModelTree.ModelEditor modelEditor;
        private TelmeDor.VelretorMenuItem mi_New;
        private TelmeDor.VelretorMenuItem mi_Open;
        private TelmeDor.VelretorMenuItem mi_Save;
        private TelmeDor.VelretorMenuItem mi_SaveAs;
        private TelmeDor.VelretorMenuItem mi_NewElem;
        private TelmeDor.VelretorMenuItem mi_Delete;
        private TelmeDor.VelretorMenuItem mi_View;
        private TelmeDor.VelretorMenuItem mi_Undo;
        private TelmeDor.VelretorMenuItem mi_Redo;
        private TelmeDor.VelretorMenuItem mi_Extras;
        private TelmeDor.VelretorMenuItem mi_TreeView;
        private TelmeDor.VelretorMenuItem mi_AddFixed;
        private TelmeDor.VelretorMenuItem mi_AddTrl;
        private TelmeDor.VelretorMenuItem mi_AddRot;
        private TelmeDor.VelretorMenuItem mi_AddSubtree;
        private TelmeDor.VelretorMenuItem mi_AddSTL;
        private TelmeDor.VelretorMenuItem mi_InsertFixed;
        private TelmeDor.VelretorMenuItem mi_InsertTrl;
        private TelmeDor.VelretorMenuItem mi_InsertRot;
        private TelmeDor.VelretorMenuItem mi_ChangeLayout;
        private TelmeDor.VelretorMenuItem mi_IncrFontSize;
        private TelmeDor.VelretorMenuItem mi_DecrFontSize;
        private TelmeDor.VelretorMenuItem mi_FullVersion;
        private TelmeDor.VelretorMenuItem mi_UserVersion;
        #endregion

        #region view member
        /// <summary>
        /// Tree-view choices, enabled only above permission level 1.
        /// </summary>
        private TelmeDor.VelretorMenuItem mi_NormalTree;
        private TelmeDor.VelretorMenuItem mi_FullTree;
        #endregion

    }
}
