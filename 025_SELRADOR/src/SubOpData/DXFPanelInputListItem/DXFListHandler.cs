/*
 * Turns saved NC code back into the state of open feature windows. SetFeatureS splits the incoming
 * lines and finds each block between the InpCTRLFeature start and end tags. It builds NC words for
 * the block and looks up the target InputCTRLFeature by its Address word. Each word is then routed
 * to a switch setter or to SetFeatureListFromIds, and the FeatureName word sets the feature's
 * name. Parse messages go to whoever subscribed to ShowMessageBoxEventValue.
 */
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using System;
using System.Collections.Generic;
using System.Linq;

using AlnoTo;
using TelmeDor;

namespace SELRADOR.SubOpData.DXFPanelInputListItem
{
    using InputCTRLFeature = SELRADOR.InputCtrl.InputCTRLFeature;
    using InputDataFeature = SELRADOR.InputData.InputDataFeature;
    using ESubPAddresses = SubOpDataBase.ESubPAddresses;

    /// <summary>
    /// Class used for handling input data lists.
    /// </summary>
    internal class DXFListHandler
    {
        /// <summary>
        /// Contains NCCode readers.
        /// </summary>
        MachinePostProc.NCCodeRader Reader = new MachinePostProc.NCCodeRader();

        //*******************************************************************
        /// <summary>
        ///  event for ShowMessageBox
        /// </summary>
        private SELRADOR.MainCtrls.lorleToMainData.ShowMessageBoxEvent _ShowMessageBoxEvent;

        /// <summary>
        /// This callback event is used to call ShowMessageBox
        /// lorleToMainData and to extract answer from ShowMessageBox
        /// lorleToMainData.
        /// </summary>
        public event SELRADOR.MainCtrls.lorleToMainData.ShowMessageBoxEvent ShowMessageBoxEventValue
        {
            add
            {
                this._ShowMessageBoxEvent += value;
            }
            remove
            {
                this._ShowMessageBoxEvent -= value;
            }
        }

        /// <summary>
        /// When no handler is subscribed, the message is dropped and nothing else happens.
        /// </summary>
        public void ShowMessageBoxEventFire(object sender, EventArgs e, string iSenderName, string iMSGBOXmsg)
        {
            if (_ShowMessageBoxEvent != null)
            {
                _ShowMessageBoxEvent(sender, e, iSenderName, iMSGBOXmsg);
            }
        }

        /// <summary>
        /// Sets geometry list or mark lists from ids.
        /// </summary>
        public void SetFeatureListFromIds(string listAddress, string listVal, string hexaVal, object inpFea)
        {

            // Only the geometry list and the two mark lists are handled, so any other address
            // passed in from SetFeatureS does nothing here.
            if (listAddress == InputDataFeature.ETags.GeomList.ToString() ||
                listAddress == InputDataFeature.ETags.MarkList1.ToString() ||
                listAddress == InputDataFeature.ETags.MarkList2.ToString())
            {
                // Both the hex ids and the integer ids are ';'-separated, so that position i in
                // one list matches position i in the other.
                List<string> HexaList = Reader.SplitbyChar(hexaVal, ';');
                List<string> IntStringList = Reader.SplitbyChar(listVal, ';');

                List<int> intIDList = Reader.ToIntList(IntStringList);

                // A control feature only records whether any id was given, not the ids themselves.
                if (inpFea is InputCTRLFeature)
                {
                    bool somethingInput = false;
                    if (intIDList != null && intIDList.Count > 0)
                    {
                        somethingInput = true;
                    }
                    (inpFea as InputCTRLFeature).SetThisGrahList(listAddress, somethingInput);
                }
                else if (inpFea is InputDataFeature)
                {
                    List<DXFGraphObjData> graphObjList = new List<DXFGraphObjData>();
                    for (int i = 0; i < intIDList.Count; i++)
                    {
                        string hexaID = "";
                        // Hex ids are used only when both lists have the same count. For example,
                        // "10;20" with "A1;B2" gives (10,"A1") and (20,"B2"), but with "A1" alone
                        // both objects get an empty hex id.
                        if (HexaList.Count == intIDList.Count)
                        {
                            hexaID = HexaList[i];
                        }

                        // The type is -1 because the NC text carries no graphic object type.
                        graphObjList.Add(new DXFGraphObjData(intIDList[i], hexaID, -1));
                    }
                    (inpFea as InputDataFeature).SetThisGrahList(listAddress, graphObjList);
                }
            }
        }

