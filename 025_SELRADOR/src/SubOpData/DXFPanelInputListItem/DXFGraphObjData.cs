namespace SELRADOR.SubOpData.DXFPanelInputListItem
{
    /// <summary>
    /// Contains data for a graphic object added to an input feature list.
    /// </summary>
    public class DXFGraphObjData
    {
        /// <summary>
        /// The Id of the object.
        /// </summary>
        public int GraObjId { get; private set; }

        /// <summary>
        /// The Hexadecimal representation of the graphic object Id.
        /// </summary>
        public string HexaId { get; private set; }

        /// <summary>
        /// The type of graphic object that is added to the list.
        /// </summary>
        public int GraObjType { get; private set; }

        /// <summary>
        /// HexaId may be empty and GraObjType -1 when the object is rebuilt from saved ids.
        /// DXFListHandler always passes -1 there, and passes an empty HexaId when the hexadecimal
        /// list does not pair with the ids.
        /// </summary>
        public DXFGraphObjData(int iId, string iHexaId, int iType)
        {
            GraObjId = iId;
            HexaId = iHexaId;
            GraObjType = iType;
        }

        /// <summary>
        /// Sets the Hexadecimal representation of the graphic object Id.
        /// </summary> 
        public void SetHexaId(string iHexaId)
        {
            HexaId = iHexaId;
        }

        /// <summary>
        /// Sets the type of graphic object that is added to the list.
        /// </summary> 
        public void SetGraObjType(int iGraObjType)
        {
            GraObjType = iGraObjType;
        }

    }
}
