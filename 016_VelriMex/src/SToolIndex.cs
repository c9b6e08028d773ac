using System;

namespace VelriMex
{
    //*******************************************************************************************************
    // Data type to store tool info
    //*******************************************************************************************************

    /// <summary>
    /// Type capable to stand for a tooltype
    /// </summary>
    class CToolInfoType
    {
        /// <summary>Info bits that the tool table reads: bit0 valid (a used row), bit1 life counted as time</summary>
        public enum eToolInfoBit { NoMeasuring = 0x01, CoolingPressure = 0x02 }

        private int fValue = int.MaxValue;
        public int value { 
            get 
            { 
                return fValue; 
            } 
            set 
            { 
                fValue = value; 
            } 
        }

        public override string ToString()
        {
            return ToolGlobal.ToolInfo_ToString((uint)fValue);
        }
        // cast operators conversion from and to uint
        public static implicit operator byte(CToolInfoType iInfo)
        {
            return (byte)(iInfo.fValue);
        }
        public static implicit operator int(CToolInfoType iInfo)
        {
            return iInfo.fValue;
        }
        public static implicit operator UInt32(CToolInfoType iInfo)
        {
            return (UInt32)(iInfo.fValue);
        }
        public static implicit operator CToolInfoType(string iString)
        {
            return new CToolInfoType { value = ToolGlobal.String_ToToolInfo(iString) };
        }
        public static implicit operator CToolInfoType(int iVal)
        {
            return new CToolInfoType { value = iVal };
        }
        public static implicit operator CToolInfoType(UInt32 iVal)
        {
            return new CToolInfoType { value = (int)iVal };
        }
    }

    /// <summary>
    /// This index stored in each Path segment data are corresponding to block currently active in NC PrograSource. 
    /// Path dsplay presents this index in attribut text with no conersion, this is important to remember for checking Setup
    /// change following selected setup in tool dialog changes.
    /// </summary>
    public class CHDGWIndexType
    {
        public int HIndex { get; set; }
        public int DIndex { get; set; }
        public int GIndex { get; set; }
        public int WIndex { get; set; }
        public bool DataValid { get; set; }
        public bool ShowMillIdx { get; set; }
        public bool ShowLatheIdx { get; set; }

        public override string ToString()
        {
            String str = "";
            if (DataValid)
            {
                if (ShowMillIdx)
                {
                    if (HIndex == DIndex)
                        str += "HD" + HIndex;
                    else
                        str += "H" + HIndex + "\r\nD" + DIndex;
                }
                if (ShowLatheIdx)
                {
                    if (str.Length > 0)
                        str += " |";
                    str += "G" + GIndex + "\r\nW" + WIndex;
                }
            }
            return str;
        }
        // cast definition allows direct affectation from a string to CHDGWIndexType type  
        public static implicit operator CHDGWIndexType(string iString)
        {
            CHDGWIndexType val = new CHDGWIndexType();
            val.HIndex = 0;
            val.DIndex = 0;
            val.GIndex = 0;
            val.WIndex = 0;
            string[] temp = iString.Split(new char[] { ' ', '\r', '\n', '|' });
            foreach (string str in temp)
            {
                if (str.Length >= 2)
                {
                    Int32 idx = 0;
                    switch (str[0])
                    {
                        case 'E':
                        case 'F':
                            continue;
                        case 'H':
                            if (Int32.TryParse(str.Remove(0, 1), out idx))
                            {
                                val.HIndex = idx;
                            }
                            else if (str.Remove(0, 1).StartsWith("D") && Int32.TryParse(str.Remove(0, 2), out idx))
                            {
                                val.HIndex = idx;
                                val.DIndex = idx;
                            }
                            continue;
                        case 'D':
                            if (Int32.TryParse(str.Remove(0, 1), out idx))
                            {
                                val.DIndex = idx;
                            }
                            continue;
                        case 'G':
                            if (Int32.TryParse(str.Remove(0, 1), out idx))
                            {
                                val.GIndex = idx;
                            }
                            continue;
                        case 'W':
                            if (Int32.TryParse(str.Remove(0, 1), out idx))
                            {
                                val.WIndex = idx;
                            }
                            continue;
                    }
                }
            }
            if (iString.Length < 3)
                val.DataValid = false;
            else
                val.DataValid = true;

            return val;
        }
        //and the other way for storing CHDGWData in a data string
        public static implicit operator string(CHDGWIndexType iData)
        {
            return iData.ToString();
        }
    }
}
