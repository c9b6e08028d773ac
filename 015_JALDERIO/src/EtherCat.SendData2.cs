/*
 * Pushes the slave configuration to the EtherCAT master library through SlaveSettings and MailBox
 * calls, and runs the EoE address exchange. SendData2 first rebuilds the sync-manager PDO lists of
 * each slotted slave from its configured modules. It then walks the slaves in list order, writing
 * addresses, FMMUs, sync managers, PDOs, entries and entry connections, and queues CoE, SoE and
 * EoE mailbox requests according to each slave's protocol flags. CallEoEIniCmdReq sends one EoE
 * request per connected EoE slave with MBStartUpCallBack as its callback. That callback fills
 * eoeData in the same byte layout SendData2 later writes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text;
using System.Windows.Forms;
using TelmeDor;
using MiriRel;
using AlnoTo;
using GalveNia;
using CalraDor;
using JALDERIO.ECAT;

namespace JALDERIO
{
	public partial class EtherCat : CalraDor.TouchForm
	{
		/// <summary>
		/// Any exception in either pass ends the whole method with false; slaves already written
		/// stay written and the rest are skipped. True is returned only when every slave has been
		/// processed.
		/// </summary>
		private bool SendData2()
		{
			try
			{
				// First pass: only slaves with a slot description are touched here, so the send
				// pass below sees their final PDO lists.
				for (int i = 0; i < slaves.Count; i++)
				{
					Slave sl = slaves[i];
					if (sl.slotDescription != null)
					{
						foreach (var z in sl.fmmu)
						{
							foreach (var zz in z.sm)
							{
								List<PDO> pdos = new List<PDO>();
								// Keeps only the PDOs whose index also appears in xmlPDOList, in
								// their existing order; Exists only tests presence, so duplicates
								// in xmlPDOList change nothing.
								foreach (var rPdo in zz.pdos)
									if (sl.xmlPDOList.Exists(lPdo => lPdo.index == rPdo.index))
										pdos.Add(rPdo);
								zz.pdos = pdos;
							}
						}
						// Module PDOs are merged only when at least one slot is configured. Keys
						// are slot numbers checked against the slot table, and values are module
						// idents.
						if (sl.slotConfiguration.Count > 0)
						{
							List<tSlot> slots = null;
							PDO dPdo;
							List<PDO> mPdos = new List<PDO>();
							// When FillSlotProperties fails, mPdos stays empty, and the merge
							// below only rebuilds each SM list from its own PDOs.
							if (ModulesView.FillSlotProperties(sl.slotDescription, ref slots))
							{
								if (sl.slotDescription.ModulePdoGroups == null)
								{
									foreach (var rSlot in sl.slotConfiguration.Keys)
									{
										// A module is found by vendor and ident. An unknown ident,
										// or a slot number at or past slots.Count, is skipped
										// without error.
										tModule rModule = Modules.Find(lModule => lModule.vendorId == sl.vendId && lModule.ModuleIdent == sl.slotConfiguration[rSlot]);
										if ((rModule != null) && (rSlot < slots.Count))
										{
											if (rModule.RxPDOs != null)
											{
												foreach (PDO rPdo in rModule.RxPDOs)
												{
													// The slot increments are applied to the ClonePDO
													// result that goes into mPdos. A PDO flagged
													// DependsOnSlot moves by instancePdoIncrement, and
													// an entry flagged DependOnSlot moves by
													// instanceIndexIncrement. Example: index 100 with an
													// increment of 16 becomes 116.
													mPdos.Add(dPdo = PDO.ClonePDO(rPdo));
													if (dPdo.DependsOnSlot)
														dPdo.index += (uint)slots[(int)rSlot].instancePdoIncrement;
													foreach (Entry rEntry in dPdo.entries)
														if (rEntry.DependOnSlot)
															rEntry.index += (uint)slots[(int)rSlot].instanceIndexIncrement;
												}
											}
											if (rModule.TxPDOs != null)
											{
												foreach (PDO rPdo in rModule.TxPDOs)
												{
													mPdos.Add(dPdo = PDO.ClonePDO(rPdo));
													if (dPdo.DependsOnSlot)
														dPdo.index += (uint)slots[(int)rSlot].instancePdoIncrement;
													foreach (Entry rEntry in dPdo.entries)
														if (rEntry.DependOnSlot)
															rEntry.index += (uint)slots[(int)rSlot].instanceIndexIncrement;
												}
											}
										}
									}
								}
								else
								{
									// For each PDO group, collects the PDOs of modules whose
									// ModulePdoGroup equals the group number. Rx lengths are
									// summed into IndexAlignSum and Tx lengths into OutAlignSum,
									// measured before the slot increments are applied.
									for (int rPdoGroup = 0; rPdoGroup < sl.slotDescription.ModulePdoGroups.Count; rPdoGroup++)
									{
										uint IndexAlignSum = 0;
										uint OutAlignSum = 0;
										foreach (var rSlot in sl.slotConfiguration.Keys)
										{
											tModule mModule = Modules.Find(lModule => lModule.vendorId == sl.vendId && lModule.ModuleIdent == sl.slotConfiguration[rSlot]);
											if (mModule != null)
											{
												if (mModule.ModulePdoGroup == rPdoGroup && (rSlot < slots.Count))
												{
													if (mModule.RxPDOs != null)
													{
														foreach (PDO rPdo in mModule.RxPDOs)
														{
															mPdos.Add(dPdo = PDO.ClonePDO(rPdo));
															IndexAlignSum += dPdo.CalcPDOLength();
															if (dPdo.DependsOnSlot)
																dPdo.index += (uint)slots[(int)rSlot].instancePdoIncrement;
															foreach (Entry rEntry in dPdo.entries)
																if (rEntry.DependOnSlot)
																	rEntry.index += (uint)slots[(int)rSlot].instanceIndexIncrement;
														}
													}
													if (mModule.TxPDOs != null)
													{
														foreach (PDO rPdo in mModule.TxPDOs)
														{
															mPdos.Add(dPdo = PDO.ClonePDO(rPdo));
															OutAlignSum += dPdo.CalcPDOLength();
															if (dPdo.DependsOnSlot)
																dPdo.index += (uint)slots[(int)rSlot].instancePdoIncrement;
															foreach (Entry rEntry in dPdo.entries)
																if (rEntry.DependOnSlot)
																	rEntry.index += (uint)slots[(int)rSlot].instanceIndexIncrement;
														}
													}
												}
											}
										}

										// Alignment is scaled by 8. A nonzero sum that is not a
										// multiple of mAlign gets one padding PDO whose single
										// entry fills the gap. Example: Alignment 2 gives mAlign
										// 16; an Rx sum of 20 leaves 20 % 16 = 4, so a 12-bit
										// padding entry is added.
										if (sl.slotDescription.ModulePdoGroups[rPdoGroup].Alignment != 0)
										{
											int mAlign = 8 * sl.slotDescription.ModulePdoGroups[rPdoGroup].Alignment;
											if (IndexAlignSum > 0 && IndexAlignSum % mAlign != 0)
											{
												// A negative RxPdo is clamped to 0 and written back
												// into the group, so the uint cast that follows
												// never wraps.
												if (sl.slotDescription.ModulePdoGroups[rPdoGroup].RxPdo< 0)
													sl.slotDescription.ModulePdoGroups[rPdoGroup].RxPdo = 0;
												// The Rx padding is a non-input PDO on SM 2 named
												// ModulePdoAlign<group>OUT, so the merge can only
												// put it into an Outputs SM with smid 2. The Tx
												// padding mirrors it with SM 3 and Inputs.
												mPdos.Add(dPdo = new PDO(false, "", (uint)sl.slotDescription.ModulePdoGroups[rPdoGroup].RxPdo));
												dPdo.name = "ModulePdoAlign" + rPdoGroup.ToString() + "OUT";
												dPdo.sm = 2;
												dPdo.entries.Add(new Entry("", 0, 0, 0, SlType.UNKNOWN));
												dPdo.entries[0].bitlen = (uint)(mAlign - IndexAlignSum % mAlign);
											}
											if (OutAlignSum > 0 && OutAlignSum % mAlign != 0)
											{
												if (sl.slotDescription.ModulePdoGroups[rPdoGroup].TxPdo < 0)
													sl.slotDescription.ModulePdoGroups[rPdoGroup].TxPdo = 0;
												mPdos.Add(dPdo = new PDO(true, "", (uint)sl.slotDescription.ModulePdoGroups[rPdoGroup].TxPdo));
												dPdo.name = "ModulePdoAlign" + rPdoGroup.ToString() + "INP";
												dPdo.sm = 3;
												dPdo.entries.Add(new Entry("", 0, 0, 0, SlType.UNKNOWN));
												dPdo.entries[0].bitlen = (uint)(mAlign - OutAlignSum % mAlign);
											}
										}
									}
								}
							}

							// Each SM list keeps its own PDOs in order, and matching module PDOs
							// are appended. A module PDO matches when its direction fits the SM
							// name and its sm equals smid. PDOs with sm -1 never match and are
							// dropped.
							foreach (var z in sl.fmmu)
							{
								foreach (var rSM in z.sm)
								{
									List<PDO> pdos = new List<PDO>();
									foreach (var rPdo in rSM.pdos)
										pdos.Add(rPdo);
									for (int p = 0; p < mPdos.Count; p++)
									{
										PDO mPdo = mPdos[p];
										if (mPdo != null)
										{
											if (((mPdo.input && rSM.name == FMMUName.Inputs) || (!mPdo.input && rSM.name == FMMUName.Outputs)) 
												&& mPdo.sm != -1 && mPdo.sm == rSM.smid)
											{
												// If the SM already holds a PDO with the same
												// nonzero index and name, the module PDO is not
												// added again. In both cases its mPdos slot is
												// nulled, so no module PDO reaches two SMs.
												PDO param = rSM.pdos.Find(lPdo => lPdo.index != 0 && lPdo.index == mPdo.index && lPdo.name == mPdo.name);
												if (param == null)
													pdos.Add(mPdo);
												mPdos[p] = null;
											}
										}
									}
									rSM.pdos = pdos;
								}
							}
							// The flag is cleared only after the merge, and only for slaves that
							// have configured slots.
							sl.slotConfigChanged = false;
						}
					}
				}

				// i1 is the slave's position in the list and advances for every slave, including
				// deleted or unconnected ones. Slaves at position numSlave or later are never
				// configured.
				int i1 = 0;
				// Logical addresses are recomputed before any ecatAddr is sent.
				if (slComReCalcEn)
					CalcLogicalAddr();
				foreach (Slave sl in slaves)
				{
					if ((i1 < numSlave) && !sl.Deleted && sl.xmlConnected)
					{
						//set ecat offset address on slave
						AlnoTo.Direct.EtherCAT.SlaveSettings.SetEtherCATAddress(i1, sl.ecatAddr);

						//fmmu counter;
						int fmmu_i = 0;

						//pdo counter
						int pdo_i = 0;

						//entry counter
						int entry_i = 0;

						// Each table first gets one call with index -99 and default-built data,
						// ahead of the numbered settings for this slave.
						FMMU def_fmmu = new FMMU("");
						byte[] def_fmmu_data = def_fmmu.GetData();
						AlnoTo.Direct.EtherCAT.SlaveSettings.SetFmmu(ref def_fmmu_data, -99, i1, (byte)def_fmmu.name);
						AlnoTo.Direct.EtherCAT.SlaveSettings.SetSM(i1, -99, 0, 0, 0, 0, 0, 0);
						AlnoTo.Direct.EtherCAT.SlaveSettings.SetPDO(i1, -99, new AlnoTo.Direct.EtherCAT.SlaveSettings.SlavePDO());
						AlnoTo.Direct.EtherCAT.SlaveSettings.SetPDOEntry(i1, -99, new AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveEntry());

						// fmmu_i counts FMMUs, while pdo_i and entry_i keep counting across all
						// sync managers of the slave, so PDO and entry slots are numbered
						// slave-wide.
						foreach (var i_f in sl.fmmu)
						{
							byte[] fmmu_data = i_f.GetData();
							AlnoTo.Direct.EtherCAT.SlaveSettings.SetFmmu(ref fmmu_data, fmmu_i, i1, (byte)i_f.name);
							foreach (var i_s in i_f.sm)
							{
								// A sync manager is enabled only when defSize is positive. extraSM
								// below follow the same rule and are sent with FMMU index -1.
								i_s.chEnable = (byte)(i_s.defSize > 0 ? 1 : 0);
								AlnoTo.Direct.EtherCAT.SlaveSettings.SetSM(i1, i_s.smid, fmmu_i, i_s.physStartAddr, i_s.defSize, i_s.controlByte, i_s.chEnable, (byte)i_s.name);
								foreach (var i_p in i_s.pdos)
								{
									AlnoTo.Direct.EtherCAT.SlaveSettings.SlavePDO t_pdo = new AlnoTo.Direct.EtherCAT.SlaveSettings.SlavePDO();
									t_pdo.index = (ushort)i_p.index;
									t_pdo.smIndex = i_s.smid;
									AlnoTo.Direct.EtherCAT.SlaveSettings.SetPDO(i1, pdo_i, t_pdo);
									foreach (var i_e in i_p.entries)
									{
										AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveEntry t_e = new AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveEntry();
										t_e.PdoIndex = (ushort)i_p.index;
										t_e.Index = (ushort)i_e.index;
										t_e.SubIndex = (byte)i_e.subindex;
										t_e.BitLength = i_e.bitlen;
										t_e.SMBitShift = (ushort)i_e.bshift;
										AlnoTo.Direct.EtherCAT.SlaveSettings.SetPDOEntry(i1, entry_i, t_e);
										entry_i++;
									}
									pdo_i++;
								}
							}
							fmmu_i++;
						}

						// Only connections with a selected element are sent, and they are numbered
						// without gaps by sec_entry_i.
						int sec_entry_i = 0;
						AlnoTo.Direct.EtherCAT.SlaveSettings.SetPDOEntryCon(i1, -99, new AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveEntryData());
						foreach (tEntConnect Con in sl.EntryConData)
						{
							AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveEntryData t_ed = new AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveEntryData();
							if (Con.selectedEl != null)
							{
								t_ed.Index = (ushort)Con.entryIndex;
								t_ed.IndexGroup = Con.entryIndexGroup;
								t_ed.SubIndex = Con.entrySubindex;
								t_ed.type = (int)Con.type;
								t_ed.typeIdx = (byte)Con.selectedEl.GrNum;
								t_ed.typeAddr = (uint)Con.selectedEl.ElId;
								t_ed.targetBitIdx = Con.targetOffs;
								t_ed.sourceBitIdx = Con.sourceOffs;
								t_ed.bitLength = Con.bitLen;
								// Bit 1 is always set, 2 is added for an input and 4 for a
								// continuous connection; a continuous input therefore gives 7.
								t_ed.ConDataRdy = 1;
								if (Con.input)
									t_ed.ConDataRdy |= 2;
								if (Con.continous)
									t_ed.ConDataRdy |= 4;
								AlnoTo.Direct.EtherCAT.SlaveSettings.SetPDOEntryCon(i1, sec_entry_i, t_ed);

								sec_entry_i++;
							}
						}

						sl.conf = true;
						foreach (var extSM in sl.extraSM)
						{
							extSM.chEnable = (byte)(extSM.defSize > 0 ? 1 : 0);
							AlnoTo.Direct.EtherCAT.SlaveSettings.SetSM(i1, extSM.smid, -1, extSM.physStartAddr, extSM.defSize, extSM.controlByte, extSM.chEnable, (byte)extSM.name);
						}

						//Set Default MailBox Header
						AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader head = new AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader();
						// A header with the not-supported mail type is queued for every configured
						// slave, whatever its protocols.
						head.MailType = (byte)AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_NOTSUP;
						AlnoTo.EtherCAT.MailBox.AskReq(head, null, 0, sl.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)head.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_Normal, null);
						//COE
						if ((sl.mailProt & MailProt.COE) == MailProt.COE)
						{
							byte[] data = new byte[1];
							// Two mode calls are made: PDOConfig picks COE_FULL or COE_NOPDOOP,
							// and PDOAssign picks AUTO_ON or AUTO_OFF.
							AlnoTo.Direct.EtherCAT.SlaveSettings.SetSlaveMode(sl.physNum, (byte)(sl.PDOConfig ? AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveMode.COE_FULL : AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveMode.COE_NOPDOOP));
							AlnoTo.Direct.EtherCAT.SlaveSettings.SetSlaveMode(sl.physNum, (byte)(sl.PDOAssign ? AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveMode.AUTO_ON : AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveMode.AUTO_OFF));

							if (sl.PDOAssign)
							{
								foreach (var fmmu in sl.fmmu)
								{
									// For each SM, subindex 0 of 0x1C10 plus smid is written with
									// a zero byte, then each PDO index goes to subindices 1..n,
									// and finally n goes to subindex 0. The list is therefore
									// cleared before it is refilled.
									foreach (var sm in fmmu.sm)
									{
										//Reset index
										head.Index = (ushort)(0x1C10u + sm.smid);
										head.SubIndex = 0;
										head.ExtraFlag = 0x0D;
										head.Service = 0x02;
										head.OpCode = 0x00;
										head.Flag = 0x00;
										head.MailType = (byte)AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_COE;
										head.ListIndex = 1000;
										data = new byte[1];
										AlnoTo.EtherCAT.MailBox.AskReq(head, data, (uint)data.Length, sl.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)head.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_Normal, null);
										// Example: two PDOs leave nPDO at 3, which drops to 2 and
										// is written as the count.
										byte nPDO = 1;
										foreach (var pdo in sm.pdos)
										{
											//Re-write PDO assign
											head.Index = (ushort)(0x1C10u + sm.smid);
											head.SubIndex = nPDO;
											data = new byte[2];
											Array.Copy(BitConverter.GetBytes(pdo.index), 0, data, 0, 2);
											AlnoTo.EtherCAT.MailBox.AskReq(head, data, (uint)data.Length, sl.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)head.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_Normal, null);
											// The mapping is rewritten only with PDOConfig on and
											// for non-fix PDOs, using the same clear, fill, count
											// order on the PDO's own index.
											if (sl.PDOConfig && !pdo.fix)
											{
												//Reset MAP
												head.Index = (ushort)pdo.index;
												head.SubIndex = 0;
												data = new byte[1];
												AlnoTo.EtherCAT.MailBox.AskReq(head, data, (uint)data.Length, sl.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)head.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_Normal, null);

												//Re-write MAP
												byte nMap = 1;
												foreach (var entry in pdo.entries)
												{
													head.SubIndex = nMap;
													data = new byte[4];
													// Each map value is 4 bytes: bitlen, subindex, then
													// the low two BitConverter bytes of the entry index.
													// Example: three entries leave nMap at 4, and 3 is
													// sent at subindex 0.
													data[0] = (byte)entry.bitlen;
													data[1] = (byte)entry.subindex;
													Array.Copy(BitConverter.GetBytes(entry.index), 0, data, 2, 2);
													AlnoTo.EtherCAT.MailBox.AskReq(head, data, (uint)data.Length, sl.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)head.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_Normal, null);
													nMap++;
												}

												head.SubIndex = 0;
												data = new byte[1];
												if (nMap > 0) nMap--;
												data[0] = nMap;
												AlnoTo.EtherCAT.MailBox.AskReq(head, data, (uint)data.Length, sl.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)head.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_Normal, null);
											}
											nPDO++;
										}
										head.Index = (ushort)(0x1C10u + sm.smid);
										head.SubIndex = 0;
										data = new byte[1];
										if (nPDO > 0) nPDO--;
										data[0] = nPDO;
										AlnoTo.EtherCAT.MailBox.AskReq(head, data, (uint)data.Length, sl.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)head.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_Normal, null);
									}
								}
							}
						}

						//SOE
						if ((sl.mailProt & MailProt.SOE) == MailProt.SOE)
						{
							// SoE PDO setup runs only with PDOConfig on; otherwise the slave is
							// set to COE_NOPDOOP.
							if (sl.PDOConfig)
							{
								List<ushort> inModList = new List<ushort>();
								List<ushort> outModList = new List<ushort>();
								List<ushort> mainList = new List<ushort>();
								AlnoTo.Direct.EtherCAT.SlaveSettings.SetSlaveMode(sl.physNum, (byte)AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveMode.COE_FULL);
								// Sends one request per SoE channel to Index 0x000F, with the
								// channel number as subindex and the word 7 as data.
								for (byte i_c = 0; i_c < sl.xmlSoEChannel; i_c++)
								{
									head.Index = 0x000F;
									head.SubIndex = i_c;
									head.Service = 0x0;
									head.OpCode = 3;
									head.Flag = 64;
									head.MailType = (byte)AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_SOE;
									head.ExtraFlag = 13;
									byte[] data = new byte[2];
									Array.Copy(BitConverter.GetBytes((ushort)7), 0, data, 0, 2);
									AlnoTo.EtherCAT.MailBox.AskReq(head, data, (uint)data.Length, sl.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)head.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_Normal, null);
								}


								foreach (var fmmu in sl.fmmu)
								{
									foreach (var sm in fmmu.sm)
									{
										foreach (var pdo in sm.pdos)
										{
											// The lists are rebuilt for each PDO from its non-fix
											// entries, and only the list matching the PDO's
											// direction is sent.
											inModList.Clear();
											outModList.Clear();
											foreach (var entry in pdo.entries)
											{
												if (!entry.fix)
												{
													if (pdo.input)
														inModList.Add((ushort)entry.index);
													else
														outModList.Add((ushort)entry.index);
												}
											}

											//Modules In/Out
											head.Index = pdo.input ? (ushort)16 : (ushort)24;
											// Subindex takes bits 12 to 14 of the PDO index; for
											// example, index 0x2000 gives 2.
											head.SubIndex = (byte)((pdo.index & 0x7000u) >> 12);
											head.Service = 0x0;
											head.OpCode = 3;
											head.Flag = 64;
											head.MailType = (byte)AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_SOE;
											head.ExtraFlag = 13;
											mainList = pdo.input ? inModList : outModList;
											// The payload is two length bytes, each followed by a
											// zero byte and each holding the byte count, then the
											// indices. Example: three entries give 10 bytes, with
											// data[0] and data[2] at 6 and the indices at offsets
											// 4, 6 and 8.
											byte[] data = new byte[2 * mainList.Count + 4];
											data[0] = (byte)(2 * mainList.Count);
											data[1] = 0;
											data[2] = (byte)(2 * mainList.Count);
											data[3] = 0;
											for (int i = 0; i < mainList.Count; i++)
												Array.Copy(BitConverter.GetBytes(mainList[i]), 0, data, 2 * i + 4, 2);
											AlnoTo.EtherCAT.MailBox.AskReq(head, data, (uint)data.Length, sl.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)head.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_Normal, null);
										}
									}
								}
							}
							else
								AlnoTo.Direct.EtherCAT.SlaveSettings.SetSlaveMode(sl.physNum, (byte)AlnoTo.Direct.EtherCAT.SlaveSettings.SlaveMode.COE_NOPDOOP);
						}

						//EOE
						if ((sl.mailProt & MailProt.EOE) == MailProt.EOE)
						{
							head.Index = 0;
							head.SubIndex = 0;
							head.ExtraFlag = 3;
							head.Service = 0x02;
							head.OpCode = 0x00;
							head.Flag = 0x00;
							head.MailType = (byte)AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_EOE;
							head.ListIndex = 1000;
							// Fields follow the IPpar flags: 4 header bytes, then 6 bytes for bit
							// 1, 4 bytes each for 2, 4, 8 and 0x10, and up to 32 name bytes for
							// 0x20. IPpar equal to 1 gives 10 bytes; any other value allocates the
							// full 58 = 4 + 6 + 16 + 32.
							byte[] data;
							if (sl.eoeData.IPpar == 1)
								data = new byte[10];
							else
								data = new byte[58];

							data[0] = sl.eoeData.IPpar;
							data[1] = 0;
							data[2] = 0;
							data[3] = 0;
							int Office = 4;

							if ((sl.eoeData.IPpar & 1) == 1)
							{
								data[Office + 0] = 0x02;
								data[Office + 1] = 0x01;
								data[Office + 2] = 0x05;
								data[Office + 3] = 0x10;
								data[Office + 4] = 0x01;
								// The last byte is physNum + 101; physNum 3 gives 104. The string
								// stored next uses 0x65, which equals 101, so it matches the one
								// the callback builds.
								data[Office + 5] = (byte)(sl.physNum + 101);
								Office += 6;
								sl.eoeData.SetIP("02 01 05 10 01 " + ((byte)(sl.physNum + 0x65)).ToString("x2"), 0);
							}
							if ((sl.eoeData.IPpar & 2) == 2)
							{
								try
								{
									// If a conversion throws or returns fewer than 4 bytes, that
									// field stays zero. Office still advances, so later fields
									// keep their offsets.
									Array.Copy(sl.eoeData.ConvertToByteAr(1), 0, data, Office, 4);
								}
								catch
								{
								}
								Office += 4;
							}
							if ((sl.eoeData.IPpar & 4) == 4)
							{
								try
								{
									Array.Copy(sl.eoeData.ConvertToByteAr(2), 0, data, Office, 4);
								}
								catch
								{
								}
								Office += 4;
							}
							if ((sl.eoeData.IPpar & 8) == 8)
							{
								try
								{
									Array.Copy(sl.eoeData.ConvertToByteAr(3),0, data, Office, 4);
								}
								catch
								{
								}
								Office += 4;
							}
							// Bit 0x10 reserves 4 zero bytes.
							if ((sl.eoeData.IPpar & 0x10) == 0x10)
							{
								data[Office + 0] = 0;
								data[Office + 1] = 0;
								data[Office + 2] = 0;
								data[Office + 3] = 0;
								Office += 4;
							}
							if ((sl.eoeData.IPpar & 0x20) == 0x20)
							{
								try
								{
									// The name is cut to 32 bytes, and a shorter name leaves zeros
									// after it.
									byte[] Name = sl.eoeData.GetName();
									int len = Name.Length;
									if (len > 32) len = 32;
									Array.Copy(Name, 0, data, Office, len);
								}
								catch
								{
								}
							}
							// One EoE request is sent per slave, after the CoE and SoE requests.
							AlnoTo.EtherCAT.MailBox.AskReq(head, data, (uint)data.Length, sl.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)head.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_Normal,null);
						}
					}
					i1++;
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only connected slaves with the EoE flag get a request. An exception from one request is
		/// caught, so the loop moves on to the next slave.
		/// </summary>
		private void CallEoEIniCmdReq()
		{
			foreach (Slave sl in slaves)
				if ((sl.mailProt & MailProt.EOE) == MailProt.EOE && sl.Connected)
				{

					AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader head = new AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader();
					head.ListIndex = 55555;
					head.MailType = (byte)AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_EOE;
					head.ExtraFlag = 0x21;
					head.Service = 0x02;
					head.Index = 0;
					head.SubIndex = 0;
					try
					{
						// MBStartUpCallBack receives the reply so it can fill that slave's
						// eoeData.
						AlnoTo.EtherCAT.MailBox.MBCallBack extMailboxCB = new AlnoTo.EtherCAT.MailBox.MBCallBack(MBStartUpCallBack);
						{
							AlnoTo.EtherCAT.MailBox.AskReq(head, null, 0, sl.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)head.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_Normal, extMailboxCB);
						}
					}
					catch
					{
					}
				}
		}

		/// <summary>
		/// Always resets the slave's eoeData to defaults derived from the host adapter first. Then,
		/// only for a ready EoE reply with service 2, it overrides those fields from iData using
		/// the layout SendData2 writes.
		/// </summary>
		public void MBStartUpCallBack(AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode, AlnoTo.Direct.EtherCAT.MailBox.MBDataState iMBState, AlnoTo.Direct.EtherCAT.MailBox.MailRequest iLastReq, int iSlaveIndex)
		{
			System.Net.IPAddress PcAddr, PcMask, PcGate;
			// If the adapter lookup does not return 1, a fixed address, a /24 mask and a zero
			// gateway are used instead.
			if (TelmeDor.WinCEAPI.GetAdapterIPv4("TenAsys Virtual Ethernet Adapter", out PcAddr, out PcMask, out PcGate) != 1)
			{
				System.Net.IPAddress.TryParse("172.16.10.01", out PcAddr);
				System.Net.IPAddress.TryParse("255.255.255.0", out PcMask);
				System.Net.IPAddress.TryParse("0.0.0.0", out PcGate);
			}

			try
			{
				// The slave address is the host address with its last octet set to 0x64 + 1 +
				// iSlaveIndex, reversed before ConvertToIp. Example: slave index 2 gives last
				// octet 103.
				byte[] ip_chars = PcAddr.GetAddressBytes();
				ip_chars[3] = (byte)(0x64 + 1 + iSlaveIndex);
				Array.Reverse(ip_chars);
				slaves[iSlaveIndex].eoeData.ConvertToIp(ip_chars, 0, 1);
			}
			catch { }
			slaves[iSlaveIndex].eoeData.SetIP(PcMask.ToString(), 2);
			slaves[iSlaveIndex].eoeData.SetIP(PcAddr.ToString(), 3);
			slaves[iSlaveIndex].eoeData.SetIP("Device" + iSlaveIndex.ToString("D2") + "_" + slaves[iSlaveIndex].GroupName, 4);
			slaves[iSlaveIndex].eoeData.SetIP("02 01 05 10 01 " + ((byte)(slaves[iSlaveIndex].physNum + 101)).ToString("x2"), 0);

			// IPpar starts at 63, with all six flags set, when xmlEoEIP is true, and at 1
			// otherwise.
			if (slaves[iSlaveIndex].xmlEoEIP)
				slaves[iSlaveIndex].eoeData.IPpar = 63;
			else
				slaves[iSlaveIndex].eoeData.IPpar = 1;

			if (iMBState == AlnoTo.Direct.EtherCAT.MailBox.MBDataState.MBDataSt_Rdy && iHeader.MailType == (uint)AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_EOE && iHeader.Service == 0x02)
			{
				byte Office = 4;
				// IPpar is taken from the reply's first byte, and the offsets follow the SendData2
				// layout. Each 4-byte field is read only when enough bytes remain, and the
				// six-byte part is regenerated from physNum rather than read.
				slaves[iSlaveIndex].eoeData.IPpar = iData[0];

				if ((slaves[iSlaveIndex].eoeData.IPpar & 1) == 1)
				{
					slaves[iSlaveIndex].eoeData.SetIP("02 01 05 10 01 " + ((byte)(slaves[iSlaveIndex].physNum + 101)).ToString("x2"), 0); 
					Office += 6;
				}
				if ((slaves[iSlaveIndex].eoeData.IPpar & 2) == 2)
				{
					try
					{
						if (Office + 4 <= iData.Length)
							slaves[iSlaveIndex].eoeData.ConvertToIp(iData, Office, 1);
					}
					catch
					{ }
					Office += 4;
				}
				if ((slaves[iSlaveIndex].eoeData.IPpar & 4) == 4)
				{
					try
					{
						if (Office + 4 <= iData.Length)
							slaves[iSlaveIndex].eoeData.ConvertToIp(iData, Office, 2);
					}
					catch
					{ }
					Office += 4;
				}
				if ((slaves[iSlaveIndex].eoeData.IPpar & 8) == 8)
				{
					try
					{
						if (Office + 4 <= iData.Length)
							slaves[iSlaveIndex].eoeData.ConvertToIp(iData, Office, 3);
					}
					catch
					{ }
					Office += 4;
				}
				if ((slaves[iSlaveIndex].eoeData.IPpar & 0x10) == 0x10)
				{
					Office += 4;
				}
				if ((slaves[iSlaveIndex].eoeData.IPpar & 0x20) == 0x20)
				{
					try
					{
						// The name takes all bytes left after Office and is stored only when at
						// most 32 remain.
						int len = iData.Length - Office;
						if (len <= 32)
							slaves[iSlaveIndex].eoeData.SetIP(slaves[iSlaveIndex].eoeData.ConvertToStr(iData, Office, len), 4);
					}
					catch
					{ }
					Office += 32;
				}
			}
		}
	}
}
