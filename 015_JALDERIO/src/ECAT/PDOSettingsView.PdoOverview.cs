/*
 * Handles the PDO overview panel and the SyncManager interactions of the PDO settings view. One
 * panel and tree view serve two modes. The overview button fills it with every PDO from the
 * slave's XML list, split under an inputs root and an outputs root, and toggles its visibility. A
 * double-click on the available PDO list fills it with the details of one PDO instead. Both modes
 * build their nodes through PdoToTreeNode, and the other handlers hide the panel, rewrite the
 * selected assigned PDO's length, look for a fixed PDO, and enable or disable a SyncManager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TelmeDor;
using System.Drawing;

namespace JALDERIO.ECAT
{
	public partial class PDOSettingsView : UserControl
    {
        #region Button event handling
		// ---------------------------------------
        // "Show all PDOs" button
        // ---------------------------------------

		/// <summary>Show all PDOs in TreeView</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void velretorButton_PDOOverview_Click(Object sender, EventArgs e)
		{
			try
			{
				// The tree is refilled before the visibility toggle, so it is rebuilt on both the
				// opening and the closing click.
				if (fillPanelPDOOverview(slRef))
				{
					//	Set position of Panel
					nctPanel_AllPDOs.Size = new System.Drawing.Size(400, 450);
					// Centres the panel horizontally on the SyncManager list's width and
					// vertically on this control's height. E.g. a list 600 wide and a control 700
					// high put the 400x450 panel at (100, 125).
					nctPanel_AllPDOs.Location = new System.Drawing.Point((this.dataListView_SyncManList.Width / 2) - (nctPanel_AllPDOs.Width / 2), (this.Height / 2) - (nctPanel_AllPDOs.Height / 2));
					nctLabel_AllAvailablePDOs.Text = "All available PDOs from XML";
					nctButton_HidePdoDetailsPanel.Visible = false;
					checkBox_PdoDetails.Visible = true;
					// In overview mode the details checkbox is shown ticked but cannot be changed.
					checkBox_PdoDetails.Checked = true; checkBox_PdoDetails.Enabled = false;
					// Pins the checkbox one pixel from the panel's right edge and keeps its
					// vertical position.
					checkBox_PdoDetails.Location = new System.Drawing.Point(nctPanel_AllPDOs.Width - checkBox_PdoDetails.Width - 1, checkBox_PdoDetails.Location.Y);

                    //  Toggle visibility of panel
					if (!nctPanel_AllPDOs.Visible)
					{
                        // The button stays active while the panel is open and returns to Up when
                        // it closes; the hide button handler resets it the same way.
                        nctButton_PDOOverview.ButtonState = VELRETORButton.tButtonState.active;
						nctPanel_AllPDOs.Visible = true;
						Refresh();
					}
					else if (nctPanel_AllPDOs.Visible)
					{
                        nctButton_PDOOverview.ButtonState = VELRETORButton.tButtonState.Up;
						nctPanel_AllPDOs.Visible = false;
						Refresh();
					}
				}
				else
				{
					// A failed fill shows error code 0xC17A and keeps the panel hidden.
					VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC17A", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation , VELRETORMessageBoxDefaultButton.Button1);
					nctPanel_AllPDOs.Visible = false;
				}
			}
			catch
			{
				// Any exception hides the panel without a message.
				nctPanel_AllPDOs.Visible = false;
			}
		}

		/// <summary>Display PDO information in the details panel</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataListView_ShowPdoDetails_DoubleClick(Object sender, EventArgs e)
		{
			try
			{
				int index;

				// -1 means no row is selected. The hidden sixth column holds the PDO's position in
				// the source list and is used to index pdoListAvailable. An index out of range
				// throws, and the handler then silently does nothing.
				if (dataListView_PDOAvailable.CurrentRowIndex > -1)
				{
					//	Get the index of current selected PDO
					index = Convert.ToInt32(dataListView_PDOAvailable.Items[dataListView_PDOAvailable.CurrentRowIndex].SubItems[5].Text);

					//	Retrieve searched PDO
					if (pdoListAvailable[index] != null)
					{
						// Details mode uses a smaller panel and shows the hide button instead of
						// the checkbox. It leaves the overview button state unchanged.
						if (fillPanelPdoDetails(pdoListAvailable[index]))
						{
							//	Set position of Panel
							nctPanel_AllPDOs.Size = new System.Drawing.Size(420, 250);
							nctPanel_AllPDOs.Location = new System.Drawing.Point((this.dataListView_SyncManList.Width / 2) - (nctPanel_AllPDOs.Width / 2), (this.Height / 2) - (nctPanel_AllPDOs.Height / 2));
							nctLabel_AllAvailablePDOs.Text = "PDO Details";
							nctButton_HidePdoDetailsPanel.Visible = true;
							checkBox_PdoDetails.Visible = false;
							nctPanel_AllPDOs.Visible = true;
							Refresh();
						}
						else
						{
							// A failed detail fill shows error code 0xC17B.
							VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC17B", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button1);
						}
                    }
				}
			}
			catch
			{
			}
		}

        /// <summary>
        /// Fills the panel with details for a selected PDO.
        /// </summary>
        /// <param name="aPdo">of type PDO</param>
        /// <returns></returns>
        private bool fillPanelPdoDetails(PDO aPdo)
		{
			// Replaces the whole tree with a single expanded node for the given PDO and returns
			// false if building it throws.
			try
			{
				//	Clear list of all PDOs
				treeView_AllAvailablePDOs.Nodes.Clear();

				//	Show selected PDO in TreeView with Entrys and Information
				treeView_AllAvailablePDOs.Nodes.Add(PdoToTreeNode(aPdo));
				treeView_AllAvailablePDOs.Nodes[0].Expand();
				
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>Fills the panel with all available PDOs by XML file</summary>
		/// <param name="sl">of type Slave</param>
		/// <returns></returns>
		private bool fillPanelPDOOverview(Slave sl)
		{
            try
            {
                //	Clear list of all PDOs
                treeView_AllAvailablePDOs.Nodes.Clear();

                //	Show all PDOs in TreeView with Entrys and Information
                treeView_AllAvailablePDOs.Nodes.Add("Inputs (TxPDOs)");
                treeView_AllAvailablePDOs.Nodes.Add("Outputs (RxPDOs)");

                // With a null or empty XML list both roots stay empty and the method still returns
                // true; a null slave throws and returns false.
                if ((sl.xmlPDOList != null) && (sl.xmlPDOList.Count > 0))
                {
					foreach (PDO pdo in sl.xmlPDOList)
					{
						if (pdo != null)
						{
							TreeNode pdoNode = PdoToTreeNode(pdo);
							
							// Nodes[0] is the inputs root and Nodes[1] the outputs root, in the
							// order they were added above.
							if (pdo.input)
							{
								treeView_AllAvailablePDOs.Nodes[0].Nodes.Add(pdoNode);
							}
							else
							{
								treeView_AllAvailablePDOs.Nodes[1].Nodes.Add(pdoNode);
							}
						}
					}
                }

                treeView_AllAvailablePDOs.Nodes[0].Expand();
                treeView_AllAvailablePDOs.Nodes[1].Expand();
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Converts PDO information into a TreeNode
        /// </summary>
        /// <param name="rPdo"></param>
        /// <returns></returns>
        private TreeNode PdoToTreeNode(PDO rPdo)
        {
            // The label starts with the index formatted as a PDO, so PDOs on multi-channel SoE
            // slaves carry their channel letter.
            TreeNode pdoNode = new TreeNode(indexToString(rPdo.index, true) + "  " + rPdo.nameType.Text());

            string information = "";
            // Each flag gets ", " in front only when text already exists, and a non-negative sm
            // counts as DEFAULT. So a mandatory, fixed PDO without a default SM gets " (MANDATORY,
            // FIX)".
            information += ((rPdo.sm > -1) ? ((information == "") ? "" : ", ") + "DEFAULT" : "");
            information += ((rPdo.mandatory) ? ((information == "") ? "" : ", ") + "MANDATORY" : "");
            information += ((rPdo.virtualPdo) ? ((information == "") ? "" : ", ") + "VIRTUAL" : "");
            information += ((rPdo.fix) ? ((information == "") ? "" : ", ") + "FIX" : "");
            if (information != "")
            {
                pdoNode.Text = pdoNode.Text + " (" + information + ")";
            }

            if ((rPdo.entries != null) && (rPdo.entries.Count > 0))
            {
				foreach (Entry entry in rPdo.entries)
				{
					if (entry != null)
					{
						string nameorindex;
						// wenn das Slave Objekt belegt ist, dan prüfen welches.
						if ((slRef.mailProt & MailProt.SOE) == MailProt.SOE)
						{
							// SoE entries show the IDN text of the index truncated to 16 bits.
							nameorindex = new tIDN((UInt16)entry.index).IDN_txt;  // wenn SoE
						}
						else
						{
							// CoE entries show the index and subindex in hex, e.g. 0x6040:00.
							nameorindex = "0x" + entry.index.ToString("X4") + ":" + entry.subindex.ToString("X2");    // wenn CoE
						}

						TreeNode entryNode = new TreeNode(nameorindex + "  " + entry.nameType.Text());
						// Appends the details in brackets, with a separating space only when the
						// name is not empty. E.g. a fixed UINT entry of 16 bits gets "(FIX, UINT,
						// 16 bit)", and an empty data type gives "(16 bit)".
						entryNode.Text += ((entry.nameType.Text() == "") ? "" : " ")
							+ "(" + ((entry.fix) ? "FIX, " : "") + entry.dataType + ((entry.dataType == "") ? "" : ", ") + entry.bitlen.ToString() + " bit)";

						pdoNode.Nodes.Add(entryNode);
					}
				}
			}

			// ExcludedPDOs
			if ((rPdo.excludedPDOs != null) && (rPdo.excludedPDOs.Count > 0))
			{
				TreeNode excludedPdosNode = new TreeNode("ExcludedPDOs");

				foreach (uint excludedPDO in rPdo.excludedPDOs)
				{
					// Only the low 16 bits of each excluded index are used, for both the hex text
					// and the name lookup.
					UInt16 excludedPDOindex = (UInt16)excludedPDO;
					excludedPdosNode.Nodes.Add("0x" + excludedPDOindex.ToString("X4") + GetExcludedPdoName(excludedPDOindex, slRef.xmlPDOList));
				}

				pdoNode.Nodes.Add(excludedPdosNode);
			}

			// ExcludedSMs
			if ((rPdo.excludedSMs != null) && (rPdo.excludedSMs.Count > 0))
			{
				TreeNode excludedSmsNode = new TreeNode("ExcludedSMs");

				foreach (uint excludedSM in rPdo.excludedSMs)
				{
					UInt16 excludedSMindex = (UInt16)excludedSM;
					// Each excluded SyncManager appears as "SM" plus its decimal number, e.g. SM2.
					excludedSmsNode.Nodes.Add("SM" + excludedSMindex);
				}

				pdoNode.Nodes.Add(excludedSmsNode);
			}

			return pdoNode;
		}

		/// <summary>
		/// Suche in der PDO-Liste nach einem bestimmten Namen
		/// </summary>
		/// <param name="ePdo">PDO address</param>
		/// <param name="pdoList">PDO-Liste</param>
		/// <returns>PDO name (e.g. "0x1600 RxPDO-Map Position target position")</returns>
		private string GetExcludedPdoName(UInt16 ePdo, List<PDO> pdoList)
		{
			try
			{
				// The first match's name is returned with two leading spaces. If nothing matches
				// it returns "  UNKNOWN", and if the search throws, as on a null list, it returns
				// "".
				if (pdoList.Find(lPdo => lPdo.index == ePdo) != null)
				{
					return "  " + pdoList.Find(lPdo => lPdo.index == ePdo).name;
				}

				return "  UNKNOWN";
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Hides the panel in either mode and sets the overview button back to Up if it was active.
		/// </summary>
		private void velretorButton_HidePdoDetailsPanel_Click(object sender, EventArgs e)
		{
			nctPanel_AllPDOs.Visible = false;
			
			if(nctButton_PDOOverview.ButtonState == VELRETORButton.tButtonState.active)
			{
                nctButton_PDOOverview.ButtonState = VELRETORButton.tButtonState.Up;
			}
		}

        /// <summary>
        ///Compute new PDO length with the curr modified PDO
        /// </summary>
        /// <param name="smList">define SM</param>
        /// <returns></returns>
        private void reCalcPdoLength(List<SM> smList)
        {
            try
            {
                // The SyncManager row index selects from smList, which relies on
                // filldListView_SyncManList adding rows in list order.
                if (dataListView_SyncManList.CurrentRowIndex > -1)
                {
                    if ((smList != null) && (smList.Count > 0))
                    {
                        SM slSm = smList[dataListView_SyncManList.CurrentRowIndex];
                        // Only SyncManagers named Inputs or Outputs are recalculated.
                        if ((slSm.name == FMMUName.Inputs) || (slSm.name == FMMUName.Outputs))
                        {
                            // The selected assign row indexes slSm.pdos, so the assign list must
                            // show that SM's pdos in the same order. Only that row's length cell
                            // is rewritten.
                            if (dataListView_PDOAssign.CurrentRowIndex > -1)
                            {

                                // Berechne jetzt die neue PDO-Länge mit dem aktuell modifierten PDO:
                                PDO aPdo = slSm.pdos[dataListView_PDOAssign.CurrentRowIndex];            // Make aPDO of current Slave-Object
                                dataListView_PDOAssign.Items[dataListView_PDOAssign.CurrentRowIndex].SubItems[4].Text = aPdo.CalcPDOLength().ToString();
                            }
                        }
                    }
                }
                // Redraws even when nothing was updated; it is skipped only if an exception
                // occurred earlier.
                dataListView_PDOAssign.InvalidateAll();			// Redraw the whole list
            }
            catch
            {
            }
        }


        /// <summary>
        ///Check the Attribut the PDO: Is it fix (Bool type)
        /// </summary>
        /// <param name="pSl">define Slave</param>
        /// <returns></returns>
        public bool checkFixedPdoAttribute(Slave pSl)
        {
            try
            {
                // Walks every FMMU, SM and PDO and returns true at the first fixed PDO, skipping
                // null items. A null slave, no fixed PDO or any exception gives false.
                if (pSl != null)
                {
                    foreach (FMMU fmmu in pSl.fmmu)
                    {
                        if (fmmu != null)
                        {
                            foreach (SM sm in fmmu.sm)
                            {
                                if (sm != null)
                                {
                                    foreach (PDO pdo in sm.pdos)
                                    {
                                        if (pdo != null)
                                        {
                                            if (pdo.fix)
                                            {
                                                return true;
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
            return false;
        }

		/// <summary>
		/// Change State(Enable) of the SyncManager, in dataListView_SyncManList one mouse double-click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataListView_SyncManList_EventDoubleClick(object sender, EventArgs e)
		{
			try
			{
				// Only a double-click on column 1, the D/E state cell, toggles the SyncManager.
				if (dataListView_SyncManList.CurrentColIndex == 1)
				{
					if (dataListView_SyncManList.CurrentRowIndex > -1)
					{
						// Only a chEnable of 1 counts as enabled; any other value takes the enable
						// path and becomes 1.
						if (slaveSMList[dataListView_SyncManList.CurrentRowIndex].chEnable == 1)
						{
							if (VELRETORMessageBox.Show(null, "The SyncManager is enabled!\nWould like to disable it?", CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo,VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
							{
								slaveSMList[dataListView_SyncManList.CurrentRowIndex].chEnable = 0;
                                // The list is rebuilt so that the state cell shows the change.
                                filldListView_SyncManList();
                            }
						}
						else
						{
                            if (VELRETORMessageBox.Show(null, "The SyncManager is disabled!\nWould like to enable it?", CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                            {
                                slaveSMList[dataListView_SyncManList.CurrentRowIndex].chEnable = 1;
                                filldListView_SyncManList();
                            }
						}
					}
				}
			}
			catch
			{
			}
        }
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Disposes the designer components only on an explicit dispose, then lets the base
			// class release the control.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
