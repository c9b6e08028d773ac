/*
 * Writes SoE parameter sets and init commands to files for the comparison form, and holds small
 * helpers for the parameter-set display and for IDN comparison. SaveLegacySoEParamFile picks the
 * parameters to save, overlays them with startup data from the _Temp init-command lists and passes
 * the result to MailSoE.TextFileSave_Legacy. ExportSoE_InitCmd2XML writes the init commands as XML
 * text line by line. Both walk the init-command header and data lists with one shared counter, so
 * the two lists must match in length and order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using MiriRel;
using AlnoTo;
using static AlnoTo.Direct.EtherCAT.MailBox;

namespace JALDERIO.ECAT {
    public partial class ParamCompare : TouchRealForm {

        /// <summary>
        /// Returns true when the legacy writer succeeds; on a false result or an exception it shows
        /// the export error itself and returns false.
        /// </summary>
        private bool SaveLegacySoEParamFile(string fileName, List<string> infoText, List<tSoEParam> paramList) {
            try {
                List<tSoEParam> tempParms = new List<tSoEParam>();
                tSoEParam tempParm;
                tSoEParam tempParm_17 = null;
                // When IDN 17 is present with a non-empty IDN list, only the parameters named in
                // that list are saved, in the list's order, and IDNs missing from paramList are
                // skipped. Otherwise every parameter is saved. Each entry is cloned before the
                // SetData calls below.
                if ((tempParm_17 = paramList.Find(lPar => lPar.GetIDNNum() == 17)) != null) {
                    if (tempParm_17.GetIDNList().Count != 0) {
                        foreach (ushort rIDN in tempParm_17.GetIDNList()) {
                            if (paramList.Find(lPar => lPar.GetIDNNum() == rIDN) != null) {
                                tempParms.Add(paramList.Find(lPar => lPar.GetIDNNum() == rIDN).Clone());
                            }
                        }
                    } else {
                        tempParms = paramList.ConvertAll(lPar => lPar.Clone());
                    }
                } else {
                    tempParms = paramList.ConvertAll(lPar => lPar.Clone());
                }
                List<UInt16> trInitIDNs = new List<UInt16>();
                List<UInt16> trStartIDNs = new List<UInt16>();
                int intCnt = 0;
                // intCnt counts every header, including skipped ones, so initCmdDatas_Temp[intCnt]
                // is always the data of the current header.
                foreach (MBDataHeader rMB in initCmdHeads_Temp) {
                    // Only SoE mailbox commands are used, and IDNs 15, 16 and 24 are left out.
                    if ((rMB.MailType == (byte)MailTypes.ECT_MBXPROT_SOE) && (rMB.Index != 15) && (rMB.Index != 16) && (rMB.Index != 24)) {
                        // Mask 30 keeps bits 1 to 4 of ExtraFlag; for example 13 & 30 = 12 and 23
                        // & 30 = 22. Only these two results are used, 12 for the init list and 22
                        // for the start list, and any other value changes neither list.
                        if ((rMB.ExtraFlag & 30) == 12 ||
                            (rMB.ExtraFlag & 30) == 22) {
                            // Only a subindex 0 command overwrites the parameter's data, but a
                            // command with any subindex still adds its IDN to the list below.
                            if ((tempParm = tempParms.Find(lPar => lPar.GetIDNNum() == rMB.Index && rMB.SubIndex == 0)) != null) {
                                tempParm.SetData(initCmdDatas_Temp[intCnt], 64);
                            }
                            if ((rMB.ExtraFlag & 30) == 12) {
                                // Each IDN is listed once per list, however many commands carry
                                // it.
                                if (!trInitIDNs.Contains(rMB.Index)) {
                                    trInitIDNs.Add(rMB.Index);
                                }
                            } else {
                                if (!trStartIDNs.Contains(rMB.Index)) {
                                    trStartIDNs.Add(rMB.Index);
                                }
                            }
                        }
                    }
                    intCnt++;
                }
                // A false return from the writer and any exception both show SOE_ERR_EXPORT here,
                // and TextExport then adds its own error box.
                if (!MailSoE.TextFileSave_Legacy(fileName, infoText, tempParms, trInitIDNs, trStartIDNs, null, null, null)) {
                    VELRETORMessageBox.Show(this, ZentaDex_Resource.SOE_ERR_EXPORT, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    return false;
                }
                return true;
            } catch {
                VELRETORMessageBox.Show(this, ZentaDex_Resource.SOE_ERR_EXPORT, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                return false;
            }
        }
        // Export xml file (SoE Parameters) + relative init cmds
        private static string ExportSoE_InitCmd2XML(string fName, List<object> iParObjList, List<byte[]> iInitCmdDatas, List<MBDataHeader> iInitCmdHeads, bool exportFixedInitCmds, bool twincatFormat) {
            // Returns an empty string on success and 'General error!' for any exception, such as a
            // null iInitCmdHeads or a data list shorter than the header list.
            try {
                List<tSoEParam> paramList = null;//can be null if iParObjList = null
                tSoEParam tempParm;
                // Entries that are not tSoEParam are dropped; with a null iParObjList, paramList
                // stays null and every Comment is left empty.
                if (iParObjList != null) {
                    paramList = new List<tSoEParam>();
                    foreach (object objPar in iParObjList) {
                        if (objPar is tSoEParam) {
                            paramList.Add((tSoEParam)objPar);
                        }
                    }
                }
                // Only a name longer than four characters that ends in .par is renamed, so
                // 'set.par' becomes 'set.xml'; a .xml name and any other name are kept as given.
                if (fName.Length > 4) {//valid filename is at least xxxx.par
                    if ((fName.EndsWith(".par")) || (fName.EndsWith(".xml"))) {
                        if (!fName.EndsWith(".xml")) {
                            fName = fName.Substring(0, fName.Length - 4) + ".xml";//convert to xml
                        }
                    }
                }

                // FileMode.Create overwrites an existing file, and the using block closes the file
                // even when writing fails.
                using (StreamWriter file = new StreamWriter(File.Open(fName, FileMode.Create))) {
                    if (twincatFormat) {
                        file.WriteLine(@"<?xml version=""1.0""?>");
                        file.WriteLine(@"<EtherCATMailbox>");
                        file.WriteLine("\t<SoE>");
                        file.WriteLine("\t\t<InitCmds>");
                        int intCnt = 0;
                        foreach (MBDataHeader rMBHead in iInitCmdHeads) {
                            // Commands with ExtraFlag bit 0 set are written only when
                            // exportFixedInitCmds is true; intCnt still advances for them to keep
                            // the data index aligned.
                            if (((rMBHead.ExtraFlag & 1) != 1) || (exportFixedInitCmds)) {
                                file.WriteLine("\t\t\t<InitCmd>");
                                file.Write("\t\t\t\t<Transition>");
                                file.Write(StartupView.strFromTran((ExtraFlags)rMBHead.ExtraFlag));
                                file.WriteLine(@"</Transition>");
                                file.WriteLine("\t\t\t\t<Comment>");
                                file.Write("\t\t\t\t\t<![CDATA[");
                                if (paramList != null) {
                                    // The comment holds the name of the first parameter whose IDN
                                    // equals the command's index, and stays empty when none
                                    // matches or the name is null.
                                    if ((tempParm = paramList.Find(lPar => lPar.GetIDNNum() == rMBHead.Index)) != null) {
                                        if (tempParm.Name != null) {
                                            file.Write(tempParm.Name);
                                        }
                                    }
                                }
                                file.WriteLine(@"]]>");
                                file.WriteLine("\t\t\t\t</Comment>" );
                                // Timeout, OpCode, DriveNo, Elements and Attribute are written
                                // with the same fixed values for every command.
                                file.WriteLine("\t\t\t\t<Timeout>0</Timeout>" );
                                file.WriteLine("\t\t\t\t<OpCode>3</OpCode>" );
                                file.WriteLine("\t\t\t\t<DriveNo>0</DriveNo>" );
                                file.WriteLine("\t\t\t\t<IDN>" + rMBHead.Index + @"</IDN> <!-- " + new tIDN(rMBHead.Index).IDN_txt + @" -->" );
                            
                                file.WriteLine("\t\t\t\t<Elements>64</Elements>" );
                                file.WriteLine("\t\t\t\t<Attribute>0</Attribute>" );
                                file.Write("\t\t\t\t<Data>");
                                // Each byte becomes two upper-case hex digits with no separator,
                                // so bytes 0x01 and 0xAB give '01AB'.
                                foreach (byte sByte in iInitCmdDatas[intCnt]) {
                                    file.Write(sByte.ToString("X2"));
                                }
                                file.WriteLine(@"</Data>");
                                file.WriteLine("\t\t\t</InitCmd>");
                            }
                            intCnt++;
                        }
                        file.WriteLine("\t\t</InitCmds>");
                        file.WriteLine("\t</SoE>");
                        file.WriteLine(@"</EtherCATMailbox>");
                    } else {
                        int intCnt = 0;
                        foreach (MBDataHeader rMBHead in iInitCmdHeads) {
                            if (((rMBHead.ExtraFlag & 1) != 1) || (exportFixedInitCmds)) {
                                file.WriteLine("\t\t\t<InitCmd>");
                                file.Write("\t\t\t\t<Transition>");
                                file.Write(StartupView.strFromTran((ExtraFlags)rMBHead.ExtraFlag));
                                file.WriteLine(@"</Transition>");
                                file.WriteLine("\t\t\t\t<IDN>" + rMBHead.Index + @"</IDN> <!-- " + new tIDN(rMBHead.Index).IDN_txt + @" -->" );
                                file.Write("\t\t\t\t<Data>");
                                foreach (byte sByte in iInitCmdDatas[intCnt]) {
                                    file.Write(sByte.ToString("X2"));
                                }
                                file.WriteLine(@"</Data>");
                                file.WriteLine("\t\t\t\t<Comment>");
                                file.Write("\t\t\t\t\t<![CDATA[");
                                if (paramList != null) {
                                    if ((tempParm = paramList.Find(lPar => lPar.GetIDNNum() == rMBHead.Index)) != null) {
                                        if (tempParm.Name != null) {
                                            file.Write(tempParm.Name);
                                        }
                                    }
                                }
                                file.WriteLine(@"]]>");
                                file.WriteLine("\t\t\t\t</Comment>" );
                                file.WriteLine("\t\t\t</InitCmd>");
                            }
                            intCnt++;
                        }
                    }
                }
                return "";
            } catch {
                return "General error!";
            }
        }
        /// <summary>
        /// Requests a repaint of the comparison panel after a parameter-set choice changes.
        /// </summary>
        private void comboBox_ParSet_SelectedIndexChanged(object sender, EventArgs e) {
            this.nctPanel_Comp.Invalidate();
        }
        /// <summary>
        /// Draws a 3-pixel red frame around each parameter-set combo box on nctPanel_Comp. For a
        /// box at X 100 with width 80, the frame starts at 98 and is 83 wide. Drawing through
        /// CreateGraphics is not kept, so the next repaint of the panel erases it.
        /// </summary>
        private void SetParamSetError() {
            int Size_Up = 2;
            int Thick = 3;
            using (Graphics grfx = nctPanel_Comp.CreateGraphics())
            using (Pen redPen = new Pen(Color.Red, Thick)) {
            int Xp = comboBox_ParSetA.Location.X - Size_Up;
            int Yp = comboBox_ParSetA.Location.Y - Size_Up;
            int Wp = comboBox_ParSetA.Width + Size_Up + 1;
            int Hp = comboBox_ParSetA.Height + Size_Up + 1;
            grfx.DrawRectangle(redPen, Xp, Yp, Wp, Hp);
            Xp = comboBox_ParSetB.Location.X - Size_Up;
            Yp = comboBox_ParSetB.Location.Y - Size_Up;
            Wp = comboBox_ParSetB.Width + Size_Up + 1;
            Hp = comboBox_ParSetB.Height + Size_Up + 1;
            grfx.DrawRectangle(redPen, Xp, Yp, Wp, Hp);
            }
        }
        /// <summary>
        /// With parSetOnly, both indexes are masked with 0x8FFF, which clears bits 12 to 14, so
        /// 0x1020 and 0x0020 compare equal; otherwise the full 16-bit values must match.
        /// </summary>
        private bool IsIdnElementEqual(UInt16 Index_A, UInt16 Index_B, bool parSetOnly) {
            if (parSetOnly) {
                return (((Index_A & 0x8FFF) == (Index_B & 0x8FFF)));
            }
            return (Index_A == Index_B);
        }
        /* Clean up any resources being used.	*/
        protected override void Dispose(bool disposing) {
            // The designer components are released only on an explicit Dispose, not when disposing
            // is false.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
