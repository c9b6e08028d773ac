/*
 * A dialog that collects a start number, a step and an optional trailing blank, then asks an
 * editor panel to renumber its text with the fixed character 'N'. The start and step live in
 * static fields, so every instance reopens with the last committed values. A constructor records
 * either a parent form or a parent panel, and Init builds, labels and colours the controls. OnLoad
 * centres the dialog over that parent and links its soft-key menu to the parent's active menu. The
 * OK path first copies the text-box contents into the static fields through the LostFocus
 * handlers, then calls TextRenumbering and closes; OnClosed shows the parent window again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;

namespace CalraDor
{
    /// <summary>
    /// 行番号の再割り当てを行う。
    /// パラメータは、静的フィールド
    /// </summary>
    public class RenumberForm : VELRETORFormBase
    {
        /// <summary>
        /// Set only by the form constructor; the panel constructor leaves it null and sets the
        /// inherited ParentPanel instead, so at most one of the two is non-null.
        /// </summary>
        private VELRETORForm parentForm = null;
        /// <summary>
        /// Screen offset of the panel's top-level control, added to the panel's Location, which is
        /// in its container's coordinates; stays 0 when there is no top-level control.
        /// </summary>
        private int offx;
        private int offy;

        /// <summary>
        /// Static, so shared by all instances and kept between openings; written only by the
        /// LostFocus handlers, which fall back to 10 and 1 when the text cannot be used.
        /// </summary>
        private static int istart = 10;		// start
        private static int istep = 1; 		// step

        private System.Windows.Forms.Label labelCharname;
        private System.Windows.Forms.Label labelChar;
        private System.Windows.Forms.Label labelNStart;
        private System.Windows.Forms.Label labelNStep;
        private System.Windows.Forms.Label labelSpace;
        private TelmeDor.NumericTextBox textBoxStart;
        private TelmeDor.NumericTextBox textBoxStep;
        private TelmeDor.VELRETORCheckBox checkBoxSpace;
        private Btn buttonOk;
        private Btn buttonCancel;
        private TelmeDor.VelretorMenuItem miOk;
        private TelmeDor.VelretorMenuItem miCancel;
        private TelmeDor.VelretorMenuItem mi2;
        private TelmeDor.VelretorMenuItem mi3;
        private TelmeDor.VelretorMenuItem mi4;
        private TelmeDor.VelretorMenuItem mi5;
        private TelmeDor.VelretorMenuItem mi6;
        private TelmeDor.VelretorMenuItem mi7;
        private TelmeDor.VelretorMenuItem mi8;

        /// <summary>
        /// フォームの表示
        /// </summary>
        /// <param name="parent"></param>
        public RenumberForm(VELRETORForm parent)
        {
            Init();
            parentForm = parent;
            // Cleared so OnLoad and miOk_Command take only the parent-form branches.
            ParentPanel = null;
            // Centres over the parent; with parent X 100, parent width 800 and this width 300, X =
            // 100 + (800 - 300) / 2 = 350.
            if (parentForm != null)
                this.Location = new System.Drawing.Point(
                    parentForm.Location.X + (parentForm.Width - this.Width) / 2,
                    parentForm.Location.Y + (parentForm.Height - this.Height) / 2);
        }

        /// <summary>
        /// フォームの表示
        /// </summary>
        /// <param name="parent"></param>
        public RenumberForm(VELRETORFormPanel parent)
        {
            Init();
            parentForm = null;
            ParentPanel = parent;
            // Both checks are needed: the panel may be null, or may not yet sit in a top-level
            // control, and then the offsets keep their default 0.
            if (ParentPanel != null && ParentPanel.TopLevelControl != null)
            {
                offx = ParentPanel.TopLevelControl.Left;
                offy = ParentPanel.TopLevelControl.Top;
            }
            if (ParentPanel != null)
                this.Location = new System.Drawing.Point(
                    ParentPanel.Location.X + (ParentPanel.Width - this.Width) / 2 + offx,
                    ParentPanel.Location.Y + (ParentPanel.Height - this.Height) / 2 + offy);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            // Must run first, since every following line uses controls it creates.
            InitializeComponent();
            // Replaces the designer's fixed English texts with resource strings.
            this.Text = ResourceMain.Renumbering;
            this.labelCharname.Text = ResourceMain.RenumberingChar;
            this.labelNStart.Text = ResourceMain.RenumberingStart;
            this.labelNStep.Text = ResourceMain.RenumberingStep;
            this.labelSpace.Text = ResourceMain.RenumberingBlank;
            this.buttonCancel.Text = ResourceMain.miCancel;
            this.miCancel.Text = ResourceMain.miCancel;
            this.buttonOk.Text = ResourceMain.miOK;
            this.miOk.Text = ResourceMain.miOK;

            this.BackColor = Display.ColorActiveForm;
            this.ForeColor = Display.ColorActiveText;
            this.labelChar.BackColor = this.BackColor;
            this.labelChar.ForeColor = this.ForeColor;
            this.labelCharname.BackColor = this.BackColor;
            this.labelCharname.ForeColor = this.ForeColor;
            this.labelNStart.BackColor = this.BackColor;
            this.labelNStart.ForeColor = this.ForeColor;
            this.labelNStep.BackColor = this.BackColor;
            this.labelNStep.ForeColor = this.ForeColor;
            this.labelSpace.BackColor = this.BackColor;
            this.labelSpace.ForeColor = this.ForeColor;
            this.textBoxStart.BackColor = Display.ColorEditBack;
            this.textBoxStart.ForeColor = Display.ColorEditText;
            this.textBoxStep.BackColor = Display.ColorEditBack;
            this.textBoxStep.ForeColor = Display.ColorEditText;
            this.checkBoxSpace.BackColor = this.BackColor;
            this.checkBoxSpace.ForeColor = this.ForeColor;
            // OK and Cancel get fixed green and red; the border is set to the back colour so no
            // separate outline shows.
            this.buttonOk.BackColor = Color.FromArgb(72, 188 , 132);
            this.buttonOk.ForeColor = Color.White;
            this.buttonOk.BorderColor = buttonOk.BackColor;
            this.buttonOk.SelectedBackColor = Color.Green;
            this.buttonCancel.BackColor = Color.FromArgb(220, 78, 78);
            this.buttonCancel.ForeColor = Color.White;
            this.buttonCancel.BorderColor = buttonCancel.BackColor;
            this.buttonCancel.SelectedBackColor = Color.Red;
            skeyAllMenu.ButtonBackColor = Display.ColorMenuBack;
            skeyAllMenu.ButtonBorderColor = Display.ColorMenuBorder;
            skeyAllMenu.ButtonForeColor = Display.ColorMenuFore;
            skeyAllMenu.ButtonSelectedColor = Display.ColorMenuSelect;

            // Shows the values committed last time, whatever instance committed them.
            textBoxStart.Text = istart.ToString();
            textBoxStep.Text = istep.ToString();
            this.EnabledTopMost = true;
            SendShowKeyboardVisible = true;
        }

        /// <summary>
        /// ロード初期化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Offsets are reset before the position is recomputed, so a panel without a top-level
            // control gives 0 rather than a value left from the constructor.
            offx = 0;
            offy = 0;
            if (parentForm != null)
                this.Location = new System.Drawing.Point(
                    parentForm.Location.X + (parentForm.Width - this.Width) / 2,
                    parentForm.Location.Y + (parentForm.Height - this.Height) / 2);
            if (ParentPanel != null)
            {
                if (ParentPanel.TopLevelControl != null)
                {
                    offx = ParentPanel.TopLevelControl.Left;
                    offy = ParentPanel.TopLevelControl.Top;
                }
                this.Location = new System.Drawing.Point(
                    ParentPanel.Location.X + (ParentPanel.Width - this.Width) / 2 + offx,
                    ParentPanel.Location.Y + (ParentPanel.Height - this.Height) / 2 + offy);
            }

            // Links this dialog's soft-key menu to its owner; ParentMenu is taken from the owner's
            // active menu only if it is not already set.
            skeyAllMenu.ThisForm = this;
            skeyAllMenu.ParentForm = parentForm;
            skeyAllMenu.ParentPanel = ParentPanel;
            if (parentForm != null)
            {
                this.softkeyForm = parentForm.softkeyForm;
                if (skeyAllMenu.ParentMenu == null)
                    skeyAllMenu.ParentMenu = parentForm.skeyAllMenu.ActiveMenu;
            }
            // If both owners were set, the panel's softkeyForm would win; the constructors never
            // set both.
            if (ParentPanel != null)
            {
                this.softkeyForm = ParentPanel.softkeyForm;
                if (skeyAllMenu.ParentMenu == null)
                    skeyAllMenu.ParentMenu = ParentPanel.skeyAllMenu.ActiveMenu;
            }
            // Without a softkeyForm the soft-key display is not switched to this dialog's menu.
            if (this.softkeyForm != null)
                this.softkeyForm.softkey.Menu = skeyAllMenu;
            base.OnLoad(e);
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            this.buttonOk.ButtonImage = null;
            this.buttonCancel.ButtonImage = null;
            // Gives control back to the owner, preferring the parent form; an owner already marked
            // disposed is skipped.
            if (skeyAllMenu.ParentForm != null && !skeyAllMenu.ParentForm.DisposedForm)
            {
                skeyAllMenu.ParentForm.ShowWindow();
            }
            else if (skeyAllMenu.ParentPanel != null && !skeyAllMenu.ParentPanel.DisposedForm)
            {
                skeyAllMenu.ParentPanel.ShowWindow();
            }
            base.OnClosed(e);
        }

        /// <summary>
        /// 確認
        /// </summary>
        void miOk_Command()
        {
            // A text box that still has focus has not raised LostFocus, so its text is not yet in
            // the static fields; calling the handler here commits it. This matters when OK comes
            // from the soft-key menu or the Return key rather than a button click.
            if (textBoxStart.Focused == true)
                textBoxStart_LostFocus(null, null);
            if (textBoxStep.Focused == true)
                textBoxStep_LostFocus(null, null);

            // The check box adds exactly one blank; otherwise the string stays empty.
            string space = "";
            if (checkBoxSpace.Checked == true)
            {
                space = " ";
            }
            // Only EditorWnd and BigEditorWnd panels are renumbered; with a parent form or any
            // other panel type, OK just closes the dialog. 'N' matches the fixed labelChar text.
            if (ParentPanel != null)
            {
                if (ParentPanel is EditorWnd)
                    (ParentPanel as EditorWnd).TextRenumbering('N', space, istart, istep);
                else if (ParentPanel is BigEditorWnd)
                    (ParentPanel as BigEditorWnd).TextRenumbering('N', space, istart, istep);
            }
            this.Close();
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        void miCancel_Command()
        {
            this.Close();
        }

        /// <summary>
        /// クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Commits both boxes unconditionally before the shared OK command runs.
            textBoxStart_LostFocus(null, null);
            textBoxStep_LostFocus(null, null);
            miOk_Command();
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            miCancel_Command();
        }

        /// <summary>
        /// Parses the start number. Empty text resets it to 10. Text that Convert.ToInt32 rejects,
        /// such as "abc" or a value outside Int32, throws, and the catch also resets it to 10. "25"
        /// gives 25. No range check is made, so 0 or a negative number is kept as typed.
        /// </summary>
        private void textBoxStart_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (textBoxStart.Text.Length > 0)
                    istart = Convert.ToInt32(textBoxStart.Text);
                else
                {
                    istart = 10;
                    textBoxStart.Text = "10";
                }
            }
            catch
            {
                istart = 10;
                textBoxStart.Text = "10";
            }
        }

        /// <summary>
        /// Same rules as the start box, with 1 as the fallback, so an empty or unparsable step
        /// becomes 1.
        /// </summary>
        private void textBoxStep_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (textBoxStep.Text.Length > 0)
                    istep = Convert.ToInt32(textBoxStep.Text);
                else
                {
                    istep = 1;
                    textBoxStep.Text = "1";
                }
            }
            catch
            {
                istep = 1;
                textBoxStep.Text = "1";
            }
        }

        /// <summary>
        /// Shared KeyDown handler for both text boxes, the check box and both buttons. Space runs a
        /// command only when the sender is one of the buttons. Escape closes the dialog, and the
        /// key is still forwarded afterwards. Return from any sender but Cancel runs OK and returns
        /// without forwarding. All other keys go to softkeyForm when there is one.
        /// </summary>
        private void textBoxStart_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                if (sender == buttonCancel)
                    miCancel_Command();
                if (sender == buttonOk)
                    miOk_Command();
            }
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Return && sender != buttonCancel)
            {
                this.miOk_Command();
                return;
            }
            if (softkeyForm != null)
                softkeyForm.OnKeyDown(sender, e);
        }

        /// <summary>
        /// Forwards every key release to the soft-key form so it sees matching key-up events.
        /// </summary>
        private void textBoxStart_KeyUp(object sender, KeyEventArgs e)
        {
            if (softkeyForm != null)
                softkeyForm.OnKeyUp(sender, e);
        }

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // The Btn controls are created with components as their container, so disposing the
            // container releases them along with it.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designerサポート用
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelCharname = new System.Windows.Forms.Label();
            this.labelChar = new System.Windows.Forms.Label();
            this.labelNStart = new System.Windows.Forms.Label();
            this.labelNStep = new System.Windows.Forms.Label();
            this.labelSpace = new System.Windows.Forms.Label();
            this.textBoxStart = new TelmeDor.NumericTextBox();
            this.textBoxStep = new TelmeDor.NumericTextBox();
            this.checkBoxSpace = new TelmeDor.VELRETORCheckBox();
            this.buttonOk = new Btn(this.components);
            this.buttonCancel = new Btn(this.components);
            this.miOk = new TelmeDor.VelretorMenuItem();
            this.miCancel = new TelmeDor.VelretorMenuItem();
            this.mi2 = new TelmeDor.VelretorMenuItem();
            this.mi3 = new TelmeDor.VelretorMenuItem();
            this.mi4 = new TelmeDor.VelretorMenuItem();
            this.mi5 = new TelmeDor.VelretorMenuItem();
            this.mi6 = new TelmeDor.VelretorMenuItem();
            this.mi7 = new TelmeDor.VelretorMenuItem();
            this.mi8 = new TelmeDor.VelretorMenuItem();
            this.SuspendLayout();
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miOk,
            this.miCancel,
            this.mi2,
            this.mi3,
            this.mi4,
            this.mi5,
            this.mi6,
            this.mi7,
            this.mi8});
            // 
            // labelCharname
            // 
            this.labelCharname.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, FontStyle.Regular);
            this.labelCharname.Location = new System.Drawing.Point(2, 10);
            this.labelCharname.Name = "labelCharname";
            this.labelCharname.Size = new System.Drawing.Size(178, 20);
            this.labelCharname.Text = "Character:";
            // 
            // labelChar
            // 
            this.labelChar.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, FontStyle.Regular);
            this.labelChar.Location = new System.Drawing.Point(180, 10);
            this.labelChar.Name = "labelChar";
            this.labelChar.Size = new System.Drawing.Size(80, 20);
            this.labelChar.Text = "N";
            // 
            // labelNStart
            // 
            this.labelNStart.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, FontStyle.Regular);
            this.labelNStart.Location = new System.Drawing.Point(2, 42);
            this.labelNStart.Name = "labelNStart";
            this.labelNStart.Size = new System.Drawing.Size(178, 20);
            this.labelNStart.Text = "Starting prog. number:";
            // 
            // labelNStep
            // 
            this.labelNStep.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, FontStyle.Regular);
            this.labelNStep.Location = new System.Drawing.Point(2, 74);
            this.labelNStep.Name = "labelNStep";
            this.labelNStep.Size = new System.Drawing.Size(178, 20);
            this.labelNStep.Text = "Escapement:";
            // 
            // labelSpace
            // 
            this.labelSpace.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, FontStyle.Regular);
            this.labelSpace.Location = new System.Drawing.Point(2, 108);
            this.labelSpace.Name = "labelSpace";
            this.labelSpace.Size = new System.Drawing.Size(210, 30);
            this.labelSpace.Text = "Blank char at the end:";
            // 
            // textBoxStart
            // 
            this.textBoxStart.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, FontStyle.Regular);
            this.textBoxStart.Location = new System.Drawing.Point(180, 42);
            this.textBoxStart.Name = "textBoxStart";
            this.textBoxStart.Size = new System.Drawing.Size(80, 20);
            this.textBoxStart.TabIndex = 9;
            this.textBoxStart.Text = "10";
            this.textBoxStart.VisibleDecimal = false;
            this.textBoxStart.LostFocus += new System.EventHandler(this.textBoxStart_LostFocus);
            this.textBoxStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyDown);
            this.textBoxStart.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyUp);
            // 
            // textBoxStep
            // 
            this.textBoxStep.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, FontStyle.Regular);
            this.textBoxStep.Location = new System.Drawing.Point(180, 74);
            this.textBoxStep.Name = "textBoxStep";
            this.textBoxStep.Size = new System.Drawing.Size(80, 20);
            this.textBoxStep.TabIndex = 10;
            this.textBoxStep.Text = "1";
            this.textBoxStep.VisibleDecimal = false;
            this.textBoxStep.LostFocus += new System.EventHandler(this.textBoxStep_LostFocus);
            this.textBoxStep.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyDown);
            this.textBoxStep.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyUp);
            // 
            // checkBoxSpace
            // 
            this.checkBoxSpace.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, FontStyle.Regular);
            this.checkBoxSpace.Location = new System.Drawing.Point(210, 108);
            this.checkBoxSpace.Name = "checkBoxSpace";
            this.checkBoxSpace.Size = new System.Drawing.Size(50, 30);
            this.checkBoxSpace.TabIndex = 11;
            this.checkBoxSpace.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyUp);
            this.checkBoxSpace.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyDown);
            // 
            // buttonOk
            // 
            this.buttonOk.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonOk.ButtonImage = null;
            this.buttonOk.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, FontStyle.Regular);
            this.buttonOk.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonOk.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonOk.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.buttonOk.Location = new System.Drawing.Point(20, 150);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.buttonOk.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonOk.Size = new System.Drawing.Size(100, 40);
            this.buttonOk.StayDown = false;
            this.buttonOk.TabIndex = 12;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            this.buttonOk.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyUp);
            this.buttonOk.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyDown);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonCancel.ButtonImage = null;
            this.buttonCancel.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, FontStyle.Regular);
            this.buttonCancel.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonCancel.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonCancel.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.buttonCancel.Location = new System.Drawing.Point(150, 150);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.buttonCancel.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonCancel.Size = new System.Drawing.Size(100, 40);
            this.buttonCancel.StayDown = false;
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyUp);
            this.buttonCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyDown);
            // 
            // miOk
            // 
            this.miOk.MenuImage = null;
            this.miOk.Text = "Ok";
            this.miOk.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miOk.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miOk_Command);
            // 
            // miCancel
            // 
            this.miCancel.MenuImage = null;
            this.miCancel.Text = "Cancel";
            this.miCancel.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miCancel.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miCancel_Command);
            // 
            // mi2
            // 
            this.mi2.MenuImage = null;
            this.mi2.Text = "";
            this.mi2.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // mi3
            // 
            this.mi3.MenuImage = null;
            this.mi3.Text = "";
            this.mi3.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // RenumberForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(268, 200);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.checkBoxSpace);
            this.Controls.Add(this.textBoxStep);
            this.Controls.Add(this.textBoxStart);
            this.Controls.Add(this.labelSpace);
            this.Controls.Add(this.labelNStep);
            this.Controls.Add(this.labelNStart);
            this.Controls.Add(this.labelChar);
            this.Controls.Add(this.labelCharname);
            this.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, FontStyle.Regular);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenumberForm";
            this.Text = "Renumbering";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
