/*
 * A find-and-replace dialog that keeps no search state of its own: the parent PlcForm's fields
 * hold the search text, replacement, options and history between openings. OnLoad fills the
 * controls from those fields. Every action button first runs FindAndReplaceCommon, which writes
 * the inputs back and updates the history. It then calls the parent's FindLadderElement, DoReplace
 * or DoReplaceAll with the values just stored. The find box is a ComboBox built in code after the
 * designer layout and disposed here separately.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelbeDor {
    public class FindAndReplaceForm : AcceptForm {
        private ComboBox FindWhatBox;
        private PlcForm fPlcForm;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private TelmeDor.NumericTextBox ReplaceWithBox;
        private CancelAcceptButton FindButton;
        private System.Windows.Forms.Button ReplceButton;
        private CancelAcceptButton CancelBut;
        private System.Windows.Forms.CheckBox MatchWholeBox;
        private System.Windows.Forms.Button FindBackButton;
        private System.Windows.Forms.Button ReplaceAllButton;
        private CheckBox MatchCaseBox;
        private CheckBox searchInCommentsBox;
        private CheckBox SplitBox;

        public FindAndReplaceForm(PlcForm iParentForm) {
            fPlcForm = iParentForm;
            InitializeComponent();
            // Created after InitializeComponent because its position and size come from controls
            // built there: it takes ReplaceWithBox's X, width and height and label1's Y, so it
            // lines up above the replace box.
            FindWhatBox = new ComboBox();
            this.ReplaceWithBox.AllEnabled = true;
            FindWhatBox.Location = new System.Drawing.Point(this.ReplaceWithBox.Location.X, this.label1.Location.Y);
            FindWhatBox.Size = new System.Drawing.Size(this.ReplaceWithBox.Width, this.ReplaceWithBox.Height);
            FindWhatBox.TabIndex = 0;
            ClientPanel.Controls.Add(FindWhatBox);

            CloseReally = true;
            SendShowKeyboardVisible = true;
            if(fPlcForm != null) {
                // Centers the dialog over the parent; for example, a parent at Left 100 and 800
                // wide with a 624-wide dialog gives X = 100 + (800 - 624) / 2 = 188.
                this.Location = new System.Drawing.Point(fPlcForm.Left + (fPlcForm.Width - this.Width) / 2, fPlcForm.Top +
                    (fPlcForm.Height - this.Height) / 2);
            }
            // On desktop the caption bar is dropped and the dialog becomes an ordinary sizable
            // window with system colors, made shorter by the menu bar height; on the touch panel
            // the form style is applied and both replace buttons are disabled while the parent
            // forbids editing.
            if(PlcForm.PCVersion) {
                this.isTouchForm = false;
                Controls.Remove(this.captionBar);
                ClientPanel.Dock = DockStyle.Fill;
                ClientPanel.BackColor = SystemColors.Control;
                FormBorderStyle = FormBorderStyle.Sizable;
                OffsetSoftkeyHeight = -4;
                OffsetStatusHeight = -4;
                ControlBox = true;
                MinimizeBox = false;
                MaximizeBox = false;
                XPLocationExamine = false;
                CloseReally = true;
                Height = Height - CalraDor.Display.MenuBarHeight;
            } else {
                SetFormStyle();
                if(iParentForm.EditDisabled) {
                    this.ReplceButton.Enabled = false;
                    this.ReplaceAllButton.Enabled = false;
                }
            }
        }

        public override void SetFormStyle() {
            base.SetFormStyle();
        }
        private void SetMyFormStyle() {
            SuspendLayout();
            ResumeLayout();
        }
        public override void SetControlsColor() {
            // Base colors are applied only on the touch panel, so the desktop keeps the
            // SystemColors.Control background set in the constructor.
            if(!PlcForm.PCVersion) {
                base.SetControlsColor();
            }
        }

        protected override void OnLoad(EventArgs e) {
            if(fPlcForm != null) {
                List<string> history = fPlcForm.findHistory;
                // The parent stores history oldest first, so iterating backwards lists the newest
                // entry at the top: history [a, b, c] gives dropdown items c, b, a.
                if(history != null) {
                    for(int i = history.Count - 1; i >= 0; i--)
                        FindWhatBox.Items.Add(history[i]);
                }

                FindWhatBox.Text = fPlcForm.findWhat;
                this.ReplaceWithBox.Text = fPlcForm.ReplaceWidth;
                MatchWholeBox.Checked = fPlcForm.matchWhole;
                SplitBox.Checked = fPlcForm.splitBox;
                MatchCaseBox.Checked = fPlcForm.matchCase;
                searchInCommentsBox.Checked = fPlcForm.searchInComments;
                FindWhatBox.Focus();
                FindWhatBox.SelectedItem = 0;
            }
            base.OnLoad(e);
        }

        private void CancelButton_Click(object sender, System.EventArgs e) {
            Close();
        }

        private void AddHistory() {
            // Appends to the end of the parent's list and inserts at the top of the dropdown,
            // which lists the newest entry first.
            fPlcForm.findHistory.Add(fPlcForm.findWhat);
            FindWhatBox.Items.Insert(0, fPlcForm.findWhat);
        }

        private void FindAndReplaceCommon() {
            // Every option is written back before the parent is called, so the parent search uses
            // the current inputs and the next opening of the dialog starts from them.
            fPlcForm.findWhat = FindWhatBox.Text;
            fPlcForm.ReplaceWidth = this.ReplaceWithBox.Text;
            fPlcForm.matchWhole = MatchWholeBox.Checked;
            fPlcForm.splitBox = SplitBox.Checked;
            fPlcForm.matchCase = MatchCaseBox.Checked;
            fPlcForm.searchInComments = searchInCommentsBox.Checked;
            // The text is added unless it equals the last entry, compared case-sensitively, so
            // repeating one search does not stack duplicates.
            if(fPlcForm.findHistory.Count == 0) {
                AddHistory();
            } else if(fPlcForm.findHistory.Count > 0 && fPlcForm.findHistory[fPlcForm.findHistory.Count - 1] != fPlcForm.findWhat) {
                AddHistory();
            }
            // At most one entry is added per call, so a single removal of the oldest keeps the
            // list at five: six entries become five.
            if(fPlcForm.findHistory.Count > 5) {
                fPlcForm.findHistory.RemoveAt(0);
                if(FindWhatBox.Items.Count > 0)
                    FindWhatBox.Items.RemoveAt(FindWhatBox.Items.Count - 1);
            }
        }

        private void FindButton_Click(object sender, System.EventArgs e) {
            if(fPlcForm != null) {
                FindAndReplaceCommon();
                // This call and the one in FindBackButton_Click differ only in the fourth
                // argument: false for Find Fwd, true for Find Back.
                fPlcForm.FindLadderElement(fPlcForm.findWhat, fPlcForm.matchWhole, fPlcForm.matchCase, false,
                    fPlcForm.searchInComments, fPlcForm.splitBox);
            }
        }

        private void ReplceButton_Click(object sender, System.EventArgs e) {
            if(fPlcForm != null) {
                FindAndReplaceCommon();
                fPlcForm.DoReplace(fPlcForm.findWhat, fPlcForm.ReplaceWidth, fPlcForm.matchWhole, fPlcForm.matchCase,
                    true, fPlcForm.searchInComments, fPlcForm.splitBox);
            }
        }

        private void FindBackButton_Click(object sender, System.EventArgs e) {
            if(fPlcForm != null) {
                FindAndReplaceCommon();
                fPlcForm.FindLadderElement(fPlcForm.findWhat, fPlcForm.matchWhole, fPlcForm.matchCase, true,
                    fPlcForm.searchInComments, fPlcForm.splitBox);
            }
        }

        private void ReplaceAllButton_Click(object sender, System.EventArgs e) {
            if(fPlcForm != null) {
                // Settings and history are updated only after the user answers Yes, so declining
                // leaves the parent's state untouched.
                if(TelmeDor.VELRETORMessageBox.Show(this, PLC_Language.Err23, PLC_Language.Err23, TelmeDor.VELRETORMessageBoxButtons.YesNo,
                    TelmeDor.VELRETORMessageBoxIcon.Question, TelmeDor.VELRETORMessageBoxDefaultButton.Button1) == TelmeDor.VELRETORDialogResult.Yes) {
                    FindAndReplaceCommon();
                    fPlcForm.DoReplaceAll(fPlcForm.findWhat, fPlcForm.ReplaceWidth, fPlcForm.matchWhole, fPlcForm.matchCase,
                        fPlcForm.searchInComments, fPlcForm.splitBox);
                }
            }
        }

        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            // FindWhatBox is disposed here because it is created in the constructor, outside the
            // designer's components container.
            if(disposing && FindWhatBox != null) {
                FindWhatBox.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the constructor later sets ReplaceWithBox.AllEnabled to true and adds
        /// the find box at the row of label1.
        /// </summary>
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ReplaceWithBox = new TelmeDor.NumericTextBox();
            this.FindButton = new CancelAcceptButton();
            this.ReplceButton = new System.Windows.Forms.Button();
            this.CancelBut = new CancelAcceptButton();
            this.MatchWholeBox = new System.Windows.Forms.CheckBox();
            this.FindBackButton = new System.Windows.Forms.Button();
            this.ReplaceAllButton = new System.Windows.Forms.Button();
            this.MatchCaseBox = new System.Windows.Forms.CheckBox();
            this.searchInCommentsBox = new System.Windows.Forms.CheckBox();
            this.SplitBox = new System.Windows.Forms.CheckBox();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 10F);
            this.captionBar.Margin = new System.Windows.Forms.Padding(6);
            this.captionBar.Size = new System.Drawing.Size(620, 22);
            this.captionBar.Text = "Find and Replace";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.SplitBox);
            this.ClientPanel.Controls.Add(this.searchInCommentsBox);
            this.ClientPanel.Controls.Add(this.MatchCaseBox);
            this.ClientPanel.Controls.Add(this.ReplaceAllButton);
            this.ClientPanel.Controls.Add(this.FindBackButton);
            this.ClientPanel.Controls.Add(this.MatchWholeBox);
            this.ClientPanel.Controls.Add(this.CancelBut);
            this.ClientPanel.Controls.Add(this.ReplceButton);
            this.ClientPanel.Controls.Add(this.FindButton);
            this.ClientPanel.Controls.Add(this.ReplaceWithBox);
            this.ClientPanel.Controls.Add(this.label2);
            this.ClientPanel.Controls.Add(this.label1);
            this.ClientPanel.Margin = new System.Windows.Forms.Padding(6);
            this.ClientPanel.Size = new System.Drawing.Size(620, 286);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 46);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 30);
            this.label1.TabIndex = 26;
            this.label1.Text = "Find What:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(24, 90);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(150, 30);
            this.label2.TabIndex = 25;
            this.label2.Text = "Replace With:";
            // 
            // ReplaceWithBox
            // 
            this.ReplaceWithBox.AllEnabled = false;
            this.ReplaceWithBox.AutoBackColor = false;
            this.ReplaceWithBox.LimitValEnable = false;
            this.ReplaceWithBox.Location = new System.Drawing.Point(207, 90);
            this.ReplaceWithBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ReplaceWithBox.MaxVal = 0;
            this.ReplaceWithBox.MinVal = 0;
            this.ReplaceWithBox.Name = "ReplaceWithBox";
            this.ReplaceWithBox.Size = new System.Drawing.Size(232, 26);
            this.ReplaceWithBox.TabIndex = 3;
            this.ReplaceWithBox.VisibleDecimal = true;
            this.ReplaceWithBox.VisibleHashMark = false;
            this.ReplaceWithBox.VisibleIncrement = false;
            this.ReplaceWithBox.VisibleNegative = true;
            // 
            // FindButton
            // 
            this.FindButton.Location = new System.Drawing.Point(24, 200);
            this.FindButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.FindButton.Name = "FindButton";
            this.FindButton.Size = new System.Drawing.Size(108, 34);
            this.FindButton.TabIndex = 4;
            this.FindButton.Text = "Find Fwd";
            this.FindButton.Click += new System.EventHandler(this.FindButton_Click);
            // 
            // ReplceButton
            // 
            this.ReplceButton.Location = new System.Drawing.Point(258, 200);
            this.ReplceButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ReplceButton.Name = "ReplceButton";
            this.ReplceButton.Size = new System.Drawing.Size(108, 34);
            this.ReplceButton.TabIndex = 5;
            this.ReplceButton.Text = "Replace";
            this.ReplceButton.Click += new System.EventHandler(this.ReplceButton_Click);
            // 
            // CancelBut
            // 
            this.CancelBut.Location = new System.Drawing.Point(490, 200);
            this.CancelBut.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CancelBut.Name = "CancelBut";
            this.CancelBut.Size = new System.Drawing.Size(108, 34);
            this.CancelBut.TabIndex = 6;
            this.CancelBut.Text = "Cancel";
            this.CancelBut.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // MatchWholeBox
            // 
            this.MatchWholeBox.Location = new System.Drawing.Point(24, 134);
            this.MatchWholeBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MatchWholeBox.Name = "MatchWholeBox";
            this.MatchWholeBox.Size = new System.Drawing.Size(225, 30);
            this.MatchWholeBox.TabIndex = 9;
            this.MatchWholeBox.Text = "Match Whole Word";
            // 
            // FindBackButton
            // 
            this.FindBackButton.Location = new System.Drawing.Point(141, 200);
            this.FindBackButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.FindBackButton.Name = "FindBackButton";
            this.FindBackButton.Size = new System.Drawing.Size(108, 34);
            this.FindBackButton.TabIndex = 12;
            this.FindBackButton.Text = "Find Back";
            this.FindBackButton.Click += new System.EventHandler(this.FindBackButton_Click);
            // 
            // ReplaceAllButton
            // 
            this.ReplaceAllButton.Location = new System.Drawing.Point(374, 200);
            this.ReplaceAllButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ReplaceAllButton.Name = "ReplaceAllButton";
            this.ReplaceAllButton.Size = new System.Drawing.Size(108, 34);
            this.ReplaceAllButton.TabIndex = 15;
            this.ReplaceAllButton.Text = "ReplaceAll";
            this.ReplaceAllButton.Click += new System.EventHandler(this.ReplaceAllButton_Click);
            // 
            // MatchCaseBox
            // 
            this.MatchCaseBox.Location = new System.Drawing.Point(258, 134);
            this.MatchCaseBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MatchCaseBox.Name = "MatchCaseBox";
            this.MatchCaseBox.Size = new System.Drawing.Size(150, 30);
            this.MatchCaseBox.TabIndex = 18;
            this.MatchCaseBox.Text = "Match case";
            // 
            // searchInCommentsBox
            // 
            this.searchInCommentsBox.Location = new System.Drawing.Point(24, 160);
            this.searchInCommentsBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.searchInCommentsBox.Name = "searchInCommentsBox";
            this.searchInCommentsBox.Size = new System.Drawing.Size(225, 30);
            this.searchInCommentsBox.TabIndex = 21;
            this.searchInCommentsBox.Text = "Search in comments";
            // 
            // SplitBox
            // 
            this.SplitBox.Location = new System.Drawing.Point(258, 160);
            this.SplitBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.SplitBox.Name = "SplitBox";
            this.SplitBox.Size = new System.Drawing.Size(150, 30);
            this.SplitBox.TabIndex = 24;
            this.SplitBox.Text = "Split";
            // 
            // FindAndReplaceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(624, 312);
            this.ClientSizeMain = new System.Drawing.Size(620, 286);
            this.Location = new System.Drawing.Point(0, 0);
            this.Margin = new System.Windows.Forms.Padding(14);
            this.Name = "FindAndReplaceForm";
            this.Text = "Find and Replace";
            this.ClientPanel.ResumeLayout(false);
            this.ClientPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
