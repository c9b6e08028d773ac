/*
 * Groups the sub-operation data enums; the class holds no state, and its constructor does nothing.
 */
namespace SELRADOR.SubOpData
{
    public class SubOpDataTypes
    {
        public enum ESubTypes { Default, DXFData, ContourData, UserData, }

        public enum EDXFLayerTypes { lorleTo_Stock, lorleTo_Engrave, lorleTo_Contour, }
        #region "Constructor"
        public SubOpDataTypes()
        {
        }
       #endregion
    }
}
