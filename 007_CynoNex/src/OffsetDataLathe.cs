/*
 * Presents the lathe tool offset table of one channel as a grid of 20 columns and moves values
 * between that grid and the controller. The constructor reads the common-offset count and builds
 * the column list, whose order must match the ColIdx constants because those constants index both
 * DisplayData and every row buffer. Reads go through the protected GetFieldsValue, which gathers
 * one offset row from the turning compensation, solid and lathe solid interfaces into an object
 * array; GetFieldValue and SetFieldValue both build on it. SetFieldValue checks the field, reads
 * the old row unformatted, converts the new value, writes it through the matching setter and
 * records undo data. TryPasre turns text into the object type each column holds, and the import
 * mode pair brackets imports on the three lathe tables.
 */
using System;
using AlnoTo;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.Parameters;
using System.Windows.Forms;
using CalraDor;

namespace CynoNex
{
    public class OffsetDataLathe : OffsetDataBase
    {
        #region Resources
        /// <summary>
        /// Each constant is both a column's position in DisplayData, fixed by the order of the Add
        /// calls in InitDisplayColumns, and its slot in the row arrays filled by GetFieldsValue.
        /// Inserting a column means shifting every later constant, the Add order and the export map
        /// together.
        /// </summary>
        private const int ColIdx_XGeom          = 0;
        private const int ColIdx_XWear          = 1;
        private const int ColIdx_ZGeom          = 2;
        private const int ColIdx_ZWear          = 3;
        private const int ColIdx_YGeom          = 4;
        private const int ColIdx_YWear          = 5;
        private const int ColIdx_RGeom          = 6;
        private const int ColIdx_RWear          = 7;
        private const int ColIdx_QVal           = 8;
        private const int ColIdx_LatheDir       = 9;
        private const int ColIdx_ToolType       = 10;
        private const int ColIdx_LatheSubType   = 11;
        private const int ColIdx_LatheTWidth    = 12;
        private const int ColIdx_MillCutLength  = 13;
        private const int ColIdx_PhaseAngle     = 14;
        /// <summary>
        /// Despite its name, this column is written in SetFieldValue through SetLengthExtraE with
        /// the TurnTExtraE undo type.
        /// </summary>
        private const int ColIdx_LatheTAngleBottom = 15;
        private const int ColIdx_LatheThickness = 16;
        private const int ColIdx_LatheExtraC    = 17;
        private const int ColIdx_LatheExtraD    = 18;
        private const int ColIdx_Remark         = 19;
        #endregion

        #region File Header Methods
        /// <summary>
        /// Fixed version string for the table; the columns built in InitDisplayColumns carry their
        /// own Version values of 1.0 and 1.2.
        /// </summary>
        public override string TableVersion
        {
            get
            {
                return "1.1";
            }
        }
        #endregion

        public OffsetDataLathe(int iChannelIndex) : base(iChannelIndex)
        {
            long lCommonOffsets     = 0;
            TypeCode eReadTC        = TypeCode.Empty;
            // Reads machine parameter 1412 of this channel as a 64-bit value. A negative result
            // leaves NoOfCommonOffsets at whatever the base constructor set.
            int iResult = Params.GetInt64(1412u, (uint)iChannelIndex, Params.ePrmSrc.Machine, ref lCommonOffsets, ref eReadTC);
            if (iResult >= 0)
            {
                NoOfCommonOffsets = (int)lCommonOffsets;
            }

            // overwrite field names
            InitDisplayColumns();
            MsgNr = 123;
            MsgIdx = 4;
        }

