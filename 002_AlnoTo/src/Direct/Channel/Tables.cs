/*
 * Exposes offset table operations publicly by forwarding each call to TablesSerialize. The enum is
 * cast to its int value before sending, and each result is passed back unchanged.
 */
using AlnoTo.Direct.ToolManagement;

namespace AlnoTo.Direct.Channel
{
    public class Tables
    {
        /// <summary>
        /// These numeric values are what crosses the interface, so they must not change; 9 is
        /// unused, so ID_VAR500 sends 10.
        /// </summary>
        public enum TablesType
        {
            ID_WORKOFF = 1,
            ID_MILLOFF = 2,
            ID_TURNOFF = 3,
            ID_TURN2OFF = 4,
            ID_MILLSOLIDOFF = 5,
            ID_TURNSOLIDOFF = 6,
            ID_TURNHOLDEROFF = 7,
            ID_ROBOTOFF = 8,
            ID_VAR500 = 10,
        };

        public static uint Set_InitTable(TablesType iOffsetType, string iDataFileName)
        {
            return TablesSerialize.Set_InitTable((int)iOffsetType, iDataFileName);
        }

        public static bool SetToolOffset_ImportStartStop(TablesType iOffsetType, bool Stop)
        {
            return TablesSerialize.Set_ImportStartStop((int)iOffsetType, Stop);
        }

        /// <summary>
        /// Has the same parameter list and return type as GetToolOffset_Offset below.
        /// </summary>
        public delegate int GetToolOffset_Callback(int iChannelIndex, int iOffsetID
                                                 , ref EdgeTable.sToolCuttingEdge oOffsetData);

        public static int GetToolOffset_Offset(int iChannelIndex, int iOffsetID,
            ref EdgeTable.sToolCuttingEdge oOffsetData)
        {
            return TablesSerialize.GetToolOffset_Offset(iChannelIndex, iOffsetID, ref oOffsetData);
        }
    }
}
