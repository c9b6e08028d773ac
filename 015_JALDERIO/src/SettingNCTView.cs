/*
 * Shows and edits how the process-data entries of one slave are bound to NC data elements in a
 * five-column grid whose column 1 is a combo box. Init stores the slave and the NC data and only
 * raises a refresh flag; RefreshData then calls fillData, which picks rows by slave type, product
 * code and revision, reads each row's current binding from the slave's EntryConData through
 * getGrNum and fills the shared column-1 combo through fillNCCombo. Moving to a cell refills that
 * same combo for the row's element type. Accepting a column-1 value maps the row to modSlaveIdx
 * calls that rewrite EntryConData, then raises EventSettingChanged. Because one combo list serves
 * every row, it must be refilled before each row is created or edited.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using MiriRel;

namespace JALDERIO
{
  /// <summary>
  /// Works on one slave at a time; every handler reads and writes the slave held in sl, so Init
  /// should run before RefreshData shows real rows.
  /// </summary>
  public class SettingNCTView : UserControl
  {

    /// <summary>
    /// Carries no arguments, so subscribers learn only that some binding may have changed and must
    /// read the slave again.
    /// </summary>
    public delegate void SettingChangedDelegate();
    /// <summary>
    /// The custom accessors forward to _settingChangedEvent, which the validation handler invokes
    /// after each accepted column-1 edit.
    /// </summary>
    public event SettingChangedDelegate EventSettingChanged
    {
      add { _settingChangedEvent += value; }
      remove { _settingChangedEvent -= value; }
    }

    /// <summary>
    /// Set only by Init; modSlaveIdx resolves every new binding through its FindElement lookups, by
    /// number or by entry name.
    /// </summary>
    private NCData ncDatas;
    /// <summary>
    /// Placeholder slave so that the constructor's fillNCCombo(1, sl.type) call and early handlers
    /// have a non-null slave before Init.
    /// </summary>
    private Slave sl = new Slave("", 0, 0, 0, 0, 0, 0); // init to be sure
    /// <summary>
    /// True means the next RefreshData rebuilds the grid; fillData clears it only through
    /// RefreshData.
    /// </summary>
    private bool slChanged = true;              // refresh data next view
    /// <summary>
    /// Null while nobody is subscribed, which is why the validation handler checks it before
    /// invoking.
    /// </summary>
    private SettingChangedDelegate _settingChangedEvent = null;
    // ---------------------------------------------
    public SettingNCTView()
    {
      // The designer controls must exist before they can be styled or given columns.
      InitializeComponent();
      SetMyFormStyle();
      // Builds the column layout once; fillData later only replaces the rows.
      dListV_Coloumn();
    }
    // ---------------------------------------------
    public void Init(Slave _sl, NCData _ncData)
    {
      sl = _sl;
      ncDatas = _ncData;
      // The grid is not rebuilt here, so it keeps showing the previous slave until RefreshData
      // runs.
      slChanged = true;                         // set Refresh flag
    }
    // ---------------------------------------------
    private void SetMyFormStyle()
    {
      // Colors come from the shared display settings, so the name box matches other edit fields.
      textB_Name.BackColor = CalraDor.Display.ColorEditBack;
      textB_Name.ForeColor = CalraDor.Display.ColorEditText;
      // Both panels take the control's own background so only the grid and text box stand out.
      nctPanel_Body.BackColor = BackColor;
      nctPanel_Head.BackColor = BackColor;
      // SetColors takes fourteen colors by position; the order decides which part of the grid each
      // one paints, so arguments cannot be reordered.
      dataListV.SetColors(CalraDor.Display.ColorActiveCaptionText,
                          CalraDor.Display.ColorActiveCaption,
                          CalraDor.Display.ColorInactiveBack,    //selected row/cell if not in focus
                          CalraDor.Display.ColorActiveText,
                          CalraDor.Display.ColorActiveBack,
                          CalraDor.Display.ColorAlternateBack,
                          CalraDor.Display.ColorActiveForm,
                          CalraDor.Display.ColorActiveCaptionText,
                          CalraDor.Display.ColorActiveCaption,
                          CalraDor.Display.ColorActiveBorder,
                          CalraDor.Display.ColorHeaderBorder,    //Header
                          CalraDor.Display.ColorHeaderText,
                          CalraDor.Display.ColorHeaderBack,
                          CalraDor.Display.ColorAltHeaderBack
                          );

    }
    // ---------------------------------------------
    private void dListV_Coloumn()
    {
      // The caption stays hidden except while fillData is rebuilding rows.
      dataListV.RowHeadersVisible = false;
      dataListV.AutoScroll = true;
      dataListV.CaptionVisible = false;

      // fill Settinglist
      for (int i = 0; i < 5; i++)
      {
        // The new column is appended first, so Columns[i] on the following lines refers to it.
        dataListV.Columns.Add(new DataListView.DataColumnItem());
        dataListV.Columns[i].CellType = CellType.Text;
        dataListV.Columns[i].TextAlign = TextAlignH.Left;
        if (i == 0)
        {
          // Column 0 holds the row label and is wider; every other column gets 100.
          dataListV.Columns[i].Width = 120;
          dataListV.Columns[i].Text = ZentaDex_Resource.DATA;
        }
        else
          dataListV.Columns[i].Width = 100;
        if (i == 1)
        {
          dataListV.Columns[i].Text = ZentaDex_Resource.ADDR;
          // Column 1 is the only editable column; its single ComboList is shared by all rows and
          // refilled per row.
          dataListV.Columns[i].CellType = CellType.ComboBox;
          dataListV.Columns[i].ComboList = new DataListView.DataComboList();
          // Subscribed inside the i == 1 branch so the validation handler is attached exactly
          // once.
          dataListV.ValidatingData += dataListV_ValidatingData;
          // Gives the combo one initial entry from the placeholder slave; fillData replaces it.
          fillNCCombo(1, sl.type);
        }
        if (i == 2)
        {
          // Column 2 stores the cNum argument of newRow and is hidden.
          dataListV.Columns[i].Text = "Inf";
          dataListV.Columns[i].Visible = false;
        }
        if (i == 3)
        {
          // Column 3 stores the byte length from newRow; the validation handler parses it back to
          // build the comment text.
          dataListV.Columns[i].Text = "Byte";
          dataListV.Columns[i].Visible = false;
        }
        if (i == 4)
        {
          // Column 4 shows the length or address text from GetLenPLCString.
          dataListV.Columns[i].Text = ZentaDex_Resource.COMMENT;
          dataListV.Columns[i].Visible = true;
        }
      }
      // Attached after the columns exist so the handler can refill column 1's combo.
      dataListV.CurrentCellChanged += dataListV_CurrentCellChanged;
      // Forces the grid to redraw with the new column layout.
      dataListV.InvalidateColumn();
    }
    // ---------------------------------------------
    private void dataListV_CurrentCellChanged(object sender, EventArgs e)
    {
      // Picks the combo contents from the current row index; the row order must match the order
      // fillData creates rows in, so both must change together. Any exception is swallowed and the
      // combo keeps its previous contents.
      try
      {
        // Keyboard slave rows: 0 keyboard, 1 to 5 handwheels, 6 inputs, 7 outputs. Inputs and
        // outputs offer four entries per configured PLC unit; for example, with eight units the
        // combo shows NOTUSED plus 32 addresses.
        if (sl.type == SlType.KB2ECAT)
        {
          if (dataListV.CurrentRowIndex == 0)
            fillNCCombo(Config.NumberOfPLCKeybNumber, sl.type);
          else if (dataListV.CurrentRowIndex < 6)
            fillNCCombo(Config.NumberOfPLCHwNumber, SlType.HWHEEL);
          else if (dataListV.CurrentRowIndex == 6)
            fillNCCombo(Config.NumberOfPLCInputs * 4, SlType.ECAT_IN);
          else if (dataListV.CurrentRowIndex == 7)
            fillNCCombo(Config.NumberOfPLCOutputs * 4, SlType.ECAT_OUT);
        }
        // The three ifs are not chained, so a later matching block overwrites the combo filled by
        // an earlier one. For product codes 50 and 51, rows 0 and 4 choose drives and all other
        // rows choose output addresses.
        if ((sl.prodCode == 50) || (sl.prodCode == 51))         // EL 7502 - EL7504
        {
          if ((dataListV.CurrentRowIndex == 0) || (dataListV.CurrentRowIndex == 4))
            fillNCCombo(Config.NumberOfAxes + Config.NumberOfSpindles, SlType.DRIVE);
          else
            fillNCCombo(Config.NumberOfPLCOutputs * 4, SlType.ECAT_OUT);
        }
        // ISA rows: 0 is the unit itself with one choice, 1 is the keyboard.
        if (sl.type == SlType.ISA104)
        {
          if (dataListV.CurrentRowIndex == 0)
            fillNCCombo(1, sl.type);
          else if (dataListV.CurrentRowIndex == 1)
            fillNCCombo(Config.NumberOfPLCKeybNumber, SlType.KB2ECAT);
        }
        // Rows follow fillData's list for product 54: 0 to 5 axes, 6 outputs, 7 inputs, 8 and 9
        // probes, 10 to 12 analog, 13 handwheel. Slave types not handled here keep whatever list
        // fillData filled last.
        if ((sl.type == SlType.PID) && (sl.prodCode == 54)) // PID-Modul EL3751
        {
          if (dataListV.CurrentRowIndex < 6)
            fillNCCombo(Config.NumberOfAxes + Config.NumberOfSpindles, SlType.DRIVE);
          else if (dataListV.CurrentRowIndex < 7)
            fillNCCombo(Config.NumberOfPLCOutputs * 4, SlType.ECAT_OUT);
          else if (dataListV.CurrentRowIndex < 8)
            fillNCCombo(Config.NumberOfPLCInputs * 4, SlType.ECAT_IN);
          else if (dataListV.CurrentRowIndex < 10)
            fillNCCombo(Config.NumberOfProbe, SlType.PROBE);
          else if (dataListV.CurrentRowIndex < 13)
            fillNCCombo(Config.NumberOfAnalog, SlType.ANALOG);
          else if (dataListV.CurrentRowIndex == 13)
            fillNCCombo(Config.NumberOfPLCHwNumber, SlType.HWHEEL);
        }
      }
      catch
      {
      }
    }
    // ---------------------------------------------
    private void dataListV_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
    {
      // Only column 1 edits are accepted; for any other column, Cancel rejects the edit and no
      // change event is raised.
      if (col != 1)
      {
        e.Cancel = true;
        return;
      }
      // Each row maps to one or more modSlaveIdx calls with FMMU index, PDO index (-1 meaning
      // every PDO), the chosen combo value id, element type and selector. id is -1 for NOTUSED,
      // otherwise the element number from fillNCCombo. Slave types without a case change nothing
      // but still raise the event.
      switch (sl.type)                              // Add/Edit entry Consdata
      {
        case SlType.DRIVE:
          // For product 13 revision 4 and product 20 revision 2, rows 0 to 3 bind PDOs 0 to 3 of
          // FMMU 0. The encoder rows 4 and 5 bind PDO 0 or 1 of FMMU 1 and PDO 4 or 5 of FMMU 0.
          if (((sl.prodCode == 13) && (sl.revNum == 4)) || ((sl.prodCode == 20) && (sl.revNum == 2)))
          {
            if (row == 0)
            {
              modSlaveIdx(sl, 0, 0, id, SlType.DRIVE, 0);
            }
            else if (row == 1)
            {
              modSlaveIdx(sl, 0, 1, id, SlType.DRIVE, 0);
            }
            else if (row == 2)
            {
              modSlaveIdx(sl, 0, 2, id, SlType.DRIVE, 0);
            }
            else if (row == 3)
            {
              modSlaveIdx(sl, 0, 3, id, SlType.DRIVE, 0);
            }
            else if (row == 4)
            {
              modSlaveIdx(sl, 1, 0, id, SlType.DRIVE, 0);
              modSlaveIdx(sl, 0, 4, id, SlType.DRIVE, 0);
            }
            else if (row == 5)
            {
              modSlaveIdx(sl, 1, 1, id, SlType.DRIVE, 0);
              modSlaveIdx(sl, 0, 5, id, SlType.DRIVE, 0);
            }
          }
          else
          {
            switch (sl.prodCode)
            {
              // Row 0 binds the axis in PDO 0 of FMMU 0 and, with selector 5, the reference
              // position in FMMU 1. Rows 1 to 3 pass selector 10 + row, so 11 to 13, which
              // modSlaveIdx binds as outputs.
              case 50:
              case 51:
                switch (row)
                {
                  case 0:
                    modSlaveIdx(sl, 0, 0, id, SlType.DRIVE, 0);
                    modSlaveIdx(sl, 1, 0, id, SlType.DRIVE, 5);
                    break;
                  case 1:
                  case 2:
                  case 3:
                    modSlaveIdx(sl, 0, 0, id, SlType.DRIVE, 10 + row);
                    break;
                  case 4:
                    modSlaveIdx(sl, 0, 1, id, SlType.DRIVE, 0);
                    modSlaveIdx(sl, 1, 1, id, SlType.DRIVE, 5);
                    break;
                  case 5:
                  case 6:
                  case 7:
                    // The second axis uses PDO 1 and the same selectors: row 6 gives 10 + 6 - 4 =
                    // 12, the encoder-resolution entry.
                    modSlaveIdx(sl, 0, 1, id, SlType.DRIVE, 10 + row - 4);
                    break;
                  default:
                    break;
                }
                break;
              case 20:
                // Row 1 binds FMMU 1 PDO 0 with selector 1, which keeps only position-feedback
                // entries. Other revisions of product 20 change nothing.
                if ((sl.revNum == 6) || (sl.revNum == 8))
                {
                  if (row == 0)
                  {
                    modSlaveIdx(sl, 0, 0, id, SlType.DRIVE, 0);
                    modSlaveIdx(sl, 1, 0, id, SlType.DRIVE, 0);
                  }
                  else if (row == 1)
                  {
                    modSlaveIdx(sl, 1, 0, id, SlType.DRIVE, 1);
                  }
                }
                break;
              default:
                // Rows 0 and 1 bind the matching PDO on both FMMUs; row 2 binds PDO 2 of FMMU 0
                // only.
                if (row == 0)
                {
                  modSlaveIdx(sl, 0, 0, id, SlType.DRIVE, 0);
                  modSlaveIdx(sl, 1, 0, id, SlType.DRIVE, 0);
                }
                else if (row == 1)
                {
                  modSlaveIdx(sl, 0, 1, id, SlType.DRIVE, 0);
                  modSlaveIdx(sl, 1, 1, id, SlType.DRIVE, 0);
                }
                else if (row == 2)
                {
                  modSlaveIdx(sl, 0, 2, id, SlType.DRIVE, 0);
                }
                break;
            }
          }
          break;
        case SlType.KB2ECAT:
          // The keyboard row binds every PDO of FMMUs 0 and 1, and for revisions below 3 also
          // FMMUs 2 and 3, which later revisions use for the GPI and GPO rows.
          if (row == 0)
          {
            modSlaveIdx(sl, 0, -1, id, SlType.KB2ECAT, 0);
            modSlaveIdx(sl, 1, -1, id, SlType.KB2ECAT, 0);
            if (sl.revNum < 3)
            {
              modSlaveIdx(sl, 2, -1, id, SlType.KB2ECAT, 0);
              modSlaveIdx(sl, 3, -1, id, SlType.KB2ECAT, 0);
            }
          }
          else if (row == 1)
          {
            // Selector 0 selects the HwMove entries; rows 2 to 5 pass selectors 1 to 4, which
            // match the handwheel entries with suffix 0 to 3.
            modSlaveIdx(sl, 1, -1, id, SlType.HWHEEL, 0);
          }
          else if (row >= 2 && row < 6)
          {
            modSlaveIdx(sl, 1, -1, id, SlType.HWHEEL, row - 1);
          }
          else if (row == 6)
          {
            // Matches fillData, which reads the GPI row from FMMU 3 and the GPO row from FMMU 2.
            modSlaveIdx(sl, 3, -1, id, SlType.ECAT_IN, 0);
          }
          else if (row == 7)
          {
            modSlaveIdx(sl, 2, -1, id, SlType.ECAT_OUT, 0);
          }
          break;
        case SlType.ISA104:
          if (row == 0)
          {
            modSlaveIdx(sl, 0, -1, id, SlType.ISA104, 0);
            modSlaveIdx(sl, 1, -1, id, SlType.ISA104, 0);
          }
          if (row == 1)
          {
            // Selector 1 limits the keyboard binding to the few entry names modSlaveIdx lets
            // through for that selector.
            modSlaveIdx(sl, 0, -1, id, SlType.KB2ECAT, 1);
            modSlaveIdx(sl, 1, -1, id, SlType.KB2ECAT, 1);
            modSlaveIdx(sl, 1, -1, id, SlType.HWHEEL, 4);
            // After binding the handwheel entries to id, they are bound again: to fixed element
            // number 3 whenever a keyboard is chosen, or to -1, which removes them, when NOTUSED
            // is chosen.
            if (id >= 0)
              modSlaveIdx(sl, 1, -1, 3, SlType.HWHEEL, 4);
            else
              modSlaveIdx(sl, 1, -1, id, SlType.HWHEEL, 4);
          }
          break;
        case SlType.ECAT_OUT:
          // Output slaves bind every PDO of both FMMUs; input slaves only FMMU 0.
          modSlaveIdx(sl, 0, -1, id, SlType.ECAT_OUT, 0);
          modSlaveIdx(sl, 1, -1, id, SlType.ECAT_OUT, 0);
          break;
        case SlType.ECAT_IN:
          modSlaveIdx(sl, 0, -1, id, SlType.ECAT_IN, 0);
          break;
        case SlType.ECAT_HEAD:
          // The head unit's entries are bound as NCSYM, which modSlaveIdx matches by entry name.
          modSlaveIdx(sl, 0, -1, id, SlType.NCSYM, 0);
          break;
        case SlType.PROBE:
          // Each probe binds its own FMMU and also FMMU 2, with selector 1 or 2 choosing the first
          // or second latch entries.
          if (row == 0)
          {
            modSlaveIdx(sl, 0, -1, id, SlType.PROBE, 0);
            modSlaveIdx(sl, 2, -1, id, SlType.PROBE, 1);
          }
          if (row == 1)
          {
            modSlaveIdx(sl, 1, -1, id, SlType.PROBE, 0);
            modSlaveIdx(sl, 2, -1, id, SlType.PROBE, 2);
          }
          break;
        case SlType.PWRMEAS:
          modSlaveIdx(sl, 0, 0, id, SlType.PWRMEAS, 0);
          modSlaveIdx(sl, 1, 0, id, SlType.PWRMEAS, 0);
          break;
        case SlType.PID:                    // EL 3751 MultiAxiom
          // Rows 0 to 4 bind axis PDO row on both FMMUs, row 5 only FMMU 0. The other rows use the
          // fixed PDO indexes that fillData reads for the same rows.
          switch (row)
          {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
              modSlaveIdx(sl, 0, row, id, SlType.DRIVE, 0);
              modSlaveIdx(sl, 1, row, id, SlType.DRIVE, 0);
              break;
            case 5:
              modSlaveIdx(sl, 0, row, id, SlType.DRIVE, 0);
              break;
            case 6:
              modSlaveIdx(sl, 0, row, id, SlType.ECAT_OUT, 0);
              break;
            case 7:
              modSlaveIdx(sl, 1, 5, id, SlType.ECAT_IN, 0);
              break;
            case 8:
            case 9:
              // Rows 8 and 9 give selectors 1 and 2 for the two probe latches in PDO 7.
              modSlaveIdx(sl, 0, 7, id, SlType.PROBE, row - 7);
              modSlaveIdx(sl, 1, 7, id, SlType.PROBE, row - 7);
              break;
            case 10:
              modSlaveIdx(sl, 0, 8, id, SlType.ANALOG, 0);
              break;
            case 11:
              modSlaveIdx(sl, 1, 6, id, SlType.ANALOG, 0);
              break;
            case 12:
              modSlaveIdx(sl, 1, 8, id, SlType.ANALOG, 0);
              break;
            case 13:
              modSlaveIdx(sl, 1, 9, id, SlType.HWHEEL, 1);
              break;
            default:
              break;
          }
          break;
      }
      // Raised after every column-1 edit, even when the chosen row or type changed no binding.
      if (_settingChangedEvent != null)
        _settingChangedEvent();
      try
      {
        // id + 1 turns the combo value back into the combo position, because position 0 is
        // NOTUSED; the byte length comes from hidden column 3. A missing row or unparsable length
        // leaves the comment as it was.
        dataListV.Items[row].SubItems[4].Text = sl.GetLenPLCString(sl.type, id + 1, Convert.ToUInt16(dataListV.Items[row].SubItems[3].Text));
      }
      catch
      {
      }
    }
    // ---------------------------------------------
    private void fillNCCombo(int count, SlType typ)
    {
      // Clearing the shared list does not alter existing rows, because newRow copies only the item
      // text into each row.
      dataListV.Columns[1].ComboList.Clear();
      // NOTUSED always comes first with value -1, so a regular element's position is its value +
      // 1; for example, element 0 sits at position 1. newRow and the validation handler rely on
      // this offset.
      dataListV.Columns[1].ComboList.Add(ZentaDex_Resource.NOTUSED, -1);
      for (int i = 0; i < count; ++i)
      {
        // The slave provides the display text for each element number of the given type.
        dataListV.Columns[1].ComboList.Add(sl.GetTypePLCString(i, typ), i);
      }
      // Probes also offer one choice per spindle, valued from 100 upward so they stay distinct
      // from probe numbers.
      if (typ == SlType.PROBE)
      {
        for (int i = 0; i < Config.NumberOfSpindles; ++i)
        {
          dataListV.Columns[1].ComboList.Add(sl.GetTypePLCString(i + 100, typ), i + 100);
        }
      }

    }

    // ----------------------------
    private void modSlaveIdx(Slave sl, int fmmuNum, int pdoNum, int val, SlType iType, int iSelector)
    {
      // Walks every SM of the chosen FMMU, and within each SM the PDO with index pdoNum, or every
      // PDO when pdoNum is negative. Each entry is either unbound (negative value) or rebound to
      // the element found in ncDatas.
      if (sl != null)
      {
        // Slaves with any other vendor id are left unchanged.
        if (sl.vendId == 0x0000052E)
        {
          // An FMMU index past the end of the list makes the call do nothing.
          if (sl.fmmu.Count <= fmmuNum)                              // no PDOs or FMMUs in data list
            return;
          // Counts bits over all entries this call visits, across SMs and PDOs, so input and
          // output entries can get val plus their byte offset; for example, with val 4 and entries
          // of 8, 8 and 16 bits, the element numbers are 4, 5 and 6.
          uint BitOffset = 0;
          int modValue = val;
          // Once a branch switches entrType (the ISA analog entry, or drive selectors 11 to 13),
          // it stays switched for the rest of this call's entries.
          SlType entrType = iType;
          foreach (var pdos in sl.fmmu[fmmuNum].sm)
          {
            // Reset per SM, so pdoNum counts PDOs inside each SM.
            int pdoCnt = 0;
            foreach (var entries in pdos.pdos)
            {
              if (pdoCnt == pdoNum || pdoNum < 0)
              {
                foreach (var tempEntry in entries.entries)
                {
                  tEntConnect tEC1;
                  // Starts as the entry's own bit length; some name cases below override it.
                  uint bitL = tempEntry.bitlen;
                  // tOffs ends up in sourceOffs and sOffs in targetOffs of the generic binding.
                  int tOffs = 0;
                  int sOffs = 0;
                  string tName = tempEntry.name;
                  // Set once this entry's old bindings are removed, so the generic step does not
                  // remove a group-1 binding that a special case just added.
                  bool dataConDel = false;
                  if (iType == SlType.KB2ECAT)
                  {
                    // The pushbutton entry gets an extra 32-bit group-1 binding at source offset
                    // 32, and later the generic group-0 binding, also 32 bits.
                    if (tempEntry.name == "MachinePushbuttons")
                    {
                      tEC1 = new tEntConnect();
                      tEC1.entryIndex = tempEntry.index;
                      tEC1.entryIndexGroup = 1;
                      tEC1.entrySubindex = (byte)tempEntry.subindex;
                      tEC1.selectedEl = ncDatas.FindElement((int)iType, modValue, 13);
                      tEC1.type = entrType;
                      tEC1.bitLen = 32;
                      tEC1.continous = false;
                      tEC1.sourceOffs = 32;
                      tEC1.targetOffs = 0;
                      tEC1.input = entries.input;
                      if (tEC1.selectedEl != null)
                      {
                        tEC1.used = true;
                        // Old bindings of the entry are removed before the new one is added;
                        // DelEntryConData ignores the group, so removing afterwards would drop the
                        // new binding too.
                        DelEntryConData(tempEntry.index, (byte)tempEntry.subindex);
                        dataConDel = true;
                        sl.EntryConData.Add(tEC1);
                      }
                      bitL = 32;
                    }
                    else if (tempEntry.name == "LEDs")
                    {
                      tEC1 = new tEntConnect();
                      tEC1.entryIndex = tempEntry.index;
                      tEC1.entryIndexGroup = 1;
                      tEC1.entrySubindex = (byte)tempEntry.subindex;
                      tEC1.selectedEl = ncDatas.FindElement((int)iType, modValue, 36);
                      tEC1.type = entrType;
                      tEC1.bitLen = 32;
                      tEC1.continous = false;
                      tEC1.sourceOffs = 0;
                      tEC1.targetOffs = 32;
                      tEC1.input = entries.input;
                      if (tEC1.selectedEl != null)
                      {
                        tEC1.used = true;
                        DelEntryConData(tempEntry.index, (byte)tempEntry.subindex);
                        dataConDel = true;
                        sl.EntryConData.Add(tEC1);
                      }
                      bitL = 32;
                    }
                    else if (tempEntry.name == "NcReady")
                    {
                      // This entry is bound with 8 bits regardless of its declared length.
                      bitL = 8;
                    }
                    else if (tempEntry.name == "iButtonSerialNumber")
                    {
                      // The lookup name differs from the entry name, so it is renamed before
                      // FindElement.
                      tName = "iButton";
                    }
                    else if (iSelector == 1 && tempEntry.name != "PnpCode" && tempEntry.name != "Yaxley" && tempEntry.name != "MainSpindle" && tempEntry.name != "ScanCodes" && tempEntry.name != "KeybControl")
                    {
                      continue;
                    }
                  }
                  else if (iType == SlType.HWHEEL)
                  {
                    // Selector 0 binds only the HwMove entries, named MoveBits.
                    if (iSelector == 0)
                    {
                      if (tempEntry.name != "HwMoveLow" && tempEntry.name != "HwMove")
                      {
                        continue;
                      }
                      else
                      {
                        tName = "MoveBits";
                      }
                    }
                    else if ((tempEntry.name == "HandwheelMove" + (iSelector - 1).ToString()) || (tempEntry.name == "HandwheelMove"))
                    {
                      tName = "MoveBits";
                    }
                    else if ((tempEntry.name == "HandwheelAxis" + (iSelector - 1).ToString()) || (tempEntry.name == "HandwheelAxis"))
                    {
                      tName = "AxisBits";
                    }
                    else if ((tempEntry.name == "HandwheelIncr" + (iSelector - 1).ToString()) || (tempEntry.name == "HandwheelIncr"))
                    {
                      tName = "IncrBits";
                    }
                    else
                    {
                      continue;
                    }
                  }
                  else if (iType == SlType.ECAT_IN)
                  {
                    // Every input entry binds under one name, and the element number advances with
                    // the running byte offset. When unbinding, modValue stays -1 and the offset is
                    // not tracked.
                    tName = "Inputs";
                    if (modValue >= 0)
                    {
                      modValue = val + (int)(BitOffset / 8);
                      BitOffset = BitOffset + tempEntry.bitlen;
                    }
                    if (tempEntry.bitlen == 1)
                    {
                      // One-bit entries carry their bit shift as the target offset.
                      sOffs = (ushort)tempEntry.bshift;     // target for one bit
                    }
                  }
                  else if (iType == SlType.ECAT_OUT)
                  {
                    // Entries in input PDOs of an output slave bind as Short with the unchanged
                    // value; only output entries advance the byte offset.
                    if (entries.input)                      // input only for ProcessVars 
                      tName = "Short";
                    else
                    {
                      tName = "Outputs";
                      if (modValue >= 0)
                      {
                        modValue = val + (int)(BitOffset / 8);
                        BitOffset = BitOffset + tempEntry.bitlen;
                      }
                      if (tempEntry.bitlen == 1)
                      {
                        tOffs = (ushort)tempEntry.bshift;     // source for one bit
                      }
                    }
                  }
                  else if (iType == SlType.NCSYM)
                  {
                    // Only entries whose name without its last character equals MOEN are bound.
                    // Any positive choice collapses to element 0, and -1 still unbinds.
                    if (tempEntry.name.Substring(0, tempEntry.name.Length - 1) != "MOEN")
                      continue;
                    tName = "MON";
                    if (modValue > 0) modValue = 0;
                  }
                  else if (iType == SlType.PROBE)
                  {
                    if (entries.input)
                    {
                      uint index;
                      // For product 54, subindexes 19 to 22 are mapped onto the 1, 9, 2, 10
                      // numbering used below; others become 0 and match no case.
                      if (sl.prodCode == 54)        //Beckhoff EL3751, Multiaxiom PID
                      {
                        switch (tempEntry.subindex)
                        {
                          case 19: index = 1; break;
                          case 20: index = 9; break;
                          case 21: index = 2; break;
                          case 22: index = 10; break;
                          default: index = 0; break;
                        }
                      }
                      else
                        index = tempEntry.subindex;
                      // Selector 1 handles the first latch set (1 to 4) and selector 2 the second
                      // (9 to 12). Each probe takes four target bits, so probe 2 with index 3 gets
                      // offset 2 * 4 + 2 = 10. Unmatched entries still reach the generic binding
                      // under their own name.
                      switch (index)
                      {
                        case 1:                     // 0x6000:1 Latch extern valid  EL5101
                          if (iSelector == 1)
                          {
                            tName = "TS0";
                            sOffs = modValue * 4;
                          }
                          break;
                        case 9:                     // 0x6000:9 Latch extern valid  EL5101
                          if (iSelector == 2)
                          {
                            tName = "TS1";
                            sOffs = modValue * 4;
                          }
                          break;
                        case 2:                     // 0x6000:2 Set Counter Done   EL5101    
                        case 10:                    // 0x6000:10 Set Counter Done   EL5101    
                          if ((iSelector == 1 && index == 2) || (iSelector == 2 && index == 10))
                          {
                            tName = "RDY1";
                            sOffs = modValue * 4 + 1;
                          }
                          break;
                        case 3:                     // 0x6000:3 Counter is underflow EL5101  
                        case 11:                    // 0x6000:11 Counter is underflow EL5101
                          if ((iSelector == 1 && index == 3) || (iSelector == 2 && index == 11))
                          {
                            tName = "RDY2";
                            sOffs = modValue * 4 + 2;
                          }
                          break;
                        case 4:                     // 0x6000:4 Counter is overflow  EL5101
                        case 12:                    // 0x6000:12 Counter is overflow  EL5101
                          if ((iSelector == 1 && index == 4) || (iSelector == 2 && index == 12))
                          {
                            tName = "RDY3";
                            sOffs = modValue * 4 + 3;
                          }
                          break;
                        default:
                          break;
                      }
                    }
                    else
                    {
                      // For product 54, only subindex 15 with selector 1 or 16 with selector 2 is
                      // kept, as 7 or 15; all other entries map to 0.
                      uint index = tempEntry.subindex;
                      if (sl.prodCode == 54)        //Beckhoff EL3751, Multiaxiom PID
                      {
                        if (tempEntry.subindex == 15 && iSelector == 1)
                          index = 7;
                        else if (tempEntry.subindex == 16 && iSelector == 2)
                          index = 15;
                        else
                          index = 0;
                      }
                      switch (index)
                      {
                        case 7:                     // 0x7000:7 Enable latch extern(1)
                        case 15:                    // 0x7000:15 Enable latch extern(2)
                          tName = "TPR";          // Trigger probe
                          break;
                        case 5:                     // 0x7000:5 OUT1 Beckhoff
                        case 13:                    // 0x7000:13 OUT1 Multiaxiom(1)
                          tName = "OUT1";
                          // Each probe takes two output bits: OUT1 at 2 * value and OUT2 at 2 *
                          // value + 1.
                          tOffs = modValue * 2;
                          break;
                        case 6:                     // 0x7000:6 OUT2 Beckhoff
                        case 14:                    // 0x7000:14 OUT2 Multiaxiom(2)
                          tName = "OUT2";
                          tOffs = modValue * 2 + 1;
                          break;
                        default:
                          break;
                      }
                    }
                  }
                  else if (iType == SlType.ISA104)          // ISA unit
                  {
                    // ISA entries are renamed by direction so output and input entries find
                    // different elements.
                    if (!entries.input)
                    {
                      if (tempEntry.name == "Ifc")                // OI Input 
                        tName = "Out";
                      if (tempEntry.name == "Axes")
                        tName = "AxesCom";
                    }
                    else
                    {
                      if (tempEntry.name == "Ifc")                // OI Input 
                        tName = "Input";
                      if (tempEntry.name == "Axes")
                        tName = "AxesPos";
                      if (tempEntry.name == "Ad")                // Analog
                      {
                        tName = "AnalogBitValue";
                        entrType = SlType.ANALOG;
                        // The analog entry gets 31 extra 16-bit bindings, groups 1 to 31, each to
                        // analog element i at source bit offset i * 16; for example, i = 3 uses
                        // offset 48. These do not depend on the chosen value.
                        for (int i = 1; i < 32; i++)
                        {
                          tEC1 = new tEntConnect();
                          tEC1.entryIndex = tempEntry.index;
                          tEC1.entryIndexGroup = (byte)i;
                          tEC1.entrySubindex = (byte)tempEntry.subindex;
                          tEC1.selectedEl = ncDatas.FindElement((int)entrType, i, 1);
                          tEC1.type = entrType;
                          tEC1.bitLen = 16;
                          tEC1.continous = false;
                          tEC1.sourceOffs = (ushort)(i * 2 * 8);
                          tEC1.targetOffs = 0;
                          tEC1.input = entries.input;
                          if (tEC1.selectedEl != null)
                          {
                            tEC1.used = true;
                            if (!dataConDel)
                            {
                              DelEntryConData(tempEntry.index, (byte)tempEntry.subindex);
                              dataConDel = true;
                            }
                            sl.EntryConData.Add(tEC1);
                          }
                        }
                        bitL = 16;
                      }
                    }
                  }
                  else if (iType == SlType.PWRMEAS)
                  {
                    // For product 0x20, the control word gets a group-1 binding whose target
                    // offset stores the chosen value itself; fillData reads it back with
                    // getEntryTOffs.
                    if ((sl.prodCode == 0x20) && (tempEntry.name == "EcatControlWord"))
                    {
                      tEC1 = new tEntConnect();
                      tEC1.entryIndex = tempEntry.index;
                      tEC1.entryIndexGroup = 1;
                      tEC1.entrySubindex = (byte)tempEntry.subindex;
                      tEC1.selectedEl = ncDatas.FindElement((int)iType, 0, 30);
                      tEC1.type = iType;
                      tEC1.bitLen = 16;
                      tEC1.continous = false;
                      tEC1.sourceOffs = 0;
                      tEC1.targetOffs = (ushort)val;
                      tEC1.input = entries.input;
                      if (tEC1.selectedEl != null)
                      {
                        tEC1.used = true;
                        if (!dataConDel)
                        {
                          DelEntryConData(tempEntry.index, (byte)tempEntry.subindex);
                          dataConDel = true;
                        }
                        sl.EntryConData.Add(tEC1);
                      }
                    }
                    // The generic binding then always uses element 0 whenever a value is chosen.
                    if (modValue > 0) modValue = 0;
                  }
                  else if (iType == SlType.DRIVE)
                  {
                    // Selector 0 renames the known prefixes; other entries of the PDO bind under
                    // their own name.
                    if (iSelector == 0)
                    {
                      if (tempEntry.name.StartsWith("ControlDword"))
                      {
                        tName = "NCT ControlDword";
                      }
                      if (tempEntry.name.StartsWith("StatusDword"))
                      {
                        tName = "NCT StatusDword";
                      }
                      if (tempEntry.name.StartsWith("SpeedSetValue"))
                      {
                        tName = "SpeedSetValue";
                      }
                      if (tempEntry.name.StartsWith("ActualPosition"))
                      {
                        tName = "ActualPosition";
                      }
                      if (tempEntry.name.StartsWith("ErrorDword"))
                      {
                        tName = "ErrorDword";
                      }
                    }
                    else if (iSelector == 1)
                    {
                      // With selector 1, entries other than position feedback get an empty lookup
                      // name.
                      if (tempEntry.name.StartsWith("Position feedback"))
                        tName = "ActualPosition";
                      else
                        tName = "";
                    }
                    else if (iSelector == 5)
                    {
                      // Selector 5 binds the reference position as ActualPosition at target offset
                      // 32; other entries keep their own name.
                      if (tempEntry.name == "ReferencePosition")
                      {
                        tName = "ActualPosition";
                        sOffs = 32;
                      }
                    }
                    else if (iSelector == 11 && tempEntry.name == "RefPulsePosition" || iSelector == 12 && tempEntry.name == "EncoderResolution" || iSelector == 13 && tempEntry.name == "EncoderMaxSpeed")
                    {
                      entrType = SlType.ECAT_OUT;
                      tName = "Outputs";
                    }
                    else
                      continue;
                  }
                  else if (iType == SlType.ANALOG)                     // Analog verstärkung
                  {
                    // Only product 54 renames analog entries, by direction.
                    if (sl.prodCode == 54)
                    {
                      if (!entries.input)
                        tName = "Analog output";
                      else
                        tName = "AnalogBitValue";
                    }
                  }
                  // A negative value removes every binding of the entry, in any group.
                  if (modValue < 0)
                  {
                    DelEntryConData(tempEntry.index, (byte)tempEntry.subindex);
                  }
                  else
                  {
                    tEC1 = new tEntConnect();
                    tEC1.entryIndex = tempEntry.index;
                    // The generic binding always uses group 0, the group that getGrNum reads back.
                    tEC1.entryIndexGroup = 0;
                    tEC1.entrySubindex = (byte)tempEntry.subindex;
                    tEC1.selectedEl = ncDatas.FindElement((int)entrType, modValue, tName);
                    tEC1.type = entrType;
                    tEC1.bitLen = bitL;
                    tEC1.continous = false;
                    tEC1.sourceOffs = (ushort)tOffs;        // Fuer ProsessVar
                    tEC1.targetOffs = (ushort)sOffs;        // Fuer ProsessVar
                    tEC1.input = entries.input;             // Input(true) Output(false)
                    // When no element is found, nothing is added and the entry's existing bindings
                    // stay.
                    if (tEC1.selectedEl != null)
                    {
                      tEC1.used = true;
                      if (!dataConDel)
                      {
                        DelEntryConData(tempEntry.index, (byte)tempEntry.subindex);
                        dataConDel = true;
                      }
                      sl.EntryConData.Add(tEC1);
                    }
                  }
                }
              }
              pdoCnt++;
            }
          }
        }
      }
    }
    // ---------------------------------------------
    private void DelEntryConData(UInt32 iEntryIndex, byte iEntrySubindex)
    {
      // Removes all bindings for this index and subindex in any group; i-- revisits the slot that
      // RemoveAt shifted down, so consecutive matches are not skipped.
      for (int i = 0; i < sl.EntryConData.Count; ++i)
      {
        if (sl.EntryConData[i].entryIndex == iEntryIndex && sl.EntryConData[i].entrySubindex == iEntrySubindex)
        {
          sl.EntryConData.RemoveAt(i);
          i--;
        }
      }
    }
    // ---------------------------------------------
    // return Index in GroupData (..to combobox) index GroupIndex
    private int getGrNum(Entry iEntry, int iGrIdx)
    {
      // Returns the first binding that matches index, subindex and group. The result is an
      // element's GrNum only when the element belongs to a nonzero parent group; otherwise it is
      // -1.
      for (int i = 0; i < sl.EntryConData.Count; i++)
      {
        if (sl.EntryConData[i].entryIndex == iEntry.index
          && sl.EntryConData[i].entrySubindex == iEntry.subindex
          && sl.EntryConData[i].entryIndexGroup == iGrIdx)
        {
          if (sl.EntryConData[i].selectedEl != null)
          {
            if (sl.EntryConData[i].selectedEl.ParentGroup != 0)
            {              
              return sl.EntryConData[i].selectedEl.GrNum;
            }
            else
            {
              return -1;
            }
          }
          else
            return -1;
        }
      }
      // Callers add 1 for the combo position, so -1 selects position 0, NOTUSED; GrNum 2 selects
      // position 3, whose value is 2.
      return -1;
    }
    // ---------------------------------------------
    private int getEntryTOffs(Entry iEntry, int iGrIdx)
    {
      for (int i = 0; i < sl.EntryConData.Count; i++)
      {
        if (sl.EntryConData[i].entryIndex == iEntry.index
          && sl.EntryConData[i].entrySubindex == iEntry.subindex
          && sl.EntryConData[i].entryIndexGroup == iGrIdx)
        {
          // Returns the first matching binding's target offset; 0 when the entry has no binding in
          // that group.
          return sl.EntryConData[i].targetOffs;
        }
      }
      return 0;
    }

    // ---------------------------------------------
    private void fillData()
    {
      // Any exception, such as a slave with fewer FMMUs, PDOs or entries than a fixed index
      // assumes, stops the rebuild. Rows added so far stay, and the final grid settings are
      // skipped.
      try
      {
        textB_Name.Text = sl.name;
        dataListV.Items.Clear();
        // The caption is shown during the rebuild and hidden again at the end.
        dataListV.CaptionVisible = true;
        int nC = 0;
        switch (sl.type)
        {
          // --------------------Drive--------------------
          case SlType.DRIVE:
            // The combo must hold the right type before each newRow, because newRow copies the
            // text at position nC + 1.
            fillNCCombo(Config.NumberOfAxes + Config.NumberOfSpindles, sl.type);
            nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[0], 0); //gets component data endry index: number combobox
            newRow(ZentaDex_Resource.AXIS, nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
            // Products 50 and 51 add three output-address rows from entries 2 to 4 of the first
            // PDO, then restore the drive list for later rows.
            if (sl.prodCode == 51 || sl.prodCode == 50)         // EL7504
            {
              fillNCCombo(Config.NumberOfPLCOutputs * 4, SlType.ECAT_OUT);
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[2], 0);
              newRow("Reference Pulse", nC + 1, 32, sl.fmmu[0].length);
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[3], 0);
              newRow("Encoder Resolution", nC + 1, 32, sl.fmmu[0].length);
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[4], 0);
              newRow("Encoder Max Speed", nC + 1, 32, sl.fmmu[0].length);
              fillNCCombo(Config.NumberOfAxes + Config.NumberOfSpindles, sl.type);
            }
            if (sl.prodCode == 0x0D)                          // EL7301
            {
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[1].entries[0], 0);
              newRow(ZentaDex_Resource.AXIS + " 2", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
              // Revision 4 clears the rows added so far and lists six channel rows instead.
              if (sl.revNum == 2)
              {
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[2].entries[0], 0);
                newRow(ZentaDex_Resource.SPINDLE, nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
              }
              if (sl.revNum == 4)
              {
                dataListV.Items.Clear();
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[0], 0);
                newRow(ZentaDex_Resource.ANALOGOUT + " A", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[1].entries[0], 0);
                newRow(ZentaDex_Resource.ANALOGOUT + " B", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[2].entries[0], 0);
                newRow(ZentaDex_Resource.STEPOUT + " A", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[3].entries[0], 0);
                newRow(ZentaDex_Resource.STEPOUT + " B", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[0], 0);
                newRow(ZentaDex_Resource.ENCODERIN + " A", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[1].length);
                nC = getGrNum(sl.fmmu[1].sm[0].pdos[1].entries[0], 0);
                newRow(ZentaDex_Resource.ENCODERIN + " B", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[1].length);
              }
            }
            else if ((sl.prodCode == 0x11) || (sl.prodCode == 0x12) || (sl.prodCode == 0x13) || (sl.prodCode == 0x15) || (sl.prodCode == 50))    // AMP822B
            {
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[1].entries[0], 0);                                          // Axis 2
              newRow(ZentaDex_Resource.AXIS + " 2", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
            }
            else if (sl.prodCode == 0x14)         // EL7814
            {
              // Revision 2 clears the rows added so far and shows the same six-row layout as
              // product 0x0D revision 4.
              if (sl.revNum == 2)
              {
                dataListV.Items.Clear();
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[0], 0);
                newRow(ZentaDex_Resource.ANALOGOUT + " A", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[1].entries[0], 0);
                newRow(ZentaDex_Resource.ANALOGOUT + " B", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[2].entries[0], 0);
                newRow(ZentaDex_Resource.STEPOUT + " A", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[3].entries[0], 0);
                newRow(ZentaDex_Resource.STEPOUT + " B", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[0], 0);
                newRow(ZentaDex_Resource.ENCODERIN + " A", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[1].length);
                nC = getGrNum(sl.fmmu[1].sm[0].pdos[1].entries[0], 0);
                newRow(ZentaDex_Resource.ENCODERIN + " B", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[1].length);
              }
              else if ((sl.revNum == 6) || (sl.revNum == 8))
              {
                nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[1], 0);
                newRow(ZentaDex_Resource.ENCODERIN + " 2", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[1].length);
              }
            }
            else if (sl.prodCode != 0x10)         // EL7411
            {
              if ((sl.prodCode == 0x11) || (sl.prodCode == 0x12) || (sl.prodCode == 0x13))    // DRIVE_4A
              {
                nC = getGrNum(sl.fmmu[1].sm[0].pdos[1].entries[0], 0);
                newRow(ZentaDex_Resource.ENCODERIN + " 2", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
              }
            }
            // The second set of output rows for product 50 reads entries 2 to 4 of PDO 1, matching
            // validation rows 5 to 7.
            if (sl.prodCode == 50)         // EL7504
            {
              fillNCCombo(Config.NumberOfPLCOutputs * 4, SlType.ECAT_OUT);
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[1].entries[2], 0);
              newRow("Reference Pulse 2", nC + 1, 32, sl.fmmu[0].length);
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[1].entries[3], 0);
              newRow("Encoder Resolution 2", nC + 1, 32, sl.fmmu[0].length);
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[1].entries[4], 0);
              newRow("Encoder Max Speed 2", nC + 1, 32, sl.fmmu[0].length);
            }
            break;
          // --------------------KB2ECAT--------------------
          case SlType.KB2ECAT:
            fillNCCombo(Config.NumberOfPLCKeybNumber, sl.type);
            nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[0], 0);
            newRow(ZentaDex_Resource.KEYBOARD, nC + 1, 4, sl.fmmu[0].length);
            fillNCCombo(Config.NumberOfPLCHwNumber, SlType.HWHEEL);
            // Revision 1 and revisions 2 and up keep the handwheel entries at different positions
            // in FMMU 1's first PDO.
            if (sl.revNum == 1)
            {
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[4], 0);
            }
            else if (sl.revNum >= 2)
            {
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[3], 0);
            }
            newRow(ZentaDex_Resource.HWIN, nC + 1, 4, 0);
            if (sl.revNum == 1)
            {
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[7], 0);
            }
            else if (sl.revNum >= 2)
            {
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[4], 0);
            }
            newRow(ZentaDex_Resource.HWOUT + " 1", nC + 1, 4, 0);
            if (sl.revNum == 1)
            {
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[8], 0);
            }
            else if (sl.revNum >= 2)
            {
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[5], 0);
            }
            newRow(ZentaDex_Resource.HWOUT + " 2", nC + 1, 4, 0);
            if (sl.revNum == 1)
            {
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[9], 0);
            }
            else if (sl.revNum >= 2)
            {
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[6], 0);
            }
            newRow(ZentaDex_Resource.HWOUT + " 3", nC + 1, 4, 0);
            if (sl.revNum == 1)
            {
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[10], 0);
            }
            else if (sl.revNum >= 2)
            {
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[7], 0);
            }
            newRow(ZentaDex_Resource.HWOUT + " 4", nC + 1, 4, 0);
            // Only revisions 3 and up get GPI and GPO rows; the five-argument newRow also fills
            // their comment text.
            if (sl.revNum >= 3)
            {
              fillNCCombo(Config.NumberOfPLCInputs * 4, SlType.ECAT_IN);
              nC = getGrNum(sl.fmmu[3].sm[0].pdos[0].entries[0], 0);
              newRow("GPI " + ZentaDex_Resource.STARTADDR, nC + 1, 64, sl.fmmu[3].length, SlType.ECAT_IN);
              fillNCCombo(Config.NumberOfPLCOutputs * 4, SlType.ECAT_OUT);
              nC = getGrNum(sl.fmmu[2].sm[0].pdos[0].entries[0], 0);
              newRow("GPO " + ZentaDex_Resource.STARTADDR, nC + 1, 32, sl.fmmu[2].length, SlType.ECAT_OUT);
            }
            break;
          // --------------------ECAT_IN--------------------
          case SlType.ECAT_IN:
            fillNCCombo(Config.NumberOfPLCInputs * 4, sl.type);
            nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[0], 0);
            newRow(ZentaDex_Resource.STARTADDR, nC + 1, 64, sl.fmmu[0].length, sl.type);
            break;
          // --------------------ECAT_OUT--------------------
          case SlType.ECAT_OUT:
            fillNCCombo(Config.NumberOfPLCOutputs * 4, sl.type);
            nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[0], 0);
            newRow(ZentaDex_Resource.STARTADDR, nC + 1, 32, sl.fmmu[0].length, sl.type);
            break;
          // --------------------ISA--------------------
          case SlType.ISA104:
            // type ISA unit
            fillNCCombo(1, sl.type);
            nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[0], 0);
            newRow("ISA", nC + 1, 1, 0);
            if (sl.revNum >= 3)
            {
              fillNCCombo(Config.NumberOfPLCKeybNumber, SlType.KB2ECAT);
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[6], 0);
              newRow(ZentaDex_Resource.KEYBOARD, nC + 1, 4, 0);
            }
            break;
          // --------------------ECAT_HEAD--------------------
          case SlType.ECAT_HEAD:
            // type Shiftregister unit
            fillNCCombo(1, sl.type);
            // Product 256 keeps the bound entry first; other head units read entry 5.
            if (sl.prodCode == 256)
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[0], 0);
            else
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[5], 0);
            newRow("MON", nC + 1, 5, 0);
            break;
          // --------------------PROBE--------------------
          case SlType.PROBE:
            fillNCCombo(Config.NumberOfProbe, sl.type);
            nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[6], 0);
            newRow("PROBE 1", nC + 1, 8, 0);
            nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[6], 0);
            newRow("PROBE 2", nC + 1, 8, 0);
            break;
          // --------------------Analog--------------------
          case SlType.ANALOG:
            // Only product codes 8 and 16 produce analog rows; other codes leave the grid empty.
            if (sl.prodCode == 8)
            {
              fillNCCombo(Config.NumberOfAnalog, sl.type);
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[0], 0);
              newRow("ANALOG", nC + 1, 32, 0);
            }
            else if (sl.prodCode == 16)
            {
              fillNCCombo(Config.NumberOfAnalog, sl.type);
              nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[0], 0);
              newRow("CTRL/STATUS", nC + 1, 32, 0);
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[0], 0);
              newRow("ANALOG0", nC + 1, 32, 0);
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[1], 0);
              newRow("ANALOG1", nC + 1, 32, 0);
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[2], 0);
              newRow("ANALOG2", nC + 1, 32, 0);
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[3], 0);
              newRow("ANALOG3", nC + 1, 32, 0);
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[4], 0);
              newRow("ANALOG4", nC + 1, 32, 0);
              nC = getGrNum(sl.fmmu[1].sm[0].pdos[0].entries[5], 0);
              newRow("ANALOG5", nC + 1, 32, 0);
            }
            break;

          // --------------------PWRMEAS--------------------
          case SlType.PWRMEAS:
            if (sl.prodCode == 0x20)
            {
              // The stored loop number is the target offset of the group-1 binding; adding 1 turns
              // it into the combo position.
              nC = getEntryTOffs(sl.fmmu[0].sm[0].pdos[0].entries[0], 1) + 1;
              fillNCCombo(100, sl.type);
              newRow(ZentaDex_Resource.TXT_PWRLOOPNUM, nC, 100, 0);
            }
            else
            {
              // Without a stored number, the row only shows whether any binding exists: position 1
              // for the first element, position 0 for NOTUSED.
              if (sl.EntryConData.Count > 0)
                nC = 1;
              else
                nC = 0;
              fillNCCombo(1, sl.type);
              newRow(ZentaDex_Resource.ACTIVE, nC, 1, 0);
            }
            break;
          // --------------------PID--------------------
          case SlType.PID:
            if (sl.prodCode == 54)         // EL3751
            {
              // Only revisions above 1 get rows; the order here must match the row numbers used in
              // both grid handlers.
              if (sl.revNum > 1)        // MultiAxium
              {
                fillNCCombo(Config.NumberOfAxes + Config.NumberOfSpindles, SlType.DRIVE);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[0].entries[0], 0);
                newRow(ZentaDex_Resource.AXIS + "1", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[1].entries[0], 0);
                newRow(ZentaDex_Resource.AXIS + "2", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[2].entries[0], 0);
                newRow(ZentaDex_Resource.AXIS + "3", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[3].entries[0], 0);
                newRow(ZentaDex_Resource.AXIS + "4", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[4].entries[0], 0);
                newRow(ZentaDex_Resource.AXIS + "5", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[5].entries[0], 0);
                newRow(ZentaDex_Resource.AXIS + "6", nC + 1, Config.NumberOfAxes + Config.NumberOfSpindles, sl.fmmu[0].length);
                fillNCCombo(Config.NumberOfPLCOutputs * 4, SlType.ECAT_OUT);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[6].entries[0], 0);
                newRow(ZentaDex_Resource.STARTADDR + " OUT", nC + 1, 32, sl.fmmu[0].length);
                fillNCCombo(Config.NumberOfPLCInputs * 4, SlType.ECAT_IN);
                nC = getGrNum(sl.fmmu[1].sm[0].pdos[5].entries[0], 0);
                newRow(ZentaDex_Resource.STARTADDR + " IN", nC + 1, 64, sl.fmmu[0].length, sl.type);
                fillNCCombo(Config.NumberOfProbe, SlType.PROBE);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[7].entries[0], 0);
                newRow("PROBE 1", nC + 1, 8, 0);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[7].entries[1], 0);
                newRow("PROBE 2", nC + 1, 8, 0);
                fillNCCombo(Config.NumberOfAnalog, SlType.ANALOG);
                nC = getGrNum(sl.fmmu[0].sm[0].pdos[8].entries[0], 0);
                newRow("ANALOG 24V OUT", nC + 1, 32, 0);
                nC = getGrNum(sl.fmmu[1].sm[0].pdos[6].entries[0], 0);
                newRow("ANALOG 0-5V IN", nC + 1, 32, 0);
                nC = getGrNum(sl.fmmu[1].sm[0].pdos[8].entries[0], 0);
                newRow("ANALOG TEMP IN", nC + 1, 32, 0);
                fillNCCombo(Config.NumberOfPLCHwNumber, SlType.HWHEEL);
                nC = getGrNum(sl.fmmu[1].sm[0].pdos[9].entries[0], 0);
                newRow(ZentaDex_Resource.HWOUT, nC + 1, 4, 0);
              }
            }
            break;
        }

        // Reached only when every row was built without an exception.
        dataListV.SelectFullRow = true;
        dataListV.CaptionVisible = false;
        dataListV.InvalidateColumn();
      }
      catch
      {
      }
    }
    // ---------------------------------------------
    private void newRow(string data, int cVal, int cNum, ushort len)
    {
      // Each item gets one empty subitem per column, so subitems 0 to 4 can be indexed below.
      dataListV.Items.Add(new DataListViewItem());
      for (int i = 0; i < dataListV.Columns.Count; ++i)
      {
        dataListV.Items[dataListV.Items.Count - 1].SubItems.Add("");
      }
      dataListV.Items[dataListV.Items.Count - 1].SubItems[0].Text = data;
      try
      {
        // A position beyond the combo list leaves column 1 empty instead of failing the row.
        dataListV.Items[dataListV.Items.Count - 1].SubItems[1].Text = dataListV.Columns[1].ComboList[cVal].Text;
      }
      catch
      {
      }
      dataListV.Items[dataListV.Items.Count - 1].SubItems[2].Text = cNum.ToString();
      dataListV.Items[dataListV.Items.Count - 1].SubItems[3].Text = len.ToString();
    }
    // ---------------------------------------------
    private void newRow(string data, int cVal, int cNum, ushort len, SlType typ)
    {
      newRow(data, cVal, cNum, len);
      try
      {
        // The comment text is shown only for a bound row, since cVal 0 is NOTUSED.
        if (cVal > 0)
          dataListV.Items[dataListV.Items.Count - 1].SubItems[4].Text = sl.GetLenPLCString(typ, cVal, len);
      }
      catch
      {
      }
    }
    // ---------------------------------------------
    public void RefreshData()
    {
      // Rebuilding only when the flag is set keeps repeated refreshes from discarding the rows.
      if (slChanged)
      {
        fillData();
        slChanged = false;
      }
    }
    // ---------------------------------------------
    protected override void Dispose(bool disposing)
    {
      // components owns the two panels, so disposing it releases them with the control.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Designer
    private System.ComponentModel.IContainer components;
    private TelmeDor.VELRETORPanel nctPanel_Head;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox textB_Name;
    private TelmeDor.VELRETORPanel nctPanel_Body;
    private TelmeDor.DataListView dataListV;

    /// <summary>
    /// Builds a top panel with the name label and text box and a filling body panel holding the
    /// grid; layout is suspended until all children are added.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      nctPanel_Head = new TelmeDor.VELRETORPanel(components);
      label1 = new Label();
      textB_Name = new TextBox();
      nctPanel_Body = new TelmeDor.VELRETORPanel(components);
      dataListV = new DataListView();
      nctPanel_Head.SuspendLayout();
      nctPanel_Body.SuspendLayout();
      SuspendLayout();
      // 
      // nctPanel_Head
      // 
      nctPanel_Head.BorderColor = SystemColors.GrayText;
      nctPanel_Head.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
      nctPanel_Head.Controls.Add(textB_Name);
      nctPanel_Head.Controls.Add(label1);
      nctPanel_Head.Dock = DockStyle.Top;
      nctPanel_Head.Location = new System.Drawing.Point(0, 0);
      nctPanel_Head.Name = "nctPanel_Head";
      nctPanel_Head.Size = new System.Drawing.Size(228, 43);
      // 
      // label1
      // 
      label1.Location = new System.Drawing.Point(3, 12);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(50, 20);
      label1.Text = "Name:";
      // 
      // textB_Name
      // 
      textB_Name.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
      textB_Name.Location = new System.Drawing.Point(56, 9);
      textB_Name.Name = "textB_Name";
      textB_Name.Size = new System.Drawing.Size(166, 23);
      textB_Name.TabIndex = 1;
      // 
      // nctPanel_Body
      // 
      nctPanel_Body.BorderColor = SystemColors.GrayText;
      nctPanel_Body.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
      nctPanel_Body.Controls.Add(dataListV);
      nctPanel_Body.Dock = DockStyle.Fill;
      nctPanel_Body.Location = new System.Drawing.Point(0, 43);
      nctPanel_Body.Name = "nctPanel_Body";
      nctPanel_Body.Size = new System.Drawing.Size(228, 203);
      // 
      // dataListV
      // 
      dataListV.Dock = DockStyle.Fill;
      dataListV.Location = new System.Drawing.Point(0, 0);
      dataListV.Name = "dataListV";
      dataListV.Size = new System.Drawing.Size(228, 203);
      dataListV.TabIndex = 0;
      // 
      // SettingNCTView
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
      AutoScaleMode = AutoScaleMode.Dpi;
      Controls.Add(nctPanel_Body);
      Controls.Add(nctPanel_Head);
      Name = "SettingNCTView";
      Size = new System.Drawing.Size(228, 246);
      nctPanel_Head.ResumeLayout(false);
      nctPanel_Body.ResumeLayout(false);
      ResumeLayout(false);

    }
    #endregion
  }
}
