using System;
using System.Drawing;
using System.Windows.Forms;
using MelbeDor.Elements;
using MelbeDor.Undo;

namespace MelbeDor
{
    public partial class LadderDiagramCtrl
    {
        /// <summary>The project the diagram belongs to.</summary>
        public PlcProgram PlcProgram;

        /// <summary>
        /// A touch on a cell that no element takes (an empty cell): with a toolbar tool chosen (SelectionMode off)
        /// its element is put there, as a step of the editor's undo engine; else the cell is focused.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int x = e.X / bmpSize + AutoScrollPosition.X, y = e.Y / bmpSize + AutoScrollPosition.Y;
            if (x < 0 || y < 0 || x >= GetArraySizeX() || y >= GetArraySizeY() || e.Button != MouseButtons.Left)
                return;
            LadderElement cell = Elements[x, y];
            if (!LadderEnabled || SelectionMode || SelectedForInsert == null || SelectedForInsert.Elem == null || !(cell is EmptyElement))
            {
                cell.OnMouseDown();
                return;
            }
            LadderElement put = (LadderElement)Activator.CreateInstance(SelectedForInsert.Elem, this);
            put.myIndex = new Point(x, y);
            var dba = new DataBasedAction<ReadOnlyInfo<LadderElement[], LadderElement>>(
                new ReadOnlyInfo<LadderElement[], LadderElement>(new LadderElement[] { put }, cell), "Insert " + put.IconName, y);
            dba.DataBasedEvent += Paste;
            dba.DataBasedUndoEvent += UndoPaste;
            PlcForm editor = PlcProgram == null ? null : PlcProgram.ParentForm as PlcForm;
            if (editor != null)
                editor.theUndoEngine.DoAction(dba);
            else
                dba.Do();
            YellowFocused = put;
        }
    }
}
