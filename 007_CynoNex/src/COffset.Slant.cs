using System;

namespace CynoNex
{
    public static partial class COffset
    {
        /// <summary>The fixed angle / slant axis settings of a channel changed (the position screens colour the axes).</summary>
        public static event EventChange5AxFixAnglePropertyDelegate EventChange5AxFixAngleProperty;

        public static void EventChange5AxFixAnglePropertyFire(int index)
        {
            if (EventChange5AxFixAngleProperty != null)
                EventChange5AxFixAngleProperty(index);
        }

        /// <summary>
        /// The machine position of an axis of a channel with an inclined (slant) axis, in the cartesian system:
        /// the slant axis gives its projection (pos · cos A), the cartesian axis opposite it gets the slant
        /// axis' share added (pos + slant pos · sin A); any other axis its machine position.
        /// slantCode: 0 other axis, 1 slant axis, 2 cartesian axis; +2 when the kernel does not run the slant
        /// transformation (channel state CN_2 bit 0x00010000 clear), as the position screen shows it.
        /// </summary>
        public static double GetMachPosWithSlant(int chIndex, int globalAxis, ref sbyte slantCode)
        {
            slantCode = 0;
            double pos = AlnoTo.Channel.Positions.AxPosAllData[globalAxis].Machine_ActPos;
            SlantAngleProp slant = COffsetInterface.SlantAngleValues[chIndex];
            if (!slant.Enabled || slant.AxisNrSlant < 0 || slant.AxisNrSlant >= AlnoTo.Channel.Positions.AxPosAllData.Length)
                return pos;
            double angle = slant.AngleValue * Math.PI / 180.0;
            double slantPos = AlnoTo.Channel.Positions.AxPosAllData[slant.AxisNrSlant].Machine_ActPos;
            if (globalAxis == slant.AxisNrSlant)
            {
                slantCode = 1;
                pos = slantPos * Math.Cos(angle);
            }
            else if (globalAxis == slant.AxisNrCartesian)
            {
                slantCode = 2;
                pos = pos + slantPos * Math.Sin(angle);
            }
            if (slantCode > 0 && ((uint)AlnoTo.Channel.State.ChMemState[chIndex].CN_2 & 0x00010000) == 0)
                slantCode += 2;
            return pos;
        }
    }
}
