/*
 * Dialog that collects a symbol name, a remark, and either a physical address or a reference (base
 * symbol, offset, bit), checking them against a SymbolicListView. The nine-argument constructor
 * prefills the boxes for editing and stores the old name and address, so unchanged values can be
 * recognised; the three-argument constructor starts empty in value mode. OK and Apply both run
 * ApplyAddSymbol, which strips spaces from the name, validates, copies the boxes into the fields
 * read by the public properties and sets the change flags. OK closes with DialogResult.OK only
 * when that succeeds, and Apply sets DialogResult.Yes. The two radio buttons choose which group of
 * boxes is enabled and clear the other group.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MelbeDor.PlcInterpreter;
using Config = TelmeDor.Config;
using PlcSymb;

namespace MelbeDor
{
    /// <summary>
    /// 使用方法:Show()はやめてShowDialogを用いること。
    /// </summary>
	public class AddSymbolForm : AcceptForm
	{
        /// <summary>
        /// Cleared on each ApplyAddSymbol pass and set again only when the reference branch is
        /// taken.
        /// </summary>
        private bool fReference;
        /// <summary>
        /// Set by ApplyAddSymbol: true when the accepted address differs from the one given to the
        /// edit constructor; in the add constructor the old value is null, so any text counts as
        /// changed.
        /// </summary>
        public bool fPhysAddr_Value_Change = false;
        public bool fSymbAddr_Value_Change = false;
        private bool fFromElementAdd;
        /// <summary>
        /// True only through the edit constructor; it makes CheckSymbolicText reject an unchanged
        /// name and lets CheckPhysicalAddress accept the unchanged address without a format check.
        /// </summary>
        private bool IsEdit;
        /// <summary>
        /// oldSym, oldPhysAddr and oldNew all stay null when the add constructor is used.
        /// </summary>
        private string oldSym;
        private string oldPhysAddr;
        private string oldNew;

        /// <summary>
        /// Used for the duplicate-name test (ContainsSym) and to look up the base symbol of a
        /// reference (GetSymb).
        /// </summary>
        private SymbolicListView mySymListView;

		#region Windows フォーム デザイナ生成のコード
        private System.ComponentModel.IContainer components;

        public TelmeDor.NumericTextBox OriginalTextBox;
        private TelmeDor.NumericTextBox PhysAddrBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private CancelAcceptButton OKBut;
        private CancelAcceptButton CancelBut;
        private System.Windows.Forms.Label label3;
        private TelmeDor.NumericTextBox RemarkBox;
        private System.Windows.Forms.RadioButton ValueButton;
        private System.Windows.Forms.RadioButton ReferenceButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private TelmeDor.NumericTextBox BaseBox;
        private TelmeDor.NumericTextBox OffsetBox;
        private TelmeDor.NumericTextBox BitBox;
        private System.Windows.Forms.Label label6;
        private TelmeDor.VELRETORButton ApplyBtn;
        public bool FromElementAdd
        {
            get { return this.fFromElementAdd; }
            set { this.fFromElementAdd = value; }
        }
        public string Bit { get { return this.fBit; } }
        public string SymbolicText { get { return this.fSymbolicText;} }
        public string NewText {
            get {
                // Returns the text as entered, except that a text not starting with '#' whose
                // length is neither 4 nor 7 (for example "12345") shows a warning with its length;
                // choosing Cancel yields "". The warning appears on every read. "0001.02" and
                // "#12" return directly.
                if (this.fNewText == null || this.fNewText == "") return "";
                if ((this.fNewText.Length != 7 && this.fNewText.Length != 4 && this.fNewText[0] != '#')
                || (this.fNewText.Length > 4 && this.fNewText.Length < 2 && this.fNewText[0] == '#')) {
                    string ttLen = Convert.ToString(this.fNewText.Length);
                    if( TelmeDor.VELRETORMessageBox.Show(this, "Address length is:" + ttLen,
                        "Format error", TelmeDor.VELRETORMessageBoxButtons.OKCancel,
                        TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button2)
                        == TelmeDor.VELRETORDialogResult.Cancel) return "";
                }
                return this.fNewText;
            }
        }
        public string Remark { get { return this.fRemark; } }
        public string Offset { get { return this.fOffset; } }
        public string Base { get { return this.fBase; } }

        /// <summary>
        /// Leaves BitBox and the OK, Cancel and Apply buttons as they are.
        /// </summary>
        public void DisableTextBoxes()
        {
            OriginalTextBox.ReadOnly = true;
            PhysAddrBox.ReadOnly = true;
            BaseBox.ReadOnly = true;
            OffsetBox.ReadOnly = true;
            RemarkBox.ReadOnly = true;
            ValueButton.Enabled = false;
            ReferenceButton.Enabled = false;
        }

        #endregion

        #region			データメンバ

        private string fSymbolicText="";
        private string fNewText="";
        private string fRemark="";
        private string fBase="";
        private string fOffset="";
        private string fBit="";

		#endregion

		#region 			インターフェース

		#endregion

        //20190816 ラベルエディットぽい挙動にする 
        private bool FirstPaint = true;

        #region 			エンジン
        /// <summary>
        /// シンボルリストからの編集
        /// </summary>
        /// <param name="iSymbolicText">系統名</param>
        /// <param name="iPhysAddr">物理アドレス</param>
        /// <param name="iRemark">注釈</param>
        public AddSymbolForm(string iSymbolicText, string iPhysAddr, string iRemark, string iBase, 
            string iOffset, string iBit, SymbolicListView slw, int iLocationX, int iLocationY)
        {
            // Both old address fields get the same value: CheckAddrText compares with oldPhysAddr
            // and CheckPhysicalAddress with oldNew.
            oldSym = iSymbolicText;
            oldPhysAddr = iPhysAddr;
            oldNew = iPhysAddr;
            IsEdit = true;
            mySymListView = slw;
            InitializeComponent();

            this.AcceptButton = this.OKBut;
            this.CancelButton = this.CancelBut;
            this.ApplyButton = this.ApplyBtn;
            this.CloseReally = true;
            OriginalTextBox.AllEnabled = true;
            PhysAddrBox.AllEnabled = true;
            RemarkBox.AllEnabled = true;
            BaseBox.AllEnabled = true;
            OffsetBox.AllEnabled = false;
            BitBox.AllEnabled = false;

            OriginalTextBox.Text = iSymbolicText;
            PhysAddrBox.Text = iPhysAddr;
            RemarkBox.Text = iRemark;
            BaseBox.Text = iBase;
            OffsetBox.Text = iOffset;
            BitBox.Text = iBit;
            this.ApplyBtn.Hide();

            // PC builds drop the custom caption bar, use a standard sizable window and shrink by
            // the menu bar height. This constructor calls SetMyFormStyle directly, whereas the add
            // constructor calls the override that also runs base.SetFormStyle.
            if (PlcForm.PCVersion)
            {
                this.isTouchForm = false;

                // base.SetFormStyle
                this.Controls.Remove(this.captionBar);
                this.ControlBox = true;
                this.MinimizeBox = false;
                this.MaximizeBox = false;
                this.ClientPanel.Dock = DockStyle.Fill;
                this.ClientPanel.BackColor = System.Drawing.SystemColors.Control;
                this.FormBorderStyle = FormBorderStyle.Sizable;

                this.OffsetSoftkeyHeight = -4;
                this.OffsetStatusHeight = -4;
                this.XPLocationExamine = false;
                this.CloseReally = true;
                this.Height -= CalraDor.Display.MenuBarHeight;
            }
            else
            {
                this.SetMyFormStyle();
            }
            // Centres the form on the given point: for a 358 by 285 form at (400, 300), the
            // location is (400 - 179, 300 - 142) = (221, 158).
            this.Location = new Point(iLocationX - this.Width / 2, iLocationY - this.Height / 2);
            this.SendShowKeyboardVisible = true;

            
            // A non-empty base opens the dialog in reference mode. Checking ReferenceButton fires
            // ReferenceButton_CheckedChanged, which clears the prefilled physical address in
            // PhysAddrBox.
            if (iBase != null && iBase != "")
            {
                this.ValueButton.Checked = false;
                this.ReferenceButton.Checked = true;
                PhysAddrBox.Enabled = false;
                this.BaseBox.Enabled = true;
                this.OffsetBox.Enabled = true;
                this.BitBox.Enabled = true;
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (FirstPaint)
            {
                // Selecting all the text lets typing replace the name, as when editing a label.
                OriginalTextBox.Focus();
                OriginalTextBox.SelectAll();
                FirstPaint = false;
            }
        }

        public AddSymbolForm(SymbolicListView slw, int iLocationX, int iLocationY)
        {
            // Add mode: IsEdit stays false and the old values stay null. The designer leaves
            // ValueButton checked, so a new symbol starts with a physical address.
            mySymListView = slw;
            InitializeComponent();

            this.AcceptButton = this.OKBut;
            this.CancelButton = this.CancelBut;
            this.ApplyButton = this.ApplyBtn;
            this.CloseReally = true;
            OriginalTextBox.AllEnabled = true;
            PhysAddrBox.AllEnabled = true;
            RemarkBox.AllEnabled = true;
            BaseBox.AllEnabled = true;
            OffsetBox.AllEnabled = false;
            BitBox.AllEnabled = false;

            this.ApplyBtn.Hide();

            if (PlcForm.PCVersion)
            {
                this.isTouchForm = false;

                // base.SetFormStyle
                this.Controls.Remove(this.captionBar);
                this.ControlBox = true;
                this.MinimizeBox = false;
                this.MaximizeBox = false;
                this.ClientPanel.Dock = DockStyle.Fill;
                this.ClientPanel.BackColor = System.Drawing.SystemColors.Control;
                this.FormBorderStyle = FormBorderStyle.Sizable;

                this.OffsetSoftkeyHeight = -4;
                this.OffsetStatusHeight = -4;
                this.XPLocationExamine = false;
                this.CloseReally = true;
                this.Height -= CalraDor.Display.MenuBarHeight;
            }
            else
            {
                this.SetFormStyle();
            }
            this.Location = new Point(iLocationX - this.Width / 2, iLocationY - this.Height / 2);
            this.SendShowKeyboardVisible = true;
        }

        public override void SetFormStyle()
        {
            base.SetFormStyle();
            this.SetMyFormStyle();
        }
        private void SetMyFormStyle()
        {
            // Only suspends and resumes layout; it changes no properties.
            this.SuspendLayout();
            this.ResumeLayout();
        }
        public override void SetControlsColor()
        {
            // On PC builds the system colours set in the constructor are kept.
            if (!PlcForm.PCVersion)
            {
                base.SetControlsColor();
            }
        }
        #endregion

		#region 			メソッド

		#region  		見ための初期化
        private static bool IsNum(char c)
        {
            // Accepts ASCII digits only, so full-width digits are not numbers here.
            if ('0' <= c && c <= '9') return true;
            return false;
        }
        /// <summary>
        /// シンボル名として正当な文字ならTrue、それ以外はFalse
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsSymbolicCharacter(char c)
        {
            if (IsNum(c)) return true;
            if ('a' <= c && c <= 'z') return true;
            if ('A' <= c && c <= 'Z') return true;
            if (c == '_') return true;
            return false;
        }
        private bool CheckSymbolicText(string stext)
        {
            // A null or empty name fails.
            if (stext == null) return false;
            if (stext == "") return false;
            // In edit mode an unchanged name returns false; ApplyAddSymbol reports it as already
            // present but lets the user continue.
            if (IsEdit && stext == oldSym) return false;
            if (stext != oldSym)
            {
                // A new name must use only ASCII letters, digits and '_', must not start with a
                // digit, and must not already be in the list view: "2abc" fails, while "abc_1"
                // passes if it is absent.
                foreach (char c in stext)
                    if (!IsSymbolicCharacter(c)) return false;
                if (IsNum(stext[0])) return false;
            }
            return (!mySymListView.ContainsSym(stext));
        }

        private bool CheckAddrText(string atext)
        {
            // True only for non-empty text that differs from oldPhysAddr; in add mode every
            // non-empty text passes.
            if (atext == null || atext == "") return false;
            if (atext == oldPhysAddr) return false;
            if (atext != oldPhysAddr) return true;
            return false;
        }
        public static bool AllNum(string txt) {
            // An empty string returns true; CheckNewTextStatic rejects empty text before calling
            // this.
            foreach(char c in txt){
                if(!IsNum(c)) return false;
            }
            return true;
        }
        /// <summary>
        /// getterとcheckerに分けた
        /// </summary>
        /// <param name="nText"></param>
        /// <returns></returns>
        public bool CheckPhysicalAddress(string nText)
        {
           if(nText == null || nText == "") return false;
           // A '#' prefix marks an integer constant and a '*' prefix a float constant; PlcArg
           // checks the rest of the text.
           if(nText[0] == '#') return PlcArg.IsConst(nText.Substring(1));
           if(nText[0] == '*') return PlcArg.IsFloatConst(nText.Substring(1));
           // In edit mode the original address is accepted without checking it again.
           if (IsEdit && nText == oldNew) return true;
           {
               return CheckNewTextStatic(nText);
           }
        }
        public static bool CheckNewTextStatic(string nText)
        {

            if (nText == null) return false;
            if (nText == "") return false;
            // An all-digit text is a memory index that must be below Config.NumberPlcMemSize. If
            // that size were 10000, "9999" would pass and "10000" would fail; a text too long for
            // an int raises OverflowException and fails.
            if (AllNum(nText))
            {
                try
                {
                    if (Config.NumberPlcMemSize <= Convert.ToInt32(nText)) return false;
                }
                catch (OverflowException)
                {
                    return false;
                }
                return true;
            }
            // Otherwise only four digits, a '.' and two digits are accepted: "0012.05" passes,
            // "12.5" and "-1" fail.
            if (nText.Length == 7 && IsNum(nText[0]) && IsNum(nText[1]) && IsNum(nText[2]) && IsNum(nText[3])
                    && nText[4] == '.' && IsNum(nText[5]) && IsNum(nText[6]))
            {
                return true;
            }
            return false;
        }
        private bool CheckOffset(string offs) {
           // An empty offset returns true.
           foreach(char c in offs) {
               if (c < '0' || '9' < c) return false;
           }
           return true;
        }
		#endregion

		#endregion

        #region Callback by touchButton
        /// <summary>
        /// Returns false and leaves the dialog open on any failure. Warnings about a duplicate or
        /// unchanged name or address can be overridden with Yes; format and reference errors
        /// cannot.
        /// </summary>
        private bool ApplyAddSymbol() {
            // fSymbolicText and fNewText are overwritten before any check, but the other fields
            // only after the warning is accepted.
            this.fSymbolicText = "";
            #region シンボル名から空白を除く
            {
                // Removes ' ' only, so "a b" becomes "ab"; tabs and other whitespace stay.
                string AAyy = this.OriginalTextBox.Text;
                for (int i = 0; i < AAyy.Length; i++) {
                    char xx = AAyy[i];
                    if (xx == ' ') continue;
                    this.fSymbolicText += xx.ToString();
                }
            }
            #endregion
            this.fNewText=PhysAddrBox.Text;
            // An enabled address box means value mode.
            bool xxx = PhysAddrBox.Enabled;
            bool ccc=false;
            // ccc is true in value mode when the address is empty or equals the old one; in
            // reference mode the address is never faulted here.
            if (!CheckAddrText(fNewText) & xxx) ccc=true;
            // Editing only the remark leaves the name unchanged, so CheckSymbolicText fails, and
            // the address unchanged, so ccc is true. The message then lists both, and Yes still
            // continues.
            if (!CheckSymbolicText(fSymbolicText)| ccc) {
                string qqq = PLC_Language.Err23;
                if (fSymbolicText == oldSym || (oldPhysAddr == fNewText & ccc))
                {
                    if(fSymbolicText == oldSym)
                        qqq = qqq + " : " + PLC_Language.Symbol_already;
                    if(oldPhysAddr == fNewText)
                        qqq = qqq + " : " + PLC_Language.Adr_Alrdy;
                }
                if (fSymbolicText == null || fSymbolicText == "")
                    qqq = qqq + " : " +PLC_Language.Symbol_Empty;
                if ((fNewText == null || fNewText == ""))
                    if (ccc)
                        qqq = qqq + " : " + PLC_Language.Adr_Null;

                if (TelmeDor.VELRETORMessageBox.Show(this, qqq, PLC_Language.Err47, TelmeDor.VELRETORMessageBoxButtons.YesNo, 
                    TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button1)
                    != TelmeDor.VELRETORDialogResult.Yes) return false;
            }

            this.fRemark = this.RemarkBox.Text;
            this.fBase = this.BaseBox.Text;
            this.fOffset = this.OffsetBox.Text;
            this.fBit = this.BitBox.Text;
            if (fReference) fReference = false;
            // In add mode the old values are null, so both flags become true.
            if (fSymbolicText != oldSym) fSymbAddr_Value_Change = true;
            else fSymbAddr_Value_Change = false;
            if (oldPhysAddr != fNewText) fPhysAddr_Value_Change = true;
            else fPhysAddr_Value_Change = false;

            if (this.ValueButton.Checked)
            {
                // In value mode a malformed address always aborts, with no override.
                if (!CheckPhysicalAddress(fNewText))
                {
                    TelmeDor.VELRETORMessageBox.Show(this, PLC_Language.Err48);
                    return false;
                }
            }
            else
            {
                fReference = true;
                // In reference mode the base box must name an existing symbol that is not itself a
                // reference (empty BaseName), so references are only one level deep.
                tPlcSymb fSymbFile = mySymListView.GetSymb(fBase);
                #region Reference
                {
                    #region シンボルが登録されているかどうか調べる
                    if (fSymbFile == null)
                    {
                        TelmeDor.VELRETORMessageBox.Show(this, PLC_Language.Err49);
                        return false;
                    }
                    #endregion
                    #region ベースアドレスを使用していないかどうか調べる
                    if (fSymbFile.BaseName != null && fSymbFile.BaseName != "")
                    {
                        TelmeDor.VELRETORMessageBox.Show(this, PLC_Language.Err50);
                        return false;
                    }
                    #endregion
                    #region オフセットの入力に誤りがないか調べる
                    // Digits only; an empty offset passes.
                    if (!CheckOffset(fOffset))
                    {
                        TelmeDor.VELRETORMessageBox.Show(this, PLC_Language.Err51);
                        return false;
                    }
                    #endregion
                    #region オフセット + インデックスがメモリサイズを超えていないかどうか判断
                    try
                    {
                        // With base index 100 and offset "20", 120 must be below NumberPlcMemSize.
                        // An empty or overflowing offset makes Convert throw into the empty catch,
                        // so this bound is then skipped.
                        if (Config.NumberPlcMemSize <= Convert.ToInt32(fOffset) + fSymbFile.Index)
                        {
                            TelmeDor.VELRETORMessageBox.Show(this, PLC_Language.Err52);
                            return false;
                        }
                    }catch{}
                    #endregion
                    #region ビットの入力に誤りがないか確認
                    try
                    {
                        // An empty bit box skips the check. Otherwise the bit must be 0 to 31 and,
                        // when the base symbol's Type converts to a non-negative int, bit + type
                        // must also be 0 to 31. Bit 10 with type 16 gives 26 and passes; bit 20
                        // with type 16 gives 36 and fails.
                        if (BitBox.Text != "")
                        {
                            int bit = Convert.ToInt32(BitBox.Text);
                            int type = Convert.ToInt32(fSymbFile.Type);
                            int ttt2 = bit;
                            if(0<=type)
                                ttt2 = bit + type;
                            if (bit < 0 || bit > 31 || ttt2 < 0 || ttt2 > 31)
                                throw new System.ApplicationException();
                        }
                    }catch{
                        // Non-numeric bit or type text and the explicit ApplicationException all
                        // end here with Err53.
                        TelmeDor.VELRETORMessageBox.Show(this, PLC_Language.Err53);
                        return false;
                    }
                    #endregion
                }
                #endregion
            }
            return true;
        }
        private void OKBut_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a modal form ends ShowDialog; None keeps the dialog open so
            // the user can correct the input.
            if (this.ApplyAddSymbol())
                this.DialogResult = DialogResult.OK;
            else
            {
                this.DialogResult = DialogResult.None;
                return;
            }
            this.Close();
        }

        private void CancelBut_Click(object sender, System.EventArgs e)
        {
            // Cancel does not touch the properties; they keep their initial or last applied
            // values.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void ValueButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Acts only when the button becomes checked. Clearing the reference boxes keeps a
            // stale base, offset or bit out of the fields copied by ApplyAddSymbol.
            if (this.ValueButton.Checked)
            {
                this.PhysAddrBox.Enabled = true;
                this.BaseBox.Enabled = false;
                this.OffsetBox.Enabled = false;
                this.BitBox.Enabled = false;
                BaseBox.Text = "";
                OffsetBox.Text = "";
                BitBox.Text = "";
            }
        }

        private void ReferenceButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.ReferenceButton.Checked)
            {
                // With the address box disabled, ApplyAddSymbol skips the address checks and takes
                // the reference branch.
                this.PhysAddrBox.Enabled = false;
                this.BaseBox.Enabled = true;
                this.OffsetBox.Enabled = true;
                this.BitBox.Enabled = true;
                PhysAddrBox.Text = "";
            }
        }

        private void ApplyBut_Click(object sender, System.EventArgs e) {
            // On success the modal dialog ends with Yes instead of OK; on failure DialogResult is
            // left unchanged.
            if (ApplyAddSymbol())
                this.DialogResult = DialogResult.Yes;
        }

        #endregion


        #region Windows フォーム デザイナで生成されたコード
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: ValueButton starts checked, and only the two CheckedChanged and three
        /// Click handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSymbolForm));
            this.OriginalTextBox = new TelmeDor.NumericTextBox();
            this.PhysAddrBox = new TelmeDor.NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.OKBut = new MelbeDor.CancelAcceptButton();
            this.CancelBut = new MelbeDor.CancelAcceptButton();
            this.label3 = new System.Windows.Forms.Label();
            this.RemarkBox = new TelmeDor.NumericTextBox();
            this.ValueButton = new System.Windows.Forms.RadioButton();
            this.ReferenceButton = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.BaseBox = new TelmeDor.NumericTextBox();
            this.OffsetBox = new TelmeDor.NumericTextBox();
            this.BitBox = new TelmeDor.NumericTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ApplyBtn = new TelmeDor.VELRETORButton();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            resources.ApplyResources(this.captionBar, "captionBar");
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.ApplyBtn);
            this.ClientPanel.Controls.Add(this.label6);
            this.ClientPanel.Controls.Add(this.BitBox);
            this.ClientPanel.Controls.Add(this.OffsetBox);
            this.ClientPanel.Controls.Add(this.BaseBox);
            this.ClientPanel.Controls.Add(this.label5);
            this.ClientPanel.Controls.Add(this.label4);
            this.ClientPanel.Controls.Add(this.ReferenceButton);
            this.ClientPanel.Controls.Add(this.ValueButton);
            this.ClientPanel.Controls.Add(this.RemarkBox);
            this.ClientPanel.Controls.Add(this.label3);
            this.ClientPanel.Controls.Add(this.CancelBut);
            this.ClientPanel.Controls.Add(this.OKBut);
            this.ClientPanel.Controls.Add(this.label2);
            this.ClientPanel.Controls.Add(this.label1);
            this.ClientPanel.Controls.Add(this.PhysAddrBox);
            this.ClientPanel.Controls.Add(this.OriginalTextBox);
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            // 
            // OriginalTextBox
            // 
            this.OriginalTextBox.AllEnabled = true;
            this.OriginalTextBox.HideSelection = false;
            resources.ApplyResources(this.OriginalTextBox, "OriginalTextBox");
            this.OriginalTextBox.Name = "OriginalTextBox";
            this.OriginalTextBox.VisibleDecimal = true;
            this.OriginalTextBox.VisibleHashMark = false;
            this.OriginalTextBox.VisibleIncrement = true;
            this.OriginalTextBox.VisibleNegative = true;
            // 
            // PhysAddrBox
            // 
            this.PhysAddrBox.AllEnabled = true;
            this.PhysAddrBox.HideSelection = false;
            resources.ApplyResources(this.PhysAddrBox, "PhysAddrBox");
            this.PhysAddrBox.Name = "PhysAddrBox";
            this.PhysAddrBox.VisibleDecimal = true;
            this.PhysAddrBox.VisibleHashMark = false;
            this.PhysAddrBox.VisibleIncrement = true;
            this.PhysAddrBox.VisibleNegative = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // OKBut
            // 
            resources.ApplyResources(this.OKBut, "OKBut");
            this.OKBut.Name = "OKBut";
            this.OKBut.Click += new System.EventHandler(this.OKBut_Click);
            // 
            // CancelBut
            // 
            resources.ApplyResources(this.CancelBut, "CancelBut");
            this.CancelBut.Name = "CancelBut";
            this.CancelBut.Click += new System.EventHandler(this.CancelBut_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // RemarkBox
            // 
            this.RemarkBox.AllEnabled = true;
            this.RemarkBox.HideSelection = false;
            resources.ApplyResources(this.RemarkBox, "RemarkBox");
            this.RemarkBox.Name = "RemarkBox";
            this.RemarkBox.VisibleDecimal = true;
            this.RemarkBox.VisibleHashMark = false;
            this.RemarkBox.VisibleIncrement = true;
            this.RemarkBox.VisibleNegative = true;
            // 
            // ValueButton
            // 
            this.ValueButton.Checked = true;
            resources.ApplyResources(this.ValueButton, "ValueButton");
            this.ValueButton.Name = "ValueButton";
            this.ValueButton.TabStop = true;
            this.ValueButton.CheckedChanged += new System.EventHandler(this.ValueButton_CheckedChanged);
            // 
            // ReferenceButton
            // 
            resources.ApplyResources(this.ReferenceButton, "ReferenceButton");
            this.ReferenceButton.Name = "ReferenceButton";
            this.ReferenceButton.CheckedChanged += new System.EventHandler(this.ReferenceButton_CheckedChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // BaseBox
            // 
            this.BaseBox.AllEnabled = true;
            resources.ApplyResources(this.BaseBox, "BaseBox");
            this.BaseBox.HideSelection = false;
            this.BaseBox.Name = "BaseBox";
            this.BaseBox.VisibleDecimal = true;
            this.BaseBox.VisibleHashMark = false;
            this.BaseBox.VisibleIncrement = true;
            this.BaseBox.VisibleNegative = false;
            // 
            // OffsetBox
            // 
            this.OffsetBox.AllEnabled = true;
            resources.ApplyResources(this.OffsetBox, "OffsetBox");
            this.OffsetBox.Name = "OffsetBox";
            this.OffsetBox.VisibleDecimal = true;
            this.OffsetBox.VisibleHashMark = false;
            this.OffsetBox.VisibleIncrement = false;
            this.OffsetBox.VisibleNegative = true;
            // 
            // BitBox
            // 
            this.BitBox.AllEnabled = true;
            resources.ApplyResources(this.BitBox, "BitBox");
            this.BitBox.HideSelection = false;
            this.BitBox.Name = "BitBox";
            this.BitBox.VisibleDecimal = true;
            this.BitBox.VisibleHashMark = false;
            this.BitBox.VisibleIncrement = true;
            this.BitBox.VisibleNegative = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // ApplyBtn
            // 
            this.ApplyBtn.BorderColor = System.Drawing.SystemColors.GrayText;
            this.ApplyBtn.BorderRounded = true;
            this.ApplyBtn.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.ApplyBtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.Inactiv;
            this.ApplyBtn.CaptureFocus = true;
            this.ApplyBtn.EnableBeepByDown = false;
            this.ApplyBtn.EnableStay = false;
            this.ApplyBtn.GlyphImage = null;
            this.ApplyBtn.ImageChangeClick = true;
            this.ApplyBtn.ImageChecked = false;
            this.ApplyBtn.ImageFromTwoBitmap = false;
            this.ApplyBtn.ImageMiddle = false;
            this.ApplyBtn.ImageNextText = false;
            this.ApplyBtn.ImageTransparent = false;
            this.ApplyBtn.ImageZoomFit = false;
            this.ApplyBtn.Inactiv = false;
            this.ApplyBtn.InactivVisible = false;
            resources.ApplyResources(this.ApplyBtn, "ApplyBtn");
            this.ApplyBtn.Multiline = false;
            this.ApplyBtn.Name = "ApplyBtn";
            this.ApplyBtn.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.ApplyBtn.VisibleFocus = true;
            this.ApplyBtn.Click += new System.EventHandler(this.ApplyBut_Click);
            // 
            // AddSymbolForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSizeMain = new System.Drawing.Size(354, 259);
            this.Name = "AddSymbolForm";
            this.SavedBounds = new System.Drawing.Rectangle(15, 176, 358, 285);
            this.ClientPanel.ResumeLayout(false);
            this.ClientPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
