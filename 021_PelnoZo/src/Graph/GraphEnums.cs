namespace PelnoZo
{
    /// <summary>Planes of a denied (protected) area, numbered as G17/G18/G19.</summary>
    public static class jopModes
    {
        public enum eiFrame1 { PLANE_XY = 17, PLANE_XZ = 18, PLANE_YZ = 19 }
    }

    /// <summary>Axis along which a stock is searched/clamped; the sign of GraphControl.StockDir gives the direction, -1 none.</summary>
    public static class StockSearchDirectionConstants
    {
        public enum StockDirXY { X = 1, Y = 2, Z = 3 }
    }
}
