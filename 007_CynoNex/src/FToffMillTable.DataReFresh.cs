/*
 * Fills the rows currently visible in the mill offset grid from the control's offset tables. For
 * each visible row it maps the row to an offset index and reads the mill length and radius
 * compensation. It then reads either the full solid-tool record (extended layout) or only the two
 * nose radius values, plus turning compensation and lathe solid data when the channel has
 * mill-lathe correction enabled. Failed reads are reported and their values zeroed, while failed
 * mill compensation reads fall back to the cached COffsetInterface arrays. Each column index then
 * selects a value, formats it in the channel's unit and precision, maps it through the column's
 * combo list if it has one, and writes it to the cell before the base refresh runs.
 */
using System;
using System.Windows.Forms;

using TelmeDor;
using AlnoTo;
using MiriRel;
using GalveNia;
using CynoNex;
using static TelmeDor.DataListView;

using ToolSolid = AlnoTo.Direct.Channel.ToolSolid;
using ToolSolidLathe = AlnoTo.Direct.Channel.ToolSolidLathe;
using ToolCompMill = AlnoTo.Direct.Channel.ToolCompMill;
using ToolCompTurn = AlnoTo.Direct.Channel.ToolCompTurn;
using Params = AlnoTo.Parameters.Params;
using ModalInfo = AlnoTo.Channel.ModalInfo;
using Positions = AlnoTo.Channel.Positions;
using Axes = AlnoTo.Measure.Axes;

namespace CynoNex {
    public partial class FToffMillTable : OffsetTableBase {

        /// <summary>
        /// Tool type numeric values at or above this threshold are handled like the lathe types:
        /// they show point angle, and they show nose radius when mill-lathe correction is enabled
        /// for the channel.
        /// </summary>
        private const int FirstLatheToolType = 21;

