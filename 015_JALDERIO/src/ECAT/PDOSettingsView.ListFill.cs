/*
 * Sets up and fills the grid lists of the PDO settings view: the available PDOs, the PDOs assigned
 * to a SyncManager, the entries of one PDO, the available objects and the SyncManager list. Each
 * fill method clears its list and adds one row per shown item with enough empty sub-items. It then
 * writes the cells by index and ends with InvalidateScrollbar, even when the body throws, because
 * every exception is swallowed. The available lists keep a hidden position column so that a
 * selected row can be traced back to its source list. The content, assign and SyncManager fills
 * also refresh the SM lengths through reCalcSmLengths on the shared slaveSMList, and indexToString
 * is the common formatter for object and PDO indices.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using TelmeDor;
namespace JALDERIO.ECAT{
	/// <summary>
	/// PDO beállítások nézet.
	/// </summary>
	public partial class PDOSettingsView:UserControl{

		/// <summary>
		/// Builds six text columns. The sixth is hidden and receives, from
		/// filldListView_PDOAvailable, the element's position in the full source list; the
		/// double-click handler reads it back to find the PDO.
		/// </summary>
		private void dListCreate_PDOAvailable(){
			//**************************************************************
			//LISTVIEW COMPONENT INITIALIZATION
			//**************************************************************
			dataListView_PDOAvailable.AutoScroll=false;
			dataListView_PDOAvailable.RowHeadersVisible=false;	//Legyenek-e fejlécek a sorokban
			dataListView_PDOAvailable.RowHeadersTextMax="8";
			dataListView_PDOAvailable.CaptionVisible=false;	//Feliratos oszlopcsúcsok láthatóak legyenek-e
			dataListView_PDOAvailable.SelectFullRow=true;		//Armelyik kijelölhető cellát kiválasztva a teljes sor kijelölődik-e
			for(int i=0;i<6;i++){//Columns init
				dataListView_PDOAvailable.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
				dataListView_PDOAvailable.Columns[i].CellType=TelmeDor.CellType.Text;
				dataListView_PDOAvailable.Columns[i].TextAlign=TelmeDor.TextAlignH.Center;
				if(i==0){
					dataListView_PDOAvailable.Columns[i].Width=80;
					dataListView_PDOAvailable.Columns[i].Text="Index";
				}if(i==1){
					dataListView_PDOAvailable.Columns[i].Width=25;
					dataListView_PDOAvailable.Columns[i].Text="SM";
				}if(i==2){
					dataListView_PDOAvailable.Columns[i].Width=150;
					dataListView_PDOAvailable.Columns[i].Text=ZentaDex_Resource.SOE_TXT_NAME;
				}if(i==3){
					dataListView_PDOAvailable.Columns[i].Width=45;
					dataListView_PDOAvailable.Columns[i].Text="Flags";
				}if(i==4){
					dataListView_PDOAvailable.Columns[i].Width=50;
					dataListView_PDOAvailable.Columns[i].Text="BitLen";
					dataListView_PDOAvailable.Columns[i].Visible=true;
				}if(i==5){
					dataListView_PDOAvailable.Columns[i].Width=80;
					dataListView_PDOAvailable.Columns[i].Text="Sorszam a listán";
					dataListView_PDOAvailable.Columns[i].Visible=false;
				}
			}dataListView_PDOAvailable.InvalidateColumn();//Oszlopok frissítése
		}
		
		/// <summary>
		/// Builds the five columns that filldListView_PDOAssign fills. Unlike the available list it
		/// has no hidden position column, so its rows are tied to their source only by their order.
		/// </summary>
		private void dListCreate_PDOAssign(){
			//**************************************************************
			//LISTVIEW COMPONENT INITIALIZATION
			//**************************************************************
			dataListView_PDOAssign.AutoScroll=false;
			dataListView_PDOAssign.RowHeadersVisible=false;	//Legyenek-e fejlécek a sorokban
			dataListView_PDOAssign.RowHeadersTextMax="8";
			dataListView_PDOAssign.CaptionVisible=false;	//Feliratos oszlopcsúcsok láthatóak legyenek-e
			dataListView_PDOAssign.SelectFullRow=true;		//Armelyik kijelölhető cellát kiválasztva a teljes sor kijelölődik-e
			for(int i=0;i<5;i++){//Columns init
				dataListView_PDOAssign.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
				dataListView_PDOAssign.Columns[i].CellType=TelmeDor.CellType.Text;
				dataListView_PDOAssign.Columns[i].TextAlign=TelmeDor.TextAlignH.Center;
				if(i==0){
					dataListView_PDOAssign.Columns[i].Width=80;
					dataListView_PDOAssign.Columns[i].Text="Index";
				}if(i==1){
					dataListView_PDOAssign.Columns[i].Width=25;
					dataListView_PDOAssign.Columns[i].Text="SM";
				}if(i==2){
					dataListView_PDOAssign.Columns[i].Width=150;
					dataListView_PDOAssign.Columns[i].Text=ZentaDex_Resource.SOE_TXT_NAME;
				}if(i==3){
					dataListView_PDOAssign.Columns[i].Width=45;
					dataListView_PDOAssign.Columns[i].Text="Flags";
				}if(i==4){
					dataListView_PDOAssign.Columns[i].Width=50;
					dataListView_PDOAssign.Columns[i].Text="BitLen";
				}
			}dataListView_PDOAssign.InvalidateColumn();//Oszlopok frissítése
		}

		/// <summary>
		/// Read selected PDO's objects and fill them into the list.
		/// </summary>
		/// <param name="pPDO">PDO input object.</param>
		private void filldListView_PDOContent(PDO pPDO){
			// Clearing first means a null PDO leaves the list empty instead of still showing the
			// previous one.
			dataListView_PDOContent.Items.Clear();
			try{
				// i counts the added rows, so it is also the index of the row just added.
				int i=0;
				if(pPDO!=null){
					foreach(Entry x in pPDO.entries){
						if(x!=null){
							//Lista elem beszúrása
							dataListView_PDOContent.Items.Add(new TelmeDor.DataListViewItem());
							dataListView_PDOContent.Items[i].Text=(i+1).ToString();//Sorok számozása
							// Six empty sub-items are created before the cells are set by index,
							// because writing SubItems[n] needs that slot to exist.
							dataListView_PDOContent.Items[i].SubItems.Add("");dataListView_PDOContent.Items[i].SubItems.Add("");dataListView_PDOContent.Items[i].SubItems.Add("");
							dataListView_PDOContent.Items[i].SubItems.Add("");dataListView_PDOContent.Items[i].SubItems.Add("");dataListView_PDOContent.Items[i].SubItems.Add("");

							dataListView_PDOContent.Items[i].SubItems[0].Text=indexToString(x.index,false);
							// SoE slaves show the channel from indexToCh when there is more than
							// one channel and "-" otherwise. Other slaves show the subindex as two
							// hex digits, e.g. 5 gives "05".
							dataListView_PDOContent.Items[i].SubItems[1].Text=((slRef.mailProt & MailProt.SOE)==MailProt.SOE)?(slRef.SoEChannelCount>1)?indexToCh(x.subindex):"-":x.subindex.ToString("X2");
							dataListView_PDOContent.Items[i].SubItems[2].Text=getEntryNameType(x,isSmartSlave,true);
							dataListView_PDOContent.Items[i].SubItems[3].Text=x.fix?"F":"";
							dataListView_PDOContent.Items[i].SubItems[4].Text=x.bitlen.ToString();
							dataListView_PDOContent.Items[i].SubItems[5].Text=getEntryNameType(x,isSmartSlave,false);
							i++;
						}
						else{
							// A null entry stops the loop, so entries after it are not listed; the
							// lengths below are still recalculated.
							showDebugMessage("no exception!","Entry is null!");
							break;
						}
					}
				}
				// Runs after the rows are built, also for a null PDO. reCalcPdoLength then
				// rewrites the length cell of the selected row in the assign list.
				reCalcSmLengths(slaveSMList);
				reCalcPdoLength(slaveSMList);
			}catch{}
			dataListView_PDOContent.InvalidateScrollbar(true);
		}
		
		/// <summary>
		/// Read selected PDOs and fill them into the list.
		/// </summary>
		/// <param name="pList">PDO input object list.</param>
		private void filldListView_PDOAssign(List<PDO> pList){
			dataListView_PDOAssign.Items.Clear();
			try{
				int i=0;
				if(pList!=null){
					foreach(PDO x in pList){
						if(x!=null){
							//Lista elem beszúrása
							dataListView_PDOAssign.Items.Add(new TelmeDor.DataListViewItem());
							// Row numbers start at 1, while i stays the zero-based row index.
							dataListView_PDOAssign.Items[i].Text=(i+1).ToString();//Sorok számozása
							dataListView_PDOAssign.Items[i].SubItems.Add("");dataListView_PDOAssign.Items[i].SubItems.Add("");dataListView_PDOAssign.Items[i].SubItems.Add("");
							dataListView_PDOAssign.Items[i].SubItems.Add("");dataListView_PDOAssign.Items[i].SubItems.Add("");
							
							dataListView_PDOAssign.Items[i].SubItems[0].Text=indexToString(x.index,true);
							// A negative sm means no default SyncManager and shows "-".
							dataListView_PDOAssign.Items[i].SubItems[1].Text=(x.sm>-1)?x.sm.ToString():"-";
							dataListView_PDOAssign.Items[i].SubItems[2].Text=x.name;
							// The flags are joined, e.g. a fixed and mandatory PDO shows "FM".
							dataListView_PDOAssign.Items[i].SubItems[3].Text=(x.fix?"F":"")+(x.mandatory?"M":"");
							dataListView_PDOAssign.Items[i].SubItems[4].Text=x.CalcPDOLength().ToString();
							i++;
						}
						else{
							// As with entries, a null PDO ends the listing at that point.
							showDebugMessage("no exception!","PDO is null!");
							break;
						}
					}
				}
				// Only the SM lengths are refreshed here, not the per-row PDO length.
				reCalcSmLengths(slaveSMList);
			}catch{}
			dataListView_PDOAssign.InvalidateScrollbar(true);
		}
		
		/// <summary>
		/// Fill the PDOs with the result of the calculation.
		/// </summary>
		/// <param name="pList">PDO input object list.</param>
		/// <param name="input">Is the PDO input.</param>
		/// <param name="pActulaList">Page's light PDO list.</param>
		private void filldListView_PDOAvailable(List<PDO> pList,bool input,List<PDO> pActulaList){
			dataListView_PDOAvailable.Items.Clear();
			try{
				if(pList!=null){
					//Lista elem beszúrása
					int i=0;
					int cnt=0;
					foreach(PDO x in pList){
						// Keeps only PDOs whose direction matches input, that is, where x.input
						// equals input. A null element throws at this test and ends the fill
						// through the catch.
						if((input && x.input) || (!input && !x.input)){
							dataListView_PDOAvailable.Items.Add(new TelmeDor.DataListViewItem());
							dataListView_PDOAvailable.Items[i].Text=(i+1).ToString();//Sorok számozása
							dataListView_PDOAvailable.Items[i].SubItems.Add("");dataListView_PDOAvailable.Items[i].SubItems.Add("");dataListView_PDOAvailable.Items[i].SubItems.Add("");
							dataListView_PDOAvailable.Items[i].SubItems.Add("");dataListView_PDOAvailable.Items[i].SubItems.Add("");dataListView_PDOAvailable.Items[i].SubItems.Add("");
							
							dataListView_PDOAvailable.Items[i].SubItems[0].Text=indexToString(x.index,true);
							dataListView_PDOAvailable.Items[i].SubItems[1].Text=isSmAssigned(x,slaveSMList);
							dataListView_PDOAvailable.Items[i].SubItems[2].Text=x.name;
							// Appends "X" after "F" when isExluded finds a conflict with the
							// current list, e.g. a fixed conflicting PDO shows "FX".
							dataListView_PDOAvailable.Items[i].SubItems[3].Text=(x.fix?"F":"")+((x.excludedPDOs!=null)?isExluded(x,pActulaList):"");
							dataListView_PDOAvailable.Items[i].SubItems[4].Text=x.CalcPDOLength().ToString();
							// cnt advances for every PDO, shown or not, so this hidden cell holds
							// the position in pList. E.g. with pList [input, output, input] and
							// input true, the two rows get "0" and "2".
							dataListView_PDOAvailable.Items[i].SubItems[5].Text=cnt.ToString();
							i++;
						}
						cnt++;
					}
				}
			}catch{}
			dataListView_PDOAvailable.InvalidateScrollbar(true);
		}
		
		private string isExluded(PDO pPDO,List<PDO> actPDOList){
			// Returns "X" only when the PDO is not itself in actPDOList and at least one of its
			// excluded indices is. E.g. if 0x1A01 excludes 0x1A00 and only 0x1A00 is in the list,
			// 0x1A01 gets "X"; a PDO already in the list never does.
			if(pPDO.excludedPDOs!=null && actPDOList.Find(x=>(x.index==pPDO.index))==null){
				foreach(uint xPDOIndex in pPDO.excludedPDOs){
					if(actPDOList.Find(x=>(x.index==xPDOIndex))!=null){
						return "X";
					}
				}
			}
			return "";
		}
		
		/// <summary>
		/// Returns the smid of the first SyncManager, in list order, whose pdos contain a PDO with
		/// the same index. It returns "" when none does or when the walk throws, such as on a null
		/// list.
		/// </summary>
		private string isSmAssigned(PDO pPDO,List<SM> smList){
			try{
				foreach(SM sm in smList){
					foreach(PDO xpdo in sm.pdos){
						if(xpdo.index==pPDO.index){
							return sm.smid.ToString();
						}
					}
				}
				return "";
			}catch{
				return "";
			}
		}
		
		/// <summary>
		/// Read the calculation result and fill the objects' list.
		/// </summary>
		/// <param name="input">Is the PDO input.</param>
		/// <param name="ch">The current channel.</param>
		private void filldListView_ObjAvailable(bool input,byte ch){
			dataListView_ObjectsAvailable.Items.Clear();
			try{
				// Picks the input or output object list; a null list leaves the grid empty.
				List<Entry> objList=(input?objListAvailableInp:objListAvailableOut);
				
				if((slRef.mailProt & MailProt.SOE)==MailProt.SOE){
					int i=0;
					int cnt=0;
					if(objList!=null){
						foreach(Entry x in objList){
							// With two or more SoE channels only entries whose subindex equals ch
							// are listed; with fewer channels every entry is shown.
							if(x.subindex==ch || slRef.SoEChannelCount<2){
								dataListView_ObjectsAvailable.Items.Add(new TelmeDor.DataListViewItem());
								dataListView_ObjectsAvailable.Items[i].Text=(i+1).ToString();//Sorok számozása
								dataListView_ObjectsAvailable.Items[i].SubItems.Add("");dataListView_ObjectsAvailable.Items[i].SubItems.Add("");dataListView_ObjectsAvailable.Items[i].SubItems.Add("");
								dataListView_ObjectsAvailable.Items[i].SubItems.Add("");dataListView_ObjectsAvailable.Items[i].SubItems.Add("");dataListView_ObjectsAvailable.Items[i].SubItems.Add("");
								dataListView_ObjectsAvailable.Items[i].SubItems.Add("");
								
								dataListView_ObjectsAvailable.Items[i].SubItems[0].Text=indexToString(x.index,false);
								// The SoE test repeats the branch condition, so this cell is
								// always "-" here.
								dataListView_ObjectsAvailable.Items[i].SubItems[1].Text=((slRef.mailProt & MailProt.SOE)==MailProt.SOE)?"-":x.subindex.ToString();
								dataListView_ObjectsAvailable.Items[i].SubItems[2].Text=x.name;
								dataListView_ObjectsAvailable.Items[i].SubItems[3].Text=x.fix?"F":"";
								dataListView_ObjectsAvailable.Items[i].SubItems[4].Text=x.bitlen.ToString();
								dataListView_ObjectsAvailable.Items[i].SubItems[5].Text=x.dataType;
								// cnt also counts skipped entries, so this hidden cell holds the
								// entry's position in objList, as in the available PDO list.
								dataListView_ObjectsAvailable.Items[i].SubItems[6].Text=cnt.ToString();
								i++;
							}
							cnt++;
						}
					}
				}else{
					int i=0;
					if(objList!=null){
						foreach(Entry x in objList){
							dataListView_ObjectsAvailable.Items.Add(new TelmeDor.DataListViewItem());
							dataListView_ObjectsAvailable.Items[i].Text=(i+1).ToString();//Sorok számozása
							dataListView_ObjectsAvailable.Items[i].SubItems.Add("");dataListView_ObjectsAvailable.Items[i].SubItems.Add("");dataListView_ObjectsAvailable.Items[i].SubItems.Add("");
							dataListView_ObjectsAvailable.Items[i].SubItems.Add("");dataListView_ObjectsAvailable.Items[i].SubItems.Add("");dataListView_ObjectsAvailable.Items[i].SubItems.Add("");
							dataListView_ObjectsAvailable.Items[i].SubItems.Add("");
							
							dataListView_ObjectsAvailable.Items[i].SubItems[0].Text=indexToString(x.index,false);
							// In this non-SoE branch the SoE test is false, so the cell shows the
							// subindex as two hex digits.
							dataListView_ObjectsAvailable.Items[i].SubItems[1].Text=((slRef.mailProt & MailProt.SOE)==MailProt.SOE)?(slRef.SoEChannelCount>1)?indexToCh(x.subindex):"-":x.subindex.ToString("X2");
							dataListView_ObjectsAvailable.Items[i].SubItems[2].Text=x.name;
							dataListView_ObjectsAvailable.Items[i].SubItems[3].Text=x.fix?"F":"";
							dataListView_ObjectsAvailable.Items[i].SubItems[4].Text=x.bitlen.ToString();
							dataListView_ObjectsAvailable.Items[i].SubItems[5].Text=x.dataType;
							// No entry is skipped in this branch, so the row index i is also the
							// position in objList.
							dataListView_ObjectsAvailable.Items[i].SubItems[6].Text=i.ToString();
							i++;
						}
					}
				}
			}catch{}
			dataListView_ObjectsAvailable.InvalidateScrollbar(true);
		}
		
		private void filldListView_SyncManList(){
			dataListView_SyncManList.Items.Clear();
			try{
				int cnt=0;
				// Rows are added in slaveSMList order, so a row index is also an index into
				// slaveSMList. reCalcPdoLength and the enable toggle rely on this.
				foreach(SM x in slaveSMList){
					dataListView_SyncManList.Items.Add(new TelmeDor.DataListViewItem());
					dataListView_SyncManList.Items[cnt].SubItems.Add("");
					dataListView_SyncManList.Items[cnt].SubItems.Add("");
					dataListView_SyncManList.Items[cnt].SubItems.Add("");dataListView_SyncManList.Items[cnt].SubItems.Add("");
					dataListView_SyncManList.Items[cnt].SubItems.Add("");dataListView_SyncManList.Items[cnt].SubItems.Add("");
					dataListView_SyncManList.Items[cnt].SubItems.Add("");
					
					dataListView_SyncManList.Items[cnt].SubItems[0].Text=x.smid.ToString();
					// A chEnable of 0 shows "D"; any other value shows "E".
					dataListView_SyncManList.Items[cnt].SubItems[1].Text=(x.chEnable==0)?"D":"E";
					// Integer division by 8, e.g. a length of 20 shows 2.
					dataListView_SyncManList.Items[cnt].SubItems[2].Text=(x.length/8).ToString();
					dataListView_SyncManList.Items[cnt].SubItems[3].Text=x.name.ToString()+((x.virtualSm)?" (VIRTUAL)":"");
					dataListView_SyncManList.Items[cnt].SubItems[4].Text="0x"+x.physStartAddr.ToString("X4");
					// Virtual SMs show "VIRTUAL". Otherwise the low two bits of controlByte choose
					// the mode: 0 gives "3buf", 2 gives "1buf", and 1 or 3 give "Reserved".
					dataListView_SyncManList.Items[cnt].SubItems[5].Text=(x.virtualSm)?"VIRTUAL":((x.controlByte & 0x03)==0)?"3buf":((x.controlByte & 0x03)==2)?"1buf":"Reserved";
					dataListView_SyncManList.Items[cnt].SubItems[6].Text=GetFmmuName(slRef,x);
					
					// Mailbox SyncManagers overwrite the length cell with defSize, which is not
					// divided by 8.
					if((x.name==FMMUName.MBoxIn || x.name==FMMUName.MBoxOut)){
						dataListView_SyncManList.Items[cnt].SubItems[2].Text=x.defSize.ToString();
					}
					
					cnt++;
				}
				reCalcSmLengths(slaveSMList);
			}catch{}
			dataListView_SyncManList.InvalidateScrollbar(true);
		}

		/// <summary>
		/// Represents SOE channels as letters.
		/// </summary>
		/// <param name="index">IDN</param>
		/// <returns>IDN as a string</returns>
		public string indexToString(uint index,bool isPdo){
			try{
				if((slRef.mailProt & MailProt.SOE)==MailProt.SOE){
					// Only PDO indices on SoE slaves with more than one channel get a channel
					// suffix.
					if(slRef.SoEChannelCount>1 & isPdo){
						// Masking with 0x8FFF keeps bit 15 and the low 12 bits for the IDN text
						// and drops bits 12 to 14, which become the letter.
						string txt=new tIDN((ushort)(index & 0x8FFF)).IDN_txt;
						string txt2="(";
						// Bits 12 to 14 give 0 to 7, which is added to 65 ('A'). So 0x2010 yields
						// "(C)" after the IDN text for 0x0010.
						txt2+=((char)(65+(((ushort)index & 0x7000)>>12))).ToString();
						txt2+=")";
						return txt+txt2;
					}else{
						// Object entries and single-channel slaves use the index as it is, cast to
						// 16 bits.
						return new tIDN((ushort)index).IDN_txt;
					}
				}else{
					// Non-SoE indices print as at least four hex digits, e.g. 0x1A00 gives
					// "0x1A00".
					return "0x"+index.ToString("X4");
				}
			}catch{
				// Any exception, including one from tIDN, yields "Error" instead of propagating.
				return "Error";
			}
		}
	}
}
