/*
 * Numbers the fields of a DXF panel input list item in fixed order, from 0 through 12.
 */
namespace SELRADOR.SubOpData.DXFPanelInputListItem
{
    public enum eAddresses
    { 
        DXFFile=0,
        DXFFileLength=1,
        DXFFileModDate=2,
        DXFWXCoord=3,
        DXFWYCoord=4,
        DXFADD=5,
		SheetSelect=6,
		SheetFeedRate=7,
        DXFScale=8,
        DXFRot=9,
        DXFTol=10,
        FeatureFinder=11,
        DXFGrapObjectCount=12
    }
}