        #region Display Columns
        /// <summary>
        /// Appends the 20 column descriptions in ColIdx order, then sets the image column, captions
        /// and export map. It adds to DisplayData without clearing it and is called only from the
        /// constructor.
        /// </summary>
        private void InitDisplayColumns()
        {
            int     iAxBaseIdx;
            string  sHeaderGeom;
            string  sHeaderWear;
            eDiamType DiamType;

            // A negative base index means the channel has no X axis. The geometry and wear columns
            // are still added, so every later index stays aligned, but they get an empty
            // identifier array, no diameter header and diameter type None.
            iAxBaseIdx = AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseX;
            sHeaderGeom = "ØX " + COffset_Language.geometry;
            sHeaderWear = "ØX " + COffset_Language.wear;
            DiamType = eDiamType.PhysAxisBased;

            if (iAxBaseIdx < 0)
            {
                sHeaderGeom = null;
                sHeaderWear = null;
                DiamType = eDiamType.None;

                // Wear columns pass true in the slot that geometry columns mark as not hidden.
                DisplayData.Add(new tDisplayData("X " + COffset_Language.geometry, new Version(1, 0), new string[0], sHeaderGeom, DiamType, iAxBaseIdx, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, false/*not hidden*/, 60));
                DisplayData.Add(new tDisplayData("X " + COffset_Language.wear, new Version(1, 0), new string[0], sHeaderWear, DiamType, iAxBaseIdx, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, true, 60));
            }
            else
            {
                DisplayData.Add(new tDisplayData("X " + COffset_Language.geometry, new Version(1, 0), "#_OFSXG", sHeaderGeom, DiamType, iAxBaseIdx, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, false/*not hidden*/, 60));
                DisplayData.Add(new tDisplayData("X " + COffset_Language.wear, new Version(1, 0), "#_OFSXW", sHeaderWear, DiamType, iAxBaseIdx, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, true, 60));
            }

            // Z is added before Y, so ColIdx_ZGeom is 2 and ColIdx_YGeom is 4. The SetFieldValue
            // sub-indices, however, are X 0, Y 1, Z 2.
            iAxBaseIdx = AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseZ;
            sHeaderGeom = "ØZ " + COffset_Language.geometry;
            sHeaderWear = "ØZ " + COffset_Language.wear;
            DiamType = eDiamType.PhysAxisBased;

            if (iAxBaseIdx < 0)
            {
                sHeaderGeom = null;
                sHeaderWear = null;
                DiamType = eDiamType.None;

                DisplayData.Add(new tDisplayData("Z " + COffset_Language.geometry, new Version(1, 0), new string[0], sHeaderGeom, DiamType, iAxBaseIdx, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, false/*not hidden*/, 60));
                DisplayData.Add(new tDisplayData("Z " + COffset_Language.wear, new Version(1, 0), new string[0], sHeaderWear, DiamType, iAxBaseIdx, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, true, 60));
            }
            else
            {
                DisplayData.Add(new tDisplayData("Z " + COffset_Language.geometry, new Version(1, 0), "#_OFSZG", sHeaderGeom, DiamType, iAxBaseIdx, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, false/*not hidden*/, 60));
                DisplayData.Add(new tDisplayData("Z " + COffset_Language.wear, new Version(1, 0), "#_OFSZW", sHeaderWear, DiamType, iAxBaseIdx, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, true, 60));
            }

            // Same missing-axis rule as for X: a negative Y base index gives columns with no
            // identifier and diameter type None.
            iAxBaseIdx = AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseY;
            sHeaderGeom = "ØY " + COffset_Language.geometry;
            sHeaderWear = "ØY " + COffset_Language.wear;
            DiamType = eDiamType.PhysAxisBased;

            if (iAxBaseIdx < 0)
            {
                sHeaderGeom = null;
                sHeaderWear = null;
                DiamType = eDiamType.None;

                DisplayData.Add(new tDisplayData("Y " + COffset_Language.geometry, new Version(1, 0), new string[0], sHeaderGeom, DiamType, iAxBaseIdx, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, false/*not hidden*/, 60));
                DisplayData.Add(new tDisplayData("Y " + COffset_Language.wear, new Version(1, 0), new string[0], sHeaderWear, DiamType, iAxBaseIdx, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, true, 60));
            }
            else
            {
                DisplayData.Add(new tDisplayData("Y " + COffset_Language.geometry, new Version(1, 0), "#_OFSYG", sHeaderGeom, DiamType, iAxBaseIdx, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, false/*not hidden*/, 60));
                DisplayData.Add(new tDisplayData("Y " + COffset_Language.wear, new Version(1, 0), "#_OFSYW", sHeaderWear, DiamType, iAxBaseIdx, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, true, 60));
            }

            // R has no axis base index, so these columns use the overload without a diameter
            // header or diameter type.
            DisplayData.Add(new tDisplayData("R " + COffset_Language.geometry, new Version(1, 0), "#_OFSRG", tDisplayData.eCellType.TextBox, false, true/*deactivated*/, false/*not hidden*/, 60));
            DisplayData.Add(new tDisplayData("R " + COffset_Language.wear, new Version(1, 0), "#_OFSRW", tDisplayData.eCellType.TextBox, false, true/*deactivated*/, true, 60));
            // The Q column takes its selectable values from ToolTypeResource.GetToolNoseValueQ for
            // this channel.
            DisplayData.Add(new tDisplayData(COffset_Language.Q_value, new Version(1, 0), "#_OFST", ToolTypeResource.GetToolNoseValueQ(ChannelIndex), 60));

            // segment tool
            DisplayData.Add(new tDisplayData(COffset_Language.LatheDir, new Version(1, 2), new string[]{"(","TOOLDIR"}, ToolTypeResource.GetTurnToolDir(), 60));
            // Tool type values come from ToolTypeResource.GetTurnTools; GetFieldsValue stores this
            // column as a ToolSolid.eToolSolidType.
            DisplayData.Add(new tDisplayData(COffset_Language.WindowPhaseNType, new Version(1, 2), new string[]{"(","TOOLTYPE"}, ToolTypeResource.GetTurnTools(), 60));
            DisplayData.Add(new tDisplayData(COffset_Language.LatheTypeSub, new Version(1, 2), new string[]{"(","TOOLSUBTYPE"}, tDisplayData.eCellType.TextBox, false, false/*not deactivated*/, false/*not hidden*/, 60));
            DisplayData.Add(new tDisplayData(COffset_Language.LatheTWidth, new Version(1, 2), new string[]{"(","TOOLCUTW"}, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, false/*not hidden*/, 60));
            DisplayData.Add(new tDisplayData(COffset_Language.MillCutLength, new Version(1, 2), new string[]{"(", "TOOLCUTL"}, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, false/*not hidden*/, 60));
            DisplayData.Add(new tDisplayData(COffset_Language.PhaseAngle, new Version(1, 2), new string[]{"(", "TOOLANGLE"}, tDisplayData.eCellType.TextBox, false, false/*not deactivated*/, false/*not hidden*/, 60));
            DisplayData.Add(new tDisplayData(COffset_Language.LatheTAngleBottom, new Version(1, 2), new string[]{"(", "TOOLANGLEB"}, tDisplayData.eCellType.TextBox, false, false/*not deactivated*/, false/*not hidden*/, 60));
            DisplayData.Add(new tDisplayData(COffset_Language.LatheTThink, new Version(1, 2), new string[]{"(", "TOOLTHICK"}, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, false/*not hidden*/, 60));
            DisplayData.Add(new tDisplayData(COffset_Language.LatheTExtra + "C", new Version(1, 2), new string[]{"(","TOOLEXTRAC"}, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, false/*not hidden*/, 60));
            DisplayData.Add(new tDisplayData(COffset_Language.LatheTExtra + "D", new Version(1, 2), new string[]{"(","TOOLEXTRAD"}, tDisplayData.eCellType.TextBox, false, true/*deactivated*/, false/*not hidden*/, 60));

            // Column 10, the tool type, is the one named as the image column.
            DisplayImageColumnIndex = ColIdx_ToolType;

            // The comment column is the only one added with the fixed identifier prefix overload
            // and a width of 90 instead of 60.
            DisplayData.Add(new tDisplayData(COffset_Language.Comment, new Version(1, 2), new string[]{"(","COMMENT"}, tDisplayData.eCellType.TextBox, true, 90, tDisplayData.eIDPrefixType.Fixed, "#_OFS"));

            this.TableName = COffset_Language.Tool_offset_Turn_tableA;
            this.UndoTextEdit = COffset_Language.Undo_ToffTurnIEdit;
            this.MenuName = "Lathe Tools";

            // The export map has one entry per column, indexed by field and holding that field's
            // export position; each value from 0 to 19 is used once. Fields 0 to 8 keep their
            // positions.
            ColOrderForExport = new int[DisplayData.Count];
            ColOrderForExport[ColIdx_XGeom] = 0;
            ColOrderForExport[ColIdx_XWear] = 1;
            ColOrderForExport[ColIdx_ZGeom] = 2;
            ColOrderForExport[ColIdx_ZWear] = 3;
            ColOrderForExport[ColIdx_YGeom] = 4;
            ColOrderForExport[ColIdx_YWear] = 5;
            ColOrderForExport[ColIdx_RGeom] = 6;
            ColOrderForExport[ColIdx_RWear] = 7;
            ColOrderForExport[ColIdx_QVal] = 8;
            // For example, direction (field 9) goes to position 19, while cutting width (field 12)
            // takes position 9. Bottom angle (field 15) takes 12, and the comment (field 19) takes
            // 18.
            ColOrderForExport[ColIdx_LatheDir] = 19;
            ColOrderForExport[ColIdx_ToolType] = 10;
            ColOrderForExport[ColIdx_LatheSubType] = 11;
            ColOrderForExport[ColIdx_LatheTWidth] = 9;
            ColOrderForExport[ColIdx_MillCutLength] = 13;
            ColOrderForExport[ColIdx_PhaseAngle] = 16;
            ColOrderForExport[ColIdx_LatheTAngleBottom] = 12;
            ColOrderForExport[ColIdx_LatheThickness] = 14;
            ColOrderForExport[ColIdx_LatheExtraC] = 15;
            ColOrderForExport[ColIdx_LatheExtraD] = 17;
            ColOrderForExport[ColIdx_Remark] = 18;
        }
        #endregion

