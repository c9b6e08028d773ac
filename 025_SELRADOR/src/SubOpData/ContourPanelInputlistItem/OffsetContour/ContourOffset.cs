/*
 * ContourOffset has no fields or logic, only an empty public constructor.
 */
namespace SELRADOR.SubOpData.ContourPanelInputlistItem.OffsetContour
{
    class ContourOffset
    {
        public ContourOffset()
        {
        }
    }
}
