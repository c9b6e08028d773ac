/*
 * Wraps six numbered remote calls about runtime messages and the current log file. Each public
 * method takes a zeroed private request struct, lets its Init write the method number, parameter
 * count and each parameter's direction and byte length, copies the caller's inputs into the data
 * fields and passes the struct by reference to VELRETORInternal.Interface.TransferData. If
 * TransferData returns false, the method returns a fixed value without reading the struct.
 * Otherwise it copies any returned fields to the caller and returns Return_Data. The structs use
 * sequential layout with Unicode strings, so field order decides the order in which headers and
 * data are laid out.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Common
{
    class MessagesSerialize
    {
        #region DLL-Entry-Points
        /// <summary>
        /// Request for method 10403: it has only the method header and the result slot, so no input
        /// is sent and the answer comes back in Return_Data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10403
        {// int __stdcall rpm_getNumberOfRtMsg (int* drt_meldung);
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;		// Wo soll Ergebnis abgelegt werden
            public int Return_Data;							// Ergebnis
            /// <summary>
            /// Init must run after default(...) so that its header values replace the zeros; any
            /// header not set here keeps zero direction and zero length.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetNumberOfRtMsg; MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10404
        {// int __stdcall rpm_getMsgToScreen (int iIndex, TError* rpi_error_message);
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Index_Head;			// In-Parameter
            public int Index_Data;
            public InterfaceConfig.sParData Message_Head;		// In-Parameter
            public Messages.tMessage Message_Data;
            public InterfaceConfig.sParData Return_Head;		// Wo soll Ergebnis abgelegt werden
            public int Return_Data;							// Ergebnis
            public void Init()
            {
                MethodID.MethodID = M_GetMsgToScreen; MethodID.NumOfParams = 1;
                Index_Head.Dir = InterfaceConfig.eDataDir.d_in; Index_Head.Length = 4;
                // Dir d_out marks the message as data coming back, and GetMsgToScreen copies
                // Message_Data to the caller after the transfer; Length comes from Marshal.SizeOf,
                // so it follows any change to the tMessage layout.
                Message_Head.Dir = InterfaceConfig.eDataDir.d_out; Message_Head.Length = Marshal.SizeOf(typeof(Messages.tMessage));//16400 give tMessage back
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
                // Return_Data is preset to -1 before the transfer, whereas s_10403 presets 0.
                Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10405
        {// int __stdcall rpm_setMsgFromCSharp (TError* inst_error_message);
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Message_Head;		// In-Parameter
            public Messages.tMessage Message_Data;
            public InterfaceConfig.sParData Return_Head;		// Wo soll Ergebnis abgelegt werden
            public int Return_Data;							// Ergebnis
            public void Init()
            {
                MethodID.MethodID = M_SetMsgFromCSharp; MethodID.NumOfParams = 1;
                // The same SizeOf-based length as in s_10404, so both message calls stay in step
                // with the tMessage layout; here Dir is d_in because the message is sent.
                Message_Head.Dir = InterfaceConfig.eDataDir.d_in; Message_Head.Length = Marshal.SizeOf(typeof(Messages.tMessage));
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
                Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10406
        {// int __stdcall rpm_setActMessage (int iIndex, int Ch, int Gr, int Nr, int Ind, int bCancel);
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Index_Head;			// In-Parameter
            public int Index_Data;
            public InterfaceConfig.sParData Ch_Head;			// In-Parameter
            public int Ch_Data;
            public InterfaceConfig.sParData Gr_Head;			// In-Parameter
            public int Gr_Data;
            public InterfaceConfig.sParData Nr_Head;			// In-Parameter
            public int Nr_Data;
            public InterfaceConfig.sParData Ind_Head;			// In-Parameter
            public int Ind_Data;
            public InterfaceConfig.sParData Cancel_Head;		// In-Parameter
            /// <summary>
            /// Cancel_Data is a single byte, matching Cancel_Head.Length = 1, while the five other
            /// inputs are 4-byte ints.
            /// </summary>
            public byte Cancel_Data;
            public InterfaceConfig.sParData Return_Head;		// Wo soll Ergebnis abgelegt werden
            public int Return_Data;							// Ergebnis
            public void Init()
            {
                MethodID.MethodID = M_SetActMessage; MethodID.NumOfParams = 6;
                Index_Head.Dir = InterfaceConfig.eDataDir.d_in; Index_Head.Length = 4;
                Ch_Head.Dir = InterfaceConfig.eDataDir.d_in; Ch_Head.Length = 4;
                Gr_Head.Dir = InterfaceConfig.eDataDir.d_in; Gr_Head.Length = 4;
                Nr_Head.Dir = InterfaceConfig.eDataDir.d_in; Nr_Head.Length = 4;
                Ind_Head.Dir = InterfaceConfig.eDataDir.d_in; Ind_Head.Length = 4;
                Cancel_Head.Dir = InterfaceConfig.eDataDir.d_in; Cancel_Head.Length = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10407
        {// int __stdcall rpm_getCurrentLogFile (char name[300]);
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Name_Head;			// In-Parameter
            /// <summary>
            /// ByValTStr with SizeConst 300 under CharSet.Unicode embeds a fixed 300-character
            /// field, which is 600 bytes, the value 30 * 20 gives Name_Head.Length; the marshaler
            /// cuts a longer string to fit.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
            public string Name_Data;
            public InterfaceConfig.sParData Return_Head;		// Wo soll Ergebnis abgelegt werden
            public int Return_Data;							// Ergebnis
            public void Init()
            {
                MethodID.MethodID = M_GetCurrentLogFile; MethodID.NumOfParams = 2;
                Name_Head.Dir = InterfaceConfig.eDataDir.d_out; Name_Head.Length = 30 * 20;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10408
        {// int __stdcall rpm_setNCMsgboxValue (int Ch, int iIndex, int setval);
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Ch_Head;			// In-Parameter
            /// <summary>
            /// All three inputs are shorts with a header length of 2, and SetNCMsgboxValue takes
            /// shorts, so the values are copied in without narrowing.
            /// </summary>
            public short Ch_Data;
            public InterfaceConfig.sParData Index_Head;			// In-Parameter
            public short Index_Data;
            public InterfaceConfig.sParData Set_Head;			// In-Parameter
            public short Set_Data;
            public InterfaceConfig.sParData Return_Head;		// Wo soll Ergebnis abgelegt werden
            public int Return_Data;							// Ergebnis
            public void Init()
            {
                MethodID.MethodID = M_SetNCMsgboxValue; MethodID.NumOfParams = 4;
                Ch_Head.Dir = InterfaceConfig.eDataDir.d_in; Ch_Head.Length = 2;
                Index_Head.Dir = InterfaceConfig.eDataDir.d_in; Index_Head.Length = 2;
                Set_Head.Dir = InterfaceConfig.eDataDir.d_in; Set_Head.Length = 2;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion

        /// <summary>
        /// Each number is written into MethodID by the Init of the struct whose name carries the
        /// same number, for example M_GetMsgToScreen (10404) into s_10404.
        /// </summary>
        private static uint M_GetNumberOfRtMsg = 10403;
        private static uint M_GetMsgToScreen = 10404;
        private static uint M_SetMsgFromCSharp = 10405;
        private static uint M_SetActMessage = 10406;
        private static uint M_GetCurrentLogFile = 10407;
        private static uint M_SetNCMsgboxValue = 10408;
        //**********************
        //***** Externals ******
        //**********************
        #region public-functions

        public static int GetNumberOfRtMsg()
        {
            // A failed transfer returns 0, the same value Init presets, while the other methods
            // here return -1 on failure.
            s_10403 g;
            g = default(s_10403);
            g.Init();
            if (!VELRETORInternal.Interface.TransferData<s_10403>(ref g)) return 0;
            return g.Return_Data;
        }

        public static int GetMsgToScreen(int iIndex, ref Messages.tMessage oMessage)
        {
            s_10404 g;
            g = default(s_10404);
            g.Init();
            g.Index_Data = iIndex;

            // On failure oMessage is left as the caller passed it; it is overwritten only after a
            // successful transfer.
            if (!VELRETORInternal.Interface.TransferData<s_10404>(ref g)) return -1;
            oMessage = g.Message_Data;

            return g.Return_Data;
        }

        public static int SetMsgFromCSharp(Messages.tMessage iMessage)
        {
            s_10405 g;
            g = default(s_10405);
            g.Init();
            // The whole tMessage is copied by value into the request's Message_Data field.
            g.Message_Data = iMessage;

            if (!VELRETORInternal.Interface.TransferData<s_10405>(ref g)) return -1;

            return g.Return_Data;
        }

        public static int SetActMessage(int iIndex, int Ch, int Gr, int Nr, int Ind, byte Cancel)
        {
            s_10406 g;
            g = default(s_10406);
            g.Init();
            g.Index_Data = iIndex;
            g.Ch_Data = Ch;
            g.Gr_Data = Gr;
            g.Nr_Data = Nr;
            g.Ind_Data = Ind;
            g.Cancel_Data = Cancel;

            if (!VELRETORInternal.Interface.TransferData<s_10406>(ref g)) return -1;
            return g.Return_Data;
        }

        public static int GetCurrentLogFile(ref string oName)
        {
            s_10407 g;
            g = default(s_10407);
            g.Init();
            if (!VELRETORInternal.Interface.TransferData<s_10407>(ref g)) return -1;

            // Conv_ServerToClient receives the name read from the server; if it returns false, the
            // unconverted Name_Data is used as oName.
            if (!AlnoTo.Direct.Config.Conv_ServerToClient(g.Name_Data, ref oName)) oName = g.Name_Data;

            return g.Return_Data;
        }

        public static int SetNCMsgboxValue(short Ch, short iIndex, short setval)
        {
            s_10408 g;
            g = default(s_10408);
            g.Init();
            // The assignment order does not matter: the data is laid out in field order Ch, Index,
            // Set, which matches the parameter order of the method.
            g.Index_Data = iIndex;
            g.Ch_Data = Ch;
            g.Set_Data = setval;

            if (!VELRETORInternal.Interface.TransferData<s_10408>(ref g)) return -1;
            return g.Return_Data;
        }
        #endregion
    }
}
