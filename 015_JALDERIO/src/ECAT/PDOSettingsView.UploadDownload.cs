/*
 * Reads the PDO assignment and PDO mapping of a CoE slave through its mailbox and loads the result
 * into this settings view. It also hosts the PDO download button and its worker loop. pdoUploader
 * runs off the UI thread and calls pdoUploaderStateMachine every 50 ms. Each call does at most one
 * step and shares its progress through fields: stPdoUpload, stErrString, timeoutCounter,
 * upLoadRdy, pBarLength, the two response counters and upLoadedPDOList. The states first read
 * 0x1C12/0x1C13 to build the PDO list, then run the same clear, describe, read cycle on every
 * listed PDO object to build its entries. After a false return, pdoUploader uses stErrString and
 * the list to pick success, empty or error, stores the PDOs in the FMMU sync managers and updates
 * the UI through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;
using System.Threading;
using CalraDor;
using MiriRel;

namespace JALDERIO.ECAT
{
    public partial class PDOSettingsView : UserControl
    {
        /// <summary>
        /// Worker-thread body of the upload: it drives the state machine until it stops, then
        /// applies and reports the result. Every UI access goes through Invoke because this method
        /// touches controls from outside the UI thread.
        /// </summary>
        void pdoUploader()
        {
            try
            {
                // Resets the shared state so each run starts at stStart with no leftover error
                // text from an earlier run.
                stPdoUpload = pdoUploadStates.stStart;
                stErrString = "";
                // Used only by stStart while it waits for the object list; each poll is 50 ms
                // apart, which gives the rough 500 ms the comment names.
                timeoutCounter = 10; // 500ms
                // A list left null by earlier runs stays null here; stAssingPdoCreate creates it
                // when needed.
                upLoadedPDOList?.Clear();
                // The flag is replaced by each step's return value, so the first false ends the
                // loop. If the flag is already false on entry, no step runs, the list stays empty
                // and the "No PDO data" message follows.
                while (pdoUploadIsRunning)
                {
                    pdoUploadIsRunning = pdoUploaderStateMachine();
                    // Waiting states do no blocking of their own; they return true and are simply
                    // polled again after this pause.
                    Thread.Sleep(50);
                }
                // Success is judged only by stErrString. A step that sets the text but lets the
                // machine run on, like an Err value in stAssingPdoCreate, still ends in the error
                // branch even though the loop reached its normal end.
                if(stErrString == "")
                {
                    // A run that found no PDO with a Rdy value ends here with an empty list, for
                    // example when every sub-entry of 0x1C12/0x1C13 read NotExist.
                    if(upLoadedPDOList != null && upLoadedPDOList.Count > 0)
                    {
                        // Only the first Inputs FMMU that has at least one sync manager receives
                        // the PDOs, always in sm[0]. An Inputs FMMU with an empty sm list is
                        // passed over and the search goes on.
                        foreach (FMMU fm in slRef.fmmu)
                        {
                            if(fm.name == FMMUName.Inputs)
                            {
                                //we supose that only one SM is relevant for ip PDO at this moment!
                                if(fm.sm.Count > 0)
                                {
                                    // FindAll builds a new list, so sm[0] gets its own list of the
                                    // shared PDO objects; input was set true for PDOs read from
                                    // 0x1C13.
                                    fm.sm[0].pdos = upLoadedPDOList.FindAll(mPDO => mPDO.input == true);                                   
                                    break;
                                }
                            }
                        }
                        // Same selection as above for outputs, taking the PDOs read from 0x1C12
                        // (input == false).
                        foreach (FMMU fm in slRef.fmmu)
                        {
                            if (fm.name == FMMUName.Outputs)
                            {
                                //we supose that only one SM is relevant for op PDO at this moment!
                                if (fm.sm.Count > 0)
                                {
                                    fm.sm[0].pdos = upLoadedPDOList.FindAll(mPDO => mPDO.input == false);
                                    break;
                                }
                            }
                        }
                        // Invoke blocks this worker until the UI thread has run the delegate, so
                        // the refresh and the message box finish before pdoUploader returns.
                        Invoke((GeneralVoidDelegate)delegate
                        {
                            //force refresh of mapping tables below SM list!                       
                            objListAvailableInp.Clear();
                            objListAvailableOut.Clear();
                            // slRef is passed, so the identity check in refreshPdoSettingView
                            // always passes and the sync manager table is reselected at row 0.
                            refreshPdoSettingView(slRef);
                            VELRETORMessageBox.Show(null, "PDO upload was successful!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);
                        });
                    }
                    else
                    {
                        // Reached when the loop ended without error text but with a null or empty
                        // list.
                        Invoke((GeneralVoidDelegate)delegate
                        {
                            VELRETORMessageBox.Show(null, "No PDO data to upload!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);
                        });
                    }
                }
                else
                {
                    // stErrString holds the message of the step that stopped the run, or of the
                    // last step that set it.
                    Invoke((GeneralVoidDelegate)delegate
                    {
                        VELRETORMessageBox.Show(null, "Error occured during PDO upload operation:\n" + stErrString, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                    });
                }
            }
            catch(Exception e)
            {
                // Catches any exception from the state machine, the FMMU assignment or the UI
                // delegates and shows only its message.
                Invoke((GeneralVoidDelegate)delegate
                {
                    VELRETORMessageBox.Show(null, "Error occured during PDO upload operation:\n" + e.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                });
            }

        }
                
        /// <summary>
        /// Does one step of the upload per call. It returns true to be polled again and false to
        /// stop. Every false return sets stErrString first, except the normal end in
        /// stMappingDescReq. Waiting states return true without changing stPdoUpload, so the same
        /// check repeats on the next poll.
        /// </summary>
        bool pdoUploaderStateMachine()
        {
            // retVal is changed only by the stStart timeout and the default case; every other stop
            // returns false directly.
            bool retVal = true;

            switch (stPdoUpload)
            {
                case pdoUploadStates.stStart:
                    {                       
                        // The object list must be complete before the later states can walk
                        // ListAllObj.
                        if (slRef.mailCoE.IsListRdy())
                        {
                            stPdoUpload = pdoUploadStates.stAssignErrClear;
                        }
                        else if (timeoutCounter-- < 0)
                        {
                            stErrString = "OD list missing!";
                            stPdoUpload = pdoUploadStates.stError;     
                            retVal = false;
                        }
                        else if (slRef.mailCoE.GetListState() == InfoState.NotExist)
                        {
                            slRef.mailCoE.SetListState(InfoState.Init);
                        }
                        break;
                    }
                // Before new requests are made, clears leftover Err or NotExist states on 0x1C12
                // and 0x1C13 and their entries back to Init. It refuses to go on while any of them
                // is still in the middle of a request.
                case pdoUploadStates.stAssignErrClear:
                    {                
                        // 0x1C12 and 0x1C13 are the CoE sync manager PDO assignment objects; per
                        // the comment further down, 0x1C12 lists output PDOs and 0x1C13 input
                        // PDOs.
                        foreach (tCoESDO sd in slRef.mailCoE.ParamList.Values)
                        {
                            if (sd.Index == 0x1C12 || sd.Index == 0x1C13)
                            {
                                // Subindex 0 with InfoSelect.OD is the object's own description
                                // state.
                                switch (sd.GetComState(0, InfoSelect.OD))
                                {
                                    case InfoState.Init:
                                    case InfoState.Rdy:
                                        {
                                            break;
                                        }
                                    case InfoState.Err:
                                    case InfoState.NotExist:
                                        {
                                            sd.SetComState(0, InfoSelect.OD, InfoState.Init);
                                            break;
                                        }
                                    // Any state other than Init, Rdy, Err or NotExist counts as a
                                    // running request, and the upload stops as busy instead of
                                    // disturbing it.
                                    default:
                                        {
                                            stErrString = "Error: Interface busy!";
                                            stPdoUpload = pdoUploadStates.stError;
                                            return false;
                                        }
                                }
                                if(sd.EntryList.Values != null)
                                {
                                    foreach (tCoEEntry te in sd.EntryList.Values)
                                    {
                                        // Null entries and entries in Idle or Rdy are left alone;
                                        // Err and NotExist are reset, and anything else means
                                        // busy.
                                        if (te != null && te.InfoReqState != InfoState.Idle && te.InfoReqState != InfoState.Rdy)
                                        {
                                            if (te.InfoReqState == InfoState.Err || te.InfoReqState == InfoState.NotExist)
                                            {
                                                te.InfoReqState = InfoState.Init;
                                            }
                                            else
                                            {
                                                stErrString = "Error: Interface busy!";
                                                stPdoUpload = pdoUploadStates.stError;
                                                return false;
                                            }
                                        }

                                    }
                                }
                            }
                        }
                        // If nothing was busy this step finishes in a single call.
                        stPdoUpload = pdoUploadStates.stAssignInfoReq;
                        break;
                    }
                // Waits until the object descriptions (subindex 0) of 0x1C12 and 0x1C13 are Rdy.
                // Once they are, it starts the entry description requests and sums up how many
                // sub-entries the next state must see answered.
                case pdoUploadStates.stAssignInfoReq:
                    {            
                        //check if all object descriptions are available
                        upLoadRdy = true;
                        if (slRef.mailCoE.IsListRdy())
                        {
                            for (int i = 0; i < slRef.mailCoE.ListAllObj().Count; i++)
                            {
                                if (slRef.mailCoE.ListAllObjIndex(i) == 0x1C12 || slRef.mailCoE.ListAllObjIndex(i) == 0x1C13) 
                                {
                                    // Any state other than Rdy or Err, NotExist included, only
                                    // clears upLoadRdy, so this step is polled again instead of
                                    // failing.
                                    if ((infSt = slRef.mailCoE.IsSDOInfoRdy(slRef.mailCoE.ListAllObjIndex(i), 0)) != InfoState.Rdy)
                                    {
                                        //here we check if some error message happened!
                                        if (infSt == InfoState.Err)
                                        {
                                            stErrString = "Object descripiton error: 0x" + slRef.mailCoE.ListAllObjIndex(i).ToString("X4");
                                            stPdoUpload = pdoUploadStates.stError;                                            
                                            return false;
                                        }
                                        upLoadRdy = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The list was checked in stStart; finding it not ready here ends the
                            // upload instead of waiting.
                            stErrString = "OD list missing!";
                            stPdoUpload = pdoUploadStates.stError;                            
                            return false;
                        }

                        //uploading object is triggered, so go ahead:
                        if (upLoadRdy)
                        {
                            // pBarLength becomes the total number of sub-entries, subindex 0
                            // included. Example: MaxSubIndexes 2 on 0x1C12 and 3 on 0x1C13 gives 3
                            // + 4 = 7.
                            pBarLength = 0;
                            for (int i = 0; i < slRef.mailCoE.ListAllObj().Count; i++)
                            {
                                //excepted PDO-objects handling
                                if (slRef.mailCoE.ListAllObjIndex(i) == 0x1C12 || slRef.mailCoE.ListAllObjIndex(i) == 0x1C13)
                                {
                                    for (byte j = 0; j <= slRef.mailCoE.GetObject(slRef.mailCoE.ListAllObjIndex(i)).MaxSubIndexes; j++)
                                    {
                                        // The result is discarded here; stAssingSdxInfoResp makes
                                        // the same calls and counts the answers.
                                        slRef.mailCoE.IsSDOInfoRdy(slRef.mailCoE.ListAllObjIndex(i), j);
                                    }
                                    pBarLength += (slRef.mailCoE.GetObject(slRef.mailCoE.ListAllObjIndex(i)).MaxSubIndexes + 1);
                                }
                            }
                            stPdoUpload = pdoUploadStates.stAssingSdxInfoResp;
                        }
                        break;
                    }
                // Counts sub-entries of 0x1C12/0x1C13 whose description is Rdy or NotExist and
                // moves on once the count equals pBarLength. An Err stops the upload; any other
                // state leaves the count short, so the step is polled again.
                case pdoUploadStates.stAssingSdxInfoResp:
                    {
                        int cnt = 0;
                        for (int i = 0; i < slRef.mailCoE.ListAllObj().Count; i++)
                        {
                            if (slRef.mailCoE.ListAllObjIndex(i) == 0x1C12 || slRef.mailCoE.ListAllObjIndex(i) == 0x1C13)
                            {
                                for (byte j = 0; j <= slRef.mailCoE.GetObject(slRef.mailCoE.ListAllObjIndex(i)).MaxSubIndexes; j++)
                                {
                                    // Because of the short-circuit, the second call runs only when
                                    // the first did not return Rdy, so infSt holds that second
                                    // result for the Err check below.
                                    if ((infSt = slRef.mailCoE.IsSDOInfoRdy(slRef.mailCoE.ListAllObjIndex(i), j)) == InfoState.Rdy ||
                                        (infSt = slRef.mailCoE.IsSDOInfoRdy(slRef.mailCoE.ListAllObjIndex(i), j)) == InfoState.NotExist)
                                    {
                                        cnt++;
                                        continue;
                                    }
                                    //here we check if some error message happened!
                                    else if (infSt == InfoState.Err)
                                    {
                                        stErrString = "Entry descripton error: 0x" + slRef.mailCoE.ListAllObjIndex(i).ToString("X4") + ":" + j.ToString("X2");
                                        stPdoUpload = pdoUploadStates.stError;                                        
                                        return false; 
                                    }             
                                }                                
                            }
                        }
                        // With pBarLength 7, the state advances only when all seven sub-entries
                        // answered Rdy or NotExist in this same pass.
                        if (pBarLength == cnt)
                        {
                            stPdoUpload = pdoUploadStates.stAssignValueReq;
                        }
                        break;
                    }
                // Queues an SDO read for every sub-entry of 0x1C12/0x1C13 whose description is
                // Rdy, and counts the queued reads in pRespCountExpected. Sub-entries in other
                // description states, such as NotExist, are skipped and not counted.
                case pdoUploadStates.stAssignValueReq:
                    {                       
                        //start requesting for ORIGINAL value of all PDO-objects(0x1c12 + 0x1c13)
                        pRespCountExpected = 0;
                        // The value phase queries actualSlave, while the description phases above
                        // use slRef.mailCoE.
                        for (int i = 0; i < actualSlave.ListAllObj().Count; i++)
                        {                         
                            if (actualSlave.ListAllObjIndex(i) == 0x1C12 || actualSlave.ListAllObjIndex(i) == 0x1C13)
                            {                             
                                for (byte j = 0; j <= actualSlave.GetObject(actualSlave.ListAllObjIndex(i)).MaxSubIndexes; j++)
                                {                                                                                                                          
                                    if ((infSt = actualSlave.IsSDOInfoRdy(actualSlave.ListAllObjIndex(i), j)) == InfoState.Rdy)
                                    {
                                        if (actualSlave.GetEntry(actualSlave.ListAllObjIndex(i), j, ref tEntry) && tEntry != null)
                                        {
                                            // A value still in Run or Work means an earlier read
                                            // is active, and the upload stops instead of queuing a
                                            // second one.
                                            if (tEntry.ValueState != InfoState.Run && tEntry.ValueState != InfoState.Work)
                                            {
                                                // Each accepted read raises the count that
                                                // stAssignValueResp waits for; a refused request
                                                // stops the upload.
                                                if(actualSlave.AskReq(MailCoE.typeCoEQue.SDORd, actualSlave.ListAllObjIndex(i), j, CoEValueInfo.Integer)) 
                                                {
                                                    pRespCountExpected++;
                                                }
                                                else
                                                {
                                                    stErrString = "Request error!";
                                                    stPdoUpload = pdoUploadStates.stError;                                                   
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                stErrString = "Index working: 0x" + actualSlave.ListAllObjIndex(i).ToString("X4") + ":" + j.ToString("X2");
                                                stPdoUpload = pdoUploadStates.stError;
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            stErrString = "Index missing: 0x" + actualSlave.ListAllObjIndex(i).ToString("X4") + ":" + j.ToString("X2");
                                            stPdoUpload = pdoUploadStates.stError;
                                            return false;
                                        }
                                    }
                                    //here we check if some error message happened!
                                    else if (infSt == InfoState.Err)
                                    {
                                        stErrString = "Index errorg: 0x" + actualSlave.ListAllObjIndex(i).ToString("X4") + ":" + j.ToString("X2");
                                        stPdoUpload = pdoUploadStates.stError;                                        
                                        return false;
                                    }
                                }
                            }
                        }
                        // All reads are queued in one call, and the next poll starts waiting for
                        // their answers.
                        stPdoUpload = pdoUploadStates.stAssignValueResp;
                        break;
                    }
                // Counts sub-entries whose value reached a final state and advances when the count
                // equals the number of queued reads.
                case pdoUploadStates.stAssignValueResp:
                    {                       
                        //we have to wait in this step till all requested data has been uploaded!
                        pRespCountActual = 0;
                        for (int i = 0; i < actualSlave.ListAllObj().Count; i++)
                        {
                            //excepted PDO-objects handling
                            if (actualSlave.ListAllObjIndex(i) == 0x1C12 || actualSlave.ListAllObjIndex(i) == 0x1C13)
                            {                                
                                for (byte j = 0; j <= actualSlave.GetObject(actualSlave.ListAllObjIndex(i)).MaxSubIndexes; j++)
                                {
                                    if ((infSt = actualSlave.IsSDOInfoRdy(actualSlave.ListAllObjIndex(i), j)) == InfoState.Rdy)
                                    {
                                        if (actualSlave.GetEntry(actualSlave.ListAllObjIndex(i), j, ref tEntry) && tEntry != null)
                                        {
                                            // Err and NotExist count as answered so a failed read
                                            // cannot block the wait; stAssingPdoCreate deals with
                                            // them.
                                            if (tEntry.ValueState == InfoState.Rdy || tEntry.ValueState == InfoState.Err || tEntry.ValueState == InfoState.NotExist)
                                            {
                                                pRespCountActual++;
                                            }
                                        }
                                    }
                                }                                                                   
                            }
                        }
                        // Example: 7 reads queued; while 6 values are final the step repeats, and
                        // on the poll that sees 7 it advances.
                        if (pRespCountExpected == pRespCountActual)
                        {
                            stPdoUpload = pdoUploadStates.stAssingPdoCreate;
                        }
                        break;
                    }
                // Turns the values of 0x1C12/0x1C13 into PDO objects, one for every sub-entry from
                // 1 up to MaxSubIndexes whose value is Rdy.
                case pdoUploadStates.stAssingPdoCreate:
                    {                      
                        //collect all PDO-objects and create PDO-list, by offseting j to 1,
                        //because PDO-objects itself should not be clontained in PDO-list!                       
                        for (int i = 0; i < actualSlave.ListAllObj().Count; i++)
                        {
                            //excepted PDO-objects handling
                            if (actualSlave.ListAllObjIndex(i) == 0x1C12 || actualSlave.ListAllObjIndex(i) == 0x1C13) //0x1c12 - output; 0x1c13 - input
                            {
                                // Subindex 0 holds the number of assigned PDOs, not a PDO index,
                                // so it is left out.
                                for (byte j = 1; j <= actualSlave.GetObject(actualSlave.ListAllObjIndex(i)).MaxSubIndexes; j++)
                                {                                    
                                    if ((infSt = actualSlave.IsSDOInfoRdy(actualSlave.ListAllObjIndex(i), j)) == InfoState.Rdy)
                                    {
                                        if (actualSlave.GetEntry(actualSlave.ListAllObjIndex(i), j, ref tEntry) && tEntry != null)
                                        {
                                            if (tEntry.ValueState == InfoState.Rdy || tEntry.ValueState == InfoState.Err || tEntry.ValueState == InfoState.NotExist)
                                            {
                                                if (tEntry.ValueState == InfoState.Rdy)
                                                {
                                                    if (upLoadedPDOList == null)
                                                    {
                                                        upLoadedPDOList = new List<PDO>();
                                                    }
                                                    byte[] dataBuff = tEntry.GetValue(tCoEData.dataSw.Value);
                                                    // Entries of 0x1C12 become output PDOs (input false)
                                                    // and those of 0x1C13 input PDOs. The PDO index is
                                                    // taken from the first two value bytes; on a
                                                    // little-endian machine the bytes 00 1A give 0x1A00.
                                                    PDO tPDO = new PDO((actualSlave.ListAllObjIndex(i) == 0x1C12 ? false : true), "", BitConverter.ToUInt16(dataBuff, 0));
                                                    upLoadedPDOList.Add(tPDO);
                                                }
                                                else if (tEntry.ValueState == InfoState.Err) 
                                                {
                                                    // The error text is set but the state machine still
                                                    // moves on, so the list is built and the run goes to
                                                    // its end, yet pdoUploader reports the error.
                                                    stErrString = "Index error: 0x" + actualSlave.ListAllObjIndex(i).ToString("X4") + ":" + j.ToString("X2");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Ensures a non-null list so the mapping states can loop over it, even
                        // with no PDO found.
                        if (upLoadedPDOList == null)
                        {
                            upLoadedPDOList = new List<PDO>();
                        }
                        stPdoUpload = pdoUploadStates.stMappingErrClear;                        
                        break;
                    }
                // Same clearing as stAssignErrClear, applied to every ParamList object whose index
                // matches an uploaded PDO. Err and NotExist go back to Init, and an in-progress
                // state stops the run as busy.
                case pdoUploadStates.stMappingErrClear:
                    {                                              
                        foreach (PDO pdo in upLoadedPDOList)
                        {
                            foreach (tCoESDO sd in slRef.mailCoE.ParamList.Values)
                            {
                                if (sd.Index == pdo.index)
                                {
                                    switch (sd.GetComState(0, InfoSelect.OD))
                                    {
                                        case InfoState.Init:
                                        case InfoState.Rdy:
                                            {
                                                break;
                                            }
                                        case InfoState.Err:
                                        case InfoState.NotExist:
                                            {
                                                sd.SetComState(0, InfoSelect.OD, InfoState.Init);
                                                break;
                                            }
                                        default:
                                            {
                                                stErrString = "Error: Interface busy!";
                                                stPdoUpload = pdoUploadStates.stError;
                                                return false;
                                            }
                                    }
                                    if (sd.EntryList.Values != null)
                                    {
                                        foreach (tCoEEntry te in sd.EntryList.Values)
                                        {
                                            if (te != null && te.InfoReqState != InfoState.Idle && te.InfoReqState != InfoState.Rdy)
                                            {
                                                if (te.InfoReqState == InfoState.Err || te.InfoReqState == InfoState.NotExist)
                                                {
                                                    te.InfoReqState = InfoState.Init;
                                                }
                                                else
                                                {
                                                    stErrString = "Error: Interface busy!";
                                                    stPdoUpload = pdoUploadStates.stError;
                                                    return false;
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                        stPdoUpload = pdoUploadStates.stMappingInfoReq;                    
                        break;
                    }
                // Waits until the object description of each uploaded PDO index is Rdy, then names
                // the PDO, starts its entry description requests and sums up the expected
                // sub-entries. Unlike the assignment phase, NotExist here stops the upload.
                case pdoUploadStates.stMappingInfoReq:
                    {                                              
                        //check if all object descriptions are available
                        upLoadRdy = true;
                        foreach (PDO pdo in upLoadedPDOList)
                        {
                            for (int i = 0; i < slRef.mailCoE.ListAllObj().Count; i++)
                            {
                                if (pdo.index == slRef.mailCoE.ListAllObjIndex(i))
                                {
                                    if ((infSt = slRef.mailCoE.IsSDOInfoRdy(slRef.mailCoE.ListAllObjIndex(i), 0)) != InfoState.Rdy)
                                    {
                                        //here we check if some error message happened!
                                        if (infSt == InfoState.NotExist || infSt == InfoState.Err)
                                        {
                                            stErrString = "Object descripiton error or object does not exist: 0x" + slRef.mailCoE.ListAllObjIndex(i).ToString("X4");
                                            stPdoUpload = pdoUploadStates.stError;                                            
                                            return false;
                                        }
                                        upLoadRdy = false;
                                    }
                                }
                            }
                        }

                        //uploading object is triggered, so go ahead:
                        if (upLoadRdy)
                        {
                            pBarLength = 0;
                            foreach (PDO pdo in upLoadedPDOList)
                            {
                                // The PDO name is taken from the ParamList object with the same
                                // index.
                                tCoESDO tSdo = slRef.mailCoE.ParamList[(ushort)pdo.index];
                                pdo.name = tSdo.ObjName;                                   
                                for (int i = 0; i < slRef.mailCoE.ListAllObj().Count; i++)
                                {
                                    if (pdo.index == slRef.mailCoE.ListAllObjIndex(i))
                                    {
                                        for (byte j = 0; j <= slRef.mailCoE.GetObject(slRef.mailCoE.ListAllObjIndex(i)).MaxSubIndexes; j++)
                                        {
                                            slRef.mailCoE.IsSDOInfoRdy(slRef.mailCoE.ListAllObjIndex(i), j);
                                        }
                                        // Adds MaxSubIndexes + 1 per PDO object; two PDOs with 2
                                        // and 4 mapped entries give 3 + 5 = 8.
                                        pBarLength += (slRef.mailCoE.GetObject(slRef.mailCoE.ListAllObjIndex(i)).MaxSubIndexes + 1);
                                    }
                                }
                            }
                            stPdoUpload = pdoUploadStates.stMappingPdoInfoResp;
                        }
                        break;
                    }
                // Counts the entry descriptions of all PDO objects that are Rdy or NotExist and
                // moves on when the count equals pBarLength; an Err stops the upload.
                case pdoUploadStates.stMappingPdoInfoResp:
                    {                                             
                        int cnt = 0;
                        foreach (PDO pdo in upLoadedPDOList)
                        {
                            for (int i = 0; i < slRef.mailCoE.ListAllObj().Count; i++)
                            {
                                if (pdo.index == slRef.mailCoE.ListAllObjIndex(i))
                                {
                                    for (byte j = 0; j <= slRef.mailCoE.GetObject(slRef.mailCoE.ListAllObjIndex(i)).MaxSubIndexes; j++)
                                    {
                                        // As in stAssingSdxInfoResp, the second call runs only
                                        // when the first was not Rdy.
                                        if ((infSt = slRef.mailCoE.IsSDOInfoRdy(slRef.mailCoE.ListAllObjIndex(i), j)) == InfoState.Rdy ||
                                            (infSt = slRef.mailCoE.IsSDOInfoRdy(slRef.mailCoE.ListAllObjIndex(i), j)) == InfoState.NotExist)
                                        {
                                            cnt++;
                                            continue;
                                        }
                                        //here we check if some error message happened!
                                        else if (infSt == InfoState.Err)
                                        {
                                            stErrString = "Entry descripton error: 0x" + actualSlave.ListAllObjIndex(i).ToString("X4") + ":" + j.ToString("X2");
                                            stPdoUpload = pdoUploadStates.stError;                                           
                                            return false; 
                                        }
                                    }
                                }
                            }
                        }                        
                        // Any sub-entry still pending leaves cnt below pBarLength, and the step is
                        // polled again.
                        if (pBarLength == cnt)
                        {
                            stPdoUpload = pdoUploadStates.stMappingPdoValueReq;
                        }                        
                        break;
                    }
                // Queues an SDO read for every sub-entry of every uploaded PDO object whose
                // description is Rdy, subindex 0 included, and counts them in pRespCountExpected.
                case pdoUploadStates.stMappingPdoValueReq:
                    {
                        //start requesting for ORIGINAL value of all PDO-objects(actual PDO)
                        pRespCountExpected = 0;
                        foreach (PDO pdo in upLoadedPDOList)
                        {
                            // The bound comes from actualSlave's copy of the object; if the lookup
                            // yields no object, the exception ends the run through pdoUploader's
                            // catch.
                            for (byte j = 0; j <= actualSlave.GetObject((ushort)pdo.index).MaxSubIndexes; j++)
                            {
                                if ((infSt = actualSlave.IsSDOInfoRdy((ushort)pdo.index, j)) == InfoState.Rdy)
                                {
                                    if (actualSlave.GetEntry((ushort)pdo.index, j, ref tEntry) && tEntry != null)
                                    {
                                        if (tEntry.ValueState != InfoState.Run && tEntry.ValueState != InfoState.Work)
                                        {
                                            if (actualSlave.AskReq(MailCoE.typeCoEQue.SDORd, (ushort)pdo.index, j, CoEValueInfo.Integer))
                                            {                                                
                                                pRespCountExpected++;
                                            }
                                            else
                                            {
                                                stErrString = "Request error!";
                                                stPdoUpload = pdoUploadStates.stError;                                                
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            // The message names the value state that blocked the
                                            // read.
                                            stErrString = "Index busy: 0x" + pdo.index.ToString("X4") + ":" + j.ToString("X2") + " (" + tEntry.ValueState.ToString() + ")";
                                            stPdoUpload = pdoUploadStates.stError;                                            
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        stErrString = "Entry missing: 0x" + pdo.index.ToString("X4") + ":" + j.ToString("X2"); 
                                        stPdoUpload = pdoUploadStates.stError;
                                        return false;
                                    }
                                }
                                //here we check if some error message happened!
                                else if (infSt == InfoState.Err)
                                {
                                    stErrString = "Index error: 0x" + pdo.index.ToString("X4") + ":" + j.ToString("X2");
                                    stPdoUpload = pdoUploadStates.stError;                                    
                                    return false;
                                }
                            }
                        }
                        stPdoUpload = pdoUploadStates.stMappingPdoValueResp;
                        break;
                    }
                // Waits until every sub-entry of the PDO objects has a final value state and the
                // count matches the number of queued reads.
                case pdoUploadStates.stMappingPdoValueResp:
                    {
                        //we have to wait in this step till all requested data has been uploaded!
                        pRespCountActual = 0;
                        foreach (PDO pdo in upLoadedPDOList)
                        {
                            for (byte j = 0; j <= actualSlave.GetObject((ushort)pdo.index).MaxSubIndexes; j++)
                            {
                                if ((infSt = actualSlave.IsSDOInfoRdy((ushort)pdo.index, j)) == InfoState.Rdy)
                                {
                                    if (actualSlave.GetEntry((ushort)pdo.index, j, ref tEntry) && tEntry != null)
                                    {
                                        if (tEntry.ValueState == InfoState.Rdy || tEntry.ValueState == InfoState.Err || tEntry.ValueState == InfoState.NotExist)
                                        {
                                            pRespCountActual++;
                                        }                                        
                                    }
                                }
                            }
                        }
                        // When all reads have answered the state moves on; otherwise the same
                        // count is made on the next poll.
                        if (pRespCountExpected == pRespCountActual)
                        {
                            stPdoUpload = pdoUploadStates.stMappingEntryCreate;
                        }
                        break;
                    }
                // Decodes each Rdy mapping value into an Entry of its PDO and creates the entries
                // list when the first one is added.
                case pdoUploadStates.stMappingEntryCreate:
                    {                        
                        //collect all PDO-objects and create PDO-list, by offseting j to 1,
                        //because PDO-objects itself should not be clontained in PDO-list!
                        foreach (PDO pdo in upLoadedPDOList)
                        {
                            //we start with 1, since 0'th value represents number of elements in this PDO-object                    
                            for (byte j = 1; j <= actualSlave.GetObject((ushort)pdo.index).MaxSubIndexes; j++)
                            {
                                if ((infSt = actualSlave.IsSDOInfoRdy((ushort)pdo.index, j)) == InfoState.Rdy)
                                {
                                    if (actualSlave.GetEntry((ushort)pdo.index, j, ref tEntry) && tEntry != null)
                                    {
                                        if (tEntry.ValueState == InfoState.Rdy || tEntry.ValueState == InfoState.Err || tEntry.ValueState == InfoState.NotExist)
                                        {
                                            if (tEntry.ValueState == InfoState.Rdy)
                                            {
                                                if (pdo.entries == null)
                                                {
                                                    pdo.entries = new List<Entry>();
                                                }
                                                byte[] dataBuff = tEntry.GetValue(tCoEData.dataSw.Value);
                                                // CoE mapping values pack the mapped index in bytes
                                                // 2–3, the subindex in byte 1 and the bit length in
                                                // byte 0. Example: 0x60410010 is stored as 10 00 41
                                                // 60, which gives index 0x6041, subindex 0x00 and
                                                // length 16.
                                                uint value = BitConverter.ToUInt16(dataBuff, 2);
                                                Entry entry = new Entry("", value, dataBuff[1], dataBuff[0], SlType.UNKNOWN);
                                                pdo.entries.Add(entry);
                                                // Resets a failed description state on the mapping
                                                // sub-entry back to Init for later requests.
                                                if (tEntry.InfoReqState == InfoState.Err || tEntry.InfoReqState == InfoState.NotExist)
                                                {
                                                    tEntry.InfoReqState = InfoState.Init;
                                                }
                                            }
                                            else 
                                            {
                                                // The run stops with the text set but stPdoUpload
                                                // left at this state; pdoUploader still sees the
                                                // text and reports the error.
                                                if (tEntry.ValueState == InfoState.Err)
                                                {
                                                    stErrString = "Index value error: 0x" + pdo.index.ToString("X4") + ":" + j.ToString("X2");                                                   
                                                    return false;
                                                }
                                            }                                                
                                        }
                                    }
                                }
                            }
                        }
                        stPdoUpload = pdoUploadStates.stMappingDescReq;
                        break;
                    }
                // Waits until the description of every mapped object entry, identified by the
                // index and subindex decoded above, is Rdy. It then copies each entry's name and
                // data type from ParamList and finishes the upload.
                case pdoUploadStates.stMappingDescReq:
                    {                        
                        //check if all object descriptions are available
                        upLoadRdy = true;
                        foreach (PDO pdo in upLoadedPDOList)
                        {
                            foreach(Entry e in pdo.entries)
                            {
                                if ((infSt = slRef.mailCoE.IsSDOInfoRdy((ushort)e.index, (byte)e.subindex)) != InfoState.Rdy)
                                {
                                    //here we check if some error message happened!
                                    if (infSt == InfoState.NotExist || infSt == InfoState.Err)
                                    {
                                        // An entry whose description is missing or failed stops
                                        // the upload, naming the mapped index and subindex.
                                        stErrString = "Entry descripiton error or entry does not exist: 0x" + e.index.ToString("X4") + ":" + e.subindex.ToString("X2");
                                        stPdoUpload = pdoUploadStates.stError;                                        
                                        return false;
                                    }
                                    upLoadRdy = false;
                                }
                                
                            }
                        }
                        //uploading object is triggered, so go ahead:
                        if (upLoadRdy)
                        {
                            foreach (PDO pdo in upLoadedPDOList)
                            {
                                foreach (Entry e in pdo.entries)
                                {
                                    // The mapped object is looked up by its index; a subindex
                                    // without a description entry gets placeholder name and type
                                    // instead.
                                    tCoESDO tSdo = slRef.mailCoE.ParamList[(ushort)e.index];
                                    if (tSdo.EntryList.ContainsKey((byte)e.subindex))
                                    {
                                        tCoEEntry tE = tSdo.EntryList[(byte)e.subindex];
                                        e.name = tE.Description;
                                        // A data type code unknown to EcatDataTypes is shown as
                                        // "UNKNOWN"; otherwise its XML name is used.
                                        e.dataType = EcatDataTypes.GetType(tE.DataType) == null ? "UNKNOWN" : EcatDataTypes.GetType(tE.DataType).NameXml;
                                    }
                                    else
                                    {
                                        e.name = "Unknown entry";
                                        e.dataType = "UNKNOWN";
                                    }
                                }
                            }                   
                            // Normal end of the upload: false with stErrString untouched, so
                            // pdoUploader takes the success branch unless an earlier step left
                            // error text.
                            return false;
                        }
                        break;
                    }
                // Reached for any state without its own case, stError included. It replaces
                // stErrString with the generic exit message and stops the machine.
                default:
                    {                
                        stErrString = "Statemachine has exited! Error code: " + ECAT.EcatError.ToMessage(ECAT.ErrorCode.PDOUPLOADSMHASEXITED);
                        retVal = false;
                        break;
                    }
            }

            return retVal;
        }

        /// <summary>
        /// Callback for a finished PDO info upload. It acts only when the given slave matches slRef
        /// by vendor, product, revision and serial number, and does its UI work on the UI thread.
        /// Any exception is swallowed, so a failed update leaves the view as it was.
        /// </summary>
        public void pdoInfoUploadEnded(Slave iSl)
        {
            try
            {
                if (iSl.vendId == slRef.vendId && iSl.prodCode == slRef.prodCode && iSl.revNum == slRef.revNum && iSl.serNum == slRef.serNum)
                {
                    Invoke((GeneralVoidDelegate)delegate
                    {
                        // An empty error string, or one that contains 0xC175, counts as success;
                        // any other text goes to the error branch.
                        if(iSl.mailCoE.pdoInfoErrorString == "" || iSl.mailCoE.pdoInfoErrorString.IndexOf("0xC175") >= 0 ) //only warnings
                        { 
                            // TxPDO entries, which the slave transmits, fill the input list, and
                            // RxPDO entries fill the output list. The items are appended, not
                            // replacing what the lists already hold.
                            if (iSl.mailCoE.TxPDOMappableEntryList != null)
                            {
                                foreach (Entry e in slRef.mailCoE.TxPDOMappableEntryList)
                                {
                                    objListAvailableInp.Add(e);
                                }
                            }
                            if (iSl.mailCoE.RxPDOMappableEntryList != null)
                            {
                                foreach (Entry e in slRef.mailCoE.RxPDOMappableEntryList)
                                {
                                    objListAvailableOut.Add(e);
                                }
                            }
                            // Marks the available-variables list as coming from the device and
                            // shows the PDO info state as OK.
                            nctLabel_ObjAvailable.Text =  ZentaDex_Resource.PDOSET_AVAILABLEVARIABLES + " (" + ZentaDex_Resource.DEVICE.ToLower() + ")";
                            nctLabel_PdoInfoState.Text = "PDOInfo: OK";
                            refreshPdoSettingView(iSl);
                        }
                        else
                        {
                            // Shows the error text and also posts it to the message system as a
                            // warning that carries the slave's physNum + 1.
                            VELRETORMessageBox.Show(null, slRef.mailCoE.pdoInfoErrorString, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                            MiriRel.CMessages.SetMsgFromCSharp(
                            (int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, 166, slRef.physNum + 1, 0, 0, 0,
                                slRef.mailCoE.pdoInfoErrorString);
                        }
                    });
                }
            }
            catch { }
        }

        /// <summary>
        /// Redraws the mapping tables by reselecting row 0 of the sync manager list. A null slave
        /// skips the identity check, and a slave not matching slRef leaves the view untouched.
        /// </summary>
        public void refreshPdoSettingView(Slave iSl)
        {            
            if (iSl != null && (iSl.vendId != slRef.vendId || iSl.prodCode != slRef.prodCode || iSl.revNum != slRef.revNum || iSl.serNum != slRef.serNum))
                return;
            // If row 0 is already current, the cell-changed handler is called directly so the
            // tables below are rebuilt anyway; otherwise row 0 is selected.
            if (dataListView_SyncManList.CurrentRowIndex == 0)
                dataListView_SyncManList_CurrentCellChanged(null, null);
            else
                dataListView_SyncManList.CurrentRowIndex = 0;
        }

        /// <summary>
        /// Starts the PDO download on a worker thread, but only for a non-null slave that has the
        /// CoE mailbox protocol and a mailCoE object.
        /// </summary>
        private void nctButton_PDODownload_Click(object sender, EventArgs e)
        {            
            if (slRef != null)
            {
                // Tests the COE bit in the mailProt flags, so slaves that also support other
                // mailbox protocols still qualify.
                if ((slRef.mailProt & MailProt.COE) == MailProt.COE)
                {
                    // With a null mailCoE nothing is started and no message is shown.
                    if (slRef.mailCoE != null)
                    {
                        pdoDownloadIsRunning = true;
                        // The download thread is kept in the pdoUploadThread field, the same field
                        // name the upload path uses.
                        pdoUploadThread = new Thread(pdoDownloader);
                        pdoUploadThread.Name = "pdoDownloadThread";
                        pdoUploadThread.Start();
                    }
                }
                else
                {
                    VELRETORMessageBox.Show(null, "PDO Download function is applicable\nonly to CoE devices!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning);
                }
            }
            else
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC104\nDevice is NULL!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Drives pdoDownloadStateMachine every 100 ms until it returns false; any exception ends
        /// the loop silently.
        /// </summary>
        void pdoDownloader()
        {
            try
            {
                int oPBarValue;
                while (pdoDownloadIsRunning)
                {
                    // The progress value from the out parameter is not used by this loop.
                    pdoDownloadIsRunning = pdoDownloadStateMachine(out oPBarValue);
                    Thread.Sleep(100);
                }
            }
            catch { }
        }
        /// <summary>
        /// Sets the progress value to 0 and returns false, so the pdoDownloader loop ends after its
        /// first pass.
        /// </summary>
        bool pdoDownloadStateMachine(out int oPBarValue)
        {
            oPBarValue = 0;
            return false;
        }
    }
}
