using System;
using System.Collections.Generic;
using System.IO;
using MelbeDor.Elements;
using MelbeDor.Undo;

namespace MelbeDor
{
    /// <summary>
    /// The ladder diagram of one PLC channel: a grid of ladder elements, Columns wide, one rung part a line.
    /// Editing happens at the focused element (YellowFocused); each editing step has its undo counterpart,
    /// which the undo engine calls with the same data.
    /// </summary>
    public partial class LadderDiagramCtrl : SelectionControl
    {
        /// <summary>Cells of a line, and the lines of a new program.</summary>
        public const int Columns = 12, NewLines = 30;
        private bool modified;
        /// <summary>The clipboard shared by the diagrams of all channels, and the one of this diagram.</summary>
        private static LadderElement[] publicClipBoard;
        private LadderElement[] privateClipBoard;
        /// <summary>What pastes covered, for UndoPaste (last pasted first back).</summary>
        private readonly Stack<LadderElement[]> pastedOver = new Stack<LadderElement[]>();
        /// <summary>Lines taken out by DeleteLine, for UndoDeleteLine (last out first back).</summary>
        private readonly Stack<LadderElement[,]> deletedLines = new Stack<LadderElement[,]>();

        public delegate void FindRefDelegate(string symbol);
        public delegate void CompileErrorDelegate(string err);
        public delegate void WaitCursorDelegate();
        public delegate void EvTranslatedDelegate();
        /// <summary>Find the references of a symbol (asked from the element's menu).</summary>
        public event FindRefDelegate FindRefEvent;
        /// <summary>A compile error: "[line] text".</summary>
        public event CompileErrorDelegate CompileError;
        public event WaitCursorDelegate WaitCursorOn, WaitCursorOff;
        /// <summary>An edit of the diagram is done (the program is changed).</summary>
        public event EvTranslatedDelegate EvTranslated;

        /// <summary>The tool that a touch on an empty cell puts there (SelectionMode false), and whether touches select instead.</summary>
        public Icons.ToolBarIcon SelectedForInsert;
        public bool SelectionMode = true;
        public ConvertMnemonicToBin.PlcChannel Channel;
        /// <summary>Show the listing of the compiled code.</summary>
        public bool CodeDialog;
        /// <summary>The diagram may be edited.</summary>
        public bool LadderEnabled = true;
        /// <summary>Cells focused before, for going back and forward.</summary>
        private readonly List<System.Drawing.Point> history = new List<System.Drawing.Point>();
        private int historyPos = -1;

        public LadderDiagramCtrl()
        {
            ContextMenu = new System.Windows.Forms.ContextMenu();    // the editor enables its items with the ladder (PlcForm.SetEnable)
            New();
            EventYellowFocusedChanged += delegate (SelectionControlItem item, EventArgs e)
            {
                if (item == null || (historyPos >= 0 && history[historyPos] == item.myIndex))
                    return;
                history.RemoveRange(historyPos + 1, history.Count - historyPos - 1);
                history.Add(item.myIndex);
                historyPos = history.Count - 1;
            };
        }

        public int VerticalScrollBarMinValue { get { return 0; } }
        public int VerticalScrollBarMaxValue { get { return GetArraySizeY() - 1; } }
        public int HorizontalScrollBarMinValue { get { return 0; } }
        public int HorizontalScrollBarMaxValue { get { return GetArraySizeX() - 1; } }

        public void FireFindRef(string symbol)
        {
            if (FindRefEvent != null)
                FindRefEvent(symbol);
        }

        public void FireWaitCursorOff()
        {
            if (WaitCursorOff != null)
                WaitCursorOff();
        }

        /// <summary>Forgets what the diagram kept for undoing (a new program, a load).</summary>
        public void ResetHistory()
        {
            deletedLines.Clear();
            pastedOver.Clear();
            history.Clear();
            historyPos = -1;
        }

        /// <summary>Each element's comment becomes the remark of its symbol.</summary>
        public void ResetRemark()
        {
            foreach (LadderElement e in Elements)
                if (!(e is EmptyElement) && e.ElemName != "")
                    e.Comment = e.NameArg.ArgComment;
            modified = true;
            ClientArea.Invalidate();
        }

