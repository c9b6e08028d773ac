/*
 * Exercises the ladder diagram control's editing: line insertion and deletion, contact and coil
 * inversion, set and reset conversion, copy, paste and delete. Other tests save a diagram to a
 * memory stream and open it into a fresh control, feed it a stream naming an unknown element kind,
 * and raise mouse events to insert elements by touch and to check click forwarding. Each test
 * builds its own control, which starts with LadderDiagramCtrl.NewLines rows.
 */
using System.Drawing;
using System.IO;
using MelbeDor;
using MelbeDor.Elements;
using MelbeDor.Undo;
using Xunit;

namespace Panel.Tests.MelbeDorTests
{
    /// <summary>
    /// The ladder diagram's line editing as the PLC editor drives it: each step goes through the undo engine
    /// (a DataBasedAction with the line and the number of lines), undo takes it back, redo does it again.
    /// </summary>
    public class LadderTests
    {
        /// <summary>
        /// Wraps one edit as an undoable action whose data is the pair (line, count) handed to both
        /// delegates; DoAction runs the action at once and keeps it for undo, as the assertions
        /// straight after each call show.
        /// </summary>
        static void Do(UndoEngine engine, string name, int line, int count,
            DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate action, DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate undo)
        {
            var dba = new DataBasedAction<ReadOnlyInfo<int, int>>(new ReadOnlyInfo<int, int>(line, count), name, line);
            dba.DataBasedEvent += action;
            dba.DataBasedUndoEvent += undo;
            engine.DoAction(dba);
        }

        [Fact]
        public void UndoTakesBackAnInsertedLineAndRedoDoesItAgain()
        {
            using (LadderDiagramCtrl ladder = new LadderDiagramCtrl())
            {
                UndoEngine engine = new UndoEngine();
                string undoText = null;
                engine.ShowUndoMessage += delegate (string msg) { undoText = msg; };
                // Column 3 of row 1; inserting two lines at row 1 must push this same object down
                // to row 3.
                LadderElement second = ladder.Elements[3, 1];

                Do(engine, "Insert New Line", 1, 2, ladder.InsertNewLine, ladder.UndoInsertLine);
                Assert.Equal(LadderDiagramCtrl.NewLines + 2, ladder.GetArraySizeY());
                Assert.Same(second, ladder.Elements[3, 3]);
                // The element's own index moves with it, not only its cell.
                Assert.Equal(new Point(3, 3), second.myIndex);
                Assert.True(ladder.Modified);
                Assert.Equal("Insert New Line", undoText);

                // Undo reports 1 here, and the ShowUndoMessage text is cleared to empty.
                Assert.Equal(1, engine.PerformUndo());
                Assert.Equal(LadderDiagramCtrl.NewLines, ladder.GetArraySizeY());
                Assert.Same(second, ladder.Elements[3, 1]);
                Assert.Equal(new Point(3, 1), second.myIndex);
                Assert.Equal("", undoText);

                Assert.Equal(1, engine.PerformRedo());
                Assert.Same(second, ladder.Elements[3, 3]);
                // With the one action already redone nothing is left, and redo answers -1.
                Assert.Equal(-1, engine.PerformRedo());
            }
        }

        [Fact]
        public void UndoPutsDeletedLinesBackWithTheirElements()
        {
            using (LadderDiagramCtrl ladder = new LadderDiagramCtrl())
            {
                UndoEngine engine = new UndoEngine();
                // Rows 5 and 6 are deleted, so the element of row 7 moves up to row 5.
                LadderElement deleted = ladder.Elements[0, 5], after = ladder.Elements[0, 7];
                // Focus on a row that is about to go.
                ladder.YellowFocused = deleted;

                Do(engine, "Delete Line", 5, 2, ladder.DeleteLine, ladder.UndoDeleteLine);
                Assert.Equal(LadderDiagramCtrl.NewLines - 2, ladder.GetArraySizeY());
                Assert.Same(after, ladder.Elements[0, 5]);
                // the focus leaves the deleted line
                Assert.Same(ladder.Elements[0, 5], ladder.YellowFocused);

                engine.PerformUndo();
                Assert.Same(deleted, ladder.Elements[0, 5]);
                Assert.Same(after, ladder.Elements[0, 7]);
                // Undo gives back the same objects and moves the later element's index back to row
                // 7.
                Assert.Equal(new Point(0, 7), after.myIndex);
            }
        }

