namespace SELRADOR.SubOpData.DXFPanelInputListItem
{
    /// <summary>
    /// Class for Graph Object Id and it is reverse or not.
    /// </summary>
    public class ConnectedGraphItem
    {
        /// <summary>
        /// Reverseed or not.
        /// </summary>
        public bool Reverse { get; private set; }

        /// <summary>
        /// Identifier number of Graph Object in DXFGraphList.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="iId">Identifier number of Graph Object in DXFGraphList</param>
        /// <param name="iReverse">Reverseed or not</param>
        public ConnectedGraphItem( int iId, bool iReverse )
        {
            Id = iId;
            // GenerateCircleSentence reads Reverse to take full-circle I/J from the end point
            // instead of the start point.
            Reverse = iReverse;
        }
    }
}