        #region Get Data
        /// <summary>
        /// Reads the whole row into a fresh buffer and returns one slot of it, so iFieldIndex must
        /// lie from 0 to DisplayData.Count - 1. If the row read stops early, the chosen slot may
        /// still be null and the failure code is returned.
        /// </summary>
        public override OffsetDataBase.eOffsetResult GetFieldValue(int iRelOffsetIndex, int iFieldIndex, out object oData)
        {
            oData = null;
            object[] oData2 = new object[DisplayData.Count];

            eOffsetResult eResult = GetFieldsValue(iRelOffsetIndex, ref oData2);
            oData = oData2[iFieldIndex];
            return eResult;
        }

        /// <summary>
        /// Public entry point; it always asks for formatted values by passing false for iNoFormat.
        /// </summary>
        public override OffsetDataBase.eOffsetResult GetFieldsValue(int iRelOffsetIndex, ref object[] oData)
        {
            return GetFieldsValue(iRelOffsetIndex, ref oData, false);
        }

        /// <summary>
        /// Fills oData, which must hold at least 20 slots, from four reads in turn: offsets and Q,
        /// comment, solid data, then lathe solid data. A negative result from any read is returned
        /// at once as an eOffsetResult.
        /// </summary>
        protected override OffsetDataBase.eOffsetResult GetFieldsValue(int iRelOffsetIndex, ref object[] oData, bool iNoFormat)
        {
            string sFormatString = DoubleFormatString;
            String  sComment = "";
            ToolSolid.eToolSolidType    eToolType = new ToolSolid.eToolSolidType();
            double  dDiagOffsetGeomX    = 0;
            double  dDiagOffsetWearX    = 0;
            double  dDiagOffsetGeomZ    = 0;
            double  dDiagOffsetWearZ    = 0;
            double  dDiagOffsetGeomY    = 0;
            double  dDiagOffsetWearY    = 0;
            double  dRLengthGeom        = 0;
            double  dRLengthWear        = 0;
            byte    byQVal              = 0;

            // The argument order is X, Y, then Z (geometry before wear for each), while the
            // columns order them X, Z, Y. Keep this in mind when mapping the outputs below.
            int iResult = ToolCompTurn.GetAllDataFirst(ChannelIndex, iRelOffsetIndex, ref dDiagOffsetGeomX,
                ref dDiagOffsetWearX,
                ref dDiagOffsetGeomY,
                ref dDiagOffsetWearY,
                ref dDiagOffsetGeomZ,
                ref dDiagOffsetWearZ,
                ref dRLengthGeom,
                ref dRLengthWear,
                ref byQVal);
            if (iResult < 0)
            {
                return (eOffsetResult)iResult;
            }

            // The comment is read before any slot is written, so a failure here leaves oData
            // untouched.
            iResult = ToolCompTurn.GetComment(ChannelIndex, iRelOffsetIndex, ref sComment);
            if (iResult < 0)
            {
                return (eOffsetResult)iResult;
            }


            // read solid data
            Double dLTip     = 0;
            Double dLBot     = 0;
            Double dLFrame   = 0;
            Double dDiaTop   = 0;
            Double dDiaBot   = dRLengthGeom * 2; // not needed
            Int32 iDiaCount = 2;

            iResult = ToolSolid.GetAllData(ChannelIndex, iRelOffsetIndex,
                   ref eToolType,
                   ref dLTip,
                   ref dLFrame,
                   ref iDiaCount,
                   ref dDiaTop,
                   ref dLBot,
                   ref dDiaBot);
            // A failing solid read also returns before the buffer is touched. Only the later lathe
            // solid read can fail after slots 0 to 8 are filled.
            if (iResult < 0)
            {
                return (eOffsetResult)iResult;
            }


            // write to field buffer
            oData[ColIdx_XGeom] = (NCdouble)dDiagOffsetGeomX;
            oData[ColIdx_XWear] = (NCdouble)dDiagOffsetWearX;
            oData[ColIdx_ZGeom] = (NCdouble)dDiagOffsetGeomZ;
            oData[ColIdx_ZWear] = (NCdouble)dDiagOffsetWearZ;
            oData[ColIdx_YGeom] = (NCdouble)dDiagOffsetGeomY;
            oData[ColIdx_YWear] = (NCdouble)dDiagOffsetWearY;
            oData[ColIdx_RGeom] = (NCdouble)dRLengthGeom;
            oData[ColIdx_RWear] = (NCdouble)dRLengthWear;
            // Q is stored as a boxed int widened from the byte read; SetFieldValue converts it
            // back with Convert.ToByte.
            oData[ColIdx_QVal] = (int)byQVal;

            ToolSolid.eToolSolidType eTypeLathe = new ToolSolid.eToolSolidType();
            ToolSolidLathe.eSolidToolDir eTurnDir = new ToolSolidLathe.eSolidToolDir();
            int iConvSub = 0;
            double dConvAngle = 0;
            double dConvWidth = 0;
            double dExtraC = 0;
            double dExtraD = 0;
            double dConvT = 0;
            double dUnused = 0;
            double dConvAngleBottom = 0;
            double dMillCutLength = 0;
            iResult = ToolSolidLathe.GetAllData(ChannelIndex, iRelOffsetIndex, ref eTypeLathe, ref eTurnDir, ref iConvSub, ref dConvT, ref dUnused, ref dConvAngle, ref dConvWidth, ref dMillCutLength, ref dExtraC, ref dExtraD, ref dConvAngleBottom);
            // Reaching this return leaves slots 0 to 8 already holding new values while the lathe
            // slots and the comment keep what the caller passed in.
            if (iResult < 0)
            {
                return (eOffsetResult)iResult;
            }
            // Direction and tool type are stored boxed as their enum types, the same types
            // TryPasre returns for these columns.
            oData[ColIdx_LatheDir] = eTurnDir;
            oData[ColIdx_ToolType] = eTypeLathe;
            oData[ColIdx_LatheSubType] = iConvSub;
            oData[ColIdx_MillCutLength] = (NCdouble)dMillCutLength;
            oData[ColIdx_PhaseAngle] = (NCdouble)dConvAngle;
            oData[ColIdx_LatheTWidth] = (NCdouble)dConvWidth;
            oData[ColIdx_LatheTAngleBottom] = (NCdouble)dConvAngleBottom;
            oData[ColIdx_LatheThickness] = (NCdouble)dConvT;
            oData[ColIdx_LatheExtraC] = (NCdouble)dExtraC;
            oData[ColIdx_LatheExtraD] = (NCdouble)dExtraD;

            oData[ColIdx_Remark] = sComment;

            // The base call runs only after all 20 slots are filled; its result is ignored. The
            // method returns the code of the last lathe solid read.
            base.GetFieldsValue(iRelOffsetIndex, ref oData, iNoFormat);
            return (eOffsetResult)iResult;
        }
        #endregion