        [Fact]
        public void InvertConditionTurnsTheContactAndUndoTurnsItBack()
        {
            using (LadderDiagramCtrl ladder = new LadderDiagramCtrl())
            {
                UndoEngine engine = new UndoEngine();
                Opened contact = new Opened(ladder);
                ladder.Elements[2, 4] = contact;
                contact.myIndex = new Point(2, 4);
                contact.ElemName = "Door";
                ladder.YellowFocused = contact;
                Out coil = new Out(ladder);
                ladder.Elements[11, 4] = coil;
                coil.myIndex = new Point(11, 4);

                // Inverting twice gives the start again, so the same method serves as action and
                // undo; for this action the pair is read as column and row (2, 4).
                Do(engine, "Invert condition", 2, 4, ladder.DoInvertCondition, ladder.DoInvertCondition);
                // The contact is replaced by a new object of the other kind that keeps its name,
                // and the focus follows the new object.
                Assert.IsType<Closed>(ladder.Elements[2, 4]);
                Assert.Equal("Door", ladder.Elements[2, 4].ElemName);
                Assert.Same(ladder.Elements[2, 4], ladder.YellowFocused);

                engine.PerformUndo();
                Assert.IsType<Opened>(ladder.Elements[2, 4]);
                Assert.Equal("Door", ladder.Elements[2, 4].ElemName);

                Do(engine, "Invert condition", 11, 4, ladder.DoInvertCondition, ladder.DoInvertCondition);
                Assert.IsType<OutNot>(ladder.Elements[11, 4]);
                // a set coil has no inverse: set <--> reset is its conversion
                Set set = new Set(ladder);
                ladder.Elements[11, 5] = set;
                set.myIndex = new Point(11, 5);
                Do(engine, "Invert condition", 11, 5, ladder.DoInvertCondition, ladder.DoInvertCondition);
                Assert.IsType<Set>(ladder.Elements[11, 5]);
                Do(engine, "Set <--> Reset", 11, 5, ladder.DoSetResetConversion, ladder.DoSetResetConversion);
                Assert.IsType<Reset>(ladder.Elements[11, 5]);
            }
        }

        /// <summary>
        /// Puts an element in a cell and sets its myIndex to match; the diagram keeps both, and the
        /// tests check them separately, so filling the cell alone is not enough.
        /// </summary>
        static T Put<T>(LadderDiagramCtrl ladder, int x, int y, T e) where T : LadderElement
        {
            ladder.Elements[x, y] = e;
            e.myIndex = new Point(x, y);
            return e;
        }

        [Fact]
        public void DiagramIsSavedAndOpenedBackEqual()
        {
            MemoryStream file = new MemoryStream();
            using (LadderDiagramCtrl ladder = new LadderDiagramCtrl())
            {
                Put(ladder, 0, 2, new Opened(ladder)).ElemName = "Door";
                Put(ladder, 1, 2, new Closed(ladder)).ElemName = "0012.05";
                Out coil = Put(ladder, 11, 2, new Out(ladder));
                coil.ElemName = "Lamp";
                coil.Comment = "lamp on while the door is closed";
                // Called directly, without the undo engine: one line at row 0, so the row 2
                // elements are saved in row 3.
                ladder.InsertNewLine(new ReadOnlyInfo<int, int>(0, 1));
                ladder.Save(new BinaryWriter(file));
            }
            // Rewound so the second diagram reads from the start of what was written.
            file.Position = 0;
            using (LadderDiagramCtrl ladder = new LadderDiagramCtrl())
            {
                ladder.Open(new BinaryReader(file));
                Assert.Equal(LadderDiagramCtrl.NewLines + 1, ladder.GetArraySizeY());
                Assert.IsType<Opened>(ladder.Elements[0, 3]);
                Assert.Equal("Door", ladder.Elements[0, 3].ElemName);
                Assert.IsType<Closed>(ladder.Elements[1, 3]);
                Assert.Equal("0012.05", ladder.Elements[1, 3].ElemName);
                Assert.IsType<Out>(ladder.Elements[11, 3]);
                Assert.Equal("lamp on while the door is closed", ladder.Elements[11, 3].Comment);
                Assert.Equal(new Point(11, 3), ladder.Elements[11, 3].myIndex);
                // Cells never filled come back as EmptyElement, and a diagram just opened is not
                // Modified.
                Assert.IsType<EmptyElement>(ladder.Elements[5, 3]);
                Assert.False(ladder.Modified);
            }
        }

        [Fact]
        public void UnknownElementKindInTheFileIsRefused()
        {
            MemoryStream file = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(file);
            // A stream shaped like a saved diagram whose one element names a type that does not
            // exist; ThrowsAny also accepts exceptions derived from TypeLoadException.
            bw.Write(12); bw.Write(1);
            bw.Write(0); bw.Write(0); bw.Write("NoSuchElement");
            bw.Flush();
            file.Position = 0;
            using (LadderDiagramCtrl ladder = new LadderDiagramCtrl())
                Assert.ThrowsAny<System.TypeLoadException>(() => ladder.Open(new BinaryReader(file)));
        }

