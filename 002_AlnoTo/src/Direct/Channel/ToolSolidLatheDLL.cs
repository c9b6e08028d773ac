/*
 * Declares the native entry points in NCTrtch.dll for the solid lathe tool data of one tool offset
 * in one channel, named GetToolSolidLathe_ or SetToolSolidLathe_ followed by the field. Each field
 * has a ref getter and a by-value setter. The AllData pair carries the type, direction, sub type,
 * thickness, diameter, forming angle, cut width, cut length and the extra lengths C, D and E in
 * one call. It marshals ToolSolid.eToolSolidType and ToolSolidLathe.eSolidToolDir, so changing
 * either enum changes what crosses to the native side. The ToolSolidLathe wrappers forward to
 * ToolSolidLatheSerialize, not to this class.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Internal, with the channel index before the offset index on every function, as in the mill
    /// import class.
    /// </summary>
    class ToolSolidLatheDLL
    {
        #region Get and Set functions
        /// <summary>
        /// This static GetType is an overload separate from object.GetType because of its three
        /// parameters. Value needs an initial value since it is passed by ref.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_Type", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetType(Int32 chIndex, Int32 offsetIndex, ref ToolSolid.eToolSolidType Value);
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_Type", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetType(Int32 chIndex, Int32 offsetIndex, ToolSolid.eToolSolidType Value);
        /// <summary>
        /// eSolidToolDir is declared with int as its underlying type, so it marshals as a 32-bit
        /// integer. Its values run from 0 for Axial to 11 for Face, and any integer cast to the
        /// enum is passed through unchanged.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_Dir", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetToolDir(Int32 chIndex, Int32 offsetIndex, ref ToolSolidLathe.eSolidToolDir Value);
        /// <summary>
        /// No range check happens on the C# side, so a direction outside 0 to 11 reaches the native
        /// setter as it is.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_Dir", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetToolDir(Int32 chIndex, Int32 offsetIndex, ToolSolidLathe.eSolidToolDir Value);

        //get set TypeSub
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_TypeSub", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetToolTypeSub(Int32 chIndex, Int32 offsetIndex, ref Int32 Value);
        /// <summary>
        /// The sub type travels as a plain Int32 rather than as an enum, matching the Int32 slot
        /// used for it in the AllData pair.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_TypeSub", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetToolTypeSub(Int32 chIndex, Int32 offsetIndex, Int32 Value);

        //get set Thickness
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_Thickness", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetThickness(Int32 chIndex, Int32 offsetIndex, ref Double Value);
        /// <summary>
        /// Thickness, diameter, cut width, cut length, forming angle and the extra lengths all use
        /// Double in both getter and setter, so each pair moves a 64-bit value.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_Thickness", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetThickness(Int32 chIndex, Int32 offsetIndex, Double Value);

        //get set Diameter
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_Diameter", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetDiameter(Int32 chIndex, Int32 offsetIndex, ref Double Value);
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_Diameter", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetDiameter(Int32 chIndex, Int32 offsetIndex, Double Value);

        //get set Cut W
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_CutWidth", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetCutWidth(Int32 chIndex, Int32 offsetIndex, ref Double Value);
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_CutWidth", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetCutWidth(Int32 chIndex, Int32 offsetIndex, Double Value);

        //get set Cut L
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_CutLength", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetCutLength(Int32 chIndex, Int32 offsetIndex, ref Double Value);
        /// <summary>
        /// GetCutLength and SetCutLength reuse the C# names from the mill imports but bind to the
        /// Lathe entry points, so the class qualifier decides which native field is touched.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_CutLength", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetCutLength(Int32 chIndex, Int32 offsetIndex, Double Value);

        //get set for-ming angle
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_FormAngle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetFormAngle(Int32 chIndex, Int32 offsetIndex, ref Double Value);
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_FormAngle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetFormAngle(Int32 chIndex, Int32 offsetIndex, Double Value);

        //get set for lengthExtraC
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_LengthExtraC", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetLengthExtraC(Int32 chIndex, Int32 offsetIndex, ref Double Value);
        /// <summary>
        /// The extra lengths C, D and E are separate exports with identical signatures. A swapped
        /// EntryPoint string would still compile and would address the wrong field.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_LengthExtraC", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetLengthExtraC(Int32 chIndex, Int32 offsetIndex, Double Value);

        //get set for lengthExtraD
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_LengthExtraD", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetLengthExtraD(Int32 chIndex, Int32 offsetIndex, ref Double Value);
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_LengthExtraD", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetLengthExtraD(Int32 chIndex, Int32 offsetIndex, Double Value);

        //get set for lengthExtraE
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_LengthExtraE", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetLengthExtraE(Int32 chIndex, Int32 offsetIndex, ref Double Value);
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_LengthExtraE", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetLengthExtraE(Int32 chIndex, Int32 offsetIndex, Double Value);

        #endregion //Get and Set functions

        #region Other functions
        /// <summary>
        /// Eleven ref outputs follow channel and offset, bound by position: type, direction, sub
        /// type, thickness, diameter, forming angle, cut width, cut length, then extra C, D and E.
        /// The two enums and the Int32 sub type come before the eight Doubles, and every target
        /// must be assigned before the call.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_AllData", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetAllData(Int32 chIndex,
                                                     Int32 offsetIndex,
                                                     ref ToolSolid.eToolSolidType oToolType,
                                                     ref ToolSolidLathe.eSolidToolDir oToolDir,
                                                     ref Int32 oToolSubType, //Due to struct transfer Int32 by default
                                                     ref Double oThickness,
                                                     ref Double oDiameter,
                                                     ref Double oFormAngle,
                                                     ref Double oCutWidth,
                                                     ref Double oCutLength,
                                                     ref Double oExtraC,
                                                     ref Double oExtraD,
                                                     ref Double oExtraE
                                                    );
        
        /// <summary>
        /// Matches GetAllData slot for slot. The slot named iInnerDia here is the one named
        /// oDiameter in the getter, since only position links them to the native parameters. For
        /// example, 20.0 passed as the fifth value after the offset (after type, direction, sub
        /// type and thickness) is sent as the diameter.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_AllData", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetAllData(Int32 chIndex,
                                                     Int32 offsetIndex,
                                                     ToolSolid.eToolSolidType iToolType,
                                                     ToolSolidLathe.eSolidToolDir iToolDir,
                                                     Int32 iToolSubType,
                                                     Double iThickness,
                                                     Double iInnerDia,
                                                     Double iFormAngle,
                                                     Double iCutWidth,
                                                     Double iCutLength,
                                                     Double iExtraC,
                                                     Double iExtraD,
                                                     Double iExtraE
                                            );
        
        #endregion //Other functions
    }
}
