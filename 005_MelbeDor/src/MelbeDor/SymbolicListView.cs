/*
 * A symbol list control that keeps PlcSymbTable and its own rows in step: single adds, removes and
 * clears go to both. Bulk changes such as imports, group deletions and loading update the table
 * first, then rebuild the rows through SortBySym or SortByPhys according to the SortBySymbol and
 * SortByPhysical flags. Context menu entries and keyboard shortcuts forward to command methods on
 * the PlcForm that owns PlcProgram, so most of them need PlcProgram to be set. Symbols are written
 * and read as binary records or tab-separated text. After loading, Open links symbols to their
 * base symbols before the rows are built.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using TelmeDor;
using CalraDor;
using PlcSymb;

namespace MelbeDor
{
  public class SymbolicListView: SortedListView

  {
    /// <summary>
    /// Optional status callback. The sort methods report progress through it and clear it with an
    /// empty string at the end.
    /// </summary>
    private PlcForm.tWriteToStatusDelegate pWriteToStatus;
    [System.ComponentModel.Browsable(false)]
    public PlcForm.tWriteToStatusDelegate WriteToStatus
    {
      get { return pWriteToStatus; }
      set { pWriteToStatus = value; }
    }




    /// <summary>
    /// Walks in physical order and throws on the first symbol flagged damaged, a flag that Open
    /// sets when a base symbol is missing.
    /// </summary>
    public void CheckDamaged()
    {
      PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);
      PlcSymbTable.GetByPhysInit();
      while (PlcSymbTable.GetByPhysNext(ref PlcSymb))
      {
        if (PlcSymb.damaged) throw new ApplicationException(PlcSymb.Name + " is damaged. Please fix it.");
      }
    }

    /// <summary>
    /// Compares row by row against the other view's rows; see
    /// SymbolicListViewItemCollection.Compare.
    /// </summary>
    public void Compare(SymbolicListView s)
    {
      SymItems.Compare(s.SymItems);
    }


    public bool GetSymb(string Symb, out PlcSymb.tPlcSymb PlcSymb)
    {
      return PlcSymbTable.GetSymb(Symb, out PlcSymb);
    }

    public PlcSymb.tPlcSymb GetSymb(string Symb)
    {
      return PlcSymbTable.GetSymb(Symb);
    }

    /// <summary>
    /// Pass-throughs to the table's walk: call an Init method once, then the matching Next until it
    /// returns false.
    /// </summary>
    public void GetBySymbInit()
    {
      PlcSymbTable.GetBySymbInit();
    }



    public bool GetBySymbNext(ref tPlcSymb PlcSymb)
    {
      return PlcSymbTable.GetBySymbNext(ref PlcSymb);
    }


    public void GetByPhysInit()
    {
      PlcSymbTable.GetByPhysInit();
    }

    public bool GetByPhysNext(ref PlcSymb.tPlcSymb PlcSymb)
    {
      return PlcSymbTable.GetByPhysNext(ref PlcSymb);
    }




    /// <summary>
    /// Loads symbols into the table only. The rows are rebuilt by whichever sort flag is set, and
    /// fModified raises the change event.
    /// </summary>
    public void  LoadNCSymbols()
    {
      PlcSymbTable.LoadFromCpp();
      if (SortBySymbol) SortBySym();          
      if (SortByPhysical) SortByPhys();
      fModified = true;
    }

    /// <summary>
    /// Removes every symbol of the NC group from the table, then rebuilds the rows in the current
    /// order.
    /// </summary>
    public void  DeleteAllNCSymbols()
    {
      PlcSymbTable.DeleteGroup(PlcSymb.tPlcSymb.GroupEnum.NC);
      if (SortBySymbol) SortBySym();
      if (SortByPhysical) SortByPhys();
      fModified = true;
    }


    public void DeleteAllImportedSymbols()
    {
      PlcSymbTable.DeleteGroup(PlcSymb.tPlcSymb.GroupEnum.Import);
      if (SortBySymbol) SortBySym();
      if (SortByPhysical) SortByPhys();
      fModified = true;
    }


    /// <summary>
    /// Hides ListView.Items with the wrapper, so adds, removes and clears made from outside also
    /// update PlcSymbTable. Code in this class uses base.Items for direct row access.
    /// </summary>
    public SymbolicListViewItemCollection Items
    {
      get { return SymItems; }
    }



    /// <summary>
    /// Adds the symbol to the table in the Normal group, then looks it up by name to get the
    /// ListViewItem to show. The row is appended at the end, not placed in sort order.
    /// </summary>
    public void AddItems(string iSymbolicName, string iPhysAddr, string iRemark, string iBase, string iOffset, string iBit)
    {
      PlcSymbTable.AddSymb(iSymbolicName,
                            iPhysAddr,
                            iRemark,
                            iBase,
                            iOffset,
                            iBit,
                            PlcSymb.tPlcSymb.GroupEnum.Normal);


      base.Items.Add(PlcSymbTable.GetSymb(iSymbolicName).ListViewItem);
      fModified = true;
    }

    public void AddItems(PlcSymb.tPlcSymb newItem)
    {
      PlcSymbTable.AddSymb(newItem);
      base.Items.Add(newItem.ListViewItem);
      fModified = true;
    }


    public void ClearItems()
    {
      BeginUpdate();
      base.Items.Clear();
      PlcSymbTable.Clear();
      this.fModified = true;
      EndUpdate();
    }


    /// <summary>
    /// The key is read before removal, because after RemoveAt index i points at the following row.
    /// </summary>
    public void RemoveAtItems(int i)
    {
      string key = base.Items[i].SubItems[0].Text;
      base.Items.RemoveAt(i);
      PlcSymbTable.DelSymb(key);
      fModified = true;
    }

    /// <summary>
    /// Seven columns, whose header texts come from PLC_Language.
    /// </summary>
    ColumnHeader h1 = new ColumnHeader();
    ColumnHeader h2 = new ColumnHeader();
    ColumnHeader h3 = new ColumnHeader();
    ColumnHeader h4 = new ColumnHeader();
    ColumnHeader h5 = new ColumnHeader();
    ColumnHeader h6 = new ColumnHeader();
    ColumnHeader h7 = new ColumnHeader();

    public SymbolicListView()
    {
      View = View.Details;
      h1.Text = PLC_Language.SymCol1;
      h2.Text = PLC_Language.SymCol2;
      h3.Text = PLC_Language.SymCol3;
      h4.Text = PLC_Language.SymCol4;
      h5.Text = PLC_Language.SymCol5;
      h6.Text = PLC_Language.SymCol6;
      h7.Text = PLC_Language.SymCol7;
      h1.Width = 86;
      h2.Width = 60;
      h3.Width = 60;
      h4.Width = 60;
      h5.Width = 60;
      h6.Width = 60;
      h7.Width = 60;
      Columns.Add(h1);
      Columns.Add(h2);
      Columns.Add(h3);
      Columns.Add(h4);
      Columns.Add(h5);
      Columns.Add(h6);
      Columns.Add(h7);
      // Widths are set again after the columns are added; -2 makes WinForms size those columns to
      // fit their header text.
      Columns[0].Width = 86;
      Columns[1].Width = 60;
      Columns[2].Width = -2;
      Columns[3].Width = -2;
      Columns[4].Width = -2;
      Columns[5].Width = -2;
      Columns[6].Width = -2;


      // The wrapper shares base.Items, so it sees the same rows as the control.
      SymItems = new SymbolicListViewItemCollection(base.Items, this);

      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SymbolicListView_KeyUp);

      // fPlcProgram is still unset at this point, so SetContextMenu starts the program-dependent
      // entries disabled until PlcProgram is assigned.
      SetContextMenu();
    }

    private void SetContextMenu()
    {

      ContextMenu cMenu = new ContextMenu();

      MenuItem miSymFindAllRef = new MenuItem();
      MenuItem miSymDelete = new MenuItem();
      MenuItem miSymEdit = new MenuItem();
      MenuItem miSymAdd = new MenuItem();
      MenuItem miSymCheck = new MenuItem();
      MenuItem miSymSortBySym = new MenuItem();
      MenuItem miSymSortByPhys = new MenuItem();
      MenuItem miLoadNC = new MenuItem();
      MenuItem menuItemDelNC = new MenuItem();
      MenuItem menuDelImported = new MenuItem();
      MenuItem miCopy = new MenuItem();
      MenuItem miPaste = new MenuItem();
      MenuItem miAddSimilar = new MenuItem();
      MenuItem miNewBasedOnThis = new MenuItem();


      miSymFindAllRef.Click += new System.EventHandler(this.miSymFindAllRef_Click);
      miSymDelete.Click += new System.EventHandler(this.miSymDelete_Click);
      miSymEdit.Click += new System.EventHandler(this.miSymEdit_Click);
      miSymAdd.Click += new System.EventHandler(this.miSymAdd_Click);
      miSymCheck.Click += new System.EventHandler(this.miSymCheck_Click);
      miSymSortBySym.Click += new System.EventHandler(this.miSymSortBySym_Click);
      miSymSortByPhys.Click += new System.EventHandler(this.miSymSortByPhys_Click);
      miLoadNC.Click += new System.EventHandler(this.miLoadNC_Click);
      menuItemDelNC.Click += new System.EventHandler(this.menuItemDelNC_Click);
      menuDelImported.Click += new System.EventHandler(this.menuDelImported_Click);
      miCopy.Click += new System.EventHandler(this.menuCopy_Click);
      miPaste.Click += new System.EventHandler(this.menuPaste_Click);
      miAddSimilar.Click += new System.EventHandler(this.miAddSimilar_Click);
      miNewBasedOnThis.Click += new System.EventHandler(this.miNewBasedOnThis_Click);

      miSymFindAllRef.Text = PLC_Language.miSymFindAllRefText;
      miSymDelete.Text = PLC_Language.miSymDeleteText;
      miSymEdit.Text = PLC_Language.miSymEditText;
      miSymAdd.Text = PLC_Language.miSymAddText;
      miSymCheck.Text = PLC_Language.miSymCheckText;
      miSymSortBySym.Text = PLC_Language.miSymSortBySymText;
      miSymSortByPhys.Text = PLC_Language.miSymSortByPhysText;
      miLoadNC.Text = PLC_Language.miLoadNCText;
      menuItemDelNC.Text = PLC_Language.menuItemDelNCText;
      menuItemDelNC.Enabled = false;
      menuDelImported.Text = PLC_Language.menuDelImportedText;

      miCopy.Text = PLC_Language.miCopyText + " (Ctrl+C)";
      miPaste.Text = PLC_Language.miPasteText + " (Ctrl+V)";

      miAddSimilar.Text = PLC_Language.miAddSimilarText;
      miNewBasedOnThis.Text = PLC_Language.miNewBasedOnThisText;

      // Only these seven start disabled; the sort, copy and paste entries stay usable without a
      // program.
      if (fPlcProgram == null)
      {
        miSymFindAllRef.Enabled = false;
        miSymDelete.Enabled = false;
        miSymEdit.Enabled = false;
        miSymAdd.Enabled = false;
        miSymCheck.Enabled = false;
        miAddSimilar.Enabled = false;
        miNewBasedOnThis.Enabled = false;
      }


      // Eleven entries are added in this order, and SetMenuEnable relies on Copy being second to
      // last.
      cMenu.MenuItems.Add(miSymFindAllRef);
      cMenu.MenuItems.Add(miSymDelete);
      cMenu.MenuItems.Add(miSymEdit);
      cMenu.MenuItems.Add(miSymAdd);
      cMenu.MenuItems.Add(miSymCheck);
      cMenu.MenuItems.Add(miSymSortBySym);
      cMenu.MenuItems.Add(miSymSortByPhys);
      cMenu.MenuItems.Add(miAddSimilar);
      cMenu.MenuItems.Add(miNewBasedOnThis);
      cMenu.MenuItems.Add(miCopy);
      cMenu.MenuItems.Add(miPaste);



      this.ContextMenu = cMenu;
    }

    /// <summary>
    /// Copy and paste test the field rather than the property, because the property getter throws
    /// when no program is set.
    /// </summary>
    private void menuPaste_Click(object sender, EventArgs e)
    {
     if (fPlcProgram != null)
       ((PlcForm)PlcProgram.ParentForm).miSymbolsPaste_Command();
    }

    private void menuCopy_Click(object sender, EventArgs e)
    {
    if (fPlcProgram != null)
      ((PlcForm)PlcProgram.ParentForm).miSymbolsCopy_Command();
    }

    /// <summary>
    /// These handlers read PlcProgram directly, so without a program the getter throws
    /// ApplicationException.
    /// </summary>
    private void menuDelImported_Click(object sender, EventArgs e)
    {
      ((PlcForm)PlcProgram.ParentForm).menuDelImported_Command(((MenuItem)sender).Text);
    }

    private void menuItemDelNC_Click(object sender, EventArgs e)
    {
      ((PlcForm)PlcProgram.ParentForm).menuItemDelNC_Command(((MenuItem)sender).Text);
    }

    private void miLoadNC_Click(object sender, EventArgs e)
    {
      ((PlcForm)PlcProgram.ParentForm).miLoadNC_Command();
    }

    /// <summary>
    /// With a program the form's command performs the sort; without one the view sorts itself.
    /// </summary>
    private void miSymSortByPhys_Click(object sender, EventArgs e)
    {
      if (this.fPlcProgram != null)
        ((PlcForm)PlcProgram.ParentForm).SortByPhysical_Command();
      else
        SortByPhys();
    }




    private void miSymSortBySym_Click(object sender, EventArgs e)
    {
      if (this.fPlcProgram != null)
        ((PlcForm)PlcProgram.ParentForm).SortBySymbol_Command();
      else
        SortBySym();
    }

    private void miSymCheck_Click(object sender, EventArgs e)
    {
      ((PlcForm)PlcProgram.ParentForm).CheckSymBut_Command();
    }

    private void miSymAdd_Click(object sender, EventArgs e)
    {
      ((PlcForm)PlcProgram.ParentForm).AddSymbolicNameBut_SubCommand("");
    }

    private void miNewBasedOnThis_Click(object sender, EventArgs e)
    {
      ((PlcForm)PlcProgram.ParentForm).AddRefSymbolicNameBut_SubCommand();
    }

    private void miAddSimilar_Click(object sender, EventArgs e)
    {
      ((PlcForm)PlcProgram.ParentForm).AddSameSymbolicNameBut_SubCommand();
    }

    private void miSymEdit_Click(object sender, EventArgs e)
    {
      ((PlcForm)PlcProgram.ParentForm).EditSymbolicNameButton_Command();
    }

    private void miSymDelete_Click(object sender, EventArgs e)
    {
      ((PlcForm)PlcProgram.ParentForm).DelItemBut_Command(((MenuItem)sender).Text);
    }

    private void miSymFindAllRef_Click(object sender, EventArgs e)
    {
      ((PlcForm)PlcProgram.ParentForm).FindAllRefButton_Command();
    }

    # region Vorm: KeyUp


    /// <summary>
    /// Return runs the edit command. Delete runs the form's delete command with the text of its
    /// miSymDelete menu item. Any exception, such as the one PlcProgram throws when unset, is
    /// caught, so the key press then does nothing.
    /// </summary>
    private void SymbolicListView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      try
      {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
        ((PlcForm)PlcProgram.ParentForm).EditSymbolicNameButton_Command();

      if (e.KeyCode == System.Windows.Forms.Keys.Delete)
      {
        String c = ((MenuItem)((PlcForm)PlcProgram.ParentForm).miSymDelete).Text;
        ((PlcForm)PlcProgram.ParentForm).DelItemBut_Command(c);
      }
      }
      catch (Exception ex)
      {
        string s = ex.Message;
      }
    }

    #endregion

    private SymbolicListViewItemCollection SymItems;
    private PlcProgram fPlcProgram;


    /// <summary>
    /// Ctrl+C and Ctrl+V without Alt go to the form's copy and paste commands. Errors are
    /// swallowed, and base.OnKeyDown runs in every case so KeyDown handlers still fire.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      try
      {
        if (e.Control && !e.Alt && (e.KeyCode == Keys.C)) // Ctrl-C sequence
        {
          ((PlcForm)PlcProgram.ParentForm).miSymbolsCopy_Command();
        }
        else if (e.Control && !e.Alt && (e.KeyCode == Keys.V)) // Ctrl-V sequence
          ((PlcForm)PlcProgram.ParentForm).miSymbolsPaste_Command();
      }
      catch
      { }
      base.OnKeyDown(e);        // make sure we don't break anything 
    }


    /// <summary>
    /// Writes the rows in display order, one line each, with a tab after every column including the
    /// last. Symbols hidden by SetFilter have no row and are not written.
    /// </summary>
    public void Export(StreamWriter sw)
    {
      foreach (ListViewItem lvi in base.Items)
      {
        foreach (ListViewItem.ListViewSubItem lvsi in lvi.SubItems)
        {
          sw.Write(lvsi.Text);
          sw.Write('\t');
        }
        sw.WriteLine();
      }
    }

    /// <summary>
    /// Collects the NC-group symbols in symbolic order first, because their count has to be written
    /// before the records.
    /// </summary>
    public void SaveNCSyms(BinaryWriter bw)
    {
      PlcSymb.tPlcSymb p = new PlcSymb.tPlcSymb(PlcSymbTable);

      PlcSymbTable.GetBySymbInit();
      List<PlcSymb.tPlcSymb> l = new List<PlcSymb.tPlcSymb>();

      while (PlcSymbTable.GetBySymbNext(ref p))
      {
        if (p.Group == PlcSymb.tPlcSymb.GroupEnum.NC)
          l.Add(p);
      }
      bw.Write(l.Count);

      foreach (PlcSymb.tPlcSymb s in l)
      {
        s.Save(bw);
      }
    }

    /// <summary>
    /// Writes the Import and Normal symbols as a count, then for each its zero-based position
    /// followed by its SaveForRt record. E.g. two symbols give 2, then 0 and a record, then 1 and a
    /// record.
    /// </summary>
    public void SaveUserSymsForRt(BinaryWriter bw)
    {
      PlcSymb.tPlcSymb p = new PlcSymb.tPlcSymb(PlcSymbTable);

      PlcSymbTable.GetBySymbInit();
      List<PlcSymb.tPlcSymb> l = new List<PlcSymb.tPlcSymb>();

      while (PlcSymbTable.GetBySymbNext(ref p))
      {
        if ((p.Group == PlcSymb.tPlcSymb.GroupEnum.Import) || (p.Group == PlcSymb.tPlcSymb.GroupEnum.Normal))
          l.Add(p);
      }
      bw.Write(l.Count);

      for (int i = 0; i < l.Count; i++)
      {
        bw.Write(i);
        l[i].SaveForRt(bw);
      }
    }

    /// <summary>
    /// Writes the table, not the rows, so symbols hidden by a filter are still saved. A filter
    /// makes the row count smaller, which triggers the mismatch message.
    /// </summary>
    public void Save(BinaryWriter bw, PlcForm.tWriteToStatusDelegate iWriteStatus)
    {
      if (Items.Count != PlcSymbTable.Count)
        VELRETORMessageBox.Show("Error: Items.Count != PlcSymbTable.Count");

      int count = PlcSymbTable.Count;
      bw.Write(count);
      // Status is sent every one_pro symbols and at the last one. E.g. 250 symbols give one_pro 2,
      // so every second symbol reports per*100/count percent. Fewer than 200 symbols give one_pro
      // 1, so every symbol reports. An empty table never enters the loop, so count is never used
      // as a divisor.
      int one_pro = count / 100;
      if (one_pro < 1)
        one_pro = 1;

      PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);
      PlcSymbTable.GetBySymbInit();
      int c = 0;
      while (PlcSymbTable.GetBySymbNext(ref PlcSymb))
      {
        PlcSymb.Save(bw);
        c++;
        int per = c;
        if (iWriteStatus != null)
          if ((per % one_pro == 0) || (count == per))
            iWriteStatus(PLC_Language.State_SavingSymbols + "... " + (per * 100 / count) + "%");

      }
    }

    /// <summary>
    /// Reads a version and a count before checking the version, so a version below 6 throws after
    /// both have been read. Each symbol is then read with that version and added to both the rows
    /// and the table.
    /// </summary>
    public void OpenNcSyms(BinaryReader br)
    {
      PlcForm plcForm = (PlcForm) this.PlcProgram.ParentForm;

      int nFileVersion = br.ReadInt32();
      int LenSyms = br.ReadInt32();
      if (nFileVersion < 6)
        throw new ApplicationException("Invalid file");

      for (int i = 0; i < LenSyms; i++)
      {
        PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);
        PlcSymb.Open(br, nFileVersion);
        base.Items.Add(PlcSymb.ListViewItem);
        PlcSymbTable.AddSymb(PlcSymb);
      }
      fModified = true;
    }

    /// <summary>
    /// Setting the property enables or disables the context menu. Getting it while unset throws,
    /// which is why handlers that must work without a program test fPlcProgram instead.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public PlcProgram PlcProgram
    {
      get
      {
        if (fPlcProgram == null)
          throw new ApplicationException("PlcProgram is null");
        return fPlcProgram;
      }
      set
      {
        fPlcProgram = value;
        if (fPlcProgram != null)
        {
          SetMenuEnable(true);
        }
        else
        {
          SetMenuEnable(false);
        }

      }
    }


    /// <summary>
    /// Skips index Count-2. With the eleven entries from SetContextMenu that is index 9, the Copy
    /// entry, which keeps its current state.
    /// </summary>
    public void SetMenuEnable(bool enabled)
    {
      for (int i = 0; i < this.ContextMenu.MenuItems.Count; i++)
      {
        if (i != this.ContextMenu.MenuItems.Count - 2) // Ctrl+C doesn't have to be disabled if no PLC
          this.ContextMenu.MenuItems[i].Enabled = enabled;
      }
    }

    /// <summary>
    /// Clears rows and table without raising the change event.
    /// </summary>
    public void New()
    {
      base.Items.Clear();
      PlcSymbTable.Clear();
    }



    /// <summary>
    /// Record which order the last rebuild used; bulk operations rebuild in that order. Each sort
    /// method sets one flag and clears the other.
    /// </summary>
    public bool SortBySymbol = true;
    public bool SortByPhysical;

    /// <summary>
    /// Rebuilds the rows in symbolic order, keeping only symbols that SetFilter accepts, then
    /// restores focus to the row matching the one focused before.
    /// </summary>
    public override void SortBySym()
    {
      if (pWriteToStatus != null) pWriteToStatus(PLC_Language.State_SortingSymbList_ByName + "...");
      SortBySymbol = true;
      SortByPhysical = false;
      ListViewItem selected = this.FocusedItem;
      PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);

      int count = PlcSymbTable.Count;
      // Progress step is a tenth of the count, but at least 10. per is count2+1, and the percent
      // is rounded down to a multiple of ten. E.g. 500 symbols give one_pro 50, and per 50 reports
      // 50*100/500/10*10 = 10 %.
      int one_pro = count / 10;
      int count2 = 0;
      if (one_pro < 10)
        one_pro = 10;

      BeginUpdate();
      base.Items.Clear();
      PlcSymbTable.GetBySymbInit();
      while (PlcSymbTable.GetBySymbNext(ref PlcSymb))
      {
        if (SetFilter(ref PlcSymb))
          base.Items.Add(PlcSymb.ListViewItem);

        count2++;
        {
          int per = count2 + 1;
          if (pWriteToStatus != null)
            if ((per % one_pro == 0) || (count == per))
              pWriteToStatus(PLC_Language.State_SortingSymbList_ByName + "..." + (per * 100 / count / 10 * 10) + " %");
        }
      }
      try
      {
        // The previously focused item is matched by first-column text; the first match is
        // selected, focused and scrolled into view.
        if (selected != null)
        {
          for (int index = 0; index < base.Items.Count; index++)
          {
            if (base.Items[index].SubItems[0].Text == selected.SubItems[0].Text)
            {
              base.Items[index].Selected = true;
              base.Items[index].Focused = true;
              EnsureVisible(index);
              break;
            }
          }
        }
      }
      catch
      {

      }
      EndUpdate();
      if (pWriteToStatus != null) pWriteToStatus("");
    }

    /// <summary>
    /// Looks the symbol up by name in the table and returns its group.
    /// </summary>
    public PlcSymb.tPlcSymb.GroupEnum GetGroup(string symName)
    {
      PlcSymb.tPlcSymb sym = PlcSymbTable.GetSymb(symName);
      return sym.Group;
    }

    /// <summary>
    /// Works like SortBySym but walks the table in physical order.
    /// </summary>
    public override void SortByPhys()
    {
      if (pWriteToStatus != null) pWriteToStatus(PLC_Language.State_SortingSymbList_ByPhys + "...");
      SortBySymbol = false;
      SortByPhysical = true;
      ListViewItem selected = this.FocusedItem;
      PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);

      int count = PlcSymbTable.Count;
      int one_pro = count / 10;
      int count2 = 0;
      if (one_pro < 10)
        one_pro = 10;

      BeginUpdate();
      base.Items.Clear();
      PlcSymbTable.GetByPhysInit();
      while (PlcSymbTable.GetByPhysNext(ref PlcSymb))
      {
        if (SetFilter(ref PlcSymb))
          base.Items.Add(PlcSymb.ListViewItem);

        count2++;
        {
          int per = count2 + 1;
          if (pWriteToStatus != null)
            if ((per % one_pro == 0) || (count == per))
              pWriteToStatus(PLC_Language.State_SortingSymbList_ByPhys + "..." + (per * 100 / count / 10 * 10) + " %");
        }
      }

      try
      {
        for (int index = 0; index < base.Items.Count; index++)
        {
          if (base.Items[index].SubItems[0].Text == selected.SubItems[0].Text)
          {
            base.Items[index].Selected = true;
            base.Items[index].Focused = true;
            EnsureVisible(index);
            break;
          }
        }
      }
      catch 
      {
      }
      EndUpdate();
      if (pWriteToStatus != null) pWriteToStatus("");
    }

    /// <summary>
    /// Override to hide symbols from the rows; returning false leaves the symbol in the table.
    /// Because the parameter is ref, an override may swap the symbol whose ListViewItem gets added.
    /// </summary>
    public virtual bool SetFilter(ref PlcSymb.tPlcSymb PlcSymb)
    {
      return true;
    }



    /// <summary>
    /// Repairs physical keys first, then walks in physical order so that equal addresses sit next
    /// to each other. Each address equal to the one before it is listed unless it starts with '#'.
    /// E.g. three symbols at one address list that address twice.
    /// </summary>
    public void CheckIt()
    {
      PlcSymbTable.RepairInvalidPhysKeys();

      string lastPhysAddr = "";
      string resultStr = "";
      PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);

      PlcSymbTable.GetByPhysInit();
      while (PlcSymbTable.GetByPhysNext(ref PlcSymb))
      {
        string addr = PlcSymb.AddStr;
        if ((lastPhysAddr == addr) && (lastPhysAddr[0] != '#'))
          resultStr += addr + "\r\n";
        lastPhysAddr = addr;
      }

      if (resultStr.Length == 0)
        VELRETORMessageBox.Show("It's OK!");
      else
        VELRETORMessageBox.Show("Wrong entries: \r\n" + resultStr);
    }



    /// <summary>
    /// Each line needs exactly three tab-separated fields: a first field split on '.' into base and
    /// bit, a name that is neither empty nor a single space, and a remark. E.g. "B.3\tName\tText"
    /// adds Name to the Import group with base B, offset 0 and bit 3. Bad lines are shown and
    /// skipped, and the result is always true.
    /// </summary>
    public bool AddSymDefRef(StreamReader strReader)
    {
      string str;

      while ((str = strReader.ReadLine()) != null)
      {
        string[] items = str.Split(new char[] { '\t' });
        string[] sbaseOff = items[0].Split(new char[] { '.' });
        if ((items.Length != 3) || (items[1] == "") || (items[1] == " ") || (sbaseOff.Length < 2))
        {
          VELRETORMessageBox.Show("Invalid line: \"" + str + "\"");
        }
        else
        {
          PlcSymbTable.AddSymb(items[1], "", items[2], sbaseOff[0], "0", sbaseOff[1], PlcSymb.tPlcSymb.GroupEnum.Import);
        }
      }

      if (SortBySymbol) SortBySym();
      if (SortByPhysical) SortByPhys();
      fModified = true;
      return true;
    }

    /// <summary>
    /// DeleteAndImport empties rows and table first. AddAndReplace deletes any symbol with the same
    /// name before each add. Symbols go into the table in the Import group, and the rows are
    /// rebuilt at the end.
    /// </summary>
    public bool OpenAllSym(StreamReader strReader, ImportSymbolsForm.ImportResults iRes)
    {
      string str;
      if (iRes == ImportSymbolsForm.ImportResults.DeleteAndImport)
      {
        base.Items.Clear();
        PlcSymbTable.Clear();
      }
      while ((str = strReader.ReadLine()) != null)
      {
        string[] items = str.Split(new char[] { '\t' });
        if (items.Length < 2)
        {
          VELRETORMessageBox.Show("Invalid line: \"" + str + "\"");
          continue;
        }
        // An empty name takes the second field's value, and a two-field line gets an empty remark
        // as its third field.
        if (items[0].Length == 0)
          items[0] = items[1];
        if (items.Length == 2)
          items = new string[] { items[0], items[1], "" };
        if (iRes == ImportSymbolsForm.ImportResults.AddAndReplace)
        {
          PlcSymbTable.DelSymb(items[0]);
        }

        // Five fields give base and offset with no bit, and six add the bit. Any other count (3,
        // 4, 7 or more) keeps only name, address and remark.
        if (items.Length == 5)
        {
          PlcSymbTable.AddSymb(items[0],
                                items[1],
                                items[2],
                                items[3],
                                items[4],
                                "",
                                PlcSymb.tPlcSymb.GroupEnum.Import);
        }
        else if (items.Length == 6)
        {
          PlcSymbTable.AddSymb(items[0],
                                items[1],
                                items[2],
                                items[3],
                                items[4],
                                items[5],
                                PlcSymb.tPlcSymb.GroupEnum.Import);
        }
        else
        {
          PlcSymbTable.AddSymb(items[0],
                                items[1],
                                items[2],
                                "",
                                "",
                                "",
                                PlcSymb.tPlcSymb.GroupEnum.Import);
        }

      }

      if (SortBySymbol) SortBySym();
      if (SortByPhysical) SortByPhys();
      fModified = true;
      return true;
    }

    /// <summary>
    /// Works in two passes. The first adds each symbol that names a base symbol to that base's
    /// BasedOnMe list. If the base is missing, it reports this, clears the base and offset, and
    /// marks the symbol damaged. The second pass fills the rows in symbolic order. Table keys are
    /// repaired last.
    /// </summary>
    internal void Open()
    {
      base.Items.Clear();
      PlcSymb.tPlcSymb psym = null;
      PlcSymbTable.GetBySymbInit();
      // psym starts as null; the Next call supplies each symbol through the ref parameter.
      while (PlcSymbTable.GetBySymbNext(ref psym))
      {
        if (psym.BaseName != "")
        {
          PlcSymb.tPlcSymb symRef = GetSymb(psym.BaseName);
          if (symRef == null)
          {
            VELRETORMessageBox.Show(null, "(44) " + PLC_Language.Err44_1 + psym.Name + PLC_Language.Err44_2 + psym.BaseName + PLC_Language.Err44_3 + psym.Name + PLC_Language.Err44_4);
            psym.ResetBaseName();
            psym.Offset = 0;
            psym.damaged = true;
          }
          else
            symRef.BasedOnMe.Add(psym.Name);
        }
      }
      PlcSymbTable.GetBySymbInit();
      BeginUpdate();
      while (PlcSymbTable.GetBySymbNext(ref psym))
      {
        base.Items.Add(psym.ListViewItem);
      }
      EndUpdate();

      PlcSymbTable.RepairInvalidPhysKeys();

    }

  }
}
