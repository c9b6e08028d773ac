/*
 * Shows a form of 18 rows where each row picks a PLC scope item with two parameters in an
 * AnalPickBoxes control and shows its live value beside it. A form timer calls GetValue for every
 * row. GetValue reads the value through Direct.Service.Oscilloscope.GetScopeValRtPlc and shows it
 * either as text in a VELRETORLabel or, for the two selections that address a single bit, as a
 * SwitchControl in the same place. Double-clicking a value label opens a shared NumericTextBox
 * over it; pressing Return writes the typed value to a PLC bit, register or double, and toggling a
 * switch writes its bit directly, both refused while the plum access protection is set. The row
 * setup is saved to and loaded from .ana text files, and the last path is kept in the registry
 * value PathSymIO so the open dialog can start there.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;

using TelmeDor;
using CalraDor;
using AlnoTo;
using Direct = AlnoTo.Direct;
using Common = AlnoTo.Common;

namespace ServiceApps
{
    /// <summary>
    /// The fields index and textBox are shared between labelValue_DoubleClick, textBox_KeyDown and
    /// textBox_Leave, so only one value can be edited at a time.
    /// </summary>
    public class NewSymIOTest : TouchForm
    {
        /// <summary>
        /// Width at which the row controls were last resized; it stays 0 until OnResize sees a
        /// width change.
        /// </summary>
        private int saveWidth;

        /// <summary>
        /// Number of rows; both control arrays are created with length 18 and the timer loop runs
        /// to maxNr, so these must stay equal.
        /// </summary>
        readonly int maxNr;
        private System.Windows.Forms.Label label;
        private NumericTextBox textBox;
        private VELRETORLabel[] labelValue;
        private SwitchControl[] bitsValue;
        /// <summary>
        /// Scratch values for the current GetValue call: id is the pick-box selection minus one,
        /// param1 and param2 are the parsed parameter texts, and dValue receives the read result by
        /// ref.
        /// </summary>
        private uint param1;
        private uint param2;
        private uint id;
        private double dValue;
        /// <summary>
        /// Row currently being edited in textBox; set by labelValue_DoubleClick and read by
        /// textBox_KeyDown when Return is pressed.
        /// </summary>
        private int index;
        /// <summary>
        /// Path of the last .ana file opened, as read from or written to the registry; when empty,
        /// the open dialog starts without a folder or file name.
        /// </summary>
        private string strPathFile;
        /// <summary>
        /// Caption and message texts; these English defaults are replaced by SetLanguageModified,
        /// which the constructor calls.
        /// </summary>
        private string strCap;
        private string strErr;
        private string strErrVal;
        private string strErrOpen;
        private string strErrSave;
        /// <summary>
        /// Left edge of the value column; the constructor rescales it as 470 divided by
        /// Config.ScaleDPI, and ResizeIoTestControls uses it to work out the free width.
        /// </summary>
        private int widthPBox;
        /// <summary>
        /// Chooses the layout: when true the value controls and edit box go into ClientPanel, with
        /// a computed pick-box height and panel scrolling; otherwise they are added into
        /// analPickBoxes1, which fills the panel and scrolls them itself.
        /// </summary>
        private bool ScrollWithCaption;

        private System.ComponentModel.IContainer components;

        private VelretorMenuItem miNew;
        private VelretorMenuItem miOpen;
        private VelretorMenuItem miSave;
        private VelretorMenuItem miFullSym;
        private VelretorMenuItem miSym5;
        private VelretorMenuItem miSym6;
        private VelretorMenuItem miSym7;
        private VelretorMenuItem miSym8;
        private VelretorMenuItem miSym9;
        private AnalPickBoxes analPickBoxes1;
        private FileDialogOpenNew ofd;
        private FileDialogSaveNew sfd;

        /// <summary>
        /// Builds the form in a fixed order: designer controls first, then form settings, the pick
        /// boxes, one label and one switch per row, the dialogs, the saved path, the bit-box item
        /// lists, and finally the timer handler and language texts.
        /// </summary>
        public NewSymIOTest()
        {
            maxNr       = 18;
            label       = new System.Windows.Forms.Label();
            labelValue  = new VELRETORLabel[18];
            bitsValue   = new SwitchControl[18];
            strPathFile = "";
            strCap      = "Sym Analyser";
            strErr      = "Error";
            strErrVal   = "Error Value";
            strErrOpen  = "File open error";
            strErrSave  = "File save error";
            widthPBox   = 470;

            ChannelIndex = -1;    // Not chanel relevant
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            // Layout stays suspended while all rows are built and is resumed once, after the
            // bit-box item lists are set.
            SuspendLayout();

            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            FormClass = FormClassEnum.ScriptEditor;

            captionBar.MoveBtnVisible = true;

            Text = "Symbolic IO test";
            // Row pitch in pixels, scaled for DPI; with a ScaleDPI of 1 it is 33, so with
            // distanceTop 0 the row controls are 30 high at tops 1, 34, 67 and so on.
            int offsetH = Convert.ToInt32(32 / Config.ScaleDPI) + 1;
            analPickBoxes1.Lead = Convert.ToInt32(32 / Config.ScaleDPI) + 1;
            analPickBoxes1.NrOfBoxes = maxNr;
            // Only with ScrollWithCaption does the pick-box control get a computed height of 20
            // plus one pitch per row; otherwise it docks to fill the panel.
            if (ScrollWithCaption)
            {
                analPickBoxes1.Height = 20 + maxNr * offsetH;
            }
            else
            {
                analPickBoxes1.Dock = DockStyle.Fill;
            }
            analPickBoxes1.VisibleHex = true;
            analPickBoxes1.Validated += new AnalPickBoxes.ValidatedDelegate(analPickBoxes1_Validated);
            if (ScrollWithCaption)
            {
                ClientPanel.AutoScroll = true;
            }
            analPickBoxes1.EnableAutoScroll = true;
            widthPBox = Convert.ToInt32(470 / Config.ScaleDPI);
            int distanceTop = Convert.ToInt32(20 / Config.ScaleDPI);
            // The header label sits at the top of the value column, above the first row.
            label.Location = new Point(widthPBox, 1);
            label.Text = "Value";
            label.TextAlign = ContentAlignment.TopCenter;
            ClientPanel.Controls.Add(label);
            ClientPanel.MouseDown += new MouseEventHandler(ClientPanel_MouseDown);

            for (int i = 0; i < labelValue.Length; i++)
            {
                // Without ScrollWithCaption the rows are placed inside analPickBoxes1, so they
                // start at its top instead of below the header offset.
                if (!ScrollWithCaption)
                {
                    distanceTop = 0;
                }
                labelValue[i] = new VELRETORLabel();
                // The name holds the row number as text; labelValue_DoubleClick parses it back
                // into index.
                labelValue[i].Name = i.ToString();
                labelValue[i].Click += new EventHandler(NewSymIOTest_Click);
                labelValue[i].MouseDown += new MouseEventHandler(labelValue_MouseDown);
                labelValue[i].DoubleClick += new EventHandler(labelValue_DoubleClick);
                labelValue[i].TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
                // Label and switch of a row get the same rectangle; CheckControlAddRemove makes
                // only one of them visible, so they never show stacked.
                labelValue[i].Bounds = new Rectangle(widthPBox, distanceTop + i * offsetH + 1, 100, offsetH - 3);
                labelValue[i].Text = "-";
                if (ScrollWithCaption)
                {
                    ClientPanel.Controls.Add(labelValue[i]);
                }
                else
                {
                    analPickBoxes1.AddControls(labelValue[i]);
                }

                // The switch name is "switch" plus the row number; NewSymIOTest_CheckStateChanged
                // strips those six characters to find the row again, so the prefix must not
                // change.
                bitsValue[i] = new SwitchControl();
                bitsValue[i].VisibleValue = true;
                bitsValue[i].Name = "switch" + i.ToString();
                bitsValue[i].CheckStateChanged += new CancelEventHandler(NewSymIOTest_CheckStateChanged);
                bitsValue[i].Bounds = new Rectangle(widthPBox, distanceTop + i * offsetH + 1, 100, offsetH - 3);
                bitsValue[i].Text = "-";
                if (ScrollWithCaption)
                {
                    ClientPanel.Controls.Add(bitsValue[i]);
                }
                else
                {
                    analPickBoxes1.AddControls(bitsValue[i]);
                }
            }
            // Sending the pick boxes to the back keeps the value column added to ClientPanel drawn
            // above it.
            analPickBoxes1.SendToBack();
            ofd.SetParentForm(this);
            sfd.SetParentForm(this);
            // Save offers only the .ana filter, while open also offers all files;
            // SetLanguageModified sets both again after a language change.
            sfd.Filter = CommonText.TextFilesFilterAna;
            ofd.Filter = CommonText.TextFilesFilterAna + "|" + CommonText.TextFilesFilterAll;

            // Loads strPathFile before any open dialog or drag-drop can use it.
            RegistryRead();
            // Each pick box gets the symbol list from Config.ListPlcScopeSymb as its selectable
            // items.
            for (int i = 0; i < analPickBoxes1.Boxes.Length; i++)
            {
                analPickBoxes1.Boxes[i].SetBitBoxItems = Config.ListPlcScopeSymb;
            }
            ResumeLayout(false);

            // Timer ticks drive the polling in NewSymIOTest_TimerTick; the timer itself is enabled
            // in OnLoad.
            TimerTick += new VELRETORFormPanel.TimerEvent(NewSymIOTest_TimerTick);
            SetMyFormStyle();
            SendShowKeyboardVisible = true;
            ServiceWindow = true;
            EnableCaptionTextCutoff = true;

            SetLanguageModified();
            // miSym9 is wired here, while the handlers of New, Open, Save and Full IO are attached
            // in InitializeComponent.
            miSym9.Command += new VelretorMenuItem.tCommand(miSym9_Command);
        }

        /// <summary>
        /// Both overrides have no body; row widths are adjusted by ResizeIoTestControls from OnLoad
        /// and OnResize instead.
        /// </summary>
        public override void DoResizeControls()
        {
        }

        public override void StoreOriginalSizes()
        {
        }

        /// <summary>
        /// Runs the base styling first so this.BackColor and ForeColor hold the new colours before
        /// SetMyFormStyle copies them to the rows.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }
        /// <summary>
        /// Applies the form colours to every value label and the pick boxes, and the edit colours
        /// to textBox; textBox is created only on the first double-click, hence the null check.
        /// </summary>
        private void SetMyFormStyle()
        {
            SuspendLayout();
            if (textBox != null)
            {
                textBox.BackColor = Display.ColorEditBack;
                textBox.ForeColor = Display.ColorEditText;
            }
            for (int i = 0; i < labelValue.Length; i++)
            {
                labelValue[i].SetColors(this.BackColor,
                                        this.ForeColor,
                                      Display.ColorActiveBorder);
            }
            analPickBoxes1.BackColor = this.BackColor;
            analPickBoxes1.ForeColor = this.ForeColor;
            ResumeLayout();
        }

        /// <summary>
        /// Sets the PLC language culture first so every PLC_Language lookup below returns text in
        /// the current language; the base method runs last.
        /// </summary>
        protected override void SetLanguageModified()
        {
            // alle Beschriftungen aus Languagedatei holen *******************
            MelbeDor.PLC_Language.Culture = TelmeDor.Language.Culture;

            miSym9.Text = MelbeDor.PLC_Language.ServiceClearBounds;
            sfd.Filter = CommonText.TextFilesFilterAna;
            ofd.Filter   = CommonText.TextFilesFilterAna + "|" + CommonText.TextFilesFilterAll;
            Text = MelbeDor.PLC_Language.ServiceAnalyserSymbolicIO;
            label.Text   = MelbeDor.PLC_Language.ServiceValue;
            Caption = MelbeDor.PLC_Language.ServiceAnalyserSymbolic;
            strCap      = MelbeDor.PLC_Language.ServiceAnalyserSym;
            strErr      = MelbeDor.PLC_Language.ServiceError;
            strErrVal   = MelbeDor.PLC_Language.ServiceErrorValue;
            strErrOpen  = MelbeDor.PLC_Language.ServiceErrorFileOpen;
            strErrSave  = MelbeDor.PLC_Language.ServiceErrorFileSave;
            miNew.Text  = ResourceDirectory.MenuNew;
            miOpen.Text = ResourceDirectory.FileDialogOpen;
            miSave.Text = ResourceDirectory.miSave;
            miFullSym.Text = MelbeDor.PLC_Language.ServiceIOFull;
            base.SetLanguageModified();
        }

        /// <summary>
        /// Passes wheel events to the base unchanged.
        /// </summary>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            base.MouseWheelEvent(e, Clicks, Delta);
        }
        
        /// <summary>
        /// Disposes the controls this class creates itself and clears their references; the dialogs
        /// are also owned by components, which Dispose(bool) releases.
        /// </summary>
        protected override void DisposeAll()
        {
            if (textBox != null)
            {
                textBox.Dispose();
            }
            textBox = null;
            if (label != null)
            {
                label.Dispose();
            }
            label = null;
            if (ofd != null) ofd.Dispose();
            ofd = null;
            if (sfd != null) sfd.Dispose();
            sfd = null;

            for (int i = 0; i < labelValue.Length; i++)
            {
                if (labelValue[i] != null) labelValue[i].Dispose();
            }
            for (int i = 0; i < bitsValue.Length; i++)
            {
                if (bitsValue[i] != null) bitsValue[i].Dispose();
            }
            base.DisposeAll();
        }

        #region Anzeige der Werte
        /// <summary>
        /// Polls all rows on each tick, so every shown value is refreshed at the timer rate.
        /// </summary>
        private void NewSymIOTest_TimerTick(object sender, EventArgs e)
        {
            for (int i = 0; i < maxNr; i++)
            {
                GetValue(i);
            }
        }
        /// <summary>
        /// Reads one row's value and updates its display. Rows with no selection (box index below
        /// 1) show "-"; rows with an empty first parameter keep their old text. Selections 1 and 4
        /// (id 0 and 3) show the row as a switch. Parse or read failures land in the catch, which
        /// shows a red "-" and turns the switch off.
        /// </summary>
        private void GetValue(int index)
        {
            if (analPickBoxes1.Boxes[index].GetBitBoxIndex < 1)
            {
                labelValue[index].Text = "-";
                return;
            }
            id = (uint)(analPickBoxes1.Boxes[index].GetBitBoxIndex - 1);
            string[] values = new string[2];
            values[0] = analPickBoxes1.Boxes[index].p1box.Text;
            if (values[0] == "")
            {
                return;
            }
            values[1] = analPickBoxes1.Boxes[index].p2box.Text;
            bool switched = ((id == 0) || (id == 3));
            CheckControlAddRemove(switched, index);

            if (id >= 0)
            {
                try
                {
                    // An empty or non-numeric parameter makes Convert.ToUInt32 throw, so such a
                    // row shows the red error state.
                    param1 = Convert.ToUInt32(values[0]);
                    param2 = Convert.ToUInt32(values[1]);
                    Direct.Service.Oscilloscope.GetScopeValRtPlc(id, param1, param2, ref dValue);
                    // Hex form is used only when the row's trigger box is checked and the value is
                    // whole: 255.0 shows as "xFF", while 2.5 falls back to decimal text.
                    long llValue = (long)dValue;
                    if (analPickBoxes1.Trigs[index].Checked && llValue == dValue)
                    {
                        labelValue[index].Text = "x" + String.Format("{0:X}", llValue);
                    }
                    else
                    {
                        // A comma from the culture's number format becomes a point, so 2,5 is
                        // shown as 2.5.
                        labelValue[index].Text = (dValue).ToString().Replace(",", ".");
                    }
                    labelValue[index].ForeColor = Color.Black;
                    if (switched)
                    {
                        // Any nonzero reading turns the switch on.
                        bitsValue[index].Checked = (dValue != 0.0);
                    }
                }
                catch
                {
                    if (switched)
                    {
                        bitsValue[index].Checked = false;
                    }
                    labelValue[index].Text = "-";
                    labelValue[index].ForeColor = Color.Red;
                }
            }
        }
        /// <summary>
        /// Shows the switch for bit rows and the label otherwise; both share one rectangle.
        /// </summary>
        private void CheckControlAddRemove(bool add, int index)
        {
            bitsValue[index].Visible = (add);
            labelValue[index].Visible = (!add);
        }
        #endregion
        #region DragDrop
        /// <summary>
        ///  Überschreibt private Methode OnDragDropPrivate.
        /// </summary>
        protected override void OnDragDropPrivate(string[] filenames, int dropevent)
        {
            // Only the first dropped file is used, and only when its extension is .ana in any
            // letter case; the base handler runs either way.
            if (filenames.Length != 0 && filenames[0].Length > 0)
            {
                FileInfo fileinfo = new FileInfo(filenames[0]);
                if (fileinfo.Extension.ToLower() == ".ana")
                {
                    OpenFile(fileinfo.FullName);
                }
            }
            base.OnDragDropPrivate(filenames, dropevent);
        }
        #endregion

        #region Controls
        /// <summary>
        /// Grows the value column to fill the form: the width is 100 plus however much the form is
        /// wider than widthPBox + 123. For example, with widthPBox 470 and a form width of 700,
        /// fixWidth is 593 and the columns become 207 wide. Any exception during this layout is
        /// ignored.
        /// </summary>
        private void ResizeIoTestControls()
        {
            try
            {
                if (labelValue[0] != null)
                {
                    int width = 100;
                    int fixWidth = widthPBox + 100 + 23;
                    if (Width > fixWidth)
                    {
                        width = width + (Width - fixWidth);
                    }
                    // textBox is resized only while it sits in ClientPanel; in the other layout it
                    // keeps the bounds it got on double-click.
                    if (ClientPanel.Controls.Contains(textBox))
                    {
                        textBox.Size = new Size(width, 23);
                    }
                    label.Size = new Size(width, 20);
                    for (int i = 0; i < labelValue.Length; i++)
                    {
                        labelValue[i].Size = new Size(width, labelValue[i].Height);
                    }
                    for (int i = 0; i < bitsValue.Length; i++)
                    {
                        bitsValue[i].Size = new Size(width, bitsValue[i].Height);
                    }
                }
            }
            catch { }
        }
        protected override void OnLoad(System.EventArgs e)
        {
            TimerEnabled = true;
            // Because saveWidth stays 0 until OnResize sees a width change, this call sizes the
            // columns even when no resize has happened yet.
            if (saveWidth == 0)
            {// Workaround fuer Touch, kommt sonst erst am Ende des ersten Zeichenzyklus
                ResizeIoTestControls();
            }
            base.OnLoad(e);
        }
        protected override void OnResize(System.EventArgs e)
        {
            // labelValue[0] is null until the constructor's row loop runs, and OnResize can fire
            // earlier, during InitializeComponent; resizing also runs only when the width actually
            // changed.
            if ((Width != saveWidth) && (labelValue[0] != null))
                {
                saveWidth = Width;
                ResizeIoTestControls();
            }
            base.OnResize(e);
        }
        /// <summary>
        /// Handler for the pick boxes' Validated event; it does nothing.
        /// </summary>
        private void analPickBoxes1_Validated(int index)
        {
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            RemoveTextbox();
        }
        private void ClientPanel_MouseDown(object sender, MouseEventArgs e)
        {
            RemoveTextbox();
        }
        /// <summary>
        /// Does not remove the edit box itself: it moves focus to the header label, so the box
        /// loses focus and textBox_Leave can take it out of its container.
        /// </summary>
        private void RemoveTextbox()
        {
            if (textBox != null)
            {
                if (textBox.Focused)
                {// wenn textbox focussed: Fokus von der Textbox auf einen Label verschieben, damit diese dispose werden kann
                    label.Focus();
                }
            }
        }
        private void NewSymIOTest_Click(object sender, EventArgs e)
        {
            RemoveTextbox();
        }
        private void labelValue_MouseDown(object sender, MouseEventArgs e)
        {
            RemoveTextbox();
        }
        /// <summary>
        /// Opens the shared edit box over the double-clicked value label. The row comes from the
        /// label's name; if that name is not a number, index keeps the previously edited row. The
        /// box is created once and reused, with its event handlers attached only when it is
        /// created.
        /// </summary>
        private void labelValue_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                index = Convert.ToInt32(((Control)sender).Name);
            }
            catch { }
            if (textBox == null)
            {
                textBox = new NumericTextBox();
                textBox.Name = "textboxSymValue";
                textBox.BackColor = Display.ColorEditBack;
                textBox.ForeColor = Display.ColorEditText;
                textBox.VisibleNegative = true;
                textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
                textBox.LostFocus += new EventHandler(textBox_LostFocus);
                textBox.Leave += new EventHandler(textBox_Leave);
            }
            // Hex input is allowed for selections 3 and 6, and for 2 and 5 when the trigger box is
            // checked, so a value shown as "x..." can be edited as hex; otherwise input is
            // decimal, with negatives hidden for the bit selections 1 and 4.
            if ((analPickBoxes1.Boxes[index].GetBitBoxIndex == 3) || (analPickBoxes1.Boxes[index].GetBitBoxIndex == 6)
                || (analPickBoxes1.Trigs[index].Checked && ((analPickBoxes1.Boxes[index].GetBitBoxIndex == 2) || (analPickBoxes1.Boxes[index].GetBitBoxIndex == 5)))) 
            {// 0x...
                textBox.AllEnabled = true;
            }
            else
            {
                textBox.AllEnabled = false;
                if ((analPickBoxes1.Boxes[index].GetBitBoxIndex == 1) || (analPickBoxes1.Boxes[index].GetBitBoxIndex == 4))
                {
                    textBox.VisibleNegative = false;
                }
                else
                {
                    textBox.VisibleNegative = true;
                }
            }
            // The box takes the label's rectangle; if it is shorter it is centred, so a 30-pixel
            // label and a 23-pixel box move the box down 3 pixels.
            textBox.Bounds = labelValue[index].Bounds;
            if (textBox.Height < labelValue[index].Height)
            {// wenn Label größer als textbox, Textbox einmitteln
                textBox.Top += ((labelValue[index].Height - textBox.Height) / 2);
            }
            // The current display text is the starting value, so a hex display such as "xFF"
            // arrives with the x prefix that textBox_KeyDown understands.
            textBox.Text = labelValue[index].Text;
            if (ScrollWithCaption)
            {
                if (!ClientPanel.Controls.Contains(textBox))
                {
                    ClientPanel.Controls.Add(textBox);
                }
            }
            else
            {
                analPickBoxes1.AddControls(textBox);
            }
            textBox.BringToFront();
            textBox.Focus();
            textBox.SelectAll();
        }
        /// <summary>
        /// Removes the edit box from whichever container the layout put it in, first moving focus
        /// to the form if the box still has it.
        /// </summary>
        private void textBox_Leave(object sender, EventArgs e)
        {
            if (ScrollWithCaption)
            {
                if (ClientPanel.Controls.Contains(textBox))
                {
                    if (textBox.Focused)
                    {
                        this.Focus();
                    }
                    ClientPanel.Controls.Remove(textBox);
                }
            }
            else
            {
                if ((analPickBoxes1 != null) && (analPickBoxes1.ContainsControl(textBox)))
                {
                    if (textBox.Focused)
                    {
                        this.Focus();
                    }
                    analPickBoxes1.RemoveControl(textBox);
                }
            }
        }
        private void textBox_LostFocus(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Writes a single PLC bit when a user toggles a row switch; changes made by GetValue are
        /// not user changes and are skipped here. Setting e.Cancel refuses the toggle when access
        /// is protected, a parameter is empty, or anything throws.
        /// </summary>
        private void NewSymIOTest_CheckStateChanged(object sender, CancelEventArgs e)
        {
            try
            {
                SwitchControl cx = (SwitchControl)sender;
                if (cx.CheckedByUsers)
                {
                    if (Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.plum])
                    {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc12_SVRC);
                        e.Cancel = true;
                        return;
                    }
                    // The name "switch12" minus its first six characters gives row 12.
                    int j = Convert.ToInt32(cx.Name.Remove(0, 6));
                    if ((analPickBoxes1.Boxes[j].p1box.Text == "") || (analPickBoxes1.Boxes[j].p2box.Text == ""))
                    {
                        e.Cancel = true;
                        return;
                    }
                    int register = Convert.ToInt32(analPickBoxes1.Boxes[j].p1box.Text);
                    // The shift yields 1 << p2: for p2 = 0 pos is 31 and bit is 1, and for p2 = 5
                    // pos is 26 and bit is 0x20.
                    int pos = 31 - Convert.ToInt32(analPickBoxes1.Boxes[j].p2box.Text);
                    uint bit = 0x80000000u >> pos;
                    if (cx.Checked)
                    {
                        Direct.PLC.Registers.PlcSetBit(register, (int)bit, 1);
                    }
                    else
                    {
                        Direct.PLC.Registers.PlcSetBit(register, (int)bit, 0);
                    }
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Handles Return without Alt. It writes the typed value to the PLC according to the row's
        /// selection, then removes the edit box. Selections outside 1 to 6, or empty text, skip the
        /// write but still close the box; access protection, an empty first parameter or a bad
        /// value return early and leave the box open. Any other exception is shown with strErr as
        /// title.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Alt == false)
                {
                    if (e.KeyCode == Keys.Return)
                    {
                        if ((analPickBoxes1.Boxes[index].GetBitBoxIndex >= 1) && (analPickBoxes1.Boxes[index].GetBitBoxIndex < 7))
                        {
                            if (Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.plum])
                            {
                                VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc12_SVRC);
                                return;
                            }
                            int mod = analPickBoxes1.Boxes[index].GetBitBoxIndex % 3;
                            string strval = textBox.Text;
                            bool blHex = false;
                            if (strval.Length > 0)
                            {
                                // A leading x or X marks hex input and is stripped before parsing,
                                // so "xFF" is parsed as FF.
                                if ((strval[0] == 'x') || (strval[0] == 'X'))
                                {
                                    strval = strval.Substring(1, strval.Length - 1);
                                    blHex = true;
                                }
                                int register = 0;
                                if (analPickBoxes1.Boxes[index].p1box.Text.Length == 0)
                                {
                                    return;
                                }
                                // The first parameter is the register number passed to every PLC
                                // write below.
                                int boxindex = (Convert.ToInt32(analPickBoxes1.Boxes[index].p1box.Text));
                                if ((analPickBoxes1.Boxes[index].GetBitBoxIndex == 1) || (analPickBoxes1.Boxes[index].GetBitBoxIndex == 4))
                                {
                                    try
                                    {
                                        if (blHex)
                                        {
                                            register = Convert.ToInt32(CMath.HexToInt(strval));
                                        }
                                        else
                                        {
                                            register = Convert.ToInt32(strval);
                                        }
                                    }
                                    catch
                                    {
                                        VELRETORMessageBox.Show(this, strErrVal);
                                        return;
                                    }
                                    int pos = 31 - Convert.ToInt32(analPickBoxes1.Boxes[index].p2box.Text);
                                    uint bit = 0x80000000u >> pos;
                                    // Bit rows treat any nonzero input as set and 0 as clear,
                                    // using the same 1 << p2 mask as the switch handler.
                                    if (register == 0)
                                    {
                                        Direct.PLC.Registers.PlcSetBit(boxindex, (int)bit, 0);
                                    }
                                    else
                                    {
                                        Direct.PLC.Registers.PlcSetBit(boxindex, (int)bit, 1);
                                    }
                                }
                                else if ((analPickBoxes1.Boxes[index].GetBitBoxIndex == 3) || (analPickBoxes1.Boxes[index].GetBitBoxIndex == 6))
                                {
                                    double dvalue = 0;
                                    try
                                    {
                                        if (blHex)
                                        {
                                            dvalue = CMath.HexToInt(strval);
                                        }
                                        else
                                        {
                                            // Typed points are turned into
                                            // TelmeDor.Language.NumberDecimalSeparator before
                                            // parsing, undoing the comma-to-point change made for
                                            // display.
                                            dvalue = Convert.ToDouble(strval.Replace(".", TelmeDor.Language.NumberDecimalSeparator));
                                        }
                                    }
                                    catch
                                    {
                                        VELRETORMessageBox.Show(this, strErrVal);
                                        return;
                                    }
                                    Direct.PLC.Registers.PlcSetDouble(boxindex, dvalue);
                                }
                                else
                                {
                                    // The remaining selections, 2 and 5, write a whole register.
                                    try
                                    {
                                        if (blHex)
                                        {
                                            register = Convert.ToInt32(CMath.HexToInt(strval));
                                        }
                                        else
                                        {
                                            register = Convert.ToInt32(strval);
                                        }
                                    }
                                    catch
                                    {
                                        VELRETORMessageBox.Show(this, strErrVal);
                                        return;
                                    }
                                    Direct.PLC.Registers.PlcSetReg(boxindex, register);
                                }
                            }
                        }
                        if (textBox.Focused)
                        {// wenn textbox focussed: Fokus von der Textbox auf den Principal verschieben, damit diese dispose werden kann
                            this.Focus();
                        }
                        // The box is removed from the container that matches the layout, as in
                        // textBox_Leave.
                        if (!ScrollWithCaption && (analPickBoxes1 != null))
                        {
                            analPickBoxes1.RemoveControl(textBox);
                        }
                        else
                        {
                            ClientPanel.Controls.Remove(textBox);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(this, ex.Message, strErr);
            }
        }
        #endregion

        #region Dateien öffnen/speichern
        /// <summary>
        /// Fills strPathFile from the value PathSymIO under RegistryPathName\Programs. When
        /// Config.RkeyMain is a hive other than HKEY_CURRENT_USER and yields no path, the same
        /// value under HKEY_CURRENT_USER is tried. CreateSubKey makes the base key if it is
        /// missing; any registry error is swallowed, leaving strPathFile at what was read so far.
        /// </summary>
        private void RegistryRead()
        {
            try
            {
                if (Config.RkeyMain != Registry.CurrentUser)
                {
                    RegistryKey basekey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                    using (basekey.OpenSubKey(Config.RegistryPathName, true)) { }
                    RegistryKey pathkey = basekey.OpenSubKey("Programs", false);
                    basekey.Close();
                    if (pathkey != null)
                    {
                        strPathFile = pathkey.GetValue("PathSymIO", "").ToString();
                        pathkey.Close();
                    }
                    else strPathFile = "";
                    if (strPathFile == "")
                    {
                        basekey = Registry.CurrentUser.CreateSubKey(Config.RegistryPathName);
                        using (basekey.OpenSubKey(Config.RegistryPathName, true)) { }
                        pathkey = basekey.OpenSubKey("Programs", false);
                        basekey.Close();
                        if (pathkey != null)
                        {
                            strPathFile = pathkey.GetValue("PathSymIO", "").ToString();
                            pathkey.Close();
                        }
                    }
                }
                else
                {
                    RegistryKey basekey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                    using (basekey.OpenSubKey(Config.RegistryPathName, true)) { }
                    RegistryKey pathkey = basekey.OpenSubKey("Programs", false);
                    basekey.Close();
                    if (pathkey != null)
                    {
                        strPathFile = pathkey.GetValue("PathSymIO", "").ToString();
                        pathkey.Close();
                    }
                    else strPathFile = "";
                }
            }
            catch { }
        }
        /// <summary>
        /// Stores the path under RkeyMain only, creating the keys as needed; strPathFile is updated
        /// only after SetValue succeeds.
        /// </summary>
        private void RegistryWrite(string pathname)
        {
            try
            {
                RegistryKey pathkey, subpath;

                pathkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                pathkey.OpenSubKey(Config.RegistryPathName, true);
                subpath = pathkey.CreateSubKey("Programs");
                subpath.OpenSubKey("Programs", true);
                subpath.SetValue("PathSymIO", pathname);
                subpath.Close();
                pathkey.Close();
                strPathFile = pathname;
            }
            catch { }
        }

        /// <summary>
        /// Resets the pick boxes and sets the window text back to the caption, dropping the file
        /// name.
        /// </summary>
        private void miNew_Command()
        {
            analPickBoxes1.SetInitControls();
            Text = Caption;
        }
        /// <summary>
        /// Starts the dialog in the folder and on the name of the last file when one is known.
        /// </summary>
        private void miOpen_Command()
        {
            if (strPathFile != "")
            {
                FileInfo file = new FileInfo(strPathFile);
                ofd.InitialDirectory = file.DirectoryName;
                ofd.FileName = file.Name;
            }
            else
            {
                ofd.InitialDirectory = strPathFile;
                ofd.FileName = "";
            }
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                OpenFile(ofd.FileName);
            }
        }
        /// <summary>
        /// Loads the row setup from the file into the pick boxes and shows the file in the window
        /// text; drag-drop uses it too. The path goes to the registry only when it differs from
        /// strPathFile; any read or parse error shows the open error message.
        /// </summary>
        private void OpenFile(string fileName)
        {
            try
            {
                using (var readFile = new StreamReader(fileName))
                {
                    analPickBoxes1.Open(readFile);
                    Text = strCap + " - " + fileName;
                }
                if (strPathFile != fileName)
                {
                    RegistryWrite(fileName);
                }
            }
            catch
            {
                VELRETORMessageBox.Show(this, strCap + ": " + strErrOpen);
            }
        }
        /// <summary>
        /// Saves the row setup to a chosen file. Overwriting an existing file is refused while
        /// ncdisk access protection is set, but a new file may still be written. After writing,
        /// EventFileModifiedFire reports the path and whether the file existed before.
        /// </summary>
        private void miSave_Command()
        {
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    bool exists = new FileInfo(sfd.FileName).Exists;

                    if ((exists == true) && (Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.ncdisk]))
                    {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        return;
                    }
                    using (var writeFile = new StreamWriter(sfd.FileName))
                    {
                        analPickBoxes1.Save(writeFile);
                        Text = strCap + " - " + sfd.FileName;
                    }
                    VELRETOREventClass.EventFileModifiedFire(sfd.FileName, exists);
                }
                catch
                {
                    VELRETORMessageBox.Show(this, strCap + ": " + strErrSave);
                }
            }
        }
        #endregion

        /// <summary>
        /// Asks the host to open the full IO test form with this form's channel index and view
        /// parameter.
        /// </summary>
        private void miFullSym_Command()
        {
            EventNewWindowFire(FormClassEnum.SymIOTestFull, "SIOTestFull", ChannelIndex, ViewParam, null, true);
        }
	/// <summary>
	/// Calls ClearBoundsService on softkeyForm when one is set.
	/// </summary>
	private void miSym9_Command()
        {
            if (softkeyForm != null)
            {
                softkeyForm.ClearBoundsService();
            }
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Releases the designer container, which also owns ofd and sfd because they were created
        /// with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Creates the menu items, the pick boxes and the two file dialogs, and adds the items to
        /// the main menu in the order New, Open, Save, miSym5, miSym6, Full IO, miSym7, miSym8,
        /// miSym9.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.miNew = new VelretorMenuItem();
            this.miOpen = new VelretorMenuItem();
            this.miSave = new VelretorMenuItem();
            this.miFullSym = new VelretorMenuItem();
            this.miSym5 = new VelretorMenuItem();
            this.miSym6 = new VelretorMenuItem();
            this.miSym7 = new VelretorMenuItem();
            this.miSym8 = new VelretorMenuItem();
            this.miSym9 = new VelretorMenuItem();
            this.analPickBoxes1 = new AnalPickBoxes();
            this.ofd = new CalraDor.FileDialogOpenNew( this.components );
            this.sfd = new CalraDor.FileDialogSaveNew( this.components );
            this.SuspendLayout();
            this.mainMenuVELRETOR.MenuItems.Add( this.miNew );
            this.mainMenuVELRETOR.MenuItems.Add( this.miOpen );
            this.mainMenuVELRETOR.MenuItems.Add( this.miSave );
            this.mainMenuVELRETOR.MenuItems.Add( this.miSym5 );
            this.mainMenuVELRETOR.MenuItems.Add( this.miSym6 );
            this.mainMenuVELRETOR.MenuItems.Add( this.miFullSym );
            this.mainMenuVELRETOR.MenuItems.Add( this.miSym7 );
            this.mainMenuVELRETOR.MenuItems.Add( this.miSym8 );
            this.mainMenuVELRETOR.MenuItems.Add( this.miSym9 );
            // 
            // miNew
            // 
            this.miNew.MenuImage = null;
            this.miNew.Text = "New";
            this.miNew.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            this.miNew.Command += new TelmeDor.VelretorMenuItem.tCommand( this.miNew_Command );
            // 
            // miOpen
            // 
            this.miOpen.MenuImage = null;
            this.miOpen.Text = "Open";
            this.miOpen.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            this.miOpen.Command += new TelmeDor.VelretorMenuItem.tCommand( this.miOpen_Command );
            // 
            // miSave
            // 
            this.miSave.MenuImage = null;
            this.miSave.Text = "Save";
            this.miSave.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            this.miSave.Command += new TelmeDor.VelretorMenuItem.tCommand( this.miSave_Command );
            // 
            // miFullSym
            // 
            this.miFullSym.MenuImage = null;
            this.miFullSym.Text = "Full IO";
            this.miFullSym.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            this.miFullSym.Command += new TelmeDor.VelretorMenuItem.tCommand( this.miFullSym_Command );
            // 
            // analPickBoxes1
            // 
            this.analPickBoxes1.Location = new System.Drawing.Point( 0, 0 );
            this.analPickBoxes1.Name = "analPickBoxes1";
            this.analPickBoxes1.Size = new System.Drawing.Size( 500, 488 );
            this.analPickBoxes1.TabIndex = 0;
            this.analPickBoxes1.Text = "analPickBoxes1";
            // 
            // NewSymIOTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size( 638, 516 );
            this.ClientPanel.Controls.Add( this.analPickBoxes1 );
            this.Location = new System.Drawing.Point( 0, 0 );
            this.Name = "NewSymIOTest";
            this.ResumeLayout( false );

        }
        #endregion
        #endregion
    }
}
