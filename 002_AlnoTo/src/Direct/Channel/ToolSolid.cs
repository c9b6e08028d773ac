using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>A tool's place: the cartridge id of a tool that sits in no cartridge (an unused tool row has cartridge 0, pocket 0).</summary>
    public enum ToolPos { _UNUSED_ = 0 }

    //
    // Summary:
    //     This class is used for reading and changing tools data (set methods).
    public class ToolSolid
    {
        //
        // Summary:
        //     Stores tool types.
        public enum eToolSolidType : int
        {
            NotDefined = 0,
            EndMill = 1,
            Ballnose = 2,
            Drill = 3,
            Drilltap = 4,
            TaperMill = 5,
            TSlot = 6,
            Lollipop = 7,
            Probe = 8,
            CornerRounder = 9,
            Threadmill = 10,
            FaceMill = 11,
            Turn = 21,
            TurnInner = 22,
            Groove = 23,
            GrooveInner = 24,
            Parting = 25,
            Thread = 27,
            ThreadInner = 28,
            RobotToolFull = 1001,
            RobotToolBase = 1002,
            RobotToolOnly = 1003,
            Unknown = 9999,
            // the 3D model's (024) shank tools, holder, radial tap and camera holder: free numbers
            eShankTool = 12, eShankTool90 = 13, eToolHolder = 14, eTapTool90 = 15, eCameraHolder = 1004,
            // the CAM part's (025) tool kinds, named as its tool table writes them (compared as text): free numbers
            CornerRadiusMill = 16, DrillingMill = 17, DrillingOnly = 18, Grooving = 19, Milling = 20,
            DRILL = 29, END_MILL = 30, MILL_END_CUTTER = 31, END_MILL_CORENER_RAD = 32,
            Handmill = 33, HandmillPole = 34, Adjustable = 35,
        };
  
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int GetToolSolidMill_NoseRad_Callback(int chIndex, int offsetIndex, ref double Value);

        public static int GetToolSolidMill_Type(int chIndex, int offsetIndex, ref eToolSolidType Value)
        {
            return ToolSolidSerialize.GetType(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Set tool type and associated label
        /// </summary>
        public static int SetToolSolidMill_Type(int chIndex, int offsetIndex, eToolSolidType Value)
        {
            int retVal = 0;

            retVal = ToolSolidSerialize.SetType(chIndex, offsetIndex, Value);

            if (retVal == 0)
            {
                ToolComp.EventCorrCommentTypeModifiedFire(offsetIndex, chIndex, 1);
            }

            return retVal;
        }

        public static int GetToolSolidMill_NoseRad(int chIndex, int offsetIndex, ref double Value)
        {
            return ToolSolidSerialize.GetNoseRad(chIndex, offsetIndex, ref Value);
        }

        public static int SetToolSolidMill_NoseRad(int chIndex, int offsetIndex, double Value)
        {
            return ToolSolidSerialize.SetNoseRad(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// method of tool tip length for this blockID.
        /// This feature is only effective for channel-related tool parameters.
        /// </summary>
        /// <param name="chIndex">Function is related to a specific channel; not relevant for common variables</param>
        /// <param name="offsetIndex">Data block, i.e. all related tool parameters</param>
        /// <param name="Value">Cutting length</param>
        /// <returns>Status code</returns>
        public static int GetCutLength(int chIndex, int offsetIndex, ref double Value)
        {
            return ToolSolidSerialize.GetCutLength(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Method to set tool tip length for this blockID
        /// This feature is only effective for channel-related tool parameters.
        /// </summary>
        /// <param name="chIndex">Function is related to a specific channel; not relevant for common variables</param>
        /// <param name="offsetIndex">Data block, i.e. all related tool parameters</param>
        /// <param name="Value">Cutting length</param>
        /// <returns>Status code</returns>
        public static int SetCutLength(int chIndex, int offsetIndex, double Value)
        {
            return ToolSolidSerialize.SetCutLength(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// method of the tool angle for this blockID.
        /// This feature is only effective for channel-related tool parameters.
        /// </summary>
        /// <param name="chIndex">Function is related to a specific channel; not relevant for common variables</param>
        /// <param name="offsetIndex">Data block, i.e. all related tool parameters</param>
        /// <param name="Value">Tool angle</param>
        /// <returns>Status code</returns>
        public static int GetDrillAngle(int chIndex, int offsetIndex, ref double Value)
        {
            return ToolSolidSerialize.GetDrillAngle(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Method of tool angle set for this blockID
        /// This feature is only effective for channel-related tool parameters.
        /// </summary>
        /// <param name="chIndex">Function is related to a specific channel; not relevant for common variables</param>
        /// <param name="offsetIndex">Data block, i.e. all related tool parameters</param>
        /// <param name="Value">Tool angle</param>
        /// <returns>Status code</returns>
        public static int SetDrillAngle(int chIndex, int offsetIndex, double Value)
        {
            return ToolSolidSerialize.SetDrillAngle(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// method for the number of cutting edges
        /// This feature is only effective for channel-related tool parameters.
        /// </summary>
        /// <param name="chIndex">Function is related to a specific channel; not relevant for common variables</param>
        /// <param name="offsetIndex">Data block, i.e. all related tool parameters</param>
        /// <param name="Value">Number of cutting edges for the tool</param>
        /// <returns>Status code</returns>
        public static int GetNumbOfCuttingEdges(int chIndex, int offsetIndex, ref int Value)
        {
            return ToolSolidSerialize.GetNumbOfCuttingEdges(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Method to set the number of cutting edges
        /// This feature is only effective for channel-related tool parameters.
        /// </summary>
        /// <param name="chIndex">Function is related to a specific channel; not relevant for common variables</param>
        /// <param name="offsetIndex">Data block, i.e. all related tool parameters</param>
        /// <param name="Value">Number of cutting edges for the tool</param>
        /// <returns>Status code</returns>
        public static int SetNumbOfCuttingEdges(int chIndex, int offsetIndex, int Value)
        {
            return ToolSolidSerialize.SetNumbOfCuttingEdges(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// Method of tool tip radius wear for this blockID.
        /// This feature is only effective for channel-related tool parameters.
        /// </summary>
        /// <param name="chIndex">Function is related to a specific channel; not relevant for common variables</param>
        /// <param name="offsetIndex">Data block, i.e. all related tool parameters</param>
        /// <param name="oNoseRadWear">Radius wear of tool tip</param>
        /// <returns>Status code</returns>
        public static int GetNoseRadWear(int chIndex, int offsetIndex, ref double oNoseRadWear)
        {
            return ToolSolidSerialize.GetNoseRadWear(chIndex, offsetIndex, ref oNoseRadWear);
        }

        /// <summary>
        /// Method of shank diameter for this blockID. 
        /// This feature is only effective for channel-related tool parameters.
        /// </summary>
        /// <param name="chIndex">Function is related to a specific channel; not relevant for common variables</param>
        /// <param name="offsetIndex">Data block, i.e. all related tool parameters</param>
        /// <param name="oShankDiam">Shank diameter</param>
        /// <returns>Status code</returns>
        public static int GetShankDiam(int chIndex, int offsetIndex, ref double oShankDiam)
        {
            return ToolSolidSerialize.GetShankDiam(chIndex, offsetIndex, ref oShankDiam);
        }

        /// <summary>
        /// Method to set the tool tip radius wear for this blockID
        /// This feature is only effective for channel-related tool parameters.
        /// </summary>
        /// <param name="chIndex">Function is related to a specific channel; not relevant for common variables</param>
        /// <param name="offsetIndex">Data block, i.e. all related tool parameters</param>
        /// <param name="iNoseRadWear">Radius wear of tool tip</param>
        /// <returns>Status code</returns>
        public static int SetNoseRadWear(int chIndex, int offsetIndex, double iNoseRadWear)
        {
            return ToolSolidSerialize.SetNoseRadWear(chIndex, offsetIndex, iNoseRadWear);
        }

        /// <summary>
        /// Method of the shank diameter for this blockID.
        /// This feature is only effective for channel-related tool parameters.
        /// </summary>
        /// <param name="chIndex">Function is related to a specific channel; not relevant for common variables</param>
        /// <param name="offsetIndex">Data block, i.e. all related tool parameters</param>
        /// <param name="iShankDiam">Shank diameter</param>
        /// <returns>Status code</returns>
        public static int SetShankDiam(int chIndex, int offsetIndex, double iShankDiam)
        {
            return ToolSolidSerialize.SetShankDiam(chIndex, offsetIndex, iShankDiam);
        }

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int GetToolSolidMill_Type_Callback(int chIndex, int offsetIndex, ref eToolSolidType Value);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int GetAllData_Callback(int chIndex, int offsetIndex, ref eToolSolidType oToolType, ref double oToolNoseRad, ref double oCutLength, ref int oNumbOfCuttingEdges, ref double oDrillAngle, ref double oToolNoseRadWear, ref double oShankDiam);

        /// <summary>
        /// Gets all data of this tool (in the specified data set).
        /// </summary>
        /// <param name="chIndex">Function is related to a specific channel; not relevant for common variables</param>
        /// <param name="offsetIndex">Data block, ie. all relevant tool data</param>
        /// <param name="oToolType">Tool type</param>
        /// <param name="oToolNoseRad">Radius of tool tip</param>
        /// <param name="oCutLength">Cutting length</param>
        /// <param name="oNumbOfCuttingEdges">Number of cutting edges</param>
        /// <param name="oDrillAngle">Tool angle</param>
        /// <param name="oToolNoseRadWear">Radius wear of tool tip</param>
        /// <param name="oShankDiam">Shank diameter</param>
        /// <returns>Status Code</returns>
        public static int GetAllData(int chIndex, int offsetIndex, ref eToolSolidType oToolType, ref double oToolNoseRad, ref double oCutLength, ref int oNumbOfCuttingEdges, ref double oDrillAngle, ref double oToolNoseRadWear, ref double oShankDiam)
        {
            return ToolSolidSerialize.GetAllData(chIndex, offsetIndex, ref oToolType, ref oToolNoseRad, ref oCutLength, ref oNumbOfCuttingEdges, ref oDrillAngle, ref oToolNoseRadWear, ref oShankDiam);
        }

        /// <summary>
        /// Sets all data of this tool (in the specified data set).
        /// </summary>
        /// <param name="chIndex">Function is related to a specific channel; not relevant for common variables</param>
        /// <param name="offsetIndex">Data block, ie. all relevant tool data</param>
        /// <param name="oToolType">Tool type</param>
        /// <param name="oToolNoseRad">Radius of tool tip</param>
        /// <param name="oCutLength">Cutting length</param>
        /// <param name="oNumbOfCuttingEdges">Number of cutting edges</param>
        /// <param name="oDrillAngle">Tool angle</param>
        /// <param name="oToolNoseRadWear">Radius wear of tool tip</param>
        /// <param name="oShankDiam">Shank diameter</param>
        /// <returns>Status Code</returns>
        public static int SetAllData(int chIndex, int offsetIndex, eToolSolidType oToolType, double oToolNoseRad, double oCutLength, int oNumbOfCuttingEdges, double oDrillAngle, double oToolNoseRadWear, double oShankDiam)
        {
            return ToolSolidSerialize.SetAllData(chIndex, offsetIndex, oToolType, oToolNoseRad, oCutLength, oNumbOfCuttingEdges, oDrillAngle, oToolNoseRadWear, oShankDiam);
        }
    }
}
