/*
 * Exposes the summed tool life table as static getters that pass each argument unchanged to
 * SumLifeTableSerialize, where i selects a row; every getter yields 0 if the transfer fails.
 */
using System;

namespace AlnoTo.Direct.ToolManagement
{
    public class SumLifeTable
    {
        /*****************************************************************
         * Numbero di righe in uso
         ****************************************************************/
        /// <summary>
        /// Number of used Rows.
        /// </summary>
        public static int get_NumbUsedRow()
        {
            return SumLifeTableSerialize.getTotalLife_NumbUsedRow();
        }
        public static int get_ToolTypeNumb(int i)
        {
            return SumLifeTableSerialize.getTotalLife_ToolTypeNumb(i);
        }
        public static int get_NumbOfTools(int i)
        {
            return SumLifeTableSerialize.getTotalLife_NumbOfTools(i);
        }
        /// <summary>
        /// The 64-bit value comes back through oValue, while the int return carries Return_Data; on
        /// a failed transfer oValue keeps the value it was passed with.
        /// </summary>
        public static int get_LifeCount(int i, ref Int64 oValue)
        {
            return SumLifeTableSerialize.getTotalLife_LifeCount(i, ref oValue);
        }
        public static int get_LifeMax(int i, ref Int64 oValue)
        {
            return SumLifeTableSerialize.getTotalLife_LifeMax(i, ref oValue);
        }
        public static int get_LifeNotice(int i, ref Int64 oValue)
        {
            return SumLifeTableSerialize.getTotalLife_LifeNotice(i, ref oValue);
        }
        public static int get_LifeState(int i)
        {
            // The serializer returns a byte, which widens to int here, so results lie between 0
            // and 255.
            return SumLifeTableSerialize.getTotalLife_LifeState(i);
        }
        
    }
}
