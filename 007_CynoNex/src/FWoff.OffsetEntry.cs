/*
 * Applies values typed into the work offset, tool geometry and tool wear columns of the channel to
 * the offset tables. It also keeps the five position columns aligned in scroll, layout and font.
 * Each enter handler checks the PLC access lock and user permission, maps the local axis to a
 * global one, halves diameter input and converts it for the channel. It then writes the table
 * entry, records an undo entry when the value changed and sends a message with the old and new
 * value. The handlers share tooloffsetnumber, tooloffsetnumberwear, workoffsetnumber, RefAxis, the
 * axLoc fields and formTypeActive. GetActiveFormType sets formTypeActive from the form, the
 * channel type and the G43/G44 group, and exchanges the offsets when it changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AlnoTo;
using AlnoTo.Parameters;
using VELRETORParameters = AlnoTo.Parameters;
using TelmeDor;
using MiriRel;
using CalraDor;

namespace CynoNex
{
    public partial class FWoff : TouchForm
    {
        /// <summary>
        /// Whichever column scrolled is left alone and the other four take its value, so all five
        /// show the same axis rows.
        /// </summary>
        private void PosAbs_EventVScrollValue(int vscrollvalue, object sender, EventArgs e)
        {
            if (sender != PosMach) { PosMach.VScrollValue = vscrollvalue; }
            if (sender != PosAbs) { PosAbs.VScrollValue = vscrollvalue; }
            if (sender != PosWoff) { PosWoff.VScrollValue = vscrollvalue; }
            if (sender != PosToffg) { PosToffg.VScrollValue = vscrollvalue; }
            if (sender != PosToffw) { PosToffw.VScrollValue = vscrollvalue; }
        }
        /// <summary>
        /// PosMach leads the layout. Its row positions and middle lines place PosAbs, and its row
        /// count sets how many rows PosWoff has; PosWoff's own location event then places the tool
        /// columns.
        /// </summary>
        private void PosMach_EventChangeLocation(List<int> Locations, object sender)
        {
            PosAbs.SetControlLocationList(Locations, PosMach.GetMiddleLineList());
            PosWoff.SetControlNumber(Locations.Count);
        }
        private void PosMach_EventFontReSize(Font FontSize, object sender)
        {
            // The font is passed on only once a channel axis list exists and holds at least one
            // channel.
            if (AlnoTo.Channel.Positions.ChannelAxisList != null && AlnoTo.Channel.Positions.ChannelAxisList.Count > 0)
            {
                PosAbs.SetTextFont(FontSize);
            }
        }
        /// <summary>
        /// Input of Geometry offset
        /// </summary>
        private void PosToffg_EventTextBoxEnter(int LocalAxisIndex, double ValueSet, string strValSet, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Access lock 3 blocks geometry edits: the message is shown and nothing is
                // written.
                if (AlnoTo.Common.State.NCAccessProtect[3]) // ToolTabel position COMP G
                {
                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG); return;
                }
                // A tool offset number at or beyond the channel's count is refused with the range
                // shown, for example [0 - 32] for a count of 32.
                if (tooloffsetnumber >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex])     // false configuration
                {
                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.miwoffmix2_2.Replace("!", "")
                        + " [0 - " + COffsetInterface.ToolOffsetOfChannels[ChannelIndex] + "]"); return;
                }

                // check user permissions
                if (!GalveNia.CUser.GetPermissions(this, 2)) { return; }

                int pos = AlnoTo.Channel.Positions.CalGlobalAxisIndex(LocalAxisIndex, ChannelIndex); // from local to global axis index
                int tooloffsetnumberglobal = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tooloffsetnumber, formTypeActive);    // gloable channel offset offset
                // If this tool offset number has no global number, the edit ends without a
                // message.
                if (tooloffsetnumberglobal < 0) { return; }
                int axisorigin = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(LocalAxisIndex, ChannelIndex);    // from local to global axis-servo index
                string axisoriginstr = "xx";
                if (axisorigin > -1){axisoriginstr = Params.Axis[axisorigin].DispName1;}   // DispName1 from Axis for output


                // Motion and RessStore Plc
                int ox = -1;                            // First Index
                int toffindex = tooloffsetnumberglobal;          // Index for Common     
                // With NewSaveToFram the tables are indexed by channel and channel-local number;
                // otherwise ox stays -1 and the global number is used, the same scheme DataReFresh
                // reads with.
                if (Config.NewSaveToFram)
                {
                    toffindex = tooloffsetnumber;
                    ox = ChannelIndex;
                }

                // On a diameter axis the input is halved before storing and marked with Ø in the
                // message, so typing 20 stores 10, logged as (Ø20).
                double displayDiameterFactor = 1;
                if (pos > -1 && AlnoTo.Measure.Axes.AxData[pos].Diam == true)
                {
                    displayDiameterFactor = 2;
                    strValSet = "Ø" + strValSet;    // Diameter
                }

                // edit offset to Undo
                if (formTypeActive == VELRETORParameters.Params.FormTypeEnum.Mill) // mill
                {
                    COffset.WoffUndoVal undoval = new COffset.WoffUndoVal();
                    // With mill-lathe correction, a base X, Y or Z axis that is the reference axis
                    // edits the length geometry, and the other base axes edit turn geometry
                    // component 0, 1 or 2. Any other axis, and every axis without correction,
                    // edits the length geometry.
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        if (LocalAxisIndex == axLocX || LocalAxisIndex == axLocY || LocalAxisIndex == axLocZ)
                        {
                            // refAxis here is the turn component 0/1/2 of the axis, not the
                            // RefAxis field compared below.
                            int refAxis = 0;
                            if (LocalAxisIndex == axLocY) { refAxis = 1; }
                            if (LocalAxisIndex == axLocZ) { refAxis = 2; }

                            if (LocalAxisIndex == RefAxis)
                            {
                                undoval.LocalAxisNumber = LocalAxisIndex;
                                undoval.Type = COffset.UndoType.MillLGeom;
                                undoval.OldOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[ox, toffindex];
                                // The stored value is the input divided by the diameter factor,
                                // then passed through InchDetCalculatorOut for the channel; rotary
                                // axes pass false as the linear flag.
                                COffsetInterface.ToolOffsetMill.LGeom[ox, toffindex] = AlnoTo.Channel.Positions.InchDetCalculatorOut(ValueSet / displayDiameterFactor, ChannelIndex, !(AlnoTo.Measure.Axes.AxData[pos].Rotary == true));
                                // The new value is read back from the table after the write, and
                                // that value goes to the undo entry and the message.
                                undoval.NewOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[ox, toffindex];
                            }
                            else
                            {
                                undoval.Type = COffset.UndoType.TurnIGeom;
                                undoval.LocalAxisNumber = refAxis;
                                undoval.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ox, toffindex, refAxis, true];
                                COffsetInterface.ToolOffsetTurn.Geom[ox, toffindex, refAxis, true] = AlnoTo.Channel.Positions.InchDetCalculatorOut(ValueSet / displayDiameterFactor, ChannelIndex, !(AlnoTo.Measure.Axes.AxData[pos].Rotary == true));
                                undoval.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ox, toffindex, refAxis, true];
                            }
                        }
                        else
                        {
                            undoval.LocalAxisNumber = LocalAxisIndex;
                            undoval.Type = COffset.UndoType.MillLGeom;
                            undoval.OldOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[ox, toffindex];
                            COffsetInterface.ToolOffsetMill.LGeom[ox, toffindex] = AlnoTo.Channel.Positions.InchDetCalculatorOut(ValueSet / displayDiameterFactor, ChannelIndex, !(AlnoTo.Measure.Axes.AxData[pos].Rotary == true));
                            undoval.NewOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[ox, toffindex];
                        }
                    }
                    else
                    {
                        undoval.LocalAxisNumber = LocalAxisIndex;
                        undoval.Type = COffset.UndoType.MillLGeom;
                        undoval.OldOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[ox, toffindex];
                        COffsetInterface.ToolOffsetMill.LGeom[ox, toffindex] = AlnoTo.Channel.Positions.InchDetCalculatorOut(ValueSet / displayDiameterFactor, ChannelIndex, !(AlnoTo.Measure.Axes.AxData[pos].Rotary == true));
                        undoval.NewOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[ox, toffindex];
                    }

                    // Channel, time-stamped text and the channel-local tool number complete the
                    // undo entry; the number is local even when the table was written at the
                    // global index.
                    undoval.ChannelIndex = ChannelIndex;
                    undoval.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    undoval.OffsetNumber = tooloffsetnumber;
                    if (undoval.OldOffsetValue != undoval.NewOffsetValue) { COffset.WoffToUndoList(undoval); } // don't record, when no change

                    // Axis letters appear only with mill-lathe correction; otherwise the text
                    // names just the length offset.
                    string localaxis = "";
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        if (LocalAxisIndex == axLocX) { localaxis = "x "; }
                        if (LocalAxisIndex == axLocY) { localaxis = "y "; }
                        if (LocalAxisIndex == axLocZ) { localaxis = "z "; }
                    }
                    // Example: tool number 4, Z with correction, old 1.5, new 2, input 2 gives
                    // N005 Lz, the geometry text, =1.5 -> 2 (2). Commas become dots, so the log
                    // uses dots in any culture.
                    string Comment = "N" + (tooloffsetnumber + 1).ToString().PadLeft(3, '0') + " L" + localaxis + COffset_Language.geometry + " ="
                        + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval.NewOffsetValue.ToString().Replace(",", ".") + " (" + strValSet + ")";
                    // Mill tool offset edits go out as message 122, lathe edits as 123, work
                    // offset edits as 121 and errors as 902; the channel is passed 1-based.
                    CMessages.SetMsgFromCSharp(0, 9, 122, iMessIndex, 1 + ChannelIndex, 0, 0, Comment);


                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        // With correction, a Z edit is copied to turn geometry component 2, so
                        // that component equals the value just stored, whichever table took the
                        // edit.
                        if (LocalAxisIndex == axLocZ) { COffsetInterface.ToolOffsetTurn.Geom[ox, toffindex, 2, true] = undoval.NewOffsetValue; }
                    }
                }


                // Geometry
                if (formTypeActive == VELRETORParameters.Params.FormTypeEnum.Lathe) // Lathe
                {
                    // The lathe check is separate, not else; since formTypeActive holds one value,
                    // only one branch runs. The turn component comes from the axis type, and types
                    // above 2 become -1.
                    int refAxisPos = GetCorrectionAxis(pos);
                    if (refAxisPos > 2) { refAxisPos = -1; }

                    // edit offset to Undo
                    COffset.WoffUndoVal undoval = new COffset.WoffUndoVal();
                    undoval.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ox, toffindex, refAxisPos, true];
                    COffsetInterface.ToolOffsetTurn.Geom[ox, toffindex, refAxisPos, true] = AlnoTo.Channel.Positions.InchDetCalculatorOut(ValueSet / displayDiameterFactor, ChannelIndex, !(AlnoTo.Measure.Axes.AxData[pos].Rotary == true));
                    undoval.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ox, toffindex, refAxisPos, true];
                    undoval.ChannelIndex = ChannelIndex;
                    undoval.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    undoval.OffsetNumber = tooloffsetnumber;
                    undoval.LocalAxisNumber = refAxisPos;
                    undoval.Type = COffset.UndoType.TurnIGeom;
                    if (undoval.OldOffsetValue != undoval.NewOffsetValue) { COffset.WoffToUndoList(undoval); } // don't record, when no change

                    // When the global axis differs from its origin axis, both display names are
                    // logged: the origin name first, the global one in brackets.
                    if (pos != axisorigin && pos > -1) { axisoriginstr = axisoriginstr + " (" + Params.Axis[pos].DispName1 + ")"; }
                    string comment = "N" + (tooloffsetnumber + 1).ToString().PadLeft(3, '0') + " " + axisoriginstr + COffset_Language.geometry + " ="
                        + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval.NewOffsetValue.ToString().Replace(",", ".") + " (" + strValSet + ")";
                    CMessages.SetMsgFromCSharp(0, 9, 123, iMessIndex, 1 + ChannelIndex, 0, 0, comment);
                }
            }
            catch (Exception memex)
            {
                // Any exception is logged as message 902 with its text prefixed Offs: and shown in
                // a box; table entries written before it stay written.
                string strex = Config.GetMemoryException(memex);
                CMessages.SetMsgFromCSharp(0, 9, 902, iMessIndex, ChannelIndex + 1, 0, 0, "Offs:" + strex);
                VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value + "\r\n" + strex);
            }
        }
        /// <summary>
        /// Open value for Wear offset, like Loc G43.4
        /// </summary>
        private void PosToffw_EventOpenTextBox(int LocalAxisNumber, object sender, EventArgs e)
        {
            // The value menu becomes active and miwoffoe is checked before the mix item for the
            // sending column is checked.
            skeyAllMenu.ActiveMenu = skeyAllMenu.MenuValue;
            // Each Checked change sits in its own try, so a failing item does not stop the others.
            try { miwoffoe.Checked = true; }
            catch { }
            try { miwoffmix1.Checked = false; }
            catch { }
            try { miwoffmix2.Checked = false; }
            catch { }
            try { miwoffmix3.Checked = false; }
            catch { }
            try
            {
                // The work offset column checks miwoffmix1. On platforms other than CE, the
                // sub-items are copied out and cleared, the item is checked, and the sub-items are
                // re-added in the same order.
                if (sender == PosWoff)
                {
                    if (Config.GetPlatformCE) // .Net1 not possible
                    { miwoffmix1.Checked = true; }
                    else
                    {
                        MenuItem[] em = new MenuItem[miwoffmix1.MenuItems.Count];
                        miwoffmix1.MenuItems.CopyTo(em, 0);
                        miwoffmix1.MenuItems.Clear();
                        miwoffmix1.Checked = true;
                        if (em.Length > 0) { for (int i = 0; i < em.Length; i++) { miwoffmix1.MenuItems.Add(em[i]); } }
                    }
                }
            }
            catch { }
            try
            {
                // The geometry column checks miwoffmix2 directly.
                if (sender == PosToffg)
                {
                    miwoffmix2.Checked = true;
                }
            }
            catch { }
            try
            {
                // The wear column treats miwoffmix3 as miwoffmix1 is treated above.
                if (sender == PosToffw)
                {
                    if (Config.GetPlatformCE) // .Net1 not possible
                    { miwoffmix3.Checked = true; }
                    else
                    {
                        MenuItem[] em = new MenuItem[miwoffmix3.MenuItems.Count];
                        miwoffmix3.MenuItems.CopyTo(em, 0);
                        miwoffmix3.MenuItems.Clear();
                        miwoffmix3.Checked = true;
                        if (em.Length > 0) { for (int i = 0; i < em.Length; i++) { miwoffmix3.MenuItems.Add(em[i]); } }
                    }
                }
            }
            catch { }

            // The three mix items get their _1 texts whichever column sent the event.
            miwoffmix1.Text = COffset_Language.miwoffmix1_1;
            miwoffmix2.Text = COffset_Language.miwoffmix2_1;
            miwoffmix3.Text = COffset_Language.miwoffmix3_1;

            // Softkey texts are refreshed only when a softkey form exists and this form is active.
            if (softkeyForm != null && Activ == true)    // for active form only
            { softkeyForm.softkey.ChangeText(); }
        }

        /// <summary>
        /// Input of wear offset
        /// </summary>
        private void PosToffw_EventTextBoxEnter(int LocalAxisIndex, double ValueSet, string strValSet, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Access lock 4 blocks wear edits.
                if (AlnoTo.Common.State.NCAccessProtect[4]) // ToolTabel position COMP W
                {
                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW); return;
                }

                // check user permissions
                if (!GalveNia.CUser.GetPermissions(this, 2)) { return; }

                int pos = AlnoTo.Channel.Positions.CalGlobalAxisIndex(LocalAxisIndex, ChannelIndex); // from local to global axis index
                int axisorigin = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(LocalAxisIndex, ChannelIndex);    // from local to global axis-servo index
                string axisoriginstr = "xx";
                if (axisorigin > -1) { axisoriginstr = Params.Axis[axisorigin].DispName1; }   // DispName1 from Axis for output


                int tooloffsetnumberglobal = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tooloffsetnumber, formTypeActive);

                double displayDiameterFactor = 1;
                if (pos > -1 && AlnoTo.Measure.Axes.AxData[pos].Diam == true)
                {
                    displayDiameterFactor = 2;
                    strValSet = "Ø" + strValSet;    // Diameter
                }

                // The converted value is computed before the range check, so the limits are
                // compared against the value that would be stored.
                double MachineValue = AlnoTo.Channel.Positions.InchDetCalculatorOut(ValueSet / displayDiameterFactor, ChannelIndex, !(AlnoTo.Measure.Axes.AxData[pos].Rotary == true));
                double unitFactor = 1;
                // Inch channels scale the wear limits by 0.0393700787..., which is 1/25.4; a limit
                // of 0.5 then allows at most about 0.0197.
                if (Params.Channel[ChannelIndex].Inch == true) { unitFactor = 0.03937007874015748; }
                // An out-of-range value sets e.Cancel and returns with no message and no write.
                if (MachineValue > LimitWearMax * unitFactor || MachineValue < LimitWearMin * unitFactor) { e.Cancel = true; return; }


                // Motion and RessStore Plc
                int ox = -1;                            // First Index
                int toffindex = tooloffsetnumberglobal;          // Index for Common     
                if (Config.NewSaveToFram)
                {
                    toffindex = tooloffsetnumber;
                    ox = ChannelIndex;
                }
                // edit offset to Undo
                if (formTypeActive == VELRETORParameters.Params.FormTypeEnum.Mill)
                {
                    // The mill check uses the tool offset number; the lathe check below uses the
                    // separate wear number.
                    if (tooloffsetnumber >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex])     // false configuration
                    {
                        VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.miwoffmix2_2.Replace("!", "")
                            + " [0 - " + COffsetInterface.ToolOffsetOfChannels[ChannelIndex] + "]"); return;
                    }

                    if (tooloffsetnumberglobal < 0) { return; }

                    COffset.WoffUndoVal undoval = new COffset.WoffUndoVal();

                    // The table is chosen as for geometry: length wear for the reference axis and
                    // for axes without correction, turn wear component 0/1/2 for the other base
                    // axes.
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        if (LocalAxisIndex == axLocX || LocalAxisIndex == axLocY || LocalAxisIndex == axLocZ)
                        {
                            int refAxis = 0;
                            if (LocalAxisIndex == axLocY) { refAxis = 1; }
                            if (LocalAxisIndex == axLocZ) { refAxis = 2; }

                            if (LocalAxisIndex == RefAxis)
                            {
                                undoval.LocalAxisNumber = LocalAxisIndex;
                                undoval.Type = COffset.UndoType.MillLWear;
                                undoval.OldOffsetValue = COffsetInterface.ToolOffsetMill.LWear[ox, toffindex];
                                COffsetInterface.ToolOffsetMill.LWear[ox, toffindex] = MachineValue;
                                undoval.NewOffsetValue = COffsetInterface.ToolOffsetMill.LWear[ox, toffindex];
                            }
                            else
                            {
                                undoval.LocalAxisNumber = refAxis;
                                undoval.Type = COffset.UndoType.TurnIWear;
                                undoval.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ox, toffindex, refAxis, true];
                                COffsetInterface.ToolOffsetTurn.Wear[ox, toffindex, refAxis, true] = MachineValue;
                                undoval.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ox, toffindex, refAxis, true];
                            }
                        }
                        else
                        {
                            undoval.LocalAxisNumber = LocalAxisIndex;
                            undoval.Type = COffset.UndoType.MillLWear;
                            undoval.OldOffsetValue = COffsetInterface.ToolOffsetMill.LWear[ox, toffindex];
                            COffsetInterface.ToolOffsetMill.LWear[ox, toffindex] = MachineValue;
                            undoval.NewOffsetValue = COffsetInterface.ToolOffsetMill.LWear[ox, toffindex];
                        }
                    }
                    else
                    {
                        undoval.LocalAxisNumber = LocalAxisIndex;
                        undoval.Type = COffset.UndoType.MillLWear;
                        undoval.OldOffsetValue = COffsetInterface.ToolOffsetMill.LWear[ox, toffindex];
                        COffsetInterface.ToolOffsetMill.LWear[ox, toffindex] = MachineValue;
                        undoval.NewOffsetValue = COffsetInterface.ToolOffsetMill.LWear[ox, toffindex];
                    }

                    undoval.ChannelIndex = ChannelIndex;
                    undoval.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                    undoval.OffsetNumber = tooloffsetnumber;
                    if (undoval.OldOffsetValue != undoval.NewOffsetValue) { COffset.WoffToUndoList(undoval); } // don't record, when no change

                    string localaxis = "";
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        if (LocalAxisIndex == axLocX) { localaxis = "x "; }
                        if (LocalAxisIndex == axLocY) { localaxis = "y "; }
                        if (LocalAxisIndex == axLocZ) { localaxis = "z "; }
                    }
                    // Same text as for geometry but with the wear word, e.g. N005 Lx, the wear
                    // text, =0 -> 0.01 (0.01).
                    string Comment = "N" + (tooloffsetnumber + 1).ToString().PadLeft(3, '0') + " L" + localaxis + COffset_Language.wear + " ="
                        + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval.NewOffsetValue.ToString().Replace(",", ".") + " (" + strValSet + ")";
                    CMessages.SetMsgFromCSharp(0, 9, 122, iMessIndex, ChannelIndex + 1, 0, 0, Comment);


                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        // Z wear is mirrored into turn wear component 2, as for geometry.
                        if (LocalAxisIndex == axLocZ) { COffsetInterface.ToolOffsetTurn.Wear[ox, toffindex, 2, true] = undoval.NewOffsetValue; }
                    }
                }




                // wear
                if (formTypeActive == VELRETORParameters.Params.FormTypeEnum.Lathe)
                {
                    if (tooloffsetnumberwear >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex])     // false configuration
                    {
                        VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.miwoffmix2_2.Replace("!", "")
                            + " [0 - " + COffsetInterface.ToolOffsetOfChannels[ChannelIndex] + "]"); return;
                    }
                    // Lathe wear uses tooloffsetnumberwear, so its global number and table index
                    // are computed again; ox keeps the channel chosen above.
                    tooloffsetnumberglobal = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tooloffsetnumberwear, formTypeActive);
                    if (tooloffsetnumberglobal < 0) { return; }

                    if (Config.NewSaveToFram) { toffindex = tooloffsetnumberwear; }
                    else { toffindex = tooloffsetnumberglobal; }


                    int refAxisPos = GetCorrectionAxis(pos);
                    // Types above 2 become -1, as for geometry.
                    if (refAxisPos > 2) { refAxisPos = -1; }

                    // edit offset to Undo
                    COffset.WoffUndoVal undoval = new COffset.WoffUndoVal();
                    undoval.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ox, toffindex, refAxisPos, true];
                    COffsetInterface.ToolOffsetTurn.Wear[ox, toffindex, refAxisPos, true] = MachineValue;
                    undoval.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ox, toffindex, refAxisPos, true];
                    undoval.ChannelIndex = ChannelIndex;
                    undoval.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                    // The undo entry and message carry the wear number, not tooloffsetnumber.
                    undoval.OffsetNumber = tooloffsetnumberwear;
                    undoval.LocalAxisNumber = refAxisPos;
                    undoval.Type = COffset.UndoType.TurnIWear;
                    if (undoval.OldOffsetValue != undoval.NewOffsetValue) { COffset.WoffToUndoList(undoval); } // don't record, when no change

                    if (pos != axisorigin && pos > -1) { axisoriginstr = axisoriginstr + " (" + Params.Axis[pos].DispName1 + ")"; }
                    string comment = "N" + (tooloffsetnumberwear + 1).ToString().PadLeft(3, '0') + " " + axisoriginstr + COffset_Language.wear + " ="
                        + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval.NewOffsetValue.ToString().Replace(",", ".") + " (" + strValSet + ")";
                    CMessages.SetMsgFromCSharp(0, 9, 123, iMessIndex, ChannelIndex + 1, 0, 0, comment);
                }
            }
            catch (Exception memex)
            {
                string strex = Config.GetMemoryException(memex);
                CMessages.SetMsgFromCSharp(0, 9, 902, iMessIndex, ChannelIndex + 1, 0, 0, "Offs:" + strex);
                VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value + "\r\n" + strex);
            }
        }
        void PosWoff_EventChangeLocation(List<int> Locations, object sender)
        {
            // PosWoff's row positions and middle lines place both tool offset columns, which keeps
            // them on the same rows as the work offsets.
            PosToffg.SetControlLocationList(Locations, PosWoff.GetMiddleLineList());
            PosToffw.SetControlLocationList(Locations, PosWoff.GetMiddleLineList());
        }
        void PosWoff_EventFontReSize(Font FontSize, object sender)
        {
            if (AlnoTo.Channel.Positions.ChannelAxisList != null && AlnoTo.Channel.Positions.ChannelAxisList.Count > 0)
            {
                PosToffg.SetTextFont(FontSize);
                PosToffw.SetTextFont(FontSize);
                // Font for labels for R-Offset
                posRGeo.Font = new Font(FontSize.Name, FontSize.Size, fontstyleNr);
                // posRGeo's font, built from the column font's name and size with fontstyleNr, is
                // shared by posRWear and labelR.
                posRWear.Font = posRGeo.Font;
                labelR.Font = posRGeo.Font;
                // labelR sits one row under LGeom and reaches to the left edge of the geometry
                // text box; posRGeo fills the rest of LGeom's width.
                labelR.Bounds = new Rectangle(LGeom.Left + initleft, LGeom.Top + LGeom.Height, PosToffg.TextBoxSize.Left - initleft, LGeom.Height);
                posRGeo.Bounds = new Rectangle(labelR.Left + labelR.Width, LGeom.Top + LGeom.Height, LGeom.Width - initleft - labelR.Width, LGeom.Height);
                //left as LFlat
                PosToffw.InitLeft = labelR.Width / 2;
                // The wear column is indented by half the label width, and posRWear is placed at
                // that indent from LWear.
                posRWear.Left = LWear.Left + PosToffw.InitLeft;
            }
        }
        private void PosWoff_EventTextBoxEnter(int LocalAxisIndex, double ValueSet, string strValSet, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                int pos = AlnoTo.Channel.Positions.CalGlobalAxisIndex(LocalAxisIndex, ChannelIndex); // from local to global axis index
                // An axis with no global index ends the edit.
                if (pos == -1 || workoffsetnumber < -1) { return; }

                int axisorigin = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(LocalAxisIndex, ChannelIndex);    // from local to global axis-servo index
                string axisoriginstr = "xx";
                if (axisorigin > -1){axisoriginstr = Params.Axis[axisorigin].DispName1;}   // DispName1 from Axis for output
   
                // Access lock 2 blocks work offset edits; here the lock is checked after the axis
                // lookup, unlike in the tool offset handlers.
                if (AlnoTo.Common.State.NCAccessProtect[2]) // WorkOffset position
                {
                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc02_WOFFS); return;
                }

                // check user permissions
                if (!GalveNia.CUser.GetPermissions(this, 2)) { return; }

                double displayDiameterFactor = 1;
                if (pos > -1 && AlnoTo.Measure.Axes.AxData[pos].Diam == true)
                {
                    displayDiameterFactor = 2;
                    strValSet = "Ø" + strValSet;    // Diameter
                }

                // edit offset to Undo
                COffset.WoffUndoVal undoval = new COffset.WoffUndoVal();
                // The work offset table is indexed by work offset number and global axis, with no
                // channel index; the undo entry keeps the local axis.
                undoval.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, pos];
                COffsetInterface.WorkOffset.Offset[workoffsetnumber, pos] = AlnoTo.Channel.Positions.InchDetCalculatorOut(ValueSet / displayDiameterFactor, ChannelIndex, !(AlnoTo.Measure.Axes.AxData[pos].Rotary == true));
                undoval.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, pos];
                undoval.ChannelIndex = ChannelIndex;
                undoval.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffEdit;
                undoval.OffsetNumber = workoffsetnumber;
                undoval.LocalAxisNumber = LocalAxisIndex;
                undoval.Type = COffset.UndoType.Woffoffset;
                if (undoval.OldOffsetValue != undoval.NewOffsetValue) { COffset.WoffToUndoList(undoval); } // don't record, when no change





                // Numbers 0-5 log as G54-G59, e.g. 2 gives G56. Numbers 6 to nrSubWork+5 log as
                // G54.1 P, e.g. 6 gives G54.1 P01. Higher numbers log as G54.2 P, e.g. with
                // nrSubWork 48, 55 gives G54.2 P02.
                string comment = "G";
                if (workoffsetnumber < 6)
                { comment = comment + (54 + workoffsetnumber).ToString().PadLeft(2, '0') + " "; }
                else if (workoffsetnumber > nrSubWork + 5)
                { comment = comment + "54.2 P" + (workoffsetnumber - nrSubWork - 5).ToString().PadLeft(2, '0') + " "; }
                else
                { comment = comment + "54.1 P" + (workoffsetnumber - 5).ToString().PadLeft(2, '0') + " "; }

                if (pos != axisorigin && pos > -1) { axisoriginstr = axisoriginstr + " (" + Params.Axis[pos].DispName1 + ")"; }
                comment = comment + axisoriginstr + " ="
                    + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval.NewOffsetValue.ToString().Replace(",", ".") + " (" + strValSet + ")";

                // Work offset edits are logged as message 121.
                CMessages.SetMsgFromCSharp(0, 9, 121, iMessIndex, 1 + ChannelIndex, 0, 0, comment);
            }
            catch (Exception memex)
            {
                string strex = Config.GetMemoryException(memex);
                CMessages.SetMsgFromCSharp(0, 9, 902, iMessIndex, ChannelIndex + 1, 0, 0, "Offs:" + strex);
                VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value + "\r\n" + strex);
            }
        }




        /// <summary>
        /// Read from PLC the active G-Group (G43, G44) to determi if Mill or Lathe
        /// </summary>
        private void GetActiveFormType(int gcodevalue)
        {
            // The previous mode is kept to decide at the end whether the offsets must be
            // exchanged.
            VELRETORParameters.Params.FormTypeEnum oldFormTypeActive = formTypeActive;

            // The form's own type wins; None falls back to the channel's configured type.
            formTypeActive = this.FormType;
            if (formTypeActive == VELRETORParameters.Params.FormTypeEnum.None) // evaluate it form Channelkonfiguration
            { formTypeActive = Params.Channel[ChannelIndex].Type; }

            // A negative value means no G code was passed, so this channel's modal value of group
            // 8 is read.
            if (gcodevalue < 0) // not set
            { gcodevalue = AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 8]; } // 8: G43, G44

            if (formTypeActive == VELRETORParameters.Params.FormTypeEnum.Mill)
            { /* all right */ }
            else if (formTypeActive == VELRETORParameters.Params.FormTypeEnum.Lathe)
            {
                // A lathe channel with 43 or 44 active is treated as a mill; a mill stays a mill
                // whatever the code.
                if (gcodevalue == 43 || gcodevalue == 44) // 43, 44, 43.2, 44.2
                { formTypeActive = VELRETORParameters.Params.FormTypeEnum.Mill; }
            }
            // GetMillLatheExchange runs only when the mode changed, e.g. from lathe to mill after
            // G43.
            if (formTypeActive != oldFormTypeActive)
            { GetMillLatheExchange(); }
        }
    }
}
