/*
 * The 3D scene and its window as GarviNia drives it: loading a scene description, the node tree
 * (names, types, parents and children, placements and world transformations), the machine axes
 * (the translational and rotational joints, moved by MoveMachine), tools, stocks, visibility,
 * selection and view points. The scene itself is kept in Scene.cs; the window, drawing and the
 * collision engine are the native renderer's (NativeGL, a stand-in here).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace GLVisualizerNET
{
	public unsafe class SceneHandler : IDisposable
	{
		private static Scene S { get { return Scene.Current; } }

		public event EventHandler CollisionEvent;
		public event EventHandler GeometrySelected;

		private bool m_collisionActive;
		private int[,] m_collisionPairs = new int[0, 2];

		public SceneHandler() { }

		#region scene files
		public string WorkingDirectory
		{
			get { return S.WorkingDirectory; }
			set { S.WorkingDirectory = value; }
		}

		/// <summary>Loads the scene description file in place of the current scene (schema: XSD text to check it against, if given).</summary>
		public void LoadXML(string fileName, string schema)
		{
			XDocument doc = XDocument.Load(fileName);
			Load(doc, schema, fileName);
		}

		/// <summary>Loads the scene description given as text in place of the current scene.</summary>
		public void LoadXMLFromString(string xml, string schema)
		{
			Load(XDocument.Parse(xml), schema, "");
		}

		private void Load(XDocument doc, string schema, string fileName)
		{
			if (!string.IsNullOrEmpty(schema) && schema.TrimStart().StartsWith("<"))
			{
				XmlSchemaSet set = new XmlSchemaSet();
				set.Add(null, XmlReader.Create(new StringReader(schema)));
				doc.Validate(set, (o, e) => { throw new ApplicationException("Scene description: " + e.Message); });
			}
			S.Clear();
			SceneXml.Load(S, doc, S.Root, fileName, true);
		}

		/// <summary>Writes the branch below the node (the scene's root: the whole model) as a scene file.</summary>
		public bool SaveXML(string fileName, int rootID)
		{
			SceneNode n = S.Get(rootID);
			if (n == null) return false;
			SceneXml.Save(n, fileName);
			return true;
		}

		/// <summary>X3D scenes are read by the native visualizer only: not available here.</summary>
		public void LoadX3D(string fileName, string configFileName)
		{
			throw new ApplicationException("X3D scene files cannot be read: " + fileName);
		}

		/// <summary>Empties the scene down to its root.</summary>
		public void UnloadScene()
		{
			S.Clear();
		}
		#endregion

		#region nodes
		public int RootNodeID { get { return S.Root.ID; } }
		public int[] AllNodeID { get { return S.All.Select(n => n.ID).ToArray(); } }
		public int[] ToolNodeID { get { return Ids(TrNodeTypeNet.trToolTrafoType); } }
		public int[] StockNodeID { get { return Ids(TrNodeTypeNet.trStockType); } }
		public int[] GetStockNodeID() { return StockNodeID; }

		private int[] Ids(TrNodeTypeNet type) { return S.All.Where(n => n.TrType == type).Select(n => n.ID).ToArray(); }

		/// <summary>The ids of the list whose nodes are of that type.</summary>
		public int[] FilterNodes(int[] ids, TrNodeTypeNet type)
		{
			return ids.Where(id => S.Get(id) != null && S.Get(id).TrType == type).ToArray();
		}

		public string GetNodeName(int id) { SceneNode n = S.Get(id); return n == null ? "" : n.Name; }

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetNodeName(int id, string name)
		{
			SceneNode n = S.Get(id);
			if (n == null || name == null) return false;
			n.Name = name;
			return true;
		}

		public List<string> GetNodeNames() { return S.All.Select(n => n.Name).ToList(); }

		/// <summary>Id of the first node with that name, or -1.</summary>
		public int GetNodeID(string name)
		{
			SceneNode n = S.All.FirstOrDefault(x => x.Name == name);
			return n == null ? -1 : n.ID;
		}

		public NodeTypeNET GetNodeType(int id) { SceneNode n = S.Get(id); return n == null ? NodeTypeNET.ntNone : n.NType; }
		public TrNodeTypeNet GetTrNodeType(int id) { SceneNode n = S.Get(id); return n == null ? TrNodeTypeNet.trUnknownTrNode : n.TrType; }

		public int GetParentNodeID(int id) { SceneNode n = S.Get(id); return n == null || n.Parent == null ? -1 : n.Parent.ID; }
		public int[] GetChildrenNodeIDs(int id) { SceneNode n = S.Get(id); return n == null ? new int[0] : n.Children.Select(c => c.ID).ToArray(); }

		/// <summary>The link above the node (for a joint: the link it hangs on), or -1.</summary>
		public int GetParentLinkNode(int id) { SceneNode l = Scene.ParentLink(S.Get(id)); return l == null ? -1 : l.ID; }

		/// <summary>The link below a joint, or -1.</summary>
		public int GetChildLinkNode(int id) { SceneNode l = Scene.ChildLink(S.Get(id)); return l == null ? -1 : l.ID; }

		[return: MarshalAs(UnmanagedType.U1)]
		public bool LinkNodeContainsGeomQ(int id) { SceneNode n = S.Get(id); return n != null && n.Children.Any(c => c.Geom != null); }

		/// <summary>Placement of the node relative to its parent (a joint: without its motion).</summary>
		public matH4 GetNodeTransformation(int id)
		{
			SceneNode n = S.Get(id);
			if (n == null) return new matH4();
			return n.Geom != null ? new matH4(n.Geom.STL_Mx) : new matH4(n.Trafo);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetNodeTransformation(int id, matH4 mx)
		{
			SceneNode n = S.Get(id);
			if (n == null || mx is null) return false;
			if (n.Geom != null) n.Geom.STL_Mx = new matH4(mx);
			else n.Trafo = new matH4(mx);
			return true;
		}

		/// <summary>The node's transformation to the world frame, with the joints' present values.</summary>
		public matH4 GetNodeWORLDTransformation(int id)
		{
			SceneNode n = S.Get(id);
			return n == null ? new matH4() : n.World();
		}

		/// <summary>Removes the link with its joint and everything below (the root: everything below it).</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool DeleteBranch(int id)
		{
			SceneNode n = S.Get(id);
			if (n == null) return false;
			if (n == S.Root)
			{
				foreach (SceneNode c in n.Children.ToArray()) S.Remove(c);
				return true;
			}
			S.Remove(n.Parent != null && n.Parent.IsJoint && n.Parent.Children.Count == 1 ? n.Parent : n);
			return true;
		}

		/// <summary>Bounding box of the scene ([0,*] minimum, [1,*] maximum of x, y, z) over the nodes' world origins.</summary>
		public double[,] GetSceneBoundingBox() { return BoundingBox(S); }

		internal static double[,] BoundingBox(Scene scene)
		{
			double[,] bb = new double[2, 3];
			bool first = true;
			foreach (SceneNode n in scene.All)
			{
				vecH4 p = n.World().WColumn;
				for (int i = 0; i < 3; ++i)
				{
					if (first || p[i] < bb[0, i]) bb[0, i] = p[i];
					if (first || p[i] > bb[1, i]) bb[1, i] = p[i];
				}
				first = false;
			}
			return bb;
		}
		#endregion

		#region axes
		public int[] AxesIDs { get { return S.Axes().Select(n => n.ID).ToArray(); } }
		public float[] AxesValues { get { return S.Axes().Select(n => (float)n.Value).ToArray(); } }
		/// <summary>The axes' places in the order (set: for the axes in the order of AxesIDs).</summary>
		public int[] AxesOrders
		{
			get { return S.Axes().Select(n => n.Order).ToArray(); }
			set
			{
				List<SceneNode> axes = S.Axes();
				for (int i = 0; i < axes.Count && i < value.Length; ++i) axes[i].Order = value[i];
			}
		}
		public string[] AxesLabels { get { return S.Axes().Select(n => n.Label).ToArray(); } }
		public double[] AxesOffsets { get { return S.Axes().Select(n => n.Offset).ToArray(); } }

		/// <summary>
		/// Sets the axes (in the order of AxesIDs) to the values; the tool tips of active traces
		/// are recorded, and the scene drawn when redrawScene.
		/// </summary>
		public void MoveMachine(List<float> values, [MarshalAs(UnmanagedType.U1)] bool redrawScene, [MarshalAs(UnmanagedType.U1)] bool burstMove)
		{
			List<SceneNode> axes = S.Axes();
			for (int i = 0; i < axes.Count && i < values.Count; ++i) axes[i].Value = values[i];
			foreach (Trace t in S.Traces.Where(t => t.Active))
			{
				SceneNode tool = S.Get(t.ToolNodeID);
				if (tool != null) t.Points.Add(tool.World().WColumn);
			}
			if (redrawScene) RunOne();
		}

		/// <summary>As above; the collision model's axis values go to the collision engine, which has nothing to check here.</summary>
		public void MoveMachine(List<float> values, List<float> collisionValues, [MarshalAs(UnmanagedType.U1)] bool redrawScene, [MarshalAs(UnmanagedType.U1)] bool burstMove)
		{
			MoveMachine(values, redrawScene, burstMove);
		}
		#endregion

		#region collision
		public bool ActivateWorkpieceToolCollision
		{
			[return: MarshalAs(UnmanagedType.U1)] get { return m_collisionActive; }
			[param: MarshalAs(UnmanagedType.U1)] set { m_collisionActive = value; }
		}

		/// <summary>Distance below which two bodies count as colliding.</summary>
		public double ThresholdMinDistance { get; set; }

		/// <summary>Rebuilds the collision geometry and reports colliding pairs through CollisionEvent.</summary>
		public void RebuildCollisionScene()
		{
			NativeGL.glv_RebuildCollisionScene(S.Nodes.Count);
			int[] buf = new int[2 * S.Nodes.Count + 2];
			int count;
			fixed (int* p = buf) count = NativeGL.glv_GetCollisionPairs(p, buf.Length / 2);
			m_collisionPairs = new int[count, 2];
			for (int i = 0; i < count; ++i) { m_collisionPairs[i, 0] = buf[2 * i]; m_collisionPairs[i, 1] = buf[2 * i + 1]; }
			if (count > 0 && CollisionEvent != null) CollisionEvent(this, EventArgs.Empty);
		}

		/// <summary>The colliding pairs of node ids found by the last rebuild.</summary>
		public int[,] GetCollisionPairs() { return (int[,])m_collisionPairs.Clone(); }

		/// <summary>Rebuilds the tool and stock collision geometry; 0 when done.</summary>
		public int UpdateToolStockCollisionGeometry() { return NativeGL.glv_RebuildCollisionScene(S.Nodes.Count); }

		public double[] GetCollidingGeometryScale(int id) { SceneNode n = S.Get(id); return n == null ? null : (double[])n.CollScale.Clone(); }

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetCollidingGeometryScale(int id, double[] scale)
		{
			SceneNode n = S.Get(id);
			if (n == null || !n.IsLink || scale == null || scale.Length < 3) return false;
			n.CollScale = new double[] { scale[0], scale[1], scale[2] };
			n.Inflation = InflationMode.BOUNDING_BOX_SCALE;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetCollidingGeometryOffset(int id, double offset)
		{
			SceneNode n = S.Get(id);
			if (n == null || !n.IsLink) return false;
			n.CollOffset = offset;
			n.Inflation = InflationMode.TRIANGLE_OFFSET;
			return true;
		}

		/// <summary>Offset per axis: the collision engine takes one offset, the largest.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetCollidingGeometryOffset(int id, double[] offset)
		{
			return offset != null && offset.Length > 0 && SetCollidingGeometryOffset(id, offset.Max());
		}
		#endregion

		#region tools and stocks
		public bool UseShadowToolForMaterialRemoval { get; set; }

		private SceneNode Typed(int id, TrNodeTypeNet type) { SceneNode n = S.Get(id); return n != null && n.TrType == type ? n : null; }

		/// <summary>Sets the tool's type and dimensions (length, diameter, cutting length, shank diameter, corner radius).</summary>
		public void SetToolData(ToolTypeNET type, float length, float diameter, float cutLength, float shankDiameter, float radius, int toolNodeID)
		{
			SceneNode n = Typed(toolNodeID, TrNodeTypeNet.trToolTrafoType);
			if (n == null) return;
			n.ToolType = type;
			n.ToolDims = new float[] { length, diameter, cutLength, shankDiameter, radius };
		}

		public void SetToolData(uToolDataNET data, int toolNodeID)
		{
			SceneNode n = Typed(toolNodeID, TrNodeTypeNet.trToolTrafoType);
			if (n != null) n.ToolData = data;
		}

		/// <summary>As SetToolData, for the tool node nodeID.</summary>
		public void AddToolData(int nodeID, ToolTypeNET type, float length, float diameter, float cutLength, float shankDiameter, float radius)
		{
			SetToolData(type, length, diameter, cutLength, shankDiameter, radius, nodeID);
		}

		/// <summary>Puts tool number toolNr (0: none) into the tool node.</summary>
		public void ToolChange(int toolNr, int toolNodeID)
		{
			SceneNode n = Typed(toolNodeID, TrNodeTypeNet.trToolTrafoType);
			if (n != null) n.ActiveTool = toolNr;
		}

		public void SetToolDir(double[] dir, int toolNodeID)
		{
			SceneNode n = S.Get(toolNodeID);
			if (n != null && dir != null && dir.Length >= 3) n.ToolDir = vecH4.Direction(dir[0], dir[1], dir[2]);
		}

		public double[] GetToolDir(int toolNodeID)
		{
			SceneNode n = S.Get(toolNodeID);
			return n == null ? null : new double[] { n.ToolDir.X, n.ToolDir.Y, n.ToolDir.Z };
		}

		/// <summary>Gives the stock node a stock of that type and dimensions.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool AddStock(int stockNodeID, StockTypeNET type, List<float> dims)
		{
			return SetStocktype(stockNodeID, type, dims);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetStocktype(int stockNodeID, StockTypeNET type, List<float> dims)
		{
			SceneNode n = Typed(stockNodeID, TrNodeTypeNet.trStockType);
			if (n == null || dims == null) return false;
			n.StockType = type;
			n.StockDims = new List<float>(dims);
			return true;
		}

		/// <summary>Gives the stock node the stock read from an STL file.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetStocktype(int stockNodeID, string stlFileName)
		{
			SceneNode n = Typed(stockNodeID, TrNodeTypeNet.trStockType);
			if (n == null || stlFileName == null) return false;
			n.StockType = StockTypeNET.eSTLst;
			n.StockDims = new List<float>();
			n.StockFile = stlFileName;
			return true;
		}

		/// <summary>Removes the stock of the stock node; false when it had none.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool RemoveStock(int stockNodeID)
		{
			SceneNode n = Typed(stockNodeID, TrNodeTypeNet.trStockType);
			if (n == null || n.StockDims == null) return false;
			n.StockDims = null;
			return true;
		}

		public void SetStockResolution(int stockNodeID, int resolution)
		{
			SceneNode n = Typed(stockNodeID, TrNodeTypeNet.trStockType);
			if (n != null) n.StockResolution = resolution;
		}

		/// <summary>Writes the stock (index in StockNodeID) as ASCII STL: its box (dimensions x0 y0 z0 x1 y1 z1, or sizes x y z).</summary>
		public void SaveStockSTL(string filePath, int stockIdx)
		{
			using (StreamWriter w = new StreamWriter(filePath))
			{
				w.WriteLine("solid stock");
				foreach (double[][] t in StockTriangles(stockIdx))
				{
					w.WriteLine(FormattableString.Invariant($"facet normal {t[0][0]} {t[0][1]} {t[0][2]}"));
					w.WriteLine("outer loop");
					for (int i = 1; i < 4; ++i) w.WriteLine(FormattableString.Invariant($"vertex {t[i][0]} {t[i][1]} {t[i][2]}"));
					w.WriteLine("endloop");
					w.WriteLine("endfacet");
				}
				w.WriteLine("endsolid stock");
			}
		}

		/// <summary>As SaveStockSTL, in binary STL.</summary>
		public void SaveStockSTLBin(string filePath, int stockIdx)
		{
			List<double[][]> tris = StockTriangles(stockIdx);
			using (BinaryWriter w = new BinaryWriter(File.Create(filePath)))
			{
				w.Write(new byte[80]);
				w.Write((uint)tris.Count);
				foreach (double[][] t in tris)
				{
					foreach (double[] v in t) { w.Write((float)v[0]); w.Write((float)v[1]); w.Write((float)v[2]); }
					w.Write((ushort)0);
				}
			}
		}

		private List<double[][]> StockTriangles(int stockIdx)
		{
			SceneNode n = S.Get(StockNodeID[stockIdx]);
			List<float> d = n.StockDims ?? new List<float>();
			double[] lo = d.Count >= 6 ? new double[] { d[0], d[1], d[2] } : new double[3];
			double[] hi = d.Count >= 6 ? new double[] { d[3], d[4], d[5] } : d.Count >= 3 ? new double[] { d[0], d[1], d[2] } : new double[3];
			List<double[][]> tris = new List<double[][]>();
			// two triangles per face: axis a, side s (0 low, 1 high)
			for (int a = 0; a < 3; ++a)
				for (int s = 0; s < 2; ++s)
				{
					int b = (a + 1) % 3, c = (a + 2) % 3;
					double[] nrm = new double[3]; nrm[a] = s == 0 ? -1 : 1;
					Func<double, double, double[]> v = (vb, vc) => { double[] p = new double[3]; p[a] = s == 0 ? lo[a] : hi[a]; p[b] = vb; p[c] = vc; return p; };
					double[] p00 = v(lo[b], lo[c]), p10 = v(hi[b], lo[c]), p11 = v(hi[b], hi[c]), p01 = v(lo[b], hi[c]);
					if (s == 1) { tris.Add(new[] { nrm, p00, p10, p11 }); tris.Add(new[] { nrm, p00, p11, p01 }); }
					else { tris.Add(new[] { nrm, p00, p11, p10 }); tris.Add(new[] { nrm, p00, p01, p11 }); }
				}
			return tris;
		}
		#endregion

		#region visibility and selection
		/// <summary>Shows or hides a group of nodes: stocks, tools, the machine's links, traces or frames (or all).</summary>
		public void SetVisibility(VisibilityTypeNET type, [MarshalAs(UnmanagedType.U1)] bool visible)
		{
			if (type == VisibilityTypeNET.vTrace || type == VisibilityTypeNET.vAll)
				foreach (Trace t in S.Traces) t.Active = visible;
			foreach (SceneNode n in S.All)
			{
				bool hit = type == VisibilityTypeNET.vAll
					|| type == VisibilityTypeNET.vStock && n.TrType == TrNodeTypeNet.trStockType
					|| type == VisibilityTypeNET.vTool && n.TrType == TrNodeTypeNet.trToolTrafoType
					|| type == VisibilityTypeNET.vMachine && (n.TrType == TrNodeTypeNet.trLinkTrafoType || n.TrType == TrNodeTypeNet.trWRFTrafoType)
					|| type == VisibilityTypeNET.vFrame && n.TrType == TrNodeTypeNet.trPlacementType;
				if (hit) n.Visible = visible;
			}
		}

		public void SelectLinkNode(int id)
		{
			if (S.Get(id) == null) return;
			if (!S.Selected.Contains(id)) S.Selected.Add(id);
			if (GeometrySelected != null) GeometrySelected(this, new SelectEventArgs(id));
		}

		public void ClearSelectedLinkNodes() { S.Selected.Clear(); }
		#endregion

		#region window and view
		public int ViewPointSize { get { return S.ViewPoints.Count; } }

		public void SelectViewPoint(uint id)
		{
			if (id < S.ViewPoints.Count) NativeGL.glv_SelectViewPoint(id);
		}

		/// <summary>Version of the visualizer.</summary>
		public string ProductVersion { get { return typeof(SceneHandler).Assembly.GetName().Version.ToString(); } }

		/// <summary>Opens the visualizer's drawing window in the given window.</summary>
		public void SetupWindow(IntPtr hwnd) { NativeGL.glv_InitOGLContext(hwnd); }

		public void SetGLManipMode(ManipModeNET mode) { NativeGL.glv_SetManipMode((int)mode); }
		public void FitWindow() { NativeGL.glv_FitWindow(); }
		public void InitOGLContext() { NativeGL.glv_InitOGLContext(IntPtr.Zero); }
		public void CloseOGLContext() { NativeGL.glv_CloseOGLContext(); }
		public void CloseWindow() { NativeGL.glv_CloseWindow(); }
		public void RunOne() { NativeGL.glv_RunOne(); }
		#endregion

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
