/*
 * Moves the EtherCAT slave configuration between the form's slave list, the real-time side reached
 * through AlnoTo.Direct.EtherCAT.SlaveSettings, and the binary file ECATdef.sys, and rebuilds the
 * per-slave tab pages. SendData pushes the FMMU, SM and PDO-entry layout of each connected slave,
 * numbered by list position, and readSlParamsFromRealTime reads those layouts back into Slave
 * objects. saveSl writes the file and readSlParams reads it, matching its records to scanned
 * slaves. Selecting a tree node initialises the views and calls setTabVisible, which picks the
 * visible pages from security level, EtherCAT state, mailbox protocols and vendor and product
 * codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using MiriRel;
using JALDERIO.ECAT;
using AlnoTo;
using AlnoTo.Direct.EtherCAT;


namespace JALDERIO
{
	public partial class EtherCat : TouchForm
	{

		/// <summary>
		/// Walks the slaves in list order and uses each slave's position as the slave number passed
		/// to every SlaveSettings call. Only slaves that are connected and whose position is below
		/// numSlave are sent. Any exception ends the walk and returns false, and whatever was sent
		/// before it stays in place.
		/// </summary>
		private bool SendData()
		{
			try
			{
				// readSlParams sets slComReCalcEn when it loads a file version above 0.75, so
				// logical addresses are then recomputed before any FMMU data is taken.
				if (slComReCalcEn)
				{
					CalcLogicalAddr();
				}
				
				int numSl = 0;
				
				foreach (Slave sl in slaves)   // configure FMMUs
				{
					if (numSl < numSlave && sl.Connected)
					{
						// Position of this FMMU within the slave. It is passed to SetSm so that
						// each SM is registered against the FMMU it sits under in the object tree.
						int fmmuIndex = 0;
						foreach (FMMU fm in sl.fmmu)
						{
							byte[] fmmuData = fm.GetData();
							
							AlnoTo.Direct.EtherCAT.SlaveSettings.SetFmmu(ref fmmuData, fmmuIndex, numSl, (byte)fm.name);

							foreach (SM smm in fm.sm)   // configure SMs
							{
								byte[] smData = smm.GetData();
								AlnoTo.Direct.EtherCAT.SlaveSettings.SetSm(ref smData, smm.smid, numSl, fmmuIndex);

								foreach (PDO pdo in smm.pdos)   // configure PDOs
								{
									foreach (Entry entry in pdo.entries)   // configure Entries
									{
										// Entries with a negative idxAddr or typeIdx are skipped.
										if ((entry.idxAddr >= 0) && (entry.typeIdx >= 0))
										{
                                            //Modify for analog slave
										    if ((sl.type == SlType.ECAT_OUT) && (entry.idxAddr == 30))
										    {
                                                // Only this branch passes bshift unchanged, in bits.
                                                // Every other branch divides it by 8.
                                                AlnoTo.Direct.EtherCAT.SlaveSettings.SetEntry((int)sl.type, entry.typeIdx, (uint)entry.idxAddr, (uint)smm.smid, entry.bshift, numSl);
										    }
                                            else if ((sl.type == SlType.KB2ECAT) 
                                                && (entry.idxAddr >= 5) && (entry.idxAddr <= 7))       //Modify for KB2 slave
                                            {
                                                //Data shift is done in the SM 
                                                AlnoTo.Direct.EtherCAT.SlaveSettings.SetEntry((int)SlType.CONST, entry.typeIdx, (uint)(entry.idxAddr - 5), (uint)smm.smid, entry.bshift/8, numSl);
                                            }
                                            else if ((sl.type == SlType.KB2ECAT) 
                                                && (entry.idxAddr == 33))       //Modify for KB2 slave
                                            {
                                                // Like the idxAddr 5 to 7 branch above, which sends
                                                // CONST addresses 0 to 2, this remaps a KB2ECAT
                                                // entry, here to a SYSVAR entry at address 0.
                                                AlnoTo.Direct.EtherCAT.SlaveSettings.SetEntry((int)SlType.SYSVAR, entry.typeIdx, 0, (uint)smm.smid, entry.bshift / 8, numSl);
                                            }
                                            else if ((sl.type == SlType.KB2ECAT)
                                                && (entry.idxAddr == 10))       //Modify for KB2 slave
                                            {
                                                // idxAddr 10 on a KB2ECAT slave is sent as a COE
                                                // entry at address 0.
                                                AlnoTo.Direct.EtherCAT.SlaveSettings.SetEntry((int)SlType.COE, entry.typeIdx, 0, (uint)smm.smid, entry.bshift / 8, numSl);
                                            }
                                            else if ((sl.type == SlType.DRIVE)
                                                && (entry.idxAddr == 40))       //Modify for Drive -Velocity
                                            {
                                                // A drive entry at idxAddr 40 is sent as a SYSVAR
                                                // entry at address 0.
                                                AlnoTo.Direct.EtherCAT.SlaveSettings.SetEntry((int)SlType.SYSVAR, entry.typeIdx, 0, (uint)smm.smid, entry.bshift / 8, numSl);
                                            }
                                            else
                                            {
                                                // The default case keeps the slave's own type and
                                                // address and turns bshift from bits into bytes. For
                                                // example, bshift 24 gives 3, and a bshift that is
                                                // not a multiple of 8 is truncated, so 12 gives 1.
                                                AlnoTo.Direct.EtherCAT.SlaveSettings.SetEntry((int)sl.type, entry.typeIdx, (uint)entry.idxAddr, (uint)smm.smid, entry.bshift/8 , numSl);
                                            }
                                        }
									}
								}
							}
							fmmuIndex++;
						}
						// conf marks the slave as sent. SaveSlaveSettings warns about connected
						// slaves whose conf is still false.
						sl.conf = true;
						foreach (SM smm in sl.extraSM)   // configure SMs
						{
							byte[] smData = smm.GetData();
							// extraSM holds process-data SMs that readSlParamsFromRealTime could
							// not attach to an FMMU. They are sent with FMMU index -3 instead of a
							// real position.
							AlnoTo.Direct.EtherCAT.SlaveSettings.SetSm(ref smData, smm.smid, numSl, -3);
						}
					}
					// The counter advances outside the connected check, so a disconnected slave
					// still uses up its number and later slaves keep their list positions.
					numSl++;				
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Rebuilds tabVend from scratch. Every optional page is hidden, the Visible flags are set
		/// again for the selected slave (or for the master view when sl is null), and the pages are
		/// then re-added from those flags in a fixed order. The flags only carry the decision to
		/// the rebuild step, so the on-screen order comes from the Add sequence.
		/// setTabVisibleActive is true while this runs.
		/// </summary>
		private void setTabVisible(Slave sl)
		{
			setTabVisibleActive = true;
			// Remembers the page the user was on so it can be selected again after the rebuild.
			// tabOnline is the fallback when no page is selected.
			TabPage savedTab = tabOnline;

			if (this.tabVend.SelectedIndex >= 0)
			{
				savedTab = tabVend.TabPages[tabVend.SelectedIndex];
			}

			this.tabVend.Visible = false;
			// The control is hidden and its layout suspended while all pages are removed and
			// re-added. The ResumeLayout and Visible calls at the end undo this.
			this.tabVend.SuspendLayout();
			this.tabVend.TabPages.Clear();

			this.tabFoE.Visible = false;
			this.tabEoE.Visible = false;
			this.tabDrv.Visible = false;
			this.tabMem.Visible = false;
			this.tabOnline.Visible = false;

			this.tabVendor.Visible = true;
			this.tabAnalog.Visible = false;
			this.tabSoE.Visible = false;
			this.tabPDO2.Visible = false;
			this.tabFrameCnt.Visible = false;
			this.tabEmulEthernet.Visible = false;
			// The mailbox view is stopped on every rebuild. Further down it is started again only
			// when the SoE/CoE page is shown and was the remembered page.
			this.mailBoxWin1.MailBox_Stop();
			this.tabSetNct.Visible = false;
			this.tabUnSet.Visible = false;
			this.tabDC.Visible = false;
			this.tabEeprom.Visible = false;
			this.tabPDOSet.Visible = false;
			this.tabStartup.Visible = false;
			this.tabTimeouts.Visible = false;
			tabDictionary.Visible = false;
			tabModules.Visible = false;
			tabDiagnostic.Visible = false;
			tabComment.Visible = false;
		    this.tabBalance.Visible = false;
            this.tabXml.Visible = false;
            this.tabTopology.Visible = false;   
			if (sl != null)
			{
				// Most pages below also require security < 1. This block is further limited to the
				// case where NCT300 mode is off.
				if (!AlnoTo.Direct.Config.NCT300Mode && security < 1)    // show drive settings when there is really drive
				{
					switch (sl.type)
					{
                            case SlType.DRIVE:
                            tabDrv.Visible = true;
							if ((sl.mailProt & MailProt.SOE) == MailProt.SOE)  //SoE mailbox support
							{
								this.tabSoE.Visible = true;
							}
							if ((sl.mailProt & MailProt.FOE) == MailProt.FOE)  //FoE mailbox support
							{
								this.tabFoE.Visible = true;
							}
							break;
					}

					// The NctDevices and NctIo groups receive the same six pages.
					if (sl.GroupType == "NctDevices")
					{
						tabPDO2.Visible = true;
						tabOnline.Visible = true;
						tabPDOSet.Visible = true;
						tabTimeouts.Visible = true;
						tabMem.Visible = true;
						tabEeprom.Visible = true;
					}

					if (sl.GroupType == "NctIo")
					{
						tabPDO2.Visible = true;
						tabOnline.Visible = true;
						tabPDOSet.Visible = true;
						tabTimeouts.Visible = true;
						tabMem.Visible = true;
						tabEeprom.Visible = true;
					}

					
				}
				//SettingsData
				getSlInfo(sl.physNum);

				// Both settings pages need the slave to have at least one FMMU.
				if (security < 1 && sl.fmmu.Count > 0)
				{
					// Product codes 0x8 and 0x10 are left out of the NCT settings page, but they
					// still get the generic page added below.
					if (sl.vendId == 0x0000052E && sl.prodCode != 0x8 && sl.prodCode != 0x10)    //only for slaves of the own vendor
					{
						tabSetNct.Visible = true;
						settingNCTView1.RefreshData();
					}
					tabUnSet.Visible = true;
					setUnknow1.RefreshData();
				}
				if (!sl.Disabled && security < 1 && sl.slotDescription != null)
				{
					this.tabModules.Visible = true;
					modulesView1.Init(sl, Modules, vendors);
				}

				if (!sl.Disabled && security < 1)
				{
					this.tabComment.Visible = true;
					commentView1.Init(sl, slaves);
				}

				if (security < 1 && sl.vendId == 0x0000052E && sl.prodCode == 0x00000010 && sl.revNum == 0)    //only for SAS-CIA402
				{
					this.tabBalance.Visible = true;
				}
				if (!sl.Disabled)
				{
					if (actState >= AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_PreOp)  //Startup protocols make sense only if PREOP or greater is reached
					{
						if ((sl.mailProt & MailProt.SOE) == MailProt.SOE || (sl.mailProt & MailProt.COE) == MailProt.COE)
						{
							if (security < 1)
							{
                                    tabStartup.Visible = true;      // startup SDOs and IDNs MUST stay visible for any case, even on device page
								this.startupView1.Init(sl, slaves);
							}
						}
						if ((security < 1))
						{
							this.tabPDOSet.Visible = true;
							if (savedTab == tabPDOSet)     // Only if necessary at this moment (required time for open dialog > 800ms)
							{
								this.pdoSettingsView1.Init(sl);
							}
							this.tabTimeouts.Visible = true;
							this.timeoutView1.Init(sl);
						}
                        if (security < 1)
                        {
                            this.tabEeprom.Visible = true;
                            this.tabMem.Visible = true;  //moved buttons to ecatMemoryView
                        }
					}
					// The DC page needs SafeOp or higher, or simulation-only mode, plus at least
					// one DC option on the slave.
					if (actState >= AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_SafeOp || this.bOnlySim)
					{
						if (security < 1 && (sl.dcOpt != null && sl.dcOpt.Count > 0))
						{
							this.tabDC.Visible = true;
							this.dcSyncView1.Init(sl);
						}
					}
				}
				// Online pages are only considered for a slave that is enabled and connected.
				if (!sl.Disabled && sl.Connected)
				{
					if (actState >= AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_PreOp) //Online protocols make sense only if PREOP or greater is reached
					{
						this.tabOnline.Visible = true;
					}
					// This test is strictly greater than SafeOp, unlike the PreOp tests above,
					// which use >=.
					if (actState > AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_SafeOp && security < 1)
					{
						if ((sl.mailProt & MailProt.FOE) == MailProt.FOE)
						{
							this.tabFoE.Visible = true;
							this.foEview1.Init(sl);
						}
						if ((sl.mailProt & MailProt.EOE) == MailProt.EOE)
						{
							this.tabEoE.Visible = true;
							this.eoEview1.Init(sl);
						}
					}
					if (actState > AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_SafeOp && security < 1)
					{
						if ((sl.mailProt & MailProt.SOE) == MailProt.SOE || (sl.mailProt & MailProt.COE) == MailProt.COE)
						{
							if (security < 1)
							{
								this.mailBoxWin1.ChangeActSlave(sl);
								if ((sl.mailProt & MailProt.COE) == MailProt.COE)
								{
									// The shared mailbox page is titled CoE whenever the slave
									// supports CoE, even if it also supports SoE.
									tabSoE.Text = "CoE";
								}
								else
								{
									tabSoE.Text = "SoE";
								}
								this.tabSoE.Visible = true;
								// The mailbox view is started only when its page was the
								// remembered one. Otherwise it stays stopped.
								if (savedTab == tabSoE)
								{
									mailBoxWin1.MailBox_Start();
								}
								else
								{
									mailBoxWin1.MailBox_Stop();
								}
							}
						}
						// For this vendor code, the product codes in the case list show the drive
						// page and product code 8 shows the analog page. Other codes add nothing
						// here.
						if (sl.vendId == 0x0000052E)
						{
							switch (sl.prodCode)
							{
								case 0x0064:        //nct100				
								case 0x000D:		//nctAxis11
								case 0x0032:		//nctIndu
								case 0x0033:		//nctCrossFeed
								case 0x0011: case 0x0012: case 0x0013: case 0x0014:	// 17,18,19,20 nctCompactC1-C4
								case 0x0015: case 0x0016: case 0x0017: case 0x0018:  //21,22,23,24 nctCompactC1-C4N
								case 0x0070:		//nct112 - QuadEncoder Ch Drive
									this.tabDrv.Visible = true;
									break;
								case 8:
									analogTempView1.Init(sl, numSlave);
									this.tabAnalog.Visible = true;
									break;
							}
						}
						// Only the low four bits of ALstate are compared, so 0x14 counts as 4 and
						// passes, while 0x12 counts as 2 and does not.
						if ((byte)sl.ALstate % 16 >= 4)  // SAFEOP / OP
						{
							if (security < 1)
							{
								this.tabPDO2.Visible = true;
							}
						}
					}
				}
			}
			else
			{
				// Master view, with no slave selected: frame counter, XML and diagnostic pages are
				// shown, and the vendor page is dropped.
				this.tabFrameCnt.Visible = true;
				// The Ethernet emulation page appears only when GetpcapCapable returns 0.
				this.tabEmulEthernet.Visible = (AlnoTo.Direct.EtherCAT.State.GetpcapCapable() == 0);

				this.tabVendor.Visible = false;
				this.xmlSettingsView1.Init(slaves);
				tabXml.Visible = true;
				tabDiagnostic.Visible = true;
			}

			// Pages are appended in this fixed order, whatever order their flags were set in
			// above.
			if (tabVendor.Visible)
			{
				this.tabVend.TabPages.Add(tabVendor);
			}
			if(tabUnSet.Visible)
			{
				this.tabVend.TabPages.Add(tabUnSet);
			}
			if (tabSetNct.Visible)
			{
				this.tabVend.TabPages.Add(tabSetNct);
			}
			if (tabPDO2.Visible)
			{
				this.tabVend.TabPages.Add(tabPDO2);
			}
			if (tabOnline.Visible)
			{
				this.tabVend.TabPages.Add(tabOnline);
			}
			if (tabDrv.Visible)
			{
				this.tabVend.TabPages.Add(tabDrv);
			}
			if (tabAnalog.Visible)
			{
				this.tabVend.TabPages.Add(tabAnalog);
			}
			if (tabSoE.Visible)
			{
				this.tabVend.TabPages.Add(tabSoE);
			}
			if (tabFoE.Visible)
			{
				this.tabVend.TabPages.Add(tabFoE);
			}
			if (tabEoE.Visible)
			{
				this.tabVend.TabPages.Add(tabEoE);
			}
			if (tabFrameCnt.Visible)
			{
				this.tabVend.TabPages.Add(tabFrameCnt);
			}
			if (tabEmulEthernet.Visible)
			{
				this.tabVend.TabPages.Add(tabEmulEthernet);
			}
			if (tabStartup.Visible)
			{
				this.tabVend.TabPages.Add(tabStartup);
			}
			if (tabPDOSet.Visible)
			{
				this.tabVend.TabPages.Add(tabPDOSet);
			}
			if (tabDC.Visible)
			{
				this.tabVend.TabPages.Add(tabDC);
			}
			if (tabDictionary.Visible)
			{
				this.tabVend.TabPages.Add(tabDictionary);
			}
			if (tabComment.Visible)
			{
				this.tabVend.TabPages.Add(tabComment);
			}
			if (tabTimeouts.Visible)
			{
				this.tabVend.TabPages.Add(tabTimeouts);
			}
			if (tabMem.Visible)
			{
				this.tabVend.TabPages.Add(tabMem);
			}
			if (tabEeprom.Visible)
			{
				this.tabVend.TabPages.Add(tabEeprom);
			}
			if (tabModules.Visible)
			{
				this.tabVend.TabPages.Add(tabModules);
			}
			if (tabBalance.Visible)
			{
				this.tabVend.TabPages.Add(tabBalance);
			}
			if (tabDiagnostic.Visible)
			{
				this.tabVend.TabPages.Add(tabDiagnostic);
			}
            if (tabXml.Visible)
                this.tabVend.TabPages.Add(tabXml);
            if (tabTopology.Visible)
                this.tabVend.TabPages.Add(tabTopology);

            // The previous selection is restored only if that page was re-added. Otherwise the
            // control keeps its own default selection.
            if (tabVend.TabPages.Contains(savedTab))
				this.tabVend.SelectedIndex = this.tabVend.TabPages.IndexOf(savedTab);

			tabVend.Refresh();
			this.tabVend.ResumeLayout();
			this.tabVend.Visible = true;
			this.setTabVisibleActive = false;
		}

		/// <summary>
		/// Does nothing while treeV_edit is set. The node's Tag holds the Slave, and a null Tag
		/// stands for the master node, which only gets a tab rebuild. ecatEepromView1 is told
		/// whether the EEPROM page is selected using the page layout left by the previous
		/// selection, while vendorView1 gets the same test after setTabVisible has rebuilt the
		/// pages. Any exception disables tabVend.
		/// </summary>
		private void tVSlaves_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (treeV_edit)
				return;
			
			try
			{
				Slave sl = (Slave)this.tVSlaves.SelectedNode.Tag;

				// SlaveSettingsCopy is called before the null check, so it also runs for the
				// master node.
				SlaveSettingsCopy(sl);

				if (sl == null)
				{
					setTabVisible(sl);
					return;
				}
				else
				{
					pdoView1.Init(sl, sl.physNum);
					settingNCTView1.Init(sl, ncdatas);
					setUnknow1.Init(sl, ref ncdatas, this);
					ecatEepromView1.Init(sl, (tabEeprom.Visible && tabVend.SelectedIndex >= 0 && tabVend.SelectedIndex == tabVend.TabPages.IndexOf(tabEeprom)));
					ecatDiagnosticView1.Init(sl, this.slaves, this.imL);
					balanceView1.Init(sl);
					driveTabOld1.Init(sl, numSlave);
					setTabVisible(sl);
					this.tabVend.Enabled = true;
					vendorView1.Init(sl, (tabVendor.Visible && tabVend.SelectedIndex >= 0 && tabVend.SelectedIndex == tabVend.TabPages.IndexOf(tabVendor)));
				}
			}
			catch { this.tabVend.Enabled = false; }
		}

		/// <summary>
		/// Tints the selected node while the tree lacks focus so the selection stays visible.
		/// tVSlaves_GotFocus restores the tree's own background colour.
		/// </summary>
		private void tVSlaves_LostFocus(object sender, System.EventArgs e)
		{
			try
			{
				if (tVSlaves.SelectedNode != null)
				{
					tVSlaves.SelectedNode.BackColor = CalraDor.Display.ColorInactiveCaption;
				}
			}
			catch
			{ }
		}

		private void tVSlaves_GotFocus(object sender, System.EventArgs e)
		{
			try
			{
				if (tVSlaves.SelectedNode != null)
				{
					tVSlaves.SelectedNode.BackColor = tVSlaves.BackColor;
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Finds a row in ncData by the three-part key (tid, 0, addrid) and returns its Entry
		/// column. Returns an empty string when no row matches or when Find throws.
		/// </summary>
		private string searchIdName(int tid, int addrid)
		{
			object[] findId = {tid, 0, addrid };
			try
			{
				DataRow r = ncData.Rows.Find(findId);
				if (r != null)
				{
					return r["Entry"].ToString();
				}
				else
				{
					return "";
				}
			}
			catch (Exception ex)
			{
				string s = ex.Message;
			}
			return "";
		}

		/// <summary>
		/// Writes ECATdef.sys as follows: Slave.SlaveVersion, then for each slave its list index
		/// followed by whatever Slave.saveSl writes, then 99 as an end marker. readSlParams reads
		/// the same layout and treats 99 in the index position as the end. FileMode.Create
		/// truncates the old file, so if one slave fails to write, the method returns false, the
		/// file keeps only the records written so far, and no file-modified event is fired.
		/// </summary>
		private bool saveSl()
		{
			try
			{
				string fName = TelmeDor.Config.PathECATXml + "ECATdef.sys";
				// The file's existence is checked before it is truncated so the file-modified
				// event can report whether the file already existed.
				Boolean fExists = new FileInfo(fName).Exists;

				using (BinaryWriter fs = new BinaryWriter(File.Open(fName, FileMode.Create)))
				{
					fs.Write(Slave.SlaveVersion);
					int i = 0;
					foreach (Slave sl in slaves)
					{
						fs.Write(i);
						if (!sl.saveSl(fs))
						{
							return false;
						}
						i++;
					}
					fs.Write(99);
				}
				VELRETOREventClass.EventFileModifiedFire(fName, fExists);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// For each slave with fileInfoRdy set, rebuilds FMMUs, SMs, PDOs and entries by querying
		/// the real-time side slot by slot, where each Get call returns 1 on success. SMs are tied
		/// to FMMUs by fmmuId, PDOs to SMs by smIndex, and entries to PDOs by PdoIndex, so the four
		/// scans must run in this order. Results are appended to the slave's existing lists without
		/// clearing them.
		/// </summary>
		private bool readSlParamsFromRealTime()
		{
			try
			{
				bool ret = true;
				foreach (Slave sl in slaves)
				{
					if (sl.fileInfoRdy)
					{
						sl.conf = true;
						List<SM> sml = new List<SM>();
						SortedList<UInt16, PDO> pdol = new SortedList<UInt16, PDO>();

						for (int fi = 0; fi < 16; fi++)
						{
							byte[] fmmuData = new byte[10 + 6];
							byte name = 0;

							if (1 != AlnoTo.Direct.EtherCAT.SlaveSettings.GetFmmu(sl.physNum, fi, ref fmmuData, ref name))    //Slave, order, data, name
							{
								break;
							}
							// A zero name marks an unused FMMU slot. It is skipped without ending
							// the loop, so later slots are still read.
							if (name != 0)
							{
								FMMUName flag = (FMMUName)name;
								FMMU fm = new FMMU(flag.ToString());
								fm.SetData(fmmuData);
								sl.fmmu.Add(fm);
							}
						}

						for (int si = 0; si < 16; si++)
						{
							SM sm = new SM("", 0, si);
							byte enableByte = 0;

							if (1 != AlnoTo.Direct.EtherCAT.SlaveSettings.GetSM(sl.physNum, si, ref sm.fmmuId, ref sm.physStartAddr,
									ref sm.defSize, ref sm.controlByte, ref sm.chEnable, ref enableByte))
							{
								break;
							}

							// An enable byte of 0 ends the SM scan, so only SMs that run without a
							// gap from index 0 are read.
							if (enableByte == 0)
								break;

							string smNamestring = "Not Used";

							// Enable byte 3 marks a mailbox SM. Any such SM sets sl.mail, but only
							// SM0 and SM1 are stored as mailbox out and in. Values 1 and 2 are
							// outputs and inputs, and any other value stops the scan.
							if (enableByte == 3)
							{
								if (si == 0)
								{
									smNamestring = "MBoxOut";
									sl.mailOut = sm;
								}
								else if (si == 1)
								{
									smNamestring = "MBoxIn";
									sl.mailIn = sm;
								}
								sl.mail = true;
							}
							else if (enableByte == 1)
							{
								smNamestring = "Outputs";
							}
							else if (enableByte == 2)
							{
								smNamestring = "Inputs";
							}
							else
								break;

							sm.SetName(smNamestring);
							sml.Add(sm);

							if (enableByte == 1 || enableByte == 2)
							{
								// Mailbox SMs stay only in sml. Process-data SMs whose fmmuId is
								// out of range go to extraSM, which SendData sends separately.
								if (sm.fmmuId >= 0 && sl.fmmu.Count > sm.fmmuId)
									sl.fmmu[sm.fmmuId].sm.Add(sm);
								else
									sl.extraSM.Add(sm);
							}
						}

						// Reads SM0 and SM1 again, with enableByte preset to 4 before the call,
						// and stores the results as the boot mailbox SMs. A failed read ends the
						// loop early.
						for (int ei = 0; ei < 2; ei++)   //Mailbox Boot state SMs, result SM0
						{
							SM sm = new SM("", 0, 0);
							byte enableByte = 4;

							if (1 != AlnoTo.Direct.EtherCAT.SlaveSettings.GetSM(sl.physNum, ei, ref sm.fmmuId, ref sm.physStartAddr,
									ref sm.defSize, ref sm.controlByte, ref sm.chEnable, ref enableByte))
							{
								break;
							}
							if (ei == 0)
								sl.mailOutBoot = sm;
							else if (ei == 1)
								sl.mailInBoot = sm;
						}

						for (int pi = 0; pi < 128; pi++)
						{
							AlnoTo.Direct.EtherCAT.SlaveSettings.SlavePDO pdo = new AlnoTo.Direct.EtherCAT.SlaveSettings.SlavePDO();
							// Stops at the first failed read, or at a PDO whose smIndex does not
							// name a scanned SM.
							if (AlnoTo.Direct.EtherCAT.SlaveSettings.GetPDO(sl.physNum, pi, ref pdo) != 1 || pdo.smIndex<0
								|| (sml.Count <= pdo.smIndex))
							{
								break;
							}

							// If a PDO index repeats, SortedList.Add throws. The catch drops that
							// PDO and the scan continues.
							try
							{
								bool input = false;
								if (sml[pdo.smIndex].name == FMMUName.Inputs)
								{
									input = true;
								}
								PDO pd = new PDO(input, "", pdo.index);
								pd.sm = pdo.smIndex;
								pdol.Add(pdo.index, pd);
								sml[pdo.smIndex].pdos.Add(pd);
							}
							catch
							{ }
						}

						for (int ci = 0; ci < 512; ci++)
						{
							AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveEntry entry = new AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveEntry();
							// PdoIndex 0 ends the entry scan.
							if ((AlnoTo.Direct.EtherCAT.SlaveSettings.GetPDOEntry(sl.physNum, ci, ref entry) != 1)
								|| entry.PdoIndex == 0)
							{
								break;
							}
							Entry e = new Entry("Entry" + (ci + 1).ToString(), entry.Index, entry.SubIndex, entry.BitLength, SlType.UNKNOWN);
							e.bshift = entry.SMBitShift;
							try
							{
								// CoE naming is applied after SoE naming, so a slave supporting
								// both gets the index:subindex form. For example, index 0x6041
								// with subindex 0 gives "0x6041:00".
								if ((sl.mailProt & MailProt.SOE) == MailProt.SOE)
								{
									e.name = new tIDN((ushort)e.index).IDN_txt;
								}
								if ((sl.mailProt & MailProt.COE) == MailProt.COE)
								{
									e.name = "0x" + e.index.ToString("X4") + ":" + e.subindex.ToString("X2");
								}
							}
							catch { }
							// If an entry names a PdoIndex that was never registered, the indexer
							// throws KeyNotFoundException, and the outer catch makes the whole
							// method return false.
							pdol[entry.PdoIndex].entries.Add(e);
						}
						List<tEntConnect> tempEcl = readSlaveEntryConnection(sl);
						sl.EntryConData = tempEcl;
					}
				}
				return ret;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Reads up to 512 entry connections for the slave, stopping at the first failed read or
		/// when ConDataRdy is 0. Any other ConDataRdy value is taken as a bit set: 0x02 marks an
		/// input and 0x04 a continuous connection. For example, 0x07 gives an input that is
		/// continuous, and 0x01 gives an output that is not.
		/// </summary>
		public List<tEntConnect> readSlaveEntryConnection(Slave iSl)
		{
			List<tEntConnect> ecl = new List<tEntConnect>();
			for (int ci = 0; ci < 512; ci++)
			{
				AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveEntryData entry = new AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveEntryData();
				if (AlnoTo.Direct.EtherCAT.SlaveSettings.GetPDOEntryCon(iSl.physNum, ci, ref entry) != 1
					|| entry.ConDataRdy == 0)
				{
					break;
				}
				tEntConnect ec = new tEntConnect();
				// The NC element is looked up in ncdatas by the entry's type, typeIdx and
				// typeAddr.
				ec.selectedEl = ncdatas.FindElement(entry.type, entry.typeIdx, entry.typeAddr);
				ec.entryIndex = entry.Index;
				ec.entryIndexGroup = entry.IndexGroup;
				ec.entrySubindex = entry.SubIndex;
				ec.bitLen = entry.bitLength;
				ec.type = (SlType)entry.type;
				ec.targetOffs = entry.targetBitIdx;
				ec.sourceOffs = entry.sourceBitIdx;
				if ((entry.ConDataRdy & 0x02) == 0x02)
				{
					ec.input = true;
				}
				else
				{
					ec.input = false;
				}
				if ((entry.ConDataRdy & 0x04) == 0x04)
				{
					ec.continous = true;
				}
				else
				{
					ec.continous = false;
				}
				ec.used = true;
				ecl.Add(ec);
			}
			return ecl;
		}

		/// <summary>
		/// Builds a temporary Slave that carries only the identity fields and the freshly read
		/// connections. The string therefore reflects the real-time side and not iSl.EntryConData.
		/// Any exception yields an empty string.
		/// </summary>
		public string getConnectionString(Slave iSl)
		{
			try
			{
				List<tEntConnect> ecl = readSlaveEntryConnection(iSl);
				Slave sl = new Slave(iSl.name, iSl.prodCode, iSl.revNum, iSl.serNum, iSl.vendId, iSl.physNum, (UInt16)iSl.mailProt);
				sl.EntryConData = ecl;
				return sl.GetConnectionStr();
			}
			catch { return ""; }
		}

		/// <summary>
		/// Matches each record in ECATdef.sys to a scanned slave by vendor, product, revision and
		/// serial number, and loads its parameters into the first match that is not yet configured.
		/// A record with no match is read into a new Slave, which is appended if that read
		/// succeeds. Returns false if the file is missing or unreadable, a read fails, a record has
		/// no match, or the record count differs from the final slave count. The tree and tabs are
		/// disabled while this runs.
		/// </summary>
		private bool readSlParams() // produce sl list based on file and eeprom settings
		{
			try
			{
				float ver;
				bool ret;
				bool conf;

				// conf is cleared so each scanned slave can take at most one record.
				foreach (Slave sl in slaves)
				{
					sl.conf = false;
				}
				int slc = 0;
				ver = 0;
				currentstat = 0;
				ret = true;
				conf = false;
				tabVend.Enabled = false;
				tVSlaves.Enabled = false;
				pBarWork.Visible = true;
				pBarWork.Value = currentstat;
				string fName = TelmeDor.Config.PathECATXml + "ECATdef.sys";
				// logOut starts from this fixed base and grows by the length of every Outputs FMMU
				// of each matched slave.
				logOut = 16777216;

				VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, currentstat, ZentaDex_Resource.ECAT_Loading);
				try
				{
					if (File.Exists(fName))
					{
						using (BinaryReader br = new BinaryReader(File.OpenRead(fName)))
						{
							ver = br.ReadSingle();
							verEcatDefSys = ver;   //Save sysdef version for writing xml file.
							while (br.BaseStream.Length > br.BaseStream.Position)
							{
								// Progress is the share of the file read so far, scaled to 0–99.
								// For example, position 500 of 1000 bytes gives 49.
								currentstat = (int)((double)br.BaseStream.Position / br.BaseStream.Length * 99);
								pBarWork.Value = currentstat;
								//allow to see the progress change
								VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, currentstat, ZentaDex_Resource.ECAT_Loading);
								// This reads the slave index that saveSl writes before each
								// record, and 99 marks the end.
								if (br.ReadUInt32() == 99)     // end of file
								{
									break;
								}
								slc++;

								Slave sl = new Slave(ZentaDex_Resource.Unknown, 0, 0, 0, 0, -1, 0);
								if (!sl.readSlHeader(br, ver))
								{
									ret = false;
								}
								else
								{
									//Calculate logical address again when version needed
									if (ver > 0.75)
										slComReCalcEn = true;

									conf = false;
									foreach (Slave loadedSl in slaves)
									{
										if (!loadedSl.conf && sl.vendId == loadedSl.vendId && sl.prodCode == loadedSl.prodCode && sl.revNum == loadedSl.revNum && sl.serNum == loadedSl.serNum)
										{
											conf = true;
											// The legacy SoE startup call is made for the matched
											// slave before its parameters are read from the
											// stream.
											MailSoE.legacySoEStartup(loadedSl.physNum, loadedSl.vendId, loadedSl.prodCode, loadedSl.revNum, loadedSl.serNum);
											if (!loadedSl.readSlParams(br, ver, ncdatas))
											{
												ret = false;
												break;
											}
											else
											{
												loadedSl.conf = true;
												foreach (FMMU flogLen in loadedSl.fmmu)
												{
													if (flogLen.name == FMMUName.Outputs)
													{
														logOut += flogLen.length;
													}
												}
												break;
											}
										}
									}
									// An unmatched record still makes the result false, even when
									// it is then added as a new slave.
									if (!conf)
									{
										ret = false;
									}
									// The unmatched record's parameters must be read anyway, so
									// the reader moves on to the next record.
									if (!conf && sl.readSlParams(br, ver, ncdatas))
									{
										sl.conf = true;
										slaves.Add(sl);
									}
								}
							}
						}
					}
					else
					{
						ret = false;		// no file
					}
				}
				catch
				{
					ret = false;
				}

				// A count mismatch also returns false. For example, 5 records read against 6
				// slaves in the list after loading.
				if (slc != slaves.Count)
				{
					ret = false;
				}

				currentstat = 99;
				VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, currentstat, ZentaDex_Resource.ECAT_Config);
				pBarWork.Value = currentstat;
				tabVend.Enabled = true;
				tVSlaves.Enabled = true;
				pBarWork.Visible = false;
				return ret;
			}
			catch
			{
				return false;
			}
		}

		
		private void menuLoad_Command()
		{
		}
		/// <summary>
		/// Writes the device list, then saves the settings with the confirmation dialog, then
		/// requests a soft-key save whatever SaveSlaveSettings returned.
		/// </summary>
		private void menuSave_Command()
		{
			SaveDeviceList(TelmeDor.Config.PathECATDevice);
			SaveSlaveSettings(true);
			softKeySaveRequest = true;
		}

		/// <summary>
		/// Writes DeviceList.txt with one line per top-level tree node and a tab-indented line per
		/// child, such as "Drive1  (P: 0x64, R: 0x1, S: 12345)". Slaves that are not connected are
		/// prefixed with "Not connected! ". saveDir is concatenated directly, so it must end with a
		/// path separator. A top-level node with a null Tag is skipped together with its children,
		/// and all errors are swallowed.
		/// </summary>
		private void SaveDeviceList(string saveDir)
		{
			try
			{
				if (Directory.Exists(saveDir))
				{
					Slave sl;
					using (StreamWriter eccSw = new StreamWriter(File.Open(saveDir + "DeviceList.txt", FileMode.Create)))
					{
						if (this.tVSlaves.Nodes != null && this.tVSlaves.Nodes.Count > 0)
						{
							foreach (TreeNode n in tVSlaves.Nodes)
							{
								if ((sl = (Slave)n.Tag) != null)
								{
									eccSw.Write((sl.Connected) ? "" : "Not connected! ");
									eccSw.WriteLine(n.Text + "  (P: 0x" + sl.prodCode.ToString("X") + ", R: 0x" + sl.revNum.ToString("X") + ", S: " + sl.serNum.ToString() + ")");
									if (n.Nodes != null && n.Nodes.Count > 0)
									{
										foreach (TreeNode n2 in n.Nodes)
										{
											if ((sl = (Slave)n2.Tag) != null)
											{
												eccSw.Write((sl.Connected) ? "" : "Not connected! ");
												eccSw.WriteLine("\t" + n2.Text + "  (P: 0x" + sl.prodCode.ToString("X") + ", R: 0x" + sl.revNum.ToString("X") + ", S: " + sl.serNum.ToString() + ")");
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs three guards in order: confirmation after an XML error, the unconfigured-slave
		/// warning, and the access-protect flag. Answering Yes to the unconfigured-slave warning
		/// turns it off for later saves. Device comments are saved before the confirmation dialog,
		/// so they are written even if the user declines. When askSave is true and the dialog is
		/// declined, the method still returns true.
		/// </summary>
		private bool SaveSlaveSettings(bool askSave)
		{
			if (xmlErrorOccurred)
			{
				if(VELRETORMessageBox.Show(null, string.Format(ZentaDex_Resource.XML_ERR_SAVEWARNING, "\n"), CommonText.TextError, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.No)
				{		
					return false;
				}
			}
			if (unconfSaveWarning)
			{
				// Only slaves that are connected, not deleted and still unconfigured trigger the
				// warning.
				if (slaves.FindIndex(sl => !sl.conf && sl.Connected && !sl.Deleted) > -1)
				{
					switch (VELRETORMessageBox.Show(null, string.Format(ZentaDex_Resource.UNCONF_SAVE_MESSAGE, "\n", ZentaDex_Resource.Form_menuSet), CommonText.TextError, VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Warning))
					{
						case VELRETORDialogResult.Yes:
							unconfSaveWarning = false;
							break;
						case VELRETORDialogResult.No:
						case VELRETORDialogResult.Cancel:
							return false;
						default:
							break;
					}
				}
			}
			if (AlnoTo.Common.State.NCAccessProtect[(int)NctOnlineParam.ECAT])
			{
				VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcSVRC);
				return false;
			}
			CommentView.EcatDeviceComments_Save(slaves);
			//Ask to continue if necessary
			SaveConfigForm moveForm = new SaveConfigForm();
			moveForm.Init(this);
			if (!askSave || moveForm.ShowDialog() == DialogResult.Yes)
			{
				SlaveSettings.FileHndlStatus err = new SlaveSettings.FileHndlStatus();

				// The actual save is this FileHndlReq call. A result of 1 sets savingSl and marks
				// every slave as saved, and any other result shows an error and returns false.
				byte res = AlnoTo.Direct.EtherCAT.SlaveSettings.FileHndlReq(ref err, SlaveSettings.FileCmd.ECATDefSave);
				if (res == 1)
				{
					savingSl = true; //Save new settings
					foreach (Slave sl in slaves)
						sl.savedSuccesfully = true;
				}
				else
				{
					VELRETORMessageBox.Show(this, ZentaDex_Resource.SOE_ERR_SAVEFAILED);
					return false;
				}
				// A failed request has already returned, so res is 1 here and the message reports
				// success.
				MiriRel.CMessages.SetMsgFromCSharp(0, 9, (byte)MiriRel.EvIndex.ECAT, 0, 0, 0, 0,
					ZentaDex_Resource.Form_menuSave + ": " + (res == 1 ? ZentaDex_Resource.SOE_MSG_SAVESUCCESSFUL : ZentaDex_Resource.SOE_ERR_SAVEFAILED));
			}
			return true;
		}

		/// <summary>
		/// Returns false without doing anything while menuSet is checked or auto scan is on.
		/// Otherwise it turns off any active copy, checks menuSet, sends the data and starts
		/// communication, requests the Boot state, refreshes the tree and restarts. The result is
		/// both calls combined with the non-short-circuit &amp;, so StartDataCommunication runs
		/// even when SendData2 fails.
		/// </summary>
		private bool SetSlaveSettings()
		{
			if (copyActive)
			{
				SlaveSettingsCopyToggle(null);
			}

			if (!menuSet.Checked && !menuAutoScan.Checked)
			{
				menuSet.Checked = true;
				bool r = SendData2();
				r = r & StartDataCommunication();

				reqState = AlnoTo.Direct.EtherCAT.State.EcatStates.ECAT_Boot;
				fillTVSlave();
				menu_Restart_Command();

				foreach (Slave sl in slaves)
				{
					// pdoSettingValid is set for every slave whatever the result r is.
					sl.pdoSettingValid = true;
				}
				MiriRel.CMessages.SetMsgFromCSharp(0, 9, (byte)MiriRel.EvIndex.ECAT, 0, 0, 0, 0,
					ZentaDex_Resource.Form_menuSet + ": " + (r ? ZentaDex_Resource.SOE_TXT_OK : ZentaDex_Resource.SOE_ERR_ERROR));
				return r;
			}
			return false;
		}


		private void menuSet_Command()
		{
			SetSlaveSettings();
		}

		private void menuXmlImport_Command()
		{
			xmlAskImport(this);
		}

	}
}