        /// <summary>
        /// Meant to be called repeatedly, so captions are only rewritten when the diameter mode
        /// changes; cell text is rebuilt on every call, but only for the rows in view.
        /// </summary>
        protected override void DataReFresh(){
            // bDiam remembers whether diam was 2 at the previous refresh; e.g. diam switching from
            // 1 to 2 relabels the radius columns from 'R ...' to 'D ...' and forces a column
            // repaint.
            if (bDiam != (diam == 2d)) {
                bDiam = diam == 2d;
                // Guards the indexed caption writes on columns 2 and 3 after PlusCol, so a grid
                // with few columns skips the relabel.
                if (dataListViewTable.Columns.Count > 3) {
                    string prefix = diam == 2d ? "D " : "R ";
                    dataListViewTable.Columns[2 + PlusCol].Text = prefix + COffset_Language.geometry;
                    dataListViewTable.Columns[3 + PlusCol].Text = prefix + COffset_Language.wear;
                }
                dataListViewTable.InvalidateColumn();
            }

            VELRETORFormPanelBase panel = this;
            double rawValue = 0d;
            string format;
            // Modal group 6 values 20 or 70 select inch display, with one more decimal than the
            // channel increment and an inch unit in the row header; e.g. increment 3 gives {0:F4}
            // in inch and {0:F3} in mm.
            if (ModalInfo.Ggroup[panel.ChannelIndex, 6] == 20 || ModalInfo.Ggroup[panel.ChannelIndex, 6] == 70) {
                format = "{0:F" + (Params.ChIncrement[panel.ChannelIndex] + 1).ToString() + "}";
                dataListViewTable.RowHeadersText = "[" + TelmeDor.CommonText.TextUnitInch + "]";
            } else {
                format = "{0:F" + Params.ChIncrement[panel.ChannelIndex].ToString() + "}";
                dataListViewTable.RowHeadersText = "[" + TelmeDor.CommonText.TextUnitMm + "]";
            }

            // Forces a dot as decimal separator whatever culture string.Format used, e.g. '1,250'
            // becomes '1.250'.
            Func<double, string> formatValue = value => string.Format(format, value).Replace(",", ".");
            // Converts through Positions.InchDetCalculatorIn for this channel before formatting;
            // isLength is false only for the lathe angle column.
            Func<double, bool, string> formatConverted = (value, isLength) =>
                formatValue(Positions.InchDetCalculatorIn(value, panel.ChannelIndex, isLength));
            // Axis offsets are always converted as lengths and then doubled on a diameter axis,
            // e.g. a converted X value of 0.5 shows as 1.000 at three decimals.
            Func<double, bool, string> formatAxis = (value, isDiameter) => {
                double converted = Positions.InchDetCalculatorIn(value, panel.ChannelIndex, true);
                if (isDiameter) {
                    converted *= 2d;
                }
                return formatValue(converted);
            };

            // Declared once and reused by every row; each read overwrites them through ref
            // parameters, and only the failure branches below reset selected ones to zero.
            int globalNumber = 0;
            int solidResult = 0;
            int compResult = 0;
            int solidCount = 0;
            double noseRadius = 0d;
            double noseRadiusWear = 0d;
            double pointAngle = 0d;
            double solidLength = 0d;
            double solidValue = 0d;
            double lengthGeom = 0d;
            double lengthWear = 0d;
            double radiusGeom = 0d;
            double radiusWear = 0d;
            double turnNoseRadius = 0d;
            double turnNoseRadiusWear = 0d;
            double turnXGeom = 0d;
            double turnXWear = 0d;
            double turnYGeom = 0d;
            double turnYWear = 0d;
            double turnZGeom = 0d;
            double turnZWear = 0d;
            ToolSolid.eToolSolidType toolType = ToolSolid.eToolSolidType.NotDefined;
            ToolSolid.eToolSolidType displayToolType = ToolSolid.eToolSolidType.NotDefined;
            byte millQValue = 0;
            byte turnQValue = 0;
            string cellText = "";
            ToolSolidLathe.eSolidToolDir toolDir = ToolSolidLathe.eSolidToolDir.Axial;
            int latheToolCode = 0;
            double latheValueA = 0d;
            double latheValueB = 0d;
            double latheValueC = 0d;
            double latheValueD = 0d;
            double latheValueE = 0d;
            double latheAngle = 0d;

            // Decides whether columns 4 and 5 show a nose radius or '---': undefined and the
            // listed milling types qualify, while types at or above FirstLatheToolType qualify
            // only with mill-lathe correction, since && binds before ||.
            Func<bool> showsNoseRadius = () =>
                displayToolType == ToolSolid.eToolSolidType.NotDefined
                || displayToolType == ToolSolid.eToolSolidType.EndMill
                || displayToolType == ToolSolid.eToolSolidType.Drill
                || displayToolType == ToolSolid.eToolSolidType.Ballnose
                || displayToolType == ToolSolid.eToolSolidType.TaperMill
                || displayToolType == ToolSolid.eToolSolidType.CornerRounder
                || (int)displayToolType >= FirstLatheToolType && COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex];

