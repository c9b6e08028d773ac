/*
 * Handles the touch-editing gestures of the offset form. Double-clicking the reference-axis,
 * tool-offset or work-offset label lays an editor over that label: a combo box of axes, a text
 * box, or one or two combo boxes of work-offset codes. comboWorkNr is shared by the axis and
 * work-offset editors; bWorkP records which one filled it, and the control is moved between
 * panelTootlW and panelNp to sit over the right label. Changing the channel clears the five
 * position displays, switches the channel, reloads its settings and redraws them. Opening a
 * position text box updates the softkey menu state.
 */
namespace CynoNex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using AlnoTo;

public partial class FWoff : TouchForm
{
    /// <summary>
    /// Each axis that passes the filter gets two entries: its plain name, then the same name with
    /// "- (G44)". Both map to the same axis number in listID, so index k is the plain entry and k+1
    /// the G44 one.
    /// </summary>
    private void LRefaxisTb_DoubleClick(object sender, EventArgs e)
    {
        if (this.formTypeActive != AlnoTo.Parameters.Params.FormTypeEnum.Mill) {
            return;
        }
        this.bWorkP = false;
        this.comboWorkNr.BeginUpdate();
        this.comboWorkNr.Items.Clear();
        this.listID.Clear();
        // A plane of -1 turns filtering off, because GetRefAxisParallel accepts every axis when
        // the plane is below 1. bZaxAll narrows the list to Z (3). For c5DTyp '2' or '3', a
        // non-negative axToolDir replaces that choice.
        int plane = -1;
        if (this.bZaxAll) {
            plane = 3;
        }
        if (this.c5DTyp == '2' || this.c5DTyp == '3') {
            if (this.axToolDir > -1) {
                plane = this.axToolDir;
            }
        }
        // Only enabled menu items are listed, so listID indices stay aligned with the combo items.
        for (int j = 0; j < this.miwoffmix3.MenuItems.Count; j++) {
            if (this.miwoffmix3.MenuItems[j].Enabled) {
                int axisIndex = ((TelmeDor.VelretorMenuItem)this.miwoffmix3.MenuItems[j]).ItemIndex;
                if (this.GetRefAxisParallel(plane, axisIndex)) {
                    this.comboWorkNr.Items.Add(this.miwoffmix3.MenuItems[j].Text);
                    this.listID.Add(axisIndex);
                    this.comboWorkNr.Items.Add(this.miwoffmix3.MenuItems[j].Text + "- (G44)");
                    this.listID.Add(axisIndex);
                }
            }
        }
        // The first match in listID is always the plain entry of that axis. bRefAxisNeg moves the
        // selection one further, onto its G44 twin.
        for (int k = 0; k < this.listID.Count; k++) {
            if (this.listID[k] == this.RefAxis) {
                if (this.bRefAxisNeg) {
                    this.comboWorkNr.SelectedIndex = k + 1;
                    break;
                }
                this.comboWorkNr.SelectedIndex = k;
                break;
            }
        }
        this.comboWorkNr.Font = this.LRefaxisTb.Font;
        Rectangle bounds = this.LRefaxisTb.Bounds;
        // The combo grows leftward by half the label's left offset while its right edge stays put.
        // For example, with Left 200 the combo starts at 100 and is 100 wider.
        int width = bounds.Left / 2;
        bounds.Location = new System.Drawing.Point(bounds.Left - width, bounds.Top);
        bounds.Width += width;
        this.comboWorkNr.Bounds = bounds;
        this.bWorkEdit = true;
        this.comboWorkNr.Visible = true;
        this.comboWorkNr.Enabled = true;
        // The work-offset editor parks comboWorkNr in panelNp, so it is moved here to the panel
        // that holds this label.
        if (!this.panelTootlW.Controls.Contains(this.comboWorkNr)) {
            if (this.panelNp.Controls.Contains(this.comboWorkNr)) {
                this.panelNp.Controls.Remove(this.comboWorkNr);
            }
            this.panelTootlW.Controls.Add(this.comboWorkNr);
        }
        this.comboWorkNr.BringToFront();
        this.comboWorkNr.EndUpdate();
        if (this.comboWorkNr.Enabled) {
            this.comboWorkNr.DroppedDown = true;
        }
        this.comboWorkNr.Focus();
    }

