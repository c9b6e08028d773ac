/*
 * Presents work offsets for one channel as a two-column table: an X value and a comment. Grouping
 * is turned off. Import mode is switched on the ID_WORKOFF table alone. Field access keeps the
 * same range and PLC checks as the other offset tables.
 */
using System;

namespace CynoNex
{
	internal class OffsetDataWork : OffsetDataBase
	{
		public OffsetDataWork(int iChannelIndex)
			: base(iChannelIndex)
		{
			// A group start of -1 and a multiplier of 0 mark this table as having no grouped rows.
			GroupStartIndex = -1;
			GroupMultiplier = 0;
			InitDisplayColumns();
			MsgNr = 138;
			MsgIdx = 1;
		}

		private void InitDisplayColumns()
		{
			// The comment column uses name-based ID prefixes, while X uses none. Field indexes run
			// 0 for X and 1 for the comment.
			DisplayData.Add(new OffsetDataBase.tDisplayData("X", new System.Version(1, 0), "#_OFSX", OffsetDataBase.tDisplayData.eCellType.TextBox, false, 80, OffsetDataBase.tDisplayData.eIDPrefixType.None, null));
			DisplayData.Add(new OffsetDataBase.tDisplayData(COffset_Language.Comment, new System.Version(1, 1), new string[2] { "(", "COMMENT" }, OffsetDataBase.tDisplayData.eCellType.TextBox, true, 90, OffsetDataBase.tDisplayData.eIDPrefixType.NameBased, null));
			TableName = COffset_Language.Work_offset_table;
			UndoTextEdit = COffset_Language.Undo_WoffEdit;
			MenuName = "Work Offset";
		}

		public override OffsetDataBase.eOffsetResult GetFieldValue(int iRelOffsetIndex, int iFieldIndex, out object oData)
		{
			oData = null;
			// Valid field indexes are 0 and 1, the two columns added in InitDisplayColumns.
			if (iFieldIndex < 0 || iFieldIndex >= DisplayData.Count)
			{
				return OffsetDataBase.eOffsetResult.FieldIndexOutOfRange;
			}
			return OffsetDataBase.eOffsetResult.NotImplemented;
		}

		public override OffsetDataBase.eOffsetResult GetFieldsValue(int iRelOffsetIndex, ref object[] oData)
		{
			return GetFieldsValue(iRelOffsetIndex, ref oData, iNoFormat: false);
		}

		protected override OffsetDataBase.eOffsetResult GetFieldsValue(int iRelOffsetIndex, ref object[] oData, bool iNoFormat)
		{
			int result = -1;
			// Only the base pass fills oData here, with iNoFormat set to true; the method then
			// returns code -1 cast to eOffsetResult.
			base.GetFieldsValue(iRelOffsetIndex, ref oData, iNoFormat: true);
			return (OffsetDataBase.eOffsetResult)result;
		}

		public override OffsetDataBase.eOffsetResult SetFieldValue(int iRelOffsetIndex, int iFieldIndex, object iNewValue, OffsetDataBase.eSetFiledCaller iCallerUndo = OffsetDataBase.eSetFiledCaller.Normal, string iUndoDetails = null)
		{
			if (iFieldIndex < 0 || iFieldIndex >= DisplayData.Count)
			{
				return OffsetDataBase.eOffsetResult.FieldIndexOutOfRange;
			}
			// The PLC check comes before reading the row, so a blocked write leaves the table
			// unread.
			if (!CheckAccessPLC(iFieldIndex))
			{
				return OffsetDataBase.eOffsetResult.ModifyDisallowedByPLC;
			}
			object[] oData = new object[DisplayData.Count];
			GetFieldsValue(iRelOffsetIndex, ref oData);
			return OffsetDataBase.eOffsetResult.NotImplemented;
		}

		protected override bool EnterImportMode()
		{
			// Passing false starts import on the work offset table; ExitImportMode passes true to
			// stop it.
			return AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, false);
		}

		protected override bool ExitImportMode()
		{
			return AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, true);
		}
	}
}
