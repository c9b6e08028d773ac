namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// Kind of a temporary frame the editor adds: the frames of a measured element (Measured,
    /// Subtree) come before JointNode, as AddFrame compares them by order.
    /// </summary>
    public enum eFrameType
    {
        Measured,
        Subtree,
        Reference,
        JointNode
    }
}