        /// <summary>The line is out of the part shown.</summary>
        public bool NotOnTheScreen(int line)
        {
            return line < AutoScrollPosition.Y || line >= AutoScrollPosition.Y + Math.Max(1, ClientArea.Height / bmpSize);
        }

        /// <summary>The cell size (bmpSize) changed: draw again.</summary>
        public void SetScaleFactor()
        {
            ClientArea.Invalidate();
        }

        public void SelectFromDialog(System.Drawing.Point from, System.Drawing.Point to)
        {
            DownLocation = from;
            RefreshSelectionWithoutCheckingMouseDown(to);
            YellowFocused = Elements[Math.Min(from.X, GetArraySizeX() - 1), Math.Min(from.Y, GetArraySizeY() - 1)];
        }

        /// <summary>Back to the cell focused before.</summary>
        public void Backward() { GoHistory(-1); }
        public void Forward() { GoHistory(1); }

        private void GoHistory(int step)
        {
            int pos = historyPos + step;
            if (pos < 0 || pos >= history.Count)
                return;
            historyPos = pos;
            System.Drawing.Point p = history[pos];
            if (p.X < GetArraySizeX() && p.Y < GetArraySizeY())
            {
                YellowFocused = Elements[p.X, p.Y];
                if (NotOnTheScreen(p.Y))
                    AutoScrollPosition = new System.Drawing.Point(AutoScrollPosition.X, p.Y);
            }
        }

        /// <summary>Takes out the lines from upper to lower that hold nothing (after a cut).</summary>
        public void ClearEmptyPlace(int upper, int lower)
        {
            for (int y = Math.Min(lower, GetArraySizeY() - 1); y >= upper && GetArraySizeY() > 1; y--)
            {
                bool empty = true;
                for (int x = 0; x < GetArraySizeX(); x++)
                    empty &= Elements[x, y] is EmptyElement;
                if (empty)
                    RemoveLines(y, 1);
            }
        }

        /// <summary>Live view: marks the contacts and coils whose condition holds in the PLC memory now.</summary>
        public void RefreshEdgeValues()
        {
            int[] mem = AlnoTo.PLC.PLCStates.PlcMemory;
            foreach (LadderElement e in Elements)
            {
                bool? v = null;
                if (mem != null && (e is Opened || e is Out))
                {
                    try
                    {
                        PlcInterpreter.PlcArg a = new PlcInterpreter.PlcArg(e.ElemName, CPlcSymbTable.PlcSymbTable);
                        if (a.Kind == PlcInterpreter.PlcArg.ArgKind.Bit && a.Register < mem.Length)
                        {
                            bool bit = (mem[a.Register] & (1 << a.Bit)) != 0;
                            v = (e is Closed || e is OutNot) ? !bit : bit;
                        }
                    }
                    catch (ApplicationException) { }
                }
                if (e.EdgeValue != v)
                {
                    e.EdgeValue = v;
                    e.Invalidate();
                }
            }
        }

        public void ClearEdgeValues()
        {
            foreach (LadderElement e in Elements)
                e.EdgeValue = null;
            ClientArea.Invalidate();
        }

        private string ElementText(LadderElement e)
        {
            return e.myIndex.Y + ": " + e.IconName + " " + string.Join(",", new string[] { e.ElemName, e.ElemIndex, e.ElemIndex2nd, e.ElemIndex3rd, e.ElemIndex4th }).TrimEnd(',');
        }

        /// <summary>Adds a line for each instruction, contact and coil (not line pieces) to items; gives their number.</summary>
        public int ReviewList(List<string> items, string name)
        {
            int n = 0;
            for (int y = 0; y < GetArraySizeY(); y++)
                for (int x = 0; x < GetArraySizeX(); x++)
                    if (Elements[x, y].IconName != "" && !IsLinePiece(Elements[x, y]))
                    {
                        items.Add(name + " " + ElementText(Elements[x, y]));
                        n++;
                    }
            return n;
        }

        /// <summary>The program's overview: a node named name with the instructions, contacts and coils under it.</summary>
        public void Review(System.Windows.Forms.TreeView tree, string name)
        {
            List<string> items = new List<string>();
            ReviewList(items, "");
            System.Windows.Forms.TreeNode node = tree.Nodes.Add(name);
            foreach (string item in items)
                node.Nodes.Add(item.Trim());
        }

