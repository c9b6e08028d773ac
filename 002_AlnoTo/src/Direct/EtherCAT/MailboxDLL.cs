/*
 * Declares Cdecl bindings into NCTrtlib.dll for EtherCAT slave mailbox traffic. One group works
 * through a dispatcher: it opens a request with a header, writes or reads data in caller-owned
 * memory, reads back headers and reports the mailbox state, each returning a result or state enum.
 * Further calls read stored mailbox errors, send and read raw mails, reset mail handling, and
 * issue and collect SoE read and write requests.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.EtherCAT
{
  /// <summary>
  /// Class for Direct DLLImports related to to the slaves mailbox communication
  /// </summary>
  class MailBoxDLL
  {
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern MailBox.MBDataRes DispNewRequest(Int32 iSlId,
      MailBox.MailTypes iType, MailBox.MailRequest iReq,
      ref MailBox.MBDataHeader iHead, UInt32 iDataSize);

    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern MailBox.MBDataState DispReadHeader(Int32 iSlId,
      ref MailBox.MBDataHeader oHead, ref UInt32 oDataSize);

    /// <summary>
    /// The write size is a UInt16, so a single call can pass at most 65535 bytes from iData.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern MailBox.MBDataRes DispWriteData(Int32 iSlId, IntPtr iData, UInt16 iDataWrSize);

    /// <summary>
    /// iSizeMax bounds how much the native side may write into oData, and oDataWrSize reports how
    /// much it actually wrote.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern MailBox.MBDataRes DispReadData(Int32 iSlId, IntPtr oData, UInt32 iSizeMax,
      ref UInt32 oDataWrSize);

    /// <summary>
    /// Progress and sizes all return through ref parameters, while the result enum gives the
    /// mailbox state.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern MailBox.MBDataState DispGetMBState(int iSlId, ref byte oWorkRate, ref uint oDataRdSize,
      ref uint oDataWrSize, ref uint oErrorCode);



    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetSlMBError(Int32 iSlaveIdx, ref MailBox.MBErrorSt oError, UInt32 iErrorIdx);

    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte ECatMailRq(IntPtr data, Int32 slidx, Int32 len, byte mailType);

    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte ECatMailRead(IntPtr data, ref Int32 state, Int32 len, Int32 slidx);

    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ECatRstMail();

    /// <summary>
    /// The U1 return attribute reads the native result as one byte, matching a C++ bool rather than
    /// a four-byte BOOL.
    /// </summary>
    [DllImport("NCTrtlib.dll", EntryPoint = "ECatMailSoERdRq", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool ECatSoERdRq(Int32 slidx, byte attr, ushort idn);

    [DllImport("NCTrtlib.dll", EntryPoint = "ECatMailSoEWrRq", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool ECatSoEWrRq(Int32 slidx, [MarshalAs(UnmanagedType.U1)]bool cmnd, byte attr,
      UInt16 idn, short dLen, IntPtr data);

    /// <summary>
    /// Every output except data comes back by reference; err is one byte wide, and data must point
    /// to memory large enough for the returned dLen.
    /// </summary>
    [DllImport("NCTrtlib.dll", EntryPoint = "ECatGetMailSoE", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool ECatSoEGetMail(Int32 slidx, ref Int32 state, ref byte attr, ref UInt16 IDN,
      ref Int16 dLen, [MarshalAs(UnmanagedType.U1)]ref bool err, IntPtr data);

  }
}
