/*
 * Defines the multichannel control group: a machine group setting with three named values, plus a
 * minimum and a maximum for waiting M codes. These are parameter numbers 2200–2202 at list indices
 * 0–2. defValue sets the first entry once per machine group and the other two only at index 0.
 */
using AlnoTo.Direct.Parameters;
using TelmeDor;
using CalvoLio;

namespace CalvoLio
{
    ///<summary>
    ///Multichannel Control
    /// Contents:
    ///     configure Machine Group
    ///</summary>
    internal class MultichannelControl : GroupElements
    {
        public MultichannelControl(uint _hlpId) :
            base("Multichannel Control", 3)
        {
            // The limit 7 equals 2^3 − 1, matching the three names indexed 0–2.
            Add("Machine Group Config", 2200, Params.parFamily.MachineGroup, Params.parType.Channel,
                    _hlpId,
                    0, 7, 2, Params.parEffect.None,
                    Params.parDim.None,
                    System.TypeCode.Byte);
            this[0].AddResVal(0, "RST");
            this[0].AddResVal(1, "ALS");
            this[0].AddResVal(2, "SBS");
            
            // 4294967295 is UInt32.MaxValue, so this bound spans the whole UInt32 type declared
            // for both waiting M code entries.
            Add("Waiting M Codes Min", 2201, Params.parFamily.System, Params.parType.Axis,
                _hlpId + 1, 
                0, 4294967295, 2,  
                Params.parEffect.None,
                Params.parDim.None,
                System.TypeCode.UInt32);

            Add("Waiting M Codes Max", 2202, Params.parFamily.System, Params.parType.Axis,
                _hlpId + 2, 
                0, 4294967295, 2, 
                Params.parEffect.None,
                Params.parDim.None,
                System.TypeCode.UInt32);
        }
        
        protected override void defValue()
        {
            // Sets one value for each machine group index from 0 to NumberOfMachineGroups − 1.
            for (var i = 0; i < Config.NumberOfMachineGroups; i++)
            {
                this[0].SetVal(i, "0");
            }
            
            // Both bounds default to 0, so minimum and maximum start out equal.
            this[1].SetVal(0, "0");
            this[2].SetVal(0, "0");
        }
    }
}
