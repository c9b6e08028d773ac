/*
 * Sends a local file to an EtherCAT slave with the FoE write sequence, doing one mailbox exchange
 * per timer tick. DownloadReq opens the file, stores the slave, password and file name, sets the
 * FileReq state and starts the timer. Each tick then advances FoEdownload's state machine, which
 * sends a request (first WRQ, then DATA packets) and polls for the device's ACK, BUSY or ERR reply
 * in the shared respArray. The transfer ends when a packet shorter than the mailbox payload is
 * acknowledged, or on an error, which stops the timer, closes the file and records ErrorCode and
 * ErrorMessage. Callers poll StateDownload, DownPercent, GetMessages and GetBusyPercentMessages
 * for progress, and the upload methods have empty bodies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AlnoTo;
using TelmeDor;

namespace JALDERIO
{

    internal class MailFoE
    {

        /// <summary>
        /// Download progress as read through StateDownload; Ready is both the idle state and the
        /// finished state, and Error stays until DownloadReq or Abort resets it.
        /// </summary>
        public enum downloadStates
        {
            Ready = 0,
            Error = 1,
            FileReq = 2,
            AckInd = 3,
            DataReq = 4,
            SlvBusy = 5
        }
        public enum uploadStates
        {
            Ready = 0,
            Error = 1,
            FileReq = 2,
            AckReq = 3,
            DataInd = 4
        }


        #region Constants

        /// <summary>
        /// Opcodes carried in the first byte of the FoE header; in respArray this byte sits at
        /// offset 6, after the mailbox header.
        /// </summary>
        private enum OpCodeFoE : byte
        {
            RRQ = 1,
            WRQ = 2,
            DATA = 3,
            ACK = 4,
            ERR = 5,
            BUSY = 6
        }

        /// <summary>
        /// FoE header: opcode byte, a zero byte, then a 4-byte value (password in WRQ, packet
        /// number in DATA and ACK, error code in ERR).
        /// </summary>
        private int FOE_HEADER_BYTESIZE = 6;

        /// <summary>
        /// Mailbox header in front of the FoE header in received frames; both headers come off the
        /// slave's mailbox size to give the data bytes per packet, e.g. 128 - 6 - 6 = 116.
        /// </summary>
        private int MBX_HEADER_BYTESIZE = 6;
        #endregion

        /// <summary>
        /// A WinForms timer, so ticks run on the UI thread and each tick does at most one send or
        /// one read.
        /// </summary>
        private readonly Timer TimerFoE;
        private uint password;
        private downloadStates stateDownload;
        /// <summary>
        /// Data bytes in the last packet sent, or the file-name length after WRQ; used to detect
        /// the end and to size a resend after BUSY.
        /// </summary>
        private int currentByteCount;
        private long binFileSize;
        /// <summary>
        /// Bytes read from the file into DATA packets, counted when sent rather than when
        /// acknowledged.
        /// </summary>
        private long readFileSize;
        public string ErrorMessage;
        public uint ErrorCode;
        /// <summary>
        /// Number of the last DATA packet sent; 0 during the WRQ exchange, since the device must
        /// acknowledge WRQ with packet 0.
        /// </summary>
        private uint packetNumber;
        private BinaryReader binFile;
        private Slave sl;
        private int respstate;
        private readonly List<string> messageList;
        /// <summary>
        /// sendArray keeps the last request so SlvBusy can resend it unchanged; respArray keeps the
        /// last reply including its 6-byte mailbox header.
        /// </summary>
        private byte[] sendArray = new byte[1500];
        private byte[] respArray = new byte[1500];
        private byte[] binFileNameBytes;
        private int busyPercent;
        private string busyTextMessage = "";
        /// <summary>
        /// TimerPeriod is in milliseconds, with -1 selecting 100; the timer stays off until
        /// DownloadReq.
        /// </summary>
        public MailFoE(int TimerPeriod)
        {
            TimerFoE = new Timer();
            TimerFoE.Tick += TimerFoE_Tick;
            TimerFoE.Interval = TimerPeriod == -1 ? 100 : TimerPeriod;
            messageList = new List<string>();
        }

        /// <summary>
        /// Stops the state machine locally and closes the file; no message goes to the device, and
        /// ErrorCode and ErrorMessage keep their values.
        /// </summary>
        public void Abort()
        {
            TimerFoE.Enabled = false;
            stateDownload = downloadStates.Ready;
            binFile?.Close();
        }

        /// <summary>
        /// Any failure here (missing file, empty file, I/O error) goes to the Error state with code
        /// 1, and the timer is only started on success.
        /// </summary>
        public void DownloadReq(Slave pSl, int slindex, string pFileName, uint pPassword)
        {
            try
            {
                sl = pSl;
                packetNumber = 0;
                password = pPassword;
                readFileSize = 0;
                binFile = new BinaryReader(File.Open(pFileName, FileMode.Open, FileAccess.Read, FileShare.Read));
                binFileNameBytes = Encoding.ASCII.GetBytes(Path.GetFileName(pFileName));
                binFileSize = new FileInfo(pFileName).Length;
                // A zero-length file throws after the reader is already open; the catch path
                // closes it through EnterErrorState.
                if (binFileSize == 0 || binFileNameBytes == null)
                {
                    throw new Exception();
                }
                stateDownload = downloadStates.FileReq;
                TimerFoE.Enabled = true;
            }
            catch
            {
                EnterErrorState(1, "File not found, file length zero or invalid (non-ASCII) file name!");
            }
        }

        public void UploadReq(Slave sl, string filename)
        {
        }

        public downloadStates StateDownload => stateDownload;

        /// <summary>
        /// With binFileSize 0, as before any download, the float division gives NaN; because sent
        /// bytes are counted, it reaches 100 when the last DATA packet goes out, before its ACK.
        /// </summary>
        public float DownPercent => 100.0f * ((float)readFileSize / (float)binFileSize);

        /// <summary>
        /// Any exception from a mailbox call or a file read ends the transfer in the Error state
        /// with code 1.
        /// </summary>
        public void TimerFoE_Tick(object sender, EventArgs e)
        {
            try
            {
                FoEupload();
                FoEdownload();
            }
            catch (Exception ex)
            {
                EnterErrorState(1, "General error: " + ex.Message);
            }
        }

        public void FoEdownload()
        {
            switch (stateDownload)
            {
                default:
                    break;
                // WRQ frame: opcode, zero, 4-byte password, then the ASCII file name with no
                // terminator; currentByteCount keeps the name length so a BUSY reply can trigger
                // an identical resend.
                case downloadStates.FileReq:
                    sendArray[0] = (byte)OpCodeFoE.WRQ;
                    sendArray[1] = 0;
                    Array.Copy(BitConverter.GetBytes(password), 0, sendArray, 2, 4);
                    Array.Copy(binFileNameBytes, 0, sendArray, FOE_HEADER_BYTESIZE, binFileNameBytes.Length);
                    // A result above 0 means the request went out, and the reply is polled in
                    // AckInd on later ticks.
                    if (AlnoTo.Direct.EtherCAT.MailBox.ECatMailRq(ref sendArray, sl.physNum, (currentByteCount = binFileNameBytes.Length) + FOE_HEADER_BYTESIZE, 0x04) > 0)
                    {
                        stateDownload = downloadStates.AckInd;
                    }
                    else
                    {
                        EnterErrorState(1, ZentaDex_Resource.FOE_ERR_FROMMAILFOE_SENDTIMEOUT);
                    }
                    break;
                case downloadStates.AckInd:
                    // A false result leaves the state at AckInd so the read is retried on the next
                    // tick; reply states other than ready and the two timeouts are ignored the
                    // same way.
                    if (Convert.ToBoolean(AlnoTo.Direct.EtherCAT.MailBox.ECatMailRead(ref respArray, ref respstate, sl.mailInBoot.defSize, sl.physNum)))
                    {
                        switch ((AlnoTo.Direct.EtherCAT.MailBox.MBDataState)respstate)
                        {
                            case AlnoTo.Direct.EtherCAT.MailBox.MBDataState.MBDataSt_Rdy:
                                switch ((OpCodeFoE)respArray[6])
                                {
                                    case OpCodeFoE.ACK:
                                        // An ACK clears the busy display, so
                                        // GetBusyPercentMessages returns false again.
                                        busyTextMessage = "";
                                        busyPercent = 0;
                                        if (packetNumber == BitConverter.ToUInt32(respArray, 8))
                                        {
                                            // The transfer ends when a DATA packet shorter than
                                            // the payload is acknowledged. With 116 payload bytes
                                            // a 300-byte file goes as 116, 116, 68 and ends on the
                                            // ACK of packet 3; a 232-byte file goes as 116, 116
                                            // and an empty packet 3, whose ACK ends it. The
                                            // packetNumber test keeps a short file name from
                                            // ending the WRQ exchange.
                                            if (packetNumber != 0 && currentByteCount < sl.mailOutBoot.defSize - MBX_HEADER_BYTESIZE - FOE_HEADER_BYTESIZE)
                                            {
                                                stateDownload = downloadStates.Ready;
                                                binFile.Close();
                                                TimerFoE.Enabled = false;
                                            }
                                            else
                                            {
                                                stateDownload = downloadStates.DataReq;
                                            }
                                        }
                                        else
                                        {
                                            EnterErrorState(1,
                                                ZentaDex_Resource.FOE_ERR_FROMMAILFOE_ACKPACKETNUMWRONG);
                                        }
                                        break;
                                    case OpCodeFoE.BUSY:
                                        stateDownload = downloadStates.SlvBusy;
                                        break;
                                    case OpCodeFoE.ERR:
                                        // ERR reply: 32-bit error code at offset 8, optional ASCII
                                        // text from offset 12.
                                        ErrorCode = BitConverter.ToUInt32(respArray, 8);
                                        // Text length is the mailbox length field minus the FoE
                                        // header, reduced to its low six bits (0 to 63) because &
                                        // binds looser than -; a length of 20 gives 14 characters.
                                        string TempError = FOE_HEADER_BYTESIZE < GetMailboxLength() ? Encoding.ASCII.GetString(respArray, 12, GetMailboxLength() - FOE_HEADER_BYTESIZE & 0x3F) : "";
                                        TempError = TempError == "" ? GetStandardErrMessage(ErrorCode) : TempError;
                                        TempError = $"0x{ErrorCode.ToString("X8")}\n {TempError}";
                                        EnterErrorState(ErrorCode, $"{ZentaDex_Resource.FOE_ERR_FROMMAILFOE_DEVICESENTERROR} {TempError}");
                                        break;
                                    default:
                                        EnterErrorState(1, $"Error! Device sent unknown FoE OpCode: 0x{respArray[6]:X2}");
                                        break;
                                }

                                break;
                            case AlnoTo.Direct.EtherCAT.MailBox.MBDataState.MBDataSt_SendTimeout:
                                EnterErrorState(1, ZentaDex_Resource.FOE_ERR_FROMMAILFOE_SENDTIMEOUT);
                                break;
                            case AlnoTo.Direct.EtherCAT.MailBox.MBDataState.MBDataSt_ReadTimeout:
                                EnterErrorState(1, ZentaDex_Resource.FOE_ERR_FROMMAILFOE_RESPTIMEOUT);
                                break;
                        }
                    }

                    break;
                case downloadStates.DataReq:
                    // Each chunk is the full payload unless fewer bytes remain.
                    if (binFileSize - readFileSize > sl.mailOutBoot.defSize - MBX_HEADER_BYTESIZE - FOE_HEADER_BYTESIZE)
                    {
                        currentByteCount = sl.mailOutBoot.defSize - MBX_HEADER_BYTESIZE - FOE_HEADER_BYTESIZE;
                    }
                    else
                    {
                        currentByteCount = (int)(binFileSize - readFileSize);
                    }

                    // Data goes right after the 6-byte FoE header in the 1500-byte buffer; if the
                    // file has become shorter since opening, ReadBytes returns fewer bytes and
                    // Array.Copy throws, which the tick handler turns into an error.
                    Array.Copy(binFile.ReadBytes(currentByteCount), 0, sendArray, 6, currentByteCount);
                    readFileSize += currentByteCount;

                    sendArray[0] = (byte)OpCodeFoE.DATA;
                    sendArray[1] = 0;
                    // The first DATA packet is number 1, following the WRQ's 0.
                    Array.Copy(BitConverter.GetBytes(++packetNumber), 0, sendArray, 2, 4);

                    if (AlnoTo.Direct.EtherCAT.MailBox.ECatMailRq(ref sendArray, sl.physNum, currentByteCount + 6, 0x04) > 0)
                    {
                        stateDownload = downloadStates.AckInd;
                    }
                    else
                    {
                        EnterErrorState(1, ZentaDex_Resource.FOE_ERR_FROMMAILFOE_SENDTIMEOUT);
                    }

                    break;
                case downloadStates.SlvBusy:
                    // Resends the request still in sendArray (the WRQ or the last DATA packet,
                    // both currentByteCount + 6 long), then reads the BUSY details left in
                    // respArray by the previous reply.
                    if (AlnoTo.Direct.EtherCAT.MailBox.ECatMailRq(ref sendArray, sl.physNum, currentByteCount + 6, 0x04) > 0)
                    {
                        string tempBusyMessage =
                            FOE_HEADER_BYTESIZE < GetMailboxLength() ? Encoding.ASCII.GetString(respArray, 12, GetMailboxLength() - FOE_HEADER_BYTESIZE & 0x3F) : "";
                        // BUSY progress: done at offset 8 and total at offset 10, both 16-bit.
                        // Done 30 of 120 gives 25; with total 0, done itself is used as the
                        // percent, capped at 100.
                        uint done = BitConverter.ToUInt16(respArray, 8);
                        uint complete = BitConverter.ToUInt16(respArray, 10);
                        busyPercent = (int)(complete != 0 ? 100.0 * done / complete : done);
                        busyPercent = busyPercent > 100 ? 100 : busyPercent;
                        busyTextMessage = tempBusyMessage == "" ? "Device busy..." : tempBusyMessage;
                        string TempMessage = busyPercent == 0 && tempBusyMessage == "" ? "Device busy..." : $"Device busy: {(busyPercent == 0 ? "" : $"{busyPercent.ToString()}% ")}{tempBusyMessage}";
                        // A message is queued only if it differs from the last queued one, so
                        // repeated identical BUSY replies add one entry.
                        if (messageList.Count > 0)
                        {
                            if (messageList[messageList.Count - 1] != TempMessage)
                            {
                                messageList.Add(TempMessage);
                            }
                        }
                        else
                        {
                            messageList.Add(TempMessage);
                        }

                        stateDownload = downloadStates.AckInd;
                    }
                    else
                    {
                        EnterErrorState(1, ZentaDex_Resource.FOE_ERR_FROMMAILFOE_SENDTIMEOUT);
                    }
                    break;
                case downloadStates.Ready:
                    break;
                case downloadStates.Error:
                    break;
            }
        }

        /// <summary>
        /// Maps FoE error codes 0x8000 to 0x800B to resource texts, anything else to an
        /// unknown-error text; the switch reads the ErrorCode field, which the caller here has just
        /// set to the same value it passes.
        /// </summary>
        private string GetStandardErrMessage(uint errCode)
        {
            switch (ErrorCode)
            {
                case 0x8000:
                    return ZentaDex_Resource.FOE_ERR_ORIGINAL_NOTDEFINED;
                case 0x8001:
                    return ZentaDex_Resource.FOE_ERR_ORIGINAL_NOTFOUND;
                case 0x8002:
                    return ZentaDex_Resource.FOE_ERR_ORIGINAL_ACCESSDENIED;
                case 0x8003:
                    return ZentaDex_Resource.FOE_ERR_ORIGINAL_DISKFULL;
                case 0x8004:
                    return ZentaDex_Resource.FOE_ERR_ORIGINAL_ILLEGAL;
                case 0x8005:
                    return ZentaDex_Resource.FOE_ERR_ORIGINAL_PACKETNUMWRONG;
                case 0x8006:
                    return ZentaDex_Resource.FOE_ERR_ORIGINAL_ALREADYEXIST;
                case 0x8007:
                    return ZentaDex_Resource.FOE_ERR_ORIGINAL_NOUSER;
                case 0x8008:
                    return ZentaDex_Resource.FOE_ERR_ORIGINAL_BOOTSTRAPONLY;
                case 0x8009:
                    return ZentaDex_Resource.FOE_ERR_ORIGINAL_NOTBOOTSTRAP;
                case 0x800A:
                    return ZentaDex_Resource.FOE_ERR_ORIGINAL_NORIGHTS;
                case 0x800B:
                    return ZentaDex_Resource.FOE_ERR_ORIGINAL_PROGERROR;
                default:
                    return ResourceDirectory.UnknownError + "!";
            }
        }

        public void FoEupload()
        {

        }

        /// <summary>
        /// Shared failure path: stopping the timer prevents further requests, and closing the file
        /// is repeated harmlessly by later Abort calls.
        /// </summary>
        private void EnterErrorState(uint errCode, string errString)
        {
            TimerFoE.Enabled = false;
            ErrorCode = errCode;
            ErrorMessage = errString;
            stateDownload = downloadStates.Error;
            binFile?.Close();
        }

        /// <summary>
        /// Reads the first 16-bit field of the reply's mailbox header, the number of bytes after
        /// that header.
        /// </summary>
        private ushort GetMailboxLength()
        {
            return BitConverter.ToUInt16(respArray, 0);
        }

        /// <summary>
        /// Hands out queued busy messages oldest first, removing each as it is read; returns false
        /// and leaves oMessage untouched when the queue is empty.
        /// </summary>
        public bool GetMessages(ref string oMessage)
        {
            if (messageList.Count > 0)
            {
                oMessage = messageList[0];
                messageList.RemoveAt(0);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true with the latest busy percent and text while the device is reported busy;
        /// the next ACK clears the text and ends this.
        /// </summary>
        public bool GetBusyPercentMessages(ref int oBusyPercent, ref string oBusyMessage)
        {
            if (busyTextMessage != "")
            {
                oBusyPercent = busyPercent;
                oBusyMessage = busyTextMessage;
                return true;
            }

            return false;
        }
    }
}
