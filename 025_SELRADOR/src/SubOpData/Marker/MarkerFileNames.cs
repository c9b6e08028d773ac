/*
 * File names, in angle brackets, that MarkerCamera writes into its FOPEN2 headers.
 */
namespace SELRADOR.SubOpData.Marker
{
    class MarkerFileNames
    {
        public const string MarkerFileName = "<Cutting_Points.nct>";
        public const string ZHeightFileName = "<Workpiece_Heights.nct>";
    }
}
