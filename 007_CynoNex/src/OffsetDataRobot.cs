/*
 * Presents robot tool offsets for one channel as an eight-column table. Columns 0–2 are geometry
 * offsets, 3–5 are rotations, 6 is a solid tool type and 7 is a comment. The constructor reads
 * machine parameters to size the table and its grouping, builds the columns and import/export
 * parameter lists, and then creates a mill offset table as the secondary table. Reads fetch whole
 * rows from the channel's robot and solid-tool calls. Writes read the row first, so the old value
 * can go into undo data, then write one field. Import mode switches both mill tables together.
 */
using AlnoTo;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.Parameters;
using System;

namespace CynoNex
{
	public class OffsetDataRobot : OffsetDataBase
	{
		/// <summary>
		/// Column positions; they must match the order in which InitDisplayColumns adds entries to
		/// DisplayData.
		/// </summary>
		public const int ColIdx_XGeom = 0;

		public const int ColIdx_YGeom = 1;

		public const int ColIdx_ZGeom = 2;

		public const int ColIdx_AGeom = 3;

		public const int ColIdx_BGeom = 4;

		public const int ColIdx_CGeom = 5;

		public const int ColIdx_ToolType = 6;

		public const int ColIdx_Remark = 7;

		public override string TableVersion
		{
			get
			{
				return "1.2";
			}
		}

		public OffsetDataRobot(int iChannelIndex)
			: base(iChannelIndex)
		{
			int millToolCount = 0;
			int groupStart = 0;
			int iMax = 0;
			System.TypeCode iDataType = System.TypeCode.Empty;
			SecondaryTableDelimiter = "(---GRIPPER---)";
			ImportSecondaryFirst = true;
			long iData = 0L;
			int digitCount = 0;
			int groupCount = 0;
			if (Params.GetInt64(1417u, (uint)iChannelIndex, Params.ePrmSrc.Machine, ref iData, ref iDataType) >= 0)
			{
				millToolCount = (int)iData;
			}
			if (Params.GetInt64(1418u, (uint)iChannelIndex, Params.ePrmSrc.Machine, ref iData, ref iDataType) >= 0)
			{
				groupCount = (int)iData;
			}
			if (Params.GetInt64(1419u, (uint)iChannelIndex, Params.ePrmSrc.Machine, ref iData, ref iDataType) >= 0)
			{
				digitCount = (int)iData;
			}
			if (Params.GetInt64(1420u, (uint)iChannelIndex, Params.ePrmSrc.Machine, ref iData, ref iDataType) >= 0)
			{
				NoOfCommonOffsets = (int)iData;
			}
			// Grouping is set up only when both the group count and digit count are positive;
			// otherwise groupStart and iMax stay zero.
			if (groupCount > 0 && digitCount > 0)
			{
				// The group start is counted from the end of the base's correction range, e.g. 100
				// corrections and 10 groups give 90, and two digits give a multiplier of 100.
				groupStart = NumbOfCorrections - groupCount;
				if (digitCount > 0)
				{
					iMax = (int)Math.Pow(10.0, digitCount);
				}
			}
			// Robot rows start after the mill tools, so the count and the group start are shifted
			// by the mill tool count. For example, 100 corrections, 20 mill tools, 10 groups and 2
			// digits give 80 rows, first index 20, GroupStartIndex 70 and multiplier 100. Without
			// grouping, GroupStartIndex becomes -20.
			NumbOfCorrections -= millToolCount;
			FirstCorrectionIndex = millToolCount;
			GroupStartIndex = groupStart - millToolCount;
			GroupMultiplier = iMax;
			InitDisplayColumns();
			InitImpExParams();
			// This must come after FirstCorrectionIndex is set, because the mill table is built
			// with that index and a back-reference to this table.
			SecondaryOffsetData = new OffsetDataMill(iChannelIndex, FirstCorrectionIndex, this);
			MsgNr = 138;
			MsgIdx = 1;
		}

