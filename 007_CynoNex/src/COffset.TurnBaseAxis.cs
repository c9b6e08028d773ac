using System;
using AlnoTo.Parameters;

namespace CynoNex
{
    public static partial class COffset
    {
        /// <summary>
        /// Fills, for one channel, the lathe base axes (X, Y, Z by the axis constant of parameter 103):
        /// COffsetInterface.TurnBaseAxisGlobal (global axis index, -1 if none), TurnBaseAxisGlobalName (display
        /// name) and TurnBaseAxisGlobalIsMoreOne (the channel has more than one axis of that kind).
        /// </summary>
        public static void GetTurnBaseAxisGlobalAndName(int chIndex)
        {
            if (chIndex < 0)
                return;
            while (COffsetInterface.TurnBaseAxisGlobal.Count <= chIndex)
            {
                COffsetInterface.TurnBaseAxisGlobal.Add(new int[] { -1, -1, -1 });
                COffsetInterface.TurnBaseAxisGlobalName.Add(new string[] { "", "", "" });
                COffsetInterface.TurnBaseAxisGlobalIsMoreOne.Add(new bool[3]);
            }
            int[] count = new int[3];
            int nrAxis = CViewAxisList.GetViewAxisListCount(chIndex);
            for (int i = 0; i < nrAxis; i++)
            {
                int globalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, chIndex);
                long axisConstant = 0;
                TypeCode typeCode = TypeCode.Empty;
                if (globalIndex < 0 || AlnoTo.Direct.Parameters.Params.GetInt64(103, (uint)globalIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref axisConstant, ref typeCode) < 0)
                    continue;
                int kind = (int)axisConstant - 1;
                if (kind < 0 || kind > 2)
                    continue;
                if (count[kind]++ == 0)
                {
                    COffsetInterface.TurnBaseAxisGlobal[chIndex][kind] = globalIndex;
                    COffsetInterface.TurnBaseAxisGlobalName[chIndex][kind] = Params.Axis[globalIndex].DispName1;
                }
            }
            for (int k = 0; k < 3; k++)
                COffsetInterface.TurnBaseAxisGlobalIsMoreOne[chIndex][k] = count[k] > 1;
        }
    }
}