        [Fact]
        public void CopiedElementsArePastedElsewhereAndTheUndoEmptiesTheCellsAgain()
        {
            using (LadderDiagramCtrl ladder = new LadderDiagramCtrl())
            {
                UndoEngine engine = new UndoEngine();
                Put(ladder, 0, 1, new Opened(ladder)).ElemName = "Door";
                Put(ladder, 1, 1, new Out(ladder)).ElemName = "Lamp";
                // DownLocation and the refreshed selection span cells (0,1) to (3,1), taking the
                // contact and the coil; Copy keeps them, and PreparePaste lays them out from (4,6)
                // with their offsets kept, so Lamp lands at (5,6).
                ladder.DownLocation = new Point(0, 1);
                ladder.RefreshSelectionWithoutCheckingMouseDown(new Point(3, 1));
                ladder.Copy(false);
                ladder.YellowFocused = ladder.Elements[4, 6];

                LadderElement[] data = ladder.PreparePaste(new Point(4, 6), false);
                var paste = new DataBasedAction<ReadOnlyInfo<LadderElement[], LadderElement>>(
                    new ReadOnlyInfo<LadderElement[], LadderElement>(data, ladder.YellowFocused), "Paste", 6);
                paste.DataBasedEvent += ladder.Paste;
                paste.DataBasedUndoEvent += ladder.UndoPaste;
                engine.DoAction(paste);
                Assert.IsType<Opened>(ladder.Elements[4, 6]);
                Assert.Equal("Door", ladder.Elements[4, 6].ElemName);
                Assert.Equal("Lamp", ladder.Elements[5, 6].ElemName);
                // The pasted cells hold copies, not the copied objects.
                Assert.NotSame(ladder.Elements[0, 1], ladder.Elements[4, 6]);

                engine.PerformUndo();
                Assert.IsType<EmptyElement>(ladder.Elements[4, 6]);
                Assert.IsType<EmptyElement>(ladder.Elements[5, 6]);

                // cut: the chosen elements go, the undo brings them back
                ladder.YellowFocused = ladder.Elements[0, 1];
                // With no selection, PrepareDelete works on the focused cell only, so the coil at
                // (1,1) stays; the undo puts back the same contact and focuses it again.
                ladder.ClearSelection();
                var delete = new DataBasedAction<ReadOnlyInfo<LadderElement[], LadderElement>>(
                    new ReadOnlyInfo<LadderElement[], LadderElement>(ladder.PrepareDelete(), ladder.PrepareLast()), "Delete Item", 1);
                delete.DataBasedEvent += ladder.Delete;
                delete.DataBasedUndoEvent += ladder.UndoDelete;
                LadderElement door = ladder.Elements[0, 1];
                engine.DoAction(delete);
                Assert.IsType<EmptyElement>(ladder.Elements[0, 1]);
                Assert.IsType<Out>(ladder.Elements[1, 1]);
                engine.PerformUndo();
                Assert.Same(door, ladder.Elements[0, 1]);
                Assert.Same(door, ladder.YellowFocused);
            }
        }

        [Fact]
        public void TouchOnAnEmptyCellPutsTheChosenToolsElementThere()
        {
            using (LadderDiagramCtrl ladder = new LadderDiagramCtrl())
            {
                // bmpSize is the side of a cell in pixels; the point x = 2 * s + 3, y = 4 * s + 3
                // lies 3 pixels into column 2 and row 4, and the assertion checks that it lands in
                // cell (2, 4).
                int s = ladder.bmpSize;
                ladder.SelectedForInsert = new MelbeDor.Icons.ToolBarIcon { Elem = typeof(Opened) };
                // With the selection tool off, a touch inserts the chosen tool's element, focuses
                // it and marks the diagram Modified.
                ladder.SelectionMode = false;
                ladder.FireMouseDown(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 2 * s + 3, 4 * s + 3, 0));
                Assert.IsType<Opened>(ladder.Elements[2, 4]);
                Assert.Same(ladder.Elements[2, 4], ladder.YellowFocused);
                Assert.True(ladder.Modified);

                // the selection tool: a touch only focuses the cell
                ladder.SelectionMode = true;
                ladder.FireMouseDown(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 5 * s + 3, 4 * s + 3, 0));
                Assert.IsType<EmptyElement>(ladder.Elements[5, 4]);
                Assert.Same(ladder.Elements[5, 4], ladder.YellowFocused);
            }
        }

        [Fact]
        public void ClickBesideTheCellsIsTheDiagramsClickAndOnlyADoubleClickItsDoubleClick()
        {
            using (LadderDiagramCtrl ladder = new LadderDiagramCtrl())
            {
                int clicks = 0, doubleClicks = 0;
                ladder.Click += delegate { clicks++; };
                ladder.DoubleClick += delegate { doubleClicks++; };
                // a touch right of the last column: no element takes it
                var beside = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, ladder.GetArraySizeX() * ladder.bmpSize + 3, 3, 0);
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                // OnMouseDown, OnClick and OnDoubleClick are protected, so reflection raises them
                // on the client area as a touch would; the counts show each one reaches the
                // diagram's own Click or DoubleClick, and a single click raises no DoubleClick.
                typeof(System.Windows.Forms.Control).GetMethod("OnMouseDown", flags).Invoke(ladder.ClientArea, new object[] { beside });
                typeof(System.Windows.Forms.Control).GetMethod("OnClick", flags).Invoke(ladder.ClientArea, new object[] { System.EventArgs.Empty });
                Assert.Equal(1, clicks);
                Assert.Equal(0, doubleClicks);

                typeof(System.Windows.Forms.Control).GetMethod("OnDoubleClick", flags).Invoke(ladder.ClientArea, new object[] { System.EventArgs.Empty });
                Assert.Equal(1, doubleClicks);
            }
        }
    }
}
