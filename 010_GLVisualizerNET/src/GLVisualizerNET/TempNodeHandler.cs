/*
 * Temporary nodes of the scene: coordinate frames placed on links (shown while active) and the
 * trace lines of the tools (the tool tip's path, recorded by SceneHandler.MoveMachine while the
 * trace is active).
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace GLVisualizerNET
{
	public class TempNodeHandler : IDisposable
	{
		private static Scene S { get { return Scene.Current; } }

		public TempNodeHandler() { }

		private static SceneNode Frame(int id)
		{
			SceneNode n = S.Get(id);
			return n != null && n.TrType == TrNodeTypeNet.trPlacementType ? n : null;
		}

		/// <summary>A frame of that size on the node (placement identity, hidden); gives its id, or -1.</summary>
		public int AddFrame(int nodeID, double size)
		{
			SceneNode parent = S.Get(nodeID);
			if (parent == null) return -1;
			return S.Add(parent, new SceneNode { Name = "Frame", TrType = TrNodeTypeNet.trPlacementType, FrameSize = (float)size, Visible = false }).ID;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RemoveFrame(int id)
		{
			SceneNode n = Frame(id);
			if (n == null) return false;
			S.Remove(n);
			return true;
		}

		/// <summary>Shows (active) or hides the frame.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool ActivateFrameNode(int id, [MarshalAs(UnmanagedType.U1)] bool active)
		{
			SceneNode n = Frame(id);
			if (n == null) return false;
			n.Visible = active;
			return true;
		}

		/// <summary>Placement of the frame on its node.</summary>
		public matH4 GetFramePlacement(int id)
		{
			SceneNode n = Frame(id);
			return n == null ? new matH4() : new matH4(n.Trafo);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetFramePlacement(int id, matH4 mx)
		{
			SceneNode n = Frame(id);
			if (n == null || mx is null) return false;
			n.Trafo = new matH4(mx);
			return true;
		}

		/// <summary>Size of the frame; 0 when there is no such frame.</summary>
		public float GetFrameSize(int id)
		{
			SceneNode n = Frame(id);
			return n == null ? 0.0f : n.FrameSize;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetFrameSize(int id, float size)
		{
			SceneNode n = Frame(id);
			if (n == null) return false;
			n.FrameSize = size;
			return true;
		}

		/// <summary>The trace lines, one for each tool node: their indices.</summary>
		public int[] GetAllTraceLineID()
		{
			foreach (SceneNode tool in S.All.Where(n => n.TrType == TrNodeTypeNet.trToolTrafoType))
				if (!S.Traces.Any(t => t.ToolNodeID == tool.ID)) S.Traces.Add(new Trace { ToolNodeID = tool.ID });
			return Enumerable.Range(0, S.Traces.Count).ToArray();
		}

		/// <summary>Starts (active) or stops recording of the trace line.</summary>
		public void ActivateTraceNode(int idx, [MarshalAs(UnmanagedType.U1)] bool active)
		{
			if (idx >= 0 && idx < S.Traces.Count) S.Traces[idx].Active = active;
		}

		public void ClearTrace(int idx)
		{
			if (idx >= 0 && idx < S.Traces.Count) S.Traces[idx].Points.Clear();
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
