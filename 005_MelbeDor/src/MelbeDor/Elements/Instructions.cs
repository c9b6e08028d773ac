/*
 * Draws instruction boxes on ladder rungs. One Instruction class holds all the drawing, and each
 * toolbar instruction is an empty subclass whose class name becomes the box's mnemonic.
 * LadderElement.Paint fills the cell and draws its connection lines, then calls PaintSymbol here,
 * then writes ElemName at the cell's top-left corner, so the box is drawn between those two
 * layers. The subclasses add no state; the name, the four index arguments and the Tail flag all
 * live in LadderElement.
 */
using System;
using System.Drawing;
using ScrollableControl;

namespace MelbeDor.Elements
{
    /// <summary>
    /// An instruction box on the rung: its mnemonic (the class name) and its arguments (ElemName, ElemIndex ..
    /// ElemIndex4th) written in it.
    /// </summary>
    public class Instruction : LadderElement
    {
        /// <summary>
        /// The parent is only handed on to LadderElement, so a new box keeps the base
        /// NeighBourEnabled value: it connects to its left and right neighbours, not up or down.
        /// </summary>
        public Instruction(MyScrollableControl par) : base(par) { }

        /// <summary>
        /// The mnemonic is the class name upper-cased with the invariant culture. FPAdd shows as
        /// FPADD and NewCntR as NEWCNTR, while BCD or END stay unchanged, so renaming a subclass
        /// changes the text in its box and what IconName returns.
        /// </summary>
        public override string IconName
        {
            get { return GetType().Name.ToUpperInvariant(); }
        }

        /// <summary>
        /// Paint passes in r as the middle half of the cell, but the box is laid out from the cell
        /// itself: its left edge is the cell's left plus 2 and its top is the cell's top plus s/6.
        /// Only the mnemonic and the index arguments are drawn here; the Comment value never is.
        /// </summary>
        protected override void PaintSymbol(Graphics g, Rectangle r)
        {
            int s = ParentDiagram.bmpSize;
            // With s = 48, r is (x+12, y+12, 24, 24) and the box becomes (x+2, y+8, 44, 32). That
            // leaves 2 pixels free at each side and 8 at top and bottom; Paint writes ElemName in
            // the top strip afterwards.
            Rectangle box = new Rectangle(r.X - s / 4 + 2, r.Y - s / 4 + s / 6, s - 4, s - s / 3);
            // Filling white covers the connection line Paint drew across the cell's middle,
            // leaving only 2-pixel stubs at the edges. It also hides the green live-view or grey
            // selection background inside the box.
            g.FillRectangle(Brushes.White, box);
            g.DrawRectangle(Pens.Black, box);
            // The font scales with the cell but is never smaller than 6 points: s = 48 gives 48 /
            // 9 = 5, raised to 6, and s = 72 gives 8; it is created and disposed on each paint.
            // Only trailing commas are trimmed from the joined arguments, so ElemIndex "D10" with
            // the rest empty gives "D10", while an empty ElemIndex before ElemIndex2nd "5" leaves
            // ",5". The text is laid out and wrapped inside the box rectangle.
            using (Font f = new Font(FontFamily.GenericSansSerif, Math.Max(6, s / 9)))
                g.DrawString(IconName + "\n" + string.Join(",", new string[] { ElemIndex, ElemIndex2nd, ElemIndex3rd, ElemIndex4th }).TrimEnd(','),
                    f, Brushes.Black, box);
        }
    }

