using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData.Marker
{
    class MarkerGCode
    {
        public string GetCallMarkerCode(int markerId, string featureName)
        {
            return " (Set the Workoffset: " + featureName + " )" +
                                 "IF[[#_CNTBS]EQ0] G65 <Cutting_Points.nct> I" + markerId + "\r\n";
        }

        public string GetCallZHeightCode(int zHeightId, string featureName)
        {
            return " (Set Z height: " + featureName + " )" +
                   "IF[[#_CNTBS]EQ0] G65 <Workpiece_Heights.nct> I" + zHeightId + "\r\n";
        }
    }
}
