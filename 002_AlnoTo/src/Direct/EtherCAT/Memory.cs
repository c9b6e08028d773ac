/*
 * Forwards EtherCAT slave memory reads, writes and resets to MemorySerialize, passing every
 * argument through unchanged except the unsigned address, which is cast to int, and returning the
 * status byte that MemorySerialize gives.
 */
namespace AlnoTo.Direct.EtherCAT
{
    /// <summary>
    /// Reads and writes the memory (registers) of an EtherCAT slave.
    /// </summary>
    public class Memory
    {
        public static byte GetECatMemory(int iSlave, uint iAddr, int iLen, ref byte[] oData)
        {
            return MemorySerialize.GetECatMemX(iSlave, (int)iAddr, iLen, ref oData);
        }

        public static byte SetECatMemory(int iSlave, uint iAddr, int iLen, ref byte[] iData)
        {
            return MemorySerialize.SetECatMemX(iSlave, (int)iAddr, iLen, ref iData);
        }

        public static void RstECatMemory()
        {
            MemorySerialize.RstECatMemX();
        }
    }
}
