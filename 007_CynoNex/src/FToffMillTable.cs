/*
 * Builds and maintains the mill tool-offset table window, a data grid of per-tool offset columns
 * whose layout depends on the channel and its settings. The constructor wires the grid's
 * validation handler, resolves the channel index and sets the caption, menu entries and tool
 * images. Setting ChannelIndex to a different value reloads parameters and rebuilds the columns.
 * RefreshColumnsText works out the column count from the mill/lathe correction flag, bMoreCell and
 * PlusCol, then names, shows or hides each column and fills the combo lists. SetLanguageModified
 * re-applies the translated menu texts that the constructor first set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;
using static TelmeDor.DataListView;
using AlnoTo.Measure;
using AlnoTo.Parameters;

namespace CynoNex
{
    public partial class FToffMillTable : OffsetTableBase
    {
        #region Instance variables
        private System.ComponentModel.IContainer components;

        private int lastVisType = -1;
        /// <summary>
        /// Base column width; the tool-type combo column is set to this plus 30, so 100 with the
        /// default.
        /// </summary>
        private int defWidth = 70;
        /// <summary>
        /// Wear limits copied from Config when the form is created.
        /// </summary>
        private double LimitWearMax = Config.LimitWearValueMax,
                        LimitWearMin = Config.LimitWearValueMin;

        bool bIsError;
        /// <summary>
        /// Index of the last grid column; RefreshColumnsText overwrites it with cnt - 1, so with
        /// bMoreCell and PlusCol = 1 it becomes 22.
        /// </summary>
        private int iLastCell = 5;
        /// <summary>
        /// Radius/diameter switch for the cutter size columns: RefreshColumnsText labels them "D"
        /// when this is exactly 2 and "R" for any other value.
        /// </summary>
        double diam = 1;
        System.Drawing.Image[] imTDir = new System.Drawing.Image[5];
        private bool bDiam;
        #endregion


        /// <summary>
        /// Takes the row index, channel index (0 means resolve it from parameters), form class and
        /// comment.
        /// </summary>
        public FToffMillTable(int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment)
            : base(initIndex, initChIndex, initFormclass, initComment)
        {

            // InitializeComponent runs after this assignment, and the FormClass value that remains
            // is initFormclass, assigned further down.
            FormClass = FormClassEnum.formToffMillTable;
            InitializeComponent();
            FormTypeDepend = true;

            // Must.
            dataListViewTable.RowHeadersTextMax = "N9999 ";
            // Hooks the grid's validation event so edited cell values go through
            // dataListViewTable_ValidatingData before they are accepted.
            dataListViewTable.ValidatingData += new DataListView.CancelDataEventHandler(dataListViewTable_ValidatingData);


            this.Index = initIndex;
            this.FormClass = initFormclass;
            // A channel index of 0 is replaced by the one GetChannelIndexFromParam returns for the
            // mill form type before the property is set.
            if (initChIndex == 0)
                initChIndex = GetChannelIndexFromParam(initChIndex, Params.FormTypeEnum.Mill);
            // Goes through the overridden setter, which refreshes parameters and columns only if
            // the value differs from the current base value.
            ChannelIndex = initChIndex;
            this.Comment = initComment;
            HelpId = "720";

            SetCaption();
            // With the extra columns enabled, menu slots 5 to 10 get on/off toggles for the six
            // optional column groups; SetLanguageModified must set the same texts so a language
            // switch keeps them.
            if (bMoreCell)
            {
                SetVisibleMenuText(true, 10);
                string on = TelmeDor.CommonText.OnOff;
                SetVisibleMenuTextItem(5, COffset_Language.WindowPhaseNType + "\r\n" + on);
                SetVisibleMenuTextItem(6, COffset_Language.MillCornerR + "\r\n" + on);
                SetVisibleMenuTextItem(7, COffset_Language.MillCutLength + "\r\n" + on);
                SetVisibleMenuTextItem(8, COffset_Language.PhaseAngle + "\r\n" + on);
                SetVisibleMenuTextItem(9, COffset_Language.MillShank + "\r\n" + on);
                SetVisibleMenuTextItem(10, COffset_Language.MillNrTeeth + "\r\n" + on);
            }
            else
                SetVisibleMenuText(true, -1);

            // The tool images are loaded last, after the menu texts are set.
            GetToolNoseImage(true);
            GetToolTypeImageAll();
        }


        #region Variables
        /// <summary>
        /// Change ChannelIndex, and refresh Columns  (ComboBox)
        /// </summary>
        public override int ChannelIndex
        {
            set
            {
                // Skipping an unchanged value avoids reloading parameters and rebuilding every
                // column when the same channel is set again.
                if (base.ChannelIndex != value)
                {
                    // The incoming value is remapped for the mill form type before it is stored,
                    // so the stored index can differ from the assigned one.
                    value = GetChannelIndexFromParam(value, Params.FormTypeEnum.Mill);
                    base.ChannelIndex = value;
                    this.GetParamValue();
                    // Column setup follows GetParamValue so the rebuilt columns use the new
                    // channel's parameters.
                    SetControlColumn();
                }
            }
            get { return base.ChannelIndex; }
        }
        #endregion

        /// <summary>
        /// Add Column and set width and CellType.    (called in SetControlColumn)
        /// </summary>
        private void RefreshColumnsText()
        {
            try
            {
                // Column count before any leading comment column: 7 with neither lathe correction
                // nor extra cells, 12 with lathe correction only, and 22 whenever bMoreCell is
                // set.
                int i, cnt = 7, nAx = CViewAxisList.GetViewAxisListCount(ChannelIndex);
                if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                {
                    if (bMoreCell) cnt = 22;
                    else cnt = 12;
                }
                else if (bMoreCell) cnt = 22;
                // PlusCol shifts every data column to the right; with PlusCol = 1, column 0 is the
                // front comment and the length geometry moves to column 1.
                cnt += PlusCol;
                // Recorded so other code can find the rear comment column, which is always the
                // last one.
                iLastCell = cnt - 1;

                // A base axis index of -1 means the channel has no such axis, so the Diam lookup
                // is guarded by the range check.
                int BaseX = Params.Channel[ChannelIndex].AxBaseX;
                int BaseY = Params.Channel[ChannelIndex].AxBaseY;
                string stD = "", std = "";

                // A base axis that is programmed in diameter adds the "Ø" prefix to its X or Y
                // offset headers.
                if ((BaseX > -1) && Axes.AxData[BaseX].Diam)
                    stD = "Ø";
                if ((BaseY > -1) && Axes.AxData[BaseY].Diam)
                    std = "Ø";

                string lengthPrefix;
                for (i = 0; i < cnt; i++)
                {
                    // Only one comment column is visible at a time: the front one here needs
                    // VisibleCommentFront, and the rear one below needs it false, and both need
                    // visibility bit 3.
                    if ((PlusCol > 0) && (i == 0))
                        dataListViewTable.Columns[i].Visible = bitsVisibleColumnsM[3] && VisibleCommentFront;
                    lengthPrefix = "L ";
                    // With mill/lathe correction the length columns are labelled for Z as well as
                    // the length.
                    if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex]) lengthPrefix = "L/Z ";

                    if (i == PlusCol) dataListViewTable.Columns[i].Text = lengthPrefix + COffset_Language.geometry;
                    else if (i == 1 + PlusCol) dataListViewTable.Columns[i].Text = lengthPrefix + COffset_Language.wear;

                    else if (i == 2 + PlusCol)
                    {
                        // Example: diam = 2 gives "D geometry"/"D wear" for the two columns after
                        // the length pair; diam = 1 gives "R geometry"/"R wear".
                        if (diam == 2)
                            dataListViewTable.Columns[i].Text = "D " + COffset_Language.geometry;
                        else dataListViewTable.Columns[i].Text = "R " + COffset_Language.geometry;
                    }
                    else if (i == 3 + PlusCol)
                    {
                        if (diam == 2)
                            dataListViewTable.Columns[i].Text = "D " + COffset_Language.wear;
                        else dataListViewTable.Columns[i].Text = "R " + COffset_Language.wear;
                    }
                    else if (i == 4 + PlusCol) dataListViewTable.Columns[i].Text = "r" + " " + COffset_Language.geometry;
                    else if (i == 5 + PlusCol) dataListViewTable.Columns[i].Text = "r" + " " + COffset_Language.wear;
                    else if (i == (cnt - 1))
                    {
                        dataListViewTable.Columns[i].Text = COffset_Language.Comment;
                        dataListViewTable.Columns[i].Visible = bitsVisibleColumnsM[3] && !VisibleCommentFront;
                    }
                    else if (bMoreCell)
                    {
                        // In the extended layout the X/Y offset columns exist in every case but
                        // are shown only when the channel has mill/lathe correction.
                        if (i == 6 + PlusCol)
                        {
                            dataListViewTable.Columns[i].Text = stD + "X " + COffset_Language.geometry;
                            dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
                        }
                        if (i == 7 + PlusCol)
                        {
                            dataListViewTable.Columns[i].Text = stD + "X " + COffset_Language.wear;
                            dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
                        }
                        if (i == 8 + PlusCol)
                        {
                            dataListViewTable.Columns[i].Text = std + "Y " + COffset_Language.geometry;
                            dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
                        }
                        if (i == 9 + PlusCol)
                        {
                            dataListViewTable.Columns[i].Text = std + "Y " + COffset_Language.wear;
                            dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
                        }

                        //Q 값
                        if (i == 10 + PlusCol)
                        {
                            dataListViewTable.Columns[i].Text = COffset_Language.Q_value;
                            dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
                        }
                        //lathe Direction
                        else if (i == 11 + PlusCol)
                        {
                            dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
                            dataListViewTable.Columns[i].Text = COffset_Language.LatheDir;
                        }
                        else if (i == 12 + PlusCol)
                        {
                            dataListViewTable.Columns[i].Text = COffset_Language.WindowPhaseNType;
                            // The tool-type column is widened and turned into a combo box so each
                            // entry can show its image.
                            dataListViewTable.Columns[i].Width = defWidth + 30;
                            dataListViewTable.Columns[i].CellType = CellType.ComboBox;
                            // The list is reused and cleared, not appended to, so repeated
                            // refreshes (channel or language change) do not duplicate the entries.
                            if (dataListViewTable.Columns[i].ComboList == null) dataListViewTable.Columns[i].ComboList = new DataComboList();
                            else dataListViewTable.Columns[i].ComboList.Clear();
                            // If the type images are not loaded, the combo list stays empty.
                            if (imType != null)
                            {
                                // The stored value is what is saved per tool: 0 for none,
                                // 21/23/25/27 for the four lathe types, 1 to 11 for the mill
                                // types, each paired with the matching imType image.
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillTypeNone, 0, imType[0]);
                                // Lathe types are offered only on channels with mill/lathe
                                // correction; they go between "none" and the mill types.
                                if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                                {
                                    dataListViewTable.Columns[i].ComboList.Add(COffset_Language.LatheType1, 21, imType[12]);
                                    dataListViewTable.Columns[i].ComboList.Add(COffset_Language.LatheType2, 23, imType[13]);
                                    dataListViewTable.Columns[i].ComboList.Add(COffset_Language.LatheType3, 25, imType[14]);
                                    dataListViewTable.Columns[i].ComboList.Add(COffset_Language.LatheType4, 27, imType[15]);
                                }
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType1, 1, imType[1]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType2, 2, imType[2]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType3, 3, imType[3]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType4, 4, imType[4]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType5, 5, imType[5]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType6, 6, imType[6]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType7, 7, imType[7]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType8, 8, imType[8]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType9, 9, imType[9]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType10, 10, imType[10]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillType11, 11, imType[11]);
                            }
                        }
                        else if (i == 13 + PlusCol)
                        {
                            dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
                            dataListViewTable.Columns[i].Text = COffset_Language.LatheTypeSub;
                        }
                        else if (i == 14 + PlusCol)
                        {
                            dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
                            dataListViewTable.Columns[i].Text = COffset_Language.LatheTWidth;
                        }
                        // 공구날장
                        else if (i == 15 + PlusCol)
                        { dataListViewTable.Columns[i].Text = COffset_Language.MillCutLength; }
                        // 위상각
                        else if (i == 16 + PlusCol)
                        { dataListViewTable.Columns[i].Text = COffset_Language.PhaseAngle; }
                        // 하단각
                        else if (i == 17 + PlusCol)
                        {
                            dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
                            dataListViewTable.Columns[i].Text = COffset_Language.LatheTAngleBottom;
                        }
                        // 생크
                        else if (i == 18 + PlusCol)
                        {
                            if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.LatheTThink;
                            }
                            else
                            {
                                // The shank header text is used with any "!" characters removed.
                                dataListViewTable.Columns[i].Text = COffset_Language.MillShank.Replace("!", ""); ;
                            }
                        }
                        // 개수
                        else if ((i == 19 + PlusCol))
                        {
                            // The same column is used for the extra C value with lathe correction
                            // or the number of teeth without it.
                            if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.LatheTExtra + "C";
                            }
                            else dataListViewTable.Columns[i].Text = COffset_Language.MillNrTeeth;

                            // With lathe correction the column keeps an empty combo list, cleared
                            // again on every refresh.
                            if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                            {
                                if (dataListViewTable.Columns[i].ComboList == null)
                                    dataListViewTable.Columns[i].ComboList = new DataComboList();
                                else
                                    dataListViewTable.Columns[i].ComboList.Clear();
                            }
                            // Without lathe correction the list is rebuilt from scratch with four
                            // fixed text entries each time.
                            if (!COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                            {
                                if (dataListViewTable.Columns[i].ComboList == null)
                                    dataListViewTable.Columns[i].ComboList = new DataComboList();
                                else
                                    dataListViewTable.Columns[i].ComboList.Clear();
                                dataListViewTable.Columns[i].ComboList.Add("False");
                                dataListViewTable.Columns[i].ComboList.Add("False");
                                dataListViewTable.Columns[i].ComboList.Add("False");
                                dataListViewTable.Columns[i].ComboList.Add("True");
                            }
                        }
                        else if (i == 20 + PlusCol)
                        {
                            dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
                            dataListViewTable.Columns[i].Text = COffset_Language.LatheTExtra + "D";
                        }

                    }
                    else
                        if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                    {
                        // The compact lathe-correction layout has 12 + PlusCol columns: X/Y
                        // geometry and wear, Q at 10 + PlusCol, and the comment column at 11 +
                        // PlusCol, caught by the cnt - 1 test above.
                        if (i == 6 + PlusCol) dataListViewTable.Columns[i].Text = stD + "X " + COffset_Language.geometry;
                        else if (i == 7 + PlusCol) dataListViewTable.Columns[i].Text = stD + "X " + COffset_Language.wear;
                        else if (i == 8 + PlusCol) dataListViewTable.Columns[i].Text = std + "Y " + COffset_Language.geometry;
                        else if (i == 9 + PlusCol) dataListViewTable.Columns[i].Text = std + "Y " + COffset_Language.wear;
                        //Q 값
                        else if (i == 10 + PlusCol)
                        {
                            dataListViewTable.Columns[i].Text = COffset_Language.Q_value;
                            dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
                        }
                    }
                    //Q 값
                    else if (i == 10 + PlusCol)
                    {
                        dataListViewTable.Columns[i].Text = COffset_Language.Q_value;
                        dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
                    }
                }
                // Redraws the columns after all headers, widths and visibility flags are set; an
                // exception raised earlier skips this call.
                dataListViewTable.InvalidateColumn();
            }
            catch { } // 아무런 Error Msg 없음. 
        }


        #region 언어 수정  =  SetLanguageModified()
        /// <summary>
        /// Re-applies the language-specific texts after the base class has updated its own.
        /// </summary>
        protected override void SetLanguageModified()
        {
            base.SetLanguageModified();

            // Before the form has loaded, or without the extra cells, the menu items set in the
            // constructor are left alone.
            if (GetAfterLoad() && bMoreCell)
            {
                string on = TelmeDor.CommonText.OnOff;
                SetVisibleMenuTextItem(5, COffset_Language.WindowPhaseNType + "\r\n" + on);
                SetVisibleMenuTextItem(6, COffset_Language.MillCornerR + "\r\n" + on);
                SetVisibleMenuTextItem(7, COffset_Language.MillCutLength + "\r\n" + on);
                SetVisibleMenuTextItem(8, COffset_Language.PhaseAngle + "\r\n" + on);
                SetVisibleMenuTextItem(9, COffset_Language.MillShank + "\r\n" + on);
                SetVisibleMenuTextItem(10, COffset_Language.MillNrTeeth + "\r\n" + on);
            }
        }
        #endregion

    }
}
