/*
 * Presents a channel's mill tool-offset table as a grid of 22 columns, plus extra turning columns
 * when mill/lathe correction is enabled for that channel. The constructors read the common-offset
 * count from machine parameter 1401, then build the column list and the import/export parameter
 * list. The ColIdx constants must stay in step with the order in which InitDisplayColumns adds
 * columns. GetFieldsValue gathers one row from the mill, solid-tool and, if enabled, turn and
 * lathe-solid stores; SetFieldValue reads that row first, computes the new value, writes one field
 * to the store that owns it and records undo data. TryPasre turns import text into typed cell
 * values, and EnterImportMode/ExitImportMode bracket an import on the same set of tables.
 */
using System;
using static AlnoTo.Direct.Channel.ToolSolid;
using static AlnoTo.Direct.Channel.ToolSolidLathe;

namespace CynoNex
{
    /// <summary>
    /// Whether the channel has mill/lathe correction is fixed when the columns are built: it
    /// decides labels, visibility and which tool-type list is offered, and later methods read it
    /// back through the visibility of column 6.
    /// </summary>
    public class OffsetDataMill : OffsetDataBase
    {


        /// <summary>
        /// Column indices into DisplayData and into the row arrays filled by GetFieldsValue; each
        /// must equal the position at which InitDisplayColumns adds that column, so inserting a
        /// column means renumbering every constant after it.
        /// </summary>
        public const int ColIdx_LGeom = 0;
        public const int ColIdx_LWear = 1;
        public const int ColIdx_RGeom = 2;
        public const int ColIdx_RWear = 3;
        public const int ColIdx_rCornGeom = 4;
        public const int ColIdx_rCornWear = 5;
        /// <summary>
        /// Columns 6 to 9 hold X and Y values from the turn offset store and are only shown and
        /// filled with mill/lathe correction.
        /// </summary>
        public const int ColIdx_XGeom = 6;
        public const int ColIdx_XWear = 7;
        public const int ColIdx_YGeom = 8;
        public const int ColIdx_YWear = 9;
        public const int ColIdx_QVal = 10;
        public const int ColIdx_LatheDir = 11;
        public const int ColIdx_ToolType = 12;
        public const int ColIdx_LatheSubType = 13;
        public const int ColIdx_LatheTWidth = 14;
        public const int ColIdx_MillCutLength = 15;
        public const int ColIdx_PhaseAngle = 16;
        public const int ColIdx_LatheTAngleBottom = 17;
        /// <summary>
        /// Index 18 shows the shank value from the solid-tool store on a mill-only channel; with
        /// mill/lathe correction it carries the lathe tool's shank value under the LatheTThink
        /// heading.
        /// </summary>
        public const int ColIdx_ToolWidth = 18;
        /// <summary>
        /// Index 19 has two meanings: the number of cutting edges on a mill-only channel, the lathe
        /// extra value C with mill/lathe correction.
        /// </summary>
        public const int ColIdx_MillTeeht_LatheExtraC = 19;
        public const int ColIdx_LatheExtraD = 20;
        public const int ColIdx_Remark = 21;

        public override string TableVersion { get { return "1.1"; } }

        /// <summary>
        /// NoOfCommonOffsets takes parameter 1401 of this channel from the machine source; if the
        /// read returns a negative status it keeps its prior value.
        /// </summary>
        public OffsetDataMill(int iChannelIndex)
            : base(iChannelIndex)
        {
            // update properties from Parameters
            Int64 valInt64 = 0;
            TypeCode valType = TypeCode.Empty;
            if (AlnoTo.Direct.Parameters.Params.GetInt64(1401
                                                              , (UInt32)(iChannelIndex), AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valInt64, ref valType) >= 0)
            {
                NoOfCommonOffsets = (int)valInt64;
            }

            // InitDisplayColumns reads ChannelIndex, which base(iChannelIndex) supplies, so it
            // must run after the base constructor.
            InitDisplayColumns();
            InitImpExParams();
            MsgNr = 123;
            MsgIdx = 4;
        }
        /// <summary>
        /// Chains to the full constructor with no primary offset table.
        /// </summary>
        public OffsetDataMill(int iChannelIndex, int iNumbofCorrections) : this(iChannelIndex, iNumbofCorrections, null)
        {
        }
        /// <summary>
        /// Same parameter read as the one-argument constructor, plus an explicit correction count
        /// and an optional primary table.
        /// </summary>
        public OffsetDataMill(int iChannelIndex, int iNumbofCorrections, OffsetDataBase iPrimaryOffsetData)
            : base(iChannelIndex)
        {
            // update properties from Parameters
            Int64 valInt64 = 0;
            TypeCode valType = TypeCode.Empty;
            if (AlnoTo.Direct.Parameters.Params.GetInt64(1401, (uint)(iChannelIndex), AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valInt64, ref valType) >= 0)
            {
                NoOfCommonOffsets = (int)valInt64;
            }
            NumbOfCorrections = iNumbofCorrections;
            // Clamps the common-offset count so it never exceeds the number of corrections: with
            // parameter 1401 at 50 and 32 corrections, NoOfCommonOffsets becomes 32. If the read
            // failed, the clamp applies to the earlier value.
            NoOfCommonOffsets = Math.Min(NumbOfCorrections, NoOfCommonOffsets);
            PrimaryOffsetData = iPrimaryOffsetData;

            InitDisplayColumns();
            InitImpExParams();
            MsgNr = 123;
            MsgIdx = 4;
        }


