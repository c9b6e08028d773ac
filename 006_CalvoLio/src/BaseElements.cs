/*
 * Holds one configurable parameter's description together with one value per instance of its
 * family: each axis, channel, machine group, spindle or PLC hardware number, or a single slot for
 * COMMON. SetVal turns text into a typed value through CheckValue, which parses it by the
 * element's TypeCode and checks it against min and max, stores it in values and then pushes it out
 * with WriteParam. ReadParam and GetValuesFromRt read values back from the AlnoTo parameter store.
 * GetVal turns a stored value into display text, using the optional label table that AddResVal
 * builds. The idx argument of the per-instance methods selects the slot in values.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using TelmeDor;

namespace CalvoLio
{
	#region BaseElements : Class
	/// <summary>
	///   Base elements to make element.
	/// </summary>
	public class BaseElements
	{
		#region variable
		private uint number;
		private AlnoTo.Direct.Parameters.Params.parType dialogType;
		private uint help;
		private double max;
		private double min;
		private System.String name;
		private byte security;
		private AlnoTo.Direct.Parameters.Params.parEffect effect;
		private AlnoTo.Direct.Parameters.Params.parDim dimension;
		/// <summary>
		/// Stays Byte whenever the dialog type is DIALOG_BIT, whatever type the caller passed.
		/// </summary>
		private System.TypeCode dataType;
		int cppIdx = -1;
		/// <summary>
		/// One boxed value per family instance, null until set; SetVal stores the typed object that
		/// CheckValue returns, for example a Byte for byte parameters.
		/// </summary>
		public System.Object[] values;
		/// <summary>
		/// Optional label table keyed by value; while it is null, GetVal and ReadParam show plain
		/// numbers.
		/// </summary>
		private System.Data.DataTable resValues = null;
		private AlnoTo.Direct.Parameters.Params.parFamily family;
		/// <summary>
		/// Sized to match values in the constructor.
		/// </summary>
		public System.String[] ResFilter;
		#endregion

		#region Constructor
		///<summary> 
		///   construct to make parameters Element.
		///</summary>
		/// <param name="_name">Parameters Name</param>
		/// <param name="_num">Parameteres Number</param>
		/// <param name="_family">Family Name ePrmFamily</param>
		/// <param name="_type">Dialog Type attribute</param>
		/// <param name="_help">Help ID in NCTViewer</param>
		/// <param name="_max">Maximum value at set</param>
		/// <param name="_min">Minimum value at set</param>
		/// <param name="_sec">Security level</param>
		/// <param name="_effect">Effect attribute</param>
		/// <param name="_dim">Dimension attribute</param>
		/// <param name="_dtype">Data Type attribute</param>
		public BaseElements(String _name, uint _num, 
			AlnoTo.Direct.Parameters.Params.parFamily _family,
			AlnoTo.Direct.Parameters.Params.parType _type,  
			uint _help, double _max, double _min, byte _sec,
			AlnoTo.Direct.Parameters.Params.parEffect _effect,
			AlnoTo.Direct.Parameters.Params.parDim _dim, 
			TypeCode _dtype) 
		{		
			this.number = _num;
			this.family = _family;
			this.dialogType = _type;			
			this.help = _help;
			this.max = _max;
			this.min = _min;
			this.name = _name;
			this.security = _sec;
			this.dimension = _dim;

			// A bit dialog keeps its bits in one byte, so forcing Byte here lets GetVal,
			// GetValBool and the byte cases of WriteParam and ReadParam unbox or convert the
			// stored value as a byte.
			if(_type == AlnoTo.Direct.Parameters.Params.parType.DIALOG_BIT)
			{
				this.dataType = TypeCode.Byte;
			}
			else 
			{
				this.dataType = _dtype;
			}
			
			int size = 0;

			// The family sets how many instance slots the element has: with NumberOfChannels at 2,
			// a CHANNEL element gets two slots. A family not listed leaves size at 0, which gives
			// empty arrays, so any index into them throws.
			switch (this.family)
			{
				case AlnoTo.Direct.Parameters.Params.parFamily.AXIS :
					size = TelmeDor.Config.NumberOfAxes;
					break;
				case AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL :
					size = TelmeDor.Config.NumberOfChannels;
					break;
				case AlnoTo.Direct.Parameters.Params.parFamily.COMMON :
					size = 1;
					break;
				case AlnoTo.Direct.Parameters.Params.parFamily.GROUP :
					size = TelmeDor.Config.NumberOfMachineGroups;
					break;
				case AlnoTo.Direct.Parameters.Params.parFamily.SPINDLE :
					size = TelmeDor.Config.NumberOfSpindles;
					break;
				case AlnoTo.Direct.Parameters.Params.parFamily.PLC_HW :
					size = TelmeDor.Config.NumberOfPLCHwNumber;
					break;
			}
			// values and ResFilter always have the same length, and every entry starts as null.
			this.values = new Object[size];
			this.ResFilter = new System.String[size];

			this.effect = _effect;
		}
		#endregion
		#region propety
		/// <summary>
		/// Name : Parameter Element 'Nunmber' value.
		/// </summary>
		public uint Number
		{
			get 
			{
				return this.number;
			}
		}
		/// <summary>
		/// Name : Parameter Element 'Data Type' value.
		/// </summary>
		public TypeCode DataType
		{
			get 
			{
				return this.dataType;
			}
		}
		/// <summary>
		/// Name : Parameter Element 'DialogType' value.
		/// </summary>
		public AlnoTo.Direct.Parameters.Params.parType DialogType
		{
			get 
			{
				return this.dialogType;
			}
		}
		/// <summary>
		/// Name : Parameter Element 'Family' value.
		/// </summary>
		public AlnoTo.Direct.Parameters.Params.parFamily FamilyName
		{
			get
			{
				return this.family;
			}
		}
		/// <summary>
		/// Name : Parameter Element 'Name' value.
		/// </summary>
		public String Name
		{
			get 
			{
				return this.name;
			}
		}
		/// <summary>
		/// Name : Parameter Element 'Max' value.
		/// </summary>
		public double Max
		{
			get 
			{
				return this.max;
			}
			set
			{
				this.max = value;
			}
		}
		/// <summary>
		/// Name : Parameter Element 'Min' value.
		/// </summary>
		public double Min
		{
			get 
			{
				return this.min;
			}
			set
			{
				this.min = value;
			}
		}
		/// <summary>
		/// Name : Parameter Element 'Effect' value.
		/// </summary>
		public AlnoTo.Direct.Parameters.Params.parEffect Effect
		{
			get 
			{
				return this.effect;
			}
		}
		/// <summary>
		/// Name : Parameter Element 'Help' Topic Id value.
		/// </summary>
		public uint Help
		{
			get 
			{
				return this.help;
			}
		}
		/// <summary>
		/// Name : Parameter Element 'Security' Level value.
		/// </summary>
		public byte Security
		{
			get 
			{
				return this.security;
			}
		}
		/// <summary>
		/// Name : Parameter Element 'Dimension' Touple value.
		/// </summary>
		public AlnoTo.Direct.Parameters.Params.parDim Dimension
		{
			get 
			{
				return this.dimension;
			}
		}
		#endregion
		#region Get Methods
		/// <summary>
		/// Returns "" for an unset slot. Without a label table it returns the number as invariant
		/// text. A bit dialog is shown in binary, and any other dialog shows the label that
		/// GetTableVal finds for the value.
		/// </summary>
		public String GetVal(int idx)
		{
			if(this.values[idx] == null)
				return "";

			if(this.resValues == null)
			{
				// A freshly created NumberFormatInfo carries invariant settings, so 1.5 is written
				// as "1.5" whatever the current culture is.
				return Convert.ToString(values[idx], new System.Globalization.NumberFormatInfo());
			}
			else
			{
				if (dialogType != AlnoTo.Direct.Parameters.Params.parType.DIALOG_BIT)
				{
					if (this.dataType == TypeCode.Byte)
					{
						// Unboxing with (byte) works only because CheckValue stored a Byte for
						// byte elements.
						return GetTableVal((byte)values[idx]);
					}
					else
					{
						return GetTableVal(Convert.ToUInt32(values[idx]));
					}
				}
				else
				{
					// Binary text, so a stored 5 comes back as "101".
					return Convert.ToString((byte)this.values[idx], 2);
				}
			}
		}
		/// <summary>
		/// Unlike GetVal, this returns null for an unset slot and never looks at the label table.
		/// </summary>
		public String GetValOnlyString(int idx)
		{
			if(this.values[idx]==null)
				return null;

			return Convert.ToString(values[idx], new System.Globalization.NumberFormatInfo());
		}

		/// <summary>
		/// Tests bit num of the byte stored at idx: a value of 5 gives true for num 0 and 2 and
		/// false for num 1.
		/// </summary>
		public bool GetValBool(int idx, int num)
		{
			return (((byte)values[idx] & (1<<num))!=0);
		}
		/// <summary>
		/// Looks up the row whose Idx key equals value and returns its Name column, or "" when no
		/// row matches. It needs a label table, since it reads resValues without checking it for
		/// null.
		/// </summary>
		public String GetTableVal(uint value)
		{
			System.Data.DataRow dr= this.resValues.Rows.Find(value);
			if(dr == null)
				return "";

			return (String)dr[1];
		}
		#endregion
		#region Set Methods
		/// <summary>
		/// Name : Set Value.
		/// </summary>
		/// <param name="idx">Index in target element</param>
		/// <param name="value">Value</param>
		/// <exception cref="ArgumentException">value error occuried</exception>
		public void SetVal(int idx, String value)
		{
			/// value setting and check
			this.values[idx] = CheckValue(value);
			/// write to shared memory
			WriteParam(idx);
		}
		/// <summary>
		/// Name : Check Value type.
		/// </summary>
		/// <param name="value">Value</param>
		/// <returns>checked value</returns>
		/// <exception cref="ArgumentException">value error occuried</exception>
		public Object CheckValue(String value)
		{
			// A data type that the switch does not list keeps this boxed int 0 and still goes
			// through the range check below.
			Object target = 0;
			try
			{
				switch (this.dataType)
				{		
					case TypeCode.Byte :		
						// Every parse uses invariant number formatting. Integer types accept only
						// integer text, so "1.5" fails for Byte, UInt32, Int32 and Int64.
						target = Byte.Parse(value, System.Globalization.NumberStyles.Integer, new System.Globalization.NumberFormatInfo());
						break;
					case TypeCode.UInt32 :		
						target = UInt32.Parse(value, System.Globalization.NumberStyles.Integer, new System.Globalization.NumberFormatInfo());
						break;
					case TypeCode.Int32 :
						target = Int32.Parse(value, System.Globalization.NumberStyles.Integer, new System.Globalization.NumberFormatInfo());
						break;
					case TypeCode.Int64 :
						target = Int64.Parse(value, System.Globalization.NumberStyles.Integer, new System.Globalization.NumberFormatInfo());
						break;
					case TypeCode.Single :	
						target = Single.Parse(value, System.Globalization.NumberStyles.Float, new System.Globalization.NumberFormatInfo());	
						break;
					case TypeCode.Double:	
						target = Double.Parse(value, System.Globalization.NumberStyles.Float, new System.Globalization.NumberFormatInfo());
						break;
					// Strings return right away, so they skip the numeric range check.
					case TypeCode.String :
						return value;
				}
			}
			catch(FormatException)
			{
				// Both parse failures and out-of-range values for the type come back as
				// ArgumentException naming the expected type, so callers handle a single exception
				// type. A null value raises ArgumentNullException from Parse, and that one is not
				// converted.
				throw new System.ArgumentException(CalvoLio_Resource.StrVal_Type + this.dataType.ToString());
			}
			catch(System.OverflowException)
			{
				throw new System.ArgumentException(CalvoLio_Resource.StrVal_Type + this.dataType.ToString());
			}
			// The range check runs on the text again as a double, so the same bounds apply to
			// every numeric type. For example, "200" for a Byte element with max 100 passes
			// Byte.Parse, but MaxMin then throws.
			double val = Double.Parse(value, System.Globalization.NumberStyles.Float, new System.Globalization.NumberFormatInfo());
			this.MaxMin(val);
			return target;
		}
		/// <summary>
		/// Name : Check min and max.
		/// </summary>
		/// <param name="value">Value</param>
		protected void MaxMin(double value)
		{
			// Both bounds are inclusive: with max 3, the value 3 passes and 4 throws with the max
			// text followed by " 3". Max and Min can be changed through their setters, and later
			// checks use the new bounds.
			if(value > this.max)
				throw new System.ArgumentException(CalvoLio_Resource.StrVal_Max + " " + this.max.ToString());
			if(value < this.min)
				throw new System.ArgumentException(CalvoLio_Resource.StrVal_Min + " " + this.min.ToString());
		}
		#endregion
		#region Filter
		/// <summary>
		/// Adds a label with filter -1.
		/// </summary>
		public void AddResVal(int idx, String name)
		{
			AddResVal(idx, name, -1);
		}
		public void AddResVal(int idx, String name, int iFilt)
		{
			System.Data.DataRow dr;
			// The table is created on the first call and then reused. Idx is its unique primary
			// key, which Rows.Find in GetTableVal depends on.
			if(resValues == null)
			{
				resValues = new System.Data.DataTable("Result");
				System.Data.DataColumn [] dc = new System.Data.DataColumn [1] ;

				// The key column takes the type of idx, which is Int32.
				System.Data.DataColumn o = new System.Data.DataColumn("Idx", idx.GetType());
				o.ReadOnly = true;
				o.Unique = true;
				dc[0] =  o; 
				resValues.Columns.Add(o);
		
				o = new System.Data.DataColumn("Name", name.GetType());
				o.ReadOnly = true;
				resValues.Columns.Add(o);

				o = new System.Data.DataColumn("Filter", iFilt.GetType());
				o.ReadOnly = true;
				resValues.Columns.Add(o);

				resValues.PrimaryKey = dc;
			}
			// ReadOnly columns can still be filled on a new row before it is added. Adding a
			// second row with the same idx violates the unique key and makes Rows.Add throw.
			dr= this.resValues.NewRow();
			dr[0] = idx;
			dr[1] = name;
			dr[2] = iFilt;

			resValues.Rows.Add(dr);
		}

		/// <summary>
		/// Assigning null here turns labels off again for GetVal and ReadParam.
		/// </summary>
		public System.Data.DataTable ResTable
		{
			get
			{
				return resValues;
			}
			set
			{
				resValues = value;
			}
		}
		#endregion

		#region Read and Write method
		/// <summary>
		/// Name : Write Parameter to Shared memory.
		/// </summary>
		/// <param name="idx">Index of Element</param>
		public void WriteParam(int idx)
		{
			// Sends the slot's value through the Params setter that fits the data type. A nonzero
			// return code, or any exception thrown during the call, is reported with a message box
			// and a message that carries " N" plus the parameter number padded to four digits:
			// parameter 204 gives " N0204". Errors are never rethrown, so the caller cannot tell
			// whether the write succeeded, and a data type that is not listed writes nothing.
			Int32 ret;
			try
			{
				switch (this.dataType)
				{
					/// integer type
					case TypeCode.Int32 :
					case TypeCode.UInt32 :		
					case TypeCode.Int64 :		
						// Int32, UInt32 and Int64 all go through SetInt64 and pass their own
						// TypeCode with the value.
						AlnoTo.Direct.Parameters.Params.ePrmCaller iCaler = AlnoTo.Direct.Parameters.Params.ePrmCaller.TM_Viewer;	
						ret = AlnoTo.Direct.Parameters.Params.SetInt64(Number, (uint) idx, 
							this.dataType, 
							iCaler, 
							Convert.ToInt64(this.values[idx]));
						if (0 != ret)
						{
							VELRETORMessageBox.Show ((Control) null, CalvoLio_Resource.Param_Write_Err + " N" + this.number.ToString("D4") , "Error");
							MiriRel.CMessages.SetMsgFromCSharp((uint) MiriRel.ESourceType.S_PARAMETER, (uint) MiriRel.EMsgType.Error, 73, 0, 0, 0, 0.0, " N" + this.number.ToString("D4") );
						}
						break;

					/// double type
					case TypeCode.Single :
					case TypeCode.Double :	
						ret = AlnoTo.Direct.Parameters.Params.SetDouble(Number, (uint) idx, 
							AlnoTo.Direct.Parameters.Params.ePrmCaller.TM_Viewer, 
							Convert.ToDouble(this.values[idx]));
						if (0 != ret)
						{
							VELRETORMessageBox.Show ((Control) null, CalvoLio_Resource.Param_Write_Err + " N" + this.number.ToString("D4") , "Error");
							MiriRel.CMessages.SetMsgFromCSharp((uint) MiriRel.ESourceType.S_PARAMETER, (uint) MiriRel.EMsgType.Error, 73, 0, 0, 0, 0.0, " N" + this.number.ToString("D4"));
						}
						break;
					/// byte type
					case TypeCode.Byte :	
						// Bytes also go through SetInt64, widened after Convert.ToByte.
						ret = AlnoTo.Direct.Parameters.Params.SetInt64 (Number, (uint) idx, 
							this.dataType, 
							AlnoTo.Direct.Parameters.Params.ePrmCaller.TM_Viewer, 
							(Int64) Convert.ToByte(this.values[idx]));
						if (0 != ret)
						{
							VELRETORMessageBox.Show ((Control) null, CalvoLio_Resource.Param_Write_Err + " N" + this.number.ToString("D4") , "Error");
							MiriRel.CMessages.SetMsgFromCSharp((uint) MiriRel.ESourceType.S_PARAMETER, (uint) MiriRel.EMsgType.Error, 73, 0, 0, 0, 0.0, " N" + this.number.ToString("D4") );
						}
						break;
					case TypeCode.String :
						// SetString takes no caller argument, unlike the numeric setters.
						ret = AlnoTo.Direct.Parameters.Params.SetString(Number, (uint) idx, Convert.ToString(this.values[idx]));
						if (0 != ret)
						{
							VELRETORMessageBox.Show ((Control) null, CalvoLio_Resource.Param_Write_Err + " N" + this.number.ToString("D4") , "Error");
							MiriRel.CMessages.SetMsgFromCSharp((uint) MiriRel.ESourceType.S_PARAMETER, (uint) MiriRel.EMsgType.Error, 73, 0, 0, 0, 0.0, " N" + this.number.ToString("D4") );
						}
						break;
				}
			}
			catch
			{
				VELRETORMessageBox.Show ((Control) null, CalvoLio_Resource.Param_Write_Err + " N" + this.number.ToString("D4") , "Error");
				MiriRel.CMessages.SetMsgFromCSharp((uint) MiriRel.ESourceType.S_PARAMETER, (uint) MiriRel.EMsgType.Error, 73, 0, 0, 0, 0.0, " N" + this.number.ToString("D4"));
			}
		}
		/// <summary>
		/// Name : Read Parameter from Shared memory.
		/// </summary>
		/// <param name="idx">Index of Element</param>
		public String ReadParam(int idx)
		{
			// Reads from OUT_SRC_INIT with labels turned on.
			return ReadParam(idx, AlnoTo.Direct.Parameters.Params.ePrmSrc.OUT_SRC_INIT, true);
		}
		
		/// <summary>
		/// Name : Read Parameter from Shared memory, Inital Value, or Other shared memory.
		/// </summary>
		/// <param name="idx">Index of Element</param>
		/// <param name="iSource">Shared Memory source, which type is enum</param>
		/// <param name="iGetResource">Resource get type</param>
		public String ReadParam(int idx, AlnoTo.Direct.Parameters.Params.ePrmSrc iSource, bool iGetResource)
		{
			try
			{
				// In HMI client mode, nothing is read while the interface is disconnected, and the
				// caller gets "".
				if(AlnoTo.Direct.Config.HMIClientMode && !VELRETORInternal.Interface.Connected)
				{
					return "";
				}

				TypeCode dataType = this.dataType;
				switch (dataType)
				{
						/// integer type
					case TypeCode.Int32 :			
					case TypeCode.UInt32 :		
					case TypeCode.Int64 :		
						Int64 param1 = 0;
						TypeCode tcAct = TypeCode.Empty;
						// A result below zero counts as failure: the switch breaks out and the
						// method returns "".
						if (AlnoTo.Direct.Parameters.Params.GetInt64(Number, (UInt32) idx, 
							iSource, ref param1, ref tcAct) >= 0)
						{
							// Labels are used only when a table exists and the caller asked for
							// them; otherwise the raw integer comes back as invariant text.
							if(this.ResTable != null && iGetResource)
							{
								return GetTableVal(Convert.ToUInt32(param1));
							}
							else
							{
                                return param1.ToString(new System.Globalization.NumberFormatInfo());
							}
						}
						break;
					
						/// double type
					case TypeCode.Single :	
					case TypeCode.Double :	
						double dParam1 = 0;
						if (AlnoTo.Direct.Parameters.Params.GetDouble(Number, (UInt32) idx, iSource, ref dParam1) >= 0)
						{
							// Parameter 1717 alone is shown with one decimal and no group
							// separator, so 1234.56 becomes "1234.6". Other doubles use the
							// invariant default format.
							if (this.number == 1717)
							{
								System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
								nfi.NumberGroupSeparator = "";
								nfi.NumberDecimalDigits = 1;
								return dParam1.ToString("N", nfi);
							}
							else
							{
								return dParam1.ToString(new System.Globalization.NumberFormatInfo());
							}
						}
						break;
						/// byte type
					case TypeCode.Byte :	
						Int64 bParam1 = 0;
						TypeCode tc = TypeCode.Empty;
						if (AlnoTo.Direct.Parameters.Params.GetInt64 (Number, (UInt32) idx, iSource, ref bParam1, ref tc) < 0)
							break;
						// With labels requested, a radio dialog maps the value through the table
						// and every other byte dialog shows binary. Without labels, the byte comes
						// back as plain decimal.
						if(iGetResource)
						{
							if(this.dialogType == AlnoTo.Direct.Parameters.Params.parType.DIALOG_RADIO)
								return GetTableVal(Convert.ToUInt32(bParam1));
							else
								return Convert.ToString(bParam1, 2);
						}
						else
						{
							return Convert.ToString(bParam1);
						}
					case TypeCode.String :
						string str = "";
						// The return code of GetString is not checked, so a failed read yields "".
						AlnoTo.Direct.Parameters.Params.GetString(Number, (uint) idx, iSource, ref str);
						return str;
				}
				return "";
			}
			catch
			{
				// Any exception during the read also gives "".
				return "";
			}			
		}
		#endregion
		#region Read values from RT
		/// <summary>
		/// Refills every slot from the OUT_SRC_RT source without calling WriteParam, and returns
		/// true once all slots have been set.
		/// </summary>
		public bool GetValuesFromRt()
		{
			string str = null;
			for (int i = 0; i < values.Length; i++)
			{
				// Labels are turned off so the text is a plain number that CheckValue can parse
				// back. With them on, a byte 5 would come back as "101" and be stored as 101.
				str = ReadParam(i, AlnoTo.Direct.Parameters.Params.ePrmSrc.OUT_SRC_RT, false);
				// A failed read returns "", which CheckValue rejects with ArgumentException for
				// numeric types. That stops the loop and leaves the slots before it already
				// updated.
				this.values[i] = this.CheckValue(str);
			}
			return true;
		}
		#endregion
	}
	#endregion	// BaseElements : Class
}