    /// <summary>
    /// Planes 1, 2 and 3 test against axX, axY and axZ. An axis passes if it is that axis, if the
    /// matching parallel list is null, or if the list contains it. A plane below 1 accepts every
    /// axis, and a plane above 3 rejects every axis.
    /// </summary>
    private bool GetRefAxisParallel(int plane, int axNr)
    {
        bool result = true;
        if (plane < 1) {
            return result;
        }
        if (plane == 1) {
            if (axNr != axX && this.axXparallel != null && !this.axXparallel.Contains(axNr)) {
                result = false;
            }
        }
        else if (plane == 2) {
            if (axNr != axY && this.axYparallel != null && !this.axYparallel.Contains(axNr)) {
                result = false;
            }
        }
        else if (plane == 3) {
            if (axNr != axZ && this.axZparallel != null && !this.axZparallel.Contains(axNr)) {
                result = false;
            }
        }
        else {
            result = false;
        }
        return result;
    }

    private void LTooloffsetTb_DoubleClick(object sender, EventArgs e)
    {
        this.miwoffmix2.Checked = true;
        if (!this.miwoffmix2.Checked) {
            this.textBoxNr.Visible = false;
            return;
        }
        // Marks the shared textBoxNr as being in mode 1 before it is laid over the tool-offset
        // label.
        this.typeTextbox = 1;
        this.textBoxNr.SuspendLayout();
        this.textBoxNr.Size = this.LTooloffsetTb.Size;
        // Centres the box vertically on the label. For example, a 30-pixel label and a 20-pixel
        // box give a downward offset of 5.
        this.textBoxNr.Location = new System.Drawing.Point(this.locToolNr.X, this.locToolNr.Y + (this.LTooloffsetTb.Height - this.textBoxNr.Height) / 2);
        this.textBoxNr.BackColor = CalraDor.Display.ColorEditBack;
        this.textBoxNr.Text = this.LTooloffsetTb.Text;
        this.textBoxNr.ReadOnly = false;
        this.textBoxNr.ResumeLayout();
        this.textBoxNr.Visible = true;
        this.textBoxNr.BringToFront();
        this.textBoxNr.Focus();
        this.textBoxNr.SelectAll();
    }