        private static bool IsLinePiece(LadderElement e)
        {
            return e is SimpleLine || e is Vertical || e is Down || e is Up || e is Right || e is Left || e is NormalL || e is LForm;
        }

        private static PlcInterpreter.PlcArg Arg(string text)
        {
            return text == "" ? null : new PlcInterpreter.PlcArg(text, CPlcSymbTable.PlcSymbTable);
        }

        /// <summary>
        /// Compiles the diagram for the kernel (ConvertMnemonicToBin). The cells' sides are joined into wires: a
        /// line piece joins the sides it has, an empty cell its left and right one, the power rail the left sides
        /// of column 0. A contact passes power from its left wire to its right one while its bit holds; a coil or
        /// box takes the power of its left wire and passes it on to the right. Rung by rung (elements joined by
        /// wires other than the rail, from the upper one down), the coils and boxes are compiled by column: the
        /// value of the wire that feeds one is built from its left, a contact in series and-ed in (AND), contacts
        /// on one wire in parallel or-ed in (OR), other parallel and series parts joined over the logic stack
        /// (PUSH, then ORB, ANB); a wire whose value the result still holds is not built again, and an element
        /// on the rail itself comes alone. So a straight rung gives LD, AND, .., OUT as a line. A contact or coil
        /// without an address or symbol, an element without power, one fed by a wire that an element at or right
        /// of it drives (joined backwards), a contact that leads nowhere (a branch not closed) and a short to the
        /// rail are errors, to CompileError as "[line] text"; false when there was one.
        /// </summary>
        public bool Compile(string plcFileName, ErrorBox eBx)
        {
            if (WaitCursorOn != null)
                WaitCursorOn();
            NetCompiler nc = new NetCompiler(this);
            bool good = nc.Check();
            if (good)
            {
                nc.Generate(eBx);
                ConvertMnemonicToBin.Write(plcFileName, Channel, nc.Ca);
                if (CodeDialog)
                    TelmeDor.VELRETORMessageBox.Show(nc.Ca.Listing.ToString());
            }
            FireWaitCursorOff();
            return good;
        }

        /// <summary>The wires of the diagram, and the code of its coils and boxes built from them (see Compile).</summary>
        private class NetCompiler
        {
            private readonly LadderDiagramCtrl ladder;
            private readonly int w, h, rail;
            /// <summary>The wires, and the rungs (wires joined through elements, not by the rail): union-find over cell sides.</summary>
            private readonly int[] net, rung;
            /// <summary>The contacts, coils and boxes line by line, and the wires on their left and right sides.</summary>
            private readonly List<LadderElement> elems = new List<LadderElement>();
            private readonly Dictionary<LadderElement, int> left = new Dictionary<LadderElement, int>(), right = new Dictionary<LadderElement, int>();
            /// <summary>The elements whose right side is on a wire; the wires that feed an element.</summary>
            private readonly Dictionary<int, List<LadderElement>> drivers = new Dictionary<int, List<LadderElement>>();
            private readonly HashSet<int> fed = new HashSet<int>();
            public readonly Commands.CommandArg Ca = new Commands.CommandArg();
            /// <summary>The wire whose value the result holds, while accValid (nothing generated since); the line of the commands.</summary>
            private int accNet, line;
            private bool accValid;

