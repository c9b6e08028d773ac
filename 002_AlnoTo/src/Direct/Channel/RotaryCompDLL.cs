/*
 * Declares P/Invoke bindings into NCTrtch.dll for the rotary compensation data of one channel:
 * exporting it to a named file, reading its report structure, and reading one report table element
 * chosen by an unsigned index. Strings cross as wide Unicode pointers, and each call returns the
 * native int unchanged.
 */
using System.Runtime.InteropServices;


namespace AlnoTo.Direct.Channel
{
    class RotaryCompDLL
    {
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl
                 , CharSet = CharSet.Unicode, EntryPoint = "GetRotComp_Export")]
        public static extern int Get_Export(int ichIndex
                                            , [MarshalAs(UnmanagedType.LPWStr)] string iFileName);

        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl
                 , CharSet = CharSet.Unicode, EntryPoint = "GetRotComp_Riport")]
        public static extern int Get_Riport(int chIndex, ref RotaryComp.tRotComp_Riport oRiport);

        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl
                 , CharSet = CharSet.Unicode, EntryPoint = "GetRotComp_RiportTable")]
        public static extern int Get_RiportTable(int chIndex, uint idx
                                                                , ref RotaryComp.tRotComp_Riport_Table oElement);
     }
}