        /// <summary>
        /// Handles different input lists from nc code and puts them in the correct input feature.
        /// </summary>
        public void SetFeatureS(ref List<string> nCCode, Dictionary<string, InputCTRLFeature> WindowInput)
        {
            //Make list for good code line k
            List<string> goodString = new List<string>();

            for (int i = 0; i < nCCode.Count; i++)
            {
                // String.Split keeps empty entries, so "a\r\nb" becomes "a", "", "b". A line is
                // matched to a tag only when it equals the tag exactly.
                string[] goodLoopString = nCCode[i].Split(new Char[] { '\r', '\n' });
                goodString.AddRange(goodLoopString);
            }
            nCCode = goodString;
            int startInd = -1;
            int endInd = -1;

            for (int i = 0; i <= nCCode.Count - 1; i++)
            {
                if (nCCode[i] == Reader.CreateStartTag
                    (InputDataFeature.ETags.InpCTRLFeature.ToString()))
                {
                    startInd = i;
                }
                else if (nCCode[i] == Reader.CreateEndTag
                    (InputDataFeature.ETags.InpCTRLFeature.ToString()))
                {
                    endInd = i;
                }

                // A block is processed once both a start and an end tag have been seen. The word
                // list runs from the line after the start tag, with endInd + 1 passed as the end
                // bound.
                if (startInd > -1 && endInd > -1)
                {
                    List<CNCWord> ncwordlist = new List<CNCWord>();

                    string feamsg = "";
                    ncwordlist = Reader.BuildNCWordList(nCCode, startInd + 1, endInd + 1, ref feamsg);
                    // The event fires for every block, even when feamsg is still empty.
                    ShowMessageBoxEventFire(this, new EventArgs(), "DXFListHandler", feamsg);

                    string getP = "";
                    foreach (CNCWord item in ncwordlist)
                    {
                        // The first word whose address is ESubPAddresses.Address names the key of
                        // the feature window that this block belongs to.
                        if (item.Address == ESubPAddresses.Address.ToString())
                        {
                            getP = item.Value;
                            break;
                        }
                    }

                    if (getP != "")
                    {
                        // Blocks for unknown keys or null windows are skipped, and their words are
                        // ignored.
                        if (WindowInput.ContainsKey(getP) && WindowInput[getP] != null)
                        {
                            InputCTRLFeature inpFea = WindowInput[getP];
                            foreach (CNCWord item in ncwordlist)
                            {
                                //**************************** Everything below this point is for Feature Window(inpFea)

                                if (item.Address == InputDataFeature.ETags.SingleMarkerMode.ToString())
                                {
                                    // Marker mode and Z measuring mode are switches on the window.
                                    // Every other address goes to the list parser, which ignores
                                    // addresses that are not lists.
                                    inpFea.SetSwitchCTRLNCValue(item.Value);
                                }
                                else if (item.Address == InputDataFeature.ETags.ZMeasMode.ToString())
                                {
                                    inpFea.SetSwitchZMeasCTRLNCValue(item.Value);
                                }
                                else
                                {
                                    SetFeatureListFromIds(item.Address, item.Value, "", inpFea);
                                }

                                // This scans the whole word list again, so the value of the last
                                // FeatureName word in the block wins.
                                SetLatestInputFeature(ncwordlist, inpFea);

                                startInd = -1;
                                endInd = -1;
                            }
                        }
                    }

                    // Resetting both indices lets the next start and end tag pair form a new
                    // block.
                    startInd = -1;
                    endInd = -1;
                }
            }
        }

        /// <summary>
        /// Sets the feature name and supporting variables.
        /// </summary>
        private void SetLatestInputFeature(List<CNCWord> ncwordlist, InputCTRLFeature inpFea)
        {
            if (inpFea != null)
            {
                foreach (CNCWord item in ncwordlist)
                {
                    if (item.Address == InputDataFeature.ETags.FeatureName.ToString())
                    {
                        inpFea.FeatureName = item.Value;
                    }
                }
            }
        }

    }
}
