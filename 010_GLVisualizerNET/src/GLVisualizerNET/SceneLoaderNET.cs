/*
 * Owns one natively allocated scene loader through a raw pointer and does its work through Module1
 * functions that take that pointer, so rigid bodies, fixed joints, cameras and view points are
 * handled on the native side. GetRigidBody is the bridge back, wrapping a native body pointer in a
 * RIGID_BODY_NET_2. The pointer is created in the constructor and released by Dispose. Dispose has
 * to be the last call, because afterwards the pointer is null.
 */
using System;
using System.Runtime.InteropServices;
namespace GLVisualizerNET {
    public unsafe partial class SceneLoaderNET : IDisposable {
        
        private SceneLoaderInterface* m_sceneLoaderInterface;
        public SceneLoaderNET() {
            m_sceneLoaderInterface = (SceneLoaderInterface*)Module1.@new(1UL);
        }
        private void ReleaseInterface() {
            // The null check and the reset to null make a second Dispose a no-op.
            if (m_sceneLoaderInterface != null) {
                Module1.delete(m_sceneLoaderInterface, 1UL);
                m_sceneLoaderInterface = null;
            }
        }
        public RIGID_BODY_NET_2 GetRigidBody(int sceneID) {
            MULTI_STL_RIGID_BODY* rbody = Module1.cwe(m_sceneLoaderInterface, sceneID);
            // A null native result is returned as null rather than wrapped, so callers must check
            // it.
            if (rbody == null) {
                return null;
            }
            else {
                return new RIGID_BODY_NET_2(rbody);
            }
        }
        public void ClearRigidBodies() {
            Module1.cwd(m_sceneLoaderInterface);
        }
        /// <summary>
        /// Clears rigid bodies only; cameras are cleared separately through ClearCameras.
        /// </summary>
        public void Clear() {
            ClearRigidBodies();
        }
        public int GetRigidBodiesSize() {
            return Module1.cwc(m_sceneLoaderInterface);
        }
        
        public int AddFixedJoint(int sceneID, RIGID_BODY_NET_2 link, matH4 jtrafo, [MarshalAs(UnmanagedType.U1)] bool relativQ) {
            // The position argument is taken from jtrafo.w, and then the five-argument overload
            // does the work.
            vecH4 pos = jtrafo.w;
            return this.AddFixedJoint(sceneID, link, jtrafo, relativQ, pos);
        }
        public int ReconnectLinkTo(int linkID, int newParentID) {
            return Module1.cvv(m_sceneLoaderInterface, linkID, newParentID);
        }
        public int FitAndInitViewPoint() {
            return Module1.cvs(m_sceneLoaderInterface);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool FitAndInitViewPoint(int viewPointID) {
            return Module1.cvs(m_sceneLoaderInterface, viewPointID);
        }
        public void ClearCameras(ProjectionTypeNET cam_type) {
            // Values outside the two projection types match no case, so no native call is made.
            switch (cam_type) {
                case ProjectionTypeNET.ptPERSPECTIVE:
                    Module1.cvp(m_sceneLoaderInterface, ProjectionType.PERSPECTIVE);
                    break;
                case ProjectionTypeNET.ptORTHOGRAPHIC:
                    Module1.cvp(m_sceneLoaderInterface, ProjectionType.ORTHOGRAPHIC);
                    break;
            }
        }
        public void ClearCameras() {
            Module1.cvp(m_sceneLoaderInterface);
        }
        public void UpdateMechanism() {
            Module1.cvo(m_sceneLoaderInterface);
        }
        public void RebuildRigidBodyGraph() {
            Module1.cvn(m_sceneLoaderInterface);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool isRelativeFixJoint(int id) {
            return Module1.cvm(m_sceneLoaderInterface, id);
        }
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
            // With A_0 false nothing is released; only the disposing path frees the native object.
            if (A_0) {
                this.ReleaseInterface();
            }
        }
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
