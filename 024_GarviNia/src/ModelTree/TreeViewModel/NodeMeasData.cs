using GarviNia.ModelTree.DataHandling;

namespace GarviNia.ModelTree.TreeViewModel
{
    /// <summary><para>A data container for all data which define type and content of kinematic and geometric structure of a <c>NodeView</c></para>
    /// <para>Splitting node data and node view into <c>NodeView</c> and <c>NodeData</c> decouples the interfaces for editor operations and those 
    /// required by tree controls for display.</para>
    /// <para>A service provided for controls which use kinematic model data.</para>
    /// </summary>
    public struct NodeMeasData
    {
        /// <summary>ED defines the general properties of a node tree item</summary>
        public EditorData ED { get; private set; }
        /// <summary>SD defines the kinematic chain properties attached to a node of type joint</summary>
        public SubtreeMeasure SD { get; private set; }
        /// <summary>TD defines the tool properties attached to a node of type joint tool or tool holder link</summary>
        public ToolData TD { get; private set; }
        /// <summary>JD defines the axis parameters and kinematic properties of a node endowed with a joint</summary>
        public JointData JD { get; private set; }
        /// <summary><para>ID is used as a further index identifying the node.</para>
        /// <para>Since usually the full data are required only for a single node, the data cannot stored in the controls and need even removed from the controls.</para></summary>
        public int ID { get; private set; }
        /// <summary>Identifies whether all referenced classes are set</summary>
        public bool Exist { get { return ID > 0; } }

        #region Cast operator
        /// <summary>
        /// Creates a <c>NodeMeasData</c> from a <c>NodeView</c> instance
        /// </summary>
        /// <returns><c>NodeMeasData</c>; for <c>null</c> <c>Exist</c> is <c>false</c></returns>
        public static explicit operator NodeMeasData(NodeView iNv)
        {
            // Each part is a new instance filled by Set, so editing the result does not change the
            // node through these references.
            if (iNv != null)
            {
                NodeMeasData Nmd = new NodeMeasData();
                Nmd.ED = new EditorData();
                Nmd.ED.Set(iNv.ED);
                Nmd.SD = new SubtreeMeasure();
                Nmd.SD.Set(iNv.SD);
                Nmd.TD = new ToolData();
                Nmd.TD.Set(iNv.TData);
                Nmd.JD = new JointData();
                Nmd.JD.Set(iNv.JData);
                Nmd.ID = iNv.CustomID;
                return Nmd;
            }
            else
                return new NodeMeasData();
        }
        #endregion
    }
}
