using System;
using TelmeDor;
using CalvoLio;
using static TelmeDor.DataListView;
using MiriRel;
using AlnoTo;
using AlnoTo.Parameters;
using AlnoTo.Measure;
using CalraDor;

namespace CynoNex
{
    public partial class FToffTurnTable : OffsetTableBase
    {
        /// <summary>
        /// Shows or hides all rows when the visibility column header is double-clicked.
        /// </summary>
        private void ColumnDoubleClick(int colInd)
        {
            try
            {
                int columnVisible=dataListViewTable.Columns.IndexOf(columnVisibleItem);
                if(columnVisible>-1 && columnVisible==colInd && columnVisibleItem.Visible)
                {
                    bool visible = dataListViewTable.Items[0].Visible;
                    bool bCtrlKeydownLoc = bCtrlKeydown;
                    for(int i=0; i<dataListViewTable.Items.Count; i++)
                    {
                        if(bCtrlKeydownLoc)
                            visible = dataListViewTable.Items[i].Visible;
                        dataListViewTable.Items[i].Visible = !visible;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the columns and rows of the table.
        /// </summary>
        private void SetControlColumn()
        {
            int ch = base.ChannelIndex;
            
            if (COffsetInterface.LimitOfWearChannels[ch] > 0)
            {
                LimitWearMax = COffsetInterface.LimitOfWearChannels[ch];
                LimitWearMin = -LimitWearMax;
            }
            else
            {
                LimitWearMax = Config.LimitWearValueMax;
                if (Params.Channel[ChannelIndex].Inch)
                {
                    LimitWearMax = Config.LimitWearValueMax / 25.4;
                }
                LimitWearMin = -LimitWearMax;
            }
            SetAxisNames();
            int maxOff = COffsetInterface.ToolOffsetOfChannels[ChannelIndex];

            if (Params.Channel[ChannelIndex].Type != Params.FormTypeEnum.Lathe &&
                (Params.Channel[ChannelIndex].Type != Params.FormTypeEnum.Mill ||
                 COffsetInterface.EnabledMillLatheCorr[ChannelIndex] == false))
                maxOff = 0;

            DeleteArrayText = Environment.NewLine + "N1 - N" + maxOff;

            dataListViewTable.Columns.Clear();

            // Add column
            if (columnVisibleItem == null)
            {
                columnVisibleItem = new DataColumnItem();
                columnVisibleItem.Text = TelmeDor.CommonText.TextVisible;
                columnVisibleItem.Visible = false;
                columnVisibleItem.CellType = CellType.CheckBox;
                columnVisibleItem.TextAlign = TextAlignH.Center;
                columnVisibleItem.Width = defWidth * 3;
            }

            int columnNumb = 10;
            if (bMoreCell == true)
                columnNumb = 20;

            string strCaption = "";
            if (FirstTable == false)
                columnNumb = 4;
            columnNumb += PlusCol;

            int iPos = 0;
            for (int i = 0; i < columnNumb; i++)
            {
                if (PlusCol > 0 && i == 0 || i == columnNumb - 1)
                    iPos = columnNumb - 1;
                else
                    iPos = i - PlusCol;

                dataListViewTable.Columns.Add(new DataColumnItem());
                dataListViewTable.Columns[i].CellType = CellType.TextBox;
                dataListViewTable.Columns[i].TextAlign = TextAlignH.Center;
                dataListViewTable.Columns[i].Width = defWidth;
                dataListViewTable.Columns[i].ComboList = new DataComboList();
                dataListViewTable.Columns[i].ComboList.Add("False");
                dataListViewTable.Columns[i].ComboList.Add("True");
                dataListViewTable.Columns[i].ComboList.Add("True");
                dataListViewTable.Columns[i].ComboList.Add("True");
                if (iPos == columnNumb - 1)
                {
                    dataListViewTable.Columns[i].Text = COffset_Language.Comment;
                    dataListViewTable.Columns[i].ComboList.Clear();
                    dataListViewTable.Columns[i].ComboList.Add("True");
                    dataListViewTable.Columns[i].Width = defWidth * 2;
                    if (PlusCol > 0 && i == 0)
                        dataListViewTable.Columns[i].Visible = bitsVisibleColumnsT[3] & VisibleCommentFront;
                    else
                        dataListViewTable.Columns[i].Visible = bitsVisibleColumnsT[3] & !VisibleCommentFront;
                }
                else
                {
                    int axn = iPos / 2;
                    if (FirstTable == false)
                        axn = iPos;
                    if (axn < 3)
                    {
                        strCaption = "";
                        int axIndGlob = COffsetInterface.TurnBaseAxisGlobal[ChannelIndex][axn];
                        if (axIndGlob > -1)
                        {
                            if (Axes.AxData[axIndGlob].Diam)
                                strCaption = "Ø";
                        }

                        dataListViewTable.Columns[i].Text = strCaption + COffsetInterface.TurnBaseAxisGlobalName[ChannelIndex][axn] + " ";
                        if (FirstTable && (iPos + 1) % 2 != 1)
                            dataListViewTable.Columns[i].Text += COffset_Language.wear;
                        else
                            dataListViewTable.Columns[i].Text += COffset_Language.geometry;

                        IsAxisXYZ[axn] = (axIndGlob > -1);

                        dataListViewTable.Columns[i].Visible = (axIndGlob > -1);
                    }
                    else
                    {
                        if (FirstTable == false)
                            dataListViewTable.Columns[i].Visible = false;
                        if (iPos + 1 - 6 == 1)
                            dataListViewTable.Columns[i].Text = "R " + COffset_Language.geometry;
                        else if (iPos + 1 - 6 == 2)
                            dataListViewTable.Columns[i].Text = "R " + COffset_Language.wear;
                        else if (iPos + 1 - 6 == 3)
                        {
                            dataListViewTable.Columns[i].Text = COffset_Language.Q_value;

                            dataListViewTable.Columns[i].CellType = CellType.ComboBox;
                            if (dataListViewTable.Columns[i].ComboList == null)
                                dataListViewTable.Columns[i].ComboList = new DataComboList();
                            else
                                dataListViewTable.Columns[i].ComboList.Clear();
                            for (int q = 0; q <= 9; q++)
                                dataListViewTable.Columns[i].ComboList.Add(q.ToString(), q, imQs[q]);
                        }
                        else if (bMoreCell == true)
                        {
                            int ipos = iPos + 1 - 6 - 3;
                            if (ipos == 1)
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.LatheDir;
                                dataListViewTable.Columns[i].CellType = CellType.ComboBox;
                                if (dataListViewTable.Columns[i].ComboList == null)
                                    dataListViewTable.Columns[i].ComboList = new DataComboList();
                                else
                                    dataListViewTable.Columns[i].ComboList.Clear();
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillToolDir1, 0, imTDir[0]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillToolDir2, 1, imTDir[1]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillToolDir3, 2, imTDir[2]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillToolDir4, 3, imTDir[3]);
                                dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillToolDir5, 4, imTDir[4]);
                            }
                            else if (ipos == 2)
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.WindowPhaseNType;
                                dataListViewTable.Columns[i].CellType = CellType.ComboBox;
                                if (dataListViewTable.Columns[i].ComboList == null)
                                    dataListViewTable.Columns[i].ComboList = new DataComboList();
                                else
                                    dataListViewTable.Columns[i].ComboList.Clear();
                                if (imType != null)
                                {
                                    dataListViewTable.Columns[i].ComboList.Add(COffset_Language.MillTypeNone, 0, imType[0]);

                                    dataListViewTable.Columns[i].ComboList.Add(COffset_Language.LatheType1, 21, imType[12]);
                                    dataListViewTable.Columns[i].ComboList.Add(COffset_Language.LatheType2, 23, imType[13]);
                                    dataListViewTable.Columns[i].ComboList.Add(COffset_Language.LatheType3, 25, imType[14]);
                                    dataListViewTable.Columns[i].ComboList.Add(COffset_Language.LatheType4, 27, imType[15]);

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
                            else if (ipos == 3)
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.LatheTypeSub;
                                dataListViewTable.Columns[i].CellType = CellType.TextBox;
                                if (dataListViewTable.Columns[i].ComboList == null)
                                    dataListViewTable.Columns[i].ComboList = new DataComboList();
                                else
                                    dataListViewTable.Columns[i].ComboList.Clear();
                            }
                            else if (ipos == 4)
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.LatheTWidth;
                            }
                            else if (ipos == 5)
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.LatheTLength;
                            }
                            else if (ipos == 6)
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.LatheTAngle;
                            }
                            else if (ipos == 7)
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.LatheTAngleBottom;
                            }
                            else if (ipos == 8)
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.LatheTThink;
                            }
                            else if (ipos == 9)
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.LatheTExtra + "C";
                            }
                            else if (ipos == 10)
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.LatheTExtra + "D";
                            }
                            else if (ipos == 11)
                            {
                                dataListViewTable.Columns[i].Text = COffset_Language.LatheTExtra + "E";
                            }
                        }
                    }
                }
            }

            // All columns - visibility
            dataListViewTable.Columns.Insert(dataListViewTable.Columns.Count - 1, columnVisibleItem);

            ColWidthsGet();

            // Add rows
            for (int i = 0; i < maxOff; i++)
            {
                if (dataListViewTable.Items.Count < i + 1)
                {
                    dataListViewTable.Items.Add(new DataListViewItem());
                    dataListViewTable.Items[i].Text = "N" + (i + 1).ToString();
                }
                for (int j = 0; j < dataListViewTable.Columns.Count; j++)
                {
                    if (dataListViewTable.Items[i].SubItems.Count < j + 1)
                        dataListViewTable.Items[i].SubItems.Add("");
                }
            }
            if (dataListViewTable.Items.Count > maxOff)
                dataListViewTable.Items.RemoveRange(maxOff, dataListViewTable.Items.Count - maxOff);

            dataListViewTable.InvalidateScrollbar(false);
            dataListViewTable.InvalidateColumn();
        }

        private void SetAxisNames()
        {
        }
    }
}
