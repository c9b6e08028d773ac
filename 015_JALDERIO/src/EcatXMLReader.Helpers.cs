/*
 * Turns device description XML into Slave objects and gives the reader its shared helpers. These
 * cover progress reporting, duplicate checks on PDO lists, XmlSerializer event handlers, hex or
 * decimal string parsing, choosing a localized name, image-list bitmaps, a check of the XML
 * directory against an xml.info file, and reset methods for the fields the reader fills while
 * parsing. The three convBmap overloads all append to imL and return an index into it. The string
 * and byte[] overloads add a plain, a crossed and a framed copy, and return the first of the
 * three. The error handlers read and clear the showAllErrors flags, and they show their dialogs
 * through callForm.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;

using System.Runtime.CompilerServices;
using JALDERIO.Dict;
using JALDERIO.ECAT;
using static JALDERIO.SoE;
using TelmeDor;
using CalraDor;

using System.Xml.XPath;

namespace JALDERIO
{
    /// <summary>
    /// Dient zum deserialisieren der ECAT DesignerXML Dictionary-Dateien
    /// </summary>
    public partial class EcatXMLReader
    {
        /// <summary>
        /// The value counts both finished files and slaves found, scaled to 0..99. Example:
        /// xmlFI.Length 10, numberOfSlaves 4, actFileNumber 5 and foundedSlaves 2 give 99 * 10 / 40
        /// = 24.75, which becomes 24. If no slave has been found yet, a factor of 1 is used, so
        /// progress still follows the file count. The result is 100 once every file has been read
        /// or every expected slave has been found. That includes both counts being zero.
        /// </summary>
        public int Percentage
        {
            get
            {
                try
                {
                    if ((actFileNumber != xmlFI.Length) && (foundedSlaves != numberOfSlaves))
                        return (int)(99d * (float)(actFileNumber * (foundedSlaves == 0 ? 1 : foundedSlaves)) / (float)(xmlFI.Length * numberOfSlaves));
                    else
                        return 100;
                }
                catch
                {
                    // Any exception during the calculation gives 0 instead of reaching the caller.
                    // One example is xmlFI being null.
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns false only when the vendor, the product and one of the six listed revision
        /// numbers all match. Any other device gets true, and so do other revisions of the same
        /// product.
        /// </summary>
        public static bool IsPDOConfigSupported(Slave pSl)
        {
            // Bug: this PROFINET RT/IRT adapter does not support configuration (CoE initialization commands) of TX and RX PDOs
            if ((pSl.vendId == 1326u) &&
              (pSl.prodCode == 100u))
            {
                if ((pSl.revNum == 257u) ||
                    (pSl.revNum == 258u) ||
                    (pSl.revNum == 259u))
                {
                    return false;
                }

                if ((pSl.revNum == 4u) ||
                    (pSl.revNum == 5u) ||
                    (pSl.revNum == 6u))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// is static just because it has no xml member and is called with PDO type
        /// </summary>
        /// <param name="pdoList"></param>
        /// <returns></returns>
        private static string xmlPdoListCheck(List<PDO> pdoList, bool pdoListFromXml)
        {
            // Returns an empty string when no duplicate is found. Otherwise it returns a message
            // about the first duplicate found: either a repeated PDO index or a repeated entry
            // index:subindex. A null list also gives an empty string.
            if (pdoList != null)
            {
                // j starts at i, so each pair of PDOs is visited only once. The pair i == j is
                // skipped for the PDO index test. That same pair is still used below to compare
                // entries within one PDO.
                for (int i = 0; i < pdoList.Count; i++)
                    for (int j = i; j < pdoList.Count; j++)
                    {
                        if ((i != j) && (pdoList[i].index == pdoList[j].index))
                            return "two PDO with same index: 0x" + pdoList[j].index.ToString("X4");

                        // A PDO whose entries list is null is left out of the entry comparison.
                        if ((pdoList[i].entries != null) && (pdoList[j].entries != null))
                            for (int k = 0; k < pdoList[i].entries.Count; k++)
                                for (int l = (j == i ? k : 0); l < pdoList[j].entries.Count; l++)
                                    if ((l != k) || (j != i))
                                        if ((pdoList[i].entries[k].index == pdoList[j].entries[l].index) &&
                                          (pdoList[i].entries[k].subindex == pdoList[j].entries[l].subindex))
                                            if (((pdoList[i].entries[k].index != 0) && (pdoList[i].entries[k].subindex != 0)) || (!pdoListFromXml))    // not for padiing entries
                                                return " two Entry with same index: 0x" + pdoList[i].entries[k].index.ToString("X4") + ":" + pdoList[i].entries[k].subindex + " (" + pdoList[i].entries[k].name + " <-> " + pdoList[j].entries[l].name + ")";
                    }
            }
            return "";
        }

        /// <summary>
        /// Returns false as soon as a PDO index, or an entry index or subindex, is non-zero
        /// anywhere under the slave's FMMUs and SMs. It returns true when everything is zero, when
        /// there are no FMMUs, when the slave is null, or when the walk throws, for example on a
        /// null list.
        /// </summary>
        private static bool allIndexZero(Slave sl)
        {
            try
            {
                if (sl != null)
                {
                    for (int fmm = 0; fmm < sl.fmmu.Count; fmm++)
                    {
                        for (int smi = 0; smi < sl.fmmu[fmm].sm.Count; smi++)
                        {
                            for (int pdo = 0; pdo < sl.fmmu[fmm].sm[smi].pdos.Count; pdo++)
                            {
                                if (sl.fmmu[fmm].sm[smi].pdos[pdo].index != 0)
                                    return false;
                                for (int e = 0; e < sl.fmmu[fmm].sm[smi].pdos[pdo].entries.Count; e++)
                                    if ((sl.fmmu[fmm].sm[smi].pdos[pdo].entries[e].index != 0) ||
                                        (sl.fmmu[fmm].sm[smi].pdos[pdo].entries[e].subindex != 0))
                                        return false;
                            }
                        }
                    }
                }
                else
                    return true;
            }
            catch
            {
                return true;
            }
            return true;
        }

        /// <summary>
        /// Builds an error text from the device name, or the unknown-device text if there is none,
        /// plus both file names. It shows the text through callForm.Invoke with the OK-only error
        /// box. Nothing is shown if there is no form or it has been disposed. Unlike the other
        /// handlers, this one has no flag to turn it off.
        /// </summary>
        private void serializerDictFile_UnreferencedObject(object sender, UnreferencedObjectEventArgs e)
        {
            if (callForm != null && !callForm.DisposedForm)
            {
                string error = ZentaDex_Resource.XML_ERR_DICTREADERROR +
                  ": EventHandler: Unreferenced Object!\n" +
                  "Device name: " + (xmlDeviceNameType != null && xmlDeviceNameType.TextCount > 0 ? xmlDeviceNameType.Text() : CommonText.TextUnknown) + "\n" +
                  "File name: " + xmlFileName + " >> " + xmlProfileDictFile;
                callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorOk), error);
            }
        }

        private void serializerDictFile_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            // XML comments are never reported. Answering Yes to "Skip error?" clears
            // showAllErrorsNode, so later unknown nodes are passed over without a dialog. Any
            // exception while building or showing the dialog also clears the flag, so the failure
            // does not come back for every node that follows.
            if (showAllErrorsNode && (e.NodeType != System.Xml.XmlNodeType.Comment))
            {
                try
                {
                    if (callForm != null && !callForm.DisposedForm)
                    {
                        // The position suffix is added only when the line or the column is known,
                        // that is, above -1.
                        string error = ZentaDex_Resource.XML_ERR_DICTREADERROR +
                          ": EventHandler: Unknown Node" + (e.LineNumber > -1 || e.LinePosition > -1 ? " @(Line " + e.LineNumber + ", Column " + e.LinePosition + ")" : "") + "!\n" +
                          "Device name: " + (xmlDeviceNameType != null && xmlDeviceNameType.TextCount > 0 ? xmlDeviceNameType.Text() : CommonText.TextUnknown) + "\n" +
                          "File name: " + xmlFileName + " >> " + xmlProfileDictFile + "\n" +
                          "Name: " + e.Name + " (LocalName: " + e.LocalName + ")\n" +
                  "Namespace URI: " + e.NamespaceURI + "\n" +
                          "Text: " + e.Text + " (Type: " + e.NodeType.ToString() + ")\n" +
                          "Skip error?";
                        if ((VELRETORDialogResult)callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorYesNo), error) == VELRETORDialogResult.Yes)
                            showAllErrorsNode = false;
                    }
                }
                catch
                {
                    showAllErrorsNode = false;
                }
            }
        }

        /// <summary>
        /// Works like the unknown-node handler but reports the element's name, namespace, value and
        /// node type. It uses its own flag, showAllErrorsElement, and does not filter out comments.
        /// </summary>
        private void serializerDictFile_UnknownElement(object sender, XmlElementEventArgs e)
        {
            if (showAllErrorsElement)
            {
                try
                {
                    if (callForm != null && !callForm.DisposedForm)
                    {
                        string error = ZentaDex_Resource.XML_ERR_DICTREADERROR +
                          ": EventHandler: Unknown Element" + (e.LineNumber > -1 || e.LinePosition > -1 ? " @(Line " + e.LineNumber + ", Column " + e.LinePosition + ")" : "") + "!\n" +
                          "Device name: " + (xmlDeviceNameType != null && xmlDeviceNameType.TextCount > 0 ? xmlDeviceNameType.Text() : CommonText.TextUnknown) + "\n" +
                          "File name: " + xmlFileName + " >> " + xmlProfileDictFile + "\n" +
                          "Name: " + e.Element.Name + " (LocalName: " + e.Element.LocalName + ")\n" +
                          "Namespace URI: " + e.Element.NamespaceURI + "\n" +
                          "Text: " + e.Element.Value + " (Type: " + e.Element.NodeType.ToString() + ")\n" +
                          "Skip error?";
                        if ((VELRETORDialogResult)callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorYesNo), error) == VELRETORDialogResult.Yes)
                            showAllErrorsElement = false;
                    }
                }
                catch
                {
                    showAllErrorsElement = false;
                }
            }
        }

        /// <summary>
        /// Reports the unknown attribute's name, namespace and value. Answering Yes, or any
        /// exception, clears showAllErrorsAttribute, which silences only later attribute reports.
        /// </summary>
        private void serializerDictFile_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            if (showAllErrorsAttribute)
            {
                try
                {
                    if (callForm != null && !callForm.DisposedForm)
                    {
                        string error = ZentaDex_Resource.XML_ERR_DICTREADERROR +
                          ": EventHandler: Unknown Element" + (e.LineNumber > -1 || e.LinePosition > -1 ? " @(Line " + e.LineNumber + ", Column " + e.LinePosition + ")" : "") + "!\n" +
                          "Device name: " + (xmlDeviceNameType != null && xmlDeviceNameType.TextCount > 0 ? xmlDeviceNameType.Text() : CommonText.TextUnknown) + "\n" +
                          "File name: " + xmlFileName + " >> " + xmlProfileDictFile + "\n" +
                          "Name: " + e.Attr.Name + " (LocalName: " + e.Attr.LocalName + ")\n" +
                          "Namespace URI: " + e.Attr.NamespaceURI + "\n" +
                          "Text: " + e.Attr.Value + " (Type: " + e.Attr.NodeType.ToString() + ")\n" +
                          "Skip error?";
                        if ((VELRETORDialogResult)callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorYesNo), error) == VELRETORDialogResult.Yes)
                            showAllErrorsAttribute = false;
                    }
                }
                catch
                {
                    showAllErrorsAttribute = false;
                }
            }
        }

        /// <summary>
        /// converts hexadecimal values like "#xial" (where "ial" hexadecimal), or "123" (decimal) into UInt32
        /// </summary>
        /// <param name="HexDecValueString"></param>
        /// <returns></returns>
        public static UInt32 HexDecValueToUint(string HexDecValueString)
        {
            // A '#' anywhere in the string selects hex parsing, and the first two characters are
            // dropped. Example: "#x1A00" becomes "1A00", which is 6656. "123" is parsed as
            // decimal. Null, non-numeric or out-of-range input throws, and nothing here catches
            // it.
            if (HexDecValueString.IndexOf("#") >= 0)
                return Convert.ToUInt32(HexDecValueString.Substring(2), 16);
            else
                return Convert.ToUInt32(HexDecValueString);
        }

        /// <summary>
        /// converts hexadecimal values like "#xial" (where "ial" hexadecimal), or "123" (decimal) into Int32
        /// </summary>
        /// <param name="HexDecValueString"></param>
        /// <returns></returns>
        public static int HexDecValueToSint(string HexDecValueString)
        {
            // A hex value is read as a 32-bit two's-complement pattern, so "#xFFFFFFFF" gives -1.
            // Decimal strings go through Convert.ToInt32, which throws on overflow or bad format.
            if (HexDecValueString.IndexOf("#") >= 0)
                return Convert.ToInt32(HexDecValueString.Substring(2), 16);
            else
                return Convert.ToInt32(HexDecValueString);
        }

        /// <summary>
        /// finds the same indexes in Names and LcIds, stops at first hit and returns the Name. Else, first Name which LcId is english(1033) or first Name - depending which is first available - is returned
        /// assumed, that there are as many entree in Names as in LcIds, so if something went terribly wrong, GetLangint returns "", or - if languages doesn't match - Names[0]
        /// </summary>
        /// <param name="Names"></param>
        /// <param name="LcIds"></param>
        /// <returns></returns>
        public static string getLangString(List<string> names, List<string> lcids)
        {
            try
            {
                // i tracks the position in lcids so the name at the same position can be returned.
                // Example: lcids ["1031","1033"] and names ["A","B"]. Culture 1033 returns "B" in
                // this loop. Culture 1036 falls through to the English lookup and also gets "B".
                // With lcids ["1031"] alone, culture 1036 gets "A".
                int i = 0;
                if (lcids != null)
                {
                    // Any LcId that is not numeric throws here. The catch then returns "", even if
                    // another entry would have matched.
                    foreach (string currentLcId in lcids)
                    {
                        if (Convert.ToInt32(currentLcId) == TelmeDor.Language.Culture.LCID)
                            return names[i];
                        i++;
                    }
                    if (lcids.FindIndex(lLcId => Convert.ToInt32(lLcId) == 1033) > -1)
                        return names[lcids.FindIndex(lLcId => Convert.ToInt32(lLcId) == 1033)];
                    return (names.Count > 0 ? names[0] : "");
                }
                else
                    return "";
            }
            catch
            {
                // If names is shorter than lcids, or names is null, the exception ends up here and
                // the method returns "".
                return "";
            }
        }

        /// <summary>
        /// converts cotents of a string-array into bitmap
        /// </summary>
        /// <param name="bmpData"></param>
        /// <returns></returns>
        private Bitmap byteToBMP(byte[] bmpData)
        {
            try
            {
                // The MemoryStream is left open because a Bitmap built from a stream needs that
                // stream for as long as the bitmap exists.
                MemoryStream ms = new MemoryStream(bmpData);
                return new Bitmap(ms);
            }
            catch
            {
                // On invalid or null data, the method returns a 1x1 bitmap instead of throwing, so
                // callers always receive an image.
                return new Bitmap(1, 1);
            }
        }

        /// <summary>
        /// gives a red cross to regular image
        /// </summary>
        /// <param name="bm"></param>
        /// <returns></returns>
        private Bitmap NotConSign(Bitmap bm)
        {
            // Draws the source onto a new bitmap of the same size, then adds two red diagonals
            // with a 2-pixel pen. The source bitmap is not changed.
            Bitmap bitmap = new Bitmap(bm.Width, bm.Height);
            Graphics gp = Graphics.FromImage(bitmap);
            gp.DrawImage(bm, 0, 0);
            Pen p = new Pen(Color.Red);
            p.Width = 2;
            // The diagonals are sized from sizeTVBMP, not from the bitmap. With sizeTVBMP 16 they
            // run from (0,0) to (14,14) and from (14,0) to (0,14).
            gp.DrawLine(p, 0, 0, sizeTVBMP - 2, sizeTVBMP - 2);
            gp.DrawLine(p, sizeTVBMP - 2, 0, 0, sizeTVBMP - 2);
            gp.Dispose();
            p.Dispose();
            return bitmap;
        }

        /// <summary>
        /// frames the imput pic in red
        /// </summary>
        /// <param name="bm"></param>
        /// <returns></returns>
        private Bitmap ErrorSign(Bitmap bm)
        {
            // The source is copied as in NotConSign. A 2-pixel red rectangle is then drawn inside
            // the edges.
            Bitmap bitmap = new Bitmap(bm.Width, bm.Height);
            Graphics gp = Graphics.FromImage(bitmap);
            gp.DrawImage(bm, 0, 0);
            Pen p = new Pen(Color.Red);
            p.Width = 2;
            // Starting at (1,1) with width minus 3 and height minus 3 keeps the 2-pixel stroke
            // inside the image. For 16x14 the frame runs from (1,1) to (14,12).
            gp.DrawRectangle(p, 1, 1, bitmap.Width - 3, bitmap.Height - 3);
            gp.Dispose();
            p.Dispose();
            return bitmap;
        }

        /// <summary>
        /// converts a byte-array into bitmap
        /// </summary>
        /// <param name="bmpData"></param>
        /// <returns></returns>
        private int convBmap(byte[] bmpData)
        {
            // Adds the plain, the crossed and the framed image in that order and returns the index
            // of the plain one. Example: with 4 images already in imL, the new ones sit at 4, 5
            // and 6, and the method returns 4. On failure it returns the fixed index 3.
            try
            {
                Bitmap bit = byteToBMP(bmpData);
                imL.Images.Add(bit);
                imL.Images.Add(NotConSign(bit));
                imL.Images.Add(ErrorSign(bit));
                return (imL.Images.Count - 3);
            }
            catch
            {
                return 3;
            }
        }

        /// <summary>
        /// converts data in a string into bitmap
        /// </summary>
        /// <param name="strb"></param>
        /// <returns></returns>
        private int convBmap(string strb)
        {
            try
            {
                // Each pair of hex digits becomes one byte. With an odd length, the last Substring
                // throws, and the catch returns 3.
                byte[] byteb = new byte[strb.Length / 2];
                int m = 0;
                for (int i = 0; i < strb.Length; i += 2)
                {
                    byteb[i / 2] = Convert.ToByte(strb.Substring(i, 2), 16);
                    // m counts bytes in non-overlapping groups of three starting at byte 0. After
                    // bytes 2, 5, 8 and so on, a group reading FF 00 FF has its middle byte set to
                    // FF. Example: "FF00FF" gives FF FF FF.
                    m++;
                    if (m > 2)
                    {
                        m = 0;
                        if (byteb[(i / 2) - 2] == 0xff && byteb[(i / 2) - 1] == 0 && byteb[(i / 2)] == 0xff)
                            byteb[(i / 2) - 1] = 0xff;
                    }
                }
                // An empty string gives an empty array and the fallback index 3.
                if (byteb.Length == 0)
                    return 3;

                MemoryStream ms = new MemoryStream(byteb);
                Bitmap bmp = new Bitmap(ms);

                // Only the width is checked. An image whose width already equals sizeTVBMP keeps
                // its own height, while any other image is scaled to a sizeTVBMP square. The
                // original is cloned so it can still be drawn after bmp is disposed and reused for
                // the scaled copy.
                if (bmp.Width != sizeTVBMP)
                {
                    Bitmap bmpL = (Bitmap)bmp.Clone();
                    bmp.Dispose();
                    bmp = new Bitmap(sizeTVBMP, sizeTVBMP);
                    Graphics gp = Graphics.FromImage(bmp);
                    gp.DrawImage(bmpL, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, bmpL.Width, bmpL.Height, GraphicsUnit.Pixel, new ImageAttributes());
                    gp.Dispose();
                    bmpL.Dispose();
                }

                // Like the byte[] overload, this adds three variants and returns the index of the
                // plain one.
                imL.Images.Add(bmp);
                imL.Images.Add(NotConSign(bmp));
                imL.Images.Add(ErrorSign(bmp));
                return (imL.Images.Count - 3);
            }
            catch
            {
                return 3;
            }
        }

        /// <summary>
        /// converts data in a string into bitmap
        /// </summary>
        /// <param name="row"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private int convBmap(DataRowView row, string path)
        {
            try
            {
                // Decodes the ImageData16x14 column the same way as convBmap(string), but does no
                // resizing. It adds a single image, so the result is Count - 1 rather than the
                // first of three.
                string strbImageData16x14 = row["ImageData16x14"].ToString();
                byte[] byteb = new byte[strbImageData16x14.Length / 2];
                int m = 0;
                for (int i = 0; i < strbImageData16x14.Length; i += 2)
                {
                    byteb[i / 2] = Convert.ToByte(strbImageData16x14.Substring(i, 2), 16);
                    m++;
                    if (m > 2)
                    {
                        m = 0;
                        if (byteb[(i / 2) - 2] == 0xff && byteb[(i / 2) - 1] == 0 && byteb[(i / 2)] == 0xff)
                            byteb[(i / 2) - 1] = 0xff;
                    }
                }
                MemoryStream ms = new MemoryStream(byteb);
                // An empty or undecodable column makes this Bitmap constructor throw. That sends
                // control to the catch, which tries the file named in the ImageFile16x14 column.
                Bitmap bmp = new Bitmap(ms);
                imL.Images.Add(bmp);
                return imL.Images.Count - 1;
            }
            catch
            {
                try
                {
                    // The file is looked up as path + "\" + the ImageFile16x14 value. If this also
                    // fails, the method returns 3.
                    Bitmap bmp = new Bitmap(path + "\\" + row["ImageFile16x14"].ToString());
                    imL.Images.Add(bmp);
                    return imL.Images.Count - 1;
                }
                catch
                {
                    return 3;
                }
            }
        }

        /// <summary>
        /// checks if the local savedd XML directory info file is unchanged / changed (to avoid unnecessary compiling, javascripting, deserializing etc.)
        /// </summary>
        /// <param name="fiArray">the actual FileInfo's from the XML directory</param>
        /// <returns>true if xml dir changed</returns>
        private bool XmlChanged(FileInfo[] fiArray)
        {
            List<string> actXmlNameDate = new List<string>();
            bool xmlChanged = false;
            bool noXmlValidation = false;

            // read local file
            try
            {
                // Each line of xml.info holds a file name, a space and its
                // LastWriteTime.ToString(). A missing file throws, and the catch below counts that
                // as a change.
                using (StreamReader sr = new StreamReader(TelmeDor.Config.PathECATXml + "xml.info", Encoding.UTF8))
                {
                    while (sr.Peek() >= 0)
                        actXmlNameDate.Add(sr.ReadLine());

                    // no validation?

                    noXmlValidation = (actXmlNameDate.Count > 0) && ((actXmlNameDate[0].Trim().ToUpper().IndexOf("NOVALIDATION") != -1));
                }
                // The lines must match fiArray in number and in order. LastWriteTime.ToString()
                // depends on the current culture, so changing the culture also counts as a change.
                if (fiArray.Length == actXmlNameDate.Count)
                {
                    int j = 0;
                    while ((j < actXmlNameDate.Count) && ((fiArray[j].Name + " " + fiArray[j].LastWriteTime.ToString()) == actXmlNameDate[j]))
                        j++;
                    // All lines matched, so the directory is unchanged. The method returns before
                    // the file is rewritten.
                    if (j >= actXmlNameDate.Count)
                        return false;
                    else
                        xmlChanged = true;
                }
                else
                    xmlChanged = true;
            }
            catch
            {
                xmlChanged = true; // no local file, xml changed -> serialize
            }
            // set local file if necessary
            try
            {
                // A change is saved by rewriting xml.info from fiArray, so the next call with the
                // same files returns false.
                if (xmlChanged && (!noXmlValidation))
                {
                    using (StreamWriter sw = new StreamWriter(TelmeDor.Config.PathECATXml + "xml.info", false))
                    {
                        foreach (FileInfo fi in fiArray)
                            sw.WriteLine(fi.Name + " " + fi.LastWriteTime.ToString());
                    }
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                // If the file cannot be written, the directory is still reported as changed. The
                // next call will then compare against the old file or find none.
                return true;
            }
        }

        /// <summary>
        /// return right transition state
        /// </summary>
        /// <param name="xmlTransition"></param>
        /// <returns></returns>
        private byte strToEcatTr(string xmlTransition)
        {
            // Two-letter codes are matched without regard to case. A two-letter code not in the
            // list keeps the Excluded value. Strings of any other length return 30. A null string
            // throws.
            Transitions transIndex = Transitions.Excluded;

            if (xmlTransition.Length == 2)
            {
                switch (xmlTransition.ToUpper())
                {
                    case "IP":
                        transIndex = Transitions.IP;       //I ->P
                        break;
                    case "PS":
                        transIndex = Transitions.PS;       //P ->S
                        break;
                    case "PI":
                        transIndex = Transitions.PI;       //P ->I
                        break;
                    case "SP":
                        transIndex = Transitions.SP;
                        break;
                    case "SO":
                        transIndex = Transitions.SO;
                        break;
                    case "SI":
                        transIndex = Transitions.SI;
                        break;
                    case "OS":
                        transIndex = Transitions.OS;
                        break;
                    case "OP":
                        transIndex = Transitions.OP;
                        break;
                    case "OI":
                        transIndex = Transitions.OI;
                        break;
                    default:
                        break;
                }
                return (byte)transIndex;
            }
            else
                return 30;
        }

        /// <summary>
        /// converts Hex-String into byte array
        /// </summary>
        /// <param name="hexBinString"></param>
        /// <returns></returns>
        public static byte[] hexBinConv(string hexBinString)
        {
            // Leading and trailing whitespace is trimmed first. An odd number of digits throws
            // IndexOutOfRangeException. Example: " 0A1B " gives {0x0A, 0x1B}. An empty string
            // gives an empty array, and non-hex characters throw FormatException.
            hexBinString = hexBinString.Trim();
            if (hexBinString.Length % 2 != 0)
                throw (new IndexOutOfRangeException());

            byte[] tempByteArray = new byte[hexBinString.Length / 2];
            for (int i = 0; i < tempByteArray.Length; i++)
            {
                // Each pass removes the two characters just converted, so the next byte is always
                // read from position 0.
                tempByteArray[i] = Convert.ToByte(hexBinString.Substring(0, 2), 16);
                hexBinString = hexBinString.Remove(0, 2);
            }

            return tempByteArray;
        }

        /// <summary>
        /// true, if slave might be a member of SoE group
        /// </summary>
        /// <param name="iVend"></param>
        /// <param name="iProd"></param>
        /// <param name="iRevn"></param>
        /// <param name="iSlList"></param>
        /// <returns></returns>
        private bool isSoEDevice(uint iVend, uint iProd, uint iRevn, List<Slave> iSlList)
        {
            // Looks at each slave with the same vendor, product and revision, in list order. The
            // first such slave that is xmlConnected ends the search with false. The first such
            // slave with the SOE flag ends it with true. A match that is neither lets the search
            // go on, and no decisive match gives false.
            foreach (Slave imSl in iSlList)
                if (imSl.vendId == iVend && imSl.prodCode == iProd && imSl.revNum == iRevn)
                {
                    if (imSl.xmlConnected)
                        return false;
                    else if ((imSl.mailProt & MailProt.SOE) == MailProt.SOE)
                        return true;
                }
            return false;
        }

        private void FillSoEParamGroups(Slave iSl, List<Profile> iProfilList)
        {
            // These lists stay null unless a usable PROP_GROUP type is found. In that case the
            // slave's mailSoE is left unchanged.
            List<string> imParGroupNameList = null;
            List<List<ushort>> imParGroupParList = null;

            DictionaryType imDictionary = null;
            DataTypeType imPropGroupDataType = null;
            int idx = -1;

            try
            {
                if (iSl != null && iProfilList != null && iProfilList.Count > 0)
                {
                    // Only the first profile's dictionary is searched.
                    imDictionary = iProfilList[0].Dictionary;

                    if ((imDictionary != null) &&
                        (imDictionary.Objects != null) && (imDictionary.Objects.Length > 0) &&
                        (imDictionary.DataTypes != null) && (imDictionary.DataTypes.Length > 0))    // Dictionary must exist (else throw NullPointerException)
                    {

                        // The first data type named PROP_GROUP is used, and any later ones are
                        // ignored.
                        foreach (DataTypeType actType in imDictionary.DataTypes)
                            if (actType.Name == "PROP_GROUP")
                            {
                                imPropGroupDataType = actType;
                                break;
                            }

                        if ((imPropGroupDataType != null) &&
                            (imPropGroupDataType.Items != null) && (imPropGroupDataType.Items.Length > 0))   // New type and items must exist (else throw NullPointerException
                        {
                            // If any item of the type is not an EnumInfoType, the method returns
                            // without changing anything.
                            foreach (object dt in imPropGroupDataType.Items)
                                if (!(dt is EnumInfoType))     // new type must consist only of EnumInfoTypes (else throw InvalidCastException)
                                    return;

                            if (imParGroupNameList == null)
                                imParGroupNameList = new List<string>();
                            if (imParGroupParList == null)
                                imParGroupParList = new List<List<ushort>>();

                            int i = 0;
                            foreach (object en in imPropGroupDataType.Items)
                            {
                                // The group name is the first text of the enum item. An item with
                                // no text throws here. The whole method then logs 0xC10C, and none
                                // of the partly built lists are assigned.
                                imParGroupNameList.Add((en as EnumInfoType).Text[0].Value);
                                idx = (en as EnumInfoType).Enum;
                                // For the enum value idx, every object with a PROP_GROUP property
                                // equal to idx adds its index to group i. The index is parsed as
                                // hex or decimal and cut to ushort.
                                foreach (ObjectType obj in imDictionary.Objects)
                                    if (obj.Properties != null && obj.Properties.Length > 0)  //objects must have properties
                                        foreach (PropertyType prop in obj.Properties)
                                            if (prop.Name == "PROP_GROUP")  // search for group types
                                                try
                                                {
                                                    if (Convert.ToInt32(prop.Value) == idx)
                                                    {
                                                        // The parameter list is padded up to position i only
                                                        // when a match is found. As a result, groups with no
                                                        // objects at the end leave it shorter than the name
                                                        // list. Example: three groups with objects only in
                                                        // group 0 give 3 names and 1 parameter list.
                                                        while (imParGroupParList.Count - 1 < i)
                                                            imParGroupParList.Add(new List<ushort>(0));
                                                        imParGroupParList[i].Add((ushort)PDOSettingsView.HexDecValueToUint(obj.Index));
                                                    }
                                                }
                                                catch { }
                                i++;
                            }
                        }
                    }

                }
                // The lists are handed to mailSoE only if both were built and the slave has a
                // mailSoE.
                if (imParGroupNameList != null && imParGroupParList != null && iSl.mailSoE != null)
                {
                    iSl.mailSoE.SetParGroupNameList = imParGroupNameList;
                    iSl.mailSoE.SetParGroupParList = imParGroupParList;
                }
            }
            catch (Exception exx)
            {
                // no problem if loading is not possible, then used defaults
                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 166, iSl.physNum + 1, 0, 0, 0d, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC10C, " + exx.Message + " (" +
                  (iSl.name == null ? "Unknown device" : iSl.name) + ")");
            }
        }

        /// <summary>
        /// The four wrappers differ only in their title, which is the warning or error text plus
        /// "!", and in their buttons. All pass a null owner and make the first button the default.
        /// Their signature fits MBoxDelegateResult, which lets the handlers above run them through
        /// callForm.Invoke.
        /// </summary>
        private VELRETORDialogResult MessageBoxWarningYesNo(string iMessageText)
        {
            return TelmeDor.VELRETORMessageBox.Show(null, iMessageText, TelmeDor.CommonText.TextWarning + "!", TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
        }
        private VELRETORDialogResult MessageBoxWarningOk(string iMessageText)
        {
            return TelmeDor.VELRETORMessageBox.Show(null, iMessageText, TelmeDor.CommonText.TextWarning + "!", TelmeDor.VELRETORMessageBoxButtons.OK, TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
        }
        private VELRETORDialogResult MessageBoxErrorYesNo(string iMessageText)
        {
            return TelmeDor.VELRETORMessageBox.Show(null, iMessageText, TelmeDor.CommonText.TextError + "!", TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Error, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
        }
        private VELRETORDialogResult MessageBoxErrorOk(string iMessageText)
        {
            return TelmeDor.VELRETORMessageBox.Show(null, iMessageText, TelmeDor.CommonText.TextError + "!", TelmeDor.VELRETORMessageBoxButtons.OK, TelmeDor.VELRETORMessageBoxIcon.Error, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
        }
        public static void LogUnknownXmlNodeName(string fileName, string unknownNodeName)
        {
            // Logs with fixed numeric arguments and the error code 0xC16A. It passes 0 where
            // FillSoEParamGroups passes the slave's physNum + 1.
            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 166, 0, 0, 0, 0d, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC16A, Xml file unknown node error: " + unknownNodeName + " (" + fileName + ")");
        }

        public static void xmlRead_NameType(XmlReader xmlReader, ref tNameType xmlNameType)
        {
            // attrLCID stays null when the element has no LcId attribute. The text is then stored
            // under key -1.
            string attrLCID = null;
            string strElement = null;

            // read Elements of actual node
            if (xmlReader.AttributeCount > 0 && xmlReader.MoveToAttribute("LcId"))
                attrLCID = xmlReader.Value;
            // After MoveToAttribute the reader sits on an attribute. MoveToContent moves it back
            // to the owning element so that ReadElementContentAsString can read the text and move
            // past the end tag.
            xmlReader.MoveToContent();
            strElement = xmlReader.ReadElementContentAsString();

            // add to xmlNameTyp
            if (xmlNameType == null)
                xmlNameType = new tNameType();

            // A non-numeric LcId makes Convert.ToInt32 throw, and the text is then dropped without
            // any message.
            try
            {
                if (attrLCID == null)
                    xmlNameType.Add(-1, strElement);
                else
                    xmlNameType.Add(Convert.ToInt32(attrLCID), strElement);
            }
            catch { }
        }

        private static void xmlRead_InitCmd(XmlReader xmlReader, ref List<tInitCmd> xmlInitCmdList)
        {
        }
        private void EsisSetData(Slave sl)
        {
            // Outputs and inputs take their logical addresses from separate starting values. Each
            // FMMU gets the start of its own range.
            uint logiStartOut = 0x1000000;
            uint logiStartIn = 0x2000000;

            string esisBmpHex = "424DE6000000000000007600000028000000100000000E000000010004000000000070000000000000000000000000000000"
              + "000000000000000000008000008000000080800080000000800080008080000080808000C0C0C0000000FF0000FF000000FFFF00FF000000FF00FF00FFFF0000"
              + "FFFFFF00FF00088088088000FF0F2882882882F0FF0F2882882882F0FFFF2222222222FFFFFF2222222222FFFFFF2200022222FFFFFF2200022222FFFFFF2200"
              + "022222FFFFFF2222222222FFFFFF2222222222FFFFFF2222200022FFFFFF2222200022FFFFFF2222200022FFFFFF2222222222FF";

            // The existing FMMUs are cleared first, so the slave gets exactly the Outputs and
            // Inputs layout built below.
            sl.fmmu.Clear();
            sl.name = ZentaDex_Resource.ESIS;
            sl.xmlDeviceType = "ESIS";

            sl.phys = DevPhys.MII;
            // sl.bmp receives the index of the first of the three image-list variants that
            // convBmap(string) adds.
            sl.bmp = convBmap(esisBmpHex);
            sl.type = SlType.BBOX;

            // Create Outputs
            sl.fmmu.Add(new FMMU("Outputs"));
            FMMU fm = sl.fmmu[0];
            fm.sm.Add(new SM("Outputs", 0x1c00, 0x02));
            SM sm = fm.sm[0];
            sm.controlByte = 0x44;
            sm.chEnable = 1;
            sm.bshift = 0;
            sm.length = 32;

            sm.pdos.Add(new PDO(false, "Outputs", 0));
            PDO pd = sm.pdos[0];
            pd.index = 0x1A01;
            pd.sm = 0x02;

            // The 0x20 passed to the Entry and the FMMU length of 4 below both describe one UDINT,
            // which is 32 bits or 4 bytes.
            pd.entries.Add(new Entry("Control", 0, 0, 0x20, SlType.BBOX));
            Entry en = pd.entries[0];
            en.bshift = 0;
            en.dataType = "UDINT";
            en.index = 0x3101;
            en.subindex = 0x01;
            fm.physStartAddr = sm.physStartAddr;
            fm.length = 4;
            // With physical and logical start bits at 0 and an end bit of 7, the mapping covers
            // whole bytes.
            fm.logicalEndBit = 7;
            fm.chEnable = 1;
            fm.readWriteEnable = 0x02;
            fm.logicalAddr = logiStartOut;
            logiStartOut += fm.length;
            fm.logicalStartBit = 0;
            fm.physStartBit = 0;

            // Create Inputs
            if (sl.fmmu.Count <= 2 || sl.fmmu[1] == null)
                sl.fmmu.Add(new FMMU("Inputs"));
            // fm and sm are reused for the input side, so everything from here on sets the Inputs
            // FMMU and its SM.
            fm = sl.fmmu[1];
            fm.sm.Add(new SM("Inputs", 0x1D00, 0x03));
            sm = fm.sm[0];
            sm.controlByte = 0x00;
            sm.chEnable = 1;
            sm.bshift = 0;
            sm.length = 32;

            sm.pdos.Add(new PDO(false, "Inputs", 0));
            PDO pd2 = sm.pdos[0];
            pd2.index = 0x1600;
            pd2.sm = 0x03;

            pd2.entries.Add(new Entry("Status", 0, 0, 0x20, SlType.BBOX));
            Entry en2 = pd2.entries[0];
            en2.bshift = 0;
            en2.dataType = "UDINT";
            en2.index = 0x3001;
            en2.subindex = 0x01;
            fm.physStartAddr = sm.physStartAddr;
            fm.length = 4;
            fm.logicalEndBit = 7;
            fm.chEnable = 1;
            fm.readWriteEnable = 0x01;
            fm.logicalAddr = logiStartIn;
            logiStartIn += fm.length;
            fm.logicalStartBit = 0;
            fm.physStartBit = 0;

            // The slave is marked configured, and its current physNum is recorded in savedPhysNum.
            sl.conf = true;
            sl.savedPhysNum = sl.physNum;
        }

        /// <summary>
        /// class to put default variables into EtherCatInfo
        /// </summary>
        private void xmlVarToDefault_EtherCATInfo()
        {
            // EtherCATInfo (nur bei einzelnen Dateien belegt)
            xmlInfoReferenceList = null;
            // The vendor name is reset to an empty tNameType. The device name in
            // xmlVarToDefault_Device is reset to null instead, which is why the error handlers
            // test xmlDeviceNameType for null before reading its text.
            xmlVendorId = 0;
            xmlVendorImage = "";
            xmlVendorNameType = new tNameType();
            xmlFileVersion = null;
        }

        /// <summary>
        /// class to put default variables into Device
        /// </summary>
        private void xmlVarToDefault_Device()
        {
            // The profile-derived lists, the dictionary and xmlTimeOuts become null, so no values
            // from the previous device carry over.
            xmlDeviceNameType = null;
            xmlDeviceType = "";

            xmlDeviceModulePdoGroup = 0;

            xmlUseLrdLwr = false;

            xmlCheckProductCode = "";
            xmlCheckRevisionNo = "";
            xmlCheckSerialNo = "";

            xmlImageDataBmp = "";

            // Left null here. xmlVarToDefault_Timeouts or xmlVarToDefault_MBTimeouts creates it
            // later.
            xmlTimeOuts = null;

            xmlDeviceGroupType = "";

            // Inhalte aus Profiles, wenn ein Profile gelesen wurde, sonst nur durchreichen
            xmlProfileList = null;
            xmlDictionary = null;
            xmlFMMUList = null;
            xmlSmList = null;
            xmlSuList = null;
            xmlPDOList = null;
            xmlDeviceSlots = null;

            //Eeprom (erstmal nur bei einer Datei belegt)
            xmlEepromBootStrap = "";

            //weitere Inhalte von Profiles, die Durchgereicht werden als Liste
            //Mailbox
            xmlPreserveData = false;

            //EepromCategory
            xmlEepromCategoryList = null;

            //InitCmds, die in einem weiteren Profile oder Datei mitgelesen als Liste
            xmlInitCmdFrameTypeList = null;
            xmlInitCmdProtocolList = null;
            xmlInitCmdCommentList = null;
            xmlInitCmdHeaderList = null;
            xmlInitCmdDataList = null;

            //DC (durchgereicht)
            xmlDcOptList = null;

            // Mailbox protocols start at 0, meaning no flags are set.
            xmlMbxProtocols = 0;
        }

        /// <summary>
        /// class to put default variables into DCOpModeDescription
        /// </summary>
        private void xmlVarToDefault_DCOpMode()
        {
            xmlDcOpModeName = "";
            xmlDcOpModeDescription = "";

            xmlDcOpModeAssignAct = 0;

            xmlDcOpModeCycle0 = 0;
            xmlDcOpModeShift0 = 0;
            xmlDcOpModeCycle1 = 0;
            xmlDcOpModeShift1 = 0;

            // Each factor starts at 1 and its matching Spec flag starts false.
            xmlDcOpModeCycle0Factor = 0x01;
            xmlDcCycle0FactorSpec = false;

            xmlDcOpModeShift0Factor = 0x01;
            xmlDcShift0FactorSpec = false;

            xmlDcOpModeShift0Input = false;

            xmlDcOpModeShift0OutputDelay = 0;
            xmlDcOpModeShift0InputDelay = 0;

            xmlDcOpModeCycle1Factor = 0x01;
            xmlDcCycle1FactorSpec = false;

            xmlDcOpModeShift1Factor = 0x01;
            xmlDcShift1FactorSpec = false;

            xmlDcOpModeShift1Input = false;

            xmlDcOpModeShift1OutputDelay = 0;
            xmlDcOpModeShift1InputDelay = 0;
        }

        /// <summary>
        /// class to put default variables into TimeOuts
        /// </summary>
        private void xmlVarToDefault_Timeouts()
        {
            // Always replaces xmlTimeOuts with a fresh TimeOuts, throwing away values read
            // earlier.
            xmlTimeOuts = new TimeOuts();
        }

        /// <summary>
        /// class to put default variables into TimeOuts (that MB-Timeout values which are not overwritten will keep the default value)
        /// </summary>
        private void xmlVarToDefault_MBTimeouts()
        {
            // Creates xmlTimeOuts only when there is none yet, so values read earlier are kept.
            if (xmlTimeOuts == null)
                xmlTimeOuts = new TimeOuts();
        }

        /// <summary>
        /// class to put default variables into DC
        /// </summary>
        private void xmlVarToDefault_DC()
        {
            // Clears the DC option list and sets every DC numeric field to 0.
            xmlDcOptList = null;
            xmlDCUnknownFRMW = 0;
            xmlDCUnknown64 = 0;
            xmlDCExtRefClock = 0;
            xmlDCPotRefClock = 0;
            xmlDCTimeLoopOnly = 0;
        }

        /// <summary>
        /// class to put default variables into Info
        /// </summary>
        private void xmlVarToDefault_Info()
        {
            // Resets the Info fields: numbers to 0, flags to false.
            xmlEbusCurrent = 0;
            xmlStartToSafeopNoSync = false;

            xmlIdentAdo = 0;
            xmlIdentReg134 = false;
        }

        /// <summary>
        /// class to put default variables into Eeprom
        /// </summary>
        private void xmlVarToDefault_Eeprom()
        {
            // The EEPROM size resets to -1, not 0, and the bootstrap and config strings reset to
            // empty.
            xmlEepromByteSize = -1;
            xmlEepromBootStrap = "";
            xmlEepromConfigData = "";
            xmlPreserveData = false;
        }

        /// <summary>
        /// class to put default variables into Eeprom
        /// </summary>
        private void xmlVarToDefault_EepromCategory()
        {
            xmlEepromCategoryNo = 0;
            xmlEepromCategoryData = null;
        }

        /// <summary>
        /// class to put default variables into ESC
        /// </summary>
        private void xmlVarToDefault_ESC()
        {
            // The ESC register values reset to -1, not 0.
            xmlESCReg0108 = -1;
            xmlESCReg0400 = -1;
            xmlESCReg0410 = -1;
            xmlESCReg0420 = -1;
        }

        /// <summary>
        /// class to put default variables into Vendor
        /// </summary>
        private void xmlVarToDefault_Vendor()
        {
        }

        /// <summary>
        /// class to put default variables into NameType
        /// </summary>
        private void xmlVarToDefault_NameType()
        {
        }

        /// <summary>
        /// class to put default variables into SM
        /// </summary>
        private void xmlVarToDefault_SM()
        {
            // Resets the SM fields. Strings become empty, numbers 0 and flags false.
            xmlSmName = "";
            xmlSmMinSize = 0;
            xmlSmMaxSize = 0;
            xmlSmDefSize = 0;
            xmlSmStartAddr = 0;
            xmlSmCtrlByte = 0;
            xmlSmEnable = "";
            xmlSmVirtual = false;
            xmlSmOpOnly = false;
        }

        /// <summary>
        /// class to put default variables into SU
        /// </summary>
        private void xmlVarToDefault_SU()
        {
            // Resets the SU name and all four of its flags.
            xmlSuName = "";
            xmlSuSeparateSu = false;
            xmlSuSeparateFrame = false;
            xmlSuDependOnInputState = false;
            xmlSuFrameRepeatSupport = false;
        }

        /// <summary>
        /// class to put default variables into FMMU
        /// </summary>
        private void xmlVarToDefault_FMMU()
        {
            // The FMMU's SM and SU references reset to -1. The FMMU itself becomes null and its
            // name empty.
            xmlFMMU = null;
            xmlFMMUSm = -1;
            xmlFMMUSu = -1;
            xmlFMMUname = "";
        }

        /// <summary>
        /// class to put default variables into Pdo
        /// </summary>
        private void xmlVarToDefault_RxPDO()
        {
            // Drops the entry list. The next PDO read starts with no entries from the previous
            // one.
            xmlEntryList = null;
            xmlRxPdoFixed = false;
            xmlRxPdoMandatory = false;
            // The default SM resets to -1, not 0.
            xmlRxPdoDefaultSm = -1;
            xmlRxPdoVirtual = false;
            xmlRxPdoOverWrittenByModule = false;
            xmlTRxPdoSRA_Parameter = false;

            xmlTRxPdoSafetyPdoType = null;
            xmlTRxPdoSafetyConnNumber = 0;

            xmlPdoDependOnSlot = false;
            xmlPdoDependOnSlotGroup = false;
            xmlRxPdoIndex = 0;
            // The PDO name gets a new empty tNameType, so names read for the previous PDO are not
            // kept.
            xmlRxPdoNameType = new tNameType();

            // The excluded-PDO, excluded-SM and excluded-slot lists all reset to null.
            xmlRxPdoExludedPDOList = null;
            xmlRxPdoExludedSMList = null;
            xmlTRxPdoExcludedSlotList = null;
            xmlTRxPdoExcludedSlotList = null;
        }
    }
}
