namespace CynoNex
{
    public partial class FPos
    {
        /// <summary>
        /// The position kinds that IntPostype[view][i] switches on (menu items miposmach, miposcar, miposrel,
        /// miposdis, miposend, miposWrkpc, miposprog in this order).
        /// </summary>
        public enum IntPostype_Index { Machine = 0, Workpiece = 1, Relative = 2, DistToGo = 3, End = 4, WorkPiece = 5, Program = 6 }
    }
}
