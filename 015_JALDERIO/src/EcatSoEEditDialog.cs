/*
 * Edits one tSoEParam value as text. The caller passes the parameter and its current text to
 * SetData, which shows Min/Max labels or a length/maximum panel depending on the data type, then
 * fills the text box and caption. Every edit is rechecked with par.CheckValue, which colours the
 * box and enables or disables Save. Save writes the text through par.SetValue only when
 * Attr.DataLen is at most 4; otherwise it just closes with OK, and the caller reads the text back
 * through GetString. SetData must run before any edit or Save click, because both handlers read
 * par.
 */
using System;
using System.Windows.Forms;

using TelmeDor;
using CalraDor;

namespace JALDERIO
  {
  public partial class EcatSoEEditDialog : TouchRealForm
    {
    /// <summary>
    /// Set by SetData, read by the validation and save handlers, and released in DisposeAll.
    /// </summary>
    tSoEParam par;

    #region Constructors and Destructors
    public EcatSoEEditDialog()
      {
      captionBar.MoveBtnVisible = true;

      InitializeComponent();
      SetMultiChannel = false;
      MultiChannel = false;
      AutoDrawCaption = false;
      // Runs after InitializeComponent because it colours the controls created there.
      SetMyFormStyle();
      CloseReally = true;

      captionBar.MoveBtnVisible = true;

      // Resource strings replace the fixed "Save"/"Cancel" texts set in the designer.
      velretorB_Cancel.Text = ZentaDex_Resource.Cancel;
      velretorB_Save.Text = ZentaDex_Resource.Save;

      EnabledTopMost = true;
      SendShowKeyboardVisible = true;
      }


    #endregion Constructors and Destructors


    #region Methods
    /// <summary>
    /// For parameters with DataLen above 4 this text is the only result, because Save does not
    /// write it into par.
    /// </summary>
    public string GetString()
      {
      return textB_data.Text;
      }

    public override void SetFormStyle()
      {
      base.SetFormStyle();
      SetMyFormStyle();
      }

    /// <summary>
    /// Copies the form's current colours onto the text boxes and panel, and gives both buttons the
    /// shared Display colours.
    /// </summary>
    void SetMyFormStyle()
      {
      this.SuspendLayout();
      this.ForeColor = this.ForeColor;
      this.BackColor = this.BackColor;

      textB_data.BackColor = this.BackColor;
      textB_data.ForeColor = this.ForeColor;
      nTextB_Len.BackColor = this.BackColor;
      nTextB_Len.ForeColor = this.ForeColor;

      Pan_LenMax.BackColor = this.BackColor;
      Pan_LenMax.ForeColor = this.ForeColor;
      nText_Max.BackColor = this.BackColor;
      nText_Max.ForeColor = this.ForeColor;

      velretorB_Cancel.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      velretorB_Save.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);

      this.ResumeLayout();
      }

    protected override void DisposeAll()
      {
      par  = null;

      base.DisposeAll();
      }

    protected override void OnActivated(EventArgs e)
      {
      base.OnActivated(e);
      }

    public void SetData(tSoEParam _par, string _data)
      {
      par = _par;
      // Only the parameter with IDN number 267 masks its input with '*'; '\0' turns masking off.
      textB_data.PasswordChar = (_par.GetIDNNum() == 267) ? '*' : '\0';

      // Numeric types show their range in the Min/Max labels. All other types show the current
      // length against a maximum instead.
      if (par.Attr.DataType == attrDataType.Decimal ||
          par.Attr.DataType == attrDataType.Float ||
          par.Attr.DataType == attrDataType.HexaDec ||
          par.Attr.DataType == attrDataType.UnsigDec)
        {
        lab_Max.Visible = true;
        lab_Max.Text = par.Max;
        lab_Min.Visible = true;
        lab_Min.Text = par.Min;
        Pan_LenMax.Visible = false;
        if (par.Attr.DataType != attrDataType.HexaDec)
          {
          textB_data.AllEnabled = false;
          }
        else
          {
          textB_data.AllEnabled = true;
          }
        }
      else
        {
        textB_data.AllEnabled = true;
        lab_Max.Visible = false;
        lab_Min.Visible = false;
        Pan_LenMax.Visible = true;

        if (par.Attr.DataType == attrDataType.IDN)
          {
          nText_Max.Text = "8";
          }
        else if (par.Attr.DataType == attrDataType.Name)
          {
          // The maximum length for a Name is DataObjectLen * 10 + 2, so a DataObjectLen of 3 gives
          // 32.
          nText_Max.Text = ((par.Attr.DataObjectLen * 10)+2).ToString();
          }
        else
          {
          nText_Max.Text = par.ValueListMaxLen.ToString();
          }
        // Gives the starting length; textB_data_TextChanged updates it after each edit.
        nTextB_Len.Text = _data.Length.ToString();
        }
      // Setting Text fires textB_data_TextChanged, which validates the starting value and sets the
      // Save button's initial state.
      textB_data.Text = _data;

      captionBar.Text = par.Name;
      // Appends the unit in brackets, so name "Speed" with unit "rpm" becomes "Speed [rpm]".
      if (par.Unit != null && par.Unit.Length > 0)
        captionBar.Text += " ["+par.Unit+"]";
      }

    #endregion Methods


    #region Event Handling
    private void velretorB_Save_Click(object sender, EventArgs e)
      {
      // If SetValue rejects the text, an error box appears and the dialog stays open.
      if ((int)par.Attr.DataLen <= 4)
        {
        if (par.SetValue(textB_data.Text))
          {
          DialogResult = DialogResult.OK;
          Close();
          }
        else
          VELRETORMessageBox.Show(this, ZentaDex_Resource.ECAT_SoEParSetErr);
        }
      else
        {
        DialogResult = DialogResult.OK;
        Close();
        }
      }


    private void velretorB_Cancel_Click(object sender, EventArgs e)
      {
      DialogResult = DialogResult.Cancel;
      Close();
      }


    //================================================================
    private void textB_data_TextChanged(object sender, EventArgs e)
      {
      // An invalid value turns the box to the error colour and blocks Save, including the
      // Enter-key path, which checks Enabled.
      if (!par.CheckValue(textB_data.Text))
        {
        textB_data.BackColor = Display.ColorError;
        velretorB_Save.Enabled = false;
        }
      else
        {
        textB_data.BackColor = Display.ColorEditBack;
        velretorB_Save.Enabled = true;
        }
      // Forces the custom button to repaint in its new enabled state.
      velretorB_Save.Invalidate();
      nTextB_Len.Text = textB_data.Text.Length.ToString();
      }


    //===============================================================
    private void EcatSoEEditDialog_Load(object sender, EventArgs e)
      {
      Location = Display.Center(this);
      }


    //===============================================================
    private void OnKeyUpHandler(object sender, KeyEventArgs e)
      {
      // enter : click na Save
      if (e.KeyCode == Keys.Return)
        if (velretorB_Save.Enabled)
          velretorB_Save_Click(null, null);
      }
    #endregion Event Handling

    protected override void UserScreenCheck()
      {
      }


    /// <summary>
    /// Ensures focus and select-all happen only on the first paint, so later repaints keep the
    /// user's cursor position.
    /// </summary>
    bool firstOpen = true;
    protected override void OnPaint(PaintEventArgs e)
      {
      base.OnPaint(e);
      //výběr čísla do InputBoxu
      if (firstOpen)
        {
        firstOpen = false;
        textB_data.Focus();
        textB_data.SelectAll();
        }
      }

    #region Resize
    protected override void OnResize(EventArgs e)
      {
      // Width is fixed at 336 and height is clamped to 139–500; for example, a requested height of
      // 600 becomes 500.
      if (Width < 336 || Width > 336)
        Width = 336;
      if (Height < 139) Height = 139;
      if (Height > 500) Height = 500;

      base.OnResize(e);
      }

    #endregion


    #region Auto Resize
    public override void DoResizeControls()
      {
      }

    public override void StoreOriginalSizes()
      {
      }

    #endregion

    }
  }