            public NetCompiler(LadderDiagramCtrl ladder)
            {
                this.ladder = ladder;
                w = ladder.GetArraySizeX();
                h = ladder.GetArraySizeY();
                net = new int[(2 * w + 1) * h];
                for (int i = 0; i < net.Length; i++)
                    net[i] = i;
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        LadderElement e = ladder.Elements[x, y];
                        // up, right, down, left: a vertical side is the link to the cell above / below
                        int[] sides = { y > 0 ? V(x, y - 1) : -1, Hz(x + 1, y), y < h - 1 ? V(x, y) : -1, Hz(x, y) };
                        if (e is EmptyElement)
                            Union(net, sides[1], sides[3]);
                        else if (IsLinePiece(e))
                        {
                            int joined = -1;
                            for (int s = 0; s < 4; s++)
                                if (e.NeighBourEnabled[s] && sides[s] >= 0)
                                    Union(net, sides[s], joined = joined < 0 ? sides[s] : joined);
                        }
                        else
                            elems.Add(e);
                    }
                rung = (int[])net.Clone();
                foreach (LadderElement e in elems)
                    Union(rung, Hz(e.myIndex.X, e.myIndex.Y), Hz(e.myIndex.X + 1, e.myIndex.Y));
                for (int y = 1; y < h; y++)
                    Union(net, Hz(0, 0), Hz(0, y));
                rail = Find(net, 0);
                foreach (LadderElement e in elems)
                {
                    left[e] = Find(net, Hz(e.myIndex.X, e.myIndex.Y));
                    right[e] = Find(net, Hz(e.myIndex.X + 1, e.myIndex.Y));
                    fed.Add(left[e]);
                    if (!drivers.ContainsKey(right[e]))
                        drivers[right[e]] = new List<LadderElement>();
                    drivers[right[e]].Add(e);
                }
            }

            private int Hz(int x, int y) { return y * (w + 1) + x; }
            private int V(int x, int y) { return (w + 1) * h + y * w + x; }
            private static int Find(int[] p, int i) { while (p[i] != i) i = p[i] = p[p[i]]; return i; }
            private static void Union(int[] p, int a, int b) { p[Find(p, a)] = Find(p, b); }

            /// <summary>Reports each element whose arguments are wrong or that is not joined as power flows; false when one was.</summary>
            public bool Check()
            {
                bool good = true;
                foreach (LadderElement e in elems)
                {
                    string err = null;
                    try
                    {
                        Cmd(Commands.PlcCommand.BOX, e);    // reads its arguments
                        if ((e is Opened || e is Out) && e.ElemName == "")
                            err = "has no address or symbol";
                        else if (left[e] != rail && !drivers.ContainsKey(left[e]))
                            err = "not connected to power";
                        else if (left[e] != rail && drivers[left[e]].Exists(d => d.myIndex.X >= e.myIndex.X))
                            err = "its input is joined backwards to an output at or right of it";
                        else if (right[e] == rail)
                            err = "short circuit to the power rail";
                        else if (e is Opened && !fed.Contains(right[e]))
                            err = "leads nowhere (the branch is not closed)";
                        if (err != null)
                            err = e.IconName + " " + e.ElemName + ": " + err;
                    }
                    catch (ApplicationException ex)
                    {
                        err = ex.Message;
                    }
                    if (err != null && ladder.CompileError != null)
                        ladder.CompileError(ladder.Text + " [" + e.myIndex.Y + "] " + err);
                    good &= err == null;
                }
                return good;
            }

            /// <summary>Generates the coils and boxes rung by rung, each by column, with the value of the wire feeding it.</summary>
            public void Generate(ErrorBox eBx)
            {
                Dictionary<int, int> top = new Dictionary<int, int>();
                foreach (LadderElement e in elems)
                    if (!top.ContainsKey(RungOf(e)))
                        top[RungOf(e)] = e.myIndex.Y;
                List<LadderElement> outs = elems.FindAll(e => !(e is Opened));
                outs.Sort((a, b) => top[RungOf(a)] != top[RungOf(b)] ? top[RungOf(a)].CompareTo(top[RungOf(b)])
                    : a.myIndex.X != b.myIndex.X ? a.myIndex.X.CompareTo(b.myIndex.X) : a.myIndex.Y.CompareTo(b.myIndex.Y));
                for (int i = 0; i < outs.Count; i++)
                {
                    LadderElement e = outs[i];
                    line = e.myIndex.Y;
                    if (!IsTrue(left[e]))
                        Load(left[e]);
                    Commands.MsgBase4ArgCmd cmd;
                    if (e is OutNot) cmd = Cmd(Commands.PlcCommand.OUTN, e);
                    else if (e is Set) cmd = Cmd(Commands.PlcCommand.SET, e);
                    else if (e is Reset) cmd = Cmd(Commands.PlcCommand.RST, e);
                    else if (e is Out) cmd = Cmd(Commands.PlcCommand.OUT, e);
                    else if (e is Alrf) cmd = new Commands.AlrfCmd(e.Tail.Value, Arg(e.ElemName), Arg(e.ElemIndex), Arg(e.ElemIndex2nd), Arg(e.ElemIndex3rd), line);
                    else cmd = Cmd(Commands.PlcCommand.BOX, e);
                    cmd.InterpreterCode(Ca);
                    accNet = Canon(left[e]);
                    accValid = !IsTrue(left[e]);
                    if (eBx != null)
                        eBx.progressBar1.Value = (i + 1) * 100 / outs.Count;
                }
            }