        #region Set Data
        /// <summary>
        /// Writes one field of one offset. It checks the range and PLC access first, then reads the
        /// old row and converts the new value. It then dispatches on the field index to the
        /// matching setter and records undo data with old and new values.
        /// </summary>
        public override OffsetDataBase.eOffsetResult SetFieldValue(int iRelOffsetIndex, int       iFieldIndex, object      iNewValue,
                                                                   eSetFiledCaller     iCallerUndo        = eSetFiledCaller.Normal,
                                                                   string              iUndoDetails       = null)
        {
            // This range check runs before any buffer is indexed, so out-of-range fields never
            // reach the controller.
            if ((iFieldIndex < 0) || (iFieldIndex >= DisplayData.Count))
            {
                return eOffsetResult.FieldIndexOutOfRange;
            }

            if (CheckAccessPLC(iFieldIndex) == false)
            {
                return eOffsetResult.ModifyDisallowedByPLC;
            }

            object[] oOldData = new object[DisplayData.Count];

            // get old values
            eOffsetResult eResult = GetFieldsValue(iRelOffsetIndex, ref oOldData, true);
            // The old row is read with iNoFormat true so that old values stay unformatted for
            // conversion and undo. Any read failure stops the write.
            if (eResult != eOffsetResult.Success)
            {
                return eResult;
            }
            object oOldValue = oOldData[iFieldIndex];

            double    dNewValue = 0;
            double    dOldValue = 0;
            string    sNewValue = null;
            // Comment and ComboBox columns skip numeric conversion. The Q, tool type, direction
            // and comment cases convert iNewValue themselves and do not use dNewValue.
            if ((iFieldIndex != ColIdx_Remark) && (DisplayData[iFieldIndex].UIType != OffsetDataBase.tDisplayData.eCellType.ComboBox)) // dynamic length
            {
                string tmpNewVal = iNewValue.ToString();

                // An empty string is rejected before CalcNewValue sees it.
                if (tmpNewVal == "")
                {
                    return eOffsetResult.ValueChangeIsTooSmall;
                }

                // CalcNewValue produces the number to write from the old value and the new text,
                // and may replace the text. A non-null replacement becomes the text passed to the
                // undo record.
                eResult = CalcNewValue(iFieldIndex, oOldValue, ref tmpNewVal, out dNewValue);
                if (eResult != eOffsetResult.Success)
                {
                    return eResult;
                }
                // The old value is turned into a double only for the undo record.
                dOldValue = (double)NCdouble.FromObject(oOldValue);

                if (tmpNewVal != null)
                {
                    sNewValue = tmpNewVal;
                }
            }

            // Stays -99 only when a case writes nothing. The thickness case does this while the X
            // geometry column is visible.
            int iResult = -99;

            switch (iFieldIndex)
            {
                case ColIdx_XGeom:
                    // The offset indexers return no result code, so success is set by hand. The
                    // sub-index is 0 for X here, and the wear case reuses ColIdx_XGeom for the
                    // same 0.
                    COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, iRelOffsetIndex, ColIdx_XGeom /*iSubIndex*/, true /* write though*/] = dNewValue;
                    iResult = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIGeom, 0 /*iSubIdx*/, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;

                case ColIdx_XWear:
                    COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, iRelOffsetIndex, ColIdx_XGeom /*iSubIndex*/, true /* write though*/] = dNewValue;
                    iResult = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIWear, 0 /*iSubIdx*/, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;

