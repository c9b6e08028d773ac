#region

using System.Runtime.InteropServices;

#endregion

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Static Class for selected tool and tool correction cell functions.
    /// </summary>
    public class ActiveToolComp
    {
        #region Public Interface

        #region Public Classes

        [StructLayout(LayoutKind.Sequential)]
        public struct sChIntdModalData
        //Unique Identifier: FC0701S00
        {
            private int ModalH;

            private int ModalD;

            private double GLengthCode; // 0..99 

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4 * 4)]
            private int[] LengthIVect; // 0..3

            private int LengthI5D; // 0..1

            private double toolLngt; // Actual tool length in current axis
        };
        #endregion



        /// <summary>
        /// Set the current tool length correct Cell
        /// </summary>
        /// <param name="ch">Channel</param>
        /// <param name="cell">Cell</param>
        /// <returns>
        /// 0(NCInterface:Ok) or -1
        /// </returns>
        public static int SetLengthCorrCell(int ch, int cell)
        {
            return ActiveToolCompSerialize.SetLengthCorrCell(ch, cell);
        }

        /// <summary>
        /// Get the length offset value
        /// </summary>
        /// <param name="ch">Channel</param>
        /// <param name="ax">Axis</param>
        /// <param name="val">Radius or Length</param>
        /// <returns>
        /// 0(NCInterface:Ok) or -1
        /// </returns>
        public static int GetLengthValue(int ch, int ax, ref double val)
        {
            return ActiveToolCompSerialize.GetLengthValue(ch, ax, ref val);
        }

        /// <summary>
        /// Set the Length Value
        /// </summary>
        /// <param name="ch">Channel</param>
        /// <param name="ax">Axis</param>
        /// <param name="val">Radius or Length</param>
        /// <returns>
        /// 0(NCInterface:Ok) or -1
        /// </returns>
        public static int SetLengthValue(int ch, int ax, double val)
        {
            return ActiveToolCompSerialize.SetLengthValue(ch, ax, val);
        }

        /// <summary>
        /// Get the length index
        /// </summary>
        /// <param name="ch">Channel</param>
        /// <param name="ax">Axis</param>
        /// <param name="val">Radius or Length</param>
        /// <returns>
        /// 0(NCInterface:Ok) or -1
        /// </returns>
        public static byte GetLengthIndex(int ch, int ax, ref int val)
        {
            return ActiveToolCompSerialize.GetLengthIndex(ch, ax, ref val);
        }

        /// <summary>
        /// Set the length index
        /// </summary>
        /// <param name="ch">Channel</param>
        /// <param name="ax">Axis</param>
        /// <param name="val">Radius or Length</param>
        /// <returns>
        /// 0(NCInterface:Ok) or -1
        /// </returns>
        public static byte SetLengthIndex(int ch, int ax, int val)
        {
            return ActiveToolCompSerialize.SetLengthIndex(ch, ax, val);
        }

        /// <summary>
        /// Get the Tool Nr and H-Index
        /// </summary>
        /// <param name="ch">Channel No</param>
        /// <param name="tn">Tool Nr</param>
        /// <param name="li">Length Inedx 0-3</param>
        /// <returns>
        /// 0(NCInterface:Ok) or -1
        /// </returns>
        public static byte GetToolIndex(int ch, ref int tn, ref int li)
        {
            return ActiveToolCompSerialize.GetToolIndex(ch, ref tn, ref li);
        }

        /// <summary>
        /// Set Tool Number and H-Index
        /// </summary>
        /// <param name="ch">Channel</param>
        /// <param name="tn">Tool Number</param>
        /// <param name="li">Length Index 0-3</param>
        /// <returns>
        /// 0(NCInterface:Ok) or -1
        /// </returns>
        public static byte SetToolIndex(int ch, int tn, int li)
        {
            return ActiveToolCompSerialize.SetToolIndex(ch, tn, li);
        }

        /// <summary>
        /// Set the current WorkZeroShift for a speciffic Shiftindex and PhysicalAxisIndex
        /// </summary>
        /// <param name="shiftInd">ShiftIndex</param>
        /// <param name="phax">Physical axis No</param>
        /// <param name="val">value in mm</param>
        /// <returns>
        /// 0(NCInterface:Ok) or -1
        /// </returns>
        public static byte SetWorkShiftSet(sbyte shiftInd, int phax, double val)
        {
            return ActiveToolCompSerialize.SetWorkShiftSet(shiftInd, phax, val);
        }

        /// <summary>
        /// Get the current WorkZeroShift for a specific Shiftindex and PhysicalAxisIndex
        /// </summary>
        /// <param name="shiftInd">ShiftIndex</param>
        /// <param name="phax">Physical axis No</param>
        /// <param name="val">value in mm</param>
        /// <returns>
        /// 0(NCInterface:Ok) or -1
        /// </returns>
        public static byte GetWorkShiftSet(sbyte shiftInd, int phax, ref double val)
        {
            return ActiveToolCompSerialize.GetWorkShiftSet(shiftInd, phax, ref val);
        }

        /// <summary>
        /// Refresh WorkOffset and ToolComp
        /// </summary>
        /// <param name="iCh">IN:Channel No</param>
        /// <param name="iWorkOffs">IN:Refresh Work Offs</param>
        /// <param name="iToolComp">IN: Refresh ToolComp</param>
        /// <returns>
        /// 0(NCInterface:Ok) or -1
        /// </returns>
        public static int RefreshWorkOffsAndToolComp(int iCh,
          bool iWorkOffs,
          bool iToolComp)
        {
            return ActiveToolCompSerialize.RefreshWorkOffsAndToolComp(iCh,
              iWorkOffs,
              iToolComp);
        }

        /// <summary>
        /// Get INTD Correction Data as structure
        /// </summary>
        /// <param name="iCh">IN:Channel No</param>
        /// <param name="oIntdValue">OUT: values from H/R modal memory handling</param>
        /// <param name="oCurrentValue">OUT: Current correction values from H/R modal memory handling</param>
        /// <returns>
        /// 0(NCInterface:Ok) or -1
        /// </returns>
        public static int GetINTDCorrectionData(int iCh,
          ref sChIntdModalData oIntdValue,
          ref sChIntdModalData oCurrentValue)
        {
            return ActiveToolCompSerialize.GetINTDCorrectionData(iCh, ref oIntdValue, ref oCurrentValue);
        }


        #endregion
    }
}
