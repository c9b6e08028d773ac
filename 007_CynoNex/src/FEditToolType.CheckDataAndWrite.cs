/*
 * Validates the tool-edit form's entries and writes them into the channel's tool offset tables,
 * one field at a time. The method refuses to run while either geometry or wear writing is
 * access-protected. It then takes a mill path for a mill load and a turn path otherwise. When
 * mill-lathe correction is enabled for the channel it takes both, first copying the turn text
 * boxes into the mill boxes. Every field goes through the same cycle: read the stored value, write
 * the new one, read it back, and push any change onto COffset's undo list with an old -> new log
 * line. With Config.NewSaveToFram the tables being written are switched off through
 * SetToolOffset_ImportStartStop(false) beforehand and switched on again afterwards, from the catch
 * block as well. A parse error or an out-of-range wear total throws, is shown in a message box and
 * makes the method return false, while fields written before the throw keep their new values.
 */
using CalraDor;
using TelmeDor;
using MiriRel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static AlnoTo.Direct.Channel.ToolSolid;
using static AlnoTo.Direct.Channel.ToolSolidLathe;
using static AlnoTo.Direct.Channel.ToolCompMill;
using static AlnoTo.Direct.Channel.ToolCompTurn;
using static AlnoTo.Direct.Channel.ToolHolderLathe;
using static AlnoTo.Channel.Positions;
using AlnoTo;
using AlnoTo.Direct.Channel;
using AlnoTo.Measure;
using AlnoTo.Parameters;
using GalveNia;
using CalvoLio;
using System.Threading;