            // An exception in the row pass is reported only while bIsError is still clear, so a
            // fault that repeats on every refresh produces one message.
            try {
                int dataColumn = 0;
                int imageIndex = -1;
                // Only rows between VisibleItemsMin and VisibleItemsMax are read, so scrolling
                // decides which offsets are fetched from the control.
                for (int row = dataListViewTable.VisibleItemsMin; row < dataListViewTable.Items.Count; row++) {
                    // Reset per row so showsNoseRadius cannot see the previous row's type before
                    // this row's type is assigned.
                    displayToolType = ToolSolid.eToolSolidType.NotDefined;
                    if (row > dataListViewTable.VisibleItemsMax) {
                        break;
                    }
                    // A negative global number marks a row without an offset; the reads still run,
                    // but every cell of that row is blanked in the column loop.
                    globalNumber = COffset.CalGlobalToolOffsetNumber(panel.ChannelIndex, row, Params.FormTypeEnum.Mill);
                    int offsetIndex = globalNumber;
                    int channel = -1;
                    // With NewSaveToFram the tables are addressed by channel and per-channel row;
                    // otherwise channel -1 is passed with the global offset number.
                    if (Config.NewSaveToFram) {
                        offsetIndex = row;
                        channel = panel.ChannelIndex;
                    }
                    // One call reads length and radius geometry and wear plus the Q value; 0 means
                    // success.
                    compResult = ToolCompMill.GetAll(channel, offsetIndex, ref lengthGeom, ref lengthWear, ref radiusGeom, ref radiusWear, ref millQValue);
                    // Keeps the mill read status because compResult is reused below; nonzero makes
                    // columns 0 to 3 and the Q column fall back to the ToolOffsetMill arrays.
                    int millResult = compResult;
                    if (compResult != 0) {
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0d,
                            "Offsetindex All I:" + offsetIndex + " ch:" + channel + " ret" + compResult);
                    }
                    imageIndex = -1;
                    // The extended layout needs the whole solid-tool record, while the compact
                    // layout below reads only the two nose radius values.
                    if (bMoreCell) {
                        compResult = 0;
                        solidResult = ToolSolid.GetAllData(channel, offsetIndex, ref toolType, ref noseRadius, ref solidLength, ref solidCount, ref pointAngle, ref noseRadiusWear, ref solidValue);
                        if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex]) {
                            // The turning status only replaces solidResult when the solid read
                            // succeeded, so one nonzero status reaches the error check.
                            int turnResult = ToolCompTurn.GetAllDataFirst(channel, offsetIndex, ref turnXGeom, ref turnXWear, ref turnYGeom, ref turnYWear, ref turnZGeom, ref turnZWear, ref turnNoseRadius, ref turnNoseRadiusWear, ref turnQValue);
                            if (solidResult == 0) {
                                solidResult = turnResult;
                            }
                            // The lathe read writes toolType, pointAngle and solidLength again, so
                            // with mill-lathe correction the lathe record overrides the solid-tool
                            // values.
                            compResult = ToolSolidLathe.GetAllData(channel, offsetIndex, ref toolType, ref toolDir, ref latheToolCode, ref latheValueA, ref latheValueB, ref pointAngle, ref latheValueC, ref solidLength, ref latheValueD, ref latheValueE, ref latheAngle);
                        }
                        // Either failure zeroes the whole solid and lathe set and leaves toolType
                        // NotDefined; the reported code is 32 when the lathe read failed and 31
                        // otherwise.
                        if (solidResult != 0 || compResult != 0) {
                            int errorCode = compResult != 0 ? 32 : 31;
                            toolType = ToolSolid.eToolSolidType.NotDefined;
                            solidCount = 0;
                            solidLength = 0d;
                            noseRadius = 0d;
                            pointAngle = 0d;
                            noseRadiusWear = 0d;
                            solidValue = 0d;
                            turnNoseRadius = 0d;
                            turnNoseRadiusWear = 0d;
                            toolDir = ToolSolidLathe.eSolidToolDir.Axial;
                            latheToolCode = 0;
                            latheValueA = 0d;
                            latheValueB = 0d;
                            latheValueC = 0d;
                            latheValueD = 0d;
                            latheValueE = 0d;
                            latheAngle = 0d;
                            CMessages.SetMsgFromCSharp(0, 9, 902, errorCode, 0, 0, 0d,
                                "Offsetindex All3D I:" + offsetIndex + " ch:" + channel + " ret" + solidResult);
                        }
                    } else {
                        // Each nose radius value falls back to 0 on its own failure, and neither
                        // failure is reported.
                        solidResult = ToolSolid.GetToolSolidMill_NoseRad(channel, offsetIndex, ref noseRadius);
                        if (solidResult != 0) {
                            noseRadius = 0d;
                        }
                        solidResult = ToolSolid.GetNoseRadWear(channel, offsetIndex, ref noseRadiusWear);
                        if (solidResult != 0) {
                            noseRadiusWear = 0d;
                        }
                        // Cleared so that without mill-lathe correction the failure check below
                        // cannot fire on the nose radius statuses.
                        solidResult = 0;
                        compResult = 0;
                        if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex]) {
                            solidResult = ToolCompTurn.GetAllDataFirst(channel, offsetIndex, ref turnXGeom, ref turnXWear, ref turnYGeom, ref turnYWear, ref turnZGeom, ref turnZWear, ref turnNoseRadius, ref turnNoseRadiusWear, ref turnQValue);
                            compResult = ToolSolidLathe.GetAllData(channel, offsetIndex, ref toolType, ref toolDir, ref latheToolCode, ref latheValueA, ref latheValueB, ref pointAngle, ref latheValueC, ref solidLength, ref latheValueD, ref latheValueE, ref latheAngle);
                        }
                        // Unlike the extended path, only the values of the failed read are
                        // cleared: a failed turning read clears the turn nose radii, a failed
                        // lathe read clears the lathe record.
                        if (solidResult != 0 || compResult != 0) {
                            int errorCode = compResult != 0 ? 32 : 31;
                            if (solidResult != 0) {
                                turnNoseRadius = 0d;
                                turnNoseRadiusWear = 0d;
                            }
                            if (compResult != 0) {
                                toolType = ToolSolid.eToolSolidType.NotDefined;
                                toolDir = ToolSolidLathe.eSolidToolDir.Axial;
                                latheToolCode = 0;
                                latheValueA = 0d;
                                latheValueB = 0d;
                                pointAngle = 0d;
                                latheValueC = 0d;
                                solidLength = 0d;
                                latheValueD = 0d;
                                latheValueE = 0d;
                                latheAngle = 0d;
                            }
                            CMessages.SetMsgFromCSharp(0, 9, 902, errorCode, 0, 0, 0d,
                                "Offsetindex All3D I:" + offsetIndex + " ch:" + channel + " ret" + solidResult);
                        }
                    }
                    // The row icon and the type-dependent columns follow the type left by this
                    // row's reads.
                    displayToolType = toolType;
                    imageIndex = GetToolTypeImageIndex(displayToolType);

                    dataListViewTable.Items[row].ImageIndex = imageIndex;
                    // Diameter flags of the channel's base X and Y axes decide whether turn X and
                    // Y offsets are doubled; an axis index of -1 counts as not diameter.
                    int axisX = Params.Channel[base.ChannelIndex].AxBaseX;
                    bool xDiameter = axisX > -1 && Axes.AxData[axisX].Diam;
                    int axisY = Params.Channel[base.ChannelIndex].AxBaseY;
                    bool yDiameter = axisY > -1 && Axes.AxData[axisY].Diam;

                    // Columns before PlusCol are skipped, so e.g. with PlusCol 1 grid column 5 is
                    // dataColumn 4, the nose radius.
                    for (int col = PlusCol; col < dataListViewTable.Columns.Count; col++) {
                        cellText = "";
                        dataColumn = col - PlusCol;
                        var subItems = dataListViewTable.Items[row].SubItems;
                        if (globalNumber <= -1) {
                            subItems[col].Text = "";
                            continue;
                        }
                        // Columns 0 to 3 only set rawValue and are formatted after the switch; the
                        // others build their text directly.
                        switch (dataColumn) {
                        case 0:
                            rawValue = millResult != 0 ? COffsetInterface.ToolOffsetMill.LGeom[channel, offsetIndex] : lengthGeom;
                            break;
                        case 1:
                            rawValue = millResult != 0 ? COffsetInterface.ToolOffsetMill.LWear[channel, offsetIndex] : lengthWear;
                            break;
                        case 2:
                            // Radius values are multiplied by diam, so with diam 2 a stored radius
                            // of 4 shows as 8, matching the 'D' caption.
                            rawValue = (millResult != 0 ? COffsetInterface.ToolOffsetMill.RGeom[channel, offsetIndex] : radiusGeom) * diam;
                            break;
                        case 3:
                            rawValue = (millResult != 0 ? COffsetInterface.ToolOffsetMill.RWear[channel, offsetIndex] : radiusWear) * diam;
                            break;
                        case 4:
                            // The '---' text survives because the formatting after the switch only
                            // fills empty text.
                            if (showsNoseRadius()) {
                                rawValue = noseRadius;
                                cellText = formatConverted(noseRadius, true);
                            } else {
                                cellText = "---";
                            }
                            break;
                        case 5:
                            if (showsNoseRadius()) {
                                rawValue = noseRadiusWear;
                                cellText = formatConverted(noseRadiusWear, true);
                            } else {
                                cellText = "---";
                            }
                            break;
                        case 6:
                            // Column 6 shows turn X geometry in the extended or mill-lathe layouts
                            // and the offset comment otherwise.
                            if (bMoreCell || COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex]) {
                                cellText = formatAxis(turnXGeom, xDiameter);
                            } else {
                                cellText = COffsetInterface.ToolOffsetMill.Comment[channel, offsetIndex];
                            }
                            break;
                        case 7:
                            cellText = formatAxis(turnXWear, xDiameter);
                            break;
                        case 8:
                            cellText = formatAxis(turnYGeom, yDiameter);
                            break;
                        case 9:
                            cellText = formatAxis(turnYWear, yDiameter);
                            break;
                        case 10:
                            // Q comes from the turning record with mill-lathe correction, else
                            // from the mill read, or from the cached array when that read failed.
                            if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex]) {
                                cellText = turnQValue.ToString();
                            } else if (millResult != 0) {
                                cellText = COffsetInterface.ToolOffsetMill.QValue[channel, offsetIndex].ToString();
                            } else {
                                cellText = millQValue.ToString();
                            }
                            break;
                        case 11:
                            // The direction is written as its integer so a combo list column can
                            // turn it into text below.
                            cellText = bMoreCell ? ((int)toolDir).ToString() : COffsetInterface.ToolOffsetMill.Comment[channel, offsetIndex];
                            break;
                        case 12:
                            displayToolType = toolType;
                            cellText = ((int)toolType).ToString();
                            break;
                        case 13:
                            cellText = latheToolCode.ToString();
                            break;
                        case 14:
                            cellText = formatConverted(latheValueC, true);
                            break;
                        case 15:
                            cellText = formatConverted(solidLength, true);
                            break;
                        case 16:
                            // Point angle appears only for Drill and types at or above
                            // FirstLatheToolType, and formatValue applies no unit conversion to
                            // it.
                            if (displayToolType == ToolSolid.eToolSolidType.Drill
                                || displayToolType == ToolSolid.eToolSolidType.Drill
                                || displayToolType == ToolSolid.eToolSolidType.Drill
                                || displayToolType == ToolSolid.eToolSolidType.Drill
                                || (int)displayToolType >= FirstLatheToolType) {
                                cellText = formatValue(pointAngle);
                            } else {
                                cellText = "---";
                            }
                            break;
                        case 17:
                            // The angle is converted with isLength false, unlike every other
                            // converted column.
                            cellText = formatConverted(latheAngle, false);
                            break;
                        case 18:
                            if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex]) {
                                cellText = formatConverted(latheValueA, true);
                            } else {
                                cellText = formatConverted(solidValue, true);
                            }
                            break;
                        case 19:
                            if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex]) {
                                cellText = formatConverted(latheValueD, true);
                            } else {
                                cellText = solidCount.ToString();
                            }
                            break;
                        case 20:
                            cellText = formatConverted(latheValueE, true);
                            break;
                        case 21:
                            cellText = COffsetInterface.ToolOffsetMill.Comment[channel, offsetIndex];
                            break;
                        default:
                            // Columns past 21 show a literal 0.
                            cellText = "0";
                            break;
                        }
                        // The first six columns get rawValue converted as a length when the switch
                        // left no text.
                        if (dataColumn < 6 && cellText.Length == 0) {
                            cellText = formatConverted(rawValue, true);
                        }

                        DataColumnItem column = dataListViewTable.Columns[col];
                        // Combo columns hold an integer ID as text; the ID is looked up in
                        // ComboList and replaced by that entry's text, or by 'None' when the text
                        // is empty or nothing matches. Non-numeric text makes Convert.ToInt32
                        // throw into the catch below.
                        if (column.CellType == CellType.ComboBox && column.ComboList != null) {
                            int selected = -1;
                            int id = -1;
                            if (cellText.Length > 0) {
                                id = Convert.ToInt32(cellText);
                            }
                            for (int idx = 0; idx < column.ComboList.Count; idx++) {
                                if (column.ComboList[idx].ID == id) {
                                    selected = idx;
                                    break;
                                }
                            }
                            if (selected > -1 && selected < column.ComboList.Count) {
                                cellText = column.ComboList[selected].Text;
                            } else {
                                cellText = "None";
                            }
                        }
                        subItems[col].Text = cellText;
                        // With a leading extra column, the last column's text is mirrored into
                        // column 0.
                        if (PlusCol > 0 && col == subItems.Count - 1) {
                            subItems[0].Text = cellText;
                        }
                    }
                }
                // Repaints once after all visible rows are written.
                dataListViewTable.InvalidateData();
            } catch (Exception ex) {
                string message = ex.Message;
                if (!bIsError) {
                    CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0d, "Offs2: " + message);
                }
                bIsError = true;
            }
            // The base refresh runs whether or not the row pass threw.
            base.DataReFresh();
        }
    }
}
