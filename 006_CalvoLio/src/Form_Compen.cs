/*
 * Lays out compensation cell ranges in one shared table and checks them for overlap. The range
 * kinds are primary pitch (with an optional opposite-direction range), secondary pitch, gradient
 * and straightness. Ranges are read per axis from pitchPar and gradPar and per channel from
 * straPar. dataRelations fills the form's controls from these parameter arrays for the selected
 * axis and channel, and saveMem writes the controls back for actAxId and the selected channel.
 * save_Click runs in a fixed order: write-protection check, paramCheck (overlap report and
 * confirmation), saveMem, the NCU save, then the next free cell from findNextFreeCell. The saved
 * flag is shared state: loading and a successful save set it, and paramCheck adds the ranges being
 * edited only while it is false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Security.Permissions;
using System.Windows.Forms;
using CalraDor;
using AlnoTo;
using AlnoTo.Common;
using TelmeDor;
using allaxis = AlnoTo.Parameters.Params;
using MiriRel;
using AlnoTo.Direct;


namespace CalvoLio
{
    /// <summary>
    /// Compensation table form
    /// </summary>
    public partial class Form_Compen : TouchForm
    {
        #region Structures
        /// <summary>
        /// Compensation cell border limit values
        /// </summary>
        struct cells
        {
            /// <summary>
            /// lower limit
            /// </summary>
            public uint start;
            /// <summary>
            /// upper limit
            /// </summary>
            public uint end;
            /// <summary>
            /// axis index
            /// </summary>
            public int index;
            /// <summary>
            /// compensation state
            /// </summary>
            public cellSt state;
            /// <summary>
            /// are cells edited just now
            /// </summary>
            public bool notsaved;
            /// <summary>
            /// straightness name of channel.axis
            /// </summary>
            public string info;
            /// <summary>
            /// Comp table disabled
            /// </summary>
            public bool disabled;
        }
        #endregion

        #region Functions
        #region NCU param

        /// <summary>
        /// Find next free comp table cell
        /// </summary>
        /// <returns>lowest free cell</returns>
        private uint findNextFreeCell()
        {
            // Returns one past the highest range end found over all used axes, so with no used
            // axis or only empty ranges it returns 1. A range whose start equals its end counts as
            // unused. Example: primary [1, 100] with an opposite-direction start of 200 gives a
            // second range ending at 299, so 300 is returned if nothing else ends higher.
            uint lastUsedCell = 0;

            // compensation cell border values
            cells cell = new cells();

            //check one axis
            for (int i = 0; i < allaxis.ArrayAxisUsed.Length; i++)
            {
                // used axis
                if (allaxis.ArrayAxisUsed[i])
                {
                    // primary pitch *************************************************************************
                    // lower cell limit
                    cell.start = (uint)pitchPar[3].values[i];
                    // upper cell limit
                    cell.end = (uint)pitchPar[4].values[i];

                    // valid comp table cell
                    if (cell.start != cell.end)
                    {
                        // last used sw cell 
                        if (lastUsedCell < cell.end)
                            lastUsedCell = cell.end;

                        // if bi-directional compensation
                        if (pitchPar[0].GetValBool(i, 1))
                        {
                            // The opposite-direction range starts at pitchPar[5] and has the
                            // primary length: start 200 with primary [1, 100] ends at 200 + 100 -
                            // 1 = 299.
                            cells cellBdc = new cells();
                            // lower bdc cell limit
                            cellBdc.start = (uint)pitchPar[5].values[i];
                            // upper bdc cell limit
                            cellBdc.end = cellBdc.start + cell.end - cell.start;

                            // last used bdc cell
                            if (lastUsedCell < cellBdc.end)
                                lastUsedCell = cellBdc.end;
                        }
                    }

                    // sec compensation ***********************************************************************
                    // lower cell limit
                    cells cellSec = new cells();
                    // Secondary pitch limits come from pitchPar[8] and pitchPar[9] and are counted
                    // even when the primary range is empty.
                    cellSec.start = (uint)pitchPar[8].values[i];
                    // upper cell limit
                    cellSec.end = (uint)pitchPar[9].values[i];

                    // valid comp table cell
                    if (cellSec.start != cellSec.end)
                    {
                        // last used sw cell 
                        if (lastUsedCell < cellSec.end)
                            lastUsedCell = cellSec.end;
                    }

                    // grad compensation ***********************************************************************
                    // lower cell limit
                    cells cellGr = new cells();
                    // Gradient limits come from gradPar[9] and gradPar[10].
                    cellGr.start = (uint)gradPar[9].values[i];
                    // upper cell limit
                    cellGr.end = (uint)gradPar[10].values[i];

                    // valid comp table cell
                    if (cellGr.start != cellGr.end)
                    {
                        // last used sw cell 
                        if (lastUsedCell < cellGr.end)
                            lastUsedCell = cellGr.end;
                    }

                    // straightness ***************************************************************************
                    for (int k = 0; k < 6; k++)
                    {
                        //search the straightness channels
                        for (int j = 0; j < allaxis.ArrayChannelsUsed.Length; j++)
                        {
                            // used channel                                                   // in in MovAx1, MovAx2, MovAx3, MovAx4, MovAx5, MovAx6
                            if (allaxis.ArrayChannelsUsed[j] && (uint)straPar[k + 1].values[j] == (i + 1) && !straPar[0].GetValBool(j, 0))
                            {
                                // Row k of channel j belongs to axis i when its moving-axis
                                // parameter straPar[k + 1] equals i + 1 and bit 0 of straPar[0] is
                                // off. Its range starts at straPar[k + 13] and takes the length of
                                // this axis's primary range; with an empty primary range its end
                                // equals its start.
                                cells cellStra = new cells();
                                // lower cell limit                                                // in Comp1[Small]
                                cellStra.start = (uint)straPar[k + 13].values[j];
                                // upper cell limit
                                cellStra.end = cellStra.start + cell.end - cell.start;

                                // last used straightness cell 
                                if (lastUsedCell < cellStra.end)
                                    lastUsedCell = cellStra.end;
                                
                                // bidir compen
                                if (straPar[0].GetValBool(j, k + 2))
                                {
                                    // The opposite-direction straightness range starts right after
                                    // the first one and has the same length, so its end is
                                    // cellStra.end + 1 + length; e.g. a first range [300, 399]
                                    // gives a second one ending at 400 + 99 = 499.
                                    uint bdcCell = cellStra.end + 1 + cell.end - cell.start;
                                    if (lastUsedCell < bdcCell)
                                        lastUsedCell = bdcCell;
                                }
                            }
                        }
                    }
                }
            }
            // return first empty cell
            return lastUsedCell + 1;
        }

        /// <summary>
        /// Check compensation cell borders
        /// </summary>
        /// <param name="fromSoftkey">border checked from softkey button</param>
        /// <returns>true: ok, false: overlapping</returns>
        private bool paramCheck(bool fromSoftkey)
        {
            // Builds one list of all stored ranges plus the ranges being edited and shows them
            // with the first overlap found. It returns the answer of an OK/Cancel dialog, and true
            // lets the caller save. Any exception, such as a text box not holding an unsigned
            // number, goes to the final catch.
            try
            {
                // cell list by cell type
                List<cells> cellsList = new List<cells>();
                // comp table size (cell count)
                uint lastUsedCell = 0;

                // compensation cell border values
                cells cell;

                //check tab cells ***************************************************************************
                //check one axis
                for (int i = 0; i < allaxis.ArrayAxisUsed.Length; i++)
                {
                    // primary pitch *************************************************************************
                    // used axis
                    if (allaxis.ArrayAxisUsed[i])
                    {
                        // A fresh struct per axis keeps notsaved and info at their defaults.
                        // disabled comes from bit 0 of pitchPar[0] and only marks the line in the
                        // report; it does not drop the range from the check.
                        cell = new cells();
                        // lower cell limit
                        cell.start = (uint)pitchPar[3].values[i];
                        // upper cell limit
                        cell.end = (uint)pitchPar[4].values[i];
                        // disabled comp
                        cell.disabled = !pitchPar[0].GetValBool(i, 0);

                        // valid comp table cell
                        if (cell.start != cell.end)
                        {
                            // Only non-empty ranges get an index and state and join the list; an
                            // empty primary range also skips its opposite-direction range.
                            cell.index = i;
                            cell.state = cellSt.PriP;

                            // last used sw cell 
                            if (lastUsedCell < cell.end)
                                lastUsedCell = cell.end;

                            // add primary cell to cell list
                            cellsList.Add(cell);

                            // if bi-directional compensation
                            if (pitchPar[0].GetValBool(i,1))
                            {
                                // Built as in findNextFreeCell; state PriN keeps it apart from the
                                // PriP range of the same axis, so the two are compared with each
                                // other.
                                cells cellBdc = new cells();
                                // lower bdc cell limit
                                cellBdc.start = (uint)pitchPar[5].values[i];
                                // upper bdc cell limit
                                cellBdc.end = cellBdc.start + cell.end - cell.start;
                                // last used bdc cell
                                if (lastUsedCell < cellBdc.end)
                                    lastUsedCell = cellBdc.end;
                                cellBdc.index = i;
                                cellBdc.state = cellSt.PriN;
                                cellsList.Add(cellBdc);
                            }
                        }

                        // sec compensation ***********************************************************************
                        // lower cell limit
                        cells cellSec = new cells();
                        // The secondary range is marked disabled when bit 3 of pitchPar[0] is off.
                        cellSec.start = (uint)pitchPar[8].values[i];
                        // upper cell limit
                        cellSec.end = (uint)pitchPar[9].values[i];
                        // disabled comp
                        cellSec.disabled = !pitchPar[0].GetValBool(i, 3);

                        // valid comp table cell
                        if (cellSec.start != cellSec.end)
                        {
                            cellSec.index = i;
                            cellSec.state = cellSt.Sec;

                            // last used sw cell 
                            if (lastUsedCell < cellSec.end)
                                lastUsedCell = cellSec.end;

                            // add sec cell to cell list
                            cellsList.Add(cellSec);
                        }

                        // grad compensation ***********************************************************************
                        // lower cell limit
                        cells cellGr = new cells();
                        // The gradient range is marked disabled when either bit 2 or bit 0 of
                        // gradPar[0] is off.
                        cellGr.start = (uint)gradPar[9].values[i];
                        // upper cell limit
                        cellGr.end = (uint)gradPar[10].values[i];
                        // disabled comp
                        cellGr.disabled = (!gradPar[0].GetValBool(i, 2) ||
                            (!gradPar[0].GetValBool(i, 0))); 

                        // valid comp table cell
                        if (cellGr.start != cellGr.end)
                        {
                            cellGr.index = i;
                            cellGr.state = cellSt.Grad;

                            // last used sw cell 
                            if (lastUsedCell < cellGr.end)
                                lastUsedCell = cellGr.end;

                            // add sw cell to cell list
                            cellsList.Add(cellGr);
                        }

                        // straightness ***************************************************************************
                        for (int k = 0; k < 6; k++)
                        {
                            //search the straightness channels
                            for (int j = 0; j < allaxis.ArrayChannelsUsed.Length; j++)
                            {
                                // A row that throws here is skipped silently, so the remaining
                                // rows and axes are still checked.
                                try
                                {
                                    // if it has a valid name - used straightnes
                                    if (allaxis.ArrayChannelsUsed[j] && (uint)(straPar[k + 1].values[j]) == (i + 1) && (uint)(straPar[k + 7].values[j]) > 0)
                                    {
                                        // straightness bidir switch is not on
                                        if (!straPar[0].GetValBool(j, 0) ||
                                            straPar[0].GetValBool(j, 1))
                                        {
                                            // A row counts when its channel is used, its moving
                                            // axis straPar[k + 1] is i + 1, its compensated axis
                                            // straPar[k + 7] is above zero, and bit 0 of
                                            // straPar[0] is off or bit 1 is on. Its length is that
                                            // of axis i's primary range, and index holds the
                                            // channel, not the axis.
                                            cells cellStra = new cells();

                                            // lower cell limit
                                            cellStra.start = (uint)straPar[k + 13].values[j];
                                            // upper cell limit
                                            cellStra.end = cellStra.start + cell.end - cell.start;
                                            // index of channel
                                            cellStra.index = j;
                                            // the moving axis and the compensated one
                                            cellStra.info = StraAxisName((int)(uint)straPar[k + 1].values[j]) + "~" + StraAxisName((int)(uint)straPar[k + 7].values[j]);
                                            // info keeps straightness rows of one channel apart in
                                            // the overlap test, since they all share the same
                                            // index and state.
                                            cellStra.state = cellSt.Stra;

                                            // last used straightness cell 
                                            if (lastUsedCell < cellStra.end)
                                                lastUsedCell = cellStra.end;

                                            // add straightness cell to cell list
                                            cellsList.Add(cellStra);

                                            // bidir compensation
                                            if (straPar[0].GetValBool(j, k + 2))
                                            {
                                                // Built only when bit k + 2 of straPar[0] is set;
                                                // the range starts at cellStra.end + 1 and is as
                                                // long as the first one, matching findNextFreeCell.
                                                cells cellBdc = new cells();
                                                // lower bdc cell limit
                                                cellBdc.start = cellStra.end + 1;
                                                // upper bdc cell limit
                                                cellBdc.end = cellBdc.start + cell.end - cell.start;
                                                // last used bdc cell
                                                if (lastUsedCell < cellBdc.end)
                                                    lastUsedCell = cellBdc.end;
                                                cellBdc.index = j;
                                                // the moving axis and the compensated one
                                                cellBdc.info = cellStra.info;
                                                cellBdc.state = cellSt.StraN;
                                                cellsList.Add(cellBdc);
                                            }
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }

                // msgTExt collects the report shown in the closing dialog.
                String msgTExt;

                //check of modified (not saved) tables ******************************************************
                if (!this.saved)
                {
                    // if actual page shows the primary pitch compensation
                    if (this.actTabMain == this.tabMain.TabPages.IndexOf(this.pitch))
                    {
                        // if actual selected tab is the Primary Pitch
                        if (tabControl1.SelectedIndex == tabControl1.TabPages.IndexOf(this.tabPry))
                        {
                            // On the primary pitch tab the range typed in textSmall and textLarge
                            // is added as notsaved. The overlap test skips pairs with equal index
                            // and state, so this range is not compared with the stored range of
                            // its own axis, but with every other range.
                            cells cellMod = new cells();

                            // lower modified cell limit
                            cellMod.start = Convert.ToUInt32(textSmall.Text);

                            // upper modified cell limit
                            cellMod.end = Convert.ToUInt32(textLarge.Text);
                            cellMod.state = cellSt.PriP;
                            // if form closing - actual axis index
                            // else if selected another axis - index that axis wasn't saved
                            // else it will not change (save button)
                            cellMod.index = fromSoftkey?(int)comboAxis.SelectedValue:prevSelAxis;
                            cellMod.notsaved = true;

                            // add primary modified cell to cell list
                            cellsList.Add(cellMod);

                            // if bi-directional compensation
                            if (checkBDC.Checked)
                            {
                                // The edited opposite-direction range starts at textDir and takes
                                // the edited primary length.
                                cells cellModBdc = new cells();
                                // lower bdc cell limit
                                cellModBdc.start = Convert.ToUInt32(textDir.Text);
                                // upper bdc cell limit
                                if (cellModBdc.start + cellMod.end > cellMod.start)
                                    cellModBdc.end = cellModBdc.start + cellMod.end - cellMod.start;
                                else
                                {
                                    // Reached when textDir + textLarge is not above textSmall,
                                    // where the unsigned subtraction would wrap. Example: textDir
                                    // 0, small 50, large 20 gives 20, which is not above 50, so
                                    // the method returns false without the summary dialog.
                                    VELRETORMessageBox.Show(this, "Limit error!", "Error", VELRETORMessageBoxButtons.OK,
                                        VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                                    return false;
                                }
                                cellModBdc.state = cellSt.PriN;
                                cellModBdc.notsaved = true;

                                cellsList.Add(cellModBdc);
                            }
                        }
                        // if actual selected tab page is the secondary pitch
                        else if (tabControl1.SelectedIndex == tabControl1.TabPages.IndexOf(this.tabSec))
                        {
                            // Secondary pitch edits always take the combo's current axis, unlike
                            // the primary and gradient edits.
                            cells cellModSec = new cells();

                            // lower modified cell limit
                            cellModSec.start = Convert.ToUInt32(textSsm.Text);

                            // upper modified cell limit
                            cellModSec.end = Convert.ToUInt32(textSla.Text);
                            cellModSec.state = cellSt.Sec;
                            cellModSec.notsaved = true;
                            cellModSec.index = (int)comboAxis.SelectedValue;

                            // add secondary modified cell to cell list
                            cellsList.Add(cellModSec);
                        }
                        else if (checkGraGTB.Checked)
                        {
                            // Any other sub-tab is handled as the gradient one, and its edited
                            // range is only added while checkGraGTB is checked.
                            cells cellModGr = new cells();

                            // lower modified cell limit
                            cellModGr.start = Convert.ToUInt32(textGraSmall.Text);

                            // upper modified cell limit
                            cellModGr.end = Convert.ToUInt32(textGraLarge.Text);
                            cellModGr.state = cellSt.Grad;
                            // if form closing - actual axis index
                            // else if selected another axis - index that axis wasn't saved
                            // else it will not change (save button)
                            cellModGr.index = fromSoftkey ? (int)comboAxis.SelectedValue : prevSelAxis;
                            cellModGr.notsaved = true;

                            // add grad modified cell to cell list
                            cellsList.Add(cellModGr);
                        }
                    }

                    // if actual page shows the straightness
                    else if (this.actTabMain == this.tabMain.TabPages.IndexOf(this.stra))
                    {
                        try
                        {
                            // The edited straightness range is only added while checkSY is
                            // unchecked. Its info uses the same axis names as the stored rows, so
                            // among stored Stra rows only the one with the same channel and axes
                            // is left out of the comparison.
                            if (!checkSY.Checked)
                            {
                                cells cellModStra = new cells();

                                // lower modified cell limit
                                cellModStra.start = Convert.ToUInt32(textStraSmall.Text);

                                // upper modified cell limit
                                cellModStra.end = Convert.ToUInt32(textStraLarge.Text);
                                cellModStra.state = cellSt.Stra;
                                cellModStra.notsaved = true;

                                // the moving axis and the compensated one, named as the saved rows are
                                cellModStra.info = StraAxisName((int)comboMov.SelectedValue) + "~" + StraAxisName((int)comboComp.SelectedValue);
                                // index of channel
                                cellModStra.index = (int)comboChannel.SelectedValue;

                                // add straightness modified cell to cell list
                                cellsList.Add(cellModStra);
                            }
                        }
                        catch
                        {
                            // A bad value here only shows this message; the check goes on without
                            // the edited straightness range.
                            VELRETORMessageBox.Show(this,
                                "Straightness check error: invalid values in TextBoxes!\nCheck the moving and compensation axis!",
                                CommonText.TextError,
                                VELRETORMessageBoxButtons.OK,
                                VELRETORMessageBoxIcon.Error,
                                VELRETORMessageBoxDefaultButton.Button1);
                        }
                    }
                }

                // not saved error message ======================================
                msgTExt = "";
                // Stored ranges are listed first. The edited ones follow under the Compen_Lastmod
                // heading, and only if there are any.
                for (int k = 0; k < cellsList.Count; k++)
                {
                    if (!cellsList[k].notsaved)
                    {
                        msgTExt = msgTExt + CellText(cellsList[k]);
                    }
                }
                string modText = "";
                for (int k = 0; k < cellsList.Count; k++)
                {
                    if (cellsList[k].notsaved)
                        modText = modText + CellText(cellsList[k]);
                }
                if (modText != "")
                    msgTExt = msgTExt + "\n" + CalvoLio_Resource.Compen_Lastmod + "\n" + modText;

                // error search, cells underlapping ===============================
                bool error = false;
                // n and m are declared outside the loops so that after the search they still point
                // one past the first overlapping pair.
                int n = 1;
                int m = 0;
                // Compares each pair once, in list order, and stops at the first overlap.
                for (; n < cellsList.Count && !error; n++)
                {
                    for (m = 0; m < n && !error; m++)
                    {
                        // Pairs with the same index and state are not compared, since they stand
                        // for one range of one axis or channel, such as an edited range and its
                        // stored version. Straightness rows sharing channel and state are still
                        // compared when their axis names in info differ.
                        if ((cellsList[n].index != cellsList[m].index || cellsList[n].state != cellsList[m].state)||(cellsList[n].state == cellSt.Stra && cellsList[m].state == cellSt.Stra && cellsList[n].info != cellsList[m].info))
                        {
                            // Closed ranges overlap when an end of either one lies inside the
                            // other. [10, 20] and [20, 30] overlap because 20 is in both; [10, 20]
                            // and [21, 30] do not.
                            if (cellsList[n].start >= cellsList[m].start && cellsList[n].start <= cellsList[m].end ||
                                cellsList[n].end >= cellsList[m].start && cellsList[n].end <= cellsList[m].end ||
                                cellsList[m].start >= cellsList[n].start && cellsList[m].start <= cellsList[n].end ||
                                cellsList[m].end >= cellsList[n].start && cellsList[m].end <= cellsList[n].end)
                            {
                                error = true;
                            }
                        }
                    }
                }

                // ok message 
                if (!error)
                {
                    msgTExt = msgTExt + "\n" + CalvoLio_Resource.Compen_Noerror;
                }
                //search error, underlapping ================================
                else
                {
                    // After the hit, both loop increments run once more, so the pair is
                    // cellsList[n - 1] and cellsList[m - 1]. Example: [1, 50], [60, 90], [80, 120]
                    // overlap at n = 2, m = 1; m then becomes 2 and n becomes 3, so the report
                    // names [80, 120] and [60, 90].
                    msgTExt = msgTExt + "\n" + CalvoLio_Resource.Compen_FirstErr + "\n";

                    msgTExt = msgTExt + CellText(cellsList[n - 1]);

                    // The dialog below appears whether or not an overlap was found. OK returns
                    // true, so a save can go on after an overlap is reported; Cancel returns
                    // false.
                    msgTExt = msgTExt + CellText(cellsList[m - 1]);
                }

                // saving dialog =============================================
                if (VELRETORMessageBox.Show(this, msgTExt, "Errors",
                    VELRETORMessageBoxButtons.OKCancel, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.OK)
                {
                    // save form
                    return true;
                }
                else
                {
                    // form not saved
                    return false;
                }
            }
            catch
            {
                // exception switch
                if (fromSoftkey)
                {
                    // When called from the softkey, a failed check still returns true after this
                    // message, so the save goes on.
                    VELRETORMessageBox.Show(this, "Compensation cell border checking failed!", CommonText.TextError, VELRETORMessageBoxButtons.OK,
                        VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    return true;
                }
                else
                {
                    // Otherwise the user decides: Yes returns true and the caller continues, No
                    // returns false.
                    if (VELRETORMessageBox.Show(this, "Compensation cell border checking failed!\nContinue?", CommonText.TextError, VELRETORMessageBoxButtons.YesNo,
                        VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                        return true;
                    else
                        return false;
                }
            }
        }

        /// <summary>A cell range of the check's box: a straightness row (bidirectional too) by its channel and axes, another by its axis.</summary>
        private static string CellText(cells cell)
        {
            // Straightness rows in both directions are labelled with the channel name and their
            // info text; all other rows use the axis display name. A disabled row gets "! " in
            // front, e.g. "Axis: <name>, Comp: PriP in [1, 100]".
            bool stra = cell.state == cellSt.Stra || cell.state == cellSt.StraN;
            return (stra ? "Ch: " + allaxis.Channel[cell.index].Name + ", " : "") + (cell.disabled ? "! " : "") + "Axis: " +
                (stra ? cell.info : allaxis.Axis[cell.index].DispName1) + ", Comp: " + cell.state.ToString() + " in [" + cell.start.ToString() + ", " + cell.end.ToString() + "]\n";
        }

        /// <summary>The name of a straightness row's axis value: an axis (1..) by its DispName1, an analog output (100 + n) ANOUTn.</summary>
        private static string StraAxisName(int value)
        {
            // Values up to the axis count map to Axis[value - 1]; larger ones are named ANOUT plus
            // value - 100. For example, 2 gives the second axis's DispName1, and 103 gives
            // "ANOUT3" when there are fewer than 103 axes.
            return value <= allaxis.Axis.Length ? allaxis.Axis[value - 1].DispName1 : "ANOUT" + (value - 100);
        }

        /// <summary>
        /// return corresponding string with fail cells
        /// </summary>
        /// <param name="ls">compensation cell list</param>
        /// <param name="cell">actual edited cell</param>
        private string IntSearch(List<cells> ls, cells cell)
        {
            // Lists each range of ls that holds the edited cell's start or end, skipping entries
            // with the same index and state. Only cell's two ends are tested against k. Example:
            // cell [40, 60] against k = [50, 90] is listed because 60 lies in k.
            string okText = "";

            foreach (cells k in ls)
            {
                if (k.index != cell.index || k.state != cell.state)
                {
                    if (cell.start >= k.start && cell.start <= k.end ||
                        cell.end >= k.start && cell.end <= k.end)
                    {
                        // Labels use the index: "A" plus axis index and display name, or, for Stra
                        // rows, "L" plus channel index and channel name.
                        string s = "A" + k.index + "-" + allaxis.Axis[k.index].DispName1 + " Axis";

                        if (k.state == cellSt.Stra)
                        {
                            s = "L" + k.index + "-" + allaxis.Channel[k.index].Name + " Channel";
                        }

                        // One line per hit: label, state and range, such as "... PriP [50,90]".
                        okText = okText + s + " " + k.state + " [" + k.start + "," + k.end + "]\n";
                    }
                }
            }

            // Empty when no range is hit.
            return okText;
        }

        /// <summary>
        /// Save parameter with NCU function
        /// </summary>
        /// <param name="fromSoftkey">save from softkey button</param>
        /// <returns>true: saved, false: not saved</returns>
        private bool save_Click(bool fromSoftkey)
        {
            #region Write protection
            // write protection
            if (!AlnoTo.Common.State.NCAccessProtect[10])
            {
            }
            else
            {
                // When access bit 10 of NCAccessProtect is set, nothing is checked or written, and
                // the method returns false after this message.
                VELRETORMessageBox.Show(this,
                    AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc10_PAR);
                return false;
            }
            #endregion

            bool copySucces = false;

            // paramCheck shows its own dialog; only its true result leads to writing.
            if (paramCheck(fromSoftkey))
            {
                try
                {
                    // The controls are locked and a progress panel is shown during the save; the
                    // finally block restores them on every path.
                    this.progressBar1.Value = 0;
                    this.panelBar.Visible = true;
                    tabControl1.Enabled = false;
                    panelGrid.Enabled = false;
                    this.comboAxis.Enabled = false;

                    Cursor.Current = Cursors.WaitCursor;

                    // saveMem copies the controls into the parameter arrays first, so the Save
                    // call below writes the edited values.
                    if (saveMem())
                    {
                        // A Save result below zero counts as failure.
                        if (AlnoTo.Direct.Parameters.Compen.Save(true, false) >= 0)
                        {
                            this.panelBar.Visible = false;
                            // findNextFreeCell reads the arrays just written, so the reported free
                            // cell already accounts for the ranges being saved.
                            VELRETORMessageBox.Show(this,
                                CalvoLio_Resource.Compen_Nextfree
                                + " "
                                + findNextFreeCell().ToString(),
                                "Info", VELRETORMessageBoxButtons.OK,
                                VELRETORMessageBoxIcon.Information,
                                VELRETORMessageBoxDefaultButton.Button1);

                            copySucces = true;
                            // saved marks the form as matching the stored parameters, so a later
                            // paramCheck adds no edited ranges.
                            saved = true;
                        }
                        else
                        {
                            // Both failure paths throw only to reach the shared catch and its
                            // Compen_SaveErr message; copySucces stays false.
                            throw new ArgumentNullException();
                        }
                    }
                    else
                    {
                        throw new ArgumentNullException();
                    }
                }
                catch
                {
                    VELRETORMessageBox.Show(this, CalvoLio_Resource.Compen_SaveErr);
                }
                finally
                {
                    this.panelBar.Visible = false;
                    this.tabControl1.Enabled = true;
                    panelGrid.Enabled = true;
                    this.comboAxis.Enabled = true;

                    Cursor.Current = Cursors.Default;
                }
            }

            return copySucces;
        }

        /// <summary>
        /// Save parameter to memory
        /// </summary>
        /// <returns>true: saved, false: not saved</returns>
        private bool saveMem()
        {
            //NCU param
            try
            {
                //################################################### pitch
                if (actAxId >= 0)
                {
                    // Pitch and gradient values go to the axis in actAxId, which may differ from
                    // the combo's current selection; a negative actAxId skips both blocks. Flag
                    // word 0 gets checkVal(1) for pitch.
                    int ax = actAxId;
                    pitchPar.SetVal(0,ax,checkVal(1).ToString());
                    pitchPar.SetVal(1,ax,textInterVal.Text);
                    pitchPar.SetVal(2, ax, textZero.Text);
                    pitchPar.SetVal(3,ax,textSmall.Text);
                    pitchPar.SetVal(4,ax,textLarge.Text);
                    pitchPar.SetVal(5,ax,textDir.Text);
                    pitchPar.SetVal(6, ax, textDist.Text);
                    pitchPar.SetVal(7,ax,textSInt.Text);
                    pitchPar.SetVal(9,ax,textSla.Text);
                    pitchPar.SetVal(8,ax,textSsm.Text);
                    pitchPar.SetVal(10,ax,textSper.Text);

                    //################################################### grad
                    gradPar.SetVal(0, ax, checkVal(0).ToString());
                    // The gradient flag word 0 gets checkVal(0); the other slots mirror the text
                    // boxes that dataRelations fills from gradPar[1..13].
                    gradPar.SetVal(1, ax, TextGraPosA.Text);
                    gradPar.SetVal(2,ax,TextGraPosB.Text);
                    gradPar.SetVal(3,ax,TextGraPosC.Text);
                    gradPar.SetVal(4,ax,TextGraPosD.Text);
                    gradPar.SetVal(5,ax,TextGraValA.Text);
                    gradPar.SetVal(6,ax,TextGraValB.Text);
                    gradPar.SetVal(7,ax,TextGraValC.Text);
                    gradPar.SetVal(8, ax, TextGraValD.Text);
                    gradPar.SetVal(9,ax, textGraSmall.Text);
                    gradPar.SetVal(10,ax, textGraLarge.Text);
                    gradPar.SetVal(11, ax, textGraMinVal.Text);
                    gradPar.SetVal(12, ax, textGraInterVal.Text);
                    gradPar.SetVal(13, ax, textGraTimeConst.Text);
                }

                //################################################### stra
                if (comboChannel.SelectedIndex >= 0)
                {
                    // The channel comes from the combo's SelectedValue, while the pitch values
                    // above use actAxId.
                    int ch = (int)comboChannel.SelectedValue;
                    // Clears bit 0 of the channel's flag word and ORs in checkVal(2). & binds
                    // tighter than |, so flags 6 with checkVal(2) = 1 give (6 & ~1) | 1 = 7,
                    // keeping the bidirectional bits from bit 2 upward.
                    straPar.SetVal(0, ch, ((byte)straPar[0].values[ch] & ~1 | checkVal(2)).ToString());
                    for (int k = 0; k < bsStra.Count; k++)
                    {
                        // Each grid row holds its row number 1..6 in column 0. Columns 3, 4 and 5
                        // (MovId, CompId, Small from dataAxStra) therefore go to parameters n, n +
                        // 6 and n + 12, the slots dataAxStra read them from.
                        straPar.SetVal((int)((DataRowView)bsStra[k])[0], ch, ((DataRowView)bsStra[k])[3].ToString());
                        straPar.SetVal((int)((DataRowView)bsStra[k])[0] + 6, ch, ((DataRowView)bsStra[k])[4].ToString());
                        straPar.SetVal((int)((DataRowView)bsStra[k])[0] + 12, ch, ((DataRowView)bsStra[k])[5].ToString());
                    }

                    //*************************************** bidir
                    for (int k = 0; k < 12; k++)
                    {
                        // The twelve value pairs go to parameters 19..30 and 31..42, the slots
                        // dataRelations loaded into straSy, formatted with inNumFormat.
                        straPar.SetVal(19 + k, ch, straSy[k, 0].ToString((IFormatProvider)inNumFormat));
                        straPar.SetVal(31 + k, ch, straSy[k, 1].ToString((IFormatProvider)inNumFormat));
                    }
                }

                //save comp factors
                foreach (int val in modList.Keys)
                {
                    // Every factor changed in modList is copied into compRef by its key.
                    compRef[val] = (float)modList.GetByIndex(modList.IndexOfKey(val));
                }
                // Clearing the list keeps the same changes from being applied again on the next
                // save.
                modList.Clear();

                return true;
            }
            catch
            {
                // Any exception, such as a bad cast of the channel value, yields false; nothing
                // written before the failure is rolled back here.
                return false;
            }
        }


        /// <summary>
        /// text value key event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">key event arguments</param>
        private void textVal_KeyUp(object sender, KeyEventArgs e)
        {
            // While textVal holds no unsaved edit, Up and Down move bs to the previous or next
            // row; after an edit these keys do nothing here.
            if (!textVal.Modified)
            {
                if (e.KeyCode == Keys.Down)
                    bs.MoveNext();
                if (e.KeyCode == Keys.Up)
                    bs.MovePrevious();
            }
        }

        #endregion

        #region Relations

        /// <summary>
        /// Establish data relations
        /// </summary>
        private void dataRelations()
        {
            try
            {
                // currChange marks loading in progress; it is reset both at the end and in the
                // catch.
                currChange = true;

                // With no axis selected, the tab control is disabled and only the channel part
                // below runs.
                if (comboAxis.SelectedIndex >= 0)
                {
                    // ax is the combo's SelectedValue, used as the axis index into the parameter
                    // arrays.
                    int ax = (int)comboAxis.SelectedValue;

                    //Enable form
                    this.tabControl1.Enabled = true;

                    //CompensationPage parameters
                    checkEPC.Checked = pitchPar[0].GetValBool(ax, 0);
                    // Bits of pitchPar[0] are read as 0 for checkEPC, 1 for checkBDC, 2 for
                    // checkCYC and 3 for checkESC; paramCheck uses the same bits for disabled and
                    // opposite-direction ranges.
                    checkBDC.Checked = pitchPar[0].GetValBool(ax, 1);
                    checkCYC.Checked = pitchPar[0].GetValBool(ax, 2);
                    textInterVal.Text = pitchPar[1].GetVal(ax);
                    textZero.Text = pitchPar[2].GetVal(ax);
                    textSmall.Text = pitchPar[3].GetVal(ax);
                    textLarge.Text = pitchPar[4].GetVal(ax);
                    textDir.Text = pitchPar[5].GetVal(ax);
                    textDist.Text = pitchPar[6].GetVal(ax);

                    //SecondaryPitchPage parameters
                    checkESC.Checked = pitchPar[0].GetValBool(ax, 3);
                    textSInt.Text = pitchPar[7].GetVal(ax);
                    textSla.Text = pitchPar[9].GetVal(ax);
                    textSsm.Text = pitchPar[8].GetVal(ax);
                    textSper.Text = pitchPar[10].GetVal(ax);

                    //GccPage parameters
                    checkGraEGC.Checked = gradPar[0].GetValBool(ax, 0);
                    // gradPar[0] bit 0 feeds checkGraEGC, bit 1 checkGraGCY and bit 2 checkGraGTB,
                    // which paramCheck tests when marking or adding gradient ranges.
                    checkGraGCY.Checked = gradPar[0].GetValBool(ax, 1);
                    checkGraGTB.Checked = gradPar[0].GetValBool(ax, 2);
                    TextGraPosA.Text = gradPar[1].GetVal(ax);
                    TextGraPosB.Text = gradPar[2].GetVal(ax);
                    TextGraPosC.Text = gradPar[3].GetVal(ax);
                    TextGraPosD.Text = gradPar[4].GetVal(ax);
                    TextGraValA.Text = gradPar[5].GetVal(ax);
                    TextGraValB.Text = gradPar[6].GetVal(ax);
                    TextGraValC.Text = gradPar[7].GetVal(ax);
                    TextGraValD.Text = gradPar[8].GetVal(ax);
                    textGraSmall.Text = gradPar[9].GetVal(ax);
                    textGraLarge.Text = gradPar[10].GetVal(ax);
                    textGraMinVal.Text = gradPar[11].GetVal(ax);
                    textGraInterVal.Text = gradPar[12].GetVal(ax);
                    textGraTimeConst.Text = gradPar[13].GetVal(ax);

                    dGrRelation();
                    
                    if (dlist.Count > 0)     // the straightness page may have no cells (yet): no row to select
                        dGr.Select(this.dGr.CurrentRowIndex);
                    // Freshly loaded values count as saved; saved is set again at the end for the
                    // channel part.
                    saved = true;
                }
                else
                {
                    this.tabControl1.Enabled = false;
                }

                //StraightnessPage parameters
                if (comboChannel.SelectedIndex >= 0)
                {
                    int ch = (int)comboChannel.SelectedValue;
                    
                    // checkSY mirrors bit 0 of the channel's flag word, which saveMem writes back
                    // and which paramCheck uses to decide whether the edited straightness range is
                    // checked.
                    checkSY.Checked = straPar[0].GetValBool(ch, 0);

                    //===== Straightness table and Bidir compensation =============================

                    DataTable tnames = straPar.GetAxisName(ch + 1, true, true);

                    grAxis.DataSource = null;   // Mono's DataGrid keeps the columns of the table it was bound to: it is bound anew to the new table below
                    bsStra.Position = 0;        // and shows its first row, while Mono's list manager keeps the old position in the new table
                    // dataAxStra builds the six-row table for this channel from straPar, with
                    // names looked up in tnames.
                    bsStra.DataSource = dataAxStra(tnames, ch);
                    // The moving-axis and compensated-axis lists come from GetAxisName with
                    // different arguments. The combos are bound after DisplayMember and
                    // ValueMember are set, so their SelectedValue is the Idx column that
                    // paramCheck passes to StraAxisName.
                    bsMovAx = new BindingSource(straPar.GetAxisName(ch + 1, true), "");
                    bsComAx = new BindingSource(straPar.GetAxisName(ch + 1, true, true), "");

                    comboComp.DisplayMember = "Name";
                    comboComp.ValueMember = "Idx";
                    comboMov.DisplayMember = "Name";
                    comboMov.ValueMember = "Idx";

                    comboComp.DataSource = bsComAx;
                    comboMov.DataSource = bsMovAx;

                    grAxis.DataSource = bsStra;
                    // Runs the position handler directly for the row now current in the new table.
                    bsStra_PositionChanged(bsStra, EventArgs.Empty);
                    grAxis.Select(this.grAxis.CurrentRowIndex);

                    //The bidir comps
                    for (int k = 19; k < 31; k++)
                    {
                        //Any types of sym are all saved into the arrays
                        straSy[k - 19, 0] = (double)straPar[k + 0].values[ch];
                        // straSy[0..11, 0] takes parameters 19..30 and straSy[0..11, 1] takes
                        // parameters 31..42, cast to double; saveMem writes them back to the same
                        // slots.
                        straSy[k - 19, 1] = (double)straPar[k + 12].values[ch];    
                    }

                    //The states of Bidir comps
                    for (int k = 0; k < 6; k++)
                    {
                        // straBD[k] is bit k + 2 of the flag word, the bit that paramCheck and
                        // findNextFreeCell read as row k's bidirectional switch.
                        straBD[k] = straPar[0].GetValBool(ch, k + 2);
                    }
                }
                currChange = false;
                saved = true;
            }
            catch (Exception e)
            {
                // currChange is reset here too, so a failed load does not leave it set.
                currChange = false;
                // Load errors are reported to the message system with the memory text and stack
                // trace and then shown; a failure of the message box itself is ignored.
                string serr = TelmeDor.Config.GetMemoryException(e);
                serr = serr + " - " + e.StackTrace;
                CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, serr);

                try
                {
                    VELRETORMessageBox.Show(this, serr);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// build DataTable for DataGrid StraAx1
        /// </summary>
        /// <param name="axNames">axis name list</param>
        /// <param name="ch">straightness channel id</param>
        private DataTable dataAxStra(DataTable axNames, int ch)
        {
            // Builds one row per straightness row 1..6 of channel ch: Id, moving and compensated
            // axis names, their numeric values and the start cell. Column order matters because
            // saveMem reads columns 0, 3, 4 and 5 by position.
            DataTable tStraAx = new DataTable("DAxList");
            DataColumn c;
            DataColumn[] key = new DataColumn[1];

            // Id is unique and read-only, so the row number that saveMem uses as a parameter index
            // cannot be edited.
            c = new DataColumn("Id", System.Type.GetType("System.Int32"));
            c.Caption = "Idx";
            c.ReadOnly = true;
            c.Unique = true;
            key[0] = c;
            tStraAx.Columns.Add(c);

            c = new DataColumn("MovAx", System.Type.GetType("System.String"));
            c.Caption = "Moving";
            c.ReadOnly = false;
            tStraAx.Columns.Add(c);

            c = new DataColumn("CompAx", System.Type.GetType("System.String"));
            c.Caption = "Comp";
            c.ReadOnly = false;
            tStraAx.Columns.Add(c);

            c = new DataColumn("MovId", System.Type.GetType("System.UInt32"));
            c.Caption = "MovId";
            c.ReadOnly = false;
            tStraAx.Columns.Add(c);

            c = new DataColumn("CompId", System.Type.GetType("System.UInt32"));
            c.Caption = "CompId";
            c.ReadOnly = false;
            tStraAx.Columns.Add(c);

            c = new DataColumn("Small", System.Type.GetType("System.UInt32"));
            c.Caption = "Small";
            c.ReadOnly = false;
            tStraAx.Columns.Add(c);

            // Making Id the primary key lets rows be found by their row number.
            tStraAx.PrimaryKey = key;

            DataRow r;
            uint a = 0;
            uint b = 0;
            for (int k = 1; k < 7; k++)
            {
                r = tStraAx.NewRow();

                r[0] = k;
                // Row k reads parameters k, k + 6 and k + 12: moving axis, compensated axis and
                // start cell.
                a = (uint)(straPar[k + 0].values[ch]);
                b = (uint)(straPar[k + 6].values[ch]);
                r[3] = a;
                r[4] = b;
                r[5] = (uint)(straPar[k + 12].values[ch]);

                try
                {
                    // Rows.Find needs a primary key on axNames and returns null for a value with
                    // no row; either failure throws here, and the name becomes Table_NotUsed.
                    r[1] = axNames.Rows.Find(a)["Name"].ToString();
                }
                catch
                {
                    r[1] = CalvoLio_Resource.Table_NotUsed;
                }

                try
                {
                    // Same lookup for the compensated axis, with the same Table_NotUsed fallback.
                    r[2] = axNames.Rows.Find(b)["Name"].ToString();
                }
                catch
                {
                    r[2] = CalvoLio_Resource.Table_NotUsed;
                }
                
                tStraAx.Rows.Add(r);
            }

            return tStraAx;
        }
        #endregion
        #endregion
    }
}
