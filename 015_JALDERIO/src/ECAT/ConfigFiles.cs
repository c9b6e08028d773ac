/*
 * Builds the header lines that describe one slave in a SoE file. It gives the name, the four
 * identity values in decimal and hex, the mailbox protocols with a channel suffix, and the local
 * export time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalveNia;
using TelmeDor;
using MiriRel;
using AlnoTo;

namespace JALDERIO.ECAT
{
    class ConfigFiles
    {
        #region Generate Soe file
        /// <summary>
        /// Channel 0 adds no suffix, 1 to 7 give e.g. " (Ch: 3)", and any other value, e.g. -1 or
        /// 8, gives " (Ch: -)".
        /// </summary>
        public static List<string> GenerateSoEFileInfo(Slave iSl, int channel)
        {
            string channelStr;
            List<string> lines = new List<string>();
            if ((0 <= channel) && (channel <= 7))
            {   // In case channel is defined
                channelStr = channel == 0 ? "" : " (Ch: " + channel.ToString() + ")";
            }
            else
            {   // In case channel is not defined
                channelStr = " (Ch: -)";
            }
            // Add slave info
            lines.Add("Name: " + iSl.name);
            // Hex is unpadded, e.g. vendId 2 gives "VendorID: 2 (0x2)".
            lines.Add("VendorID: " + iSl.vendId + " (0x" + iSl.vendId.ToString("X") + ")");
            lines.Add("Product Code: " + iSl.prodCode + " (0x" + iSl.prodCode.ToString("X") + ")");
            lines.Add("Revision Number: " + iSl.revNum + " (0x" + iSl.revNum.ToString("X") + ")");
            lines.Add("Serial Number: " + iSl.serNum + " (0x" + iSl.serNum.ToString("X") + ")");
            // Add protocoll info
            lines.Add("Protocols: " + iSl.mailProt.ToString() + channelStr);
            // Add export time
            lines.Add("Date of export: " + DateTime.Now);
            // Return Soe file infos
            return lines;
        }
        #endregion
    }
}