            private int RungOf(LadderElement e) { return Find(rung, Hz(e.myIndex.X, e.myIndex.Y)); }

            /// <summary>The wire is powered whatever the bits: the rail, or fed from it through coils and boxes only.</summary>
            private bool IsTrue(int n)
            {
                return n == rail || drivers.ContainsKey(n) && drivers[n].Exists(d => !(d is Opened) && IsTrue(left[d]));
            }

            /// <summary>The wire of the same value: a wire fed by one coil or box only has the value of that one's left wire.</summary>
            private int Canon(int n)
            {
                return drivers.ContainsKey(n) && drivers[n].Count == 1 && !(drivers[n][0] is Opened) ? Canon(left[drivers[n][0]]) : n;
            }

            /// <summary>Generates the value of wire n (not always powered) into the result; the logic stack stays as it was.</summary>
            private void Load(int n)
            {
                n = Canon(n);
                if (accValid && n == accNet)
                    return;
                List<int> lefts = new List<int>();
                foreach (LadderElement d in drivers[n])
                    if (!lefts.Contains(Canon(left[d])))
                        lefts.Add(Canon(left[d]));
                for (int g = 0; g < lefts.Count; g++)
                {
                    // the elements that feed n from one wire: contacts in parallel, or a coil or box (that wire's value)
                    List<LadderElement> par = drivers[n].FindAll(d => Canon(left[d]) == lefts[g]);
                    bool wire = par.Exists(d => !(d is Opened));
                    if (IsTrue(lefts[g]))
                        for (int i = 0; i < par.Count; i++)
                            Contact(g == 0 && i == 0 ? Commands.PlcCommand.LD : Commands.PlcCommand.OR, par[i]);
                    else
                    {
                        if (g > 0)
                            Stack(Commands.PlcCommand.PUSH);
                        Load(lefts[g]);
                        if (!wire && par.Count == 1)
                            Contact(Commands.PlcCommand.AND, par[0]);
                        else if (!wire)
                        {
                            Stack(Commands.PlcCommand.PUSH);
                            for (int i = 0; i < par.Count; i++)
                                Contact(i == 0 ? Commands.PlcCommand.LD : Commands.PlcCommand.OR, par[i]);
                            Stack(Commands.PlcCommand.ANB);
                        }
                        if (g > 0)
                            Stack(Commands.PlcCommand.ORB);
                    }
                }
            }

            /// <summary>A contact's command (a closed contact: the inverted one).</summary>
            private void Contact(Commands.PlcCommand code, LadderElement c)
            {
                Cmd(c is Closed ? code + 1 : code, c).InterpreterCode(Ca);
                accValid = false;
            }

            private void Stack(Commands.PlcCommand code)
            {
                new Commands.ElementCmd(code, code.ToString(), false, null, null, null, null, line).InterpreterCode(Ca);
                accValid = false;
            }
        }

        private static Commands.MsgBase4ArgCmd Cmd(Commands.PlcCommand code, LadderElement e)
        {
            string mnemonic = code == Commands.PlcCommand.BOX ? e.IconName : code.ToString();
            return new Commands.ElementCmd(code, mnemonic, e.Tail.Value, Arg(e.ElemName), Arg(e.ElemIndex), Arg(e.ElemIndex2nd), Arg(e.ElemIndex3rd), e.myIndex.Y);
        }

        public new LadderElement[,] Elements
        {
            get { return (LadderElement[,])base.Elements; }
        }