        /// <summary>
        /// Appends the 22 columns in ColIdx order, each with a label, a Version and its identifier
        /// strings; the mill/lathe setting of the channel picks labels, visibility and the
        /// tool-type list.
        /// </summary>
        private void InitDisplayColumns()
        {
            String L_different_name = "L ";
            // With mill/lathe correction the length column also stands for Z, so its label becomes
            // "L/Z ".
            if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
            {
                L_different_name = "L/Z ";
            }
            // The two length columns carry two identifier strings each, unlike the
            // single-identifier columns that follow.
            DisplayData.Add(new tDisplayData(L_different_name + COffset_Language.geometry, new Version(1, 0),
                               new[] { "#_OFS", "#_OFSHG" },
                                 tDisplayData.eCellType.TextBox, false, true, false, 60));
            DisplayData.Add(new tDisplayData(L_different_name + COffset_Language.wear, new Version(1, 0),
                               new[] { "#_OFSW", "#_OFSHW" },
                                 tDisplayData.eCellType.TextBox, false, true, true, 60));

            // Radius columns offer a second "D " label with channel-based diameter mode and axis
            // -1, whereas X and Y tie diameter mode to a physical axis.
            DisplayData.Add(new tDisplayData("R " + COffset_Language.geometry, new Version(1, 0),
                               "#_OFSDG", "D " + COffset_Language.geometry, eDiamType.ChannelBased, -1,
                               tDisplayData.eCellType.TextBox, false, true, false, 60));
            DisplayData.Add(new tDisplayData("R " + COffset_Language.wear, new Version(1, 0),
                               "#_OFSDW", "D " + COffset_Language.wear, eDiamType.ChannelBased, -1,
                               tDisplayData.eCellType.TextBox, false, true, true, 60));

            DisplayData.Add(new tDisplayData("r " + COffset_Language.geometry, new Version(1, 0),
                               "#_CORR_G", tDisplayData.eCellType.TextBox, false, true, false, 60));
            DisplayData.Add(new tDisplayData("r " + COffset_Language.wear, new Version(1, 0),
                               "#_CORR_W", tDisplayData.eCellType.TextBox, false, true, true, 60));

            // AxBaseX is the physical axis passed for diameter display of the X columns; a
            // negative value drops the diameter labels and uses eDiamType.None.
            Int32 iAxBase = AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseX;
            String cName = "ØX " + COffset_Language.geometry;
            String wName = "ØX " + COffset_Language.wear;
            eDiamType cType = eDiamType.PhysAxisBased;
            if (iAxBase < 0)
            {
                cName = null;
                wName = null;
                cType = eDiamType.None;
            }
            DisplayData.Add(new tDisplayData("X " + COffset_Language.geometry, new Version(1, 0),
                               "#_OFSXG", cName, cType, iAxBase,
                               tDisplayData.eCellType.TextBox, false, true, false, 60));
            DisplayData.Add(new tDisplayData("X " + COffset_Language.wear, new Version(1, 0),
                               "#_OFSXW", wName, cType, iAxBase,
                               tDisplayData.eCellType.TextBox, false, true, true, 60));

            // Columns 6 and 7 stay in the list even when hidden, so indices after them never
            // shift; GetFieldsValue and SetFieldValue test DisplayData[6].Visible to decide
            // whether turn data is read or written.
            DisplayData[6].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
            DisplayData[7].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
            // Same scheme for Y, reusing the locals with AxBaseY.
            iAxBase = AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseY;
            cName = "ØY " + COffset_Language.geometry;
            wName = "ØY " + COffset_Language.wear;
            cType = eDiamType.PhysAxisBased;
            if (iAxBase < 0)
            {
                cName = null;
                wName = null;
                cType = eDiamType.None;
            }
            DisplayData.Add(new tDisplayData("Y " + COffset_Language.geometry, new Version(1, 0),
                               "#_OFSYG", cName, cType, iAxBase,
                               tDisplayData.eCellType.TextBox, false, true, false, 60));
            DisplayData.Add(new tDisplayData("Y " + COffset_Language.wear, new Version(1, 0),
                               "#_OFSYW", wName, cType, iAxBase,
                               tDisplayData.eCellType.TextBox, false, true, true, 60));
            DisplayData[8].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
            DisplayData[9].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];

            // Q uses the constructor that takes a value list from ToolTypeResource for this
            // channel instead of a cell type.
            DisplayData.Add(new tDisplayData(COffset_Language.Q_value, new Version(1, 0), "#_OFST",
                                            ToolTypeResource.GetToolNoseValueQ(ChannelIndex), 60));
            // Q and the direction column are hidden without mill/lathe correction but still occupy
            // indices 10 and 11.
            DisplayData[ColIdx_QVal].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];

