/*
 * Hosts a WPF model tree editor inside a touch form and turns menu clicks into editor commands,
 * keeping each menu item's enabled state in step with the editor. The constructor stores the scene
 * handler, loader and temp node handler. Init then passes them, together with the AsyncCMD, to the
 * editor, so Init has to run before the form loads. Open and Save As work in two steps: the
 * editor's Begin call later invokes FileOpCallback, which either finishes the pending command or
 * cancels it. CMD.PrmLvl decides whether the tree view menu and the permission switches do
 * anything, and access is dropped back to user level when the form's handle is destroyed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using GLVisualizerNET;
using GalveNia;
using System.Windows.Media.Media3D;
using GarviNia.ModelTree;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using System.Collections.Concurrent;

namespace GarviNia
{
  /// <summary>
  /// Derives from TouchForm, which supplies the caption bar, mainMenuNCT, mainMenuOperation,
  /// ClientPanel and softkeyForm used below.
  /// </summary>
  public class Placement : TouchForm
  {
    #region member

    #region sender-events
    /// <summary>
    /// The constructor stores these three objects, and Init hands them to modelEditor.Init without
    /// using them otherwise.
    /// </summary>
    private SceneHandler m_sceneHandler = null;
    private SceneLoaderNET m_sceneLodaer = null;
    private TempNodeHandler m_tempNodeHandler = null;
    /// <summary>
    /// Stays null until Init runs; the permission and tree view handlers check for null before
    /// reading PrmLvl.
    /// </summary>
    private AsyncCMD CMD = null;

    #endregion

    private ContextMenuStrip contextMenuLink;
    private ToolStripMenuItem jogGeometryToolStripMenuItem;
    /// <summary>
    /// Hosts modelEditor as its child and fills ClientPanel.
    /// </summary>
    private System.Windows.Forms.Integration.ElementHost editorHost;
    private GarviNia.ModelTree.ModelEditor modelEditor;
    private VelretorMenuItem mi_New;
    private VelretorMenuItem mi_Open;
    private VelretorMenuItem mi_Save;
    private VelretorMenuItem mi_SaveAs;
    private VelretorMenuItem mi_NewElem;
    private VelretorMenuItem mi_Delete;
    private VelretorMenuItem mi_View;
    private VelretorMenuItem mi_Undo;
    private VelretorMenuItem mi_Redo;
    private VelretorMenuItem mi_Extras;
    private VelretorMenuItem mi_TreeView;
    private VelretorMenuItem mi_AddFixed;
    private VelretorMenuItem mi_AddTrl;
    private VelretorMenuItem mi_AddRot;
    private VelretorMenuItem mi_AddSubtree;
    private VelretorMenuItem mi_AddSTL;
    private VelretorMenuItem mi_InsertFixed;
    private VelretorMenuItem mi_InsertTrl;
    private VelretorMenuItem mi_InsertRot;
    private VelretorMenuItem mi_ChangeLayout;
    private VelretorMenuItem mi_IncrFontSize;
    private VelretorMenuItem mi_DecrFontSize;
    private VelretorMenuItem mi_FullVersion;
    private VelretorMenuItem mi_UserVersion;
    private VelretorMenuItem mi_NormalTree;
    private VelretorMenuItem mi_FullTree;

    #endregion

    #region constructor
    /// <summary>
    /// default constructor
    /// </summary>
    public Placement(SceneHandler vEnt, SceneLoaderNET loader, TempNodeHandler vNode)
    {
      // init members
      m_sceneHandler = vEnt;
      m_sceneLodaer = loader;
      m_tempNodeHandler = vNode;

      // Creates modelEditor and every menu item, so every handler below can assume they are
      // non-null.
      this.InitializeComponent();

      // touch
      this.CloseReally = true;
      this.MoveEnabled = true;
      this.captionBar.MoveBtnVisible = true;
      this.Caption = "NCT Model Editor";

      this.ChannelIndex = -1;

      this.ServiceWindow = true;

      this.captionBar.MenuBtnVisible = false;
    }
    #endregion

    #region public interface
    /// <summary>
    /// Gives the editor all four collaborators and then syncs the menus. Undo and Redo start
    /// disabled until UndoActionExecuted reports a non-empty stack.
    /// </summary>
    public void Init(AsyncCMD iCMD)
    {
      CMD = iCMD;
      modelEditor.Init(m_sceneHandler, m_sceneLodaer, m_tempNodeHandler, CMD);
      SetControlVisibility();
      mi_Undo.Enabled = false;
      mi_Redo.Enabled = false;

    }

    /// <summary>
    /// The null check lets the tool id map be forwarded even when the editor does not exist.
    /// </summary>
    public void SetToolNodes(SortedList<int, int> toolNodeXFrameIDs)
    {
      if (modelEditor != null)
        modelEditor.SetToolIDs(toolNodeXFrameIDs);
    }

    /// <summary>
    /// Subscribes first so that no selection or undo event is missed. The refresh goes through
    /// SetTreeViewMenu, which reads CMD.PrmLvl, so Init must already have set CMD.
    /// </summary>
    void Placement_Load(object sender, EventArgs e)
    {
      AddSubscriptions();
      SetControlVisibility();
    }

    public ModelTree.TreeEditorInterface GetEditor()
    {
      return modelEditor.GetEditor();
    }
    #endregion

    #region Control events


    void miNew_Click(object sender, EventArgs e)
    {
      modelEditor.New();
      SetControlVisibility();
    }

    /// <summary>
    /// Does not open anything directly; the editor calls FileOpCallback once the user confirms or
    /// cancels.
    /// </summary>
    void miOpen_Click(object sender, EventArgs e)
    {
      modelEditor.BeginOpen(FileOpCallback);
    }

    void miSave_Click(object sender, EventArgs e)
    {
      // Saves synchronously, unlike Save As, which goes through FileOpCallback.
      modelEditor.Save();
    }

    void miSaveAs_Click(object sender, EventArgs e)
    {
      modelEditor.BeginSaveAs(FileOpCallback);
    }

    /// <summary>
    /// OpenSTL returns an empty string when the dialog is cancelled, so the guard means a cancelled
    /// dialog adds nothing.
    /// </summary>
    void miAddFixed_Click(object sender, EventArgs e)
    {
      string relPath = OpenSTL();
      if (!string.IsNullOrEmpty(relPath))
        modelEditor.Add(eAddType.RelativeFixedJoint, relPath);
    }

    void miAddTrl_Click(object sender, EventArgs e)
    {
      string relPath = OpenSTL();
      if (!string.IsNullOrEmpty(relPath))
        modelEditor.Add(eAddType.TranslationalJoint, relPath);
    }

    void miAddRot_Click(object sender, EventArgs e)
    {
      string relPath = OpenSTL();
      if (!string.IsNullOrEmpty(relPath))
        modelEditor.Add(eAddType.RotationalJoint, relPath);
    }

    /// <summary>
    /// Picks an .xml scene file instead of an STL file and adds it as a subtree joint; cancelling
    /// the dialog adds nothing.
    /// </summary>
    void miAddSubtree_Click(object sender, EventArgs e)
    {
      VELRETOROpenFileDialog openFileDialog = new VELRETOROpenFileDialog();
      // Configure open file dialog box 
      openFileDialog.Filter = "NCTScene(.xml)|*.xml";
      // Show open file dialog box 
      if (openFileDialog.ShowDialog() == DialogResult.OK)
      {
        modelEditor.Add(eAddType.SubTreeJoint, openFileDialog.FileName);
      }
    }

    void miAddSTL_Click(object sender, EventArgs e)
    {
      string relPath = OpenSTL();
      if (!string.IsNullOrEmpty(relPath))
        modelEditor.Add(eAddType.STLGeometry, relPath);
    }

    /// <summary>
    /// Works like the Add handlers, but calls Insert with the same joint types.
    /// </summary>
    void miInsertFixed_Click(object sender, EventArgs e)
    {
      string relPath = OpenSTL();
      if (!string.IsNullOrEmpty(relPath))
      modelEditor.Insert(eAddType.RelativeFixedJoint, relPath);
    }

    void miInsertTrl_Click(object sender, EventArgs e)
    {
      string relPath = OpenSTL();
      if (!string.IsNullOrEmpty(relPath))
      modelEditor.Insert(eAddType.TranslationalJoint, relPath);
    }

    void miInsertRot_Click(object sender, EventArgs e)
    {
      string relPath = OpenSTL();
      if (!string.IsNullOrEmpty(relPath))
      modelEditor.Insert(eAddType.RotationalJoint, relPath);
    }

    void miDelete_Click(object sender, EventArgs e)
    {
      modelEditor.Delete();
    }

    void miUndo_Click(object sender, EventArgs e)
    {
      modelEditor.Undo();
    }

    void miRedo_Click(object sender, EventArgs e)
    {
      modelEditor.Redo();
    }

    void miChangeLayout_Click(object sender, EventArgs e)
    {
      modelEditor.ChangeLayout();
    }

    /// <summary>
    /// Steps the font size by one unit; the decrease handler passes -1.
    /// </summary>
    void miIncrFontSize_Click(object sender, EventArgs e)
    {
      modelEditor.ChangeFontSize(1);
    }

    void miDecrFontSize_Click(object sender, EventArgs e)
    {
      modelEditor.ChangeFontSize(-1);
    }

    /// <summary>
    /// Raises access only when the level is below 2 and CUser.GetPermissions(this, 0) succeeds. The
    /// editor is then told through PrmChanged, and the menus are recomputed so the tree view items
    /// match the new level.
    /// </summary>
    void miFullVersion_Click(object sender, EventArgs e)
    {
      if (CMD != null && (int)CMD.PrmLvl < 2)
      {
        if (CUser.GetPermissions(this, 0))
        {
          CMD.GrantFullAccess(true);
          modelEditor.PrmChanged();

          SetControlVisibility();
        }
      }
    }

    /// <summary>
    /// Dropping back needs no permission prompt; it applies only when the level is above 1.
    /// </summary>
    void miUserVersion_Click(object sender, EventArgs e)
    {
      if (CMD != null && (int)CMD.PrmLvl > 1)
      {
        CMD.GrantFullAccess(false);
        modelEditor.PrmChanged();

        SetControlVisibility();
      }
    }

    /// <summary>
    /// Switching the tree view requires level 2 or higher and is followed by Update on the editor.
    /// </summary>
    void miNormalTree_Click(object sender, EventArgs e)
    {
      if (CMD != null && (int)CMD.PrmLvl > 1)
      {
        modelEditor.ChangeTreeView(TreeHandler.eTree.Developed);
        modelEditor.Update();
      }
    }

    void miFullTree_Click(object sender, EventArgs e)
    {
      if (CMD != null && (int)CMD.PrmLvl > 1)
      {
        modelEditor.ChangeTreeView(TreeHandler.eTree.Full);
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
    /// Reverts to user access before disposing the editor and removing the subscriptions, so full
    /// access granted through this form does not outlast its handle. CMD is used without a null
    /// check, so Init must have run.
    /// </summary>
    protected override void OnHandleDestroyed(EventArgs e)
    {
      // revert to user version
      CMD.GrantFullAccess(false);

      modelEditor.Dispose();
      RemoveSubscriptions();

      base.OnHandleDestroyed(e);
    }


    #endregion
    #region protected

    public override void DoResizeControls()
    {
    }

    public override void StoreOriginalSizes()
    {
    }
    #endregion
    #region private methods

    /// <summary>
    /// Takes the flags from the editor when it exists; the tree view menu is refreshed either way.
    /// </summary>
    void SetControlVisibility()
    {
      if (modelEditor != null)
        SetControlVisibility(modelEditor.GetEnabledCMDs());

      SetTreeViewMenu();
    }

    /// <summary>
    /// A single flag drives several items: for example, AddJointEnabled sets all four Add joint
    /// items. The group item follows its children, so with only InsertJointEnabled true the group
    /// is enabled and only the insert items are active. Afterwards the softkey text is refreshed if
    /// a softkey form exists.
    /// </summary>
    void SetControlVisibility(ModelCMDHandler.EnabledCMDs cmdEn)
    {
      mi_AddFixed.Enabled = cmdEn.AddJointEnabled;
      mi_AddTrl.Enabled = cmdEn.AddJointEnabled;
      mi_AddRot.Enabled = cmdEn.AddJointEnabled;
      mi_AddSubtree.Enabled = cmdEn.AddJointEnabled;
      mi_AddSTL.Enabled = cmdEn.AddSTLEnabled;

      mi_InsertFixed.Enabled = cmdEn.InsertJointEnabled;
      mi_InsertTrl.Enabled = cmdEn.InsertJointEnabled;
      mi_InsertRot.Enabled = cmdEn.InsertJointEnabled;

      mi_Delete.Enabled = cmdEn.DeleteEnabled;

      mi_New.Enabled = cmdEn.OpenEnabled;
      mi_Open.Enabled = cmdEn.OpenEnabled;

      mi_Save.Enabled = cmdEn.SaveEnabled;
      mi_SaveAs.Enabled = cmdEn.SaveAsEnabled;

      mi_NewElem.Enabled = (cmdEn.AddJointEnabled || cmdEn.AddSTLEnabled || cmdEn.InsertJointEnabled);

      if (softkeyForm != null)
      {
        softkeyForm.softkey.ChangeText();
      }
    }

    /// <summary>
    /// Enables the group and each of its children only above level 1: level 2 enables Normal and
    /// Full, while level 1 disables both along with the group.
    /// </summary>
    void SetTreeViewMenu()
    {
      if (modelEditor != null)
      {
        bool enabled = (int)CMD.PrmLvl > 1;
        for (int i = 0; i < mi_TreeView.MenuItems.Count; ++i)
          mi_TreeView.MenuItems[i].Enabled = enabled;
        mi_TreeView.Enabled = enabled;
      }
    }

    /// <summary>
    /// add local event subscriptions
    /// </summary>
    void AddSubscriptions()
    {
      modelEditor.SelectedItemChanged += ModelEditor_SelectedItemChanged;
      modelEditor.UndoActionExecuted += ModelEditor_UndoActionExecuted;
    }

    /// <summary>
    /// remove local event subscriptions
    /// </summary>
    void RemoveSubscriptions()
    {
      modelEditor.SelectedItemChanged -= ModelEditor_SelectedItemChanged;
      modelEditor.UndoActionExecuted -= ModelEditor_UndoActionExecuted;
    }

    /// <summary>
    /// The editor raises this event with fresh flags whenever the selection changes.
    /// </summary>
    void ModelEditor_SelectedItemChanged(ModelCMDHandler.EnabledCMDs cmdEn)
    {
      SetControlVisibility(cmdEn);
    }

    /// <summary>
    /// Each button follows its own stack, so after undoing the only action Undo is disabled and
    /// Redo is enabled.
    /// </summary>
    void ModelEditor_UndoActionExecuted(UndoActionArgs iArgs)
    {
      mi_Undo.Enabled = !iArgs.UndoStackEmpty;
      mi_Redo.Enabled = !iArgs.RedoStackEmpty;
    }

    /// <summary>
    /// An empty string signals that the dialog was cancelled; callers test for it with
    /// IsNullOrEmpty.
    /// </summary>
    string OpenSTL()
    {
      VELRETOROpenFileDialog openFileDialog = new VELRETOROpenFileDialog();
      // Configure open file dialog box 
      openFileDialog.Filter = "STL(.stl)|*.stl";
      // Show open file dialog box 
      if (openFileDialog.ShowDialog() == DialogResult.OK)
        return openFileDialog.FileName;
      return string.Empty;
    }

    /// <summary>
    /// A true result means the user confirmed. The pending command type then decides whether SaveAs
    /// or Open finishes it, and any other type does nothing.
    /// </summary>
    void FileOpCallback(bool iRes)
    {
      if (iRes)
      {
        switch (modelEditor.CmdProcessing)
        {
          case ModelCMDHandler.eCmdType.SaveAs:
            if (modelEditor.SaveAs())
            {
            }
            break;
          case ModelCMDHandler.eCmdType.Open:
            // After a successful open the menus are recomputed for the new tree and Undo and Redo
            // are disabled.
            if (modelEditor.Open())
            {
              SetControlVisibility();
              mi_Undo.Enabled = false;
              mi_Redo.Enabled = false;
            }
            break;
        }
      }
      else
        modelEditor.CancelCommand();
    }
    #endregion

    #region private member
    private NCTSaveFileDialog saveSceneFileDialog = new NCTSaveFileDialog();

    #endregion

    #region Member

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes only the designer container; modelEditor is disposed in OnHandleDestroyed.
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
      // mainMenuNCT, mainMenuOperation
      //
      this.mainMenuNCT.MenuItems.Add(this.mi_New);
      this.mainMenuNCT.MenuItems.Add(this.mi_Open);
      this.mainMenuNCT.MenuItems.Add(this.mi_Save);
      this.mainMenuNCT.MenuItems.Add(this.mi_SaveAs);
      this.mainMenuNCT.MenuItems.Add(this.mi_View);
      this.mainMenuNCT.MenuItems.Add(this.mi_NewElem);
      this.mainMenuNCT.MenuItems.Add(this.mi_Undo);
      this.mainMenuNCT.MenuItems.Add(this.mi_Redo);
      this.mainMenuNCT.MenuItems.Add(this.mi_Delete);
      this.mainMenuOperation.MenuItems.Add(this.mi_Extras);
      this.mainMenuOperation.MenuItems.Add(this.mi_TreeView);
      //
      // mi_New
      //
      resources.ApplyResources(this.mi_New, "mi_New");
      this.mi_New.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_New)).Text = "New";
      ((System.Windows.Forms.MenuItem)(this.mi_New)).Click += new System.EventHandler(this.miNew_Click);
      //
      // mi_Open
      //
      resources.ApplyResources(this.mi_Open, "mi_Open");
      this.mi_Open.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_Open)).Text = "Open";
      ((System.Windows.Forms.MenuItem)(this.mi_Open)).Click += new System.EventHandler(this.miOpen_Click);
      //
      // mi_Save
      //
      resources.ApplyResources(this.mi_Save, "mi_Save");
      this.mi_Save.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_Save)).Text = "Save";
      ((System.Windows.Forms.MenuItem)(this.mi_Save)).Click += new System.EventHandler(this.miSave_Click);
      //
      // mi_SaveAs
      //
      resources.ApplyResources(this.mi_SaveAs, "mi_SaveAs");
      this.mi_SaveAs.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_SaveAs)).Text = "Save As";
      ((System.Windows.Forms.MenuItem)(this.mi_SaveAs)).Click += new System.EventHandler(this.miSaveAs_Click);
      //
      // mi_View
      //
      resources.ApplyResources(this.mi_View, "mi_View");
      this.mi_View.Type = TelmeDor.VelretorMenuItem.tItemMode.Group;
      ((System.Windows.Forms.MenuItem)(this.mi_View)).Text = "View";
      this.mi_View.MenuItems.Add(this.mi_ChangeLayout);
      this.mi_View.MenuItems.Add(this.mi_IncrFontSize);
      this.mi_View.MenuItems.Add(this.mi_DecrFontSize);
      //
      // mi_ChangeLayout
      //
      resources.ApplyResources(this.mi_ChangeLayout, "mi_ChangeLayout");
      this.mi_ChangeLayout.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_ChangeLayout)).Text = "Change layout";
      ((System.Windows.Forms.MenuItem)(this.mi_ChangeLayout)).Click += new System.EventHandler(this.miChangeLayout_Click);
      
      //
      // mi_IncrFontSize
      //
      resources.ApplyResources(this.mi_IncrFontSize, "mi_IncrFontSize");
      this.mi_IncrFontSize.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_IncrFontSize)).Text = "Font+";
      ((System.Windows.Forms.MenuItem)(this.mi_IncrFontSize)).Click += new System.EventHandler(this.miIncrFontSize_Click);
      //
      // mi_DecrFontSize
      //
      resources.ApplyResources(this.mi_DecrFontSize, "mi_DecrFontSize");
      this.mi_DecrFontSize.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_DecrFontSize)).Text = "Font-";
      ((System.Windows.Forms.MenuItem)(this.mi_DecrFontSize)).Click += new System.EventHandler(this.miDecrFontSize_Click);
      //
      // mi_NewElem
      //
      resources.ApplyResources(this.mi_NewElem, "mi_AddNew");
      this.mi_NewElem.Type = TelmeDor.VelretorMenuItem.tItemMode.Group;
      ((System.Windows.Forms.MenuItem)(this.mi_NewElem)).Text = "Add new element";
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
      this.mi_AddFixed.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_AddFixed)).Text = "Add fix";
      ((System.Windows.Forms.MenuItem)(this.mi_AddFixed)).Click += new System.EventHandler(this.miAddFixed_Click);
      //
      // mi_AddTrl
      //
      resources.ApplyResources(this.mi_AddTrl, "mi_AddTrl");
      this.mi_AddTrl.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_AddTrl)).Text = "Add translational";
      ((System.Windows.Forms.MenuItem)(this.mi_AddTrl)).Click += new System.EventHandler(this.miAddTrl_Click);
      //
      // mi_AddRot
      //
      resources.ApplyResources(this.mi_AddRot, "mi_AddRot");
      this.mi_AddRot.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_AddRot)).Text = "Add rotational";
      ((System.Windows.Forms.MenuItem)(this.mi_AddRot)).Click += new System.EventHandler(this.miAddRot_Click);
      //
      // mi_AddSubtree
      //
      resources.ApplyResources(this.mi_AddSubtree, "mi_AddSubtree");
      this.mi_AddSubtree.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_AddSubtree)).Text = "Add subtree";
      ((System.Windows.Forms.MenuItem)(this.mi_AddSubtree)).Click += new System.EventHandler(this.miAddSubtree_Click);
      //
      // mi_AddSTL
      //
      resources.ApplyResources(this.mi_AddSTL, "mi_AddSTL");
      this.mi_AddSTL.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_AddSTL)).Text = "Add STL";
      ((System.Windows.Forms.MenuItem)(this.mi_AddSTL)).Click += new System.EventHandler(this.miAddSTL_Click);
      //
      // mi_InsertFixed
      //
      resources.ApplyResources(this.mi_InsertFixed, "mi_InsertFixed");
      this.mi_InsertFixed.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_InsertFixed)).Text = "Insert fix";
      ((System.Windows.Forms.MenuItem)(this.mi_InsertFixed)).Click += new System.EventHandler(this.miInsertFixed_Click);
      //
      // mi_InsertTrl
      //
      resources.ApplyResources(this.mi_InsertTrl, "mi_InsertTrl");
      this.mi_InsertTrl.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_InsertTrl)).Text = "Insert translational";
      ((System.Windows.Forms.MenuItem)(this.mi_InsertTrl)).Click += new System.EventHandler(this.miInsertTrl_Click);
      //
      // mi_InsertRot
      //
      resources.ApplyResources(this.mi_InsertRot, "mi_InsertRot");
      this.mi_InsertRot.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_InsertRot)).Text = "Insert rotational";
      ((System.Windows.Forms.MenuItem)(this.mi_InsertRot)).Click += new System.EventHandler(this.miInsertRot_Click);
      //
      // mi_Undo
      //
      resources.ApplyResources(this.mi_Undo, "mi_Undo");
      this.mi_Undo.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_Undo)).Text = "Undo";
      ((System.Windows.Forms.MenuItem)(this.mi_Undo)).Click += new System.EventHandler(this.miUndo_Click);
      //
      // mi_Redo
      //
      resources.ApplyResources(this.mi_Redo, "mi_Redo");
      this.mi_Redo.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_Redo)).Text = "Redo";
      ((System.Windows.Forms.MenuItem)(this.mi_Redo)).Click += new System.EventHandler(this.miRedo_Click);
      //
      // mi_Delete
      //
      resources.ApplyResources(this.mi_Delete, "mi_Delete");
      this.mi_Delete.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_Delete)).Text = "Delete selected";
      ((System.Windows.Forms.MenuItem)(this.mi_Delete)).Click += new System.EventHandler(this.miDelete_Click);
      //
      // mi_Extras
      //
      resources.ApplyResources(this.mi_Extras, "mi_Extras");
      this.mi_Extras.Type = TelmeDor.VelretorMenuItem.tItemMode.Group;
      ((System.Windows.Forms.MenuItem)(this.mi_Extras)).Text = "Permission";
      this.mi_Extras.MenuItems.Add(this.mi_FullVersion);
      this.mi_Extras.MenuItems.Add(this.mi_UserVersion);
      //
      // mi_FullVersion
      //
      resources.ApplyResources(this.mi_FullVersion, "mi_FullVersion");
      this.mi_FullVersion.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_FullVersion)).Text = "Full version";
      ((System.Windows.Forms.MenuItem)(this.mi_FullVersion)).Click += new System.EventHandler(this.miFullVersion_Click);
      //
      // mi_UserVersion
      //
      resources.ApplyResources(this.mi_UserVersion, "mi_UserVersion");
      this.mi_UserVersion.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_UserVersion)).Text = "User version";
      ((System.Windows.Forms.MenuItem)(this.mi_UserVersion)).Click += new System.EventHandler(this.miUserVersion_Click);
      //
      // mi_TreeView
      //
      resources.ApplyResources(this.mi_TreeView, "mi_TreeView");
      this.mi_TreeView.Type = TelmeDor.VelretorMenuItem.tItemMode.Group;
      ((System.Windows.Forms.MenuItem)(this.mi_TreeView)).Text = "Tree View";
      this.mi_TreeView.MenuItems.Add(this.mi_NormalTree);
      this.mi_TreeView.MenuItems.Add(this.mi_FullTree);
      //
      // mi_NormalTree
      //
      resources.ApplyResources(this.mi_NormalTree, "mi_NormalTree");
      this.mi_NormalTree.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_NormalTree)).Text = "Normal";
      ((System.Windows.Forms.MenuItem)(this.mi_NormalTree)).Click += new System.EventHandler(this.miNormalTree_Click);
      //
      // mi_FullTree
      //
      resources.ApplyResources(this.mi_FullTree, "mi_FullTree");
      this.mi_FullTree.Type = TelmeDor.VelretorMenuItem.tItemMode.ApplyButton;
      ((System.Windows.Forms.MenuItem)(this.mi_FullTree)).Text = "Full";
      ((System.Windows.Forms.MenuItem)(this.mi_FullTree)).Click += new System.EventHandler(this.miFullTree_Click);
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
      this.editorHost.BackColor = Color.White;
      // 
      // Placement
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(823, 551);
      this.ClientPanel.Controls.Add(this.editorHost);
      this.Margin = new System.Windows.Forms.Padding(2);
      this.Name = "Placement";
      this.Text = "Machine model Editor";
      this.Load += new System.EventHandler(this.Placement_Load);
      this.contextMenuLink.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    #endregion
  }
}
