/*
 * Parses exported drive parameter text files into parameter objects, and loads a binary parameter
 * file into parameters plus startup mailbox requests. Both text readers are line-driven state
 * machines over ImportFileReadStates: they find the version tag, collect the info block and seek
 * the parameter list. They then loop through SeekIDNStart, StartReadIdn, ReadSetVal and SeekIDNEnd
 * for each parameter until the closing list tag. TextFileOpen_Legacy reads the Drive* tag layout
 * up to version 1.1 and gathers startup lists from each parameter. TextFileOpen reads the Device*
 * layout up to 2.01, with an optional comment block and init commands after the parameters. Both
 * return an empty string on success and an error text otherwise.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Data;
using System.Linq;

using TelmeDor;
using CalraDor;
using AlnoTo;
using static AlnoTo.Direct.EtherCAT.MailBox;

namespace JALDERIO.ECAT
{
    public partial class ConfigurationView : UserControl
    {
        #region ECAT
        //reading text file
        public static string TextFileOpen_Legacy(string configFile,
            ref List<string> errList, ref List<string> fileInfo,
            ref double fileVersion, ref List<tSoEParam> paramListArg,
            ref SortedList<ushort, configParamInfo> paramAuxArg,
            ref List<ushort> startupPreOpArg, ref List<ushort> startupSafeOpArg)
        {
            // rows counts every line read and is used only for the row number in error texts.
            int rows = 0;
            int int_AT = 0;
            string readRow = "";
            string IDNAct = "";
            ushort IDNVAL = 0;

            float fileVersion_actual = 0;
            bool endOfText = false;
            ImportFileReadStates readAct = ImportFileReadStates.ReadFileInfo;

            // acParam and acParamAux are replaced for each parameter in ReadSetVal; these first
            // instances serve only until then.
            tSoEParam acParam = new tSoEParam(IDNVAL);
            configParamInfo acParamAux = new configParamInfo();
            //actual parameter info
            uint actualAttr = 0;
            // errSetValue is true while the attribute parsed; false marks an attribute parse
            // failure for the current parameter.
            bool errSetValue = true;
            //actual parameter name
            //actual parameter attributes
            string attrTxt = null;
            string attrVal = null;

            // errList and fileInfo are replaced at once, so callers lose their earlier contents
            // even when parsing fails. The other ref outputs are assigned only after a complete
            // pass.
            errList = new List<string>();
            fileInfo = new List<string>();
            int readindex = 0;

            List<tSoEParam> paramList = new List<tSoEParam>();
            SortedList<ushort, configParamInfo> paramAux = new SortedList<ushort, configParamInfo>();

            // The startup lists are keyed by the startup number from the file and hold the IDN.
            // The output lists therefore come out ordered by that number, not by file order.
            SortedList<ushort, ushort> StartupPreOp = new SortedList<ushort, ushort>();
            SortedList<ushort, ushort> StartupSafeOp = new SortedList<ushort, ushort>();

            try
            {
                // Any exception not handled inside a state ends in the generic unexpected-end
                // message with the current row count. This includes the NullReferenceException
                // from trimming a null ReadLine result at end of file.
                using (NCTFileStream ins = new NCTFileStream(configFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (StreamReader txtFile = new StreamReader(ins))
                    {
                        while (!endOfText)
                        {
                            switch (readAct)
                            {
                                // Lines are skipped until one equals the version tag exactly, with
                                // no trimming. A missing tag reaches end of file and reports the
                                // row count.
                                case ImportFileReadStates.ReadFileInfo:
                                    //keep seeking = searching for thr version info tag "<DriveParamFileVersion>"
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while ((readRow != "<DriveParamFileVersion>") && (readRow != null));
                                    //whether eof has been reached = file is corrupt 
                                    if (readRow == null)
                                        return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + rows.ToString();

                                    //seek for the version number
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while (readRow.Trim() == "");

                                    //check file version 
                                    try
                                    {
                                        //file versions must be permited in Europe and the USA ...
                                        readRow = readRow.Replace(",", ".");
                                        // Commas become dots, and the text after the first colon
                                        // is parsed with a fresh NumberFormatInfo, whose decimal
                                        // separator is a dot: "Version: 1,05" gives 1.05. Without
                                        // a colon the whole line is parsed. Unparseable text or a
                                        // version above 1.1 is rejected.
                                        fileVersion_actual = Convert.ToSingle(readRow.Substring(readRow.IndexOf(":") + 1).Trim(),
                                            (new System.Globalization.NumberFormatInfo()));

                                        // maximum permited version of File
                                        if (fileVersion_actual > 1.1f)
                                            return ZentaDex_Resource.SOE_ERR_WRONGIMPORTFILEVERSION;
                                    }
                                    catch
                                    {
                                        return ZentaDex_Resource.SOE_ERR_WRONGIMPORTFILEVERSION;
                                    }
                                    //again finish or the next
                                    readAct = ImportFileReadStates.ReadDriveInfo;
                                    break;

                                case ImportFileReadStates.ReadDriveInfo:
                                    //keep seeking = searching for the drive info tag "<DriveInfo>"
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while ((readRow != null) && (readRow.Trim() != "<DriveInfo>"));
                                    //whether eof has been reached = file is corrupt 
                                    if (readRow == null)
                                        return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + rows.ToString();

                                    //seek for '</DriveInfo>'
                                    List<string> listFIleInfo = new List<string>();
                                    // fileVersion is written only once this state is reached, so a
                                    // version error leaves the caller's value unchanged.
                                    fileVersion = fileVersion_actual;
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                        listFIleInfo.Add(readRow.Trim());
                                    } while ((readRow.Trim() != "</DriveInfo>") && (readRow != null));
                                    //whether eof has been reached = file is corrupt 
                                    if (readRow == null)
                                        return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + rows.ToString();

                                    if (fileInfo == null)
                                        fileInfo = new List<string>();

                                    // The collected lines include the closing tag, and the loop to
                                    // Count - 1 drops it: A, B, </DriveInfo> yields A and B.
                                    for (int i = 0; i < listFIleInfo.Count - 1; i++)
                                        fileInfo.Add(listFIleInfo[i]);

                                    //again finish or the next
                                    readAct = ImportFileReadStates.ReadDriveParam;
                                    break;

                                // Seeks the <DriveParams> line; surrounding blanks are ignored
                                // here, unlike for the version tag.
                                case ImportFileReadStates.ReadDriveParam:
                                    //keep seeking = searching for the parameter list tag "<DriveParams>"
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while ((readRow.Trim() != "<DriveParams>"));
                                    //again finish or the next
                                    readAct = ImportFileReadStates.SeekIDNStart;
                                    break;

                                // readRow still holds the opening tag found by SeekIDNStart.
                                // Trimming brackets, tabs and spaces gives the IDN text, which
                                // must pass tIDN.ChkVal. IDNVAL keeps the number, and IDNAct keeps
                                // the text for the closing-tag match in SeekIDNEnd.
                                case ImportFileReadStates.StartReadIdn:
                                    //parameter name
                                    if (readRow.Trim().StartsWith("<") && readRow.Trim().EndsWith(">"))
                                    {

                                        try
                                        {
                                            char[] removeChars = { '<', '>', '\t', ' ' };
                                            IDNAct = readRow.Trim(removeChars);
                                            if (tIDN.ChkVal(IDNAct))
                                            {
                                                IDNVAL = tIDN.ConvNum(IDNAct);
                                            }
                                            else
                                            {
                                                throw new FormatException();
                                            }
                                        }
                                        catch
                                        {
                                            return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + rows.ToString() + " (" + readRow + ")";
                                        }
                                    }
                                    else
                                    {
                                        return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + rows.ToString();
                                    }

                                    readindex++;
                                    // The line right after the tag is taken as the name line. The
                                    // reads below are positional, so an added or missing line
                                    // shifts what is taken as the attribute.
                                    attrTxt = txtFile.ReadLine();
                                    rows++;
                                    // Before 1.1, six lines lie between the name and the attribute
                                    // line and one follows it; no startup entry is read.
                                    if (fileVersion_actual < 1.1f)
                                    {
                                        txtFile.ReadLine();
                                        rows++;
                                        txtFile.ReadLine();
                                        rows++;
                                        txtFile.ReadLine();
                                        rows++;
                                        txtFile.ReadLine();
                                        rows++;
                                        txtFile.ReadLine();
                                        rows++;
                                        txtFile.ReadLine();
                                        rows++;
                                        attrVal = txtFile.ReadLine();
                                        rows++;
                                        txtFile.ReadLine();
                                        rows++;
                                        //seek set value = skip the lines with not importable data
                                        do
                                        {
                                            rows++;
                                            readRow = txtFile.ReadLine();
                                        } while (readRow.Trim() != "<SetValue>");

                                        readAct = ImportFileReadStates.ReadSetVal;
                                    }
                                    else
                                    {
                                        //seek startup list = skip the lines with not importable data
                                        do
                                        {
                                            rows++;
                                            readRow = txtFile.ReadLine();
                                        } while (readRow.IndexOf("Startup list") == -1 && readRow.IndexOf("<") == -1);

                                        if (readRow.IndexOf("<") != -1)
                                        {
                                            return "Missing 'startup': " + IDNAct;
                                        }

                                        //process Startup list
                                        if (readRow.IndexOf("-") == -1)
                                        {
                                            if (readRow.ToUpper().IndexOf("SAFEOP") != -1)
                                            {
                                                try
                                                {
                                                    string tmpIndx = readRow.Substring(readRow.IndexOf("#") + 1).Trim();
                                                    if (!StartupSafeOp.ContainsValue(IDNVAL))
                                                    {
                                                        StartupSafeOp.Add(Convert.ToUInt16(tmpIndx), IDNVAL);
                                                    }
                                                    else
                                                    {
                                                        return ZentaDex_Resource.SOE_ERR_UNEXPENDOFFILEORLINE + " " + rows.ToString() + "\n(Wrong or duplicated startup number or state: " + IDNAct + ")";
                                                    }
                                                }
                                                catch
                                                {
                                                    return ZentaDex_Resource.SOE_ERR_UNEXPENDOFFILEORLINE + " " + rows.ToString() + "\n(Wrong or duplicated startup number or state: " + IDNAct + ")";
                                                }
                                            }
                                            else
                                            {
                                                if (readRow.ToUpper().IndexOf("PREOP") != -1)
                                                {
                                                    try
                                                    {
                                                        string tmpIndx = readRow.Substring(readRow.IndexOf("#") + 1).Trim();
                                                        if (!StartupPreOp.ContainsValue(IDNVAL))
                                                        {
                                                            StartupPreOp.Add(Convert.ToUInt16(tmpIndx), IDNVAL);
                                                        }
                                                        else
                                                        {
                                                            return ZentaDex_Resource.SOE_ERR_UNEXPENDOFFILEORLINE + " " + rows.ToString() + "\n(Wrong or duplicated startup number or state: " + IDNAct + ")";
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        return ZentaDex_Resource.SOE_ERR_UNEXPENDOFFILEORLINE + " " + rows.ToString() + "\n(Wrong or duplicated startup number or state: " + IDNAct + ")";
                                                    }
                                                }
                                                else
                                                {
                                                    return ZentaDex_Resource.SOE_ERR_UNEXPENDOFFILEORLINE + " " + rows.ToString() + "\n(Wrong or duplicated startup number or state: " + IDNAct + ")";
                                                }
                                            }
                                        }
                                        // Two lines after the startup line are skipped, the third
                                        // is the attribute line, and one more is skipped before
                                        // <SetValue> is sought.
                                        txtFile.ReadLine();
                                        rows++;
                                        txtFile.ReadLine();
                                        rows++;
                                        attrVal = txtFile.ReadLine();
                                        rows++;
                                        txtFile.ReadLine();
                                        rows++;
                                        //seek set value = skip the lines with not importable data
                                        do
                                        {
                                            rows++;
                                            readRow = txtFile.ReadLine();
                                        } while (readRow.Trim() != "<SetValue>");

                                        readAct = ImportFileReadStates.ReadSetVal;
                                    }
                                    // StartReadIdn always leaves for ReadSetVal or returns, so
                                    // every opened parameter reaches the value state.
                                    break;

                                case ImportFileReadStates.ReadSetVal:
                                    try
                                    {
                                        //reinicializate all parameter list 
                                        acParam = new tSoEParam(IDNVAL);
                                        acParamAux = new configParamInfo();
                                        actualAttr = 0;
                                        errSetValue = true;

                                        acParamAux.ModifiedImport = false;
                                        acParamAux.ErrorImport = false;

                                        // get param name
                                        try
                                        {
                                            // The name after the colon is encoded in code page 437
                                            // behind a four-byte header with the length in bytes 0
                                            // and 2: "Speed" becomes 05 00 05 00 followed by its
                                            // five bytes. Any failure here is ignored, and SetName
                                            // is then skipped.
                                            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(437);

                                            attrTxt = attrTxt.Substring(attrTxt.IndexOf(":") + 1).Trim();


                                            byte[] tmp_Name = encoding.GetBytes(attrTxt);

                                            byte[] tmp_Name2 = new byte[attrTxt.Length + 4];
                                            tmp_Name2[0] = (byte)attrTxt.Length;
                                            tmp_Name2[1] = 0;
                                            tmp_Name2[2] = (byte)attrTxt.Length;
                                            tmp_Name2[3] = 0;
                                            Array.Copy(tmp_Name, 0, tmp_Name2, 4, attrTxt.Length);

                                            acParam.SetName(tmp_Name2, 0, ref int_AT);
                                        }
                                        catch
                                        {
                                        }

                                        // Files before 1.05 may store the attribute with reversed
                                        // byte pairs. When the fourth hex digit after the 'x' is
                                        // 0, the four two-digit groups are written in reverse
                                        // order, so 0x12305678 becomes " 0x78563012".
                                        if (fileVersion_actual < 1.05f)
                                        {
                                            int offset = attrVal.IndexOf('x') + 1;
                                            if (attrVal.Substring(offset + 3, 1) == "0")
                                                attrVal = " 0x" + attrVal.Substring(offset + 6, 2)
                                                    + attrVal.Substring(offset + 4, 2) + attrVal.Substring(offset + 2, 2)
                                                    + attrVal.Substring(offset, 2);
                                        }
                                        // get attr
                                        try
                                        {
                                            // Hex parsing starts three characters after the first
                                            // space, skipping the space and "0x": for "
                                            // 0x78563012" it starts at index 3. A failure marks
                                            // errSetValue false; the value block is still read,
                                            // but the parameter is rejected.
                                            actualAttr =
                                            Convert.ToUInt32(attrVal.Substring(attrVal.IndexOf(' ') + 3), 16);
                                        }
                                        catch
                                        {
                                            errSetValue = false;
                                            errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x0029 (Attribute error: " + IDNAct + ")");
                                        }
                                        //get value
                                        readRow = "";
                                        List<string> listParamData = new List<string>();
                                        try
                                        {
                                            do
                                            {
                                                readRow = readRow.Replace(",", ".");
                                                // remove empty lines
                                                if (readRow.Trim() != "")
                                                    listParamData.Add(readRow.Trim());

                                                rows++;
                                                readRow = txtFile.ReadLine();
                                            } while (readRow.Trim() != "</SetValue>");
                                        }
                                        catch
                                        {
                                            return ZentaDex_Resource.SOE_ERR_UNEXPENDOFFILE;
                                        }

                                        if (errSetValue && acParam.SetAttr(BitConverter.GetBytes(actualAttr), 0, ref int_AT))
                                        {
                                            // Data lengths up to 4 take only the first value line
                                            // into a fixed-size tData. Longer lengths take all
                                            // lines, and their list may be empty. A short
                                            // parameter without any value line, or a failed
                                            // attribute, is stored as null with ModifiedImport and
                                            // ErrorImport set.
                                            if (listParamData.Count > 0
                                                || (listParamData.Count == 0 && (int)acParam.Attr.DataLen > 4))
                                            {
                                                acParamAux.ModifiedImport = true;
                                                if ((int)acParam.Attr.DataLen <= 4)
                                                {
                                                    tData tmpValData = new tData(new byte[acParam.Attr.DataObjectLen], acParam.Attr.DataObjectLen, UInt16.MaxValue);
                                                    acParamAux.ErrorImport = !tmpValData.SetData(listParamData[0], acParam.Attr);
                                                    acParam.Value = acParamAux.ErrorImport ? null : tmpValData;
                                                }
                                                else
                                                {
                                                    tData tmpValData = new tData(new byte[acParam.Attr.DataObjectLen], 0, UInt16.MaxValue);
                                                    acParamAux.ErrorImport = !tmpValData.SetData(listParamData, acParam.Attr);
                                                    acParam.Value = acParamAux.ErrorImport ? null : tmpValData;
                                                }
                                            }
                                            else
                                            {
                                                acParamAux.ModifiedImport = true;
                                                acParamAux.ErrorImport = true;
                                                acParam = null;
                                                errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + "(No value: " + IDNAct + ")");
                                            }
                                        }
                                        else
                                        {
                                            acParamAux.ModifiedImport = true;
                                            acParamAux.ErrorImport = true;
                                            acParam = null;
                                        }

                                        // A SetData failure leaves Value null and adds the 0x002A
                                        // message.
                                        if (acParamAux.ErrorImport)
                                            errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x002A (Value error: " + IDNAct + ")");
                                        try
                                        {
                                            // Rejected parameters are still added as null entries.
                                            // paramList.Add runs first, so a repeated IDN, which
                                            // makes paramAux.Add throw, stays in paramList without
                                            // replacing the earlier aux entry, and 0x002B is
                                            // logged.
                                            paramList.Add(acParam);
                                            paramAux.Add(IDNVAL, acParamAux);
                                        }
                                        catch
                                        {
                                            errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x002B (" + IDNAct + ")");
                                        }
                                    }
                                    catch
                                    {
                                        // Any other exception in this state is logged as 0x0014,
                                        // and reading continues with the next parameter.
                                        errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x0014  (General error: " + IDNAct + ")");
                                    }
                                    readAct = ImportFileReadStates.SeekIDNEnd;
                                    break;

                                #region seek idn start/end, stop idn readings
                                // seek the next parameter or close indn tag
                                case ImportFileReadStates.SeekIDNStart:
                                    //keep seeking for the start tag = <P-.. or <S-..
                                    do
                                    {
                                        // Skips blank lines, then checks one line. A tag starting
                                        // "<P-" or "<S-" and ending in ">" opens a parameter,
                                        // "</DriveParams>" ends the list, and any other line is
                                        // passed over on the next loop.
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while (readRow.Trim() == "");
                                    //whether there is a tag = parameter start?
                                    if (readRow.Trim().StartsWith("<P-") || readRow.Trim().StartsWith("<S-"))
                                    {
                                        if (readRow.Trim().EndsWith(">"))
                                            //again goto anther state 
                                            readAct = ImportFileReadStates.StartReadIdn;
                                    }
                                    if (readRow.Trim() == "</DriveParams>")
                                    {
                                        //again goto anther state 
                                        readAct = ImportFileReadStates.StopReadIdn;
                                    }
                                    break;

                                case ImportFileReadStates.SeekIDNEnd:
                                    //keep seeking for the end tag = </P-..>
                                    do
                                    {
                                        // Stays in this state line by line until the closing tag
                                        // for IDNAct appears; end of file before that leads to the
                                        // outer catch.
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while (readRow.Trim() == "");
                                    //whether there is a tag = param end
                                    if (readRow.Trim() == "</" + IDNAct + ">")
                                        //again goto anther state 
                                        readAct = ImportFileReadStates.SeekIDNStart;
                                    break;
                                case ImportFileReadStates.StopReadIdn:
                                    // endOfText only stops the loop; the outputs are copied after
                                    // the streams are closed.
                                    endOfText = true;
                                    break;
                                    #endregion
                            } //switch
                        } //while
                    } //using StreamReader
                } //using filestream

                // The outputs are assigned only here, after a complete pass; the startup lists are
                // flattened to IDNs in ascending startup-number order.
                paramListArg = paramList;
                paramAuxArg = paramAux;
                startupPreOpArg = new List<ushort>();
                foreach (KeyValuePair<ushort, ushort> kvp in StartupPreOp)
                {
                    startupPreOpArg.Add(kvp.Value);
                }
                startupSafeOpArg = new List<ushort>();
                foreach (KeyValuePair<ushort, ushort> kvp in StartupSafeOp)
                {
                    startupSafeOpArg.Add(kvp.Value);
                }
            }
            catch
            {
                // Any exception that escaped a state ends here, and the ref outputs other than
                // errList and fileInfo keep the caller's values.
                return ZentaDex_Resource.SOE_ERR_UNEXPENDOFFILEORLINE + " " + rows.ToString();
            }
            return "";

        }

        /// <summary>
        /// Reads the Device* layout up to version 2.01 with the same state loop as the legacy
        /// reader. Unlike it, an attribute error or a general parameter error aborts the import.
        /// Parameters without a usable value are filtered out at the end, and the init-command
        /// section after &lt;/DeviceParams&gt; is read from the same stream.
        /// </summary>
        public static string TextFileOpen(string configFile,
            ref List<string> errList, ref List<string> fileInfo, ref List<string> fileComment,
            out double fileVersion, out List<tSoEParam> oParList, 
            out List<MBDataHeader> oHeaders, out List<byte[]> oDatas)
        {
            int rows = 0;
            int int_AT = 0;
            string readRow = "";
            string IDNAct = "";
            ushort IDNVAL = 0;

            float fileVersion_actual = 0;
            bool endOfText = false;
            tSoEParam acParam = new tSoEParam(IDNVAL);
            //actual parameter info
            uint actualAttr = 0;
            bool actDataModified = false;
            //actual parameter name
            string attrTxt = null;
            //actual parameter attributes
            string attrVal = null;

            // szIDN receives the error text from the init-command reader; empty means success.
            string szIDN = "";

            List<tSoEParam> paramList = new List<tSoEParam>();
            List<byte[]> listDatas = new List<byte[]>();
            List<MBDataHeader> listHeaders = new List<MBDataHeader>();

            ImportFileReadStates readAct = ImportFileReadStates.ReadFileInfo;

            errList = new List<string>();
            fileInfo = new List<string>();
            fileComment = new List<string>();

            // Out parameters must be assigned before any return, hence these null and zero
            // defaults, which the caller sees on every early error.
            oParList = null;
            oHeaders = null;
            oDatas = null;
            fileVersion = 0;

            try
            {

                using (NCTFileStream ins = new NCTFileStream(configFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (StreamReader txtFile = new StreamReader(ins))
                    {
                        while (!endOfText)
                        {
                            switch (readAct)
                            {
                                case ImportFileReadStates.ReadFileInfo:
                                    //keep seeking = searching for thr version info tag "<DeviceParamFileVersion>"
                                    do
                                    {
                                        // Skips lines until one equals "<DeviceParamFileVersion>"
                                        // exactly; end of file returns the row count.
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while ((readRow != "<DeviceParamFileVersion>") && (readRow != null));
                                    //whether eof has been reached = file is corrupt 
                                    if (readRow == null)
                                        return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + rows.ToString();

                                    //seek for the version number
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while (readRow.Trim() == "");

                                    //check file version 
                                    try
                                    {
                                        //file versions must be permited in Europe and the USA ...
                                        readRow = readRow.Replace(",", ".");
                                        // Same version parsing as the legacy reader with an upper
                                        // bound of 2.01: "2,01" passes and "2.1" is rejected.
                                        fileVersion_actual = Convert.ToSingle(readRow.Substring(readRow.IndexOf(":") + 1).Trim(),
                                            (new System.Globalization.NumberFormatInfo()));

                                        // maximum permited version of File
                                        if (fileVersion_actual > 2.01f)
                                            return ZentaDex_Resource.SOE_ERR_WRONGIMPORTFILEVERSION;
                                    }
                                    catch
                                    {
                                        return ZentaDex_Resource.SOE_ERR_WRONGIMPORTFILEVERSION;
                                    }
                                    //again finish or the next
                                    readAct = ImportFileReadStates.ReadDriveInfo;
                                    break;

                                case ImportFileReadStates.ReadDriveInfo:
                                    //keep seeking = searching for the device info tag "<DeviceInfo>"
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while ((readRow != null) && (readRow.Trim() != "<DeviceInfo>"));
                                    //whether eof has been reached = file is corrupt 
                                    if (readRow == null)
                                        return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + rows.ToString();

                                    //seek for '</DeviceInfo>'
                                    List<string> listFIleInfo = new List<string>();
                                    fileVersion = fileVersion_actual;
                                    // The first fileInfo entry is the version formatted by
                                    // float.ToString in the current culture, followed by the info
                                    // lines without the closing tag.
                                    fileInfo.Add(fileVersion_actual.ToString());
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                        listFIleInfo.Add(readRow.Trim());
                                    } while ((readRow.Trim() != "</DeviceInfo>") && (readRow != null));
                                    //whether eof has been reached = file is corrupt 
                                    if (readRow == null)
                                        return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + rows.ToString();

                                    if (fileInfo == null)
                                        fileInfo = new List<string>();

                                    for (int i = 0; i < listFIleInfo.Count - 1; i++)
                                        fileInfo.Add(listFIleInfo[i]);

                                    //again finish or the next
                                    readAct = ImportFileReadStates.ReadFileComment;
                                    break;

                                case ImportFileReadStates.ReadFileComment:
                                    //keep seeking = searching for thr version info tag "<FileComment>"
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while ((readRow.Trim() != "<DeviceParams>") && readRow.Trim() != "<FileComment>");

                                    //process <FileComment> beetween "</FileComment>"
                                    if (readRow.Trim() == "<FileComment>")
                                    {
                                        fileComment = new List<string>();
                                        do
                                        {
                                            rows++;
                                            readRow = txtFile.ReadLine();
                                            // Comment lines lose at most one leading tab and are
                                            // otherwise kept as they are, trailing blanks
                                            // included.
                                            if (readRow.Trim() != "</FileComment>")
                                            {
                                                if (readRow.Length > 0 && readRow.Substring(0, 1) == "\t")
                                                    readRow = readRow.Substring(1);
                                                fileComment.Add(readRow);
                                            }
                                        } while ((readRow.Trim() != "</FileComment>"));
                                        readAct = ImportFileReadStates.ReadDriveParam;
                                    }
                                    else
                                        readAct = ImportFileReadStates.SeekIDNStart;
                                    break;


                                case ImportFileReadStates.ReadDriveParam:
                                    //keep seeking = searching for the parameter list tag "<DeviceParams>"
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while ((readRow.Trim() != "<DeviceParams>"));
                                    //again finish or the next
                                    readAct = ImportFileReadStates.SeekIDNStart;
                                    break;

                                case ImportFileReadStates.StartReadIdn:
                                    //parameter name
                                    if (readRow.Trim().StartsWith("<") && readRow.Trim().EndsWith(">"))
                                    {

                                        try
                                        {
                                            char[] removeChars = { '<', '>', '\t', ' ' };
                                            IDNAct = readRow.Trim(removeChars);
                                            if (tIDN.ChkVal(IDNAct))
                                            {
                                                IDNVAL = tIDN.ConvNum(IDNAct);
                                            }
                                            else
                                            {
                                                throw new FormatException();
                                            }
                                        }
                                        catch
                                        {
                                            return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + rows.ToString() + " (" + readRow + ")";
                                        }
                                    }
                                    else
                                    {
                                        return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + rows.ToString();
                                    }
                                    // Searches for the name line, recognised by containing "Name",
                                    // and stops at a tag line. If a tag comes first the name is
                                    // "NoName". The text after the first colon is kept.
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                        readRow = readRow.Trim();
                                    } while (readRow.IndexOf("Name") < 0 && !(readRow.StartsWith("<") && readRow.EndsWith(">")));

                                    if (!(readRow.StartsWith("<") && readRow.EndsWith(">")))
                                    {
                                        try
                                        {
                                            attrTxt = readRow.Substring(readRow.IndexOf(":") + 1);
                                        }
                                        catch
                                        {
                                            attrTxt = "NoName";
                                        }
                                    }
                                    else
                                    {
                                        attrTxt = "NoName";
                                    }
                                    // The attribute line is found the same way; a tag line before
                                    // it fails the import with 0xC06A.
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                        readRow = readRow.Trim();
                                    } while (readRow.IndexOf("Attribute") < 0 && !(readRow.StartsWith("<") && readRow.EndsWith(">")));
                                    if (!(readRow.StartsWith("<") && readRow.EndsWith(">")))
                                    {
                                        attrVal = readRow.Substring(readRow.IndexOf(":") + 1);
                                    }
                                    else
                                    {
                                        return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + rows.ToString() + "\nErrorcode: 0xC06A, IDN:" + IDNAct;
                                    }
                                    // Lines are skipped up to the next tag line, which must
                                    // contain <Value>; otherwise the import fails with 0xC06B.
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                        readRow = readRow.Trim();
                                    } while (!(readRow.StartsWith("<") && readRow.EndsWith(">")));
                                    if (readRow.IndexOf("<Value>") > -1)
                                    {
                                        readAct = ImportFileReadStates.ReadSetVal;
                                    }
                                    else
                                    {
                                        return ZentaDex_Resource.SOE_ERR_ERRORIMPORTFILE + " " + rows.ToString() + "\nErrorcode: 0xC06B, IDN:" + IDNAct;
                                    }
                                    break;

                                case ImportFileReadStates.ReadSetVal:
                                    try
                                    {
                                        //reinicializate all parameter list 
                                        acParam = new tSoEParam(IDNVAL);
                                        actualAttr = 0;
                                        actDataModified = false;

                                        // get param name
                                        try
                                        {
                                            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(437);

                                            // attrTxt already starts after a colon. On a
                                            // colon-free remainder IndexOf returns -1, so this
                                            // second Substring keeps the whole text.
                                            attrTxt = attrTxt.Substring(attrTxt.IndexOf(":") + 1).Trim();


                                            byte[] tmp_Name = encoding.GetBytes(attrTxt);

                                            byte[] tmp_Name2 = new byte[attrTxt.Length + 4];
                                            tmp_Name2[0] = (byte)attrTxt.Length;
                                            tmp_Name2[1] = 0;
                                            tmp_Name2[2] = (byte)attrTxt.Length;
                                            tmp_Name2[3] = 0;
                                            Array.Copy(tmp_Name, 0, tmp_Name2, 4, attrTxt.Length);

                                            acParam.SetName(tmp_Name2, 0, ref int_AT);
                                        }
                                        catch
                                        {
                                        }
                                        //get attr
                                        try
                                        {
                                            // Same hex parsing as the legacy reader, but a failure
                                            // returns the error at once instead of skipping the
                                            // parameter.
                                            actualAttr =
                                            Convert.ToUInt32(attrVal.Substring(attrVal.IndexOf(' ') + 3), 16);
                                        }
                                        catch
                                        {
                                            errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x0029 (Attribute error: " + IDNAct + ")");
                                            return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x0029 (Attribute error: " + IDNAct + ")";
                                        }
                                        //get value
                                        readRow = "";
                                        List<string> listParamData = new List<string>();
                                        try
                                        {
                                            do
                                            {
                                                // For attributes whose bits 16 to 23 equal 0x44,
                                                // lines are kept as text: up to three leading tabs
                                                // are stripped and nothing else. Three tabs followed
                                                // by "ab, c" give "ab, c". All other types are
                                                // trimmed, have commas turned into dots and drop
                                                // empty lines.
                                                if ((actualAttr & 0xFF0000) == (0x440000))
                                                {
                                                    for (int i = 0; i < 3; i++)
                                                    {
                                                        if (readRow.Length > 0 && readRow[0] == '\t')
                                                            readRow = readRow.Remove(0, 1);
                                                        else
                                                            break;
                                                    }
                                                    if (readRow != "")
                                                        listParamData.Add(readRow);
                                                }
                                                else
                                                {
                                                    readRow = readRow.Replace(",", ".");
                                                    // remove empty lines
                                                    if (readRow.Trim() != "")
                                                        listParamData.Add(readRow.Trim());
                                                }
                                                rows++;
                                                readRow = txtFile.ReadLine();
                                            } while (readRow.Trim() != "</Value>");

                                        }
                                        catch
                                        {
                                            return ZentaDex_Resource.SOE_ERR_UNEXPENDOFFILE;
                                        }
                                        // Same value rules as the legacy reader. actDataModified
                                        // is true when SetData failed, and Value is then null.
                                        if (acParam.SetAttr(BitConverter.GetBytes(actualAttr), 0, ref int_AT))
                                        {
                                            if (listParamData.Count > 0
                                                || (listParamData.Count == 0 && (int)acParam.Attr.DataLen > 4))
                                            {
                                                if ((int)acParam.Attr.DataLen <= 4)
                                                {
                                                    tData tmpValData = new tData(new byte[acParam.Attr.DataObjectLen], acParam.Attr.DataObjectLen, UInt16.MaxValue);
                                                    actDataModified = !tmpValData.SetData(listParamData[0], acParam.Attr);
                                                    acParam.Value = actDataModified ? null : tmpValData;
                                                }
                                                else
                                                {
                                                    tData tmpValData = new tData(new byte[acParam.Attr.DataObjectLen], 0, UInt16.MaxValue);
                                                    actDataModified = !tmpValData.SetData(listParamData, acParam.Attr);
                                                    acParam.Value = actDataModified ? null : tmpValData;
                                                }
                                            }
                                            else
                                            {
                                                // A short parameter with no value line is logged
                                                // with 0xC163 and kept as a null entry, while a
                                                // failed SetAttr ends the import.
                                                acParam = null;
                                                errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC163 (No value: " + IDNAct + ")");
                                            }
                                        }
                                        else
                                        {
                                            acParam = null;
                                            errList.Add(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x0029 (Attribute error: " + IDNAct + ")");
                                            return ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x0029 (Attribute error: " + IDNAct + ")";
                                        }

                                        if (actDataModified)
                                            errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x002A (Value error: " + IDNAct + ")");
                                        try
                                        {
                                            paramList.Add(acParam);
                                        }
                                        catch
                                        {
                                            errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x002B (" + IDNAct + ")");
                                            return ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x002B (" + IDNAct + ")";
                                        }
                                    }
                                    catch
                                    {
                                        // Any other exception in this state aborts the whole
                                        // import with 0x0014.
                                        errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x0014  (General error: " + IDNAct + ")");
                                        return ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0x0014  (General error: " + IDNAct + ")";
                                    }
                                    // After a parameter the reader seeks its closing tag before
                                    // looking for the next one.
                                    readAct = ImportFileReadStates.SeekIDNEnd;
                                    break;

                                #region seek idn start/end, stop idn readings
                                // seek the next parameter or close indn tag
                                case ImportFileReadStates.SeekIDNStart:
                                    //keep seeking for the start tag = <P-.. or <S-..
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while (readRow.Trim() == "");
                                    //whether there is a tag = parameter start?
                                    if (readRow.Trim().StartsWith("<P-") || readRow.Trim().StartsWith("<S-"))
                                    {
                                        // Lines that are neither a parameter tag nor
                                        // "</DeviceParams>" are passed over on the next loop.
                                        if (readRow.Trim().EndsWith(">"))
                                            //again goto anther state 
                                            readAct = ImportFileReadStates.StartReadIdn;
                                    }
                                    if (readRow.Trim() == "</DeviceParams>")
                                    {
                                        //again goto anther state 
                                        readAct = ImportFileReadStates.StopReadIdn;
                                    }
                                    break;

                                case ImportFileReadStates.SeekIDNEnd:
                                    //keep seeking for the end tag = </IDN..
                                    do
                                    {
                                        rows++;
                                        readRow = txtFile.ReadLine();
                                    } while (readRow.Trim() == "");
                                    //whether there is a tag = param end
                                    if (readRow.Trim() == "</" + IDNAct + ">")
                                        //again goto anther state 
                                        readAct = ImportFileReadStates.SeekIDNStart;
                                    break;
                                case ImportFileReadStates.StopReadIdn:
                                    endOfText = true;
                                    break;
                                    #endregion
                            } //switch
                        } //while
                        // Only parameters with a value reach oParList. Null entries and entries
                        // whose SetData failed are logged as 0xC168, so a value error produces
                        // both 0x002A and 0xC168.
                        oParList = new List<tSoEParam>();
                        foreach (tSoEParam cPar in paramList)
                        {
                            if (cPar != null && cPar.Value != null)
                            {
                                oParList.Add(cPar);
                            }
                            else
                            {
                                errList.Add(ZentaDex_Resource.SOE_TXT_IMPORT + ": " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC168 (General IDN error: " + (cPar == null ? "UnknownIDN" : cPar.IDN.ToString()) + ")");
                            }
                        }

                        // The init commands follow </DeviceParams> and are read from the
                        // still-open reader, so this call has to stay inside the using block and
                        // after the loop. On a non-empty result oParList is already set, but
                        // oHeaders and oDatas stay null.
                        if ((szIDN = ConfigurationViewCoE.InitCmd_ReadFile(txtFile, out listDatas, out listHeaders, ref rows, errList)) != "")
                            return szIDN;
                    } //using StreamReader
                } //using filestream
                // Headers and data from the init-command reader are handed out only after that
                // reader succeeded.
                oHeaders = listHeaders;
                oDatas = listDatas;
            }
            catch
            {
                // Any uncaught exception, such as end of file in a state that trims the read line,
                // gives this message with the row count and 0xC06D.
                return ZentaDex_Resource.SOE_ERR_UNEXPENDOFFILEORLINE + " " + rows.ToString() + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC06D";
            }
            return "";
        }
        /// <summary>
        /// Loads a binary parameter file through BinaryFileOpen and keeps only parameters that have
        /// a value and that the actual slave knows. For each kept parameter in a startup list, a
        /// mailbox header and its data bytes are added at the same index, so listHeaders and
        /// listDatas stay aligned. Parameters unknown to the slave are logged and summed up in one
        /// message, and the result is still true. False is returned when the file reports an error
        /// or an exception occurs.
        /// </summary>
        private bool BinaryLoadConfig_Legacy(string fName,
            out List<tSoEParam> importedParaList,
            out List<MBDataHeader> listHeaders, out List<byte[]> listDatas)
        {
            // someErrorIsPresent only decides whether the summary message about parameters missing
            // in the drive is shown.
            bool someErrorIsPresent = false;
            tSoEParam actualPara = null;
            importedParaList = null;
            listHeaders = null;
            listDatas = null;

            List<tSoEParam> loadedParaList = new List<tSoEParam>();
            List<ushort> lstStartupPreop = new List<ushort>();
            List<ushort> lstStartupSafeop = new List<ushort>();

            try
            {
                // A non-empty status text means the file could not be read; the outputs then stay
                // null.
                string status_Debug = BinaryFileOpen(fName, ref loadedParaList, ref lstStartupPreop, ref lstStartupSafeop);
                if (status_Debug != "")
                {
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORPARAMFILE + "\n" + status_Debug);
                    actualSlave.AddToErrorList(ZentaDex_Resource.SOE_ERR_ERRORPARAMFILE);
                    return false;
                }

                importedParaList = new List<tSoEParam>();
                listHeaders = new List<MBDataHeader>();
                listDatas = new List<byte[]>();

                foreach (tSoEParam aImpPar in loadedParaList)
                {
                    // Entries without a value are skipped silently; only IDNs missing on the slave
                    // are reported.
                    if (aImpPar != null && aImpPar.Value != null)
                    {
                        if (actualSlave.GetSoEPar(aImpPar.GetIDNNum(), ref actualPara))
                        {
                            importedParaList.Add(aImpPar);
                            // The header matches the one built for a parameter-set copy with the
                            // startup option: the IDN as index, the channel as sub-index, Service
                            // 0, OpCode 3, Flag 0x40 and MailType 5. ExtraFlag is 0x0C for PreOp
                            // entries and 0x16 otherwise, equal to the 12 and 22 used there. An
                            // IDN in both lists gets one header with 0x0C.
                            if (lstStartupPreop.Contains(aImpPar.GetIDNNum()) || lstStartupSafeop.Contains(aImpPar.GetIDNNum()))
                            {
                                MBDataHeader jMBData = new MBDataHeader();
                                jMBData.Index = aImpPar.GetIDNNum();
                                jMBData.SubIndex = (byte)actualChannel;
                                jMBData.Service = 0x00;
                                jMBData.OpCode = 3;
                                jMBData.Flag = 0x40;
                                jMBData.MailType = 0x05;
                                jMBData.ExtraFlag = lstStartupPreop.Contains(aImpPar.GetIDNNum()) ? (byte)0x0C : (byte)0x16;
                                listHeaders.Add(jMBData);
                                listDatas.Add(aImpPar.GetDataByte2(attrReq.Value));
                            }
                        }
                        else
                        {
                            // The log line shows the IDN and the first element of GetData for the
                            // parameter that the slave lacks.
                            actualSlave.AddToErrorList(ZentaDex_Resource.SOE_ERR_STANDARD_NOIDN + ": " + aImpPar.IDN + " '" + aImpPar.GetData()[0] + "'");
                            someErrorIsPresent = true;
                        }
                    }
                }
                if (someErrorIsPresent)
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_TXT_FILE_EXIST_DRIVE_NOEXIST);


            }
            catch
            {
                // An exception leaves the outputs partly filled, and false is returned.
                actualSlave.AddToErrorList("Binary parameter file load error : General error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC067");
                VELRETORMessageBox.Show(null, "Binary parameter file load error : General error!");
                return false;
            }
			
            // True even when some parameters were missing on the slave; those are only absent from
            // importedParaList.
            return true;
        }
		#endregion ECAT
    }
}