		private void InitDisplayColumns()
		{
			DisplayData.Clear();
			OffsetDataBase.tDisplayData.eCellType iUIType = OffsetDataBase.tDisplayData.eCellType.TextBox;
			// The six numeric columns carry version 1.0, while the tool type and comment columns
			// carry 1.2, the same as TableVersion.
			DisplayData.Add(new OffsetDataBase.tDisplayData("X", new System.Version(1, 0), "#_OFSX", iUIType, false, 80));
			DisplayData.Add(new OffsetDataBase.tDisplayData("Y", new System.Version(1, 0), "#_OFSY", iUIType, false, 80));
			DisplayData.Add(new OffsetDataBase.tDisplayData("Z", new System.Version(1, 0), "#_OFSZ", iUIType, false, 80));
			DisplayData.Add(new OffsetDataBase.tDisplayData("A", new System.Version(1, 0), "#_OFSA", iUIType, false, 80));
			DisplayData.Add(new OffsetDataBase.tDisplayData("B", new System.Version(1, 0), "#_OFSB", iUIType, false, 80));
			DisplayData.Add(new OffsetDataBase.tDisplayData("C", new System.Version(1, 0), "#_OFSC", iUIType, false, 80));
			DisplayData.Add(new OffsetDataBase.tDisplayData(COffset_Language.WindowPhaseNType, new System.Version(1, 2), new string[2] { "(", "TOOLTYPE" }, ToolTypeResource.GetRobotTools(), 75));
			// Marks the tool type column just added, which is ColIdx_ToolType, as the column shown
			// as an image.
			DisplayImageColumnIndex = 6;
			DisplayData.Add(new OffsetDataBase.tDisplayData(COffset_Language.Comment, new System.Version(1, 2), new string[2] { "(", "COMMENT" }, OffsetDataBase.tDisplayData.eCellType.TextBox, true, 90));
			TableName = COffset_Language.Tool_offset_Robot_table;
			UndoTextEdit = COffset_Language.Undo_ToffRobotEdit;
			MenuName = "Robot Tools";
		}

		private void InitImpExParams()
		{
			ImpExParam.Clear();
			// Parameters 1417–1420 read by the constructor are listed here with the same numbers,
			// together with 1400.
			ImpExParam.Add(new OffsetDataBase.tImpExParam("NoOfToolOffsets", true, false, true, 1400));
			ImpExParam.Add(new OffsetDataBase.tImpExParam("CommonR", true, true, false, 1420));
			ImpExParam.Add(new OffsetDataBase.tImpExParam("NoOfRobotToolGroups", true, false, true, 1418));
			ImpExParam.Add(new OffsetDataBase.tImpExParam("NoOfDigitsOfRobotOffsCode", true, false, true, 1419));
			ImpExParam.Add(new OffsetDataBase.tImpExParam("NoOfMillTools", true, false, true, 1417));
		}

		public override OffsetDataBase.eOffsetResult GetFieldValue(int iRelOffsetIndex, int iFieldIndex, out object oData)
		{
			oData = null;
			if (iFieldIndex < 0 || iFieldIndex >= DisplayData.Count)
			{
				return OffsetDataBase.eOffsetResult.FieldIndexOutOfRange;
			}
			int result = -99;
			// One GetAll call returns all six numeric values. Fields 0–2 index the geometry array,
			// and fields 3–5 index the rotation array after subtracting 3, so field 4 reads
			// rotation 1.
			if (iFieldIndex < 6)
			{
				double[] oGeoData = new double[3];
				double[] oRotData = new double[3];
				result = AlnoTo.Direct.Channel.ToolCompRobot.GetAll(ChannelIndex, iRelOffsetIndex, ref oGeoData, ref oRotData);
				if (iFieldIndex < 3)
				{
					oData = (NCdouble)oGeoData[iFieldIndex];
				}
				else if (iFieldIndex < 6)
				{
					oData = (NCdouble)oRotData[iFieldIndex - 3];
				}
			}
			else if (iFieldIndex == 6)
			{
				AlnoTo.Direct.Channel.ToolSolid.eToolSolidType oType = AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.NotDefined;
				result = AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_Type(ChannelIndex, iRelOffsetIndex, ref oType);
				oData = oType;
			}
			else
			{
				if (iFieldIndex != 7)
				{
					return (OffsetDataBase.eOffsetResult)result;
				}
				string comment = "";
				result = AlnoTo.Direct.Channel.ToolCompRobot.GetComment(ChannelIndex, iRelOffsetIndex, ref comment);
				oData = comment;
			}
			// The channel call's integer code is returned cast directly to eOffsetResult.
			return (OffsetDataBase.eOffsetResult)result;
		}

