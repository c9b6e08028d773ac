/*
 * Reads a scene description (XML) into the scene. The root element (any name) holds what hangs
 * below the scene's root (or a subtree joint): elements Link, Joint, STL and ViewPoint.
 *   <Link id="L1" name="X slide" type="Link|Tool|Stock" pos="x y z" rot="a b c"> ... </Link>
 *   <Joint id="J1" name="X" type="Translational|Rotational|Fixed|RelativFixed|Subtree" label="X"
 *          axis="0 0 1" center="0 0 0" pos=".." rot=".." value="0" offset="0" order="0"
 *          min="-500" max="500" path="sub.xml"> <Link .../> </Joint>
 *   <STL file="base.stl" color="#808080" transparency="0" pos=".." rot=".."/>
 *   <ViewPoint name="Iso" projection="Perspective|Orthographic" dir="-1 -1 -1" up="0 0 1"/>
 * pos is in mm, rot the angles A, B, C in degrees about x, y, z (applied x first). A Subtree joint
 * loads the scene file of its path (relative to the working directory) below itself.
 * Save writes a branch back in the same form (the editor's Save / Save as).
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GLVisualizerNET
{
	internal static class SceneXml
	{
		public static string Resolve(Scene scene, string path)
		{
			return Path.IsPathRooted(path) || string.IsNullOrEmpty(scene.WorkingDirectory) ? path : Path.Combine(scene.WorkingDirectory, path);
		}

		public static void Load(Scene scene, XDocument doc, SceneNode parent, string fileName, bool useCameras)
		{
			LoadChildren(scene, doc.Root, parent, Path.GetFileName(fileName ?? ""), useCameras);
		}

		private static void LoadChildren(Scene scene, XElement e, SceneNode parent, string file, bool useCameras)
		{
			foreach (XElement c in e.Elements())
			{
				switch (c.Name.LocalName)
				{
					case "Link": LoadChildren(scene, c, scene.Add(parent, Link(c, file)), file, useCameras); break;
					case "Joint": LoadJoint(scene, c, parent, file, useCameras); break;
					case "STL": Stl(scene, c, parent); break;
					case "ViewPoint":
						if (useCameras)
							SceneLoaderNET.AddViewPoint(Str(c, "name", "View"), Vec(c, "dir", 0, 0, -1), Vec(c, "up", 0, 1, 0),
								Str(c, "projection", "").StartsWith("Ortho", StringComparison.OrdinalIgnoreCase) ? ProjectionTypeNET.ptORTHOGRAPHIC : ProjectionTypeNET.ptPERSPECTIVE);
						break;
				}
			}
		}

		private static SceneNode Link(XElement c, string file)
		{
			SceneNode n = new SceneNode { XmlID = Str(c, "id", ""), FileName = file, Trafo = Placement(c) };
			n.Name = Str(c, "name", n.XmlID);
			switch (Str(c, "type", "Link"))
			{
				case "Tool": n.TrType = TrNodeTypeNet.trToolTrafoType; n.RBType = RIGID_BODY_TYPE.ToolBase; break;
				case "Stock": n.TrType = TrNodeTypeNet.trStockType; n.RBType = RIGID_BODY_TYPE.StockBase; break;
				default: n.TrType = TrNodeTypeNet.trLinkTrafoType; break;
			}
			return n;
		}

		private static void LoadJoint(Scene scene, XElement c, SceneNode parent, string file, bool useCameras)
		{
			AXIS_JOINT_TYPE_NET type = (AXIS_JOINT_TYPE_NET)Enum.Parse(typeof(AXIS_JOINT_TYPE_NET), Str(c, "type", "Fixed"), true);
			SceneNode j = new SceneNode { XmlID = Str(c, "id", ""), FileName = file, JointType = type, Trafo = Placement(c),
				Label = Str(c, "label", ""), Value = Num(c, "value", 0), Offset = Num(c, "offset", 0), Order = (int)Num(c, "order", -1),
				Limits = new double[] { Num(c, "min", double.MinValue), Num(c, "max", double.MaxValue) }, SubtreePath = Str(c, "path", "") };
			j.Name = Str(c, "name", j.XmlID);
			vecH4 axis = Vec(c, "axis", 0, 0, 1), center = Vec(c, "center", 0, 0, 0);
			j.Orientation = new double[] { axis.X, axis.Y, axis.Z };
			j.Center = new double[] { center.X, center.Y, center.Z };
			j.TrType = type == AXIS_JOINT_TYPE_NET.Translational ? TrNodeTypeNet.trJointTrafoTypeT
				: type == AXIS_JOINT_TYPE_NET.Rotational ? TrNodeTypeNet.trJointTrafoTypeR : TrNodeTypeNet.trJointTrafoTypeF;
			scene.Add(parent, j);
			if (type == AXIS_JOINT_TYPE_NET.Subtree && j.SubtreePath != "")
				Load(scene, XDocument.Load(Resolve(scene, j.SubtreePath)), j, j.SubtreePath, false);
			LoadChildren(scene, c, j, file, useCameras);
		}

		private static void Stl(Scene scene, XElement c, SceneNode parent)
		{
			STL_GEOM_NET_2 g = new STL_GEOM_NET_2(-1, Str(c, "file", ""));
			if (c.Attribute("color") != null) g.STL_Color = System.Drawing.ColorTranslator.FromHtml(Str(c, "color", ""));
			g.STL_Transparency = Num(c, "transparency", 0);
			g.STL_Mx = Placement(c);
			SceneNode s = scene.Add(parent, new SceneNode { Name = Path.GetFileNameWithoutExtension(g.STL_Path), NType = NodeTypeNET.ntShape, Geom = g });
			g.STL_Shape_ID = s.ID;
		}

		/// <summary>Writes what hangs below the node as a scene file that Load reads back (frames left out).</summary>
		public static void Save(SceneNode root, string fileName)
		{
			XElement e = new XElement("Scene");
			foreach (SceneNode c in root.Children) if (c.TrType != TrNodeTypeNet.trPlacementType) e.Add(Element(c));
			new XDocument(e).Save(fileName);
		}

		private static XElement Element(SceneNode n)
		{
			XElement e;
			if (n.Geom != null)
			{
				e = new XElement("STL", new XAttribute("file", n.Geom.STL_Path ?? ""),
					new XAttribute("color", System.Drawing.ColorTranslator.ToHtml(n.Geom.STL_Color)), Attr("transparency", n.Geom.STL_Transparency));
				Place(e, n.Geom.STL_Mx);
				return e;
			}
			if (n.IsJoint)
				e = new XElement("Joint", new XAttribute("id", n.XmlID), new XAttribute("name", n.Name), new XAttribute("type", n.JointType.ToString()),
					new XAttribute("label", n.Label), Attr("axis", n.Orientation), Attr("center", n.Center), Attr("value", n.Value), Attr("offset", n.Offset),
					Attr("order", n.Order), Attr("min", n.Limits[0]), Attr("max", n.Limits[1]), new XAttribute("path", n.SubtreePath));
			else
				e = new XElement("Link", new XAttribute("id", n.XmlID), new XAttribute("name", n.Name),
					new XAttribute("type", n.TrType == TrNodeTypeNet.trToolTrafoType ? "Tool" : n.TrType == TrNodeTypeNet.trStockType ? "Stock" : "Link"));
			Place(e, n.Trafo);
			// A subtree's content stays in its own file.
			if (!(n.JointType == AXIS_JOINT_TYPE_NET.Subtree && n.SubtreePath != ""))
				foreach (SceneNode c in n.Children) if (c.TrType != TrNodeTypeNet.trPlacementType) e.Add(Element(c));
			return e;
		}

		private static XAttribute Attr(string name, params double[] v)
		{
			return new XAttribute(name, string.Join(" ", v.Select(d => d.ToString("R", CultureInfo.InvariantCulture))));
		}

		/// <summary>pos and rot of the placement: the inverse of Placement (T * Rz(c) * Ry(b) * Rx(a)).</summary>
		private static void Place(XElement e, matH4 m)
		{
			if (m is null) return;
			double b = Math.Asin(Math.Max(-1, Math.Min(1, -m.x.Z)));
			double a = Math.Atan2(m.y.Z, m.z.Z), c = Math.Atan2(m.x.Y, m.x.X);
			e.Add(Attr("pos", m.w.X, m.w.Y, m.w.Z), Attr("rot", a / vcalc.Degree, b / vcalc.Degree, c / vcalc.Degree));
		}

		private static string Str(XElement c, string name, string def)
		{
			XAttribute a = c.Attribute(name);
			return a == null ? def : a.Value;
		}

		private static double Num(XElement c, string name, double def)
		{
			XAttribute a = c.Attribute(name);
			return a == null ? def : double.Parse(a.Value, CultureInfo.InvariantCulture);
		}

		private static double[] Nums(XElement c, string name)
		{
			XAttribute a = c.Attribute(name);
			return a == null ? null : a.Value.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		}

		private static vecH4 Vec(XElement c, string name, double x, double y, double z)
		{
			double[] v = Nums(c, name);
			return v == null ? vecH4.Direction(x, y, z) : vecH4.Direction(v[0], v[1], v[2]);
		}

		/// <summary>T(pos) * Rz(c) * Ry(b) * Rx(a), angles in degrees.</summary>
		private static matH4 Placement(XElement c)
		{
			double[] p = Nums(c, "pos") ?? new double[3];
			double[] r = Nums(c, "rot") ?? new double[3];
			return vcalc.Homogenous_matrix(vcalc.RPY_xyz(r[0] * vcalc.Degree, r[1] * vcalc.Degree, r[2] * vcalc.Degree), p[0], p[1], p[2]);
		}
	}
}
