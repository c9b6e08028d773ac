/*
 * Helpers on the EtherCAT configuration form for replacing devices, managing the form during an
 * XML load, building icons, drawing the slave tree and pushing slave settings into SlaveSettings.
 * copyDeviceSettings and deviceSwapPossible are the per-pair steps of the swap checks, and
 * SetCommentSettingsFrom records each replacement in the new slave's comments. The convBmap
 * overloads add an icon plus a crossed and a framed variant to the shared image list imL, and
 * tNodImage picks among them by offset according to slave state. xmlEnd calls
 * StartDataCommunication, so slave timeouts, DC and mailbox data must be final by then.
 * CalcLogicalAddr assigns process-image addresses from the shared logIn and logOut counters.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using CalraDor;
using AlnoTo.Direct.EtherCAT;
using static AlnoTo.Direct.EtherCAT.State;


namespace JALDERIO
{
	public partial class EtherCat : CalraDor.TouchForm
	{
		/// <summary>
		/// Copies the old slave's DC, timeout, PDO, entry-connection, CoE startup and comment
		/// settings onto the replacement and returns true only if nothing failed. A PDO or startup
		/// failure is logged and shown in a dialog, but the remaining steps still run, so the new
		/// slave can be partly configured while the result is false. Any exception logs a separate
		/// error code and returns false.
		/// </summary>
		bool copyDeviceSettings(Slave oldSlave, Slave newSlave)
		{
			// ret is never set to true, so each "&= ret" below clears deviceReplacingOk.
			bool ret = false;

			try
			{
				bool deviceReplacingOk = true;
				bool pdoSettingOk = false;
				List<string> exceptionList = new List<string>();

				newSlave.SetDcSettingsFrom(oldSlave);

				newSlave.SetTimeoutSettingsFrom(oldSlave);

				// Every entry in exceptionList is logged as advice whether or not the PDO copy
				// succeeded as a whole; only pdoSettingOk decides the error path.
				pdoSettingOk = newSlave.SetPdoSettingsFrom(oldSlave, out exceptionList);

				if (exceptionList.Count != 0)
				{
					foreach (string ex in exceptionList)
					{
						MiriRel.CMessages.SetMsgFromCSharp((int)MiriRel.SEVERITY_CODES.ADVICE, 9, 166, newSlave.physNum + 1, 0, 0, 0, ex);
					}
				}

				if (!pdoSettingOk)
				{
					MiriRel.CMessages.SetMsgFromCSharp((int)MiriRel.SEVERITY_CODES.ERROR, 9, 166, newSlave.physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_FAILED + " PDO error! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC118");
					TelmeDor.VELRETORMessageBox.Show(this, ZentaDex_Resource.DEVICEREPLEACE_FAILED + "\n PDO error! \n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC118", TelmeDor.CommonText.TextError, TelmeDor.VELRETORMessageBoxButtons.OK, TelmeDor.VELRETORMessageBoxIcon.Stop, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);

					deviceReplacingOk &= ret;
				}

				// PDOAssign and PDOConfig are taken from the old slave even when
				// SetPdoSettingsFrom reported failure.
				newSlave.PDOAssign = oldSlave.PDOAssign;
				newSlave.PDOConfig = oldSlave.PDOConfig;

				newSlave.SetEntryConnectFrom(oldSlave);

				// The startup list is copied only when both slaves have a nonzero mailProt;
				// CopyStartup works on the two physical positions and returns a byte that is
				// compared with ResultCoE.OK.
				if (oldSlave.mailProt > 0 && newSlave.mailProt > 0) // параметр был получен по CanOpen
				{
					// ser keeps the raw result so it can be shown in the dialog next to the error
					// code; the initial -3 is always overwritten.
					int ser = -3;
					byte b = AlnoTo.Direct.EtherCAT.SlaveSettings.CopyStartup(oldSlave.physNum, newSlave.physNum);
					ser = b;

					if (b != (byte)ResultCoE.OK)
					{
						MiriRel.CMessages.SetMsgFromCSharp((int)MiriRel.SEVERITY_CODES.ERROR, 9, 166, newSlave.physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_FAILED + " Startup error! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC11A");
						TelmeDor.VELRETORMessageBox.Show(this, ZentaDex_Resource.DEVICEREPLEACE_FAILED + "\n Startup error! \n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC11A" + " (" + ser + ")", TelmeDor.CommonText.TextError, TelmeDor.VELRETORMessageBoxButtons.OK, TelmeDor.VELRETORMessageBoxIcon.Stop, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);

						deviceReplacingOk &= ret;
					}

				}
				// Comments are copied even after a PDO or startup failure.
				SetCommentSettingsFrom(oldSlave, newSlave);

				return deviceReplacingOk;
			}
			catch
			{
				// physNum + 1 is the one-based position used in every log call of this method.
				MiriRel.CMessages.SetMsgFromCSharp((int)MiriRel.SEVERITY_CODES.ERROR, 9, 166, newSlave.physNum + 1, 0, 0, 0, ZentaDex_Resource.DEVICEREPLEACE_FAILED + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC172");

				return false;
			}
		}

		/// <summary>
		/// Decides whether newSlave may stand in for oldSlave. Vendor IDs must match and the
		/// mailProt bits with values 16 and 4 must agree; identical product code and revision then
		/// give true. Otherwise the product code must match, or the new slave's xmlCheckProductCode
		/// must be "NONE", and a differing revision is judged by xmlCheckRevisionNo. Every other
		/// case returns false.
		/// </summary>
		bool deviceSwapPossible(Slave oldSlave, Slave newSlave)
		{
			bool result = false;

			if (oldSlave.vendId == newSlave.vendId && ((int)oldSlave.mailProt & 16) == ((int)newSlave.mailProt & 16) && ((int)oldSlave.mailProt & 4) == ((int)newSlave.mailProt & 4))
			{
				bool identical = oldSlave.prodCode == newSlave.prodCode && oldSlave.revNum == newSlave.revNum;
				result = identical;
				// The serial-number rule below is only reached inside this branch, so identical
				// product code and revision are accepted whatever the serial numbers are.
				if (!identical)
				{

					if (oldSlave.prodCode == newSlave.prodCode || newSlave.xmlCheckProductCode == "NONE")
					{
						if (oldSlave.revNum == newSlave.revNum)
						{
							result = true;
						}
						else
						{
							// Reached only when the revisions differ, so "EQ" always yields false
							// here, and an unknown rule string falls to default and rejects the
							// swap.
							switch (newSlave.xmlCheckRevisionNo)
							{
								case "NONE":
									{

										result = true;
										break;
									}
								case "EQ":
									{

										result = oldSlave.revNum == newSlave.revNum;
										break;
									}
								case "EQ_OR_G":
									{

										result = oldSlave.revNum <= newSlave.revNum;
										break;
									}
								// The low 16 bits must be equal; for example, old 0x00010005 and
								// new 0x00020005 pass.
								case "LW_EQ":
									{

										result = ((oldSlave.revNum & 0xFFFF) == (newSlave.revNum & 0xFFFF));
										break;
									}

								case "LW_EQ_HW_EQ_OR_G":
									{

										// The low 16 bits must be equal and the new high 16 bits
										// must not be lower. Old 0x00020005 with new 0x00030005
										// gives 0x0005 == 0x0005 and 0x00020000 <= 0x00030000, so
										// true; new 0x00010005 fails.
										result = ((oldSlave.revNum & 0xFFFF) == (newSlave.revNum & 0xFFFF)) && !((oldSlave.revNum & 0xFFFF0000) > (newSlave.revNum & 0xFFFF0000));
										break;
									}

								case "HW_EQ":
									{

										result = ((oldSlave.revNum & 0xFFFF0000) == (newSlave.revNum & 0xFFFF0000));
										break;
									}

								case "HW_EQ_LW_EQ_OR_G":
									{

										// The high 16 bits must be equal and the new low 16 bits
										// must not be lower: old 0x00010004 with new 0x00010007
										// passes, with new 0x00010003 fails.
										result = ((oldSlave.revNum & 0xFFFF0000) == (newSlave.revNum & 0xFFFF0000)) && !((oldSlave.revNum & 0xFFFF) > (newSlave.revNum & 0xFFFF));
										break;
									}

								default:
									{

										result = false;
										break;
									}
							}
						}
						// The serial rule overrides any revision result and is also logged as an
						// error.
						if (oldSlave.serNum != newSlave.serNum && newSlave.xmlCheckSerialNo == "EQ")
						{
							MiriRel.CMessages.SetMsgFromCSharp((int)MiriRel.SEVERITY_CODES.ERROR, 9, 166, newSlave.physNum + 1, 0, 0, 0, "Device replacing is forbidden by SerialNo!" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC11B");
							result = false;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Runs only when the old slave has at least one comment. The new slave's list is replaced
		/// by a copy of the old lines, followed by a blank line, a timestamp line and a line giving
		/// the vendor ID, product code, revision and serial of both devices in hex. If building
		/// those lines throws, a short failure note is appended instead.
		/// </summary>
		void SetCommentSettingsFrom(Slave oldSlave, Slave newSlave)
		{
			if (oldSlave.commentList != null)
				if (oldSlave.commentList.Count > 0)
				{
					try
					{
						newSlave.commentList = new List<string>();

						foreach (string s in oldSlave.commentList)
						{
							newSlave.commentList.Add(s);
						}

						newSlave.commentList.Add("");
						newSlave.commentList.Add("Device was repleaced! Date: " + DateTime.Now);
						newSlave.commentList.Add("OldDevice: 0x" + oldSlave.vendId.ToString("X") + ", 0x" + oldSlave.prodCode.ToString("X") + ", 0x" + oldSlave.revNum.ToString("X") + ", 0x" + oldSlave.serNum.ToString("X") + " -> NewDevice: 0x" + newSlave.vendId.ToString("X") + ", 0x" + newSlave.prodCode.ToString("X") + ", 0x" + newSlave.revNum.ToString("X") + ", 0x" + newSlave.serNum.ToString("X"));
					}
					catch
					{
						newSlave.commentList.Add("");
						newSlave.commentList.Add("Device was repleaced, but repleace logging was failed!");
					}
				}
		}

		#region XML Support
		/// <summary>
		/// Invoked before the XML files are read: it locks the vendor tab and the slave tree and
		/// shows the progress bar from zero.
		/// </summary>
		void xmlStart()
		{
			tabVend.Enabled = false;
			tVSlaves.Enabled = false;
			pBarWork.Value = 0;
			pBarWork.Visible = true;
		}
		/// <summary>
		/// Undoes xmlStart, then writes the slave settings through StartDataCommunication and
		/// requests EoE initialisation. It raises reqState to at least ECAT_Init, comparing the
		/// underlying int values, so a higher requested state is kept.
		/// </summary>
		void xmlEnd()
		{
			tabVend.Enabled = true;
			tVSlaves.Enabled = true;
			pBarWork.Visible = false;
			StartDataCommunication();
			CallEoEIniCmdReq();
			if ((int)reqState < (int)EcatStates.ECAT_Init) reqState = EcatStates.ECAT_Init;
		}

		void pBarValue(int value)
		{
			pBarWork.Value = value;
		}
		/// <summary>
		/// Invoked by EcatXmlReader to hide the bar after a read failure.
		/// </summary>
		void pBarVisible(bool visible)
		{
			pBarWork.Visible = visible;
		}
		#endregion

		#region Support
		/// <summary>
		/// Parses a number: "#x1A" is read as hex and gives 26, "42" is read as decimal and gives
		/// 42. Null, empty, a lone "#" or any text that fails to parse yields 0, so a real 0 cannot
		/// be told apart from an error.
		/// </summary>
		uint convString(string str)
		{
			uint val = 0;
			try
			{
				if (str[0] == '#' && str[1] == 'x')
				{
					val = Convert.ToUInt32(str.Remove(0, 2), 16);
				}
				else
				{
					val = Convert.ToUInt32(str);
				}
			}
			catch
			{ val = 0; }
			return val;
		}

		/// <summary>
		/// Bytes that are not a readable image become a 1x1 bitmap instead of an exception, so the
		/// callers still add all three images.
		/// </summary>
		Bitmap byteToBMP(byte[] bmpData)
		{
			try
			{
				return new Bitmap(new MemoryStream(bmpData));
			}
			catch
			{
				return new Bitmap(1, 1);
			}
		}

		/// <summary>
		/// Returns a new bitmap of the same size with a red cross over the fixed top-left 15x15
		/// area, whatever the image size; the input is left unchanged. This variant sits one slot
		/// after the base icon, and tNodImage uses it for disconnected slaves.
		/// </summary>
		Bitmap NotConSign(Bitmap bm)
		{
			Bitmap bmSign = new Bitmap(bm.Width, bm.Height);
			Graphics g = Graphics.FromImage(bmSign);
			g.DrawImage(bm, 0, 0);
			Pen p = new Pen(Color.Red);
			p.Width = 2;
			g.DrawLine(p, 0, 0, 14, 14);
			g.DrawLine(p, 14, 0, 0, 14);
			g.Dispose();
			p.Dispose();
			return bmSign;
		}

		/// <summary>
		/// Frames a copy of the image with a 2-pixel red rectangle inset by one pixel; for a 16x14
		/// image the rectangle is drawn at 1,1 with size 13x11. This variant sits two slots after
		/// the base icon, and tNodImage uses it for unconfigured slaves.
		/// </summary>
		Bitmap ErrorSign(Bitmap bm)
		{
			Bitmap bmSign = new Bitmap(bm.Width, bm.Height);
			Graphics g = Graphics.FromImage(bmSign);
			g.DrawImage(bm, 0, 0);
			Pen p = new Pen(Color.Red);
			p.Width = 2;
			g.DrawRectangle(p, 1, 1, bmSign.Width - 3, bmSign.Height - 3);
			g.Dispose();
			p.Dispose();
			return bmSign;
		}

		/// <summary>
		/// Adds the base icon, then its crossed and framed variants, and returns the base index, so
		/// base+1 and base+2 are the variants. On an exception it returns 0, the index the tree
		/// uses for its root node.
		/// </summary>
		int convBmap(byte[] bmpData)
		{
			try
			{
				Bitmap bm = byteToBMP(bmpData);
				imL.Images.Add(bm);
				imL.Images.Add(NotConSign(bm));
				imL.Images.Add(ErrorSign(bm));
				return imL.Images.Count - 3;
			}
			catch { return 0; }
		}

		int convBmap(string strb)
		{
			try
			{
				// Decodes hex text two characters per byte, so "FF0A" gives {0xFF, 0x0A}. An odd
				// length or a non-hex pair throws and ends in return 0.
				byte[] bmpData = new byte[strb.Length / 2];
				for (int i = 0; i < strb.Length; i += 2)
				{
					bmpData[i / 2] = Convert.ToByte(strb.Substring(i, 2), 16);
				}
				Bitmap bm = new Bitmap(new MemoryStream(bmpData));

				// Only the width is compared. An image of any other width is scaled to a sizeTVBMP
				// square, and both source bitmaps are disposed once drawn.
				if (bm.Width != sizeTVBMP)
				{
					Bitmap bmSmall = (Bitmap)bm.Clone();
					Bitmap bmSource = bm;
					bm = new Bitmap(sizeTVBMP, sizeTVBMP);
					Graphics g = Graphics.FromImage(bm);
					System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
					g.DrawImage(bmSmall, new Rectangle(0, 0, bm.Width, bm.Height), 0, 0, bmSmall.Width, bmSmall.Height, GraphicsUnit.Pixel, ia);
					ia.Dispose();
					g.Dispose();
					bmSmall.Dispose();
					bmSource.Dispose();
				}
				// Uses the same three-image layout as the byte-array overload.
				imL.Images.Add(bm);
				imL.Images.Add(NotConSign(bm));
				imL.Images.Add(ErrorSign(bm));
				return imL.Images.Count - 3;
			}
			catch { return 0; }
		}

		/// <summary>
		/// Adds a single icon with no variants, taken from the hex column ImageData16x14 or, if
		/// that fails, from the file named in ImageFile16x14 under path. Returns its index, or 0 if
		/// both fail.
		/// </summary>
		int convBmap(System.Data.DataRowView row, string path)
		{
			try
			{
				string strb = row["ImageData16x14"].ToString();
				Byte[] bmpData = new byte[strb.Length / 2];
				for (int i = 0; i < strb.Length; i += 2)
				{
					bmpData[i / 2] = Convert.ToByte(strb.Substring(i, 2), 16);
				}
				MemoryStream stream = new MemoryStream(bmpData);
				imL.Images.Add(new Bitmap(stream));
				return imL.Images.Count - 1;
			}
			catch
			{
				try
				{
					imL.Images.Add(new Bitmap(path + "\\" + row["ImageFile16x14"].ToString()));
					return imL.Images.Count - 1;
				}
				catch (Exception ex)
				{
					string str = ex.Message;
					return 0;
				}
			}
		}


		/// <summary>
		/// Disconnected slaves get red text and the crossed icon (bmp+1). Connected but
		/// unconfigured slaves get a CONFIG prefix, red text and the framed icon (bmp+2); all
		/// others get the tree colour and the base icon. Disabled and Detachable then override the
		/// colour, and Detachable wins when both are set because it is applied last.
		/// </summary>
		void tNodImage(ref TreeNode tn, Slave sl)
		{
			if (!sl.Connected)
			{
				tn.Text = sl.GetNumbofPos() + sl.GetConnectionStr();//строка номера позиции в файле
				tn.ForeColor = Color.Red;
				tn.ImageIndex = sl.bmp + 1;
				tn.SelectedImageIndex = sl.bmp + 1;
			}
			else if (!sl.conf)
			{ // not configured
				tn.Text = "CONFIG " + sl.GetNumbofPos() + sl.GetConnectionStr();
				tn.ForeColor = Color.Red;
				tn.ImageIndex = sl.bmp + 2;
				tn.SelectedImageIndex = sl.bmp + 2;
			}
			else
			{
				tn.Text = sl.GetNumbofPos() + sl.GetConnectionStr();
				tn.ForeColor = tVSlaves.ForeColor;
				tn.ImageIndex = sl.bmp;
				tn.SelectedImageIndex = sl.bmp;
			}
			if (sl.Disabled)
			{
				tn.ForeColor = Color.Yellow;
			}
			if (sl.Detachable)
			{
				tn.ForeColor = Color.Green;
			}
		}


		/// <summary>
		/// Rebuilds the tree with the root node at index 0 and one node for each non-deleted slave;
		/// treeV_edit stays true for the whole rebuild.
		/// </summary>
		private void fillTVSlave()
		{
			treeV_edit = true;
			tVSlaves.SuspendLayout();
			tVSlaves.Nodes.Clear();
			tVSlaves.ImageList = imL;
			TreeNode ehu = new TreeNode(ZentaDex_Resource.EHU);
			ehu.ImageIndex = 0; ehu.SelectedImageIndex = 0;
			tVSlaves.Nodes.Add(ehu);

			// head is the top-level index of the last connected HEAD slave. Later connected LVDS
			// slaves become its children, and other slaves in between do not reset it. LVDS slaves
			// seen before any head go to the top level.
			int head = -1;
			int element = -1;
			string str = "";
			foreach (Slave sl in slaves)
				if (!sl.Deleted)
				{
					TreeNode binSlave = new TreeNode(str);
					tNodImage(ref binSlave, sl);
					binSlave.Tag = sl;

					if (sl.phys == DevPhys.LVDS && head != -1 && sl.Connected)
					{
						tVSlaves.Nodes[head].Nodes.Add(binSlave);
					}
					else
					{
						element = tVSlaves.Nodes.Add(binSlave);
					}
					// element is the index returned by the last top-level Add, so a connected HEAD
					// slave records its own node.
					if (sl.phys == DevPhys.HEAD && sl.Connected)
						head = element;

				}


			treeV_edit = false;
			tVSlaves.SelectedNode = ehu;
			tVSlaves.ExpandAll();
			tVSlaves.ResumeLayout();
		}

		/// <summary>
		/// Writes each slave's timeouts, DC sync values and mailbox sync managers into
		/// SlaveSettings, then sets firstSettingOk and raises the welcome event at 100. Returns
		/// false only when an exception escapes the per-slave steps.
		/// </summary>
		bool StartDataCommunication()
		{
			try
			{
				// i_n is the slave's position in slaves and also advances for deleted slaves, so
				// SlaveSettings indices match list positions; only the first numSlave entries are
				// written.
				int i_n = 0;
				foreach (Slave sl in slaves)
				{
					if (i_n < numSlave)
						if (!sl.Deleted)
						{
							for (int i = 0; i < 6; i++)
							{
								switch (i)
								{
									case 0:
										{
											SlaveSettings.SetTime(i_n, i, sl.time.BackInit);
											break;
										}
									case 1:
										{
											SlaveSettings.SetTime(i_n, i, sl.time.BackSafeOp);
											break;
										}
									case 2:
										{
											SlaveSettings.SetTime(i_n, i, sl.time.PreOp);
											break;
										}
									case 3:
										{
											SlaveSettings.SetTime(i_n, i, sl.time.Req);
											break;
										}
									case 4:
										{
											SlaveSettings.SetTime(i_n, i, sl.time.Res);
											break;
										}
									case 5:
										{
											SlaveSettings.SetTime(i_n, i, sl.time.SafeOp);
											break;
										}
								}
							}
							// With DC in use, nine values go to slots 0 to 8; otherwise a single
							// call is made with slot 103 and value 0.
							if (sl.dcSyncUsed == true)
							{
								SlaveSettings.SetDcSync(i_n, 0, sl.dcConf.assignActivate);
								SlaveSettings.SetDcSync(i_n, 1, sl.dcConf.cycleT0);
								SlaveSettings.SetDcSync(i_n, 2, sl.dcConf.shiftT0);
								SlaveSettings.SetDcSync(i_n, 3, sl.dcConf.cycleT1);
								SlaveSettings.SetDcSync(i_n, 4, sl.dcConf.shiftT1);
								SlaveSettings.SetDcSync(i_n, 5, sl.dcConf.factorTimeT0);
								SlaveSettings.SetDcSync(i_n, 6, sl.dcConf.factorShTimeT0);
								SlaveSettings.SetDcSync(i_n, 7, sl.dcConf.factorTimeT1);
								SlaveSettings.SetDcSync(i_n, 8, sl.dcConf.factorShTimeT1);
							}
							else
							{
								SlaveSettings.SetDcSync(i_n, 103, 0);
							}
							// Mailbox and bootstrap sync managers are written separately, and a
							// failing SetSM is swallowed so the remaining slaves are still
							// written.
							if (sl.mail == true)
							{
								try
								{
									SlaveSettings.SetSM(i_n, 1, -1, sl.mailIn.physStartAddr, sl.mailIn.defSize, sl.mailIn.controlByte, sl.mailOut.chEnable, 3);
									SlaveSettings.SetSM(i_n, 0, -1, sl.mailOut.physStartAddr, sl.mailOut.defSize, sl.mailOut.controlByte, sl.mailOut.chEnable, 3);
								}
								catch
								{ }
							}
							if (sl.bootstrap == true)
							{
								try
								{
									SlaveSettings.SetSM(i_n, 0, -1, sl.mailOutBoot.physStartAddr, sl.mailOutBoot.defSize, sl.mailOutBoot.controlByte, sl.mailOutBoot.chEnable, 4);
									SlaveSettings.SetSM(i_n, 1, -1, sl.mailInBoot.physStartAddr, sl.mailInBoot.defSize, sl.mailInBoot.controlByte, sl.mailOutBoot.chEnable, 4);
								}
								catch
								{ }
							}
						}
					++i_n;
				}
				firstSettingOk = true;

				TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(TelmeDor.WelcomeProcIndex.Param, 100, ZentaDex_Resource.ECAT_Ready);

				return true;
			}
			catch
			{
				return false;
			}
		}

		

		/// <summary>
		/// Computes FMMU lengths and logical addresses directly from the PDO entries. Each entry's
		/// bshift is its bit offset within its sync manager, and each sync manager's bshift is its
		/// byte offset within the FMMU. For example, entries of 1, 8 and 16 bits get offsets 0, 1
		/// and 9; the sync manager is then 25 bits and adds 4 bytes.
		/// </summary>
		private bool CalcLogicalAddrXXX()
		{
			try
			{
				logOut = 0x1000000;
				logIn = 0x2000000;
				foreach (Slave sl in slaves)
				{
					if (!sl.Deleted)
					{
						foreach (FMMU fma in sl.fmmu)
						{
							fma.length = 0;
							

							foreach (SM sm in fma.sm)
							{
								sm.length = 0;
								
								foreach (PDO pd in sm.pdos)
								{
									foreach (Entry en in pd.entries)
									{
										en.bshift = sm.length;
										sm.length += en.bitlen;
									}
								}
								
								// While the FMMU length is still zero, the current sync manager's
								// start is taken; after that only a lower start replaces it.
								if (fma.length == 0)
								{
									fma.physStartAddr = sm.physStartAddr;
								}
								else
								{
									if (fma.physStartAddr > sm.physStartAddr) fma.physStartAddr = sm.physStartAddr;
								}
								
								sm.bshift = fma.length;
								uint m8 = sm.length % 8;
								fma.length += (ushort)(sm.length / 8);
								
								if (m8 > 0) fma.length++;
							}
							if (fma.length > 0)
							{
								fma.logicalEndBit = 7;
								
								if (sl.Connected) fma.chEnable = 1;
								else fma.chEnable = 0;
							}
							// Outputs get readWriteEnable 2 and inputs get 1. Only connected
							// slaves receive a logical address, and each advances the shared
							// logOut or logIn counter by its byte length, so addresses are packed
							// in slave order.
							if (fma.name == FMMUName.Outputs)
							{
								fma.readWriteEnable = 2;
								
								if (sl.Connected)
								{
									fma.logicalAddr = this.logOut;
									this.logOut += fma.length;
								}
							}
							else if (fma.name == FMMUName.Inputs)
							{
								fma.readWriteEnable = 1;
								
								if (sl.Connected)
								{
									fma.logicalAddr = this.logIn;
									this.logIn += fma.length;
								}
							}
							
							fma.logicalStartBit = 0;
							
							fma.physStartBit = 0;
						}
					}
				}
				
				return true;
			}
			catch { return false; }
		}

		/// <summary>
		/// Resets logOut and logIn to their start values, then lets each non-deleted slave place
		/// its FMMUs and advance the counters passed by reference, so slave order sets the layout.
		/// </summary>
		private bool CalcLogicalAddr()
		{
			try
			{
				logOut = 0x1000000;
				logIn = 0x2000000;
				foreach (Slave sl in slaves)
				{
					if (!sl.Deleted)
					{
						sl.CalcFmmuLogicAddr(ref logIn, ref logOut);
					}
				}
				return true;
			}
			catch { return false; }
		}
		#endregion
	}
}