    private void LWorkoffsetTb_DoubleClick(object sender, EventArgs e)
    {
        if (this.comboQValue.Visible) {
            this.comboQValue.Visible = false;
        }
        this.bWorkP = true;
        this.comboWorkNr.BeginUpdate();
        this.comboWorkNr.Items.Clear();
        // Indices 0 to 6 hold G53 to G59, so a workoffsetnumber of -1 selects G53, 0 selects G54,
        // and so on.
        for (int i = 0; i < 7; i++) {
            this.comboWorkNr.Items.Add("G5" + (3 + i).ToString());
        }
        int dynWorkCount = 0;
        // Eight G54.2 entries are offered only when dynamic work offsets are enabled for this
        // channel.
        if (COffsetInterface.EnabledDynamicWorkOffset[this.ChannelIndex]) {
            dynWorkCount = 8;
        }
        Rectangle bounds = this.LWorkoffsetTb.Bounds;
        // In combined mode every G54.1 P number (zero-padded to two digits) and every G54.2 P
        // number follows G59 in the single list. The index workoffsetnumber + 1 then addresses
        // them directly, and anything below 0 falls back to G53.
        if (!this.WorkNrSeparated) {
            for (int j = 1; j < this.nrSubWork + 1; j++) {
                this.comboWorkNr.Items.Add("G54.1 P" + j.ToString().PadLeft(2, '0'));
            }
            for (int k = 1; k < dynWorkCount + 1; k++) {
                this.comboWorkNr.Items.Add("G54.2 P" + k);
            }
            if (this.workoffsetnumber + 1 < 0) {
                this.comboWorkNr.SelectedIndex = 0;
            }
            else {
                this.comboWorkNr.SelectedIndex = this.workoffsetnumber + 1;
            }
        }
        else {
            // In separated mode comboWorkNr holds only the group (G54.1 at index 7, G54.2 at index
            // 8). The P number is selected in comboWorkNr2, which this method does not fill.
            this.comboWorkNr2.BeginUpdate();
            this.comboWorkNr.Items.Add("G54.1");
            if (dynWorkCount > 0) {
                this.comboWorkNr.Items.Add("G54.2");
            }
            if (this.workoffsetnumber + 1 < 0) {
                this.comboWorkNr.SelectedIndex = 0;
            }
            else if (this.workoffsetnumber < 6) {
                this.comboWorkNr.SelectedIndex = this.workoffsetnumber + 1;
            }
            else if (this.workoffsetnumber < 105) {
                // Numbers 6 to 104 are G54.1, and the P index is workoffsetnumber - 6; 10 gives
                // index 4. From 105 up the code selects G54.2 and also subtracts nrSubWork; with
                // nrSubWork 99, 105 gives index 0.
                int selectedIndex = this.workoffsetnumber - 6;
                this.comboWorkNr.SelectedIndex = 7;
                this.comboWorkNr2.SelectedIndex = selectedIndex;
            }
            else {
                int selectedIndex = this.workoffsetnumber - 6 - this.nrSubWork;
                this.comboWorkNr.SelectedIndex = 8;
                this.comboWorkNr2.SelectedIndex = selectedIndex;
            }
            this.comboWorkNr2.Enabled = this.bEnWorkNr;
            this.comboWorkNr2.Font = this.LWorkoffsetTb.Font;
            // The label is split in half: the main combo keeps the left half and comboWorkNr2
            // takes the right. A 200-pixel label gives two 100-pixel boxes.
            bounds.Width -= bounds.Width / 2;
            this.comboWorkNr2.Bounds = new Rectangle(this.LWorkoffsetTb.Left + this.LWorkoffsetTb.Width / 2, this.LWorkoffsetTb.Top, this.LWorkoffsetTb.Width / 2, this.LWorkoffsetTb.Height);
            if (!this.panelNp.Controls.Contains(this.comboWorkNr2)) {
                if (this.panelTootlW.Controls.Contains(this.comboWorkNr2)) {
                    this.panelTootlW.Controls.Remove(this.comboWorkNr2);
                }
                this.panelNp.Controls.Add(this.comboWorkNr2);
            }
            this.comboWorkNr2.IntegralHeight = false;
            this.comboWorkNr2.MaxDropDownItems = 9;
            this.comboWorkNr2.EndUpdate();
        }
        this.comboWorkNr.Enabled = this.bEnWorkNr;
        this.comboWorkNr.Font = this.LWorkoffsetTb.Font;
        this.comboWorkNr.Bounds = bounds;
        this.bWorkEdit = true;
        this.comboWorkNr.Visible = true;
        this.comboWorkNr2.Visible = this.WorkNrSeparated;
        if (!this.panelNp.Controls.Contains(this.comboWorkNr)) {
            if (this.panelTootlW.Controls.Contains(this.comboWorkNr)) {
                this.panelTootlW.Controls.Remove(this.comboWorkNr);
            }
            this.panelNp.Controls.Add(this.comboWorkNr);
        }
        this.comboWorkNr.IntegralHeight = false;
        this.comboWorkNr.MaxDropDownItems = 9;
        this.comboWorkNr.EndUpdate();
        // The main combo drops down only when it is enabled and either not separated or
        // comboWorkNr2 is empty. Otherwise comboWorkNr2 drops down when it has more than one item,
        // and it takes focus even when it holds a single item and stays closed.
        bool mainDropped = false;
        if (this.comboWorkNr.Enabled) {
            if (!this.WorkNrSeparated || this.comboWorkNr2.Items.Count < 1) {
                mainDropped = true;
                this.comboWorkNr.DroppedDown = true;
            }
        }
        this.comboWorkNr.BringToFront();
        if (this.WorkNrSeparated) {
            if (this.comboWorkNr.Enabled && 1 < this.comboWorkNr2.Items.Count) {
                this.comboWorkNr2.DroppedDown = true;
            }
            this.comboWorkNr2.BringToFront();
            if (!mainDropped) {
                this.comboWorkNr2.Focus();
            }
        }
        if (mainDropped) {
            this.comboWorkNr.Focus();
        }
    }

    public override void ClickFocus()
    {
        base.ClickFocus();
    }

    /// <summary>
    /// When AllItem is false, only the machine-position display is left unrefreshed.
    /// </summary>
    private void RefreshAll(bool AllItem)
    {
        if (AllItem && this.PosMach != null) {
            this.PosMach.RefreshAll();
        }
        if (this.PosWoff != null) {
            this.PosWoff.RefreshAll();
        }
        if (this.PosAbs != null) {
            this.PosAbs.RefreshAll();
        }
        if (this.PosToffg != null) {
            this.PosToffg.RefreshAll();
        }
        if (this.PosToffw != null) {
            this.PosToffw.RefreshAll();
        }
    }