		public override OffsetDataBase.eOffsetResult GetFieldsValue(int iRelOffsetIndex, ref object[] oData)
		{
			return GetFieldsValue(iRelOffsetIndex, ref oData, iNoFormat: false);
		}

		protected override OffsetDataBase.eOffsetResult GetFieldsValue(int iRelOffsetIndex, ref object[] oData, bool iNoFormat)
		{
			double[] oGeoData = new double[3];
			double[] oRotData = new double[3];
			string comment = "";
			AlnoTo.Direct.Channel.ToolSolid.eToolSolidType oType = AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.NotDefined;
			// The three reads run in order and stop at the first negative code; oData is untouched
			// in that case.
			int result = AlnoTo.Direct.Channel.ToolCompRobot.GetAll(ChannelIndex, iRelOffsetIndex, ref oGeoData, ref oRotData);
			if (result < 0)
			{
				return (OffsetDataBase.eOffsetResult)result;
			}
			result = AlnoTo.Direct.Channel.ToolCompRobot.GetComment(ChannelIndex, iRelOffsetIndex, ref comment);
			if (result < 0)
			{
				return (OffsetDataBase.eOffsetResult)result;
			}
			result = AlnoTo.Direct.Channel.ToolSolid.GetToolSolidMill_Type(ChannelIndex, iRelOffsetIndex, ref oType);
			if (result < 0)
			{
				return (OffsetDataBase.eOffsetResult)result;
			}
			// oData must hold at least eight slots. The geometry and rotation values for each axis
			// fill slots i and i+3.
			for (int i = 0; i < 3; i++)
			{
				oData[i] = (NCdouble)oGeoData[i];
				oData[i + 3] = (NCdouble)oRotData[i];
			}
			oData[6] = oType;
			oData[7] = comment;
			// After the raw values are placed, the base pass runs with iNoFormat set to true. Its
			// result is not used; the code from the solid type read is returned.
			base.GetFieldsValue(iRelOffsetIndex, ref oData, iNoFormat: true);
			return (OffsetDataBase.eOffsetResult)result;
		}