            DisplayData.Add(new tDisplayData(COffset_Language.LatheDir, new Version(1, 2), new String[0]
                                            , ToolTypeResource.GetTurnToolDir(), 60));
            DisplayData[ColIdx_LatheDir].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
            // The tool-type column lists turning tool types with mill/lathe correction and milling
            // tool types otherwise; it stays visible in both cases.
            if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
            {
                DisplayData.Add(new tDisplayData(COffset_Language.WindowPhaseNType, new Version(1, 2), new [] { "(", "TOOLTYPE" }
                                            , ToolTypeResource.GetTurnTools(), 60));
            }
            else
            {
                DisplayData.Add(new tDisplayData(COffset_Language.WindowPhaseNType, new Version(1, 2), new[] { "(", "TOOLTYPE" }
                                            , ToolTypeResource.GetMillTools(), 60));
            }
            DisplayData.Add(new tDisplayData(COffset_Language.LatheTypeSub, new Version(1, 2), new String[0]
                                            , tDisplayData.eCellType.TextBox, false, false, false, 60));
            DisplayData[ColIdx_LatheSubType].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
            DisplayData.Add(new tDisplayData(COffset_Language.LatheTWidth, new Version(1, 2), new String[0]
                                            , tDisplayData.eCellType.TextBox, false, true, false, 60));
            DisplayData[ColIdx_LatheTWidth].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
            DisplayData.Add(new tDisplayData(COffset_Language.MillCutLength, new Version(1, 2), new[] { "(", "TOOLCUTL" }
                                            , tDisplayData.eCellType.TextBox, false, true, false, 60));
            DisplayData.Add(new tDisplayData(COffset_Language.PhaseAngle, new Version(1, 2), new String[0]
                                            , tDisplayData.eCellType.TextBox, false, false, false, 60));
            DisplayData.Add(new tDisplayData(COffset_Language.LatheTAngleBottom, new Version(1, 2), new[] { "(", "TOOLANGLE" }
                                            , tDisplayData.eCellType.TextBox, false, false, false, 60));
            DisplayData[ColIdx_LatheTAngleBottom].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];
            // Column 18 label: the lathe thickness heading with mill/lathe correction, the shank
            // heading with any "!" removed otherwise.
            if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
            {
                DisplayData.Add(new tDisplayData(COffset_Language.LatheTThink, new Version(1, 2), new String[0]
                                                , tDisplayData.eCellType.TextBox, false, true, false, 60));
            }
            else
            {
                DisplayData.Add(new tDisplayData(COffset_Language.MillShank.Replace("!", ""), new Version(1, 2), new[] { "(", "TOOLSHANK" }
                                                , tDisplayData.eCellType.TextBox, false, true, false, 60));
            }
            // Column 19 label: extra value C for lathe, number of teeth for mill.
            if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
            {
                DisplayData.Add(new tDisplayData(COffset_Language.LatheTExtra + "C", new Version(1, 2), new String[0]
                                                , tDisplayData.eCellType.TextBox, false, true, false, 60));
            }
            else
            {
                DisplayData.Add(new tDisplayData(COffset_Language.MillNrTeeth, new Version(1, 2), new[] { "(", "TOOLEDGE" }
                                                , tDisplayData.eCellType.TextBox, false, true, false, 60));
            }
            // Column 20 is always added so the remark keeps index 21, but it is shown only with
            // mill/lathe correction.
            DisplayData.Add(new tDisplayData(COffset_Language.LatheTExtra + "D", new Version(1, 2), new String[0]
                                            , tDisplayData.eCellType.TextBox, false, true, false, 60));
            DisplayData[ColIdx_LatheExtraD].Visible = COffsetInterface.EnabledMillLatheCorr[ChannelIndex];

            // Marks the tool-type column as the image column for the base class.
            DisplayImageColumnIndex = ColIdx_ToolType;

            // Added last so it lands at ColIdx_Remark (21); it uses a fixed ID prefix "#_OFS" and
            // a width of 90.
            DisplayData.Add(new tDisplayData(COffset_Language.Comment, new Version(1, 1), new[] { "(", "COMMENT" },
                               tDisplayData.eCellType.TextBox, true, 90, tDisplayData.eIDPrefixType.Fixed, "#_OFS"));

            TableName = COffset_Language.Tool_offset_Mill_table;
            UndoTextEdit = COffset_Language.Undo_ToffMillEdit;
            MenuName = "Mill Tools";

            // Default export order different from display order:
            ColOrderForExport = new Int32[DisplayData.Count];
            // Slot i holds the display column exported in position i, giving L, X, Y, R and r
            // (geometry then wear each), Q, remark, tool type, subtype, direction, cut length,
            // width, tool width, phase angle, bottom angle, extra C and extra D. The 22 entries
            // form a permutation of 0–21; a column added without its own slot here would leave
            // that slot at 0, the L geometry index.
            ColOrderForExport[0] = ColIdx_LGeom;
            ColOrderForExport[1] = ColIdx_LWear;
            ColOrderForExport[2] = ColIdx_XGeom;
            ColOrderForExport[3] = ColIdx_XWear;
            ColOrderForExport[4] = ColIdx_YGeom;
            ColOrderForExport[5] = ColIdx_YWear;
            ColOrderForExport[6] = ColIdx_RGeom;
            ColOrderForExport[7] = ColIdx_RWear;
            ColOrderForExport[8] = ColIdx_rCornGeom;
            ColOrderForExport[9] = ColIdx_rCornWear;
            ColOrderForExport[ColIdx_QVal] = ColIdx_QVal;
            ColOrderForExport[ColIdx_LatheDir] = ColIdx_Remark;             // Change place with Remark
            ColOrderForExport[ColIdx_ToolType] = ColIdx_ToolType;
            ColOrderForExport[ColIdx_LatheSubType] = ColIdx_LatheSubType;
            ColOrderForExport[ColIdx_LatheTWidth] = ColIdx_LatheDir;        // Change place with Dir
            ColOrderForExport[ColIdx_MillCutLength] = ColIdx_MillCutLength;
            ColOrderForExport[ColIdx_PhaseAngle] = ColIdx_LatheTWidth;      // Change place with TypeWidth
            ColOrderForExport[ColIdx_LatheTAngleBottom] = ColIdx_ToolWidth;
            ColOrderForExport[ColIdx_ToolWidth] = ColIdx_PhaseAngle;        // Change place with PhaseAngle
            ColOrderForExport[ColIdx_MillTeeht_LatheExtraC] = ColIdx_LatheTAngleBottom;
            ColOrderForExport[ColIdx_LatheExtraD] = ColIdx_MillTeeht_LatheExtraC;
            ColOrderForExport[ColIdx_Remark] = ColIdx_LatheExtraD;
        }

        /// <summary>
        /// Clears first so repeated calls do not duplicate entries, then registers parameters 1400,
        /// 1401 and 1416 for import/export; 1401 is the same parameter the constructors read into
        /// NoOfCommonOffsets.
        /// </summary>
        private void InitImpExParams()
        {
            ImpExParam.Clear();
            ImpExParam.Add(new tImpExParam("NoOfToolOffsets", true, false,    1400 /* Number of tool offsets */));
            ImpExParam.Add(new tImpExParam("CommonM",     true, true, false,  1401 /* Number of common offsets*/));
            ImpExParam.Add(new tImpExParam("PAR_TOL",     true, false, true,  1416, 2));
        }

        /// <summary>
        /// Public entry that passes false for iNoFormat to the protected overload.
        /// </summary>
        public override eOffsetResult GetFieldsValue(int iRelOffsetIndex, ref Object[] oData)
        {
            return GetFieldsValue(iRelOffsetIndex, ref oData, false);
        }
        /// <summary>
        /// Fills oData, which needs at least 22 entries, from up to four stores: the mill offset
        /// store gives L and R geometry and wear, then the comment is read, then the solid-tool
        /// store gives type, corner radius, cut length, edge count, phase angle and shank value.
        /// Any negative status returns at once as eOffsetResult, leaving oData partly filled.
        /// </summary>
        protected override eOffsetResult GetFieldsValue(Int32 iRelOffsetIndex, ref Object[] oData, Boolean iNoFormat)
        {
            String numFormat = DoubleFormatString;
            String comment = "";
            eToolSolidType type = default(eToolSolidType);
            Double geom = 0;
            Double wear = 0;
            Double diam = 0;
            Double diamWear = 0;
            byte qValNne = 0;

            Double ExtraData_R = diam * 2;
            Int32 ExtraData_No_FCs = 2;

            Double iGeomCorr = 0;
            Double iWearCorr = 0;
            Double tMillCutLength = 0;
            Double tPhaseAngle = 0;

            // read data from internal buffer:
            Int32 iRetVal = AlnoTo.Direct.Channel.ToolCompMill.GetAll(ChannelIndex, iRelOffsetIndex,
                                                                            ref geom, ref wear, ref diam, ref diamWear, ref qValNne);
            // Negative status codes pass straight through as eOffsetResult values.
            if (iRetVal < 0) { return (eOffsetResult)iRetVal; }
            iRetVal = AlnoTo.Direct.Channel.ToolCompMill.GetComment(ChannelIndex, iRelOffsetIndex, ref comment);
            if (iRetVal < 0) { return (eOffsetResult)iRetVal; }
            iRetVal = AlnoTo.Direct.Channel.ToolSolid.GetAllData(ChannelIndex, iRelOffsetIndex,
                                                                    ref type, ref iGeomCorr, ref tMillCutLength, ref ExtraData_No_FCs, ref tPhaseAngle, ref iWearCorr, ref ExtraData_R);
            if (iRetVal < 0) { return (eOffsetResult)iRetVal; }

            // Column 6 visibility mirrors EnabledMillLatheCorr for the channel; it selects between
            // reading the turn and lathe-solid data and showing the mill shank and edge count.
            if (DisplayData[6].Visible)
            {   // add extra mill/lathe Data:
                // read data from internal buffer:
                eToolSolidType iToolType = default(eToolSolidType);
                Double xlvlGeom = 0;
                Double xlvlWear = 0;
                Double xwvrGeom = 0;
                Double xwvrWear = 0;
                Double tQcode = 0;
                Double tXExtraData1 = 0;
                Double tXExtraData2 = 0;
                Double tXPhaseAngle = 0;
                byte tXwvrWidth = 0;

                // X and Y geometry and wear come from the turn store; the Q cell shows the byte
                // tXwvrWidth converted to int.
                iRetVal = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataFirst(ChannelIndex, iRelOffsetIndex, ref xlvlGeom, ref xlvlWear, ref xwvrGeom, ref xwvrWear,
                                            ref tQcode, ref tXExtraData1, ref tXExtraData2, ref tXPhaseAngle, ref tXwvrWidth);
                if (iRetVal < 0) { return (eOffsetResult)iRetVal; }
                oData[6] = (AlnoTo.NCdouble)xlvlGeom;
                oData[7] = (AlnoTo.NCdouble)xlvlWear;
                oData[8] = (AlnoTo.NCdouble)xwvrGeom;
                oData[9] = (AlnoTo.NCdouble)xwvrWear;
                oData[ColIdx_QVal] = (int)tXwvrWidth;

                eSolidToolDir tXSolidToolOrientation = default(eSolidToolDir);
                Int32 tXSolidToolCodeNo = 0;
                Double tXSolidToolShank = 0;
                Double tXSolidToolTool_R = 0;
                Double tXSolidToolTool_A = 0;
                Double tXSolidToolWidth = 0;
                Double tTurnAngleTop = 0;
                Double tXSolidToolExtraC = 0;
                Double tTurnThink = 0;
                Double tTurnAngleBottom = 0;

                // A second read from the lathe-solid store supplies direction, subtype number and
                // the dimensional lathe columns.
                iRetVal = AlnoTo.Direct.Channel.ToolSolidLathe.GetAllData(ChannelIndex, iRelOffsetIndex, ref iToolType, ref tXSolidToolOrientation, ref tXSolidToolCodeNo, ref tXSolidToolShank, ref tXSolidToolTool_R,
                                                                            ref tXSolidToolTool_A, ref tXSolidToolWidth, ref tTurnAngleTop, ref tXSolidToolExtraC, ref tTurnThink, ref tTurnAngleBottom);
                if (iRetVal < 0) { return (eOffsetResult)iRetVal; }

                oData[ColIdx_LatheDir] = tXSolidToolOrientation;
                oData[ColIdx_LatheSubType] = tXSolidToolCodeNo;
                oData[ColIdx_LatheTWidth] = (AlnoTo.NCdouble)tXSolidToolWidth;
                oData[ColIdx_LatheTAngleBottom] = (AlnoTo.NCdouble)tTurnAngleBottom;
                oData[ColIdx_MillTeeht_LatheExtraC] = (AlnoTo.NCdouble)tXSolidToolExtraC;
                // Column 18 takes the lathe shank value here and column 20 the thickness value.
                oData[ColIdx_ToolWidth] = (AlnoTo.NCdouble)tXSolidToolShank;
                oData[ColIdx_LatheExtraD] = (AlnoTo.NCdouble)tTurnThink;
            }
            else
            {
                // Mill-only channel: column 18 shows ExtraData_R and column 19 the edge count,
                // while columns 6–11, 13, 14, 17 and 20 are not written and keep whatever the
                // caller's array held.
                oData[ColIdx_ToolWidth] = (AlnoTo.NCdouble)ExtraData_R;
                oData[ColIdx_MillTeeht_LatheExtraC] = (AlnoTo.NCdouble)ExtraData_No_FCs;
            }
            // Columns common to both modes are written after the mode-specific ones.
            oData[ColIdx_LGeom] = (AlnoTo.NCdouble)geom;
            oData[ColIdx_LWear] = (AlnoTo.NCdouble)wear;
            oData[ColIdx_RGeom] = (AlnoTo.NCdouble)diam;
            oData[ColIdx_RWear] = (AlnoTo.NCdouble)diamWear;
            oData[ColIdx_rCornGeom] = (AlnoTo.NCdouble)iGeomCorr;
            oData[ColIdx_rCornWear] = (AlnoTo.NCdouble)iWearCorr;
            oData[ColIdx_ToolType] = type;
            oData[ColIdx_MillCutLength] = (AlnoTo.NCdouble)tMillCutLength;
            oData[ColIdx_PhaseAngle] = (AlnoTo.NCdouble)tPhaseAngle;
            oData[ColIdx_Remark] = comment;

            // The base call runs once every cell is set and receives iNoFormat; its result is
            // discarded, and the last store status, here non-negative, is returned.
            base.GetFieldsValue(iRelOffsetIndex, ref oData, iNoFormat);
            return (eOffsetResult)iRetVal;
        }
    
        /// <summary>
        /// Writes one cell: it checks the index and PLC access, then reads the whole row to get the
        /// current value and computes the new value for numeric cells. The value goes to the store
        /// that owns the column, and undo data records old and new values. Columns without a case,
        /// and columns 18–19 on a mill/lathe channel, return the initial -99 cast to eOffsetResult.
        /// </summary>
        public override eOffsetResult SetFieldValue(Int32 iRelOffsetIndex, Int32 iFieldIndex, Object iNewValue,
                                                   eSetFiledCaller iCallerUndo = eSetFiledCaller.Normal, String iUndoDetails = null)
        {
            if ((iFieldIndex < 0) || (iFieldIndex >= DisplayData.Count))
            {
                return eOffsetResult.FieldIndexOutOfRange;
            }
            if (!CheckAccessPLC(iFieldIndex))
            {
                return eOffsetResult.ModifyDisallowedByPLC;
            }
            // read all values:
            Object[] oExCurVal_all = new Object[DisplayData.Count];
            // The row is read with iNoFormat true so iExistingVal holds the raw value that
            // CalcNewValue and the undo record need; any read failure ends the edit.
            eOffsetResult eRetVal_all = GetFieldsValue(iRelOffsetIndex, ref oExCurVal_all, true);
            if (eRetVal_all != eOffsetResult.Success)
            {
                return eRetVal_all;
            }
            Object iExistingVal = oExCurVal_all[iFieldIndex];
            // write:
            Double iCorrVal = 0;
            Double iCalcResult = 0;
            String iPresVal = null;
            // Only non-remark, non-combo columns take the numeric path; combo and remark columns
            // keep iCalcResult at 0 and iPresVal null and convert iNewValue themselves in the
            // switch.
            if ((iFieldIndex != ColIdx_Remark)
                && (DisplayData[iFieldIndex].UIType != tDisplayData.eCellType.ComboBox))
            {
                // Numerical values
                String tNewStr = iNewValue.ToString();
                // An empty input is reported as ValueChangeIsTooSmall rather than taken as zero.
                if (tNewStr == "")
                { return eOffsetResult.ValueChangeIsTooSmall; }
                // CalcNewValue derives iCalcResult from the current value and the typed text and
                // may replace tNewStr with the text to present; a null tNewStr leaves iPresVal
                // null.
                eOffsetResult tRetVal = CalcNewValue(iFieldIndex, iExistingVal, ref tNewStr, out iCalcResult);
                if (tRetVal != eOffsetResult.Success)
                { return tRetVal; }
                iCorrVal = (Double)AlnoTo.NCdouble.FromObject(iExistingVal);    // actual value (cast to real double(type) can be rounded! use NCdouble)
                if (tNewStr != null)
                { iPresVal = tNewStr; } // presented value (formated)
            }

            // -99 remains the result for any field index without a case below.
            Int32 iRetVal = -99;
            switch (iFieldIndex)
            {
                // Mill L and R go through COffsetInterface indexers, which return no status, so
                // success is set explicitly.
                case ColIdx_LGeom:
                    COffsetInterface.ToolOffsetMill.LGeom[ChannelIndex, iRelOffsetIndex] = iCalcResult;
                    iRetVal = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.MillLGeom, iRelOffsetIndex, iCorrVal, iCalcResult,
                                     DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    break;
                case ColIdx_LWear:
                    COffsetInterface.ToolOffsetMill.LWear[ChannelIndex, iRelOffsetIndex] = iCalcResult;
                    iRetVal = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.MillLWear, iRelOffsetIndex, iCorrVal, iCalcResult,
                                     DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    break;
                case ColIdx_RGeom:
                    COffsetInterface.ToolOffsetMill.RGeom[ChannelIndex, iRelOffsetIndex] = iCalcResult;
                    iRetVal = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.MillRGeom, iRelOffsetIndex, iCorrVal, iCalcResult,
                                     DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    break;
                case ColIdx_RWear:
                    COffsetInterface.ToolOffsetMill.RWear[ChannelIndex, iRelOffsetIndex] = iCalcResult;
                    iRetVal = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.MillRWear, iRelOffsetIndex, iCorrVal, iCalcResult,
                                     DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    break;
                case ColIdx_rCornGeom:
                    iRetVal = AlnoTo.Direct.Channel.ToolSolid.SetToolSolidMill_NoseRad(ChannelIndex, iRelOffsetIndex, iCalcResult);
                    // The undo record is created whatever status the setter returned.
                    GenerateUndoData(iCallerUndo, COffset.UndoType.MillCornerRgeo, iRelOffsetIndex, iCorrVal, iCalcResult,
                                     DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    break;
                case ColIdx_rCornWear:
                    iRetVal = AlnoTo.Direct.Channel.ToolSolid.SetNoseRadWear(ChannelIndex, iRelOffsetIndex, iCalcResult);
                    GenerateUndoData(iCallerUndo, COffset.UndoType.MillCornerRwear, iRelOffsetIndex, iCorrVal, iCalcResult,
                                     DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    break;

                case ColIdx_XGeom:
                    // X and Y share the turn store indexer: the third index selects axis 0 for X
                    // or 1 for Y, and the undo record carries the same axis index.
                    COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, iRelOffsetIndex, 0, true] = iCalcResult;
                    iRetVal = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIGeom, 0, iRelOffsetIndex, iCorrVal, iCalcResult,
                                     DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    break;
                case ColIdx_XWear:
                    COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, iRelOffsetIndex, 0, true] = iCalcResult;
                    iRetVal = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIWear, 0, iRelOffsetIndex, iCorrVal, iCalcResult,
                                     DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    break;
                case ColIdx_YGeom:
                    COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, iRelOffsetIndex, 1, true] = iCalcResult;
                    iRetVal = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIGeom, 1, iRelOffsetIndex, iCorrVal, iCalcResult,
                                     DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    break;
                case ColIdx_YWear:
                    COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, iRelOffsetIndex, 1, true] = iCalcResult;
                    iRetVal = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIWear, 1, iRelOffsetIndex, iCorrVal, iCalcResult,
                                     DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    break;
                case ColIdx_QVal:
                    // Q converts the raw values straight to byte instead of using iCalcResult;
                    // Convert.ToByte throws OverflowException for values outside 0–255 rather than
                    // returning a status.
                    byte oldQ = Convert.ToByte(iExistingVal);
                    byte newQ = Convert.ToByte(iNewValue);
                    iRetVal = AlnoTo.Direct.Channel.ToolCompTurn.SetQValue(ChannelIndex, iRelOffsetIndex, newQ);
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIQ, iRelOffsetIndex, oldQ, newQ,
                                     DisplayData[iFieldIndex].Name, null, iUndoDetails);
                    break;
                case ColIdx_ToolType:
                    // Enum cells are converted through Int32 so boxed enums and numbers both work;
                    // the undo record stores them as double.
                    eToolSolidType oldType = (eToolSolidType)(Convert.ToInt32(iExistingVal));
                    eToolSolidType newType = (eToolSolidType)(Convert.ToInt32(iNewValue));
                    iRetVal = AlnoTo.Direct.Channel.ToolSolid.SetToolSolidMill_Type(ChannelIndex, iRelOffsetIndex, newType);
                    GenerateUndoData(iCallerUndo, COffset.UndoType.MillType, iRelOffsetIndex, (double)oldType, (double)newType,
                                     DisplayData[iFieldIndex].Name, null, iUndoDetails);
                    break;
                case ColIdx_LatheDir:
                    eSolidToolDir oldDir = (eSolidToolDir)(Convert.ToInt32(iExistingVal));
                    eSolidToolDir newDir = (eSolidToolDir)(Convert.ToInt32(iNewValue));
                    iRetVal = AlnoTo.Direct.Channel.ToolSolidLathe.SetToolDir(ChannelIndex, iRelOffsetIndex, newDir);
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnTDir, iRelOffsetIndex, (double)oldDir, (double)newDir,
                                     DisplayData[iFieldIndex].Name, null, iUndoDetails);
                    break;
                case ColIdx_MillCutLength:
                    iRetVal = AlnoTo.Direct.Channel.ToolSolid.SetCutLength(ChannelIndex, iRelOffsetIndex, iCalcResult);
                    GenerateUndoData(iCallerUndo, COffset.UndoType.MillCutLength, iRelOffsetIndex, iCorrVal, iCalcResult,
                                     DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    break;
                case ColIdx_PhaseAngle:
                    iRetVal = AlnoTo.Direct.Channel.ToolSolid.SetDrillAngle(ChannelIndex, iRelOffsetIndex, iCalcResult);
                    GenerateUndoData(iCallerUndo, COffset.UndoType.MillAngle, iRelOffsetIndex, iCorrVal, iCalcResult,
                                     DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    break;
                case ColIdx_ToolWidth:
                    // Shank diameter is written only on a mill-only channel; with mill/lathe
                    // correction this column shows lathe data, nothing is written and -99 is
                    // returned.
                    if (!(DisplayData[6].Visible))
                    {
                        iRetVal = AlnoTo.Direct.Channel.ToolSolid.SetShankDiam(ChannelIndex, iRelOffsetIndex, iCalcResult);
                        GenerateUndoData(iCallerUndo, COffset.UndoType.MillShankDia, iRelOffsetIndex, iCorrVal, iCalcResult,
                                         DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    }
                    break;
                case ColIdx_MillTeeht_LatheExtraC:
                    if (!(DisplayData[6].Visible))
                    {
                        // The edge count is truncated toward zero, so 3.7 is written as 3 while
                        // the undo record still holds 3.7.
                        iRetVal = AlnoTo.Direct.Channel.ToolSolid.SetNumbOfCuttingEdges(ChannelIndex, iRelOffsetIndex, (int)(iCalcResult));
                        GenerateUndoData(iCallerUndo, COffset.UndoType.MillCutEdge, iRelOffsetIndex, iCorrVal, iCalcResult,
                                         DisplayData[iFieldIndex].Name, iPresVal, iUndoDetails);
                    }
                    break;
                case ColIdx_Remark:
                    // The comment uses the string overload of GenerateUndoData, so iExistingVal
                    // must be a string or null for the cast.
                    iRetVal = AlnoTo.Direct.Channel.ToolCompMill.SetComment(ChannelIndex, iRelOffsetIndex, Convert.ToString(iNewValue));
                    GenerateUndoData(iCallerUndo, iRelOffsetIndex, (String)iExistingVal, Convert.ToString(iNewValue), iUndoDetails);
                    break;
            }
            // eRetVal is int -> simple typecast enough to convert OK-status
            return (eOffsetResult)iRetVal;
        }

        /// <summary>
        /// Converts import text for one column into the type GetFieldsValue places in that cell, or
        /// null when the text does not fit; LatheSubType, LatheTWidth, LatheTAngleBottom and
        /// LatheExtraD have no case and fall to default.
        /// </summary>
        public override Object TryPasre(Int32 iFieldIndex, String iString)
        {
            switch (iFieldIndex)
            {
                case ColIdx_LGeom:
                case ColIdx_LWear:
                case ColIdx_RGeom:
                case ColIdx_RWear:
                case ColIdx_rCornGeom:
                case ColIdx_rCornWear:
                case ColIdx_XGeom:
                case ColIdx_XWear:
                case ColIdx_YGeom:
                case ColIdx_YWear:
                case ColIdx_MillCutLength:
                case ColIdx_PhaseAngle:
                case ColIdx_ToolWidth:
                case ColIdx_MillTeeht_LatheExtraC:
                    // Numeric columns rely on the explicit string conversion of NCdouble; its
                    // handling of invalid text lies in that type.
                    AlnoTo.NCdouble tTest = (AlnoTo.NCdouble)iString;
                    return tTest;

                case ColIdx_QVal:
                    byte tbyte = 0;
                    AlnoTo.NCdouble tNCDouble = 0;
                    // "7" parses directly to 7; "7.0" fails byte parsing, becomes NCdouble 7.0
                    // with no fraction and returns 7; "7.5" leaves remainder 0.5 and yields null.
                    if (byte.TryParse(iString, out tbyte))         // valid byte ??
                    {
                        return tbyte;
                    }
                    // is any number:
                    tNCDouble = (AlnoTo.NCdouble)iString;
                    if ((tNCDouble % 1) == 0)
                    {
                        return (byte)tNCDouble;     // any number, if not decimal
                    }
                    return null;

                case ColIdx_ToolType:
                    Int32 tInt = 0;
                    eToolSolidType tEnum = default(eToolSolidType);
                    // A numeric string is cast without checking that the value is a defined
                    // member, so "99" yields eToolSolidType 99.
                    if (Int32.TryParse(iString, out tInt))         // valid int ?
                    {
                        return (eToolSolidType)(tInt);
                    }
                    // Otherwise a member name is accepted; this Enum.TryParse overload matches
                    // names case-sensitively.
                    if (Enum.TryParse<eToolSolidType>(iString, out tEnum))    // any valid name represented in enum ?
                    {
                        return tEnum;
                    }
                    return null;                                        // no compatible value !
                case ColIdx_LatheDir:

                    Int32 tInt2 = 0;
                    eSolidToolDir tEnum2 = default(eSolidToolDir);
                    // Same two-step parse as the tool type, for the lathe direction enum.
                    if (Int32.TryParse(iString, out tInt2))         // valid int ?
                    {
                        return (eSolidToolDir)(tInt2);
                    }
                    if (Enum.TryParse<eSolidToolDir>(iString, out tEnum2))    // any valid name represented in enum ?
                    {
                        return tEnum2;
                    }
                    return null;                                        // no compatible value !

                case ColIdx_Remark:
                    return iString;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Passes false to SetToolOffset_ImportStartStop for the mill offset and mill solid tables,
        /// and for the turn offset and turn solid tables when the channel has mill/lathe
        /// correction. &amp;= on bool does not short-circuit, so every call runs even after one
        /// fails, and the result is true only if all returned true.
        /// </summary>
        protected override Boolean EnterImportMode()
        {
            Boolean tRet = AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_MILLOFF, false) ;
            tRet &= AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_MILLSOLIDOFF, false);

            if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
            {
                tRet &= AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNOFF, false);
                tRet &= AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNSOLIDOFF, false);
            }
            return tRet;
        }
        /// <summary>
        /// Mirrors EnterImportMode on the same tables with true; both read EnabledMillLatheCorr
        /// directly, not column visibility, and must keep the same condition so every table started
        /// is also stopped.
        /// </summary>
        protected override Boolean ExitImportMode()
        {
            Boolean tRet = AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_MILLOFF, true);
            tRet &= AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_MILLSOLIDOFF, true);

            if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
            {
                tRet &= AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNOFF, true);
                tRet &= AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNSOLIDOFF, true);
            }
            return tRet;
        }
    }
}
