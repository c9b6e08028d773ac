/*
 * Holds one tool cutting-edge record per channel and refreshes an entry in place from the channel
 * tool-offset table by radius ID. Init must size the array first, and RefreshData swallows any
 * exception.
 */
using System;




namespace AlnoTo.Channel
{
    static class ActiveToolComp
    {
        public static Direct.ToolManagement.EdgeTable.sToolCuttingEdge[] ToolOffsetForGraph;

        public static void Init()
        {
            ToolOffsetForGraph = new Direct.ToolManagement.EdgeTable.sToolCuttingEdge[Direct.Config.NumberOfChannels];
        }

        public static void RefreshData(int iChannel, int iLengthID, int iRadiusID)
        {
            try
            {
                int RetCode = Direct.Channel.Tables.GetToolOffset_Offset(iChannel, iRadiusID, ref ToolOffsetForGraph[iChannel]);
            }
            catch (Exception){}
        }

    }
}
