/*
 * Changes the visibility and link state of nodes in a rigid-body scene. Init must run first to
 * take the scene handler and loader from the modelling data. Visibility changes walk a node's
 * subtree through the handler's child IDs. Enabling collects the subtree's bodies, switches the
 * link flag of sub-geometry bodies and records stock bodies in a sorted list rather than changing
 * them.
 */
using System.Collections.Generic;
using GLVisualizerNET;
using GarviNia.ModelOperations;

namespace GarviNia.ModelHandling.ModelItems
{
	public class ShowHide
	{
		private SceneHandler vHandler;
		private SceneLoaderNET vLoader;
		private SyncCmd _sdkCmd;
		private Feedback _fb;

		public class ShowHideItemData
		{
			public int ID;
			public int IDstorage;
			public bool ShowNegation;
			public short ShowAddr;
			public short ShowBit;

			public ShowHideItemData(int nodeId, int storage, short sAddr, short sBit, bool bNeg)
			{
				this.ID = nodeId;
				this.IDstorage = storage;
				this.ShowAddr = sAddr;
				this.ShowBit = sBit;
				this.ShowNegation = bNeg;
			}
		}

		public void Init(ModellingData iModelData)
		{
			vHandler = iModelData.ScHandler;
			vLoader = iModelData.ScLoader;
			_sdkCmd = iModelData.SyncCmd;
			_fb = iModelData.ModelFeedback;
		}

		/// <summary>
		/// Handles the node itself first, then each child subtree depth-first. A node without
		/// children ends the recursion.
		/// </summary>
		public void ShowItems(int iBaseID, bool iShow)
		{
			ShowOneItem(iBaseID, iShow);

			int[] childIDs = vHandler.GetChildrenNodeIDs(iBaseID);
			if (childIDs == null) return;
			for (int i = 0; i < childIDs.Length; i++)
			{
				ShowItems(childIDs[i], iShow);
			}
		}

		public void ShowItems(int[] iIDs, bool iShow)
		{
			if (iIDs != null)
			{
				for (int i = 0; i < iIDs.Length; i++)
				{
					ShowOneItem(iIDs[i], iShow);
				}
			}
		}

		public void ShowOneItem(int iID, bool iShow)
		{
			RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(iID);
			if (rb != null)
			{
				// Writes the property only when it differs from the wanted value.
				if (rb.RB_GeometryVisibility != iShow)
				{
					rb.RB_GeometryVisibility = iShow;
				}
			}
		}

		/// <summary>
		/// With iSearchFor1stStls set, a body without STL geometry is replaced by following
		/// GetChildLinkNode until a body with geometry is found. A missing body along the way gives
		/// false.
		/// </summary>
		public bool IsVisible(int iNodeID, bool iSearchFor1stStls = false)
		{
			RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(iNodeID);
			if (rb != null)
			{
				if (!iSearchFor1stStls) return rb.RB_GeometryVisibility;
				if (rb.RB_STLGeoms != null && rb.RB_STLGeoms.Length > 0) return rb.RB_GeometryVisibility;
				int idx = iNodeID;
				while (rb != null && (rb.RB_STLGeoms == null || rb.RB_STLGeoms.Length < 1))
				{
					int id = vHandler.GetChildLinkNode(idx);
					rb = vLoader.GetRigidBody(id);
					idx = id;
				}
				if (rb != null) return rb.RB_GeometryVisibility;
			}
			return false;
		}

		public bool Enable(int iID, bool iEnable)
		{
			// Uses a fresh list on each call, so any stock entry found for this node is discarded
			// after the call returns.
			SortedList<int, bool> sl = new SortedList<int, bool>();
			return EnableOneItem(iID, iEnable, ref sl);
		}

		public bool EnableItems(int iBaseID, bool iEnable)
		{
			SortedList<int, bool> sl = new SortedList<int, bool>();
			return EnableItems(iBaseID, iEnable, ref sl);
		}

		public bool EnableItems(int iBaseID, bool iEnable, ref SortedList<int, bool> rStockList)
		{
			if (rStockList == null) rStockList = new SortedList<int, bool>();

			List<RIGID_BODY_NET_2> rbs = new List<RIGID_BODY_NET_2>();
			GetChildrenRB(iBaseID, ref rbs);

			return EnableItems(rbs.ToArray(), iEnable, ref rStockList);
		}

		private bool EnableItems(RIGID_BODY_NET_2[] iRBs, bool iEnable, ref SortedList<int, bool> rStockList)
		{
			bool bReturn = false;
			if (iRBs != null)
			{
				for (int i = 0; i < iRBs.Length; i++)
				{
					// The |= keeps the loop going through every body and reports true if any of
					// them changed or was recorded.
					bReturn |= EnableOneItem(iRBs[i], iEnable, ref rStockList);
				}
			}
			return bReturn;
		}

		private bool EnableOneItem(int iID, bool iEnable, ref SortedList<int, bool> rStockList)
		{
			RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(iID);
			return EnableOneItem(rb, iEnable, ref rStockList);
		}
		private bool EnableOneItem(RIGID_BODY_NET_2 iRb, bool iEnable, ref SortedList<int, bool> rStockList)
		{
			bool bReturn = false;
			if (iRb != null)
			{
				RIGID_BODY_TYPE rbType = iRb.RB_Type;
				if (rbType == RIGID_BODY_TYPE.JGEOM_SUB)
				{
					if (iRb.RB_LinkEnabled != iEnable)
					{
						iRb.RB_LinkEnabled = iEnable;
						bReturn = true;
					}
				}
				else if (rbType == RIGID_BODY_TYPE.JGEOM_STOCK)
				{
					// Stock bodies are left unchanged and only the wanted state is recorded.
					// SortedList.Add throws on a duplicate key, so the same body cannot be
					// recorded twice in one list.
					rStockList.Add(iRb.RB_sceneID, iEnable);
					bReturn = true;
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Adds the node's own body before recursing, which puts the list in depth-first pre-order.
		/// </summary>
		private void GetChildrenRB(int iID, ref List<RIGID_BODY_NET_2> rCh)
		{
			RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(iID);
			if (rb != null) rCh.Add(rb);
			int[] chIDs = vHandler.GetChildrenNodeIDs(iID);
			if (chIDs != null)
			{
				for (int i = 0; i < chIDs.Length; i++) GetChildrenRB(chIDs[i], ref rCh);
			}
		}
	}
}
