/*
 * Wraps a ListView's item collection so that adds, clears and removals go through SymbolicListView
 * and therefore also change its PlcSymbTable, while Count and the indexer read the rows directly.
 */
using System.Windows.Forms;
using PlcSymb;

namespace MelbeDor
{
  public class SymbolicListViewItemCollection
  {
    private ListView.ListViewItemCollection BaseItems;
    private SymbolicListView Parent;

    /// <summary>
    /// Compares with another collection by position. A row whose subitems differ, or that the other
    /// collection lacks (the index error is caught), gets "&gt;&gt;" prefixed to its text once.
    /// Rows the other collection has beyond this one's count are ignored.
    /// </summary>
    public void Compare(SymbolicListViewItemCollection slic)
    {
      for (int i = 0; i < BaseItems.Count; i++)
      {
        ListViewItem SBaseItems = BaseItems[i];
        for (int isub = 0; isub < SBaseItems.SubItems.Count; isub++)
        {
          try
          {
            if (SBaseItems.SubItems[isub].Text.ToString() != slic.BaseItems[i].SubItems[isub].Text.ToString())
            {
              BaseItems[i].Text = ">>" + BaseItems[i].Text;
              break;
            }
          }
          catch
          {
            BaseItems[i].Text = ">>" + BaseItems[i].Text;
            break;
          }
        }
      }
    }


    public SymbolicListViewItemCollection(System.Windows.Forms.ListView.ListViewItemCollection iBaseItems, SymbolicListView iParent)
    {
      BaseItems = iBaseItems;
      Parent = iParent;
    }



    public int Count
    {
      get { return BaseItems.Count; }
    }




    public void Add(string iSymbolicName, string iPhysAddr, string iRemark, string iBase, string iOffset, string iBit)
    {
      Parent.AddItems(iSymbolicName, iPhysAddr, iRemark, iBase, iOffset, iBit);
      return;
    }

    public void Add(tPlcSymb newSymb)
    {
      Parent.AddItems(newSymb);
      return;
    }

    public void Clear()
    {
      this.Parent.ClearItems();
    }

    public ListViewItem this[int i]
    {
      get { return BaseItems[i]; }
    }

    public void RemoveAt(int i)
    {
      Parent.RemoveAtItems(i);
    }


  }
}
