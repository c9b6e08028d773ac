using System;
using System.Drawing;
using System.IO;
using ScrollableControl;

namespace MelbeDor.Elements
{
    /// <summary>
    /// One cell of the ladder diagram at myIndex (column, line): a contact, coil, line piece or instruction box.
    /// Its name (the symbol or address it works on), up to four further arguments and a comment can be
    /// edited; each keeps the value it had before the last change, for undo.
    /// NeighBourEnabled: whether it connects up, right, down and left.
    /// </summary>
    public class LadderElement : SelectionControlItem
    {
        private readonly string[] values = { "", "", "", "", "", "" };
        private readonly string[] undoValues = { "", "", "", "", "", "" };
        private const int Name = 0, Index = 1, Index2 = 2, Index3 = 3, Index4 = 4, Remark = 5;
        /// <summary>Connects up, right, down, left.</summary>
        public bool[] NeighBourEnabled = { false, true, false, true };

        /// <summary>The colours of the ladder: background, active (green) and inactive (red) parts of the live view.</summary>
        public static SolidBrush WhiteBrush, GreenBrush, RedBrush;
        public static Pen GreenPen;
        /// <summary>Background of a ladder that may not be edited.</summary>
        public static Color InactiveColor = Color.LightGray;
        /// <summary>The instruction ends its rung (its output is the rung's).</summary>
        public readonly UndoableValue<bool> Tail = new UndoableValue<bool>();
        /// <summary>In the live view: the element passes power (null: not known).</summary>
        public bool? EdgeValue;

        static LadderElement()
        {
            StaticInit();
        }

        public LadderElement(MyScrollableControl par)
            : base(par)
        {
        }

        public static void StaticInit()
        {
            if (WhiteBrush == null)
            {
                WhiteBrush = new SolidBrush(Color.White);
                GreenBrush = new SolidBrush(Color.FromArgb(64, 255, 64));
                RedBrush = new SolidBrush(Color.Black);
                GreenPen = new Pen(Color.FromArgb(64, 255, 64), 3);
            }
        }

        public static void StaticDispose()
        {
            if (WhiteBrush == null)
                return;
            WhiteBrush.Dispose(); GreenBrush.Dispose(); RedBrush.Dispose(); GreenPen.Dispose();
            WhiteBrush = GreenBrush = RedBrush = null;
            GreenPen = null;
        }

        /// <summary>A value that keeps the one it had before the last change, for undo.</summary>
        public class UndoableValue<T>
        {
            private T value, before;
            public T Value { get { return value; } set { before = this.value; this.value = value; } }
            public void Undo() { T v = value; value = before; before = v; }
        }

        /// <summary>The name's comment: the remark of its symbol, or the name itself.</summary>
        public class ArgText
        {
            public string ArgComment;
        }

        public ArgText NameArg
        {
            get
            {
                PlcSymb.tPlcSymb s = CPlcSymbTable.PlcSymbTable.GetSymb(SymbolOf(ElemName));
                return new ArgText { ArgComment = s != null && s.Comment != "" ? s.Comment : ElemName };
            }
        }

        /// <summary>The address that the name stands for (the name when it is an address).</summary>
        public string PhysicalName
        {
            get
            {
                PlcSymb.tPlcSymb s = CPlcSymbTable.PlcSymbTable.GetSymb(SymbolOf(ElemName));
                return s != null ? s.AddStr : ElemName;
            }
        }

        private static string SymbolOf(string text)
        {
            string s = text.Split(',')[0];
            return s.Length > 0 && PlcInterpreter.PlcArg.IsSign(s[0]) ? s.Substring(1) : s;
        }

        /// <summary>An argument may be empty, or must be a constant, an address or a known symbol.</summary>
        private static bool IsArgGood(string text)
        {
            if (string.IsNullOrEmpty(text))
                return true;
            try
            {
                new PlcInterpreter.PlcArg(text, CPlcSymbTable.PlcSymbTable);
                return true;
            }
            catch (ApplicationException)
            {
                return false;
            }
        }

        public bool IsThisElemNameGood(string text) { return IsArgGood(text); }
        public bool IsThisElemIndexOk(string text) { return IsArgGood(text); }
        public bool IsThisElemIndex2Ok(string text) { return IsArgGood(text); }
        public bool IsThisElemIndex3Ok(string text) { return IsArgGood(text); }
        public bool IsThisElemIndex4Ok(string text) { return IsArgGood(text); }

        /// <summary>The arguments that name the symbol (whole names, a sign before them allowed), joined; "" when none.</summary>
        public string IsSymbolReferenced(string symbol)
        {
            System.Collections.Generic.List<string> found = new System.Collections.Generic.List<string>();
            for (int i = Name; i <= Index4; i++)
                if (values[i] != "" && SymbolOf(values[i]) == symbol)
                    found.Add(values[i]);
            return string.Join(", ", found.ToArray());
        }

        private void Set(int i, string value)
        {
            undoValues[i] = values[i];
            values[i] = value ?? "";
            EditDone();
        }

        private void Undo(int i)
        {
            string v = values[i];
            values[i] = undoValues[i];
            undoValues[i] = v;
            Invalidate();
            EditDone();
        }

        /// <summary>A value was edited: the diagram's program is changed.</summary>
        private void EditDone()
        {
            if (ParentDiagram is LadderDiagramCtrl)
                ((LadderDiagramCtrl)ParentDiagram).EditDone();
        }

