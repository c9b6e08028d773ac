/*
 * The native half of the visualizer as the wrappers call it: the native types they point at, the
 * native enums, and the entry points Module1 and ExportInterface. The scene those entry points
 * read and write is kept here in managed code (Scene.cs), so the wrappers see real links, joints
 * and values. Memory blocks and everything that draws (the OpenGL window, graphics attributes of
 * shapes, collision geometry) go through DllImport to the native library libGLVisualizer.so;
 * here that is the stand-in in stubs/glvisualizer/, which draws nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace GLVisualizerNET
{
	/// <summary>Native scene loader interface (stateless: it works on the one scene).</summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct SceneLoaderInterface { }

	/// <summary>Native rigid body; its block holds the body's scene id.</summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct MULTI_STL_RIGID_BODY { public int sceneID; }

	[StructLayout(LayoutKind.Sequential)]
	internal struct AXIS_JOINT { public int sceneID; }

	[StructLayout(LayoutKind.Sequential)]
	internal struct AXIS_TRANSLATIONAL { public int sceneID; }

	[StructLayout(LayoutKind.Sequential)]
	internal struct AXIS_ROTATIONAL { public int sceneID; }

	internal enum ProjectionType { PERSPECTIVE, ORTHOGRAPHIC }

	internal enum InflationMode { BOUNDING_BOX_SCALE, TRIANGLE_OFFSET }

	/// <summary>Entry points of the native library (the renderer): stubs/glvisualizer/ stands in for it.</summary>
	internal static unsafe class NativeGL
	{
		public const string Lib = "libGLVisualizer.so";
		[DllImport(Lib)] public static extern void* glv_new(ulong size);
		[DllImport(Lib)] public static extern void glv_delete(void* p, ulong size);
		[DllImport(Lib)] public static extern int glv_InitOGLContext(IntPtr hwnd);
		[DllImport(Lib)] public static extern void glv_CloseOGLContext();
		[DllImport(Lib)] public static extern void glv_CloseWindow();
		[DllImport(Lib)] public static extern void glv_RunOne();
		[DllImport(Lib)] public static extern void glv_FitWindow();
		[DllImport(Lib)] public static extern void glv_SetManipMode(int mode);
		[DllImport(Lib)] public static extern void glv_SelectViewPoint(uint id);
		[DllImport(Lib)] public static extern int glv_ChangeSTLGraphTrans(int shapeID, double transparency);
		[DllImport(Lib)] public static extern int glv_ChangeSTLGraphColor(int shapeID, int argb);
		[DllImport(Lib)] public static extern int glv_RebuildCollisionScene(int nodeCount);
		[DllImport(Lib)] public static extern int glv_GetCollisionPairs(int* pairs, int maxPairs);
	}

	internal static unsafe class Module1
	{
		public static void* @new(ulong size) { return NativeGL.glv_new(size); }
		public static void delete(void* p, ulong size) { NativeGL.glv_delete(p, size); }

		private static SceneNode Node(int id) { return Scene.Current.Get(id); }

		// rigid body state by scene id: enabled, visibility, inflation mode
		public static bool cqe(int id) { SceneNode n = Node(id); return n != null && n.Enabled; }
		public static void cqf(int id, bool enabled) { SceneNode n = Node(id); if (n != null) n.Enabled = enabled; }
		public static bool cqg(int id) { SceneNode n = Node(id); return n != null && n.Visible; }
		public static void cqh(int id, bool visible) { SceneNode n = Node(id); if (n != null) n.Visible = visible; }
		public static void cqm(int id, InflationMode mode) { SceneNode n = Node(id); if (n != null) n.Inflation = mode; }
		public static InflationMode cqo(int id) { SceneNode n = Node(id); return n == null ? InflationMode.BOUNDING_BOX_SCALE : n.Inflation; }

		/// <summary>isRelativeFixJoint</summary>
		public static bool cvm(SceneLoaderInterface* sl, int id)
		{
			SceneNode n = Node(id);
			return n != null && n.JointType == AXIS_JOINT_TYPE_NET.RelativFixed;
		}
		/// <summary>RebuildRigidBodyGraph: the graph is the node tree itself, always current.</summary>
		public static void cvn(SceneLoaderInterface* sl) { }
		/// <summary>UpdateMechanism: world transformations are computed on request, nothing is cached.</summary>
		public static void cvo(SceneLoaderInterface* sl) { }
		/// <summary>ClearCameras of one projection type.</summary>
		public static void cvp(SceneLoaderInterface* sl, ProjectionType type)
		{
			ProjectionTypeNET t = type == ProjectionType.PERSPECTIVE ? ProjectionTypeNET.ptPERSPECTIVE : ProjectionTypeNET.ptORTHOGRAPHIC;
			Scene.Current.ViewPoints.RemoveAll(v => v.projection == t);
		}
		/// <summary>ClearCameras of all types.</summary>
		public static void cvp(SceneLoaderInterface* sl) { Scene.Current.ViewPoints.Clear(); }
		/// <summary>FitAndInitViewPoint of every view point; gives their number.</summary>
		public static int cvs(SceneLoaderInterface* sl)
		{
			for (int i = 0; i < Scene.Current.ViewPoints.Count; ++i) cvs(sl, i);
			return Scene.Current.ViewPoints.Count;
		}
		/// <summary>FitAndInitViewPoint: moves the camera back along its view direction until the scene's bounding box fits.</summary>
		public static bool cvs(SceneLoaderInterface* sl, int viewPointID)
		{
			if (viewPointID < 0 || viewPointID >= Scene.Current.ViewPoints.Count) return false;
			ViewPointNET vp = Scene.Current.ViewPoints[viewPointID];
			double[,] bb = SceneHandler.BoundingBox(Scene.Current);
			double cx = (bb[0, 0] + bb[1, 0]) / 2, cy = (bb[0, 1] + bb[1, 1]) / 2, cz = (bb[0, 2] + bb[1, 2]) / 2;
			double r = Math.Sqrt(Math.Pow(bb[1, 0] - bb[0, 0], 2) + Math.Pow(bb[1, 1] - bb[0, 1], 2) + Math.Pow(bb[1, 2] - bb[0, 2], 2)) / 2;
			if (vp.cameraMatrix is null) vp.cameraMatrix = new matH4();
			// the camera looks along its -z column
			vecH4 back = vp.cameraMatrix.ZColumn;
			double d = Math.Max(r, 1.0) * 2.0;
			vp.cameraMatrix.WColumn = vecH4.Position(cx + back.X * d, cy + back.Y * d, cz + back.Z * d);
			return true;
		}
		/// <summary>ReconnectLinkTo: hangs the link (with its joint) below another link; gives the link's id or -1.</summary>
		public static int cvv(SceneLoaderInterface* sl, int linkID, int newParentID)
		{
			SceneNode link = Node(linkID), parent = Node(newParentID);
			if (link == null || parent == null || link == Scene.Current.Root) return -1;
			SceneNode moved = link.Parent != null && link.Parent.IsJoint ? link.Parent : link;
			for (SceneNode p = parent; p != null; p = p.Parent) if (p == moved) return -1;
			Scene.Current.Reconnect(moved, parent);
			return linkID;
		}
		/// <summary>GetRigidBodiesSize</summary>
		public static int cwc(SceneLoaderInterface* sl)
		{
			int count = 0;
			foreach (SceneNode n in Scene.Current.All) if (n.IsLink) ++count;
			return count;
		}
		/// <summary>ClearRigidBodies: empties the scene down to its root (view points stay).</summary>
		public static void cwd(SceneLoaderInterface* sl)
		{
			foreach (SceneNode c in Scene.Current.Root.Children.ToArray()) Scene.Current.Remove(c);
		}
		/// <summary>GetRigidBody: the body with that id, or null.</summary>
		public static MULTI_STL_RIGID_BODY* cwe(SceneLoaderInterface* sl, int id)
		{
			SceneNode n = Node(id);
			return n != null && n.IsLink ? (MULTI_STL_RIGID_BODY*)Scene.Current.Handle(n) : null;
		}
	}

	internal static unsafe class ExportInterface
	{
		/// <summary>Tolerance of the vector and matrix comparisons (squared distance).</summary>
		public const double ACC_EPS = 1e-9;

		public static bool ChangeSTLGraphTrans(int shapeID, double transparency)
		{
			return NativeGL.glv_ChangeSTLGraphTrans(shapeID, transparency) != 0;
		}

		/// <summary>The joint with that scene id, or null.</summary>
		public static AXIS_JOINT* GJAXIS_JOINT_P_SPACE(int id)
		{
			SceneNode n = Scene.Current.Get(id);
			return n != null && n.IsJoint ? (AXIS_JOINT*)Scene.Current.Handle(n) : null;
		}

		private static SceneNode J(void* p) { return Scene.Current.FromHandle(p); }

		public static double getJointValue(AXIS_TRANSLATIONAL* p) { return J(p).Value; }
		public static double getJointValue(AXIS_ROTATIONAL* p) { return J(p).Value; }
		public static void changeJointVar(AXIS_TRANSLATIONAL* p, double v) { J(p).Value = v; }
		public static void changeJointVar(AXIS_ROTATIONAL* p, double v) { J(p).Value = v; }
		public static double getOffset(AXIS_TRANSLATIONAL* p) { return J(p).Offset; }
		public static double getOffset(AXIS_ROTATIONAL* p) { return J(p).Offset; }
		public static void changeJointOffset(AXIS_TRANSLATIONAL* p, double v) { J(p).Offset = v; }
		public static void changeJointOffset(AXIS_ROTATIONAL* p, double v) { J(p).Offset = v; }
		public static int getOrderInGraph(AXIS_TRANSLATIONAL* p) { return J(p).Order; }
		public static int getOrderInGraph(AXIS_ROTATIONAL* p) { return J(p).Order; }
		public static void changeOrder(AXIS_TRANSLATIONAL* p, int v) { J(p).Order = v; }
		public static void changeOrder(AXIS_ROTATIONAL* p, int v) { J(p).Order = v; }
		public static void setRange(AXIS_TRANSLATIONAL* p, double lo, double hi) { J(p).Limits = new double[] { lo, hi }; }
		public static void setRange(AXIS_ROTATIONAL* p, double lo, double hi) { J(p).Limits = new double[] { lo, hi }; }
	}
}
