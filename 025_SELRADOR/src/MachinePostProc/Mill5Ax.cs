/*
 * Reports the 5-axis kinematics of the active channel, read from the MechanicalType of the channel
 * at OperationListData.myChannelIndex. Each check reads the parameter again, so results follow
 * parameter changes; a machine counts as 5-axis only when it is head-head, head-table or
 * table-table.
 */
using AlnoTo.Parameters;


namespace SELRADOR.MachinePostProc
{
    public static class Mill5Ax
    {
        #region Public functions

        /// <summary>
        /// Palauttaa true jos on kyseessä 5ax kone, Head-head, table-head, table-table
        /// </summary>
        public static bool Is5AxMachine()
        {
            if (IsHeadHeadMachine() || IsHeadTableMachine() || IsTableTableMachine())
            {
                return true;
            }
            return false;
        }

        public static Params.Mach5DType Get5AxType()
        {
            return Params.Channel[SELRADOR.MainCtrls.OperationListData.myChannelIndex].MechanicalType;
        }

        public static bool IsHeadHeadMachine() { return (Get5AxType() == Params.Mach5DType.HeadHead); }

        public static bool IsHeadTableMachine() { return (Get5AxType() == Params.Mach5DType.HeadTable); }

        public static bool IsTableTableMachine() { return (Get5AxType() == Params.Mach5DType.TableTable); }

       
        #endregion Public functions

    }
}
