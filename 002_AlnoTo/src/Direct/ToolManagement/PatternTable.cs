/*
 * Public entry point for the pattern table. Each static method passes its arguments unchanged to
 * the same-named method of the internal PatternTableSerialize and returns that result as is, with
 * no checks of its own. The nested sPatternTrans is the element type of the block that
 * getPattern_allTable reads.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.ToolManagement
{
    public class PatternTable
    {

    #region 1. PATTERN CARTRIDGE SIZE AND DIRECTION
        /// <summary>
        /// Used as the element type of the 20-slot by-value array in PatternTableSerialize.s_80213,
        /// so the field order and types here must stay in step with that request.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct sPatternTrans
        {
            public Int32 Index;
            public byte LeftDir;
            public byte RightDir;
            public byte UpperDir;
            public byte LowerDir;
            public byte Figure;
            public byte ValueValid;
        }
    #endregion
        /// <summary>
        /// The five ref arguments are also sent as starting values. If the transfer fails they keep
        /// what the caller passed, and the result is 0.
        /// </summary>
        public static int getPattern_all( int  i, ref byte  oLeftSize, ref byte  oRightSize, ref byte  oUpperSize, ref byte  oLowerSize, ref byte  oFigureType)
        {
            return PatternTableSerialize.getPattern_all( i , ref oLeftSize , ref oRightSize , ref oUpperSize , ref oLowerSize, ref oFigureType );
        }

        /// <summary>
        /// Returns sbyte, while setPattern_Left takes the size as byte.
        /// </summary>
        public static sbyte getPattern_Left( int  i)
        {
            return PatternTableSerialize.getPattern_Left( i );
        }

        public static sbyte getPattern_Right( int  i)
        {
            return PatternTableSerialize.getPattern_Right( i );
        }

        /// <summary>
        /// UseMutex travels as a one-byte flag in the request. The result is 0 if the transfer
        /// fails.
        /// </summary>
        public static int setPattern_all( int  i, byte  iLeftSize, byte  iRightSize, byte  iUpperSize, byte  iLowerSize, byte  iFigureType, bool  UseMutex)
        {
            return PatternTableSerialize.setPattern_all( i , iLeftSize , iRightSize , iUpperSize , iLowerSize , iFigureType , UseMutex );
        }

        public static int setPattern_Left( int  i, byte  iLeftSize, bool  UseMutex)
        {
            return PatternTableSerialize.setPattern_Left( i , iLeftSize , UseMutex );
        }

        public static int setPattern_Right( int  i, byte  iRightSize, bool  UseMutex)
        {
            return PatternTableSerialize.setPattern_Right( i , iRightSize , UseMutex );
        }

        public static int setPattern_Upper( int  i, byte  iUpperSize, bool  UseMutex)
        {
            return PatternTableSerialize.setPattern_Upper( i , iUpperSize , UseMutex );
        }

        public static int setPattern_Lower( int  i, byte  iLowerSize, bool  UseMutex)
        {
            return PatternTableSerialize.setPattern_Lower( i , iLowerSize , UseMutex );
        }

        public static int setPattern_Figure( int  i, byte  iFigure, bool  UseMutex)
        {
            return PatternTableSerialize.setPattern_Figure( i , iFigure , UseMutex );
        }

        /// <summary>
        /// Returns 0 both for a failed transfer and when the transferred result is 0.
        /// </summary>
        public static int getPattern_TableLength()
        {
            return PatternTableSerialize.getPattern_TableLength();
        }

        public static int setPattern_InitTable()
        {
            return PatternTableSerialize.setPattern_InitTable();
        }

        public static byte getMatrixCartridgeUsed()
        {
            return PatternTableSerialize.getMatrixCartridgeUsed();
        }

        /// <summary>
        /// ioNumbOfPatterns goes in as a count and comes back updated, and oTableData is replaced
        /// by the transferred array. If the transfer fails, the result is -1 and both refs are left
        /// as passed.
        /// </summary>
        public static int getPattern_allTable( int  iStartIdx, ref int ioNumbOfPatterns, ref sPatternTrans[] oTableData)
        {
            return PatternTableSerialize.getPattern_allTable( iStartIdx , ref ioNumbOfPatterns , ref oTableData );
        }
    }
}
