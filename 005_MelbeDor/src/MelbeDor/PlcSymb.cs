using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PlcSymb
{
  /// <summary>
  /// One PLC symbol: a name for a PLC memory register ("0012") or a bit of it ("0012.05"), or for an address
  /// based on another symbol (BaseName + Offset registers, Bit). Its row in the symbol list shows
  /// name, physical address, remark, base, offset, bit and group.
  /// </summary>
  public class tPlcSymb
  {
    public enum GroupEnum { Normal, NC, Import }

    private readonly tPlcSymbTable table;
    private string baseName = "";
    public string Name = "";
    public string Comment = "";
    public int Offset;
    /// <summary>Bit given to a symbol based on another (-1: none).</summary>
    public int Bit = -1;
    public GroupEnum Group = GroupEnum.Normal;
    public bool damaged;
    /// <summary>Names of the symbols based on this one.</summary>
    public List<string> BasedOnMe = new List<string>();
    private string physAddr = "";

    public tPlcSymb(tPlcSymbTable table)
    {
      this.table = table;
    }

    public string BaseName
    {
      get { return baseName; }
    }

    public void ResetBaseName()
    {
      baseName = "";
    }

    private tPlcSymb BaseSymb
    {
      get { return (baseName == "" || table == null) ? null : table.GetSymb(baseName); }
    }

    /// <summary>The register number of the address.</summary>
    public int Index
    {
      get
      {
        tPlcSymb b = BaseSymb;
        if (b != null)
          return b.Index + Offset;
        int idx;
        string reg = physAddr.Split('.')[0];
        return int.TryParse(reg, out idx) ? idx : -1;
      }
    }

    /// <summary>The bit of the address (-1: the whole register).</summary>
    public int Type
    {
      get
      {
        tPlcSymb b = BaseSymb;
        if (b != null)
          return Bit < 0 ? b.Type : (b.Type < 0 ? Bit : b.Type + Bit);
        int dot = physAddr.IndexOf('.');
        int bit;
        return (dot >= 0 && int.TryParse(physAddr.Substring(dot + 1), out bit)) ? bit : -1;
      }
    }

    /// <summary>The physical address: as given, or worked out from the base symbol.</summary>
    public string AddStr
    {
      get
      {
        if (BaseSymb == null)
          return physAddr;
        int type = Type;
        return Index.ToString("D4") + (type < 0 ? "" : "." + type.ToString("D2"));
      }
    }

    /// <summary>The address as the symbol list is copied: "Base+Offset.Bit" for a based symbol, else the address.</summary>
    public string AddressRefStr
    {
      get { return baseName == "" ? physAddr : baseName + "+" + Offset + (Bit >= 0 ? "." + Bit : ""); }
    }

    internal string PhysKey
    {
      get { return AddStr + "\t" + Name; }
    }

    public ListViewItem ListViewItem
    {
      get
      {
        return new ListViewItem(new string[] { Name, AddStr, Comment, baseName, baseName == "" ? "" : Offset.ToString(),
          Bit >= 0 ? Bit.ToString() : "", Group.ToString() });
      }
    }

    internal void Set(string name, string phys, string remark, string iBase, string iOffset, string iBit, GroupEnum group)
    {
      Name = name;
      Comment = remark ?? "";
      baseName = iBase ?? "";
      physAddr = baseName == "" ? (phys ?? "") : "";
      int v;
      Offset = (baseName != "" && int.TryParse(iOffset, out v)) ? v : 0;
      Bit = (baseName != "" && int.TryParse(iBit, out v)) ? v : -1;
      Group = group;
    }

    /// <summary>
    /// Reads an address given as "Base+Offset[.Bit]" into AddrRef (base, offset, bit); -1 when the text is no such reference.
    /// </summary>
    public int GetReferenceData(string text, ref string[] AddrRef)
    {
      int plus = text.IndexOf('+');
      if (plus <= 0)
        return -1;
      string[] offBit = text.Substring(plus + 1).Split('.');
      AddrRef[0] = text.Substring(0, plus);
      AddrRef[1] = offBit[0];
      AddrRef[2] = offBit.Length > 1 ? offBit[1] : "";
      return 0;
    }

    public void Save(BinaryWriter bw)
    {
      bw.Write(Name);
      bw.Write(physAddr);
      bw.Write(Comment);
      bw.Write(baseName);
      bw.Write(Offset);
      bw.Write(Bit);
      bw.Write((int)Group);
    }

    public void Open(BinaryReader br, int fileVersion)
    {
      Name = br.ReadString();
      physAddr = br.ReadString();
      Comment = br.ReadString();
      baseName = br.ReadString();
      Offset = br.ReadInt32();
      Bit = br.ReadInt32();
      Group = (GroupEnum)br.ReadInt32();
    }

    /// <summary>What the PLC runtime knows of a symbol: its name, register and bit.</summary>
    public void SaveForRt(BinaryWriter bw)
    {
      bw.Write(Name);
      bw.Write(Index);
      bw.Write(Type);
    }
  }

  /// <summary>
  /// The symbol table of a PLC program, kept sorted by name and by physical address.
  /// </summary>
  public class tPlcSymbTable
  {
    private readonly SortedList<string, tPlcSymb> bySymb = new SortedList<string, tPlcSymb>(StringComparer.Ordinal);
    private readonly SortedList<string, tPlcSymb> byPhys = new SortedList<string, tPlcSymb>(StringComparer.Ordinal);
    private int symbPos, physPos;

    public int Count
    {
      get { return bySymb.Count; }
    }

    /// <summary>Adds a symbol; false when the name is taken.</summary>
    public bool AddSymb(string name, string phys, string remark, string iBase, string iOffset, string iBit, tPlcSymb.GroupEnum group)
    {
      tPlcSymb s = new tPlcSymb(this);
      s.Set(name, phys, remark, iBase, iOffset, iBit, group);
      return AddSymb(s);
    }

    public bool AddSymb(tPlcSymb symb)
    {
      if (bySymb.ContainsKey(symb.Name))
        return false;
      bySymb.Add(symb.Name, symb);
      byPhys[symb.PhysKey] = symb;
      return true;
    }

    public bool DelSymb(string name)
    {
      tPlcSymb s = GetSymb(name);
      if (s == null)
        return false;
      bySymb.Remove(name);
      byPhys.Remove(s.PhysKey);
      return true;
    }

    public tPlcSymb GetSymb(string name)
    {
      tPlcSymb s;
      return (name != null && bySymb.TryGetValue(name, out s)) ? s : null;
    }

    public bool GetSymb(string name, out tPlcSymb symb)
    {
      symb = GetSymb(name);
      return symb != null;
    }

    public bool ContainsSym(string key)
    {
      return bySymb.ContainsKey(key);
    }

    public bool ContainsPhys(string key)
    {
      foreach (tPlcSymb s in byPhys.Values)
        if (s.AddStr == key)
          return true;
      return false;
    }

    public void GetBySymbInit() { symbPos = 0; }

    public bool GetBySymbNext(ref tPlcSymb symb)
    {
      if (symbPos >= bySymb.Count)
        return false;
      symb = bySymb.Values[symbPos++];
      return true;
    }

    public void GetByPhysInit() { physPos = 0; }

    public bool GetByPhysNext(ref tPlcSymb symb)
    {
      if (physPos >= byPhys.Count)
        return false;
      symb = byPhys.Values[physPos++];
      return true;
    }

    public int IndexOfSymbList(string name)
    {
      return bySymb.IndexOfKey(name);
    }

    /// <summary>Place in the list by address; key: the address followed by the name.</summary>
    public int IndexOfPhysList(string key)
    {
      for (int i = 0; i < byPhys.Count; i++)
        if (byPhys.Values[i].AddStr + byPhys.Values[i].Name == key)
          return i;
      return -1;
    }

    public void Clear()
    {
      bySymb.Clear();
      byPhys.Clear();
    }

    public void DeleteGroup(tPlcSymb.GroupEnum group)
    {
      List<string> del = new List<string>();
      foreach (tPlcSymb s in bySymb.Values)
        if (s.Group == group)
          del.Add(s.Name);
      foreach (string name in del)
        DelSymb(name);
    }

    /// <summary>Sorts the address list again (addresses of based symbols follow their base).</summary>
    public void RepairInvalidPhysKeys()
    {
      byPhys.Clear();
      foreach (tPlcSymb s in bySymb.Values)
        byPhys[s.PhysKey] = s;
    }

    public void ChangeItem(string symName, string newSymbolicName, string newPhysicalName, string newComment, string newBase, string newOffset, string newBit, ref tPlcSymb psym)
    {
      psym = GetSymb(symName);
      DelSymb(symName);
      psym.Set(newSymbolicName, newPhysicalName, newComment, newBase, newOffset, newBit, psym.Group);
      AddSymb(psym);
      RepairInvalidPhysKeys();
    }

    /// <summary>Places in the address list of the symbols on register addr (and bit, when it is 0..31).</summary>
    public List<int> GetIndexListByPhys(int addr, int bit)
    {
      List<int> list = new List<int>();
      for (int i = 0; i < byPhys.Count; i++)
      {
        tPlcSymb s = byPhys.Values[i];
        if (s.Index == addr && (s.Type == bit || s.Type < 0))
          list.Add(i);
      }
      return list;
    }

    /// <summary>The name of the symbol at a place of the address list; full: with its address and remark.</summary>
    public string GetDataByPhys(int index, bool full)
    {
      tPlcSymb s = byPhys.Values[index];
      return full ? s.Name + " (" + s.AddStr + ") " + s.Comment : s.Name;
    }

    /// <summary>
    /// Loads the NC's own symbols (group NC) from the kernel. AlnoTo offers no call that hands them over:
    /// the table keeps the NC symbols it has (read from a project or an NC symbol file).
    /// </summary>
    public void LoadFromCpp()
    {
    }

    /// <summary>The physical address of a symbol.</summary>
    public string FindPhysicalName(string name)
    {
      return GetSymb(name).AddStr;
    }
  }
}