        public LadderElement YellowFocused
        {
            get { return YellowFocusedItem as LadderElement; }
            set { YellowFocusedItem = value; }
        }

        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        public int GetArraySizeX() { return Elements.GetUpperBound(0) + 1; }
        public int GetArraySizeY() { return Elements.GetUpperBound(1) + 1; }

        /// <summary>An empty program: NewLines empty lines, the first cell focused.</summary>
        public void New()
        {
            base.Elements = new LadderElement[Columns, NewLines];
            for (int y = 0; y < NewLines; y++)
                FillEmpty(y);
            deletedLines.Clear();
            pastedOver.Clear();
            ClearSelection();
            AutoScrollPosition = new System.Drawing.Point(0, 0);
            YellowFocused = Elements[0, 0];
            modified = false;
        }

        /// <summary>Inserts Data2 empty lines before line Data1.</summary>
        public void InsertNewLine(ReadOnlyInfo<int, int> lineAndCount)
        {
            InsertLines(lineAndCount.Data1, new LadderElement[GetArraySizeX(), lineAndCount.Data2]);
        }

        /// <summary>Takes out the lines that InsertNewLine put in.</summary>
        public void UndoInsertLine(ReadOnlyInfo<int, int> lineAndCount)
        {
            RemoveLines(lineAndCount.Data1, lineAndCount.Data2);
        }

        /// <summary>Deletes Data2 lines from line Data1.</summary>
        public void DeleteLine(ReadOnlyInfo<int, int> lineAndCount)
        {
            deletedLines.Push(RemoveLines(lineAndCount.Data1, lineAndCount.Data2));
        }

        /// <summary>Puts back the lines that DeleteLine took out.</summary>
        public void UndoDeleteLine(ReadOnlyInfo<int, int> lineAndCount)
        {
            InsertLines(lineAndCount.Data1, deletedLines.Pop());
        }

        /// <summary>Turns the contact or coil at (Data1, Data2) into its inverse (-| |- and -|/|-, -( )- and -(/)-); again: back.</summary>
        public void DoInvertCondition(ReadOnlyInfo<int, int> xy)
        {
            LadderElement e = Elements[xy.Data1, xy.Data2];
            if (e is Closed) Replace(e, new Opened(this));
            else if (e is Opened) Replace(e, new Closed(this));
            else if (e is OutNot) Replace(e, new Out(this));
            else if (e.GetType() == typeof(Out)) Replace(e, new OutNot(this));
        }

        /// <summary>Turns the set coil at (Data1, Data2) into a reset coil and the other way round.</summary>
        public void DoSetResetConversion(ReadOnlyInfo<int, int> xy)
        {
            LadderElement e = Elements[xy.Data1, xy.Data2];
            if (e is Set) Replace(e, new Reset(this));
            else if (e is Reset) Replace(e, new Set(this));
        }

        /// <summary>The selected elements, or the focused one; empty cells left out.</summary>
        private LadderElement[] Chosen()
        {
            List<LadderElement> list = new List<LadderElement>();
            foreach (SelectionControlItem item in SelectedItems)
                if (item is LadderElement && !(item is EmptyElement))
                    list.Add((LadderElement)item);
            if (SelectedItems.Count == 0 && YellowFocused != null && !(YellowFocused is EmptyElement))
                list.Add(YellowFocused);
            return list.ToArray();
        }

        private LadderElement Clone(LadderElement e, int x, int y)
        {
            LadderElement c = (LadderElement)Activator.CreateInstance(e.GetType(), this);
            c.CopyValues(e);
            c.myIndex = new System.Drawing.Point(x, y);
            return c;
        }

        /// <summary>Copies the chosen elements (with the places they had) to the clipboard.</summary>
        public void Copy(bool usePrivateClipBoard)
        {
            LadderElement[] chosen = Chosen();
            LadderElement[] copy = new LadderElement[chosen.Length];
            for (int i = 0; i < chosen.Length; i++)
                copy[i] = Clone(chosen[i], chosen[i].myIndex.X, chosen[i].myIndex.Y);
            if (usePrivateClipBoard)
                privateClipBoard = copy;
            else
                publicClipBoard = copy;
        }

