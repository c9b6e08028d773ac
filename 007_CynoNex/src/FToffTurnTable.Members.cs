using System;
using System.Collections.Generic;

namespace CynoNex
{
    public partial class FToffTurnTable
    {
        /// <summary>The column widths of each channel's table, as COffset keeps them in the registry.</summary>
        public static string[] ColumnWidthArr = new string[TelmeDor.Config.NumberOfChannels];
        /// <summary>The extra cells (tool type, holder and solid data) shown; off, as in the mill table.</summary>
        private static bool bMoreCell = false;
        /// <summary>
        /// The lines shown in each channel's first and second table, as bit sets of 32 lines
        /// (ToolOffsetTurnVisible.ini / ToolOffsetTurn2Visible.ini); null until read.
        /// </summary>
        private static List<List<UInt32>> listAllchVisLines;
        private static List<List<UInt32>> listAllchVis2Lines;
        /// <summary>All lines shown, or only the chosen ones (menu item misubofftbl6).</summary>
        private static bool AllLinesVisible = true;

        /// <summary>Clears one tool offset (local index of this channel) in the first or second table.</summary>
        private void DelThisGroup(int localIndex, bool firstTable)
        {
            int ch = ChannelIndex;
            for (int ax = 0; ax < 3; ax++)
            {
                COffsetInterface.ToolOffsetTurn.Geom[ch, localIndex, ax, firstTable] = 0;
                COffsetInterface.ToolOffsetTurn.Wear[ch, localIndex, ax, firstTable] = 0;
            }
            COffsetInterface.ToolOffsetTurn.RGeom[ch, localIndex, firstTable] = 0;
            COffsetInterface.ToolOffsetTurn.RWear[ch, localIndex, firstTable] = 0;
            COffsetInterface.ToolOffsetTurn.QValue[ch, localIndex, firstTable] = 0;
            COffsetInterface.ToolOffsetTurn.Comment[ch, localIndex, firstTable] = "";
        }

        /// <summary>
        /// Records one changed value of a tool offset (this channel) in the undo list, when it changed;
        /// planeNumber is kept with it as the work offset table keeps its plane.
        /// </summary>
        private void SendUndoList(int offsetNumber, int localAxisNumber, double oldValue, double newValue, string oldComment, string newComment,
                                  COffset.UndoType undoType, bool firstTable, int planeNumber)
        {
            COffset.WoffUndoVal undo = new COffset.WoffUndoVal();
            undo.OldOffsetValue = oldValue;
            undo.NewOffsetValue = newValue;
            undo.OldCommentValue = oldComment;
            undo.NewCommentValue = newComment;
            undo.ChannelIndex = ChannelIndex;
            undo.OffsetNumber = offsetNumber;
            undo.LocalAxisNumber = localAxisNumber;
            undo.PlaneNumber = planeNumber;
            undo.Type = undoType;
            undo.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + (firstTable ? COffset_Language.Undo_ToffTurnIEdit : COffset_Language.Undo_ToffTurnIIEdit);
            if (undo.OldOffsetValue != undo.NewOffsetValue || undo.OldCommentValue != undo.NewCommentValue)
                COffset.WoffToUndoList(undo);
        }

        /// <summary>Its own designer part, as the sibling tables have it (the controls are the base's).</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Text = "FToffTurnTable";
        }
    }
}
