/*
 * Reads the permission data (software version, serial, channel, axis and spindle limits, end date)
 * from the controller and shows it in textPermissions. It also polls a pending permission command
 * until it finishes and can export the same data as a semicolon-separated file.
 * SecurityTab_TimerMethod is meant to run once per timer tick; Security_Refresh is bumped at its
 * end, so the permission read runs on even ticks and the simulator branch on odd ones.
 * Security_Cmd, Security_FData and Security_FileName carry a command started elsewhere in the
 * form; each tick polls its state and shows progress, and all three are cleared once the command
 * reports finished. Security_GetValExport fetches its own copy of the values and leaves the
 * display fields untouched.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using TelmeDor;

using AlnoTo;
using Direct = AlnoTo.Direct;

using System.IO;
using System.Globalization;
using System.Security.Cryptography;

namespace CalraDor
{
    // Jogosultsági kód
    partial class StyleForm
    {
        /// <summary>
        /// Does three things per call, in order: refreshes the permission text or simulator notice,
        /// advances a pending command, then flips the even/odd tick parity.
        /// </summary>
        private void SecurityTab_TimerMethod()
        {
            if (TimerEnabled)
            {
                // callSecurityNr is counted down once per tick, but only while TimerEnabled is
                // set; this method neither resets nor tests it.
                callSecurityNr--;
            }
            
            // Jog kód olvasás
            if (0 == (Security_Refresh % 2))
            {
                // ref arguments must be definitely assigned before the call, so each value starts
                // at zero.
                uint mapV = 0;	// SW version
                int year = 0;
                int Type = 0;
                uint Serial = 0;
                int ChMill = 0;	// marók max
                int ChTurn = 0;	// esztergák max
                int ChRobot = 0;	// robotok max
                int Axes = 0;	// tengelyek max
                int Spind = 0;	// orsók max
                uint Date = 0;	// riportok max. dátum 
                long PayDat = 0;	// Bediglenesítési idő
                long PayOffset = 0;

                // The Security_* fields receive these zero starting values before the read, so the
                // change test below compares the fetched values against zero: a fetched year of
                // 2023 differs from 0, and the text is rebuilt.
                Security_Year = year;
                Security_Type = Type;
                Security_Ser = Serial;
                Security_ChMill = ChMill;
                Security_ChTurn = ChTurn;
                Security_ChRobot = ChRobot;
                Security_Ax = Axes;
                Security_Sp = Spind;
                Security_Dat = Date;
                Security_PayDat = PayDat;
                Security_PayOffset = PayOffset;
                
                // Jógkod lista olvasás
                int result = AlnoTo.Direct.Common.State.GetEDataEx(
                    ref mapV,
                    ref Serial, ref Type, ref year,
                    ref ChMill, ref ChTurn, ref ChRobot,
                    ref Axes, ref Spind,
                    ref Date, ref PayDat, ref PayOffset);

                // Security_GetNOk limits the distributor lookup to the first even tick; after
                // that, Security_DistN keeps the name for the text built below.
                if (!Security_GetNOk)
                {
                    AlnoTo.Direct.Common.State.GetDistributor(ref Security_DistN);
                    // Nincs forgalmazó
                    if ((Security_DistN == null) || (Security_DistN == ""))
                    {
                        // With no distributor, the payment permission type is taken out of
                        // comboPermType; the Contains check keeps Remove from acting on an entry
                        // that is not there.
                        if (comboPermType.Items.Contains(ResourceMain.Security_cPay))
                        {
                            comboPermType.Items.Remove(ResourceMain.Security_cPay);
                        }
                    }
                    Security_GetNOk = true;
                }

                // Jog adatok változtak
                if ((result != -1) &&
                    ((Security_Year != year) ||
                    (Security_Type != Type) ||
                    (Security_Ser != Serial) ||
                    (Security_ChMill != ChMill) ||
                    (Security_ChTurn != ChTurn) ||
                    (Security_Ax != Axes) ||
                    (Security_Sp != Spind) ||
                    (Security_Dat != Date) ||
                    (Security_PayDat != PayDat) ||
                    (Security_PayOffset != PayOffset))
                )
                {
					// Versions below 193 switch SecurityBits to its compatibility view, and 193 or
					// above switch it off.
					SecurityBits.CompatibilityView = mapV < 193;

					// Szoftver verzió
					if (mapV < 20)
					{
						// Below 20 the version has one minor digit: 15 gives v1.5.
						textPermissions.Text = "v" + (mapV / 10).ToString() + "." + (mapV % 10).ToString() + "\r\n";
					}
					else
					{
						// From 20 up, two zero-padded minor digits are used: 205 gives v2.05 and
						// 1234 gives v12.34.
						textPermissions.Text = "v" + (mapV / 100).ToString() + "." + (mapV % 100).ToString().PadLeft(2, '0') + "\r\n";
                        
					}
					// Jogosultság szám
					textPermissions.Text += ResourceMain.Security_iSerial + ": " + (year - 2000).ToString() + Type.ToString() + "." + Serial.ToString() + "\r\n";
                        
					// Csatornák
					textPermissions.Text += ResourceMain.Security_iChannel + ": ";

					// Each channel kind is printed only when positive, and " / " follows only if a
					// later kind will also be printed: ChMill 2, ChTurn 0, ChRobot 1 gives "2 mill
					// / 1 robot" with the resource words.
					if (ChMill > 0)
					{
						textPermissions.Text += ChMill.ToString() + " " + ResourceMain.Security_iMill;
						// Van még a tescttextBox-ba író
						if ((ChTurn > 0) || (ChRobot > 0))
						{
							textPermissions.Text += " / ";
						}
					}

					if (ChTurn > 0)
					{
						textPermissions.Text += ChTurn.ToString() + " " + ResourceMain.Security_iTurn;
						if (ChRobot > 0)
						{
							textPermissions.Text += " / ";
						}
					}

					if (ChRobot > 0)
					{
						textPermissions.Text += ChRobot.ToString() + " " + ResourceMain.Security_iRobot;
					}

					textPermissions.Text += "\r\n";

					// Tengelyek
					textPermissions.Text += ResourceMain.Security_iAxes + ": " + Axes.ToString() + "\r\n";
					// Orsók
					textPermissions.Text += ResourceMain.Security_iSpindles + ": " + Spind.ToString() + "\r\n";


					// Riportok
					try
					{
						// PayDat is read as a UTC file time. A value above this limit prints
						// nothing and leaves nPanel_TimMod as it was; zero hides the panel without
						// printing a date.
						if (PayDat <= 693937151400000000)
						{
							if (PayDat != 0)
							{
								textPermissions.Text += "\r\n" + ResourceMain.Security_iEndDate + ": \r\n" + DateTime.FromFileTimeUtc(PayDat).ToString() + "\r\n";
							}
							nPanel_TimMod.Visible = false;
						}
					}
					catch (Exception ex)
					{
						string msg = ex.Message;
						// A file time that DateTime cannot represent throws before the panel line,
						// so the end date is shown as ??? and the panel keeps its visibility.
						textPermissions.Text += "\r\n" + ResourceMain.Security_iEndDate + ": \r\n???\r\n";
					}

					// Security_DistN is only filled by the one-time lookup above, so the same
					// distributor line is appended on every rebuild.
					if (Security_DistN != "")
					{
						textPermissions.Text += "\r\n" + ResourceMain.Security_cDist + ": \r\n" + Security_DistN + "\r\n";
					}
                }                	
            }
            else
            {
				// On odd ticks, platform IDs below 3 replace the whole text with a simulator
				// notice and the key name and turn the compatibility view off, so the text
				// alternates with the even-tick rebuild.
				if (AlnoTo.Direct.Config.NCplatformID < 3)
				{
					textPermissions.Text = "";
					SecurityBits.CompatibilityView = false;
					textPermissions.Text += "PC simulator\r\n" + ResourceMain.Security_cDist + ": \r\n" + AlnoTo.Common.State.KeyInfo.KeyName + "\r\n";
				}
			}



            //Command feldolgozás sker. figyelés ----------------------------
            if (Security_Cmd != eSecurCmd.NONE)
            {
                // Both start as sentinel values until the state call fills them; resultData
                // becomes the byte count of Security_FData in client mode.
                int ret = -99999;
				int resultData = -1; // szükséges méret
				AlnoTo.Direct.Common.State.eBBOXCmdSt cmdRes = AlnoTo.Direct.Common.State.eBBOXCmdSt.CmdEmpty;
				// In HMI client mode the state call also returns the command's data buffer and
				// length, which are saved to a file on success; otherwise only the status and
				// result code come back.
				if (AlnoTo.Direct.Config.HMIClientMode)
				{
					cmdRes = AlnoTo.Direct.Common.State.GetStDat((int)Security_Cmd, ref ret, ref Security_FData, ref resultData);
				}
				else
				{
					cmdRes = AlnoTo.Direct.Common.State.GetSt((int)Security_Cmd, ref ret);
				}

				// Folyamatban
                if(cmdRes == AlnoTo.Direct.Common.State.eBBOXCmdSt.CmdRun)
                {
					// Mentés
                    switch (Security_Cmd)
                    {
                        // Mentés
                        case eSecurCmd.WriteDist_R:
                        // _R commands show the saving text while running.
                        case eSecurCmd.WriteMast_R:
                        case eSecurCmd.WriteDKey_R:
                            labelProgress.Text = ResourceMain.Security_sSaving;
                            break;
                        // Bit-ek ellenőrzése
                        case eSecurCmd.WriteDist_D:
                            // _D commands show a check text instead: the code check for
                            // distributor and master, the data check for the key.
                            labelProgress.Text = ResourceMain.Security_iCheckCode;
                            break;
                        case eSecurCmd.WriteMast_D:
                            labelProgress.Text = ResourceMain.Security_iCheckCode;
							break;
						case eSecurCmd.WriteDKey_D:
                            labelProgress.Text = ResourceMain.Security_iCheckDat;
							break;
                        default:
                            break;
                    }

                }
                else
                {
                    // Any other state first shows the wait text; when the state is CmdFinish, the
                    // result switch below overwrites it.
                    labelProgress.Text = ResourceMain.Security_sWait;
                }

                // Security_cnt cycles 0, 1, 2, 3, 0 across ticks, and each step adds two more
                // spaces before the dots, so the label appears to move.
                if (Security_cnt == 0)
                {
                    labelProgress.Text += "...";
                }
                else if (Security_cnt == 1)
                {
                    labelProgress.Text += "  ...";
                }
                else if (Security_cnt == 2)
                {
                    labelProgress.Text += "    ...";
                }
                else if (Security_cnt == 3)
                {
                    labelProgress.Text += "      ...";
                }



                if (Security_cnt == 3)
                {
                    Security_cnt = 0;
                }
                else
                {
                    Security_cnt++;
                }


                // Sikeres parancsfeldolgozás
				if (cmdRes == AlnoTo.Direct.Common.State.eBBOXCmdSt.CmdFinish)
                {

					// The file-name message is sent only when a file name is set; _D and _R
					// commands send different message numbers.
					if (Security_FileName != null)
					{
                        if (Security_Cmd == eSecurCmd.WriteDist_D || Security_Cmd == eSecurCmd.WriteDKey_D || Security_Cmd == eSecurCmd.WriteMast_D)
                        {
                            VELRETOREventClass.EventSetMsgFromCSharpFire(9, 9, 192, "'" + Security_FileName + "' ");
                        }
						else if (Security_Cmd == eSecurCmd.WriteDist_R || Security_Cmd == eSecurCmd.WriteDKey_R || Security_Cmd == eSecurCmd.WriteMast_R)
						{
							VELRETOREventClass.EventSetMsgFromCSharpFire(9, 9, 193, "'" + Security_FileName + "' ");
						}
					}

					// ret is cast to eResultVal, and any value without its own case, including the
					// -99999 start value, shows the device error with the raw code in brackets.
					switch ((AlnoTo.Direct.Common.State.eResultVal)ret)
                    {
                        // Pozitív válasz
                        case AlnoTo.Direct.Common.State.eResultVal.RES_Success:     
                            // Kulcsfájl mentés
                            labelProgress.Text = ResourceMain.Security_sSuccess;
                            // Biteket írta, vagy NCKeyData-t
                            if ((Security_Cmd == eSecurCmd.WriteDist_D) || (Security_Cmd == eSecurCmd.WriteDKey_D) || (Security_Cmd == eSecurCmd.WriteMast_D))
                            {
                                // The command is cleared before the modal restart message, so a
                                // tick that runs while the box is open finds nothing to poll.
                                Security_Cmd = eSecurCmd.NONE;
                                VELRETORMessageBox.Show(this, ResourceMain.SetRestartReq);
                            }
							else if (AlnoTo.Direct.Config.HMIClientMode &&
								((Security_Cmd == eSecurCmd.WriteMast_R) || (Security_Cmd == eSecurCmd.WriteDist_R) || (Security_Cmd == eSecurCmd.WriteDKey_R))
							)
							{
								try
								{
									// FileMode.Create replaces an existing file. Only the first
									// resultData bytes are written, and only when that count is
									// positive and fits the buffer; otherwise the file is left
									// empty. An exception here is caught and nothing further
									// happens.
									using (BinaryWriter writer = new BinaryWriter(new FileStream(Security_FileName, FileMode.Create, FileAccess.Write, FileShare.Read)))
									{
										if (Security_FData != null && resultData > 0 && resultData <= Security_FData.Length)
										{
											writer.Write(Security_FData, 0, resultData);
										}
									}
								}
								catch
								{

								}
							}
							break;

						// Hibás kóddal próbálkoztak
                        case AlnoTo.Direct.Common.State.eResultVal.RES_DataError:    
							labelProgress.Text = ResourceMain.Security_iErr_Code;
                            break;
                        // Fájlhiba
                        case AlnoTo.Direct.Common.State.eResultVal.RES_FileError:    
                        case AlnoTo.Direct.Common.State.eResultVal.RES_FileNameEmpty:    
							labelProgress.Text = ResourceMain.Security_iErr_File;
                            break;
                        // Hiba történt
                        default:
							labelProgress.Text = ResourceMain.Security_iErr_Dev + " [" + ret.ToString() + "]";
                            break;
                    }
                    // Whatever the result, the command, buffer and file name are cleared together,
                    // so the next tick skips the polling block.
                    Security_Cmd = eSecurCmd.NONE;
                    Security_FData = null;
                    Security_FileName = null;
                }
            }
            // Incrementing here alternates the even and odd branches above on successive ticks.
            Security_Refresh++;
        }

        /// <summary>
        /// Returns -2 when NewEcatNVRAM is off, -1 when the permission read fails or any exception
        /// is thrown, and 0 once the file is written.
        /// </summary>
        public int Security_GetValExport(string filename)
        {
			if (!AlnoTo.Direct.Config.NewEcatNVRAM)
			{
				return -2;
			}

            // File.Create overwrites an existing file, and the StreamWriter owns the stream,
            // closing it when disposed.
            try
            {
                // Létrehozzuk a fájlt 
                FileStream fs = System.IO.File.Create(filename);

                // Writel, ENCODING-gal...
                using (StreamWriter st = new StreamWriter(fs, Encoding.Default)) 
                {
                    char sep;
					string nl = "\r\n";
					var prefix = "CSVtype:";
					NumberFormatInfo numberInfo = new NumberFormatInfo();
                    
                    // The separator is fixed to a semicolon for every row.
                    sep = ';';
                    numberInfo.NumberDecimalSeparator = ",";
                    prefix += "semicolon";
                    
                    
                    int egy = 0;

					// The header row's accented column names are encoded with Encoding.Default.
					st.Write("Azonosító" + sep);
					st.Write("Érték" + sep);
					st.Write(nl);


                    uint mapV = 0;	// SW version
                    int year = 0;
                    int Type = 0;
                    uint Serial = 0;
                    int ChMill = 0;	// marók max
                    int ChTurn = 0;	// esztergák max
                    int ChRobot = 0;	// robotok max
                    int Axes = 0;	// tengelyek max
                    int Spind = 0;	// orsók max
                    uint Date = 0;	// riportok max. dátum 
                    long PayDat = 0;	// Bediglenesítési idő
                    long PayOffset = 0;
                    string distr = "";

					if (AlnoTo.Direct.Common.State.GetEDataEx(
                        ref mapV,
                        ref Serial, ref Type, ref year,
                        ref ChMill, ref ChTurn, ref ChRobot,
                        ref Axes, ref Spind,
                        ref Date, ref PayDat, ref PayOffset) == -1) 
					{
						// Returning here still disposes the writer, leaving a file that holds only
						// the header row.
						return -1;
					}

					// This is the same compatibility switch as the display. GetAllData runs before
					// GetValExportCSV writes the bit rows at the end.
					SecurityBits.CompatibilityView = mapV < 193;
					SecurityBits.GetAllData();

					AlnoTo.Direct.Common.State.GetDistributor(ref distr);
					
					string soft = "";
					// Unlike the display, the minor part here is not zero-padded: 205 is written
					// as 2.5 and 15 as 1.5.
					if (mapV > 19)
					{
						soft = (mapV / 100).ToString() + "." + (mapV % 100).ToString();
					}
					else
					{
						soft = (mapV / 10).ToString() + "." + (mapV % 10).ToString();
					}
					st.Write("SW00" + sep + soft + nl);
					// Substring(2) keeps the year's trailing digits: 2023, Type 1 and Serial 345
					// give 231.345. A one-character year such as 0 throws, which the outer catch
					// turns into -1.
					st.Write("SN01" + sep + year.ToString().Substring(2) + Type.ToString() + "." + Serial.ToString() + nl);
					st.Write("TY01" + sep + Type.ToString() + nl);

					egy += 3;

					// LM01 holds the end date only for a non-zero PayDat within the display's
					// limit; otherwise it is None, and Error! when the conversion throws.
					if (PayDat != 0 && PayDat <= 693937151400000000) 
					{
						try 
						{
							st.Write("LM01" + sep + DateTime.FromFileTimeUtc(PayDat).ToString() + nl);
						}
						catch(Exception ex) 
						{
							string msg = ex.Message;
							st.Write("LM01" + sep + "Error!" + nl);
						}
					}
					else 
					{
						st.Write("LM01" + sep + "None" + nl);
					}
					egy++;

					// DS01 appears only for a non-empty distributor, so the row count varies by
					// one.
					if(distr != null && distr != "")
					{
						st.Write("DS01" + sep + distr + nl);
						egy++;
					}


					// Option rows: OP01 holds axes, OP01.10 spindles, and OP02.1 to OP02.3 the
					// mill, turn and robot channels.
					st.Write("OP01" + sep + Axes.ToString() + nl);
					st.Write("OP01.10" + sep + Spind.ToString() + nl);
					egy += 2;
					
					st.Write("OP02.1" + sep + ChMill.ToString() + nl);
					st.Write("OP02.2" + sep + ChTurn.ToString() + nl);
					st.Write("OP02.3" + sep + ChRobot.ToString() + nl);
					egy += 3;


					// SecurityBits appends its own rows with the same separator and line end, and
					// the count it returns is added to egy.
					egy += SecurityBits.GetValExportCSV(st, sep, nl);

					st.Close();
				
				}
				
				return 0;
			}
			catch
			{
				return -1;
			}
        }

    }
}