    // The instructions of the toolbar.
    public class Add : Instruction { public Add(MyScrollableControl par) : base(par) { } }
    /// <summary>
    /// Each of these subclasses passes its parent straight to Instruction and differs from the
    /// others only by its type name, which IconName turns into the box's text.
    /// </summary>
    public class Alr : Instruction { public Alr(MyScrollableControl par) : base(par) { } }
    public class Alrf : Instruction { public Alrf(MyScrollableControl par) : base(par) { } }
    public class Artl : Instruction { public Artl(MyScrollableControl par) : base(par) { } }
    public class Artr : Instruction { public Artr(MyScrollableControl par) : base(par) { } }
    public class Ashl : Instruction { public Ashl(MyScrollableControl par) : base(par) { } }
    public class Ashr : Instruction { public Ashr(MyScrollableControl par) : base(par) { } }
    public class BCD : Instruction { public BCD(MyScrollableControl par) : base(par) { } }
    public class BIN : Instruction { public BIN(MyScrollableControl par) : base(par) { } }
    public class Cge : Instruction { public Cge(MyScrollableControl par) : base(par) { } }
    public class Cgt : Instruction { public Cgt(MyScrollableControl par) : base(par) { } }
    public class Cle : Instruction { public Cle(MyScrollableControl par) : base(par) { } }
    public class Clt : Instruction { public Clt(MyScrollableControl par) : base(par) { } }
    public class Cmpx : Instruction { public Cmpx(MyScrollableControl par) : base(par) { } }
    public class Cne : Instruction { public Cne(MyScrollableControl par) : base(par) { } }
    public class Compare : Instruction { public Compare(MyScrollableControl par) : base(par) { } }
    public class CompareRelay : Instruction { public CompareRelay(MyScrollableControl par) : base(par) { } }
    public class Difd : Instruction { public Difd(MyScrollableControl par) : base(par) { } }
    public class Difu : Instruction { public Difu(MyScrollableControl par) : base(par) { } }
    public class Divide : Instruction { public Divide(MyScrollableControl par) : base(par) { } }
    /// <summary>
    /// END and RET are already upper-case, so their mnemonics are unchanged; with no arguments set,
    /// their box shows the mnemonic followed by an empty second line.
    /// </summary>
    public class END : Instruction { public END(MyScrollableControl par) : base(par) { } }
    public class FPAcos : Instruction { public FPAcos(MyScrollableControl par) : base(par) { } }
    public class FPAdd : Instruction { public FPAdd(MyScrollableControl par) : base(par) { } }
    public class FPAsin : Instruction { public FPAsin(MyScrollableControl par) : base(par) { } }
    public class FPAtan : Instruction { public FPAtan(MyScrollableControl par) : base(par) { } }
    public class FPCmp : Instruction { public FPCmp(MyScrollableControl par) : base(par) { } }
    public class FPCos : Instruction { public FPCos(MyScrollableControl par) : base(par) { } }
    public class FPDeg : Instruction { public FPDeg(MyScrollableControl par) : base(par) { } }
    public class FPDivide : Instruction { public FPDivide(MyScrollableControl par) : base(par) { } }
    public class FPExp : Instruction { public FPExp(MyScrollableControl par) : base(par) { } }
    public class FPFix : Instruction { public FPFix(MyScrollableControl par) : base(par) { } }
    public class FPFlt : Instruction { public FPFlt(MyScrollableControl par) : base(par) { } }
    public class FPLog : Instruction { public FPLog(MyScrollableControl par) : base(par) { } }
    public class FPMov : Instruction { public FPMov(MyScrollableControl par) : base(par) { } }
    public class FPMultiply : Instruction { public FPMultiply(MyScrollableControl par) : base(par) { } }
    public class FPPwr : Instruction { public FPPwr(MyScrollableControl par) : base(par) { } }
    public class FPRad : Instruction { public FPRad(MyScrollableControl par) : base(par) { } }
    public class FPSin : Instruction { public FPSin(MyScrollableControl par) : base(par) { } }
    public class FPSqrt : Instruction { public FPSqrt(MyScrollableControl par) : base(par) { } }
    public class FPSubtract : Instruction { public FPSubtract(MyScrollableControl par) : base(par) { } }
    public class FPTan : Instruction { public FPTan(MyScrollableControl par) : base(par) { } }
    public class Fleq : Instruction { public Fleq(MyScrollableControl par) : base(par) { } }
    public class Flge : Instruction { public Flge(MyScrollableControl par) : base(par) { } }
    public class Flgt : Instruction { public Flgt(MyScrollableControl par) : base(par) { } }
    public class Flle : Instruction { public Flle(MyScrollableControl par) : base(par) { } }
    public class Fllt : Instruction { public Fllt(MyScrollableControl par) : base(par) { } }
    public class Flne : Instruction { public Flne(MyScrollableControl par) : base(par) { } }
    public class Jme : Instruction { public Jme(MyScrollableControl par) : base(par) { } }
    public class Jmp : Instruction { public Jmp(MyScrollableControl par) : base(par) { } }
    public class MRead : Instruction { public MRead(MyScrollableControl par) : base(par) { } }
    public class MWrite : Instruction { public MWrite(MyScrollableControl par) : base(par) { } }
    public class MacR : Instruction { public MacR(MyScrollableControl par) : base(par) { } }
    public class MacW : Instruction { public MacW(MyScrollableControl par) : base(par) { } }
    public class MaxW : Instruction { public MaxW(MyScrollableControl par) : base(par) { } }
    public class Mov : Instruction { public Mov(MyScrollableControl par) : base(par) { } }
    public class MoveCommand : Instruction { public MoveCommand(MyScrollableControl par) : base(par) { } }
    public class Msg : Instruction { public Msg(MyScrollableControl par) : base(par) { } }
    public class MsgFloat : Instruction { public MsgFloat(MyScrollableControl par) : base(par) { } }
    public class Multiply : Instruction { public Multiply(MyScrollableControl par) : base(par) { } }
    public class Mvn : Instruction { public Mvn(MyScrollableControl par) : base(par) { } }
    public class Neg : Instruction { public Neg(MyScrollableControl par) : base(par) { } }
    /// <summary>
    /// NewAdd and Add are separate types with separate mnemonics, NEWADD and ADD, though both draw
    /// the same kind of box.
    /// </summary>
    public class NewAdd : Instruction { public NewAdd(MyScrollableControl par) : base(par) { } }
    public class NewAnd : Instruction { public NewAnd(MyScrollableControl par) : base(par) { } }
    public class NewCnt : Instruction { public NewCnt(MyScrollableControl par) : base(par) { } }
    public class NewCntR : Instruction { public NewCntR(MyScrollableControl par) : base(par) { } }
    public class NewDiv : Instruction { public NewDiv(MyScrollableControl par) : base(par) { } }
    public class NewMul : Instruction { public NewMul(MyScrollableControl par) : base(par) { } }
    public class NewOr : Instruction { public NewOr(MyScrollableControl par) : base(par) { } }
    public class NewSub : Instruction { public NewSub(MyScrollableControl par) : base(par) { } }
    public class NewXor : Instruction { public NewXor(MyScrollableControl par) : base(par) { } }
    public class RET : Instruction { public RET(MyScrollableControl par) : base(par) { } }
    public class RegW : Instruction { public RegW(MyScrollableControl par) : base(par) { } }
    public class Rem : Instruction { public Rem(MyScrollableControl par) : base(par) { } }
    public class Remf : Instruction { public Remf(MyScrollableControl par) : base(par) { } }
    public class Rot : Instruction { public Rot(MyScrollableControl par) : base(par) { } }
    public class SBN : Instruction { public SBN(MyScrollableControl par) : base(par) { } }
    public class SBS : Instruction { public SBS(MyScrollableControl par) : base(par) { } }
    public class SchW : Instruction { public SchW(MyScrollableControl par) : base(par) { } }
    public class Scp : Instruction { public Scp(MyScrollableControl par) : base(par) { } }
    public class Section : Instruction { public Section(MyScrollableControl par) : base(par) { } }
    public class Shtr : Instruction { public Shtr(MyScrollableControl par) : base(par) { } }
    public class Subtract : Instruction { public Subtract(MyScrollableControl par) : base(par) { } }
    public class Tmd : Instruction { public Tmd(MyScrollableControl par) : base(par) { } }
    public class Tmr : Instruction { public Tmr(MyScrollableControl par) : base(par) { } }
    /// <summary>
    /// Like every class here, it relies on LadderElement for its name, arguments, undo and saving,
    /// and draws as TPULSE.
    /// </summary>
    public class Tpulse : Instruction { public Tpulse(MyScrollableControl par) : base(par) { } }
}
