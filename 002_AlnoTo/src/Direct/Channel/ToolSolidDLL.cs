/*
 * Declares the native entry points in NCTrtch.dll that read and write the solid mill tool fields
 * of one tool offset in one channel, exported under names prefixed GetToolSolidMill_ and
 * SetToolSolidMill_. Each field has a getter that fills a caller variable through ref and a setter
 * that passes the new value by copy. The AllData pair moves every field in one call. Every
 * function takes the channel index first and the offset index second, and returns an Int32 from
 * the native side.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// No access modifier is given, so the class is internal and code outside the assembly cannot
    /// call these imports directly.
    /// </summary>
    class ToolSolidDLL
    {
        #region Get and Set functions
        /// <summary>
        /// The three-argument static signature is an overload separate from the inherited
        /// parameterless object.GetType, so a call must pass channel, offset and the ref target.
        /// Value must be assigned before the call because C# requires that for ref, and the native
        /// function receives its address.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_Type", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetType(Int32 chIndex, Int32 offsetIndex, ref ToolSolid.eToolSolidType Value);
        /// <summary>
        /// Setters pass the value by copy and nothing is written back to the caller, so the Int32
        /// result is the only feedback from the native side.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_Type", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetType(Int32 chIndex, Int32 offsetIndex, ToolSolid.eToolSolidType Value);

        //get set NoseRad
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_NoseRad", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetNoseRad(Int32 chIndex, Int32 offsetIndex, ref Double Value);
        /// <summary>
        /// The C# side passes a 64-bit Double. Cdecl passes arguments by position and size with no
        /// type check, so the native declaration must use the same width.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_NoseRad", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetNoseRad(Int32 chIndex, Int32 offsetIndex, Double Value);
        //get set CutLength
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_CutLength", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetCutLength(Int32 chIndex, Int32 offsetIndex, ref Double Value);
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_CutLength", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetCutLength(Int32 chIndex, Int32 offsetIndex, Double Value);

        //get set DrillAngle
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_DrillAngle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetDrillAngle(Int32 chIndex, Int32 offsetIndex, ref Double Value);
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_DrillAngle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetDrillAngle(Int32 chIndex, Int32 offsetIndex, Double Value);

        //get set NumbOfCuttingEdges
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_NumbOfCuttingEdges", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetNumbOfCuttingEdges(Int32 chIndex, Int32 offsetIndex, ref Int32 Value);
        /// <summary>
        /// The edge count is the only per-field setter here that takes an Int32; every other setter
        /// takes a Double or the type enum.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_NumbOfCuttingEdges", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetNumbOfCuttingEdges(Int32 chIndex, Int32 offsetIndex, Int32 Value);
        
        #endregion //Get and Set functions

        #region Other functions
        /// <summary>
        /// Arguments reach the native function purely by position, so this order must stay aligned
        /// with the export: type, nose radius, cut length, edge count, drill angle, nose radius
        /// wear, shank diameter. Moving the Int32 edge count among the Doubles would shift every
        /// later argument. Each ref target must be assigned before the call.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_AllData", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetAllData(Int32 chIndex,
                                                     Int32 offsetIndex,
                                                     ref ToolSolid.eToolSolidType oToolType,
                                                     ref Double oToolNoseRad,
                                                     ref Double oCutLength,
                                                     ref Int32 oNumbOfCuttingEdges,
                                                     ref Double oDrillAngle,
                                                     ref Double oToolNoseRadWear,
                                                     ref Double oShankDiam
                                                    );
        /// <summary>
        /// Uses the same positional order as GetAllData, but every value is passed by copy, so all
        /// seven fields go across in one call.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_AllData", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetAllData(Int32 chIndex,
                                             Int32 offsetIndex,
                                             ToolSolid.eToolSolidType oToolType,
                                             Double oToolNoseRad,
                                             Double oCutLength,
                                             Int32 oNumbOfCuttingEdges,
                                             Double oDrillAngle,
                                             Double oToolNoseRadWear,
                                             Double oShankDiam
                                            );

        /// <summary>
        /// Wear and shank diameter sit outside the get/set region but follow the same pattern, and
        /// both are also carried in the AllData pair.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_NoseRadWear", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetNoseRadWear(Int32 chIndex,
                                                       Int32 offsetIndex,
                                                       ref Double oNoseRadWear
                                                       );
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_ShankDiam", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetShankDiam(Int32 chIndex,
                                                Int32 offsetIndex,
                                                ref Double oShankDiam
                                               );

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_NoseRadWear", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetNoseRadWear(Int32 chIndex,
                                                         Int32 offsetIndex,
                                                         Double iNoseRadWear
                                                        );
        /// <summary>
        /// Shank diameter is passed by copy, so changing the caller's variable after the call has
        /// no effect on what was sent.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_ShankDiam", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetShankDiam(Int32 chIndex,
                                                     Int32 offsetIndex,
                                                     Double iShankDiam
                                                    );
        #endregion //Other functions
    }
}
