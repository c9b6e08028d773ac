/*
 * Builds the NC entry table behind the EtherCAT view and matches the slaves found on the bus
 * against the slave list kept by the form. fillNCData defines seven columns and a three-column
 * primary key, adds a fixed set of entry rows grouped by group id, and then calls ncDataInv on the
 * form's thread through Invoke, which binds the table to bsData and refills the vendor view's
 * device type combobox. waitAutoScan polls State until a slave count is available, then walks each
 * physical slave from SlaveInfo. A slave already in the list is matched by vendor, product,
 * revision and serial number and is updated and moved to its bus position. Any other slave is
 * created there, and its EEPROM timeout and distributed clock values are read by
 * GetTimeoutSettings and GetDcSettings. modSlaveEntry sets a slave's type from its product code,
 * getLangString picks a localized name, and fields such as needOpenWindow, needOldFileLoad and
 * currentstat pass scan state to the rest of the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using AlnoTo.Direct;
using AlnoTo.Direct.EtherCAT;

using TelmeDor;
using MiriRel;
using CalraDor;

namespace JALDERIO
{
    /// <summary>
    /// Class for EtherCAT specific View.
    /// </summary>
    public partial class EtherCat : TouchForm
    {
        /// <summary>
        /// Expects ncData to have no columns yet: DataColumnCollection.Add throws
        /// DuplicateNameException when a column name already exists, so a second call on the same
        /// table fails at the first column. Every row below is built with NewRow and filled by
        /// column index, so the column order set here is part of the contract.
        /// </summary>
        private void fillNCData()
        {
            // The primary key spans GrId, GrNum and EntIdAddr, so only the three values together
            // must be unique. Rows.Add throws ConstraintException when a row repeats a triple. For
            // example, the "Inputs" row (3, 0, 0) and the "Outputs" row (4, 0, 0) differ only in
            // group, so the table accepts both.
            DataColumn[] pk = new DataColumn[3];

			//field1 : Group, data_type: Int32
            DataColumn dtColumn = new DataColumn("GrId", System.Type.GetType("System.Int32"));
			// The caption is the header text shown to the user; code reads the value through the
			// column name "GrId" or its position.
			dtColumn.Caption = "Group";
			// Read-only, like the other two key columns and the name and length columns, so of all
			// seven only EntUsed and Input stay editable after the table is built.
			dtColumn.ReadOnly = true;
			// Not unique by itself: many rows share a group id, and duplicates are caught only by
			// the composite key.
			dtColumn.Unique = false;

			// Add the Column to the DataColumnCollection
			ncData.Columns.Add(dtColumn);

			//field2 : GrNum(Group number), data_type: Int32
			dtColumn = new DataColumn("GrNum", System.Type.GetType("System.Int32"));
			// Group number within a group id; every row below stores 0 here, either as a literal
			// or through a loop counter that is always 0.
			dtColumn.Caption = "GNumber";
			dtColumn.ReadOnly = true;
			dtColumn.Unique = false;

			// Add the column to the table
			ncData.Columns.Add(dtColumn);
            
			//field3 : EntryId, data_type; Int32
			dtColumn = new DataColumn("EntIdAddr", System.Type.GetType("System.Int32"));
			// Entry id inside its group, the third and last part of the primary key.
			dtColumn.Caption = "EntryAddr";
			dtColumn.ReadOnly = true;
			dtColumn.Unique = false;

			// Add the column to the table
			ncData.Columns.Add(dtColumn);

            // Copies the first three columns by position, so these three must stay the first ones
            // added. The key is set before any row is added, which means every Rows.Add below is
            // checked against it.
            for (int i = 0; i < 3; i++ )
                pk[i] = ncData.Columns[i];

			// -- defination of primary key
			// PrimaryKey property takes an array of the columns that make up the primary key
			ncData.PrimaryKey = pk;

			// -- definations of column
			// declare a variable to reference the new DataColumn
			// field4 : NcEntry(Name), data_type: String
			dtColumn = new DataColumn("Entry", System.Type.GetType("System.String"));
			// Indexes such as (int)NcDataKeys.NAME address columns by position, so the NcDataKeys
			// values must follow this add order: group, number, entry id, name, length, used,
			// input.
			dtColumn.Caption = "Entry";
			dtColumn.ReadOnly = true;
			dtColumn.Unique = false;

			// Add the Column to the DataColumnCollection
			ncData.Columns.Add(dtColumn);

			//field5 : NcEntLen, data_type: Int32
			dtColumn = new DataColumn("EntLen", System.Type.GetType("System.Int32"));
			// Entry length in the units the NcEntLen values and the literal lengths below use. It
			// is stored as a plain Int32 with no range check.
			dtColumn.Caption = "EntLen";
			dtColumn.ReadOnly = true;
			dtColumn.Unique = false;

			// Add the column to the table
			ncData.Columns.Add(dtColumn);

			//field6 : EntUsed, data_type: bool
			dtColumn = new DataColumn("EntUsed", System.Type.GetType("System.Boolean"));
			// Editable, unlike the descriptive columns. Every row starts with false here.
			dtColumn.Caption = "EntUsed";
			dtColumn.ReadOnly = false;
			dtColumn.Unique = false;

			// Add the column to the table
			ncData.Columns.Add(dtColumn);

			//field7 : Input/Output
			//		convert to bool - true = input, false = output
			dtColumn = new DataColumn("Input", System.Type.GetType("System.Boolean"));
			// Second editable flag: true marks an input entry, false an output entry.
			dtColumn.Caption = "Input";
			dtColumn.ReadOnly = false;
			dtColumn.Unique = false;

			// Add the column to the table
			ncData.Columns.Add(dtColumn);

			// -- definition of rows
			// data_type of the elements in the values parameter must map with field_type = [Int32, Int32, Int32, String, Int32, bool, bool]

			// unused entry - 'not used' - default entry
			DataRow dRow = ncData.NewRow();
			// Default "not used" row. It is the only row that never sets ISINPUT, and since the
			// column has no DefaultValue that cell stays DBNull. Code reading Input as a bool must
			// allow for this row.
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.UNUSED_CHILDS;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)EntryByte.Unused;
			dRow[(int)NcDataKeys.NAME] = ZentaDex_Resource.NOTUSED;
			dRow[(int)NcDataKeys.ENTLEN] = 0;
			dRow[(int)NcDataKeys.ENTUSED] = false;
			ncData.Rows.Add(dRow);

			//Inputs
			for (int i=0; i < 1; i++)
			{
				//EtherCAT master info - 'Inputs'
	            dRow = ncData.NewRow();
				// Group id 3 is a literal, not an NcGrIdRootChilds member. The loop runs only
				// once, so GrNum gets i = 0.
				dRow[(int)NcDataKeys.GRID] = 3;
				dRow[(int)NcDataKeys.GRNUM] = i;
				dRow[(int)NcDataKeys.ENTRYID] = 0;
				dRow[(int)NcDataKeys.NAME] = "Inputs";
				// A group-level length from NcEntLen.Group rather than a byte count. The same
				// value is used for the "Outputs" header row.
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Group;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);
			}

			//Outputs
			for (int i=0; i < 1; i++)
			{
				//EtherCAT master info - 'Outputs'
	            dRow = ncData.NewRow();
				// Group id 4 is also a literal. Its header row has entry id 0, the same as group
				// 3's header, which the composite key allows because the group ids differ.
				dRow[(int)NcDataKeys.GRID] = 4;
				dRow[(int)NcDataKeys.GRNUM] = i;
				dRow[(int)NcDataKeys.ENTRYID] = 0;
				dRow[(int)NcDataKeys.NAME] = "Outputs";
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Group;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = false;
				ncData.Rows.Add(dRow);


				// Second row in group 4. It is flagged as an input even though its group header is
				// an output, and its entry id comes from EntryByte.DatagramLength, so it does not
				// clash with the header's entry id 0.
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = 4;
				dRow[(int)NcDataKeys.GRNUM] = i;
				dRow[(int)NcDataKeys.ENTRYID] = (int)EntryByte.DatagramLength;
				dRow[(int)NcDataKeys.NAME] = "Short";
				// A length of 1 written as a literal, not taken from NcEntLen.
				dRow[(int)NcDataKeys.ENTLEN] = 1;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);
			}

			//NC device info
			for (int i = 0; i < 1; i++)
			{
				//EtherCAT NC device info - 'Machinepushbuttons'
				dRow = ncData.NewRow();
				// NC device group. Inside this single-pass loop the rows mix GrNum = i and GrNum =
				// 0, which give the same value because i is only ever 0.
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = i;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.MACHIN_PUSH_BUTTONS;
				dRow[(int)NcDataKeys.NAME] = "MachinePushbuttons";
				// The push-button entry uses a literal length of 64 instead of an NcEntLen member.
				dRow[(int)NcDataKeys.ENTLEN] = 64;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'PnpCode'
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = i;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.PNP_CODE;
				dRow[(int)NcDataKeys.NAME] = "PnpCode";
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'Yaxley'
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = i;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.YAXLEY;
				dRow[(int)NcDataKeys.NAME] = "Yaxley";
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'Mainspindle'
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = i;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.MAIN_SPINDLE;
				dRow[(int)NcDataKeys.NAME] = "MainSpindle";
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'Scan Codes'
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = i;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.SCAN_CODES;
				dRow[(int)NcDataKeys.NAME] = "ScanCodes";
				// Scan codes use the NcEntLen.Word3 length, unlike the single-byte entries around
				// them.
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Word3;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'HwAxisBits'
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				// From here to the iButton row the group number is written as 0 rather than i;
				// with one loop pass these give the same key.
				dRow[(int)NcDataKeys.GRNUM] = 0;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.HWAXISBITS;
				dRow[(int)NcDataKeys.NAME] = "HwAxisBits";
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'HwInrcBits'
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = 0;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.HWINCRBITS;
				dRow[(int)NcDataKeys.NAME] = "HwInrcBits";
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'HwMoveBits'
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = 0;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.HWMOVEBITS;
				dRow[(int)NcDataKeys.NAME] = "HwMoveBits";
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'Beep'
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = 0;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.BEEP;
				dRow[(int)NcDataKeys.NAME] = "Beep";
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'GPINP'	
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = 0;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.GP_INP;
				dRow[(int)NcDataKeys.NAME] = "GpInp";
				// The general-purpose input uses NcEntLen.Short, the same length as the GpOut
				// output further down.
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Short;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'Input'	
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = 0;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.HW_INPUT;
				dRow[(int)NcDataKeys.NAME] = "Input";
				// Hardware input with a literal length of 4, matching the "Output" row at the end
				// of this group.
				dRow[(int)NcDataKeys.ENTLEN] = 4;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - iButton Serial Number
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = 0;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.IBUTTON_SERIAL_NUMBER;
				dRow[(int)NcDataKeys.NAME] = "iButtonSerialNumber";
				// The serial number entry uses NcEntLen.Byte8, the same length as the LEDs output
				// below.
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte8;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = true;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'LEDs'
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = i;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.LEDS;
				dRow[(int)NcDataKeys.NAME] = "LEDs";
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte8;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				// This and the following rows up to the end of the loop are the NC outputs, so
				// ISINPUT switches to false.
				dRow[(int)NcDataKeys.ISINPUT] = false;
				ncData.Rows.Add(dRow);


				//EtherCAT NC device info - 'NC Ready'
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = i;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.NC_READY;
				dRow[(int)NcDataKeys.NAME] = "NcReady";
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = false;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'GPOUT'
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = i;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.GP_OUT;
				dRow[(int)NcDataKeys.NAME] = "GpOut";
				dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Short;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = false;
				ncData.Rows.Add(dRow);

				//EtherCAT NC device info - 'Output'
				dRow = ncData.NewRow();
				dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.NC;
				dRow[(int)NcDataKeys.GRNUM] = i;
				dRow[(int)NcDataKeys.ENTRYID] = (int)NcNcEntryId.NC_OUTPUT;
				dRow[(int)NcDataKeys.NAME] = "Output";
				// Output counterpart of the "Input" row above, with the same literal length of 4.
				dRow[(int)NcDataKeys.ENTLEN] = 4;
				dRow[(int)NcDataKeys.ENTUSED] = false;
				dRow[(int)NcDataKeys.ISINPUT] = false;
				ncData.Rows.Add(dRow);

			}

			//Axis controller info - 'Axisbits'
            dRow = ncData.NewRow();
			// Axis controller group, outside the loop. It holds only single-byte input entries.
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXIS_CTRL;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)NcAxisControllerEntryId.AXISBITS;
			dRow[(int)NcDataKeys.NAME] = "AxisBits";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
			dRow[(int)NcDataKeys.ENTUSED] = false;
			dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axis controller info - 'Incrbits'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXIS_CTRL;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)NcAxisControllerEntryId.INCRBITS;
			dRow[(int)NcDataKeys.NAME] = "IncrBits";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
			dRow[(int)NcDataKeys.ENTUSED] = false;
			dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);
	
			//Axis controller info - 'Movebits'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXIS_CTRL;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)NcAxisControllerEntryId.MOVEBITS;
			dRow[(int)NcDataKeys.NAME] = "MoveBits";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
			dRow[(int)NcDataKeys.ENTUSED] = false;
			dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axes information - 'SpeedSetValue'
			dRow = ncData.NewRow();
			// Axes group. Set values, the control dword and the extended output are outputs; the
			// rows from ActualPosition onward are inputs.
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.SET_VALUE;
			dRow[(int)NcDataKeys.NAME] = "SpeedSetValue";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);
	
			//Axes information - 'ControlDword'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.CONTROL;
			dRow[(int)NcDataKeys.NAME] = "ControlDword";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//Axes information - 'Extdataout'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.EXT_DATA_OUT;
			dRow[(int)NcDataKeys.NAME] = "ExtDataOut";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//Axes information - 'AccSetValue'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.SET_ACC_VALUE;
			dRow[(int)NcDataKeys.NAME] = "AccSetValue";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//Axes information - 'ActualPosition'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.ACT_POSITION;
			dRow[(int)NcDataKeys.NAME] = "ActualPosition";
			// The only QWord entry in the table; the other axis values are DWord or Word.
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.QWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axes information - 'Statusdword'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.STATUS;
			dRow[(int)NcDataKeys.NAME] = "StatusDword";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axes information - 'Errordword'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.ERROR;
			dRow[(int)NcDataKeys.NAME] = "ErrorDword";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axes information - 'Messagecode'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.MESSAGE_CODE;
			dRow[(int)NcDataKeys.NAME] = "MessageCode";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axes information - 'Messagedata'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.MESSAGE_DATA;
			dRow[(int)NcDataKeys.NAME] = "MessageData";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axes information - 'ExtData1'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.EXT_DATA1;
			dRow[(int)NcDataKeys.NAME] = "ExtData1";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axes information - 'ExtData2'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.EXT_DATA2;
			dRow[(int)NcDataKeys.NAME] = "ExtData2";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axes information - 'ExtData3'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.EXT_DATA3;
			dRow[(int)NcDataKeys.NAME] = "ExtData3";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axes information - 'ExtData4'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.EXT_DATA4;
			dRow[(int)NcDataKeys.NAME] = "ExtData4";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axes information - 'Timestamp'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.TIMESTAMP;
			dRow[(int)NcDataKeys.NAME] = "TimeStamp";
			// Time stamp and fine position are Word-sized, unlike the DWord axis entries before
			// them.
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Word;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axes information - 'Fineposition'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesEntryId.FINE_POSITION;
			dRow[(int)NcDataKeys.NAME] = "FinePosition";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Word;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Axes hardware - 'MON'
			dRow = ncData.NewRow();
			// Axis hardware group, with literal 1-unit lengths for this output and its MONACK
			// input counterpart.
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES_HW;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesHwEntryId.MON;
			dRow[(int)NcDataKeys.NAME] = "MON";
			dRow[(int)NcDataKeys.ENTLEN] = 1;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//Axes hardware - 'MONACK'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.AXES_HW;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)AxesHwEntryId.MON_ACK;
			dRow[(int)NcDataKeys.NAME] = "MONACK";
			dRow[(int)NcDataKeys.ENTLEN] = 1;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Controller information - 'Timeslice'
			dRow = ncData.NewRow();
			// Controllers group. The first six rows are outputs and the last five are inputs.
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.CONTROLLERS;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)ControllersEntryId.TIME_SLICE;
			dRow[(int)NcDataKeys.NAME] = "TimeSlice";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//Controller information - 'IfcCardsUsed'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.CONTROLLERS;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)ControllersEntryId.IFC_CARDS_USED;
			dRow[(int)NcDataKeys.NAME] = "IfcCardsUsed";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//Controller information - 'AxesUsed'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.CONTROLLERS;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)ControllersEntryId.AXES_USED;
			dRow[(int)NcDataKeys.NAME] = "AxesUsed";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//Controller information - 'CpuCommand'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.CONTROLLERS;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)ControllersEntryId.CPU_COMMAND;
			dRow[(int)NcDataKeys.NAME] = "CpuCommand";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//Controller information - 'Ifc' (output)
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.CONTROLLERS;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)ControllersEntryId.IFC;
			dRow[(int)NcDataKeys.NAME] = "Ifc";
			// The output "Ifc" entry uses the combined length NcEntLen.Byte128_2.
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte128_2;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//Controller information - 'Axes' (output)
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.CONTROLLERS;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)ControllersEntryId.AXES;
			dRow[(int)NcDataKeys.NAME] = "Axes";
			// The output "Axes" entry uses NcEntLen.Byte64_40.
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte64_40;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//Controller information - 'DrvStatus'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.CONTROLLERS;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)ControllersEntryId.DRV_STATUS;
			dRow[(int)NcDataKeys.NAME] = "DrvStatus";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Controller information - 'CpuStatus'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.CONTROLLERS;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)ControllersEntryId.CPU_ESTATUS;
			dRow[(int)NcDataKeys.NAME] = "CpuStatus";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Controller information - 'Ifc' (input)
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.CONTROLLERS;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)ControllersEntryId.IFC_ALL;
			// Same name as the output "Ifc" row, but its entry id (IFC_ALL) and direction differ,
			// so the two rows are kept apart by the key and by the Input flag.
			dRow[(int)NcDataKeys.NAME] = "Ifc";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Int256_2;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Controller information - 'Axes' (input)
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.CONTROLLERS;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)ControllersEntryId.AXES_ALL;
			dRow[(int)NcDataKeys.NAME] = "Axes";
			// The input "Axes" row uses a literal length of 3072 instead of an NcEntLen member.
			dRow[(int)NcDataKeys.ENTLEN] = 3072;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Controller information - 'Ad'
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.CONTROLLERS;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			// Entry id 4 and length 512 are literals here; no enum member names this entry.
			dRow[(int)NcDataKeys.ENTRYID] = 4;
			dRow[(int)NcDataKeys.NAME] = "Ad";
			dRow[(int)NcDataKeys.ENTLEN] = 512;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//KB2_Ecat controller input
			dRow = ncData.NewRow();
			// KB2ECAT group with two inputs and one output, all one byte long.
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.KB2ECAT;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)KB2_EcatEntryId.INPUT;
			dRow[(int)NcDataKeys.NAME] = "Input";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//KB2_Ecat controller second input
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.KB2ECAT;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			// The second input has the literal entry id 1 and the same name "Input" as the first.
			// Only the entry id tells the two apart in the key.
			dRow[(int)NcDataKeys.ENTRYID] = 1;
			dRow[(int)NcDataKeys.NAME] = "Input";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//KB2_Ecat controller output
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.KB2ECAT;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)KB2_EcatEntryId.OUTPUT;
			dRow[(int)NcDataKeys.NAME] = "Output";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//ISA104 output
			dRow = ncData.NewRow();
			// ISA104 group: one control word output and two word-sized inputs.
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.ISA104;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)Isa104EntryId.EC_CONTROL_WORD;
			dRow[(int)NcDataKeys.NAME] = "EcatControlWord";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Word;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//ISA104 input
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.ISA104;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)Isa104EntryId.EC_STATUS_WORD;
			dRow[(int)NcDataKeys.NAME] = "EcatStatusWord";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Word;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//ISA104 input
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.ISA104;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)Isa104EntryId.ANALOG_BIT_VALUE;
			dRow[(int)NcDataKeys.NAME] = "AnalogBitValue";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Word;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//ECAT_OUT output
			dRow = ncData.NewRow();
			// ECAT_OUT group: one byte-sized output entry and one byte-sized input entry.
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.ECAT_OUT;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)Out_DeviceEcatEntryId.OUTPUT;
			dRow[(int)NcDataKeys.NAME] = "Outputs";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//ECAT_OUT input
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.ECAT_OUT;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)In_DeviceEcatEntryId.INPUTS;
			dRow[(int)NcDataKeys.NAME] = "Inputs";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Byte;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//ECAT_KB2 output
			dRow = ncData.NewRow();
			// ECAT_KB2 group. Its control and status words are DWord, while ISA104 uses Word for
			// the same names.
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.ECAT_KB2;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)Kb2EcatEntryId.EC_CONTROL_WORD;
			dRow[(int)NcDataKeys.NAME] = "EcatControlWord";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//ECAT_KB2 input
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = (int)NcGrIdRootChilds.ECAT_KB2;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = (int)Kb2EcatEntryId.EC_STATUS_WORD;
			dRow[(int)NcDataKeys.NAME] = "EcatStatusWord";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.DWord;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

			//Group 13 output
			dRow = ncData.NewRow();
			// Group 13 is a literal group id with no NcGrIdRootChilds member. Its output uses the
			// literal entry id 30 and its input uses 0.
			dRow[(int)NcDataKeys.GRID] = 13;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = 30;
			dRow[(int)NcDataKeys.NAME] = "EcatControlWord";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Word;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = false;
			ncData.Rows.Add(dRow);

			//Group 13 input
			dRow = ncData.NewRow();
			dRow[(int)NcDataKeys.GRID] = 13;
			dRow[(int)NcDataKeys.GRNUM] = 0;
			dRow[(int)NcDataKeys.ENTRYID] = 0;
			dRow[(int)NcDataKeys.NAME] = "EcatStatusWord";
			dRow[(int)NcDataKeys.ENTLEN] = (int)NcEntLen.Word;
			dRow[(int)NcDataKeys.ENTUSED] = false;
            dRow[(int)NcDataKeys.ISINPUT] = true;
			ncData.Rows.Add(dRow);

            // Invoke runs ncDataInv on the thread that owns the form and waits for it to finish.
            // The DisposedForm check skips the call on a closed form, where Invoke would throw
            // ObjectDisposedException.
            if (!DisposedForm)
                Invoke(new ThreadDelegate(ncDataInv));

        }

        /// <summary>
        /// Runs on the form's thread after every row is in place, so the binding and the combobox
        /// see the complete table.
        /// </summary>
        private void ncDataInv()
        {
			// A new BindingSource replaces any previous one on each call, so bsData always points
			// at the current ncData.
			bsData = new BindingSource();
			bsData.DataSource = ncData;
			// An empty DataMember binds to the table itself rather than to a related child table.
			bsData.DataMember = "";
            // Runs last, once bsData already points at the finished table.
            vendorView1.FillDeviceTypeCombobox();
        }

        /// <summary>
        /// Modification of slave property of Slave classs,
		///	read slave type from the information what was delivered from the CPU.
        /// </summary>
        /// <param name="sl"> Slave </param>
        public void modSlaveEntry( Slave sl )
        {
            // Only slaves with vendor id 1326 get a type. A null slave or any other vendor returns
            // with type unchanged.
            if( sl != null && sl.vendId == 1326 )
            {
                // Several product codes can map to one type through stacked case labels. A code
                // with no case falls out of the switch and leaves sl.type as it was.
                switch( sl.prodCode )
                {
                    case 1:
                        sl.type = SlType.ISA104;
                        return;
                    case 3:
                        sl.type = SlType.KB2ECAT;
                        return;
                    case 4:
                        sl.type = SlType.ECAT_HEAD;
                        return;
                    case 5:
                    case 9:
                    case 10:
                    case 14:
                        sl.type = SlType.ECAT_IN;
                        return;
                    case 6:
                    case 7:
                    case 11:
                    case 15:
                    case 49:
                    case 52:
                        sl.type = SlType.ECAT_OUT;
                        return;
                    case 8:
                    case 16:
                        sl.type = SlType.ANALOG;
                        return;
                    case 12:
                        sl.type = SlType.PROBE;
                        return;
                    case 13:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 50:
                    case 51:
                    case 100:
                    case 101:
                    case 102:
                    case 112:
                        sl.type = SlType.DRIVE;
                        return;
                    case 32:
                    case 53:
                        sl.type = SlType.PWRMEAS;
                        return;
                    case 54:
                        sl.type = SlType.PID;
                        return;
                    case 256:
                        // Product code 256 depends on the revision: for example, revNum 48 gives
                        // ECAT_HEAD and revNum 47 gives BBOX.
                        if (sl.revNum >= 48)
                            sl.type = SlType.ECAT_HEAD;
                        else
                            sl.type = SlType.BBOX;
                        return;
                }
            }
        }

        /// <summary>
		/// Manually scans the EtherCAT bus and add new slaves to the slave list.
		/// </summary>
        /// <returns></returns>
        private bool waitAutoScan()
        {
            // Filled by State.GetSlaveNum. A value of 1 later sets needOldFileLoad on the "not
            // found" and "empty list" paths.
            byte assured = new byte();
            bool slconn;

            // -1 is a marker for "no count yet"; the loop below keeps polling while numSlave is
            // still negative.
            numSlave = -1;
            hwtype = State.HwTypes.Hw_NotUsed;

            // Reports progress to the welcome screen before polling starts, using the current
            // value of currentstat.
            VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, currentstat, ZentaDex_Resource.ECAT_AutoScan);
            // Busy-waits with no delay and no exit other than success. The loop ends only when
            // GetSlaveNum returns MT_IOC_ERR_OK and numSlave is 0 or more.
            while (State.GetSlaveNum(ref numSlave, ref hwtype, ref assured) != (uint)ECAT.ErrorCode.MT_IOC_ERR_OK || numSlave < 0)
            {
                currentstat++;
                // Progress is posted once every 1000 polls as currentstat / 1000; at currentstat
                // 5000 the screen shows 5.
                if (currentstat % 1000 == 0)
                   VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, currentstat / 1000, ZentaDex_Resource.ECAT_AutoScan);
                // The counter wraps after posting 99 at 99000, so the displayed progress cycles
                // from 1 to 99 while polling continues.
                if (currentstat == 99000)
                    currentstat = 0;
            }

            // Zero slaves counts as "not found" only when the hardware type is not Hw_EtxHw. With
            // Hw_EtxHw and zero slaves the method goes on, marks every known slave as disconnected
            // and returns true.
            if (numSlave == 0 && hwtype != State.HwTypes.Hw_EtxHw)
	        {
                VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, 99, ZentaDex_Resource.ECAT_NotFound);
				// On this failure path needOldFileLoad depends only on whether assured came back
				// as 1.
				needOldFileLoad = assured == 1? true : false;
	            return false;
	        }


            // Holds the known slaves still waiting for a match. Each slave is removed once
            // matched, so one list entry cannot be claimed by two physical slaves.
            List<Slave> tmpSlaves = new List<Slave>();

			// With no known slaves there is nothing to reconcile, so only needOldFileLoad is
			// decided. Otherwise every known slave is first marked disconnected.
			if (slaves.Count == 0)
				needOldFileLoad = assured == 1? true : false;
			else
			{
	            foreach (Slave sl in slaves)
	            {
	                // Slaves that match no physical slave in the loop below keep Connected = false
	                // and stay in the slaves list.
	                sl.Connected = false;
	                tmpSlaves.Add( sl );
	            }
			}

            // One info record per physical slave, indexed by bus position 0 to numSlave - 1.
            slave = new SlaveInfo.sSlaveInfo[numSlave];
            _mailBoxEvent = null;
            for (int i = 0; i < numSlave; i++)
            {
                // Fills slave[i] from the slave at physical position i.
                SlaveInfo.GetSlave(ref slave[i], i);

		        byte[] valStat = new byte[1];

                // The buffer is cleared before each read, so if GetSlData does not write it the
                // slave reads as not connected.
                valStat[0] = 0;
                SlaveInfo.GetSlData(ref valStat, 1, i, (int)SlaveInfo.SlData.Connected);
                if (valStat[0] == 1)
                    slconn = true;
                else
                    slconn = false;

                bool found = false;
                int iPos = -1; 
                foreach (Slave sl in tmpSlaves)
                {
                    // Identity is the full set of vendor id, product code, revision and serial
                    // number. If any one differs, the physical slave is treated as new, even when
                    // it sits at the same bus position.
                    if (slave[i].vendorId == sl.vendId &&
                        slave[i].prodCode == sl.prodCode &&
                        slave[i].revNum == sl.revNum &&
                        slave[i].serNum == sl.serNum
                        )
                    {
						found = true;
						sl.Connected = slconn;
						sl.Deleted = false;
						// Updated first, because the DeviceControl read just below addresses the
						// slave by physNum.
						sl.physNum = i;

						valStat[0] = 0;
						SlaveInfo.GetSlData(ref valStat, 1, sl.physNum, (int)SlaveInfo.SlData.DeviceControl);
                        // Bit 0 of the DeviceControl byte means disabled and bit 1 means
                        // detachable; a value of 0x3 sets both flags.
                        if ((valStat[0] & 0x1) == 0x1)
                            sl.Disabled = true;
                        else
                            sl.Disabled = false;

                        if ((valStat[0] & 0x2) == 0x2)
                            sl.Detachable = true;
                        else
                            sl.Detachable = false;

                        // initialize the eeprom value with the information from the config file
                        if ((slave[i].mailProt & (int)MailProt.SOE) == (int)MailProt.SOE &&
                            0 < slave[i].SoEChannel && slave[i].SoEChannel <= 8)
                        {
                            // check the number of drives from the eeprom with the number of drives 
                            // over SDO
                            if (sl.Connected && sl.mailSoE != null)
                            {
                                // The drive count only grows here. For example, if GetMaxDriveNo
                                // returns 1 (two drives) and the EEPROM reports SoEChannel 4, the
                                // drive numbers are set to 4 and SoEChannelCount becomes
                                // GetMaxDriveNo + 1. This runs only for connected SoE slaves whose
                                // channel count is between 1 and 8.
                                if (slave[i].SoEChannel > sl.mailSoE.GetMaxDriveNo + 1)
                                {
                                    sl.eepromSoEChannel = slave[i].SoEChannel;

                                    // known SoE SDO Drives readed from eeprom
                                    sl.mailSoE.SetDriveNumbers((byte)slave[i].SoEChannel);
                                    // use this known number of SDO drive numbers
                                    sl.SoEChannelCount = sl.mailSoE.GetMaxDriveNo + 1;
                                }
                            }
                        }

						// Refreshes the mailbox setup from the protocols reported now, which may
						// differ from the ones stored with the known slave.
						sl.setMailBox(slave[i].mailProt);

						// Check assigned bit, if not, set needOpenWindow
						if (((int) slave[i].Config & (int) SlaveInfo.InfoConfig.Configured) == (int) SlaveInfo.InfoConfig.Configured)
							sl.fileInfoRdy = true;
						else
						{
							// A slave without the Configured bit sets needOpenWindow; no path in
							// this method clears that flag.
							sl.fileInfoRdy = false;
							needOpenWindow = true;
						}

						// FileSlPos is kept apart from physNum, so the slot from the configuration
						// file and the current bus position can differ.
						sl.savedPhysNum = slave[i].FileSlPos;
						sl.ecatAddr = slave[i].EcatAddress;

                        // Moves the matched slave to index i. Earlier iterations have already
                        // fixed indexes 0 to i-1, so after step i the first i+1 entries follow bus
                        // order. For example, a slave found at index 3 for i = 1 is removed and
                        // inserted at 1.
                        iPos = slaves.IndexOf(sl);
                        if (iPos >= 0)    // if found
                        {
                            if (iPos != i)
                            {
                                slaves.RemoveAt(iPos);
                                slaves.Insert(i, sl);
                            }
                        }

                        // Removing the slave is safe only because the break that follows ends the
                        // foreach before it moves on.
                        tmpSlaves.Remove(sl);
                        break;
                   }
                }

                if (!found)  // didn't find corresponding slave
                {
                    // An unmatched physical slave gets the placeholder name
                    // ZentaDex_Resource.Unknown and takes its identity and mailbox protocols from
                    // slave[i].
                    Slave newSlave = new Slave(ZentaDex_Resource.Unknown, slave[i].prodCode,
                                    slave[i].revNum, slave[i].serNum, slave[i].vendorId, i, slave[i].mailProt);
                    newSlave.Connected = slconn;

                    valStat[0] = 0;
                    SlaveInfo.GetSlData(ref valStat, 1, i, (int)SlaveInfo.SlData.DeviceControl);
                    if ((valStat[0] & 0x1) == 0x1)
                        newSlave.Disabled = true;
                    else
                        newSlave.Disabled = false;

                    if ((valStat[0] & 0x2) == 0x2)
                        newSlave.Detachable = true;
                    else
                        newSlave.Detachable = false;

					// A new slave that is neither connected nor detachable needs user attention,
					// so needOpenWindow is set.
					if (!newSlave.Connected && !newSlave.Detachable)
						needOpenWindow = true;
                    
                    // Timeout and distributed clock settings from eeprom
                    GetTimeoutSettings(newSlave);
                    // Timeout and distributed clock values are read from the EEPROM only for new
                    // slaves; matched slaves keep the values they already hold.
                    GetDcSettings(newSlave);

                    // initialize the eeprom value with the information from the config file
                    if ((slave[i].mailProt & (int)MailProt.SOE) == (int)MailProt.SOE)
                    {
                        // Unlike the matched path, this sets the drive count from the EEPROM
                        // whenever the channel count is between 1 and 8 and the slave is
                        // connected. In every other SoE case eepromSoEChannel falls back to 1.
                        if (0 < slave[i].SoEChannel && slave[i].SoEChannel <= 8 && newSlave.Connected == true)
                        {
                            newSlave.eepromSoEChannel = slave[i].SoEChannel;
                            // known SoE SDO Drives readed from eeprom
                            newSlave.mailSoE.SetDriveNumbers((byte)slave[i].SoEChannel);
                            // use this known number of SDO drive numbers
                            newSlave.SoEChannelCount = newSlave.mailSoE.GetMaxDriveNo + 1;
                        }
                        else
                            // default value
                            newSlave.eepromSoEChannel = 1;
                    }


					// Check assigned bit
					if (((int) slave[i].Config & (int) SlaveInfo.InfoConfig.Configured) == (int) SlaveInfo.InfoConfig.Configured)
						newSlave.fileInfoRdy = true;
					else
					{
						newSlave.fileInfoRdy = false;
						needOpenWindow = true;
					}
	
					// PDO Assignment assigned or not
					if (((int) slave[i].Config & (int) SlaveInfo.InfoConfig.PDOAssign) == (int) SlaveInfo.InfoConfig.PDOAssign)
						newSlave.PDOAssign = true;
					else
						newSlave.PDOAssign = false;

					// PDO Configuration assigned or not
					if (((int) slave[i].Config & (int) SlaveInfo.InfoConfig.PDOConfig) == (int) SlaveInfo.InfoConfig.PDOConfig)
						newSlave.PDOConfig = true;
					else
						newSlave.PDOConfig = false;

					newSlave.savedPhysNum = slave[i].FileSlPos;
					newSlave.ecatAddr = slave[i].EcatAddress;
                    // Inserting at i shifts the later entries up one place, which keeps the first
                    // i+1 entries in bus order.
                    slaves.Insert(i, newSlave);
               }
            }

			// Device comments load only once per form instance, on the first scan that gets past
			// the "not found" exit. Later scans keep whatever was loaded then.
			if (!commentRead)
			{
				commentRead = true;
				ECAT.CommentView.CommentFileRead = true;
				ECAT.CommentView.EcatDeviceComments_Load(slaves);
			}

	        // True means slaves now reflects the bus, including any Hw_EtxHw case with zero
	        // slaves.
	        return true;
		}

		/// <summary>
		/// Retrieves the timeout values from the EEPROM
		/// </summary>
		/// <param name="sl"> Selected Slave </param>
		private void GetTimeoutSettings(Slave sl)
		{
			// Any exception from the read or the conversions is reported as error 0xC10D with
			// slave number physNum + 1, and the slave's timeouts are left as they were.
			try
			{
				byte[]	toData = new byte[24];
				// A nonzero return from GetSlData counts as success; on zero the buffer is
				// ignored.
				bool	Ok = System.Convert.ToBoolean(SlaveInfo.GetSlData(ref toData, 24, sl.physNum, (int)SlaveInfo.SlData.TimeOuts));

				if (Ok)
				{
					// Six consecutive Int32 values in the machine's byte order, at offsets 0, 4,
					// 8, 12, 16 and 20, which use all 24 bytes.
					sl.time.PreOp		= BitConverter.ToInt32(toData, 0);
					sl.time.SafeOp		= BitConverter.ToInt32(toData, 4);
					sl.time.BackInit	= BitConverter.ToInt32(toData, 8);
					sl.time.BackSafeOp	= BitConverter.ToInt32(toData, 12);
					sl.time.Req			= BitConverter.ToInt32(toData, 16);
					sl.time.Res			= BitConverter.ToInt32(toData, 20);
				}
			}
			catch(Exception ex)
			{
				CMessages.SetMsgFromCSharp(CMessages.MessageType.MT_JALDERIO,
						CMessages.MessageTypesFromCSharp.MT_MSGTYPE_FROM_CSHARP_FUNC2,
						CMessages.MessageTypesFromOzone.MT_MSGTYPE_OK,
						sl.physNum + 1, 0, 0, 0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC10D, GetTimeoutSettings: " + ex.Message);
			}
		}

		/// <summary>
		/// Retrieves the distributed clock values from the EEPROM
		/// </summary>
		/// <param name="sl"> Selected Slave </param>
		private void GetDcSettings(Slave sl)
		{
			// Failures are reported as error 0xC10E, and the slave keeps its previous distributed
			// clock settings.
			try
			{
				// 35 bytes: one Int16 at offset 0, eight Int32 values at offsets 2 through 30
				// (ending at byte 33), and a flag byte at offset 34.
				byte[]	toData = new byte[35];
				bool	Ok = System.Convert.ToBoolean(SlaveInfo.GetSlData(ref toData, 35, sl.physNum, (int)SlaveInfo.SlData.DcSettings));

				if (Ok)
				{
					// Only the first field is 16 bits wide, which is why the Int32 fields start at
					// offset 2 instead of 4.
					sl.dcConf.assignActivate	= BitConverter.ToInt16(toData, 0);
					sl.dcConf.cycleT0			= BitConverter.ToInt32(toData, 2);
					sl.dcConf.factorTimeT0		= BitConverter.ToInt32(toData, 6);
					sl.dcConf.shiftT0			= BitConverter.ToInt32(toData, 10);
					sl.dcConf.factorShTimeT0	= BitConverter.ToInt32(toData, 14);
					sl.dcConf.cycleT1			= BitConverter.ToInt32(toData, 18);
					sl.dcConf.factorTimeT1		= BitConverter.ToInt32(toData, 22);
					sl.dcConf.shiftT1			= BitConverter.ToInt32(toData, 26);
					sl.dcConf.factorShTimeT1	= BitConverter.ToInt32(toData, 30);
					// Only the exact DcSyncUsed.SYNC_USED value turns sync on; any other byte sets
					// dcSyncUsed to false.
					sl.dcSyncUsed				= toData[34] == (int)DcSyncUsed.SYNC_USED? true : false;
				}
			}
			catch(Exception ex)
			{
				CMessages.SetMsgFromCSharp(CMessages.MessageType.MT_JALDERIO,
						CMessages.MessageTypesFromCSharp.MT_MSGTYPE_FROM_CSHARP_FUNC2,
						CMessages.MessageTypesFromOzone.MT_MSGTYPE_OK,
						sl.physNum + 1, 0, 0, 0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC10E, GetDcSettings: " + ex.Message);
			}
		}

        /// <summary>
        /// Gets the language dependent string for the struct NameType.
        /// </summary>
        /// <param name="names">name struct NameType[] </param>
        /// <returns></returns>
        private string getLangString( NameType[] names )
        {
            // Returns the first name whose LcId converted to an integer equals the current
            // culture's LCID. A null array throws in the foreach, and an LcId that cannot be
            // converted throws from Convert.ToInt32.
            foreach ( NameType name in names)
            {
                if (Convert.ToInt32(name.LcId) == Language.Culture.LCID)
                    return name.Value; 
            }
            // The fallback is the first entry; an empty array throws IndexOutOfRangeException
            // here.
            return names[0].Value;
        }

    }
}
