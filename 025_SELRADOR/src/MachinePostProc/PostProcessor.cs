/*
 * Gives callers two fixed marker strings and the machine's axis and spindle data. It also reports
 * whether the active channel has a nonzero mechanical type.
 */
namespace SELRADOR.MachinePostProc
{
    using System.Windows.Forms;
    using MainCtrls;
    using AlnoTo.Parameters;

    public class PostProcessor
    {
        public string WindowDataId = "WindowData";

        public string StartID
        {
            get
            {
                return "(<lorleTo>)";
            }
        }

        public string EndID
        {
            get
            {
                return "(</lorleTo>)";
            }
        }

        public AxesSpindles GetMachineData()
        {
            // The data is requested first, and the list read on the next line is whatever that
            // call leaves in MachineData.DataList.
            MachineData.GetMachineData();
            return MachineData.DataList;
        }

        public bool GetIs5Ax()
        {
            // Any nonzero MechanicalType of the channel at OperationListData.myChannelIndex gives
            // true; only zero gives false.
            return Params.Channel[OperationListData.myChannelIndex].MechanicalType != 0;
        }
    }
}
