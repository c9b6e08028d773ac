/*
 * Builds the tree's context menu and holds per-node data. ContextHandler creates ContextAction
 * entries in Init. Whenever the selection or a setting changes, it recomputes each entry's
 * visible, enabled and checked state from the selected node, the clipboard and the visibility
 * level. It then passes the visible entries to ContextMenu, which republishes them for binding.
 * NodeData holds a node's identifiers and data objects, NodeColor holds shared brushes, and
 * NodeImage builds icon resource URIs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.TreeViewModel.Nodes;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace GarviNia.ModelTree.TreeViewModel
{
	/// <summary>
	/// One menu entry. Its Action is wrapped in an EditorBindingCMD for binding, and it stays
	/// hidden and disabled until SetVisibleEnabled changes that.
	/// </summary>
	public class ContextAction
	{
		public string Name { get; private set; }
		public EditorBindingCMD Cmd { get; private set; }
		public bool Visible { get; set; } = false;
		public bool Enabled { get; set; } = false;

		public bool Checkable { get; set; } = false;
		public bool Checked { get; set; } = false;

		public ContextAction(string iName, Action iCmd)
		{
			Name = iName;
			Cmd = new EditorBindingCMD(iCmd);
		}

		public void SetVisibleEnabled(bool iVisible = true, bool iEnabled = true)
		{
			Visible = iVisible;
			Enabled = iEnabled;
		}
	}

	public class ContextHandler
	{
		// Options, handled and bindable
		private enum eCtxBtn { Unknown, Separator, Cut, Copy, Paste, SetName, Show, ShowDown }
		public bool ClipboardEmpty { get { return ClipboardObj == null; } }
		object ClipboardObj { get; set; } = null;
		public ContextMenu CtxMenu {get; private set;} = new ContextMenu();

		// My Stuff
		SortedList<eCtxBtn, ContextAction> Menu = new SortedList<eCtxBtn, ContextAction>();
		EditorMethods fMethods = null;
		NodeBase SelectedNode = null;

		public ContextHandler()
		{
		}

		/// <summary>
		/// Must run before SelectedNodeChanged, because Update reads fMethods and indexes the Menu
		/// entries created here; the constructor leaves fMethods null and Menu empty.
		/// </summary>
		public void Init(EditorMethods iMethods)
		{
			fMethods = iMethods;

			Menu = new SortedList<eCtxBtn, ContextAction>
			{
				{ eCtxBtn.Cut, new ContextAction("Cut", Cut) },
				{ eCtxBtn.Copy, new ContextAction("Copy", Copy) },
				{ eCtxBtn.Paste, new ContextAction("Paste", Paste) },
				{ eCtxBtn.Separator, new ContextAction("separator", null) },
				{ eCtxBtn.Show, new ContextAction("Show", Show){ Checkable = true } },
				{ eCtxBtn.ShowDown, new ContextAction("Show to bottom", ShowDown){ Checkable = true } },
			};

			Update();
		}

		public void SelectedNodeChanged(NodeBase iNewSelected)
		{
			SelectedNode = iNewSelected;
			Update();
		}

		/// <summary>
		/// Show appears only when the visibility level is positive. It is enabled when the
		/// selection resolves to a machine root or rigid-body link. Show and ShowDown are checked
		/// when the level's magnitude exceeds 1; for example, a level of 2 gives checked and 1
		/// gives unchecked.
		/// </summary>
		private void Update()
		{
			TreeEditorInterface.ePermission eLvl = fMethods.Ask.pGetPermissionLevel();
			int ShowHrLvl = fMethods.Ask.pGetVisible();

			bool mvDelIns = CopyCutAllowedID() > -1;
			bool add = IsPasteAllowed();
			int vis = SelectedForVisible();
			bool cantChangeVis = SelectedNode == null || SelectedNode.IsReadOnly;

			Menu[eCtxBtn.Cut].SetVisibleEnabled(false, mvDelIns);
			Menu[eCtxBtn.Paste].SetVisibleEnabled(false, add);

			Menu[eCtxBtn.Show].SetVisibleEnabled(ShowHrLvl > 0, vis > -1);
			Menu[eCtxBtn.Show].Checked = Math.Abs(ShowHrLvl) > 1;
			Menu[eCtxBtn.ShowDown].SetVisibleEnabled(!cantChangeVis, (vis > -1));
			Menu[eCtxBtn.ShowDown].Checked = Math.Abs(ShowHrLvl) > 1;

			CtxMenu.Update(GetCtxList());
		}

		public void Reset()
		{
			ClipboardObj = null;
		}

		/// <summary>
		/// Fixed display order for the menu; ContextMenu.Update drops any entry not marked Visible.
		/// </summary>
		private List<ContextAction> GetCtxList()
		{
			List<ContextAction> actions = new List<ContextAction>
			{
				Menu[eCtxBtn.Copy],
				Menu[eCtxBtn.Cut],
				Menu[eCtxBtn.Paste],
				Menu[eCtxBtn.Separator],
				Menu[eCtxBtn.Show],
				Menu[eCtxBtn.ShowDown],
			};
			return actions;
		}

		/// <summary>
		/// Returns the CustomID of the node that GetNode gives for the visibility operation when it
		/// is a machine root or rigid-body link, otherwise -1.
		/// </summary>
		private int SelectedForVisible()
		{
			if(SelectedNode != null)
			{
				NodeView SelVisible = SelectedNode.GetNode(eNodeOp.Visible);
				if(SelVisible != null && (SelVisible.NType == eNodeType.MachineRoot || SelVisible.IsRBLink()))
					return SelVisible.CustomID;
			}
			return -1;
		}

		/// <summary>
		/// Returns the CustomID of a node that may be moved: writable, not a root link, and a rigid
		/// body. A return of -1 means cutting is not allowed.
		/// </summary>
		private int CopyCutAllowedID()
		{
			if(SelectedNode != null)
			{
				NodeView SelMvDelIns = SelectedNode.GetNode(eNodeOp.MoveDelInsert);
				if(SelMvDelIns != null && !SelMvDelIns.IsReadOnly && !SelMvDelIns.IsRootLinkNode && SelMvDelIns.IsRigidBody())
					return SelMvDelIns.CustomID;
			}
			return -1;
		}

		/// <summary>
		/// Paste needs a stored id and, as target, a writable rigid-body link.
		/// </summary>
		private bool IsPasteAllowed()
		{
			if(SelectedNode != null && !ClipboardEmpty)
			{
				NodeView SelAdd = SelectedNode.GetNode(eNodeOp.Add);
				return SelAdd != null && SelAdd.IsRBLink() && !SelAdd.IsReadOnly;
			}
			else
				return false;
		}

		/// <summary>
		/// Cut only stores the node's id; the move itself happens in Paste.
		/// </summary>
		private void Cut()
		{
			// ask for id
			int id = CopyCutAllowedID();
			if(id > -1)
			{
				ClipboardObj = id;
				Update();
			}
		}

		private void Copy()
		{
		}

		/// <summary>
		/// Passes the cut id and the add target's CustomID to pMoveElement; the stored id stays
		/// until Reset.
		/// </summary>
		private void Paste()
		{
			if(!ClipboardEmpty && ClipboardObj is int && SelectedNode != null)
			{
				NodeView movedNode = SelectedNode.GetNode(eNodeOp.Add);
				if(movedNode != null)
					fMethods.Do.pMoveElement((int)ClipboardObj, movedNode.CustomID);
			}
		}

		/// <summary>
		/// Toggles the setting: a current level with magnitude below 2 passes true, otherwise
		/// false. ShowDown does the same with its second argument true.
		/// </summary>
		private void Show()
		{
			int ShowHrLvl = fMethods.Ask.pGetVisible();
			fMethods.Ask.pSetVisible(Math.Abs(ShowHrLvl) < 2, false, -1);
			Update();
		}

		private void ShowDown()
		{
			int ShowHrLvl = fMethods.Ask.pGetVisible();
			fMethods.Ask.pSetVisible(Math.Abs(ShowHrLvl) < 2, true, -1);
			Update();
		}
		private void SetName()
		{
		}
	}

	public class ContextMenu : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			if(PropertyChanged != null)
			{
				PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		public ObservableCollection<ContextAction> Menu { get; set; } = new ObservableCollection<ContextAction>();

		public ContextMenu()
		{
		}

		/// <summary>
		/// Builds a new collection rather than editing the old one, so raising PropertyChanged for
		/// Menu is what makes bindings pick up the change.
		/// </summary>
		public void Update(List<ContextAction> iList)
		{
			Menu = new ObservableCollection<ContextAction>();
			for(int i = 0; i < iList.Count; i++)
			{
				if(iList[i].Visible)
					Menu.Add(iList[i]);
			}
			OnPropertyChanged("Menu");
		}
	}

	class NodeData
	{
		public eNodeType Type { get; set; } = eNodeType.None;
		public int CustomID { get; set; }
		/// <summary>
		/// STL geometry nodes take their parent's scene id through GetParentSceneID, so SetParent
		/// must have run for them; other node types use CustomID.
		/// </summary>
		public int SceneID
		{
			get
			{
				if(Type == eNodeType.STLGeometry)
					return Parent.GetParentSceneID();
				else return CustomID;
			}
		}
		public string CustomName { get; set; }
		public string TechnicalName { get; set; }
		NodeView Parent;
		public EditorData ED { get; private set; } = null;
		public SubtreeMeasure SD { get; private set; } = new SubtreeMeasure();
		public ToolData Tool { get; private set; } = new ToolData();
		public StockData Stock { get; private set; } = new StockData();
		public JointData JD { get; private set; } = new JointData();
		public NodeAttribute Attributes = new NodeAttribute();

		public NodeData()
		{
			ED = new EditorData(this);
		}

		/// <summary>
		/// The parent can be set only once; later calls return false and leave it unchanged.
		/// </summary>
		public bool SetParent(NodeView iParent)
		{
			if(Parent == null)
			{
				Parent = iParent;
				return true;
			}
			else
				return false;
		}

		public NodeView GetParent()
		{
			return Parent;
		}

		public override string ToString()
		{
			return CustomName;
		}
	}
	
	static class NodeColor
	{
		public static readonly SolidColorBrush NormalColor = new SolidColorBrush(Colors.Transparent);
		public static readonly SolidColorBrush CollisionColor = new SolidColorBrush(Colors.Pink);
		public static readonly SolidColorBrush DropTargetColor = new SolidColorBrush(Colors.Lime);
	}

	/// <summary>
	/// Builds a WPF pack URI from the assembly name and the icon path for a node type. None yields
	/// an empty string, and a type missing from ImagePaths makes the dictionary indexer throw.
	/// </summary>
	static class NodeImage
	{
		static readonly string Root = "pack://application:,,,/";
		static readonly string Component = ";Component/";
		static readonly Dictionary<eNodeType, string> ImagePaths = new Dictionary<eNodeType, string>
		{
			{ eNodeType.None, "" },
			{ eNodeType.MachineRoot, "/Resources/anchor.png"},
			{ eNodeType.FixedJoint, "/Resources/FixedJoint.png"},
			{ eNodeType.RelativeFixedJoint, "/Resources/FixedRelativeJoint.png"},
			{ eNodeType.TranslationalJoint, "/Resources/trans.png"},
			{ eNodeType.RotationalJoint,"/Resources/RotJoint.png"},
			{ eNodeType.SubTreeJoint, "/Resources/Hierarchy.png"},
			{ eNodeType.RigidBodyLink, "/Resources/Link.png"},
			{ eNodeType.RigidBodyLinkNoSTL, "/Resources/LinkEmpty.png"},
			{ eNodeType.Stock, "/Resources/workpiece.png" },
			{ eNodeType.Tool, "/Resources/tool1.png" },
			{ eNodeType.STLGeometry, "/Resources/bricks.png" },
		};

		public static string GetPath(string assemblyName, eNodeType type)
		{
			if(type != eNodeType.None)
			{
				Uri u = new Uri(Root + assemblyName + Component + ImagePaths[type], UriKind.RelativeOrAbsolute);
				return u.ToString();
			}
			else
				return "";
		}
	}
}
