/*
 * Loads a table of drive parameter definitions from a tab-separated definition file and keeps four
 * values for each defined table. It shows the tables in a grid and reads and writes their values
 * as text files. The constructor must run openMoly before fillParVal and dlistColoumns, because
 * both walk the keys of pMol and the grid also reads pVal. Open and ChangeValue change entries of
 * pVal in place, keyed by the same table numbers, and Save writes them back in the layout Open
 * reads. Each value sits in a four-byte union whose meaning comes from its table's parType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;

using TelmeDor;


namespace ZentaDex
{
    /// <summary>
    /// Keeps two SortedLists keyed by table number, pMol for definitions and pVal for current
    /// values; both iterate in ascending table order, which sets the grid row order and the order
    /// of Save's output.
    /// </summary>
    public class DriveParam
    {
        VELRETORFormBase fatherForm;
        DataListView dataListDrv;

        /// <summary>
        /// Number of values kept per table; fillParVal sizes each array by it and Save writes this
        /// many P lines per table, while the grid shows and edits only index 0.
        /// </summary>
        private static int paramNum = 4;
        /// <summary>
        /// Written after #VERSION in the header of every saved file.
        /// </summary>
        private string ver = "1.0";


        /// <summary>
        /// Selects which view of parVal holds a value; openMoly sets it from the first letter i, u
        /// or f of a definition's type field.
        /// </summary>
        private enum parType
        {
            Single = 0,
            Int,
            UInt,
        }
        /// <summary>
        /// All three fields start at offset 0, so they share the same four bytes; a value written
        /// through one field must be read back through the field named by the table's parType, e.g.
        /// textToPar with Int fills iVal and parToText with Int reads iVal.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct parVal
        {
            [FieldOffset(0)]
            public Single fVal;
            [FieldOffset(0)]
            public Int32 iVal;
            [FieldOffset(0)]
            public UInt32 uVal;
        }
        /// <summary>
        /// Definition of one table: name, value type, default value and unit text.
        /// </summary>
        struct parMol
        {
            public string pName;
            public parType pType;
            public parVal pDef;
            public string pUnit;
        }
        /// <summary>
        /// Table number to parMol; openMoly replaces it as a whole, and only when the definition
        /// file parsed without error.
        /// </summary>
        SortedList pMol = new SortedList();
        /// <summary>
        /// Table number to a parVal array of paramNum entries; fillParVal builds it, and Open and
        /// ChangeValue update it.
        /// </summary>
        SortedList pVal = new SortedList();
        /// <summary>
        /// Order of the tab-separated fields in a definition line, used by openMoly as its parsing
        /// state; Open uses number and param only to tell value lines from header lines.
        /// </summary>
        private enum delNum
        {
            number = 0,
            name,
            type,
            defVal,
            unit,
            param
        }
        private enum delPar
        {
            ver = 0,
        }
        /// <summary>
        /// Parsing state for each field of a line in Open: the P number, the '=' delimiter, the
        /// value, or a #name.
        /// </summary>
        private enum delLoad
        {
            number = 0,
            value,
            delim,
            name
        }
        /// <summary>
        /// Creates the definition folder if needed, then loads definitions, fills starting values
        /// for every table and builds the grid, in that order since each step reads what the one
        /// before it set. If the definition file cannot be read, pMol stays empty and the grid gets
        /// no rows.
        /// </summary>
        public DriveParam(VELRETORFormBase fForm, ref DataListView listV)
        {
            fatherForm = fForm;
            dataListDrv = listV;
            Config.DirCreate(Config.PathECATDrv);
            openMoly(Config.PathECATDrv + "Drive.mol");
            fillParVal();
            dlistColoumns();
        }
        #region Open
        /// <summary>
        /// Reads values from a file in the layout Save writes, changing pVal entries in place, then
        /// rebuilds the grid. It returns 0 only when an exception escapes the line loop, such as a
        /// file that cannot be opened. A malformed line shows a message with its line number, stops
        /// reading and still returns 1, keeping the values taken from earlier lines.
        /// </summary>
        public int Open(string filename)
        {
            int nError = 0;
            try
            {
                bool nextLine = false;
                int ind = 0;
                int sep;
                string buffer = "";
                delNum delField = delNum.param;
                delLoad delValue = delLoad.number;
                delPar delParam = delPar.ver;

                using (StreamReader di = new StreamReader(new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    while (di.Peek() >= 0 && nextLine == false)
                    {
                        // Counts lines read, so when reading stops it holds the 1-based number of
                        // the offending line for the message.
                        nError++;
                        buffer = di.ReadLine();
                        ind = 0;
                        // Only lines starting with '#' or 'P' reset the parsing state; a line
                        // starting with ';', such as the header comments, ends at the ';' check
                        // below, and an empty line yields no field.
                        if (buffer.Length > 0)
                        {
                            if (buffer[0] == '#')
                            {
                                delField = delNum.param;
                                delValue = delLoad.name;
                            }
                            else if (buffer[0] == 'P')
                            {
                                delField = delNum.number;
                                delValue = delLoad.number;
                            }
                        }
                        // Set by the P field and used by the value field of the same line.
                        int tableNum = -1;
                        int valNum = -1;

                        // Each field runs up to the next control character, a tab in saved files.
                        // The loop stops at a field starting with ';', which is where Save puts
                        // the unit, so the unit, name and default after it are never parsed.
                        while ((sep = textsearch(buffer, ind)) >= 0)
                        {
                            if (nextLine == true || buffer[ind] == ';') break;
                            string fieldStr = buffer.Substring(ind, sep - ind);
                            ind = sep + 1;
                            switch (delValue)
                            {
                                case delLoad.name:
                                    {
                                        // Drops the leading '#'; VERSION is the only accepted
                                        // header name, and any other name stops the whole load.
                                        string parName = fieldStr.Substring(1, fieldStr.Length - 1);
                                        if (parName == "VERSION")
                                        {
                                            delParam = delPar.ver;
                                            delValue = delLoad.delim;
                                        }
                                        else nextLine = true;
                                    } break;
                                case delLoad.number:
                                    {   //P0:0
                                        // Splits e.g. "P3:2" at the colon, searched from index 1,
                                        // into tableNum 3 and valNum 2; a missing colon or a part
                                        // that is not a number stops the load.
                                        int numEnd = fieldStr.IndexOf(':', 1);
                                        if (numEnd >= 0)
                                        {
                                            try
                                            {
                                                tableNum = Convert.ToInt32(fieldStr.Substring(1, numEnd - 1));
                                                valNum = Convert.ToInt32(fieldStr.Substring(numEnd + 1, fieldStr.Length - numEnd - 1));
                                                delValue = delLoad.delim;
                                            }
                                            catch { nextLine = true; }
                                        }
                                        else nextLine = true;
                                    } break;
                                case delLoad.delim:
                                    {
                                        if (fieldStr == "=")
                                        {
                                            delValue = delLoad.value;
                                        }
                                        else nextLine = true;
                                    } break;
                                case delLoad.value:
                                    {
                                        if (delField == delNum.param)
                                        {
                                            if (delParam == delPar.ver)
                                            {
                                            }
                                        }
                                        else
                                        {
                                            if (delField == delNum.number)
                                            {
                                                try
                                                {
                                                    // An unknown tableNum makes the SortedList indexer
                                                    // return null, and unboxing that to parMol throws; a
                                                    // valNum outside 0 to paramNum-1 throws on the
                                                    // array. Both are caught and stop the load. The text
                                                    // is parsed with the table's own type, e.g. "1.5000"
                                                    // for a Single table.
                                                    parMol tab = (parMol)pMol[tableNum];
                                                    parVal[] pV = (parVal[])pVal[tableNum];
                                                    pV[valNum] = textToPar(tab.pType, fieldStr);
                                                    // pV is the same array object already stored under
                                                    // this key, so the assignment stores the same
                                                    // reference again.
                                                    pVal[tableNum] = pV;
                                                }
                                                catch { nextLine = true; }
                                            }
                                            else nextLine = true;
                                        }
                                    } break;
                            }
                        }
                    }
                }
                if (nextLine == true)
                {
                    VELRETORMessageBox.Show(fatherForm, ZentaDex_Resource.ECAT_drv_ParLoad + nError.ToString());
                }
                // Rebuilds the grid so the Value column shows index 0 of the loaded arrays.
                dlistColoumns();
            }
            catch
            {
                VELRETORMessageBox.Show(fatherForm, ZentaDex_Resource.ECAT_drv_ParLoad + nError.ToString());
                return 0;
            }
            return 1;
        }
        #endregion
        #region Save
        /// <summary>
        /// Writes a header holding the version, then paramNum lines per table in ascending table
        /// order; FileMode.Create replaces any existing file. Returns 1 on success and 0 on any
        /// exception.
        /// </summary>
        public int Save(string filename)
        {
            try
            {
                using (StreamWriter df = new StreamWriter(new FileStream(filename, FileMode.Create)))
                {
                    df.WriteLine(";Drive :");
                    df.WriteLine();
                    df.WriteLine("#VERSION" + "\t=\t" + ver + "\t;");
                    df.WriteLine(";---------------------------------------------------------");
                    string wrBuffer;
                    foreach (int table in pMol.Keys)
                    {
                        parMol m = (parMol)pMol[table];
                        parVal[] par = (parVal[])pVal[table];

                        wrBuffer = "";
                        // Example for table 3 of type Single with value 1.5, unit rpm, name Speed
                        // and default 2: the first line is P3:0, tab, =, tab, 1.5000, tab, ;rpm,
                        // tab, Speed, tab, 2.0000. Lines P3:1 to P3:3 carry only their value and
                        // unit.
                        for (int parNum = 0; parNum < paramNum; parNum++)
                        {
                            wrBuffer = "P" + table.ToString() +
                                       ":" + parNum.ToString() + "\t=\t";
                            wrBuffer += parToText(m.pType, par[parNum]) + "\t;" + m.pUnit + "\t";

                            if (parNum == 0)
                            {
                                wrBuffer += m.pName + "\t";
                                wrBuffer += parToText(m.pType, m.pDef);
                            }
                            df.WriteLine(wrBuffer);
                        }
                    }
                }
                return 1;
            }
            catch
            {
                return 0;
            }
        }
        #endregion
        #region ChangeValue
        /// <summary>
        /// Takes an edit made in the grid. The row's first cell holds "P" plus the table number,
        /// e.g. "P12" gives 12, and the new text, parsed with that table's type, replaces index 0
        /// of that table's values, the one the Value column shows. Parsing happens before the
        /// store, so any failure, such as text that does not parse or overflows the type, leaves
        /// pVal unchanged and sets e.Cancel to true.
        /// </summary>
        public void ChangeValue(string value, int id, int row, int col, ref CancelEventArgs e)
        {
            try
            {
                int tNum = Convert.ToInt32(dataListDrv.Items[row].SubItems[0].Text.Substring(1));
                parMol m = (parMol)pMol[tNum];
                parVal[] par = (parVal[])pVal[tNum];
                par[0] = textToPar(m.pType, value);
                pVal[tNum] = par;
            }
            catch
            {
                e.Cancel = true;
            }

        }
        #endregion

        /// <summary>
        /// Parses the definition file into a temporary list, one table per line, with tab-separated
        /// fields P number, name, type, default and unit, e.g. P12, Speed, f, 1.5, rpm. The
        /// temporary list replaces pMol only if no line failed. Otherwise pMol keeps its previous
        /// content and a message gives the failing line number.
        /// </summary>
        private void openMoly(string filename)
        {
            int nError = 0;
            try
            {
                bool nextLine = false;
                SortedList t_Mol = new SortedList();
                int ind = 0;
                int sep;
                delNum delField = delNum.number;
                string buffer = "";
                using (StreamReader ra = new StreamReader(new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    while (ra.Peek() >= 0 && nextLine == false)
                    {
                        nError++;
                        buffer = ra.ReadLine();
                        ind = 0;
                        // Each line restarts at the number field, so a table's definition cannot
                        // continue onto the next line.
                        delField = delNum.number;

                        int tableNum = -1;
                        while ((sep = textsearch(buffer, ind)) >= 0 && nextLine == false)
                        {
                            string fieldStr = buffer.Substring(ind, sep - ind);
                            ind = sep + 1;
                            switch (delField)
                            {
                                case delNum.number:
                                    fieldStr = fieldStr.Trim();
                                    // A field not starting with 'P' leaves the state at number, so
                                    // later fields of the same line are checked in the same way.
                                    if (fieldStr[0] == 'P')
                                    {
                                        try
                                        {
                                            tableNum = Convert.ToInt32(fieldStr.Substring(1, fieldStr.Length - 1));
                                            try
                                            {
                                                parMol m = new parMol();
                                                // Add throws ArgumentException for a table number
                                                // already defined, which reports the duplicate and
                                                // stops parsing; the outer catch covers a number
                                                // that does not parse.
                                                t_Mol.Add(tableNum, m);
                                                delField = delNum.name;
                                            }
                                            catch (ArgumentException)
                                            {
                                                VELRETORMessageBox.Show(fatherForm, ZentaDex_Resource.ECAT_drv_MolyNum + tableNum.ToString());
                                                nextLine = true;
                                            }
                                        }
                                        catch
                                        {
                                            nextLine = true;
                                        }
                                    }
                                    break;
                                case delNum.name:
                                    {
                                        try
                                        {
                                            // An empty name removes the table just added and moves
                                            // ind to the line length, so textsearch returns -1 and
                                            // the rest of the line is skipped.
                                            if(fieldStr.Length == 0)
                                            {
                                                t_Mol.Remove(tableNum);
                                                ind = buffer.Length;
                                            }
                                            else
                                            {
                                                parMol m = (parMol)t_Mol[tableNum];
                                                m.pName = fieldStr;
                                                t_Mol[tableNum] = m;
                                                delField = delNum.type;
                                            }
                                        }
                                        catch
                                        {
                                            nextLine = true;
                                        }
                                    }
                                    break;
                                case delNum.type:
                                    {
                                        try
                                        {
                                            parMol m = (parMol)t_Mol[tableNum];
                                            // Only the first letter counts: i gives Int, u gives
                                            // UInt and f gives Single; any other letter stops
                                            // parsing, so the file's definitions are not taken.
                                            switch (fieldStr[0])
                                            {
                                                case 'i': m.pType = parType.Int; break;
                                                case 'u': m.pType = parType.UInt; break;
                                                case 'f': m.pType = parType.Single; break;
                                                default: nextLine = true; break;
                                            }
                                            t_Mol[tableNum] = m;
                                            delField = delNum.defVal;
                                        }
                                        catch
                                        {
                                            nextLine = true;
                                        }
                                    }
                                    break;
                                case delNum.defVal:
                                    {
                                        try
                                        {
                                            parMol m = (parMol)t_Mol[tableNum];
                                            // The default is parsed with the type set just before,
                                            // so the type field must come first; a bad number
                                            // stops parsing.
                                            m.pDef = textToPar(m.pType, fieldStr);
                                            t_Mol[tableNum] = m;
                                            delField = delNum.unit;
                                        }
                                        catch
                                        {
                                            nextLine = true;
                                        }
                                    }
                                    break;
                                // The state stays at unit, so any further field on the line
                                // overwrites the unit.
                                case delNum.unit:
                                    {
                                        try
                                        {
                                            parMol m = (parMol)t_Mol[tableNum];
                                            m.pUnit = fieldStr;
                                            t_Mol[tableNum] = m;
                                        }
                                        catch
                                        {
                                            nextLine = true;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }

                if (nextLine == true)
                {
                    VELRETORMessageBox.Show(fatherForm, ZentaDex_Resource.ECAT_drv_MolyErr + nError.ToString());
                }
                else
                {
                    // Swapped in only after a complete pass, so a failing file never leaves pMol
                    // partly filled.
                    pMol = t_Mol;
                }
            }
            catch
            {
                VELRETORMessageBox.Show(fatherForm, ZentaDex_Resource.ECAT_drv_MolyErr + nError.ToString());
            }
        }
        #region Funs
        /// <summary>
        /// Parses text into the union view chosen by pType. Int and UInt use Convert with the
        /// current culture; Single uses a fresh NumberFormatInfo, whose decimal separator is '.',
        /// so "1.5" parses the same on any system. Bad text throws FormatException and an
        /// out-of-range number throws OverflowException, e.g. "-1" for UInt; every caller catches
        /// both.
        /// </summary>
        parVal textToPar(parType pType, string val)
        {
            parVal p = new parVal();
            switch (pType)
            {
                case parType.Int:
                    p.iVal = Convert.ToInt32(val);
                    break;
                case parType.UInt:
                    p.uVal = Convert.ToUInt32(val);
                    break;
                case parType.Single:
                    p.fVal = Convert.ToSingle(val, new NumberFormatInfo());
                    break;
            }
            return p;
        }
        /// <summary>
        /// Formats the view chosen by pType; Single uses four decimals and '.' as the separator,
        /// e.g. 1.5 becomes "1.5000", which textToPar reads back.
        /// </summary>
        string parToText(parType pType, parVal val)
        {
            string r = "";
            switch (pType)
            {
                case parType.Int:
                    r = val.iVal.ToString();
                    break;
                case parType.UInt:
                    r = val.uVal.ToString();
                    break;
                case parType.Single:
                    r = val.fVal.ToString("F4", new NumberFormatInfo());
                    break;
            }
            return r;
        }

        /// <summary>
        /// Returns the index of the next control character at or after start, which ends the
        /// current field. With none left it returns txt.Length, so the last field runs to the end,
        /// and once start reaches the end it returns -1. For a, tab, b: start 0 gives 1, start 2
        /// gives 3, and start 4 gives -1.
        /// </summary>
        int textsearch(string txt, int start)
        {
            for (int I = start; I < txt.Length; I++)
            {
                if (char.IsControl(txt, I))
                {
                    return I;
                }
            }
            if (start < txt.Length) return txt.Length;
            return -1;
        }
        /// <summary>
        /// Gives the starting value for slot parNum: the four shared bytes hold parNum as an
        /// integer, and the grid reads them through the table's type.
        /// </summary>
        parVal getVal(int table, int parNum)
        {
            parVal val = new parVal();
            val.iVal = parNum;
            return val;
        }
        /// <summary>
        /// Replaces pVal with a fresh array for every table in pMol, so it must run after openMoly,
        /// and any earlier values are dropped. Exceptions are caught and ignored.
        /// </summary>
        private void fillParVal()
        {
            try
            {
                pVal = new SortedList();
                parVal[] p = new parVal[paramNum];
                foreach (int table in pMol.Keys)
                {
                    p = new parVal[paramNum];
                    for (int parNum = 0; parNum < paramNum; parNum++)
                    {
                        p[parNum] = getVal(table, parNum);
                    }
                    pVal.Add(table, p);
                }
            }
            catch { }
        }
        /// <summary>
        /// Rebuilds the grid from scratch: six columns, of which only User is an editable text box,
        /// then one row per table in ascending order. Each row shows the P-prefixed table number
        /// that ChangeValue parses back, the name, value index 0, an empty User cell, the unit and
        /// the default. Every pMol key needs a pVal entry, or indexing the missing array throws.
        /// </summary>
        private void dlistColoumns()
        {
            dataListDrv.Columns.Clear();
            dataListDrv.Items.Clear();
            dataListDrv.RowHeadersVisible = false;
            dataListDrv.AutoScroll = true;
            dataListDrv.CaptionVisible = false;

            for (int index = 0; index < 6; index++)
            {
                dataListDrv.Columns.Add(new DataListView.DataColumnItem());
                dataListDrv.Columns[index].Width = 50;
                dataListDrv.Columns[index].TextAlign = TextAlignH.Center;
                if (index == 0)
                {
                    dataListDrv.Columns[index].Text = "Number";
                    dataListDrv.Columns[index].CellType = CellType.Text;
                }
                if (index == 1)
                {
                    dataListDrv.Columns[index].Width = 200;
                    dataListDrv.Columns[index].Text = "Name";
                    dataListDrv.Columns[index].CellType = CellType.Text;
                }
                if (index == 2)
                {
                    dataListDrv.Columns[index].Width = 100;
                    dataListDrv.Columns[index].Text = "Value";
                    dataListDrv.Columns[index].CellType = CellType.Text;
                }
                if (index == 3)
                {
                    dataListDrv.Columns[index].Width = 100;
                    dataListDrv.Columns[index].Text = "User";
                    dataListDrv.Columns[index].CellType = CellType.TextBox;
                }
                if (index == 4)
                {
                    dataListDrv.Columns[index].Text = "Unit";
                    dataListDrv.Columns[index].CellType = CellType.Text;
                }
                if (index == 5)
                {
                    dataListDrv.Columns[index].Width = 100;
                    dataListDrv.Columns[index].Text = "Base";
                    dataListDrv.Columns[index].CellType = CellType.Text;
                }
            }
            int row = 0;
            foreach (int table in pMol.Keys)
            {
                dataListDrv.Items.Add(new DataListViewItem());
                // Adds one empty subitem per column so the texts below can be set by index.
                for (int col = 0; col < dataListDrv.Columns.Count; col++)
                {
                    dataListDrv.Items[row].SubItems.Add("");
                }
                parMol m = (parMol)pMol[table];
                dataListDrv.Items[row].SubItems[0].Text = "P" + table.ToString();
                dataListDrv.Items[row].SubItems[1].Text = m.pName;
                dataListDrv.Items[row].SubItems[2].Text = parToText(m.pType, ((parVal[])pVal[table])[0]);
                dataListDrv.Items[row].SubItems[3].Text = "";
                dataListDrv.Items[row].SubItems[4].Text = m.pUnit;
                dataListDrv.Items[row].SubItems[5].Text = parToText(m.pType, m.pDef);
                row++;
            }
            dataListDrv.InvalidateColumn();
        }
        #endregion
    }
}
