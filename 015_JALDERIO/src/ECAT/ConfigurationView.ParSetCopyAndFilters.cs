/*
 * Runs the parameter-set copy for the selected drive as a polled state machine, and holds the list
 * filters, list clearing, the startup-status callback and a few dialog helpers of the
 * configuration view. The Advanced dialog handler starts a copy: it sets parSetSource, parSetDest,
 * parSetModStartup and parSetCopyState, then raises parSetCopyInProgress. stateMachineParSetCopy
 * handles one state per call and returns false once the copy has ended. SetParamFilters stores the
 * filter fields that ApplyFilter and isFitToGroupFilter read later, and clearDataListView lowers
 * fillListRdy so the list is filled again. checkCurrentProgresses keeps the copy, the dialog and
 * channel changes from overlapping with other running operations.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TelmeDor;

using MiriRel;

using System.Drawing.Imaging;

using AlnoTo;
using AlnoTo.Direct.EtherCAT;

namespace JALDERIO.ECAT
{
  using res = ZentaDex_Resource;

  public partial class ConfigurationView : UserControl
  {
    /// <summary>
    /// Zustandsmaschine zum Parametersatz kopieren
    /// </summary>
    /// <returns>true, solange der Kopiervorgang fortgesetzt wird; false am Ende oder bei einem Fehler.</returns>
    private bool stateMachineParSetCopy()
    {
      // Each call handles exactly one state and returns, so the caller has to call repeatedly. The
      // waiting states return true without changing parSetCopyState until every requested
      // parameter reports Stat_OK or one reports Stat_Error. Any exception leaves through the
      // catch below, which hides the progress bar, re-enables the menu and returns false.
      try
      {
        switch (parSetCopyState)
        {
          case parSetCopyStates.ChkS219List:
            // Parameter 219 supplies the list of IDNs to copy. When the slave does not know it,
            // the next call ends in ErrorState. The progress bar and the menu lock are set up only
            // after the parameter is found.
            if (actualSlave.GetSoEPar(219, ref cPar) && cPar != null)
            {
              configProgressBar1.Value = 0;
              configProgressBar1.Maximum = 100;
              configProgressBar1.Visible = true;
              disEcatMenu();
              // If both the attribute and the value of 219 are already read, the two read requests
              // are skipped and the list is collected at once, with the bar at 10 instead of
              // passing through 20.
              if ((cPar.AttrRdy & attrReq.Attribute) == attrReq.Attribute && (cPar.AttrRdy & attrReq.Value) == attrReq.Value)
              {
                configProgressBar1.Value = 10;

                parSetCopyState = parSetCopyStates.CollectCopyList;
                return true;
              }
              else
              {
                // A failed earlier request leaves Stat_Error. Resetting it to Stat_Init keeps
                // ChkS219Attr, which treats Stat_Error as failure, from reacting to the old
                // outcome instead of the new request.
                if (cPar.CommunicationState == commStat.Stat_Error) cPar.ChangeCommunicationState(commStat.Stat_Init);

                if (actualSlave.NewAskReq(219, attrReq.Attribute, false)) parSetCopyState = parSetCopyStates.ChkS219Attr;
                else
                {
                  errorStrCopy = res.SOE_TXT_NOIDNS219;
                  parSetCopyState = parSetCopyStates.ErrorState;
                }
                return true;
              }
            }
            else
            {
              errorStrCopy = res.SOE_TXT_NOIDNS219;
              parSetCopyState = parSetCopyStates.ErrorState;
              return true;
            }
          case parSetCopyStates.ChkS219Attr:
            // Polls the attribute request: while the state is neither OK nor Error the method
            // returns true and stays in this state. The value request is sent only once the
            // attribute has arrived.
            if (cPar.CommunicationState == commStat.Stat_OK || cPar.CommunicationState == commStat.Stat_Error)
            {
              if (cPar.CommunicationState == commStat.Stat_OK)
              {
                if (actualSlave.NewAskReq(219, attrReq.Value, false))
                {
                  configProgressBar1.Value = 20;
                  parSetCopyState = parSetCopyStates.ChkS219Val;
                }
                else
                {
                  errorStrCopy = res.SOE_TXT_NOIDNS219;
                  parSetCopyState = parSetCopyStates.ErrorState;
                }
              }
              else
              {
                errorStrCopy = res.SOE_TXT_NOIDNS219;
                parSetCopyState = parSetCopyStates.ErrorState;
              }
            }
            return true;
          case parSetCopyStates.ChkS219Val:
            // Same polling for the value request; with Stat_OK the list is collected on the next
            // call.
            if (cPar.CommunicationState == commStat.Stat_OK || cPar.CommunicationState == commStat.Stat_Error)
            {
              if (cPar.CommunicationState == commStat.Stat_OK)
              {
                parSetCopyState = parSetCopyStates.CollectCopyList;
              }
              else
              {
                errorStrCopy = res.SOE_TXT_NOIDNS219;
                parSetCopyState = parSetCopyStates.ErrorState;
                return true;
              }
            }
            return true;
          case parSetCopyStates.CollectCopyList:
            // Each listed IDN is moved into both parameter sets by replacing bits 12 to 14 with
            // the set number. For IDN 0x0064 with parSetSource 1 and parSetDest 2, the source is
            // 0x1064 and the target 0x2064. A pair is kept only when the slave knows both, so
            // srcCopyList and trgCopyList stay index-aligned; a missing pair is only logged.
            if (cPar.GetIDNList() != null && cPar.GetIDNList().Count > 0)
            {
              //Liste erzeugen
              srcCopyList = new List<tSoEParam>();
              trgCopyList = new List<tSoEParam>();
              foreach (ushort iIDN in cPar.GetIDNList())
              {
                tSoEParam srcItem = null, trgItem = null;
                if (actualSlave.GetSoEPar((ushort)((iIDN & ~0x7000) | (parSetDest << 12)), ref trgItem) &&
                  actualSlave.GetSoEPar((ushort)((iIDN & ~0x7000) | (parSetSource << 12)), ref srcItem))
                {
                  srcCopyList.Add(srcItem);
                  trgCopyList.Add(trgItem);
                }
                else
                {
                  actualSlave.AddToErrorList(res.SOE_TXT_COPYSET + "! " + res.SOE_ERR_NOSUCHPARAMETERINTHEDRIVE + new tIDN(iIDN).IDN_txt);
                }
              }
              // An empty pair list after the loop, for example when none of the listed IDNs exists
              // in both sets, aborts the copy.
              if (srcCopyList.Count == 0)
              {
                errorStrCopy = res.SOE_MSG_NOPAR_OR_PARSET;
                parSetCopyState = parSetCopyStates.ErrorState;
                return true;
              }
            }
            else
            {
              errorStrCopy = res.SOE_TXT_NOIDNS219;
              parSetCopyState = parSetCopyStates.ErrorState;
              return true;
            }
            parSetCopyState = parSetCopyStates.GetSrcListAttr;
            return true;
          case parSetCopyStates.GetSrcListAttr:
            // Sends an attribute request for every source parameter in one pass; ChkSrcListAttr
            // then waits for all of them together. A refused request stops the loop and fails the
            // copy, even when earlier requests were already sent.
            foreach (tSoEParam sPar in srcCopyList)
            {
              if (sPar.CommunicationState == commStat.Stat_Error) sPar.ChangeCommunicationState(commStat.Stat_Init);

              if (!actualSlave.NewAskReq(sPar.GetIDNNum(), attrReq.Attribute, false))
              {
                errorStrCopy = res.SOE_ERR_ERRORCODE + " 0xC0A7\nIDN: " + sPar.IDN;
                parSetCopyState = parSetCopyStates.ErrorState;
                return true;
              }

            }
            parSetCopyState = parSetCopyStates.ChkSrcListAttr;
            return true;
          case parSetCopyStates.ChkSrcListAttr://wait 'til everybody is ready
            // Returns on the first parameter that is not yet OK, so the state advances only once
            // all are OK. A single Stat_Error fails the whole copy.
            foreach (tSoEParam sPar in srcCopyList)
            {
              if (sPar.CommunicationState != commStat.Stat_OK)
              {
                if (sPar.CommunicationState == commStat.Stat_Error)
                {
                  errorStrCopy = res.SOE_ERR_ERRORCODE + " 0xC0A7\nIDN: " + sPar.IDN;
                  parSetCopyState = parSetCopyStates.ErrorState;
                }
                return true;
              }

            }
            configProgressBar1.Value = 30;
            parSetCopyState = parSetCopyStates.GetSrcListVal;
            return true;
          case parSetCopyStates.GetSrcListVal:
            // Same pattern as GetSrcListAttr, this time requesting the values of the source
            // parameters.
            foreach (tSoEParam sPar in srcCopyList)
            {
              if (sPar.CommunicationState == commStat.Stat_Error) sPar.ChangeCommunicationState(commStat.Stat_Init);

              if (!actualSlave.NewAskReq(sPar.GetIDNNum(), attrReq.Value, false))
              {
                errorStrCopy = res.SOE_ERR_ERRORCODE + " 0xC0A7\nIDN: " + sPar.IDN;
                parSetCopyState = parSetCopyStates.ErrorState;
                return true;
              }

            }
            parSetCopyState = parSetCopyStates.ChkSrcListVal;
            return true;
          case parSetCopyStates.ChkSrcListVal://wait 'til everybody is ready
            foreach (tSoEParam sPar in srcCopyList)
            {
              if (sPar.CommunicationState != commStat.Stat_OK)
              {
                if (sPar.CommunicationState == commStat.Stat_Error)
                {
                  errorStrCopy = res.SOE_ERR_ERRORCODE + " 0xC0A7\nIDN: " + sPar.IDN;
                  parSetCopyState = parSetCopyStates.ErrorState;
                }
                return true;
              }

            }
            configProgressBar1.Value = 40;
            parSetCopyState = parSetCopyStates.GetTrgListAttr;
            return true;
          case parSetCopyStates.GetTrgListAttr:
            // Target attributes are needed because the copy checks them and uses them to choose
            // the startup ExtraFlag; the request pattern matches the source side.
            foreach (tSoEParam tPar in trgCopyList)
            {
              if (tPar.CommunicationState == commStat.Stat_Error) tPar.ChangeCommunicationState(commStat.Stat_Init);

              if (!actualSlave.NewAskReq(tPar.GetIDNNum(), attrReq.Attribute, false))
              {
                errorStrCopy = res.SOE_ERR_ERRORCODE + " 0xC0A7\nIDN: " + tPar.IDN;
                parSetCopyState = parSetCopyStates.ErrorState;
                return true;
              }

            }
            parSetCopyState = parSetCopyStates.ChkTrgListAttr;
            return true;
          case parSetCopyStates.ChkTrgListAttr://wait 'til everybody is ready
            foreach (tSoEParam tPar in trgCopyList)
            {
              if (tPar.CommunicationState != commStat.Stat_OK)
              {
                if (tPar.CommunicationState == commStat.Stat_Error)
                {
                  errorStrCopy = res.SOE_ERR_ERRORCODE + " 0xC0A7\nIDN: " + tPar.IDN;
                  parSetCopyState = parSetCopyStates.ErrorState;
                }
                return true;
              }

            }
            configProgressBar1.Value = 50;
            parSetCopyState = parSetCopyStates.GetTrgListVal;
            return true;
          case parSetCopyStates.GetTrgListVal:
            // Target values are read as well before anything is written, so that every target
            // parameter has reached Stat_OK.
            foreach (tSoEParam tPar in trgCopyList)
            {
              if (tPar.CommunicationState == commStat.Stat_Error) tPar.ChangeCommunicationState(commStat.Stat_Init);

              if (!actualSlave.NewAskReq(tPar.GetIDNNum(), attrReq.Value, false))
              {
                errorStrCopy = res.SOE_ERR_ERRORCODE + " 0xC0A7\nIDN: " + tPar.IDN;
                parSetCopyState = parSetCopyStates.ErrorState;
                return true;
              }

            }
            parSetCopyState = parSetCopyStates.ChkTrgListVal;
            return true;
          case parSetCopyStates.ChkTrgListVal://wait 'til everybody is ready
            foreach (tSoEParam tPar in trgCopyList)
            {
              if (tPar.CommunicationState != commStat.Stat_OK)
              {
                if (tPar.CommunicationState == commStat.Stat_Error)
                {
                  errorStrCopy = res.SOE_ERR_ERRORCODE + " 0xC0A7\nIDN: " + tPar.IDN;
                  parSetCopyState = parSetCopyStates.ErrorState;
                }
                return true;
              }

            }
            configProgressBar1.Value = 60;
            parSetCopyState = parSetCopyStates.CopyAndSend;
            return true;
          case parSetCopyStates.CopyAndSend:
            //alle Parameter liegen vor und können kopiert und danach gesendet werden
            tSoEParam srcPar, trgPar;

            // timerStopped stays raised for the whole loop, which writes all pairs and may open
            // modal dialogs. Every exit from this state lowers it again.
            timerStopped = true;

            for (int iList = 0; iList < trgCopyList.Count; iList++)
            {
              srcPar = srcCopyList[iList];
              trgPar = trgCopyList[iList];

              // A pair is written only when the source value and the target attribute are present;
              // otherwise the 0xC0AB dialog appears. In every dialog here only Abort ends the
              // copy. Retry and Ignore both carry on with the remaining steps and pairs, and
              // nothing is repeated.
              if (((srcPar.AttrRdy & attrReq.Value) == attrReq.Value) && ((trgPar.AttrRdy & attrReq.Attribute) == attrReq.Attribute))
              {
                // The raw source value bytes go into the target with SetData. NewAskReq then sends
                // them with its last argument true, unlike the read requests above, which pass
                // false.
                byte[] bDataSrc = srcPar.GetDataByte(attrReq.Value);

                if (!trgPar.SetData(bDataSrc, 0x40))
                {
                  if (VELRETORMessageBox.Show(null, res.SOE_ERR_ERRORCODE + " 0xC0A8 (" + srcPar.IDN + " -> " + trgPar.IDN + ")\n" + res.SOE_MSG_CONTINUE, CommonText.TextError, VELRETORMessageBoxButtons.AbortRetryIgnore, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Abort)
                  {
                    errorStrCopy = "Copy failed!";
                    parSetCopyState = parSetCopyStates.ErrorState;
                    timerStopped = false;
                    return true;
                  }
                }
                // Reset so that the communication state after the write request reflects only this
                // request.
                if (trgPar.CommunicationState == commStat.Stat_Error) trgPar.ChangeCommunicationState(commStat.Stat_Init);

                if (!actualSlave.NewAskReq(trgPar.GetIDNNum(), attrReq.Value, true))
                {
                  if (VELRETORMessageBox.Show(null, res.SOE_ERR_ERRORCODE + " 0xC0A9 (" + srcPar.IDN + " -> " + trgPar.IDN + ")\n" + res.SOE_MSG_CONTINUE, CommonText.TextError, VELRETORMessageBoxButtons.AbortRetryIgnore, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Abort)
                  {
                    errorStrCopy = "Copy failed!";
                    parSetCopyState = parSetCopyStates.ErrorState;
                    timerStopped = false;
                    return true;
                  }
                }

                // When the startup option is set, a mailbox request with the target IDN as index
                // and the channel as sub-index carries the same bytes. ExtraFlag comes from the
                // target's write protection: 12 when WrPrPOp is clear, else 22 when WrPrSOp is
                // clear, else 30.
                if (parSetModStartup)
                {
                  //Save to non-volatile memory
                  AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader mbHeader = new AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader();

                  mbHeader.Index = trgPar.GetIDNNum();
                  mbHeader.SubIndex = (byte)actualChannel;
                  mbHeader.Service = 0;
                  mbHeader.OpCode = 3;
                  mbHeader.Flag = 0x40;            //fin
                  mbHeader.MailType = 5;
                  mbHeader.ExtraFlag = !trgPar.Attr.WrPrPOp ? (byte)12 : (!trgPar.Attr.WrPrSOp ? (byte)22 : (byte)30);

                  uint blen = (uint)bDataSrc.Length;

                  // The request is addressed by the slave's physNum with no callback. A false
                  // return opens the 0xC0AA dialog, and the loop does not wait for a reply before
                  // the next pair.
                  if (AlnoTo.EtherCAT.MailBox.AskReq(mbHeader, bDataSrc, blen, actSlRef.physNum, (AlnoTo.Direct.EtherCAT.MailBox.MailTypes)mbHeader.MailType, AlnoTo.Direct.EtherCAT.MailBox.MailRequest.MailReq_Normal, null) == false)
                  {
                    if (VELRETORMessageBox.Show(null, res.SOE_ERR_ERRORCODE + " 0xC0AA (" + srcPar.IDN + " -> " + trgPar.IDN + ")\n" + res.SOE_MSG_CONTINUE, CommonText.TextError, VELRETORMessageBoxButtons.AbortRetryIgnore, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Abort)
                    {
                      errorStrCopy = "Copy failed!";
                      parSetCopyState = parSetCopyStates.ErrorState;
                      timerStopped = false;
                      return true;
                    }
                  }
                }
              }
              else if (VELRETORMessageBox.Show(null, res.SOE_ERR_ERRORCODE + " 0xC0AB (" + srcPar.IDN + " -> " + trgPar.IDN + ")\n" + res.SOE_MSG_CONTINUE, CommonText.TextError, VELRETORMessageBoxButtons.AbortRetryIgnore, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Abort)
              {
                errorStrCopy = "Copy failed!";
                parSetCopyState = parSetCopyStates.ErrorState;
                timerStopped = false;
                return true;
              }
            }
            // Reaching this point means every pair was written or skipped by the user; the next
            // call reports success.
            configProgressBar1.Value = 70;
            parSetCopyState = parSetCopyStates.EndState;
            timerStopped = false;
            return true;
          case parSetCopyStates.ErrorState:
            // Final error state: it restores the UI, logs the error text for the device (physNum
            // shown one-based), shows it and returns false so the calls stop. Failures of the
            // logging call are ignored.
            timerStopped = true;

            configProgressBar1.Visible = false;
            enaEcatMenu();
            clearDataListView();

            try { CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0, 0, 0.0, " (" + (actSlRef.physNum + 1).ToString() + ") " + res.DEVICE + ", " + CommonText.Copy + ": " + errorStrCopy); }
            catch { }

            VELRETORMessageBox.Show(null, errorStrCopy, CommonText.TextError, VELRETORMessageBoxButtons.AbortRetryIgnore, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);

            timerStopped = false;
            return false;
          case parSetCopyStates.EndState:
            timerStopped = true;

            configProgressBar1.Visible = false;
            enaEcatMenu();
            clearDataListView();
            // A successful copy marks the device as not saved.
            actSlRef.savedSuccesfully = false;

            try { CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0, 0, 0.0, " (" + (actSlRef.physNum + 1).ToString() + ") " + res.DEVICE + ", " + CommonText.Copy + ": " + res.SOE_MSG_COPYSUCCESS); }
            catch { }

            VELRETORMessageBox.Show(null, res.SOE_MSG_COPYSUCCESS);

            timerStopped = false;
            return false;
          // An unknown state falls through to the final return false.
          default:
            break;
        }
      }
      catch (Exception e)
      {
        timerStopped = true;

        configProgressBar1.Visible = false;
        enaEcatMenu();
        VELRETORMessageBox.Show(null, res.SOE_MSG_COPYFAILED + "\n" + e.Message);
        timerStopped = false;
        return false;
      }

      return false;
    }

    private void configDataListView_Click(object sender, EventArgs e)
    {
    }

    private void checkBox_refreshsetval_CheckStateChanged(object sender, EventArgs e)
    {
    }

    private void velretorButton_Advanced_Click(object sender, EventArgs e)
    {
      // Does nothing while an export, import, copy, running export or drive click is active.
      if (checkCurrentProgresses()) return;

      using (AdvancedSoE dlg = new AdvancedSoE())
      {
        dlg.Init(actSlRef);

        // The dialog opens with the view's current setting flag, channel, filters and sort order.
        dlg.SelectedSettingFlag = (uint)SettingFlag;
        dlg.SelectedChannel = actualChannel;
        dlg.SelectedParamSet = actualParamSet;
        dlg.SelectedParamType = actualParamType;
        dlg.SelectedParamGroup = actualParamGroup;
        dlg.ShowParamListSorted = showParamListSorted;

        if (dlg.ShowDialog() == DialogResult.OK)
        {
          // On OK the setting flag is taken over whatever else the dialog changed.
          SettingFlag = (SettingFlags)dlg.SelectedSettingFlag;

          // A changed filter or sort order takes priority: the filters are applied and the list is
          // marked for refilling. A copy request or comment change from the same dialog is then
          // not processed.
          if ((actualParamSet != dlg.SelectedParamSet) || (actualParamType != dlg.SelectedParamType) || (actualParamGroup != dlg.SelectedParamGroup) || (showParamListSorted != dlg.ShowParamListSorted))
          {
            SetParamFilters(dlg.SelectedParamSet, dlg.SelectedParamType, dlg.SelectedParamGroup, dlg.ShowParamListSorted);
            //nachfolgend immer ein neue liste füllen
            fillListRdy = false;
            return;
          }
          else
          {
            // A copy starts only when the dialog asked for one and no other operation is running
            // at this point.
            if (dlg.CopyRequest && !checkCurrentProgresses())
            {
              parSetSource = dlg.ParSetSource;
              parSetDest = dlg.ParSetDest;
              parSetModStartup = dlg.copyParSetStartup;

              try
              {
                CMessages.SetMsgFromCSharp(0, 9, 166, actSlRef.physNum + 1, 0, 0, 0.0, " (" + (actSlRef.physNum + 1).ToString() + ") " + res.DEVICE + ", " + CommonText.Copy + ": " + res.SOE_TXT_PARAMSET + parSetSource + " -> " + res.SOE_TXT_PARAMSET + parSetDest);
              }

              catch { }

              // Setting the first state and raising parSetCopyInProgress only arms
              // stateMachineParSetCopy; the copy runs on later calls, not here.
              parSetCopyState = parSetCopyStates.ChkS219List;
              parSetCopyInProgress = true;
              timerStopped = false;

              return;
            }
            else
            {
              //Kommentare speichern
              if (dlg.CommentChanged)
              {
                List<string> cmtList = dlg.CommentList();
                if (cmtList != null)
                {
                  actSlRef.commentList = cmtList;
                  CommentDisplay(configDataListView, actSlRef.commentList, actualChannel);
                }
              }
            }
          }

          timerStopped = false;
        }
      }
    }

    private void SetParamFilters(ParamFilter_Set parSet, ParamFilter_Type parType, int parGroup, bool parSortedByIdn)
    {
      // Values outside the enum ranges are ignored and leave the previous filter in place.
      if (parSet >= ParamFilter_Set.All && parSet <= ParamFilter_Set.ParamSet7)
      {
        actualParamSet = parSet;
      }

      if (parType >= ParamFilter_Type.All && parType <= ParamFilter_Type.ParamTypeCommand)
      {
        actualParamType = parType;
        // The three special types replace getParList with fixed IDNs (21 and 22, 32913, or 25) and
        // restart the list reader at stStart.
        if (parType == ParamFilter_Type.ParamTypeS21S22)
        {
          getParList.Clear();
          getParList.Add(21);
          getParList.Add(22);
          stGetLists = GetLists.stStart;
        }
        if (parType == ParamFilter_Type.ParamTypeP145)
        {
          getParList.Clear();
          getParList.Add(32913);
          stGetLists = GetLists.stStart;
        }
        if (parType == ParamFilter_Type.ParamTypeCommand)
        {
          getParList.Clear();
          getParList.Add(25);
          stGetLists = GetLists.stStart;
        }
      }

      if (actualParamGroup != parGroup)
      {
        actualParamGroup = parGroup;
      }

      // -1 means no group filter. A group index with no entry in the group lists falls back to -1:
      // with three group lists, index 3 becomes -1.
      if (actualParamGroup != -1)
      {
        if ((actSlRef.mailSoE.GetParGroupParList == null) || (actSlRef.mailSoE.GetParGroupNameList == null)) actualParamGroup = -1;
        else if (actSlRef.mailSoE.GetParGroupParList.Count - 1 < actualParamGroup) actualParamGroup = -1;
      }

      // The name column header and the label show whether any of the set, type or group filters is
      // active.
      if ((actualParamSet != ParamFilter_Set.All) || (actualParamType != ParamFilter_Type.All) || (actualParamGroup != -1))
      {
        configDataListView.Columns[1].Text = res.SOE_TXT_NAME + " (" + res.PAR_TXT_FILTEREDLIST + ")";
        velretorLabel_FilteredList.Visible = true;
      }
      else
      {
        configDataListView.Columns[1].Text = res.SOE_TXT_NAME;
        velretorLabel_FilteredList.Visible = false;
      }

      showParamListSorted = parSortedByIdn;
    }

    public void refreshParamdListView(Slave iSl)
    {//Anzeige wieder aktualisieren
      // When a slave is given, the list is cleared only if vendor, product code, revision and
      // serial number all match the current slave. A null slave clears the list without any check.
      if (iSl != null)
      {
        if (iSl.vendId != actSlRef.vendId) return;

        if ((iSl.prodCode != actSlRef.prodCode || iSl.revNum != actSlRef.revNum) || iSl.serNum != actSlRef.serNum) return;
      }

      clearDataListView();
    }

    public void clearDataListView()
    {//Displaybereich löschen
      try
      {
        // Remembers the selected row and the last visible row index before the rows are removed.
        if (configDataListView.CurrentRowIndex != -1)
        {
          selectedActLine = configDataListView.CurrentRowIndex;
          selectedMaxLine = configDataListView.VisibleItemsMax - 1;
        }

        // Drops the actual slave's values, clears the ParInList flag in each row's tag and lowers
        // fillListRdy so the list is filled again.
        actualSlave.ClearValues();

        foreach (DataListViewItem item in configDataListView.Items)
          item.Tag = (ConfigViewRowInfo)item.Tag & ~ConfigViewRowInfo.ParInList;

        fillListRdy = false;

        configDataListView.Items.Clear();

        configDataListView.InvalidateScrollbar(true);
      }
      catch
      {
        // On any failure only the refill flag is lowered.
        fillListRdy = false;
      }
    }

    public static string WriteProtectionStates(tSoEParam pPar)
    {
      // Null gives an empty string. The first character is '-' when WrPrPOp is set and 'P'
      // otherwise; the rest is built the same way from the attributes.
      return pPar != null ? (pPar.Attr.WrPrPOp ? "-" : "P") + (pPar.Attr.WrPrSOp ? " -" : " S") + (pPar.Attr.WrPrSOp ? " -" : " O") : "";
    }

    #region Callback
    void MBInquireForListIndexCallBack(AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode, AlnoTo.Direct.EtherCAT.MailBox.MBDataState iMBState, AlnoTo.Direct.EtherCAT.MailBox.MailRequest iLastReq, int iSlaveIndex)
    {
      // Ignores mailbox replies for other slaves, then moves to the UI thread with Invoke, which
      // waits until fillStartupStatus has run.
      if (actSlRef.physNum != iSlaveIndex) return;

      Invoke(new FillStartupStatusDelegate(fillStartupStatus), new object[] { iMBState, iHeader });
    }


    void fillStartupStatus(AlnoTo.Direct.EtherCAT.MailBox.MBDataState pMBState, AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader pHeader)
    {
      try
      {
        int scroller = -1;

        // Finds the row whose column at index 5 holds the IDN number equal to the header index. A
        // non-numeric cell throws and ends in the 0xC065 message.
        for (int iSucher = 0; iSucher < configDataListView.Items.Count; iSucher++)
        {
          if (Convert.ToUInt16(configDataListView.Items[iSucher].SubItems[5].Text) == pHeader.Index)
          {
            scroller = iSucher;
            break;
          }
        }

        if (scroller > -1)
        {
          // Column 4 shows F when bit 0 of ExtraFlag is set and S when it is clear; every other
          // mailbox state is shown as "?".
          if (pMBState == AlnoTo.Direct.EtherCAT.MailBox.MBDataState.MBDataSt_Rdy || pMBState == AlnoTo.Direct.EtherCAT.MailBox.MBDataState.MBDataSt_Rdy)
          {
            if (pMBState == AlnoTo.Direct.EtherCAT.MailBox.MBDataState.MBDataSt_Rdy)
              configDataListView.Items[scroller].SubItems[4].Text = (pHeader.ExtraFlag & 1) == 1 ? "F" : "S";
            else
              configDataListView.Items[scroller].SubItems[4].Text = "";
          }
          else
          {//Timeout
            configDataListView.Items[scroller].SubItems[4].Text = "?";
          }
        }
        else
        {
          VELRETORMessageBox.Show(null, res.SOE_ERR_ERRORCODE + " 0xC066", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
        }
      }
      catch (Exception e)
      {
        VELRETORMessageBox.Show(null, res.SOE_ERR_ERRORCODE + " 0xC065\n" + e.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
      }
    }
    #endregion

    private bool checkCurrentProgresses()
    {
      // True while any of the five long-running operations is active.
      return  exportInProgress || importInProgress || parSetCopyInProgress || exportIsRunning || driveClickInProgress;
    }

    internal bool GetErrTxt_S95(ref string strMsg)
    {
      // Without an actual slave there is nothing to read, so false is returned.
      if (actualSlave == null) return false;
      return actualSlave.GetErrTxt_S95(ref strMsg);
    }

    internal bool ClearError_S99()
    {
      if (actualSlave == null) return false;
      return timerStopped = actualSlave.ClearError_S99();
    }

    #region Export/Import Text
    private bool textImport()
    {
      return false;
    }

    private bool textExport()
    {
      return false;
    }
    #endregion

    #region Istwert-Anzeige
    private void comboBox_Channel_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Only a real change is handled. This also keeps the reset of SelectedIndex below from
      // acting as a second change, because the index then equals actualChannel.
      if (comboBox_Channel.SelectedIndex != actualChannel)
      {
        if (checkCurrentProgresses())
        {
          comboBox_Channel.SelectedIndex = actualChannel;
          return;
        }

        // The channel is switched only when the mailbox accepts the drive number. The list is
        // cleared only when auto refresh is off.
        if (actSlRef.mailSoE.SetActualDriveNumber((byte)comboBox_Channel.SelectedIndex))
        {
          actualChannel = comboBox_Channel.SelectedIndex;

          //Liste löschen
          if (!checkBox_AutoRefresh.Checked)
          {
            fillListRdy = false;
            clearDataListView();
          }
        }
        else
        {
          VELRETORMessageBox.Show(null, "Invalid SoE channel index!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
        }
      }
    }
    #endregion


    private bool ApplyFilter(ushort pPar, ParamFilter_Set pSelectedParSet, ParamFilter_Type pSelectedParType, int pSelectedGroup)
    {
      // The three special types accept every IDN passed in.
      if (pSelectedParType == ParamFilter_Type.ParamTypeS21S22) return true;
      if (pSelectedParType == ParamFilter_Type.ParamTypeP145) return true;
      if (pSelectedParType == ParamFilter_Type.ParamTypeCommand) return true;

      // The result starts as true and each filter can only narrow it. The set filter compares the
      // IDN's set number. The type filter requires a standard IDN for ParamTypeStandard and a
      // non-standard one for any other type.
      bool result = true; //alles anzeigen 

      if (pSelectedParSet != ParamFilter_Set.All)
      {
        result = new tIDN(pPar).ParSet == (int)pSelectedParSet;//filter Drive/Channel index
      }

      if (pSelectedParType != ParamFilter_Type.All)
      {
        result &= new tIDN(pPar).Standard == (pSelectedParType == ParamFilter_Type.ParamTypeStandard ? true : false);//eventuell filter Standard, Manufacturer param
      }

      // Whether the group check runs depends on the field actualParamGroup, while membership is
      // tested for pSelectedGroup.
      if (actualParamGroup > -1)
      {
        result &= isFitToGroupFilter(pPar, pSelectedGroup);
      }

      return result;
    }

    bool isFitToGroupFilter(UInt16 iIDN, int iParGroup)
    {
      try
      {
        // Missing group lists or an index error make the check pass, so the group filter hides no
        // row in those cases.
        if (actSlRef.mailSoE.GetParGroupNameList != null && actSlRef.mailSoE.GetParGroupParList != null)
        {
          return actSlRef.mailSoE.GetParGroupParList[iParGroup].Contains(iIDN);
        }
      }
      catch { return true; }

      return true;
    }

    private void CheckListTimeout()
    {
      // Compares before incrementing: starting from 0, the 102nd call is the first to see tryCount
      // 101, which is above 100. Every later call fires again, since the counter is not reset
      // here.
      if (tryCount++ > 100)
      {
        timerStopped = true;
        VELRETORMessageBox.Show(null, res.PAR_ERR_TIMEOUTLISTREQ + "\n" + res.SOE_ERR_ERRORCODE + " 0xC0C4", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
        actualSlave.AddToErrorList(res.PAR_ERR_TIMEOUTLISTREQ + " " + res.SOE_ERR_ERRORCODE + " 0xC0C4");
      }
    }

    private void SetProgressBar(int iPbarValue)
    {
      try
      {
        // Negative values hide the bar. A value outside the bar's range makes ProgressBar throw,
        // and that exception is swallowed.
        if (iPbarValue > -1)
        {
          configProgressBar1.Value = iPbarValue;
          configProgressBar1.Visible = true;
        }
        else
        {
          configProgressBar1.Visible = false;
        }
      }
      catch { }
    }

    private void SetMessageBox(String msgString, bool isError)
    {
      // Messages go to exportSlave's error list, not to actualSlave's. An error adds the text plus
      // SOE_ERR_EXPORT; an info adds only SOE_MSG_EXPORT.
      if (isError)
      {
        VELRETORMessageBox.Show(null, msgString, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
        exportSlave.mailSoE.AddToErrorList(msgString);
        exportSlave.mailSoE.AddToErrorList(res.SOE_ERR_EXPORT);
      }
      else
      {
        VELRETORMessageBox.Show(null, msgString, "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information, VELRETORMessageBoxDefaultButton.Button1);
        exportSlave.mailSoE.AddToErrorList(res.SOE_MSG_EXPORT);
      }
    }
  }
}