        /// <summary>The elements last copied; null when nothing was copied.</summary>
        public LadderElement[] getClipBoard(bool usePrivateClipBoard)
        {
            return usePrivateClipBoard ? privateClipBoard : publicClipBoard;
        }

        /// <summary>The elements that Delete would take out: the chosen ones.</summary>
        public LadderElement[] PrepareDelete()
        {
            return Chosen();
        }

        /// <summary>The element focused when a delete is undone: the focused one.</summary>
        public LadderElement PrepareLast()
        {
            return YellowFocused;
        }

        /// <summary>Empties the cells of the elements in Data1.</summary>
        public void Delete(ReadOnlyInfo<LadderElement[], LadderElement> items)
        {
            foreach (LadderElement e in items.Data1)
            {
                Place(null, e.myIndex.X, e.myIndex.Y);
                if (YellowFocused == e)
                    YellowFocused = Elements[e.myIndex.X, e.myIndex.Y];
            }
            EditDone();
        }

        /// <summary>Puts the deleted elements back and focuses Data2.</summary>
        public void UndoDelete(ReadOnlyInfo<LadderElement[], LadderElement> items)
        {
            foreach (LadderElement e in items.Data1)
                Place(e, e.myIndex.X, e.myIndex.Y);
            YellowFocused = items.Data2;
            EditDone();
        }

        /// <summary>
        /// New copies of the clipboard's elements, moved so that the upper left one lands on the cell where;
        /// null when the clipboard is empty. The diagram grows when they go beyond it.
        /// </summary>
        public LadderElement[] PreparePaste(System.Drawing.Point where, bool usePrivateClipBoard)
        {
            LadderElement[] clip = getClipBoard(usePrivateClipBoard);
            if (clip == null || clip.Length == 0)
                return null;
            int xl = int.MaxValue, yt = int.MaxValue, xr = 0, yb = 0;
            foreach (LadderElement e in clip)
            {
                xl = Math.Min(xl, e.myIndex.X); yt = Math.Min(yt, e.myIndex.Y);
                xr = Math.Max(xr, e.myIndex.X); yb = Math.Max(yb, e.myIndex.Y);
            }
            ResizeElements(Math.Max(GetArraySizeX(), where.X + xr - xl + 1), Math.Max(GetArraySizeY(), where.Y + yb - yt + 1));
            LadderElement[] data = new LadderElement[clip.Length];
            for (int i = 0; i < clip.Length; i++)
                data[i] = Clone(clip[i], where.X + clip[i].myIndex.X - xl, where.Y + clip[i].myIndex.Y - yt);
            return data;
        }

        /// <summary>Puts the elements of Data1 on their cells (what was there is kept for UndoPaste).</summary>
        public void Paste(ReadOnlyInfo<LadderElement[], LadderElement> items)
        {
            LadderElement[] covered = new LadderElement[items.Data1.Length];
            for (int i = 0; i < covered.Length; i++)
            {
                LadderElement e = items.Data1[i];
                covered[i] = Elements[e.myIndex.X, e.myIndex.Y];
                Place(e, e.myIndex.X, e.myIndex.Y);
            }
            pastedOver.Push(covered);
            EditDone();
        }

        /// <summary>Puts back what the last paste covered and focuses Data2.</summary>
        public void UndoPaste(ReadOnlyInfo<LadderElement[], LadderElement> items)
        {
            foreach (LadderElement e in pastedOver.Pop())
                Place(e, e.myIndex.X, e.myIndex.Y);
            YellowFocused = items.Data2;
            EditDone();
        }

        /// <summary>Makes the diagram at least sizeX columns and sizeY lines big (new cells empty).</summary>
        public void ResizeElements(int sizeX, int sizeY)
        {
            LadderElement[,] old = Elements;
            int oldX = GetArraySizeX(), oldY = GetArraySizeY();
            if (sizeX <= oldX && sizeY <= oldY)
                return;
            sizeX = Math.Max(sizeX, oldX);
            sizeY = Math.Max(sizeY, oldY);
            base.Elements = new LadderElement[sizeX, sizeY];
            for (int y = 0; y < sizeY; y++)
                for (int x = 0; x < sizeX; x++)
                    Place(x < oldX && y < oldY ? old[x, y] : null, x, y);
            ClientArea.Invalidate();
        }

