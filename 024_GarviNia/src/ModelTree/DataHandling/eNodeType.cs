using TelmeDor;

namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// The type of a node in a machine model tree
    /// </summary>
    public enum eNodeType
    {
        /// <summary>
        /// No valid type was given
        /// </summary>
        None = 0,
        
        /// <summary>
        /// The root of a machine model tree
        /// </summary>
        MachineRoot = 1,

        /// <summary>
        /// A subtree of a machine
        /// </summary>
        SubTreeJoint = 2,

        /// <summary>
        /// A translational joint
        /// </summary>
        TranslationalJoint = 3,

        /// <summary>
        /// A rotational joint
        /// </summary>
        RotationalJoint = 4,

        /// <summary>
        /// A relative fixed joint
        /// </summary>
        RelativeFixedJoint = 5,

        /// <summary>
        /// A fixed joint
        /// </summary>
        FixedJoint = 6,

        /// <summary>
        /// A rigid body link
        /// </summary>
        RigidBodyLink = 7,

        /// <summary>
        /// same as <see cref="RigidBodyLink"/> but without a visible STL file
        /// </summary>
        RigidBodyLinkNoSTL = 8,

        /// <summary>
        /// the STL geometry of a joint or rigid body link
        /// </summary>
        STLGeometry = 9,

        /// <summary>
        /// A tool
        /// </summary>
        Tool = 10,

        /// <summary>
        /// A stock
        /// </summary>
        Stock = 11
    }
}