namespace CynoNex
{
    public partial class FEditToolType : TouchRealForm
    {
        /// <summary>
        /// Returns true only when every step ran without an exception. A Set or Get call that
        /// returns anything but VELRETOR_RES_NO_ERROR is only logged with code 902 and an
        /// "Offsetindex" tag naming the step. Such a failure neither stops the sequence nor changes
        /// the result. A text entry starting with 'I' or 'i' is treated as relative: the converted
        /// number after the letter is added to the value read from the table. So, with a conversion
        /// that leaves 0.2 unchanged, "I0.2" over a stored 3.0 writes 3.2, while "0.2" writes 0.2.
        /// </summary>
        private bool CheckDataAndWrite()
        {
            // Result flag. It is set true only as the last statement of the try block, so each
            // early return and each caught exception yields false.
            bool mWriteOffset = false;
            // Set true right after the import-stop calls. The catch uses it to switch the tables
            // back on only when writing had begun, so a parse error before that point leaves the
            // import state alone.
            bool mFoundTable = false;
            try
            {
                // Both protection checks come before any parsing or writing, so a protected table
                // is not touched at all. The method shows the access message text and returns
                // false.
                if(AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                {
                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG);
                    return mWriteOffset;
                }
                // Wear protection is checked on its own flag. Either lock alone blocks the whole
                // edit, including fields that are neither geometry nor wear, such as type, comment
                // or holder data.
                if(AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolWearProtect])
                {
                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW);
                    return mWriteOffset;
                }
                // Geometry and wear may live in different cells. The mill path uses CellNrGeom for
                // every field. The turn path uses CellNrWear for axis wear and radius wear, and
                // also for Q when bQvalFromWear is set.
                int CellNrGeom = modCellNr;
                int CellNrWear = modCellNrWear;
                // lCh holds the same value as ChannelIndex; both names are used below for the same
                // channel.
                int lCh = ChannelIndex;
                // Return code of the most recent Get or Set call, compared against
                // VELRETOR_RES_NO_ERROR after each one.
                int iRC = -1;
                byte newQvalue = 0x00;
                string newComment = "";
                // oldType is reused: it receives the stored type before the write and the
                // read-back after it, for both the mill and the lathe type.
                ToolSolid.eToolSolidType oldType = ToolSolid.eToolSolidType.NotDefined;
                ToolSolid.eToolSolidType newType = ToolSolid.eToolSolidType.NotDefined;
                // True when a mill load also runs the turn path. In that mode several mill and
                // turn undo entries are skipped, so a value typed once into a turn box, and fed to
                // both paths, is not recorded twice.
                bool m_MillPlusTurn = false;
                // Decides whether the mill D fields are halved after parsing. It is only set
                // inside the mill+turn branch, so for a plain mill load it stays false and the D
                // values are always halved.
                bool m_DataFromMillOnly = false;
                // Mill path. It runs for a mill load and, when mill-lathe correction is on, is
                // followed by the turn path as well.
                if (modMillLoad)
                {
                    // Outside mill+turn mode the type combo index is cast straight to the solid
                    // type enum. Mill+turn mode replaces it below with a lookup through
                    // listTurnType.
                    if (comboTypeT.SelectedIndex > -1) newType = (ToolSolid.eToolSolidType)comboTypeT.SelectedIndex;
                    if (comboQ.SelectedIndex > -1) newQvalue = (byte)comboQ.SelectedIndex;
                    newQvalue = (byte)0;

                    // Mill+turn mode: the turn fields are the ones that hold the data. Their text
                    // is copied into the mill text boxes, and the mill parsing below reads those
                    // copies instead of what the mill boxes held.
                    if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                    {

                        m_MillPlusTurn = true;
                        // Q and type come from the turn combos here; listTurnType maps the turn
                        // combo index to a solid type value.
                        if (comboQT.SelectedIndex > -1) newQvalue = (byte)comboQT.SelectedIndex;
                        if (comboTypeT.SelectedIndex > -1) newType = (ToolSolid.eToolSolidType)listTurnType[comboTypeT.SelectedIndex];


                        //make Lathe Mill
                        textLgeo.Text = textZgeo.Text; textLwear.Text = textZwear.Text; textComment.Text = textComT.Text;
                        // False only when bDiamOrRadius is true and dDiamD is 2; only that
                        // combination makes the D entries below be divided by two. Example:
                        // bDiamOrRadius true, dDiamD 2 and radius text 12 give a D value of 6.
                        m_DataFromMillOnly = !bDiamOrRadius || dDiamD != 2;
                        // The turn radius geometry and wear texts feed the mill D fields; whether
                        // they are halved is settled by m_DataFromMillOnly.
                        textDgeo.Text = textRgeoT.Text;
                        textDwear.Text = textRwearT.Text;
                        // Cut length, tip angle and shank diameter come from the turn length, turn
                        // angle and thickness boxes.
                        textCutlength.Text = textTlength.Text;
                        textTipAngle.Text = textTAngle.Text;
                        textShaftDia.Text = textThink.Text;
                        // When newType equals the cast 9999 value nothing is copied into the R
                        // boxes, and they keep whatever text they held.
                        if (newType != (ToolSolid.eToolSolidType)9999)
                        {
                            // Relies on enum order: every type at or after Turn takes its R values
                            // from the turn radius boxes, so R and D carry the same text.
                            if (newType >= ToolSolid.eToolSolidType.Turn)
                            {
                                textRgeo.Text = textRgeoT.Text;
                                textRwear.Text = textRwearT.Text;
                            }
                            else if (newType > ToolSolid.eToolSolidType.NotDefined)
                            {
                                // Types between NotDefined and Turn take R geometry from the
                                // ExtraD box and get zero R wear. NotDefined itself leaves both R
                                // boxes as they were.
                                textRgeo.Text = textExtraD.Text;
                                textRwear.Text = "0";
                            }
                        }
                        // The teeth count is parsed from the ExtraC box. An empty box gives 0, and
                        // a parse or conversion failure is swallowed, so mTeethCount stays 0.
                        Decimal mTeethCount = 0;
                        try
                        {
                            double mD = 0;
                            if (textExtraC.Text.Length > 0)
                            {
                                mD = Convert.ToDouble(textExtraC.Text, nfi);
                            }
                            // Convert.ToDecimal keeps any fraction. The count becomes an int only
                            // later, when numTeeth.Value is cast for NrOfTeeth.
                            mTeethCount = Convert.ToDecimal(mD);
                        }
                        catch
                        {
                        }
                        // numTeeth is the only source of NrOfTeeth below, so the mill+turn path
                        // routes the ExtraC value through this control.
                        numTeeth.Value = mTeethCount;
                    }



                    // Parsed mill values. Each stays 0 when its text box is empty, so an empty box
                    // writes 0 as an absolute value.
                    double mRgeo = 0, mRwear = 0, mDgeo = 0, mDwear = 0;
                    double mCutLength = 0, mThink = 0, mTAngle = 0, mLgeo = 0, mLwear = 0;
                    int NrOfTeeth = 0;

                    string sText = textLgeo.Text;
                    // One relative-entry flag per mill field: 0 L geometry, 1 L wear, 2 D
                    // geometry, 3 D wear, 4 R geometry, 5 R wear, 6 shank diameter, 7 cut length,
                    // 8 tip angle. Index 9 is never set.
                    bool[] bInch = new bool[10] { false, false, false, false, false, false, false, false, false, false };
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[0] = true;
                            mLgeo = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mLgeo = Convert.ToDouble((sText), nfi);
                    }
                    // L wear follows the same pattern under flag 1; the limit check is applied
                    // later, on the total about to be written.
                    sText = textLwear.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[1] = true;
                            mLwear = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mLwear = Convert.ToDouble((sText), nfi);
                    }
                    // D geometry is halved after parsing unless m_DataFromMillOnly is set. The
                    // halving applies to relative entries too, so with halving active "I2" adds 1,
                    // before conversion, to the stored radius.
                    sText = textDgeo.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[2] = true;
                            mDgeo = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mDgeo = Convert.ToDouble((sText), nfi);
                        if (!m_DataFromMillOnly)
                            mDgeo /= 2;
                    }
                    // D wear follows the same halving rule as D geometry.
                    sText = textDwear.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[3] = true;
                            mDwear = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mDwear = Convert.ToDouble((sText), nfi);
                        if (!m_DataFromMillOnly)
                            mDwear /= 2;
                    }
                    // R geometry is parsed without halving; it may be zeroed just below.
                    sText = textRgeo.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[4] = true;
                            mRgeo = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mRgeo = Convert.ToDouble((sText), nfi);
                    }
                    // R wear, flag 5; also subject to the disabled-box rule below.
                    sText = textRwear.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[5] = true;
                            mRwear = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mRwear = Convert.ToDouble((sText), nfi);
                    }
                    // Only textRgeo's Enabled state is checked, and it governs both R values. When
                    // it is disabled both are forced to 0 and their flags cleared, so 0 is written
                    // whatever the boxes contain.
                    if (!textRgeo.Enabled)
                    {
                        mRgeo = 0;
                        bInch[4] = false;
                        mRwear = 0;
                        bInch[5] = false;
                    }
                    // Shank diameter, flag 6, parsed without halving.
                    sText = textShaftDia.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[6] = true;
                            mThink = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mThink = Convert.ToDouble((sText), nfi);
                    }
                    // Cut length, flag 7.
                    sText = textCutlength.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[7] = true;
                            mCutLength = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mCutLength = Convert.ToDouble((sText), nfi);
                    }
                    // Tip angle, flag 8; may be replaced by a fixed value just below.
                    sText = textTipAngle.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[8] = true;
                            mTAngle = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mTAngle = Convert.ToDouble((sText), nfi);
                    }
                    // A disabled tip angle box writes a fixed angle instead of the text: 90 for
                    // Drill and 0 for every other type. The flag is cleared so the stored angle is
                    // not added.
                    if (!textTipAngle.Enabled)
                    {
                        mTAngle = 0;
                        if (newType == eToolSolidType.Drill)
                            mTAngle = 90;
                        bInch[8] = false;
                    }
                    // The cast drops any fraction of the control value, so 4.7 becomes 4.
                    NrOfTeeth = (int)numTeeth.Value;
                    //Comment
                    newComment = textComment.Text;
                    // With NewSaveToFram, both mill tables are switched off before the first write
                    // and on again after the last one. An exception in between leaves that to the
                    // catch block.
                    if (Config.NewSaveToFram)
                    {
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLOFF, false);
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLSOLIDOFF, false);
                    }
                    // From here on the catch must switch the tables back on.
                    mFoundTable = true;
                    double mChangeValue = 0; double mNewRelValue = 0;
                    // Fixed value passed twice to every change message of this method.
                    int lDispResult = 9;
                    // One undo record is reused for every mill field and reset with default before
                    // each, so no old or new value carries over from the previous field.
                    COffset.WoffUndoVal WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);
                    // L geometry: the stored value is read as the undo old value. A failed read
                    // logs Offsetindex 07 and counts as 0, which also makes a relative entry start
                    // from 0.
                    iRC = GetLGeom(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldOffsetValue = 0.0d;
                        // Each failing step logs code 902 with an "Offsetindex" tag plus cell and
                        // channel. Reads and writes of one field use different tags, e.g. 07 for
                        // reading L geometry and 08 for writing it.
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 07 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    // Relative entry: the stored value is the base added to the new value.
                    // Absolute entry: the base is 0.
                    if (bInch[0]) mChangeValue = WoffUndoValMillManualLGeom.OldOffsetValue; else mChangeValue = 0;
                    // The final true marks a length; the tip angle and arbor angle calls pass
                    // false.
                    mNewRelValue = InchDetCalculatorOut(mLgeo, ChannelIndex, true);
                    // Writes base plus converted entry. With a stored 100.0 and entry "I-0.5", and
                    // a conversion that leaves -0.5 as is, 99.5 is written.
                    if (SetLGeom(lCh, CellNrGeom, mNewRelValue + mChangeValue) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 08 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    // The value is read back instead of reusing the written number, so the undo
                    // record holds what the table reports. A write that failed leaves old equal to
                    // new, and no entry is made.
                    iRC = GetLGeom(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 07 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    // Channel, time-stamped comment, cell and undo type identify this entry on
                    // COffset's undo list.
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillLGeom;
                    // Only a real change is recorded: an undo entry is pushed and a line logged
                    // with code 122. The cell is shown one-based and padded to three digits, so
                    // cell index 4 logs as "N005 Lg =old -> new". Commas are replaced by dots so a
                    // decimal-comma culture still shows a dot.
                    if (WoffUndoValMillManualLGeom.OldOffsetValue != WoffUndoValMillManualLGeom.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Lg =" + WoffUndoValMillManualLGeom.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValMillManualLGeom.NewOffsetValue.ToString().Replace(",", ".");
                        // For a relative entry the raw text, with its 'I', is appended so the log
                        // shows what was typed.
                        if (bInch[0]) sOldNewString += " (" + textLgeo.Text + ")";
                        CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                    }
                    // L wear also goes to the geometry cell; only the turn path writes wear to
                    // CellNrWear.
                    WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);
                    iRC = GetLWear(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 09 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    // Same base rule as L geometry, driven by flag 1.
                    if (bInch[1]) mChangeValue = WoffUndoValMillManualLGeom.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mLwear, ChannelIndex, true);

                    // The limit applies to the total about to be written, not to the typed
                    // increment. With LimitWearMax 1.0, stored wear 0.8 and entry "I0.5", the 1.3
                    // total exceeds the limit and the edit stops here. The L geometry written just
                    // before keeps its new value, and the catch switches the tables back on.
                    if ((mChangeValue + mNewRelValue > LimitWearMax) || (mChangeValue + mNewRelValue < LimitWearMin))
                    {
                        // The message shows LimitWearMax with a +/- sign; LimitWearMin is not part
                        // of the text.
                        throw new ApplicationException(COffset_Language.TooLargeWear + " (+/-" + LimitWearMax.ToString().Replace(",", ".") + ")");
                    }

                    // The write happens only after the limit check has passed.
                    if (SetLWear(lCh, CellNrGeom, mNewRelValue + mChangeValue) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 10 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    // Read back for the undo new value, with the same Offsetindex 09 tag as the
                    // first read on failure.
                    iRC = GetLWear(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 09 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillLWear;
                    if (WoffUndoValMillManualLGeom.OldOffsetValue != WoffUndoValMillManualLGeom.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Lw =" + WoffUndoValMillManualLGeom.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValMillManualLGeom.NewOffsetValue.ToString().Replace(",", ".");
                        if (bInch[1]) sOldNewString += " (" + textLwear.Text + ")";
                        CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                    }
                    WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);
                    // D geometry goes to the mill radius cell through ToolCompMill; the value is
                    // already halved when halving applies.
                    iRC = ToolCompMill.GetRGeom(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 11 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    // Flag 2 belongs to the D geometry box.
                    if (bInch[2]) mChangeValue = WoffUndoValMillManualLGeom.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mDgeo, ChannelIndex, true);
                    // The return code is kept in mRetVal so that mDgeo can be replaced with the
                    // written total before the error check. A CornerRounder uses that total below
                    // as its corner radius.
                    int mRetVal = ToolCompMill.SetRGeom(lCh, CellNrGeom, mNewRelValue + mChangeValue);
                    // mDgeo now holds base plus converted entry, the number passed to SetRGeom,
                    // rather than the read-back value.
                    mDgeo = mNewRelValue + mChangeValue;
                    if (mRetVal != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 12 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = ToolCompMill.GetRGeom(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 11 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillRGeom;
                    if (WoffUndoValMillManualLGeom.OldOffsetValue != WoffUndoValMillManualLGeom.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Rg =" + WoffUndoValMillManualLGeom.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValMillManualLGeom.NewOffsetValue.ToString().Replace(",", ".");
                        if (bInch[2]) sOldNewString += " (" + textDgeo.Text + ")";
                        CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                    }
                    WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);
                    // D wear goes to the mill radius wear cell. Its limit check and the update of
                    // mDwear mirror the D geometry step.
                    iRC = ToolCompMill.GetRWear(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 13 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    if (bInch[3]) mChangeValue = WoffUndoValMillManualLGeom.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mDwear, ChannelIndex, true);

                    // Example: LimitWearMin -1.0, stored wear -0.7 and entry "I-0.4" total -1.1
                    // and throw. L geometry, L wear and D geometry are already written at this
                    // point.
                    if ((mChangeValue + mNewRelValue > LimitWearMax) || (mChangeValue + mNewRelValue < LimitWearMin))
                    {
                        throw new ApplicationException(COffset_Language.TooLargeWear + " (+/-" + LimitWearMax.ToString().Replace(",", ".") + ")");
                    }
                    int mRetVal1 = ToolCompMill.SetRWear(lCh, CellNrGeom, mNewRelValue + mChangeValue);
                    // mDwear keeps the written total for the CornerRounder corner wear below.
                    mDwear = mNewRelValue + mChangeValue;
                    if (mRetVal1 != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 14 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = ToolCompMill.GetRWear(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 13 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillRWear;
                    if (WoffUndoValMillManualLGeom.OldOffsetValue != WoffUndoValMillManualLGeom.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Rw =" + WoffUndoValMillManualLGeom.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValMillManualLGeom.NewOffsetValue.ToString().Replace(",", ".");
                        if (bInch[3]) sOldNewString += " (" + textDwear.Text + ")";
                        CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                    }
                    WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);

                    // Corner radius geometry, flag 4. A disabled R box has already forced its
                    // entry to 0 and cleared the flag.
                    iRC = GetToolSolidMill_NoseRad(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 21 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    if (bInch[4]) {
                        mChangeValue = WoffUndoValMillManualLGeom.OldOffsetValue;
                    } else
                        mChangeValue = 0;
                    // For a CornerRounder the corner radius comes from mDgeo, the total just
                    // written as the tool radius, instead of the R box. A relative R flag still
                    // adds the stored corner radius on top. Example: D text 8, halved to 4 and
                    // absolute, writes a corner radius of 4.
                    mNewRelValue = InchDetCalculatorOut(mRgeo, ChannelIndex, true);
                    if (newType == ToolSolid.eToolSolidType.CornerRounder)
                        mNewRelValue = mDgeo;

                    if (SetToolSolidMill_NoseRad(lCh, CellNrGeom, mNewRelValue + mChangeValue) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 22 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = GetToolSolidMill_NoseRad(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 21 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillCornerRgeo;
                    if (WoffUndoValMillManualLGeom.OldOffsetValue != WoffUndoValMillManualLGeom.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " rg =" + WoffUndoValMillManualLGeom.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValMillManualLGeom.NewOffsetValue.ToString().Replace(",", ".");
                        if (bInch[4]) sOldNewString += " (" + textRgeo.Text + ")";
                        CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                    }
                    WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);
                    // Corner radius wear, flag 5. For a CornerRounder it copies mDwear, the D wear
                    // total just written.
                    iRC = GetNoseRadWear(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 23 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    if (bInch[5])
                    {
                        mChangeValue = WoffUndoValMillManualLGeom.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mRwear, ChannelIndex, true);
                    if (newType == ToolSolid.eToolSolidType.CornerRounder)
                        mNewRelValue = mDwear;

                    // The limit check runs after the CornerRounder substitution, so a D wear total
                    // near the limit can also fail here.
                    if ((mChangeValue + mNewRelValue > LimitWearMax) || (mChangeValue + mNewRelValue < LimitWearMin))
                    {
                        throw new ApplicationException(COffset_Language.TooLargeWear + " (+/-" + LimitWearMax.ToString().Replace(",", ".") + ")");
                    }

                    if (SetNoseRadWear(lCh, CellNrGeom, mNewRelValue + mChangeValue) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 24 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = GetNoseRadWear(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 23 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillCornerRwear;
                    if (WoffUndoValMillManualLGeom.OldOffsetValue != WoffUndoValMillManualLGeom.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " rw =" + WoffUndoValMillManualLGeom.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValMillManualLGeom.NewOffsetValue.ToString().Replace(",", ".");
                        if (bInch[5]) sOldNewString += " (" + textRwear.Text + ")";
                        CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                    }
                    WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);
                    // Q value: read into PlaneNumber, then copied to OldOffsetValue so the common
                    // old/new comparison and log apply. On a failed read the old value stays 0.
                    iRC = ToolCompMill.GetQValue(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.PlaneNumber);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 15 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    else
                        WoffUndoValMillManualLGeom.OldOffsetValue = WoffUndoValMillManualLGeom.PlaneNumber; 
                    // newQvalue is the byte left by the combo handling at the start of the mill
                    // path.
                    if (ToolCompMill.SetQValue(lCh, CellNrGeom, newQvalue) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 16 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = ToolCompMill.GetQValue(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.PlaneNumber);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 15 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    else
                        WoffUndoValMillManualLGeom.NewOffsetValue = WoffUndoValMillManualLGeom.PlaneNumber;
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillQ;
                    // The Q line prints plain numbers, with no comma replacement and no typed
                    // text, since Q has no relative form.
                    if (WoffUndoValMillManualLGeom.OldOffsetValue != WoffUndoValMillManualLGeom.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Q =" + WoffUndoValMillManualLGeom.OldOffsetValue.ToString() + " -> " + WoffUndoValMillManualLGeom.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                    }
                    WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);
                    // Comment: uses the string fields of the undo record. A failed read counts as
                    // an empty string.
                    iRC = ToolCompMill.GetComment(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.OldCommentValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldCommentValue = "";
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 17 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    // newComment was taken from textComment, which in mill+turn mode holds the
                    // turn comment copied above.
                    if (ToolCompMill.SetComment(lCh, CellNrGeom, newComment) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 18 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = ToolCompMill.GetComment(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.NewCommentValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewCommentValue = "";
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 17 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillComment;
                    // Compared as strings with !=, so a comment that only differs in letter case
                    // still counts as a change.
                    if (WoffUndoValMillManualLGeom.OldCommentValue != WoffUndoValMillManualLGeom.NewCommentValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Com =" + WoffUndoValMillManualLGeom.OldCommentValue + " -> " + WoffUndoValMillManualLGeom.NewCommentValue;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                    }
                    WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);
                    // Tool type: the stored and new types are compared as their int values.
                    iRC = GetToolSolidMill_Type(lCh, CellNrGeom, ref oldType);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 19 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    else
                        WoffUndoValMillManualLGeom.OldOffsetValue = (int)oldType;
                    // newType is the combo-derived type, mapped through listTurnType in mill+turn
                    // mode.
                    if (SetToolSolidMill_Type(lCh, CellNrGeom, newType) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 20 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = GetToolSolidMill_Type(lCh, CellNrGeom, ref oldType);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 19 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    else
                        WoffUndoValMillManualLGeom.NewOffsetValue = (int)oldType;
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillType;
                    // In mill+turn mode a type change is written but not pushed or logged here;
                    // the turn path records the lathe type change.
                    if (WoffUndoValMillManualLGeom.OldOffsetValue != WoffUndoValMillManualLGeom.NewOffsetValue)
                    {
                        if (!m_MillPlusTurn)
                        {
                            COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                            string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " type =" + WoffUndoValMillManualLGeom.OldOffsetValue.ToString() + " -> " + WoffUndoValMillManualLGeom.NewOffsetValue.ToString();
                            CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                        }
                    }

                    WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);
                    // Number of cutting edges, read through PlaneNumber like the Q value.
                    // NrOfTeeth is the truncated numTeeth value.
                    iRC = GetNumbOfCuttingEdges(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.PlaneNumber);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 29 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    else
                        WoffUndoValMillManualLGeom.OldOffsetValue = WoffUndoValMillManualLGeom.PlaneNumber;
                    if (SetNumbOfCuttingEdges(lCh, CellNrGeom, NrOfTeeth) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 30 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = GetNumbOfCuttingEdges(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.PlaneNumber);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 29 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    else
                        WoffUndoValMillManualLGeom.NewOffsetValue = WoffUndoValMillManualLGeom.PlaneNumber;
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillCutEdge;
                    // As with the type, changes to the edge count are recorded only outside
                    // mill+turn mode.
                    if (WoffUndoValMillManualLGeom.OldOffsetValue != WoffUndoValMillManualLGeom.NewOffsetValue)
                    {
                        if (!m_MillPlusTurn)
                        {
                            COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                            string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Edge =" + WoffUndoValMillManualLGeom.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValMillManualLGeom.NewOffsetValue.ToString().Replace(",", ".");
                            CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                        }
                    }
                    WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);
                    // Cut length from textCutlength, flag 7. In mill+turn mode that box holds the
                    // turn length copied above.
                    iRC = ToolSolid.GetCutLength(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 27 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    if (bInch[7]) mChangeValue = WoffUndoValMillManualLGeom.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mCutLength, ChannelIndex, true);
                    if (ToolSolid.SetCutLength(lCh, CellNrGeom, mNewRelValue + mChangeValue) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 28 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = ToolSolid.GetCutLength(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 27 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillCutLength;
                    if (WoffUndoValMillManualLGeom.OldOffsetValue != WoffUndoValMillManualLGeom.NewOffsetValue)
                    {
                        if (!m_MillPlusTurn)
                        {
                            COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                            string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " " + COffset_Language.MillCutLength + " (Lc) =" + WoffUndoValMillManualLGeom.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValMillManualLGeom.NewOffsetValue.ToString().Replace(",", ".");
                            if (bInch[7]) sOldNewString += " (" + textCutlength.Text + ")";
                            CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                        }
                    }
                    WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);
                    // Tip angle, flag 8. It passes false to InchDetCalculatorOut, as the arbor
                    // angle in the turn path does.
                    iRC = GetDrillAngle(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 25 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    if (bInch[8]) mChangeValue = WoffUndoValMillManualLGeom.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mTAngle, ChannelIndex,false);
                    if (SetDrillAngle(lCh, CellNrGeom, mNewRelValue + mChangeValue) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 26 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = GetDrillAngle(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 25 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillAngle;
                    if (WoffUndoValMillManualLGeom.OldOffsetValue != WoffUndoValMillManualLGeom.NewOffsetValue)
                    {
                        if (!m_MillPlusTurn)
                        {
                            COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                            string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Angle =" + WoffUndoValMillManualLGeom.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValMillManualLGeom.NewOffsetValue.ToString().Replace(",", ".");
                            if (bInch[8]) sOldNewString += " (" + textTipAngle.Text + ")";
                            CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                        }
                    }
                    WoffUndoValMillManualLGeom = default(COffset.WoffUndoVal);
                    // Shank diameter from textShaftDia, flag 6. It is not halved, unlike the D
                    // fields.
                    iRC = GetShankDiam(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 31 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    if (bInch[6]) mChangeValue = WoffUndoValMillManualLGeom.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mThink, ChannelIndex, true);
                    if (SetShankDiam(lCh, CellNrGeom, mNewRelValue + mChangeValue) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 32 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = GetShankDiam(lCh, CellNrGeom, ref WoffUndoValMillManualLGeom.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValMillManualLGeom.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0d, "Offsetindex 31 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    WoffUndoValMillManualLGeom.ChannelIndex = lCh;
                    WoffUndoValMillManualLGeom.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    WoffUndoValMillManualLGeom.OffsetNumber = CellNrGeom;
                    WoffUndoValMillManualLGeom.Type = COffset.UndoType.MillShankDia;
                    if (WoffUndoValMillManualLGeom.OldOffsetValue != WoffUndoValMillManualLGeom.NewOffsetValue)
                    {
                        if (!m_MillPlusTurn)
                        {
                            COffset.WoffToUndoList(WoffUndoValMillManualLGeom);
                            string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Ds =" + WoffUndoValMillManualLGeom.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValMillManualLGeom.NewOffsetValue.ToString().Replace(",", ".");
                            if (bInch[6]) sOldNewString += " (" + textShaftDia.Text + ")";
                            CMessages.SetMsgFromCSharp(0, lDispResult, 122, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                        }
                    }
                    // Mill tables are switched back on only on the normal path. An exception above
                    // skips this, and the catch does it instead.
                    if (Config.NewSaveToFram)
                    {
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLOFF, true);
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLSOLIDOFF, true);
                    }
                }
                // Turn path: runs for a turn load, and after the mill path in mill+turn mode.
                // sText, bInch, mChangeValue and the other locals here are new variables. newType,
                // newQvalue and newComment are the shared ones that may carry values from the mill
                // path.
                if (!(modMillLoad) || (m_MillPlusTurn))
                { //Turn
                    ToolHolderLathe.eToolHolder lathehTypeTnew, lathehTypeTfound;
                    ToolSolidLathe.eSolidToolDir soliddDirNew, soliddDirFound;
                    int superT;
                    double mNewValueX = 0, mNewValueY = 0, mNewValueZ = 0;
                    double mNewValueX1 = 0, mNewValueY1 = 0, mNewValueZ1 = 0;
                    double mNewRgeoT = 0, mNewRwearT = 0, mNewThink = 0, mNewTlength = 0, mNewTAngle = 0;
                    double extraC = 0, extraD = 0, extraE = 0, mTwidth = 0;
                    // Outside mill+turn mode the type combo index is mapped to a solid type.
                    // Indexes above iNrLatheTool have iNrLatheTool subtracted, index 0 stays 0,
                    // and indexes 1 to iNrLatheTool become 2*index+19, so 1 gives 21, 2 gives 23
                    // and 3 gives 25. With iNrLatheTool 6, index 8 gives 2. In mill+turn mode
                    // newType keeps the listTurnType value.
                    if (!m_MillPlusTurn)
                    {
                        if (comboTypeT.SelectedIndex > -1)
                        {
                            int xType = comboTypeT.SelectedIndex;
                            if (xType > iNrLatheTool)
                                xType = xType - iNrLatheTool;
                            else
                            {
                                if (xType > 0)
                                    xType = 20 + xType + ((xType - 1));
                            }
                            newType = (ToolSolid.eToolSolidType)xType;
                        }
                    }
                    // Q for the turn cell comes from comboQT. With no selection it keeps the value
                    // left earlier, 0 for a plain turn load.
                    if (comboQT.SelectedIndex > -1) newQvalue = (byte)comboQT.SelectedIndex;
                    ////gathering data
                    lathehTypeTnew = (ToolHolderLathe.eToolHolder)(0);
                    // Holder type defaults to enum value 0 when no holder is selected.
                    lathehTypeTfound = (ToolHolderLathe.eToolHolder)(0);
                    // Holder combo indexes above 8 skip two enum values, so index 9 maps to 11. A
                    // hand selection above 0 adds 20, so index 10 with hand index 1 gives 32.
                    if (comboHolderType.SelectedIndex > -1)
                    {
                        if (comboHolderType.SelectedIndex > 08)
                            lathehTypeTnew = (ToolHolderLathe.eToolHolder)(comboHolderType.SelectedIndex + 2);
                        else
                            lathehTypeTnew = (ToolHolderLathe.eToolHolder)comboHolderType.SelectedIndex;
                        if (comboHandType.SelectedIndex > 0)
                            lathehTypeTnew = (ToolHolderLathe.eToolHolder)((int)lathehTypeTnew + 20);
                    }

                    // Direction is the combo index cast to the enum. A disabled direction combo
                    // forces 0 whatever is selected.
                    soliddDirNew = (ToolSolidLathe.eSolidToolDir)(0);
                    soliddDirFound = (ToolSolidLathe.eSolidToolDir)(0);
                    if (comboDir.SelectedIndex > -1) soliddDirNew = (ToolSolidLathe.eSolidToolDir)comboDir.SelectedIndex;
                    if (!comboDir.Enabled) soliddDirNew = (ToolSolidLathe.eSolidToolDir)(0);

                    // Subtype is the combo index, shifted up by one for Groove and Thread, so
                    // index 0 of a Groove tool is stored as 1. With no selection it stays 0. It
                    // also picks the default angle and the derived width below.
                    superT = 0;
                    if (comboSubtype.SelectedIndex > -1)
                    {
                        superT = comboSubtype.SelectedIndex;
                        if (((newType == eToolSolidType.Groove) || (newType == eToolSolidType.Thread))) superT++;
                    }

                    mNewValueX = 0; mNewValueY = 0; mNewValueZ = 0;
                    mNewValueX1 = 0; mNewValueY1 = 0; mNewValueZ1 = 0;
                    mNewRgeoT = 0; mNewRwearT = 0;  mNewThink = 0; mNewTlength = 0; mNewTAngle = 0;
                    extraC = 0; extraD = 0; extraE = 0;
                    string sText = textXgeo.Text;
                    // Fifteen relative-entry flags in parse order: 0/1 X geometry/wear, 2/3 Y, 4/5
                    // Z, 6 radius geometry, 7 radius wear, 8 thickness, 9 length, 10 width, 11
                    // angle, 12 ExtraC, 13 ExtraD, 14 ExtraE. The axis loop depends on this order
                    // through j*2 and j*2+1.
                    bool[] bInch = new bool[15] {false,false,false,false,false,false,false,false,false,false,
                    false,false,false,false,false};
                    // X geometry, flag 0, using the same 'I' prefix pattern as the mill fields.
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[0] = true;
                            mNewValueX = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewValueX = Convert.ToDouble((sText), nfi);
                    }
                    // X wear, flag 1; the wear limit is checked later, per axis, on the total.
                    sText = textXwear.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[1] = true;
                            mNewValueX1 = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewValueX1 = Convert.ToDouble((sText), nfi);
                    }
                    // Y geometry, flag 2.
                    sText = textYgeo.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[2] = true;
                            mNewValueY = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewValueY = Convert.ToDouble((sText), nfi);
                    }
                    // Y wear, flag 3.
                    sText = textYwear.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[3] = true;
                            mNewValueY1 = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewValueY1 = Convert.ToDouble((sText), nfi);
                    }

                    // Z geometry, flag 4. In mill+turn mode this text was also copied into the
                    // mill L geometry.
                    sText = textZgeo.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[4] = true;
                            mNewValueZ = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewValueZ = Convert.ToDouble((sText), nfi);
                    }
                    // Z wear, flag 5. In mill+turn mode it was also copied into the mill L wear.
                    sText = textZwear.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[5] = true;
                            mNewValueZ1 = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewValueZ1 = Convert.ToDouble((sText), nfi);
                    }
                    // Radius geometry, flag 6.
                    sText = textRgeoT.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[6] = true;
                            mNewRgeoT = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewRgeoT = Convert.ToDouble((sText), nfi);
                    }
                    // Radius entries are divided by dDiamD unless it is 1: with dDiamD 2, an entry
                    // of 10 becomes 5 before conversion. The division also scales the increment of
                    // a relative entry.
                    if (dDiamD != 1) mNewRgeoT = mNewRgeoT / dDiamD;
                    // Radius wear, flag 7, divided the same way just below.
                    sText = textRwearT.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[7] = true;
                            mNewRwearT = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewRwearT = Convert.ToDouble((sText), nfi);
                    }
                    if (dDiamD != 1) mNewRwearT = mNewRwearT / dDiamD;
                    // Thickness, flag 8; written with the length flag true.
                    sText = textThink.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[8] = true;
                            mNewThink = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewThink = Convert.ToDouble((sText), nfi);
                    }

                    // Length, flag 9. For Turn and TurnInner it may be replaced by the width
                    // below.
                    sText = textTlength.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[9] = true;
                            mNewTlength = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewTlength = Convert.ToDouble((sText), nfi);
                    }
                    // Width, flag 10.
                    sText = textTwidth.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[10] = true;
                            mTwidth = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mTwidth = Convert.ToDouble((sText), nfi);
                    }
                    // For Turn and TurnInner with subtype 6 or 21 the width is derived instead of
                    // typed: twice the sum of the divided radius geometry and wear, so 0.4 and
                    // 0.02 give 0.84. When the length box is disabled the length takes the width.
                    if ((newType == ToolSolid.eToolSolidType.Turn) || (newType == ToolSolid.eToolSolidType.TurnInner))
                    {
                        if ((superT == 6) || (superT == 21)) mTwidth = 2 * (mNewRgeoT + mNewRwearT);
                        if (!textTlength.Enabled) mNewTlength = mTwidth;
                    }

                    // Angle, flag 11.
                    sText = textTAngle.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[11] = true;
                            mNewTAngle = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewTAngle = Convert.ToDouble((sText), nfi);
                    }
                    // A disabled angle box sets the form angle from fixed values instead of the
                    // text. Drill gets 90, and Turn or TurnInner subtypes get the listed angles,
                    // e.g. subtype 13 or 16 gives 55. Any subtype not listed keeps 0, and the flag
                    // is cleared so the stored angle is not added.
                    if (!textTAngle.Enabled)
                    {
                        mNewTAngle = 0;
                        if (newType == ToolSolid.eToolSolidType.Drill) mNewTAngle = 90;
                        if ((newType == ToolSolid.eToolSolidType.Turn) || (newType == ToolSolid.eToolSolidType.TurnInner))
                        {
                            if ((superT == 01) || (superT == 23)) mNewTAngle = 60;
                            if ((superT == 04) || (superT == 22) || (superT == 17)) mNewTAngle = 90;
                            if ((superT == 05) || (superT == 20)) mNewTAngle = 108;
                            if ((superT == 07) || (superT == 15)) mNewTAngle = 120;
                            if ((superT == 08) || (superT == 19)) mNewTAngle = 135;
                            if ((superT == 10)) mNewTAngle = 85;
                            if ((superT == 11)) mNewTAngle = 82;
                            if ((superT == 12) || (superT == 25)) mNewTAngle = 80;
                            if ((superT == 13) || (superT == 16)) mNewTAngle = 55;
                            if ((superT == 14)) mNewTAngle = 75;
                            if ((superT == 18)) mNewTAngle = 86;
                            if ((superT == 24)) mNewTAngle = 35;
                        }
                        bInch[11] = false;
                    }
                    // ExtraC, flag 12. In mill+turn mode the same box also supplied the mill teeth
                    // count.
                    sText = textExtraC.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[12] = true;
                            extraC = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            extraC = Convert.ToDouble((sText), nfi);
                    }
                    
                    // ExtraD, flag 13; it may be zeroed or replaced just below.
                    sText = textExtraD.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[13] = true;
                            extraD = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            extraD = Convert.ToDouble((sText), nfi);
                    }
                    // A disabled ExtraD box writes 0 as an absolute value.
                    if (!textExtraD.Enabled)
                    {
                        bInch[13] = false;
                        extraD = 0;
                    }
                    // Parting tools ignore the ExtraD box. ExtraD becomes the divided radius
                    // geometry plus wear as typed, e.g. 3 and 0.1 give 3.1, and is written as an
                    // absolute value. The later relative addition to the stored radius does not
                    // affect it.
                    if (newType == ToolSolid.eToolSolidType.Parting)
                    {
                        bInch[13] = false;
                        extraD = mNewRgeoT + mNewRwearT;
                    }
                    // ExtraE, flag 14.
                    sText = textExtraE.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInch[14] = true;
                            extraE = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            extraE = Convert.ToDouble((sText), nfi);
                    }
                    // A disabled ExtraE box writes 0 as an absolute value.
                    if (!textExtraE.Enabled)
                    {
                        bInch[14] = false;
                        extraE = 0;
                    }
                    // Turn comment from textComT. In mill+turn mode the same text was copied into
                    // textComment and written to the mill cell as well.
                    newComment = textComT.Text;

                    // Relative-entry flags for the ten holder dimension boxes. Each index matches
                    // the eToolHolderPartItem value (0 to 9) used for that box's write below.
                    bool[] bInchH = new bool[10] { false, false, false, false, false, false, false, false, false, false };
                    double mNewHolderHeight = 0;
                    double mNewShaftLength = 0;
                    double mNewShaftWidth = 0;
                    double mNewArborLength = 0;
                    double mNewArborWidth = 0;
                    double mNewArborCornLength = 0;
                    double mNewArborCornWidth = 0;
                    double mNewArborAngle = 0;
                    double mNewArborOverLength = 0;
                    double mNewArborOverWidth = 0;

                    // Holder height, item 0.
                    sText = textboxHolderHeight.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInchH[0] = true;
                            mNewHolderHeight = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewHolderHeight = Convert.ToDouble((sText), nfi);
                    }
                    // Shaft length, item 1.
                    sText = textboxShaftLength.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInchH[1] = true;
                            mNewShaftLength = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewShaftLength = Convert.ToDouble((sText), nfi);
                    }

                    // Shaft width, item 2.
                    sText = textboxShaftWidth.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInchH[2] = true;
                            mNewShaftWidth = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewShaftWidth = Convert.ToDouble((sText), nfi);
                    }

                    // Arbor length, item 3.
                    sText = textboxArborLength.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInchH[3] = true;
                            mNewArborLength = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewArborLength = Convert.ToDouble((sText), nfi);
                    }

                    // Arbor width, item 4.
                    sText = textboxArborWidth.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInchH[4] = true;
                            mNewArborWidth = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewArborWidth = Convert.ToDouble((sText), nfi);
                    }

                    // Arbor corner length, item 5.
                    sText = textboxArborCornLength.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInchH[5] = true;
                            mNewArborCornLength = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewArborCornLength = Convert.ToDouble((sText), nfi);
                    }

                    // Arbor corner width, item 6.
                    sText = textboxArborCornWidth.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInchH[6] = true;
                            mNewArborCornWidth = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewArborCornWidth = Convert.ToDouble((sText), nfi);
                    }

                    // Arbor angle, item 7; the only holder item converted with the length flag
                    // false.
                    sText = textboxArborAngle.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInchH[7] = true;
                            mNewArborAngle = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewArborAngle = Convert.ToDouble((sText), nfi);
                    }

                    // Arbor over length, item 8.
                    sText = textboxArborOverLength.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInchH[8] = true;
                            mNewArborOverLength = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewArborOverLength = Convert.ToDouble((sText), nfi);
                    }

                    // Arbor over width, item 9, the last value parsed. A parse error up to here
                    // throws before any turn table is written.
                    sText = textboxArborOverWidth.Text;
                    if (sText.Length > 0)
                    {
                        if (sText.ToUpper()[0] == 'I')
                        {
                            bInchH[9] = true;
                            mNewArborOverWidth = Convert.ToDouble((sText.Remove(0, 1)), nfi);
                        }
                        else
                            mNewArborOverWidth = Convert.ToDouble((sText), nfi);
                    }
                    // The three turn tables are switched off here. They are switched on again
                    // after the holder fields, or by the catch.
                    if (Config.NewSaveToFram)
                    {
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNOFF, false);
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNHOLDEROFF, false);
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNSOLIDOFF, false);
                    }
                    // Set again for the turn path; in mill+turn mode it is already true from the
                    // mill path.
                    mFoundTable = true;
                    double mChangeValue = 0; double mNewRelValue = 0;
                    int lDispResult = 9;
                    // One undo record is reused for every turn field and reset before each.
                    COffset.WoffUndoVal WoffUndoValManual = default(COffset.WoffUndoVal);
                    //1. X
                    for (int j = 0; j < 3; j++)
                    {
                        // TurnBaseAxisGlobal gives, per channel, the axis for slot j, where the
                        // switch below reads X for 0, Y for 1 and Z for 2. A value of -1 means no
                        // axis for that slot. Both its geometry and wear steps are then skipped,
                        // and any value typed for it is ignored.
                        int loctTypeGlobal = COffsetInterface.TurnBaseAxisGlobal[lCh][j];
                        string msName = "xx";
                        if (loctTypeGlobal > -1)
                        {
                            // Reset before the geometry step of each axis.
                            WoffUndoValManual = default(COffset.WoffUndoVal);
                            // The axis display name prefixes the logged change line.
                            if (loctTypeGlobal > -1) msName = Params.Axis[loctTypeGlobal].DispName1;
                            double mDiamDivider = 1;
                            // A diameter axis halves both the geometry and wear entries, so an X
                            // geometry of 40 on such an axis writes 20.
                            if ((loctTypeGlobal > -1) && (Axes.AxData[loctTypeGlobal].Diam)) mDiamDivider = 2;
                            double m_Value=0;
                            // Picks the geometry entry for slot j; the default branch covers j 0,
                            // the X value.
                            switch (j)
                            {
                                case 1:
                                    m_Value = mNewValueY;
                                    break;
                                case 2:
                                    m_Value = mNewValueZ;
                                    break;
                                default:
                                    m_Value = mNewValueX;
                                    break;
                            }

                            // Geometry per axis uses CellNrGeom and local axis j.
                            iRC = GetGeom(lCh, CellNrGeom, j, ref WoffUndoValManual.OldOffsetValue);
                            if (iRC != VELRETOR_RES_NO_ERROR)
                            {
                                WoffUndoValManual.OldOffsetValue = 0.0d;
                                CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 19 I:" + CellNrGeom + " ch:" + lCh + " Ax:" + j);
                            }
                            // Geometry flags sit at even indexes: j 0, 1, 2 read flags 0, 2, 4.
                            if (bInch[j * 2])
                            {
                                mChangeValue = WoffUndoValManual.OldOffsetValue;
                            }
                            else
                                mChangeValue = 0;
                            // Division by the diameter divider happens before conversion. For a
                            // relative entry the stored value is added undivided.
                            mNewRelValue = InchDetCalculatorOut(m_Value / mDiamDivider, ChannelIndex,true);
                            if (SetGeom(lCh, CellNrGeom, j, mNewRelValue + mChangeValue) != VELRETOR_RES_NO_ERROR)
                            {
                                CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 21 I:" + CellNrGeom + " ch:" + lCh + " Ax:" + j);
                            }
                            iRC = GetGeom(lCh, CellNrGeom, j, ref WoffUndoValManual.NewOffsetValue);
                            if (iRC != VELRETOR_RES_NO_ERROR)
                            {
                                WoffUndoValManual.NewOffsetValue = 0.0d;
                                CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 19 I:" + CellNrGeom + " ch:" + lCh + " Ax:" + j);
                            }
                            WoffUndoValManual.ChannelIndex = lCh;
                            WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                            WoffUndoValManual.OffsetNumber = CellNrGeom;
                            WoffUndoValManual.LocalAxisNumber = j;
                            WoffUndoValManual.Type = COffset.UndoType.TurnIGeom;
                            // In mill+turn mode a Z change (j 2) is neither pushed nor logged
                            // here, since the mill path already logged the L value taken from the
                            // same Z text. X and Y changes are always recorded.
                            if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                            {
                                if (!m_MillPlusTurn || (j != 2))
                                {
                                    COffset.WoffToUndoList(WoffUndoValManual);
                                    string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " " + msName + COffset_Language.geometry + " =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", "."); ;
                                    // For a relative entry the typed text of the matching axis box
                                    // is appended.
                                    if (bInch[j * 2])
                                    {
                                        if (j == 0)
                                            sOldNewString += " (" + textXgeo.Text + ")";
                                        if (j == 1)
                                            sOldNewString += " (" + textYgeo.Text + ")";
                                        if (j == 2)
                                            sOldNewString += " (" + textZgeo.Text + ")";
                                    }
                                    // Turn change lines use code 123, where the mill path uses
                                    // 122.
                                    CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                                }
                            }

                            WoffUndoValManual = default(COffset.WoffUndoVal);
                            // Wear per axis uses CellNrWear, which may differ from the geometry
                            // cell; its flags sit at odd indexes j*2+1.
                            iRC = GetWear(lCh, CellNrWear, j, ref WoffUndoValManual.OldOffsetValue);
                            if (iRC != VELRETOR_RES_NO_ERROR)
                            {
                                WoffUndoValManual.OldOffsetValue = 0.0d;
                                CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 23 I:" + CellNrWear + " ch:" + lCh + " Ax:" + j);
                            }
                            if (bInch[j * 2 + 1])
                            {
                                mChangeValue = WoffUndoValManual.OldOffsetValue;
                            }
                            else
                                mChangeValue = 0;
                            // Picks the wear entry for slot j in the same way as the geometry
                            // entry.
                            m_Value = 0;
                            switch (j)
                            {
                                case 1:
                                    m_Value = mNewValueY1;
                                    break;
                                case 2:
                                    m_Value = mNewValueZ1;
                                    break;
                                default:
                                    m_Value = mNewValueX1;
                                    break;
                            }
                            // Halved by the same divider as geometry before conversion.
                            mNewRelValue = InchDetCalculatorOut(m_Value / mDiamDivider, ChannelIndex, true);

                            // The limit is checked on the halved total but reported in entered
                            // units: LimitWearMax 0.5 on a diameter axis shows +/-1. Axes already
                            // handled in this loop keep their new values if this throws.
                            if ((mChangeValue + mNewRelValue > LimitWearMax) || (mChangeValue + mNewRelValue < LimitWearMin))
                            {
                                throw new ApplicationException(COffset_Language.TooLargeWear + " (+/-" + (LimitWearMax * mDiamDivider).ToString().Replace(",", ".") + ")");
                            }
                            if (SetWear(lCh, CellNrWear, j, mNewRelValue + mChangeValue) != VELRETOR_RES_NO_ERROR)
                            {
                                CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 25 I:" + CellNrWear + " ch:" + lCh + " Ax:" + j);
                            }
                            iRC = GetWear(lCh, CellNrWear, j, ref WoffUndoValManual.NewOffsetValue);
                            if (iRC != VELRETOR_RES_NO_ERROR)
                            {
                                WoffUndoValManual.NewOffsetValue = 0.0d;
                                CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 23 I:" + CellNrWear + " ch:" + lCh + " Ax:" + j);
                            }
                            WoffUndoValManual.ChannelIndex = lCh;
                            WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                            WoffUndoValManual.OffsetNumber = CellNrWear;
                            WoffUndoValManual.LocalAxisNumber = j;
                            WoffUndoValManual.Type = COffset.UndoType.TurnIWear;
                            if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                            {
                                if (!m_MillPlusTurn || (j != 2))
                                {
                                    COffset.WoffToUndoList(WoffUndoValManual);
                                    string sOldNewString = "N" + (CellNrWear + 1).ToString().PadLeft(3, '0') + " " + msName + COffset_Language.wear + " =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                                    if (bInch[j * 2 + 1])
                                    {
                                        if (j == 0)
                                            sOldNewString += " (" + textXwear.Text + ")";
                                        if (j == 1)
                                            sOldNewString += " (" + textYwear.Text + ")";
                                        if (j == 2)
                                            sOldNewString += " (" + textZwear.Text + ")";
                                    }
                                    CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                                }
                            }
                        }
                    }
                    //2. Diameter geometry offset is specific value
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Radius geometry through ToolCompTurn, flag 6. mNewRgeoT was already divided
                    // by dDiamD when it was parsed.
                    iRC = ToolCompTurn.GetRGeom(lCh, CellNrGeom, ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 27 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    if (bInch[6])
                    {
                        mChangeValue = WoffUndoValManual.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut((mNewRgeoT), ChannelIndex, true);
                    int m_RetVal;
                    m_RetVal = ToolCompTurn.SetRGeom(lCh, CellNrGeom, mNewRelValue + mChangeValue);
                    // mNewRgeoT now holds the written total. The width, length and ExtraD values
                    // derived from it were computed earlier from the typed value.
                    mNewRgeoT = mNewRelValue + mChangeValue;
                    if (m_RetVal != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 29 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = ToolCompTurn.GetRGeom(lCh, CellNrGeom, ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 27 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnIRGeom;
                    // Changes to radius, radius wear, Q and comment are recorded only outside
                    // mill+turn mode. In that mode the mill path recorded its D, Q and comment
                    // entries from the same turn text and combo.
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        if (!m_MillPlusTurn)
                        {
                            COffset.WoffToUndoList(WoffUndoValManual);
                            string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Rg =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                            if (bInch[6]) sOldNewString += " (" + textRgeoT.Text + ")";
                            CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                        }
                    }
                    //3. Diameter wear offset is specific value
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Radius wear goes to CellNrWear and is limit-checked on the total, like the
                    // axis wear.
                    iRC = ToolCompTurn.GetRWear(lCh, CellNrWear, ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 31 I:" + CellNrWear + " ch:" + lCh);
                    }
                    if (bInch[7])
                    {
                        mChangeValue = WoffUndoValManual.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut((mNewRwearT), ChannelIndex, true);

                    if ((mChangeValue + mNewRelValue > LimitWearMax) || (mChangeValue + mNewRelValue < LimitWearMin))
                    {
                        throw new ApplicationException(COffset_Language.TooLargeWear + " (+/-" + LimitWearMax.ToString().Replace(",", ".") + ")");
                    }

                    // The code is kept in m_RetVal1 so mNewRwearT can take the written total
                    // before the error check.
                    int m_RetVal1 = ToolCompTurn.SetRWear(lCh, CellNrWear, mNewRelValue + mChangeValue);
                    mNewRwearT = mNewRelValue + mChangeValue;
                    if (m_RetVal1 != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 33 I:" + CellNrWear + " ch:" + lCh);
                    }
                    iRC = ToolCompTurn.GetRWear(lCh, CellNrWear, ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 31 I:" + CellNrWear + " ch:" + lCh);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    WoffUndoValManual.OffsetNumber = CellNrWear;
                    WoffUndoValManual.Type = COffset.UndoType.TurnIRWear;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        if (!m_MillPlusTurn)
                        {
                            COffset.WoffToUndoList(WoffUndoValManual);
                            string sOldNewString = "N" + (CellNrWear + 1).ToString().PadLeft(3, '0') + " Rw =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                            if (bInch[7]) sOldNewString += " (" + textRwearT.Text + ")";
                            CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                        }
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // The Q cell is the geometry cell unless bQvalFromWear selects the wear cell.
                    // The undo record and the log use whichever was chosen.
                    int CellNr;
                    CellNr = CellNrGeom;
                    if (bQvalFromWear)
                        CellNr = CellNrWear;
                    iRC = ToolCompTurn.GetQValue(lCh, CellNr, ref WoffUndoValManual.PlaneNumber);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 35 I:" + CellNr + " ch:" + lCh);
                    }
                    else
                        WoffUndoValManual.OldOffsetValue = WoffUndoValManual.PlaneNumber; 
                    // newQvalue is the comboQT index, or the earlier value when nothing is
                    // selected.
                    if (ToolCompTurn.SetQValue(lCh, CellNr, newQvalue) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 37 I:" + CellNr + " ch:" + lCh);
                    }
                    iRC = ToolCompTurn.GetQValue(lCh, CellNr, ref WoffUndoValManual.PlaneNumber);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 35 I:" + CellNr + " ch:" + lCh);
                    }
                    else
                        WoffUndoValManual.NewOffsetValue = WoffUndoValManual.PlaneNumber;
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    WoffUndoValManual.OffsetNumber = CellNr;
                    WoffUndoValManual.Type = COffset.UndoType.TurnIQ;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        if (!m_MillPlusTurn)
                        {
                            COffset.WoffToUndoList(WoffUndoValManual);
                            string sOldNewString = "N" + (CellNr + 1).ToString().PadLeft(3, '0') + " Q =" + WoffUndoValManual.OldOffsetValue.ToString() + " -> " + WoffUndoValManual.NewOffsetValue.ToString();
                            CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                        }
                    }

                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // The turn comment is always written to the geometry cell.
                    iRC = ToolCompTurn.GetComment(lCh, CellNrGeom, ref WoffUndoValManual.OldCommentValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.OldCommentValue = "";
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 39 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    if (ToolCompTurn.SetComment(lCh, CellNrGeom, newComment) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 40 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = ToolCompTurn.GetComment(lCh, CellNrGeom, ref WoffUndoValManual.NewCommentValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewCommentValue = "";
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 39 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnIComment;
                    if (WoffUndoValManual.OldCommentValue != WoffUndoValManual.NewCommentValue)
                    {
                        if (!m_MillPlusTurn)
                        {
                            COffset.WoffToUndoList(WoffUndoValManual);
                            string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') +" "+ COffset_Language.Comment +" =" + WoffUndoValManual.OldCommentValue + " -> " + WoffUndoValManual.NewCommentValue;
                            CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                        }
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Lathe type: recorded in every mode, unlike the mill type, so in mill+turn
                    // mode this is the only type entry.
                    iRC = GetToolSolidLathe_Type(lCh, CellNrGeom, ref oldType);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 53 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    else
                        WoffUndoValManual.OldOffsetValue = (int)oldType;
                    if (SetToolSolidLathe_Type(lCh, CellNrGeom, newType) != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 54 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    iRC = GetToolSolidLathe_Type(lCh, CellNrGeom, ref oldType);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 53 I:" + CellNrGeom + " ch:" + lCh);
                    }
                    else
                        WoffUndoValManual.NewOffsetValue = (int)oldType;
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnTType;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " type =" + WoffUndoValManual.OldOffsetValue.ToString() + " -> " + WoffUndoValManual.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Direction is read first. A failed read logs Offsetindex 51 with the return
                    // code and counts as 0. A failed read-back leaves NewOffsetValue at 0 from the
                    // reset record.
                    iRC = ToolSolidLathe.GetToolDir(lCh, CellNrGeom, ref soliddDirFound);
                    if (iRC == VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.OldOffsetValue = (int)soliddDirFound;
                    }
                    else
                    {
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 51 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    // soliddDirNew is 0 whenever the direction combo is disabled.
                    iRC = SetToolDir(lCh, CellNrGeom, soliddDirNew);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 52 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = ToolSolidLathe.GetToolDir(lCh, CellNrGeom, ref soliddDirFound);
                    if (iRC == VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = (int)soliddDirFound;
                    }
                    else
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 51 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnTDir;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Dir =" + WoffUndoValManual.OldOffsetValue.ToString() + " -> " + WoffUndoValManual.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + lCh, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Subtype is read through PlaneNumber. OldOffsetValue copies PlaneNumber even
                    // after a failed read, when it still holds the 0 from the reset record.
                    iRC = GetToolTypeSub(lCh, CellNrGeom, ref WoffUndoValManual.PlaneNumber);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 55 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }

                    WoffUndoValManual.OldOffsetValue = WoffUndoValManual.PlaneNumber; 
                    // superT already includes the Groove and Thread shift.
                    iRC = SetToolTypeSub(lCh, CellNrGeom, superT);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 56 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetToolTypeSub(lCh, CellNrGeom, ref WoffUndoValManual.PlaneNumber);
                    if (iRC == VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = WoffUndoValManual.PlaneNumber;
                    }
                    else
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 55 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnTTypeSub;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " TypeSub =" + WoffUndoValManual.OldOffsetValue.ToString() + " -> " + WoffUndoValManual.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }

                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Cut width: mTwidth is the typed width, or the derived width for Turn and
                    // TurnInner subtypes 6 and 21. Flag 10 makes it relative.
                    iRC = GetCutWidth(lCh, CellNrGeom, ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 61 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInch[10]) mChangeValue = WoffUndoValManual.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut((mTwidth), ChannelIndex, true);
                    iRC = SetCutWidth(lCh, CellNrGeom, mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 62 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetCutWidth(lCh, CellNrGeom, ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 61 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnTCWidth;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " C.Width =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Cut length: mNewTlength, which equals the width when the length box was
                    // disabled for Turn or TurnInner.
                    iRC = ToolSolidLathe.GetCutLength(lCh, CellNrGeom, ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 63 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInch[9]) mChangeValue = WoffUndoValManual.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mNewTlength, ChannelIndex, true);
                    iRC = ToolSolidLathe.SetCutLength(lCh, CellNrGeom, mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 64 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = ToolSolidLathe.GetCutLength(lCh, CellNrGeom, ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 63 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnTCLength;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " C.Length =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // The form angle is written without InchDetCalculatorOut: the parsed or
                    // default angle is used as is, plus the stored angle for a relative entry.
                    iRC = GetFormAngle(lCh, CellNrGeom, ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 59 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInch[11]) mChangeValue = WoffUndoValManual.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = mNewTAngle;
                    iRC = SetFormAngle(lCh, CellNrGeom, mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 60 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetFormAngle(lCh, CellNrGeom, ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 59 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnTAngle;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Angle =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Thickness from textThink, flag 8.
                    iRC = GetThickness(lCh, CellNrGeom, ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 65 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInch[8]) mChangeValue = WoffUndoValManual.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mNewThink, ChannelIndex, true);
                    iRC = SetThickness(lCh, CellNrGeom, mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 66 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetThickness(lCh, CellNrGeom, ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 65 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnTThick;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " Think =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // ExtraC, flag 12.
                    iRC = GetLengthExtraC(lCh, CellNrGeom, ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 67 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInch[12]) mChangeValue = WoffUndoValManual.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(extraC, ChannelIndex, true);
                    iRC = SetLengthExtraC(lCh, CellNrGeom, mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 68 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLengthExtraC(lCh, CellNrGeom, ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 67 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnTExtraC;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " ExtraC =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // ExtraD: 0 when its box is disabled, and the divided radius plus wear for
                    // Parting.
                    iRC = GetLengthExtraD(lCh, CellNrGeom, ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 69 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInch[13]) mChangeValue = WoffUndoValManual.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(extraD, ChannelIndex, true);
                    iRC = SetLengthExtraD(lCh, CellNrGeom, mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 70 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLengthExtraD(lCh, CellNrGeom, ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 69 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnTExtraD;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " ExtraD =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // ExtraE, flag 14, 0 when its box is disabled. Its change line is labelled
                    // AngleB.
                    iRC = GetLengthExtraE(lCh, CellNrGeom, ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 71 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInch[14]) mChangeValue = WoffUndoValManual.OldOffsetValue; else mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(extraE, ChannelIndex, true);
                    iRC = SetLengthExtraE(lCh, CellNrGeom, mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 72 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLengthExtraE(lCh, CellNrGeom, ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 71 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnTExtraE;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " AngleB =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Holder type, compared and logged as an int. A failed read counts as enum
                    // value 0 for the old value, and likewise for the read-back.
                    iRC = GetLatheType(lCh, CellNrGeom, ref lathehTypeTfound);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 101 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        lathehTypeTfound = (ToolHolderLathe.eToolHolder)0;
                    }
                    // PlaneNumber is only a carrier here; the comparison uses OldOffsetValue and
                    // NewOffsetValue.
                    WoffUndoValManual.PlaneNumber = (int)lathehTypeTfound;
                    WoffUndoValManual.OldOffsetValue = WoffUndoValManual.PlaneNumber;
                    iRC = SetLatheType(lCh, CellNrGeom, lathehTypeTnew);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 102 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLatheType(lCh, CellNrGeom, ref lathehTypeTfound);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        lathehTypeTfound = (ToolHolderLathe.eToolHolder)0;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 101 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.NewOffsetValue = (int)lathehTypeTfound;
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnHType;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " HolderType =" + WoffUndoValManual.OldOffsetValue.ToString() + " -> " + WoffUndoValManual.NewOffsetValue.ToString();
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Holder part data items 0 to 9 follow. Each pairs with bInchH at the same
                    // index and with the holder box parsed above for that item, and each uses the
                    // same read, write, read-back and record cycle.
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(0), ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 103 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInchH[0])
                    {
                        mChangeValue = WoffUndoValManual.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mNewHolderHeight, ChannelIndex, true);
                    iRC = SetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(0), mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 104 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(0), ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 103 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnHHeigtht;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " HolderHeight =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Item 1, shaft length, flag bInchH[1].
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(1), ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 105 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInchH[1])
                    {
                        mChangeValue = WoffUndoValManual.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mNewShaftLength, ChannelIndex, true);
                    iRC = SetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(1), mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 106 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(1), ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 105 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnHLength;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " HolderLength =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Item 2, shaft width, flag bInchH[2].
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(2), ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 107 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInchH[2])
                    {
                        mChangeValue = WoffUndoValManual.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mNewShaftWidth, ChannelIndex, true);
                    iRC = SetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(2), mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 108 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(2), ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 107 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnHWidth;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " HolderWidth =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Item 3, arbor length, flag bInchH[3].
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(3), ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 109 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInchH[3])
                    {
                        mChangeValue = WoffUndoValManual.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mNewArborLength, ChannelIndex, true);
                    iRC = SetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(3), mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 110 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(3), ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 109 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnHArbLength;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " HolderArbLength =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Item 4, arbor width, flag bInchH[4].
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(4), ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 111 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInchH[4])
                    {
                        mChangeValue = WoffUndoValManual.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mNewArborWidth, ChannelIndex, true);
                    iRC = SetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(4), mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 112 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(4), ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 111 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnHArbWidth;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " HolderArbWidth =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Item 5, arbor corner length, flag bInchH[5].
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(5), ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 113 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInchH[5])
                    {
                        mChangeValue = WoffUndoValManual.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mNewArborCornLength, ChannelIndex, true);
                    iRC = SetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(5), mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 114 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(5), ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 113 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnHArbChLength;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " HolderArbChLength =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Item 6, arbor corner width, flag bInchH[6].
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(6), ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 115 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInchH[6])
                    {
                        mChangeValue = WoffUndoValManual.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mNewArborCornWidth, ChannelIndex, true);
                    iRC = SetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(6), mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 116 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(6), ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 115 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnHArbChWidth;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " HolderArbChWidth =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Item 7, arbor angle, flag bInchH[7].
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(7), ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 117 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInchH[7])
                    {
                        mChangeValue = WoffUndoValManual.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    // The arbor angle passes false, like the mill tip angle; every other holder
                    // item passes true.
                    mNewRelValue = InchDetCalculatorOut(mNewArborAngle, ChannelIndex, false);
                    iRC = SetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(7), mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 118 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(7), ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 117 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnHArbAngle;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " HolderArbAngle =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Item 8, arbor over length, flag bInchH[8].
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(8), ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 119 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInchH[8])
                    {
                        mChangeValue = WoffUndoValManual.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mNewArborOverLength, ChannelIndex, true);
                    iRC = SetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(8), mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 120 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(8), ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 119 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnHArbOverLength;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " HolderArbOverLength =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    WoffUndoValManual = default(COffset.WoffUndoVal);
                    // Item 9, arbor over width, flag bInchH[9], the last field written.
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(9), ref WoffUndoValManual.OldOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 121 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                        WoffUndoValManual.OldOffsetValue = 0.0d;
                    }
                    if (bInchH[9])
                    {
                        mChangeValue = WoffUndoValManual.OldOffsetValue;
                    }
                    else
                        mChangeValue = 0;
                    mNewRelValue = InchDetCalculatorOut(mNewArborOverWidth, ChannelIndex, true);
                    iRC = SetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(9), mNewRelValue + mChangeValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 122 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    iRC = GetLathePartData(lCh, CellNrGeom, (ToolHolderLathe.eToolHolderPartItem)(9), ref WoffUndoValManual.NewOffsetValue);
                    if (iRC != VELRETOR_RES_NO_ERROR)
                    {
                        WoffUndoValManual.NewOffsetValue = 0.0d;
                        CMessages.SetMsgFromCSharp(0, lDispResult, 902, 0, 0, 0, 0.0d, "Offsetindex 121 I:" + CellNrGeom + " ch:" + lCh + " ret" + iRC);
                    }
                    WoffUndoValManual.ChannelIndex = lCh;
                    WoffUndoValManual.OffsetNumber = CellNrGeom;
                    WoffUndoValManual.Type = COffset.UndoType.TurnHArbOverWidth;
                    WoffUndoValManual.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    if (WoffUndoValManual.OldOffsetValue != WoffUndoValManual.NewOffsetValue)
                    {
                        COffset.WoffToUndoList(WoffUndoValManual);
                        string sOldNewString = "N" + (CellNrGeom + 1).ToString().PadLeft(3, '0') + " HolderArbOverWidth =" + WoffUndoValManual.OldOffsetValue.ToString().Replace(",", ".") + " -> " + WoffUndoValManual.NewOffsetValue.ToString().Replace(",", ".");
                        CMessages.SetMsgFromCSharp(0, lDispResult, 123, lDispResult, 1 + ChannelIndex, 0, 0, sOldNewString);
                    }
                    // The turn tables are switched back on at the end of the turn path.
                    if (Config.NewSaveToFram)
                    {
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNOFF, true);
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNHOLDEROFF, true);
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNSOLIDOFF, true);
                    }
                }
                // Reached only if no step threw. Set calls that failed were only logged, so they
                // still end with true.
                mWriteOffset = true;
            }
            catch (Exception er)
            {
                // Switches the tables back on only if writing had started. The mill and turn
                // offset tables are switched on in every such case. The mill solid table follows
                // only for a mill load, and the turn holder and turn solid tables only when the
                // turn path would run for this load.
                try
                {
                    if ((Config.NewSaveToFram) && (mFoundTable))
                    {
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLOFF, true);
                        Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNOFF, true);
                        if (modMillLoad)
                            Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLSOLIDOFF, true);
                        if (!modMillLoad || COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                        {
                            Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNHOLDEROFF, true);
                            Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNSOLIDOFF, true);
                        }
                    }
                }
                catch
                {
                }
                // The exception text is shown to the user and logged with code 902 for this
                // channel. Both calls are wrapped, so a failure while reporting cannot escape the
                // method.
                try
                {
                    string sHelpErr = er.Message;
                    VELRETORMessageBox.Show(this, "Error:" + sHelpErr);
                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, this.ChannelIndex, 0, 0.0d, "Edit Data: " +
                        sHelpErr);
                }
                catch
                {

                }
            }
            // False after a protection refusal or an exception, true after a full pass.
            return mWriteOffset;
        }

    }
}
