/*
 * A ListView that owns a symbol table, PlcSymbTable, and rebuilds its rows from it. Each rebuild
 * walks the table with an Init call followed by repeated Next calls, in either symbolic or
 * physical order. The previously selected row is then found again by comparing item text.
 * Assigning fModified raises Eventmodify. SortBySym and SortByPhys are empty hooks that derived
 * classes override.
 */
using System;
using System.Windows.Forms;
using TelmeDor;
using PlcSymb;

namespace MelbeDor
{
  public class SortedListView:ListView
  {
    /// <summary>
    /// The table holds the symbols; each row shown is the ListViewItem of one of its symbols.
    /// </summary>
    public PlcSymb.tPlcSymbTable PlcSymbTable = new PlcSymb.tPlcSymbTable();
    #region EventDefinitions
    public event EventmodifyDelegate Eventmodify;
    public delegate void EventmodifyDelegate(EventArgs e);

    /// <summary>
    /// Write-only: any assignment, true or false, raises Eventmodify, and the value is not stored.
    /// </summary>
    protected bool fModified
    {
      set { EventmodifyFire(); }
    }

    private void EventmodifyFire()
    {
      if (Eventmodify != null)
        Eventmodify(new EventArgs());
    }

    #endregion



    public bool ContainsSym(string key)
    {
      return PlcSymbTable.ContainsSym(key);
    }

    public bool ContainsPhys(string key)
    {
      return PlcSymbTable.ContainsPhys(key);
    }


    /// <summary>
    /// Fills another list in symbolic order. GetBySymbInit resets the table's walk before Next is
    /// polled, and BeginUpdate/EndUpdate on slw stop a redraw per row.
    /// </summary>
    public void FillPickformList(SymbolicListView slw)
    {
      PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);
      PlcSymbTable.GetBySymbInit();

      slw.BeginUpdate();

      while (PlcSymbTable.GetBySymbNext(ref PlcSymb))
        slw.AddItems(PlcSymb);

      slw.EndUpdate();
    }

    /// <summary>
    /// Replaces lwic's contents with all symbols in symbolic order. It returns the index of the
    /// last row whose text equals selitem's text, or -1 when selitem is null or nothing matches.
    /// E.g. if the third row added matches, Count is 3 and 2 is returned. Only this control's
    /// redraw is suspended.
    /// </summary>
    public int FillExternalListViewBySymb(ListView.ListViewItemCollection lwic, ListViewItem selitem = null)
    {
      int idx = -1;
      PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);
      BeginUpdate();
      lwic.Clear();

      PlcSymbTable.GetBySymbInit();
      while (PlcSymbTable.GetBySymbNext(ref PlcSymb))
      {
        lwic.Add(PlcSymb.ListViewItem);
        if ((selitem != null) && (selitem.Text == PlcSymb.ListViewItem.Text))
          idx = lwic.Count - 1;
      }


      EndUpdate();
      return idx;
    }

    /// <summary>
    /// Keeps the first selected row across the rebuild by matching its text, then reselects,
    /// focuses and scrolls to it.
    /// </summary>
    public void ShowBySymb()
    {
      ListViewItem litem = null;
      if (this.SelectedItems.Count > 0)
        litem = this.SelectedItems[0];
      int idx = FillExternalListViewBySymb(Items, litem);
      if (idx > -1)
      {
        Items[idx].Selected = true;
        Items[idx].Focused = true;
        EnsureVisible(idx);
      }

    }

    /// <summary>
    /// Works like ShowBySymb but walks the table in physical order, and restores the selection
    /// before EndUpdate.
    /// </summary>
    public void ShowByPhys()
    {
      PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);
      ListViewItem litem = null;
      int idx = -1;

      if (this.SelectedItems.Count > 0)
        litem = this.SelectedItems[0];
      BeginUpdate();
      Items.Clear();
      PlcSymbTable.GetByPhysInit();
      while (PlcSymbTable.GetByPhysNext(ref PlcSymb))
      {
        Items.Add(PlcSymb.ListViewItem);
        if ((litem != null) && (litem.Text == PlcSymb.ListViewItem.Text))
          idx = Items.Count - 1;
      }



      if (idx > -1)
      {
        Items[idx].Selected = true;
        Items[idx].Focused = true;
        EnsureVisible(idx);
      }
      EndUpdate();
    }

    /// <summary>
    /// The row's first column is the table key. The table applies the new values and hands the
    /// changed symbol back through psym, whose ListViewItem replaces the row.
    /// </summary>
    public void ChangeItem(int index, string newSymbolicName, string newPhysicalName, string newComment, string newBase, string newOffset, string newBit)
    {
      string symName = Items[index].SubItems[0].Text;
      PlcSymb.tPlcSymb psym = null;

      PlcSymbTable.ChangeItem(symName, newSymbolicName, newPhysicalName, newComment, newBase, newOffset, newBit, ref psym);
      Items[index] = psym.ListViewItem;
      Items[index].Focused = true;
    }

    /// <summary>
    /// Empty here; SymbolicListView overrides both to rebuild the rows in the chosen order.
    /// </summary>
    public virtual void SortBySym()
    {
    }
    public virtual void SortByPhys()
    {
    }

  }
}