    /// <summary>
    /// A change is ignored while a touch measurement (bTouchWP or bTouchT) is running.
    /// ClearUnusedControls must run before base.ChannelIndex changes, because it reads the old
    /// channel's axis count. The displays are cleared before the switch and redrawn only after the
    /// new channel's settings are loaded.
    /// </summary>
    public override int ChannelIndex
    {
        get {
            return base.ChannelIndex;
        }
        set {
            if (base.ChannelIndex == value) {
                return;
            }
            if (this.bTouchWP || this.bTouchT) {
                return;
            }
            this.saveWorkT = -10;
            this.GetToolNoseValueQ();
            this.ClearUnusedControls(value);
            this.PosAbs.ClearControls(2);
            this.PosMach.ClearControls(2);
            this.PosWoff.ClearControls(2);
            this.PosToffg.ClearControls(2);
            this.PosToffw.ClearControls(2);
            base.ChannelIndex = value;
            CViewAxisList.FillViewAxisList(this, value);
            this.SetTextUnit();
            this.SetChannelProp();
            this.SetWorkOffsetText(false);
            this.NCTEventClass_EventParModified(-1, -1);
            this.GetMillLatheModeForMenu();
            this.PosAbs.DrawControls(2);
            this.PosMach.DrawControls(2);
            this.PosWoff.DrawControls(2);
            this.PosToffg.DrawControls(2);
            this.PosToffw.DrawControls(2);
        }
    }

    /// <summary>
    /// Drops display entries for axis indices that exist only in the old channel; going from 5 axes
    /// to 3 clears indices 3 and 4. When the new channel has as many axes or more, nothing is
    /// cleared. Only the old index is range-checked.
    /// </summary>
    private void ClearUnusedControls(int NewChannelIndex)
    {
        if (AlnoTo.Channel.Positions.ChannelAxisList.Count <= base.ChannelIndex) {
            return;
        }
        int oldAxisCount = AlnoTo.Channel.Positions.ChannelAxisList[base.ChannelIndex].Count;
        int newAxisCount = AlnoTo.Channel.Positions.ChannelAxisList[NewChannelIndex].Count;
        for (int i = newAxisCount; i < oldAxisCount; i++) {
            this.PosMach.ClearFromList(i);
            this.PosAbs.ClearFromList(i);
            this.PosWoff.ClearFromList(i);
            this.PosToffg.ClearFromList(i);
            this.PosToffw.ClearFromList(i);
        }
    }

    /// <summary>
    /// Enables miwoffpto, and refreshes the softkey text only when that item sits in slot 7 of an
    /// active menu with more than 8 items. It then unchecks miwoffoe and checks miwoffmesw or
    /// miwoffmest according to bStateWork, switching to MenuValue and refreshing the softkeys only
    /// while the form is active.
    /// </summary>
    private void PosAbs_EventOpenTextBox(int LocalAxisNumber, object sender, EventArgs e)
    {
        if (!this.miwoffpto.Enabled) {
            this.miwoffpto.Enabled = true;
            if (this.softkeyForm != null && this.skeyAllMenu.ActiveMenu != null && 8 < this.skeyAllMenu.ActiveMenu.MenuItems.Count && this.skeyAllMenu.ActiveMenu.MenuItems[7] == this.miwoffpto) {
                this.softkeyForm.softkey.ChangeText();
            }
        }
        if (this.miwoffoe.Checked) {
            this.miwoffoe.Checked = false;
            this.SetMenuOffsetTW();
        }
        if (this.bStateWork && !this.miwoffmesw.Checked) {
            this.skeyAllMenu.ActiveMenu = this.skeyAllMenu.MenuValue;
            this.miwoffmesw.Checked = true;
            if (this.softkeyForm != null && base.Activ) {
                this.softkeyForm.softkey.ChangeText();
            }
        }
        if (!this.bStateWork && !this.miwoffmest.Checked) {
            this.skeyAllMenu.ActiveMenu = this.skeyAllMenu.MenuValue;
            this.miwoffmest.Checked = true;
            if (this.softkeyForm != null && base.Activ) {
                this.softkeyForm.softkey.ChangeText();
            }
        }
    }
}
