using ScrollableControl;

namespace MelbeDor.Elements
{
    // The line pieces that join contacts, coils and boxes: each connects the sides it names
    // (NeighBourEnabled: up, right, down, left).

    /// <summary>Horizontal line ─.</summary>
    public class SimpleLine : LadderElement
    {
        public SimpleLine(MyScrollableControl par) : base(par) { NeighBourEnabled = new bool[] { false, true, false, true }; }
    }

    /// <summary>Vertical line │.</summary>
    public class Vertical : LadderElement
    {
        public Vertical(MyScrollableControl par) : base(par) { NeighBourEnabled = new bool[] { true, false, true, false }; }
    }

    /// <summary>Branch down ┬: left, right and down.</summary>
    public class Down : LadderElement
    {
        public Down(MyScrollableControl par) : base(par) { NeighBourEnabled = new bool[] { false, true, true, true }; }
    }

    /// <summary>Branch up ┴: left, right and up.</summary>
    public class Up : LadderElement
    {
        public Up(MyScrollableControl par) : base(par) { NeighBourEnabled = new bool[] { true, true, false, true }; }
    }

    /// <summary>Branch to the right ├: up, down and right.</summary>
    public class Right : LadderElement
    {
        public Right(MyScrollableControl par) : base(par) { NeighBourEnabled = new bool[] { true, true, true, false }; }
    }

    /// <summary>Branch to the left ┤: up, down and left.</summary>
    public class Left : LadderElement
    {
        public Left(MyScrollableControl par) : base(par) { NeighBourEnabled = new bool[] { true, false, true, true }; }
    }

    /// <summary>Corner └: up and right (a branch that joins the rung again).</summary>
    public class NormalL : LadderElement
    {
        public NormalL(MyScrollableControl par) : base(par) { NeighBourEnabled = new bool[] { true, true, false, false }; }
    }

    /// <summary>Corner ┌: right and down (a branch that leaves the rung).</summary>
    public class LForm : LadderElement
    {
        public LForm(MyScrollableControl par) : base(par) { NeighBourEnabled = new bool[] { false, true, true, false }; }
    }
}
