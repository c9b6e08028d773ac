/*
 * Config, read from the kernel.
 */
using System;

namespace AlnoTo.Direct
{
    public static partial class Config
    {
        /// <summary>
        /// Reads the configuration of the kernel (Direct.Common.SystemStart.GetRtConfig) into the sizes above.
        /// RT_OK tells whether that succeeded.
        /// </summary>
        public static void LoadConfigFromRt()
        {
            Direct.Common.SystemStart.tRtConfig c = new Direct.Common.SystemStart.tRtConfig();
            RT_OK = Direct.Common.SystemStart.GetRtConfig(ref c) == 0;
            if (!RT_OK)
                return;
            // a size the kernel leaves at 0 is not told: it stays as it is
            NumberOfChannels = Told(c.NumberOfChannels, NumberOfChannels);
            NumberOfAxes = Told(c.NumberOfAxes, NumberOfAxes);
            NumberOfSpindles = Told(c.NumberOfSpindles, NumberOfSpindles);
            NumberOfSubWorkOffset = Told(c.NumberOfSubWorkOffset, NumberOfSubWorkOffset);
            NumberOfMaxToolOffsets = Told(c.NumberOfToolOffset, NumberOfMaxToolOffsets);
            NumberOfPLCKeybNumber = Told(c.PlcKeybNumber, NumberOfPLCKeybNumber);
            NumberPlcMemSize = Told(c.PlcMemSize, NumberPlcMemSize);
            RT_TimeSlice = Told(c.TimeSlice, RT_TimeSlice);
            RT_PlcPeriod = Told(c.PlcPeriod, RT_PlcPeriod);
        }

        static int Told(int iKernel, int iNow)
        {
            return iKernel > 0 ? iKernel : iNow;
        }
    }
}
