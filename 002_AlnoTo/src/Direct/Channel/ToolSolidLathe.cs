using System;
using AlnoTo;

#pragma warning disable  649

namespace AlnoTo.Direct.Channel
{

    public class ToolSolidLathe
    {
        public delegate int GetAllData_Callback(int chIndex, int offsetIndex,
                                         ref ToolSolid.eToolSolidType oToolType,
                                         ref eSolidToolDir oToolDir,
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

        public delegate int GetToolSolidLathe_Type_Callback(int chIndex,
                                                    int offsetIndex,// 0 base
                                                    ref ToolSolid.eToolSolidType Value);

        public enum eSolidToolDir : int
        {
            Axial = 0,       // Axial Direction
            Radial = 1,      // Radial Direction
            AxialRev = 2,    // Inverse Axial Direction 
            RadialBack = 3,  // Back Radial Direction  
            AxialBi = 4,     // Both Axial Direction
            // the 3D model's (024) directions along +Y / -Y: free numbers
            eMainDirYPos = 5, eMainDirYNeg = 6,
            // the CAM part's (025) directions, named as its lists show them (as text): free numbers
            OD = 7, ODBack = 8, ID = 9, IDBack = 10, Face = 11,
        };

        /// <summary>
        /// Parsing ToolSolidLathe_Type from LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Type of tool solid lathe</param> 
        /// <returns>0:Ok,
        /// -1:FwError Defined by DoubleBuffering,
        /// index:out of range</returns> 
        public static Int32 GetToolSolidLathe_Type(Int32 chIndex, Int32 offsetIndex,
                                                    ref ToolSolid.eToolSolidType Value)
        {
            return ToolSolidLatheSerialize.GetType(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Parsing ToolSolidLathe_Type to LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Type of tool solid lathe</param> 
        /// <returns>0:Ok,
        /// -1:index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -3:Circular reference,
        /// -11:The set value is error
        /// -12:The setted value is not exist in limit list.
        /// -13:Set offset number is error. It should be setted in ( PR_NOFS < set tool number < PR_NOFS * 2 ].
        /// index:out of range</returns> 
        public static Int32 SetToolSolidLathe_Type(Int32 chIndex, Int32 offsetIndex,
                                                    ToolSolid.eToolSolidType Value)
        {
            int	ret = 0;
            ret = ToolSolidLatheSerialize.SetType(chIndex, offsetIndex, Value);
            if (ret == 0)
            {
            	//(1 is for corr type )
				ToolComp.EventCorrCommentTypeModifiedFire(offsetIndex, chIndex, 1);
            }
            return ret;
        }

        /// <summary>
        /// Parsing ToolSolidLathe_Dir from LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Direction of nose of tool solid lathe</param> 
        /// <returns>0:Ok,
        /// -1:FwError Defined by DoubleBuffering,
        /// index:out of range</returns> 
        public static Int32 GetToolDir(Int32 chIndex, Int32 offsetIndex,
                                                    ref eSolidToolDir Value)
        {
            return ToolSolidLatheSerialize.GetToolDir(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Parsing ToolSolidLathe_Dir to LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Direction of nose of tool solid lathe</param> 
        /// <returns>0:Ok,
        /// -1:index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -3:Circular reference,
        /// -11:The set value is error
        /// -12:The setted value is not exist in limit list.
        /// -13:Set offset number is error. It should be setted in ( PR_NOFS < set tool number < PR_NOFS * 2 ].
        /// index:out of range</returns> 
        public static Int32 SetToolDir(Int32 chIndex, Int32 offsetIndex,
                                       eSolidToolDir Value)
        {
            return ToolSolidLatheSerialize.SetToolDir(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// Parsing GetToolTypeSub from LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Tip shape of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -14:FwTool Set Tool exist but cannot get it in NC,
        /// index:out of range</returns> 
        public static Int32 GetToolTypeSub(Int32 chIndex, Int32 offsetIndex,
                                                    ref Int32 Value)
        {
            return ToolSolidLatheSerialize.GetToolTypeSub(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Parsing SetToolTypeSub to LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Tip shape of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -13:OffsetNo Error,Out of range.,
        /// -14:FwTool Set Tool exist but cannot get it in NC,
        /// index:out of range</returns> 

        public static Int32 SetToolTypeSub(Int32 chIndex, Int32 offsetIndex,
                                                    Int32 Value)
        {
            return ToolSolidLatheSerialize.SetToolTypeSub(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// Parsing GetThickness from LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Thickness of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// index:out of range</returns> 

        public static Int32 GetThickness(Int32 chIndex, Int32 offsetIndex,
                                                    ref Double Value)
        {
            return ToolSolidLatheSerialize.GetThickness(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Parsing SetThickness to LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Thickness of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -13:OffsetNo Error,Out of range.,
        /// -14:FwTool Set Tool exist but cannot get it in NC,
        /// index:out of range</returns> 
        public static Int32 SetThickness(Int32 chIndex, Int32 offsetIndex,
                                                    Double Value)
        {
            return ToolSolidLatheSerialize.SetThickness(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// Parsing GetDiameter from LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Diameter of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// index:out of range</returns> 

        public static Int32 GetDiameter(Int32 chIndex, Int32 offsetIndex,
                                                    ref Double Value)
        {
            return ToolSolidLatheSerialize.GetDiameter(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Parsing SetDiameter to LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Diameter of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -13:OffsetNo Error,Out of range.,
        /// -14:FwTool Set Tool exist but cannot get it in NC,
        /// index:out of range</returns> 
        public static Int32 SetDiameter(Int32 chIndex, Int32 offsetIndex,
                                                    Double Value)
        {
            return ToolSolidLatheSerialize.SetDiameter(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// Parsing GetCutWidth from LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Cutting width of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// index:out of range</returns> 

        public static Int32 GetCutWidth(Int32 chIndex, Int32 offsetIndex,
                                                    ref Double Value)
        {
            return ToolSolidLatheSerialize.GetCutWidth(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Parsing GetCutLength from LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Cutting Length of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// index:out of range</returns> 

        public static Int32 GetCutLength(Int32 chIndex, Int32 offsetIndex,
                                                    ref Double Value)
        {
            return ToolSolidLatheSerialize.GetCutLength(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Parsing SetCutWidth to LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Cutting width of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -13:OffsetNo Error,Out of range.,
        /// -14:FwTool Set Tool exist but cannot get it in NC,
        /// index:out of range</returns> 
        public static Int32 SetCutWidth(Int32 chIndex, Int32 offsetIndex,
                                                    Double Value)
        {
            return ToolSolidLatheSerialize.SetCutWidth(chIndex, offsetIndex, Value);
        }
        /// <summary>
        /// Parsing SetCutLength to LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Cutting Length of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -13:OffsetNo Error,Out of range.,
        /// -14:FwTool Set Tool exist but cannot get it in NC,
        /// index:out of range</returns> 
        public static Int32 SetCutLength(Int32 chIndex, Int32 offsetIndex,
                                                    Double Value)
        {
            return ToolSolidLatheSerialize.SetCutLength(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// Parsing GetFormAngle from LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Forming angle of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// index:out of range</returns> 

        public static Int32 GetFormAngle(Int32 chIndex, Int32 offsetIndex,
                                                    ref Double Value)
        {
            return ToolSolidLatheSerialize.GetFormAngle(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Parsing SetFormAngle to LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Forming angle of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -13:OffsetNo Error,Out of range.
        /// -14:FwTool Set Tool exist but cannot get it in NC,
        /// index:out of range</returns> 
        public static Int32 SetFormAngle(Int32 chIndex, Int32 offsetIndex,
                                                    Double Value)
        {
            return ToolSolidLatheSerialize.SetFormAngle(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// Parsing GetLengthExtraC from LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Extra setting length C of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// index:out of range</returns> 
        public static Int32 GetLengthExtraC(Int32 chIndex, Int32 offsetIndex,
                                                    ref Double Value)
        {
            return ToolSolidLatheSerialize.GetLengthExtraC(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Parsing SetLengthExtraC to LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Extra setting length C of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -13:OffsetNo Error,Out of range.,
        /// -14:FwTool Set Tool exist but cannot get it in NC,
        /// index:out of range</returns> 
        public static Int32 SetLengthExtraC(Int32 chIndex, Int32 offsetIndex, 
                                                    Double Value)
        {
            return ToolSolidLatheSerialize.SetLengthExtraC(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// Parsing GetLengthExtraD from LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Extra setting length D of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// index:out of range</returns> 
        public static Int32 GetLengthExtraD(Int32 chIndex, Int32 offsetIndex,
                                                    ref Double Value)
        {
            return ToolSolidLatheSerialize.GetLengthExtraD(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Parsing SetLengthExtraD to LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Extra setting length D of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -13:OffsetNo Error,Out of range.,
        /// -14:FwTool Set Tool exist but cannot get it in NC,
        /// index:out of range</returns> 
        public static Int32 SetLengthExtraD(Int32 chIndex, Int32 offsetIndex,
                                                    Double Value)
        {
            return ToolSolidLatheSerialize.SetLengthExtraD(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// Parsing GetLengthExtraE from LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Extra setting length E of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// index:out of range</returns> 
        public static Int32 GetLengthExtraE(Int32 chIndex, Int32 offsetIndex,
                                                    ref Double Value)
        {
            return ToolSolidLatheSerialize.GetLengthExtraE(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// Parsing SetLengthExtraE to LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="Value">Extra setting length E of lathe tool</param> 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -13:OffsetNo Error,Out of range,
        /// -14:FwTool Set Tool exist but cannot get it in NC,
        /// index:out of range</returns> 
        public static Int32 SetLengthExtraE(Int32 chIndex, Int32 offsetIndex, 
                                                    Double Value)
        {
            return ToolSolidLatheSerialize.SetLengthExtraE(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// Parsing LatheTool data from LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="oToolType">Tool Type</param> 
        /// <param name="oToolDir">Tool direction</param> 
        /// <param name="oToolSubType">Tip shape of tool</param> 
        /// <param name="oThickness">Thickness of tool</param> 
        /// <param name="oDiameter">Diameter of tool</param> 
        /// <param name="oFormAngle">Forming angle of tool</param> 
        /// <param name="oCutWidth">Cutting width of tool</param> 
        /// <param name="oCutLength">Cutting length of tool</param> 
        /// <param name="oExtraC">Extra setting length C</param> 
        /// <param name="oExtraD">Extra setting length D</param> 
        /// <param name="oExtraE">Extra setting length E</param> 
        /// 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// index:out of range</returns> 
        public static Int32 GetAllData(Int32 chIndex, Int32 offsetIndex,
                                           ref ToolSolid.eToolSolidType oToolType, 
                                           ref eSolidToolDir oToolDir,
                                           ref Int32 oToolSubType, //Due to struct transfer Int32 by default
                                           ref Double oThickness,
                                           ref Double oDiameter,
                                           ref Double oFormAngle,
                                           ref Double oCutWidth,
                                           ref Double oCutLength,
                                           ref Double oExtraC,
                                           ref Double oExtraD,
                                           ref Double oExtraE
                                          )
        {

            return ToolSolidLatheSerialize.GetAllData(chIndex, offsetIndex,
                                       ref oToolType,
                                       ref oToolDir,
                                       ref oToolSubType, //Due to struct transfer Int32 by default
                                       ref oThickness,
                                       ref oDiameter,
                                       ref oFormAngle,
                                       ref oCutWidth,
                                       ref oCutLength,
                                       ref oExtraC,
                                       ref oExtraD,
                                       ref oExtraE
                                      );
        }

        /// <summary>
        /// Setting LatheTool data to LatheToolData_f
        /// </summary>
        /// <param name="chIndex">index of channel</param> 
        /// <param name="offsetIndex">tool offset number</param> 
        /// <param name="iToolType">Tool Type</param> 
        /// <param name="iToolDir">Tool direction</param> 
        /// <param name="iToolSubType">Tip shape of tool</param> 
        /// <param name="iThickness">Thickness of tool</param> 
        /// <param name="iInnerDia">Diameter of tool</param> 
        /// <param name="iFormAngle">Forming angle of tool</param> 
        /// <param name="iCutWidth">Cutting width of tool</param> 
        /// <param name="iCutLength">Cutting length of tool</param> 
        /// <param name="iExtraC">Extra setting length C</param> 
        /// <param name="iExtraD">Extra setting length D</param> 
        /// <param name="iExtraE">Extra setting length E</param> 
        /// 
        /// <returns>0:Ok,
        /// -1:Index Error,
        /// -2:FwError Defined by DoubleBuffering,
        /// -3:Circular_Reference,
        /// -13:OffsetNo Error,Out of range.,
        /// -14:FwTool Set Tool exist but cannot get it in NC,
        /// index:out of range</returns> 
        public static Int32 SetAllData(Int32 chIndex, Int32 offsetIndex,
                                           ToolSolid.eToolSolidType iToolType,
                                           eSolidToolDir iToolDir,
                                           Int32 iToolSubType, //Due to struct transfer Int32 by default
                                           Double iThickness,
                                           Double iInnerDia,
                                           Double iFormAngle,
                                           Double iCutWidth,
                                           Double iCutLength,
                                           Double iExtraC,
                                           Double iExtraD,
                                           Double iExtraE
                                          )
        {
            return ToolSolidLatheSerialize.SetAllData(chIndex, offsetIndex,
                                       iToolType,
                                       iToolDir,
                                       iToolSubType, //Due to struct transfer Int32 by default
                                       iThickness,
                                       iInnerDia,
                                       iFormAngle,
                                       iCutWidth,
                                       iCutLength,
                                       iExtraC,
                                       iExtraD,
                                       iExtraE
                                      );
        }

    }//end of class
}
