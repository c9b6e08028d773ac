/*
 * Keeps a named group of parameter elements, keyed and ordered by parameter number, and moves
 * their values between a binary .sys file, the runtime parameter tables and data-bound UI tables.
 * Open copies the group's file into the memory configuration folder, reads the copy through
 * openfile, and falls back to the .old backup or to the defValue defaults. Save writes the file
 * only when the saved flag has been cleared, and first copies the previous file to .old. SetVal is
 * the path edits take to reach an element: it raises change events and clears the saved flag.
 * GetNameTable, SetResTable and GetAxisName build the rows that combo boxes and grids bind to,
 * with labels taken from the runtime axis, channel and spindle tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using AlnoTo;
using MiriRel;

using Params = AlnoTo.Direct.Parameters.Params;
using RtParams = AlnoTo.Parameters.Params;

namespace CalvoLio
{
    /// <summary>
    /// Class GroupElements
    /// contiene elementi basari tipo PAR
    /// tratta file .sys
    /// </summary>
    public class GroupElements
    {
        /// <summary>
        /// Lista dei parametri
        /// </summary>
        protected SortedList<uint, BaseElements> ElementsList;
        /// <summary>
        /// nome lista
        /// </summary>
        private string name;
        /// <summary>
        /// bindingsource utilizzato per le combobox
        /// </summary>
        private BindingSource bsRes;

        /// <summary>
        /// definisce la modalita di scrittura del parametro nel RT
        /// </summary>
        public writeEffect wrEff;

        /// <summary>
        /// Flag per il salvataggio delle modifiche
        /// </summary>
        protected bool saved = true;

        /// <summary>
        /// info number formatting
        /// </summary>
        protected NumberFormatInfo nfi = new NumberFormatInfo();

        /// <summary>
        /// contructor
        /// </summary>
        /// <param name="_name">name of the group</param>
        /// <param name="_listLength">list length</param>
        public GroupElements(string _name, int _listLength)
        {
            name = _name;
            // The list length is only the initial capacity of the sorted list, so more elements
            // can still be added beyond it.
            ElementsList = new SortedList<uint, BaseElements>(_listLength);
        }

        /// <summary>
        /// Aggiunge un parametro alla lista
        /// </summary>
        ///   <param name="_name">nome parametro</param>
        ///   <param name="_num">numero parametro</param>
        ///   <param name="_family">famiglia</param>
        ///   <param name="_type">tipo</param>
        ///   <param name="_help">id help</param>
        ///   <param name="_min">valore min</param>
        ///   <param name="_max">valore max</param>
        ///   <param name="_sec">livello sicurezza</param>
        ///   <param name="_effect">effetto nel RT</param>
        ///   <param name="_dim">dimensione parametro</param>
        ///   <param name="_dtype">data type</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public void Add(string _name, uint _num, Params.parFamily _family, Params.parType _type, uint _help, double _min, double _max, byte _sec, Params.parEffect _effect, Params.parDim _dim, TypeCode _dtype)
        {
            BaseElements be = new BaseElements(_name, _num, _family, _type, _help, _max, _min, _sec, _effect, _dim, _dtype);
            // SortedList.Add throws ArgumentException if the parameter number is already present,
            // so each number appears once per group. The list stays sorted by number, and that
            // order fixes the positional indexes used by the indexer, SetVal and the table
            // builders.
            ElementsList.Add(_num, be);
        }

        /// <summary>
        ///  Salva lelemeti nel file .sys
        /// </summary>
        /// <param name="_path">path del file</param>
        /// <returns>true : se ok</returns>
        public bool Save(string _path)
        {
            try
            {
                // When nothing has changed since the last open or save, no file is touched and the
                // call still reports success.
                if (!saved)
                {
                    // _path is concatenated directly, so it must already end with a directory
                    // separator. For a group named G the target is _path + "G.sys" and the backup
                    // is _path + "G.old".
                    string filename = _path + name + ".sys";

                    // guarda se il file creato esiste
                    //
                    bool exist = new FileInfo(filename).Exists;

                    // crea il file di backup prima di salvare il file
                    // effettivo
                    //
                    string oldFile = _path + name + ".old";
                    // The current file is copied over any previous backup. A missing file, as on
                    // the first save, is not an error. Any other copy failure is reported but does
                    // not stop the save.
                    try
                    {
                        File.Copy(filename, oldFile, true);
                    }
                    catch (FileNotFoundException)
                    {
                    }
                    catch
                    {
                        CMessages.SetMsgFromCSharp(3, 9, 63, 0, 0, 0, 0, name);
                    }

                    // FileMode.Create creates or truncates the file, so it holds exactly the
                    // records written here. Each element becomes one record: its number as a uint,
                    // then for every value slot an Int32 slot index followed by the value in the
                    // element's data type, then the Int32 marker 99.
                    using (BinaryWriter writer = new BinaryWriter(File.Open(filename, FileMode.Create)))
                    {
                        foreach (BaseElements el in ElementsList.Values)
                        {
                            writer.Write(el.Number);
                            for (int j = 0; j < el.values.Length; j++)
                            {
                                writer.Write(j);
                                // Each value is cast back to the element's declared type. For a
                                // DataType outside these cases, the slot index is still written
                                // but no value follows it.
                                switch (el.DataType)
                                {
                                    case TypeCode.Byte:
                                        writer.Write((byte)el.values[j]);
                                        break;
                                    case TypeCode.UInt32:
                                        writer.Write((uint)el.values[j]);
                                        break;
                                    case TypeCode.Int32:
                                        writer.Write((int)el.values[j]);
                                        break;
                                    case TypeCode.Single:
                                        writer.Write((float)el.values[j]);
                                        break;
                                    case TypeCode.Double:
                                        writer.Write((double)el.values[j]);
                                        break;
                                    case TypeCode.Int64:
                                        writer.Write((long)el.values[j]);
                                        break;
                                    case TypeCode.String:
                                        writer.Write((string)el.values[j]);
                                        break;
                                    default:
                                        break;
                                }
                            }

                            // This marker ends the element's record; openfile reads slot indexes
                            // until it meets it.
                            writer.Write(99);
                        }
                    }

                    // Listeners are told whether the file was newly created or overwritten, using
                    // the existence check made before writing.
                    TelmeDor.VELRETOREventClass.EventFileModifiedFire(filename, exist);
                    // The flag is cleared only after the whole file is written, so a failed write
                    // leaves the group marked unsaved and the next Save tries again.
                    saved = true;
                }
                return true;
            }
            catch
            {
                // Any failure in the save path ends here; the message names the group and the
                // method returns false.
                CMessages.SetMsgFromCSharp(3, 9, 64, 0, 0, 0, 0, name);
                return false;
            }
        }


        /// <summary>
        /// apre il file .sys
        /// </summary>
        /// <param name="_path">path del file</param>
        /// <returns>true, se ok</returns>
        public bool Open(string _path)
        {
            try
            {
                string filename = _path + name + ".sys";
                // The data is read from a copy in the memory configuration folder, not from _path
                // itself, and that copy is overwritten on each open.
                string newPath = TelmeDor.Config.PathNameMemConfig + name + ".sys";

                File.Copy(filename, newPath, true);
                openfile(newPath);
                // Loading goes through SetVal, which clears the flag, so it is reset here and a
                // freshly opened file counts as unchanged.
                saved = true;
                return true;
            }
            catch (FileNotFoundException)
            {
                // When there is no .sys file, the subclass defaults are loaded and the group is
                // marked unsaved so that the following Save creates the file. Open then returns
                // whatever Save returns.
                defValue();
                CMessages.SetMsgFromCSharp(3, 9, 66, 0, 0, 0, 0, name);
                saved = false;
                return Save(_path);
            }
            catch
            {
                try
                {
                    // Any other failure, such as an unreadable file, falls back to the .old backup
                    // written by Save. Open returns false even when the backup loads, so the
                    // caller can tell the primary file was not used.
                    string filename = _path + name + ".old";
                    openfile(filename);
                    CMessages.SetMsgFromCSharp(3, 9, 65, 0, 0, 0, 0, name);
                    return false;
                }
                catch
                {
                    // If the backup also fails, defaults are loaded; unlike the missing-file case,
                    // this path does not save them.
                    defValue();
                    CMessages.SetMsgFromCSharp(3, 9, 66, 0, 0, 0, 0, name);
                    return false;
                }
            }
        }

        /// <summary>
        /// apre e legge il file richiesto
        /// </summary>
        /// <param name="_filename">file da aprire</param>
        private void openfile(string _filename)
        {
            uint elementId = 0;
            int idxEl = -1;
            int idxVal = -1;
            BaseElements be;
            string val = "";
            // Reads records in the layout Save writes until the end of the stream. Each record
            // starts with a uint parameter number. Values are read as strings so they can go
            // through the same SetVal path as user edits.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(_filename)))
            {
                while (reader.BaseStream.Length > reader.BaseStream.Position)
                {
                    elementId = reader.ReadUInt32();
                    // Only numbers present in this group are loaded. The element's position in the
                    // sorted list is looked up because SetVal works on list positions.
                    if (ElementsList.TryGetValue(elementId, out be))
                    {
                        idxEl = ElementsList.IndexOfKey(elementId);
                        // Each entry is an Int32 slot index followed by one value, and the marker
                        // 99 ends the element's record.
                        while ((idxVal = reader.ReadInt32()) != 99)
                        {
                            {
                                // The value is read in full even when it is discarded below;
                                // otherwise the next index would be read from the middle of a
                                // value.
                                switch (be.DataType)
                                {
                                    case TypeCode.Byte:
                                        val = reader.ReadByte().ToString();
                                        break;
                                    case TypeCode.UInt32:
                                        val = reader.ReadUInt32().ToString();
                                        break;
                                    case TypeCode.Int32:
                                        val = reader.ReadInt32().ToString();
                                        break;
                                    case TypeCode.Single:
                                        // A new NumberFormatInfo gives culture-independent
                                        // formatting, so the decimal separator is a dot whatever
                                        // the machine culture.
                                        val = Convert.ToString(reader.ReadSingle(), new NumberFormatInfo());
                                        break;
                                    case TypeCode.Double:
                                        val = Convert.ToString(reader.ReadDouble(), new NumberFormatInfo());
                                        break;
                                    case TypeCode.Int64:
                                        val = reader.ReadInt64().ToString();
                                        break;
                                    case TypeCode.String:
                                        val = reader.ReadString();
                                        break;
                                }
                                if (idxVal < 0 || idxVal >= be.values.Length)
                                    continue;   // a value beyond the element's size: read, not set
                                // With writeEffect.Never the value is stored directly on the
                                // element, bypassing the group's SetVal, so no modification event,
                                // message or unsaved flag results. Otherwise the value goes
                                // through SetVal, and elements whose Effect is None are also
                                // written out at once with WriteParam.
                                if (this.wrEff != writeEffect.Never)
                                {
                                    SetVal(idxEl, idxVal, val);
                                    if (be.Effect == Params.parEffect.None)
                                    {
                                        be.WriteParam(idxVal);
                                    }
                                }
                                else
                                    be.SetVal(idxVal, val);     // held and sent, not applied to the PC
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cerca un elemento nella lista
        /// </summary>
        /// <param name="_number">numero elemento da cercare</param>
        /// <returns>posizione elemento nella lista</returns>
        public int SearchNumber(uint _number)
        {
            // IndexOfKey returns -1 when the number is not in the group. The result is a list
            // position for use with the indexer, not a parameter number.
            return ElementsList.IndexOfKey(_number);
        }

        /// <summary>
        /// Indexer
        /// </summary>
        /// <param name="index">indice di ricerca</param>
        /// <returns>elemento</returns>
        public BaseElements this[int index]
        {
            get
            {
                // The index is a position in ascending parameter-number order, not a parameter
                // number: in a group holding 3100 and 3113, this[1] is 3113.
                return ElementsList.Values[index];
            }
        }

        /// <summary>
        /// Gets count
        /// </summary>
        public int Count
        {
            get
            {
                return ElementsList.Count;
            }
        }

        /// <summary>
        /// Gets name of the list
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// default value
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        protected virtual void defValue()
        {
            throw new ArgumentNullException();
        }

        /// <summary>
        /// get values form RT
        /// </summary>
        /// <returns></returns>
        public bool GetValuesFromRt()
        {
            // Stops at the first element that fails and returns false; elements before it have
            // already been refreshed and the rest are left untouched.
            for (int i = 0; i < this.Count; i++)
            {
                if (!this[i].GetValuesFromRt())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// set VAL of an element ListIndex, valIdex
        /// </summary>
        /// <param name="listIndex">list index</param>
        /// <param name="valIndex">val index</param>
        /// <param name="value">value to set</param>
        public virtual void SetVal(int listIndex, int valIndex, string value)
        {
            // When modification events are enabled, the old value is read first so that a change
            // can be logged after the element is updated.
            if (ParamClass.SendModifiedEvent)
            {
                string oldValue = ElementsList.Values[listIndex].GetValOnlyString(valIndex);

                ElementsList.Values[listIndex].SetVal(valIndex, value);

                // sincro nomi assi con nomi canali
                //
                if (ElementsList.Values[listIndex].Number == 3)
                {
                    // For parameter number 3 the value is also copied to the runtime channel name
                    // at the same slot, so valIndex must then be within the Channel array.
                    RtParams.Channel[valIndex].Name = value;
                }

                // The event is raised on every call, even when the value is unchanged; only the
                // message below depends on an actual change.
                RtParams.EventParModifiedFire((int)ElementsList.Values[listIndex].Number, valIndex);

                // se vario modificare
                //
                if (oldValue != value)
                {
                    // The logged text has the form N3[0] =old -> new, giving the parameter number,
                    // the slot index and both values.
                    CMessages.SetMsgFromCSharp(0, 9, 77, 0, 0, 0, 0, "N" + ElementsList.Values[listIndex].Number + "[" + valIndex + "] =" + oldValue + " -> " + value);
                }
            }
            else
            {
                // With events disabled, the value is set without any event or message.
                ElementsList.Values[listIndex].SetVal(valIndex, value);
            }

            // Both branches mark the group as modified, so the next Save writes the file.
            this.saved = false;
        }

        /// <summary>
        /// Gets result table of an element ListIndex
        /// </summary>
        /// <param name="listIdx">index of the list</param>
        /// <returns>table of result</returns>
        public virtual DataTable GetResTable(int listIdx)
        {
            return ElementsList.Values[listIdx].ResTable;
        }

        /// <summary>
        /// Gets BindingSource ResType of an element ListIndex
        /// </summary>
        /// <param name="listIdx">index of the list</param>
        /// <returns>BindingSource of result</returns>
        public virtual BindingSource GetResBind(int listIdx)
        {
            // Each call creates a new BindingSource over the element's result table and keeps it
            // in bsRes, so a later ChangeBsPos moves this latest source.
            return bsRes = new BindingSource(GetResTable(listIdx), "");
        }

        /// <summary>
        /// Change BindingSource position
        /// </summary>
        /// <param name="listIdx">index of the list</param>
        /// <param name="elementIdx">index of the element</param>
        public void ChangeBsPos(int listIdx, int elementIdx)
        {
            try
            {
                // If no source has been bound yet, one is created over the element's result table.
                if (bsRes == null)
                    bsRes = new BindingSource(ElementsList.Values[listIdx].ResTable, "");
                // The row whose Idx equals the element's current value in that slot becomes
                // current, and the slot's filter string limits the visible rows. Any failure, such
                // as an index out of range or an invalid filter, is ignored.
                bsRes.Position = bsRes.Find("Idx", ElementsList.Values[listIdx].values[elementIdx]);
                bsRes.Filter = ElementsList.Values[listIdx].ResFilter[elementIdx];
            }
            catch { }
        }

        /// <summary>
        /// Get name table
        /// </summary>
        /// <param name="usedValue">If is true, get only choosen value</param>
        /// <param name="listIdx">index of the list</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public virtual DataTable GetNameTable(bool usedValue, int listIdx)
        {
            // Builds a four-column table: Idx is read-only and unique and serves as the primary
            // key, Name is read-only, and Mch Value and User Value are editable.
            DataTable Table1 = new DataTable("NameTable");
            DataColumn Column;
            DataRow Row;
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];

            Column = new DataColumn("Idx", Type.GetType("System.Int32"));
            Column.Caption = "Idx";
            Column.ReadOnly = true;
            Column.Unique = true;
            PrimaryKeyColumns[0] = Column;
            Table1.Columns.Add(Column);

            Column = new DataColumn("Name", Type.GetType("System.String"));
            Column.Caption = "Name";
            Column.ReadOnly = true;
            Table1.Columns.Add(Column);

            Column = new DataColumn("Mch Value", Type.GetType("System.String"));
            Column.ReadOnly = false;
            Table1.Columns.Add(Column);

            Column = new DataColumn("User Value", Type.GetType("System.String"));
            Column.ReadOnly = false;
            Table1.Columns.Add(Column);

            // set name table
            //
            Params.parFamily myF = ElementsList.Values[listIdx].FamilyName;

            // One row is added per slot of the element's family. Idx is the zero-based slot while
            // the label counts from one, so axis slot 0 is shown as A1 followed by its runtime
            // name. Families not handled here give a table with columns but no rows.
            switch (myF)
            {
                case Params.parFamily.Axes:
                    for (int i = 0; i < RtParams.Axis.Length; i++)
                    {
                        // With usedValue true only axes assigned to a channel, that is Ch greater
                        // than zero, are listed; with false all axes are.
                        if (RtParams.Axis[i].Ch > 0 || usedValue == false)
                        {
                            Row = Table1.NewRow();
                            Row[0] = i;
                            Row[1] = "A" + (i + 1).ToString() + "-" + RtParams.Axis[i].Name;
                            // Mch Value is always left empty here, while User Value holds the
                            // element's current value for the slot.
                            Row[2] = ""; // mch val
                            Row[3] = ElementsList.Values[listIdx].GetVal(i); // user val
                            Table1.Rows.Add(Row);
                        }
                    }

                    break;
                case Params.parFamily.Channels:
                    for (int i = 0; i < RtParams.Channel.Length; i++)
                    {
                        // Channels are filtered by their Used flag in the same way.
                        if (RtParams.Channel[i].Used || usedValue == false)
                        {
                            Row = Table1.NewRow();
                            Row[0] = i;
                            Row[1] = "L" + (i + 1).ToString() + "-" + RtParams.Channel[i].Name;
                            Row[2] = ""; // mch val
                            Row[3] = ElementsList.Values[listIdx].GetVal(i); // user val
                            Table1.Rows.Add(Row);
                        }
                    }

                    break;
                case Params.parFamily.Spindles:
                    for (int i = 0; i < RtParams.Spindle.Length; i++)
                    {
                        // Spindles, machine groups and PLC handles always list every slot and
                        // ignore usedValue.
                        Row = Table1.NewRow();
                        Row[0] = i;
                        Row[1] = "S" + (i + 1).ToString() + "-" + RtParams.Spindle[i].Name;
                        Row[2] = ""; // mch val
                        Row[3] = ElementsList.Values[listIdx].GetVal(i); // user val
                        Table1.Rows.Add(Row);
                    }

                    break;
                case Params.parFamily.MachineGroup:
                    for (int i = 0; i < TelmeDor.Config.NumberOfMachineGroups; i++)
                    {
                        Row = Table1.NewRow();
                        Row[0] = i;
                        Row[1] = "T" + (i + 1).ToString();
                        Row[2] = ""; // mch val
                        Row[3] = ElementsList.Values[listIdx].GetVal(i); // user val
                        Table1.Rows.Add(Row);
                    }

                    break;
                case Params.parFamily.Common:
                    // A Common parameter has a single slot, index 0.
                    Row = Table1.NewRow();
                    Row[0] = 0;
                    Row[1] = "Common";
                    Row[2] = ""; // mch val
                    Row[3] = ElementsList.Values[listIdx].GetVal(0); // user val
                    Table1.Rows.Add(Row);
                    break;
                case Params.parFamily.PLC_HNDL:
                    for (int i = 0; i < TelmeDor.Config.NumberOfPLCHwNumber; i++)
                    {
                        Row = Table1.NewRow();
                        Row[0] = i;
                        Row[1] = "HNDL" + (i + 1).ToString();
                        Row[2] = ""; // mch val
                        Row[3] = ElementsList.Values[listIdx].GetVal(i); // user val
                        Table1.Rows.Add(Row);
                    }

                    break;
            }

            // The primary key is set after the rows are added; the unique Idx column already
            // rejects duplicate keys.
            Table1.PrimaryKey = PrimaryKeyColumns;
            return Table1;
        }

        /// <summary>
        /// Create result table
        /// </summary>
        /// <param name="listIdx">index of the list</param>
        /// <param name="_family">family of parameter</param>
        protected void SetResTable(int listIdx, Params.parFamily _family)
        {
            // Any exception ends the build silently and can leave a partly filled result table.
            try
            {
                // The result table is cleared first, so the entries added below replace any
                // previous list.
                ElementsList.Values[listIdx].ResTable = null;

                // serch assi
                //
                if (_family == Params.parFamily.Axes)
                {
                    // Every family list starts with key 0 for the not-used entry, and real entries
                    // use one-based keys. A stored value of 0 therefore means nothing is selected,
                    // and a value of 3 refers to slot index 2.
                    ElementsList.Values[listIdx].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
                    for (int i = 0; i < RtParams.Axis.Length; i++)
                    {
                        // solo se usato
                        //
                        if (RtParams.Axis[i].Ch > 0)
                        {
                            // Only axes assigned to a channel are offered, and the extra argument
                            // passed is the axis's channel number minus one.
                            ElementsList.Values[listIdx].AddResVal(i + 1, "A" + (i + 1) + "-" + RtParams.Axis[i].Name, RtParams.Axis[i].Ch - 1);
                        }
                    }
                }

                // serch canali
                //
                else if (_family == Params.parFamily.Channels)
                {
                    ElementsList.Values[listIdx].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
                    for (int i = 0; i < RtParams.Channel.Length; i++)
                    {
                        // solo se usato
                        //
                        if (RtParams.Channel[i].Used)
                        {
                            ElementsList.Values[listIdx].AddResVal(i + 1, "L" + (i + 1) + "-" + RtParams.Channel[i].Name);
                        }
                    }
                }

                // search mandrini
                //
                else if (_family == Params.parFamily.Spindles)
                {
                    ElementsList.Values[listIdx].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
                    for (int i = 0; i < RtParams.Spindle.Length; i++)
                    {
                        ElementsList.Values[listIdx].AddResVal(i + 1, "S" + (i + 1).ToString() + "-" + RtParams.Spindle[i].Name);
                    }
                }

                // search drive
                //
                else if (_family == Params.parFamily.Drive)
                {
                    ElementsList.Values[listIdx].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
                    // Drive entries cover spindles and axes together. Labels count from zero and
                    // keys from one, so with 2 spindles and 4 axes the keys are 1 to 6, labelled
                    // Drive[0] to Drive[5].
                    for (int i = 0; i < RtParams.Spindle.Length + RtParams.Axis.Length; i++)
                    {
                        ElementsList.Values[listIdx].AddResVal(i + 1, "Drive[" + i.ToString() + "]");
                    }
                }

                // search analog out
                //
                else if (_family == Params.parFamily.All)
                {
                    // The All family combines used axes, keyed from 1, with analog outputs keyed
                    // from 100, so analog output 0 is key 100 labelled ANOUT0. The two ranges stay
                    // apart while there are fewer than 100 axes.
                    ElementsList.Values[listIdx].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
                    for (int i = 0; i < RtParams.Axis.Length; i++)
                    {
                        // solo se usato
                        //
                        if (RtParams.Axis[i].Ch > 0)
                        {
                            ElementsList.Values[listIdx].AddResVal(i + 1, "A" + (i + 1) + "-" + RtParams.Axis[i].Name, RtParams.Axis[i].Ch - 1);
                        }
                    }

                    for (int i = 0; i < TelmeDor.Config.NumberOfAnalog; i++)
                    {
                        ElementsList.Values[listIdx].AddResVal(i + 100, "ANOUT" + i.ToString(), -1);
                    }
                }

                // search plc number
                //
                else if (_family == Params.parFamily.PLC_HNDL)
                {
                    ElementsList.Values[listIdx].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
                    // PLC handle entries are keyed 1 to NumberOfPLCHwNumber and labelled HNDL1
                    // upward.
                    for (int i = 0; i < TelmeDor.Config.NumberOfPLCHwNumber; i++)
                    {
                        ElementsList.Values[listIdx].AddResVal(i + 1, "HNDL" + (i + 1));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get ASSE names relatives to a channel
        /// </summary>
        /// <param name="ch">number of the channel</param>
        /// <param name="usedValue">if is true, get only choosen value</param>
        /// <returns></returns>
        public DataTable GetAxisName(int ch, bool usedValue)
        {
            // Builds a two-column table in which key 0 is the not-used entry and the other keys
            // are one-based axis slots, the same keys SetResTable uses for axes.
            DataTable Table1 = new DataTable("NameTable");
            DataColumn Column;
            DataRow Row;
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];

            Column = new DataColumn("Idx", System.Type.GetType("System.Int32"));
            Column.Caption = "Idx";
            Column.ReadOnly = true;
            Column.Unique = true;
            PrimaryKeyColumns[0] = Column;
            Table1.Columns.Add(Column);

            Column = new DataColumn("Name", System.Type.GetType("System.String"));
            Column.Caption = "Name";
            Column.ReadOnly = true;
            Table1.Columns.Add(Column);

            Row = Table1.NewRow();
            Row[0] = 0;
            Row[1] = CalvoLio_Resource.Table_NotUsed;
            Table1.Rows.Add(Row);
            for (int i = 0; i < RtParams.Axis.Length; i++)
            {
                // An axis is listed only when its channel equals ch, and usedValue true also
                // excludes axes with no channel. So ch 0 with usedValue false lists the unassigned
                // axes, while with usedValue true only the not-used row remains.
                if (RtParams.Axis[i].Ch > 0 || usedValue == false)
                {
                    if (RtParams.Axis[i].Ch == ch)
                    {
                        Row = Table1.NewRow();
                        Row[0] = i + 1;
                        Row[1] = "A" + (i + 1).ToString() + "-" + RtParams.Axis[i].Name;
                        Table1.Rows.Add(Row);
                    }
                }
            }

            Table1.PrimaryKey = PrimaryKeyColumns;
            return Table1;
        }

        /// <summary>
        /// Get ASSE names relatives to a channel with analog out
        /// </summary>
        /// <param name="ch">number of the channel</param>
        /// <param name="usedValue">if is true, get only choosen value</param>
        /// <param name="AnOut">definizione analog out</param>
        /// <returns></returns>
        public DataTable GetAxisName(int ch, bool usedValue, bool AnOut)
        {
            // When AnOut is set, analog output rows are appended keyed from 100, matching the All
            // family entries built by SetResTable.
            DataTable Table1 = GetAxisName(ch, usedValue);
            if (AnOut)
            {
                // analog out
                //
                DataRow Row;
                for (int i = 0; i < TelmeDor.Config.NumberOfAnalog; i++)
                {
                    Row = Table1.NewRow();
                    Row[0] = i + 100;
                    Row[1] = "ANOUT" + i.ToString();
                    Table1.Rows.Add(Row);
                }
            }

            return Table1;
        }
    }
}
