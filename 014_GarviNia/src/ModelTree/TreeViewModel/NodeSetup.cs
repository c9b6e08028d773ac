/*
 * Defines data carriers for tree nodes. NodeMeasData snapshots a node's data objects,
 * NodeAttribute packs boolean flags into a byte array, and NodeTreeView exposes root nodes as a
 * bindable collection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

using GarviNia.ModelTree.DataHandling;
using System.Collections.ObjectModel;
using TelmeDor.MathBasics.VectorMatrix;

namespace GarviNia.ModelTree.TreeViewModel
{
	public struct NodeMeasData
	{
		public EditorData ED { get; private set; }
		public SubtreeMeasure SD { get; private set; }
		public ToolData TD { get; private set; }
		public StockData StD { get; private set; }
		public JointData JD { get; private set; }
		public int ID { get; private set; }
		public bool Exist { get { return ID > 0; } }

		/// <summary>
		/// Fills fresh data objects through their Set methods and copies CustomID. A null node
		/// gives a default value whose ID of 0 makes Exist false, as does any node with CustomID 0
		/// or below.
		/// </summary>
		public static explicit operator NodeMeasData(NodeView iNv)
		{
			if(iNv != null)
			{
				NodeMeasData result = new NodeMeasData();
				result.ED = new EditorData();
				result.ED.Set(iNv.ED);
				result.SD = new SubtreeMeasure();
				result.SD.Set(iNv.SD);
				result.TD = new ToolData();
				result.TD.Set(iNv.Tool);
				result.StD = new StockData();
				result.StD.Set(iNv.Stock);
				result.JD = new JointData();
				result.JD.Set(iNv.JD);

				result.ID = iNv.CustomID;
				return result;
			}
			else
				return new NodeMeasData();
		}
	}

	public class NodeAttribute
	{
		/// <summary>
		/// Each flag is one byte read with BitConverter.ToBoolean, so any nonzero byte counts as
		/// true; the initial bytes make IsSelectable true and the other flags false.
		/// </summary>
		byte[] Attribute = new byte[] { 0, 0, 0, 1, 0, 0, 0 };

		public bool IsReadOnly
		{
			get { return BitConverter.ToBoolean(Attribute, 0); }
			set { Attribute[0] = (byte)(value?1:0); }
		}

		public bool IsRootLinkNode
		{
			get { return BitConverter.ToBoolean(Attribute, 1); }
			set { Attribute[1] = (byte)(value ? 1 : 0); }
		}

		public bool IsCustomUserSubtreeJt
		{
			get { return BitConverter.ToBoolean(Attribute, 2); }
			set { Attribute[2] = (byte)(value ? 1 : 0); }
		}

		public bool IsSelectable	// selectable meaning MouseOver, but NOT SELECTED!
		{
			get { return BitConverter.ToBoolean(Attribute, 3); }
			set { Attribute[3] = (byte)(value ? 1 : 0); }
		}

		public bool InCollision {
			get { return BitConverter.ToBoolean(Attribute, 4); }
			set { Attribute[4] = (byte)(value ? 1 : 0); }
		}

		public bool IsBaseLinkNode {
			get { return BitConverter.ToBoolean(Attribute, 6); }
			set { Attribute[6] = (byte)(value ? 1 : 0); }
		}
	}


	public class NodeTreeView
	{
		public ObservableCollection<Nodes.NodeBase> RootNodes
		{
			get; set;
		}

		/// <summary>
		/// The collection is filled once here; later changes to roots are not reflected.
		/// </summary>
		public NodeTreeView(IEnumerable<Nodes.NodeBase> roots)
		{
			RootNodes = new ObservableCollection<Nodes.NodeBase>();
			foreach(Nodes.NodeBase n in roots)
			{
				RootNodes.Add(n);
			}
		}
	}
}
