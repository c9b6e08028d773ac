using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace GLVisualizerNET {
    /// <summary>
    /// The other half of the scene loader: view points, joints and links added to the scene, and
    /// the parameters of relative fixed joints.
    /// </summary>
    public unsafe partial class SceneLoaderNET {

        private static Scene S { get { return Scene.Current; } }

        /// <summary>The view point with that index, or null.</summary>
        public ViewPointNET GetViewPoint(int idx) {
            return idx >= 0 && idx < S.ViewPoints.Count ? S.ViewPoints[idx] : null;
        }

        /// <summary>Replaces the view point with that index (its camera id stays the index).</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetViewPoint(int idx, ViewPointNET vp) {
            if (vp == null || idx < 0 || idx >= S.ViewPoints.Count) return false;
            vp.cameraID = idx;
            S.ViewPoints[idx] = vp;
            return true;
        }

        public int AddPERSPECTIVEViewPoint(string name, vecH4 dir, vecH4 up) {
            return AddViewPoint(name, dir, up, ProjectionTypeNET.ptPERSPECTIVE);
        }

        public int AddORTOViewPoint(string name, vecH4 dir, vecH4 up) {
            return AddViewPoint(name, dir, up, ProjectionTypeNET.ptORTHOGRAPHIC);
        }

        /// <summary>
        /// A camera looking along dir with up as its up direction (OpenGL: it looks along its -z
        /// column), fitted to the scene; gives its index.
        /// </summary>
        internal static int AddViewPoint(string name, vecH4 dir, vecH4 up, ProjectionTypeNET projection) {
            vecH4 z = vecH4.Direction(-dir.X, -dir.Y, -dir.Z).Normalize();
            vecH4 x = vcalc.Cross(up, z); x.W = 0; x = x.Normalize();
            vecH4 y = vcalc.Cross(z, x); y.W = 0;
            ViewPointNET vp = new ViewPointNET { Name = name, projection = projection, cameraID = S.ViewPoints.Count,
                cameraMatrix = new matH4(x, y, z, vecH4.Position(0, 0, 0)), nodeID = S.Root.ID, speed = 1.0 };
            S.ViewPoints.Add(vp);
            Module1.cvs(null, vp.cameraID);
            return vp.cameraID;
        }

        /// <summary>The joint with that scene id, as the wrapper of its kind, or null.</summary>
        public AXIS_JOINT_NET GetAxisJoint(int id) {
            SceneNode n = S.Get(id);
            return n != null && n.IsJoint ? AXIS_JOINT_NET.Create(n) : null;
        }

        public AXIS_JOINT_NET[] GetAllAxisJoint() {
            return S.All.Where(n => n.IsJoint).Select(n => AXIS_JOINT_NET.Create(n)).ToArray();
        }

        /// <summary>Parameters of a relative fixed joint (empty for any other node).</summary>
        public float[] GetRelativTrafoParameters(int id) {
            SceneNode n = S.Get(id);
            return n == null ? new float[0] : (float[])n.RelParams.Clone();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetRelativTrafoParameters(int id, float[] parameters) {
            SceneNode n = S.Get(id);
            if (n == null || n.JointType != AXIS_JOINT_TYPE_NET.RelativFixed || parameters == null) return false;
            n.RelParams = (float[])parameters.Clone();
            return true;
        }

        /// <summary>Adds the link to the scene, not yet joined to any other; gives its id.</summary>
        public int AddRigidBody(RIGID_BODY_NET_2 rb) {
            SceneNode n = new SceneNode { TrType = TrNodeTypeNet.trLinkTrafoType };
            rb.CopyTo(n);
            S.Add(null, n);
            rb.set_sceneID(n.ID);
            return n.ID;
        }

        public int AddTranslationalJoint(int sceneID, RIGID_BODY_NET_2 link, matH4 jtrafo, string jvar) {
            return AddJoint(sceneID, link, jtrafo, AXIS_JOINT_TYPE_NET.Translational, TrNodeTypeNet.trJointTrafoTypeT, jvar, null);
        }

        public int AddRotationalJoint(int sceneID, RIGID_BODY_NET_2 link, matH4 jtrafo, string jvar) {
            return AddJoint(sceneID, link, jtrafo, AXIS_JOINT_TYPE_NET.Rotational, TrNodeTypeNet.trJointTrafoTypeR, jvar, null);
        }

        /// <summary>A fixed joint; relativQ makes it relative fixed, turning about rot_center.</summary>
        public int AddFixedJoint(int sceneID, RIGID_BODY_NET_2 link, matH4 jtrafo, [MarshalAs(UnmanagedType.U1)] bool relativQ, vecH4 rot_center) {
            return AddJoint(sceneID, link, jtrafo, relativQ ? AXIS_JOINT_TYPE_NET.RelativFixed : AXIS_JOINT_TYPE_NET.Fixed,
                TrNodeTypeNet.trJointTrafoTypeF, "", rot_center);
        }

        /// <summary>
        /// Joins the link (added before, or added now) below the link sceneID by a new joint with
        /// the placement jtrafo; gives the link's id, or -1.
        /// </summary>
        internal static int AddJoint(int sceneID, RIGID_BODY_NET_2 link, matH4 jtrafo, AXIS_JOINT_TYPE_NET type, TrNodeTypeNet trType, string label, vecH4 center) {
            SceneNode parent = S.Get(sceneID);
            if (parent == null || !parent.IsLink || link == null) return -1;
            SceneNode l = S.Get(link.RB_sceneID);
            if (l == null || !l.IsLink || l.Parent != null) {
                l = new SceneNode { TrType = TrNodeTypeNet.trLinkTrafoType };
                link.CopyTo(l);
                S.Add(null, l);
                link.set_sceneID(l.ID);
            }
            SceneNode j = S.Add(parent, new SceneNode { Name = label ?? "", Label = label ?? "", JointType = type, TrType = trType,
                Trafo = jtrafo is null ? new matH4() : new matH4(jtrafo) });
            if (!ReferenceEquals(center, null)) j.Center = new double[] { center.X, center.Y, center.Z };
            S.Reconnect(l, j);
            return l.ID;
        }

        /// <summary>
        /// A subtree joint below the link sceneID that loads the scene file scene_path; gives the
        /// joint's id, or -1.
        /// </summary>
        public int AddSubtreeJoint(int sceneID, matH4 jtrafo, string scene_path, [MarshalAs(UnmanagedType.U1)] bool useLightsQ, [MarshalAs(UnmanagedType.U1)] bool useCamerasQ) {
            SceneNode parent = S.Get(sceneID);
            if (parent == null || !parent.IsLink) return -1;
            SceneNode j = S.Add(parent, new SceneNode { Name = System.IO.Path.GetFileNameWithoutExtension(scene_path), JointType = AXIS_JOINT_TYPE_NET.Subtree,
                TrType = TrNodeTypeNet.trJointTrafoTypeF, SubtreePath = scene_path, Trafo = jtrafo is null ? new matH4() : new matH4(jtrafo) });
            try {
                SceneXml.Load(S, System.Xml.Linq.XDocument.Load(SceneXml.Resolve(S, scene_path)), j, scene_path, useCamerasQ);
            }
            catch (Exception) {
                S.Remove(j);
                return -1;
            }
            return j.ID;
        }

        /// <summary>Reconnects the link and gives its joint the placement jtrafo.</summary>
        public int ReconnectLinkTo(int linkID, int newParentID, matH4 jtrafo) {
            int ret = ReconnectLinkTo(linkID, newParentID);
            SceneNode l = S.Get(linkID);
            if (ret >= 0 && l.Parent != null && l.Parent.IsJoint) l.Parent.Trafo = new matH4(jtrafo);
            return ret;
        }
    }
}
