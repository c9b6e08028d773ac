/*
 * Reads and writes lathe tool holder data for a channel index and an offset index by building
 * fixed-layout buffers and passing them to Interface.TransferData. Each nested struct is a method
 * ID header followed by pairs of a parameter header and its value, in field order. An Init method
 * sets each header's direction and byte length, and a more specific init then picks the method ID
 * and marks the value as input (set) or output (get). Each public method makes a fresh struct,
 * runs one of these inits before filling inputs, and transfers it. It returns -1 when the transfer
 * reports false, and otherwise the buffer's Return_Data.
 */
using VELRETORInternal;
using System.Runtime.InteropServices;


namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Holds only static members: the method ID numbers and the buffer structs with their wrappers.
    /// The ToolHolderLathe enums it uses are not declared here.
    /// </summary>
    internal class ToolHolderLatheSerialize
    {
        /// <summary>
        /// Base of the ID range. Static field initializers run in textual order, so this field must
        /// stay above the fields derived from it; moved below them, those fields would read 0 and
        /// get IDs 3 to 25.
        /// </summary>
        private static uint M_Channel_ToolHolderLathe = 71800u;
        /// <summary>
        /// The all-data get and set IDs are written out as literals, but they still equal base + 1
        /// and base + 2 in the same numbering.
        /// </summary>
        private static uint M_GetToolHolderLathe_AllData = 71801u;
        private static uint M_SetToolHolderLathe_AllData = 71802u;
        /// <summary>
        /// From here each holder value takes a consecutive get/set pair: Type 71803/71804, Height
        /// 71805/71806, ShaftLength 71807/71808, and so on up to ArborOverWidth 71823/71824.
        /// </summary>
        private static uint M_GetToolHolderLathe_Type = M_Channel_ToolHolderLathe + 3u;
        private static uint M_SetToolHolderLathe_Type = M_Channel_ToolHolderLathe + 4u;
        private static uint M_GetToolHolderLathe_Height = M_Channel_ToolHolderLathe + 5u;
        private static uint M_SetToolHolderLathe_Height = M_Channel_ToolHolderLathe + 6u;
        private static uint M_GetToolHolderLathe_ShaftLength = M_Channel_ToolHolderLathe + 7u;
        private static uint M_SetToolHolderLathe_ShaftLength = M_Channel_ToolHolderLathe + 8u;
        private static uint M_GetToolHolderLathe_ShaftWidth = M_Channel_ToolHolderLathe + 9u;
        private static uint M_SetToolHolderLathe_ShaftWidth = M_Channel_ToolHolderLathe + 10u;
        private static uint M_GetToolHolderLathe_ArborLength = M_Channel_ToolHolderLathe + 11u;
        private static uint M_SetToolHolderLathe_ArborLength = M_Channel_ToolHolderLathe + 12u;
        private static uint M_GetToolHolderLathe_ArborWidth = M_Channel_ToolHolderLathe + 13u;
        private static uint M_SetToolHolderLathe_ArborWidth = M_Channel_ToolHolderLathe + 14u;
        private static uint M_GetToolHolderLathe_ArborChamferLength = M_Channel_ToolHolderLathe + 15u;
        private static uint M_SetToolHolderLathe_ArborChamferLength = M_Channel_ToolHolderLathe + 16u;
        private static uint M_GetToolHolderLathe_ArborChamferWidth = M_Channel_ToolHolderLathe + 17u;
        private static uint M_SetToolHolderLathe_ArborChamferWidth = M_Channel_ToolHolderLathe + 18u;
        private static uint M_GetToolHolderLathe_ArborAngle = M_Channel_ToolHolderLathe + 19u;
        private static uint M_SetToolHolderLathe_ArborAngle = M_Channel_ToolHolderLathe + 20u;
        private static uint M_GetToolHolderLathe_ArborOverLength = M_Channel_ToolHolderLathe + 21u;
        private static uint M_SetToolHolderLathe_ArborOverLength = M_Channel_ToolHolderLathe + 22u;
        private static uint M_GetToolHolderLathe_ArborOverWidth = M_Channel_ToolHolderLathe + 23u;
        private static uint M_SetToolHolderLathe_ArborOverWidth = M_Channel_ToolHolderLathe + 24u;
        /// <summary>
        /// Only s_71825 uses this ID. No public method in this class sends it.
        /// </summary>
        private static uint M_SetToolHolderLathe_ImportStartStop = M_Channel_ToolHolderLathe + 25u;

        #region "M_GetToolHolderLathe_AllData - 71801"
        /// <summary>
        /// Sequential layout fixes the field order as the memory order of the buffer. Reordering,
        /// adding or removing a field changes what the transfer sees at each offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71801_71802
        {
            /// <summary>
            /// Carries the method ID and the parameter count that the inits set.
            /// </summary>
            internal InterfaceConfig.sBuffData MethodID;
            internal InterfaceConfig.sParData chIndex_Head;
            /// <summary>
            /// Each _Head describes the value field right after it. The Length set in Init matches
            /// that value's size: 4 for int and enum fields, 8 for double fields.
            /// </summary>
            internal int chIndex_Data;
            internal InterfaceConfig.sParData offsetIndex_Head;
            internal int offsetIndex_Data;
            internal InterfaceConfig.sParData HolderType_Head;
            /// <summary>
            /// Written as a 4-byte value. Init gives HolderType_Head a Length of 4, matching the
            /// enum's default int size.
            /// </summary>
            internal ToolHolderLathe.eToolHolder HolderType;
            internal InterfaceConfig.sParData HolderHeight_Head;
            internal double HolderHeight;
            internal InterfaceConfig.sParData HolderLength_Head;
            internal double HolderLength;
            internal InterfaceConfig.sParData ShaftWidth_Head;
            internal double ShaftWidth;
            internal InterfaceConfig.sParData ArborLength_Head;
            internal double ArborLength;
            internal InterfaceConfig.sParData ArborWidth_Head;
            internal double ArborWidth;
            internal InterfaceConfig.sParData ArborCornerLength_Head;
            internal double ArborCornerLength;
            internal InterfaceConfig.sParData ArborCornerWidth_Head;
            internal double ArborCornerWidth;
            internal InterfaceConfig.sParData ArborAngle_Head;
            internal double ArborAngle;
            internal InterfaceConfig.sParData ArborOverLength_Head;
            internal double ArborOverLength;
            internal InterfaceConfig.sParData ArborOverWidth_Head;
            internal double ArborOverWidth;
            /// <summary>
            /// Return_Head's direction is d_ret. Return_Data is the status that the public methods
            /// pass back to their callers.
            /// </summary>
            internal InterfaceConfig.sParData Return_Head;
            internal int Return_Data;


            /// <summary>
            /// Sets every header to the get layout: the two indexes go in, and the eleven holder
            /// values come out. NumOfParams is 14, counting indexes, values and return together.
            /// The method ID is left alone, so InitGetType or InitSetType must follow it.
            /// </summary>
            public void Init()
            {
                this.MethodID.NumOfParams = 14;
                this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; this.chIndex_Head.Length = 4;
                this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; this.offsetIndex_Head.Length = 4;
                this.HolderType_Head.Dir = InterfaceConfig.eDataDir.d_out; this.HolderType_Head.Length = 4;
                this.HolderHeight_Head.Dir = InterfaceConfig.eDataDir.d_out; this.HolderHeight_Head.Length = 8;
                this.HolderLength_Head.Dir = InterfaceConfig.eDataDir.d_out; this.HolderLength_Head.Length = 8;
                this.ShaftWidth_Head.Dir = InterfaceConfig.eDataDir.d_out; this.ShaftWidth_Head.Length = 8;
                this.ArborLength_Head.Dir = InterfaceConfig.eDataDir.d_out; this.ArborLength_Head.Length = 8;
                this.ArborWidth_Head.Dir = InterfaceConfig.eDataDir.d_out; this.ArborWidth_Head.Length = 8;
                this.ArborCornerLength_Head.Dir = InterfaceConfig.eDataDir.d_out; this.ArborCornerLength_Head.Length = 8;
                this.ArborCornerWidth_Head.Dir = InterfaceConfig.eDataDir.d_out; this.ArborCornerWidth_Head.Length = 8;
                this.ArborAngle_Head.Dir = InterfaceConfig.eDataDir.d_out; this.ArborAngle_Head.Length = 8;
                this.ArborOverLength_Head.Dir = InterfaceConfig.eDataDir.d_out; this.ArborOverLength_Head.Length = 8;
                this.ArborOverWidth_Head.Dir = InterfaceConfig.eDataDir.d_out; this.ArborOverWidth_Head.Length = 8;
                // The return header is the only one marked d_ret.
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                // Starts at -1, so a transfer that succeeds without writing a status still hands
                // -1 to the caller.
                this.Return_Data = -1;
            }

            /// <summary>
            /// Init runs first, then the method ID is set to 71801. Reversing the steps would be
            /// harmless here, because Init does not touch MethodID.
            /// </summary>
            public void InitGetType()
            {
                Init();
                MethodID.MethodID = ToolHolderLatheSerialize.M_GetToolHolderLathe_AllData;
            }


            /// <summary>
            /// Runs Init, which marks all values as outputs, then marks the eleven values as inputs
            /// and sets method ID 71802. The index headers stay inputs from Init.
            /// </summary>
            public void InitSetType()
            {
                Init();
                MethodID.MethodID = M_SetToolHolderLathe_AllData;
                // Every value header from here down is turned to d_in. Leaving one out would keep
                // that value marked as an output in a set request.
                this.HolderType_Head.Dir=InterfaceConfig.eDataDir.d_in;
                this.HolderHeight_Head.Dir=InterfaceConfig.eDataDir.d_in;
                this.HolderLength_Head.Dir=InterfaceConfig.eDataDir.d_in;
                this.ShaftWidth_Head.Dir=InterfaceConfig.eDataDir.d_in;
                this.ArborLength_Head.Dir=InterfaceConfig.eDataDir.d_in;
                this.ArborWidth_Head.Dir=InterfaceConfig.eDataDir.d_in;
                this.ArborCornerLength_Head.Dir=InterfaceConfig.eDataDir.d_in;
                this.ArborCornerWidth_Head.Dir=InterfaceConfig.eDataDir.d_in;
                this.ArborAngle_Head.Dir=InterfaceConfig.eDataDir.d_in;
                this.ArborOverLength_Head.Dir=InterfaceConfig.eDataDir.d_in;
                this.ArborOverWidth_Head.Dir=InterfaceConfig.eDataDir.d_in;
            }
        }

        /// <summary>
        /// Fills the ref outputs from a single transfer of the all-data buffer. If the transfer
        /// fails, it returns -1 before the copy-back, so every ref argument keeps the value the
        /// caller passed in.
        /// </summary>
        public static int GetAllData(int chIndex, int offsetIndex, ref ToolHolderLathe.eToolHolder oHolderType, ref double oHolderHeight, ref double oHolderLength, ref double oShaftWidth, ref double oArborLength, ref double oArborWidth, ref double oArborCornerLength, ref double oArborCornerWidth, ref double oArborAngle, ref double oArborOverLength, ref double oArborOverWidth)
        {
            // A new struct starts with every field at zero. The init below then sets directions,
            // lengths and the starting status.
            s_71801_71802 SBuff = new s_71801_71802();

            // This must run before the index fields are filled. Init does not reset them, but it
            // does reset Return_Data and the directions.
            SBuff.InitGetType();

            SBuff.chIndex_Data = chIndex;
            SBuff.offsetIndex_Data = offsetIndex;


            // The buffer is passed by ref, so values written into it during the transfer are
            // visible here afterward.
            if (!Interface.TransferData(ref SBuff))
            {
                return -1;
            }

            // The copy-back runs only on the success path, in field order. Each output is taken
            // from the same-named struct field; oHolderLength comes from HolderLength.
            oHolderType = SBuff.HolderType;
            oHolderHeight = SBuff.HolderHeight;
            oHolderLength = SBuff.HolderLength;
            oShaftWidth = SBuff.ShaftWidth;
            oArborLength = SBuff.ArborLength;
            oArborWidth = SBuff.ArborWidth;
            oArborCornerLength = SBuff.ArborCornerLength;
            oArborCornerWidth = SBuff.ArborCornerWidth;
            oArborAngle = SBuff.ArborAngle;
            oArborOverLength = SBuff.ArborOverLength;
            oArborOverWidth = SBuff.ArborOverWidth;
            // A successful transfer can still return a nonzero or -1 status, and the values above
            // are copied regardless of that status.
            return SBuff.Return_Data;
        }


        /// <summary>
        /// Writes all eleven holder values for one channel and offset in a single transfer with
        /// method ID 71802. The i-prefixed inputs are copied into the buffer one to one.
        /// </summary>
        public static int SetAllData(int chIndex, int offsetIndex,ToolHolderLathe.eToolHolder iHolderType, double iHolderHeight, double iHolderLength, double iShaftWidth, double iArborLength, double iArborWidth, double iArborCornerLength, double iArborCornerWidth, double iArborAngle, double iArborOverLength, double iArborOverWidth)
        {
            s_71801_71802 SBuff = new s_71801_71802();

            // This sets every value header to d_in. Calling InitGetType here instead would send
            // the values marked as outputs with the get ID.
            SBuff.InitSetType();

            SBuff.chIndex_Data = chIndex;
            SBuff.offsetIndex_Data = offsetIndex;
            SBuff.HolderType = iHolderType;
            SBuff.HolderHeight = iHolderHeight;
            SBuff.HolderLength = iHolderLength;
            SBuff.ShaftWidth = iShaftWidth;
            SBuff.ArborLength = iArborLength;
            SBuff.ArborWidth = iArborWidth;
            SBuff.ArborCornerLength = iArborCornerLength;
            SBuff.ArborCornerWidth = iArborCornerWidth;
            SBuff.ArborAngle = iArborAngle;
            SBuff.ArborOverLength = iArborOverLength;
            SBuff.ArborOverWidth = iArborOverWidth;

            // On failure, -1 is returned, and nothing tells the caller how far the write got.
            if (!Interface.TransferData(ref SBuff))
            {
                return -1;
            }

            // This is the status from the buffer, -1 unless the transfer wrote one.
            return SBuff.Return_Data;
        }
        #endregion

        #region "M_GetToolHolderLathe_Type - 71803"
        /// <summary>
        /// Has no StructLayout attribute, but C# structs default to sequential layout, so the field
        /// order still fixes the buffer layout. It is shared by the type get (71803) and the type
        /// set (71804).
        /// </summary>
        struct s_71803_71804
        {
            internal InterfaceConfig.sBuffData MethodID;
            internal InterfaceConfig.sParData chIndex_Head;
            internal int chIndex_Data;
            internal InterfaceConfig.sParData offsetIndex_Head;
            internal int offsetIndex_Data;
            internal InterfaceConfig.sParData Value_Head;
            /// <summary>
            /// An enum value, 4 bytes long per Value_Head.Length in Init. It starts as None.
            /// </summary>
            internal ToolHolderLathe.eToolHolder Value_Data;
            internal InterfaceConfig.sParData Return_Head;
            internal int Return_Data;

            /// <summary>
            /// Init first sets Value_Head to d_in; this then overrides it to d_out. Swapping the
            /// two lines would leave a get request with its value marked as input.
            /// </summary>
            public void InitGetType()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_GetToolHolderLathe_Type;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;

            }

            /// <summary>
            /// Init already marks Value_Head as d_in, so this only restates it after choosing
            /// method ID 71804.
            /// </summary>
            public void InitSetType()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_SetToolHolderLathe_Type;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;

            }

            /// <summary>
            /// Sets the 4-parameter layout and clears both indexes and the value to 0 and None. Any
            /// fields the caller fills must therefore be written after an init call, as both public
            /// wrappers do.
            /// </summary>
            private void Init()
            {
                this.MethodID.NumOfParams = 4;
                this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; this.chIndex_Head.Length = 4;
                this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; this.offsetIndex_Head.Length = 4;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in; this.Value_Head.Length = 4;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; this.Return_Head.Length = 1;
                // A -1 status stays in place unless the transfer writes one.
                this.Return_Data = -1;
                this.chIndex_Data = 0;
                this.offsetIndex_Data = 0; this.Value_Data = ToolHolderLathe.eToolHolder.None;
            }
        }

        /// <summary>
        /// Sends one holder type for a channel and offset. It returns -1 on transfer failure, or
        /// otherwise the buffer's status.
        /// </summary>
        public static int SetToolHolderLathe_Type(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolder iValue)
        {
            s_71803_71804 SBuff = new s_71803_71804();

            SBuff.InitSetType();
            SBuff.chIndex_Data = chIndex;
            // The value is written after InitSetType, because the init resets Value_Data to None.
            SBuff.offsetIndex_Data = offsetIndex; SBuff.Value_Data = iValue;

            if (!Interface.TransferData(ref SBuff))
            {
                return -1;
            }

            return SBuff.Return_Data;
        }
        #endregion

        #region "M_GetToolHolderLathe_Height - 71805"
        /// <summary>
        /// One buffer serves all ten holder dimensions. partIndex_Data tells which part is meant,
        /// and the method ID follows from it as 71805 + 2 × part for a get and one more for a set.
        /// For example, ArborAngle is part 7, giving 71819 to get and 71820 to set.
        /// </summary>
        struct s_71805_71824
        {
            internal InterfaceConfig.sBuffData MethodID;
            internal InterfaceConfig.sParData chIndex_Head;
            internal int chIndex_Data;
            internal InterfaceConfig.sParData offsetIndex_Head;
            internal int offsetIndex_Data;
            /// <summary>
            /// Each part-specific init overwrites the -1 that Init leaves here with a part number
            /// from 0 to 9.
            /// </summary>
            internal InterfaceConfig.sParData partIndex_Head;
            internal int partIndex_Data;
            internal InterfaceConfig.sParData Value_Head;
            internal double Value_Data;
            internal InterfaceConfig.sParData Return_Head;
            internal int Return_Data;


            /// <summary>
            /// Used only by SetToolHolderLathe_Part for part items that none of its cases handle.
            /// It keeps partIndex_Data at -1 and marks the value as input.
            /// </summary>
            public void InitSetDefault()
            {
                Init();
                this.partIndex_Data = -1;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            /// <summary>
            /// The get-side counterpart of InitSetDefault, used for unhandled part items:
            /// partIndex_Data stays -1 and the value is marked as output.
            /// </summary>
            public void InitGetDefault()
            {
                Init();
                this.partIndex_Data = -1;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            /// <summary>
            /// Every part init from here down follows the same three steps after Init: it sets the
            /// part's method ID, sets its part number, and sets the value direction. Gets use d_out
            /// and sets use d_in.
            /// </summary>
            public void InitGetHeight()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_GetToolHolderLathe_Height;
                this.partIndex_Data = 0;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }


            public void InitSetHeight()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_SetToolHolderLathe_Height;
                this.partIndex_Data = 0;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            /// <summary>
            /// Part 1. Its ID, 71807, is base + 7, which matches 71805 + 2 × 1.
            /// </summary>
            public void InitGetShaftLength()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_GetToolHolderLathe_ShaftLength;
                this.partIndex_Data = 1;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetShaftLength()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_SetToolHolderLathe_ShaftLength;
                this.partIndex_Data = 1;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetShaftWidth()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_GetToolHolderLathe_ShaftWidth;
                this.partIndex_Data = 2;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetShaftWidth()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_SetToolHolderLathe_ShaftWidth;
                this.partIndex_Data = 2;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetArborLength()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_GetToolHolderLathe_ArborLength;
                this.partIndex_Data = 3;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborLength()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_SetToolHolderLathe_ArborLength;
                this.partIndex_Data = 3;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetArborWidth()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_GetToolHolderLathe_ArborWidth;
                this.partIndex_Data = 4;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborWidth()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_SetToolHolderLathe_ArborWidth;
                this.partIndex_Data = 4;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetArborChamferLength()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_GetToolHolderLathe_ArborChamferLength;
                this.partIndex_Data = 5;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborChamferLength()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_SetToolHolderLathe_ArborChamferLength;
                this.partIndex_Data = 5;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetArborChamferWidth()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_GetToolHolderLathe_ArborChamferWidth;
                this.partIndex_Data = 6;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborChamferWidth()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_SetToolHolderLathe_ArborChamferWidth;
                this.partIndex_Data = 6;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetArborAngle()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_GetToolHolderLathe_ArborAngle;
                this.partIndex_Data = 7;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborAngle()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_SetToolHolderLathe_ArborAngle;
                this.partIndex_Data = 7;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetArborOverLength()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_GetToolHolderLathe_ArborOverLength;
                this.partIndex_Data = 8;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborOverLength()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_SetToolHolderLathe_ArborOverLength;
                this.partIndex_Data = 8;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            /// <summary>
            /// Part 9 is the last one: it gets 71823 and sets 71824, leaving 71825 as the next free
            /// number after the part pairs.
            /// </summary>
            public void InitGetArborOverWidth()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_GetToolHolderLathe_ArborOverWidth;
                this.partIndex_Data = 9;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborOverWidth()
            {
                Init();
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_SetToolHolderLathe_ArborOverWidth;
                this.partIndex_Data = 9;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            /// <summary>
            /// Sets a 5-parameter layout: two indexes, the part number, the 8-byte double value and
            /// the return. Value_Head is set to d_in here, so every caller must override it
            /// afterward; all the init methods above do.
            /// </summary>
            private void Init()
            {
                this.MethodID.NumOfParams = 5;
                this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; this.chIndex_Head.Length = 4;
                this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; this.offsetIndex_Head.Length = 4;
                this.partIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; this.partIndex_Head.Length = 4;
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in; this.Value_Head.Length = 8;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; this.Return_Head.Length = 1;
                this.Return_Data = -1;
                // Sets the part number to -1. This is the value that the default inits send.
                this.partIndex_Data = -1;

            }
        }


        /// <summary>
        /// Writes one holder dimension, chosen by partIndex, for a channel and offset. The switch
        /// below picks the matching set init.
        /// </summary>
        public static int SetToolHolderLathe_Part(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolderPartItem partIndex, double iValue)
        {
            s_71805_71824 SBuff = new s_71805_71824();

            // The switch must come before the index and value assignments, because each init
            // resets partIndex_Data and the status. Example: ShaftWidth runs InitSetShaftWidth,
            // which sends part 2 with ID 71810.
            switch (partIndex)
            {
                case ToolHolderLathe.eToolHolderPartItem.HolderHeight:
                    SBuff.InitSetHeight();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ShaftLength:
                    SBuff.InitSetShaftLength();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ShaftWidth:
                    SBuff.InitSetShaftWidth();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborLength:
                    SBuff.InitSetArborLength();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborWidth:
                    SBuff.InitSetArborWidth();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborChamferLength:
                    SBuff.InitSetArborChamferLength();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborChamferWidth:
                    SBuff.InitSetArborChamferWidth();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborAngle:
                    SBuff.InitSetArborAngle();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborOverLength:
                    SBuff.InitSetArborOverLength();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborOverWidth:
                    SBuff.InitSetArborOverWidth();
                    break;
                // Any enum value not listed above, including a numeric value cast to the enum,
                // lands here with part -1.
                default:
                    SBuff.InitSetDefault();
                    break;
            }
            // The indexes and the value are assigned after the init, so the init does not
            // overwrite them.
            SBuff.chIndex_Data = chIndex;
            SBuff.offsetIndex_Data = offsetIndex;
            SBuff.Value_Data = iValue;

            // Returns -1 if the transfer reports failure. Otherwise the status from the buffer is
            // returned, and it is -1 if nothing set it.
            if (!Interface.TransferData(ref SBuff))
            {
                return -1;
            }

            return SBuff.Return_Data;
        }


        /// <summary>
        /// Reads the holder type using method ID 71803. oValue is changed only when the transfer
        /// succeeds.
        /// </summary>
        public static int GetToolHolderLathe_Type(int chIndex, int offsetIndex, ref ToolHolderLathe.eToolHolder oValue)
        {
            s_71803_71804 SBuff = new s_71803_71804();

            // This sets Value_Head to d_out, so the value is read back rather than sent.
            // Value_Data starts as None.
            SBuff.InitGetType();
            SBuff.chIndex_Data = chIndex;
            SBuff.offsetIndex_Data = offsetIndex;


            if (!Interface.TransferData(ref SBuff))
            {
                return -1;
            }

            // The value is copied whatever status comes back, so the caller should check the
            // returned code before using oValue.
            oValue = SBuff.Value_Data;

            return SBuff.Return_Data;
        }


        /// <summary>
        /// Reads one holder dimension into oValue. It mirrors SetToolHolderLathe_Part, with get
        /// inits that send the same part numbers and the IDs one lower.
        /// </summary>
        public static int GetToolHolderLathe_Part(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolderPartItem partIndex, ref double oValue)
        {
            s_71805_71824 SBuff = new s_71805_71824();

            // Each case sets the part number and the get ID. For example, ArborOverLength sends
            // part 8 with ID 71821.
            switch (partIndex)
            {
                case ToolHolderLathe.eToolHolderPartItem.HolderHeight:
                    SBuff.InitGetHeight();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ShaftLength:
                    SBuff.InitGetShaftLength();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ShaftWidth:
                    SBuff.InitGetShaftWidth();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborLength:
                    SBuff.InitGetArborLength();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborWidth:
                    SBuff.InitGetArborWidth();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborChamferLength:
                    SBuff.InitGetArborChamferLength();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborChamferWidth:
                    SBuff.InitGetArborChamferWidth();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborAngle:
                    SBuff.InitGetArborAngle();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborOverLength:
                    SBuff.InitGetArborOverLength();
                    break;
                case ToolHolderLathe.eToolHolderPartItem.ArborOverWidth:
                    SBuff.InitGetArborOverWidth();
                    break;
                default:
                    SBuff.InitGetDefault();
                    break;
            }
            // No input value is written here. Value_Data stays 0 from the new struct until the
            // transfer fills it.
            SBuff.chIndex_Data = chIndex;
            SBuff.offsetIndex_Data = offsetIndex;


            // On failure, -1 is returned and oValue keeps what the caller passed in.
            if (!Interface.TransferData(ref SBuff))
            {
                return -1;
            }

            // Copied on every successful transfer, including one that leaves a nonzero status.
            oValue = SBuff.Value_Data;
            return SBuff.Return_Data;
        }


        /// <summary>
        /// A buffer with a single boolean input and the return, tied to method ID 71825 through its
        /// own Init.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71825
        {
            internal InterfaceConfig.sBuffData MethodID;
            internal InterfaceConfig.sParData Stop_Head;
            /// <summary>
            /// Marshals the bool as one unsigned byte, which matches the Length of 1 given to
            /// Stop_Head.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            internal bool Stop_Data;
            internal InterfaceConfig.sParData Return_Head;
            internal int Return_Data;

            /// <summary>
            /// Unlike the other buffers, this struct sets its method ID inside Init itself, so a
            /// single call prepares the whole header. Stop_Data is not set here and keeps its
            /// default of false until a caller assigns it.
            /// </summary>
            public void Init()
            {
                this.MethodID.MethodID = ToolHolderLatheSerialize.M_SetToolHolderLathe_ImportStartStop;
                this.MethodID.NumOfParams = 4;

                // The stop flag is the only input.
                this.Stop_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.Stop_Head.Length = 1;

                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                // Starts at -1, as in the other buffers, so a transfer that writes no status reads
                // back as -1.
                this.Return_Data = -1;
            }
        }
        #endregion

    }
}
