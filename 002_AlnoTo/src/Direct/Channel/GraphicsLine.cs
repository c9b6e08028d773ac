/*
 * Gives static access to channel graphics calls, each forwarding unchanged to
 * GraphicsLineSerialize, and defines the records those calls exchange. sGCodeType packs a G-code
 * number into the low 12 bits of one uint and eleven mode flags into bits 12 to 22. It turns that
 * word into a display colour through LineColor, which reads the static colour fields and
 * IsGraphTestColorized. CGraphVector is a sequential-layout point with a position, a tool
 * direction and such a code word, and enumGraphState names the state indexes passed to
 * SetGraphStates and GetGraphStates.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
	public class GraphicsLine {
		
		/// <summary>
		/// Returned by LineColor for command codes, so those points get no line colour.
		/// </summary>
		private static System.Drawing.Color EmptyColor = System.Drawing.Color.Empty;
		
		/// <summary>
		/// Public and mutable; LineColor reads ColorGraphNorm, ColorGraphRapid and ColorGraphThread
		/// on each call, so reassigning them changes the colours of later lookups.
		/// </summary>
		public static Color ColorGraphNorm = Color.Green;
		
		public static Color ColorGraphRapid = Color.Red;
		
		public static Color ColorGraphThread = Color.Yellow;
		
		public static Color ColorGraphBack = SystemColors.ControlDarkDark;
		
		public static Color ColorGraphX = Color.Red;
		
		public static Color ColorGraphY = Color.Green;
		
		public static Color ColorGraphZ = Color.Blue;
		
		private static Color colorTestG0 = Color.Orange;
		
		private static Color colorTestG1 = Color.FromArgb(134, 49, 199);
		
		/// <summary>
		/// Chooses between the two colour schemes in LineColor; it is private, set to true here,
		/// and nothing in this class assigns it elsewhere.
		/// </summary>
		private static bool IsGraphTestColorized = true;
		
		/// <summary>
		/// Each wrapper here passes its arguments, ref arguments included, straight to
		/// GraphicsLineSerialize and returns that result as is.
		/// </summary>
		public static byte ClearGraphPuff(int ch) {
			return GraphicsLineSerialize.ClearGraphPuff(ch);
		}
		
		public static byte SetGraphStates(int ch, GraphicsLine.enumGraphState index, bool setstate) {
			return GraphicsLineSerialize.SetGraphStates(ch, index, setstate);
		}
		
		public static byte GetGraphStates(int ch, GraphicsLine.enumGraphState index, ref bool getstate) {
			return GraphicsLineSerialize.GetGraphStates(ch, index, ref getstate);
		}
		
		public static byte SetGraphAxisMask(int ch, int setXmask, int setYmask, int setZmask) {
			return GraphicsLineSerialize.SetGraphAxisMask(ch, setXmask, setYmask, setZmask);
		}
		
		public static byte GetGraphAxisMask(int ch, ref int getXmask, ref int getYmask, ref int getZmask) {
			return GraphicsLineSerialize.GetGraphAxisMask(ch, ref getXmask, ref getYmask, ref getZmask);
		}
		
		public static bool GetGraphActColor(int ch, ref short gcode) {
			return GraphicsLineSerialize.GetGraphActColor(ch, ref gcode);
		}
		
		public static int GetGraphActVect(int iChIdx, ref GraphicsLine.CGraphVector oCoords) {
			return GraphicsLineSerialize.GetGraphActVect(iChIdx, ref oCoords);
		}
		
		/// <summary>
		/// Bits 0 to 11 (mask 0xFFF) hold the G-code, so codes run 0 to 4095; each flag below takes
		/// one of bits 12 to 22.
		/// </summary>
		private const uint GraphVectMask_Gcode = 4095U;
		
		private const uint GraphVectMask_IsJogMode = 4096U;
		
		private const uint GraphVectMask_IsGraphEndPoint = 8192U;
		
		private const uint GraphVectMask_IsCommandCode = 16384U;
		
		private const uint GraphVectMask_IsTestMode = 32768U;
		
		private const uint GraphVectMask_IsG40Mode = 65536U;
		
		private const uint GraphVectMask_IsRotAxMovPos = 131072U;
		
		private const uint GraphVectMask_IsErrMode = 262144U;
		
		private const uint GraphVectMask_IsScopeMode = 524288U;
		
		private const uint GraphVectMask_IsScopeModeCom = 1048576U;
		
		private const uint GraphVectMask_IsScopeModeDual = 2097152U;
		
		private const uint GraphVectMask_IsRefMode = 4194304U;
		
		[StructLayout(LayoutKind.Sequential)]
		public struct sGCodeType
		{
			
			private uint fCode;
			
			/// <summary>
			/// The setter clears the low 12 bits with 0xFFFFF000 and ORs in value &amp; 4095,
			/// leaving the flag bits intact. Example: fCode 0x1005 (jog flag, code 5) set to 33
			/// becomes 0x1021, and setting 5000 stores 904, since 5000 &amp; 4095 = 904.
			/// </summary>
			public ushort Gcode {
				get {
					return ((ushort)((this.fCode & GraphicsLine.GraphVectMask_Gcode)));
				}
				set {
					this.fCode = (this.fCode & 4294963200U);
					this.fCode = (this.fCode | ((ushort)((value & GraphicsLine.GraphVectMask_Gcode))));
				}
			}
			
			public bool IsJogMode {
				get {
					return ((this.fCode & GraphicsLine.GraphVectMask_IsJogMode) != 0);
				}
			}
			
			public bool IsGraphEndPoint {
				get {
					return ((this.fCode & GraphicsLine.GraphVectMask_IsGraphEndPoint) != 0);
				}
			}
			
			public bool IsCommandCode {
				get {
					return ((this.fCode & GraphicsLine.GraphVectMask_IsCommandCode) != 0);
				}
			}
			
			public bool IsTestMode {
				get {
					return ((this.fCode & GraphicsLine.GraphVectMask_IsTestMode) != 0);
				}
			}
			
			public bool IsG40Mode {
				get {
					return ((this.fCode & GraphicsLine.GraphVectMask_IsG40Mode) != 0);
				}
			}
			
			public bool IsRotAxMovPos {
				get {
					return ((this.fCode & GraphicsLine.GraphVectMask_IsRotAxMovPos) != 0);
				}
			}
			
			public bool IsErrMode {
				get {
					return ((this.fCode & GraphicsLine.GraphVectMask_IsErrMode) != 0);
				}
			}
			
			public bool IsScopeMode {
				get {
					return ((this.fCode & GraphicsLine.GraphVectMask_IsScopeMode) != 0);
				}
			}
			
			public bool IsScopeModeCom {
				get {
					return ((this.fCode & GraphicsLine.GraphVectMask_IsScopeModeCom) != 0);
				}
			}
			
			public bool IsScopeModeDual {
				get {
					return ((this.fCode & GraphicsLine.GraphVectMask_IsScopeModeDual) != 0);
				}
			}
			
			public bool IsRefMode {
				get {
					return ((this.fCode & GraphicsLine.GraphVectMask_IsRefMode) != 0);
				}
			}
			
			/// <summary>
			/// These conversions copy the raw word both ways, flags included. From int, the cast
			/// keeps the bit pattern in the default unchecked context, so -1 gives a word with
			/// every flag set and code 4095.
			/// </summary>
			public static explicit operator uint (GraphicsLine.sGCodeType iCodeData) {
				return iCodeData.fCode;
			}
			
			public static implicit operator GraphicsLine.sGCodeType (uint iData) {
				GraphicsLine.sGCodeType s = default(GraphicsLine.sGCodeType);
				s.fCode = iData;
				return s;
			}
			
			public static explicit operator int (GraphicsLine.sGCodeType iCodeData) {
				return ((int)(iCodeData.fCode));
			}
			
			public static implicit operator GraphicsLine.sGCodeType (int iData) {
				GraphicsLine.sGCodeType s = default(GraphicsLine.sGCodeType);
				s.fCode = ((uint)(iData));
				return s;
			}
			
			/// <summary>
			/// Flags are listed in a fixed order, not bit order, and any of the three scope bits
			/// adds a single " IsScopeMode" followed by suffixes. For example, code 33 with only
			/// the scope-command bit gives "Code:33 IsScopeMode /ModeCom".
			/// </summary>
			public override string ToString() {
				string str = "";
				if(this.IsCommandCode) {
					str = (str + " IsCommandCode");
				}
				if(this.IsRefMode) {
					str = (str + " IsRefMode");
				}
				if(this.IsJogMode) {
					str = (str + " IsJogMode");
				}
				if(this.IsGraphEndPoint) {
					str = (str + " IsGraphEndPoint");
				}
				if(this.IsG40Mode) {
					str = (str + " IsG40Mode");
				}
				if(this.IsTestMode) {
					str = (str + " IsTestMode");
				}
				if(this.IsErrMode) {
					str = (str + " IsErrMode");
				}
				if(this.IsRotAxMovPos) {
					str = (str + " IsRotAxMovPos");
				}
				if(((this.IsScopeMode || this.IsScopeModeCom) 
							|| this.IsScopeModeDual)) {
					str = (str + " IsScopeMode");
					if(this.IsScopeModeCom) {
						str = (str + " /ModeCom");
					}
					if(this.IsScopeModeDual) {
						str = (str + " /ModeDual");
					}
				}
				return ("Code:" + this.Gcode + str);
			}
			
			/// <summary>
			/// A command code takes precedence over everything else. In the coloured scheme the
			/// code range picks a base colour, which test mode can then override: IsErrMode sets
			/// MediumVioletRed, and IsG40Mode, checked afterwards, replaces it with DarkGray for
			/// multiples of 5 or Black otherwise. Example: code 33 with test, error and G40 flags
			/// ends Black, because 33 % 5 = 3.
			/// </summary>
			public Color LineColor {
				get {
					if(this.IsCommandCode) {
						return GraphicsLine.EmptyColor;
					}
					Color empty = Color.Empty;
					// In this scheme only codes 100 to 199 get a colour; every other code leaves
					// Color.Empty.
					if(!GraphicsLine.IsGraphTestColorized) {
						if(((this.Gcode > 99) 
									&& (this.Gcode < 200))) {
							if(((this.Gcode == 100) 
										|| (this.Gcode == 105))) {
								empty = Color.DarkGray;
							}
							else if((this.Gcode == 133)) {
								empty = Color.DarkGoldenrod;
							}
							else {
								empty = Color.Black;
							}
						}
						else if((empty == Color.Yellow)) {
							empty = Color.Gold;
						}
					}
					else {
						if((this.Gcode == 33)) {
							empty = GraphicsLine.ColorGraphThread;
						}
						else if((this.Gcode > 39)) {
							if(((this.Gcode < 70) 
										&& (this.Gcode >= 60))) {
								if(((this.Gcode == 60) 
											|| (this.Gcode == 65))) {
									empty = GraphicsLine.colorTestG0;
								}
								else {
									empty = GraphicsLine.colorTestG1;
								}
							}
							else if((this.Gcode < 59)) {
								if(((this.Gcode == 40) 
											|| (this.Gcode == 45))) {
									empty = Color.DarkGray;
								}
								else {
									empty = Color.Black;
								}
							}
							else if((this.Gcode < 200)) {
								if(((this.Gcode == 100) 
											|| (this.Gcode == 105))) {
									empty = Color.DarkGray;
								}
								else if((this.Gcode == 133)) {
									empty = Color.DarkGoldenrod;
								}
								else {
									empty = Color.Black;
								}
							}
							else if((((this.Gcode == 200) 
										|| (this.Gcode == 210)) 
										|| ((this.Gcode == 205) 
										|| (this.Gcode == 215)))) {
								empty = Color.DarkBlue;
							}
							else if((this.Gcode == 233)) {
								empty = Color.DarkCyan;
							}
							else {
								empty = Color.Blue;
							}
						}
						else if((((this.Gcode != 0) 
									&& (this.Gcode != 5)))) {
							empty = GraphicsLine.ColorGraphNorm;
						}
						else {
							empty = GraphicsLine.ColorGraphRapid;
						}
						if(this.IsTestMode) {
							if(this.IsErrMode) {
								empty = Color.MediumVioletRed;
							}
							if(this.IsG40Mode) {
								if(((this.Gcode % 5) == 0)) {
									empty = Color.DarkGray;
								}
								else {
									empty = Color.Black;
								}
							}
						}
					}
					return empty;
				}
			}
		}
		
		/// <summary>
		/// Sequential layout fixes the field order used in marshalling, so reordering fields
		/// changes the struct's memory form.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct CGraphVector {
			
			public float X;
			
			public float Y;
			
			public float Z;
			
			public float ToolDirX;
			
			public float ToolDirY;
			
			public float ToolDirZ;
			
			public GraphicsLine.sGCodeType Code;
			
			public int Tool;
			
			public uint Counter;
			
			public int FilePointer;
			
			public ushort Offset;
			
			public sbyte Level;
			
			/// <summary>
			/// Writes the position and tool-direction values separated by tabs, then
			/// "(Counter;Level;FilePointer)" and "(Code;Tool;Offset)", with Code as its raw int
			/// including the flag bits. Commas are replaced by dots so cultures with a decimal
			/// comma still print dots. X, Y and Z are widened to double before formatting, while
			/// the tool direction is formatted as float.
			/// </summary>
			public override String ToString() {
				return (((((((((((((((((((((((((double)(this.X)).ToString().Replace(",", ".") + "\t") + ((double)(this.Y)).ToString().Replace(",", ".")) + "\t") + ((double)(this.Z)).ToString().Replace(",", ".")) + "\t") + this.ToolDirX.ToString().Replace(",", ".")) + "\t") + this.ToolDirY.ToString().Replace(",", ".")) + "\t") + this.ToolDirZ.ToString().Replace(",", ".")) + "\t(") + this.Counter) + ";") + this.Level) + ";") + this.FilePointer) + ")\t(") + ((int)(this.Code))) + ";") + this.Tool) + ";") + this.Offset) + ")");
			}
			
			/// <summary>
			/// Both defer to the ValueType implementations; Equals compares field values.
			/// </summary>
			public override bool Equals(object obj) {
				return base.Equals(obj);
			}
			
			public override int GetHashCode() {
				return base.GetHashCode();
			}
		}
		
		/// <summary>
		/// Byte-backed. Several names share one value, so formatting a value as text returns one of
		/// its names, not necessarily the Gr form.
		/// </summary>
		public enum enumGraphState : byte {
			
			GrClearAuto = 0,
			
			GrG40 = 1,
			
			GrG53 = 2,
			
			GrParallel = 3,
			
			GrNoLimit = 4,
			
			GrDisableSrch = 5,
			
			GrUnfold = 6,
			
			GrIENerr = 7,
			
			GrScopeMode = 10,
			
			GrScopeModeAct = 11,
			
			GrScopeModeDual = 12,
			// the graphics screens' names (021) for the same states, then the 45-degree prediction
			AutoClear = GrClearAuto, enumGraphAutoClear = GrClearAuto, timeClearView = GrClearAuto,
			G40Enable = GrG40, equal0Calculation = GrG40, enumGrapg2D0Clear = GrG40, ManualTransfReset = GrG40,
			G53Enable = GrG53, calculationG53 = GrG53, Parallel = GrParallel, ParallelEnable = GrParallel, parallelProjection = GrParallel,
			enumGraphSwitchNolimit = GrNoLimit, enumGraphSwitchUnfold = GrUnfold, unscrollTool = GrUnfold, toolRelativeDeviation = GrIENerr,
			Scope_Position = GrScopeMode, institutionScope = GrScopeMode, Scope_Commanded = GrScopeModeAct, manufacturerScope = GrScopeModeAct,
			Scope_Dual = GrScopeModeDual, doubleDisplay = GrScopeModeDual,
			/// <summary>
			/// Uses 8, between GrIENerr (7) and GrScopeMode (10); no name has the value 9.
			/// </summary>
			Pred45_Enabled = 8,
		}
	}
}
