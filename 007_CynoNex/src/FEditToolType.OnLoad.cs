/*
 * Loads the tool data of offset cell modCellNr on channel ChannelIndex into the tool type dialog
 * before it appears. A mill form reads mill compensation and solid data. With mill-lathe
 * correction enabled for the channel, it turns into a lathe form, moves the lathe controls into
 * place and also reads turn compensation, secondary correction, lathe shape and holder data. A
 * lathe form reads the turn data and, when modCellNrWear differs, takes the wear values and
 * possibly Q from that cell. Values pass through InchDetCalculatorIn and FormatString, and the
 * dAct* fields keep the numbers that CalcDminmaxValue and ChangeDiamRadiusLathe read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using AlnoTo;
using TelmeDor;
using MiriRel;
namespace CynoNex
{
  public partial class FEditToolType : TouchRealForm
  {
    /// <summary>
    /// All reads and control setup run inside one try block, so an uncaught exception anywhere in
    /// it stops the rest of the filling, reports the error and still lets the form load.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      try
      {
// Sets the mm or inch label from the channel's current G group 6 before any values are shown; the
// handler ignores the -1 value and reads ModalInfo.Ggroup itself.
ModalInfo_EventGCode(this.ChannelIndex, 6, -1, null);
this.GetLimitWearValue();
// Cell numbers are shown one-based with three digits, so modCellNr 4 gives N005; when the wear
// cell differs, say 11, the caption ends with the wear text and N012.
if (this.modCellNr == this.modCellNrWear)
  this.Text = this.Caption + " N" + (this.modCellNr + 1).ToString("D3");
else
  this.Text = this.Caption + " N" + (this.modCellNr + 1).ToString("D3") + " (" + COffset_Language.wear + " N" + (this.modCellNrWear + 1).ToString("D3") + ")";
int modCellNr = this.modCellNr;
int channelIndex = this.ChannelIndex;
// The kernel reads return 0 on success, the value named VELRETOR_RES_NO_ERROR; both codes start at
// -1 until a read overwrites them.
int resultSolid = -1;
int result = -1;
byte toolCounter = 0;
string comment = "";
AlnoTo.Direct.Channel.ToolSolid.eToolSolidType toolSolidType = default(AlnoTo.Direct.Channel.ToolSolid.eToolSolidType);
// Mill form: mill compensation and solid data are read first, and the turn locals declared below
// are only filled when mill-lathe correction is enabled.
if (this.modMill)
{
  double cornerRadiusGeo = 0.0;
  double cornerRadiusWear = 0.0;
  double tipAngle = 0.0;
  double cutLength = 0.0;
  double shaftDia = 0.0;
  double lengthGeo = 0.0;
  double lengthWear = 0.0;
  double radiusGeo = 0.0;
  double radiusWear = 0.0;
  int teethNumber = 0;
  result = AlnoTo.Direct.Channel.ToolCompMill.GetComment(channelIndex, modCellNr, ref comment);
  // A failed comment read only empties the comment; no message is posted for it.
  if (result != 0)
    comment = "";
  result = AlnoTo.Direct.Channel.ToolCompMill.GetAll(channelIndex, modCellNr, ref lengthGeo, ref lengthWear, ref radiusGeo, ref radiusWear, ref toolCounter);
  // A failed length/radius read posts message 902 with cell, channel and return code in its text,
  // and loading continues with whatever the locals hold.
  if (result != 0)
    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex All I:" + modCellNr + " ch:" + channelIndex + " ret" + result);
  // Reads the solid shape of the mill tool: its type, corner radius geometry and wear, cutting
  // length, teeth, tip angle and shaft diameter.
  resultSolid = AlnoTo.Direct.Channel.ToolSolid.GetAllData(channelIndex, modCellNr, ref toolSolidType, ref cornerRadiusGeo, ref cutLength, ref teethNumber, ref tipAngle, ref cornerRadiusWear, ref shaftDia);
  if (resultSolid != 0)
    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex All3D I:" + modCellNr + " ch:" + channelIndex + " ret" + resultSolid);
  // Locals for the turn data start at zero or default, so the lathe displays further down show
  // zeros for anything no read sets.
  AlnoTo.Direct.Channel.ToolSolid.eToolSolidType turnSolidType = default(AlnoTo.Direct.Channel.ToolSolid.eToolSolidType);
  AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir dir = default(AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir);
  byte turnToolCounter = 0;
  int subType = 0;
  double xGeo = 0.0;
  double xWear = 0.0;
  double yGeo = 0.0;
  double yWear = 0.0;
  double zGeo = 0.0;
  double zWear = 0.0;
  double rGeo = 0.0;
  double rWear = 0.0;
  double thickness = 0.0;
  double diameter = 0.0;
  double angle = 0.0;
  double width = 0.0;
  double length = 0.0;
  double extraC = 0.0;
  double extraD = 0.0;
  double extraE = 0.0;
  AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder holderType = default(AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder);
  double shaftLength = 0.0;
  double shaftWidth = 0.0;
  double arborLength = 0.0;
  double arborWidth = 0.0;
  double arborCornLength = 0.0;
  double arborCornWidth = 0.0;
  double arborAngle = 0.0;
  double arborOverLength = 0.0;
  double arborOverWidth = 0.0;
  double holderHeight = 0.0;
  // With mill-lathe correction on this channel, the mill form becomes a lathe form: modMill is set
  // false, so the lathe panel replaces the mill panel, ComboType_SelectedIndexChanged stops
  // syncing the lists and comboQT gets the Q value below.
  if (COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex])
  {
    this.modMill = false;
    this.panelMill.Visible = this.modMill;
    this.panelLathe.Visible = !this.modMill;
    this.SetVisibleMillLathe(this.modMill);
    // The lathe panel takes the mill panel's exact place on the form.
    this.panelLathe.Bounds = this.panelMill.Bounds;
    // The holder error label is prepared hidden, in red, with the TurnHolderNotUsed text.
    this.labelHolderError.Visible = false;
    this.labelHolderError.ForeColor = Color.Red;
    this.labelHolderError.Text = COffset_Language.TurnHolderNotUsed;
    this.textTDia.Enabled = false;
    this.panelLatheMain.SuspendLayout();
    // The unit label is moved into the lathe panel only once, at x 456 on its top row, so it
    // appears with the lathe values.
    if (!this.panelLatheMain.Controls.Contains(this.labelUnit))
    {
      this.panelLatheMain.Controls.Add(this.labelUnit);
      this.labelUnit.Location = new Point(456, 0);
      this.labelUnit.TextAlign = ContentAlignment.MiddleLeft;
    }
    // Rearranges the three axis rows so Z comes first: Z takes X's row, X takes Y's row and Y
    // takes Z's old row; top1 and top2 keep Z's label and text positions before they are
    // overwritten.
    int top1 = this.labelZlength.Top;
    int top2 = this.textZgeo.Top;
    this.labelZlength.Top = this.labelXlength.Top;
    this.textZgeo.Top = this.textXgeo.Top;
    this.textZwear.Top = this.textXwear.Top;
    this.labelXlength.Top = this.labelYlength.Top;
    this.textXgeo.Top = this.textYgeo.Top;
    this.textXwear.Top = this.textYwear.Top;
    this.labelYlength.Top = top1;
    this.textYgeo.Top = top2;
    this.textYwear.Top = top2;
    // The cutting direction cannot be chosen in this mode.
    this.comboDir.Enabled = false;
    // The plus labels, clear buttons and sum labels are moved into the lathe panel so they can be
    // lined up with its rows.
    this.panelLatheMain.Controls.Add(this.labelPlus1);
    this.panelLatheMain.Controls.Add(this.labelPlus2);
    this.panelLatheMain.Controls.Add(this.labelPlus3);
    this.panelLatheMain.Controls.Add(this.btnClearM1);
    this.panelLatheMain.Controls.Add(this.btnClearM2);
    this.panelLatheMain.Controls.Add(this.btnClearM3);
    this.panelLatheMain.Controls.Add(this.btnClearM4);
    // Child indexes 1 to 4 put the clear buttons near the front of the panel's z-order; each
    // button overlaps its wear box by one pixel.
    this.panelLatheMain.Controls.SetChildIndex(this.btnClearM1, 1);
    this.panelLatheMain.Controls.SetChildIndex(this.btnClearM2, 2);
    this.panelLatheMain.Controls.SetChildIndex(this.btnClearM3, 3);
    this.panelLatheMain.Controls.SetChildIndex(this.btnClearM4, 4);
    this.panelLatheMain.Controls.Add(this.labelSum1);
    this.panelLatheMain.Controls.Add(this.labelSum2);
    this.panelLatheMain.Controls.Add(this.labelSum3);
    this.panelLatheMain.Controls.Add(this.labelSum4);
    // Each row reads geo box, plus label filling the gap to the wear box, clear button, sum label;
    // e.g. a geo box ending at 180 and a wear box starting at 200 give a 20 pixel plus label.
    this.labelPlus1.Location = new Point(this.textXgeo.Left + this.textXgeo.Width, this.textXgeo.Top);
    this.labelPlus1.Width = this.textXwear.Left - this.textXgeo.Left - this.textXgeo.Width;
    this.labelPlus2.Width = this.labelPlus1.Width;
    this.labelPlus3.Width = this.labelPlus1.Width;
    this.labelPlus4.Width = this.labelPlus1.Width;
    // Labels get the height of the text boxes of their rows so each label matches its row.
    this.labelXlength.Height = this.textXgeo.Height;
    this.labelYlength.Height = this.textYgeo.Height;
    this.labelZlength.Height = this.textZgeo.Height;
    this.labelCornerT.Height = this.textRgeoT.Height;
    this.labelCommT.Height = this.textComT.Height;
    this.labelPlus2.Location = new Point(this.labelPlus1.Left, this.textYgeo.Top);
    this.labelPlus3.Location = new Point(this.labelPlus1.Left, this.textZgeo.Top);
    this.labelPlus4.Location = new Point(this.labelPlus1.Left, this.textRgeoT.Top);
    this.btnClearM1.Location = new Point(this.textXwear.Left + this.textXwear.Width - 1, this.textXwear.Top);
    this.btnClearM2.Location = new Point(this.btnClearM1.Left, this.textYwear.Top);
    this.btnClearM3.Location = new Point(this.btnClearM1.Left, this.textZwear.Top);
    this.btnClearM4.Location = new Point(this.btnClearM1.Left, this.textRwearT.Top);
    // The sum labels start right after the clear buttons and stretch to one pixel before the
    // panel's right edge.
    this.labelSum1.Location = new Point(this.btnClearM1.Left + this.btnClearM1.Width, this.labelPlus1.Top);
    this.labelSum2.Location = new Point(this.labelSum1.Left, this.labelPlus2.Top);
    this.labelSum3.Location = new Point(this.labelSum1.Left, this.btnClearM3.Top);
    this.labelSum4.Location = new Point(this.labelSum1.Left, this.btnClearM4.Top);
    this.labelSum1.Width = this.panelLatheMain.Width - this.labelSum1.Left - 1;
    this.labelSum2.Width = this.panelLatheMain.Width - this.labelSum2.Left - 1;
    this.labelSum3.Width = this.panelLatheMain.Width - this.labelSum3.Left - 1;
    this.labelSum4.Width = this.panelLatheMain.Width - this.labelSum4.Left - 1;
    // Fixed tab indexes 25 to 40 in steps of 5 set the order in which Tab reaches the clear
    // buttons.
    this.btnClearM1.TabIndex = 25;
    this.btnClearM2.TabIndex = 30;
    this.btnClearM3.TabIndex = 35;
    this.btnClearM4.TabIndex = 40;
    // The standard clear button (32 wide) overlaps the standard text box by one pixel, and the
    // standard OK button (65 wide) sits 4 pixels to its right.
    this.btnClearStandard.Bounds = new Rectangle(this.textboxStandard.Left + this.textboxStandard.Width - 1, this.textboxStandard.Top, 32, this.textboxStandard.Height);
    this.btnOkStandard.Bounds = new Rectangle(this.btnClearStandard.Left + this.btnClearStandard.Width + 4, this.btnClearStandard.Top, 65, this.btnClearStandard.Height);
    // Layout has been suspended since SuspendLayout above, so all the moves take effect together
    // here.
    this.panelLatheMain.ResumeLayout();
    double xsec = 0.0;
    double ysec = 0.0;
    double zsec = 0.0;
    // The first turn data (X, Y, Z and nose radius, each as geometry and wear, plus Q) report into
    // resultSolid; the secondary correction result decides below whether a secondary part is
    // shown.
    resultSolid = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataFirst(channelIndex, modCellNr, ref xGeo, ref xWear, ref yGeo, ref yWear, ref zGeo, ref zWear, ref rGeo, ref rWear, ref turnToolCounter);
    result = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataSec(channelIndex, modCellNr, ref xsec, ref ysec, ref zsec);
    // Each secondary value follows the ChMemState setting of its axis: 0 ignores it (set to 0), -1
    // negates it, any other value keeps it; e.g. xsec 0.5 with SecCorrX -1 becomes -0.5. If the
    // read fails, dActXsec, dActYsec and dActZsec keep their previous values.
    if (result == 0)
    {
      if (AlnoTo.Channel.State.ChMemState[channelIndex].SecCorrX != 0)
      {
        if (AlnoTo.Channel.State.ChMemState[channelIndex].SecCorrX == -1)
          xsec = -1.0 * xsec;
      }
      else
        xsec = 0.0;
      if (AlnoTo.Channel.State.ChMemState[channelIndex].SecCorrY != 0)
      {
        if (AlnoTo.Channel.State.ChMemState[channelIndex].SecCorrY == -1)
          ysec = -1.0 * ysec;
      }
      else
        ysec = 0.0;
      if (AlnoTo.Channel.State.ChMemState[channelIndex].SecCorrZ != 0)
      {
        if (AlnoTo.Channel.State.ChMemState[channelIndex].SecCorrZ == -1)
          zsec = -1.0 * zsec;
      }
      else
        zsec = 0.0;
      this.dActXsec = xsec;
      this.dActYsec = ysec;
      this.dActZsec = zsec;
      // A non-zero secondary part adds " (+ strSecLang)" to that axis's sum label, marking that
      // the shown sum includes it.
      if (this.dActXsec != 0.0)
        this.strSecX = " (+ " + this.strSecLang + ")";
      if (this.dActYsec != 0.0)
        this.strSecY = " (+ " + this.strSecLang + ")";
      if (this.dActZsec != 0.0)
        this.strSecZ = " (+ " + this.strSecLang + ")";
    }
    // Reads the lathe shape: type, cutting direction, subtype and the dimension values.
    result = AlnoTo.Direct.Channel.ToolSolidLathe.GetAllData(channelIndex, modCellNr, ref turnSolidType, ref dir, ref subType, ref thickness, ref diameter, ref angle, ref width, ref length, ref extraC, ref extraD, ref extraE);
    if (resultSolid != 0 || result != 0)
    {
      // Message code 31 marks a failed first turn read and 32 a failed shape read; 32 wins when
      // both fail.
      int msgCode = 31;
      if (result != 0)
        msgCode = 32;
      // A failed first read zeroes the nose radius and Q; the axis values are not reset here.
      if (resultSolid != 0)
      {
        rGeo = 0.0;
        rWear = 0.0;
        turnToolCounter = 0;
      }
      // A failed shape read resets every shape value to default and copies its code into
      // resultSolid if that was 0, so the message always carries a non-zero code.
      if (result != 0)
      {
        if (resultSolid == 0)
          resultSolid = result;
        turnSolidType = default(AlnoTo.Direct.Channel.ToolSolid.eToolSolidType);
        dir = default(AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir);
        subType = 0;
        thickness = 0.0;
        diameter = 0.0;
        angle = 0.0;
        width = 0.0;
        length = 0.0;
        extraC = 0.0;
        extraD = 0.0;
        extraE = 0.0;
      }
      CMessages.SetMsgFromCSharp(0, 9, 902, msgCode, 0, 0, 0.0, "Offsetindex All3D I:" + modCellNr + " ch:" + channelIndex + " ret" + resultSolid);
    }
    // The holder read sits in its own try, so an exception there only marks the result -1 instead
    // of ending the whole load.
    try
    {
      resultSolid = AlnoTo.Direct.Channel.ToolHolderLathe.GetAllData(channelIndex, modCellNr, ref holderType, ref holderHeight, ref shaftLength, ref shaftWidth, ref arborLength, ref arborWidth, ref arborCornLength, ref arborCornWidth, ref arborAngle, ref arborOverLength, ref arborOverWidth);
    }
    catch
    {
      resultSolid = -1;
    }
    // The turn type and Q replace the mill ones for the shared code below, and the Z row shows the
    // mill tool length because zGeo and zWear take lengthGeo and lengthWear.
    toolSolidType = turnSolidType;
    toolCounter = turnToolCounter;
    zGeo = lengthGeo;
    zWear = lengthWear;
  }
  else
    this.SetVisibleMillLathe(this.modMill);
  // comboType lists "none" plus 11 mill types, so its index is the enum value of a mill type.
  this.comboType.Items.Clear();
  this.comboType.Items.Add(COffset_Language.MillTypeNone);
  this.comboType.Items.Add(COffset_Language.MillType1);
  this.comboType.Items.Add(COffset_Language.MillType2);
  this.comboType.Items.Add(COffset_Language.MillType3);
  this.comboType.Items.Add(COffset_Language.MillType4);
  this.comboType.Items.Add(COffset_Language.MillType5);
  this.comboType.Items.Add(COffset_Language.MillType6);
  this.comboType.Items.Add(COffset_Language.MillType7);
  this.comboType.Items.Add(COffset_Language.MillType8);
  this.comboType.Items.Add(COffset_Language.MillType9);
  this.comboType.Items.Add(COffset_Language.MillType10);
  this.comboType.Items.Add(COffset_Language.MillType11);
  // typeIndex starts as the enum value; mill-lathe mode replaces it with the position in
  // listTurnType.
  int typeIndex = (int) toolSolidType;
  // In mill-lathe mode comboTypeT holds none, four lathe types and the eleven mill types, and
  // listTurnType maps each index to its enum value: 0, 21, 23, 25, 27, then 1 to 11. Enum 23 gives
  // index 2, mill enum 3 gives index 7, and an unknown value gives -1.
  if (COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex])
  {
    this.comboTypeT.Items.Clear();
    this.comboTypeT.Items.Add(COffset_Language.MillTypeNone);
    this.comboTypeT.Items.Add(COffset_Language.LatheType1);
    this.comboTypeT.Items.Add(COffset_Language.LatheType2);
    this.comboTypeT.Items.Add(COffset_Language.LatheType3);
    this.comboTypeT.Items.Add(COffset_Language.LatheType4);
    this.comboTypeT.Items.Add(COffset_Language.MillType1);
    this.comboTypeT.Items.Add(COffset_Language.MillType2);
    this.comboTypeT.Items.Add(COffset_Language.MillType3);
    this.comboTypeT.Items.Add(COffset_Language.MillType4);
    this.comboTypeT.Items.Add(COffset_Language.MillType5);
    this.comboTypeT.Items.Add(COffset_Language.MillType6);
    this.comboTypeT.Items.Add(COffset_Language.MillType7);
    this.comboTypeT.Items.Add(COffset_Language.MillType8);
    this.comboTypeT.Items.Add(COffset_Language.MillType9);
    this.comboTypeT.Items.Add(COffset_Language.MillType10);
    this.comboTypeT.Items.Add(COffset_Language.MillType11);
    this.listTurnType.Clear();
    this.listTurnType.Add(0);
    this.listTurnType.Add(21);
    this.listTurnType.Add(23);
    this.listTurnType.Add(25);
    this.listTurnType.Add(27);
    // Adds 1 up to comboType.Items.Count - 1, so the mill part of the map has one entry per mill
    // type in comboType.
    for (int index = 1; index < this.comboType.Items.Count; ++index)
      this.listTurnType.Add(index);
    typeIndex = this.listTurnType.IndexOf((int) toolSolidType);
  }
  else
  {
    // Otherwise comboTypeT repeats comboType item for item, so its index equals the enum value.
    this.comboTypeT.Items.Clear();
    foreach (string str in this.comboType.Items)
      this.comboTypeT.Items.Add(str);
  }
  // bsetTtype is raised while the loaded type is selected and lowered right after; an index of -1
  // (unknown type) clears the selection, and a too large index is skipped.
  this.bsetTtype = true;
  if (typeIndex < this.comboTypeT.Items.Count)
    this.comboTypeT.SelectedIndex = typeIndex;
  this.bsetTtype = false;
  // Q (toolCounter) selects the same index in comboQ and, on a lathe form including mill-lathe
  // mode, in comboQT.
  int counterIndex = toolCounter;
  if (counterIndex < this.comboQ.Items.Count)
    this.comboQ.SelectedIndex = counterIndex;
  if (!this.modMill && counterIndex < this.comboQT.Items.Count)
    this.comboQT.SelectedIndex = counterIndex;
  this.textComment.Text = comment;
  // Each length goes through InchDetCalculatorIn (true for lengths, false for the angles below),
  // then FormatString with commas turned into points, so a comma culture's 12,5 shows as 12.5.
  double value = AlnoTo.Channel.Positions.InchDetCalculatorIn(lengthGeo, this.ChannelIndex, true);
  this.dActLg = value;
  string valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textLgeo.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(lengthWear, this.ChannelIndex, true);
  this.dActLw = value;
  // dActL is the total length geo + wear; the sum label trims trailing zeros, so a text like
  // 12.500 shows as 12.5.
  this.dActL = this.dActLg + this.dActLw;
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textLwear.Text = valueText;
  valueText = string.Format(this.FormatString, this.dActL).Replace(",", ".").TrimEnd('0');
  this.labelSum1.Text = "= " + valueText;
  // The compensation holds a radius, while the form shows and stores a diameter, so radius 5
  // becomes 10 before unit conversion; dActD = dActDg + dActDw feeds CalcDminmaxValue.
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(radiusGeo * 2.0, this.ChannelIndex, true);
  this.dActDg = value;
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textDgeo.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(radiusWear * 2.0, this.ChannelIndex, true);
  this.dActDw = value;
  this.dActD = this.dActDg + this.dActDw;
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textDwear.Text = valueText;
  valueText = string.Format(this.FormatString, this.dActD).Replace(",", ".").TrimEnd('0');
  this.labelSum2.Text = "= " + valueText;
  // Corner radius geometry and wear, with their total in dActR and the third sum label.
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(cornerRadiusGeo, this.ChannelIndex, true);
  this.dActRg = value;
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textRgeo.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(cornerRadiusWear, this.ChannelIndex, true);
  this.dActRw = value;
  this.dActR = this.dActRg + this.dActRw;
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textRwear.Text = valueText;
  valueText = string.Format(this.FormatString, this.dActR).Replace(",", ".").TrimEnd('0');
  this.labelSum3.Text = "= " + valueText;
  // dActLc feeds CalcDminmaxValue; a negative cutting length on a taper mill, lollipop or corner
  // rounder makes the code call the type change handler directly with null arguments.
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(cutLength, this.ChannelIndex, true);
  this.dActLc = value;
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textCutlength.Text = valueText;
  if (value < 0.0 && (toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.TaperMill || toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.Lollipop || toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.CornerRounder))
    this.ComboTypeT_SelectedIndexChanged(null, null);
  // The tip angle is converted with false, the flag this method uses for angle values.
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(tipAngle, this.ChannelIndex, false);
  this.dActAngle = value;
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textTipAngle.Text = valueText;
  // A negative tip angle on a taper mill also calls the type change handler.
  if (value < 0.0 && toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.TaperMill)
    this.ComboTypeT_SelectedIndexChanged(null, null);
  // NumericUpDown.Value throws for values outside Minimum..Maximum, so a teeth count out of that
  // range shows 2 instead.
  if ((Decimal) teethNumber >= this.numTeeth.Minimum && (Decimal) teethNumber <= this.numTeeth.Maximum)
    this.numTeeth.Value = (Decimal) teethNumber;
  else
    this.numTeeth.Value = new Decimal(2);
  // Must follow the D, Lc and angle fields; e.g. D 10, Lc 20 and angle 10° give Dmin 10 and Dmax
  // 10 + 40·tan 5° ≈ 13.5 for a taper mill.
  this.CalcDminmaxValue(toolSolidType);
  // The shaft diameter is only shown, not kept in a field.
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(shaftDia, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textShaftDia.Text = valueText;
  // Mill-lathe mode also fills the lathe controls, with steps much like the lathe form's further
  // below.
  if (COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex])
  {
    this.bsetTtype = true;
    this.comboSubtype.Items.Clear();
    // Groove subtypes start at 1, so subtype 1 selects index 0; thread subtypes start at 0; other
    // types leave the subtype list empty and select nothing.
    int subtypeOffset = 0;
    if (toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.Groove || toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.GrooveInner)
    {
      subtypeOffset = 1;
      this.FillComboSubTypeItems(toolSolidType);
    }
    else if (toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.Thread)
      this.FillComboSubTypeItems(toolSolidType);
    // The hand index is holderType / 20, so holder 5 gives 0 and holder 23 gives 1.
    int handIndex = (int) holderType / 20;
    if (handIndex < this.comboHandType.Items.Count)
      this.comboHandType.SelectedIndex = handIndex;
    int subtypeIndex = subType - subtypeOffset;
    if (subtypeIndex < this.comboSubtype.Items.Count)
      this.comboSubtype.SelectedIndex = subtypeIndex;
    // bsetTtype is lowered after hand and subtype are selected; direction and holder are set with
    // it down.
    this.bsetTtype = false;
    int dirIndex = (int) dir;
    if (dirIndex < this.comboDir.Items.Count)
      this.comboDir.SelectedIndex = dirIndex;
    // Holder combo index: drop the hand offset 20, then shift values above 10 down by 2; e.g.
    // holder 33 gives 13, then 11.
    int holderIndex = (int) holderType;
    if (holderIndex >= 20)
      holderIndex -= 20;
    if (holderIndex > 10)
      holderIndex -= 2;
    if (holderIndex < this.comboHolderType.Items.Count)
      this.comboHolderType.SelectedIndex = holderIndex;
    // The hand selection is set once more after bsetTtype has been lowered.
    handIndex = (int) holderType / 20;
    if (handIndex < this.comboHandType.Items.Count)
      this.comboHandType.SelectedIndex = handIndex;
    // The comment goes to both the lathe and the mill comment box.
    this.textComT.Text = comment;
    this.textComment.Text = comment;
    string prefixX = "";
    string prefixY = "";
    string prefixZ = "";
    // TurnBaseAxisGlobal[channel] holds the axis indexes for X, Y and Z, -1 when there is none; a
    // diameter axis gets factor 2 and a Ø before its label, so X geo 12.5 on such an axis shows as
    // 25 before unit conversion.
    int axisIndex = COffsetInterface.TurnBaseAxisGlobal[channelIndex][0];
    if (axisIndex > -1 && AlnoTo.Measure.Axes.AxData[axisIndex].Diam)
    {
      this.dDiamX = 2.0;
      prefixX = "Ø";
    }
    axisIndex = COffsetInterface.TurnBaseAxisGlobal[channelIndex][1];
    if (axisIndex > -1 && AlnoTo.Measure.Axes.AxData[axisIndex].Diam)
    {
      this.dDiamY = 2.0;
      prefixY = "Ø";
    }
    axisIndex = COffsetInterface.TurnBaseAxisGlobal[channelIndex][2];
    if (axisIndex > -1 && AlnoTo.Measure.Axes.AxData[axisIndex].Diam)
    {
      this.dDiamZ = 2.0;
      prefixZ = "Ø";
    }
    if (prefixX.Length > 0)
      this.labelXlength.Text = prefixX + this.labelXlength.Text;
    if (prefixY.Length > 0)
      this.labelYlength.Text = prefixY + this.labelYlength.Text;
    if (prefixZ.Length > 0)
      this.labelZlength.Text = prefixZ + this.labelZlength.Text;
    // dActXg and dActXw keep the raw values; the boxes show them times dDiamX, and an axis without
    // an index disables its boxes.
    this.dActXg = xGeo;
    this.dActXw = xWear;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(xGeo * this.dDiamX, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textXgeo.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(xWear * this.dDiamX, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textXwear.Text = valueText;
    this.textXgeo.Enabled = COffsetInterface.TurnBaseAxisGlobal[channelIndex][0] > -1;
    this.textXwear.Enabled = this.textXgeo.Enabled;
    // Sum = (geo + wear + secondary) × axis factor, so 10 + 0.1 + 0.5 on a diameter axis shows
    // 21.2 followed by the secondary text.
    this.labelSum1.Text = "= " + string.Format(this.FormatString, ((this.dActXg + this.dActXw + this.dActXsec) * this.dDiamX)).Replace(",", ".").TrimEnd('0') + this.strSecX;
    this.dActYg = yGeo;
    this.dActYw = yWear;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(yGeo * this.dDiamY, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textYgeo.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(yWear * this.dDiamY, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textYwear.Text = valueText;
    this.textYgeo.Enabled = COffsetInterface.TurnBaseAxisGlobal[channelIndex][1] > -1;
    this.textYwear.Enabled = this.textYgeo.Enabled;
    this.labelSum2.Text = "= " + string.Format(this.FormatString, ((this.dActYg + this.dActYw + this.dActYsec) * this.dDiamY)).Replace(",", ".").TrimEnd('0') + this.strSecY;
    this.dActZg = zGeo;
    this.dActZw = zWear;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(zGeo * this.dDiamZ, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textZgeo.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(zWear * this.dDiamZ, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textZwear.Text = valueText;
    this.textZgeo.Enabled = COffsetInterface.TurnBaseAxisGlobal[channelIndex][2] > -1;
    this.textZwear.Enabled = this.textZgeo.Enabled;
    this.labelSum3.Text = "= " + string.Format(this.FormatString, ((this.dActZg + this.dActZw + this.dActZsec) * this.dDiamZ)).Replace(",", ".").TrimEnd('0') + this.strSecZ;
    // With bDiamOrRadius set, the nose radius is shown as a diameter (dDiamD 2) only for types
    // whose listTurnType value lies between 1 and 19, which are the mill types; none and the lathe
    // values 21 to 27 use 1.
    if (this.bDiamOrRadius)
    {
      if (this.comboTypeT.SelectedIndex != -1 && this.listTurnType.Count > this.comboTypeT.SelectedIndex && (this.listTurnType[this.comboTypeT.SelectedIndex] < 20 && this.listTurnType[this.comboTypeT.SelectedIndex] > 0))
        this.dDiamD = 2.0;
      else
        this.dDiamD = 1.0;
    }
    // In this mode the nose radius row shows the mill radius read by ToolCompMill.GetAll, and
    // these lines overwrite the dActRg, dActRw and dActR set from the corner radius above.
    this.dActRg = radiusGeo * this.dDiamD;
    this.dActRw = radiusWear * this.dDiamD;
    this.dActR = this.dActRg + this.dActRw;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(radiusGeo * this.dDiamD, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textRgeoT.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(radiusWear * this.dDiamD, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textRwearT.Text = valueText;
    this.labelSum4.Text = "= " + string.Format(this.FormatString, this.dActR).Replace(",", ".").TrimEnd('0');
    // All four sums use the edit text colour.
    this.labelSum1.ForeColor = Display.ColorEditText;
    this.labelSum2.ForeColor = Display.ColorEditText;
    this.labelSum3.ForeColor = Display.ColorEditText;
    this.labelSum4.ForeColor = Display.ColorEditText;
    // Lathe shape and holder values are only shown; the angles (angle, extra E, arbor angle) use
    // the angle flag false.
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(angle, this.ChannelIndex, false);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textTAngle.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(diameter, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textTDia.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(thickness, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textThink.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(width, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textTwidth.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(length, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textTlength.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(extraC, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textExtraC.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(extraD, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textExtraD.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(extraE, this.ChannelIndex, false);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textExtraE.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(holderHeight, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textboxHolderHeight.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(shaftLength, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textboxShaftLength.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(shaftWidth, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textboxShaftWidth.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborLength, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textboxArborLength.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborWidth, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textboxArborWidth.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborCornLength, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textboxArborCornLength.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborCornWidth, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textboxArborCornWidth.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborAngle, this.ChannelIndex, false);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textboxArborAngle.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborOverLength, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textboxArborOverLength.Text = valueText;
    value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborOverWidth, this.ChannelIndex, true);
    valueText = string.Format(this.FormatString, value).Replace(",", ".");
    this.textboxArborOverWidth.Text = valueText;
  }
}
else
{
  // Lathe form. With a separate wear cell, machine parameter 1414 of this channel decides where Q
  // comes from: the wear cell only when bit value 2 is set and bit value 4 is clear, so 2 gives
  // true, while 6, 0 or a failed (negative) read give false.
  if (this.modCellNr != this.modCellNrWear)
  {
    bool bitWear = false;
    bool bitNoWear = false;
    long Val = 0;
    TypeCode Type = TypeCode.Empty;
    if (AlnoTo.Direct.Parameters.Params.GetInt64(1414U, (uint) this.ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref Val, ref Type) >= 0)
    {
      if ((Val & 2L) != 0L)
        bitWear = true;
      if ((Val & 4L) != 0L)
        bitNoWear = true;
    }
    this.bQvalFromWear = bitWear && !bitNoWear;
  }
  // Locals start at zero or default, so a value that no read sets shows as 0.
  AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir dir = default(AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir);
  int subType = 0;
  AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder holderType = default(AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder);
  double xsec1 = 0.0;
  double ysec1 = 0.0;
  double zsec1 = 0.0;
  double xGeo = 0.0;
  double yGeo = 0.0;
  double zGeo = 0.0;
  double rGeo = 0.0;
  double xWear = 0.0;
  double yWear = 0.0;
  double zWear = 0.0;
  double rWear = 0.0;
  double thickness = 0.0;
  double diameter = 0.0;
  double angle = 0.0;
  double width = 0.0;
  double length = 0.0;
  double extraC = 0.0;
  double extraD = 0.0;
  double extraE = 0.0;
  double shaftLength = 0.0;
  double shaftWidth = 0.0;
  double arborLength = 0.0;
  double arborWidth = 0.0;
  double arborCornLength = 0.0;
  double arborCornWidth = 0.0;
  double arborAngle = 0.0;
  double arborOverLength = 0.0;
  double arborOverWidth = 0.0;
  double holderHeight = 0.0;
  result = AlnoTo.Direct.Channel.ToolCompTurn.GetComment(channelIndex, modCellNr, ref comment);
  // A failed comment read empties the comment without a message.
  if (result != 0)
    comment = "";
  // Geometry, wear and Q of the main cell; a failure posts message 902 and loading goes on.
  result = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataFirst(channelIndex, modCellNr, ref xGeo, ref xWear, ref yGeo, ref yWear, ref zGeo, ref zWear, ref rGeo, ref rWear, ref toolCounter);
  if (result != 0)
    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex All I:" + modCellNr + " ch:" + channelIndex + " ret" + result);
  // The secondary correction follows the same per-axis sign rules as in mill-lathe mode.
  result = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataSec(channelIndex, modCellNr, ref xsec1, ref ysec1, ref zsec1);
  if (result == 0)
  {
    if (AlnoTo.Channel.State.ChMemState[channelIndex].SecCorrX != 0)
    {
      if (AlnoTo.Channel.State.ChMemState[channelIndex].SecCorrX == -1)
        xsec1 = -1.0 * xsec1;
    }
    else
      xsec1 = 0.0;
    if (AlnoTo.Channel.State.ChMemState[channelIndex].SecCorrY != 0)
    {
      if (AlnoTo.Channel.State.ChMemState[channelIndex].SecCorrY == -1)
        ysec1 = -1.0 * ysec1;
    }
    else
      ysec1 = 0.0;
    if (AlnoTo.Channel.State.ChMemState[channelIndex].SecCorrZ != 0)
    {
      if (AlnoTo.Channel.State.ChMemState[channelIndex].SecCorrZ == -1)
        zsec1 = -1.0 * zsec1;
    }
    else
      zsec1 = 0.0;
    this.dActXsec = xsec1;
    this.dActYsec = ysec1;
    this.dActZsec = zsec1;
    if (this.dActXsec != 0.0)
      this.strSecX = " (+ " + this.strSecLang + ")";
    if (this.dActYsec != 0.0)
      this.strSecY = " (+ " + this.strSecLang + ")";
    if (this.dActZsec != 0.0)
      this.strSecZ = " (+ " + this.strSecLang + ")";
  }
  // The lathe shape read sets toolSolidType, which selects the type and subtype lists and drives
  // the checks at the end.
  resultSolid = AlnoTo.Direct.Channel.ToolSolidLathe.GetAllData(channelIndex, modCellNr, ref toolSolidType, ref dir, ref subType, ref thickness, ref diameter, ref angle, ref width, ref length, ref extraC, ref extraD, ref extraE);
  if (resultSolid != 0)
    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex All3D I:" + modCellNr + " ch:" + channelIndex + " ret" + resultSolid);
  // An exception from the holder read counts as return code -1 and is reported like a failed read.
  try
  {
    resultSolid = AlnoTo.Direct.Channel.ToolHolderLathe.GetAllData(channelIndex, modCellNr, ref holderType, ref holderHeight, ref shaftLength, ref shaftWidth, ref arborLength, ref arborWidth, ref arborCornLength, ref arborCornWidth, ref arborAngle, ref arborOverLength, ref arborOverWidth);
  }
  catch
  {
    resultSolid = -1;
  }
  if (resultSolid != 0)
    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex AllHolder I:" + modCellNr + " ch:" + channelIndex + " ret" + resultSolid);
  // Only the four wear values come from the wear cell; geometry stays from modCellNr, and Q
  // follows the wear cell only when bQvalFromWear is set.
  if (this.modCellNr != this.modCellNrWear)
  {
    int modCellNrWear = this.modCellNrWear;
    byte wearToolCounter = 0;
    double wearXGeo = 0.0;
    double wearXWear = 0.0;
    double wearYGeo = 0.0;
    double wearYWear = 0.0;
    double wearZGeo = 0.0;
    double wearZWear = 0.0;
    double wearRGeo = 0.0;
    double wearRWear = 0.0;
    result = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataFirst(channelIndex, modCellNrWear, ref wearXGeo, ref wearXWear, ref wearYGeo, ref wearYWear, ref wearZGeo, ref wearZWear, ref wearRGeo, ref wearRWear, ref wearToolCounter);
    if (result != 0)
      CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex All I:" + modCellNrWear + " ch:" + channelIndex + " ret" + result);
    xWear = wearXWear;
    yWear = wearYWear;
    zWear = wearZWear;
    rWear = wearRWear;
    if (this.bQvalFromWear)
      toolCounter = wearToolCounter;
  }
  // Same type list and listTurnType map as in mill-lathe mode: index 0 is none, 1 to 4 are the
  // lathe values 21, 23, 25, 27, then one entry for each comboType item after the first.
  this.comboTypeT.Items.Clear();
  this.comboTypeT.Items.Add(COffset_Language.MillTypeNone);
  this.comboTypeT.Items.Add(COffset_Language.LatheType1);
  this.comboTypeT.Items.Add(COffset_Language.LatheType2);
  this.comboTypeT.Items.Add(COffset_Language.LatheType3);
  this.comboTypeT.Items.Add(COffset_Language.LatheType4);
  this.comboTypeT.Items.Add(COffset_Language.MillType1);
  this.comboTypeT.Items.Add(COffset_Language.MillType2);
  this.comboTypeT.Items.Add(COffset_Language.MillType3);
  this.comboTypeT.Items.Add(COffset_Language.MillType4);
  this.comboTypeT.Items.Add(COffset_Language.MillType5);
  this.comboTypeT.Items.Add(COffset_Language.MillType6);
  this.comboTypeT.Items.Add(COffset_Language.MillType7);
  this.comboTypeT.Items.Add(COffset_Language.MillType8);
  this.comboTypeT.Items.Add(COffset_Language.MillType9);
  this.comboTypeT.Items.Add(COffset_Language.MillType10);
  this.comboTypeT.Items.Add(COffset_Language.MillType11);
  this.listTurnType.Clear();
  this.listTurnType.Add(0);
  this.listTurnType.Add(21);
  this.listTurnType.Add(23);
  this.listTurnType.Add(25);
  this.listTurnType.Add(27);
  for (int index = 1; index < this.comboType.Items.Count; ++index)
    this.listTurnType.Add(index);
  // bsetTtype is raised around the hand and type selection, and again around the subtype list.
  this.bsetTtype = true;
  int handIndex = (int) holderType / 20;
  if (handIndex < this.comboHandType.Items.Count)
    this.comboHandType.SelectedIndex = handIndex;
  // An enum value missing from the map gives -1, which clears the selection.
  int typeIndex = this.listTurnType.IndexOf((int) toolSolidType);
  if (typeIndex < this.comboTypeT.Items.Count)
    this.comboTypeT.SelectedIndex = typeIndex;
  this.bsetTtype = false;
  this.bsetTtype = true;
  this.comboSubtype.Items.Clear();
  int subtypeOffset = 0;
  if (toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.Groove || toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.GrooveInner)
  {
    subtypeOffset = 1;
    this.FillComboSubTypeItems(toolSolidType);
  }
  else if (toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.Thread)
    this.FillComboSubTypeItems(toolSolidType);
  // Groove subtypes are shifted by 1, as in mill-lathe mode.
  int subtypeIndex = subType - subtypeOffset;
  if (subtypeIndex < this.comboSubtype.Items.Count)
    this.comboSubtype.SelectedIndex = subtypeIndex;
  this.bsetTtype = false;
  // Q, direction and holder selections use the same index rules as above, and too large indexes
  // are skipped.
  int counterIndex = toolCounter;
  if (counterIndex < this.comboQT.Items.Count)
    this.comboQT.SelectedIndex = counterIndex;
  int dirIndex = (int) dir;
  if (dirIndex < this.comboDir.Items.Count)
    this.comboDir.SelectedIndex = dirIndex;
  int holderIndex = (int) holderType;
  if (holderIndex >= 20)
    holderIndex -= 20;
  if (holderIndex > 10)
    holderIndex -= 2;
  if (holderIndex < this.comboHolderType.Items.Count)
    this.comboHolderType.SelectedIndex = holderIndex;
  // The hand index is selected again after bsetTtype was lowered.
  handIndex = (int) holderType / 20;
  if (handIndex < this.comboHandType.Items.Count)
    this.comboHandType.SelectedIndex = handIndex;
  this.textComT.Text = comment;
  // Diameter axes double the shown X, Y and Z values and prefix their labels with Ø, as in
  // mill-lathe mode.
  string prefixX = "";
  string prefixY = "";
  string prefixZ = "";
  int axisIndex = COffsetInterface.TurnBaseAxisGlobal[channelIndex][0];
  if (axisIndex > -1 && AlnoTo.Measure.Axes.AxData[axisIndex].Diam)
  {
    this.dDiamX = 2.0;
    prefixX = "Ø";
  }
  axisIndex = COffsetInterface.TurnBaseAxisGlobal[channelIndex][1];
  if (axisIndex > -1 && AlnoTo.Measure.Axes.AxData[axisIndex].Diam)
  {
    this.dDiamY = 2.0;
    prefixY = "Ø";
  }
  axisIndex = COffsetInterface.TurnBaseAxisGlobal[channelIndex][2];
  if (axisIndex > -1 && AlnoTo.Measure.Axes.AxData[axisIndex].Diam)
  {
    this.dDiamZ = 2.0;
    prefixZ = "Ø";
  }
  if (prefixX.Length > 0)
    this.labelXlength.Text = prefixX + this.labelXlength.Text;
  if (prefixY.Length > 0)
    this.labelYlength.Text = prefixY + this.labelYlength.Text;
  if (prefixZ.Length > 0)
    this.labelZlength.Text = prefixZ + this.labelZlength.Text;
  this.dActXg = xGeo;
  this.dActXw = xWear;
  // Boxes show geo and wear times the axis factor, and sums add the secondary part, e.g. Z 50 +
  // 0.2 − 0.1 on a radius axis shows 50.1.
  double value = AlnoTo.Channel.Positions.InchDetCalculatorIn(xGeo * this.dDiamX, this.ChannelIndex, true);
  string valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textXgeo.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(xWear * this.dDiamX, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textXwear.Text = valueText;
  this.textXgeo.Enabled = COffsetInterface.TurnBaseAxisGlobal[channelIndex][0] > -1;
  this.textXwear.Enabled = this.textXgeo.Enabled;
  this.labelSum1.Text = "= " + string.Format(this.FormatString, ((this.dActXg + this.dActXw + this.dActXsec) * this.dDiamX)).Replace(",", ".").TrimEnd('0') + this.strSecX;
  this.dActYg = yGeo;
  this.dActYw = yWear;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(yGeo * this.dDiamY, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textYgeo.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(yWear * this.dDiamY, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textYwear.Text = valueText;
  this.textYgeo.Enabled = COffsetInterface.TurnBaseAxisGlobal[channelIndex][1] > -1;
  this.textYwear.Enabled = this.textYgeo.Enabled;
  this.labelSum2.Text = "= " + string.Format(this.FormatString, ((this.dActYg + this.dActYw + this.dActYsec) * this.dDiamY)).Replace(",", ".").TrimEnd('0') + this.strSecY;
  this.dActZg = zGeo;
  this.dActZw = zWear;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(zGeo * this.dDiamZ, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textZgeo.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(zWear * this.dDiamZ, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textZwear.Text = valueText;
  this.textZgeo.Enabled = COffsetInterface.TurnBaseAxisGlobal[channelIndex][2] > -1;
  this.textZwear.Enabled = this.textZgeo.Enabled;
  this.labelSum3.Text = "= " + string.Format(this.FormatString, ((this.dActZg + this.dActZw + this.dActZsec) * this.dDiamZ)).Replace(",", ".").TrimEnd('0') + this.strSecZ;
  // The diameter choice for the nose radius is wrapped so that any exception leaves dDiamD as it
  // was.
  if (this.bDiamOrRadius)
  {
    try
    {
      if (this.comboTypeT.SelectedIndex != -1 && this.listTurnType.Count > this.comboTypeT.SelectedIndex && (this.listTurnType[this.comboTypeT.SelectedIndex] < 20 && this.listTurnType[this.comboTypeT.SelectedIndex] > 0))
        this.dDiamD = 2.0;
      else
        this.dDiamD = 1.0;
    }
    catch
    {
    }
  }
  // Here the nose radius comes from the turn data rGeo and rWear.
  this.dActRg = rGeo * this.dDiamD;
  this.dActRw = rWear * this.dDiamD;
  this.dActR = this.dActRg + this.dActRw;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(rGeo * this.dDiamD, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textRgeoT.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(rWear * this.dDiamD, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textRwearT.Text = valueText;
  this.labelSum4.Text = "= " + string.Format(this.FormatString, this.dActR).Replace(",", ".").TrimEnd('0');
  this.labelSum1.ForeColor = Display.ColorEditText;
  this.labelSum2.ForeColor = Display.ColorEditText;
  this.labelSum3.ForeColor = Display.ColorEditText;
  this.labelSum4.ForeColor = Display.ColorEditText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(angle, this.ChannelIndex, false);
  // dActAngle and dActLc take the lathe angle and length, and the checks at the end test them.
  this.dActAngle = value;
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textTAngle.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(diameter, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textTDia.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(thickness, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textThink.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(width, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textTwidth.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(length, this.ChannelIndex, true);
  this.dActLc = value;
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textTlength.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(extraC, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textExtraC.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(extraD, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textExtraD.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(extraE, this.ChannelIndex, false);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textExtraE.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(holderHeight, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textboxHolderHeight.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(shaftLength, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textboxShaftLength.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(shaftWidth, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textboxShaftWidth.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborLength, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textboxArborLength.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborWidth, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textboxArborWidth.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborCornLength, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textboxArborCornLength.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborCornWidth, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textboxArborCornWidth.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborAngle, this.ChannelIndex, false);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textboxArborAngle.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborOverLength, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textboxArborOverLength.Text = valueText;
  value = AlnoTo.Channel.Positions.InchDetCalculatorIn(arborOverWidth, this.ChannelIndex, true);
  valueText = string.Format(this.FormatString, value).Replace(",", ".");
  this.textboxArborOverWidth.Text = valueText;
  // A negative length on a taper mill, lollipop or corner rounder, or a negative angle on a taper
  // mill, calls the type change handler directly.
  if (this.dActLc < 0.0 && (toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.TaperMill || toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.Lollipop || toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.CornerRounder))
    this.ComboTypeT_SelectedIndexChanged(null, null);
  if (this.dActAngle < 0.0 && toolSolidType == AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.TaperMill)
    this.ComboTypeT_SelectedIndexChanged(null, null);
}
      }
      catch (Exception ex)
      {
        // bsetTtype is lowered in case the exception came while it was raised; the error is posted
        // as message 902 with the channel and shown in a box.
        this.bsetTtype = false;
        string message = ex.Message;
        CMessages.SetMsgFromCSharp(0, 9, 902, 0, this.ChannelIndex, 0, 0.0, "Load ToolData: " + message);
        VELRETORMessageBox.Show(this, "Error:" + message);
      }
      // bAfterLoad is set even after an error, then base.OnLoad raises the Load event.
      this.bAfterLoad = true;
      base.OnLoad(e);
    }
  }
}
