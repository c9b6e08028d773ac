/*
 * Shows the work-offset and tool-compensation undo or redo history in a single shared pop-up list
 * form and applies the entries the operator picks. WoffUndoRedoListShow fills the list from
 * WoffUndoList or WoffRedoList, one row per entry. It stores "Undo" or "Redo" in the form's
 * Comment, which UndoRedoCommand later reads to choose both the list and the direction. The form
 * is a static instance, built and wired by fwoffundoredo_Call and reused until disposed. Its
 * activation, menu command and Return-key handlers all end in UndoRedoCommand, which checks the
 * PLC access-protection flags per entry before handing each one to WoffDataUndoRedo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using MiriRel;
using GalveNia;
using AlnoTo;
using AlnoTo.Common;
using AlnoTo.Parameters;

namespace CynoNex {
    public static partial class COffset {

        /// <summary>
        /// Opens the undo history (Undo true) or the redo history for channel chInd; a negative
        /// chInd lists the entries of every channel. Without permission level 2 the call does
        /// nothing.
        /// </summary>
        public static void WoffUndoRedoListShow(VELRETORFormPanel sender, int chInd, bool Undo) {
            if (!CUser.GetPermissions(sender, 2))
                return;

            List<WoffUndoVal> woffun;
            // Both lists are requested for the channel before either is read, so the same call
            // order holds for undo and redo.
            CallUndoList(chInd);
            CallRedoList(chInd);
            // woffun only aliases the chosen list; the rows below are read from it, not copied.
            if (Undo)
                woffun = COffset.WoffUndoList;
            else
                woffun = COffset.WoffRedoList;
            // The emptiness test counts the whole list, not the channel-filtered rows, so with a
            // channel given the form can open with no rows in it.
            if (woffun.Count > 0) {
                // The form is reused across calls; a new one is built only when none exists yet or
                // the previous one was disposed.
                if (fwoffundoredo == null || fwoffundoredo.DisposedForm) {
                    fwoffundoredo_Call();
                }
                fwoffundoredo_SetMenu(sender);

                // Comment gets a fixed, untranslated word because UndoRedoCommand compares it with
                // "Undo" and "Redo" to pick the list; only mifirst and the title carry translated
                // text.
                if (Undo)
                    fwoffundoredo.Comment = "Undo";
                else
                    fwoffundoredo.Comment = "Redo";

                // Rows from an earlier showing are dropped so the list mirrors the current
                // history.
                fwoffundoredo.ListView1.Items.Clear();

                // Rows keep the list's order, so the first row is the first entry of the chosen
                // list.
                for (int i = 0; i < woffun.Count; i++) {
                    // Column 0 holds i + 1, the 1-based position in the full list, even when rows
                    // of other channels are skipped; UndoRedoCommand turns this number back into
                    // the list index.
                    if (chInd < 0 || woffun[i].ChannelIndex == chInd) {
                        string[] valus = new string[7];
                        valus[0] = (i + 1).ToString();
                        valus[1] = (woffun[i].ChannelIndex + 1).ToString();
                        // Work-offset entries (offset value, rotation, comment) name the offset in
                        // G-code form in column 2; every other type is a compensation entry
                        // handled in the else branch.
                        if (woffun[i].Type == UndoType.Woffoffset || woffun[i].Type == UndoType.WoffRotate || woffun[i].Type == UndoType.WoffComment) {
                            // Offset numbers 0 to 5 give G54 to G59, e.g. 2 gives "G56".
                            if (woffun[i].OffsetNumber < 6) {
                                // Negative offset numbers are the special offsets: -3 is G92, -2
                                // G52, -4 the handwheel offset, and any other negative number the
                                // common offset.
                                if (woffun[i].OffsetNumber < 0) {
                                    if (woffun[i].OffsetNumber == -3)
                                        valus[2] = "G92";
                                    else if (woffun[i].OffsetNumber == -2)
                                        valus[2] = "G52";
                                    else if (woffun[i].OffsetNumber == -4)
                                        valus[2] = COffset_Language.Offset_handwheel;
                                    else
                                        valus[2] = COffset_Language.Offset_common;
                                } else
                                    valus[2] = "G" + (woffun[i].OffsetNumber + 54).ToString();
                            } else {
                                // Numbers above 5 are the extra offsets: up to nrSubWork + 5 they
                                // count as G54.1 P, beyond that as G54.2 P, each from 1 with two
                                // digits. With nrSubWork 48, number 6 gives "G54.1 P01", 53 gives
                                // "G54.1 P48" and 54 gives "G54.2 P01".
                                if (woffun[i].OffsetNumber > (nrSubWork + 5))
                                    valus[2] = "G54.2 P" + (woffun[i].OffsetNumber - nrSubWork - 5).ToString().PadLeft(2, '0');
                                else
                                    valus[2] = "G54.1 P" + (woffun[i].OffsetNumber - 5).ToString().PadLeft(2, '0');
                            }

                            if (woffun[i].Type == UndoType.Woffoffset) {
                                // LocalAxisNumber is channel-local, so it is mapped to the global
                                // axis index before the axis display name is looked up.
                                int axnr = AlnoTo.Channel.Positions.CalGlobalAxisIndex(woffun[i].LocalAxisNumber, woffun[i].ChannelIndex);
                                valus[3] = Params.Axis[axnr].DispName1; 
                            }
                            // Rotation entries name the plane as G17 plus PlaneNumber: 0 gives
                            // G17, 1 G18, 2 G19.
                            if (woffun[i].Type == UndoType.WoffRotate)
                                valus[3] = "G" + (woffun[i].PlaneNumber + 17).ToString();
                            if (woffun[i].Type == UndoType.WoffComment)
                                valus[3] = COffset_Language.Comment;
                        } else {
                            // Stored numbers are zero-based here, so an entry with OffsetNumber 0
                            // shows as "N1".
                            valus[2] = "N" + (woffun[i].OffsetNumber + 1).ToString();    // Нумерация компенсаций G4x всегда с единицы, и в word_value это учтено.
                            // Each undo type appears in at most one of the chains that follow, so
                            // column 3 is set once per row; a type none of them lists leaves
                            // column 3 null.
                            if (woffun[i].Type == UndoType.MillLGeom)
                                valus[3] = "L " + COffset_Language.geometry;
                            else if (woffun[i].Type == UndoType.MillLWear)
                                valus[3] = "L " + COffset_Language.wear;
                            else if (woffun[i].Type == UndoType.MillRGeom)
                                valus[3] = "R " + COffset_Language.geometry;
                            else if (woffun[i].Type == UndoType.MillRWear)
                                valus[3] = "R " + COffset_Language.wear;
                            else if (woffun[i].Type == UndoType.MillQ)
                                valus[3] = COffset_Language.Q_value;
                            else if (woffun[i].Type == UndoType.MillComment)
                                valus[3] = COffset_Language.Comment;
                            else if (woffun[i].Type == UndoType.MillType)
                                valus[3] = COffset_Language.WindowPhaseNType;
                            else if (woffun[i].Type == UndoType.MillCornerRgeo)
                                valus[3] = COffset_Language.MillCornerR + " " + COffset_Language.geometry;
                            else if (woffun[i].Type == UndoType.MillCornerRwear)
                                valus[3] = COffset_Language.MillCornerR + " " + COffset_Language.wear;
                            else if (woffun[i].Type == UndoType.MillAngle)
                                valus[3] = COffset_Language.PhaseAngle;
                            else if (woffun[i].Type == UndoType.MillCutLength)
                                valus[3] = COffset_Language.MillCutLength;
                            else if (woffun[i].Type == UndoType.MillCutEdge)
                                valus[3] = COffset_Language.MillNrTeeth;
                            else if (woffun[i].Type == UndoType.MillShankDia)
                                valus[3] = COffset_Language.MillShank.Replace("!", "");

                            if (woffun[i].Type == UndoType.TurnIGeom || woffun[i].Type == UndoType.TurnIWear || 
                                woffun[i].Type == UndoType.TurnIIGeom || woffun[i].Type == UndoType.TurnIIWear) {
                                // When no lathe axis is found the index is -1 and the label
                                // becomes the geometry or wear word with a leading space.
                                int index = CalLatheGlobalAxisIndex(woffun[i].LocalAxisNumber, woffun[i].ChannelIndex);                                
                                string axisName = "";
                                if (index > -1)
                                    axisName = Params.Axis[index].DispName1;
                                
                                if (woffun[i].Type == UndoType.TurnIGeom)
                                    valus[3] = axisName + " " + COffset_Language.geometry;
                                if (woffun[i].Type == UndoType.TurnIWear)
                                    valus[3] = axisName + " " + COffset_Language.wear;
                                if (woffun[i].Type == UndoType.TurnIIGeom)
                                    valus[3] = axisName + " " + COffset_Language.geometry;
                                if (woffun[i].Type == UndoType.TurnIIWear)
                                    valus[3] = axisName + " " + COffset_Language.wear;
                            }
                            if (woffun[i].Type == UndoType.TurnTType) 
                                valus[3] = COffset_Language.WindowPhaseNType;
                            else if (woffun[i].Type == UndoType.TurnIRGeom) 
                                valus[3] = "R " + COffset_Language.geometry;
                            else if (woffun[i].Type == UndoType.TurnIRWear) 
                                valus[3] = "R " + COffset_Language.wear;
                            else if (woffun[i].Type == UndoType.TurnIQ) 
                                valus[3] = COffset_Language.Q_value;
                            else if (woffun[i].Type == UndoType.TurnIComment) 
                                valus[3] = COffset_Language.Comment;

                            if (woffun[i].Type == UndoType.TurnIIRGeom) 
                                valus[3] = "R " + COffset_Language.geometry;
                            else if (woffun[i].Type == UndoType.TurnIIRWear) 
                                valus[3] = "R " + COffset_Language.wear;
                            else if (woffun[i].Type == UndoType.TurnIIQ) 
                                valus[3] = COffset_Language.Q_value;
                            else if (woffun[i].Type == UndoType.TurnIIComment) 
                                valus[3] = COffset_Language.Comment;

                            if (woffun[i].Type == UndoType.TurnTDir)
                                valus[3] = COffset_Language.LatheDir;
                            else if (woffun[i].Type == UndoType.TurnTTypeSub)
                                valus[3] = COffset_Language.LatheTypeSub;
                            else if (woffun[i].Type == UndoType.TurnTAngle)
                                valus[3] = COffset_Language.LatheTAngle;
                            else if (woffun[i].Type == UndoType.TurnTThick)
                                valus[3] = COffset_Language.LatheTThink;
                            else if (woffun[i].Type == UndoType.TurnTCLength)
                                valus[3] = COffset_Language.LatheTLength;
                            else if (woffun[i].Type == UndoType.TurnTCWidth)
                                valus[3] = COffset_Language.LatheTWidth;
                            else if (woffun[i].Type == UndoType.TurnTExtraC)
                                valus[3] = COffset_Language.LatheTExtra + " C";
                            else if (woffun[i].Type == UndoType.TurnTExtraD)
                                valus[3] = COffset_Language.LatheTExtra + " D";
                            else if (woffun[i].Type == UndoType.TurnTExtraE)
                                valus[3] = COffset_Language.LatheTAngleEntering;
                            
                            // Holder and arbor labels join a fixed English word with the
                            // translated length, width or type label; the chamfer and over labels
                            // have no space before it.
                            if (woffun[i].Type == UndoType.TurnHType)
                                valus[3] = "Holder " + COffset_Language.WindowPhaseNType;
                            else if (woffun[i].Type == UndoType.TurnHLength)
                                valus[3] = "Holder " + COffset_Language.LatheTLength;
                            else if (woffun[i].Type == UndoType.TurnHWidth)
                                valus[3] = "Holder " + COffset_Language.LatheTWidth;
                            else if (woffun[i].Type == UndoType.TurnHHeigtht)
                                valus[3] = "Holder Height";
                            else if (woffun[i].Type == UndoType.TurnHArbLength)
                                valus[3] = "Arbor " + COffset_Language.LatheTLength;
                            else if (woffun[i].Type == UndoType.TurnHArbWidth)
                                valus[3] = "Arbor " + COffset_Language.LatheTWidth;
                            else if (woffun[i].Type == UndoType.TurnHArbAngle)
                                valus[3] = "Arbor Angle";
                            else if (woffun[i].Type == UndoType.TurnHArbChLength)
                                valus[3] = "Arbor Chamfer" + COffset_Language.LatheTLength;
                            else if (woffun[i].Type == UndoType.TurnHArbChWidth)
                                valus[3] = "Arbor Chamfer" + COffset_Language.LatheTWidth;
                            else if (woffun[i].Type == UndoType.TurnHArbOverLength)
                                valus[3] = "Arbor Over" + COffset_Language.LatheTLength;
                            else if (woffun[i].Type == UndoType.TurnHArbOverWidth)
                                valus[3] = "Arbor Over" + COffset_Language.LatheTWidth;
                            
                            // Robot geometry entries show only the axis letter.
                            if (woffun[i].Type == UndoType.RobotXGeom)
                                valus[3] = "X";
                            else if (woffun[i].Type == UndoType.RobotYGeom)
                                valus[3] = "Y";
                            else if (woffun[i].Type == UndoType.RobotZGeom)
                                valus[3] = "Z";
                            else if (woffun[i].Type == UndoType.RobotAGeom)
                                valus[3] = "A";
                            else if (woffun[i].Type == UndoType.RobotBGeom)
                                valus[3] = "B";
                            else if (woffun[i].Type == UndoType.RobotCGeom)
                                valus[3] = "C";
                        }
                        // Comment entries show their old and new text in columns 4 and 5; every
                        // other type shows the old and new number there.
                        if (woffun[i].Type != UndoType.WoffComment && woffun[i].Type != UndoType.MillComment 
                            && woffun[i].Type != UndoType.TurnIComment && woffun[i].Type != UndoType.TurnIIComment) {
                    // Перед ED 16.006 добавлено replace, тк . и , могут записаться в разных cultureinfo.CurrentCulture == COffsCommon.DecanSepar = '.'
                            valus[4] = woffun[i].OldOffsetValue.ToString().Replace(",", ".");
                            // The new value gets the same comma-to-dot change so both columns use
                            // one decimal separator.
                            valus[5] = woffun[i].NewOffsetValue.ToString().Replace(",", ".");
                        }
                        else {
                            valus[4] = woffun[i].OldCommentValue;
                            valus[5] = woffun[i].NewCommentValue;
                        }
                        // Column 6 carries the entry's own note for every type.
                        valus[6] = woffun[i].Comment;


                        ListViewItem item1 = new ListViewItem(valus);
                        // Rows are added one at a time in list order, so row positions and column
                        // 0 numbers match only when no channel filter skips entries.
                        fwoffundoredo.ListView1.Items.Add(item1);
                    }
                }
                // The menu item and the window title name the direction; the title joins two menu
                // labels with their "!" markers removed.
                if (Undo) {
                    fwoffundoredo.mifirst.Text = COffset_Language.Undo_Undo;
                    fwoffundoredo.Text = COffset_Language.miwoffmix1_1.Replace("!", "") + "/" + COffset_Language.miwoffmix2_2.Replace("!", "") + " " + COffset_Language.Undo_Undo;
                }
                else {
                    fwoffundoredo.mifirst.Text = COffset_Language.Undo_Redo;
                    fwoffundoredo.Text = COffset_Language.miwoffmix1_1.Replace("!", "") + "/" + COffset_Language.miwoffmix2_2.Replace("!", "") + " " + COffset_Language.Undo_Redo;
                }
                // The form is shown only after it is filled, then the first row is selected and
                // scrolled into view so Return or the menu command acts on it at once.
                fwoffundoredo_Show();
                if (fwoffundoredo.ListView1.Items.Count > 0) {
                    fwoffundoredo.ListView1.Items[0].Selected = true;
                    fwoffundoredo.ListView1.EnsureVisible(0);
                }
            } else {
                // With an empty list only a message appears and no form is opened.
                if (Undo)
                    VELRETORMessageBox.Show(sender, COffset_Language.No_undo);
                else
                    VELRETORMessageBox.Show(sender, COffset_Language.No_redo);
            }
        }

        /// <summary>
        /// The same null-or-disposed check as in the caller keeps the three handlers from being
        /// subscribed twice on one form, which would run UndoRedoCommand twice per event.
        /// </summary>
        private static void fwoffundoredo_Call() {
            if (fwoffundoredo == null || fwoffundoredo.DisposedForm) {
                fwoffundoredo = new FWoffUndoRedo();
                TelmeDor.Config.MainForm.AddNctForm(fwoffundoredo);
                fwoffundoredo.KeyUp += fwoffundoredo_KeyUp;
                fwoffundoredo.mifirst.Command += mifirst_Command;
                fwoffundoredo.ListView1.ItemActivate += ListView1_ItemActivate;
            }
        }

        /// <summary>
        /// Asks for confirmation before applying the selected rows, naming them as 1-based row
        /// numbers packed into ranges.
        /// </summary>
        private static void ListView1_ItemActivate(object sender, EventArgs e) {
            int runStart = -1;
            int runEnd = -1;
            // "-1" stays as the shown text when no row is selected; UndoRedoCommand then does
            // nothing.
            string words = "-1";
            if (fwoffundoredo.ListView1.SelectedIndices.Count > 0) {
                runStart = fwoffundoredo.ListView1.SelectedIndices[0];
                runEnd = runStart;
                // These numbers are row positions plus one, which differ from the column 0 numbers
                // when rows of other channels were skipped.
                words = (runStart + 1).ToString();
            }
            // Worked example: selected rows 0, 1, 2, 5, 6 give "1", then the run 0..2, then 5
            // breaks it into "1-3,6", then the run 5..6 and the closing step gives "1-3,6-7".
            if (fwoffundoredo.ListView1.SelectedIndices.Count > 1) {
                for (int i = 1; i < fwoffundoredo.ListView1.SelectedIndices.Count; i++) {
                    int selIndex = fwoffundoredo.ListView1.SelectedIndices[i];
                    // An index above the run start may extend an ascending run; one below it is
                    // tested against runEnd - 1 for a descending run.
                    if (runStart < fwoffundoredo.ListView1.SelectedIndices[i]) {
                        if (runEnd + 1 == fwoffundoredo.ListView1.SelectedIndices[i]) {   // Необходимо проверять на последовательность индексов
                            runEnd = fwoffundoredo.ListView1.SelectedIndices[i];
                        } else {
                            if (runStart != runEnd)
                                words = words + "-" + (runEnd + 1) + "," + (selIndex + 1);
                            else
                                words = words + "," + (selIndex + 1);
                            runStart = fwoffundoredo.ListView1.SelectedIndices[i];
                            runEnd = runStart;
                        }
                    } else {
                        if (runEnd - 1 == fwoffundoredo.ListView1.SelectedIndices[i])
                            // Необходимо проверять на последовательность индексов
                            runEnd = fwoffundoredo.ListView1.SelectedIndices[i];
                        else {
                            if (runStart != runEnd)
                                words = words + "-" + (runEnd + 1) + "," + (selIndex + 1);
                            else
                                words = words + "," + (selIndex + 1);
                            runStart = fwoffundoredo.ListView1.SelectedIndices[i];
                            runEnd = runStart;
                        }
                    }
                }
                // Closes the last open run, which the loop only writes out when a later index
                // breaks it.
                if (runStart != runEnd)
                    words = words + "-" + (runEnd + 1);
            }
            // No (Button2) is the default button, so Enter on the dialog applies nothing; Yes
            // hands over to UndoRedoCommand, which reads the selection again.
            if (VELRETORMessageBox.Show(fwoffundoredo, COffset_Language.ReallyUndo + " " + words,
                null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes) {
                UndoRedoCommand();
            }
        }

        /// <summary>
        /// Menu path with the same range text and confirmation as ListView1_ItemActivate; a change
        /// to the text format must be made in both.
        /// </summary>
        private static void mifirst_Command() {
            int runStart = -1;
            int runEnd = -1;
            string words = "-1";
            if (fwoffundoredo.ListView1.SelectedIndices.Count > 0) {
                runStart = fwoffundoredo.ListView1.SelectedIndices[0];
                runEnd = runStart;
                words = (runStart + 1).ToString();
            }
            if (fwoffundoredo.ListView1.SelectedIndices.Count > 1) {
                for (int i = 1; i < fwoffundoredo.ListView1.SelectedIndices.Count; i++) {
                    int selIndex = fwoffundoredo.ListView1.SelectedIndices[i];
                    if (runStart < fwoffundoredo.ListView1.SelectedIndices[i]) {
                        if (runEnd + 1 == fwoffundoredo.ListView1.SelectedIndices[i]) {  // Необходимо проверять на последовательность индексов
                            runEnd = fwoffundoredo.ListView1.SelectedIndices[i];
                        } else {
                            if (runStart != runEnd)
                                words = words + "-" + (runEnd + 1) + "," + (selIndex + 1);
                            else
                                words = words + "," + (selIndex + 1);
                            runStart = selIndex;
                            runEnd = runStart;
                        }
                    } else {
                        if (runEnd - 1 == fwoffundoredo.ListView1.SelectedIndices[i])
                            // Необходимо проверять на последовательность индексов
                            runEnd = fwoffundoredo.ListView1.SelectedIndices[i];
                        else {
                            if (runStart != runEnd)
                                words = words + "-" + (runEnd + 1) + "," + (selIndex + 1);
                            else
                                words = words + "," + (selIndex + 1);
                            runStart = fwoffundoredo.ListView1.SelectedIndices[i];
                            runEnd = runStart;
                        }
                    }
                }
                if (runStart != runEnd)
                    words = words + "-" + (runEnd + 1);
            }
            if (VELRETORMessageBox.Show(fwoffundoredo, COffset_Language.ReallyUndo + " " + words, null,
                VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes) {
                UndoRedoCommand();
            }
        }

        /// <summary>
        /// Ties the form's softkey menu to the calling panel's form, panel and active menu; a null
        /// sender clears all four links.
        /// </summary>
        private static void fwoffundoredo_SetMenu(VELRETORFormPanel sender) {
            if (sender != null) {
                fwoffundoredo.skeyAllMenu.ParentForm = sender.GetThisForm;
                fwoffundoredo.skeyAllMenu.ParentPanel = sender.GetThisPanel;
                fwoffundoredo.FatherForm = sender;
            }
            else {
                fwoffundoredo.skeyAllMenu.ParentForm = null;
                fwoffundoredo.skeyAllMenu.ParentPanel = null;
                fwoffundoredo.FatherForm = null;
            }
            if (sender != null)
                fwoffundoredo.skeyAllMenu.ParentMenu = sender.skeyAllMenu.ActiveMenu;
            else
                fwoffundoredo.skeyAllMenu.ParentMenu = null;
        }

        private static void fwoffundoredo_Show() {
            // The form spans the full screen width and the top third of its height; as its width
            // equals the screen width, the centring gives x = 0.
            fwoffundoredo.Size = new Size(DisplayScreen.ScreenSize.Width, DisplayScreen.ScreenSize.Height / 3);
            fwoffundoredo.Location = new Point((DisplayScreen.ScreenSize.Width - fwoffundoredo.Width) / 2, 0);

            fwoffundoredo.ShowWindow();
        }

        /// <summary>
        /// Return applies the selection at once, without the confirmation the other two paths show.
        /// </summary>
        private static void fwoffundoredo_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                UndoRedoCommand();
            }
        }

        /// <summary>
        /// Applies every selected entry in selection order and stops at the first one blocked by
        /// access protection.
        /// </summary>
        private static void UndoRedoCommand() {
            int firstSelected = -1;
            if (fwoffundoredo.ListView1.SelectedIndices.Count > 0) {
                firstSelected = fwoffundoredo.ListView1.SelectedIndices[0];
            }
            // With no selection nothing is applied and the form stays open.
            if (firstSelected < 0)
                return;
            // Column 0 holds the 1-based position in the full list, not the visible row, so
            // channel-filtered views still reach their own entries.
            string value = fwoffundoredo.ListView1.Items[firstSelected].SubItems[0].Text;

            List<string> values = new List<string>();
            values.Add(value);
            // Further selected rows follow in the order SelectedIndices gives them.
            if (fwoffundoredo.ListView1.SelectedIndices.Count > 1) {
                for (int i = 1; i < fwoffundoredo.ListView1.SelectedIndices.Count; i++) {
                    values.Add(fwoffundoredo.ListView1.Items[fwoffundoredo.ListView1.SelectedIndices[i]].SubItems[0].Text);
                }
            }

            int valueIndex = -1;
            foreach (string s in values) {
                valueIndex++;
                // listIndex drops by one for each entry already handled in this loop: rows
                // numbered 3 and 5 give index 2 and then 5 - 1 - 1 = 3.
                int listIndex = System.Convert.ToInt32(s) - 1 - valueIndex;
                // Ограничение доступа
                if (fwoffundoredo.Comment == "Undo") {
                    WoffUndoVal woffval = COffset.WoffUndoList[listIndex];
                    // Work offsets and rotations are blocked by NCAccessProtect[2], geometry
                    // values including Q and the robot axes by [3], wear values by [4]; other
                    // types pass without a check.
                    if (woffval.Type == UndoType.WoffRotate || woffval.Type == UndoType.Woffoffset) {
                        if (State.NCAccessProtect[2]) {
                            VELRETORMessageBox.Show(fwoffundoredo, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc02_WOFFS);
                            // The return leaves the form open and skips the remaining selected
                            // entries, while entries applied earlier in this loop stay applied.
                            return;
                        }
                    } else if (woffval.Type == UndoType.MillLGeom 
                        || woffval.Type == UndoType.MillQ 
                        || woffval.Type == UndoType.MillRGeom 
                        || woffval.Type == UndoType.TurnIGeom 
                        || woffval.Type == UndoType.TurnIIGeom 
                        || woffval.Type == UndoType.TurnIIQ 
                        || woffval.Type == UndoType.TurnIIRGeom 
                        || woffval.Type == UndoType.TurnIRGeom 
                        || woffval.Type == UndoType.TurnIQ 
                        || woffval.Type == UndoType.RobotXGeom 
                        || woffval.Type == UndoType.RobotYGeom 
                        || woffval.Type == UndoType.RobotZGeom 
                        || woffval.Type == UndoType.RobotAGeom 
                        || woffval.Type == UndoType.RobotBGeom 
                        || woffval.Type == UndoType.RobotCGeom) {
                        if (State.NCAccessProtect[3]) {
                            VELRETORMessageBox.Show(fwoffundoredo, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG);
                            return;
                        }
                        } else if (woffval.Type == UndoType.MillLWear 
                        || woffval.Type == UndoType.MillRWear 
                        || woffval.Type == UndoType.TurnIIRWear 
                        || woffval.Type == UndoType.TurnIIWear 
                        || woffval.Type == UndoType.TurnIRWear 
                        || woffval.Type == UndoType.TurnIWear) {
                        if (State.NCAccessProtect[4]) {
                            VELRETORMessageBox.Show(fwoffundoredo, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW);
                            return;
                        }
                    }
                    // true selects the undo direction; the redo branch passes false and reads
                    // WoffRedoList.
                    WoffDataUndoRedo(woffval, true, listIndex);
                }
                // Redo mirrors the undo checks one for one, so a new protected type must be added
                // to both branches.
                if (fwoffundoredo.Comment == "Redo") {
                    WoffUndoVal woffval = COffset.WoffRedoList[listIndex];
                    if (woffval.Type == UndoType.WoffRotate || woffval.Type == UndoType.Woffoffset) {
                        if (State.NCAccessProtect[2]) {
                            VELRETORMessageBox.Show(fwoffundoredo, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc02_WOFFS);
                            return;
                        }
                    } else if (woffval.Type == UndoType.MillLGeom
                        || woffval.Type == UndoType.MillQ
                        || woffval.Type == UndoType.MillRGeom
                        || woffval.Type == UndoType.TurnIGeom
                        || woffval.Type == UndoType.TurnIIGeom
                        || woffval.Type == UndoType.TurnIIQ
                        || woffval.Type == UndoType.TurnIIRGeom
                        || woffval.Type == UndoType.TurnIRGeom
                        || woffval.Type == UndoType.TurnIQ
                        || woffval.Type == UndoType.RobotXGeom
                        || woffval.Type == UndoType.RobotYGeom
                        || woffval.Type == UndoType.RobotZGeom
                        || woffval.Type == UndoType.RobotAGeom
                        || woffval.Type == UndoType.RobotBGeom
                        || woffval.Type == UndoType.RobotCGeom) {
                        if (State.NCAccessProtect[3]) {
                            VELRETORMessageBox.Show(fwoffundoredo, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG);
                            return;
                        }
                    } else if (woffval.Type == UndoType.MillLWear
                        || woffval.Type == UndoType.MillRWear
                        || woffval.Type == UndoType.TurnIIRWear
                        || woffval.Type == UndoType.TurnIIWear
                        || woffval.Type == UndoType.TurnIRWear
                        || woffval.Type == UndoType.TurnIWear) {
                        if (State.NCAccessProtect[4]) {
                            VELRETORMessageBox.Show(fwoffundoredo, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW);
                            return;
                        }
                    }
                    WoffDataUndoRedo(woffval, false, listIndex);
                }
            }
            // Reached only when every selected entry passed its check.
            fwoffundoredo.Close();
        }
    }
}
