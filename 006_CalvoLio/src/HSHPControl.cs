/*
 * Defines the HSHP Control parameter group: nine Double parameters numbered 3100 to 3108 and one
 * UInt32 parameter, 3113, all stored and loaded through the GroupElements file and value handling.
 * Parameter 3108 is the only one in the Axes family; the rest hold one value per channel. 3113 is
 * a choice between Basic (1) and Advanced (2). defValue supplies the defaults that Open loads when
 * neither the file nor its backup can be read.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Params = AlnoTo.Direct.Parameters.Params;

namespace CalvoLio
{
    /// <summary>
    /// Classe HSHP Control
    /// Controllo di postesso
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Target = "CalvoLio.HSHPControl.#ctor(System.UInt32)")]
    internal class HSHPControl : GroupElements
    {
        /// <summary>
        /// contructor
        /// </summary>
        /// <param name="_hlpId">start id</param>
        public HSHPControl(uint _hlpId)
            : base("HSHP Control", 10)
        {


            // Each help id is _hlpId plus the parameter number minus 3100, so 3113 gets _hlpId +
            // 13. The group is sorted by number, so list positions 0 to 9 follow the order of
            // these calls.
            this.Add("Max. Distance of Q2/Q3 Block", 3100, Params.parFamily.Channels, Params.parType.Normal, _hlpId,   0, 100000, 1, Params.parEffect.NewConfig, Params.parDim.Positional, TypeCode.Double);
            this.Add("Min. Distance of Q2/Q3 Block", 3101, Params.parFamily.Channels, Params.parType.Normal, _hlpId +1, 0, 100000, 1, Params.parEffect.NewConfig, Params.parDim.Positional, TypeCode.Double);
            this.Add("Angle Cancelling Q2/Q3",       3102, Params.parFamily.Channels, Params.parType.Normal, _hlpId +2, 0, 45, 1, Params.parEffect.NewConfig, Params.parDim.Angular, TypeCode.Double);
            this.Add("Accuracy of Look-ahead",       3103, Params.parFamily.Channels, Params.parType.Normal, _hlpId +3, 0, 100000, 1, Params.parEffect.NewConfig, Params.parDim.Positional, TypeCode.Double);            
            this.Add("Max. Tolerance Q2",            3104, Params.parFamily.Channels, Params.parType.Normal, _hlpId +4, 0, 10, 1, Params.parEffect.NewConfig, Params.parDim.Positional, TypeCode.Double);
            this.Add("Min. Tolerance Q2",            3105, Params.parFamily.Channels, Params.parType.Normal, _hlpId +5, 0, 10, 1, Params.parEffect.NewConfig, Params.parDim.Positional, TypeCode.Double);
            this.Add("Tolerance Q3",                 3106, Params.parFamily.Channels, Params.parType.Normal, _hlpId +6, 0, 10, 1, Params.parEffect.NewConfig, Params.parDim.Positional, TypeCode.Double);
            this.Add("Dist. Cancelling of Angular calc. Q3", 3107, Params.parFamily.Channels, Params.parType.Normal, _hlpId +7, 0, 100000, 1, Params.parEffect.NewConfig, Params.parDim.Positional, TypeCode.Double);
            this.Add("Tolerance of Rot. Ax. Q3",     3108, Params.parFamily.Axes, Params.parType.Normal, _hlpId +8, 0, 10, 1, Params.parEffect.NewConfig, Params.parDim.Positional, TypeCode.Double);
            this.Add("Look-ahead Method",            3113, Params.parFamily.Channels, Params.parType.Choice, _hlpId +13, 1, 2, 1, Params.parEffect.NewConfig, Params.parDim.Decimal, TypeCode.UInt32);
            // Position 9 is parameter 3113, and its choice table offers 1 for Basic and 2 for
            // Advanced.
            this[9].AddResVal(1, "Basic");
            this[9].AddResVal(2, "Advanced");
        }

        /// <summary>
        /// default value
        /// </summary>
        protected override void defValue()
        {
            // Defaults are set by list position and directly on the elements, so no modification
            // events are raised. Every position except 8 gets one value per channel, and position
            // 8, the axis parameter 3108, gets 0.1 for each axis. For example, position 2,
            // parameter 3102, is set to 30 on every channel, and position 9 to 1, the Basic
            // method.
            for (int i = 0; i < this.Count; i++)
            {
                if (i != 8)
                    for (int j = 0; j < TelmeDor.Config.NumberOfChannels; j++)
                    {
                        if (i == 0)
                            this[i].SetVal(j, "5");
                        else if (i == 1)
                            this[i].SetVal(j, "0.01");
                        else if (i == 2)
                            this[i].SetVal(j, "30");
                        else if (i == 3)
                            this[i].SetVal(j, "0.01");
                        else if ((i == 4) || (i == 6))
                            this[i].SetVal(j, "0.005");
                        else if (i == 5)
                            this[i].SetVal(j, "0");
                        else if (i == 7)
                            this[i].SetVal(j, "0.01");
                        else if (i == 9)
                            this[i].SetVal(j, "1");
                        else
                            this[i].SetVal(j, "0");
                    }
                else
                {
                    for (int j = 0; j < TelmeDor.Config.NumberOfAxes; j++)
                    {
                        if(i==8)
                            this[i].SetVal(j, "0.1");
                    }
                }
            }
        }
    }
}
