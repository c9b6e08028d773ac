/*
 * Declares the ESC type codes, each with an explicit value, and the private state list for the
 * memory view, whose states count up from idle = 0 in declared order.
 */
namespace JALDERIO.ECAT
{
    using System.Windows.Forms;

    public partial class EcatMemoryView : UserControl
    {
        public enum escTypes
		{
			ET1100 = 17,
            ET1200 = 18,
            ESC1020 = 2,
            IPCore = 4,
            Terminals = 5
        }

        private enum memoStateEnum
        {
            idle = 0,
            startMachine,
            startEcat,
            queryEcat,
            startPhy,
            queryPhy,
            schedulSt,
            writeEcat,
            memoError,
        };
    }
}