        public string ElemName { get { return values[Name]; } set { Set(Name, value); } }
        public string ElemIndex { get { return values[Index]; } set { Set(Index, value); } }
        public string ElemIndex2nd { get { return values[Index2]; } set { Set(Index2, value); } }
        public string ElemIndex3rd { get { return values[Index3]; } set { Set(Index3, value); } }
        public string ElemIndex4th { get { return values[Index4]; } set { Set(Index4, value); } }
        public string Comment { get { return values[Remark]; } set { Set(Remark, value); } }

        public void UndoElemName() { Undo(Name); }
        public void UndoElemIndex() { Undo(Index); }
        public void UndoElemIndex2nd() { Undo(Index2); }
        public void UndoElemIndex3rd() { Undo(Index3); }
        public void UndoElemIndex4th() { Undo(Index4); }
        public void UndoComment() { Undo(Remark); }

        /// <summary>The instruction's name as the toolbar and the find dialog know it.</summary>
        public virtual string IconName
        {
            get { return GetType().Name; }
        }

        /// <summary>Takes over the name, arguments and comment of another element (an element turned into another kind).</summary>
        public void CopyValues(LadderElement from)
        {
            Array.Copy(from.values, values, values.Length);
            Array.Copy(from.undoValues, undoValues, undoValues.Length);
            Tail.Value = from.Tail.Value;
        }

        /// <summary>The name, arguments and comment, as the program file keeps them.</summary>
        public void Save(BinaryWriter bw)
        {
            foreach (string v in values)
                bw.Write(v);
            bw.Write(Tail.Value);
        }

        public void Open(BinaryReader br)
        {
            for (int i = 0; i < values.Length; i++)
                values[i] = undoValues[i] = br.ReadString();
            Tail.Value = br.ReadBoolean();
        }

        /// <summary>
        /// Whether the text holds what is looked for; matchWhole: the whole text (split: one of its parts
        /// between ',' '+' or spaces; an address "0010.03" is one part) is it.
        /// </summary>
        public static bool Contains(string text, string what, bool matchWhole, bool matchCase, bool split)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(what))
                return false;
            StringComparison cmp = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            if (!matchWhole)
                return text.IndexOf(what, cmp) >= 0;
            foreach (string part in split ? text.Split(',', '+', ' ') : new string[] { text })
                if (string.Equals(part, what, cmp))
                    return true;
            return false;
        }

        /// <summary>A touch focuses the element; the selection of an area begins here.</summary>
        public override void OnMouseDown()
        {
            SelectionControl sc = ParentSelection;
            if (sc == null)
                return;
            sc.ClearSelection();
            sc.DownLocation = myIndex;
            sc.YellowFocusedItem = this;
        }

        /// <summary>A right touch focuses the element too: the diagram's menu works on it.</summary>
        public override void OnMouseRightDown()
        {
            OnMouseDown();
        }

        /// <summary>A double touch edits the element's name (its address or symbol) and arguments in the editor.</summary>
        public override void OnDoubleClick()
        {
            LadderDiagramCtrl ladder = ParentDiagram as LadderDiagramCtrl;
            PlcForm editor = ladder == null || ladder.PlcProgram == null ? null : ladder.PlcProgram.ParentForm as PlcForm;
            if (editor != null)
                editor.EditElement(this);
        }

        /// <summary>Moved over with the button held: the area from where it began to here is selected.</summary>
        public override void OnMouseMove()
        {
            SelectionControl sc = ParentSelection;
            if (sc != null && System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Left && sc.DownLocation != myIndex)
                sc.RefreshSelectionWithoutCheckingMouseDown(myIndex);
        }

        /// <summary>Draws the cell: blank, its connections, the focus frame, selected grey.</summary>
        public override void Paint(Graphics g, Point current)
        {
            Point p = PaintLocation(current);
            int s = ParentDiagram.bmpSize;
            g.FillRectangle(IsSelected ? Brushes.LightGray : EdgeValue == true ? GreenBrush : WhiteBrush, p.X, p.Y, s, s);
            if (NeighBourEnabled[0]) g.DrawLine(Pens.Black, p.X + s / 2, p.Y, p.X + s / 2, p.Y + s / 2);
            if (NeighBourEnabled[1]) g.DrawLine(Pens.Black, p.X + s / 2, p.Y + s / 2, p.X + s, p.Y + s / 2);
            if (NeighBourEnabled[2]) g.DrawLine(Pens.Black, p.X + s / 2, p.Y + s / 2, p.X + s / 2, p.Y + s);
            if (NeighBourEnabled[3]) g.DrawLine(Pens.Black, p.X, p.Y + s / 2, p.X + s / 2, p.Y + s / 2);
            PaintSymbol(g, new Rectangle(p.X + s / 4, p.Y + s / 4, s / 2, s / 2));
            if (ElemName != "")
                using (Font f = new Font(FontFamily.GenericSansSerif, Math.Max(6, s / 8)))
                    g.DrawString(ElemName, f, Brushes.Black, p.X + 1, p.Y + 1);
            SelectionControl sc = ParentSelection;
            if (sc != null && sc.YellowFocusedItem == this)
                g.DrawRectangle(Pens.Orange, p.X, p.Y, s - 1, s - 1);
        }

        /// <summary>The element's own sign in the middle of the cell.</summary>
        protected virtual void PaintSymbol(Graphics g, Rectangle r) { }
    }

    /// <summary>
    /// An empty cell of the ladder: drawn blank, a place where an element can be put.
    /// </summary>
    public class EmptyElement : LadderElement
    {
        public EmptyElement(MyScrollableControl par)
            : base(par)
        {
            NeighBourEnabled = new bool[] { false, false, false, false };
        }

        public override string IconName
        {
            get { return ""; }
        }
    }
}