        private void Replace(LadderElement old, LadderElement e)
        {
            e.CopyValues(old);
            Place(e, old.myIndex.X, old.myIndex.Y);
            if (YellowFocused == old)
                YellowFocused = e;
            EditDone();
        }

        /// <summary>
        /// Writes the diagram: its size, then each element that is not empty (column, line, kind, values), -1 at the end.
        /// </summary>
        public void Save(BinaryWriter bw)
        {
            bw.Write(GetArraySizeX());
            bw.Write(GetArraySizeY());
            foreach (LadderElement e in Elements)
                if (!(e is EmptyElement))
                {
                    bw.Write(e.myIndex.X);
                    bw.Write(e.myIndex.Y);
                    bw.Write(e.GetType().Name);
                    e.Save(bw);
                }
            bw.Write(-1);
        }

        /// <summary>Reads a diagram that Save wrote; the undo history is not kept.</summary>
        public void Open(BinaryReader br)
        {
            int sizeX = br.ReadInt32(), sizeY = br.ReadInt32();
            base.Elements = new LadderElement[sizeX, sizeY];
            int x;
            while ((x = br.ReadInt32()) >= 0)
            {
                int y = br.ReadInt32();
                Type type = typeof(LadderElement).Assembly.GetType(typeof(LadderElement).Namespace + "." + br.ReadString(), true);
                LadderElement e = (LadderElement)Activator.CreateInstance(type, this);
                e.Open(br);
                Place(e, x, y);
            }
            for (int y = 0; y < sizeY; y++)
                for (x = 0; x < sizeX; x++)
                    if (Elements[x, y] == null)
                        Place(null, x, y);
            deletedLines.Clear();
            ClearSelection();
            YellowFocused = Elements[0, 0];
            modified = false;
            ClientArea.Invalidate();
        }

        private void InsertLines(int line, LadderElement[,] lines)
        {
            LadderElement[,] old = Elements;
            int count = lines.GetUpperBound(1) + 1, sizeY = old.GetUpperBound(1) + 1;
            line = System.Math.Min(System.Math.Max(0, line), sizeY);
            int sizeX = old.GetUpperBound(0) + 1;
            base.Elements = new LadderElement[sizeX, sizeY + count];
            for (int y = 0; y < sizeY + count; y++)
                for (int x = 0; x < sizeX; x++)
                {
                    LadderElement e = y < line ? old[x, y] : y < line + count ? lines[x, y - line] : old[x, y - count];
                    Place(e, x, y);
                }
            EditDone();
        }

        private LadderElement[,] RemoveLines(int line, int count)
        {
            LadderElement[,] old = Elements;
            int sizeY = old.GetUpperBound(1) + 1;
            count = System.Math.Min(count, sizeY - line);
            int sizeX = old.GetUpperBound(0) + 1;
            LadderElement[,] removed = new LadderElement[sizeX, count];
            base.Elements = new LadderElement[sizeX, System.Math.Max(1, sizeY - count)];
            for (int y = 0; y < sizeY; y++)
                for (int x = 0; x < sizeX; x++)
                {
                    if (y < line)
                        Place(old[x, y], x, y);
                    else if (y < line + count)
                        removed[x, y - line] = old[x, y];
                    else
                        Place(old[x, y], x, y - count);
                }
            if (sizeY == count)
                FillEmpty(0);
            if (YellowFocused != null && YellowFocused.myIndex.Y >= line && YellowFocused.myIndex.Y < line + count)
                YellowFocused = Elements[0, System.Math.Min(line, GetArraySizeY() - 1)];
            EditDone();
            return removed;
        }

        private void Place(LadderElement e, int x, int y)
        {
            if (e == null)
                e = new EmptyElement(this);
            Elements[x, y] = e;
            e.myIndex = new System.Drawing.Point(x, y);
        }

        private void FillEmpty(int y)
        {
            for (int x = 0; x < GetArraySizeX(); x++)
                Place(null, x, y);
        }

        internal void EditDone()
        {
            ClearSelection();
            modified = true;
            ClientArea.Invalidate();
            if (EvTranslated != null)
                EvTranslated();
        }
    }
}
