/*
 * The scene that SceneHandler, SceneLoaderNET and TempNodeHandler share (one per process, as the
 * native scene was): a tree of nodes with ids. The root is the base link (world frame). Links
 * (rigid bodies) hang below joints, joints below links; STL shapes, frames, tools and stocks below
 * links. Each node keeps its placement relative to its parent (Trafo); a translational or
 * rotational joint adds its motion: JOINT_VALUE + JOINT_OFFSET along (mm) or about (degrees) its
 * axis (JOINT_ORIENTATION, default z) through its centre (JOINT_CENTER_POINT, default origin),
 * in the joint's frame. World transformation = parent's world * placement * motion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace GLVisualizerNET
{
	internal unsafe class SceneNode
	{
		public int ID;
		public string Name = "";
		public string XmlID = "";
		public string FileName = "";
		public NodeTypeNET NType = NodeTypeNET.ntTransformation;
		public TrNodeTypeNet TrType = TrNodeTypeNet.trUnknownTrNode;
		public SceneNode Parent;
		public readonly List<SceneNode> Children = new List<SceneNode>();
		public matH4 Trafo = new matH4();
		// joint
		public AXIS_JOINT_TYPE_NET JointType = AXIS_JOINT_TYPE_NET.NotDefJoint;
		public double Value, Offset;
		public int Order = -1;
		public double[] Limits = new double[] { double.MinValue, double.MaxValue };
		public string Label = "";
		public double[] Center = new double[] { 0, 0, 0 };
		public double[] Orientation = new double[] { 0, 0, 1 };
		public string SubtreePath = "";
		public float[] RelParams = new float[0];
		// link (rigid body)
		public RIGID_BODY_TYPE RBType = RIGID_BODY_TYPE.Link;
		public bool Enabled = true, Visible = true, CollidePrevQ;
		public InflationMode Inflation = InflationMode.BOUNDING_BOX_SCALE;
		public double[] CollScale = new double[] { -1, -1, -1 };
		public double CollOffset;
		public vecH4 ToolDir = new vecH4(0, 0, 1, 0);
		// STL shape
		public STL_GEOM_NET_2 Geom;
		// frame
		public float FrameSize;
		// tool / stock
		public uToolDataNET ToolData;
		public ToolTypeNET ToolType;
		public float[] ToolDims = new float[0];
		public int ActiveTool;
		public StockTypeNET StockType;
		public List<float> StockDims;
		public string StockFile;
		public int StockResolution;
		/// <summary>Native block holding the id: what the scene pointers (MULTI_STL_RIGID_BODY*, AXIS_JOINT*) point at.</summary>
		public NodeHandle* Handle;

		public bool IsLink { get { return TrType == TrNodeTypeNet.trLinkTrafoType || TrType == TrNodeTypeNet.trWRFTrafoType || TrType == TrNodeTypeNet.trToolTrafoType || TrType == TrNodeTypeNet.trStockType; } }
		public bool IsJoint { get { return JointType != AXIS_JOINT_TYPE_NET.NotDefJoint; } }
		public bool IsAxis { get { return JointType == AXIS_JOINT_TYPE_NET.Translational || JointType == AXIS_JOINT_TYPE_NET.Rotational; } }

		/// <summary>The joint's motion in its own frame (identity for any other node).</summary>
		public matH4 Motion()
		{
			double q = Value + Offset;
			vecH4 axis = vecH4.Direction(Orientation[0], Orientation[1], Orientation[2]);
			if (JointType == AXIS_JOINT_TYPE_NET.Translational)
			{
				vecH4 d = axis.Normalize() * q;
				return new matH4(d.X, d.Y, d.Z);
			}
			if (JointType == AXIS_JOINT_TYPE_NET.Rotational)
				return new matH4(Center[0], Center[1], Center[2]) * new matH4(axis, q * vcalc.Degree) * new matH4(-Center[0], -Center[1], -Center[2]);
			return new matH4();
		}

		/// <summary>Placement times motion (a shape: its STL_Mx): the transformation from the parent's frame.</summary>
		public matH4 Local() { return Geom != null ? new matH4(Geom.STL_Mx) : IsAxis ? Trafo * Motion() : new matH4(Trafo); }

		public matH4 World() { return Parent == null ? Local() : Parent.World() * Local(); }

		public IEnumerable<SceneNode> Subtree()
		{
			yield return this;
			foreach (SceneNode c in Children.ToList())
				foreach (SceneNode n in c.Subtree()) yield return n;
		}
	}

	/// <summary>Native block that a scene pointer points at: the id of its node.</summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct NodeHandle
	{
		public int sceneID;
	}

	internal class Trace
	{
		public int ToolNodeID;
		public bool Active;
		public readonly List<vecH4> Points = new List<vecH4>();
	}

	internal unsafe class Scene
	{
		private static Scene s_current = new Scene();
		public static Scene Current { get { return s_current; } }

		public readonly Dictionary<int, SceneNode> Nodes = new Dictionary<int, SceneNode>();
		public readonly List<ViewPointNET> ViewPoints = new List<ViewPointNET>();
		public readonly List<int> Selected = new List<int>();
		/// <summary>Trace lines: the tool tip's world positions while a trace is active, one per tool node.</summary>
		public readonly List<Trace> Traces = new List<Trace>();
		public string WorkingDirectory = "";
		public SceneNode Root;
		private int m_nextID;

		public Scene() { Clear(); }

		/// <summary>Empties the scene down to a new root (id 0) and no view points.</summary>
		public void Clear()
		{
			foreach (SceneNode n in Nodes.Values) FreeHandle(n);
			Nodes.Clear();
			ViewPoints.Clear();
			Selected.Clear();
			Traces.Clear();
			m_nextID = 0;
			Root = Add(null, new SceneNode { Name = "Root", TrType = TrNodeTypeNet.trWRFTrafoType, RBType = RIGID_BODY_TYPE.Base });
		}

		public SceneNode Add(SceneNode parent, SceneNode node)
		{
			node.ID = m_nextID++;
			node.Parent = parent;
			if (parent != null) parent.Children.Add(node);
			Nodes[node.ID] = node;
			return node;
		}

		public SceneNode Get(int id)
		{
			SceneNode n;
			return Nodes.TryGetValue(id, out n) ? n : null;
		}

		/// <summary>Removes the node with its subtree.</summary>
		public void Remove(SceneNode node)
		{
			foreach (SceneNode n in node.Subtree().ToList())
			{
				FreeHandle(n);
				Nodes.Remove(n.ID);
				Selected.Remove(n.ID);
			}
			if (node.Parent != null) node.Parent.Children.Remove(node);
			node.Parent = null;
		}

		/// <summary>Moves node below newParent, keeping its placement relative to the parent.</summary>
		public void Reconnect(SceneNode node, SceneNode newParent)
		{
			if (node.Parent != null) node.Parent.Children.Remove(node);
			node.Parent = newParent;
			newParent.Children.Add(node);
		}

		/// <summary>The native block of a node, allocated at first use.</summary>
		public NodeHandle* Handle(SceneNode n)
		{
			if (n == null) return null;
			if (n.Handle == null)
			{
				n.Handle = (NodeHandle*)Module1.@new((ulong)sizeof(NodeHandle));
				n.Handle->sceneID = n.ID;
			}
			return n.Handle;
		}

		private static void FreeHandle(SceneNode n)
		{
			if (n.Handle != null) Module1.delete(n.Handle, (ulong)sizeof(NodeHandle));
			n.Handle = null;
		}

		public SceneNode FromHandle(void* p)
		{
			return p == null ? null : Get(((NodeHandle*)p)->sceneID);
		}

		/// <summary>Nearest link above the node (the node itself excluded).</summary>
		public static SceneNode ParentLink(SceneNode n)
		{
			for (SceneNode p = n == null ? null : n.Parent; p != null; p = p.Parent)
				if (p.IsLink) return p;
			return null;
		}

		/// <summary>The link that hangs below a joint.</summary>
		public static SceneNode ChildLink(SceneNode joint)
		{
			return joint == null ? null : joint.Children.FirstOrDefault(c => c.IsLink);
		}

		public IEnumerable<SceneNode> All { get { return Root.Subtree(); } }

		/// <summary>The axes (translational and rotational joints) by JOINT_ORDER, then by id.</summary>
		public List<SceneNode> Axes()
		{
			return All.Where(n => n.IsAxis).OrderBy(n => n.Order < 0 ? int.MaxValue : n.Order).ThenBy(n => n.ID).ToList();
		}
	}
}
