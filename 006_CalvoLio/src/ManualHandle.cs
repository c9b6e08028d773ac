/*
 * Defines the manual handle group: four entries, parameter numbers 2400–2403, added in order so
 * list indices 0–3 follow the numbers. defValue fills entry 0 once per axis index and the three
 * filter and multiplier entries once per PLC hardware index.
 */
using AlnoTo.Direct.Parameters;
using TelmeDor;

using CalvoLio;

namespace CalvoLio
{
    ///<summary>
    ///Manual Handle
    /// Contents:
    ///    Manual Handle Wheel Config....
    ///</summary>
    internal class ManualHandle : GroupElements
    {
        public ManualHandle(uint _hlpId) : base("Manual Handle", 1)
        {
            // The limit 255 equals 2^8 − 1, matching the eight names indexed 0–7 attached below.
            Add("Handle Direction", 2400, Params.parFamily.Ctrl, Params.parType.Channel,
                    _hlpId,
                    0, 255, 2,
                    Params.parEffect.Reset,
                    Params.parDim.None,
                    System.TypeCode.Byte);
            this[0].AddResVal(0, "H1D");
            this[0].AddResVal(1, "H2D");
            this[0].AddResVal(2, "H3D");
            this[0].AddResVal(3, "H4D");
            this[0].AddResVal(4, "H1M");
            this[0].AddResVal(5, "H2M");
            this[0].AddResVal(6, "H3M");
            this[0].AddResVal(7, "H4M");
            
            Add("FeedHandle Filter Time", 2401, Params.parFamily.Plc, Params.parType.Axis,
                    _hlpId + 1,
                    0, 1, 1,
                    Params.parEffect.Reset,
                    Params.parDim.Time,
                    System.TypeCode.Double);

            Add("Handle Filter Time", 2402, Params.parFamily.Plc, Params.parType.Axis,
                    _hlpId + 2,
                    0, 0.1, 1,
                    Params.parEffect.Reset,
                    Params.parDim.Time,
                    System.TypeCode.Double);

            Add("Handle Accel Multiplier", 2403, Params.parFamily.Plc, Params.parType.Axis,
                    _hlpId + 3,
                    1, 10, 1,
                    Params.parEffect.Reset,
                    Params.parDim.None,
                    System.TypeCode.Double);
        }

        protected override void defValue()
        {
            // Entry 0 gets "0" for each axis index from 0 to NumberOfAxes − 1.
            for (var i = 0; i < Config.NumberOfAxes; i++)
            {
                this[0].SetVal(i, "0");
            }

            // Each default sits inside its range: 0.1 within 0..1, 0.02 within 0..0.1, and 1 at
            // the lower bound of 1..10.
            for (var hwIdx = 0; hwIdx < Config.NumberOfPLCHwNumber; hwIdx++)
            {
                this[1].SetVal(hwIdx, "0.1");
                this[2].SetVal(hwIdx, "0.02");
                this[3].SetVal(hwIdx, "1");
            }
        }
    }
}