                case ColIdx_ZGeom:
                    // Z uses ColIdx_ZGeom, value 2, as the sub-index, both for the write and for
                    // the undo record.
                    COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, iRelOffsetIndex, ColIdx_ZGeom /*iSubIndex*/, true /* write though*/] = dNewValue;
                    iResult = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIGeom, ColIdx_ZGeom /*iSubIdx*/, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;

                case ColIdx_ZWear:
                    COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, iRelOffsetIndex, ColIdx_ZGeom /*iSubIndex*/, true /* write though*/] = dNewValue;
                    iResult = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIWear, ColIdx_ZGeom /*iSubIdx*/, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;

                case ColIdx_YGeom:
                    // Y uses sub-index 1 even though its column index is 4.
                    COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, iRelOffsetIndex, 1 /*iSubIndex*/, true /* write though*/] = dNewValue;
                    iResult = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIGeom, 1 /*iSubIdx*/, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;

                case ColIdx_YWear:
                    COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, iRelOffsetIndex, 1 /*iSubIndex*/, true /* write though*/] = dNewValue;
                    iResult = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIWear, 1 /*iSubIdx*/, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;

                case ColIdx_RGeom:
                    // The R indexers take no sub-index, and their undo overload takes none either.
                    COffsetInterface.ToolOffsetTurn.RGeom[ChannelIndex, iRelOffsetIndex, true /* write though*/] = dNewValue;
                    iResult = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIRGeom, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;

                case ColIdx_RWear:
                    COffsetInterface.ToolOffsetTurn.RWear[ChannelIndex, iRelOffsetIndex, true /* write though*/] = dNewValue;
                    iResult = 0;
                    GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIRWear, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;

                case ColIdx_QVal:
                    // Q is handled as a byte on both sides. The undo record gets old and new bytes
                    // and no text.
                    byte byQValOld = System.Convert.ToByte(oOldValue);
                    byte byQValNew = System.Convert.ToByte(iNewValue);

                    iResult = ToolCompTurn.SetQValue(ChannelIndex, iRelOffsetIndex, byQValNew);
                    base.GenerateUndoData(iCallerUndo, COffset.UndoType.TurnIQ, iRelOffsetIndex, byQValOld, byQValNew, DisplayData[iFieldIndex].Name, null, iUndoDetails);
                    break;

                case ColIdx_ToolType:
                    // Old and new tool types go through Convert.ToInt32 so that an int or an enum
                    // value both work. The undo record stores them as ints.
                    ToolSolid.eToolSolidType eTypeOld = (ToolSolid.eToolSolidType)System.Convert.ToInt32(oOldValue);
                    ToolSolid.eToolSolidType eTypeNew = (ToolSolid.eToolSolidType)System.Convert.ToInt32(iNewValue);
                    iResult = ToolSolidLathe.SetToolSolidLathe_Type(ChannelIndex, iRelOffsetIndex, eTypeNew);
                    base.GenerateUndoData(iCallerUndo, COffset.UndoType.TurnTType, iRelOffsetIndex, (int)eTypeOld, (int)eTypeNew, DisplayData[iFieldIndex].Name, null, iUndoDetails);
                    break;

                case ColIdx_LatheDir:
                    ToolSolidLathe.eSolidToolDir eTurnDirOld = (ToolSolidLathe.eSolidToolDir)System.Convert.ToInt32(oOldValue);
                    ToolSolidLathe.eSolidToolDir eTurnDirNew = (ToolSolidLathe.eSolidToolDir)System.Convert.ToInt32(iNewValue);
                    iResult = ToolSolidLathe.SetToolDir(ChannelIndex, iRelOffsetIndex, eTurnDirNew);
                    base.GenerateUndoData(iCallerUndo, COffset.UndoType.TurnTDir, iRelOffsetIndex, (int)eTurnDirOld, (int)eTurnDirNew, DisplayData[iFieldIndex].Name, null, iUndoDetails);
                    break;

                case ColIdx_MillCutLength:
                        // In this and the following solid cases, undo data is generated after the
                        // setter call whatever code the setter returned.
                        iResult = ToolSolidLathe.SetCutLength(ChannelIndex, iRelOffsetIndex, dNewValue);
                        base.GenerateUndoData(iCallerUndo, COffset.UndoType.TurnTCLength, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;

                case ColIdx_PhaseAngle:
                        iResult = ToolSolidLathe.SetFormAngle(ChannelIndex, iRelOffsetIndex, dNewValue);
                        base.GenerateUndoData(iCallerUndo, COffset.UndoType.TurnTAngle, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;

                case ColIdx_LatheSubType:
                        // The double is rounded half up before the integer cast, for example 2.6 +
                        // 0.5 = 3.1 gives 3 and 2.4 + 0.5 = 2.9 gives 2. The cast truncates toward
                        // zero, so -1.4 + 0.5 = -0.9 gives 0.
                        iResult = ToolSolidLathe.SetToolTypeSub(ChannelIndex, iRelOffsetIndex, (Int32)(dNewValue + 0.5));
                        base.GenerateUndoData(iCallerUndo, COffset.UndoType.TurnTTypeSub, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;

                case ColIdx_LatheTWidth:
                        iResult = ToolSolidLathe.SetCutWidth(ChannelIndex, iRelOffsetIndex, dNewValue);
                        base.GenerateUndoData(iCallerUndo, COffset.UndoType.TurnTCWidth, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;

                case ColIdx_LatheThickness:
                        // Thickness is written as the shank diameter, and only while the X
                        // geometry column is not visible. Otherwise nothing is written and -99 is
                        // returned.
                        if (!DisplayData[ColIdx_XGeom].Visible)
                        {
                            iResult = ToolSolid.SetShankDiam(ChannelIndex, iRelOffsetIndex, dNewValue);
                            base.GenerateUndoData(iCallerUndo, COffset.UndoType.MillShankDia, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    }
                    break;
                case ColIdx_LatheExtraC:
                        iResult = ToolSolidLathe.SetLengthExtraC(ChannelIndex, iRelOffsetIndex, dNewValue);
                        base.GenerateUndoData(iCallerUndo, COffset.UndoType.TurnTExtraC, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;
                case ColIdx_LatheExtraD:
                        iResult = ToolSolidLathe.SetLengthExtraD(ChannelIndex, iRelOffsetIndex, dNewValue);
                        base.GenerateUndoData(iCallerUndo, COffset.UndoType.TurnTExtraD, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;
                case ColIdx_LatheTAngleBottom:
                        // The bottom angle column is stored through the extra length E setter.
                        iResult = ToolSolidLathe.SetLengthExtraE(ChannelIndex, iRelOffsetIndex, dNewValue);
                        base.GenerateUndoData(iCallerUndo, COffset.UndoType.TurnTExtraE, iRelOffsetIndex, dOldValue, dNewValue, DisplayData[iFieldIndex].Name, sNewValue, iUndoDetails);
                    break;
                case ColIdx_Remark:
                    // The comment uses the string overload of GenerateUndoData. The old value is
                    // cast to string, which is what GetFieldsValue stores in this slot.
                    iResult = ToolCompTurn.SetComment(ChannelIndex, iRelOffsetIndex, System.Convert.ToString(iNewValue));
                    GenerateUndoData(iCallerUndo, iRelOffsetIndex, (string)oOldValue, System.Convert.ToString(iNewValue), iUndoDetails);
                    break;
            }
            // Setter codes pass through unchanged, so a negative controller code becomes the
            // returned eOffsetResult.
            return (eOffsetResult)iResult;
        }

        #endregion

        #region MISC
        /// <summary>
        /// Turns text into the object type a column holds, for paste or import. It returns null
        /// when the text does not fit the column or the index lies outside 0 to 19, since every
        /// valid index has a case.
        /// </summary>
        public override object TryPasre(int iFieldIndex, string iString)
        {
            switch (iFieldIndex)
            {
                case ColIdx_Remark:
                    return iString;

                case ColIdx_XGeom:
                case ColIdx_XWear:
                case ColIdx_ZGeom:
                case ColIdx_ZWear:
                case ColIdx_YGeom:
                case ColIdx_YWear:
                case ColIdx_RGeom:
                case ColIdx_RWear:
                case ColIdx_LatheTWidth:
                case ColIdx_MillCutLength:
                case ColIdx_PhaseAngle:
                case ColIdx_LatheTAngleBottom:
                case ColIdx_LatheThickness:
                case ColIdx_LatheExtraC:
                case ColIdx_LatheExtraD:
                    // Every numeric column relies on the explicit NCdouble conversion from string.
                    // It does no check of its own here.
                    return (NCdouble)iString;
                    
                case ColIdx_QVal:
                    byte byCoefficientQ = 0;
                    NCdouble ncPosVal = (NCdouble)0.0;
                    // Plain integer text from 0 to 255 is accepted directly as a byte.
                    if (byte.TryParse(iString, out byCoefficientQ))
                    {
                        return byCoefficientQ;
                    }

                    // Text that byte.TryParse rejects, such as "4.0", goes through NCdouble. It is
                    // accepted only if it has no fractional part; "4.5" gives null.
                    ncPosVal = (NCdouble)iString;
                    if ((double)ncPosVal % 1 == 0)
                    {
                        return (byte)ncPosVal;
                    }
                    return null;

                case ColIdx_ToolType:               // tool type
                    int iTypeVal = 0;
                    ToolSolid.eToolSolidType eType = new ToolSolid.eToolSolidType();
                    // Any integer is cast to the enum, even one without a named member. Otherwise
                    // the text must match a member name.
                    if (int.TryParse(iString, out iTypeVal))
                    {
                        return ((ToolSolid.eToolSolidType)iTypeVal);
                    }
                    else if (Enum.TryParse<ToolSolid.eToolSolidType>(iString, out eType))
                    {
                        return (ToolSolid.eToolSolidType)eType;
                    }
                    return null;

                case ColIdx_LatheDir:       // turn dir
                    int iDirVal = 0;
                    ToolSolidLathe.eSolidToolDir eTurnDir = new ToolSolidLathe.eSolidToolDir();
                    // Same order as the tool type case: numeric text first, then a member name.
                    if (int.TryParse(iString, out iDirVal))
                    {
                        return ((ToolSolidLathe.eSolidToolDir)iDirVal);
                    }
                    else if (Enum.TryParse<ToolSolidLathe.eSolidToolDir>(iString, out eTurnDir))
                    {
                        return (ToolSolidLathe.eSolidToolDir)eTurnDir;
                    }
                    return null;

                case ColIdx_LatheSubType:               // tool secondary type, also double
                    int iSubVal = 0;
                    NCdouble ncSubPosVal = (NCdouble)0.0;
                    // Integer text returns a boxed int, while the NCdouble fallback returns a
                    // byte, so callers can receive either type for this column.
                    if (int.TryParse(iString, out iSubVal))
                    {
                        return iSubVal;
                    }

                    ncSubPosVal = (NCdouble)iString;
                    if ((double)ncSubPosVal % 1 == 0)
                    {
                        return (byte)ncSubPosVal;
                    }
                    return null;

                default:
                    return null;
            }
        }

        protected override Boolean EnterImportMode()
        {
            // The non-short-circuit & makes all three table calls run even if an earlier one
            // returns false. The result is true only if all three succeed.
            return Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNOFF, false) &
                   Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNSOLIDOFF, false) &
                   Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNHOLDEROFF, false);
        }

        protected override Boolean ExitImportMode()
        {
            // Passes true to end import on the same three tables that EnterImportMode started with
            // false. It uses the same & so that every table is released.
            return Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNOFF, true) &
                   Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNSOLIDOFF, true) &
                   Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNHOLDEROFF, true);
        }
        #endregion

    }
}
