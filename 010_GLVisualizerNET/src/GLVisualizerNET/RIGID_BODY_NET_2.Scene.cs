using System.Collections.Generic;
using System.Linq;

namespace GLVisualizerNET{
    /// <summary>
    /// The other half of the rigid body: taken from a link of the scene, its world transformation,
    /// and its STL shapes (added or replaced in the scene).
    /// </summary>
    public unsafe partial class RIGID_BODY_NET_2{
        internal RIGID_BODY_NET_2(MULTI_STL_RIGID_BODY* rbody) : this()
        {
            SceneNode n = Scene.Current.FromHandle(rbody);
            RB_xmlID = n.XmlID;
            RB_xml_file_name = n.FileName;
            m_RB_sceneID = n.ID;
            SceneNode parent = Scene.ParentLink(n);
            m_RB_parentLink_sceneID = parent == null ? -1 : parent.ID;
            RB_Name = n.Name;
            // the names of the links from the root down to this one, separated by '/'
            List<string> path = new List<string>();
            for (SceneNode p = n; p != null; p = Scene.ParentLink(p)) path.Insert(0, p.Name);
            m_RB_ScenePath = string.Join("/", path);
            RB_STLGeoms = n.Children.Where(c => c.Geom != null).Select(c => c.Geom).ToArray();
            RB_collidePrevQ = n.CollidePrevQ;
            RB_Type = n.RBType;
            RB_toolDir = new vecH4(n.ToolDir);
            m_RB_Collision_Scale = (double[])n.CollScale.Clone();
            m_RB_Collision_Offset = n.CollOffset;
        }

        /// <summary>Writes the descriptive fields into a link node (the scene's copy).</summary>
        internal void CopyTo(SceneNode n)
        {
            n.XmlID = RB_xmlID;
            n.FileName = RB_xml_file_name;
            n.Name = RB_Name;
            n.CollidePrevQ = RB_collidePrevQ;
            n.RBType = RB_Type;
            n.ToolDir = new vecH4(RB_toolDir);
            if (n.TrType == TrNodeTypeNet.trUnknownTrNode) n.TrType = TrNodeTypeNet.trLinkTrafoType;
        }

        private matH4 getWorldTransformation()
        {
            SceneNode n = Scene.Current.Get(m_RB_sceneID);
            return n == null ? new matH4() : n.World();
        }

        /// <summary>Adds the shape to this link in the scene; the shape gets its scene id.</summary>
        public bool AddSTLGeometry(STL_GEOM_NET_2 stl)
        {
            SceneNode n = Scene.Current.Get(m_RB_sceneID);
            if (n == null || stl == null) return false;
            SceneNode s = Scene.Current.Add(n, new SceneNode { Name = System.IO.Path.GetFileNameWithoutExtension(stl.STL_Path ?? ""), NType = NodeTypeNET.ntShape, Geom = stl });
            stl.STL_Shape_ID = s.ID;
            RB_STLGeoms = n.Children.Where(c => c.Geom != null).Select(c => c.Geom).ToArray();
            return true;
        }

        /// <summary>
        /// Puts stl in place of this link's shape shapeID. A shape with no path (an empty
        /// STL_GEOM_NET_2) removes it.
        /// </summary>
        public bool ReplaceSTLGeom(int shapeID, STL_GEOM_NET_2 stl)
        {
            SceneNode n = Scene.Current.Get(m_RB_sceneID);
            SceneNode s = Scene.Current.Get(shapeID);
            if (n == null || s == null || s.Parent != n || s.Geom == null) return false;
            if (stl == null || string.IsNullOrEmpty(stl.STL_Path))
                Scene.Current.Remove(s);
            else
            {
                s.Geom = stl;
                stl.STL_Shape_ID = s.ID;
            }
            RB_STLGeoms = n.Children.Where(c => c.Geom != null).Select(c => c.Geom).ToArray();
            return true;
        }
    }

    public unsafe partial class RIGID_BODY_NET_2{
        /// <summary>Removes the shape from this link in the scene.</summary>
        public bool DeleteSTLGeometry(STL_GEOM_NET_2 stl)
        {
            return stl != null && ReplaceSTLGeom(stl.STL_Shape_ID, null);
        }
    }

    public partial class STL_GEOM_NET_2 {
        private void ChangeSTLColor(System.Drawing.Color color)
        {
            if (NativeGL.glv_ChangeSTLGraphColor(m_STL_Shape_ID, color.ToArgb()) != 0)
                m_STL_Color = color;
        }

        /// <summary>Sets the shape's placement in its link.</summary>
        public bool ChangeMatrix(Matrix4 mx)
        {
            m_STL_Mx = new matH4(mx);
            return true;
        }
    }
}