		public override OffsetDataBase.eOffsetResult SetFieldValue(int iRelOffsetIndex, int iFieldIndex, object iNewValue, OffsetDataBase.eSetFiledCaller iCallerUndo = OffsetDataBase.eSetFiledCaller.Normal, string iUndoDetails = null)
		{
			if (iFieldIndex < 0 || iFieldIndex >= DisplayData.Count)
			{
				return OffsetDataBase.eOffsetResult.FieldIndexOutOfRange;
			}
			if (!CheckAccessPLC(iFieldIndex))
			{
				return OffsetDataBase.eOffsetResult.ModifyDisallowedByPLC;
			}
			// The current row is read first so the old value of the field is available for undo.
			object[] oData = new object[DisplayData.Count];
			GetFieldsValue(iRelOffsetIndex, ref oData);
			object oldValue = oData[iFieldIndex];
			double newValue = 0.0;
			double oldNumber = 0.0;
			string incrementText = null;
			// Only numeric text fields are parsed here; the comment and combo box columns skip
			// parsing.
			if (iFieldIndex != 7 && DisplayData[iFieldIndex].UIType != OffsetDataBase.tDisplayData.eCellType.ComboBox)
			{
				string input = iNewValue.ToString();
				// Empty input is rejected before any conversion.
				if (input == "")
				{
					return OffsetDataBase.eOffsetResult.ValueChangeIsTooSmall;
				}
				oldNumber = (double)NCdouble.FromObject(oldValue);
				try
				{
					if (DisplayData[iFieldIndex].UIType != OffsetDataBase.tDisplayData.eCellType.ComboBox)
					{
						// A leading 'I' or 'i' means an increment. For example, "I0.5" on an old
						// value of 2.0 gives 2.5, and the raw text is kept for the undo entry.
						if (input.ToUpper()[0] == 'I')
						{
							newValue = (double)(NCdouble)input.Remove(0, 1);
							newValue = (double)(newValue + (NCdouble)oldValue);
							incrementText = input;
						}
						else
						{
							newValue = (double)(NCdouble)input;
						}
					}
				}
				catch
				{
					// Any conversion failure is returned as code -99 cast to eOffsetResult.
					return (OffsetDataBase.eOffsetResult)(-99);
				}
			}
			int result = -99;
			switch (iFieldIndex)
			{
			case 0:
			case 1:
			case 2:
				// The field index is also the axis index for offsets, and the undo type is 61 plus
				// the field index.
				result = AlnoTo.Direct.Channel.ToolCompRobot.SetOffset(ChannelIndex, iRelOffsetIndex, iFieldIndex, newValue);
				GenerateUndoData(iCallerUndo, (COffset.UndoType)(61 + iFieldIndex), iFieldIndex, iRelOffsetIndex, oldNumber, newValue, DisplayData[iFieldIndex].Name, incrementText, iUndoDetails);
				break;
			case 3:
			case 4:
			case 5:
				// Rotations use axes 0–2 and undo type 64 plus that axis, so field 4 writes axis 1
				// with type 65.
				result = AlnoTo.Direct.Channel.ToolCompRobot.SetRotate(ChannelIndex, iRelOffsetIndex, iFieldIndex - 3, newValue);
				GenerateUndoData(iCallerUndo, (COffset.UndoType)(64 + iFieldIndex - 3), iFieldIndex, iRelOffsetIndex, oldNumber, newValue, DisplayData[iFieldIndex].Name, incrementText, iUndoDetails);
				break;
			case 6:
			{
				// Convert.ToInt32 lets both an enum value and a plain number be mapped to the tool
				// type.
				AlnoTo.Direct.Channel.ToolSolid.eToolSolidType oldType = (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)Convert.ToInt32(oldValue);
				AlnoTo.Direct.Channel.ToolSolid.eToolSolidType newType = (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)Convert.ToInt32(iNewValue);
				result = AlnoTo.Direct.Channel.ToolSolid.SetToolSolidMill_Type(ChannelIndex, iRelOffsetIndex, newType);
				GenerateUndoData(iCallerUndo, COffset.UndoType.MillType, iRelOffsetIndex, (int)oldType, (int)newType, DisplayData[iFieldIndex].Name, null, iUndoDetails);
				break;
			}
			case 7:
				result = AlnoTo.Direct.Channel.ToolCompRobot.SetComment(ChannelIndex, iRelOffsetIndex, Convert.ToString(iNewValue));
				GenerateUndoData(iCallerUndo, iRelOffsetIndex, (string)oldValue, Convert.ToString(iNewValue), iUndoDetails);
				break;
			}
			return (OffsetDataBase.eOffsetResult)result;
		}

		public override object TryPasre(int iFieldIndex, string iString)
		{
			switch (iFieldIndex)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
				return (NCdouble)iString;
			case 6:
			{
				int typeNumber = 0;
				AlnoTo.Direct.Channel.ToolSolid.eToolSolidType parsedType = AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.NotDefined;
				// A tool type may be given as its numeric value or as its enum name. Input
				// matching neither gives null.
				if (int.TryParse(iString, out typeNumber))
				{
					return (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)typeNumber;
				}
				if (Enum.TryParse<AlnoTo.Direct.Channel.ToolSolid.eToolSolidType>(iString, out parsedType))
				{
					return parsedType;
				}
				return null;
			}
			case 7:
				return iString;
			default:
				return null;
			}
		}

		protected override bool EnterImportMode()
		{
			// The non-short-circuit & makes both the mill offset table and the mill solid table
			// switch even if the first call returns false.
			return Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLOFF, false) & Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLSOLIDOFF, false);
		}

		protected override bool ExitImportMode()
		{
			return Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLOFF, true) & Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLSOLIDOFF, true);
		}
	}
}
