using System;
using System.IO;
using System.Linq;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelHandling;
using GLVisualizerNET;
using static GarviNia.ModelTree.DataHandling.EditorData;

namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// The model commands of the editor: new, open and save of the model and its subtrees, adding,
    /// inserting, moving and deleting elements in the scene, and their undo. Reports each executed
    /// command (CmdExecuted) and asks for a tree reload (TreeReloadRequest).
    /// </summary>
    public class ModelCMDHandler : AsyncInvoke
    {
        public enum eCmdType { None, Add, Insert, Delete, Move, RecoverDelete, Open, Save, SaveAs }
        /// <summary> Primitive shapes of a simple STL element </summary>
        public enum ePrimTyp { None, Box, Cylinder, Sphere }

        /// <summary> Which editor commands the selected element allows </summary>
        public class EnabledCMDs
        {
            public bool OpenEnabled, SaveEnabled, SaveAsEnabled, AddJointEnabled, InsertJointEnabled, AddSTLEnabled, DeleteEnabled, AddStockToolEnabled;
            public EnabledCMDs(bool iAll)
            {
                OpenEnabled = SaveEnabled = SaveAsEnabled = AddJointEnabled = InsertJointEnabled = AddSTLEnabled = DeleteEnabled = AddStockToolEnabled = iAll;
            }
        }

        /// <summary> An executed command: the added (Added) or deleted node, or the model command </summary>
        public class CmdInfo
        {
            public eCmdType Cmd = eCmdType.None;
            public eNodeType Type = eNodeType.None;
            public int ID = -1;
            public bool Added;
            public object Data;
        }

        public static bool IsAxisJoint(eNodeType iType) { return iType == eNodeType.TranslationalJoint || iType == eNodeType.RotationalJoint; }

        public delegate void tTreeReloadRequest();
        public event tTreeReloadRequest TreeReloadRequest;
        public delegate void tCmdExecuted(CmdInfo iInfo);
        public event tCmdExecuted CmdExecuted;

        /// <summary> True while SaveAs runs </summary>
        public bool SaveAsInProgress { get; private set; }

        private readonly AsyncCMD _aCMD;
        private SceneHandler vHandler;
        private SceneLoaderNET vLoader;
        private NodeView _selected;
        private int _visualRootID = -1;

        public ModelCMDHandler(AsyncCMD iCMD) : base(iCMD) { _aCMD = iCMD; }

        public void Init(ModellingData iModelData, NeutralMethods iMethods)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
        }

        /// <summary> The root of the shown (sub)tree, after a load </summary>
        public void Load(int iRootID) { _visualRootID = iRootID; }
        public string GetSubtreeFileName() { return _aCMD.MachFiles.EditSubtreeFile; }
        public void NewSelectedItem(NodeView iNode) { _selected = iNode; }

        public EnabledCMDs GetCMDEnable()
        {
            EnabledCMDs en = new EnabledCMDs(false);
            en.OpenEnabled = en.SaveAsEnabled = true;
            en.SaveEnabled = _aCMD.MachFiles.MachFileName != "";
            if (_selected != null)
            {
                // Joints and shapes hang below links; a joint is inserted above a link or a joint.
                bool link = _selected.IsRBLink() || _selected.NType == eNodeType.MachineRoot;
                en.AddJointEnabled = en.AddSTLEnabled = en.AddStockToolEnabled = link;
                en.InsertJointEnabled = _selected.IsJointNode() || _selected.IsRBLink();
                en.DeleteEnabled = _selected.NType != eNodeType.MachineRoot && _selected.CustomID != _visualRootID;
            }
            return en;
        }

        #region model files
        public bool Save(bool iGenerateSTLName) { return SaveAs(_aCMD.MachFiles.MachFileName, iGenerateSTLName); }

        /// <summary> Writes the whole model (iGenerateSTLName: the shapes keep their file names here) </summary>
        public bool SaveAs(string iFilePath, bool iGenerateSTLName)
        {
            if (string.IsNullOrEmpty(iFilePath)) return false;
            SaveAsInProgress = true;
            try
            {
                if (!vHandler.SaveXML(iFilePath, vHandler.RootNodeID)) return false;
                _aCMD.MachFiles.MachFileName = iFilePath;
                CmdExecuted?.Invoke(new CmdInfo { Cmd = eCmdType.SaveAs, Data = iFilePath });
                return true;
            }
            catch (Exception) { return false; }
            finally { SaveAsInProgress = false; }
        }

        public bool SaveSubtreeAs(string iFilePath, int iSubtreeID, bool iGenerateSTLName)
        {
            try { return vHandler.SaveXML(iFilePath, iSubtreeID); }
            catch (Exception) { return false; }
        }

        public bool Open(FileInfo iFi)
        {
            try
            {
                vHandler.LoadXML(iFi.FullName, GarviNia.Properties.Resources.VELRETORScene);
                _aCMD.MachFiles.MachFileName = iFi.FullName;
                CmdExecuted?.Invoke(new CmdInfo { Cmd = eCmdType.Open, Data = iFi.FullName });
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary> The subtree file that the (user) editor works on from now on </summary>
        public bool OpenSubtree(string iFileName)
        {
            if (!File.Exists(iFileName)) return false;
            _aCMD.MachFiles.EditSubtreeFile = iFileName;
            return true;
        }

        /// <summary> Mode 0: a new empty subtree file at iPath; 1: the user's subtree file in the directory iPath </summary>
        public bool CreateSubtree(string iPath, int iMode)
        {
            try
            {
                string file = iMode == 0 ? iPath : Path.Combine(iPath, GarviNia.Properties.Resources.CustomSubtreeFileName);
                File.WriteAllText(file, iMode == 0 ? GarviNia.Properties.Resources.EmptyScene : GarviNia.Properties.Resources.CustomEmptyScene);
                _aCMD.MachFiles.EditSubtreeFile = file;
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary> The subtree joint below the parent that loads the file, or -1 </summary>
        public int GetSubtreeID(int iParentID, string iFileName)
        {
            string name = Path.GetFileNameWithoutExtension(iFileName);
            int[] ids = vHandler.GetChildrenNodeIDs(iParentID).Where(id => vHandler.GetNodeName(id) == name).ToArray();
            return ids.Length > 0 ? ids[ids.Length - 1] : -1;
        }
        #endregion

        #region elements
        /// <summary> A new element of the type below the parent link: gives the new link's (shape's) id, or -1 </summary>
        public int AddElement(eNodeType iType, int iParentID, bool iReloadTree)
        {
            int id = AddJointLink(iType, iParentID);
            Added(iType, id, iReloadTree);
            return id;
        }

        public int AddSTLFile(string iPath, int iParentID)
        {
            int id = AddSTL(iPath, iParentID);
            Added(eNodeType.STLGeometry, id, true);
            return id;
        }

        /// <summary> An element with its file: a subtree joint loading it, or a joint and link carrying the STL </summary>
        public int AddComplexElement(ElementAdditionData iData, int iParentID)
        {
            int id;
            if (iData.Type == eNodeType.SubTreeJoint)
                id = CallAsyncCMD<int>(new AsyncCMDAddSubtreeJoint(iParentID, new matH4(), iData.FName));
            else
            {
                id = AddJointLink(iData.Type, iParentID);
                if (id > -1 && !string.IsNullOrEmpty(iData.FName)) AddSTL(iData.FName, id);
                else if (id > -1 && iData.Geometry != null) AddSTL(WritePrimitive(iData), id);
            }
            Added(iData.Type, id, true);
            return id;
        }

        /// <summary> A new joint and link between the element and its parent link </summary>
        public int InsertElement(eNodeType iType, int iInsertToID, bool iReloadTree)
        {
            int parent = vHandler.GetParentLinkNode(iInsertToID);
            int link = IsLink(iInsertToID) ? iInsertToID : vHandler.GetChildLinkNode(iInsertToID);
            int id = AddJointLink(iType, parent);
            if (id > -1 && link > -1) CallAsyncCMD<int>(new AsyncCMDReconnectLinkTo(link, id));
            Added(iType, id, iReloadTree);
            return id;
        }

        public int InsertComplexElement(ElementAdditionData iData, int iInsertToID)
        {
            int id = InsertElement(iData.Type, iInsertToID, false);
            if (id > -1 && !string.IsNullOrEmpty(iData.FName)) AddSTL(iData.FName, id);
            else if (id > -1 && iData.Geometry != null) AddSTL(WritePrimitive(iData), id);
            TreeReloadRequest?.Invoke();
            return id;
        }

        /// <summary> Gives the links below the inserted element back to the element it was inserted at, then removes it </summary>
        public bool UndoInsertElement(int iElemID, int iInsertToID)
        {
            int target = IsLink(iInsertToID) ? vHandler.GetParentLinkNode(iInsertToID) : vHandler.GetParentLinkNode(iElemID);
            foreach (int child in vHandler.GetChildrenNodeIDs(iElemID))
            {
                int link = vHandler.GetChildLinkNode(child);
                if (link > -1) CallAsyncCMD<int>(new AsyncCMDReconnectLinkTo(link, target));
            }
            return DeleteElement(iElemID);
        }

        public int RedoInsertElement(PseudoTree iTree, int iInsertToID)
        {
            iTree.Recreate();
            int id = iTree.FirstID;
            int link = IsLink(iInsertToID) ? iInsertToID : vHandler.GetChildLinkNode(iInsertToID);
            if (id > -1 && link > -1 && link != id) CallAsyncCMD<int>(new AsyncCMDReconnectLinkTo(link, id));
            Added(NodeTypeOf(id), id, true);
            return id;
        }

        public bool DeleteElement(int iNodeID)
        {
            eNodeType type = NodeTypeOf(iNodeID);
            bool ok = CallAsyncCMD<bool>(new AsyncCMDDeleteBranch(iNodeID));
            if (ok)
            {
                Rebuild();
                CmdExecuted?.Invoke(new CmdInfo { Cmd = eCmdType.Delete, Type = type, ID = iNodeID });
                TreeReloadRequest?.Invoke();
            }
            return ok;
        }

        public int MoveElement(int iMovedID, int iTargetID)
        {
            int id = CallAsyncCMD<int>(new AsyncCMDReconnectLinkTo(iMovedID, iTargetID));
            if (id > -1)
            {
                Rebuild();
                CmdExecuted?.Invoke(new CmdInfo { Cmd = eCmdType.Move, ID = id });
                TreeReloadRequest?.Invoke();
            }
            return id;
        }

        /// <summary> The node's shape gets the file of the data </summary>
        public bool ReplaceSTL(NodeView iNode, ElementAdditionData iData)
        {
            if (iNode == null || iData == null || string.IsNullOrEmpty(iData.FName)) return false;
            int parent = vHandler.GetParentNodeID(iNode.CustomID);
            bool ok = CallAsyncCMD<bool>(new AsyncCMDReplaceSTLGeom(parent, iNode.CustomID, new STL_GEOM_NET_2(iNode.CustomID, iData.FName)));
            if (ok) TreeReloadRequest?.Invoke();
            return ok;
        }

        /// <summary> Recreates a deleted branch: gives its new first id; the old-to-new id map goes with RecoverDelete </summary>
        public int UndoDeleteElement(PseudoTree iTree)
        {
            PseudoTree.Recovery rec = iTree.Recreate();
            if (iTree.FirstID > -1)
            {
                CmdExecuted?.Invoke(new CmdInfo { Cmd = eCmdType.RecoverDelete, Data = rec.IDChanges });
                TreeReloadRequest?.Invoke();
            }
            return iTree.FirstID;
        }
        #endregion

        private bool IsLink(int iID)
        {
            TrNodeTypeNet t = vHandler.GetTrNodeType(iID);
            return t == TrNodeTypeNet.trLinkTrafoType || t == TrNodeTypeNet.trWRFTrafoType || t == TrNodeTypeNet.trToolTrafoType || t == TrNodeTypeNet.trStockType;
        }

        /// <summary> The editor's type of a scene node (joints by their kind, links, tools, stocks, shapes) </summary>
        private eNodeType NodeTypeOf(int iID)
        {
            if (vHandler.GetNodeType(iID) == NodeTypeNET.ntShape) return eNodeType.STLGeometry;
            switch (vHandler.GetTrNodeType(iID))
            {
                case TrNodeTypeNet.trJointTrafoTypeT: return eNodeType.TranslationalJoint;
                case TrNodeTypeNet.trJointTrafoTypeR: return eNodeType.RotationalJoint;
                case TrNodeTypeNet.trJointTrafoTypeF:
                    if (vLoader.isRelativeFixJoint(iID)) return eNodeType.RelativeFixedJoint;
                    AXIS_JOINT_NET jt = vLoader.GetAxisJoint(iID);
                    return jt != null && jt.JOINT_TYPE == AXIS_JOINT_TYPE_NET.Subtree ? eNodeType.SubTreeJoint : eNodeType.FixedJoint;
                case TrNodeTypeNet.trToolTrafoType: return eNodeType.Tool;
                case TrNodeTypeNet.trStockType: return eNodeType.Stock;
                case TrNodeTypeNet.trWRFTrafoType: return eNodeType.MachineRoot;
                case TrNodeTypeNet.trLinkTrafoType: return vHandler.LinkNodeContainsGeomQ(iID) ? eNodeType.RigidBodyLink : eNodeType.RigidBodyLinkNoSTL;
                default: return eNodeType.None;
            }
        }

        /// <summary> A joint of the type with a new link below the parent link; gives the link's id </summary>
        private int AddJointLink(eNodeType iType, int iParentID)
        {
            RIGID_BODY_NET_2 link = new RIGID_BODY_NET_2();
            switch (iType)
            {
                case eNodeType.TranslationalJoint: return CallAsyncCMD<int>(new AsyncCMDAddTranslationalJoint(iParentID, link, new matH4(), ""));
                case eNodeType.RotationalJoint: return CallAsyncCMD<int>(new AsyncCMDAddRotationalJoint(iParentID, link, new matH4(), ""));
                case eNodeType.RelativeFixedJoint: return CallAsyncCMD<int>(new AsyncCMDAddFixedJoint(iParentID, link, new matH4(), true));
                case eNodeType.SubTreeJoint: return CallAsyncCMD<int>(new AsyncCMDAddSubtreeJoint(iParentID, new matH4(), ""));
                case eNodeType.None:
                case eNodeType.MachineRoot: return -1;
                default: return CallAsyncCMD<int>(new AsyncCMDAddFixedJoint(iParentID, link, new matH4(), false));
            }
        }

        /// <summary> The STL file as a shape of the link: gives the shape's id </summary>
        private int AddSTL(string iPath, int iLinkID)
        {
            if (!CallAsyncCMD<bool>(new AsyncCMDAddSTLGeometry(iLinkID, new STL_GEOM_NET_2(-1, iPath)))) return -1;
            int[] ids = vHandler.GetChildrenNodeIDs(iLinkID).Where(id => vHandler.GetNodeType(id) == NodeTypeNET.ntShape).ToArray();
            return ids.Length > 0 ? ids[ids.Length - 1] : -1;
        }

        /// <summary>
        /// The primitive (box X*Y*Z, cylinder D*H, sphere D; standing on z = 0, centred on the axis)
        /// as an ASCII STL file named after it in the working directory; gives the file's path.
        /// </summary>
        private string WritePrimitive(ElementAdditionData iData)
        {
            double[] d = iData.Geometry.Dimension;
            var tris = new System.Collections.Generic.List<double[][]>();
            Func<double, double, double, double[]> P = (x, y, z) => new[] { x, y, z };
            Action<double[], double[], double[], double[]> quad = (a, b, c, e) => { tris.Add(new[] { a, b, c }); tris.Add(new[] { a, c, e }); };
            const int n = 24;
            switch (iData.Geometry.Shape)
            {
                case ePrimTyp.Box:
                    double x = d[0] / 2, y = d[1] / 2, h = d[2];
                    quad(P(-x, -y, 0), P(-x, y, 0), P(x, y, 0), P(x, -y, 0)); quad(P(-x, -y, h), P(x, -y, h), P(x, y, h), P(-x, y, h));
                    quad(P(-x, -y, 0), P(x, -y, 0), P(x, -y, h), P(-x, -y, h)); quad(P(x, y, 0), P(-x, y, 0), P(-x, y, h), P(x, y, h));
                    quad(P(x, -y, 0), P(x, y, 0), P(x, y, h), P(x, -y, h)); quad(P(-x, y, 0), P(-x, -y, 0), P(-x, -y, h), P(-x, y, h));
                    break;
                case ePrimTyp.Cylinder:
                    for (int i = 0; i < n; i++)
                    {
                        double r = d[0] / 2, a0 = 2 * Math.PI * i / n, a1 = 2 * Math.PI * (i + 1) / n;
                        double[] b0 = P(r * Math.Cos(a0), r * Math.Sin(a0), 0), b1 = P(r * Math.Cos(a1), r * Math.Sin(a1), 0);
                        double[] t0 = P(b0[0], b0[1], d[1]), t1 = P(b1[0], b1[1], d[1]);
                        quad(b0, b1, t1, t0); tris.Add(new[] { P(0, 0, 0), b1, b0 }); tris.Add(new[] { P(0, 0, d[1]), t0, t1 });
                    }
                    break;
                case ePrimTyp.Sphere:
                    Func<int, int, double[]> S = (i, j) => P(d[0] / 2 * Math.Sin(Math.PI * i / n) * Math.Cos(2 * Math.PI * j / n),
                        d[0] / 2 * Math.Sin(Math.PI * i / n) * Math.Sin(2 * Math.PI * j / n), d[0] / 2 * (1 - Math.Cos(Math.PI * i / n)));
                    for (int i = 0; i < n; i++) for (int j = 0; j < n; j++) quad(S(i, j), S(i + 1, j), S(i + 1, j + 1), S(i, j + 1));
                    break;
            }
            string file = Path.Combine(vHandler.WorkingDirectory ?? "", iData.DefaultName + ".stl");
            var sb = new System.Text.StringBuilder("solid " + iData.DefaultName + "\n");
            var ci = System.Globalization.CultureInfo.InvariantCulture;
            foreach (double[][] t in tris)
            {
                sb.Append("facet normal 0 0 0\nouter loop\n");
                foreach (double[] v in t) sb.AppendFormat(ci, "vertex {0} {1} {2}\n", v[0], v[1], v[2]);
                sb.Append("endloop\nendfacet\n");
            }
            File.WriteAllText(file, sb.Append("endsolid " + iData.DefaultName + "\n").ToString());
            return file;
        }

        private void Rebuild()
        {
            CallAsyncCMD<object>(new AsyncCMDUpdateMechanism());
            CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());
        }

        private void Added(eNodeType iType, int iID, bool iReloadTree)
        {
            if (iID < 0) return;
            Rebuild();
            CmdExecuted?.Invoke(new CmdInfo { Cmd = eCmdType.Add, Type = iType, ID = iID, Added = true });
            if (iReloadTree) TreeReloadRequest?.Invoke();
        }
    }
}
